// Part of the stand-in for the AutoCAD .NET API (AutoCAD can't be had here): selection sets and the filters that choose entities by their DXF values.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Autodesk.AutoCAD.DatabaseServices;

namespace Autodesk.AutoCAD.EditorInput
{
    /// <summary>
    /// Wraps the ids a selection returns and tests entities against a filter. Matches passes an
    /// entity only if every typed value holds, and Like compares a name with comma-separated
    /// wildcard patterns through a case-insensitive regex.
    /// </summary>
    public class SelectedObject
    {
        internal SelectedObject(ObjectId objectId) { ObjectId = objectId; }

        public ObjectId ObjectId { get; }
    }

    public class SelectionSet : IEnumerable<SelectedObject>
    {
        private readonly List<SelectedObject> Objects;

        internal SelectionSet(IEnumerable<ObjectId> ids) { Objects = ids.Select(id => new SelectedObject(id)).ToList(); }

        public int Count { get { return Objects.Count; } }

        public ObjectId[] GetObjectIds() { return Objects.Select(o => o.ObjectId).ToArray(); }

        public IEnumerator<SelectedObject> GetEnumerator() { return Objects.GetEnumerator(); }
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class SelectionAddedEventArgs : EventArgs
    {
        internal SelectionAddedEventArgs(SelectionSet addedObjects) { AddedObjects = addedObjects; }

        public SelectionSet AddedObjects { get; }
    }

    /// <summary>Every value must match: entity type (DXF name), layer, or xdata application; names may hold the wildcards * ? and lists a,b.</summary>
    public sealed class SelectionFilter
    {
        private readonly TypedValue[] Values;

        public SelectionFilter(TypedValue[] value) { Values = value; }

        internal bool Matches(Entity entity)
        {
            foreach (var value in Values)
            {
                string pattern = Convert.ToString(value.Value);
                switch (value.TypeCode)
                {
                    case (short)DxfCode.Start:
                        if (!Like(DxfName(entity), pattern)) return false;
                        break;
                    case (short)DxfCode.LayerName:
                        if (!Like(entity.Layer, pattern)) return false;
                        break;
                    case (short)DxfCode.ExtendedDataRegAppName:
                        if (entity.GetXDataForApplication(pattern) == null) return false;
                        break;
                    default:
                        // AutoCAD accepts many more group codes, including the -4 logical and
                        // relational operators. This stub understands only the three codes above
                        // and throws for any other.
                        throw new NotSupportedException("Selection filter group code " + value.TypeCode);
                }
            }
            return true;
        }

        private static bool Like(string text, string pattern)
        {
            return pattern.Split(',').Any(p => Regex.IsMatch(text ?? "", "^" + Regex.Escape(p).Replace(@"\*", ".*").Replace(@"\?", ".") + "$", RegexOptions.IgnoreCase));
        }

        /// <summary>The DXF name of the entity's class (LINE, LWPOLYLINE, INSERT...).</summary>
        internal static string DxfName(Entity entity)
        {
            for (var type = entity.GetType(); type != null; type = type.BaseType)
            {
                switch (type.Name)
                {
                    case "Line": return "LINE";
                    case "Circle": return "CIRCLE";
                    case "Arc": return "ARC";
                    case "Polyline": return "LWPOLYLINE";
                    case "Polyline2d":
                    case "Polyline3d": return "POLYLINE";
                    case "DBText": return "TEXT";
                    case "MText": return "MTEXT";
                    case "DBPoint": return "POINT";
                    case "BlockReference": return "INSERT";
                    case "Face": return "3DFACE";
                    case "Dimension": return "DIMENSION";
                    case "MLeader": return "MULTILEADER";
                    case "Spline": return "SPLINE";
                    case "Table": return "ACAD_TABLE";
                    case "Region": return "REGION";
                    case "MPolygon": return "MPOLYGON";
                }
            }
            return entity.GetType().Name.ToUpperInvariant();
        }
    }
}
