// Part of the stand-in for the AutoCAD .NET API (AutoCAD can't be had here): the base of every drawing object (ids, xdata, extension dictionary, erase, state kept for undo).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Autodesk.AutoCAD.Runtime;

namespace Autodesk.AutoCAD.DatabaseServices
{
    /// <summary>Marks a field that is bookkeeping, not drawing state: transactions neither save nor restore it.</summary>
    [AttributeUsage(AttributeTargets.Field)]
    internal sealed class NotStateAttribute : Attribute { }

    public abstract class DBObject : RXObject
    {
        [NotState] internal ObjectId id;
        [NotState] internal Database database;
        [NotState] private bool writeEnabled;
        [NotState] private bool modified;
        [NotState] private bool isNew = true;
        private bool erased;
        private ObjectId ownerId;
        private ObjectId extensionDictionary;
        private TypedValue[] xdata = new TypedValue[0];

        public ObjectId ObjectId => id;
        public Handle Handle => id.Handle;
        public Database Database => database;
        public ObjectId OwnerId { get => ownerId; set => ownerId = value; }
        public bool IsErased => erased;
        /// <summary>A new object that no database holds yet is open for write, as in AutoCAD.</summary>
        public bool IsWriteEnabled => writeEnabled || database == null;
        public bool IsModified => modified;
        public bool IsModifiedGraphics => modified;

        /// <summary>Raised when the object is closed (its transaction committed) after being opened for write.</summary>
        public event EventHandler Modified;

        internal void RaiseModified() => Modified?.Invoke(this, EventArgs.Empty);

        internal void OpenedBy(OpenMode mode)
        {
            if (mode == OpenMode.ForWrite) { writeEnabled = true; modified = true; }
        }

        internal void Closed() { writeEnabled = false; modified = false; isNew = false; }

        public void UpgradeOpen() { writeEnabled = true; modified = true; }

        public void Erase() => Erase(true);

        /// <summary>Erases (true) or unerases (false) the object; registered object overrules are asked first and may refuse by throwing.</summary>
        public void Erase(bool eraseLinkedEntities)
        {
            if (id.IsNull) throw new Runtime.Exception(ErrorStatus.NotInDatabase);
            var overrules = Overrule.Applicable<ObjectOverrule>(this);
            if (overrules.Count > 0) overrules[0].Erase(this, eraseLinkedEntities);
            else EraseCore(eraseLinkedEntities);
        }

        internal virtual void EraseCore(bool erasing) { erased = erasing; modified = true; }

        public ResultBuffer XData
        {
            get => xdata.Length == 0 ? null : new ResultBuffer(xdata);
            set
            {
                // Each application group in the value replaces that application's xdata; a group with no data removes it.
                var groups = Groups(value?.AsArray() ?? new TypedValue[0]);
                var current = Groups(xdata);
                foreach (var g in groups)
                {
                    current.RemoveAll(c => string.Equals(App(c), App(g), StringComparison.OrdinalIgnoreCase));
                    if (g.Count > 1) current.Add(g);
                }
                xdata = current.SelectMany(c => c).ToArray();
                modified = true;
            }
        }

        private static string App(List<TypedValue> group) => group[0].Value as string;

        private static List<List<TypedValue>> Groups(TypedValue[] values)
        {
            var r = new List<List<TypedValue>>();
            foreach (var v in values)
            {
                if (v.TypeCode == (short)DxfCode.ExtendedDataRegAppName) r.Add(new List<TypedValue> { v });
                else if (r.Count > 0) r[r.Count - 1].Add(v);
            }
            return r;
        }

        public ResultBuffer GetXDataForApplication(string applicationName)
        {
            var g = Groups(xdata).FirstOrDefault(c => string.Equals(App(c), applicationName, StringComparison.OrdinalIgnoreCase));
            return g == null ? null : new ResultBuffer(g.ToArray());
        }

        public ObjectId ExtensionDictionary => extensionDictionary;

        public void CreateExtensionDictionary()
        {
            if (!extensionDictionary.IsNull) return;
            if (database == null) throw new Runtime.Exception(ErrorStatus.NotInDatabase);
            var dictionary = new DBDictionary();
            extensionDictionary = database.AddObject(dictionary, id);
        }

        public virtual DBObject Clone()
        {
            var c = CaptureState();
            c.id = ObjectId.Null; c.database = null; c.writeEnabled = false; c.modified = false; c.isNew = true;
            c.extensionDictionary = ObjectId.Null;
            c.ownerId = ObjectId.Null;
            return c;
        }

        // ---- state kept by transactions: a copy of every state field, restored field by field on abort ----

        private static readonly Dictionary<Type, FieldInfo[]> stateFields = new Dictionary<Type, FieldInfo[]>();

        private static FieldInfo[] StateFields(Type type)
        {
            lock (stateFields)
            {
                if (stateFields.TryGetValue(type, out var f)) return f;
                var list = new List<FieldInfo>();
                for (var t = type; t != null && t != typeof(RXObject); t = t.BaseType)
                    list.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(x => !typeof(Delegate).IsAssignableFrom(x.FieldType) && x.GetCustomAttribute<NotStateAttribute>() == null));
                return stateFields[type] = list.ToArray();
            }
        }

        internal static object CopyValue(object value)
        {
            switch (value)
            {
                case null: return null;
                case Array a: return a.Clone();
                case IList list when value.GetType().GetConstructor(Type.EmptyTypes) != null:
                    var copy = (IList)Activator.CreateInstance(value.GetType());
                    foreach (var item in list) copy.Add(item is ICloneable c && !(item is string) ? c.Clone() : item);
                    return copy;
                case ICloneable c when !(value is string): return c.Clone();
                default: return value;
            }
        }

        /// <summary>A detached copy of this object's state.</summary>
        internal DBObject CaptureState()
        {
            var c = (DBObject)MemberwiseClone();
            foreach (var f in StateFields(GetType())) f.SetValue(c, CopyValue(f.GetValue(this)));
            return c;
        }

        /// <summary>Puts back the state saved by CaptureState.</summary>
        internal void RestoreState(DBObject saved)
        {
            foreach (var f in StateFields(GetType())) f.SetValue(this, f.GetValue(saved));
        }

        internal void MarkNotNew() { isNew = false; }

        /// <summary>Called once the object has its id, for objects that own others added with them.</summary>
        internal virtual void AddedToDatabase() { }
    }

    public class ObjectOverrule : Overrule
    {
        /// <summary>Default erase: the next applicable overrule, or the object's own erase.</summary>
        public virtual void Erase(DBObject dbObject, bool erasing)
        {
            var chain = Applicable<ObjectOverrule>(dbObject);
            var next = chain.IndexOf(this) + 1;
            if (next > 0 && next < chain.Count) chain[next].Erase(dbObject, erasing);
            else dbObject.EraseCore(erasing);
        }

        /// <summary>Default deep clone: the next applicable overrule, or a copy of the object added to the owner's drawing.</summary>
        public virtual DBObject DeepClone(DBObject dbObject, DBObject ownerObject, IdMapping idMap, bool isPrimary)
        {
            var chain = Applicable<ObjectOverrule>(dbObject);
            var next = chain.IndexOf(this) + 1;
            if (next > 0 && next < chain.Count) return chain[next].DeepClone(dbObject, ownerObject, idMap, isPrimary);
            return Database.CloneCore(dbObject, ownerObject, idMap);
        }
    }
}
