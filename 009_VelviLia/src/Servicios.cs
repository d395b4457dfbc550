using MileLio.SPE.ElementosFisicos;
using System;
using System.Collections.Generic;
using System.Net;
using System.Reflection;
using System.Text;

using Newtonsoft.Json.Linq;

namespace VelviLia
{
    internal static class Servicios
    {
        /// <summary>
        /// La dirección del servicio de proyectos es un ajuste: la variable de entorno GALDANEX_API_PROYECTOS, o si no el valor de aquí.
        /// </summary>
        internal static string API_PROYECTOS => Environment.GetEnvironmentVariable("GALDANEX_API_PROYECTOS") ?? "https://proyectos.example/api/";

        /// <summary>
        /// Sube los datos del proyecto calculado al servicio de proyectos; un fallo solo se informa.
        /// </summary>
        internal static void SubirProyecto(Sistema Sistema, List<string> Materiales)
        {
            try
            {
                var Proyecto = new JObject
                {
                    ["sistema"] = Sistema.Nombre,
                    ["proyecto"] = Sistema.NombreDeProyecyto,
                    ["estado"] = Sistema.EstadoStr,
                    ["municipio"] = Sistema.MunicipioStr,
                    ["localidad"] = Sistema.Localidad,
                    ["fecha"] = Sistema.Fecha,
                    ["conexiones"] = Sistema.Conexiones.Count,
                    ["tuberias"] = Sistema.Tuberias.Count,
                    ["bombas"] = Sistema.Bombas.Count,
                    ["valvulas"] = Sistema.Valvulas.Count,
                    ["materiales"] = new JArray(Materiales),
                };
                using (var WebClient = new WebClient { Encoding = Encoding.UTF8 })
                {
                    WebClient.Headers[HttpRequestHeader.ContentType] = "application/json";
                    WebClient.UploadString(API_PROYECTOS + "proyectos", Proyecto.ToString());
                }
            }
            catch (Exception Exception)
            {
                Dreambuild.AutoCAD.Interaction.WriteLine("No se subió el proyecto [" + Sistema.Nombre + "]: " + Exception.Message);
                GALDANEX.WebService.SendException(Assembly.GetExecutingAssembly(), Exception);
            }
        }
    }
}
