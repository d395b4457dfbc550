/*
 * Tests whether a point lies on a line segment: it first checks that the point sits inside the
 * segment's X and Y ranges, then checks collinearity against a tolerance that grows with squared
 * length.
 */
using System;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;

namespace ZenviTo
{
    internal static partial class Extensiones
    {
        internal static bool IntersectPoint(this Line Line, Point3d Point)
        {
            if (Line.StartPoint.X <= Point.X && Point.X <= Line.EndPoint.X ||
               Line.EndPoint.X <= Point.X && Point.X <= Line.StartPoint.X) { } else return false;

            if (Line.StartPoint.Y <= Point.Y && Point.Y <= Line.EndPoint.Y ||
               Line.EndPoint.Y <= Point.Y && Point.Y <= Line.StartPoint.Y) { } else return false;

            // Twice the area of the triangle start-end-point, which is zero when the point is
            // collinear.
            double crossProduct = Math.Abs((Line.StartPoint.X - Point.X) * (Line.EndPoint.Y - Point.Y) - (Line.StartPoint.Y - Point.Y) * (Line.EndPoint.X - Point.X));
            // Deltas are rounded to whole units, so a segment under half a unit on both axes gets
            // zero tolerance and returns false.
            int dxc = Convert.ToInt32(Line.EndPoint.X - Line.StartPoint.X);
            int dyc = Convert.ToInt32(Line.EndPoint.Y - Line.StartPoint.Y);

            // For a 10-by-0 segment, e = 0.000003 × 100 = 0.0003.
            double e = 0.000003 * ((dxc * dxc) + (dyc * dyc));
            return crossProduct < e;
        }
    }
}
