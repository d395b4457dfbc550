/*
 * Inserts a click position as a new vertex on the nearest segment of a vertex list when the click
 * falls within a pixel tolerance. AddInfo and DragInfo hold edit state.
 */
using Mapsui.Geometries;
using Mapsui.Geometries.Utilities;
using Mapsui.Providers;
using Mapsui.UI;
using System.Collections.Generic;

namespace NortaVia.Edicion;

public class AddInfo
{

    public IFeature Feature;

    public IList<Point> Vertices;

    public Point Vertex;
}

public class DragInfo
{

    public IFeature Feature { get; set; }

    public Point Vertex { get; set; }

    public Point StartOffsetToVertex { get; set; }
}

public static class EditHelper
{
    public static bool TryInsertVertex(MapInfo mapInfo, IList<Point> vertices, double screenDistance)
    {

        (var distance, var segment) = GetDistanceAndSegment(mapInfo.WorldPosition, vertices);
        if (IsCloseEnough(distance, mapInfo.Resolution, screenDistance))
        {

            // Index segment + 1 places the point between the segment's two ends, and the clone
            // keeps the list from holding the click's own Point object.
            vertices.Insert(segment + 1, mapInfo.WorldPosition.Clone());
            return true;
        }
        return false;
    }

    private static bool IsCloseEnough(double distance, double resolution, double screenDistance)
    {

        // Converts the pixel tolerance to world units: resolution 2 with screenDistance 10 accepts
        // distances up to 20.
        return distance <= resolution * screenDistance;
    }

    private static (double, int) GetDistanceAndSegment(Point point, IList<Point> points)
    {

        // With fewer than two points the loop never runs, so double.MaxValue comes back and no
        // vertex is inserted.
        var minDistance = double.MaxValue;
        var closestSegment = 0;
        for (var i = 0; i < points.Count - 1; i++)
        {

            var currentDistance = CGAlgorithms.DistancePointLine(point, points[i], points[i + 1]);
            // The strict comparison keeps the earliest segment when two are equally close.
            if (currentDistance < minDistance)
            {

                minDistance = currentDistance;
                closestSegment = i;
            }
        }
        return (minDistance, closestSegment);
    }
}
