// Part of the stand-in for the AutoCAD .NET API (AutoCAD can't be had here): the editor, whose prompts read the user's answers from the command line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;

namespace Autodesk.AutoCAD.EditorInput
{
    /// <summary>
    /// Answers, one line each: a point "x,y[,z]" (or "@dx,dy[,dz]" from the base point), a number, a word, a keyword
    /// (or the start of only one), an entity by its hex handle (optionally followed by the picked point), a selection as
    /// handles separated by spaces or "all". An empty line takes the default, if any, else gives None; "*Cancel*" or the
    /// end of the input gives Cancel. A wrong answer is told and asked again.
    /// </summary>
    public sealed class Editor
    {
        private readonly Document Document;
        private ObjectId[] Implied = new ObjectId[0];
        private ViewTableRecord View = new ViewTableRecord();

        internal Editor(Document document) { Document = document; }

        public Matrix3d CurrentUserCoordinateSystem { get; set; } = Matrix3d.Identity;

        public void WriteMessage(string message)
        {
            CommandLine.WriteMessage(message);
        }

        public void WriteMessage(string message, params object[] parameter)
        {
            CommandLine.WriteMessage(string.Format(message, parameter));
        }

        /// <summary>Runs a command with its first answers (strings, numbers, points, ObjectIds), as typed on the command line.</summary>
        public void Command(params object[] parameter)
        {
            RunCommand(parameter);
        }

        public void RunCommand(params object[] parameter)
        {
            if (parameter.Length == 0) return;
            CommandLine.Run(Convert.ToString(parameter[0]), parameter.Skip(1).Select(Answer).ToList());
        }

        private static string Answer(object value)
        {
            if (value is ObjectId) return ((ObjectId)value).Handle.ToString();
            if (value is Point3d) { var p = (Point3d)value; return Format(p.X) + "," + Format(p.Y) + "," + Format(p.Z); }
            if (value is IFormattable) return ((IFormattable)value).ToString(null, CultureInfo.InvariantCulture);
            return Convert.ToString(value);
        }

        private static string Format(double value) { return value.ToString("R", CultureInfo.InvariantCulture); }

        /// <summary>
        /// Does nothing in this stub, unlike AutoCAD, where it redraws the display.
        /// </summary>
        public void UpdateScreen() { }

        /// <summary>
        /// Hands back the same stored record each call, so changing it changes the editor's view
        /// without SetCurrentView, while AutoCAD builds a new record from the current viewport each
        /// time.
        /// </summary>
        public ViewTableRecord GetCurrentView() { return View; }

        public void SetCurrentView(ViewTableRecord value) { View = value; }

        public void SetImpliedSelection(ObjectId[] selectedObjects) { Implied = selectedObjects; }

        public PromptSelectionResult SelectImplied()
        {
            return Implied.Length > 0 ? new PromptSelectionResult(PromptStatus.OK, new SelectionSet(Implied)) : new PromptSelectionResult(PromptStatus.Error, null);
        }

        // ---- reading answers

        /// <summary>Shows the prompt and reads answers until one is accepted: null means Cancel, "" None or the default.</summary>
        private static string Ask(PromptOptions options, string defaultText, Func<string, string> check, out string keyword)
        {
            keyword = null;
            while (true)
            {
                string message = options.Message ?? "";
                if (options.AppendKeywordsToMessage && options.Keywords.Names.Count > 0) message += " [" + string.Join("/", options.Keywords.Names) + "]";
                if (defaultText != null) message += " <" + defaultText + ">";
                message = message.TrimEnd();
                if (!CommandLine.Quiet) CommandLine.WriteMessage(message + (message.EndsWith(":") ? " " : ": "));
                string line = CommandLine.ReadLine();
                if (!CommandLine.Quiet) CommandLine.WriteMessage((line ?? "*Cancel*") + "\n");
                if (line == null || line.Trim() == "*Cancel*") return null;
                string answer = line.Trim();
                // An empty line always comes back as None or the default here, whatever AllowNone
                // says, while AutoCAD asks again when AllowNone is false.
                if (answer.Length == 0) return "";
                keyword = options.Keywords.Match(answer);
                if (keyword != null) return answer;
                string error = check(answer);
                if (error == null) return answer;
                CommandLine.WriteMessage(error + "\n");
            }
        }

        private static bool TryNumber(string text, out double value)
        {
            return double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
        }

        private bool TryPoint(string text, Point3d basePoint, out Point3d point)
        {
            point = Point3d.Origin;
            bool relative = text.StartsWith("@");
            var parts = text.TrimStart('@').Split(',');
            var numbers = new double[3];
            if (parts.Length < 2 || parts.Length > 3) return false;
            for (int i = 0; i < parts.Length; i++) if (!TryNumber(parts[i].Trim(), out numbers[i])) return false;
            // The typed coordinates are taken as UCS and turned into world coordinates, so this
            // stub's points come back in WCS, while AutoCAD's GetPoint returns them in the current
            // UCS and leaves the TransformBy to the caller.
            point = new Point3d(numbers[0], numbers[1], numbers[2]).TransformBy(CurrentUserCoordinateSystem);
            if (relative) point = new Point3d(basePoint.X + point.X, basePoint.Y + point.Y, basePoint.Z + point.Z);
            return true;
        }

        private static string CheckNumber(double value, PromptNumericalOptions options)
        {
            if (!options.AllowZero && value == 0) return "Requires a nonzero value.";
            if (!options.AllowNegative && value < 0) return "Requires a positive value.";
            return null;
        }

        // ---- prompts

        public PromptPointResult GetPoint(PromptPointOptions options)
        {
            Point3d point = Point3d.Origin;
            string keyword;
            string answer = Ask(options, null, text => TryPoint(text, options.BasePoint, out point) ? null : "Point or option keyword required.", out keyword);
            if (answer == null) return new PromptPointResult(PromptStatus.Cancel, null, point);
            if (keyword != null) return new PromptPointResult(PromptStatus.Keyword, keyword, point);
            if (answer.Length == 0) return new PromptPointResult(PromptStatus.None, null, point);
            return new PromptPointResult(PromptStatus.OK, null, point);
        }

        public PromptPointResult GetCorner(PromptCornerOptions options)
        {
            return GetPoint(options);
        }

        public PromptIntegerResult GetInteger(PromptIntegerOptions options)
        {
            int value = 0;
            string keyword;
            string answer = Ask(options, options.UseDefaultValue ? options.DefaultValue.ToString(CultureInfo.InvariantCulture) : null,
                text => !int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? "Requires an integer value." : CheckNumber(value, options), out keyword);
            if (answer == null) return new PromptIntegerResult(PromptStatus.Cancel, null, 0);
            if (keyword != null) return new PromptIntegerResult(PromptStatus.Keyword, keyword, 0);
            if (answer.Length == 0) return options.UseDefaultValue ? new PromptIntegerResult(PromptStatus.OK, null, options.DefaultValue) : new PromptIntegerResult(PromptStatus.None, null, 0);
            return new PromptIntegerResult(PromptStatus.OK, null, value);
        }

        public PromptDoubleResult GetDouble(PromptDoubleOptions options)
        {
            double value = 0;
            string keyword;
            string answer = Ask(options, options.UseDefaultValue ? Format(options.DefaultValue) : null,
                text => !TryNumber(text, out value) ? "Requires numeric value." : CheckNumber(value, options), out keyword);
            return NumberResult(options, answer, keyword, value);
        }

        private static PromptDoubleResult NumberResult(PromptDoubleOptions options, string answer, string keyword, double value)
        {
            if (answer == null) return new PromptDoubleResult(PromptStatus.Cancel, null, 0);
            if (keyword != null) return new PromptDoubleResult(PromptStatus.Keyword, keyword, 0);
            if (answer.Length == 0) return options.UseDefaultValue ? new PromptDoubleResult(PromptStatus.OK, null, options.DefaultValue) : new PromptDoubleResult(PromptStatus.None, null, 0);
            return new PromptDoubleResult(PromptStatus.OK, null, value);
        }

        /// <summary>A number, or a point: its distance from the base point (or from a second point asked for).</summary>
        public PromptDoubleResult GetDistance(PromptDistanceOptions options)
        {
            double value = 0;
            string keyword;
            string answer = Ask(options, options.UseDefaultValue ? Format(options.DefaultValue) : null, text =>
            {
                Point3d from, to;
                if (TryNumber(text, out value)) return CheckNumber(value, options);
                if (!TryPoint(text, options.BasePoint, out from)) return "Requires numeric distance or two points.";
                if (options.UseBasePoint) { to = from; from = options.BasePoint; }
                else
                {
                    var second = GetPoint(new PromptPointOptions("\nSpecify second point") { BasePoint = from, UseBasePoint = true });
                    if (second.Status != PromptStatus.OK) return "Requires numeric distance or two points.";
                    to = second.Value;
                }
                value = options.Only2d ? Math.Sqrt((to.X - from.X) * (to.X - from.X) + (to.Y - from.Y) * (to.Y - from.Y)) : from.DistanceTo(to);
                return CheckNumber(value, options);
            }, out keyword);
            return NumberResult(options, answer, keyword, value);
        }

        /// <summary>An angle in degrees, or a point: the direction to it from the base point (or from a second point asked for); the result is in radians.</summary>
        public PromptDoubleResult GetAngle(PromptAngleOptions options)
        {
            double value = 0;
            string keyword;
            string answer = Ask(options, options.UseDefaultValue ? Format(options.DefaultValue * 180 / Math.PI) : null, text =>
            {
                Point3d from, to;
                // A typed angle is always read as degrees counterclockwise from the X axis, while
                // AutoCAD reads it in the drawing's angle units, base and direction.
                if (TryNumber(text, out value)) { value = value * Math.PI / 180; return null; }
                if (!TryPoint(text, options.BasePoint, out from)) return "Requires valid numeric angle or second point.";
                if (options.UseBasePoint) { to = from; from = options.BasePoint; }
                else
                {
                    var second = GetPoint(new PromptPointOptions("\nSpecify second point") { BasePoint = from, UseBasePoint = true });
                    if (second.Status != PromptStatus.OK) return "Requires valid numeric angle or second point.";
                    to = second.Value;
                }
                value = Math.Atan2(to.Y - from.Y, to.X - from.X);
                if (value < 0) value += 2 * Math.PI;
                return null;
            }, out keyword);
            if (answer == null) return new PromptDoubleResult(PromptStatus.Cancel, null, 0);
            if (keyword != null) return new PromptDoubleResult(PromptStatus.Keyword, keyword, 0);
            if (answer.Length == 0) return options.UseDefaultValue ? new PromptDoubleResult(PromptStatus.OK, null, options.DefaultValue) : new PromptDoubleResult(PromptStatus.None, null, 0);
            return new PromptDoubleResult(PromptStatus.OK, null, value);
        }

        public PromptResult GetKeywords(PromptKeywordOptions options)
        {
            string keyword;
            string answer = Ask(options, options.Keywords.Default, text => options.AllowArbitraryInput ? null : "Invalid option keyword.", out keyword);
            if (answer == null) return new PromptResult(PromptStatus.Cancel, null);
            if (keyword != null) return new PromptResult(PromptStatus.OK, keyword);
            if (answer.Length == 0) return options.Keywords.Default != null ? new PromptResult(PromptStatus.OK, options.Keywords.Default) : new PromptResult(PromptStatus.None, null);
            return new PromptResult(PromptStatus.OK, answer);
        }

        /// <summary>Without AllowSpaces the answer ends at its first space.</summary>
        public PromptResult GetString(PromptStringOptions options)
        {
            string keyword;
            string answer = Ask(options, options.UseDefaultValue ? options.DefaultValue : null, text => null, out keyword);
            if (answer == null) return new PromptResult(PromptStatus.Cancel, null);
            if (keyword != null) return new PromptResult(PromptStatus.Keyword, keyword);
            if (answer.Length == 0) return options.UseDefaultValue ? new PromptResult(PromptStatus.OK, options.DefaultValue) : new PromptResult(PromptStatus.None, null);
            if (!options.AllowSpaces && answer.Contains(" ")) answer = answer.Substring(0, answer.IndexOf(' '));
            return new PromptResult(PromptStatus.OK, answer);
        }

        /// <summary>An entity by its hex handle, optionally followed by the point it was picked at (else a point of it).</summary>
        public PromptEntityResult GetEntity(PromptEntityOptions options)
        {
            ObjectId id = ObjectId.Null;
            Point3d picked = Point3d.Origin;
            string keyword;
            string answer = Ask(options, null, text =>
            {
                var parts = text.Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
                var entity = Find(parts[0], out id);
                if (entity == null) return "*Invalid selection*";
                // AllowObjectOnLockedLayer plays no part here, so entities on locked layers are
                // accepted, while AutoCAD rejects them unless that option is set.
                if (options.AllowedClasses.Count > 0 && !options.AllowedClasses.Any(c => c.Item2 ? entity.GetType() == c.Item1 : c.Item1.IsInstanceOfType(entity))) return options.RejectMessage.TrimStart('\n');
                if (parts.Length > 1) return TryPoint(parts[1].Trim(), Point3d.Origin, out picked) ? null : "*Invalid selection*";
                picked = entity is Curve ? ((Curve)entity).StartPoint : entity is BlockReference ? ((BlockReference)entity).Position : Point3d.Origin;
                return null;
            }, out keyword);
            if (answer == null) return new PromptEntityResult(PromptStatus.Cancel, null, ObjectId.Null, picked);
            if (keyword != null) return new PromptEntityResult(PromptStatus.Keyword, keyword, ObjectId.Null, picked);
            if (answer.Length == 0) return new PromptEntityResult(PromptStatus.None, null, ObjectId.Null, picked);
            return new PromptEntityResult(PromptStatus.OK, null, id, picked);
        }

        /// <summary>Entities by their hex handles separated by spaces, or "all"; those the filter refuses are left out.</summary>
        public PromptSelectionResult GetSelection(PromptSelectionOptions options, SelectionFilter filter)
        {
            var ids = new List<ObjectId>();
            var prompt = new PromptKeywordOptions(options.MessageForAdding);
            string keyword;
            string answer = Ask(prompt, null, text =>
            {
                ids.Clear();
                if (text.Equals("all", StringComparison.OrdinalIgnoreCase)) { ids.AddRange(ModelSpace(filter)); return null; }
                foreach (var handle in text.Split(new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    ObjectId id;
                    var entity = Find(handle, out id);
                    if (entity == null) return "*Invalid selection*";
                    if ((filter == null || filter.Matches(entity)) && !ids.Contains(id)) ids.Add(id);
                }
                return null;
            }, out keyword);
            if (answer == null) return new PromptSelectionResult(PromptStatus.Cancel, null);
            if (answer.Length == 0) return new PromptSelectionResult(PromptStatus.None, null);
            if (options.SingleOnly && ids.Count > 1) ids.RemoveRange(1, ids.Count - 1);
            if (!CommandLine.Quiet) CommandLine.WriteMessage(ids.Count + " found\n");
            return ids.Count > 0 ? new PromptSelectionResult(PromptStatus.OK, new SelectionSet(ids)) : new PromptSelectionResult(PromptStatus.Error, null);
        }

        /// <summary>The model space entities that the filter accepts.</summary>
        public PromptSelectionResult SelectAll(SelectionFilter filter)
        {
            // Only model space is searched in this stub, while AutoCAD's SelectAll also returns
            // entities from the paper space layouts.
            var ids = ModelSpace(filter);
            return ids.Count > 0 ? new PromptSelectionResult(PromptStatus.OK, new SelectionSet(ids)) : new PromptSelectionResult(PromptStatus.Error, null);
        }

        /// <summary>Samples one answer, then draws the preview.</summary>
        public PromptResult Drag(Jig jig)
        {
            var prompts = new JigPrompts(this);
            // AutoCAD samples again and again as the cursor moves until the user accepts, while
            // this stub takes one sample.
            var status = jig.Sample(prompts);
            if (prompts.Last != null && prompts.Last.Status != PromptStatus.OK) return new PromptResult(prompts.Last.Status, prompts.Last.StringResult);
            if (status == SamplerStatus.Cancel) return new PromptResult(PromptStatus.Cancel, null);
            jig.Update();
            return new PromptResult(PromptStatus.OK, null);
        }

        /// <summary>Asks for a point and hands it to the callback, which gives the transformation of the preview.</summary>
        public PromptPointResult Drag(SelectionSet selection, string message, DragCallback callback)
        {
            var result = GetPoint(new PromptPointOptions(message));
            if (result.Status != PromptStatus.OK) return result;
            var transformation = Matrix3d.Identity;
            if (callback(result.Value, ref transformation) == SamplerStatus.Cancel) return new PromptPointResult(PromptStatus.Cancel, null, result.Value);
            return result;
        }

        // ---- the drawing

        /// <summary>The live entity of the drawing with that hex handle, or null.</summary>
        private Entity Find(string handle, out ObjectId id)
        {
            id = ObjectId.Null;
            long value;
            if (!long.TryParse(handle, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out value)) return null;
            if (!Document.Database.TryGetObjectId(new Handle(value), out id) || id.IsErased) return null;
            using (var transaction = Document.Database.TransactionManager.StartTransaction())
            {
                var entity = transaction.GetObject(id, OpenMode.ForRead) as Entity;
                transaction.Commit();
                return entity;
            }
        }

        private List<ObjectId> ModelSpace(SelectionFilter filter)
        {
            var ids = new List<ObjectId>();
            var database = Document.Database;
            using (var transaction = database.TransactionManager.StartTransaction())
            {
                var blockTable = (BlockTable)transaction.GetObject(database.BlockTableId, OpenMode.ForRead);
                var modelSpace = (BlockTableRecord)transaction.GetObject(blockTable[BlockTableRecord.ModelSpace], OpenMode.ForRead);
                foreach (ObjectId id in modelSpace)
                    if (!id.IsErased && (filter == null || filter.Matches((Entity)transaction.GetObject(id, OpenMode.ForRead)))) ids.Add(id);
                transaction.Commit();
            }
            return ids;
        }
    }
}
