/*
 * Builds a hydraulic-calculation Excel report from the DrenajeUrbano model by filling in a
 * workbook template embedded in the assembly. The template is copied to a temporary file and
 * opened in a hidden Excel instance. The code then works through five sheets in turn: it selects
 * each one, writes project header cells where the sheet has them, and replicates template row 14
 * once per item. On three of the sheets it then writes values in column blocks from 2-D arrays.
 * Segments flagged esRegulacion are left out of every per-segment table, while the manhole sheet
 * lists every Pozo. The workbook is saved to Ruta, and Excel is passed to LiberarExcel on both the
 * success and the error path.
 */
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace ZenviTo
{
    internal partial class GeneradorDeReportesEnExcel : Form
    {
        /// <summary>
        /// Has the (object, DoWorkEventArgs) shape of a background-work handler. Both parameters go
        /// unused; all input comes from the form's DrenajeUrbano, Ruta and Excel members.
        /// </summary>
        private void ReporteDeCalculoHidraulicoV2(object Object, DoWorkEventArgs DoWorkEventArgs)
        {
            try
            {
                // The temporary file name is the current time down to the second, placed under the
                // system temp directory and given no extension.
                string tempPath = Path.GetTempPath() + DateTime.Now.ToString("yyyyMMddHHmmss");
                FileStream fileStream = new FileStream(path: tempPath, mode: FileMode.Create, FileAccess.Write);
                // Excel can only open a workbook from disk, so the embedded template is copied out
                // first. The stream is closed before Workbooks.Open so that the file is no longer
                // held open by this process.
                System.Reflection.Assembly.GetExecutingAssembly()
                    .GetManifestResourceStream("ZenviTo.Resources.Reportes.CalculoHidraulicoV2.xlsx")
                    .CopyTo(fileStream);
                fileStream.Close();
                // Next(5, 20) excludes its upper bound, so the bar shows a value from 5 to 19
                // while Excel starts.
                TextProgressBar.Value = new Random().Next(5, 20);
                // Excel is created late-bound through its ProgID. It is kept hidden, and alerts
                // are turned off so that later copy, paste and SaveAs calls run without dialogs.
                Type officeType = Type.GetTypeFromProgID("Excel.Application");
                Excel = (Microsoft.Office.Interop.Excel.Application)Activator.CreateInstance(officeType);
                Excel.Visible = false;
                Excel.DisplayAlerts = false;
                {
                    Excel.Workbooks.Open(tempPath);
                    // dimension counts the non-regulation segments; it is the row count of every
                    // segment table. dimensionRegulacion is the remainder of the segment list.
                    int dimension = DrenajeUrbano.Tramos.Where(x => x.esRegulacion == false).ToList().Count;
                    int dimensionRegulacion = DrenajeUrbano.Tramos.Count - dimension;
                    // The unqualified range lookups that follow act on the active sheet, so each
                    // section selects its sheet before writing.
                    Excel.Worksheets["Cálculo Hidráulico"].Select();

                    Excel["D2:D2"].Value = DrenajeUrbano.NombreProyecto;
                    Excel["D3:D3"].Value = DrenajeUrbano.Localidad;
                    Excel["D4:D4"].Value = DrenajeUrbano.Municipio;
                    Excel["D5:D5"].Value = DrenajeUrbano.Estado;
                    Excel["D6:D6"].Value = DrenajeUrbano.Archivo;
                    Excel["D7:D7"].Value = DrenajeUrbano.Fecha;

                    // Row 14 is the template's first data row, and it carries the formatting and
                    // formulas for one item.
                    int renglon = 14;
                    int index = renglon;
                    // Row 14 is pasted with everything over the block it starts, so each data row
                    // gets the template's formulas and formats. For example, with 5 segments,
                    // A14:AR14 is pasted over A14:AR18. With a single segment, row 14 already
                    // serves.
                    if (dimension > 1)
                    {
                        dynamic rangoCopy = Excel["A" + renglon + ":AR" + renglon];
                        dynamic rangoPaste = Excel["A" + renglon + ":AR" + (renglon + dimension - 1)];
                        rangoCopy.Copy();
                        rangoPaste.PasteSpecial(Microsoft.Office.Interop.Excel.XlPasteType.xlPasteAll, Microsoft.Office.Interop.Excel.XlPasteSpecialOperation.xlPasteSpecialOperationNone, false, false);
                    }
                    // These are parallel lists, one entry per non-regulation segment, all kept in
                    // the segments' order. The loop below relies on each list having exactly
                    // dimension entries.
                    List<object> TramoID = new List<object>(); List<object> LongitudReportado = new List<object>(); List<object> ElevacionPozoInicial = new List<object>(); List<object> ElevacionPozoFinal = new List<object>();
                    List<object> Pendiente = new List<object>(); List<object> NumeroDeTubos = new List<object>(); List<object> NombreDelMaterialAbreviado = new List<object>();
                    List<object> NombreDeSerieESSANDAR = new List<object>(); List<object> NombreDeTuboEstandar = new List<object>(); List<object> CoeficienteDeRugosidad = new List<object>();
                    List<object> Diametro = new List<object>(); List<object> CotaClaveInicial = new List<object>(); List<object> CotaClaveFinal = new List<object>();
                    List<object> CotaArrastreInicial = new List<object>(); List<object> CotaArrastreFinal = new List<object>(); List<object> Caida = new List<object>();
                    foreach (MotorParaCalculoHidraulico.DrenajeUrbano.Tramo tramo in DrenajeUrbano.Tramos)
                    {
                        // This skip uses the same esRegulacion test that produced dimension, which
                        // keeps the list lengths equal to the array row count.
                        if (tramo.esRegulacion) continue;
                        TramoID.Add(tramo.Id);
                        LongitudReportado.Add(tramo.Longitud);
                        ElevacionPozoFinal.Add(tramo.PozoFinal.Elevacion);
                        ElevacionPozoInicial.Add(tramo.PozoInicial.Elevacion);
                        // The slope is written multiplied by 1000. For example, 0.0025 becomes
                        // 2.5.
                        Pendiente.Add(tramo.Pendiente * 1000);
                        NumeroDeTubos.Add(tramo.NumeroDeTubos);
                        NombreDelMaterialAbreviado.Add(tramo.NombreMaterialSiglas);
                        // The series name, the thickness name and the nominal diameter all come
                        // from the catalog entry keyed by the segment's ClaveDeDiametro.
                        NombreDeSerieESSANDAR.Add(BraroMex.Catalogos.Diametros[tramo.ClaveDeDiametro]
                            .Espesor.Serie.Nombre);
                        NombreDeTuboEstandar.Add(BraroMex.Catalogos.Diametros[tramo.ClaveDeDiametro].Espesor
                            .Nombre);
                        CoeficienteDeRugosidad.Add(tramo.CoeficienteDeRugosidad);
                        Diametro.Add(BraroMex.Catalogos.Diametros[tramo.ClaveDeDiametro].DiametroNominal);
                        CotaClaveInicial.Add(tramo.CotaClaveInicial);
                        CotaClaveFinal.Add(tramo.CotaClaveFinal);
                        CotaArrastreInicial.Add(tramo.CotaArrastreInicial);
                        CotaArrastreFinal.Add(tramo.CotaArrastreFinal);
                        Caida.Add(tramo.Caida);
                    }
                    // Each array is sized to one contiguous column block of the sheet, so every
                    // block is written with a single range assignment instead of cell by cell.
                    // Columns between the blocks keep whatever the pasted template row holds.
                    object[,] diametrosA = new object[dimension, 4];
                    object[,] diametrosB = new object[dimension, 1];
                    object[,] diametrosC = new object[dimension, 1];
                    object[,] diametrosD = new object[dimension, 4];
                    object[,] diametrosE = new object[dimension, 1];
                    object[,] diametrosF = new object[dimension, 5];
                    for (int i = 0; i < dimension; i++)
                    {
                        diametrosA[i, 0] = TramoID[i];
                        diametrosA[i, 1] = LongitudReportado[i];
                        diametrosA[i, 2] = ElevacionPozoInicial[i];
                        diametrosA[i, 3] = ElevacionPozoFinal[i];
                        diametrosB[i, 0] = Pendiente[i];
                        diametrosC[i, 0] = NumeroDeTubos[i];
                        diametrosD[i, 0] = NombreDelMaterialAbreviado[i];
                        diametrosD[i, 1] = NombreDeSerieESSANDAR[i];
                        diametrosD[i, 2] = NombreDeTuboEstandar[i];
                        diametrosD[i, 3] = CoeficienteDeRugosidad[i];
                        diametrosE[i, 0] = Diametro[i];
                        diametrosF[i, 0] = CotaClaveInicial[i];
                        diametrosF[i, 1] = CotaClaveFinal[i];
                        diametrosF[i, 2] = CotaArrastreInicial[i];
                        diametrosF[i, 3] = CotaArrastreFinal[i];
                        diametrosF[i, 4] = Caida[i];
                    }
                    // Each range spans exactly as many columns as its array. B:E takes
                    // diametrosA's 4 columns, L:O takes diametrosD's 4, and AJ:AN takes
                    // diametrosF's 5.
                    Excel["B" + renglon + ":E" + (renglon + dimension - 1)].Value = diametrosA;
                    Excel["G" + renglon + ":G" + (renglon + dimension - 1)].Value = diametrosB;
                    Excel["J" + renglon + ":J" + (renglon + dimension - 1)].Value = diametrosC;
                    Excel["L" + renglon + ":O" + (renglon + dimension - 1)].Value = diametrosD;
                    Excel["R" + renglon + ":R" + (renglon + dimension - 1)].Value = diametrosE;
                    Excel["AJ" + renglon + ":AN" + (renglon + dimension - 1)].Value = diametrosF;

                    Excel.Worksheets["Gastos De Diseño"].Select();

                    Excel["K2:K2"].Value = DrenajeUrbano.NombreProyecto;
                    Excel["K3:K3"].Value = DrenajeUrbano.Localidad;
                    Excel["K4:K4"].Value = DrenajeUrbano.Municipio;
                    Excel["K5:K5"].Value = DrenajeUrbano.Estado;
                    Excel["K6:K6"].Value = DrenajeUrbano.Archivo;
                    Excel["K7:K7"].Value = DrenajeUrbano.Fecha;
                    // E4 and E7 receive values here, but the formulas written further down replace
                    // both with references to the totals row.
                    Excel["E4:E4"].Value = DrenajeUrbano.LongitudSanitaria;
                    // The project population is written only when BPoblacionLongitudinal is set;
                    // otherwise the cell gets 0.
                    Excel["E3:E3"].Value = DrenajeUrbano.BPoblacionLongitudinal ? DrenajeUrbano.PoblacionDeProyecto : 0;
                    Excel["E7:E7"].Value = DrenajeUrbano.NumeroDeUnidadesDrenadas;
                    Excel["E13:E13"].Value = DrenajeUrbano.DotacionPorPersona;
                    Excel["E14:E14"].Value = DrenajeUrbano.AportacionPorPersona;
                    Excel["E16:E16"].Value = DrenajeUrbano.CoeficienteDeSeguridadPoblacion;
                    Excel["E18:E18"].Value = DrenajeUrbano.GastoMinimPorTramo;

                    // The row counters are reset because this sheet's data also starts at row 14.
                    renglon = 14; index = renglon;
                    dynamic Rango;
                    dynamic RangoPaste;
                    Rango = Excel["H" + renglon + ":AZ" + renglon];
                    // This paste targets rows 15 through 13 + dimension; with 5 segments, H14:AZ14
                    // goes to H15:AZ18. Unlike the first sheet, it has no dimension > 1 check.
                    RangoPaste = Excel["H" + (renglon + 1) + ":AZ" + (dimension + renglon - 1)];
                    Rango.Copy();
                    RangoPaste.PasteSpecial(Microsoft.Office.Interop.Excel.XlPasteType.xlPasteAll, Microsoft.Office.Interop.Excel.XlPasteSpecialOperation.xlPasteSpecialOperationNone, false, false);

                    // These are parallel lists filled in the same filtered order as the first
                    // sheet's, so row i refers to the same segment on both sheets.
                    List<object> TramoNombre = new List<object>(); List<object> LongitudReportado2 = new List<object>(); List<object> LongitudTributaria = new List<object>(); List<object> LongitudAcumulada = new List<object>();
                    List<object> UnidadesDrenadas = new List<object>(); List<object> UnidadesDrenadasTributarias = new List<object>(); List<object> UnidadesDrenadasAcumuladas = new List<object>(); List<object> DensidadDeDrenaje = new List<object>();
                    List<object> PoblacionPorUnidadesDrenadas = new List<object>(); List<object> GSN = new List<object>(); List<object> GSNT = new List<object>(); List<object> GSNA = new List<object>();
                    List<object> GSSN = new List<object>();
                    List<object> GSSNT = new List<object>(); List<object> GSSNA = new List<object>(); List<object> GSP = new List<object>(); List<object> GSPT = new List<object>();
                    List<object> GSPA = new List<object>();

                    foreach (MotorParaCalculoHidraulico.DrenajeUrbano.Tramo tramo in DrenajeUrbano.Tramos)
                    {
                        if (tramo.esRegulacion) continue;

                        TramoNombre.Add(tramo.NombreTramo);
                        LongitudReportado2.Add(tramo.Longitud);
                        LongitudTributaria.Add(tramo.LongitudTributaria);
                        LongitudAcumulada.Add(tramo.LongitudAcumulada);
                        UnidadesDrenadas.Add(tramo.UnidadesDrenadas);
                        UnidadesDrenadasTributarias.Add(tramo.UnidadesDrenadasTributarias);
                        UnidadesDrenadasAcumuladas.Add(tramo.UnidadesDrenadasAcumuladas);
                        DensidadDeDrenaje.Add(tramo.DensidadPorUnidadDrenada);
                        PoblacionPorUnidadesDrenadas.Add(tramo.PoblacionPorUnidadesDrenadasAcumuladas);
                        GSN.Add(tramo.SumatoriaGastosPuntualesSanitarios);
                        GSNT.Add(tramo.SumatoriaGastosPuntualesSanitariosTributarios);
                        GSNA.Add(tramo.SumatoriaGastosPuntualesSanitariosAcumulados);
                        GSP.Add(tramo.SumatoriaGastosPuntualesPluviales);
                        GSPT.Add(tramo.SumatoriaGastosPuntualesPluvialesTributarios);
                        GSPA.Add(tramo.SumatoriaGastosPuntualesPluvialesAcumulados);
                        // The GSSN lists hold the simplified pluvial sums.
                        GSSN.Add(tramo.SumatoriaGastosPuntualesPluvialesSimplificados);
                        GSSNT.Add(tramo.SumatoriaGastosPuntualesPluvialesSimplificadosTributarios);
                        GSSNA.Add(tramo.SumatoriaGastosPuntualesPluvialesSimplificadosAcumulados);
                    }
                    // gastosA, gastosB and gastosC fill H:K, M:P and R. gastosD spans the 16
                    // columns Z through AO.
                    object[,] gastosA = new object[dimension, 4]; object[,] gastosB = new object[dimension, 4]; object[,] gastosC = new object[dimension, 1];
                    object[,] gastosD = new object[dimension, 16];
                    for (int i = 0; i < dimension; i++)
                    {
                        gastosA[i, 0] = TramoNombre[i];
                        gastosA[i, 1] = LongitudReportado2[i];
                        gastosA[i, 2] = LongitudTributaria[i];
                        gastosA[i, 3] = LongitudAcumulada[i];
                        gastosB[i, 0] = UnidadesDrenadas[i];
                        gastosB[i, 1] = UnidadesDrenadasTributarias[i];
                        gastosB[i, 2] = UnidadesDrenadasAcumuladas[i];
                        gastosB[i, 3] = DensidadDeDrenaje[i];
                        gastosC[i, 0] = PoblacionPorUnidadesDrenadas[i];
                        // gastosD holds three groups: sanitary, pluvial and simplified pluvial.
                        // Each group is the segment name and its own, tributary and accumulated
                        // sums, followed by an empty string that clears a spacer column. The row
                        // closes with the name again.
                        gastosD[i, 0] = TramoNombre[i];
                        gastosD[i, 1] = GSN[i];
                        gastosD[i, 2] = GSNT[i];
                        gastosD[i, 3] = GSNA[i];
                        gastosD[i, 4] = "";
                        gastosD[i, 5] = TramoNombre[i];
                        gastosD[i, 6] = GSP[i];
                        gastosD[i, 7] = GSPT[i];
                        gastosD[i, 8] = GSPA[i];
                        gastosD[i, 9] = "";
                        gastosD[i, 10] = TramoNombre[i];
                        gastosD[i, 11] = GSSN[i];
                        gastosD[i, 12] = GSSNT[i];
                        gastosD[i, 13] = GSSNA[i];
                        gastosD[i, 14] = "";
                        gastosD[i, 15] = TramoNombre[i];
                    }
                    Excel["H" + renglon + ":K" + (renglon + dimension - 1)].Value = gastosA;
                    Excel["M" + renglon + ":P" + (renglon + dimension - 1)].Value = gastosB;
                    Excel["R" + renglon + ":R" + (renglon + dimension - 1)].Value = gastosC;
                    Excel["Z" + index + ":AO" + (renglon + dimension - 1)].Value = gastosD;
                    // renglon now points at the last data row (18 for 5 segments), which gets a
                    // double bottom border under the summed columns.
                    renglon += dimension - 1;
                    Excel["I" + renglon + ":I" + renglon].Borders[XlBordersIndex.xlEdgeBottom].LineStyle = XlLineStyle.xlDouble;
                    Excel["L" + renglon + ":M" + renglon].Borders[XlBordersIndex.xlEdgeBottom].LineStyle = XlLineStyle.xlDouble;
                    Excel["Q" + renglon + ":X" + renglon].Borders[XlBordersIndex.xlEdgeBottom].LineStyle = XlLineStyle.xlDouble;
                    // The totals row sits directly below the data, for example at row 19 summing
                    // rows 14 to 18.
                    renglon += 1;
                    Excel["I" + renglon + ":I" + renglon].Formula = "=SUM(I" + index + ":I" + (renglon - 1) + ")";
                    Excel["L" + renglon + ":L" + renglon].Formula = "=SUM(L" + index + ":L" + (renglon - 1) + ")";
                    Excel["M" + renglon + ":M" + renglon].Formula = "=SUM(M" + index + ":M" + (renglon - 1) + ")";
                    Excel["Q" + renglon + ":Q" + renglon].Formula = "=SUM(Q" + index + ":Q" + (renglon - 1) + ")";
                    // S adds the totals from L and Q, and the formulas from T to X all build on
                    // it.
                    Excel["S" + renglon + ":S" + renglon].Formula = "= L" + renglon + "+Q" + renglon;
                    // The coefficient is 3.8 below 1000, 1 + 14/(4 + SQRT(S/1000)) up to 100000, and 2
                    // above. For example, S = 36000 gives 1 + 14/10 = 2.4.
                    Excel["T" + renglon + ":T" + renglon].Formula = "=IF(S" + renglon + "<1000,3.8,IF(S" + renglon + "<100000,(1+(14/(4+SQRT(S" + renglon + "/1000)))),2))";
                    // U is half of V, and V is computed in the next step. Excel recalculates
                    // formulas, so the order in which they are written does not matter.
                    Excel["U" + renglon + ":U" + renglon].Formula = "= V" + renglon + "*0.5";
                    // The product of E15 and the S total is divided by 86400, the number of
                    // seconds in a day.
                    Excel["V" + renglon + ":V" + renglon].Formula = "=($E$15*S" + renglon + ")/86400";
                    // W scales V by the T coefficient. X then multiplies by E16, which holds
                    // CoeficienteDeSeguridadPoblacion.
                    Excel["W" + renglon + ":W" + renglon].Formula = "=V" + renglon + "*T" + renglon;
                    Excel["X" + renglon + ":X" + renglon].Formula = "=W" + renglon + "*$E$16";
                    // The header inputs E4, E7 and E9 are linked to the totals row, so they follow
                    // the summed length and drained-unit columns.
                    Excel["E4:E4"].Formula = "=I" + renglon;
                    Excel["E7:E7"].Formula = "=M" + renglon;
                    Excel["E9:E9"].Formula = "=Q" + renglon;


                    // On this sheet the header block sits in C4:C9 rather than in rows 2 to 7.
                    Excel.Worksheets["VOL. OBRA POZOS"].Select();

                    Excel["C4:C4"].Value = DrenajeUrbano.NombreProyecto;
                    Excel["C5:C5"].Value = DrenajeUrbano.Localidad;
                    Excel["C6:C6"].Value = DrenajeUrbano.Municipio;
                    Excel["C7:C7"].Value = DrenajeUrbano.Estado;
                    Excel["C8:C8"].Value = DrenajeUrbano.Archivo;
                    Excel["C9:C9"].Value = DrenajeUrbano.Fecha;
                    renglon = 14; index = renglon;
                    // dimension is reused here as the manhole count; every Pozo is listed, with no
                    // regulation filter.
                    dimension = DrenajeUrbano.Pozos.Count;
                    if (dimension > 1)
                    {
                        // Rows are inserted one at a time below row 14. This pushes whatever the
                        // template has below the data row down, so that the pasted rows do not
                        // cover it.
                        for (int i = 0; i < dimension - 1; i++)
                        {
                            Excel.Rows[renglon + 1].Insert(
                                Microsoft.Office.Interop.Excel.XlDirection.xlUp, Microsoft.Office.Interop.Excel.XlInsertFormatOrigin.xlFormatFromRightOrBelow);
                        }
                    }
                    if (dimension > 1)
                    {
                        // Row 14 is copied across A:API into the whole block, giving each manhole
                        // row the template's formulas and formats.
                        Rango = Excel["A" + renglon + ":API" + renglon];
                        RangoPaste = Excel["A" + renglon + ":API" + (renglon + dimension - 1)];
                        Rango.Copy();
                        RangoPaste.PasteSpecial(Microsoft.Office.Interop.Excel.XlPasteType.xlPasteAll, Microsoft.Office.Interop.Excel.XlPasteSpecialOperation.xlPasteSpecialOperationNone, false, false);
                    }
                    List<object> PozoID = new List<object>(); List<object> TipoDePozo = new List<object>(); List<object> CantidadDeDependensias = new List<object>(); List<object> profundidad = new List<object>();
                    foreach (MotorParaCalculoHidraulico.DrenajeUrbano.Pozo pozo in DrenajeUrbano.Pozos)
                    {
                        PozoID.Add(pozo.Id);
                        TipoDePozo.Add(pozo.PozoBase.Tipo);
                        profundidad.Add(pozo.PozoBase.Profundidad);
                        // k becomes the largest NumeroDeTubos among all segments that start or end
                        // at this manhole, regulation segments included, and never drops below 1.
                        // For example, a manhole touched by segments with 1 and 2 tubes gets 2; a
                        // manhole touched by none gets 1.
                        int k = 1;
                        for (int j = 0; j < DrenajeUrbano.Tramos.Count; j++)
                        {
                            if (DrenajeUrbano.Tramos[j].PozoInicial.Id == pozo.Id || DrenajeUrbano.Tramos[j].PozoFinal.Id == pozo.Id)
                            {
                                if (k < DrenajeUrbano.Tramos[j].NumeroDeTubos)
                                {
                                    k = DrenajeUrbano.Tramos[j].NumeroDeTubos;
                                }
                            }
                        }
                        CantidadDeDependensias.Add(k);
                    }
                    // Identifier, type, the k value and depth fill columns A to D, one row per
                    // manhole.
                    object[,] diametros5 = new object[dimension, 4];
                    for (int i = 0; i < dimension; i++)
                    {
                        diametros5[i, 0] = PozoID[i];
                        diametros5[i, 1] = TipoDePozo[i];
                        diametros5[i, 2] = CantidadDeDependensias[i];
                        diametros5[i, 3] = profundidad[i];
                    }
                    Excel["A" + renglon + ":D" + (renglon + dimension - 1)].Value = diametros5;

                    // This sheet and the discharge sheet receive only row space and template
                    // formulas here; no per-segment values are written to them.
                    Excel.Worksheets["Vol. Obra de RED"].Select();
                    Excel["C2:C2"].Value = DrenajeUrbano.NombreProyecto;
                    Excel["C3:C3"].Value = DrenajeUrbano.Localidad;
                    Excel["C4:C4"].Value = DrenajeUrbano.Municipio;
                    Excel["C5:C5"].Value = DrenajeUrbano.Estado;
                    Excel["C6:C6"].Value = DrenajeUrbano.Archivo;
                    Excel["C7:C7"].Value = DrenajeUrbano.Fecha;

                    renglon = 14; index = renglon;
                    // This recomputes the non-regulation segment count, the same value the first
                    // two sheets used.
                    dimension = DrenajeUrbano.Tramos.Count - dimensionRegulacion;
                    if (dimension > 1)
                    {
                        for (int i = 0; i < dimension - 1; i++)
                        {
                            Excel.Rows[renglon + 1].Insert(
                                Microsoft.Office.Interop.Excel.XlDirection.xlUp, Microsoft.Office.Interop.Excel.XlInsertFormatOrigin.xlFormatFromRightOrBelow);
                        }
                    }
                    if (dimension > 1)
                    {
                        // The template row is copied across A:APQ on this sheet, while the manhole
                        // and discharge sheets use A:API.
                        Rango = Excel["A" + renglon + ":APQ" + renglon];
                        RangoPaste = Excel["A" + renglon + ":APQ" + (renglon + dimension - 1)];
                        Rango.Copy();
                        RangoPaste.PasteSpecial(Microsoft.Office.Interop.Excel.XlPasteType.xlPasteAll, Microsoft.Office.Interop.Excel.XlPasteSpecialOperation.xlPasteSpecialOperationNone, false, false);
                    }

                    // The discharge sheet reuses dimension from the network sheet, so it gets one
                    // row per non-regulation segment. It has no header cells to fill.
                    Excel.Worksheets["Vol. Obra de DESCARGAS"].Select();

                    renglon = 14; index = renglon;
                    if (dimension > 1)
                    {
                        for (int i = 0; i < dimension - 1; i++)
                        {
                            Excel.Rows[renglon + 1].Insert(
                                Microsoft.Office.Interop.Excel.XlDirection.xlUp, Microsoft.Office.Interop.Excel.XlInsertFormatOrigin.xlFormatFromRightOrBelow);
                        }
                    }
                    if (dimension > 1)
                    {
                        Rango = Excel["A" + renglon + ":API" + renglon];
                        RangoPaste = Excel["A" + renglon + ":API" + (renglon + dimension - 1)];
                        Rango.Copy();
                        RangoPaste.PasteSpecial(Microsoft.Office.Interop.Excel.XlPasteType.xlPasteAll, Microsoft.Office.Interop.Excel.XlPasteSpecialOperation.xlPasteSpecialOperationNone, false, false);
                    }

                    // Sets the workbook's author property before saving.
                    Excel.ActiveWorkbook.Author = "Software GALDANEX";
                    // With alerts off, an existing file at Ruta is replaced without a prompt.
                    Excel.ActiveWorkbook.SaveAs(Ruta);
                    TextProgressBar.Value = 100;
                }
                // The temporary copy of the template is deleted only when the code reaches this
                // point without an exception.
                if (File.Exists(tempPath)) File.Delete(tempPath);
            }
            catch (Exception ex)
            {
                // The exception is kept in the form's Exception member and then passed to the
                // web-service reporting call together with the assembly and the form.
                Exception = ex;
                GALDANEX.WebService.SendException(System.Reflection.Assembly.GetExecutingAssembly(), ex, this);
            }
            finally
            {
                LiberarExcel(Excel);
            }
        }
    }
}
