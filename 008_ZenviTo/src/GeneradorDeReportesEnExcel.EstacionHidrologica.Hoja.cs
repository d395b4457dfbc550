/*
 * Builds an Excel report for one hydrological station from a workbook template embedded in the
 * assembly. The template is copied to a temporary file and opened in a hidden Excel instance. The
 * method gathers the station's descriptive data, its statistics, the fitted values of each
 * distribution and per-duration intensity and precipitation tables into 2-D object arrays. It
 * writes each array into a range of the "Reporte" sheet, copies styled blocks from the "Formato"
 * sheet, adds charts and saves the workbook to Ruta. Excel is released in the finally block
 * whether or not the work succeeds.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Microsoft.Office.Interop.Excel;

namespace ZenviTo
{
    internal partial class GeneradorDeReportesEnExcel : System.Windows.Forms.Form
    {
        /// <summary>
        /// Has the DoWork signature of a BackgroundWorker; neither argument is read, and all input
        /// comes from the form's Estacion and Ruta members.
        /// </summary>
        private void ReporteDeEstacionHidrologica(object Object, System.ComponentModel.DoWorkEventArgs DoWorkEventArgs)
        {
            try
            {
                // The temporary file name is the temp folder plus a second-resolution timestamp
                // and has no extension; the using block closes the stream before Excel opens the
                // file by path.
                string data = Path.GetTempPath() + DateTime.Now.ToString("yyyyMMddHHmmss");
                using (FileStream s = new FileStream(data, FileMode.Create, FileAccess.Write))
                {
                    Assembly.GetExecutingAssembly().GetManifestResourceStream("ZenviTo.Resources.Reportes.Estacion.xlsx").CopyTo(s);
                }
                TextProgressBar.Value = new System.Random().Next(5, 20);
                var ExcelType = Type.GetTypeFromProgID("Excel.Application");
                // Excel is created late-bound from its ProgID and kept in the form's Excel member,
                // which the finally block hands to LiberarExcel.
                Excel = (Microsoft.Office.Interop.Excel.Application)Activator.CreateInstance(ExcelType);
                Excel.Visible = false;
                Excel.DisplayAlerts = false;
                Excel.Workbooks.Open(data);
                object Estado = Estacion.Estado;
                object Municipio = Estacion.Municipio;
                object NombreEstacion = Estacion.Nombre;
                object ClaveEstacion = Estacion.Clave;
                // The operating flag is turned into the text shown in the report, "Activa" or
                // "Suspendida".
                object EstaOperando = Estacion.Operando ? "Activa" : "Suspendida";
                object RH = Estacion.RH;
                object Latitud = Estacion.Latitud;
                object Longitud = Estacion.Longitud;
                object Altitud = Estacion.Altitud;
                object TotalDeRegistros = Estacion.RegistrosPluviales.Count;
                object MediaDePrecipitacion = Estacion.MediaDePrecipitacion;
                object DesviacionEstandarDePrecipitaciones = Estacion.DesviacionEstandarDePrecipitaciones;
                object MediaDeLogaritmosPrecipitaciones = Estacion.MediaDeLogaritmosPrecipitaciones;
                object DesviacionEstandarDeLogaritmosPrecipitaciones = Estacion.DesviacionEstandarDeLogaritmosPrecipitaciones;
                object PrecipitacionP602 = Estacion.P602;
                object PrecipitacionP610 = Estacion.P610;
                object FactorF = Estacion.F;
                object FactorA = Estacion.A;
                object FactorB = Estacion.B;
                object FactorC = Estacion.C;
                // The display name of the selected fitting method is looked up in the engine's
                // name table using the station's selection as the key.
                object MetodoDeAjuste = MotorParaCurvasIDTr.NombreDeDistribuciones[Estacion.MetodoDeAjusteSeleccionado];
                object MetodoParaObtenerIntensidad = Estacion.UsarIntensidadChengLungChen ? "Cheng Lung Chen" : "J.C. Bell";
                object FactorR = Estacion.FactorDeConveccionR;
                // One calculation engine built from the station supplies every distribution below,
                // and also PrecipitacionAM and IntensidadAM for the duration tables.
                MotorParaCurvasIDTr.MotorDeCalculo MotorParaCurvasIDF = new MotorParaCurvasIDTr.MotorDeCalculo(Estacion);
                // Each distribution's EE() result is one cell of Reporte3, which is written to
                // H40:H46.
                object ExponencialConXoyBetta = MotorParaCurvasIDF.DistribucionExponencialConXoyBetta.EE();
                object Nash = MotorParaCurvasIDF.DistribucionNash.EE();
                object LogNormal2Parametros = MotorParaCurvasIDF.DistribucionLog_Normal2.EE();
                object Gumbel = MotorParaCurvasIDF.DistribucionGumbel.EE();
                object Gamma2Parametros = MotorParaCurvasIDF.DistribucionGamma2.EE();
                object Normal = MotorParaCurvasIDF.DistribucionNormal.EE();
                object ExponencialConBetta = MotorParaCurvasIDF.DistribucionExponencialConBetta.EE();
                System.Collections.Generic.List<Tuple<double, double>> RegistrosPluviales = new System.Collections.Generic.List<Tuple<double, double>>();
                System.Collections.Generic.List<int> TiemposDeRetorno = new System.Collections.Generic.List<int>();
                System.Collections.Generic.List<int> Minutos = new System.Collections.Generic.List<int>();
                object[,] IntensidadPorMinuto;
                object[,] PrecipitacionPorMinuto;
                System.Collections.Generic.List<double> Exponencial = new System.Collections.Generic.List<double>();
                System.Collections.Generic.List<double> Nash2 = new System.Collections.Generic.List<double>();
                System.Collections.Generic.List<double> LogNormal2 = new System.Collections.Generic.List<double>();
                System.Collections.Generic.List<double> Gumbel2 = new System.Collections.Generic.List<double>();
                System.Collections.Generic.List<double> Gamma2 = new System.Collections.Generic.List<double>();
                System.Collections.Generic.List<double> Normal2 = new System.Collections.Generic.List<double>();
                System.Collections.Generic.List<double> ExponencialConBetta2 = new System.Collections.Generic.List<double>();
                TextProgressBar.Value += new System.Random().Next(5, 20);
                foreach (int TipoDeRetorno in Estacion.TiemposDeRetorno) TiemposDeRetorno.Add(TipoDeRetorno);
                foreach (int Minuto in Estacion.Minutos) Minutos.Add(Minuto);
                Dictionary<int, double> RegistrosPluvialesPorAños = new System.Collections.Generic.Dictionary<int, double>();
                foreach (FormularioParaIDF.RegistroPluvialClass RP in Estacion.RegistrosPluviales)
                {
                    if (RegistrosPluvialesPorAños.ContainsKey(RP.Fecha.Year)) continue;
                    RegistrosPluvialesPorAños.Add(RP.Fecha.Year, 0);
                }
                // Max never sees an empty sequence, because each key came from at least one
                // record; for example, records of 30, 55 and 12 mm in 2001 give 2001 → 55.
                RegistrosPluvialesPorAños.Keys.ToList().ForEach(Key => RegistrosPluvialesPorAños[Key] = Estacion.RegistrosPluviales.ToList().Where(RP => RP.Fecha.Year == Key).Max(RP => RP.Precipitacion));
                foreach (KeyValuePair<int, double> Ration in RegistrosPluvialesPorAños) RegistrosPluviales.Add(Tuple.Create((double)Ration.Key, Ration.Value));
                // GET_Trs24 is read by position, so each distribution must hold at least one value
                // per return period; a shorter list throws, and the catch block handles it.
                for (int i = 0; i < TiemposDeRetorno.Count; i++)
                {
                    Exponencial.Add(MotorParaCurvasIDF.DistribucionExponencialConXoyBetta.GET_Trs24[i]);
                    Nash2.Add(MotorParaCurvasIDF.DistribucionNash.GET_Trs24[i]);
                    LogNormal2.Add(MotorParaCurvasIDF.DistribucionLog_Normal2.GET_Trs24[i]);
                    Gumbel2.Add(MotorParaCurvasIDF.DistribucionGumbel.GET_Trs24[i]);
                    Gamma2.Add(MotorParaCurvasIDF.DistribucionGamma2.GET_Trs24[i]);
                    Normal2.Add(MotorParaCurvasIDF.DistribucionNormal.GET_Trs24[i]);
                    ExponencialConBetta2.Add(MotorParaCurvasIDF.DistribucionExponencialConBetta.GET_Trs24[i]);
                }
                TextProgressBar.Value += new System.Random().Next(5, 20);
                // Each array has the shape of the range it is assigned to, because Range.Value
                // with a 2-D array fills cells by row and column; Reporte1 has 9 rows for C3:C11,
                // Reporte2 has 5 for I32:I36 and Reporte3 has 7 for H40:H46.
                object[,] Reporte1 = new object[9, 1];
                object[,] Reporte2 = new object[5, 1];
                object[,] Reporte3 = new object[7, 1];
                object[,] Reporte4 = new object[TiemposDeRetorno.Count, 8];
                object[,] Reporte5 = new object[6, 1];
                object[,] Reporte6 = new object[3, 1];
                object[,] Reporte7 = new object[RegistrosPluviales.Count, 2];
                // Column 0 of each row is the return period and columns 1–7 are the seven
                // distributions in a fixed order, which fills E:L from row 56.
                for (int i = 0; i < TiemposDeRetorno.Count; i++)
                {
                    Reporte4[i, 0] = TiemposDeRetorno[i];
                    Reporte4[i, 1] = Nash2[i];
                    Reporte4[i, 2] = Gumbel2[i];
                    Reporte4[i, 3] = Exponencial[i];
                    Reporte4[i, 4] = LogNormal2[i];
                    Reporte4[i, 5] = Gamma2[i];
                    Reporte4[i, 6] = Normal2[i];
                    Reporte4[i, 7] = ExponencialConBetta2[i];
                }
                Reporte1[0, 0] = Estado;
                Reporte1[1, 0] = Municipio;
                Reporte1[2, 0] = Estacion.Nombre;
                Reporte1[3, 0] = ClaveEstacion;
                Reporte1[4, 0] = EstaOperando;
                Reporte1[5, 0] = RH;
                Reporte1[6, 0] = Latitud;
                Reporte1[7, 0] = Longitud;
                Reporte1[8, 0] = Altitud;
                Reporte2[0, 0] = TotalDeRegistros;
                Reporte2[1, 0] = MediaDePrecipitacion;
                Reporte2[2, 0] = DesviacionEstandarDePrecipitaciones;
                Reporte2[3, 0] = MediaDeLogaritmosPrecipitaciones;
                Reporte2[4, 0] = DesviacionEstandarDeLogaritmosPrecipitaciones;
                Reporte5[0, 0] = PrecipitacionP602;
                Reporte5[1, 0] = PrecipitacionP610;
                Reporte5[2, 0] = FactorF;
                Reporte5[3, 0] = FactorA;
                Reporte5[4, 0] = FactorB;
                Reporte5[5, 0] = FactorC;
                Reporte6[0, 0] = MetodoDeAjuste;
                Reporte6[1, 0] = MetodoParaObtenerIntensidad;
                Reporte6[2, 0] = FactorR;
                Reporte3[0, 0] = Nash;
                Reporte3[1, 0] = Gumbel;
                Reporte3[2, 0] = ExponencialConXoyBetta;
                Reporte3[3, 0] = LogNormal2Parametros;
                Reporte3[4, 0] = Gamma2Parametros;
                Reporte3[5, 0] = Normal;
                Reporte3[6, 0] = ExponencialConBetta;
                // Reporte8 is a single row of durations that serves as the header of both duration
                // tables, and Reporte9 is a single column of return periods that serves as their
                // row labels.
                object[,] Reporte8 = new object[1, Minutos.Count];
                object[,] Reporte9 = new object[TiemposDeRetorno.Count, 1];
                for (int i = 0; i < Minutos.Count; i++)
                {
                    Reporte8[0, i] = Minutos[i];
                }
                for (int i = 0; i < TiemposDeRetorno.Count; i++)
                {
                    Reporte9[i, 0] = TiemposDeRetorno[i];
                }
                for (int i = 0; i < RegistrosPluviales.Count; i++)
                {
                    Reporte7[i, 0] = RegistrosPluviales[i].Item1;
                    Reporte7[i, 1] = RegistrosPluviales[i].Item2;
                }
                IntensidadPorMinuto = new object[TiemposDeRetorno.Count, Minutos.Count];
                PrecipitacionPorMinuto = new object[TiemposDeRetorno.Count, Minutos.Count];
                // Each cell [i, k] holds the value for return period i and duration k, so both
                // tables are TiemposDeRetorno.Count by Minutos.Count.
                for (int i = 0; i < TiemposDeRetorno.Count; i++)
                {
                    for (int k = 0; k < Minutos.Count; k++)
                    {
                        PrecipitacionPorMinuto[i, k] = MotorParaCurvasIDF.PrecipitacionAM(TiemposDeRetorno[i], Minutos[k]);
                        IntensidadPorMinuto[i, k] = MotorParaCurvasIDF.IntensidadAM(TiemposDeRetorno[i], Minutos[k]);
                    }
                }
                TextProgressBar.Value += new System.Random().Next(5, 20);
                Excel.Worksheets["Reporte"].Select();
                Excel.Range["C3:C11"].Value = Reporte1;
                Excel.Range["I32:I36"].Value = Reporte2;
                Excel.Range["H40:H46"].Value = Reporte3;
                // The fitted-values table starts at row 56; with 10 return periods it ends at row
                // 65 and covers E56:L65.
                int RenglonActual = 56, RenglonFinal;
                RenglonFinal = RenglonActual + TiemposDeRetorno.Count - 1;
                Excel.Range["E" + RenglonActual + ":" + "L" + RenglonFinal].Value = Reporte4;
                Excel.Range["E" + RenglonActual + ":" + "L" + RenglonFinal].Borders.LineStyle = XlLineStyle.xlContinuous;
                // The chart source starts two rows higher to include the header rows; with 10
                // periods it is E54:L65 and the last two arguments are 65*12.5 = 812.5 and 54*15 =
                // 810.
                this.GenerarGraficaDePuntos(Excel.ActiveSheet, "E" + (RenglonActual - 2) + ":" + "L" + RenglonFinal, 9, "Métodos De Ajuste", "Periodo de retorno (años)", "Precipitacion (mm)", RenglonFinal * 12.5, (RenglonActual - 2) * 15);
                // Clamping to 67 puts the next block at row 72 or lower even when there are few
                // return periods; for example, 5 periods end at row 60 but still give row 72.
                if (RenglonFinal < 67) RenglonFinal = 67;
                RenglonActual = RenglonFinal + 5;
                Excel.Worksheets["Formato"].Select();
                Excel.Range["A7:G13"].Copy();
                Excel.Worksheets["Reporte"].Select();
                // The 7-row styled block from Formato A7:G13 is pasted at E72 in the 10-period
                // case; the values go one row lower, J73:J75 for the method data and F73:F78 for
                // P602, P610 and F, A, B, C.
                Excel.Range["E" + RenglonActual + ":" + "O" + (RenglonActual + 7)].PasteSpecial(XlPasteType.xlPasteAll, XlPasteSpecialOperation.xlPasteSpecialOperationNone, false, false);
                RenglonActual = RenglonActual + 1;
                Excel.Range["J" + RenglonActual + ":" + "J" + (RenglonActual + 2)].Value = Reporte6;
                Excel.Range["F" + RenglonActual + ":" + "F" + (RenglonActual + 5)].Value = Reporte5;
                RenglonActual = RenglonActual + 8;
                // The Formato template gains Minutos.Count - 1 columns at B that copy the
                // formatting of the column to their right, so its header blocks become as wide as
                // the number of durations; for 8 durations there are 7 inserts.
                if (Minutos.Count > 1)
                {
                    Excel.Worksheets["Formato"].Select();
                    for (int i = 0; i < Minutos.Count - 1; i++)
                    {
                        Excel.Range["B1"].EntireColumn.Insert((int)XlInsertShiftDirection.xlShiftToRight, (int)XlInsertFormatOrigin.xlFormatFromRightOrBelow);
                    }
                }
                // The copy covers columns A through Minutos.Count + 1 of the widened template, one
                // label column plus one per duration; for 8 durations rows 1–2 give A1:I2, pasted
                // from E81 to M81 in the running example.
                string F4RowVariableNumber = RangeAddress(Excel.Cells[2, Minutos.Count + 1]); Excel.Range["A1:" + F4RowVariableNumber].Copy();
                Excel.Worksheets["Reporte"].Select();
                string F4RowVariable = RangeAddress(Excel.Cells[RenglonActual, 5 + Minutos.Count]); Excel.Range["E" + RenglonActual + ":" + F4RowVariable].PasteSpecial(XlPasteType.xlPasteAll, XlPasteSpecialOperation.xlPasteSpecialOperationNone, false, false);
                RenglonActual = RenglonActual + 1;
                // The durations header goes one row below the pasted block, from column F, and is
                // followed by the intensity grid; Excel.Cells is 1-based, so column 5 +
                // Minutos.Count is the last duration column, M for 8 durations.
                string F5Row = RangeAddress(Excel.Cells[RenglonActual, 5 + Minutos.Count]); Excel.Range["F" + RenglonActual + ":" + F5Row].Value = Reporte8; RenglonActual = RenglonActual + 1;
                string F6Row3 = RangeAddress(Excel.Cells[RenglonActual + TiemposDeRetorno.Count - 1, 5 + Minutos.Count]); Excel.Range["F" + RenglonActual + ":" + F6Row3].Value = IntensidadPorMinuto;
                Excel.Range["E" + RenglonActual + ":" + "E" + (RenglonActual + TiemposDeRetorno.Count - 1)].Value = Reporte9;
                string F6Row4 = RangeAddress(Excel.Cells[RenglonActual + TiemposDeRetorno.Count - 1, 5 + Minutos.Count]); Excel.Range["E" + RenglonActual + ":" + F6Row4].Borders.LineStyle = XlLineStyle.xlContinuous;
                // The chart range starts on the header row so it includes the durations and the
                // "Tr/Minutos" label written next; for 10 periods and 8 durations the data is
                // E83:M92 and the chart reads E82:M92.
                string F6RowFirst = "E" + (RenglonActual - 1); string F6Row2 = RangeAddress(Excel.Cells[RenglonActual + TiemposDeRetorno.Count - 1, 5 + Minutos.Count]); GenerarGraficaDePuntos(Excel.ActiveSheet, F6RowFirst + ":" + F6Row2, 9, "Intensidad", "Duración(m)", "Intensidad(mm/Hr)", 60 * Minutos.Count + 400, RenglonActual * 15);
                Excel.Range["E" + (RenglonActual - 1) + ":" + "E" + (RenglonActual - 1)].Value = "Tr/Minutos";
                // Skips the table plus two blank rows; in the example 83 + 10 + 2 = 95 is where
                // the precipitation block begins.
                RenglonActual = RenglonActual + TiemposDeRetorno.Count + 2;
                Excel.Worksheets["Formato"].Select();
                // The precipitation block uses the template rows 4–5 of the same widened Formato
                // sheet, so the column inserts above must happen before this copy as well.
                string F3RowVariableNumber = RangeAddress(Excel.Cells[5, Minutos.Count + 1]); Excel.Range["A4:" + F3RowVariableNumber].Copy();
                Excel.Worksheets["Reporte"].Select();
                string F4RowVariable1 = RangeAddress(Excel.Cells[RenglonActual, 5 + Minutos.Count]); Excel.Range["E" + RenglonActual + ":" + F4RowVariable1].PasteSpecial(XlPasteType.xlPasteAll, XlPasteSpecialOperation.xlPasteSpecialOperationNone, false, false);
                RenglonActual = RenglonActual + 1;
                string F5Row1 = RangeAddress(Excel.Cells[RenglonActual, 5 + Minutos.Count]); Excel.Range["F" + RenglonActual + ":" + F5Row1].Value = Reporte8; RenglonActual = RenglonActual + 1;
                string F6Row11 = RangeAddress(Excel.Cells[RenglonActual + TiemposDeRetorno.Count - 1, 5 + Minutos.Count]); Excel.Range["F" + RenglonActual + ":" + F6Row11].Value = PrecipitacionPorMinuto;
                Excel.Range["E" + RenglonActual + ":" + "E" + (RenglonActual + TiemposDeRetorno.Count - 1)].Value = Reporte9;
                string F6Row12 = RangeAddress(Excel.Cells[RenglonActual + TiemposDeRetorno.Count - 1, 5 + Minutos.Count]); Excel.Range["E" + RenglonActual + ":" + F6Row12].Borders.LineStyle = XlLineStyle.xlContinuous;
                // The chart's axis title is the same text as the intensity chart's, although the
                // grid holds PrecipitacionPorMinuto values.
                string F6RowFirst1 = "E" + (RenglonActual - 1); string F6Row21 = RangeAddress(Excel.Cells[RenglonActual + TiemposDeRetorno.Count - 1, 5 + Minutos.Count]); GenerarGraficaDePuntos(Excel.ActiveSheet, F6RowFirst1 + ":" + F6Row21, 9, "Precipitación", "Duración(m)", "Intensidad(mm/Hr)", 60 * Minutos.Count + 400, RenglonActual * 15);
                Excel.Range["E" + (RenglonActual - 1) + ":" + "E" + (RenglonActual - 1)].Value = "Tr/Minutos";
                RenglonActual = RenglonActual + TiemposDeRetorno.Count + 2;
                // The annual maxima table does not follow the running row; it is placed near the
                // top in B:C starting at row 14, one row per year.
                RenglonActual = 14;
                RenglonFinal = RenglonActual + RegistrosPluviales.Count - 1;
                Excel.Range["B" + RenglonActual + ":" + "C" + RenglonFinal].Value = Reporte7;
                Excel.Range["B" + RenglonActual + ":" + "C" + RenglonFinal].Borders.LineStyle = XlLineStyle.xlDouble;
                // The scatter chart is built on the Reporte sheet over the same B:C range, with
                // the year count as its third argument.
                GenerarGraficaDeDispersion(Excel.Worksheets["Reporte"], "B" + RenglonActual + ":" + "C" + RenglonFinal, RegistrosPluviales.Count, "Registros", "Años", "Precipitación");
                Excel.Worksheets["Formato"].Delete();
                TextProgressBar.Value += new System.Random().Next(5, 20);
                Excel.ActiveWorkbook.Author = "Software GALDANEX";
                // SaveAs writes the workbook to Ruta using default format and options except for
                // the access mode.
                Excel.ActiveWorkbook.SaveAs(Ruta, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, XlSaveAsAccessMode.xlNoChange, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                TextProgressBar.Value = 100;
                // The temporary copy is removed only on this success path; if an exception occurs
                // the file stays in the temp folder.
                if (File.Exists(data)) File.Delete(data);
            }
            catch (System.Exception ex)
            {
                // The failure is stored in the form's Exception member and then reported through
                // the web service; the finally block below still releases Excel.
                Exception = ex;
                GALDANEX.WebService.SendException(Assembly.GetExecutingAssembly(), ex, this, null);
            }
            finally { LiberarExcel(Excel); }
        }
    }
}
