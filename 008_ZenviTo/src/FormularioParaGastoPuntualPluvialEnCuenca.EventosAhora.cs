/*
 * Handles user input in three grids of surfaces: the Racional, TR55 and VenTChow grids, where each
 * row's first cell Tag carries the GastoPuntualPluvialEnCuenca.Superficie that the row shows.
 * Clicks on button columns do one of three things: close the form with Yes to start a drawing
 * selection, open a sub-form on the row's Superficie, or delete the surface from SuperficiesAhora.
 * Edited values are checked, written to the Superficie and formatted back into the cell. A cell's
 * Tag holds the last accepted text, and rejected input falls back to it. Each change ends with
 * ActualizarSuperficiesAhora rebuilding the grid from SuperficiesAhora, with the grid's own
 * handler detached while it runs. The KeyPress filters set the AreaPorEscritura,
 * CoeficienteDeEscurrimientoPorEscritura and CurvaDeEscurrimientoPorEscritura flags, and the
 * value-changed handlers only write Area, runoff coefficient or curve number to the model while
 * those flags are set.
 */
using BraroMex;
using System;
using System.Linq;
using System.Windows.Forms;
using static ZenviTo.MotorParaMetodosDeGastoPico;

namespace ZenviTo
{
    internal partial class FormularioParaGastoPuntualPluvialEnCuenca : Form
    {
        /// <summary>
        /// Dispatches a click in the Racional grid by column. Even columns 2 to 10 act as buttons,
        /// and column 14 deletes the row. A click on any other column, or on a row whose Tag is not
        /// a Superficie cast, does nothing beyond setting DataGridViewRow.
        /// </summary>
        void DataGridViewRacionalAhoraCellClick(object Object, DataGridViewCellEventArgs DataGridViewCellEventArgs)
        {

            // RowIndex is -1 for the column header row, which has no Superficie behind it.
            if (DataGridViewCellEventArgs.RowIndex < 0) return;
            // DataGridViewRow is a form field, not a local, so every handler in this file
            // overwrites it with the row it last touched.
            DataGridViewRow = DataGridViewRacionalAhora.Rows[DataGridViewCellEventArgs.RowIndex];
            // The cast gives the same object that SuperficiesAhora holds, so sub-forms built from
            // it edit the list entry directly, and a later ActualizarSuperficiesAhora shows their
            // changes.
            var Superficie = DataGridViewRow.Cells[0].Tag as GastoPuntualPluvialEnCuenca.Superficie;
            switch (DataGridViewCellEventArgs.ColumnIndex)
            {
                // Ends this form with Yes and records in TipoDeSeleccion that a surface outline is
                // to be picked, so whoever reads the result can tell this case from the sub-form
                // cases below.
                case 2: //SeleccionarArea
                    DialogResult = DialogResult.Yes;
                    TipoDeSeleccion = Seleccion.SeleccionandoSuperficie;
                    Close();
                    break;

                case 4: //CalcularCoeficiente De Escurrimiento   
                    // The runoff coefficient sub-form is shown modally on this row's Superficie.
                    // Its result decides whether this form also steps aside for a selection or
                    // stays open and refreshes.
                    FormularioParaCoeficienteDeEscurrimientoEnCuenca = new FormularioParaCoeficienteDeEscurrimientoEnCuenca(Superficie);
                    switch (FormularioParaCoeficienteDeEscurrimientoEnCuenca.ShowDialog())
                    {
                        case System.Windows.Forms.DialogResult.Yes:
                            DialogResult = DialogResult.Yes;
                            TipoDeSeleccion = Seleccion.SeleccionandoAreaParaCoeficienteDeEscurrimiento;
                            // On Yes the form is hidden rather than closed, with DialogResult Yes
                            // and TipoDeSeleccion naming the area pick the sub-form asked for.
                            Visible = false;
                            break;

                        default:
                            // On any answer other than Yes, the form stays shown and the grid is
                            // rebuilt, so values the sub-form wrote into the Superficie appear in
                            // the row.
                            Visible = true;
                            ActualizarSuperficiesAhora();
                            break;
                    }
                    break;

                case 6: //CalcularTiempoDelFlujo  
                    // Columns 6, 8 and 10 follow the same pattern with three travel-time
                    // sub-forms. Each one maps Yes to its own SeleccionandoCauceTiempoDeViaje
                    // value of TipoDeSeleccion.
                    FormularioParaGastoPuntualPluvialTiempoDeViajeUnoEnCuenca = new FormularioParaGastoPuntualPluvialTiempoDeViajeUnoEnCuenca(Superficie);
                    switch (FormularioParaGastoPuntualPluvialTiempoDeViajeUnoEnCuenca.ShowDialog())
                    {
                        case System.Windows.Forms.DialogResult.Yes:
                            DialogResult = DialogResult.Yes;
                            TipoDeSeleccion = Seleccion.SeleccionandoCauceTiempoDeViajeUno;
                            Visible = false;
                            break;

                        default:
                            Visible = true;
                            ActualizarSuperficiesAhora();
                            break;
                    }
                    break;

                case 8: //CalcularTiempoDelFlujo  
                    FormularioParaGastoPuntualPluvialTiempoDeViajeDosEnCuenca = new FormularioParaGastoPuntualPluvialTiempoDeViajeDosEnCuenca(Superficie);
                    switch (FormularioParaGastoPuntualPluvialTiempoDeViajeDosEnCuenca.ShowDialog())
                    {
                        case System.Windows.Forms.DialogResult.Yes:
                            DialogResult = DialogResult.Yes;
                            TipoDeSeleccion = Seleccion.SeleccionandoCauceTiempoDeViajeDos;
                            Visible = false;
                            break;

                        default:
                            Visible = true;
                            ActualizarSuperficiesAhora();
                            break;
                    }
                    break;

                case 10: //CalcularTiempoDelFlujo  
                    FormularioParaGastoPuntualPluvialTiempoDeViajeTresEnCuenca = new FormularioParaGastoPuntualPluvialTiempoDeViajeTresEnCuenca(Superficie);
                    switch (FormularioParaGastoPuntualPluvialTiempoDeViajeTresEnCuenca.ShowDialog())
                    {
                        case System.Windows.Forms.DialogResult.Yes:
                            DialogResult = DialogResult.Yes;
                            TipoDeSeleccion = Seleccion.SeleccionandoCauceTiempoDeViajeTres;
                            Visible = false;
                            break;

                        default:
                            Visible = true;
                            ActualizarSuperficiesAhora();
                            break;
                    }
                    break;

                case 14: //Eliminar                     
                    // The Id is read before the user answers. Only Yes removes the surface, and No
                    // leaves the list and grid untouched.
                    var Respuesta = MyMessageBox.Show("Superficie", "¿Realmente desea eliminar la Superficie [" + Superficie.Id + "]?", MyMessageBoxIcon.Question, MyMessageBoxButtons.YesNo);
                    if (Respuesta == System.Windows.Forms.DialogResult.Yes)
                    {
                        SuperficiesAhora.Remove(Superficie);
                        // CellClick is detached while the rows are rebuilt and attached again
                        // afterwards, so nothing raised during the rebuild runs this handler on
                        // rows that are being replaced.
                        DataGridViewRacionalAhora.CellClick -= DataGridViewRacionalAhoraCellClick;
                        ActualizarSuperficiesAhora();
                        DataGridViewRacionalAhora.CellClick += DataGridViewRacionalAhoraCellClick;
                    }
                    // Runs on both answers, so the grid repaints after the message box closes.
                    DataGridViewRacionalAhora.Invalidate();
                    break;
            }
        }
        /// <summary>
        /// Validates an edit in the Racional grid. Column 1 is the area and column 3 is the runoff
        /// coefficient. After either one, the grid is rebuilt and the edited cell is put back into
        /// edit mode.
        /// </summary>
        void DataGridViewRacionalAhoraCellValueChanged(object Object, DataGridViewCellEventArgs DataGridViewCellEventArgs)
        {
            if (DataGridViewCellEventArgs.RowIndex < 0) return;
            DataGridViewRow = DataGridViewRacionalAhora.Rows[DataGridViewCellEventArgs.RowIndex];
            var Superficie = DataGridViewRow.Cells[0].Tag as GastoPuntualPluvialEnCuenca.Superficie;
            switch (DataGridViewCellEventArgs.ColumnIndex)
            {
                case 1:
                    // Convert.ToString turns a null cell value into an empty string, and TryParse
                    // then fails, so an emptied cell falls back to the last accepted text stored
                    // in the Tag.
                    if (Double.TryParse(Convert.ToString(DataGridViewRow.Cells[1].Value), out double Area))
                    {

                        // The flag is set only by a key press in the area editor, so a value
                        // change from any other source reformats the cell without touching
                        // Superficie.Area.
                        if (AreaPorEscritura)
                        {
                            (DataGridViewRow.Cells[2] as DataGridViewButtonCell).Value = "...";
                            (DataGridViewRow.Cells[2] as DataGridViewButtonCell).ToolTipText = "";
                            Superficie.Area = Area;
                            // A typed area replaces a drawn one. The stored outline points are
                            // dropped, and the select button text goes back to "...", with its
                            // tooltip cleared.
                            Superficie.Point2dCollection = null;
                            AreaPorEscritura = false;
                        }

                        // The same formatted string goes to Value and to Tag, which makes it the
                        // fallback for the next rejected edit. For example, typing 1500 under an
                        // en-US culture gives "1,500.00".
                        DataGridViewRow.Cells[1].Tag = DataGridViewRow.Cells[1].Value = Area.ToString("N");
                    }
                    else DataGridViewRow.Cells[1].Value = DataGridViewRow.Cells[1].Tag;

                    // The handler is unhooked while the grid is rebuilt, so that values written
                    // during the refresh do not re-enter it. It is hooked back after focus returns
                    // to the edited cell, or after the user's move to another cell is kept. If
                    // that last line is skipped, later edits in this grid stop reaching the model.
                    DataGridViewRacionalAhora.CellValueChanged -= DataGridViewRacionalAhoraCellValueChanged;
                    ActualizarSuperficiesAhora();
                    // Setting CurrentCell can throw InvalidOperationException while the grid is
                    // still finishing the change. The exception is swallowed so the line after the
                    // try always reattaches the handler.
                    try
                    {
                        DataGridViewRacionalAhora.CurrentCell = DataGridViewRacionalAhora.Rows[DataGridViewCellEventArgs.RowIndex].Cells[DataGridViewCellEventArgs.ColumnIndex];
                        DataGridViewRacionalAhora.BeginEdit(true);
                    }
                    catch (InvalidOperationException) { }
                    DataGridViewRacionalAhora.CellValueChanged += DataGridViewRacionalAhoraCellValueChanged;
                    break;

                case 3:
                    // Accepts only numbers from 0 to 1 inclusive. For example, 0.65 passes, while
                    // 1.2 or -0.1 fails and the cell shows its Tag text again.
                    if (Double.TryParse(Convert.ToString(DataGridViewRow.Cells[3].Value), out double CoeficienteDeEscurrimiento) && CoeficienteDeEscurrimiento >= 0 && CoeficienteDeEscurrimiento <= 1)
                    {
                        if (CoeficienteDeEscurrimientoPorEscritura)
                        {
                            // A typed coefficient turns off the weighted coefficient for this
                            // surface, so the value from the grid is the one the Superficie uses.
                            Superficie.UsarCoeficienteDeEscurrimientoPonderado = false;
                            Superficie.CoeficienteDeEscurrimiento = CoeficienteDeEscurrimiento;
                            CoeficienteDeEscurrimientoPorEscritura = false;
                        }

                        DataGridViewRow.Cells[3].Tag = DataGridViewRow.Cells[3].Value = CoeficienteDeEscurrimiento.ToString("N");
                    }
                    else DataGridViewRow.Cells[3].Value = DataGridViewRow.Cells[3].Tag;

                    DataGridViewRacionalAhora.CellValueChanged -= DataGridViewRacionalAhoraCellValueChanged;
                    ActualizarSuperficiesAhora();
                    try
                    {
                        DataGridViewRacionalAhora.CurrentCell = DataGridViewRacionalAhora.Rows[DataGridViewCellEventArgs.RowIndex].Cells[DataGridViewCellEventArgs.ColumnIndex];
                        DataGridViewRacionalAhora.BeginEdit(true);
                    }
                    catch (InvalidOperationException) { }
                    DataGridViewRacionalAhora.CellValueChanged += DataGridViewRacionalAhoraCellValueChanged;
                    break;
            }
        }
        /// <summary>
        /// Runs each time a cell editor appears in the Racional grid and attaches a KeyPress filter
        /// to that editor. The filter looks up the selected column at key time, not when the editor
        /// is shown.
        /// </summary>
        void DataGridViewRacionalAhoraEditingControlShowing(object Object, DataGridViewEditingControlShowingEventArgs DataGridViewEditingControlShowingEventArgs)
        {
            DataGridViewEditingControlShowingEventArgs.Control.KeyPress += (Objectt, KeyPressEventArgs) =>
            {
                switch (DataGridViewRacionalAhora.SelectedCells[0].ColumnIndex)
                {
                    case 1:
                        // Lets through digits, the '.' character and backspace (char 8). Every
                        // other key, the minus sign included, is swallowed by Handled = true, so
                        // typed values cannot be negative.
                        if ((!Char.IsNumber(KeyPressEventArgs.KeyChar)) && KeyPressEventArgs.KeyChar != '.' && KeyPressEventArgs.KeyChar != (Char)8)
                            KeyPressEventArgs.Handled = true;
                        // The flag is raised by any key pressed in the area editor, including a
                        // rejected one. The next value change in column 1 then writes to the model
                        // and clears it.
                        AreaPorEscritura = true;
                        break;
                    case 3:
                        if ((!Char.IsNumber(KeyPressEventArgs.KeyChar)) && KeyPressEventArgs.KeyChar != '.' && KeyPressEventArgs.KeyChar != (Char)8)
                            KeyPressEventArgs.Handled = true;
                        CoeficienteDeEscurrimientoPorEscritura = true;
                        break;
                }
            };
        }

        #region DataGridViewTR55Ahora   
        /// <summary>
        /// The TR55 grid uses the same click layout as the Racional grid. The difference is that
        /// column 4 opens the curve number sub-form and the delete button sits in column 16.
        /// </summary>
        void DataGridViewTR55AhoraCellClick(object Object, DataGridViewCellEventArgs DataGridViewCellEventArgs)
        {

            if (DataGridViewCellEventArgs.RowIndex < 0) return;
            DataGridViewRow = DataGridViewTR55Ahora.Rows[DataGridViewCellEventArgs.RowIndex];
            var Superficie = DataGridViewRow.Cells[0].Tag as GastoPuntualPluvialEnCuenca.Superficie;
            switch (DataGridViewCellEventArgs.ColumnIndex)
            {
                case 2: //SeleccionarArea
                    DialogResult = DialogResult.Yes;
                    TipoDeSeleccion = Seleccion.SeleccionandoSuperficie;
                    Close();
                    break;

                case 4: //CalcularCurva De Escurrimiento   
                    // The curve number sub-form works on this row's Superficie. Yes hides this
                    // form with TipoDeSeleccion set to the curve-number area pick, and any other
                    // answer refreshes the grid.
                    FormularioParaCurvaDeEscurrimientoEnCuenca = new FormularioParaCurvaDeEscurrimientoEnCuenca(Superficie);
                    switch (FormularioParaCurvaDeEscurrimientoEnCuenca.ShowDialog())
                    {
                        case System.Windows.Forms.DialogResult.Yes:
                            DialogResult = DialogResult.Yes;
                            TipoDeSeleccion = Seleccion.SeleccionandoAreaParaCurvaDeEscurrimiento;
                            Visible = false;
                            break;

                        default:
                            Visible = true;
                            ActualizarSuperficiesAhora();
                            break;
                    }
                    break;

                case 6: //CalcularTiempoDelFlujo  
                    FormularioParaGastoPuntualPluvialTiempoDeViajeUnoEnCuenca = new FormularioParaGastoPuntualPluvialTiempoDeViajeUnoEnCuenca(Superficie);
                    switch (FormularioParaGastoPuntualPluvialTiempoDeViajeUnoEnCuenca.ShowDialog())
                    {
                        case System.Windows.Forms.DialogResult.Yes:
                            DialogResult = DialogResult.Yes;
                            TipoDeSeleccion = Seleccion.SeleccionandoCauceTiempoDeViajeUno;
                            Visible = false;
                            break;

                        default:
                            Visible = true;
                            ActualizarSuperficiesAhora();
                            break;
                    }
                    break;

                case 8: //CalcularTiempoDelFlujo  
                    FormularioParaGastoPuntualPluvialTiempoDeViajeDosEnCuenca = new FormularioParaGastoPuntualPluvialTiempoDeViajeDosEnCuenca(Superficie);
                    switch (FormularioParaGastoPuntualPluvialTiempoDeViajeDosEnCuenca.ShowDialog())
                    {
                        case System.Windows.Forms.DialogResult.Yes:
                            DialogResult = DialogResult.Yes;
                            TipoDeSeleccion = Seleccion.SeleccionandoCauceTiempoDeViajeDos;
                            Visible = false;
                            break;

                        default:
                            Visible = true;
                            ActualizarSuperficiesAhora();
                            break;
                    }
                    break;

                case 10: //CalcularTiempoDelFlujo  
                    FormularioParaGastoPuntualPluvialTiempoDeViajeTresEnCuenca = new FormularioParaGastoPuntualPluvialTiempoDeViajeTresEnCuenca(Superficie);
                    switch (FormularioParaGastoPuntualPluvialTiempoDeViajeTresEnCuenca.ShowDialog())
                    {
                        case System.Windows.Forms.DialogResult.Yes:
                            DialogResult = DialogResult.Yes;
                            TipoDeSeleccion = Seleccion.SeleccionandoCauceTiempoDeViajeTres;
                            Visible = false;
                            break;

                        default:
                            Visible = true;
                            ActualizarSuperficiesAhora();
                            break;
                    }
                    break;

                case 16: //Eliminar                     
                    // Column 16 is the delete button in this grid. After removal, the refresh runs
                    // with CellClick detached, the same way the Racional grid does it.
                    var Respuesta = MyMessageBox.Show("Superficie", "¿Realmente desea eliminar la Superficie [" + Superficie.Id + "]?", MyMessageBoxIcon.Question, MyMessageBoxButtons.YesNo);
                    if (Respuesta == System.Windows.Forms.DialogResult.Yes)
                    {
                        SuperficiesAhora.Remove(Superficie);
                        DataGridViewTR55Ahora.CellClick -= DataGridViewTR55AhoraCellClick;
                        ActualizarSuperficiesAhora();
                        DataGridViewTR55Ahora.CellClick += DataGridViewTR55AhoraCellClick;
                    }
                    // Repaints on both answers to the confirmation.
                    DataGridViewTR55Ahora.Invalidate();
                    break;
            }
        }
        /// <summary>
        /// Validates TR55 grid edits in four columns: area (1), curve number (3), storm type (13)
        /// and pond adjustment factor (14). Every branch ends by rebuilding the grid with this
        /// handler detached and then reselecting the edited cell.
        /// </summary>
        void DataGridViewTR55AhoraCellValueChanged(object Object, DataGridViewCellEventArgs DataGridViewCellEventArgs)
        {
            if (DataGridViewCellEventArgs.RowIndex < 0) return;
            DataGridViewRow = DataGridViewTR55Ahora.Rows[DataGridViewCellEventArgs.RowIndex];
            var Superficie = DataGridViewRow.Cells[0].Tag as GastoPuntualPluvialEnCuenca.Superficie;
            switch (DataGridViewCellEventArgs.ColumnIndex)
            {
                case 1:
                    if (Double.TryParse(Convert.ToString(DataGridViewRow.Cells[1].Value), out double Area))
                    {

                        // AreaPorEscritura is the same field the Racional grid uses, so a key
                        // press in either area editor lets the next area change in either grid
                        // reach the model.
                        if (AreaPorEscritura)
                        {
                            (DataGridViewRow.Cells[2] as DataGridViewButtonCell).Value = "...";
                            (DataGridViewRow.Cells[2] as DataGridViewButtonCell).ToolTipText = "";
                            Superficie.Area = Area;
                            Superficie.Point2dCollection = null;
                            AreaPorEscritura = false;
                        }

                        DataGridViewRow.Cells[1].Tag = DataGridViewRow.Cells[1].Value = Area.ToString("N");
                    }
                    else DataGridViewRow.Cells[1].Value = DataGridViewRow.Cells[1].Tag;

                    DataGridViewTR55Ahora.CellValueChanged -= DataGridViewTR55AhoraCellValueChanged;
                    ActualizarSuperficiesAhora();
                    try
                    {
                        DataGridViewTR55Ahora.CurrentCell = DataGridViewTR55Ahora.Rows[DataGridViewCellEventArgs.RowIndex].Cells[DataGridViewCellEventArgs.ColumnIndex];
                        DataGridViewTR55Ahora.BeginEdit(true);
                    }
                    catch (InvalidOperationException) { }
                    DataGridViewTR55Ahora.CellValueChanged += DataGridViewTR55AhoraCellValueChanged;
                    break;

                case 3:
                    // The curve number is accepted from 0 to 100 inclusive. For example, 78 is
                    // stored and shown formatted, while 120 fails and the Tag text comes back.
                    if (Double.TryParse(Convert.ToString(DataGridViewRow.Cells[3].Value), out double CurvaDeEscurrimiento) && CurvaDeEscurrimiento >= 0 && CurvaDeEscurrimiento <= 100)
                    {
                        if (CurvaDeEscurrimientoPorEscritura)
                        {
                            // A typed curve number turns off the weighted curve number for this
                            // surface.
                            Superficie.UsarCurvaDeEscurrimientoPonderado = false;
                            Superficie.CurvaDeEscurrimiento = CurvaDeEscurrimiento;
                            CurvaDeEscurrimientoPorEscritura = false;
                        }

                        DataGridViewRow.Cells[3].Tag = DataGridViewRow.Cells[3].Value = CurvaDeEscurrimiento.ToString("N");
                    }
                    else DataGridViewRow.Cells[3].Value = DataGridViewRow.Cells[3].Tag;

                    DataGridViewTR55Ahora.CellValueChanged -= DataGridViewTR55AhoraCellValueChanged;
                    ActualizarSuperficiesAhora();
                    try
                    {
                        DataGridViewTR55Ahora.CurrentCell = DataGridViewTR55Ahora.Rows[DataGridViewCellEventArgs.RowIndex].Cells[DataGridViewCellEventArgs.ColumnIndex];
                        DataGridViewTR55Ahora.BeginEdit(true);
                    }
                    catch (InvalidOperationException) { }
                    DataGridViewTR55Ahora.CellValueChanged += DataGridViewTR55AhoraCellValueChanged;
                    break;

                case 13: //Tipo de Tormenta
                    // The chosen storm name is looked up by position in
                    // TR55.NombresTiposDeTormenta. A name that is not in the list gives -1, and
                    // that value is stored as it is.
                    var Indice = TR55.NombresTiposDeTormenta.ToList().IndexOf(Convert.ToString(DataGridViewRow.Cells[13].Value));
                    // The storm type is applied to every surface in SuperficiesAhora, not just
                    // this row, so after the rebuild all rows show the same choice.
                    SuperficiesAhora.ForEach(pr => { pr.IndiceDeTipoDeTormenta = Indice; });

                    DataGridViewTR55Ahora.CellValueChanged -= DataGridViewTR55AhoraCellValueChanged;
                    ActualizarSuperficiesAhora();
                    try
                    {
                        DataGridViewTR55Ahora.CurrentCell = DataGridViewTR55Ahora.Rows[DataGridViewCellEventArgs.RowIndex].Cells[DataGridViewCellEventArgs.ColumnIndex];
                        DataGridViewTR55Ahora.BeginEdit(true);
                    }
                    catch (InvalidOperationException) { }
                    DataGridViewTR55Ahora.CellValueChanged += DataGridViewTR55AhoraCellValueChanged;
                    break;

                case 14: //Factor de ajuste para los estanques
                    // The pond adjustment factor is accepted from 0 to 1 inclusive, and anything
                    // else falls back to the Tag text.
                    if (Double.TryParse(Convert.ToString(DataGridViewRow.Cells[14].Value), out double FactorDeAjusteParaEstanques) && FactorDeAjusteParaEstanques >= 0 && FactorDeAjusteParaEstanques <= 1)
                    {
                        // No typing flag guards this column, so any accepted value change in
                        // column 14 is written straight to the Superficie.
                        Superficie.FactorDeAjusteParaEstanques = FactorDeAjusteParaEstanques;

                        DataGridViewRow.Cells[14].Tag = DataGridViewRow.Cells[14].Value = FactorDeAjusteParaEstanques.ToString("N");
                    }
                    else DataGridViewRow.Cells[14].Value = DataGridViewRow.Cells[14].Tag;

                    DataGridViewTR55Ahora.CellValueChanged -= DataGridViewTR55AhoraCellValueChanged;
                    ActualizarSuperficiesAhora();
                    try
                    {
                        DataGridViewTR55Ahora.CurrentCell = DataGridViewTR55Ahora.Rows[DataGridViewCellEventArgs.RowIndex].Cells[DataGridViewCellEventArgs.ColumnIndex];
                        DataGridViewTR55Ahora.BeginEdit(true);
                    }
                    catch (InvalidOperationException) { }
                    DataGridViewTR55Ahora.CellValueChanged += DataGridViewTR55AhoraCellValueChanged;
                    break;
            }
        }
        void DataGridViewTR55AhoraEditingControlShowing(object Object, DataGridViewEditingControlShowingEventArgs DataGridViewEditingControlShowingEventArgs)
        {
            // Attaches the key filter to each TR55 cell editor as it appears. Columns 1 and 3 also
            // raise their typing flags, and column 14 is only filtered.
            DataGridViewEditingControlShowingEventArgs.Control.KeyPress += (Objectt, KeyPressEventArgs) =>
            {
                switch (DataGridViewTR55Ahora.SelectedCells[0].ColumnIndex)
                {
                    case 1: //Area
                        if ((!Char.IsNumber(KeyPressEventArgs.KeyChar)) && KeyPressEventArgs.KeyChar != '.' && KeyPressEventArgs.KeyChar != (Char)8)
                            KeyPressEventArgs.Handled = true;
                        AreaPorEscritura = true;
                        break;
                    case 3: //Curva de escurrimiento
                        if ((!Char.IsNumber(KeyPressEventArgs.KeyChar)) && KeyPressEventArgs.KeyChar != '.' && KeyPressEventArgs.KeyChar != (Char)8)
                            KeyPressEventArgs.Handled = true;
                        CurvaDeEscurrimientoPorEscritura = true;
                        break;
                    // Filters the pond factor keys but sets no flag, because the value handler for
                    // this column writes to the model without one.
                    case 14: //Factor de ajuste
                        if ((!Char.IsNumber(KeyPressEventArgs.KeyChar)) && KeyPressEventArgs.KeyChar != '.' && KeyPressEventArgs.KeyChar != (Char)8)
                            KeyPressEventArgs.Handled = true;
                        break;
                }
            };
        }
        /// <summary>
        /// Makes the storm type column commit as soon as its cell becomes dirty. Without this, the
        /// value change for column 13, and with it the update of all surfaces, would wait until
        /// focus left the cell.
        /// </summary>
        void DataGridViewTR55AhoraCurrentCellDirtyStateChanged(object Object, EventArgs EventArgs)
        {
            var ColumnIndex = DataGridViewTR55Ahora.CurrentCell.ColumnIndex;
            // A column index below zero means the current cell is not a data column, so the
            // handler does nothing.
            if (ColumnIndex < 0) return;
            // Only column 13 is committed early. Other columns keep the grid's default commit on
            // leaving the cell, so their value handlers run once per finished edit and not on
            // every key.
            if (ColumnIndex == 13 && DataGridViewTR55Ahora.IsCurrentCellDirty) DataGridViewTR55Ahora.CommitEdit(DataGridViewDataErrorContexts.Commit);
        }
        #endregion

        #region DataGridViewVenTChowAhora
        /// <summary>
        /// The VenTChow grid uses the same click layout as the TR55 grid, with the curve number
        /// sub-form in column 4. Its delete button sits in column 15.
        /// </summary>
        void DataGridViewVenTChowAhoraCellClick(object Object, DataGridViewCellEventArgs DataGridViewCellEventArgs)
        {

            if (DataGridViewCellEventArgs.RowIndex < 0) return;
            DataGridViewRow = DataGridViewVenTChowAhora.Rows[DataGridViewCellEventArgs.RowIndex];
            var Superficie = DataGridViewRow.Cells[0].Tag as GastoPuntualPluvialEnCuenca.Superficie;
            switch (DataGridViewCellEventArgs.ColumnIndex)
            {
                case 2: //SeleccionarArea
                    DialogResult = DialogResult.Yes;
                    TipoDeSeleccion = Seleccion.SeleccionandoSuperficie;
                    Close();
                    break;

                case 4: //CalcularCurva De Escurrimiento   
                    // The curve number sub-form is opened on this row's Superficie. Yes hides this
                    // form for the curve-number area pick, and any other answer shows it again and
                    // refreshes.
                    FormularioParaCurvaDeEscurrimientoEnCuenca = new FormularioParaCurvaDeEscurrimientoEnCuenca(Superficie);
                    switch (FormularioParaCurvaDeEscurrimientoEnCuenca.ShowDialog())
                    {
                        case System.Windows.Forms.DialogResult.Yes:
                            DialogResult = DialogResult.Yes;
                            TipoDeSeleccion = Seleccion.SeleccionandoAreaParaCurvaDeEscurrimiento;
                            Visible = false;
                            break;

                        default:
                            Visible = true;
                            ActualizarSuperficiesAhora();
                            break;
                    }
                    break;

                case 6: //CalcularTiempoDelFlujo  
                    // Columns 6, 8 and 10 open the three travel-time sub-forms, the same as in the
                    // other two grids.
                    FormularioParaGastoPuntualPluvialTiempoDeViajeUnoEnCuenca = new FormularioParaGastoPuntualPluvialTiempoDeViajeUnoEnCuenca(Superficie);
                    switch (FormularioParaGastoPuntualPluvialTiempoDeViajeUnoEnCuenca.ShowDialog())
                    {
                        case System.Windows.Forms.DialogResult.Yes:
                            DialogResult = DialogResult.Yes;
                            TipoDeSeleccion = Seleccion.SeleccionandoCauceTiempoDeViajeUno;
                            Visible = false;
                            break;

                        default:
                            Visible = true;
                            ActualizarSuperficiesAhora();
                            break;
                    }
                    break;

                case 8: //CalcularTiempoDelFlujo  
                    FormularioParaGastoPuntualPluvialTiempoDeViajeDosEnCuenca = new FormularioParaGastoPuntualPluvialTiempoDeViajeDosEnCuenca(Superficie);
                    switch (FormularioParaGastoPuntualPluvialTiempoDeViajeDosEnCuenca.ShowDialog())
                    {
                        case System.Windows.Forms.DialogResult.Yes:
                            DialogResult = DialogResult.Yes;
                            TipoDeSeleccion = Seleccion.SeleccionandoCauceTiempoDeViajeDos;
                            Visible = false;
                            break;

                        default:
                            Visible = true;
                            ActualizarSuperficiesAhora();
                            break;
                    }
                    break;

                case 10: //CalcularTiempoDelFlujo  
                    FormularioParaGastoPuntualPluvialTiempoDeViajeTresEnCuenca = new FormularioParaGastoPuntualPluvialTiempoDeViajeTresEnCuenca(Superficie);
                    switch (FormularioParaGastoPuntualPluvialTiempoDeViajeTresEnCuenca.ShowDialog())
                    {
                        case System.Windows.Forms.DialogResult.Yes:
                            DialogResult = DialogResult.Yes;
                            TipoDeSeleccion = Seleccion.SeleccionandoCauceTiempoDeViajeTres;
                            Visible = false;
                            break;

                        default:
                            Visible = true;
                            ActualizarSuperficiesAhora();
                            break;
                    }
                    break;

                case 15: //Eliminar                     
                    // Column 15 holds the delete button in this grid. The surface is removed only
                    // on Yes.
                    var Respuesta = MyMessageBox.Show("Superficie", "¿Realmente desea eliminar la Superficie [" + Superficie.Id + "]?", MyMessageBoxIcon.Question, MyMessageBoxButtons.YesNo);
                    if (Respuesta == System.Windows.Forms.DialogResult.Yes)
                    {
                        SuperficiesAhora.Remove(Superficie);
                        // CellClick is detached while the rows are rebuilt after the removal and
                        // attached again once the rebuild ends.
                        DataGridViewVenTChowAhora.CellClick -= DataGridViewVenTChowAhoraCellClick;
                        ActualizarSuperficiesAhora();
                        DataGridViewVenTChowAhora.CellClick += DataGridViewVenTChowAhoraCellClick;
                    }
                    // Repaints whether or not the surface was removed.
                    DataGridViewVenTChowAhora.Invalidate();
                    break;
            }
        }
        #endregion
    }
}
