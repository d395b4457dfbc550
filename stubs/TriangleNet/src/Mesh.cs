// Stand-in for Triangle.NET's mesh (Triangle.NET is not served): the input vertices and the Delaunay triangles over them.
using System.Collections.Generic;
using TriangleNet.Geometry;
using TriangleNet.Meshing;
using TriangleNet.Topology;

namespace TriangleNet
{
    public class Mesh : IMesh
    {
        internal readonly IList<Vertex> Vertices;
        public ICollection<Triangle> Triangles { get; }

        internal Mesh(IList<Vertex> Vertices, ICollection<Triangle> Triangles)
        {
            this.Vertices = Vertices;
            this.Triangles = Triangles;
        }
    }
}
