/*
 * Acts as the AutoCAD extension entry point and command table. Initialize keeps the static
 * Documentos list in step with the drawings AutoCAD opens and closes. It also ties ribbon building
 * to the ribbon palette loading and to workspace changes. Most CommandMethod handlers find the
 * Documento matching the active drawing and pass it to a static operation on another type, or pick
 * an entity and open a form over it, so they depend on that drawing having been registered first.
 * The course commands copy embedded resources to a path the user picks and open them, and the two
 * cleanup routines erase database objects tagged with extended data under Nombre.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Reflection;
using System.Diagnostics;
using System.Globalization;
using System.Threading.Tasks;

using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.ApplicationServices;

using AcDbg = Autodesk.AutoCAD.DatabaseServices;
using AcUndo = Autodesk.AutoCAD.EditorInput;
using AcAppSer = Autodesk.AutoCAD.ApplicationServices;
using AcMgd = Autodesk.AutoCAD.ApplicationServices.Core;

using WF = System.Windows.Forms;

namespace ZenviTo {
  /// <summary>
  /// Because the class implements IExtensionApplication, AutoCAD calls Initialize when the assembly
  /// loads and Terminate when it unloads. Each CommandMethod attribute below registers its handler
  /// under the string the attribute receives, not under the method name.
  /// </summary>
  public class Aplicacion: IExtensionApplication {
    internal const bool Release           = true;
    /// <summary>
    /// Nombre serves three purposes in the code shown. It builds the static EraseProtection
    /// instance, it is the registered-application key whose extended data marks objects for Limpiar
    /// and ClearDatabase to erase, and it names the RegApp table record that both of them rewrite.
    /// </summary>
    internal const string Nombre          = "ZenviTo";
    /// <summary>
    /// Prefijo equals the HTPDU lead of the command constants. One attribute below concatenates it
    /// with a suffix, and because both parts are constants the result is still a compile-time
    /// constant that CommandMethod accepts.
    /// </summary>
    internal const string Prefijo         = "HTPDU";

    /// <summary>
    /// These strings are the command names typed at the AutoCAD prompt, and attribute arguments
    /// must be constants, which is why they are const. Changing a value renames the command, and
    /// any ribbon button or script that sends the old text stops matching.
    /// </summary>
    internal const string HTPDU_RIBBON = "HTPDU_RIBBON";
    internal const string HTPDU_VERSION = "HTPDU_VERSION";
    internal const string HTPDU_REDES_TRAZO = "HTPDU_REDES_TRAZO";
    internal const string HTPDU_REDES_RECONOCER = "HTPDU_REDES_RECONOCER";
    internal const string HTPDU_REDES_CONFIGURAR = "HTPDU_REDES_CONFIGURAR";
    internal const string HTPDU_REDES_ELIMINAR = "HTPDU_REDES_ELIMINAR";
    internal const string HTPDU_POZOS_NUMERAR_POZOS = "HTPDU_POZOS_NUMERAR_POZOS";
    internal const string HTPDU_POZOS_EDITAR_NUMERACION = "HTPDU_POZOS_EDITAR_NUMERACION";
    internal const string HTPDU_POZOS_INDICAR_RASANTE = "HTPDU_POZOS_INDICAR_RASANTE";
    internal const string HTPDU_POZOS_CALCULAR_RASANTE = "HTPDU_POZOS_CALCULAR_RASANTE";
    internal const string HTPDU_POZOS_ETIQUETAR = "HTPDU_POZOS_ETIQUETAR";
    internal const string HTPDU_POZOS_LOCALIZAR = "HTPDU_POZOS_LOCALIZAR";
    internal const string HTPDU_TRAMOS_SENTIDO_DE_FLUJO = "HTPDU_TRAMOS_SENTIDO_DE_FLUJO";
    internal const string HTPDU_TRAMOS_INVERTIR_SENTIDO = "HTPDU_TRAMOS_INVERTIR_SENTIDO";
    internal const string HTPDU_TRAMOS_INSERTAR_CABEZA_DE_ATARJEA = "HTPDU_TRAMOS_INSERTAR_CABEZA_DE_ATARJEA";
    internal const string HTPDU_TRAMOS_ELIMINAR_CABEZA_DE_ATARJEA = "HTPDU_TRAMOS_ELIMINAR_CABEZA_DE_ATARJEA";
    internal const string HTPDU_CUENCA_IMPORTAR_KML = "HTPDU_CUENCA_IMPORTAR_KML";
    internal const string HTPDU_CUENCA_RECONOCER = "HTPDU_CUENCA_RECONOCER";
    internal const string HTPDU_CUENCA_CONFIGURAR = "HTPDU_CUENCA_CONFIGURAR";
    internal const string HTPDU_CUENCA_ELIMINAR = "HTPDU_CUENCA_ELIMINAR";
    internal const string HTPDU_ESTACIONES_INSERTAR_MODIFICAR = "HTPDU_ESTACIONES_INSERTAR_MODIFICAR";
    internal const string HTPDU_ESTACIONES_CONFIGURAR = "HTPDU_ESTACIONES_CONFIGURAR";
    internal const string HTPDU_ESTACIONES_ELIMINAR_ESTACION = "HTPDU_ESTACIONES_ELIMINAR_ESTACION";
    internal const string HTPDU_ESTACIONES_ELIMINAR = "HTPDU_ESTACIONES_ELIMINAR";
    internal const string HTPDU_IDF = "HTPDU_IDF";
    internal const string HTPDU_METODOS_DE_PRECIPITACION_ESTACION = "HTPDU_METODOS_DE_PRECIPITACION_ESTACION";
    internal const string HTPDU_METODOS_DE_PRECIPITACION_POLIGONOS_THIESSEN = "HTPDU_METODOS_DE_PRECIPITACION_POLIGONOS_THIESSEN";
    internal const string HTPDU_METODOS_DE_PRECIPITACION_RESUMEN = "HTPDU_METODOS_DE_PRECIPITACION_RESUMEN";
    internal const string HTPDU_METODOS_DE_PRECIPITACION_QUITAR_METODO_DE_PRECIPITACION = "HTPDU_METODOS_DE_PRECIPITACION_QUITAR_METODO_DE_PRECIPITACION";
    internal const string HTPDU_SANITARIO_LONGITUD_ACUMULADA = "HTPDU_SANITARIO_LONGITUD_ACUMULADA";
    internal const string HTPDU_SANITARIO_UNIDADES_DRENADAS = "HTPDU_SANITARIO_UNIDADES_DRENADAS";
    internal const string HTPDU_SANITARIO_CONFIGURAR = "HTPDU_SANITARIO_CONFIGURAR";
    internal const string HTPDU_SANITARIO_GASTO_PUNTUAL_SANITARIO = "HTPDU_SANITARIO_GASTO_PUNTUAL_SANITARIO";
    internal const string HTPDU_PLUVIAL_GASTO_PUNTUAL = "HTPDU_PLUVIAL_GASTO_PUNTUAL";
    internal const string HTPDU_PLUVIAL_GASTO_SIMPLIFICADO = "HTPDU_PLUVIAL_GASTO_SIMPLIFICADO";
    internal const string HTPDU_RETENCION_DETENCION_CALCULAR_VOLUMEN = "HTPDU_RETENCION_DETENCION_CALCULAR_VOLUMEN";
    internal const string HTPDU_RETENCION_DETENCION_PRE_DISEÑO = "HTPDU_RETENCION_DETENCION_PRE_DISEÑO";
    internal const string HTPDU_HERRAMIENTAS_DE_DISEÑO_CARACTERISTICAS_CONSTRUCTIVAS = "HTPDU_HERRAMIENTAS_DE_DISEÑO_CARACTERISTICAS_CONSTRUCTIVAS";
    internal const string HTPDU_HERRAMIENTAS_DE_DISEÑO_MODIFICAR_GEOMETRIA = "HTPDU_HERRAMIENTAS_DE_DISEÑO_MODIFICAR_GEOMETRIA";
    /// <summary>
    /// The registered command is the string, not the identifier: this value and the next several
    /// leave GEOMETRIA out, so the user types HTPDU_HERRAMIENTAS_DE_DISEÑO_MODIFICAR_POZOS.
    /// </summary>
    internal const string HTPDU_HERRAMIENTAS_DE_DISEÑO_MODIFICAR_GEOMETRIA_POZOS = "HTPDU_HERRAMIENTAS_DE_DISEÑO_MODIFICAR_POZOS";
    internal const string HTPDU_HERRAMIENTAS_DE_DISEÑO_MODIFICAR_GEOMETRIA_CONEXION = "HTPDU_HERRAMIENTAS_DE_DISEÑO_MODIFICAR_CONEXION";
    internal const string HTPDU_HERRAMIENTAS_DE_DISEÑO_MODIFICAR_GEOMETRIA_AGREGAR_HILERA = "HTPDU_HERRAMIENTAS_DE_DISEÑO_MODIFICAR_AGREGAR_HILERA";
    internal const string HTPDU_HERRAMIENTAS_DE_DISEÑO_MODIFICAR_GEOMETRIA_ELIMINAR_HILERA = "HTPDU_HERRAMIENTAS_DE_DISEÑO_MODIFICAR_ELIMINAR_HILERA";
    internal const string HTPDU_HERRAMIENTAS_DE_DISEÑO_MODIFICAR_GEOMETRIA_AGREGAR_CAMARA = "HTPDU_HERRAMIENTAS_DE_DISEÑO_MODIFICAR_AGREGAR_CAMARA";
    internal const string HTPDU_HERRAMIENTAS_DE_DISEÑO_MODIFICAR_GEOMETRIA_ELIMINAR_CAMARA = "HTPDU_HERRAMIENTAS_DE_DISEÑO_MODIFICAR_ELIMINAR_CAMARA";
    internal const string HTPDU_HERRAMIENTAS_DE_DISEÑO_MODIFICAR_GEOMETRIA_TAPAS = "HTPDU_HERRAMIENTAS_DE_DISEÑO_MODIFICAR_TAPAS";
    internal const string HTPDU_HERRAMIENTAS_DE_DISEÑO_MODIFICAR_GEOMETRIA_DREN = "HTPDU_HERRAMIENTAS_DE_DISEÑO_MODIFICAR_DREN";
    internal const string HTPDU_HERRAMIENTAS_DE_DISEÑO_ENTRADA_Y_SALIDA = "HTPDU_HERRAMIENTAS_DE_DISEÑO_ENTRADA_Y_SALIDA";
    internal const string HTPDU_HERRAMIENTAS_DE_DISEÑO_OBTENER_REPORTE = "HTPDU_HERRAMIENTAS_DE_DISEÑO_OBTENER_REPORTE";
    internal const string HTPDU_HERRAMIENTAS_DE_DISEÑO_CONFIGURACION = "HTPDU_HERRAMIENTAS_DE_DISEÑO_CONFIGURACION";
    internal const string HTPDU_HERRAMIENTAS_DE_DISEÑO_ELIMINAR = "HTPDU_HERRAMIENTAS_DE_DISEÑO_ELIMINAR";
    internal const string HTPDU_CALCULO_HIDRAULICO = "HTPDU_CALCULO_HIDRAULICO";
    internal const string HTPDU_PERFIL_HIDRAULICO_GENERAR_PERFIL = "HTPDU_PERFIL_HIDRAULICO_GENERAR_PERFIL";
    internal const string HTPDU_PERFIL_HIDRAULICO_CONFIGURAR_PERFIL = "HTPDU_PERFIL_HIDRAULICO_CONFIGURAR_PERFIL";
    internal const string HTPDU_PERFIL_HIDRAULICO_ELIMINAR_PERFIL = "HTPDU_PERFIL_HIDRAULICO_ELIMINAR_PERFIL";
    internal const string HTPDU_MODIFICAR_GEOMETRIA_INSERTAR_POZO_INTERIOR = "HTPDU_MODIFICAR_GEOMETRIA_INSERTAR_POZO_INTERIOR";
    internal const string HTPDU_MODIFICAR_GEOMETRIA_INSERTAR_POZO_EXTERIOR = "HTPDU_MODIFICAR_GEOMETRIA_INSERTAR_POZO_EXTERIOR";
    internal const string HTPDU_MODIFICAR_GEOMETRIA_MOVER_POZO = "HTPDU_MODIFICAR_GEOMETRIA_MOVER_POZO";
    internal const string HTPDU_MODIFICAR_GEOMETRIA_UNIR_POZOS = "HTPDU_MODIFICAR_GEOMETRIA_UNIR_POZOS";
    internal const string HTPDU_MODIFICAR_GEOMETRIA_ELIMINAR_POZO = "HTPDU_MODIFICAR_GEOMETRIA_ELIMINAR_POZO";
    internal const string HTPDU_MODIFICAR_GEOMETRIA_ELIMINAR_TRAMO = "HTPDU_MODIFICAR_GEOMETRIA_ELIMINAR_TRAMO";
    internal const string HTPDU_HERRAMIENTAS_POBLACION_DE_PROYECTO = "HTPDU_HERRAMIENTAS_POBLACION_DE_PROYECTO";
    internal const string HTPDU_HERRAMIENTAS_CURVAS_IDTR = "HTPDU_HERRAMIENTAS_CURVAS_IDTR";
    internal const string HTPDU_HERRAMIENTAS_INSERTAR_DETALLES = "HTPDU_HERRAMIENTAS_INSERTAR_DETALLES";
    internal const string HTPDU_HERRAMIENTAS_CALCULADOR_DE_CANALES = "HTPDU_HERRAMIENTAS_CALCULADOR_DE_CANALES";
    internal const string HTPDU_COTIZACIONES = "HTPDU_COTIZACIONES";
    internal const string HTPDU_COTIZACIONES_ASISTENCIA_TELEGRAM = "HTPDU_COTIZACIONES_ASISTENCIA_TELEGRAM";
    internal const string HTPDU_COTIZACIONES_ASISTENCIA_WHATSAPP = "HTPDU_COTIZACIONES_ASISTENCIA_WHATSAPP";
    internal const string HTPDU_CURSOS = "HTPDU_CURSOS";
    internal const string HTPDU_CURSOS_SANITARIO_EJERCICIO = "HTPDU_CURSOS_SANITARIO_EJERCICIO";
    internal const string HTPDU_CURSOS_SANITARIO_PRESENTACION = "HTPDU_CURSOS_SANITARIO_PRESENTACION";
    internal const string HTPDU_CURSOS_SANITARIO_1A_SESION = "HTPDU_CURSOS_SANITARIO_1A_SESION";
    internal const string HTPDU_CURSOS_SANITARIO_2A_SESION = "HTPDU_CURSOS_SANITARIO_2A_SESION";
    internal const string HTPDU_CURSOS_PLUVIAL_EJERCICIO = "HTPDU_CURSOS_PLUVIAL_EJERCICIO";
    internal const string HTPDU_CURSOS_PLUVIAL_1A_PRESENTACION = "HTPDU_CURSOS_PLUVIAL_1A_PRESENTACION";
    internal const string HTPDU_CURSOS_PLUVIAL_2A_PRESENTACION = "HTPDU_CURSOS_PLUVIAL_2A_PRESENTACION";
    internal const string HTPDU_CURSOS_PLUVIAL_1A_SESION = "HTPDU_CURSOS_PLUVIAL_1A_SESION";
    internal const string HTPDU_CURSOS_PLUVIAL_2A_SESION = "HTPDU_CURSOS_PLUVIAL_2A_SESION";

    /// <summary>
    /// Built once from Nombre when the class is first used. Being static, it is shared by all
    /// drawings, unlike the per-drawing Documento.EraseProtection that Limpiar switches off and on.
    /// </summary>
    internal static BraroMex.Overrules.EraseProtection EraseProtection = new BraroMex.Overrules.EraseProtection(Nombre);
    /// <summary>
    /// A control used only as a marshalling target. Initialize creates its handle on the thread
    /// that loads the extension, so a worker thread can later route calls back to that thread
    /// through Invoke.
    /// </summary>
    internal static WF::Control Synchronizer = new WF::Control();
    /// <summary>
    /// Holds one Documento per open drawing, kept in step by CargarDocumento and
    /// DocumentoDestruido. It is static so the static command handler and the instance handlers
    /// read the same list; the list stored is the value Registrar returns.
    /// </summary>
    internal static System.Collections.Generic.List<Documento> Documentos = BraroMex.Aplicacion.Registrar(new System.Collections.Generic.List<Documento>());

    /// <summary>
    /// A form built at construction with a null argument and reused by the test pair: HTPDU_TEST_F
    /// shows it and WriteMessagee2 calls Close on it.
    /// </summary>
    private FormularioParaCotizarRed FormularioParaCotizarRed = new FormularioParaCotizarRed(null);

    internal delegate void Delegate();
    /// <summary>
    /// Matches the signature of WriteMessagee so that method can be wrapped and handed to
    /// Synchronizer.Invoke.
    /// </summary>
    private delegate void WriteMessage(string Message);

    /// <summary>
    /// Builds a new array on each read, so every Documento created by CargarDocumento receives its
    /// own copy. Only part of the command constants appear here, in the order listed, so whatever
    /// Documento does with them applies to these names alone.
    /// </summary>
    private string[] Comandos {
      get {
        return new string[] {
          HTPDU_RIBBON,
          HTPDU_VERSION,
          HTPDU_REDES_TRAZO,
          HTPDU_REDES_RECONOCER,
          HTPDU_REDES_CONFIGURAR,
          HTPDU_REDES_ELIMINAR,
          HTPDU_POZOS_NUMERAR_POZOS,
          HTPDU_POZOS_EDITAR_NUMERACION,
          HTPDU_POZOS_INDICAR_RASANTE,
          HTPDU_POZOS_CALCULAR_RASANTE,
          HTPDU_POZOS_ETIQUETAR,
          HTPDU_POZOS_LOCALIZAR,
          HTPDU_TRAMOS_SENTIDO_DE_FLUJO,
          HTPDU_TRAMOS_INVERTIR_SENTIDO,
          HTPDU_TRAMOS_INSERTAR_CABEZA_DE_ATARJEA,
          HTPDU_TRAMOS_ELIMINAR_CABEZA_DE_ATARJEA,
          HTPDU_SANITARIO_LONGITUD_ACUMULADA,
          HTPDU_SANITARIO_UNIDADES_DRENADAS,
          HTPDU_SANITARIO_CONFIGURAR,
          HTPDU_SANITARIO_GASTO_PUNTUAL_SANITARIO,
          HTPDU_PLUVIAL_GASTO_PUNTUAL,
          HTPDU_PLUVIAL_GASTO_SIMPLIFICADO,
          HTPDU_CALCULO_HIDRAULICO,
          HTPDU_PERFIL_HIDRAULICO_GENERAR_PERFIL,
          HTPDU_PERFIL_HIDRAULICO_CONFIGURAR_PERFIL,
          HTPDU_PERFIL_HIDRAULICO_ELIMINAR_PERFIL,
          HTPDU_MODIFICAR_GEOMETRIA_INSERTAR_POZO_INTERIOR,
          HTPDU_MODIFICAR_GEOMETRIA_INSERTAR_POZO_EXTERIOR,
          HTPDU_MODIFICAR_GEOMETRIA_MOVER_POZO,
          HTPDU_MODIFICAR_GEOMETRIA_UNIR_POZOS,
          HTPDU_MODIFICAR_GEOMETRIA_ELIMINAR_POZO,
          HTPDU_HERRAMIENTAS_POBLACION_DE_PROYECTO,
          HTPDU_HERRAMIENTAS_CURVAS_IDTR,
          HTPDU_HERRAMIENTAS_INSERTAR_DETALLES,
          HTPDU_HERRAMIENTAS_CALCULADOR_DE_CANALES,
          HTPDU_CURSOS,
          HTPDU_CURSOS_SANITARIO_EJERCICIO
        };
      }
    }

    /// <summary>
    /// Finds the entry whose Equals matches the active drawing by linear search. It yields null
    /// when no drawing is active or the active one was never registered, so callers such as
    /// WriteMessagee depend on registration having happened.
    /// </summary>
    internal Documento Documento {
      get => Documentos.Find(D => D.Equals(AcMgd::Application.DocumentManager.MdiActiveDocument));
    }

    public void Initialize() {
      // Forces the handle to exist now. Without a handle, InvokeRequired reports false from any
      // thread, and WriteMessagee2 would then write directly from its worker thread instead of
      // marshalling.
      Synchronizer.CreateControl();
      // Registers whatever drawing is open at load time. If none is open, the null is ignored and
      // the Idle hook below tries again.
      CargarDocumento(AcMgd::Application.DocumentManager.MdiActiveDocument);
      // Drawings opened or created later are added as they appear.
      AcMgd::Application.DocumentManager.DocumentCreated += DocumentoCreado;
      // Entries are dropped before the drawing is destroyed, while Evento.Document can still be
      // matched through Documento.Equals.
      AcMgd::Application.DocumentManager.DocumentToBeDestroyed += DocumentoDestruido;
      AcMgd::Application.DocumentManager.DocumentToBeDestroyed += DocumentoDestruido;
      // Lets SystemVariableChanged rebuild the ribbon when the workspace changes.
      AcMgd::Application.SystemVariableChanged += SystemVariableChanged;
      // The ribbon palette set may not exist yet when the extension loads, so the ribbon is built
      // from its Load event once the set is created. After building, the command text is sent with
      // a trailing newline, which submits it like pressing Enter.
      Autodesk.AutoCAD.Ribbon.RibbonServices.RibbonPaletteSetCreated += (Objeto, Evento) => {
        Autodesk.AutoCAD.Ribbon.RibbonServices.RibbonPaletteSet.Load += (ObjetoPaleta, EventoPaleta) => {
          Ribbon.CreateRibbon(true, false);
          Dreambuild.AutoCAD.Interaction.Command("HTPSPE_RIBBON\n");
        };
      };
      // A one-shot retry: the handler removes itself, then registers the drawing active at the
      // first idle moment. CargarDocumento filters out any duplicate of the registration made
      // above.
      AcMgd::Application.Idle += CargarDocumento;
    }

    public void Terminate() {
    }

    /// <summary>
    /// Gathers every id from model space and from the layer, text style and dimension style tables.
    /// It erases those carrying extended data under Nombre, then rewrites the extended data on the
    /// RegApp record. All of this runs in one transaction, so an Autodesk runtime exception before
    /// Commit leaves the database unchanged and only the report is sent.
    /// </summary>
    private void ClearDatabase(AcDbg::Database Database) {
      try {
        using (var Transaction = Database.TransactionManager.StartTransaction()) {
          var ObjectIds = new AcDbg::ObjectIdCollection();
          var BlockTable = Transaction.GetObject(Database.BlockTableId, AcDbg::OpenMode.ForRead) as AcDbg::BlockTable;
          // Model space is opened for write although it is only enumerated here; the entities
          // themselves are opened one by one in the erase loop.
          var BlockTableRecord = Transaction.GetObject(BlockTable[AcDbg::BlockTableRecord.ModelSpace], AcDbg::OpenMode.ForWrite) as AcDbg::BlockTableRecord;
          foreach (AcDbg::ObjectId ObjectId in BlockTableRecord) {
            ObjectIds.Add(ObjectId);
          }
          var LayerTable = Transaction.GetObject(Database.LayerTableId, AcDbg::OpenMode.ForWrite) as AcDbg::LayerTable;
          foreach (AcDbg::ObjectId ObjectId in LayerTable) {
            ObjectIds.Add(ObjectId);
          }
          var TextStyleTable = Transaction.GetObject(Database.TextStyleTableId, AcDbg::OpenMode.ForWrite) as AcDbg::TextStyleTable;
          foreach (AcDbg::ObjectId ObjectId in TextStyleTable) {
            ObjectIds.Add(ObjectId);
          }
          var DimStyleTable = Transaction.GetObject(Database.DimStyleTableId, AcDbg::OpenMode.ForWrite) as AcDbg::DimStyleTable;
          foreach (AcDbg::ObjectId ObjectId in DimStyleTable) {
            ObjectIds.Add(ObjectId);
          }
          // Ids from all four sources share one collection, so entities and table records go
          // through the same test. Only objects whose GetXDataForApplication(Nombre) returns data
          // are erased.
          foreach (AcDbg::ObjectId ObjectId in ObjectIds) {
            var DBObject = Transaction.GetObject(ObjectId, AcDbg::OpenMode.ForWrite);
            if (DBObject.GetXDataForApplication(Nombre) != null) DBObject.Erase(true);
          }
          // Purge receives the whole collection, tagged or not, and per the AutoCAD API reduces it
          // in place to the ids that nothing references.
          Database.Purge(ObjectIds);
          var RegAppTable = Transaction.GetObject(Database.RegAppTableId, AcDbg::OpenMode.ForWrite) as AcDbg::RegAppTable;
          // The RegAppTable indexer expects a record named Nombre to exist. A failed lookup throws
          // before Commit, so the erasures above are discarded along with the transaction.
          var RegAppTableRecord = Transaction.GetObject(RegAppTable[Nombre], AcDbg::OpenMode.ForWrite) as AcDbg::RegAppTableRecord;
          // Extended data must start with the registered application name (DXF 1001) to be
          // accepted. It is followed here by one ASCII string entry, which replaces whatever the
          // record held before.
          RegAppTableRecord.XData = new AcDbg::ResultBuffer(
            new AcDbg::TypedValue(Convert.ToInt32(AcDbg::DxfCode.ExtendedDataRegAppName), Nombre),
            new AcDbg::TypedValue(Convert.ToInt32(AcDbg::DxfCode.ExtendedDataAsciiString), "")
          );
          Transaction.Commit();
        }
      } catch (Autodesk.AutoCAD.Runtime.Exception Exception) {
        // Autodesk runtime exceptions are reported here. By this point the using block has
        // disposed the uncommitted transaction, which aborts it.
        GALDANEX.WebService.SendException(Assembly.GetExecutingAssembly(), Exception, this);
      }
    }

    /// <summary>
    /// Ignores null and drawings already present, so calls from Initialize, DocumentCreated and the
    /// Idle hook for one drawing add one entry. For example, if drawing A was registered at load,
    /// the idle call finds A by Equals and adds nothing.
    /// </summary>
    private void CargarDocumento(Document Document) {
      if (Document != null) {
        if (!Documentos.Exists(D => D.Equals(Document))) Documentos.Add(new Documento(Document, Comandos));
      }
    }

    private void DocumentoCreado(object Objeto, DocumentCollectionEventArgs Evento) {
      CargarDocumento(Evento.Document);
    }

    /// <summary>
    /// If no entry matches, Find returns null and List.Remove(null) simply returns false, so an
    /// unregistered drawing closes without error.
    /// </summary>
    private void DocumentoDestruido(object Objeto, DocumentCollectionEventArgs Evento) {
      Documentos.Remove(Documentos.Find(D => D.Equals(Evento.Document)));
    }

    /// <summary>
    /// Unsubscribes before working so later idle events do not repeat the lookup; the registration
    /// itself is the same as in the Document overload.
    /// </summary>
    private void CargarDocumento(object Objecto, EventArgs Evento) {
      AcMgd::Application.Idle -= CargarDocumento;
      CargarDocumento(AcMgd::Application.DocumentManager.MdiActiveDocument);
    }

    /// <summary>
    /// Only a workspace switch has an effect. When RIBBONSTATE is nonzero, meaning the ribbon is on
    /// screen, the ribbon is rebuilt with both flags false. Other variables, LIGHTGLYPHDISPLAY
    /// included, fall through with no effect.
    /// </summary>
    private void SystemVariableChanged(object Objeto, SystemVariableChangedEventArgs Evento) {
      switch (Evento.Name) {
        case "WSCURRENT":
          if (Convert.ToBoolean(AcMgd::Application.GetSystemVariable("RIBBONSTATE"))) Ribbon.CreateRibbon(false, false);
          break;
        case "LIGHTGLYPHDISPLAY":
          break;
      }
    }

    [CommandMethod(HTPDU_RIBBON)]
    public void HTPDU_RIBBON_F() {
      // The product language comes from the English culture name of the product LCID, such as
      // Spanish (Mexico), and decides which localized workspace name must lead WSCURRENT. For
      // example, an English install in a workspace named 3D Modeling fails the Drafting prefix
      // test, shows the message and returns without building.
      var Idioma = new CultureInfo(SystemObjects.DynamicLinker.ProductLcid).EnglishName;
      var EspacioDeTrabajo = Convert.ToString(AcMgd::Application.GetSystemVariable("WSCURRENT"));
      if (Idioma.StartsWith("Spanish")) {
        if (!EspacioDeTrabajo.StartsWith("Dibujo")) {
          BraroMex.MyMessageBox.Show("AutoCAD " + GALDANEX.AutoCAD.CurrentVersion.ToString(), "Es necesario cambiar el espacio de trabajo a \"Dibujo y anotación\".");
          return;
        }
      } else {
        if (!EspacioDeTrabajo.StartsWith("Drafting")) {
          BraroMex.MyMessageBox.Show("AutoCAD " + GALDANEX.AutoCAD.CurrentVersion.ToString(), "You need to change the workspace to \"Drafting && Annotation\".");
          return;
        }
      }
      // Reached only when the workspace prefix matches. The flags passed here differ from the ones
      // HTPDU_CURSOS passes.
      Ribbon.CreateRibbon(true, false);
    }

    [CommandMethod(HTPDU_VERSION)]
    public void HTPDU_VERSION_F() {
      // The version comes from the file version resource of the loaded assembly. The date comes
      // from the file's last write time, formatted with the current culture's short date and time
      // patterns.
      var Version = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).FileVersion;
      var FechaHora = new FileInfo(Assembly.GetExecutingAssembly().Location).LastWriteTime;
      var Fecha = FechaHora.ToShortDateString() + " " + FechaHora.ToShortTimeString();
      new BraroMex.FormularioDeInformacion(Properties.Resources.GALDANEXLogo, "GALDANEX Rev. 3.2.22", "GALDANEX Drenaje Urbano (Ver. " + Version + ")", Fecha).ShowDialog();
    }

    /// <summary>
    /// Static, unlike its neighbours. It reads only the static Documentos list, so it needs no
    /// instance.
    /// </summary>
    [CommandMethod(HTPDU_REDES_TRAZO)]
    public static void HTPDU_REDES_TRAZO_F() {
      // Most handlers follow this shape: resolve the Documento for the active drawing and hand it
      // to a static operation. The lookup yields null if the drawing was never registered, and
      // that null is passed on unchecked.
      var Documento = Documentos.Find(D => D.Equals(AcMgd::Application.DocumentManager.MdiActiveDocument));
      Red.Trazo(Documento);
    }

    [CommandMethod(HTPDU_REDES_RECONOCER)]
    public void HTPDU_REDES_RECONOCER_F() {
      var Documento = Documentos.Find(D => D.Equals(AcMgd::Application.DocumentManager.MdiActiveDocument));
      Red.Reconocer(Documento);
    }

    [CommandMethod(HTPDU_REDES_CONFIGURAR)]
    public void HTPDU_REDES_CONFIGURAR_F() {
      var Documento = Documentos.Find(D => D.Equals(AcMgd::Application.DocumentManager.MdiActiveDocument));
      Red.Configurar(Documento);
    }

    [CommandMethod(HTPDU_REDES_ELIMINAR)]
    public void HTPDU_REDES_ELIMINAR_F() {
      var Documento = Documentos.Find(D => D.Equals(AcMgd::Application.DocumentManager.MdiActiveDocument));
      Red.Eliminar(Documento);
    }

    [CommandMethod(HTPDU_POZOS_NUMERAR_POZOS)]
    public void HTPDU_POZOS_NUMERAR_POZOS_F() {
      var Documento = Documentos.Find(D => D.Equals(AcMgd::Application.DocumentManager.MdiActiveDocument));
      // No entity is picked here; the Pozo operations in this group receive only the Documento.
      Pozo.Numerar(Documento);
    }

    [CommandMethod(HTPDU_POZOS_EDITAR_NUMERACION)]
    public void HTPDU_POZOS_EDITAR_NUMERACION_F() {
      var Documento = Documentos.Find(D => D.Equals(AcMgd::Application.DocumentManager.MdiActiveDocument));
      Pozo.EditarNumeracion(Documento);
    }

    [CommandMethod(HTPDU_POZOS_INDICAR_RASANTE)]
    public void HTPDU_POZOS_INDICAR_RASANTE_F() {
      var Documento = Documentos.Find(D => D.Equals(AcMgd::Application.DocumentManager.MdiActiveDocument));
      Pozo.IndicarRasante(Documento);
    }

    [CommandMethod(HTPDU_POZOS_CALCULAR_RASANTE)]
    public void HTPDU_POZOS_CALCULAR_RASANTE_F() {
      var Documento = Documentos.Find(D => D.Equals(AcMgd::Application.DocumentManager.MdiActiveDocument));
      Pozo.CalcularRasantes(Documento);
    }

    [CommandMethod(HTPDU_POZOS_ETIQUETAR)]
    public void HTPDU_POZOS_ETIQUETAR_F() {
      var Documento = Documentos.Find(D => D.Equals(AcMgd::Application.DocumentManager.MdiActiveDocument));
      Pozo.Etiquetar(Documento);
    }

    [CommandMethod(HTPDU_POZOS_LOCALIZAR)]
    public void HTPDU_POZOS_LOCALIZAR_F() {
      var Documento = Documentos.Find(D => D.Equals(AcMgd::Application.DocumentManager.MdiActiveDocument));
      Pozo.Localizar(Documento);
    }

    /// <summary>
    /// The name is assembled from Prefijo rather than taken from a constant, giving
    /// HTPDU_POZOS_SENTIDO_DE_FLUJO. No constant above holds that value, so searching by identifier
    /// will not find this command.
    /// </summary>
    [CommandMethod(Prefijo + "_POZOS_SENTIDO_DE_FLUJO")]
    public void HTPDU_POZOS_SENTIDO_DE_FLUJO_F() {
      var Documento = Documentos.Find(D => D.Equals(AcMgd::Application.DocumentManager.MdiActiveDocument));
      Pozo.HabilitarSentidoDeFlujo(Documento);
    }

    [CommandMethod(HTPDU_TRAMOS_SENTIDO_DE_FLUJO)]
    public void HTPDU_TRAMOS_SENTIDO_DE_FLUJO_F() {
      var Documento = Documentos.Find(D => D.Equals(AcMgd::Application.DocumentManager.MdiActiveDocument));
      // Calls Tramo.CalcularSentidoDeFlujo, while the Pozo command above calls
      // Pozo.HabilitarSentidoDeFlujo. The two commands with SENTIDO_DE_FLUJO in their names
      // therefore run different code.
      Tramo.CalcularSentidoDeFlujo(Documento);
    }

    [CommandMethod(HTPDU_TRAMOS_INVERTIR_SENTIDO)]
    public void HTPDU_TRAMOS_INVERTIR_SENTIDO_F() {
      var Documento = Documentos.Find(D => D.Equals(AcMgd::Application.DocumentManager.MdiActiveDocument));
      Tramo.InvertirSentido(Documento);
    }

    [CommandMethod(HTPDU_TRAMOS_INSERTAR_CABEZA_DE_ATARJEA)]
    public void HTPDU_TRAMOS_INSERTAR_CABEZA_DE_ATARJEA_F() {
      var Documento = Documentos.Find(D => D.Equals(AcMgd::Application.DocumentManager.MdiActiveDocument));
      Tramo.InsertarCabezaDeAtarjea(Documento);
    }

    [CommandMethod(HTPDU_TRAMOS_ELIMINAR_CABEZA_DE_ATARJEA)]
    public void HTPDU_TRAMOS_ELIMINAR_CABEZA_DE_ATARJEA_F() {
      var Documento = Documentos.Find(D => D.Equals(AcMgd::Application.DocumentManager.MdiActiveDocument));
      Tramo.EliminarCabezaDeAtarjea(Documento);
    }

    [CommandMethod(HTPDU_CUENCA_IMPORTAR_KML)]
    public void HTPDU_CUENCA_IMPORTAR_KML_F() {
      var Documento = Documentos.Find(D => D.Equals(AcMgd::Application.DocumentManager.MdiActiveDocument));
      Cuenca.Importar(Documento);
    }

    [CommandMethod(HTPDU_CUENCA_RECONOCER)]
    public void HTPDU_CUENCA_RECONOCER_F() {
      var Documento = Documentos.Find(D => D.Equals(AcMgd::Application.DocumentManager.MdiActiveDocument));
      Cuenca.Reconocer(Documento);
    }

    [CommandMethod(HTPDU_CUENCA_CONFIGURAR)]
    public void HTPDU_CUENCA_CONFIGURAR_F() {
      var Documento = Documentos.Find(D => D.Equals(AcMgd::Application.DocumentManager.MdiActiveDocument));
      // The CONFIGURAR command runs Cuenca.Modificar. The names differ, so trace it by method
      // rather than by command name.
      Cuenca.Modificar(Documento);
    }

    [CommandMethod(HTPDU_CUENCA_ELIMINAR)]
    public void HTPDU_CUENCA_ELIMINAR_F() {
      var Documento = Documentos.Find(D => D.Equals(AcMgd::Application.DocumentManager.MdiActiveDocument));
      Cuenca.Eliminar(Documento);
    }

    [CommandMethod(HTPDU_ESTACIONES_INSERTAR_MODIFICAR)]
    public void HTPDU_ESTACIONES_INSERTAR_MODIFICAR_F() {
      var Documento = Documentos.Find(D => D.Equals(AcMgd::Application.DocumentManager.MdiActiveDocument));
      // Insertion and modification share one entry point on NubeDeEstaciones.
      NubeDeEstaciones.InsertarEstaciones(Documento);
    }

    [CommandMethod(HTPDU_ESTACIONES_CONFIGURAR)]
    public void HTPDU_ESTACIONES_CONFIGURAR_F() {
      var Documento = Documentos.Find(D => D.Equals(AcMgd::Application.DocumentManager.MdiActiveDocument));
      NubeDeEstaciones.Configurar(Documento);
    }

    [CommandMethod(HTPDU_ESTACIONES_ELIMINAR_ESTACION)]
    public void HTPDU_ESTACIONES_ELIMINAR_ESTACION_F() {
      var Documento = Documentos.Find(D => D.Equals(AcMgd::Application.DocumentManager.MdiActiveDocument));
      // ELIMINAR_ESTACION and ELIMINAR map to two separate methods, EliminarEstacion and Eliminar.
      NubeDeEstaciones.EliminarEstacion(Documento);
    }

    [CommandMethod(HTPDU_ESTACIONES_ELIMINAR)]
    public void HTPDU_ESTACIONES_ELIMINAR_F() {
      var Documento = Documentos.Find(D => D.Equals(AcMgd::Application.DocumentManager.MdiActiveDocument));
      NubeDeEstaciones.Eliminar(Documento);
    }

    [CommandMethod(HTPDU_IDF)]
    public void HTPDU_IDF_F() {
      var Documento = Documentos.Find(D => D.Equals(AcMgd::Application.DocumentManager.MdiActiveDocument));
      // The selection helpers return a tuple whose Item1 is the picked object or null, and null
      // ends the command before any form opens. The form receives both the station and its
      // NubeDeEstaciones.
      var Seleccion = Documento.SeleccionaEstacion("Seleccione una estación:", "Debe seleccionar una estación:", null, "");
      if (Seleccion.Item1 == null) return;
      var Estacion = Seleccion.Item1;
      new FormularioParaIDF(Estacion.NubeDeEstaciones, Estacion).ShowDialog();
    }

    [CommandMethod(HTPDU_METODOS_DE_PRECIPITACION_ESTACION)]
    public void HTPDU_METODOS_DE_PRECIPITACION_ESTACION_F() {
      var Documento = Documentos.Find(D => D.Equals(AcMgd::Application.DocumentManager.MdiActiveDocument));
      Cuenca.MetodoDePrecipitacionPorEstacion(Documento);
    }

    [CommandMethod(HTPDU_METODOS_DE_PRECIPITACION_POLIGONOS_THIESSEN)]
    public void HTPDU_METODOS_DE_PRECIPITACION_POLIGONOS_THIESSEN_F() {
      var Documento = Documentos.Find(D => D.Equals(AcMgd::Application.DocumentManager.MdiActiveDocument));
      Cuenca.MetodoDePrecipitacionPorPoligonosDeThiessen(Documento);
    }

    [CommandMethod(HTPDU_METODOS_DE_PRECIPITACION_RESUMEN)]
    public void HTPDU_METODOS_DE_PRECIPITACION_RESUMEN_F() {
      var Documento = Documentos.Find(D => D.Equals(AcMgd::Application.DocumentManager.MdiActiveDocument));
      // No pick is needed: the summary form is built from the whole Documento.
      var Formulario = new FormularioParaResumenDePrecipitaciones(Documento);
      Formulario.ShowDialog();
    }

    [CommandMethod(HTPDU_METODOS_DE_PRECIPITACION_QUITAR_METODO_DE_PRECIPITACION)]
    public void HTPDU_METODOS_DE_PRECIPITACION_QUITAR_METODO_DE_PRECIPITACION_F() {
      var Documento = Documentos.Find(D => D.Equals(AcMgd::Application.DocumentManager.MdiActiveDocument));
      Cuenca.QuitarMetodoDePrecipitacion(Documento);
    }

    [CommandMethod(HTPDU_SANITARIO_LONGITUD_ACUMULADA)]
    public void HTPDU_SANITARIO_LONGITUD_ACUMULADA_F() {
      var Documento = Documentos.Find(D => D.Equals(AcMgd::Application.DocumentManager.MdiActiveDocument));
      // Picking any element of a network identifies its Red; the form is built for that Red and
      // shown modally.
      var Seleccion = Documento.SeleccionaRed("Selecciona cualquier elemento de la Red: ", "Debe seleccionar cualquier elemento de la Red:", null, "");
      if (Seleccion.Item1 == null) return;
      var RedSeleccionada = Seleccion.Item1;
      var Formulario = new FormularioParaLongitudAcumulada(RedSeleccionada);
      Formulario.ShowDialog();
    }

    [CommandMethod(HTPDU_SANITARIO_UNIDADES_DRENADAS)]
    public void HTPDU_SANITARIO_UNIDADES_DRENADAS_F() {
      var Documento = Documentos.Find(D => D.Equals(AcMgd::Application.DocumentManager.MdiActiveDocument));
      Tramo.IndicarUnidadesDrenadas(Documento);
    }

    /// <summary>
    /// Loops around one form instance, reopening it after each pass. Yes starts tramo picking, OK
    /// refreshes the chosen Red and ends, Cancel ends without refreshing, and any other result
    /// shows the form again.
    /// </summary>
    [CommandMethod(HTPDU_SANITARIO_CONFIGURAR)]
    public void HTPDU_SANITARIO_CONFIGURAR_F() {
      var Documento = Documentos.Find(D => D.Equals(AcMgd::Application.DocumentManager.MdiActiveDocument));
      var SeleccionDeRed = Documento.SeleccionaRed("Selecciona cualquier elemento de la Red: ", "Debe seleccionar cualquier elemento de la Red:", null, "");
      if (SeleccionDeRed.Item1 == null) return;
      var RedSeleccionada = SeleccionDeRed.Item1;
      var Formulario = new FormularioParaConfiguracionDeApotacionesSanitarias(RedSeleccionada);
      var Terminado = false;
      do {
        switch (Formulario.ShowDialog()) {
          case WF::DialogResult.Yes:
            while (true) {
              // Picking repeats until the user picks nothing, which breaks back to the form.
              var SeleccionDeTramo = Documento.SeleccionaTramo("Seleccione un Tramo:", "Debe seleccionar un Tramo:", null, "");
              if (SeleccionDeTramo.Item1 == null) break;
              var TramoSeleccionado = SeleccionDeTramo.Item1;
              // A tramo touching a regulation well at either end ends the whole command, not just
              // the picking loop, so the form is not reopened and the Red is not refreshed. The
              // null-coalescing takes the initial well's record and falls back to the final well's
              // only when the first is null.
              if (TramoSeleccionado.PozoInicial.TienePozoDeRegulacion || TramoSeleccionado.PozoFinal.TienePozoDeRegulacion) {
                var PozoDeRegulacion = TramoSeleccionado.PozoInicial.PozoDeRegulacion ?? TramoSeleccionado.PozoFinal.PozoDeRegulacion;
                BraroMex.MyMessageBox.Show("Tramo", "El Tramo [" + TramoSeleccionado.Id + "] esta conectado al Sistema de Regulación [" + PozoDeRegulacion.SistemaDeRegulacion.Sufijo + "]." + BraroMex.MyMessageBox.NewLineX2 + "No se permite Asignar Dotaciones.", BraroMex.MyMessageBoxIcon.Error);
                return;
              }
              // A tramo with zero drained units gets a warning and the loop asks for another
              // tramo. The density prompt is offered only when the count is nonzero.
              if (TramoSeleccionado.UnidadesDrenadas == 0d) {
                BraroMex.MyMessageBox.Show("Red", "Es necesario indicar Unidades Drenadas.", BraroMex.MyMessageBoxIcon.Warning);
              } else {
                // The tramo stays highlighted while the number prompt is open, and its current
                // HabitantesPorUnidadesDrenadas is offered as the default.
                TramoSeleccionado.Seleccionar();
                var Resultado = Documento.IndicaNumero("Indique Densidad o", TramoSeleccionado.HabitantesPorUnidadesDrenadas, false, null, "");
                // Only an OK status stores the value and turns on the drained-units display. Any
                // other status clears the highlight and returns to the form, skipping the label
                // refresh below.
                if (Resultado.Status == AcUndo::PromptStatus.OK) {
                  TramoSeleccionado.HabitantesPorUnidadesDrenadas = Resultado.Value;
                  TramoSeleccionado.MostrarUnidadesDrenadas = true;
                } else {
                  TramoSeleccionado.Deseleccionar();
                  break;
                }
                TramoSeleccionado.Deseleccionar();
                // After a value is stored, the highlight is cleared and the tramo's property
                // labels are refreshed before the next pick.
                TramoSeleccionado.EtiquetasDePropiedades.Actualizar(true, false);
              }
            }
            break;
          case WF::DialogResult.OK:
            // The Red-wide Actualizar runs only on OK. Cancel keeps the values already stored on
            // tramos during Yes passes but skips this refresh.
            RedSeleccionada.Actualizar(true, false);
            Terminado = true;
            break;
          case WF::DialogResult.Cancel:
            Terminado = true;
            break;
        }
      } while (!Terminado);
    }

    [CommandMethod(HTPDU_SANITARIO_GASTO_PUNTUAL_SANITARIO)]
    public void HTPDU_SANITARIO_GASTO_PUNTUAL_SANITARIO_F() {
      var Documento = Documentos.Find(D => D.Equals(AcMgd::Application.DocumentManager.MdiActiveDocument));
      Tramo.IndicarGastoPuntualSanitario(Documento);
    }

    [CommandMethod(HTPDU_PLUVIAL_GASTO_PUNTUAL)]
    public void HTPDU_PLUVIAL_GASTO_PUNTUAL_F() {
      var Documento = Documentos.Find(D => D.Equals(AcMgd::Application.DocumentManager.MdiActiveDocument));
      // Keeps prompting until a pick is cancelled or empty. Each pick is dispatched by its runtime
      // type, and an object that is neither Cuenca nor Tramo is ignored and the prompt returns.
      while (true) {
        var Seleccion = Documento.SeleccionaTramoOCuenca("Seleccione un Tramo, o una Cuenca:", "Debe seleccionar un Tramo, o una Cuenca:", null, "");
        if (Seleccion.Item1 == null) return;
        if (Seleccion.Item1 is Cuenca) Cuenca.IndicarGastoPuntualPluvial(Documento, Seleccion.Item1 as Cuenca);
        else if (Seleccion.Item1 is Tramo) Tramo.IndicarGastoPuntualPluvial(Documento, Seleccion.Item1 as Tramo);
      }
    }

    [CommandMethod(HTPDU_PLUVIAL_GASTO_SIMPLIFICADO)]
    public void HTPDU_PLUVIAL_GASTO_SIMPLIFICADO_F() {
      var Documento = Documentos.Find(D => D.Equals(AcMgd::Application.DocumentManager.MdiActiveDocument));
      Tramo.IndicarGastoSimplificadoPluvial(Documento);
    }

    [CommandMethod(HTPDU_RETENCION_DETENCION_CALCULAR_VOLUMEN)]
    public void HTPDU_RETENCION_DETENCION_CALCULAR_VOLUMEN_F() {
      var Documento = Documentos.Find(D => D.Equals(AcMgd::Application.DocumentManager.MdiActiveDocument));
      // Unlike the point-flow command, this takes a single pick; its runtime type chooses between
      // the Tramo and Cuenca versions.
      var Seleccion = Documento.SeleccionaTramoOCuenca("Seleccione un Tramo, o una Cuenca:", "Debe seleccionar un Tramo, o una Cuenca:", null, "");
      if (Seleccion.Item1 == null) return;
      if (Seleccion.Item1 is Tramo) Tramo.CalculoDeVolumenDeRegulacion(Documento, Seleccion.Item1 as Tramo);
      else if (Seleccion.Item1 is Cuenca) Cuenca.CalculoDeVolumenDeRegulacion(Documento, Seleccion.Item1 as Cuenca);
    }

    [CommandMethod(HTPDU_RETENCION_DETENCION_PRE_DISEÑO)]
    public void HTPDU_RETENCION_DETENCION_PRE_DISEÑO_F() {
      var Documento = Documentos.Find(D => D.Equals(AcMgd::Application.DocumentManager.MdiActiveDocument));
      // Same single-pick dispatch as the volume command, routed to the two PreDiseño methods.
      var Seleccion = Documento.SeleccionaTramoOCuenca("Seleccione un Tramo, o una Cuenca:", "Debe seleccionar un Tramo, o una Cuenca:", null, "");
      if (Seleccion.Item1 == null) return;
      if (Seleccion.Item1 is Tramo) Tramo.PreDiseño(Documento, Seleccion.Item1 as Tramo);
      else if (Seleccion.Item1 is Cuenca) Cuenca.PreDiseño(Documento, Seleccion.Item1 as Cuenca);
    }

    [CommandMethod(HTPDU_HERRAMIENTAS_DE_DISEÑO_CARACTERISTICAS_CONSTRUCTIVAS)]
    public void HTPDU_HERRAMIENTAS_DE_DISEÑO_CARACTERISTICAS_CONSTRUCTIVAS_F() {
      var Documento = Documentos.Find(D => D.Equals(AcMgd::Application.DocumentManager.MdiActiveDocument));
      // The design tools from here on pass the Documento to static SistemaDeRegulacion operations,
      // one per geometry edit.
      SistemaDeRegulacion.CaracteristicasConstructivas(Documento);
    }

    [CommandMethod(HTPDU_HERRAMIENTAS_DE_DISEÑO_MODIFICAR_GEOMETRIA)]
    public void HTPDU_HERRAMIENTAS_DE_DISEÑO_MODIFICAR_GEOMETRIA_F() {
      var Documento = Documentos.Find(D => D.Equals(AcMgd::Application.DocumentManager.MdiActiveDocument));
      SistemaDeRegulacion.ModificarGeometria(Documento);
    }

    [CommandMethod(HTPDU_HERRAMIENTAS_DE_DISEÑO_MODIFICAR_GEOMETRIA_POZOS)]
    public void HTPDU_HERRAMIENTAS_DE_DISEÑO_MODIFICAR_GEOMETRIA_POZOS_F() {
      var Documento = Documentos.Find(D => D.Equals(AcMgd::Application.DocumentManager.MdiActiveDocument));
      SistemaDeRegulacion.ModificarGeometriaPozos(Documento);
    }

    [CommandMethod(HTPDU_HERRAMIENTAS_DE_DISEÑO_MODIFICAR_GEOMETRIA_CONEXION)]
    public void HTPDU_HERRAMIENTAS_DE_DISEÑO_MODIFICAR_GEOMETRIA_CONEXION_F() {
      var Documento = Documentos.Find(D => D.Equals(AcMgd::Application.DocumentManager.MdiActiveDocument));
      SistemaDeRegulacion.ModificarGeometriaConexion(Documento);
    }

    [CommandMethod(HTPDU_HERRAMIENTAS_DE_DISEÑO_MODIFICAR_GEOMETRIA_AGREGAR_HILERA)]
    public void HTPDU_HERRAMIENTAS_DE_DISEÑO_MODIFICAR_GEOMETRIA_AGREGAR_HILERA_F() {
      var Documento = Documentos.Find(D => D.Equals(AcMgd::Application.DocumentManager.MdiActiveDocument));
      SistemaDeRegulacion.ModificarGeometriaAgregarHilera(Documento);
    }

    [CommandMethod(HTPDU_HERRAMIENTAS_DE_DISEÑO_MODIFICAR_GEOMETRIA_ELIMINAR_HILERA)]
    public void HTPDU_HERRAMIENTAS_DE_DISEÑO_MODIFICAR_GEOMETRIA_ELIMINAR_HILERA_F() {
      var Documento = Documentos.Find(D => D.Equals(AcMgd::Application.DocumentManager.MdiActiveDocument));
      SistemaDeRegulacion.ModificarGeometriaEliminarHilera(Documento);
    }

    [CommandMethod(HTPDU_HERRAMIENTAS_DE_DISEÑO_MODIFICAR_GEOMETRIA_AGREGAR_CAMARA)]
    public void HTPDU_HERRAMIENTAS_DE_DISEÑO_MODIFICAR_GEOMETRIA_AGREGAR_CAMARA_F() {
      var Documento = Documentos.Find(D => D.Equals(AcMgd::Application.DocumentManager.MdiActiveDocument));
      SistemaDeRegulacion.ModificarGeometriaAgregarCamara(Documento);
    }

    [CommandMethod(HTPDU_HERRAMIENTAS_DE_DISEÑO_MODIFICAR_GEOMETRIA_DREN)]
    public void HTPDU_HERRAMIENTAS_DE_DISEÑO_MODIFICAR_GEOMETRIA_DREN_F() {
      var Documento = Documentos.Find(D => D.Equals(AcMgd::Application.DocumentManager.MdiActiveDocument));
      SistemaDeRegulacion.ModificarGeometriaDren(Documento);
    }

    [CommandMethod(HTPDU_HERRAMIENTAS_DE_DISEÑO_ENTRADA_Y_SALIDA)]
    public void HTPDU_HERRAMIENTAS_DE_DISEÑO_ENTRADA_Y_SALIDA_F() {
      var Documento = Documentos.Find(D => D.Equals(AcMgd::Application.DocumentManager.MdiActiveDocument));
      // The form is built once for the picked system and reopened until OK or Cancel. Both of
      // those rebuild the trunk lines with ActualizarTroncales(null, null) before ending.
      var Seleccion = Documento.SeleccionaSistemaDeRegulacion("Seleccione cualquier elemento del sistema de regulación:", "Debe seleccionar cualquier elemento del sistema de regulación:", null, "");
      if (Seleccion.Item1 == null) return;
      var Sistema = Seleccion.Item1;
      var Formulario = new FormularioParaSistemaDeRegulacionEntradaSalida(Sistema);
      var Terminado = false;
      while (!Terminado) {
        switch (Formulario.ShowDialog()) {
          case WF::DialogResult.OK:
            Terminado = true;
            Sistema.ActualizarTroncales(null, null);
            break;
          case WF::DialogResult.Cancel:
            Terminado = true;
            Sistema.ActualizarTroncales(null, null);
            break;
          case WF::DialogResult.Yes:
            // The loop body is empty: each call inserts one connection and returns whether to
            // continue. Insertion repeats until a call returns false, and then the form reappears.
            while (SistemaDeRegulacion.Hilera.ModificarGeometriaInsertarConexion(Documento, Formulario)) {
            }
            break;
        }
      }
    }

    [CommandMethod(HTPDU_HERRAMIENTAS_DE_DISEÑO_OBTENER_REPORTE)]
    public void HTPDU_HERRAMIENTAS_DE_DISEÑO_OBTENER_REPORTE_F() {
      var Documento = Documentos.Find(D => D.Equals(AcMgd::Application.DocumentManager.MdiActiveDocument));
      SistemaDeRegulacion.GenerarReporte(Documento);
    }

    [CommandMethod(HTPDU_HERRAMIENTAS_DE_DISEÑO_CONFIGURACION)]
    public void HTPDU_HERRAMIENTAS_DE_DISEÑO_CONFIGURACION_F() {
      var Documento = Documentos.Find(D => D.Equals(AcMgd::Application.DocumentManager.MdiActiveDocument));
      SistemaDeRegulacion.Configurar(Documento);
    }

    [CommandMethod(HTPDU_HERRAMIENTAS_DE_DISEÑO_ELIMINAR)]
    public void HTPDU_HERRAMIENTAS_DE_DISEÑO_ELIMINAR_F() {
      var Documento = Documentos.Find(D => D.Equals(AcMgd::Application.DocumentManager.MdiActiveDocument));
      SistemaDeRegulacion.Eliminar(Documento);
    }

    [CommandMethod(HTPDU_CALCULO_HIDRAULICO)]
    public void HTPDU_CALCULO_HIDRAULICO_F() {
      var Documento = Documentos.Find(D => D.Equals(AcMgd::Application.DocumentManager.MdiActiveDocument));
      // HTPDU_COTIZACIONES later checks CalculoHidraulicoHabilitadoCompleto on a Red before it can
      // be quoted.
      Red.CalculoHidraulico(Documento);
    }

    /// <summary>
    /// AutoCAD registers handlers by attribute, so these three method names need not follow the _F
    /// pattern to be found.
    /// </summary>
    [CommandMethod(HTPDU_PERFIL_HIDRAULICO_GENERAR_PERFIL)]
    public void GenerarPerfil() {
      var Documento = Documentos.Find(D => D.Equals(AcMgd::Application.DocumentManager.MdiActiveDocument));
      Perfil.GenerarPerfil(Documento);
    }

    [CommandMethod(HTPDU_PERFIL_HIDRAULICO_CONFIGURAR_PERFIL)]
    public void ModificarPerfil() {
      var Documento = Documentos.Find(D => D.Equals(AcMgd::Application.DocumentManager.MdiActiveDocument));
      Perfil.Configurar(Documento);
    }

    [CommandMethod(HTPDU_PERFIL_HIDRAULICO_ELIMINAR_PERFIL)]
    public void EliminarPerfil() {
      var Documento = Documentos.Find(D => D.Equals(AcMgd::Application.DocumentManager.MdiActiveDocument));
      Perfil.EliminarPerfil(Documento);
    }

    [CommandMethod(HTPDU_MODIFICAR_GEOMETRIA_INSERTAR_POZO_INTERIOR)]
    public void HTPDU_MODIFICAR_GEOMETRIA_INSERTAR_POZO_INTERIOR_F() {
      var Documento = Documentos.Find(D => D.Equals(AcMgd::Application.DocumentManager.MdiActiveDocument));
      Pozo.InsertarInterior(Documento);
    }

    [CommandMethod(HTPDU_MODIFICAR_GEOMETRIA_INSERTAR_POZO_EXTERIOR)]
    public void HTPDU_MODIFICAR_GEOMETRIA_INSERTAR_POZO_EXTERIOR_F() {
      var Documento = Documentos.Find(D => D.Equals(AcMgd::Application.DocumentManager.MdiActiveDocument));
      // The exterior insertion calls InsertarExteriorV2, not a method named InsertarExterior.
      Pozo.InsertarExteriorV2(Documento);
    }

    [CommandMethod(HTPDU_MODIFICAR_GEOMETRIA_MOVER_POZO)]
    public void HTPDU_MODIFICAR_GEOMETRIA_MOVER_POZO_F() {
      var Documento = Documentos.Find(D => D.Equals(AcMgd::Application.DocumentManager.MdiActiveDocument));
      Pozo.Mover(Documento);
    }

    [CommandMethod(HTPDU_MODIFICAR_GEOMETRIA_UNIR_POZOS)]
    public void HTPDU_MODIFICAR_GEOMETRIA_UNIR_POZOS_F() {
      var Documento = Documentos.Find(D => D.Equals(AcMgd::Application.DocumentManager.MdiActiveDocument));
      Pozo.Unir(Documento);
    }

    [CommandMethod(HTPDU_MODIFICAR_GEOMETRIA_ELIMINAR_POZO)]
    public void HTPDU_MODIFICAR_GEOMETRIA_ELIMINAR_POZO_F() {
      var Documento = Documentos.Find(D => D.Equals(AcMgd::Application.DocumentManager.MdiActiveDocument));
      Pozo.Eliminar(Documento);
    }

    [CommandMethod(HTPDU_MODIFICAR_GEOMETRIA_ELIMINAR_TRAMO)]
    public void HTPDU_MODIFICAR_GEOMETRIA_ELIMINAR_TRAMO_F() {
      var Documento = Documentos.Find(D => D.Equals(AcMgd::Application.DocumentManager.MdiActiveDocument));
      Tramo.Eliminar(Documento);
    }

    [CommandMethod(HTPDU_HERRAMIENTAS_POBLACION_DE_PROYECTO)]
    public void HTPDU_HERRAMIENTAS_POBLACION_DE_PROYECTO_F() {
      // Needs no drawing: the population form opens with a null argument and without any Documento
      // lookup.
      new FormularioParaCalculoDePoblacion(null).ShowDialog();
    }

    [CommandMethod(HTPDU_HERRAMIENTAS_INSERTAR_DETALLES)]
    public void HTPDU_HERRAMIENTAS_INSERTAR_DETALLES_F() {
      var Documento = Documentos.Find(D => D.Equals(AcMgd::Application.DocumentManager.MdiActiveDocument));
      var Formulario = new FormularioParaDetallesSanitarios();
      // Only OK continues. The chosen file path is handed with INSERT to Documento.Comando, and
      // Autodesk runtime exceptions from that call are reported rather than shown.
      if (Formulario.ShowDialog() != WF::DialogResult.OK) return;
      try {
        Documento.Comando(new object[] { "INSERT", Formulario.Archivo });
      } catch (Autodesk.AutoCAD.Runtime.Exception Exception) {
        GALDANEX.WebService.SendException(Assembly.GetExecutingAssembly(), Exception, this);
      }
    }

    [CommandMethod(HTPDU_HERRAMIENTAS_CALCULADOR_DE_CANALES)]
    public void HTPDU_HERRAMIENTAS_CALCULADOR_DE_CANALES_F() {
      // Another drawing-free tool, opened modally.
      new FormularioParaCalculoCanalesPluvial().ShowDialog();
    }

    [CommandMethod(HTPDU_COTIZACIONES)]
    public void HTPDU_COTIZACIONES_F() {
      var Documento = Documentos.Find(D => D.Equals(AcMgd::Application.DocumentManager.MdiActiveDocument));
      // The prompt's keywords are the ones the switch below reads.
      var Resultado = Documento.IndicaPalabra("¿Que deseas realizar?", new string[] { "Red", "Independiente" }, "Red");
      // A cancelled keyword prompt ends the command before any selection.
      if (Resultado.Status != AcUndo::PromptStatus.OK) return;
      switch (Resultado.StringResult) {
        case "Red":
          var Seleccion = Documento.SeleccionaRed("Seleccione una Red:", "Debe seleccionar una Red:", null, "");
          if (Seleccion.Item1 == null) return;
          var RedSeleccionada = Seleccion.Item1;
          // Quoting a Red requires its hydraulic calculation to be complete. Otherwise a warning
          // is shown and no form opens.
          if (!RedSeleccionada.CalculoHidraulicoHabilitadoCompleto) {
            BraroMex.MyMessageBox.Show("Cotización", "Es necesario aplicar un Cálculo Hidráulico a la Red.", BraroMex.MyMessageBoxIcon.Warning);
            return;
          }
          var FormularioDeRed = new FormularioParaCotizarRed(RedSeleccionada);
          FormularioDeRed.ShowDialog();
          break;
        case "Independiente":
          // The independent quote uses the same form class with no Red.
          var FormularioIndependiente = new FormularioParaCotizarRed(null);
          FormularioIndependiente.ShowDialog();
          break;
      }
    }

    [CommandMethod(HTPDU_CURSOS)]
    public void HTPDU_CURSOS_F() {
      // Builds the ribbon with the second flag true and skips the workspace check that
      // HTPDU_RIBBON performs.
      Ribbon.CreateRibbon(true, true);
    }

    /// <summary>
    /// NoHistory keeps the command out of the repeat-last-command history, and NoUndoMarker adds no
    /// undo mark. The command writes a file to disk rather than changing the current drawing's
    /// database.
    /// </summary>
    [CommandMethod(HTPDU_CURSOS_SANITARIO_EJERCICIO, CommandFlags.NoHistory | CommandFlags.NoUndoMarker)]
    public void HTPDU_CURSOS_SANITARIO_EJERCICIO_F() {
      try {
        var SaveFileDialog = new WF::SaveFileDialog();
        // Filter entries come in description|pattern pairs: the first pair offers DWG files and
        // the second offers all files.
        SaveFileDialog.Filter = "*.dwg;|*.dwg;|Todos los archivos(*.*)|*.*";
        SaveFileDialog.Title = "Guardar";
        SaveFileDialog.FileName = "Ejercicio Sanitario.dwg";
        if (SaveFileDialog.ShowDialog() != WF::DialogResult.OK) return;
        // FileMode.Create overwrites any existing file at the chosen path. The resource name is
        // the project default namespace plus the folder path and file name of the embedded file,
        // so moving or renaming that file means changing this string. For an unknown name,
        // GetManifestResourceStream returns null.
        var Archivo = new FileStream(SaveFileDialog.FileName, FileMode.Create, FileAccess.Write);
        Assembly.GetExecutingAssembly().GetManifestResourceStream("ZenviTo.Resources.Cursos.EjercicioSanitario.dwg").CopyTo(Archivo);
        // The stream is closed before Open so the copied bytes are flushed and the file is not
        // held open while AutoCAD reads it.
        Archivo.Close();
        // Open loads the copy and the assignment makes it the active drawing. Opening raises
        // DocumentCreated, so DocumentoCreado registers the new drawing in Documentos.
        AcMgd::Application.DocumentManager.MdiActiveDocument = AcMgd::Application.DocumentManager.Open(SaveFileDialog.FileName);
      } catch (Autodesk.AutoCAD.Runtime.Exception Exception) {
        GALDANEX.WebService.SendException(Assembly.GetExecutingAssembly(), Exception, this);
      }
    }

    [CommandMethod(HTPDU_CURSOS_SANITARIO_PRESENTACION, CommandFlags.NoHistory | CommandFlags.NoUndoMarker)]
    public void HTPDU_CURSOS_SANITARIO_PRESENTACION_F() {
      try {
        var SaveFileDialog = new WF::SaveFileDialog();
        SaveFileDialog.Filter = "*.pdf;|*.pdf;|Todos los archivos(*.*)|*.*";
        SaveFileDialog.Title = "Guardar";
        SaveFileDialog.FileName = "Presentación Sanitario.pdf";
        if (SaveFileDialog.ShowDialog() != WF::DialogResult.OK) return;
        var Archivo = new FileStream(SaveFileDialog.FileName, FileMode.Create, FileAccess.Write);
        Assembly.GetExecutingAssembly().GetManifestResourceStream("ZenviTo.Resources.Cursos.PresentacionSanitario.pdf").CopyTo(Archivo);
        Archivo.Close();
        // Hands the PDF path to Process.Start, which opens it with the program associated with PDF
        // files when shell execution is in effect.
        Process.Start(SaveFileDialog.FileName);
      } catch (Autodesk.AutoCAD.Runtime.Exception Exception) {
        GALDANEX.WebService.SendException(Assembly.GetExecutingAssembly(), Exception, this);
      }
    }

    [CommandMethod(HTPDU_CURSOS_SANITARIO_1A_SESION, CommandFlags.NoHistory | CommandFlags.NoUndoMarker)]
    public void HTPDU_CURSOS_SANITARIO_1A_SESION_F() {
      // Opens a web address in the default browser through the shell association; nothing in the
      // drawing changes.
      Process.Start("https://www.youtube.com/watch?v=TG9NVuqX-gI");
    }

    [CommandMethod(HTPDU_CURSOS_SANITARIO_2A_SESION, CommandFlags.NoHistory | CommandFlags.NoUndoMarker)]
    public void HTPDU_CURSOS_SANITARIO_2A_SESION_F() {
      Process.Start("https://www.youtube.com/watch?v=7Hl1z8h_HWE");
    }

    /// <summary>
    /// Same steps as the sanitary exercise, using the pluvial drawing resource and its default file
    /// name.
    /// </summary>
    [CommandMethod(HTPDU_CURSOS_PLUVIAL_EJERCICIO, CommandFlags.NoHistory | CommandFlags.NoUndoMarker)]
    public void HTPDU_CURSOS_PLUVIAL_EJERCICIO_F() {
      try {
        var SaveFileDialog = new WF::SaveFileDialog();
        SaveFileDialog.Filter = "*.dwg;|*.dwg;|Todos los archivos(*.*)|*.*";
        SaveFileDialog.Title = "Guardar";
        SaveFileDialog.FileName = "Ejercicio Pluvial.dwg";
        if (SaveFileDialog.ShowDialog() != WF::DialogResult.OK) return;
        var Archivo = new FileStream(SaveFileDialog.FileName, FileMode.Create, FileAccess.Write);
        Assembly.GetExecutingAssembly().GetManifestResourceStream("ZenviTo.Resources.Cursos.EjercicioPluvial.dwg").CopyTo(Archivo);
        Archivo.Close();
        AcMgd::Application.DocumentManager.MdiActiveDocument = AcMgd::Application.DocumentManager.Open(SaveFileDialog.FileName);
      } catch (Autodesk.AutoCAD.Runtime.Exception Exception) {
        GALDANEX.WebService.SendException(Assembly.GetExecutingAssembly(), Exception, this);
      }
    }

    /// <summary>
    /// Same steps as the sanitary presentation, using the first pluvial PDF resource.
    /// </summary>
    [CommandMethod(HTPDU_CURSOS_PLUVIAL_1A_PRESENTACION, CommandFlags.NoHistory | CommandFlags.NoUndoMarker)]
    public void HTPDU_CURSOS_PLUVIAL_1A_PRESENTACION_F() {
      try {
        var SaveFileDialog = new WF::SaveFileDialog();
        SaveFileDialog.Filter = "*.pdf;|*.pdf;|Todos los archivos(*.*)|*.*";
        SaveFileDialog.Title = "Guardar";
        SaveFileDialog.FileName = "Presentación Pluvial I.pdf";
        if (SaveFileDialog.ShowDialog() != WF::DialogResult.OK) return;
        var Archivo = new FileStream(SaveFileDialog.FileName, FileMode.Create, FileAccess.Write);
        Assembly.GetExecutingAssembly().GetManifestResourceStream("ZenviTo.Resources.Cursos.PresentacionPluvialI.pdf").CopyTo(Archivo);
        Archivo.Close();
        Process.Start(SaveFileDialog.FileName);
      } catch (Autodesk.AutoCAD.Runtime.Exception Exception) {
        GALDANEX.WebService.SendException(Assembly.GetExecutingAssembly(), Exception, this);
      }
    }

    /// <summary>
    /// Same steps again, using the second pluvial PDF resource.
    /// </summary>
    [CommandMethod(HTPDU_CURSOS_PLUVIAL_2A_PRESENTACION, CommandFlags.NoHistory | CommandFlags.NoUndoMarker)]
    public void HTPDU_CURSOS_PLUVIAL_2A_PRESENTACION_F() {
      try {
        var SaveFileDialog = new WF::SaveFileDialog();
        SaveFileDialog.Filter = "*.pdf;|*.pdf;|Todos los archivos(*.*)|*.*";
        SaveFileDialog.Title = "Guardar";
        SaveFileDialog.FileName = "Presentación Pluvial II.pdf";
        if (SaveFileDialog.ShowDialog() != WF::DialogResult.OK) return;
        var Archivo = new FileStream(SaveFileDialog.FileName, FileMode.Create, FileAccess.Write);
        Assembly.GetExecutingAssembly().GetManifestResourceStream("ZenviTo.Resources.Cursos.PresentacionPluvialII.pdf").CopyTo(Archivo);
        Archivo.Close();
        Process.Start(SaveFileDialog.FileName);
      } catch (Autodesk.AutoCAD.Runtime.Exception Exception) {
        GALDANEX.WebService.SendException(Assembly.GetExecutingAssembly(), Exception, this);
      }
    }

    /// <summary>
    /// Opens the first pluvial session in the browser, like the sanitary session commands.
    /// </summary>
    [CommandMethod(HTPDU_CURSOS_PLUVIAL_1A_SESION, CommandFlags.NoHistory | CommandFlags.NoUndoMarker)]
    public void HTPDU_CURSOS_PLUVIAL_1A_SESION_F() {
      Process.Start("https://www.youtube.com/watch?v=sjCnGHh5EK4");
    }

    [CommandMethod(HTPDU_CURSOS_PLUVIAL_2A_SESION, CommandFlags.NoHistory | CommandFlags.NoUndoMarker)]
    public void HTPDU_CURSOS_PLUVIAL_2A_SESION_F() {
      Process.Start("https://www.youtube.com/watch?v=s687oo7_l8E");
    }

    /// <summary>
    /// Writes twenty progress lines to the active drawing's editor, pausing 500 ms between each
    /// start and its Done, so a full run takes about ten seconds (20 × 500 ms). As an async void
    /// method, it returns to its caller at the first await, and its exceptions cannot reach that
    /// caller. That is why they are caught here and shown in an alert that carries only the stack
    /// trace.
    /// </summary>
    public async void Method1() {
      try {
        var Documento = Documentos.Find(D => D.Equals(AcMgd::Application.DocumentManager.MdiActiveDocument));
        var Editor = Documento.Editor;
        for (var i = 0; i < 20; i++) {
          Editor.WriteMessage("Processing {0}...", i);
          // The await frees the calling thread during the delay; the continuation resumes on the
          // captured synchronization context when one exists.
          await WaitASynchronously();
          Editor.WriteMessage("Done.\n");
        }
      } catch (System.Exception Exception) {
        AcMgd::Application.ShowAlertDialog("Error: " + Exception.StackTrace);
      }
    }

    /// <summary>
    /// Completes after half a second with a fixed string; Method1 awaits it only for the delay.
    /// </summary>
    public async Task<string> WaitASynchronously() {
      await Task.Delay(500);
      return "Finished";
    }

    /// <summary>
    /// Lists the registered Redes, Tramos and Pozos of the active drawing with their handles and
    /// owning Red, then every link from a pozo to its tramos. ToList snapshots each dictionary's
    /// values so List.ForEach can be used. Every Tramo is expected to have both wells and a Red,
    /// and every Pozo a Red; a null there would throw.
    /// </summary>
    public void HTPDU_TEST_DOC_F() {
      var Documento = Documentos.Find(D => D.Equals(AcMgd::Application.DocumentManager.MdiActiveDocument));
      Documento.Redes.Values.ToList().ForEach(R => Documento.Mensaje("Red: (" + R.Handle + ") " + R.Sufijo));
      Documento.Tramos.Values.ToList().ForEach(T => Documento.Mensaje("Tramo: (" + T.Handle + ") [" + T.PozoInicial.Id + " - " + T.PozoFinal.Id + "] Red: (" + T.Red.Handle + ") " + T.Red.Sufijo));
      Documento.Pozos.Values.ToList().ForEach(P => Documento.Mensaje("Pozo: (" + P.Handle + ") " + P.Id + " Red: (" + P.Red.Handle + ") " + P.Red.Sufijo));
      // For example, a well with Id 3 joined to a tramo from 3 to 4 prints Pozo [3] => Tramo [3 -
      // 4], and a well on two tramos prints two lines.
      foreach (var PozoActual in Documento.Pozos.Values) {
        foreach (var TramoActual in PozoActual.Tramos) {
          Documento.Mensaje("Pozo [" + PozoActual.Id + "] => Tramo [" + TramoActual.PozoInicial.Id + " - " + TramoActual.PozoFinal.Id + "]");
        }
      }
    }

    /// <summary>
    /// Resolves the active drawing through the Documento property on each call, so the message goes
    /// to whichever drawing is active when the call runs. The write happens while the lock from
    /// LockDocument is held.
    /// </summary>
    public void WriteMessagee(string Message) {
      using (this.Documento.LockDocument()) {
        this.Documento.Editor.WriteMessage(Message);
      }
    }

    public void WriteMessagee2() {
      // Runs on the worker thread started by HTPDU_TEST_F and writes thirty messages one second
      // apart. When Synchronizer reports InvokeRequired, the write is marshalled to the thread
      // that created Synchronizer and waits for it there. Only the direct branch appends a
      // newline.
      for (var i = 0; i < 30; i++) {
        if (Synchronizer.InvokeRequired) Synchronizer.Invoke(new WriteMessage(WriteMessagee), new object[] { "Iteración: " + i.ToString() });
        else WriteMessagee("Iteración: " + i.ToString() + Environment.NewLine);
        Thread.Sleep(1000);
      }
      // After about thirty seconds, this calls Close on the form that HTPDU_TEST_F left open.
      this.FormularioParaCotizarRed.Close();
    }

    public void HTPDU_TEST_F() {
      // The worker starts before ShowDialog blocks this thread. The modal loop keeps pumping
      // messages, which lets Invoke calls aimed at this thread run in the meantime.
      new Thread(() => WriteMessagee2()).Start();
      this.FormularioParaCotizarRed.ShowDialog();
    }

    /// <summary>
    /// Erases layers, model-space entities, text styles and dimension styles in the active drawing
    /// that carry extended data under Nombre, then rewrites the RegApp record as ClearDatabase
    /// does. Each group is scanned read-only first, and only the matches are reopened for write;
    /// nothing is purged.
    /// </summary>
    public void Limpiar() {
      var Documento = Documentos.Find(D => D.Equals(AcMgd::Application.DocumentManager.MdiActiveDocument));
      // The drawing's erase protection is switched off for the erasures and switched back on at
      // the end.
      Documento.EraseProtection.Disable();
      try {
        using (var Transaction = Documento.Database.TransactionManager.StartTransaction()) {
          var ObjectIds = new AcDbg::ObjectIdCollection();
          var LayerTable = Transaction.GetObject(Documento.Database.LayerTableId, AcDbg::OpenMode.ForWrite) as AcDbg::LayerTable;
          foreach (AcDbg::ObjectId ObjectId in LayerTable) {
            // Read mode is enough for the extended-data test, and only matching ids are collected.
            var DBObject = Transaction.GetObject(ObjectId, AcDbg::OpenMode.ForRead);
            if (DBObject.GetXDataForApplication(Nombre) != null) ObjectIds.Add(DBObject.ObjectId);
          }
          foreach (AcDbg::ObjectId ObjectId in ObjectIds) {
            var DBObject = Transaction.GetObject(ObjectId, AcDbg::OpenMode.ForWrite);
            DBObject.Erase(true);
          }

          // A fresh collection for each group keeps each erase loop to its own ids.
          ObjectIds = new AcDbg::ObjectIdCollection();
          var BlockTable = Transaction.GetObject(Documento.Database.BlockTableId, AcDbg::OpenMode.ForRead) as AcDbg::BlockTable;
          var BlockTableRecord = Transaction.GetObject(BlockTable[AcDbg::BlockTableRecord.ModelSpace], AcDbg::OpenMode.ForWrite) as AcDbg::BlockTableRecord;
          foreach (AcDbg::ObjectId ObjectId in BlockTableRecord) {
            var DBObject = Transaction.GetObject(ObjectId, AcDbg::OpenMode.ForRead);
            if (DBObject.GetXDataForApplication(Nombre) != null) ObjectIds.Add(DBObject.ObjectId);
          }
          foreach (AcDbg::ObjectId ObjectId in ObjectIds) {
            var DBObject = Transaction.GetObject(ObjectId, AcDbg::OpenMode.ForWrite);
            DBObject.Erase(true);
          }

          ObjectIds = new AcDbg::ObjectIdCollection();
          var TextStyleTable = Transaction.GetObject(Documento.Database.TextStyleTableId, AcDbg::OpenMode.ForWrite) as AcDbg::TextStyleTable;
          foreach (AcDbg::ObjectId ObjectId in TextStyleTable) {
            var DBObject = Transaction.GetObject(ObjectId, AcDbg::OpenMode.ForRead);
            if (DBObject.GetXDataForApplication(Nombre) != null) ObjectIds.Add(DBObject.ObjectId);
          }
          foreach (AcDbg::ObjectId ObjectId in ObjectIds) {
            var DBObject = Transaction.GetObject(ObjectId, AcDbg::OpenMode.ForWrite);
            DBObject.Erase(true);
          }

          ObjectIds = new AcDbg::ObjectIdCollection();
          var DimStyleTable = Transaction.GetObject(Documento.Database.DimStyleTableId, AcDbg::OpenMode.ForWrite) as AcDbg::DimStyleTable;
          foreach (AcDbg::ObjectId ObjectId in DimStyleTable) {
            var DBObject = Transaction.GetObject(ObjectId, AcDbg::OpenMode.ForRead);
            if (DBObject.GetXDataForApplication(Nombre) != null) ObjectIds.Add(DBObject.ObjectId);
          }
          foreach (AcDbg::ObjectId ObjectId in ObjectIds) {
            var DBObject = Transaction.GetObject(ObjectId, AcDbg::OpenMode.ForWrite);
            DBObject.Erase(true);
          }

          var RegAppTable = Transaction.GetObject(Documento.Database.RegAppTableId, AcDbg::OpenMode.ForWrite) as AcDbg::RegAppTable;
          // The Nombre record must exist here. A failed lookup throws before Commit, so none of
          // the erasures above are kept.
          var RegAppTableRecord = Transaction.GetObject(RegAppTable[Nombre], AcDbg::OpenMode.ForWrite) as AcDbg::RegAppTableRecord;
          RegAppTableRecord.XData = new AcDbg::ResultBuffer(
            new AcDbg::TypedValue(Convert.ToInt32(AcDbg::DxfCode.ExtendedDataRegAppName), Nombre),
            new AcDbg::TypedValue(Convert.ToInt32(AcDbg::DxfCode.ExtendedDataAsciiString), "")
          );
          Transaction.Commit();
        }
      } catch (Autodesk.AutoCAD.Runtime.Exception Exception) {
        GALDANEX.WebService.SendException(Assembly.GetExecutingAssembly(), Exception, this);
      }
      // Runs after the try/catch, so protection comes back on after a reported Autodesk runtime
      // exception as well as after a commit.
      Documento.EraseProtection.Enable();
    }
  }
}
