// Stand-in for Dreambuild.AutoCAD (an outside library built on AutoCAD, not served): messages and prompts through the editor, so typed answers reach the callers.
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.ApplicationServices.Core;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;

namespace Dreambuild.AutoCAD
{
    /// <summary>
    /// Each prompt gives a plain value: ObjectId.Null, an empty array, NaN, null or Algorithms.NullPoint3d
    /// when the answer is refused or cancelled.
    /// </summary>
    public static class Interaction
    {
        private static Editor Editor => Application.DocumentManager.MdiActiveDocument.Editor;

        public static void WriteLine(object message)
        {
            Editor.WriteMessage(message + "\n");
        }

        /// <summary>Without arguments the text is written as it is (braces and all).</summary>
        public static void WriteLine(string format, params object[] args)
        {
            Editor.WriteMessage((args.Length == 0 ? format : string.Format(format, args)) + "\n");
        }

        public static ObjectId GetEntity(string message)
        {
            var result = Editor.GetEntity(new PromptEntityOptions(message));
            return result.Status == PromptStatus.OK ? result.ObjectId : ObjectId.Null;
        }

        public static ObjectId GetEntity(string message, Type allowedType, bool exactMatch = true)
        {
            var options = new PromptEntityOptions(message);
            options.SetRejectMessage("\nSe requiere " + allowedType.Name);
            options.AddAllowedClass(allowedType, exactMatch);
            var result = Editor.GetEntity(options);
            return result.Status == PromptStatus.OK ? result.ObjectId : ObjectId.Null;
        }

        /// <summary>allowedType is a DXF name (LINE, 3DFACE...) that the selected entities must have.</summary>
        public static ObjectId[] GetSelection(string message, string allowedType = null)
        {
            var filter = allowedType == null ? null : new SelectionFilter(new[] { new TypedValue((int)DxfCode.Start, allowedType) });
            var result = Editor.GetSelection(new PromptSelectionOptions { MessageForAdding = message }, filter);
            return result.Status == PromptStatus.OK ? result.Value.GetObjectIds() : new ObjectId[0];
        }

        public static string GetKeywords(string message, string[] keywords, int defaultIndex = 0)
        {
            var options = new PromptKeywordOptions(message) { AppendKeywordsToMessage = true };
            foreach (var keyword in keywords) options.Keywords.Add(keyword);
            if (defaultIndex >= 0 && defaultIndex < keywords.Length) options.Keywords.Default = keywords[defaultIndex];
            var result = Editor.GetKeywords(options);
            return result.Status == PromptStatus.OK ? result.StringResult : null;
        }

        public static double GetValue(string message)
        {
            return Value(new PromptDoubleOptions(message));
        }

        public static double GetValue(string message, double defaultValue)
        {
            return Value(new PromptDoubleOptions(message) { DefaultValue = defaultValue });
        }

        private static double Value(PromptDoubleOptions options)
        {
            var result = Editor.GetDouble(options);
            return result.Status == PromptStatus.OK ? result.Value : double.NaN;
        }

        public static string GetString(string message)
        {
            var result = Editor.GetString(new PromptStringOptions(message) { AllowSpaces = true });
            return result.Status == PromptStatus.OK ? result.StringResult : null;
        }

        public static Point3d GetPoint(string message)
        {
            var result = Editor.GetPoint(new PromptPointOptions(message));
            return result.Status == PromptStatus.OK ? result.Value : Algorithms.NullPoint3d;
        }

        public static Point3d GetLineEndPoint(string message, Point3d startPoint)
        {
            var result = Editor.GetPoint(new PromptPointOptions(message) { BasePoint = startPoint, UseBasePoint = true, UseDashedLine = true });
            return result.Status == PromptStatus.OK ? result.Value : Algorithms.NullPoint3d;
        }

        /// <summary>Asks for vertices until an empty answer; the polyline is not added to the drawing (null without any vertex).</summary>
        public static Polyline GetPromptPolyline(string message)
        {
            var points = new List<Point3d>();
            var point = GetPoint(message);
            while (!point.IsNull())
            {
                points.Add(point);
                point = GetLineEndPoint(message, point);
            }
            return points.Count == 0 ? null : NoDraw.Pline(points.ToArray());
        }

        public static void ZoomObjects(IEnumerable<ObjectId> entIds)
        {
            var bounds = entIds.Select(id => id.QOpenForRead<Entity>()?.Bounds).Where(b => b.HasValue).Select(b => b.Value).ToList();
            if (bounds.Count == 0) return;
            var extents = bounds[0];
            foreach (var b in bounds.Skip(1)) { extents.AddPoint(b.MinPoint); extents.AddPoint(b.MaxPoint); }
            ZoomView(extents);
        }

        public static void ZoomView(Extents3d extents)
        {
            var view = Editor.GetCurrentView();
            view.CenterPoint = new Point2d((extents.MinPoint.X + extents.MaxPoint.X) / 2, (extents.MinPoint.Y + extents.MaxPoint.Y) / 2);
            view.Width = extents.MaxPoint.X - extents.MinPoint.X;
            view.Height = extents.MaxPoint.Y - extents.MinPoint.Y;
            Editor.SetCurrentView(view);
        }

        /// <summary>Sends the text to the command line, as typed (a line break enters it).</summary>
        public static void Command(string command)
        {
            Application.DocumentManager.MdiActiveDocument.SendStringToExecute(command, true, false, false);
        }
    }
}
