/*
 * Builds an Excel report of point sanitary flows from an embedded .xlsx template. The template is
 * copied to a temporary file and opened through Excel COM automation. For each entry in
 * GastosPuntualesSanitarios, formatted blocks are copied from a staging area at columns S–AD and
 * pasted into the report area at columns C–N, then filled with values and SUM formulas. Afterwards
 * the staging area is cleared and the workbook is saved to Ruta. The method shares the partial
 * class fields Excel, Tramo, Ruta, TextProgressBar, GastosPuntualesSanitarios and Exception, and
 * advances TextProgressBar as it goes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;
using BraroMex;
using Microsoft.Office.Interop.Excel;
using System.IO;


namespace ZenviTo
{
    partial class GeneradorDeReportesEnExcel : Form
    {

        #region Funciones Auxiliares
        /// <summary>
        /// Has the shape of a BackgroundWorker DoWork handler, and both parameters are ignored.
        /// Each entry is written top to bottom with a running row cursor: a header row, then
        /// optional direct-flow, habitational, drained-unit and tributary-area sections, then a
        /// closing row whose M cell sums the section totals.
        /// </summary>
        private void ReporteDeGastosPuntualesSanitarios(Object Object, DoWorkEventArgs DoWorkEventArgs)
        {
            // Any exception is stored in the Exception field and sent through a web service call,
            // and the partial class's LiberarExcel runs in the finally block on both success and
            // failure.
            try
            {
                #region Inicializar Excel

                #region Leer Plantilla
                // The path is the temp folder plus a timestamp down to the second, with no
                // extension. The embedded template is written to disk because Excel opens files,
                // not resource streams.
                string RutaTemporalDelArchivoDeExcel = Path.GetTempPath() + DateTime.Now.ToString("yyyyMMddHHmmss");
                FileStream FL = new FileStream(RutaTemporalDelArchivoDeExcel, FileMode.Create, FileAccess.Write);
                // GetManifestResourceStream returns null when the resource name does not match, so
                // a wrong name surfaces here as a NullReferenceException that the catch block
                // handles.
                Assembly.GetExecutingAssembly().GetManifestResourceStream("ZenviTo.Resources.Reportes.GastosPuntualesSanitarios.xlsx").CopyTo(FL);
                FL.Close();
                #endregion

                // Random.Next's upper bound is exclusive, so the starting progress is 5 to 14, and
                // the remainder up to 100 is split among the entries.
                int Pivot1 = new Random().Next(5, 15);
                #region Actualizar ProgressBar
                TextProgressBar.Value = Pivot1;
                #endregion

                #region Instanciar Excel
                // Late-bound creation by ProgID needs Excel installed on the machine; otherwise
                // the failure reaches the catch block.
                Type XlsType = Type.GetTypeFromProgID("Excel.Application");
                Excel = (Microsoft.Office.Interop.Excel.Application)Activator.CreateInstance(XlsType);
                Excel.Visible = false;
                // Suppressing alerts keeps the hidden Excel instance from blocking on dialogs,
                // including a confirmation when SaveAs targets an existing file.
                Excel.DisplayAlerts = false;
                Excel.Workbooks.Open(
                    RutaTemporalDelArchivoDeExcel,
                    Type.Missing,
                    Type.Missing,
                    Type.Missing,
                    Type.Missing,
                    Type.Missing,
                    Type.Missing,
                    Type.Missing,
                    Type.Missing,
                    Type.Missing,
                    Type.Missing,
                    Type.Missing,
                    Type.Missing,
                    Type.Missing,
                    Type.Missing);
                #endregion
                #endregion

                #region Manipular Excel
                // Output starts at row 2; FirstRowIndex stays fixed so the outer border at the end
                // can span from here to the last written row.
                int RowIndex = 2;
                int StartRowIndex = RowIndex;
                int StartRowIndex2 = RowIndex;
                int FirstRowIndex = RowIndex;
                // Progress step per increment, with four increments per entry. Example: Pivot1 =
                // 10 and 3 entries gives floor(90 / 3 / 4) = 7, so the loop adds 84 and the bar
                // reaches 94 before being set to 100. An empty list makes the division infinite,
                // and Convert.ToInt32 then throws.
                int ProgBarTop = Convert.ToInt32(Math.Floor((100.0 - Pivot1) / GastosPuntualesSanitarios.Count / 4));
                foreach (FormularioParaGastosPuntualesSanitarios.GastoPuntualSanitario GastoPuntualSanitario in GastosPuntualesSanitarios)
                {
                    // These are the template blocks in the staging area. All of them are taken
                    // from the same fixed cells each time, so the staging area must stay intact
                    // until the loop ends.
                    Range CTRange = Excel.Range["S3:AB3"];
                    Range AHEtrange = Excel.Range["S5:W5"];
                    Range HBtRange = Excel.Range["S7:AB10"];
                    Range HBtRange2 = Excel.Range["S11:AB11"];
                    Range UDRange = Excel.Range["S14:AD17"];
                    Range UDRange2 = Excel.Range["S18:AD18"];
                    Range AT = Excel.Range["S21:AB24"];
                    Range AT2 = Excel.Range["S25:AB25"];
                    Range C = Excel.Range["S28:AD28"];

                    // Flags record which sections this entry produced, and the strings hold the
                    // cell address of each section's total for the closing SUM.
                    bool GD = false, GH = false, UD = false, AD = false;
                    string RowIndexGD = string.Empty, RowIndexGH = string.Empty, RowIndexUD = string.Empty, RowIndexAD = string.Empty;
                    StartRowIndex = RowIndex;
                    StartRowIndex2 = RowIndex;
                    // The header goes one row below the cursor, and the next block starts three
                    // rows below it, leaving a blank row after the header.
                    int SkippedRows = 3;

                    CTRange.Copy(Type.Missing);
                    // Column F of the header gets the entry Id and column J gets the start and end
                    // pozo of Tramo, so every entry shows the same pair.
                    Excel.Range["C" + (RowIndex + 1) + ":L" + (RowIndex + 1)].PasteSpecial(XlPasteType.xlPasteAll, XlPasteSpecialOperation.xlPasteSpecialOperationNone, false, false);
                    Excel.Range["F" + (RowIndex + 1) + ":" + "F" + (RowIndex + 1)].Value = GastoPuntualSanitario.Id;
                    Excel.Range["J" + (RowIndex + 1) + ":" + "J" + (RowIndex + 1)].Value = "[" + Tramo.PozoInicial.Id + " - " + Tramo.PozoFinal.Id + "]";
                    // Example: a cursor at 2 puts the header on row 3 and the next section on row
                    // 5.
                    RowIndex = RowIndex + SkippedRows;
                    double GastoDirecto = GastoPuntualSanitario.GastoDirecto;
                    // The direct-flow line is emitted only for a positive value; zero or negative
                    // flows produce no line and no term in the closing sum.
                    if (GastoDirecto > 0)
                    {
                        GD = true;
                        AHEtrange.Copy(Type.Missing);
                        Excel.Range["C" + RowIndex + ":" + "G" + RowIndex].PasteSpecial(XlPasteType.xlPasteAll, XlPasteSpecialOperation.xlPasteSpecialOperationNone, false, false);
                        Excel.Range["F" + RowIndex + ":" + "F" + RowIndex].Value = GastoDirecto;
                        int PasarFila = -1;
                        SkippedRows = 2;
                        // The value cell itself serves as this section's total for the closing
                        // SUM.
                        RowIndexGD = "F" + RowIndex;

                        RowIndex = RowIndex + SkippedRows;
                    }
                    // Each of the four steps pauses 250 ms, so every entry takes at least one
                    // second.
                    System.Threading.Thread.Sleep(250);
                    TextProgressBar.Value += ProgBarTop;
                    if (GastoPuntualSanitario.GastosHabitacionales.Count > 0)
                    {
                        GH = true;
                        int PasarFila = -1;

                        int NumberOfRows = 6 + GastoPuntualSanitario.GastosHabitacionales.Count;
                        HBtRange.Copy(Type.Missing);
                        // The four-row heading block from S7:AB10 goes first, and the data rows
                        // start right below it.
                        Excel.Range["C" + RowIndex + ":" + "L" + (RowIndex + 3)].PasteSpecial(XlPasteType.xlPasteAll, XlPasteSpecialOperation.xlPasteSpecialOperationNone, false, false);
                        RowIndex = RowIndex + 4;
                        PasarFila = RowIndex;
                        HBtRange2.Copy(Type.Missing);
                        // A one-row template pasted into a taller destination is repeated on every
                        // row, giving one formatted row per habitational item, with a dash-dot
                        // bottom edge across the block.
                        Excel.Range["C" + RowIndex + ":" + "L" + (RowIndex + GastoPuntualSanitario.GastosHabitacionales.Count - 1)].PasteSpecial(XlPasteType.xlPasteAll, XlPasteSpecialOperation.xlPasteSpecialOperationNone, false, false);
                        Excel.Range["C" + RowIndex + ":" + "L" + (RowIndex + GastoPuntualSanitario.GastosHabitacionales.Count - 1)].Borders[XlBordersIndex.xlEdgeBottom].LineStyle = (Object)XlLineStyle.xlDashDot;
                        // This marks the first data row as the lower bound of the SUM formulas
                        // below.
                        StartRowIndex2 = RowIndex;
                        foreach (FormularioParaGastosPuntualesSanitarios.GastoPuntualSanitario.GastoHabitacional GastoHabitacional in GastoPuntualSanitario.GastosHabitacionales)
                        {
                            object[,] values = new object[1, 4];
                            values[0, 0] = GastoHabitacional.Id;
                            values[0, 1] = GastoHabitacional.Poblacion;
                            values[0, 2] = GastoHabitacional.Dotacion;
                            values[0, 3] = GastoHabitacional.Aportacion / 100;
                            Excel.Range["C" + RowIndex + ":" + "F" + RowIndex].Value = values;
                            Excel.Range["H" + RowIndex + ":" + "H" + RowIndex].Value = GastoHabitacional.CoeficienteDeSeguridad;
                            RowIndex++;
                        }

                        // Double rules under the last data row in the three summed columns
                        // separate the items from their totals.
                        Excel.Range["D" + (RowIndex - 1) + ":" + "D" + (RowIndex - 1)].Borders[XlBordersIndex.xlEdgeBottom].LineStyle = (Object)XlLineStyle.xlDouble;
                        Excel.Range["I" + (RowIndex - 1) + ":" + "I" + (RowIndex - 1)].Borders[XlBordersIndex.xlEdgeBottom].LineStyle = (Object)XlLineStyle.xlDouble;
                        Excel.Range["L" + (RowIndex - 1) + ":" + "L" + (RowIndex - 1)].Borders[XlBordersIndex.xlEdgeBottom].LineStyle = (Object)XlLineStyle.xlDouble;
                        // Totals go on the row right after the data. Example: data starting at row
                        // 9 with 3 items occupies rows 9–11, and row 12 gets =SUM(D9:D11).
                        Excel.Range["D" + RowIndex + ":" + "D" + RowIndex].Formula = "=SUM(D" + StartRowIndex2 + ":D" + (RowIndex - 1) + ")";
                        Excel.Range["I" + RowIndex + ":" + "I" + RowIndex].Formula = "=SUM(I" + StartRowIndex2 + ":I" + (RowIndex - 1) + ")";
                        Excel.Range["L" + RowIndex + ":" + "L" + RowIndex].Formula = "=SUM(L" + StartRowIndex2 + ":L" + (RowIndex - 1) + ")";
                        RowIndexGH = "L" + RowIndex;
                        // Skipping two rows leaves one blank row before the next section.
                        RowIndex = RowIndex + 2;
                    }
                    System.Threading.Thread.Sleep(250);
                    TextProgressBar.Value += ProgBarTop;
                    if (GastoPuntualSanitario.UnidadesDrenadas.Count > 0)
                    {
                        UD = true;
                        int PasarFila = -1;

                        int NumberOfRows = 6 + GastoPuntualSanitario.UnidadesDrenadas.Count;
                        UDRange.Copy(Type.Missing);
                        // The drained-unit heading block is copied from S14:AD17 and given a
                        // dotted bottom edge.
                        Excel.Range["C" + RowIndex + ":" + "L" + (RowIndex + 3)].PasteSpecial(XlPasteType.xlPasteAll, XlPasteSpecialOperation.xlPasteSpecialOperationNone, false, false);
                        Excel.Range["C" + RowIndex + ":" + "L" + (RowIndex + 3)].Borders[XlBordersIndex.xlEdgeBottom].LineStyle = (Object)XlLineStyle.xlDot;

                        RowIndex = RowIndex + 4;
                        PasarFila = RowIndex;
                        // The SUM lower bound is set before the rows are pasted here; its value is
                        // the same as in the other sections.
                        StartRowIndex2 = RowIndex;
                        UDRange2.Copy(Type.Missing);
                        // The row template is pasted across C–N, two columns wider than the other
                        // sections, because the totals here end in column N.
                        Excel.Range["C" + RowIndex + ":" + "N" + (RowIndex + GastoPuntualSanitario.UnidadesDrenadas.Count - 1)].PasteSpecial(XlPasteType.xlPasteAll, XlPasteSpecialOperation.xlPasteSpecialOperationNone, false, false);
                        Excel.Range["C" + RowIndex + ":" + "N" + (RowIndex + GastoPuntualSanitario.UnidadesDrenadas.Count - 1)].Borders[XlBordersIndex.xlEdgeBottom].LineStyle = (Object)XlLineStyle.xlDot;
                        foreach (FormularioParaGastosPuntualesSanitarios.GastoPuntualSanitario.UnidadDrenada UnidadDrenada in GastoPuntualSanitario.UnidadesDrenadas)
                        {
                            // Five values fill C–G in one call, with Aportacion divided by 100,
                            // and the coefficient goes to J. H, K and N are summed below and are
                            // not written directly.
                            object[,] values = new object[1, 5];
                            values[0, 0] = UnidadDrenada.Id;
                            values[0, 1] = UnidadDrenada.Unidades;
                            values[0, 2] = UnidadDrenada.Densidad;
                            values[0, 3] = UnidadDrenada.Dotacion;
                            values[0, 4] = UnidadDrenada.Aportacion / 100;
                            Excel.Range["C" + RowIndex + ":" + "G" + RowIndex].Value = values;
                            Excel.Range["J" + RowIndex + ":" + "J" + RowIndex].Value = UnidadDrenada.CoeficienteDeSeguridad;
                            RowIndex++;
                        }

                        Excel.Range["H" + (RowIndex - 1) + ":" + "H" + (RowIndex - 1)].Borders[XlBordersIndex.xlEdgeBottom].LineStyle = (Object)XlLineStyle.xlDouble;
                        Excel.Range["K" + (RowIndex - 1) + ":" + "K" + (RowIndex - 1)].Borders[XlBordersIndex.xlEdgeBottom].LineStyle = (Object)XlLineStyle.xlDouble;
                        Excel.Range["N" + (RowIndex - 1) + ":" + "N" + (RowIndex - 1)].Borders[XlBordersIndex.xlEdgeBottom].LineStyle = (Object)XlLineStyle.xlDouble;

                        Excel.Range["H" + RowIndex + ":" + "H" + RowIndex].Formula = "=SUM(H" + StartRowIndex2 + ":H" + (RowIndex - 1) + ")";
                        Excel.Range["K" + RowIndex + ":" + "K" + RowIndex].Formula = "=SUM(K" + StartRowIndex2 + ":K" + (RowIndex - 1) + ")";
                        Excel.Range["N" + RowIndex + ":" + "N" + RowIndex].Formula = "=SUM(N" + StartRowIndex2 + ":N" + (RowIndex - 1) + ")";
                        // N holds the drained-unit total used in the closing sum.
                        RowIndexUD = "N" + RowIndex;
                        RowIndex = RowIndex + 2;
                    }
                    System.Threading.Thread.Sleep(250);
                    TextProgressBar.Value += ProgBarTop;
                    if (GastoPuntualSanitario.AreasTributarias.Count > 0)
                    {
                        AD = true;
                        int PasarFila = -1;

                        int NumberOfRows = 6 + GastoPuntualSanitario.AreasTributarias.Count;
                        // The tributary-area heading comes from S21:AB24 and its row template from
                        // S25:AB25, both pasted across C–L.
                        AT.Copy(Type.Missing);
                        Excel.Range["C" + RowIndex + ":" + "L" + (RowIndex + 3)].PasteSpecial(XlPasteType.xlPasteAll, XlPasteSpecialOperation.xlPasteSpecialOperationNone, false, false);

                        RowIndex = RowIndex + 4;
                        PasarFila = RowIndex;
                        AT2.Copy(Type.Missing);
                        Excel.Range["C" + RowIndex + ":" + "L" + (RowIndex + GastoPuntualSanitario.AreasTributarias.Count - 1)].PasteSpecial(XlPasteType.xlPasteAll, XlPasteSpecialOperation.xlPasteSpecialOperationNone, false, false);
                        Excel.Range["C" + RowIndex + ":" + "L" + (RowIndex + GastoPuntualSanitario.AreasTributarias.Count - 1)].Borders[XlBordersIndex.xlEdgeBottom].LineStyle = (Object)XlLineStyle.xlDot;
                        StartRowIndex2 = RowIndex;
                        foreach (FormularioParaGastosPuntualesSanitarios.GastoPuntualSanitario.AreaTributaria AreaTributaria in GastoPuntualSanitario.AreasTributarias)
                        {
                            object[,] values = new object[1, 6];
                            values[0, 0] = AreaTributaria.Id;
                            values[0, 1] = AreaTributaria.Area;
                            values[0, 2] = AreaTributaria.Dotacion;
                            values[0, 3] = AreaTributaria.Aportacion / 100;
                            values[0, 4] = AreaTributaria.CoeficienteDeHarmon;
                            values[0, 5] = AreaTributaria.CoeficienteDeSeguridad;
                            Excel.Range["C" + RowIndex + ":" + "H" + RowIndex].Value = values;
                            RowIndex++;
                        }

                        Excel.Range["D" + (RowIndex - 1) + ":" + "D" + (RowIndex - 1)].Borders[XlBordersIndex.xlEdgeBottom].LineStyle = (Object)XlLineStyle.xlDouble;
                        Excel.Range["I" + (RowIndex - 1) + ":" + "I" + (RowIndex - 1)].Borders[XlBordersIndex.xlEdgeBottom].LineStyle = (Object)XlLineStyle.xlDouble;
                        Excel.Range["L" + (RowIndex - 1) + ":" + "L" + (RowIndex - 1)].Borders[XlBordersIndex.xlEdgeBottom].LineStyle = (Object)XlLineStyle.xlDouble;

                        Excel.Range["D" + RowIndex + ":" + "D" + RowIndex].Formula = "=SUM(D" + StartRowIndex2 + ":D" + (RowIndex - 1) + ")";
                        Excel.Range["I" + RowIndex + ":" + "I" + RowIndex].Formula = "=SUM(I" + StartRowIndex2 + ":I" + (RowIndex - 1) + ")";
                        Excel.Range["L" + RowIndex + ":" + "L" + RowIndex].Formula = "=SUM(L" + StartRowIndex2 + ":L" + (RowIndex - 1) + ")";
                        // The two increments below move the cursor two rows, the same spacing as
                        // the other sections.
                        RowIndexAD = "L" + RowIndex;
                        RowIndex++;
                        RowIndex++;
                    }
                    System.Threading.Thread.Sleep(250);
                    TextProgressBar.Value += ProgBarTop;
                    // The closing row comes from S28:AD28 and is pasted on every entry, even one
                    // with no sections.
                    C.Copy(Type.Missing);
                    Excel.Range["C" + RowIndex + ":" + "N" + RowIndex].PasteSpecial(XlPasteType.xlPasteAll, XlPasteSpecialOperation.xlPasteSpecialOperationNone, false, false);
                    // Addresses are comma-joined in the order areas, direct, habitational, drained
                    // units. Example: direct at F5 and habitational total at L12 give =SUM(F5,L12)
                    // in M. With no sections, M keeps whatever the template row holds.
                    string Comodin = string.Empty;
                    if (AD) Comodin = RowIndexAD;
                    if (GD) Comodin = Comodin + (Comodin == string.Empty ? "" : ",") + RowIndexGD;
                    if (GH) Comodin = Comodin + (Comodin == string.Empty ? "" : ",") + RowIndexGH;
                    if (UD) Comodin = Comodin + (Comodin == string.Empty ? "" : ",") + RowIndexUD;
                    if (Comodin != string.Empty)
                    {
                        Comodin = "=SUM(" + Comodin + ")";
                        Excel.Range["M" + RowIndex + ":" + "M" + RowIndex].Formula = Comodin;
                    }
                    // The next entry starts on the row right after this closing row; StartRowIndex
                    // ends one row past the last closing row.
                    RowIndex++;
                    StartRowIndex = RowIndex;
                }
                // A thick double border frames B–O from the first report row to one past the last
                // closing row. The staging templates in R2:AE29 are then cleared, which must come
                // after all pastes.
                Excel.Range["B" + FirstRowIndex + ":" + "O" + StartRowIndex].BorderAround(XlLineStyle.xlDouble, XlBorderWeight.xlThick, XlColorIndex.xlColorIndexAutomatic); Excel.Range["R2:AE29"].Clear();
                #endregion

                #region Guardar Reportes
                Excel.ActiveWorkbook.Author = "Software GALDANEX";
                // Saves to the Ruta field. With alerts off, an existing file at that path is
                // overwritten without a prompt.
                Excel.ActiveWorkbook.SaveAs(Ruta, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, XlSaveAsAccessMode.xlNoChange, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                #endregion

                #region Cerrar ProgressBar
                // The bar is forced to 100 because the floored per-entry steps seldom add up to it
                // exactly.
                TextProgressBar.Value = 100;
                // The temporary copy is deleted only on this success path; when an exception is
                // thrown, the file stays in the temp folder.
                if (File.Exists(RutaTemporalDelArchivoDeExcel)) File.Delete(RutaTemporalDelArchivoDeExcel);
                #endregion
            }
            catch (Exception Exception) { this.Exception = Exception; GALDANEX.WebService.SendException(Assembly.GetExecutingAssembly(), Exception, this); }
            finally { LiberarExcel(Excel); }
        }
        #endregion
    }
}
