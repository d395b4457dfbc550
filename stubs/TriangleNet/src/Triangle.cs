// Stand-in for Triangle.NET's triangle (Triangle.NET is not served): three vertices of the input.
using TriangleNet.Geometry;

namespace TriangleNet.Topology
{
    public class Triangle
    {
        private readonly Vertex[] Vertices;

        internal Triangle(Vertex A, Vertex B, Vertex C)
        {
            Vertices = new[] { A, B, C };
        }

        public Vertex GetVertex(int index) => Vertices[index];
    }
}
