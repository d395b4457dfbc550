using GALDANEXCommon;
using LiteDB;
using MileLio.Topografia.Extra;
using MileLio.Topografia.Geometrias;
using TorraRix;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace NortaVia.Comandos
{
    /// <summary>
    /// Elevations of surface points from a public elevation service: the points go out as WGS84
    /// latitude/longitude and come back as Coordenada records (latitude, longitude, elevation).
    /// </summary>
    public class Acceso
    {
        /// <summary>
        /// The lookup address; the environment variable GALDANEX_ELEVACIONES replaces it.
        /// </summary>
        public static string ServicioElevaciones => Environment.GetEnvironmentVariable("GALDANEX_ELEVACIONES") ?? "https://api.open-elevation.com/api/v1/lookup";

        /// <summary>
        /// The points with their Z replaced by the service's elevation, in Posicion and in the WKT
        /// geometry alike; null when the service does not answer with one elevation per point.
        /// </summary>
        public static async Task<List<Punto>> ObtenerElevaciones(List<Punto> Puntos, FuncionesSuperficie FuncionesSuperficie)
        {
            // Geometria holds the point in Web Mercator; the service takes geographic coordinates.
            var Geograficas = Puntos.Select(x => Proyeccion.ProyeccionA(Conversion.RecuperarPuntoFromWKT(x.Geometria), Proyeccion.WebMercator(), Proyeccion.WGS_1984())).ToList();
            var Cuerpo = "{\"locations\":[" + string.Join(",", Geograficas.Select(x => string.Format(CultureInfo.InvariantCulture, "{{\"latitude\":{0},\"longitude\":{1}}}", x.Item2, x.Item1))) + "]}";
            try
            {
                using (var Cliente = new HttpClient())
                {
                    var Respuesta = await Cliente.PostAsync(ServicioElevaciones, new StringContent(Cuerpo, Encoding.UTF8, "application/json"));
                    if (!Respuesta.IsSuccessStatusCode)
                        return null;
                    var Resultados = JsonSerializer.Deserialize(await Respuesta.Content.ReadAsStringAsync())["results"].AsArray
                        .Select(x => BsonMapper.Global.ToObject<Coordenada>(x.AsDocument)).ToList();
                    if (Resultados.Count != Puntos.Count)
                        return null;
                    for (int i = 0; i < Puntos.Count; i++)
                    {
                        var Componentes = Conversion.RecuperarPuntoFromWKT(Puntos[i].Geometria);
                        Componentes.Z = Resultados[i].elevation;
                        Puntos[i].Geometria = Componentes.AsText();
                        Puntos[i].Posicion = Tuple.Create(Puntos[i].Posicion.Item1, Puntos[i].Posicion.Item2, Resultados[i].elevation);
                    }
                    return Puntos;
                }
            }
            catch (HttpRequestException)
            {
                return null;
            }
        }

        /// <summary>
        /// Same for the selected points of the surface IdSuperficie; other selected entities are
        /// left out.
        /// </summary>
        public static Task<List<Punto>> ObtenerElevaciones(Autodesk.AutoCAD.DatabaseServices.ObjectId[] ids, FuncionesSuperficie FuncionesSuperficie, ObjectId IdSuperficie)
        {
            // Looked up one by one so that the labels come along (a label's handle finds its point).
            var Puntos = ids.Select(x => FuncionesSuperficie.ObtenerPunto(x)).Where(x => x != null && x.IdGranPadre == IdSuperficie)
                .GroupBy(x => x.Id).Select(x => x.First()).ToList();
            return ObtenerElevaciones(Puntos, FuncionesSuperficie);
        }

        /// <summary>
        /// Stores each point and moves it in the drawing; its labels are kept.
        /// </summary>
        public static void GuardarCambios(List<Punto> Puntos, FuncionesSuperficie FuncionesSuperficie)
        {
            foreach (var Punto in Puntos)
                FuncionesSuperficie.ActualizarPunto(Punto, Punto.Etiquetas?.Select(x => x.Contenido).ToArray());
        }
    }
}
