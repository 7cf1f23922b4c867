using System;
using System.IO;
using System.Windows.Forms;

namespace PortableKanban
{
	/// <summary>
	/// Lets one copy run per executable path. The copy holds a lock on a file beside its
	/// executable; the system drops the lock when the process ends, and unlike a named mutex it
	/// holds between processes under Mono too.
	/// </summary>
	static class SingleInstance
	{
		private static FileStream _instanceFile;

		/// <summary>
		/// False when another copy of the same executable holds the lock.
		/// </summary>
		public static bool Start()
		{
			try
			{
				_instanceFile = new FileStream(Application.ExecutablePath + ".instance", FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite);
				_instanceFile.Lock(0, 1);
				return true;
			}
			catch (UnauthorizedAccessException)
			{
				// A folder that cannot be written is reported by the startup-folder access check.
				return true;
			}
			catch (IOException)
			{
				Release();
				return false;
			}
		}

		/// <summary>
		/// Frees the lock so another copy can start; a second call does nothing.
		/// </summary>
		public static void Release()
		{
			if (_instanceFile != null)
			{
				_instanceFile.Dispose();
				_instanceFile = null;
			}
		}
	}
}
