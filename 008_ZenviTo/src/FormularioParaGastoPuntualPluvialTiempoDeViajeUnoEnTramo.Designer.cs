using System.Drawing;
using System.Windows.Forms;

namespace ZenviTo
{
    public partial class FormularioParaGastoPuntualPluvialTiempoDeViajeUnoEnTramo : Form
    {
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null) components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormularioParaGastoPuntualPluvialTiempoDeViajeUnoEnTramo));
            ButtonAgregar = new Button();
            ButtonCancelar = new Button();
            ButtonAceptar = new Button();
            GroupBox = new GroupBox();
            tableLayoutPanel1 = new TableLayoutPanel();
            DataGridView = new RejillaDeDatos();
            label1 = new Label();
            CheckBoxKerbyHathaway = new CheckBox();
            CheckBoxFederalAviationAgency = new CheckBox();
            Column1 = new DataGridViewTextBoxColumn();
            Column2 = new DataGridViewButtonColumn();
            Column3 = new DataGridViewTextBoxColumn();
            Column4 = new DataGridViewTextBoxColumn();
            Column5 = new DataGridViewComboBoxColumn();
            Column6 = new DataGridViewTextBoxColumn();
            Column7 = new DataGridViewTextBoxColumn();
            Column8 = new DataGridViewButtonColumn();
            GroupBox.SuspendLayout();
            tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)DataGridView).BeginInit();
            SuspendLayout();
            // ButtonAgregar
            ButtonAgregar.AutoSize = true;
            ButtonAgregar.Location = new Point(7, 168);
            ButtonAgregar.Name = "ButtonAgregar";
            ButtonAgregar.Size = new Size(100, 34);
            ButtonAgregar.TabIndex = 7;
            ButtonAgregar.Text = "Agregar Cauce";
            ButtonAgregar.UseVisualStyleBackColor = true;
            ButtonAgregar.Click += ButtonAgregarClick;
            // ButtonCancelar
            ButtonCancelar.DialogResult = DialogResult.Cancel;
            ButtonCancelar.Location = new Point(513, 168);
            ButtonCancelar.Name = "ButtonCancelar";
            ButtonCancelar.Size = new Size(100, 34);
            ButtonCancelar.TabIndex = 6;
            ButtonCancelar.Text = "Cancelar";
            ButtonCancelar.UseVisualStyleBackColor = true;
            // ButtonAceptar
            ButtonAceptar.Location = new Point(407, 168);
            ButtonAceptar.Name = "ButtonAceptar";
            ButtonAceptar.Size = new Size(100, 34);
            ButtonAceptar.TabIndex = 5;
            ButtonAceptar.Text = "Aceptar";
            ButtonAceptar.UseVisualStyleBackColor = true;
            ButtonAceptar.Click += ButtonAceptarClick;
            // GroupBox
            GroupBox.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            GroupBox.Controls.Add(tableLayoutPanel1);
            GroupBox.Location = new Point(7, 7);
            GroupBox.Name = "GroupBox";
            GroupBox.Padding = new Padding(6);
            GroupBox.Size = new Size(606, 152);
            GroupBox.TabIndex = 4;
            GroupBox.TabStop = false;
            GroupBox.Text = "Superficie [XYZ]";
            // tableLayoutPanel1
            tableLayoutPanel1.ColumnCount = 3;
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 41.39785F));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 21.8638F));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 36.73835F));
            tableLayoutPanel1.Controls.Add(DataGridView, 0, 1);
            tableLayoutPanel1.Controls.Add(label1, 0, 0);
            tableLayoutPanel1.Controls.Add(CheckBoxKerbyHathaway, 1, 0);
            tableLayoutPanel1.Controls.Add(CheckBoxFederalAviationAgency, 2, 0);
            tableLayoutPanel1.Dock = DockStyle.Fill;
            tableLayoutPanel1.Location = new Point(6, 20);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 2;
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 29F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tableLayoutPanel1.Size = new Size(594, 126);
            tableLayoutPanel1.TabIndex = 4;
            // DataGridView
            DataGridView.AllowUserToAddRows = false;
            DataGridView.AllowUserToDeleteRows = false;
            DataGridView.AllowUserToResizeColumns = false;
            DataGridView.AllowUserToResizeRows = false;
            DataGridView.ClipboardCopyMode = DataGridViewClipboardCopyMode.Disable;
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            dataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = SystemColors.Control;
            dataGridViewCellStyle1.Font = new Font("Microsoft Sans Serif", 9F);
            dataGridViewCellStyle1.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = DataGridViewTriState.True;
            DataGridView.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            DataGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            DataGridView.Columns.AddRange(new DataGridViewColumn[] { Column1, Column2, Column3, Column4, Column5, Column6, Column7, Column8 });
            tableLayoutPanel1.SetColumnSpan(DataGridView, 3);
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = SystemColors.Window;
            dataGridViewCellStyle2.Font = new Font("Microsoft Sans Serif", 9F);
            dataGridViewCellStyle2.ForeColor = SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = DataGridViewTriState.False;
            DataGridView.DefaultCellStyle = dataGridViewCellStyle2;
            DataGridView.Dock = DockStyle.Fill;
            DataGridView.Location = new Point(3, 32);
            DataGridView.Name = "DataGridView";
            DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
            dataGridViewCellStyle3.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle3.BackColor = SystemColors.Control;
            dataGridViewCellStyle3.Font = new Font("Microsoft Sans Serif", 9F);
            dataGridViewCellStyle3.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = DataGridViewTriState.False;
            DataGridView.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            DataGridView.RowHeadersVisible = false;
            DataGridViewCellStyle dataGridViewCellStyle11 = new DataGridViewCellStyle();
            dataGridViewCellStyle11.Alignment = DataGridViewContentAlignment.MiddleCenter;
            DataGridView.RowsDefaultCellStyle = dataGridViewCellStyle11;
            DataGridView.RowTemplate.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            DataGridView.ScrollBars = ScrollBars.Vertical;
            DataGridView.ShowCellErrors = false;
            DataGridView.ShowEditingIcon = false;
            DataGridView.ShowRowErrors = false;
            DataGridView.Size = new Size(588, 91);
            DataGridView.TabIndex = 0;
            DataGridView.CellMouseClick += DataGridViewCellMouseClick;
            DataGridView.CellValueChanged += DataGridViewCellValueChanged;
            DataGridView.CurrentCellDirtyStateChanged += DataGridViewCurrentCellDirtyStateChanged;
            DataGridView.EditingControlShowing += DataGridViewEditingControlShowing;
            // label1
            label1.AutoSize = true;
            label1.Dock = DockStyle.Fill;
            label1.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Italic, GraphicsUnit.Point, 0);
            label1.Location = new Point(3, 0);
            label1.Name = "label1";
            label1.Size = new Size(239, 29);
            label1.TabIndex = 1;
            label1.Text = "Predominio del Flujo sobre el Terreno";
            label1.TextAlign = ContentAlignment.MiddleLeft;
            // CheckBoxKerbyHathaway
            CheckBoxKerbyHathaway.AutoSize = true;
            CheckBoxKerbyHathaway.Dock = DockStyle.Fill;
            CheckBoxKerbyHathaway.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Italic, GraphicsUnit.Point, 0);
            CheckBoxKerbyHathaway.Location = new Point(248, 3);
            CheckBoxKerbyHathaway.Name = "CheckBoxKerbyHathaway";
            CheckBoxKerbyHathaway.Size = new Size(123, 23);
            CheckBoxKerbyHathaway.TabIndex = 2;
            CheckBoxKerbyHathaway.Text = "Kerby Hathaway";
            CheckBoxKerbyHathaway.UseVisualStyleBackColor = true;
            CheckBoxKerbyHathaway.CheckedChanged += CheckBoxAlgoritmosCheckedChanged;
            // CheckBoxFederalAviationAgency
            CheckBoxFederalAviationAgency.AutoSize = true;
            CheckBoxFederalAviationAgency.Dock = DockStyle.Fill;
            CheckBoxFederalAviationAgency.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Italic, GraphicsUnit.Point, 0);
            CheckBoxFederalAviationAgency.Location = new Point(377, 3);
            CheckBoxFederalAviationAgency.Name = "CheckBoxFederalAviationAgency";
            CheckBoxFederalAviationAgency.Size = new Size(214, 23);
            CheckBoxFederalAviationAgency.TabIndex = 3;
            CheckBoxFederalAviationAgency.Text = "Federal Aviation Agency FAA";
            CheckBoxFederalAviationAgency.UseVisualStyleBackColor = true;
            CheckBoxFederalAviationAgency.CheckedChanged += CheckBoxAlgoritmosCheckedChanged;
            // Column1
            Column1.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            DataGridViewCellStyle dataGridViewCellStyle4 = new DataGridViewCellStyle();
            dataGridViewCellStyle4.Alignment = DataGridViewContentAlignment.MiddleCenter;
            Column1.DefaultCellStyle = dataGridViewCellStyle4;
            Column1.Frozen = true;
            Column1.HeaderText = "L (m)";
            Column1.MinimumWidth = 75;
            Column1.Name = "Column1";
            Column1.Resizable = DataGridViewTriState.False;
            Column1.ToolTipText = "Longitud";
            Column1.Width = 75;
            // Column2
            Column2.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            Column2.Frozen = true;
            Column2.HeaderText = "";
            Column2.MinimumWidth = 25;
            Column2.Name = "Column2";
            Column2.Resizable = DataGridViewTriState.False;
            Column2.ToolTipText = "Seleccionar Cauce";
            Column2.Width = 25;
            // Column3
            Column3.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            DataGridViewCellStyle dataGridViewCellStyle5 = new DataGridViewCellStyle();
            dataGridViewCellStyle5.Alignment = DataGridViewContentAlignment.MiddleLeft;
            Column3.DefaultCellStyle = dataGridViewCellStyle5;
            Column3.Frozen = true;
            Column3.HeaderText = "∆H (m)";
            Column3.MinimumWidth = 75;
            Column3.Name = "Column3";
            Column3.Resizable = DataGridViewTriState.False;
            Column3.ToolTipText = "Inclinación";
            Column3.Width = 75;
            // Column4
            Column4.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            DataGridViewCellStyle dataGridViewCellStyle6 = new DataGridViewCellStyle();
            dataGridViewCellStyle6.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle6.BackColor = Color.WhiteSmoke;
            dataGridViewCellStyle6.ForeColor = Color.Black;
            Column4.DefaultCellStyle = dataGridViewCellStyle6;
            Column4.Frozen = true;
            Column4.HeaderText = "S (m/m)";
            Column4.MinimumWidth = 85;
            Column4.Name = "Column4";
            Column4.ReadOnly = true;
            Column4.Resizable = DataGridViewTriState.False;
            Column4.ToolTipText = "Pendiente";
            Column4.Width = 85;
            // Column5
            Column5.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            DataGridViewCellStyle dataGridViewCellStyle7 = new DataGridViewCellStyle();
            dataGridViewCellStyle7.Alignment = DataGridViewContentAlignment.MiddleCenter;
            Column5.DefaultCellStyle = dataGridViewCellStyle7;
            Column5.DisplayStyle = DataGridViewComboBoxDisplayStyle.ComboBox;
            Column5.FlatStyle = FlatStyle.Flat;
            Column5.HeaderText = "Superficie";
            Column5.Items.AddRange(new object[] { "Pavimentos Lisos", "Concreto", "Suelo Compacto", "Terreno Rugoso", "Césped Disperso", "Césped Moderado", "Césped Denso", "Pasto Denso", "Pasto Bermuda", "Bosque Maderable" });
            Column5.MinimumWidth = 100;
            Column5.Name = "Column5";
            Column5.Resizable = DataGridViewTriState.True;
            Column5.ToolTipText = "Terreno";
            // Column6
            Column6.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            DataGridViewCellStyle dataGridViewCellStyle8 = new DataGridViewCellStyle();
            dataGridViewCellStyle8.Alignment = DataGridViewContentAlignment.MiddleCenter;
            Column6.DefaultCellStyle = dataGridViewCellStyle8;
            Column6.HeaderText = "Nr (Adim)";
            Column6.MinimumWidth = 85;
            Column6.Name = "Column6";
            Column6.Resizable = DataGridViewTriState.False;
            Column6.ToolTipText = "Número de Rugosidad";
            Column6.Width = 85;
            // Column7
            Column7.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            DataGridViewCellStyle dataGridViewCellStyle9 = new DataGridViewCellStyle();
            dataGridViewCellStyle9.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle9.BackColor = Color.WhiteSmoke;
            dataGridViewCellStyle9.ForeColor = Color.Black;
            Column7.DefaultCellStyle = dataGridViewCellStyle9;
            Column7.HeaderText = "Tv (min)";
            Column7.MinimumWidth = 75;
            Column7.Name = "Column7";
            Column7.ReadOnly = true;
            Column7.Resizable = DataGridViewTriState.False;
            Column7.ToolTipText = "Tiempo de Viaje";
            Column7.Width = 76;
            // Column8
            Column8.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            DataGridViewCellStyle dataGridViewCellStyle10 = new DataGridViewCellStyle();
            dataGridViewCellStyle10.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle10.BackColor = Color.Red;
            dataGridViewCellStyle10.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            dataGridViewCellStyle10.ForeColor = Color.White;
            dataGridViewCellStyle10.SelectionBackColor = Color.Red;
            dataGridViewCellStyle10.SelectionForeColor = Color.White;
            Column8.DefaultCellStyle = dataGridViewCellStyle10;
            Column8.FlatStyle = FlatStyle.Flat;
            Column8.HeaderText = "";
            Column8.MinimumWidth = 25;
            Column8.Name = "Column8";
            Column8.ReadOnly = true;
            Column8.Resizable = DataGridViewTriState.False;
            Column8.ToolTipText = "Eliminar";
            Column8.Width = 25;
            // FormularioParaGastoPuntualPluvialTiempoDeViajeUnoEnTramo
            AutoScaleDimensions = new SizeF(7F, 15F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.White;
            ClientSize = new Size(624, 207);
            Controls.Add(ButtonAgregar);
            Controls.Add(ButtonCancelar);
            Controls.Add(ButtonAceptar);
            Controls.Add(GroupBox);
            Font = new Font("Microsoft Sans Serif", 9F);
            Icon = ((Icon)(resources.GetObject("$this.Icon")));
            MaximizeBox = false;
            MaximumSize = new Size(640, 245);
            MinimumSize = new Size(640, 245);
            Name = "FormularioParaGastoPuntualPluvialTiempoDeViajeUnoEnTramo";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Tiempo de Viaje Uno";
            GroupBox.ResumeLayout(false);
            tableLayoutPanel1.ResumeLayout(false);
            tableLayoutPanel1.PerformLayout();
            (DataGridView as System.ComponentModel.ISupportInitialize).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        private System.ComponentModel.IContainer components = null;
        private Button ButtonAgregar;
        private Button ButtonCancelar;
        private Button ButtonAceptar;
        private GroupBox GroupBox;
        private TableLayoutPanel tableLayoutPanel1;
        private RejillaDeDatos DataGridView;
        private Label label1;
        private CheckBox CheckBoxKerbyHathaway;
        private CheckBox CheckBoxFederalAviationAgency;
        private DataGridViewTextBoxColumn Column1;
        private DataGridViewButtonColumn Column2;
        private DataGridViewTextBoxColumn Column3;
        private DataGridViewTextBoxColumn Column4;
        private DataGridViewComboBoxColumn Column5;
        private DataGridViewTextBoxColumn Column6;
        private DataGridViewTextBoxColumn Column7;
        private DataGridViewButtonColumn Column8;
    }
}
