// Part of the stand-in for the AutoCAD .NET API (AutoCAD can't be had here): typed values, result buffers, xrecords and dictionaries.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.Runtime;

namespace Autodesk.AutoCAD.DatabaseServices
{
    /// <summary>
    /// Only a few DXF group codes are defined, with their standard numbers. Values are held in
    /// TypedValue, lists of them in ResultBuffer, and Xrecord stores one such list. DBDictionary
    /// keeps key–id entries sorted and erases any object it replaces.
    /// </summary>
    public enum DxfCode
    {
        Start = 0,
        Text = 1,
        LayerName = 8,
        ExtendedDataAsciiString = 1000,
        ExtendedDataRegAppName = 1001,
        ExtendedDataHandle = 1005,
    }

    public struct TypedValue : IEquatable<TypedValue>
    {
        public TypedValue(int typeCode, object value) { TypeCode = (short)typeCode; Value = value; }
        public short TypeCode { get; }
        public object Value { get; }
        public bool Equals(TypedValue other) => TypeCode == other.TypeCode && Equals(Value, other.Value);
        public override bool Equals(object obj) => obj is TypedValue t && Equals(t);
        public override int GetHashCode() => TypeCode ^ (Value?.GetHashCode() ?? 0);
        public override string ToString() => "(" + TypeCode + "," + Value + ")";
    }

    public sealed class ResultBuffer : IEnumerable<TypedValue>, IDisposable
    {
        private readonly List<TypedValue> values;
        public ResultBuffer(params TypedValue[] values) { this.values = values.ToList(); }
        public TypedValue[] AsArray() => values.ToArray();
        public IEnumerator<TypedValue> GetEnumerator() => values.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => values.GetEnumerator();
        public void Dispose() { }
        public override string ToString() => "(" + string.Join(",", values) + ")";
    }

    public class Xrecord : DBObject
    {
        private TypedValue[] data = new TypedValue[0];
        public ResultBuffer Data
        {
            get => data.Length == 0 ? null : new ResultBuffer(data);
            set => data = value?.AsArray() ?? new TypedValue[0];
        }
    }

    public struct DBDictionaryEntry
    {
        public string m_key;
        public ObjectId m_value;
        public DBDictionaryEntry(string key, ObjectId value) { m_key = key; m_value = value; }
    }

    /// <summary>Named entries owning other objects, kept sorted by key (keys compare without case).</summary>
    public class DBDictionary : DBObject, IEnumerable<DBDictionaryEntry>
    {
        private List<DBDictionaryEntry> entries = new List<DBDictionaryEntry>();

        // An erased object leaves its dictionary, as in AutoCAD.
        private int Find(string key) => entries.FindIndex(e => !e.m_value.IsErased && string.Equals(e.m_key, key, StringComparison.OrdinalIgnoreCase));

        public bool Contains(string entryName) => Find(entryName) >= 0;
        public bool Contains(ObjectId id) => entries.Any(e => e.m_value == id);

        public ObjectId GetAt(string entryName)
        {
            var i = Find(entryName);
            if (i < 0) throw new Runtime.Exception(ErrorStatus.KeyNotFound);
            return entries[i].m_value;
        }

        public string NameAt(ObjectId id) => entries.FirstOrDefault(e => e.m_value == id).m_key;

        /// <summary>Adds the object under the key (replacing the entry there, whose object is erased) and returns its id.</summary>
        public ObjectId SetAt(string searchKey, DBObject newValue)
        {
            if (database == null) throw new Runtime.Exception(ErrorStatus.NotInDatabase);
            var newId = newValue.ObjectId.IsNull ? database.AddObject(newValue, id) : newValue.ObjectId;
            newValue.OwnerId = id;
            var i = Find(searchKey);
            if (i >= 0)
            {
                var old = entries[i].m_value;
                if (old != newId && old.Target != null && !old.Target.IsErased) old.Target.EraseCore(true);
                entries[i] = new DBDictionaryEntry(searchKey, newId);
            }
            else
            {
                entries.Add(new DBDictionaryEntry(searchKey, newId));
                entries.Sort((a, b) => string.Compare(a.m_key, b.m_key, StringComparison.OrdinalIgnoreCase));
            }
            return newId;
        }

        public IEnumerator<DBDictionaryEntry> GetEnumerator() => entries.Where(e => !e.m_value.IsErased).ToList().GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>A named set of entities (kept in the group dictionary).</summary>
    public class Group : DBObject
    {
        private readonly List<ObjectId> entities = new List<ObjectId>();

        /// <summary>
        /// selectable is ignored and not stored here, unlike AutoCAD's Group, which keeps it as its
        /// Selectable flag.
        /// </summary>
        public Group(string description, bool selectable) { Description = description; }

        public string Description { get; set; }

        public void Append(ObjectId id) { if (!entities.Contains(id)) entities.Add(id); }
    }
}
