// Part of the stand-in for the AutoCAD .NET API (AutoCAD can't be had here): runtime classes of the drawing objects.
using System;
using System.Collections.Concurrent;

namespace Autodesk.AutoCAD.Runtime
{
    public abstract class RXObject : DisposableWrapper
    {
        private static readonly ConcurrentDictionary<Type, RXClass> classes = new ConcurrentDictionary<Type, RXClass>();

        public static RXClass GetClass(Type type) => classes.GetOrAdd(type, t => new RXClass(t));
    }

    public sealed class RXClass
    {
        internal RXClass(Type type) { Type = type; }

        /// <summary>The .NET type this class stands for.</summary>
        internal Type Type { get; }

        /// <summary>Native class name: AcDb followed by the type name (AcDbPoint, AcDbPolyline, AcDb3dPolyline...).</summary>
        public string Name
        {
            get
            {
                var t = Type;
                while (t != null && t.Namespace != "Autodesk.AutoCAD.DatabaseServices") t = t.BaseType;
                if (t == null) return Type.Name;
                switch (t.Name)
                {
                    case "DBObject": return "AcDbObject";
                    case "DBPoint": return "AcDbPoint";
                    case "DBText": return "AcDbText";
                    case "DBDictionary": return "AcDbDictionary";
                    case "Polyline3d": return "AcDb3dPolyline";
                    case "Polyline2d": return "AcDb2dPolyline";
                    case "PolylineVertex3d": return "AcDb3dPolylineVertex";
                    case "Vertex2d": return "AcDb2dVertex";
                    case "MText": return "AcDbMText";
                    case "MLeader": return "AcDbMLeader";
                    default: return "AcDb" + t.Name;
                }
            }
        }

        public override string ToString() => Name;
    }
}
