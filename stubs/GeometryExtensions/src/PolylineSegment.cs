// Stand-in for the GeometryExtensions library (built on AutoCAD, not served): polyline segments joined into chains, over the AutoCAD stand-in's geometry.
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;

namespace GeometryExtensions
{
    /// <summary>One segment of a lightweight polyline: its ends, bulge and widths.</summary>
    public class PolylineSegment
    {
        public PolylineSegment(Point2d startPoint, Point2d endPoint, double bulge = 0, double constantWidth = 0)
            : this(startPoint, endPoint, bulge, constantWidth, constantWidth) { }

        public PolylineSegment(LineSegment2d line) : this(line.StartPoint, line.EndPoint) { }

        private PolylineSegment(Point2d startPoint, Point2d endPoint, double bulge, double startWidth, double endWidth)
        {
            StartPoint = startPoint;
            EndPoint = endPoint;
            Bulge = bulge;
            StartWidth = startWidth;
            EndWidth = endWidth;
        }

        public Point2d StartPoint { get; set; }
        public Point2d EndPoint { get; set; }
        public double Bulge { get; set; }
        public double StartWidth { get; set; }
        public double EndWidth { get; set; }

        /// <summary>The same segment run the other way.</summary>
        public PolylineSegment Inverse() => new PolylineSegment(EndPoint, StartPoint, -Bulge, EndWidth, StartWidth);
    }

    public class PolylineSegmentCollection : List<PolylineSegment>
    {
        public PolylineSegmentCollection() { }

        public PolylineSegmentCollection(IEnumerable<PolylineSegment> segments) : base(segments) { }

        /// <summary>The segments of the polyline, the closing one included when it is closed.</summary>
        public PolylineSegmentCollection(Polyline pline)
        {
            var n = pline.NumberOfVertices;
            var count = pline.Closed ? n : n - 1;
            for (int i = 0; i < count; i++)
                Add(new PolylineSegment(pline.GetPoint2dAt(i), pline.GetPoint2dAt((i + 1) % n), pline.GetBulgeAt(i)));
        }

        private static bool Same(Point2d a, Point2d b) => a.GetDistanceTo(b) <= Tolerance.Global.EqualPoint;

        /// <summary>
        /// Splits the segments into chains of segments that meet end to start (turning a segment round where needed),
        /// each chain grown at both ends as far as it goes.
        /// </summary>
        public List<PolylineSegmentCollection> Join()
        {
            var left = new List<PolylineSegment>(this);
            var chains = new List<PolylineSegmentCollection>();
            while (left.Count > 0)
            {
                var chain = new PolylineSegmentCollection { left[0] };
                left.RemoveAt(0);
                bool grown = true;
                while (grown)
                {
                    grown = false;
                    for (int i = 0; i < left.Count; i++)
                    {
                        var s = left[i];
                        var end = chain[chain.Count - 1].EndPoint;
                        var start = chain[0].StartPoint;
                        if (Same(s.StartPoint, end)) chain.Add(s);
                        else if (Same(s.EndPoint, end)) chain.Add(s.Inverse());
                        else if (Same(s.EndPoint, start)) chain.Insert(0, s);
                        else if (Same(s.StartPoint, start)) chain.Insert(0, s.Inverse());
                        else continue;
                        left.RemoveAt(i);
                        grown = true;
                        break;
                    }
                }
                chains.Add(chain);
            }
            return chains;
        }

        /// <summary>A polyline through the segments in order: one vertex per segment start and one at the last end.</summary>
        public Polyline ToPolyline()
        {
            var pline = new Polyline();
            for (int i = 0; i < Count; i++) pline.AddVertexAt(i, this[i].StartPoint, this[i].Bulge, this[i].StartWidth, this[i].EndWidth);
            if (Count > 0) pline.AddVertexAt(Count, this[Count - 1].EndPoint, 0, 0, 0);
            return pline;
        }
    }
}
