// Part of the stand-in for the AutoCAD .NET API (AutoCAD can't be had here): jigs, which sample one typed answer and then draw their preview.
using System;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.GraphicsInterface;

namespace Autodesk.AutoCAD.EditorInput
{
    /// <summary>
    /// Lets a jig's Sampler read its answers through the editor, with JigPrompts recording the last
    /// result, and lets Update draw a DrawJig's preview into a fresh WorldDraw. AutoCAD's
    /// AcquirePoint and AcquireAngle follow the cursor while dragging, but here each makes a single
    /// GetPoint or GetAngle call to the editor.
    /// </summary>
    public enum SamplerStatus { OK, NoChange, Cancel }

    public enum CursorType { RubberBand }

    [Flags]
    public enum UserInputControls
    {
        GovernedByOrthoMode = 1,
        GovernedByUCSDetect = 2
    }

    public delegate SamplerStatus DragCallback(Point3d currentPoint, ref Matrix3d transformation);

    public abstract class JigPromptOptions
    {
        protected JigPromptOptions(string message) { Message = message; }

        public string Message { get; set; }
        public CursorType Cursor { get; set; }
        public UserInputControls UserInputControls { get; set; }
    }

    public abstract class JigPromptGeometryOptions : JigPromptOptions
    {
        protected JigPromptGeometryOptions(string message) : base(message) { }

        public Point3d BasePoint { get; set; }
        public bool UseBasePoint { get; set; }
    }

    public class JigPromptPointOptions : JigPromptGeometryOptions
    {
        public JigPromptPointOptions(string message) : base(message) { }
    }

    public class JigPromptAngleOptions : JigPromptGeometryOptions
    {
        public JigPromptAngleOptions(string message) : base(message) { }

        /// <summary>In radians.</summary>
        public double DefaultValue { get; set; }
    }

    /// <summary>Reads the jig's answers through the editor and keeps the status of the last one.</summary>
    public class JigPrompts
    {
        private readonly Editor Editor;

        internal JigPrompts(Editor editor) { Editor = editor; }

        internal PromptResult Last;

        public PromptPointResult AcquirePoint(JigPromptPointOptions options)
        {
            var result = Editor.GetPoint(new PromptPointOptions(options.Message) { UseBasePoint = options.UseBasePoint, BasePoint = options.BasePoint });
            Last = result;
            return result;
        }

        public PromptDoubleResult AcquireAngle(JigPromptAngleOptions options)
        {
            var result = Editor.GetAngle(new PromptAngleOptions(options.Message) { UseBasePoint = options.UseBasePoint, BasePoint = options.BasePoint, DefaultValue = options.DefaultValue });
            Last = result;
            return result;
        }
    }

    public abstract class Jig
    {
        protected abstract SamplerStatus Sampler(JigPrompts prompts);

        internal SamplerStatus Sample(JigPrompts prompts) { return Sampler(prompts); }

        internal virtual bool Update() { return true; }
    }

    public abstract class DrawJig : Jig
    {
        protected abstract bool WorldDraw(WorldDraw draw);

        internal override bool Update() { return WorldDraw(new WorldDraw()); }
    }
}
