using System.IO;

namespace ZenviTo
{
    internal static partial class Extensiones
    {
        internal static bool IsLocked(this FileInfo FileInfo)
        {
            FileStream stream = null;

            try
            {
                // Opening with FileShare.None fails while any other handle is open, so success
                // means no one else holds the file.
                stream = FileInfo.Open(FileMode.Open, FileAccess.Read, FileShare.None);
            }
            catch
            {
                // Any failure counts as locked, including a missing file or denied access.
                return true;
            }
            finally
            {
                if (stream != null)
                    stream.Close();
            }
            return false;
        }
    }
}
