// Part of the stand-in for the AutoCAD .NET API (AutoCAD can't be had here): the in-memory drawing, its default tables, handles and cloning between drawings.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;

namespace Autodesk.AutoCAD.DatabaseServices
{
    /// <summary>
    /// Database hands out handles and ids through AddObject and builds the default tables, layer 0,
    /// the standard styles and the group and table style dictionaries. WblockCloneObjects copies
    /// objects through any object overrule, then redirects their ObjectId fields through the
    /// IdMapping. Dispose marks every object removed and clears the handle map.
    /// </summary>
    public enum DuplicateRecordCloning { Ignore = 1, Replace = 2 }

    public static class HostApplicationServices
    {
        private static Database working;

        /// <summary>The drawing commands work on; a default drawing is made on first use if the host set none.</summary>
        public static Database WorkingDatabase
        {
            get => working ?? (working = new Database(true, true));
            set => working = value;
        }
    }

    public sealed class Database : IDisposable
    {
        private readonly Dictionary<long, ObjectId> handles = new Dictionary<long, ObjectId>();
        private long nextHandle = 1;

        /// <summary>
        /// noDocument is ignored here, while AutoCAD uses it to decide whether the drawing is tied
        /// to a document.
        /// </summary>
        public Database(bool buildDefaultDrawing, bool noDocument)
        {
            TransactionManager = new TransactionManager(this);
            if (buildDefaultDrawing) BuildDefaultDrawing();
        }

        public TransactionManager TransactionManager { get; }
        public ObjectId BlockTableId { get; private set; }
        public ObjectId LayerTableId { get; private set; }
        public ObjectId TextStyleTableId { get; private set; }
        public ObjectId LinetypeTableId { get; private set; }
        public ObjectId DimStyleTableId { get; private set; }
        public ObjectId RegAppTableId { get; private set; }
        public ObjectId ViewTableId { get; private set; }
        public ObjectId NamedObjectsDictionaryId { get; private set; }
        public ObjectId GroupDictionaryId { get; private set; }
        public ObjectId TableStyleDictionaryId { get; private set; }
        /// <summary>
        /// This is always model space here, unlike AutoCAD, which gives the paper space block when
        /// a layout is current.
        /// </summary>
        public ObjectId CurrentSpaceId => ModelSpaceId;
        internal ObjectId ModelSpaceId { get; private set; }
        public ObjectId Clayer { get; set; }
        public ObjectId Textstyle { get; set; }
        public ObjectId Dimstyle { get; set; }
        public ObjectId Celtype { get; set; }
        public ObjectId Tablestyle { get; set; }
        public double Filletrad { get; set; }
        public bool LineWeightDisplay { get; set; }
        public bool UndoRecording { get; private set; } = true;
        public bool IsDisposed { get; private set; }

        public event EventHandler Disposed;

        /// <summary>Turns undo recording off (true) or on (false). Transactions still restore the drawing when aborted.</summary>
        public void DisableUndoRecording(bool value) => UndoRecording = !value;

        public bool TryGetObjectId(Handle handle, out ObjectId objectId)
        {
            lock (handles) return handles.TryGetValue(handle.Value, out objectId);
        }

        /// <summary>Gives the object a handle and an id in this drawing, owned by owner; a running transaction takes it back on abort.</summary>
        internal ObjectId AddObject(DBObject value, ObjectId owner)
        {
            if (!value.ObjectId.IsNull) throw new Runtime.Exception(ErrorStatus.AlreadyInDb);
            var entry = new IdEntry { Database = this, Object = value };
            ObjectId id;
            lock (handles)
            {
                entry.Handle = new Handle(nextHandle++);
                id = IdEntry.Register(entry);
                handles[entry.Handle.Value] = id;
            }
            value.id = id;
            value.database = this;
            value.OwnerId = owner;
            TransactionManager.TopTransaction?.Created(value);
            value.AddedToDatabase();
            return id;
        }

        /// <summary>Takes the object out of the drawing (its creation was undone).</summary>
        internal void RemoveObject(DBObject value)
        {
            var entry = value.ObjectId.Entry;
            if (entry == null) return;
            entry.Removed = true;
            lock (handles) handles.Remove(entry.Handle.Value);
        }

        internal IEnumerable<DBObject> AllObjects()
        {
            List<ObjectId> ids;
            lock (handles) ids = handles.Values.ToList();
            return ids.Select(i => i.Target).Where(o => o != null);
        }

        internal T Get<T>(ObjectId id) where T : DBObject => id.Target as T;

        private void BuildDefaultDrawing()
        {
            var bt = new BlockTable();
            BlockTableId = AddObject(bt, ObjectId.Null);
            var lt = new LayerTable();
            LayerTableId = AddObject(lt, ObjectId.Null);
            var tst = new TextStyleTable();
            TextStyleTableId = AddObject(tst, ObjectId.Null);
            var ltt = new LinetypeTable();
            LinetypeTableId = AddObject(ltt, ObjectId.Null);
            var dst = new DimStyleTable();
            DimStyleTableId = AddObject(dst, ObjectId.Null);
            var rat = new RegAppTable();
            RegAppTableId = AddObject(rat, ObjectId.Null);
            var vt = new ViewTable();
            ViewTableId = AddObject(vt, ObjectId.Null);
            var nod = new DBDictionary();
            NamedObjectsDictionaryId = AddObject(nod, ObjectId.Null);

            ModelSpaceId = bt.Add(new BlockTableRecord { Name = BlockTableRecord.ModelSpace });
            bt.Add(new BlockTableRecord { Name = BlockTableRecord.PaperSpace });
            ltt.Add(new LinetypeTableRecord { Name = "ByBlock" });
            var byLayer = ltt.Add(new LinetypeTableRecord { Name = "ByLayer" });
            var continuous = ltt.Add(new LinetypeTableRecord { Name = "Continuous" });
            Clayer = lt.Add(new LayerTableRecord { Name = "0", LinetypeObjectId = continuous });
            Textstyle = tst.Add(new TextStyleTableRecord { Name = "Standard", FileName = "txt" });
            Dimstyle = dst.Add(new DimStyleTableRecord { Name = "Standard" });
            rat.Add(new RegAppTableRecord { Name = "ACAD" });
            Celtype = byLayer;
            GroupDictionaryId = nod.SetAt("ACAD_GROUP", new DBDictionary());
            TableStyleDictionaryId = nod.SetAt("ACAD_TABLESTYLE", new DBDictionary());
            Tablestyle = Get<DBDictionary>(TableStyleDictionaryId).SetAt("Standard", new TableStyle { Name = "Standard" });
            Filletrad = 0;
        }

        /// <summary>
        /// Reads a drawing file. DWG contents can't be decoded here: the drawing gets the default tables and
        /// the file's drawing as one block definition named after the file, as inserting the file would make it.
        /// </summary>
        public void ReadDwgFile(string fileName, FileShare fileSharing, bool allowCPConversion, string password)
        {
            if (!File.Exists(fileName)) throw new Runtime.Exception(ErrorStatus.FileNotFound);
            if (BlockTableId.IsNull) BuildDefaultDrawing();
            var bt = Get<BlockTable>(BlockTableId);
            var name = Path.GetFileNameWithoutExtension(fileName);
            if (!bt.Has(name)) bt.Add(new BlockTableRecord { Name = name });
        }

        /// <summary>Removes from ids every object that something in the drawing still uses (what is left can be erased).</summary>
        public void Purge(ObjectIdCollection ids)
        {
            var used = new HashSet<ObjectId> { Clayer, Textstyle, Dimstyle, Celtype, ModelSpaceId };
            var layerNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase) { "0" };
            foreach (var o in AllObjects().Where(o => !o.IsErased))
            {
                if (o is Entity e)
                {
                    layerNames.Add(e.Layer);
                    used.Add(e.LinetypeId);
                    if (e is BlockReference br) used.Add(br.BlockTableRecord);
                    if (e is DBText t) used.Add(t.TextStyleId);
                    if (e is MText m) used.Add(m.TextStyleId);
                    if (e is Dimension d) { used.Add(d.TextStyleId); used.Add(d.DimensionStyle); }
                }
                if (o is LayerTableRecord l) used.Add(l.LinetypeObjectId);
            }
            foreach (var id in ids.ToList())
            {
                var o = id.Target;
                var inUse = used.Contains(id)
                    || o is LayerTableRecord l && layerNames.Contains(l.Name)
                    || o is BlockTableRecord b && (b.IsLayout || b.Name.StartsWith("*"))
                    || o is LinetypeTableRecord lt && (lt.Name.Equals("ByLayer", StringComparison.OrdinalIgnoreCase) || lt.Name.Equals("ByBlock", StringComparison.OrdinalIgnoreCase) || lt.Name.Equals("Continuous", StringComparison.OrdinalIgnoreCase))
                    || o is RegAppTableRecord r && (r.Name == "ACAD" || AllObjects().Any(x => !x.IsErased && x.GetXDataForApplication(r.Name) != null));
                if (inUse) ids.Remove(id);
            }
        }

        /// <summary>Copies the objects (with what they own) into the drawing of the owner, going through the object overrules.</summary>
        public void WblockCloneObjects(ObjectIdCollection identifiers, ObjectId id, IdMapping mapping, DuplicateRecordCloning cloning, bool deferTranslation)
        {
            var owner = id.Target ?? throw new Runtime.Exception(ErrorStatus.NullObjectId);
            var clones = new List<DBObject>();
            foreach (ObjectId source in identifiers)
            {
                var obj = source.Target;
                if (obj == null) continue;
                if (owner is SymbolTable table && obj is SymbolTableRecord rec && table.Has(rec.Name))
                {
                    var existing = table[rec.Name];
                    if (cloning == DuplicateRecordCloning.Ignore) { mapping.Set(source, existing); continue; }
                    var target = existing.Target;
                    if (target is BlockTableRecord tb && obj is BlockTableRecord sb)
                    {
                        foreach (var e in tb.EntityIds.ToList()) e.Target?.EraseCore(true);
                        foreach (var e in sb) clones.Add(CloneObject(e.Target, tb, mapping));
                    }
                    mapping.Set(source, existing);
                    continue;
                }
                clones.Add(CloneObject(obj, owner, mapping));
                if (obj is BlockTableRecord sourceBlock)
                    foreach (var e in sourceBlock) clones.Add(CloneObject(e.Target, clones.Last(), mapping));
            }
            // deferTranslation is ignored, so references are always translated before returning,
            // unlike AutoCAD, which leaves translation for later when it is true.
            foreach (var c in clones.Where(c => c != null)) Translate(c, mapping);
        }

        private static DBObject CloneObject(DBObject obj, DBObject owner, IdMapping mapping)
        {
            var overrules = Overrule.Applicable<ObjectOverrule>(obj);
            return overrules.Count > 0 ? overrules[0].DeepClone(obj, owner, mapping, true) : CloneCore(obj, owner, mapping);
        }

        /// <summary>Plain deep clone of one object into the owner's drawing.</summary>
        internal static DBObject CloneCore(DBObject obj, DBObject owner, IdMapping mapping)
        {
            var clone = obj.Clone();
            if (clone is BlockTableRecord cb) cb.EntityIds.Clear();
            var db = owner?.Database ?? obj.Database;
            ObjectId newId;
            if (owner is SymbolTable table && clone is SymbolTableRecord rec) newId = table.Add(rec);
            else if (owner is BlockTableRecord btr && clone is Entity ent) newId = btr.AppendEntity(ent);
            else if (owner is DBDictionary dict && obj.Database?.Get<DBDictionary>(obj.OwnerId) is DBDictionary src) newId = dict.SetAt(src.NameAt(obj.ObjectId), clone);
            else newId = db.AddObject(clone, owner?.ObjectId ?? ObjectId.Null);
            mapping?.Set(obj.ObjectId, newId);
            return clone;
        }

        /// <summary>Points the clone's references to cloned objects at the clones.</summary>
        private static void Translate(DBObject clone, IdMapping mapping)
        {
            for (var t = clone.GetType(); t != null && t != typeof(DBObject); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly).Where(f => f.FieldType == typeof(ObjectId)))
                    if (mapping.TryGet((ObjectId)f.GetValue(clone), out var mapped)) f.SetValue(clone, mapped);
        }

        public void Dispose()
        {
            if (IsDisposed) return;
            IsDisposed = true;
            Disposed?.Invoke(this, EventArgs.Empty);
            foreach (var o in AllObjects().ToList()) o.ObjectId.Entry.Removed = true;
            lock (handles) handles.Clear();
        }
    }
}
