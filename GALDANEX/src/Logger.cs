using System;
using System.IO;
using System.Reflection;

namespace GALDANEX
{
    /// <summary>
    ///     Local log of the errors, one file in the temporary folder.
    /// </summary>
    sealed class Logger
    {
        internal static string FileName => Path.Combine(Path.GetTempPath(), Software.Name + ".log");

        internal static void Write(Exception Exception) => Write(Assembly.GetCallingAssembly(), Exception);

        internal static void Write(Assembly Assembly, Exception Exception)
        {
            try { File.AppendAllText(FileName, DateTime.Now.ToString("s") + " " + Assembly.GetName().Name + " " + Exception + Environment.NewLine); }
            catch { }
        }
    }
}
