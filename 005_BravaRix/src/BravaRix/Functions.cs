using System.IO;
using System.Net;
using System.Text;

namespace BravaRix
{
    internal static class Functions
    {
        /// <summary>
        ///     Downloads the image at Url into the file Path.
        /// </summary>
        internal static void UrlToImage(string Url, string Path)
        {
            using (WebClient WebClient = new WebClient()) WebClient.DownloadFile(Url, Path);
        }

        /// <summary>
        ///     The year of the drawing's DWG format, from the version code at the start of the file
        ///     (AC1027 = 2013, AC1032 = 2018); 0 when the code is not known.
        /// </summary>
        internal static int DWGVersion(string Path)
        {
            byte[] Code = new byte[6];
            using (FileStream FileStream = File.OpenRead(Path)) FileStream.Read(Code, 0, 6);
            switch (Encoding.ASCII.GetString(Code))
            {
                case "AC1015": return 2000;
                case "AC1018": return 2004;
                case "AC1021": return 2007;
                case "AC1024": return 2010;
                case "AC1027": return 2013;
                case "AC1032": return 2018;
                default: return 0;
            }
        }
    }
}
