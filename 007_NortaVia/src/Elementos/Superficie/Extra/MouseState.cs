/*
 * Mouse states; Down, value zero, is the default when unset.
 */
namespace NortaVia.Elementos.Superficie.Extra
{
    public enum MouseState
    {
        Down,
        Up,
        Dragging,
        Moving,
        DoubleClick
    }
}
