/*
 * Starts the kanban app behind a single-instance guard and a write-access check, and runs a
 * self-update handshake through an "Update" folder beside the executable. If that folder holds a
 * copy of the executable, the app launches it with /UPDATE instead of showing the form. That copy
 * copies the folder's contents one level up and starts the copy there with /CLEANUP, which deletes
 * the folder and opens the form.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using PortableKanban.Data;

namespace PortableKanban
{
	static class Program
	{
		[STAThread]
		static void Main(String[] args)
		{
			if (!SingleInstance.Start())
			{
				return;
			}

			// Each early exit after this point must release the single-instance guard taken above.
			if (!TestAccess())
			{
				SingleInstance.Release();
				return;
			}

			String assemblyLocation = new Uri(Assembly.GetExecutingAssembly().CodeBase).LocalPath;
			String assemblyDirectory = Path.GetDirectoryName(assemblyLocation);
			String updateDirectory = Path.GetFullPath(Path.Combine(assemblyDirectory, "Update"));
			String updateAssemblyLocation = Path.GetFullPath(Path.Combine(updateDirectory, Path.GetFileName(assemblyLocation)));
			String workingDirectory = Path.GetFullPath(Path.Combine(assemblyDirectory, ".."));
			String workingAssemblyLocation = Path.GetFullPath(Path.Combine(workingDirectory, Path.GetFileName(assemblyLocation)));

			Mutex updateMutex = null;
			// The /UPDATE run hashes the working copy's path, so its mutex name matches the one
			// held by the process that launched it.
			String mutexID = "PK." + ((args.Length > 0 && args[0] == "/UPDATE" ? workingAssemblyLocation : assemblyLocation).GetHashCode()).ToString("X8") + ".Update.Mutex";

			try
			{
				updateMutex = Mutex.OpenExisting(mutexID);
			}
			catch
			{
				// If no mutex with this name exists yet, an unowned one is created, so both copies
				// share a single mutex.
				updateMutex = new Mutex(false, mutexID);
			}

			updateMutex.WaitOne();

			try
			{
				if (args.Length > 0)
				{
					if (args[0] == "/UPDATE")
					{
						// Folders are recreated first so that each File.Copy below has a target
						// directory; Replace maps Update\x to x one level up.
						foreach (String directory in Directory.GetDirectories(assemblyDirectory, "*", SearchOption.AllDirectories))
						{
							Directory.CreateDirectory(directory.Replace(assemblyDirectory, workingDirectory));
						}

						foreach (String file in Directory.GetFiles(assemblyDirectory, "*.*", SearchOption.AllDirectories))
						{
							File.Copy(file, file.Replace(assemblyDirectory, workingDirectory), true);
						}

						Process cleanup = new Process();
						cleanup.StartInfo.FileName = workingAssemblyLocation;
						// The cleanup waits for this process, so its executable is no longer in use.
						cleanup.StartInfo.Arguments = "/CLEANUP " + Process.GetCurrentProcess().Id;
						cleanup.Start();
						SingleInstance.Release();
						return;
					}

					if (args[0] == "/CLEANUP")
					{
						// Removing the Update folder keeps the check below from starting another
						// update on this run. The updater that started this run has to exit first.
						if (args.Length > 1)
						{
							// GetProcessById throws ArgumentException when the updater has already
							// exited, so there is nothing to wait for.
							try { Process.GetProcessById(Int32.Parse(args[1])).WaitForExit(); }
							catch (ArgumentException) { }
						}
						Directory.Delete(updateDirectory, true);
					}
				}

				if (File.Exists(updateAssemblyLocation))
				{
					Process update = new Process();
					update.StartInfo.FileName = updateAssemblyLocation;
					update.StartInfo.Arguments = "/UPDATE";
					update.Start();
				}
				else
				{
					Application.EnableVisualStyles();
					Application.SetCompatibleTextRenderingDefault(false);
					Application.Run(new Form1());
				}
			}
			finally
			{
				// Releasing here in finally lets a waiting updater continue even if the form
				// throws.
				updateMutex.ReleaseMutex();
			}

			SingleInstance.Release();
		}

		private static Boolean TestAccess()
		{
			StreamWriter stream = null;
			String testFile = Paths.TestFile;
			try
			{
				// Passing false overwrites any existing test file, so success shows that the
				// folder is writable.
				stream = new StreamWriter(testFile, false, Encoding.UTF8);
				stream.WriteLine();
				return true;
			}
			catch (Exception e)
			{
				MessageBox.Show(null, "Application cannot get full access to startup folder.\n" + e.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
			finally
			{
				if (stream != null)
				{
					stream.Dispose();
				}
				// The test file is removed whether or not the write succeeded, and delete errors
				// are ignored.
				try
				{
					File.Delete(testFile);
				}
				catch
				{
				}
			}
		}
	}
}
