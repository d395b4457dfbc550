// Part of the stand-in for the AutoCAD .NET API (AutoCAD can't be had here): the console program standing in for AutoCAD's command line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;

namespace Acad.Host
{
    /// <summary>
    /// acad [drawing.dwg ...] [plug-in.dll ...] &lt; input
    /// Opens the drawings named on the command line, as AutoCAD does,
    /// loads the plug-ins named in Support/acad.lsp (its NETLOAD lines) and on the command line, initializes them,
    /// then reads standard input: a command name runs that command, the lines after it answer its prompts.
    /// At the end of the input it lists model space.
    /// </summary>
    internal static class Program
    {
        [STAThread]
        private static int Main(string[] args)
        {
            string folder = AppDomain.CurrentDomain.BaseDirectory;
            var plugins = new List<string>();
            string lisp = Path.Combine(folder, "Support", "acad.lsp");
            // A NETLOAD path is taken from this folder, written plainly or as (strcat (vl-filename-directory (findfile "acad.exe")) "path").
            if (File.Exists(lisp))
                foreach (Match match in Regex.Matches(File.ReadAllText(lisp), "\\(command\\s+\"[_.]*NETLOAD\"\\s+(?:\\(strcat\\s+\\(vl-filename-directory\\s+\\(findfile\\s+\"acad\\.exe\"\\)\\)\\s+)?\"((?:[^\"\\\\]|\\\\.)*)\"", RegexOptions.IgnoreCase))
                    plugins.Add(Path.GetFullPath(Path.Combine(folder, Regex.Unescape(match.Groups[1].Value).Replace('\\', '/').TrimStart('/'))));
            plugins.AddRange(args.Where(arg => !arg.EndsWith(".dwg", StringComparison.OrdinalIgnoreCase)).Select(Path.GetFullPath));

            foreach (string drawing in args.Where(arg => arg.EndsWith(".dwg", StringComparison.OrdinalIgnoreCase)).Select(Path.GetFullPath))
            {
                try
                {
                    Application.DocumentManager.Open(drawing);
                    CommandLine.Out.WriteLine("OPEN " + drawing);
                }
                catch (Exception exception)
                {
                    CommandLine.Out.WriteLine("OPEN " + drawing + ": " + exception.Message);
                }
            }

            foreach (string plugin in plugins)
            {
                CommandLine.Out.WriteLine("NETLOAD " + plugin);
                try
                {
                    CommandLine.Load(Assembly.LoadFrom(plugin));
                }
                catch (Exception exception)
                {
                    CommandLine.Out.WriteLine((exception is TargetInvocationException ? exception.InnerException : exception).ToString());
                }
            }
            CommandLine.Out.WriteLine("Commands: " + string.Join(" ", CommandLine.CommandNames.OrderBy(name => name)));

            string line;
            while ((line = CommandLine.In.ReadLine()) != null) CommandLine.Execute(line);

            CommandLine.Out.WriteLine();
            List(Application.DocumentManager.MdiActiveDocument.Database);
            return 0;
        }

        /// <summary>Writes one line per model space entity: type, handle, layer, points, text.</summary>
        private static void List(Database database)
        {
            CommandLine.Out.WriteLine("Model space:");
            using (var transaction = database.TransactionManager.StartTransaction())
            {
                var blockTable = (BlockTable)transaction.GetObject(database.BlockTableId, OpenMode.ForRead);
                var modelSpace = (BlockTableRecord)transaction.GetObject(blockTable[BlockTableRecord.ModelSpace], OpenMode.ForRead);
                foreach (ObjectId id in modelSpace)
                {
                    if (id.IsErased) continue;
                    var entity = (Entity)transaction.GetObject(id, OpenMode.ForRead);
                    var parts = new List<string> { entity.GetType().Name, id.Handle.ToString(), "layer \"" + entity.Layer + "\"" };
                    foreach (string name in new[] { "Center", "Radius", "Position", "Location", "StartPoint", "EndPoint", "Name", "TextString", "Contents" })
                    {
                        var property = entity.GetType().GetProperty(name);
                        if (property == null || property.GetIndexParameters().Length > 0) continue;
                        object value;
                        try { value = property.GetValue(entity); } catch (Exception) { continue; }
                        parts.Add(name + " " + Show(value));
                    }
                    var vertices = Vertices(entity, transaction);
                    if (vertices.Count > 0) parts.Add("Vertices " + string.Join(" ", vertices.Select(v => Show(v))));
                    CommandLine.Out.WriteLine("  " + string.Join("  ", parts));
                }
                transaction.Commit();
            }
        }

        private static List<Point3d> Vertices(Entity entity, Transaction transaction)
        {
            var vertices = new List<Point3d>();
            var polyline = entity as Polyline;
            if (polyline != null)
                for (int i = 0; i < polyline.NumberOfVertices; i++) vertices.Add(polyline.GetPoint3dAt(i));
            var polyline3d = entity as Polyline3d;
            if (polyline3d != null)
                foreach (ObjectId vertex in polyline3d) vertices.Add(((PolylineVertex3d)transaction.GetObject(vertex, OpenMode.ForRead)).Position);
            return vertices;
        }

        private static string Show(object value)
        {
            if (value is Point3d)
            {
                var point = (Point3d)value;
                return "(" + Number(point.X) + "," + Number(point.Y) + "," + Number(point.Z) + ")";
            }
            if (value is double) return Number((double)value);
            if (value is string) return "\"" + value + "\"";
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        private static string Number(double value) { return value.ToString("0.####", CultureInfo.InvariantCulture); }
    }
}
