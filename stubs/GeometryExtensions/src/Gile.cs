// Stand-in for the Gile.AutoCAD.Geometry names of the same library (built on AutoCAD, not served): the GeometryExtensions types under the names 002 uses.
using Autodesk.AutoCAD.Geometry;

namespace Gile.AutoCAD.Geometry
{
    public class PolylineSegment : GeometryExtensions.PolylineSegment
    {
        public PolylineSegment(Point2d startPoint, Point2d endPoint, double bulge = 0, double constantWidth = 0) : base(startPoint, endPoint, bulge, constantWidth) { }
    }

    public class PolylineSegmentCollection : GeometryExtensions.PolylineSegmentCollection
    {
    }
}
