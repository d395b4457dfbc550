using System.IO;

namespace BravaRix
{
    internal static class Extensions
    {
        /// <summary>
        ///     True when the file can't be opened for reading with no sharing (another program holds it).
        /// </summary>
        internal static bool IsLocked(this FileInfo FileInfo)
        {
            try { using (FileInfo.Open(FileMode.Open, FileAccess.Read, FileShare.None)) return false; }
            catch { return true; }
        }
    }
}
