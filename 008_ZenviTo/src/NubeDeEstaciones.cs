/*
 * Keeps a cloud of rainfall stations inside an AutoCAD drawing. A hidden DBText carries the
 * cloud's stored properties, and each station is a DBPoint with two MText labels. Face triangles
 * and closed Thiessen polylines are derived from the visible stations. Every class has one
 * constructor that creates entities from form or catalogue data and one that reopens them from an
 * ObjectId; child collections are then rebuilt from underscore-joined handle strings in the
 * property store. Regeneration runs stations, then triangles, then Thiessen polygons, then the
 * cuencas' influence areas, since each step reads what the one before produced. The static
 * commands refuse to modify or delete when cuencas are linked to the cloud or to its stations.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using BraroMex;
using static BraroMex.Hidrologia;
using NetTopologySuite.Geometries;
using NetTopologySuite.Triangulate;
using System.Windows.Forms;
using static GALDANEX.WebService;
using static System.Reflection.Assembly;
using System.Drawing;
using GMap.NET;

namespace ZenviTo
{
    /// <summary>
    /// Root object of one cloud. Its Handle, taken from the hidden DBText, serves both as Id and as
    /// the HandlePadre that every station, triangle and polygon reports. Its property store holds
    /// the handles needed to rebuild all children when the drawing is reopened.
    /// </summary>
    internal class NubeDeEstaciones : GALDANEXObjeto
    {
        /// <summary>
        /// Invisible text entity whose only role is to back the cloud as its DBObject. The creation
        /// constructor makes it, the load constructor reopens it by ObjectId, and Borrar erases it.
        /// </summary>
        private DBText DBText;
        /// <summary>
        /// Owning document; every transaction here goes through its Database, and its Cuencas
        /// collection is what links cuencas to the cloud.
        /// </summary>
        internal Documento Documento;

        internal const string PREFIJO = "NUBE_DE_ESTACIONES";
        /// <summary>
        /// Middle parts of the label text-style names rebuilt in the load constructor; with Sufijo
        /// "A" the name style is HTPDU_NUBE_DE_ESTACIONES_NE_A.
        /// </summary>
        internal const string PREFIJO_NOMBRE_ETIQUETAS = "NE";
        /// <summary>
        /// Same scheme for the key labels, giving HTPDU_NUBE_DE_ESTACIONES_CE_A for suffix "A".
        /// </summary>
        internal const string PREFIJO_CLAVE_ETIQUETAS = "CE";

        internal const string HTPDUTipo = "ZenviToNubeDeEstaciones";

        internal override string GALDANEXTipo { get { return HTPDUTipo; } }
        internal override string HandlePadre { get { return Documento.Handle; } }

        /// <summary>
        /// The base class gets the hidden DBText as this object's database object.
        /// </summary>
        internal override DBObject DBObject { get { return DBText; } }

        /// <summary>
        /// Layer shared by every point, label, triangle and polygon of the cloud; it is taken from
        /// the design form on creation and rebuilt from Sufijo on load.
        /// </summary>
        internal Capa Capa;
        /// <summary>
        /// The five entity styles are stored by handle in the property store, and the child classes
        /// apply them on creation and in Actualizar.
        /// </summary>
        internal Estilo EstiloDePuntos;
        internal Estilo EstiloDeNombres;
        internal Estilo EstiloDeClaves;
        internal Estilo EstiloDeTriangulacion;
        internal Estilo EstiloDePoligonos;
        internal EstiloDeTexto EstiloDeTextoDeNombres;
        internal EstiloDeTexto EstiloDeTextoDeClaves;
        /// <summary>
        /// Stations keyed by their own Handle string; the same keys, joined with underscores, are
        /// persisted under "Estaciones".
        /// </summary>
        internal Dictionary<string, Estacion> Estaciones = new Dictionary<string, Estacion>();
        /// <summary>
        /// Thiessen polygons keyed by handle; GenerarPoligonosDeThiessen always rebuilds the whole
        /// set rather than editing entries in place.
        /// </summary>
        internal Dictionary<string, PoligonoDeThiessen> PoligonosDeThiessen = new Dictionary<string, PoligonoDeThiessen>();
        /// <summary>
        /// Triangles from the last triangulation; the list is only ever cleared and regenerated as
        /// a whole.
        /// </summary>
        internal List<Triangulacion> Triangulaciones = new List<Triangulacion>();
        /// <summary>
        /// Per-state selection flags copied from the form by index; the list is its own stored
        /// object, and the cloud keeps only its handle.
        /// </summary>
        internal GALDANEXLista<bool> EstadosSeleccionados;

        /// <summary>
        /// Template of every stored key with its initial text. Empty strings mean that no child
        /// handles exist yet. The typed getters below carry their own fallback values, which they
        /// write back when parsing fails.
        /// </summary>
        protected override ObservableDictionary<string, string> DiccionarioDeGALDANEXPropiedades
        {
            get
            {
                var Diccionario = new ObservableDictionary<string, string>();

                Diccionario.Add("Sufijo", string.Empty);
                Diccionario.Add("EstiloDePuntos", string.Empty);
                Diccionario.Add("EstiloDeNombres", string.Empty);
                Diccionario.Add("EstiloDeClaves", string.Empty);
                Diccionario.Add("EstiloDeTriangulacion", string.Empty);
                Diccionario.Add("EstiloDePoligonos", string.Empty);
                Diccionario.Add("Estaciones", string.Empty);
                Diccionario.Add("EstadosSeleccionados", string.Empty);
                Diccionario.Add("FijarProyecto", "false");
                Diccionario.Add("MostrarTodasLasEstaciones", "false");
                Diccionario.Add("MostrarLasEstacionesSuspendidas", "true");
                // Return period in years that Estacion.IntensidadDeLluvia and
                // PrecipitacionDeLluvia use when called without an explicit one.
                Diccionario.Add("PeriodoDeRetorno", "10");
                Diccionario.Add("PoligonosDeThiessen", string.Empty);
                Diccionario.Add("Proveedor", "Google");
                Diccionario.Add("Radio", "5");
                Diccionario.Add("Tipo", "Mapa");
                Diccionario.Add("Triangulaciones", string.Empty);
                Diccionario.Add("TriangulacionAnguloMinimo", "0.1");
                Diccionario.Add("TriangulacionDistanciaMaxima", "100000");
                // Stored as "lat, lng" text; the Ubicacion getter splits it on the comma, and the
                // invariant parse accepts the space after the comma.
                Diccionario.Add("Ubicacion", "19.0361394, -98.2254072");
                Diccionario.Add("Zoom", "10");

                return Diccionario;
            }
        }

        /// <summary>
        /// Same string as Handle, which children return as HandlePadre.
        /// </summary>
        internal string Id { get { return Handle; } }

        /// <summary>
        /// Read-only view of the suffix chosen in the design form; the load constructor needs it to
        /// find the layer and both text styles again by name.
        /// </summary>
        internal string Sufijo { get { return GALDANEXPropiedades["Sufijo"]; } }

        /// <summary>
        /// Typed view over stored text. A value that bool.TryParse rejects is overwritten with
        /// "false" and that default is returned, so a damaged entry is repaired on first read. The
        /// setter stores "True" or "False".
        /// </summary>
        internal bool FijarProyecto
        {
            get
            {
                if (bool.TryParse(GALDANEXPropiedades["FijarProyecto"], out var Valor)) return Valor;
                else return Convert.ToBoolean(GALDANEXPropiedades["FijarProyecto"] = "false");
            }
            set { GALDANEXPropiedades["FijarProyecto"] = Convert.ToString(value); }
        }

        internal bool MostrarTodasLasEstaciones
        {
            get
            {
                if (bool.TryParse(GALDANEXPropiedades["MostrarTodasLasEstaciones"], out var Valor)) return Valor;
                else return Convert.ToBoolean(GALDANEXPropiedades["MostrarTodasLasEstaciones"] = "false");
            }
            set { GALDANEXPropiedades["MostrarTodasLasEstaciones"] = Convert.ToString(value); }
        }

        /// <summary>
        /// Same pattern, but the fallback is "true", so an unreadable entry shows suspended
        /// stations.
        /// </summary>
        internal bool MostrarLasEstacionesSuspendidas
        {
            get
            {
                if (bool.TryParse(GALDANEXPropiedades["MostrarLasEstacionesSuspendidas"], out var Valor)) return Valor;
                else return Convert.ToBoolean(GALDANEXPropiedades["MostrarLasEstacionesSuspendidas"] = "true");
            }
            set { GALDANEXPropiedades["MostrarLasEstacionesSuspendidas"] = Convert.ToString(value); }
        }

        /// <summary>
        /// Falls back to 10 years on unreadable text and writes that back.
        /// </summary>
        internal int PeriodoDeRetorno
        {
            get
            {
                if (int.TryParse(GALDANEXPropiedades["PeriodoDeRetorno"], out var Valor)) return Valor;
                else return Convert.ToInt32(GALDANEXPropiedades["PeriodoDeRetorno"] = "10");
            }
            set { GALDANEXPropiedades["PeriodoDeRetorno"] = Convert.ToString(value); }
        }

        internal string Proveedor
        {
            get { return GALDANEXPropiedades["Proveedor"]; }
            set { GALDANEXPropiedades["Proveedor"] = value; }
        }

        /// <summary>
        /// Integer view with fallback 5; for example, a stored "5.5" fails int.TryParse and is
        /// replaced by "5".
        /// </summary>
        internal int Radio
        {
            get
            {
                if (int.TryParse(GALDANEXPropiedades["Radio"], out var Valor)) return Valor;
                else return Convert.ToInt32(GALDANEXPropiedades["Radio"] = "5");
            }
            set { GALDANEXPropiedades["Radio"] = Convert.ToString(value); }
        }

        internal string Tipo
        {
            get { return GALDANEXPropiedades["Tipo"]; }
            set { GALDANEXPropiedades["Tipo"] = value; }
        }

        /// <summary>
        /// Parsed with the current culture and NumberStyles.Float, which does not allow thousands
        /// separators. Under a comma-decimal culture a stored "0.1" therefore fails and is replaced
        /// by Convert.ToString(0.1), which that culture writes as "0,1".
        /// </summary>
        internal double TriangulacionAnguloMinimo
        {
            get
            {
                if (double.TryParse(GALDANEXPropiedades["TriangulacionAnguloMinimo"], NumberStyles.Float, CultureInfo.CurrentCulture, out var Valor)) return Valor;
                else return Convert.ToDouble(GALDANEXPropiedades["TriangulacionAnguloMinimo"] = Convert.ToString(0.1));
            }
            set { GALDANEXPropiedades["TriangulacionAnguloMinimo"] = Convert.ToString(value); }
        }

        /// <summary>
        /// Same culture rule as the minimum angle. GenerarTriangulaciones passes it, together with
        /// that angle, to the triangulation routine.
        /// </summary>
        internal double TriangulacionDistanciaMaxima
        {
            get
            {
                if (double.TryParse(GALDANEXPropiedades["TriangulacionDistanciaMaxima"], NumberStyles.Float, CultureInfo.CurrentCulture, out var Valor)) return Valor;
                else return Convert.ToDouble(GALDANEXPropiedades["TriangulacionDistanciaMaxima"] = Convert.ToString(1000000.0));
            }
            set { GALDANEXPropiedades["TriangulacionDistanciaMaxima"] = Convert.ToString(value); }
        }

        /// <summary>
        /// Unlike the other numbers, this one uses the invariant culture on both read and write, so
        /// a stored "1.5,-2.25" means latitude 1.5 and longitude -2.25 on any machine. Pieces after
        /// the second comma-separated part are ignored.
        /// </summary>
        internal PointLatLng Ubicacion
        {
            get
            {
                var Temporal = GALDANEXPropiedades["Ubicacion"].Split(',');
                return new PointLatLng(Convert.ToDouble(Temporal[0], CultureInfo.InvariantCulture), Convert.ToDouble(Temporal[1], CultureInfo.InvariantCulture));
            }
            set { GALDANEXPropiedades["Ubicacion"] = value.Lat.ToString(CultureInfo.InvariantCulture) + "," + value.Lng.ToString(CultureInfo.InvariantCulture); }
        }

        /// <summary>
        /// Integer view with fallback 10 when the stored text is not an integer.
        /// </summary>
        internal int Zoom
        {
            get
            {
                if (int.TryParse(GALDANEXPropiedades["Zoom"], out var Valor)) return Valor;
                else return Convert.ToInt32(GALDANEXPropiedades["Zoom"] = "10");
            }
            set { GALDANEXPropiedades["Zoom"] = Convert.ToString(value); }
        }

        /// <summary>
        /// True when at least one cuenca is linked to the cloud as a whole rather than to one
        /// station.
        /// </summary>
        internal bool TieneCuencas => Cuencas.Count > 0;

        /// <summary>
        /// Cuencas that refer to this exact instance as their cloud and have no station of their
        /// own. The list is recomputed from Documento.Cuencas on every access, so it reflects links
        /// made or removed elsewhere.
        /// </summary>
        internal List<Cuenca> Cuencas => Documento.Cuencas.Values.Where(C => C.TieneNubeDeEstaciones && !C.TieneEstacion && ReferenceEquals(C.NubeDeEstaciones, this)).ToList();

        /// <summary>
        /// InsertarEstaciones uses this to refuse modification when any cloud-level cuenca has a
        /// regulation system.
        /// </summary>
        internal bool TieneSistemaDeRegulacion => Cuencas.Exists(C => C.TieneSistemaDeRegulacion);

        /// <summary>
        /// Creation path. It makes the hidden DBText, then copies every design choice and map
        /// setting from the two forms into the property store. Finally it builds stations,
        /// triangles and Thiessen polygons from the station list in the form.
        /// </summary>
        internal NubeDeEstaciones(
            Documento Documento,
            FormularioParaDiseñoDeNubeDeEstaciones FormularioParaDiseñoDeNubeDeEstaciones,
            FormularioParaNubeDeEstaciones FormularioParaNubeDeEstaciones) : base(Documento)
        {
            this.Documento = Documento;
            // Undo is switched off for the entity creation and switched back on in finally, even
            // when the transaction throws. Only AutoCAD runtime exceptions are caught and
            // reported; others propagate.
            Documento.Database.DisableUndoRecording(true);
            try
            {
                using (var Transaccion = Documento.Database.TransactionManager.StartTransaction())
                {
                    var BlockTable = (BlockTable)Transaccion.GetObject(Documento.Database.BlockTableId, OpenMode.ForRead);
                    var BlockTableRecord = (BlockTableRecord)Transaccion.GetObject(BlockTable[Autodesk.AutoCAD.DatabaseServices.BlockTableRecord.ModelSpace], OpenMode.ForWrite);

                    DBText = new DBText();
                    // Hidden so that the carrier entity does not show in the drawing.
                    DBText.Visible = false;
                    BlockTableRecord.AppendEntity(DBText);
                    Transaccion.AddNewlyCreatedDBObject(DBText, true);
                    Transaccion.Commit();
                }
            }
            catch (Autodesk.AutoCAD.Runtime.Exception Excepcion) { SendException(GetExecutingAssembly(), Excepcion, this); }
            finally { Documento.Database.DisableUndoRecording(false); }

            // Runs after the backing entity exists and before any property write; every
            // constructor in this document keeps that order.
            InicializarGALDANEXPropiedades();

            // Capa itself is not stored; the load constructor rebuilds it from this suffix.
            GALDANEXPropiedades["Sufijo"] = FormularioParaDiseñoDeNubeDeEstaciones.SufijoDeCapa;
            Capa = FormularioParaDiseñoDeNubeDeEstaciones.Capa;
            // Each line sets the field and stores the style's Handle in one expression, so the
            // load constructor can reopen the same style.
            GALDANEXPropiedades["EstiloDePuntos"] = (EstiloDePuntos = FormularioParaDiseñoDeNubeDeEstaciones.EstiloDePuntos).Handle;
            GALDANEXPropiedades["EstiloDeNombres"] = (EstiloDeNombres = FormularioParaDiseñoDeNubeDeEstaciones.EstiloDeNombres).Handle;
            GALDANEXPropiedades["EstiloDeClaves"] = (EstiloDeClaves = FormularioParaDiseñoDeNubeDeEstaciones.EstiloDeClaves).Handle;
            GALDANEXPropiedades["EstiloDeTriangulacion"] = (EstiloDeTriangulacion = FormularioParaDiseñoDeNubeDeEstaciones.EstiloDeTriangulacion).Handle;
            GALDANEXPropiedades["EstiloDePoligonos"] = (EstiloDePoligonos = FormularioParaDiseñoDeNubeDeEstaciones.EstiloDePoligonos).Handle;
            // The text styles are kept only in fields; on load they are found again by the name
            // built from Sufijo.
            EstiloDeTextoDeNombres = FormularioParaDiseñoDeNubeDeEstaciones.EstiloDeTextoDeLosNombres;
            EstiloDeTextoDeClaves = FormularioParaDiseñoDeNubeDeEstaciones.EstiloDeTextoDeLasClaves;
            // Written through the typed setters, which store Convert.ToString under the current
            // culture; the getters parse with that same culture.
            TriangulacionDistanciaMaxima = FormularioParaDiseñoDeNubeDeEstaciones.DistaciaMaxima;
            TriangulacionAnguloMinimo = FormularioParaDiseñoDeNubeDeEstaciones.AnguloMinimo;
            FijarProyecto = FormularioParaNubeDeEstaciones.FijarProyecto;
            Ubicacion = FormularioParaNubeDeEstaciones.Ubicacion;
            Zoom = FormularioParaNubeDeEstaciones.Zoom;
            Proveedor = FormularioParaNubeDeEstaciones.Proveedor;
            Tipo = FormularioParaNubeDeEstaciones.Tipo;
            MostrarTodasLasEstaciones = FormularioParaNubeDeEstaciones.MostrarTodasLasEstaciones;
            MostrarLasEstacionesSuspendidas = FormularioParaNubeDeEstaciones.MostrarLasEstacionesSuspendidas;
            // Creates a fresh list (the empty handle argument), stores its handle, then copies the
            // form's flags one by one in order.
            GALDANEXPropiedades["EstadosSeleccionados"] = Convert.ToString((EstadosSeleccionados = new GALDANEXLista<bool>(Documento, "")).Handle);
            for (int i = 0; i < FormularioParaNubeDeEstaciones.EstadosSeleccionados.Count; i++) EstadosSeleccionados.Add(FormularioParaNubeDeEstaciones.EstadosSeleccionados[i]);
            Radio = FormularioParaNubeDeEstaciones.Radio;

            // Order matters: triangles and polygons are built from the stations just created,
            // using only the visible ones.
            GenerarEstaciones(FormularioParaNubeDeEstaciones.Estaciones);
            GenerarTriangulaciones();
            GenerarPoligonosDeThiessen();
        }

        /// <summary>
        /// Load path. It reopens the DBText by ObjectId, rebuilds the flag list, layer and styles
        /// from stored handles and names, and finally rebuilds the child collections from their
        /// handle strings.
        /// </summary>
        internal NubeDeEstaciones(Documento Documento, ObjectId ObjectId) : base(Documento)
        {
            this.Documento = Documento;
            Documento.Database.DisableUndoRecording(true);
            try
            {
                using (var Transaccion = Documento.Database.TransactionManager.StartTransaction())
                {
                    // The as cast yields null if the id is not a DBText; the transaction only
                    // serves to open the object.
                    DBText = Transaccion.GetObject(ObjectId, OpenMode.ForWrite) as DBText;
                    Transaccion.Commit();
                }
            }
            catch (Autodesk.AutoCAD.Runtime.Exception Excepcion) { SendException(GetExecutingAssembly(), Excepcion, this); }
            finally { Documento.Database.DisableUndoRecording(false); }

            InicializarGALDANEXPropiedades();

            // Reopens the existing list from its stored handle instead of creating a new one.
            EstadosSeleccionados = new GALDANEXLista<bool>(Documento, GALDANEXPropiedades["EstadosSeleccionados"]);
            // The layer name is derived from the suffix; for example, Sufijo "A" gives
            // HTPDU_NUBE_DE_ESTACIONES_A.
            Capa = new Capa(Documento, "HTPDU_NUBE_DE_ESTACIONES_" + Sufijo);
            // Each style is reopened from its stored handle with a color passed in: red for
            // points, yellow for names and triangles, green for keys and polygons.
            EstiloDePuntos = new Estilo(Documento, GALDANEXPropiedades["EstiloDePuntos"], true, Color.FromArgb(255, 0, 0), 0);
            EstiloDeNombres = new Estilo(Documento, GALDANEXPropiedades["EstiloDeNombres"], true, Color.FromArgb(255, 255, 0), 0);
            EstiloDeClaves = new Estilo(Documento, GALDANEXPropiedades["EstiloDeClaves"], true, Color.FromArgb(0, 255, 0), 0);
            EstiloDeTriangulacion = new Estilo(Documento, GALDANEXPropiedades["EstiloDeTriangulacion"], true, Color.FromArgb(255, 255, 0), 0, ObjectId.Null, LineWeight.ByLineWeightDefault);
            EstiloDePoligonos = new Estilo(Documento, GALDANEXPropiedades["EstiloDePoligonos"], true, Color.FromArgb(0, 255, 0), 0, ObjectId.Null, LineWeight.ByLineWeightDefault);
            // Text styles are found by name, NE for names and CE for keys, each with a bold font
            // of size 50 for names and 70 for keys.
            EstiloDeTextoDeNombres = new EstiloDeTexto(Documento, "HTPDU_NUBE_DE_ESTACIONES_" + PREFIJO_NOMBRE_ETIQUETAS + "_" + Sufijo, new Font("Arial Narrow", 50, FontStyle.Bold));
            EstiloDeTextoDeClaves = new EstiloDeTexto(Documento, "HTPDU_NUBE_DE_ESTACIONES_" + PREFIJO_CLAVE_ETIQUETAS + "_" + Sufijo, new Font("Arial Narrow", 70, FontStyle.Bold));

            // Stations come first, because PoligonoDeThiessen.Estacion later looks up its station
            // by handle in Estaciones.
            RecuperarEstaciones();
            RecuperarTriangulaciones();
            RecuperarPoligonosDeThiessen();
        }

        /// <summary>
        /// Restyles every child. With ConservarCambiosDeUsuario false, every style is forced and
        /// stations and labels are moved back to their catalogue positions. ToList takes snapshots
        /// of the dictionaries before iterating.
        /// </summary>
        internal void Actualizar(bool ConservarCambiosDeUsuario = true)
        {
            Estaciones.Values.ToList().ForEach(E => E.Actualizar(ConservarCambiosDeUsuario));
            Triangulaciones.ForEach(T => T.Actualizar(ConservarCambiosDeUsuario));
            PoligonosDeThiessen.Values.ToList().ForEach(P => P.Actualizar(ConservarCambiosDeUsuario));
        }

        /// <summary>
        /// Wraps a catalogue station in a new drawing station and registers it under the Handle of
        /// its new point.
        /// </summary>
        internal Estacion CrearEstacion(BraroMex.Hidrologia.Estacion Estacion)
        {
            var CrearEstacion = new Estacion(this, Estacion);
            Estaciones.Add(CrearEstacion.Handle, CrearEstacion);
            return Estaciones.Values.Last();
        }

        /// <summary>
        /// Synchronises the drawing with a station list by Clave. When stations already exist, it
        /// erases those whose Clave is missing from the list and creates those whose Clave is new,
        /// leaving matches untouched. For example, existing 1, 2, 3 and incoming 2, 3, 4 erase 1,
        /// create 4 and keep 2 and 3. With no stations yet, every incoming one is created. The
        /// handle string is rewritten last.
        /// </summary>
        internal void GenerarEstaciones(List<BraroMex.Hidrologia.Estacion> Estaciones)
        {
            if (this.Estaciones.Count > 0)
            {
                var Estacionesnoencontradas = new List<Estacion>();
                // Collected first and removed afterwards, because removing dictionary entries
                // while enumerating the dictionary would throw.
                foreach (Estacion Estacion in this.Estaciones.Values) { if (!Estaciones.Exists(E => E.Clave == Estacion.Clave)) Estacionesnoencontradas.Add(Estacion); };
                Estacionesnoencontradas.ForEach(E => { E.Borrar(); this.Estaciones.Remove(E.Handle); });

                var Estacionesnuevas = new List<BraroMex.Hidrologia.Estacion>();
                // Checked against the dictionary after the removals and before any creation.
                foreach (var Estacion in Estaciones) { if (!this.Estaciones.Values.ToList().Exists(E => E.Clave == Estacion.Clave)) Estacionesnuevas.Add(Estacion); }

                // The progress meter is sized to the new stations only.
                var ProgressMeter = new ProgressMeter().Initialize("Generando Estaciones...", Estacionesnuevas.Count);
                foreach (var Estacion in Estacionesnuevas)
                {
                    CrearEstacion(Estacion);
                    ProgressMeter.MeterProgress();
                }
                ProgressMeter.Stop();
            }
            else
            {
                var ProgressMeter = new ProgressMeter().Initialize("Generando Estaciones...", Estaciones.Count);
                foreach (var Estacion in Estaciones)
                {
                    CrearEstacion(Estacion);
                    ProgressMeter.MeterProgress();
                }
                ProgressMeter.Stop();
            }

            // Rewritten in both branches; for example, stations with handles 410 and 415 store
            // "410_415", and an empty cloud stores an empty string.
            GALDANEXPropiedades["Estaciones"] = string.Join("_", this.Estaciones.Values.Select(E => E.Handle));
        }

        /// <summary>
        /// Removes one station, then rebuilds everything that depends on the set of stations:
        /// triangles, Thiessen polygons and the cuencas' influence areas, in that order.
        /// </summary>
        internal void EliminarEstacion(Estacion Estacion)
        {
            Estacion.Borrar();
            Estaciones.Remove(Estacion.Handle);
            GALDANEXPropiedades["Estaciones"] = string.Join("_", Estaciones.Values.Select(E => E.Handle));
            GenerarTriangulaciones();
            GenerarPoligonosDeThiessen();
            GenerarAreasDeInfluencia();
        }

        /// <summary>
        /// Rebuilds Estaciones from the stored handle string. An empty string yields no stations.
        /// Pieces that are not integers, handles that are unknown, and erased objects are skipped,
        /// so the dictionary can end up smaller than the stored list. Each stored piece becomes the
        /// key.
        /// </summary>
        internal void RecuperarEstaciones()
        {
            var HandlesDeLasEstaciones = new string[] { GALDANEXPropiedades["Estaciones"] };
            // The length test keeps an empty string from being split into one empty piece.
            if (HandlesDeLasEstaciones[0].Length > 0)
            {
                HandlesDeLasEstaciones = HandlesDeLasEstaciones[0].Split('_');
                foreach (var HandlesDeLasEstacion in HandlesDeLasEstaciones)
                {
                    if (long.TryParse(HandlesDeLasEstacion, out long HandleValor))
                    {
                        if (Documento.Database.TryGetObjectId(new Handle(HandleValor), out var ObjectId) && !ObjectId.IsErased)
                            Estaciones.Add(HandlesDeLasEstacion, new Estacion(this, ObjectId));
                    }
                }
            }
        }

        /// <summary>
        /// Erases all old triangles, then triangulates the XY positions of the visible stations
        /// using the stored distance and angle limits, wrapping each resulting Face in a
        /// Triangulacion. The handle string is stored even when it is empty.
        /// </summary>
        internal void GenerarTriangulaciones()
        {
            Documento.Database.DisableUndoRecording(true);
            // The old faces are erased in their own transactions before the new outer one opens.
            Triangulaciones.ForEach(T => T.Borrar());
            Triangulaciones.Clear();
            try
            {
                // Each Triangulacion constructor opens its own transaction nested inside this one,
                // and the outer Commit is what makes them final.
                using (var Transaccion = Documento.Database.TransactionManager.StartTransaction())
                {
                    var BlockTable = (BlockTable)Transaccion.GetObject(Documento.Database.BlockTableId, OpenMode.ForRead);
                    var BlockTableRecord = (BlockTableRecord)Transaccion.GetObject(BlockTable[Autodesk.AutoCAD.DatabaseServices.BlockTableRecord.ModelSpace], OpenMode.ForWrite);
                    // Z is forced to 0 so the triangulation is planar; hidden stations take no
                    // part.
                    var Puntos = Estaciones.Values.Where(E => E.Visible).Select(E => new Point3d(E.Ubicacion.X, E.Ubicacion.Y, 0)).ToList();
                    // With two or fewer visible stations no triangle is built and the list stays
                    // empty.
                    if (Puntos.Count > 2)
                    {
                        var Triangulos = BraroMex.Topografia.Triangulacion(Puntos, TriangulacionDistanciaMaxima, TriangulacionAnguloMinimo);
                        Triangulos.ForEach(F => Triangulaciones.Add(new Triangulacion(this, F)));
                    }
                    Transaccion.Commit();
                }
            }
            catch (Autodesk.AutoCAD.Runtime.Exception Excepcion) { SendException(GetExecutingAssembly(), Excepcion, this); }
            finally { Documento.Database.DisableUndoRecording(false); }

            GALDANEXPropiedades["Triangulaciones"] = string.Join("_", Triangulaciones.Select(T => T.Handle));
        }

        /// <summary>
        /// Same rules as RecuperarEstaciones: pieces that cannot be parsed, unknown handles and
        /// erased objects are skipped.
        /// </summary>
        internal void RecuperarTriangulaciones()
        {
            var HandlesDeLasTriangulaciones = new string[] { GALDANEXPropiedades["Triangulaciones"] };
            if (HandlesDeLasTriangulaciones[0].Length > 0)
            {
                HandlesDeLasTriangulaciones = HandlesDeLasTriangulaciones[0].Split('_');
                foreach (var HandlesDeLasTriangulacion in HandlesDeLasTriangulaciones)
                {
                    if (long.TryParse(HandlesDeLasTriangulacion, out long HandleValor))
                    {
                        if (Documento.Database.TryGetObjectId(new Handle(HandleValor), out var ObjectId) && !ObjectId.IsErased)
                            Triangulaciones.Add(new Triangulacion(this, ObjectId));
                    }
                }
            }
        }

        /// <summary>
        /// Builds a Voronoi diagram of the visible stations with NetTopologySuite and turns each
        /// cell into a closed Polyline. A cell is kept only if a station lies inside it, and that
        /// station is stored with the polygon. With fewer than three visible stations, no polygons
        /// are made.
        /// </summary>
        internal void GenerarPoligonosDeThiessen()
        {
            Documento.Database.DisableUndoRecording(true);
            // The old polygons are erased first, each in its own transaction.
            PoligonosDeThiessen.Values.ToList().ForEach(P => P.Borrar());
            PoligonosDeThiessen.Clear();
            try
            {
                using (var Transaccion = Documento.Database.TransactionManager.StartTransaction())
                {
                    var BlockTable = (BlockTable)Transaccion.GetObject(Documento.Database.BlockTableId, OpenMode.ForRead);
                    var BlockTableRecord = (BlockTableRecord)Transaccion.GetObject(BlockTable[Autodesk.AutoCAD.DatabaseServices.BlockTableRecord.ModelSpace], OpenMode.ForWrite);
                    // Only X and Y are used.
                    var Puntos = Estaciones.Values.Where(E => E.Visible).Select(E => new NetTopologySuite.Geometries.Point(E.Ubicacion.X, E.Ubicacion.Y)).ToArray();
                    if (Puntos.Count() > 2)
                    {
                        var VoronoiDiagramBuilder = new VoronoiDiagramBuilder();
                        VoronoiDiagramBuilder.SetSites(new MultiPoint(Puntos));
                        var GeometryFactory = new GeometryFactory(new PrecisionModel(5));
                        // GetDiagram returns one polygon cell per distinct site, bounded by a
                        // frame enlarged around the sites, so stations at the same spot share one
                        // cell.
                        var GeometryCollection = (GeometryCollection)VoronoiDiagramBuilder.GetDiagram(GeometryFactory);
                        foreach (var G in GeometryCollection.Geometries)
                        {

                            // Copies the ring's coordinates in order, including the closing one,
                            // as 2D vertices.
                            var Puntos2dPolylinea = G.Coordinates.ToList().Select(C => new Point2d(C.X, C.Y)).ToList();
                            var Polylinea = new Polyline();
                            Polylinea.Layer = Capa.Nombre;
                            for (int i = 0; i < Puntos2dPolylinea.Count; i++) Polylinea.AddVertexAt(i, Puntos2dPolylinea[i], 0, 0, 0);
                            // Closed, so the outline and its Area include the final edge back to
                            // the start.
                            Polylinea.Closed = true;
                            // Scans all stations, hidden ones too, and binds the cell to the first
                            // one that IsPointInside accepts. A cell with no station inside is
                            // never added to the drawing.
                            foreach (var Estacion in Estaciones.Values)
                            {
                                if (Polylinea.IsPointInside(Estacion.Ubicacion))
                                {
                                    // The polygon constructor appends this polyline to model space
                                    // inside its own nested transaction.
                                    var PoligonoDeThiessen = new PoligonoDeThiessen(this, Polylinea, Estacion);
                                    PoligonosDeThiessen.Add(PoligonoDeThiessen.Handle, PoligonoDeThiessen);
                                    break;
                                }
                            }

                        }
                    }
                    Transaccion.Commit();
                }
            }
            catch (Autodesk.AutoCAD.Runtime.Exception Excepcion) { SendException(GetExecutingAssembly(), Excepcion, this); }
            finally { Documento.Database.DisableUndoRecording(false); }

            // Stores the handles of only the polygons actually created.
            GALDANEXPropiedades["PoligonosDeThiessen"] = string.Join("_", PoligonosDeThiessen.Values.Select(P => P.Handle));
        }

        /// <summary>
        /// Same rules as RecuperarEstaciones; the station link of each polygon is not resolved here
        /// but on first access.
        /// </summary>
        internal void RecuperarPoligonosDeThiessen()
        {
            var HandlesDeLosPoligonosDeThiessen = new string[] { GALDANEXPropiedades["PoligonosDeThiessen"] };
            if (HandlesDeLosPoligonosDeThiessen[0].Length > 0)
            {
                HandlesDeLosPoligonosDeThiessen = HandlesDeLosPoligonosDeThiessen[0].Split('_');
                foreach (var HandlesDeLosPoligonoDeThiessen in HandlesDeLosPoligonosDeThiessen)
                {
                    if (long.TryParse(HandlesDeLosPoligonoDeThiessen, out long HandleValor))
                    {
                        if (Documento.Database.TryGetObjectId(new Handle(HandleValor), out var ObjectId) && !ObjectId.IsErased)
                            PoligonosDeThiessen.Add(HandlesDeLosPoligonoDeThiessen, new PoligonoDeThiessen(this, ObjectId));
                    }
                }
            }
        }

        /// <summary>
        /// Delegates to each cloud-level cuenca only; cuencas linked to single stations are not
        /// included.
        /// </summary>
        internal void GenerarAreasDeInfluencia() => Cuencas.ForEach(C => C.GenerarAreasDeInfluencia());

        /// <summary>
        /// Deletes the cloud. It erases the carrier DBText, detaches the precipitation method from
        /// linked cuencas, then erases every station, triangle and polygon. Last it deletes the
        /// flag list, the layer and the styles it owns, and returns itself.
        /// </summary>
        internal NubeDeEstaciones Borrar()
        {
            Documento.Database.DisableUndoRecording(true);
            // Erase protection is lifted only for this transaction and restored in finally.
            Documento.EraseProtection.Disable();
            try
            {
                using (var Transaccion = Documento.Database.TransactionManager.StartTransaction())
                {
                    DBText = Transaccion.GetObject(DBText.ObjectId, OpenMode.ForWrite) as DBText;
                    DBText.Erase();
                    Transaccion.Commit();
                }
            }
            catch (Autodesk.AutoCAD.Runtime.Exception Excepcion) { SendException(GetExecutingAssembly(), Excepcion, this); }
            finally
            {
                Documento.Database.DisableUndoRecording(false);
                Documento.EraseProtection.Enable();
            }

            // Cuencas still resolves here, because it matches by reference to this instance rather
            // than through the erased DBText.
            Cuencas.ForEach(C => C.QuitarMetodoDePrecipitacion());

            // ToList takes a snapshot before erasing, and each collection is cleared afterwards so
            // no stale wrappers remain.
            Estaciones.Values.ToList().ForEach(E => E.Borrar()); Estaciones.Clear();
            Triangulaciones.ForEach(T => T.Borrar()); Triangulaciones.Clear();
            PoligonosDeThiessen.Values.ToList().ForEach(P => P.Borrar()); PoligonosDeThiessen.Clear();
            EstadosSeleccionados.Borrar();
            // The layer and styles are removed after every entity that used them is gone.
            Capa.Borrar();
            EstiloDePuntos.Borrar();
            EstiloDeNombres.Borrar();
            EstiloDeClaves.Borrar();
            EstiloDeTriangulacion.Borrar();
            EstiloDePoligonos.Borrar();
            EstiloDeTextoDeNombres.Borrar();
            EstiloDeTextoDeClaves.Borrar();

            return this;
        }

        /// <summary>
        /// Tells whether a picked entity belongs to this cloud: a station point or either of its
        /// labels, a triangle face, or a polygon outline. The hidden DBText is not checked.
        /// </summary>
        internal bool Contiene(ObjectId ObjectId)
        {
            return
                Estaciones.Values.ToList().Exists(E => E.Contiene(ObjectId)) ||
                Triangulaciones.Exists(T => T.ObjectId.Equals(ObjectId)) ||
                PoligonosDeThiessen.Values.ToList().Exists(P => P.ObjectId.Equals(ObjectId));
        }

        /// <summary>
        /// Command entry that asks whether to insert or modify. Insert shows the station form, then
        /// the design form sized by the chosen station count, and creates the cloud only if both
        /// return OK. Modify lets the user pick a cloud and refuses when a cuenca with a regulation
        /// system is linked to it or to any of its stations; otherwise it applies the map form and
        /// regenerates.
        /// </summary>
        internal static void InsertarEstaciones(Documento Documento)
        {
            // Any status other than OK ends the command without changes.
            var Palabla = Documento.IndicaPalabra("¿Que deseas realizar?", new string[] { "Insertar", "Modificar" }, "Insertar");
            if (Palabla.Status == PromptStatus.OK)
            {
                switch (Palabla.StringResult)
                {
                    case "Insertar":
                        var FormularioParaNubeDeEstaciones = new FormularioParaNubeDeEstaciones(Documento, null);
                        if (FormularioParaNubeDeEstaciones.ShowDialog() == DialogResult.OK)
                        {
                            var FormularioParaDiseñoDeNubeDeEstaciones = new FormularioParaDiseñoDeNubeDeEstaciones(Documento);
                            // Reconocer receives the number of stations chosen in the first form
                            // and returns the dialog to show.
                            if (FormularioParaDiseñoDeNubeDeEstaciones.Reconocer(FormularioParaNubeDeEstaciones.Estaciones.Count).ShowDialog() == DialogResult.OK)
                            {
                                Documento.CrearNubeDeEstaciones(FormularioParaDiseñoDeNubeDeEstaciones, FormularioParaNubeDeEstaciones);
                                // Zooms to the drawing extents so the new entities are on screen.
                                Documento.Comando("ZOOM", "E");
                            }
                        }
                        break;
                    case "Modificar":
                        var PromptEntityResult = Documento.SeleccionaNubeDeEstaciones("Seleccione cualquier elemento de la Nube:", "Debe seleccionar cualquier elemento de la Nube:");
                        // When the selection helper returns no cloud, the command does nothing.
                        if (PromptEntityResult.Item1 != null)
                        {
                            var NubeDeEstaciones = PromptEntityResult.Item1;
                            // Only links with a regulation system block modification here, whereas
                            // Eliminar blocks on any link.
                            if (NubeDeEstaciones.TieneCuencas && NubeDeEstaciones.TieneSistemaDeRegulacion)
                            {
                                var ListaDeCuencas = string.Join(Environment.NewLine, NubeDeEstaciones.Cuencas.Select(C => "Cuenca [" + C.Sufijo + "]"));
                                var Mensaje = "La Nube de Estaciones [" + NubeDeEstaciones.Sufijo + "] esta vinculada a la(s) siguiente(s) Cuenca(s): " + Environment.NewLine + Environment.NewLine + ListaDeCuencas + Environment.NewLine + Environment.NewLine + "Debe quitar los vínculos para poder modificarla.";
                                MyMessageBox.Show("Nube de Estaciones", Mensaje, MyMessageBoxIcon.Information);
                                return;
                            }
                            else
                            {
                                // Stops at the first station whose cuencas include a regulation
                                // system and names that station in the message.
                                foreach (var Estacion in NubeDeEstaciones.Estaciones.Values)
                                {
                                    if (Estacion.TieneCuencas && Estacion.TieneSistemaDeRegulacion)
                                    {
                                        var ListaDeCuencas = string.Join(Environment.NewLine, Estacion.Cuencas.Select(C => "Cuenca [" + C.Sufijo + "]"));
                                        var Mensaje = "La Estación [" + Estacion.Nombre + "] esta vinculada a la(s) siguiente(s) Cuenca(s): " + Environment.NewLine + Environment.NewLine + ListaDeCuencas + Environment.NewLine + Environment.NewLine + "Debe quitar los vínculos para poder modificarla.";
                                        MyMessageBox.Show("Estación", Mensaje, MyMessageBoxIcon.Information);
                                        return;
                                    }
                                }

                                // The form is given the existing cloud, whereas the insert path
                                // passes null.
                                var FormularioParaNubeDeEstaciones2 = new FormularioParaNubeDeEstaciones(Documento, NubeDeEstaciones);
                                if (FormularioParaNubeDeEstaciones2.ShowDialog() == DialogResult.OK)
                                {
                                    // Only map and filter settings change here; the suffix and the
                                    // styles are edited through Configurar.
                                    NubeDeEstaciones.FijarProyecto = FormularioParaNubeDeEstaciones2.FijarProyecto;
                                    NubeDeEstaciones.Ubicacion = FormularioParaNubeDeEstaciones2.Ubicacion;
                                    NubeDeEstaciones.Zoom = FormularioParaNubeDeEstaciones2.Zoom;
                                    NubeDeEstaciones.Proveedor = FormularioParaNubeDeEstaciones2.Proveedor;
                                    NubeDeEstaciones.Tipo = FormularioParaNubeDeEstaciones2.Tipo;
                                    NubeDeEstaciones.MostrarTodasLasEstaciones = FormularioParaNubeDeEstaciones2.MostrarTodasLasEstaciones;
                                    NubeDeEstaciones.MostrarLasEstacionesSuspendidas = FormularioParaNubeDeEstaciones2.MostrarLasEstacionesSuspendidas;
                                    // Flags are overwritten by index, so the stored list needs at
                                    // least as many entries as the form reports.
                                    for (int i = 0; i < FormularioParaNubeDeEstaciones2.EstadosSeleccionados.Count; i++) NubeDeEstaciones.EstadosSeleccionados[i] = FormularioParaNubeDeEstaciones2.EstadosSeleccionados[i];
                                    NubeDeEstaciones.Radio = FormularioParaNubeDeEstaciones2.Radio;
                                    // Same order as creation, plus influence areas, because
                                    // cuencas may already be linked.
                                    NubeDeEstaciones.GenerarEstaciones(FormularioParaNubeDeEstaciones2.Estaciones);
                                    NubeDeEstaciones.GenerarTriangulaciones();
                                    NubeDeEstaciones.GenerarPoligonosDeThiessen();
                                    NubeDeEstaciones.GenerarAreasDeInfluencia();

                                    // After regeneration, refreshes the tramo of every cuenca tied
                                    // to a station of this cloud, then that of every cuenca tied
                                    // to the cloud itself.
                                    NubeDeEstaciones.Estaciones.Values.ToList().Where(E => E.TieneCuencas).SelectMany(E => E.Cuencas).Where(C => C.TieneTramo).ToList().ForEach(C => C.Tramo.Actualizar());
                                    NubeDeEstaciones.Cuencas.Where(C => C.TieneTramo).ToList().ForEach(C => C.Tramo.Actualizar());

                                    Documento.Comando("ZOOM", "E");
                                }
                            }
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Lets the user pick a cloud and edit its design. On OK it restyles every child, keeping
        /// or discarding user edits as the form reports.
        /// </summary>
        internal static void Configurar(Documento Documento)
        {
            var PromptEntityResult = Documento.SeleccionaNubeDeEstaciones("Seleccione cualquier elemento de la Nube:", "Debe seleccionar cualquier elemento de la Nube:");
            if (PromptEntityResult.Item1 != null)
            {
                var NubeDeEstaciones = PromptEntityResult.Item1;
                var FormularioParaDiseñoDeNubeDeEstaciones = new FormularioParaDiseñoDeNubeDeEstaciones(Documento);
                if (FormularioParaDiseñoDeNubeDeEstaciones.Modificar(NubeDeEstaciones).ShowDialog() == DialogResult.OK)
                    NubeDeEstaciones.Actualizar(FormularioParaDiseñoDeNubeDeEstaciones.ConservarCambiosDeUsuario);
            }
        }

        /// <summary>
        /// Deletes one picked station. Any linked cuenca blocks the deletion, regardless of
        /// regulation systems. When one visible station or none would be counted, the whole cloud
        /// is offered for deletion instead.
        /// </summary>
        internal static void EliminarEstacion(Documento Documento)
        {
            var PromptEntityResult = Documento.SeleccionaEstacion("Seleccione una estación:", "Debe seleccionar una estación:");
            if (PromptEntityResult.Item1 != null)
            {
                var Estacion = PromptEntityResult.Item1;
                if (Estacion.TieneCuencas)
                {
                    var ListaDeCuencas = string.Join(Environment.NewLine, Estacion.Cuencas.Select(C => "Cuenca [" + C.Sufijo + "]"));
                    var Mensaje = "La Estación [" + Estacion.Nombre + "] esta vinculada a la(s) siguiente(s) Cuenca(s): " + Environment.NewLine + Environment.NewLine + ListaDeCuencas + Environment.NewLine + Environment.NewLine + "Debe quitar los vínculos para poder eliminarla.";
                    MyMessageBox.Show("Estación", Mensaje, MyMessageBoxIcon.Information);
                    return;
                }
                else
                {
                    var NubeDeEstaciones = Estacion.NubeDeEstaciones;
                    var Estaciones = NubeDeEstaciones.Estaciones.Values.Where(E => E.Visible).ToList();
                    // Counts visible stations only: with 2 visible, the station alone is removed;
                    // with 1, the cloud is.
                    if (Estaciones.Count > 1)
                    {
                        var Respuesta = MyMessageBox.Show("Estación", "¿Realmente desea eliminar la Estación [" + Estacion.Nombre + "]?" + MyMessageBox.NewLineX2 + "Perteneciente a la Nube de Estaciones [" + NubeDeEstaciones.Sufijo + "].", MyMessageBoxIcon.Question, MyMessageBoxButtons.YesNo);
                        // The instance method then rebuilds triangles, polygons and influence
                        // areas.
                        if (Respuesta == DialogResult.Yes) NubeDeEstaciones.EliminarEstacion(Estacion);
                    }
                    else
                    {
                        var Respuesta = MyMessageBox.Show("Nube de Estaciones", "¿Realmente desea eliminar la Nube de Estaciones [" + NubeDeEstaciones.Sufijo + "]?", MyMessageBoxIcon.Question, MyMessageBoxButtons.YesNo);
                        if (Respuesta == DialogResult.Yes) Documento.BorrarNubeDeEstaciones(NubeDeEstaciones);
                    }
                }
            }
        }

        /// <summary>
        /// Deletes a picked cloud after confirmation. It refuses if any cuenca is linked to the
        /// cloud or to any of its stations, regardless of regulation systems.
        /// </summary>
        internal static void Eliminar(Documento Documento)
        {
            var PromptEntityResult = Documento.SeleccionaNubeDeEstaciones("Seleccione cualquier elemento de la Nube:", "Debe seleccionar cualquier elemento de la Nube:");
            if (PromptEntityResult.Item1 != null)
            {
                var NubeDeEstaciones = PromptEntityResult.Item1;
                if (NubeDeEstaciones.TieneCuencas)
                {
                    string ListaDeCuencas = string.Join(Environment.NewLine, NubeDeEstaciones.Cuencas.Select(C => "Cuenca [" + C.Sufijo + "]"));
                    var Mensaje = "La Nube de Estaciones [" + NubeDeEstaciones.Sufijo + "] esta vinculada a la(s) siguiente(s) Cuenca(s): " + Environment.NewLine + Environment.NewLine + ListaDeCuencas + Environment.NewLine + Environment.NewLine + "Debe quitar los vínculos para poder eliminarla.";
                    MyMessageBox.Show("Nube de Estaciones", Mensaje, MyMessageBoxIcon.Information);
                    return;
                }
                else
                {
                    foreach (var Estacion in NubeDeEstaciones.Estaciones.Values)
                    {
                        if (Estacion.TieneCuencas)
                        {
                            string ListaDeCuencas = string.Join(Environment.NewLine, Estacion.Cuencas.Select(C => "Cuenca [" + C.Sufijo + "]"));
                            var Mensaje = "La Estación [" + Estacion.Nombre + "] esta vinculada a la(s) siguiente(s) Cuenca(s): " + Environment.NewLine + Environment.NewLine + ListaDeCuencas + Environment.NewLine + Environment.NewLine + "Debe quitar los vínculos para poder eliminarla.";
                            MyMessageBox.Show("Estación", Mensaje, MyMessageBoxIcon.Information);
                            return;
                        }
                    }

                    var Respuesta = MyMessageBox.Show("Nube de Estaciones", "¿Realmente desea eliminar la Nube de Estaciones [" + NubeDeEstaciones.Sufijo + "]?", MyMessageBoxIcon.Question, MyMessageBoxButtons.YesNo);
                    // Removal goes through Documento.BorrarNubeDeEstaciones, the same call
                    // EliminarEstacion uses for a whole cloud.
                    if (Respuesta == DialogResult.Yes) Documento.BorrarNubeDeEstaciones(NubeDeEstaciones);
                }
            }
        }

        /// <summary>
        /// One station of the cloud. A DBPoint carries its stored catalogue data, the parameters A,
        /// B, C, F, P602 and P610 used by the rainfall formulas, and three child lists. Name and
        /// key labels are attached, and its HandlePadre is the cloud's handle.
        /// </summary>
        internal class Estacion : GALDANEXObjeto
        {
            /// <summary>
            /// Point entity whose position is the station location and whose visibility decides
            /// whether the station takes part in triangulation and polygons.
            /// </summary>
            private DBPoint DBPoint;
            internal NubeDeEstaciones NubeDeEstaciones;
            internal Documento Documento;

            internal const string HTPDUTipo = "ZenviToNubeDeEstacionesEstacion";

            internal override string GALDANEXTipo { get { return HTPDUTipo; } }
            internal override string HandlePadre { get { return NubeDeEstaciones.Handle; } }

            internal override DBObject DBObject { get { return DBPoint; } }

            /// <summary>
            /// Durations in minutes, 5 to 60 in steps of 5 when the station is created.
            /// </summary>
            internal GALDANEXLista<int> Minutos;
            /// <summary>
            /// Return periods in years, twelve values from 2 to 5000 when the station is created.
            /// </summary>
            internal GALDANEXLista<int> TiemposDeRetorno;
            /// <summary>
            /// Date and precipitation pairs copied from the catalogue station.
            /// </summary>
            internal GALDANEXLista<Tuple<DateTime, double>> RegistrosPluviales;
            internal EtiquetaDeClaveClass EtiquetaDeClave;
            internal EtiquetaDeNombreClass EtiquetaDeNombre;

            /// <summary>
            /// Keys stored for each station. The two Etiqueta keys hold the labels' handles, and
            /// the three list keys hold the handles of Minutos, TiemposDeRetorno and
            /// RegistrosPluviales.
            /// </summary>
            protected override ObservableDictionary<string, string> DiccionarioDeGALDANEXPropiedades
            {
                get
                {
                    var Diccionario = new ObservableDictionary<string, string>();

                    Diccionario.Add("A", "0.00");
                    Diccionario.Add("Agregada", "false");
                    Diccionario.Add("Altitud", "0.00");
                    Diccionario.Add("AñoSeleccionado", "0");
                    Diccionario.Add("B", "0.00");
                    Diccionario.Add("C", "0.00");
                    Diccionario.Add("Clave", string.Empty);
                    Diccionario.Add("Estado", string.Empty);
                    Diccionario.Add("F", "0.00");
                    Diccionario.Add("FactorDeCorreccion", "1.13");
                    Diccionario.Add("FactorDeConveccionR", "0.65");
                    Diccionario.Add("Latitud", "0.00");
                    Diccionario.Add("Longitud", "0.00");
                    Diccionario.Add("Municipio", string.Empty);
                    Diccionario.Add("MetodoDeAjusteSeleccionado", "0");
                    Diccionario.Add("MediaDePrecipitacion", "0.00");
                    Diccionario.Add("DesviacionEstandarDePrecipitaciones", "0.00");
                    Diccionario.Add("MediaDeLogaritmosPrecipitaciones", "0.00");
                    Diccionario.Add("DesviacionEstandarDeLogaritmosPrecipitaciones", "0.00");
                    Diccionario.Add("Nombre", string.Empty);
                    Diccionario.Add("Operando", "true");
                    Diccionario.Add("P602", "0.00");
                    Diccionario.Add("P610", "0.00");
                    Diccionario.Add("RH", string.Empty);
                    Diccionario.Add("UsarFactorDeConveccionR", "false");
                    Diccionario.Add("UsarIntensidadChengLungChen", "true");
                    Diccionario.Add("TiempoDeConcentracionMinimo", "5.0");
                    Diccionario.Add("TiempoDeRetorno", "10.0");
                    Diccionario.Add("RegistrosPluviales", string.Empty);
                    Diccionario.Add("Minutos", string.Empty);
                    Diccionario.Add("TiemposDeRetorno", string.Empty);
                    Diccionario.Add("EtiquetaDeNombre", string.Empty);
                    Diccionario.Add("EtiquetaDeClave", string.Empty);

                    return Diccionario;
                }
            }

            /// <summary>
            /// Parsed with the default TryParse, which uses the current culture; unreadable text is
            /// reset to "0".
            /// </summary>
            internal double A
            {
                get
                {
                    if (double.TryParse(GALDANEXPropiedades["A"], out var Valor)) return Valor;
                    else return Convert.ToDouble(GALDANEXPropiedades["A"] = "0");
                }
                set { GALDANEXPropiedades["A"] = Convert.ToString(value); }
            }

            internal bool Agregada
            {
                get
                {
                    if (bool.TryParse(GALDANEXPropiedades["Agregada"], out var Valor)) return Valor;
                    else return Convert.ToBoolean(GALDANEXPropiedades["Agregada"] = "false");
                }

                set { GALDANEXPropiedades["Agregada"] = Convert.ToString(value); }
            }

            /// <summary>
            /// Read-only; the creation constructor writes it once as Convert.ToString of the
            /// catalogue value.
            /// </summary>
            internal double Altitud
            {
                get
                {
                    if (double.TryParse(GALDANEXPropiedades["Altitud"], out var Valor)) return Valor;
                    else return Convert.ToDouble(GALDANEXPropiedades["Altitud"] = "0.0");
                }
            }

            internal int AñoSeleccionado
            {
                get
                {
                    if (int.TryParse(GALDANEXPropiedades["AñoSeleccionado"], out var Valor)) return Valor;
                    else return Convert.ToInt32(GALDANEXPropiedades["AñoSeleccionado"] = "0");
                }
                set { GALDANEXPropiedades["AñoSeleccionado"] = Convert.ToString(value); }
            }

            internal double B
            {
                get
                {
                    if (double.TryParse(GALDANEXPropiedades["B"], out var Valor)) return Valor;
                    else return Convert.ToDouble(GALDANEXPropiedades["B"] = "0.0");
                }
                set { GALDANEXPropiedades["B"] = Convert.ToString(value); }
            }

            internal double C
            {
                get
                {
                    if (double.TryParse(GALDANEXPropiedades["C"], out var Valor)) return Valor;
                    else return Convert.ToDouble(GALDANEXPropiedades["C"] = "0.0");
                }
                set { GALDANEXPropiedades["C"] = Convert.ToString(value); }
            }

            /// <summary>
            /// Written once from the catalogue. GenerarEstaciones matches stations by this value,
            /// and Actualizar uses it to find the station again in BraroMex.Hidrologia.Estaciones.
            /// </summary>
            internal int Clave
            {
                get
                {
                    if (int.TryParse(GALDANEXPropiedades["Clave"], out var Valor)) return Valor;
                    else return Convert.ToInt32(GALDANEXPropiedades["Clave"]);
                }
            }

            /// <summary>
            /// Uses NumberStyles.Float with the current culture, like the cloud's triangulation
            /// settings, and writes Convert.ToString(1.13) back on failure.
            /// </summary>
            internal double FactorDeCorreccion
            {
                get
                {
                    if (double.TryParse(GALDANEXPropiedades["FactorDeCorreccion"], NumberStyles.Float, CultureInfo.CurrentCulture, out var Valor)) return Valor;
                    else return Convert.ToDouble(GALDANEXPropiedades["FactorDeCorreccion"] = Convert.ToString(1.13));
                }
                set { GALDANEXPropiedades["FactorDeCorreccion"] = Convert.ToString(value); }
            }

            internal double FactorDeConveccionR
            {
                get
                {
                    if (double.TryParse(GALDANEXPropiedades["FactorDeConveccionR"], NumberStyles.Float, CultureInfo.CurrentCulture, out var Valor)) return Valor;
                    else return Convert.ToDouble(GALDANEXPropiedades["FactorDeConveccionR"] = Convert.ToString(0.65));
                }
                set { GALDANEXPropiedades["FactorDeConveccionR"] = Convert.ToString(value); }
            }

            internal string Estado => GALDANEXPropiedades["Estado"];

            internal double F
            {
                get
                {
                    if (double.TryParse(GALDANEXPropiedades["F"], out var Valor)) return Valor;
                    else return Convert.ToDouble(GALDANEXPropiedades["F"] = "0.0");
                }
                set { GALDANEXPropiedades["F"] = Convert.ToString(value); }
            }

            /// <summary>
            /// Rainfall intensity for a duration in minutes and a return period in years. Durations
            /// below TiempoDeConcentracionMinimo are raised to it; with the default, 3 becomes 5. A
            /// missing period takes the cloud's PeriodoDeRetorno, not this station's
            /// TiempoDeRetorno. In both branches the result equals PrecipitacionDeLluvia × 60 /
            /// minutes, which is depth per hour.
            /// </summary>
            internal double IntensidadDeLluvia(double Minutos, double Años = double.NaN)
            {
                if (Minutos < TiempoDeConcentracionMinimo) Minutos = TiempoDeConcentracionMinimo;
                if (double.IsNaN(Años)) Años = NubeDeEstaciones.PeriodoDeRetorno;
                // With F = 2 and Años = 10 the log term is log10(10^0 · 10^1) = 1. The Minutos
                // factors cancel, leaving A·P610/(Minutos+B)^C.
                if (UsarIntensidadChengLungChen)
                    return A * P610 * Math.Log10(Math.Pow(10, 2 - F) * Math.Pow(Convert.ToDouble(Años), F - 1)) * Minutos / Math.Pow(Minutos + B, C) / Minutos;
                else
                    return (0.35 * Math.Log(Años) + 0.76) * ((0.54 * Math.Pow(Minutos, 0.25) - 0.5) * P602) / (Minutos / 60);
            }

            /// <summary>
            /// Rainfall depth for a duration, with the same clamping and default period as
            /// IntensidadDeLluvia. Second-branch example: with Años 10, Minutos 60 and P602 50, the
            /// factor 0.35·ln 10 + 0.76 ≈ 1.566 multiplies (0.54·60^0.25 − 0.5)·50 ≈ 50.15, giving
            /// about 78.5.
            /// </summary>
            internal double PrecipitacionDeLluvia(double Minutos, double Años = double.NaN)
            {
                if (Minutos < TiempoDeConcentracionMinimo) Minutos = TiempoDeConcentracionMinimo;
                if (double.IsNaN(Años)) Años = NubeDeEstaciones.PeriodoDeRetorno;
                // First branch with Años 10, F 2 and Minutos 60: the log term is 1, so the result
                // is A·P610·60/(60·(60+B)^C), that is A·P610/(60+B)^C.
                if (UsarIntensidadChengLungChen)
                    return (A * P610 * Math.Log10(Math.Pow(10, 2 - F) * Math.Pow(Años, F - 1))) * Minutos / (60 * Math.Pow(Minutos + B, C));
                else
                    return (0.35 * Math.Log(Años) + 0.76) * ((0.54 * Math.Pow(Minutos, 0.25) - 0.5) * P602);
            }

            /// <summary>
            /// Read-only catalogue value; the drawing position comes from Ubicacion instead.
            /// </summary>
            internal double Latitud
            {
                get
                {
                    if (double.TryParse(GALDANEXPropiedades["Latitud"], out var Valor)) return Valor;
                    else return Convert.ToDouble(GALDANEXPropiedades["Latitud"] = "0");
                }
            }

            internal double Longitud
            {
                get
                {
                    if (double.TryParse(GALDANEXPropiedades["Longitud"], out var Valor)) return Valor;
                    else return Convert.ToDouble(GALDANEXPropiedades["Longitud"] = "0");
                }
            }

            internal string Municipio => GALDANEXPropiedades["Municipio"];

            internal int MetodoDeAjusteSeleccionado
            {
                get
                {
                    if (int.TryParse(GALDANEXPropiedades["MetodoDeAjusteSeleccionado"], out var Valor)) return Valor;
                    else return Convert.ToInt32(GALDANEXPropiedades["MetodoDeAjusteSeleccionado"] = "0");
                }
                set { GALDANEXPropiedades["MetodoDeAjusteSeleccionado"] = Convert.ToString(value); }
            }

            internal double MediaDePrecipitacion
            {
                get
                {
                    if (double.TryParse(GALDANEXPropiedades["MediaDePrecipitacion"], out var Valor)) return Valor;
                    else return Convert.ToDouble(GALDANEXPropiedades["MediaDePrecipitacion"] = "0.0");
                }
                set { GALDANEXPropiedades["MediaDePrecipitacion"] = Convert.ToString(value); }
            }

            internal double DesviacionEstandarDePrecipitaciones
            {
                get
                {
                    if (double.TryParse(GALDANEXPropiedades["DesviacionEstandarDePrecipitaciones"], out var Valor)) return Valor;
                    else return Convert.ToDouble(GALDANEXPropiedades["DesviacionEstandarDePrecipitaciones"] = "0.0");
                }
                set { GALDANEXPropiedades["DesviacionEstandarDePrecipitaciones"] = Convert.ToString(value); }
            }

            internal double MediaDeLogaritmosPrecipitaciones
            {
                get
                {
                    if (double.TryParse(GALDANEXPropiedades["MediaDeLogaritmosPrecipitaciones"], out var Valor)) return Valor;
                    else return Convert.ToDouble(GALDANEXPropiedades["MediaDeLogaritmosPrecipitaciones"] = "0.0");
                }
                set { GALDANEXPropiedades["MediaDeLogaritmosPrecipitaciones"] = Convert.ToString(value); }
            }

            internal double DesviacionEstandarDeLogaritmosPrecipitaciones
            {
                get
                {
                    if (double.TryParse(GALDANEXPropiedades["DesviacionEstandarDeLogaritmosPrecipitaciones"], out var Valor)) return Valor;
                    else return Convert.ToDouble(GALDANEXPropiedades["DesviacionEstandarDeLogaritmosPrecipitaciones"] = "0.0");
                }
                set { GALDANEXPropiedades["DesviacionEstandarDeLogaritmosPrecipitaciones"] = Convert.ToString(value); }
            }

            internal string Nombre => GALDANEXPropiedades["Nombre"];

            /// <summary>
            /// Read with Convert.ToBoolean and no fallback; the text comes from Convert.ToString of
            /// the catalogue flag.
            /// </summary>
            internal bool Operando => Convert.ToBoolean(GALDANEXPropiedades["Operando"]);

            internal double P602
            {
                get
                {
                    if (double.TryParse(GALDANEXPropiedades["P602"], out var Valor)) return Valor;
                    else return Convert.ToDouble(GALDANEXPropiedades["P602"] = "0.0");
                }
                set { GALDANEXPropiedades["P602"] = Convert.ToString(value); }
            }

            internal double P610
            {
                get
                {
                    if (double.TryParse(GALDANEXPropiedades["P610"], out var Valor)) return Valor;
                    else return Convert.ToDouble(GALDANEXPropiedades["P610"] = "0.0");
                }
                set { GALDANEXPropiedades["P610"] = Convert.ToString(value); }
            }

            internal string RH => GALDANEXPropiedades["RH"];

            /// <summary>
            /// Live position of the DBPoint. The labels, the triangulation and the Thiessen
            /// matching all read it.
            /// </summary>
            internal Point3d Ubicacion => DBPoint.Position;

            internal bool UsarFactorDeConveccionR
            {
                get
                {
                    if (bool.TryParse(GALDANEXPropiedades["UsarFactorDeConveccionR"], out var Valor)) return Valor;
                    else return Convert.ToBoolean(GALDANEXPropiedades["UsarFactorDeConveccionR"] = "false");
                }
                set { GALDANEXPropiedades["UsarFactorDeConveccionR"] = Convert.ToString(value); }
            }

            /// <summary>
            /// Selects the formula in both rainfall methods; unreadable text resets to "true".
            /// </summary>
            internal bool UsarIntensidadChengLungChen
            {
                get
                {
                    if (bool.TryParse(GALDANEXPropiedades["UsarIntensidadChengLungChen"], out var Valor)) return Valor;
                    else return Convert.ToBoolean(GALDANEXPropiedades["UsarIntensidadChengLungChen"] = "true");
                }

                set { GALDANEXPropiedades["UsarIntensidadChengLungChen"] = Convert.ToString(value); }
            }

            /// <summary>
            /// Read from the point entity, so hiding the point excludes the station from the next
            /// triangulation and Voronoi build.
            /// </summary>
            internal bool Visible => DBPoint.Visible;

            /// <summary>
            /// Lower bound in minutes applied to every duration in the rainfall methods.
            /// </summary>
            internal double TiempoDeConcentracionMinimo
            {
                get
                {
                    if (double.TryParse(GALDANEXPropiedades["TiempoDeConcentracionMinimo"], NumberStyles.Float, CultureInfo.CurrentCulture, out var Valor)) return Valor;
                    else return Convert.ToDouble(GALDANEXPropiedades["TiempoDeConcentracionMinimo"] = Convert.ToString(5.0));
                }
                set { GALDANEXPropiedades["TiempoDeConcentracionMinimo"] = Convert.ToString(value); }
            }

            /// <summary>
            /// Stored for each station; the rainfall methods default to the cloud's
            /// PeriodoDeRetorno instead of this value.
            /// </summary>
            internal double TiempoDeRetorno
            {
                get
                {
                    if (double.TryParse(GALDANEXPropiedades["TiempoDeRetorno"], NumberStyles.Float, CultureInfo.CurrentCulture, out var Valor)) return Valor;
                    else return Convert.ToDouble(GALDANEXPropiedades["TiempoDeRetorno"] = Convert.ToString(10.0));
                }
                set { GALDANEXPropiedades["TiempoDeRetorno"] = Convert.ToString(value); }
            }

            internal bool TieneCuencas => Cuencas.Count > 0;

            /// <summary>
            /// Cuencas that refer to this exact instance as their station, recomputed on each
            /// access.
            /// </summary>
            internal List<Cuenca> Cuencas => Documento.Cuencas.Values.Where(C => C.TieneEstacion && ReferenceEquals(C.Estacion, this)).ToList();

            internal bool TieneSistemaDeRegulacion => Cuencas.Exists(C => C.TieneSistemaDeRegulacion);

            /// <summary>
            /// Creation path from a catalogue station. It adds a DBPoint at the station's X and Y
            /// on the cloud's layer with the point style, copies the catalogue fields, and creates
            /// the duration, return-period and record lists. It then derives regional variables and
            /// creates both labels. The labels come last because they read Clave, Nombre, Ubicacion
            /// and Visible.
            /// </summary>
            internal Estacion(NubeDeEstaciones NubeDeEstaciones, BraroMex.Hidrologia.Estacion Estacion) : base(NubeDeEstaciones.Documento)
            {
                this.Documento = NubeDeEstaciones.Documento;
                this.NubeDeEstaciones = NubeDeEstaciones;
                Documento.Database.DisableUndoRecording(true);
                try
                {
                    using (var Transaccion = Documento.Database.TransactionManager.StartTransaction())
                    {
                        var BlockTable = (BlockTable)Transaccion.GetObject(Documento.Database.BlockTableId, OpenMode.ForRead);
                        var BlockTableRecord = (BlockTableRecord)Transaccion.GetObject(BlockTable[Autodesk.AutoCAD.DatabaseServices.BlockTableRecord.ModelSpace], OpenMode.ForWrite);
                        // Z is forced to 0, matching the planar triangulation.
                        DBPoint = new DBPoint(new Point3d(Estacion.X, Estacion.Y, 0));
                        DBPoint.Layer = NubeDeEstaciones.Capa.Nombre;
                        NubeDeEstaciones.EstiloDePuntos.Aplicar(DBPoint);
                        BlockTableRecord.AppendEntity(DBPoint);
                        Transaccion.AddNewlyCreatedDBObject(DBPoint, true);
                        Transaccion.Commit();
                    }
                }
                catch (Autodesk.AutoCAD.Runtime.Exception Excepcion) { SendException(GetExecutingAssembly(), Excepcion, this); }
                finally { Documento.Database.DisableUndoRecording(false); }
                // Runs once the point exists and before any of the property writes that follow.
                InicializarGALDANEXPropiedades();

                GALDANEXPropiedades["Altitud"] = Convert.ToString(Estacion.Altitud);
                GALDANEXPropiedades["Agregada"] = Convert.ToString(Estacion.Agregada);
                GALDANEXPropiedades["Clave"] = Convert.ToString(Estacion.Clave);
                // The state and municipality are stored as names only.
                GALDANEXPropiedades["Estado"] = Estacion.Municipio.Estado.Nombre;
                GALDANEXPropiedades["Latitud"] = Convert.ToString(Estacion.Latitud);
                GALDANEXPropiedades["Longitud"] = Convert.ToString(Estacion.Longitud);
                GALDANEXPropiedades["Municipio"] = Estacion.Municipio.Nombre;
                GALDANEXPropiedades["Nombre"] = Estacion.Nombre;
                GALDANEXPropiedades["Operando"] = Convert.ToString(Estacion.Operando);
                GALDANEXPropiedades["RH"] = Estacion.RH;

                // Each list is created empty and its handle stored before any items are added.
                GALDANEXPropiedades["RegistrosPluviales"] = (RegistrosPluviales = new GALDANEXLista<Tuple<DateTime, double>>(this.Documento, "")).Handle;
                GALDANEXPropiedades["Minutos"] = (Minutos = new GALDANEXLista<int>(this.Documento, "")).Handle;
                Minutos.Add(5);
                Minutos.Add(10);
                Minutos.Add(15);
                Minutos.Add(20);
                Minutos.Add(25);
                Minutos.Add(30);
                Minutos.Add(35);
                Minutos.Add(40);
                Minutos.Add(45);
                Minutos.Add(50);
                Minutos.Add(55);
                Minutos.Add(60);
                GALDANEXPropiedades["TiemposDeRetorno"] = (TiemposDeRetorno = new GALDANEXLista<int>(this.Documento, "")).Handle;
                TiemposDeRetorno.Add(2);
                TiemposDeRetorno.Add(5);
                TiemposDeRetorno.Add(10);
                TiemposDeRetorno.Add(20);
                TiemposDeRetorno.Add(25);
                TiemposDeRetorno.Add(50);
                TiemposDeRetorno.Add(100);
                TiemposDeRetorno.Add(200);
                TiemposDeRetorno.Add(500);
                TiemposDeRetorno.Add(1000);
                TiemposDeRetorno.Add(2000);
                TiemposDeRetorno.Add(5000);

                // Copied as tuples in the order the catalogue gives them.
                foreach (BraroMex.Hidrologia.RegistroPluvial Registro in Estacion.RegistrosPluviales)
                {
                    RegistrosPluviales.Add(Tuple.Create(Registro.Fecha, Registro.Precipitacion));
                }

                // Called with the whole station after its records, durations and return periods
                // are filled in.
                MotorParaCurvasIDTr.GenerarVariablesRegionales(this);

                // Each label constructor first looks for a stored label handle; on this path the
                // key is still empty, so a new MText is made.
                EtiquetaDeNombre = new EtiquetaDeNombreClass(this);
                EtiquetaDeClave = new EtiquetaDeClaveClass(this);
            }

            /// <summary>
            /// Load path. It reopens the point and the three lists by stored handle. The labels are
            /// reopened through their stored handles, and no catalogue data is read.
            /// </summary>
            internal Estacion(NubeDeEstaciones NubeDeEstaciones, ObjectId ObjectId) : base(NubeDeEstaciones.Documento)
            {
                this.Documento = NubeDeEstaciones.Documento;
                this.NubeDeEstaciones = NubeDeEstaciones;
                Documento.Database.DisableUndoRecording(true);
                try
                {
                    using (var Transaccion = Documento.Database.TransactionManager.StartTransaction())
                    {
                        DBPoint = Transaccion.GetObject(ObjectId, OpenMode.ForWrite) as DBPoint;
                        Transaccion.Commit();
                    }
                }
                catch (Autodesk.AutoCAD.Runtime.Exception Excepcion) { SendException(GetExecutingAssembly(), Excepcion, this); }
                finally { Documento.Database.DisableUndoRecording(false); }
                InicializarGALDANEXPropiedades();

                RegistrosPluviales = new GALDANEXLista<Tuple<DateTime, double>>(this.Documento, GALDANEXPropiedades["RegistrosPluviales"]);
                Minutos = new GALDANEXLista<int>(this.Documento, GALDANEXPropiedades["Minutos"]);
                TiemposDeRetorno = new GALDANEXLista<int>(this.Documento, GALDANEXPropiedades["TiemposDeRetorno"]);
                EtiquetaDeNombre = new EtiquetaDeNombreClass(this);
                EtiquetaDeClave = new EtiquetaDeClaveClass(this);
            }

            /// <summary>
            /// Reapplies layer and point style. With ConservarCambiosDeUsuario, the style is
            /// applied only where TieneCambiosDeUsuario reports no edits. Otherwise the style is
            /// forced and the point is moved back to the catalogue position for its Clave. The
            /// labels are updated after the commit so they see the moved point.
            /// </summary>
            internal void Actualizar(bool ConservarCambiosDeUsuario = true)
            {
                NubeDeEstaciones.Documento.Database.DisableUndoRecording(true);
                try
                {
                    using (var Transaccion = NubeDeEstaciones.Documento.Database.TransactionManager.StartTransaction())
                    {
                        DBPoint = Transaccion.GetObject(DBPoint.ObjectId, OpenMode.ForWrite) as DBPoint;
                        DBPoint.Layer = NubeDeEstaciones.Capa.Nombre;
                        // With the layer off, nothing but the layer name changes.
                        if (NubeDeEstaciones.Capa.Encendida)
                        {
                            if (ConservarCambiosDeUsuario)
                            {
                                if (!NubeDeEstaciones.EstiloDePuntos.TieneCambiosDeUsuario(DBPoint)) NubeDeEstaciones.EstiloDePuntos.Aplicar(DBPoint);
                            }
                            else
                            {
                                NubeDeEstaciones.EstiloDePuntos.Aplicar(DBPoint);
                                // The position comes from the catalogue entry with this Clave, not
                                // from the stored Latitud and Longitud.
                                var EstacionN = BraroMex.Hidrologia.Estaciones[Clave];
                                DBPoint.Position = new Point3d(EstacionN.X, EstacionN.Y, 0);
                            }
                        }
                        Transaccion.Commit();
                    }
                }
                catch (Autodesk.AutoCAD.Runtime.Exception Excepcion) { SendException(GetExecutingAssembly(), Excepcion, this); }
                finally { NubeDeEstaciones.Documento.Database.DisableUndoRecording(false); }

                // Order matters: the labels' forced path re-anchors them to the point position
                // committed above.
                EtiquetaDeNombre.Actualizar(ConservarCambiosDeUsuario);
                EtiquetaDeClave.Actualizar(ConservarCambiosDeUsuario);
            }

            /// <summary>
            /// Erases the point, detaches the precipitation method from cuencas linked to this
            /// station, then deletes the three lists and both labels. It does not remove the
            /// station from the cloud's dictionary; GenerarEstaciones, EliminarEstacion and the
            /// cloud's Borrar do that.
            /// </summary>
            internal Estacion Borrar()
            {
                Documento.Database.DisableUndoRecording(true);
                Documento.EraseProtection.Disable();
                try
                {
                    using (var Transaccion = Documento.Database.TransactionManager.StartTransaction())
                    {
                        DBPoint = Transaccion.GetObject(DBPoint.ObjectId, OpenMode.ForWrite) as DBPoint;
                        DBPoint.Erase();
                        Transaccion.Commit();
                    }
                }
                catch (Autodesk.AutoCAD.Runtime.Exception Excepcion) { SendException(GetExecutingAssembly(), Excepcion, this); }
                finally
                {
                    Documento.Database.DisableUndoRecording(false);
                    Documento.EraseProtection.Enable();
                }

                // Done before the lists are erased; these cuencas are found by reference to this
                // instance.
                Cuencas.ForEach(C => C.QuitarMetodoDePrecipitacion());

                Minutos.Borrar();
                TiemposDeRetorno.Borrar();
                RegistrosPluviales.Borrar();
                EtiquetaDeNombre.Borrar();
                EtiquetaDeClave.Borrar();
                return this;
            }

            /// <summary>
            /// Matches the point or either label, so picking a label counts as picking the station.
            /// </summary>
            internal bool Contiene(ObjectId ObjectId) => DBPoint.ObjectId.Equals(ObjectId) || EtiquetaDeNombre.ObjectId.Equals(ObjectId) || EtiquetaDeClave.ObjectId.Equals(ObjectId);

            /// <summary>
            /// Key label of a station: an MText showing Clave, placed below the name label. Its
            /// handle is kept in the station's EtiquetaDeClave property, not in the label's own
            /// store.
            /// </summary>
            internal class EtiquetaDeClaveClass : GALDANEXObjeto
            {
                private MText MText;
                internal Estacion Estacion;

                internal const string HTPDUTipo = "ZenviToNubeEstacionesEstacionEtiquetaDeClave";

                internal override string GALDANEXTipo { get { return HTPDUTipo; } }
                internal override string HandlePadre { get { return Estacion.Handle; } }

                internal override DBObject DBObject { get { return MText; } }

                internal Point3d Ubicacion => MText.Location;

                /// <summary>
                /// Reuses the MText whose handle is stored on the station when it resolves to a
                /// live object, and only resets its layer. Otherwise it creates a new MText with
                /// styles, text and position, copies the station's visibility, and writes the new
                /// handle back.
                /// </summary>
                internal EtiquetaDeClaveClass(Estacion Estacion) : base(Estacion.Documento)
                {
                    this.Estacion = Estacion;
                    Documento.Database.DisableUndoRecording(true);
                    try
                    {
                        using (var Transaccion = Documento.Database.TransactionManager.StartTransaction())
                        {
                            var BlockTable = (BlockTable)Transaccion.GetObject(Documento.Database.BlockTableId, OpenMode.ForRead);
                            var BlockTableRecord = (BlockTableRecord)Transaccion.GetObject(BlockTable[Autodesk.AutoCAD.DatabaseServices.BlockTableRecord.ModelSpace], OpenMode.ForWrite);
                            // Falls through to creation when the stored text is empty or not a
                            // number, the handle is unknown, or the object is erased.
                            if (long.TryParse(Estacion.GALDANEXPropiedades["EtiquetaDeClave"], out var HandleValor) &&
                                Estacion.Documento.Database.TryGetObjectId(new Handle(HandleValor), out var ObjectId) && !ObjectId.IsErased)
                            {
                                MText = Transaccion.GetObject(ObjectId, OpenMode.ForWrite) as MText;
                                MText.Layer = Estacion.NubeDeEstaciones.Capa.Nombre;
                            }
                            else
                            {
                                MText = new MText();
                                MText.SetDatabaseDefaults();
                                MText.Layer = Estacion.NubeDeEstaciones.Capa.Nombre;
                                Estacion.NubeDeEstaciones.EstiloDeClaves.Aplicar(MText);
                                Estacion.NubeDeEstaciones.EstiloDeTextoDeClaves.Aplicar(MText);
                                MText.Contents = Convert.ToString(Estacion.Clave);
                                // With top-left attachment, Location is the upper-left corner of
                                // the text.
                                MText.Attachment = AttachmentPoint.TopLeft;
                                // Offset down by the name style's size, so the key sits under the
                                // name. With the station at (1000, 2000) and a size of 50, the key
                                // label starts at (1000, 1950) and the name label at (1000, 2000).
                                MText.Location = new Point3d(Estacion.Ubicacion.X, Estacion.Ubicacion.Y - Estacion.NubeDeEstaciones.EstiloDeTextoDeNombres.Tamaño, 0);
                                // Copies the point's visibility so a hidden station gets a hidden
                                // label.
                                MText.Visible = Estacion.Visible;
                                BlockTableRecord.AppendEntity(MText);
                                Transaccion.AddNewlyCreatedDBObject(MText, true);
                                // Handle.Value is stored in decimal, which is the form
                                // long.TryParse reads back above.
                                Estacion.GALDANEXPropiedades["EtiquetaDeClave"] = Convert.ToString(MText.Handle.Value);
                            }
                            Transaccion.Commit();
                        }
                    }
                    catch (Autodesk.AutoCAD.Runtime.Exception Excepcion) { SendException(GetExecutingAssembly(), Excepcion, this); }
                    finally { Estacion.NubeDeEstaciones.Documento.Database.DisableUndoRecording(false); }
                    // The label's own store is initialised once its entity exists; the link itself
                    // lives on the station.
                    InicializarGALDANEXPropiedades();
                }

                /// <summary>
                /// Follows the station's rules: the layer is always set and nothing else changes
                /// while it is off. Both styles are preserved or forced, and the forced path also
                /// re-anchors the label below the name at the point's current position.
                /// </summary>
                internal void Actualizar(bool ConservarCambiosDeUsuario = true)
                {
                    Estacion.Documento.Database.DisableUndoRecording(true);
                    try
                    {
                        using (var Transaccion = Estacion.Documento.Database.TransactionManager.StartTransaction())
                        {
                            MText = Transaccion.GetObject(MText.ObjectId, OpenMode.ForWrite) as MText;
                            MText.Layer = Estacion.NubeDeEstaciones.Capa.Nombre;
                            if (Estacion.NubeDeEstaciones.Capa.Encendida)
                            {
                                if (ConservarCambiosDeUsuario)
                                {
                                    if (!Estacion.NubeDeEstaciones.EstiloDeClaves.TieneCambiosDeUsuario(MText)) Estacion.NubeDeEstaciones.EstiloDeClaves.Aplicar(MText);
                                    if (!Estacion.NubeDeEstaciones.EstiloDeTextoDeClaves.TieneCambiosDeUsuario(MText)) Estacion.NubeDeEstaciones.EstiloDeTextoDeClaves.Aplicar(MText);
                                }
                                else
                                {
                                    Estacion.NubeDeEstaciones.EstiloDeClaves.Aplicar(MText);
                                    Estacion.NubeDeEstaciones.EstiloDeTextoDeClaves.Aplicar(MText);
                                    MText.Attachment = AttachmentPoint.TopLeft;
                                    MText.Location = new Point3d(Estacion.Ubicacion.X, Estacion.Ubicacion.Y - Estacion.NubeDeEstaciones.EstiloDeTextoDeNombres.Tamaño, 0);
                                }
                            }
                            Transaccion.Commit();
                        }
                    }
                    catch (Autodesk.AutoCAD.Runtime.Exception Excepcion) { SendException(GetExecutingAssembly(), Excepcion, this); }
                    finally { Estacion.NubeDeEstaciones.Documento.Database.DisableUndoRecording(false); }
                }

                /// <summary>
                /// Erases the MText with erase protection lifted. The handle stored on the station
                /// stays, and the load path later skips it because the object is erased.
                /// </summary>
                internal void Borrar()
                {
                    Estacion.Documento.Database.DisableUndoRecording(true);
                    Estacion.Documento.EraseProtection.Disable();
                    try
                    {
                        using (var Transaccion = Estacion.Documento.Database.TransactionManager.StartTransaction())
                        {
                            MText = Transaccion.GetObject(MText.ObjectId, OpenMode.ForWrite) as MText;
                            MText.Erase();
                            Transaccion.Commit();
                        }
                    }
                    catch (Autodesk.AutoCAD.Runtime.Exception Excepcion) { SendException(GetExecutingAssembly(), Excepcion, this); }
                    finally
                    {
                        Estacion.Documento.Database.DisableUndoRecording(false);
                        Estacion.Documento.EraseProtection.Enable();
                    }
                }
            }

            /// <summary>
            /// Name label: an MText with the station's Nombre, anchored top-left at the point
            /// itself. It is reused, created, updated and erased in the same way as the key label,
            /// using the name styles and the EtiquetaDeNombre handle.
            /// </summary>
            internal class EtiquetaDeNombreClass : GALDANEXObjeto
            {
                private MText MText;
                internal Estacion Estacion;

                internal const string HTPDUTipo = "ZenviToNubeEstacionesEstacionEtiquetaDeNombre";

                internal override string GALDANEXTipo { get { return HTPDUTipo; } }
                internal override string HandlePadre { get { return Estacion.Handle; } }

                internal override DBObject DBObject { get { return MText; } }

                internal Point3d Ubicacion => MText.Location;

                internal EtiquetaDeNombreClass(Estacion Estacion) : base(Estacion.Documento)
                {
                    this.Estacion = Estacion;

                    Documento.Database.DisableUndoRecording(true);
                    try
                    {
                        using (var Transaccion = Documento.Database.TransactionManager.StartTransaction())
                        {
                            var BlockTable = (BlockTable)Transaccion.GetObject(Estacion.NubeDeEstaciones.Documento.Database.BlockTableId, OpenMode.ForRead);
                            var BlockTableRecord = (BlockTableRecord)Transaccion.GetObject(BlockTable[Autodesk.AutoCAD.DatabaseServices.BlockTableRecord.ModelSpace], OpenMode.ForWrite);
                            if (long.TryParse(Estacion.GALDANEXPropiedades["EtiquetaDeNombre"], out var HandleValor) &&
                                Estacion.Documento.Database.TryGetObjectId(new Handle(HandleValor), out var ObjectId) && !ObjectId.IsErased)
                            {
                                MText = Transaccion.GetObject(ObjectId, OpenMode.ForWrite) as MText;
                                MText.Layer = Estacion.NubeDeEstaciones.Capa.Nombre;
                            }
                            else
                            {
                                MText = new MText();
                                MText.SetDatabaseDefaults();
                                MText.Layer = Estacion.NubeDeEstaciones.Capa.Nombre;
                                Estacion.NubeDeEstaciones.EstiloDeNombres.Aplicar(MText);
                                Estacion.NubeDeEstaciones.EstiloDeTextoDeNombres.Aplicar(MText);
                                MText.Contents = Estacion.Nombre;
                                MText.Attachment = AttachmentPoint.TopLeft;
                                // Anchored exactly at the point; the key label is offset from this
                                // same position.
                                MText.Location = new Point3d(Estacion.Ubicacion.X, Estacion.Ubicacion.Y, 0);
                                MText.Visible = Estacion.Visible;
                                BlockTableRecord.AppendEntity(MText);
                                Transaccion.AddNewlyCreatedDBObject(MText, true);
                                Estacion.GALDANEXPropiedades["EtiquetaDeNombre"] = Convert.ToString(MText.Handle.Value);
                            }
                            Transaccion.Commit();
                        }
                    }
                    catch (Autodesk.AutoCAD.Runtime.Exception Excepcion) { SendException(GetExecutingAssembly(), Excepcion, this); }
                    finally { Documento.Database.DisableUndoRecording(false); }
                    InicializarGALDANEXPropiedades();
                }

                /// <summary>
                /// The forced path puts the label back on the point's current position.
                /// </summary>
                internal void Actualizar(bool ConservarCambiosDeUsuario = true)
                {
                    Estacion.Documento.Database.DisableUndoRecording(true);
                    try
                    {
                        using (var Transaccion = Estacion.Documento.Database.TransactionManager.StartTransaction())
                        {
                            MText = Transaccion.GetObject(MText.ObjectId, OpenMode.ForWrite) as MText;
                            MText.Layer = Estacion.NubeDeEstaciones.Capa.Nombre;
                            if (Estacion.NubeDeEstaciones.Capa.Encendida)
                            {
                                if (ConservarCambiosDeUsuario)
                                {
                                    if (!Estacion.NubeDeEstaciones.EstiloDeNombres.TieneCambiosDeUsuario(MText)) Estacion.NubeDeEstaciones.EstiloDeNombres.Aplicar(MText);
                                    if (!Estacion.NubeDeEstaciones.EstiloDeTextoDeNombres.TieneCambiosDeUsuario(MText)) Estacion.NubeDeEstaciones.EstiloDeTextoDeNombres.Aplicar(MText);
                                }
                                else
                                {
                                    Estacion.NubeDeEstaciones.EstiloDeNombres.Aplicar(MText);
                                    Estacion.NubeDeEstaciones.EstiloDeTextoDeNombres.Aplicar(MText);
                                    MText.Attachment = AttachmentPoint.TopLeft;
                                    MText.Location = new Point3d(Estacion.Ubicacion.X, Estacion.Ubicacion.Y, 0);
                                }
                            }
                            Transaccion.Commit();
                        }
                    }
                    catch (Autodesk.AutoCAD.Runtime.Exception Excepcion) { SendException(GetExecutingAssembly(), Excepcion, this); }
                    finally { Estacion.NubeDeEstaciones.Documento.Database.DisableUndoRecording(false); }
                }

                internal void Borrar()
                {
                    Estacion.Documento.Database.DisableUndoRecording(true);
                    Estacion.Documento.EraseProtection.Disable();
                    try
                    {
                        using (var Transaccion = Estacion.Documento.Database.TransactionManager.StartTransaction())
                        {
                            MText = Transaccion.GetObject(MText.ObjectId, OpenMode.ForWrite) as MText;
                            MText.Erase();
                            Transaccion.Commit();
                        }
                    }
                    catch (Autodesk.AutoCAD.Runtime.Exception Excepcion) { SendException(GetExecutingAssembly(), Excepcion, this); }
                    finally
                    {
                        Estacion.Documento.Database.DisableUndoRecording(false);
                        Estacion.Documento.EraseProtection.Enable();
                    }
                }
            }
        }

        /// <summary>
        /// One Voronoi cell drawn as a closed Polyline on the cloud's layer, tied to the station
        /// found inside it through that station's stored handle.
        /// </summary>
        internal class PoligonoDeThiessen : GALDANEXObjeto
        {
            internal Polyline Polyline;
            internal NubeDeEstaciones NubeDeEstaciones;

            internal const string HTPDUTipo = "ZenviToCuencaPoligonoDeThiessen";

            internal override string GALDANEXTipo { get { return HTPDUTipo; } }
            internal override string HandlePadre { get { return NubeDeEstaciones.Handle; } }

            internal override DBObject DBObject { get { return Polyline; } }

            protected override ObservableDictionary<string, string> DiccionarioDeGALDANEXPropiedades
            {
                get
                {
                    var Diccionario = new ObservableDictionary<string, string>();

                    Diccionario.Add("Estacion", string.Empty);

                    return Diccionario;
                }
            }

            /// <summary>
            /// Area enclosed by the closed outline, in drawing units squared.
            /// </summary>
            internal double Area => Polyline.Area;

            /// <summary>
            /// Resolved by handle through the cloud's dictionary, so it works only while that
            /// station is still in Estaciones.
            /// </summary>
            internal Estacion Estacion
            {
                get { return NubeDeEstaciones.Estaciones[GALDANEXPropiedades["Estacion"]]; }
                set { GALDANEXPropiedades["Estacion"] = value.Handle; }
            }

            /// <summary>
            /// Takes a polyline that is not yet in the database, sets its layer and style, and
            /// appends it to model space.
            /// </summary>
            internal PoligonoDeThiessen(NubeDeEstaciones NubeDeEstaciones, Polyline Polyline, Estacion Estacion) : base(NubeDeEstaciones.Documento)
            {
                this.NubeDeEstaciones = NubeDeEstaciones;
                Documento.Database.DisableUndoRecording(true);
                try
                {
                    using (var Transaccion = Documento.Database.TransactionManager.StartTransaction())
                    {
                        var BlockTable = (BlockTable)Transaccion.GetObject(Documento.Database.BlockTableId, OpenMode.ForRead);
                        var BlockTableRecord = (BlockTableRecord)Transaccion.GetObject(BlockTable[Autodesk.AutoCAD.DatabaseServices.BlockTableRecord.ModelSpace], OpenMode.ForWrite);
                        this.Polyline = Polyline;
                        this.Polyline.Layer = NubeDeEstaciones.Capa.Nombre;
                        NubeDeEstaciones.EstiloDePoligonos.Aplicar(this.Polyline);
                        BlockTableRecord.AppendEntity(this.Polyline);
                        Transaccion.AddNewlyCreatedDBObject(this.Polyline, true);
                        Transaccion.Commit();
                    }
                }
                catch (Autodesk.AutoCAD.Runtime.Exception Excepcion) { SendException(GetExecutingAssembly(), Excepcion, this); }
                finally { Documento.Database.DisableUndoRecording(false); }
                InicializarGALDANEXPropiedades();
                // This is set after InicializarGALDANEXPropiedades, because the setter writes into the
                // property store.
                this.Estacion = Estacion;
            }

            /// <summary>
            /// Reopens an existing outline and resets its layer; the station link is read from the
            /// store only when asked for.
            /// </summary>
            internal PoligonoDeThiessen(NubeDeEstaciones NubeDeEstaciones, ObjectId ObjectId) : base(NubeDeEstaciones.Documento)
            {
                this.NubeDeEstaciones = NubeDeEstaciones;
                Documento.Database.DisableUndoRecording(true);
                try
                {
                    using (var Transaccion = Documento.Database.TransactionManager.StartTransaction())
                    {
                        Polyline = Transaccion.GetObject(ObjectId, OpenMode.ForWrite) as Polyline;
                        Polyline.Layer = NubeDeEstaciones.Capa.Nombre;
                        Transaccion.Commit();
                    }
                }
                catch (Autodesk.AutoCAD.Runtime.Exception Excepcion) { SendException(GetExecutingAssembly(), Excepcion, this); }
                finally { Documento.Database.DisableUndoRecording(false); }
                InicializarGALDANEXPropiedades();
            }

            /// <summary>
            /// The layer is always reset. The style is applied only while the layer is on, and only
            /// where the user has not edited it unless forced. Geometry never changes here.
            /// </summary>
            internal void Actualizar(bool ConservarCambiosDeUsuario = true)
            {
                Documento.Database.DisableUndoRecording(true);
                try
                {
                    using (var Transaccion = Documento.Database.TransactionManager.StartTransaction())
                    {
                        Polyline = Transaccion.GetObject(Polyline.ObjectId, OpenMode.ForWrite) as Polyline;
                        Polyline.Layer = NubeDeEstaciones.Capa.Nombre;
                        if (NubeDeEstaciones.Capa.Encendida)
                        {
                            if (ConservarCambiosDeUsuario) { if (!NubeDeEstaciones.EstiloDePoligonos.TieneCambiosDeUsuario(Polyline)) NubeDeEstaciones.EstiloDePoligonos.Aplicar(Polyline); }
                            else NubeDeEstaciones.EstiloDePoligonos.Aplicar(Polyline);
                        }
                        Transaccion.Commit();
                    }
                }
                catch (Autodesk.AutoCAD.Runtime.Exception Excepcion) { SendException(GetExecutingAssembly(), Excepcion, this); }
                finally { Documento.Database.DisableUndoRecording(false); }
            }

            /// <summary>
            /// Erases the outline and returns the wrapper; the cloud clears its dictionary
            /// afterwards.
            /// </summary>
            internal PoligonoDeThiessen Borrar()
            {
                Documento.Database.DisableUndoRecording(true);
                Documento.EraseProtection.Disable();
                try
                {
                    using (var Transaccion = Documento.Database.TransactionManager.StartTransaction())
                    {
                        Polyline = Transaccion.GetObject(Polyline.ObjectId, OpenMode.ForWrite) as Polyline;
                        Polyline.Erase(true);
                        Transaccion.Commit();
                    }
                }
                catch (Autodesk.AutoCAD.Runtime.Exception Excepcion) { SendException(GetExecutingAssembly(), Excepcion, this); }
                finally
                {
                    Documento.Database.DisableUndoRecording(false);
                    Documento.EraseProtection.Enable();
                }
                return this;
            }

            internal bool Contiene(ObjectId ObjectId) => Polyline.ObjectId.Equals(ObjectId);
        }

        /// <summary>
        /// One triangle of the station triangulation, drawn as a Face entity on the cloud's layer
        /// and styled with EstiloDeTriangulacion.
        /// </summary>
        internal class Triangulacion : GALDANEXObjeto
        {
            internal Face Face;
            internal NubeDeEstaciones NubeDeEstaciones;

            internal const string HTPDUTipo = "ZenviToNubeDeEstacionesTriangulo";

            internal override string GALDANEXTipo { get { return HTPDUTipo; } }
            internal override string HandlePadre { get { return NubeDeEstaciones.Handle; } }

            internal override DBObject DBObject { get { return Face; } }

            /// <summary>
            /// Appends the supplied Face, which must not already belong to a database, after
            /// setting its layer and style.
            /// </summary>
            internal Triangulacion(NubeDeEstaciones NubeDeEstaciones, Face Face) : base(NubeDeEstaciones.Documento)
            {
                this.NubeDeEstaciones = NubeDeEstaciones;
                NubeDeEstaciones.Documento.Database.DisableUndoRecording(true);
                try
                {
                    using (var Transaccion = NubeDeEstaciones.Documento.Database.TransactionManager.StartTransaction())
                    {
                        var BlockTable = (BlockTable)Transaccion.GetObject(NubeDeEstaciones.Documento.Database.BlockTableId, OpenMode.ForRead);
                        var BlockTableRecord = (BlockTableRecord)Transaccion.GetObject(BlockTable[Autodesk.AutoCAD.DatabaseServices.BlockTableRecord.ModelSpace], OpenMode.ForWrite);
                        this.Face = Face;
                        this.Face.Layer = NubeDeEstaciones.Capa.Nombre;
                        NubeDeEstaciones.EstiloDeTriangulacion.Aplicar(this.Face);
                        BlockTableRecord.AppendEntity(this.Face);
                        Transaccion.AddNewlyCreatedDBObject(this.Face, true);
                        Transaccion.Commit();
                    }
                }
                catch (Autodesk.AutoCAD.Runtime.Exception Excepcion) { SendException(GetExecutingAssembly(), Excepcion, this); }
                finally { NubeDeEstaciones.Documento.Database.DisableUndoRecording(false); }
                InicializarGALDANEXPropiedades();
            }

            /// <summary>
            /// Reopens a stored Face and resets its layer.
            /// </summary>
            internal Triangulacion(NubeDeEstaciones NubeDeEstaciones, ObjectId ObjectId) : base(NubeDeEstaciones.Documento)
            {
                this.NubeDeEstaciones = NubeDeEstaciones;
                Documento.Database.DisableUndoRecording(true);
                try
                {
                    using (var Transaccion = Documento.Database.TransactionManager.StartTransaction())
                    {
                        Face = Transaccion.GetObject(ObjectId, OpenMode.ForWrite) as Face;
                        Face.Layer = NubeDeEstaciones.Capa.Nombre;
                        Transaccion.Commit();
                    }
                }
                catch (Autodesk.AutoCAD.Runtime.Exception Excepcion) { SendException(GetExecutingAssembly(), Excepcion, this); }
                finally { Documento.Database.DisableUndoRecording(false); }
                InicializarGALDANEXPropiedades();
            }

            /// <summary>
            /// Restyles the face under the same layer-on and user-edit rules as the polygons;
            /// vertices are left as they are.
            /// </summary>
            internal void Actualizar(bool ConservarCambiosDeUsuario = true)
            {
                NubeDeEstaciones.Documento.Database.DisableUndoRecording(true);
                NubeDeEstaciones.Documento.EraseProtection.Disable();
                try
                {
                    using (var Transaccion = NubeDeEstaciones.Documento.Database.TransactionManager.StartTransaction())
                    {
                        var BlockTable = (BlockTable)Transaccion.GetObject(NubeDeEstaciones.Documento.Database.BlockTableId, OpenMode.ForRead);
                        var BlockTableRecord = (BlockTableRecord)Transaccion.GetObject(BlockTable[Autodesk.AutoCAD.DatabaseServices.BlockTableRecord.ModelSpace], OpenMode.ForWrite);
                        Face = Transaccion.GetObject(Face.ObjectId, OpenMode.ForWrite) as Face;
                        Face.Layer = NubeDeEstaciones.Capa.Nombre;
                        if (NubeDeEstaciones.Capa.Encendida)
                        {
                            if (ConservarCambiosDeUsuario) { if (!NubeDeEstaciones.EstiloDeTriangulacion.TieneCambiosDeUsuario(Face)) NubeDeEstaciones.EstiloDeTriangulacion.Aplicar(Face); }
                            else NubeDeEstaciones.EstiloDeTriangulacion.Aplicar(Face);
                        }
                        Transaccion.Commit();
                    }
                }
                catch (Autodesk.AutoCAD.Runtime.Exception Excepcion) { SendException(GetExecutingAssembly(), Excepcion, this); }
                finally
                {
                    NubeDeEstaciones.Documento.Database.DisableUndoRecording(false);
                    NubeDeEstaciones.Documento.EraseProtection.Enable();
                }
            }

            /// <summary>
            /// Erases the face; callers clear the Triangulaciones list afterwards.
            /// </summary>
            internal void Borrar()
            {
                Documento.Database.DisableUndoRecording(true);
                Documento.EraseProtection.Disable();
                try
                {
                    using (var Transaccion = Documento.Database.TransactionManager.StartTransaction())
                    {
                        var BlockTable = (BlockTable)Transaccion.GetObject(Documento.Database.BlockTableId, OpenMode.ForRead);
                        var BlockTableRecord = (BlockTableRecord)Transaccion.GetObject(BlockTable[Autodesk.AutoCAD.DatabaseServices.BlockTableRecord.ModelSpace], OpenMode.ForWrite);
                        Transaccion.GetObject(Face.ObjectId, OpenMode.ForWrite).Erase(true);
                        Transaccion.Commit();
                    }
                }
                catch (Autodesk.AutoCAD.Runtime.Exception Excepcion) { SendException(GetExecutingAssembly(), Excepcion, this); }
                finally
                {
                    Documento.Database.DisableUndoRecording(false);
                    Documento.EraseProtection.Enable();
                }
            }

            internal bool Contiene(ObjectId ObjectId) => Face.ObjectId.Equals(ObjectId);
        }
    }
}
