// Part of the stand-in for the AutoCAD .NET API (AutoCAD can't be had here): the options of the editor's prompts.
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.Geometry;

namespace Autodesk.AutoCAD.EditorInput
{
    /// <summary>
    /// Holds the settings that each editor prompt reads: a message, keywords, and flags, base
    /// points and defaults that depend on the kind of prompt. Setting any DefaultValue also turns
    /// on its UseDefaultValue, so a later UseDefaultValue = false must come after the default is
    /// set. Match gives null when no keyword or several keywords start with the answer.
    /// </summary>
    public class KeywordCollection
    {
        internal readonly List<string> Names = new List<string>();

        public void Add(string globalName) { Names.Add(globalName); }

        public void Clear() { Names.Clear(); }

        public string Default { get; set; }

        /// <summary>The keyword the answer names: the whole keyword or the start of only one, in any case.</summary>
        internal string Match(string answer)
        {
            var exact = Names.FirstOrDefault(k => string.Equals(k, answer, StringComparison.OrdinalIgnoreCase));
            if (exact != null) return exact;
            var starting = Names.Where(k => k.StartsWith(answer, StringComparison.OrdinalIgnoreCase)).ToList();
            return starting.Count == 1 ? starting[0] : null;
        }
    }

    public abstract class PromptOptions
    {
        protected PromptOptions(string message) { Message = message; }

        public string Message { get; set; }
        public KeywordCollection Keywords { get; } = new KeywordCollection();
        public bool AppendKeywordsToMessage { get; set; }
    }

    public class PromptPointOptions : PromptOptions
    {
        public PromptPointOptions(string message) : base(message) { }

        public bool AllowNone { get; set; }
        public bool AllowArbitraryInput { get; set; }
        public bool UseBasePoint { get; set; }
        public Point3d BasePoint { get; set; }
        public bool UseDashedLine { get; set; }
        public bool LimitsChecked { get; set; }
    }

    public class PromptCornerOptions : PromptPointOptions
    {
        public PromptCornerOptions(string message, Point3d basePoint) : base(message)
        {
            BasePoint = basePoint;
            UseBasePoint = true;
        }
    }

    public abstract class PromptNumericalOptions : PromptOptions
    {
        protected PromptNumericalOptions(string message) : base(message) { }

        public bool AllowNone { get; set; }
        public bool AllowArbitraryInput { get; set; }
        public bool AllowNegative { get; set; } = true;
        public bool AllowZero { get; set; } = true;
    }

    public class PromptDoubleOptions : PromptNumericalOptions
    {
        private double _DefaultValue;

        public PromptDoubleOptions(string message) : base(message) { }

        public double DefaultValue { get { return _DefaultValue; } set { _DefaultValue = value; UseDefaultValue = true; } }
        public bool UseDefaultValue { get; set; }
    }

    public class PromptIntegerOptions : PromptNumericalOptions
    {
        private int _DefaultValue;

        public PromptIntegerOptions(string message) : base(message) { }

        public int DefaultValue { get { return _DefaultValue; } set { _DefaultValue = value; UseDefaultValue = true; } }
        public bool UseDefaultValue { get; set; }
    }

    public class PromptDistanceOptions : PromptDoubleOptions
    {
        public PromptDistanceOptions(string message) : base(message) { }

        public bool Only2d { get; set; }
        public bool UseDashedLine { get; set; }
        public bool UseBasePoint { get; set; }
        public Point3d BasePoint { get; set; }
    }

    public class PromptAngleOptions : PromptOptions
    {
        private double _DefaultValue;

        public PromptAngleOptions(string message) : base(message) { }

        public bool AllowNone { get; set; }
        public bool AllowArbitraryInput { get; set; }
        public bool UseBasePoint { get; set; }
        public Point3d BasePoint { get; set; }
        public bool UseDashedLine { get; set; }
        /// <summary>In radians.</summary>
        public double DefaultValue { get { return _DefaultValue; } set { _DefaultValue = value; UseDefaultValue = true; } }
        public bool UseDefaultValue { get; set; }
    }

    public class PromptKeywordOptions : PromptOptions
    {
        public PromptKeywordOptions(string message) : base(message) { }

        public bool AllowNone { get; set; }
        public bool AllowArbitraryInput { get; set; }
    }

    public class PromptStringOptions : PromptOptions
    {
        private string _DefaultValue;

        public PromptStringOptions(string message) : base(message) { }

        public bool AllowSpaces { get; set; }
        public string DefaultValue { get { return _DefaultValue; } set { _DefaultValue = value; UseDefaultValue = true; } }
        public bool UseDefaultValue { get; set; }
    }

    public class PromptEntityOptions : PromptOptions
    {
        internal readonly List<Tuple<Type, bool>> AllowedClasses = new List<Tuple<Type, bool>>();
        /// <summary>
        /// AutoCAD throws from AddAllowedClass unless SetRejectMessage was called first. This stub
        /// starts with a fallback message instead, so AddAllowedClass works without that call.
        /// </summary>
        internal string RejectMessage = "\nInvalid selection.";

        public PromptEntityOptions(string message) : base(message) { }

        public bool AllowNone { get; set; }
        public bool AllowObjectOnLockedLayer { get; set; }

        public void SetRejectMessage(string message) { RejectMessage = message; }

        /// <summary>Only entities of the added classes are accepted; with exactMatch false, of their subclasses too.</summary>
        public void AddAllowedClass(Type type, bool exactMatch) { AllowedClasses.Add(Tuple.Create(type, exactMatch)); }
    }

    public class PromptSelectionOptions
    {
        public string MessageForAdding { get; set; } = "\nSelect objects";
        public string MessageForRemoval { get; set; }
        public bool AllowDuplicates { get; set; }
        public bool AllowSubSelections { get; set; }
        public bool ForceSubSelections { get; set; }
        public bool RejectObjectsOnLockedLayers { get; set; }
        public bool RejectObjectsFromNonCurrentSpace { get; set; }
        public bool RejectPaperspaceViewport { get; set; }
        public bool SelectEverythingInAperture { get; set; }
        public bool SingleOnly { get; set; }
        public bool SinglePickInSpace { get; set; }
        public bool PrepareOptionalDetails { get; set; }
    }
}
