using System;
using Microsoft.Win32;
using System.Windows.Forms;

namespace PortableKanban
{
	/// <summary>
	/// Provides access to registry options.
	/// </summary>
	internal static class RegistryOptions
	{
		// constants
		private const string _runKey = "Software\\Microsoft\\Windows\\CurrentVersion\\Run";
		private const string _protocolKey = "Software\\Classes\\pk";
		private const string _openKey = "shell\\open\\command";

		// run value name, unique per executable path
		private static string _runValueName = String.Concat(Application.ProductName, " (", Application.ExecutablePath.GetHashCode().ToString("X8"), ")");

		#region Properties
		/// <summary>
		/// Gets or sets the value associated with running the program at Windows startup.
		/// </summary>
		public static bool RunAtStartup
		{
			get
			{
				try
				{
					using (RegistryKey key = Registry.CurrentUser.OpenSubKey(_runKey, false))
					if (key != null)
					{
						string value = (string)key.GetValue(_runValueName);

						if (value != null)
						{
							string path = "\"" + Application.ExecutablePath + "\"";
							// The match ignores case and needs the exact quoted path, so an entry
							// that points at a moved or copied executable reads as off.
							return value.ToLower().CompareTo(path.ToLower()) == 0;
						}
					}
				}
				catch (Exception) { }

				return false;
			}
			set
			{
				try
				{
					if (value == true)
					{
						RegistryKey key = Registry.CurrentUser.CreateSubKey(_runKey);

						if (key != null)
						{
							// Removes any entry named only after the product before the per-path
							// value is written.
							key.DeleteValue(Application.ProductName, false);
							key.SetValue(_runValueName, "\"" + Application.ExecutablePath + "\"");
							key.Close();
						}
					}
					else
					{
						RegistryKey key = Registry.CurrentUser.OpenSubKey(_runKey, true);

						if (key != null)
						{
							key.DeleteValue(Application.ProductName, false);
							key.DeleteValue(_runValueName, false);
							key.Close();
						}
					}
				}
				catch (Exception) { }
			}
		}

		/// <summary>
		/// Gets or sets the value associated with PK Protocol.
		/// </summary>
		public static bool PkProtocolEnabled
		{
			get
			{
				try
				{
					using (RegistryKey key = Registry.CurrentUser.OpenSubKey(_protocolKey, false))
					if (key != null)
					{
						// A missing default value makes ToLower throw, and the catch below turns
						// that into false. The path may stand in quotes.
						using (RegistryKey command = key.OpenSubKey(_openKey, false))
						if (command != null && ((string)command.GetValue(String.Empty)).TrimStart('"').ToLower().StartsWith(Application.ExecutablePath.ToLower()))
						{
							return true;
						}
					}
				}
				catch (Exception) { }

				return false;
			}
			set
			{
				try
				{
					if (value == true)
					{
						using (RegistryKey key = Registry.CurrentUser.CreateSubKey(_protocolKey))
						if (key != null)
						{
							key.SetValue(String.Empty, "URL: PK Protocol");
							key.SetValue("URL Protocol", String.Empty);
							// The command key goes under the protocol key, so deleting the
							// protocol tree removes both.
							using (RegistryKey command = key.CreateSubKey(_openKey))
							if (command != null)
							{
								// Both the path and %1 are quoted, so a link that contains spaces
								// stays one argument.
								command.SetValue(String.Empty, "\"" + Application.ExecutablePath + "\" --id \"%1\"");
							}
						}
					}
					else
					{
						// The tree is deleted only when the handler points at this executable,
						// which leaves another copy's registration in place.
						if (PkProtocolEnabled)
						{
							Registry.CurrentUser.DeleteSubKeyTree(_protocolKey, false);
						}
					}
				}
				catch (Exception) { }
			}
		}
		#endregion
	}
}
