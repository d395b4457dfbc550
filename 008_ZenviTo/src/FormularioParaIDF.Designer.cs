using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace ZenviTo
{
    internal partial class FormularioParaIDF
    {
        /// <summary>
        /// Creates the controls the other parts of the form use: the station header, and the tabs
        /// of rainfall records, fitting methods and IDF curves. Aceptar closes with OK, Cancelar
        /// with Cancel.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            ToolTipReporteExcel = new ToolTip(components);
            SuspendLayout();

            // .: Información de la estación :.
            GroupBoxInformacion = new GroupBox { Text = "Estación", Dock = DockStyle.Top, Height = 200 };
            tableLayoutPanel4 = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 4 };
            for (int i = 0; i < 4; i++) tableLayoutPanel4.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25F));
            ComboBoxEstaciones = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Dock = DockStyle.Fill };
            ComboBoxClaves = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Dock = DockStyle.Fill };
            TextBoxEstado = Lectura(); TextBoxMunicipio = Lectura(); TextBoxStatus = Lectura(); TextBoxNumeroDeDatos = Lectura(); TextBoxRH = Lectura();
            TextBoxAltura = Lectura(); TextBoxLatitud = Lectura(); TextBoxLongitud = Lectura(); TextBoxAñoInicial = Lectura(); TextBoxAñoFinal = Lectura();
            NumericUpDownPeriodoDeRetorno = new NumericUpDown { Minimum = 1, Maximum = 10000, Dock = DockStyle.Fill };
            Par(tableLayoutPanel4, "Nombre", ComboBoxEstaciones); Par(tableLayoutPanel4, "Clave", ComboBoxClaves);
            Par(tableLayoutPanel4, "Estado", TextBoxEstado); Par(tableLayoutPanel4, "Municipio", TextBoxMunicipio);
            Par(tableLayoutPanel4, "Situación", TextBoxStatus); Par(tableLayoutPanel4, "Número de datos", TextBoxNumeroDeDatos);
            Par(tableLayoutPanel4, "Región hidrológica", TextBoxRH); Par(tableLayoutPanel4, "Altitud", TextBoxAltura);
            Par(tableLayoutPanel4, "Latitud", TextBoxLatitud); Par(tableLayoutPanel4, "Longitud", TextBoxLongitud);
            Par(tableLayoutPanel4, "Año inicial", TextBoxAñoInicial); Par(tableLayoutPanel4, "Año final", TextBoxAñoFinal);
            Par(tableLayoutPanel4, "Periodo de retorno (años)", NumericUpDownPeriodoDeRetorno);
            GroupBoxInformacion.Controls.Add(tableLayoutPanel4);

            // .: Datos :.
            TabPageDatos = new TabPage("Datos");
            tableLayoutPanel1 = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2 };
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 35F));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 65F));
            ComboBoxPrecipitacionesPorAño = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Dock = DockStyle.Fill };
            DataGridViewRegistros = Rejilla();
            Column1 = new DataGridViewTextBoxColumn { HeaderText = "Fecha" };
            Column2 = new DataGridViewTextBoxColumn { HeaderText = "Precipitación (mm)" };
            Column3 = new DataGridViewButtonColumn { HeaderText = "" };
            DataGridViewRegistros.Columns.AddRange(new DataGridViewColumn[] { Column1, Column2, Column3 });
            DateTimePickerNuevoRegistro = new DateTimePicker { Dock = DockStyle.Fill, Format = DateTimePickerFormat.Short };
            NumericUpDownNuevoRegistro = new NumericUpDown { Maximum = 10000, DecimalPlaces = 2, Dock = DockStyle.Fill };
            ButtonAgregarRegistro = new Button { Text = "Agregar registro", Dock = DockStyle.Fill };
            NumericUpDownFactorDeCorreccion = new NumericUpDown { Minimum = 0, Maximum = 10, DecimalPlaces = 3, Increment = 0.01M, Dock = DockStyle.Fill };
            TextBoxNoDeDatos = Lectura(); TextBoxPromedioDeLasPrecipitaciones = Lectura(); TextBoxDesviacionEstandar = Lectura();
            TextBoxLogaritmoDelPromedioDeLasPrecipitaciones = Lectura(); TextBoxLogaritmoDeDesviacionEstandarPrecipitaciones = Lectura();
            ChartPrecipitaciones = Grafica();
            var Izquierda = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, AutoScroll = true };
            Par(Izquierda, "Año", ComboBoxPrecipitacionesPorAño);
            Izquierda.Controls.Add(DataGridViewRegistros); Izquierda.SetColumnSpan(DataGridViewRegistros, 2); DataGridViewRegistros.Height = 220;
            Par(Izquierda, "Fecha", DateTimePickerNuevoRegistro); Par(Izquierda, "Precipitación (mm)", NumericUpDownNuevoRegistro);
            Izquierda.Controls.Add(ButtonAgregarRegistro); Izquierda.SetColumnSpan(ButtonAgregarRegistro, 2);
            Par(Izquierda, "Factor de corrección", NumericUpDownFactorDeCorreccion); Par(Izquierda, "No. de datos", TextBoxNoDeDatos);
            Par(Izquierda, "Promedio (mm)", TextBoxPromedioDeLasPrecipitaciones); Par(Izquierda, "Desviación estándar", TextBoxDesviacionEstandar);
            Par(Izquierda, "Promedio de logaritmos", TextBoxLogaritmoDelPromedioDeLasPrecipitaciones); Par(Izquierda, "Desviación de logaritmos", TextBoxLogaritmoDeDesviacionEstandarPrecipitaciones);
            tableLayoutPanel1.Controls.Add(Izquierda, 0, 0);
            tableLayoutPanel1.Controls.Add(ChartPrecipitaciones, 1, 0);
            TabPageDatos.Controls.Add(tableLayoutPanel1);

            // .: Métodos de ajuste :.
            tabPage1 = new TabPage("Métodos de ajuste");
            tableLayoutPanel7 = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, RowCount = 2 };
            tableLayoutPanel7.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 55F));
            tableLayoutPanel7.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 45F));
            tableLayoutPanel7.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            tableLayoutPanel7.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            DataGridViewMetodos = Rejilla();
            Column4 = new DataGridViewTextBoxColumn { HeaderText = "Tr (años)" };
            Column5 = new DataGridViewTextBoxColumn(); Column6 = new DataGridViewTextBoxColumn(); Column7 = new DataGridViewTextBoxColumn(); Column8 = new DataGridViewTextBoxColumn();
            Column9 = new DataGridViewTextBoxColumn(); Column10 = new DataGridViewTextBoxColumn(); Column11 = new DataGridViewTextBoxColumn();
            Column12 = new DataGridViewButtonColumn { HeaderText = "" };
            DataGridViewMetodos.Columns.AddRange(new DataGridViewColumn[] { Column4, Column5, Column6, Column7, Column8, Column9, Column10, Column11, Column12 });
            ChartMetodosDeAjuste = Grafica();
            ChartErrorEstandar = Grafica();
            tableLayoutPanel14 = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, AutoScroll = true };
            ComboBoxMetodoDeAjuste = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Dock = DockStyle.Fill };
            Par(tableLayoutPanel14, "Método de ajuste", ComboBoxMetodoDeAjuste);
            CheckBoxExponencialConB = Metodo("Exponencial con b", LabelErrorExponencialConB = new Label());
            CheckBoxExponencialConByX0 = Metodo("Exponencial con b y x0", LabelErrorExponencialConByX0 = new Label());
            CheckBoxGumbel = Metodo("Gumbel", LabelErrorGumbel = new Label());
            CheckBoxNash = Metodo("Nash", LabelErrorNash = new Label());
            CheckBoxNormal = Metodo("Normal", LabelErrorNormal = new Label());
            CheckBoxLogNormal2 = Metodo("Log Normal 2", LabelErrorLogNormal2 = new Label());
            CheckBoxGamma2 = Metodo("Gamma 2", LabelErrorGamma2 = new Label());
            tableLayoutPanel7.Controls.Add(DataGridViewMetodos, 0, 0);
            tableLayoutPanel7.Controls.Add(ChartMetodosDeAjuste, 1, 0);
            tableLayoutPanel7.Controls.Add(tableLayoutPanel14, 0, 1);
            tableLayoutPanel7.Controls.Add(ChartErrorEstandar, 1, 1);
            tabPage1.Controls.Add(tableLayoutPanel7);

            // .: Curvas IDF :.
            tabPage2 = new TabPage("Curvas IDF");
            tableLayoutPanel9 = new TableLayoutPanel { Dock = DockStyle.Top, ColumnCount = 4, Height = 150 };
            for (int i = 0; i < 4; i++) tableLayoutPanel9.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25F));
            groupBox5 = new GroupBox { Text = "Intensidad", Dock = DockStyle.Fill };
            RadioButtonFCBell = new RadioButton { Text = "F. C. Bell", Dock = DockStyle.Top };
            RadioButtonChengLungChen = new RadioButton { Text = "Cheng Lung Chen", Dock = DockStyle.Top };
            groupBox5.Controls.AddRange(new Control[] { RadioButtonFCBell, RadioButtonChengLungChen });
            groupBox8 = new GroupBox { Text = "Variable regional R", Dock = DockStyle.Fill };
            RadioButtonVariableRegionalAutomaticaR = new RadioButton { Text = "Automática", Dock = DockStyle.Top };
            RadioButtonVariableRegionalModificadaR = new RadioButton { Text = "Modificada", Dock = DockStyle.Top };
            TextBoxVariableRegionalRAutomatica = Lectura(); TextBoxVariableRegionalRAutomatica.Dock = DockStyle.Top;
            NumericUpDownVariableRegionalModificadaR = new NumericUpDown { Minimum = 0, Maximum = 100, DecimalPlaces = 3, Increment = 0.01M, Dock = DockStyle.Top, Enabled = false };
            groupBox8.Controls.AddRange(new Control[] { NumericUpDownVariableRegionalModificadaR, RadioButtonVariableRegionalModificadaR, TextBoxVariableRegionalRAutomatica, RadioButtonVariableRegionalAutomaticaR });
            tableLayoutPanel10 = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2 };
            TextBoxA = Lectura(); TextBoxB = Lectura(); TextBoxC = Lectura(); TextBoxF = Lectura(); TextBoxP602 = Lectura(); TextBoxP610 = Lectura();
            Par(tableLayoutPanel10, "a", TextBoxA); Par(tableLayoutPanel10, "b", TextBoxB); Par(tableLayoutPanel10, "c", TextBoxC);
            tableLayoutPanel11 = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2 };
            Par(tableLayoutPanel11, "F", TextBoxF); Par(tableLayoutPanel11, "P 60/2", TextBoxP602); Par(tableLayoutPanel11, "P 60/10", TextBoxP610);
            ButtonRecalcular = new Button { Text = "Recalcular", Dock = DockStyle.Bottom };
            tableLayoutPanel11.Controls.Add(ButtonRecalcular);
            tableLayoutPanel9.Controls.Add(groupBox5, 0, 0);
            tableLayoutPanel9.Controls.Add(groupBox8, 1, 0);
            tableLayoutPanel9.Controls.Add(tableLayoutPanel10, 2, 0);
            tableLayoutPanel9.Controls.Add(tableLayoutPanel11, 3, 0);
            tabControl2 = new TabControl { Dock = DockStyle.Fill };
            tabPage3 = new TabPage("Intensidad");
            tabPage4 = new TabPage("Precipitación");
            tableLayoutPanel12 = Mitades(DataGridViewIntensidad = Rejilla(), ChartIntensidad = Grafica());
            tableLayoutPanel13 = Mitades(DataGridViewPrecipitacion = Rejilla(), ChartPrecipitacion = Grafica());
            tabPage3.Controls.Add(tableLayoutPanel12);
            tabPage4.Controls.Add(tableLayoutPanel13);
            tabControl2.TabPages.AddRange(new[] { tabPage3, tabPage4 });
            tabPage2.Controls.Add(tabControl2);
            tabPage2.Controls.Add(tableLayoutPanel9);

            tabControl1 = new TabControl { Dock = DockStyle.Fill };
            tabControl1.TabPages.AddRange(new[] { TabPageDatos, tabPage1, tabPage2 });

            // .: Botones :.
            tableLayoutPanel15 = new TableLayoutPanel { Dock = DockStyle.Bottom, ColumnCount = 3, Height = 36 };
            for (int i = 0; i < 3; i++) tableLayoutPanel15.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 33.3F));
            ButtonGenerarReporte = new Button { Text = "Reporte en Excel...", Anchor = AnchorStyles.Left };
            ButtonAceptar = new Button { Text = "Aceptar", DialogResult = DialogResult.OK, Anchor = AnchorStyles.Right };
            ButtonCancelar = new Button { Text = "Cancelar", DialogResult = DialogResult.Cancel, Anchor = AnchorStyles.Right };
            ToolTipReporteExcel.SetToolTip(ButtonGenerarReporte, "Genera el reporte de la estación en Excel.");
            tableLayoutPanel15.Controls.Add(ButtonGenerarReporte, 0, 0);
            tableLayoutPanel15.Controls.Add(ButtonAceptar, 1, 0);
            tableLayoutPanel15.Controls.Add(ButtonCancelar, 2, 0);

            // .: Eventos :.
            ComboBoxPrecipitacionesPorAño.SelectedIndexChanged += ComboBoxPrecipitacionesPorAñoSelectedIndexChanged;
            DataGridViewRegistros.CellMouseClick += DataGridViewRegistrosCellMouseClick;
            ButtonAgregarRegistro.Click += ButtonAgregarRegistroClick;
            NumericUpDownFactorDeCorreccion.ValueChanged += NumericUpDownFactorDeCorreccionValueChanged;
            DataGridViewMetodos.CellMouseClick += DataGridViewMetodosCellMouseClick;
            CheckBoxExponencialConB.CheckedChanged += CheckBoxExponencialConBCheckedChanged;
            CheckBoxExponencialConByX0.CheckedChanged += CheckBoxExponencialConByX0CheckedChanged;
            CheckBoxGumbel.CheckedChanged += CheckBoxGumbelCheckedChanged;
            CheckBoxNash.CheckedChanged += CheckBoxNashCheckedChanged;
            CheckBoxNormal.CheckedChanged += CheckBoxNormalCheckedChanged;
            CheckBoxLogNormal2.CheckedChanged += CheckBoxLogNormal2CheckedChanged;
            CheckBoxGamma2.CheckedChanged += CheckBoxGamma2CheckedChanged;
            ComboBoxMetodoDeAjuste.SelectedIndexChanged += ComboBoxMetodoDeAjusteSelectedIndexChanged;
            RadioButtonChengLungChen.CheckedChanged += RadioButtonChengLungChenCheckedChanged;
            RadioButtonVariableRegionalAutomaticaR.CheckedChanged += RadioButtonVariableRegionalAutomaticaRCheckedChanged;
            NumericUpDownVariableRegionalModificadaR.ValueChanged += NumericUpDownVariableRegionalModificadaRValueChanged;
            ButtonRecalcular.Click += ButtonRecalcularClick;
            ButtonGenerarReporte.Click += ButtonGenerarReporteClick;
            ButtonAceptar.Click += ButtonAceptarClick;

            // .: FormularioParaIDF :.
            AcceptButton = ButtonAceptar;
            CancelButton = ButtonCancelar;
            ClientSize = new Size(1100, 760);
            Controls.Add(tabControl1);
            Controls.Add(tableLayoutPanel15);
            Controls.Add(GroupBoxInformacion);
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Estación Hidrológica - Curvas IDF";
            ResumeLayout(false);
        }

        private static TextBox Lectura() => new TextBox { ReadOnly = true, Dock = DockStyle.Fill };
        private static DataGridView Rejilla() => new RejillaDeDatos { Dock = DockStyle.Fill, AllowUserToAddRows = false, AllowUserToDeleteRows = false, ReadOnly = true, RowHeadersVisible = false, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill };
        private static Chart Grafica()
        {
            var Chart = new Chart { Dock = DockStyle.Fill };
            Chart.ChartAreas.Add(new ChartArea("ChartArea1"));
            Chart.Legends.Add(new Legend("Legend1"));
            return Chart;
        }
        private static void Par(TableLayoutPanel TableLayoutPanel, string Texto, Control Control)
        {
            TableLayoutPanel.Controls.Add(new Label { Text = Texto, AutoSize = true, Anchor = AnchorStyles.Left });
            TableLayoutPanel.Controls.Add(Control);
        }
        private static TableLayoutPanel Mitades(Control Izquierda, Control Derecha)
        {
            var TableLayoutPanel = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2 };
            TableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            TableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            TableLayoutPanel.Controls.Add(Izquierda, 0, 0);
            TableLayoutPanel.Controls.Add(Derecha, 1, 0);
            return TableLayoutPanel;
        }
        /// <summary>
        /// A method check box with the label that shows its standard error.
        /// </summary>
        private CheckBox Metodo(string Nombre, Label LabelError)
        {
            var CheckBox = new CheckBox { Text = Nombre, AutoSize = true, Checked = true };
            LabelError.AutoSize = true;
            tableLayoutPanel14.Controls.Add(CheckBox);
            tableLayoutPanel14.Controls.Add(LabelError);
            return CheckBox;
        }
    }
}
