/*
 * Models one network of pozos and tramos in the drawing. The network is anchored on a DBText in
 * model space, and that object's string properties hold its settings. The typed properties parse
 * those strings and write a default back when parsing fails. The first constructor builds a
 * network from points and lines. The second reloads one from the anchor's ObjectId, using
 * underscore-joined handle lists of pozos, tramos and perfiles. Conectar re-links every tramo to
 * the pozos at its ends, so it has to run again after pozos or tramos are created, loaded or
 * moved; Conectada and the numbering walk those links.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Geometry;
using GeometryExtensions;
using BraroMex;

namespace ZenviTo
{
    /// <summary>
    /// A network stored through the GALDANEXObjeto base class. Its parent is the Documento, its
    /// type tag is HTPDUTipo and its persistent object is the DBText anchor.
    /// </summary>
    internal class Red : GALDANEXObjeto
    {
        /// <summary>
        /// Anchor entity. The first constructor creates it in model space and the second reopens it
        /// by ObjectId. It is what the DBObject override hands to the base class, and Borrar erases
        /// it first.
        /// </summary>
        private DBText DBText;

        /// <summary>
        /// Owning document. It supplies the database, the editor, and the document-wide Pozos and
        /// Tramos registries that CrearPozo, CrearTramo, BorrarPozo and BorrarTramo update.
        /// </summary>
        internal readonly Documento Documento;

        internal const string PREFIJO = "RED";
        /// <summary>
        /// Short codes placed in the text and dimension style names that the loading constructor
        /// builds, in the form HTPDU_RED_{code}_{Sufijo}.
        /// </summary>
        internal const string PREFIJO_POZOS_ETIQUETAS = "PE";
        internal const string PREFIJO_POZOS_NUMERACION = "PN";
        internal const string PREFIJO_TRAMOS_ETIQUETAS = "TE";
        internal const string PREFIJO_TRAMOS_CAIDAS_ETIQUETAS = "TCE";
        internal const string PREFIJO_TRAMOS_ETIQUETAS_SUPERIORES = "TES";
        internal const string PREFIJO_TRAMOS_ETIQUETAS_INFERIORES = "TEI";
        internal const string PREFIJO_SUPERFICIES_ETIQUETAS_AHORA = "TEAH";
        internal const string PREFIJO_SUPERFICIES_ETIQUETAS_ANTES = "TEAN";

        /// <summary>
        /// Values for the Alineacion property. A new network stores ALINEACION_ARRASTRE, and the
        /// Alineacion getter falls back to it when the stored text is not an integer.
        /// </summary>
        internal const int ALINEACION_ARRASTRE = 0;
        internal const int ALINEACION_CLAVE = 1;
        internal const int ALINEACION_EJE = 2;

        /// <summary>
        /// Type tag returned by the GALDANEXTipo override.
        /// </summary>
        internal const string HTPDUTipo = "ZenviToRed";

        /// <summary>
        /// Layer and drawing styles. The first constructor takes them from the form. The loading
        /// constructor rebuilds the Estilo fields from handles kept in the properties of the same
        /// names, and rebuilds the layer from its name.
        /// </summary>
        internal Capa Capa;
        internal Estilo EstiloDePozos;
        internal Estilo EstiloDePozosEtiquetas;
        internal Estilo EstiloDePozosNumeracion;
        internal Estilo EstiloDeTramos;
        internal Estilo EstiloDeTramosEtiquetas;
        internal Estilo EstiloDeTramosSentidoDeFlujo;
        internal Estilo EstiloDeTramosCaidasEtiquetas;
        internal Estilo EstiloDeSuperficiesAhora;
        internal Estilo EstiloDeSuperficiesEtiquetasAhora;
        internal Estilo EstiloDeSuperficiesCaucesEnTerrenoAhora;
        internal Estilo EstiloDeSuperficiesCaucesNaturalesAhora;
        internal Estilo EstiloDeSuperficiesAntes;
        internal Estilo EstiloDeSuperficiesEtiquetasAntes;
        internal Estilo EstiloDeSuperficiesCaucesEnTerrenoAntes;
        internal Estilo EstiloDeSuperficiesCaucesNaturalesAntes;
        internal EstiloDeTexto EstiloDeTextoDePozosEtiquetas;
        internal EstiloDeTexto EstiloDeTextoDePozosNumeracion;
        internal EstiloDeTexto EstiloDeTextoDeTramosEtiquetas;
        internal EstiloDeTexto EstiloDeTextoDeTramosCaidasEtiquetas;
        internal EstiloDeTexto EstiloDeTextoDeSuperficiesEtiquetasAhora;
        internal EstiloDeTexto EstiloDeTextoDeSuperficiesEtiquetasAntes;
        internal EstiloDeDimension EstiloDeDimensionDeTramosEtiquetasInferiores;
        internal EstiloDeDimension EstiloDeDimensionDeTramosEtiquetasSuperiores;
        /// <summary>
        /// Per-key tables kept as separate GALDANEXDiccionario objects, whose handles sit in the
        /// properties of the same names. CoeficientesDeRugosidad is keyed by material code.
        /// PendientesMinimas, EspaciosExteriores and EspaciosInteriores are keyed by diameter code,
        /// which is how BuscarPendienteMinima and the BuscarEspacio methods read them.
        /// </summary>
        internal GALDANEXDiccionario<double> CoeficientesDeRugosidad;
        internal GALDANEXDiccionario<double> EspaciosExteriores;
        internal GALDANEXDiccionario<double> EspaciosInteriores;
        internal GALDANEXDiccionario<double> PendientesMinimas;
        internal GALDANEXDiccionario<int> Poblaciones;

        internal override string GALDANEXTipo => HTPDUTipo;

        /// <summary>
        /// The network belongs to its document, so the parent handle is the document's handle.
        /// </summary>
        internal override string HandlePadre => Documento.Handle;

        internal override DBObject DBObject => DBText;

        /// <summary>
        /// Full set of property keys with their starting text. Every typed property below indexes
        /// GALDANEXPropiedades with one of these keys. A new dictionary is built on each get, so
        /// the FechaDeProyecto and Id entries read the clock at the moment of the call. An empty
        /// value for a handle list or a style handle means nothing has been stored yet.
        /// </summary>
        protected override ObservableDictionary<string, string> DiccionarioDeGALDANEXPropiedades
        {
            get
            {
                ObservableDictionary<string, string> _DiccionarioDeGALDANEXPopiedades = new ObservableDictionary<string, string>();
                _DiccionarioDeGALDANEXPopiedades.Add("Sufijo", string.Empty);
                _DiccionarioDeGALDANEXPopiedades.Add("EstiloDePozos", string.Empty);
                _DiccionarioDeGALDANEXPopiedades.Add("EstiloDePozosEtiquetas", string.Empty);
                _DiccionarioDeGALDANEXPopiedades.Add("EstiloDePozosNumeracion", string.Empty);
                _DiccionarioDeGALDANEXPopiedades.Add("EstiloDeTramos", string.Empty);
                _DiccionarioDeGALDANEXPopiedades.Add("EstiloDeTramosEtiquetas", string.Empty);
                _DiccionarioDeGALDANEXPopiedades.Add("EstiloDeTramosSentidoDeFlujo", string.Empty);
                _DiccionarioDeGALDANEXPopiedades.Add("EstiloDeTramosCaidasEtiquetas", string.Empty);
                _DiccionarioDeGALDANEXPopiedades.Add("EstiloDeSuperficiesAhora", string.Empty);
                _DiccionarioDeGALDANEXPopiedades.Add("EstiloDeSuperficiesEtiquetasAhora", string.Empty);
                _DiccionarioDeGALDANEXPopiedades.Add("EstiloDeSuperficiesCaucesEnTerrenoAhora", string.Empty);
                _DiccionarioDeGALDANEXPopiedades.Add("EstiloDeSuperficiesCaucesNaturalesAhora", string.Empty);
                _DiccionarioDeGALDANEXPopiedades.Add("EstiloDeSuperficiesAntes", string.Empty);
                _DiccionarioDeGALDANEXPopiedades.Add("EstiloDeSuperficiesEtiquetasAntes", string.Empty);
                _DiccionarioDeGALDANEXPopiedades.Add("EstiloDeSuperficiesCaucesEnTerrenoAntes", string.Empty);
                _DiccionarioDeGALDANEXPopiedades.Add("EstiloDeSuperficiesCaucesNaturalesAntes", string.Empty);
                _DiccionarioDeGALDANEXPopiedades.Add("Alineacion", ALINEACION_ARRASTRE.ToString());
                _DiccionarioDeGALDANEXPopiedades.Add("AportacionDeLongitudAcumulada", "80");
                _DiccionarioDeGALDANEXPopiedades.Add("ClaveDeDiametro", "PEADCS1E18");
                _DiccionarioDeGALDANEXPopiedades.Add("CoeficientesDeRugosidad", string.Empty);
                _DiccionarioDeGALDANEXPopiedades.Add("CoeficienteDeSeguridad", "1.5");
                _DiccionarioDeGALDANEXPopiedades.Add("ColchonMinimo", "0.9");
                _DiccionarioDeGALDANEXPopiedades.Add("DotacionPorPersona", "200");
                _DiccionarioDeGALDANEXPopiedades.Add("EscalaDeFlechasDeFlujo", "3.0");
                _DiccionarioDeGALDANEXPopiedades.Add("EspaciosExteriores", string.Empty);
                _DiccionarioDeGALDANEXPopiedades.Add("EspaciosInteriores", string.Empty);
                _DiccionarioDeGALDANEXPopiedades.Add("Estado", string.Empty);
                _DiccionarioDeGALDANEXPopiedades.Add("FechaDeProyecto", DateTime.Now.ToShortDateString());
                _DiccionarioDeGALDANEXPopiedades.Add("GastoMinimoPorTramo", "1.0");
                _DiccionarioDeGALDANEXPopiedades.Add("HabitantesPorUnidadesDrenadas", "5");
                // An 18-digit timestamp that runs from the year down to ten-thousandths of a
                // second.
                _DiccionarioDeGALDANEXPopiedades.Add("Id", DateTime.Now.ToString("yyyyMMddHHmmssffff"));
                _DiccionarioDeGALDANEXPopiedades.Add("IndiceDeEstado", "0");
                _DiccionarioDeGALDANEXPopiedades.Add("IndiceDeMunicipio", "0");
                _DiccionarioDeGALDANEXPopiedades.Add("Localidad", string.Empty);
                _DiccionarioDeGALDANEXPopiedades.Add("Municipio", string.Empty);
                _DiccionarioDeGALDANEXPopiedades.Add("NombreDeProyecto", string.Empty);
                _DiccionarioDeGALDANEXPopiedades.Add("PendienteMinima", "4.0");
                _DiccionarioDeGALDANEXPopiedades.Add("PendientesMinimas", string.Empty);
                _DiccionarioDeGALDANEXPopiedades.Add("Perfiles", string.Empty);
                _DiccionarioDeGALDANEXPopiedades.Add("PeriodoDeDiseño", "50");
                _DiccionarioDeGALDANEXPopiedades.Add("PoblacionTotal", "1000");
                _DiccionarioDeGALDANEXPopiedades.Add("Poblaciones", string.Empty);
                _DiccionarioDeGALDANEXPopiedades.Add("Pozos", string.Empty);
                _DiccionarioDeGALDANEXPopiedades.Add("RadioDePozos", "3.0");
                _DiccionarioDeGALDANEXPopiedades.Add("Tramos", string.Empty);
                _DiccionarioDeGALDANEXPopiedades.Add("TiranteMinimo", "1.5");
                _DiccionarioDeGALDANEXPopiedades.Add("UsarAreasTributarias", "false");
                _DiccionarioDeGALDANEXPopiedades.Add("UsarCambiosDeUsuario", "false");
                _DiccionarioDeGALDANEXPopiedades.Add("UsarConservarDensidadDeTramos", "false");
                _DiccionarioDeGALDANEXPopiedades.Add("UsarGastosPuntualesPluviales", "false");
                _DiccionarioDeGALDANEXPopiedades.Add("UsarGastoPuntualPluvialSimplificado", "false");
                _DiccionarioDeGALDANEXPopiedades.Add("UsarGastosPuntualesSanitarios", "false");
                _DiccionarioDeGALDANEXPopiedades.Add("UsarGenerarMemoriaDeCalculo", "false");
                _DiccionarioDeGALDANEXPopiedades.Add("UsarPendienteMinimaGeneral", "true");
                _DiccionarioDeGALDANEXPopiedades.Add("UsarPoblacionPorLongitudAcumulada", "true");
                _DiccionarioDeGALDANEXPopiedades.Add("UsarPoblacionPorUnidadesDrenadas", "false");
                _DiccionarioDeGALDANEXPopiedades.Add("UsarRealineacion", "false");
                _DiccionarioDeGALDANEXPopiedades.Add("UsarSentidoDeFlujo", "false");
                _DiccionarioDeGALDANEXPopiedades.Add("UsarSentidoDeFlujoEnPozos", "true");
                _DiccionarioDeGALDANEXPopiedades.Add("UsarSistemasDeRegulacion", "false");
                _DiccionarioDeGALDANEXPopiedades.Add("VelocidadMaxima", "5.0");
                _DiccionarioDeGALDANEXPopiedades.Add("VelocidadMinima", "0.3");
                return _DiccionarioDeGALDANEXPopiedades;
            }
        }

        /// <summary>
        /// Pattern shared by the int, double and bool properties below. The getter parses the
        /// stored text. If parsing fails, for example on empty or malformed text, it writes the
        /// default text back into the properties and returns that default converted. Here, a stored
        /// "x" is replaced by "0" and the getter returns 0. Setters store Convert.ToString of the
        /// value.
        /// </summary>
        internal int Alineacion {
            get { return int.TryParse(GALDANEXPropiedades["Alineacion"], out int _Alineacion) ? _Alineacion : Convert.ToInt32(GALDANEXPropiedades["Alineacion"] = ALINEACION_ARRASTRE.ToString()); }
            set { GALDANEXPropiedades["Alineacion"] = Convert.ToString(value); }
        }
        internal int AportacionDeLongitudAcumulada {
            get { return int.TryParse(GALDANEXPropiedades["AportacionDeLongitudAcumulada"], out int _AportacionDeLongitudAcumulada) ? _AportacionDeLongitudAcumulada : Convert.ToInt32(GALDANEXPropiedades["AportacionDeLongitudAcumulada"] = "80"); }
            set { GALDANEXPropiedades["AportacionDeLongitudAcumulada"] = Convert.ToString(value); }
        }
        /// <summary>
        /// Builds a bracketed, comma-separated list of quoted letters. S is added when
        /// UsarGastosPuntualesSanitarios is on, P when UsarGastosPuntualesPluviales is on, and R
        /// when TieneSistemaDeRegulacion is true. With none of these, S is used alone, so the list
        /// is never empty. Example: only the pluvial flag plus a regulation system gives ["P","R"].
        /// </summary>
        internal string Clasificaciones {
            get
            {
                var _Clasificaciones = new List<string>();
                if (UsarGastosPuntualesSanitarios) _Clasificaciones.Add("\"S\"");
                if (UsarGastosPuntualesPluviales) _Clasificaciones.Add("\"P\"");
                if (TieneSistemaDeRegulacion) _Clasificaciones.Add("\"R\"");
                if (_Clasificaciones.Empty()) _Clasificaciones.Add("\"S\"");
                return $"[{string.Join(",", _Clasificaciones.ToArray())}]";
            }
        }
        internal string ClaveDeDiametro {
            get { return GALDANEXPropiedades["ClaveDeDiametro"]; }
            set { GALDANEXPropiedades["ClaveDeDiametro"] = value; }
        }
        /// <summary>
        /// Material code of the network's diameter. The ClaveDeDiametro text is looked up in
        /// Catalogos.Diametros and that entry's Material.Clave is returned. The parameterless
        /// CoeficienteDeRugosidad overloads use this value as their key.
        /// </summary>
        internal string ClaveDeMaterial => Catalogos.Diametros[GALDANEXPropiedades["ClaveDeDiametro"]].Material.Clave;
        /// <summary>
        /// Double properties parse with NumberStyles.Float in the current culture. The fallback is
        /// written with Convert.ToString, which also uses the current culture, so the written text
        /// parses back the same way. For example, 1.5 is stored as "1,5" under a comma-decimal
        /// culture and still reads back as 1.5.
        /// </summary>
        internal double CoeficienteDeSeguridad {
            get { return double.TryParse(GALDANEXPropiedades["CoeficienteDeSeguridad"], NumberStyles.Float, CultureInfo.CurrentCulture, out double _CoeficienteDeSeguridad) ? _CoeficienteDeSeguridad : Convert.ToDouble(GALDANEXPropiedades["CoeficienteDeSeguridad"] = Convert.ToString(1.5)); }
            set { GALDANEXPropiedades["CoeficienteDeSeguridad"] = Convert.ToString(value); }
        }
        internal double ColchonMinimo {
            get { return double.TryParse(GALDANEXPropiedades["ColchonMinimo"], NumberStyles.Float, CultureInfo.CurrentCulture, out double _ColchonMinimo) ? _ColchonMinimo : Convert.ToDouble(GALDANEXPropiedades["ColchonMinimo"] = Convert.ToString(0.9)); }
            set { GALDANEXPropiedades["ColchonMinimo"] = Convert.ToString(value); }
        }
        internal double DotacionPorPersona {
            get { return double.TryParse(GALDANEXPropiedades["DotacionPorPersona"], out double _DotacionPorPersona) ? _DotacionPorPersona : Convert.ToDouble(GALDANEXPropiedades["DotacionPorPersona"] = "200"); }
            set { GALDANEXPropiedades["DotacionPorPersona"] = Convert.ToString(value); }
        }
        internal double EscalaDeFlechasDeFlujo {
            get { return double.TryParse(GALDANEXPropiedades["EscalaDeFlechasDeFlujo"], NumberStyles.Float, CultureInfo.CurrentCulture, out double _EscalaDeFlechasDeFlujo) ? _EscalaDeFlechasDeFlujo : Convert.ToDouble(GALDANEXPropiedades["EscalaDeFlechasDeFlujo"] = Convert.ToString(3.0)); }
            set { GALDANEXPropiedades["EscalaDeFlechasDeFlujo"] = Convert.ToString(value); }
        }
        internal string Estado {
            get { return GALDANEXPropiedades["Estado"]; }
            set { GALDANEXPropiedades["Estado"] = value; }
        }
        internal string FechaDeProyecto {
            get { return GALDANEXPropiedades["FechaDeProyecto"]; }
            set { GALDANEXPropiedades["FechaDeProyecto"] = value; }
        }
        internal double GastoMinimoPorTramo {
            get { return double.TryParse(GALDANEXPropiedades["GastoMinimoPorTramo"], NumberStyles.Float, CultureInfo.CurrentCulture, out double _GastoMinimoPorTramo) ? _GastoMinimoPorTramo : Convert.ToDouble(GALDANEXPropiedades["GastoMinimoPorTramo"] = Convert.ToString(1.0)); }
            set { GALDANEXPropiedades["GastoMinimoPorTramo"] = Convert.ToString(value); }
        }
        internal double HabitantesPorUnidadesDrenadas {
            get { return double.TryParse(GALDANEXPropiedades["HabitantesPorUnidadesDrenadas"], NumberStyles.Float, CultureInfo.CurrentCulture, out double _HabitantesPorUnidadesDrenadas) ? _HabitantesPorUnidadesDrenadas : Convert.ToDouble(GALDANEXPropiedades["HabitantesPorUnidadesDrenadas"] = Convert.ToString(5.0)); }
            set { GALDANEXPropiedades["HabitantesPorUnidadesDrenadas"] = Convert.ToString(value); }
        }
        /// <summary>
        /// Read-only here. Each constructor writes it: the first always stamps a new value, the
        /// second only when it is empty.
        /// </summary>
        internal string Id => GALDANEXPropiedades["Id"];
        internal int IndiceDeEstado {
            get { return int.TryParse(GALDANEXPropiedades["IndiceDeEstado"], out int _IndiceDeEstado) ? _IndiceDeEstado : Convert.ToInt32(GALDANEXPropiedades["IndiceDeEstado"] = "0"); }
            set { GALDANEXPropiedades["IndiceDeEstado"] = Convert.ToString(value); }
        }
        internal int IndiceDeMunicipio {
            get { return int.TryParse(GALDANEXPropiedades["IndiceDeMunicipio"], out int _IndiceDeMunicipio) ? _IndiceDeMunicipio : Convert.ToInt32(GALDANEXPropiedades["IndiceDeMunicipio"] = "0"); }
            set { GALDANEXPropiedades["IndiceDeMunicipio"] = Convert.ToString(value); }
        }
        internal string Localidad {
            get { return GALDANEXPropiedades["Localidad"]; }
            set { GALDANEXPropiedades["Localidad"] = value; }
        }
        internal string Municipio {
            get { return GALDANEXPropiedades["Municipio"]; }
            set { GALDANEXPropiedades["Municipio"] = value; }
        }
        internal string NombreDeProyecto {
            get { return GALDANEXPropiedades["NombreDeProyecto"]; }
            set { GALDANEXPropiedades["NombreDeProyecto"] = value; }
        }
        /// <summary>
        /// Name for the next pozo, one past the current count. With 3 pozos in the list, CrearPozo
        /// names the next one "4".
        /// </summary>
        internal int NumeracionDePozos => Pozos.Count + 1;
        internal double PendienteMinima {
            get { return double.TryParse(GALDANEXPropiedades["PendienteMinima"], NumberStyles.Float, CultureInfo.CurrentCulture, out double _PendienteMinima) ? _PendienteMinima : Convert.ToDouble(GALDANEXPropiedades["PendienteMinima"] = Convert.ToString(4.0)); }
            set { GALDANEXPropiedades["PendienteMinima"] = Convert.ToString(value); }
        }
        internal int PeriodoDeDiseño {
            get { return int.TryParse(GALDANEXPropiedades["PeriodoDeDiseño"], out int _PeriodoDeDiseño) ? _PeriodoDeDiseño : Convert.ToInt32(GALDANEXPropiedades["PeriodoDeDiseño"] = "50"); }
            set { GALDANEXPropiedades["PeriodoDeDiseño"] = Convert.ToString(value); }
        }
        internal double PoblacionTotal {
            get { return double.TryParse(GALDANEXPropiedades["PoblacionTotal"], out double _PoblacionTotal) ? _PoblacionTotal : Convert.ToDouble(GALDANEXPropiedades["PoblacionTotal"] = "1000"); }
            set { GALDANEXPropiedades["PoblacionTotal"] = Convert.ToString(value); }
        }
        internal double RadioDePozos {
            get { return double.TryParse(GALDANEXPropiedades["RadioDePozos"], NumberStyles.Float, CultureInfo.CurrentCulture, out double _RadioDePozos) ? _RadioDePozos : Convert.ToDouble(GALDANEXPropiedades["RadioDePozos"] = Convert.ToString(3.0)); }
            set { GALDANEXPropiedades["RadioDePozos"] = Convert.ToString(value); }
        }
        /// <summary>
        /// Read-only here. The first constructor sets it from the form's SufijoDeCapa, and the
        /// loading constructor uses it to rebuild the layer and style names.
        /// </summary>
        internal string Sufijo => GALDANEXPropiedades["Sufijo"];
        internal double TiranteMinimo {
            get { return double.TryParse(GALDANEXPropiedades["TiranteMinimo"], NumberStyles.Float, CultureInfo.CurrentCulture, out double _TiranteMinimo) ? _TiranteMinimo : Convert.ToDouble(GALDANEXPropiedades["TiranteMinimo"] = Convert.ToString(1.5)); }
            set { GALDANEXPropiedades["TiranteMinimo"] = Convert.ToString(value); }
        }
        /// <summary>
        /// Bool properties parse with bool.TryParse, which ignores case. The "True"/"False" text
        /// that Convert.ToString writes in the setters therefore reads back correctly, as do the
        /// lowercase defaults.
        /// </summary>
        internal bool UsarConservarDensidadDeTramos {
            get { return bool.TryParse(GALDANEXPropiedades["UsarConservarDensidadDeTramos"], out bool _UsarConservarDensidadDeTramos) ? _UsarConservarDensidadDeTramos : Convert.ToBoolean(GALDANEXPropiedades["UsarConservarDensidadDeTramos"] = "false"); }
            set { GALDANEXPropiedades["UsarConservarDensidadDeTramos"] = Convert.ToString(value); }
        }
        internal bool UsarCambiosDeUsuario {
            get { return bool.TryParse(GALDANEXPropiedades["UsarCambiosDeUsuario"], out bool _UsarCambiosDeUsuario) ? _UsarCambiosDeUsuario : Convert.ToBoolean(GALDANEXPropiedades["UsarCambiosDeUsuario"] = "false"); }
            set { GALDANEXPropiedades["UsarCambiosDeUsuario"] = Convert.ToString(value); }
        }
        internal bool UsarGastosPuntualesPluviales {
            get { return bool.TryParse(GALDANEXPropiedades["UsarGastosPuntualesPluviales"], out bool _UsarGastosPuntualesPluviales) ? _UsarGastosPuntualesPluviales : Convert.ToBoolean(GALDANEXPropiedades["UsarGastosPuntualesPluviales"] = "false"); }
            set { GALDANEXPropiedades["UsarGastosPuntualesPluviales"] = Convert.ToString(value); }
        }
        internal bool UsarGastoPuntualPluvialSimplificado {
            get { return bool.TryParse(GALDANEXPropiedades["UsarGastoPuntualPluvialSimplificado"], out bool _UsarGastoPuntualPluvialSimplificado) ? _UsarGastoPuntualPluvialSimplificado : Convert.ToBoolean(GALDANEXPropiedades["UsarGastoPuntualPluvialSimplificado"] = "false"); }
            set { GALDANEXPropiedades["UsarGastoPuntualPluvialSimplificado"] = Convert.ToString(value); }
        }
        internal bool UsarGastosPuntualesSanitarios {
            get { return bool.TryParse(GALDANEXPropiedades["UsarGastosPuntualesSanitarios"], out bool _UsarGastosPuntualesSanitarios) ? _UsarGastosPuntualesSanitarios : Convert.ToBoolean(GALDANEXPropiedades["UsarGastosPuntualesSanitarios"] = "false"); }
            set { GALDANEXPropiedades["UsarGastosPuntualesSanitarios"] = Convert.ToString(value); }
        }
        internal bool UsarPendienteMinimaGeneral {
            get { return bool.TryParse(GALDANEXPropiedades["UsarPendienteMinimaGeneral"], out bool _UsarPendienteMinimaGeneral) ? _UsarPendienteMinimaGeneral : Convert.ToBoolean(GALDANEXPropiedades["UsarPendienteMinimaGeneral"] = "false"); }
            set { GALDANEXPropiedades["UsarPendienteMinimaGeneral"] = Convert.ToString(value); }
        }
        internal bool UsarPoblacionPorLongitudAcumulada {
            get { return bool.TryParse(GALDANEXPropiedades["UsarPoblacionPorLongitudAcumulada"], out bool _UsarPoblacionPorLongitudAcumulada) ? _UsarPoblacionPorLongitudAcumulada : Convert.ToBoolean(GALDANEXPropiedades["UsarPoblacionPorLongitudAcumulada"] = "true"); }
            set { GALDANEXPropiedades["UsarPoblacionPorLongitudAcumulada"] = Convert.ToString(value); }
        }
        internal bool UsarPoblacionPorUnidadesDrenadas {
            get { return bool.TryParse(GALDANEXPropiedades["UsarPoblacionPorUnidadesDrenadas"], out bool _UsarPoblacionPorUnidadesDrenadas) ? _UsarPoblacionPorUnidadesDrenadas : Convert.ToBoolean(GALDANEXPropiedades["UsarPoblacionPorUnidadesDrenadas"] = "false"); }
            set { GALDANEXPropiedades["UsarPoblacionPorUnidadesDrenadas"] = Convert.ToString(value); }
        }
        internal bool UsarRealineacion {
            get { return bool.TryParse(GALDANEXPropiedades["UsarRealineacion"], out bool _UsarRealineacion) ? _UsarRealineacion : Convert.ToBoolean(GALDANEXPropiedades["UsarRealineacion"] = "false"); }
            set { GALDANEXPropiedades["UsarRealineacion"] = Convert.ToString(value); }
        }
        internal bool UsarSentidoDeFlujo {
            get { return bool.TryParse(GALDANEXPropiedades["UsarSentidoDeFlujo"], out bool _UsarSentidoDeFlujo) ? _UsarSentidoDeFlujo : Convert.ToBoolean(GALDANEXPropiedades["UsarSentidoDeFlujo"] = "false"); }
            set { GALDANEXPropiedades["UsarSentidoDeFlujo"] = Convert.ToString(value); }
        }
        internal bool UsarSentidoDeFlujoEnPozos {
            get { return bool.TryParse(GALDANEXPropiedades["UsarSentidoDeFlujoEnPozos"], out bool _UsarSentidoDeFlujoEnPozos) ? _UsarSentidoDeFlujoEnPozos : Convert.ToBoolean(GALDANEXPropiedades["UsarSentidoDeFlujoEnPozos"] = "true"); }
            set { GALDANEXPropiedades["UsarSentidoDeFlujoEnPozos"] = Convert.ToString(value); }
        }
        internal bool UsarSistemasDeRegulacion {
            get { return bool.TryParse(GALDANEXPropiedades["UsarSistemasDeRegulacion"], out bool _UsarSistemasDeRegulacion) ? _UsarSistemasDeRegulacion : Convert.ToBoolean(GALDANEXPropiedades["UsarSistemasDeRegulacion"] = "false"); }
            set { GALDANEXPropiedades["UsarSistemasDeRegulacion"] = Convert.ToString(value); }
        }
        internal bool UsarGenerarMemoriaDeCalculo {
            get { return bool.TryParse(GALDANEXPropiedades["UsarGenerarMemoriaDeCalculo"], out bool _UsarGenerarMemoriaDeCalculo) ? _UsarGenerarMemoriaDeCalculo : Convert.ToBoolean(GALDANEXPropiedades["UsarGenerarMemoriaDeCalculo"] = "false"); }
            set { GALDANEXPropiedades["UsarGenerarMemoriaDeCalculo"] = Convert.ToString(value); }
        }
        internal double VelocidadMaxima {
            get { return double.TryParse(GALDANEXPropiedades["VelocidadMaxima"], NumberStyles.Float, CultureInfo.CurrentCulture, out double _VelocidadMaxima) ? _VelocidadMaxima : Convert.ToDouble(GALDANEXPropiedades["VelocidadMaxima"] = Convert.ToString(5.0)); }
            set { GALDANEXPropiedades["VelocidadMaxima"] = Convert.ToString(value); }
        }
        internal double VelocidadMinima {
            get { return double.TryParse(GALDANEXPropiedades["VelocidadMinima"], NumberStyles.Float, CultureInfo.CurrentCulture, out double _VelocidadMinima) ? _VelocidadMinima : Convert.ToDouble(GALDANEXPropiedades["VelocidadMinima"] = Convert.ToString(0.3)); }
            set { GALDANEXPropiedades["VelocidadMinima"] = Convert.ToString(value); }
        }
        /// <summary>
        /// True when no pozo has more than two entries in its Tramos list. Conectar fills those
        /// lists with one entry per matched tramo end, so it must have run for the answer to mean
        /// anything. A network without pozos counts as lineal.
        /// </summary>
        internal bool Lineal {
            get
            {
                foreach (var _Pozo in Pozos)
                {
                    if (_Pozo.Tramos.Count > 2) return false;
                }
                return true;
            }
        }
        /// <summary>
        /// Sum of every tramo's Longitud, recomputed on each read. Returns 0 for a network without
        /// tramos.
        /// </summary>
        internal double Longitud {
            get
            {
                var _Longitud = 0.0;
                foreach (var _Tramo in Tramos)
                {
                    _Longitud += _Tramo.Longitud;
                }
                return _Longitud;
            }
        }
        /// <summary>
        /// Builds the whole SistemasDeRegulacion list just to test its count, so each call walks
        /// all pozos.
        /// </summary>
        internal bool TieneSistemaDeRegulacion => SistemasDeRegulacion.Count > 0;
        /// <summary>
        /// Collects the regulation system of each pozo that has one. AddIfNotExists keeps a system
        /// listed once even when several pozos of this network point to it.
        /// </summary>
        internal List<SistemaDeRegulacion> SistemasDeRegulacion
        {
            get
            {
                var _SistemasDeRegulacion = new List<SistemaDeRegulacion>();
                foreach (var _Pozo in Pozos)
                {
                    if (_Pozo.TienePozoDeRegulacion) _SistemasDeRegulacion.AddIfNotExists(_Pozo.PozoDeRegulacion.SistemaDeRegulacion);
                }
                return _SistemasDeRegulacion;
            }
        }

        /// <summary>
        /// In-memory lists. Their stored form is the "_"-joined handle text in the Pozos, Tramos
        /// and Perfiles properties. CrearPozo, BorrarPozo, CrearTramo, BorrarTramo, AgregarPerfil
        /// and BorrarPerfil rewrite that text, and the Recuperar methods read it back.
        /// </summary>
        internal List<Pozo> Pozos = new List<Pozo>();
        internal List<Tramo> Tramos = new List<Tramo>();
        internal List<Perfil> Perfiles = new List<Perfil>();

        /// <summary>
        /// Builds a new network. It creates the anchor, stores the defaults and the form's choices,
        /// then creates one pozo per point and one tramo per line. It then links them and numbers
        /// from the first pozo. Puntos must not be empty, because Pozos.First throws on an empty
        /// list.
        /// </summary>
        internal Red(Documento Documento, FormularioParaDiseñoDeRed FormularioParaDiseñoDeRed, List<Point3d> Puntos, List<Line> Trazos) : base(Documento)
        {
            this.Documento = Documento;
            // Undo recording is switched off only around the anchor creation, and finally turns it
            // back on even when the transaction fails. A runtime failure is passed to
            // GALDANEX.WebService.SendException and construction carries on.
            Documento.Database.DisableUndoRecording(true);
            try
            {
                using (Transaction Transaction = Documento.Database.TransactionManager.StartTransaction())
                {
                    var BlockTable = Transaction.GetObject(Documento.Database.BlockTableId, OpenMode.ForRead) as BlockTable;
                    // Model space is opened for write because the new DBText is appended to it.
                    // The text is then registered with AddNewlyCreatedDBObject before Commit, as
                    // the AutoCAD API expects for new objects.
                    var Space = Transaction.GetObject(BlockTable[BlockTableRecord.ModelSpace], OpenMode.ForWrite) as BlockTableRecord;
                    DBText = new DBText();
                    Space.AppendEntity(DBText);
                    Transaction.AddNewlyCreatedDBObject(DBText, true);
                    Transaction.Commit();
                }
            }
            catch (Autodesk.AutoCAD.Runtime.Exception _Exception)
            {
                GALDANEX.WebService.SendException(Assembly.GetExecutingAssembly(), _Exception, this);
            }
            finally
            {
                Documento.Database.DisableUndoRecording(false);
            }
            // Runs after the anchor text exists so the extended properties have an object to be
            // written to. It fills every key with the defaults from DiccionarioDeGALDANEXPropiedades.
            InicializarGALDANEXPropiedades();
            // A new network always gets a fresh Id, replacing whatever the defaults held.
            GALDANEXPropiedades["Id"] = DateTime.Now.ToString("yyyyMMddHHmmssffff");
            // Each table is constructed here with an empty handle and its Handle is stored under
            // the matching key. The loading constructor passes that stored handle instead, to
            // reach the same table.
            GALDANEXPropiedades["CoeficientesDeRugosidad"] = (CoeficientesDeRugosidad = new GALDANEXDiccionario<double>(Documento, "")).Handle;
            // Seeds one coefficient per catalog material, keyed by the material's Clave.
            foreach (var _Material in Catalogos.Materiales) CoeficientesDeRugosidad.Add(_Material.Value.Clave, _Material.Value.CoeficienteDeRugosidad);
            GALDANEXPropiedades["EspaciosExteriores"] = (EspaciosExteriores = new GALDANEXDiccionario<double>(Documento, "")).Handle;
            GALDANEXPropiedades["EspaciosInteriores"] = (EspaciosInteriores = new GALDANEXDiccionario<double>(Documento, "")).Handle;
            GALDANEXPropiedades["PendientesMinimas"] = (PendientesMinimas = new GALDANEXDiccionario<double>(Documento, "")).Handle;
            GALDANEXPropiedades["Poblaciones"] = (Poblaciones = new GALDANEXDiccionario<int>(Documento, "")).Handle;
            // Poblaciones starts with five fixed entries. The loading constructor does not add
            // them again.
            Poblaciones.Add("1990", 1);
            Poblaciones.Add("1995", 2);
            Poblaciones.Add("2000", 3);
            Poblaciones.Add("2005", 4);
            Poblaciones.Add("2010", 5);
            // Sufijo has to be stored before any reload, because the loading constructor rebuilds
            // the layer name and the text and dimension style names from it.
            GALDANEXPropiedades["Sufijo"] = FormularioParaDiseñoDeRed.SufijoDeCapa;
            RadioDePozos = FormularioParaDiseñoDeRed.RadioDeLosPozos;
            EscalaDeFlechasDeFlujo = FormularioParaDiseñoDeRed.EscalaDeFlechasDeFlujo;
            Capa = FormularioParaDiseñoDeRed.Capa;
            // Each Estilo field is assigned and its Handle stored in the same statement. The
            // stored handle is what the loading constructor uses to find the style again.
            GALDANEXPropiedades["EstiloDePozos"] = (EstiloDePozos = FormularioParaDiseñoDeRed.EstiloDePozos).Handle;
            GALDANEXPropiedades["EstiloDePozosEtiquetas"] = (EstiloDePozosEtiquetas = FormularioParaDiseñoDeRed.EstiloDePozosEtiquetas).Handle;
            GALDANEXPropiedades["EstiloDePozosNumeracion"] = (EstiloDePozosNumeracion = FormularioParaDiseñoDeRed.EstiloDePozosNumeracion).Handle;
            GALDANEXPropiedades["EstiloDeTramos"] = (EstiloDeTramos = FormularioParaDiseñoDeRed.EstiloDeTramos).Handle;
            GALDANEXPropiedades["EstiloDeTramosSentidoDeFlujo"] = (EstiloDeTramosSentidoDeFlujo = FormularioParaDiseñoDeRed.EstiloDeTramosSentidoDeFlujo).Handle;
            GALDANEXPropiedades["EstiloDeTramosEtiquetas"] = (EstiloDeTramosEtiquetas = FormularioParaDiseñoDeRed.EstiloDeTramosEtiquetas).Handle;
            GALDANEXPropiedades["EstiloDeTramosCaidasEtiquetas"] = (EstiloDeTramosCaidasEtiquetas = FormularioParaDiseñoDeRed.EstiloDeTramosCaidasEtiquetas).Handle;
            GALDANEXPropiedades["EstiloDeSuperficiesAhora"] = (EstiloDeSuperficiesAhora = FormularioParaDiseñoDeRed.EstiloDeSuperficiesAhora).Handle;
            GALDANEXPropiedades["EstiloDeSuperficiesEtiquetasAhora"] = (EstiloDeSuperficiesEtiquetasAhora = FormularioParaDiseñoDeRed.EstiloDeSuperficiesEtiquetasAhora).Handle;
            GALDANEXPropiedades["EstiloDeSuperficiesCaucesEnTerrenoAhora"] = (EstiloDeSuperficiesCaucesEnTerrenoAhora = FormularioParaDiseñoDeRed.EstiloDeSuperficiesCaucesEnTerrenoAhora).Handle;
            GALDANEXPropiedades["EstiloDeSuperficiesCaucesNaturalesAhora"] = (EstiloDeSuperficiesCaucesNaturalesAhora = FormularioParaDiseñoDeRed.EstiloDeSuperficiesCaucesNaturalesAhora).Handle;
            GALDANEXPropiedades["EstiloDeSuperficiesAntes"] = (EstiloDeSuperficiesAntes = FormularioParaDiseñoDeRed.EstiloDeSuperficiesAntes).Handle;
            GALDANEXPropiedades["EstiloDeSuperficiesEtiquetasAntes"] = (EstiloDeSuperficiesEtiquetasAntes = FormularioParaDiseñoDeRed.EstiloDeSuperficiesEtiquetasAntes).Handle;
            GALDANEXPropiedades["EstiloDeSuperficiesCaucesEnTerrenoAntes"] = (EstiloDeSuperficiesCaucesEnTerrenoAntes = FormularioParaDiseñoDeRed.EstiloDeSuperficiesCaucesEnTerrenoAntes).Handle;
            GALDANEXPropiedades["EstiloDeSuperficiesCaucesNaturalesAntes"] = (EstiloDeSuperficiesCaucesNaturalesAntes = FormularioParaDiseñoDeRed.EstiloDeSuperficiesCaucesNaturalesAntes).Handle;
            // The text and dimension styles are only assigned to fields; no handle is stored for
            // them. On reload they are found again by names built from the PREFIJO codes and
            // Sufijo.
            EstiloDeTextoDePozosNumeracion = FormularioParaDiseñoDeRed.EstiloDeTextoDePozosNumeracion;
            EstiloDeTextoDePozosEtiquetas = FormularioParaDiseñoDeRed.EstiloDeTextoDePozosEtiquetas;
            EstiloDeTextoDeTramosEtiquetas = FormularioParaDiseñoDeRed.EstiloDeTextoDeTramosEtiquetas;
            EstiloDeTextoDeTramosCaidasEtiquetas = FormularioParaDiseñoDeRed.EstiloDeTextoDeTramosCaidasEtiquetas;
            EstiloDeTextoDeSuperficiesEtiquetasAhora = FormularioParaDiseñoDeRed.EstiloDeTextoDeSuperficiesEtiquetasAhora;
            EstiloDeTextoDeSuperficiesEtiquetasAntes = FormularioParaDiseñoDeRed.EstiloDeTextoDeSuperficiesEtiquetasAntes;
            EstiloDeDimensionDeTramosEtiquetasSuperiores = FormularioParaDiseñoDeRed.EstiloDeDimensionDeTramosEtiquetasSuperiores;
            EstiloDeDimensionDeTramosEtiquetasInferiores = FormularioParaDiseñoDeRed.EstiloDeDimensionDeTramosEtiquetasInferiores;
            //--- Creamos Pozos
            Puntos.ForEach(Point3d => CrearPozo(Point3d));
            //--- Creamos Tramos  
            Trazos.ForEach(Line => CrearTramo(Line));
            // The pozos and tramos were created without links, because CrearTramo passes null
            // ends. Conectar therefore attaches each tramo to the pozos at its end points before
            // the numbering walks them.
            Conectar();
            //--- Numeramos la red
            var Numeracion = 1;
            // Numbering starts at 1 from the first pozo created, which is the one at the first
            // point in Puntos. The counter is passed by ref, so Pozo.Numerar can advance it.
            Pozo.Numerar(Pozos.First(), ref Numeracion);
        }
        /// <summary>
        /// Reloads a saved network from its anchor's ObjectId. It rebuilds the tables, layer and
        /// styles from stored handles and names, then rebuilds the pozos, tramos and perfiles from
        /// the handle lists.
        /// </summary>
        internal Red(Documento Documento, ObjectId ObjectId) : base(Documento)
        {
            this.Documento = Documento;
            Documento.Database.DisableUndoRecording(true);
            try
            {
                using (Transaction Transaction = Documento.Database.TransactionManager.StartTransaction())
                {
                    // The anchor is opened for write inside a transaction that commits at once.
                    // The DBText reference is kept in the field after the transaction ends.
                    DBText = Transaction.GetObject(ObjectId, OpenMode.ForWrite) as DBText;
                    Transaction.Commit();
                }
            }
            catch (Autodesk.AutoCAD.Runtime.Exception _Exception)
            {
                GALDANEX.WebService.SendException(Assembly.GetExecutingAssembly(), _Exception, this);
            }
            finally
            {
                Documento.Database.DisableUndoRecording(false);
            }
            InicializarGALDANEXPropiedades();
            // Anchors saved without an Id get one now; existing Ids are kept.
            if (string.IsNullOrEmpty(GALDANEXPropiedades["Id"])) GALDANEXPropiedades["Id"] = DateTime.Now.ToString("yyyyMMddHHmmssffff");
            // The tables are reopened from the handles that the first constructor stored.
            CoeficientesDeRugosidad = new GALDANEXDiccionario<double>(Documento, GALDANEXPropiedades["CoeficientesDeRugosidad"]);
            foreach (var _Material in Catalogos.Materiales)
            {
                // Only materials missing from the table are added. Coefficients already stored,
                // including values changed through CoeficienteDeRugosidad, survive a reload, while
                // a material new to the catalog gets its catalog value.
                if (!CoeficientesDeRugosidad.ContainsKey(_Material.Value.Clave)) CoeficientesDeRugosidad.Add(_Material.Value.Clave, _Material.Value.CoeficienteDeRugosidad);
            }
            EspaciosExteriores = new GALDANEXDiccionario<double>(Documento, GALDANEXPropiedades["EspaciosExteriores"]);
            EspaciosInteriores = new GALDANEXDiccionario<double>(Documento, GALDANEXPropiedades["EspaciosInteriores"]);
            PendientesMinimas = new GALDANEXDiccionario<double>(Documento, GALDANEXPropiedades["PendientesMinimas"]);
            Poblaciones = new GALDANEXDiccionario<int>(Documento, GALDANEXPropiedades["Poblaciones"]);
            // The layer name is rebuilt from Sufijo: Sufijo "A" gives HTPDU_RED_A.
            Capa = new Capa(Documento, "HTPDU_RED_" + Sufijo);
            // Each style is reopened from its stored handle, with a color and LineWeight000 passed
            // alongside. Both Superficies Cauces pairs share their colors between the Ahora and
            // Antes versions.
            EstiloDePozos = new Estilo(Documento, GALDANEXPropiedades["EstiloDePozos"], true, Color.FromArgb(255, 63, 0), LineWeight.LineWeight000);
            EstiloDePozosEtiquetas = new Estilo(Documento, GALDANEXPropiedades["EstiloDePozosEtiquetas"], true, Color.FromArgb(0, 127, 255), LineWeight.LineWeight000);
            EstiloDePozosNumeracion = new Estilo(Documento, GALDANEXPropiedades["EstiloDePozosNumeracion"], true, Color.Red, LineWeight.LineWeight000);
            EstiloDeTramos = new Estilo(Documento, GALDANEXPropiedades["EstiloDeTramos"], true, Color.FromArgb(41, 165, 0), LineWeight.LineWeight000);
            EstiloDeTramosEtiquetas = new Estilo(Documento, GALDANEXPropiedades["EstiloDeTramosEtiquetas"], true, Color.FromArgb(0, 127, 255), LineWeight.LineWeight000);
            EstiloDeTramosSentidoDeFlujo = new Estilo(Documento, GALDANEXPropiedades["EstiloDeTramosSentidoDeFlujo"], true, Color.FromArgb(0, 127, 255), LineWeight.LineWeight000);
            EstiloDeTramosCaidasEtiquetas = new Estilo(Documento, GALDANEXPropiedades["EstiloDeTramosCaidasEtiquetas"], true, Color.FromArgb(0, 127, 255), LineWeight.LineWeight000);
            EstiloDeSuperficiesAhora = new Estilo(Documento, GALDANEXPropiedades["EstiloDeSuperficiesAhora"], true, Color.FromArgb(0, 127, 255), LineWeight.LineWeight000);
            EstiloDeSuperficiesEtiquetasAhora = new Estilo(Documento, GALDANEXPropiedades["EstiloDeSuperficiesEtiquetasAhora"], true, Color.FromArgb(0, 127, 255), LineWeight.LineWeight000);
            EstiloDeSuperficiesCaucesEnTerrenoAhora = new Estilo(Documento, GALDANEXPropiedades["EstiloDeSuperficiesCaucesEnTerrenoAhora"], true, Color.FromArgb(224, 224, 224), LineWeight.LineWeight000);
            EstiloDeSuperficiesCaucesNaturalesAhora = new Estilo(Documento, GALDANEXPropiedades["EstiloDeSuperficiesCaucesNaturalesAhora"], true, Color.FromArgb(192, 64, 0), LineWeight.LineWeight000);
            EstiloDeSuperficiesAntes = new Estilo(Documento, GALDANEXPropiedades["EstiloDeSuperficiesAntes"], true, Color.FromArgb(0, 127, 255), LineWeight.LineWeight000);
            EstiloDeSuperficiesEtiquetasAntes = new Estilo(Documento, GALDANEXPropiedades["EstiloDeSuperficiesEtiquetasAntes"], true, Color.FromArgb(0, 127, 255), LineWeight.LineWeight000);
            EstiloDeSuperficiesCaucesEnTerrenoAntes = new Estilo(Documento, GALDANEXPropiedades["EstiloDeSuperficiesCaucesEnTerrenoAntes"], true, Color.FromArgb(224, 224, 224), LineWeight.LineWeight000);
            EstiloDeSuperficiesCaucesNaturalesAntes = new Estilo(Documento, GALDANEXPropiedades["EstiloDeSuperficiesCaucesNaturalesAntes"], true, Color.FromArgb(192, 64, 0), LineWeight.LineWeight000);
            // Text styles are found by name: with Sufijo "A", this one is HTPDU_RED_PE_A. The font
            // size is 1.5F * 2 = 3 points for most styles and 2.5F * 2 = 5 points for the
            // numbering style.
            EstiloDeTextoDePozosEtiquetas = new EstiloDeTexto(Documento, $"HTPDU_RED_{PREFIJO_POZOS_ETIQUETAS}_{Sufijo}", new Font("Arial Narrow", 1.5F * 2, FontStyle.Bold));
            EstiloDeTextoDePozosNumeracion = new EstiloDeTexto(Documento, $"HTPDU_RED_{PREFIJO_POZOS_NUMERACION}_{Sufijo}", new Font("Arial Black", 2.5F * 2, FontStyle.Regular));
            EstiloDeTextoDeTramosEtiquetas = new EstiloDeTexto(Documento, $"HTPDU_RED_{PREFIJO_TRAMOS_ETIQUETAS}_{Sufijo}", new Font("Arial Narrow", 1.5F * 2, FontStyle.Regular));
            EstiloDeTextoDeTramosCaidasEtiquetas = new EstiloDeTexto(Documento, $"HTPDU_RED_{PREFIJO_TRAMOS_CAIDAS_ETIQUETAS}_{Sufijo}", new Font("Arial Narrow", 1.5F * 2, FontStyle.Regular));
            EstiloDeTextoDeSuperficiesEtiquetasAhora = new EstiloDeTexto(Documento, $"HTPDU_RED_{PREFIJO_SUPERFICIES_ETIQUETAS_AHORA}_{Sufijo}", new Font("Arial Narrow", 1.5F * 2, FontStyle.Regular));
            EstiloDeTextoDeSuperficiesEtiquetasAntes = new EstiloDeTexto(Documento, $"HTPDU_RED_{PREFIJO_SUPERFICIES_ETIQUETAS_ANTES}_{Sufijo}", new Font("Arial Narrow", 1.5F * 2, FontStyle.Regular));
            // Dimension styles follow the same naming, HTPDU_RED_TES_{Sufijo} and
            // HTPDU_RED_TEI_{Sufijo}, with 1 and 4 as the last constructor argument.
            EstiloDeDimensionDeTramosEtiquetasSuperiores = new EstiloDeDimension(Documento, $"HTPDU_RED_{PREFIJO_TRAMOS_ETIQUETAS_SUPERIORES}_{Sufijo}", 1);
            EstiloDeDimensionDeTramosEtiquetasInferiores = new EstiloDeDimension(Documento, $"HTPDU_RED_{PREFIJO_TRAMOS_ETIQUETAS_INFERIORES}_{Sufijo}", 4);
            //--- Recuperar Red
            RecuperarPozos();
            RecuperarTramos();
            // Conectar needs both lists loaded, so it runs after RecuperarPozos and
            // RecuperarTramos. Perfiles are read last, once the network's pozos and tramos exist.
            Conectar();
            RecuperarPerfiles();
        }

        /// <summary>
        /// Refreshes every pozo and then every tramo with the same two flags, then regenerates the
        /// drawing once at the end.
        /// </summary>
        internal void Actualizar(bool ConservarCambiosDeUsuario = true, bool Reposicionar = false)
        {
            Pozos.ForEach(P => P.Actualizar(ConservarCambiosDeUsuario, Reposicionar));
            Tramos.ForEach(T => T.Actualizar(ConservarCambiosDeUsuario, Reposicionar));
            Documento.Regen();
        }
        /// <summary>
        /// Lowers each pozo's Arrastre to the tramo's arrastre elevation at that end when the
        /// pozo's value is higher; it never raises it. A pozo shared by several tramos ends at the
        /// lowest of its own value and all their end elevations. Example: a pozo at 101.0 with
        /// tramo ends at 100.6 and 100.8 becomes 100.6.
        /// </summary>
        internal void ActualizarProfundidades()
        {
            for (int C = 0; C < Tramos.Count; C++)
            {
                if (Tramos[C].PozoInicial.Arrastre > Tramos[C].CotaArrastreInicial) Tramos[C].PozoInicial.Arrastre = Tramos[C].CotaArrastreInicial;
                if (Tramos[C].PozoFinal.Arrastre > Tramos[C].CotaArrastreFinal) Tramos[C].PozoFinal.Arrastre = Tramos[C].CotaArrastreFinal;
            }
        }
        /// <summary>
        /// Erases the anchor, then every pozo, tramo and perfil, then the five tables, the layer
        /// and every style field. It returns this so callers can chain the call.
        /// </summary>
        internal Red Borrar()
        {
            Documento.Database.DisableUndoRecording(true);
            // Erase protection is lifted only for the anchor erase. It is restored in finally
            // together with undo recording, so a failed erase still re-enables both.
            Documento.EraseProtection.Disable();
            try
            {
                using (Transaction Transaction = Documento.Database.TransactionManager.StartTransaction())
                {
                    DBText = Transaction.GetObject(DBText.ObjectId, OpenMode.ForWrite) as DBText;
                    DBText.Erase(true);
                    Transaction.Commit();
                }
            }
            catch (Autodesk.AutoCAD.Runtime.Exception _Exception)
            {
                GALDANEX.WebService.SendException(Assembly.GetExecutingAssembly(), _Exception, this);
            }
            finally
            {
                Documento.Database.DisableUndoRecording(false);
                Documento.EraseProtection.Enable();
            }
            // Children are erased through their own Borrar after the anchor. Each list is cleared
            // afterwards so the object keeps no entries for erased items.
            Pozos.ForEach(P => P.Borrar());
            Pozos.Clear();
            Tramos.ForEach(T => T.Borrar());
            Tramos.Clear();
            Perfiles.ForEach(P => P.Borrar());
            Perfiles.Clear();
            CoeficientesDeRugosidad.Borrar();
            EspaciosExteriores.Borrar();
            EspaciosInteriores.Borrar();
            PendientesMinimas.Borrar();
            Poblaciones.Borrar();
            Capa.Borrar();
            EstiloDePozos.Borrar(); 
            EstiloDePozosEtiquetas.Borrar(); 
            EstiloDePozosNumeracion.Borrar(); 
            EstiloDeTramos.Borrar();
            EstiloDeTramosSentidoDeFlujo.Borrar();
            EstiloDeTramosEtiquetas.Borrar(); 
            EstiloDeTramosCaidasEtiquetas.Borrar(); 
            EstiloDeSuperficiesAhora.Borrar(); 
            EstiloDeSuperficiesEtiquetasAhora.Borrar(); 
            EstiloDeSuperficiesCaucesEnTerrenoAhora.Borrar(); 
            EstiloDeSuperficiesCaucesNaturalesAhora.Borrar(); 
            EstiloDeSuperficiesAntes.Borrar(); 
            EstiloDeSuperficiesEtiquetasAntes.Borrar(); 
            EstiloDeSuperficiesCaucesEnTerrenoAntes.Borrar(); 
            EstiloDeSuperficiesCaucesNaturalesAntes.Borrar();
            EstiloDeTextoDePozosNumeracion.Borrar(); 
            EstiloDeTextoDePozosEtiquetas.Borrar(); 
            EstiloDeTextoDeTramosEtiquetas.Borrar(); 
            EstiloDeTextoDeTramosCaidasEtiquetas.Borrar(); 
            EstiloDeTextoDeSuperficiesEtiquetasAhora.Borrar(); 
            EstiloDeTextoDeSuperficiesEtiquetasAntes.Borrar();
            EstiloDeDimensionDeTramosEtiquetasInferiores.Borrar();
            EstiloDeDimensionDeTramosEtiquetasSuperiores.Borrar(); 
            return this;
        }
        /// <summary>
        /// True when any tramo reports CalculoHidraulicoHabilitado; false when there are no tramos.
        /// </summary>
        internal bool CalculoHidraulicoHabilitado
        {
            get
            {
                foreach (Tramo T in Tramos)
                {
                    if (T.CalculoHidraulicoHabilitado) return true;
                }
                return false;
            }
        }
        /// <summary>
        /// True only when every tramo reports it; true when there are no tramos.
        /// </summary>
        internal bool CalculoHidraulicoHabilitadoCompleto
        {
            get
            {
                foreach (Tramo T in Tramos)
                {
                    if (!T.CalculoHidraulicoHabilitado) return false;
                }
                return true;
            }
        }
        /// <summary>
        /// Turns UsarSentidoDeFlujo on and recomputes each tramo's SentidoDeFlujo. Only after all
        /// tramos are done does it refresh each pozo's SentidoDeFlujo, then it regenerates.
        /// CalculoHidraulico refuses to start while UsarSentidoDeFlujo is off.
        /// </summary>
        internal void CalcularSentidoDeFlujo()
        {
            UsarSentidoDeFlujo = true;
            Tramos.ForEach(T => T.SentidoDeFlujo.Calcular());
            Pozos.ForEach(P => P.SentidoDeFlujo.Actualizar());
            Documento.Regen();
        }
        /// <summary>
        /// These overloads read or write CoeficientesDeRugosidad. Without a material code they use
        /// ClaveDeMaterial, the material of the network's diameter; with one, they use that code.
        /// </summary>
        internal double CoeficienteDeRugosidad()
        {
            return CoeficientesDeRugosidad[ClaveDeMaterial];
        }
        internal double CoeficienteDeRugosidad(string ClaveDeMaterial)
        {
            return CoeficientesDeRugosidad[ClaveDeMaterial];
        }
        /// <summary>
        /// The setter overloads store the value and return it, so a write and a read happen in one
        /// call.
        /// </summary>
        internal double CoeficienteDeRugosidad(double CoeficienteDeRugosidad)
        {
            return CoeficientesDeRugosidad[ClaveDeMaterial] = CoeficienteDeRugosidad;
        }
        internal double CoeficienteDeRugosidad(string ClaveDeMaterial, double CoeficienteDeRugosidad)
        {
            return CoeficientesDeRugosidad[ClaveDeMaterial] = CoeficienteDeRugosidad;
        }
        /// <summary>
        /// True only when every pozo is reached from the first one and every tramo ends on a pozo
        /// at both ends. Pozos.First throws on a network
        /// with no pozos.
        /// </summary>
        internal bool Conectada()
        {
            // Visitado is a field on each pozo, so flags left over from an earlier walk are
            // cleared first.
            Pozos.ForEach(Pozo => Pozo.Visitado = false);
            Conectada(Pozos.First());
            // A tramo with a free end fails the test even when every pozo was reached.
            if (Tramos.Any(T => T.PozoInicial == null || T.PozoFinal == null)) return false;
            foreach (var _Pozo in Pozos)
            {
                if (!_Pozo.Visitado) return false;
            }
            return true;
        }
        /// <summary>
        /// Depth-first walk. It stops at null or already visited pozos, marks the current one, and
        /// follows PozoFinal of each entry that Conectar placed in this pozo's Tramos list.
        /// Recursion depth can reach the number of pozos in the longest chain walked.
        /// </summary>
        private void Conectada(Pozo Pozo)
        {
            if (Pozo == null || Pozo.Visitado) return;
            Pozo.Visitado = true;
            foreach (var _Tramo in Pozo.Tramos) Conectada(_Tramo.PozoFinal);
            // Pozos joined by a regulation system count as connected even without a tramo between
            // them. From an entry pozo the walk jumps to the PozoDeVisita of the system's exit
            // pozo, and from an exit pozo to that of the entry pozo.
            if (Pozo.TienePozoDeRegulacion)
            {
                var _SistemaDeRegulacion = Pozo.PozoDeRegulacion.SistemaDeRegulacion;
                var _PozoDeRegulacion = Pozo.PozoDeRegulacion;
                if (_PozoDeRegulacion.EsEntrada) Conectada(_SistemaDeRegulacion.PozoDeSalida.PozoDeVisita);
                else if (_PozoDeRegulacion.EsSalida) Conectada(_SistemaDeRegulacion.PozoDeEntrada.PozoDeVisita);
            }
        }
        /// <summary>
        /// Rebuilds all links from geometry. It clears each pozo's Tramos, then matches every
        /// tramo's start and end points against pozo centers within Tolerance.Global.EqualPoint and
        /// adds one entry to the pozo at each matched end. It takes tramos × pozos distance checks
        /// and has to run again after any pozo or tramo is added, removed or moved.
        /// </summary>
        internal void Conectar()
        {
            // Sets the global point tolerance to 0.001 drawing units while keeping the vector
            // tolerance. Tolerance.Global is static, so the setting stays in effect for later
            // comparisons elsewhere.
            Tolerance.Global = new Tolerance(Tolerance.Global.EqualVector, 0.001);
            Pozos.ForEach(P => P.Tramos.Clear());
            foreach (var _Tramo in Tramos)
            {
                // Ends are cleared first, so a tramo that no longer touches a pozo ends up with a
                // null end, which Conectada rejects.
                _Tramo.PozoInicial = null;
                _Tramo.PozoFinal = null;
                foreach (var _Pozo in Pozos)
                {
                    // Each pozo is tested against the tramo start first, and the end is tested
                    // only when the start does not match. A later matching pozo overrides an
                    // earlier one. Example: for tramo (0,0)-(10,0) and pozos at (0,0.0005) and
                    // (10,0), the first pozo becomes the start pozo (0.0005 ≤ 0.001) and the
                    // second the end pozo.
                    if (_Tramo.PuntoInicial.DistanceTo(_Pozo.Centro) <= Tolerance.Global.EqualPoint) _Tramo.PozoInicial = _Pozo;
                    else if (_Tramo.PuntoFinal.DistanceTo(_Pozo.Centro) <= Tolerance.Global.EqualPoint) _Tramo.PozoFinal = _Pozo;
                }
                // Each matched end adds a new Tramo built from this one, with the current pozo as
                // the second argument and the opposite pozo, possibly null, as the third. Lineal
                // counts these entries and Conectada walks them, not the Tramos list itself.
                if (_Tramo.PozoInicial != null) _Tramo.PozoInicial.Tramos.Add(new Tramo(_Tramo, _Tramo.PozoInicial, _Tramo.PozoFinal));
                if (_Tramo.PozoFinal != null) _Tramo.PozoFinal.Tramos.Add(new Tramo(_Tramo, _Tramo.PozoFinal, _Tramo.PozoInicial));
            }
        }

        /// <summary>
        /// Selects every circle in the drawing that carries extended data under Aplicacion. It
        /// keeps only those whose third extended-data item, as text, equals this network's Handle.
        /// Returns an empty collection when the selection fails or finds nothing.
        /// </summary>
        internal DBObjectCollection BuscarPozos()
        {
            var _DBObjectCollection = new DBObjectCollection();
            var _TypedValues = new List<TypedValue>
            {
                new TypedValue(Convert.ToInt32(DxfCode.ExtendedDataRegAppName), Aplicacion),
                new TypedValue(Convert.ToInt32(DxfCode.Start), "CIRCLE")
            };
            var _PromptSelectionResult = Documento.Editor.SelectAll(new SelectionFilter(_TypedValues.ToArray()));
            if (_PromptSelectionResult.Status == PromptStatus.OK)
            {
                using (var _Transaction = Documento.Database.TransactionManager.StartTransaction())
                {
                    foreach (SelectedObject _SelectedObject in _PromptSelectionResult.Value)
                    {
                        var _DBObject = _Transaction.GetObject(_SelectedObject.ObjectId, OpenMode.ForRead) as DBObject;
                        var _ResultBuffer = _DBObject.GetXDataForApplication(Aplicacion);
                        if (_ResultBuffer != null && Convert.ToString(_ResultBuffer.AsArray()[2].Value).Equals(Handle)) _DBObjectCollection.Add(_DBObject);
                    }
                }
            }
            return _DBObjectCollection;
        }
        /// <summary>
        /// Adds a pozo named by NumeracionDePozos at the given position and registers it by handle
        /// in the document's Pozos. It then rewrites the Pozos property with all handles joined by
        /// "_", so handles H1 and H2 give H1_H2. It does not link tramos; Conectar does that.
        /// </summary>
        internal Pozo CrearPozo(Point3d Posicion)
        {
            var _Pozo = new Pozo(this, Convert.ToString(NumeracionDePozos), Posicion);
            Pozos.Add(_Pozo);
            Documento.Pozos.AddIfNotExists(_Pozo.Handle, _Pozo);
            GALDANEXPropiedades["Pozos"] = string.Join("_", Pozos.Select(P => P.Handle));
            return Pozos.Last();
        }
        /// <summary>
        /// Same as the overload above, but the pozo is built from a regulation-system pozo instead
        /// of a position.
        /// </summary>
        internal Pozo CrearPozo(SistemaDeRegulacion.Pozo PozoDeRegulacion)
        {
            var _Pozo = new Pozo(this, Convert.ToString(NumeracionDePozos), PozoDeRegulacion);
            Pozos.Add(_Pozo);
            Documento.Pozos.AddIfNotExists(_Pozo.Handle, _Pozo);
            GALDANEXPropiedades["Pozos"] = string.Join("_", Pozos.Select(P => P.Handle));
            return Pozos.Last();
        }
        /// <summary>
        /// Removes the pozo from the document registry, erases it through Borrar, and removes
        /// whatever Borrar returns from the list before rewriting the handle text. Tramos keep
        /// their PozoInicial and PozoFinal references until Conectar runs again.
        /// </summary>
        internal void BorrarPozo(Pozo Pozo)
        {
            Documento.Pozos.RemoveIfExists(Pozo.Handle);
            Pozos.Remove(Pozo.Borrar());
            GALDANEXPropiedades["Pozos"] = string.Join("_", Pozos.Select(P => P.Handle));
        }
        /// <summary>
        /// Rebuilds the Pozos list from the stored handle text. Each "_"-separated piece is parsed
        /// as a long and turned into a Handle. Pieces that do not parse, handles not found in the
        /// database, and erased objects are skipped silently, so a damaged entry drops only that
        /// pozo. An empty property leaves the list untouched.
        /// </summary>
        internal void RecuperarPozos()
        {
            var _Handles = GALDANEXPropiedades["Pozos"].Split(new char[] { '_' });
            if (GALDANEXPropiedades["Pozos"].Length > 0)
            {
                _Handles = GALDANEXPropiedades["Pozos"].Split(new char[] { '_' });
                foreach (var _Handle in _Handles)
                {
                    if (long.TryParse(_Handle, out long _HandleCaracter))
                    {
                        if (Documento.Database.TryGetObjectId(new Handle(_HandleCaracter), out ObjectId _ObjectId))
                        {
                            if (!_ObjectId.IsErased) Pozos.Add(new Pozo(this, _ObjectId));
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Same search as BuscarPozos, applied to LINE entities.
        /// </summary>
        internal DBObjectCollection BuscarTramos()
        {
            var _DBObjectCollection = new DBObjectCollection();
            var _TypedValues = new List<TypedValue>
            {
                new TypedValue(Convert.ToInt32(DxfCode.ExtendedDataRegAppName), Aplicacion),
                new TypedValue(Convert.ToInt32(DxfCode.Start), "LINE")
            };
            var _PromptSelectionResult = Documento.Editor.SelectAll(new SelectionFilter(_TypedValues.ToArray()));
            if (_PromptSelectionResult.Status == PromptStatus.OK)
            {
                using (var _Transaction = Documento.Database.TransactionManager.StartTransaction())
                {
                    foreach (SelectedObject _SelectedObject in _PromptSelectionResult.Value)
                    {
                        var _DBObject = _Transaction.GetObject(_SelectedObject.ObjectId, OpenMode.ForRead) as DBObject;
                        var _ResultBuffer = _DBObject.GetXDataForApplication(Aplicacion);
                        if (_ResultBuffer != null && Convert.ToString(_ResultBuffer.AsArray()[2].Value).Equals(Handle)) _DBObjectCollection.Add(_DBObject);
                    }
                }
            }
            return _DBObjectCollection;
        }
        /// <summary>
        /// A call with only a Line binds to this overload, because C# prefers the candidate that
        /// needs no default arguments. Both overloads create the tramo with the given ends,
        /// register it by handle in the document's Tramos, and rewrite the Tramos handle text.
        /// </summary>
        internal Tramo CrearTramo(Line Line)
        {
            var _Tramo = new Tramo(this, Line, null, null);
            Tramos.Add(_Tramo);
            Documento.Tramos.AddIfNotExists(_Tramo.Handle, _Tramo);
            GALDANEXPropiedades["Tramos"] = string.Join("_", Tramos.Select(T => T.Handle));
            return Tramos.Last();
        }
        internal Tramo CrearTramo(Line Line, Pozo PozoInicial = null, Pozo PozoFinal = null)
        {
            var _Tramo = new Tramo(this, Line, PozoInicial, PozoFinal);
            Tramos.Add(_Tramo);
            Documento.Tramos.AddIfNotExists(_Tramo.Handle, _Tramo);
            GALDANEXPropiedades["Tramos"] = string.Join("_", Tramos.Select(T => T.Handle));
            return Tramos.Last();
        }
        /// <summary>
        /// Mirror of BorrarPozo for tramos. Pozos keep the entries built from this tramo in their
        /// Tramos lists until Conectar runs again.
        /// </summary>
        internal void BorrarTramo(Tramo Tramo)
        {
            Documento.Tramos.RemoveIfExists(Tramo.Handle);
            Tramos.Remove(Tramo.Borrar());
            GALDANEXPropiedades["Tramos"] = string.Join("_", Tramos.Select(T => T.Handle));
        }
        /// <summary>
        /// Same parsing and skipping rules as RecuperarPozos, building Tramo objects instead.
        /// </summary>
        internal void RecuperarTramos()
        {
            var _Handles = GALDANEXPropiedades["Tramos"].Split(new char[] { '_' });
            if (GALDANEXPropiedades["Tramos"].Length > 0)
            {
                _Handles = GALDANEXPropiedades["Tramos"].Split(new char[] { '_' });
                foreach (var _Handle in _Handles)
                {
                    if (long.TryParse(_Handle, out long _HandleCaracter))
                    {
                        if (Documento.Database.TryGetObjectId(new Handle(_HandleCaracter), out ObjectId _ObjectId))
                        {
                            if (!_ObjectId.IsErased) Tramos.Add(new Tramo(this, _ObjectId));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds a perfil that is already built and rewrites the Perfiles handle text.
        /// </summary>
        internal Perfil AgregarPerfil(Perfil Perfil)
        {
            Perfiles.Add(Perfil);
            GALDANEXPropiedades["Perfiles"] = string.Join("_", Perfiles.Select(P => P.Handle));
            return Perfiles.Last();
        }
        /// <summary>
        /// Loads a perfil from an ObjectId. When the perfil reports Inutilizable, the user is asked
        /// whether to erase it; answering No keeps it in the list anyway. Unlike AgregarPerfil,
        /// this method does not rewrite the Perfiles property.
        /// </summary>
        internal void CrearPerfil(ObjectId ObjectId)
        {
            var _Perfil = new Perfil(this, ObjectId);
            if (_Perfil.Inutilizable)
            {
                if (MessageBox.Show($"El perfil \"{_Perfil.Sufijo}\" esta dañado y no es posible su recuperación.\nEsto se debe a que faltan objetos en el dibujo, y/o por alguna modificación de forma externa.\n¿Desea eliminarlo?", "Perfil Inutilizable", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes) _Perfil.Borrar();
                else Perfiles.Add(_Perfil);
            }
            else Perfiles.Add(_Perfil);
        }
        /// <summary>
        /// Erases the perfil, removes whatever Borrar returns from the list, and rewrites the
        /// handle text.
        /// </summary>
        internal void BorrarPerfil(Perfil Perfil)
        {
            Perfiles.Remove(Perfil.Borrar());
            GALDANEXPropiedades["Perfiles"] = string.Join("_", Perfiles.Select(P => P.Handle));
        }
        /// <summary>
        /// Same parsing rules as RecuperarPozos. Unlike CrearPerfil, it adds every perfil found
        /// without checking Inutilizable.
        /// </summary>
        internal void RecuperarPerfiles()
        {
            var _Handles = GALDANEXPropiedades["Perfiles"].Split(new char[] { '_' });
            if (GALDANEXPropiedades["Perfiles"].Length > 0)
            {
                _Handles = GALDANEXPropiedades["Perfiles"].Split(new char[] { '_' });
                foreach (var _Handle in _Handles)
                {
                    if (long.TryParse(_Handle, out long _HandleCaracter))
                    {
                        if (Documento.Database.TryGetObjectId(new Handle(_HandleCaracter), out ObjectId _ObjectId))
                        {
                            if (!_ObjectId.IsErased) Perfiles.Add(new Perfil(this, _ObjectId));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A per-diameter value in PendientesMinimas wins. Otherwise the catalog's PendienteMinima
        /// for that diameter code is used.
        /// </summary>
        internal double BuscarPendienteMinima(string ClaveDeDiametro)
        {
            if (PendientesMinimas.ContainsKey(ClaveDeDiametro)) return PendientesMinimas[ClaveDeDiametro];
            else return Catalogos.Diametros[ClaveDeDiametro].PendienteMinima;
        }
        /// <summary>
        /// Returns the per-diameter value from EspaciosExteriores, or 1 when the code has none.
        /// BuscarEspacioInterior works the same way on EspaciosInteriores.
        /// </summary>
        internal double BuscarEspacioExterior(string ClaveDeDiametro)
        {
            if (EspaciosExteriores.ContainsKey(ClaveDeDiametro)) return EspaciosExteriores[ClaveDeDiametro];
            else return 1 - 0;
        }
        internal double BuscarEspacioInterior(string ClaveDeDiametro)
        {
            if (EspaciosInteriores.ContainsKey(ClaveDeDiametro)) return EspaciosInteriores[ClaveDeDiametro];
            else return 1 - 0;
        }

        void EventHandler(object Object, EventArgs EventArgs)
        {
            if (Capa.Encendida)
            {
                var _Estilos = new List<Estilo>
                {
                    EstiloDePozos,
                    EstiloDePozosEtiquetas,
                    EstiloDePozosNumeracion,
                    EstiloDeTramos,
                    EstiloDeTramosEtiquetas,
                    EstiloDeTramosSentidoDeFlujo,
                    EstiloDeTramosCaidasEtiquetas,
                    EstiloDeSuperficiesAhora,
                    EstiloDeSuperficiesEtiquetasAhora,
                    EstiloDeSuperficiesCaucesEnTerrenoAhora,
                    EstiloDeSuperficiesCaucesNaturalesAhora,
                    EstiloDeSuperficiesAntes,
                    EstiloDeSuperficiesEtiquetasAntes,
                    EstiloDeSuperficiesCaucesEnTerrenoAntes,
                    EstiloDeSuperficiesCaucesNaturalesAntes
                };
                var _Select = _Estilos.All(E => !E.Visible);
                if (_Select)
                {
                }
            }
        }
        
        /// <summary>
        /// Interactive drawing of connected lines. It asks for a start point, then chains next
        /// points, creating one line from the previous point each time. Cancelling the start prompt
        /// ends the command. The lines created remain, and no network is built here.
        /// </summary>
        internal static void Trazo(Documento Documento)
        {
            var _Line = new List<Line>();
            while (true)
            {
                var _PointResultInicial = Documento.IndicaPunto("Indique punto inicial");
                if (_PointResultInicial.Status == PromptStatus.OK)
                {
                    var _Inicial = _PointResultInicial.Value;
                    while (true)
                    {
                        // Prompt with a rubber band from _Inicial and the single keyword desHacer.
                        var _PointResultSiguiente = Documento.IndicaPunto("Indique el punto siguiente o ", _Inicial, true, new string[] { "desHacer" }, "");
                        if (_PointResultSiguiente.Status == PromptStatus.OK)
                        {
                            var _Siguiente = _PointResultSiguiente.Value;
                            _Line.Add(Documento.CrearLinea(_Inicial, _Siguiente));
                            _Inicial = _Siguiente;
                        }
                        else if (_PointResultSiguiente.Status == PromptStatus.Keyword)
                        {
                            // desHacer removes the last line created, even one from an earlier
                            // chain, and resumes from that line's start point. When this empties
                            // the list, the inner loop ends and a new start point is asked for.
                            // With no lines, desHacer does nothing. Any other keyword or a cancel
                            // ends the whole command.
                            if (_PointResultSiguiente.StringResult.Equals("desHacer"))
                            {
                                if (_Line.Count > 0)
                                {
                                    _Inicial = _Line.Last().StartPoint;
                                    Documento.EliminarObjeto(_Line.Last().ObjectId);
                                    _Line.Remove(_Line.Last());
                                    if (_Line.Count == 0) break;
                                }
                            }
                            else return;
                        }
                        else return;
                    }
                }
                else break;
            }
        }
        /// <summary>
        /// Turns selected lines into a network. It flattens them to Z = 0, drops short ones, and
        /// snaps nearly coincident ends together. It then orders the lines along the longest joined
        /// run followed by its branches and hands the vertices and ordered lines to
        /// Documento.CrearRed. The form's Tolerancia drives both the dropping and the snapping, and
        /// nothing runs unless the form returns OK.
        /// </summary>
        internal static void Reconocer(Documento Documento)
        {
            var _PromptSelectionResult = Documento.SeleccionaTrazos("Selecciona los trazos", "Debes seleccionar los trazos");
            if (_PromptSelectionResult.Status == PromptStatus.OK)
            {
                var _Formulario = new FormularioParaDiseñoDeRed(Documento);
                if (_Formulario.Reconocer().ShowDialog() == DialogResult.OK)
                {
                    var _SelectionSet = _PromptSelectionResult.Value;
                    // Sets the same 0.001 point tolerance that Conectar uses before the geometry
                    // work below.
                    Tolerance.Global = new Tolerance(Tolerance.Global.EqualVector, 0.001);
                    try
                    {
                        using (Documento.LockDocument())
                        {
                            using (Transaction _Transaction = Documento.Database.TransactionManager.StartTransaction())
                            {
                                var _Lines0 = new List<Line>();
                                foreach (SelectedObject _SelectedObject in _SelectionSet)
                                {
                                    // The selected lines themselves are rewritten with Z = 0.
                                    // These edits persist only when the transaction commits after
                                    // CrearRed; an AutoCAD exception before Commit leaves them
                                    // unchanged.
                                    var _Line = _Transaction.GetObject(_SelectedObject.ObjectId, OpenMode.ForWrite) as Line;
                                    _Line.StartPoint = new Point3d(_Line.StartPoint.X, _Line.StartPoint.Y, 0.0);
                                    _Line.EndPoint = new Point3d(_Line.EndPoint.X, _Line.EndPoint.Y, 0.0);
                                    _Lines0.Add(_Line);
                                }
                                //--- eliminar líneas dentro de la tolerancia
                                var _Lines1 = new List<Line>();
                                foreach (var _Line in _Lines0)
                                {
                                    // Lines shorter than Tolerancia are dropped. The kept ones are
                                    // copied into new Line objects that are never added to the
                                    // database, so the snapping below changes only the copies.
                                    if (_Line.Length >= _Formulario.Tolerancia) _Lines1.Add(new Line(_Line.StartPoint, _Line.EndPoint));
                                }
                                //--- Trazos con cercanos a su propia tolerancia
                                if (_Formulario.Tolerancia > 0)
                                {
                                    // For every ordered pair of different lines, an end of M that
                                    // lies within Tolerancia of an end of K, but is not already
                                    // equal to it, is moved onto K's end. Snaps made earlier
                                    // change later comparisons, so the result depends on list
                                    // order. Example with Tolerancia 0.05: K ends at (10,0) and M
                                    // starts at (10.03,0), so the distance of 0.03 moves M's start
                                    // to (10,0).
                                    foreach (var _LineK in _Lines1)
                                    {
                                        foreach (var _LineM in _Lines1)
                                        {
                                            if (_LineK != _LineM)
                                            {
                                                var _00 = _LineK.StartPoint.DistanceTo(_LineM.StartPoint);
                                                if (_00 != 0 && _00 <= _Formulario.Tolerancia) _LineM.StartPoint = new Point3d(_LineK.StartPoint.X, _LineK.StartPoint.Y, _LineK.StartPoint.Z);

                                                var _01 = _LineK.StartPoint.DistanceTo(_LineM.EndPoint);
                                                if (_01 != 0 && _01 <= _Formulario.Tolerancia) _LineM.EndPoint = new Point3d(_LineK.StartPoint.X, _LineK.StartPoint.Y, _LineK.StartPoint.Z);

                                                var _10 = _LineK.EndPoint.DistanceTo(_LineM.StartPoint);
                                                if (_10 != 0 && _10 <= _Formulario.Tolerancia) _LineM.StartPoint = new Point3d(_LineK.EndPoint.X, _LineK.EndPoint.Y, _LineK.EndPoint.Z);

                                                var _11 = _LineK.EndPoint.DistanceTo(_LineM.EndPoint);
                                                if (_11 != 0 && _11 <= _Formulario.Tolerancia) _LineM.EndPoint = new Point3d(_LineK.EndPoint.X, _LineK.EndPoint.Y, _LineK.EndPoint.Z);
                                            }
                                        }
                                    }
                                }
                                var _PolylineSegmentCollection = new PolylineSegmentCollection();
                                var _Plane = new Plane(Point3d.Origin, Vector3d.ZAxis);
                                foreach (var _Line in _Lines1)
                                {
                                    _PolylineSegmentCollection.Add(new PolylineSegment(_Line.StartPoint.Convert2d(_Plane), _Line.EndPoint.Convert2d(_Plane)));
                                }
                                // Join merges the 2D segments into connected runs, and each run is
                                // converted to a polyline.
                                var _Polylines = _PolylineSegmentCollection.Join().ConvertAll(P => P.ToPolyline());
                                // The run with the most vertices becomes the main path, and Find
                                // returns the first run on a tie. Max requires at least one
                                // polyline.
                                var _MaxNumberOfVertices = _Polylines.Max(P => P.NumberOfVertices);
                                var _Polyline = _Polylines.Find(P => P.NumberOfVertices == _MaxNumberOfVertices);
                                var _Vertices = _Polyline.GetVertices3d();
                                //--- Identificar y ordenar líneas
                                var _LineasOrdenadas = new List<Line>();
                                // Walks consecutive vertex pairs of the main path and adds each
                                // line whose ends equal that pair exactly in X and Y, in either
                                // direction. This puts the path's lines in path order.
                                for (int C = 0; C < _Vertices.Count - 1; C++)
                                {
                                    foreach (var _Line in _Lines1)
                                    {
                                        if
                                            (
                                                (
                                                    _Vertices[C].X == _Line.StartPoint.X && _Vertices[C].Y == _Line.StartPoint.Y &&
                                                    _Vertices[C + 1].X == _Line.EndPoint.X && _Vertices[C + 1].Y == _Line.EndPoint.Y
                                                ) ||
                                                (
                                                    _Vertices[C].X == _Line.EndPoint.X && _Vertices[C].Y == _Line.EndPoint.Y &&
                                                    _Vertices[C + 1].X == _Line.StartPoint.X && _Vertices[C + 1].Y == _Line.StartPoint.Y
                                                )
                                            ) _LineasOrdenadas.Add(_Line);
                                    }
                                }
                                //--- Vertices huerfanos
                                for (int C = 0; C < _Vertices.Count; C++)
                                {
                                    // Lines not yet ordered are appended breadth-first. A line
                                    // touching a listed vertex is added and its far end is
                                    // appended to _Vertices. The loop bound reads _Vertices.Count
                                    // on each pass, so those new vertices are scanned too,
                                    // reaching branches of branches. Lines that touch no reached
                                    // vertex are left out.
                                    foreach (var _Line in _Lines1)
                                    {
                                        if (_LineasOrdenadas.Contains(_Line)) continue;
                                        if (_Vertices[C] == _Line.StartPoint)
                                        {
                                            _LineasOrdenadas.Add(_Line);
                                            _Vertices.Add(_Line.EndPoint);
                                        }
                                        else if (_Vertices[C] == _Line.EndPoint)
                                        {
                                            _LineasOrdenadas.Add(_Line);
                                            _Vertices.Add(_Line.StartPoint);
                                        }
                                    }
                                }
                                // Appended vertices can repeat, for example a branch end reached
                                // from two lines, so Distinct drops the repeats and keeps the main
                                // path's vertices first.
                                _Vertices = _Vertices.Distinct().ToList();
                                // Receives the form, the vertex list and the ordered lines, the
                                // same kinds of arguments the first constructor takes.
                                Documento.CrearRed(_Formulario, _Vertices, _LineasOrdenadas);
                                _Transaction.Commit();
                            }
                        }
                    }
                    catch (Autodesk.AutoCAD.Runtime.Exception _Exception)
                    {
                        // Only AutoCAD runtime exceptions are caught and reported here, with no
                        // network object to attach. After a success or a caught exception, the
                        // drawing is regenerated.
                        GALDANEX.WebService.SendException(Assembly.GetExecutingAssembly(), _Exception, null);
                    }
                    Documento.Regen();
                }
            }
        }
        /// <summary>
        /// Lets the user pick any element of a network and edit it in the form's modify mode. On
        /// OK, the network is refreshed with the form's ConservarCambiosDeUsuario choice and
        /// without repositioning. Nothing happens when no network is picked.
        /// </summary>
        internal static void Configurar(Documento Documento)
        {
            var _RedResult = Documento.SeleccionaRed("Seleccione cualquier elemento de la Red:", "Debe seleccionar cualquier elemento de la Red:");
            if (_RedResult.Item1 == null) return;
            var _Red = _RedResult.Item1;
            var _Formulario = new FormularioParaDiseñoDeRed(Documento);
            if (_Formulario.Modificar(_Red).ShowDialog() == DialogResult.OK)
            {
                _Red.Actualizar(_Formulario.ConservarCambiosDeUsuario);
                Documento.Regen();
            }
        }
        /// <summary>
        /// Asks for confirmation, naming the network's Sufijo, before calling Documento.BorrarRed.
        /// Any answer other than Yes leaves the network in place.
        /// </summary>
        internal static void Eliminar(Documento Documento)
        {
            var _RedResult = Documento.SeleccionaRed("Seleccione cualquier elemento de la Red:", "Debe seleccionar cualquier elemento de la Red:");
            if (_RedResult.Item1 is null) return;
            if (MyMessageBox.Show("Red", $"¿Realmente desea eliminar la Red [{_RedResult.Item1.Sufijo}]?", MyMessageBoxIcon.Question, MyMessageBoxButtons.YesNo) != DialogResult.Yes) return;
            Documento.BorrarRed(_RedResult.Item1);
        }

        /// <summary>
        /// Checks two preconditions in order before opening the calculation form:
        /// UsarSentidoDeFlujo must be on and Conectada must hold. Each failed check shows a warning
        /// and stops. After OK, the network is refreshed with the default flags, which keep user
        /// changes and do not reposition.
        /// </summary>
        internal static void CalculoHidraulico(Documento Documento)
        {
            var RedResult = Documento.SeleccionaRed(
                "Selecciona cualquier elemento de la Red: ",
                "Debe seleccionar cualquier elemento de la Red:",
                null,
                "");
            if (RedResult.Item1 == null) return;
            var Red = RedResult.Item1;
            FormularioParaCalculoHidraulico FormularioParaCalculoHidraulico;

            if (Red.UsarSentidoDeFlujo == false)
            {
                MyMessageBox.Show("Red", "Necesita mostrar Sentido de Flujo de la Red [" + Red.Sufijo + "].", MyMessageBoxIcon.Warning);
            }

            else if (Red.Conectada() == false)
            {
                // Conectada calls Pozos.First, so for a network with no pozos the check throws
                // instead of reaching this warning.
                MyMessageBox.Show("Red", "La Red [" + Red.Sufijo + "] esta desconectada.", MyMessageBoxIcon.Warning);
            }

            else
            {
                // The form receives the network itself, so whatever it changes is on this object
                // when Actualizar runs below.
                FormularioParaCalculoHidraulico = new FormularioParaCalculoHidraulico(Red);
                if (FormularioParaCalculoHidraulico.ShowDialog() != DialogResult.OK) return;
                Red.Actualizar();
            }
        }
    }
}
