/*
 * Builds an Excel report for a hydrological station from either of two station types. Each public
 * static overload checks that Excel is registered, asks for a save path, and repeats the dialog
 * while an existing file at that path is locked. It then hands the path and station to a private
 * overload on a fresh form instance. That overload stores both values, starts the background
 * worker and shows the form modally while the report is produced.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace ZenviTo
{
    internal partial class GeneradorDeReportesEnExcel : Form
    {
        internal static void ReporteDeEstacionHidrologica(NubeDeEstaciones.Estacion Estacion)
        {
            // Excel is found by its COM ProgID, which gives null when it is not registered, so the
            // report stops before any dialog opens.
            Type officeType = Type.GetTypeFromProgID("Excel.Application");
            if (officeType == null)
            {
                BraroMex.MyMessageBox.Show("Reporte de Excel", "Es necesario tener instalado Office y Activado.", BraroMex.MyMessageBoxIcon.Stop);
                return;
            }

            SaveFileDialog Guardar = new()
            {
                Filter = "*.xlsx;|*.xlsx;|Todos los archivos(*.*)|*.*",
                RestoreDirectory = true,
                Title = "Guardar"
            };
            bool locked;
            do
            {
                locked = false;
                // The proposed name is reset on every pass, so after a locked-file error the
                // dialog suggests the station name again.
                Guardar.FileName = Estacion.Nombre + ".xlsx";
                // Cancelling at any pass ends the method without creating a report.
                if (Guardar.ShowDialog() != DialogResult.OK) return;

                if (System.IO.File.Exists(Guardar.FileName))
                {
                    // Only existing files are checked; a new path leaves locked false and ends the
                    // loop.
                    locked = new System.IO.FileInfo(Guardar.FileName).IsLocked();
                    if (locked) BraroMex.MyMessageBox.Show("Archivo", "No es posible sobreescribir el archivo ya que otra aplicación lo esta usando.", BraroMex.MyMessageBoxIcon.Error);
                }
            } while (locked);

            // A fresh form is created for each report, so the worker handlers below are attached
            // once per instance.
            new GeneradorDeReportesEnExcel().ReporteDeEstacionHidrologica(Guardar.FileName, Estacion);
        }

        internal static void ReporteDeEstacionHidrologica(FormularioParaIDF.EstacionClass Estacion)
        {
            Type officeType = Type.GetTypeFromProgID("Excel.Application");
            if (officeType == null)
            {
                BraroMex.MyMessageBox.Show("Reporte de Excel", "Es necesario tener instalado Office y Activado.", BraroMex.MyMessageBoxIcon.Stop);
                return;
            }

            SaveFileDialog Guardar = new()
            {
                Filter = "*.xlsx;|*.xlsx;|Todos los archivos(*.*)|*.*",
                RestoreDirectory = true,
                Title = "Guardar"
            };
            bool locked;
            do
            {
                locked = false;
                Guardar.FileName = Estacion.Nombre + ".xlsx";
                if (Guardar.ShowDialog() != DialogResult.OK) return;

                if (System.IO.File.Exists(Guardar.FileName))
                {
                    locked = new System.IO.FileInfo(Guardar.FileName).IsLocked();
                    if (locked) BraroMex.MyMessageBox.Show("Archivo", "No es posible sobreescribir el archivo ya que otra aplicación lo esta usando.", BraroMex.MyMessageBoxIcon.Error);
                }
            } while (locked);

            new GeneradorDeReportesEnExcel().ReporteDeEstacionHidrologica(Guardar.FileName, Estacion);
        }

        private void ReporteDeEstacionHidrologica(string Ruta, NubeDeEstaciones.Estacion Estacion)
        {
            Text = "Reporte de Estación Hidrológica [" + Estacion.Nombre + "]";
            this.Ruta = Ruta;
            // The cloud station is converted into the field's type with target-typed new, while
            // the other overload assigns its station directly.
            this.Estacion = new(Estacion);
            // The handler is the same-named overload whose signature matches the worker's DoWork
            // event.
            BackgroundWorker.DoWork += ReporteDeEstacionHidrologica;
            BackgroundWorker.RunWorkerCompleted += BackgroundWorkerRunWorkerCompleted;
            // The worker is started before ShowDialog, because ShowDialog blocks until the form
            // closes.
            BackgroundWorker.RunWorkerAsync();
            ShowDialog();
        }

        private void ReporteDeEstacionHidrologica(string Ruta, FormularioParaIDF.EstacionClass Estacion)
        {
            Text = "Reporte de Estación Hidrológica [" + Estacion.Nombre + "]";
            this.Ruta = Ruta;
            this.Estacion = Estacion;
            BackgroundWorker.DoWork += ReporteDeEstacionHidrologica;
            BackgroundWorker.RunWorkerCompleted += BackgroundWorkerRunWorkerCompleted;
            BackgroundWorker.RunWorkerAsync();
            ShowDialog();
        }
    }
}
