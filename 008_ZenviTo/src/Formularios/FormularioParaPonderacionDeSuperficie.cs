/*
 * Edits one value of a surface, either as a single number or as a weighted sum over parts that
 * each hold an area, a percentage and a value. The base form owns the grid and the arithmetic, and
 * four small subclasses bind its abstract members to the runoff coefficient or the curve number of
 * a cuenca or tramo surface. A subclass constructor must store its surface before it calls
 * Iniciar, because building the controls already reads Titulo, NombreDelValor and MaximoDelValor.
 * Parts travel as tuples of area, percentage and value: they are read through Partes when the
 * dialog opens and written back through GuardarPartes on Aceptar.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace ZenviTo
{
    /// <summary>
    /// Common part of the runoff coefficient and curve number dialogs of a surface: either one
    /// value, or a value weighted by the parts of the surface (each part with its area or its
    /// percentage). The "..." button of a row closes the dialog with Yes so the caller can pick a
    /// polyline and pass its area to AsignarArea; the dialog is shown again afterwards.
    /// </summary>
    internal abstract class FormularioParaPonderacionDeSuperficie : Form
    {
        /// <summary>
        /// Column positions follow the order in which InitializeComponent adds the columns; the row
        /// arrays in Iniciar and ButtonAgregarClick use the same order.
        /// </summary>
        private const int ColumnaArea = 0;
        private const int ColumnaSeleccionaArea = 1;
        private const int ColumnaPorcentaje = 2;
        private const int ColumnaValor = 3;
        private const int ColumnaEliminar = 4;

        // .: Atributos :.
        private CheckBox CheckBoxPonderado;
        private NumericUpDown NumericUpDownValor;
        private DataGridView DataGridView;
        private TextBox TextBoxPonderado;
        /// <summary>
        /// The row whose "..." button was clicked last is kept on the form, so AsignarArea, called
        /// after the Yes result, knows which row to fill.
        /// </summary>
        private DataGridViewRow DataGridViewRowSeleccionada;

        // .: Superficie :.
        protected abstract string Titulo { get; }
        protected abstract string NombreDelValor { get; }
        protected abstract decimal MaximoDelValor { get; }
        protected abstract double AreaDeSuperficie { get; }
        protected abstract bool UsarPonderado { get; set; }
        protected abstract double Valor { get; set; }
        /// <summary>
        /// Each tuple holds the area in m², the percentage of the surface and the value of that
        /// part.
        /// </summary>
        protected abstract IEnumerable<Tuple<double, double, double>> Partes { get; }
        protected abstract void GuardarPartes(List<Tuple<double, double, double>> Partes);

        /// <summary>
        /// The order matters: controls first, then the stored values, then Habilitar. Setting
        /// Checked to the value it already has raises no CheckedChanged, so without the explicit
        /// call the enabled state would not match the checkbox.
        /// </summary>
        protected void Iniciar()
        {
            InitializeComponent();
            CheckBoxPonderado.Checked = UsarPonderado;
            // Stored values outside the control's range are clamped to fit it, so a coefficient of
            // 1.3 with a maximum of 1 shows as 1 and a negative one shows as 0.
            NumericUpDownValor.Value = Math.Min(MaximoDelValor, Math.Max(0, Convert.ToDecimal(Valor)));
            foreach (var Parte in Partes) DataGridView.Rows.Add(Parte.Item1.ToString("F2"), "...", Parte.Item2.ToString("F2"), Parte.Item3.ToString("F2"), "X");
            Habilitar(null, EventArgs.Empty);
            Ponderar();
        }

        /// <summary>
        /// The area of the picked polyline goes to the row whose "..." was clicked.
        /// </summary>
        internal void AsignarArea(double Area)
        {
            if (DataGridViewRowSeleccionada is null) return;
            // Setting the cell raises CellValueChanged, so the row's percentage is recomputed from
            // the new area, just as when the user types it.
            DataGridViewRowSeleccionada.Cells[ColumnaArea].Value = Area.ToString("F2");
        }

        /// <summary>
        /// Anything that does not parse, including an empty or null cell, counts as 0.
        /// </summary>
        private static double Numero(object Valor) => double.TryParse(Convert.ToString(Valor), out double Numero) ? Numero : 0;

        /// <summary>
        /// A typed area sets the percentage of the surface area; the weighted value is the sum of
        /// percentage × value / 100.
        /// </summary>
        private void Ponderar()
        {
            // For example, parts at 60 % with 0.80 and 40 % with 0.30 give 0.48 + 0.12 = "0.600".
            TextBoxPonderado.Text = DataGridView.Rows.Cast<DataGridViewRow>().Sum(R => Numero(R.Cells[ColumnaPorcentaje].Value) * Numero(R.Cells[ColumnaValor].Value) / 100.0).ToString("F3");
        }
        private void DataGridViewCellValueChanged(object Object, DataGridViewCellEventArgs DataGridViewCellEventArgs)
        {
            if (DataGridViewCellEventArgs.RowIndex < 0) return;
            var Row = DataGridView.Rows[DataGridViewCellEventArgs.RowIndex];
            // The handler is detached while the row is rewritten, since each assignment below
            // would raise this event again.
            DataGridView.CellValueChanged -= DataGridViewCellValueChanged;
            // With a surface of 1000 m², an area of 250 gives "25.00" %; when the surface has no
            // positive area, the percentage is left as typed.
            if (DataGridViewCellEventArgs.ColumnIndex == ColumnaArea && AreaDeSuperficie > 0)
                Row.Cells[ColumnaPorcentaje].Value = (Numero(Row.Cells[ColumnaArea].Value) * 100.0 / AreaDeSuperficie).ToString("F2");
            // The three numeric cells are normalised to two decimals, so text that does not parse
            // becomes "0.00".
            foreach (int Columna in new[] { ColumnaArea, ColumnaPorcentaje, ColumnaValor }) Row.Cells[Columna].Value = Numero(Row.Cells[Columna].Value).ToString("F2");
            DataGridView.CellValueChanged += DataGridViewCellValueChanged;
            Ponderar();
        }
        private void DataGridViewCellContentClick(object Object, DataGridViewCellEventArgs DataGridViewCellEventArgs)
        {
            if (DataGridViewCellEventArgs.RowIndex < 0) return;
            switch (DataGridViewCellEventArgs.ColumnIndex)
            {
                // Setting DialogResult on a modal form closes it; the caller sees Yes and lets the
                // user pick the area.
                case ColumnaSeleccionaArea:
                    DataGridViewRowSeleccionada = DataGridView.Rows[DataGridViewCellEventArgs.RowIndex];
                    DialogResult = DialogResult.Yes;
                    break;
                case ColumnaEliminar:
                    // The weighted total is refreshed here so that it drops the removed row.
                    DataGridView.Rows.RemoveAt(DataGridViewCellEventArgs.RowIndex);
                    Ponderar();
                    break;
            }
        }
        private void Habilitar(object Object, EventArgs EventArgs)
        {
            // Exactly one input is active at a time: the single value when unweighted, the grid
            // when weighted.
            NumericUpDownValor.Enabled = !CheckBoxPonderado.Checked;
            DataGridView.Enabled = CheckBoxPonderado.Checked;
        }
        private void ButtonAgregarClick(object Object, EventArgs EventArgs)
        {
            // A new part starts with zero area, percentage and value, so it adds nothing to the
            // weighted total until it is edited.
            DataGridView.Rows.Add("0.00", "...", "0.00", "0.00", "X");
        }
        /// <summary>
        /// Weighted parts must add up to 100 %.
        /// </summary>
        private void ButtonAceptarClick(object Object, EventArgs EventArgs)
        {
            // Rows are collected even when weighting is off, so parts typed earlier are kept with
            // the surface.
            var Filas = DataGridView.Rows.Cast<DataGridViewRow>().Select(R => Tuple.Create(Numero(R.Cells[ColumnaArea].Value), Numero(R.Cells[ColumnaPorcentaje].Value), Numero(R.Cells[ColumnaValor].Value))).ToList();
            // The tolerance is 0.01: percentages that add up to 99.995 pass, while 99.98 is
            // rejected. Unweighted input skips this check.
            if (CheckBoxPonderado.Checked && Math.Abs(Filas.Sum(F => F.Item2) - 100.0) > 0.01)
            {
                BraroMex.MyMessageBox.Show(Titulo, "La suma de los porcentajes debe ser 100 %.", BraroMex.MyMessageBoxIcon.Warning);
                return;
            }
            UsarPonderado = CheckBoxPonderado.Checked;
            // The single value is stored in both modes, weighted or not.
            Valor = Convert.ToDouble(NumericUpDownValor.Value);
            GuardarPartes(Filas);
            DialogResult = DialogResult.OK;
            Close();
        }

        private void InitializeComponent()
        {
            var T = Disposicion.Tabla(this, 520, 400);
            T.SuspendLayout();
            NumericUpDownValor = Disposicion.Fila(T, NombreDelValor, Disposicion.Numero(0M, 0M, MaximoDelValor, 2));
            NumericUpDownValor.Increment = MaximoDelValor > 1 ? 1M : 0.05M;
            CheckBoxPonderado = Disposicion.Fila(T, null, new CheckBox { Text = "Ponderado por partes de la superficie" });
            DataGridView = Disposicion.Fila(T, null, new DataGridView { AllowUserToAddRows = false, RowHeadersVisible = false, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill, Height = 200 });
            DataGridView.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = "Área (m²)" });
            DataGridView.Columns.Add(new DataGridViewButtonColumn { HeaderText = "" });
            DataGridView.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = "Porcentaje (%)" });
            DataGridView.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = NombreDelValor });
            DataGridView.Columns.Add(new DataGridViewButtonColumn { HeaderText = "" });
            DataGridView.CellValueChanged += DataGridViewCellValueChanged;
            DataGridView.CellContentClick += DataGridViewCellContentClick;
            var ButtonAgregar = Disposicion.Fila(T, null, new Button { Text = "Agregar" });
            ButtonAgregar.Click += ButtonAgregarClick;
            TextBoxPonderado = Disposicion.Fila(T, NombreDelValor + " ponderado", new TextBox { ReadOnly = true });
            CheckBoxPonderado.CheckedChanged += Habilitar;
            Disposicion.Botones(this, T, ButtonAceptarClick);
            Text = Titulo;
            T.ResumeLayout(false);
        }
    }

    /// <summary>
    /// Binds the base dialog to the runoff coefficient of a cuenca surface; the title names the
    /// cuenca's suffix and the surface id.
    /// </summary>
    internal class FormularioParaCoeficienteDeEscurrimientoEnCuenca : FormularioParaPonderacionDeSuperficie
    {
        private readonly GastoPuntualPluvialEnCuenca.Superficie S;
        internal FormularioParaCoeficienteDeEscurrimientoEnCuenca(GastoPuntualPluvialEnCuenca.Superficie Superficie) { S = Superficie; Iniciar(); }
        protected override string Titulo => "Coeficiente de Escurrimiento - Cuenca [" + S.GastoPuntualPluvialEnCuenca.Cuenca.Sufijo + "] - Superficie [" + S.Id + "]";
        protected override string NombreDelValor => "Coeficiente de escurrimiento";
        protected override decimal MaximoDelValor => 1M;
        protected override double AreaDeSuperficie => S.Area;
        protected override bool UsarPonderado { get => S.UsarCoeficienteDeEscurrimientoPonderado; set => S.UsarCoeficienteDeEscurrimientoPonderado = value; }
        protected override double Valor { get => S.CoeficienteDeEscurrimiento; set => S.CoeficienteDeEscurrimiento = value; }
        protected override IEnumerable<Tuple<double, double, double>> Partes => S.CoeficientesDeEscurrimiento.Select(C => Tuple.Create(C.Area, C.Porcentaje, C.CoeficienteDeEscurrimiento));
        protected override void GuardarPartes(List<Tuple<double, double, double>> Partes)
        {
            // The stored parts are replaced wholesale by the accepted rows, in grid order.
            S.CoeficientesDeEscurrimiento.Clear();
            Partes.ForEach(P => S.CoeficientesDeEscurrimiento.Add(new GastoPuntualPluvialEnCuenca.Superficie.CoeficienteDeEscurrimientoClass(P.Item1, P.Item2, P.Item3)));
        }
    }

    /// <summary>
    /// Same binding as the cuenca version, but for a surface of a tramo's GPP, titled with its id.
    /// </summary>
    internal class FormularioParaCoeficienteDeEscurrimientoEnTramo : FormularioParaPonderacionDeSuperficie
    {
        private readonly GastoPuntualPluvialEnTramo.Superficie S;
        internal FormularioParaCoeficienteDeEscurrimientoEnTramo(GastoPuntualPluvialEnTramo.Superficie Superficie) { S = Superficie; Iniciar(); }
        protected override string Titulo => "Coeficiente de Escurrimiento - GPP [" + S.GastoPuntualPluvialEnTramo.Id + "] - Superficie [" + S.Id + "]";
        protected override string NombreDelValor => "Coeficiente de escurrimiento";
        protected override decimal MaximoDelValor => 1M;
        protected override double AreaDeSuperficie => S.Area;
        protected override bool UsarPonderado { get => S.UsarCoeficienteDeEscurrimientoPonderado; set => S.UsarCoeficienteDeEscurrimientoPonderado = value; }
        protected override double Valor { get => S.CoeficienteDeEscurrimiento; set => S.CoeficienteDeEscurrimiento = value; }
        protected override IEnumerable<Tuple<double, double, double>> Partes => S.CoeficientesDeEscurrimiento.Select(C => Tuple.Create(C.Area, C.Porcentaje, C.CoeficienteDeEscurrimiento));
        protected override void GuardarPartes(List<Tuple<double, double, double>> Partes)
        {
            S.CoeficientesDeEscurrimiento.Clear();
            Partes.ForEach(P => S.CoeficientesDeEscurrimiento.Add(new GastoPuntualPluvialEnTramo.Superficie.CoeficienteDeEscurrimientoClass(P.Item1, P.Item2, P.Item3)));
        }
    }

    /// <summary>
    /// Curve number version for a cuenca surface, with values from 0 to 100.
    /// </summary>
    internal class FormularioParaCurvaDeEscurrimientoEnCuenca : FormularioParaPonderacionDeSuperficie
    {
        private readonly GastoPuntualPluvialEnCuenca.Superficie S;
        internal FormularioParaCurvaDeEscurrimientoEnCuenca(GastoPuntualPluvialEnCuenca.Superficie Superficie) { S = Superficie; Iniciar(); }
        protected override string Titulo => "Curva de Escurrimiento - Cuenca [" + S.GastoPuntualPluvialEnCuenca.Cuenca.Sufijo + "] - Superficie [" + S.Id + "]";
        protected override string NombreDelValor => "Número de curva";
        protected override decimal MaximoDelValor => 100M;
        protected override double AreaDeSuperficie => S.Area;
        protected override bool UsarPonderado { get => S.UsarCurvaDeEscurrimientoPonderado; set => S.UsarCurvaDeEscurrimientoPonderado = value; }
        protected override double Valor { get => S.CurvaDeEscurrimiento; set => S.CurvaDeEscurrimiento = value; }
        protected override IEnumerable<Tuple<double, double, double>> Partes => S.CurvasDeEscurrimiento.Select(C => Tuple.Create(C.Area, C.Porcentaje, C.NumeroDeCurva));
        protected override void GuardarPartes(List<Tuple<double, double, double>> Partes)
        {
            // As with the coefficients, the earlier curves are cleared first so that deleted rows
            // do not survive.
            S.CurvasDeEscurrimiento.Clear();
            Partes.ForEach(P => S.CurvasDeEscurrimiento.Add(new GastoPuntualPluvialEnCuenca.Superficie.CurvaDeEscurrimientoClass(P.Item1, P.Item2, P.Item3)));
        }
    }

    /// <summary>
    /// Curve number version for a tramo's GPP surface.
    /// </summary>
    internal class FormularioParaCurvaDeEscurrimientoEnTramo : FormularioParaPonderacionDeSuperficie
    {
        private readonly GastoPuntualPluvialEnTramo.Superficie S;
        internal FormularioParaCurvaDeEscurrimientoEnTramo(GastoPuntualPluvialEnTramo.Superficie Superficie) { S = Superficie; Iniciar(); }
        protected override string Titulo => "Curva de Escurrimiento - GPP [" + S.GastoPuntualPluvialEnTramo.Id + "] - Superficie [" + S.Id + "]";
        protected override string NombreDelValor => "Número de curva";
        protected override decimal MaximoDelValor => 100M;
        protected override double AreaDeSuperficie => S.Area;
        protected override bool UsarPonderado { get => S.UsarCurvaDeEscurrimientoPonderado; set => S.UsarCurvaDeEscurrimientoPonderado = value; }
        protected override double Valor { get => S.CurvaDeEscurrimiento; set => S.CurvaDeEscurrimiento = value; }
        protected override IEnumerable<Tuple<double, double, double>> Partes => S.CurvasDeEscurrimiento.Select(C => Tuple.Create(C.Area, C.Porcentaje, C.NumeroDeCurva));
        protected override void GuardarPartes(List<Tuple<double, double, double>> Partes)
        {
            S.CurvasDeEscurrimiento.Clear();
            Partes.ForEach(P => S.CurvasDeEscurrimiento.Add(new GastoPuntualPluvialEnTramo.Superficie.CurvaDeEscurrimientoClass(P.Item1, P.Item2, P.Item3)));
        }
    }
}
