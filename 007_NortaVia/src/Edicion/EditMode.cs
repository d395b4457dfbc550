/*
 * Editing modes; None, value zero, is the default when unset.
 */
namespace NortaVia.Edicion
{
    public enum EditMode
    {
        None,
        AddPoint,
        AddLine,
        DrawingLine,
        AddPolygon,
        DrawingPolygon,
        Modify,
        Rotate,
        Scale
    }
}
