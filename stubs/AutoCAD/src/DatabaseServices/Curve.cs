// Part of the stand-in for the AutoCAD .NET API (AutoCAD can't be had here): curves as chains of line and arc pieces, with parameters, distances, closest points and intersections.
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;

namespace Autodesk.AutoCAD.DatabaseServices
{
    /// <summary>A straight or circular piece of a curve, the arc lying parallel to the XY plane (Z runs linearly from A to B).</summary>
    internal sealed class Seg
    {
        internal Point3d A, B;
        internal bool IsArc;
        internal Point3d C;
        internal double R, A0, Sweep; // start angle and signed sweep (positive counter-clockwise)

        internal static Seg Line(Point3d a, Point3d b) => new Seg { A = a, B = b };

        internal static Seg Arc(Point3d center, double radius, double startAngle, double sweep, double z0, double z1)
        {
            var s = new Seg { IsArc = true, C = new Point3d(center.X, center.Y, z0), R = radius, A0 = startAngle, Sweep = sweep };
            s.A = new Point3d(center.X + radius * Math.Cos(startAngle), center.Y + radius * Math.Sin(startAngle), z0);
            s.B = new Point3d(center.X + radius * Math.Cos(startAngle + sweep), center.Y + radius * Math.Sin(startAngle + sweep), z1);
            return s;
        }

        /// <summary>Arc from a to b whose bulge is the tangent of a quarter of its signed sweep.</summary>
        internal static Seg Bulge(Point3d a, Point3d b, double bulge)
        {
            if (Math.Abs(bulge) < 1e-12 || a.IsEqualTo(b)) return Line(a, b);
            var sweep = 4 * Math.Atan(bulge);
            var chord = Math.Sqrt((b.X - a.X) * (b.X - a.X) + (b.Y - a.Y) * (b.Y - a.Y));
            var r = chord / (2 * Math.Abs(Math.Sin(sweep / 2)));
            // Center lies on the chord's bisector, at distance d from the middle, to the left for positive bulge.
            var mx = (a.X + b.X) / 2; var my = (a.Y + b.Y) / 2;
            var ux = (b.X - a.X) / chord; var uy = (b.Y - a.Y) / chord;
            var d = r * Math.Cos(sweep / 2) * Math.Sign(bulge);
            var cx = mx - uy * d; var cy = my + ux * d;
            var start = Math.Atan2(a.Y - cy, a.X - cx);
            var s = Arc(new Point3d(cx, cy, a.Z), r, start, sweep, a.Z, b.Z);
            s.A = a; s.B = b;
            return s;
        }

        internal double Length => IsArc ? R * Math.Abs(Sweep) : A.DistanceTo(B);
        internal double BulgeValue => IsArc ? Math.Tan(Sweep / 4) : 0;

        internal Point3d At(double f)
        {
            var z = A.Z + (B.Z - A.Z) * f;
            if (!IsArc) return new Point3d(A.X + (B.X - A.X) * f, A.Y + (B.Y - A.Y) * f, z);
            var t = A0 + Sweep * f;
            return new Point3d(C.X + R * Math.Cos(t), C.Y + R * Math.Sin(t), z);
        }

        /// <summary>Derivative of the point with respect to f.</summary>
        internal Vector3d Tangent(double f)
        {
            if (!IsArc) return B - A;
            var t = A0 + Sweep * f;
            return new Vector3d(-R * Math.Sin(t) * Sweep, R * Math.Cos(t) * Sweep, B.Z - A.Z);
        }

        /// <summary>Fraction along the piece of the point nearest p (clamped to the piece unless unbounded).</summary>
        internal double Closest(Point3d p, bool unbounded = false)
        {
            if (!IsArc)
            {
                var d = B - A;
                var l = d.LengthSqrd;
                if (l == 0) return 0;
                var f = (p - A).DotProduct(d) / l;
                return unbounded ? f : Math.Max(0, Math.Min(1, f));
            }
            var rel = RelAngle(Math.Atan2(p.Y - C.Y, p.X - C.X));
            var fr = rel / Math.Abs(Sweep);
            if (fr <= 1 || unbounded) return fr;
            // Outside the arc: the nearer end.
            return At(0).DistanceTo(p) <= At(1).DistanceTo(p) ? 0 : 1;
        }

        /// <summary>Angle from the start in the sweep's direction, in [0, 2π).</summary>
        internal double RelAngle(double angle)
        {
            var rel = (angle - A0) * Math.Sign(Sweep == 0 ? 1 : Sweep);
            rel %= 2 * Math.PI;
            if (rel < 0) rel += 2 * Math.PI;
            if (rel > 2 * Math.PI - 1e-12) rel = 0;
            return rel;
        }

        internal bool OnArc(Point3d p, bool unbounded) => unbounded || RelAngle(Math.Atan2(p.Y - C.Y, p.X - C.X)) <= Math.Abs(Sweep) + 1e-10;

        internal IEnumerable<Point3d> Extremes()
        {
            yield return A;
            yield return B;
            if (!IsArc) yield break;
            for (int k = 0; k < 4; k++)
            {
                var ang = k * Math.PI / 2;
                if (RelAngle(ang) <= Math.Abs(Sweep)) yield return new Point3d(C.X + R * Math.Cos(ang), C.Y + R * Math.Sin(ang), A.Z);
            }
        }

        /// <summary>Signed area between the chord A-B and the arc (zero for a line).</summary>
        internal double ArcSegmentArea => IsArc ? 0.5 * R * R * (Sweep - Math.Sin(Sweep)) : 0;

        internal static List<Seg> Of(Entity e) => e is Curve c ? c.Segments() : e is Face f ? f.Edges() : null;

        /// <summary>Points where pieces of a meet pieces of b in plan; an extended chain has its end pieces unbounded.</summary>
        internal static IEnumerable<Point3d> Intersections(List<Seg> a, bool extendA, List<Seg> b, bool extendB, Plane plane)
        {
            // The plane argument is never used: pieces meet only in plan, on X and Y. AutoCAD's
            // IntersectWith, by contrast, projects onto the plane it is given.
            for (int i = 0; i < a.Count; i++)
                for (int j = 0; j < b.Count; j++)
                {
                    var ua = extendA && (i == 0 || i == a.Count - 1);
                    var ub = extendB && (j == 0 || j == b.Count - 1);
                    foreach (var p in Meet(a[i], ua, b[j], ub)) yield return p;
                }
        }

        private static IEnumerable<Point3d> Meet(Seg s, bool us, Seg t, bool ut)
        {
            const double eps = 1e-9;
            if (!s.IsArc && !t.IsArc)
            {
                double dx1 = s.B.X - s.A.X, dy1 = s.B.Y - s.A.Y, dx2 = t.B.X - t.A.X, dy2 = t.B.Y - t.A.Y;
                var den = dx1 * dy2 - dy1 * dx2;
                if (Math.Abs(den) < 1e-14) yield break;
                var ex = t.A.X - s.A.X; var ey = t.A.Y - s.A.Y;
                var f = (ex * dy2 - ey * dx2) / den;
                var g = (ex * dy1 - ey * dx1) / den;
                if ((us || (f >= -eps && f <= 1 + eps)) && (ut || (g >= -eps && g <= 1 + eps))) yield return s.At(f);
                yield break;
            }
            if (s.IsArc && t.IsArc)
            {
                double dx = t.C.X - s.C.X, dy = t.C.Y - s.C.Y, d = Math.Sqrt(dx * dx + dy * dy);
                if (d < 1e-14 || d > s.R + t.R + eps || d < Math.Abs(s.R - t.R) - eps) yield break;
                var a = (s.R * s.R - t.R * t.R + d * d) / (2 * d);
                var h = Math.Sqrt(Math.Max(0, s.R * s.R - a * a));
                var mx = s.C.X + a * dx / d; var my = s.C.Y + a * dy / d;
                var cands = h < 1e-12 ? new[] { new Point3d(mx, my, 0) } : new[] { new Point3d(mx + h * dy / d, my - h * dx / d, 0), new Point3d(mx - h * dy / d, my + h * dx / d, 0) };
                foreach (var c in cands)
                    if (s.OnArc(c, us) && t.OnArc(c, ut)) yield return s.At(s.Closest(c, us));
                yield break;
            }
            var line = s.IsArc ? t : s; var arc = s.IsArc ? s : t;
            var ul = s.IsArc ? ut : us; var ua = s.IsArc ? us : ut;
            double lx = line.B.X - line.A.X, ly = line.B.Y - line.A.Y;
            double fx = line.A.X - arc.C.X, fy = line.A.Y - arc.C.Y;
            double qa = lx * lx + ly * ly, qb = 2 * (fx * lx + fy * ly), qc = fx * fx + fy * fy - arc.R * arc.R;
            var disc = qb * qb - 4 * qa * qc;
            if (qa == 0 || disc < -1e-12) yield break;
            var sq = Math.Sqrt(Math.Max(0, disc));
            var roots = sq < 1e-12 ? new[] { -qb / (2 * qa) } : new[] { (-qb - sq) / (2 * qa), (-qb + sq) / (2 * qa) };
            foreach (var f in roots)
            {
                if (!ul && (f < -eps || f > 1 + eps)) continue;
                var p = line.At(f);
                if (!arc.OnArc(p, ua)) continue;
                yield return s.IsArc ? s.At(s.Closest(p, us)) : p;
            }
        }
    }

    public abstract class Curve : Entity
    {
        /// <summary>The curve as a chain of pieces in order.</summary>
        internal abstract List<Seg> Segments();

        /// <summary>Parameter at the start of piece i and the parameter span of that piece (vertex index based by default).</summary>
        internal virtual double SegStartParam(int i) => i;
        internal virtual double SegParamSpan(int i) => 1;

        internal override IEnumerable<Point3d> ExtentPoints() => Segments().SelectMany(s => s.Extremes());

        public virtual Point3d StartPoint
        {
            get { var s = Segments(); return s.Count == 0 ? Point3d.Origin : s[0].A; }
            set => throw new Runtime.Exception(ErrorStatus.NotApplicable);
        }

        public virtual Point3d EndPoint
        {
            get { var s = Segments(); return s.Count == 0 ? Point3d.Origin : s[s.Count - 1].B; }
            set => throw new Runtime.Exception(ErrorStatus.NotApplicable);
        }

        public virtual bool Closed { get => false; set => throw new Runtime.Exception(ErrorStatus.NotApplicable); }

        public virtual double StartParam => SegStartParam(0);
        public virtual double EndParam { get { var n = Math.Max(1, Segments().Count); return SegStartParam(n - 1) + SegParamSpan(n - 1); } }

        /// <summary>Enclosed area, the curve closed by the chord from its end to its start.</summary>
        public virtual double Area
        {
            get
            {
                double a = 0;
                var segs = Segments();
                foreach (var s in segs) a += 0.5 * (s.A.X * s.B.Y - s.B.X * s.A.Y) + s.ArcSegmentArea;
                if (segs.Count > 0) { var p = segs[segs.Count - 1].B; var q = segs[0].A; a += 0.5 * (p.X * q.Y - q.X * p.Y); }
                return Math.Abs(a);
            }
        }

        internal double TotalLength => Segments().Sum(s => s.Length);

        private void Locate(double param, out int index, out double fraction)
        {
            var segs = Segments();
            if (segs.Count == 0) throw new Runtime.Exception(ErrorStatus.DegenerateGeometry);
            if (param < StartParam - 1e-9 || param > EndParam + 1e-9) throw new Runtime.Exception(ErrorStatus.InvalidInput);
            index = segs.Count - 1;
            for (int i = 0; i < segs.Count; i++)
                if (param < SegStartParam(i) + SegParamSpan(i)) { index = i; break; }
            var span = SegParamSpan(index);
            fraction = span == 0 ? 0 : Math.Max(0, Math.Min(1, (param - SegStartParam(index)) / span));
        }

        private void Nearest(Point3d point, out int index, out double fraction)
        {
            var segs = Segments();
            if (segs.Count == 0) throw new Runtime.Exception(ErrorStatus.DegenerateGeometry);
            index = 0; fraction = 0; var best = double.MaxValue;
            for (int i = 0; i < segs.Count; i++)
            {
                var f = segs[i].Closest(point);
                var d = segs[i].At(f).DistanceTo(point);
                if (d < best - 1e-12) { best = d; index = i; fraction = f; }
            }
        }

        public Point3d GetPointAtParameter(double value) { Locate(value, out var i, out var f); return Segments()[i].At(f); }

        /// <summary>
        /// Gives the parameter of the nearest point even when the point is off the curve, whereas
        /// AutoCAD throws InvalidInput for a point not on the curve. GetDistAtPoint behaves the
        /// same way, since it calls this method.
        /// </summary>
        public double GetParameterAtPoint(Point3d point) { Nearest(point, out var i, out var f); return SegStartParam(i) + f * SegParamSpan(i); }

        public double GetDistanceAtParameter(double value)
        {
            Locate(value, out var i, out var f);
            var segs = Segments();
            return segs.Take(i).Sum(s => s.Length) + segs[i].Length * f;
        }

        public double GetParameterAtDistance(double dist)
        {
            var segs = Segments();
            if (dist < -1e-9 || dist > TotalLength + 1e-9) throw new Runtime.Exception(ErrorStatus.InvalidInput);
            for (int i = 0; i < segs.Count; i++)
            {
                var l = segs[i].Length;
                if (dist <= l || i == segs.Count - 1) return SegStartParam(i) + (l == 0 ? 0 : Math.Min(1, Math.Max(0, dist / l))) * SegParamSpan(i);
                dist -= l;
            }
            return StartParam;
        }

        public double GetDistAtPoint(Point3d point) => GetDistanceAtParameter(GetParameterAtPoint(point));

        public Point3d GetPointAtDist(double value) => GetPointAtParameter(GetParameterAtDistance(value));

        /// <summary>Derivative of the point with respect to the parameter.</summary>
        public Vector3d GetFirstDerivative(double value)
        {
            Locate(value, out var i, out var f);
            return Segments()[i].Tangent(f) / SegParamSpan(i);
        }

        public Point3d GetClosestPointTo(Point3d givenPoint, bool extend)
        {
            var segs = Segments();
            if (extend && !Closed && segs.Count > 0)
            {
                var cands = new List<Point3d>();
                for (int i = 0; i < segs.Count; i++)
                    cands.Add(segs[i].At(segs[i].Closest(givenPoint, i == 0 || i == segs.Count - 1)));
                return cands.OrderBy(c => c.DistanceTo(givenPoint)).First();
            }
            Nearest(givenPoint, out var k, out var f);
            return segs[k].At(f);
        }

        /// <summary>
        /// Always a plane through the start point with a Z normal, whatever the curve. AutoCAD
        /// returns the curve's own plane.
        /// </summary>
        public virtual Plane GetPlane() => new Plane(StartPoint, Vector3d.ZAxis);

        public virtual void ReverseCurve() => throw new Runtime.Exception(ErrorStatus.NotApplicable);

        public override void Explode(DBObjectCollection entitySet)
        {
            foreach (var s in Segments())
            {
                if (!s.IsArc) entitySet.Add(WithPropertiesOf(new Line(s.A, s.B)));
                else
                {
                    var start = s.Sweep > 0 ? s.A0 : s.A0 + s.Sweep;
                    entitySet.Add(WithPropertiesOf(new Arc(s.C, Math.Abs(s.R), start, start + Math.Abs(s.Sweep))));
                }
            }
        }
    }
}
