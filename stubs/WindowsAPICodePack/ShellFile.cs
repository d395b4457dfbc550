// Stand-in for Microsoft.WindowsAPICodePack.Shell (not served): a file's thumbnail is the preview image a DWG carries, else the file's associated icon.
using System;
using System.Drawing;
using System.IO;
using System.Linq;

namespace Microsoft.WindowsAPICodePack.Shell
{
    public class ShellThumbnail
    {
        private readonly string Path;
        internal ShellThumbnail(string Path) { this.Path = Path; }

        public Bitmap Bitmap
        {
            get
            {
                try { return DwgPreview(File.ReadAllBytes(Path)) ?? Icon.ExtractAssociatedIcon(Path).ToBitmap(); }
                catch { return Icon.ExtractAssociatedIcon(Path).ToBitmap(); }
            }
        }

        private static readonly byte[] Sentinel = { 0x1F, 0x25, 0x6D, 0x07, 0xD4, 0x36, 0x28, 0x28, 0x9D, 0x57, 0xCA, 0x3F, 0x9D, 0x44, 0x10, 0x2B };

        // The DWG header holds at 0x0D the address of its image section: sentinel, overall size,
        // count, then one (code, start, size) entry per image: 2 = BMP without its file header, 6 = PNG.
        private static Bitmap DwgPreview(byte[] Data)
        {
            if (Data.Length < 0x11 || Data[0] != 'A' || Data[1] != 'C') return null;
            int At = BitConverter.ToInt32(Data, 0x0D);
            if (At <= 0 || At + 21 > Data.Length || !Data.Skip(At).Take(16).SequenceEqual(Sentinel)) return null;
            int Count = Data[At + 20];
            for (int I = 0; I < Count; I++)
            {
                int Entry = At + 21 + I * 9;
                byte Code = Data[Entry];
                int Start = BitConverter.ToInt32(Data, Entry + 1), Size = BitConverter.ToInt32(Data, Entry + 5);
                if (Code == 6) return new Bitmap(new MemoryStream(Data, Start, Size));
                if (Code == 2)
                {
                    int Bits = BitConverter.ToInt16(Data, Start + 14), Used = BitConverter.ToInt32(Data, Start + 32);
                    int Colors = Bits > 8 ? 0 : Used > 0 ? Used : 1 << Bits;
                    MemoryStream Bmp = new MemoryStream();
                    BinaryWriter Writer = new BinaryWriter(Bmp);
                    Writer.Write((byte)'B'); Writer.Write((byte)'M'); Writer.Write(14 + Size); Writer.Write(0); Writer.Write(14 + BitConverter.ToInt32(Data, Start) + Colors * 4);
                    Writer.Write(Data, Start, Size);
                    Bmp.Position = 0;
                    return new Bitmap(Bmp);
                }
            }
            return null;
        }
    }

    public class ShellFile
    {
        public ShellThumbnail Thumbnail { get; }
        private ShellFile(string Path) { Thumbnail = new ShellThumbnail(Path); }
        public static ShellFile FromFilePath(string Path) => new ShellFile(Path);
    }
}
