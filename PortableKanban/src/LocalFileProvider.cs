/*
 * Data provider that keeps the cache in a JSON file, with .tmp, .bak and .lock files beside it.
 * The constructor takes the lock, then loads the main file, falling back to the temp copy and then
 * the backup. If all of them fail it releases the lock; _status records the outcome. Sync
 * serializes into the temp file and swaps it in with File.Replace, which keeps the previous file
 * as the backup. Dispose releases the lock.
 */
using PortableKanban.Data;
using ServiceStack.Text;
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace PortableKanban {
    internal class LocalFileProvider : KanbanProvider {
        public LocalFileProvider(string dataPath, IWin32Window owner) : base(dataPath, owner) {
            _status = false;
            var recovered = false;
            var exists = File.Exists(DataPath);
            var tempExists = File.Exists(TempPath);
            var backupExists = File.Exists(BackupPath);
            string message = string.Empty;
            string file = string.Empty;

            // If the lock cannot be taken, the constructor returns with _status false and no
            // message.
            if (!_fileLock.TryAquireLock(LockPath)) {
                return;
            }
            // With none of the three files present, _status stays false, no message is shown, and
            // the lock stays held.
            if (!exists && !tempExists && !backupExists) {
                return;
            }
            if (exists) {
                // file records the last path tried, so the failure message names it. If all three
                // fail, that is the backup path.
                _status = Load(file = DataPath, out message);
            }
            if (!_status && tempExists) {
                recovered = _status = Load(file = TempPath, out message);
            }
            if (!_status && backupExists) {
                recovered = _status = Load(file = BackupPath, out message);
            }
            // recovered becomes true only when the temp or backup load succeeds, never the main
            // file.
            if (recovered) {
                MessageBox.Show(owner, "Data is successfully recovered from file: \"" + file + "\"", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            if (!_status) {
                MessageBox.Show(owner, "Failed to load or recover data from file: \"" + file + "\"\n\n" + message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                _fileLock.ReleaseLock();
            }
        }

        private bool Load(string filename, out string message) {
            message = string.Empty;

            if (!File.Exists(filename)) {
                return false;
            }
            StreamReader reader = null;
            JsonSerializer<Cache> serializer = null;

            try {
                // The serialization routines are set before each serializer is built, both here
                // and in Sync.
                Settings.SetJsonSerializationRoutines();
                serializer = new JsonSerializer<Cache>();
                reader = new StreamReader(filename, Encoding.UTF8);
                _cache = serializer.DeserializeFromReader(reader);
                reader.Close();
                // Nulling the reader after Close keeps the finally block from closing it a second
                // time.
                reader = null;
                return true;
            } catch (Exception ex) {
                message = ex.Message;
            } finally {
                if (reader != null) {
                    reader.Close();
                    reader = null;
                }
            }
            return false;
        }

        public override void Sync() {
            // Without the lock, Sync writes nothing but still reports success.
            if (!_fileLock.IsLocked) {
                _status = true;
                return;
            }
            StreamWriter writer = null;
            JsonSerializer<Cache> serializer = null;

            try {
                Settings.SetJsonSerializationRoutines();
                serializer = new JsonSerializer<Cache>();

                if (File.Exists(DataPath)) {
                    // Writing to the temp file first leaves the data file intact if serialization
                    // fails partway.
                    writer = new StreamWriter(TempPath, false, Encoding.UTF8);
                    serializer.SerializeToWriter(_cache, writer);
                    writer.Close();
                    writer = null;
                    // The data file's content is replaced by the temp file's, and the old data
                    // file becomes the backup.
                    File.Replace(TempPath, DataPath, BackupPath);
                    File.Delete(TempPath);
                } else {
                    // The first save writes straight to the data file, so there is no temp or
                    // backup copy yet.
                    writer = new StreamWriter(DataPath, false, Encoding.UTF8);
                    serializer.SerializeToWriter(_cache, writer);
                }
                _status = true;
            } catch (Exception ex) {
                _status = false;
                MessageBox.Show(_owner, "Failed to save data to file: \"" + DataPath + "\"\n\n" + ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            } finally {
                if (writer != null) {
                    writer.Close();
                    writer = null;
                }
            }
        }

        public override void Dispose() {
            _fileLock.ReleaseLock();
        }

        public string DataPath {
            get {
                // A blank path falls back to Paths.DataFile, which is then cached in _dataPath.
                if (string.IsNullOrWhiteSpace(_dataPath)) {
                    _dataPath = Paths.DataFile;
                }
                return _dataPath;
            }
            private set {
                _dataPath = value;
            }
        }

        private string TempPath {
            get {
                return DataPath + ".tmp";
            }
        }

        private string BackupPath {
            get {
                return DataPath + ".bak";
            }
        }

        private string LockPath {
            get {
                return DataPath + ".lock";
            }
        }

        public bool IsLocked {
            get {
                return _fileLock.IsLocked;
            }
        }

        /// <summary>
        /// Held from the constructor until Dispose, or released early when loading fails; Sync
        /// writes only while it is held.
        /// </summary>
        private FileLock _fileLock = new FileLock();
    }
}
