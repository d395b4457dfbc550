/*
 * Builds the hydraulic calculation workbook by copying an embedded .xlsx template to a temporary
 * file, opening it in a hidden Excel instance through COM, filling the "Cálculo Hidráulico" and
 * "Gastos De Diseño" sheets from the segments in DrenajeUrbano.Tramos, saving to Ruta and deleting
 * the temporary copy. Each sheet is filled in the same steps: write the header cells, copy the
 * formatted template row 14 down to one row per segment, gather segment properties into per-column
 * lists, pack them into two-dimensional arrays and assign each array to a block of cells in one
 * call. The second sheet also gets a totals row of SUM and design-flow formulas just below the
 * last segment. The Excel field is shared with LiberarExcel, which releases it whether the report
 * succeeds or fails.
 */
using GALDANEX;
using BraroMex;
using Microsoft.Office.Interop.Excel;
using static ZenviTo.MotorParaCalculoHidraulico;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace ZenviTo
{
    partial class GeneradorDeReportesEnExcel : Form
    {
        /// <summary>
        /// Has the signature of a BackgroundWorker DoWork handler. Both arguments are ignored, and
        /// its inputs come from DrenajeUrbano, Ruta and the Excel field. Failures are not rethrown
        /// but kept in the Exception field, so callers must check it to know whether the file was
        /// written.
        /// </summary>
        private void ReporteDeCalculoHidraulico(object Object, DoWorkEventArgs DoWorkEventArgs)
        {
            try
            {
                #region Cargando Excel

                // The temporary file is named from the current time down to the second and has no
                // extension. Excel therefore works on a private copy and the embedded resource is
                // never modified.
                string TemporalExcel = Path.GetTempPath() + DateTime.Now.ToString("yyyyMMddHHmmss");
                FileStream Stream = new FileStream(TemporalExcel, FileMode.Create, FileAccess.Write);
                // If the resource name does not match exactly, GetManifestResourceStream returns
                // null and CopyTo throws, which sends control to the catch block.
                Assembly.GetExecutingAssembly().GetManifestResourceStream("ZenviTo.Resources.Reportes.CalculoHidraulico.xlsx").CopyTo(Stream);
                // The stream is closed before Excel opens the path, so the copy is fully flushed
                // and no longer held by this process.
                Stream.Close();

                // Random.Next excludes its upper bound, so the bar shows a value from 5 to 19
                // while Excel starts.
                TextProgressBar.Value = new Random().Next(5, 20);
                // Excel is created late-bound from its ProgID, which only works where Excel is
                // installed and registered.
                Type ObjetoExcel = Type.GetTypeFromProgID("Excel.Application");
                Excel = (Microsoft.Office.Interop.Excel.Application)Activator.CreateInstance(ObjetoExcel);
                Excel.Visible = false;
                // With alerts off, the hidden instance shows no dialogs. This also lets SaveAs
                // replace an existing file at Ruta without asking.
                Excel.DisplayAlerts = false;
                Excel.Workbooks.Open(TemporalExcel,
                System.Type.Missing, System.Type.Missing, System.Type.Missing,
                System.Type.Missing, System.Type.Missing, System.Type.Missing,
                System.Type.Missing, System.Type.Missing, System.Type.Missing,
                System.Type.Missing, System.Type.Missing, System.Type.Missing,
                System.Type.Missing, System.Type.Missing);

                #endregion

                #region Pestaña de cálculo hidráulico

                // Excel.Range on the Application addresses the active sheet. This Select therefore
                // decides where every following Range call writes, until the next Select.
                Excel.Worksheets["Cálculo Hidráulico"].Select();

                Excel.Range["E2:E2"].Value = DrenajeUrbano.NombreProyecto;
                Excel.Range["E3:E3"].Value = DrenajeUrbano.Localidad;
                Excel.Range["E4:E4"].Value = DrenajeUrbano.Municipio;
                Excel.Range["E5:E5"].Value = DrenajeUrbano.Estado;
                Excel.Range["E6:E6"].Value = DrenajeUrbano.Archivo;
                Excel.Range["E7:E7"].Value = DrenajeUrbano.Fecha;

                // Row 14 is the template's first data row, and its formatting is what gets copied
                // for the other segments.
                int Filas = 14;

                #region Llenado de tabla

                // The copy and paste repeats row 14, with its formats and formulas, into rows 15
                // through 13 + N, where N is the segment count. With N = 10 that is rows 15 to 23,
                // so ten formatted rows exist before any value is written.
                dynamic Inicio = Excel.Range["B" + Filas.ToString() + ":AK" + Filas.ToString()];
                dynamic Destino = Excel.Range["B" + (Filas + 1).ToString() + ":AK" + (DrenajeUrbano.Tramos.Count + Filas - 1).ToString()];
                Inicio.Copy(System.Type.Missing);
                Destino.PasteSpecial(XlPasteType.xlPasteAll, XlPasteSpecialOperation.xlPasteSpecialOperationNone, false, false);

                #endregion

                #region Vaciado de valores

                // Each list gathers one column in the order of DrenajeUrbano.Tramos. The same
                // index in every list refers to the same segment, which the packing loop below
                // depends on.
                List<object> Id = new List<object>();
                List<object> Longitud = new List<object>();
                List<object> ElevacionInicioSuperficie = new List<object>();
                List<object> ElevacionFinalSuperficie = new List<object>();
                List<object> Pendiente = new List<object>();
                List<object> Diametro = new List<object>();
                List<object> DiametroNominal = new List<object>();
                List<object> NumeroDeTubos = new List<object>();
                List<object> Material = new List<object>();
                List<object> Rugosidad = new List<object>();
                List<object> CotaClaveInicial = new List<object>();
                List<object> CotaClaveFinal = new List<object>();
                List<object> CotaArrastreInicial = new List<object>();
                List<object> CotaArrastreFinal = new List<object>();
                List<object> Caida = new List<object>();

                foreach (MotorParaCalculoHidraulico.DrenajeUrbano.Tramo Tramo in DrenajeUrbano.Tramos)
                {
                    Id.Add(Tramo.Id);
                    Longitud.Add(Tramo.Longitud);
                    ElevacionInicioSuperficie.Add(Tramo.PozoInicial.Elevacion);
                    ElevacionFinalSuperficie.Add(Tramo.PozoFinal.Elevacion);
                    // Pendiente and Diametro are multiplied by 1000 before being written, while
                    // the other properties go to the sheet unchanged.
                    Pendiente.Add(Tramo.Pendiente * 1000.0);
                    Diametro.Add(Tramo.Diametro * 1000.0);
                    DiametroNominal.Add(Tramo.DiametroNominalIN);
                    NumeroDeTubos.Add(Tramo.NumeroDeTubos);
                    Material.Add(Tramo.NombreMaterialSiglas);
                    Rugosidad.Add(Tramo.CoeficienteDeRugosidad);
                    CotaClaveInicial.Add(Tramo.CotaClaveInicial);
                    CotaClaveFinal.Add(Tramo.CotaClaveFinal);
                    CotaArrastreInicial.Add(Tramo.CotaArrastreInicial);
                    CotaArrastreFinal.Add(Tramo.CotaArrastreFinal);
                    Caida.Add(Tramo.Caida);
                }

                int NumeroTotalRegistros = DrenajeUrbano.Tramos.Count;
                // Each array has one row per segment and as many columns as the block it fills,
                // because assigning an object[,] to Range.Value needs matching dimensions. One
                // assignment per block replaces one COM call per cell.
                object[,] Identificador = new object[NumeroTotalRegistros, 2];
                object[,] Longitudes = new object[NumeroTotalRegistros, 2];
                object[,] Pendientes = new object[NumeroTotalRegistros, 1];
                object[,] Tubos = new object[NumeroTotalRegistros, 5];
                object[,] ElevacionesTubos = new object[NumeroTotalRegistros, 5];

                for (int Contador = 0; Contador < NumeroTotalRegistros; Contador++)
                {
                    // Column order in each array follows the sheet from left to right. That is B
                    // Id, C Longitud, F and G the two well elevations, I Pendiente, K to O
                    // DiametroNominalIN, Diametro, NumeroDeTubos, material, rugosidad, and AD to
                    // AH CotaClaveInicial, CotaClaveFinal, CotaArrastreInicial, CotaArrastreFinal,
                    // Caida.
                    Identificador[Contador, 0] = Id[Contador];
                    Identificador[Contador, 1] = Longitud[Contador];
                    Longitudes[Contador, 0] = ElevacionInicioSuperficie[Contador];
                    Longitudes[Contador, 1] = ElevacionFinalSuperficie[Contador];
                    Pendientes[Contador, 0] = Pendiente[Contador];
                    Tubos[Contador, 0] = DiametroNominal[Contador];
                    Tubos[Contador, 1] = Diametro[Contador];
                    Tubos[Contador, 2] = NumeroDeTubos[Contador];
                    Tubos[Contador, 3] = Material[Contador];
                    Tubos[Contador, 4] = Rugosidad[Contador];
                    ElevacionesTubos[Contador, 0] = CotaClaveInicial[Contador];
                    ElevacionesTubos[Contador, 1] = CotaClaveFinal[Contador];
                    ElevacionesTubos[Contador, 2] = CotaArrastreInicial[Contador];
                    ElevacionesTubos[Contador, 3] = CotaArrastreFinal[Contador];
                    ElevacionesTubos[Contador, 4] = Caida[Contador];
                }
                #endregion

                #region Introducción de Valores al Excel
                // Every block spans rows 14 to 14 + N - 1, which for N = 10 is rows 14 to 23,
                // exactly the rows prepared by the paste.
                Excel.Range["B" + Filas.ToString() + ":C" + (Filas + NumeroTotalRegistros - 1).ToString()].Value = Identificador;
                Excel.Range["F" + Filas.ToString() + ":G" + (Filas + NumeroTotalRegistros - 1).ToString()].Value = Longitudes;
                Excel.Range["I" + Filas.ToString() + ":I" + (Filas + NumeroTotalRegistros - 1).ToString()].Value = Pendientes;
                Excel.Range["K" + Filas.ToString() + ":O" + (Filas + NumeroTotalRegistros - 1).ToString()].Value = Tubos;
                Excel.Range["AD" + Filas.ToString() + ":AH" + (Filas + NumeroTotalRegistros - 1).ToString()].Value = ElevacionesTubos;
                #endregion
                #endregion

                #region Gasto de diseño

                // The second sheet puts the same six header values in column K instead of E.
                Excel.Worksheets["Gastos De Diseño"].Select();
                Excel.Range["K2:K2"].Value = DrenajeUrbano.NombreProyecto;
                Excel.Range["K3:K3"].Value = DrenajeUrbano.Localidad;
                Excel.Range["K4:K4"].Value = DrenajeUrbano.Municipio;
                Excel.Range["K5:K5"].Value = DrenajeUrbano.Estado;
                Excel.Range["K6:K6"].Value = DrenajeUrbano.Archivo;
                Excel.Range["K7:K7"].Value = DrenajeUrbano.Fecha;

                // E4 and E7 get plain values here, but both are replaced further down by formulas
                // that point at the totals row.
                Excel.Range["E4:E4"].Value = DrenajeUrbano.LongitudSanitaria;
                // The project population goes to E3 only when BPoblacionLongitudinal is set;
                // otherwise E3 gets 0.
                Excel.Range["E3:E3"].Value = (DrenajeUrbano.BPoblacionLongitudinal ? DrenajeUrbano.PoblacionDeProyecto : 0);
                Excel.Range["E7:E7"].Value = DrenajeUrbano.NumeroDeUnidadesDrenadas;
                Excel.Range["E13:E13"].Value = DrenajeUrbano.DotacionPorPersona;
                Excel.Range["E14:E14"].Value = DrenajeUrbano.AportacionPorPersona;
                Excel.Range["E16:E16"].Value = DrenajeUrbano.CoeficienteDeSeguridadPoblacion;
                Excel.Range["E18:E18"].Value = DrenajeUrbano.GastoMinimPorTramo;

                // InicioDeFilas keeps the first data row, because Filas later moves to the last
                // data row and then to the totals row while the SUM ranges still need the start.
                Filas = 14;
                int InicioDeFilas = Filas;


                #region Llenado de los tramos

                // This repeats the first sheet's row replication over the wider H:AU block.
                Inicio = Excel.Range["H" + Filas.ToString() + ":AU" + Filas.ToString()];
                Destino = Excel.Range["H" + (Filas + 1).ToString() + ":AU" + (DrenajeUrbano.Tramos.Count + Filas - 1).ToString()];
                Inicio.Copy(System.Type.Missing);
                Destino.PasteSpecial(XlPasteType.xlPasteAll, XlPasteSpecialOperation.xlPasteSpecialOperationNone, false, false);

                List<object> NombreTramos = new List<object>();
                List<object> LongitudesTramos = new List<object>();
                List<object> LongitudTributariasTramos = new List<object>();
                List<object> LongitudesAcumuladas = new List<object>();
                List<object> UnidadesDrenadas = new List<object>();
                List<object> UnidadesDrenadasTributarias = new List<object>();
                List<object> UnidadesDrenadasAcumuladas = new List<object>();
                List<object> DensidadDePoblacionesPorDenuncia = new List<object>();
                List<object> SumatoriaSanitariaCm = new List<object>();
                List<object> SumatoriaSanitariaCme = new List<object>();
                List<object> SumatoriaSanitariaCma = new List<object>();
                List<object> SumatoriaPluvialCm = new List<object>();
                List<object> SumatoriaPluvialCme = new List<object>();
                List<object> SumatoriaPluvialCma = new List<object>();
                List<object> SumatoriaPluvialM = new List<object>();
                List<object> SumatoriaPluvialMe = new List<object>();
                List<object> SumatoriaPluvialMa = new List<object>();
                List<object> PoblacionDeTramos = new List<object>();
                foreach (MotorParaCalculoHidraulico.DrenajeUrbano.Tramo Tramo in DrenajeUrbano.Tramos)
                {
                    NombreTramos.Add(Tramo.NombreTramo);
                    LongitudesTramos.Add(Tramo.Longitud);
                    LongitudTributariasTramos.Add(Tramo.LongitudTributaria);
                    LongitudesAcumuladas.Add(Tramo.LongitudAcumulada);
                    UnidadesDrenadas.Add(Tramo.UnidadesDrenadas);
                    UnidadesDrenadasTributarias.Add(Tramo.UnidadesDrenadasTributarias);
                    UnidadesDrenadasAcumuladas.Add(Tramo.UnidadesDrenadasAcumuladas);
                    DensidadDePoblacionesPorDenuncia.Add(Tramo.DensidadPorUnidadDrenada);
                    PoblacionDeTramos.Add(Tramo.PoblacionPorUnidadesDrenadasAcumuladas);
                    SumatoriaSanitariaCm.Add(Tramo.SumatoriaGastosPuntualesSanitarios);
                    SumatoriaSanitariaCme.Add(Tramo.SumatoriaGastosPuntualesSanitariosTributarios);
                    SumatoriaSanitariaCma.Add(Tramo.SumatoriaGastosPuntualesSanitariosAcumulados);
                    SumatoriaPluvialCm.Add(Tramo.SumatoriaGastosPuntualesPluviales);
                    SumatoriaPluvialCme.Add(Tramo.SumatoriaGastosPuntualesPluvialesTributarios);
                    SumatoriaPluvialCma.Add(Tramo.SumatoriaGastosPuntualesPluvialesAcumulados);
                    SumatoriaPluvialM.Add(Tramo.SumatoriaGastosPuntualesPluvialesSimplificados);
                    SumatoriaPluvialMe.Add(Tramo.SumatoriaGastosPuntualesPluvialesSimplificadosTributarios);
                    SumatoriaPluvialMa.Add(Tramo.SumatoriaGastosPuntualesPluvialesSimplificadosAcumulados);
                }
                // Array widths match their targets: H:K and M:P have four columns, R has one and
                // Z:AO has sixteen.
                object[,] LongitudesT = new object[DrenajeUrbano.Tramos.Count, 4];
                object[,] UDrenadosT = new object[DrenajeUrbano.Tramos.Count, 4];
                object[,] DensidadesDePoblacionPorUnidadDrenada = new object[DrenajeUrbano.Tramos.Count, 1];
                object[,] Gastos = new object[DrenajeUrbano.Tramos.Count, 16];

                for (int Contador = 0; Contador < DrenajeUrbano.Tramos.Count; Contador++)
                {
                    // H:K holds name, length, tributary length and accumulated length, and M:P
                    // holds the three drained-unit counts with DensidadPorUnidadDrenada in P.
                    // Column R receives PoblacionPorUnidadesDrenadasAcumuladas.
                    LongitudesT[Contador, 0] = NombreTramos[Contador];
                    LongitudesT[Contador, 1] = LongitudesTramos[Contador];
                    LongitudesT[Contador, 2] = LongitudTributariasTramos[Contador];
                    LongitudesT[Contador, 3] = LongitudesAcumuladas[Contador];

                    UDrenadosT[Contador, 0] = UnidadesDrenadas[Contador];
                    UDrenadosT[Contador, 1] = UnidadesDrenadasTributarias[Contador];
                    UDrenadosT[Contador, 2] = UnidadesDrenadasAcumuladas[Contador];
                    UDrenadosT[Contador, 3] = DensidadDePoblacionesPorDenuncia[Contador];

                    DensidadesDePoblacionPorUnidadDrenada[Contador, 0] = PoblacionDeTramos[Contador];

                    // Z, AE, AJ and AO repeat the segment name, and each of the first three names
                    // is followed by its three sums. AD, AI and AN get empty strings, which
                    // overwrite whatever the pasted template row held in those cells.
                    Gastos[Contador, 0] = NombreTramos[Contador];
                    Gastos[Contador, 1] = SumatoriaSanitariaCm[Contador];
                    Gastos[Contador, 2] = SumatoriaSanitariaCme[Contador];
                    Gastos[Contador, 3] = SumatoriaSanitariaCma[Contador];
                    Gastos[Contador, 4] = "";

                    Gastos[Contador, 5] = NombreTramos[Contador];
                    Gastos[Contador, 6] = SumatoriaPluvialCm[Contador];
                    Gastos[Contador, 7] = SumatoriaPluvialCme[Contador];
                    Gastos[Contador, 8] = SumatoriaPluvialCma[Contador];
                    Gastos[Contador, 9] = "";

                    Gastos[Contador, 10] = NombreTramos[Contador];
                    Gastos[Contador, 11] = SumatoriaPluvialM[Contador];
                    Gastos[Contador, 12] = SumatoriaPluvialMe[Contador];
                    Gastos[Contador, 13] = SumatoriaPluvialMa[Contador];
                    Gastos[Contador, 14] = "";

                    Gastos[Contador, 15] = NombreTramos[Contador];
                }

                Excel.Range["H" + Filas.ToString() + ":K" + (Filas + DrenajeUrbano.Tramos.Count - 1).ToString()].Value = LongitudesT;
                Excel.Range["M" + Filas.ToString() + ":P" + (Filas + DrenajeUrbano.Tramos.Count - 1).ToString()].Value = UDrenadosT;
                Excel.Range["R" + Filas.ToString() + ":R" + (Filas + DrenajeUrbano.Tramos.Count - 1).ToString()].Value = DensidadesDePoblacionPorUnidadDrenada;
                Excel.Range["Z" + InicioDeFilas.ToString() + ":AO" + (Filas + DrenajeUrbano.Tramos.Count - 1).ToString()].Value = Gastos;

                #endregion

                // Filas now points at the last data row, 13 + N, which is row 23 for N = 10. That
                // is where the double bottom borders close columns I, L:M and Q:X.
                Filas = Filas + DrenajeUrbano.Tramos.Count - 1;

                Excel.Range["I" + Filas.ToString() + ":I" + Filas.ToString()].Borders[XlBordersIndex.xlEdgeBottom].LineStyle = XlLineStyle.xlDouble;
                Excel.Range["L" + Filas.ToString() + ":M" + Filas.ToString()].Borders[XlBordersIndex.xlEdgeBottom].LineStyle = XlLineStyle.xlDouble;
                Excel.Range["Q" + Filas.ToString() + ":X" + Filas.ToString()].Borders[XlBordersIndex.xlEdgeBottom].LineStyle = XlLineStyle.xlDouble;

                // The totals row sits directly under the data, at row 14 + N. For N = 10 each SUM
                // below goes in row 24 and covers rows 14 to 23.
                Filas++;

                #region Fórmulas
                Excel.Range["I" + Filas.ToString() + ":I" + Filas.ToString()].Formula = "=SUM(I" + InicioDeFilas.ToString() + ":I" + (Filas - 1).ToString() + ")";
                Excel.Range["L" + Filas.ToString() + ":L" + Filas.ToString()].Formula = "=SUM(L" + InicioDeFilas.ToString() + ":L" + (Filas - 1).ToString() + ")";
                Excel.Range["M" + Filas.ToString() + ":M" + Filas.ToString()].Formula = "=SUM(M" + InicioDeFilas.ToString() + ":M" + (Filas - 1).ToString() + ")";
                Excel.Range["Q" + Filas.ToString() + ":Q" + Filas.ToString()].Formula = "=SUM(Q" + InicioDeFilas.ToString() + ":Q" + (Filas - 1).ToString() + ")";
                // S adds the L and Q totals, and the T factor below is derived from it.
                Excel.Range["S" + Filas.ToString() + ":S" + Filas.ToString()].Formula = "= L" + Filas.ToString() + "+Q" + Filas.ToString();
                // Peaking factor from S: 3.8 below 1000, 2 from 100000 up, and 1 + 14 / (4 +
                // SQRT(S/1000)) in between. For S = 9000 that gives 1 + 14 / 7 = 3. The two limits
                // are reached at the edges of the range: S = 1000 gives 3.8 and S = 100000 gives ≈
                // 2.
                Excel.Range["T" + Filas.ToString() + ":T" + Filas.ToString()].Formula = "=IF(S" + Filas.ToString() + "<1000,3.8,IF(S" + Filas.ToString() + "<100000,(1+(14/(4+SQRT(S" + Filas.ToString() + "/1000)))),2))";
                // U is set before V exists, which is harmless because Excel resolves cell
                // dependencies whatever order the formulas are written in.
                Excel.Range["U" + Filas.ToString() + ":U" + Filas.ToString()].Formula = "= V" + Filas.ToString() + "*0.5";
                // V divides $E$15 × S by 86400, the seconds in a day. E15 is not written by this
                // method, so its value comes from the template.
                Excel.Range["V" + Filas.ToString() + ":V" + Filas.ToString()].Formula = "=($E$15*S" + Filas.ToString() + ")/86400";
                // W scales V by the factor in T, and X then multiplies W by $E$16, which holds
                // CoeficienteDeSeguridadPoblacion. For V = 2, T = 3 and E16 = 1.5, W = 6 and X =
                // 9.
                Excel.Range["W" + Filas.ToString() + ":W" + Filas.ToString()].Formula = "=V" + Filas.ToString() + "*T" + Filas.ToString();
                Excel.Range["X" + Filas.ToString() + ":X" + Filas.ToString()].Formula = "=W" + Filas.ToString() + "*$E$16";

                // E4, E7 and E9 now follow the I, M and Q totals, so edits to the data rows inside
                // Excel update them.
                Excel.Range["E4:E4"].Formula = "=I" + Filas.ToString();
                Excel.Range["E7:E7"].Formula = "=M" + Filas.ToString();
                Excel.Range["E9:E9"].Formula = "=Q" + Filas.ToString();
                #endregion
                #endregion

                #region Guardando y cerrando el Excel
                // The template copy opened above is the active workbook of this new instance, so
                // the author and the save apply to it.
                Excel.ActiveWorkbook.Author = "Software GALDANEX";
                Excel.ActiveWorkbook.SaveAs(Ruta);
                TextProgressBar.Value = 100;

                // After SaveAs the workbook is associated with Ruta, which lets the temporary copy
                // be deleted.
                if (File.Exists(TemporalExcel)) File.Delete(TemporalExcel);
                #endregion
            }
            catch (Exception Exception)
            {
                // The exception is stored for the code that handles completion, then reported
                // through WebService.SendException along with this form.
                this.Exception = Exception;
                WebService.SendException(Assembly.GetExecutingAssembly(), Exception, this, null);
            }
            finally
            {
                // This runs on success and on failure, so the hidden Excel instance is released
                // even when filling the sheets throws.
                LiberarExcel(Excel);
            }
        }
    }
}
