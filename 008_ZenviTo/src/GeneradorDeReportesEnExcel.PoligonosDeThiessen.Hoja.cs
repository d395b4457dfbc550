/*
 * Builds a Thiessen polygon report in Excel from an xlsx template embedded in the assembly. The
 * template is copied to a temp file named after the current timestamp and opened in a hidden Excel
 * instance started through COM. The basin's data is then written in order down the "Poligonos de
 * Thiessen" sheet: a header block, then the polygon area table with its totals row, then an
 * intensity table and a precipitation table, each with a chart. Row and column formatting is
 * copied from a "Formato" sheet, which is deleted before the workbook is saved to Ruta. Errors are
 * stored in the form's Exception field and Excel is released in every case.
 */
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace ZenviTo {
    internal partial class GeneradorDeReportesEnExcel:Form {
        /// <summary>
        /// Has the BackgroundWorker DoWork signature, but neither argument is read; inputs come
        /// from the form's Cuenca and Ruta fields, and the shared Excel field is set here.
        /// </summary>
        private void ReporteDePoligonosDeThiessen(object Object, System.ComponentModel.DoWorkEventArgs DoWorkEventArgs) {
            try {
                // The timestamp has one-second resolution, and FileMode.Create truncates any file
                // that already has the same name.
                string Clave = System.DateTime.Now.ToString("yyyyMMddHHmmss");
                FileStream temp = new FileStream(System.IO.Path.GetTempPath() + Clave, FileMode.Create, FileAccess.Write);
                // The resource name must match the embedded resource exactly; otherwise
                // GetManifestResourceStream returns null and CopyTo throws, which lands in the
                // catch below.
                Assembly.GetExecutingAssembly().
GetManifestResourceStream("ZenviTo.Resources.Reportes.PoligonosDeThiessen.xlsx").CopyTo(temp);
                // The stream is closed before Excel opens the file so that Excel finds it fully
                // written.
                temp.Close();
                ((ProgressBar)TextProgressBar).Value = new System.Random().Next(5, 20);
                // Excel is bound late by ProgID, so it must be installed and registered on the
                // machine. The progress bar gets five random steps of 5–19, so it stays at or
                // below 95 until it is set to 100 at the end.
                System.Type T = System.Type.GetTypeFromProgID("Excel.Application");
                Excel = (Microsoft.Office.Interop.Excel.Application)System.Activator.CreateInstance(T);
                Excel.Visible = false;
                // With alerts off, the later sheet Delete and the SaveAs over an existing file
                // proceed without confirmation dialogs.
                Excel.DisplayAlerts = false;
                Excel.Workbooks.Open(System.IO.Path.GetTempPath() + Clave, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                    Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                    Type.Missing);

                string NombreCuenca = this.Cuenca.Sufijo;
                List<string> Estados = new List<string>();
                // Collects each distinct Estado once, in the order the areas are enumerated, so
                // that the header lists a state only once, e.g. "A, B".
                foreach (Cuenca.AreaDeInfluencia AreaDeInfluencia in this.Cuenca.AreasDeInfluencia.Values) {
                    if (!Estados.Contains(AreaDeInfluencia.PoligonoDeThiessen.Estacion.Estado)) {
                        Estados.Add(AreaDeInfluencia.PoligonoDeThiessen.Estacion.Estado);
                    }
                }

                string Edos = string.Join(", ", Estados.ToArray());

                string NarraEstaciones = this.Cuenca.NubeDeEstaciones.Sufijo;

                object Fecha = DateTime.Now;

                List<object[]> AreasDePoligonos = new List<object[]>();

                List<int> Frecuencias = new List<int>();

                List<int> Duraciones = new List<int>();

                ((ProgressBar)TextProgressBar).Value += new System.Random().Next(5, 20);

                Frecuencias.Add(2);
                Frecuencias.Add(5);
                Frecuencias.Add(10);
                Frecuencias.Add(20);
                Frecuencias.Add(25);
                Frecuencias.Add(50);
                Frecuencias.Add(100);
                Frecuencias.Add(200);
                Frecuencias.Add(500);
                Frecuencias.Add(1000);
                Frecuencias.Add(2000);
                Frecuencias.Add(5000);

                Duraciones.Add(5);
                Duraciones.Add(10);
                Duraciones.Add(15);
                Duraciones.Add(20);
                Duraciones.Add(25);
                Duraciones.Add(30);
                Duraciones.Add(35);
                Duraciones.Add(40);
                Duraciones.Add(45);
                Duraciones.Add(50);
                Duraciones.Add(55);
                Duraciones.Add(60);

                NubeDeEstaciones.Estacion Estacion;
                foreach (Cuenca.AreaDeInfluencia AreaDeInfluencia in this.Cuenca.AreasDeInfluencia.Values) {
                    Estacion = AreaDeInfluencia.PoligonoDeThiessen.Estacion;
                    // Each row holds the station key, the station name, the raw Area,
                    // Area/1,000,000 and Area/10,000; an Area of 2,500,000 gives 2.5 and 250.
                    AreasDePoligonos.Add(new object[] { Estacion.Clave, Estacion.Nombre, AreaDeInfluencia.Area,
                        AreaDeInfluencia.Area / 1000000.0, AreaDeInfluencia.Area / 10000.0 });
                }

                ((ProgressBar)TextProgressBar).Value += new System.Random().Next(5, 20);

                // A 4×1 array, because it is written into the vertical block D4:D7: basin name,
                // states, station text and date, in that order.
                object[,] Datos = new object[4, 1];
                Datos[0, 0] = NombreCuenca;
                Datos[1, 0] = Edos;
                Datos[2, 0] = NarraEstaciones;
                Datos[3, 0] = Fecha;

                // Range.Value takes a 2-D array whose rows×columns must match the target range, so
                // each block is written in one COM call.
                object[,] PoligonosDeThiessen = new object[AreasDePoligonos.Count, 5];
                object[,] TiemposDeRetorno = new object[1, Duraciones.Count];
                object[,] Duracion = new object[Frecuencias.Count, 1];

                // TiemposDeRetorno is filled from Duraciones and becomes the header row of each
                // table; Duracion is filled from Frecuencias and becomes column A.
                for (int i = 0; i < Duraciones.Count; i++) {
                    TiemposDeRetorno[0, i] = Duraciones[i];
                }

                for (int i = 0; i < Frecuencias.Count; i++) {
                    Duracion[i, 0] = Frecuencias[i];
                }

                object[,] Intensidades = new object[Frecuencias.Count, Duraciones.Count];
                object[,] Precipitaciones = new object[Frecuencias.Count, Duraciones.Count];

                // Each of the two 12×12 grids holds 144 cells; row i is Frecuencias[i] and column
                // j is Duraciones[j], and both Cuenca methods take the duration first.
                for (int i = 0; i < Frecuencias.Count; i++) {
                    for (int j = 0; j < Duraciones.Count; j++) {
                        Intensidades[i, j] = this.Cuenca.IntensidadDeLluvia(Duraciones[j], Frecuencias[i]);
                        Precipitaciones[i, j] = this.Cuenca.PrecipitacionDeLluvia(Duraciones[j], Frecuencias[i]);
                    }
                }

                ((ProgressBar)TextProgressBar).Value += new System.Random().Next(5, 20);

                (Excel.Worksheets["Poligonos de Thiessen"] as dynamic).Select();
                // Excel.Range and Excel.Cells act on the active sheet, which is why every read or
                // write below is preceded by a Select of the intended sheet.
                Excel.Range["D4:D7"].Value = Datos;

                (Excel.Worksheets["Formato"] as dynamic).Select();
                // Row 3 of Formato is the style for a polygon row; it is pasted across all polygon
                // rows before the values are written, so the paste does not overwrite the data.
                Excel.Range["A3:E3"].Copy();
                (Excel.Worksheets["Poligonos de Thiessen"] as dynamic).Select();

                // With 3 polygons, the data goes in A15:E17 and the totals row in row 18, e.g.
                // =SUM(C15:C17).
                int FilaInicial = 15;
                for (int i = 0; i < AreasDePoligonos.Count; i++) {
                    PoligonosDeThiessen[i, 0] = AreasDePoligonos[i][0];
                    PoligonosDeThiessen[i, 1] = AreasDePoligonos[i][1];
                    PoligonosDeThiessen[i, 2] = AreasDePoligonos[i][2];
                    PoligonosDeThiessen[i, 3] = AreasDePoligonos[i][3];
                    PoligonosDeThiessen[i, 4] = AreasDePoligonos[i][4];
                }
                Excel.Range["A" + FilaInicial + ":E" + (FilaInicial + AreasDePoligonos.Count - 1)].PasteSpecial(
XlPasteType.xlPasteAll, XlPasteSpecialOperation.xlPasteSpecialOperationNone, false, false);
                Excel.Range["A" + FilaInicial + ":E" + (FilaInicial + AreasDePoligonos.Count - 1)].Value = PoligonosDeThiessen;

                (Excel.Worksheets["Formato"] as dynamic).Select();
                // Row 4 of Formato holds the style for the totals row, which is pasted just below
                // the last polygon.
                Excel.Range["A4:E4"].Copy();
                (Excel.Worksheets["Poligonos de Thiessen"] as dynamic).Select();
                Excel.Range["A" + (FilaInicial + AreasDePoligonos.Count) + ":E" + (FilaInicial + AreasDePoligonos.Count)].
PasteSpecial(XlPasteType.xlPasteAll, XlPasteSpecialOperation.xlPasteSpecialOperationNone, false, false);

                Excel.Range["C" + (FilaInicial + AreasDePoligonos.Count) + ":C" + (FilaInicial + AreasDePoligonos.Count)].Formula =
                    "=SUM(C" + FilaInicial + ":C" + (FilaInicial + AreasDePoligonos.Count - 1) + ")";
                Excel.Range["D" + (FilaInicial + AreasDePoligonos.Count) + ":D" + (FilaInicial + AreasDePoligonos.Count)].Formula =
                    "=SUM(D" + FilaInicial + ":D" + (FilaInicial + AreasDePoligonos.Count - 1) + ")";
                Excel.Range["E" + (FilaInicial + AreasDePoligonos.Count) + ":E" + (FilaInicial + AreasDePoligonos.Count)].Formula =
                    "=SUM(E" + FilaInicial + ":E" + (FilaInicial + AreasDePoligonos.Count - 1) + ")";

                // With 3 polygons this gives 15+3+2 = 20, leaving row 19 between the totals row
                // and the next block.
                FilaInicial += AreasDePoligonos.Count + 2;

                // Inserts 11 columns at B on Formato, so its template block widens to A..M, which
                // is one label column plus one column per duration; the sheet is deleted later, so
                // the change is not saved.
                if (Duraciones.Count > 1) {
                    (Excel.Worksheets["Formato"] as dynamic).Select();
                    for (int i = 0; i < Duraciones.Count - 1; i++) {
                        Excel.Range["B1"].EntireColumn.Insert(XlInsertShiftDirection.xlShiftToRight,
                            XlInsertFormatOrigin.xlFormatFromRightOrBelow);
                    }
                }
                // Cells[5, 13] is M5, so this copies rows 5–6 across A..M on the now-widened
                // Formato sheet.
                string Formula = "A6:" + RangeAddress(Excel.Cells[5, Duraciones.Count + 1]);
                Excel.Range[Formula].Copy();
                (Excel.Worksheets["Poligonos de Thiessen"] as dynamic).Select();

                // Continuing the example, the two copied rows are pasted into A19:M20.
                string RangoDestino = RangeAddress(Excel.Cells[FilaInicial, 1 + Duraciones.Count]);
                Excel.Range[("A" + (FilaInicial - 1).ToString() + ":" + RangoDestino)].PasteSpecial(XlPasteType.xlPasteAll,
                    XlPasteSpecialOperation.xlPasteSpecialOperationNone, false, false);

                FilaInicial++;

                // Row 21 receives the 12 durations in B21:M21.
                RangoDestino = RangeAddress(Excel.Cells[FilaInicial, 1 + Duraciones.Count]);
                Excel.Range["B" + FilaInicial + ":" + RangoDestino].Value = TiemposDeRetorno;

                FilaInicial++;

                // Data rows 22–33 receive the intensities in B..M and the Frecuencias in A, then
                // get continuous borders.
                RangoDestino = RangeAddress(Excel.Cells[FilaInicial + Frecuencias.Count - 1, 1 + Duraciones.Count]);
                Excel.Range["B" + FilaInicial + ":" + RangoDestino].Value = Intensidades;

                Excel.Range["A" + FilaInicial + ":A" + (FilaInicial + Frecuencias.Count - 1)].Value = Duracion;

                RangoDestino = RangeAddress(Excel.Cells[FilaInicial + Frecuencias.Count - 1, 1 + Duraciones.Count]);
                Excel.Range["A" + FilaInicial + ":" + RangoDestino].Borders.LineStyle = XlLineStyle.xlContinuous;

                string Rango = "A" + (FilaInicial - 1);

                // The chart covers A21:M33, header row included; the last two arguments work out
                // to 60×15 = 900 and 22×15 = 330 here. The chart is built while A21 is still
                // empty.
                GenerarGraficaDePuntos(Excel.ActiveSheet, Rango + ":" + RangoDestino, 9, "Intensidad", "Duración(m)",
                    "Intensidad(mm/Hr)", 60 * (Duraciones.Count + 3), FilaInicial * 15);

                Excel.Range["A" + (FilaInicial - 1) + ":A" + (FilaInicial - 1)].Value = "Tr/Minutos";

                // 22+12+2 = 36 is the first row of the precipitation block.
                FilaInicial += Frecuencias.Count + 2;

                (Excel.Worksheets["Formato"] as dynamic).Select();

                // Formato is still widened, so this copies rows 4–5 across A..M as the heading
                // style for the second table.
                Formula = RangeAddress(Excel.Cells[5, Duraciones.Count + 1]);
                Excel.Range["A4:" + Formula].Copy();

                (Excel.Worksheets["Poligonos de Thiessen"] as dynamic).Select();
                RangoDestino = RangeAddress(Excel.Cells[FilaInicial, 1 + Duraciones.Count]);
                Excel.Range["A" + FilaInicial + ":" + RangoDestino].PasteSpecial(XlPasteType.xlPasteAll,
                    XlPasteSpecialOperation.xlPasteSpecialOperationNone, false, false);

                // A36 is the block title; the layout below repeats the intensity one, one row
                // lower: header in row 37 and data in rows 38–49.
                Excel.Range["A" + FilaInicial + ":A" + FilaInicial].Value = "Precipitación";

                FilaInicial++;

                RangoDestino = RangeAddress(Excel.Cells[FilaInicial, 1 + Duraciones.Count]);
                Excel.Range["B" + FilaInicial + ":" + RangoDestino].Value = TiemposDeRetorno;

                FilaInicial++;

                RangoDestino = RangeAddress(Excel.Cells[FilaInicial + Frecuencias.Count - 1, 1 + Duraciones.Count]);
                Excel.Range["B" + FilaInicial + ":" + RangoDestino].Value = Precipitaciones;
                Excel.Range["A" + FilaInicial + ":A" + (FilaInicial + Frecuencias.Count - 1)].Value = Duracion;

                RangoDestino = RangeAddress(Excel.Cells[FilaInicial + Frecuencias.Count - 1, 1 + Duraciones.Count]);
                Excel.Range["A" + FilaInicial + ":" + RangoDestino].Borders.LineStyle = XlLineStyle.xlContinuous;

                Rango = "A" + (FilaInicial - 1);
                // The chart range is A37:M49, placed with arguments 900 and 38×15 = 570.
                GenerarGraficaDePuntos(Excel.ActiveSheet, Rango + ":" + RangoDestino, 9, "Precipitación", "Duración(m)",
                    "Intensidad(mm/Hr)", 60 * (Duraciones.Count + 3), FilaInicial * 15);
                Excel.Range["A" + (FilaInicial - 1) + ":A" + (FilaInicial - 1)].Value = "Tr/Minutos";

                FilaInicial += Frecuencias.Count + 2;

                (Excel.Worksheets["Formato"] as dynamic).Delete();

                ((ProgressBar)TextProgressBar).Value += new System.Random().Next(5, 20);

                // cambiarle el autor y guardar
                Excel.ActiveWorkbook.Author = "Software GALDANEX";
                // The Formato sheet has just been deleted, so only the report sheet's content
                // remains. SaveAs repoints the workbook to Ruta, which releases the temp file so
                // it can be deleted below.
                Excel.ActiveWorkbook.SaveAs(Ruta, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                    XlSaveAsAccessMode.xlNoChange, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);

                ((ProgressBar)TextProgressBar).Value = 100;
                // Reached only when every earlier step succeeds; on the exception path the temp
                // file stays in the temp folder.
                if (File.Exists(System.IO.Path.GetTempPath() + Clave)) {
                    File.Delete(System.IO.Path.GetTempPath() + Clave);
                }
            } catch (Exception Exception) {
                // The method ends normally after a failure, so anything that checks the outcome
                // must read this field.
                this.Exception = Exception;
                // Failure is recorded for the caller and sent through GALDANEX.WebService; the
                // method itself does not rethrow.
                GALDANEX.WebService.SendException(Assembly.GetExecutingAssembly(), Exception, this);
            } finally {
                // Runs on both the success and failure paths, including failures before line-21's
                // assignment, when the Excel field still holds whatever it held before this call.
                LiberarExcel(Excel);
            }
        }
    }
}
