// Part of the stand-in for the AutoCAD .NET API (AutoCAD can't be had here): symbol tables (blocks, layers, styles, linetypes, regapps, views) and their records.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.GraphicsInterface;
using Autodesk.AutoCAD.Runtime;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public sealed class SymbolTableEnumerator : IEnumerator<ObjectId>
    {
        private readonly List<ObjectId> ids;
        private int position = -1;
        internal SymbolTableEnumerator(IEnumerable<ObjectId> ids) { this.ids = ids.ToList(); }
        public ObjectId Current => ids[position];
        object IEnumerator.Current => Current;
        public bool MoveNext() => ++position < ids.Count;
        public void Reset() => position = -1;
        public void Dispose() { }
    }

    /// <summary>Records by name (without case); enumeration yields the ids of the records not erased.</summary>
    public abstract class SymbolTable : DBObject, IEnumerable<ObjectId>
    {
        private List<ObjectId> records = new List<ObjectId>();

        internal IEnumerable<ObjectId> Live => records.Where(r => r.Target != null && !r.Target.IsErased);

        private ObjectId Find(string key) => Live.FirstOrDefault(r => string.Equals(((SymbolTableRecord)r.Target).Name, key, StringComparison.OrdinalIgnoreCase));

        public ObjectId this[string key]
        {
            get
            {
                var id = Find(key);
                if (id.IsNull) throw new Runtime.Exception(ErrorStatus.KeyNotFound);
                return id;
            }
        }

        public bool Has(string key) => !Find(key).IsNull;

        public ObjectId Add(SymbolTableRecord value)
        {
            // Adds records whatever mode the table was opened in, unlike AutoCAD, which throws
            // when the table is not open for write.
            if (database == null) throw new Runtime.Exception(ErrorStatus.NotInDatabase);
            if (string.IsNullOrEmpty(value.Name)) throw new Runtime.Exception(ErrorStatus.InvalidInput);
            if (Has(value.Name)) throw new Runtime.Exception(ErrorStatus.DuplicateRecordName);
            var newId = database.AddObject(value, id);
            records.Add(newId);
            return newId;
        }

        public SymbolTableEnumerator GetEnumerator() => new SymbolTableEnumerator(Live);
        IEnumerator<ObjectId> IEnumerable<ObjectId>.GetEnumerator() => GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public abstract class SymbolTableRecord : DBObject
    {
        public string Name { get; set; } = "";
    }

    public sealed class BlockTable : SymbolTable { }
    public sealed class LayerTable : SymbolTable { }
    public sealed class TextStyleTable : SymbolTable { }
    public sealed class LinetypeTable : SymbolTable { }
    public sealed class DimStyleTable : SymbolTable { }
    public sealed class RegAppTable : SymbolTable { }
    public sealed class ViewTable : SymbolTable { }

    public sealed class BlockTableRecord : SymbolTableRecord, IEnumerable<ObjectId>
    {
        public const string ModelSpace = "*Model_Space";
        public const string PaperSpace = "*Paper_Space";

        private List<ObjectId> entities = new List<ObjectId>();
        internal List<ObjectId> EntityIds => entities;

        public Point3d Origin { get; set; }
        /// <summary>
        /// Decided by the name alone in this stub, while AutoCAD's property tells whether the block
        /// has a layout attached.
        /// </summary>
        public bool IsLayout => Name.StartsWith(ModelSpace, StringComparison.OrdinalIgnoreCase) || Name.StartsWith(PaperSpace, StringComparison.OrdinalIgnoreCase);
        public bool IsAnonymous => Name.StartsWith("*") && !IsLayout;

        /// <summary>Adds the entity to the drawing, owned by this block.</summary>
        public ObjectId AppendEntity(Entity entity)
        {
            // No open-for-write check here either, while AutoCAD requires the block record to be
            // open for write before appending.
            if (database == null) throw new Runtime.Exception(ErrorStatus.NotInDatabase);
            var newId = database.AddObject(entity, id);
            entities.Add(newId);
            return newId;
        }

        public IEnumerator<ObjectId> GetEnumerator() => entities.Where(e => e.Target != null && !e.Target.IsErased).ToList().GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public sealed class LayerTableRecord : SymbolTableRecord
    {
        public Color Color { get; set; } = Color.FromColorIndex(ColorMethod.ByAci, 7);
        public bool IsOff { get; set; }
        public bool IsLocked { get; set; }
        public bool IsHidden { get; set; }
        public LineWeight LineWeight { get; set; } = LineWeight.ByLineWeightDefault;
        public ObjectId LinetypeObjectId { get; set; }
        public Transparency Transparency { get; set; } = new Transparency(255);
    }

    public sealed class LinetypeTableRecord : SymbolTableRecord
    {
    }

    public sealed class TextStyleTableRecord : SymbolTableRecord
    {
        public FontDescriptor Font { get; set; }
        public string FileName { get; set; } = "";
        public double TextSize { get; set; }
    }

    public sealed class DimStyleTableRecord : SymbolTableRecord
    {
        public int Dimjust { get; set; }
        public bool Dimsd1 { get; set; }
        public bool Dimsd2 { get; set; }
        public bool Dimse1 { get; set; }
        public bool Dimse2 { get; set; }
        public int Dimtad { get; set; }
        public bool Dimtih { get; set; } = true;
    }

    public sealed class RegAppTableRecord : SymbolTableRecord { }

    public sealed class ViewTableRecord : SymbolTableRecord
    {
        public Point2d CenterPoint { get; set; }
        public double Height { get; set; } = 10;
        public double Width { get; set; } = 10;
    }
}
