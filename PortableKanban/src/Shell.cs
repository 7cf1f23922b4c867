/*
 * Wraps the Windows shell file-operation API and uses it to place dropped shell data into a
 * folder. ShellFileOperation picks the 32-bit or 64-bit structure layout from the process pointer
 * size and calls the native function. It copies any rename mappings into a dictionary and turns a
 * non-zero result into a Win32Exception, unless the user aborted. DropDataToFolder first has the
 * shell drop the data object into a fresh temporary folder. It then moves everything found there
 * into the destination through ShellFileOperation, reports the final paths, and deletes the
 * temporary folder in every case.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Text;

namespace PortableKanban
{
    internal static class Shell
    {
        /// <summary>
        /// Joins the paths into one string with a NUL after each, the separated list format read
        /// from pFrom and pTo; for "a" and "b" the result is "a\0b\0", and null or empty input
        /// gives null.
        /// </summary>
        private static string BuildShellString(IEnumerable<string> inp)
        {
            if (inp == null || inp.Count() == 0) return null;

            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < inp.Count(); i++)
            {
                sb.Append(inp.ElementAt(i));
                sb.Append('\0');
            }
            return sb.ToString();
        }

        /// <summary>
        /// 32-bit variant; it differs from ShellFileOperation64 only in the structure type and in
        /// walking the mapping array with 32-bit address arithmetic.
        /// </summary>
        private static int ShellFileOperation32(IEnumerable<string> from, IEnumerable<string> to, NativeMethods.ShFileOperationFunc func, NativeMethods.ShFileOperationFlag opts, IntPtr hwnd, string progressTitle, out bool anyOperationsAborted, out Dictionary<string, string> nameMappings)
        {
            NativeMethods.SHFILEOPSTRUCT_32 sfo = new NativeMethods.SHFILEOPSTRUCT_32();
            sfo.fAnyOperationsAborted = false;
            sfo.fFlags = opts;
            sfo.hNameMappings = IntPtr.Zero;
            sfo.hwnd = hwnd;
            sfo.lpszProgressTitle = progressTitle;
            sfo.pFrom = BuildShellString(from);
            sfo.pTo = BuildShellString(to);
            sfo.wFunc = func;
            int shopResult = NativeMethods.SHFileOperation32(ref sfo);
            // The native call writes the abort flag into the struct, so the flag is read back
            // after the call.
            anyOperationsAborted = sfo.fAnyOperationsAborted;

            // Mappings are read only when the caller asked for them and the shell returned a
            // handle; otherwise nameMappings is null.
            if (opts.HasFlag(NativeMethods.ShFileOperationFlag.FOF_WANTMAPPINGHANDLE) && sfo.hNameMappings != IntPtr.Zero)
            {
                nameMappings = new Dictionary<string, string>();
                NativeMethods.HANDLETOMAPPINGS hm = (NativeMethods.HANDLETOMAPPINGS)Marshal.PtrToStructure(sfo.hNameMappings, typeof(NativeMethods.HANDLETOMAPPINGS));
                IntPtr curpt = hm.lpSHNameMapping;
                // The handle points to a count and to a contiguous array of SHNAMEMAPPING records,
                // which is walked by adding the record size to the address at each step.
                for (uint i = 0; i < hm.uNumberOfMappings; i++)
                {
                    NativeMethods.SHNAMEMAPPING nm = (NativeMethods.SHNAMEMAPPING)Marshal.PtrToStructure(curpt, typeof(NativeMethods.SHNAMEMAPPING));
                    // A repeated old path overwrites the earlier entry.
                    nameMappings[nm.pszOldPath] = nm.pszNewPath;
                    curpt = new IntPtr(curpt.ToInt32() + Marshal.SizeOf(typeof(NativeMethods.SHNAMEMAPPING)));
                }
                // PtrToStructure has already copied the paths into managed strings, so the native
                // block can be freed here.
                NativeMethods.SHFreeNameMappings(sfo.hNameMappings);
            }
            else
            { nameMappings = null; }

            return shopResult;
        }

        /// <summary>
        /// 64-bit variant of the same call; it uses the 64-bit structure and advances addresses as
        /// 64-bit values.
        /// </summary>
        private static int ShellFileOperation64(IEnumerable<string> from, IEnumerable<string> to, NativeMethods.ShFileOperationFunc func, NativeMethods.ShFileOperationFlag opts, IntPtr hwnd, string progressTitle, out bool anyOperationsAborted, out Dictionary<string, string> nameMappings)
        {
            NativeMethods.SHFILEOPSTRUCT_64 sfo = new NativeMethods.SHFILEOPSTRUCT_64();
            sfo.fAnyOperationsAborted = false;
            sfo.fFlags = opts;
            sfo.hNameMappings = IntPtr.Zero;
            sfo.hwnd = hwnd;
            sfo.lpszProgressTitle = progressTitle;
            sfo.pFrom = BuildShellString(from);
            sfo.pTo = BuildShellString(to);
            sfo.wFunc = func;
            int shopResult = NativeMethods.SHFileOperation64(ref sfo);
            anyOperationsAborted = sfo.fAnyOperationsAborted;

            if (opts.HasFlag(NativeMethods.ShFileOperationFlag.FOF_WANTMAPPINGHANDLE) && sfo.hNameMappings != IntPtr.Zero)
            {
                nameMappings = new Dictionary<string, string>();
                NativeMethods.HANDLETOMAPPINGS hm = (NativeMethods.HANDLETOMAPPINGS)Marshal.PtrToStructure(sfo.hNameMappings, typeof(NativeMethods.HANDLETOMAPPINGS));
                IntPtr curpt = hm.lpSHNameMapping;
                for (uint i = 0; i < hm.uNumberOfMappings; i++)
                {
                    NativeMethods.SHNAMEMAPPING nm = (NativeMethods.SHNAMEMAPPING)Marshal.PtrToStructure(curpt, typeof(NativeMethods.SHNAMEMAPPING));
                    nameMappings[nm.pszOldPath] = nm.pszNewPath;
                    curpt = new IntPtr(curpt.ToInt64() + Marshal.SizeOf(typeof(NativeMethods.SHNAMEMAPPING)));
                }
                NativeMethods.SHFreeNameMappings(sfo.hNameMappings);
            }
            else
            { nameMappings = null; }

            return shopResult;
        }

        /// <summary>
        /// Maps each listed shell result code to another Win32 code, for example 0x74 to 5, and
        /// passes any other value through unchanged, so 2 stays 2, before wrapping the result in a
        /// Win32Exception.
        /// </summary>
        private static Win32Exception SHErrorToException(int SHError)
        {
            int hr = SHError;

            switch (SHError)
            {
                case 0x71: hr = 183; break;
                case 0x72: hr = 87; break;
                case 0x73: hr = 17; break;
                case 0x74: hr = 5; break;

                case 0x75: hr = 1223; break;
                case 0x76: hr = 161; break;
                case 0x78: hr = 5; break;
                case 0x79: hr = 111; break;

                case 0x7a: hr = 87; break;
                case 0x7c: hr = 161; break;
                case 0x7d: hr = 87; break;
                case 0x7e: hr = 183; break;

                case 0x80: hr = 183; break;
                case 0x81: hr = 111; break;
                case 0x82: hr = 29; break;
                case 0x83: hr = 29; break;

                case 0x84: hr = 29; break;
                case 0x85: hr = 112; break;
                case 0x86: hr = 30; break;
                case 0x87: hr = 30; break;

                case 0x88: hr = 30; break;
                case 0xb7: hr = 111; break;
                case 0x402: hr = 3; break;
                case 0x10000: hr = 31; break;

                default: break;
            }

            return new Win32Exception(hr);
        }

        public static void ShellFileOperation(IEnumerable<string> from, IEnumerable<string> to, NativeMethods.ShFileOperationFunc func, NativeMethods.ShFileOperationFlag opts, IntPtr hwnd, string progressTitle, out bool anyOperationsAborted, out Dictionary<string, string> nameMappings)
        {
            int shopResult = 0;

            // A 4-byte IntPtr means a 32-bit process, whose structure layout differs from the
            // 64-bit one.
            if (IntPtr.Size == 4)
            { shopResult = ShellFileOperation32(from, to, func, opts, hwnd, progressTitle, out anyOperationsAborted, out nameMappings); }
            else
            { shopResult = ShellFileOperation64(from, to, func, opts, hwnd, progressTitle, out anyOperationsAborted, out nameMappings); }

            // A non-zero result with the abort flag set is not treated as an error; callers see
            // the cancellation through anyOperationsAborted instead.
            if (shopResult != 0 && !anyOperationsAborted)
            { throw SHErrorToException(shopResult); }
        }

        /// <summary>
        /// Places the shell data object into destPath and returns the resulting paths in files.
        /// files stays null when the input is null or blank or when the user aborts the move, and a
        /// failed move throws.
        /// </summary>
        public static void DropDataToFolder(IDataObject data, string destPath, IntPtr hwnd, string progressTitle, out bool anyOperationsAborted, out IEnumerable<string> files)
        {
            // default values
            anyOperationsAborted = false;
            files = null;

            // validate input
            if (data == null) { return; }
            if (string.IsNullOrWhiteSpace(destPath)) { return; }

            // locals
            string tempPath = null;

            try
            {
                // the final list of files if files are moved
                var movedFiles = new List<string>();

                // create temp directory
                tempPath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
                // A random name under the system temp path keeps the drop isolated, so everything
                // found in the folder afterwards came from this drop.
                Directory.CreateDirectory(tempPath);

                // get a new IShellFolder
                NativeMethods.IShellFolder sf = null;
                NativeMethods.SHGetDesktopFolder(ref sf);

                // convert path to a PIDL
                IntPtr pidl;
                // The shell addresses the temp folder by PIDL, which is freed with FreeCoTaskMem
                // after the drop.
                sf.ParseDisplayName(IntPtr.Zero, IntPtr.Zero, tempPath, 0, out pidl, 0);

                // get an IDropTarget to the folder path...
                NativeMethods.IDropTarget dt = null;
                Guid idt = new Guid("00000122-0000-0000-C000-000000000046");
                // Requests the interface with this GUID from the folder's UI object for the single
                // PIDL, returning it in dt.
                sf.GetUIObjectOf(IntPtr.Zero, 1, new[] { pidl }, ref idt, 0, ref dt);

                // do the "drop"
                uint pdwEffect = 1;
                Point point = new Point(0, 0);
                // DragEnter comes before Drop, as the drop-target protocol expects; pdwEffect is
                // passed in and may be changed by both calls.
                dt.DragEnter(data, 0, point, ref pdwEffect);
                dt.Drop(data, 0, point, ref pdwEffect);
                Marshal.ReleaseComObject(dt);
                Marshal.ReleaseComObject(sf);
                Marshal.FreeCoTaskMem(pidl);

                // collect temp files and folders
                var sourceFiles = Directory.EnumerateFileSystemEntries(tempPath).ToList();

                // move files
                Dictionary<string, string> nameMappings = null;
                // Only top-level entries are moved, with folders moved whole.
                // FOF_WANTMAPPINGHANDLE asks for the rename mappings used below, FOF_ALLOWUNDO
                // lets the move be undone, and FOF_NOCONFIRMMKDIR skips the prompt for creating
                // folders.
                ShellFileOperation(sourceFiles, new List<string> { destPath }, NativeMethods.ShFileOperationFunc.FO_MOVE, NativeMethods.ShFileOperationFlag.FOF_WANTMAPPINGHANDLE | NativeMethods.ShFileOperationFlag.FOF_ALLOWUNDO | NativeMethods.ShFileOperationFlag.FOF_NOCONFIRMMKDIR, hwnd, progressTitle, out anyOperationsAborted, out nameMappings);

                // move succeeded -> collect final list of files
                if (!anyOperationsAborted)
                {
                    foreach (string sourceFile in sourceFiles)
                    {
                        // Each final path is taken as destPath plus the entry's name, and is
                        // replaced when the mappings hold an entry keyed by that path. For
                        // example, a temp entry notes.txt gives destPath\notes.txt unless a
                        // mapping for that path names another one.
                        string filePath = Path.Combine(destPath, Path.GetFileName(sourceFile));
                        string movedFilePath;
                        if (nameMappings != null && nameMappings.TryGetValue(filePath, out movedFilePath))
                        { filePath = movedFilePath; }
                        movedFiles.Add(filePath);
                    }
                    files = movedFiles;
                }
            }
            finally
            {
                if (tempPath != null)
                {
                    // Runs on success, abort or exception and removes whatever the move left
                    // behind; a delete failure is ignored.
                    try { Directory.Delete(tempPath, true); }
                    catch { }
                }
            }
        }
    }
}
