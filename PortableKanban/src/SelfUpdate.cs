/*
 * Checks for, downloads and applies a newer build of the application, and also packs the installed
 * files into a self-extracting installer. CheckUpdate starts an asynchronous download of a version
 * file. Its completion handler compares that file's first line with the running assembly version
 * and asks the user whether to update. If the user accepts, DownloadUpdate fetches a zip, and its
 * completion handler passes it to ExpandUpdate, which extracts it into the update folder and
 * restarts the application. One WebClient field is shared along this chain and replaced between
 * the two downloads, and every path that ends the chain, whether by success, refusal, cancel or
 * error, goes through Cleanup.
 */
using Ionic.Zip;
using System;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Windows.Forms;

namespace PortableKanban
{
    class SelfUpdate: IDisposable
    {
        /// <summary>
        /// Set when a check starts and cleared only by Cleanup, so a CheckUpdate call made while a
        /// check or download is under way returns at once and does nothing.
        /// </summary>
        private volatile bool _updating;
        private WebClient _webClient;
        /// <summary>
        /// Percentage of the current download, read through Progress; reset to 0 by Cleanup and
        /// again before the zip download, so in a full update it climbs from 0 twice.
        /// </summary>
        private volatile int _progress;
        /// <summary>
        /// Only suppresses the "update is not required" message; error messages and the update
        /// prompt are shown regardless.
        /// </summary>
        private volatile bool _silent;
        /// <summary>
        /// Both downloads land in the update folder, which CheckUpdate deletes and recreates empty
        /// before each check.
        /// </summary>
        private string _versionFile = Path.Combine(Data.Paths.Update, "PortableKanban.version");
        private string _updateFile = Path.Combine(Data.Paths.Update, "PortableKanban.zip");
        private const string _versionUri = "https://updates.example/download/PortableKanban.version";
        private const string _updateUri = "https://updates.example/download/PortableKanban.zip";

        public void CheckUpdate(bool silent)
        {
            if (_updating) return;
            try
            {
                _silent = silent;
                // Cleanup runs before the flag is set because it clears _updating and disposes any
                // previous client.
                Cleanup();
                _updating = true;
                // The recursive delete and recreate also remove files extracted by an earlier
                // update.
                if (Directory.Exists(Data.Paths.Update)) { Directory.Delete(Data.Paths.Update, true); }
                Directory.CreateDirectory(Data.Paths.Update);
                _webClient = new WebClient();
                _webClient.DownloadFileCompleted += new AsyncCompletedEventHandler(CheckingCompleted);
                _webClient.DownloadProgressChanged += ProgressChanged;
                _webClient.Proxy = WebRequest.GetSystemWebProxy();
                // Returns before the download finishes; the rest of the check runs in
                // CheckingCompleted.
                _webClient.DownloadFileAsync(new Uri(_versionUri), _versionFile);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Failed to check update.\n" + ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                Cleanup();
            }
        }

        public void CancelUpdate()
        {
            // Cancelling makes the completion handler run with Cancelled set, and that handler
            // calls Cleanup; any exception from the call itself is ignored.
            if (_updating)
                try { _webClient.CancelAsync(); }
                catch { }
        }

        public int Progress
        {
            get { return _progress; }
        }

        void ProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            _progress = e.ProgressPercentage;
        }

        /// <summary>
        /// Handles the end of the version-file download; every branch either calls Cleanup or hands
        /// on to DownloadUpdate.
        /// </summary>
        private void CheckingCompleted(object sender, AsyncCompletedEventArgs e)
        {
            if (e.Cancelled) { Cleanup(); return; }
            if (e.Error != null)
            {
                MessageBox.Show("Failed to check update.\n" + e.Error.Message + ((e.Error.InnerException != null) ? "\n" + e.Error.InnerException.Message : string.Empty), Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                Cleanup();
                return;
            }
            bool updateApplicable = false;
            string onlineVersionText = string.Empty;
            try
            {
                using (var streamReader = File.OpenText(_versionFile))
                {
                    // Only the first line is read; an empty file gives null, which Version.Parse
                    // rejects, so that case ends in the error message below.
                    onlineVersionText = streamReader.ReadLine();
                    Version onlineVersion = Version.Parse(onlineVersionText);
                    updateApplicable = Version.Parse(AssemblyAttributeAccessors.AssemblyVersion) < onlineVersion;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Failed to check update.\n" + ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                Cleanup();
                return;
            }
            if (updateApplicable)
            {
                // Any answer other than Yes abandons the update and cleans up.
                if (MessageBox.Show("Newer version of PortableKanban is available:\n\nCurrent version:\t" + AssemblyAttributeAccessors.AssemblyVersion + "\nOnline version:\t" + onlineVersionText + "\n\nWould you like to update now? Note that application will restart automatically during update.", Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes) { Cleanup(); return; }
                DownloadUpdate();
            }
            else
            {
                if (!_silent) { MessageBox.Show("Update is not required:\n\nCurrent version:\t" + AssemblyAttributeAccessors.AssemblyVersion + "\nOnline version:\t" + onlineVersionText, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information); }
                Cleanup();
            }
        }

        private void DownloadUpdate()
        {
            try
            {
                // Progress restarts from 0 for the zip download.
                _progress = 0;
                // The version check's client is done with; a new one downloads the update.
                _webClient.Dispose();
                _webClient = new WebClient();
                _webClient.DownloadFileCompleted += new AsyncCompletedEventHandler(DownloadCompleted);
                _webClient.DownloadProgressChanged += ProgressChanged;
                _webClient.DownloadFileAsync(new Uri(_updateUri), _updateFile);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Failed to download update.\n" + ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                Cleanup();
            }
        }

        /// <summary>
        /// Handles the end of the zip download; cancel and error end the chain through Cleanup, and
        /// success goes on to extraction.
        /// </summary>
        private void DownloadCompleted(object sender, AsyncCompletedEventArgs e)
        {
            if (e.Cancelled) { Cleanup(); return; }
            if (e.Error != null)
            {
                MessageBox.Show("Failed to download update.\n" + e.Error.Message + ((e.Error.InnerException != null) ? "\n" + e.Error.InnerException.Message : string.Empty), Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                Cleanup();
                return;
            }
            ExpandUpdate();
        }

        private void ExpandUpdate()
        {
            try
            {
                using (var zipFile = new ZipFile(_updateFile))
                {
                    // Extracted files overwrite any files of the same name and stay in the update
                    // folder; the Cleanup call below deletes only the downloaded version and zip
                    // files.
                    zipFile.ExtractAll(Data.Paths.Update, ExtractExistingFileAction.OverwriteSilently);
                }
                Cleanup();
                // The restart happens only after extraction and cleanup succeed; if extraction
                // fails, the application keeps running and shows the error instead.
                Application.Restart();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Failed to expand update.\n" + ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                Cleanup();
            }
        }

        /// <summary>
        /// Shared end of every update path: it resets progress and the busy flag, disposes the
        /// current client, and deletes both downloaded files, ignoring any delete failure.
        /// </summary>
        private void Cleanup()
        {
            _progress = 0;
            _updating = false;
            if (_webClient != null)
            {
                _webClient.Dispose();
                _webClient = null;
            }
            try { File.Delete(_versionFile); }
            catch { }
            try { File.Delete(_updateFile); }
            catch { }
        }

        /// <summary>
        /// Builds a Windows Forms self-extracting archive of the installed program at sfxFile and
        /// reports the outcome in a message box; it runs synchronously and does not touch the
        /// update state.
        /// </summary>
        public void CreateSfx(string sfxFile, string boardCaption)
        {
            try
            {
                using (var zipFile = new ZipFile())
                {
                    // Matching files from the startup folder go to the archive root, and plugin
                    // DLLs go into a Plugins folder inside the archive.
                    zipFile.AddSelectedFiles("name = *.exe OR name = *.dll OR name = *.pk3 OR name = *.pdf OR name = *.cfg", Application.StartupPath, string.Empty);
                    zipFile.AddSelectedFiles("name = *.dll", Data.Paths.Plugins, "Plugins");
                    var saveOptions = new SelfExtractorSaveOptions();
                    saveOptions.Copyright = AssemblyAttributeAccessors.AssemblyCopyright;
                    saveOptions.Description = AssemblyAttributeAccessors.AssemblyDescription + " - SFX Archive";
                    saveOptions.ExtractExistingFile = ExtractExistingFileAction.OverwriteSilently;
                    // Throws if the assembly version string does not parse, and the catch turns
                    // that into the failure message.
                    saveOptions.FileVersion = new Version(AssemblyAttributeAccessors.AssemblyVersion);
                    saveOptions.Flavor = SelfExtractorFlavor.WinFormsApplication;
                    saveOptions.ProductName = AssemblyAttributeAccessors.AssemblyProduct;
                    saveOptions.ProductVersion = AssemblyAttributeAccessors.AssemblyVersion;
                    saveOptions.Quiet = true;
                    // With boardCaption "Team" the title is "Install " plus the product name plus
                    // " (Team)"; a null or blank caption leaves the parentheses out.
                    saveOptions.SfxExeWindowTitle = "Install " + Application.ProductName + (string.IsNullOrWhiteSpace(boardCaption) ? string.Empty : " (" + boardCaption + ")");
                    zipFile.SaveSelfExtractor(sfxFile, saveOptions);
                }
            }
            catch(Exception ex)
            {
                MessageBox.Show("Failed to create self-extracting archive.\n" + ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Returning here keeps the success message from showing after a failure.
                return;
            }
            MessageBox.Show("Self-extracting archive is successfully created.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Disposes only the current client; downloaded files are not deleted here.
        /// </summary>
        public void Dispose()
        {
            if (_webClient != null)
                _webClient.Dispose();
        }
    }
}
