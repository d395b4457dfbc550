// Part of the stand-in for the AutoCAD .NET API (AutoCAD can't be had here): transformation matrices, coordinate systems and planes.
using System;

namespace Autodesk.AutoCAD.Geometry
{
    /// <summary>
    /// Models affine transforms that move points with translation and vectors without it, and that
    /// compose by multiplication. A rotation about a center is built as moving the center to the
    /// origin, rotating about the unit axis, then moving back. Plane derives its X and Y axes
    /// either from the normal alone or from two given axes. CoordinateSystem3d takes its Z axis as
    /// the cross product of its X and Y axes.
    /// </summary>
    public struct Matrix3d : IEquatable<Matrix3d>
    {
        // Row-major 4x4; null stands for the identity so that default(Matrix3d) is usable.
        private readonly double[] m;

        public Matrix3d(double[] data) { m = (double[])data.Clone(); }

        public double this[int row, int column] => m == null ? (row == column ? 1 : 0) : m[row * 4 + column];

        public static Matrix3d Identity => new Matrix3d(new double[] { 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1 });

        public double[] ToArray() { var r = new double[16]; for (int i = 0; i < 16; i++) r[i] = this[i / 4, i % 4]; return r; }

        internal Point3d Apply(Point3d p) => new Point3d(
            this[0, 0] * p.X + this[0, 1] * p.Y + this[0, 2] * p.Z + this[0, 3],
            this[1, 0] * p.X + this[1, 1] * p.Y + this[1, 2] * p.Z + this[1, 3],
            this[2, 0] * p.X + this[2, 1] * p.Y + this[2, 2] * p.Z + this[2, 3]);

        internal Vector3d Apply(Vector3d v) => new Vector3d(
            this[0, 0] * v.X + this[0, 1] * v.Y + this[0, 2] * v.Z,
            this[1, 0] * v.X + this[1, 1] * v.Y + this[1, 2] * v.Z,
            this[2, 0] * v.X + this[2, 1] * v.Y + this[2, 2] * v.Z);

        /// <summary>Uniform scale factor of the matrix (length of the image of a unit vector).</summary>
        internal double ScaleFactor => Apply(Vector3d.XAxis).Length;

        public static Matrix3d operator *(Matrix3d a, Matrix3d b)
        {
            var r = new double[16];
            for (int i = 0; i < 4; i++)
                for (int j = 0; j < 4; j++)
                {
                    double s = 0;
                    for (int k = 0; k < 4; k++) s += a[i, k] * b[k, j];
                    r[i * 4 + j] = s;
                }
            return new Matrix3d(r);
        }

        public static Matrix3d Displacement(Vector3d vector) => new Matrix3d(new double[] { 1, 0, 0, vector.X, 0, 1, 0, vector.Y, 0, 0, 1, vector.Z, 0, 0, 0, 1 });

        public static Matrix3d Rotation(double angle, Vector3d axis, Point3d center)
        {
            var u = axis.GetNormal();
            double c = Math.Cos(angle), s = Math.Sin(angle), t = 1 - c;
            double x = u.X, y = u.Y, z = u.Z;
            var r = new Matrix3d(new double[] {
                t * x * x + c, t * x * y - s * z, t * x * z + s * y, 0,
                t * x * y + s * z, t * y * y + c, t * y * z - s * x, 0,
                t * x * z - s * y, t * y * z + s * x, t * z * z + c, 0,
                0, 0, 0, 1 });
            var o = center.GetAsVector();
            return Displacement(o) * r * Displacement(-o);
        }

        internal static Matrix3d FromSystem(Point3d o, Vector3d x, Vector3d y, Vector3d z)
            => new Matrix3d(new double[] { x.X, y.X, z.X, o.X, x.Y, y.Y, z.Y, o.Y, x.Z, y.Z, z.Z, o.Z, 0, 0, 0, 1 });

        public CoordinateSystem3d CoordinateSystem3d
            => new CoordinateSystem3d(Apply(Point3d.Origin), Apply(Vector3d.XAxis), Apply(Vector3d.YAxis));


        public static bool operator ==(Matrix3d a, Matrix3d b) { for (int i = 0; i < 16; i++) if (a[i / 4, i % 4] != b[i / 4, i % 4]) return false; return true; }
        public static bool operator !=(Matrix3d a, Matrix3d b) => !(a == b);
        public bool Equals(Matrix3d other) => this == other;
        public override bool Equals(object obj) => obj is Matrix3d o && this == o;
        public override int GetHashCode() { int h = 0; for (int i = 0; i < 16; i++) h = h * 31 + this[i / 4, i % 4].GetHashCode(); return h; }
    }

    public struct CoordinateSystem3d
    {
        public CoordinateSystem3d(Point3d origin, Vector3d xAxis, Vector3d yAxis)
        {
            Origin = origin; Xaxis = xAxis; Yaxis = yAxis; Zaxis = xAxis.CrossProduct(yAxis);
        }
        public Point3d Origin { get; }
        public Vector3d Xaxis { get; }
        public Vector3d Yaxis { get; }
        public Vector3d Zaxis { get; }
    }

    public class Plane
    {
        public Plane() : this(Point3d.Origin, Vector3d.ZAxis) { }

        public Plane(Point3d origin, Vector3d normal)
        {
            PointOnPlane = origin;
            Normal = normal.GetNormal();
            // Arbitrary axis rule: the X axis follows from the normal.
            var x = Math.Abs(Normal.X) < 1.0 / 64 && Math.Abs(Normal.Y) < 1.0 / 64
                ? Vector3d.YAxis.CrossProduct(Normal) : Vector3d.ZAxis.CrossProduct(Normal);
            XAxisOf = x.GetNormal();
            YAxisOf = Normal.CrossProduct(XAxisOf).GetNormal();
        }

        public Plane(Point3d origin, Vector3d uAxis, Vector3d vAxis)
        {
            PointOnPlane = origin;
            XAxisOf = uAxis.GetNormal();
            Normal = uAxis.CrossProduct(vAxis).GetNormal();
            YAxisOf = Normal.CrossProduct(XAxisOf).GetNormal();
        }

        public Point3d PointOnPlane { get; }
        public Vector3d Normal { get; }
        internal Point3d Origin => PointOnPlane;
        internal Vector3d XAxisOf { get; }
        internal Vector3d YAxisOf { get; }
    }
}
