/*
 * Builds a construction table in the working AutoCAD drawing from a FormularioCuadro's segments,
 * distances, deflections, bearings and vertices, and marks each vertex in the drawing with a
 * circle and a text label. DibujarCuadro reads colors, fonts and lists from the form and gets a
 * table style id and a text style id from helper calls. Then, inside one transaction, it fills a
 * nine-column table and appends the table and the vertex markers to the current space. The new
 * table's handle is written back into the form, and that string is the only thing EliminarCuadro
 * uses to find the table and erase it.
 */
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Dreambuild.AutoCAD;
using GALDANEXCommon;
using RalmeRio;
using MileLio.BaseDatos;
using MileLio.Topografia;
using MileLio.Topografia.Formularios;
using System;
using System.Drawing;
using System.Linq;
using acApp = Autodesk.AutoCAD.ApplicationServices.Application;

namespace TorraRix.Dibujos
{
    /// <summary>
    /// Instance members only hold a form and values copied from it; the drawing work is done by the
    /// two static methods, which take everything from the CuadroConstruccion passed in.
    /// </summary>
    public class DibujosCuadro : Dibujar
    {
        private ServicioDatosT SD { get; set; }

        private FormularioCuadro Formulario { get; set; }

        private string NombreCapa { get; set; }

        private MileLio.AutoCAD.Capa CapaCuadro { get; set; }

        private MileLio.AutoCAD.Capa CapaEtiquetas { get; set; }

        private MileLio.AutoCAD.EstiloTexto EstiloEtiquetas { get; set; }

        /// <summary>
        /// Reads Capas[0], Capas[1], Estilos[1] and NombreCapa once, so the form must already hold
        /// at least two layers and two text styles; later changes to those lists are not seen by
        /// this instance.
        /// </summary>
        public DibujosCuadro(ServicioDatosT SD, FormularioCuadro Formulario)
        {
            this.SD = SD;
            this.Formulario = Formulario;
            CapaCuadro = Formulario.Capas[0];
            CapaEtiquetas = Formulario.Capas[1];
            EstiloEtiquetas = Formulario.Estilos[1];
            NombreCapa = Formulario.NombreCapa;
        }

        /// <summary>
        /// Returns the stored form as is; nothing is built or copied here.
        /// </summary>
        public FormularioCuadro CrearFormulario()
        {
            return Formulario;
        }

        /// <summary>
        /// Same object as CrearFormulario; no refresh of the stored values happens.
        /// </summary>
        public FormularioCuadro ActualizarFormulario()
        {
            return Formulario;
        }

        public void EliminarFormulario()
        {
        }

        /// <summary>
        /// Reads every input from Cuadro.FormularioCuadro, draws the table and the vertex markers,
        /// and returns the same Cuadro with FormularioCuadro.Handle set. It returns null when the
        /// current space cannot be opened as a block table record.
        /// </summary>
        public static CuadroConstruccion DibujarCuadro(CuadroConstruccion Cuadro)
        {
            LineWeightConverter LWConverter = new LineWeightConverter();
            FontConverter fontConverter = new FontConverter();
            Database db = HostApplicationServices.WorkingDatabase;
            Table tablaCuadro;
            string TituloCuadro = "Titulo";
            // An empty SubTitulo leaves the fallback text "Titulo" in the merged title cell.
            if (!Cuadro.FormularioCuadro.SubTitulo.Equals(string.Empty))
                TituloCuadro = Cuadro.FormularioCuadro.SubTitulo;

            // Colores[0] colors the title, Colores[1] the header cells and Colores[2] the data and
            // footer cells, so Colores needs at least five entries for these five reads.
            System.Drawing.Color ColorFuente = System.Drawing.Color.FromArgb(Cuadro.FormularioCuadro.Colores[0].A, Cuadro.FormularioCuadro.Colores[0].R, Cuadro.FormularioCuadro.Colores[0].G, Cuadro.FormularioCuadro.Colores[0].B);
            System.Drawing.Color ColorEncabezado = System.Drawing.Color.FromArgb(Cuadro.FormularioCuadro.Colores[1].A, Cuadro.FormularioCuadro.Colores[1].R, Cuadro.FormularioCuadro.Colores[1].G, Cuadro.FormularioCuadro.Colores[1].B);
            System.Drawing.Color ColorLinea = System.Drawing.Color.FromArgb(Cuadro.FormularioCuadro.Colores[2].A, Cuadro.FormularioCuadro.Colores[2].R, Cuadro.FormularioCuadro.Colores[2].G, Cuadro.FormularioCuadro.Colores[2].B);
            System.Drawing.Color ColorCirculo = System.Drawing.Color.FromArgb(Cuadro.FormularioCuadro.Colores[3].A, Cuadro.FormularioCuadro.Colores[3].R, Cuadro.FormularioCuadro.Colores[3].G, Cuadro.FormularioCuadro.Colores[3].B);
            System.Drawing.Color ColorEtiqueta = System.Drawing.Color.FromArgb(Cuadro.FormularioCuadro.Colores[4].A, Cuadro.FormularioCuadro.Colores[4].R, Cuadro.FormularioCuadro.Colores[4].G, Cuadro.FormularioCuadro.Colores[4].B);

            // ToList makes local lists, so reversing and indexing below never touch the form's own
            // sequences.
            var Tramos = Cuadro.FormularioCuadro.Tramos.ToList();
            var Distancias = Cuadro.FormularioCuadro.Distancias.ToList();
            var Deflexiones = Cuadro.FormularioCuadro.Deflexiones.ToList();
            var Rumbos = Cuadro.FormularioCuadro.Rumbos.ToList();
            var Vertices = Cuadro.FormularioCuadro.Vertices.ToList();
            double TamañoCirculo = Cuadro.FormularioCuadro.TamañoCirculo;

            MileLio.AutoCAD.EstiloTexto EstiloCuadro = Cuadro.FormularioCuadro.Estilos[0];
            // Estilos[0].Fuente is parsed into a System.Drawing.Font; its Size sets row height and
            // its Height sets the table's cell text height.
            System.Drawing.Font FuenteCuadro = fontConverter.ConvertFromString(EstiloCuadro.Fuente) as System.Drawing.Font;

            MileLio.AutoCAD.EstiloTexto EstiloCirculos = Cuadro.FormularioCuadro.Estilos[1];
            System.Drawing.Font FuenteCirculos = fontConverter.ConvertFromString(EstiloCirculos.Fuente) as System.Drawing.Font;

            // Both style ids are needed before the transaction: the table style is applied to the
            // table, and the text style is used for the vertex labels and for measuring the
            // bearing column.
            ObjectId TableStyle = CrearOActualizarEstiloTabla(Cuadro.FormularioCuadro);

            ObjectId TextStyle = CrearOActualizarEstiloTexto(EstiloCirculos);

            if (Cuadro.FormularioCuadro.Invertir)
            {
                // All five lists are reversed on local copies, so the caller's FormularioCuadro
                // keeps its original order and every draw with Invertir set shows the same order.
                Tramos.Reverse();
                Distancias.Reverse();
                Deflexiones.Reverse();
                Rumbos.Reverse();
                Vertices.Reverse();
            }

            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                // Without a writable current space nothing is drawn; the transaction is disposed
                // without Commit, so nothing is saved.
                if (tr.GetObject(db.CurrentSpaceId, OpenMode.ForWrite) is not BlockTableRecord currentSpace)
                    return null;

                tablaCuadro = new Table();

                // Rows are title (0), two header rows (1 and 2), one row per vertex starting at 3,
                // and a length footer as the last row; for 5 vertices that is 9 rows, data in rows
                // 3 to 7 and the footer in row 8.
                int RowCount = Vertices.Count + 4;

                tablaCuadro.SetSize(RowCount, 9);

                // Row height comes from the font's point Size, doubled, while the cell text height
                // uses the font's Height property, a different measure of the same font.
                tablaCuadro.SetRowHeight((FuenteCuadro.Size) * 2);
                tablaCuadro.SetColumnWidth(22);

                // Origen is a three-value tuple used as X, Y and Z of the table's insertion point.
                tablaCuadro.Position = new Point3d(Cuadro.FormularioCuadro.Origen.Item1, Cuadro.FormularioCuadro.Origen.Item2, Cuadro.FormularioCuadro.Origen.Item3);

                // When the helper gives ObjectId.Null, the drawing's current table style is used
                // instead.
                if (TableStyle == ObjectId.Null)
                    tablaCuadro.TableStyle = db.Tablestyle;
                else
                    tablaCuadro.TableStyle = TableStyle;

                // Holds only the fixed header labels and the footer text; the data cells are
                // written straight from the lists.
                string[,] informacion = new string[RowCount, 9];
                informacion[0, 0] = "Titulo";
                informacion[1, 0] = "Tramo";
                informacion[1, 2] = "Distancia(m)";
                informacion[1, 3] = "Deflexión";
                informacion[1, 4] = "Rumbo";
                informacion[1, 5] = "Vertices";
                informacion[1, 6] = "Coordenadas";
                informacion[2, 0] = "Inicial";
                informacion[2, 1] = "Final";
                informacion[2, 6] = "X";
                informacion[2, 7] = "Y";
                informacion[2, 8] = "Z";

                // "F" gives fixed-point text with the culture's default decimals, e.g. 152.347
                // becomes "152.35" when that default is two.
                informacion[RowCount - 1, 0] = "Longitud: " + Cuadro.FormularioCuadro.DistanciaEje.ToString("F") + " m";

                // The segment column is 1.5 times the widest segment text measured by the helper,
                // and the end-vertex column is 1.5 times that again; the other columns keep the
                // width of 22 set above.
                tablaCuadro.Columns[0].Width = CuadroExtensiones.ObtenerTamañoTextoMaximoTramos(Tramos, FuenteCuadro.Height, TableStyle) * 1.5;
                tablaCuadro.Columns[1].Width = tablaCuadro.Columns[0].Width * 1.5;

                // Item1 and Item2 of each segment fill the "Inicial" and "Final" columns, starting
                // on row 3 next to the first vertex.
                for (int l = 0; l < Tramos.Count; l++)
                {
                    tablaCuadro.Cells[l + 3, 0].TextHeight = FuenteCuadro.Height;
                    tablaCuadro.Cells[l + 3, 0].TextString = Tramos.ElementAt(l).Item1;
                    tablaCuadro.Cells[l + 3, 0].Alignment = CellAlignment.MiddleCenter;
                    tablaCuadro.Cells[l + 3, 0].ContentColor = Autodesk.AutoCAD.Colors.Color.FromColor(ColorLinea);

                    tablaCuadro.Cells[l + 3, 1].TextHeight = FuenteCuadro.Height;
                    tablaCuadro.Cells[l + 3, 1].TextString = Tramos.ElementAt(l).Item2;
                    tablaCuadro.Cells[l + 3, 1].Alignment = CellAlignment.MiddleCenter;
                    tablaCuadro.Cells[l + 3, 1].ContentColor = Autodesk.AutoCAD.Colors.Color.FromColor(ColorLinea);
                }

                for (int k = 0; k < Distancias.Count; k++)
                {
                    tablaCuadro.Cells[k + 3, 2].TextHeight = FuenteCuadro.Height;
                    // Distances use the same fixed-point format as the footer and start on row 3,
                    // like the segments.
                    tablaCuadro.Cells[k + 3, 2].TextString = Distancias.ElementAt(k).ToString("F");
                    tablaCuadro.Cells[k + 3, 2].Alignment = CellAlignment.MiddleCenter;
                    tablaCuadro.Cells[k + 3, 2].ContentColor = Autodesk.AutoCAD.Colors.Color.FromColor(ColorLinea);
                }

                // Deflections start on row 4, one row lower than the other lists, so deflection d
                // sits beside vertex d+1 and the first data row's deflection cell stays empty.
                for (int d = 0; d < Deflexiones.Count; d++)
                {
                    tablaCuadro.Cells[d + 4, 3].TextHeight = FuenteCuadro.Height;
                    // The decimal-degree value is turned into a degrees-minutes-seconds string by
                    // a CuadroExtensiones helper.
                    tablaCuadro.Cells[d + 4, 3].TextString = CuadroExtensiones.ConvertToDMSfromDecDeg(Deflexiones.ElementAt(d));
                    tablaCuadro.Cells[d + 4, 3].Alignment = CellAlignment.MiddleCenter;
                    tablaCuadro.Cells[d + 4, 3].ContentColor = Autodesk.AutoCAD.Colors.Color.FromColor(ColorLinea);
                }
                // The bearing column width is measured with the vertex-label text style, not with
                // the table style used for the segment column.
                tablaCuadro.Columns[4].Width = CuadroExtensiones.ObtenerTamañoTextoMaximoRumbos(Rumbos, FuenteCuadro.Height, TextStyle) * 1.5;
                for (int r = 0; r < Rumbos.Count; r++)
                {
                    tablaCuadro.Cells[r + 3, 4].TextHeight = FuenteCuadro.Height;
                    tablaCuadro.Cells[r + 3, 4].TextString = Rumbos.ElementAt(r);
                    tablaCuadro.Cells[r + 3, 4].Alignment = CellAlignment.MiddleCenter;
                    tablaCuadro.Cells[r + 3, 4].ContentColor = Autodesk.AutoCAD.Colors.Color.FromColor(ColorLinea);
                    // Auto-scale lets long bearing text fit the cell width computed above.
                    tablaCuadro.Cells[r + 3, 4].Contents[0].IsAutoScale = true;
                }

                for (int v = 0; v < Vertices.Count; v++)
                {
                    tablaCuadro.Cells[v + 3, 5].TextHeight = FuenteCuadro.Height;
                    tablaCuadro.Cells[v + 3, 5].TextString = Vertices.ElementAt(v).Item1;
                    tablaCuadro.Cells[v + 3, 5].Alignment = CellAlignment.MiddleCenter;
                    tablaCuadro.Cells[v + 3, 5].ContentColor = Autodesk.AutoCAD.Colors.Color.FromColor(ColorLinea);

                    tablaCuadro.Cells[v + 3, 6].TextHeight = FuenteCuadro.Height;
                    tablaCuadro.Cells[v + 3, 6].TextString = Vertices.ElementAt(v).Item2;
                    tablaCuadro.Cells[v + 3, 6].Alignment = CellAlignment.MiddleCenter;
                    tablaCuadro.Cells[v + 3, 6].ContentColor = Autodesk.AutoCAD.Colors.Color.FromColor(ColorLinea);

                    tablaCuadro.Cells[v + 3, 7].TextHeight = FuenteCuadro.Height;
                    tablaCuadro.Cells[v + 3, 7].TextString = Vertices.ElementAt(v).Item3;
                    tablaCuadro.Cells[v + 3, 7].Alignment = CellAlignment.MiddleCenter;
                    tablaCuadro.Cells[v + 3, 7].ContentColor = Autodesk.AutoCAD.Colors.Color.FromColor(ColorLinea);

                    tablaCuadro.Cells[v + 3, 8].TextHeight = FuenteCuadro.Height;
                    tablaCuadro.Cells[v + 3, 8].TextString = Vertices.ElementAt(v).Item4;
                    tablaCuadro.Cells[v + 3, 8].Alignment = CellAlignment.MiddleCenter;
                    tablaCuadro.Cells[v + 3, 8].ContentColor = Autodesk.AutoCAD.Colors.Color.FromColor(ColorLinea);

                    MText mtCirculo = new MText();
                    mtCirculo.Contents = Vertices.ElementAt(v).Item1;
                    // The label sits one circle radius right of and below the vertex: for vertex
                    // (100, 200, 5) and size 2 it lands at (102, 198, 5), just outside the
                    // circle's lower right.
                    mtCirculo.Location = new Point3d(Convert.ToDouble(Vertices.ElementAt(v).Item2) + TamañoCirculo, Convert.ToDouble(Vertices.ElementAt(v).Item3) - TamañoCirculo, Convert.ToDouble(Vertices.ElementAt(v).Item4));
                    mtCirculo.TextHeight = FuenteCirculos.Height;
                    mtCirculo.TextStyleId = TextStyle;

                    currentSpace.AppendEntity(mtCirculo);
                    // Markers are added in the same transaction as the table, so they are saved
                    // only if Commit is reached.
                    tr.AddNewlyCreatedDBObject(mtCirculo, true);

                    Circle circulo = new Circle();
                    circulo.Radius = TamañoCirculo;
                    circulo.Center = new Point3d(Convert.ToDouble(Vertices.ElementAt(v).Item2), Convert.ToDouble(Vertices.ElementAt(v).Item3), Convert.ToDouble(Vertices.ElementAt(v).Item4));

                    // Circles go on the form's NombreCapa layer, while the table goes on the layer
                    // named by the form's Nombre.
                    circulo.Layer = Cuadro.FormularioCuadro.NombreCapa;

                    currentSpace.AppendEntity(circulo);
                    tr.AddNewlyCreatedDBObject(circulo, true);
                }

                // The footer row is merged across all nine columns, so the length text spans the
                // full table width.
                tablaCuadro.MergeCells(CellRange.Create(tablaCuadro, RowCount - 1, 0, RowCount - 1, 8));
                tablaCuadro.Cells[RowCount - 1 , 0].TextHeight = FuenteCuadro.Height;
                tablaCuadro.Cells[RowCount - 1, 0].TextString = informacion[RowCount - 1, 0];
                tablaCuadro.Cells[RowCount - 1, 0].Alignment = CellAlignment.MiddleCenter;
                tablaCuadro.Cells[RowCount - 1, 0].ContentColor = Autodesk.AutoCAD.Colors.Color.FromColor(ColorLinea);

                // The title row is merged the same way and colored with the title color instead of
                // the data color.
                tablaCuadro.MergeCells(CellRange.Create(tablaCuadro, 0, 0, 0, 8));
                tablaCuadro.Cells[0, 0].TextHeight = FuenteCuadro.Height;
                tablaCuadro.Cells[0, 0].TextString = TituloCuadro;
                tablaCuadro.Cells[0, 0].Alignment = CellAlignment.MiddleCenter;
                tablaCuadro.Cells[0, 0].ContentColor = Autodesk.AutoCAD.Colors.Color.FromColor(ColorFuente);

                // "Tramo" spans the first two columns of row 1, above the "Inicial" and "Final"
                // labels in row 2.
                tablaCuadro.MergeCells(CellRange.Create(tablaCuadro, 1, 0, 1, 1));
                tablaCuadro.Cells[1, 0].TextHeight = FuenteCuadro.Height;
                tablaCuadro.Cells[1, 0].TextString = informacion[1, 0];
                tablaCuadro.Cells[1, 0].Alignment = CellAlignment.MiddleCenter;
                tablaCuadro.Cells[1, 0].ContentColor = Autodesk.AutoCAD.Colors.Color.FromColor(ColorEncabezado);

                tablaCuadro.Cells[2, 0].TextHeight = FuenteCuadro.Height;
                tablaCuadro.Cells[2, 0].TextString = informacion[2, 0];
                tablaCuadro.Cells[2, 0].Alignment = CellAlignment.MiddleCenter;
                tablaCuadro.Cells[2, 0].ContentColor = Autodesk.AutoCAD.Colors.Color.FromColor(ColorEncabezado);

                tablaCuadro.Cells[2, 1].TextHeight = FuenteCuadro.Height;
                tablaCuadro.Cells[2, 1].TextString = informacion[2, 1];
                tablaCuadro.Cells[2, 1].Alignment = CellAlignment.MiddleCenter;
                tablaCuadro.Cells[2, 1].ContentColor = Autodesk.AutoCAD.Colors.Color.FromColor(ColorEncabezado);

                // Columns 2 to 5 have one header each, merged down through rows 1 and 2, so those
                // columns have no row-2 label.
                tablaCuadro.MergeCells(CellRange.Create(tablaCuadro, 1, 2, 2, 2));
                tablaCuadro.Cells[1, 2].TextHeight = FuenteCuadro.Height;
                tablaCuadro.Cells[1, 2].TextString = informacion[1, 2];
                tablaCuadro.Cells[1, 2].Alignment = CellAlignment.MiddleCenter;
                tablaCuadro.Cells[1, 2].ContentColor = Autodesk.AutoCAD.Colors.Color.FromColor(ColorEncabezado);

                tablaCuadro.MergeCells(CellRange.Create(tablaCuadro, 1, 3, 2, 3));
                tablaCuadro.Cells[1, 3].TextHeight = FuenteCuadro.Height;
                tablaCuadro.Cells[1, 3].TextString = informacion[1, 3];
                tablaCuadro.Cells[1, 3].Alignment = CellAlignment.MiddleCenter;
                tablaCuadro.Cells[1, 3].ContentColor = Autodesk.AutoCAD.Colors.Color.FromColor(ColorEncabezado);

                tablaCuadro.MergeCells(CellRange.Create(tablaCuadro, 1, 4, 2, 4));
                tablaCuadro.Cells[1, 4].TextHeight = FuenteCuadro.Height;
                tablaCuadro.Cells[1, 4].TextString = informacion[1, 4];
                tablaCuadro.Cells[1, 4].Alignment = CellAlignment.MiddleCenter;
                tablaCuadro.Cells[1, 4].ContentColor = Autodesk.AutoCAD.Colors.Color.FromColor(ColorEncabezado);

                tablaCuadro.MergeCells(CellRange.Create(tablaCuadro, 1, 5, 2, 5));
                tablaCuadro.Cells[1, 5].TextHeight = FuenteCuadro.Height;
                tablaCuadro.Cells[1, 5].TextString = informacion[1, 5];
                tablaCuadro.Cells[1, 5].Alignment = CellAlignment.MiddleCenter;
                tablaCuadro.Cells[1, 5].ContentColor = Autodesk.AutoCAD.Colors.Color.FromColor(ColorEncabezado);

                // "Coordenadas" spans columns 6 to 8 of row 1, with X, Y and Z below it in row 2.
                tablaCuadro.MergeCells(CellRange.Create(tablaCuadro, 1, 6, 1, 8));
                tablaCuadro.Cells[1, 6].TextHeight = FuenteCuadro.Height;
                tablaCuadro.Cells[1, 6].TextString = informacion[1, 6];
                tablaCuadro.Cells[1, 6].Alignment = CellAlignment.MiddleCenter;
                tablaCuadro.Cells[1, 6].ContentColor = Autodesk.AutoCAD.Colors.Color.FromColor(ColorEncabezado);

                tablaCuadro.Cells[2, 6].TextHeight = FuenteCuadro.Height;
                tablaCuadro.Cells[2, 6].TextString = informacion[2, 6];
                tablaCuadro.Cells[2, 6].Alignment = CellAlignment.MiddleCenter;
                tablaCuadro.Cells[2, 6].ContentColor = Autodesk.AutoCAD.Colors.Color.FromColor(ColorEncabezado);

                tablaCuadro.Cells[2, 7].TextHeight = FuenteCuadro.Height;
                tablaCuadro.Cells[2, 7].TextString = informacion[2, 7];
                tablaCuadro.Cells[2, 7].Alignment = CellAlignment.MiddleCenter;
                tablaCuadro.Cells[2, 7].ContentColor = Autodesk.AutoCAD.Colors.Color.FromColor(ColorEncabezado);

                tablaCuadro.Cells[2, 8].TextHeight = FuenteCuadro.Height;
                tablaCuadro.Cells[2, 8].TextString = informacion[2, 8];
                tablaCuadro.Cells[2, 8].Alignment = CellAlignment.MiddleCenter;
                tablaCuadro.Cells[2, 8].ContentColor = Autodesk.AutoCAD.Colors.Color.FromColor(ColorEncabezado);

                tablaCuadro.Layer = Cuadro.FormularioCuadro.Nombre;

                // Layout is generated after all sizes, merges and texts are set, so the row and
                // column sizes reflect the final content before the table is added.
                tablaCuadro.GenerateLayout();

                currentSpace = tr.GetObject(currentSpace.ObjectId, OpenMode.ForWrite) as BlockTableRecord;
                currentSpace.AppendEntity(tablaCuadro);
                tr.AddNewlyCreatedDBObject(tablaCuadro, true);

                // Handle.Value is a long, kept as its decimal string; EliminarCuadro parses that
                // same form back, so both methods must keep using this format.
                Cuadro.FormularioCuadro.Handle = tablaCuadro.Handle.Value.ToString();

                tr.Commit();
            }
            return Cuadro;
        }

        /// <summary>
        /// Erases the table whose handle is stored in the form and returns the same Cuadro; the
        /// circles and labels drawn with it are not tracked and stay in the drawing.
        /// </summary>
        public static CuadroConstruccion EliminarCuadro(CuadroConstruccion Cuadro)
        {
            Database db = HostApplicationServices.WorkingDatabase;
            // When the handle text is not a valid long or no object with that handle exists in the
            // working database, nothing is erased and no error is raised.
            if (long.TryParse(Cuadro.FormularioCuadro.Handle, out long valorHandle) && db.TryGetObjectId(new Handle(valorHandle), out ObjectId idTabla))
            {
                Modify.Erase(idTabla);
            }
            return Cuadro;
        }
    }
}
