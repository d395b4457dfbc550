/*
 * Builds an Excel report for a Cuenca. The static entry checks that Excel is registered, asks for
 * an .xlsx path, and asks again while the chosen existing file is locked. It then opens a new
 * instance of this form, stores the path and Cuenca, and runs the work on a background worker
 * while the form is shown modally.
 */
using GMap.NET;
using GMap.NET.WindowsForms;
using GMap.NET.WindowsForms.Markers;
using BraroMex;
using ZenviTo.Properties;
using Microsoft.Office.Interop.Excel;
using NetTopologySuite.IO;
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;

namespace ZenviTo
{
	internal partial class GeneradorDeReportesEnExcel : Form
    {
		internal static void ReporteDePoligonosDeThiessen(Cuenca Cuenca)
		{
			// A null type means the Excel ProgID is not registered, so no report is attempted.
			Type Excel = Type.GetTypeFromProgID("Excel.Application");
			if (Excel == null)
			{
				MyMessageBox.Show("Reporte de Excel", "Es necesario tener instalado Office y Activado.", MyMessageBoxIcon.Warning);
				return;
			}

			SaveFileDialog SaveFile = new SaveFileDialog();

			SaveFile.Filter = @"*.xlsx;|*.xlsx;|Todos los archivos(*.*)|*.*";
			SaveFile.RestoreDirectory = true;
			SaveFile.Title = "Guardar";

			bool Seguir;

			do
			{
				Seguir = false;

				// The suggested name is reset on each pass, e.g. Sufijo "A1" gives "A1.xlsx".
				SaveFile.FileName = Cuenca.Sufijo + ".xlsx";
				if (SaveFile.ShowDialog() != DialogResult.OK) return;

				if (File.Exists(SaveFile.FileName))
				{
					Seguir = new FileInfo(SaveFile.FileName).IsLocked();

					if (Seguir) MyMessageBox.Show("Archivo", "No es posible sobreescribir el archivo ya que otra aplicación lo esta usando.", MyMessageBoxIcon.Error);
				}
			}
			while (Seguir);

            new GeneradorDeReportesEnExcel().ReporteDePoligonosDeThiessen(SaveFile.FileName, Cuenca);
		}
		private void ReporteDePoligonosDeThiessen(string Ruta, Cuenca Cuenca)
		{
			Text = "Reporte de Cuenca [" + Cuenca.Sufijo + "]";

			// These fields are set before the worker starts.
			this.Ruta = Ruta;
			this.Cuenca=Cuenca;


			BackgroundWorker.DoWork += ReporteDePoligonosDeThiessen;
			BackgroundWorker.RunWorkerCompleted += BackgroundWorkerRunWorkerCompleted;

			BackgroundWorker.RunWorkerAsync();

			// This blocks the caller while the worker runs.
			ShowDialog();
		}
    }
}
