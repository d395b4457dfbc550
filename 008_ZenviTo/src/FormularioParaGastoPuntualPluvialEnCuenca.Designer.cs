namespace ZenviTo
{
    using System.Drawing;
    using System.Windows.Forms;

    internal partial class FormularioParaGastoPuntualPluvialEnCuenca : Form
    {
        private void InitializeComponentPart4()
        {
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle4 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle5 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle6 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle7 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle8 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle9 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle10 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle11 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle12 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle13 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle14 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle15 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle16 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle17 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle18 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle19 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle20 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle21 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle22 = new DataGridViewCellStyle();

			/* 
			 * dataGridViewTextBoxColumn41
			 */
            dataGridViewTextBoxColumn41.Resizable = DataGridViewTriState.False;
            dataGridViewTextBoxColumn41.ToolTipText = "Tiempo de Viaje Tres";
            dataGridViewTextBoxColumn41.Width = 85;

			/* 
			 * dataGridViewButtonColumn29
			 */
            dataGridViewButtonColumn29.Frozen = true;
            dataGridViewButtonColumn29.HeaderText = "";
            dataGridViewButtonColumn29.MinimumWidth = 25;
            dataGridViewButtonColumn29.Name = "dataGridViewButtonColumn29";
            dataGridViewButtonColumn29.Resizable = DataGridViewTriState.False;
            dataGridViewButtonColumn29.Width = 25;

			/*
			 * dataGridViewTextBoxColumn42
			 */
            dataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = Color.WhiteSmoke;
            dataGridViewCellStyle1.ForeColor = Color.Black;
            dataGridViewTextBoxColumn42.DefaultCellStyle = dataGridViewCellStyle1;
            dataGridViewTextBoxColumn42.Frozen = true;
            dataGridViewTextBoxColumn42.HeaderText = "Tc (min)";
            dataGridViewTextBoxColumn42.MinimumWidth = 85;
            dataGridViewTextBoxColumn42.Name = "dataGridViewTextBoxColumn42";
            dataGridViewTextBoxColumn42.ReadOnly = true;
            dataGridViewTextBoxColumn42.Resizable = DataGridViewTriState.False;
            dataGridViewTextBoxColumn42.ToolTipText = "Tiempo de Concentración";
            dataGridViewTextBoxColumn42.Width = 85;

			/*
			 * dataGridViewTextBoxColumn43
			 */
            dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = Color.WhiteSmoke;
            dataGridViewCellStyle2.ForeColor = Color.Black;
            dataGridViewTextBoxColumn43.DefaultCellStyle = dataGridViewCellStyle2;
            dataGridViewTextBoxColumn43.Frozen = true;
            dataGridViewTextBoxColumn43.HeaderText = "i (mm/hr)";
            dataGridViewTextBoxColumn43.MinimumWidth = 85;
            dataGridViewTextBoxColumn43.Name = "dataGridViewTextBoxColumn43";
            dataGridViewTextBoxColumn43.ReadOnly = true;
            dataGridViewTextBoxColumn43.Resizable = DataGridViewTriState.False;
            dataGridViewTextBoxColumn43.ToolTipText = "Intensidad de Lluvia";
            dataGridViewTextBoxColumn43.Width = 85;

			/* 
			 * dataGridViewComboBoxColumn1
			 */
            dataGridViewCellStyle3.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewComboBoxColumn1.DefaultCellStyle = dataGridViewCellStyle3;
            dataGridViewComboBoxColumn1.DisplayStyle = DataGridViewComboBoxDisplayStyle.ComboBox;
            dataGridViewComboBoxColumn1.Frozen = true;
            dataGridViewComboBoxColumn1.HeaderText = "T. Tormenta";
            dataGridViewComboBoxColumn1.Items.AddRange(new object[] {"I", "IA", "II", "III"});
            dataGridViewComboBoxColumn1.MinimumWidth = 90;
            dataGridViewComboBoxColumn1.Name = "dataGridViewComboBoxColumn1";
            dataGridViewComboBoxColumn1.Resizable = DataGridViewTriState.False;
            dataGridViewComboBoxColumn1.ToolTipText = "Tipo de Tormenta";
            dataGridViewComboBoxColumn1.Width = 90;

			/* 
			 * dataGridViewTextBoxColumn44 
			 */
            dataGridViewTextBoxColumn44.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle4.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewTextBoxColumn44.DefaultCellStyle = dataGridViewCellStyle4;
            dataGridViewTextBoxColumn44.HeaderText = "Fp";
            dataGridViewTextBoxColumn44.MinimumWidth = 75;
            dataGridViewTextBoxColumn44.Name = "dataGridViewTextBoxColumn44";
            dataGridViewTextBoxColumn44.ToolTipText = "Factor de Ajuste para Estanque";

			/* 
			 * dataGridViewTextBoxColumn45
			 */
            dataGridViewTextBoxColumn45.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle5.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle5.BackColor = Color.WhiteSmoke;
            dataGridViewCellStyle5.ForeColor = Color.Black;
            dataGridViewTextBoxColumn45.DefaultCellStyle = dataGridViewCellStyle5;
            dataGridViewTextBoxColumn45.HeaderText = "Q (m³/s)";
            dataGridViewTextBoxColumn45.MinimumWidth = 85;
            dataGridViewTextBoxColumn45.Name = "dataGridViewTextBoxColumn45";
            dataGridViewTextBoxColumn45.ReadOnly = true;
            dataGridViewTextBoxColumn45.Resizable = DataGridViewTriState.False;
            dataGridViewTextBoxColumn45.ToolTipText = "Gasto";

			/* 
			 * dataGridViewButtonColumn30 
			 */
            dataGridViewCellStyle6.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle6.BackColor = Color.Red;
            dataGridViewCellStyle6.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            dataGridViewCellStyle6.ForeColor = Color.White;
            dataGridViewCellStyle6.SelectionBackColor = Color.Red;
            dataGridViewCellStyle6.SelectionForeColor = Color.White;
            dataGridViewButtonColumn30.DefaultCellStyle = dataGridViewCellStyle6;
            dataGridViewButtonColumn30.FlatStyle = FlatStyle.Flat;
            dataGridViewButtonColumn30.HeaderText = "";
            dataGridViewButtonColumn30.MinimumWidth = 25;
            dataGridViewButtonColumn30.Name = "dataGridViewButtonColumn30";
            dataGridViewButtonColumn30.Resizable = DataGridViewTriState.False;
            dataGridViewButtonColumn30.Width = 25;

			// 
			// tabPage3
			// 
            tabPage3.Controls.Add(tableLayoutPanel14);
            tabPage3.Location = new Point(4, 24);
            tabPage3.Name = "tabPage3";
            tabPage3.Padding = new Padding(3);
            tabPage3.Size = new Size(1117, 155);
            tabPage3.TabIndex = 2;
            tabPage3.Text = "Ven T Chow";
            tabPage3.UseVisualStyleBackColor = true;
			// 
			// tableLayoutPanel14
			// 
            tableLayoutPanel14.ColumnCount = 1;
            tableLayoutPanel14.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tableLayoutPanel14.Controls.Add(tableLayoutPanel15, 0, 1);
            tableLayoutPanel14.Controls.Add(DataGridViewVenTChowAntes, 0, 0);
            tableLayoutPanel14.Dock = DockStyle.Fill;
            tableLayoutPanel14.Location = new Point(3, 3);
            tableLayoutPanel14.Name = "tableLayoutPanel14";
            tableLayoutPanel14.RowCount = 2;
            tableLayoutPanel14.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tableLayoutPanel14.RowStyles.Add(new RowStyle(SizeType.Absolute, 29F));
            tableLayoutPanel14.Size = new Size(1111, 149);
            tableLayoutPanel14.TabIndex = 0;
			// 
			// tableLayoutPanel15
			// 
            tableLayoutPanel15.ColumnCount = 12;
            tableLayoutPanel15.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 12.23572F));
            tableLayoutPanel15.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 1.79937F));
            tableLayoutPanel15.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 9.446693F));
            tableLayoutPanel15.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 8.502024F));
            tableLayoutPanel15.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 8.502024F));
            tableLayoutPanel15.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 8.502024F));
            tableLayoutPanel15.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 8.502024F));
            tableLayoutPanel15.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 8.502024F));
            tableLayoutPanel15.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 8.502024F));
            tableLayoutPanel15.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 8.502024F));
            tableLayoutPanel15.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 8.502024F));
            tableLayoutPanel15.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 8.502024F));
            tableLayoutPanel15.Controls.Add(ButtonAgregarSuperficieVenTChowAntes, 0, 0);
            tableLayoutPanel15.Controls.Add(label31, 2, 0);
            tableLayoutPanel15.Controls.Add(TextBoxAreaTotalVenTChowAntes, 3, 0);
            tableLayoutPanel15.Controls.Add(TextBoxCurvaDeEscurrimientoVenTChowAntes, 5, 0);
            tableLayoutPanel15.Controls.Add(TextBoxTiempoDeConcentracionVenTChowAntes, 7, 0);
            tableLayoutPanel15.Controls.Add(TextBoxPrecipitacionEnExcesoVenTChowAntes, 9, 0);
            tableLayoutPanel15.Controls.Add(TextBoxGastoVenTChowAntes, 11, 0);
            tableLayoutPanel15.Controls.Add(label32, 4, 0);
            tableLayoutPanel15.Controls.Add(label33, 6, 0);
            tableLayoutPanel15.Controls.Add(label34, 8, 0);
            tableLayoutPanel15.Controls.Add(label35, 10, 0);
            tableLayoutPanel15.Dock = DockStyle.Fill;
            tableLayoutPanel15.Location = new Point(0, 120);
            tableLayoutPanel15.Margin = new Padding(0);
            tableLayoutPanel15.Name = "tableLayoutPanel15";
            tableLayoutPanel15.RowCount = 1;
            tableLayoutPanel15.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tableLayoutPanel15.Size = new Size(1111, 29);
            tableLayoutPanel15.TabIndex = 6;
			// 
			// ButtonAgregarSuperficieVenTChowAntes
			// 
            ButtonAgregarSuperficieVenTChowAntes.Dock = DockStyle.Fill;
            ButtonAgregarSuperficieVenTChowAntes.Location = new Point(0, 0);
            ButtonAgregarSuperficieVenTChowAntes.Margin = new Padding(0);
            ButtonAgregarSuperficieVenTChowAntes.Name = "ButtonAgregarSuperficieVenTChowAntes";
            ButtonAgregarSuperficieVenTChowAntes.Size = new Size(135, 29);
            ButtonAgregarSuperficieVenTChowAntes.TabIndex = 5;
            ButtonAgregarSuperficieVenTChowAntes.Text = "Agregar Superficie";
            ButtonAgregarSuperficieVenTChowAntes.UseVisualStyleBackColor = true;
            ButtonAgregarSuperficieVenTChowAntes.Click += ButtonAgregarSuperficieAntesClick;
			// 
			// label31
			// 
            label31.AutoSize = true;
            label31.Dock = DockStyle.Fill;
            label31.Location = new Point(157, 0);
            label31.Name = "label31";
            label31.Size = new Size(98, 29);
            label31.TabIndex = 6;
            label31.Text = "Área Total (m²):";
            label31.TextAlign = ContentAlignment.MiddleRight;
			// 
			// TextBoxAreaTotalVenTChowAntes
			// 
            TextBoxAreaTotalVenTChowAntes.BackColor = Color.White;
            TextBoxAreaTotalVenTChowAntes.Dock = DockStyle.Fill;
            TextBoxAreaTotalVenTChowAntes.Location = new Point(261, 3);
            TextBoxAreaTotalVenTChowAntes.Name = "TextBoxAreaTotalVenTChowAntes";
            TextBoxAreaTotalVenTChowAntes.ReadOnly = true;
            TextBoxAreaTotalVenTChowAntes.Size = new Size(88, 21);
            TextBoxAreaTotalVenTChowAntes.TabIndex = 7;
            TextBoxAreaTotalVenTChowAntes.Text = "0.00";
			// 
			// TextBoxCurvaDeEscurrimientoVenTChowAntes
			// 
            TextBoxCurvaDeEscurrimientoVenTChowAntes.BackColor = Color.White;
            TextBoxCurvaDeEscurrimientoVenTChowAntes.Dock = DockStyle.Fill;
            TextBoxCurvaDeEscurrimientoVenTChowAntes.Location = new Point(449, 3);
            TextBoxCurvaDeEscurrimientoVenTChowAntes.Name = "TextBoxCurvaDeEscurrimientoVenTChowAntes";
            TextBoxCurvaDeEscurrimientoVenTChowAntes.ReadOnly = true;
            TextBoxCurvaDeEscurrimientoVenTChowAntes.Size = new Size(88, 21);
            TextBoxCurvaDeEscurrimientoVenTChowAntes.TabIndex = 8;
            TextBoxCurvaDeEscurrimientoVenTChowAntes.Text = "0.00";
			// 
			// TextBoxTiempoDeConcentracionVenTChowAntes
			// 
            TextBoxTiempoDeConcentracionVenTChowAntes.BackColor = Color.White;
            TextBoxTiempoDeConcentracionVenTChowAntes.Dock = DockStyle.Fill;
            TextBoxTiempoDeConcentracionVenTChowAntes.Location = new Point(637, 3);
            TextBoxTiempoDeConcentracionVenTChowAntes.Name = "TextBoxTiempoDeConcentracionVenTChowAntes";
            TextBoxTiempoDeConcentracionVenTChowAntes.ReadOnly = true;
            TextBoxTiempoDeConcentracionVenTChowAntes.Size = new Size(88, 21);
            TextBoxTiempoDeConcentracionVenTChowAntes.TabIndex = 9;
            TextBoxTiempoDeConcentracionVenTChowAntes.Text = "0.00";
			// 
			// TextBoxPrecipitacionEnExcesoVenTChowAntes
			// 
            TextBoxPrecipitacionEnExcesoVenTChowAntes.BackColor = Color.White;
            TextBoxPrecipitacionEnExcesoVenTChowAntes.Dock = DockStyle.Fill;
            TextBoxPrecipitacionEnExcesoVenTChowAntes.Location = new Point(825, 3);
            TextBoxPrecipitacionEnExcesoVenTChowAntes.Name = "TextBoxPrecipitacionEnExcesoVenTChowAntes";
            TextBoxPrecipitacionEnExcesoVenTChowAntes.ReadOnly = true;
            TextBoxPrecipitacionEnExcesoVenTChowAntes.Size = new Size(88, 21);
            TextBoxPrecipitacionEnExcesoVenTChowAntes.TabIndex = 10;
            TextBoxPrecipitacionEnExcesoVenTChowAntes.Text = "0.00";
			// 
			// TextBoxGastoVenTChowAntes
			// 
            TextBoxGastoVenTChowAntes.BackColor = Color.White;
            TextBoxGastoVenTChowAntes.Dock = DockStyle.Fill;
            TextBoxGastoVenTChowAntes.Location = new Point(1013, 3);
            TextBoxGastoVenTChowAntes.Name = "TextBoxGastoVenTChowAntes";
            TextBoxGastoVenTChowAntes.ReadOnly = true;
            TextBoxGastoVenTChowAntes.Size = new Size(95, 21);
            TextBoxGastoVenTChowAntes.TabIndex = 11;
            TextBoxGastoVenTChowAntes.Text = "0.000";
			// 
			// label32
			// 
            label32.AutoSize = true;
            label32.Dock = DockStyle.Fill;
            label32.Location = new Point(355, 0);
            label32.Name = "label32";
            label32.Size = new Size(88, 29);
            label32.TabIndex = 12;
            label32.Text = "N (adim):";
            label32.TextAlign = ContentAlignment.MiddleRight;
			// 
			// label33
			// 
            label33.AutoSize = true;
            label33.Dock = DockStyle.Fill;
            label33.Location = new Point(543, 0);
            label33.Name = "label33";
            label33.Size = new Size(88, 29);
            label33.TabIndex = 13;
            label33.Text = "Tc (min):";
            label33.TextAlign = ContentAlignment.MiddleRight;
			// 
			// label34
			// 
            label34.AutoSize = true;
            label34.Dock = DockStyle.Fill;
            label34.Location = new Point(731, 0);
            label34.Name = "label34";
            label34.Size = new Size(88, 29);
            label34.TabIndex = 14;
            label34.Text = "Pe (mm):";
            label34.TextAlign = ContentAlignment.MiddleRight;
			// 
			// label35
			// 
            label35.AutoSize = true;
            label35.Dock = DockStyle.Fill;
            label35.Location = new Point(919, 0);
            label35.Name = "label35";
            label35.Size = new Size(88, 29);
            label35.TabIndex = 15;
            label35.Text = "Q (m³/s):";
            label35.TextAlign = ContentAlignment.MiddleRight;
			// 
			// DataGridViewVenTChowAntes
			// 
            DataGridViewVenTChowAntes.AllowUserToAddRows = false;
            DataGridViewVenTChowAntes.AllowUserToDeleteRows = false;
            DataGridViewVenTChowAntes.AllowUserToResizeColumns = false;
            DataGridViewVenTChowAntes.AllowUserToResizeRows = false;
            dataGridViewCellStyle7.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle7.BackColor = SystemColors.Control;
            dataGridViewCellStyle7.Font = new Font("Microsoft Sans Serif", 9F);
            dataGridViewCellStyle7.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle7.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle7.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle7.WrapMode = DataGridViewTriState.True;
            DataGridViewVenTChowAntes.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle7;
            DataGridViewVenTChowAntes.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            DataGridViewVenTChowAntes.Columns.AddRange(new DataGridViewColumn[] {
            dataGridViewTextBoxColumn46,
            dataGridViewTextBoxColumn47,
            dataGridViewButtonColumn31,
            dataGridViewTextBoxColumn48,
            dataGridViewButtonColumn32,
            dataGridViewTextBoxColumn49,
            dataGridViewButtonColumn33,
            dataGridViewTextBoxColumn50,
            dataGridViewButtonColumn34,
            dataGridViewTextBoxColumn51,
            dataGridViewButtonColumn35,
            dataGridViewTextBoxColumn52,
            dataGridViewTextBoxColumn53,
            dataGridViewTextBoxColumn54,
            dataGridViewTextBoxColumn55,
            dataGridViewButtonColumn36});
            DataGridViewVenTChowAntes.Dock = DockStyle.Fill;
            DataGridViewVenTChowAntes.Location = new Point(3, 3);
            DataGridViewVenTChowAntes.Name = "DataGridViewVenTChowAntes";
            DataGridViewVenTChowAntes.RowHeadersVisible = false;
            DataGridViewVenTChowAntes.ShowCellErrors = false;
            DataGridViewVenTChowAntes.ShowCellToolTips = false;
            DataGridViewVenTChowAntes.ShowEditingIcon = false;
            DataGridViewVenTChowAntes.ShowRowErrors = false;
            DataGridViewVenTChowAntes.Size = new Size(1105, 114);
            DataGridViewVenTChowAntes.TabIndex = 1;
            DataGridViewVenTChowAntes.CellClick += DataGridViewVenTChowAntesCellClick;
            DataGridViewVenTChowAntes.CellValueChanged += DataGridViewVenTChowAntesCellValueChanged;
            DataGridViewVenTChowAntes.EditingControlShowing += DataGridViewVenTChowAntesEditingControlShowing;

			/*
			 * Columns
			 */
            dataGridViewCellStyle8.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle8.BackColor = Color.WhiteSmoke;
            dataGridViewCellStyle8.ForeColor = Color.Black;
            dataGridViewTextBoxColumn46.DefaultCellStyle = dataGridViewCellStyle8;
            dataGridViewTextBoxColumn46.Frozen = true;
            dataGridViewTextBoxColumn46.HeaderText = "Id";
            dataGridViewTextBoxColumn46.MinimumWidth = 75;
            dataGridViewTextBoxColumn46.Name = "dataGridViewTextBoxColumn46";
            dataGridViewTextBoxColumn46.ReadOnly = true;
            dataGridViewTextBoxColumn46.Resizable = DataGridViewTriState.False;
            dataGridViewTextBoxColumn46.Width = 75;

            dataGridViewCellStyle9.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewTextBoxColumn47.DefaultCellStyle = dataGridViewCellStyle9;
            dataGridViewTextBoxColumn47.Frozen = true;
            dataGridViewTextBoxColumn47.HeaderText = "Área (m²)";
            dataGridViewTextBoxColumn47.MinimumWidth = 100;
            dataGridViewTextBoxColumn47.Name = "dataGridViewTextBoxColumn47";
            dataGridViewTextBoxColumn47.Resizable = DataGridViewTriState.False;

            dataGridViewButtonColumn31.Frozen = true;
            dataGridViewButtonColumn31.HeaderText = "";
            dataGridViewButtonColumn31.MinimumWidth = 25;
            dataGridViewButtonColumn31.Name = "dataGridViewButtonColumn31";
            dataGridViewButtonColumn31.Resizable = DataGridViewTriState.False;
            dataGridViewButtonColumn31.Width = 25;

            dataGridViewCellStyle10.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewTextBoxColumn48.DefaultCellStyle = dataGridViewCellStyle10;
            dataGridViewTextBoxColumn48.Frozen = true;
            dataGridViewTextBoxColumn48.HeaderText = "N (adim)";
            dataGridViewTextBoxColumn48.MinimumWidth = 85;
            dataGridViewTextBoxColumn48.Name = "dataGridViewTextBoxColumn48";
            dataGridViewTextBoxColumn48.Resizable = DataGridViewTriState.False;
            dataGridViewTextBoxColumn48.ToolTipText = "Número de Curva";
            dataGridViewTextBoxColumn48.Width = 85;

            dataGridViewButtonColumn32.Frozen = true;
            dataGridViewButtonColumn32.HeaderText = "";
            dataGridViewButtonColumn32.MinimumWidth = 25;
            dataGridViewButtonColumn32.Name = "dataGridViewButtonColumn32";
            dataGridViewButtonColumn32.Resizable = DataGridViewTriState.False;
            dataGridViewButtonColumn32.Width = 25;

            dataGridViewCellStyle11.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle11.BackColor = Color.WhiteSmoke;
            dataGridViewCellStyle11.ForeColor = Color.Black;
            dataGridViewTextBoxColumn49.DefaultCellStyle = dataGridViewCellStyle11;
            dataGridViewTextBoxColumn49.Frozen = true;
            dataGridViewTextBoxColumn49.HeaderText = "Tv1 (min)";
            dataGridViewTextBoxColumn49.MinimumWidth = 85;
            dataGridViewTextBoxColumn49.Name = "dataGridViewTextBoxColumn49";
            dataGridViewTextBoxColumn49.ReadOnly = true;
            dataGridViewTextBoxColumn49.Resizable = DataGridViewTriState.False;
            dataGridViewTextBoxColumn49.ToolTipText = "Tiempo de Viaje Uno";
            dataGridViewTextBoxColumn49.Width = 85;

            dataGridViewButtonColumn33.Frozen = true;
            dataGridViewButtonColumn33.HeaderText = "";
            dataGridViewButtonColumn33.MinimumWidth = 25;
            dataGridViewButtonColumn33.Name = "dataGridViewButtonColumn33";
            dataGridViewButtonColumn33.Resizable = DataGridViewTriState.False;
            dataGridViewButtonColumn33.Width = 25;

            dataGridViewCellStyle12.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle12.BackColor = Color.WhiteSmoke;
            dataGridViewCellStyle12.ForeColor = Color.Black;
            dataGridViewTextBoxColumn50.DefaultCellStyle = dataGridViewCellStyle12;
            dataGridViewTextBoxColumn50.Frozen = true;
            dataGridViewTextBoxColumn50.HeaderText = "Tv2 (min)";
            dataGridViewTextBoxColumn50.MinimumWidth = 85;
            dataGridViewTextBoxColumn50.Name = "dataGridViewTextBoxColumn50";
            dataGridViewTextBoxColumn50.ReadOnly = true;
            dataGridViewTextBoxColumn50.Resizable = DataGridViewTriState.False;
            dataGridViewTextBoxColumn50.ToolTipText = "Tiempo de Viaje Dos";
            dataGridViewTextBoxColumn50.Width = 85;

            dataGridViewButtonColumn34.Frozen = true;
            dataGridViewButtonColumn34.HeaderText = "";
            dataGridViewButtonColumn34.MinimumWidth = 25;
            dataGridViewButtonColumn34.Name = "dataGridViewButtonColumn34";
            dataGridViewButtonColumn34.Resizable = DataGridViewTriState.False;
            dataGridViewButtonColumn34.Width = 25;

            dataGridViewCellStyle13.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle13.BackColor = Color.WhiteSmoke;
            dataGridViewCellStyle13.ForeColor = Color.Black;
            dataGridViewTextBoxColumn51.DefaultCellStyle = dataGridViewCellStyle13;
            dataGridViewTextBoxColumn51.Frozen = true;
            dataGridViewTextBoxColumn51.HeaderText = "Tv3 (min)";
            dataGridViewTextBoxColumn51.MinimumWidth = 85;
            dataGridViewTextBoxColumn51.Name = "dataGridViewTextBoxColumn51";
            dataGridViewTextBoxColumn51.ReadOnly = true;
            dataGridViewTextBoxColumn51.Resizable = DataGridViewTriState.False;
            dataGridViewTextBoxColumn51.ToolTipText = "Tiempo de Viaje Tres";
            dataGridViewTextBoxColumn51.Width = 85;

            dataGridViewButtonColumn35.Frozen = true;
            dataGridViewButtonColumn35.HeaderText = "";
            dataGridViewButtonColumn35.MinimumWidth = 25;
            dataGridViewButtonColumn35.Name = "dataGridViewButtonColumn35";
            dataGridViewButtonColumn35.Resizable = DataGridViewTriState.False;
            dataGridViewButtonColumn35.Width = 25;

            dataGridViewCellStyle14.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle14.BackColor = Color.WhiteSmoke;
            dataGridViewCellStyle14.ForeColor = Color.Black;
            dataGridViewTextBoxColumn52.DefaultCellStyle = dataGridViewCellStyle14;
            dataGridViewTextBoxColumn52.Frozen = true;
            dataGridViewTextBoxColumn52.HeaderText = "Tc (min)";
            dataGridViewTextBoxColumn52.MinimumWidth = 85;
            dataGridViewTextBoxColumn52.Name = "dataGridViewTextBoxColumn52";
            dataGridViewTextBoxColumn52.ReadOnly = true;
            dataGridViewTextBoxColumn52.Resizable = DataGridViewTriState.False;
            dataGridViewTextBoxColumn52.ToolTipText = "Tiempo de Concentración";
            dataGridViewTextBoxColumn52.Width = 85;

            dataGridViewTextBoxColumn53.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle15.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle15.BackColor = Color.WhiteSmoke;
            dataGridViewCellStyle15.ForeColor = Color.Black;
            dataGridViewTextBoxColumn53.DefaultCellStyle = dataGridViewCellStyle15;
            dataGridViewTextBoxColumn53.HeaderText = "Tr (min)";
            dataGridViewTextBoxColumn53.MinimumWidth = 100;
            dataGridViewTextBoxColumn53.Name = "dataGridViewTextBoxColumn53";
            dataGridViewTextBoxColumn53.ReadOnly = true;
            dataGridViewTextBoxColumn53.Resizable = DataGridViewTriState.False;
            dataGridViewTextBoxColumn53.ToolTipText = "Tiempo de Retraso";

            dataGridViewTextBoxColumn54.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle16.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle16.BackColor = Color.WhiteSmoke;
            dataGridViewCellStyle16.ForeColor = Color.Black;
            dataGridViewTextBoxColumn54.DefaultCellStyle = dataGridViewCellStyle16;
            dataGridViewTextBoxColumn54.HeaderText = "Pe (mm)";
            dataGridViewTextBoxColumn54.MinimumWidth = 100;
            dataGridViewTextBoxColumn54.Name = "dataGridViewTextBoxColumn54";
            dataGridViewTextBoxColumn54.ReadOnly = true;
            dataGridViewTextBoxColumn54.Resizable = DataGridViewTriState.False;
            dataGridViewTextBoxColumn54.ToolTipText = "Precipitación en Exceso";

            dataGridViewTextBoxColumn55.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle17.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle17.BackColor = Color.WhiteSmoke;
            dataGridViewCellStyle17.ForeColor = Color.Black;
            dataGridViewTextBoxColumn55.DefaultCellStyle = dataGridViewCellStyle17;
            dataGridViewTextBoxColumn55.HeaderText = "Q (m³/s)";
            dataGridViewTextBoxColumn55.MinimumWidth = 100;
            dataGridViewTextBoxColumn55.Name = "dataGridViewTextBoxColumn55";
            dataGridViewTextBoxColumn55.ReadOnly = true;
            dataGridViewTextBoxColumn55.Resizable = DataGridViewTriState.False;
            dataGridViewTextBoxColumn55.ToolTipText = "Gasto";

            dataGridViewCellStyle18.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle18.BackColor = Color.Red;
            dataGridViewCellStyle18.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            dataGridViewCellStyle18.ForeColor = Color.White;
            dataGridViewCellStyle18.SelectionBackColor = Color.Red;
            dataGridViewCellStyle18.SelectionForeColor = Color.White;
            dataGridViewButtonColumn36.DefaultCellStyle = dataGridViewCellStyle18;
            dataGridViewButtonColumn36.FlatStyle = FlatStyle.Flat;
            dataGridViewButtonColumn36.HeaderText = "";
            dataGridViewButtonColumn36.MinimumWidth = 25;
            dataGridViewButtonColumn36.Name = "dataGridViewButtonColumn36";
            dataGridViewButtonColumn36.Resizable = DataGridViewTriState.False;
            dataGridViewButtonColumn36.Width = 25;

			// 
			// tabPage4
			// 
            tabPage4.Controls.Add(tableLayoutPanel16);
            tabPage4.Location = new Point(4, 24);
            tabPage4.Name = "tabPage4";
            tabPage4.Padding = new Padding(3);
            tabPage4.Size = new Size(1117, 155);
            tabPage4.TabIndex = 3;
            tabPage4.Text = "HUT";
            tabPage4.UseVisualStyleBackColor = true;
			// 
			// tableLayoutPanel16
			// 
            tableLayoutPanel16.ColumnCount = 1;
            tableLayoutPanel16.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tableLayoutPanel16.Controls.Add(tableLayoutPanel17, 0, 1);
            tableLayoutPanel16.Controls.Add(DataGridViewHUTAntes, 0, 0);
            tableLayoutPanel16.Dock = DockStyle.Fill;
            tableLayoutPanel16.Location = new Point(3, 3);
            tableLayoutPanel16.Name = "tableLayoutPanel16";
            tableLayoutPanel16.RowCount = 2;
            tableLayoutPanel16.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tableLayoutPanel16.RowStyles.Add(new RowStyle(SizeType.Absolute, 29F));
            tableLayoutPanel16.Size = new Size(1111, 149);
            tableLayoutPanel16.TabIndex = 1;
			// 
			// tableLayoutPanel17
			// 
            tableLayoutPanel17.ColumnCount = 12;
            tableLayoutPanel17.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 12.23572F));
            tableLayoutPanel17.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 1.79937F));
            tableLayoutPanel17.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 9.446693F));
            tableLayoutPanel17.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 8.502024F));
            tableLayoutPanel17.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 8.502024F));
            tableLayoutPanel17.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 8.502024F));
            tableLayoutPanel17.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 8.502024F));
            tableLayoutPanel17.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 8.502024F));
            tableLayoutPanel17.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 8.502024F));
            tableLayoutPanel17.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 8.502024F));
            tableLayoutPanel17.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 8.502024F));
            tableLayoutPanel17.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 8.502024F));
            tableLayoutPanel17.Controls.Add(ButtonAgregarSuperficieHUTAntes, 0, 0);
            tableLayoutPanel17.Controls.Add(label36, 2, 0);
            tableLayoutPanel17.Controls.Add(TextBoxAreaTotalHUTAntes, 3, 0);
            tableLayoutPanel17.Controls.Add(TextBoxCurvaDeEscurrimientoHUTAntes, 5, 0);
            tableLayoutPanel17.Controls.Add(TextBoxTiempoDeConcentracionHUTAntes, 7, 0);
            tableLayoutPanel17.Controls.Add(TextBoxPrecipitacionEnExcesoHUTAntes, 9, 0);
            tableLayoutPanel17.Controls.Add(TextBoxGastoHUTAntes, 11, 0);
            tableLayoutPanel17.Controls.Add(label37, 4, 0);
            tableLayoutPanel17.Controls.Add(label38, 6, 0);
            tableLayoutPanel17.Controls.Add(label39, 8, 0);
            tableLayoutPanel17.Controls.Add(label40, 10, 0);
            tableLayoutPanel17.Dock = DockStyle.Fill;
            tableLayoutPanel17.Location = new Point(0, 120);
            tableLayoutPanel17.Margin = new Padding(0);
            tableLayoutPanel17.Name = "tableLayoutPanel17";
            tableLayoutPanel17.RowCount = 1;
            tableLayoutPanel17.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tableLayoutPanel17.Size = new Size(1111, 29);
            tableLayoutPanel17.TabIndex = 6;
			// 
			// ButtonAgregarSuperficieHUTAntes
			// 
            ButtonAgregarSuperficieHUTAntes.Dock = DockStyle.Fill;
            ButtonAgregarSuperficieHUTAntes.Location = new Point(0, 0);
            ButtonAgregarSuperficieHUTAntes.Margin = new Padding(0);
            ButtonAgregarSuperficieHUTAntes.Name = "ButtonAgregarSuperficieHUTAntes";
            ButtonAgregarSuperficieHUTAntes.Size = new Size(135, 29);
            ButtonAgregarSuperficieHUTAntes.TabIndex = 5;
            ButtonAgregarSuperficieHUTAntes.Text = "Agregar Superficie";
            ButtonAgregarSuperficieHUTAntes.UseVisualStyleBackColor = true;
            ButtonAgregarSuperficieHUTAntes.Click += ButtonAgregarSuperficieAntesClick;
			// 
			// label36
			// 
            label36.AutoSize = true;
            label36.Dock = DockStyle.Fill;
            label36.Location = new Point(157, 0);
            label36.Name = "label36";
            label36.Size = new Size(98, 29);
            label36.TabIndex = 6;
            label36.Text = "Área Total (m²):";
            label36.TextAlign = ContentAlignment.MiddleRight;
			// 
			// TextBoxAreaTotalHUTAntes
			// 
            TextBoxAreaTotalHUTAntes.BackColor = Color.White;
            TextBoxAreaTotalHUTAntes.Dock = DockStyle.Fill;
            TextBoxAreaTotalHUTAntes.Location = new Point(261, 3);
            TextBoxAreaTotalHUTAntes.Name = "TextBoxAreaTotalHUTAntes";
            TextBoxAreaTotalHUTAntes.ReadOnly = true;
            TextBoxAreaTotalHUTAntes.Size = new Size(88, 21);
            TextBoxAreaTotalHUTAntes.TabIndex = 7;
            TextBoxAreaTotalHUTAntes.Text = "0.00";
			// 
			// TextBoxCurvaDeEscurrimientoHUTAntes
			// 
            TextBoxCurvaDeEscurrimientoHUTAntes.BackColor = Color.White;
            TextBoxCurvaDeEscurrimientoHUTAntes.Dock = DockStyle.Fill;
            TextBoxCurvaDeEscurrimientoHUTAntes.Location = new Point(449, 3);
            TextBoxCurvaDeEscurrimientoHUTAntes.Name = "TextBoxCurvaDeEscurrimientoHUTAntes";
            TextBoxCurvaDeEscurrimientoHUTAntes.ReadOnly = true;
            TextBoxCurvaDeEscurrimientoHUTAntes.Size = new Size(88, 21);
            TextBoxCurvaDeEscurrimientoHUTAntes.TabIndex = 8;
            TextBoxCurvaDeEscurrimientoHUTAntes.Text = "0.00";
			// 
			// TextBoxTiempoDeConcentracionHUTAntes
			// 
            TextBoxTiempoDeConcentracionHUTAntes.BackColor = Color.White;
            TextBoxTiempoDeConcentracionHUTAntes.Dock = DockStyle.Fill;
            TextBoxTiempoDeConcentracionHUTAntes.Location = new Point(637, 3);
            TextBoxTiempoDeConcentracionHUTAntes.Name = "TextBoxTiempoDeConcentracionHUTAntes";
            TextBoxTiempoDeConcentracionHUTAntes.ReadOnly = true;
            TextBoxTiempoDeConcentracionHUTAntes.Size = new Size(88, 21);
            TextBoxTiempoDeConcentracionHUTAntes.TabIndex = 9;
            TextBoxTiempoDeConcentracionHUTAntes.Text = "0.00";
			// 
			// TextBoxPrecipitacionEnExcesoHUTAntes
			// 
            TextBoxPrecipitacionEnExcesoHUTAntes.BackColor = Color.White;
            TextBoxPrecipitacionEnExcesoHUTAntes.Dock = DockStyle.Fill;
            TextBoxPrecipitacionEnExcesoHUTAntes.Location = new Point(825, 3);
            TextBoxPrecipitacionEnExcesoHUTAntes.Name = "TextBoxPrecipitacionEnExcesoHUTAntes";
            TextBoxPrecipitacionEnExcesoHUTAntes.ReadOnly = true;
            TextBoxPrecipitacionEnExcesoHUTAntes.Size = new Size(88, 21);
            TextBoxPrecipitacionEnExcesoHUTAntes.TabIndex = 10;
            TextBoxPrecipitacionEnExcesoHUTAntes.Text = "0.00";
			// 
			// TextBoxGastoHUTAntes
			// 
            TextBoxGastoHUTAntes.BackColor = Color.White;
            TextBoxGastoHUTAntes.Dock = DockStyle.Fill;
            TextBoxGastoHUTAntes.Location = new Point(1013, 3);
            TextBoxGastoHUTAntes.Name = "TextBoxGastoHUTAntes";
            TextBoxGastoHUTAntes.ReadOnly = true;
            TextBoxGastoHUTAntes.Size = new Size(95, 21);
            TextBoxGastoHUTAntes.TabIndex = 11;
            TextBoxGastoHUTAntes.Text = "0.000";
			// 
			// label37
			// 
            label37.AutoSize = true;
            label37.Dock = DockStyle.Fill;
            label37.Location = new Point(355, 0);
            label37.Name = "label37";
            label37.Size = new Size(88, 29);
            label37.TabIndex = 12;
            label37.Text = "N (adim):";
            label37.TextAlign = ContentAlignment.MiddleRight;
			// 
			// label38
			// 
            label38.AutoSize = true;
            label38.Dock = DockStyle.Fill;
            label38.Location = new Point(543, 0);
            label38.Name = "label38";
            label38.Size = new Size(88, 29);
            label38.TabIndex = 13;
            label38.Text = "Tc (min):";
            label38.TextAlign = ContentAlignment.MiddleRight;
			// 
			// label39
			// 
            label39.AutoSize = true;
            label39.Dock = DockStyle.Fill;
            label39.Location = new Point(731, 0);
            label39.Name = "label39";
            label39.Size = new Size(88, 29);
            label39.TabIndex = 14;
            label39.Text = "Pe (mm):";
            label39.TextAlign = ContentAlignment.MiddleRight;
			// 
			// label40
			// 
            label40.AutoSize = true;
            label40.Dock = DockStyle.Fill;
            label40.Location = new Point(919, 0);
            label40.Name = "label40";
            label40.Size = new Size(88, 29);
            label40.TabIndex = 15;
            label40.Text = "Q (m³/s):";
            label40.TextAlign = ContentAlignment.MiddleRight;
			// 
			// DataGridViewHUTAntes
			// 
            DataGridViewHUTAntes.AllowUserToAddRows = false;
            DataGridViewHUTAntes.AllowUserToDeleteRows = false;
            DataGridViewHUTAntes.AllowUserToResizeColumns = false;
            DataGridViewHUTAntes.AllowUserToResizeRows = false;
            dataGridViewCellStyle19.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle19.BackColor = SystemColors.Control;
            dataGridViewCellStyle19.Font = new Font("Microsoft Sans Serif", 9F);
            dataGridViewCellStyle19.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle19.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle19.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle19.WrapMode = DataGridViewTriState.True;
            DataGridViewHUTAntes.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle19;
            DataGridViewHUTAntes.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            DataGridViewHUTAntes.Columns.AddRange(new DataGridViewColumn[] {
            dataGridViewTextBoxColumn56,
            dataGridViewTextBoxColumn57,
            dataGridViewButtonColumn37,
            dataGridViewTextBoxColumn58,
            dataGridViewButtonColumn38,
            dataGridViewTextBoxColumn59,
            dataGridViewButtonColumn39,
            dataGridViewTextBoxColumn60,
            dataGridViewButtonColumn40,
            dataGridViewTextBoxColumn61,
            dataGridViewButtonColumn41,
            dataGridViewTextBoxColumn62,
            dataGridViewTextBoxColumn63,
            dataGridViewTextBoxColumn64,
            dataGridViewButtonColumn42});
            DataGridViewHUTAntes.Dock = DockStyle.Fill;
            DataGridViewHUTAntes.Location = new Point(3, 3);
            DataGridViewHUTAntes.Name = "DataGridViewHUTAntes";
            DataGridViewHUTAntes.RowHeadersVisible = false;
            DataGridViewHUTAntes.ShowCellErrors = false;
            DataGridViewHUTAntes.ShowCellToolTips = false;
            DataGridViewHUTAntes.ShowEditingIcon = false;
            DataGridViewHUTAntes.ShowRowErrors = false;
            DataGridViewHUTAntes.Size = new Size(1105, 114);
            DataGridViewHUTAntes.TabIndex = 2;
            DataGridViewHUTAntes.CellClick += DataGridViewHUTAntesCellClick;
            DataGridViewHUTAntes.CellValueChanged += DataGridViewHUTAntesCellValueChanged;
            DataGridViewHUTAntes.EditingControlShowing += DataGridViewHUTAntesEditingControlShowing;

			/*
			 * Columns
			 */
            dataGridViewCellStyle20.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle20.BackColor = Color.WhiteSmoke;
            dataGridViewCellStyle20.ForeColor = Color.Black;
            dataGridViewTextBoxColumn56.DefaultCellStyle = dataGridViewCellStyle20;
            dataGridViewTextBoxColumn56.Frozen = true;
            dataGridViewTextBoxColumn56.HeaderText = "Id";
            dataGridViewTextBoxColumn56.MinimumWidth = 75;
            dataGridViewTextBoxColumn56.Name = "dataGridViewTextBoxColumn56";
            dataGridViewTextBoxColumn56.ReadOnly = true;
            dataGridViewTextBoxColumn56.Resizable = DataGridViewTriState.False;
            dataGridViewTextBoxColumn56.Width = 75;

            dataGridViewCellStyle21.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewTextBoxColumn57.DefaultCellStyle = dataGridViewCellStyle21;
            dataGridViewTextBoxColumn57.Frozen = true;
            dataGridViewTextBoxColumn57.HeaderText = "Área (m²)";
            dataGridViewTextBoxColumn57.MinimumWidth = 100;
            dataGridViewTextBoxColumn57.Name = "dataGridViewTextBoxColumn57";
            dataGridViewTextBoxColumn57.Resizable = DataGridViewTriState.False;

            dataGridViewButtonColumn37.Frozen = true;
            dataGridViewButtonColumn37.HeaderText = "";
            dataGridViewButtonColumn37.MinimumWidth = 25;
            dataGridViewButtonColumn37.Name = "dataGridViewButtonColumn37";
            dataGridViewButtonColumn37.Resizable = DataGridViewTriState.False;
            dataGridViewButtonColumn37.Width = 25;

            dataGridViewCellStyle22.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewTextBoxColumn58.DefaultCellStyle = dataGridViewCellStyle22;
            dataGridViewTextBoxColumn58.Frozen = true;
            dataGridViewTextBoxColumn58.HeaderText = "N (adim)";
            dataGridViewTextBoxColumn58.MinimumWidth = 85;
            dataGridViewTextBoxColumn58.Name = "dataGridViewTextBoxColumn58";
            dataGridViewTextBoxColumn58.Resizable = DataGridViewTriState.False;
            dataGridViewTextBoxColumn58.Width = 85;

            dataGridViewButtonColumn38.Frozen = true;
            dataGridViewButtonColumn38.HeaderText = "";
            dataGridViewButtonColumn38.MinimumWidth = 25;
            dataGridViewButtonColumn38.Name = "dataGridViewButtonColumn38";
            dataGridViewButtonColumn38.Resizable = DataGridViewTriState.False;
        }
    }
}
