/*
 * Reads census rows from a grid, projects them to the project year by two growth laws and shows
 * each result and their rounded-up mean. Every edit, row removal or change of period runs Calcular
 * again. Calcular clears the outputs first and leaves the adopted figure in PoblacionDeProyecto.
 * Aceptar relies on that field: zero means there is no projection, so nothing is written to the
 * network.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using BraroMex;

namespace ZenviTo
{
    /// <summary>
    /// Projects the population of the project year from census counts: arithmetic (mean yearly
    /// increase), geometric (mean yearly growth rate) and the mean of both, which is the one
    /// adopted. The project year is the last census year plus the design period. With a network,
    /// the census table and the period are its own and Aceptar writes them and the adopted
    /// population back.
    /// </summary>
    internal class FormularioParaCalculoDePoblacion : Form
    {
        // .: Constructor :.
        internal FormularioParaCalculoDePoblacion(Red Red)
        {
            this.Red = Red;
            InitializeComponent();
            // The Poblaciones keys go into the year column as they are. The explicit Calcular call
            // below shows the projection for these censuses as soon as the form opens.
            if (Red != null) foreach (var Censo in Red.Poblaciones) DataGridViewCensos.Rows.Add(Censo.Key, Censo.Value);
            Calcular(null, EventArgs.Empty);
        }

        // .: Atributos :.
        private Red Red;
        private DataGridView DataGridViewCensos;
        private NumericUpDown NumericUpDownPeriodoDeDiseño;
        private TextBox TextBoxAñoDeProyecto, TextBoxAritmetico, TextBoxGeometrico, TextBoxPoblacionDeProyecto;
        private double PoblacionDeProyecto;

        /// <summary>
        /// A row counts only with an integer year and a positive population. If a year is given
        /// twice, the first row is kept, and the list is sorted by year. So consecutive years
        /// always differ and every ratio is positive. The list is rebuilt on each read.
        /// </summary>
        private List<Tuple<int, double>> Censos =>
            DataGridViewCensos.Rows.Cast<DataGridViewRow>()
            .Where(R => !R.IsNewRow && int.TryParse(Convert.ToString(R.Cells[0].Value), out _) && double.TryParse(Convert.ToString(R.Cells[1].Value), out double P) && P > 0)
            .Select(R => Tuple.Create(Convert.ToInt32(R.Cells[0].Value), Convert.ToDouble(R.Cells[1].Value)))
            .GroupBy(C => C.Item1).Select(G => G.First()).OrderBy(C => C.Item1).ToList();

        /// <summary>
        /// At least two censuses in different years are needed; otherwise nothing is projected.
        /// </summary>
        private void Calcular(object Object, EventArgs EventArgs)
        {
            var C = Censos;
            // Clearing first means that fewer than two valid censuses leave empty boxes and a zero
            // population.
            PoblacionDeProyecto = 0;
            TextBoxAñoDeProyecto.Text = TextBoxAritmetico.Text = TextBoxGeometrico.Text = TextBoxPoblacionDeProyecto.Text = string.Empty;
            if (C.Count < 2) return;
            // The t computed below therefore always equals the design period.
            int AñoDeProyecto = C.Last().Item1 + Convert.ToInt32(NumericUpDownPeriodoDeDiseño.Value);
            double Incremento = 0, Tasa = 0;
            // Example with censuses 2000: 1000, 2010: 1200 and 2020: 1500 and a 20-year period.
            // The yearly increases are 20 and 30, mean 25. The rates are ln(1.2)/10 and
            // ln(1.25)/10. For 2040 the arithmetic result is 1500 + 25·20 = 2000 and the geometric
            // one is 1500·e^(ln 1.5) = 2250, so 2125 is adopted.
            for (int i = 1; i < C.Count; i++)
            {
                double Años = C[i].Item1 - C[i - 1].Item1;
                Incremento += (C[i].Item2 - C[i - 1].Item2) / Años;
                // The rate is continuous (natural log), which is why Math.Exp undoes it in the
                // projection.
                Tasa += Math.Log(C[i].Item2 / C[i - 1].Item2) / Años;
            }
            Incremento /= C.Count - 1;
            Tasa /= C.Count - 1;
            double t = AñoDeProyecto - C.Last().Item1;
            double Aritmetico = C.Last().Item2 + Incremento * t;
            double Geometrico = C.Last().Item2 * Math.Exp(Tasa * t);
            // Math.Ceiling rounds the mean up to whole inhabitants.
            PoblacionDeProyecto = Math.Ceiling((Aritmetico + Geometrico) / 2);
            TextBoxAñoDeProyecto.Text = AñoDeProyecto.ToString();
            TextBoxAritmetico.Text = Aritmetico.ToString("N0");
            TextBoxGeometrico.Text = Geometrico.ToString("N0");
            TextBoxPoblacionDeProyecto.Text = PoblacionDeProyecto.ToString("N0");
        }
        private void ButtonAceptarClick(object Object, EventArgs EventArgs)
        {
            if (Red != null && PoblacionDeProyecto > 0)
            {
                // The censuses are replaced by the filtered list: invalid and repeated rows are
                // dropped and each population is rounded to an int.
                Red.Poblaciones.Clear();
                foreach (var C in Censos) Red.Poblaciones.Add(C.Item1.ToString(), Convert.ToInt32(C.Item2));
                Red.PeriodoDeDiseño = Convert.ToInt32(NumericUpDownPeriodoDeDiseño.Value);
                Red.PoblacionTotal = PoblacionDeProyecto;
            }
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Without a network the period starts at 20 years, within 1 to 200. Censos reads the grid
        /// columns by index, so year must stay first and population second.
        /// </summary>
        private void InitializeComponent()
        {
            var T = Disposicion.Tabla(this, 420, 440);
            T.SuspendLayout();
            DataGridViewCensos = Disposicion.Fila(T, null, new DataGridView { RowHeadersVisible = false, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill, Height = 200 });
            DataGridViewCensos.Columns.Add("Año", "Año del censo");
            DataGridViewCensos.Columns.Add("Poblacion", "Población (hab)");
            DataGridViewCensos.CellValueChanged += Calcular;
            DataGridViewCensos.RowsRemoved += (S, E) => Calcular(S, E);
            NumericUpDownPeriodoDeDiseño = Disposicion.Fila(T, "Periodo de diseño (años)", Disposicion.Numero(Red?.PeriodoDeDiseño ?? 20, 1M, 200M, 0));
            NumericUpDownPeriodoDeDiseño.ValueChanged += Calcular;
            TextBoxAñoDeProyecto = Disposicion.Fila(T, "Año de proyecto", new TextBox { ReadOnly = true });
            TextBoxAritmetico = Disposicion.Fila(T, "Método aritmético (hab)", new TextBox { ReadOnly = true });
            TextBoxGeometrico = Disposicion.Fila(T, "Método geométrico (hab)", new TextBox { ReadOnly = true });
            TextBoxPoblacionDeProyecto = Disposicion.Fila(T, "Población de proyecto (hab)", new TextBox { ReadOnly = true });
            Disposicion.Botones(this, T, ButtonAceptarClick);
            Text = Red is null ? "Población de Proyecto" : "Población de Proyecto Red [" + Red.Sufijo + "]";
            T.ResumeLayout(false);
        }
    }
}
