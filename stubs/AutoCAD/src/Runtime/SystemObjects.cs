// Part of the stand-in for the AutoCAD .NET API (AutoCAD can't be had here): the product's language (English, LCID 1033).
namespace Autodesk.AutoCAD.Runtime
{
    public static class SystemObjects
    {
        public static DynamicLinker DynamicLinker { get; } = new DynamicLinker();
    }

    public sealed class DynamicLinker
    {
        public int ProductLcid { get { return 1033; } }
    }
}
