namespace ZenviTo
{
    partial class FormularioParaCrearEstacion
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle EstiloFilasAlternas = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle EstiloEncabezadosColumnas = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle EstiloCeldas = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle EstiloEncabezadosFilas = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle EstiloColumna1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle EstiloColumna2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle EstiloColumna3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormularioParaCrearEstacion));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.ComboBoxRH = new System.Windows.Forms.ComboBox();
            this.ComboBoxMunicipios = new System.Windows.Forms.ComboBox();
            this.ComboBoxStatus = new System.Windows.Forms.ComboBox();
            this.ComboBoxEstados = new System.Windows.Forms.ComboBox();
            this.TextBoxNombre = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.TextBoxClave = new System.Windows.Forms.TextBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
            this.label14 = new System.Windows.Forms.Label();
            this.ButtonAgregarRegistro = new System.Windows.Forms.Button();
            this.NumericUpDownNuevoRegistro = new System.Windows.Forms.NumericUpDown();
            this.label8 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.DateTimePickerNuevoRegistro = new System.Windows.Forms.DateTimePicker();
            this.TextBoxAñoFinal = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.DataGridViewPrecipitaciones = new RejillaDeDatos();
            this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column3 = new System.Windows.Forms.DataGridViewButtonColumn();
            this.TextBoxAñoInicial = new System.Windows.Forms.TextBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.GMapa = new GMap.NET.WindowsForms.GMapControl();
            this.label10 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.NumericUpDownLatitud = new System.Windows.Forms.NumericUpDown();
            this.NumericUpDownLongitud = new System.Windows.Forms.NumericUpDown();
            this.NumericUpDownAltitud = new System.Windows.Forms.NumericUpDown();
            this.ButtonAceptar = new System.Windows.Forms.Button();
            this.ButtonCancelar = new System.Windows.Forms.Button();
            this.ButtonExportar = new System.Windows.Forms.Button();
            this.ButtonImportar = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.tableLayoutPanel4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.NumericUpDownNuevoRegistro)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.DataGridViewPrecipitaciones)).BeginInit();
            this.groupBox3.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.NumericUpDownLatitud)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NumericUpDownLongitud)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NumericUpDownAltitud)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.tableLayoutPanel1);
            this.groupBox1.Location = new System.Drawing.Point(7, 7);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(632, 79);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Datos Generales";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 6;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 63F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 135F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 72F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 174F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 56F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.ComboBoxRH, 5, 1);
            this.tableLayoutPanel1.Controls.Add(this.ComboBoxMunicipios, 3, 1);
            this.tableLayoutPanel1.Controls.Add(this.ComboBoxStatus, 5, 0);
            this.tableLayoutPanel1.Controls.Add(this.ComboBoxEstados, 3, 0);
            this.tableLayoutPanel1.Controls.Add(this.TextBoxNombre, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.label1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.label2, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.label3, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.label4, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this.label5, 4, 0);
            this.tableLayoutPanel1.Controls.Add(this.label6, 4, 1);
            this.tableLayoutPanel1.Controls.Add(this.TextBoxClave, 1, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(3, 17);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(626, 59);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // ComboBoxRH
            // 
            this.ComboBoxRH.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ComboBoxRH.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ComboBoxRH.FormattingEnabled = true;
            this.ComboBoxRH.Location = new System.Drawing.Point(503, 32);
            this.ComboBoxRH.Name = "ComboBoxRH";
            this.ComboBoxRH.Size = new System.Drawing.Size(120, 23);
            this.ComboBoxRH.TabIndex = 10;
            // 
            // ComboBoxMunicipios
            // 
            this.ComboBoxMunicipios.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ComboBoxMunicipios.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ComboBoxMunicipios.FormattingEnabled = true;
            this.ComboBoxMunicipios.Location = new System.Drawing.Point(273, 32);
            this.ComboBoxMunicipios.Name = "ComboBoxMunicipios";
            this.ComboBoxMunicipios.Size = new System.Drawing.Size(168, 23);
            this.ComboBoxMunicipios.TabIndex = 9;
            // 
            // ComboBoxStatus
            // 
            this.ComboBoxStatus.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ComboBoxStatus.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ComboBoxStatus.FormattingEnabled = true;
            this.ComboBoxStatus.Location = new System.Drawing.Point(503, 3);
            this.ComboBoxStatus.Name = "ComboBoxStatus";
            this.ComboBoxStatus.Size = new System.Drawing.Size(120, 23);
            this.ComboBoxStatus.TabIndex = 8;
            // 
            // ComboBoxEstados
            // 
            this.ComboBoxEstados.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ComboBoxEstados.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ComboBoxEstados.FormattingEnabled = true;
            this.ComboBoxEstados.Location = new System.Drawing.Point(273, 3);
            this.ComboBoxEstados.Name = "ComboBoxEstados";
            this.ComboBoxEstados.Size = new System.Drawing.Size(168, 23);
            this.ComboBoxEstados.TabIndex = 1;
            // 
            // TextBoxNombre
            // 
            this.TextBoxNombre.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TextBoxNombre.Location = new System.Drawing.Point(66, 3);
            this.TextBoxNombre.Name = "TextBoxNombre";
            this.TextBoxNombre.Size = new System.Drawing.Size(129, 21);
            this.TextBoxNombre.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label1.Location = new System.Drawing.Point(3, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(57, 29);
            this.label1.TabIndex = 1;
            this.label1.Text = "Nombre:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label2.Location = new System.Drawing.Point(3, 29);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(57, 29);
            this.label2.TabIndex = 2;
            this.label2.Text = "Clave:";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label3.Location = new System.Drawing.Point(201, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(66, 29);
            this.label3.TabIndex = 3;
            this.label3.Text = "Estado:";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label4.Location = new System.Drawing.Point(201, 29);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(66, 29);
            this.label4.TabIndex = 4;
            this.label4.Text = "Municipio:";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label5.Location = new System.Drawing.Point(447, 0);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(50, 29);
            this.label5.TabIndex = 5;
            this.label5.Text = "Estatus:";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label6.Location = new System.Drawing.Point(447, 29);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(50, 29);
            this.label6.TabIndex = 6;
            this.label6.Text = "RH:";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // TextBoxClave
            // 
            this.TextBoxClave.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TextBoxClave.Location = new System.Drawing.Point(66, 32);
            this.TextBoxClave.MaxLength = 5;
            this.TextBoxClave.Name = "TextBoxClave";
            this.TextBoxClave.Size = new System.Drawing.Size(129, 21);
            this.TextBoxClave.TabIndex = 7;
            this.TextBoxClave.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TextBoxClaveKeyPress);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.tableLayoutPanel4);
            this.groupBox2.Location = new System.Drawing.Point(7, 92);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(278, 350);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Registros";
            // 
            // tableLayoutPanel4
            // 
            this.tableLayoutPanel4.ColumnCount = 5;
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 47F));
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 64F));
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel4.Controls.Add(this.label14, 3, 2);
            this.tableLayoutPanel4.Controls.Add(this.ButtonAgregarRegistro, 0, 3);
            this.tableLayoutPanel4.Controls.Add(this.NumericUpDownNuevoRegistro, 4, 2);
            this.tableLayoutPanel4.Controls.Add(this.label8, 0, 0);
            this.tableLayoutPanel4.Controls.Add(this.label13, 0, 2);
            this.tableLayoutPanel4.Controls.Add(this.DateTimePickerNuevoRegistro, 1, 2);
            this.tableLayoutPanel4.Controls.Add(this.TextBoxAñoFinal, 4, 0);
            this.tableLayoutPanel4.Controls.Add(this.label9, 3, 0);
            this.tableLayoutPanel4.Controls.Add(this.DataGridViewPrecipitaciones, 0, 1);
            this.tableLayoutPanel4.Controls.Add(this.TextBoxAñoInicial, 2, 0);
            this.tableLayoutPanel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel4.Location = new System.Drawing.Point(3, 17);
            this.tableLayoutPanel4.Name = "tableLayoutPanel4";
            this.tableLayoutPanel4.RowCount = 4;
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
            this.tableLayoutPanel4.Size = new System.Drawing.Size(272, 330);
            this.tableLayoutPanel4.TabIndex = 23;
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label14.Location = new System.Drawing.Point(144, 274);
            this.label14.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(61, 27);
            this.label14.TabIndex = 22;
            this.label14.Text = "Pp (mm):";
            this.label14.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ButtonAgregarRegistro
            // 
            this.tableLayoutPanel4.SetColumnSpan(this.ButtonAgregarRegistro, 5);
            this.ButtonAgregarRegistro.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ButtonAgregarRegistro.Location = new System.Drawing.Point(0, 301);
            this.ButtonAgregarRegistro.Margin = new System.Windows.Forms.Padding(0);
            this.ButtonAgregarRegistro.Name = "ButtonAgregarRegistro";
            this.ButtonAgregarRegistro.Size = new System.Drawing.Size(272, 29);
            this.ButtonAgregarRegistro.TabIndex = 22;
            this.ButtonAgregarRegistro.Text = "Agregar Registro";
            this.ButtonAgregarRegistro.UseVisualStyleBackColor = true;
            this.ButtonAgregarRegistro.Click += new System.EventHandler(this.ButtonAgregarRegistroClick);
            // 
            // NumericUpDownNuevoRegistro
            // 
            this.NumericUpDownNuevoRegistro.DecimalPlaces = 2;
            this.NumericUpDownNuevoRegistro.Dock = System.Windows.Forms.DockStyle.Fill;
            this.NumericUpDownNuevoRegistro.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
            this.NumericUpDownNuevoRegistro.Location = new System.Drawing.Point(208, 277);
            this.NumericUpDownNuevoRegistro.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
            this.NumericUpDownNuevoRegistro.Minimum = new decimal(new int[] { 1, 0, 0, 65536 });
            this.NumericUpDownNuevoRegistro.Name = "NumericUpDownNuevoRegistro";
            this.NumericUpDownNuevoRegistro.Size = new System.Drawing.Size(61, 21);
            this.NumericUpDownNuevoRegistro.TabIndex = 22;
            this.NumericUpDownNuevoRegistro.Value = new decimal(new int[] { 1, 0, 0, 65536 });
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.tableLayoutPanel4.SetColumnSpan(this.label8, 2);
            this.label8.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label8.Location = new System.Drawing.Point(3, 0);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(68, 27);
            this.label8.TabIndex = 2;
            this.label8.Text = "Año Inicial:";
            this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label13.Location = new System.Drawing.Point(3, 274);
            this.label13.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(44, 27);
            this.label13.TabIndex = 22;
            this.label13.Text = "Fecha:";
            this.label13.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // DateTimePickerNuevoRegistro
            // 
            this.tableLayoutPanel4.SetColumnSpan(this.DateTimePickerNuevoRegistro, 2);
            this.DateTimePickerNuevoRegistro.CustomFormat = "dd/MM/yyyy";
            this.DateTimePickerNuevoRegistro.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DateTimePickerNuevoRegistro.DropDownAlign = System.Windows.Forms.LeftRightAlignment.Right;
            this.DateTimePickerNuevoRegistro.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.DateTimePickerNuevoRegistro.Location = new System.Drawing.Point(50, 277);
            this.DateTimePickerNuevoRegistro.Name = "DateTimePickerNuevoRegistro";
            this.DateTimePickerNuevoRegistro.Size = new System.Drawing.Size(88, 21);
            this.DateTimePickerNuevoRegistro.TabIndex = 22;
            this.DateTimePickerNuevoRegistro.Value = new System.DateTime(2020, 4, 23, 0, 0, 0, 0);
            // 
            // TextBoxAñoFinal
            // 
            this.TextBoxAñoFinal.BackColor = System.Drawing.Color.White;
            this.TextBoxAñoFinal.Cursor = System.Windows.Forms.Cursors.No;
            this.TextBoxAñoFinal.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TextBoxAñoFinal.Enabled = false;
            this.TextBoxAñoFinal.Location = new System.Drawing.Point(208, 3);
            this.TextBoxAñoFinal.Name = "TextBoxAñoFinal";
            this.TextBoxAñoFinal.ReadOnly = true;
            this.TextBoxAñoFinal.Size = new System.Drawing.Size(61, 21);
            this.TextBoxAñoFinal.TabIndex = 2;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label9.Location = new System.Drawing.Point(144, 0);
            this.label9.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(61, 27);
            this.label9.TabIndex = 3;
            this.label9.Text = "Año Final:";
            this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // DataGridViewPrecipitaciones
            // 
            this.DataGridViewPrecipitaciones.AllowUserToAddRows = false;
            this.DataGridViewPrecipitaciones.AllowUserToDeleteRows = false;
            this.DataGridViewPrecipitaciones.AllowUserToResizeColumns = false;
            this.DataGridViewPrecipitaciones.AllowUserToResizeRows = false;
            EstiloFilasAlternas.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.DataGridViewPrecipitaciones.AlternatingRowsDefaultCellStyle = EstiloFilasAlternas;
            EstiloEncabezadosColumnas.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            EstiloEncabezadosColumnas.BackColor = System.Drawing.SystemColors.Control;
            EstiloEncabezadosColumnas.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            EstiloEncabezadosColumnas.ForeColor = System.Drawing.SystemColors.WindowText;
            EstiloEncabezadosColumnas.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            EstiloEncabezadosColumnas.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            EstiloEncabezadosColumnas.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.DataGridViewPrecipitaciones.ColumnHeadersDefaultCellStyle = EstiloEncabezadosColumnas;
            this.DataGridViewPrecipitaciones.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.DataGridViewPrecipitaciones.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column1,
            this.Column2,
            this.Column3});
            this.tableLayoutPanel4.SetColumnSpan(this.DataGridViewPrecipitaciones, 5);
            EstiloCeldas.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            EstiloCeldas.BackColor = System.Drawing.SystemColors.Window;
            EstiloCeldas.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            EstiloCeldas.ForeColor = System.Drawing.SystemColors.ControlText;
            EstiloCeldas.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            EstiloCeldas.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            EstiloCeldas.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.DataGridViewPrecipitaciones.DefaultCellStyle = EstiloCeldas;
            this.DataGridViewPrecipitaciones.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DataGridViewPrecipitaciones.Location = new System.Drawing.Point(3, 30);
            this.DataGridViewPrecipitaciones.MultiSelect = false;
            this.DataGridViewPrecipitaciones.Name = "DataGridViewPrecipitaciones";
            EstiloEncabezadosFilas.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            EstiloEncabezadosFilas.BackColor = System.Drawing.SystemColors.Control;
            EstiloEncabezadosFilas.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            EstiloEncabezadosFilas.ForeColor = System.Drawing.SystemColors.WindowText;
            EstiloEncabezadosFilas.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            EstiloEncabezadosFilas.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            EstiloEncabezadosFilas.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.DataGridViewPrecipitaciones.RowHeadersDefaultCellStyle = EstiloEncabezadosFilas;
            this.DataGridViewPrecipitaciones.RowHeadersVisible = false;
            this.DataGridViewPrecipitaciones.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.DataGridViewPrecipitaciones.ShowCellErrors = false;
            this.DataGridViewPrecipitaciones.ShowCellToolTips = false;
            this.DataGridViewPrecipitaciones.ShowEditingIcon = false;
            this.DataGridViewPrecipitaciones.ShowRowErrors = false;
            this.DataGridViewPrecipitaciones.Size = new System.Drawing.Size(266, 241);
            this.DataGridViewPrecipitaciones.TabIndex = 5;
            this.DataGridViewPrecipitaciones.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.DataGridViewPrecipitacionesCellMouseClick);
            this.DataGridViewPrecipitaciones.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.DataGridViewCellValueChanged);
            this.DataGridViewPrecipitaciones.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.DataGridViewEditingControlShowing);
            this.DataGridViewPrecipitaciones.SortCompare += new System.Windows.Forms.DataGridViewSortCompareEventHandler(this.DataGridViewPrecipitacionesSortCompare);
            // 
            // Column1
            // 
            EstiloColumna1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            EstiloColumna1.Format = "dd.MM.yyyy";
            EstiloColumna1.NullValue = null;
            this.Column1.DefaultCellStyle = EstiloColumna1;
            this.Column1.Frozen = true;
            this.Column1.HeaderText = "Fecha";
            this.Column1.MinimumWidth = 125;
            this.Column1.Name = "Column1";
            this.Column1.ReadOnly = true;
            this.Column1.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.Column1.Width = 125;
            // 
            // Column2
            // 
            this.Column2.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            EstiloColumna2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.Column2.DefaultCellStyle = EstiloColumna2;
            this.Column2.HeaderText = "Pp (mm)";
            this.Column2.MinimumWidth = 100;
            this.Column2.Name = "Column2";
            this.Column2.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.Column2.ToolTipText = "Precipitación";
            // 
            // Column3
            // 
            EstiloColumna3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            EstiloColumna3.BackColor = System.Drawing.Color.Red;
            EstiloColumna3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.5F, System.Drawing.FontStyle.Bold);
            EstiloColumna3.ForeColor = System.Drawing.Color.White;
            EstiloColumna3.SelectionBackColor = System.Drawing.Color.Red;
            EstiloColumna3.SelectionForeColor = System.Drawing.Color.White;
            this.Column3.DefaultCellStyle = EstiloColumna3;
            this.Column3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Column3.HeaderText = "";
            this.Column3.MinimumWidth = 25;
            this.Column3.Name = "Column3";
            this.Column3.ReadOnly = true;
            this.Column3.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.Column3.Text = "X";
            this.Column3.Width = 25;
            // 
            // TextBoxAñoInicial
            // 
            this.TextBoxAñoInicial.BackColor = System.Drawing.Color.White;
            this.TextBoxAñoInicial.Cursor = System.Windows.Forms.Cursors.No;
            this.TextBoxAñoInicial.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TextBoxAñoInicial.Enabled = false;
            this.TextBoxAñoInicial.Location = new System.Drawing.Point(77, 3);
            this.TextBoxAñoInicial.Name = "TextBoxAñoInicial";
            this.TextBoxAñoInicial.ReadOnly = true;
            this.TextBoxAñoInicial.Size = new System.Drawing.Size(61, 21);
            this.TextBoxAñoInicial.TabIndex = 2;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.tableLayoutPanel3);
            this.groupBox3.Location = new System.Drawing.Point(291, 92);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(479, 350);
            this.groupBox3.TabIndex = 2;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Ubicación";
            // 
            // tableLayoutPanel3
            // 
            this.tableLayoutPanel3.ColumnCount = 6;
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 65F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 65F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 63F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel3.Controls.Add(this.GMapa, 0, 1);
            this.tableLayoutPanel3.Controls.Add(this.label10, 0, 0);
            this.tableLayoutPanel3.Controls.Add(this.label11, 2, 0);
            this.tableLayoutPanel3.Controls.Add(this.label12, 4, 0);
            this.tableLayoutPanel3.Controls.Add(this.NumericUpDownLatitud, 1, 0);
            this.tableLayoutPanel3.Controls.Add(this.NumericUpDownLongitud, 3, 0);
            this.tableLayoutPanel3.Controls.Add(this.NumericUpDownAltitud, 5, 0);
            this.tableLayoutPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel3.Location = new System.Drawing.Point(3, 17);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            this.tableLayoutPanel3.RowCount = 2;
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel3.Size = new System.Drawing.Size(473, 330);
            this.tableLayoutPanel3.TabIndex = 0;
            // 
            // GMapa
            // 
            this.GMapa.BackColor = System.Drawing.Color.White;
            this.GMapa.Bearing = 0F;
            this.GMapa.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.GMapa.CanDragMap = true;
            this.tableLayoutPanel3.SetColumnSpan(this.GMapa, 6);
            this.GMapa.Cursor = System.Windows.Forms.Cursors.Cross;
            this.GMapa.Dock = System.Windows.Forms.DockStyle.Fill;
            this.GMapa.EmptyTileColor = System.Drawing.Color.Navy;
            this.GMapa.GrayScaleMode = false;
            this.GMapa.HelperLineOption = GMap.NET.WindowsForms.HelperLineOptions.DontShow;
            this.GMapa.LevelsKeepInMemmory = 5;
            this.GMapa.Location = new System.Drawing.Point(3, 32);
            this.GMapa.MarkersEnabled = true;
            this.GMapa.MaxZoom = 0;
            this.GMapa.MinZoom = 17;
            this.GMapa.MouseWheelZoomEnabled = true;
            this.GMapa.MouseWheelZoomType = GMap.NET.MouseWheelZoomType.MousePositionWithoutCenter;
            this.GMapa.Name = "GMapa";
            this.GMapa.NegativeMode = false;
            this.GMapa.PolygonsEnabled = true;
            this.GMapa.RetryLoadTile = 0;
            this.GMapa.RoutesEnabled = true;
            this.GMapa.ScaleMode = GMap.NET.WindowsForms.ScaleModes.Integer;
            this.GMapa.SelectedAreaFillColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(65)))), ((int)(((byte)(105)))), ((int)(((byte)(225)))));
            this.GMapa.ShowTileGridLines = false;
            this.GMapa.Size = new System.Drawing.Size(467, 295);
            this.GMapa.TabIndex = 6;
            this.GMapa.Zoom = 0D;
            this.GMapa.OnMapDrag += new GMap.NET.MapDrag(this.GMapaOnMapDrag);
            this.GMapa.OnMapZoomChanged += new GMap.NET.MapZoomChanged(this.GMapaOnMapZoomChanged);
            this.GMapa.MouseClick += new System.Windows.Forms.MouseEventHandler(this.GMapaMouseClick);
            this.GMapa.MouseUp += new System.Windows.Forms.MouseEventHandler(this.GMapaMouseUp);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label10.Location = new System.Drawing.Point(3, 0);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(59, 29);
            this.label10.TabIndex = 0;
            this.label10.Text = "Latitud:";
            this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label11.Location = new System.Drawing.Point(168, 0);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(59, 29);
            this.label11.TabIndex = 1;
            this.label11.Text = "Longitud:";
            this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label12.Location = new System.Drawing.Point(333, 0);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(57, 29);
            this.label12.TabIndex = 2;
            this.label12.Text = "Altitud:";
            this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // NumericUpDownLatitud
            // 
            this.NumericUpDownLatitud.DecimalPlaces = 7;
            this.NumericUpDownLatitud.Dock = System.Windows.Forms.DockStyle.Fill;
            this.NumericUpDownLatitud.Location = new System.Drawing.Point(68, 3);
            this.NumericUpDownLatitud.Maximum = new decimal(new int[] { 85, 0, 0, 0 });
            this.NumericUpDownLatitud.Minimum = new decimal(new int[] { 85, 0, 0, -2147483648 });
            this.NumericUpDownLatitud.Name = "NumericUpDownLatitud";
            this.NumericUpDownLatitud.Size = new System.Drawing.Size(94, 21);
            this.NumericUpDownLatitud.TabIndex = 3;
            this.NumericUpDownLatitud.Value = new decimal(new int[] { 190362189, 0, 0, 458752 });
            // 
            // NumericUpDownLongitud
            // 
            this.NumericUpDownLongitud.DecimalPlaces = 7;
            this.NumericUpDownLongitud.Dock = System.Windows.Forms.DockStyle.Fill;
            this.NumericUpDownLongitud.Location = new System.Drawing.Point(233, 3);
            this.NumericUpDownLongitud.Maximum = new decimal(new int[] { 180, 0, 0, 0 });
            this.NumericUpDownLongitud.Minimum = new decimal(new int[] { 180, 0, 0, -2147483648 });
            this.NumericUpDownLongitud.Name = "NumericUpDownLongitud";
            this.NumericUpDownLongitud.Size = new System.Drawing.Size(94, 21);
            this.NumericUpDownLongitud.TabIndex = 4;
            this.NumericUpDownLongitud.Value = new decimal(new int[] { 982253426, 0, 0, -2147024896 });
            // 
            // NumericUpDownAltitud
            // 
            this.NumericUpDownAltitud.DecimalPlaces = 2;
            this.NumericUpDownAltitud.Dock = System.Windows.Forms.DockStyle.Fill;
            this.NumericUpDownAltitud.Location = new System.Drawing.Point(396, 3);
            this.NumericUpDownAltitud.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
            this.NumericUpDownAltitud.Name = "NumericUpDownAltitud";
            this.NumericUpDownAltitud.Size = new System.Drawing.Size(74, 21);
            this.NumericUpDownAltitud.TabIndex = 5;
            // 
            // ButtonAceptar
            // 
            this.ButtonAceptar.Location = new System.Drawing.Point(564, 448);
            this.ButtonAceptar.Name = "ButtonAceptar";
            this.ButtonAceptar.Size = new System.Drawing.Size(100, 34);
            this.ButtonAceptar.TabIndex = 5;
            this.ButtonAceptar.Text = "Aceptar";
            this.ButtonAceptar.UseVisualStyleBackColor = true;
            this.ButtonAceptar.Click += new System.EventHandler(this.ButtonAceptarClick);
            // 
            // ButtonCancelar
            // 
            this.ButtonCancelar.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.ButtonCancelar.Location = new System.Drawing.Point(670, 448);
            this.ButtonCancelar.Name = "ButtonCancelar";
            this.ButtonCancelar.Size = new System.Drawing.Size(100, 34);
            this.ButtonCancelar.TabIndex = 6;
            this.ButtonCancelar.Text = "Cancelar";
            this.ButtonCancelar.UseVisualStyleBackColor = true;
            // 
            // ButtonExportar
            // 
            this.ButtonExportar.Location = new System.Drawing.Point(645, 13);
            this.ButtonExportar.Name = "ButtonExportar";
            this.ButtonExportar.Size = new System.Drawing.Size(125, 34);
            this.ButtonExportar.TabIndex = 7;
            this.ButtonExportar.Text = "Exportar";
            this.ButtonExportar.UseVisualStyleBackColor = true;
            this.ButtonExportar.Click += new System.EventHandler(this.ButtonExportarEstacionClick);
            // 
            // ButtonImportar
            // 
            this.ButtonImportar.Location = new System.Drawing.Point(645, 52);
            this.ButtonImportar.Name = "ButtonImportar";
            this.ButtonImportar.Size = new System.Drawing.Size(125, 34);
            this.ButtonImportar.TabIndex = 8;
            this.ButtonImportar.Text = "Importar";
            this.ButtonImportar.UseVisualStyleBackColor = true;
            this.ButtonImportar.Click += new System.EventHandler(this.ButtonImportarEstacionClick);
            // 
            // FormularioParaCrearEstacion
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(779, 486);
            this.Controls.Add(this.ButtonImportar);
            this.Controls.Add(this.ButtonExportar);
            this.Controls.Add(this.ButtonCancelar);
            this.Controls.Add(this.ButtonAceptar);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(795, 525);
            this.MinimumSize = new System.Drawing.Size(795, 525);
            this.Name = "FormularioParaCrearEstacion";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Nueva Estación";
            this.groupBox1.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.tableLayoutPanel4.ResumeLayout(false);
            this.tableLayoutPanel4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.NumericUpDownNuevoRegistro)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.DataGridViewPrecipitaciones)).EndInit();
            this.groupBox3.ResumeLayout(false);
            this.tableLayoutPanel3.ResumeLayout(false);
            this.tableLayoutPanel3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.NumericUpDownLatitud)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NumericUpDownLongitud)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NumericUpDownAltitud)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.ComboBox ComboBoxRH;
        private System.Windows.Forms.ComboBox ComboBoxMunicipios;
        private System.Windows.Forms.ComboBox ComboBoxStatus;
        private System.Windows.Forms.ComboBox ComboBoxEstados;
        private System.Windows.Forms.TextBox TextBoxNombre;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox TextBoxClave;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.TextBox TextBoxAñoFinal;
        private System.Windows.Forms.TextBox TextBoxAñoInicial;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Button ButtonAceptar;
        private System.Windows.Forms.Button ButtonCancelar;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.NumericUpDown NumericUpDownLatitud;
        private System.Windows.Forms.NumericUpDown NumericUpDownLongitud;
        private System.Windows.Forms.NumericUpDown NumericUpDownAltitud;
        private GMap.NET.WindowsForms.GMapControl GMapa;
        private RejillaDeDatos DataGridViewPrecipitaciones;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.DateTimePicker DateTimePickerNuevoRegistro;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Button ButtonAgregarRegistro;
        private System.Windows.Forms.NumericUpDown NumericUpDownNuevoRegistro;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel4;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column1;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column2;
        private System.Windows.Forms.DataGridViewButtonColumn Column3;
        private System.Windows.Forms.Button ButtonExportar;
        private System.Windows.Forms.Button ButtonImportar;
    }
}
