using System;
using System.Net;
using System.Reflection;
using System.Text;

using Newtonsoft.Json.Linq;

namespace ZenviTo
{
    /// <summary>
    /// Uploads the data of a designed detention system to the projects service. The address is a
    /// setting: the environment variable GALDANEX_API_PROYECTOS, or else the value here.
    /// </summary>
    internal static class ApiService
    {
        internal static string API_PROYECTOS => Environment.GetEnvironmentVariable("GALDANEX_API_PROYECTOS") ?? "https://proyectos.example/api/";

        /// <summary>
        /// Runs on a worker thread, so a failure is only reported and never thrown.
        /// </summary>
        internal static void SubirProyecto(SistemaDeRegulacion SistemaDeRegulacion)
        {
            try
            {
                var Proyecto = new JObject
                {
                    ["sufijo"] = SistemaDeRegulacion.Sufijo,
                    ["camara"] = SistemaDeRegulacion.Camara.Clave,
                    ["camaras"] = SistemaDeRegulacion.NoDeCamaras,
                    ["tapas"] = SistemaDeRegulacion.NoDeTapas,
                    ["hileras"] = SistemaDeRegulacion.Hileras.Count,
                    ["area"] = SistemaDeRegulacion.Area,
                    ["volumen_necesario"] = SistemaDeRegulacion.VolumenNecesario,
                    ["volumen_almacenado"] = SistemaDeRegulacion.VolumenAlmacenado,
                    ["gasto_de_salida"] = SistemaDeRegulacion.GastoDeSalida,
                    ["tiempo_de_vaciado"] = SistemaDeRegulacion.TiempoDeVaciado,
                };
                using (var WebClient = new WebClient { Encoding = Encoding.UTF8 })
                {
                    WebClient.Headers[HttpRequestHeader.ContentType] = "application/json";
                    WebClient.UploadString(API_PROYECTOS + "proyectos", Proyecto.ToString());
                }
            }
            catch (Exception Exception)
            {
                GALDANEX.WebService.SendException(Assembly.GetExecutingAssembly(), Exception);
            }
        }
    }
}
