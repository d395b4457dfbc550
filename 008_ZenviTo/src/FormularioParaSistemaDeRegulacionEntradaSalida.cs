/*
 * Edits the inflow (trunk and branches) and outflow settings of a SistemaDeRegulacion in a two-tab
 * dialog and recalculates the results as the inputs change. Section by section, the constructor
 * copies stored values into the controls, runs ActualizarTroncal, ActualizarDerivaciones or
 * ActualizarSalida once, and then subscribes the change handlers, each of which reruns the
 * matching Actualizar method through MotorParaCalculoDeRegulacion. Those methods leave behind
 * flags and the last AnalisisDeSalida, which ButtonAceptarClick uses to refuse or warn before
 * writing the edited values back. The '...' buttons close the form with DialogResult.Yes, and the
 * VisibleChanged handler refreshes the counts when the form is shown again.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace ZenviTo
{
    /// <summary>
    /// The flags and the analysis kept below are results of the last recalculation and are exactly
    /// what ButtonAceptarClick checks, so the red warnings on screen and the accept checks agree.
    /// </summary>
    internal class FormularioParaSistemaDeRegulacionEntradaSalida : Form
    {
        internal SistemaDeRegulacion SistemaDeRegulacion;
        /// <summary>
        /// Set by ActualizarTroncal when the allowed flow is below GastoNecesario; it blocks
        /// Aceptar unless the inflow section is omitted.
        /// </summary>
        private bool DiametroDeTroncalInsuficiente;
        /// <summary>
        /// Set by ActualizarDerivaciones when fewer branches are drawn than the analysis needs; it
        /// also blocks Aceptar.
        /// </summary>
        private bool DerivacionesInsuficientes;
        /// <summary>
        /// Result of the most recent ActualizarSalida call; the constructor always runs one, so it
        /// is set before Aceptar reads GastoDeSalida and TiempoDeVaciado from it.
        /// </summary>
        private MotorParaCalculoDeRegulacion.AnalisisDeSalida AnalisisDeSalida;
        /// <summary>
        /// True when the last drain time was over 24 hours; on accept it only triggers a warning
        /// and does not stop the save.
        /// </summary>
        private bool ExcesoDeTiempoDeVaciado;
        private TabControl TabControl;
        private TabPage TabPageEntrada;
        private TableLayoutPanel tableLayoutPanel1;
        private GroupBox GroupBoxTroncal;
        private GroupBox GroupBoxDerivaciones;
        private TabPage TabPageSalida;
        private TableLayoutPanel tableLayoutPanel2;
        private GroupBox groupBox3;
        private TableLayoutPanel tableLayoutPanel4;
        private Label label1;
        private Label label2;
        private NumericUpDown NumericUpDownCoeficienteDeDescargaDeTroncal;
        private NumericUpDown NumericUpDownCargaHidraulicaDeTroncal;
        private GroupBox groupBox4;
        private TableLayoutPanel tableLayoutPanel3;
        private Button ButtonAceptar;
        private Button ButtonCancelar;
        private Label label8;
        private Label label9;
        private Label label10;
        private TableLayoutPanel tableLayoutPanel5;
        private GroupBox groupBox5;
        private TableLayoutPanel tableLayoutPanel6;
        private Label label4;
        private Label label5;
        private NumericUpDown NumericUpDownCoeficienteDeDescargaDeDerivaciones;
        private NumericUpDown NumericUpDownCargaHidraulicaDeDerivaciones;
        private GroupBox groupBox6;
        private TableLayoutPanel tableLayoutPanel7;
        private Label label11;
        private Label label13;
        private Label label14;
        private TextBox TextBoxGastoNecesarioDeTroncal;
        private TextBox TextBoxGastoPermitidoDeTroncal;
        private PictureBox pictureBox1;
        private PictureBox pictureBox2;
        private TableLayoutPanel tableLayoutPanel8;
        private GroupBox groupBox7;
        private TableLayoutPanel tableLayoutPanel9;
        private GroupBox groupBox8;
        private GroupBox groupBox9;
        private GroupBox groupBox10;
        private Panel panel1;
        private TableLayoutPanel tableLayoutPanel10;
        private TableLayoutPanel tableLayoutPanel11;
        private TableLayoutPanel tableLayoutPanel13;
        private TableLayoutPanel tableLayoutPanel12;
        private PictureBox pictureBox4;
        private Panel panel2;
        private TableLayoutPanel tableLayoutPanel14;
        private Label label6;
        private Label label15;
        private Label LabelTiempoDeVaciado;
        private Label label18;
        private NumericUpDown NumericUpDownCoeficienteDeDescargaDeSalida;
        private ComboBox ComboBoxDiametroDeSalida;
        private Label label19;
        private Label label22;
        private ComboBox ComboBoxDiametroDeDren;
        private Label label3;
        private Button ButtonAgregarDerivacionEntrada;
        private Label label7;
        private Label label12;
        private TextBox TextBoxGastoPropuesto;
        private TextBox TextBoxGastoDeSalida;
        private TextBox TextBoxTiempoPico;
        private TextBox TextBoxTiempoDeVaciado;
        private NumericUpDown NumericUpDownAlturaDeSalida;
        private TextBox TextBoxTuberiasDeSalida;
        private Label label17;
        private TextBox TextBoxDerivacionesNecesarias;
        private TextBox TextBoxGastoPermitidoDeDerivaciones;
        private TextBox TextBoxDerivacionesDibujadas;
        private RadioButton RadioButtonTroncalPorOrificio;
        private RadioButton RadioButtonTroncalPorVertedor;
        private RadioButton RadioButtonDerivacionesPorOrificio;
        private RadioButton RadioButtonDerivacionesPorVertedor;
        private ComboBox ComboBoxDiametroDeTroncal;
        private ComboBox ComboBoxDiametroDeDerivaciones;
        private Label LabelDiametroInsuficienteDeTroncal;
        private Label LabelDerivacionesInsuficiente;
        private Chart ChartHidrogramaDeSalida;
        private CheckBox CheckBoxOmitirCaracteristicasDeEntrada;
        private Button ButtonAgregarDerivacionSalida;
        private CheckBox CheckBoxConsiderarUnicamenteDren;

        /// <summary>
        /// Copied once from SistemaDeRegulacion.GastoDeNecesario in the constructor; it must be set
        /// before the first ActualizarTroncal and ActualizarDerivaciones because both compare
        /// against it.
        /// </summary>
        private double GastoNecesario { get; }

        /// <summary>
        /// Reads the live checkbox, not SistemaDeRegulacion, so it reflects edits that have not
        /// been accepted.
        /// </summary>
        internal bool OmitirCaracteristicasDeEntrada
        {
            get { return CheckBoxOmitirCaracteristicasDeEntrada.Checked; }
        }

        internal bool ConsiderarUnicamenteDren
        {
            get { return CheckBoxConsiderarUnicamenteDren.Checked; }
        }

        /// <summary>
        /// Set by the two '...' buttons just before the form closes with DialogResult.Yes; the
        /// VisibleChanged handler checks them when the form is shown again, refreshes the results
        /// and clears them.
        /// </summary>
        private bool SeleccionandoDerivacionDeEntrada = false;
        private bool SeleccionandoDerivacionDeSalida = false;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Loads each control from SistemaDeRegulacion and only afterwards attaches that section's
        /// change handlers, so the loading does not trigger recalculation; each section ends with
        /// one explicit Actualizar call instead. Stored indices must be valid for their lists,
        /// since an out-of-range SelectedIndex throws ArgumentOutOfRangeException.
        /// </summary>
        internal FormularioParaSistemaDeRegulacionEntradaSalida(SistemaDeRegulacion SistemaDeRegulacion)
        {
            InitializeComponent();
            this.SistemaDeRegulacion = SistemaDeRegulacion;

            RadioButtonTroncalPorOrificio.Checked = SistemaDeRegulacion.TroncalPorOrificio;
            RadioButtonTroncalPorVertedor.Checked = !RadioButtonTroncalPorOrificio.Checked;
            NumericUpDownCargaHidraulicaDeTroncal.Value = Convert.ToDecimal(SistemaDeRegulacion.CargaHidraulicaDeTroncal);
            NumericUpDownCoeficienteDeDescargaDeTroncal.Value = Convert.ToDecimal(SistemaDeRegulacion.CoeficienteDeDescargaDeTroncal);
            // Trunk diameters are the Manifold keys; the branch diameter list further down depends
            // on which one is selected, so this must come first.
            SistemaDeRegulacion.Camara.Manifold.Keys.ToList().ForEach(D => ComboBoxDiametroDeTroncal.Items.Add(D));
            ComboBoxDiametroDeTroncal.SelectedIndex = SistemaDeRegulacion.IndiceDeDiametroDeTroncal;
            GastoNecesario = SistemaDeRegulacion.GastoDeNecesario;
            TextBoxGastoNecesarioDeTroncal.Text = GastoNecesario.ToString("N3");
            ActualizarTroncal();
            RadioButtonTroncalPorOrificio.CheckedChanged += RadioButtonTroncalPorOrificioCheckedChanged;
            RadioButtonTroncalPorVertedor.CheckedChanged += RadioButtonTroncalPorOrificioCheckedChanged;
            NumericUpDownCargaHidraulicaDeTroncal.ValueChanged += NumericUpDownTroncalValueChanged;
            NumericUpDownCoeficienteDeDescargaDeTroncal.ValueChanged += NumericUpDownTroncalValueChanged;
            ComboBoxDiametroDeTroncal.SelectedIndexChanged += ComboBoxDiametroDeTroncalSelectedIndexChanged;

            RadioButtonDerivacionesPorOrificio.Checked = SistemaDeRegulacion.DerivacionesPorOrificio;
            RadioButtonDerivacionesPorVertedor.Checked = !RadioButtonDerivacionesPorOrificio.Checked;
            NumericUpDownCoeficienteDeDescargaDeDerivaciones.Enabled = RadioButtonDerivacionesPorOrificio.Checked;
            NumericUpDownCargaHidraulicaDeDerivaciones.Value = Convert.ToDecimal(SistemaDeRegulacion.CargaHidraulicaDeDerivaciones);
            NumericUpDownCoeficienteDeDescargaDeDerivaciones.Value = Convert.ToDecimal(SistemaDeRegulacion.CoeficienteDeDescargaDeDerivaciones);
            // Parses the selected trunk diameter back from the combo text to look up, in Manifold,
            // the branch diameters allowed for it.
            int diametroDeTroncal = Convert.ToInt32(ComboBoxDiametroDeTroncal.Text);
            SistemaDeRegulacion.Camara.Manifold[diametroDeTroncal].ForEach(D => ComboBoxDiametroDeDerivaciones.Items.Add(D));
            ComboBoxDiametroDeDerivaciones.SelectedIndex = SistemaDeRegulacion.IndiceDeDiametroDeDerivaciones;
            TextBoxDerivacionesDibujadas.Text = SistemaDeRegulacion.NoDeDerivacionesDeEntrada.ToString();
            ActualizarDerivaciones();
            RadioButtonDerivacionesPorOrificio.CheckedChanged += RadioButtonDerivacionesPorOrificioCheckedChanged;
            RadioButtonDerivacionesPorVertedor.CheckedChanged += RadioButtonDerivacionesPorOrificioCheckedChanged;
            NumericUpDownCargaHidraulicaDeDerivaciones.ValueChanged += NumericUpDownDerivacionesValueChanged;
            NumericUpDownCoeficienteDeDescargaDeDerivaciones.ValueChanged += NumericUpDownDerivacionesValueChanged;
            ComboBoxDiametroDeDerivaciones.SelectedIndexChanged += ComboBoxDiametroDeDerivacionesSelectedIndexChanged;

            // The omit checkbox's handler is attached in InitializeComponent, so when this changes
            // the value from unchecked it already disables the trunk and branch groups.
            CheckBoxOmitirCaracteristicasDeEntrada.Checked = SistemaDeRegulacion.OmitirCaracteristicasDeEntrada;
            // Drain-only mode can be toggled only when the drain is enabled in the system.
            CheckBoxConsiderarUnicamenteDren.Enabled = SistemaDeRegulacion.DrenHabilitado;
            CheckBoxConsiderarUnicamenteDren.Checked = SistemaDeRegulacion.ConsiderarUnicamenteDren;
            SistemaDeRegulacion.Camara.DiametrosDeSalida.ForEach(D => ComboBoxDiametroDeSalida.Items.Add(D));
            ComboBoxDiametroDeSalida.SelectedIndex = SistemaDeRegulacion.IndiceDeDiametroDeSalida;
            NumericUpDownAlturaDeSalida.Value = Convert.ToDecimal(SistemaDeRegulacion.AlturaDeSalida);
            TextBoxTuberiasDeSalida.Text = SistemaDeRegulacion.NoDeDerivacionesDeSalida.ToString();
            // In drain-only mode the outlet pipe inputs are locked;
            // CheckBoxConsiderarUnicamenteDrenCheckedChanged applies the same rule later, so both
            // places must stay in step.
            bool habilitarSalida = !CheckBoxConsiderarUnicamenteDren.Checked;
            ButtonAgregarDerivacionSalida.Enabled = habilitarSalida;
            NumericUpDownAlturaDeSalida.Enabled = habilitarSalida;
            ComboBoxDiametroDeSalida.Enabled = habilitarSalida;
            NumericUpDownCoeficienteDeDescargaDeSalida.Value = Convert.ToDecimal(SistemaDeRegulacion.CoeficienteDeDescargaDeSalida);
            // Keeps only drain diameters that fit within Plantilla once converted from inches to
            // metres at 0.0254 m per inch; with Plantilla 0.20, an 8 in drain (0.2032 m) is left
            // out while a 6 in drain (0.1524 m) is listed.
            SistemaDeRegulacion.DiametrosDeDren
                .Where(D => D * 0.0254 <= SistemaDeRegulacion.Plantilla)
                .ToList()
                .ForEach(D => ComboBoxDiametroDeDren.Items.Add(D));
            ComboBoxDiametroDeDren.SelectedIndex = SistemaDeRegulacion.IndiceDeDiametroDeDren;
            ComboBoxDiametroDeDren.Enabled = SistemaDeRegulacion.DrenHabilitado;
            // The proposed outflow is shown once here; nothing on the form recalculates it.
            TextBoxGastoPropuesto.Text = SistemaDeRegulacion.GastoPropuestoDeSalida.ToString("N3");
            ActualizarSalida();
            // The drain combo shares the outlet handler, so any outlet input change reruns the
            // full outflow analysis and redraws the chart.
            CheckBoxConsiderarUnicamenteDren.CheckedChanged += CheckBoxConsiderarUnicamenteDrenCheckedChanged;
            ComboBoxDiametroDeSalida.SelectedIndexChanged += ComboBoxSalidaSelectedIndexChanged;
            NumericUpDownAlturaDeSalida.ValueChanged += NumericUpDownSalidaValueChanged;
            NumericUpDownCoeficienteDeDescargaDeSalida.ValueChanged += NumericUpDownSalidaValueChanged;
            ComboBoxDiametroDeDren.SelectedIndexChanged += ComboBoxSalidaSelectedIndexChanged;
        }

        /// <summary>
        /// Reads the trunk inputs straight from the controls, gets the allowed flow from
        /// AnalisisDeEntrada.Troncal.GastoPermitido and compares it with GastoNecesario. The
        /// comparison is strict: with 5.750 needed and 5.750 allowed the diameter counts as
        /// sufficient.
        /// </summary>
        private void ActualizarTroncal()
        {
            bool porOrificio = RadioButtonTroncalPorOrificio.Checked;
            double cargaHidraulica = Convert.ToDouble(NumericUpDownCargaHidraulicaDeTroncal.Value);
            double coeficienteDeDescarga = Convert.ToDouble(NumericUpDownCoeficienteDeDescargaDeTroncal.Value);
            int diametro = Convert.ToInt32(ComboBoxDiametroDeTroncal.Text);
            double gastoPermitido = MotorParaCalculoDeRegulacion.AnalisisDeEntrada.Troncal.GastoPermitido(porOrificio, cargaHidraulica, coeficienteDeDescarga, diametro);
            TextBoxGastoPermitidoDeTroncal.Text = gastoPermitido.ToString("N3");
            DiametroDeTroncalInsuficiente = gastoPermitido < GastoNecesario;
            LabelDiametroInsuficienteDeTroncal.Visible = DiametroDeTroncalInsuficiente;
        }

        /// <summary>
        /// Rebuilds the branch analysis from the current controls and GastoNecesario, shows the
        /// required branches and allowed flow, and compares the required count with the count drawn
        /// in SistemaDeRegulacion; 7 drawn against 8 needed shows the warning, 8 against 8 does
        /// not.
        /// </summary>
        private void ActualizarDerivaciones()
        {
            TextBoxDerivacionesDibujadas.Text = SistemaDeRegulacion.NoDeDerivacionesDeEntrada.ToString();
            bool porOrificio = RadioButtonDerivacionesPorOrificio.Checked;
            double cargaHidraulica = Convert.ToDouble(NumericUpDownCargaHidraulicaDeDerivaciones.Value);
            double coeficienteDeDescarga = Convert.ToDouble(NumericUpDownCoeficienteDeDescargaDeDerivaciones.Value);
            int diametro = Convert.ToInt32(ComboBoxDiametroDeDerivaciones.Text);
            MotorParaCalculoDeRegulacion.AnalisisDeEntrada.Derivaciones derivaciones = new MotorParaCalculoDeRegulacion.AnalisisDeEntrada.Derivaciones(SistemaDeRegulacion, porOrificio, GastoNecesario, coeficienteDeDescarga, diametro, cargaHidraulica);
            // In weir mode the coefficient control is disabled and takes the coefficient the
            // analysis returns; if that differs from the current value, ValueChanged runs this
            // method again with it.
            if (!porOrificio)
                NumericUpDownCoeficienteDeDescargaDeDerivaciones.Value = Convert.ToDecimal(derivaciones.CoeficienteDeDescarga);
            TextBoxDerivacionesNecesarias.Text = derivaciones.DerivacionesNecesarias.ToString();
            TextBoxGastoPermitidoDeDerivaciones.Text = derivaciones.GastoPermitido.ToString("N3");
            DerivacionesInsuficientes = SistemaDeRegulacion.NoDeDerivacionesDeEntrada < derivaciones.DerivacionesNecesarias;
            LabelDerivacionesInsuficiente.Visible = DerivacionesInsuficientes;
        }

        private void ActualizarEntrada()
        {
            ActualizarTroncal();
            ActualizarDerivaciones();
        }

        /// <summary>
        /// Converts the outlet and drain diameters from inches to metres, clamps the outlet height,
        /// runs AnalisisDeSalida, then shows flow, peak time and drain time and redraws both
        /// hydrographs.
        /// </summary>
        private void ActualizarSalida()
        {
            TextBoxTuberiasDeSalida.Text = SistemaDeRegulacion.NoDeDerivacionesDeSalida.ToString();
            bool unicamenteDren = CheckBoxConsiderarUnicamenteDren.Checked;
            // The combo was filled from Camara.DiametrosDeSalida in the same order, so its index
            // selects the same entry here.
            double diametroDeSalida = SistemaDeRegulacion.Camara.DiametrosDeSalida[ComboBoxDiametroDeSalida.SelectedIndex] * 0.0254;
            double alturaDeSalida = Convert.ToDouble(NumericUpDownAlturaDeSalida.Value);
            // The highest allowed outlet height is the chamber height divided by 100, less the
            // pipe diameter; for Alto 200 and an 8 in pipe, 2.00 - 0.2032 = 1.7968, so a typed
            // 1.90 is cut back to 1.7968.
            double alturaMaxima = SistemaDeRegulacion.Camara.Alto / 100d - diametroDeSalida;
            if (alturaDeSalida > alturaMaxima)
            {
                alturaDeSalida = alturaMaxima;
                // Writing the clamped value raises ValueChanged, which calls this method again;
                // that inner pass is already within range, so it does not clamp again.
                NumericUpDownAlturaDeSalida.Value = Convert.ToDecimal(alturaDeSalida);
            }
            double diametroDeDren = SistemaDeRegulacion.DiametrosDeDren[ComboBoxDiametroDeDren.SelectedIndex] * 0.0254;
            double coeficienteDeDescarga = Convert.ToDouble(NumericUpDownCoeficienteDeDescargaDeSalida.Value);
            AnalisisDeSalida = new MotorParaCalculoDeRegulacion.AnalisisDeSalida(SistemaDeRegulacion, unicamenteDren, diametroDeSalida, alturaDeSalida, diametroDeDren, coeficienteDeDescarga);
            TextBoxGastoDeSalida.Text = AnalisisDeSalida.GastoDeSalida.ToString("N3");
            TextBoxTiempoPico.Text = AnalisisDeSalida.TiempoPicoDeSalida.ToString();

            // Strictly more than 24 hours: 24.00 is still shown as a number, while 24.01 shows
            // '+24 hrs.' in red.
            ExcesoDeTiempoDeVaciado = AnalisisDeSalida.TiempoDeVaciado > 24d;
            if (ExcesoDeTiempoDeVaciado)
            {
                TextBoxTiempoDeVaciado.ForeColor = Color.Red;
                LabelTiempoDeVaciado.ForeColor = Color.Red;
                TextBoxTiempoDeVaciado.Text = "+24 hrs.";
            }
            else
            {
                TextBoxTiempoDeVaciado.ForeColor = Color.Black;
                LabelTiempoDeVaciado.ForeColor = Color.Black;
                // The "N" format uses the current culture's default number of decimal places.
                TextBoxTiempoDeVaciado.Text = AnalisisDeSalida.TiempoDeVaciado.ToString("N");
            }

            List<double> hidrogramaDeEntrada = AnalisisDeSalida.HidrogramaDeEntrada;
            List<double> hidrogramaDeSalida = AnalisisDeSalida.HidrogramaDeSalida;
            // Both hydrographs must be non-empty, because Enumerable.Max throws
            // InvalidOperationException on an empty sequence.
            double maximoDeEntrada = hidrogramaDeEntrada.Max();
            double maximoDeSalida = hidrogramaDeSalida.Max();

            // Series are removed and recreated on every call so repeated recalculations do not
            // stack old curves.
            ChartHidrogramaDeSalida.Series.Clear();
            ChartArea area = ChartHidrogramaDeSalida.ChartAreas[0];
            // Labels fall every 25 samples and grid lines every 100; X runs to the longer
            // hydrograph's length because each point's X is its list index.
            area.AxisX.Interval = 25d;
            area.AxisX.MajorGrid.Interval = 100d;
            area.AxisX.MajorGrid.LineColor = Color.WhiteSmoke;
            area.AxisX.Minimum = 0d;
            area.AxisX.Maximum = Math.Max(hidrogramaDeEntrada.Count, hidrogramaDeSalida.Count);
            area.AxisY.Interval = 0.5;
            area.AxisY.MajorGrid.LineColor = Color.WhiteSmoke;
            area.AxisY.LabelStyle.Font = new Font(area.AxisY.LabelStyle.Font.FontFamily, 7.5f);
            area.AxisY.LabelStyle.Format = "0.00";
            area.AxisY.Minimum = 0d;
            // The Y ceiling is the next multiple of 0.5 above the larger peak. For example, a
            // peak of 2.3 gives floor(5.6) / 2 = 2.5, and a peak of 2.7 gives floor(6.4) / 2 = 3.
            area.AxisY.Maximum = Math.Floor(Math.Max(maximoDeEntrada, maximoDeSalida) * 2d + 1d) / 2d;

            // These names are the keys used just below to fetch each series, so they must match
            // exactly.
            ChartHidrogramaDeSalida.Series.Add("Hidrograma De Entrada");
            ChartHidrogramaDeSalida.Series.Add("Hidrograma De Salida");

            Series serieDeEntrada = ChartHidrogramaDeSalida.Series["Hidrograma De Entrada"];
            serieDeEntrada.ChartType = SeriesChartType.Line;
            serieDeEntrada.BorderWidth = 2;
            serieDeEntrada.Color = Color.Blue;
            serieDeEntrada.XValueType = ChartValueType.Int32;
            serieDeEntrada.YValueType = ChartValueType.Double;
            for (int indice = 0; indice < hidrogramaDeEntrada.Count; indice++)
                serieDeEntrada.Points.AddXY((double)indice, hidrogramaDeEntrada[indice]);

            Series serieDeSalida = ChartHidrogramaDeSalida.Series["Hidrograma De Salida"];
            serieDeSalida.ChartType = SeriesChartType.Line;
            serieDeSalida.BorderWidth = 2;
            serieDeSalida.Color = Color.Red;
            serieDeSalida.XValueType = ChartValueType.Int32;
            serieDeSalida.YValueType = ChartValueType.Double;
            for (int indice = 0; indice < hidrogramaDeSalida.Count; indice++)
                serieDeSalida.Points.AddXY((double)indice, hidrogramaDeSalida[indice]);
        }

        /// <summary>
        /// Runs when the form becomes visible again after a '...' button closed it. Both branch and
        /// outlet results are refreshed whichever button was used, re-reading the drawn counts from
        /// SistemaDeRegulacion, and then both flags are cleared so later shows skip the refresh.
        /// </summary>
        private void FormularioParaSistemaDeRegulacionEntradaSalidaVisibleChanged(object Object, EventArgs EventArgs)
        {
            if (Visible && (SeleccionandoDerivacionDeEntrada || SeleccionandoDerivacionDeSalida))
            {
                ActualizarDerivaciones();
                ActualizarSalida();
                SeleccionandoDerivacionDeEntrada = SeleccionandoDerivacionDeSalida = false;
            }
        }

        /// <summary>
        /// Both trunk radio buttons share this handler, so a switch runs it twice, once for the
        /// button losing the check and once for the one gaining it. Choosing orifice resets the
        /// coefficient to 0.75, which raises ValueChanged and another ActualizarTroncal when the
        /// value actually changes.
        /// </summary>
        private void RadioButtonTroncalPorOrificioCheckedChanged(object Object, EventArgs EventArgs)
        {
            if (RadioButtonTroncalPorOrificio.Checked)
                NumericUpDownCoeficienteDeDescargaDeTroncal.Value = Convert.ToDecimal(0.75);
            ActualizarTroncal();
        }

        private void NumericUpDownTroncalValueChanged(object Object, EventArgs EventArgs)
        {
            ActualizarTroncal();
        }

        /// <summary>
        /// Updates the trunk result first, then replaces the branch diameter list with the one
        /// Manifold gives for the new trunk diameter. Setting SelectedIndex to 0 needs that list to
        /// be non-empty and fires the branch combo's handler, which reruns ActualizarDerivaciones.
        /// </summary>
        private void ComboBoxDiametroDeTroncalSelectedIndexChanged(object Object, EventArgs EventArgs)
        {
            ActualizarTroncal();
            int diametroDeTroncal = Convert.ToInt32(ComboBoxDiametroDeTroncal.Text);
            ComboBoxDiametroDeDerivaciones.Items.Clear();
            SistemaDeRegulacion.Camara.Manifold[diametroDeTroncal].ForEach(D => ComboBoxDiametroDeDerivaciones.Items.Add(D));
            ComboBoxDiametroDeDerivaciones.SelectedIndex = 0;
        }

        /// <summary>
        /// Only enables or disables the inflow groups, with no recalculation; ButtonAceptarClick
        /// then skips both inflow checks and leaves the stored inflow settings as they were.
        /// </summary>
        private void CheckBoxOmitirEntradaCheckedChanged(object Object, EventArgs EventArgs)
        {
            GroupBoxTroncal.Enabled = GroupBoxDerivaciones.Enabled = !CheckBoxOmitirCaracteristicasDeEntrada.Checked;
        }

        /// <summary>
        /// Shared by both branch radio buttons, like the trunk handler. The coefficient is editable
        /// only for orifice, where it is reset to 0.75; in weir mode ActualizarDerivaciones fills
        /// it in.
        /// </summary>
        private void RadioButtonDerivacionesPorOrificioCheckedChanged(object Object, EventArgs EventArgs)
        {
            NumericUpDownCoeficienteDeDescargaDeDerivaciones.Enabled = RadioButtonDerivacionesPorOrificio.Checked;
            if (RadioButtonDerivacionesPorOrificio.Checked)
                NumericUpDownCoeficienteDeDescargaDeDerivaciones.Value = Convert.ToDecimal(0.75);
            ActualizarDerivaciones();
        }

        private void NumericUpDownDerivacionesValueChanged(object Object, EventArgs EventArgs)
        {
            ActualizarDerivaciones();
        }

        private void ComboBoxDiametroDeDerivacionesSelectedIndexChanged(object Object, EventArgs EventArgs)
        {
            ActualizarDerivaciones();
        }

        /// <summary>
        /// Locks or unlocks the outlet pipe inputs and reruns the outflow analysis in the new mode;
        /// the drain combo is not affected here.
        /// </summary>
        private void CheckBoxConsiderarUnicamenteDrenCheckedChanged(object Object, EventArgs EventArgs)
        {
            bool habilitarSalida = !CheckBoxConsiderarUnicamenteDren.Checked;
            ButtonAgregarDerivacionSalida.Enabled = habilitarSalida;
            NumericUpDownAlturaDeSalida.Enabled = habilitarSalida;
            ComboBoxDiametroDeSalida.Enabled = habilitarSalida;
            ActualizarSalida();
        }

        private void ComboBoxSalidaSelectedIndexChanged(object Object, EventArgs EventArgs)
        {
            ActualizarSalida();
        }

        private void NumericUpDownSalidaValueChanged(object Object, EventArgs EventArgs)
        {
            ActualizarSalida();
        }

        /// <summary>
        /// Records that an inflow branch selection was requested and closes with DialogResult.Yes,
        /// which the caller can tell apart from OK and Cancel. This path assigns nothing to
        /// SistemaDeRegulacion.
        /// </summary>
        private void ButtonAgregarDerivacionDeEntradaClick(object Object, EventArgs EventArgs)
        {
            SeleccionandoDerivacionDeEntrada = true;
            DialogResult = DialogResult.Yes;
            Close();
        }

        /// <summary>
        /// Same as the inflow button but for outlet pipes; it is disabled in drain-only mode.
        /// </summary>
        private void ButtonAgregarDerivacionDeSalidaClick(object Object, EventArgs EventArgs)
        {
            SeleccionandoDerivacionDeSalida = true;
            DialogResult = DialogResult.Yes;
            Close();
        }

        /// <summary>
        /// Checks run before any write: an insufficient trunk is reported before insufficient
        /// branches, and each switches to the inflow tab and returns with the form still open. With
        /// the inflow section omitted, both checks and the inflow writes are skipped. An excessive
        /// drain time only warns; the outflow settings and results are saved either way.
        /// </summary>
        private void ButtonAceptarClick(object Object, EventArgs EventArgs)
        {
            if (!CheckBoxOmitirCaracteristicasDeEntrada.Checked)
            {
                if (DiametroDeTroncalInsuficiente)
                {
                    MessageBox.Show("El Diámetro es insuficiente en el Troncal.", "Diámetro Insuficiente", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    TabControl.SelectedIndex = 0;
                    return;
                }
                if (DerivacionesInsuficientes)
                {
                    MessageBox.Show("Las Derivaciones son insuficiente.", "Derivaciones Insuficiente", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    TabControl.SelectedIndex = 0;
                    return;
                }
                SistemaDeRegulacion.TroncalPorOrificio = RadioButtonTroncalPorOrificio.Checked;
                SistemaDeRegulacion.CargaHidraulicaDeTroncal = Convert.ToDouble(NumericUpDownCargaHidraulicaDeTroncal.Value);
                SistemaDeRegulacion.CoeficienteDeDescargaDeTroncal = Convert.ToDouble(NumericUpDownCoeficienteDeDescargaDeTroncal.Value);
                SistemaDeRegulacion.IndiceDeDiametroDeTroncal = ComboBoxDiametroDeTroncal.SelectedIndex;
                SistemaDeRegulacion.DerivacionesPorOrificio = RadioButtonDerivacionesPorOrificio.Checked;
                SistemaDeRegulacion.CargaHidraulicaDeDerivaciones = Convert.ToDouble(NumericUpDownCargaHidraulicaDeDerivaciones.Value);
                SistemaDeRegulacion.CoeficienteDeDescargaDeDerivaciones = Convert.ToDouble(NumericUpDownCoeficienteDeDescargaDeDerivaciones.Value);
                SistemaDeRegulacion.IndiceDeDiametroDeDerivaciones = ComboBoxDiametroDeDerivaciones.SelectedIndex;
            }
            SistemaDeRegulacion.OmitirCaracteristicasDeEntrada = CheckBoxOmitirCaracteristicasDeEntrada.Checked;
            if (ExcesoDeTiempoDeVaciado)
                MessageBox.Show("El tiempo de vaciado es mayor a 24 hrs." + Environment.NewLine + "Esta condición no es recomendable, verifica el diseño del Sistema de Regulación.", "Exceso de Tiempo de Vaciado", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            SistemaDeRegulacion.ConsiderarUnicamenteDren = CheckBoxConsiderarUnicamenteDren.Checked;
            SistemaDeRegulacion.IndiceDeDiametroDeSalida = ComboBoxDiametroDeSalida.SelectedIndex;
            SistemaDeRegulacion.AlturaDeSalida = Convert.ToDouble(NumericUpDownAlturaDeSalida.Value);
            SistemaDeRegulacion.CoeficienteDeDescargaDeSalida = Convert.ToDouble(NumericUpDownCoeficienteDeDescargaDeSalida.Value);
            SistemaDeRegulacion.IndiceDeDiametroDeDren = ComboBoxDiametroDeDren.SelectedIndex;
            // Copies results from the analysis behind the values on screen, so what is saved
            // matches what the user last saw.
            SistemaDeRegulacion.GastoDeSalida = AnalisisDeSalida.GastoDeSalida;
            SistemaDeRegulacion.TiempoDeVaciado = AnalisisDeSalida.TiempoDeVaciado;
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Releases the component container when there is one, then lets Form dispose its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the two tab pages, the chart area later fetched as ChartAreas[0], and the bottom
        /// buttons. Only the '...' buttons, Aceptar, the omit checkbox and VisibleChanged are wired
        /// here; the recalculation handlers are attached in the constructor, which replaces the
        /// texts preset in the result boxes. Cancelar closes through its DialogResult alone.
        /// </summary>
        private void InitializeComponent()
        {
            ChartArea chartArea1 = new ChartArea();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormularioParaSistemaDeRegulacionEntradaSalida));
            TabControl = new TabControl();
            TabPageEntrada = new TabPage();
            tableLayoutPanel1 = new TableLayoutPanel();
            GroupBoxTroncal = new GroupBox();
            tableLayoutPanel2 = new TableLayoutPanel();
            groupBox3 = new GroupBox();
            tableLayoutPanel4 = new TableLayoutPanel();
            label8 = new Label();
            RadioButtonTroncalPorOrificio = new RadioButton();
            label1 = new Label();
            label2 = new Label();
            ComboBoxDiametroDeTroncal = new ComboBox();
            NumericUpDownCargaHidraulicaDeTroncal = new NumericUpDown();
            NumericUpDownCoeficienteDeDescargaDeTroncal = new NumericUpDown();
            RadioButtonTroncalPorVertedor = new RadioButton();
            groupBox4 = new GroupBox();
            tableLayoutPanel3 = new TableLayoutPanel();
            label9 = new Label();
            TextBoxGastoNecesarioDeTroncal = new TextBox();
            TextBoxGastoPermitidoDeTroncal = new TextBox();
            label10 = new Label();
            LabelDiametroInsuficienteDeTroncal = new Label();
            pictureBox1 = new PictureBox();
            GroupBoxDerivaciones = new GroupBox();
            tableLayoutPanel5 = new TableLayoutPanel();
            groupBox5 = new GroupBox();
            tableLayoutPanel6 = new TableLayoutPanel();
            label4 = new Label();
            label11 = new Label();
            label5 = new Label();
            NumericUpDownCargaHidraulicaDeDerivaciones = new NumericUpDown();
            NumericUpDownCoeficienteDeDescargaDeDerivaciones = new NumericUpDown();
            RadioButtonDerivacionesPorOrificio = new RadioButton();
            RadioButtonDerivacionesPorVertedor = new RadioButton();
            ComboBoxDiametroDeDerivaciones = new ComboBox();
            groupBox6 = new GroupBox();
            tableLayoutPanel7 = new TableLayoutPanel();
            label13 = new Label();
            TextBoxDerivacionesNecesarias = new TextBox();
            label3 = new Label();
            TextBoxDerivacionesDibujadas = new TextBox();
            ButtonAgregarDerivacionEntrada = new Button();
            TextBoxGastoPermitidoDeDerivaciones = new TextBox();
            label14 = new Label();
            LabelDerivacionesInsuficiente = new Label();
            pictureBox2 = new PictureBox();
            TabPageSalida = new TabPage();
            tableLayoutPanel8 = new TableLayoutPanel();
            groupBox7 = new GroupBox();
            ChartHidrogramaDeSalida = new Chart();
            panel1 = new Panel();
            tableLayoutPanel10 = new TableLayoutPanel();
            tableLayoutPanel9 = new TableLayoutPanel();
            groupBox10 = new GroupBox();
            tableLayoutPanel12 = new TableLayoutPanel();
            label22 = new Label();
            ComboBoxDiametroDeDren = new ComboBox();
            groupBox9 = new GroupBox();
            tableLayoutPanel13 = new TableLayoutPanel();
            label18 = new Label();
            NumericUpDownCoeficienteDeDescargaDeSalida = new NumericUpDown();
            groupBox8 = new GroupBox();
            tableLayoutPanel11 = new TableLayoutPanel();
            CheckBoxConsiderarUnicamenteDren = new CheckBox();
            label17 = new Label();
            TextBoxTuberiasDeSalida = new TextBox();
            ButtonAgregarDerivacionSalida = new Button();
            label19 = new Label();
            NumericUpDownAlturaDeSalida = new NumericUpDown();
            label7 = new Label();
            ComboBoxDiametroDeSalida = new ComboBox();
            pictureBox4 = new PictureBox();
            panel2 = new Panel();
            tableLayoutPanel14 = new TableLayoutPanel();
            label6 = new Label();
            label15 = new Label();
            LabelTiempoDeVaciado = new Label();
            label12 = new Label();
            TextBoxGastoPropuesto = new TextBox();
            TextBoxGastoDeSalida = new TextBox();
            TextBoxTiempoPico = new TextBox();
            TextBoxTiempoDeVaciado = new TextBox();
            ButtonAceptar = new Button();
            ButtonCancelar = new Button();
            CheckBoxOmitirCaracteristicasDeEntrada = new CheckBox();
            TabControl.SuspendLayout();
            TabPageEntrada.SuspendLayout();
            tableLayoutPanel1.SuspendLayout();
            GroupBoxTroncal.SuspendLayout();
            tableLayoutPanel2.SuspendLayout();
            groupBox3.SuspendLayout();
            tableLayoutPanel4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)NumericUpDownCargaHidraulicaDeTroncal).BeginInit();
            ((System.ComponentModel.ISupportInitialize)NumericUpDownCoeficienteDeDescargaDeTroncal).BeginInit();
            groupBox4.SuspendLayout();
            tableLayoutPanel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)pictureBox1).BeginInit();
            GroupBoxDerivaciones.SuspendLayout();
            tableLayoutPanel5.SuspendLayout();
            groupBox5.SuspendLayout();
            tableLayoutPanel6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)NumericUpDownCargaHidraulicaDeDerivaciones).BeginInit();
            ((System.ComponentModel.ISupportInitialize)NumericUpDownCoeficienteDeDescargaDeDerivaciones).BeginInit();
            groupBox6.SuspendLayout();
            tableLayoutPanel7.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)pictureBox2).BeginInit();
            TabPageSalida.SuspendLayout();
            tableLayoutPanel8.SuspendLayout();
            groupBox7.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)ChartHidrogramaDeSalida).BeginInit();
            panel1.SuspendLayout();
            tableLayoutPanel10.SuspendLayout();
            tableLayoutPanel9.SuspendLayout();
            groupBox10.SuspendLayout();
            tableLayoutPanel12.SuspendLayout();
            groupBox9.SuspendLayout();
            tableLayoutPanel13.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)NumericUpDownCoeficienteDeDescargaDeSalida).BeginInit();
            groupBox8.SuspendLayout();
            tableLayoutPanel11.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)NumericUpDownAlturaDeSalida).BeginInit();
            ((System.ComponentModel.ISupportInitialize)pictureBox4).BeginInit();
            panel2.SuspendLayout();
            tableLayoutPanel14.SuspendLayout();
            SuspendLayout();
            // 
            // TabControl
            // 
            TabControl.Controls.Add(TabPageEntrada);
            TabControl.Controls.Add(TabPageSalida);
            TabControl.Location = new Point(6, 7);
            TabControl.Margin = new Padding(7);
            TabControl.Name = "TabControl";
            TabControl.SelectedIndex = 0;
            TabControl.Size = new Size(970, 399);
            TabControl.TabIndex = 0;
            // 
            // TabPageEntrada
            // 
            TabPageEntrada.Controls.Add(tableLayoutPanel1);
            TabPageEntrada.Location = new Point(4, 24);
            TabPageEntrada.Name = "TabPageEntrada";
            TabPageEntrada.Padding = new Padding(3);
            TabPageEntrada.Size = new Size(962, 371);
            TabPageEntrada.TabIndex = 0;
            TabPageEntrada.Text = "Características de Entrada";
            TabPageEntrada.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel1
            // 
            tableLayoutPanel1.ColumnCount = 2;
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50f));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50f));
            tableLayoutPanel1.Controls.Add(GroupBoxTroncal, 0, 0);
            tableLayoutPanel1.Controls.Add(GroupBoxDerivaciones, 1, 0);
            tableLayoutPanel1.Dock = DockStyle.Fill;
            tableLayoutPanel1.Location = new Point(3, 3);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 1;
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 50f));
            tableLayoutPanel1.Size = new Size(956, 365);
            tableLayoutPanel1.TabIndex = 1;
            // 
            // GroupBoxTroncal
            // 
            GroupBoxTroncal.Controls.Add(tableLayoutPanel2);
            GroupBoxTroncal.Dock = DockStyle.Fill;
            GroupBoxTroncal.Location = new Point(3, 3);
            GroupBoxTroncal.Name = "GroupBoxTroncal";
            GroupBoxTroncal.Size = new Size(472, 359);
            GroupBoxTroncal.TabIndex = 0;
            GroupBoxTroncal.TabStop = false;
            GroupBoxTroncal.Text = "Troncal";
            // 
            // tableLayoutPanel2
            // 
            tableLayoutPanel2.ColumnCount = 2;
            tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50f));
            tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50f));
            tableLayoutPanel2.Controls.Add(groupBox3, 0, 1);
            tableLayoutPanel2.Controls.Add(groupBox4, 1, 1);
            tableLayoutPanel2.Controls.Add(pictureBox1, 0, 0);
            tableLayoutPanel2.Dock = DockStyle.Fill;
            tableLayoutPanel2.Location = new Point(3, 17);
            tableLayoutPanel2.Name = "tableLayoutPanel2";
            tableLayoutPanel2.RowCount = 2;
            tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Percent, 58.11209f));
            tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Percent, 41.88791f));
            tableLayoutPanel2.Size = new Size(466, 339);
            tableLayoutPanel2.TabIndex = 0;
            // 
            // groupBox3
            // 
            groupBox3.Controls.Add(tableLayoutPanel4);
            groupBox3.Dock = DockStyle.Fill;
            groupBox3.Location = new Point(3, 199);
            groupBox3.Name = "groupBox3";
            groupBox3.Size = new Size(227, 137);
            groupBox3.TabIndex = 0;
            groupBox3.TabStop = false;
            groupBox3.Text = "Análisis";
            // 
            // tableLayoutPanel4
            // 
            tableLayoutPanel4.ColumnCount = 4;
            tableLayoutPanel4.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 23.80952f));
            tableLayoutPanel4.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 23.80952f));
            tableLayoutPanel4.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 23.80952f));
            tableLayoutPanel4.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 28.57143f));
            tableLayoutPanel4.Controls.Add(label8, 0, 3);
            tableLayoutPanel4.Controls.Add(RadioButtonTroncalPorOrificio, 0, 0);
            tableLayoutPanel4.Controls.Add(label1, 0, 1);
            tableLayoutPanel4.Controls.Add(label2, 0, 2);
            tableLayoutPanel4.Controls.Add(ComboBoxDiametroDeTroncal, 3, 3);
            tableLayoutPanel4.Controls.Add(NumericUpDownCargaHidraulicaDeTroncal, 3, 1);
            tableLayoutPanel4.Controls.Add(NumericUpDownCoeficienteDeDescargaDeTroncal, 3, 2);
            tableLayoutPanel4.Controls.Add(RadioButtonTroncalPorVertedor, 2, 0);
            tableLayoutPanel4.Dock = DockStyle.Fill;
            tableLayoutPanel4.Location = new Point(3, 17);
            tableLayoutPanel4.Name = "tableLayoutPanel4";
            tableLayoutPanel4.RowCount = 4;
            tableLayoutPanel4.RowStyles.Add(new RowStyle(SizeType.Absolute, 29f));
            tableLayoutPanel4.RowStyles.Add(new RowStyle(SizeType.Absolute, 29f));
            tableLayoutPanel4.RowStyles.Add(new RowStyle(SizeType.Absolute, 29f));
            tableLayoutPanel4.RowStyles.Add(new RowStyle(SizeType.Percent, 100f));
            tableLayoutPanel4.Size = new Size(221, 117);
            tableLayoutPanel4.TabIndex = 0;
            // 
            // label8
            // 
            label8.AutoSize = true;
            tableLayoutPanel4.SetColumnSpan(label8, 3);
            label8.Dock = DockStyle.Fill;
            label8.Location = new Point(3, 87);
            label8.Name = "label8";
            label8.Size = new Size(150, 30);
            label8.TabIndex = 1;
            label8.Text = "Diámetro Comercial (in):";
            label8.TextAlign = ContentAlignment.MiddleRight;
            // 
            // RadioButtonTroncalPorOrificio
            // 
            RadioButtonTroncalPorOrificio.AutoSize = true;
            RadioButtonTroncalPorOrificio.Checked = true;
            tableLayoutPanel4.SetColumnSpan(RadioButtonTroncalPorOrificio, 2);
            RadioButtonTroncalPorOrificio.Dock = DockStyle.Fill;
            RadioButtonTroncalPorOrificio.Location = new Point(3, 3);
            RadioButtonTroncalPorOrificio.Name = "RadioButtonTroncalPorOrificio";
            RadioButtonTroncalPorOrificio.Size = new Size(98, 23);
            RadioButtonTroncalPorOrificio.TabIndex = 3;
            RadioButtonTroncalPorOrificio.TabStop = true;
            RadioButtonTroncalPorOrificio.Text = "Orificio";
            RadioButtonTroncalPorOrificio.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            label1.AutoSize = true;
            tableLayoutPanel4.SetColumnSpan(label1, 3);
            label1.Dock = DockStyle.Fill;
            label1.Location = new Point(3, 29);
            label1.Name = "label1";
            label1.Size = new Size(150, 29);
            label1.TabIndex = 0;
            label1.Text = "Carga Hidráulica (m):";
            label1.TextAlign = ContentAlignment.MiddleRight;
            // 
            // label2
            // 
            label2.AutoSize = true;
            tableLayoutPanel4.SetColumnSpan(label2, 3);
            label2.Dock = DockStyle.Fill;
            label2.Location = new Point(3, 58);
            label2.Name = "label2";
            label2.Size = new Size(150, 29);
            label2.TabIndex = 1;
            label2.Text = "Coeficiente de Descarga:";
            label2.TextAlign = ContentAlignment.MiddleRight;
            // 
            // ComboBoxDiametroDeTroncal
            // 
            ComboBoxDiametroDeTroncal.Dock = DockStyle.Fill;
            ComboBoxDiametroDeTroncal.DropDownStyle = ComboBoxStyle.DropDownList;
            ComboBoxDiametroDeTroncal.FormattingEnabled = true;
            ComboBoxDiametroDeTroncal.Location = new Point(159, 90);
            ComboBoxDiametroDeTroncal.Name = "ComboBoxDiametroDeTroncal";
            ComboBoxDiametroDeTroncal.Size = new Size(59, 23);
            ComboBoxDiametroDeTroncal.TabIndex = 8;
            // 
            // NumericUpDownCargaHidraulicaDeTroncal
            // 
            NumericUpDownCargaHidraulicaDeTroncal.DecimalPlaces = 2;
            NumericUpDownCargaHidraulicaDeTroncal.Dock = DockStyle.Fill;
            NumericUpDownCargaHidraulicaDeTroncal.Location = new Point(159, 32);
            NumericUpDownCargaHidraulicaDeTroncal.Minimum = new decimal(new int[] { 1, 0, 0, 131072 });
            NumericUpDownCargaHidraulicaDeTroncal.Name = "NumericUpDownCargaHidraulicaDeTroncal";
            NumericUpDownCargaHidraulicaDeTroncal.Size = new Size(59, 21);
            NumericUpDownCargaHidraulicaDeTroncal.TabIndex = 5;
            NumericUpDownCargaHidraulicaDeTroncal.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // NumericUpDownCoeficienteDeDescargaDeTroncal
            // 
            NumericUpDownCoeficienteDeDescargaDeTroncal.DecimalPlaces = 2;
            NumericUpDownCoeficienteDeDescargaDeTroncal.Dock = DockStyle.Fill;
            NumericUpDownCoeficienteDeDescargaDeTroncal.Location = new Point(159, 61);
            NumericUpDownCoeficienteDeDescargaDeTroncal.Minimum = new decimal(new int[] { 1, 0, 0, 131072 });
            NumericUpDownCoeficienteDeDescargaDeTroncal.Name = "NumericUpDownCoeficienteDeDescargaDeTroncal";
            NumericUpDownCoeficienteDeDescargaDeTroncal.Size = new Size(59, 21);
            NumericUpDownCoeficienteDeDescargaDeTroncal.TabIndex = 4;
            NumericUpDownCoeficienteDeDescargaDeTroncal.Value = new decimal(new int[] { 75, 0, 0, 131072 });
            // 
            // RadioButtonTroncalPorVertedor
            // 
            RadioButtonTroncalPorVertedor.AutoSize = true;
            tableLayoutPanel4.SetColumnSpan(RadioButtonTroncalPorVertedor, 2);
            RadioButtonTroncalPorVertedor.Dock = DockStyle.Fill;
            RadioButtonTroncalPorVertedor.Location = new Point(107, 3);
            RadioButtonTroncalPorVertedor.Name = "RadioButtonTroncalPorVertedor";
            RadioButtonTroncalPorVertedor.Size = new Size(111, 23);
            RadioButtonTroncalPorVertedor.TabIndex = 6;
            RadioButtonTroncalPorVertedor.Text = "Vertedor";
            RadioButtonTroncalPorVertedor.UseVisualStyleBackColor = true;
            // 
            // groupBox4
            // 
            groupBox4.Controls.Add(tableLayoutPanel3);
            groupBox4.Dock = DockStyle.Fill;
            groupBox4.Location = new Point(236, 199);
            groupBox4.Name = "groupBox4";
            groupBox4.Size = new Size(227, 137);
            groupBox4.TabIndex = 1;
            groupBox4.TabStop = false;
            groupBox4.Text = "Resultados";
            // 
            // tableLayoutPanel3
            // 
            tableLayoutPanel3.ColumnCount = 2;
            tableLayoutPanel3.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
            tableLayoutPanel3.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 66f));
            tableLayoutPanel3.Controls.Add(label9, 0, 0);
            tableLayoutPanel3.Controls.Add(TextBoxGastoNecesarioDeTroncal, 1, 0);
            tableLayoutPanel3.Controls.Add(TextBoxGastoPermitidoDeTroncal, 1, 1);
            tableLayoutPanel3.Controls.Add(label10, 0, 1);
            tableLayoutPanel3.Controls.Add(LabelDiametroInsuficienteDeTroncal, 0, 2);
            tableLayoutPanel3.Dock = DockStyle.Fill;
            tableLayoutPanel3.Location = new Point(3, 17);
            tableLayoutPanel3.Name = "tableLayoutPanel3";
            tableLayoutPanel3.RowCount = 4;
            tableLayoutPanel3.RowStyles.Add(new RowStyle(SizeType.Absolute, 29f));
            tableLayoutPanel3.RowStyles.Add(new RowStyle(SizeType.Absolute, 29f));
            tableLayoutPanel3.RowStyles.Add(new RowStyle(SizeType.Absolute, 29f));
            tableLayoutPanel3.RowStyles.Add(new RowStyle(SizeType.Percent, 100f));
            tableLayoutPanel3.Size = new Size(221, 117);
            tableLayoutPanel3.TabIndex = 0;
            // 
            // label9
            // 
            label9.AutoSize = true;
            label9.Dock = DockStyle.Fill;
            label9.Location = new Point(3, 0);
            label9.Name = "label9";
            label9.Size = new Size(149, 29);
            label9.TabIndex = 2;
            label9.Text = "Gasto Necesario (m³/s):";
            label9.TextAlign = ContentAlignment.MiddleRight;
            // 
            // TextBoxGastoNecesarioDeTroncal
            // 
            TextBoxGastoNecesarioDeTroncal.BackColor = Color.WhiteSmoke;
            TextBoxGastoNecesarioDeTroncal.Dock = DockStyle.Fill;
            TextBoxGastoNecesarioDeTroncal.Location = new Point(158, 3);
            TextBoxGastoNecesarioDeTroncal.Name = "TextBoxGastoNecesarioDeTroncal";
            TextBoxGastoNecesarioDeTroncal.ReadOnly = true;
            TextBoxGastoNecesarioDeTroncal.Size = new Size(60, 21);
            TextBoxGastoNecesarioDeTroncal.TabIndex = 6;
            TextBoxGastoNecesarioDeTroncal.Text = "5.75";
            // 
            // TextBoxGastoPermitidoDeTroncal
            // 
            TextBoxGastoPermitidoDeTroncal.BackColor = Color.WhiteSmoke;
            TextBoxGastoPermitidoDeTroncal.Dock = DockStyle.Fill;
            TextBoxGastoPermitidoDeTroncal.Location = new Point(158, 32);
            TextBoxGastoPermitidoDeTroncal.Name = "TextBoxGastoPermitidoDeTroncal";
            TextBoxGastoPermitidoDeTroncal.ReadOnly = true;
            TextBoxGastoPermitidoDeTroncal.Size = new Size(60, 21);
            TextBoxGastoPermitidoDeTroncal.TabIndex = 7;
            TextBoxGastoPermitidoDeTroncal.Text = "6.05";
            // 
            // label10
            // 
            label10.AutoSize = true;
            label10.Dock = DockStyle.Fill;
            label10.Location = new Point(3, 29);
            label10.Name = "label10";
            label10.Size = new Size(149, 29);
            label10.TabIndex = 3;
            label10.Text = "Gasto Permitido (m³/s):";
            label10.TextAlign = ContentAlignment.MiddleRight;
            // 
            // LabelDiametroInsuficienteDeTroncal
            // 
            LabelDiametroInsuficienteDeTroncal.AutoSize = true;
            tableLayoutPanel3.SetColumnSpan(LabelDiametroInsuficienteDeTroncal, 2);
            LabelDiametroInsuficienteDeTroncal.Dock = DockStyle.Fill;
            LabelDiametroInsuficienteDeTroncal.Font = new Font("Microsoft Sans Serif", 9f, FontStyle.Bold);
            LabelDiametroInsuficienteDeTroncal.ForeColor = Color.Red;
            LabelDiametroInsuficienteDeTroncal.Location = new Point(3, 58);
            LabelDiametroInsuficienteDeTroncal.Name = "LabelDiametroInsuficienteDeTroncal";
            tableLayoutPanel3.SetRowSpan(LabelDiametroInsuficienteDeTroncal, 2);
            LabelDiametroInsuficienteDeTroncal.Size = new Size(215, 59);
            LabelDiametroInsuficienteDeTroncal.TabIndex = 9;
            LabelDiametroInsuficienteDeTroncal.Text = "Diámetro Insuficiente.";
            LabelDiametroInsuficienteDeTroncal.TextAlign = ContentAlignment.MiddleCenter;
            LabelDiametroInsuficienteDeTroncal.Visible = false;
            // 
            // pictureBox1
            // 
            pictureBox1.BackgroundImage = Properties.Resources.TRONCAL;
            pictureBox1.BackgroundImageLayout = ImageLayout.Zoom;
            tableLayoutPanel2.SetColumnSpan(pictureBox1, 2);
            pictureBox1.Dock = DockStyle.Fill;
            pictureBox1.Location = new Point(3, 3);
            pictureBox1.Name = "pictureBox1";
            pictureBox1.Size = new Size(460, 190);
            pictureBox1.TabIndex = 2;
            pictureBox1.TabStop = false;
            // 
            // GroupBoxDerivaciones
            // 
            GroupBoxDerivaciones.Controls.Add(tableLayoutPanel5);
            GroupBoxDerivaciones.Dock = DockStyle.Fill;
            GroupBoxDerivaciones.Location = new Point(481, 3);
            GroupBoxDerivaciones.Name = "GroupBoxDerivaciones";
            GroupBoxDerivaciones.Size = new Size(472, 359);
            GroupBoxDerivaciones.TabIndex = 1;
            GroupBoxDerivaciones.TabStop = false;
            GroupBoxDerivaciones.Text = "Derivaciones";
            // 
            // tableLayoutPanel5
            // 
            tableLayoutPanel5.ColumnCount = 2;
            tableLayoutPanel5.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50f));
            tableLayoutPanel5.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50f));
            tableLayoutPanel5.Controls.Add(groupBox5, 0, 1);
            tableLayoutPanel5.Controls.Add(groupBox6, 1, 1);
            tableLayoutPanel5.Controls.Add(pictureBox2, 0, 0);
            tableLayoutPanel5.Dock = DockStyle.Fill;
            tableLayoutPanel5.Location = new Point(3, 17);
            tableLayoutPanel5.Name = "tableLayoutPanel5";
            tableLayoutPanel5.RowCount = 2;
            tableLayoutPanel5.RowStyles.Add(new RowStyle(SizeType.Percent, 58.11209f));
            tableLayoutPanel5.RowStyles.Add(new RowStyle(SizeType.Percent, 41.88791f));
            tableLayoutPanel5.Size = new Size(466, 339);
            tableLayoutPanel5.TabIndex = 1;
            // 
            // groupBox5
            // 
            groupBox5.Controls.Add(tableLayoutPanel6);
            groupBox5.Dock = DockStyle.Fill;
            groupBox5.Location = new Point(3, 199);
            groupBox5.Name = "groupBox5";
            groupBox5.Size = new Size(227, 137);
            groupBox5.TabIndex = 0;
            groupBox5.TabStop = false;
            groupBox5.Text = "Análisis";
            // 
            // tableLayoutPanel6
            // 
            tableLayoutPanel6.ColumnCount = 4;
            tableLayoutPanel6.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 23.80952f));
            tableLayoutPanel6.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 23.80952f));
            tableLayoutPanel6.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 23.80952f));
            tableLayoutPanel6.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 28.57143f));
            tableLayoutPanel6.Controls.Add(label4, 0, 1);
            tableLayoutPanel6.Controls.Add(label11, 0, 3);
            tableLayoutPanel6.Controls.Add(label5, 0, 2);
            tableLayoutPanel6.Controls.Add(NumericUpDownCargaHidraulicaDeDerivaciones, 3, 1);
            tableLayoutPanel6.Controls.Add(NumericUpDownCoeficienteDeDescargaDeDerivaciones, 3, 2);
            tableLayoutPanel6.Controls.Add(RadioButtonDerivacionesPorOrificio, 0, 0);
            tableLayoutPanel6.Controls.Add(RadioButtonDerivacionesPorVertedor, 2, 0);
            tableLayoutPanel6.Controls.Add(ComboBoxDiametroDeDerivaciones, 3, 3);
            tableLayoutPanel6.Dock = DockStyle.Fill;
            tableLayoutPanel6.Location = new Point(3, 17);
            tableLayoutPanel6.Name = "tableLayoutPanel6";
            tableLayoutPanel6.RowCount = 5;
            tableLayoutPanel6.RowStyles.Add(new RowStyle(SizeType.Absolute, 29f));
            tableLayoutPanel6.RowStyles.Add(new RowStyle(SizeType.Absolute, 29f));
            tableLayoutPanel6.RowStyles.Add(new RowStyle(SizeType.Absolute, 29f));
            tableLayoutPanel6.RowStyles.Add(new RowStyle(SizeType.Absolute, 29f));
            tableLayoutPanel6.RowStyles.Add(new RowStyle(SizeType.Percent, 100f));
            tableLayoutPanel6.Size = new Size(221, 117);
            tableLayoutPanel6.TabIndex = 0;
            // 
            // label4
            // 
            label4.AutoSize = true;
            tableLayoutPanel6.SetColumnSpan(label4, 3);
            label4.Dock = DockStyle.Fill;
            label4.Location = new Point(3, 29);
            label4.Name = "label4";
            label4.Size = new Size(150, 29);
            label4.TabIndex = 0;
            label4.Text = "Carga Hidráulica (m):";
            label4.TextAlign = ContentAlignment.MiddleRight;
            // 
            // label11
            // 
            label11.AutoSize = true;
            tableLayoutPanel6.SetColumnSpan(label11, 3);
            label11.Dock = DockStyle.Fill;
            label11.Location = new Point(3, 87);
            label11.Name = "label11";
            label11.Size = new Size(150, 29);
            label11.TabIndex = 0;
            label11.Text = "Diámetro Comercial (in):";
            label11.TextAlign = ContentAlignment.MiddleRight;
            // 
            // label5
            // 
            label5.AutoSize = true;
            tableLayoutPanel6.SetColumnSpan(label5, 3);
            label5.Dock = DockStyle.Fill;
            label5.Location = new Point(3, 58);
            label5.Name = "label5";
            label5.Size = new Size(150, 29);
            label5.TabIndex = 1;
            label5.Text = "Coeficiente de Descarga:";
            label5.TextAlign = ContentAlignment.MiddleRight;
            // 
            // NumericUpDownCargaHidraulicaDeDerivaciones
            // 
            NumericUpDownCargaHidraulicaDeDerivaciones.DecimalPlaces = 2;
            NumericUpDownCargaHidraulicaDeDerivaciones.Dock = DockStyle.Fill;
            NumericUpDownCargaHidraulicaDeDerivaciones.Location = new Point(159, 32);
            NumericUpDownCargaHidraulicaDeDerivaciones.Minimum = new decimal(new int[] { 1, 0, 0, 131072 });
            NumericUpDownCargaHidraulicaDeDerivaciones.Name = "NumericUpDownCargaHidraulicaDeDerivaciones";
            NumericUpDownCargaHidraulicaDeDerivaciones.Size = new Size(59, 21);
            NumericUpDownCargaHidraulicaDeDerivaciones.TabIndex = 5;
            NumericUpDownCargaHidraulicaDeDerivaciones.Value = new decimal(new int[] { 75, 0, 0, 131072 });
            // 
            // NumericUpDownCoeficienteDeDescargaDeDerivaciones
            // 
            NumericUpDownCoeficienteDeDescargaDeDerivaciones.DecimalPlaces = 2;
            NumericUpDownCoeficienteDeDescargaDeDerivaciones.Dock = DockStyle.Fill;
            NumericUpDownCoeficienteDeDescargaDeDerivaciones.Location = new Point(159, 61);
            NumericUpDownCoeficienteDeDescargaDeDerivaciones.Minimum = new decimal(new int[] { 1, 0, 0, 131072 });
            NumericUpDownCoeficienteDeDescargaDeDerivaciones.Name = "NumericUpDownCoeficienteDeDescargaDeDerivaciones";
            NumericUpDownCoeficienteDeDescargaDeDerivaciones.Size = new Size(59, 21);
            NumericUpDownCoeficienteDeDescargaDeDerivaciones.TabIndex = 4;
            NumericUpDownCoeficienteDeDescargaDeDerivaciones.Value = new decimal(new int[] { 75, 0, 0, 131072 });
            // 
            // RadioButtonDerivacionesPorOrificio
            // 
            RadioButtonDerivacionesPorOrificio.AutoSize = true;
            RadioButtonDerivacionesPorOrificio.Checked = true;
            tableLayoutPanel6.SetColumnSpan(RadioButtonDerivacionesPorOrificio, 2);
            RadioButtonDerivacionesPorOrificio.Dock = DockStyle.Fill;
            RadioButtonDerivacionesPorOrificio.Location = new Point(3, 3);
            RadioButtonDerivacionesPorOrificio.Name = "RadioButtonDerivacionesPorOrificio";
            RadioButtonDerivacionesPorOrificio.Size = new Size(98, 23);
            RadioButtonDerivacionesPorOrificio.TabIndex = 6;
            RadioButtonDerivacionesPorOrificio.TabStop = true;
            RadioButtonDerivacionesPorOrificio.Text = "Orificio";
            RadioButtonDerivacionesPorOrificio.UseVisualStyleBackColor = true;
            // 
            // RadioButtonDerivacionesPorVertedor
            // 
            RadioButtonDerivacionesPorVertedor.AutoSize = true;
            tableLayoutPanel6.SetColumnSpan(RadioButtonDerivacionesPorVertedor, 2);
            RadioButtonDerivacionesPorVertedor.Dock = DockStyle.Fill;
            RadioButtonDerivacionesPorVertedor.Location = new Point(107, 3);
            RadioButtonDerivacionesPorVertedor.Name = "RadioButtonDerivacionesPorVertedor";
            RadioButtonDerivacionesPorVertedor.Size = new Size(111, 23);
            RadioButtonDerivacionesPorVertedor.TabIndex = 7;
            RadioButtonDerivacionesPorVertedor.Text = "Vertedor";
            RadioButtonDerivacionesPorVertedor.UseVisualStyleBackColor = true;
            // 
            // ComboBoxDiametroDeDerivaciones
            // 
            ComboBoxDiametroDeDerivaciones.Dock = DockStyle.Fill;
            ComboBoxDiametroDeDerivaciones.DropDownStyle = ComboBoxStyle.DropDownList;
            ComboBoxDiametroDeDerivaciones.FormattingEnabled = true;
            ComboBoxDiametroDeDerivaciones.Location = new Point(159, 90);
            ComboBoxDiametroDeDerivaciones.Name = "ComboBoxDiametroDeDerivaciones";
            ComboBoxDiametroDeDerivaciones.Size = new Size(59, 23);
            ComboBoxDiametroDeDerivaciones.TabIndex = 11;
            // 
            // groupBox6
            // 
            groupBox6.Controls.Add(tableLayoutPanel7);
            groupBox6.Dock = DockStyle.Fill;
            groupBox6.Location = new Point(236, 199);
            groupBox6.Name = "groupBox6";
            groupBox6.Size = new Size(227, 137);
            groupBox6.TabIndex = 1;
            groupBox6.TabStop = false;
            groupBox6.Text = "Resultados";
            // 
            // tableLayoutPanel7
            // 
            tableLayoutPanel7.ColumnCount = 3;
            tableLayoutPanel7.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
            tableLayoutPanel7.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 37f));
            tableLayoutPanel7.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 29f));
            tableLayoutPanel7.Controls.Add(label13, 0, 0);
            tableLayoutPanel7.Controls.Add(TextBoxDerivacionesNecesarias, 1, 0);
            tableLayoutPanel7.Controls.Add(label3, 0, 1);
            tableLayoutPanel7.Controls.Add(TextBoxDerivacionesDibujadas, 1, 1);
            tableLayoutPanel7.Controls.Add(ButtonAgregarDerivacionEntrada, 2, 1);
            tableLayoutPanel7.Controls.Add(TextBoxGastoPermitidoDeDerivaciones, 1, 2);
            tableLayoutPanel7.Controls.Add(label14, 0, 2);
            tableLayoutPanel7.Controls.Add(LabelDerivacionesInsuficiente, 0, 3);
            tableLayoutPanel7.Dock = DockStyle.Fill;
            tableLayoutPanel7.Location = new Point(3, 17);
            tableLayoutPanel7.Name = "tableLayoutPanel7";
            tableLayoutPanel7.RowCount = 5;
            tableLayoutPanel7.RowStyles.Add(new RowStyle(SizeType.Absolute, 29f));
            tableLayoutPanel7.RowStyles.Add(new RowStyle(SizeType.Absolute, 29f));
            tableLayoutPanel7.RowStyles.Add(new RowStyle(SizeType.Absolute, 29f));
            tableLayoutPanel7.RowStyles.Add(new RowStyle(SizeType.Absolute, 29f));
            tableLayoutPanel7.RowStyles.Add(new RowStyle(SizeType.Percent, 100f));
            tableLayoutPanel7.Size = new Size(221, 117);
            tableLayoutPanel7.TabIndex = 0;
            // 
            // label13
            // 
            label13.AutoSize = true;
            label13.Dock = DockStyle.Fill;
            label13.Location = new Point(3, 0);
            label13.Name = "label13";
            label13.Size = new Size(149, 29);
            label13.TabIndex = 2;
            label13.Text = "Derivaciones Necesarias:";
            label13.TextAlign = ContentAlignment.MiddleRight;
            // 
            // TextBoxDerivacionesNecesarias
            // 
            TextBoxDerivacionesNecesarias.BackColor = Color.WhiteSmoke;
            tableLayoutPanel7.SetColumnSpan(TextBoxDerivacionesNecesarias, 2);
            TextBoxDerivacionesNecesarias.Dock = DockStyle.Fill;
            TextBoxDerivacionesNecesarias.Location = new Point(158, 3);
            TextBoxDerivacionesNecesarias.Name = "TextBoxDerivacionesNecesarias";
            TextBoxDerivacionesNecesarias.ReadOnly = true;
            TextBoxDerivacionesNecesarias.Size = new Size(60, 21);
            TextBoxDerivacionesNecesarias.TabIndex = 6;
            TextBoxDerivacionesNecesarias.Text = "7";
            TextBoxDerivacionesNecesarias.TextAlign = HorizontalAlignment.Center;
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Dock = DockStyle.Fill;
            label3.Location = new Point(3, 29);
            label3.Name = "label3";
            label3.Size = new Size(149, 29);
            label3.TabIndex = 8;
            label3.Text = "Derivaciones Dibujadas:";
            label3.TextAlign = ContentAlignment.MiddleRight;
            // 
            // TextBoxDerivacionesDibujadas
            // 
            TextBoxDerivacionesDibujadas.BackColor = Color.WhiteSmoke;
            TextBoxDerivacionesDibujadas.Dock = DockStyle.Fill;
            TextBoxDerivacionesDibujadas.Location = new Point(158, 32);
            TextBoxDerivacionesDibujadas.Name = "TextBoxDerivacionesDibujadas";
            TextBoxDerivacionesDibujadas.ReadOnly = true;
            TextBoxDerivacionesDibujadas.Size = new Size(31, 21);
            TextBoxDerivacionesDibujadas.TabIndex = 9;
            TextBoxDerivacionesDibujadas.Text = "7";
            TextBoxDerivacionesDibujadas.TextAlign = HorizontalAlignment.Center;
            // 
            // ButtonAgregarDerivacionEntrada
            // 
            ButtonAgregarDerivacionEntrada.Dock = DockStyle.Fill;
            ButtonAgregarDerivacionEntrada.Location = new Point(193, 30);
            ButtonAgregarDerivacionEntrada.Margin = new Padding(1);
            ButtonAgregarDerivacionEntrada.Name = "ButtonAgregarDerivacionEntrada";
            ButtonAgregarDerivacionEntrada.Size = new Size(27, 27);
            ButtonAgregarDerivacionEntrada.TabIndex = 10;
            ButtonAgregarDerivacionEntrada.Text = "...";
            ButtonAgregarDerivacionEntrada.UseVisualStyleBackColor = true;
            ButtonAgregarDerivacionEntrada.Click += ButtonAgregarDerivacionDeEntradaClick;
            // 
            // TextBoxGastoPermitidoDeDerivaciones
            // 
            TextBoxGastoPermitidoDeDerivaciones.BackColor = Color.WhiteSmoke;
            tableLayoutPanel7.SetColumnSpan(TextBoxGastoPermitidoDeDerivaciones, 2);
            TextBoxGastoPermitidoDeDerivaciones.Dock = DockStyle.Fill;
            TextBoxGastoPermitidoDeDerivaciones.Location = new Point(158, 61);
            TextBoxGastoPermitidoDeDerivaciones.Name = "TextBoxGastoPermitidoDeDerivaciones";
            TextBoxGastoPermitidoDeDerivaciones.ReadOnly = true;
            TextBoxGastoPermitidoDeDerivaciones.Size = new Size(60, 21);
            TextBoxGastoPermitidoDeDerivaciones.TabIndex = 7;
            TextBoxGastoPermitidoDeDerivaciones.Text = "15.66";
            // 
            // label14
            // 
            label14.AutoSize = true;
            label14.Dock = DockStyle.Fill;
            label14.Location = new Point(3, 58);
            label14.Name = "label14";
            label14.Size = new Size(149, 29);
            label14.TabIndex = 3;
            label14.Text = "Gasto Permitido (m³/s):";
            label14.TextAlign = ContentAlignment.MiddleRight;
            // 
            // LabelDerivacionesInsuficiente
            // 
            tableLayoutPanel7.SetColumnSpan(LabelDerivacionesInsuficiente, 3);
            LabelDerivacionesInsuficiente.Dock = DockStyle.Fill;
            LabelDerivacionesInsuficiente.Font = new Font("Microsoft Sans Serif", 9f, FontStyle.Bold);
            LabelDerivacionesInsuficiente.ForeColor = Color.Red;
            LabelDerivacionesInsuficiente.Location = new Point(3, 87);
            LabelDerivacionesInsuficiente.Name = "LabelDerivacionesInsuficiente";
            LabelDerivacionesInsuficiente.Size = new Size(215, 29);
            LabelDerivacionesInsuficiente.TabIndex = 11;
            LabelDerivacionesInsuficiente.Text = "Derivaciones Insuficientes.";
            LabelDerivacionesInsuficiente.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // pictureBox2
            // 
            pictureBox2.BackgroundImage = Properties.Resources.DERIVACIONES;
            pictureBox2.BackgroundImageLayout = ImageLayout.Zoom;
            tableLayoutPanel5.SetColumnSpan(pictureBox2, 2);
            pictureBox2.Dock = DockStyle.Fill;
            pictureBox2.Location = new Point(3, 3);
            pictureBox2.Name = "pictureBox2";
            pictureBox2.Size = new Size(460, 190);
            pictureBox2.TabIndex = 2;
            pictureBox2.TabStop = false;
            // 
            // TabPageSalida
            // 
            TabPageSalida.Controls.Add(tableLayoutPanel8);
            TabPageSalida.Location = new Point(4, 24);
            TabPageSalida.Name = "TabPageSalida";
            TabPageSalida.Padding = new Padding(3);
            TabPageSalida.Size = new Size(962, 371);
            TabPageSalida.TabIndex = 1;
            TabPageSalida.Text = "Características de Salida";
            TabPageSalida.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel8
            // 
            tableLayoutPanel8.ColumnCount = 2;
            tableLayoutPanel8.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 48.01255f));
            tableLayoutPanel8.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 51.98745f));
            tableLayoutPanel8.Controls.Add(groupBox7, 1, 0);
            tableLayoutPanel8.Controls.Add(panel1, 0, 0);
            tableLayoutPanel8.Controls.Add(panel2, 1, 1);
            tableLayoutPanel8.Dock = DockStyle.Fill;
            tableLayoutPanel8.Location = new Point(3, 3);
            tableLayoutPanel8.Name = "tableLayoutPanel8";
            tableLayoutPanel8.RowCount = 2;
            tableLayoutPanel8.RowStyles.Add(new RowStyle(SizeType.Percent, 82.19178f));
            tableLayoutPanel8.RowStyles.Add(new RowStyle(SizeType.Percent, 17.80822f));
            tableLayoutPanel8.Size = new Size(956, 365);
            tableLayoutPanel8.TabIndex = 0;
            // 
            // groupBox7
            // 
            groupBox7.Controls.Add(ChartHidrogramaDeSalida);
            groupBox7.Dock = DockStyle.Fill;
            groupBox7.Location = new Point(461, 3);
            groupBox7.Name = "groupBox7";
            groupBox7.Size = new Size(492, 293);
            groupBox7.TabIndex = 0;
            groupBox7.TabStop = false;
            groupBox7.Text = "Hidrograma de Salida";
            // 
            // ChartHidrogramaDeSalida
            // 
            ChartHidrogramaDeSalida.BorderSkin.BorderDashStyle = ChartDashStyle.DashDot;
            chartArea1.Name = "ChartArea1";
            ChartHidrogramaDeSalida.ChartAreas.Add(chartArea1);
            ChartHidrogramaDeSalida.Dock = DockStyle.Fill;
            ChartHidrogramaDeSalida.Location = new Point(3, 17);
            ChartHidrogramaDeSalida.Name = "ChartHidrogramaDeSalida";
            ChartHidrogramaDeSalida.Size = new Size(486, 273);
            ChartHidrogramaDeSalida.TabIndex = 0;
            ChartHidrogramaDeSalida.Text = "chart1";
            // 
            // panel1
            // 
            panel1.Controls.Add(tableLayoutPanel10);
            panel1.Dock = DockStyle.Fill;
            panel1.Location = new Point(3, 3);
            panel1.Name = "panel1";
            tableLayoutPanel8.SetRowSpan(panel1, 2);
            panel1.Size = new Size(452, 359);
            panel1.TabIndex = 1;
            // 
            // tableLayoutPanel10
            // 
            tableLayoutPanel10.ColumnCount = 1;
            tableLayoutPanel10.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50f));
            tableLayoutPanel10.Controls.Add(tableLayoutPanel9, 0, 1);
            tableLayoutPanel10.Controls.Add(pictureBox4, 0, 0);
            tableLayoutPanel10.Dock = DockStyle.Fill;
            tableLayoutPanel10.Location = new Point(0, 0);
            tableLayoutPanel10.Name = "tableLayoutPanel10";
            tableLayoutPanel10.RowCount = 2;
            tableLayoutPanel10.RowStyles.Add(new RowStyle(SizeType.Percent, 58.77437f));
            tableLayoutPanel10.RowStyles.Add(new RowStyle(SizeType.Percent, 41.22563f));
            tableLayoutPanel10.Size = new Size(452, 359);
            tableLayoutPanel10.TabIndex = 0;
            // 
            // tableLayoutPanel9
            // 
            tableLayoutPanel9.ColumnCount = 2;
            tableLayoutPanel9.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 49.66443f));
            tableLayoutPanel9.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50.33557f));
            tableLayoutPanel9.Controls.Add(groupBox10, 1, 1);
            tableLayoutPanel9.Controls.Add(groupBox9, 1, 0);
            tableLayoutPanel9.Controls.Add(groupBox8, 0, 0);
            tableLayoutPanel9.Dock = DockStyle.Fill;
            tableLayoutPanel9.Location = new Point(3, 213);
            tableLayoutPanel9.Name = "tableLayoutPanel9";
            tableLayoutPanel9.RowCount = 2;
            tableLayoutPanel9.RowStyles.Add(new RowStyle(SizeType.Percent, 50f));
            tableLayoutPanel9.RowStyles.Add(new RowStyle(SizeType.Percent, 50f));
            tableLayoutPanel9.Size = new Size(446, 143);
            tableLayoutPanel9.TabIndex = 0;
            // 
            // groupBox10
            // 
            groupBox10.Controls.Add(tableLayoutPanel12);
            groupBox10.Dock = DockStyle.Fill;
            groupBox10.Location = new Point(224, 74);
            groupBox10.Name = "groupBox10";
            groupBox10.Size = new Size(219, 66);
            groupBox10.TabIndex = 5;
            groupBox10.TabStop = false;
            groupBox10.Text = "Tubería Perforada";
            // 
            // tableLayoutPanel12
            // 
            tableLayoutPanel12.ColumnCount = 2;
            tableLayoutPanel12.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 150f));
            tableLayoutPanel12.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
            tableLayoutPanel12.Controls.Add(label22, 0, 0);
            tableLayoutPanel12.Controls.Add(ComboBoxDiametroDeDren, 1, 0);
            tableLayoutPanel12.Dock = DockStyle.Fill;
            tableLayoutPanel12.Location = new Point(3, 17);
            tableLayoutPanel12.Name = "tableLayoutPanel12";
            tableLayoutPanel12.RowCount = 2;
            tableLayoutPanel12.RowStyles.Add(new RowStyle(SizeType.Absolute, 29f));
            tableLayoutPanel12.RowStyles.Add(new RowStyle(SizeType.Percent, 100f));
            tableLayoutPanel12.Size = new Size(213, 46);
            tableLayoutPanel12.TabIndex = 0;
            // 
            // label22
            // 
            label22.AutoSize = true;
            label22.Dock = DockStyle.Fill;
            label22.Location = new Point(3, 0);
            label22.Name = "label22";
            label22.Size = new Size(144, 29);
            label22.TabIndex = 0;
            label22.Text = "Diámetro (in):";
            label22.TextAlign = ContentAlignment.MiddleRight;
            // 
            // ComboBoxDiametroDeDren
            // 
            ComboBoxDiametroDeDren.Dock = DockStyle.Fill;
            ComboBoxDiametroDeDren.DropDownStyle = ComboBoxStyle.DropDownList;
            ComboBoxDiametroDeDren.FormattingEnabled = true;
            ComboBoxDiametroDeDren.Location = new Point(153, 3);
            ComboBoxDiametroDeDren.Name = "ComboBoxDiametroDeDren";
            ComboBoxDiametroDeDren.Size = new Size(57, 23);
            ComboBoxDiametroDeDren.TabIndex = 1;
            // 
            // groupBox9
            // 
            groupBox9.Controls.Add(tableLayoutPanel13);
            groupBox9.Dock = DockStyle.Fill;
            groupBox9.Location = new Point(224, 3);
            groupBox9.Name = "groupBox9";
            groupBox9.Size = new Size(219, 65);
            groupBox9.TabIndex = 4;
            groupBox9.TabStop = false;
            groupBox9.Text = "Análisis de Salida";
            // 
            // tableLayoutPanel13
            // 
            tableLayoutPanel13.ColumnCount = 2;
            tableLayoutPanel13.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 150f));
            tableLayoutPanel13.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
            tableLayoutPanel13.Controls.Add(label18, 0, 0);
            tableLayoutPanel13.Controls.Add(NumericUpDownCoeficienteDeDescargaDeSalida, 1, 0);
            tableLayoutPanel13.Dock = DockStyle.Fill;
            tableLayoutPanel13.Location = new Point(3, 17);
            tableLayoutPanel13.Name = "tableLayoutPanel13";
            tableLayoutPanel13.RowCount = 2;
            tableLayoutPanel13.RowStyles.Add(new RowStyle(SizeType.Absolute, 29f));
            tableLayoutPanel13.RowStyles.Add(new RowStyle(SizeType.Percent, 100f));
            tableLayoutPanel13.Size = new Size(213, 45);
            tableLayoutPanel13.TabIndex = 0;
            // 
            // label18
            // 
            label18.AutoSize = true;
            label18.Dock = DockStyle.Fill;
            label18.Location = new Point(3, 0);
            label18.Name = "label18";
            label18.Size = new Size(144, 29);
            label18.TabIndex = 3;
            label18.Text = "Coef. Descarga:";
            label18.TextAlign = ContentAlignment.MiddleRight;
            // 
            // NumericUpDownCoeficienteDeDescargaDeSalida
            // 
            NumericUpDownCoeficienteDeDescargaDeSalida.DecimalPlaces = 2;
            NumericUpDownCoeficienteDeDescargaDeSalida.Dock = DockStyle.Fill;
            NumericUpDownCoeficienteDeDescargaDeSalida.Increment = new decimal(new int[] { 1, 0, 0, 131072 });
            NumericUpDownCoeficienteDeDescargaDeSalida.Location = new Point(153, 3);
            NumericUpDownCoeficienteDeDescargaDeSalida.Maximum = new decimal(new int[] { 1000000, 0, 0, 0 });
            NumericUpDownCoeficienteDeDescargaDeSalida.Minimum = new decimal(new int[] { 1, 0, 0, 131072 });
            NumericUpDownCoeficienteDeDescargaDeSalida.Name = "NumericUpDownCoeficienteDeDescargaDeSalida";
            NumericUpDownCoeficienteDeDescargaDeSalida.Size = new Size(57, 21);
            NumericUpDownCoeficienteDeDescargaDeSalida.TabIndex = 5;
            NumericUpDownCoeficienteDeDescargaDeSalida.Value = new decimal(new int[] { 82, 0, 0, 131072 });
            // 
            // groupBox8
            // 
            groupBox8.Controls.Add(tableLayoutPanel11);
            groupBox8.Dock = DockStyle.Fill;
            groupBox8.Location = new Point(3, 3);
            groupBox8.Name = "groupBox8";
            tableLayoutPanel9.SetRowSpan(groupBox8, 2);
            groupBox8.Size = new Size(215, 137);
            groupBox8.TabIndex = 3;
            groupBox8.TabStop = false;
            groupBox8.Text = "Colocación de tubería";
            // 
            // tableLayoutPanel11
            // 
            tableLayoutPanel11.ColumnCount = 3;
            tableLayoutPanel11.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 132f));
            tableLayoutPanel11.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
            tableLayoutPanel11.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 29f));
            tableLayoutPanel11.Controls.Add(CheckBoxConsiderarUnicamenteDren, 0, 0);
            tableLayoutPanel11.Controls.Add(label17, 0, 3);
            tableLayoutPanel11.Controls.Add(TextBoxTuberiasDeSalida, 1, 3);
            tableLayoutPanel11.Controls.Add(ButtonAgregarDerivacionSalida, 2, 3);
            tableLayoutPanel11.Controls.Add(label19, 0, 2);
            tableLayoutPanel11.Controls.Add(NumericUpDownAlturaDeSalida, 1, 2);
            tableLayoutPanel11.Controls.Add(label7, 0, 1);
            tableLayoutPanel11.Controls.Add(ComboBoxDiametroDeSalida, 1, 1);
            tableLayoutPanel11.Dock = DockStyle.Fill;
            tableLayoutPanel11.Location = new Point(3, 17);
            tableLayoutPanel11.Name = "tableLayoutPanel11";
            tableLayoutPanel11.RowCount = 5;
            tableLayoutPanel11.RowStyles.Add(new RowStyle(SizeType.Absolute, 29f));
            tableLayoutPanel11.RowStyles.Add(new RowStyle(SizeType.Absolute, 29f));
            tableLayoutPanel11.RowStyles.Add(new RowStyle(SizeType.Absolute, 29f));
            tableLayoutPanel11.RowStyles.Add(new RowStyle(SizeType.Absolute, 29f));
            tableLayoutPanel11.RowStyles.Add(new RowStyle(SizeType.Absolute, 20f));
            tableLayoutPanel11.Size = new Size(209, 117);
            tableLayoutPanel11.TabIndex = 3;
            // 
            // CheckBoxConsiderarUnicamenteDren
            // 
            CheckBoxConsiderarUnicamenteDren.AutoSize = true;
            tableLayoutPanel11.SetColumnSpan(CheckBoxConsiderarUnicamenteDren, 3);
            CheckBoxConsiderarUnicamenteDren.Dock = DockStyle.Fill;
            CheckBoxConsiderarUnicamenteDren.Location = new Point(3, 3);
            CheckBoxConsiderarUnicamenteDren.Name = "CheckBoxConsiderarUnicamenteDren";
            CheckBoxConsiderarUnicamenteDren.Size = new Size(203, 23);
            CheckBoxConsiderarUnicamenteDren.TabIndex = 4;
            CheckBoxConsiderarUnicamenteDren.Text = "Considerar únicamente Dren";
            CheckBoxConsiderarUnicamenteDren.UseVisualStyleBackColor = true;
            // 
            // label17
            // 
            label17.AutoSize = true;
            label17.Dock = DockStyle.Fill;
            label17.Location = new Point(3, 87);
            label17.Name = "label17";
            label17.Size = new Size(126, 29);
            label17.TabIndex = 3;
            label17.Text = "Tuberias de Salida:";
            label17.TextAlign = ContentAlignment.MiddleRight;
            // 
            // TextBoxTuberiasDeSalida
            // 
            TextBoxTuberiasDeSalida.BackColor = Color.WhiteSmoke;
            TextBoxTuberiasDeSalida.Dock = DockStyle.Fill;
            TextBoxTuberiasDeSalida.Location = new Point(135, 90);
            TextBoxTuberiasDeSalida.Name = "TextBoxTuberiasDeSalida";
            TextBoxTuberiasDeSalida.ReadOnly = true;
            TextBoxTuberiasDeSalida.Size = new Size(42, 21);
            TextBoxTuberiasDeSalida.TabIndex = 3;
            TextBoxTuberiasDeSalida.Text = "7";
            TextBoxTuberiasDeSalida.TextAlign = HorizontalAlignment.Center;
            // 
            // ButtonAgregarDerivacionSalida
            // 
            ButtonAgregarDerivacionSalida.Dock = DockStyle.Fill;
            ButtonAgregarDerivacionSalida.Location = new Point(181, 88);
            ButtonAgregarDerivacionSalida.Margin = new Padding(1);
            ButtonAgregarDerivacionSalida.Name = "ButtonAgregarDerivacionSalida";
            ButtonAgregarDerivacionSalida.Size = new Size(27, 27);
            ButtonAgregarDerivacionSalida.TabIndex = 4;
            ButtonAgregarDerivacionSalida.Text = "...";
            ButtonAgregarDerivacionSalida.UseVisualStyleBackColor = true;
            ButtonAgregarDerivacionSalida.Click += ButtonAgregarDerivacionDeSalidaClick;
            // 
            // label19
            // 
            label19.AutoSize = true;
            label19.Dock = DockStyle.Fill;
            label19.Location = new Point(3, 58);
            label19.Name = "label19";
            label19.Size = new Size(126, 29);
            label19.TabIndex = 1;
            label19.Text = "Altura de tubería (m):";
            label19.TextAlign = ContentAlignment.MiddleRight;
            // 
            // NumericUpDownAlturaDeSalida
            // 
            tableLayoutPanel11.SetColumnSpan(NumericUpDownAlturaDeSalida, 2);
            NumericUpDownAlturaDeSalida.DecimalPlaces = 2;
            NumericUpDownAlturaDeSalida.Dock = DockStyle.Fill;
            NumericUpDownAlturaDeSalida.Location = new Point(135, 61);
            NumericUpDownAlturaDeSalida.Name = "NumericUpDownAlturaDeSalida";
            NumericUpDownAlturaDeSalida.Size = new Size(71, 21);
            NumericUpDownAlturaDeSalida.TabIndex = 3;
            // 
            // label7
            // 
            label7.AutoSize = true;
            label7.Dock = DockStyle.Fill;
            label7.Location = new Point(3, 29);
            label7.Name = "label7";
            label7.Size = new Size(126, 29);
            label7.TabIndex = 0;
            label7.Text = "Diámetro (in):";
            label7.TextAlign = ContentAlignment.MiddleRight;
            // 
            // ComboBoxDiametroDeSalida
            // 
            tableLayoutPanel11.SetColumnSpan(ComboBoxDiametroDeSalida, 2);
            ComboBoxDiametroDeSalida.Dock = DockStyle.Fill;
            ComboBoxDiametroDeSalida.DropDownStyle = ComboBoxStyle.DropDownList;
            ComboBoxDiametroDeSalida.FormattingEnabled = true;
            ComboBoxDiametroDeSalida.Location = new Point(135, 32);
            ComboBoxDiametroDeSalida.Name = "ComboBoxDiametroDeSalida";
            ComboBoxDiametroDeSalida.Size = new Size(71, 23);
            ComboBoxDiametroDeSalida.TabIndex = 0;
            // 
            // pictureBox4
            // 
            pictureBox4.BackgroundImage = Properties.Resources.CONFIGURACION_DE_SALIDA;
            pictureBox4.BackgroundImageLayout = ImageLayout.Zoom;
            pictureBox4.Dock = DockStyle.Fill;
            pictureBox4.Location = new Point(3, 3);
            pictureBox4.Name = "pictureBox4";
            pictureBox4.Size = new Size(446, 204);
            pictureBox4.TabIndex = 1;
            pictureBox4.TabStop = false;
            // 
            // panel2
            // 
            panel2.Controls.Add(tableLayoutPanel14);
            panel2.Dock = DockStyle.Fill;
            panel2.Location = new Point(461, 302);
            panel2.Name = "panel2";
            panel2.Size = new Size(492, 60);
            panel2.TabIndex = 2;
            // 
            // tableLayoutPanel14
            // 
            tableLayoutPanel14.ColumnCount = 4;
            tableLayoutPanel14.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50f));
            tableLayoutPanel14.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 75f));
            tableLayoutPanel14.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50f));
            tableLayoutPanel14.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 75f));
            tableLayoutPanel14.Controls.Add(label6, 0, 0);
            tableLayoutPanel14.Controls.Add(label15, 2, 0);
            tableLayoutPanel14.Controls.Add(LabelTiempoDeVaciado, 2, 1);
            tableLayoutPanel14.Controls.Add(label12, 0, 1);
            tableLayoutPanel14.Controls.Add(TextBoxGastoPropuesto, 1, 0);
            tableLayoutPanel14.Controls.Add(TextBoxGastoDeSalida, 1, 1);
            tableLayoutPanel14.Controls.Add(TextBoxTiempoPico, 3, 0);
            tableLayoutPanel14.Controls.Add(TextBoxTiempoDeVaciado, 3, 1);
            tableLayoutPanel14.Dock = DockStyle.Fill;
            tableLayoutPanel14.Location = new Point(0, 0);
            tableLayoutPanel14.Name = "tableLayoutPanel14";
            tableLayoutPanel14.RowCount = 3;
            tableLayoutPanel14.RowStyles.Add(new RowStyle(SizeType.Absolute, 29f));
            tableLayoutPanel14.RowStyles.Add(new RowStyle(SizeType.Absolute, 29f));
            tableLayoutPanel14.RowStyles.Add(new RowStyle(SizeType.Percent, 100f));
            tableLayoutPanel14.Size = new Size(492, 60);
            tableLayoutPanel14.TabIndex = 0;
            // 
            // label6
            // 
            label6.AutoSize = true;
            label6.Dock = DockStyle.Fill;
            label6.Location = new Point(3, 0);
            label6.Name = "label6";
            label6.Size = new Size(165, 29);
            label6.TabIndex = 0;
            label6.Text = "Gasto Propuesto (m³/s):";
            label6.TextAlign = ContentAlignment.MiddleRight;
            // 
            // label15
            // 
            label15.AutoSize = true;
            label15.Dock = DockStyle.Fill;
            label15.Location = new Point(249, 0);
            label15.Name = "label15";
            label15.Size = new Size(165, 29);
            label15.TabIndex = 1;
            label15.Text = "Tiempo Pico (min):";
            label15.TextAlign = ContentAlignment.MiddleRight;
            // 
            // LabelTiempoDeVaciado
            // 
            LabelTiempoDeVaciado.AutoSize = true;
            LabelTiempoDeVaciado.Dock = DockStyle.Fill;
            LabelTiempoDeVaciado.Location = new Point(249, 29);
            LabelTiempoDeVaciado.Name = "LabelTiempoDeVaciado";
            LabelTiempoDeVaciado.Size = new Size(165, 29);
            LabelTiempoDeVaciado.TabIndex = 2;
            LabelTiempoDeVaciado.Text = "Tiempo de Vaciado (hr):";
            LabelTiempoDeVaciado.TextAlign = ContentAlignment.MiddleRight;
            // 
            // label12
            // 
            label12.AutoSize = true;
            label12.Dock = DockStyle.Fill;
            label12.Location = new Point(3, 29);
            label12.Name = "label12";
            label12.Size = new Size(165, 29);
            label12.TabIndex = 6;
            label12.Text = "Gasto Pico Salida (m³/s):";
            label12.TextAlign = ContentAlignment.MiddleRight;
            // 
            // TextBoxGastoPropuesto
            // 
            TextBoxGastoPropuesto.BackColor = Color.WhiteSmoke;
            TextBoxGastoPropuesto.Dock = DockStyle.Fill;
            TextBoxGastoPropuesto.Location = new Point(174, 3);
            TextBoxGastoPropuesto.Name = "TextBoxGastoPropuesto";
            TextBoxGastoPropuesto.ReadOnly = true;
            TextBoxGastoPropuesto.Size = new Size(69, 21);
            TextBoxGastoPropuesto.TabIndex = 7;
            // 
            // TextBoxGastoDeSalida
            // 
            TextBoxGastoDeSalida.BackColor = Color.WhiteSmoke;
            TextBoxGastoDeSalida.Dock = DockStyle.Fill;
            TextBoxGastoDeSalida.Location = new Point(174, 32);
            TextBoxGastoDeSalida.Name = "TextBoxGastoDeSalida";
            TextBoxGastoDeSalida.ReadOnly = true;
            TextBoxGastoDeSalida.Size = new Size(69, 21);
            TextBoxGastoDeSalida.TabIndex = 8;
            // 
            // TextBoxTiempoPico
            // 
            TextBoxTiempoPico.BackColor = Color.WhiteSmoke;
            TextBoxTiempoPico.Dock = DockStyle.Fill;
            TextBoxTiempoPico.Location = new Point(420, 3);
            TextBoxTiempoPico.Name = "TextBoxTiempoPico";
            TextBoxTiempoPico.ReadOnly = true;
            TextBoxTiempoPico.Size = new Size(69, 21);
            TextBoxTiempoPico.TabIndex = 9;
            // 
            // TextBoxTiempoDeVaciado
            // 
            TextBoxTiempoDeVaciado.BackColor = Color.WhiteSmoke;
            TextBoxTiempoDeVaciado.Dock = DockStyle.Fill;
            TextBoxTiempoDeVaciado.Location = new Point(420, 32);
            TextBoxTiempoDeVaciado.Name = "TextBoxTiempoDeVaciado";
            TextBoxTiempoDeVaciado.ReadOnly = true;
            TextBoxTiempoDeVaciado.Size = new Size(69, 21);
            TextBoxTiempoDeVaciado.TabIndex = 10;
            // 
            // ButtonAceptar
            // 
            ButtonAceptar.Location = new Point(770, 416);
            ButtonAceptar.Name = "ButtonAceptar";
            ButtonAceptar.Size = new Size(100, 34);
            ButtonAceptar.TabIndex = 1;
            ButtonAceptar.Text = "Aceptar";
            ButtonAceptar.UseVisualStyleBackColor = true;
            ButtonAceptar.Click += ButtonAceptarClick;
            // 
            // ButtonCancelar
            // 
            ButtonCancelar.DialogResult = DialogResult.Cancel;
            ButtonCancelar.Location = new Point(876, 416);
            ButtonCancelar.Name = "ButtonCancelar";
            ButtonCancelar.Size = new Size(100, 34);
            ButtonCancelar.TabIndex = 2;
            ButtonCancelar.Text = "Cancelar";
            ButtonCancelar.UseVisualStyleBackColor = true;
            // 
            // CheckBoxOmitirCaracteristicasDeEntrada
            // 
            CheckBoxOmitirCaracteristicasDeEntrada.AutoSize = true;
            CheckBoxOmitirCaracteristicasDeEntrada.Location = new Point(13, 425);
            CheckBoxOmitirCaracteristicasDeEntrada.Name = "CheckBoxOmitirCaracteristicasDeEntrada";
            CheckBoxOmitirCaracteristicasDeEntrada.Size = new Size(205, 19);
            CheckBoxOmitirCaracteristicasDeEntrada.TabIndex = 3;
            CheckBoxOmitirCaracteristicasDeEntrada.Text = "Omitir Características de Entrada";
            CheckBoxOmitirCaracteristicasDeEntrada.UseVisualStyleBackColor = true;
            CheckBoxOmitirCaracteristicasDeEntrada.CheckedChanged += CheckBoxOmitirEntradaCheckedChanged;
            // 
            // FormularioParaSistemaDeRegulacionEntradaSalida
            // 
            AutoScaleDimensions = new SizeF(7f, 15f);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.White;
            ClientSize = new Size(984, 462);
            Controls.Add(CheckBoxOmitirCaracteristicasDeEntrada);
            Controls.Add(ButtonCancelar);
            Controls.Add(ButtonAceptar);
            Controls.Add(TabControl);
            Font = new Font("Microsoft Sans Serif", 9f);
            Icon = (Icon)resources.GetObject("$this.Icon");
            MaximizeBox = false;
            Name = "FormularioParaSistemaDeRegulacionEntradaSalida";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Diseño de Entrada y Salida";
            VisibleChanged += FormularioParaSistemaDeRegulacionEntradaSalidaVisibleChanged;
            TabControl.ResumeLayout(false);
            TabPageEntrada.ResumeLayout(false);
            tableLayoutPanel1.ResumeLayout(false);
            GroupBoxTroncal.ResumeLayout(false);
            tableLayoutPanel2.ResumeLayout(false);
            groupBox3.ResumeLayout(false);
            tableLayoutPanel4.ResumeLayout(false);
            tableLayoutPanel4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)NumericUpDownCargaHidraulicaDeTroncal).EndInit();
            ((System.ComponentModel.ISupportInitialize)NumericUpDownCoeficienteDeDescargaDeTroncal).EndInit();
            groupBox4.ResumeLayout(false);
            tableLayoutPanel3.ResumeLayout(false);
            tableLayoutPanel3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)pictureBox1).EndInit();
            GroupBoxDerivaciones.ResumeLayout(false);
            tableLayoutPanel5.ResumeLayout(false);
            groupBox5.ResumeLayout(false);
            tableLayoutPanel6.ResumeLayout(false);
            tableLayoutPanel6.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)NumericUpDownCargaHidraulicaDeDerivaciones).EndInit();
            ((System.ComponentModel.ISupportInitialize)NumericUpDownCoeficienteDeDescargaDeDerivaciones).EndInit();
            groupBox6.ResumeLayout(false);
            tableLayoutPanel7.ResumeLayout(false);
            tableLayoutPanel7.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)pictureBox2).EndInit();
            TabPageSalida.ResumeLayout(false);
            tableLayoutPanel8.ResumeLayout(false);
            groupBox7.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)ChartHidrogramaDeSalida).EndInit();
            panel1.ResumeLayout(false);
            tableLayoutPanel10.ResumeLayout(false);
            tableLayoutPanel9.ResumeLayout(false);
            groupBox10.ResumeLayout(false);
            tableLayoutPanel12.ResumeLayout(false);
            tableLayoutPanel12.PerformLayout();
            groupBox9.ResumeLayout(false);
            tableLayoutPanel13.ResumeLayout(false);
            tableLayoutPanel13.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)NumericUpDownCoeficienteDeDescargaDeSalida).EndInit();
            groupBox8.ResumeLayout(false);
            tableLayoutPanel11.ResumeLayout(false);
            tableLayoutPanel11.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)NumericUpDownAlturaDeSalida).EndInit();
            ((System.ComponentModel.ISupportInitialize)pictureBox4).EndInit();
            panel2.ResumeLayout(false);
            tableLayoutPanel14.ResumeLayout(false);
            tableLayoutPanel14.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
