/*
 * Shows the folders and files of one directory in a ListView and runs shell operations on them,
 * without listing a way up past a root folder. Browse clears the rows and cancels the background
 * icon worker, then waits for it to stop. It lists sorted folders and then sorted files, skipping
 * hidden and system entries when asked, and starts the worker again. The worker walks the shared
 * _fileItems list and, through Invoke on the UI thread, adds shell icons and type names to the
 * rows; when it ends, the columns may be resized. The open, delete, copy, shortcut, hyperlink,
 * paste and drag-and-drop actions target CurrentPath or the first selected folder, and those that
 * change files call RefreshFiles, which re-browses without moving the root.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using PortableKanban.Properties;

namespace PortableKanban
{
    public class FileListView : ListView
    {        
        // Data
        private RoamingSettings _roamingSettings = Settings.Instance.RoamingSettings;
        /// <summary>
        /// Payload stored in each row's Tag: ItemInfo is a DirectoryInfo when IsDirectory is true
        /// and a FileInfo otherwise, and every cast in this class relies on that pairing.
        /// </summary>
        private class FileListViewItem
        {
            public object ItemInfo { get; set; }
            public bool IsDirectory { get; set; }
        }

        /// <summary>
        /// Serves as both the text of the parent-folder row and its image key in both image lists;
        /// DeleteSelectedFiles recognizes that row by this image key.
        /// </summary>
        private const string _levelUp = "...";
        /// <summary>
        /// Both image lists are keyed by full path, so an icon fetched once is reused when the same
        /// folder is browsed again; nothing here removes entries.
        /// </summary>
        private ImageList _smallIcons = new ImageList() { ColorDepth = ColorDepth.Depth32Bit, ImageSize = new Size(16, 16) };
        private ImageList _largeIcons = new ImageList() { ColorDepth = ColorDepth.Depth32Bit, ImageSize = new Size(32, 32) };
        /// <summary>
        /// Set by Browse from the current View and read by the worker, so each browse fetches icons
        /// of only one size.
        /// </summary>
        private bool _useSmallIcons = true;
        private BackgroundWorker _iconExtractor = new BackgroundWorker();
        /// <summary>
        /// Folder and file rows for the worker to visit, in list order; the parent-folder row is
        /// left out because it already has its own image.
        /// </summary>
        private List<FileListViewItem> _fileItems = new List<FileListViewItem>();

        // Properties
        public string CurrentPath { get; private set; }

        /// <summary>
        /// The folder set by the public Browse; the "..." row is not shown while CurrentPath equals
        /// it, so going up through the list stops here.
        /// </summary>
        private string _root;
        public string Root => _root;

        private bool _skipHiddenFiles = true;
        public bool SkipHiddenFiles
        {
            get { return _skipHiddenFiles; }
            set { _skipHiddenFiles = value; }
        }

        private bool _skipSystemFiles = true;
        public bool SkipSystemFiles
        {
            get { return _skipSystemFiles; }
            set { _skipSystemFiles = value; }
        }

        private bool _autoSizeColumns = true;
        /// <summary>
        /// Read only when the icon worker finishes, so columns fit the type names it has filled in.
        /// </summary>
        public bool AutoResizeColumnsOnUpdate
        {
            get { return _autoSizeColumns; }
            set { _autoSizeColumns = value; }
        }

        // Constructors
        public FileListView()
        {
            SmallImageList = _smallIcons;
            LargeImageList = _largeIcons;
            HideSelection = false;

            // Column order fixes the SubItems indices used elsewhere: 1 is Type (set by the
            // worker), 2 is Size and 3 is Last Modified.
            Columns.Add("Name", 100);
            Columns.Add("Type", 100);
            Columns.Add("Size", 100);
            Columns.Add("Last Modified", 100);

            // Cancellation must be enabled because Browse calls CancelAsync on every navigation.
            _iconExtractor.WorkerReportsProgress = true;
            _iconExtractor.WorkerSupportsCancellation = true;
            _iconExtractor.DoWork += new DoWorkEventHandler(iconExtractor_DoWork);
            _iconExtractor.ProgressChanged += new ProgressChangedEventHandler(iconExtractor_ProgressChanged);
            _iconExtractor.RunWorkerCompleted += new RunWorkerCompletedEventHandler(iconExtractor_RunWorkerCompleted);

            // Activating a row (for example by double-click or Enter) opens a folder in this view
            // or a file in its shell handler.
            ItemActivate += FileListView_ItemActivate;
        }

        // Methods
        public void Browse(string path)
        {
            // Passing true makes path the new root, so the "..." row is hidden at this folder.
            Browse(path, true);
        }

        public void Explore()
        {
            // An empty CurrentPath does nothing; a path that does not exist yet is created before
            // the shell opens it.
            if (!string.IsNullOrWhiteSpace(CurrentPath))
            {
                try
                {
                    if (!Directory.Exists(CurrentPath))
                        Directory.CreateDirectory(CurrentPath);

                    var startInfo = new ProcessStartInfo(CurrentPath) { UseShellExecute = true };
                    Process.Start(startInfo);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(this, $"Failed to open directory \"{CurrentPath}\".\n{ex.Message}", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        public void SelectAll()
        {
            // Focus comes first so the selection shows as active, and BeginUpdate/EndUpdate
            // repaint the rows once instead of per item.
            Focus();
            BeginUpdate();
            foreach (ListViewItem item in Items)
            {
                item.Selected = true;
            }
            EndUpdate();
        }

        public void OpenSelectedFiles()
        {
            if (SelectedItems.Count > 0)
            {
                // Folders, including the "..." row, are skipped; each file gets its own try, so
                // one failure does not stop the rest from opening.
                foreach (ListViewItem listViewItem in SelectedItems)
                {
                    FileListViewItem item = (FileListViewItem)listViewItem.Tag;
                    if (!item.IsDirectory)
                    {
                        var file = (FileInfo)item.ItemInfo;

                        try
                        {
                            ProcessStartInfo startInfo = new ProcessStartInfo(file.FullName) { UseShellExecute = true };
                            Process.Start(startInfo);
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(this, $"Failed to open file \"{file.FullName}\".\n{ex.Message}", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                }
            }
        }

        public void DeleteSelectedFiles()
        {
            if (SelectedItems.Count > 0)
            {
                // Button2 makes No the default answer, so pressing Enter does not delete.
                if (MessageBox.Show(this, "Are you sure you want to delete selected file(s)?", Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                {
                    // Full paths are gathered first and handed to Shell.DeleteFiles in one call.
                    List<string> files = new List<string>(SelectedItems.Count);
                    foreach (ListViewItem listViewItem in SelectedItems)
                    {
                        // The row that leads to the parent folder is not deleted with the others.
                        if (listViewItem.ImageKey == _levelUp)
                            continue;

                        FileListViewItem item = (FileListViewItem)listViewItem.Tag;
                        if (item.IsDirectory)
                        {
                            var file = (DirectoryInfo)item.ItemInfo;
                            files.Add(file.FullName);
                        }
                        else
                        {
                            var file = (FileInfo)item.ItemInfo;
                            files.Add(file.FullName);
                        }
                    }

                    try
                    {
                        Shell.DeleteFiles(this, files);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(this, $"Failed to delete file(s).\n{ex.Message}", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }

                    // Runs after a failure too, since some of the entries may already be gone.
                    RefreshFiles();
                }
            }
        }

        public void RefreshFiles()
        {
            // False keeps the root unchanged while the current folder is listed again.
            Browse(CurrentPath, false);
        }

        public void CopyFiles()
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Multiselect = true;

            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    Shell.CopyFiles(this, openFileDialog.FileNames, CurrentPath);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(this, $"Failed to copy file(s) to \"{CurrentPath}\".\n{ex.Message}", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }

            // Refreshes even when the dialog is cancelled.
            RefreshFiles();
        }

        public void CopyFolder()
        {
            FolderBrowserDialog openFolderDialog = new FolderBrowserDialog();
            openFolderDialog.Description = "Select a folder to be copied:";
            openFolderDialog.RootFolder = Environment.SpecialFolder.Desktop;
            openFolderDialog.ShowNewFolderButton = true;

            if (openFolderDialog.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    // The copy goes into a subfolder of the same name, e.g. selecting
                    // C:\Docs\Specs copies into CurrentPath\Specs.
                    Shell.CopyFiles(this, new string[] { openFolderDialog.SelectedPath }, Path.Combine(CurrentPath, Path.GetFileName(openFolderDialog.SelectedPath)));
                }
                catch (Exception ex)
                {
                    MessageBox.Show(this, $"Failed to copy folder \"{openFolderDialog.SelectedPath}\"\n{ex.Message}", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }

            RefreshFiles();
        }

        public void CreateShortcutToFile()
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Multiselect = true;

            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    Shell.CreateShortcuts(this, openFileDialog.FileNames, CurrentPath);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(this, $"Failed to create shortcut(s).\n{ex.Message}", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }

            RefreshFiles();
        }

        public void CreateShortcutToFolder()
        {
            FolderBrowserDialog openFolderDialog = new FolderBrowserDialog();
            openFolderDialog.Description = "Select a folder to be linked:";
            openFolderDialog.RootFolder = Environment.SpecialFolder.Desktop;
            openFolderDialog.ShowNewFolderButton = true;

            if (openFolderDialog.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    // The current folder may not exist yet (Browse records a missing path), so it
                    // is created before the shortcut is written into it.
                    if (!Directory.Exists(CurrentPath))
                        Directory.CreateDirectory(CurrentPath);

                    Shell.CreateShortcuts(this, new[] { openFolderDialog.SelectedPath }, CurrentPath);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(this, $"Failed to create shortcut to folder \"{openFolderDialog.SelectedPath}\"\n{ex.Message}", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }

            RefreshFiles();
        }

        public void CreateHyperlink()
        {
            HyperlinkBox hyperlinkBox = new HyperlinkBox();
            if (hyperlinkBox.ShowDialog(this) == DialogResult.OK)
            {
                try
                {
                    Shell.CreateUrlFile(this, hyperlinkBox.Hyperlink, hyperlinkBox.Caption, CurrentPath);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(this, $"Failed to create hyperlink.\n{ex.Message}", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

                // Only an accepted dialog causes a refresh; the form is disposed explicitly
                // afterwards because a modally shown form is not disposed when it closes.
                RefreshFiles();
            }

            hyperlinkBox.Dispose();
        }

        public void Paste()
        {
            IDataObject data = Clipboard.GetDataObject();
            if (data == null)
                return;

            // The target is the first selected row if that row is a folder, including the "..."
            // row, which means the parent; otherwise it is CurrentPath, and the loop always stops
            // after one row.
            string destinationFolder = CurrentPath;
            foreach (ListViewItem listViewItem in SelectedItems)
            {
                FileListViewItem item = (FileListViewItem)listViewItem.Tag;
                if (item.IsDirectory)
                {
                    DirectoryInfo directoryInfo = (DirectoryInfo)item.ItemInfo;
                    destinationFolder = directoryInfo.FullName;
                }

                break;
            }

            try
            {
                // Pasting always copies, whatever the clipboard data would allow.
                Shell.DropDataToFolder(this, data, destinationFolder, DragDropEffects.Copy);
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, $"Failed to copy file(s) to \"{destinationFolder}\".\n{ex.Message}", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            RefreshFiles();
        }

        // Implementation
        private void Browse(string path, bool isRoot)
        {
            // Old rows vanish at once, even when the new path turns out to be invalid.
            Items.Clear();

            // Only requests a stop; the worker checks CancellationPending before each item, and
            // the wait below lets it finish.
            _iconExtractor.CancelAsync();

            // CurrentPath is recorded before validation, so a missing folder is still remembered
            // and Explore or CreateShortcutToFolder can create it later.
            CurrentPath = string.Copy(path);

            if (isRoot)
                _root = CurrentPath;

            // An empty or missing path leaves the list empty and the worker stopped.
            if (string.IsNullOrWhiteSpace(path) || !Directory.Exists(path))
            {
                return;
            }

            // Large and tile views use large icons, the other views small ones.
            _useSmallIcons = !(View == View.LargeIcon || View == View.Tile);

            // add ".." directory
            if (!_smallIcons.Images.ContainsKey(_levelUp))
                _smallIcons.Images.Add(_levelUp, Resources.UpSmall);
            if (!_largeIcons.Images.ContainsKey(_levelUp))
                _largeIcons.Images.Add(_levelUp, Resources.UpLarge);

            // The worker reaches the UI thread through Invoke, so this loop must keep pumping
            // messages; a plain wait would block the Invoke calls and never end.
            while (_iconExtractor.IsBusy)
            {
                Application.DoEvents();
            }

            // The worker enumerates _fileItems, so the list is changed only after the wait above
            // shows the worker has stopped.
            _fileItems.Clear();
            Items.Clear();

            BeginUpdate();

            DirectoryInfo info = new DirectoryInfo(path);
            // Normalizes to the absolute path, e.g. a relative "Docs" becomes the full path under
            // the working directory, and the root is then reset to the same form so the comparison
            // below matches.
            CurrentPath = info.FullName;

            if (isRoot)
                _root = CurrentPath;

            // The comparison ignores case, e.g. root C:\Board\Files and current
            // c:\board\files\Specs differ, so a "..." row pointing to the parent is added.
            if (CurrentPath.ToLower() != _root.ToLower())
            {
                ListViewItem item = new ListViewItem(_levelUp);
                item.Tag = new FileListViewItem { ItemInfo = info.Parent, IsDirectory = true };
                item.ImageKey = _levelUp;
                Items.Add(item);
            }

            // Folders are listed before files, each group sorted by full path with the default
            // string comparer.
            List<string> directories = Directory.GetDirectories(path).OrderBy(x => x).ToList();

            foreach (string directory in directories)
            {
                DirectoryInfo directoryInfo = new DirectoryInfo(directory);
                // A hidden or system entry is left out whenever the matching Skip property is set.
                if (SkipSystemFiles && (directoryInfo.Attributes & FileAttributes.System) == FileAttributes.System)
                    continue;

                if (SkipHiddenFiles && (directoryInfo.Attributes & FileAttributes.Hidden) == FileAttributes.Hidden)
                    continue;

                ListViewItem item = new ListViewItem(directoryInfo.Name);
                // The key is the full path even before an icon exists; no image shows until the
                // worker adds that key to the image list.
                item.ImageKey = directoryInfo.FullName;
                item.Tag = new FileListViewItem() { ItemInfo = directoryInfo, IsDirectory = true };

                // Adds one empty subitem per column after the item's own text, so with four
                // columns indices 1 to 3 exist; folders get no size.
                for (int i = 0; i < Columns.Count; i++)
                {
                    item.SubItems.Add(string.Empty);
                }

                item.SubItems[3].Text = directoryInfo.LastWriteTime.ToString();

                Items.Add(item);
                _fileItems.Add((FileListViewItem)item.Tag);
            }

            List<string> files = Directory.GetFiles(path).OrderBy(x => x).ToList();

            foreach (string file in files)
            {
                FileInfo fileInfo = new FileInfo(file);
                if (SkipSystemFiles && (fileInfo.Attributes & FileAttributes.System) == FileAttributes.System)
                    continue;

                if (SkipHiddenFiles && (fileInfo.Attributes & FileAttributes.Hidden) == FileAttributes.Hidden)
                    continue;

                ListViewItem item = new ListViewItem(fileInfo.Name);
                item.ImageKey = fileInfo.FullName;
                item.Tag = new FileListViewItem() { ItemInfo = fileInfo, IsDirectory = false };

                for (int i = 0; i < Columns.Count; i++)
                {
                    item.SubItems.Add(string.Empty);
                }

                // Type is left empty here and filled in by the worker.
                item.SubItems[2].Text = GetFormattedSize(fileInfo.Length);
                item.SubItems[3].Text = fileInfo.LastWriteTime.ToString();

                Items.Add(item);
                _fileItems.Add((FileListViewItem)item.Tag);
            }

            EndUpdate();

            // Paints the rows before icon work begins, so the list is visible without icons first.
            Refresh();
            Application.DoEvents();

            // RunWorkerAsync throws when the worker is still busy; the wait above makes sure it is
            // idle.
            _iconExtractor.RunWorkerAsync();
        }

        private void FileListView_ItemActivate(object sender, EventArgs e)
        {
            // Only the first selected row is acted on; a folder, including "...", is browsed
            // without changing the root.
            if (SelectedItems.Count <= 0)
                return;

            FileListViewItem item = (FileListViewItem)SelectedItems[0].Tag;
            if (item.IsDirectory)
            {
                var directoryInfo = (DirectoryInfo)item.ItemInfo;
                Browse(directoryInfo.FullName, false);
            }
            else
            {
                var fileInfo = (FileInfo)item.ItemInfo;
                try
                {
                    ProcessStartInfo startInfo = new ProcessStartInfo(fileInfo.FullName) { UseShellExecute = true };
                    Process.Start(startInfo);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(this, $"Failed to open file \"{fileInfo.FullName}\".\n{ex.Message}", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        private void iconExtractor_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Runs when the worker ends, whether it finished or was cancelled.
            Invoke((MethodInvoker)delegate {
                if (AutoResizeColumnsOnUpdate)
                {
                    foreach (ColumnHeader column in Columns)
                    {
                        column.AutoResize(ColumnHeaderAutoResizeStyle.ColumnContent);
                    }
                }
            });
        }

        /// <summary>
        /// Handles only a progress value of 1 whose UserState is a full path: the row with that
        /// file name gets the path as its image key.
        /// </summary>
        private void iconExtractor_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (e.ProgressPercentage == 1)
            {
                string name = Path.GetFileName((string)e.UserState);
                ListViewItem lvItem = null;

                Invoke((MethodInvoker)delegate {
                    // Searches item text only, from the first row, for an exact and not a prefix
                    // match, so the first row with that name is returned.
                    lvItem = FindItemWithText(name, false, 0, false);
                });

                if (lvItem != null)
                {
                    try
                    {
                        lvItem.ImageKey = (string)e.UserState;
                    }
                    catch (Exception)
                    {
                        // Someone might have refreshed while we're looking - whatever, just ignore it...
                    }
                    finally
                    {
                        Application.DoEvents();
                    }
                }
            }
        }

        /// <summary>
        /// Runs on a background thread, so every image list and row access goes through Invoke onto
        /// the UI thread that owns the control.
        /// </summary>
        private void iconExtractor_DoWork(object sender, DoWorkEventArgs e)
        {
            string fullname = string.Empty;

            foreach (FileListViewItem item in _fileItems)
            {
                // Checked before each item, so a cancel from Browse stops the walk at the next
                // item and leaves the rest without icons.
                if (_iconExtractor.CancellationPending)
                {
                    e.Cancel = true;
                    return;
                }

                if (item.IsDirectory)
                {
                    DirectoryInfo di = (DirectoryInfo)item.ItemInfo;
                    if (_useSmallIcons)
                    {
                        // Icons are added to the image lists through Invoke on the UI thread.
                        Invoke((MethodInvoker)delegate {
                            // An icon is fetched only if its path key is missing; passing true to
                            // Shell.GetIcon asks for the large size, matching _useSmallIcons being
                            // false.
                            if (!_smallIcons.Images.ContainsKey(di.FullName))
                                _smallIcons.Images.Add(di.FullName, Shell.GetIcon(di.FullName, false));
                        });
                    }
                    else
                    {
                        Invoke((MethodInvoker)delegate {
                            if (!_largeIcons.Images.ContainsKey(di.FullName))
                                _largeIcons.Images.Add(di.FullName, Shell.GetIcon(di.FullName, true));
                        });
                    }

                    fullname = di.FullName;
                }
                else
                {
                    FileInfo fi = (FileInfo)item.ItemInfo;
                    if (_useSmallIcons)
                    {
                        Invoke((MethodInvoker)delegate {
                            if (!_smallIcons.Images.ContainsKey(fi.FullName))
                                _smallIcons.Images.Add(fi.FullName, Shell.GetIcon(fi.FullName, false));
                        });
                    }
                    else
                    {
                        Invoke((MethodInvoker)delegate {
                            if (!_largeIcons.Images.ContainsKey(fi.FullName))
                                _largeIcons.Images.Add(fi.FullName, Shell.GetIcon(fi.FullName, true));
                        });
                    }

                    fullname = fi.FullName;
                }

                string name = Path.GetFileName(fullname);
                ListViewItem lvItem = null;

                // The row is located by name because the worker holds only the FileListViewItem,
                // not the ListViewItem.
                Invoke((MethodInvoker)delegate {
                    lvItem = FindItemWithText(name, false, 0, false);
                });

                if (lvItem != null)
                {
                    Invoke((MethodInvoker)delegate {
                        // Reassigning the key lets the row show the icon just added; the Type
                        // column text comes from Shell.GetFileType.
                        lvItem.ImageKey = fullname;
                        lvItem.SubItems[1].Text = Shell.GetFileType(fullname);
                    });
                }
            }
        }

        private string GetFormattedSize(long length)
        {
            // Rounds up to whole kilobytes, e.g. 0 gives "0 KB", 1025 gives "2 KB" and 5,000,000
            // gives "4,883 KB"; N0 adds group separators in the current culture.
            return ((length + 1023) / 1024).ToString("N0") + " KB";
        }

        // overriden Events

        protected override void OnDragOver(DragEventArgs drgevent)
        {
            // KeyState 32 is Alt and 8 is Ctrl: Alt, with or without Ctrl, links and Ctrl alone
            // copies, when the source allows it. Otherwise the default drop action from the
            // roaming settings is used, and anything else refuses the drop.
            if ((drgevent.KeyState & (32 + 8)) == (32 + 8) && (drgevent.AllowedEffect & DragDropEffects.Link) == DragDropEffects.Link)
                drgevent.Effect = DragDropEffects.Link;
            else if ((drgevent.KeyState & 32) == 32 && (drgevent.AllowedEffect & DragDropEffects.Link) == DragDropEffects.Link)
                drgevent.Effect = DragDropEffects.Link;
            else if ((drgevent.KeyState & 8) == 8 && (drgevent.AllowedEffect & DragDropEffects.Copy) == DragDropEffects.Copy)
                drgevent.Effect = DragDropEffects.Copy;
            else if ((drgevent.AllowedEffect & DragDropEffects.Copy) == DragDropEffects.Copy && _roamingSettings.DefaultDropFilesActionOption == RoamingSettings.DropFilesActionOption.Copy) 
                drgevent.Effect = DragDropEffects.Copy;
            else if ((drgevent.AllowedEffect & DragDropEffects.Link) == DragDropEffects.Link && _roamingSettings.DefaultDropFilesActionOption == RoamingSettings.DropFilesActionOption.Link)
                drgevent.Effect = DragDropEffects.Link;
            else
                drgevent.Effect = DragDropEffects.None;

            if (drgevent.Effect == DragDropEffects.None)
                return;

            // When the pointer is within half a font height of the top or bottom edge, the list
            // scrolls one line per DragOver, and the 100 ms pause slows that scrolling.
            if (Items.Count > 0)
            {
                Point clientPoint = PointToClient(new Point(drgevent.X, drgevent.Y));
                int halffont = Font.Height / 2;

                if (clientPoint.Y < halffont)
                {
                    Thread.Sleep(100);
                    NativeMethods.SendMessage(Handle, NativeMethods.WM_VSCROLL, (IntPtr)(NativeMethods.SB_LINEUP), IntPtr.Zero);
                }
                else if (clientPoint.Y >= (ClientSize.Height - halffont))
                {
                    Thread.Sleep(100);
                    NativeMethods.SendMessage(Handle, NativeMethods.WM_VSCROLL, (IntPtr)(NativeMethods.SB_LINEDOWN), IntPtr.Zero);
                }

                // The row under the pointer becomes the only selected row, and OnDragDrop uses it
                // as the target when it is a folder.
                ListViewItem item = GetItemAt(clientPoint.X, clientPoint.Y);
                if (item != null)
                {
                    if (!item.Selected)
                    {
                        foreach (ListViewItem selectedItem in SelectedItems)
                        {
                            selectedItem.Selected = false;
                        }

                        item.Selected = true;
                    }
                }
            }
        }

        protected override void OnDragDrop(DragEventArgs drgevent)
        {
            // The target is chosen as in Paste, but the effect picked in OnDragOver is passed on,
            // so a drop may copy or link.
            string destinationFolder = CurrentPath;
            foreach (ListViewItem listViewItem in SelectedItems)
            {
                FileListViewItem item = (FileListViewItem)listViewItem.Tag;
                if (item.IsDirectory)
                {
                    DirectoryInfo directoryInfo = (DirectoryInfo)item.ItemInfo;
                    destinationFolder = directoryInfo.FullName;
                }

                break;
            }

            try
            {
                Shell.DropDataToFolder(this, drgevent.Data, destinationFolder, drgevent.Effect);
            }
            catch (Exception ex)
            {
                // The error text uses the shortcut wording whenever the source allows linking,
                // whatever effect was used.
                if ((drgevent.AllowedEffect & DragDropEffects.Link) == DragDropEffects.Link)
                    MessageBox.Show(this, $"Failed to create shortcuts to files in \"{destinationFolder}\".\n{ex.Message}", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                else
                    MessageBox.Show(this, $"Failed to copy file(s) to \"{destinationFolder}\".\n{ex.Message}", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            RefreshFiles();
        }
    }
}
