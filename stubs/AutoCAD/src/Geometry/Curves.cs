// Part of the stand-in for the AutoCAD .NET API (AutoCAD can't be had here): point collections and geometric curves.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Autodesk.AutoCAD.Geometry
{
    /// <summary>
    /// Supplies point collections and curves that report their end points and closest points. IsOn
    /// is true when the closest point lies within the tolerance's EqualPoint of the given point.
    /// </summary>
    public class Point2dCollection : Collection<Point2d>
    {
        public Point2dCollection() { }
        public Point2d[] ToArray() => this.ToList().ToArray();
    }

    public class Point3dCollection : Collection<Point3d>
    {
        public Point3dCollection() { }
    }

    public class LineSegment2d
    {
        public LineSegment2d(Point2d point1, Point2d point2) { StartPoint = point1; EndPoint = point2; }
        public Point2d StartPoint { get; }
        public Point2d EndPoint { get; }
    }

    public abstract class Curve3d
    {
        public abstract Point3d StartPoint { get; }
        public abstract Point3d EndPoint { get; }
        public abstract Point3d GetClosestPointTo(Point3d point);
        public bool IsOn(Point3d point) => IsOn(point, Tolerance.Global);
        public bool IsOn(Point3d point, Tolerance tolerance) => GetClosestPointTo(point).DistanceTo(point) <= tolerance.EqualPoint;
    }

    public class LineSegment3d : Curve3d
    {
        public LineSegment3d(Point3d point1, Point3d point2) { start = point1; end = point2; }
        private readonly Point3d start, end;
        public override Point3d StartPoint => start;
        public override Point3d EndPoint => end;
        public override Point3d GetClosestPointTo(Point3d point)
        {
            var d = end - start;
            var l = d.LengthSqrd;
            if (l == 0) return start;
            var t = Math.Max(0, Math.Min(1, (point - start).DotProduct(d) / l));
            return start + d * t;
        }
    }

    public class CircularArc3d : Curve3d
    {
        /// <summary>Arc about the center in the plane of the normal, from startAngle to endAngle counter-clockwise (angles from the plane's X axis).</summary>
        public CircularArc3d(Point3d center, Vector3d normal, Vector3d referenceVector, double radius, double startAngle, double endAngle)
        {
            Center = center; Normal = normal.GetNormal(); ReferenceVector = referenceVector.GetNormal(); Radius = radius; StartAngle = startAngle; EndAngle = endAngle;
        }
        public Point3d Center { get; }
        public Vector3d Normal { get; }
        public Vector3d ReferenceVector { get; }
        public double Radius { get; }
        public double StartAngle { get; }
        public double EndAngle { get; }
        internal Point3d PointAt(double angle)
        {
            var y = Normal.CrossProduct(ReferenceVector);
            return Center + ReferenceVector * (Radius * Math.Cos(angle)) + y * (Radius * Math.Sin(angle));
        }
        public override Point3d StartPoint => PointAt(StartAngle);
        public override Point3d EndPoint => PointAt(EndAngle);
        public override Point3d GetClosestPointTo(Point3d point)
        {
            var y = Normal.CrossProduct(ReferenceVector);
            var v = point - Center;
            var a = Math.Atan2(v.DotProduct(y), v.DotProduct(ReferenceVector));
            var sweep = EndAngle - StartAngle;
            var rel = a - StartAngle;
            while (rel < 0) rel += 2 * Math.PI;
            while (rel >= 2 * Math.PI) rel -= 2 * Math.PI;
            if (rel <= sweep) return PointAt(StartAngle + rel);
            return StartPoint.DistanceTo(point) <= EndPoint.DistanceTo(point) ? StartPoint : EndPoint;
        }
    }

    public class NurbCurve3d : Curve3d
    {
        private readonly List<Point3d> fitPoints;
        internal NurbCurve3d(Point3dCollection fitPoints) { this.fitPoints = fitPoints.ToList(); }
        public override Point3d StartPoint => fitPoints[0];
        public override Point3d EndPoint => fitPoints[fitPoints.Count - 1];
        /// <summary>
        /// AutoCAD finds the closest point on the spline itself. This stub instead takes the
        /// nearest point on the straight segments joining the fit points, so its results differ
        /// wherever the spline bends.
        /// </summary>
        public override Point3d GetClosestPointTo(Point3d point)
        {
            Point3d best = fitPoints[0];
            for (int i = 0; i + 1 < fitPoints.Count; i++)
            {
                var c = new LineSegment3d(fitPoints[i], fitPoints[i + 1]).GetClosestPointTo(point);
                if (c.DistanceTo(point) < best.DistanceTo(point)) best = c;
            }
            return best;
        }
    }
}
