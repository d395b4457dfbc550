/*
 * Exercises the NortaVia map and data-entry helpers inside a live AutoCAD session, and the shared
 * "AutoCAD" collection keeps these tests from running in parallel with others that use it. One
 * test stands up a local HTTP listener as the elevation service, reached through an environment
 * variable. It checks both the request that is sent and how the answer is written back into the
 * points. The other tests build drawing entities, text lines, names and the base map, then check
 * the Mapsui features and layers that come out.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Dreambuild.AutoCAD;
using GALDANEXCommon;
using MileLio.Topografia.Geometrias;
using NortaVia;
using NortaVia.Comandos;
using NortaVia.Elementos.Superficie.Extra;
using TorraRix;
using Xunit;
using MPoint = Mapsui.Geometries.Point;

namespace Tests.NortaVia
{
    [Collection("AutoCAD")]
    public class NortaViaTests
    {
        [Fact]
        public void LasElevacionesSePidenEnGeograficasYCambianLaZ()
        {
            // The test point is given in Web Mercator. A request that carries latitude 19.4 and
            // longitude -99.1 therefore shows that the points are reprojected to geographic
            // coordinates before being sent.
            var web = Proyeccion.ProyeccionA(new NetTopologySuite.Geometries.Point(-99.1, 19.4), Proyeccion.WGS_1984(), Proyeccion.WebMercator());
            // Interpolating doubles uses the current culture, so replacing commas with dots keeps
            // the WKT readable where the decimal separator is a comma. Z starts at 0 in both the
            // WKT and Posicion, so the later asserts show that the elevation replaced it.
            var puntos = new List<Punto> { new Punto { Geometria = $"POINT Z({web.Item1} {web.Item2} 0)".Replace(',', '.'), Posicion = Tuple.Create(1.0, 2.0, 0.0) } };
            string pedido = null;
            var servidor = new HttpListener();
            servidor.Prefixes.Add("http://127.0.0.1:18231/");
            servidor.Start();
            // The elevation request goes to whatever address this variable holds. The finally
            // block clears it so that later tests do not inherit the local listener.
            Environment.SetEnvironmentVariable("GALDANEX_ELEVACIONES", "http://127.0.0.1:18231/");
            try
            {
                // The call starts before GetContext, which blocks until the request arrives. The
                // task only completes once the listener writes and closes the response.
                var tarea = Acceso.ObtenerElevaciones(puntos, null);
                var contexto = servidor.GetContext();
                pedido = new StreamReader(contexto.Request.InputStream).ReadToEnd();
                var respuesta = Encoding.UTF8.GetBytes("{\"results\":[{\"latitude\":19.4,\"longitude\":-99.1,\"elevation\":2240.5}]}");
                contexto.Response.OutputStream.Write(respuesta, 0, respuesta.Length);
                contexto.Response.Close();
                // A matching answer, one elevation for one point, returns the very same list,
                // updated in place.
                Assert.Same(puntos, tarea.Result);

                // An answer without one elevation per point changes nothing.
                tarea = Acceso.ObtenerElevaciones(puntos.Concat(puntos).ToList(), null);
                // The one-elevation body is reused here for a two-point request, so the counts
                // differ.
                contexto = servidor.GetContext();
                contexto.Response.OutputStream.Write(respuesta, 0, respuesta.Length);
                contexto.Response.Close();
                Assert.Null(tarea.Result);
            }
            finally { servidor.Stop(); Environment.SetEnvironmentVariable("GALDANEX_ELEVACIONES", null); }

            // The captured body is parsed after the listener stops. It is the first request's
            // body, because the second request was never read.
            var ubicacion = LiteDB.JsonSerializer.Deserialize(pedido)["locations"][0];
            Assert.Equal(19.4, ubicacion["latitude"].AsDouble, 6);
            Assert.Equal(-99.1, ubicacion["longitude"].AsDouble, 6);
            // Both the tuple and the WKT Z carry 2240.5, so the first answer updated both forms of
            // the point.
            Assert.Equal(2240.5, puntos[0].Posicion.Item3);
            Assert.Equal(2240.5, Conversion.RecuperarPuntoFromWKT(puntos[0].Geometria).Z);
        }

        [Fact]
        public void LasGeometriasDelDibujoPasanAlMapa()
        {
            // Each test starts a new drawing so that entities from earlier tests do not mix in.
            CommandLine.NewDrawing();
            var ids = new[]
            {
                new DBPoint(new Point3d(1, 2, 3)).AddToCurrentSpace(),
                NoDraw.Pline(new Point3d(0, 0, 0), new Point3d(10, 0, 0)).AddToCurrentSpace(),
                new Polyline3d(Poly3dType.SimplePoly, new Point3dCollection { new Point3d(0, 0, 1), new Point3d(5, 0, 1), new Point3d(5, 5, 1) }, true).AddToCurrentSpace(),
            };
            // A point, an open two-vertex polyline and a closed 3D polyline map to Point,
            // LineString and Polygon, in that order. With the false flag passed here, the point's
            // Y stays at its drawn value of 2.
            var features = FuncionesFormulario.GeometriasToFeatures(ids, false, Proyeccion.ProyeccionAlbers(), Proyeccion.WebMercator());
            Assert.Equal(new[] { "Point", "LineString", "Polygon" }, features.Select(f => f.Geometry.GetType().Name));
            Assert.Equal(2, ((MPoint)features[0].Geometry).Y);

            // A closed 2D polyline does not repeat its first vertex; it still becomes a polygon.
            var cerrada = NoDraw.Pline(new Point3d(0, 0, 0), new Point3d(5, 0, 0), new Point3d(5, 5, 0));
            cerrada.Closed = true;
            // Reusing ids[0] puts the point first and the closed polyline second in the output.
            var conCerrada = FuncionesFormulario.GeometriasToFeatures(new[] { ids[0], cerrada.AddToCurrentSpace() }, false, Proyeccion.ProyeccionAlbers(), Proyeccion.WebMercator());
            Assert.Equal(new[] { "Point", "Polygon" }, conCerrada.Select(f => f.Geometry.GetType().Name));
        }

        [Fact]
        public void LosPuntosUTMDeUnTextoSeLeenLineaALinea()
        {
            // Empty lines and lines without coordinates are skipped.
            var features = FuncionesFormulario.LeerPuntosUTM(new List<string> { "500000 2000000 10", "", "sin datos" }, 0, 14, true, true);
            // Only the first line yields a feature. Easting 500000 lies on the central meridian of
            // UTM zone 14 (-99°), which in Web Mercator is about -11020630, inside the asserted X
            // range.
            var p = (MPoint)Assert.Single(features).Geometry;
            Assert.InRange(p.X, -11020700, -11020500);
            Assert.InRange(p.Y, 2040000, 2060000);
        }

        [Fact]
        public void LosNombresNoSeRepitenNiQuedanVacios()
        {
            // Names collide regardless of case, so "eje1" clashes with "EJE1". An empty name is
            // rejected even when there are no existing names.
            Assert.False(Validaciones.ValidarNombre("eje1", new List<string> { "EJE1" }));
            Assert.False(Validaciones.ValidarNombre("", new List<string>()));
            Assert.True(Validaciones.ValidarNombre("Eje2", new List<string> { "EJE1" }));
        }

        [Fact]
        public void ElMapaDeEdicionMuestraLosVerticesDeLineasYPoligonos()
        {
            // The layer order is fixed: the edit layer is index 2 and the vertex layer is index 3,
            // and the cast and indexes below depend on that.
            var capas = SuperficieFactory.CrearMapaBase().Layers.ToList();
            Assert.Equal(new[] { "OpenStreetMap", "Capa Geometrias", "Capa de edicion", "Capa vertices" }, capas.Select(c => c.Name));
            var edicion = (Mapsui.Layers.WritableLayer)capas[2];
            edicion.Add(new Mapsui.Providers.Feature { Geometry = new MPoint(1, 1) });
            edicion.Add(new Mapsui.Providers.Feature { Geometry = new Mapsui.Geometries.LineString(new[] { new MPoint(0, 0), new MPoint(4, 0) }) });
            // The vertex layer is queried over the edit layer's extent. The lone point adds no
            // vertex, so only the line's two ends come back, at X 0 and 4.
            var vertices = capas[3].GetFeaturesInView(edicion.Envelope, 1).Select(f => (MPoint)f.Geometry).ToList();
            Assert.Equal(new[] { 0.0, 4.0 }, vertices.Select(v => v.X));
        }
    }
}
