/*
 * Adds an extension method that reports a file as locked when it cannot be opened for exclusive
 * reading.
 */
using System.IO;

namespace VelviLia
{
    internal static class Constantes
    {
        internal static bool IsLocked(this System.IO.FileInfo FileInfo)
        {
            FileStream stream = null;
            try
            {
                // FileShare.None fails if any other process holds the file open; any exception,
                // including a missing file, counts as locked.
                stream = FileInfo.Open(FileMode.Open, FileAccess.Read, FileShare.None);
            }
            catch
            {
                return true;
            }
            finally
            {
                if (stream != null) stream.Close();
            }
            return false;
        }
    }
}
