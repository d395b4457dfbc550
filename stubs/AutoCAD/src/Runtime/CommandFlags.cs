// Part of the stand-in for the AutoCAD .NET API (AutoCAD can't be had here): the flags of a command.
using System;

namespace Autodesk.AutoCAD.Runtime
{
    [Flags]
    public enum CommandFlags
    {
        Modal = 0,
        NoHistory = 0x40000,
        NoUndoMarker = 0x800000
    }
}
