// Part of the stand-in for the AutoCAD .NET API (AutoCAD can't be had here): the font of a text style.
namespace Autodesk.AutoCAD.GraphicsInterface
{
    public struct FontDescriptor
    {
        public FontDescriptor(string typeface, bool bold, bool italic, int characterSet, int pitchAndFamily)
        {
            TypeFace = typeface;
            Bold = bold;
            Italic = italic;
        }

        public string TypeFace { get; }
        public bool Bold { get; }
        public bool Italic { get; }
    }
}
