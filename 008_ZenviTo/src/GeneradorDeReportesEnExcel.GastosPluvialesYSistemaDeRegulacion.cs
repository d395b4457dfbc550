/*
 * Builds an Excel report for a regulation system. The static entry point checks that Excel is
 * registered and asks for an .xlsx path until the chosen file is not locked. It then creates a
 * form instance that stores the path and system in fields, starts its BackgroundWorker and shows
 * itself modally.
 */
using Microsoft.Office.Interop.Excel;
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using BraroMex;
using Excel = Microsoft.Office.Interop.Excel;

namespace ZenviTo
{
    partial class GeneradorDeReportesEnExcel : Form
    {
        internal static void ReporteDeGastosPuntualesPluviales(Tramo Tramo)
        {

        }

        internal static void ReporteSistemaDeRegulacion(SistemaDeRegulacion SistemaDeRegulacion)
        {
            // A null COM type for this ProgID means Excel is not registered, so nothing else runs.
            if (Type.GetTypeFromProgID("Excel.Application") == null)
            {
                MyMessageBox.Show("Reporte de Excel", "Es necesario tener instalado Office y Activado.", MyMessageBoxIcon.Warning);
                return;
            }

            var SaveFileDialog = new SaveFileDialog();
            {
                SaveFileDialog.Filter = "*.xlsx;|*.xlsx;|Todos los archivos(*.*)|*.*";
                SaveFileDialog.RestoreDirectory = true;
                SaveFileDialog.Title = "Guardar";
            }

            bool Abierto;
            do
            {
                // Reset on each pass, so only a locked existing file repeats the dialog;
                // cancelling returns.
                Abierto = false;
                SaveFileDialog.FileName = SistemaDeRegulacion.Sufijo + ".xlsx";
                if (SaveFileDialog.ShowDialog() != DialogResult.OK) return;
                if (File.Exists(SaveFileDialog.FileName))
                {
                    Abierto = new FileInfo(SaveFileDialog.FileName).IsLocked();
                    if (Abierto) MyMessageBox.Show("Archivo", "No es posible sobreescribir el archivo ya que otra aplicación lo esta usando.", MyMessageBoxIcon.Error);
                }
            } while (Abierto);

            new GeneradorDeReportesEnExcel().ReporteSistemaDeRegulacion(SaveFileDialog.FileName, SistemaDeRegulacion);
        }

        private void ReporteSistemaDeRegulacion(string Ruta, SistemaDeRegulacion SistemaDeRegulacion)
        {
            Text = "Reporte de Sistema de Regulación [" + SistemaDeRegulacion.Sufijo + "]";
            this.Ruta = Ruta;
            this.SistemaDeRegulacion = SistemaDeRegulacion;
            // The fields must be set first because the worker handler reads them.
            BackgroundWorker.DoWork += ReporteSistemaDeRegulacion;
            BackgroundWorker.RunWorkerCompleted += BackgroundWorkerRunWorkerCompleted;
            BackgroundWorker.RunWorkerAsync();
            // Blocks the caller while the worker runs on another thread.
            ShowDialog();
        }
    }
}
