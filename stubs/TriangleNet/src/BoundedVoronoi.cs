// Stand-in for Triangle.NET's bounded Voronoi diagram (Triangle.NET is not served): NetTopologySuite builds the cells, clipped to the mesh's bounds.
using System.Linq;
using NetTopologySuite.Geometries;
using NetTopologySuite.Triangulate;

namespace TriangleNet.Voronoi
{
    public class BoundedVoronoi
    {
        private readonly NetTopologySuite.Geometries.Geometry Cells;

        public BoundedVoronoi(Mesh mesh)
        {
            var Sites = mesh.Vertices.Select(V => new Coordinate(V.X, V.Y)).ToList();
            var Builder = new VoronoiDiagramBuilder { ClipEnvelope = new Envelope(Sites) };
            Builder.SetSites(Sites);
            Cells = Builder.GetDiagram(new GeometryFactory());
        }
    }
}
