/*
 * Persists a regulation system's settings as strings in GALDANEXPropiedades and derives counts,
 * wells and entities from the Hileras and Pozos dictionaries. Typed property getters parse the
 * stored text; when parsing fails, they write a default back and return it. One constructor builds
 * a new system from the pre-design and design forms: it creates a DBText in model space, lays out
 * rows side by side, then builds the drain. The other reopens an existing DBText and rebuilds
 * styles, wells, rows and drain from stored values. The update methods cascade. ActualizarCamaras
 * repositions rows, then ActualizarTroncales refreshes trunks, the design and the drain.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Reflection;
using System.Collections.Generic;
using System.Globalization;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.DatabaseServices;
using BraroMex;
namespace ZenviTo
{
    internal partial class SistemaDeRegulacion : GALDANEXObjeto
    {
        /// <summary>
        /// Parsing uses the current culture. When the stored text is missing or unparsable, the
        /// assignment expression stores 0.75, formatted in the current culture, and that same
        /// string is converted back. So reading the property can write to GALDANEXPropiedades.
        /// </summary>
        internal double CoeficienteDeDescargaDeDerivaciones { get => Double.TryParse(GALDANEXPropiedades["CoeficienteDeDescargaDeDerivaciones"], NumberStyles.Float, CultureInfo.CurrentCulture, out double result) ? result : Convert.ToDouble(GALDANEXPropiedades["CoeficienteDeDescargaDeDerivaciones"] = Convert.ToString(0.75)); set => GALDANEXPropiedades["CoeficienteDeDescargaDeDerivaciones"] = Convert.ToString(value); }
        /// <summary>
        /// Same read-or-default pattern for an integer, with "0" as the stored fallback. The getter
        /// never throws on bad text; it resets the entry instead.
        /// </summary>
        internal int IndiceDeDiametroDeDerivaciones { get => Int32.TryParse(GALDANEXPropiedades["IndiceDeDiametroDeDerivaciones"], out int result) ? result : Convert.ToInt32(GALDANEXPropiedades["IndiceDeDiametroDeDerivaciones"] = "0"); set => GALDANEXPropiedades["IndiceDeDiametroDeDerivaciones"] = Convert.ToString(value); }
        internal bool ConsiderarUnicamenteDren { get => Boolean.TryParse(GALDANEXPropiedades["ConsiderarUnicamenteDren"], out bool result) ? result : Convert.ToBoolean(GALDANEXPropiedades["ConsiderarUnicamenteDren"] = "false"); set => GALDANEXPropiedades["ConsiderarUnicamenteDren"] = Convert.ToString(value); }
        internal int IndiceDeDiametroDeSalida { get => Int32.TryParse(GALDANEXPropiedades["IndiceDeDiametroDeSalida"], out int result) ? result : Convert.ToInt32(GALDANEXPropiedades["IndiceDeDiametroDeSalida"] = "0"); set => GALDANEXPropiedades["IndiceDeDiametroDeSalida"] = Convert.ToString(value); }
        /// <summary>
        /// Uses Double.TryParse's default style and culture, unlike the coefficient properties, and
        /// falls back to the text "0.0".
        /// </summary>
        internal double AlturaDeSalida { get => Double.TryParse(GALDANEXPropiedades["AlturaDeSalida"], out double result) ? result : Convert.ToDouble(GALDANEXPropiedades["AlturaDeSalida"] = "0.0"); set => GALDANEXPropiedades["AlturaDeSalida"] = Convert.ToString(value); }
        internal double CoeficienteDeDescargaDeSalida { get => Double.TryParse(GALDANEXPropiedades["CoeficienteDeDescargaDeSalida"], NumberStyles.Float, CultureInfo.CurrentCulture, out double result) ? result : Convert.ToDouble(GALDANEXPropiedades["CoeficienteDeDescargaDeSalida"] = Convert.ToString(0.82)); set => GALDANEXPropiedades["CoeficienteDeDescargaDeSalida"] = Convert.ToString(value); }
        internal int IndiceDeDiametroDeDren { get => Int32.TryParse(GALDANEXPropiedades["IndiceDeDiametroDeDren"], out int result) ? result : Convert.ToInt32(GALDANEXPropiedades["IndiceDeDiametroDeDren"] = "0"); set => GALDANEXPropiedades["IndiceDeDiametroDeDren"] = Convert.ToString(value); }
        /// <summary>
        /// The table entry is multiplied by 0.0254 to turn inches into metres, so an entry of 4
        /// gives 0.1016. The index must be within DiametrosDeDren or the lookup throws.
        /// </summary>
        internal double DiametroDeDren => DiametrosDeDren[IndiceDeDiametroDeDren] * 0.0254;
        /// <summary>
        /// The table entry is divided by 100 to turn centimetres into metres, so an entry of 60
        /// gives 0.6. It is indexed by the drain diameter index, not a separate one.
        /// </summary>
        internal double DiametroDeZanjaDeDren => DiametrosDeZanjaDeDren[IndiceDeDiametroDeDren] / 100.0;
        internal bool DrenHabilitado { get => Boolean.TryParse(GALDANEXPropiedades["DrenHabilitado"], out bool result) ? result : Convert.ToBoolean(GALDANEXPropiedades["DrenHabilitado"] = "false"); set => GALDANEXPropiedades["DrenHabilitado"] = Convert.ToString(value); }
        /// <summary>
        /// Totals over every row; zero when there are no rows.
        /// </summary>
        internal int NoDeTapas => Hileras.Values.Sum(H => H.NoDeTapas);
        internal int NoDeCamaras => Hileras.Values.Sum(H => H.NoDeCamaras);
        internal int NoDeDerivacionesDeEntrada => Hileras.Values.Count(H => H.DerivacionDeEntrada);
        /// <summary>
        /// Counts the tee-type inlet branches over rows with an inlet branch, then subtracts one
        /// when the inlet well's row is a tee. Example: three tee rows, one of them the inlet
        /// well's row, gives 2.
        /// </summary>
        internal int NoDeTeesDeEntrada => Hileras.Values.Where(H => H.DerivacionDeEntrada).Count(H => H.TipoDeDerivacionDeEntrada == Hilera.TipoDeTroncal.EnTee) - (PozoDeEntrada.Hilera.TipoDeDerivacionDeEntrada == Hilera.TipoDeTroncal.EnTee ? 1 : 0);
        /// <summary>
        /// Elbows are the branches turned right or left; the inlet well's row is discounted the
        /// same way as in the tee count.
        /// </summary>
        internal int NoDeCodosDeEntrada => Hileras.Values.Where(H => H.DerivacionDeEntrada).Count(H => H.TipoDeDerivacionDeEntrada == Hilera.TipoDeTroncal.ALaDerecha || H.TipoDeDerivacionDeEntrada == Hilera.TipoDeTroncal.ALaIzquierda) - (PozoDeEntrada.Hilera.TipoDeDerivacionDeEntrada == Hilera.TipoDeTroncal.ALaDerecha || PozoDeEntrada.Hilera.TipoDeDerivacionDeEntrada == Hilera.TipoDeTroncal.ALaIzquierda ? 1 : 0);
        internal int NoDeDerivacionesDeSalida => Hileras.Values.Count(H => H.DerivacionDeSalida);
        internal int NoDeTeesDeSalida => Hileras.Values.Where(H => H.DerivacionDeSalida).Count(H => H.TipoDeDerivacionDeSalida == Hilera.TipoDeTroncal.EnTee) - (PozoDeSalida.Hilera.TipoDeDerivacionDeSalida == Hilera.TipoDeTroncal.EnTee ? 1 : 0);
        internal int NoDeCodosDeSalida => Hileras.Values.Where(H => H.DerivacionDeSalida).Count(H => H.TipoDeDerivacionDeSalida == Hilera.TipoDeTroncal.ALaDerecha || H.TipoDeDerivacionDeSalida == Hilera.TipoDeTroncal.ALaIzquierda) - (PozoDeSalida.Hilera.TipoDeDerivacionDeSalida == Hilera.TipoDeTroncal.ALaDerecha || PozoDeSalida.Hilera.TipoDeDerivacionDeSalida == Hilera.TipoDeTroncal.ALaIzquierda ? 1 : 0);
        /// <summary>
        /// Same tee count as NoDeTeesDeSalida, but without subtracting the outlet well's row.
        /// </summary>
        internal int NoDeTeeDeSalida => Hileras.Values.Where(H => H.DerivacionDeSalida).Count(H => H.TipoDeDerivacionDeSalida == Hilera.TipoDeTroncal.EnTee);
        /// <summary>
        /// True when any row has an upper well.
        /// </summary>
        internal bool TienePozoSuperior => Hileras.Values.ToList().Exists(H => H.PozoSuperior != null);
        internal bool TienePozoInferior => Hileras.Values.ToList().Exists(H => H.PozoInferior != null);
        /// <summary>
        /// Takes the first well flagged as inlet in dictionary order. Indexing [0] throws when none
        /// is flagged, so the tee and elbow counts also need an inlet well to exist.
        /// </summary>
        internal Pozo PozoDeEntrada => Pozos.Values.Where(P => P.EsEntrada).ToArray()[0];
        internal Pozo PozoDeSalida => Pozos.Values.Where(P => P.EsSalida).ToArray()[0];
        /// <summary>
        /// First and last in the dictionary's enumeration order. Both throw when Hileras is empty.
        /// </summary>
        internal Hilera HileraInicial => Hileras.Values.First();
        internal Hilera HileraFinal => Hileras.Values.Last();
        internal Red Red
        {
            get
            {
                // Looks for the network first on the inlet well's manhole, then on the outlet
                // well's, then on the first segment. It returns null when none of them is
                // available.
                if (PozoDeEntrada.PozoDeVisita != null)
                    return PozoDeEntrada.PozoDeVisita.Red;
                else if (PozoDeSalida.PozoDeVisita != null)
                    return PozoDeSalida.PozoDeVisita.Red;
                else if (TieneTramos)
                    return Tramos[0].Red;
                return null;
            }
        }
        /// <summary>
        /// Lists the drain polyline first, then every row's entities, then every well's. Dren must
        /// already be built.
        /// </summary>
        internal List<Entity> Todo => new List<Entity>() { Dren.Polyline }.Concat(Hileras.Values.SelectMany(H => H.Todo)).ToList().Concat(Pozos.Values.SelectMany(P => P.Todo)).ToList();
        internal bool HabilitadoParaPerfilHidraulico = false;
        /// <summary>
        /// Rows keyed by string; most loops here walk Values in enumeration order.
        /// </summary>
        internal Dictionary<string, Hilera> Hileras = new Dictionary<string, Hilera>();
        internal Dictionary<string, Pozo> Pozos = new Dictionary<string, Pozo>();
        /// <summary>
        /// Builds a brand-new system from the results of the pre-design form and the design form.
        /// </summary>
        internal SistemaDeRegulacion(Documento Documento, FormularioParaSistemaDeRegulacionPreDiseño FormularioParaSistemaDeRegulacionPreDiseño, FormularioParaDiseñoDeSistemaDeRegulacion FormularioParaDiseñoDeSistemaDeRegulacion) : base(Documento)
        {
            this.Documento = Documento;
            // Undo recording is off while the DBText is created, so that step is not recorded for
            // undo. The finally block turns recording back on even if the transaction fails.
            Documento.Database.DisableUndoRecording(true);
            try
            {
                using (Transaction T = Documento.Database.TransactionManager.StartTransaction())
                {
                    BlockTable BlockTable = (BlockTable)T.GetObject(Documento.Database.BlockTableId, OpenMode.ForRead);
                    BlockTableRecord MsBlockTableRecord = (BlockTableRecord)T.GetObject(BlockTable[BlockTableRecord.ModelSpace], OpenMode.ForWrite);
                    // A new empty DBText is appended to model space and committed, and is kept as
                    // this object's DBText.
                    DBText = new DBText();
                    MsBlockTableRecord.AppendEntity(DBText);
                    T.AddNewlyCreatedDBObject(DBText, true);
                    T.Commit();
                }
            }
            catch (Autodesk.AutoCAD.Runtime.Exception ex)
            {
                // Only AutoCAD runtime exceptions are caught: they are reported through the web
                // service and construction continues. Any other exception propagates.
                GALDANEX.WebService.SendException(Assembly.GetExecutingAssembly(), ex, this);
            }
            finally
            {
                Documento.Database.DisableUndoRecording(false);
            }
            // Runs after the DBText assignment.
            InicializarGALDANEXPropiedades();
            // A new system always gets a fresh upper-case GUID as its Id.
            GALDANEXPropiedades["Id"] = Guid.NewGuid().ToString().ToUpper();
            GALDANEXPropiedades["Sufijo"] = FormularioParaDiseñoDeSistemaDeRegulacion.SufijoDeCapa;
            Capa = FormularioParaDiseñoDeSistemaDeRegulacion.Capa;
            // Each assignment sets the style property and stores its Handle in one expression. The
            // reopen constructor later passes these stored values to new Estilo instances.
            GALDANEXPropiedades["EstiloDeArea"] = (EstiloDeArea = FormularioParaDiseñoDeSistemaDeRegulacion.EstiloDeArea).Handle;
            GALDANEXPropiedades["EstiloDeColector"] = (EstiloDeColector = FormularioParaDiseñoDeSistemaDeRegulacion.EstiloDeColector).Handle;
            GALDANEXPropiedades["EstiloDeTapas"] = (EstiloDeTapas = FormularioParaDiseñoDeSistemaDeRegulacion.EstiloDeTapas).Handle;
            GALDANEXPropiedades["EstiloDeCamaras"] = (EstiloDeCamaras = FormularioParaDiseñoDeSistemaDeRegulacion.EstiloDeCamaras).Handle;
            GALDANEXPropiedades["EstiloDeDren"] = (EstiloDeDren = FormularioParaDiseñoDeSistemaDeRegulacion.EstiloDeDren).Handle;
            GALDANEXPropiedades["EstiloDePozos"] = (EstiloDePozos = FormularioParaDiseñoDeSistemaDeRegulacion.EstiloDePozos).Handle;
            GALDANEXPropiedades["EstiloDePozosEtiquetas"] = (EstiloDePozosEtiquetas = FormularioParaDiseñoDeSistemaDeRegulacion.EstiloDePozosEtiquetas).Handle;
            GALDANEXPropiedades["EstiloDePozosNumeracion"] = (EstiloDePozosNumeracion = FormularioParaDiseñoDeSistemaDeRegulacion.EstiloDePozosNumeracion).Handle;
            // Text styles are not stored in the dictionary. The reopen constructor recreates them
            // by name from Sufijo.
            EstiloDeTextoDePozosEtiquetas = FormularioParaDiseñoDeSistemaDeRegulacion.EstiloDeTextoDePozosEtiquetas;
            EstiloDeTextoDePozosNumeracion = FormularioParaDiseñoDeSistemaDeRegulacion.EstiloDeTextoDePozosNumeracion;
            VolumenNecesario = FormularioParaSistemaDeRegulacionPreDiseño.VolumenNecesario;
            VolumenAlmacenado = FormularioParaSistemaDeRegulacionPreDiseño.VolumenAlmacenado;
            Camara = FormularioParaSistemaDeRegulacionPreDiseño.Camara;
            // The form gives centimetres, and dividing by 100 stores metres (30 becomes 0.3).
            // Porosity is treated the same way, so 40 percent becomes 0.4.
            Colchon = FormularioParaSistemaDeRegulacionPreDiseño.Colchon / 100.0;
            Plantilla = FormularioParaSistemaDeRegulacionPreDiseño.Plantilla / 100.0;
            Separacion = FormularioParaSistemaDeRegulacionPreDiseño.Separacion / 100.0;
            PerimetroDeGrava = FormularioParaSistemaDeRegulacionPreDiseño.PerimetroDeGrava / 100.0;
            PorosidadDeGrava = FormularioParaSistemaDeRegulacionPreDiseño.PorosidadDeGrava / 100.0;
            DrenHabilitado = FormularioParaSistemaDeRegulacionPreDiseño.DrenHabilitado;
            IndiceDeDiametroDeDren = FormularioParaSistemaDeRegulacionPreDiseño.IndiceDeDiametroDeDren;
            // Builds one entry per row: HilerasA rows with CamarasA chambers, then HilerasB rows
            // with CamarasB chambers.
            List<int> CamarasPorHilera = new List<int>();
            for (int i = 0; i < FormularioParaSistemaDeRegulacionPreDiseño.MotorParaCalculoDeRegulacion.HilerasA; i++)
                CamarasPorHilera.Add(Convert.ToInt32(FormularioParaSistemaDeRegulacionPreDiseño.MotorParaCalculoDeRegulacion.CamarasA));
            for (int i = 0; i < FormularioParaSistemaDeRegulacionPreDiseño.MotorParaCalculoDeRegulacion.HilerasB; i++)
                CamarasPorHilera.Add(Convert.ToInt32(FormularioParaSistemaDeRegulacionPreDiseño.MotorParaCalculoDeRegulacion.CamarasB));
            // Sorted so rows with more chambers come first. Example: 2 rows of 10 plus 1 row of 12
            // gives [12, 10, 10].
            CamarasPorHilera = CamarasPorHilera.OrderByDescending(i => i).ToList();
            int NoDeHileras = CamarasPorHilera.Count;
            // One progress step per row.
            ProgressMeter ProgressMeter = new ProgressMeter().Initialize("Generando Sistema de Regulación...", NoDeHileras);
            if (NoDeHileras == 1)
            {
                // A single row uses the overload that takes only the outer width and its chamber
                // count.
                CrearHilera(AnchoExterior, CamarasPorHilera[0]);
                ProgressMeter.MeterProgress();
            }
            else
            {
                // Rows are laid side by side from 0: the first and last span AnchoExterior and
                // inner rows AnchoInterior. Example: three rows with widths 2.0 and 1.5 get the
                // spans 0–2, 2–3.5 and 3.5–5.5. The last argument marks the final row.
                double PosicionFinalHileraAnterior = 0.0;
                for (int i = 0; i < NoDeHileras; i++)
                {
                    double PosicionInicialDeHilera = PosicionFinalHileraAnterior;
                    PosicionFinalHileraAnterior += i == 0 || i == NoDeHileras - 1 ? AnchoExterior : AnchoInterior;
                    CrearHilera(PosicionInicialDeHilera, PosicionFinalHileraAnterior, i, CamarasPorHilera[i], i == NoDeHileras - 1);
                    ProgressMeter.MeterProgress();
                }
            }
            // The drain is created only after every row exists.
            Dren = new SubDrenaje(this);
            ProgressMeter.Stop();
            // The geometry-modification form is registered in the palette set under this system's
            // Sufijo.
            Documento.PaletteSet.AddControl(Sufijo, FormularioParaSistemaDeRegulacionModificacionDeGeometria = new FormularioParaSistemaDeRegulacionModificacionDeGeometria(this));
        }
        /// <summary>
        /// Rebuilds a system from an existing DBText in the drawing.
        /// </summary>
        internal SistemaDeRegulacion(Documento Documento, ObjectId ObjectId) : base(Documento)
        {
            this.Documento = Documento;
            Documento.Database.DisableUndoRecording(true);
            try
            {
                using (Transaction T = Documento.Database.TransactionManager.StartTransaction())
                {
                    // The cast uses as, so the object is null when the id does not refer to a
                    // DBText.
                    DBText = T.GetObject(ObjectId, OpenMode.ForWrite) as DBText;
                    T.Commit();
                }
            }
            catch (Autodesk.AutoCAD.Runtime.Exception ex)
            {
                GALDANEX.WebService.SendException(Assembly.GetExecutingAssembly(), ex, this);
            }
            finally
            {
                Documento.Database.DisableUndoRecording(false);
            }
            InicializarGALDANEXPropiedades();
            // An existing Id is kept; a GUID is generated only when the entry is null or empty.
            if (string.IsNullOrEmpty(GALDANEXPropiedades["Id"]))
                GALDANEXPropiedades["Id"] = Guid.NewGuid().ToString().ToUpper();
            // The layer name is fixed prefix plus Sufijo.
            Capa = new Capa(Documento, "HTPDU_SIS_REG_" + Sufijo);
            // Each style is rebuilt from the value stored by the creating constructor, with the
            // colour passed alongside.
            EstiloDeArea = new Estilo(Documento, GALDANEXPropiedades["EstiloDeArea"], true, Color.FromArgb(255, 128, 0));
            EstiloDeColector = new Estilo(Documento, GALDANEXPropiedades["EstiloDeColector"], true, Color.LimeGreen);
            EstiloDeTapas = new Estilo(Documento, GALDANEXPropiedades["EstiloDeTapas"], true, Color.FromArgb(246, 178, 107));
            EstiloDeCamaras = new Estilo(Documento, GALDANEXPropiedades["EstiloDeCamaras"], true, Color.FromArgb(246, 178, 107));
            EstiloDeDren = new Estilo(Documento, GALDANEXPropiedades["EstiloDeDren"], true, Color.Firebrick);
            EstiloDePozos = new Estilo(Documento, GALDANEXPropiedades["EstiloDePozos"], true, Color.Firebrick);
            EstiloDePozosEtiquetas = new Estilo(Documento, GALDANEXPropiedades["EstiloDePozosEtiquetas"], true, Color.DeepSkyBlue);
            EstiloDePozosNumeracion = new Estilo(Documento, GALDANEXPropiedades["EstiloDePozosNumeracion"], true, Color.Red);
            // Label text style at 0.75 and numbering text style at 0.25, both Arial Narrow bold,
            // named by prefix plus Sufijo.
            EstiloDeTextoDePozosEtiquetas = new EstiloDeTexto(Documento, "HTPDU_SIS_REG_PE_" + Sufijo, new Font("Arial Narrow", 0.75f, FontStyle.Bold));
            EstiloDeTextoDePozosNumeracion = new EstiloDeTexto(Documento, "HTPDU_SIS_REG_PN_" + Sufijo, new Font("Arial Narrow", 0.25f, FontStyle.Bold));
            // Wells are recovered before rows, and the drain is built last, as in the creating
            // constructor.
            RecuperarPozos();
            RecuperarHileras();
            Dren = new SubDrenaje(this);
            Documento.PaletteSet.AddControl(Sufijo, FormularioParaSistemaDeRegulacionModificacionDeGeometria = new FormularioParaSistemaDeRegulacionModificacionDeGeometria(this));
        }
        /// <summary>
        /// Refreshes rows, then wells, then the drain. Wells and drain receive false as their
        /// second argument.
        /// </summary>
        internal void Actualizar(bool ConservarCambiosDeUsuario = true, bool RePosicionar = false)
        {
            Hileras.Values.ToList().ForEach(H => H.Actualizar(ConservarCambiosDeUsuario));
            Pozos.Values.ToList().ForEach(P => P.Actualizar(ConservarCambiosDeUsuario, false));
            Dren.Actualizar(ConservarCambiosDeUsuario, false);
        }
        internal void ActualizarTroncales(bool? OmitirCaracteristicasDeEntrada = null, bool? ConsiderarUnicamenteDren = null)
        {
            // A null argument falls back to the object's own stored setting.
            OmitirCaracteristicasDeEntrada = OmitirCaracteristicasDeEntrada ?? this.OmitirCaracteristicasDeEntrada;
            ConsiderarUnicamenteDren = ConsiderarUnicamenteDren ?? this.ConsiderarUnicamenteDren;
            // When inlet features are omitted, a row with no upper or lower well of its own loses
            // any trunk that runs to the inlet well.
            if (OmitirCaracteristicasDeEntrada.Value)
                foreach (Hilera H in Hileras.Values)
                {
                    if (!H.TienePozoSuperior && H.TienePozoTroncalSuperior && H.PozoTroncalSuperior == PozoDeEntrada)
                        H.QuitarTroncalSuperior();
                    if (!H.TienePozoInferior && H.TienePozoTroncalInferior && H.PozoTroncalInferior == PozoDeEntrada)
                        H.QuitarTroncalInferior();
                }
            // The same removal applies to trunks running to the outlet well when only the drain is
            // considered.
            if (ConsiderarUnicamenteDren.Value)
                foreach (Hilera H in Hileras.Values)
                {
                    if (!H.TienePozoSuperior && H.TienePozoTroncalSuperior && H.PozoTroncalSuperior == PozoDeSalida)
                        H.QuitarTroncalSuperior();
                    if (!H.TienePozoInferior && H.TienePozoTroncalInferior && H.PozoTroncalInferior == PozoDeSalida)
                        H.QuitarTroncalInferior();
                }
            // Every row's upper trunk is refreshed before any lower trunk. Then the design is
            // updated, and then the drain, keeping user changes and repositioning.
            Hileras.Values.ToList().ForEach(H => H.ActualizarTroncalSuperior());
            Hileras.Values.ToList().ForEach(H => H.ActualizarTroncalInferior());
            ActualizarDiseño();
            ActualizarDren(true, true);
        }
        internal void ActualizarCamaras(double? X = null)
        {
            // A given X moves the system's origin horizontally, keeping Y and setting Z to 0.
            if (X != null) Posicion = new Point3d((double)X, Posicion.Y, 0);
            double X0 = Posicion.X;
            // The local list shadows the Hileras field so rows can be indexed by position.
            List<Hilera> Hileras = this.Hileras.Values.ToList();
            for (int i = 0; i < Hileras.Count; i++)
            {
                // Each row spans from Posicion to the advanced X0, with outer rows using
                // AnchoExterior and inner rows AnchoInterior.
                double Posicion = X0;
                X0 += i == 0 || i == Hileras.Count - 1 ? AnchoExterior : AnchoInterior;
                // Inner rows centre their chambers in their span. The first row places them half a
                // separation plus half a chamber in from its right edge, and the last row measures
                // the same distance from its left edge. Example: a first row spanning 0–2, with
                // separation 0.3 and chamber width 0.9, gives 2 − 0.15 − 0.45 = 1.4. With one row,
                // the first-row rule applies.
                double XDeCamaras = (Posicion + X0) / 2d;
                if (i == 0)
                    XDeCamaras = X0 - Separacion / 2d - AnchoDeCamara / 2d;
                else if (i == Hileras.Count - 1)
                    XDeCamaras = Posicion + Separacion / 2d + AnchoDeCamara / 2d;
                Hileras[i].ActualizarCamaras(Posicion, X0, XDeCamaras);
            }
            // Trunks, design and drain are recalculated after all rows move.
            ActualizarTroncales();
        }
        /// <summary>
        /// Forwards to the drain's own update with the same flags.
        /// </summary>
        internal void ActualizarDren(bool ConservarCambiosDeUsuario = true, bool Reposicionar = false) { Dren.Actualizar(ConservarCambiosDeUsuario, Reposicionar); }
    }
}
