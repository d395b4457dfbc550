/*
 * Loads a hydrological station archive once per process. The static constructor copies an embedded
 * zip to a temp folder and extracts it. It then parses one JSON file per state into a tree of
 * Estado, Municipio, Estacion and RegistroPluvial, indexing each station by Clave in Estaciones.
 * The temp folder is deleted after a successful load. Inicializar does no work of its own; calling
 * it forces the static constructor to run at that point. An exception stops the load and is
 * reported, leaving whatever was parsed until then; stations built from supplied series or copied
 * are marked Generada.
 */
using GMap.NET.WindowsForms.Markers;
using GALDANEX;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace BraroMex
{
    internal static class Hidrologia
    {
        /// <summary>
        /// Set before the load begins, so it is true even when loading fails; its only reader is
        /// Inicializar.
        /// </summary>
        private static readonly bool Inicializado;
        /// <summary>
        /// A fixed list of 32 names in ordinal order; it is not filled from the archive, unlike
        /// Estados, whose names come from the JSON file names.
        /// </summary>
        internal static readonly string[] NombresDeEstados;
        /// <summary>
        /// Keyed by Clave; a duplicate Clave in the archive makes Add throw, which ends the whole
        /// load in the outer catch.
        /// </summary>
        internal static readonly Dictionary<int, Estacion> Estaciones;
        internal static readonly List<Estado> Estados;

        static Hidrologia()
        {
            NombresDeEstados = new string[] { "Aguascalientes", "Baja California", "Baja California Sur", "Campeche", "Chiapas", "Chihuahua", "Coahuila De Zaragoza",
                "Colima", "Distrito Federal", "Durango", "Guanajuato", "Guerrero", "Hidalgo", "Jalisco", "Mexico", "Michoacan De Ocampo", "Morelos", "Nayarit", "Nuevo Leon",
                "Oaxaca", "Puebla", "Queretaro", "Quintana Roo", "San Luis Potosi", "Sinaloa", "Sonora", "Tabasco", "Tamaulipas", "Tlaxcala", "Veracruz De Ignacio De La Llave",
                "Yucatan", "Zacatecas" };
            Estaciones = new Dictionary<int, Estacion>();
            Estados = new List<Estado>();
            Inicializado = true;

            string Ruta = Path.Combine(Software.TempLocation, "Hidrologia");
            try
            {
                if (!Directory.Exists(Ruta)) { Directory.CreateDirectory(Ruta); }

                // FileMode.Create overwrites a zip left by an earlier run. If the resource name is
                // not found, GetManifestResourceStream returns null and the CopyTo call throws
                // into the outer catch.
                FileStream FileStream = new FileStream(Ruta + "\\Hidrologia.zip", FileMode.Create, FileAccess.Write);
                Assembly.GetExecutingAssembly().GetManifestResourceStream("BraroMex.Resources.Hidrologia.zip").CopyTo(FileStream);
                FileStream.Close();
                using (Ionic.Zip.ZipFile ZipFile = Ionic.Zip.ZipFile.Read(Ruta + "\\Hidrologia.zip"))
                {
                    foreach (Ionic.Zip.ZipEntry ZipEntry in ZipFile)
                    {
                        // A failing entry is only written to the console, so the other entries
                        // still extract and the load goes on with whatever files exist.
                        try { ZipEntry.Extract(Ruta + "\\Hidrologia\\", Ionic.Zip.ExtractExistingFileAction.OverwriteSilently); }
                        catch (Exception Exception) { Console.WriteLine(Exception.Message); }
                    }
                }

                // Each JSON file is one state, and its file name without extension becomes the
                // state name; the files are read in name order, the order of NombresDeEstados.
                string[] Archivos = Directory.GetFiles(Ruta + "\\Hidrologia\\", "*.json").OrderBy(Path.GetFileNameWithoutExtension, StringComparer.Ordinal).ToArray();
                foreach (string Archivo in Archivos)
                {
                    // Each file holds a JSON array of objects; every member of those objects names
                    // a municipality and holds an array of station objects.
                    JsonArrayCollection Collection = new JsonTextParser().Parse(File.ReadAllText(Archivo)) as JsonArrayCollection;
                    Estado Estado = new Estado(Path.GetFileNameWithoutExtension(Archivo));
                    Estados.Add(Estado);

                    foreach (JsonObjectCollection JObjectCollection in Collection)
                    {
                        foreach (JsonObject JObject in JObjectCollection)
                        {
                            Municipio Municipio = new Municipio(Estado, JObject.Name);
                            Estado.Municipios.Add(Municipio);
                            JsonArrayCollection JArrayCollection = JObjectCollection[JObject.Name] as JsonArrayCollection;

                            foreach (JsonObjectCollection JSonObjectCollection in JArrayCollection)
                            {
                                // The fields c, n, o, rh, a, la, lo, x and y must all be present;
                                // a missing one throws and stops the load in the outer catch.
                                int Clave = Convert.ToInt32(JSonObjectCollection["c"].GetValue().ToString());
                                string Nombre = Convert.ToString(JSonObjectCollection["n"].GetValue());
                                bool Operando = Convert.ToBoolean(JSonObjectCollection["o"].GetValue());
                                string RH = Convert.ToString(JSonObjectCollection["rh"].GetValue());
                                double Altitud = Convert.ToDouble(JSonObjectCollection["a"].GetValue().ToString());
                                double Latitud = Convert.ToDouble(JSonObjectCollection["la"].GetValue().ToString());
                                double Longitud = Convert.ToDouble(JSonObjectCollection["lo"].GetValue().ToString());
                                double X = Convert.ToDouble(JSonObjectCollection["x"].GetValue().ToString());
                                double Y = Convert.ToDouble(JSonObjectCollection["y"].GetValue().ToString());
                                Estacion Estacion = new Estacion(Municipio, Clave, Nombre, Operando, RH, Altitud, Latitud, Longitud, X, Y);

                                // p holds objects whose member names are dates and whose values
                                // are precipitation amounts.
                                JsonArrayCollection RegistrosPluviales = JSonObjectCollection["p"] as JsonArrayCollection;
                                foreach (JsonObjectCollection ObjectCollection in RegistrosPluviales)
                                {
                                    foreach (JsonObject P in ObjectCollection)
                                    {
                                        // A member whose name is not a date, whose value is not a
                                        // number, or whose date is impossible is skipped silently,
                                        // and the next one is read.
                                        try
                                        {
                                            // Convert.ToDateTime parses the member name with the
                                            // current culture.
                                            DateTime Fecha = Convert.ToDateTime(P.Name);
                                            double Pp = Convert.ToDouble(P.GetValue());
                                            Estacion.RegistrosPluviales.Add(new RegistroPluvial(Estacion, Fecha.Day, Fecha.Month, Fecha.Year, Pp));
                                        }
                                        catch { }
                                    }
                                }
                                // A station joins its municipality and the Clave index only after
                                // all its records are read, so a throw in between leaves it out of
                                // both.
                                Municipio.Estaciones.Add(Estacion);
                                Estaciones.Add(Clave, Estacion);
                            }
                        }
                        // Runs after each object of the file's array, so the list ends sorted by
                        // name across all of them. OrderBy is stable, so equal names keep file
                        // order, and the list is replaced rather than sorted in place.
                        Estado.Municipios = Estado.Municipios.OrderBy(M => M.Nombre).ToList();
                    }
                }
                // Clean-up happens only when the whole load succeeds; after an exception the zip
                // and extracted files stay in the temp folder.
                if (File.Exists(Ruta + "\\Hidrologia.zip")) { File.Delete(Ruta + "\\Hidrologia.zip"); }
                if (Directory.Exists(Ruta)) { Directory.Delete(Ruta, true); }
            }
            catch (Exception Exception) { GALDANEX.WebService.SendException(Assembly.GetExecutingAssembly(), Exception, null, null); }
        }

        internal static void Inicializar() { if (Inicializado) { } }
        internal class Estado
        {
            internal readonly string Nombre;
            /// <summary>
            /// Not readonly, because the loader replaces it with a sorted copy.
            /// </summary>
            internal List<Municipio> Municipios = new List<Municipio>();

            internal Estado(string Nombre)
            {
                this.Nombre = Nombre;
            }
        }
        internal class Municipio
        {
            internal readonly Estado Estado;
            internal readonly string Nombre;
            internal readonly List<Estacion> Estaciones = new List<Estacion>();

            internal Municipio(Estado Estado, string Nombre)
            {
                this.Estado = Estado;
                this.Nombre = Nombre;
            }
        }
        internal class Estacion
        {
            internal readonly Municipio Municipio;
            internal readonly int Clave;
            internal readonly string Nombre;
            internal readonly bool Operando;
            internal readonly string RH;
            /// <summary>
            /// Seleccionada, Agregada and Obligatoria are mutable flags that none of the
            /// constructors sets, so they start false.
            /// </summary>
            internal bool Seleccionada;
            internal bool Agregada;
            internal bool Obligatoria;

            internal readonly double Latitud;
            internal readonly double Longitud;
            internal readonly double Altitud;
            internal readonly double X;
            internal readonly double Y;
            /// <summary>
            /// True for stations built from supplied series or copied, and false for those read
            /// from the archive.
            /// </summary>
            internal bool Generada;

            /// <summary>
            /// No constructor assigns the marker, so it starts null.
            /// </summary>
            internal GMarkerGoogle GMarkerGoogle;
            /// <summary>
            /// For a suspended station this gives three lines: name, Clave and Suspendida; an
            /// operating one gives only the first two.
            /// </summary>
            internal string Description { get { return Nombre + Environment.NewLine + Clave + (!Operando ? Environment.NewLine + "Suspendida" : string.Empty); } }

            internal readonly List<RegistroPluvial> RegistrosPluviales = new List<RegistroPluvial>();

            internal Estacion(Municipio Municipio, int Clave, string Nombre, bool Operando, string RH, double Altitud, double Latitud, double Longitud, double X, double Y)
            {
                this.Municipio = Municipio;
                this.Clave = Clave;
                this.Nombre = Nombre;
                this.Operando = Operando;
                this.RH = RH;
                this.Altitud = Altitud;
                this.Latitud = Latitud;
                this.Longitud = Longitud;
                this.X = X;
                this.Y = Y;
            }
            /// <summary>
            /// Builds a station from supplied series, placed by its latitude and longitude in the
            /// Albers grid of the archive's X and Y; Generada marks it as not loaded from the archive.
            /// </summary>
            internal Estacion(Municipio Municipio, int Clave, string Nombre, bool Operando, string RH, double Latitud, double Longitud, double Altitud, List<Tuple<DateTime, double>> RegistrosPluviales)
            {
                // Takes Latitud, Longitud and Altitud in that order, unlike the archive
                // constructor, which takes Altitud before them.
                this.Municipio = Municipio;
                this.Clave = Clave;
                this.Nombre = Nombre;
                this.Operando = Operando;
                this.RH = RH;
                this.Latitud = Latitud;
                this.Longitud = Longitud;
                this.Altitud = Altitud;
                // The point is built as (Longitud, Latitud) because its X is longitude; the
                // projected pair becomes X and Y.
                var Punto = GALDANEXCommon.Proyeccion.ProyeccionA(new NetTopologySuite.Geometries.Point(Longitud, Latitud), GALDANEXCommon.Proyeccion.WGS_1984(), GALDANEXCommon.Proyeccion.ProyeccionAlbers());
                X = Punto.Item1;
                Y = Punto.Item2;
                Generada = true;
                // Only the date part of each tuple is kept; time of day is dropped.
                foreach (Tuple<DateTime, double> Rp in RegistrosPluviales) { this.RegistrosPluviales.Add(new RegistroPluvial(this, Rp.Item1.Day, Rp.Item1.Month, Rp.Item1.Year, Rp.Item2)); }
            }
            /// <summary>
            /// Copies a station with fresh records pointing to the copy; the selection flags are not
            /// carried over and Generada is set.
            /// </summary>
            internal Estacion(Estacion Estacion)
            {
                // The copy shares the original's Municipio but is not added to
                // Municipio.Estaciones or to Estaciones.
                this.Municipio = Estacion.Municipio;
                Clave = Estacion.Clave;
                Nombre = Estacion.Nombre;
                Operando = Estacion.Operando;
                RH = Estacion.RH;
                Latitud = Estacion.Latitud;
                Longitud = Estacion.Longitud;
                Altitud = Estacion.Altitud;
                X = Estacion.X;
                Y = Estacion.Y;
                Generada = true;
                // Records are rebuilt rather than shared, so each one's Estacion points to the
                // copy.
                foreach (RegistroPluvial Rp in Estacion.RegistrosPluviales) { RegistrosPluviales.Add(new RegistroPluvial(this, Rp.Dia, Rp.Mes, Rp.Año, Rp.Precipitacion)); }
            }
        }
        internal class RegistroPluvial
        {
            internal readonly Estacion Estacion;
            internal readonly int Dia;
            internal readonly int Mes;
            internal readonly int Año;
            internal readonly DateTime Fecha;
            internal readonly double Precipitacion;

            internal RegistroPluvial(Estacion Estacion, int Dia, int Mes, int Año, double Precipitacion)
            {
                this.Estacion = Estacion;
                this.Dia = Dia;
                this.Mes = Mes;
                this.Año = Año;
                // Fecha is midnight of that date; an impossible day, month or year makes new
                // DateTime throw ArgumentOutOfRangeException.
                Fecha = new DateTime(Año, Mes, Dia);
                this.Precipitacion = Precipitacion;
            }
        }
    }
}
