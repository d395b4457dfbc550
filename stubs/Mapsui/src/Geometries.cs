// Stand-in for Mapsui 2.x (not served by any registry here): the map geometries the topography code builds and reads.
using System.Collections.Generic;
using System.Linq;

namespace Mapsui.Geometries
{
    /// <summary>A geometry of the map; its vertices are its own points, so changing them changes the geometry.</summary>
    public interface IGeometry
    {
        IEnumerable<Point> AllVertices();
        BoundingBox BoundingBox { get; }
    }

    public abstract class Geometry : IGeometry
    {
        public abstract IEnumerable<Point> AllVertices();

        public BoundingBox BoundingBox
        {
            get
            {
                var vertices = AllVertices().ToList();
                if (vertices.Count == 0) return null;
                return new BoundingBox(new Point(vertices.Min(v => v.X), vertices.Min(v => v.Y)), new Point(vertices.Max(v => v.X), vertices.Max(v => v.Y)));
            }
        }
    }

    public class Point : Geometry
    {
        public Point() { }
        public Point(double x, double y) { X = x; Y = y; }
        public double X { get; set; }
        public double Y { get; set; }
        public Point Clone() => new Point(X, Y);
        public override IEnumerable<Point> AllVertices() { yield return this; }
    }

    public class MultiPoint : Geometry
    {
        public IList<Point> Points { get; set; } = new List<Point>();
        public override IEnumerable<Point> AllVertices() => Points;
    }

    public class LineString : Geometry
    {
        public LineString() { }
        public LineString(IEnumerable<Point> vertices) { Vertices = vertices.ToList(); }
        public IList<Point> Vertices { get; set; } = new List<Point>();
        public int NumPoints => Vertices.Count;
        /// <summary>True when it has vertices and the last one lies on the first.</summary>
        public bool IsClosed => Vertices.Count > 0 && Vertices[0].X == Vertices[Vertices.Count - 1].X && Vertices[0].Y == Vertices[Vertices.Count - 1].Y;
        public override IEnumerable<Point> AllVertices() => Vertices;
    }

    public class LinearRing : LineString
    {
        public LinearRing() { }
        public LinearRing(IEnumerable<Point> vertices) : base(vertices) { }
    }

    public class Polygon : Geometry
    {
        public Polygon() { }
        public Polygon(LinearRing exteriorRing) { ExteriorRing = exteriorRing; }
        public LinearRing ExteriorRing { get; set; } = new LinearRing();
        public IList<LinearRing> InteriorRings { get; set; } = new List<LinearRing>();
        public override IEnumerable<Point> AllVertices() => ExteriorRing.Vertices.Concat(InteriorRings.SelectMany(r => r.Vertices));
    }

    /// <summary>An extent given by its corners.</summary>
    public class BoundingBox
    {
        public BoundingBox(Point min, Point max) { Min = min; Max = max; }
        public Point Min { get; }
        public Point Max { get; }
        public double Width => Max.X - Min.X;
        public double Height => Max.Y - Min.Y;
        public BoundingBox Grow(double amount) => Grow(amount, amount);
        /// <summary>A new box reaching amountX further left and right and amountY further down and up.</summary>
        public BoundingBox Grow(double amountX, double amountY) => new BoundingBox(new Point(Min.X - amountX, Min.Y - amountY), new Point(Max.X + amountX, Max.Y + amountY));
        public BoundingBox Join(BoundingBox box) => box == null ? this : new BoundingBox(new Point(System.Math.Min(Min.X, box.Min.X), System.Math.Min(Min.Y, box.Min.Y)), new Point(System.Math.Max(Max.X, box.Max.X), System.Math.Max(Max.Y, box.Max.Y)));
        public bool Intersects(BoundingBox box) => box != null && Min.X <= box.Max.X && box.Min.X <= Max.X && Min.Y <= box.Max.Y && box.Min.Y <= Max.Y;
    }
}

