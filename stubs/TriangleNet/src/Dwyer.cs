// Stand-in for Triangle.NET's Dwyer triangulator (Triangle.NET is not served): the Delaunay triangulation comes from NetTopologySuite.
using System.Collections.Generic;
using NetTopologySuite.Geometries;
using NetTopologySuite.Triangulate;
using TriangleNet.Geometry;
using Triangle = TriangleNet.Topology.Triangle;

namespace TriangleNet.Meshing.Algorithm
{
    public class Dwyer : ITriangulator
    {
        public IMesh Triangulate(IList<Vertex> points)
        {
            // Each site keeps the caller's vertex (subclasses included); repeated X,Y keep the first.
            var Sites = new Dictionary<Coordinate, Vertex>();
            foreach (Vertex Vertex in points)
            {
                var Coordinate = new Coordinate(Vertex.X, Vertex.Y);
                if (!Sites.ContainsKey(Coordinate)) Sites.Add(Coordinate, Vertex);
            }
            var Builder = new DelaunayTriangulationBuilder();
            Builder.SetSites(Sites.Keys);
            var Triangles = new List<Triangle>();
            NetTopologySuite.Geometries.Geometry Result = Builder.GetTriangles(new GeometryFactory());
            for (int i = 0; i < Result.NumGeometries; i++)
            {
                Coordinate[] Ring = Result.GetGeometryN(i).Coordinates;
                Triangles.Add(new Triangle(Sites[Ring[0]], Sites[Ring[1]], Sites[Ring[2]]));
            }
            return new Mesh(points, Triangles);
        }
    }
}
