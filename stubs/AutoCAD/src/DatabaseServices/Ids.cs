// Part of the stand-in for the AutoCAD .NET API (AutoCAD can't be had here): handles, object ids and the id registry behind them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public enum OpenMode { ForRead = 0, ForWrite = 1 }

    public struct Handle : IEquatable<Handle>
    {
        /// <summary>
        /// Here an id is an index into the process-wide IdEntry list, where entries are never
        /// removed or reused, while AutoCAD's ObjectId wraps a native pointer, so the IntPtr
        /// constructor and OldIdPtr carry that index rather than an address.
        /// </summary>
        public Handle(long value) { Value = value; }
        public long Value { get; }
        public bool Equals(Handle other) => Value == other.Value;
        public override bool Equals(object obj) => obj is Handle h && h.Value == Value;
        public override int GetHashCode() => Value.GetHashCode();
        /// <summary>Hexadecimal, as handles are written.</summary>
        public override string ToString() => Value.ToString("X");
    }

    /// <summary>One object known to the process: the drawing it belongs to, its handle and the object itself.</summary>
    internal sealed class IdEntry
    {
        internal Database Database;
        internal Handle Handle;
        internal DBObject Object;
        /// <summary>True once the creating transaction was aborted or the drawing disposed: the id no longer stands for anything.</summary>
        internal bool Removed;

        private static readonly List<IdEntry> all = new List<IdEntry> { null };

        internal static ObjectId Register(IdEntry entry)
        {
            lock (all) { all.Add(entry); return new ObjectId((long)(all.Count - 1)); }
        }

        internal static IdEntry Get(long index)
        {
            lock (all) return index > 0 && index < all.Count ? all[(int)index] : null;
        }
    }

    public struct ObjectId : IEquatable<ObjectId>, IComparable<ObjectId>
    {
        private readonly long index;

        internal ObjectId(long index) { this.index = index; }
        public ObjectId(IntPtr value) { index = value.ToInt64(); }

        internal IdEntry Entry => IdEntry.Get(index);
        internal DBObject Target { get { var e = Entry; return e == null || e.Removed ? null : e.Object; } }

        public static ObjectId Null => default;
        public bool IsNull => index == 0;
        public bool IsValid => Target != null;
        public bool IsErased => Target?.IsErased ?? false;
        public Handle Handle => Entry?.Handle ?? default;
        public Database Database => Entry?.Database;
        public IntPtr OldIdPtr => new IntPtr(index);
        public RXClass ObjectClass => Target == null ? null : RXObject.GetClass(Target.GetType());


        public static bool operator ==(ObjectId a, ObjectId b) => a.index == b.index;
        public static bool operator !=(ObjectId a, ObjectId b) => a.index != b.index;
        public bool Equals(ObjectId other) => index == other.index;
        public int CompareTo(ObjectId other) => index.CompareTo(other.index);
        public override bool Equals(object obj) => obj is ObjectId o && o.index == index;
        public override int GetHashCode() => index.GetHashCode();
        public override string ToString() => "(" + index + ")";
    }

    public class ObjectIdCollection : IList<ObjectId>, IList
    {
        private readonly List<ObjectId> items = new List<ObjectId>();
        public ObjectIdCollection() { }
        public ObjectIdCollection(ObjectId[] values) { items.AddRange(values); }
        public ObjectId this[int index] { get => items[index]; set => items[index] = value; }
        object IList.this[int index] { get => items[index]; set => items[index] = (ObjectId)value; }
        public int Count => items.Count;
        public bool IsReadOnly => false;
        bool IList.IsFixedSize => false;
        object ICollection.SyncRoot => items;
        bool ICollection.IsSynchronized => false;
        public int Add(ObjectId value) { items.Add(value); return items.Count - 1; }
        void ICollection<ObjectId>.Add(ObjectId item) => items.Add(item);
        int IList.Add(object value) => Add((ObjectId)value);
        public void Clear() => items.Clear();
        public bool Contains(ObjectId value) => items.Contains(value);
        bool IList.Contains(object value) => value is ObjectId o && items.Contains(o);
        public void CopyTo(ObjectId[] array, int index) => items.CopyTo(array, index);
        void ICollection.CopyTo(Array array, int index) => ((ICollection)items).CopyTo(array, index);
        public int IndexOf(ObjectId value) => items.IndexOf(value);
        int IList.IndexOf(object value) => value is ObjectId o ? items.IndexOf(o) : -1;
        public void Insert(int index, ObjectId value) => items.Insert(index, value);
        void IList.Insert(int index, object value) => items.Insert(index, (ObjectId)value);
        public bool Remove(ObjectId value) => items.Remove(value);
        void IList.Remove(object value) { if (value is ObjectId o) items.Remove(o); }
        public void RemoveAt(int index) => items.RemoveAt(index);
        public IEnumerator<ObjectId> GetEnumerator() => items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => items.GetEnumerator();
    }

    public class DBObjectCollection : IList<DBObject>, IDisposable
    {
        private readonly List<DBObject> items = new List<DBObject>();
        public DBObject this[int index] { get => items[index]; set => items[index] = value; }
        public int Count => items.Count;
        public bool IsReadOnly => false;
        public int Add(DBObject value) { items.Add(value); return items.Count - 1; }
        void ICollection<DBObject>.Add(DBObject item) => items.Add(item);
        public void Clear() => items.Clear();
        public bool Contains(DBObject value) => items.Contains(value);
        public void CopyTo(DBObject[] array, int index) => items.CopyTo(array, index);
        public int IndexOf(DBObject value) => items.IndexOf(value);
        public void Insert(int index, DBObject value) => items.Insert(index, value);
        public bool Remove(DBObject value) => items.Remove(value);
        public void RemoveAt(int index) => items.RemoveAt(index);
        public IEnumerator<DBObject> GetEnumerator() => items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => items.GetEnumerator();
        /// <summary>
        /// Does nothing in this stub, unlike AutoCAD, whose collection is a disposable wrapper that
        /// frees its native array on Dispose.
        /// </summary>
        public void Dispose() { }
    }

    public sealed class IdPair
    {
        internal IdPair(ObjectId key, ObjectId value) { Key = key; Value = value; }
        public ObjectId Key { get; }
        public ObjectId Value { get; }
    }

    /// <summary>Source-to-clone id pairs of a deep clone.</summary>
    public class IdMapping : IEnumerable<IdPair>, IDisposable
    {
        private readonly Dictionary<ObjectId, ObjectId> map = new Dictionary<ObjectId, ObjectId>();
        internal void Set(ObjectId key, ObjectId value) => map[key] = value;
        internal bool TryGet(ObjectId key, out ObjectId value) => map.TryGetValue(key, out value);
        public IEnumerator<IdPair> GetEnumerator() => map.Select(p => new IdPair(p.Key, p.Value)).GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
        public void Dispose() { }
    }

    public struct Extents3d
    {
        public Extents3d(Point3d min, Point3d max) { MinPoint = min; MaxPoint = max; }
        public Point3d MinPoint { get; private set; }
        public Point3d MaxPoint { get; private set; }
        public void AddPoint(Point3d point)
        {
            MinPoint = new Point3d(Math.Min(MinPoint.X, point.X), Math.Min(MinPoint.Y, point.Y), Math.Min(MinPoint.Z, point.Z));
            MaxPoint = new Point3d(Math.Max(MaxPoint.X, point.X), Math.Max(MaxPoint.Y, point.Y), Math.Max(MaxPoint.Z, point.Z));
        }
        internal static Extents3d? Of(IEnumerable<Point3d> points)
        {
            Extents3d? e = null;
            foreach (var p in points)
            {
                if (e == null) e = new Extents3d(p, p);
                else { var x = e.Value; x.AddPoint(p); e = x; }
            }
            return e;
        }
        public override string ToString() => "(" + MinPoint + "," + MaxPoint + ")";
    }
}
