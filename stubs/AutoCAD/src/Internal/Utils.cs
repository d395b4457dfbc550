// Part of the stand-in for the AutoCAD .NET API (AutoCAD can't be had here): the last entity of the current drawing's model space.
using Autodesk.AutoCAD.DatabaseServices;

namespace Autodesk.AutoCAD.Internal
{
    public static class Utils
    {
        public static ObjectId EntLast()
        {
            var database = ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Database;
            var last = ObjectId.Null;
            using (var transaction = database.TransactionManager.StartTransaction())
            {
                var blockTable = (BlockTable)transaction.GetObject(database.BlockTableId, OpenMode.ForRead);
                var modelSpace = (BlockTableRecord)transaction.GetObject(blockTable[BlockTableRecord.ModelSpace], OpenMode.ForRead);
                foreach (ObjectId id in modelSpace) if (!id.IsErased) last = id;
                transaction.Commit();
            }
            return last;
        }
    }
}
