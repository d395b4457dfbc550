/*
 * Drives a dialog for one Cuenca that keeps two parallel sets of surfaces, an Ahora side and an
 * Antes side, each shown in four tabbed grids with one tab per method. The constructor builds the
 * controls, selects the first entry of the method combo, creates both empty surface lists, and
 * then wires the grid editing events and the tab-change events. A tab change on either side calls
 * ActualizarGastos. ActualizarGastos works out which tab is selected and refreshes the totals of
 * both sides through one shared path. Two computed properties combine the concentration times of
 * the surfaces according to the contribution radio buttons. The ComprobarCondiciones methods warn
 * through message boxes when the radio buttons, the station text boxes or the Ahora total area
 * break a method's preconditions.
 */
#nullable disable
namespace ZenviTo;

using System;
using System.Linq;
using System.Windows.Forms;
/// <summary>Este formulario define la creación (o modificación) de un objeto de GastoPluvialPuntualEnCuenca, definiendo:
/// 
/// - Las características generales.
/// 
/// - Las superficies (con clic derecho sobre la cuenca).
/// 
/// - Los cálculos hidrológicos.
/// 
/// </summary>
internal partial class FormularioParaGastoPuntualPluvialEnCuenca : Form
{
    #region Constantes

    /// <summary>
    /// Positional cell indexes for the Racional grids. Each value column sits at an odd index from
    /// 1 to 9 and is followed by its Seleccion column. Then come concentration time at 11,
    /// intensity at 12 and Gasto at 13, with Eliminar last at 14. The grid must therefore have
    /// exactly 15 columns in this order for these constants to land on the right cells.
    /// </summary>
    private const int ColumnaRacionalId = 0;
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
    private const int ColumnaRacionalTiempoDeConcentracion = 11;
    private const int ColumnaRacionalIntensidadDeLluvia = 12;
    private const int ColumnaRacionalGasto = 13;
    private const int ColumnaRacionalEliminar = 14;
    /// <summary>
    /// TR-55 layout: indexes 0 to 12 follow the Racional pattern, with CurvaDeEscurrimiento in
    /// place of the coefficient at 3 and 4. Then come TipoDeTormenta at 13,
    /// FactorDeAjusteParaEstanques at 14, Gasto at 15 and Eliminar at 16, so this grid needs 17
    /// columns.
    /// </summary>
    private const int ColumnaTR55Id = 0;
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
    private const int ColumnaTR55TipoDeTormenta = 13;
    private const int ColumnaTR55FactorDeAjusteParaEstanques = 14;
    private const int ColumnaTR55Gasto = 15;
    private const int ColumnaTR55Eliminar = 16;
    /// <summary>
    /// VenTChow layout: indexes 0 to 11 match TR-55, then TiempoDeRetraso at 12,
    /// PrecipitacionEnExceso at 13, Gasto at 14 and Eliminar at 15, for 16 columns.
    /// </summary>
    private const int ColumnaVenTChowId = 0;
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
    private const int ColumnaVenTChowTiempoDeRetraso = 12;
    private const int ColumnaVenTChowPrecipitacionEnExceso = 13;
    private const int ColumnaVenTChowGasto = 14;
    private const int ColumnaVenTChowEliminar = 15;
    /// <summary>
    /// HUT layout: indexes 0 to 11 match VenTChow, then PrecipitacionEnExceso at 12, Gasto at 13
    /// and Eliminar at 14. That gives 15 columns, the same count as Racional, but index 12 means
    /// something different in each. A constant from one family must never be used on the other
    /// family's grid, even though the counts agree.
    /// </summary>
    private const int ColumnaHUTId = 0;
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
    private const int ColumnaHUTPrecipitacionEnExceso = 12;
    private const int ColumnaHUTGasto = 13;
    private const int ColumnaHUTEliminar = 14;

    #endregion

    #region Campos

    /// <summary>
    /// Readonly, so only a constructor can assign it. The constructor shown stores its argument
    /// exactly as passed and does not reject null.
    /// </summary>
    internal readonly Cuenca Cuenca;
    internal GastoPuntualPluvialEnCuenca GastoPuntualPluvialEnCuenca;
    internal System.Windows.Forms.DataGridViewRow DataGridViewRow;
    internal bool AreaPorEscritura;
    internal bool CoeficienteDeEscurrimientoPorEscritura;
    internal bool CurvaDeEscurrimientoPorEscritura;
    internal FormularioParaCoeficienteDeEscurrimientoEnCuenca FormularioParaCoeficienteDeEscurrimientoEnCuenca;
    internal FormularioParaCurvaDeEscurrimientoEnCuenca FormularioParaCurvaDeEscurrimientoEnCuenca;
    internal FormularioParaGastoPuntualPluvialTiempoDeViajeUnoEnCuenca FormularioParaGastoPuntualPluvialTiempoDeViajeUnoEnCuenca;
    internal FormularioParaGastoPuntualPluvialTiempoDeViajeDosEnCuenca FormularioParaGastoPuntualPluvialTiempoDeViajeDosEnCuenca;
    internal FormularioParaGastoPuntualPluvialTiempoDeViajeTresEnCuenca FormularioParaGastoPuntualPluvialTiempoDeViajeTresEnCuenca;

    #endregion

    #region Controles

    /// <summary>
    /// Every control below stays null until InitializeComponent returns. That is why the
    /// constructor makes that call before touching any of them.
    /// </summary>
    private GroupBox GroupBoxDatosHidrologicos;
    private TableLayoutPanel tableLayoutPanel18;
    private GroupBox GroupBoxCaracteristicas;
    private TableLayoutPanel tableLayoutPanel2;
    /// <summary>
    /// The two buttons can both be unchecked. In that state the TiempoDeConcentracion properties
    /// fall through to their sum branch, and each ComprobarCondiciones method shows its first
    /// message.
    /// </summary>
    private RadioButton RadioButtonConsecutivo;
    private RadioButton RadioButtonConcurrente;
    private Button ButtonCancelar;
    private Button ButtonAceptar;
    private GroupBox GroupBox;
    private TabControl tabControl1;
    private TabPage TabPageCondicionesAhora;
    private TabControl TabControlAhora;
    private TabPage TabPageRacionalAhora;
    private TableLayoutPanel tableLayoutPanel1;
    private TableLayoutPanel tableLayoutPanel6;
    private Button ButtonAgregarSuperficieRacionalAhora;
    private Label label1;
    private TextBox TextBoxAreaTotalRacionalAhora;
    private TextBox TextBoxCoeficienteDeEscurrimientoRacionalAhora;
    private TextBox TextBoxTiempoDeConcentracionRacionalAhora;
    private TextBox TextBoxIntensidadDeLluviaRacionalAhora;
    private TextBox TextBoxGastoRacionalAhora;
    private Label label2;
    private Label label3;
    private Label label4;
    private Label label5;
    private RejillaDeDatos DataGridViewRacionalAhora;
    private TabPage TabPageTR55Ahora;
    private TableLayoutPanel tableLayoutPanel3;
    private TableLayoutPanel tableLayoutPanel7;
    private Button ButtonAgregarSuperficieTR55Ahora;
    private Label label6;
    private TextBox TextBoxAreaTotalTR55Ahora;
    private TextBox TextBoxCurvaDeEscurrimientoTR55Ahora;
    private TextBox TextBoxTiempoDeConcentracionTR55Ahora;
    private TextBox TextBoxIntensidadDeLluviaTR55Ahora;
    private TextBox TextBoxGastoTR55Ahora;
    private Label label7;
    private Label label8;
    private Label label9;
    private Label label10;
    private RejillaDeDatos DataGridViewTR55Ahora;
    private TabPage TabPageVenTChowAhora;
    private TableLayoutPanel tableLayoutPanel4;
    private TableLayoutPanel tableLayoutPanel8;
    private Button ButtonAgregarSuperficieVenTChowAhora;
    private Label label11;
    /// <summary>
    /// Parsed by ComprobarCondicionesParaMétodoVenTChow in the same way, under the same numeric
    /// requirement.
    /// </summary>
    private TextBox TextBoxAreaTotalVenTChowAhora;
    private TextBox TextBoxCurvaDeEscurrimientoVenTChowAhora;
    private TextBox TextBoxTiempoDeConcentracionVenTChowAhora;
    private TextBox TextBoxPrecipitacionEnExcesoVenTChowAhora;
    private TextBox TextBoxGastoVenTChowAhora;
    private Label label12;
    private Label label13;
    private Label label14;
    private Label label15;
    private RejillaDeDatos DataGridViewVenTChowAhora;
    private TabPage TabPageHUTAhora;
    private TableLayoutPanel tableLayoutPanel5;
    private TableLayoutPanel tableLayoutPanel9;
    private Button ButtonAgregarSuperficieHUTAhora;
    private Label label16;
    /// <summary>
    /// Parsed by ComprobarCondicionesParaMétodoHUT in the same way, under the same numeric
    /// requirement.
    /// </summary>
    private TextBox TextBoxAreaTotalHUTAhora;
    private TextBox TextBoxCurvaDeEscurrimientoHUTAhora;
    private TextBox TextBoxTiempoDeConcentracionHUTAhora;
    private TextBox TextBoxPrecipitacionEnExcesoHUTAhora;
    private TextBox TextBoxGastoHUTAhora;
    private Label label17;
    private Label label18;
    private Label label19;
    private Label label20;
    private RejillaDeDatos DataGridViewHUTAhora;
    private TabPage TabPageCondicionesAntes;
    private Label label41;
    private Label LabelCuencaOEstacion;
    /// <summary>
    /// The TR-55, VenTChow and HUT checks treat null or empty text here as meaning no station cloud
    /// exists. The checks never parse this text; they only test whether it is present.
    /// </summary>
    private TextBox TextBoxNubeDeEstaciones;
    private TabControl TabControlAntes;
    /// <summary>
    /// ActualizarGastos takes tabPage1 through tabPage4 as the Antes Racional, TR-55, VenTChow and
    /// HUT pages, in that order.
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
    private RejillaDeDatos DataGridViewRacionalAntes;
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
    private RejillaDeDatos DataGridViewTR55Antes;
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
    private RejillaDeDatos DataGridViewVenTChowAntes;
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
    private RejillaDeDatos DataGridViewHUTAntes;
    private DataGridViewTextBoxColumn Column1;
    private DataGridViewTextBoxColumn Column2;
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
    private DataGridViewComboBoxColumn Column16;
    private DataGridViewTextBoxColumn Column17;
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
    private TextBox TextBoxMetodoDePrecipitacion;
    private Label LabelEstacionOEstaciones;
    /// <summary>
    /// Empty or null text here also counts as no station chosen, and it blocks the area test in the
    /// three checks that need a station.
    /// </summary>
    private TextBox TextBoxEstacionOEstaciones;
    private Button ButtonIDF;
    private GroupBox GroupBoxMetodo;
    private TableLayoutPanel tableLayoutPanel19;
    /// <summary>
    /// Inicializacion sets this combo's SelectedIndex to 0. The combo must already hold at least
    /// one item by then, or the assignment throws ArgumentOutOfRangeException.
    /// </summary>
    private ComboBox ComboBoxMetodoDeGastoPico;
    private Button ButtonResumenDeMetodosDeGastoPico;

    #endregion

    #region Propiedades

    /// <summary>Tiempo de concentración de las superficies actuales: el máximo si la aportación es concurrente, la suma si es consecutiva.</summary>
    private double TiempoDeConcentracionAhora
    {
        get
        {
            // A concurrent setup takes the slowest surface. Consecutive mode and the case where
            // neither button is checked both take the sum branch below.
            if (RadioButtonConcurrente.Checked)
            {
                // Enumerable.Max throws on an empty sequence, so the Count guard returns 0
                // instead. For example, surfaces with times 12, 8 and 5 give 12.
                return SuperficiesAhora.Count > 0 ? SuperficiesAhora.Max(S => S.TiempoDeConcentracion) : 0d;
            }
            // Sum over an empty list is 0, so no guard is needed here. The same times 12, 8 and 5
            // give 25.
            return SuperficiesAhora.Sum(S => S.TiempoDeConcentracion);
        }
    }

    /// <summary>Tiempo de concentración de las superficies anteriores: el máximo si la aportación es concurrente, la suma si es consecutiva.</summary>
    private double TiempoDeConcentracionAntes
    {
        get
        {
            // Same rule as the Ahora property, applied to the Antes list and driven by the same
            // pair of radio buttons.
            if (RadioButtonConcurrente.Checked)
            {
                // The guard is needed because Max on zero surfaces would throw. Times 10 and 4
                // give 10.
                return SuperficiesAntes.Count > 0 ? SuperficiesAntes.Max(S => S.TiempoDeConcentracion) : 0d;
            }
            // Consecutive mode, or neither button checked, adds the times: 10 and 4 give 14.
            return SuperficiesAntes.Sum(S => S.TiempoDeConcentracion);
        }
    }

    #endregion

    #region Constructores

    /// <summary>Instancia un formulario de GastoPuntualPluvialEnCuenca para crear uno nuevo.
    /// 
    /// Este formulario define la creación (o modificación) de un objeto de GastoPluvialPuntualEnCuenca, definiendo:
    /// 
    /// - Las características generales.
    /// 
    /// - Las superficies (con clic derecho sobre la cuenca).
    /// 
    /// - Los cálculos hidrológicos.
    /// 
    /// </summary>
    internal FormularioParaGastoPuntualPluvialEnCuenca(Cuenca Cuenca)
    {
        // InitializeComponent must run first, because Inicializacion and every line below reach
        // controls it creates. In the reverse order those fields would still be null.
        InitializeComponent(); Inicializacion();
        this.Cuenca = Cuenca;
        // Both lists are created before any SelectedIndexChanged hook is attached. A later tab
        // switch that calls ActualizarGastos therefore always finds them. Both sides start with
        // zero surfaces.
        SuperficiesAhora = [];
        SuperficiesAntes = [];

        // EditingControlShowing fires each time a cell enters edit mode and passes in the hosted
        // editing control. Each of the eight grids gets its own handler.
        DataGridViewRacionalAhora.EditingControlShowing += DataGridViewRacionalAhoraEditingControlShowing!;
        DataGridViewTR55Ahora.EditingControlShowing += DataGridViewTR55AhoraEditingControlShowing!;
        DataGridViewVenTChowAhora.EditingControlShowing += DataGridViewVenTChowAhoraEditingControlShowing!;
        DataGridViewHUTAhora.EditingControlShowing += DataGridViewHUTAhoraEditingControlShowing!;
        // A change of the Ahora method tab refreshes both sides, not only Ahora.
        TabControlAhora.SelectedIndexChanged += TabControlAhora_SelectedIndexChanged!;

        // The Antes grids mirror the Ahora ones, each with its own EditingControlShowing handler.
        DataGridViewRacionalAntes.EditingControlShowing += DataGridViewRacionalAntesEditingControlShowing!;
        DataGridViewTR55Antes.EditingControlShowing += DataGridViewTR55AntesEditingControlShowing!;
        DataGridViewVenTChowAntes.EditingControlShowing += DataGridViewVenTChowAntesEditingControlShowing!;
        DataGridViewHUTAntes.EditingControlShowing += DataGridViewHUTAntesEditingControlShowing!;
        // Mirrors the Ahora tab hook: an Antes tab change also refreshes both sides.
        TabControlAntes.SelectedIndexChanged += TabControlAntes_SelectedIndexChanged!;
    }

    #endregion

    #region Métodos

    #region Inicialización

    /// <summary>Define lo que sucede al cargarse la ventana.</summary>
    private void Inicializacion()
    {
        // This runs before the constructor assigns SuperficiesAhora and SuperficiesAntes. Any
        // SelectedIndexChanged handler on the combo that this assignment triggers must not read
        // those lists.
        ComboBoxMetodoDeGastoPico.SelectedIndex = 0;
    }

    /// <summary>Define lo que sucede al cambiar el valor SelectedIndex de la propiedad TabControl.</summary>
    private void TabControlAhora_SelectedIndexChanged(object sender, EventArgs d)
    {
        // The sender and arguments are ignored. Any selection change simply triggers the full
        // refresh.
        ActualizarGastos();
    }

    /// <summary>Define lo que sucede al cambiar el valor SelectedIndex de la propiedad TabControl.</summary>
    private void TabControlAntes_SelectedIndexChanged(object sender, EventArgs d)
    {
        // The same full refresh as the Ahora handler; the sender is ignored.
        ActualizarGastos();
    }

    #endregion

    #region Actualización de gastos

    /// <summary>Recalcula un lado (true: ahora, false: antes); sus totales cubren los cuatro métodos.</summary>
    private void MétodoRacional(bool Ahora) { if (Ahora) ActualizarTotalesAhora(); else ActualizarTotalesAntes(); }
    /// <summary>
    /// All four method entry points end in the same side refresh. The selected tab only decides
    /// whether a refresh happens, not which calculation runs.
    /// </summary>
    private void MétodoTR55(bool Ahora) => MétodoRacional(Ahora);
    private void MétodoVentTChow(bool Ahora) => MétodoRacional(Ahora);
    private void MétodoHidrogramaUnitarioTriangular(bool Ahora) => MétodoRacional(Ahora);

    /// <summary>Actualiza los datos y el gasto máximo.</summary>
    internal void ActualizarGastos()
    {
        // The condition also holds for an empty list, so the Ahora totals are refreshed even when
        // there are no surfaces.
        if (SuperficiesAhora.Count >= 0)
        {
            // Only a selected tab that matches one of the four Ahora pages triggers a refresh. If
            // SelectedTab is null or any other page, this side is not recomputed.
            if (TabControlAhora.SelectedTab == TabPageRacionalAhora)
            {
                MétodoRacional(true);
            }
            else if (TabControlAhora.SelectedTab == TabPageTR55Ahora)
            {
                MétodoTR55(true);
            }
            else if (TabControlAhora.SelectedTab == TabPageVenTChowAhora)
            {
                MétodoVentTChow(true);
            }
            else if (TabControlAhora.SelectedTab == TabPageHUTAhora)
            {
                MétodoHidrogramaUnitarioTriangular(true);
            }
        }
        // The Antes side is handled independently of Ahora and also runs when the list is empty.
        if (SuperficiesAntes.Count >= 0)
        {
            // tabPage1 through tabPage4 stand for Racional, TR-55, VenTChow and HUT in this order.
            // A tab outside these four skips the Antes refresh.
            if (TabControlAntes.SelectedTab == tabPage1)
            {
                MétodoRacional(false);
            }
            else if (TabControlAntes.SelectedTab == tabPage2)
            {
                MétodoTR55(false);
            }
            else if (TabControlAntes.SelectedTab == tabPage3)
            {
                MétodoVentTChow(false);
            }
            else if (TabControlAntes.SelectedTab == tabPage4)
            {
                MétodoHidrogramaUnitarioTriangular(false);
            }
        }
    }

    #endregion

    #region Excepciones

    /// <summary>Comprueba las condiciones necesarias para aplicar el método Racional y muestra el mensaje correspondiente si hay una que no se cumple.</summary>
    internal void ComprobarCondicionesParaMétodoRacional()
    {
        // Racional checks only this one condition; the station text boxes and the area total do
        // not matter here. The method returns nothing, so a caller learns of a failure only
        // through the modal message.
        if (!RadioButtonConcurrente.Checked && !RadioButtonConsecutivo.Checked)
        {
            System.Windows.Forms.MessageBox.Show("Hay un error en la sección Condiciones: se debe elegir el método de Aportación de superficies, de lo contrario el método Racional no sugiere un valor para el Tiempo de concentración.");
        }
    }

    /// <summary>Comprueba las condiciones necesarias para aplicar el método TR-55 y muestra el mensaje correspondiente si hay una que no se cumple.</summary>
    internal void ComprobarCondicionesParaMétodoTR55()
    {
        // Each failed condition shows its own modal message, and checking continues afterward.
        // With no radio button checked and both station boxes empty, the user sees three messages
        // in a row.
        if (!RadioButtonConcurrente.Checked && !RadioButtonConsecutivo.Checked)
        {
            System.Windows.Forms.MessageBox.Show("Hay un error en la sección Condiciones: se debe elegir el método de Aportación de superficies, de lo contrario el método TR-55 no sugiere un valor para el Tiempo de concentración.");
        }
        if (string.IsNullOrEmpty(TextBoxNubeDeEstaciones.Text))
        {
            System.Windows.Forms.MessageBox.Show("Hay un error en la sección Condiciones: el método TR-55 requiere un archivo de precipitación por punto, antes de aplicar este método cree un objeto de la clase Nube de estaciones pluviográficas en esta cuenca.");
        }
        if (string.IsNullOrEmpty(TextBoxEstacionOEstaciones.Text))
        {
            System.Windows.Forms.MessageBox.Show("Hay un error en la sección Condiciones: la intensidad de lluvia por el método TR-55 depende de la elección de una estación en la nube de estaciones pluviográficas.");
        }
        // The area test runs only in consecutive mode, and only when both station boxes have text.
        // Any earlier failure, or concurrent mode, ends the method here without an area message.
        if (!RadioButtonConsecutivo.Checked || string.IsNullOrEmpty(TextBoxNubeDeEstaciones.Text) || string.IsNullOrEmpty(TextBoxEstacionOEstaciones.Text))
        {
            return;
        }
        if (Convert.ToDouble(TextBoxAreaTotalTR55Ahora.Text) > 3f)
        {
            System.Windows.Forms.MessageBox.Show("Hay un error en la sección Condiciones: el método de Aportación de superficies para el método TR-55 es concurrente porque el área total es mayor a 2.59 km².");
        }
    }

    /// <summary>Comprueba las condiciones necesarias para aplicar el método de Venard-TChow y muestra el mensaje correspondiente si hay una que no se cumple.</summary>
    internal void ComprobarCondicionesParaMétodoVenTChow()
    {
        // Same three presence checks as TR-55, each with its own message and none of them stopping
        // the rest.
        if (!RadioButtonConcurrente.Checked && !RadioButtonConsecutivo.Checked)
        {
            System.Windows.Forms.MessageBox.Show("Hay un error en la sección Condiciones: se debe elegir el método de Aportación de superficies, de lo contrario el método de Venard-TChow no sugiere un valor para el Tiempo de concentración.");
        }
        if (string.IsNullOrEmpty(TextBoxNubeDeEstaciones.Text))
        {
            System.Windows.Forms.MessageBox.Show("Hay un error en la sección Condiciones: el método de Venard-TChow depende de la elección de una estación en una nube de estaciones pluviométricas.");
        }
        if (string.IsNullOrEmpty(TextBoxEstacionOEstaciones.Text))
        {
            System.Windows.Forms.MessageBox.Show("Hay un error en la sección Condiciones: la precipitación en exceso por el método de Venard-TChow depende de la elección de una estación en una nube de estaciones pluviométricas.");
        }
        // The same gate as TR-55: only consecutive mode with both station boxes filled goes on to
        // the area test.
        if (!RadioButtonConsecutivo.Checked || string.IsNullOrEmpty(TextBoxNubeDeEstaciones.Text) || string.IsNullOrEmpty(TextBoxEstacionOEstaciones.Text))
        {
            return;
        }
        // Compares the Ahora VenTChow total strictly against 104600: 104600 passes, while 104601
        // shows the message. Non-numeric text throws during parsing, just as in the TR-55 check.
        if (Convert.ToDouble(TextBoxAreaTotalVenTChowAhora.Text) > 104600f)
        {
            System.Windows.Forms.MessageBox.Show("Hay un error en la sección Condiciones: el método de Aportación de superficies para el método Venard-TChow es concurrente porque el área total es mayor a 104600 m².");
        }
    }

    /// <summary>Comprueba las condiciones necesarias para aplicar el método del Hidrograma Unitario Triangular y muestra el mensaje correspondiente si hay una que no se cumple.</summary>
    internal void ComprobarCondicionesParaMétodoHUT()
    {
        // Same pattern as the other station-based checks: up to three presence messages, then the
        // area test only in consecutive mode with both station boxes filled.
        if (!RadioButtonConcurrente.Checked && !RadioButtonConsecutivo.Checked)
        {
            System.Windows.Forms.MessageBox.Show("Hay un error en la sección Condiciones: se debe elegir el método de Aportación de superficies, de lo contrario el método del Hidrograma Unitario Triangular no sugiere un valor para el Tiempo de concentración.");
        }
        if (string.IsNullOrEmpty(TextBoxNubeDeEstaciones.Text))
        {
            System.Windows.Forms.MessageBox.Show("Hay un error en la sección Condiciones: el método del Hidrograma Unitario Triangular depende de la elección de una estación en una nube de estaciones pluviométricas.");
        }
        if (string.IsNullOrEmpty(TextBoxEstacionOEstaciones.Text))
        {
            System.Windows.Forms.MessageBox.Show("Hay un error en la sección Condiciones: la precipitación en exceso por el método del Hidrograma Unitario Triangular depende de la elección de una estación en una nube de estaciones pluviométricas.");
        }
        // Returning here means an Antes total is never examined. Only the Ahora HUT box below
        // feeds the area test.
        if (!RadioButtonConsecutivo.Checked || string.IsNullOrEmpty(TextBoxNubeDeEstaciones.Text) || string.IsNullOrEmpty(TextBoxEstacionOEstaciones.Text))
        {
            return;
        }
        // A strict comparison against 21 on the Ahora HUT total: 21 passes, while 21.5 shows the
        // message. Parsing fails with FormatException on empty or non-numeric text.
        if (Convert.ToDouble(TextBoxAreaTotalHUTAhora.Text) > 21f)
        {
            System.Windows.Forms.MessageBox.Show("Hay un error en la sección Condiciones: el método del Hidrograma Unitario Triangular puede ser concurrente porque el área total es mayor a 21 km² si la red hidrográfica de la cuenca es de primer o segundo orden.");
        }
    }
    #endregion

    #endregion
}
