// Stand-in for Microsoft.Office.Interop.Excel (COM, no Excel here): an in-memory workbook whose SaveAs writes each sheet as CSV text.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace Microsoft.Office.Interop.Excel
{
    public enum XlAxisGroup { xlPrimary = 1, xlSecondary = 2 }
    public enum XlAxisType { xlCategory = 1, xlValue = 2, xlSeriesAxis = 3 }
    public enum XlBorderWeight { xlHairline = 1, xlThin = 2, xlMedium = -4138, xlThick = 4 }
    public enum XlBordersIndex { xlEdgeLeft = 7, xlEdgeTop = 8, xlEdgeBottom = 9, xlEdgeRight = 10, xlInsideVertical = 11, xlInsideHorizontal = 12 }
    public enum XlChartLocation { xlLocationAsNewSheet = 1, xlLocationAsObject = 2, xlLocationAutomatic = 3 }
    public enum XlChartType { xlXYScatter = -4169, xlXYScatterSmooth = 72 }
    public enum XlColorIndex { xlColorIndexAutomatic = -4105, xlColorIndexNone = -4142 }
    public enum XlDataLabelsType { xlDataLabelsShowNone = -4142, xlDataLabelsShowValue = 2 }
    public enum XlDirection { xlDown = -4121, xlToLeft = -4159, xlToRight = -4161, xlUp = -4162 }
    public enum XlInsertFormatOrigin { xlFormatFromLeftOrAbove = 0, xlFormatFromRightOrBelow = 1 }
    public enum XlInsertShiftDirection { xlShiftDown = -4121, xlShiftToRight = -4161 }
    public enum XlLineStyle { xlContinuous = 1, xlDash = -4115, xlDashDot = 4, xlDot = -4118, xlDouble = -4119, xlLineStyleNone = -4142 }
    public enum XlPasteSpecialOperation { xlPasteSpecialOperationNone = -4142 }
    public enum XlPasteType { xlPasteAll = -4104, xlPasteFormats = -4122, xlPasteValues = -4163 }
    public enum XlReferenceStyle { xlA1 = 1, xlR1C1 = -4150 }
    public enum XlSaveAsAccessMode { xlNoChange = 1, xlShared = 2, xlExclusive = 3 }

    public class _Application
    {
        static int Siguiente = 1;
        public bool Visible { get; set; }
        public bool DisplayAlerts { get; set; } = true;
        public Workbooks Workbooks { get; }
        public int Hwnd { get; } = Siguiente++;
        public _Application() { Workbooks = new Workbooks(this); }
        public Application Application => (Application)this;
        public Workbook ActiveWorkbook => Workbooks.Activo;
        public Sheets Worksheets => ActiveWorkbook.Worksheets;
        public dynamic ActiveSheet => ActiveWorkbook.Worksheets.Activa;
        public Range Cells => ((Worksheet)ActiveSheet).Cells;
        public Range Rows => ((Worksheet)ActiveSheet).Rows;
        public RangeAccessor Range => ((Worksheet)ActiveSheet).Range;
        public Range get_Range(object Cell1, object Cell2 = null) => ((Worksheet)ActiveSheet).get_Range(Cell1, Cell2);
        public Range this[object Cell1, object Cell2 = null] => get_Range(Cell1, Cell2);
        internal Range Portapapeles;
        public void Quit() => Workbooks.Close();
    }

    public class Application : _Application { }

    public class Workbooks
    {
        readonly _Application Aplicacion;
        readonly List<Workbook> Libros = new List<Workbook>();
        internal Workbooks(_Application Aplicacion) { this.Aplicacion = Aplicacion; }
        internal Workbook Activo => Libros.LastOrDefault();
        /// <summary>Opens a file as a workbook; a file that is not CSV text starts as an empty sheet named after nothing.</summary>
        public Workbook Open(string Filename, params object[] Resto)
        {
            // This stub only checks that the file exists and then returns a workbook with no
            // sheets and no cells, while Excel loads the file's sheets and contents and ignores
            // none of the extra open arguments.
            if (!File.Exists(Filename)) throw new FileNotFoundException(Filename);
            var Libro = new Workbook(Aplicacion);
            Libros.Add(Libro);
            return Libro;
        }
        public void Close() => Libros.Clear();
    }

    public class Workbook
    {
        internal readonly _Application Aplicacion;
        public string Author { get; set; }
        public Sheets Worksheets { get; }
        internal Workbook(_Application Aplicacion) { this.Aplicacion = Aplicacion; Worksheets = new Sheets(this); }
        /// <summary>Writes every sheet as CSV text (sheet name on its own line, then its used rows).</summary>
        public void SaveAs(object Filename, params object[] Resto)
        {
            var Texto = new StringBuilder();
            foreach (var Hoja in Worksheets.Hojas)
            {
                Texto.AppendLine("[" + Hoja.Name + "]");
                if (Hoja.Celdas.Count == 0) continue;
                int Filas = Hoja.Celdas.Keys.Max(K => K.Item1), Columnas = Hoja.Celdas.Keys.Max(K => K.Item2);
                for (int F = 1; F <= Filas; F++)
                {
                    if (Hoja.Ocultas.Contains(F)) continue;
                    Texto.AppendLine(string.Join(",", Enumerable.Range(1, Columnas).Select(C => Hoja.Celdas.TryGetValue(Tuple.Create(F, C), out var V) ? Csv(V) : "")));
                }
            }
            File.WriteAllText(Filename.ToString(), Texto.ToString());
        }
        static string Csv(object V)
        {
            string S = Convert.ToString(V, CultureInfo.InvariantCulture);
            return S.IndexOfAny(new[] { ',', '"', '\n' }) >= 0 ? "\"" + S.Replace("\"", "\"\"") + "\"" : S;
        }
    }

    public class Sheets
    {
        readonly Workbook Libro;
        internal readonly List<Worksheet> Hojas = new List<Worksheet>();
        internal Worksheet Activa;
        internal Sheets(Workbook Libro) { this.Libro = Libro; }
        /// <summary>A sheet by name (made on first use, as the templates here carry none) or by 1-based index.</summary>
        public Worksheet this[object Index]
        {
            get
            {
                if (Index is int N) return Hojas[N - 1];
                var Hoja = Hojas.FirstOrDefault(H => H.Name == Index.ToString());
                // A name that matches no sheet makes and adds a new empty sheet here, whereas
                // Excel throws when a sheet of that name does not exist.
                if (Hoja == null) { Hoja = new Worksheet(Libro, Index.ToString()); Hojas.Add(Hoja); }
                if (Activa == null) Activa = Hoja;
                return Hoja;
            }
        }
        public int Count => Hojas.Count;
    }

    public class Worksheet
    {
        internal readonly Workbook Libro;
        internal readonly Dictionary<Tuple<int, int>, object> Celdas = new Dictionary<Tuple<int, int>, object>();
        internal readonly HashSet<int> Ocultas = new HashSet<int>();
        internal readonly List<ChartObject> Graficas = new List<ChartObject>();
        public string Name { get; set; }
        internal Worksheet(Workbook Libro, string Name) { this.Libro = Libro; this.Name = Name; }
        public Range Cells => new Range(this, 1, 1, 1048576, 16384);
        public Range Rows => Cells;
        public RangeAccessor Range => new RangeAccessor(this);
        public Range get_Range(object Cell1, object Cell2 = null) => Range[Cell1, Cell2];
        public void Select() => Libro.Worksheets.Activa = this;
        /// <summary>
        /// This stub removes the sheet at once and ignores DisplayAlerts, while Excel asks for
        /// confirmation before deleting unless DisplayAlerts is false.
        /// </summary>
        public void Delete()
        {
            Libro.Worksheets.Hojas.Remove(this);
            if (Libro.Worksheets.Activa == this) Libro.Worksheets.Activa = Libro.Worksheets.Hojas.FirstOrDefault();
        }
        /// <summary>
        /// The Index argument is ignored and the whole collection comes back, whereas in Excel
        /// ChartObjects with an index returns that single ChartObject.
        /// </summary>
        public object ChartObjects(object Index) => new ChartObjects(this);
    }

    /// <summary>Gives the <c>Range["A1:B2"]</c> and <c>Range[cell1, cell2]</c> forms of a sheet.</summary>
    public class RangeAccessor
    {
        readonly Worksheet Hoja;
        internal RangeAccessor(Worksheet Hoja) { this.Hoja = Hoja; }
        public Range this[object Cell1, object Cell2 = null]
        {
            get
            {
                var A = Cell1 as Range ?? Parse(Cell1.ToString());
                if (Cell2 == null || Cell2 == Type.Missing) return A;
                var B = Cell2 as Range ?? Parse(Cell2.ToString());
                return new Range(Hoja, Math.Min(A.Fila, B.Fila), Math.Min(A.Columna, B.Columna), Math.Max(A.UltimaFila, B.UltimaFila), Math.Max(A.UltimaColumna, B.UltimaColumna));
            }
        }
        Range Parse(string Direccion)
        {
            var Partes = Direccion.Replace("$", "").Split(':');
            var A = Celda(Partes[0]);
            var B = Partes.Length > 1 ? Celda(Partes[1]) : A;
            return new Range(Hoja, A.Item1, A.Item2, B.Item1, B.Item2);
        }
        static Tuple<int, int> Celda(string Texto)
        {
            int Columna = 0, i = 0;
            Texto = Texto.Trim().ToUpperInvariant();
            for (; i < Texto.Length && char.IsLetter(Texto[i]); i++) Columna = Columna * 26 + (Texto[i] - 'A' + 1);
            return Tuple.Create(int.Parse(Texto.Substring(i), CultureInfo.InvariantCulture), Columna);
        }
    }

    public class Range
    {
        internal readonly Worksheet Hoja;
        internal readonly int Fila, Columna, UltimaFila, UltimaColumna;
        internal Range(Worksheet Hoja, int Fila, int Columna, int UltimaFila, int UltimaColumna)
        {
            this.Hoja = Hoja; this.Fila = Fila; this.Columna = Columna; this.UltimaFila = UltimaFila; this.UltimaColumna = UltimaColumna;
        }
        /// <summary>A cell (row, column) relative to this range; a single index is a row.</summary>
        public dynamic this[object RowIndex, object ColumnIndex = null]
        {
            get
            {
                int F = Fila + Convert.ToInt32(RowIndex) - 1;
                // With only a row index this stub returns a whole row of the range, while Excel
                // counts cells left to right and then down, so Cells[2] there is B1, not row 2.
                return ColumnIndex == null ? new Range(Hoja, F, Columna, F, UltimaColumna) : new Range(Hoja, F, Columna + Convert.ToInt32(ColumnIndex) - 1, F, Columna + Convert.ToInt32(ColumnIndex) - 1);
            }
        }
        public Range EntireRow => new Range(Hoja, Fila, 1, UltimaFila, 16384);
        public bool Hidden
        {
            get => Hoja.Ocultas.Contains(Fila);
            set { for (int F = Fila; F <= UltimaFila; F++) if (value) Hoja.Ocultas.Add(F); else Hoja.Ocultas.Remove(F); }
        }
        /// <summary>One value fills the range; a 2-D array or a list fills it cell by cell.</summary>
        public object Value
        {
            // Only the top-left cell's value is read, while Excel returns a two-dimensional array
            // for a range of more than one cell.
            get => Hoja.Celdas.TryGetValue(Tuple.Create(Fila, Columna), out var V) ? V : null;
            set
            {
                if (value is object[,] Matriz)
                {
                    for (int F = 0; F < Matriz.GetLength(0); F++)
                        for (int C = 0; C < Matriz.GetLength(1); C++) Hoja.Celdas[Tuple.Create(Fila + F, Columna + C)] = Matriz[F, C];
                }
                else if (value is System.Collections.IEnumerable Lista && !(value is string))
                {
                    int i = 0;
                    foreach (var V in Lista) { Hoja.Celdas[UltimaFila > Fila ? Tuple.Create(Fila + i, Columna) : Tuple.Create(Fila, Columna + i)] = V; i++; }
                }
                else
                    for (int F = Fila; F <= UltimaFila; F++)
                        for (int C = Columna; C <= UltimaColumna; C++) Hoja.Celdas[Tuple.Create(F, C)] = value;
            }
        }
        public object Value2 { get => Value; set => Value = value; }
        /// <summary>
        /// The formula text is stored and read back as a plain value and never evaluated, while
        /// Excel computes it and Value then gives the result.
        /// </summary>
        public object Formula { get => Value; set => Value = value; }
        /// <summary>
        /// A fresh Borders is made on every access and nothing set on it is kept or written out,
        /// unlike Excel, which applies the border settings to the cells.
        /// </summary>
        public Borders Borders => new Borders();
        public AddressAccessor Address => new AddressAccessor(this);
        public Range EntireColumn => new Range(Hoja, 1, Columna, 1048576, UltimaColumna);
        /// <summary>Copies to the clipboard, or straight to Destination when one is given.</summary>
        public void Copy(object Destination = null)
        {
            Hoja.Libro.Aplicacion.Portapapeles = this;
            if (Destination is Range Destino) Destino.PasteSpecial();
        }
        public void Clear()
        {
            foreach (var K in Hoja.Celdas.Keys.Where(Dentro).ToList()) Hoja.Celdas.Remove(K);
        }
        /// <summary>Formats are not kept by this workbook.</summary>
        public void BorderAround(object LineStyle = null, XlBorderWeight Weight = XlBorderWeight.xlThin, XlColorIndex ColorIndex = XlColorIndex.xlColorIndexAutomatic, object Color = null) { }
        bool Dentro(Tuple<int, int> K) => K.Item1 >= Fila && K.Item1 <= UltimaFila && K.Item2 >= Columna && K.Item2 <= UltimaColumna;
        /// <summary>Copies the values of the last copied range here (formats are not kept).</summary>
        public void PasteSpecial(XlPasteType Paste = XlPasteType.xlPasteAll, XlPasteSpecialOperation Operation = XlPasteSpecialOperation.xlPasteSpecialOperationNone, object SkipBlanks = null, object Transpose = null)
        {
            var Origen = Hoja.Libro.Aplicacion.Portapapeles;
            // SkipBlanks, Transpose and Operation are ignored, and xlPasteAll copies values only,
            // while Excel honours these arguments and copies formats with xlPasteAll.
            if (Origen == null || Paste == XlPasteType.xlPasteFormats) return;
            foreach (var Celda in Origen.Hoja.Celdas.Where(K => K.Key.Item1 >= Origen.Fila && K.Key.Item1 <= Origen.UltimaFila && K.Key.Item2 >= Origen.Columna && K.Key.Item2 <= Origen.UltimaColumna).ToList())
                Hoja.Celdas[Tuple.Create(Fila + Celda.Key.Item1 - Origen.Fila, Columna + Celda.Key.Item2 - Origen.Columna)] = Celda.Value;
        }
        /// <summary>Inserts empty rows above this range (or columns to its left, shifting right), moving the cells after it.</summary>
        public object Insert(object Shift = null, object CopyOrigin = null)
        {
            if (Shift != null && Convert.ToInt32(Shift) == (int)XlInsertShiftDirection.xlShiftToRight)
            {
                int C = UltimaColumna - Columna + 1;
                foreach (var Celda in Hoja.Celdas.Where(K => K.Key.Item2 >= Columna && K.Key.Item1 >= Fila && K.Key.Item1 <= UltimaFila).OrderByDescending(K => K.Key.Item2).ToList())
                {
                    Hoja.Celdas.Remove(Celda.Key);
                    Hoja.Celdas[Tuple.Create(Celda.Key.Item1, Celda.Key.Item2 + C)] = Celda.Value;
                }
                return true;
            }
            int N = UltimaFila - Fila + 1;
            // Rows shift down in every column, and when Shift is omitted the shift is always down,
            // whereas Excel moves only the range's own columns for a partial range and chooses the
            // direction from the range's shape.
            foreach (var Celda in Hoja.Celdas.Where(K => K.Key.Item1 >= Fila).OrderByDescending(K => K.Key.Item1).ToList())
            {
                Hoja.Celdas.Remove(Celda.Key);
                Hoja.Celdas[Tuple.Create(Celda.Key.Item1 + N, Celda.Key.Item2)] = Celda.Value;
            }
            return true;
        }
        internal string Nombre => Letras(Columna) + Fila + (UltimaFila != Fila || UltimaColumna != Columna ? ":" + Letras(UltimaColumna) + UltimaFila : "");
        static string Letras(int Columna)
        {
            string S = "";
            for (; Columna > 0; Columna = (Columna - 1) / 26) S = (char)('A' + (Columna - 1) % 26) + S;
            return S;
        }
    }

    public class AddressAccessor
    {
        readonly Range Rango;
        internal AddressAccessor(Range Rango) { this.Rango = Rango; }
        /// <summary>
        /// All arguments are ignored and the address has no dollar signs, whereas Excel by default
        /// returns an absolute reference such as $A$1 and honours R1C1 style.
        /// </summary>
        public string this[object RowAbsolute, object ColumnAbsolute, XlReferenceStyle ReferenceStyle = XlReferenceStyle.xlA1] => Rango.Nombre;
    }

    public class Borders
    {
        public object LineStyle { get; set; }
        public object Weight { get; set; }
        public Border this[XlBordersIndex Index] => new Border();
    }

    public class Border
    {
        public object LineStyle { get; set; }
        public object Weight { get; set; }
        public object ColorIndex { get; set; }
    }

    public class ChartObjects
    {
        readonly Worksheet Hoja;
        internal ChartObjects(Worksheet Hoja) { this.Hoja = Hoja; }
        public ChartObject Add(double Left, double Top, double Width, double Height)
        {
            var Grafica = new ChartObject();
            Hoja.Graficas.Add(Grafica);
            return Grafica;
        }
    }

    public class ChartObject { public Chart Chart { get; } = new Chart(); }

    public class Chart
    {
        public XlChartType ChartType { get; set; }
        public bool HasTitle { get; set; }
        public bool HasLegend { get; set; }
        public bool ShowDataLabelsOverMaximum { get; set; }
        public ChartTitle ChartTitle { get; } = new ChartTitle();
        public Range Datos { get; private set; }
        readonly Axis X = new Axis(), Y = new Axis();
        public void SetSourceData(Range Source, object PlotBy = null) => Datos = Source;
        public void ApplyDataLabels(XlDataLabelsType Type, params object[] Resto) { }
        public object Axes(object Type, XlAxisGroup AxisGroup = XlAxisGroup.xlPrimary) => (XlAxisType)Type == XlAxisType.xlValue ? Y : X;
        public Chart Location(XlChartLocation Where, object Name = null) => this;
    }

    public class ChartTitle { public string Caption { get; set; } }
    public class AxisTitle { public string Caption { get; set; } }
    public class Axis
    {
        public bool HasMajorGridlines { get; set; }
        public bool HasTitle { get; set; }
        public AxisTitle AxisTitle { get; } = new AxisTitle();
    }
}
