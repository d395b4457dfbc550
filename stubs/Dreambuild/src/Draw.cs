// Stand-in for Dreambuild.AutoCAD (an outside library built on AutoCAD, not served): adding, building, grouping and erasing drawing entities.
using System.Collections.Generic;
using System.IO;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;

namespace Dreambuild.AutoCAD
{
    public static class Draw
    {
        public static ObjectId AddToCurrentSpace(this Entity entity, Database db = null)
        {
            db = db ?? HostApplicationServices.WorkingDatabase;
            using (var transaction = db.TransactionManager.StartTransaction())
            {
                var space = (BlockTableRecord)transaction.GetObject(db.CurrentSpaceId, OpenMode.ForWrite);
                var id = space.AppendEntity(entity);
                transaction.AddNewlyCreatedDBObject(entity, true);
                transaction.Commit();
                return id;
            }
        }

        /// <summary>The block definition of that name, taken from the drawing file when the drawing lacks it.</summary>
        public static ObjectId BlockInDwg(string blockName, string blockFile)
        {
            var db = HostApplicationServices.WorkingDatabase;
            using (var transaction = db.TransactionManager.StartTransaction())
            {
                var table = (BlockTable)transaction.GetObject(db.BlockTableId, OpenMode.ForRead);
                if (table.Has(blockName)) return table[blockName];
                using (var source = new Database(false, true))
                {
                    // The stand-in's drawings can't decode a DWG file: reading it checks that it is there.
                    source.ReadDwgFile(blockFile, FileShare.Read, true, "");
                }
                table.UpgradeOpen();
                var block = new BlockTableRecord { Name = blockName };
                var id = table.Add(block);
                transaction.AddNewlyCreatedDBObject(block, true);
                transaction.Commit();
                return id;
            }
        }
    }

    /// <summary>Entities built in memory, not added to the drawing.</summary>
    public static class NoDraw
    {
        public static Line Line(Point3d point1, Point3d point2)
        {
            return new Line(point1, point2);
        }

        /// <summary>A lightweight polyline through the points, at the elevation of the first.</summary>
        public static Polyline Pline(params Point3d[] points)
        {
            var poly = new Polyline();
            for (int i = 0; i < points.Length; i++) poly.AddVertexAt(i, new Point2d(points[i].X, points[i].Y), 0, 0, 0);
            if (points.Length > 0) poly.Elevation = points[0].Z;
            return poly;
        }

        /// <summary>The stand-in's MText does no wrapping, so width is not used.</summary>
        public static MText MText(string contents, double height, Point3d position, double rotation, bool centerAligned, double width)
        {
            return new MText
            {
                Contents = contents,
                TextHeight = height,
                Location = position,
                Rotation = rotation,
                Attachment = centerAligned ? AttachmentPoint.MiddleCenter : AttachmentPoint.TopLeft
            };
        }
    }

    public static class Modify
    {
        /// <summary>Groups the entities under the name (a group already of that name is replaced) and returns the group's id.</summary>
        public static ObjectId Group(IEnumerable<ObjectId> entIds, string name = "*", bool selectable = true)
        {
            var db = HostApplicationServices.WorkingDatabase;
            using (var transaction = db.TransactionManager.StartTransaction())
            {
                var groups = (DBDictionary)transaction.GetObject(db.GroupDictionaryId, OpenMode.ForWrite);
                var group = new Group(name, selectable);
                var id = groups.SetAt(name, group);
                transaction.AddNewlyCreatedDBObject(group, true);
                foreach (var entId in entIds) group.Append(entId);
                transaction.Commit();
                return id;
            }
        }

        public static void Erase(this ObjectId id)
        {
            using (var transaction = id.Database.TransactionManager.StartTransaction())
            {
                transaction.GetObject(id, OpenMode.ForWrite).Erase();
                transaction.Commit();
            }
        }
    }

    public static class DbHelper
    {
        /// <summary>ObjectId.Null when the drawing has no layer of that name.</summary>
        public static ObjectId GetLayerId(string layerName)
        {
            return TableEntry(HostApplicationServices.WorkingDatabase.LayerTableId, layerName);
        }

        public static ObjectId GetTextStyleId(string textStyleName)
        {
            return TableEntry(HostApplicationServices.WorkingDatabase.TextStyleTableId, textStyleName);
        }

        private static ObjectId TableEntry(ObjectId tableId, string name)
        {
            var table = tableId.QOpenForRead<SymbolTable>();
            return table.Has(name) ? table[name] : ObjectId.Null;
        }
    }
}
