// Part of the stand-in for the AutoCAD .NET API (AutoCAD can't be had here): registry of overrules that DBObject.Erase and deep cloning go through.
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;

namespace Autodesk.AutoCAD.Runtime
{
    public abstract class Overrule : RXObject
    {
        private static readonly List<KeyValuePair<RXClass, Overrule>> registered = new List<KeyValuePair<RXClass, Overrule>>();

        /// <summary>Process-wide switch: no overrule acts while it is false.</summary>
        public static bool Overruling { get; set; }

        /// <summary>Registers the overrule for the class and its subclasses; with addAtLast false it goes before those already there.</summary>
        public static void AddOverrule(RXClass targetClass, Overrule overrule, bool addAtLast)
        {
            var entry = new KeyValuePair<RXClass, Overrule>(targetClass, overrule);
            lock (registered)
            {
                if (registered.Any(e => e.Key == targetClass && e.Value == overrule)) return;
                if (addAtLast) registered.Add(entry); else registered.Insert(0, entry);
            }
        }

        public static void RemoveOverrule(RXClass targetClass, Overrule overrule)
        {
            lock (registered) registered.RemoveAll(e => e.Key == targetClass && e.Value == overrule);
        }

        private string xdataFilter;

        /// <summary>After this the overrule only acts on objects carrying xdata of the given application.</summary>
        public void SetXDataFilter(string appName) => xdataFilter = appName;

        /// <summary>Overrules of type T that act on the object now, first registered first.</summary>
        internal static List<T> Applicable<T>(DBObject subject) where T : Overrule
        {
            if (!Overruling) return new List<T>();
            List<KeyValuePair<RXClass, Overrule>> copy;
            lock (registered) copy = registered.ToList();
            return copy.Where(e => e.Value is T && e.Key.Type.IsInstanceOfType(subject) && e.Value.IsApplicable(subject))
                .Select(e => (T)e.Value).Distinct().ToList();
        }

        public virtual bool IsApplicable(RXObject overruledSubject)
        {
            var o = overruledSubject as DBObject;
            if (o == null) return true;
            if (xdataFilter != null && o.GetXDataForApplication(xdataFilter) == null) return false;
            return true;
        }
    }
}
