// Part of the stand-in for the AutoCAD .NET API (AutoCAD can't be had here): the LayerManager namespace, which a part imports without taking anything from it.
namespace Autodesk.AutoCAD.LayerManager
{
    /// <summary>Base of the layer filters of the layer manager; nothing uses its members.</summary>
    public abstract class LayerFilter { }
}
