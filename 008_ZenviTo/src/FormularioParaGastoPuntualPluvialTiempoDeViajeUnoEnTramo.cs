/*
 * Edits the overland channels of one surface in a grid and writes them back to it only when
 * Aceptar is accepted. The constructor loads each stored channel into a row. Edits pass through
 * DataGridViewCellValueChanged, which checks and formats the typed number, then recomputes the
 * slope (∆H / L) and the travel time. Each editable cell keeps its last accepted text in its Tag,
 * so bad input is put back to that text. Clicking a row's select button remembers that row and
 * closes the form with DialogResult.Yes; AsignarCauce then fills that remembered row from a
 * polyline, so it depends on that click having set DataGridViewRowSeleccionada first.
 */
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using BraroMex;
using System;
using System.Linq;
using System.Windows.Forms;

namespace ZenviTo
{
    public partial class FormularioParaGastoPuntualPluvialTiempoDeViajeUnoEnTramo : Form
    {
        /// <summary>
        /// Cell indices within a row; they must follow the order in which Column1 to Column8 are
        /// added to the grid.
        /// </summary>
        private const int ColumnaLongitud = 0;
        private const int ColumnaSeleccionaLongitud = 1;
        private const int ColumnaInclinacion = 2;
        private const int ColumnaPendiente = 3;
        private const int ColumnaSeleccionaTerreno = 4;
        private const int ColumnaNumeroDeRugosidad = 5;
        private const int ColumnaTiempoDeViaje = 6;
        private const int ColumnaEliminar = 7;

        /// <summary>
        /// The surface being edited; its flags and channel list are changed only in
        /// ButtonAceptarClick.
        /// </summary>
        private readonly GastoPuntualPluvialEnTramo.Superficie Superficie;

        /// <summary>
        /// Row whose select button was last clicked; it stays null until such a click, and
        /// AsignarCauce dereferences it.
        /// </summary>
        private DataGridViewRow DataGridViewRowSeleccionada;
        /// <summary>
        /// Set by the key filter on a key press in the length column, and read and cleared by the
        /// length case of DataGridViewCellValueChanged.
        /// </summary>
        private bool LongitudPorEscritura;

        internal FormularioParaGastoPuntualPluvialTiempoDeViajeUnoEnTramo(GastoPuntualPluvialEnTramo.Superficie Superficie)
        {
            LongitudPorEscritura = false;

            InitializeComponent();

            this.Superficie = Superficie;

            GroupBox.Text = $"Red [{Superficie.GastoPuntualPluvialEnTramo.Tramo.Red.Sufijo}] - Tramo [{Superficie.GastoPuntualPluvialEnTramo.Tramo.PozoInicial.Id} - {Superficie.GastoPuntualPluvialEnTramo.Tramo.PozoFinal.Id}] - GPP [{Superficie.GastoPuntualPluvialEnTramo.Id}] - Superficie [{Superficie.Id}]";

            // Setting Checked raises CheckBoxAlgoritmosCheckedChanged while the grid is still
            // empty, so nothing is recomputed; if both stored flags are false, no change occurs,
            // both boxes stay unchecked, and ButtonAceptarClick rejects that state.
            CheckBoxKerbyHathaway.Checked = Superficie.UsarAlgoritmoKerbyHathaWay;
            CheckBoxFederalAviationAgency.Checked = Superficie.UsarAlgoritmoFederalAviationAgency;

            foreach (GastoPuntualPluvialEnTramo.Superficie.CauceEnTerreno CauceEnTerreno in Superficie.CaucesEnTerreno)
            {
                // The terrain cell shows the name at the stored index in Terrenos, so an index
                // outside that array throws here.
                DataGridView.Rows.Add(
                    CauceEnTerreno.Longitud.ToString("F"),
                    new DataGridViewButtonCell() { Value = CauceEnTerreno.Asignada ? "A" : "..." },
                    CauceEnTerreno.Inclinacion.ToString("F"),
                    CauceEnTerreno.Pendiente.ToString("F4"),
                    MotorParaTiemposDeViaje.TiempoDeViajeUno.Terrenos[CauceEnTerreno.IndiceDeTerreno],
                    CauceEnTerreno.NumeroDeRugosidad.ToString("F"),
                    CauceEnTerreno.TiempoDeViaje.ToString("F"),
                    new DataGridViewButtonCell() { Value = "X" }
                );
                // The Tags of the length, ∆H and roughness cells hold the last accepted text,
                // which the change handler restores when new input does not parse.
                DataGridView.Rows[DataGridView.Rows.Count - 1].Cells[ColumnaLongitud].Tag = DataGridView.Rows[DataGridView.Rows.Count - 1].Cells[ColumnaLongitud].Value;
                // The channel's vertices are kept in the select button's Tag and passed unchanged
                // to the new CauceEnTerreno on accept; the Tag is null when no polyline is linked.
                DataGridView.Rows[DataGridView.Rows.Count - 1].Cells[ColumnaSeleccionaLongitud].Tag = CauceEnTerreno.Point2dCollection;
                DataGridView.Rows[DataGridView.Rows.Count - 1].Cells[ColumnaSeleccionaLongitud].ToolTipText = CauceEnTerreno.Asignada ? "Asignada" : "";
                DataGridView.Rows[DataGridView.Rows.Count - 1].Cells[ColumnaInclinacion].Tag = DataGridView.Rows[DataGridView.Rows.Count - 1].Cells[ColumnaInclinacion].Value;
                DataGridView.Rows[DataGridView.Rows.Count - 1].Cells[ColumnaNumeroDeRugosidad].Tag = DataGridView.Rows[DataGridView.Rows.Count - 1].Cells[ColumnaNumeroDeRugosidad].Value;
            }

            ActiveControl = ButtonAgregar;
        }

        /// <summary>
        /// Links the remembered row to a polyline: it stores the polyline's vertices and puts its
        /// length in the length cell, which raises the change handler to format that length and
        /// recompute slope and time.
        /// </summary>
        internal void AsignarCauce(Polyline Polyline)
        {
            Point2dCollection Point2dCollection = new Point2dCollection();
            for (int i = 0; i < Polyline.NumberOfVertices; i++)
            {
                // GetPoint2dAt(i).ToArray() gives the vertex's X and Y, from which a separate
                // Point2d is built for the collection.
                Point2d Point2d = new Point2d(Polyline.GetPoint2dAt(i).ToArray());
                Point2dCollection.Add(Point2d);
            }

            DataGridViewRowSeleccionada.Cells[ColumnaSeleccionaLongitud].Tag = Point2dCollection;
            (DataGridViewRowSeleccionada.Cells[ColumnaSeleccionaLongitud] as DataGridViewButtonCell).Value = "A";
            (DataGridViewRowSeleccionada.Cells[ColumnaSeleccionaLongitud] as DataGridViewButtonCell).ToolTipText = "Asignada";
            DataGridViewRowSeleccionada.Cells[ColumnaLongitud].Value = Polyline.Length;
        }

        /// <summary>
        /// Keeps at least one method checked by turning Kerby Hathaway back on; that assignment
        /// raises this handler again, so the recomputation runs in both calls.
        /// </summary>
        private void CheckBoxAlgoritmosCheckedChanged(object Object, EventArgs EventArgs)
        {
            if (!CheckBoxKerbyHathaway.Checked && !CheckBoxFederalAviationAgency.Checked)
            {
                CheckBoxKerbyHathaway.Checked = true;
            }

            foreach (DataGridViewRow DataGridViewRow in DataGridView.Rows)
            {
                double Longitud = Convert.ToDouble(DataGridViewRow.Cells[ColumnaLongitud].Value);
                double Pendiente = Convert.ToDouble(DataGridViewRow.Cells[ColumnaPendiente].Value);
                double NumeroDeRugosidad = Convert.ToDouble(DataGridViewRow.Cells[ColumnaNumeroDeRugosidad].Value);

                // A row whose length, slope or roughness is zero keeps its old travel time.
                if (Longitud != 0 && Pendiente != 0 && NumeroDeRugosidad != 0)
                {
                    DataGridViewRow.Cells[ColumnaTiempoDeViaje].Value = MotorParaTiemposDeViaje.TiempoDeViajeUno.CalcularTiempoDeViaje(Longitud, Pendiente, NumeroDeRugosidad, Superficie.CoeficienteDeEscurrimiento, CheckBoxKerbyHathaway.Checked, CheckBoxFederalAviationAgency.Checked).ToString("F");
                }
            }
        }

        private void DataGridViewCellValueChanged(object Object, DataGridViewCellEventArgs DataGridViewCellEventArgs)
        {
            // A negative RowIndex means the header row, which has no values to process.
            if (DataGridViewCellEventArgs.RowIndex < 0)
            {
                return;
            }

            DataGridViewRow DataGridViewRow = DataGridView.Rows[DataGridViewCellEventArgs.RowIndex];

            double Longitud, Inclinacion, NumeroDeRugosidad;

            switch (DataGridViewCellEventArgs.ColumnIndex)
            {
                case ColumnaLongitud:

                    // The parse uses the current culture. For example, "12.5" is stored as "12.50"
                    // in both Value and Tag, while "abc" puts back the previous Tag text.
                    if (double.TryParse(Convert.ToString(DataGridViewRow.Cells[ColumnaLongitud].Value), out Longitud))
                    {
                        DataGridViewRow.Cells[ColumnaLongitud].Tag = DataGridViewRow.Cells[ColumnaLongitud].Value = Longitud.ToString("F");
                    }
                    else
                    {
                        DataGridViewRow.Cells[ColumnaLongitud].Value = DataGridViewRow.Cells[ColumnaLongitud].Tag;
                    }

                    // A typed length no longer matches the linked polyline, so the link is
                    // dropped: the vertices are cleared and the button shows "..." again.
                    if (LongitudPorEscritura)
                    {
                        (DataGridViewRow.Cells[ColumnaSeleccionaLongitud] as DataGridViewButtonCell).Tag = null;
                        (DataGridViewRow.Cells[ColumnaSeleccionaLongitud] as DataGridViewButtonCell).Value = "...";
                        (DataGridViewRow.Cells[ColumnaSeleccionaLongitud] as DataGridViewButtonCell).ToolTipText = "";
                        LongitudPorEscritura = false;
                    }

                    break;

                case ColumnaInclinacion:

                    if (double.TryParse(Convert.ToString(DataGridViewRow.Cells[ColumnaInclinacion].Value), out Inclinacion))
                    {
                        DataGridViewRow.Cells[ColumnaInclinacion].Tag = DataGridViewRow.Cells[ColumnaInclinacion].Value = Inclinacion.ToString("F");
                    }
                    else
                    {
                        DataGridViewRow.Cells[ColumnaInclinacion].Value = DataGridViewRow.Cells[ColumnaInclinacion].Tag;
                    }

                    break;

                case ColumnaSeleccionaTerreno:

                    // Finds the index of the chosen terrain name; RugosidadDeTerrenos is read at
                    // the same index. Setting the roughness cell raises this handler again, still
                    // subscribed at that point, so the roughness case formats that value and
                    // stores it in the Tag.
                    int i = MotorParaTiemposDeViaje.TiempoDeViajeUno.Terrenos.ToList().IndexOf(Convert.ToString(DataGridViewRow.Cells[ColumnaSeleccionaTerreno].Value));
                    DataGridViewRow.Cells[ColumnaNumeroDeRugosidad].Value = MotorParaTiemposDeViaje.TiempoDeViajeUno.RugosidadDeTerrenos[i];
                    DataGridView.Invalidate();

                    break;

                case ColumnaNumeroDeRugosidad:

                    if (double.TryParse(Convert.ToString(DataGridViewRow.Cells[ColumnaNumeroDeRugosidad].Value), out NumeroDeRugosidad))
                    {
                        DataGridViewRow.Cells[ColumnaNumeroDeRugosidad].Tag = DataGridViewRow.Cells[ColumnaNumeroDeRugosidad].Value = NumeroDeRugosidad.ToString("F");
                    }
                    else
                    {
                        DataGridViewRow.Cells[ColumnaNumeroDeRugosidad].Value = DataGridViewRow.Cells[ColumnaNumeroDeRugosidad].Tag;
                    }

                    break;
            }

            // The handler is detached so that writing the slope and time cells below does not run
            // it again; it is attached again at the end.
            DataGridView.CellValueChanged -= DataGridViewCellValueChanged;

            Longitud = Convert.ToDouble(DataGridViewRow.Cells[ColumnaLongitud].Value);
            Inclinacion = Convert.ToDouble(DataGridViewRow.Cells[ColumnaInclinacion].Value);

            double Pendiente = 0;
            // Slope = ∆H / L, for example 2.5 / 100 gives "0.0250". If either value is zero, the
            // slope cell keeps its old text and Pendiente stays 0, which also skips the time.
            if (Longitud != 0 && Inclinacion != 0)
            {
                DataGridViewRow.Cells[ColumnaPendiente].Value = ((Pendiente = Inclinacion / Longitud)).ToString("F4");
            }

            NumeroDeRugosidad = Convert.ToDouble(DataGridViewRow.Cells[ColumnaNumeroDeRugosidad].Value);
            if (Pendiente != 0)
            {
                double TiempoDeViaje = MotorParaTiemposDeViaje.TiempoDeViajeUno.CalcularTiempoDeViaje(Longitud, Pendiente, NumeroDeRugosidad, Superficie.CoeficienteDeEscurrimiento, CheckBoxKerbyHathaway.Checked, CheckBoxFederalAviationAgency.Checked);
                DataGridViewRow.Cells[ColumnaTiempoDeViaje].Value = TiempoDeViaje.ToString("F");
            }

            DataGridView.CellValueChanged += DataGridViewCellValueChanged;
        }

        private void DataGridViewCellMouseClick(object Object, DataGridViewCellMouseEventArgs DataGridViewCellMouseEventArgs)
        {
            // Clicks on the header row are ignored.
            if (DataGridViewCellMouseEventArgs.RowIndex < 0)
            {
                return;
            }

            switch (DataGridViewCellMouseEventArgs.ColumnIndex)
            {
                // The form closes with Yes, not OK, and the row is remembered for AsignarCauce.
                case ColumnaSeleccionaLongitud:

                    DataGridViewRowSeleccionada = DataGridView.Rows[DataGridViewCellMouseEventArgs.RowIndex];
                    DialogResult = DialogResult.Yes;
                    Close();

                    break;

                case ColumnaEliminar:

                    DialogResult Respuesta = MyMessageBox.Show("Eliminar", "¿Realmente desea eliminar el cauce?", MyMessageBoxIcon.Question, MyMessageBoxButtons.YesNo);
                    // Mono's grid still reads the clicked cell once this handler returns, so the
                    // row is removed after the click.
                    BeginInvoke(new Action(() =>
                    {
                        if (Respuesta == DialogResult.Yes)
                        {
                            DataGridView.Rows.RemoveAt(DataGridViewCellMouseEventArgs.RowIndex);
                        }

                        DataGridView.Invalidate();
                    }));

                    break;
            }
        }

        /// <summary>
        /// Commits each pending change at once, so a choice in the terrain combo box raises
        /// CellValueChanged right away instead of when the cell is left.
        /// </summary>
        private void DataGridViewCurrentCellDirtyStateChanged(object Object, EventArgs EventArgs)
        {
            if (DataGridView.IsCurrentCellDirty)
            {
                DataGridView.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
        }

        private void DataGridViewEditingControlShowing(object Object, DataGridViewEditingControlShowingEventArgs DataGridViewEditingControlShowingEventArgs)
        {
            // Filters keys in the numeric columns to digits, '.' and backspace; Char.IsNumber also
            // accepts other Unicode numeric characters. The terrain column is not in the cases, so
            // its keys are not filtered.
            DataGridViewEditingControlShowingEventArgs.Control.KeyPress += new KeyPressEventHandler((ObjectControl, KeyPressEventArgs) =>
            {
                switch (DataGridView.SelectedCells[0].ColumnIndex)
                {
                    case ColumnaLongitud:
                    case ColumnaInclinacion:
                    case ColumnaNumeroDeRugosidad:

                        if (!Char.IsNumber(KeyPressEventArgs.KeyChar) && KeyPressEventArgs.KeyChar != '.' && KeyPressEventArgs.KeyChar != (char) Keys.Back)
                        {
                            KeyPressEventArgs.Handled = true;
                        }

                        // Setting the flag on a key pressed in the length column marks the length as
                        // typed rather than taken from a polyline.
                        LongitudPorEscritura = DataGridView.SelectedCells[0].ColumnIndex == ColumnaLongitud;

                        break;
                }
            });
        }

        /// <summary>
        /// Adds a row with zero values and the first terrain with its roughness. The Tags are set
        /// so that a first bad entry can be put back, and editing starts in the length cell.
        /// </summary>
        private void ButtonAgregarClick(object Object, EventArgs EventArgs)
        {
            DataGridView.Rows.Add(
                "0.00",
                new DataGridViewButtonCell() { Value = "..." },
                "0.00",
                "0.0000",
                MotorParaTiemposDeViaje.TiempoDeViajeUno.Terrenos[0],
                MotorParaTiemposDeViaje.TiempoDeViajeUno.RugosidadDeTerrenos[0].ToString("F"),
                "0.00",
                new DataGridViewButtonCell() { Value = "X" }
            );
            DataGridView.Rows[DataGridView.Rows.Count - 1].Cells[ColumnaLongitud].Tag = DataGridView.Rows[DataGridView.Rows.Count - 1].Cells[ColumnaLongitud].Value;
            DataGridView.Rows[DataGridView.Rows.Count - 1].Cells[ColumnaInclinacion].Tag = DataGridView.Rows[DataGridView.Rows.Count - 1].Cells[ColumnaInclinacion].Value;
            DataGridView.Rows[DataGridView.Rows.Count - 1].Cells[ColumnaNumeroDeRugosidad].Tag = DataGridView.Rows[DataGridView.Rows.Count - 1].Cells[ColumnaNumeroDeRugosidad].Value;

            DataGridView.CurrentCell = DataGridView.Rows[DataGridView.Rows.Count - 1].Cells[ColumnaLongitud];
            DataGridView.BeginEdit(true);
        }

        private void ButtonAceptarClick(object Object, EventArgs EventArgs)
        {
            // This state can reach here only when both stored flags were false at load and neither
            // box was clicked since.
            if (!CheckBoxKerbyHathaway.Checked && !CheckBoxFederalAviationAgency.Checked)
            {
                MyMessageBox.Show("Dato Faltante", "Debes seleccionar alguno de los métodos", MyMessageBoxIcon.Warning);

                return;
            }

            foreach (DataGridViewRow DataGridViewRow in DataGridView.Rows)
            {
                // Rows are checked in grid order; the first zero length, ∆H or roughness stops the
                // save and opens that cell for editing.
                double Longitud = Convert.ToDouble(DataGridViewRow.Cells[ColumnaLongitud].Value);
                if (Longitud == 0)
                {
                    MyMessageBox.Show("Dato Faltante", "La longitud no pueden ser 0.", MyMessageBoxIcon.Warning);
                    DataGridView.CurrentCell = DataGridViewRow.Cells[ColumnaLongitud];
                    DataGridView.BeginEdit(true);

                    return;
                }

                double Inclinacion = Convert.ToDouble(DataGridViewRow.Cells[ColumnaInclinacion].Value);
                if (Inclinacion == 0)
                {
                    MyMessageBox.Show("Dato Faltante", "La inclinacion no pueden ser 0.", MyMessageBoxIcon.Warning);
                    DataGridView.CurrentCell = DataGridViewRow.Cells[ColumnaInclinacion];
                    DataGridView.BeginEdit(true);

                    return;
                }

                double NumeroDeRugosidad = Convert.ToDouble(DataGridViewRow.Cells[ColumnaNumeroDeRugosidad].Value);
                if (NumeroDeRugosidad == 0)
                {
                    MyMessageBox.Show("Dato Faltante", "El número de rugosidad no pueden ser 0.", MyMessageBoxIcon.Warning);
                    DataGridView.CurrentCell = DataGridViewRow.Cells[ColumnaNumeroDeRugosidad];
                    DataGridView.BeginEdit(true);

                    return;
                }
            }

            Superficie.UsarAlgoritmoKerbyHathaWay = CheckBoxKerbyHathaway.Checked;
            Superficie.UsarAlgoritmoFederalAviationAgency = CheckBoxFederalAviationAgency.Checked;
            // The list is rebuilt from the grid, so deleted rows disappear and the order follows
            // the grid. An empty grid passes the checks and leaves the list empty.
            Superficie.CaucesEnTerreno.Clear();
            foreach (DataGridViewRow DataGridViewRow in DataGridView.Rows)
            {
                Point2dCollection Point2dCollection = DataGridViewRow.Cells[ColumnaSeleccionaLongitud].Tag as Point2dCollection;
                double Longitud = Convert.ToDouble(DataGridViewRow.Cells[ColumnaLongitud].Value);
                double Inclinacion = Convert.ToDouble(DataGridViewRow.Cells[ColumnaInclinacion].Value);
                // Slope and travel time are read from their cells as shown, not recomputed here.
                double Pendiente = Convert.ToDouble(DataGridViewRow.Cells[ColumnaPendiente].Value);
                int IndiceDeTerreno = MotorParaTiemposDeViaje.TiempoDeViajeUno.Terrenos.ToList().IndexOf(Convert.ToString(DataGridViewRow.Cells[ColumnaSeleccionaTerreno].Value));
                double NumeroDeRugosidad = Convert.ToDouble(DataGridViewRow.Cells[ColumnaNumeroDeRugosidad].Value);
                double TiempoDeViaje = Convert.ToDouble(DataGridViewRow.Cells[ColumnaTiempoDeViaje].Value);

                Superficie.CaucesEnTerreno.Add(new GastoPuntualPluvialEnTramo.Superficie.CauceEnTerreno(Superficie, Point2dCollection, Longitud, Inclinacion, Pendiente, IndiceDeTerreno, NumeroDeRugosidad, TiempoDeViaje));
            }

            // OK tells the caller the surface was updated, unlike Yes (polyline selection) and
            // Cancel.
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
