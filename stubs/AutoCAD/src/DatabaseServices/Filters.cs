// Part of the stand-in for the AutoCAD .NET API (AutoCAD can't be had here): the DatabaseServices.Filters namespace, which parts import without taking anything from it.
namespace Autodesk.AutoCAD.DatabaseServices.Filters
{
    /// <summary>Base of the drawing's filter objects; nothing uses its members.</summary>
    public abstract class Filter : DBObject { }
}
