/*
 * Handles edits and clicks in three grids (TR55, VenTChow and HUT) that each list the entries of
 * SuperficiesAntes, one row per Superficie. Each row keeps its Superficie object in the Tag of
 * cell 0. Value-changed handlers parse the typed text, write it into that Superficie, show it
 * formatted with "N", and keep the last accepted text in the cell's own Tag so a bad entry can be
 * put back. KeyPress filters attached when an editor opens set AreaPorEscritura or
 * CurvaDeEscurrimientoPorEscritura, and the value-changed handlers read and clear those flags.
 * Button-column clicks either close or hide the form with TipoDeSeleccion set, or open a child
 * dialog for the row's Superficie.
 */
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Internal;
using Autodesk.AutoCAD.Windows;
using BraroMex;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Markup;
using System.Windows.Threading;

namespace ZenviTo
{
    partial class FormularioParaGastoPuntualPluvialEnCuenca : System.Windows.Forms.Form
    {
        /// <summary>
        /// Runs after a TR55 cell value is committed. It handles area (1), runoff curve (3), storm
        /// type (13) and pond factor (14); other columns are ignored. Each handled case calls
        /// ActualizarSuperficiesAntes with this handler detached, then moves focus back into the
        /// edited cell.
        /// </summary>
        private void DataGridViewTR55AntesCellValueChanged(Object Object, DataGridViewCellEventArgs DataGridViewCellEventArgs)
        {
            // Header-row events arrive with RowIndex -1 and carry no Superficie, so they are
            // ignored.
            if (DataGridViewCellEventArgs.RowIndex < 0)
                return;

            // DataGridViewRow is a form-level field shared by every handler in this class, not a
            // local. It holds the row last touched by whichever handler ran most recently.
            DataGridViewRow = DataGridViewTR55Antes.Rows[DataGridViewCellEventArgs.RowIndex];
            // Every row is expected to carry its Superficie in the Tag of cell 0. The edits below
            // change that object directly.
            ZenviTo.GastoPuntualPluvialEnCuenca.Superficie Superficie = (DataGridViewRow.Cells[0].Tag as ZenviTo.GastoPuntualPluvialEnCuenca.Superficie);

            // Left at 0 whenever TryParse fails. The range checks below only use it after a
            // successful parse.
            Double DoubleValue = 0;

            switch (DataGridViewCellEventArgs.ColumnIndex)
            {
                // Area column. Any text that parses as a number is accepted, with no range limit.
                // A failed parse puts back the last accepted text from the cell's Tag.
                case 1:
                    // Convert.ToString turns a null cell value into an empty string, which fails
                    // TryParse and so takes the revert branch.
                    if (Double.TryParse(Convert.ToString(DataGridViewRow.Cells[1].Value), out DoubleValue))
                    {
                        // The model is only changed when the editor's KeyPress hook saw the user
                        // type in this column. A value written by code is reformatted but does not
                        // overwrite Superficie.Area.
                        if (AreaPorEscritura == true)
                        {
                            ((DataGridViewRow.Cells[2] as DataGridViewButtonCell)).Value = "...";
                            ((DataGridViewRow.Cells[2] as DataGridViewButtonCell)).ToolTipText = "";
                            // A typed area replaces any drawn outline. The point collection is
                            // cleared, and the button cell in column 2 is reset to "..." with no
                            // tooltip so it no longer refers to a selection.
                            Superficie.Area = DoubleValue;
                            Superficie.Point2dCollection = null;
                            // The flag is cleared so the next programmatic change to this column
                            // is not mistaken for typing.
                            AreaPorEscritura = false;
                        }

                        (DataGridViewRow.Cells[1]).Tag = (DataGridViewRow.Cells[1]).Value = (DoubleValue.ToString("N"));
                    }
                    else
                        DataGridViewRow.Cells[1].Value = DataGridViewRow.Cells[1].Tag;

                    // Detached around the refresh so cell values written by
                    // ActualizarSuperficiesAntes do not re-enter this handler. It is reattached
                    // after the try block, and the empty catch makes sure reattachment always
                    // happens.
                    DataGridViewTR55Antes.CellValueChanged -= DataGridViewTR55AntesCellValueChanged;
                    ActualizarSuperficiesAntes();
                    try
                    {
                        // Focus returns to the same cell and editing restarts with the text
                        // selected, so the user can keep typing after the refresh.
                        DataGridViewTR55Antes.CurrentCell = DataGridViewTR55Antes.Rows[DataGridViewCellEventArgs.RowIndex].Cells[DataGridViewCellEventArgs.ColumnIndex];
                        DataGridViewTR55Antes.BeginEdit(true);
                    }
                    catch (InvalidOperationException) { }
                    DataGridViewTR55Antes.CellValueChanged += DataGridViewTR55AntesCellValueChanged;
                    break;
                // Runoff curve column. Only values from 0 to 100 inclusive are kept. For example,
                // 78 is stored and shown as 78.00 (with "N" formatting in a culture using a point
                // for decimals), while 105 or -1 reverts to the previous text.
                case 3:
                    if (Double.TryParse(Convert.ToString(DataGridViewRow.Cells[3].Value), out DoubleValue) && DoubleValue >= 0 && DoubleValue <= 100)
                    {
                        if (CurvaDeEscurrimientoPorEscritura == true)
                        {
                            // A typed curve number turns off the weighted curve, so the value
                            // entered here is the one the Superficie uses.
                            Superficie.UsarCurvaDeEscurrimientoPonderado = false;
                            Superficie.CurvaDeEscurrimiento = DoubleValue;
                            CurvaDeEscurrimientoPorEscritura = false;
                        }

                        (DataGridViewRow.Cells[3]).Tag = (DataGridViewRow.Cells[3]).Value = (DoubleValue.ToString("N"));
                    }
                    else
                        DataGridViewRow.Cells[3].Value = DataGridViewRow.Cells[3].Tag;

                    DataGridViewTR55Antes.CellValueChanged -= DataGridViewTR55AntesCellValueChanged;
                    ActualizarSuperficiesAntes();
                    try
                    {
                        DataGridViewTR55Antes.CurrentCell = DataGridViewTR55Antes.Rows[DataGridViewCellEventArgs.RowIndex].Cells[DataGridViewCellEventArgs.ColumnIndex];
                        DataGridViewTR55Antes.BeginEdit(true);
                    }
                    catch (InvalidOperationException) { }
                    DataGridViewTR55Antes.CellValueChanged += DataGridViewTR55AntesCellValueChanged;
                    break;
                // Storm type combo column. The selected name is looked up in
                // NombresTiposDeTormenta. IndexOf returns -1 if the text is not in that list.
                case 13:
                    var IndiceDeTipoDeTormenta = ZenviTo.MotorParaMetodosDeGastoPico.TR55.NombresTiposDeTormenta.ToList().IndexOf(Convert.ToString(DataGridViewRow.Cells[13].Value));
                    // The storm type is shared. The chosen index is written to every entry in
                    // SuperficiesAntes, not only to the edited row.
                    SuperficiesAntes.ForEach(SuperficieAntes => SuperficieAntes.IndiceDeTipoDeTormenta = IndiceDeTipoDeTormenta);
                    DataGridViewTR55Antes.CellValueChanged -= DataGridViewTR55AntesCellValueChanged;
                    ActualizarSuperficiesAntes();
                    try
                    {
                        DataGridViewTR55Antes.CurrentCell = DataGridViewTR55Antes.Rows[DataGridViewCellEventArgs.RowIndex].Cells[DataGridViewCellEventArgs.ColumnIndex];
                        DataGridViewTR55Antes.BeginEdit(true);
                    }
                    catch (InvalidOperationException) { }
                    DataGridViewTR55Antes.CellValueChanged += DataGridViewTR55AntesCellValueChanged;
                    break;
                // Pond adjustment factor. It is accepted only from 0 to 1 inclusive. No typing
                // flag is checked: any valid value is written straight into
                // FactorDeAjusteParaEstanques inside the same expression that formats it.
                case 14:
                    if (Double.TryParse(Convert.ToString(DataGridViewRow.Cells[14].Value), out DoubleValue) && DoubleValue >= 0 && DoubleValue <= 1)
                        (DataGridViewRow.Cells[14]).Tag = (DataGridViewRow.Cells[14]).Value = ((Superficie.FactorDeAjusteParaEstanques = DoubleValue).ToString("N"));
                    else
                        DataGridViewRow.Cells[14].Value = DataGridViewRow.Cells[14].Tag;

                    DataGridViewTR55Antes.CellValueChanged -= DataGridViewTR55AntesCellValueChanged;
                    ActualizarSuperficiesAntes();
                    try
                    {
                        DataGridViewTR55Antes.CurrentCell = DataGridViewTR55Antes.Rows[DataGridViewCellEventArgs.RowIndex].Cells[DataGridViewCellEventArgs.ColumnIndex];
                        DataGridViewTR55Antes.BeginEdit(true);
                    }
                    catch (InvalidOperationException) { }
                    DataGridViewTR55Antes.CellValueChanged += DataGridViewTR55AntesCellValueChanged;
                    break;
            }
        }

        /// <summary>
        /// Attaches a KeyPress filter to the editor the grid is about to show. The column is read
        /// when a key is pressed, not when the filter is attached.
        /// </summary>
        private void DataGridViewTR55AntesEditingControlShowing(Object Object, DataGridViewEditingControlShowingEventArgs DataGridViewEditingControlShowingEventArgs)
        {
            // The lambda reads SelectedCells[0], so it assumes the edited cell is the first
            // selected cell.
            DataGridViewEditingControlShowingEventArgs.Control.KeyPress += new KeyPressEventHandler((Object Objectt, KeyPressEventArgs KeyPressEventArgs) =>
            {
                // Columns 1, 3 and 14 accept only digits, the point and backspace (char 8). Any
                // other key is marked Handled and never reaches the editor. char.IsNumber also
                // lets through other Unicode numeric characters.
                switch (DataGridViewTR55Antes.SelectedCells[0].ColumnIndex)
                {
                    case 1:
                        if (!char.IsNumber(KeyPressEventArgs.KeyChar) && (KeyPressEventArgs.KeyChar != '.') && (KeyPressEventArgs.KeyChar != (char)8))
                            KeyPressEventArgs.Handled = true;
                        // The flag is set on every key press in this column, even a rejected one.
                        // DataGridViewTR55AntesCellValueChanged uses it to know that the new area
                        // came from typing.
                        AreaPorEscritura = true;
                        break;
                    case 3:
                        if (!char.IsNumber(KeyPressEventArgs.KeyChar) && (KeyPressEventArgs.KeyChar != '.') && (KeyPressEventArgs.KeyChar != (char)8))
                            KeyPressEventArgs.Handled = true;
                        // Tells DataGridViewTR55AntesCellValueChanged that the curve number was
                        // typed, so it switches the Superficie away from the weighted curve.
                        CurvaDeEscurrimientoPorEscritura = true;
                        break;
                    // The pond factor column only filters keys. Its value-changed case stores any
                    // valid value and needs no flag.
                    case 14:
                        if (!char.IsNumber(KeyPressEventArgs.KeyChar) && (KeyPressEventArgs.KeyChar != '.') && (KeyPressEventArgs.KeyChar != (char)8))
                            KeyPressEventArgs.Handled = true;
                        break;
                }
            });
        }

        /// <summary>
        /// A combo-box cell normally reports its new value only when the cell loses focus.
        /// Committing as soon as column 13 becomes dirty makes CellValueChanged fire at the moment
        /// a storm type is picked.
        /// </summary>
        private void DataGridViewTR55AntesCurrentCellDirtyStateChanged(Object Object, EventArgs EventArgs)
        {
            var ColumnIndex = DataGridViewTR55Antes.CurrentCell.ColumnIndex;

            // Guards against a current cell with no valid column before the column 13 test.
            if (ColumnIndex < 0)
                return;

            if ((ColumnIndex == 13) && DataGridViewTR55Antes.IsCurrentCellDirty)
                DataGridViewTR55Antes.CommitEdit(DataGridViewDataErrorContexts.Commit);
        }

        /// <summary>
        /// Click handler for the VenTChow grid's button columns. Clicks on columns 3, 5, 7 and 9 do
        /// nothing.
        /// </summary>
        private void DataGridViewVenTChowAntesCellClick(Object Object, DataGridViewCellEventArgs DataGridViewCellEventArgs)
        {
            if (DataGridViewCellEventArgs.RowIndex < 0)
                return;

            // Reuses the shared DataGridViewRow field. The row's Superficie is taken from the Tag
            // of cell 0, as in the value-changed handlers.
            DataGridViewRow = DataGridViewVenTChowAntes.Rows[DataGridViewCellEventArgs.RowIndex];
            ZenviTo.GastoPuntualPluvialEnCuenca.Superficie Superficie = (DataGridViewRow.Cells[0].Tag as ZenviTo.GastoPuntualPluvialEnCuenca.Superficie);

            switch (DataGridViewCellEventArgs.ColumnIndex)
            {
                // Area selection button. The form closes with Yes and TipoDeSeleccion set to
                // SeleccionandoSuperficie, so whatever showed this form can tell that a surface is
                // to be picked.
                case 2:
                    DialogResult = DialogResult.Yes;
                    TipoDeSeleccion = Seleccion.SeleccionandoSuperficie;
                    this.Close();
                    break;
                case 3:
                    break;
                case 4:
                    // Column 4 opens the runoff-curve dialog for this row's Superficie. The same
                    // pattern is used for the three travel-time columns (6, 8, 10).
                    FormularioParaCurvaDeEscurrimientoEnCuenca = new FormularioParaCurvaDeEscurrimientoEnCuenca(Superficie);

                    // Yes from the child means a selection is needed. This form records which one
                    // and hides. Setting DialogResult also ends this form's own modal ShowDialog
                    // if it was shown that way.
                    if (FormularioParaCurvaDeEscurrimientoEnCuenca.ShowDialog() == System.Windows.Forms.DialogResult.Yes)
                    {
                        DialogResult = DialogResult.Yes;
                        TipoDeSeleccion = Seleccion.SeleccionandoAreaParaCurvaDeEscurrimiento;
                        Visible = false;
                    }
                    else
                    {
                        // On any other result the form stays visible and the rows are refreshed,
                        // because the child may have changed the Superficie it was given.
                        Visible = true;
                        ActualizarSuperficiesAntes();
                    }
                    break;
                case 5:
                    break;
                case 6:
                    // Column 6 opens the first travel-time dialog. A Yes result records
                    // SeleccionandoCauceTiempoDeViajeUno.
                    FormularioParaGastoPuntualPluvialTiempoDeViajeUnoEnCuenca = new FormularioParaGastoPuntualPluvialTiempoDeViajeUnoEnCuenca(Superficie);

                    if (FormularioParaGastoPuntualPluvialTiempoDeViajeUnoEnCuenca.ShowDialog() == System.Windows.Forms.DialogResult.Yes)
                    {
                        DialogResult = DialogResult.Yes;
                        TipoDeSeleccion = Seleccion.SeleccionandoCauceTiempoDeViajeUno;
                        Visible = false;
                    }
                    else
                    {
                        Visible = true;
                        ActualizarSuperficiesAntes();
                    }
                    break;
                case 7:
                    break;
                case 8:
                    // Column 8 opens the second travel-time dialog. A Yes result records
                    // SeleccionandoCauceTiempoDeViajeDos.
                    FormularioParaGastoPuntualPluvialTiempoDeViajeDosEnCuenca = new FormularioParaGastoPuntualPluvialTiempoDeViajeDosEnCuenca(Superficie);

                    if (FormularioParaGastoPuntualPluvialTiempoDeViajeDosEnCuenca.ShowDialog() == System.Windows.Forms.DialogResult.Yes)
                    {
                        DialogResult = DialogResult.Yes;
                        TipoDeSeleccion = Seleccion.SeleccionandoCauceTiempoDeViajeDos;
                        Visible = false;
                    }
                    else
                    {
                        Visible = true;
                        ActualizarSuperficiesAntes();
                    }
                    break;
                case 9:
                    break;
                case 10:
                    // Column 10 opens the third travel-time dialog. A Yes result records
                    // SeleccionandoCauceTiempoDeViajeTres.
                    FormularioParaGastoPuntualPluvialTiempoDeViajeTresEnCuenca = new FormularioParaGastoPuntualPluvialTiempoDeViajeTresEnCuenca(Superficie);

                    if (FormularioParaGastoPuntualPluvialTiempoDeViajeTresEnCuenca.ShowDialog() == System.Windows.Forms.DialogResult.Yes)
                    {
                        DialogResult = DialogResult.Yes;
                        TipoDeSeleccion = Seleccion.SeleccionandoCauceTiempoDeViajeTres;
                        Visible = false;
                    }
                    else
                    {
                        Visible = true;
                        ActualizarSuperficiesAntes();
                    }
                    break;
                // Delete column in this grid. The surface is removed only after the user confirms
                // a Yes/No prompt that shows its Id.
                case 15:
                    if (BraroMex.MyMessageBox.Show("Superficie", "¿Realmente desea eliminar la Superficie [" + Superficie.Id + "]?", BraroMex.MyMessageBoxIcon.Question, BraroMex.MyMessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes)
                    {
                        SuperficiesAntes.Remove(Superficie);
                        // CellClick is detached while the rows are refreshed after the removal,
                        // then reattached.
                        DataGridViewVenTChowAntes.CellClick -= DataGridViewVenTChowAntesCellClick;
                        ActualizarSuperficiesAntes();
                        DataGridViewVenTChowAntes.CellClick += DataGridViewVenTChowAntesCellClick;
                    }
                    // Repaints the grid whether or not the deletion was confirmed.
                    DataGridViewVenTChowAntes.Invalidate();
                    break;
            }
        }

        /// <summary>
        /// Same area and curve-number rules as the TR55 handler, for columns 1 and 3 only. The
        /// VenTChow grid has no storm type or pond factor columns handled here.
        /// </summary>
        private void DataGridViewVenTChowAntesCellValueChanged(Object Object, DataGridViewCellEventArgs DataGridViewCellEventArgs)
        {
            if (DataGridViewCellEventArgs.RowIndex < 0)
                return;

            DataGridViewRow = DataGridViewVenTChowAntes.Rows[DataGridViewCellEventArgs.RowIndex];
            ZenviTo.GastoPuntualPluvialEnCuenca.Superficie Superficie = (DataGridViewRow.Cells[0].Tag as ZenviTo.GastoPuntualPluvialEnCuenca.Superficie);

            Double DoubleValue = 0;

            switch (DataGridViewCellEventArgs.ColumnIndex)
            {
                case 1:
                    // A failed parse restores the last accepted text kept in the cell's Tag.
                    if (Double.TryParse(Convert.ToString(DataGridViewRow.Cells[1].Value), out DoubleValue))
                    {
                        // The typed area replaces the drawn outline only when the KeyPress hook
                        // flagged typing in column 1.
                        if (AreaPorEscritura == true)
                        {
                            ((DataGridViewRow.Cells[2] as DataGridViewButtonCell)).Value = "...";
                            ((DataGridViewRow.Cells[2] as DataGridViewButtonCell)).ToolTipText = "";
                            Superficie.Area = DoubleValue;
                            Superficie.Point2dCollection = null;
                            AreaPorEscritura = false;
                        }

                        (DataGridViewRow.Cells[1]).Tag = (DataGridViewRow.Cells[1]).Value = (DoubleValue.ToString("N"));
                    }
                    else
                        DataGridViewRow.Cells[1].Value = DataGridViewRow.Cells[1].Tag;

                    // Detached during the refresh so values written by ActualizarSuperficiesAntes
                    // do not re-enter this handler. The empty catch below ensures it is always
                    // reattached.
                    DataGridViewVenTChowAntes.CellValueChanged -= DataGridViewVenTChowAntesCellValueChanged;
                    ActualizarSuperficiesAntes();
                    try
                    {
                        DataGridViewVenTChowAntes.CurrentCell = DataGridViewVenTChowAntes.Rows[DataGridViewCellEventArgs.RowIndex].Cells[DataGridViewCellEventArgs.ColumnIndex];
                        DataGridViewVenTChowAntes.BeginEdit(true);
                    }
                    catch (InvalidOperationException) { }
                    DataGridViewVenTChowAntes.CellValueChanged += DataGridViewVenTChowAntesCellValueChanged;
                    break;
                case 3:
                    // Curve numbers outside 0 to 100 revert to the previous text, for example 120
                    // reverts and 85 becomes 85.00.
                    if (Double.TryParse(Convert.ToString(DataGridViewRow.Cells[3].Value), out DoubleValue) && DoubleValue >= 0 && DoubleValue <= 100)
                    {
                        if (CurvaDeEscurrimientoPorEscritura == true)
                        {
                            // A typed value switches the Superficie off the weighted curve.
                            Superficie.UsarCurvaDeEscurrimientoPonderado = false;
                            Superficie.CurvaDeEscurrimiento = DoubleValue;
                            CurvaDeEscurrimientoPorEscritura = false;
                        }

                        (DataGridViewRow.Cells[3]).Tag = (DataGridViewRow.Cells[3]).Value = (DoubleValue.ToString("N"));
                    }
                    else
                        DataGridViewRow.Cells[3].Value = DataGridViewRow.Cells[3].Tag;

                    DataGridViewVenTChowAntes.CellValueChanged -= DataGridViewVenTChowAntesCellValueChanged;
                    ActualizarSuperficiesAntes();
                    try
                    {
                        // Refocuses the edited cell and restarts editing after the refresh. An
                        // InvalidOperationException from the grid is ignored.
                        DataGridViewVenTChowAntes.CurrentCell = DataGridViewVenTChowAntes.Rows[DataGridViewCellEventArgs.RowIndex].Cells[DataGridViewCellEventArgs.ColumnIndex];
                        DataGridViewVenTChowAntes.BeginEdit(true);
                    }
                    catch (InvalidOperationException) { }
                    DataGridViewVenTChowAntes.CellValueChanged += DataGridViewVenTChowAntesCellValueChanged;
                    break;
            }
        }

        /// <summary>
        /// KeyPress filter for the VenTChow editor. It allows digits, the point and backspace in
        /// columns 1 and 3, and flags typing for the value-changed handler.
        /// </summary>
        private void DataGridViewVenTChowAntesEditingControlShowing(Object Object, DataGridViewEditingControlShowingEventArgs DataGridViewEditingControlShowingEventArgs)
        {
            DataGridViewEditingControlShowingEventArgs.Control.KeyPress += new KeyPressEventHandler((Object Objectt, KeyPressEventArgs KeyPressEventArgs) =>
            {
                switch (DataGridViewVenTChowAntes.SelectedCells[0].ColumnIndex)
                {
                    case 1:
                        if (!char.IsNumber(KeyPressEventArgs.KeyChar) && (KeyPressEventArgs.KeyChar != '.') && (KeyPressEventArgs.KeyChar != (char)8))
                            KeyPressEventArgs.Handled = true;
                        // Marks the area as typed, so the next value change replaces
                        // Superficie.Area and clears its outline.
                        AreaPorEscritura = true;
                        break;
                    case 3:
                        if (!char.IsNumber(KeyPressEventArgs.KeyChar) && (KeyPressEventArgs.KeyChar != '.') && (KeyPressEventArgs.KeyChar != (char)8))
                            KeyPressEventArgs.Handled = true;
                        // Marks the curve number as typed, so the next value change turns off the
                        // weighted curve.
                        CurvaDeEscurrimientoPorEscritura = true;
                        break;
                }
            });
        }

        /// <summary>
        /// Click handler for the HUT grid. It follows the same column layout as the VenTChow grid,
        /// except that delete is column 14 instead of 15.
        /// </summary>
        private void DataGridViewHUTAntesCellClick(Object Object, DataGridViewCellEventArgs DataGridViewCellEventArgs)
        {
            if (DataGridViewCellEventArgs.RowIndex < 0)
                return;

            DataGridViewRow = DataGridViewHUTAntes.Rows[DataGridViewCellEventArgs.RowIndex];
            ZenviTo.GastoPuntualPluvialEnCuenca.Superficie Superficie = (DataGridViewRow.Cells[0].Tag as ZenviTo.GastoPuntualPluvialEnCuenca.Superficie);

            switch (DataGridViewCellEventArgs.ColumnIndex)
            {
                // Closes the form with Yes and SeleccionandoSuperficie so the area can be picked.
                case 2:
                    DialogResult = DialogResult.Yes;
                    TipoDeSeleccion = Seleccion.SeleccionandoSuperficie;
                    this.Close();
                    break;
                case 3:
                    break;
                case 4:
                    // Opens the runoff-curve dialog for this row. A Yes result hides this form
                    // with SeleccionandoAreaParaCurvaDeEscurrimiento recorded.
                    FormularioParaCurvaDeEscurrimientoEnCuenca = new FormularioParaCurvaDeEscurrimientoEnCuenca(Superficie);

                    if (FormularioParaCurvaDeEscurrimientoEnCuenca.ShowDialog() == System.Windows.Forms.DialogResult.Yes)
                    {
                        DialogResult = DialogResult.Yes;
                        TipoDeSeleccion = Seleccion.SeleccionandoAreaParaCurvaDeEscurrimiento;
                        Visible = false;
                    }
                    else
                    {
                        // Cancelled or other result: the form stays shown and the rows are
                        // refreshed, because the dialog may have edited the Superficie.
                        Visible = true;
                        ActualizarSuperficiesAntes();
                    }
                    break;
                case 5:
                    break;
                case 6:
                    // Opens the first travel-time dialog. A Yes result hides the form with the
                    // matching selection type.
                    FormularioParaGastoPuntualPluvialTiempoDeViajeUnoEnCuenca = new FormularioParaGastoPuntualPluvialTiempoDeViajeUnoEnCuenca(Superficie);

                    if (FormularioParaGastoPuntualPluvialTiempoDeViajeUnoEnCuenca.ShowDialog() == System.Windows.Forms.DialogResult.Yes)
                    {
                        DialogResult = DialogResult.Yes;
                        TipoDeSeleccion = Seleccion.SeleccionandoCauceTiempoDeViajeUno;
                        Visible = false;
                    }
                    else
                    {
                        Visible = true;
                        ActualizarSuperficiesAntes();
                    }
                    break;
                case 7:
                    break;
                case 8:
                    // Opens the second travel-time dialog, with the same Yes/other handling.
                    FormularioParaGastoPuntualPluvialTiempoDeViajeDosEnCuenca = new FormularioParaGastoPuntualPluvialTiempoDeViajeDosEnCuenca(Superficie);

                    if (FormularioParaGastoPuntualPluvialTiempoDeViajeDosEnCuenca.ShowDialog() == System.Windows.Forms.DialogResult.Yes)
                    {
                        DialogResult = DialogResult.Yes;
                        TipoDeSeleccion = Seleccion.SeleccionandoCauceTiempoDeViajeDos;
                        Visible = false;
                    }
                    else
                    {
                        Visible = true;
                        ActualizarSuperficiesAntes();
                    }
                    break;
                case 9:
                    break;
                case 10:
                    // Opens the third travel-time dialog, with the same Yes/other handling.
                    FormularioParaGastoPuntualPluvialTiempoDeViajeTresEnCuenca = new FormularioParaGastoPuntualPluvialTiempoDeViajeTresEnCuenca(Superficie);

                    if (FormularioParaGastoPuntualPluvialTiempoDeViajeTresEnCuenca.ShowDialog() == System.Windows.Forms.DialogResult.Yes)
                    {
                        DialogResult = DialogResult.Yes;
                        TipoDeSeleccion = Seleccion.SeleccionandoCauceTiempoDeViajeTres;
                        Visible = false;
                    }
                    else
                    {
                        Visible = true;
                        ActualizarSuperficiesAntes();
                    }
                    break;
                // Confirmed delete removes the Superficie from SuperficiesAntes. CellClick is
                // detached while the rows are refreshed.
                case 14:
                    if (BraroMex.MyMessageBox.Show("Superficie", "¿Realmente desea eliminar la Superficie [" + Superficie.Id + "]?", BraroMex.MyMessageBoxIcon.Question, BraroMex.MyMessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes)
                    {
                        SuperficiesAntes.Remove(Superficie);
                        DataGridViewHUTAntes.CellClick -= DataGridViewHUTAntesCellClick;
                        ActualizarSuperficiesAntes();
                        DataGridViewHUTAntes.CellClick += DataGridViewHUTAntesCellClick;
                    }
                    // Repaints the grid whether or not the deletion was confirmed.
                    DataGridViewHUTAntes.Invalidate();
                    break;
            }
        }

        /// <summary>
        /// HUT copy of the area and curve-number edit handling. An unparsable area or a curve
        /// outside 0 to 100 reverts to the cell's stored Tag text.
        /// </summary>
        private void DataGridViewHUTAntesCellValueChanged(Object Object, DataGridViewCellEventArgs DataGridViewCellEventArgs)
        {
            if (DataGridViewCellEventArgs.RowIndex < 0)
                return;

            DataGridViewRow = DataGridViewHUTAntes.Rows[DataGridViewCellEventArgs.RowIndex];
            ZenviTo.GastoPuntualPluvialEnCuenca.Superficie Superficie = (DataGridViewRow.Cells[0].Tag as ZenviTo.GastoPuntualPluvialEnCuenca.Superficie);

            Double DoubleValue = 0;

            switch (DataGridViewCellEventArgs.ColumnIndex)
            {
                case 1:
                    if (Double.TryParse(Convert.ToString(DataGridViewRow.Cells[1].Value), out DoubleValue))
                    {
                        // Only typed input, flagged by the KeyPress hook, overwrites
                        // Superficie.Area and drops its point collection.
                        if (AreaPorEscritura == true)
                        {
                            ((DataGridViewRow.Cells[2] as DataGridViewButtonCell)).Value = "...";
                            ((DataGridViewRow.Cells[2] as DataGridViewButtonCell)).ToolTipText = "";
                            Superficie.Area = DoubleValue;
                            Superficie.Point2dCollection = null;
                            AreaPorEscritura = false;
                        }

                        (DataGridViewRow.Cells[1]).Tag = (DataGridViewRow.Cells[1]).Value = (DoubleValue.ToString("N"));
                    }
                    else
                        DataGridViewRow.Cells[1].Value = DataGridViewRow.Cells[1].Tag;

                    // The handler is detached during the refresh and reattached after the refocus
                    // attempt. The empty catch ensures reattachment even when setting CurrentCell
                    // fails.
                    DataGridViewHUTAntes.CellValueChanged -= DataGridViewHUTAntesCellValueChanged;
                    ActualizarSuperficiesAntes();
                    try
                    {
                        DataGridViewHUTAntes.CurrentCell = DataGridViewHUTAntes.Rows[DataGridViewCellEventArgs.RowIndex].Cells[DataGridViewCellEventArgs.ColumnIndex];
                        DataGridViewHUTAntes.BeginEdit(true);
                    }
                    catch (InvalidOperationException) { }
                    DataGridViewHUTAntes.CellValueChanged += DataGridViewHUTAntesCellValueChanged;
                    break;
                case 3:
                    if (Double.TryParse(Convert.ToString(DataGridViewRow.Cells[3].Value), out DoubleValue) && DoubleValue >= 0 && DoubleValue <= 100)
                    {
                        if (CurvaDeEscurrimientoPorEscritura == true)
                        {
                            // A typed curve number overrides the weighted one for this Superficie.
                            Superficie.UsarCurvaDeEscurrimientoPonderado = false;
                            Superficie.CurvaDeEscurrimiento = DoubleValue;
                            CurvaDeEscurrimientoPorEscritura = false;
                        }

                        (DataGridViewRow.Cells[3]).Tag = (DataGridViewRow.Cells[3]).Value = (DoubleValue.ToString("N"));
                    }
                    else
                        DataGridViewRow.Cells[3].Value = DataGridViewRow.Cells[3].Tag;

                    DataGridViewHUTAntes.CellValueChanged -= DataGridViewHUTAntesCellValueChanged;
                    ActualizarSuperficiesAntes();
                    try
                    {
                        // Puts the caret back in the edited cell after the refresh so editing can
                        // continue.
                        DataGridViewHUTAntes.CurrentCell = DataGridViewHUTAntes.Rows[DataGridViewCellEventArgs.RowIndex].Cells[DataGridViewCellEventArgs.ColumnIndex];
                        DataGridViewHUTAntes.BeginEdit(true);
                    }
                    catch (InvalidOperationException) { }
                    DataGridViewHUTAntes.CellValueChanged += DataGridViewHUTAntesCellValueChanged;
                    break;
            }
        }

        /// <summary>
        /// KeyPress filter for the HUT editor, with the same key rules and typing flags as the
        /// VenTChow filter.
        /// </summary>
        private void DataGridViewHUTAntesEditingControlShowing(Object Object, DataGridViewEditingControlShowingEventArgs DataGridViewEditingControlShowingEventArgs)
        {
            DataGridViewEditingControlShowingEventArgs.Control.KeyPress += new KeyPressEventHandler((Object Objectt, KeyPressEventArgs KeyPressEventArgs) =>
            {
                switch (DataGridViewHUTAntes.SelectedCells[0].ColumnIndex)
                {
                    case 1:
                        if (!char.IsNumber(KeyPressEventArgs.KeyChar) && (KeyPressEventArgs.KeyChar != '.') && (KeyPressEventArgs.KeyChar != (char)8))
                            KeyPressEventArgs.Handled = true;
                        // Signals to the value-changed handler that the area was typed rather than
                        // set by code.
                        AreaPorEscritura = true;
                        break;
                    case 3:
                        if (!char.IsNumber(KeyPressEventArgs.KeyChar) && (KeyPressEventArgs.KeyChar != '.') && (KeyPressEventArgs.KeyChar != (char)8))
                            KeyPressEventArgs.Handled = true;
                        // Signals that the curve number was typed, so the weighted curve is
                        // switched off.
                        CurvaDeEscurrimientoPorEscritura = true;
                        break;
                }
            });
        }

        /// <summary>
        /// Adds a new Superficie with an Id from GenerarId applied to DataGridViewRacionalAntes,
        /// then refreshes the rows.
        /// </summary>
        private void ButtonAgregarSuperficieAntesClick(Object Object, EventArgs EventArgs)
        {
            SuperficiesAntes.Add(new ZenviTo.GastoPuntualPluvialEnCuenca.Superficie(GastoPuntualPluvialEnCuenca, GenerarId(DataGridViewRacionalAntes)));
            // The storm type index is copied from the first entry so a new surface shares the
            // storm type that column 13 applies to every entry. For the very first surface there
            // is nothing to copy, so the constructor's value stands.
            if (SuperficiesAntes.Count > 1)
                SuperficiesAntes.Last().IndiceDeTipoDeTormenta = SuperficiesAntes.First().IndiceDeTipoDeTormenta;
            ActualizarSuperficiesAntes();
        }
    }
}
