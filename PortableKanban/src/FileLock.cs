/*
 * Claims exclusive use through a JSON lock file that records the machine name, user name, SID and
 * executable path. TryAquireLock creates that file when it is absent; when it exists, the lock
 * counts as held only if the recorded identity matches the current process's. ReleaseLock deletes
 * the file only while this instance holds the lock.
 */
using System;
using System.IO;
using System.Security;
using System.Windows.Forms;
using ServiceStack.Text;

namespace PortableKanban
{
	class FileLock
	{
		private bool _isLocked;
		private string _lockFile = string.Empty;

		public bool TryAquireLock(string lockFile)
		{
			// The path is stored before any check so that ReleaseLock later deletes this same
			// file.
			_lockFile = lockFile;

			if (File.Exists(lockFile))
			{
				try
				{
					using (FileStream fileStream = File.Open(lockFile, FileMode.Open))
					{
						LockInfo lockInfo = new LockInfo();
						LockInfo fileLockInfo = JsonSerializer.DeserializeFromStream<LockInfo>(fileStream);

						// This is true only when SID, machine name, user name and executable path
						// all match, so a file left by this same user and program is taken as held
						// again; a read or parse failure leaves _isLocked unchanged.
						_isLocked = lockInfo.Equals(fileLockInfo);
					}
				}
				catch (Exception) {}
			}
			else
				AquireLock(lockFile);

			return _isLocked;
		}

		public void ReleaseLock()
		{
			// A lock file this instance never claimed, such as another session's, is left in
			// place.
			if (_isLocked)
			{
				try
				{
					File.Delete(_lockFile);
					_isLocked = false;
				}
				catch (Exception) {}
			}
		}

		public bool IsLocked
		{
			get
			{
				return _isLocked;
			}
		}


		#region Private methods

		private void AquireLock(string lockFile)
		{
			try
			{
				// CreateNew fails when another session has just written the file.
				using (FileStream fileStream = new FileStream(lockFile, FileMode.CreateNew))
				{
					JsonSerializer.SerializeToStream(new LockInfo(), fileStream);
				}

				_isLocked = true;
			}
			catch (Exception)
			{
				_isLocked = false;
			}
		}

		#endregion


		#region Nested type LockInfo

		[Serializable]
		private class LockInfo
		{
			public string	MachineName { get; set; }
			public string	UserName { get; set; }
			public string	SID { get; set; }
			public string	AppPath { get; set; }


			public LockInfo()
			{
				System.Security.Principal.WindowsIdentity identity = System.Security.Principal.WindowsIdentity.GetCurrent();
				// Mono has no SIDs (User throws); its token, the user's id, stands in for one.
				try { SID = identity.User.ToString(); } catch (NotImplementedException) { SID = identity.Token.ToString(); }
				MachineName = Settings.MachineName;
				UserName = Environment.UserName;
				AppPath = Application.ExecutablePath;
			}

			public override bool Equals(object obj)
			{
				if (obj == null)
					return false;

				if (obj is LockInfo)
				{
					LockInfo lockInfo = obj as LockInfo;

					return
						(lockInfo.SID == SID &&
						lockInfo.MachineName == MachineName &&
						lockInfo.UserName == UserName &&
						lockInfo.AppPath == AppPath);
				}

				return false;
			}

			public override int GetHashCode()
			{
				return base.GetHashCode();
			}

		}

		#endregion
	}
}
