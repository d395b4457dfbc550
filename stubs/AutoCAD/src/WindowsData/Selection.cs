// Part of the stand-in for the AutoCAD .NET API (AutoCAD can't be had here): the current selection as the ribbon's contextual-tab rules receive it.
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;

namespace Autodesk.AutoCAD.Windows.Data
{
    public interface IDataItem
    {
        DataItemTransaction StartTransaction(OpenMode openMode);
    }

    /// <summary>Opens the item's object in a transaction of its drawing; Commit ends it.</summary>
    public class DataItemTransaction
    {
        private readonly Transaction Transaction;

        internal DataItemTransaction(ObjectId id, OpenMode openMode)
        {
            Transaction = id.Database.TransactionManager.StartTransaction();
            Item = Transaction.GetObject(id, openMode);
        }

        public DBObject Item { get; }

        public void Commit()
        {
            Transaction.Commit();
            Transaction.Dispose();
        }
    }

    internal class DataItem : IDataItem
    {
        internal readonly ObjectId ObjectId;

        internal DataItem(ObjectId objectId) { ObjectId = objectId; }

        public DataItemTransaction StartTransaction(OpenMode openMode) { return new DataItemTransaction(ObjectId, openMode); }
    }

    public class Selection
    {
        private readonly List<DataItem> Items;

        /// <summary>The selected objects, as the host hands them to the rule.</summary>
        public Selection(IEnumerable<ObjectId> ids) { Items = ids.Select(id => new DataItem(id)).ToList(); }

        public int Count { get { return Items.Count; } }

        public object this[int index] { get { return Items[index]; } }

        /// <summary>True when every selected object is of one of the named classes (BlockReference, Line...).</summary>
        public bool ContainsOnly(string[] types)
        {
            return Items.All(item => types.Contains(ClassName(item.ObjectId)));
        }

        private static string ClassName(ObjectId id)
        {
            using (var transaction = id.Database.TransactionManager.StartTransaction())
            {
                string name = transaction.GetObject(id, OpenMode.ForRead).GetType().Name;
                transaction.Commit();
                return name;
            }
        }
    }
}
