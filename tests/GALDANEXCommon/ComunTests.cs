/*
 * Tests the GALDANEXCommon drawing helpers in a fresh drawing. Each helper records the handle of
 * what it draws as a decimal string, and Abrir reopens the object from that string so it can be
 * checked. The "AutoCAD" collection keeps these tests from running in parallel with the other
 * tests in that collection.
 */
using System;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using GALDANEXCommon;
using global::MileLio.AutoCAD;
using global::MileLio.Topografia.Geometrias;
using Xunit;
using AcadApp = Autodesk.AutoCAD.ApplicationServices.Core.Application;

namespace Tests.Comun
{
    [Collection("AutoCAD")]
    public class ComunTests
    {
        private static T Abrir<T>(string Handle) where T : DBObject
        {
            var db = AcadApp.DocumentManager.MdiActiveDocument.Database;
            // Handles are parsed as decimal, the same form the text style test compares
            // estilo.Handle against.
            db.TryGetObjectId(new Handle(long.Parse(Handle)), out ObjectId id);
            // Opening with openErased set to true lets the test read an object after it has been
            // erased.
            using (var tr = db.TransactionManager.StartTransaction()) return (T)tr.GetObject(id, OpenMode.ForRead, true);
        }

        [Fact]
        public void LoDibujadoSeHallaPorSuHandleParaCambiarloYBorrarlo()
        {
            CommandLine.NewDrawing();
            var polilinea = Dibujar.DibujarPolilinea(new Polilinea { Vertices = new[] { Tuple.Create(0.0, 0.0, 0.0), Tuple.Create(10.0, 0.0, 1.0) } }, null, "EJE");
            Assert.Equal("EJE", Abrir<Polyline3d>(polilinea.Handle).Layer);

            polilinea.Vertices = new[] { Tuple.Create(0.0, 0.0, 0.0), Tuple.Create(5.0, 5.0, 0.0), Tuple.Create(10.0, 0.0, 0.0) };
            Dibujar.ActualizarDibujoPolilinea(polilinea, null);
            // Through (0,0), (5,5) and (10,0), the length at parameter 2 is two sides of √50 each,
            // about 14.142.
            Assert.Equal(Math.Sqrt(50) * 2, Abrir<Polyline3d>(polilinea.Handle).GetDistanceAtParameter(2), 6);

            Dibujar.EliminarDibujoPolilinea(polilinea);
            Assert.True(Abrir<Polyline3d>(polilinea.Handle).IsErased);
            // An empty handle must pass without throwing.
            Dibujar.EliminarDibujoPolilinea(new Polilinea { Handle = "" });
        }

        [Fact]
        public void ElEstiloDeTextoTomaLaFuenteYSeReutilizaPorNombre()
        {
            CommandLine.NewDrawing();
            var estilo = new EstiloTexto { Nombre = "Etiquetas", Fuente = "Arial, 12pt" };
            var id = Dibujar.CrearOActualizarEstiloTexto(estilo);
            var texto = Dibujar.DibujarTextos(new System.Collections.Generic.List<Texto> { new Texto { Contenido = "BN1", Posicion = Tuple.Create(1.0, 2.0, 0.0), Anclaje = 3 } }, null, estilo, "PUNTOS", global::LiteDB.ObjectId.NewObjectId())[0];
            var mtext = Abrir<MText>(texto.Handle);
            Assert.Equal(id, mtext.TextStyleId);
            // The 12pt in Fuente becomes a text height of 12.
            Assert.Equal(12, mtext.TextHeight);
            Assert.Equal(AttachmentPoint.TopRight, mtext.Attachment);
            Assert.Equal(id.Handle.Value.ToString(), estilo.Handle);
        }
    }
}
