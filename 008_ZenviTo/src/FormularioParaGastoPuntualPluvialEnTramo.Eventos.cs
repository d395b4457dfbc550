/*
 * Handles user actions on the surface grids of a point storm-runoff form: one HUT grid for the
 * current state, Racional and TR55 grids for the prior state, and a button that adds current-state
 * surfaces. Each grid row carries its GastoPuntualPluvialEnTramo.Superficie in the Tag of cell 0,
 * and every handler reads the surface from there. After changing a surface, a handler rebuilds the
 * grid through ActualizarSuperficiesAhora or ActualizarSuperficiesAntes. Button columns either
 * close or hide this form after setting DialogResult to Yes and recording a Seleccion in
 * TipoDeSeleccion, or they open a child dialog for the row's surface. Typed values go through a
 * KeyPress filter that raises a per-value flag, then CellValueChanged parses and range-checks the
 * text and writes it to the surface only while that flag is set.
 */
using BraroMex;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Forms;
using static System.Windows.Forms.VisualStyles.VisualStyleElement.ToolTip;

namespace ZenviTo
{
    internal partial class FormularioParaGastoPuntualPluvialEnTramo : Form
    {
        #region Eventos
        #region DataGridViewHUTAhora
        /// <summary>
        /// Dispatches a click on the current-state HUT grid by column. Column 2 closes to pick a
        /// surface, columns 4, 6, 8 and 10 open the curve-number and travel-time dialogs, and
        /// column 14 deletes the row's surface.
        /// </summary>
        private void DataGridViewHUTAhoraCellClick(Object Object, DataGridViewCellEventArgs DataGridViewCellEventArgs)
        {
            // RowIndex is -1 for the column header, which has no surface behind it.
            if (DataGridViewCellEventArgs.RowIndex < 0)
                return;

            // DataGridViewRow is a form-level field, so this handler and every other handler in
            // this file overwrite it. The surface comes from the first cell's Tag, and the "as"
            // cast gives null if that Tag holds anything else.
            DataGridViewRow = DataGridViewHUTAhora.Rows[DataGridViewCellEventArgs.RowIndex];

            var Superficie = DataGridViewRow.Cells[0].Tag as GastoPuntualPluvialEnTramo.Superficie;

            // Columns not listed here, such as the value columns 1 and 3, do nothing on click;
            // their edits are handled in CellValueChanged.
            switch (DataGridViewCellEventArgs.ColumnIndex)
            {
                // Column 2 answers Yes with SeleccionandoSuperficie and then calls Close, so the
                // choice is left in TipoDeSeleccion as the form ends.
                case 2:
                    DialogResult = DialogResult.Yes;

                    TipoDeSeleccion = Seleccion.SeleccionandoSuperficie;

                    Close();

                    break;
                case 4:
                    // Column 4 opens the curve-number dialog for this surface. Any answer but Yes
                    // keeps this form visible and rebuilds the grid so the rows show the surface's
                    // current values. A Yes makes this form answer Yes with
                    // SeleccionandoAreaParaCurvaDeEscurrimiento.
                    FormularioParaCurvaDeEscurrimientoEnTramo = new FormularioParaCurvaDeEscurrimientoEnTramo(Superficie);

                    if (FormularioParaCurvaDeEscurrimientoEnTramo.ShowDialog() != DialogResult.Yes)
                    {
                        Visible = true;

                        ActualizarSuperficiesAhora();

                        break;
                    }

                    DialogResult = DialogResult.Yes;

                    TipoDeSeleccion = Seleccion.SeleccionandoAreaParaCurvaDeEscurrimiento;

                    // The form is hidden rather than closed, unlike column 2, so it and its
                    // fields, including the child dialog reference, stay alive.
                    Visible = false;

                    break;
                case 6:
                    // Columns 6, 8 and 10 follow the same pattern with the first, second and third
                    // travel-time dialogs. Each maps a Yes answer to its own Seleccion value:
                    // CauceTiempoDeViajeUno, Dos or Tres.
                    FormularioParaGastoPuntualPluvialTiempoDeViajeUnoEnTramo = new FormularioParaGastoPuntualPluvialTiempoDeViajeUnoEnTramo(Superficie);

                    if (FormularioParaGastoPuntualPluvialTiempoDeViajeUnoEnTramo.ShowDialog() != DialogResult.Yes)
                    {
                        Visible = true;

                        ActualizarSuperficiesAhora();

                        break;
                    }

                    DialogResult = DialogResult.Yes;

                    TipoDeSeleccion = Seleccion.SeleccionandoCauceTiempoDeViajeUno;

                    Visible = false;

                    break;
                case 8:
                    FormularioParaGastoPuntualPluvialTiempoDeViajeDosEnTramo = new FormularioParaGastoPuntualPluvialTiempoDeViajeDosEnTramo(Superficie);

                    if (FormularioParaGastoPuntualPluvialTiempoDeViajeDosEnTramo.ShowDialog() != DialogResult.Yes)
                    {
                        Visible = true;

                        ActualizarSuperficiesAhora();

                        break;
                    }

                    DialogResult = DialogResult.Yes;

                    TipoDeSeleccion = Seleccion.SeleccionandoCauceTiempoDeViajeDos;

                    Visible = false;

                    break;
                case 10:
                    FormularioParaGastoPuntualPluvialTiempoDeViajeTresEnTramo = new FormularioParaGastoPuntualPluvialTiempoDeViajeTresEnTramo(Superficie);

                    if (FormularioParaGastoPuntualPluvialTiempoDeViajeTresEnTramo.ShowDialog() != DialogResult.Yes)
                    {
                        Visible = true;

                        ActualizarSuperficiesAhora();

                        break;
                    }

                    DialogResult = DialogResult.Yes;

                    TipoDeSeleccion = Seleccion.SeleccionandoCauceTiempoDeViajeTres;

                    Visible = false;

                    break;
                case 14:
                    // Column 14 deletes only after a Yes/No confirmation that names the surface by
                    // its Id. The row disappears because the surface is removed from
                    // SuperficiesAhora and the grid is rebuilt. CellClick is detached during the
                    // rebuild so this handler is not entered while the rows are being replaced.
                    if (MyMessageBox.Show("Superficie", "¿Realmente desea eliminar la Superficie [" + Superficie.Id + "]?", MyMessageBoxIcon.Question, MyMessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        SuperficiesAhora.Remove(Superficie);

                        DataGridViewHUTAhora.CellClick -= DataGridViewHUTAhoraCellClick;

                        ActualizarSuperficiesAhora();

                        DataGridViewHUTAhora.CellClick += DataGridViewHUTAhoraCellClick;
                    }

                    // Runs whether or not the deletion was confirmed, and repaints the grid either
                    // way.
                    DataGridViewHUTAhora.Invalidate();

                    break;
            }
        }
        /// <summary>
        /// Applies a typed value in the HUT grid, where column 1 is the area and column 3 is the
        /// curve number. Each cell's Tag keeps the last accepted text, and a rejected entry is
        /// restored to it.
        /// </summary>
        private void DataGridViewHUTAhoraCellValueChanged(Object Object, DataGridViewCellEventArgs DataGridViewCellEventArgs)
        {
            if (DataGridViewCellEventArgs.RowIndex < 0)
                return;

            DataGridViewRow = DataGridViewHUTAhora.Rows[DataGridViewCellEventArgs.RowIndex];

            var Superficie = DataGridViewRow.Cells[0].Tag as GastoPuntualPluvialEnTramo.Superficie;

            // DValue only receives the parsed number; TryParse overwrites its starting 0.0.
            var DValue = 0.0;

            switch (DataGridViewCellEventArgs.ColumnIndex)
            {
                case 1:
                    // Double.TryParse with default styles allows thousands separators, so the "N"
                    // text written back below parses again. For example, 1234.5 is shown as
                    // "1,234.50" in an en-US culture and reads back as 1234.5. Non-numeric text
                    // takes the else branch, which puts the Tag back into the cell.
                    if (Double.TryParse(Convert.ToString(DataGridViewRow.Cells[1].Value), out DValue))
                    {
                        // AreaPorEscritura is raised by the KeyPress filter, so only an area the
                        // user typed is stored in the surface. A typed area replaces any picked
                        // outline: Point2dCollection is cleared, and the pick button in column 2
                        // returns to "..." with an empty tooltip. The flag is then lowered so a
                        // later change that is not typed is not stored.
                        if (AreaPorEscritura)
                        {
                            (DataGridViewRow.Cells[2] as DataGridViewButtonCell).Value = @"...";

                            (DataGridViewRow.Cells[2] as DataGridViewButtonCell).ToolTipText = "";

                            Superficie.Area = DValue;

                            Superficie.Point2dCollection = null;

                            AreaPorEscritura = false;
                        }

                        // The chained assignment gives Value and Tag the same text, formatted with
                        // two decimals and group separators in the current culture.
                        DataGridViewRow.Cells[1].Value = DataGridViewRow.Cells[1].Tag = DValue.ToString("N");
                    }
                    else DataGridViewRow.Cells[1].Value = DataGridViewRow.Cells[1].Tag;

                    // The handler is detached while the grid is rebuilt, so cell values written by
                    // the refresh are not handled here again. It is reattached once the rows are
                    // rebuilt.
                    DataGridViewHUTAhora.CellValueChanged -= DataGridViewHUTAhoraCellValueChanged;

                    ActualizarSuperficiesAhora();

                    // Rebuilding the rows moves the current cell, so the edited cell is selected
                    // again and put back into edit mode. This keeps the user typing in the same
                    // place. This runs after the pending commit has finished.
                    BeginInvoke(new Action(() =>
                    {
                        DataGridViewHUTAhora.CurrentCell = DataGridViewHUTAhora.Rows[DataGridViewCellEventArgs.RowIndex].Cells[DataGridViewCellEventArgs.ColumnIndex];
                        DataGridViewHUTAhora.BeginEdit(true);
                    }));

                    // The handler is reattached before the queued reselection runs, so edits made
                    // after that reselection are handled again.
                    DataGridViewHUTAhora.CellValueChanged += new DataGridViewCellEventHandler(DataGridViewHUTAhoraCellValueChanged);

                    break;
                case 3:
                    // Column 3 accepts only numbers from 0 to 100 inclusive. For example, "75" is
                    // kept, while "105" fails the check and the cell reverts to its Tag.
                    if (Double.TryParse(Convert.ToString(DataGridViewRow.Cells[3].Value), out DValue) && DValue >= 0 && DValue <= 100)
                    {
                        // UsarCurvaDeEscurrimientoPonderado is cleared before the typed curve
                        // number is stored, so the surface carries the typed value with the
                        // weighted flag off. The typing flag is then lowered, as it is for the
                        // area.
                        if (CurvaDeEscurrimientoPorEscritura)
                        {
                            Superficie.UsarCurvaDeEscurrimientoPonderado = false;

                            Superficie.CurvaDeEscurrimiento = DValue;

                            CurvaDeEscurrimientoPorEscritura = false;
                        }

                        DataGridViewRow.Cells[3].Value = DataGridViewRow.Cells[3].Tag = DValue.ToString("N");
                    }
                    else DataGridViewRow.Cells[3].Value = DataGridViewRow.Cells[3].Tag;

                    // Uses the same detach, rebuild and reattach sequence as column 1.
                    DataGridViewHUTAhora.CellValueChanged -= DataGridViewHUTAhoraCellValueChanged;

                    ActualizarSuperficiesAhora();

                    // Here the cell is reselected at once instead of being queued. Changing
                    // CurrentCell from inside a grid event can raise InvalidOperationException;
                    // the catch swallows it and the reselection is skipped.
                    try
                    {
                        DataGridViewHUTAhora.CurrentCell = DataGridViewHUTAhora.Rows[DataGridViewCellEventArgs.RowIndex].Cells[DataGridViewCellEventArgs.ColumnIndex];
                        DataGridViewHUTAhora.BeginEdit(true);
                    }
                    catch (InvalidOperationException) { }

                    DataGridViewHUTAhora.CellValueChanged += new DataGridViewCellEventHandler(DataGridViewHUTAhoraCellValueChanged);

                    break;
            }
        }
        /// <summary>
        /// Installs a key filter on each editing control the grid shows. The column is read from
        /// SelectedCells[0] when a key is pressed. Only columns 1 and 3 are filtered; other columns
        /// accept any key.
        /// </summary>
        private void DataGridViewHUTAhoraEditingControlShowing(Object Object, DataGridViewEditingControlShowingEventArgs DataGridViewEditingControlShowingEventArgs)
        {
            DataGridViewEditingControlShowingEventArgs.Control.KeyPress += delegate (Object Objectt, KeyPressEventArgs KeyPressEventArgs)
            {
                switch (DataGridViewHUTAhora.SelectedCells[0].ColumnIndex)
                {
                    case 1:
                        // Keys other than digits, '.' and backspace (char 8) are swallowed, so '-'
                        // and ',' cannot be typed. Char.IsNumber also accepts numeric characters
                        // from outside ASCII.
                        if (!Char.IsNumber(KeyPressEventArgs.KeyChar) && KeyPressEventArgs.KeyChar != '.' && KeyPressEventArgs.KeyChar != 8)
                            KeyPressEventArgs.Handled = true;
                        // The flag is raised on every key press in this column, including keys
                        // that were just rejected; CellValueChanged reads the flag and lowers it.
                        AreaPorEscritura = true;
                        break;
                    // Column 3 is filtered the same way but raises the curve-number flag.
                    case 3:
                        if (!Char.IsNumber(KeyPressEventArgs.KeyChar) && KeyPressEventArgs.KeyChar != '.' && KeyPressEventArgs.KeyChar != 8)
                            KeyPressEventArgs.Handled = true;
                        CurvaDeEscurrimientoPorEscritura = true;
                        break;
                }
            };
        }
        #endregion
        #region ButtonAgregarSuperficieAhora
        /// <summary>
        /// Adds a blank current-state surface, but only once NubeDeEstaciones has been set; until
        /// then it shows a message and adds nothing.
        /// </summary>
        private void ButtonAgregarSuperficieAhoraClick(Object Object, EventArgs EventArgs)
        {
            if (NubeDeEstaciones == null)
                MyMessageBox.Show("Gasto Puntual Pluvial", "Es necesario asignar una estación o cuenca.");
            else
            {
                // The new surface is built from GastoPuntualPluvialEnTramo, and its Id comes from
                // GenerarId applied to DataGridViewRacionalAhora.
                SuperficiesAhora.Add(new GastoPuntualPluvialEnTramo.Superficie(GastoPuntualPluvialEnTramo, GenerarId(DataGridViewRacionalAhora)));

                // Every later surface copies IndiceDeTipoDeTormenta from the first one. For
                // example, with two surfaces already in the list, the third takes the first's
                // index. The first surface keeps whatever index its constructor gave it.
                if (SuperficiesAhora.Count > 1)
                    SuperficiesAhora.Last().IndiceDeTipoDeTormenta = SuperficiesAhora.First().IndiceDeTipoDeTormenta;

                ActualizarSuperficiesAhora();
            }
        }
        #endregion
        #region DataGridViewRacionalAntes
        /// <summary>
        /// Handles clicks on the prior-state Racional grid. Its columns match the HUT grid except
        /// column 4, which opens the runoff-coefficient dialog; a Yes from that dialog records
        /// SeleccionandoAreaParaCoeficienteDeEscurrimiento. Every branch rebuilds through
        /// ActualizarSuperficiesAntes.
        /// </summary>
        private void DataGridViewRacionalAntesCellClick(Object Object, DataGridViewCellEventArgs DataGridViewCellEventArgs)
        {
            if (DataGridViewCellEventArgs.RowIndex < 0)
                return;

            DataGridViewRow = DataGridViewRacionalAntes.Rows[DataGridViewCellEventArgs.RowIndex];

            var Superficie = DataGridViewRow.Cells[0].Tag as GastoPuntualPluvialEnTramo.Superficie;

            switch (DataGridViewCellEventArgs.ColumnIndex)
            {
                case 2:
                    DialogResult = DialogResult.Yes;

                    TipoDeSeleccion = Seleccion.SeleccionandoSuperficie;

                    Close();

                    break;
                case 4:
                    FormularioParaCoeficienteDeEscurrimientoEnTramo = new FormularioParaCoeficienteDeEscurrimientoEnTramo(Superficie);

                    if (FormularioParaCoeficienteDeEscurrimientoEnTramo.ShowDialog() != DialogResult.Yes)
                    {
                        Visible = true;

                        ActualizarSuperficiesAntes();

                        break;
                    }

                    DialogResult = DialogResult.Yes;

                    TipoDeSeleccion = Seleccion.SeleccionandoAreaParaCoeficienteDeEscurrimiento;

                    Visible = false;

                    break;
                // The travel-time dialogs reuse the same fields as in the HUT grid, so opening one
                // here replaces any instance stored there.
                case 6:
                    FormularioParaGastoPuntualPluvialTiempoDeViajeUnoEnTramo = new FormularioParaGastoPuntualPluvialTiempoDeViajeUnoEnTramo(Superficie);

                    if (FormularioParaGastoPuntualPluvialTiempoDeViajeUnoEnTramo.ShowDialog() != DialogResult.Yes)
                    {
                        Visible = true;

                        ActualizarSuperficiesAntes();

                        break;
                    }

                    DialogResult = DialogResult.Yes;

                    TipoDeSeleccion = Seleccion.SeleccionandoCauceTiempoDeViajeUno;

                    Visible = false;

                    break;
                case 8:
                    FormularioParaGastoPuntualPluvialTiempoDeViajeDosEnTramo = new FormularioParaGastoPuntualPluvialTiempoDeViajeDosEnTramo(Superficie);

                    if (FormularioParaGastoPuntualPluvialTiempoDeViajeDosEnTramo.ShowDialog() != DialogResult.Yes)
                    {
                        Visible = true;

                        ActualizarSuperficiesAntes();

                        break;
                    }

                    DialogResult = DialogResult.Yes;

                    TipoDeSeleccion = Seleccion.SeleccionandoCauceTiempoDeViajeDos;

                    Visible = false;

                    break;
                case 10:
                    FormularioParaGastoPuntualPluvialTiempoDeViajeTresEnTramo = new FormularioParaGastoPuntualPluvialTiempoDeViajeTresEnTramo(Superficie);

                    if (FormularioParaGastoPuntualPluvialTiempoDeViajeTresEnTramo.ShowDialog() != DialogResult.Yes)
                    {
                        Visible = true;

                        ActualizarSuperficiesAntes();

                        break;
                    }

                    DialogResult = DialogResult.Yes;

                    TipoDeSeleccion = Seleccion.SeleccionandoCauceTiempoDeViajeTres;

                    Visible = false;

                    break;
                case 14:
                    if (MyMessageBox.Show("Superficie", "¿Realmente desea eliminar la Superficie [" + Superficie.Id + "]?", MyMessageBoxIcon.Question, MyMessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        // SuperficiesAntes is the same field that DataGridViewTR55AntesCellClick
                        // removes from, so deleting here drops the surface from the list that both
                        // prior-state grids' handlers edit.
                        SuperficiesAntes.Remove(Superficie);

                        DataGridViewRacionalAntes.CellClick -= DataGridViewRacionalAntesCellClick;

                        ActualizarSuperficiesAntes();

                        DataGridViewRacionalAntes.CellClick += DataGridViewRacionalAntesCellClick;
                    }

                    DataGridViewRacionalAntes.Invalidate();

                    break;
            }
        }
        /// <summary>
        /// Handles values the same way as the HUT grid, but column 3 holds a runoff coefficient.
        /// Here column 1 reselects directly inside try/catch, while column 3 queues its reselection
        /// through BeginInvoke.
        /// </summary>
        private void DataGridViewRacionalAntesCellValueChanged(Object Object, DataGridViewCellEventArgs DataGridViewCellEventArgs)
        {
            if (DataGridViewCellEventArgs.RowIndex < 0)
                return;

            DataGridViewRow = DataGridViewRacionalAntes.Rows[DataGridViewCellEventArgs.RowIndex];

            var Superficie = DataGridViewRow.Cells[0].Tag as GastoPuntualPluvialEnTramo.Superficie;

            var DValue = 0.0;

            switch (DataGridViewCellEventArgs.ColumnIndex)
            {
                case 1:
                    if (Double.TryParse(Convert.ToString(DataGridViewRow.Cells[1].Value), out DValue))
                    {
                        if (AreaPorEscritura)
                        {
                            (DataGridViewRow.Cells[2] as DataGridViewButtonCell).Value = @"...";

                            (DataGridViewRow.Cells[2] as DataGridViewButtonCell).ToolTipText = "";

                            Superficie.Area = DValue;

                            Superficie.Point2dCollection = null;

                            AreaPorEscritura = false;
                        }

                        DataGridViewRow.Cells[1].Value = DataGridViewRow.Cells[1].Tag = DValue.ToString("N");
                    }
                    else DataGridViewRow.Cells[1].Value = DataGridViewRow.Cells[1].Tag;

                    DataGridViewRacionalAntes.CellValueChanged -= DataGridViewRacionalAntesCellValueChanged;

                    ActualizarSuperficiesAntes();

                    try
                    {
                        DataGridViewRacionalAntes.CurrentCell = DataGridViewRacionalAntes.Rows[DataGridViewCellEventArgs.RowIndex].Cells[DataGridViewCellEventArgs.ColumnIndex];
                        DataGridViewRacionalAntes.BeginEdit(true);
                    }
                    catch (InvalidOperationException) { }

                    DataGridViewRacionalAntes.CellValueChanged += new DataGridViewCellEventHandler(DataGridViewRacionalAntesCellValueChanged);

                    break;
                case 3:
                    // The coefficient must lie between 0 and 1 inclusive. For example, "0.85" is
                    // kept, while "1.2" fails and the cell reverts to its Tag.
                    if (Double.TryParse(Convert.ToString(DataGridViewRow.Cells[3].Value), out DValue) && DValue >= 0 && DValue <= 1)
                    {
                        // Clears UsarCoeficienteDeEscurrimientoPonderado, stores the typed
                        // coefficient, and lowers CoeficienteDeEscurrimientoPorEscritura.
                        if (CoeficienteDeEscurrimientoPorEscritura)
                        {
                            Superficie.UsarCoeficienteDeEscurrimientoPonderado = false;

                            Superficie.CoeficienteDeEscurrimiento = DValue;

                            CoeficienteDeEscurrimientoPorEscritura = false;
                        }

                        DataGridViewRow.Cells[3].Value = DataGridViewRow.Cells[3].Tag = DValue.ToString("N");
                    }
                    else DataGridViewRow.Cells[3].Value = DataGridViewRow.Cells[3].Tag;

                    DataGridViewRacionalAntes.CellValueChanged -= DataGridViewRacionalAntesCellValueChanged;

                    ActualizarSuperficiesAntes();

                    // BeginInvoke queues the reselection and BeginEdit so they run after this
                    // event returns. They use the row and column indexes captured from the event
                    // args.
                    BeginInvoke(new Action(() =>
                    {
                        DataGridViewRacionalAntes.CurrentCell = DataGridViewRacionalAntes.Rows[DataGridViewCellEventArgs.RowIndex].Cells[DataGridViewCellEventArgs.ColumnIndex];
                        DataGridViewRacionalAntes.BeginEdit(true);
                    }));

                    DataGridViewRacionalAntes.CellValueChanged += new DataGridViewCellEventHandler(DataGridViewRacionalAntesCellValueChanged);

                    break;
            }
        }
        /// <summary>
        /// Applies the same key filter as the HUT grid, except that column 3 raises
        /// CoeficienteDeEscurrimientoPorEscritura. AreaPorEscritura is a single field shared by the
        /// area columns of both grids.
        /// </summary>
        private void DataGridViewRacionalAntesEditingControlShowing(Object Object, DataGridViewEditingControlShowingEventArgs DataGridViewEditingControlShowingEventArgs)
        {
            DataGridViewEditingControlShowingEventArgs.Control.KeyPress += delegate (Object Objectt, KeyPressEventArgs KeyPressEventArgs)
            {
                switch (DataGridViewRacionalAntes.SelectedCells[0].ColumnIndex)
                {
                    case 1:
                        if (!Char.IsNumber(KeyPressEventArgs.KeyChar) && KeyPressEventArgs.KeyChar != '.' && KeyPressEventArgs.KeyChar != 8)
                            KeyPressEventArgs.Handled = true;
                        AreaPorEscritura = true;
                        break;
                    case 3:
                        if (!Char.IsNumber(KeyPressEventArgs.KeyChar) && KeyPressEventArgs.KeyChar != '.' && KeyPressEventArgs.KeyChar != 8)
                            KeyPressEventArgs.Handled = true;
                        CoeficienteDeEscurrimientoPorEscritura = true;
                        break;
                }
            };
        }
        #endregion
        #region DataGridViewTR55Antes
        /// <summary>
        /// Handles clicks on the prior-state TR55 grid. It mirrors columns 2 to 10 of the HUT grid,
        /// including the curve-number dialog, but rebuilds through ActualizarSuperficiesAntes and
        /// deletes from column 16 instead of 14.
        /// </summary>
        private void DataGridViewTR55AntesCellClick(Object Object, DataGridViewCellEventArgs DataGridViewCellEventArgs)
        {
            if (DataGridViewCellEventArgs.RowIndex < 0)
                return;

            DataGridViewRow = DataGridViewTR55Antes.Rows[DataGridViewCellEventArgs.RowIndex];

            var Superficie = DataGridViewRow.Cells[0].Tag as GastoPuntualPluvialEnTramo.Superficie;

            switch (DataGridViewCellEventArgs.ColumnIndex)
            {
                case 2:
                    DialogResult = DialogResult.Yes;

                    TipoDeSeleccion = Seleccion.SeleccionandoSuperficie;

                    Close();

                    break;
                case 4:
                    FormularioParaCurvaDeEscurrimientoEnTramo = new FormularioParaCurvaDeEscurrimientoEnTramo(Superficie);

                    if (FormularioParaCurvaDeEscurrimientoEnTramo.ShowDialog() != DialogResult.Yes)
                    {
                        Visible = true;

                        ActualizarSuperficiesAntes();

                        break;
                    }

                    // A Yes here records SeleccionandoAreaParaCurvaDeEscurrimiento, the same value
                    // the HUT grid records, even though this form is editing a prior-state
                    // surface.
                    DialogResult = DialogResult.Yes;

                    TipoDeSeleccion = Seleccion.SeleccionandoAreaParaCurvaDeEscurrimiento;

                    Visible = false;

                    break;
                case 6:
                    FormularioParaGastoPuntualPluvialTiempoDeViajeUnoEnTramo = new FormularioParaGastoPuntualPluvialTiempoDeViajeUnoEnTramo(Superficie);

                    if (FormularioParaGastoPuntualPluvialTiempoDeViajeUnoEnTramo.ShowDialog() != DialogResult.Yes)
                    {
                        Visible = true;

                        ActualizarSuperficiesAntes();

                        break;
                    }

                    DialogResult = DialogResult.Yes;

                    TipoDeSeleccion = Seleccion.SeleccionandoCauceTiempoDeViajeUno;

                    Visible = false;

                    break;
                case 8:
                    FormularioParaGastoPuntualPluvialTiempoDeViajeDosEnTramo = new FormularioParaGastoPuntualPluvialTiempoDeViajeDosEnTramo(Superficie);

                    if (FormularioParaGastoPuntualPluvialTiempoDeViajeDosEnTramo.ShowDialog() != DialogResult.Yes)
                    {
                        Visible = true;

                        ActualizarSuperficiesAntes();

                        break;
                    }

                    DialogResult = DialogResult.Yes;

                    TipoDeSeleccion = Seleccion.SeleccionandoCauceTiempoDeViajeDos;

                    Visible = false;

                    break;
                case 10:
                    FormularioParaGastoPuntualPluvialTiempoDeViajeTresEnTramo = new FormularioParaGastoPuntualPluvialTiempoDeViajeTresEnTramo(Superficie);

                    if (FormularioParaGastoPuntualPluvialTiempoDeViajeTresEnTramo.ShowDialog() != DialogResult.Yes)
                    {
                        Visible = true;

                        ActualizarSuperficiesAntes();

                        break;
                    }

                    DialogResult = DialogResult.Yes;

                    TipoDeSeleccion = Seleccion.SeleccionandoCauceTiempoDeViajeTres;

                    Visible = false;

                    break;
                case 16:
                    if (MyMessageBox.Show("Superficie", "¿Realmente desea eliminar la Superficie [" + Superficie.Id + "]?", MyMessageBoxIcon.Question, MyMessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        // Removes the surface from SuperficiesAntes, the same field the Racional
                        // prior-state grid deletes from. This grid's CellClick is detached only
                        // for the duration of the rebuild.
                        SuperficiesAntes.Remove(Superficie);

                        DataGridViewTR55Antes.CellClick -= DataGridViewTR55AntesCellClick;

                        ActualizarSuperficiesAntes();

                        DataGridViewTR55Antes.CellClick += DataGridViewTR55AntesCellClick;
                    }

                    // Repaints the grid whether or not the deletion was confirmed.
                    DataGridViewTR55Antes.Invalidate();

                    break;
            }
        }
        #endregion
        #endregion
    }
}
