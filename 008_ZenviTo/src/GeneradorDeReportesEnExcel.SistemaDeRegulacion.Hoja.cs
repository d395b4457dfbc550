/*
 * Builds a bill-of-materials workbook for the current regulation system by copying an embedded
 * .xlsx template to a temp file, opening it in a hidden Excel instance and writing values into
 * fixed cells. Header cells, calculation results, chamber and lid counts, geotextile quantities
 * from a Despiese built on the same system, and inlet and outlet fitting tables go into their own
 * fixed blocks, with rows hidden when their quantity does not apply. The shared Excel field is
 * created here and released in the finally block through LiberarExcel. The result is saved to
 * Ruta, and any exception is stored in this.Exception and reported.
 */
using System;
using System.Reflection;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using BraroMex;

namespace ZenviTo
{
    internal partial class GeneradorDeReportesEnExcel : Form
    {
        /// <summary>
        /// The signature matches a BackgroundWorker DoWork handler; neither parameter is read, and
        /// all input comes from the SistemaDeRegulacion and Ruta members.
        /// </summary>
        private void ReporteSistemaDeRegulacion(object Object, DoWorkEventArgs DoWorkEventArgs)
        {
            // Everything from the temp copy to the save sits in one try so that any failure lands
            // in the catch and Excel is still released by the finally.
            try
            {
                // Ruta del archivo temporal
                string TempPath = Path.GetTempPath() + DateTime.Now.ToString("yyyyMMddHHmmss");
                // Transmitir archivo de recursos al temporal
                FileStream FileStream = new FileStream(TempPath, FileMode.Create, FileAccess.Write);
                // The temp name is the timestamp to the second with no extension, so two reports
                // started in the same second would share one file.
                Assembly.GetExecutingAssembly().GetManifestResourceStream("ZenviTo.Resources.Reportes.SistemaDeRegulacionDespiese.xlsx").CopyTo(FileStream);
                // The stream must be closed before Excel opens the file, or the workbook could be
                // opened while the handle is still held for writing.
                FileStream.Close();

                //Avance de la barra
                TextProgressBar.Value = new Random().Next(5, 20);

                //Iniciar Excel
                Type ExcelType = Type.GetTypeFromProgID("Excel.Application");
                // The instance is created late-bound from its ProgID and stored in the Excel
                // field, which the finally block hands to LiberarExcel.
                Excel = (Microsoft.Office.Interop.Excel.Application)Activator.CreateInstance(ExcelType);
                Excel.Visible = false;
                // With alerts off, SaveAs overwrites an existing file at Ruta without a prompt
                // that would block this hidden instance.
                Excel.DisplayAlerts = false;
                Excel.Workbooks.Open(TempPath, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value);                              

                Excel.Range[ "C4:C4"].Value = SistemaDeRegulacion.Sufijo;
                // Values are formatted as strings before they reach the sheet, so the cells hold
                // text. N2 follows the current culture, so 1234.5 becomes "1,234.50" under an
                // en-US culture.
                Excel.Range[ "C5:C5"].Value = $"{SistemaDeRegulacion.VolumenAlmacenado.ToString("N2")}m³";
                Excel.Range[ "C6:C6"].Value = SistemaDeRegulacion.Camara.Nombre;

                // Each inner array is one row, giving a 12×1 block that matches the 12 cells D10
                // to D21. The empty string clears D17. Derivations are written as a number, less
                // one, so 4 inlet derivations show 3.
                object[,] CalculosArray = { { SistemaDeRegulacion.Area.ToString("N2") }, { SistemaDeRegulacion.Perimetro.ToString("N2") }, { SistemaDeRegulacion.Colchon.ToString("N4") }, { SistemaDeRegulacion.Plantilla.ToString("N4") }, { SistemaDeRegulacion.Separacion.ToString("N4") }, { SistemaDeRegulacion.LongitudDeHileraAisladoraDeEntrada.ToString("N2") }, { SistemaDeRegulacion.NoDeDerivacionesDeEntrada - 1 }, { string.Empty }, { (SistemaDeRegulacion.Camara.VolumenDeCamara * SistemaDeRegulacion.NoDeCamaras).ToString("N2") }, { (SistemaDeRegulacion.Camara.VolumenDeTapa * SistemaDeRegulacion.NoDeTapas).ToString("N2") }, { SistemaDeRegulacion.CantidadDeGrava.ToString("N2") }, { SistemaDeRegulacion.VolumenDeGrava.ToString("N2") } };
                Excel.get_Range("D10:D21").Value = CalculosArray;

                object[,] NoDeCamarasYTapas = { { "Cámaras " + SistemaDeRegulacion.Camara.Nombre, null, SistemaDeRegulacion.NoDeCamaras.ToString("N2") }, { "Tapas " + SistemaDeRegulacion.Camara.Nombre, null, SistemaDeRegulacion.NoDeTapas.ToString("N2") } };
                // The null middle element clears column C, and the counts land in column D.
                Excel.get_Range("B25:D26").Value = NoDeCamarasYTapas;

                // The Despiese is built from the same SistemaDeRegulacion, so the geotextile
                // figures below agree with the values already written.
                var Despiese = new MotorParaCalculoDeRegulacion.Despiese(SistemaDeRegulacion);

                object[,] Geocompuestos = { { Despiese.GeotextilNoTejido.ToString("N2") }, { Despiese.CantidadDeRolloDeGeotextilNoTejido.ToString("N2") } };
                Excel.get_Range("D29:D30").Value = Geocompuestos;

                object[,] Geotextiles = { { Despiese.GeotextilTejidoParaControlDeSocavacion.ToString("N2") }, { Despiese.GeotextilTejidoParaHileraAisladora.ToString("N2") }, { Despiese.CantidadDeRolloDeGeotextilTejido.ToString("N2") } };
                Excel.get_Range("D33:D35").Value = Geotextiles;

                // Rows 0 to 4 map to sheet rows 38 to 42. Column 0 holds the description, column 1
                // stays null, and column 2 holds the quantity.
                object[,] TeesCodosYCopleYEmpaque = new object[5, 3];
                // Diameters are stored in metres and converted to whole inches. Convert.ToInt32
                // rounds to the nearest integer, so 0.3048 m becomes 12 and 0.1524 m becomes 6.
                int DiametroDeTronco = Convert.ToInt32(SistemaDeRegulacion.DiametroDeTroncalDeEntrada / 0.0254);
                int DiametroDeDerivacion = Convert.ToInt32(SistemaDeRegulacion.DiametroDeDerivacionesDeEntrada / 0.0254);
                TeesCodosYCopleYEmpaque[0, 0] = $"{DiametroDeTronco}\"x{DiametroDeDerivacion}\" Manifold Tee";
                TeesCodosYCopleYEmpaque[0, 2] = SistemaDeRegulacion.NoDeTeesDeEntrada;
                TeesCodosYCopleYEmpaque[1, 0] = $"{DiametroDeTronco}\" Codo";
                TeesCodosYCopleYEmpaque[1, 2] = SistemaDeRegulacion.NoDeCodosDeEntrada;
                TeesCodosYCopleYEmpaque[2, 0] = $"{DiametroDeTronco}\" Cople abierto";
                // Each tee and each elbow needs one open coupling, so 3 tees and 2 elbows give 5
                // couplings.
                TeesCodosYCopleYEmpaque[2, 2] = SistemaDeRegulacion.NoDeTeesDeEntrada + SistemaDeRegulacion.NoDeCodosDeEntrada;
                TeesCodosYCopleYEmpaque[3, 0] = $"{DiametroDeTronco}\" Empaque WaterStop p/Pozo Visita";
                TeesCodosYCopleYEmpaque[4, 0] = $"{DiametroDeDerivacion}\" Empaque WaterStop p/Pozo Visita";
                Excel.Rows[38].EntireRow.Hidden =  SistemaDeRegulacion.NoDeTeesDeEntrada == 0;
                Excel.Rows[39].EntireRow.Hidden =  SistemaDeRegulacion.NoDeCodosDeEntrada == 0;
                // The coupling row is hidden only when both counts are zero, which is exactly when
                // its quantity is zero.
                Excel.Rows[40].EntireRow.Hidden =  SistemaDeRegulacion.NoDeTeesDeEntrada + SistemaDeRegulacion.NoDeCodosDeEntrada == 0;
                // The layout of the inlet derivation sets the gasket counts for trunk row 41 and
                // derivation row 42. An enum value outside these four cases leaves both quantities
                // null.
                switch (SistemaDeRegulacion.PozoDeEntrada.Hilera.TipoDeDerivacionDeEntrada)
                {
                    case ZenviTo.SistemaDeRegulacion.Hilera.TipoDeTroncal.EnTee:
                        // When both diameters match, all gaskets are the trunk size, so the
                        // derivation row is emptied and hidden.
                        if (DiametroDeTronco == DiametroDeDerivacion)
                        {
                            // An inline tee with equal diameters uses three trunk-size gaskets and
                            // no derivation-size gasket.
                            TeesCodosYCopleYEmpaque[3, 2] = 3;
                            TeesCodosYCopleYEmpaque[4, 2] = 0;
                            Excel.Rows[42].EntireRow.Hidden =  true;
                        }
                        else
                        {
                            // With different diameters, one of the three gaskets moves to the
                            // derivation size.
                            TeesCodosYCopleYEmpaque[3, 2] = 2;
                            TeesCodosYCopleYEmpaque[4, 2] = 1;
                        }
                        break;
                    case ZenviTo.SistemaDeRegulacion.Hilera.TipoDeTroncal.ALaIzquierda:
                    case ZenviTo.SistemaDeRegulacion.Hilera.TipoDeTroncal.ALaDerecha:
                        if (DiametroDeTronco == DiametroDeDerivacion)
                        {
                            // A side entry uses two gaskets, both trunk-size when the diameters
                            // match.
                            TeesCodosYCopleYEmpaque[3, 2] = 2;
                            TeesCodosYCopleYEmpaque[4, 2] = 0;
                            Excel.Rows[42].EntireRow.Hidden =  true;
                        }
                        else
                        {
                            TeesCodosYCopleYEmpaque[3, 2] = 1;
                            TeesCodosYCopleYEmpaque[4, 2] = 1;
                        }
                        break;
                    case ZenviTo.SistemaDeRegulacion.Hilera.TipoDeTroncal.Vertical:
                        // A vertical entry needs only the derivation-size gasket, so the trunk
                        // gasket row 41 is hidden.
                        TeesCodosYCopleYEmpaque[3, 2] = 0;
                        TeesCodosYCopleYEmpaque[4, 2] = 1;
                        Excel.Rows[41].EntireRow.Hidden =  true;
                        break;
                }
                // The 5×3 array fills B38:D42 in one call, and the null column C cells are
                // cleared.
                Excel.get_Range("B38:D42").Value = TeesCodosYCopleYEmpaque;

                // The outlet table repeats the inlet logic on sheet rows 45 to 49, using the
                // outlet diameters, counts and derivation type.
                object[,] TeesCodosYCopleYEmpaqueSalida = new object[5, 3];
                int DiametroDeTroncoDeSalida = Convert.ToInt32(SistemaDeRegulacion.DiametroDeTroncalDeSalida / 0.0254);
                int DiametroDeDerivacionDeSalida = Convert.ToInt32(SistemaDeRegulacion.DiametroDeDerivacionesDeSalida / 0.0254);
                TeesCodosYCopleYEmpaqueSalida[0, 0] = $"{DiametroDeTroncoDeSalida}\"x{DiametroDeDerivacionDeSalida}\" Manifold Tee";
                TeesCodosYCopleYEmpaqueSalida[0, 2] = SistemaDeRegulacion.NoDeTeesDeSalida;
                TeesCodosYCopleYEmpaqueSalida[1, 0] = $"{DiametroDeTroncoDeSalida}\" Codo";
                TeesCodosYCopleYEmpaqueSalida[1, 2] = SistemaDeRegulacion.NoDeCodosDeSalida;
                TeesCodosYCopleYEmpaqueSalida[2, 0] = $"{DiametroDeTroncoDeSalida}\" Cople abierto";
                TeesCodosYCopleYEmpaqueSalida[2, 2] = SistemaDeRegulacion.NoDeTeesDeSalida + SistemaDeRegulacion.NoDeCodosDeSalida;
                TeesCodosYCopleYEmpaqueSalida[3, 0] = $"{DiametroDeTroncoDeSalida}\" Empaque WaterStop p/Pozo Visita";
                TeesCodosYCopleYEmpaqueSalida[4, 0] = $"{DiametroDeDerivacionDeSalida}\" Empaque WaterStop p/Pozo Visita";
                Excel.Rows[45].EntireRow.Hidden = SistemaDeRegulacion.NoDeTeesDeSalida == 0;
                Excel.Rows[46].EntireRow.Hidden = SistemaDeRegulacion.NoDeCodosDeSalida == 0;
                Excel.Rows[47].EntireRow.Hidden = SistemaDeRegulacion.NoDeTeesDeSalida + SistemaDeRegulacion.NoDeCodosDeSalida == 0;
                // As at the inlet, rows 48 and 49 hold the trunk and derivation gaskets, and an
                // unmatched value leaves them null.
                switch (SistemaDeRegulacion.PozoDeSalida.Hilera.TipoDeDerivacionDeSalida)
                {
                    case ZenviTo.SistemaDeRegulacion.Hilera.TipoDeTroncal.EnTee:
                        if (DiametroDeTroncoDeSalida == DiametroDeDerivacionDeSalida)
                        {
                            TeesCodosYCopleYEmpaqueSalida[3, 2] = 3;
                            TeesCodosYCopleYEmpaqueSalida[4, 2] = 0;
                            Excel.Rows[49].EntireRow.Hidden = true;
                        }
                        else
                        {
                            TeesCodosYCopleYEmpaqueSalida[3, 2] = 2;
                            TeesCodosYCopleYEmpaqueSalida[4, 2] = 1;
                        }
                        break;
                    case ZenviTo.SistemaDeRegulacion.Hilera.TipoDeTroncal.ALaIzquierda:
                    case ZenviTo.SistemaDeRegulacion.Hilera.TipoDeTroncal.ALaDerecha:
                        if (DiametroDeTroncoDeSalida == DiametroDeDerivacionDeSalida)
                        {
                            TeesCodosYCopleYEmpaqueSalida[3, 2] = 2;
                            TeesCodosYCopleYEmpaqueSalida[4, 2] = 0;
                            Excel.Rows[49].EntireRow.Hidden = true;
                        }
                        else
                        {
                            TeesCodosYCopleYEmpaqueSalida[3, 2] = 1;
                            TeesCodosYCopleYEmpaqueSalida[4, 2] = 1;
                        }
                        break;
                    case ZenviTo.SistemaDeRegulacion.Hilera.TipoDeTroncal.Vertical:
                        TeesCodosYCopleYEmpaqueSalida[3, 2] = 0;
                        TeesCodosYCopleYEmpaqueSalida[4, 2] = 1;
                        Excel.Rows[48].EntireRow.Hidden = true;
                        break;
                }
                Excel.get_Range("B45:D49").Value = TeesCodosYCopleYEmpaqueSalida;

                // The tube rows depend only on the inlet diameters. When they match, row 53 is
                // hidden and both tubes are counted on the trunk row B52:D52, as the gaskets
                // above are.
                if(DiametroDeTronco == DiametroDeDerivacion)
                {
                    Excel.Rows[53].EntireRow.Hidden = true;
                    object[,] Tube = new object[1, 3] { { $"{DiametroDeTronco}\" TUBERIA DW.SERIE 95.[5.79 ML]. SIN CAMPANA", null, 2 } };
                    Excel.get_Range("B52:D52").Value = Tube;
                }
                else
                {
                    // With different diameters, one tube of each size is listed, on rows 52 and
                    // 53.
                    object[,] Tubes = new object[2, 3] { { $"{DiametroDeTronco}\" TUBERIA DW.SERIE 95.[5.79 ML]. SIN CAMPANA", null, 1 }, { $"{DiametroDeDerivacion}\" TUBERIA DW.SERIE 95.[5.79 ML]. SIN CAMPANA", null, 1 } };
                    Excel.get_Range("B52:D53").Value = Tubes;
                }

                // When the drain is enabled, its four rows get material lines. Otherwise the whole
                // block from row 55 to row 59 is hidden.
                if (SistemaDeRegulacion.DrenHabilitado)
                {
                    // The drain diameter goes through the same metres-to-inches rounding as the
                    // other diameters.
                    int DiametroDeDren = Convert.ToInt32(SistemaDeRegulacion.DiametroDeDren / 0.0254);
                    // Pipe count is the outlet isolating-row length divided by the 6.10 m pipe
                    // length and rounded up, so 13.0 m gives 2.13, which becomes "3.00".
                    object[,] DrenSubterraneo = new object[4, 3]
                    {
                        { $"{DiametroDeDren}\" Tubería doble pared perforada IB - 6.10m", null, Math.Ceiling(SistemaDeRegulacion.LongitudDeHileraAisladoraDeSalida / 6.10).ToString("N2")},
                        { $"{DiametroDeDren}\" Codo 45° inyectado", null, 1 },
                        { $"Cople {DiametroDeDren}\" para Subdren", null, 2 },
                        { $"{DiametroDeDren}\" Tapón", null, 1 }
                    };
                    Excel.get_Range("B56:D59").Value = DrenSubterraneo;
                }
                else
                {
                    // Row 55 is hidden as well as the four material rows, so the drain heading
                    // disappears along with its rows.
                    Excel.Rows[55].EntireRow.Hidden =  true;
                    Excel.Rows[56].EntireRow.Hidden =  true;
                    Excel.Rows[57].EntireRow.Hidden =  true;
                    Excel.Rows[58].EntireRow.Hidden =  true;
                    Excel.Rows[59].EntireRow.Hidden =  true;
                }

                // Random.Next(5, 20) returns 5 to 19, so the bar shows an estimated advance rather
                // than measured progress.
                TextProgressBar.Value += new Random().Next(5, 20);

                Excel.ActiveWorkbook.Author = "Software GALDANEX";
                // The active workbook is the opened template copy. Saving it under Ruta leaves the
                // temp file in place, and it is removed below.
                Excel.ActiveWorkbook.SaveAs(Ruta, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, XlSaveAsAccessMode.xlNoChange, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value);

                //Avance de la barra
                TextProgressBar.Value = 100;

                // Eliminar archivo temporal
                if (File.Exists(TempPath))
                    File.Delete(TempPath);
            }
            catch (Exception Exception)
            {
                // The exception is stored on the form so the code that handles the worker's
                // completion can read it.
                this.Exception = Exception;
                GALDANEX.WebService.SendException(Assembly.GetExecutingAssembly(), Exception, this, null);
            }
            finally
            {
                // This runs on success and on failure, so the hidden Excel instance stored in the
                // field is always passed to LiberarExcel.
                LiberarExcel(Excel);
            }
        }
    }
}
