namespace ZenviTo
{
    internal partial class FormularioParaDiseñoDeSistemaDeRegulacion
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormularioParaDiseñoDeSistemaDeRegulacion));
            this.ButtonAceptar = new System.Windows.Forms.Button();
            this.ButtonCancelar = new System.Windows.Forms.Button();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.ButtonEncendidaCapaDeArea = new System.Windows.Forms.Button();
            this.ButtonEncendidaCapaDeColector = new System.Windows.Forms.Button();
            this.ButtonColorCapaDeArea = new System.Windows.Forms.Button();
            this.ButtonColorCapaDeColector = new System.Windows.Forms.Button();
            this.NumericUpDownTranspCapaDeArea = new System.Windows.Forms.NumericUpDown();
            this.NumericUpDownTranspCapaDeColector = new System.Windows.Forms.NumericUpDown();
            this.ButtonTipoLineaCapaDeArea = new System.Windows.Forms.Button();
            this.ButtonGrosorLineaCapaDeArea = new System.Windows.Forms.Button();
            this.ButtonTipoLineaCapaDeTapas = new System.Windows.Forms.Button();
            this.ButtonGrosorLineaCapaDeTapas = new System.Windows.Forms.Button();
            this.NumericUpDownTranspCapaDeTapas = new System.Windows.Forms.NumericUpDown();
            this.ButtonEncendidaCapaDeCamaras = new System.Windows.Forms.Button();
            this.ButtonColorCapaDeCamaras = new System.Windows.Forms.Button();
            this.NumericUpDownTranspCapaDeCamaras = new System.Windows.Forms.NumericUpDown();
            this.ButtonTipoLineaCapaDeCamaras = new System.Windows.Forms.Button();
            this.ButtonGrosorLineaCapaDeCamaras = new System.Windows.Forms.Button();
            this.ButtonEncendidaCapaDeDren = new System.Windows.Forms.Button();
            this.ButtonColorCapaDeDren = new System.Windows.Forms.Button();
            this.NumericUpDownTranspCapaDeDren = new System.Windows.Forms.NumericUpDown();
            this.ButtonEncendidaCapaDeTapas = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.ButtonEncendidaCapaDePozos = new System.Windows.Forms.Button();
            this.ButtonEncendidaCapaDePozosEtiquetas = new System.Windows.Forms.Button();
            this.ButtonEncendidaCapaDePozosNumeracion = new System.Windows.Forms.Button();
            this.ButtonColorCapaDePozos = new System.Windows.Forms.Button();
            this.ButtonColorCapaDePozosEtiquetas = new System.Windows.Forms.Button();
            this.ButtonColorCapaDeTapas = new System.Windows.Forms.Button();
            this.ButtonColorCapaDePozosNumeracion = new System.Windows.Forms.Button();
            this.NumericUpDownTranspCapaDePozos = new System.Windows.Forms.NumericUpDown();
            this.NumericUpDownTranspCapaDePozosEtiquetas = new System.Windows.Forms.NumericUpDown();
            this.NumericUpDownTranspCapaDePozosNumeracion = new System.Windows.Forms.NumericUpDown();
            this.ButtonFuenteCapaDePozosEtiquetas = new System.Windows.Forms.Button();
            this.ButtonFuenteCapaDePozosNumeracion = new System.Windows.Forms.Button();
            this.ButtonTipoLineaCapaDeDren = new System.Windows.Forms.Button();
            this.ButtonTipoLineaCapaDePozos = new System.Windows.Forms.Button();
            this.ButtonGrosorLineaCapaDeDren = new System.Windows.Forms.Button();
            this.ButtonGrosorLineaCapaDePozos = new System.Windows.Forms.Button();
            this.ButtonTipoLineaCapaDeColector = new System.Windows.Forms.Button();
            this.ButtonGrosorLineaCapaDeColector = new System.Windows.Forms.Button();
            this.label9 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.ButtonTipoLineaCapaDePozosEtiquetas = new System.Windows.Forms.Button();
            this.ButtonGrosorLineaCapaDePozosEtiquetas = new System.Windows.Forms.Button();
            this.GroupBox = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
            this.ButtonEncendidaCapa = new System.Windows.Forms.Button();
            this.PictureBoxAlerta = new System.Windows.Forms.PictureBox();
            this.TextBoxSufijoDeCapa = new System.Windows.Forms.TextBox();
            this.LabelSufijoCapas = new System.Windows.Forms.Label();
            this.TextBoxNombreDeCapa = new System.Windows.Forms.TextBox();
            this.LabelNombreProyecto = new System.Windows.Forms.Label();
            this.CheckBoxConservarCambiosDeUsuario = new System.Windows.Forms.CheckBox();
            this.PictureBoxLogo = new System.Windows.Forms.PictureBox();
            this.groupBox3.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.NumericUpDownTranspCapaDeArea)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NumericUpDownTranspCapaDeColector)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NumericUpDownTranspCapaDeTapas)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NumericUpDownTranspCapaDeCamaras)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NumericUpDownTranspCapaDeDren)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NumericUpDownTranspCapaDePozos)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NumericUpDownTranspCapaDePozosEtiquetas)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NumericUpDownTranspCapaDePozosNumeracion)).BeginInit();
            this.GroupBox.SuspendLayout();
            this.tableLayoutPanel4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PictureBoxAlerta)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PictureBoxLogo)).BeginInit();
            this.SuspendLayout();
            // 
            // ButtonAceptar
            // 
            this.ButtonAceptar.Location = new System.Drawing.Point(641, 360);
            this.ButtonAceptar.Name = "ButtonAceptar";
            this.ButtonAceptar.Size = new System.Drawing.Size(100, 34);
            this.ButtonAceptar.TabIndex = 3;
            this.ButtonAceptar.Text = "Aceptar";
            this.ButtonAceptar.UseVisualStyleBackColor = true;
            // 
            // ButtonCancelar
            // 
            this.ButtonCancelar.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.ButtonCancelar.Location = new System.Drawing.Point(747, 360);
            this.ButtonCancelar.Name = "ButtonCancelar";
            this.ButtonCancelar.Size = new System.Drawing.Size(100, 34);
            this.ButtonCancelar.TabIndex = 4;
            this.ButtonCancelar.Text = "Cancelar";
            this.ButtonCancelar.UseVisualStyleBackColor = true;
            // 
            // groupBox3
            // 
            this.groupBox3.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.groupBox3.Controls.Add(this.tableLayoutPanel3);
            this.groupBox3.Location = new System.Drawing.Point(7, 63);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(840, 291);
            this.groupBox3.TabIndex = 6;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Características";
            // 
            // tableLayoutPanel3
            // 
            this.tableLayoutPanel3.AutoScroll = true;
            this.tableLayoutPanel3.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Single;
            this.tableLayoutPanel3.ColumnCount = 7;
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 150F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 60F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 60F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel3.Controls.Add(this.ButtonEncendidaCapaDeArea, 1, 1);
            this.tableLayoutPanel3.Controls.Add(this.ButtonEncendidaCapaDeColector, 1, 2);
            this.tableLayoutPanel3.Controls.Add(this.ButtonColorCapaDeArea, 2, 1);
            this.tableLayoutPanel3.Controls.Add(this.ButtonColorCapaDeColector, 2, 2);
            this.tableLayoutPanel3.Controls.Add(this.NumericUpDownTranspCapaDeArea, 3, 1);
            this.tableLayoutPanel3.Controls.Add(this.NumericUpDownTranspCapaDeColector, 3, 2);
            this.tableLayoutPanel3.Controls.Add(this.ButtonTipoLineaCapaDeArea, 5, 1);
            this.tableLayoutPanel3.Controls.Add(this.ButtonGrosorLineaCapaDeArea, 6, 1);
            this.tableLayoutPanel3.Controls.Add(this.ButtonTipoLineaCapaDeTapas, 5, 3);
            this.tableLayoutPanel3.Controls.Add(this.ButtonGrosorLineaCapaDeTapas, 6, 3);
            this.tableLayoutPanel3.Controls.Add(this.NumericUpDownTranspCapaDeTapas, 3, 3);
            this.tableLayoutPanel3.Controls.Add(this.ButtonEncendidaCapaDeCamaras, 1, 4);
            this.tableLayoutPanel3.Controls.Add(this.ButtonColorCapaDeCamaras, 2, 4);
            this.tableLayoutPanel3.Controls.Add(this.NumericUpDownTranspCapaDeCamaras, 3, 4);
            this.tableLayoutPanel3.Controls.Add(this.ButtonTipoLineaCapaDeCamaras, 5, 4);
            this.tableLayoutPanel3.Controls.Add(this.ButtonGrosorLineaCapaDeCamaras, 6, 4);
            this.tableLayoutPanel3.Controls.Add(this.ButtonEncendidaCapaDeDren, 1, 5);
            this.tableLayoutPanel3.Controls.Add(this.ButtonColorCapaDeDren, 2, 5);
            this.tableLayoutPanel3.Controls.Add(this.NumericUpDownTranspCapaDeDren, 3, 5);
            this.tableLayoutPanel3.Controls.Add(this.ButtonEncendidaCapaDeTapas, 1, 3);
            this.tableLayoutPanel3.Controls.Add(this.label1, 0, 0);
            this.tableLayoutPanel3.Controls.Add(this.label2, 1, 0);
            this.tableLayoutPanel3.Controls.Add(this.label3, 2, 0);
            this.tableLayoutPanel3.Controls.Add(this.label4, 3, 0);
            this.tableLayoutPanel3.Controls.Add(this.label5, 4, 0);
            this.tableLayoutPanel3.Controls.Add(this.label6, 5, 0);
            this.tableLayoutPanel3.Controls.Add(this.label7, 6, 0);
            this.tableLayoutPanel3.Controls.Add(this.ButtonEncendidaCapaDePozos, 1, 6);
            this.tableLayoutPanel3.Controls.Add(this.ButtonEncendidaCapaDePozosEtiquetas, 1, 7);
            this.tableLayoutPanel3.Controls.Add(this.ButtonEncendidaCapaDePozosNumeracion, 1, 8);
            this.tableLayoutPanel3.Controls.Add(this.ButtonColorCapaDePozos, 2, 6);
            this.tableLayoutPanel3.Controls.Add(this.ButtonColorCapaDePozosEtiquetas, 2, 7);
            this.tableLayoutPanel3.Controls.Add(this.ButtonColorCapaDeTapas, 2, 3);
            this.tableLayoutPanel3.Controls.Add(this.ButtonColorCapaDePozosNumeracion, 2, 8);
            this.tableLayoutPanel3.Controls.Add(this.NumericUpDownTranspCapaDePozos, 3, 6);
            this.tableLayoutPanel3.Controls.Add(this.NumericUpDownTranspCapaDePozosEtiquetas, 3, 7);
            this.tableLayoutPanel3.Controls.Add(this.NumericUpDownTranspCapaDePozosNumeracion, 3, 8);
            this.tableLayoutPanel3.Controls.Add(this.ButtonFuenteCapaDePozosEtiquetas, 4, 7);
            this.tableLayoutPanel3.Controls.Add(this.ButtonFuenteCapaDePozosNumeracion, 4, 8);
            this.tableLayoutPanel3.Controls.Add(this.ButtonTipoLineaCapaDeDren, 5, 5);
            this.tableLayoutPanel3.Controls.Add(this.ButtonTipoLineaCapaDePozos, 5, 6);
            this.tableLayoutPanel3.Controls.Add(this.ButtonGrosorLineaCapaDeDren, 6, 5);
            this.tableLayoutPanel3.Controls.Add(this.ButtonGrosorLineaCapaDePozos, 6, 6);
            this.tableLayoutPanel3.Controls.Add(this.ButtonTipoLineaCapaDeColector, 5, 2);
            this.tableLayoutPanel3.Controls.Add(this.ButtonGrosorLineaCapaDeColector, 6, 2);
            this.tableLayoutPanel3.Controls.Add(this.label9, 0, 1);
            this.tableLayoutPanel3.Controls.Add(this.label10, 0, 2);
            this.tableLayoutPanel3.Controls.Add(this.label11, 0, 3);
            this.tableLayoutPanel3.Controls.Add(this.label12, 0, 4);
            this.tableLayoutPanel3.Controls.Add(this.label13, 0, 5);
            this.tableLayoutPanel3.Controls.Add(this.label14, 0, 6);
            this.tableLayoutPanel3.Controls.Add(this.label15, 0, 7);
            this.tableLayoutPanel3.Controls.Add(this.label16, 0, 8);
            this.tableLayoutPanel3.Controls.Add(this.ButtonTipoLineaCapaDePozosEtiquetas, 5, 7);
            this.tableLayoutPanel3.Controls.Add(this.ButtonGrosorLineaCapaDePozosEtiquetas, 6, 7);
            this.tableLayoutPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel3.Location = new System.Drawing.Point(3, 17);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            this.tableLayoutPanel3.RowCount = 10;
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel3.Size = new System.Drawing.Size(834, 271);
            this.tableLayoutPanel3.TabIndex = 0;
            // 
            // ButtonEncendidaCapaDeArea
            // 
            this.ButtonEncendidaCapaDeArea.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ButtonEncendidaCapaDeArea.Image = global::ZenviTo.Properties.Resources.Encendida;
            this.ButtonEncendidaCapaDeArea.Location = new System.Drawing.Point(152, 31);
            this.ButtonEncendidaCapaDeArea.Margin = new System.Windows.Forms.Padding(0);
            this.ButtonEncendidaCapaDeArea.Name = "ButtonEncendidaCapaDeArea";
            this.ButtonEncendidaCapaDeArea.Size = new System.Drawing.Size(40, 29);
            this.ButtonEncendidaCapaDeArea.TabIndex = 10;
            this.ButtonEncendidaCapaDeArea.Tag = "True";
            this.ButtonEncendidaCapaDeArea.UseVisualStyleBackColor = true;
            this.ButtonEncendidaCapaDeArea.Click += new System.EventHandler(this.ButtonEncendidaClick);
            // 
            // ButtonEncendidaCapaDeColector
            // 
            this.ButtonEncendidaCapaDeColector.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ButtonEncendidaCapaDeColector.Image = ((System.Drawing.Image)(resources.GetObject("ButtonEncendidaCapaDeColector.Image")));
            this.ButtonEncendidaCapaDeColector.Location = new System.Drawing.Point(152, 61);
            this.ButtonEncendidaCapaDeColector.Margin = new System.Windows.Forms.Padding(0);
            this.ButtonEncendidaCapaDeColector.Name = "ButtonEncendidaCapaDeColector";
            this.ButtonEncendidaCapaDeColector.Size = new System.Drawing.Size(40, 29);
            this.ButtonEncendidaCapaDeColector.TabIndex = 11;
            this.ButtonEncendidaCapaDeColector.Tag = "True";
            this.ButtonEncendidaCapaDeColector.UseVisualStyleBackColor = true;
            this.ButtonEncendidaCapaDeColector.Click += new System.EventHandler(this.ButtonEncendidaClick);
            // 
            // ButtonColorCapaDeArea
            // 
            this.ButtonColorCapaDeArea.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.ButtonColorCapaDeArea.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ButtonColorCapaDeArea.Location = new System.Drawing.Point(193, 31);
            this.ButtonColorCapaDeArea.Margin = new System.Windows.Forms.Padding(0);
            this.ButtonColorCapaDeArea.Name = "ButtonColorCapaDeArea";
            this.ButtonColorCapaDeArea.Size = new System.Drawing.Size(60, 29);
            this.ButtonColorCapaDeArea.TabIndex = 13;
            this.ButtonColorCapaDeArea.UseVisualStyleBackColor = false;
            this.ButtonColorCapaDeArea.Click += new System.EventHandler(this.ButtonColorClick);
            // 
            // ButtonColorCapaDeColector
            // 
            this.ButtonColorCapaDeColector.BackColor = System.Drawing.Color.LimeGreen;
            this.ButtonColorCapaDeColector.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ButtonColorCapaDeColector.Location = new System.Drawing.Point(193, 61);
            this.ButtonColorCapaDeColector.Margin = new System.Windows.Forms.Padding(0);
            this.ButtonColorCapaDeColector.Name = "ButtonColorCapaDeColector";
            this.ButtonColorCapaDeColector.Size = new System.Drawing.Size(60, 29);
            this.ButtonColorCapaDeColector.TabIndex = 14;
            this.ButtonColorCapaDeColector.UseVisualStyleBackColor = false;
            this.ButtonColorCapaDeColector.Click += new System.EventHandler(this.ButtonColorClick);
            // 
            // NumericUpDownTranspCapaDeArea
            // 
            this.NumericUpDownTranspCapaDeArea.Dock = System.Windows.Forms.DockStyle.Fill;
            this.NumericUpDownTranspCapaDeArea.Location = new System.Drawing.Point(257, 34);
            this.NumericUpDownTranspCapaDeArea.Maximum = new decimal(new int[] { 90, 0, 0, 0 });
            this.NumericUpDownTranspCapaDeArea.Name = "NumericUpDownTranspCapaDeArea";
            this.NumericUpDownTranspCapaDeArea.Size = new System.Drawing.Size(54, 21);
            this.NumericUpDownTranspCapaDeArea.TabIndex = 16;
            // 
            // NumericUpDownTranspCapaDeColector
            // 
            this.NumericUpDownTranspCapaDeColector.Dock = System.Windows.Forms.DockStyle.Fill;
            this.NumericUpDownTranspCapaDeColector.Location = new System.Drawing.Point(257, 64);
            this.NumericUpDownTranspCapaDeColector.Maximum = new decimal(new int[] { 90, 0, 0, 0 });
            this.NumericUpDownTranspCapaDeColector.Name = "NumericUpDownTranspCapaDeColector";
            this.NumericUpDownTranspCapaDeColector.Size = new System.Drawing.Size(54, 21);
            this.NumericUpDownTranspCapaDeColector.TabIndex = 17;
            // 
            // ButtonTipoLineaCapaDeArea
            // 
            this.ButtonTipoLineaCapaDeArea.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ButtonTipoLineaCapaDeArea.Location = new System.Drawing.Point(488, 31);
            this.ButtonTipoLineaCapaDeArea.Margin = new System.Windows.Forms.Padding(0);
            this.ButtonTipoLineaCapaDeArea.Name = "ButtonTipoLineaCapaDeArea";
            this.ButtonTipoLineaCapaDeArea.Size = new System.Drawing.Size(172, 29);
            this.ButtonTipoLineaCapaDeArea.TabIndex = 22;
            this.ButtonTipoLineaCapaDeArea.Text = "Continuous";
            this.ButtonTipoLineaCapaDeArea.UseVisualStyleBackColor = true;
            this.ButtonTipoLineaCapaDeArea.Click += new System.EventHandler(this.ButtonTipoDeLineaClick);
            // 
            // ButtonGrosorLineaCapaDeArea
            // 
            this.ButtonGrosorLineaCapaDeArea.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ButtonGrosorLineaCapaDeArea.Location = new System.Drawing.Point(661, 31);
            this.ButtonGrosorLineaCapaDeArea.Margin = new System.Windows.Forms.Padding(0);
            this.ButtonGrosorLineaCapaDeArea.Name = "ButtonGrosorLineaCapaDeArea";
            this.ButtonGrosorLineaCapaDeArea.Size = new System.Drawing.Size(172, 29);
            this.ButtonGrosorLineaCapaDeArea.TabIndex = 23;
            this.ButtonGrosorLineaCapaDeArea.Text = "ByLineWeightDefault";
            this.ButtonGrosorLineaCapaDeArea.UseVisualStyleBackColor = true;
            this.ButtonGrosorLineaCapaDeArea.Click += new System.EventHandler(this.ButtonGrosorDeLineaClick);
            // 
            // ButtonTipoLineaCapaDeTapas
            // 
            this.ButtonTipoLineaCapaDeTapas.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ButtonTipoLineaCapaDeTapas.Location = new System.Drawing.Point(488, 91);
            this.ButtonTipoLineaCapaDeTapas.Margin = new System.Windows.Forms.Padding(0);
            this.ButtonTipoLineaCapaDeTapas.Name = "ButtonTipoLineaCapaDeTapas";
            this.ButtonTipoLineaCapaDeTapas.Size = new System.Drawing.Size(172, 29);
            this.ButtonTipoLineaCapaDeTapas.TabIndex = 28;
            this.ButtonTipoLineaCapaDeTapas.Text = "Continuous";
            this.ButtonTipoLineaCapaDeTapas.UseVisualStyleBackColor = true;
            this.ButtonTipoLineaCapaDeTapas.Click += new System.EventHandler(this.ButtonTipoDeLineaClick);
            // 
            // ButtonGrosorLineaCapaDeTapas
            // 
            this.ButtonGrosorLineaCapaDeTapas.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ButtonGrosorLineaCapaDeTapas.Location = new System.Drawing.Point(661, 91);
            this.ButtonGrosorLineaCapaDeTapas.Margin = new System.Windows.Forms.Padding(0);
            this.ButtonGrosorLineaCapaDeTapas.Name = "ButtonGrosorLineaCapaDeTapas";
            this.ButtonGrosorLineaCapaDeTapas.Size = new System.Drawing.Size(172, 29);
            this.ButtonGrosorLineaCapaDeTapas.TabIndex = 29;
            this.ButtonGrosorLineaCapaDeTapas.Text = "ByLineWeightDefault";
            this.ButtonGrosorLineaCapaDeTapas.UseVisualStyleBackColor = true;
            this.ButtonGrosorLineaCapaDeTapas.Click += new System.EventHandler(this.ButtonGrosorDeLineaClick);
            // 
            // NumericUpDownTranspCapaDeTapas
            // 
            this.NumericUpDownTranspCapaDeTapas.Dock = System.Windows.Forms.DockStyle.Fill;
            this.NumericUpDownTranspCapaDeTapas.Location = new System.Drawing.Point(257, 94);
            this.NumericUpDownTranspCapaDeTapas.Maximum = new decimal(new int[] { 90, 0, 0, 0 });
            this.NumericUpDownTranspCapaDeTapas.Name = "NumericUpDownTranspCapaDeTapas";
            this.NumericUpDownTranspCapaDeTapas.Size = new System.Drawing.Size(54, 21);
            this.NumericUpDownTranspCapaDeTapas.TabIndex = 33;
            // 
            // ButtonEncendidaCapaDeCamaras
            // 
            this.ButtonEncendidaCapaDeCamaras.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ButtonEncendidaCapaDeCamaras.Image = ((System.Drawing.Image)(resources.GetObject("ButtonEncendidaCapaDeCamaras.Image")));
            this.ButtonEncendidaCapaDeCamaras.Location = new System.Drawing.Point(152, 121);
            this.ButtonEncendidaCapaDeCamaras.Margin = new System.Windows.Forms.Padding(0);
            this.ButtonEncendidaCapaDeCamaras.Name = "ButtonEncendidaCapaDeCamaras";
            this.ButtonEncendidaCapaDeCamaras.Size = new System.Drawing.Size(40, 29);
            this.ButtonEncendidaCapaDeCamaras.TabIndex = 47;
            this.ButtonEncendidaCapaDeCamaras.Tag = "True";
            this.ButtonEncendidaCapaDeCamaras.UseVisualStyleBackColor = true;
            this.ButtonEncendidaCapaDeCamaras.Click += new System.EventHandler(this.ButtonEncendidaClick);
            // 
            // ButtonColorCapaDeCamaras
            // 
            this.ButtonColorCapaDeCamaras.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(246)))), ((int)(((byte)(178)))), ((int)(((byte)(107)))));
            this.ButtonColorCapaDeCamaras.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ButtonColorCapaDeCamaras.Location = new System.Drawing.Point(193, 121);
            this.ButtonColorCapaDeCamaras.Margin = new System.Windows.Forms.Padding(0);
            this.ButtonColorCapaDeCamaras.Name = "ButtonColorCapaDeCamaras";
            this.ButtonColorCapaDeCamaras.Size = new System.Drawing.Size(60, 29);
            this.ButtonColorCapaDeCamaras.TabIndex = 48;
            this.ButtonColorCapaDeCamaras.UseVisualStyleBackColor = false;
            this.ButtonColorCapaDeCamaras.Click += new System.EventHandler(this.ButtonColorClick);
            // 
            // NumericUpDownTranspCapaDeCamaras
            // 
            this.NumericUpDownTranspCapaDeCamaras.Dock = System.Windows.Forms.DockStyle.Fill;
            this.NumericUpDownTranspCapaDeCamaras.Location = new System.Drawing.Point(257, 124);
            this.NumericUpDownTranspCapaDeCamaras.Maximum = new decimal(new int[] { 90, 0, 0, 0 });
            this.NumericUpDownTranspCapaDeCamaras.Name = "NumericUpDownTranspCapaDeCamaras";
            this.NumericUpDownTranspCapaDeCamaras.Size = new System.Drawing.Size(54, 21);
            this.NumericUpDownTranspCapaDeCamaras.TabIndex = 49;
            // 
            // ButtonTipoLineaCapaDeCamaras
            // 
            this.ButtonTipoLineaCapaDeCamaras.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ButtonTipoLineaCapaDeCamaras.Location = new System.Drawing.Point(488, 121);
            this.ButtonTipoLineaCapaDeCamaras.Margin = new System.Windows.Forms.Padding(0);
            this.ButtonTipoLineaCapaDeCamaras.Name = "ButtonTipoLineaCapaDeCamaras";
            this.ButtonTipoLineaCapaDeCamaras.Size = new System.Drawing.Size(172, 29);
            this.ButtonTipoLineaCapaDeCamaras.TabIndex = 50;
            this.ButtonTipoLineaCapaDeCamaras.Text = "Continuous";
            this.ButtonTipoLineaCapaDeCamaras.UseVisualStyleBackColor = true;
            this.ButtonTipoLineaCapaDeCamaras.Click += new System.EventHandler(this.ButtonTipoDeLineaClick);
            // 
            // ButtonGrosorLineaCapaDeCamaras
            // 
            this.ButtonGrosorLineaCapaDeCamaras.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ButtonGrosorLineaCapaDeCamaras.Location = new System.Drawing.Point(661, 121);
            this.ButtonGrosorLineaCapaDeCamaras.Margin = new System.Windows.Forms.Padding(0);
            this.ButtonGrosorLineaCapaDeCamaras.Name = "ButtonGrosorLineaCapaDeCamaras";
            this.ButtonGrosorLineaCapaDeCamaras.Size = new System.Drawing.Size(172, 29);
            this.ButtonGrosorLineaCapaDeCamaras.TabIndex = 51;
            this.ButtonGrosorLineaCapaDeCamaras.Text = "ByLineWeightDefault";
            this.ButtonGrosorLineaCapaDeCamaras.UseVisualStyleBackColor = true;
            this.ButtonGrosorLineaCapaDeCamaras.Click += new System.EventHandler(this.ButtonGrosorDeLineaClick);
            // 
            // ButtonEncendidaCapaDeDren
            // 
            this.ButtonEncendidaCapaDeDren.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ButtonEncendidaCapaDeDren.Image = ((System.Drawing.Image)(resources.GetObject("ButtonEncendidaCapaDeDren.Image")));
            this.ButtonEncendidaCapaDeDren.Location = new System.Drawing.Point(152, 151);
            this.ButtonEncendidaCapaDeDren.Margin = new System.Windows.Forms.Padding(0);
            this.ButtonEncendidaCapaDeDren.Name = "ButtonEncendidaCapaDeDren";
            this.ButtonEncendidaCapaDeDren.Size = new System.Drawing.Size(40, 29);
            this.ButtonEncendidaCapaDeDren.TabIndex = 71;
            this.ButtonEncendidaCapaDeDren.Tag = "True";
            this.ButtonEncendidaCapaDeDren.UseVisualStyleBackColor = true;
            this.ButtonEncendidaCapaDeDren.Click += new System.EventHandler(this.ButtonEncendidaClick);
            // 
            // ButtonColorCapaDeDren
            // 
            this.ButtonColorCapaDeDren.BackColor = System.Drawing.Color.LimeGreen;
            this.ButtonColorCapaDeDren.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ButtonColorCapaDeDren.Location = new System.Drawing.Point(193, 151);
            this.ButtonColorCapaDeDren.Margin = new System.Windows.Forms.Padding(0);
            this.ButtonColorCapaDeDren.Name = "ButtonColorCapaDeDren";
            this.ButtonColorCapaDeDren.Size = new System.Drawing.Size(60, 29);
            this.ButtonColorCapaDeDren.TabIndex = 72;
            this.ButtonColorCapaDeDren.UseVisualStyleBackColor = false;
            this.ButtonColorCapaDeDren.Click += new System.EventHandler(this.ButtonColorClick);
            // 
            // NumericUpDownTranspCapaDeDren
            // 
            this.NumericUpDownTranspCapaDeDren.Dock = System.Windows.Forms.DockStyle.Fill;
            this.NumericUpDownTranspCapaDeDren.Location = new System.Drawing.Point(257, 154);
            this.NumericUpDownTranspCapaDeDren.Maximum = new decimal(new int[] { 90, 0, 0, 0 });
            this.NumericUpDownTranspCapaDeDren.Name = "NumericUpDownTranspCapaDeDren";
            this.NumericUpDownTranspCapaDeDren.Size = new System.Drawing.Size(54, 21);
            this.NumericUpDownTranspCapaDeDren.TabIndex = 73;
            // 
            // ButtonEncendidaCapaDeTapas
            // 
            this.ButtonEncendidaCapaDeTapas.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ButtonEncendidaCapaDeTapas.Image = ((System.Drawing.Image)(resources.GetObject("ButtonEncendidaCapaDeTapas.Image")));
            this.ButtonEncendidaCapaDeTapas.Location = new System.Drawing.Point(152, 91);
            this.ButtonEncendidaCapaDeTapas.Margin = new System.Windows.Forms.Padding(0);
            this.ButtonEncendidaCapaDeTapas.Name = "ButtonEncendidaCapaDeTapas";
            this.ButtonEncendidaCapaDeTapas.Size = new System.Drawing.Size(40, 29);
            this.ButtonEncendidaCapaDeTapas.TabIndex = 31;
            this.ButtonEncendidaCapaDeTapas.Tag = "True";
            this.ButtonEncendidaCapaDeTapas.UseVisualStyleBackColor = true;
            this.ButtonEncendidaCapaDeTapas.Click += new System.EventHandler(this.ButtonEncendidaClick);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.label1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.label1.Location = new System.Drawing.Point(1, 1);
            this.label1.Margin = new System.Windows.Forms.Padding(0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(150, 29);
            this.label1.TabIndex = 80;
            this.label1.Text = "Sistema de Regulación";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.WhiteSmoke;
            this.label2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.label2.Location = new System.Drawing.Point(152, 1);
            this.label2.Margin = new System.Windows.Forms.Padding(0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(40, 29);
            this.label2.TabIndex = 81;
            this.label2.Text = "Act.";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.BackColor = System.Drawing.Color.WhiteSmoke;
            this.label3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.label3.Location = new System.Drawing.Point(193, 1);
            this.label3.Margin = new System.Windows.Forms.Padding(0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(60, 29);
            this.label3.TabIndex = 82;
            this.label3.Text = "Color";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.BackColor = System.Drawing.Color.WhiteSmoke;
            this.label4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label4.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.label4.Location = new System.Drawing.Point(254, 1);
            this.label4.Margin = new System.Windows.Forms.Padding(0);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(60, 29);
            this.label4.TabIndex = 83;
            this.label4.Text = "Transp.";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.BackColor = System.Drawing.Color.WhiteSmoke;
            this.label5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label5.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.label5.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label5.Location = new System.Drawing.Point(315, 1);
            this.label5.Margin = new System.Windows.Forms.Padding(0);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(172, 29);
            this.label5.TabIndex = 84;
            this.label5.Text = "Fuente";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.BackColor = System.Drawing.Color.WhiteSmoke;
            this.label6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label6.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.label6.Location = new System.Drawing.Point(488, 1);
            this.label6.Margin = new System.Windows.Forms.Padding(0);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(172, 29);
            this.label6.TabIndex = 85;
            this.label6.Text = "Tipo";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.BackColor = System.Drawing.Color.WhiteSmoke;
            this.label7.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label7.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.label7.Location = new System.Drawing.Point(661, 1);
            this.label7.Margin = new System.Windows.Forms.Padding(0);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(172, 29);
            this.label7.TabIndex = 86;
            this.label7.Text = "Grosor";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ButtonEncendidaCapaDePozos
            // 
            this.ButtonEncendidaCapaDePozos.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ButtonEncendidaCapaDePozos.Image = ((System.Drawing.Image)(resources.GetObject("ButtonEncendidaCapaDePozos.Image")));
            this.ButtonEncendidaCapaDePozos.Location = new System.Drawing.Point(152, 181);
            this.ButtonEncendidaCapaDePozos.Margin = new System.Windows.Forms.Padding(0);
            this.ButtonEncendidaCapaDePozos.Name = "ButtonEncendidaCapaDePozos";
            this.ButtonEncendidaCapaDePozos.Size = new System.Drawing.Size(40, 29);
            this.ButtonEncendidaCapaDePozos.TabIndex = 90;
            this.ButtonEncendidaCapaDePozos.Tag = "True";
            this.ButtonEncendidaCapaDePozos.UseVisualStyleBackColor = true;
            this.ButtonEncendidaCapaDePozos.Click += new System.EventHandler(this.ButtonEncendidaClick);
            // 
            // ButtonEncendidaCapaDePozosEtiquetas
            // 
            this.ButtonEncendidaCapaDePozosEtiquetas.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ButtonEncendidaCapaDePozosEtiquetas.Image = ((System.Drawing.Image)(resources.GetObject("ButtonEncendidaCapaDePozosEtiquetas.Image")));
            this.ButtonEncendidaCapaDePozosEtiquetas.Location = new System.Drawing.Point(152, 211);
            this.ButtonEncendidaCapaDePozosEtiquetas.Margin = new System.Windows.Forms.Padding(0);
            this.ButtonEncendidaCapaDePozosEtiquetas.Name = "ButtonEncendidaCapaDePozosEtiquetas";
            this.ButtonEncendidaCapaDePozosEtiquetas.Size = new System.Drawing.Size(40, 29);
            this.ButtonEncendidaCapaDePozosEtiquetas.TabIndex = 91;
            this.ButtonEncendidaCapaDePozosEtiquetas.Tag = "True";
            this.ButtonEncendidaCapaDePozosEtiquetas.UseVisualStyleBackColor = true;
            this.ButtonEncendidaCapaDePozosEtiquetas.Click += new System.EventHandler(this.ButtonEncendidaClick);
            // 
            // ButtonEncendidaCapaDePozosNumeracion
            // 
            this.ButtonEncendidaCapaDePozosNumeracion.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ButtonEncendidaCapaDePozosNumeracion.Image = ((System.Drawing.Image)(resources.GetObject("ButtonEncendidaCapaDePozosNumeracion.Image")));
            this.ButtonEncendidaCapaDePozosNumeracion.Location = new System.Drawing.Point(152, 241);
            this.ButtonEncendidaCapaDePozosNumeracion.Margin = new System.Windows.Forms.Padding(0);
            this.ButtonEncendidaCapaDePozosNumeracion.Name = "ButtonEncendidaCapaDePozosNumeracion";
            this.ButtonEncendidaCapaDePozosNumeracion.Size = new System.Drawing.Size(40, 29);
            this.ButtonEncendidaCapaDePozosNumeracion.TabIndex = 92;
            this.ButtonEncendidaCapaDePozosNumeracion.Tag = "True";
            this.ButtonEncendidaCapaDePozosNumeracion.UseVisualStyleBackColor = true;
            this.ButtonEncendidaCapaDePozosNumeracion.Click += new System.EventHandler(this.ButtonEncendidaClick);
            // 
            // ButtonColorCapaDePozos
            // 
            this.ButtonColorCapaDePozos.BackColor = System.Drawing.Color.Firebrick;
            this.ButtonColorCapaDePozos.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ButtonColorCapaDePozos.Location = new System.Drawing.Point(193, 181);
            this.ButtonColorCapaDePozos.Margin = new System.Windows.Forms.Padding(0);
            this.ButtonColorCapaDePozos.Name = "ButtonColorCapaDePozos";
            this.ButtonColorCapaDePozos.Size = new System.Drawing.Size(60, 29);
            this.ButtonColorCapaDePozos.TabIndex = 93;
            this.ButtonColorCapaDePozos.UseVisualStyleBackColor = false;
            this.ButtonColorCapaDePozos.Click += new System.EventHandler(this.ButtonColorClick);
            // 
            // ButtonColorCapaDePozosEtiquetas
            // 
            this.ButtonColorCapaDePozosEtiquetas.BackColor = System.Drawing.Color.DeepSkyBlue;
            this.ButtonColorCapaDePozosEtiquetas.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ButtonColorCapaDePozosEtiquetas.Location = new System.Drawing.Point(193, 211);
            this.ButtonColorCapaDePozosEtiquetas.Margin = new System.Windows.Forms.Padding(0);
            this.ButtonColorCapaDePozosEtiquetas.Name = "ButtonColorCapaDePozosEtiquetas";
            this.ButtonColorCapaDePozosEtiquetas.Size = new System.Drawing.Size(60, 29);
            this.ButtonColorCapaDePozosEtiquetas.TabIndex = 94;
            this.ButtonColorCapaDePozosEtiquetas.UseVisualStyleBackColor = false;
            this.ButtonColorCapaDePozosEtiquetas.Click += new System.EventHandler(this.ButtonColorClick);
            // 
            // ButtonColorCapaDeTapas
            // 
            this.ButtonColorCapaDeTapas.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(246)))), ((int)(((byte)(178)))), ((int)(((byte)(107)))));
            this.ButtonColorCapaDeTapas.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ButtonColorCapaDeTapas.Location = new System.Drawing.Point(193, 91);
            this.ButtonColorCapaDeTapas.Margin = new System.Windows.Forms.Padding(0);
            this.ButtonColorCapaDeTapas.Name = "ButtonColorCapaDeTapas";
            this.ButtonColorCapaDeTapas.Size = new System.Drawing.Size(60, 29);
            this.ButtonColorCapaDeTapas.TabIndex = 95;
            this.ButtonColorCapaDeTapas.UseVisualStyleBackColor = false;
            this.ButtonColorCapaDeTapas.Click += new System.EventHandler(this.ButtonColorClick);
            // 
            // ButtonColorCapaDePozosNumeracion
            // 
            this.ButtonColorCapaDePozosNumeracion.BackColor = System.Drawing.Color.Red;
            this.ButtonColorCapaDePozosNumeracion.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ButtonColorCapaDePozosNumeracion.Location = new System.Drawing.Point(193, 241);
            this.ButtonColorCapaDePozosNumeracion.Margin = new System.Windows.Forms.Padding(0);
            this.ButtonColorCapaDePozosNumeracion.Name = "ButtonColorCapaDePozosNumeracion";
            this.ButtonColorCapaDePozosNumeracion.Size = new System.Drawing.Size(60, 29);
            this.ButtonColorCapaDePozosNumeracion.TabIndex = 96;
            this.ButtonColorCapaDePozosNumeracion.UseVisualStyleBackColor = false;
            this.ButtonColorCapaDePozosNumeracion.Click += new System.EventHandler(this.ButtonColorClick);
            // 
            // NumericUpDownTranspCapaDePozos
            // 
            this.NumericUpDownTranspCapaDePozos.Dock = System.Windows.Forms.DockStyle.Fill;
            this.NumericUpDownTranspCapaDePozos.Location = new System.Drawing.Point(257, 184);
            this.NumericUpDownTranspCapaDePozos.Name = "NumericUpDownTranspCapaDePozos";
            this.NumericUpDownTranspCapaDePozos.Size = new System.Drawing.Size(54, 21);
            this.NumericUpDownTranspCapaDePozos.TabIndex = 97;
            // 
            // NumericUpDownTranspCapaDePozosEtiquetas
            // 
            this.NumericUpDownTranspCapaDePozosEtiquetas.Dock = System.Windows.Forms.DockStyle.Fill;
            this.NumericUpDownTranspCapaDePozosEtiquetas.Location = new System.Drawing.Point(257, 214);
            this.NumericUpDownTranspCapaDePozosEtiquetas.Name = "NumericUpDownTranspCapaDePozosEtiquetas";
            this.NumericUpDownTranspCapaDePozosEtiquetas.Size = new System.Drawing.Size(54, 21);
            this.NumericUpDownTranspCapaDePozosEtiquetas.TabIndex = 98;
            // 
            // NumericUpDownTranspCapaDePozosNumeracion
            // 
            this.NumericUpDownTranspCapaDePozosNumeracion.Dock = System.Windows.Forms.DockStyle.Fill;
            this.NumericUpDownTranspCapaDePozosNumeracion.Location = new System.Drawing.Point(257, 244);
            this.NumericUpDownTranspCapaDePozosNumeracion.Name = "NumericUpDownTranspCapaDePozosNumeracion";
            this.NumericUpDownTranspCapaDePozosNumeracion.Size = new System.Drawing.Size(54, 21);
            this.NumericUpDownTranspCapaDePozosNumeracion.TabIndex = 99;
            // 
            // ButtonFuenteCapaDePozosEtiquetas
            // 
            this.ButtonFuenteCapaDePozosEtiquetas.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ButtonFuenteCapaDePozosEtiquetas.Location = new System.Drawing.Point(315, 211);
            this.ButtonFuenteCapaDePozosEtiquetas.Margin = new System.Windows.Forms.Padding(0);
            this.ButtonFuenteCapaDePozosEtiquetas.Name = "ButtonFuenteCapaDePozosEtiquetas";
            this.ButtonFuenteCapaDePozosEtiquetas.Size = new System.Drawing.Size(172, 29);
            this.ButtonFuenteCapaDePozosEtiquetas.TabIndex = 74;
            this.ButtonFuenteCapaDePozosEtiquetas.Text = "Arial Narrow";
            this.ButtonFuenteCapaDePozosEtiquetas.UseVisualStyleBackColor = true;
            this.ButtonFuenteCapaDePozosEtiquetas.Click += new System.EventHandler(this.ButtonFuenteClick);
            // 
            // ButtonFuenteCapaDePozosNumeracion
            // 
            this.ButtonFuenteCapaDePozosNumeracion.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ButtonFuenteCapaDePozosNumeracion.Location = new System.Drawing.Point(315, 241);
            this.ButtonFuenteCapaDePozosNumeracion.Margin = new System.Windows.Forms.Padding(0);
            this.ButtonFuenteCapaDePozosNumeracion.Name = "ButtonFuenteCapaDePozosNumeracion";
            this.ButtonFuenteCapaDePozosNumeracion.Size = new System.Drawing.Size(172, 29);
            this.ButtonFuenteCapaDePozosNumeracion.TabIndex = 20;
            this.ButtonFuenteCapaDePozosNumeracion.Text = "Arial Narrow";
            this.ButtonFuenteCapaDePozosNumeracion.UseVisualStyleBackColor = true;
            this.ButtonFuenteCapaDePozosNumeracion.Click += new System.EventHandler(this.ButtonFuenteClick);
            // 
            // ButtonTipoLineaCapaDeDren
            // 
            this.ButtonTipoLineaCapaDeDren.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ButtonTipoLineaCapaDeDren.Location = new System.Drawing.Point(488, 151);
            this.ButtonTipoLineaCapaDeDren.Margin = new System.Windows.Forms.Padding(0);
            this.ButtonTipoLineaCapaDeDren.Name = "ButtonTipoLineaCapaDeDren";
            this.ButtonTipoLineaCapaDeDren.Size = new System.Drawing.Size(172, 29);
            this.ButtonTipoLineaCapaDeDren.TabIndex = 100;
            this.ButtonTipoLineaCapaDeDren.Text = "Continuous";
            this.ButtonTipoLineaCapaDeDren.UseVisualStyleBackColor = true;
            this.ButtonTipoLineaCapaDeDren.Click += new System.EventHandler(this.ButtonTipoDeLineaClick);
            // 
            // ButtonTipoLineaCapaDePozos
            // 
            this.ButtonTipoLineaCapaDePozos.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ButtonTipoLineaCapaDePozos.Location = new System.Drawing.Point(488, 181);
            this.ButtonTipoLineaCapaDePozos.Margin = new System.Windows.Forms.Padding(0);
            this.ButtonTipoLineaCapaDePozos.Name = "ButtonTipoLineaCapaDePozos";
            this.ButtonTipoLineaCapaDePozos.Size = new System.Drawing.Size(172, 29);
            this.ButtonTipoLineaCapaDePozos.TabIndex = 101;
            this.ButtonTipoLineaCapaDePozos.Text = "Continuous";
            this.ButtonTipoLineaCapaDePozos.UseVisualStyleBackColor = true;
            this.ButtonTipoLineaCapaDePozos.Click += new System.EventHandler(this.ButtonTipoDeLineaClick);
            // 
            // ButtonGrosorLineaCapaDeDren
            // 
            this.ButtonGrosorLineaCapaDeDren.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ButtonGrosorLineaCapaDeDren.Location = new System.Drawing.Point(661, 151);
            this.ButtonGrosorLineaCapaDeDren.Margin = new System.Windows.Forms.Padding(0);
            this.ButtonGrosorLineaCapaDeDren.Name = "ButtonGrosorLineaCapaDeDren";
            this.ButtonGrosorLineaCapaDeDren.Size = new System.Drawing.Size(172, 29);
            this.ButtonGrosorLineaCapaDeDren.TabIndex = 102;
            this.ButtonGrosorLineaCapaDeDren.Text = "ByLineWeightDefault";
            this.ButtonGrosorLineaCapaDeDren.UseVisualStyleBackColor = true;
            this.ButtonGrosorLineaCapaDeDren.Click += new System.EventHandler(this.ButtonGrosorDeLineaClick);
            // 
            // ButtonGrosorLineaCapaDePozos
            // 
            this.ButtonGrosorLineaCapaDePozos.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ButtonGrosorLineaCapaDePozos.Location = new System.Drawing.Point(661, 181);
            this.ButtonGrosorLineaCapaDePozos.Margin = new System.Windows.Forms.Padding(0);
            this.ButtonGrosorLineaCapaDePozos.Name = "ButtonGrosorLineaCapaDePozos";
            this.ButtonGrosorLineaCapaDePozos.Size = new System.Drawing.Size(172, 29);
            this.ButtonGrosorLineaCapaDePozos.TabIndex = 103;
            this.ButtonGrosorLineaCapaDePozos.Text = "ByLineWeightDefault";
            this.ButtonGrosorLineaCapaDePozos.UseVisualStyleBackColor = true;
            this.ButtonGrosorLineaCapaDePozos.Click += new System.EventHandler(this.ButtonGrosorDeLineaClick);
            // 
            // ButtonTipoLineaCapaDeColector
            // 
            this.ButtonTipoLineaCapaDeColector.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ButtonTipoLineaCapaDeColector.Location = new System.Drawing.Point(488, 61);
            this.ButtonTipoLineaCapaDeColector.Margin = new System.Windows.Forms.Padding(0);
            this.ButtonTipoLineaCapaDeColector.Name = "ButtonTipoLineaCapaDeColector";
            this.ButtonTipoLineaCapaDeColector.Size = new System.Drawing.Size(172, 29);
            this.ButtonTipoLineaCapaDeColector.TabIndex = 104;
            this.ButtonTipoLineaCapaDeColector.Text = "Continuous";
            this.ButtonTipoLineaCapaDeColector.UseVisualStyleBackColor = true;
            this.ButtonTipoLineaCapaDeColector.Click += new System.EventHandler(this.ButtonTipoDeLineaClick);
            // 
            // ButtonGrosorLineaCapaDeColector
            // 
            this.ButtonGrosorLineaCapaDeColector.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ButtonGrosorLineaCapaDeColector.Location = new System.Drawing.Point(661, 61);
            this.ButtonGrosorLineaCapaDeColector.Margin = new System.Windows.Forms.Padding(0);
            this.ButtonGrosorLineaCapaDeColector.Name = "ButtonGrosorLineaCapaDeColector";
            this.ButtonGrosorLineaCapaDeColector.Size = new System.Drawing.Size(172, 29);
            this.ButtonGrosorLineaCapaDeColector.TabIndex = 105;
            this.ButtonGrosorLineaCapaDeColector.Text = "ByLineWeightDefault";
            this.ButtonGrosorLineaCapaDeColector.UseVisualStyleBackColor = true;
            this.ButtonGrosorLineaCapaDeColector.Click += new System.EventHandler(this.ButtonGrosorDeLineaClick);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label9.Location = new System.Drawing.Point(1, 31);
            this.label9.Margin = new System.Windows.Forms.Padding(0);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(150, 29);
            this.label9.TabIndex = 108;
            this.label9.Text = "Área";
            this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label10.Location = new System.Drawing.Point(1, 61);
            this.label10.Margin = new System.Windows.Forms.Padding(0);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(150, 29);
            this.label10.TabIndex = 109;
            this.label10.Text = "Colector";
            this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label11.Location = new System.Drawing.Point(1, 91);
            this.label11.Margin = new System.Windows.Forms.Padding(0);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(150, 29);
            this.label11.TabIndex = 110;
            this.label11.Text = "Tapas";
            this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label12.Location = new System.Drawing.Point(1, 121);
            this.label12.Margin = new System.Windows.Forms.Padding(0);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(150, 29);
            this.label12.TabIndex = 111;
            this.label12.Text = "Camaras";
            this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label13.Location = new System.Drawing.Point(1, 151);
            this.label13.Margin = new System.Windows.Forms.Padding(0);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(150, 29);
            this.label13.TabIndex = 112;
            this.label13.Text = "Dren";
            this.label13.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label14.Location = new System.Drawing.Point(1, 181);
            this.label14.Margin = new System.Windows.Forms.Padding(0);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(150, 29);
            this.label14.TabIndex = 113;
            this.label14.Text = "Pozos";
            this.label14.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label15.Location = new System.Drawing.Point(1, 211);
            this.label15.Margin = new System.Windows.Forms.Padding(0);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(150, 29);
            this.label15.TabIndex = 114;
            this.label15.Text = "Anotación de Pozos";
            this.label15.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label16.Location = new System.Drawing.Point(1, 241);
            this.label16.Margin = new System.Windows.Forms.Padding(0);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(150, 29);
            this.label16.TabIndex = 115;
            this.label16.Text = "Numeración de Pozos";
            this.label16.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ButtonTipoLineaCapaDePozosEtiquetas
            // 
            this.ButtonTipoLineaCapaDePozosEtiquetas.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ButtonTipoLineaCapaDePozosEtiquetas.Location = new System.Drawing.Point(488, 211);
            this.ButtonTipoLineaCapaDePozosEtiquetas.Margin = new System.Windows.Forms.Padding(0);
            this.ButtonTipoLineaCapaDePozosEtiquetas.Name = "ButtonTipoLineaCapaDePozosEtiquetas";
            this.ButtonTipoLineaCapaDePozosEtiquetas.Size = new System.Drawing.Size(172, 29);
            this.ButtonTipoLineaCapaDePozosEtiquetas.TabIndex = 116;
            this.ButtonTipoLineaCapaDePozosEtiquetas.Text = "Continuous";
            this.ButtonTipoLineaCapaDePozosEtiquetas.UseVisualStyleBackColor = true;
            this.ButtonTipoLineaCapaDePozosEtiquetas.Click += new System.EventHandler(this.ButtonTipoDeLineaClick);
            // 
            // ButtonGrosorLineaCapaDePozosEtiquetas
            // 
            this.ButtonGrosorLineaCapaDePozosEtiquetas.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ButtonGrosorLineaCapaDePozosEtiquetas.Location = new System.Drawing.Point(661, 211);
            this.ButtonGrosorLineaCapaDePozosEtiquetas.Margin = new System.Windows.Forms.Padding(0);
            this.ButtonGrosorLineaCapaDePozosEtiquetas.Name = "ButtonGrosorLineaCapaDePozosEtiquetas";
            this.ButtonGrosorLineaCapaDePozosEtiquetas.Size = new System.Drawing.Size(172, 29);
            this.ButtonGrosorLineaCapaDePozosEtiquetas.TabIndex = 117;
            this.ButtonGrosorLineaCapaDePozosEtiquetas.Text = "ByLineWeightDefault";
            this.ButtonGrosorLineaCapaDePozosEtiquetas.UseVisualStyleBackColor = true;
            this.ButtonGrosorLineaCapaDePozosEtiquetas.Click += new System.EventHandler(this.ButtonGrosorDeLineaClick);
            // 
            // GroupBox
            // 
            this.GroupBox.Controls.Add(this.tableLayoutPanel4);
            this.GroupBox.Location = new System.Drawing.Point(142, 7);
            this.GroupBox.Name = "GroupBox";
            this.GroupBox.Padding = new System.Windows.Forms.Padding(5, 3, 5, 3);
            this.GroupBox.Size = new System.Drawing.Size(705, 50);
            this.GroupBox.TabIndex = 7;
            this.GroupBox.TabStop = false;
            this.GroupBox.Text = "Sistema de Regulación";
            // 
            // tableLayoutPanel4
            // 
            this.tableLayoutPanel4.ColumnCount = 6;
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 115F));
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 65F));
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 66.66666F));
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 42F));
            this.tableLayoutPanel4.Controls.Add(this.ButtonEncendidaCapa, 5, 0);
            this.tableLayoutPanel4.Controls.Add(this.PictureBoxAlerta, 2, 0);
            this.tableLayoutPanel4.Controls.Add(this.TextBoxSufijoDeCapa, 1, 0);
            this.tableLayoutPanel4.Controls.Add(this.LabelSufijoCapas, 0, 0);
            this.tableLayoutPanel4.Controls.Add(this.TextBoxNombreDeCapa, 4, 0);
            this.tableLayoutPanel4.Controls.Add(this.LabelNombreProyecto, 3, 0);
            this.tableLayoutPanel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel4.Location = new System.Drawing.Point(5, 17);
            this.tableLayoutPanel4.Name = "tableLayoutPanel4";
            this.tableLayoutPanel4.RowCount = 1;
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel4.Size = new System.Drawing.Size(695, 30);
            this.tableLayoutPanel4.TabIndex = 0;
            // 
            // ButtonEncendidaCapa
            // 
            this.ButtonEncendidaCapa.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.ButtonEncendidaCapa.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ButtonEncendidaCapa.Image = ((System.Drawing.Image)(resources.GetObject("ButtonEncendidaCapa.Image")));
            this.ButtonEncendidaCapa.Location = new System.Drawing.Point(653, 0);
            this.ButtonEncendidaCapa.Margin = new System.Windows.Forms.Padding(0);
            this.ButtonEncendidaCapa.Name = "ButtonEncendidaCapa";
            this.ButtonEncendidaCapa.Size = new System.Drawing.Size(42, 30);
            this.ButtonEncendidaCapa.TabIndex = 150;
            this.ButtonEncendidaCapa.Tag = "True";
            this.ButtonEncendidaCapa.UseVisualStyleBackColor = true;
            this.ButtonEncendidaCapa.Click += new System.EventHandler(this.ButtonEncendidaCapaClick);
            // 
            // PictureBoxAlerta
            // 
            this.PictureBoxAlerta.BackgroundImage = global::ZenviTo.Properties.Resources.Incorrecto;
            this.PictureBoxAlerta.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.PictureBoxAlerta.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PictureBoxAlerta.Location = new System.Drawing.Point(265, 3);
            this.PictureBoxAlerta.Name = "PictureBoxAlerta";
            this.PictureBoxAlerta.Size = new System.Drawing.Size(26, 24);
            this.PictureBoxAlerta.TabIndex = 3;
            this.PictureBoxAlerta.TabStop = false;
            // 
            // TextBoxSufijoDeCapa
            // 
            this.TextBoxSufijoDeCapa.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TextBoxSufijoDeCapa.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.TextBoxSufijoDeCapa.Location = new System.Drawing.Point(118, 3);
            this.TextBoxSufijoDeCapa.Name = "TextBoxSufijoDeCapa";
            this.TextBoxSufijoDeCapa.Size = new System.Drawing.Size(141, 23);
            this.TextBoxSufijoDeCapa.TabIndex = 2;
            this.TextBoxSufijoDeCapa.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TextBoxNombreKeyPress);
            this.TextBoxSufijoDeCapa.KeyUp += new System.Windows.Forms.KeyEventHandler(this.TextBoxNombreKeyUp);
            // 
            // LabelSufijoCapas
            // 
            this.LabelSufijoCapas.AutoSize = true;
            this.LabelSufijoCapas.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LabelSufijoCapas.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.LabelSufijoCapas.Location = new System.Drawing.Point(3, 0);
            this.LabelSufijoCapas.Name = "LabelSufijoCapas";
            this.LabelSufijoCapas.Size = new System.Drawing.Size(109, 30);
            this.LabelSufijoCapas.TabIndex = 0;
            this.LabelSufijoCapas.Text = "Sufijo de Capa:";
            this.LabelSufijoCapas.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TextBoxNombreDeCapa
            // 
            this.TextBoxNombreDeCapa.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TextBoxNombreDeCapa.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.TextBoxNombreDeCapa.Location = new System.Drawing.Point(362, 3);
            this.TextBoxNombreDeCapa.Name = "TextBoxNombreDeCapa";
            this.TextBoxNombreDeCapa.ReadOnly = true;
            this.TextBoxNombreDeCapa.Size = new System.Drawing.Size(288, 23);
            this.TextBoxNombreDeCapa.TabIndex = 3;
            this.TextBoxNombreDeCapa.Text = "HTPDU_SIS_REG";
            this.TextBoxNombreDeCapa.Enter += new System.EventHandler(this.TextBoxsEnter);
            // 
            // LabelNombreProyecto
            // 
            this.LabelNombreProyecto.AutoSize = true;
            this.LabelNombreProyecto.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LabelNombreProyecto.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.LabelNombreProyecto.Location = new System.Drawing.Point(297, 0);
            this.LabelNombreProyecto.Name = "LabelNombreProyecto";
            this.LabelNombreProyecto.Size = new System.Drawing.Size(59, 30);
            this.LabelNombreProyecto.TabIndex = 4;
            this.LabelNombreProyecto.Text = "Capa:";
            this.LabelNombreProyecto.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // CheckBoxConservarCambiosDeUsuario
            // 
            this.CheckBoxConservarCambiosDeUsuario.AutoSize = true;
            this.CheckBoxConservarCambiosDeUsuario.Checked = true;
            this.CheckBoxConservarCambiosDeUsuario.CheckState = System.Windows.Forms.CheckState.Checked;
            this.CheckBoxConservarCambiosDeUsuario.Location = new System.Drawing.Point(7, 369);
            this.CheckBoxConservarCambiosDeUsuario.Name = "CheckBoxConservarCambiosDeUsuario";
            this.CheckBoxConservarCambiosDeUsuario.Size = new System.Drawing.Size(196, 19);
            this.CheckBoxConservarCambiosDeUsuario.TabIndex = 10;
            this.CheckBoxConservarCambiosDeUsuario.Text = "Conservar Cambios de Usuario";
            this.CheckBoxConservarCambiosDeUsuario.UseVisualStyleBackColor = true;
            // 
            // PictureBoxLogo
            // 
            this.PictureBoxLogo.BackgroundImage = global::ZenviTo.Properties.Resources.GALDANEXLogo;
            this.PictureBoxLogo.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.PictureBoxLogo.Location = new System.Drawing.Point(7, 7);
            this.PictureBoxLogo.Name = "PictureBoxLogo";
            this.PictureBoxLogo.Size = new System.Drawing.Size(127, 53);
            this.PictureBoxLogo.TabIndex = 11;
            this.PictureBoxLogo.TabStop = false;
            // 
            // FormularioParaDiseñoDeSistemaDeRegulacion
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(859, 402);
            this.Controls.Add(this.PictureBoxLogo);
            this.Controls.Add(this.CheckBoxConservarCambiosDeUsuario);
            this.Controls.Add(this.GroupBox);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.ButtonCancelar);
            this.Controls.Add(this.ButtonAceptar);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(875, 440);
            this.MinimumSize = new System.Drawing.Size(875, 440);
            this.Name = "FormularioParaDiseñoDeSistemaDeRegulacion";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Nuevo Sistema de Regulación";
            this.groupBox3.ResumeLayout(false);
            this.tableLayoutPanel3.ResumeLayout(false);
            this.tableLayoutPanel3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.NumericUpDownTranspCapaDeArea)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NumericUpDownTranspCapaDeColector)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NumericUpDownTranspCapaDeTapas)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NumericUpDownTranspCapaDeCamaras)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NumericUpDownTranspCapaDeDren)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NumericUpDownTranspCapaDePozos)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NumericUpDownTranspCapaDePozosEtiquetas)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NumericUpDownTranspCapaDePozosNumeracion)).EndInit();
            this.GroupBox.ResumeLayout(false);
            this.tableLayoutPanel4.ResumeLayout(false);
            this.tableLayoutPanel4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PictureBoxAlerta)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PictureBoxLogo)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button ButtonAceptar;
        private System.Windows.Forms.Button ButtonCancelar;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        private System.Windows.Forms.Button ButtonEncendidaCapaDeArea;
        private System.Windows.Forms.Button ButtonEncendidaCapaDeColector;
        private System.Windows.Forms.Button ButtonColorCapaDeArea;
        private System.Windows.Forms.Button ButtonColorCapaDeColector;
        private System.Windows.Forms.NumericUpDown NumericUpDownTranspCapaDeArea;
        private System.Windows.Forms.NumericUpDown NumericUpDownTranspCapaDeColector;
        private System.Windows.Forms.Button ButtonTipoLineaCapaDeArea;
        private System.Windows.Forms.Button ButtonGrosorLineaCapaDeArea;
        private System.Windows.Forms.Button ButtonFuenteCapaDePozosNumeracion;
        private System.Windows.Forms.Button ButtonEncendidaCapaDeTapas;
        private System.Windows.Forms.NumericUpDown NumericUpDownTranspCapaDeTapas;
        private System.Windows.Forms.Button ButtonEncendidaCapaDeCamaras;
        private System.Windows.Forms.Button ButtonColorCapaDeCamaras;
        private System.Windows.Forms.NumericUpDown NumericUpDownTranspCapaDeCamaras;
        private System.Windows.Forms.Button ButtonEncendidaCapaDeDren;
        private System.Windows.Forms.Button ButtonColorCapaDeDren;
        private System.Windows.Forms.NumericUpDown NumericUpDownTranspCapaDeDren;
        private System.Windows.Forms.Button ButtonFuenteCapaDePozosEtiquetas;
        private System.Windows.Forms.GroupBox GroupBox;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel4;
        private System.Windows.Forms.Button ButtonEncendidaCapa;
        private System.Windows.Forms.PictureBox PictureBoxAlerta;
        private System.Windows.Forms.TextBox TextBoxSufijoDeCapa;
        private System.Windows.Forms.Label LabelSufijoCapas;
        private System.Windows.Forms.TextBox TextBoxNombreDeCapa;
        private System.Windows.Forms.Label LabelNombreProyecto;
        private System.Windows.Forms.CheckBox CheckBoxConservarCambiosDeUsuario;
        private System.Windows.Forms.PictureBox PictureBoxLogo;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Button ButtonEncendidaCapaDePozos;
        private System.Windows.Forms.Button ButtonEncendidaCapaDePozosEtiquetas;
        private System.Windows.Forms.Button ButtonEncendidaCapaDePozosNumeracion;
        private System.Windows.Forms.Button ButtonColorCapaDePozos;
        private System.Windows.Forms.Button ButtonColorCapaDePozosEtiquetas;
        private System.Windows.Forms.Button ButtonColorCapaDeTapas;
        private System.Windows.Forms.Button ButtonColorCapaDePozosNumeracion;
        private System.Windows.Forms.NumericUpDown NumericUpDownTranspCapaDePozos;
        private System.Windows.Forms.NumericUpDown NumericUpDownTranspCapaDePozosEtiquetas;
        private System.Windows.Forms.NumericUpDown NumericUpDownTranspCapaDePozosNumeracion;
        private System.Windows.Forms.Button ButtonTipoLineaCapaDeTapas;
        private System.Windows.Forms.Button ButtonGrosorLineaCapaDeTapas;
        private System.Windows.Forms.Button ButtonTipoLineaCapaDeCamaras;
        private System.Windows.Forms.Button ButtonGrosorLineaCapaDeCamaras;
        private System.Windows.Forms.Button ButtonTipoLineaCapaDeDren;
        private System.Windows.Forms.Button ButtonTipoLineaCapaDePozos;
        private System.Windows.Forms.Button ButtonGrosorLineaCapaDeDren;
        private System.Windows.Forms.Button ButtonGrosorLineaCapaDePozos;
        private System.Windows.Forms.Button ButtonTipoLineaCapaDeColector;
        private System.Windows.Forms.Button ButtonGrosorLineaCapaDeColector;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Button ButtonTipoLineaCapaDePozosEtiquetas;
        private System.Windows.Forms.Button ButtonGrosorLineaCapaDePozosEtiquetas;
    }
}
