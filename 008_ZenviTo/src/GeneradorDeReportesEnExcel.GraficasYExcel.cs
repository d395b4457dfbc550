/*
 * Builds Excel charts on a worksheet through Office interop, shuts down an Excel instance together
 * with its process, and handles the end of the background report job for this small Cancel-only
 * form. Each chart method takes the sheet's chart collection, adds an embedded chart of fixed
 * size, binds it to an A1 range, then sets type, titles, data labels and gridlines. LiberarExcel
 * closes and quits Excel, runs garbage collection, then kills whatever process owns the window
 * handle it captured first. When the worker finishes, the form either reports the stored error or
 * opens the file at Ruta, and then closes itself.
 */
using BraroMex;
using Microsoft.Office.Interop.Excel;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace ZenviTo
{
    partial class GeneradorDeReportesEnExcel : System.Windows.Forms.Form
    {
        #region Armado de Graficos
        /// <summary>
        /// Plots a marker-only scatter chart with no legend, at a fixed spot 400 points from the
        /// left and 200 from the top, sized 456.93 by 200.28 points.
        /// </summary>
        public void GenerarGraficaDeDispersion(Worksheet hoja, string Rango, int NumeroDeFilas, string TituloGrafico, string TituloX, string TituloY)
        {
            ChartObjects graficas = null;
            ChartObject grafica = null;
            Chart chart = null;
            Range CellsRange = null;
            var m = System.Reflection.Missing.Value;

            // Passing Type.Missing returns the sheet's whole ChartObjects collection rather than a
            // single chart.
            graficas = (Microsoft.Office.Interop.Excel.ChartObjects)hoja.ChartObjects(Type.Missing);
            // Arguments are left, top, width and height, in points.
            grafica = graficas.Add(400, 200, 456.93, 200.28);
            chart = grafica.Chart;
            CellsRange = hoja.get_Range(Rango);
            chart.SetSourceData(CellsRange, m);
            chart.ChartType = XlChartType.xlXYScatter;
            chart.HasTitle = true;
            chart.ChartTitle.Caption = TituloGrafico;
            chart.ApplyDataLabels(Microsoft.Office.Interop.Excel.XlDataLabelsType.xlDataLabelsShowValue, false, false, false, true, false, false, false, false, false);
            chart.SetSourceData(CellsRange, m);
            grafica.Chart.HasLegend = false;
            grafica.Chart.ShowDataLabelsOverMaximum = true;

            Axis YAxis = (Axis)chart.Axes(XlAxisType.xlValue, XlAxisGroup.xlPrimary);
            // On an XY chart the xlCategory axis is the horizontal X axis, so XAxis and YAxis line
            // up with TituloX and TituloY.
            Axis XAxis = (Axis)chart.Axes(XlAxisType.xlCategory, XlAxisGroup.xlPrimary);
            XAxis.HasMajorGridlines = true;
            YAxis.HasMajorGridlines = true;
            YAxis.HasTitle = true;
            YAxis.AxisTitle.Caption = TituloY;
            XAxis.HasTitle = true;
            XAxis.AxisTitle.Caption = TituloX;
        }
        /// <summary>
        /// Same layout as the scatter chart, but with smoothed lines, a visible legend and a
        /// caller-chosen position. Any failure goes to GALDANEX.WebService.SendException instead of
        /// reaching the caller, so a broken chart does not stop the rest of the report.
        /// </summary>
        private void GenerarGraficaDePuntos(Worksheet hoja, string Rango, int NumeroDeFilas, string TituloGrafico, string TituloX, string TituloY, double UbicacionX, double UbicacionY)
        {
            try
            {
                ChartObjects graficas = null;
                ChartObject grafica = null;
                Chart chart = null;
                Range CellsRange = null;
                var m = System.Reflection.Missing.Value;

                graficas = (Microsoft.Office.Interop.Excel.ChartObjects)hoja.ChartObjects(Type.Missing);
                grafica = graficas.Add(UbicacionX, UbicacionY, 456.93, 200.28);
                chart = grafica.Chart;
                CellsRange = hoja.get_Range(Rango);
                chart.SetSourceData(CellsRange, m);
                chart.ChartType = XlChartType.xlXYScatterSmooth;
                chart.HasTitle = true;
                chart.ChartTitle.Caption = TituloGrafico;
                chart.ApplyDataLabels(Microsoft.Office.Interop.Excel.XlDataLabelsType.xlDataLabelsShowValue, false, false, false, true, false, false, false, false, false);
                chart.SetSourceData(CellsRange, m);
                grafica.Chart.HasLegend = true;
                // Keeps the chart embedded as an object on the same sheet, named by hoja.Name.
                chart.Location(XlChartLocation.xlLocationAsObject, hoja.Name);
                grafica.Chart.ShowDataLabelsOverMaximum = true;
                Axis YAxis = (Axis)chart.Axes(XlAxisType.xlValue, XlAxisGroup.xlPrimary);
                Axis XAxis = (Axis)chart.Axes(XlAxisType.xlCategory, XlAxisGroup.xlPrimary);
                XAxis.HasMajorGridlines = true;
                YAxis.HasMajorGridlines = true;
                YAxis.HasTitle = true;
                YAxis.AxisTitle.Caption = TituloY;
                XAxis.HasTitle = true;
                XAxis.AxisTitle.Caption = TituloX;

            }
            catch (Exception Exception)
            {
                GALDANEX.WebService.SendException(System.Reflection.Assembly.GetExecutingAssembly(), Exception, this);
            }
        }
        #endregion

        #region Metodos Estaticos de Ayuda
        /// <summary>
        /// Gives relative A1 text without dollar signs, for example "B3" rather than "$B$3".
        /// </summary>
        private string RangeAddress(Range Range){return Range.Address[false, false, XlReferenceStyle.xlA1];}
        /// <summary>
        /// Rows and columns are 1-based, so Row 3, Column 2 yields "B3".
        /// </summary>
        private string CellAddress(Worksheet Worksheet, int Row, int Column) {return RangeAddress(Worksheet.Cells[Row, Column]);}
        private void LiberarExcel(Microsoft.Office.Interop.Excel.Application Excel)
        {
            if (Excel == null) return;
            // The window handle is read before Quit, while the application object can still be
            // queried, so the process can be found afterwards.
            var II = Excel.Application.Hwnd;
            Excel.Application.Workbooks.Close();
            Excel.Quit();
            Excel = null;
            // Two collect-and-wait rounds let objects released by finalizers in the first round be
            // reclaimed in the second.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();
            GC.WaitForPendingFinalizers();
            // The result is ignored; if Excel has already exited, no process is found and the call
            // just returns false.
            TryKillProcessByMainWindowHwnd(II);
        }
        /// <summary>
        /// Maps the window handle to its owning process and kills it. Returns false when the
        /// process id comes back as 0 or when Kill throws one of the listed exceptions.
        /// </summary>
        public static bool TryKillProcessByMainWindowHwnd(int hWnd)
        {
            UInt32 processId;
            GetWindowThreadProcessId((IntPtr)hWnd, out processId);
            if (processId == 0){return false;}
            try{Process.GetProcessById((int)processId).Kill();}
            catch (ArgumentException){return false;}
            catch (Win32Exception){return false;}
            catch (NotSupportedException){return false;}
            catch (InvalidOperationException){return false;}
            return true;
        }
        /// <summary>
        /// Throwing twin of TryKillProcessByMainWindowHwnd: an id of 0 raises ArgumentException,
        /// and errors from Kill propagate.
        /// </summary>
        public static void KillProcessByMainWindowHwnd(int hWnd)
        {
            UInt32 processId;
            GetWindowThreadProcessId((IntPtr)hWnd, out processId);
            if (processId == 0){throw new ArgumentException("Process has not been found by the given main window handle.", "hWnd");}
            Process.GetProcessById((int)processId).Kill();
        }
        #endregion

        #region Background Worker (Run Worker Completed/Cancelar)
        /// <summary>
        /// A stored Exception takes priority over cancellation. Only a run that finished without
        /// error and was not cancelled opens Ruta with its associated program, and the form closes
        /// in every case.
        /// </summary>
        private void BackgroundWorkerRunWorkerCompleted (Object Object,RunWorkerCompletedEventArgs RunWorkerCompletedEventArgs)
        {
            if (Exception != null) MyMessageBox.Show("Reporte en Excel", "Ocurrio un error durante la creación del Reporte." + MyMessageBox.NewLine + "Es posible que tu Instalación de Office no este Activa." + MyMessageBox.NewLine + "Por favor Revisa tu Instalación." + MyMessageBox.NewLineX2 + Exception.Message, MyMessageBoxIcon.Error);
            else if (!RunWorkerCompletedEventArgs.Cancelled) Process.Start(Ruta);
            Close();
        }
        /// <summary>
        /// CancelAsync only requests a stop; the form closes later, when the completed event fires.
        /// </summary>
        private void ButtonCancelarClick (Object Object, EventArgs EventArgs) { BackgroundWorker.CancelAsync();}
        #endregion

        #region Code Generated by the InitializeComponent Designer
        protected override void Dispose (bool disposing)
        {
            if (disposing && (components != null)) {components.Dispose();}
            base.Dispose (disposing);
        }
        /// <summary>
        /// Designer layout: the Cancel button sits in the middle cell of a three-by-three grid
        /// whose first two rows are 45 and 29 pixels high.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager (typeof (GeneradorDeReportesEnExcel));
            ButtonCancelar = new System.Windows.Forms.Button();
            TableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            TableLayoutPanel.SuspendLayout();
            this.SuspendLayout();

            ButtonCancelar.Dock = System.Windows.Forms.DockStyle.Fill;
            ButtonCancelar.Location = new System.Drawing.Point(157, 46);
            ButtonCancelar.Margin = new System.Windows.Forms.Padding(1);
            ButtonCancelar.Name = "ButtonCancelar";
            ButtonCancelar.Size = new System.Drawing.Size(154, 27);
            ButtonCancelar.TabIndex = 1;
            ButtonCancelar.Text = "Cancelar";
            ButtonCancelar.UseVisualStyleBackColor = true;
            ButtonCancelar.Click += new System.EventHandler(this.ButtonCancelarClick);

            TableLayoutPanel.ColumnCount = 3;
            TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33334F));
            TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33334F));
            TableLayoutPanel.Controls.Add(this.ButtonCancelar, 1, 1);
            TableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            TableLayoutPanel.Location = new System.Drawing.Point(7, 7);
            TableLayoutPanel.Name = "TableLayoutPanel";
            TableLayoutPanel.RowCount = 3;
            TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 45F));
            TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
            TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            TableLayoutPanel.Size = new System.Drawing.Size(469, 76);
            TableLayoutPanel.TabIndex = 2;

            AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            BackColor = System.Drawing.Color.White;
            ClientSize = new System.Drawing.Size(483, 90);
            Controls.Add(this.TableLayoutPanel);
            Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            Icon = ((System.Drawing.Icon) (resources.GetObject ("$this.Icon")));
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "GeneradorDeReportesEnExcel";
            Padding = new System.Windows.Forms.Padding(7);
            StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            Text = "GeneradorDeReportesEnExcel";
            TableLayoutPanel.ResumeLayout(false);
            ResumeLayout(false);
        }
        #endregion
    }
}
