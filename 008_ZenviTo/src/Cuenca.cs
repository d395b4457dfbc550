/*
 * Represents a drainage catchment as a closed AutoCAD polyline and keeps its settings as named
 * text entries in GALDANEXPropiedades. Styles, the station cloud, the single station and the reach
 * are stored there as handles and resolved again against Documento whenever they are read. One
 * constructor copies a drawn outline into a new model-space polyline and takes its styles from the
 * design form. The other reopens an existing polyline and rebuilds its styles from the stored
 * handles and its Sufijo. Rainfall comes either from one station or as an area-weighted average
 * over influence zones, which are the pieces left after cutting the outline with the cloud's
 * Thiessen polygons. Actualizar re-styles the entity and then updates the label, the zones and the
 * point discharge, in that order.
 */
using Autodesk.AutoCAD.Runtime;
using GeometryExtensions;
using GALDANEX;
using BraroMex;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using System.Drawing;
using NetTopologySuite.Geometries;

namespace ZenviTo
{
    internal partial class Cuenca : GALDANEXObjeto
    {

        /// <summary>
        /// The catchment's drawing entity, which Area, Contorno and Puntos read from. In the
        /// constructor for an existing object it is opened with an "as" cast, so it is null when
        /// the ObjectId is not a Polyline.
        /// </summary>
        internal Autodesk.AutoCAD.DatabaseServices.Polyline Polyline;
        internal Documento Documento;
        internal const string PREFIJO = "CUENCA";
        /// <summary>
        /// These letter groups reappear as segments of the text style names that the constructor
        /// for an existing object builds from Sufijo.
        /// </summary>
        internal const string PREFIJO_CUENCA_ETIQUETA = "CE";
        internal const string PREFIJO_SUPERFICIES_ETIQUETAS_AHORA = "SEAH";
        internal const string PREFIJO_SUPERFICIES_ETIQUETAS_ANTES = "SEAN";
        internal const string HTPDUTipo = "ZenviToCuenca";
        internal Capa Capa;
        internal Estilo EstiloDeArea;
        internal Estilo EstiloDeNombre;
        internal Estilo EstiloDeAreasDeInfluencia;
        internal Estilo EstiloDeSuperficiesAhora;
        internal Estilo EstiloDeSuperficiesEtiquetasAhora;
        internal Estilo EstiloDeCaucesEnTerrenoAhora;
        internal Estilo EstiloDeCaucesNaturalesAhora;
        internal Estilo EstiloDeSuperficiesAntes;
        internal Estilo EstiloDeSuperficiesEtiquetasAntes;
        internal Estilo EstiloDeCaucesEnTerrenoAntes;
        internal Estilo EstiloDeCaucesNaturalesAntes;
        internal EstiloDeTexto EstiloDeTextoDeNombre;
        internal EstiloDeTexto EstiloDeTextoDeSuperficiesAhora;
        internal EstiloDeTexto EstiloDeTextoDeSuperficiesAntes;
        /// <summary>
        /// Influence zones keyed by the handle string of each zone. The same handles are persisted,
        /// joined with "_", under the "AreasDeInfluencia" property. GenerarAreasDeInfluencia and
        /// RecuperarAreasDeInfluencia rebuild this dictionary, and BorrarAreasDeInfluencia empties
        /// it.
        /// </summary>
        internal readonly Dictionary<string, AreaDeInfluencia> AreasDeInfluencia = new Dictionary<string, AreaDeInfluencia>();
        internal EtiquetaDeIdentificacionClass EtiquetaDeIdentificacion;
        internal GastoPuntualPluvialClass GastoPuntualPluvial;
        internal override string GALDANEXTipo { get { return HTPDUTipo; } }

        internal override string HandlePadre { get { return Documento.Handle; } }

        internal override DBObject DBObject { get { return Polyline; } }
        /// <summary>
        /// Builds a new dictionary on every read, listing each property key with its default text.
        /// Style, cloud, station, reach and zone entries hold handles or an empty string.
        /// Coefficient and earlier-area entries hold "0.0", and the weighting flags hold "false".
        /// </summary>
        protected override ObservableDictionary<string, string> DiccionarioDeGALDANEXPropiedades
        {
            get
            {
                var Defecto = new ObservableDictionary<string, string>();
                Defecto.Add("Sufijo", String.Empty);
                Defecto.Add("EstiloDeArea", String.Empty);
                Defecto.Add("EstiloDeNombre", String.Empty);
                Defecto.Add("EstiloDeAreasDeInfluencia", String.Empty);
                Defecto.Add("EstiloDeSuperficiesAhora", String.Empty);
                Defecto.Add("EstiloDeSuperficiesEtiquetasAhora", String.Empty);
                Defecto.Add("EstiloDeCaucesEnTerrenoAhora", String.Empty);
                Defecto.Add("EstiloDeCaucesNaturalesAhora", String.Empty);
                Defecto.Add("EstiloDeSuperficiesAntes", String.Empty);
                Defecto.Add("EstiloDeSuperficiesEtiquetasAntes", String.Empty);
                Defecto.Add("EstiloDeCaucesEnTerrenoAntes", String.Empty);
                Defecto.Add("EstiloDeCaucesNaturalesAntes", String.Empty);
                Defecto.Add("AreasDeInfluencia", String.Empty);
                Defecto.Add("UsarCoeficienteDeEscurrimientoPonderadoAhora", "false");
                Defecto.Add("CoeficienteDeEscurrimientoAhora", "0.0");
                Defecto.Add("AreaAntes", "0.0");
                Defecto.Add("UsarCoeficienteDeEscurrimientoPonderadoAntes", "false");
                Defecto.Add("CoeficienteDeEscurrimientoAntes", "0.0");
                // The default is stored as the enum's name text, which the MetodoDePrecipitacion
                // getter parses back to Ninguno.
                Defecto.Add("MetodoDePrecipitacion", Convert.ToString(TipoDeMetodoDePrecipitacion.Ninguno));
                Defecto.Add("Estacion", String.Empty);
                Defecto.Add("EtiquetaDeIdentificacion", String.Empty);
                Defecto.Add("NubeDeEstaciones", String.Empty);
                Defecto.Add("Tramo", String.Empty);
                Defecto.Add("GastoPuntualPluvial", String.Empty);
                return Defecto;
            }
        }

        internal string Sufijo { get { return GALDANEXPropiedades["Sufijo"]; } }

        internal double Area { get { return Polyline.Area; } }

        /// <summary>
        /// Bounds is a nullable extents value, so this cast throws InvalidOperationException when
        /// the polyline reports no bounds.
        /// </summary>
        internal Extents3d Contorno { get {return (Extents3d)Polyline.Bounds; } }

        internal List<Point3d> Puntos { get { return Polyline.GetVertices3d(); } }

        internal bool TieneMetodoDePrecipitacion { get { return MetodoDePrecipitacion != TipoDeMetodoDePrecipitacion.Ninguno; } }

        internal TipoDeMetodoDePrecipitacion MetodoDePrecipitacion
        {
            get
            {
                TipoDeMetodoDePrecipitacion Result;
                // Text that does not parse, including an empty entry, falls back to Ninguno
                // instead of throwing. TieneMetodoDePrecipitacion relies on this fallback.
                return Enum.TryParse(GALDANEXPropiedades["MetodoDePrecipitacion"], out Result) ? Result : TipoDeMetodoDePrecipitacion.Ninguno;
            }
            set { GALDANEXPropiedades["MetodoDePrecipitacion"] = Convert.ToString(value); }
        }

        internal bool TieneNubeDeEstaciones { get { return NubeDeEstaciones != null; } }

        /// <summary>
        /// The getter returns null when the stored handle is not a key of
        /// Documento.NubesDeEstaciones. The setter stores the handle and clears any single station.
        /// It then regenerates the influence zones for a non-null cloud, or deletes them for null,
        /// so assigning a cloud switches the rainfall methods to area weighting.
        /// </summary>
        internal NubeDeEstaciones NubeDeEstaciones { get { return Documento.NubesDeEstaciones.ContainsKey(GALDANEXPropiedades["NubeDeEstaciones"]) ? Documento.NubesDeEstaciones[GALDANEXPropiedades["NubeDeEstaciones"]] : null; } set { GALDANEXPropiedades["NubeDeEstaciones"] = value != null ? value.Handle : String.Empty; GALDANEXPropiedades["Estacion"] = String.Empty; if (value != null) GenerarAreasDeInfluencia(); else BorrarAreasDeInfluencia(); } }

        internal bool TieneEstacion { get { return Estacion != null; } }

        internal NubeDeEstaciones.Estacion Estacion
        {
            // Resolves the station through the cloud, so it is null unless both the cloud handle
            // and the station handle are found.
            get { return NubeDeEstaciones != null && NubeDeEstaciones.Estaciones.ContainsKey(GALDANEXPropiedades["Estacion"]) ? NubeDeEstaciones.Estaciones[GALDANEXPropiedades["Estacion"]] : null; }
            set
            {
                // The station's own cloud handle is stored with the station handle so that the
                // getter can resolve it. The zones are then deleted because a single station takes
                // priority in the rainfall methods. Assigning null clears both handles.
                GALDANEXPropiedades["NubeDeEstaciones"] = value != null ? value.NubeDeEstaciones.Handle : String.Empty;
                GALDANEXPropiedades["Estacion"] = value != null ? value.Handle : String.Empty;
                BorrarAreasDeInfluencia();
            }
        }

        internal bool TieneTramo { get { return Tramo != null; } }
        /// <summary>
        /// Resolved through Documento.Tramos on every read. The setter stores the handle, or an
        /// empty string for null.
        /// </summary>
        internal Tramo Tramo { get { return Documento.Tramos.ContainsKey(GALDANEXPropiedades["Tramo"]) ? Documento.Tramos[GALDANEXPropiedades["Tramo"]] : null; } set { GALDANEXPropiedades["Tramo"] = value != null ? value.Handle : String.Empty; } }
        /// <summary>
        /// Uses a single station first, then area weighting over the cloud's zones, and returns 0
        /// otherwise. The weighted value is the sum of zone area times that zone's station
        /// intensity, divided by the catchment's area. Example: a catchment of area 100 with zones
        /// of 60 and 40 at intensities 50 and 80 gives (3000 + 3200) / 100 = 62. A cloud with no
        /// zones gives 0.
        /// </summary>
        internal double IntensidadDeLluvia(double Minutos, double Años)
        {
            if (TieneEstacion) return Estacion.IntensidadDeLluvia(Minutos, Años);
            else if (TieneNubeDeEstaciones)
            {
                double R = 0;
                foreach ( AreaDeInfluencia A in AreasDeInfluencia.Values ) R += A.Area * A.PoligonoDeThiessen.Estacion.IntensidadDeLluvia(Minutos, Años);
                return R = R / Area;
            }
            else return 0;
        }
        /// <summary>
        /// Same selection and weighting as the two-argument overload, but passes NaN as the return
        /// period to each station.
        /// </summary>
        internal double IntensidadDeLluvia(double Minutos)
        {
            if (TieneEstacion) return Estacion.IntensidadDeLluvia(Minutos, Double.NaN);
            else if (TieneNubeDeEstaciones)
            {
                double R = 0;
                foreach (AreaDeInfluencia A in AreasDeInfluencia.Values) R += A.Area * A.PoligonoDeThiessen.Estacion.IntensidadDeLluvia(Minutos, Double.NaN);
                return R = R / Area;
            }
            else return 0;
        }
        /// <summary>
        /// Area-weighted like IntensidadDeLluvia. For example, zones of 30 and 70 on an area of 100
        /// with depths of 10 and 20 give (300 + 1400) / 100 = 17.
        /// </summary>
        internal double PrecipitacionDeLluvia(double Minutos, double Años)
        {
            if (TieneEstacion) return Estacion.PrecipitacionDeLluvia(Minutos, Años);
            else if (TieneNubeDeEstaciones)
            {
                double R = 0;
                foreach (AreaDeInfluencia A in AreasDeInfluencia.Values) R += A.Area * A.PoligonoDeThiessen.Estacion.PrecipitacionDeLluvia(Minutos, Años);
                return R = R / Area;
            }
            else return 0;
        }
        /// <summary>
        /// Single-argument form that passes NaN as the return period, with the same
        /// station-then-cloud order.
        /// </summary>
        internal double PrecipitacionDeLluvia(double Minutos)
        {
            if (TieneEstacion) return Estacion.PrecipitacionDeLluvia(Minutos, Double.NaN);
            else if (TieneNubeDeEstaciones)
            {
                double R = 0;
                foreach (AreaDeInfluencia A in AreasDeInfluencia.Values) R += A.Area * A.PoligonoDeThiessen.Estacion.PrecipitacionDeLluvia(Minutos, Double.NaN);
                return R = R / Area;
            }
            else return 0;
        }
        /// <summary>
        /// These flags and SistemaDeRegulacion delegate to GastoPuntualPluvial, which is assigned
        /// only as the last step of either constructor.
        /// </summary>
        internal bool TieneGastoPuntualPluvial { get { return GastoPuntualPluvial.TieneGastoAhora; } }
        internal bool TieneVolumenDeRegulacion { get { return GastoPuntualPluvial.TieneVolumenDeRegulacion; } }
        internal bool TieneSistemaDeRegulacion { get { return SistemaDeRegulacion != null; } }

        internal SistemaDeRegulacion SistemaDeRegulacion { get { return GastoPuntualPluvial.SistemaDeRegulacion; } }

        // Nuevo
        internal Cuenca(Documento Documento, FormularioParaDiseñoDeCuenca FormularioParaDiseñoDeCuenca, Autodesk.AutoCAD.DatabaseServices.Polyline Polyline) : base(Documento)
        {
            // The Polyline parameter hides the field: unqualified Polyline is the drawn outline,
            // and this.Polyline is the new entity. Only 2D vertex positions are copied, with bulge
            // and widths set to 0, so arcs in the outline become straight segments. The copy is
            // styled, closed and appended to model space.
            this.Documento = Documento;
            // Undo recording is switched off for the entity creation. The finally block switches
            // it back on even when the transaction fails.
            Documento.Database.DisableUndoRecording(true);
            Capa = FormularioParaDiseñoDeCuenca.Capa;
            EstiloDeArea = FormularioParaDiseñoDeCuenca.EstiloDeArea;
            try
            {
                using (Transaction Transaccion = Documento.Database.TransactionManager.StartTransaction())
                {
                    BlockTable BlockTable = (BlockTable)Transaccion.GetObject(Documento.Database.BlockTableId, OpenMode.ForRead);
                    BlockTableRecord BlockTableRecord = (BlockTableRecord)Transaccion.GetObject(BlockTable[BlockTableRecord.ModelSpace], OpenMode.ForWrite);

                    this.Polyline = new Autodesk.AutoCAD.DatabaseServices.Polyline();
                    this.Polyline.Layer = Capa.Nombre;
                    ProgressMeter ProgressMeter = new ProgressMeter().Initialize("Generando Cuenca...", Polyline.NumberOfVertices);
                    for (int i = 0; i < Polyline.NumberOfVertices; i++)
                    {
                        this.Polyline.AddVertexAt(i, new Point2d(Polyline.GetPoint2dAt(i).ToArray()), 0, 0, 0);
                        ProgressMeter.MeterProgress();
                    }
                    ProgressMeter.Stop();
                    EstiloDeArea.Aplicar(this.Polyline);
                    this.Polyline.Closed = true;
                    BlockTableRecord.AppendEntity(this.Polyline);
                    Transaccion.AddNewlyCreatedDBObject(this.Polyline, true);
                    Transaccion.Commit();
                }
            }
            catch (Autodesk.AutoCAD.Runtime.Exception E)
            {
                WebService.SendException(Assembly.GetExecutingAssembly(), E, this);
            }
            finally
            {
                Documento.Database.DisableUndoRecording(false);
            }

            // The properties must be initialized before the writes below. Each write both assigns
            // a style field and stores that style's handle, so the constructor for an existing
            // object can rebuild the style from it.
            InicializarGALDANEXPropiedades();
            GALDANEXPropiedades["Sufijo"] = FormularioParaDiseñoDeCuenca.SufijoDeCapa;
            GALDANEXPropiedades["EstiloDeArea"] = EstiloDeArea.Handle;
            GALDANEXPropiedades["EstiloDeNombre"] = (EstiloDeNombre = FormularioParaDiseñoDeCuenca.EstiloDeNombre).Handle;
            GALDANEXPropiedades["EstiloDeAreasDeInfluencia"] = (EstiloDeAreasDeInfluencia = FormularioParaDiseñoDeCuenca.EstiloDePoligonos).Handle;
            GALDANEXPropiedades["EstiloDeSuperficiesAhora"] = (EstiloDeSuperficiesAhora = FormularioParaDiseñoDeCuenca.EstiloDeSuperficiesAhora).Handle;
            GALDANEXPropiedades["EstiloDeSuperficiesEtiquetasAhora"] = (EstiloDeSuperficiesEtiquetasAhora = FormularioParaDiseñoDeCuenca.EstiloDeSuperficiesEtiquetasAhora).Handle;
            GALDANEXPropiedades["EstiloDeCaucesEnTerrenoAhora"] = ( EstiloDeCaucesEnTerrenoAhora = FormularioParaDiseñoDeCuenca.EstiloDeCaucesEnTerrenoAhora ).Handle;
            GALDANEXPropiedades["EstiloDeCaucesNaturalesAhora"] = (EstiloDeCaucesNaturalesAhora = FormularioParaDiseñoDeCuenca.EstiloDeCaucesNaturalesAhora).Handle;
            GALDANEXPropiedades["EstiloDeSuperficiesAntes"] = (EstiloDeSuperficiesAntes = FormularioParaDiseñoDeCuenca.EstiloDeSuperficiesAntes).Handle;
            GALDANEXPropiedades["EstiloDeSuperficiesEtiquetasAntes"] = (EstiloDeSuperficiesEtiquetasAntes = FormularioParaDiseñoDeCuenca.EstiloDeSuperficiesEtiquetasAntes).Handle;
            GALDANEXPropiedades["EstiloDeCaucesEnTerrenoAntes"] = (EstiloDeCaucesEnTerrenoAntes = FormularioParaDiseñoDeCuenca.EstiloDeCaucesEnTerrenoAntes).Handle;
            GALDANEXPropiedades["EstiloDeCaucesNaturalesAntes"] = (EstiloDeCaucesNaturalesAntes = FormularioParaDiseñoDeCuenca.EstiloDeCaucesNaturalesAntes).Handle;
            // Text styles are not stored as handles. The constructor for an existing object
            // recreates them by name from Sufijo.
            EstiloDeTextoDeNombre = FormularioParaDiseñoDeCuenca.EstiloDeTextoDeNombre;
            EstiloDeTextoDeSuperficiesAhora = FormularioParaDiseñoDeCuenca.EstiloDeTextoDeLasSuperficiesEtiquetasAhora;
            EstiloDeTextoDeSuperficiesAntes = FormularioParaDiseñoDeCuenca.EstiloDeTextoDeLasSuperficiesEtiquetasAntes;
            // Created only after every property and style is set, because each of these objects is
            // handed this catchment.
            EtiquetaDeIdentificacion = new EtiquetaDeIdentificacionClass(this);
            GastoPuntualPluvial = new GastoPuntualPluvialClass(this);
        }
        //Existente
        internal Cuenca(Documento Documento, ObjectId ObjectId): base(Documento)
        {
            // Same undo-recording pattern as the constructor for a new object. Here the existing
            // entity is only reopened for write and the transaction is committed.
            this.Documento = Documento;
            Documento.Database.DisableUndoRecording(true);
            try
            {
                using (Transaction Transaccion = Documento.Database.TransactionManager.StartTransaction())
                {
                    Polyline = Transaccion.GetObject(ObjectId, OpenMode.ForWrite) as Autodesk.AutoCAD.DatabaseServices.Polyline;
                    Transaccion.Commit();
                }
            }
            catch (Autodesk.AutoCAD.Runtime.Exception E)
            {
                WebService.SendException(Assembly.GetExecutingAssembly(), E, this);
            }
            finally
            {
                Documento.Database.DisableUndoRecording(false);
            }
            // The stored properties must be loaded before Sufijo is read to name the layer and the
            // text styles.
            InicializarGALDANEXPropiedades();
            Capa = new Capa(Documento, "HTPDU_CUENCA_" + Sufijo);
            // Each style is rebuilt from its stored handle. The colour, the 0 argument and, where
            // given, the null ObjectId and default line weight are the values passed alongside
            // that handle.
            EstiloDeArea = new Estilo(Documento, GALDANEXPropiedades["EstiloDeArea"], true, Color.FromArgb(255, 0, 0), 0, ObjectId.Null, LineWeight.ByLineWeightDefault);
            EstiloDeNombre = new Estilo(Documento, GALDANEXPropiedades["EstiloDeNombre"], true, Color.FromArgb(255, 255, 0), 0, ObjectId.Null, LineWeight.ByLineWeightDefault);
            EstiloDeAreasDeInfluencia = new Estilo(Documento, GALDANEXPropiedades["EstiloDeAreasDeInfluencia"], true, Color.FromArgb(0, 192, 0), 0);
            EstiloDeSuperficiesAhora = new Estilo(Documento, GALDANEXPropiedades["EstiloDeSuperficiesAhora"], true, Color.FromArgb(0, 192, 0), 0);
            EstiloDeSuperficiesEtiquetasAhora = new Estilo(Documento, GALDANEXPropiedades["EstiloDeSuperficiesEtiquetasAhora"], true, Color.FromArgb(255, 255, 0), 0);
            EstiloDeCaucesEnTerrenoAhora = new Estilo(Documento, GALDANEXPropiedades["EstiloDeCaucesEnTerrenoAhora"], true, Color.FromArgb(0, 192, 0), 0);
            EstiloDeCaucesNaturalesAhora = new Estilo(Documento, GALDANEXPropiedades["EstiloDeCaucesNaturalesAhora"], true, Color.FromArgb(0, 192, 0), 0);
            EstiloDeSuperficiesAntes = new Estilo(Documento, GALDANEXPropiedades["EstiloDeSuperficiesAntes"], true, Color.FromArgb(0, 192, 0), 0);
            EstiloDeSuperficiesEtiquetasAntes = new Estilo(Documento, GALDANEXPropiedades["EstiloDeSuperficiesEtiquetasAntes"], true, Color.FromArgb(255, 255, 0), 0);
            EstiloDeCaucesEnTerrenoAntes = new Estilo(Documento, GALDANEXPropiedades["EstiloDeCaucesEnTerrenoAntes"], true, Color.FromArgb(0, 192, 0), 0);
            EstiloDeCaucesNaturalesAntes = new Estilo(Documento, GALDANEXPropiedades["EstiloDeCaucesNaturalesAntes"], true, Color.FromArgb(0, 192, 0), 0);
            // Text style names are "HTPDU_CUENCA_" plus CE, SEAH or SEAN plus Sufijo, each with a
            // fixed 100-point bold Arial Narrow font.
            EstiloDeTextoDeNombre = new EstiloDeTexto(Documento, "HTPDU_CUENCA_CE_" + Sufijo, new Font("Arial Narrow", 100, FontStyle.Bold));
            EstiloDeTextoDeSuperficiesAhora = new EstiloDeTexto(Documento, "HTPDU_CUENCA_SEAH_" + Sufijo, new Font("Arial Narrow", 100, FontStyle.Bold));
            EstiloDeTextoDeSuperficiesAntes = new EstiloDeTexto(Documento, "HTPDU_CUENCA_SEAN_" + Sufijo, new Font("Arial Narrow", 100, FontStyle.Bold));
            EtiquetaDeIdentificacion = new EtiquetaDeIdentificacionClass(this);
            // Reloads the zones saved by handle before the discharge object is created. The
            // constructor for a new object has no saved zones to reload.
            RecuperarAreasDeInfluencia();
            GastoPuntualPluvial = new GastoPuntualPluvialClass(this);
        }
        /// <summary>
        /// Reopens the entity by its ObjectId in a fresh transaction and moves it onto Capa. The
        /// area style is applied only while the layer is on. With ConservarCambiosDeUsuario true,
        /// the style is skipped where the user has changed the entity, and with false it is always
        /// reapplied. The label, the zones and the discharge are updated after the transaction,
        /// passing the same flag along.
        /// </summary>
        internal void Actualizar(Boolean ConservarCambiosDeUsuario = true)
        {
            Documento.Database.DisableUndoRecording(true);
            try
            {
                using (Transaction Transaccion = Documento.Database.TransactionManager.StartTransaction())
                {
                    Polyline = Transaccion.GetObject(Polyline.ObjectId, OpenMode.ForWrite) as Autodesk.AutoCAD.DatabaseServices.Polyline;
                    Polyline.Layer = Capa.Nombre;
                    if (Capa.Encendida)
                    {
                        if (ConservarCambiosDeUsuario)
                        {
                            if (!EstiloDeArea.TieneCambiosDeUsuario(Polyline)) EstiloDeArea.Aplicar(Polyline);
                        }
                        else EstiloDeArea.Aplicar(Polyline);
                    }
                    Transaccion.Commit();
                }
            }
            catch (Autodesk.AutoCAD.Runtime.Exception E)
            {
                WebService.SendException(Assembly.GetExecutingAssembly(), E, this);
            }
            finally
            {
                Documento.Database.DisableUndoRecording(false);
            }
            EtiquetaDeIdentificacion.Actualizar(ConservarCambiosDeUsuario);
            // ToList is needed because ForEach is a List method. It also makes the loop run over a
            // snapshot of the zones.
            AreasDeInfluencia.Values.ToList().ForEach(P => P.Actualizar(ConservarCambiosDeUsuario));
            GastoPuntualPluvial.Actualizar(ConservarCambiosDeUsuario);
        }
        /// <summary>
        /// Requires NubeDeEstaciones to resolve. The NubeDeEstaciones setter calls this only after
        /// storing the cloud's handle. Existing zones are deleted first, so calling it again
        /// replaces them instead of adding duplicates.
        /// </summary>
        internal void GenerarAreasDeInfluencia()
        {
            AreasDeInfluencia.Values.ToList().ForEach(P=>P.Borrar());
            AreasDeInfluencia.Clear();
            GeometryFactory GeometryFactory = new GeometryFactory();
            // CreatePolygon needs a closed ring, so the first vertex is appended again at the end.
            // Z values from Puntos are dropped.
            Polygon Poligono1 = GeometryFactory.CreatePolygon(Puntos.Select(P => new Coordinate(P.X, P.Y)).Append(new Coordinate(Puntos[0].X,Puntos[0].Y)).ToArray());
            foreach (NubeDeEstaciones.PoligonoDeThiessen PoligonoDeThiessen in NubeDeEstaciones.PoligonosDeThiessen.Values)
            {
                // Each Thiessen polygon's 2D vertices are closed into a ring the same way before
                // it is intersected with the catchment.
                Polygon Poligono2 = GeometryFactory.CreatePolygon(PoligonoDeThiessen.Polyline.GetVertices2d().Select(P => new Coordinate(P.X, P.Y)).Append(new Coordinate(PoligonoDeThiessen.Polyline.GetVertices2d()[0].X, PoligonoDeThiessen.Polyline.GetVertices2d()[0].Y)).ToArray());
                Geometry Interseccion = Poligono1.Intersection(Poligono2);
                // A multipart intersection yields one zone per part. For example, a catchment that
                // crosses one Thiessen polygon in two separate lobes gets two zones linked to the
                // same station.
                for (int i = 0; i < Interseccion.NumGeometries; i++)
                {
                    Geometry Parte = Interseccion.GetGeometryN(i);
                    // A part with no coordinates, such as an empty intersection where the polygons
                    // do not overlap, produces no zone.
                    if (Parte.Coordinates.Count() > 0)
                    {
                        // Each piece's coordinates, including its closing repeat, are passed as
                        // the zone's points.
                        AreaDeInfluencia AreaDeInfluencia = new AreaDeInfluencia(this, Parte.Coordinates.ToList().Select(C => new Point2d(C.X, C.Y)).ToList());
                        AreaDeInfluencia.PoligonoDeThiessen = PoligonoDeThiessen;
                        AreasDeInfluencia.Add(AreaDeInfluencia.Handle, AreaDeInfluencia);
                    }
                }
            }
            // The handles are persisted so that RecuperarAreasDeInfluencia can rebuild the zones
            // when the drawing is reopened.
            GALDANEXPropiedades["AreasDeInfluencia"] = String.Join("_", AreasDeInfluencia.Values.Select(A => A.Handle));
        }
        /// <summary>
        /// Splits the stored text on "_" and parses each piece with long.TryParse. Pieces that fail
        /// to parse, are not found in the database, or are erased are dropped. The property is then
        /// rewritten from the surviving zones, which prunes stale entries. A repeated handle would
        /// make Dictionary.Add throw ArgumentException.
        /// </summary>
        internal void RecuperarAreasDeInfluencia()
        {
            String[] HandlesSeparados = GALDANEXPropiedades["AreasDeInfluencia"].Split('_');
            foreach (String HandleString in HandlesSeparados)
            {
                long HandleLong;
                if (long.TryParse(HandleString, out HandleLong))
                {
                    ObjectId PolylineObjectId;
                    if (Documento.Database.TryGetObjectId(new Handle(HandleLong), out PolylineObjectId) && !(PolylineObjectId.IsErased)) AreasDeInfluencia.Add(HandleString, new AreaDeInfluencia(this, PolylineObjectId));
                }
            }
            GALDANEXPropiedades["AreasDeInfluencia"] = String.Join("_", AreasDeInfluencia.Values.Select(A => A.Handle));
        }
        /// <summary>
        /// Calls Borrar on every zone before clearing the dictionary and the stored handle list.
        /// With a cloud still set, the rainfall methods then return 0 until the zones are
        /// regenerated.
        /// </summary>
        internal void BorrarAreasDeInfluencia()
        {
            AreasDeInfluencia.Values.ToList().ForEach(P => P.Borrar());
            AreasDeInfluencia.Clear();
            GALDANEXPropiedades["AreasDeInfluencia"] = String.Empty;
        }
    }
}
