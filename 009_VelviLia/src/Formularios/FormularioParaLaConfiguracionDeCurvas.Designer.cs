namespace VelviLia.Formularios
{
     partial class FormularioParaLaConfiguracionDeCurvas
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

          #region Windows Form Designer generated code

          private void InitializeComponent()
          {
               System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea1 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
               System.Windows.Forms.DataVisualization.Charting.Legend legend1 = new System.Windows.Forms.DataVisualization.Charting.Legend();
               System.Windows.Forms.DataVisualization.Charting.Series series1 = new System.Windows.Forms.DataVisualization.Charting.Series();
               this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
               this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
               this.DataGridViewDatos = new System.Windows.Forms.DataGridView();
               this.Caudal = new System.Windows.Forms.DataGridViewTextBoxColumn();
               this.Altura = new System.Windows.Forms.DataGridViewTextBoxColumn();
               this.Grafica = new System.Windows.Forms.DataVisualization.Charting.Chart();
               this.panel1 = new System.Windows.Forms.Panel();
               this.ButtonAyuda = new System.Windows.Forms.Button();
               this.ButtonCancelar = new System.Windows.Forms.Button();
               this.ButtonAceptar = new System.Windows.Forms.Button();
               this.ButtonGuardar = new System.Windows.Forms.Button();
               this.ButtonCargar = new System.Windows.Forms.Button();
               this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
               this.groupBox1 = new System.Windows.Forms.GroupBox();
               this.TextBoxDescripcion = new System.Windows.Forms.TextBox();
               this.groupBox2 = new System.Windows.Forms.GroupBox();
               this.TextBoxEcuacion = new System.Windows.Forms.TextBox();
               this.groupBox4 = new System.Windows.Forms.GroupBox();
               this.TextBoxIDCurva = new System.Windows.Forms.TextBox();
               this.groupBox3 = new System.Windows.Forms.GroupBox();
               this.ComboBoxTipoDeCurva = new System.Windows.Forms.ComboBox();
               this.tableLayoutPanel1.SuspendLayout();
               this.tableLayoutPanel3.SuspendLayout();
               ((System.ComponentModel.ISupportInitialize)(this.DataGridViewDatos)).BeginInit();
               ((System.ComponentModel.ISupportInitialize)(this.Grafica)).BeginInit();
               this.panel1.SuspendLayout();
               this.tableLayoutPanel2.SuspendLayout();
               this.groupBox1.SuspendLayout();
               this.groupBox2.SuspendLayout();
               this.groupBox4.SuspendLayout();
               this.groupBox3.SuspendLayout();
               this.SuspendLayout();
               // 
               // tableLayoutPanel1
               // 
               this.tableLayoutPanel1.ColumnCount = 1;
               this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
               this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel3, 0, 1);
               this.tableLayoutPanel1.Controls.Add(this.panel1, 0, 2);
               this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel2, 0, 0);
               this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
               this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
               this.tableLayoutPanel1.Name = "tableLayoutPanel1";
               this.tableLayoutPanel1.RowCount = 3;
               this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
               this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
               this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
               this.tableLayoutPanel1.Size = new System.Drawing.Size(828, 424);
               this.tableLayoutPanel1.TabIndex = 0;
               // 
               // tableLayoutPanel3
               // 
               this.tableLayoutPanel3.ColumnCount = 2;
               this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 26.23377F));
               this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 73.76624F));
               this.tableLayoutPanel3.Controls.Add(this.DataGridViewDatos, 0, 0);
               this.tableLayoutPanel3.Controls.Add(this.Grafica, 1, 0);
               this.tableLayoutPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
               this.tableLayoutPanel3.Location = new System.Drawing.Point(3, 117);
               this.tableLayoutPanel3.Name = "tableLayoutPanel3";
               this.tableLayoutPanel3.RowCount = 1;
               this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
               this.tableLayoutPanel3.Size = new System.Drawing.Size(822, 262);
               this.tableLayoutPanel3.TabIndex = 1;
               // 
               // DataGridViewDatos
               // 
               this.DataGridViewDatos.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
               this.DataGridViewDatos.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
               this.DataGridViewDatos.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
               this.Caudal,
               this.Altura});
               this.DataGridViewDatos.Dock = System.Windows.Forms.DockStyle.Fill;
               this.DataGridViewDatos.Location = new System.Drawing.Point(3, 3);
               this.DataGridViewDatos.Name = "DataGridViewDatos";
               this.DataGridViewDatos.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
               this.DataGridViewDatos.RowHeadersVisible = false;
               this.DataGridViewDatos.Size = new System.Drawing.Size(209, 256);
               this.DataGridViewDatos.TabIndex = 5;
               this.DataGridViewDatos.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.DataGridViewDatos_CellEndEdit);
               this.DataGridViewDatos.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.DataGridViewDatos_EditingControlShowing);
               this.DataGridViewDatos.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.DataGridViewDatos_KeyPress);
               // 
               // Caudal
               // 
               this.Caudal.HeaderText = "Caudal";
               this.Caudal.Name = "Caudal";
               this.Caudal.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
               // 
               // Altura
               // 
               this.Altura.HeaderText = "Altura";
               this.Altura.Name = "Altura";
               this.Altura.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
               // 
               // Grafica
               // 
               chartArea1.Name = "ChartArea1";
               this.Grafica.ChartAreas.Add(chartArea1);
               this.Grafica.Dock = System.Windows.Forms.DockStyle.Fill;
               legend1.Name = "Legend1";
               this.Grafica.Legends.Add(legend1);
               this.Grafica.Location = new System.Drawing.Point(218, 3);
               this.Grafica.Name = "Grafica";
               series1.ChartArea = "ChartArea1";
               series1.Legend = "Legend1";
               series1.Name = "Series1";
               this.Grafica.Series.Add(series1);
               this.Grafica.Size = new System.Drawing.Size(601, 256);
               this.Grafica.TabIndex = 0;
               this.Grafica.Text = "chart1";
               // 
               // panel1
               // 
               this.panel1.Controls.Add(this.ButtonAyuda);
               this.panel1.Controls.Add(this.ButtonCancelar);
               this.panel1.Controls.Add(this.ButtonAceptar);
               this.panel1.Controls.Add(this.ButtonGuardar);
               this.panel1.Controls.Add(this.ButtonCargar);
               this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
               this.panel1.Location = new System.Drawing.Point(3, 385);
               this.panel1.Name = "panel1";
               this.panel1.Size = new System.Drawing.Size(822, 36);
               this.panel1.TabIndex = 2;
               // 
               // ButtonAyuda
               // 
               this.ButtonAyuda.Location = new System.Drawing.Point(703, 6);
               this.ButtonAyuda.Name = "ButtonAyuda";
               this.ButtonAyuda.Size = new System.Drawing.Size(75, 23);
               this.ButtonAyuda.TabIndex = 4;
               this.ButtonAyuda.Text = "Ayuda";
               this.ButtonAyuda.UseVisualStyleBackColor = true;
               this.ButtonAyuda.Click += new System.EventHandler(this.ButtonAyuda_Click);
               // 
               // ButtonCancelar
               // 
               this.ButtonCancelar.Location = new System.Drawing.Point(607, 6);
               this.ButtonCancelar.Name = "ButtonCancelar";
               this.ButtonCancelar.Size = new System.Drawing.Size(75, 23);
               this.ButtonCancelar.TabIndex = 3;
               this.ButtonCancelar.Text = "Cancelar";
               this.ButtonCancelar.UseVisualStyleBackColor = true;
               this.ButtonCancelar.Click += new System.EventHandler(this.ButtonCancelar_Click);
               // 
               // ButtonAceptar
               // 
               this.ButtonAceptar.Location = new System.Drawing.Point(510, 6);
               this.ButtonAceptar.Name = "ButtonAceptar";
               this.ButtonAceptar.Size = new System.Drawing.Size(75, 23);
               this.ButtonAceptar.TabIndex = 2;
               this.ButtonAceptar.Text = "Aceptar";
               this.ButtonAceptar.UseVisualStyleBackColor = true;
               this.ButtonAceptar.Click += new System.EventHandler(this.ButtonAceptar_Click);
               // 
               // ButtonGuardar
               // 
               this.ButtonGuardar.Location = new System.Drawing.Point(100, 6);
               this.ButtonGuardar.Name = "ButtonGuardar";
               this.ButtonGuardar.Size = new System.Drawing.Size(75, 23);
               this.ButtonGuardar.TabIndex = 1;
               this.ButtonGuardar.Text = "Guardar";
               this.ButtonGuardar.UseVisualStyleBackColor = true;
               this.ButtonGuardar.Click += new System.EventHandler(this.ButtonGuardar_Click);
               // 
               // ButtonCargar
               // 
               this.ButtonCargar.Location = new System.Drawing.Point(10, 6);
               this.ButtonCargar.Name = "ButtonCargar";
               this.ButtonCargar.Size = new System.Drawing.Size(75, 23);
               this.ButtonCargar.TabIndex = 0;
               this.ButtonCargar.Text = "Cargar...";
               this.ButtonCargar.UseVisualStyleBackColor = true;
               this.ButtonCargar.Click += new System.EventHandler(this.ButtonCargar_Click);
               // 
               // tableLayoutPanel2
               // 
               this.tableLayoutPanel2.ColumnCount = 2;
               this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 22.20779F));
               this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 77.79221F));
               this.tableLayoutPanel2.Controls.Add(this.groupBox1, 1, 0);
               this.tableLayoutPanel2.Controls.Add(this.groupBox2, 1, 1);
               this.tableLayoutPanel2.Controls.Add(this.groupBox4, 0, 0);
               this.tableLayoutPanel2.Controls.Add(this.groupBox3, 0, 1);
               this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
               this.tableLayoutPanel2.Location = new System.Drawing.Point(3, 3);
               this.tableLayoutPanel2.Name = "tableLayoutPanel2";
               this.tableLayoutPanel2.RowCount = 2;
               this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
               this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
               this.tableLayoutPanel2.Size = new System.Drawing.Size(822, 108);
               this.tableLayoutPanel2.TabIndex = 3;
               // 
               // groupBox1
               // 
               this.groupBox1.Controls.Add(this.TextBoxDescripcion);
               this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
               this.groupBox1.Location = new System.Drawing.Point(185, 3);
               this.groupBox1.Name = "groupBox1";
               this.groupBox1.Size = new System.Drawing.Size(634, 46);
               this.groupBox1.TabIndex = 0;
               this.groupBox1.TabStop = false;
               this.groupBox1.Text = "Descripción";
               // 
               // TextBoxDescripcion
               // 
               this.TextBoxDescripcion.Dock = System.Windows.Forms.DockStyle.Fill;
               this.TextBoxDescripcion.Location = new System.Drawing.Point(3, 16);
               this.TextBoxDescripcion.Name = "TextBoxDescripcion";
               this.TextBoxDescripcion.Size = new System.Drawing.Size(628, 20);
               this.TextBoxDescripcion.TabIndex = 2;
               // 
               // groupBox2
               // 
               this.groupBox2.Controls.Add(this.TextBoxEcuacion);
               this.groupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
               this.groupBox2.Location = new System.Drawing.Point(185, 55);
               this.groupBox2.Name = "groupBox2";
               this.groupBox2.Size = new System.Drawing.Size(634, 50);
               this.groupBox2.TabIndex = 1;
               this.groupBox2.TabStop = false;
               this.groupBox2.Text = "Ecuación";
               // 
               // TextBoxEcuacion
               // 
               this.TextBoxEcuacion.Dock = System.Windows.Forms.DockStyle.Fill;
               this.TextBoxEcuacion.Location = new System.Drawing.Point(3, 16);
               this.TextBoxEcuacion.Name = "TextBoxEcuacion";
               this.TextBoxEcuacion.Size = new System.Drawing.Size(628, 20);
               this.TextBoxEcuacion.TabIndex = 0;
               // 
               // groupBox4
               // 
               this.groupBox4.Controls.Add(this.TextBoxIDCurva);
               this.groupBox4.Dock = System.Windows.Forms.DockStyle.Fill;
               this.groupBox4.Location = new System.Drawing.Point(3, 3);
               this.groupBox4.Name = "groupBox4";
               this.groupBox4.Size = new System.Drawing.Size(176, 46);
               this.groupBox4.TabIndex = 3;
               this.groupBox4.TabStop = false;
               this.groupBox4.Text = "ID Curva";
               // 
               // TextBoxIDCurva
               // 
               this.TextBoxIDCurva.Dock = System.Windows.Forms.DockStyle.Fill;
               this.TextBoxIDCurva.Location = new System.Drawing.Point(3, 16);
               this.TextBoxIDCurva.Name = "TextBoxIDCurva";
               this.TextBoxIDCurva.Size = new System.Drawing.Size(170, 20);
               this.TextBoxIDCurva.TabIndex = 1;
               // 
               // groupBox3
               // 
               this.groupBox3.Controls.Add(this.ComboBoxTipoDeCurva);
               this.groupBox3.Dock = System.Windows.Forms.DockStyle.Fill;
               this.groupBox3.Location = new System.Drawing.Point(3, 55);
               this.groupBox3.Name = "groupBox3";
               this.groupBox3.Size = new System.Drawing.Size(176, 50);
               this.groupBox3.TabIndex = 2;
               this.groupBox3.TabStop = false;
               this.groupBox3.Text = "Tipo de Curva";
               // 
               // ComboBoxTipoDeCurva
               // 
               this.ComboBoxTipoDeCurva.Dock = System.Windows.Forms.DockStyle.Fill;
               this.ComboBoxTipoDeCurva.FormattingEnabled = true;
               this.ComboBoxTipoDeCurva.Items.AddRange(new object[] {
               "VOLUMEN",
               "BOMBA",
               "RENDIMIENTO",
               "PÉRDIDAS"});
               this.ComboBoxTipoDeCurva.Location = new System.Drawing.Point(3, 16);
               this.ComboBoxTipoDeCurva.Name = "ComboBoxTipoDeCurva";
               this.ComboBoxTipoDeCurva.Size = new System.Drawing.Size(170, 21);
               this.ComboBoxTipoDeCurva.TabIndex = 5;
               this.ComboBoxTipoDeCurva.SelectedIndexChanged += new System.EventHandler(this.ComboBoxTipoDeCurva_SelectedIndexChanged);
               // 
               // FormularioParaLaConfiguracionDeCurvas
               // 
               this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
               this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
               this.ClientSize = new System.Drawing.Size(828, 424);
               this.Controls.Add(this.tableLayoutPanel1);
               this.Name = "FormularioParaLaConfiguracionDeCurvas";
               this.Text = "FormularioParaLaConfiguracionDeCurvas";
               this.tableLayoutPanel1.ResumeLayout(false);
               this.tableLayoutPanel3.ResumeLayout(false);
               ((System.ComponentModel.ISupportInitialize)(this.DataGridViewDatos)).EndInit();
               ((System.ComponentModel.ISupportInitialize)(this.Grafica)).EndInit();
               this.panel1.ResumeLayout(false);
               this.tableLayoutPanel2.ResumeLayout(false);
               this.groupBox1.ResumeLayout(false);
               this.groupBox1.PerformLayout();
               this.groupBox2.ResumeLayout(false);
               this.groupBox2.PerformLayout();
               this.groupBox4.ResumeLayout(false);
               this.groupBox4.PerformLayout();
               this.groupBox3.ResumeLayout(false);
               this.ResumeLayout(false);

          }

          #endregion

          private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
          private System.Windows.Forms.ComboBox ComboBoxTipoDeCurva;
          private System.Windows.Forms.TextBox TextBoxEcuacion;
          private System.Windows.Forms.TextBox TextBoxIDCurva;
          private System.Windows.Forms.TextBox TextBoxDescripcion;
          private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
          private System.Windows.Forms.DataVisualization.Charting.Chart Grafica;
          private System.Windows.Forms.Panel panel1;
          private System.Windows.Forms.Button ButtonAyuda;
          private System.Windows.Forms.Button ButtonCancelar;
          private System.Windows.Forms.Button ButtonAceptar;
          private System.Windows.Forms.Button ButtonGuardar;
          private System.Windows.Forms.Button ButtonCargar;
          private System.Windows.Forms.GroupBox groupBox1;
          private System.Windows.Forms.GroupBox groupBox2;
          private System.Windows.Forms.GroupBox groupBox3;
          private System.Windows.Forms.GroupBox groupBox4;
          private System.Windows.Forms.DataGridView DataGridViewDatos;
          private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
          private System.Windows.Forms.DataGridViewTextBoxColumn Caudal;
          private System.Windows.Forms.DataGridViewTextBoxColumn Altura;
     }
}
