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
					RegistryKey key = Registry.CurrentUser.OpenSubKey(_runKey, false);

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
					RegistryKey key = Registry.CurrentUser.OpenSubKey(_protocolKey, false);

					if (key != null)
					{
						key = key.OpenSubKey(_openKey, false);

						// A missing default value makes ToLower throw, and the catch below turns
						// that into false.
						if (key != null && ((string)key.GetValue(String.Empty)).ToLower().StartsWith(Application.ExecutablePath.ToLower()))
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
						RegistryKey key = Registry.CurrentUser.CreateSubKey(_protocolKey);

						if (key != null)
						{
							key.SetValue(String.Empty, "URL: PK Protocol");
							key.SetValue("URL Protocol", String.Empty);
							// The command key goes under the protocol key, so deleting the
							// protocol tree removes both.
							key = key.CreateSubKey(_openKey);

							if (key != null)
							{
								// %1 is left unquoted, so a link that contains spaces splits into
								// several arguments.
								key.SetValue(String.Empty, Application.ExecutablePath + " --id %1");
								key.Close();
							}
						}
					}
					else
					{
						RegistryKey key = Registry.CurrentUser.OpenSubKey(_protocolKey, false);

						if (key != null)
						{
							key = key.OpenSubKey(_openKey, false);

							// The tree is deleted only when the handler points at this executable,
							// which leaves another copy's registration in place.
							if (key != null && ((string)key.GetValue(String.Empty)).ToLower().StartsWith(Application.ExecutablePath.ToLower()))
							{
								Registry.CurrentUser.DeleteSubKeyTree(_protocolKey, false);
							}

							key.Close();
						}
					}
				}
				catch (Exception) { }
			}
		}
		#endregion
	}
}
