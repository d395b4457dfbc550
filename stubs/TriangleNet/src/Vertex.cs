// Stand-in for Triangle.NET's vertex (Triangle.NET is not served): a point of the plane that callers may subclass.
namespace TriangleNet.Geometry
{
    public class Vertex
    {
        public double X { get; }
        public double Y { get; }

        public Vertex(double x, double y)
        {
            X = x;
            Y = y;
        }
    }
}
