using BraroMex;
using ZenviTo.Properties;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace ZenviTo {

    internal class FormularioParaCalculoHidraulicoCaracteristicasConstructivas : Form {

        private const int ColumnaDiametroNominal = 0;
        private const int ColumnaPendienteMinima = 1;
        private const int ColumnaE1 = 2;
        private const int ColumnaEspacioExterior = 3;
        private const int ColumnaE2 = 4;
        private const int ColumnaEspacioInterior = 5;
        private const int ColumnaPlantilla = 6;

        private Red Red;
        private BraroMex.Catalogos.Espesor Espesor;
        private DataGridView DataGridViewCaracteristicasConstructiva;
        private GroupBox GroupBoxDiametros;
        private Button ButtonAceptar;
        private Button ButtonReestablecer;
        private PictureBox PictureBoxEsquema;
        private DataGridViewTextBoxColumn Column1;
        private DataGridViewTextBoxColumn Column2;
        private DataGridViewTextBoxColumn Column3;
        private DataGridViewTextBoxColumn Column4;
        private DataGridViewTextBoxColumn Column5;
        private DataGridViewTextBoxColumn Column6;
        private DataGridViewTextBoxColumn Column7;
        private PictureBox PictureBoxAbrirEsquema;

        internal FormularioParaCalculoHidraulicoCaracteristicasConstructivas(Red Red, BraroMex.Catalogos.Espesor Espesor) {
            InitializeComponent();

            this.Red = Red;
            this.Espesor = Espesor;

            GroupBoxDiametros.Text = "Diámetros de " + Espesor.Serie.Material.Nombre + " " + Espesor.Serie.Nombre + " " + Espesor.Nombre;

            foreach (var Diametro in Espesor.Diametros) {
                DataGridViewCaracteristicasConstructiva.Rows.Add(
                    Diametro.DiametroNominal.ToString() + " " + BraroMex.Catalogos.Unidades[Diametro.Material.IndiceDeUnidad],
                    Red.BuscarPendienteMinima(Diametro.Clave).ToString("F"),
                    Red.BuscarEspacioExterior(Diametro.Clave).ToString("F"),
                    Diametro.DistanciaConPared.ToString("F"),
                    Red.BuscarEspacioInterior(Diametro.Clave).ToString("F"),
                    Diametro.DistanciaConTubo.ToString("F"),
                    Diametro.EspesorDePlantilla.ToString("F")
                );
                DataGridViewCaracteristicasConstructiva.Rows[DataGridViewCaracteristicasConstructiva.Rows.Count - 1].Cells[ColumnaDiametroNominal].Tag = Diametro;
                DataGridViewCaracteristicasConstructiva.Rows[DataGridViewCaracteristicasConstructiva.Rows.Count - 1].Cells[ColumnaDiametroNominal].Style.BackColor = System.Drawing.Color.LightGray;
                DataGridViewCaracteristicasConstructiva.Rows[DataGridViewCaracteristicasConstructiva.Rows.Count - 1].Cells[ColumnaEspacioExterior].Style.BackColor = System.Drawing.Color.LightGray;
                DataGridViewCaracteristicasConstructiva.Rows[DataGridViewCaracteristicasConstructiva.Rows.Count - 1].Cells[ColumnaEspacioInterior].Style.BackColor = System.Drawing.Color.LightGray;
                DataGridViewCaracteristicasConstructiva.Rows[DataGridViewCaracteristicasConstructiva.Rows.Count - 1].Cells[ColumnaPlantilla].Style.BackColor = System.Drawing.Color.LightGray;
            }
        }

        private void DataGridViewCaracteristicasConstructivaCellValueChanged(object Object, DataGridViewCellEventArgs DataGridViewCellEventArgs) {
            if (DataGridViewCellEventArgs.RowIndex < 0)
                return;

            int Fila = DataGridViewCellEventArgs.RowIndex;
            BraroMex.Catalogos.Diametro Diametro = DataGridViewCaracteristicasConstructiva.Rows[Fila].Cells[ColumnaDiametroNominal].Tag as BraroMex.Catalogos.Diametro;

            switch (DataGridViewCellEventArgs.ColumnIndex) {
                case ColumnaPendienteMinima: {
                    if (double.TryParse(Convert.ToString(DataGridViewCaracteristicasConstructiva.Rows[Fila].Cells[ColumnaPendienteMinima].Value), out double PendienteMinima)) {
                        if (Red.PendientesMinimas.ContainsKey(Diametro.Clave)) {
                            if (Diametro.PendienteMinima.EqualsByEpsilon(PendienteMinima, 1e-10))
                                Red.PendientesMinimas.Remove(Diametro.Clave);
                            else
                                Red.PendientesMinimas[Diametro.Clave] = PendienteMinima;
                        } else
                            Red.PendientesMinimas.Add(Diametro.Clave, PendienteMinima);
                        DataGridViewCaracteristicasConstructiva.Rows[Fila].Cells[ColumnaPendienteMinima].Value = PendienteMinima.ToString("F");
                    } else
                        DataGridViewCaracteristicasConstructiva.Rows[Fila].Cells[ColumnaPendienteMinima].Value = Red.BuscarPendienteMinima(Diametro.Clave).ToString("F");
                    break;
                }
                case ColumnaE1: {
                    if (double.TryParse(Convert.ToString(DataGridViewCaracteristicasConstructiva.Rows[Fila].Cells[ColumnaE1].Value), out double E1)) {
                        if (E1 < 0)
                            E1 = 0.01;
                        if (E1 > 10)
                            E1 = 10;
                        if (Red.EspaciosExteriores.ContainsKey(Diametro.Clave)) {
                            if (E1.EqualsByEpsilon(1, 1e-10))
                                Red.EspaciosExteriores.Remove(Diametro.Clave);
                            else
                                Red.EspaciosExteriores[Diametro.Clave] = E1;
                        } else
                            Red.EspaciosExteriores.Add(Diametro.Clave, E1);
                        DataGridViewCaracteristicasConstructiva.Rows[Fila].Cells[ColumnaE1].Value = E1.ToString("F");
                    } else
                        DataGridViewCaracteristicasConstructiva.Rows[Fila].Cells[ColumnaE1].Value = Red.BuscarEspacioExterior(Diametro.Clave).ToString("F");
                    break;
                }
                case ColumnaE2: {
                    if (double.TryParse(Convert.ToString(DataGridViewCaracteristicasConstructiva.Rows[Fila].Cells[ColumnaE2].Value), out double E2)) {
                        if (E2 < 0)
                            E2 = 0.01;
                        if (E2 > 10)
                            E2 = 10;
                        if (Red.EspaciosInteriores.ContainsKey(Diametro.Clave)) {
                            if (E2.EqualsByEpsilon(1, 1e-10))
                                Red.EspaciosInteriores.Remove(Diametro.Clave);
                            else
                                Red.EspaciosInteriores[Diametro.Clave] = E2;
                        } else
                            Red.EspaciosInteriores.Add(Diametro.Clave, E2);
                        DataGridViewCaracteristicasConstructiva.Rows[Fila].Cells[ColumnaE2].Value = E2.ToString("F");
                    } else
                        DataGridViewCaracteristicasConstructiva.Rows[Fila].Cells[ColumnaE2].Value = Red.BuscarEspacioInterior(Diametro.Clave).ToString("F");
                    break;
                }
            }
        }

        private void DataGridViewCaracteristicasConstructivaEditingControlShowing(object Object, DataGridViewEditingControlShowingEventArgs DataGridViewEditingControlShowingEventArgs) {
            DataGridViewEditingControlShowingEventArgs.Control.KeyPress += new KeyPressEventHandler((Control, KeyPressEventArgs) => {
                switch (DataGridViewCaracteristicasConstructiva.SelectedCells[0].ColumnIndex) {
                    case ColumnaPendienteMinima: {
                        if (!Char.IsNumber(KeyPressEventArgs.KeyChar) && KeyPressEventArgs.KeyChar != '.' && KeyPressEventArgs.KeyChar != (char) Keys.Back)
                            KeyPressEventArgs.Handled = true;
                        break;
                    }
                }
            });
        }

        private void ButtonReestablecerClick(object Object, EventArgs EventArgs) {
            Red.PendientesMinimas.Clear();
            Red.EspaciosExteriores.Clear();
            Red.EspaciosInteriores.Clear();
            DataGridViewCaracteristicasConstructiva.Rows.Clear();
            foreach (var Diametro in Espesor.Diametros) {
                DataGridViewCaracteristicasConstructiva.Rows.Add(
                    Diametro.DiametroNominal.ToString() + " " + BraroMex.Catalogos.Unidades[Diametro.Material.IndiceDeUnidad],
                    Diametro.PendienteMinima.ToString("F"),
                    1.ToString("F"),
                    Diametro.DistanciaConPared.ToString("F"),
                    1.ToString("F"),
                    Diametro.DistanciaConTubo.ToString("F"),
                    Diametro.EspesorDePlantilla.ToString("F")
                );
                DataGridViewCaracteristicasConstructiva.Rows[DataGridViewCaracteristicasConstructiva.Rows.Count - 1].Cells[ColumnaDiametroNominal].Tag = Diametro;
                DataGridViewCaracteristicasConstructiva.Rows[DataGridViewCaracteristicasConstructiva.Rows.Count - 1].Cells[ColumnaDiametroNominal].Style.BackColor = System.Drawing.Color.LightGray;
                DataGridViewCaracteristicasConstructiva.Rows[DataGridViewCaracteristicasConstructiva.Rows.Count - 1].Cells[ColumnaEspacioExterior].Style.BackColor = System.Drawing.Color.LightGray;
                DataGridViewCaracteristicasConstructiva.Rows[DataGridViewCaracteristicasConstructiva.Rows.Count - 1].Cells[ColumnaEspacioInterior].Style.BackColor = System.Drawing.Color.LightGray;
                DataGridViewCaracteristicasConstructiva.Rows[DataGridViewCaracteristicasConstructiva.Rows.Count - 1].Cells[ColumnaPlantilla].Style.BackColor = System.Drawing.Color.LightGray;
            }
        }

        private void PictureBoxAbrirEsquemaMouseHover(object sender, EventArgs e) {
            PictureBoxEsquema.Visible = true;
            PictureBoxEsquema.BringToFront();
        }

        private void PictureBoxAbrirEsquemaMouseLeave(object sender, EventArgs e) {
            PictureBoxEsquema.Visible = false;
        }

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormularioParaCalculoHidraulicoCaracteristicasConstructivas));
            this.DataGridViewCaracteristicasConstructiva = new System.Windows.Forms.DataGridView();
            this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column6 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column7 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.GroupBoxDiametros = new System.Windows.Forms.GroupBox();
            this.ButtonAceptar = new System.Windows.Forms.Button();
            this.ButtonReestablecer = new System.Windows.Forms.Button();
            this.PictureBoxAbrirEsquema = new System.Windows.Forms.PictureBox();
            this.PictureBoxEsquema = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.DataGridViewCaracteristicasConstructiva)).BeginInit();
            this.GroupBoxDiametros.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PictureBoxAbrirEsquema)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PictureBoxEsquema)).BeginInit();
            this.SuspendLayout();
            // 
            // DataGridViewCaracteristicasConstructiva
            // 
            this.DataGridViewCaracteristicasConstructiva.AllowUserToAddRows = false;
            this.DataGridViewCaracteristicasConstructiva.AllowUserToDeleteRows = false;
            this.DataGridViewCaracteristicasConstructiva.AllowUserToResizeColumns = false;
            this.DataGridViewCaracteristicasConstructiva.AllowUserToResizeRows = false;
            this.DataGridViewCaracteristicasConstructiva.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.DataGridViewCaracteristicasConstructiva.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.DataGridViewCaracteristicasConstructiva.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.DataGridViewCaracteristicasConstructiva.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column1,
            this.Column2,
            this.Column3,
            this.Column4,
            this.Column5,
            this.Column6,
            this.Column7});
            this.DataGridViewCaracteristicasConstructiva.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DataGridViewCaracteristicasConstructiva.Location = new System.Drawing.Point(3, 17);
            this.DataGridViewCaracteristicasConstructiva.MultiSelect = false;
            this.DataGridViewCaracteristicasConstructiva.Name = "DataGridViewCaracteristicasConstructiva";
            this.DataGridViewCaracteristicasConstructiva.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            this.DataGridViewCaracteristicasConstructiva.RowHeadersVisible = false;
            this.DataGridViewCaracteristicasConstructiva.RowTemplate.DefaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.DataGridViewCaracteristicasConstructiva.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.DataGridViewCaracteristicasConstructiva.ShowCellErrors = false;
            this.DataGridViewCaracteristicasConstructiva.ShowCellToolTips = false;
            this.DataGridViewCaracteristicasConstructiva.ShowEditingIcon = false;
            this.DataGridViewCaracteristicasConstructiva.ShowRowErrors = false;
            this.DataGridViewCaracteristicasConstructiva.Size = new System.Drawing.Size(488, 177);
            this.DataGridViewCaracteristicasConstructiva.TabIndex = 57;
            this.DataGridViewCaracteristicasConstructiva.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.DataGridViewCaracteristicasConstructivaCellValueChanged);
            this.DataGridViewCaracteristicasConstructiva.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.DataGridViewCaracteristicasConstructivaEditingControlShowing);
            // 
            // Column1
            // 
            this.Column1.FillWeight = 60F;
            this.Column1.HeaderText = "Diam.";
            this.Column1.MinimumWidth = 60;
            this.Column1.Name = "Column1";
            this.Column1.ReadOnly = true;
            this.Column1.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.Column1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Column1.ToolTipText = "Diámetro Nominal";
            this.Column1.Width = 60;
            // 
            // Column2
            // 
            this.Column2.FillWeight = 70F;
            this.Column2.HeaderText = "S Min.";
            this.Column2.MinimumWidth = 70;
            this.Column2.Name = "Column2";
            this.Column2.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.Column2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Column2.ToolTipText = "Pendiente Mínima";
            this.Column2.Width = 70;
            // 
            // Column3
            // 
            this.Column3.FillWeight = 50F;
            this.Column3.HeaderText = "e1";
            this.Column3.MinimumWidth = 50;
            this.Column3.Name = "Column3";
            this.Column3.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.Column3.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Column3.Width = 50;
            // 
            // Column4
            // 
            this.Column4.HeaderText = "Espacio Ext.";
            this.Column4.MinimumWidth = 90;
            this.Column4.Name = "Column4";
            this.Column4.ReadOnly = true;
            this.Column4.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.Column4.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Column4.Width = 90;
            // 
            // Column5
            // 
            this.Column5.FillWeight = 50F;
            this.Column5.HeaderText = "e2";
            this.Column5.MinimumWidth = 50;
            this.Column5.Name = "Column5";
            this.Column5.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.Column5.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Column5.Width = 50;
            // 
            // Column6
            // 
            this.Column6.HeaderText = "Espacio Int.";
            this.Column6.MinimumWidth = 90;
            this.Column6.Name = "Column6";
            this.Column6.ReadOnly = true;
            this.Column6.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.Column6.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Column6.Width = 90;
            // 
            // Column7
            // 
            this.Column7.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Column7.HeaderText = "Plantilla";
            this.Column7.MinimumWidth = 50;
            this.Column7.Name = "Column7";
            this.Column7.ReadOnly = true;
            this.Column7.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.Column7.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // GroupBoxDiametros
            // 
            this.GroupBoxDiametros.Controls.Add(this.PictureBoxEsquema);
            this.GroupBoxDiametros.Controls.Add(this.DataGridViewCaracteristicasConstructiva);
            this.GroupBoxDiametros.Location = new System.Drawing.Point(7, 7);
            this.GroupBoxDiametros.Margin = new System.Windows.Forms.Padding(0);
            this.GroupBoxDiametros.Name = "GroupBoxDiametros";
            this.GroupBoxDiametros.Size = new System.Drawing.Size(494, 197);
            this.GroupBoxDiametros.TabIndex = 58;
            this.GroupBoxDiametros.TabStop = false;
            this.GroupBoxDiametros.Text = "Diámetros";
            // 
            // ButtonAceptar
            // 
            this.ButtonAceptar.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.ButtonAceptar.Location = new System.Drawing.Point(401, 207);
            this.ButtonAceptar.Name = "ButtonAceptar";
            this.ButtonAceptar.Size = new System.Drawing.Size(100, 34);
            this.ButtonAceptar.TabIndex = 59;
            this.ButtonAceptar.Text = "Aceptar";
            this.ButtonAceptar.UseVisualStyleBackColor = true;
            // 
            // ButtonReestablecer
            // 
            this.ButtonReestablecer.Location = new System.Drawing.Point(47, 207);
            this.ButtonReestablecer.Name = "ButtonReestablecer";
            this.ButtonReestablecer.Size = new System.Drawing.Size(150, 34);
            this.ButtonReestablecer.TabIndex = 60;
            this.ButtonReestablecer.Text = "Reestablecer Valores";
            this.ButtonReestablecer.UseVisualStyleBackColor = true;
            this.ButtonReestablecer.Visible = false;
            this.ButtonReestablecer.Click += new System.EventHandler(this.ButtonReestablecerClick);
            // 
            // PictureBoxAbrirEsquema
            // 
            this.PictureBoxAbrirEsquema.BackgroundImage = global::ZenviTo.Properties.Resources.Apagada;
            this.PictureBoxAbrirEsquema.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.PictureBoxAbrirEsquema.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.PictureBoxAbrirEsquema.Cursor = System.Windows.Forms.Cursors.Help;
            this.PictureBoxAbrirEsquema.Location = new System.Drawing.Point(7, 207);
            this.PictureBoxAbrirEsquema.Name = "PictureBoxAbrirEsquema";
            this.PictureBoxAbrirEsquema.Size = new System.Drawing.Size(34, 34);
            this.PictureBoxAbrirEsquema.TabIndex = 62;
            this.PictureBoxAbrirEsquema.TabStop = false;
            this.PictureBoxAbrirEsquema.MouseLeave += new System.EventHandler(this.PictureBoxAbrirEsquemaMouseLeave);
            this.PictureBoxAbrirEsquema.MouseHover += new System.EventHandler(this.PictureBoxAbrirEsquemaMouseHover);
            // 
            // PictureBoxEsquema
            // 
            this.PictureBoxEsquema.BackColor = System.Drawing.Color.White;
            this.PictureBoxEsquema.BackgroundImage = global::ZenviTo.Properties.Resources.SecciónDeZanja;
            this.PictureBoxEsquema.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.PictureBoxEsquema.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.PictureBoxEsquema.Location = new System.Drawing.Point(174, 37);
            this.PictureBoxEsquema.Name = "PictureBoxEsquema";
            this.PictureBoxEsquema.Size = new System.Drawing.Size(317, 157);
            this.PictureBoxEsquema.TabIndex = 62;
            this.PictureBoxEsquema.TabStop = false;
            this.PictureBoxEsquema.Visible = false;
            // 
            // FormularioParaCalculoHidraulicoCaracteristicasConstructivas
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(509, 247);
            this.Controls.Add(this.PictureBoxAbrirEsquema);
            this.Controls.Add(this.ButtonReestablecer);
            this.Controls.Add(this.ButtonAceptar);
            this.Controls.Add(this.GroupBoxDiametros);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(525, 285);
            this.MinimumSize = new System.Drawing.Size(525, 285);
            this.Name = "FormularioParaCalculoHidraulicoCaracteristicasConstructivas";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Características Constructivas";
            ((System.ComponentModel.ISupportInitialize)(this.DataGridViewCaracteristicasConstructiva)).EndInit();
            this.GroupBoxDiametros.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.PictureBoxAbrirEsquema)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PictureBoxEsquema)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
