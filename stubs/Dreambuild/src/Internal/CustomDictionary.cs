// Stand-in for Dreambuild.AutoCAD (an outside library built on AutoCAD, not served): text values kept in the drawing's named objects dictionary as xrecords.
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;

namespace Dreambuild.AutoCAD.Internal
{
    /// <summary>
    /// Named objects dictionary → DictionaryRoot → one dictionary per name → one xrecord per key holding the text.
    /// </summary>
    public static class CustomDictionary
    {
        /// <summary>The entry of the named objects dictionary under which the dictionaries are kept (004's Almacenamiento erases them there).</summary>
        private const string DictionaryRoot = "GALDANEX";

        /// <summary>The text under the key, or "" when there is none.</summary>
        public static string GetValue(string dictionary, string key)
        {
            var entries = Entries(dictionary);
            if (entries == null || !entries.Contains(key)) return "";
            var data = entries.GetAt(key).QOpenForRead<Xrecord>().Data;
            return data == null ? "" : (string)data.AsArray()[0].Value;
        }

        public static void SetValue(string dictionary, string key, string value)
        {
            var db = HostApplicationServices.WorkingDatabase;
            using (var transaction = db.TransactionManager.StartTransaction())
            {
                var root = Child(transaction, (DBDictionary)transaction.GetObject(db.NamedObjectsDictionaryId, OpenMode.ForWrite), DictionaryRoot);
                var entries = Child(transaction, root, dictionary);
                var record = new Xrecord { Data = new ResultBuffer(new TypedValue((int)DxfCode.Text, value)) };
                entries.SetAt(key, record);
                transaction.AddNewlyCreatedDBObject(record, true);
                transaction.Commit();
            }
        }

        public static IEnumerable<string> GetEntryNames(string dictionary)
        {
            var entries = Entries(dictionary);
            return entries == null ? new List<string>() : entries.Cast<DBDictionaryEntry>().Select(e => e.m_key).ToList();
        }

        private static DBDictionary Entries(string dictionary)
        {
            var nod = HostApplicationServices.WorkingDatabase.NamedObjectsDictionaryId.QOpenForRead<DBDictionary>();
            if (!nod.Contains(DictionaryRoot)) return null;
            var root = nod.GetAt(DictionaryRoot).QOpenForRead<DBDictionary>();
            return root.Contains(dictionary) ? root.GetAt(dictionary).QOpenForRead<DBDictionary>() : null;
        }

        private static DBDictionary Child(Transaction transaction, DBDictionary parent, string name)
        {
            if (parent.Contains(name)) return (DBDictionary)transaction.GetObject(parent.GetAt(name), OpenMode.ForWrite);
            var child = new DBDictionary();
            parent.SetAt(name, child);
            transaction.AddNewlyCreatedDBObject(child, true);
            return child;
        }
    }
}
