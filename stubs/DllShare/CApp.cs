// Stand-in for the maker's shared library DllShare (not available here): application paths, the
// file backup rules and the system log, written from the program's callers.
using System;
using System.IO;
using System.Windows.Forms;

namespace DllShare
{
    public static class CApp
    {
        /// <summary>
        /// This program's folder under the user's application data, created when missing.
        /// </summary>
        public static string GetUserAppDataPath()
        {
            string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), Application.ProductName);
            Directory.CreateDirectory(path);
            return path;
        }
    }

    public static class CFile
    {
        /// <summary>
        /// Copies the file over its backup when the file exists.
        /// </summary>
        public static void FileBackup(string path, string backupPath)
        {
            if (File.Exists(path))
            {
                File.Copy(path, backupPath, true);
            }
        }

        /// <summary>
        /// Whether there is a file to read at path. On the first pass that is the file itself, or
        /// the backup copied to path; on a retry (load true) the backup is copied over path.
        /// </summary>
        public static bool LoadFileSet(ref bool load, string path, string backupPath)
        {
            if (!load && File.Exists(path))
            {
                return true;
            }
            if (!File.Exists(backupPath))
            {
                return false;
            }
            File.Copy(backupPath, path, true);
            return true;
        }

        /// <summary>
        /// Tells that the file could not be read. The first time load is set so the caller retries
        /// from the backup, the second time it is cleared so the caller stops.
        /// </summary>
        public static void LoadErrorAction(ref bool load, string name)
        {
            MessageBox.Show(name + "を読み込めませんでした。");
            load = !load;
        }
    }

    public static class CSystemLog
    {
        /// <summary>
        /// Appends a time-stamped line to SystemLog.txt in the user data folder.
        /// </summary>
        public static void WriteMessage(string message)
        {
            string path = Path.Combine(CApp.GetUserAppDataPath(), "SystemLog.txt");
            File.AppendAllText(path, DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss ") + message + Environment.NewLine);
        }
    }
}
