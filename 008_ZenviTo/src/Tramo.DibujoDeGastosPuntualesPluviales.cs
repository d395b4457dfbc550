/*
 * Builds an AutoCAD block definition that draws a section's point flows as a bordered four-column
 * table, with a title above it and area and flow totals below it, and opens a calculation dialog
 * for a section. Both table builders follow the same steps inside one transaction. They register a
 * new block table record, add the title, create and measure every cell's text, size the columns
 * and rows, draw the grid lines and centred text, then place the totals under the grid's bottom
 * edge. One overload takes rows and totals from the caller and names the block from the clock; the
 * other derives them from the section under a fixed name. The grid and totals steps depend on each
 * other's results through the HorizontalLines and VerticalLines lists.
 */
using Autodesk.AutoCAD.Geometry;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using BraroMex;
using Autodesk.AutoCAD.EditorInput;

namespace ZenviTo
{
    partial class Tramo : GALDANEXObjeto
    {
        /// <summary>
        /// Takes caller-supplied rows, the first treated as a header, plus area and flow totals,
        /// and returns the new block table record after its transaction has been committed.
        /// </summary>
        private static BlockTableRecord DibujarGastoPuntualesPluviales(Documento Documento, Tramo Tramo, string[][] GastosPuntualesPluviales, double AreaTotal, double GastoTotal)
        {
            Point3d InsertionPoint = Point3d.Origin;

            // The block name is the local time as year, month, day, hour, minute and second
            // digits, so each call gets a name from the second it ran in.
            BlockTableRecord btr = new BlockTableRecord();
            {
                btr.Name = System.DateTime.Now.ToString("yyyyMMddHHmmss");
            }

            using (Transaction tr = Documento.Database.TransactionManager.StartTransaction())
            {
                // The block table is opened for write so the new record can be added.
                // AddNewlyCreatedDBObject then ties the record to this transaction, which keeps it
                // once the transaction commits.
                BlockTable bt = (BlockTable)tr.GetObject(Documento.Database.BlockTableId, OpenMode.ForWrite);
                bt.Add(btr);
                tr.AddNewlyCreatedDBObject(btr, true);

                #region Codigo
                MText T;
                {
                    T = new MText();
                    {
                        T.SetDatabaseDefaults(Documento.Database);
                        T.Location = InsertionPoint;
                        T.Contents = "Gastos Tramo [" + Tramo.PozoInicial.Id + " - " + Tramo.PozoFinal.Id + "]";
                    }
                    btr.AppendEntity(T);
                    tr.AddNewlyCreatedDBObject(T, true);
                    // The table starts one drawing unit below the title. For example, a title 2.5
                    // units tall starting at Y 0 puts the table's top edge at Y -3.5.
                    InsertionPoint = new Point3d(InsertionPoint.X, InsertionPoint.Y - T.ActualHeight - 1, 0);
                }

                MText[][] MTs;
                {
                    // One row of cells per input row, so row 0 of the input becomes the header.
                    MTs = new MText[GastosPuntualesPluviales.Length][];
                    for (int i = 0; i < MTs.Length; i++)
                    {
                        // Every row gets exactly four slots; slots past the end of a shorter
                        // source row get empty text, so the width and height passes below can
                        // measure them.
                        MTs[i] = new MText[4];
                    }
                    for (int i = 0; i < GastosPuntualesPluviales.Length; i++)
                    {
                        for (int s = 0; s < MTs[i].Length; s++)
                        {
                            MText MT = new MText();
                            {
                                MT.SetDatabaseDefaults(Documento.Database);
                                // Header cells get a text height one unit larger than the database
                                // default. The row-height step below also pads the header row
                                // more.
                                if (i == 0) MT.TextHeight += 1;
                                MT.Contents = s < GastosPuntualesPluviales[i].Length ? GastosPuntualesPluviales[i][s] : "";
                                // Centre attachment makes the Location set in the grid loop the
                                // middle of the cell, so text is centred both ways.
                                MT.Attachment = AttachmentPoint.MiddleCenter;
                            }
                            MTs[i][s] = MT;
                        }
                    }
                }

                double[] Widths;
                {
                    // Each column starts at double.MinValue so that the first measured width
                    // always replaces it. The column ends up as wide as its widest cell in any
                    // row.
                    Widths = new double[] { double.MinValue, double.MinValue, double.MinValue, double.MinValue };
                    for (int i = 0; i < MTs.Length; i++)
                    {
                        for (int s = 0; s < Widths.Length; s++)
                        {
                            if (Widths[s] < MTs[i][s].ActualWidth) Widths[s] = MTs[i][s].ActualWidth;
                        }
                    }
                    for (int i = 0; i < Widths.Length; i++)
                    {
                        // Two units of padding are added, one on each side of the centred text. A
                        // widest cell of 10 units gives a column 12 wide, with its text centred 6
                        // units from the left border.
                        Widths[i] += 2;
                    }
                }

                List<Line> HorizontalLines;
                List<Line> VerticalLines;
                {
                    HorizontalLines = new List<Line>();
                    VerticalLines = new List<Line>();


                    double insertionPointX = InsertionPoint.X;
                    double insertionPointY = InsertionPoint.Y;
                    for (int i = 0; i < MTs.Length; i++)
                    {
                        // Row height is the tallest cell in the row plus 2 for the header or plus
                        // 1 for other rows. A header cell 3.5 tall gives a row 5.5 tall.
                        double HeightMaximo = MTs[i].Max(MT => MT.ActualHeight) + (i == 0 ? 2 : 1);
                        // The loop count comes from row 0, and every row was given the same four
                        // slots.
                        for (int s = 0; s < MTs[0].Length; s++)
                        {
                            Line L;
                            // Top edge of this cell, spanning the column width. The cells' top
                            // edges together form each row's top border.
                            L = new Line(new Point3d(insertionPointX, insertionPointY, 0), new Point3d(insertionPointX + Widths[s], insertionPointY, 0));
                            L.SetDatabaseDefaults(Documento.Database);
                            btr.AppendEntity(L);
                            tr.AddNewlyCreatedDBObject(L, true);
                            HorizontalLines.Add(L);

                            // Left edge of this cell, running down the full row height so that
                            // cells in one row share a common height.
                            L = new Line(new Point3d(insertionPointX, insertionPointY, 0), new Point3d(insertionPointX, insertionPointY - HeightMaximo, 0));
                            L.SetDatabaseDefaults(Documento.Database);
                            btr.AppendEntity(L);
                            tr.AddNewlyCreatedDBObject(L, true);
                            VerticalLines.Add(L);

                            MTs[i][s].Location = new Point3d(insertionPointX + Widths[s] / 2, insertionPointY - HeightMaximo / 2, 0);
                            btr.AppendEntity(MTs[i][s]);
                            tr.AddNewlyCreatedDBObject(MTs[i][s], true);

                            // Advancing by the column width places the next cell's left edge where
                            // this cell's right edge is.
                            insertionPointX += Widths[s];
                            
                            // After the last column, a closing vertical line draws the table's
                            // right border.
                            if (s + 1 == MTs[0].Length) 
                            {
                                L = new Line(new Point3d(insertionPointX, insertionPointY, 0), new Point3d(insertionPointX, insertionPointY - HeightMaximo, 0));
                                L.SetDatabaseDefaults(Documento.Database);
                                btr.AppendEntity(L);
                                tr.AddNewlyCreatedDBObject(L, true);
                                VerticalLines.Add(L);
                            }
                        }
                        // X goes back to the table's left edge and Y drops by this row's height,
                        // ready for the next row.
                        insertionPointX = InsertionPoint.X;
                        insertionPointY -= HeightMaximo;

                        // After the last row, bottom-edge segments are drawn at the end Y of the
                        // last vertical line, which is the bottom of the final row.
                        if (i + 1 == MTs.Length)
                        {
                            for (int w = 0; w < Widths.Length; w++)
                            {
                                Line L = new Line(new Point3d(insertionPointX, VerticalLines.Last().EndPoint.Y, 0), new Point3d(insertionPointX + Widths[w], VerticalLines.Last().EndPoint.Y, 0));
                                L.SetDatabaseDefaults(Documento.Database);
                                btr.AppendEntity(L);
                                tr.AddNewlyCreatedDBObject(L, true);
                                HorizontalLines.Add(L);
                                insertionPointX += Widths[w];
                            }
                        }
                    }
                }

                // The totals read the last entries of HorizontalLines and VerticalLines, so they
                // need the grid loop to have drawn at least one row.
                MText AreaTotalMT;
                {
                    AreaTotalMT = new MText();
                    {
                        AreaTotalMT.SetDatabaseDefaults(Documento.Database);
                        // ToString("N") uses the current culture's number format, for example
                        // 1234.5 shows as 1,234.50 under en-US.
                        AreaTotalMT.Contents = "Área Total: " + AreaTotal.ToString("N") + " (m)";
                        // Placed at the table's left edge, one unit below its bottom border.
                        AreaTotalMT.Location = new Point3d(InsertionPoint.X, HorizontalLines.Last().EndPoint.Y - 1, 0);
                    }
                    btr.AppendEntity(AreaTotalMT);
                    tr.AddNewlyCreatedDBObject(AreaTotalMT, true);
                }

                MText GastoTotalMT;
                {
                    GastoTotalMT = new MText();
                    {
                        GastoTotalMT.SetDatabaseDefaults(Documento.Database);
                        GastoTotalMT.Contents = "Gasto Total: " + GastoTotal.ToString("N") + " (lps)";
                        // VerticalLines' last entry is the right border, so subtracting the text
                        // width lines the label's right end up with the table's right edge.
                        // ActualWidth is read after Contents is set so that it measures this text.
                        GastoTotalMT.Location = new Point3d(VerticalLines.Last().EndPoint.X - GastoTotalMT.ActualWidth, HorizontalLines.Last().EndPoint.Y - 1, 0);
                    }
                    btr.AppendEntity(GastoTotalMT);
                    tr.AddNewlyCreatedDBObject(GastoTotalMT, true);
                }
                #endregion

                // Entities are added only through this transaction, so if anything throws before
                // this commit, the transaction is disposed without committing and nothing is kept.
                tr.Commit();
            }

            // The returned record has already been committed; the transaction that opened it is
            // disposed by this point.
            return btr;
        }

        /// <summary>
        /// Overload that builds the table from the section's own data under a fixed block name:
        /// a header and one row per point flow (Id, method, type and flow in l/s, as the section's
        /// label shows it). Total flow is the sum of GastoAhora over the section's point flows, in
        /// l/s, and the area total stays zero.
        /// </summary>
        private static BlockTableRecord DibujarGastoPuntualesPluviales(Documento Documento, Tramo Tramo)
        {
            // Every row has the four cells that the loops below read.
            string[][] Datos = new[] { new[] { "Id", "Método", "Tipo", "Gasto (lps)" } }.Concat(Tramo.GastosPuntualesPluviales.Select(GPP => new[] { GPP.Id, MotorParaMetodosDeGastoPico.NombreDeMetodos[GPP.IndiceDeMetodoDeGastoPico], GPP.Concurrente ? "Concurrente" : "Consecutivo", (GPP.GastoAhora * 1000).ToString("N") })).ToArray();

            // The area total is always zero here, so the area line reads zero.
            double AreaPorTramo = 0;
            // The flow total is the sum of GastoAhora scaled by 1000, matching the per-row values.
            // For example, 0.0125 and 0.0030 give 15.50.
            double GastoPorTramo = Tramo.GastosPuntualesPluviales.Sum(GPP => GPP.GastoAhora) * 1000;
            Point3d InsertionPoint = Point3d.Origin;

            BlockTableRecord btr = new BlockTableRecord();
            {
                // Every call uses this same block name, unlike the clock-based name of the other
                // overload.
                btr.Name = "GALDANEXGastosPuntualesPluviales";
            }

            using (Transaction tr = Documento.Database.TransactionManager.StartTransaction())
            {
                BlockTable bt = (BlockTable)tr.GetObject(Documento.Database.BlockTableId, OpenMode.ForWrite);
                bt.Add(btr);
                tr.AddNewlyCreatedDBObject(btr, true);

                #region Codigo
                MText T;
                {
                    T = new MText();
                    {
                        T.SetDatabaseDefaults(Documento.Database);
                        T.Location = InsertionPoint;
                        T.Contents = "Gastos Tramo [" + Tramo.PozoInicial.Id + " - " + Tramo.PozoFinal.Id + "]";
                    }
                    btr.AppendEntity(T);
                    tr.AddNewlyCreatedDBObject(T, true);
                    // As in the other overload, the table starts one unit below the title's
                    // measured height.
                    InsertionPoint = new Point3d(InsertionPoint.X, InsertionPoint.Y - T.ActualHeight - 1, 0);
                }

                MText[][] MTs;
                {
                    MTs = new MText[Datos.Length][];
                    for (int i = 0; i < MTs.Length; i++)
                    {
                        MTs[i] = new MText[4];
                    }
                    for (int i = 0; i < Datos.Length; i++)
                    {
                        // This loop runs over each row's own length; every row of Datos has four
                        // cells, so all four slots are filled.
                        for (int s = 0; s < Datos[i].Length; s++)
                        {
                            MText MT = new MText();
                            {
                                MT.SetDatabaseDefaults(Documento.Database);
                                if (i == 0) MT.TextHeight += 1;
                                MT.Contents = Datos[i][s];
                                MT.Attachment = AttachmentPoint.MiddleCenter;
                            }
                            MTs[i][s] = MT;
                        }
                    }
                }

                double[] Widths;
                {
                    Widths = new double[] { double.MinValue, double.MinValue, double.MinValue, double.MinValue };
                    for (int i = 0; i < MTs.Length; i++)
                    {
                        for (int s = 0; s < Widths.Length; s++)
                        {
                            // Column widths come from the widest cell plus 2 units of padding, as
                            // in the other overload.
                            if (Widths[s] < MTs[i][s].ActualWidth) Widths[s] = MTs[i][s].ActualWidth;
                        }
                    }
                    for (int i = 0; i < Widths.Length; i++)
                    {
                        Widths[i] += 2;
                    }
                }

                List<Line> HorizontalLines;
                List<Line> VerticalLines;
                {
                    HorizontalLines = new List<Line>();
                    VerticalLines = new List<Line>();


                    double insertionPointX = InsertionPoint.X;
                    double insertionPointY = InsertionPoint.Y;
                    for (int i = 0; i < MTs.Length; i++)
                    {
                        // The header row is padded by 2 and other rows by 1 on top of their
                        // tallest cell.
                        double HeightMaximo = MTs[i].Max(MT => MT.ActualHeight) + (i == 0 ? 2 : 1);
                        for (int s = 0; s < MTs[0].Length; s++)
                        {
                            Line L;
                            L = new Line(new Point3d(insertionPointX, insertionPointY, 0), new Point3d(insertionPointX + Widths[s], insertionPointY, 0));
                            L.SetDatabaseDefaults(Documento.Database);
                            btr.AppendEntity(L);
                            tr.AddNewlyCreatedDBObject(L, true);
                            HorizontalLines.Add(L);

                            L = new Line(new Point3d(insertionPointX, insertionPointY, 0), new Point3d(insertionPointX, insertionPointY - HeightMaximo, 0));
                            L.SetDatabaseDefaults(Documento.Database);
                            btr.AppendEntity(L);
                            tr.AddNewlyCreatedDBObject(L, true);
                            VerticalLines.Add(L);

                            MTs[i][s].Location = new Point3d(insertionPointX + Widths[s] / 2, insertionPointY - HeightMaximo / 2, 0);
                            btr.AppendEntity(MTs[i][s]);
                            tr.AddNewlyCreatedDBObject(MTs[i][s], true);

                            insertionPointX += Widths[s];

                            if (s + 1 == MTs[0].Length)
                            {
                                L = new Line(new Point3d(insertionPointX, insertionPointY, 0), new Point3d(insertionPointX, insertionPointY - HeightMaximo, 0));
                                L.SetDatabaseDefaults(Documento.Database);
                                btr.AppendEntity(L);
                                tr.AddNewlyCreatedDBObject(L, true);
                                VerticalLines.Add(L);
                            }
                        }
                        insertionPointX = InsertionPoint.X;
                        insertionPointY -= HeightMaximo;

                        if (i + 1 == MTs.Length)
                        {
                            for (int w = 0; w < Widths.Length; w++)
                            {
                                // The bottom border follows the final row, at the end Y of the
                                // last vertical line drawn.
                                Line L = new Line(new Point3d(insertionPointX, VerticalLines.Last().EndPoint.Y, 0), new Point3d(insertionPointX + Widths[w], VerticalLines.Last().EndPoint.Y, 0));
                                L.SetDatabaseDefaults(Documento.Database);
                                btr.AppendEntity(L);
                                tr.AddNewlyCreatedDBObject(L, true);
                                HorizontalLines.Add(L);
                                insertionPointX += Widths[w];
                            }
                        }
                    }
                }

                MText AreaTotalMT;
                {
                    AreaTotalMT = new MText();
                    {
                        AreaTotalMT.SetDatabaseDefaults(Documento.Database);
                        // Shows AreaPorTramo, which is zero, at the table's left edge one unit
                        // below the bottom border.
                        AreaTotalMT.Contents = "Área Total: " + AreaPorTramo.ToString("N") + " (m)";
                        AreaTotalMT.Location = new Point3d(InsertionPoint.X, HorizontalLines.Last().EndPoint.Y - 1, 0);
                    }
                    btr.AppendEntity(AreaTotalMT);
                    tr.AddNewlyCreatedDBObject(AreaTotalMT, true);
                }

                MText GastoTotalMT;
                {
                    GastoTotalMT = new MText();
                    {
                        GastoTotalMT.SetDatabaseDefaults(Documento.Database);
                        GastoTotalMT.Contents = "Gasto Total: " + GastoPorTramo.ToString("N") + " (lps)";
                        // Right-aligned to the table's right border, the same way as the other
                        // overload.
                        GastoTotalMT.Location = new Point3d(VerticalLines.Last().EndPoint.X - GastoTotalMT.ActualWidth, HorizontalLines.Last().EndPoint.Y - 1, 0);
                    }
                    btr.AppendEntity(GastoTotalMT);
                    tr.AddNewlyCreatedDBObject(GastoTotalMT, true);
                }
                #endregion

                // Commit keeps the block record and every entity added to it in this transaction.
                tr.Commit();
            }

            return btr;
        }

        /// <summary>
        /// Opens the volume calculation dialog for the given section, but only when the section
        /// reports point flows.
        /// </summary>
        internal static void CalculoDeVolumenDeRegulacion(Documento Documento, Tramo Tramo)
        {
            // A section without point flows gets an error message box naming its Id, and no dialog
            // is opened.
            if (!Tramo.TieneGastosPuntualesPluviales)
            {
                MyMessageBox.Show("Tramo", "El Tramo [" + Tramo.Id + "] no tiene Gastos Puntuales Pluviales.", MyMessageBoxIcon.Error);
                return;
            }
            FormularioParaCalcularVolumenGastosPuntualesPluvialesEnTramo Formulario;
            {
                Formulario = new FormularioParaCalcularVolumenGastosPuntualesPluvialesEnTramo(Tramo);
            }
            // ShowDialog is modal, so this method returns only after the user closes the form.
            Formulario.ShowDialog();
        }
    }
}
