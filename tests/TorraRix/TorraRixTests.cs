using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using GALDANEXCommon;
using global::MileLio.Topografia.Geometrias;
using global::TorraRix;
using global::TorraRix.Geometrias;
using Xunit;
using AcadApp = Autodesk.AutoCAD.ApplicationServices.Core.Application;
using IdDB = LiteDB.ObjectId;

namespace Tests.FuncionesTopograficas
{
    /// <summary>
    /// The topography module's own database maps forms that hold WPF colours, which Mono cannot
    /// load; so the function classes are made without their constructors (which only open that
    /// database), and records go to a database of the same repositories with the plain mapping.
    /// </summary>
    [Collection("AutoCAD")]
    public class TorraRixTests
    {
        private static T Sin<T>() => (T)FormatterServices.GetUninitializedObject(typeof(T));

        /// <summary>Nine points on the plane z = x / 10 + 5, Paso units apart.</summary>
        private static List<Punto> Malla(double Paso = 10) => (from i in new[] { 0, 1, 2 } from j in new[] { 0, 1, 2 } select new Punto { Posicion = Tuple.Create(i * Paso, j * Paso, i * Paso / 10 + 5) }).ToList();

        private static List<T> EnModelo<T>() where T : Entity
        {
            var db = AcadApp.DocumentManager.MdiActiveDocument.Database;
            using (var tr = db.TransactionManager.StartTransaction())
                return ((BlockTableRecord)tr.GetObject(db.CurrentSpaceId, OpenMode.ForRead)).Cast<ObjectId>().Select(i => tr.GetObject(i, OpenMode.ForRead)).OfType<T>().ToList();
        }

        [Fact]
        public void LaTriangulacionSeDibujaSeGuardaYSeRecuperaPorSusHandles()
        {
            CommandLine.NewDrawing();
            var id = IdDB.NewObjectId();
            var (triangulos, contorno) = Sin<FuncionesTriangulacion>().CrearTriangulos(Malla(), 0.001, 100, 1, id);
            Assert.Equal(8, triangulos.Count);
            Assert.Equal(400, new global::NetTopologySuite.IO.WKTReader().Read(contorno.Geometria).Area, 6);

            triangulos = Dibujar.DibujarTriangulos(triangulos, null, "TIN", id);
            using (var sd = new global::RalmeRio.ServicioDatosT("PruebaTopografia"))
            {
                triangulos.ForEach(x => sd.RepositorioTriangulo.Crear(x));
                var caras = EnModelo<Face>();
                Assert.Equal(8, caras.Count(c => c.Layer == "TIN"));
                var leidos = sd.RepositorioTriangulo.ObtenerLista(caras.Select(c => c.ObjectId.Handle.Value.ToString()).ToList(), id);
                Assert.Equal(triangulos.Select(t => t.Id).OrderBy(i => i), leidos.Select(t => t.Id).OrderBy(i => i));
            }
        }

        [Fact]
        public void LosTriangulosDeLadoMayorQueElMaximoQuedanFuera()
        {
            var (triangulos, contorno) = Sin<FuncionesTriangulacion>().CrearTriangulos(Malla(), 0.001, 12, 1, IdDB.NewObjectId());
            Assert.Empty(triangulos);
            Assert.Null(contorno);
        }

        [Fact]
        public void LasCurvasDeNivelDeUnPlanoSiguenSuPendiente()
        {
            var (triangulos, _) = Sin<FuncionesTriangulacion>().CrearTriangulos(Malla(100), 0.001, 1000, 1, IdDB.NewObjectId());
            var (gruesas, delgadas) = Sin<FuncionesCurvasNivel>().CrearCurvas(triangulos, 10, 3, 0, 0.01, IdDB.NewObjectId());
            Assert.Equal(new[] { 15.0, 25.0 }, gruesas.Select(c => c.Vertices[0].Item3).OrderBy(z => z));
            Assert.Equal(new[] { 8.0, 11, 14, 17, 20, 23 }, delgadas.Select(c => c.Vertices[0].Item3).OrderBy(z => z));
            Assert.All(gruesas.Concat(delgadas).SelectMany(c => c.Vertices), v => Assert.Equal(v.Item1 / 10 + 5, v.Item3, 6));
        }

        [Fact]
        public void ElSuavizadoCortaEsquinasYConservaLosExtremos()
        {
            var f = Sin<FuncionesCurvasNivel>();
            var puntos = new[] { new global::NetTopologySuite.Geometries.Coordinate(0, 0), new global::NetTopologySuite.Geometries.Coordinate(4, 4), new global::NetTopologySuite.Geometries.Coordinate(8, 0) };
            var curva = f.CrearCurvatura(puntos, 1, 7);
            Assert.Equal(6, curva.NumPoints);
            Assert.Equal(new[] { 0.0, 1, 3, 5, 7, 8 }, curva.Coordinates.Select(c => c.X));
            Assert.All(curva.Coordinates, c => Assert.Equal(7, c.Z));
            Assert.Equal(3, f.CrearCurvatura(puntos, 0, 7).NumPoints);
        }

        [Fact]
        public void ElKmlSeLeeComoGeometriasDelMapa()
        {
            string archivo = Path.Combine(Path.GetTempPath(), "superficie.kml");
            File.WriteAllText(archivo, "<kml xmlns=\"http://www.opengis.net/kml/2.2\"><Document><Folder>" +
                "<Placemark><name>BN1</name><description>Banco</description><Point><coordinates>-102,20,1500</coordinates></Point></Placemark>" +
                "<Placemark><LineString><coordinates>-102,20 -101,21</coordinates></LineString></Placemark>" +
                "<Placemark><Polygon><outerBoundaryIs><LinearRing><coordinates>-102,20 -101,20 -101,21 -102,20</coordinates></LinearRing></outerBoundaryIs></Polygon></Placemark>" +
                "</Folder></Document></kml>");
            var features = FuncionesKML.LeerGeometriasKML(archivo, true, Proyeccion.WGS_1984(), Proyeccion.WebMercator());
            Assert.Equal(3, features.Count);
            var punto = (global::Mapsui.Geometries.Point)features[0].Geometry;
            Assert.Equal(-11354588.06, punto.X, 1);
            Assert.Equal(2273030.93, punto.Y, 1);
            Assert.Equal(new[] { "BN1", "Banco" }, ((global::NetTopologySuite.Geometries.Point)features[0]["Punto"]).UserData);
            Assert.Equal(4, ((global::Mapsui.Geometries.Polygon)features[2].Geometry).ExteriorRing.NumPoints);

            // The map point becomes a stored point on the Albers grid, its height kept and its labels placed around it.
            var punto2 = Crear.CrearPunto(features[0], true, IdDB.NewObjectId());
            Assert.Equal(2500000, punto2.Posicion.Item1, 3);
            Assert.Equal(1500, punto2.Posicion.Item3);
            Assert.Equal(new[] { "BN1", "Banco" }, punto2.Etiquetas.Select(t => t.Contenido));
            Assert.Equal(punto2.Posicion.Item1 - 1, punto2.Etiquetas[0].Posicion.Item1, 6);
        }

        [Fact]
        public void ElShapefileSeLeeEnElSistemaDeSuArchivoPrj()
        {
            string archivo = Path.Combine(Path.GetTempPath(), "lineas.shp");
            var linea = new global::NetTopologySuite.Geometries.LineString(new[] { new global::NetTopologySuite.Geometries.Coordinate(-102, 20), new global::NetTopologySuite.Geometries.Coordinate(-101, 21) });
            global::NetTopologySuite.IO.Esri.Shapefile.WriteAllFeatures(new[] { new global::NetTopologySuite.Features.Feature(linea, new global::NetTopologySuite.Features.AttributesTable { { "Id", 1 } }) }, archivo, Proyeccion.WGS_1984().WKT);
            var sistema = Proyeccion.ObtenerProjeccionSHP(archivo);
            Assert.Equal("WGS 84", sistema.Name);
            var feature = Assert.Single(FuncionesSHP.LeerGeometriasSHP(archivo, true, sistema, Proyeccion.WebMercator()));
            Assert.Equal(-11354588.06, ((global::Mapsui.Geometries.LineString)feature.Geometry).Vertices[0].X, 1);
            Assert.Null(Proyeccion.ObtenerProjeccionSHP(Path.Combine(Path.GetTempPath(), "sin_prj.shp")));
        }

        [Fact]
        public void LosPuntosUtmDeTextoSeProyectanYLasLineasIlegiblesSeSaltan()
        {
            var features = FuncionesTXT.LeerPuntosUTM(new List<string> { "500000 2200000 15", "sin coordenadas", "" }, 0, 14, true, true);
            var punto = (global::Mapsui.Geometries.Point)Assert.Single(features).Geometry;
            Assert.Equal(-99 * 20037508.342789244 / 180, punto.X, 1);
        }

        [Fact]
        public void LosCadenamientosVanCadaIntervaloYEnLosVertices()
        {
            var eje = new Polyline();
            eje.AddVertexAt(0, new Point2d(0, 0), 0, 0, 0);
            eje.AddVertexAt(1, new Point2d(105, 0), 0, 0, 0);
            var cadenamientos = Sin<FuncionesEje>().CrearCadenamientos(eje, 1000, false, 20, 5, 5, IdDB.NewObjectId());
            Assert.Equal(new[] { "1+000.00", "1+020.00", "1+040.00", "1+060.00", "1+080.00", "1+100.00", "1+105.00" }, cadenamientos.Select(c => c.Etiqueta.Contenido));
            Assert.Equal(Tuple.Create(20.0, -5.0, 0.0), cadenamientos[1].Linea.PuntoInicial);
            Assert.Equal(Tuple.Create(20.0, 5.0, 0.0), cadenamientos[1].Linea.PuntoFinal);
            Assert.Null(Sin<FuncionesEje>().CrearCadenamientos(eje, 0, false, 0, 5, 5, IdDB.NewObjectId()));
        }

        [Fact]
        public void ElPerfilTomaLaElevacionDeLosTriangulosBajoElEje()
        {
            CommandLine.NewDrawing();
            var (triangulos, _) = Sin<FuncionesTriangulacion>().CrearTriangulos(Malla(), 0.001, 100, 1, IdDB.NewObjectId());
            Point3d P(Tuple<double, double, double> t) => new Point3d(t.Item1, t.Item2, t.Item3);
            var caras = triangulos.Select(t => new Face(P(t.Vertice1), P(t.Vertice2), P(t.Vertice3), true, true, true, true)).ToList();
            var eje = new Polyline();
            eje.AddVertexAt(0, new Point2d(1, 5), 0, 0, 0);
            eje.AddVertexAt(1, new Point2d(19, 5), 0, 0, 0);
            var perfil = Sin<FuncionesPerfiles>().InterseccionesPerfil(caras, eje);
            Assert.Equal(0, perfil.First().Item1);
            Assert.Equal(18, perfil.Last().Item1);
            Assert.All(perfil, p => Assert.Equal((p.Item1 + 1) / 10 + 5, p.Item2, 3));
        }

        [Fact]
        public void LaSeccionRotulaSuCadenamiento()
        {
            CommandLine.NewDrawing();
            var perfil = new List<Tuple<double, double>> { Tuple.Create(0.0, 100.0), Tuple.Create(20.0, 110.0) };
            Sin<FuncionesSeccionamientos>().CrearPerfilSeccion(Point3d.Origin, 110, 100, 10, 10, new double[] { 1, 1, 1, 1 }, new double[] { 1, 1 }, null, perfil, new global::MileLio.Topografia.Extra.Cadenamiento { Distancia = 1234.5 });
            Assert.Equal(new[] { "1+234.50", "EJE" }, EnModelo<MText>().Select(t => t.Contents).OrderBy(t => t));
        }

        [Fact]
        public void LasDeflexionesSeEscribenEnGradosMinutosYSegundos()
        {
            Assert.Equal("10°, 30', 0\"", CuadroExtensiones.ConvertToDMSfromDecDeg(10.5));
            Assert.Equal("-10°, 30', 0\"", CuadroExtensiones.ConvertToDMSfromDecDeg(-10.5));
        }

        [Fact]
        public void LasCurvasDeNivelDeIntervaloFraccionarioConservanSuElevacion()
        {
            var (triangulos, _) = Sin<FuncionesTriangulacion>().CrearTriangulos(Malla(100), 0.001, 1000, 1, IdDB.NewObjectId());
            var (_, delgadas) = Sin<FuncionesCurvasNivel>().CrearCurvas(triangulos, 10, 3.5, 0, 0.01, IdDB.NewObjectId());
            Assert.Equal(new[] { 8.5, 12, 15.5, 19, 22.5 }, delgadas.Select(c => c.Vertices[0].Item3).OrderBy(z => z));
            Assert.All(delgadas.SelectMany(c => c.Vertices), v => Assert.Equal(v.Item1 / 10 + 5, v.Item3, 6));
        }

        [Fact]
        public void ElCambioDeDiagonalActualizaLaCaraEnSuCapa()
        {
            CommandLine.NewDrawing();
            var id = IdDB.NewObjectId();
            var (triangulos, _) = Sin<FuncionesTriangulacion>().CrearTriangulos(Malla(), 0.001, 100, 1, id);
            var triangulo = Dibujar.DibujarTriangulo(triangulos[0], null, "TIN", id);
            var handle = triangulo.Handle;
            triangulo.Vertice3 = Tuple.Create(30.0, 30.0, 8.0);
            // The diagonal swap updates each face with its layer but no layer name (DibujosTriangulacion.ActualizarTrianguloTopografico).
            Dibujar.ActualizarDibujoTriangulo(triangulo, null);
            Assert.Equal(handle, triangulo.Handle);
            var cara = EnModelo<Face>().Single(c => c.ObjectId.Handle.Value.ToString() == handle);
            Assert.Equal("TIN", cara.Layer);
            Assert.Equal(new Point3d(30, 30, 8), cara.GetVertexAt(2));
        }
    }
}
