/*
 * Checks that ServicioDatosSP saves its module database into the drawing and that a second service
 * instance on the same module reads it back. The data sits under the named objects dictionary,
 * first in a program dictionary and then in a module dictionary. The test opens that chain
 * directly to confirm the entry exists.
 */
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using GALDANEXCommon;
using MileLio.SPE.DTO;
using MileLio.SPE.ElementosFisicos;
using MileLio.Topografia.Geometrias;
using RalmeRio;
using System.Collections.Generic;
using Xunit;
using AcadApp = Autodesk.AutoCAD.ApplicationServices.Core.Application;

namespace Tests.RalmeRio
{
    [Collection("AutoCAD")]
    public class ServicioDatosTests
    {
        [Fact]
        public void LaBaseDelModuloQuedaEnElDibujoYOtroServicioLaLee()
        {
            CommandLine.NewDrawing();
            LiteDB.ObjectId id;
            // The first service is disposed before the drawing is read, so the second one has only
            // what GuardarDB put into the drawing.
            using (var sd = new ServicioDatosSP(Variables.ModuloSistemasPresurizados))
            {
                // Enough records for the database to take more than one chunk of the drawing.
                for (int i = 0; i < 500; i++) sd.RepositorioPolilinea.Crear(new Polilinea { Handle = "1" + i, Geometria = "LINESTRING (0 0, 10 0)" });
                // 500 filler polylines plus this one make 501 records, which is the count checked
                // after reloading.
                var polilinea = sd.RepositorioPolilinea.Crear(new Polilinea { Handle = "2A" });
                id = sd.RepositorioTuberia.Crear(new Tuberia { Nombre = "T1", Polilinea = polilinea, PerdidasMenores = new List<FactorPerdidas> { new FactorPerdidas() } }).Id;
                sd.GuardarDB();
            }

            var db = AcadApp.DocumentManager.MdiActiveDocument.Database;
            using (var tr = db.TransactionManager.StartTransaction())
            {
                var nod = (DBDictionary)tr.GetObject(db.NamedObjectsDictionaryId, OpenMode.ForRead);
                var programa = (DBDictionary)tr.GetObject(nod.GetAt(Variables.ProgramaPrincipal), OpenMode.ForRead);
                var modulo = (DBDictionary)tr.GetObject(programa.GetAt(Variables.ModuloSistemasPresurizados), OpenMode.ForRead);
                // After saving, the module dictionary holds an entry keyed "1".
                Assert.True(modulo.Contains("1"));
            }

            using (var sd = new ServicioDatosSP(Variables.ModuloSistemasPresurizados))
            {
                // A fresh instance finds the pipe by id, and its name, linked polyline handle and
                // single loss factor all survive the round trip.
                var tuberia = sd.RepositorioTuberia.EncontrarPorId(id);
                Assert.Equal("T1", tuberia.Nombre);
                Assert.Equal("2A", tuberia.Polilinea.Handle);
                Assert.Single(tuberia.PerdidasMenores);
                Assert.Equal(501, sd.RepositorioPolilinea.Todos().Count);
            }
        }
    }
}
