/*
 * Builds the program's folders and files under the startup directory. Each getter recomputes its
 * path on every call, and none of them creates the folder or file.
 */
using System.IO;
using System.Windows.Forms;

namespace PortableKanban.Data
{
    public static class Paths
    {
        public static string Plugins
        {
            get { return Path.Combine(Application.StartupPath, "Plugins"); }
        }

        public static string Checkings
        {
            get { return Path.Combine(Application.StartupPath, "Checkings"); }
        }

        public static string Backups
        {
            get { return Path.Combine(Application.StartupPath, "Backups"); }
        }

        public static string Reports
        {
            get { return Path.Combine(Application.StartupPath, "Reports"); }
        }

        public static string Update
        {
            get { return Path.Combine(Application.StartupPath, "Update"); }
        }

        /// <summary>
        /// Uses the executable's base name, so Board.exe reads Board.cfg beside it.
        /// </summary>
        public static string ConfigFile
        {
            get { return Path.Combine(Application.StartupPath, Path.GetFileNameWithoutExtension(Application.ExecutablePath) + ".cfg"); }
        }

        /// <summary>
        /// Also named after the executable, so Board.exe pairs with Board.pk3.
        /// </summary>
        public static string DataFile
        {
            get { return Path.Combine(Application.StartupPath, Path.GetFileNameWithoutExtension(Application.ExecutablePath) + ".pk3"); }
        }

        public static string TestFile
        {
            // The name is fixed and does not follow the executable's name.
            get { return Path.Combine(Application.StartupPath, "test.app"); }
        }
    }
}
