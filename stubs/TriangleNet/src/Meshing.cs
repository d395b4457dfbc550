// Stand-in for Triangle.NET's meshing API (Triangle.NET is not served): the mesher hands the work to its triangulator.
using System.Collections.Generic;
using TriangleNet.Geometry;
using TriangleNet.Topology;

namespace TriangleNet.Meshing
{
    public interface IMesh
    {
        ICollection<Triangle> Triangles { get; }
    }

    public interface ITriangulator
    {
        IMesh Triangulate(IList<Vertex> points);
    }

    public class GenericMesher
    {
        private readonly ITriangulator Triangulator;

        public GenericMesher(ITriangulator triangulator)
        {
            Triangulator = triangulator;
        }

        public IMesh Triangulate(IList<Vertex> points) => Triangulator.Triangulate(points);
    }

    public class QualityOptions
    {
        public double MinimumAngle { get; set; }
    }
}
