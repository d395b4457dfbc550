/*
 * Reads point lists from Mapsui geometries: GetVertexLists returns one list per part, while
 * MainVertices returns only the outline. Points, line strings and polygons are handled, and any
 * other geometry type throws NotImplementedException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Mapsui.Geometries;

namespace NortaVia.MetodosExtension
{
    public static class GeometryExtensions
    {
        public static IList<IList<Point>> GetVertexLists(this IGeometry geometry)
        {
            if (geometry is Point point)
            {
                return new List<IList<Point>> { new List<Point> { point } };
            }
            else if (geometry is LineString line)
            {
                return new List<IList<Point>> { new List<Point>(line.Vertices) };
            }
            else if (geometry is Polygon polygon)
            {
                // The exterior ring comes first, then each interior ring in order, so a polygon
                // with two holes yields three lists.
                var vertexLists = new List<IList<Point>> { ((LineString)polygon.ExteriorRing).Vertices };
                vertexLists.AddRange(polygon.InteriorRings.Select(i => ((LineString)i).Vertices));
                return vertexLists;
            }
            else
            {
                throw new NotImplementedException();
            }
        }

        public static IList<Point> MainVertices(this IGeometry geometry)
        {
            if (geometry is LineString line)
            {
                return line.Vertices;
            }
            if (geometry is Polygon polygon)
            {
                // Interior rings are left out.
                return ((LineString) polygon.ExteriorRing).Vertices;
            }
            if (geometry is Point point)
            {
                return new List<Point> { point };
            }
            throw new NotImplementedException();
        }
    }
}
