/*
 * Turns a drag-and-drop data object into a list of links or file paths to attach. A dropped URL
 * yields only its text. Dropped files keep their full paths unless they lie under the temp or
 * internet-cache folder, in which case they are copied out. Virtual file-group drops are written
 * to a folder by the shell. Both copy routes first call SelectPath, which stores the chosen folder
 * in the static _selectedPath that CopyFile and DropFiles read right after it. Copy failures are
 * shown in message boxes.
 */
using System;
using System.Windows.Forms;

namespace PortableKanban {
    public static class DropHelper {
        /// <summary>
        /// Returns null only for null data; otherwise returns a list, which can be empty if a
        /// folder prompt is cancelled or a copy fails.
        /// </summary>
        public static System.Collections.Generic.IEnumerable<string> GetFiles(IWin32Window owner, IDataObject data) {
            if (data == null) {
                return null;
            }
            var files = new System.Collections.Generic.List<string>();

            // The URL test comes before the file tests, so a link with non-blank text wins. Blank
            // text falls through to the file formats.
            if (data.GetDataPresent("UniformResourceLocatorW") || data.GetDataPresent("UniformResourceLocator")) {
                var link = (string)data.GetData(DataFormats.Text);

                if (!string.IsNullOrWhiteSpace(link)) {
                    files.Add(link);
                    return files;
                }
            }

            if (data.GetDataPresent(DataFormats.FileDrop)) {
                var filepaths = (string[])data.GetData(DataFormats.FileDrop);

                foreach (var filepath in filepaths) {
                    // The path is made absolute so the temp-folder test compares full paths.
                    var path = System.IO.Path.GetFullPath(filepath);

                    if (IsInTempFolder(path)) {
                        string destPath;
                        // CopyFile calls SelectPath for each file, so several temp files can raise
                        // the folder dialog several times unless browsing is turned off in
                        // settings. A file whose copy is cancelled or fails is left out.
                        if (CopyFile(owner, filepath, out destPath)) {
                            files.Add(destPath);
                        }
                    } else {
                        files.Add(path);
                    }
                }
            } else if (data.GetDataPresent("FileGroupDescriptorW") || data.GetDataPresent("FileGroupDescriptor")) {
                System.Collections.Generic.IEnumerable<string> copiedFiles = null;
                if (DropFiles(owner, data, out copiedFiles) && copiedFiles != null) {
                    files.AddRange(copiedFiles);
                }
            } else {
                // Reached when none of the file formats is present, including a URL drop whose
                // text was blank.
                MessageBox.Show(owner, "Failed to attach the dropped files. Please save files in some folder and try again.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return files;
        }

        private static bool IsInTempFolder(string path) {
            // The match is a case-insensitive substring test, not a prefix test, so the temp path
            // may appear anywhere in the path.
            var lower = path.ToLower();
            return lower.Contains(System.IO.Path.GetTempPath().ToLower()) || lower.Contains(Environment.GetFolderPath(Environment.SpecialFolder.InternetCache).ToLower());
        }

        /// <summary>
        /// Returns false and a null destPath if no folder is chosen. On an aborted or failed copy,
        /// destPath is left set but the result is false.
        /// </summary>
        public static bool CopyFile(IWin32Window owner, string sourcePath, out string destPath) {
            var success = false;
            destPath = null;

            if (!SelectPath(owner)) {
                return false;
            }
            // The copy keeps the source's file name inside the selected folder.
            destPath = System.IO.Path.Combine(_selectedPath, System.IO.Path.GetFileName(sourcePath));

            System.Collections.Generic.Dictionary<string, string> destMap = null;
            bool anyOperationsAborted = false;

            try {
                Shell.ShellFileOperation(
                    new System.Collections.Generic.List<string> { sourcePath },
                    new System.Collections.Generic.List<string> { destPath },
                    NativeMethods.ShFileOperationFunc.FO_COPY,
                    NativeMethods.ShFileOperationFlag.FOF_NOCONFIRMMKDIR | NativeMethods.ShFileOperationFlag.FOF_ALLOWUNDO | NativeMethods.ShFileOperationFlag.FOF_WANTMAPPINGHANDLE,
                    owner != null ? owner.Handle : IntPtr.Zero,
                    null,
                    out anyOperationsAborted,
                    out destMap);
                if (!anyOperationsAborted) {
                    string newDest;
                    // With a mapping handle requested, destMap can pair the requested destination
                    // with the name the copy actually received; that name replaces destPath.
                    if (destMap != null && destMap.TryGetValue(destPath, out newDest)) {
                        destPath = newDest;
                    }
                    success = true;
                }
            } catch (Exception ex) {
                MessageBox.Show(owner, "Failed to copy \"" + System.IO.Path.GetFileName(sourcePath) + "\" to \"" + System.IO.Path.GetDirectoryName(destPath) + "\".\n" + ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return success;
        }

        /// <summary>
        /// Returns true even when the shell reports an abort, but files then stays null; GetFiles
        /// checks for that.
        /// </summary>
        private static bool DropFiles(IWin32Window owner, IDataObject data, out System.Collections.Generic.IEnumerable<string> files) {
            files = null;

            if (!SelectPath(owner)) {
                return false;
            }

            try {
                bool anyOperationAborted = false;
                System.Collections.Generic.IEnumerable<string> destFiles = null;
                Shell.DropDataToFolder(data as System.Runtime.InteropServices.ComTypes.IDataObject, _selectedPath, owner != null ? owner.Handle : IntPtr.Zero, null, out anyOperationAborted, out destFiles);

                if (!anyOperationAborted) {
                    files = destFiles;
                }
                return true;
            } catch (Exception ex) {
                MessageBox.Show(owner, "Failed to copy files to \"" + _selectedPath + "\".\n" + ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return false;
        }

        private static bool SelectPath(IWin32Window owner) {
            // The dialog is skipped only if browsing is disabled and the stored folder is
            // non-blank and exists. Otherwise the user is always asked.
            if (Settings.Instance.RoamingSettings.DisableDropFilesFolderBrowsing && !string.IsNullOrWhiteSpace(Settings.Instance.RoamingSettings.DropFilesFolder) && System.IO.Directory.Exists(Settings.Instance.RoamingSettings.DropFilesFolder)) {
                _selectedPath = Settings.Instance.RoamingSettings.DropFilesFolder;
                return true;
            }

            using (FolderBrowserDialog dlg = new FolderBrowserDialog()) {
                dlg.Description = _folderDescription;
                dlg.RootFolder = Environment.SpecialFolder.Desktop;
                dlg.ShowNewFolderButton = true;
                // The dialog starts in the stored drop folder, or in the Personal (Documents)
                // folder when none is stored.
                dlg.SelectedPath = string.IsNullOrWhiteSpace(Settings.Instance.RoamingSettings.DropFilesFolder) ? Environment.GetFolderPath(Environment.SpecialFolder.Personal) : Settings.Instance.RoamingSettings.DropFilesFolder;

                if (dlg.ShowDialog(owner) != DialogResult.OK) {
                    // Cancelling clears the shared path, so no stale folder survives a cancel.
                    _selectedPath = null;
                    return false;
                }
                _selectedPath = dlg.SelectedPath;
                return true;
            }
        }

        public static bool IsValidUri(string link, bool filesOnly) {
            if (string.IsNullOrWhiteSpace(link)) {
                return false;
            }
            Uri uri;

            var result = Uri.TryCreate(link, UriKind.Absolute, out uri);
            result = result && uri != null && uri.IsFile;
            if (filesOnly && result) {
                result = System.IO.File.Exists(link);
                if (result == true) {
                    result = (System.IO.File.GetAttributes(link) & System.IO.FileAttributes.Directory) != System.IO.FileAttributes.Directory;
                }
            }
            return result;
        }

        #region Fields

        private static string _folderDescription = "Select a folder where the file(s) should be copied to:";
        /// <summary>
        /// Shared between SelectPath and the copy methods; it holds only the last selection.
        /// </summary>
        private static string _selectedPath = null;

        #endregion //Fields
    }
}
