/*
 * Exports a list of sanitary point flows to an Excel workbook. The static entry point first checks
 * that a COM class is registered for Excel, then asks for a destination path. It repeats the save
 * dialog until the chosen file either does not exist or is not reported locked. A new form
 * instance then copies the path, the list and the first item's Tramo into its fields, starts a
 * BackgroundWorker and shows itself modally. Those fields are the state shared with the worker
 * handler.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Excel = Microsoft.Office.Interop.Excel;
using BraroMex;
using static ZenviTo.FormularioParaIDF;
using static ZenviTo.FormularioParaGastosPuntualesSanitarios;
using static ZenviTo.MotorParaCalculoHidraulico;

namespace ZenviTo
{
    internal partial class GeneradorDeReportesEnExcel : Form
    {
        private Excel.Application Excel;
        private readonly TextProgressBar TextProgressBar;
        private readonly BackgroundWorker BackgroundWorker;

        private Exception Exception;
        private string Ruta;
        private Tramo Tramo;
        private EstacionClass Estacion;
        private List<GastoPuntualSanitario> GastosPuntualesSanitarios;
        private Cuenca Cuenca;
        private DrenajeUrbano DrenajeUrbano;
        private SistemaDeRegulacion SistemaDeRegulacion;

        private TableLayoutPanel TableLayoutPanel;
        private Button ButtonCancelar;
        private IContainer components = null;


        /// <summary>
        /// Returns the owning thread id of a window handle and writes the owning process id to the
        /// out parameter.
        /// </summary>
        [DllImport("user32.dll")]
        static extern uint GetWindowThreadProcessId(IntPtr hWnd, out uint lpdwProcessId);

        #region Custom Code

        private GeneradorDeReportesEnExcel()
        {
            // With this set to false, code on the worker thread can touch controls such as the
            // progress bar without an InvalidOperationException.
            CheckForIllegalCrossThreadCalls = false;
            InitializeComponent();


            TextProgressBar = new TextProgressBar
            {
                VisualMode = ProgressBarDisplayMode.TextOnly
            };

            // The progress bar is created in code and placed in cell (0,0), spanning three columns
            // of the table.
            TableLayoutPanel.Controls.Add(TextProgressBar, 0, 0);
            TableLayoutPanel.SetColumnSpan(TextProgressBar, 3);
            TextProgressBar.Dock = DockStyle.Fill;
            TextProgressBar.Location = new Point(3, 3);
            TextProgressBar.Size = new Size(463, 39);
            TextProgressBar.TabIndex = 2;


            BackgroundWorker = new BackgroundWorker();
            // Cancellation and progress reporting are enabled here, while the work handler itself
            // is attached by each report method.
            BackgroundWorker.WorkerSupportsCancellation = true;
            BackgroundWorker.WorkerReportsProgress = true;
        }


        internal static void ReporteDeGastosPuntualesSanitarios(List<GastoPuntualSanitario> GastosPuntualesSanitarios)
        {
            //Verificar si EXCEL está instalado
            Type Type = Type.GetTypeFromProgID("Excel.Application");
            // GetTypeFromProgID returns null when nothing is registered under that ProgID, so the
            // report stops before any dialog appears.
            if (Type == null)
            {
                MyMessageBox.Show("Reporte de Excel", "Es necesario tener instalado Office y Activado.", MyMessageBoxIcon.Warning);
                return;
            }
            //--------------------------------------------------------------------------------

            //Mostrar el SaveFileDialog para guardar el archivo
            SaveFileDialog SaveFileDialog = new SaveFileDialog();
            SaveFileDialog.Filter = "*.xlsx;|*.xlsx;|Todos los archivos(*.*)|*.*";
            SaveFileDialog.RestoreDirectory = true;
            SaveFileDialog.Title = "Guardar";
            bool IsLocked;
            // Only an existing file is checked for a lock, and cancelling the dialog in any round
            // returns without creating the form.
            do
            {
                IsLocked = false;
                SaveFileDialog.FileName = "Gastos Puntuales Sanitarios.xlsx";
                if (SaveFileDialog.ShowDialog() != DialogResult.OK) return;
                //Verificar si el archivo está siendo usado por otra app
                if (File.Exists(SaveFileDialog.FileName))
                {
                    IsLocked = new FileInfo(SaveFileDialog.FileName).IsLocked();
                    if (IsLocked) MyMessageBox.Show("Archivo", "No es posible sobreescribir el archivo ya que otra aplicación lo esta usando.", MyMessageBoxIcon.Error);
                }
            } while (IsLocked);

            GeneradorDeReportesEnExcel GeneradorDeReportesEnExcel = new GeneradorDeReportesEnExcel();
            GeneradorDeReportesEnExcel.ReporteDeGastosPuntualesSanitarios(SaveFileDialog.FileName, GastosPuntualesSanitarios);
        }


        private void ReporteDeGastosPuntualesSanitarios(string Ruta, List<GastoPuntualSanitario> GastosPuntualesSanitarios)
        {
            Text = "Reporte de Gastos Puntuales Sanitarios";

            this.Ruta = Ruta;
            // Only the first item's Tramo is kept, so an empty list throws
            // ArgumentOutOfRangeException here.
            this.Tramo = GastosPuntualesSanitarios[0].Tramo;
            this.GastosPuntualesSanitarios = GastosPuntualesSanitarios;

            // The handlers are attached before RunWorkerAsync. ShowDialog comes last, so the
            // caller blocks on the modal form while the work runs on a pool thread.
            BackgroundWorker.DoWork += ReporteDeGastosPuntualesSanitarios;
            BackgroundWorker.RunWorkerCompleted += BackgroundWorkerRunWorkerCompleted;
            BackgroundWorker.RunWorkerAsync();

            ShowDialog();
        }
        #endregion Custom Code
    }
}
