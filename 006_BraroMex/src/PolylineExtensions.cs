/*
 * Polyline helpers for a point-in-area test, moving a vertex from a 3D point, and clearing or
 * appending vertices; all except the test return the polyline for chaining.
 */
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;

using System.Collections.Generic;

namespace BraroMex
{
    internal static class PolylineExtensions
    {
        /// <summary>
        /// Builds a temporary MPolygon from the polyline's outline. The point counts as inside only
        /// when exactly one loop contains it.
        /// </summary>
        internal static bool IsPointInside(this Polyline Polyline, Point3d Point3d)
        {
            using (MPolygon MPolygon = new MPolygon())
            {
                MPolygon.AppendLoopFromBoundary(Polyline, false, Tolerance.Global.EqualPoint);
                return MPolygon.IsPointInsideMPolygon(Point3d, Tolerance.Global.EqualPoint).Count == 1;
            }
        }
        internal static Polyline SetPointAt(this Polyline Polyline, int Index, Point3d Point3d)
        {
            // Z is dropped; only X and Y reach the vertex.
            Polyline.SetPointAt(Index, new Point2d(Point3d.X, Point3d.Y));
            return Polyline;
        }
        internal static Polyline ClearVertexs(this Polyline Polyline)
        {
            // Vertices are removed from last to first so the remaining indices stay valid.
            for (int i = Polyline.NumberOfVertices - 1; i >= 0; i--) Polyline.RemoveVertexAt(i);
            return Polyline;
        }
        internal static Polyline AddVertexRange(this Polyline Polyline, IEnumerable<Point2d> Points)
        {
            // Each point is appended at the end with zero bulge and zero widths, giving straight
            // segments.
            foreach (Point2d Point in Points) Polyline.AddVertexAt(Polyline.NumberOfVertices, Point, 0, 0, 0);
            return Polyline;
        }
    }
}
