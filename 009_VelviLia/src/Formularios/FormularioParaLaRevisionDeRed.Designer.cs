namespace VelviLia.Formularios
{
    partial class FormularioParaLaRevisionDeRed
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormularioParaLaRevisionDeRed));
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.ComboBoxNodos = new System.Windows.Forms.ComboBox();
            this.ComboBoxLineas = new System.Windows.Forms.ComboBox();
            this.ComboBoxTiempo = new System.Windows.Forms.ComboBox();
            this.ScrollBarTiempo = new System.Windows.Forms.HScrollBar();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.ButtonSiguiente = new System.Windows.Forms.Button();
            this.ButtonStop = new System.Windows.Forms.Button();
            this.ButtonRebobinar = new System.Windows.Forms.Button();
            this.ButtonAnterior = new System.Windows.Forms.Button();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel5 = new System.Windows.Forms.TableLayoutPanel();
            this.PictureBoxLineas_C1 = new System.Windows.Forms.PictureBox();
            this.PictureBoxLineas_C2 = new System.Windows.Forms.PictureBox();
            this.PictureBoxLineas_C3 = new System.Windows.Forms.PictureBox();
            this.PictureBoxLineas_C4 = new System.Windows.Forms.PictureBox();
            this.PictureBoxLineas_C5 = new System.Windows.Forms.PictureBox();
            this.tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
            this.LabelLineas_E1 = new System.Windows.Forms.Label();
            this.LabelLineas_E2 = new System.Windows.Forms.Label();
            this.LabelLineas_E3 = new System.Windows.Forms.Label();
            this.LabelLineas_E4 = new System.Windows.Forms.Label();
            this.GroupBoxLineas = new System.Windows.Forms.GroupBox();
            this.ButtonEditarLineas = new System.Windows.Forms.Button();
            this.LabelLineas_Unidad = new System.Windows.Forms.Label();
            this.GroupBoxNodos = new System.Windows.Forms.GroupBox();
            this.ButtonEditarNodos = new System.Windows.Forms.Button();
            this.LabelNodos_Unidades = new System.Windows.Forms.Label();
            this.tableLayoutPanel6 = new System.Windows.Forms.TableLayoutPanel();
            this.PictureBoxNodos_C1 = new System.Windows.Forms.PictureBox();
            this.PictureBoxNodos_C2 = new System.Windows.Forms.PictureBox();
            this.PictureBoxNodos_C3 = new System.Windows.Forms.PictureBox();
            this.PictureBoxNodos_C4 = new System.Windows.Forms.PictureBox();
            this.PictureBoxNodos_C5 = new System.Windows.Forms.PictureBox();
            this.tableLayoutPanel7 = new System.Windows.Forms.TableLayoutPanel();
            this.LabelNodos_E1 = new System.Windows.Forms.Label();
            this.LabelNodos_E2 = new System.Windows.Forms.Label();
            this.LabelNodos_E3 = new System.Windows.Forms.Label();
            this.LabelNodos_E4 = new System.Windows.Forms.Label();
            this.ButtonCerrar = new System.Windows.Forms.Button();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.ToolStripStatusLabelEsatdo = new System.Windows.Forms.ToolStripStatusLabel();
            this.ButtonRestaurar = new System.Windows.Forms.Button();
            this.tableLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.tableLayoutPanel5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PictureBoxLineas_C1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PictureBoxLineas_C2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PictureBoxLineas_C3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PictureBoxLineas_C4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PictureBoxLineas_C5)).BeginInit();
            this.tableLayoutPanel4.SuspendLayout();
            this.GroupBoxLineas.SuspendLayout();
            this.GroupBoxNodos.SuspendLayout();
            this.tableLayoutPanel6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PictureBoxNodos_C1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PictureBoxNodos_C2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PictureBoxNodos_C3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PictureBoxNodos_C4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PictureBoxNodos_C5)).BeginInit();
            this.tableLayoutPanel7.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 24.03561F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 75.96439F));
            this.tableLayoutPanel1.Controls.Add(this.label1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.label2, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.label3, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.ComboBoxNodos, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.ComboBoxLineas, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.ComboBoxTiempo, 1, 2);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(3, 3);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 4;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(337, 84);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label1.Location = new System.Drawing.Point(3, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(75, 27);
            this.label1.TabIndex = 0;
            this.label1.Text = "Nodos";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label2.Location = new System.Drawing.Point(3, 27);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(75, 27);
            this.label2.TabIndex = 1;
            this.label2.Text = "Líneas";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label3.Location = new System.Drawing.Point(3, 54);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(75, 27);
            this.label3.TabIndex = 2;
            this.label3.Text = "Tiempo";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // ComboBoxNodos
            // 
            this.ComboBoxNodos.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ComboBoxNodos.FormattingEnabled = true;
            this.ComboBoxNodos.Items.AddRange(new object[] {
            "Ocultar",
            "Cota",
            "Demanda Base",
            "Calidad Inicial",
            "Demanda",
            "Altura",
            "Presión",
            "Calidad"});
            this.ComboBoxNodos.Location = new System.Drawing.Point(84, 3);
            this.ComboBoxNodos.Name = "ComboBoxNodos";
            this.ComboBoxNodos.Size = new System.Drawing.Size(250, 21);
            this.ComboBoxNodos.TabIndex = 3;
            this.ComboBoxNodos.SelectedIndexChanged += new System.EventHandler(this.ComboBoxNodos_SelectedIndexChanged);
            // 
            // ComboBoxLineas
            // 
            this.ComboBoxLineas.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ComboBoxLineas.FormattingEnabled = true;
            this.ComboBoxLineas.Items.AddRange(new object[] {
            "Ocultar",
            "Longitud",
            "Diametro",
            "Rugosidad",
            "Coef. Flujo",
            "Coef. Pared",
            "Caudal",
            "Velocidad",
            "Pérd. Init.",
            "Factor Fricción",
            "Velocidad de Reación",
            "Calidad"});
            this.ComboBoxLineas.Location = new System.Drawing.Point(84, 30);
            this.ComboBoxLineas.Name = "ComboBoxLineas";
            this.ComboBoxLineas.Size = new System.Drawing.Size(250, 21);
            this.ComboBoxLineas.TabIndex = 4;
            this.ComboBoxLineas.SelectedIndexChanged += new System.EventHandler(this.ComboBoxLineas_SelectedIndexChanged);
            // 
            // ComboBoxTiempo
            // 
            this.ComboBoxTiempo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ComboBoxTiempo.FormattingEnabled = true;
            this.ComboBoxTiempo.Items.AddRange(new object[] {
            "0:00 Hrs",
            "1:00 Hrs",
            "2:00 Hrs",
            "3:00 Hrs",
            "4:00 Hrs",
            "5:00 Hrs",
            "6:00 Hrs",
            "7:00 Hrs",
            "8:00 Hrs",
            "9:00 Hrs",
            "10:00 Hrs",
            "11:00 Hrs",
            "12:00 Hrs",
            "13:00 Hrs",
            "14:00 Hrs",
            "15:00 Hrs",
            "16:00 Hrs",
            "17:00 Hrs",
            "18:00 Hrs",
            "19:00 Hrs",
            "20:00 Hrs",
            "21:00 Hrs",
            "22:00 Hrs",
            "23:00 Hrs",
            "24:00 Hrs"});
            this.ComboBoxTiempo.Location = new System.Drawing.Point(84, 57);
            this.ComboBoxTiempo.Name = "ComboBoxTiempo";
            this.ComboBoxTiempo.Size = new System.Drawing.Size(250, 21);
            this.ComboBoxTiempo.TabIndex = 5;
            this.ComboBoxTiempo.SelectedIndexChanged += new System.EventHandler(this.ComboBoxTiempo_SelectedIndexChanged);
            // 
            // ScrollBarTiempo
            // 
            this.ScrollBarTiempo.Dock = System.Windows.Forms.DockStyle.Top;
            this.ScrollBarTiempo.Enabled = false;
            this.ScrollBarTiempo.LargeChange = 1;
            this.ScrollBarTiempo.Location = new System.Drawing.Point(0, 90);
            this.ScrollBarTiempo.Maximum = 24;
            this.ScrollBarTiempo.Name = "ScrollBarTiempo";
            this.ScrollBarTiempo.Size = new System.Drawing.Size(344, 30);
            this.ScrollBarTiempo.TabIndex = 3;
            this.ScrollBarTiempo.Scroll += new System.Windows.Forms.ScrollEventHandler(this.ScrollBarTiempo_Scroll);
            // 
            // tableLayoutPanel3
            // 
            this.tableLayoutPanel3.ColumnCount = 4;
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel3.Controls.Add(this.ButtonSiguiente, 3, 0);
            this.tableLayoutPanel3.Controls.Add(this.ButtonStop, 2, 0);
            this.tableLayoutPanel3.Controls.Add(this.ButtonRebobinar, 0, 0);
            this.tableLayoutPanel3.Controls.Add(this.ButtonAnterior, 1, 0);
            this.tableLayoutPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel3.Location = new System.Drawing.Point(3, 123);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            this.tableLayoutPanel3.RowCount = 2;
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 0F));
            this.tableLayoutPanel3.Size = new System.Drawing.Size(338, 55);
            this.tableLayoutPanel3.TabIndex = 4;
            // 
            // ButtonSiguiente
            // 
            this.ButtonSiguiente.Dock = System.Windows.Forms.DockStyle.Top;
            this.ButtonSiguiente.Font = new System.Drawing.Font("Arial Narrow", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ButtonSiguiente.Location = new System.Drawing.Point(255, 3);
            this.ButtonSiguiente.Name = "ButtonSiguiente";
            this.ButtonSiguiente.Size = new System.Drawing.Size(80, 29);
            this.ButtonSiguiente.TabIndex = 6;
            this.ButtonSiguiente.Text = "►";
            this.ButtonSiguiente.UseVisualStyleBackColor = true;
            this.ButtonSiguiente.Click += new System.EventHandler(this.ButtonSiguiente_Click);
            // 
            // ButtonStop
            // 
            this.ButtonStop.Dock = System.Windows.Forms.DockStyle.Top;
            this.ButtonStop.Enabled = false;
            this.ButtonStop.Location = new System.Drawing.Point(171, 3);
            this.ButtonStop.Name = "ButtonStop";
            this.ButtonStop.Size = new System.Drawing.Size(78, 29);
            this.ButtonStop.TabIndex = 7;
            this.ButtonStop.Text = "■";
            this.ButtonStop.UseVisualStyleBackColor = true;
            this.ButtonStop.Click += new System.EventHandler(this.ButtonStop_Click);
            // 
            // ButtonRebobinar
            // 
            this.ButtonRebobinar.Dock = System.Windows.Forms.DockStyle.Top;
            this.ButtonRebobinar.Enabled = false;
            this.ButtonRebobinar.Font = new System.Drawing.Font("Arial Narrow", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ButtonRebobinar.Location = new System.Drawing.Point(3, 3);
            this.ButtonRebobinar.Name = "ButtonRebobinar";
            this.ButtonRebobinar.Size = new System.Drawing.Size(78, 29);
            this.ButtonRebobinar.TabIndex = 0;
            this.ButtonRebobinar.Text = "|◄";
            this.ButtonRebobinar.UseVisualStyleBackColor = true;
            this.ButtonRebobinar.Click += new System.EventHandler(this.ButtonRebobinar_Click);
            // 
            // ButtonAnterior
            // 
            this.ButtonAnterior.Dock = System.Windows.Forms.DockStyle.Top;
            this.ButtonAnterior.Font = new System.Drawing.Font("Arial Narrow", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ButtonAnterior.Location = new System.Drawing.Point(87, 3);
            this.ButtonAnterior.Name = "ButtonAnterior";
            this.ButtonAnterior.Size = new System.Drawing.Size(78, 29);
            this.ButtonAnterior.TabIndex = 5;
            this.ButtonAnterior.Text = "◄";
            this.ButtonAnterior.UseVisualStyleBackColor = true;
            this.ButtonAnterior.Click += new System.EventHandler(this.ButtonAnterior_Click);
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.ColumnCount = 1;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.Controls.Add(this.tableLayoutPanel1, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.tableLayoutPanel3, 0, 2);
            this.tableLayoutPanel2.Controls.Add(this.ScrollBarTiempo, 0, 1);
            this.tableLayoutPanel2.Location = new System.Drawing.Point(12, 12);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 3;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.Size = new System.Drawing.Size(344, 159);
            this.tableLayoutPanel2.TabIndex = 5;
            // 
            // tableLayoutPanel5
            // 
            this.tableLayoutPanel5.ColumnCount = 1;
            this.tableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel5.Controls.Add(this.PictureBoxLineas_C1, 0, 1);
            this.tableLayoutPanel5.Controls.Add(this.PictureBoxLineas_C2, 0, 2);
            this.tableLayoutPanel5.Controls.Add(this.PictureBoxLineas_C3, 0, 3);
            this.tableLayoutPanel5.Controls.Add(this.PictureBoxLineas_C4, 0, 4);
            this.tableLayoutPanel5.Controls.Add(this.PictureBoxLineas_C5, 0, 5);
            this.tableLayoutPanel5.Location = new System.Drawing.Point(6, 23);
            this.tableLayoutPanel5.Name = "tableLayoutPanel5";
            this.tableLayoutPanel5.RowCount = 6;
            this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel5.Size = new System.Drawing.Size(36, 100);
            this.tableLayoutPanel5.TabIndex = 0;
            // 
            // PictureBoxLineas_C1
            // 
            this.PictureBoxLineas_C1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PictureBoxLineas_C1.Location = new System.Drawing.Point(3, 3);
            this.PictureBoxLineas_C1.Name = "PictureBoxLineas_C1";
            this.PictureBoxLineas_C1.Size = new System.Drawing.Size(30, 14);
            this.PictureBoxLineas_C1.TabIndex = 0;
            this.PictureBoxLineas_C1.TabStop = false;
            // 
            // PictureBoxLineas_C2
            // 
            this.PictureBoxLineas_C2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PictureBoxLineas_C2.Location = new System.Drawing.Point(3, 23);
            this.PictureBoxLineas_C2.Name = "PictureBoxLineas_C2";
            this.PictureBoxLineas_C2.Size = new System.Drawing.Size(30, 14);
            this.PictureBoxLineas_C2.TabIndex = 1;
            this.PictureBoxLineas_C2.TabStop = false;
            // 
            // PictureBoxLineas_C3
            // 
            this.PictureBoxLineas_C3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PictureBoxLineas_C3.Location = new System.Drawing.Point(3, 43);
            this.PictureBoxLineas_C3.Name = "PictureBoxLineas_C3";
            this.PictureBoxLineas_C3.Size = new System.Drawing.Size(30, 14);
            this.PictureBoxLineas_C3.TabIndex = 2;
            this.PictureBoxLineas_C3.TabStop = false;
            // 
            // PictureBoxLineas_C4
            // 
            this.PictureBoxLineas_C4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PictureBoxLineas_C4.Location = new System.Drawing.Point(3, 63);
            this.PictureBoxLineas_C4.Name = "PictureBoxLineas_C4";
            this.PictureBoxLineas_C4.Size = new System.Drawing.Size(30, 14);
            this.PictureBoxLineas_C4.TabIndex = 3;
            this.PictureBoxLineas_C4.TabStop = false;
            // 
            // PictureBoxLineas_C5
            // 
            this.PictureBoxLineas_C5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PictureBoxLineas_C5.Location = new System.Drawing.Point(3, 83);
            this.PictureBoxLineas_C5.Name = "PictureBoxLineas_C5";
            this.PictureBoxLineas_C5.Size = new System.Drawing.Size(30, 14);
            this.PictureBoxLineas_C5.TabIndex = 4;
            this.PictureBoxLineas_C5.TabStop = false;
            // 
            // tableLayoutPanel4
            // 
            this.tableLayoutPanel4.ColumnCount = 1;
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel4.Controls.Add(this.LabelLineas_E1, 0, 0);
            this.tableLayoutPanel4.Controls.Add(this.LabelLineas_E2, 0, 1);
            this.tableLayoutPanel4.Controls.Add(this.LabelLineas_E3, 0, 2);
            this.tableLayoutPanel4.Controls.Add(this.LabelLineas_E4, 0, 3);
            this.tableLayoutPanel4.Location = new System.Drawing.Point(45, 33);
            this.tableLayoutPanel4.Name = "tableLayoutPanel4";
            this.tableLayoutPanel4.RowCount = 4;
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel4.Size = new System.Drawing.Size(86, 80);
            this.tableLayoutPanel4.TabIndex = 6;
            // 
            // LabelLineas_E1
            // 
            this.LabelLineas_E1.AutoSize = true;
            this.LabelLineas_E1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LabelLineas_E1.Location = new System.Drawing.Point(3, 0);
            this.LabelLineas_E1.Name = "LabelLineas_E1";
            this.LabelLineas_E1.Size = new System.Drawing.Size(80, 20);
            this.LabelLineas_E1.TabIndex = 0;
            this.LabelLineas_E1.Text = "-";
            this.LabelLineas_E1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // LabelLineas_E2
            // 
            this.LabelLineas_E2.AutoSize = true;
            this.LabelLineas_E2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LabelLineas_E2.Location = new System.Drawing.Point(3, 20);
            this.LabelLineas_E2.Name = "LabelLineas_E2";
            this.LabelLineas_E2.Size = new System.Drawing.Size(80, 20);
            this.LabelLineas_E2.TabIndex = 1;
            this.LabelLineas_E2.Text = "-";
            this.LabelLineas_E2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // LabelLineas_E3
            // 
            this.LabelLineas_E3.AutoSize = true;
            this.LabelLineas_E3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LabelLineas_E3.Location = new System.Drawing.Point(3, 40);
            this.LabelLineas_E3.Name = "LabelLineas_E3";
            this.LabelLineas_E3.Size = new System.Drawing.Size(80, 20);
            this.LabelLineas_E3.TabIndex = 2;
            this.LabelLineas_E3.Text = "-";
            this.LabelLineas_E3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // LabelLineas_E4
            // 
            this.LabelLineas_E4.AutoSize = true;
            this.LabelLineas_E4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LabelLineas_E4.Location = new System.Drawing.Point(3, 60);
            this.LabelLineas_E4.Name = "LabelLineas_E4";
            this.LabelLineas_E4.Size = new System.Drawing.Size(80, 20);
            this.LabelLineas_E4.TabIndex = 3;
            this.LabelLineas_E4.Text = "-";
            this.LabelLineas_E4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // GroupBoxLineas
            // 
            this.GroupBoxLineas.Controls.Add(this.ButtonEditarLineas);
            this.GroupBoxLineas.Controls.Add(this.LabelLineas_Unidad);
            this.GroupBoxLineas.Controls.Add(this.tableLayoutPanel5);
            this.GroupBoxLineas.Controls.Add(this.tableLayoutPanel4);
            this.GroupBoxLineas.Location = new System.Drawing.Point(12, 196);
            this.GroupBoxLineas.Name = "GroupBoxLineas";
            this.GroupBoxLineas.Size = new System.Drawing.Size(169, 141);
            this.GroupBoxLineas.TabIndex = 7;
            this.GroupBoxLineas.TabStop = false;
            this.GroupBoxLineas.Text = "Tuberias";
            // 
            // ButtonEditarLineas
            // 
            this.ButtonEditarLineas.BackgroundImage = global::VelviLia.Properties.Resources.editarM;
            this.ButtonEditarLineas.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ButtonEditarLineas.Font = new System.Drawing.Font("Microsoft Sans Serif", 6F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ButtonEditarLineas.Location = new System.Drawing.Point(131, 19);
            this.ButtonEditarLineas.Name = "ButtonEditarLineas";
            this.ButtonEditarLineas.Size = new System.Drawing.Size(34, 34);
            this.ButtonEditarLineas.TabIndex = 8;
            this.ButtonEditarLineas.UseVisualStyleBackColor = true;
            this.ButtonEditarLineas.Click += new System.EventHandler(this.ButtonEditarLineas_Click);
            // 
            // LabelLineas_Unidad
            // 
            this.LabelLineas_Unidad.AutoSize = true;
            this.LabelLineas_Unidad.Location = new System.Drawing.Point(48, 121);
            this.LabelLineas_Unidad.Name = "LabelLineas_Unidad";
            this.LabelLineas_Unidad.Size = new System.Drawing.Size(10, 13);
            this.LabelLineas_Unidad.TabIndex = 7;
            this.LabelLineas_Unidad.Text = "-";
            // 
            // GroupBoxNodos
            // 
            this.GroupBoxNodos.Controls.Add(this.ButtonEditarNodos);
            this.GroupBoxNodos.Controls.Add(this.LabelNodos_Unidades);
            this.GroupBoxNodos.Controls.Add(this.tableLayoutPanel6);
            this.GroupBoxNodos.Controls.Add(this.tableLayoutPanel7);
            this.GroupBoxNodos.Location = new System.Drawing.Point(187, 196);
            this.GroupBoxNodos.Name = "GroupBoxNodos";
            this.GroupBoxNodos.Size = new System.Drawing.Size(169, 141);
            this.GroupBoxNodos.TabIndex = 8;
            this.GroupBoxNodos.TabStop = false;
            this.GroupBoxNodos.Text = "Nodos";
            // 
            // ButtonEditarNodos
            // 
            this.ButtonEditarNodos.BackgroundImage = global::VelviLia.Properties.Resources.editarM;
            this.ButtonEditarNodos.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ButtonEditarNodos.Font = new System.Drawing.Font("Microsoft Sans Serif", 6F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ButtonEditarNodos.Location = new System.Drawing.Point(131, 19);
            this.ButtonEditarNodos.Name = "ButtonEditarNodos";
            this.ButtonEditarNodos.Size = new System.Drawing.Size(34, 34);
            this.ButtonEditarNodos.TabIndex = 8;
            this.ButtonEditarNodos.UseVisualStyleBackColor = true;
            this.ButtonEditarNodos.Click += new System.EventHandler(this.ButtonEditarNodos_Click);
            // 
            // LabelNodos_Unidades
            // 
            this.LabelNodos_Unidades.AutoSize = true;
            this.LabelNodos_Unidades.Location = new System.Drawing.Point(48, 121);
            this.LabelNodos_Unidades.Name = "LabelNodos_Unidades";
            this.LabelNodos_Unidades.Size = new System.Drawing.Size(10, 13);
            this.LabelNodos_Unidades.TabIndex = 7;
            this.LabelNodos_Unidades.Text = "-";
            // 
            // tableLayoutPanel6
            // 
            this.tableLayoutPanel6.ColumnCount = 1;
            this.tableLayoutPanel6.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel6.Controls.Add(this.PictureBoxNodos_C1, 0, 1);
            this.tableLayoutPanel6.Controls.Add(this.PictureBoxNodos_C2, 0, 2);
            this.tableLayoutPanel6.Controls.Add(this.PictureBoxNodos_C3, 0, 3);
            this.tableLayoutPanel6.Controls.Add(this.PictureBoxNodos_C4, 0, 4);
            this.tableLayoutPanel6.Controls.Add(this.PictureBoxNodos_C5, 0, 5);
            this.tableLayoutPanel6.Location = new System.Drawing.Point(6, 23);
            this.tableLayoutPanel6.Name = "tableLayoutPanel6";
            this.tableLayoutPanel6.RowCount = 6;
            this.tableLayoutPanel6.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel6.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel6.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel6.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel6.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel6.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel6.Size = new System.Drawing.Size(36, 100);
            this.tableLayoutPanel6.TabIndex = 0;
            // 
            // PictureBoxNodos_C1
            // 
            this.PictureBoxNodos_C1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PictureBoxNodos_C1.Location = new System.Drawing.Point(3, 3);
            this.PictureBoxNodos_C1.Name = "PictureBoxNodos_C1";
            this.PictureBoxNodos_C1.Size = new System.Drawing.Size(30, 14);
            this.PictureBoxNodos_C1.TabIndex = 0;
            this.PictureBoxNodos_C1.TabStop = false;
            // 
            // PictureBoxNodos_C2
            // 
            this.PictureBoxNodos_C2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PictureBoxNodos_C2.Location = new System.Drawing.Point(3, 23);
            this.PictureBoxNodos_C2.Name = "PictureBoxNodos_C2";
            this.PictureBoxNodos_C2.Size = new System.Drawing.Size(30, 14);
            this.PictureBoxNodos_C2.TabIndex = 1;
            this.PictureBoxNodos_C2.TabStop = false;
            // 
            // PictureBoxNodos_C3
            // 
            this.PictureBoxNodos_C3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PictureBoxNodos_C3.Location = new System.Drawing.Point(3, 43);
            this.PictureBoxNodos_C3.Name = "PictureBoxNodos_C3";
            this.PictureBoxNodos_C3.Size = new System.Drawing.Size(30, 14);
            this.PictureBoxNodos_C3.TabIndex = 2;
            this.PictureBoxNodos_C3.TabStop = false;
            // 
            // PictureBoxNodos_C4
            // 
            this.PictureBoxNodos_C4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PictureBoxNodos_C4.Location = new System.Drawing.Point(3, 63);
            this.PictureBoxNodos_C4.Name = "PictureBoxNodos_C4";
            this.PictureBoxNodos_C4.Size = new System.Drawing.Size(30, 14);
            this.PictureBoxNodos_C4.TabIndex = 3;
            this.PictureBoxNodos_C4.TabStop = false;
            // 
            // PictureBoxNodos_C5
            // 
            this.PictureBoxNodos_C5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PictureBoxNodos_C5.Location = new System.Drawing.Point(3, 83);
            this.PictureBoxNodos_C5.Name = "PictureBoxNodos_C5";
            this.PictureBoxNodos_C5.Size = new System.Drawing.Size(30, 14);
            this.PictureBoxNodos_C5.TabIndex = 4;
            this.PictureBoxNodos_C5.TabStop = false;
            // 
            // tableLayoutPanel7
            // 
            this.tableLayoutPanel7.ColumnCount = 1;
            this.tableLayoutPanel7.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel7.Controls.Add(this.LabelNodos_E1, 0, 0);
            this.tableLayoutPanel7.Controls.Add(this.LabelNodos_E2, 0, 1);
            this.tableLayoutPanel7.Controls.Add(this.LabelNodos_E3, 0, 2);
            this.tableLayoutPanel7.Controls.Add(this.LabelNodos_E4, 0, 3);
            this.tableLayoutPanel7.Location = new System.Drawing.Point(45, 33);
            this.tableLayoutPanel7.Name = "tableLayoutPanel7";
            this.tableLayoutPanel7.RowCount = 4;
            this.tableLayoutPanel7.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel7.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel7.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel7.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel7.Size = new System.Drawing.Size(86, 80);
            this.tableLayoutPanel7.TabIndex = 6;
            // 
            // LabelNodos_E1
            // 
            this.LabelNodos_E1.AutoSize = true;
            this.LabelNodos_E1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LabelNodos_E1.Location = new System.Drawing.Point(3, 0);
            this.LabelNodos_E1.Name = "LabelNodos_E1";
            this.LabelNodos_E1.Size = new System.Drawing.Size(80, 20);
            this.LabelNodos_E1.TabIndex = 0;
            this.LabelNodos_E1.Text = "-";
            this.LabelNodos_E1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // LabelNodos_E2
            // 
            this.LabelNodos_E2.AutoSize = true;
            this.LabelNodos_E2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LabelNodos_E2.Location = new System.Drawing.Point(3, 20);
            this.LabelNodos_E2.Name = "LabelNodos_E2";
            this.LabelNodos_E2.Size = new System.Drawing.Size(80, 20);
            this.LabelNodos_E2.TabIndex = 1;
            this.LabelNodos_E2.Text = "-";
            this.LabelNodos_E2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // LabelNodos_E3
            // 
            this.LabelNodos_E3.AutoSize = true;
            this.LabelNodos_E3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LabelNodos_E3.Location = new System.Drawing.Point(3, 40);
            this.LabelNodos_E3.Name = "LabelNodos_E3";
            this.LabelNodos_E3.Size = new System.Drawing.Size(80, 20);
            this.LabelNodos_E3.TabIndex = 2;
            this.LabelNodos_E3.Text = "-";
            this.LabelNodos_E3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // LabelNodos_E4
            // 
            this.LabelNodos_E4.AutoSize = true;
            this.LabelNodos_E4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LabelNodos_E4.Location = new System.Drawing.Point(3, 60);
            this.LabelNodos_E4.Name = "LabelNodos_E4";
            this.LabelNodos_E4.Size = new System.Drawing.Size(80, 20);
            this.LabelNodos_E4.TabIndex = 3;
            this.LabelNodos_E4.Text = "-";
            this.LabelNodos_E4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ButtonCerrar
            // 
            this.ButtonCerrar.Location = new System.Drawing.Point(281, 343);
            this.ButtonCerrar.Name = "ButtonCerrar";
            this.ButtonCerrar.Size = new System.Drawing.Size(75, 23);
            this.ButtonCerrar.TabIndex = 9;
            this.ButtonCerrar.Text = "Cerrar";
            this.ButtonCerrar.UseVisualStyleBackColor = true;
            this.ButtonCerrar.Click += new System.EventHandler(this.ButtonCerrar_Click);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripStatusLabelEsatdo});
            this.statusStrip1.Location = new System.Drawing.Point(0, 375);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(362, 22);
            this.statusStrip1.TabIndex = 10;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // ToolStripStatusLabelEsatdo
            // 
            this.ToolStripStatusLabelEsatdo.Name = "ToolStripStatusLabelEsatdo";
            this.ToolStripStatusLabelEsatdo.Size = new System.Drawing.Size(32, 17);
            this.ToolStripStatusLabelEsatdo.Text = "Listo";
            // 
            // ButtonRestaurar
            // 
            this.ButtonRestaurar.Location = new System.Drawing.Point(12, 343);
            this.ButtonRestaurar.Name = "ButtonRestaurar";
            this.ButtonRestaurar.Size = new System.Drawing.Size(75, 23);
            this.ButtonRestaurar.TabIndex = 11;
            this.ButtonRestaurar.Text = "Restaurar";
            this.ButtonRestaurar.UseVisualStyleBackColor = true;
            this.ButtonRestaurar.Click += new System.EventHandler(this.ButtonRestaurar_Click);
            // 
            // FormularioParaLaRevisionDeRed
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(362, 397);
            this.Controls.Add(this.ButtonRestaurar);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.ButtonCerrar);
            this.Controls.Add(this.GroupBoxNodos);
            this.Controls.Add(this.GroupBoxLineas);
            this.Controls.Add(this.tableLayoutPanel2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimizeBox = false;
            this.Name = "FormularioParaLaRevisionDeRed";
            this.Text = "Revisión";
            this.Load += new System.EventHandler(this.FormularioParaLaRevisionDeRed_Load);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.tableLayoutPanel3.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel5.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.PictureBoxLineas_C1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PictureBoxLineas_C2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PictureBoxLineas_C3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PictureBoxLineas_C4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PictureBoxLineas_C5)).EndInit();
            this.tableLayoutPanel4.ResumeLayout(false);
            this.tableLayoutPanel4.PerformLayout();
            this.GroupBoxLineas.ResumeLayout(false);
            this.GroupBoxLineas.PerformLayout();
            this.GroupBoxNodos.ResumeLayout(false);
            this.GroupBoxNodos.PerformLayout();
            this.tableLayoutPanel6.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.PictureBoxNodos_C1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PictureBoxNodos_C2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PictureBoxNodos_C3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PictureBoxNodos_C4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PictureBoxNodos_C5)).EndInit();
            this.tableLayoutPanel7.ResumeLayout(false);
            this.tableLayoutPanel7.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox ComboBoxNodos;
        private System.Windows.Forms.ComboBox ComboBoxLineas;
        private System.Windows.Forms.ComboBox ComboBoxTiempo;
        private System.Windows.Forms.HScrollBar ScrollBarTiempo;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        private System.Windows.Forms.Button ButtonRebobinar;
        private System.Windows.Forms.Button ButtonAnterior;
        private System.Windows.Forms.Button ButtonSiguiente;
        private System.Windows.Forms.Button ButtonStop;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel5;
        private System.Windows.Forms.PictureBox PictureBoxLineas_C2;
        private System.Windows.Forms.PictureBox PictureBoxLineas_C3;
        private System.Windows.Forms.PictureBox PictureBoxLineas_C4;
        private System.Windows.Forms.PictureBox PictureBoxLineas_C5;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel4;
        private System.Windows.Forms.Label LabelLineas_E1;
        private System.Windows.Forms.Label LabelLineas_E2;
        private System.Windows.Forms.Label LabelLineas_E3;
        private System.Windows.Forms.Label LabelLineas_E4;
        private System.Windows.Forms.GroupBox GroupBoxLineas;
        private System.Windows.Forms.Button ButtonEditarLineas;
        private System.Windows.Forms.Label LabelLineas_Unidad;
        private System.Windows.Forms.GroupBox GroupBoxNodos;
        private System.Windows.Forms.Button ButtonEditarNodos;
        private System.Windows.Forms.Label LabelNodos_Unidades;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel6;
        private System.Windows.Forms.PictureBox PictureBoxNodos_C1;
        private System.Windows.Forms.PictureBox PictureBoxNodos_C2;
        private System.Windows.Forms.PictureBox PictureBoxNodos_C3;
        private System.Windows.Forms.PictureBox PictureBoxNodos_C4;
        private System.Windows.Forms.PictureBox PictureBoxNodos_C5;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel7;
        private System.Windows.Forms.Label LabelNodos_E1;
        private System.Windows.Forms.Label LabelNodos_E2;
        private System.Windows.Forms.Label LabelNodos_E3;
        private System.Windows.Forms.Label LabelNodos_E4;
        private System.Windows.Forms.Button ButtonCerrar;
        private System.Windows.Forms.PictureBox PictureBoxLineas_C1;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel ToolStripStatusLabelEsatdo;
        private System.Windows.Forms.Button ButtonRestaurar;
    }
}
