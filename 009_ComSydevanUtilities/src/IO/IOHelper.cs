using System;
using System.IO;

namespace Com.Sydevan.Utilities.IO
{
    /// <summary>
    /// File helpers that report failure by their result and LastError instead of throwing.
    /// </summary>
    public static class IOHelper
    {
        /// <summary>
        /// Message of the last failure of a helper of this class; null before any failure.
        /// </summary>
        public static string LastError { get; private set; }

        /// <summary>
        /// Keeps a copy of fileName beside it, named fileName + "." + extension (x.xml.bak), before
        /// the file is replaced; an older backup of that name is overwritten. When move is set the
        /// file itself becomes the backup. Returns false, with LastError set, when it fails.
        /// </summary>
        public static bool CreateBackupFile(string fileName, bool move, string extension)
        {
            try
            {
                string backup = fileName + "." + extension.TrimStart('.');
                if (File.Exists(backup))
                    File.Delete(backup);
                if (move)
                    File.Move(fileName, backup);
                else
                    File.Copy(fileName, backup);
                return true;
            }
            catch (Exception ex)
            {
                LastError = ex.Message;
                return false;
            }
        }
    }
}
