/*
 * Shows a dialog that compares four peak-flow values, one for each method index 0 to 3, for either
 * a network reach or a basin, and lets the user pick one of them. Each constructor builds the
 * controls, titles the group box from its source object and passes the four values to Actualizar.
 * Actualizar prints them, averages the positive ones, ranks each by its distance from that mean
 * and checks the row closest to the mean. On Aceptar the checked method is stored in
 * IndiceDeMetodoDeGastoPico and the dialog returns OK, so callers should read the index only after
 * ShowDialog returns OK.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ZenviTo
{
    internal class FormularioParaResumenDeMetodosDeGastosPico : Form
    {
        /// <summary>
        /// Chosen method: 0 Racional, 1 TR55, 2 VenTChow, 3 HUT, the same order as the indices
        /// passed to GastoAhoraPorIndiceDeMetodoDeGastoPico. Only ButtonAceptarClick writes it.
        /// </summary>
        internal int IndiceDeMetodoDeGastoPico;

        /// <summary>
        /// Each constructor sets only one of these two sources; the other stays null.
        /// </summary>
        private readonly GastoPuntualPluvialEnTramo GastoPuntualPluvialEnTramo;
        private readonly GastoPuntualPluvialEnCuenca GastoPuntualPluvialEnCuenca;
        private GroupBox GroupBox;
        private TableLayoutPanel tableLayoutPanel1;
        private Button ButtonCancelar;
        private Button ButtonAceptar;
        private Label label5;
        private Label LabelMedia;
        private Label label3;
        private Label label4;
        private Label LabelRacional;
        private Label LabelTR55;
        private Label LabelVenTChow;
        private Label LabelHUT;
        private ProgressBar ProgressBarRacional;
        private ProgressBar ProgressBarTR55;
        private ProgressBar ProgressBarVenTChow;
        private ProgressBar ProgressBarHUT;
        private RadioButton RadioButtonRacional;
        private RadioButton RadioButtonTR55;
        private RadioButton RadioButtonVenTChow;
        private RadioButton RadioButtonHUT;
        private IContainer components = null;

        /// <summary>
        /// Reach variant: the title names the network suffix, the start and end well ids and the
        /// GPP id, and the four values come from the reach itself.
        /// </summary>
        internal FormularioParaResumenDeMetodosDeGastosPico(GastoPuntualPluvialEnTramo GastoPuntualPluvialEnTramo)
        {
            InitializeComponent();
            this.GastoPuntualPluvialEnTramo = GastoPuntualPluvialEnTramo;

            GroupBox.Text = "Red [" + GastoPuntualPluvialEnTramo.Tramo.Red.Sufijo +
                "] - Tramo [" + GastoPuntualPluvialEnTramo.Tramo.PozoInicial.Id + " - " + GastoPuntualPluvialEnTramo.Tramo.PozoFinal.Id +
                "] - GPP [" + GastoPuntualPluvialEnTramo.Id + "]";

            // Indices 0 to 3 must match the radio-button order used by ButtonAceptarClick.
            double GastoRacional = GastoPuntualPluvialEnTramo.GastoAhoraPorIndiceDeMetodoDeGastoPico(0),
                   GastoTR55 = GastoPuntualPluvialEnTramo.GastoAhoraPorIndiceDeMetodoDeGastoPico(1),
                   GastoVenTChow = GastoPuntualPluvialEnTramo.GastoAhoraPorIndiceDeMetodoDeGastoPico(2),
                   GastoHUT = GastoPuntualPluvialEnTramo.GastoAhoraPorIndiceDeMetodoDeGastoPico(3);

            Actualizar(GastoRacional, GastoTR55, GastoVenTChow, GastoHUT);
        }

        internal FormularioParaResumenDeMetodosDeGastosPico(GastoPuntualPluvialEnCuenca GastoPuntualPluvialEnCuenca)
        {
            InitializeComponent();
            this.GastoPuntualPluvialEnCuenca = GastoPuntualPluvialEnCuenca;

            GroupBox.Text = "Cuenca [" + GastoPuntualPluvialEnCuenca.Cuenca.Sufijo + "]";

            double GastoRacional = GastoPuntualPluvialEnCuenca.GastoAhoraPorIndiceDeMetodoDeGastoPico(0),
                   GastoTR55 = GastoPuntualPluvialEnCuenca.GastoAhoraPorIndiceDeMetodoDeGastoPico(1),
                   GastoVenTChow = GastoPuntualPluvialEnCuenca.GastoAhoraPorIndiceDeMetodoDeGastoPico(2),
                   GastoHUT = GastoPuntualPluvialEnCuenca.GastoAhoraPorIndiceDeMetodoDeGastoPico(3);

            Actualizar(GastoRacional, GastoTR55, GastoVenTChow, GastoHUT);
        }

        /// <summary>
        /// Takes four already computed values instead of querying the basin, so the caller decides
        /// what is shown.
        /// </summary>
        internal FormularioParaResumenDeMetodosDeGastosPico(GastoPuntualPluvialEnCuenca GastoPuntualPluvialEnCuenca,
                                                            double GastoRacional,
                                                            double GastoTR55,
                                                            double GastoVenTChow,
                                                            double GastoHUT)
        {
            InitializeComponent();
            this.GastoPuntualPluvialEnCuenca = GastoPuntualPluvialEnCuenca;

            GroupBox.Text = "Cuenca [" + GastoPuntualPluvialEnCuenca.Cuenca.Sufijo + "]";

            Actualizar(GastoRacional, GastoTR55, GastoVenTChow, GastoHUT);
        }

        /// <summary>
        /// Any value of zero or less counts as unavailable: its radio button is disabled, and it is
        /// left out of the mean and of the ranking, although its label still prints it.
        /// </summary>
        internal void Actualizar(double GastoRacional, double GastoTR55, double GastoVenTChow, double GastoHUT)
        {
            RadioButtonRacional.Enabled = GastoRacional > 0;
            RadioButtonTR55.Enabled = GastoTR55 > 0;
            RadioButtonVenTChow.Enabled = GastoVenTChow > 0;
            RadioButtonHUT.Enabled = GastoHUT > 0;

            LabelRacional.Text = GastoRacional.ToString("F3") + " m³/s";
            LabelTR55.Text = GastoTR55.ToString("F3") + " m³/s";
            LabelVenTChow.Text = GastoVenTChow.ToString("F3") + " m³/s";
            LabelHUT.Text = GastoHUT.ToString("F3") + " m³/s";

            // Example: Racional 2, TR55 4, VenTChow 6 and HUT 0 give a mean of 12/3 = 4.
            double Media = 0;
            int Contador = 0;
            if (GastoRacional > 0)
            {
                Media += GastoRacional;
                Contador += 1;
            }
            if (GastoTR55 > 0)
            {
                Media += GastoTR55;
                Contador += 1;
            }
            if (GastoVenTChow > 0)
            {
                Media += GastoVenTChow;
                Contador += 1;
            }
            if (GastoHUT > 0)
            {
                Media += GastoHUT;
                Contador += 1;
            }
            // If no value is positive, Contador stays 0 and Media becomes NaN.
            Media /= Contador;

            LabelMedia.Text = "Media: " + Media.ToString("F3") + " m³/s";

            // Sentinels start at the opposite extremes so that the first positive method sets both
            // the maximum and the minimum. Example: distances 2, 0 and 2 give a maximum of 2 and a
            // minimum of 0.
            double MaximaDiferencia = double.MinValue,
                   MinimaDiferencia = double.MaxValue,
                   DiferenciaRacional = 0,
                   DiferenciaTR55 = 0,
                   DiferenciaVenTChow = 0,
                   DiferenciaHUT = 0;

            if (GastoRacional > 0)
            {
                DiferenciaRacional = Math.Abs(GastoRacional - Media);
                if (MaximaDiferencia < DiferenciaRacional) MaximaDiferencia = DiferenciaRacional;
                if (MinimaDiferencia > DiferenciaRacional) MinimaDiferencia = DiferenciaRacional;
            }
            if (GastoTR55 > 0)
            {
                DiferenciaTR55 = Math.Abs(GastoTR55 - Media);
                if (MaximaDiferencia < DiferenciaTR55) MaximaDiferencia = DiferenciaTR55;
                if (MinimaDiferencia > DiferenciaTR55) MinimaDiferencia = DiferenciaTR55;
            }
            if (GastoVenTChow > 0)
            {
                DiferenciaVenTChow = Math.Abs(GastoVenTChow - Media);
                if (MaximaDiferencia < DiferenciaVenTChow) MaximaDiferencia = DiferenciaVenTChow;
                if (MinimaDiferencia > DiferenciaVenTChow) MinimaDiferencia = DiferenciaVenTChow;
            }
            if (GastoHUT > 0)
            {
                DiferenciaHUT = Math.Abs(GastoHUT - Media);
                if (MaximaDiferencia < DiferenciaHUT) MaximaDiferencia = DiferenciaHUT;
                if (MinimaDiferencia > DiferenciaHUT) MinimaDiferencia = DiferenciaHUT;
            }

            // Bars are scaled so that the farthest method reads 100 and the others are
            // proportional; this fits the default 0 to 100 range because no distance exceeds the
            // maximum. Example: Racional 2*100/2 = 100 and state 2, TR55 0 and state 1 and
            // checked, VenTChow 100 and state 2.
            if (GastoRacional > 0)
            {
                // When every distance is 0, as with a single positive method, the guard avoids
                // dividing by zero. That row then also equals the maximum, so it gets state 2 and
                // no radio button is checked.
                ProgressBarRacional.Value = MaximaDiferencia > 0 ? Convert.ToInt32(DiferenciaRacional * 100 / MaximaDiferencia) : 0;
                // The maximum test comes first, so a row that ties both the maximum and the
                // minimum is never preselected.
                if (DiferenciaRacional == MaximaDiferencia) ProgressBarColor.SetState(ProgressBarRacional, 2);
                else if (DiferenciaRacional == MinimaDiferencia)
                {
                    ProgressBarColor.SetState(ProgressBarRacional, 1);
                    // If several rows tie at the minimum, each one sets Checked. Radio buttons in
                    // one container uncheck each other, so the last of them in this order stays
                    // selected.
                    RadioButtonRacional.Checked = true;
                }
                else ProgressBarColor.SetState(ProgressBarRacional, 3);
            }

            if (GastoTR55 > 0)
            {
                ProgressBarTR55.Value = MaximaDiferencia > 0 ? Convert.ToInt32(DiferenciaTR55 * 100 / MaximaDiferencia) : 0;
                if (DiferenciaTR55 == MaximaDiferencia) ProgressBarColor.SetState(ProgressBarTR55, 2);
                else if (DiferenciaTR55 == MinimaDiferencia)
                {
                    ProgressBarColor.SetState(ProgressBarTR55, 1);
                    RadioButtonTR55.Checked = true;
                }
                else ProgressBarColor.SetState(ProgressBarTR55, 3);
            }

            if (GastoVenTChow > 0)
            {
                ProgressBarVenTChow.Value = MaximaDiferencia > 0 ? Convert.ToInt32(DiferenciaVenTChow * 100 / MaximaDiferencia) : 0;
                if (DiferenciaVenTChow == MaximaDiferencia) ProgressBarColor.SetState(ProgressBarVenTChow, 2);
                else if (DiferenciaVenTChow == MinimaDiferencia)
                {
                    ProgressBarColor.SetState(ProgressBarVenTChow, 1);
                    RadioButtonVenTChow.Checked = true;
                }
                else ProgressBarColor.SetState(ProgressBarVenTChow, 3);
            }

            if (GastoHUT > 0)
            {
                ProgressBarHUT.Value = MaximaDiferencia > 0 ? Convert.ToInt32(DiferenciaHUT * 100 / MaximaDiferencia) : 0;
                if (DiferenciaHUT == MaximaDiferencia) ProgressBarColor.SetState(ProgressBarHUT, 2);
                else if (DiferenciaHUT == MinimaDiferencia)
                {
                    ProgressBarColor.SetState(ProgressBarHUT, 1);
                    RadioButtonHUT.Checked = true;
                }
                else ProgressBarColor.SetState(ProgressBarHUT, 3);
            }
        }

        /// <summary>
        /// Writes the chosen method index, then closes the dialog with OK. If no option is checked,
        /// the dialog stays open and IndiceDeMetodoDeGastoPico is not changed. The
        /// Cancel button closes through its DialogResult and never changes the index.
        /// </summary>
        private void ButtonAceptarClick(object Object, EventArgs EventArgs)
        {
            if (!RadioButtonRacional.Checked && !RadioButtonTR55.Checked && !RadioButtonVenTChow.Checked && !RadioButtonHUT.Checked) return;
            if (RadioButtonRacional.Checked) IndiceDeMetodoDeGastoPico = 0;
            if (RadioButtonTR55.Checked) IndiceDeMetodoDeGastoPico = 1;
            if (RadioButtonVenTChow.Checked) IndiceDeMetodoDeGastoPico = 2;
            if (RadioButtonHUT.Checked) IndiceDeMetodoDeGastoPico = 3;

            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Releases the components container, if any, before the base form disposes its controls.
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
        /// Designer layout: the table has a header in row 0, one method per row in rows 1 to 4
        /// (radio button, flow label, bar) and the mean in row 5 spanning three columns. Cancelar
        /// closes through its DialogResult, Aceptar goes through ButtonAceptarClick, and equal
        /// minimum and maximum sizes fix the window size.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FormularioParaResumenDeMetodosDeGastosPico));
            GroupBox = new GroupBox();
            tableLayoutPanel1 = new TableLayoutPanel();
            label5 = new Label();
            LabelMedia = new Label();
            label3 = new Label();
            label4 = new Label();
            LabelRacional = new Label();
            LabelTR55 = new Label();
            LabelVenTChow = new Label();
            LabelHUT = new Label();
            ProgressBarRacional = new ProgressBar();
            ProgressBarTR55 = new ProgressBar();
            ProgressBarVenTChow = new ProgressBar();
            ProgressBarHUT = new ProgressBar();
            RadioButtonRacional = new RadioButton();
            RadioButtonTR55 = new RadioButton();
            RadioButtonVenTChow = new RadioButton();
            RadioButtonHUT = new RadioButton();
            ButtonCancelar = new Button();
            ButtonAceptar = new Button();
            GroupBox.SuspendLayout();
            tableLayoutPanel1.SuspendLayout();
            SuspendLayout();
            //
            // GroupBox
            //
            GroupBox.Controls.Add(tableLayoutPanel1);
            GroupBox.Location = new Point(7, 7);
            GroupBox.Name = "GroupBox";
            GroupBox.Size = new Size(459, 191);
            GroupBox.TabIndex = 0;
            GroupBox.TabStop = false;
            GroupBox.Text = "QPP[XYZ]";
            //
            // tableLayoutPanel1
            //
            tableLayoutPanel1.CellBorderStyle = TableLayoutPanelCellBorderStyle.Single;
            tableLayoutPanel1.ColumnCount = 3;
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 33.33332f));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 33.33334f));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 33.33334f));
            tableLayoutPanel1.Controls.Add(label5, 0, 0);
            tableLayoutPanel1.Controls.Add(LabelMedia, 0, 5);
            tableLayoutPanel1.Controls.Add(label3, 2, 0);
            tableLayoutPanel1.Controls.Add(label4, 1, 0);
            tableLayoutPanel1.Controls.Add(LabelRacional, 1, 1);
            tableLayoutPanel1.Controls.Add(LabelTR55, 1, 2);
            tableLayoutPanel1.Controls.Add(LabelVenTChow, 1, 3);
            tableLayoutPanel1.Controls.Add(LabelHUT, 1, 4);
            tableLayoutPanel1.Controls.Add(ProgressBarRacional, 2, 1);
            tableLayoutPanel1.Controls.Add(ProgressBarTR55, 2, 2);
            tableLayoutPanel1.Controls.Add(ProgressBarVenTChow, 2, 3);
            tableLayoutPanel1.Controls.Add(ProgressBarHUT, 2, 4);
            tableLayoutPanel1.Controls.Add(RadioButtonRacional, 0, 1);
            tableLayoutPanel1.Controls.Add(RadioButtonTR55, 0, 2);
            tableLayoutPanel1.Controls.Add(RadioButtonVenTChow, 0, 3);
            tableLayoutPanel1.Controls.Add(RadioButtonHUT, 0, 4);
            tableLayoutPanel1.Dock = DockStyle.Fill;
            tableLayoutPanel1.Location = new Point(3, 17);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 7;
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 29f));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 27f));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 27f));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 27f));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 27f));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 27f));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100f));
            tableLayoutPanel1.Size = new Size(453, 171);
            tableLayoutPanel1.TabIndex = 0;
            //
            // label5
            //
            label5.AutoSize = true;
            label5.BackColor = Color.WhiteSmoke;
            label5.Dock = DockStyle.Fill;
            label5.Location = new Point(2, 2);
            label5.Margin = new Padding(1);
            label5.Name = "label5";
            label5.Size = new Size(147, 27);
            label5.TabIndex = 3;
            label5.Text = "Método";
            label5.TextAlign = ContentAlignment.MiddleCenter;
            //
            // LabelMedia
            //
            LabelMedia.AutoSize = true;
            tableLayoutPanel1.SetColumnSpan(LabelMedia, 3);
            LabelMedia.Dock = DockStyle.Fill;
            LabelMedia.Font = new Font("Microsoft Sans Serif", 9f, FontStyle.Italic);
            LabelMedia.Location = new Point(4, 143);
            LabelMedia.Name = "LabelMedia";
            LabelMedia.Size = new Size(445, 27);
            LabelMedia.TabIndex = 1;
            LabelMedia.Text = "Media: XYZ";
            LabelMedia.TextAlign = ContentAlignment.MiddleCenter;
            //
            // label3
            //
            label3.AutoSize = true;
            label3.BackColor = Color.WhiteSmoke;
            label3.Dock = DockStyle.Fill;
            label3.Location = new Point(302, 2);
            label3.Margin = new Padding(1);
            label3.Name = "label3";
            label3.Size = new Size(149, 27);
            label3.TabIndex = 2;
            label3.Text = "Diferencia";
            label3.TextAlign = ContentAlignment.MiddleCenter;
            //
            // label4
            //
            label4.AutoSize = true;
            label4.BackColor = Color.WhiteSmoke;
            label4.Dock = DockStyle.Fill;
            label4.Location = new Point(152, 2);
            label4.Margin = new Padding(1);
            label4.Name = "label4";
            label4.Size = new Size(147, 27);
            label4.TabIndex = 3;
            label4.Text = "Gasto";
            label4.TextAlign = ContentAlignment.MiddleCenter;
            //
            // LabelRacional
            //
            LabelRacional.AutoSize = true;
            LabelRacional.Dock = DockStyle.Fill;
            LabelRacional.Location = new Point(152, 32);
            LabelRacional.Margin = new Padding(1);
            LabelRacional.Name = "LabelRacional";
            LabelRacional.Size = new Size(147, 25);
            LabelRacional.TabIndex = 8;
            LabelRacional.Text = "label6";
            LabelRacional.TextAlign = ContentAlignment.MiddleCenter;
            //
            // LabelTR55
            //
            LabelTR55.AutoSize = true;
            LabelTR55.Dock = DockStyle.Fill;
            LabelTR55.Location = new Point(152, 60);
            LabelTR55.Margin = new Padding(1);
            LabelTR55.Name = "LabelTR55";
            LabelTR55.Size = new Size(147, 25);
            LabelTR55.TabIndex = 9;
            LabelTR55.Text = "label7";
            LabelTR55.TextAlign = ContentAlignment.MiddleCenter;
            //
            // LabelVenTChow
            //
            LabelVenTChow.AutoSize = true;
            LabelVenTChow.Dock = DockStyle.Fill;
            LabelVenTChow.Location = new Point(152, 88);
            LabelVenTChow.Margin = new Padding(1);
            LabelVenTChow.Name = "LabelVenTChow";
            LabelVenTChow.Size = new Size(147, 25);
            LabelVenTChow.TabIndex = 10;
            LabelVenTChow.Text = "label8";
            LabelVenTChow.TextAlign = ContentAlignment.MiddleCenter;
            //
            // LabelHUT
            //
            LabelHUT.AutoSize = true;
            LabelHUT.Dock = DockStyle.Fill;
            LabelHUT.Location = new Point(152, 116);
            LabelHUT.Margin = new Padding(1);
            LabelHUT.Name = "LabelHUT";
            LabelHUT.Size = new Size(147, 25);
            LabelHUT.TabIndex = 11;
            LabelHUT.Text = "label9";
            LabelHUT.TextAlign = ContentAlignment.MiddleCenter;
            //
            // ProgressBarRacional
            //
            ProgressBarRacional.Dock = DockStyle.Fill;
            ProgressBarRacional.Location = new Point(304, 34);
            ProgressBarRacional.MarqueeAnimationSpeed = 3600000;
            ProgressBarRacional.Name = "ProgressBarRacional";
            ProgressBarRacional.Size = new Size(145, 21);
            ProgressBarRacional.Step = 3600000;
            ProgressBarRacional.Style = ProgressBarStyle.Continuous;
            ProgressBarRacional.TabIndex = 12;
            //
            // ProgressBarTR55
            //
            ProgressBarTR55.Dock = DockStyle.Fill;
            ProgressBarTR55.Location = new Point(304, 62);
            ProgressBarTR55.MarqueeAnimationSpeed = 3600000;
            ProgressBarTR55.Name = "ProgressBarTR55";
            ProgressBarTR55.Size = new Size(145, 21);
            ProgressBarTR55.Step = 3600000;
            ProgressBarTR55.Style = ProgressBarStyle.Continuous;
            ProgressBarTR55.TabIndex = 13;
            //
            // ProgressBarVenTChow
            //
            ProgressBarVenTChow.Dock = DockStyle.Fill;
            ProgressBarVenTChow.Location = new Point(304, 90);
            ProgressBarVenTChow.MarqueeAnimationSpeed = 3600000;
            ProgressBarVenTChow.Name = "ProgressBarVenTChow";
            ProgressBarVenTChow.Size = new Size(145, 21);
            ProgressBarVenTChow.Step = 3600000;
            ProgressBarVenTChow.Style = ProgressBarStyle.Continuous;
            ProgressBarVenTChow.TabIndex = 14;
            //
            // ProgressBarHUT
            //
            ProgressBarHUT.Dock = DockStyle.Fill;
            ProgressBarHUT.Location = new Point(304, 118);
            ProgressBarHUT.MarqueeAnimationSpeed = 3600000;
            ProgressBarHUT.Name = "ProgressBarHUT";
            ProgressBarHUT.Size = new Size(145, 21);
            ProgressBarHUT.Step = 3600000;
            ProgressBarHUT.Style = ProgressBarStyle.Continuous;
            ProgressBarHUT.TabIndex = 15;
            //
            // RadioButtonRacional
            //
            RadioButtonRacional.AutoSize = true;
            RadioButtonRacional.Dock = DockStyle.Fill;
            RadioButtonRacional.Location = new Point(4, 34);
            RadioButtonRacional.Name = "RadioButtonRacional";
            RadioButtonRacional.Size = new Size(143, 21);
            RadioButtonRacional.TabIndex = 16;
            RadioButtonRacional.Text = "Racional Americano";
            RadioButtonRacional.TextAlign = ContentAlignment.MiddleCenter;
            RadioButtonRacional.UseVisualStyleBackColor = true;
            //
            // RadioButtonTR55
            //
            RadioButtonTR55.AutoSize = true;
            RadioButtonTR55.Dock = DockStyle.Fill;
            RadioButtonTR55.Location = new Point(4, 62);
            RadioButtonTR55.Name = "RadioButtonTR55";
            RadioButtonTR55.Size = new Size(143, 21);
            RadioButtonTR55.TabIndex = 17;
            RadioButtonTR55.Text = "TR-55";
            RadioButtonTR55.TextAlign = ContentAlignment.MiddleCenter;
            RadioButtonTR55.UseVisualStyleBackColor = true;
            //
            // RadioButtonVenTChow
            //
            RadioButtonVenTChow.AutoSize = true;
            RadioButtonVenTChow.Dock = DockStyle.Fill;
            RadioButtonVenTChow.Location = new Point(4, 90);
            RadioButtonVenTChow.Name = "RadioButtonVenTChow";
            RadioButtonVenTChow.Size = new Size(143, 21);
            RadioButtonVenTChow.TabIndex = 18;
            RadioButtonVenTChow.Text = "Ven T Chow";
            RadioButtonVenTChow.TextAlign = ContentAlignment.MiddleCenter;
            RadioButtonVenTChow.UseVisualStyleBackColor = true;
            //
            // RadioButtonHUT
            //
            RadioButtonHUT.AutoSize = true;
            RadioButtonHUT.Dock = DockStyle.Fill;
            RadioButtonHUT.Location = new Point(4, 118);
            RadioButtonHUT.Name = "RadioButtonHUT";
            RadioButtonHUT.Size = new Size(143, 21);
            RadioButtonHUT.TabIndex = 19;
            RadioButtonHUT.Text = "HUT";
            RadioButtonHUT.TextAlign = ContentAlignment.MiddleCenter;
            RadioButtonHUT.UseVisualStyleBackColor = true;
            //
            // ButtonCancelar
            //
            ButtonCancelar.DialogResult = DialogResult.Cancel;
            ButtonCancelar.Location = new Point(366, 204);
            ButtonCancelar.Name = "ButtonCancelar";
            ButtonCancelar.Size = new Size(100, 34);
            ButtonCancelar.TabIndex = 1;
            ButtonCancelar.Text = "Cancelar";
            ButtonCancelar.UseVisualStyleBackColor = true;
            //
            // ButtonAceptar
            //
            ButtonAceptar.Location = new Point(260, 204);
            ButtonAceptar.Name = "ButtonAceptar";
            ButtonAceptar.Size = new Size(100, 34);
            ButtonAceptar.TabIndex = 2;
            ButtonAceptar.Text = "Aceptar";
            ButtonAceptar.UseVisualStyleBackColor = true;
            ButtonAceptar.Click += new EventHandler(ButtonAceptarClick);
            //
            // FormularioParaResumenDeMetodosDeGastosPico
            //
            AutoScaleDimensions = new SizeF(7f, 15f);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.White;
            ClientSize = new Size(474, 246);
            Controls.Add(ButtonAceptar);
            Controls.Add(ButtonCancelar);
            Controls.Add(GroupBox);
            Font = new Font("Microsoft Sans Serif", 9f);
            Icon = (Icon)resources.GetObject("$this.Icon");
            MaximizeBox = false;
            MaximumSize = new Size(490, 285);
            MinimumSize = new Size(490, 285);
            Name = "FormularioParaResumenDeMetodosDeGastosPico";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Resumen de Gastos Pico";
            GroupBox.ResumeLayout(false);
            tableLayoutPanel1.ResumeLayout(false);
            tableLayoutPanel1.PerformLayout();
            ResumeLayout(false);
        }
    }
}
