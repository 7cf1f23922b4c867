/*
 * Checks that the program, run from a folder that holds an Update subfolder, copies that
 * subfolder's files over its own and that a process with /CLEANUP in its command line is left
 * running. The test copies the built assemblies into a fresh folder and into Update, adds a marker
 * file and settings, runs the program under mono, then watches the filesystem and /proc.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;

namespace PortableKanban.Tests
{
	public class UpdateTests
	{
		private static bool WaitFor(Func<bool> condition)
		{
			// Polls up to 300 times at 100 ms, about 30 seconds, then checks once more so a
			// condition met during the last sleep still counts.
			for (int i = 0; i < 300 && !condition(); i++)
			{
				Thread.Sleep(100);
			}
			return condition();
		}

		/// <summary>
		/// The id of the process that runs this command line, or 0.
		/// </summary>
		private static int FindProcess(string commandLine)
		{
			foreach (string folder in Directory.GetDirectories("/proc").Where(x => Path.GetFileName(x).All(char.IsDigit)))
			{
				try
				{
					// cmdline separates arguments with NUL bytes; spaces let a whole command line
					// match.
					if (File.ReadAllText(Path.Combine(folder, "cmdline")).Replace('\0', ' ').Contains(commandLine))
					{
						return int.Parse(Path.GetFileName(folder));
					}
				}
				catch (IOException)
				{
				}
			}
			return 0;
		}

		[Fact]
		public void AnUpdateWaitingBesideTheProgramIsCopiedUpAndTheProgramStarts()
		{
			string folder = TestBoard.NewFolder();
			string update = Path.Combine(folder, "Update");
			Directory.CreateDirectory(update);
			// CodeBase, not Location: the test runner may shadow-copy the assemblies one by one.
			string built = Path.GetDirectoryName(new Uri(typeof(Form1).Assembly.CodeBase).LocalPath);
			foreach (string file in Directory.GetFiles(built, "*.dll").Concat(Directory.GetFiles(built, "PortableKanban.exe*")))
			{
				File.Copy(file, Path.Combine(folder, Path.GetFileName(file)));
				File.Copy(file, Path.Combine(update, Path.GetFileName(file)));
			}
			File.WriteAllText(Path.Combine(update, "extra.txt"), "new");
			// Automatic logon and no startup update check let the program open its board without
			// input.
			File.WriteAllText(Path.Combine(folder, "PortableKanban.cfg"), "{\"RoamingSettings\":{\"AutoLogon\":true,\"LogonUserName\":\"Administrator\",\"CheckForUpdateOnStartup\":false}}");
			string program = Path.Combine(folder, "PortableKanban.exe");

			using (Process start = Process.Start(new ProcessStartInfo("mono", program) { UseShellExecute = false }))
			{
				// The first process must exit within 30 seconds.
				Assert.True(start.WaitForExit(30000));
			}

			Assert.True(WaitFor(() => !Directory.Exists(update)));
			Assert.Equal("new", File.ReadAllText(Path.Combine(folder, "extra.txt")));
			// The main window has opened the board.
			Assert.True(WaitFor(() => File.Exists(program.Replace(".exe", ".pk3.lock"))));
			int window = FindProcess(program + " /CLEANUP");
			Assert.NotEqual(0, window);
			Process.GetProcessById(window).Kill();
		}
	}
}
