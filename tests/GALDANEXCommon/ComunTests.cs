using System;
using System.IO;
using System.Linq;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using GALDANEXCommon;
using global::MileLio.AutoCAD;
using global::MileLio.Topografia.Geometrias;
using NetTopologySuite.Geometries;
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
            db.TryGetObjectId(new Handle(long.Parse(Handle)), out ObjectId id);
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
            Assert.Equal(Math.Sqrt(50) * 2, Abrir<Polyline3d>(polilinea.Handle).GetDistanceAtParameter(2), 6);

            Dibujar.EliminarDibujoPolilinea(polilinea);
            Assert.True(Abrir<Polyline3d>(polilinea.Handle).IsErased);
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
            Assert.Equal(12, mtext.TextHeight);
            Assert.Equal(AttachmentPoint.TopRight, mtext.Attachment);
            Assert.Equal(id.Handle.Value.ToString(), estilo.Handle);
        }

        [Fact]
        public void LaProyeccionVaYVuelveEntreLaMallaAlbersYElMapa()
        {
            var punto = new Point(2500000, 1000000);
            var mapa = Proyeccion.ProyeccionA(punto, Proyeccion.ProyeccionAlbers(), Proyeccion.WebMercator());
            var vuelta = Proyeccion.ProyeccionA(new Point(mapa.Item1, mapa.Item2), Proyeccion.WebMercator(), Proyeccion.ProyeccionAlbers());
            Assert.Equal(-102 * 20037508.342789244 / 180, mapa.Item1, 3);
            Assert.Equal(2500000, vuelta.Item1, 3);
            Assert.Equal(1000000, vuelta.Item2, 3);
            var linea = new LineString(new[] { new CoordinateZ(1, 2, 3), new CoordinateZ(4, 5, 6) });
            Assert.Equal(Tuple.Create(4.0, 5.0, 6.0), Proyeccion.ProyeccionLineString(linea, false, Proyeccion.ProyeccionAlbers(), Proyeccion.WebMercator())[1]);
        }

        [Fact]
        public void LosCodigosDelMotorHidraulicoSeExplicanEnLaLineaDeComandos()
        {
            var salida = new StringWriter();
            var anterior = CommandLine.Out;
            CommandLine.Out = salida;
            try { MSG.MsgError("Error [200]", VariablesSP.MsgError(200, true)); }
            finally { CommandLine.Out = anterior; }
            Assert.Contains("[200] Se detectaron uno o más errores en los datos de entrada.", salida.ToString());
            Assert.Equal("Código sin descripción.", VariablesSP.MsgWarning(99, false));
        }
    }
}
