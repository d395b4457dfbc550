// Stand-in for the Windows Script Host shortcut objects (COM, not available on Mono): Save writes the shortcut as a desktop entry with its target, description and icon.
using System.IO;

namespace IWshRuntimeLibrary
{
    public interface IWshShortcut
    {
        string Description { get; set; }
        string IconLocation { get; set; }
        string TargetPath { get; set; }
        void Save();
    }

    public class WshShell
    {
        /// <summary>
        /// Returns the shortcut that Save writes at PathLink; like the COM object it returns it typed as object.
        /// </summary>
        public object CreateShortcut(string PathLink)
        {
            return new WshShortcut(PathLink);
        }
    }

    class WshShortcut : IWshShortcut
    {
        private readonly string FullName;

        public WshShortcut(string FullName)
        {
            this.FullName = FullName;
        }

        public string Description { get; set; }
        public string IconLocation { get; set; }
        public string TargetPath { get; set; }

        public void Save()
        {
            // Windows always has the folders the shortcuts go to (the desktop); here they may be missing.
            Directory.CreateDirectory(Path.GetDirectoryName(FullName.Replace('\\', Path.DirectorySeparatorChar)));
            File.WriteAllText(FullName,
                "[Desktop Entry]\n" +
                "Type=Application\n" +
                "Name=" + Path.GetFileNameWithoutExtension(FullName) + "\n" +
                "Comment=" + Description + "\n" +
                "Exec=\"" + TargetPath + "\"\n" +
                "Icon=" + IconLocation + "\n");
        }
    }
}
