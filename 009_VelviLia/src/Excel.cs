/*
 * Exports a system to Excel. The user picks a target file until it is unlocked. An embedded
 * template is copied to the temp folder and opened through a late-bound Excel instance. The
 * connection and pipe sheets are filled, then the workbook is saved to the chosen path and the
 * file is opened. The running string T holds the last step reached and goes with any exception to
 * the error handler.
 */
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.LayerManager;
using Autodesk.AutoCAD.Runtime;
using GALDANEXCommon;
using MileLio;
using MileLio.SPE.ElementosFisicos;
using ZennoZa.Elementos;
using Microsoft.CSharp;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace VelviLia
{
    public partial class Excel
    {
        private bool GenerarVolumenesDeObra;
        private Sistema SP;

        internal Excel(bool GenerarVolumenesDeObra, Sistema SP)
        {
            this.SP = SP;
            this.GenerarVolumenesDeObra = GenerarVolumenesDeObra;
        }
        #region Crear excel
        internal void CrearExcel()
        {
            // Each assignment to T marks progress, so an error report shows how far the export
            // got.
            string T = "0";
            SaveFileDialog sfd = new SaveFileDialog
            {
                Filter = "*.xlsx;|*.xlsx;|Todos los archivos(*.*)|*.*",
                RestoreDirectory = true,
                Title = "Guardar",
                FileName = SP.Nombre,
            };
            bool IsLocked = true;
            do
            {
                T = "1";
                IsLocked = false;
                // Cancelling the dialog leaves before any template or Excel work starts.
                if (sfd.ShowDialog() != DialogResult.OK) return;

                T = "3";
                if (File.Exists(sfd.FileName))
                {
                    T = "4";
                    IsLocked = new System.IO.FileInfo(sfd.FileName).IsLocked();
                    T = "5";
                    if (IsLocked) System.Windows.Forms.MessageBox.Show("No es posible sobreescribir el archivo ya que otra aplicación lo esta usando.", "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                    T = "6";
                    // When the file is locked, the suggested name is reset and the dialog is shown
                    // again.
                    if (IsLocked) sfd.FileName = SP.Nombre;
                }
            } while (IsLocked);

            Cursor.Current = Cursors.WaitCursor;
            dynamic oExcelApp = null;

            try
            {
                T = "7";
                // FileMode.Create overwrites any template left in the temp folder by an earlier
                // export.
                FileStream filestream = new FileStream(System.IO.Path.GetTempPath() + @"Plantilla.xlsx", FileMode.Create, FileAccess.Write);
                T = "8";
                Assembly.GetExecutingAssembly().GetManifestResourceStream(@"VelviLia.Resources.Plantilla.xlsx").CopyTo(filestream);
                T = "9";
                filestream.Close();
                T = "10";
                // Excel is created from its ProgID and used through dynamic, so no interop
                // assembly is referenced at compile time.
                var type = Type.GetTypeFromProgID("Excel.Application");
                T = "11";
                oExcelApp = Activator.CreateInstance(type);
                T = "12";
                oExcelApp.Workbooks.Open(System.IO.Path.GetTempPath() + @"Plantilla.xlsx");
                T = "13";
                // With alerts off, SaveAs replaces an existing target without asking; the lock
                // check above has already confirmed it can be written.
                oExcelApp.DisplayAlerts = false;
                T = "14";
                oExcelApp.Visible = false;
                T = "15";
                // The sheets are filled before SaveAs, so the saved file holds the data.
                HojaDeConexion(oExcelApp);
                T = "16";
                HojaDeTuberia(oExcelApp);
                T = "17";
                oExcelApp.ActiveWorkbook.Author = "Software GALDANEX";
                T = "18";
                oExcelApp.ActiveWorkbook.SaveAs(sfd.FileName);
                T = "19";
                oExcelApp.Application.Workbooks.Close();
                T = "20";
                oExcelApp.Quit();
                T = "21";
                oExcelApp = null;
            }
            catch (System.Exception e)
            {
                e.VerError(T);
                // A failure during Quit is ignored so the original error has already been reported
                // and cleanup goes on.
                try { if (oExcelApp != null) oExcelApp.Quit(); } catch { }
                oExcelApp = null;
            }

            Cursor.Current = Cursors.Default;
            // This also runs after a failure, so a target that existed before the export opens in
            // its older state.
            if (System.IO.File.Exists(sfd.FileName)) System.Diagnostics.Process.Start(sfd.FileName);
        }
        #endregion

        #region Recursos de indices y funciones para auxiliar en celdas de DatosProyecto
        string GetEstado(int index)
        {
            // An index past the list end yields "N/A", e.g. index 40 on a 32-item list; a negative
            // index makes ElementAt throw.
            if (index < Regiones.Estados[11].Count()) return Regiones.Estados[11].ElementAt(index);
            return "N/A";
        }
        string GetMunicipio(int indexEstado, int indexMunicipio)
        {
            if (indexEstado < Regiones.Estados[11].Count()) return Regiones.Municipios[11][indexEstado].ElementAt(indexMunicipio);
            return "N/A";
        }
        #endregion
    }
}
