// Part of the stand-in for the AutoCAD .NET API (AutoCAD can't be had here): entities with their common properties (layer, colour, linetype, lineweight, visibility).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public enum LineWeight
    {
        LineWeight000 = 0, LineWeight009 = 9, LineWeight030 = 30,
        ByLayer = -1, ByBlock = -2, ByLineWeightDefault = -3,
    }

    /// <summary>Converts lineweights to and from their text ("0.30 mm", "ByLayer"...).</summary>
    public class LineWeightConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) => sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType) => destinationType == typeof(string) || base.CanConvertTo(context, destinationType);

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value is LineWeight w)
            {
                switch (w)
                {
                    case LineWeight.ByLayer: return "ByLayer";
                    case LineWeight.ByBlock: return "ByBlock";
                    case LineWeight.ByLineWeightDefault: return "Default";
                    default: return ((int)w / 100.0).ToString("0.00", CultureInfo.InvariantCulture) + " mm";
                }
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string s)
            {
                s = s.Trim();
                foreach (LineWeight w in Enum.GetValues(typeof(LineWeight)))
                    if (string.Equals((string)ConvertTo(context, culture, w, typeof(string)), s, StringComparison.OrdinalIgnoreCase)) return w;
                var n = s.Replace("mm", "").Trim();
                if (double.TryParse(n, NumberStyles.Float, CultureInfo.InvariantCulture, out var mm)) return (LineWeight)(int)Math.Round(mm * 100);
            }
            return base.ConvertFrom(context, culture, value);
        }
    }

    public enum Intersect { OnBothOperands = 0, ExtendThis = 1, ExtendArgument = 2, ExtendBoth = 3 }

    public abstract class Entity : DBObject
    {
        private string layer = "0";
        private Color color = Color.FromColorIndex(ColorMethod.ByLayer, 256);
        private Transparency transparency = new Transparency(TransparencyMethod.ByLayer);
        private LineWeight lineWeight = LineWeight.ByLayer;
        private string linetype = "ByLayer";
        private bool visible = true;

        public string Layer { get => layer; set => layer = value; }

        public Color Color { get => color; set => color = value; }

        public int ColorIndex
        {
            get => color.ColorIndex;
            set => color = Color.FromColorIndex(value == 256 ? ColorMethod.ByLayer : value == 0 ? ColorMethod.ByBlock : ColorMethod.ByAci, (short)value);
        }

        public Transparency Transparency { get => transparency; set => transparency = value; }
        public LineWeight LineWeight { get => lineWeight; set => lineWeight = value; }

        public ObjectId LinetypeId
        {
            get => database?.LinetypeTableId.Target is LinetypeTable t && t.Has(linetype) ? t[linetype] : ObjectId.Null;
            set => linetype = ((SymbolTableRecord)value.Target).Name;
        }

        public bool Visible { get => visible; set => visible = value; }

        /// <summary>Current layer, colour ByLayer, linetype ByLayer, lineweight ByLayer of the drawing.</summary>
        public void SetDatabaseDefaults() => SetDatabaseDefaults(database ?? HostApplicationServices.WorkingDatabase);

        public void SetDatabaseDefaults(Database sourceDatabase)
        {
            layer = (sourceDatabase.Clayer.Target as SymbolTableRecord)?.Name ?? "0";
            // Colour, lineweight and transparency are always set to ByLayer here, while AutoCAD
            // takes them from the drawing's current settings.
            color = Color.FromColorIndex(ColorMethod.ByLayer, 256);
            linetype = (sourceDatabase.Celtype.Target as SymbolTableRecord)?.Name ?? "ByLayer";
            lineWeight = LineWeight.ByLayer;
            transparency = new Transparency(TransparencyMethod.ByLayer);
        }

        /// <summary>Points that bound the entity (corners, vertices, extreme points of arcs).</summary>
        internal virtual IEnumerable<Point3d> ExtentPoints() => Enumerable.Empty<Point3d>();

        public Extents3d? Bounds => Extents3d.Of(ExtentPoints());

        /// <summary>
        /// Entities without an override, such as Region and Viewport, throw here, whereas AutoCAD
        /// transforms those entities.
        /// </summary>
        public virtual void TransformBy(Matrix3d transform) => throw new Runtime.Exception(ErrorStatus.NotApplicable);

        /// <summary>Adds to entitySet the simpler entities this one is made of.</summary>
        public virtual void Explode(DBObjectCollection entitySet) => throw new Runtime.Exception(ErrorStatus.NotApplicable);

        internal T WithPropertiesOf<T>(T target) where T : Entity
        {
            target.layer = layer; target.color = color; target.transparency = transparency; target.lineWeight = lineWeight;
            target.linetype = linetype; target.visible = visible;
            return target;
        }

        /// <summary>
        /// This overload passes a default Plane, so the outlines are compared as projected onto it;
        /// AutoCAD's overload without a plane looks for intersections in 3D.
        /// </summary>
        public void IntersectWith(Entity entityPointer, Intersect intersectType, Point3dCollection points, IntPtr thisGraphicSystemMarker, IntPtr otherGraphicSystemMarker)
            => IntersectWith(entityPointer, intersectType, new Plane(), points, thisGraphicSystemMarker, otherGraphicSystemMarker);

        /// <summary>Intersections of the two entities' outlines seen on the projection plane, added to points.</summary>
        public void IntersectWith(Entity entityPointer, Intersect intersectType, Plane projectionPlane, Point3dCollection points, IntPtr thisGraphicSystemMarker, IntPtr otherGraphicSystemMarker)
        {
            var a = Seg.Of(this);
            var b = Seg.Of(entityPointer);
            if (a == null || b == null) throw new Runtime.Exception(ErrorStatus.NotApplicable);
            var extendThis = intersectType == Intersect.ExtendThis || intersectType == Intersect.ExtendBoth;
            var extendOther = intersectType == Intersect.ExtendArgument || intersectType == Intersect.ExtendBoth;
            foreach (var p in Seg.Intersections(a, extendThis && this is Curve c1 && !c1.Closed, b, extendOther && entityPointer is Curve c2 && !c2.Closed, projectionPlane))
                if (!points.Cast<Point3d>().Any(q => q.IsEqualTo(p, new Tolerance(1e-9, 1e-8)))) points.Add(p);
        }

        /// <summary>There is no screen: highlighting shows nothing.</summary>
        public void Highlight() { }
        public void Unhighlight() { }
    }
}
