using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Linq;
using System.Reflection;
using System.Globalization;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.DatabaseServices;
using GALDANEX;
using BraroMex;

namespace ZenviTo
{
    /// <summary>
    /// Holds the settings, the drawing state and the entity ids of one profile view, and derives
    /// from BraroMex.GALDANEXObjeto, whose GALDANEXPropiedades store and
    /// InicializarGALDANEXPropiedades and GuardarGALDANEXPropiedades helpers are used throughout.
    /// One constructor builds a new profile from the design form; the other reloads a saved profile
    /// from the id of its hidden DBText and draws nothing.
    /// </summary>
    internal class Perfil : BraroMex.GALDANEXObjeto
    {
        #region Variables
        /// <summary>
        /// Short codes for the parts of a profile; the text style names rebuilt by the reload
        /// constructor use the same codes after "HTPDU_PERFIL_", for example "HTPDU_PERFIL_CH_"
        /// followed by Sufijo for the horizontal grid labels.
        /// </summary>
        internal const string PREFIJO = "PERFIL";
        internal const string PREFIJO_CUADRICULA_HORIZONTAL = "CH";
        internal const string PREFIJO_CUADRICULA_VERTICAL = "CV";
        internal const string PREFIJO_TITULO = "T";
        internal const string PREFIJO_TEXTOS = "TS";
        internal const string PREFIJO_POZOS = "P";
        internal const string PREFIJO_TRAMOS = "TR";

        /// <summary>
        /// Type string reported through GALDANEXTipo.
        /// </summary>
        internal const string HTPDUTipo = "ZenviToPerfil";

        /// <summary>
        /// Invisible placeholder text in model space. The DBObject override returns it, so it is
        /// the database object behind the profile, and Borrar erases it together with the drawing.
        /// </summary>
        private DBText DBText;
        /// <summary>
        /// Temporary block definition that the Crear* methods fill. Each build replaces it with a
        /// new definition, and the callers erase it after exploding a reference to it. Every Crear*
        /// method reopens it for write in its own transaction before appending.
        /// </summary>
        internal BlockTableRecord BlockTableRecord;

        /// <summary>
        /// Owning network. Its document supplies every transaction, and its Handle is reported as
        /// HandlePadre.
        /// </summary>
        internal readonly Red Red;

        /// <summary>
        /// Layer given to every entity the profile draws. The reload constructor recreates it by
        /// the name "HTPDU_PERFIL_" plus Sufijo and selects everything on that layer to recover the
        /// entity ids.
        /// </summary>
        internal Capa Capa;
        /// <summary>
        /// Entity styles for each part of the drawing. A new profile writes each style's Handle
        /// into the property of the same name, and the reload constructor reopens the style from
        /// there.
        /// </summary>
        internal Estilo EstiloDeTextosCuadriculaHorizontal;
        internal Estilo EstiloDeTextosCuadriculaVertical;
        internal Estilo EstiloDeLineasDeCuadricula;
        internal Estilo EstiloDeContorno;
        internal Estilo EstiloDeTitulo;
        internal Estilo EstiloDeTextosDeAnotacion;
        internal Estilo EstiloDeLineasDeAnotacion;
        internal Estilo EstiloDeRasanteTerreno;
        internal Estilo EstiloDeRasanteProyecto;
        internal Estilo EstiloDeNumeroDePozo;
        internal Estilo EstiloDePozos;
        internal Estilo EstiloDeTuberias;
        internal Estilo EstiloDeAnotacionTuberias;

        /// <summary>
        /// Text styles for the labels. Unlike the Estilo fields they are not stored by handle; the
        /// reload constructor rebuilds them by name from the part code and Sufijo.
        /// </summary>
        internal EstiloDeTexto EstiloDeTextoDeTextosCuadriculaHorizontal;
        internal EstiloDeTexto EstiloDeTextoDeTextosCuadriculaVertical;

        internal EstiloDeTexto EstiloDeTextoDeTitulo;
        internal EstiloDeTexto EstiloDeTextoDeTextosDeAnotacion;
        internal EstiloDeTexto EstiloDeTextoDeNumeroDePozo;
        internal EstiloDeTexto EstiloDeTextoDeAnotacionTuberia;

        /// <summary>
        /// List of base reach handles in profile order. Its own handle is what the "Tramos"
        /// property stores; CrearPerfil writes it and the reload constructor reads it back.
        /// </summary>
        private GALDANEXLista<string> HandleTramos;

        /// <summary>
        /// Grid spacing converted to drawing units through EscalaX and EscalaY; these fields are
        /// not persisted and are recomputed on every load or rebuild.
        /// </summary>
        private double ReticulaEscaladaX;
        private double ReticulaEscaladaY;

        /// <summary>
        /// Left margin between the frame and the first vertical grid line. CrearCuadricula sets it,
        /// and CrearPerfil and CrearAnotaciones start their X positions from Posicion.X plus this
        /// margin.
        /// </summary>
        private double HolguraMinimaX;

        /// <summary>
        /// Sum of the reach lengths in real units, and the same length on the drawing scale.
        /// </summary>
        private double LongitudX;
        private double LongitudEscaladaX;

        /// <summary>
        /// Vertical span from Arrastre up to Elevacion in real units, and the same span on the
        /// drawing scale.
        /// </summary>
        private double LongitudY;
        private double LongitudEscaladaY;

        /// <summary>
        /// Highest elevation in the profile. The horizontal grid keeps adding lines until its label
        /// passes this value plus one grid step.
        /// </summary>
        private double Elevacion;
        /// <summary>
        /// Lowest well Arrastre rounded down. It is the datum: each well is drawn at the scaled
        /// height of its elevation minus this value, above the first horizontal grid line.
        /// </summary>
        private double Arrastre;

        /// <summary>
        /// One real unit on each scale. Well covers are drawn UnidadEscaladaX / 2 wide.
        /// </summary>
        private double UnidadEscaladaX;
        private double UnidadEscaladaY;

        /// <summary>
        /// Title text placed below the annotation table.
        /// </summary>
        private Autodesk.AutoCAD.DatabaseServices.MText MText;

        /// <summary>
        /// Frame edges from CrearCuadricula. CrearPozo reads LineMarcoSuperior to set the height of
        /// the well leaders, and CrearAnotaciones reads LineMarcoInferior's end to find the right
        /// edge of the table.
        /// </summary>
        private Line LineMarcoSuperior;
        private Line LineMarcoInferior;
        private Line LineMarcoIzquierda;
        private Line LineMarcoDerecha;

        /// <summary>
        /// Grid lines are collected first and appended only once both loops are done, so their end
        /// points can be stretched to the final extents.
        /// </summary>
        private List<Line> LinesVerticales;
        private List<Line> LinesHorizontales;

        /// <summary>
        /// Annotation table borders, the divisor and the row separators built in CrearAnotaciones.
        /// The start of LineMarcoAnotacionInferior becomes CoordenadaMinima.
        /// </summary>
        private Line LineMarcoAnotacionSuperior;
        private Line LineMarcoAnotacionInferior;
        private Line LineMarcoAnotacionIzquierda;
        private Line LineMarcoAnotacionDerecha;
        private Line LineMarcoAnotacionDivisor;
        private List<Line> LinesAnotacionInternas;
        /// <summary>
        /// Grid labels collected during CrearCuadricula and appended after the lines.
        /// </summary>
        private List<MText> MTexts;

        internal override string GALDANEXTipo
        {
            get { return HTPDUTipo; }
        }

        /// <summary>
        /// The parent of a profile is its network.
        /// </summary>
        internal override string HandlePadre
        {
            get { return Red.Handle; }
        }

        /// <summary>
        /// The hidden DBText is the object behind the profile in the database.
        /// </summary>
        internal override DBObject DBObject
        {
            get { return DBText; }
        }

        /// <summary>
        /// Gives the default value for every persisted key, building a new dictionary on each
        /// access. Style entries and "Tramos" hold handles as strings, points hold "x,y,z" in
        /// invariant format, and the numeric defaults match the fallbacks of the getters below, for
        /// example RealY = 2.
        /// </summary>
        protected override ObservableDictionary<string, string> DiccionarioDeGALDANEXPropiedades
        {
            get
            {
                return new ObservableDictionary<string, string>
                {
                    { "Sufijo", string.Empty },
                    { "EstiloDeTextosCuadriculaHorizontal", string.Empty },
                    { "EstiloDeTextosCuadriculaVertical", string.Empty },
                    { "EstiloDeLineasDeCuadricula", string.Empty },
                    { "EstiloDeContorno", string.Empty },
                    { "EstiloDeTitulo", string.Empty },
                    { "EstiloDeTextosDeAnotacion", string.Empty },
                    { "EstiloDeLineasDeAnotacion", string.Empty },
                    { "EstiloDeRasanteTerreno", string.Empty },
                    { "EstiloDeRasanteProyecto", string.Empty },
                    { "EstiloDeNumeroDePozo", string.Empty },
                    { "EstiloDePozos", string.Empty },
                    { "EstiloDeTuberias", string.Empty },
                    { "EstiloDeAnotacionTuberias", string.Empty },
                    { "CoordenadaMaxima", "0.0,0.0,0.0" },
                    { "CoordenadaMinima", "0.0,0.0,0.0" },
                    { "DecimalesAnotacion", "0" },
                    { "DecimalesDiametro", "0" },
                    { "DecimalesLongitud", "0" },
                    { "DecimalesPendiente", "0" },
                    { "DecimalesReticula", "0" },
                    { "Inutilizable", "false" },
                    { "Posicion", "0.0,0.0,0.0" },
                    { "ReticulaX", "5.0" },
                    { "ReticulaY", "5.0" },
                    { "Titulo", string.Empty },
                    { "PlanoX", "1" },
                    { "PlanoY", "1" },
                    { "RealX", "1" },
                    { "RealY", "2" },
                    { "Tramos", string.Empty }
                };
            }
        }

        #region PropiedadesDePerfil
        /// <summary>
        /// Suffix taken from the design form. It completes the layer name and every text style
        /// name.
        /// </summary>
        internal string Sufijo { get { return GALDANEXPropiedades["Sufijo"]; } }

        internal string Titulo
        {
            get { return GALDANEXPropiedades["Titulo"]; }
            set { GALDANEXPropiedades["Titulo"] = value; }
        }

        /// <summary>
        /// Stored as "x,y,0.0" in invariant culture. Only X and Y are read back, so Z is always 0:
        /// the point (12.5, 30) is stored as "12.5,30,0.0" and read back as (12.5, 30, 0).
        /// </summary>
        internal Point3d Posicion
        {
            get
            {
                string[] coordenadas = GALDANEXPropiedades["Posicion"].Split(new char[] { ',' });
                return new Point3d(Convert.ToDouble(coordenadas[0], CultureInfo.InvariantCulture), Convert.ToDouble(coordenadas[1], CultureInfo.InvariantCulture), 0);
            }
            set { GALDANEXPropiedades["Posicion"] = value.X.ToString(CultureInfo.InvariantCulture) + "," + value.Y.ToString(CultureInfo.InvariantCulture) + ",0.0"; }
        }

        /// <summary>
        /// Scale numerator for X. The getter parses with the current culture; if parsing fails, it
        /// writes "1" back to the store and returns 1. EscalaX multiplies by this value and divides
        /// by RealX.
        /// </summary>
        internal double PlanoX
        {
            get
            {
                double valor;
                if (double.TryParse(GALDANEXPropiedades["PlanoX"], out valor)) return valor;
                else return Convert.ToDouble(GALDANEXPropiedades["PlanoX"] = "1");
            }
            set { GALDANEXPropiedades["PlanoX"] = Convert.ToString(value); }
        }

        internal double PlanoY
        {
            get
            {
                double valor;
                if (double.TryParse(GALDANEXPropiedades["PlanoY"], out valor)) return valor;
                else return Convert.ToDouble(GALDANEXPropiedades["PlanoY"] = "1");
            }
            set { GALDANEXPropiedades["PlanoY"] = Convert.ToString(value); }
        }

        /// <summary>
        /// Scale denominator for X, with a fallback of 1.
        /// </summary>
        internal double RealX
        {
            get
            {
                double valor;
                if (double.TryParse(GALDANEXPropiedades["RealX"], out valor)) return valor;
                else return Convert.ToDouble(GALDANEXPropiedades["RealX"] = "1");
            }
            set { GALDANEXPropiedades["RealX"] = Convert.ToString(value); }
        }

        /// <summary>
        /// Scale denominator for Y. Its fallback is 2, so with PlanoY at 1 the vertical scale is
        /// 1:2 and EscalaY(10) = 1 * 10 / 2 = 5.
        /// </summary>
        internal double RealY
        {
            get
            {
                double valor;
                if (double.TryParse(GALDANEXPropiedades["RealY"], out valor)) return valor;
                else return Convert.ToDouble(GALDANEXPropiedades["RealY"] = "2");
            }
            set { GALDANEXPropiedades["RealY"] = Convert.ToString(value); }
        }

        /// <summary>
        /// Grid spacing in real units, parsed with NumberStyles.Float in the current culture. An
        /// unreadable value is replaced by 5, written in the current culture's format.
        /// </summary>
        internal double ReticulaX
        {
            get
            {
                double valor;
                if (double.TryParse(GALDANEXPropiedades["ReticulaX"], NumberStyles.Float, CultureInfo.CurrentCulture, out valor)) return valor;
                else return Convert.ToDouble(GALDANEXPropiedades["ReticulaX"] = Convert.ToString(5.0));
            }
            set { GALDANEXPropiedades["ReticulaX"] = Convert.ToString(value); }
        }

        internal double ReticulaY
        {
            get
            {
                double valor;
                if (double.TryParse(GALDANEXPropiedades["ReticulaY"], NumberStyles.Float, CultureInfo.CurrentCulture, out valor)) return valor;
                else return Convert.ToDouble(GALDANEXPropiedades["ReticulaY"] = Convert.ToString(5.0));
            }
            set { GALDANEXPropiedades["ReticulaY"] = Convert.ToString(value); }
        }

        /// <summary>
        /// Top-right reference point of the drawing. CrearAnotaciones sets it to the centre of the
        /// last well's label circle; it is stored the same way as Posicion.
        /// </summary>
        internal Point3d CoordenadaMaxima
        {
            get
            {
                string[] coordenadas = GALDANEXPropiedades["CoordenadaMaxima"].Split(new char[] { ',' });
                return new Point3d(Convert.ToDouble(coordenadas[0], CultureInfo.InvariantCulture), Convert.ToDouble(coordenadas[1], CultureInfo.InvariantCulture), 0);
            }
            set { GALDANEXPropiedades["CoordenadaMaxima"] = value.X.ToString(CultureInfo.InvariantCulture) + "," + value.Y.ToString(CultureInfo.InvariantCulture) + ",0.0"; }
        }

        /// <summary>
        /// Bottom-left reference point. CrearAnotaciones sets it to the start of the table's bottom
        /// border.
        /// </summary>
        internal Point3d CoordenadaMinima
        {
            get
            {
                string[] coordenadas = GALDANEXPropiedades["CoordenadaMinima"].Split(new char[] { ',' });
                return new Point3d(Convert.ToDouble(coordenadas[0], CultureInfo.InvariantCulture), Convert.ToDouble(coordenadas[1], CultureInfo.InvariantCulture), 0);
            }
            set { GALDANEXPropiedades["CoordenadaMinima"] = value.X.ToString(CultureInfo.InvariantCulture) + "," + value.Y.ToString(CultureInfo.InvariantCulture) + ",0.0"; }
        }

        /// <summary>
        /// Decimal places for reach length labels, used as the precision of an "N" format in the
        /// current culture. With 2, a length of 1234.567 shows as 1,234.57 under an English
        /// culture. An unreadable value is reset to 0.
        /// </summary>
        internal int DecimalesLongitud
        {
            get
            {
                int valor;
                if (int.TryParse(GALDANEXPropiedades["DecimalesLongitud"], out valor)) return valor;
                else return Convert.ToInt32(GALDANEXPropiedades["DecimalesLongitud"] = "0");
            }
            set { GALDANEXPropiedades["DecimalesLongitud"] = Convert.ToString(value); }
        }

        internal int DecimalesPendiente
        {
            get
            {
                int valor;
                if (int.TryParse(GALDANEXPropiedades["DecimalesPendiente"], out valor)) return valor;
                else return Convert.ToInt32(GALDANEXPropiedades["DecimalesPendiente"] = "0");
            }
            set { GALDANEXPropiedades["DecimalesPendiente"] = Convert.ToString(value); }
        }

        internal int DecimalesDiametro
        {
            get
            {
                int valor;
                if (int.TryParse(GALDANEXPropiedades["DecimalesDiametro"], out valor)) return valor;
                else return Convert.ToInt32(GALDANEXPropiedades["DecimalesDiametro"] = "0");
            }
            set { GALDANEXPropiedades["DecimalesDiametro"] = Convert.ToString(value); }
        }

        /// <summary>
        /// Decimal places for the grid labels along both axes.
        /// </summary>
        internal int DecimalesReticula
        {
            get
            {
                int valor;
                if (int.TryParse(GALDANEXPropiedades["DecimalesReticula"], out valor)) return valor;
                else return Convert.ToInt32(GALDANEXPropiedades["DecimalesReticula"] = "0");
            }
            set { GALDANEXPropiedades["DecimalesReticula"] = Convert.ToString(value); }
        }

        /// <summary>
        /// Decimal places for the depth, ground elevation and Arrastre values in the annotation
        /// table.
        /// </summary>
        internal int DecimalesAnotacion
        {
            get
            {
                int valor;
                if (int.TryParse(GALDANEXPropiedades["DecimalesAnotacion"], out valor)) return valor;
                else return Convert.ToInt32(GALDANEXPropiedades["DecimalesAnotacion"] = "0");
            }
            set { GALDANEXPropiedades["DecimalesAnotacion"] = Convert.ToString(value); }
        }

        /// <summary>
        /// Set when a stored reach handle no longer resolves in the network. Actualizar then
        /// returns without drawing, and Configurar offers only deletion. Parsing ignores case; any
        /// other text resets the value to false.
        /// </summary>
        internal bool Inutilizable
        {
            get
            {
                bool valor;
                if (bool.TryParse(GALDANEXPropiedades["Inutilizable"], out valor)) return valor;
                else return Convert.ToBoolean(GALDANEXPropiedades["Inutilizable"] = "false");
            }
            set { GALDANEXPropiedades["Inutilizable"] = Convert.ToString(value); }
        }
        #endregion

        /// <summary>
        /// Profile wells in drawing order: the start well of each reach, then the end well of the
        /// last reach, as Mapear fills them.
        /// </summary>
        internal List<Pozo> Pozos = new List<Pozo>();
        /// <summary>
        /// Profile reaches in path order, each wrapping a base reach. Mapear fills this list and
        /// every rebuild clears it first.
        /// </summary>
        internal List<Tramo> Tramos = new List<Tramo>();

        /// <summary>
        /// Ids of the entities that make up the profile. During a build it collects ids inside the
        /// temporary block; after explosion the callers replace them with the ids of the model
        /// space copies.
        /// </summary>
        internal ObjectIdCollection ObjectIdCollection = new ObjectIdCollection();
        #endregion

        #region CONSTRUCTORES
        /// <summary>
        /// Builds a new profile. It creates the empty block definition and the hidden DBText,
        /// copies every setting from the form into fields and properties, orients the reaches with
        /// Mapear, computes the extents and draws. The caller still has to insert, place and
        /// explode the block.
        /// </summary>
        internal Perfil(Red Red, FormularioParaDiseñoDePerfil FormularioParaDiseñoDePerfil, List<ZenviTo.Tramo> Tramos) : base(Red.Documento)
        {
            #region AÑADIENDO PERFIL
            this.Red = Red;
            // Creating the definition and the placeholder is kept out of the undo record. The
            // finally block turns recording back on even when the transaction fails.
            Red.Documento.Database.DisableUndoRecording(true);
            try
            {
                using (Transaction Transaction = Red.Documento.Database.TransactionManager.StartTransaction())
                {
                    BlockTable BlockTable = Transaction.GetObject(Red.Documento.Database.BlockTableId, OpenMode.ForWrite) as BlockTable;
                    BlockTableRecord ModelSpace = Transaction.GetObject(BlockTable[BlockTableRecord.ModelSpace], OpenMode.ForWrite) as BlockTableRecord;

                    BlockTableRecord = new BlockTableRecord();
                    // The name is built from the current date and time to the second, as year,
                    // month, day, hour, minute and second digits. Callers later find the
                    // definition again through the reference's block name to erase it.
                    BlockTableRecord.Name = DateTime.Now.ToString("yyyyMMddHHmmss");

                    BlockTable.Add(BlockTableRecord);
                    Transaction.AddNewlyCreatedDBObject(BlockTableRecord, true);

                    // Invisible text that only stands for the profile in the database. It goes
                    // into model space rather than the block, so it remains after the block
                    // definition is erased.
                    DBText = new DBText();
                    DBText.Visible = false;
                    
                    ModelSpace.AppendEntity(DBText);
                    Transaction.AddNewlyCreatedDBObject(DBText, true);

                    Transaction.Commit();
                }
            }
            catch (Autodesk.AutoCAD.Runtime.Exception Exception)
            {
                // AutoCAD runtime errors are reported through the web service and not rethrown, so
                // construction continues with whatever state was reached.
                GALDANEX.WebService.SendException(Assembly.GetExecutingAssembly(), Exception, this);
            }
            finally
            {
                Red.Documento.Database.DisableUndoRecording(false);
            }
            // Runs only after DBText has been assigned, because the DBObject override returns that
            // field.
            InicializarGALDANEXPropiedades();

            // Propiedades
            GALDANEXPropiedades["Sufijo"] = FormularioParaDiseñoDePerfil.SufijoDeCapa;

            // Capa
            Capa = FormularioParaDiseñoDePerfil.Capa;

            // Estilos
            GALDANEXPropiedades["EstiloDeTextosCuadriculaHorizontal"] = (EstiloDeTextosCuadriculaHorizontal = FormularioParaDiseñoDePerfil.EstiloDeTextosCuadriculaHorizontal).Handle;
            // Each assignment puts the style object in its field and also writes the style's
            // Handle into the property of the same name, which is where the reload constructor
            // reopens it from.
            GALDANEXPropiedades["EstiloDeTextosCuadriculaVertical"] = (EstiloDeTextosCuadriculaVertical = FormularioParaDiseñoDePerfil.EstiloDeTextosCuadriculaVertical).Handle;
            GALDANEXPropiedades["EstiloDeLineasDeCuadricula"] = (EstiloDeLineasDeCuadricula = FormularioParaDiseñoDePerfil.EstiloDeLineasDeCuadricula).Handle;
            GALDANEXPropiedades["EstiloDeContorno"] = (EstiloDeContorno = FormularioParaDiseñoDePerfil.EstiloDeContorno).Handle;

            GALDANEXPropiedades["EstiloDeTitulo"] = (EstiloDeTitulo = FormularioParaDiseñoDePerfil.EstiloDeTitulo).Handle;
            GALDANEXPropiedades["EstiloDeTextosDeAnotacion"] = (EstiloDeTextosDeAnotacion = FormularioParaDiseñoDePerfil.EstiloDeTextosDeAnotacion).Handle;
            GALDANEXPropiedades["EstiloDeLineasDeAnotacion"] = (EstiloDeLineasDeAnotacion = FormularioParaDiseñoDePerfil.EstiloDeLineasDeAnotacion).Handle;
            GALDANEXPropiedades["EstiloDeRasanteTerreno"] = (EstiloDeRasanteTerreno = FormularioParaDiseñoDePerfil.EstiloDeRasanteTerreno).Handle;
            GALDANEXPropiedades["EstiloDeRasanteProyecto"] = (EstiloDeRasanteProyecto = FormularioParaDiseñoDePerfil.EstiloDeRasanteProyecto).Handle;
            GALDANEXPropiedades["EstiloDeNumeroDePozo"] = (EstiloDeNumeroDePozo = FormularioParaDiseñoDePerfil.EstiloDeNumeroDePozo).Handle;
            GALDANEXPropiedades["EstiloDePozos"] = (EstiloDePozos = FormularioParaDiseñoDePerfil.EstiloDePozos).Handle;
            GALDANEXPropiedades["EstiloDeTuberias"] = (EstiloDeTuberias = FormularioParaDiseñoDePerfil.EstiloDeTuberias).Handle;
            GALDANEXPropiedades["EstiloDeAnotacionTuberias"] = (EstiloDeAnotacionTuberias = FormularioParaDiseñoDePerfil.EstiloDeAnotacionTuberias).Handle;

            // Text styles are kept only in fields; reloading recreates them by name.
            EstiloDeTextoDeTextosCuadriculaHorizontal = FormularioParaDiseñoDePerfil.EstiloDeTextoDeTextosCuadriculaHorizontal;
            EstiloDeTextoDeTextosCuadriculaVertical = FormularioParaDiseñoDePerfil.EstiloDeTextoDeTextosCuadriculaVertical;

            EstiloDeTextoDeTitulo = FormularioParaDiseñoDePerfil.EstiloDeTextoDeTitulo;
            EstiloDeTextoDeTextosDeAnotacion = FormularioParaDiseñoDePerfil.EstiloDeTextoDeTextosDeAnotacion;
            EstiloDeTextoDeNumeroDePozo = FormularioParaDiseñoDePerfil.EstiloDeTextoDeNumeroDePozo;
            EstiloDeTextoDeAnotacionTuberia = FormularioParaDiseñoDePerfil.EstiloDeTextoDeAnotacionTuberia;

            // Titulo de Perfil
            Titulo = FormularioParaDiseñoDePerfil.Titulo;

            // Escalas
            PlanoX = FormularioParaDiseñoDePerfil.PlanoX;
            // The scale values must reach the store before the EscalaX and EscalaY calls below,
            // because those methods read PlanoX, PlanoY, RealX and RealY back from the store.
            PlanoY = FormularioParaDiseñoDePerfil.PlanoY;
            RealX = FormularioParaDiseñoDePerfil.RealX;
            RealY = FormularioParaDiseñoDePerfil.RealY;
            // Size of one real unit on each scale; with PlanoX 1 and RealX 1 the X unit is 1.
            UnidadEscaladaX = EscalaX(1);
            UnidadEscaladaY = EscalaY(1);

            // Escalar Retícula
            ReticulaX = FormularioParaDiseñoDePerfil.ReticulaX;
            // With ReticulaX 5, PlanoX 1 and RealX 1, vertical grid lines are 5 drawing units
            // apart. With ReticulaY 5, PlanoY 1 and RealY 2, horizontal lines are 2.5 apart.
            ReticulaEscaladaX = EscalaX(ReticulaX);
            ReticulaY = FormularioParaDiseñoDePerfil.ReticulaY;
            ReticulaEscaladaY = EscalaY(ReticulaY);

            // Decimales
            DecimalesLongitud = FormularioParaDiseñoDePerfil.DecimalesLongitud;
            DecimalesPendiente = FormularioParaDiseñoDePerfil.DecimalesPendiente;
            DecimalesDiametro = FormularioParaDiseñoDePerfil.DecimalesDiametro;
            DecimalesReticula = FormularioParaDiseñoDePerfil.DecimalesReticula;
            DecimalesAnotacion = FormularioParaDiseñoDePerfil.DecimalesAnotacion;

            // Pre-cálculos
            Mapear(Tramos);

            // The top of the profile is the highest of three sets of values: the crown elevations
            // at both ends of each base reach and the well elevations. For example, crowns of
            // 104.2 and 103.1 with wells at 105.0 and 108.4 give 108.4.
            List<double> Elevacions = new List<double>();
            Elevacions.AddRange(Tramos.Select(T => T.CotaClaveInicial));
            Elevacions.AddRange(Tramos.Select(T => T.CotaClaveFinal));
            Elevacions.AddRange(Pozos.Select(P => P.Elevacion));

            // Elevacion, Arrastre and both lengths must be set before the grid and profile are
            // drawn, since CrearCuadricula and CrearPerfil read them.
            Elevacion = Elevacions.Max();
            // The lowest well Arrastre is rounded down, so 95.7 becomes 95. CrearPerfil subtracts
            // this datum from every elevation it draws.
            Arrastre = Math.Floor(Pozos.Min(P => P.Arrastre));
            // Total real length. CrearCuadricula divides it by ReticulaX to count the grid
            // columns.
            LongitudX = Tramos.Sum(T => T.Longitud);
            LongitudEscaladaX = EscalaX(LongitudX);
            // Vertical span as a difference of absolute values: an Elevacion of 108.4 and an
            // Arrastre of 95 give 13.4.
            LongitudY = Math.Abs(Elevacion) - Math.Abs(Arrastre);
            LongitudEscaladaY = EscalaY(LongitudY);

            // Generación de Perfil
            CrearAnotaciones(CrearCuadricula());
            #endregion
        }

        /// <summary>
        /// Reloads a saved profile from the id of its hidden DBText. It reads the properties,
        /// recovers the entity ids from the layer, resolves the stored reach handles against the
        /// network and reopens every style. Nothing is drawn; if any reach cannot be found, the
        /// profile is marked Inutilizable.
        /// </summary>
        internal Perfil(Red Red, ObjectId ObjectId) : base(Red.Documento)
        {
            this.Red = Red;
            Red.Documento.Database.DisableUndoRecording(true);
            try
            {
                using (Transaction Transaction = Red.Documento.Database.TransactionManager.StartTransaction())
                {
                    BlockTable BlockTable = Transaction.GetObject(Red.Documento.Database.BlockTableId, OpenMode.ForRead) as BlockTable;
                    BlockTableRecord ModelSpace = Transaction.GetObject(BlockTable[BlockTableRecord.ModelSpace], OpenMode.ForWrite) as BlockTableRecord;
                    // The DBText is opened for write and kept in the field after the transaction
                    // commits.
                    DBText = Transaction.GetObject(ObjectId, OpenMode.ForWrite) as DBText;
                    Transaction.Commit();
                }
            }
            catch (Autodesk.AutoCAD.Runtime.Exception Exception)
            {
                GALDANEX.WebService.SendException(Assembly.GetExecutingAssembly(), Exception, this);
            }
            finally
            {
                Red.Documento.Database.DisableUndoRecording(false);
            }
            InicializarGALDANEXPropiedades();

            // Capa
            Capa = new Capa(Documento, "HTPDU_PERFIL_" + Sufijo);

            // Every entity on the profile's layer is counted as part of the profile. If the
            // selection does not return OK, the collection stays empty.
            PromptSelectionResult POSR = Documento.Editor.SelectAll(new SelectionFilter(new TypedValue[] { new TypedValue(Convert.ToInt32(DxfCode.LayerName), Capa.Nombre) }));
            ObjectIdCollection = POSR.Status == PromptStatus.OK ? new ObjectIdCollection(POSR.Value.GetObjectIds()) : new ObjectIdCollection();

            // Scaled units and grid spacing are recomputed from the stored properties, because
            // these fields are not persisted.
            UnidadEscaladaX = EscalaX(1);
            UnidadEscaladaY = EscalaY(1);
            ReticulaEscaladaX = EscalaX(ReticulaX);
            ReticulaEscaladaY = EscalaY(ReticulaY);

            List<ZenviTo.Tramo> LTramos = new List<ZenviTo.Tramo>();
            // The "Tramos" property holds the handle of the list of base reach handles that
            // CrearPerfil wrote. Each handle is looked up among the network's reaches in stored
            // order.
            HandleTramos = new GALDANEXLista<string>(Red.Documento, GALDANEXPropiedades["Tramos"]);
            foreach (string HandleTramo in HandleTramos)
            {
                ZenviTo.Tramo Tramo = Red.Tramos.Find(T => T.Handle == HandleTramo);
                if (Tramo != null) LTramos.Add(Tramo);
                else
                {
                    // One unresolved handle is enough: the flag is persisted and the search stops,
                    // so the profile is left without mapped reaches or extents.
                    Inutilizable = true;
                    break;
                }
            }
            if (!Inutilizable)
            {
                // Only a complete set of reaches is mapped. Unlike a new profile, Elevacion here
                // comes from the wells alone.
                Mapear(LTramos);

                Elevacion = Pozos.Max(P => P.Elevacion);
                Arrastre = Math.Floor(Pozos.Min(P => P.Arrastre));
                LongitudX = LTramos.Sum(T => T.Longitud);
                LongitudX = EscalaX(LongitudX);
                LongitudY = Math.Abs(Elevacion) - Math.Abs(Arrastre);
                LongitudY = EscalaY(LongitudY);
            }

            // Each style is reopened from its stored handle. Gray, red or blue colour arguments
            // are passed with each handle to the Estilo constructor.
            EstiloDeTextosCuadriculaHorizontal = new Estilo(Documento, GALDANEXPropiedades["EstiloDeTextosCuadriculaHorizontal"], true, Color.Gray, 0);
            EstiloDeTextosCuadriculaVertical = new Estilo(Documento, GALDANEXPropiedades["EstiloDeTextosCuadriculaVertical"], true, Color.Gray, 0);
            EstiloDeLineasDeCuadricula = new Estilo(Documento, GALDANEXPropiedades["EstiloDeLineasDeCuadricula"], true, Color.Gray, 0);
            EstiloDeContorno = new Estilo(Documento, GALDANEXPropiedades["EstiloDeContorno"], true, Color.Gray, 0);
            EstiloDeTitulo = new Estilo(Documento, GALDANEXPropiedades["EstiloDeTitulo"], true, Color.Gray, 0);
            EstiloDeTextosDeAnotacion = new Estilo(Documento, GALDANEXPropiedades["EstiloDeTextosDeAnotacion"], true, Color.Gray, 0);
            EstiloDeLineasDeAnotacion = new Estilo(Documento, GALDANEXPropiedades["EstiloDeLineasDeAnotacion"], true, Color.Gray, 0);
            EstiloDeRasanteTerreno = new Estilo(Documento, GALDANEXPropiedades["EstiloDeRasanteTerreno"], true, Color.Gray, 0);
            EstiloDeRasanteProyecto = new Estilo(Documento, GALDANEXPropiedades["EstiloDeRasanteProyecto"], true, Color.FromArgb(204, 0, 0), 0);
            EstiloDeNumeroDePozo = new Estilo(Documento, GALDANEXPropiedades["EstiloDeNumeroDePozo"], true, Color.FromArgb(0, 127, 255), 0);
            EstiloDePozos = new Estilo(Documento, GALDANEXPropiedades["EstiloDePozos"], true, Color.Gray, 0);
            EstiloDeTuberias = new Estilo(Documento, GALDANEXPropiedades["EstiloDeTuberias"], true, Color.FromArgb(0, 127, 255), 0);
            EstiloDeAnotacionTuberias = new Estilo(Documento, GALDANEXPropiedades["EstiloDeAnotacionTuberias"], true, Color.FromArgb(0, 127, 255), 0);

            // Text styles are recreated by name from "HTPDU_PERFIL_", the part code and Sufijo,
            // each with a 1-point Arial font argument.
            EstiloDeTextoDeTextosCuadriculaHorizontal = new EstiloDeTexto(Documento,
                "HTPDU_PERFIL_CH_" + Sufijo,
                new System.Drawing.Font("Arial", 1f, System.Drawing.FontStyle.Regular)
            );

            EstiloDeTextoDeTextosCuadriculaVertical = new EstiloDeTexto(Documento,
                "HTPDU_PERFIL_CV_" + Sufijo,
                new System.Drawing.Font("Arial", 1f, System.Drawing.FontStyle.Regular)
            );

            EstiloDeTextoDeTitulo = new EstiloDeTexto(Documento,
                "HTPDU_PERFIL_T_" + Sufijo,
                new System.Drawing.Font("Arial", 1f, System.Drawing.FontStyle.Regular)
            );

            EstiloDeTextoDeTextosDeAnotacion = new EstiloDeTexto(Documento,
                "HTPDU_PERFIL_TS_" + Sufijo,
                new System.Drawing.Font("Arial", 1f, System.Drawing.FontStyle.Regular)
            );

            EstiloDeTextoDeNumeroDePozo = new EstiloDeTexto(Documento,
                "HTPDU_PERFIL_P_" + Sufijo,
                new System.Drawing.Font("Arial", 1f, System.Drawing.FontStyle.Regular)
            );

            EstiloDeTextoDeAnotacionTuberia = new EstiloDeTexto(Documento,
                "HTPDU_PERFIL_TR_" + Sufijo,
                new System.Drawing.Font("Arial", 1f, System.Drawing.FontStyle.Regular)
            );

            // Gathers the styles for the visibility check that follows.
            List<Estilo> Estilos = new List<Estilo>()
            {
                EstiloDeTextosCuadriculaHorizontal,
                EstiloDeTextosCuadriculaVertical,
                EstiloDeLineasDeCuadricula,
                EstiloDeContorno,
                EstiloDeTitulo,
                EstiloDeTextosDeAnotacion,
                EstiloDeLineasDeAnotacion,
                EstiloDeRasanteTerreno,
                EstiloDeRasanteProyecto,
                EstiloDePozos,
                EstiloDeNumeroDePozo,
                EstiloDeTuberias,
                EstiloDeAnotacionTuberias
            };
            // If the layer is off and every style is hidden, all styles are made visible again.
            // Reloading therefore never leaves a profile with its layer off and every part hidden.
            if (!Capa.Encendida && Estilos.All(E => !E.Visible)) Estilos.ForEach(E => E.Visible = true);
        }
        #endregion

        #region MÉTODOS

        #region METODOS PÚBLICOS O INTERNOS
        /// <summary>
        /// Redraws the profile in place from the current base reaches. It erases the tracked
        /// entities, rebuilds into a new temporary block at the stored Posicion, inserts the block
        /// at the origin, explodes it and tracks the exploded copies. An Inutilizable profile
        /// returns at once.
        /// </summary>
        internal void Actualizar()
        {
            if (Inutilizable) return;
            Red.Documento.Database.DisableUndoRecording(true);
            // Erase protection is lifted only around the erase and restored in the finally block.
            Red.Documento.EraseProtection.Disable();
            try
            {
                using (Transaction Transaction = Red.Documento.Database.TransactionManager.StartTransaction())
                {
                    BlockTable BlockTable = Transaction.GetObject(Red.Documento.Database.BlockTableId, OpenMode.ForWrite) as BlockTable;
                    BlockTableRecord = new BlockTableRecord();
                    BlockTableRecord.Name = DateTime.Now.ToString("yyyyMMddHHmmss");
                    BlockTable.Add(BlockTableRecord);
                    Transaction.AddNewlyCreatedDBObject(BlockTableRecord, true);

                    // Each tracked entity is erased; its id stays in the collection until the
                    // explosion step clears it.
                    foreach (ObjectId Object in ObjectIdCollection)
                    {
                        DBObject DBObject = Transaction.GetObject(Object, OpenMode.ForWrite);
                        DBObject.Erase(true);
                    }
                    Transaction.Commit();
                }
            }
            catch (Autodesk.AutoCAD.Runtime.Exception Exception)
            {
                GALDANEX.WebService.SendException(Assembly.GetExecutingAssembly(), Exception, this);
            }
            finally
            {
                Red.Documento.Database.DisableUndoRecording(false);
                Red.Documento.EraseProtection.Enable();
            }

            // Rebuilds from the base reaches in their current order. Mapear appends, so both lists
            // are cleared first, and orientation is worked out again from scratch because the old
            // wrappers may have been flipped.
            Pozos.Clear();
            List<ZenviTo.Tramo> TramosBase = new List<ZenviTo.Tramo>();
            foreach (Tramo Tramo in Tramos)
            {
                TramosBase.Add(Tramo.TramoBase);
            }
            Tramos.Clear();
            Mapear(TramosBase);

            // Extents are recomputed as in the first constructor, except that Elevacion comes from
            // the wells alone.
            Elevacion = Pozos.Max(P => P.Elevacion);
            Arrastre = Math.Floor(Pozos.Min(P => P.Arrastre));
            LongitudX = TramosBase.Sum(T => T.Longitud);
            LongitudEscaladaX = EscalaX(LongitudX);
            LongitudY = Math.Abs(Elevacion) - Math.Abs(Arrastre);
            LongitudEscaladaY = EscalaY(LongitudY);

            // Generación de Perfil
            CrearAnotaciones(CrearCuadricula());

            // The entities were drawn at Posicion, so inserting the block at the origin leaves
            // them where they belong.
            using (Transaction Transaction = Documento.Database.TransactionManager.StartTransaction())
            {
                BlockReference BlockReference = new BlockReference(Point3d.Origin, BlockTableRecord.ObjectId);
                BlockTable BlockTable = Transaction.GetObject(Documento.Database.BlockTableId, OpenMode.ForWrite) as BlockTable;
                BlockTableRecord ModelSpace = Transaction.GetObject(BlockTable[BlockTableRecord.ModelSpace], OpenMode.ForWrite) as BlockTableRecord;
                ModelSpace.AppendEntity(BlockReference);
                Transaction.AddNewlyCreatedDBObject(BlockReference, true);

                DBObjectCollection DBObjectCollection = new DBObjectCollection();
                BlockReference.Explode(DBObjectCollection);
                // The ids gathered during the build point into the temporary block; they are
                // replaced by the ids of the exploded copies appended to model space.
                ObjectIdCollection.Clear();
                foreach (DBObject C in DBObjectCollection)
                {
                    ModelSpace.AppendEntity(C as Entity);
                    Transaction.AddNewlyCreatedDBObject(C, true);
                    ObjectIdCollection.Add(C.ObjectId);
                }
                // The reference is erased, then its block definition, found by the reference's
                // name, so only loose entities remain.
                BlockReference.Erase(true);
                Transaction.GetObject(BlockTable[BlockReference.Name], OpenMode.ForWrite).Erase(true);
                Transaction.Commit();
            }

            // Clears the implied selection so no entities stay selected after the redraw.
            Documento.Editor.SetImpliedSelection(new ObjectId[] { });
        }

        /// <summary>
        /// Performs the same erase and rebuild as Actualizar, but first recomputes the scaled units
        /// and grid spacing so new scale or grid values take effect. It returns the filled block
        /// definition without inserting it; Configurar inserts it, may move it, and explodes it.
        /// Unlike Actualizar it does not check Inutilizable.
        /// </summary>
        internal BlockTableRecord Modificar()
        {
            Red.Documento.Database.DisableUndoRecording(true);
            Red.Documento.EraseProtection.Disable();
            try
            {
                using (Transaction Transaction = Red.Documento.Database.TransactionManager.StartTransaction())
                {
                    BlockTable BlockTable = Transaction.GetObject(Red.Documento.Database.BlockTableId, OpenMode.ForWrite) as BlockTable;
                    BlockTableRecord = new BlockTableRecord();
                    BlockTableRecord.Name = DateTime.Now.ToString("yyyyMMddHHmmss");
                    BlockTable.Add(BlockTableRecord);
                    Transaction.AddNewlyCreatedDBObject(BlockTableRecord, true);

                    foreach (ObjectId Object in ObjectIdCollection)
                    {
                        DBObject DBObject = Transaction.GetObject(Object, OpenMode.ForWrite);
                        DBObject.Erase(true);
                    }
                    Transaction.Commit();
                }
            }
            catch (Autodesk.AutoCAD.Runtime.Exception Exception)
            {
                GALDANEX.WebService.SendException(Assembly.GetExecutingAssembly(), Exception, this);
            }
            finally
            {
                Red.Documento.Database.DisableUndoRecording(false);
                Red.Documento.EraseProtection.Enable();
            }

            // Emptied before drawing, so afterwards the collection holds only the new block's ids
            // until the caller replaces them.
            ObjectIdCollection.Clear();

            UnidadEscaladaX = EscalaX(1);
            UnidadEscaladaY = EscalaY(1);
            ReticulaEscaladaX = EscalaX(ReticulaX);
            ReticulaEscaladaY = EscalaY(ReticulaY);

            Pozos.Clear();
            List<ZenviTo.Tramo> TramosBase = new List<ZenviTo.Tramo>();
            foreach (Tramo Tramo in Tramos)
            {
                TramosBase.Add(Tramo.TramoBase);
            }
            Tramos.Clear();
            Mapear(TramosBase);

            Elevacion = Pozos.Max(P => P.Elevacion);
            Arrastre = Math.Floor(Pozos.Min(P => P.Arrastre));
            LongitudX = TramosBase.Sum(T => T.Longitud);
            LongitudEscaladaX = EscalaX(LongitudX);
            LongitudY = Math.Abs(Elevacion) - Math.Abs(Arrastre);
            LongitudEscaladaY = EscalaY(LongitudY);

            // Generación de Perfil
            CrearAnotaciones(CrearCuadricula());

            return BlockTableRecord;
        }
        #endregion

        #region METODOS PRIVADOS
        /// <summary>
        /// Converts a real horizontal distance to drawing units as PlanoX * Valor / RealX. With
        /// PlanoX 1 and RealX 1000, 250 becomes 0.25. A RealX of 0 gives infinity or NaN under
        /// double arithmetic.
        /// </summary>
        private double EscalaX(double Valor)
        {
            return PlanoX * Valor / RealX;
        }

        /// <summary>
        /// Same conversion for vertical distances with PlanoY and RealY. With the defaults 1 and 2,
        /// 13.4 becomes 6.7.
        /// </summary>
        private double EscalaY(double Valor)
        {
            return PlanoY * Valor / RealY;
        }

        /// <summary>
        /// Draws the grid, its labels and the outer frame into the block, then calls CrearPerfil.
        /// It returns the gap to leave between the frame and the annotation table. It sets
        /// HolguraMinimaX, the grid line lists and the LineMarco fields that later steps read.
        /// </summary>
        private double CrearCuadricula()
        {
            MText MTextCuadriculaHorizontal;
            MText MTextCuadriculaVertical;

            // The transaction is disposed in the finally block. Disposing it without a Commit
            // aborts it, so an exception discards the partial grid.
            Transaction Transaction = Red.Documento.Database.TransactionManager.StartTransaction();
            try
            {
                // The definition is reopened for write inside this transaction before anything is
                // appended to it.
                BlockTableRecord = Transaction.GetObject(BlockTableRecord.ObjectId, OpenMode.ForWrite) as BlockTableRecord;

                LinesVerticales = new List<Line>();
                LinesHorizontales = new List<Line>();
                MTexts = new List<MText>();
                LinesAnotacionInternas = new List<Line>();

                // Used for measurement only: a two-character sample in the well number text style,
                // given a quarter-turn rotation, is never added to the database.
                MText MTextMedidaHorizontal = new MText();
                MTextMedidaHorizontal.TextStyleId = EstiloDeTextoDeNumeroDePozo.ObjectId;
                MTextMedidaHorizontal.TextHeight = EstiloDeTextoDeNumeroDePozo.Tamaño;
                MTextMedidaHorizontal.Contents = "HH";
                MTextMedidaHorizontal.Rotation = 1.5708;
                HolguraMinimaX = MTextMedidaHorizontal.ActualWidth * 3;

                // The first vertical line starts a quarter of the horizontal label size below
                // Posicion. Its end point is provisional and is reset once the horizontal lines
                // are known.
                Line LineVertical = new Line
                (
                    new Point3d(Posicion.X + HolguraMinimaX, Posicion.Y - (EstiloDeTextoDeTextosCuadriculaHorizontal.Tamaño * 0.25), 0),
                    new Point3d(Posicion.X + HolguraMinimaX, Posicion.Y + LongitudY + (ReticulaEscaladaY * 2), 0)
                );
                LineVertical.Layer = Capa.Nombre;
                EstiloDeLineasDeCuadricula.Aplicar(LineVertical);
                LinesVerticales.Add(LineVertical);

                double Cota = 0;
                MTextCuadriculaHorizontal = new MText();
                MTextCuadriculaHorizontal.Layer = Capa.Nombre;
                EstiloDeTextosCuadriculaHorizontal.Aplicar(MTextCuadriculaHorizontal);
                EstiloDeTextoDeTextosCuadriculaHorizontal.Aplicar(MTextCuadriculaHorizontal);
                // The first column is labelled 0; each later label adds ReticulaX, formatted with
                // DecimalesReticula places.
                MTextCuadriculaHorizontal.Contents = Cota.ToString("N" + DecimalesReticula.ToString());
                MTextCuadriculaHorizontal.Attachment = AttachmentPoint.TopCenter;
                // Attached at top centre, so the label hangs below the bottom end of its line.
                MTextCuadriculaHorizontal.Location = new Point3d(LineVertical.StartPoint.X, LineVertical.StartPoint.Y, 0);
                MTexts.Add(MTextCuadriculaHorizontal);

                // The column count rounds LongitudX / ReticulaX to the nearest integer, with ties
                // going to the even one. A length of 47 with a spacing of 5 gives 9.4, so 9 more
                // lines labelled 5 to 45; a length of 47.5 gives 9.5, so 10. A ReticulaX of 0
                // makes the quotient infinite, and Convert.ToInt32 then throws OverflowException.
                int C = Convert.ToInt32(LongitudX / ReticulaX);
                for (int I = 0; I < C; I++)
                {
                    // Each new line is the previous line shifted right by one scaled grid step.
                    LineVertical = new Line
                    (
                        new Point3d(LineVertical.StartPoint.X + ReticulaEscaladaX, LineVertical.StartPoint.Y, 0),
                        new Point3d(LineVertical.EndPoint.X + ReticulaEscaladaX, LineVertical.EndPoint.Y, 0)
                    );
                    LineVertical.Layer = Capa.Nombre;
                    EstiloDeLineasDeCuadricula.Aplicar(LineVertical);
                    LinesVerticales.Add(LineVertical);

                    Cota += ReticulaX;
                    MTextCuadriculaHorizontal = new MText();
                    MTextCuadriculaHorizontal.Layer = Capa.Nombre;
                    EstiloDeTextosCuadriculaHorizontal.Aplicar(MTextCuadriculaHorizontal);
                    EstiloDeTextoDeTextosCuadriculaHorizontal.Aplicar(MTextCuadriculaHorizontal);
                    MTextCuadriculaHorizontal.Contents = Cota.ToString("N" + DecimalesReticula.ToString());
                    MTextCuadriculaHorizontal.Attachment = AttachmentPoint.TopCenter;
                    MTextCuadriculaHorizontal.Location = new Point3d(LineVertical.StartPoint.X, LineVertical.StartPoint.Y, 0);
                    MTexts.Add(MTextCuadriculaHorizontal);
                }

                // The first horizontal line sits one scaled grid step above Posicion. It starts a
                // quarter of the vertical label size left of Posicion and reaches one step past
                // the last vertical line.
                Line LineHorizontal = new Line
                (
                    new Point3d(Posicion.X - (EstiloDeTextoDeTextosCuadriculaVertical.Tamaño * 0.25), Posicion.Y + ReticulaEscaladaY, 0),
                    new Point3d(LineVertical.StartPoint.X + ReticulaEscaladaX, Posicion.Y + ReticulaEscaladaY, 0)
                );
                LineHorizontal.Layer = Capa.Nombre;
                EstiloDeLineasDeCuadricula.Aplicar(LineHorizontal);
                LinesHorizontales.Add(LineHorizontal);

                // Vertical labels count up from Arrastre rounded down. This local Elevacion
                // shadows the field, which the loop test reads as this.Elevacion.
                double Elevacion = Math.Floor(Arrastre);
                MTextCuadriculaVertical = new MText();
                MTextCuadriculaVertical.Layer = Capa.Nombre;
                EstiloDeTextosCuadriculaVertical.Aplicar(MTextCuadriculaVertical);
                EstiloDeTextoDeTextosCuadriculaVertical.Aplicar(MTextCuadriculaVertical);
                MTextCuadriculaVertical.Contents = Elevacion.ToString("N" + DecimalesReticula.ToString());
                MTextCuadriculaVertical.Attachment = AttachmentPoint.BottomRight;
                // The bottom label is attached at bottom right and lowered by half its height;
                // later labels are centred on their line, attached at middle right.
                MTextCuadriculaVertical.Location = new Point3d(LineHorizontal.StartPoint.X, LineHorizontal.StartPoint.Y - MTextCuadriculaVertical.ActualHeight / 2, 0);
                MTexts.Add(MTextCuadriculaVertical);
                // The loop runs at least once and stops after the first label that is not below
                // Elevacion + ReticulaY. With an Arrastre of 95, an Elevacion of 108.4 and a
                // spacing of 5, the labels 100, 105 and 110 pass the test and 115 ends the loop,
                // so the lines run from 95 to 115.
                do
                {
                    LineHorizontal = new Line
                    (
                        new Point3d(LineHorizontal.StartPoint.X, LineHorizontal.StartPoint.Y + ReticulaEscaladaY, 0),
                        new Point3d(LineHorizontal.EndPoint.X, LineHorizontal.EndPoint.Y + ReticulaEscaladaY, 0)
                    );
                    LineHorizontal.Layer = Capa.Nombre;
                    EstiloDeLineasDeCuadricula.Aplicar(LineHorizontal);
                    LinesHorizontales.Add(LineHorizontal);

                    Elevacion += ReticulaY;
                    MTextCuadriculaVertical = new MText();
                    MTextCuadriculaVertical.Layer = Capa.Nombre;
                    EstiloDeTextosCuadriculaVertical.Aplicar(MTextCuadriculaVertical);
                    EstiloDeTextoDeTextosCuadriculaVertical.Aplicar(MTextCuadriculaVertical);
                    // Labels at non-integer elevations get a quarter of the style size. With a
                    // ReticulaY of 0.5, the 95.5 label is small and the 96 label is full size.
                    MTextCuadriculaVertical.TextHeight = Elevacion % 1 != 0 ? MTextCuadriculaVertical.TextHeight = EstiloDeTextoDeTextosCuadriculaVertical.Tamaño * 0.25 : MTextCuadriculaVertical.TextHeight = EstiloDeTextoDeTextosCuadriculaVertical.Tamaño;
                    MTextCuadriculaVertical.Contents = Elevacion.ToString("N" + DecimalesReticula.ToString());
                    MTextCuadriculaVertical.Attachment = AttachmentPoint.MiddleRight;
                    MTextCuadriculaVertical.Location = new Point3d(LineHorizontal.StartPoint.X, LineHorizontal.StartPoint.Y, 0);
                    MTexts.Add(MTextCuadriculaVertical);
                } while (Elevacion < this.Elevacion + ReticulaY);

                // Ajusto las líneas verticales
                foreach (Line Vertical in LinesVerticales)
                {
                    // Each vertical line is stretched to one grid step above the last horizontal
                    // line before it is appended.
                    Vertical.EndPoint = new Point3d(Vertical.EndPoint.X, LineHorizontal.EndPoint.Y + ReticulaEscaladaY, 0);
                    BlockTableRecord.AppendEntity(Vertical);
                    Transaction.AddNewlyCreatedDBObject(Vertical, true);
                    ObjectIdCollection.Add(Vertical.ObjectId);
                    // Each appended entity is passed to GuardarGALDANEXPropiedades with the type
                    // "ZenviToPerfilElemento" and this profile's Handle, as every drawing step in
                    // this class does.
                    GuardarGALDANEXPropiedades(Vertical, Aplicacion, "ZenviToPerfilElemento", Handle);
                }

                // Ajusto las líneas horizontales
                foreach (Line Horizontal in LinesHorizontales)
                {
                    // Each horizontal line is stretched to one grid step right of the last
                    // vertical line.
                    Horizontal.EndPoint = new Point3d(LineVertical.EndPoint.X + ReticulaEscaladaX, Horizontal.EndPoint.Y, 0);
                    BlockTableRecord.AppendEntity(Horizontal);
                    Transaction.AddNewlyCreatedDBObject(Horizontal, true);
                    ObjectIdCollection.Add(Horizontal.ObjectId);
                    GuardarGALDANEXPropiedades(Horizontal, Aplicacion, "ZenviToPerfilElemento", Handle);
                }

                // Textos
                foreach (MText MT in MTexts)
                {
                    BlockTableRecord.AppendEntity(MT);
                    Transaction.AddNewlyCreatedDBObject(MT, true);
                    ObjectIdCollection.Add(MT.ObjectId);
                    GuardarGALDANEXPropiedades(MT, Aplicacion, "ZenviToPerfilElemento", Handle);
                }

                // The bottom frame edge runs along Posicion.Y, from Posicion to the right end of
                // the grid.
                LineMarcoInferior = new Line(Posicion, new Point3d(LineHorizontal.EndPoint.X, Posicion.Y, 0));
                LineMarcoInferior.Layer = Capa.Nombre;
                EstiloDeContorno.Aplicar(LineMarcoInferior);
                BlockTableRecord.AppendEntity(LineMarcoInferior);
                Transaction.AddNewlyCreatedDBObject(LineMarcoInferior, true);
                ObjectIdCollection.Add(LineMarcoInferior.ObjectId);
                GuardarGALDANEXPropiedades(LineMarcoInferior, Aplicacion, "ZenviToPerfilElemento", Handle);

                // The top frame edge sits at the stretched top of the vertical lines; the left and
                // right edges join the ends of the bottom and top edges.
                LineMarcoSuperior = new Line(new Point3d(Posicion.X, LineVertical.EndPoint.Y, 0), new Point3d(LineHorizontal.EndPoint.X, LineVertical.EndPoint.Y, 0));
                LineMarcoSuperior.Layer = Capa.Nombre;
                EstiloDeContorno.Aplicar(LineMarcoSuperior);
                BlockTableRecord.AppendEntity(LineMarcoSuperior);
                Transaction.AddNewlyCreatedDBObject(LineMarcoSuperior, true);
                ObjectIdCollection.Add(LineMarcoSuperior.ObjectId);
                GuardarGALDANEXPropiedades(LineMarcoSuperior, Aplicacion, "ZenviToPerfilElemento", Handle);

                LineMarcoIzquierda = new Line(LineMarcoInferior.StartPoint, LineMarcoSuperior.StartPoint);
                LineMarcoIzquierda.Layer = Capa.Nombre;
                EstiloDeContorno.Aplicar(LineMarcoIzquierda);
                BlockTableRecord.AppendEntity(LineMarcoIzquierda);
                Transaction.AddNewlyCreatedDBObject(LineMarcoIzquierda, true);
                ObjectIdCollection.Add(LineMarcoIzquierda.ObjectId);
                GuardarGALDANEXPropiedades(LineMarcoIzquierda, Aplicacion, "ZenviToPerfilElemento", Handle);

                LineMarcoDerecha = new Line(LineMarcoInferior.EndPoint, LineMarcoSuperior.EndPoint);
                LineMarcoDerecha.Layer = Capa.Nombre;
                EstiloDeContorno.Aplicar(LineMarcoDerecha);
                BlockTableRecord.AppendEntity(LineMarcoDerecha);
                Transaction.AddNewlyCreatedDBObject(LineMarcoDerecha, true);
                ObjectIdCollection.Add(LineMarcoDerecha.ObjectId);
                GuardarGALDANEXPropiedades(LineMarcoDerecha, Aplicacion, "ZenviToPerfilElemento", Handle);

                Transaction.Commit();
            }
            finally
            {
                Transaction?.Dispose();
            }
            // The profile is drawn only after the grid transaction commits, because CrearPozo
            // reads LineMarcoSuperior.
            CrearPerfil();

            // The gap below the frame for the annotation table is 1.5 times the height of the last
            // horizontal grid label, so a height of 2 gives 3.
            return MTextCuadriculaHorizontal.ActualHeight + (MTextCuadriculaHorizontal.ActualHeight * 0.5);
        }

        /// <summary>
        /// Draws the wells, pipe lines, ground lines and any terrain polylines along the grid, left
        /// to right in reach order, then stores the list of base reach handles. It needs
        /// HolguraMinimaX, Arrastre and the frame from CrearCuadricula.
        /// </summary>
        private void CrearPerfil()
        {
            using (Transaction Transaction = Red.Documento.Database.TransactionManager.StartTransaction())
            {
                BlockTableRecord = Transaction.GetObject(BlockTableRecord.ObjectId, OpenMode.ForWrite) as BlockTableRecord;

                // The profile starts at the left margin in X and at the first horizontal grid line
                // in Y; that line stands for Arrastre.
                double X = Posicion.X + HolguraMinimaX;
                double Y = Posicion.Y + ReticulaEscaladaY;
                double RadioMaximo = double.MinValue;

                // Measures a label for each well id to find the widest one. These MText objects
                // are only measured; CrearPozo replaces them.
                foreach (Pozo Pozo in Pozos)
                {
                    Pozo.MTextEtiquetaSuperior = new MText();
                    Pozo.MTextEtiquetaSuperior.Layer = Capa.Nombre;
                    EstiloDePozos.Aplicar(Pozo.MTextEtiquetaSuperior);
                    EstiloDeTextoDeNumeroDePozo.Aplicar(Pozo.MTextEtiquetaSuperior);
                    Pozo.MTextEtiquetaSuperior.Contents = Pozo.Id;

                    if (Pozo.MTextEtiquetaSuperior.ActualWidth > RadioMaximo) RadioMaximo = Pozo.MTextEtiquetaSuperior.ActualWidth;
                }
                // All wells share one circle radius: half the widest label plus 0.5, so a widest
                // label of 3 gives 2.0.
                RadioMaximo = (RadioMaximo / 2) + 0.5;

                foreach (Tramo Tramo in Tramos)
                {
                    // Both wells of a reach are placed at the current X, and their heights are the
                    // scaled rise above Arrastre. An elevation of 108.4 with an Arrastre of 95 on
                    // a 1:2 scale gives 6.7 above Y. The far end of the reach is at X plus L.
                    Point3d PozoInicial = new Point3d(X, Y + EscalaY(Math.Abs(Tramo.PozoInicial.Elevacion - Arrastre)), 0);
                    Point3d PozoFinal = new Point3d(X, Y + EscalaY(Math.Abs(Tramo.PozoFinal.Elevacion - Arrastre)), 0);

                    // Each reach draws only its start well, so a well shared by two reaches is
                    // drawn once; the loop's final step draws the last end well.
                    CrearPozo(PozoInicial, Tramo.PozoInicial, RadioMaximo);

                    // Scaled depths of the pipe below the ground at each end. A well at 108.4 with
                    // a clave elevation of 106.4 and a RealY of 2 gives an R1 of 1.
                    double R1 = EscalaY(Tramo.PozoInicial.Elevacion - Tramo.CotaClaveInicial);
                    double R2 = EscalaY(Tramo.PozoInicial.Elevacion - Tramo.CotaArrastreInicial);
                    double R3 = EscalaY(Tramo.PozoFinal.Elevacion - Tramo.CotaClaveFinal);
                    double R4 = EscalaY(Tramo.PozoFinal.Elevacion - Tramo.CotaArrastreFinal);
                    double L = EscalaX(Tramo.Longitud);

                    // Two lines, one for the clave elevations and one for the Arrastre elevations,
                    // run from the depths at the start well to the depths at the end well over the
                    // scaled length L.
                    Tramo.LineCotaClave = new Line(new Point3d(PozoInicial.X, PozoInicial.Y - R1, 0), new Point3d(PozoFinal.X + L, PozoFinal.Y - R3, 0));
                    Tramo.LineCotaClave.Layer = Capa.Nombre;
                    EstiloDeTuberias.Aplicar(Tramo.LineCotaClave);
                    BlockTableRecord.AppendEntity(Tramo.LineCotaClave);
                    Transaction.AddNewlyCreatedDBObject(Tramo.LineCotaClave, true);
                    GuardarGALDANEXPropiedades(Tramo.LineCotaClave, Aplicacion, "ZenviToPerfilElemento", Handle);
                    ObjectIdCollection.Add(Tramo.LineCotaClave.ObjectId);

                    Tramo.LineCotaArrastre = new Line(new Point3d(PozoInicial.X, PozoInicial.Y - R2, 0), new Point3d(PozoFinal.X + L, PozoFinal.Y - R4, 0));
                    Tramo.LineCotaArrastre.Layer = Capa.Nombre;
                    EstiloDeTuberias.Aplicar(Tramo.LineCotaArrastre);
                    BlockTableRecord.AppendEntity(Tramo.LineCotaArrastre);
                    Transaction.AddNewlyCreatedDBObject(Tramo.LineCotaArrastre, true);
                    GuardarGALDANEXPropiedades(Tramo.LineCotaArrastre, Aplicacion, "ZenviToPerfilElemento", Handle);
                    ObjectIdCollection.Add(Tramo.LineCotaArrastre.ObjectId);

                    // A straight line between the two ground levels, drawn in the project grade
                    // style.
                    Line LineElevacion = new Line(PozoInicial, new Point3d(PozoFinal.X + L, PozoFinal.Y, 0));
                    LineElevacion.Layer = Capa.Nombre;
                    EstiloDeRasanteProyecto.Aplicar(LineElevacion);
                    BlockTableRecord.AppendEntity(LineElevacion);
                    Transaction.AddNewlyCreatedDBObject(LineElevacion, true);
                    GuardarGALDANEXPropiedades(LineElevacion, Aplicacion, "ZenviToPerfilElemento", Handle);
                    Tramo.LinesElevaciones.Add(LineElevacion);
                    ObjectIdCollection.Add(LineElevacion.ObjectId);

                    // The terrain line runs from the start well's ground level, through each face
                    // sample at its stored distance, to the end well's ground level. Samples are
                    // sorted by distance from this reach's start in the profile, so the line does
                    // not double back.
                    if (Tramo.Elevaciones.Count > 0)
                    {
                        Point3dCollection P3DC = new Point3dCollection();
                        P3DC.Add(PozoInicial);
                        // True when Mapear flipped this reach. It is found by comparing the
                        // profile's start well with the base reach's start well; in that case the
                        // samples are taken from the far end.
                        bool Invertido = Tramo.PozoInicial.PozoBase != Tramo.TramoBase.PozoInicial;
                        foreach (Tuple<double, double> Elevacion in Invertido ? Tramo.Elevaciones.OrderByDescending(E => E.Item1) : Tramo.Elevaciones.OrderBy(E => E.Item1))
                        {
                            // Sample distances are measured from the base reach's start well, so a
                            // flipped reach mirrors them: with a Longitud of 40, a sample at 10 is
                            // drawn at 30.
                            double H = EscalaX(Invertido ? Tramo.Longitud - Elevacion.Item1 : Elevacion.Item1);
                            // PozoFinal is reused to hold each sample point. Its height is the
                            // scaled rise of the sampled ground above Arrastre.
                            PozoFinal = new Point3d(X + H, Y + EscalaY(Math.Abs(Elevacion.Item2 - Arrastre)), 0);
                            P3DC.Add(PozoFinal);
                        }
                        PozoFinal = new Point3d(X + L, Y + EscalaY(Math.Abs(Tramo.PozoFinal.Elevacion - Arrastre)), 0);
                        P3DC.Add(PozoFinal);

                        // Vertices are added in the order collected, with zero bulge and zero
                        // width.
                        Polyline Polyline = new Polyline(P3DC.Count);
                        for (int w = 0; w < P3DC.Count; w++)
                        {
                            Polyline.AddVertexAt(w, new Point2d(P3DC[w].X, P3DC[w].Y), 0, 0, 0);
                        }
                        Polyline.Layer = Capa.Nombre;
                        EstiloDeRasanteTerreno.Aplicar(Polyline);
                        BlockTableRecord.AppendEntity(Polyline);
                        Transaction.AddNewlyCreatedDBObject(Polyline, true);
                        GuardarGALDANEXPropiedades(Polyline, Aplicacion, "ZenviToPerfilElemento", Handle);
                        ObjectIdCollection.Add(Polyline.ObjectId);
                    }

                    // The next reach starts where this one ended.
                    X += EscalaX(Tramo.Longitud);
                }

                // The last reach's end well closes the profile at the final X; this requires
                // Tramos to hold at least one reach.
                Point3d ElevacionFinal = new Point3d(X, Y + EscalaY(Math.Abs(Tramos.Last().PozoFinal.Elevacion - Arrastre)), 0);
                CrearPozo(ElevacionFinal, Tramos.Last().PozoFinal, RadioMaximo);

                Transaction.Commit();
            }

            // A new handle list replaces the stored one. Its handle goes into "Tramos", and each
            // base reach's handle is added in profile order for the reload constructor to read
            // back.
            HandleTramos = new GALDANEXLista<string>(Red.Documento, string.Empty);
            GALDANEXPropiedades["Tramos"] = Convert.ToString((HandleTramos).Handle);
            foreach (Tramo Tramo in Tramos)
            {
                HandleTramos.Add(Convert.ToString(Tramo.TramoBase.Handle));
            }
        }

        /// <summary>
        /// Draws one well at the ground point PosicionElevacion. It adds a leader rising to one
        /// unit above the top frame edge and a circle holding the well id. Below the ground point
        /// it draws a cover and a body whose depth is the well's Profundidad on the vertical scale.
        /// It sets the well's entity fields that CrearAnotaciones reads.
        /// </summary>
        private void CrearPozo(Point3d PosicionElevacion, Perfil.Pozo Pozo, double Radio)
        {
            Transaction Transaction = Red.Documento.Database.TransactionManager.StartTransaction();
            try
            {
                BlockTableRecord = Transaction.GetObject(BlockTableRecord.ObjectId, OpenMode.ForWrite) as BlockTableRecord;

                // The leader runs from the ground point straight up to one unit above the top
                // frame edge.
                Pozo.LineEtiquetaSuperior = new Line(PosicionElevacion, new Point3d(PosicionElevacion.X, LineMarcoSuperior.StartPoint.Y + 1, 0));
                Pozo.LineEtiquetaSuperior.Layer = Capa.Nombre;
                EstiloDeNumeroDePozo.Aplicar(Pozo.LineEtiquetaSuperior);
                BlockTableRecord.AppendEntity(Pozo.LineEtiquetaSuperior);
                Transaction.AddNewlyCreatedDBObject(Pozo.LineEtiquetaSuperior, true);
                GuardarGALDANEXPropiedades(Pozo.LineEtiquetaSuperior, Aplicacion, "ZenviToPerfilElemento", Handle);
                ObjectIdCollection.Add(Pozo.LineEtiquetaSuperior.ObjectId);

                Pozo.CircleEtiquetaSuperior = new Circle();
                Pozo.CircleEtiquetaSuperior.Layer = Capa.Nombre;
                EstiloDeNumeroDePozo.Aplicar(Pozo.CircleEtiquetaSuperior);
                Pozo.CircleEtiquetaSuperior.Radius = Radio;
                // The circle rests on the end of the leader, with its centre one radius higher.
                Pozo.CircleEtiquetaSuperior.Center = new Point3d(Pozo.LineEtiquetaSuperior.EndPoint.X, Pozo.LineEtiquetaSuperior.EndPoint.Y + Radio, 0);
                BlockTableRecord.AppendEntity(Pozo.CircleEtiquetaSuperior);
                Transaction.AddNewlyCreatedDBObject(Pozo.CircleEtiquetaSuperior, true);
                GuardarGALDANEXPropiedades(Pozo.CircleEtiquetaSuperior, Aplicacion, "ZenviToPerfilElemento", Handle);
                ObjectIdCollection.Add(Pozo.CircleEtiquetaSuperior.ObjectId);

                Pozo.MTextEtiquetaSuperior = new MText();
                Pozo.MTextEtiquetaSuperior.Layer = Capa.Nombre;
                EstiloDeNumeroDePozo.Aplicar(Pozo.MTextEtiquetaSuperior);
                EstiloDeTextoDeNumeroDePozo.Aplicar(Pozo.MTextEtiquetaSuperior);
                Pozo.MTextEtiquetaSuperior.Contents = Pozo.Id;
                Pozo.MTextEtiquetaSuperior.Attachment = AttachmentPoint.MiddleCenter;
                Pozo.MTextEtiquetaSuperior.Location = Pozo.CircleEtiquetaSuperior.Center;
                BlockTableRecord.AppendEntity(Pozo.MTextEtiquetaSuperior);
                Transaction.AddNewlyCreatedDBObject(Pozo.MTextEtiquetaSuperior, true);
                GuardarGALDANEXPropiedades(Pozo.MTextEtiquetaSuperior, Aplicacion, "ZenviToPerfilElemento", Handle);
                ObjectIdCollection.Add(Pozo.MTextEtiquetaSuperior.ObjectId);

                // The body splits the depth into 15 % and 85 %. For a Profundidad of 3 on a 1:2
                // scale, that gives 0.225 for the sloped sides and 1.275 for the walls, which
                // together make EscalaY(3) = 1.5.
                double RadioPared = EscalaY(Pozo.Profundidad * 0.15);
                double RadioVertical = EscalaY(Pozo.Profundidad * 0.85);

                // The cover is half a scaled unit wide and centred on the ground point. Each
                // sloped side steps a further quarter unit outward as it drops by RadioPared.
                Pozo.LineTapa = new Line(new Point3d(PosicionElevacion.X - UnidadEscaladaX / 4, PosicionElevacion.Y, 0), new Point3d(PosicionElevacion.X + UnidadEscaladaX / 4, PosicionElevacion.Y, 0));
                Pozo.LineTapa.Layer = Capa.Nombre;
                EstiloDePozos.Aplicar(Pozo.LineTapa);
                BlockTableRecord.AppendEntity(Pozo.LineTapa);
                Transaction.AddNewlyCreatedDBObject(Pozo.LineTapa, true);
                GuardarGALDANEXPropiedades(Pozo.LineTapa, Aplicacion, "ZenviToPerfilElemento", Handle);
                ObjectIdCollection.Add(Pozo.LineTapa.ObjectId);

                Pozo.LineTapaIzquierda = new Line(Pozo.LineTapa.StartPoint, new Point3d(Pozo.LineTapa.StartPoint.X - UnidadEscaladaX / 4, Pozo.LineTapa.StartPoint.Y - RadioPared, 0));
                Pozo.LineTapaIzquierda.Layer = Capa.Nombre;
                EstiloDePozos.Aplicar(Pozo.LineTapaIzquierda);
                BlockTableRecord.AppendEntity(Pozo.LineTapaIzquierda);
                Transaction.AddNewlyCreatedDBObject(Pozo.LineTapaIzquierda, true);
                GuardarGALDANEXPropiedades(Pozo.LineTapaIzquierda, Aplicacion, "ZenviToPerfilElemento", Handle);
                ObjectIdCollection.Add(Pozo.LineTapaIzquierda.ObjectId);

                Pozo.LineTapaDerecha = new Line(Pozo.LineTapa.EndPoint, new Point3d(Pozo.LineTapa.EndPoint.X + UnidadEscaladaX / 4, Pozo.LineTapa.EndPoint.Y - RadioPared, 0));
                Pozo.LineTapaDerecha.Layer = Capa.Nombre;
                EstiloDePozos.Aplicar(Pozo.LineTapaDerecha);
                BlockTableRecord.AppendEntity(Pozo.LineTapaDerecha);
                Transaction.AddNewlyCreatedDBObject(Pozo.LineTapaDerecha, true);
                GuardarGALDANEXPropiedades(Pozo.LineTapaDerecha, Aplicacion, "ZenviToPerfilElemento", Handle);
                ObjectIdCollection.Add(Pozo.LineTapaDerecha.ObjectId);

                // The walls drop straight down by RadioVertical from the ends of the sloped sides,
                // and the bottom line joins the ends of the two walls.
                Pozo.LineParedIzquierda = new Line(Pozo.LineTapaIzquierda.EndPoint, new Point3d(Pozo.LineTapaIzquierda.EndPoint.X, Pozo.LineTapaIzquierda.EndPoint.Y - RadioVertical, 0));
                Pozo.LineParedIzquierda.Layer = Capa.Nombre;
                EstiloDePozos.Aplicar(Pozo.LineParedIzquierda);
                BlockTableRecord.AppendEntity(Pozo.LineParedIzquierda);
                Transaction.AddNewlyCreatedDBObject(Pozo.LineParedIzquierda, true);
                GuardarGALDANEXPropiedades(Pozo.LineParedIzquierda, Aplicacion, "ZenviToPerfilElemento", Handle);
                ObjectIdCollection.Add(Pozo.LineParedIzquierda.ObjectId);

                Pozo.LineParedDerecha = new Line(Pozo.LineTapaDerecha.EndPoint, new Point3d(Pozo.LineTapaDerecha.EndPoint.X, Pozo.LineTapaDerecha.EndPoint.Y - RadioVertical, 0));
                Pozo.LineParedDerecha.Layer = Capa.Nombre;
                EstiloDePozos.Aplicar(Pozo.LineParedDerecha);
                BlockTableRecord.AppendEntity(Pozo.LineParedDerecha);
                Transaction.AddNewlyCreatedDBObject(Pozo.LineParedDerecha, true);
                GuardarGALDANEXPropiedades(Pozo.LineParedDerecha, Aplicacion, "ZenviToPerfilElemento", Handle);
                ObjectIdCollection.Add(Pozo.LineParedDerecha.ObjectId);

                Pozo.LineFondo = new Line(Pozo.LineParedIzquierda.EndPoint, Pozo.LineParedDerecha.EndPoint);
                Pozo.LineFondo.Layer = Capa.Nombre;
                EstiloDePozos.Aplicar(Pozo.LineFondo);
                BlockTableRecord.AppendEntity(Pozo.LineFondo);
                Transaction.AddNewlyCreatedDBObject(Pozo.LineFondo, true);
                GuardarGALDANEXPropiedades(Pozo.LineFondo, Aplicacion, "ZenviToPerfilElemento", Handle);
                ObjectIdCollection.Add(Pozo.LineFondo.ObjectId);

                Transaction.Commit();
            }
            finally
            {
                Transaction?.Dispose();
            }
        }

        /// <summary>
        /// Draws the table under the frame: a header column with four rows, the reach labels in the
        /// first row, the well values in the other three, a vertical line per well, and the title.
        /// Separacion is the gap returned by CrearCuadricula. It reads each well's circle and cover
        /// from CrearPozo and LineMarcoInferior, and at the end sets CoordenadaMinima and
        /// CoordenadaMaxima.
        /// </summary>
        private void CrearAnotaciones(double Separacion)
        {
            // The table's top edge sits Separacion below Posicion.
            Point3d Origen = new Point3d(Posicion.X, Posicion.Y - Separacion, 0);

            MText MTextLongitudPendienteDiametro = new MText();
            // The "\\P" codes are MText paragraph breaks, so each header stacks its words on
            // separate lines.
            MTextLongitudPendienteDiametro.Contents = "Longitud\\PPendiente\\PDíametro";
            MText MTextProfundidadPozo = new MText();
            MTextProfundidadPozo.Contents = "Profundidad\\Pde\\PPozo";
            MText MTextElevacionTerreno = new MText();
            MTextElevacionTerreno.Contents = "Elevación\\Pde\\PTerreno";
            MText MTextElevacionArrastre = new MText();
            MTextElevacionArrastre.Contents = "Elevación\\PArrastre";

            MText[] MTextArray = new MText[]
            {
                MTextLongitudPendienteDiametro,
                MTextProfundidadPozo,
                MTextElevacionTerreno,
                MTextElevacionArrastre
            };

            foreach (MText MT in MTextArray)
            {
                MT.Layer = Capa.Nombre;
                EstiloDeTextosDeAnotacion.Aplicar(MT);
                EstiloDeTextoDeTextosDeAnotacion.Aplicar(MT);
                MT.Attachment = AttachmentPoint.MiddleCenter;
            }

            // The header column is as wide as the widest header plus 2 and is drawn to the left of
            // Posicion.X.
            double AnchoE1 = MTextArray.ToList().Max(M => M.ActualWidth) + 2;

            // One depth value per well, in Pozos order. The values are rotated later, so their
            // width sets the height of the row.
            MText[] MTextArrayP = new MText[Pozos.Count];
            for (int w = 0; w < Pozos.Count; w++)
            {
                MTextArrayP[w] = new MText();
                MTextArrayP[w].Layer = Capa.Nombre;
                EstiloDeNumeroDePozo.Aplicar(MTextArrayP[w]);
                EstiloDeTextoDeTextosDeAnotacion.Aplicar(MTextArrayP[w]);
                MTextArrayP[w].Contents = Pozos[w].Profundidad.ToString("N" + DecimalesAnotacion.ToString());
            }

            // The depth row is as tall as the widest value plus 2, but never less than the header
            // height plus 2. Values 2.4 wide under a header 3.6 high give 5.6.
            double AnchoE2 = MTextArrayP.ToList().Max(P => P.ActualWidth) + 2;
            if (AnchoE2 < MTextProfundidadPozo.ActualHeight + 2) AnchoE2 = MTextProfundidadPozo.ActualHeight + 2;

            MText[] MTextArrayE = new MText[Pozos.Count];
            for (int w = 0; w < Pozos.Count; w++)
            {
                MTextArrayE[w] = new MText();
                MTextArrayE[w].Layer = Capa.Nombre;
                EstiloDeNumeroDePozo.Aplicar(MTextArrayE[w]);
                EstiloDeTextoDeTextosDeAnotacion.Aplicar(MTextArrayE[w]);
                MTextArrayE[w].Contents = Pozos[w].Elevacion.ToString("N" + DecimalesAnotacion.ToString());
            }

            double AnchoE3 = MTextArrayE.ToList().Max(P => P.ActualWidth) + 2;
            if (AnchoE3 < MTextElevacionTerreno.ActualHeight + 2) AnchoE3 = MTextElevacionTerreno.ActualHeight + 2;

            MText[] MTextArrayA = new MText[Pozos.Count];
            for (int w = 0; w < Pozos.Count; w++)
            {
                MTextArrayA[w] = new MText();
                MTextArrayA[w].Layer = Capa.Nombre;
                EstiloDeNumeroDePozo.Aplicar(MTextArrayA[w]);
                EstiloDeTextoDeTextosDeAnotacion.Aplicar(MTextArrayA[w]);
                MTextArrayA[w].Contents = Pozos[w].Arrastre.ToString("N" + DecimalesAnotacion.ToString());
            }

            double AnchoE4 = MTextArrayA.ToList().Max(P => P.ActualWidth) + 2;
            if (AnchoE4 < MTextElevacionArrastre.ActualHeight + 2) AnchoE4 = MTextElevacionArrastre.ActualHeight + 2;

            // Heights of rows two to four, looked up by row index minus one.
            double[] Anchos = new double[] { AnchoE2, AnchoE3, AnchoE4 };

            using (Transaction Transaction = Red.Documento.Database.TransactionManager.StartTransaction())
            {
                BlockTableRecord = Transaction.GetObject(BlockTableRecord.ObjectId, OpenMode.ForWrite) as BlockTableRecord;

                // The top border spans from the left edge of the header column to the right end of
                // the frame.
                LineMarcoAnotacionSuperior = new Line(new Point3d(Origen.X - AnchoE1, Origen.Y, 0), new Point3d(LineMarcoInferior.EndPoint.X, Origen.Y, 0));
                LineMarcoAnotacionSuperior.Layer = Capa.Nombre;
                EstiloDeLineasDeAnotacion.Aplicar(LineMarcoAnotacionSuperior);
                BlockTableRecord.AppendEntity(LineMarcoAnotacionSuperior);
                Transaction.AddNewlyCreatedDBObject(LineMarcoAnotacionSuperior, true);
                GuardarGALDANEXPropiedades(LineMarcoAnotacionSuperior, Aplicacion, "ZenviToPerfilElemento", Handle);
                ObjectIdCollection.Add(LineMarcoAnotacionSuperior.ObjectId);

                for (int w = 0; w < MTextArray.Length; w++)
                {
                    double A;
                    // The first row holds the reach labels, and its height is the header height
                    // plus 2.
                    if (MTextArray[w] == MTextArray.First())
                    {
                        A = MTextArray[w].ActualHeight + 2;
                        MTextArray[w].Location = new Point3d(Origen.X - AnchoE1 / 2, Origen.Y - A / 2, 0);
                        BlockTableRecord.AppendEntity(MTextArray[w]);
                        Transaction.AddNewlyCreatedDBObject(MTextArray[w], true);
                        ObjectIdCollection.Add(MTextArray[w].ObjectId);
                        GuardarGALDANEXPropiedades(MTextArray[w], Aplicacion, "ZenviToPerfilElemento", Handle);

                        // Reach labels start at the left margin, and each is centred over its own
                        // reach. With a margin of 6 at Posicion.X 0 and a first reach of scaled
                        // length 40, the centre is at 26.
                        double X = Posicion.X + HolguraMinimaX;
                        foreach (Tramo Tramo in Tramos)
                        {
                            Tramo.MTextEtiqueta = new MText();
                            Tramo.MTextEtiqueta.Layer = Capa.Nombre;
                            EstiloDeAnotacionTuberias.Aplicar(Tramo.MTextEtiqueta);
                            EstiloDeTextoDeAnotacionTuberia.Aplicar(Tramo.MTextEtiqueta);
                            // The label shows length, slope, and diameter in centimetres and
                            // inches. The diameter comes from BraroMex.Catalogos.Diametros by the
                            // base reach's ClaveDeDiametro, and the three Decimales settings give
                            // the "N" precision.
                            Tramo.MTextEtiqueta.Contents = "L = " + Tramo.Longitud.ToString("N" + DecimalesLongitud.ToString()) + "m\\PS = " + Tramo.Pendiente.ToString("N" + DecimalesPendiente.ToString()) + "mill\\PD = " + BraroMex.Catalogos.Diametros[Tramo.TramoBase.ClaveDeDiametro].DiametroNominalCM.ToString("N" + DecimalesDiametro.ToString()) + "cm (" + BraroMex.Catalogos.Diametros[Tramo.TramoBase.ClaveDeDiametro].DiametroNominalIN.ToString("N" + DecimalesDiametro.ToString()) + "in)";
                            Tramo.MTextEtiqueta.Attachment = AttachmentPoint.MiddleCenter;
                            double H = EscalaX(Tramo.Longitud);
                            X += H;
                            Tramo.MTextEtiqueta.Location = new Point3d(X - H / 2, Origen.Y - A / 2, 0);
                            BlockTableRecord.AppendEntity(Tramo.MTextEtiqueta);
                            Transaction.AddNewlyCreatedDBObject(Tramo.MTextEtiqueta, true);
                            GuardarGALDANEXPropiedades(Tramo.MTextEtiqueta, Aplicacion, "ZenviToPerfilElemento", Handle);
                            ObjectIdCollection.Add(Tramo.MTextEtiqueta.ObjectId);
                        }
                    }
                    else
                    {
                        A = Anchos[w - 1];
                        // Each header is centred in its row within the header column.
                        MTextArray[w].Location = new Point3d(Origen.X - AnchoE1 / 2, Origen.Y - A / 2, 0);
                        BlockTableRecord.AppendEntity(MTextArray[w]);
                        Transaction.AddNewlyCreatedDBObject(MTextArray[w], true);
                        GuardarGALDANEXPropiedades(MTextArray[w], Aplicacion, "ZenviToPerfilElemento", Handle);
                        ObjectIdCollection.Add(MTextArray[w].ObjectId);
                    }
                    // Moves down by the row height; after the last row, Origen.Y is the bottom of
                    // the table.
                    Origen = new Point3d(Origen.X, Origen.Y - A, 0);
                    // Separators go only between rows; the bottom border is drawn after the loop.
                    if (MTextArray[w] != MTextArray.Last())
                    {
                        Line LineSeparacion = new Line(new Point3d(Origen.X - AnchoE1, Origen.Y, 0), new Point3d(LineMarcoInferior.EndPoint.X, Origen.Y, 0));
                        LineSeparacion.Layer = Capa.Nombre;
                        EstiloDeLineasDeAnotacion.Aplicar(LineSeparacion);
                        LinesAnotacionInternas.Add(LineSeparacion);
                        BlockTableRecord.AppendEntity(LineSeparacion);
                        Transaction.AddNewlyCreatedDBObject(LineSeparacion, true);
                        GuardarGALDANEXPropiedades(LineSeparacion, Aplicacion, "ZenviToPerfilElemento", Handle);
                        ObjectIdCollection.Add(LineSeparacion.ObjectId);
                    }
                }

                // Linea Divisora de Anotaciones y Pozos
                for (int w = 0; w < Pozos.Count; w++)
                {
                    // At each well's X, a line runs from the ground level down to the bottom of
                    // the table, dividing the value columns.
                    Pozos[w].LineEtiquetaInferior = new Line(new Point3d(Pozos[w].CircleEtiquetaSuperior.Center.X, Pozos[w].LineTapa.StartPoint.Y, 0), new Point3d(Pozos[w].CircleEtiquetaSuperior.Center.X, Origen.Y, 0));
                    Pozos[w].LineEtiquetaInferior.Layer = Capa.Nombre;
                    EstiloDeNumeroDePozo.Aplicar(Pozos[w].LineEtiquetaInferior);
                    BlockTableRecord.AppendEntity(Pozos[w].LineEtiquetaInferior);
                    Transaction.AddNewlyCreatedDBObject(Pozos[w].LineEtiquetaInferior, true);
                    GuardarGALDANEXPropiedades(Pozos[w].LineEtiquetaInferior, Aplicacion, "ZenviToPerfilElemento", Handle);
                    ObjectIdCollection.Add(Pozos[w].LineEtiquetaInferior.ObjectId);

                    // The values are given a quarter-turn rotation and bottom centre attachment,
                    // and placed at the well's X at the centre height of their header.
                    Pozos[w].MTextEtiquetaProfundidadInferior = MTextArrayP[w];
                    Pozos[w].MTextEtiquetaProfundidadInferior.Rotation = 1.5708;
                    Pozos[w].MTextEtiquetaProfundidadInferior.Attachment = AttachmentPoint.BottomCenter;
                    Pozos[w].MTextEtiquetaProfundidadInferior.Location = new Point3d(Pozos[w].CircleEtiquetaSuperior.Center.X, MTextProfundidadPozo.Location.Y, 0);
                    BlockTableRecord.AppendEntity(Pozos[w].MTextEtiquetaProfundidadInferior);
                    Transaction.AddNewlyCreatedDBObject(Pozos[w].MTextEtiquetaProfundidadInferior, true);
                    GuardarGALDANEXPropiedades(Pozos[w].MTextEtiquetaProfundidadInferior, Aplicacion, "ZenviToPerfilElemento", Handle);
                    ObjectIdCollection.Add(Pozos[w].MTextEtiquetaProfundidadInferior.ObjectId);

                    Pozos[w].MTextEtiquetaElevacionInferior = MTextArrayE[w];
                    Pozos[w].MTextEtiquetaElevacionInferior.Rotation = 1.5708;
                    Pozos[w].MTextEtiquetaElevacionInferior.Attachment = AttachmentPoint.BottomCenter;
                    Pozos[w].MTextEtiquetaElevacionInferior.Location = new Point3d(Pozos[w].CircleEtiquetaSuperior.Center.X, MTextElevacionTerreno.Location.Y, 0);
                    BlockTableRecord.AppendEntity(Pozos[w].MTextEtiquetaElevacionInferior);
                    Transaction.AddNewlyCreatedDBObject(Pozos[w].MTextEtiquetaElevacionInferior, true);
                    GuardarGALDANEXPropiedades(Pozos[w].MTextEtiquetaElevacionInferior, Aplicacion, "ZenviToPerfilElemento", Handle);
                    ObjectIdCollection.Add(Pozos[w].MTextEtiquetaElevacionInferior.ObjectId);

                    Pozos[w].MTextEtiquetaArrastreInferior = MTextArrayA[w];
                    Pozos[w].MTextEtiquetaArrastreInferior.Rotation = 1.5708;
                    Pozos[w].MTextEtiquetaArrastreInferior.Attachment = AttachmentPoint.BottomCenter;
                    Pozos[w].MTextEtiquetaArrastreInferior.Location = new Point3d(Pozos[w].CircleEtiquetaSuperior.Center.X, MTextElevacionArrastre.Location.Y, 0);
                    BlockTableRecord.AppendEntity(Pozos[w].MTextEtiquetaArrastreInferior);
                    Transaction.AddNewlyCreatedDBObject(Pozos[w].MTextEtiquetaArrastreInferior, true);
                    GuardarGALDANEXPropiedades(Pozos[w].MTextEtiquetaArrastreInferior, Aplicacion, "ZenviToPerfilElemento", Handle);
                    ObjectIdCollection.Add(Pozos[w].MTextEtiquetaArrastreInferior.ObjectId);
                }

                LineMarcoAnotacionInferior = new Line(new Point3d(Origen.X - AnchoE1, Origen.Y, 0), new Point3d(LineMarcoInferior.EndPoint.X, Origen.Y, 0));
                LineMarcoAnotacionInferior.Layer = Capa.Nombre;
                EstiloDeLineasDeAnotacion.Aplicar(LineMarcoAnotacionInferior);
                BlockTableRecord.AppendEntity(LineMarcoAnotacionInferior);
                Transaction.AddNewlyCreatedDBObject(LineMarcoAnotacionInferior, true);
                GuardarGALDANEXPropiedades(LineMarcoAnotacionInferior, Aplicacion, "ZenviToPerfilElemento", Handle);
                ObjectIdCollection.Add(LineMarcoAnotacionInferior.ObjectId);

                LineMarcoAnotacionIzquierda = new Line(LineMarcoAnotacionSuperior.StartPoint, LineMarcoAnotacionInferior.StartPoint);
                LineMarcoAnotacionIzquierda.Layer = Capa.Nombre;
                EstiloDeLineasDeAnotacion.Aplicar(LineMarcoAnotacionIzquierda);
                BlockTableRecord.AppendEntity(LineMarcoAnotacionIzquierda);
                Transaction.AddNewlyCreatedDBObject(LineMarcoAnotacionIzquierda, true);
                GuardarGALDANEXPropiedades(LineMarcoAnotacionIzquierda, Aplicacion, "ZenviToPerfilElemento", Handle);
                ObjectIdCollection.Add(LineMarcoAnotacionIzquierda.ObjectId);

                LineMarcoAnotacionDerecha = new Line(LineMarcoAnotacionSuperior.EndPoint, LineMarcoAnotacionInferior.EndPoint);
                LineMarcoAnotacionDerecha.Layer = Capa.Nombre;
                EstiloDeLineasDeAnotacion.Aplicar(LineMarcoAnotacionDerecha);
                BlockTableRecord.AppendEntity(LineMarcoAnotacionDerecha);
                Transaction.AddNewlyCreatedDBObject(LineMarcoAnotacionDerecha, true);
                GuardarGALDANEXPropiedades(LineMarcoAnotacionDerecha, Aplicacion, "ZenviToPerfilElemento", Handle);
                ObjectIdCollection.Add(LineMarcoAnotacionDerecha.ObjectId);

                // The divisor at Posicion.X separates the header column from the value area.
                LineMarcoAnotacionDivisor = new Line(new Point3d(Origen.X, LineMarcoAnotacionSuperior.StartPoint.Y, 0), new Point3d(Origen.X, LineMarcoAnotacionInferior.StartPoint.Y, 0));
                LineMarcoAnotacionDivisor.Layer = Capa.Nombre;
                EstiloDeLineasDeAnotacion.Aplicar(LineMarcoAnotacionDivisor);
                BlockTableRecord.AppendEntity(LineMarcoAnotacionDivisor);
                Transaction.AddNewlyCreatedDBObject(LineMarcoAnotacionDivisor, true);
                GuardarGALDANEXPropiedades(LineMarcoAnotacionDivisor, Aplicacion, "ZenviToPerfilElemento", Handle);
                ObjectIdCollection.Add(LineMarcoAnotacionDivisor.ObjectId);

                MText = new MText();
                MText.Layer = Capa.Nombre;
                EstiloDeTitulo.Aplicar(MText);
                EstiloDeTextoDeTitulo.Aplicar(MText);
                // The title is followed by the two scales, each written as plano:real on its own
                // line.
                MText.Contents = Titulo + "\\PEscala Horizontal: " + PlanoX.ToString() + ":" + RealX.ToString() + "\\PEscala Vertical: " + PlanoY.ToString() + ":" + RealY.ToString();
                MText.Attachment = AttachmentPoint.TopLeft;
                // With top-left attachment shifted left by the text's width, the title's right
                // edge lines up with the table's right end, one unit below the bottom border.
                MText.Location = new Point3d(LineMarcoAnotacionInferior.EndPoint.X - MText.ActualWidth, LineMarcoAnotacionInferior.EndPoint.Y - 1, 0);
                BlockTableRecord.AppendEntity(MText);
                Transaction.AddNewlyCreatedDBObject(MText, true);
                GuardarGALDANEXPropiedades(MText, Aplicacion, "ZenviToPerfilElemento", Handle);
                ObjectIdCollection.Add(MText.ObjectId);

                Transaction.Commit();
            }
            // Records the bottom-left corner of the table and the centre of the last well's
            // circle.
            CoordenadaMinima = LineMarcoAnotacionInferior.StartPoint;
            CoordenadaMaxima = Pozos.Last().CircleEtiquetaSuperior.Center;
        }

        /// <summary>
        /// Wraps the given base reaches in profile reaches, orients them into a chain and lists the
        /// wells in drawing order. It appends to Tramos and Pozos, so callers must start with both
        /// empty. It needs at least one reach, because it reads the last reach's end well.
        /// </summary>
        private void Mapear(List<ZenviTo.Tramo> Tramos)
        {
            List<ZenviTo.Pozo> L = new List<ZenviTo.Pozo>();
            foreach (ZenviTo.Tramo T in Tramos)
            {
                L.Add(T.PozoInicial);
                L.Add(T.PozoFinal);
            }
            L = L.Distinct().ToList();

            foreach (ZenviTo.Tramo T in Tramos)
            {
                // Each reach gets its own pair of well wrappers, so the end of one reach and the
                // start of the next are separate objects sharing an Id.
                Perfil.Pozo PozoInicial = new Perfil.Pozo(this, T.PozoInicial);
                Perfil.Pozo PozoFinal = new Perfil.Pozo(this, T.PozoFinal);

                this.Tramos.Add(new Tramo(this, T, PozoInicial, PozoFinal));
            }

            // The first reach is flipped when its start well is shared with the second reach, so
            // the chain begins at its free end. For reaches B-A then B-C, the first becomes A-B.
            if (this.Tramos.Count > 1)
            {
                // Ajuste al inicio
                if (this.Tramos[0].PozoInicial.Id == this.Tramos[1].PozoInicial.Id || this.Tramos[0].PozoInicial.Id == this.Tramos[1].PozoFinal.Id)
                {
                    // Flipping swaps the clave elevations, the Arrastre elevations and the two
                    // wells together, so each elevation stays with its own well.
                    double CCI = this.Tramos[0].CotaClaveInicial;
                    this.Tramos[0].CotaClaveInicial = this.Tramos[0].CotaClaveFinal;
                    this.Tramos[0].CotaClaveFinal = CCI;
                    double CAI = this.Tramos[0].CotaArrastreInicial;
                    this.Tramos[0].CotaArrastreInicial = this.Tramos[0].CotaArrastreFinal;
                    this.Tramos[0].CotaArrastreFinal = CAI;
                    Perfil.Pozo PI = this.Tramos[0].PozoInicial;
                    this.Tramos[0].PozoInicial = this.Tramos[0].PozoFinal;
                    this.Tramos[0].PozoFinal = PI;
                }

                // Valido el mapeo
                for (int I = 0; I < this.Tramos.Count - 1; I++)
                {
                    // Each following reach is flipped when its start does not match the previous
                    // reach's end, so A-B then C-B becomes A-B then B-C. The match compares well
                    // Ids only.
                    if (this.Tramos[I].PozoFinal.Id != this.Tramos[I + 1].PozoInicial.Id)
                    {
                        double CCI = this.Tramos[I + 1].CotaClaveInicial;
                        this.Tramos[I + 1].CotaClaveInicial = this.Tramos[I + 1].CotaClaveFinal;
                        this.Tramos[I + 1].CotaClaveFinal = CCI;
                        double CAI = this.Tramos[I + 1].CotaArrastreInicial;
                        this.Tramos[I + 1].CotaArrastreInicial = this.Tramos[I + 1].CotaArrastreFinal;
                        this.Tramos[I + 1].CotaArrastreFinal = CAI;
                        Perfil.Pozo PI = this.Tramos[I + 1].PozoInicial;
                        this.Tramos[I + 1].PozoInicial = this.Tramos[I + 1].PozoFinal;
                        this.Tramos[I + 1].PozoFinal = PI;
                    }
                }
            }

            // Ordenó los Pozos
            foreach (Tramo Tramo in this.Tramos)
            {
                // The wells are the start of each reach plus the end of the last, so A-B, B-C
                // gives A, B, C. CrearPozo is called on exactly these objects, which is why
                // CrearAnotaciones can read their circles.
                Pozos.Add(Tramo.PozoInicial);
            }
            Pozos.Add(this.Tramos.Last().PozoFinal);
        }

        /// <summary>
        /// Tells whether an id belongs to the profile by a linear search of ObjectIdCollection. It
        /// only knows the ids recorded by the last build or explosion.
        /// </summary>
        internal bool Contiene(ObjectId Object)
        {
            foreach (ObjectId Id in ObjectIdCollection)
            {
                if (Id.Equals(Object)) return true;
            }
            return false;
        }
        #endregion

        #region METODOS INTERNOS
        /// <summary>
        /// Erases the hidden DBText and every tracked entity, then the layer, every style and every
        /// text style through their own Borrar methods. It returns this profile so the result can
        /// be passed straight to Red.BorrarPerfil.
        /// </summary>
        internal Perfil Borrar()
        {
            Red.Documento.Database.DisableUndoRecording(true);
            Red.Documento.EraseProtection.Disable();
            try
            {
                using (Transaction Transaction = Red.Documento.Database.TransactionManager.StartTransaction())
                {
                    DBText = Transaction.GetObject(DBText.ObjectId, OpenMode.ForWrite) as DBText;
                    DBText.Erase(true);

                    foreach (ObjectId Object in ObjectIdCollection)
                    {
                        DBObject DBObject = Transaction.GetObject(Object, OpenMode.ForWrite);
                        DBObject.Erase(true);
                    }
                    Transaction.Commit();
                }
            }
            catch (Autodesk.AutoCAD.Runtime.Exception Exception)
            {
                GALDANEX.WebService.SendException(Assembly.GetExecutingAssembly(), Exception, this);
            }
            finally
            {
                Red.Documento.Database.DisableUndoRecording(false);
                Red.Documento.EraseProtection.Enable();
            }

            Capa.Borrar();
            EstiloDeTextosCuadriculaHorizontal.Borrar();
            EstiloDeTextosCuadriculaVertical.Borrar();
            EstiloDeLineasDeCuadricula.Borrar();
            EstiloDeContorno.Borrar();
            EstiloDeTitulo.Borrar();
            EstiloDeTextosDeAnotacion.Borrar();
            EstiloDeLineasDeAnotacion.Borrar();
            EstiloDeRasanteTerreno.Borrar();
            EstiloDeRasanteProyecto.Borrar();
            EstiloDeNumeroDePozo.Borrar();
            EstiloDePozos.Borrar();
            EstiloDeTuberias.Borrar();
            EstiloDeAnotacionTuberias.Borrar();

            EstiloDeTextoDeTitulo.Borrar();
            EstiloDeTextoDeTextosDeAnotacion.Borrar();
            EstiloDeTextoDeTextosCuadriculaHorizontal.Borrar();
            EstiloDeTextoDeTextosCuadriculaVertical.Borrar();
            EstiloDeTextoDeNumeroDePozo.Borrar();
            EstiloDeTextoDeAnotacionTuberia.Borrar();

            return this;
        }
        #endregion

        #region COMANDOS INTERNOS ESTÁTICOS
        /// <summary>
        /// Command that creates a new profile. It runs an interactive reach selection, the
        /// hydraulic form, the design form and an optional terrain sampling, then builds the
        /// profile and places it.
        /// </summary>
        internal static void GenerarPerfil(Documento Documento)
        {
            List<ZenviTo.Tramo> Tramos = new List<ZenviTo.Tramo>();
            List<ZenviTo.Pozo> Pozos = new List<ZenviTo.Pozo>();

            // Continuar ends the outer loop; when an inner step leaves it false, selection
            // restarts from an empty chain.
            bool Continuar = false;
            do
            {
                // Each restart removes the highlights and begins with an empty chain.
                Pozos.ForEach(P => P.Deseleccionar());
                Pozos.Clear();
                Tramos.ForEach(T => T.Deseleccionar());
                Tramos.Clear();

                Tuple<ZenviTo.Tramo, PromptEntityResult> TUPLE = Documento.SeleccionaTramo("Selecciona un tramo", "Debe seleccionar un tramo", null, "");
                // Any status other than OK on the first prompt ends the command.
                if (TUPLE.Item2.Status != PromptStatus.OK) return;

                // An OK result without a reach loops back to the first prompt.
                if (TUPLE.Item1 != null)
                {
                    // The network must have a complete hydraulic calculation; otherwise the
                    // command stops with a message.
                    if (!TUPLE.Item1.Red.CalculoHidraulicoHabilitadoCompleto)
                    {
                        MyMessageBox.Show("Red", "Es necesario aplicar un Cálculo Hidráulico a la Red.", MyMessageBoxIcon.Alert);
                        return;
                    }

                    // Every regulation system in the network starts disabled for the hydraulic
                    // profile; the prompts below enable the ones the user includes.
                    foreach (SistemaDeRegulacion SRegulacion in TUPLE.Item1.Red.SistemasDeRegulacion) SRegulacion.HabilitadoParaPerfilHidraulico = false;

                    Tramos.Add(TUPLE.Item1.Seleccionar());

                    // Pozos holds the open ends of the chain, meaning the wells a next reach may
                    // attach to. An end well is open only when it joins more than one reach or has
                    // a regulation well.
                    if (TUPLE.Item1.PozoInicial.Tramos.Count > 1 || TUPLE.Item1.PozoInicial.TienePozoDeRegulacion)
                    {
                        Pozos.Add(TUPLE.Item1.PozoInicial.Seleccionar());
                    }
                    if (TUPLE.Item1.PozoFinal.Tramos.Count > 1 || TUPLE.Item1.PozoFinal.TienePozoDeRegulacion)
                    {
                        Pozos.Add(TUPLE.Item1.PozoFinal.Seleccionar());

                        if (TUPLE.Item1.PozoFinal.TienePozoDeRegulacion)
                        {
                            // Yes replaces the open ends with the paired well of the regulation
                            // system (its outlet when this end is the inlet, otherwise its inlet)
                            // and enables the system. No leaves the outer loop with just this
                            // reach.
                            if (MyMessageBox.Show("Sistema de Regulación", "El Pozo entra a un Sistema de Regulación" + MyMessageBox.NewLine + "¿Deseas agregarlo?", MyMessageBoxIcon.Exclamation, MyMessageBoxButtons.YesNo) == DialogResult.Yes)
                            {
                                Pozos.ForEach(P => P.Deseleccionar());
                                Pozos.Clear();

                                if (TUPLE.Item1.PozoFinal.PozoDeRegulacion.EsEntrada) Pozos.Add(TUPLE.Item1.PozoFinal.PozoDeRegulacion.SistemaDeRegulacion.PozoDeSalida.PozoDeVisita.Seleccionar());
                                else Pozos.Add(TUPLE.Item1.PozoFinal.PozoDeRegulacion.SistemaDeRegulacion.PozoDeEntrada.PozoDeVisita.Seleccionar());

                                TUPLE.Item1.PozoFinal.PozoDeRegulacion.SistemaDeRegulacion.HabilitadoParaPerfilHidraulico = true;
                            }
                            else break;
                        }
                    }

                    // Adds or removes reaches until Enter (status None) finishes the selection or
                    // Cancel aborts it.
                    while (true)
                    {
                        TUPLE = Documento.SeleccionaTramo("Selecciona un tramo", "Debe seleccionar un tramo", null, "");
                        if (TUPLE.Item2.Status == PromptStatus.None)
                        {
                            Continuar = true;
                            break;
                        }
                        else if (TUPLE.Item2.Status == PromptStatus.Cancel)
                        {
                            Pozos.ForEach(P => P.Deseleccionar());
                            Tramos.ForEach(T => T.Deseleccionar());
                            return;
                        }

                        // A pick that returns no reach is ignored.
                        if (TUPLE.Item1 != null)
                        {
                            // A reach from another network is refused with a message.
                            if (TUPLE.Item1.Red == Tramos.First().Red)
                            {
                                if (Tramos.Contains(TUPLE.Item1))
                                {
                                    // Picking the last reach again removes it; picking an earlier
                                    // reach in the chain does nothing.
                                    if (Tramos.Last() == TUPLE.Item1)
                                    {
                                        // If the open end is this reach's start well, the chain
                                        // reached it through its end well. After removal, that end
                                        // well becomes the open end again, together with its
                                        // regulation pair if it has one, and that system's flag is
                                        // set off.
                                        if (Pozos.Contains(TUPLE.Item1.PozoInicial))
                                        {
                                            Tramos.Remove(TUPLE.Item1.Deseleccionar());
                                            Pozos.ForEach(P => P.Deseleccionar());
                                            Pozos.Clear();
                                            // When one reach remains after the removal, both of
                                            // its wells become open ends.
                                            if (Tramos.Count == 1)
                                            {
                                                Pozos.Add(Tramos.Last().PozoInicial.Seleccionar());
                                                Pozos.Add(Tramos.Last().PozoFinal.Seleccionar());
                                            }
                                            else
                                            {
                                                Pozos.Add(TUPLE.Item1.PozoFinal.Seleccionar());
                                                if (TUPLE.Item1.PozoFinal.TienePozoDeRegulacion)
                                                {
                                                    if (TUPLE.Item1.PozoFinal.PozoDeRegulacion.EsEntrada) Pozos.Add(TUPLE.Item1.PozoFinal.PozoDeRegulacion.SistemaDeRegulacion.PozoDeSalida.PozoDeVisita.Seleccionar());
                                                    else Pozos.Add(TUPLE.Item1.PozoFinal.PozoDeRegulacion.SistemaDeRegulacion.PozoDeEntrada.PozoDeVisita.Seleccionar());

                                                    TUPLE.Item1.PozoFinal.PozoDeRegulacion.SistemaDeRegulacion.HabilitadoParaPerfilHidraulico = false;
                                                }
                                            }
                                        }
                                        else if (Pozos.Contains(TUPLE.Item1.PozoFinal))
                                        {
                                            // Mirror case: the chain reached this reach through
                                            // its start well, which becomes the open end again.
                                            Tramos.Remove(TUPLE.Item1.Deseleccionar());
                                            Pozos.ForEach(P => P.Deseleccionar());
                                            Pozos.Clear();
                                            if (Tramos.Count == 1)
                                            {
                                                Pozos.Add(Tramos.Last().PozoInicial.Seleccionar());
                                                Pozos.Add(Tramos.Last().PozoFinal.Seleccionar());
                                            }
                                            else
                                            {
                                                Pozos.Add(TUPLE.Item1.PozoInicial.Seleccionar());
                                                if (TUPLE.Item1.PozoInicial.TienePozoDeRegulacion)
                                                {
                                                    if (TUPLE.Item1.PozoInicial.PozoDeRegulacion.EsEntrada) Pozos.Add(TUPLE.Item1.PozoInicial.PozoDeRegulacion.SistemaDeRegulacion.PozoDeSalida.PozoDeVisita.Seleccionar());
                                                    else Pozos.Add(TUPLE.Item1.PozoInicial.PozoDeRegulacion.SistemaDeRegulacion.PozoDeEntrada.PozoDeVisita.Seleccionar());

                                                    TUPLE.Item1.PozoInicial.PozoDeRegulacion.SistemaDeRegulacion.HabilitadoParaPerfilHidraulico = false;
                                                }
                                            }
                                        }
                                        else Documento.Mensaje("Debe seleccionar un Tramo consecutivo al Tramo [" + Tramos.Last().PozoInicial.Id + " - " + Tramos.Last().PozoFinal.Id + "]");

                                        // Removing the only reach empties the chain and restarts
                                        // from the first prompt.
                                        if (Tramos.Empty()) break;
                                    }
                                    else continue;
                                }
                                else
                                {
                                    // A new reach attaches when one of its wells is an open end;
                                    // its other well then becomes the only open end.
                                    if (Pozos.Contains(TUPLE.Item1.PozoInicial))
                                    {
                                        Pozos.ForEach(P => P.Deseleccionar());
                                        Pozos.Clear();
                                        Pozos.Add(TUPLE.Item1.PozoFinal.Seleccionar());
                                        Tramos.Add(TUPLE.Item1.Seleccionar());
                                        if (TUPLE.Item1.PozoFinal.TienePozoDeRegulacion)
                                        {
                                            // A regulation system at the new end prompts again.
                                            // Yes adds its paired well as a second open end and
                                            // enables the system; No finishes the selection with
                                            // the chain so far, this reach included.
                                            if (MyMessageBox.Show("Sistema de Regulación", "El Pozo entra a un Sistema de Regulación" + MyMessageBox.NewLine + "¿Deseas agregarlo?", MyMessageBoxIcon.Exclamation, MyMessageBoxButtons.YesNo) == DialogResult.Yes)
                                            {
                                                if (TUPLE.Item1.PozoFinal.PozoDeRegulacion.EsEntrada) Pozos.Add(TUPLE.Item1.PozoFinal.PozoDeRegulacion.SistemaDeRegulacion.PozoDeSalida.PozoDeVisita.Seleccionar());
                                                else Pozos.Add(TUPLE.Item1.PozoFinal.PozoDeRegulacion.SistemaDeRegulacion.PozoDeEntrada.PozoDeVisita.Seleccionar());

                                                TUPLE.Item1.PozoFinal.PozoDeRegulacion.SistemaDeRegulacion.HabilitadoParaPerfilHidraulico = true;
                                            }
                                            else
                                            {
                                                Continuar = true;
                                                break;
                                            }
                                        }
                                    }
                                    else if (Pozos.Contains(TUPLE.Item1.PozoFinal))
                                    {
                                        // Same as above with the roles of the two wells exchanged.
                                        Pozos.ForEach(P => P.Deseleccionar());
                                        Pozos.Clear();
                                        Pozos.Add(TUPLE.Item1.PozoInicial.Seleccionar());
                                        Tramos.Add(TUPLE.Item1.Seleccionar());
                                        if (TUPLE.Item1.PozoInicial.TienePozoDeRegulacion)
                                        {
                                            if (MyMessageBox.Show("Sistema de Regulación", "El Pozo sale a un Sistema de Regulación" + MyMessageBox.NewLine + "¿Deseas agregarlo?", MyMessageBoxIcon.Exclamation, MyMessageBoxButtons.YesNo) == DialogResult.Yes)
                                            {
                                                if (TUPLE.Item1.PozoInicial.PozoDeRegulacion.EsEntrada) Pozos.Add(TUPLE.Item1.PozoInicial.PozoDeRegulacion.SistemaDeRegulacion.PozoDeSalida.PozoDeVisita.Seleccionar());
                                                else Pozos.Add(TUPLE.Item1.PozoInicial.PozoDeRegulacion.SistemaDeRegulacion.PozoDeEntrada.PozoDeVisita.Seleccionar());

                                                TUPLE.Item1.PozoInicial.PozoDeRegulacion.SistemaDeRegulacion.HabilitadoParaPerfilHidraulico = true;
                                            }
                                            else
                                            {
                                                Continuar = true;
                                                break;
                                            }
                                        }
                                    }
                                    else Documento.Mensaje("Debe seleccionar un Tramo consecutivo al Tramo [" + Tramos.Last().PozoInicial.Id + " - " + Tramos.Last().PozoFinal.Id + "]");
                                }
                            }
                            else Documento.Mensaje("Debe seleccionar un Tramo de la misma Red [" + Tramos.Last().Red.Sufijo + "]");
                        }
                    }
                }
            } while (!Continuar);

            // With no reaches there is nothing to draw.
            if (Tramos.Empty()) return;

            Pozos.ForEach(P => P.Deseleccionar());
            Tramos.ForEach(T => T.Deseleccionar());

            Red Red = Tramos.First().Red;

            // The hydraulic form is built with UsarCambiosDeUsuario forced on, and the network's
            // own setting is restored right after construction.
            bool UsarCambiosDeUsuario = Red.UsarCambiosDeUsuario;
            Red.UsarCambiosDeUsuario = true;
            FormularioParaPerfilHidraulico FormularioParaPerfilHidraulico = new FormularioParaPerfilHidraulico(new MotorParaCalculoHidraulico.DrenajeUrbano(Red), Tramos);
            Red.UsarCambiosDeUsuario = UsarCambiosDeUsuario;

            if (FormularioParaPerfilHidraulico.ShowDialog() != DialogResult.OK) return;

            // Once the form is accepted, the network is updated before any drawing happens.
            Red.Actualizar(true, false);

            // The profile is drawn only when the form's draw option is checked.
            if (!FormularioParaPerfilHidraulico.CheckBoxDibujarPerfil.Checked) return;

            FormularioParaDiseñoDePerfil FormularioParaDiseñoDePerfil = new FormularioParaDiseñoDePerfil(Red);
            if (FormularioParaDiseñoDePerfil.Generar().ShowDialog() != DialogResult.OK) return;

            // Terrain sampling: each reach's plan line is intersected with the edges of every
            // selected 3D face, and the face's plane gives the ground elevation at each
            // intersection.
            if (FormularioParaDiseñoDePerfil.UsarPerfilDeTerreno)
            {
                PromptSelectionResult Faces = Documento.SeleccionaFaces("Seleccione elementos 3DFace:");
                if (Faces.Status == PromptStatus.OK)
                {
                    SelectionSet SelectionSet = Faces.Value;
                    // Earlier samples on the selected reaches are cleared first.
                    foreach (ZenviTo.Tramo Tramo in Tramos) Tramo.Elevaciones.Clear();

                    using (Transaction Transaction = Documento.Database.TransactionManager.StartTransaction())
                    {
                        foreach (SelectedObject Object in SelectionSet)
                        {
                            Face Face = Transaction.GetObject(Object.ObjectId, OpenMode.ForRead) as Face;
                            // Only the first three vertices are read, so each face is treated as
                            // the triangle they form.
                            Point3d Point0 = Face.GetVertexAt(0);
                            Point3d Point1 = Face.GetVertexAt(1);
                            Point3d Point2 = Face.GetVertexAt(2);

                            foreach (ZenviTo.Tramo Tramo in Tramos)
                            {
                                // The triangle's edges are flattened to Z = 0, so the
                                // intersections are found in plan.
                                Line Linea1 = new Line(new Point3d(Point0.X, Point0.Y, 0), new Point3d(Point1.X, Point1.Y, 0));
                                Line Linea2 = new Line(new Point3d(Point1.X, Point1.Y, 0), new Point3d(Point2.X, Point2.Y, 0));
                                Line Linea3 = new Line(new Point3d(Point2.X, Point2.Y, 0), new Point3d(Point0.X, Point0.Y, 0));

                                Point3dCollection Point3dCollection = new Point3dCollection();
                                Tramo.Interseccion(Linea1, Point3dCollection);
                                Tramo.Interseccion(Linea2, Point3dCollection);
                                Tramo.Interseccion(Linea3, Point3dCollection);

                                foreach (Point3d Point in Point3dCollection)
                                {
                                    // An intersection is kept only if it lies inside the triangle
                                    // or on its edge in plan.
                                    if (Triangulacion(Point, Point0, Point1, Point2))
                                    {
                                        Point3d Pto = new Point3d(Point.X, Point.Y, Convert.ToDouble(CalcularElevacion(Point, Point0, Point1, Point2)));
                                        // Each sample is stored as its plan distance from the base
                                        // reach's start well centre, paired with the ground Z.
                                        // CrearPerfil places the sample along the reach by that
                                        // distance.
                                        double D = Math.Sqrt(Math.Pow(Tramo.PozoInicial.Centro.X - Pto.X, 2) + Math.Pow(Tramo.PozoInicial.Centro.Y - Pto.Y, 2));
                                        Tramo.Elevaciones.Add(new Tuple<double, double>(D, Pto.Z));
                                    }
                                }
                                Tramo.Elevaciones.OrderBy(Elevacion => Elevacion.Item1);
                            }
                        }
                        Transaction.Commit();
                    }
                }
            }

            // The new profile is drawn into its block at the current Posicion.
            Perfil Perfil = new Perfil(Red, FormularioParaDiseñoDePerfil, Tramos);

            using (Transaction Transaction = Documento.Database.TransactionManager.StartTransaction())
            {
                Point3d PointBase = Point3d.Origin;
                // The reference starts at the origin, and the drag preview shows the displacement
                // from the origin to the cursor.
                BlockReference BlockReference = new BlockReference(Point3d.Origin, Perfil.BlockTableRecord.ObjectId);
                BlockTable BlockTable = Transaction.GetObject(Documento.Database.BlockTableId, OpenMode.ForWrite) as BlockTable;
                BlockTableRecord ModelSpace = Transaction.GetObject(BlockTable[BlockTableRecord.ModelSpace], OpenMode.ForWrite) as BlockTableRecord;
                ModelSpace.AppendEntity(BlockReference);
                Transaction.AddNewlyCreatedDBObject(BlockReference, true);

                // The reference is made the implied selection so that Editor.Drag can move it.
                Documento.Editor.SetImpliedSelection(new ObjectId[] { BlockReference.ObjectId });
                PromptSelectionResult P0 = Documento.Editor.SelectImplied();

                PromptPointResult RPP = Documento.Editor.Drag(P0.Value, "Indica el punto de inserción:", delegate (Point3d Point3d, ref Matrix3d Matrix3d)
                {
                    if (Point3d == PointBase) return SamplerStatus.NoChange;
                    Matrix3d = Matrix3d.Displacement(PointBase.GetVectorTo(Point3d));
                    return SamplerStatus.OK;
                });

                if (RPP.Status == PromptStatus.OK)
                {
                    // On a picked point, Posicion and the reference both take that point, the
                    // exploded copies replace the block-internal ids, and the network registers
                    // the profile. Otherwise the profile's entities, layer and styles are removed.
                    Perfil.Posicion = BlockReference.Position = RPP.Value;
                    DBObjectCollection DBObjectCollection = new DBObjectCollection();
                    BlockReference.Explode(DBObjectCollection);
                    Perfil.ObjectIdCollection.Clear();
                    foreach (DBObject D in DBObjectCollection)
                    {
                        ModelSpace.AppendEntity(D as Entity);
                        Transaction.AddNewlyCreatedDBObject(D, true);
                        Perfil.ObjectIdCollection.Add(D.ObjectId);
                    }
                    Red.AgregarPerfil(Perfil);
                }
                else Perfil.Borrar();
                // In both cases the reference and its block definition are erased.
                BlockReference.Erase(true);
                Transaction.GetObject(BlockTable[BlockReference.Name], OpenMode.ForWrite).Erase(true);
                Transaction.Commit();
            }
            Documento.Editor.SetImpliedSelection(new ObjectId[] { });
        }

        /// <summary>
        /// Computes the elevation at the plan point on the plane through three points, using
        /// decimal arithmetic. AA1 to AA4 are the coefficients A, B, C and D of A·x + B·y + C·z + D
        /// = 0, so z = -(A·x + B·y + D) / C. For (0,0,0), (1,0,1) and (0,1,2), A = -1, B = -2, C =
        /// 1 and D = 0, so z at (0.5, 0.25) is 1.0. Three vertices with zero plan area make C zero,
        /// and the decimal division then throws.
        /// </summary>
        internal static decimal CalcularElevacion(Point3d point, Point3d point0, Point3d point1, Point3d point2)
        {
            // Z0, Z1 and Z2 hold the vertex X values, ZS0 to ZS2 the Y values, and XYZ0 to XYZ2
            // the Z values; XYZ3 and XXYZ hold the query point's X and Y.
            decimal Z0 = (decimal)point0.X, Z1 = (decimal)point1.X, Z2 = (decimal)point2.X, ZS0 = (decimal)point0.Y, ZS1 = (decimal)point1.Y, ZS2 = (decimal)point2.Y;
            decimal XYZ0 = (decimal)point0.Z, XYZ1 = (decimal)point1.Z, XYZ2 = (decimal)point2.Z, XYZ3 = (decimal)point.X;
            decimal XXYZ = (decimal)point.Y;

            decimal AA1 = (ZS0 * (XYZ1 - XYZ2)) + (ZS1 * (XYZ2 - XYZ0)) + (ZS2 * (XYZ0 - XYZ1));
            decimal AA2 = (XYZ0 * (Z1 - Z2)) + (XYZ1 * (Z2 - Z0)) + (XYZ2 * (Z0 - Z1));
            decimal AA3 = (Z0 * (ZS1 - ZS2)) + (Z1 * (ZS2 - ZS0)) + (Z2 * (ZS0 - ZS1));
            decimal AA4 = -Z0 * ((ZS1 * XYZ2) - (ZS2 * XYZ1)) - (Z1 * ((ZS2 * XYZ0) - (ZS0 * XYZ2))) - (Z2 * ((ZS0 * XYZ1) - (ZS1 * XYZ0)));

            decimal XYZ = -(AA1 * XYZ3 + AA2 * XXYZ + AA4) / AA3;

            // Rounds to three places with midpoints going to even, the default for decimal
            // Math.Round.
            return Math.Round(XYZ, 3);
        }

        /// <summary>
        /// Tests in plan whether point lies inside the triangle point0, point1, point2, edges
        /// included, using barycentric numerators. d is twice the signed area, and DX1p and DY2 are
        /// the weights of point0 and point1 multiplied by d. For the triangle (0,0), (1,0), (0,1)
        /// and the point (0.25, 0.25), d = 1 and the numerators are 0.5 and 0.25; their sum of 0.75
        /// is within d, so the result is true. Z is ignored.
        /// </summary>
        internal static bool Triangulacion(Point3d point, Point3d point0, Point3d point1, Point3d point2)
        {
            double DotX = point.X - point2.X;
            double DotY = point.Y - point2.Y;

            double DX2 = point2.X - point1.X;
            double DY12 = point1.Y - point2.Y;
            double d = DY12 * (point0.X - point2.X) + DX2 * (point0.Y - point2.Y);
            double DX1p = DY12 * DotX + DX2 * DotY;
            double DY2 = (point2.Y - point0.Y) * DotX + (point0.X - point2.X) * DotY;
            // A negative d means clockwise vertex order, so every comparison is reversed. When d
            // is 0, only a point whose two numerators are both 0 passes.
            if (d < 0.0)
                return (DX1p <= 0.0 && DY2 <= 0.0 && DX1p + DY2 >= d);
            else
                return (DX1p >= 0.0 && DY2 >= 0.0 && DX1p + DY2 <= d);
        }

        /// <summary>
        /// Command that edits a profile. An Inutilizable profile can only be deleted. Otherwise the
        /// design form runs, Modificar rebuilds the block at the stored Posicion, and the result is
        /// inserted at the origin, optionally moved, exploded and tracked.
        /// </summary>
        internal static void Configurar(Documento Documento)
        {
            Perfil Perfil = Documento.SeleccionarPerfil("Selecciona un perfil:", "Debes Seleccionar un perfil:");
            if (Perfil == null) return;

            if (Perfil.Inutilizable)
            {
                // Borrar runs first, and its return value is handed to Red.BorrarPerfil.
                if (MessageBox.Show("El perfil \"" + Perfil.Sufijo + "\" esta dañado y no es posible su modificación.\nEsto se debe a que faltan objetos en el dibujo, y/o por alguna modificación de forma externa.\n¿Desea eliminarlo?", "Perfil Inutilizable", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes) Perfil.Red.BorrarPerfil(Perfil.Borrar());
            }
            else
            {
                FormularioParaDiseñoDePerfil FormularioParaDiseñoDePerfil = new FormularioParaDiseñoDePerfil(Perfil.Red);
                if (FormularioParaDiseñoDePerfil.Modificar(Perfil).ShowDialog() != DialogResult.OK) return;

                using (Transaction Transaction = Documento.Database.TransactionManager.StartTransaction())
                {
                    BlockReference BlockReference = new BlockReference(Point3d.Origin, Perfil.Modificar().ObjectId);

                    BlockTable BlockTable = Transaction.GetObject(Documento.Database.BlockTableId, OpenMode.ForWrite) as BlockTable;
                    BlockTableRecord ModelSpace = Transaction.GetObject(BlockTable[BlockTableRecord.ModelSpace], OpenMode.ForWrite) as BlockTableRecord;
                    ModelSpace.AppendEntity(BlockReference);
                    Transaction.AddNewlyCreatedDBObject(BlockReference, true);

                    // Unless the base point option is checked, the user drags the rebuilt drawing
                    // from its current Posicion.
                    if (!FormularioParaDiseñoDePerfil.CheckBoxPuntoBase.Checked)
                    {
                        Documento.Editor.SetImpliedSelection(new ObjectId[] { BlockReference.ObjectId });
                        PromptSelectionResult P0 = Documento.Editor.SelectImplied();

                        Point3d P1 = Perfil.Posicion;
                        PromptPointResult RPP = Documento.Editor.Drag(P0.Value, "Indique el punto de inserción:", delegate (Point3d Point3d, ref Matrix3d Matrix3d)
                        {
                            if (Point3d == P1) return SamplerStatus.NoChange;
                            Matrix3d = Matrix3d.Displacement(P1.GetVectorTo(Point3d));
                            return SamplerStatus.OK;
                        });

                        if (RPP.Status == PromptStatus.OK)
                        {
                            // The reference moves by the picked point minus the old Posicion: with
                            // a Posicion of (100, 50) and a pick at (130, 70), the reference goes
                            // to (30, 20). Posicion then becomes the picked point.
                            BlockReference.Position = Point3d.Origin.TransformBy(Matrix3d.Displacement((RPP.Value - Perfil.Posicion.GetAsVector()).GetAsVector()));
                            Perfil.Posicion = RPP.Value;
                        }
                    }

                    // The ids of the exploded copies replace the ids gathered during the rebuild.
                    DBObjectCollection DBObjectCollection = new DBObjectCollection();
                    BlockReference.Explode(DBObjectCollection);
                    Perfil.ObjectIdCollection.Clear();
                    foreach (DBObject D in DBObjectCollection)
                    {
                        ModelSpace.AppendEntity(D as Entity);
                        Transaction.AddNewlyCreatedDBObject(D, true);
                        Perfil.ObjectIdCollection.Add(D.ObjectId);
                    }
                    BlockReference.Erase(true);
                    Transaction.GetObject(BlockTable[BlockReference.Name], OpenMode.ForWrite).Erase(true);
                    Transaction.Commit();
                }
                Documento.Editor.SetImpliedSelection(new ObjectId[] { });
            }
        }

        /// <summary>
        /// Command that deletes a profile after the user answers Yes. It passes the profile to
        /// Red.BorrarPerfil without calling Borrar here.
        /// </summary>
        internal static void EliminarPerfil(Documento Documento)
        {
            Perfil Perfil = Documento.SeleccionarPerfil("Selecciona un perfil:", "Debes Seleccionar un perfil:");
            if (Perfil == null) return;
            if (MyMessageBox.Show("Eliminar", "¿Realmente desea eliminar el perfil \"" + Perfil.Sufijo + "\"?", MyMessageBoxIcon.Exclamation, MyMessageBoxButtons.YesNo) != DialogResult.Yes) return;
            Perfil.Red.BorrarPerfil(Perfil);
        }
        #endregion

        #region ELEMENTOS PRIVADOS
        /// <summary>
        /// Per-profile wrapper of a base well. Id, elevation, depth and Arrastre come from
        /// PozoBase, and the fields keep the entities drawn for the well so CrearAnotaciones can
        /// find its position and ground level.
        /// </summary>
        internal class Pozo
        {
            internal Perfil Perfil;
            internal ZenviTo.Pozo PozoBase;

            internal Autodesk.AutoCAD.DatabaseServices.Circle CircleEtiquetaSuperior;
            internal Autodesk.AutoCAD.DatabaseServices.MText MTextEtiquetaSuperior;
            internal Autodesk.AutoCAD.DatabaseServices.Line LineEtiquetaSuperior;
            internal Autodesk.AutoCAD.DatabaseServices.Line LineEtiquetaInferior;
            internal Autodesk.AutoCAD.DatabaseServices.MText MTextEtiquetaProfundidadInferior;
            internal Autodesk.AutoCAD.DatabaseServices.MText MTextEtiquetaElevacionInferior;
            internal Autodesk.AutoCAD.DatabaseServices.MText MTextEtiquetaArrastreInferior;
            internal Autodesk.AutoCAD.DatabaseServices.Line LineTapa;
            internal Autodesk.AutoCAD.DatabaseServices.Line LineTapaIzquierda;
            internal Autodesk.AutoCAD.DatabaseServices.Line LineTapaDerecha;
            internal Autodesk.AutoCAD.DatabaseServices.Line LineParedIzquierda;
            internal Autodesk.AutoCAD.DatabaseServices.Line LineParedDerecha;
            internal Autodesk.AutoCAD.DatabaseServices.Line LineFondo;

            internal string Id { get { return PozoBase.Id; } }
            internal double Elevacion { get { return PozoBase.Elevacion; } }
            internal double Profundidad { get { return PozoBase.Profundidad; } }
            internal double Arrastre { get { return PozoBase.Arrastre; } }
            internal Pozo(Perfil Perfil, ZenviTo.Pozo PozoBase)
            {
                this.Perfil = Perfil;
                this.PozoBase = PozoBase;
            }
        }

        /// <summary>
        /// Per-profile wrapper of a base reach. Its wells are profile wells, possibly in the
        /// reverse order of the base reach.
        /// </summary>
        internal class Tramo
        {
            internal Perfil Perfil;
            internal ZenviTo.Tramo TramoBase;

            internal Perfil.Pozo PozoInicial;
            internal Perfil.Pozo PozoFinal;

            /// <summary>
            /// Copied from TramoBase at construction, so Mapear can swap the ends without changing
            /// the base reach.
            /// </summary>
            internal double CotaClaveInicial;
            internal double CotaClaveFinal;
            internal double CotaArrastreInicial;
            internal double CotaArrastreFinal;

            internal Autodesk.AutoCAD.DatabaseServices.Line LineCotaClave;
            internal Autodesk.AutoCAD.DatabaseServices.Line LineCotaArrastre;
            /// <summary>
            /// Ground lines drawn for this reach; CrearPerfil adds one on each build.
            /// </summary>
            internal List<Autodesk.AutoCAD.DatabaseServices.Line> LinesElevaciones = new List<Line>();
            internal Autodesk.AutoCAD.DatabaseServices.MText MTextEtiqueta;

            internal double Longitud { get { return TramoBase.Longitud; } }
            internal double Pendiente { get { return TramoBase.Pendiente; } }
            /// <summary>
            /// Builds a new list with ToList on every access, so callers get a snapshot of the base
            /// reach's samples.
            /// </summary>
            internal List<Tuple<double, double>> Elevaciones { get { return TramoBase.Elevaciones.ToList(); } }
            internal Tramo(Perfil Perfil, ZenviTo.Tramo TramoBase, Perfil.Pozo PozoInicial, Perfil.Pozo PozoFinal)
            {
                this.Perfil = Perfil;
                this.TramoBase = TramoBase;

                this.PozoInicial = PozoInicial;
                this.PozoFinal = PozoFinal;

                this.CotaClaveInicial = TramoBase.CotaClaveInicial;
                this.CotaClaveFinal = TramoBase.CotaClaveFinal;
                this.CotaArrastreInicial = TramoBase.CotaArrastreInicial;
                this.CotaArrastreFinal = TramoBase.CotaArrastreFinal;
            }
        }
        #endregion

        #endregion
    }
}
