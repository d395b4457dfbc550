// Stand-in for Dreambuild.AutoCAD (an outside library built on AutoCAD, not served): point and curve helpers over the AutoCAD geometry.
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;

namespace Dreambuild.AutoCAD
{
    public static class Algorithms
    {
        /// <summary>The point that stands for "no point" (a refused or cancelled point prompt).</summary>
        public static readonly Point3d NullPoint3d = new Point3d(double.NaN, double.NaN, double.NaN);

        public static bool IsNull(this Point3d point)
        {
            return double.IsNaN(point.X);
        }

        /// <summary>The vertices, in order.</summary>
        public static IEnumerable<Point3d> GetPolyPoints(this Polyline poly)
        {
            return Enumerable.Range(0, poly.NumberOfVertices).Select(poly.GetPoint3dAt).ToList();
        }

        /// <summary>The points that split each segment in divs equal parts, from the start to the end (a closed polyline ends at its start).</summary>
        public static IEnumerable<Point3d> GetPoints(this Polyline poly, int divs = 1)
        {
            return Divide(poly, divs);
        }

        public static IEnumerable<Point3d> GetPoints(this Polyline3d poly, int divs = 1)
        {
            return Divide(poly, divs);
        }

        private static List<Point3d> Divide(Curve curve, int divs)
        {
            var n = (int)System.Math.Round((curve.EndParam - curve.StartParam) * divs);
            return Enumerable.Range(0, n + 1).Select(i => curve.GetPointAtParameter(curve.StartParam + (double)i / divs)).ToList();
        }

        /// <summary>The centre of the entity's extents.</summary>
        public static Point3d GetCenter(this Entity entity)
        {
            var extents = entity.Bounds.Value;
            return new Point3d((extents.MinPoint.X + extents.MaxPoint.X) / 2, (extents.MinPoint.Y + extents.MaxPoint.Y) / 2, (extents.MinPoint.Z + extents.MaxPoint.Z) / 2);
        }

        public static Polyline ToPolyline(this Line line)
        {
            return NoDraw.Pline(line.StartPoint, line.EndPoint);
        }
    }
}
