/*
 * Rotates and scales Mapsui geometries in place about a given center, and defines two holders that
 * pair a feature with a previous position and a center. Each public Geomorpher method walks
 * AllVertices and rewrites every Point it yields through a private per-vertex overload.
 */
using Mapsui.Geometries;
using Mapsui.Geometries.Utilities;
using Mapsui.Projection;
using Mapsui.Providers;

//https://github.com/Mapsui/Mapsui/blob/develop/Mapsui.UI.Shared/Edit/Rotate.cs
namespace NortaVia.Edicion
{
    public static class Geomorpher
    {
        public static void Rotate(IGeometry geometry, double degrees, Point center)
        {
            foreach (Point v in geometry.AllVertices())
            {
                Rotate(v, degrees, center);
            }
        }

        /// <summary>
        /// Shifts the vertex so that the center becomes the origin, rotates it with
        /// RotateClockwiseDegrees, then shifts it back, so the center itself stays fixed.
        /// </summary>
        private static void Rotate(Point vertex, double degrees, Point center)
        {
            double tempX = vertex.X - center.X;
            double tempY = vertex.Y - center.Y;

            var rotatedPoint = Algorithms.RotateClockwiseDegrees(tempX, tempY, degrees);
            vertex.X = rotatedPoint.X + center.X;
            vertex.Y = rotatedPoint.Y + center.Y;
        }

        public static void Scale(IGeometry geometry, double scale, Point center)
        {
            foreach (Point v in geometry.AllVertices())
            {
                Scale(v, scale, center);
            }
        }

        /// <summary>
        /// Moves the vertex along its line from the center. With center (1,1), vertex (3,4) and
        /// scale 2, it becomes (5,7); scale 0 collapses it onto the center.
        /// </summary>
        private static void Scale(Point vertex, double scale, Point center)
        {
            vertex.X = center.X + (vertex.X - center.X) * scale;
            vertex.Y = center.Y + (vertex.Y - center.Y) * scale;
        }
    }

    /// <summary>
    /// Rotation relative to a corner point.
    ///</summary>
    public class RotateInfo
    {
        public IFeature? Feature { get; set; }
        /// <summary>
        /// The null! initializers only silence nullable warnings, so these properties stay null
        /// until a caller assigns them.
        /// </summary>
        public Point PreviousPosition { get; set; } = null!;
        public Point Center { get; set; } = null!;
    }

    /// <summary>
    /// Scale relative to a corner point.
    ///</summary>
    class ScaleInfo
    {
        public IFeature Feature { get; set; } = null!;
        public Point PreviousPosition { get; set; } = null!;
        public Point Center { get; set; } = null!;
    }
}
