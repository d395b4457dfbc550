/*
 * Edits one curve in a dialog: a name, a description, a type, a two-column grid of X/Y points and
 * a chart of those points. The second constructor copies the given Curva into the controls and
 * draws it. After that, each committed cell edit and each file load calls CargarValoresAGrafica,
 * which reads the grid through ObtenerValores (complete numeric rows, sorted by X) and redraws the
 * chart; it also fits and shows an equation when there are one or three points. Changing the type
 * relabels the grid columns and chart axes through ActualizarUnidadesYTipos. Points can be saved
 * to or read from a .crv text file of "X  Y" lines, and Aceptar writes the edited values back into
 * the Curva.
 */
using RalmeRio;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using MileLio.SPE.ElementosFisicos;
using System.Windows.Forms.DataVisualization.Charting;
using MileLio.SPE.Complementos;
using Elementos = ZennoZa.Elementos;



namespace VelviLia.Formularios
{
     public partial class FormularioParaLaConfiguracionDeCurvas : Form
     {
      private Sistema Sistema;
      /// <summary>
      /// The curve being edited. The second constructor reads it to fill the controls, and
      /// CargarValoresACurva is the only member here that writes to it.
      /// </summary>
      private Curva Curva;
      private ServicioDatosSP SD;
          /// <summary>
          /// Setting SelectedIndex to 1 (BOMBA) raises SelectedIndexChanged, which
          /// InitializeComponent has already wired, so ActualizarUnidadesYTipos runs at this point
          /// and labels the columns Caudal/Altura. The axis titles set at the end of this
          /// constructor then replace the ones it wrote.
          /// </summary>
          public FormularioParaLaConfiguracionDeCurvas()
          {
               InitializeComponent();
               ComboBoxTipoDeCurva.SelectedIndex = 1;
               // The designer already added Series1, so after these calls Series[0] is Series1 and
               // Series[1] is "L". "P" lands at index 2, and nothing in this file addresses index
               // 2.
               Grafica.Series.Add("L");
               Grafica.Series.Add("P");
               // Series[0] carries the connecting line or curve and Series[1] the raw points as
               // markers. CargarValoresAGrafica later switches Series[0] between Line and Spline
               // depending on the point count.
               Grafica.Series[0].ChartType = SeriesChartType.Spline;
               Grafica.Series[1].ChartType = SeriesChartType.Point;

               Grafica.Series[0].YValueType = ChartValueType.Int32;
               Grafica.Series[1].YValueType = ChartValueType.Int32;

               Grafica.Series[0].IsVisibleInLegend = false;
               Grafica.Series[1].IsVisibleInLegend = false;
               // Legend entries are hidden and the legend collection is emptied, so the chart
               // shows no legend at all.
               Grafica.Legends.Clear();
               Grafica.ChartAreas[0].AxisY.Title = "H (m.)";
               Grafica.ChartAreas[0].AxisX.Title = "Q (lps)";
               // Both axes start at zero. The two-point case in CargarValoresAGrafica moves these
               // minima, and the other cases put them back to zero.
               Grafica.ChartAreas[0].AxisX.Minimum = 0;
               Grafica.ChartAreas[0].AxisY.Minimum = 0;
          }
          /// <summary>
          /// Referencia records the last step reached, and VerError receives it if anything throws,
          /// so an error report shows how far construction got. The ref parameter is only read; the
          /// dialog keeps its own reference in the field.
          /// </summary>
          public FormularioParaLaConfiguracionDeCurvas(ref Curva Curva, Sistema Sistema, ServicioDatosSP SD)
          {
               string Referencia = "";
               try
               {
                    Referencia = "1";
                    this.Sistema = Sistema;
                    this.Curva = Curva;
                    // Both operands of | are evaluated. Close() does not end the constructor, so
                    // the steps below still run, and a null Curva ends in the catch block through
                    // VerError.
                    if (Curva == null | Sistema == null)
                    {
                         MessageBox.Show("Error al cargar el Sistema o la Curva"); Close();
                    }
                    Referencia = "2";
                    InitializeComponent();
                    Referencia = "3";
                    // Same chart setup as the parameterless constructor, except that no axis
                    // titles are set here. They are written by ActualizarUnidadesYTipos when the
                    // type selection below changes the combo's index.
                    Grafica.Series.Add("L");
                    Grafica.Series.Add("P");
                    Referencia = "4";
                    Grafica.Series[0].ChartType = SeriesChartType.Spline;
                    Grafica.Series[1].ChartType = SeriesChartType.Point;
                    Referencia = "5";
                    Grafica.Series[0].YValueType = ChartValueType.Int32;
                    Grafica.Series[1].YValueType = ChartValueType.Int32;
                    Referencia = "6";
                    Grafica.Series[0].IsVisibleInLegend = false;
                    Grafica.Series[1].IsVisibleInLegend = false;
                    Referencia = "7";
                    Grafica.Legends.Clear();
                    Referencia = "8";
                    Grafica.ChartAreas[0].AxisX.Minimum = 0;
                    Grafica.ChartAreas[0].AxisY.Minimum = 0;
                    Referencia = "9";
                    // The window title and the ID box both show Curva.Nombre.
                    this.Text = Curva.Nombre;
                    TextBoxIDCurva.Text = Curva.Nombre;
                    Referencia = "10";
                    TextBoxDescripcion.Text = Curva.Descripcion;
                    Referencia = "11";
                    // A Tipo string equal to one of the four item names selects that item and
                    // raises SelectedIndexChanged, which relabels the grid columns and the axes.
                    ComboBoxTipoDeCurva.SelectedItem = Curva.Tipo;
                    Referencia = "12";
                    // Rows.Add(int) rejects counts below one, hence the guard. The rows go in
                    // ahead of the new-row placeholder, so row k matches Puntos[k]. For example,
                    // three points give three data rows plus the placeholder, a RowCount of 4.
                    if (Curva.Puntos.Count > 0)
                         DataGridViewDatos.Rows.Add(Curva.Puntos.Count);
                    Referencia = "13 " + Curva.Puntos.Count.ToString();
                    for (int k = 0; k < Curva.Puntos.Count; k++)
                    {
                         Referencia = "14 : " + k.ToString();
                         // Item1 goes to column 0 (the X axis) and Item2 to column 1 (the Y axis).
                         // These cells hold doubles, while typed edits leave strings;
                         // ObtenerValores accepts both.
                         DataGridViewDatos.Rows[k].Cells[0].Value = Curva.Puntos[k].Item1;
                         DataGridViewDatos.Rows[k].Cells[1].Value = Curva.Puntos[k].Item2;
                    }
                    // Draws the loaded points and, for one or three of them, writes the fitted
                    // equation.
                    CargarValoresAGrafica();
               }
               catch (Exception ex)
               {
                    // For example, a Referencia of "14 : 2" means the failure happened while
                    // filling the third grid row.
                    Elementos.EElemento.VerError(ex, Referencia);
               }
          }




          /// <summary>
          /// Maps the selected type name to grid column headers and axis titles. Column 0 always
          /// feeds the X axis and column 1 the Y axis. A selected item must exist, since
          /// SelectedItem.ToString() is called on it.
          /// </summary>
          public void ActualizarUnidadesYTipos()
          {
               // These two titles are always overwritten at the end. If the selected text matches
               // none of the four names, the headers and titles end up as empty strings.
               Grafica.ChartAreas[0].AxisY.Title = "H (m.)";
               Grafica.ChartAreas[0].AxisX.Title = "Q (lps)";
               string nombrecol1 = "";
               string nombrecol2 = "";
               string NombreEjeX = "";
               string NombreEjeY = "";
               // VOLUMEN puts height on X and volume on Y. The other three types all put flow on
               // X.
               if (ComboBoxTipoDeCurva.SelectedItem.ToString().Equals("VOLUMEN"))
               {
                    nombrecol1 = "Altura";
                    nombrecol2 = "Volumen";
                    NombreEjeX = "Altura (m)";
                    NombreEjeY = "Volumen (cúbico m)";
               }
               if (ComboBoxTipoDeCurva.SelectedItem.ToString().Equals("BOMBA"))
               {
                    nombrecol1 = "Caudal";
                    nombrecol2 = "Altura";
                    NombreEjeX = "Caudal (LPS)";
                    NombreEjeY = "Altura (m)";
               }
               if (ComboBoxTipoDeCurva.SelectedItem.ToString().Equals("RENDIMIENTO"))
               {
                    nombrecol1 = "Caudal";
                    nombrecol2 = "Rendiemento";
                    NombreEjeY = "Rendimiento (%)";
                    NombreEjeX = "Caudal (LPS)";
               }
               if (ComboBoxTipoDeCurva.SelectedItem.ToString().Equals("PÉRDIDAS"))
               {
                    nombrecol1 = "Caudal";
                    nombrecol2 = "Pérdidas";
                    NombreEjeX = "Caudal (LPS)";
                    NombreEjeY = "Pérdidas (m)";
               }
               DataGridViewDatos.Columns[0].HeaderText = nombrecol1;
               DataGridViewDatos.Columns[1].HeaderText = nombrecol2;
               Grafica.ChartAreas[0].AxisX.Title = NombreEjeX;
               Grafica.ChartAreas[0].AxisY.Title = NombreEjeY;
          }

          /// <summary>
          /// Writes a text file with a header line, a blank line, the type name, another blank
          /// line, then one "X  Y" line per complete grid row. Any failure goes to VerError with a
          /// fixed message, and nothing is rethrown.
          /// </summary>
          public void GuardarArchivo(string path)
          {
               try
               {
                    List<string> Lines = new List<string>();
                    // The embedded \n, followed by the NewLine that replaces {0}, leaves a blank
                    // line after the header in the file.
                    Lines.Add("Datos de Curva de EPANET\n");
                    Lines.Add(ComboBoxTipoDeCurva.SelectedItem.ToString());
                    Lines.Add(string.Empty);
                    // The points come from ObtenerValores, so they are sorted by X and only
                    // complete rows appear. Invariant culture keeps '.' as the decimal mark, which
                    // matches how CargarArchivoDeTexto parses. For example, (10, 25.5) becomes "10
                    // 25.5"; the two spaces make Split(' ') return the three parts the loader
                    // expects.
                    foreach (var item in ObtenerValores())
                    {
                         Lines.Add(item.Item1.ToString(System.Globalization.CultureInfo.InvariantCulture) + "  " + item.Item2.ToString(System.Globalization.CultureInfo.InvariantCulture));
                    }
                    // Each line is followed by "{0}", and the single WriteLine(format, arg) call
                    // replaces every {0} with Environment.NewLine. WriteLine then adds one final
                    // line end. Because the text is parsed as a composite format string, no line
                    // may contain a brace.
                    string aux = "";
                    foreach (var item in Lines)
                    {
                         aux += item + "{0}";
                    }
                    // StreamWriter(path) creates the file or overwrites an existing one, and the
                    // using block closes it.
                    using (System.IO.StreamWriter writer = new System.IO.StreamWriter(path))
                    {
                         {
                              writer.WriteLine(aux, Environment.NewLine);
                         }
                    }
               }
               catch (Exception ex)
               {
                    Elementos.EElemento.VerError(ex, "Error en guardado de patrón.");
               }

          }
          /// <summary>
          /// Loads points and the type name from a text file into the grid. It has no try block, so
          /// errors from ReadAllLines reach the caller. It does not redraw; ButtonCargar_Click
          /// calls CargarValoresAGrafica afterwards.
          /// </summary>
          public void CargarArchivoDeTexto(string Path)
          {
               List<Tuple<double, double>> aux = new List<Tuple<double, double>>();
               string[] lines = System.IO.File.ReadAllLines(Path);

               if (lines.Count() == 0)
               { MessageBox.Show("El archivo está vacío.", "Error"); }
               else
               {
                    for (int i = 0; i < lines.Count(); i++)
                    {
                         // Splitting on a single space turns two spaces into an empty middle
                         // element, so a saved point line gives exactly three parts. A line with
                         // one space, such as "10 25.5", gives two parts and is not read as a
                         // point. A three-part line whose outer parts do not parse is dropped.
                         string[] split = lines[i].Split(
                                     new Char[] { ' ' });
                         if (split.Count() == 3)
                         {
                              double valorcasilla = IsNumeric(split[0]) ? Convert.ToDouble(split[0], System.Globalization.CultureInfo.InvariantCulture) : double.NaN;
                              double valorcasilla2 = IsNumeric(split[2]) ? Convert.ToDouble(split[2], System.Globalization.CultureInfo.InvariantCulture) : double.NaN;
                              if (!double.IsNaN(valorcasilla) && !double.IsNaN(valorcasilla2))
                              {
                                   aux.Add(Tuple.Create(valorcasilla, valorcasilla2));
                              }
                         }
                         else //se asume que es el último renglón con CURVE o PUMP aparecerá, El ultimo renglón dice el tipo de curva.
                         {
                              // Header lines, blank lines and the type line all reach this branch.
                              // A line equal to one of the four type names selects it and relabels
                              // the grid through ActualizarUnidadesYTipos.
                              ComboBoxTipoDeCurva.SelectedItem = lines[i];
                         }
                    }
                    // RowCount includes the new-row placeholder, so RowCount - 1 is the number of
                    // data rows. For example, an empty grid has a RowCount of 1; four loaded
                    // points give faltan = 4 - 0 = 4 rows added.
                    if (aux.Count > DataGridViewDatos.RowCount - 1)
                    {
                         int faltan = aux.Count - (DataGridViewDatos.RowCount - 1);
                         for (int i = 0; i < faltan; i++)
                         {
                              DataGridViewDatos.Rows.Add();
                         }
                    }
                    //Carga a pantalla
                    for (int i = 0; i < aux.Count; i++)
                    {
                         // Rows are filled in file order. The grid is not sorted here, but
                         // ObtenerValores sorts when the values are read back.
                         DataGridViewDatos.Rows[i].Cells[0].Value = aux[i].Item1;
                         DataGridViewDatos.Rows[i].Cells[1].Value = aux[i].Item2;
                    }
                    // Data rows beyond the loaded points are blanked rather than removed, so
                    // values from a longer earlier curve stop counting. For example, five old rows
                    // and three loaded points leave rows 3 and 4 empty. The placeholder row is
                    // skipped.
                    for (int i = aux.Count; i < DataGridViewDatos.RowCount; i++)
                    {
                         if (DataGridViewDatos.Rows[i].IsNewRow) continue;
                         DataGridViewDatos.Rows[i].Cells[0].Value = null;
                         DataGridViewDatos.Rows[i].Cells[1].Value = null;
                    }
               }


          }


          /// <summary>
          /// Convert.ToString(null) returns "", which fails the parse, so empty cells count as
          /// non-numeric. NumberStyles.Any with invariant info also accepts signs, exponents,
          /// thousands commas and parentheses. The parsed value is discarded, and callers convert
          /// again.
          /// </summary>
          internal static bool IsNumeric(object Expression)
          {
               bool isNum;
               double retNum;
               isNum = Double.TryParse(Convert.ToString(Expression),
                System.Globalization.NumberStyles.Any,
                System.Globalization.NumberFormatInfo.InvariantInfo,
                out retNum);
               return isNum;
          }
          /// <summary>
          /// Reads every grid row, the placeholder included, whose cells are empty and so skipped.
          /// Only rows where both cells parse are kept, and the result is sorted by X. For example,
          /// rows (20,5), (10,8) and (abc,3) give [(10,8), (20,5)]. OrderBy is stable, so rows with
          /// equal X keep their grid order.
          /// </summary>
          internal List<Tuple<double, double>> ObtenerValores()
          {
               List<Tuple<double, double>> aux = new List<Tuple<double, double>>();

               for (int k = 0; k < DataGridViewDatos.RowCount; k++)
               {
                    double valorcasilla0 = IsNumeric(DataGridViewDatos.Rows[k].Cells[0].Value) ? Convert.ToDouble(DataGridViewDatos.Rows[k].Cells[0].Value, System.Globalization.CultureInfo.InvariantCulture) : double.NaN;
                    double valorcasilla1 = IsNumeric(DataGridViewDatos.Rows[k].Cells[1].Value) ? Convert.ToDouble(DataGridViewDatos.Rows[k].Cells[1].Value, System.Globalization.CultureInfo.InvariantCulture) : double.NaN;
                    if (double.IsNaN(valorcasilla0) || double.IsNaN(valorcasilla1))
                    {
                    }
                    else
                    {
                         aux.Add(Tuple.Create(valorcasilla0, valorcasilla1));
                         aux = aux.OrderBy(o => o.Item1).ToList();
                    }
               }
               return aux;
          }
          /// <summary>
          /// Redraws the chart from the grid much like CargarValoresAGrafica, with these
          /// differences: it clears the equation box first; for one point it draws the S shape but
          /// writes no equation; and for three or more points it runs the fit on the first three
          /// sorted points. With four or more points, a successful fit clears the equation, while a
          /// failed fit still shows the failure message.
          /// </summary>
          internal void CargarValoresAGrafica1()
          {
               string Referencia = "";
               TextBoxEcuacion.Text = "";

               try
               {
                    List<Tuple<double, double>> Valores = ObtenerValores();
                    double H0, H1, H2, B, C, HL, H2pred, xx1, xx2;
                    double tol = 0.0000001;
                    int numpoints = Valores.Count;
                    bool CurvaEsCorrecta = true;
                    //Grafica
                    Grafica.Series[0].Points.Clear();
                    Grafica.Series[1].Points.Clear();
                    if (Valores.Count == 0) { return; }

                    Grafica.Series[0].ChartType = SeriesChartType.Line;

                    Referencia = "1";
                    if (numpoints == 2)
                    {
                         double valorminx = Valores[0].Item1 < Valores[1].Item1 ? Valores[0].Item1 : Valores[1].Item1;
                         double valoriny = Valores[0].Item2 < Valores[1].Item2 ? Valores[0].Item2 : Valores[1].Item2;
                         Grafica.Series[0].Points.AddXY(Valores[0].Item1, Valores[0].Item2);
                         Grafica.Series[1].Points.AddXY(Valores[0].Item1, Valores[0].Item2);
                         Grafica.Series[0].Points.AddXY(Valores[1].Item1, Valores[1].Item2);
                         Grafica.Series[1].Points.AddXY(Valores[1].Item1, Valores[1].Item2);
                         Grafica.ChartAreas[0].AxisX.Minimum = valorminx;
                         Grafica.ChartAreas[0].AxisY.Minimum = valoriny;
                    }
                    else
                    {

                         if (numpoints == 1) //CURVA EN "S" PARA VÁLVULAS AUTOMÁTICAS
                         {
                              Grafica.Series[0].ChartType = SeriesChartType.Spline;
                              double QMax = Valores[0].Item1;
                              double DPriVal = Valores[0].Item2;
                              Valores.Clear();
                              //Aqui se forman los tres puntos
                              Valores.Add(Tuple.Create(DPriVal * (4.0 / 3.0), 0.0));
                              Valores.Add(Tuple.Create(DPriVal, QMax));
                              Valores.Add(Tuple.Create(0.0, QMax * 2));
                              //Y de aqui se pasan estos a la grafica
                              Grafica.Series[0].Points.AddXY(0, DPriVal * (4.0 / 3.0));
                              Grafica.Series[0].Points.AddXY(QMax, DPriVal);
                              Grafica.Series[0].Points.AddXY(QMax * 2, 0);
                         }
                         Referencia = "3";
                         Grafica.ChartAreas[0].AxisX.Minimum = 0;
                         Grafica.ChartAreas[0].AxisY.Minimum = 0;

                         if (numpoints == 3)
                              Grafica.Series[0].ChartType = SeriesChartType.Spline;

                         //Creo que este es el código para encontrar XX1 y XX2
                         if (numpoints == 1)
                         {
                              Referencia = "3.1";
                              xx1 = 0;
                              xx2 = Valores[0].Item1;
                              H2 = Valores[0].Item2;
                              // Uses 1.33334 here, where CargarValoresAGrafica uses 4.0 / 3.0 for
                              // the same head.
                              H1 = 1.33334 * H2;
                              H0 = 2.0 * xx2;
                              HL = 0.0;
                         }
                         else
                         {
                              Referencia = "3.2";
                              xx1 = Valores[0].Item1;
                              H1 = Valores[0].Item2;
                              xx2 = Valores[1].Item1;
                              H2 = Valores[1].Item2;
                              H0 = Valores[2].Item1;
                              HL = Valores[2].Item2;
                              Referencia = "4";
                              double dH0 = H1;
                              double dxx = 0.0;
                              double dn = 1.0;
                              if (H1 < tol | H1 - H2 < tol | H2 - HL < tol | xx2 - xx1 < tol | H0 - xx2 < tol)
                              {
                                   CurvaEsCorrecta = false; //No calcula
                              }
                              else
                              {
                                   Referencia = "5";
                                   dH0 = H1;
                                   CurvaEsCorrecta = false;
                                   for (int I0 = 0; I0 < 5; I0++)
                                   {
                                        Referencia = "[5.1] i: " + I0.ToString();
                                        B = dH0 - H2;
                                        C = dH0 - HL;
                                        dn = Math.Log(C / B) / Math.Log(H0 / xx2);
                                        Referencia = "5.2";
                                        if (dn <= 0.0 | dn > 20.0)
                                        {
                                             break;
                                        }
                                        Referencia = "5.3";
                                        dxx = -B / Math.Pow(xx2, dn);
                                        if (dxx > 0)
                                        {
                                             break;
                                        }
                                        Referencia = "5.4";
                                        H2pred = H1 - dxx * Math.Pow(xx1, dn);
                                        Referencia = "5.5";
                                        if (Math.Abs(H2pred - dH0) < .01)
                                        {
                                             CurvaEsCorrecta = true;
                                             break;
                                        }
                                        dH0 = H2pred;
                                   }

                              }
                              if (CurvaEsCorrecta)
                              {
                                   Referencia = "6";
                                   numpoints = Valores.Count;
                                   B = -dH0 / dxx;
                                   C = 1 / dn;
                                   xx2 = Math.Pow(B, C);
                                   xx2 = xx2 / numpoints;
                                   Referencia = "7";
                                   Valores[0] = new Tuple<double, double>(0, dH0);

                                   for (int i = 1; i < numpoints; i++)
                                   {
                                        Referencia = "[8] i: " + i.ToString();
                                        Valores[i] = new Tuple<double, double>(i * xx2, dH0 + dxx * Math.Pow(Valores[i].Item1, dn));
                                   }
                                   HL = dH0;
                                   xx1 = Math.Pow(-(dH0 / dxx), (1.0 / dn));
                                   Grafica.Series[0].Points.AddXY(0, dH0);
                                   var aux1 = ObtenerValores();
                                   for (int i = 0; i < aux1.Count; i++)
                                   {
                                        Grafica.Series[0].Points.AddXY(aux1[i].Item1, aux1[i].Item2);
                                        Grafica.Series[1].Points.AddXY(aux1[i].Item1, aux1[i].Item2);
                                   }
                                   Grafica.Series[0].Points.AddXY(xx1, 0);
                                   if (numpoints < 4)
                                        TextBoxEcuacion.Text = "Altura = " + dH0.ToString("N2") + " " + dxx.ToString("N2") + "(Caudal)^" + dn.ToString("N2");
                                   else
                                        TextBoxEcuacion.Text = "";
                              }
                              else
                              {
                                   TextBoxEcuacion.Text = "Curva de la bomba incorrecta";
                                   List<Tuple<double, double>> aux1 = ObtenerValores();
                                   for (int i = 0; i < aux1.Count; i++)
                                   {
                                        Grafica.Series[0].Points.AddXY(aux1[i].Item1, aux1[i].Item2);
                                        Grafica.Series[1].Points.AddXY(aux1[i].Item1, aux1[i].Item2);
                                   }

                              }
                         }
                    }

               }
               catch (Exception ex)
               {
                    Elementos.EElemento.VerError(ex, Referencia);
               }



          }
          /// <summary>
          /// Redraws the chart from the grid, choosing a case by the number of complete points.
          /// Zero points leave the chart empty. Two points give a straight segment. One point gives
          /// a derived S curve plus an equation. Three points give a fit of Altura = dH0 +
          /// dxx·Caudal^dn. More than three give a plain polyline.
          /// </summary>
          internal void CargarValoresAGrafica()
          {

               string Referencia = "";

               try
               {
                    List<Tuple<double, double>> Valores = ObtenerValores();
                    //Si es una bomba de valores distintos a 1 o 3
                    if (Valores.Count.Equals(2) || Valores.Count > 3)
                         TextBoxEcuacion.Text = "";
                    double H0, H1, H2, B, C, HL, H2pred, xx1, xx2, dH0, dxx, dn;
                    double tol = 0.0000001;
                    int numpoints = Valores.Count;
                    bool CurvaEsCorrecta = true;
                    //Grafica
                    Grafica.Series[0].Points.Clear();
                    // Both series are emptied before every redraw so points from earlier calls do
                    // not pile up.
                    Grafica.Series[1].Points.Clear();
                    if (Valores.Count == 0) { return; }

                    // Line is the default; only the one-point and three-point cases switch
                    // Series[0] to Spline.
                    Grafica.Series[0].ChartType = SeriesChartType.Line;

                    Referencia = "1";
                    // With two points, the segment and both markers are drawn, and the axis minima
                    // move to the smallest X and Y so the segment fills the plot. For example,
                    // (10,50) and (30,20) give minima of 10 and 20. These minima stay until a call
                    // with another count resets them to zero.
                    if (numpoints == 2)
                    {
                         double valorminx = Valores[0].Item1 < Valores[1].Item1 ? Valores[0].Item1 : Valores[1].Item1;
                         double valoriny = Valores[0].Item2 < Valores[1].Item2 ? Valores[0].Item2 : Valores[1].Item2;
                         Grafica.Series[0].Points.AddXY(Valores[0].Item1, Valores[0].Item2);
                         Grafica.Series[1].Points.AddXY(Valores[0].Item1, Valores[0].Item2);
                         Grafica.Series[0].Points.AddXY(Valores[1].Item1, Valores[1].Item2);
                         Grafica.Series[1].Points.AddXY(Valores[1].Item1, Valores[1].Item2);
                         Grafica.ChartAreas[0].AxisX.Minimum = valorminx;
                         Grafica.ChartAreas[0].AxisY.Minimum = valoriny;
                    }
                    else
                    {

                         // A single point (Q, H) becomes an S curve through (0, 4/3·H), (Q, H) and
                         // (2Q, 0). For example, (10, 30) draws (0, 40), (10, 30) and (20, 0). The
                         // marker series stays empty in this case.
                         if (numpoints == 1) //CURVA EN "S" PARA VÁLVULAS AUTOMÁTICAS
                         {
                              Grafica.Series[0].ChartType = SeriesChartType.Spline;
                              double QMax = Valores[0].Item1;
                              double DPriVal = Valores[0].Item2;
                              // Valores is replaced by the same three points with each pair in (Y,
                              // X) order, so its Count becomes 3.
                              Valores.Clear();
                              //Aqui se forman los tres puntos
                              Valores.Add(Tuple.Create(DPriVal * (4.0 / 3.0), 0.0));
                              Valores.Add(Tuple.Create(DPriVal, QMax));
                              Valores.Add(Tuple.Create(0.0, QMax * 2));
                              //Y de aqui se pasan estos a la grafica
                              Grafica.Series[0].Points.AddXY(0, DPriVal * (4.0 / 3.0));
                              Grafica.Series[0].Points.AddXY(QMax, DPriVal);
                              Grafica.Series[0].Points.AddXY(QMax * 2, 0);
                         }
                         Referencia = "3";
                         // Resets the axis minima that the two-point case may have moved.
                         Grafica.ChartAreas[0].AxisX.Minimum = 0;
                         Grafica.ChartAreas[0].AxisY.Minimum = 0;

                         if (numpoints == 3)
                              Grafica.Series[0].ChartType = SeriesChartType.Spline;


                         if (numpoints == 1)
                         {
                              // The grid is read again because Valores no longer holds the entered
                              // point. With dn fixed at 2, dH0 = 4/3·H2 and dxx = -(H2/3)/Q². For
                              // example, (10, 30) gives dH0 = 40 and dxx = -0.1, and the curve
                              // gives 30 at Q = 10 and 0 at Q = 20, the S curve's last point.
                              var aux = ObtenerValores();
                              Referencia = "3.1";
                              xx1 = 0;
                              xx2 = aux[0].Item1;
                              H2 = aux[0].Item2;
                              H1 = 4.0 / 3.0 * H2;
                              H0 = 2.0 * xx2;
                              HL = 0.0;
                              dH0 = H1;
                              B = dH0 - H2;
                              C = dH0 - HL;
                              dn = 2.0;
                              dxx = -B / Math.Pow(xx2, dn);
                              // Valores now holds the three S points, so this reaches the else
                              // branch and writes the equation.
                              if (Valores.Count.Equals(2) || Valores.Count > 3)
                                   TextBoxEcuacion.Text = "";
                              else
                                   TextBoxEcuacion.Text = "Altura = " + dH0.ToString("N2") + " " + dxx.ToString("N2") + "(Caudal)^" + dn.ToString("N2");
                         }
                         else if (numpoints > 3)
                         {
                              // More than three points are only joined and marked in X order. No
                              // fit is attempted, and the equation stays cleared.
                              for (int i = 0; i < Valores.Count; i++)
                              {
                                   Grafica.Series[0].Points.AddXY(Valores[i].Item1, Valores[i].Item2);
                                   Grafica.Series[1].Points.AddXY(Valores[i].Item1, Valores[i].Item2);
                              }
                         }
                         else
                         {
                              Referencia = "3.2";
                              // The points are sorted by X, so (xx1, H1), (xx2, H2) and (H0, HL)
                              // are the first, second and third points; H0 holds the third point's
                              // X.
                              xx1 = Valores[0].Item1;
                              H1 = Valores[0].Item2;
                              xx2 = Valores[1].Item1;
                              H2 = Valores[1].Item2;
                              H0 = Valores[2].Item1;
                              HL = Valores[2].Item2;
                              Referencia = "4";
                              dH0 = H1;
                              dxx = 0.0;
                              dn = 1.0;
                              // The fit requires H1 to be positive, heads to fall strictly (H1 >
                              // H2 > HL) and X values to rise strictly (xx1 < xx2 < H0), each by
                              // more than tol. For example, (0,100), (50,80), (100,120) fails on
                              // H2 - HL. A failed check leads to "Curva de la bomba incorrecta".
                              if (H1 < tol | H1 - H2 < tol | H2 - HL < tol | xx2 - xx1 < tol | H0 - xx2 < tol)
                              {
                                   CurvaEsCorrecta = false; //No calcula
                              }
                              else
                              {
                                   Referencia = "5";
                                   dH0 = H1;
                                   CurvaEsCorrecta = false;
                                   // dH0, the head at zero flow, starts as H1. Each pass takes the
                                   // drops B and C from dH0 to points 2 and 3. Since each drop
                                   // equals -dxx·x^dn, C/B = (H0/xx2)^dn yields dn, and point 2
                                   // yields dxx. H2pred is then the zero-flow head that makes the
                                   // curve pass through point 1. The loop stops once the guess
                                   // moves by less than 0.01, or after five passes.
                                   for (int i = 0; i < 5; i++)
                                   {
                                        Referencia = "[5.1] i: " + i.ToString();
                                        B = dH0 - H2;
                                        C = dH0 - HL;
                                        // Example with (0,100), (50,80), (100,20): B = 20 and C =
                                        // 80, so dn = ln 4 / ln 2 = 2. Then dxx = -20/2500 =
                                        // -0.008, and H2pred = 100 - (-0.008)·0² = 100, which
                                        // equals dH0, so the first pass succeeds.
                                        dn = Math.Log(C / B) / Math.Log(H0 / xx2);
                                        Referencia = "5.2";
                                        // A dn outside (0, 20] or a positive dxx abandons the fit,
                                        // and CurvaEsCorrecta stays false.
                                        if (dn <= 0.0 | dn > 20.0)
                                        {
                                             break;
                                        }
                                        Referencia = "5.3";
                                        dxx = -B / Math.Pow(xx2, dn);
                                        if (dxx > 0)
                                        {
                                             break;
                                        }
                                        Referencia = "5.4";
                                        H2pred = H1 - dxx * Math.Pow(xx1, dn);
                                        Referencia = "5.5";
                                        // If five passes end without meeting this test,
                                        // CurvaEsCorrecta keeps the false set before the loop.
                                        if (Math.Abs(H2pred - dH0) < .01)
                                        {
                                             CurvaEsCorrecta = true;
                                             break;
                                        }
                                        dH0 = H2pred;
                                   }

                              }
                              if (CurvaEsCorrecta)
                              {
                                   Referencia = "6";
                                   numpoints = Valores.Count;
                                   B = -dH0 / dxx;
                                   C = 1.0 / dn;
                                   xx2 = Math.Pow(B, C);
                                   xx2 = xx2 / numpoints;
                                   Referencia = "7";
                                   Valores[0] = new Tuple<double, double>(0, dH0);

                                   for (int i = 1; i < numpoints; i++)
                                   {
                                        Referencia = "[8] i: " + i.ToString();
                                        Valores[i] = new Tuple<double, double>(i * xx2, dH0 + dxx * Math.Pow(Valores[i].Item1, dn));
                                   }
                                   HL = dH0;
                                   // xx1 becomes the flow at which the fitted head reaches zero,
                                   // (-dH0/dxx)^(1/dn); in the example that is 12500^0.5 ≈ 111.80.
                                   // Series[0] runs from (0, dH0) through the entered points to
                                   // (xx1, 0), while Series[1] marks only the entered points.
                                   xx1 = Math.Pow(-(dH0 / dxx), 1.0 / dn);
                                   Grafica.Series[0].Points.AddXY(0.0, dH0);
                                   var aux1 = ObtenerValores();
                                   for (int i = 0; i < aux1.Count; i++)
                                   {
                                        Grafica.Series[0].Points.AddXY(aux1[i].Item1, aux1[i].Item2);
                                        Grafica.Series[1].Points.AddXY(aux1[i].Item1, aux1[i].Item2);
                                   }
                                   Grafica.Series[0].Points.AddXY(xx1, 0.0);
                                   if (numpoints < 4)
                                        TextBoxEcuacion.Text = "Altura = " + dH0.ToString("N2") + " " + dxx.ToString("N2") + "(Caudal)^" + dn.ToString("N2");
                                   else
                                        TextBoxEcuacion.Text = "";
                              }
                              else
                              {
                                   // On a failed fit, the message goes in the equation box and the
                                   // entered points are drawn unfitted, joined and marked.
                                   TextBoxEcuacion.Text = "Curva de la bomba incorrecta";
                                   var aux1 = ObtenerValores();
                                   for (int i = 0; i < aux1.Count; i++)
                                   {
                                        Grafica.Series[0].Points.AddXY(aux1[i].Item1, aux1[i].Item2);
                                        Grafica.Series[1].Points.AddXY(aux1[i].Item1, aux1[i].Item2);
                                   }

                              }
                         }


                    }

               }
               catch (Exception ex)
               {
                    // The last Referencia shows which step failed; for example, "[5.1] i: 2"
                    // points to the third pass of the fit loop.
                    Elementos.EElemento.VerError(ex, Referencia);
               }



          }


          /// <summary>
          /// Copies the form into the Curva. Tipo takes the combo's displayed Text. Puntos is
          /// replaced with the sorted complete pairs, so rows with a blank or non-numeric cell are
          /// not kept.
          /// </summary>
          internal void CargarValoresACurva()
          {
               Curva.Descripcion = TextBoxDescripcion.Text;
               Curva.Nombre = TextBoxIDCurva.Text;
               Curva.Tipo = ComboBoxTipoDeCurva.Text;
               Curva.Puntos = ObtenerValores();
          }

          /// <summary>
          /// Loads a .crv file, then redraws. Exceptions from reading the file are not caught in
          /// either method called here.
          /// </summary>
          private void ButtonCargar_Click(object sender, EventArgs e)
          {

               OpenFileDialog Ofd = new OpenFileDialog();
               Ofd.Filter = "Curva EPANET|*.crv";
               if (Ofd.ShowDialog() == DialogResult.OK)
               {
                    CargarArchivoDeTexto(Ofd.FileName);
                    CargarValoresAGrafica();
               }
          }

          /// <summary>
          /// GuardarArchivo reports its own errors through VerError, so a failed save does not
          /// throw here.
          /// </summary>
          private void ButtonGuardar_Click(object sender, EventArgs e)
          {
               string ruta = "";
               SaveFileDialog Ofd = new SaveFileDialog();
               Ofd.Filter = "Curva EPANET|*.crv";
               if (Ofd.ShowDialog() == DialogResult.OK)
               {
                    ruta = Ofd.FileName;
                    GuardarArchivo(ruta);
               }

               
          }

          /// <summary>
          /// This is the only path that writes the edits into the Curva; Cancel leaves the Curva as
          /// it was passed in.
          /// </summary>
          private void ButtonAceptar_Click(object sender, EventArgs e)
          {
               CargarValoresACurva();
               Close();
               this.DialogResult = DialogResult.OK;
          }

          private void ButtonCancelar_Click(object sender, EventArgs e)
          {
               Close();
               this.DialogResult = DialogResult.Cancel;
          }

          private void ButtonAyuda_Click(object sender, EventArgs e)
          {

          }

          /// <summary>
          /// Each time a cell editor appears, CheckKey is attached to its KeyPress, so typed
          /// characters are filtered inside the cell.
          /// </summary>
          private void DataGridViewDatos_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
          {
               DataGridView dataGridView = sender as DataGridView;
               e.Control.KeyPress += new KeyPressEventHandler(CheckKey);
          }
          /// <summary>
          /// Lets through control characters such as Backspace, digits and '.', and swallows every
          /// other key. So '-', ',' and 'e' cannot be typed, and hand-entered values are
          /// non-negative. A second '.' is still accepted; "1.2.3" then fails IsNumeric and that
          /// row is ignored by ObtenerValores.
          /// </summary>
          private void CheckKey(object sender, KeyPressEventArgs e)
          {
               DataGridView dataGridView = sender as DataGridView;
               if (!char.IsControl(e.KeyChar)
                    && !char.IsDigit(e.KeyChar)
                    && e.KeyChar != '.')
               {
                    e.Handled = true;
               }
          }

          /// <summary>
          /// Redraws after every committed cell edit so the chart and equation follow the grid.
          /// </summary>
          private void DataGridViewDatos_CellEndEdit(object sender, DataGridViewCellEventArgs e)
          {
               CargarValoresAGrafica();            
          }

          /// <summary>
          /// Only relabels the columns and axes; the points and the chart data are unchanged.
          /// </summary>
          private void ComboBoxTipoDeCurva_SelectedIndexChanged(object sender, EventArgs e)
          {
               ActualizarUnidadesYTipos();
          }

          private void DataGridViewDatos_KeyPress(object sender, KeyPressEventArgs e)
          {
              
          }
          /// <summary>
          /// While the grid itself has focus, Delete sets each selected cell to string.Empty, which
          /// ObtenerValores then skips, and returning true stops the key from going further. Rows
          /// are not removed, and the chart is not redrawn until the next CellEndEdit. Every other
          /// key, and any key when focus is elsewhere, goes to the base handler.
          /// </summary>
          protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
          {
               if (DataGridViewDatos.Focused)
               {

                    switch (keyData)
                    {
                         case Keys.Delete:
                              foreach (DataGridViewCell dataGridViewCell in DataGridViewDatos.SelectedCells)
                              {
                                   dataGridViewCell.Value = string.Empty;
                              }
                              break;
                         default:
                              return base.ProcessCmdKey(ref msg, keyData);
                    }
                    return true;
               }
               else
                    return base.ProcessCmdKey(ref msg, keyData);
          }
}

}
