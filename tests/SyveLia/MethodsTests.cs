/*
 * Checks Methods.ShowMyTab on selections of block references in a database built in memory, so no
 * open drawing is needed. The tab shows only when the selected reference carries XData registered
 * to "GALDANEXTopografia". A reference without that XData, or a selection that mixes both kinds,
 * keeps the tab hidden.
 */
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Windows.Data;
using SyveLia;
using Xunit;

namespace Tests.SyveLia
{
    public class MethodsTests
    {
        [Fact]
        public void LaPestanaSoloSeMuestraConUnBloqueDeTopografiaSeleccionado()
        {
            var db = new Database(true, true);
            ObjectId conDatos, sinDatos;
            using (var tr = db.TransactionManager.StartTransaction())
            {
                // The application name must be in the RegAppTable before XData naming it can be
                // attached to an entity.
                var regApps = (RegAppTable)tr.GetObject(db.RegAppTableId, OpenMode.ForWrite);
                var regApp = new RegAppTableRecord { Name = "GALDANEXTopografia" };
                regApps.Add(regApp);
                tr.AddNewlyCreatedDBObject(regApp, true);
                var bloques = (BlockTable)tr.GetObject(db.BlockTableId, OpenMode.ForWrite);
                var definicion = new BlockTableRecord { Name = "Punto" };
                bloques.Add(definicion);
                tr.AddNewlyCreatedDBObject(definicion, true);
                var modelo = (BlockTableRecord)tr.GetObject(bloques[BlockTableRecord.ModelSpace], OpenMode.ForWrite);
                var conXData = new BlockReference(Point3d.Origin, definicion.ObjectId);
                var sinXData = new BlockReference(new Point3d(10, 0, 0), definicion.ObjectId);
                conDatos = modelo.AppendEntity(conXData);
                tr.AddNewlyCreatedDBObject(conXData, true);
                sinDatos = modelo.AppendEntity(sinXData);
                tr.AddNewlyCreatedDBObject(sinXData, true);
                // The XData goes on only one of the two references, after both are in the
                // database. Code 1001 names the registered application and code 1000 holds a
                // string.
                conXData.XData = new ResultBuffer(new TypedValue(1001, "GALDANEXTopografia"), new TypedValue(1000, "Punto"));
                tr.Commit();
            }

            Assert.True(Methods.ShowMyTab(new Selection(new[] { conDatos })));
            Assert.False(Methods.ShowMyTab(new Selection(new[] { sinDatos })));
            // A single reference without the data in the selection is enough to hide the tab.
            Assert.False(Methods.ShowMyTab(new Selection(new[] { conDatos, sinDatos })));
        }
    }
}
