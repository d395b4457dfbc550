// Part of the stand-in for the AutoCAD .NET API (AutoCAD can't be had here): transactions that open objects and put the drawing back as it was when aborted.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Autodesk.AutoCAD.Runtime;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public class TransactionManager
    {
        private readonly List<Transaction> stack = new List<Transaction>();

        internal TransactionManager(Database database) { Database = database; }

        internal Database Database { get; }

        public Transaction TopTransaction { get { lock (stack) return stack.Count == 0 ? null : stack[stack.Count - 1]; } }

        public Transaction StartTransaction()
        {
            lock (stack)
            {
                var tr = new Transaction(this, TopTransaction);
                stack.Add(tr);
                return tr;
            }
        }

        /// <summary>A transaction of its own, outside the nesting of StartTransaction.</summary>
        public OpenCloseTransaction StartOpenCloseTransaction() => new OpenCloseTransaction(this);

        internal void Ended(Transaction tr) { lock (stack) stack.Remove(tr); }


        /// <summary>Screen updates: there is no screen, so nothing is queued.</summary>
        public void QueueForGraphicsFlush() { }
    }

    public class Transaction : IDisposable
    {
        private sealed class ByReference : IEqualityComparer<DBObject>
        {
            public bool Equals(DBObject x, DBObject y) => ReferenceEquals(x, y);
            public int GetHashCode(DBObject obj) => RuntimeHelpers.GetHashCode(obj);
        }

        private readonly TransactionManager manager;
        private readonly Transaction parent;
        // State of each object as it was before this transaction first touched it, in opening order.
        private readonly Dictionary<DBObject, DBObject> saved = new Dictionary<DBObject, DBObject>(new ByReference());
        private readonly List<DBObject> order = new List<DBObject>();
        private readonly HashSet<DBObject> created = new HashSet<DBObject>(new ByReference());
        private readonly HashSet<DBObject> written = new HashSet<DBObject>(new ByReference());
        private bool ended;

        internal Transaction(TransactionManager manager, Transaction parent) { this.manager = manager; this.parent = parent; }

        public bool IsDisposed { get; private set; }

        public DBObject GetObject(ObjectId objectId, OpenMode openMode) => GetObject(objectId, openMode, false, false);
        public DBObject GetObject(ObjectId objectId, OpenMode openMode, bool openErased) => GetObject(objectId, openMode, openErased, false);

        /// <summary>
        /// forceOpenOnLockedLayer is ignored and no layer is looked at, so an entity on a locked
        /// layer opens for write in this stub, while AutoCAD throws unless that flag is true.
        /// </summary>
        public DBObject GetObject(ObjectId objectId, OpenMode openMode, bool openErased, bool forceOpenOnLockedLayer)
        {
            if (ended) throw new Runtime.Exception(ErrorStatus.NoActiveTransactions);
            if (objectId.IsNull) throw new Runtime.Exception(ErrorStatus.NullObjectId);
            var obj = objectId.Target ?? throw new Runtime.Exception(ErrorStatus.WasErased);
            if (obj.IsErased && !openErased) throw new Runtime.Exception(ErrorStatus.WasErased);
            Touch(obj);
            obj.OpenedBy(openMode);
            if (openMode == OpenMode.ForWrite) written.Add(obj);
            return obj;
        }

        private void Touch(DBObject obj)
        {
            if (saved.ContainsKey(obj) || created.Contains(obj)) return;
            saved[obj] = obj.CaptureState();
            order.Add(obj);
        }

        internal void Created(DBObject obj) { created.Add(obj); }

        public void AddNewlyCreatedDBObject(DBObject DBObject, bool add)
        {
            if (add) created.Add(DBObject);
            else created.Remove(DBObject);
        }

        public virtual void Commit()
        {
            if (ended) throw new Runtime.Exception(ErrorStatus.NoActiveTransactions);
            ended = true;
            manager.Ended(this);
            if (parent != null && !parent.ended)
            {
                // Nested: the enclosing transaction keeps the oldest state and closes the objects.
                foreach (var o in order) if (!parent.saved.ContainsKey(o) && !parent.created.Contains(o)) { parent.saved[o] = saved[o]; parent.order.Add(o); }
                foreach (var o in created) parent.created.Add(o);
                foreach (var o in written) parent.written.Add(o);
                return;
            }
            var modified = written.Where(o => !created.Contains(o)).ToList();
            foreach (var o in order.Concat(created)) o.Closed();
            foreach (var o in modified) o.RaiseModified();
        }

        public virtual void Abort()
        {
            if (ended) return;
            ended = true;
            manager.Ended(this);
            for (int i = order.Count - 1; i >= 0; i--) order[i].RestoreState(saved[order[i]]);
            foreach (var o in created) o.Database?.RemoveObject(o);
            foreach (var o in order.Concat(created)) o.Closed();
        }

        public void Dispose()
        {
            if (!ended) Abort();
            IsDisposed = true;
        }
    }

    public class OpenCloseTransaction : Transaction
    {
        internal OpenCloseTransaction(TransactionManager manager) : base(manager, null) { }
    }
}
