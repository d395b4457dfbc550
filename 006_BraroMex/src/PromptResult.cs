/*
 * Packages an AutoCAD prompt's status and string text together with geometry supplied by the
 * caller: a point with a translation matrix, or an angle with a rotation matrix. Every value is
 * set once in the constructor and exposed through get-only properties.
 */
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;

namespace BraroMex
{
    class PromptTranslationResult
    {
        // входные данные
        internal PromptStatus Status { get; }
        internal string StringResult { get; }

        internal Point3d Position { get; }
        internal Matrix3d Translation { get; }

        public PromptTranslationResult(PromptResult PromptResult, Point3d Position, Matrix3d Translation)
        {
            // Only Status and StringResult are copied, so the PromptResult object itself is not
            // stored.
            Status = PromptResult.Status;
            StringResult = PromptResult.StringResult;

            this.Position = Position;

            this.Translation = Translation;
        }


    }

    class PromptRotationResult
    {
        // входные данные
        internal PromptStatus Status { get; }
        internal string StringResult { get; }

        internal double Angle { get; }
        internal Matrix3d Rotation { get; }

        public PromptRotationResult(PromptResult PromptResult, double Angle, Matrix3d Rotation)
        {
            Status = PromptResult.Status;
            StringResult = PromptResult.StringResult;

            // The angle is stored as given, with no conversion or check against Rotation.
            this.Angle = Angle;

            this.Rotation = Rotation;
        }

    }

}
