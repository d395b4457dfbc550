// Part of the stand-in for the AutoCAD .NET API (AutoCAD can't be had here): the results of the editor's prompts.
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;

namespace Autodesk.AutoCAD.EditorInput
{
    /// <summary>
    /// Pairs each prompt's status with the typed text and, depending on the kind of result, a
    /// point, a number, an entity with its pick point, or a selection set. Only code in this
    /// assembly can build them, through the internal constructors.
    /// </summary>
    public enum PromptStatus
    {
        None,
        OK,
        Keyword,
        Cancel,
        Error
    }

    public class PromptResult
    {
        internal PromptResult(PromptStatus status, string stringResult)
        {
            Status = status;
            StringResult = stringResult;
        }

        public PromptStatus Status { get; }
        public string StringResult { get; }
    }

    public class PromptPointResult : PromptResult
    {
        internal PromptPointResult(PromptStatus status, string stringResult, Point3d value) : base(status, stringResult) { Value = value; }

        public Point3d Value { get; }
    }

    public class PromptDoubleResult : PromptResult
    {
        internal PromptDoubleResult(PromptStatus status, string stringResult, double value) : base(status, stringResult) { Value = value; }

        public double Value { get; }
    }

    public class PromptIntegerResult : PromptResult
    {
        internal PromptIntegerResult(PromptStatus status, string stringResult, int value) : base(status, stringResult) { Value = value; }

        public int Value { get; }
    }

    public class PromptEntityResult : PromptResult
    {
        internal PromptEntityResult(PromptStatus status, string stringResult, ObjectId objectId, Point3d pickedPoint) : base(status, stringResult)
        {
            ObjectId = objectId;
            PickedPoint = pickedPoint;
        }

        public ObjectId ObjectId { get; }
        public Point3d PickedPoint { get; }
    }

    public class PromptSelectionResult
    {
        internal PromptSelectionResult(PromptStatus status, SelectionSet value)
        {
            Status = status;
            Value = value;
        }

        public PromptStatus Status { get; }
        public SelectionSet Value { get; }
    }
}
