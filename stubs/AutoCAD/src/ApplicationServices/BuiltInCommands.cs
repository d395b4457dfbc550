// Part of the stand-in for the AutoCAD .NET API (AutoCAD can't be had here): the few AutoCAD commands that the parts run themselves.
using System;
using System.IO;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;

namespace Autodesk.AutoCAD.ApplicationServices
{
    internal static class BuiltInCommands
    {
        /// <summary>Runs the AutoCAD command of that name; false if it is not one of them.</summary>
        internal static bool Run(string name)
        {
            switch (name.ToUpperInvariant())
            {
                case "REGEN":
                    return true;
                case "ZOOM":
                    CommandLine.ReadLine();
                    return true;
                case "FILLET":
                    Fillet();
                    return true;
                case "INSERT":
                    Insert();
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Joins two lines with an arc of radius Filletrad tangent to both: each line is cut back (or stretched)
        /// to its tangent point at the end nearer their intersection, and the arc is added to model space.
        /// </summary>
        private static void Fillet()
        {
            var document = Core.Application.DocumentManager.MdiActiveDocument;
            var first = document.Editor.GetEntity(LineOptions("\nSelect first object"));
            if (first.Status != PromptStatus.OK) return;
            var second = document.Editor.GetEntity(LineOptions("\nSelect second object"));
            if (second.Status != PromptStatus.OK) return;
            var database = document.Database;
            using (var transaction = database.TransactionManager.StartTransaction())
            {
                var line1 = (Line)transaction.GetObject(first.ObjectId, OpenMode.ForWrite);
                var line2 = (Line)transaction.GetObject(second.ObjectId, OpenMode.ForWrite);
                Vector3d d1 = line1.EndPoint - line1.StartPoint, d2 = line2.EndPoint - line2.StartPoint;
                double cross = d1.X * d2.Y - d1.Y * d2.X;
                if (Math.Abs(cross) < 1e-12) { CommandLine.WriteMessage("\nLines are parallel.\n"); return; }
                double s = ((line2.StartPoint.X - line1.StartPoint.X) * d2.Y - (line2.StartPoint.Y - line1.StartPoint.Y) * d2.X) / cross;
                var corner = new Point3d(line1.StartPoint.X + d1.X * s, line1.StartPoint.Y + d1.Y * s, line1.StartPoint.Z);
                double radius = database.Filletrad;
                var u1 = Away(line1, corner);
                var u2 = Away(line2, corner);
                double half = Math.Acos(Math.Max(-1, Math.Min(1, u1.X * u2.X + u1.Y * u2.Y))) / 2;
                double tangent = radius / Math.Tan(half);
                var t1 = new Point3d(corner.X + u1.X * tangent, corner.Y + u1.Y * tangent, corner.Z);
                var t2 = new Point3d(corner.X + u2.X * tangent, corner.Y + u2.Y * tangent, corner.Z);
                Trim(line1, corner, t1);
                Trim(line2, corner, t2);
                if (radius > 0)
                {
                    double bx = u1.X + u2.X, by = u1.Y + u2.Y, b = Math.Sqrt(bx * bx + by * by), distance = radius / Math.Sin(half);
                    var center = new Point3d(corner.X + bx / b * distance, corner.Y + by / b * distance, corner.Z);
                    double a1 = Math.Atan2(t1.Y - center.Y, t1.X - center.X), a2 = Math.Atan2(t2.Y - center.Y, t2.X - center.X);
                    double sweep = a2 - a1;
                    while (sweep < 0) sweep += 2 * Math.PI;
                    var arc = sweep <= Math.PI ? new Arc(center, radius, a1, a2) : new Arc(center, radius, a2, a1);
                    arc.SetDatabaseDefaults(database);
                    var blockTable = (BlockTable)transaction.GetObject(database.BlockTableId, OpenMode.ForRead);
                    var modelSpace = (BlockTableRecord)transaction.GetObject(blockTable[BlockTableRecord.ModelSpace], OpenMode.ForWrite);
                    modelSpace.AppendEntity(arc);
                    transaction.AddNewlyCreatedDBObject(arc, true);
                }
                transaction.Commit();
            }
        }

        /// <summary>
        /// Inserts a block, or a drawing file (".dwg" may be left out) as a block named after the file, at a point with a scale
        /// and a rotation. A file's contents can't be decoded here: its block is empty, as ReadDwgFile makes it.
        /// </summary>
        private static void Insert()
        {
            var document = Core.Application.DocumentManager.MdiActiveDocument;
            var editor = document.Editor;
            var name = editor.GetString(new PromptStringOptions("\nEnter block name") { AllowSpaces = true });
            if (name.Status != PromptStatus.OK) return;
            string file = File.Exists(name.StringResult) ? name.StringResult : name.StringResult + ".dwg";
            string block = File.Exists(file) ? Path.GetFileNameWithoutExtension(file) : name.StringResult;
            var database = document.Database;
            using (var transaction = database.TransactionManager.StartTransaction())
            {
                var blockTable = (BlockTable)transaction.GetObject(database.BlockTableId, OpenMode.ForWrite);
                if (!blockTable.Has(block))
                {
                    if (!File.Exists(file)) { CommandLine.WriteMessage("\nBlock \"" + block + "\" not found.\n"); return; }
                    blockTable.Add(new BlockTableRecord { Name = block });
                }
                var point = editor.GetPoint(new PromptPointOptions("\nSpecify insertion point"));
                if (point.Status != PromptStatus.OK) return;
                var scale = editor.GetDouble(new PromptDoubleOptions("\nEnter scale factor") { DefaultValue = 1, AllowZero = false });
                if (scale.Status != PromptStatus.OK) return;
                var rotation = editor.GetAngle(new PromptAngleOptions("\nSpecify rotation angle") { DefaultValue = 0 });
                if (rotation.Status != PromptStatus.OK) return;
                var reference = new BlockReference(point.Value, blockTable[block]) { ScaleFactors = new Scale3d(scale.Value), Rotation = rotation.Value };
                reference.SetDatabaseDefaults(database);
                var modelSpace = (BlockTableRecord)transaction.GetObject(database.CurrentSpaceId, OpenMode.ForWrite);
                modelSpace.AppendEntity(reference);
                transaction.AddNewlyCreatedDBObject(reference, true);
                transaction.Commit();
            }
        }

        private static PromptEntityOptions LineOptions(string message)
        {
            var options = new PromptEntityOptions(message);
            options.SetRejectMessage("\nObject is not a line.");
            options.AddAllowedClass(typeof(Line), false);
            return options;
        }

        /// <summary>The unit direction from the corner towards the end of the line that is kept (the farther one).</summary>
        private static Vector3d Away(Line line, Point3d corner)
        {
            var far = line.StartPoint.DistanceTo(corner) > line.EndPoint.DistanceTo(corner) ? line.StartPoint : line.EndPoint;
            double length = Math.Sqrt((far.X - corner.X) * (far.X - corner.X) + (far.Y - corner.Y) * (far.Y - corner.Y));
            return new Vector3d((far.X - corner.X) / length, (far.Y - corner.Y) / length, 0);
        }

        private static void Trim(Line line, Point3d corner, Point3d tangentPoint)
        {
            if (line.StartPoint.DistanceTo(corner) < line.EndPoint.DistanceTo(corner)) line.StartPoint = tangentPoint;
            else line.EndPoint = tangentPoint;
        }
    }
}
