/*
 * Shows a read-only grid summarizing, for each basin in a document, whether its precipitation
 * comes from a single station or from Thiessen polygons over a station cloud. The constructor adds
 * one row per basin and stores either the station or the basin in the Tag of the last column's
 * cell. The click handler reads that Tag back and uses its type to choose which Excel report or
 * detail dialog to open. The painting handler draws an Excel icon over the report column. Basins
 * with neither a station nor a station cloud get no row.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;




namespace ZenviTo
{
    internal class FormularioParaResumenDePrecipitaciones : Form
    {
        /// <summary>
        /// These indices follow the order passed to Columns.AddRange in InitializeComponent
        /// (Column1, Column2, Column5, Column3, Column4, Column6), not the numbers in the field
        /// names, so reordering that array silently breaks every lookup below.
        /// </summary>
        private const Int32 ColumnaCuenca = 0;
        private const Int32 ColumnaNubeDeEstaciones = 1;
        private const Int32 ColumnaEstaciones = 2;
        private const Int32 ColumnaMetodoDePrecipitacion = 3;
        private const Int32 ColumnaReporteExcel = 4;
        private const Int32 ColumnaInformacion = 5;
        private DataGridView DataGridViewResumen;
        private Button ButtonAceptar;
        private Button ButtonCancelar;
        private DataGridViewTextBoxColumn Column1;
        private DataGridViewTextBoxColumn Column2;
        private DataGridViewTextBoxColumn Column5;
        private DataGridViewTextBoxColumn Column3;
        private DataGridViewButtonColumn Column4;
        private DataGridViewButtonColumn Column6;
        private IContainer components = null;

        internal FormularioParaResumenDePrecipitaciones(Documento Documento)
        {
            InitializeComponent();
            // The station test comes first, so a basin that has both a station and a station cloud
            // is listed as a single-station row.
            foreach (Cuenca Cuenca in Documento.Cuencas.Values)
                if (Cuenca.Estacion != null)
                {
                    DataGridViewResumen.Rows.Add(Cuenca.Sufijo, Cuenca.Estacion.NubeDeEstaciones.Sufijo, Cuenca.Estacion.Nombre, "Por Estación", "E", "...");
                    // Rows.Add appends at the end, so the last row is the one just added and its
                    // cells can receive tooltips and the tag.
                    DataGridViewRow DataGridViewRow = DataGridViewResumen.Rows[DataGridViewResumen.Rows.Count - 1];
                    DataGridViewRow.Cells[ColumnaEstaciones].ToolTipText = Cuenca.Estacion.Clave + " - " + Cuenca.Estacion.Nombre;
                    DataGridViewRow.Cells[ColumnaReporteExcel].ToolTipText = "Reporte en Excel";
                    // The click handler tells the two row kinds apart only by this Tag's type: a
                    // station here, a basin in the other branch.
                    DataGridViewRow.Cells[ColumnaInformacion].Tag = Cuenca.Estacion;
                    DataGridViewRow.Cells[ColumnaInformacion].ToolTipText = "I-D-F";
                }
                else
                    if (Cuenca.NubeDeEstaciones != null)
                    {
                        // The stations column shows a count rather than a name, e.g. 3 for a basin
                        // covered by three influence areas, and the tooltip below lists the
                        // stations.
                        DataGridViewResumen.Rows.Add(Cuenca.Sufijo, Cuenca.NubeDeEstaciones.Sufijo, Cuenca.AreasDeInfluencia.Count, "Por Poligonos de Thiessen", "E", "...");
                        DataGridViewRow DataGridViewRow = DataGridViewResumen.Rows[DataGridViewResumen.Rows.Count - 1];
                        // Produces one line per influence area in the form "Clave - Nombre", taken
                        // from the station of each area's Thiessen polygon.
                        DataGridViewRow.Cells[ColumnaEstaciones].ToolTipText = String.Join(Environment.NewLine, Cuenca.AreasDeInfluencia.Values.ToList().Select(A => A.PoligonoDeThiessen.Estacion.Clave + " - " + A.PoligonoDeThiessen.Estacion.Nombre));
                        DataGridViewRow.Cells[ColumnaReporteExcel].ToolTipText = "Reporte en Excel";
                        DataGridViewRow.Cells[ColumnaInformacion].Tag = Cuenca;
                        DataGridViewRow.Cells[ColumnaInformacion].ToolTipText = "Áreas de Influencia";
                    }
        }

        private void DataGridViewResumenCellPainting(Object Object, DataGridViewCellPaintingEventArgs DataGridViewCellPaintingEventArgs)
        {
            // Header cells have row index -1 and are left to default painting, so the icon is
            // drawn only on data rows.
            if (DataGridViewCellPaintingEventArgs.RowIndex < 0)
                return;
            if (DataGridViewCellPaintingEventArgs.ColumnIndex == ColumnaReporteExcel)
            {
                Image I = Properties.Resources.excel_icono;
                // The default cell, including its button text, is painted first and the icon is
                // then stretched over the full cell bounds. Setting Handled stops the grid from
                // painting over the result.
                DataGridViewCellPaintingEventArgs.Paint(DataGridViewCellPaintingEventArgs.CellBounds, DataGridViewPaintParts.All);
                DataGridViewCellPaintingEventArgs.Graphics.DrawImage(I, DataGridViewCellPaintingEventArgs.CellBounds);
                DataGridViewCellPaintingEventArgs.Handled = true;
            }
        }

        private void DataGridViewResumenCellMouseClick(Object Object, DataGridViewCellMouseEventArgs DataGridViewCellMouseEventArgs)
        {
            if (DataGridViewCellMouseEventArgs.RowIndex < 0)
                return;
            DataGridViewRow DataGridViewRow = DataGridViewResumen.Rows[DataGridViewCellMouseEventArgs.RowIndex];
            switch (DataGridViewCellMouseEventArgs.ColumnIndex)
            {
                case ColumnaReporteExcel:
                    // Both columns read the Tag from the information cell, because the constructor
                    // sets no Tag on the report cell.
                    Object T = DataGridViewRow.Cells[ColumnaInformacion].Tag;
                    if (T is NubeDeEstaciones.Estacion Estacion)
                        GeneradorDeReportesEnExcel.ReporteDeEstacionHidrologica(Estacion);
                    else
                    {
                        // Any Tag that is not a station is cast to a basin. The constructor only
                        // ever stores these two kinds.
                        Cuenca Cuenca = T as Cuenca;
                        GeneradorDeReportesEnExcel.ReporteDePoligonosDeThiessen(Cuenca);
                    }
                    break;
                case ColumnaInformacion:
                    Object T1 = DataGridViewRow.Cells[ColumnaInformacion].Tag;
                    if (T1 is NubeDeEstaciones.Estacion Estacion1)
                    {
                        // Shown modally, so the summary grid cannot be used until this dialog
                        // closes.
                        FormularioParaIDF FormularioParaIDF = new FormularioParaIDF(Estacion1);
                        FormularioParaIDF.ShowDialog();
                    }
                    else
                    {
                        Cuenca Cuenca = T1 as Cuenca;
                        FormularioParaResumenDePrecipitacionesAreasDeInfluencia FormularioParaResumenDePrecipitacionesAreasDeInfluencia = new FormularioParaResumenDePrecipitacionesAreasDeInfluencia(Cuenca);
                        FormularioParaResumenDePrecipitacionesAreasDeInfluencia.ShowDialog();
                    }
                    break;
            }
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // InitializeComponent never assigns components, so with the code as shown this branch
            // does not run and only the base disposal takes effect.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle DataGridViewCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle DataGridViewCellStyle2 = new DataGridViewCellStyle();
            DataGridViewCellStyle DataGridViewCellStyle3 = new DataGridViewCellStyle();
            DataGridViewCellStyle DataGridViewCellStyle4 = new DataGridViewCellStyle();
            DataGridViewCellStyle DataGridViewCellStyle5 = new DataGridViewCellStyle();
            DataGridViewCellStyle DataGridViewCellStyle6 = new DataGridViewCellStyle();
            DataGridViewCellStyle DataGridViewCellStyle7 = new DataGridViewCellStyle();
            DataGridViewCellStyle DataGridViewCellStyle8 = new DataGridViewCellStyle();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FormularioParaResumenDePrecipitaciones));
            DataGridViewResumen = new DataGridView();
            Column1 = new DataGridViewTextBoxColumn();
            Column2 = new DataGridViewTextBoxColumn();
            Column5 = new DataGridViewTextBoxColumn();
            Column3 = new DataGridViewTextBoxColumn();
            Column4 = new DataGridViewButtonColumn();
            Column6 = new DataGridViewButtonColumn();
            ButtonAceptar = new Button();
            ButtonCancelar = new Button();
            ((ISupportInitialize)DataGridViewResumen).BeginInit();
            SuspendLayout();
            // 
            // DataGridViewResumen
            // 
            DataGridViewResumen.AllowUserToAddRows = false;
            DataGridViewResumen.AllowUserToDeleteRows = false;
            DataGridViewResumen.AllowUserToResizeColumns = false;
            DataGridViewResumen.AllowUserToResizeRows = false;
            DataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.MiddleCenter;
            DataGridViewCellStyle1.BackColor = SystemColors.Control;
            DataGridViewCellStyle1.Font = new Font("Microsoft Sans Serif", 9F);
            DataGridViewCellStyle1.ForeColor = SystemColors.WindowText;
            DataGridViewCellStyle1.SelectionBackColor = SystemColors.Highlight;
            DataGridViewCellStyle1.SelectionForeColor = SystemColors.HighlightText;
            DataGridViewCellStyle1.WrapMode = DataGridViewTriState.True;
            DataGridViewResumen.ColumnHeadersDefaultCellStyle = DataGridViewCellStyle1;
            DataGridViewResumen.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            DataGridViewResumen.Columns.AddRange(new DataGridViewColumn[] { Column1, Column2, Column5, Column3, Column4, Column6 });
            DataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleCenter;
            DataGridViewCellStyle2.BackColor = SystemColors.Window;
            DataGridViewCellStyle2.Font = new Font("Microsoft Sans Serif", 9F);
            DataGridViewCellStyle2.ForeColor = SystemColors.ControlText;
            DataGridViewCellStyle2.SelectionBackColor = SystemColors.Highlight;
            DataGridViewCellStyle2.SelectionForeColor = SystemColors.HighlightText;
            DataGridViewCellStyle2.WrapMode = DataGridViewTriState.False;
            DataGridViewResumen.DefaultCellStyle = DataGridViewCellStyle2;
            DataGridViewResumen.Location = new Point(7, 7);
            DataGridViewResumen.Name = "DataGridViewResumen";
            DataGridViewCellStyle3.Alignment = DataGridViewContentAlignment.MiddleCenter;
            DataGridViewCellStyle3.BackColor = SystemColors.Control;
            DataGridViewCellStyle3.Font = new Font("Microsoft Sans Serif", 9F);
            DataGridViewCellStyle3.ForeColor = SystemColors.WindowText;
            DataGridViewCellStyle3.SelectionBackColor = SystemColors.Highlight;
            DataGridViewCellStyle3.SelectionForeColor = SystemColors.HighlightText;
            DataGridViewCellStyle3.WrapMode = DataGridViewTriState.True;
            DataGridViewResumen.RowHeadersDefaultCellStyle = DataGridViewCellStyle3;
            DataGridViewResumen.RowHeadersVisible = false;
            DataGridViewCellStyle4.Alignment = DataGridViewContentAlignment.MiddleCenter;
            DataGridViewResumen.RowsDefaultCellStyle = DataGridViewCellStyle4;
            DataGridViewResumen.RowTemplate.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            DataGridViewResumen.ScrollBars = ScrollBars.Vertical;
            DataGridViewResumen.ShowCellErrors = false;
            DataGridViewResumen.ShowEditingIcon = false;
            DataGridViewResumen.ShowRowErrors = false;
            DataGridViewResumen.Size = new Size(667, 91);
            DataGridViewResumen.TabIndex = 0;
            DataGridViewResumen.CellMouseClick += DataGridViewResumenCellMouseClick;
            DataGridViewResumen.CellPainting += DataGridViewResumenCellPainting;
            // 
            // Column1
            // 
            DataGridViewCellStyle5.Alignment = DataGridViewContentAlignment.MiddleCenter;
            DataGridViewCellStyle5.BackColor = System.Drawing.Color.WhiteSmoke;
            DataGridViewCellStyle5.ForeColor = System.Drawing.Color.Black;
            Column1.DefaultCellStyle = DataGridViewCellStyle5;
            Column1.Frozen = true;
            Column1.HeaderText = "Cuenca";
            Column1.MinimumWidth = 100;
            Column1.Name = "Column1";
            Column1.ReadOnly = true;
            Column1.Resizable = DataGridViewTriState.False;
            Column1.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // Column2
            // 
            DataGridViewCellStyle6.Alignment = DataGridViewContentAlignment.MiddleCenter;
            DataGridViewCellStyle6.BackColor = System.Drawing.Color.WhiteSmoke;
            DataGridViewCellStyle6.ForeColor = System.Drawing.Color.Black;
            Column2.DefaultCellStyle = DataGridViewCellStyle6;
            Column2.Frozen = true;
            Column2.HeaderText = "Nube de Estaciones";
            Column2.MinimumWidth = 150;
            Column2.Name = "Column2";
            Column2.ReadOnly = true;
            Column2.Resizable = DataGridViewTriState.False;
            Column2.SortMode = DataGridViewColumnSortMode.NotSortable;
            Column2.Width = 150;
            // 
            // Column5
            // 
            DataGridViewCellStyle7.Alignment = DataGridViewContentAlignment.MiddleCenter;
            DataGridViewCellStyle7.BackColor = System.Drawing.Color.WhiteSmoke;
            DataGridViewCellStyle7.ForeColor = System.Drawing.Color.Black;
            Column5.DefaultCellStyle = DataGridViewCellStyle7;
            Column5.Frozen = true;
            Column5.HeaderText = "Estación(es)";
            Column5.MinimumWidth = 175;
            Column5.Name = "Column5";
            Column5.ReadOnly = true;
            Column5.Resizable = DataGridViewTriState.False;
            Column5.SortMode = DataGridViewColumnSortMode.NotSortable;
            Column5.Width = 175;
            // 
            // Column3
            // 
            Column3.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            DataGridViewCellStyle8.Alignment = DataGridViewContentAlignment.MiddleCenter;
            DataGridViewCellStyle8.BackColor = System.Drawing.Color.WhiteSmoke;
            DataGridViewCellStyle8.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Italic, GraphicsUnit.Point, 0);
            DataGridViewCellStyle8.ForeColor = System.Drawing.Color.Black;
            Column3.DefaultCellStyle = DataGridViewCellStyle8;
            Column3.HeaderText = "Método de Precipitación";
            Column3.MinimumWidth = 150;
            Column3.Name = "Column3";
            Column3.ReadOnly = true;
            Column3.Resizable = DataGridViewTriState.False;
            Column3.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // Column4
            // 
            Column4.HeaderText = "";
            Column4.MinimumWidth = 25;
            Column4.Name = "Column4";
            Column4.Resizable = DataGridViewTriState.False;
            Column4.Width = 25;
            // 
            // Column6
            // 
            Column6.HeaderText = "";
            Column6.MinimumWidth = 25;
            Column6.Name = "Column6";
            Column6.ReadOnly = true;
            Column6.Resizable = DataGridViewTriState.False;
            Column6.Width = 25;
            // 
            // ButtonAceptar
            // 
            ButtonAceptar.DialogResult = DialogResult.OK;
            ButtonAceptar.Location = new Point(468, 104);
            ButtonAceptar.Name = "ButtonAceptar";
            ButtonAceptar.Size = new Size(100, 34);
            ButtonAceptar.TabIndex = 1;
            ButtonAceptar.Text = "Aceptar";
            ButtonAceptar.UseVisualStyleBackColor = true;
            // 
            // ButtonCancelar
            // 
            ButtonCancelar.DialogResult = DialogResult.Cancel;
            ButtonCancelar.Location = new Point(574, 104);
            ButtonCancelar.Name = "ButtonCancelar";
            ButtonCancelar.Size = new Size(100, 34);
            ButtonCancelar.TabIndex = 2;
            ButtonCancelar.Text = "Cancelar";
            ButtonCancelar.UseVisualStyleBackColor = true;
            // 
            // FormularioParaResumenDePrecipitaciones
            // 
            AutoScaleDimensions = new SizeF(7F, 15F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = System.Drawing.Color.White;
            ClientSize = new Size(684, 146);
            Controls.Add(ButtonCancelar);
            Controls.Add(ButtonAceptar);
            Controls.Add(DataGridViewResumen);
            Font = new Font("Microsoft Sans Serif", 9F);
            Icon = (Icon)resources.GetObject("$this.Icon");
            MaximizeBox = false;
            MaximumSize = new Size(700, 185);
            MinimumSize = new Size(700, 185);
            Name = "FormularioParaResumenDePrecipitaciones";
            Padding = new Padding(7);
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Resumen de Métodos Precipitación";
            ((ISupportInitialize)DataGridViewResumen).EndInit();
            ResumeLayout(false);
        }
    }
}
