using System.Windows.Forms;

namespace ZenviTo
{
    /// <summary>
    /// A DataGridView that raises CellValueChanged the way the form code expects: not while
    /// Rows.Add(values) fills a new row, and only when a cell's value really changes. The grid
    /// handlers rewrite the edited cell with its formatted value; without these two rules that
    /// write would raise the handler again and again.
    /// </summary>
    internal class RejillaDeDatos : DataGridView
    {
        private bool AgregandoFila;

        protected override DataGridViewRowCollection CreateRowsInstance() => new Filas(this);

        // Plain text and button columns (as a designer makes them) get the cells that keep the second rule.
        protected override void OnColumnAdded(DataGridViewColumnEventArgs e)
        {
            if (e.Column.CellTemplate?.GetType() == typeof(DataGridViewTextBoxCell)) e.Column.CellTemplate = new CeldaDeTexto();
            else if (e.Column.CellTemplate?.GetType() == typeof(DataGridViewButtonCell)) e.Column.CellTemplate = new CeldaDeBoton();
            base.OnColumnAdded(e);
        }

        // Mono takes the cell to move to before it ends the edit, and a handler that rebuilds the rows on that edit's
        // CellValueChanged leaves it a cell of a removed row: the edit ends first, so the cell comes from the rows as they are.
        protected override bool SetCurrentCellAddressCore(int columnIndex, int rowIndex, bool setAnchorCellAddress, bool validateCurrentCell, bool throughMouseClick) =>
            (CurrentCellAddress == new System.Drawing.Point(columnIndex, rowIndex) || EndEdit()) && base.SetCurrentCellAddressCore(columnIndex, rowIndex, setAnchorCellAddress, validateCurrentCell, throughMouseClick);

        // Mono's combo cell asks for the BindingContext as its edit starts, the form makes it on that first ask, and the grid
        // rebinds on it: the edit not yet shown is committed and the current cell dropped. A grid without a data source has nothing to rebind.
        protected override void OnBindingContextChanged(System.EventArgs e)
        {
            if (DataSource != null) base.OnBindingContextChanged(e);
        }

        protected override void OnCellValueChanged(DataGridViewCellEventArgs e)
        {
            if (!AgregandoFila) base.OnCellValueChanged(e);
        }

        // Mono never raises SortCompare: a grid with the form's SortCompare sorts by a column through it, as .NET does, and
        // the others as the grid sorts them. Sorting by a comparer keeps no sorted column, so such a header's click sorts
        // ascending each time.
        public new event DataGridViewSortCompareEventHandler SortCompare;

        public override void Sort(DataGridViewColumn dataGridViewColumn, System.ComponentModel.ListSortDirection direction)
        {
            if (SortCompare == null) base.Sort(dataGridViewColumn, direction);
            else Sort(System.Collections.Generic.Comparer<DataGridViewRow>.Create((Fila1, Fila2) =>
            {
                var Evento = new DataGridViewSortCompareEventArgs(dataGridViewColumn, Fila1.Cells[dataGridViewColumn.Index].Value, Fila2.Cells[dataGridViewColumn.Index].Value, Fila1.Index, Fila2.Index);
                SortCompare(this, Evento);
                return (direction == System.ComponentModel.ListSortDirection.Ascending ? 1 : -1) * (Evento.Handled ? Evento.SortResult : System.Collections.Comparer.Default.Compare(Evento.CellValue1, Evento.CellValue2));
            }));
        }

        private class Filas : DataGridViewRowCollection
        {
            private readonly RejillaDeDatos Rejilla;
            internal Filas(RejillaDeDatos Rejilla) : base(Rejilla) { this.Rejilla = Rejilla; }

            public override int Add(params object[] values)
            {
                Rejilla.AgregandoFila = true;
                try { return base.Add(values); }
                finally { Rejilla.AgregandoFila = false; }
            }
        }
    }

    internal class CeldaDeTexto : DataGridViewTextBoxCell
    {
        protected override bool SetValue(int rowIndex, object value) => Equals(GetValue(rowIndex), value) || base.SetValue(rowIndex, value);
    }

    internal class CeldaDeLista : DataGridViewComboBoxCell
    {
        protected override bool SetValue(int rowIndex, object value) => Equals(GetValue(rowIndex), value) || base.SetValue(rowIndex, value);
    }

    internal class CeldaDeBoton : DataGridViewButtonCell
    {
        protected override bool SetValue(int rowIndex, object value) => Equals(GetValue(rowIndex), value) || base.SetValue(rowIndex, value);
    }
}
