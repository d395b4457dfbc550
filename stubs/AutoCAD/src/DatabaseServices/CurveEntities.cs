// Part of the stand-in for the AutoCAD .NET API (AutoCAD can't be had here): lines, arcs, circles, polylines (with bulges), 2D/3D polylines with their vertices, and splines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;

namespace Autodesk.AutoCAD.DatabaseServices
{
    /// <summary>
    /// Each curve here describes its shape as a list of Seg pieces through Segments, and
    /// SegStartParam and SegParamSpan give each piece's start parameter and span. Polyline keeps 2D
    /// vertices with bulges at one elevation. Polyline2d and Polyline3d keep separate vertex
    /// entities, which join the drawing with their polyline. Spline is sampled into 16 straight
    /// pieces between each pair of fit points.
    /// </summary>
    public enum SegmentType { Line = 0, Arc = 1, Coincident = 2, Empty = 4 }
    public enum Poly3dType { SimplePoly = 0 }
    public enum KnotParameterizationEnum { Chord = 0 }

    public class Line : Curve
    {
        private Point3d start, end;

        public Line() { }
        public Line(Point3d pointer1, Point3d pointer2) { start = pointer1; end = pointer2; }

        public override Point3d StartPoint { get => start; set => start = value; }
        public override Point3d EndPoint { get => end; set => end = value; }
        public double Length => start.DistanceTo(end);

        /// <summary>Angle in plan from the X axis, in [0, 2π).</summary>
        public double Angle { get { var a = Math.Atan2(end.Y - start.Y, end.X - start.X); return a < 0 ? a + 2 * Math.PI : a; } }

        internal override List<Seg> Segments() => new List<Seg> { Seg.Line(start, end) };
        internal override double SegStartParam(int i) => 0;
        internal override double SegParamSpan(int i) => Length;

        public override void TransformBy(Matrix3d transform) { start = start.TransformBy(transform); end = end.TransformBy(transform); }
        public override void ReverseCurve() { var t = start; start = end; end = t; }
    }

    public class Circle : Curve
    {
        private Point3d center;
        private double radius;

        public Circle() { }

        public Point3d Center { get => center; set => center = value; }
        public double Radius { get => radius; set => radius = value; }
        public override bool Closed { get => true; set { } }
        public override double Area => Math.PI * radius * radius;

        internal override List<Seg> Segments() => new List<Seg> { Seg.Arc(center, radius, 0, 2 * Math.PI, center.Z, center.Z) };
        internal override double SegStartParam(int i) => 0;
        internal override double SegParamSpan(int i) => 2 * Math.PI;

        public override void TransformBy(Matrix3d transform) { radius *= transform.ScaleFactor; center = center.TransformBy(transform); }
    }

    public class Arc : Curve
    {
        private Point3d center;
        private double radius, startAngle, endAngle;

        public Arc(Point3d center, double radius, double startAngle, double endAngle) { this.center = center; this.radius = radius; this.startAngle = startAngle; this.endAngle = endAngle; }

        public Point3d Center { get => center; set => center = value; }
        public double Radius { get => radius; set => radius = value; }
        public double StartAngle { get => startAngle; set => startAngle = value; }
        public double EndAngle { get => endAngle; set => endAngle = value; }

        /// <summary>Counter-clockwise sweep from the start angle to the end angle.</summary>
        public double TotalAngle { get { var s = (endAngle - startAngle) % (2 * Math.PI); return s <= 0 ? s + 2 * Math.PI : s; } }

        internal override List<Seg> Segments() => new List<Seg> { Seg.Arc(center, radius, startAngle, TotalAngle, center.Z, center.Z) };
        internal override double SegStartParam(int i) => startAngle;
        internal override double SegParamSpan(int i) => TotalAngle;

        public override void TransformBy(Matrix3d transform)
        {
            var s = StartPoint.TransformBy(transform); var e = EndPoint.TransformBy(transform);
            var mirrored = transform.Apply(Vector3d.XAxis).CrossProduct(transform.Apply(Vector3d.YAxis)).Z < 0;
            center = center.TransformBy(transform);
            radius *= transform.ScaleFactor;
            if (mirrored) { var t = s; s = e; e = t; }
            startAngle = Math.Atan2(s.Y - center.Y, s.X - center.X);
            endAngle = Math.Atan2(e.Y - center.Y, e.X - center.X);
        }
    }

    public class Polyline : Curve
    {
        [Serializable]
        private struct Vertex
        {
            public Point2d Point;
            public double Bulge, StartWidth, EndWidth;
        }

        private List<Vertex> vertices = new List<Vertex>();
        private bool closed;
        private double elevation;
        private Vector3d normal = Vector3d.ZAxis;

        public Polyline() { }
        public Polyline(int vertices) { this.vertices.Capacity = vertices; }

        public int NumberOfVertices => vertices.Count;
        public override bool Closed { get => closed; set => closed = value; }
        public double Elevation { get => elevation; set => elevation = value; }
        public Vector3d Normal { get => normal; set => normal = value; }
        public double Length => TotalLength;

        public void AddVertexAt(int index, Point2d pt, double bulge, double startWidth, double endWidth)
        {
            if (index < 0 || index > vertices.Count) throw new Runtime.Exception(ErrorStatus.InvalidIndex);
            vertices.Insert(index, new Vertex { Point = pt, Bulge = bulge, StartWidth = startWidth, EndWidth = endWidth });
        }

        public void RemoveVertexAt(int index) { Check(index); vertices.RemoveAt(index); }

        private void Check(int index) { if (index < 0 || index >= vertices.Count) throw new Runtime.Exception(ErrorStatus.InvalidIndex); }

        public Point2d GetPoint2dAt(int index) { Check(index); return vertices[index].Point; }
        /// <summary>
        /// Only the elevation is added and Normal is never applied, unlike AutoCAD, which returns
        /// the vertex in world coordinates, so polylines with a normal other than the Z axis give
        /// different points here.
        /// </summary>
        public Point3d GetPoint3dAt(int index) { Check(index); var p = vertices[index].Point; return new Point3d(p.X, p.Y, elevation); }
        public double GetBulgeAt(int index) { Check(index); return vertices[index].Bulge; }
        public void SetPointAt(int index, Point2d pt) { Check(index); var v = vertices[index]; v.Point = pt; vertices[index] = v; }

        public override Point3d StartPoint
        {
            get => vertices.Count == 0 ? Point3d.Origin : GetPoint3dAt(0);
            set => SetPointAt(0, new Point2d(value.X, value.Y));
        }

        public override Point3d EndPoint
        {
            get => vertices.Count == 0 ? Point3d.Origin : closed ? GetPoint3dAt(0) : GetPoint3dAt(vertices.Count - 1);
            set => SetPointAt(closed ? 0 : vertices.Count - 1, new Point2d(value.X, value.Y));
        }

        private int SegmentCount => vertices.Count < 2 ? 0 : closed ? vertices.Count : vertices.Count - 1;

        private Seg SegmentAt(int index) => Seg.Bulge(GetPoint3dAt(index), GetPoint3dAt((index + 1) % vertices.Count), vertices[index].Bulge);

        internal override List<Seg> Segments()
        {
            var r = new List<Seg>();
            for (int i = 0; i < SegmentCount; i++) r.Add(SegmentAt(i));
            if (r.Count == 0 && vertices.Count == 1) r.Add(Seg.Line(GetPoint3dAt(0), GetPoint3dAt(0)));
            return r;
        }

        public SegmentType GetSegmentType(int index)
        {
            Check(index);
            if (index >= SegmentCount) return SegmentType.Empty;
            if (vertices[index].Point == vertices[(index + 1) % vertices.Count].Point) return SegmentType.Coincident;
            return vertices[index].Bulge == 0 ? SegmentType.Line : SegmentType.Arc;
        }

        public LineSegment3d GetLineSegmentAt(int index)
        {
            if (GetSegmentType(index) != SegmentType.Line) throw new Runtime.Exception(ErrorStatus.InvalidIndex);
            var s = SegmentAt(index);
            return new LineSegment3d(s.A, s.B);
        }

        public CircularArc3d GetArcSegmentAt(int index)
        {
            if (GetSegmentType(index) != SegmentType.Arc) throw new Runtime.Exception(ErrorStatus.InvalidIndex);
            var s = SegmentAt(index);
            var start = s.Sweep > 0 ? s.A0 : s.A0 + s.Sweep;
            // The arc always gets the Z axis as its normal here, unlike AutoCAD, which gives the
            // returned arc the polyline's normal.
            return new CircularArc3d(s.C, Vector3d.ZAxis, Vector3d.XAxis, s.R, start, start + Math.Abs(s.Sweep));
        }

        public override void ReverseCurve()
        {
            var n = vertices.Count;
            var r = new List<Vertex>();
            for (int i = n - 1; i >= 0; i--)
            {
                // The bulge of the segment arriving at vertex i now leaves from it, with its sign changed.
                var prev = i - 1 >= 0 ? vertices[i - 1] : closed ? vertices[n - 1] : default;
                r.Add(new Vertex { Point = vertices[i].Point, Bulge = -prev.Bulge, StartWidth = prev.EndWidth, EndWidth = prev.StartWidth });
            }
            if (closed && n > 0)
            {
                // Keep the same start vertex.
                r.Insert(0, r[n - 1]); r.RemoveAt(n);
            }
            vertices = r;
        }

        public override void TransformBy(Matrix3d transform)
        {
            // Normal is left unchanged and the elevation comes from the moved first vertex, unlike
            // AutoCAD, which transforms the normal along with the polyline.
            var mirrored = transform.Apply(Vector3d.XAxis).CrossProduct(transform.Apply(Vector3d.YAxis)).Z < 0;
            for (int i = 0; i < vertices.Count; i++)
            {
                var p = GetPoint3dAt(i).TransformBy(transform);
                var v = vertices[i];
                v.Point = new Point2d(p.X, p.Y);
                if (mirrored) v.Bulge = -v.Bulge;
                vertices[i] = v;
                if (i == 0) elevation = p.Z;
            }
        }
    }

    public class Vertex2d : Entity
    {
        private Point3d position;
        private double bulge;
        public Point3d Position { get => position; set => position = value; }
        public double Bulge { get => bulge; set => bulge = value; }
        internal override IEnumerable<Point3d> ExtentPoints() { yield return position; }
        public override void TransformBy(Matrix3d transform) => position = position.TransformBy(transform);
    }

    public class PolylineVertex3d : Entity
    {
        private Point3d position;
        public PolylineVertex3d(Point3d position) { this.position = position; }
        public Point3d Position { get => position; set => position = value; }
        internal override IEnumerable<Point3d> ExtentPoints() { yield return position; }
        public override void TransformBy(Matrix3d transform) => position = position.TransformBy(transform);
    }

    /// <summary>Old-style polyline whose vertices are objects of their own; enumeration yields the vertex ids.</summary>
    public abstract class VertexPolyline<TVertex> : Curve, IEnumerable<ObjectId> where TVertex : Entity
    {
        private List<TVertex> vertices = new List<TVertex>();
        private bool closed;

        internal List<TVertex> Vertices => vertices.Where(v => !v.IsErased).ToList();
        internal abstract Point3d PositionOf(TVertex v);
        internal virtual double BulgeOf(TVertex v) => 0;

        public override bool Closed { get => closed; set => closed = value; }

        public ObjectId AppendVertex(TVertex vertexToAppend)
        {
            vertices.Add(vertexToAppend);
            return database == null ? ObjectId.Null : database.AddObject(vertexToAppend, id);
        }

        internal override void AddedToDatabase()
        {
            foreach (var v in vertices.Where(v => v.ObjectId.IsNull)) database.AddObject(v, id);
        }

        internal override List<Seg> Segments()
        {
            var vs = Vertices;
            var r = new List<Seg>();
            var n = vs.Count < 2 ? 0 : closed ? vs.Count : vs.Count - 1;
            for (int i = 0; i < n; i++) r.Add(Seg.Bulge(PositionOf(vs[i]), PositionOf(vs[(i + 1) % vs.Count]), BulgeOf(vs[i])));
            return r;
        }


        public override void TransformBy(Matrix3d transform) { foreach (var v in vertices) v.TransformBy(transform); }

        /// <summary>
        /// Bulges stay on their vertices without changing sign, so a Polyline2d with arcs changes
        /// shape here, unlike AutoCAD, whose reversal keeps the same curve.
        /// </summary>
        public override void ReverseCurve() => vertices.Reverse();

        public IEnumerator<ObjectId> GetEnumerator() => Vertices.Select(v => v.ObjectId).ToList().GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class Polyline2d : VertexPolyline<Vertex2d>
    {
        internal override Point3d PositionOf(Vertex2d v) => v.Position;
        internal override double BulgeOf(Vertex2d v) => v.Bulge;
    }

    public class Polyline3d : VertexPolyline<PolylineVertex3d>
    {
        public Polyline3d(Poly3dType polyType, Point3dCollection vertices, bool closed)
        {
            foreach (Point3d p in vertices) AppendVertex(new PolylineVertex3d(p));
            Closed = closed;
        }
        internal override Point3d PositionOf(PolylineVertex3d v) => v.Position;
    }

    /// <summary>Spline through fit points, traced as a Catmull-Rom curve (the tangents given fix its ends).</summary>
    public class Spline : Curve
    {
        private const int Steps = 16;
        private List<Point3d> fitPoints = new List<Point3d>();
        private Vector3d startTangent, endTangent;

        /// <summary>
        /// knotParam, degree and fitTolerance are ignored here, while AutoCAD uses them to build
        /// the spline's NURBS definition.
        /// </summary>
        public Spline(Point3dCollection fitPoints, Vector3d startTangent, Vector3d endTangent, KnotParameterizationEnum knotParam, int degree, double fitTolerance)
        {
            this.fitPoints = fitPoints.Cast<Point3d>().ToList();
            this.startTangent = startTangent; this.endTangent = endTangent;
        }

        public int NumFitPoints => fitPoints.Count;
        public void InsertFitPointAt(int index, Point3d point) => fitPoints.Insert(index, point);

        private Vector3d TangentAt(int i)
        {
            var n = fitPoints.Count;
            if (i == 0) return startTangent.Length > 0 ? startTangent.GetNormal() * fitPoints[0].DistanceTo(fitPoints[1]) : fitPoints[1] - fitPoints[0];
            if (i == n - 1) return endTangent.Length > 0 ? endTangent.GetNormal() * fitPoints[n - 2].DistanceTo(fitPoints[n - 1]) : fitPoints[n - 1] - fitPoints[n - 2];
            return (fitPoints[i + 1] - fitPoints[i - 1]) * 0.5;
        }

        internal override List<Seg> Segments()
        {
            var r = new List<Seg>();
            for (int i = 0; i + 1 < fitPoints.Count; i++)
            {
                Point3d p0 = fitPoints[i], p1 = fitPoints[i + 1];
                Vector3d m0 = TangentAt(i), m1 = TangentAt(i + 1);
                var prev = p0;
                for (int k = 1; k <= Steps; k++)
                {
                    double t = (double)k / Steps, t2 = t * t, t3 = t2 * t;
                    var p = Point3d.Origin + p0.GetAsVector() * (2 * t3 - 3 * t2 + 1) + m0 * (t3 - 2 * t2 + t) + p1.GetAsVector() * (-2 * t3 + 3 * t2) + m1 * (t3 - t2);
                    r.Add(Seg.Line(prev, p));
                    prev = p;
                }
            }
            return r;
        }

        internal override double SegStartParam(int i) => (double)i / Steps;
        internal override double SegParamSpan(int i) => 1.0 / Steps;

        public override void TransformBy(Matrix3d transform)
        {
            fitPoints = fitPoints.Select(p => p.TransformBy(transform)).ToList();
            startTangent = startTangent.TransformBy(transform); endTangent = endTangent.TransformBy(transform);
        }
    }
}
