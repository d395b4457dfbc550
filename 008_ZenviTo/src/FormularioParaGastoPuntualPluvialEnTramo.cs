/*
 * Declares the fields of a Windows Forms dialog for one GastoPuntualPluvialEnTramo. The controls
 * are split into two tab sets, Ahora and Antes, and each set has four method pages: Racional,
 * TR55, VenTChow and HUT. Each page pairs a grid of surfaces with text boxes for area, coefficient
 * or curve, concentration time, intensity or excess precipitation, and flow. Integer constants
 * give each grid column a named index. Two computed properties at the end combine the
 * concentration times of all surfaces in a set: the largest one when RadioButtonConcurrente is
 * checked, and their sum otherwise.
 */
using System.Linq;
using System.Windows.Forms;

namespace ZenviTo
{
    internal partial class FormularioParaGastoPuntualPluvialEnTramo : Form
    {
        //Información general
        internal Documento Documento;
        /// <summary>
        /// The GastoPuntualPluvialEnTramo this form is tied to. Like Documento above it, the field
        /// is internal rather than private, so other classes in the assembly can assign it directly
        /// before the form is used.
        /// </summary>
        internal GastoPuntualPluvialEnTramo GastoPuntualPluvialEnTramo;
        /// <summary>
        /// The station cloud and the station are kept together. Estacion is typed as the nested
        /// NubeDeEstaciones.Estacion class, so its type belongs to the cloud's class.
        /// </summary>
        internal NubeDeEstaciones NubeDeEstaciones;
        /// <summary>
        /// The Antes page has matching text boxes, TextBoxNubeDeEstaciones and
        /// TextBoxEstacionOCuenca, for the pair held in these fields.
        /// </summary>
        internal NubeDeEstaciones.Estacion Estacion;
        /// <summary>
        /// Cuenca is a separate field from Estacion, so both can hold a value at once. The Antes
        /// page has only one label and one text box that name both, LabelCuencaOEstacion and
        /// TextBoxEstacionOCuenca.
        /// </summary>
        internal Cuenca Cuenca;
        //-----------------------------------------------------------------
        //Información de controles específicos
        internal DataGridViewRow DataGridViewRow;
        //-----------------------------------------------------------------
        //Información de formularios abiertos
        //Área
        internal bool AreaPorEscritura;
        //Coeficiente de escurrimiento
        internal bool CoeficienteDeEscurrimientoPorEscritura;
        /// <summary>
        /// The coefficient editor is held as a field rather than a local, so the form can still
        /// reach it after it is created, for example from a later event handler. The
        /// CoeficienteDeEscurrimientoPorEscritura flag above is a separate boolean and does not
        /// depend on this reference.
        /// </summary>
        internal FormularioParaCoeficienteDeEscurrimientoEnTramo FormularioParaCoeficienteDeEscurrimientoEnTramo;
        //Curva de escurrimiento
        internal bool CurvaDeEscurrimientoPorEscritura;
        /// <summary>
        /// Same arrangement as the coefficient editor, for the runoff curve used by the TR55,
        /// VenTChow and HUT pages instead of a coefficient.
        /// </summary>
        internal FormularioParaCurvaDeEscurrimientoEnTramo FormularioParaCurvaDeEscurrimientoEnTramo;
        //Tiempo de viaje
        internal FormularioParaGastoPuntualPluvialTiempoDeViajeUnoEnTramo FormularioParaGastoPuntualPluvialTiempoDeViajeUnoEnTramo;
        /// <summary>
        /// There is one editor per travel-time segment. The three fields line up with the three
        /// TiempoDeViaje column pairs (Uno, Dos, Tres) found at the same indices, 5 to 10, in every
        /// grid layout below.
        /// </summary>
        internal FormularioParaGastoPuntualPluvialTiempoDeViajeDosEnTramo FormularioParaGastoPuntualPluvialTiempoDeViajeDosEnTramo;
        /// <summary>
        /// Like the other editor fields, this one starts as null until it is assigned.
        /// </summary>
        internal FormularioParaGastoPuntualPluvialTiempoDeViajeTresEnTramo FormularioParaGastoPuntualPluvialTiempoDeViajeTresEnTramo;
        //-----------------------------------------------------------------
        private GroupBox groupBox2;
        /// <summary>
        /// Layout containers and group boxes from here on are designer-generated. Their names carry
        /// no meaning beyond the order in which they were created.
        /// </summary>
        private TableLayoutPanel tableLayoutPanel18;
        private GroupBox groupBox1;
        private TableLayoutPanel tableLayoutPanel2;
        /// <summary>
        /// These two choices control how surface concentration times combine. Only
        /// RadioButtonConcurrente is ever tested below, so any state where it is unchecked is
        /// treated as the consecutive case, whether or not RadioButtonConsecutivo is checked.
        /// </summary>
        private RadioButton RadioButtonConsecutivo;
        private RadioButton RadioButtonConcurrente;
        /// <summary>
        /// Cancel and accept buttons for the dialog.
        /// </summary>
        private Button ButtonCancelar;
        private Button ButtonAceptar;
        private GroupBox GroupBox;
        /// <summary>
        /// tabControl1 holds the two top pages, TabPageCondicionesAhora and
        /// TabPageCondicionesAntes. Each page contains its own inner tab control with one page per
        /// method.
        /// </summary>
        private TabControl tabControl1;
        private TabPage TabPageCondicionesAhora;
        private TabControl tabControl2;
        /// <summary>
        /// The Racional page for Ahora conditions. Its controls are the template the other method
        /// pages follow, with changes noted where they appear.
        /// </summary>
        private TabPage TabPageRacionalAhora;
        private TableLayoutPanel tableLayoutPanel1;
        private TableLayoutPanel tableLayoutPanel6;
        /// <summary>
        /// Each method page has its own add-surface button, so surfaces are added to one grid at a
        /// time rather than shared across methods.
        /// </summary>
        private Button ButtonAgregarSuperficieRacionalAhora;
        private Label label1;
        /// <summary>
        /// Five summary text boxes per page follow a fixed pattern: total area, coefficient or
        /// curve, concentration time, intensity or excess precipitation, and flow.
        /// </summary>
        private TextBox TextBoxAreaTotalRacionalAhora;
        /// <summary>
        /// Only the two Racional pages use a runoff coefficient. The other six pages have a curve
        /// text box in this slot.
        /// </summary>
        private TextBox TextBoxCoeficienteDeEscurrimientoRacionalAhora;
        private TextBox TextBoxTiempoDeConcentracionRacionalAhora;
        private TextBox TextBoxIntensidadDeLluviaRacionalAhora;
        private TextBox TextBoxGastoRacionalAhora;
        private Label label2;
        private Label label3;
        private Label label4;
        private Label label5;
        /// <summary>
        /// Grid of Racional surfaces for Ahora conditions. Its cells are addressed through the
        /// ColumnaRacional constants.
        /// </summary>
        private DataGridView DataGridViewRacionalAhora;
        /// <summary>
        /// The TR55 page keeps the Racional intensity box but swaps the coefficient for a runoff
        /// curve.
        /// </summary>
        private TabPage TabPageTR55Ahora;
        private TableLayoutPanel tableLayoutPanel3;
        private TableLayoutPanel tableLayoutPanel7;
        private Button ButtonAgregarSuperficieTR55Ahora;
        private Label label6;
        private TextBox TextBoxAreaTotalTR55Ahora;
        /// <summary>
        /// Curve counterpart of the coefficient box on the Racional page.
        /// </summary>
        private TextBox TextBoxCurvaDeEscurrimientoTR55Ahora;
        private TextBox TextBoxTiempoDeConcentracionTR55Ahora;
        private TextBox TextBoxIntensidadDeLluviaTR55Ahora;
        private TextBox TextBoxGastoTR55Ahora;
        private Label label7;
        private Label label8;
        private Label label9;
        private Label label10;
        /// <summary>
        /// Grid of TR55 surfaces, addressed through the ColumnaTR55 constants. Those constants
        /// define two more columns than the Racional layout.
        /// </summary>
        private DataGridView DataGridViewTR55Ahora;
        /// <summary>
        /// The VenTChow page replaces rainfall intensity with excess precipitation and also has a
        /// retardation-time column in its grid.
        /// </summary>
        private TabPage TabPageVenTChowAhora;
        private TableLayoutPanel tableLayoutPanel4;
        private TableLayoutPanel tableLayoutPanel8;
        private Button ButtonAgregarSuperficieVenTChowAhora;
        private Label label11;
        private TextBox TextBoxAreaTotalVenTChowAhora;
        private TextBox TextBoxCurvaDeEscurrimientoVenTChowAhora;
        private TextBox TextBoxTiempoDeConcentracionVenTChowAhora;
        /// <summary>
        /// Excess precipitation takes the slot used by intensity on the Racional and TR55 pages.
        /// </summary>
        private TextBox TextBoxPrecipitacionEnExcesoVenTChowAhora;
        private TextBox TextBoxGastoVenTChowAhora;
        private Label label12;
        private Label label13;
        private Label label14;
        private Label label15;
        /// <summary>
        /// Grid of VenTChow surfaces, addressed through the ColumnaVenTChow constants.
        /// </summary>
        private DataGridView DataGridViewVenTChowAhora;
        /// <summary>
        /// The HUT page uses curve and excess precipitation like VenTChow, but its grid has no
        /// retardation-time column.
        /// </summary>
        private TabPage TabPageHUTAhora;
        private TableLayoutPanel tableLayoutPanel5;
        private TableLayoutPanel tableLayoutPanel9;
        private Button ButtonAgregarSuperficieHUTAhora;
        private Label label16;
        private TextBox TextBoxAreaTotalHUTAhora;
        private TextBox TextBoxCurvaDeEscurrimientoHUTAhora;
        private TextBox TextBoxTiempoDeConcentracionHUTAhora;
        private TextBox TextBoxPrecipitacionEnExcesoHUTAhora;
        private TextBox TextBoxGastoHUTAhora;
        private Label label17;
        private Label label18;
        private Label label19;
        private Label label20;
        /// <summary>
        /// Grid of HUT surfaces, addressed through the ColumnaHUT constants.
        /// </summary>
        private DataGridView DataGridViewHUTAhora;
        /// <summary>
        /// The Antes page puts controls for assigning a station or watershed ahead of its own
        /// method tabs.
        /// </summary>
        private TabPage TabPageCondicionesAntes;
        /// <summary>
        /// Button that sits next to the station or watershed text box on the Antes page.
        /// </summary>
        private Button ButtonAsignarEstacionOCuenca;
        private Label label41;
        private Label LabelCuencaOEstacion;
        private TextBox TextBoxNubeDeEstaciones;
        private TextBox TextBoxEstacionOCuenca;
        /// <summary>
        /// tabControl3 repeats the four Ahora method pages for Antes conditions under generic
        /// names. tabPage1 to tabPage4 are Racional, TR55, VenTChow and HUT, in the same order as
        /// on the Ahora side.
        /// </summary>
        private TabControl tabControl3;
        /// <summary>
        /// tabPage1 is the Antes Racional page.
        /// </summary>
        private TabPage tabPage1;
        private TableLayoutPanel tableLayoutPanel10;
        private TableLayoutPanel tableLayoutPanel11;
        private Button ButtonAgregarSuperficieRacionalAntes;
        private Label label21;
        private TextBox TextBoxAreaTotalRacionalAntes;
        private TextBox TextBoxCoeficienteDeEscurrimientoRacionalAntes;
        private TextBox TextBoxTiempoDeConcentracionRacionalAntes;
        private TextBox TextBoxIntensidadDeLluviaRacionalAntes;
        private TextBox TextBoxGastoRacionalAntes;
        private Label label22;
        private Label label23;
        private Label label24;
        private Label label25;
        /// <summary>
        /// The Antes Racional grid uses the same ColumnaRacional constants as
        /// DataGridViewRacionalAhora, so both grids must keep an identical column order.
        /// </summary>
        private DataGridView DataGridViewRacionalAntes;
        /// <summary>
        /// tabPage2 is the Antes TR55 page.
        /// </summary>
        private TabPage tabPage2;
        private TableLayoutPanel tableLayoutPanel12;
        private TableLayoutPanel tableLayoutPanel13;
        private Button ButtonAgregarSuperficieTR55Antes;
        private Label label26;
        private TextBox TextBoxAreaTotalTR55Antes;
        private TextBox TextBoxCurvaDeEscurrimientoTR55Antes;
        private TextBox TextBoxTiempoDeConcentracionTR55Antes;
        private TextBox TextBoxIntensidadDeLluviaTR55Antes;
        private TextBox TextBoxGastoTR55Antes;
        private Label label27;
        private Label label28;
        private Label label29;
        private Label label30;
        /// <summary>
        /// The Antes TR55 grid shares the ColumnaTR55 indices with its Ahora counterpart.
        /// </summary>
        private DataGridView DataGridViewTR55Antes;
        /// <summary>
        /// tabPage3 is the Antes VenTChow page.
        /// </summary>
        private TabPage tabPage3;
        private TableLayoutPanel tableLayoutPanel14;
        private TableLayoutPanel tableLayoutPanel15;
        private Button ButtonAgregarSuperficieVenTChowAntes;
        private Label label31;
        private TextBox TextBoxAreaTotalVenTChowAntes;
        private TextBox TextBoxCurvaDeEscurrimientoVenTChowAntes;
        private TextBox TextBoxTiempoDeConcentracionVenTChowAntes;
        private TextBox TextBoxPrecipitacionEnExcesoVenTChowAntes;
        private TextBox TextBoxGastoVenTChowAntes;
        private Label label32;
        private Label label33;
        private Label label34;
        private Label label35;
        /// <summary>
        /// The Antes VenTChow grid shares the ColumnaVenTChow indices with its Ahora counterpart.
        /// </summary>
        private DataGridView DataGridViewVenTChowAntes;
        /// <summary>
        /// tabPage4 is the Antes HUT page.
        /// </summary>
        private TabPage tabPage4;
        private TableLayoutPanel tableLayoutPanel16;
        private TableLayoutPanel tableLayoutPanel17;
        private Button ButtonAgregarSuperficieHUTAntes;
        private Label label36;
        private TextBox TextBoxAreaTotalHUTAntes;
        private TextBox TextBoxCurvaDeEscurrimientoHUTAntes;
        private TextBox TextBoxTiempoDeConcentracionHUTAntes;
        private TextBox TextBoxPrecipitacionEnExcesoHUTAntes;
        private TextBox TextBoxGastoHUTAntes;
        private Label label37;
        private Label label38;
        private Label label39;
        private Label label40;
        /// <summary>
        /// Last of the eight surface grids. There is one per method on each of the two pages, and
        /// each shares its column constants with its twin.
        /// </summary>
        private DataGridView DataGridViewHUTAntes;
        //-----------------------------------------------------------------
        //Equivalencias
        //---------------------------------------------------------------------
        //Nombres de las propiedades de un registro en el DataGridViewRacional
        private const int ColumnaRacionalId = 0;
        /// <summary>
        /// From Area to TiempoDeViajeTres, each value column is followed by a Seleccion column one
        /// index higher, so a value at n has its companion at n + 1. For example, Area is 1 and
        /// AreaSeleccion is 2.
        /// </summary>
        private const int ColumnaRacionalArea = 1;
        private const int ColumnaRacionalAreaSeleccion = 2;
        private const int ColumnaRacionalCoeficienteDeEscurrimiento = 3;
        private const int ColumnaRacionalCoeficienteDeEscurrimientoSeleccion = 4;
        private const int ColumnaRacionalTiempoDeViajeUno = 5;
        private const int ColumnaRacionalTiempoDeViajeUnoSeleccion = 6;
        private const int ColumnaRacionalTiempoDeViajeDos = 7;
        private const int ColumnaRacionalTiempoDeViajeDosSeleccion = 8;
        private const int ColumnaRacionalTiempoDeViajeTres = 9;
        private const int ColumnaRacionalTiempoDeViajeTresSeleccion = 10;
        /// <summary>
        /// After the three travel-time pairs come the computed columns, and the last one, Eliminar
        /// at 14, gives this layout 15 columns.
        /// </summary>
        private const int ColumnaRacionalTiempoDeConcentracion = 11;
        /// <summary>
        /// Indices 0 to 11 are the same in all four layouts. They diverge from 12 on, which is why
        /// each grid has its own constant set.
        /// </summary>
        private const int ColumnaRacionalIntensidadDeLluvia = 12;
        private const int ColumnaRacionalGasto = 13;
        private const int ColumnaRacionalEliminar = 14;
        //---------------------------------------------------------------------
        //Nombres de las propiedades de un registro en el DataGridViewTR55
        private const int ColumnaTR55Id = 0;
        /// <summary>
        /// TR55 matches Racional up to index 12, with a curve instead of a coefficient at 3 and 4.
        /// </summary>
        private const int ColumnaTR55Area = 1;
        private const int ColumnaTR55AreaSeleccion = 2;
        private const int ColumnaTR55CurvaDeEscurrimiento = 3;
        private const int ColumnaTR55CurvaDeEscurrimientoSeleccion = 4;
        private const int ColumnaTR55TiempoDeViajeUno = 5;
        private const int ColumnaTR55TiempoDeViajeUnoSeleccion = 6;
        private const int ColumnaTR55TiempoDeViajeDos = 7;
        private const int ColumnaTR55TiempoDeViajeDosSeleccion = 8;
        private const int ColumnaTR55TiempoDeViajeTres = 9;
        private const int ColumnaTR55TiempoDeViajeTresSeleccion = 10;
        private const int ColumnaTR55TiempoDeConcentracion = 11;
        private const int ColumnaTR55IntensidadDeLluvia = 12;
        /// <summary>
        /// TR55 inserts two columns, at 13 and 14, ahead of the flow. This pushes Gasto to 15 and
        /// Eliminar to 16, for 17 columns in all.
        /// </summary>
        private const int ColumnaTR55TipoDeTormenta = 13;
        private const int ColumnaTR55FactorDeAjusteParaEstanques = 14;
        private const int ColumnaTR55Gasto = 15;
        private const int ColumnaTR55Eliminar = 16;
        //---------------------------------------------------------------------
        //Nombres de las propiedades de un registro en el DataGridViewVenTChow
        private const int ColumnaVenTChowId = 0;
        /// <summary>
        /// VenTChow shares indices 0 to 11 with the other layouts.
        /// </summary>
        private const int ColumnaVenTChowArea = 1;
        private const int ColumnaVenTChowAreaSeleccion = 2;
        private const int ColumnaVenTChowCurvaDeEscurrimiento = 3;
        private const int ColumnaVenTChowCurvaDeEscurrimientoSeleccion = 4;
        private const int ColumnaVenTChowTiempoDeViajeUno = 5;
        private const int ColumnaVenTChowTiempoDeViajeUnoSeleccion = 6;
        private const int ColumnaVenTChowTiempoDeViajeDos = 7;
        private const int ColumnaVenTChowTiempoDeViajeDosSeleccion = 8;
        private const int ColumnaVenTChowTiempoDeViajeTres = 9;
        private const int ColumnaVenTChowTiempoDeViajeTresSeleccion = 10;
        private const int ColumnaVenTChowTiempoDeConcentracion = 11;
        /// <summary>
        /// The retardation time at 12 is unique to VenTChow. It shifts PrecipitacionEnExceso to 13,
        /// Gasto to 14 and Eliminar to 15, for 16 columns.
        /// </summary>
        private const int ColumnaVenTChowTiempoDeRetraso = 12;
        private const int ColumnaVenTChowPrecipitacionEnExceso = 13;
        private const int ColumnaVenTChowGasto = 14;
        private const int ColumnaVenTChowEliminar = 15;
        //---------------------------------------------------------------------
        //Nombres de las propiedades de un registro en el DataGridViewHUT
        private const int ColumnaHUTId = 0;
        /// <summary>
        /// HUT shares indices 0 to 11 with the other layouts.
        /// </summary>
        private const int ColumnaHUTArea = 1;
        private const int ColumnaHUTAreaSeleccion = 2;
        private const int ColumnaHUTCurvaDeEscurrimiento = 3;
        private const int ColumnaHUTCurvaDeEscurrimientoSeleccion = 4;
        private const int ColumnaHUTTiempoDeViajeUno = 5;
        private const int ColumnaHUTTiempoDeViajeUnoSeleccion = 6;
        private const int ColumnaHUTTiempoDeViajeDos = 7;
        private const int ColumnaHUTTiempoDeViajeDosSeleccion = 8;
        private const int ColumnaHUTTiempoDeViajeTres = 9;
        private const int ColumnaHUTTiempoDeViajeTresSeleccion = 10;
        private const int ColumnaHUTTiempoDeConcentracion = 11;
        /// <summary>
        /// HUT puts PrecipitacionEnExceso straight at 12 because it has no retardation column. That
        /// leaves Gasto at 13 and Eliminar at 14, the same positions as Racional, for 15 columns.
        /// </summary>
        private const int ColumnaHUTPrecipitacionEnExceso = 12;
        private const int ColumnaHUTGasto = 13;
        private const int ColumnaHUTEliminar = 14;
        //---------------------------------------------------------------------
        private DataGridViewTextBoxColumn Column1;
        /// <summary>
        /// The grid column fields run from here to the end of the column list, 126 in total. That
        /// equals the column count of the eight layouts above, 2 × (15 + 17 + 16 + 15).
        /// </summary>
        private DataGridViewTextBoxColumn Column2;
        /// <summary>
        /// There are 48 button column fields, matching six per layout: the five Seleccion indices
        /// plus Eliminar.
        /// </summary>
        private DataGridViewButtonColumn Column3;
        private DataGridViewTextBoxColumn Column4;
        private DataGridViewButtonColumn Column5;
        private DataGridViewTextBoxColumn Column6;
        private DataGridViewButtonColumn Column7;
        private DataGridViewTextBoxColumn Column8;
        private DataGridViewButtonColumn Column9;
        private DataGridViewTextBoxColumn Column10;
        private DataGridViewButtonColumn Column11;
        private DataGridViewTextBoxColumn Column12;
        private DataGridViewTextBoxColumn Column13;
        private DataGridViewTextBoxColumn Column14;
        private DataGridViewButtonColumn Column15;
        /// <summary>
        /// Only two combo box column fields are declared, this one and dataGridViewComboBoxColumn1,
        /// which matches the number of TR55 layouts.
        /// </summary>
        private DataGridViewComboBoxColumn Column16;
        private DataGridViewTextBoxColumn Column17;
        /// <summary>
        /// The generic dataGridView column names continue numbering across grids. The numbers do
        /// not reset per grid and carry no meaning of their own.
        /// </summary>
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private DataGridViewButtonColumn dataGridViewButtonColumn1;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        private DataGridViewButtonColumn dataGridViewButtonColumn2;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
        private DataGridViewButtonColumn dataGridViewButtonColumn3;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn5;
        private DataGridViewButtonColumn dataGridViewButtonColumn4;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn6;
        private DataGridViewButtonColumn dataGridViewButtonColumn5;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn7;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn8;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn9;
        private DataGridViewButtonColumn dataGridViewButtonColumn6;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn10;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn11;
        private DataGridViewButtonColumn dataGridViewButtonColumn7;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn12;
        private DataGridViewButtonColumn dataGridViewButtonColumn8;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn13;
        private DataGridViewButtonColumn dataGridViewButtonColumn9;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn14;
        private DataGridViewButtonColumn dataGridViewButtonColumn10;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn15;
        private DataGridViewButtonColumn dataGridViewButtonColumn11;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn16;
        /// <summary>
        /// Column18 and Column19 are two more text box columns. With the 76 text box fields
        /// overall, they complete nine or ten text columns per layout.
        /// </summary>
        private DataGridViewTextBoxColumn Column18;
        private DataGridViewTextBoxColumn Column19;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn18;
        private DataGridViewButtonColumn dataGridViewButtonColumn12;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn17;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn19;
        private DataGridViewButtonColumn dataGridViewButtonColumn13;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn20;
        private DataGridViewButtonColumn dataGridViewButtonColumn14;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn21;
        private DataGridViewButtonColumn dataGridViewButtonColumn15;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn22;
        private DataGridViewButtonColumn dataGridViewButtonColumn16;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn23;
        private DataGridViewButtonColumn dataGridViewButtonColumn17;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn24;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn26;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn27;
        private DataGridViewButtonColumn dataGridViewButtonColumn18;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn25;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn28;
        private DataGridViewButtonColumn dataGridViewButtonColumn19;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn29;
        private DataGridViewButtonColumn dataGridViewButtonColumn20;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn30;
        private DataGridViewButtonColumn dataGridViewButtonColumn21;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn31;
        private DataGridViewButtonColumn dataGridViewButtonColumn22;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn32;
        private DataGridViewButtonColumn dataGridViewButtonColumn23;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn33;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn34;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn35;
        private DataGridViewButtonColumn dataGridViewButtonColumn24;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn36;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn37;
        private DataGridViewButtonColumn dataGridViewButtonColumn25;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn38;
        private DataGridViewButtonColumn dataGridViewButtonColumn26;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn39;
        private DataGridViewButtonColumn dataGridViewButtonColumn27;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn40;
        private DataGridViewButtonColumn dataGridViewButtonColumn28;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn41;
        private DataGridViewButtonColumn dataGridViewButtonColumn29;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn42;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn43;
        /// <summary>
        /// The second combo box column field, the counterpart of Column16.
        /// </summary>
        private DataGridViewComboBoxColumn dataGridViewComboBoxColumn1;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn44;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn45;
        private DataGridViewButtonColumn dataGridViewButtonColumn30;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn46;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn47;
        private DataGridViewButtonColumn dataGridViewButtonColumn31;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn48;
        private DataGridViewButtonColumn dataGridViewButtonColumn32;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn49;
        private DataGridViewButtonColumn dataGridViewButtonColumn33;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn50;
        private DataGridViewButtonColumn dataGridViewButtonColumn34;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn51;
        private DataGridViewButtonColumn dataGridViewButtonColumn35;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn52;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn53;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn54;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn55;
        private DataGridViewButtonColumn dataGridViewButtonColumn36;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn56;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn57;
        private DataGridViewButtonColumn dataGridViewButtonColumn37;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn58;
        private DataGridViewButtonColumn dataGridViewButtonColumn38;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn59;
        private DataGridViewButtonColumn dataGridViewButtonColumn39;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn60;
        private DataGridViewButtonColumn dataGridViewButtonColumn40;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn61;
        private DataGridViewButtonColumn dataGridViewButtonColumn41;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn62;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn63;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn64;
        private DataGridViewButtonColumn dataGridViewButtonColumn42;
        /// <summary>
        /// A separate button declared after all the grid columns.
        /// </summary>
        private Button ButtonIDF;
        //-----------------------------------------------------------------------------
        //Tiempo de concentración en toda la superficie
        private double TiempoDeConcentracionAhora => RadioButtonConcurrente.Checked ? SuperficiesAhora.Count > 0 ? SuperficiesAhora.Max(S => S.TiempoDeConcentracion) : 0 : SuperficiesAhora.Sum(S => S.TiempoDeConcentracion);
        /// <summary>
        /// Same rule as the Ahora property above, applied to SuperficiesAntes. With
        /// RadioButtonConcurrente checked, the largest concentration time is taken; otherwise the
        /// times are added. For times 10, 15 and 7, the result is 15 when concurrent and 32 when
        /// not. The Count &gt; 0 test is needed because Max over an empty sequence of double throws
        /// InvalidOperationException. Sum of an empty sequence already returns 0, so both branches
        /// give 0 when there are no surfaces. Both properties are recomputed on every read.
        /// </summary>
        private double TiempoDeConcentracionAntes => RadioButtonConcurrente.Checked ? SuperficiesAntes.Count > 0 ? SuperficiesAntes.Max(S => S.TiempoDeConcentracion) : 0 : SuperficiesAntes.Sum(S => S.TiempoDeConcentracion);
    }
}
