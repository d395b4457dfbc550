// Stand-in for Dreambuild.AutoCAD (an outside library built on AutoCAD, not served): opening drawing objects in a transaction of their own.
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;

namespace Dreambuild.AutoCAD
{
    public static class QuickSelection
    {
        /// <summary>The object, or null when it is not a T.</summary>
        public static T QOpenForRead<T>(this ObjectId id) where T : DBObject
        {
            using (var transaction = id.Database.TransactionManager.StartOpenCloseTransaction())
            {
                return transaction.GetObject(id, OpenMode.ForRead) as T;
            }
        }

        public static DBObject QOpenForRead(this ObjectId id)
        {
            return id.QOpenForRead<DBObject>();
        }

        public static T[] QOpenForRead<T>(this IEnumerable<ObjectId> ids) where T : DBObject
        {
            return ids.Select(id => id.QOpenForRead<T>()).ToArray();
        }

        public static void QOpenForWrite<T>(this ObjectId id, Action<T> action) where T : DBObject
        {
            using (var transaction = id.Database.TransactionManager.StartTransaction())
            {
                action(transaction.GetObject(id, OpenMode.ForWrite) as T);
                transaction.Commit();
            }
        }

        /// <summary>Runs the action on each object that is a T, opened for write, in one transaction; the others are skipped.</summary>
        public static void QForEach<T>(this IEnumerable<ObjectId> ids, Action<T> action) where T : DBObject
        {
            using (var transaction = HostApplicationServices.WorkingDatabase.TransactionManager.StartTransaction())
            {
                foreach (var obj in ids.Select(id => transaction.GetObject(id, OpenMode.ForWrite)).OfType<T>()) action(obj);
                transaction.Commit();
            }
        }
    }
}
