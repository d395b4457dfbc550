/*
 * Treats two lines as parallel when their angles agree within 0.0001 radians, directly or offset
 * by pi, so opposite directions count.
 */
using System;
using Autodesk.AutoCAD.DatabaseServices;

namespace ZenviTo
{
    internal static partial class Extensiones
    {
        internal static bool Parallel(this Line Line, Line SecondLine)
        {
            return ((Line.Angle).EqualsByEpsilon(SecondLine.Angle, 0.0001) || (Line.Angle).EqualsByEpsilon(SecondLine.Angle + Math.PI, 0.0001) || (Line.Angle + Math.PI).EqualsByEpsilon(SecondLine.Angle, 0.0001));
        }
    }
}
