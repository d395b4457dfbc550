// Stand-in for the GeometryExtensions library (built on AutoCAD, not served): vertex lists of the AutoCAD stand-in's polylines.
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;

namespace GeometryExtensions
{
    public static class PolylineExtensions
    {
        /// <summary>The vertex objects of a polyline of the drawing, in order.</summary>
        public static List<Vertex2d> GetVertices(this Polyline2d pl)
        {
            using (var transaction = pl.Database.TransactionManager.StartOpenCloseTransaction())
            {
                return pl.Cast<ObjectId>().Select(id => (Vertex2d)transaction.GetObject(id, OpenMode.ForRead)).ToList();
            }
        }

        public static List<Point2d> GetVertices2d(this Polyline pl) => Enumerable.Range(0, pl.NumberOfVertices).Select(pl.GetPoint2dAt).ToList();

        public static List<Point3d> GetVertices3d(this Polyline pl) => Enumerable.Range(0, pl.NumberOfVertices).Select(pl.GetPoint3dAt).ToList();

        public static List<Point2d> GetPoints2d(this Polyline pl) => pl.GetVertices2d();
    }
}
