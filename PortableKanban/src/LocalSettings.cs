using System;

namespace PortableKanban
{
	/// <summary>
	/// Settings kept per machine in Settings.LocalSettingsMap: window places that make no sense on
	/// another screen. Zero sizes leave the window where Windows Forms puts it.
	/// </summary>
	[Serializable]
	public sealed class LocalSettings
	{
		public int SetupBoxLeft { get; set; }
		public int SetupBoxTop { get; set; }
		public int SetupBoxWidth { get; set; }
		public int SetupBoxHeight { get; set; }
	}
}
