/*
 * Checks that Settings writes roaming settings and per-machine local settings to the config file
 * and reads them back. It also checks that the time editor shown in the property grid returns its
 * starting value when nothing is chosen. DropDown answers every GetService request with itself and
 * never shows a control, so EditValue returns without user input.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using PortableKanban.Data;
using Xunit;

namespace PortableKanban.Tests
{
	public class SettingsTests
	{
		[Fact]
		public void SavesAndLoadsRoamingAndPerMachineSettings()
		{
			Settings settings = new Settings();
			settings.RoamingSettings.BoardBackColor = Color.FromArgb(12, 34, 56);
			settings.RoamingSettings.EmailSenderPassword = "smtp secret";
			settings.LocalSettings.SetupBoxWidth = 640;
			// An entry for another machine name must survive the round trip beside the current
			// machine's own.
			settings.LocalSettingsMap["another-machine"] = new LocalSettings() { SetupBoxWidth = 1 };
			try
			{
				settings.Save();
				Assert.True(settings.SaveStatus);
				// The SMTP password does not appear as plain text in the file, yet loads back
				// unchanged.
				Assert.DoesNotContain("smtp secret", File.ReadAllText(Paths.ConfigFile));

				// Load is non-public and static, so it is called through reflection.
				Settings loaded = (Settings)typeof(Settings).GetMethod("Load", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);

				Assert.True(loaded.LoadStatus);
				Assert.Equal(Color.FromArgb(12, 34, 56).ToArgb(), loaded.RoamingSettings.BoardBackColor.ToArgb());
				Assert.Equal("smtp secret", loaded.RoamingSettings.EmailSenderPassword);
				Assert.Equal(640, loaded.LocalSettings.SetupBoxWidth);
				Assert.Equal(1, loaded.LocalSettingsMap["another-machine"].SetupBoxWidth);
			}
			finally
			{
				File.Delete(Paths.ConfigFile);
			}
		}

		/// <summary>
		/// The property grid's drop-down, closed without a change.
		/// </summary>
		private class DropDown : IServiceProvider, IWindowsFormsEditorService
		{
			public object GetService(Type serviceType) => this;
			public void DropDownControl(Control control) { }
			public void CloseDropDown() { }
			public DialogResult ShowDialog(Form dialog) => DialogResult.Cancel;
		}

		[Fact]
		public void TheTimeEditorOpensAtTheSetValue()
		{
			RoamingSettings settings = new RoamingSettings() { DefaultDeadlineTime = new TimeSpan(17, 30, 0) };
			UITypeEditor editor = (UITypeEditor)TypeDescriptor.GetProperties(settings)["DefaultDeadlineTime"].GetEditor(typeof(UITypeEditor));
			Assert.Equal(new TimeSpan(17, 30, 0), editor.EditValue(null, new DropDown(), settings.DefaultDeadlineTime));
		}
	}
}
