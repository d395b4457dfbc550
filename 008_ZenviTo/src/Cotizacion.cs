using GALDANEX;
using BraroMex;
using System;
using System.Collections.Generic;
using System.Linq;
using static BraroMex.Catalogos;
using static BraroMex.Catalogos.Accesorios;

namespace ZenviTo
{
    class Cotizacion
    {
        internal readonly string Id;
        internal readonly Red Red;
        internal readonly string Dirigido;
        internal readonly string Empresa;
        internal readonly List<string> Correos;
        internal readonly List<string> TelefonosMoviles;
        internal readonly List<string> TelefonosFijos;
        internal readonly string Descripcion;
        internal readonly string Estado;
        internal readonly string Municipio;
        internal readonly string Localidad;
        internal readonly string Direccion;
        internal readonly double Latitud;
        internal readonly double Longitud;
        internal readonly string DescripcionUbicacion;
        /// <summary>
        /// Keyed by a Diametros key; each list holds pipe lengths in meters that ToJson sums into
        /// one length. The constructor overwrites this initializer with whatever it is passed.
        /// </summary>
        internal readonly Dictionary<string, List<double>> Materiales = new Dictionary<string, List<double>>();
        /// <summary>
        /// Keyed by an accessory Clave; each list holds counts that ToJson sums.
        /// </summary>
        internal readonly Dictionary<string, List<int>> Accesorios = new Dictionary<string, List<int>>();
        /// <summary>
        /// Without a Red this is the current local time as 18 digits down to ten-thousandths of a
        /// second, so each read can return a different value.
        /// </summary>
        internal string IdProyecto => (Red != null ? Red.Id : DateTime.Now.ToString("yyyyMMddHHmmssffff"));
        /// <summary>
        /// Returns JSON array text. With no Red, "S" is added for any material whose name contains
        /// "Sanitario" and "P" for "Pluvial", each at most once, in first-seen order. Sanitario
        /// then Pluvial gives ["S","P"]; no match falls back to ["S"].
        /// </summary>
        internal string Clasificaciones {
            get {
                if (Red != null)
                    return Red.Clasificaciones;
                List<string> Clasifs = new List<string>();
                foreach (var KVP in Materiales)
                {
                    Diametro Diametro = Diametros[KVP.Key];
                    if (Diametro.Material.Nombre.Contains("Sanitario"))
                        Clasifs.AddIfNotExists(@"""S""");
                    if (Diametro.Material.Nombre.Contains("Pluvial"))
                        Clasifs.AddIfNotExists(@"""P""");
                }
                if (Clasifs.Empty())
                    Clasifs.Add(@"""S""");
                return "[" + string.Join(",", Clasifs.ToArray()) + "]";
            }
        }
        /// <summary>
        /// Stores the given list and dictionary references as they are, so later changes by the
        /// caller show up in ToJson.
        /// </summary>
        internal Cotizacion(string Id, Red Red, string Dirigido, string Empresa, List<string> Correos, List<string> TelefonosMoviles, List<string> TelefonosFijos, string Descripcion, string Estado, string Municipio, string Localidad, string Direccion, string DescripcionUbicacion, double Latitud, double Longitud, Dictionary<string, List<double>> Materiales, Dictionary<string, List<int>> Accesorios)
        {
            this.Id = Id;
            this.Red = Red;
            this.Dirigido = Dirigido;
            this.Empresa = Empresa;
            this.Correos = Correos;
            this.TelefonosMoviles = TelefonosMoviles;
            this.TelefonosFijos = TelefonosFijos;
            this.Descripcion = Descripcion;
            this.Estado = Estado;
            this.Municipio = Municipio;
            this.Localidad = Localidad;
            this.Direccion = Direccion;
            this.DescripcionUbicacion = DescripcionUbicacion;
            this.Latitud = Latitud;
            this.Longitud = Longitud;
            this.Materiales = Materiales;
            this.Accesorios = Accesorios;
        }
        internal JsonObjectCollection ToJson()
        {
            // This is a static setting, so compact, non-indented output stays on for all later
            // JSON text, not just this object.
            JsonUtility.GenerateIndentedJsonText = false;
            JsonObjectCollection ObjetoCotizacion = new JsonObjectCollection(),
                                 ObjetoUbicacion;
            ObjetoCotizacion.Add(new JsonStringValue("to", Dirigido));
            ObjetoCotizacion.Add(new JsonStringValue("company", Empresa));
            // Builds array text by wrapping each item in quotes and joining with commas, then
            // parses it back into an array. An empty list yields [].
            ObjetoCotizacion.Add(new JsonArrayCollection("emails", (new JsonTextParser().Parse("[" + string.Join(",", Correos.Select((Correo) => "\"" + Correo + "\"")) + "]") as JsonArrayCollection)));
            ObjetoCotizacion.Add(new JsonArrayCollection("mobile_numbers", (new JsonTextParser().Parse("[" + string.Join(",", TelefonosMoviles.Select((TelefonoMovil) => "\"" + TelefonoMovil + "\"")) + "]") as JsonArrayCollection)));
            ObjetoCotizacion.Add(new JsonArrayCollection("landline_numbers", (new JsonTextParser().Parse("[" + string.Join(",", TelefonosFijos.Select((TelefonoFijo) => "\"" + TelefonoFijo + "\"")) + "]") as JsonArrayCollection)));
            // The key is left out when the text is empty; a null Descripcion would fail on Length.
            if (Descripcion.Length > 0)
                ObjetoCotizacion.Add(new JsonStringValue("description", Descripcion));
            ObjetoUbicacion = new JsonObjectCollection("location");
            ObjetoUbicacion.Add(new JsonStringValue("state", Estado));
            ObjetoUbicacion.Add(new JsonStringValue("town", Municipio));
            ObjetoUbicacion.Add(new JsonStringValue("location", Localidad));
            ObjetoUbicacion.Add(new JsonStringValue("address", Direccion));
            ObjetoUbicacion.Add(new JsonNumericValue("latitude", Latitud));
            ObjetoUbicacion.Add(new JsonNumericValue("longitude", Longitud));
            // Same rule as the top-level description: left out when empty.
            if (DescripcionUbicacion.Length > 0)
                ObjetoUbicacion.Add(new JsonStringValue("description", DescripcionUbicacion));
            ObjetoCotizacion.Add(ObjetoUbicacion);
            // Parses the text built by Clasificaciones so it is emitted as a real array.
            ObjetoCotizacion.Add(new JsonArrayCollection("classifications", ((new JsonTextParser().Parse(Clasificaciones)) as JsonArrayCollection)));
            JsonArrayCollection Materiales = new JsonArrayCollection("materials");
            foreach (var KVP in this.Materiales)
            {
                Diametro Diametro = Diametros[KVP.Key];
                Materiales.Add(new JsonObjectCollection(new List<JsonObject>() {
                    new JsonStringValue("brand", Diametro.Material.Marca.Nombre),
                    new JsonStringValue("name", Diametro.Material.Nombre),
                    new JsonStringValue("serie", Diametro.Espesor.Serie.Nombre),
                    new JsonStringValue("diameter", Diametro.DiametroNominal.ToString() + " " + Unidades[Diametro.Material.IndiceDeUnidad]),
                    new JsonStringValue("length", KVP.Value.Sum().ToString("F") + " m")
                }));
            }
            // The materials array is always written, even when empty; the accessories array below
            // only appears when there is at least one entry.
            ObjetoCotizacion.Add(Materiales);
            if (this.Accesorios.Count > 0)
            {
                JsonArrayCollection Accesorios = new JsonArrayCollection("accessories");
                foreach (var KVP in this.Accesorios)
                {
                    // Takes the first catalog accessory whose Clave matches the key exactly,
                    // compared ordinally and case-sensitively.
                    Accesorio Accesorio = Todos.Find((A) => KVP.Key.Equals(A.Clave, StringComparison.Ordinal));
                    Accesorios.Add(new JsonObjectCollection(new List<JsonObject>() {
                        new JsonStringValue("name", Accesorio.Nombre),
                        new JsonNumericValue("amount", KVP.Value.Sum())
                    }));
                }
                ObjetoCotizacion.Add(Accesorios);
            }
            return ObjetoCotizacion;
        }
    }
}
