using System.Drawing;
using System.IO;
using System.Reflection;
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
			settings.LocalSettings.SetupBoxWidth = 640;
			settings.LocalSettingsMap["another-machine"] = new LocalSettings() { SetupBoxWidth = 1 };
			try
			{
				settings.Save();
				Assert.True(settings.SaveStatus);

				Settings loaded = (Settings)typeof(Settings).GetMethod("Load", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);

				Assert.True(loaded.LoadStatus);
				Assert.Equal(Color.FromArgb(12, 34, 56).ToArgb(), loaded.RoamingSettings.BoardBackColor.ToArgb());
				Assert.Equal(640, loaded.LocalSettings.SetupBoxWidth);
				Assert.Equal(1, loaded.LocalSettingsMap["another-machine"].SetupBoxWidth);
			}
			finally
			{
				File.Delete(Paths.ConfigFile);
			}
		}
	}
}
