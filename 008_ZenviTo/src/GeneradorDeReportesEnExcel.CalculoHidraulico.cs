/*
 * Builds an Excel report of a hydraulic calculation for a drainage network. The static entry point
 * checks that Excel is registered and asks the user for a destination file that is not locked,
 * then hands off to a new instance of this form. That instance stores the path and network in
 * fields, attaches the background worker handlers and starts the worker. It then shows itself
 * modally and returns the path once the dialog closes. Null comes back when Excel is missing or
 * the save dialog is cancelled.
 */
using BraroMex;
using Microsoft.Office.Interop.Excel;
using static ZenviTo.MotorParaCalculoHidraulico;
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

namespace ZenviTo
{
    internal partial class GeneradorDeReportesEnExcel : Form
    {
        internal static string ReporteDeCalculoHidraulico(DrenajeUrbano DrenajeUrbano)
        {
            // GetTypeFromProgID returns null when no COM class is registered under that ProgID,
            // which is the test for an Office install.
            Type TypeApp = Type.GetTypeFromProgID("Excel.Application");
            if (TypeApp == null)
            {
                MyMessageBox.Show("Reporte de Excel", "Es necesario tener instalado Office y Activado.", MyMessageBoxIcon.Error);
                return null;
            }

            SaveFileDialog SaveFileDialog = new SaveFileDialog();
            SaveFileDialog.Filter = "*.xlsx;|*.xlsx;|Todos los archivos(*.*)|*.*";
            SaveFileDialog.RestoreDirectory = true;
            SaveFileDialog.Title = "Guardar";
            bool Vuelta;
            // This repeats only when the chosen file exists and is locked; the suggested name is
            // reset to the network suffix on each pass.
            do
            {
                Vuelta = false;
                SaveFileDialog.FileName = DrenajeUrbano.Red.Sufijo + ".xlsx";
                if (SaveFileDialog.ShowDialog() != DialogResult.OK) return null;
                if (File.Exists(SaveFileDialog.FileName))
                {
                    Vuelta = new FileInfo(SaveFileDialog.FileName).IsLocked();
                    if (Vuelta) MyMessageBox.Show("Archivo", "No es posible sobreescribir el archivo ya que otra aplicación lo esta usando.", MyMessageBoxIcon.Exclamation);
                }
            } while (Vuelta);

            return new GeneradorDeReportesEnExcel().ReporteDeCalculoHidraulico(SaveFileDialog.FileName, DrenajeUrbano);
        }
        private string ReporteDeCalculoHidraulico(string Ruta, DrenajeUrbano DrenajeUrbano)
        {
            Text = "Reporte de Calculo Hidráulico Red [" + DrenajeUrbano.Red.Sufijo + "]";
            // These are assigned before RunWorkerAsync, so they are already set when the DoWork
            // handler runs on the worker thread.
            this.Ruta = Ruta;
            this.DrenajeUrbano = DrenajeUrbano;
            // The handlers are attached once per instance, since the static method always creates
            // a new form.
            BackgroundWorker.DoWork += ReporteDeCalculoHidraulicoV2;
            BackgroundWorker.RunWorkerCompleted += BackgroundWorkerRunWorkerCompleted;

            BackgroundWorker.RunWorkerAsync();

            // The modal dialog blocks here while the worker runs, so the path is returned only
            // after the form closes.
            ShowDialog();

            return Ruta;
        }
    }
}
