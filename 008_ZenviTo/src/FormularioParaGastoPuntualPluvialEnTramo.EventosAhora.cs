/*
 * Event handlers for three surface grids (DataGridViewRacionalAhora, DataGridViewTR55Ahora and
 * DataGridViewVenTChowAhora) keep each row's GastoPuntualPluvialEnTramo.Superficie, held in the
 * Tag of cell 0, in step with what the user types or clicks. Each EditingControlShowing handler
 * attaches a keystroke filter that raises the form-level flags AreaPorEscritura,
 * CoeficienteDeEscurrimientoPorEscritura or CurvaDeEscurrimientoPorEscritura. The matching
 * CellValueChanged handler reads those flags to decide whether a valid number is written into the
 * Superficie or only reformatted, and puts back the last accepted text, kept in the cell's Tag,
 * when parsing or the range check fails. After each edit the grid's handler is detached while
 * ActualizarSuperficiesAhora runs, focus and edit mode return to the same cell, and the handler is
 * reattached. CellClick handlers open per-row sub-forms, report a Seleccion through
 * TipoDeSeleccion with DialogResult Yes, or delete a Superficie after confirmation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using static ZenviTo.MotorParaMetodosDeGastoPico;
using BraroMex;

namespace ZenviTo
{
	internal partial class FormularioParaGastoPuntualPluvialEnTramo : Form
	{
        /// <summary>
        /// Handles edits in DataGridViewRacionalAhora: column 1 holds the area and column 3 the
        /// runoff coefficient, and other columns fall through the switch untouched. Header-row
        /// events arrive with RowIndex -1 and are dropped before any row lookup.
        /// </summary>
        void DataGridViewRacionalAhoraCellValueChanged(object Object, DataGridViewCellEventArgs DataGridViewCellEventArgs)
        {
            if (DataGridViewCellEventArgs.RowIndex < 0) return;

            // The row goes into the form-level DataGridViewRow field rather than a local, and
            // every handler in this file overwrites that same field.
            DataGridViewRow = DataGridViewRacionalAhora.Rows[DataGridViewCellEventArgs.RowIndex];

            // Each row carries its Superficie in the Tag of cell 0, and the accepted edits below
            // write straight into that object.
            GastoPuntualPluvialEnTramo.Superficie Superficie = DataGridViewRow.Cells[0].Tag as GastoPuntualPluvialEnTramo.Superficie;

            switch (DataGridViewCellEventArgs.ColumnIndex)
            {
                case 1:

                    // Parsing uses the current culture, and an empty cell gives an empty string
                    // that fails to parse. Under en-US, typing 1234.5 parses to 1234.5 and is
                    // stored back as "1,234.50". double.TryParse accepts that group separator, so
                    // the formatted text parses again if the event comes back.
                    if (double.TryParse(Convert.ToString(DataGridViewRow.Cells[1].Value), out double Area))
                    {
                        // AreaPorEscritura is raised only by a keystroke in column 1 through the
                        // KeyPress filter below. A value change that did not come from typing is
                        // therefore only reformatted and leaves the Superficie as it is.
                        if (AreaPorEscritura)
                        {
                            (DataGridViewRow.Cells[2] as DataGridViewButtonCell).Value = "...";
                            (DataGridViewRow.Cells[2] as DataGridViewButtonCell).ToolTipText = "";

                            // A typed area replaces the stored point collection, which is cleared
                            // here. The button cell in column 2 was reset to "..." with an empty
                            // tooltip just above.
                            Superficie.Area = Area;
                            Superficie.Point2dCollection = null;

                            // The flag is cleared as soon as it is used, so a later change to this
                            // cell is only reformatted until the user types again.
                            AreaPorEscritura = false;
                        }

                        // Value and Tag receive the same formatted text. Tag therefore always
                        // holds the last accepted entry, which the else branch restores when the
                        // next entry does not parse.
                        DataGridViewRow.Cells[1].Tag = DataGridViewRow.Cells[1].Value = Area.ToString("N");
                    }
                    else DataGridViewRow.Cells[1].Value = DataGridViewRow.Cells[1].Tag;

                    // The handler is detached while ActualizarSuperficiesAhora runs, so any cell
                    // values it sets do not re-enter this method. It is reattached at the end of
                    // the case.
                    DataGridViewRacionalAhora.CellValueChanged -= DataGridViewRacionalAhoraCellValueChanged;
                    ActualizarSuperficiesAhora();
                    try
                    {
                        // Moving the current cell back to the edited cell and reopening its editor
                        // with the text selected keeps the user where they were typing.
                        // DataGridView can throw InvalidOperationException when the current cell
                        // is changed from inside a cell event; the catch swallows it and the grid
                        // keeps its own current cell.
                        DataGridViewRacionalAhora.CurrentCell = DataGridViewRacionalAhora.Rows[DataGridViewCellEventArgs.RowIndex].Cells[DataGridViewCellEventArgs.ColumnIndex];
                        DataGridViewRacionalAhora.BeginEdit(true);
                    }
                    catch (InvalidOperationException) { }
                    DataGridViewRacionalAhora.CellValueChanged += DataGridViewRacionalAhoraCellValueChanged;
                    break;

                case 3:

                    // The coefficient is accepted only when it parses and lies in the closed range
                    // 0 to 1. For example, 1 is kept, while 1.5 or -0.2 fall to the else branch
                    // and the previous text from Tag comes back.
                    if (double.TryParse(Convert.ToString(DataGridViewRow.Cells[3].Value), out double CoeficienteDeEscurrimientoPonderado) &&
                        (CoeficienteDeEscurrimientoPonderado >= 0) && (CoeficienteDeEscurrimientoPonderado <= 1))
                    {
                        // Only a typed coefficient turns off
                        // UsarCoeficienteDeEscurrimientoPonderado and stores the typed number as
                        // CoeficienteDeEscurrimiento. Values that did not come from typing are
                        // only reformatted.
                        if (CoeficienteDeEscurrimientoPorEscritura)
                        {
                            Superficie.UsarCoeficienteDeEscurrimientoPonderado = false;
                            Superficie.CoeficienteDeEscurrimiento = CoeficienteDeEscurrimientoPonderado;

                            CoeficienteDeEscurrimientoPorEscritura = false;
                        }

                        // This uses the same Value and Tag pairing as the area column, so a
                        // rejected coefficient reverts to the last accepted text.
                        DataGridViewRow.Cells[3].Tag = DataGridViewRow.Cells[3].Value = CoeficienteDeEscurrimientoPonderado.ToString("N");
                    }
                    else DataGridViewRow.Cells[3].Value = DataGridViewRow.Cells[3].Tag;

                    // This is the same detach, refresh, refocus and reattach sequence as column 1.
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
        /// Runs each time the grid shows an editing control and attaches a KeyPress filter to that
        /// control. The filter reads the first selected cell to tell which column is being edited.
        /// </summary>
        void DataGridViewRacionalAhoraEditingControlShowing(object Object, DataGridViewEditingControlShowingEventArgs DataGridViewEditingControlShowingEventArgs)
        {
            // Almacenar por tecla
            DataGridViewEditingControlShowingEventArgs.Control.KeyPress += delegate (object Objectt, KeyPressEventArgs KeyPressEventArgs)
            {
                switch (DataGridViewRacionalAhora.SelectedCells[0].ColumnIndex)
                {
                    case 1:

                        // Any character other than a numeric character, '.' or backspace (char 8)
                        // is marked Handled and never reaches the text box. char.IsNumber accepts
                        // any Unicode numeric character, not only 0-9, and a comma is blocked, so
                        // '.' is the only decimal point that can be typed.
                        if (!char.IsNumber(KeyPressEventArgs.KeyChar) && (KeyPressEventArgs.KeyChar != '.') && (KeyPressEventArgs.KeyChar != (char)8)) KeyPressEventArgs.Handled = true;

                        // The flag is raised on every key, including rejected ones. It tells
                        // DataGridViewRacionalAhoraCellValueChanged that the next area value came
                        // from typing.
                        AreaPorEscritura = true;
                        break;

                    case 3:

                        if (!char.IsNumber(KeyPressEventArgs.KeyChar) && (KeyPressEventArgs.KeyChar != '.') && (KeyPressEventArgs.KeyChar != (char)8)) KeyPressEventArgs.Handled = true;

                        // The coefficient column raises its flag the same way, and the
                        // value-changed handler consumes and clears it.
                        CoeficienteDeEscurrimientoPorEscritura = true;
                        break;

                }
            };
        }

        /// <summary>
        /// Dispatches clicks in DataGridViewTR55Ahora: column 2 starts a surface selection, columns
        /// 4, 6, 8 and 10 open sub-forms for the row's Superficie, and column 16 deletes it.
        /// </summary>
        void DataGridViewTR55AhoraCellClick(object Object, DataGridViewCellEventArgs DataGridViewCellEventArgs)
        {
            if (DataGridViewCellEventArgs.RowIndex < 0) return;

            DataGridViewRow = DataGridViewTR55Ahora.Rows[DataGridViewCellEventArgs.RowIndex];

            GastoPuntualPluvialEnTramo.Superficie Superficie = DataGridViewRow.Cells[0].Tag as GastoPuntualPluvialEnTramo.Superficie;

            DialogResult Resultado;

            switch (DataGridViewCellEventArgs.ColumnIndex)
            {
                case 2:

                    // DialogResult Yes together with TipoDeSeleccion tells whoever reads this
                    // form's result which kind of selection to start. Close then ends this form;
                    // column 2 is the button cell that the value handlers reset to "...".
                    DialogResult = DialogResult.Yes;

                    TipoDeSeleccion = Seleccion.SeleccionandoSuperficie;

                    Close();
                    break;

                case 4:

                    // The sub-form receives the row's Superficie object itself, not a copy of its
                    // values.
                    FormularioParaCurvaDeEscurrimientoEnTramo = new FormularioParaCurvaDeEscurrimientoEnTramo(Superficie);

                    // ShowDialog blocks until the sub-form closes, so the branch below sees its
                    // final result.
                    Resultado = FormularioParaCurvaDeEscurrimientoEnTramo.ShowDialog();

                    // Any result other than Yes keeps this form visible and calls
                    // ActualizarSuperficiesAhora after the sub-form has had the Superficie.
                    if (Resultado != DialogResult.Yes)
                    {
                        Visible = true;

						ActualizarSuperficiesAhora();
					}
                    else
                    {
                        // On Yes, the sub-form's request is passed on: this form reports Yes with
                        // SeleccionandoAreaParaCurvaDeEscurrimiento and hides instead of closing.
                        DialogResult = DialogResult.Yes;

						TipoDeSeleccion = Seleccion.SeleccionandoAreaParaCurvaDeEscurrimiento;


						Visible = false;
                    }
                    
                    break;

                case 6:

                    // This follows the same pattern as column 4 and reports
                    // SeleccionandoCauceTiempoDeViajeUno on Yes.
                    FormularioParaGastoPuntualPluvialTiempoDeViajeUnoEnTramo = new FormularioParaGastoPuntualPluvialTiempoDeViajeUnoEnTramo(Superficie);

                    Resultado = FormularioParaGastoPuntualPluvialTiempoDeViajeUnoEnTramo.ShowDialog();

                    if (Resultado != DialogResult.Yes)
                    {
                        Visible = true;

						ActualizarSuperficiesAhora();
					}
                    else
                    {
                        DialogResult = DialogResult.Yes;

						TipoDeSeleccion = Seleccion.SeleccionandoCauceTiempoDeViajeUno;

						Visible = false;
                    }

                    break;

                case 8:

                    // This follows the same pattern as column 4 and reports
                    // SeleccionandoCauceTiempoDeViajeDos on Yes.
                    FormularioParaGastoPuntualPluvialTiempoDeViajeDosEnTramo = new FormularioParaGastoPuntualPluvialTiempoDeViajeDosEnTramo(Superficie);

                    Resultado = FormularioParaGastoPuntualPluvialTiempoDeViajeDosEnTramo.ShowDialog();

                    if (Resultado != DialogResult.Yes)
                    {
                        Visible = true;

						ActualizarSuperficiesAhora();
					}
                    else
                    {
                        DialogResult = DialogResult.Yes;

						TipoDeSeleccion = Seleccion.SeleccionandoCauceTiempoDeViajeDos;

						Visible = false;
                    }
                    break;

                case 10:

                    // This follows the same pattern as column 4 and reports
                    // SeleccionandoCauceTiempoDeViajeTres on Yes.
                    FormularioParaGastoPuntualPluvialTiempoDeViajeTresEnTramo = new FormularioParaGastoPuntualPluvialTiempoDeViajeTresEnTramo(Superficie);

                    Resultado = FormularioParaGastoPuntualPluvialTiempoDeViajeTresEnTramo.ShowDialog();

                    if (Resultado != DialogResult.Yes)
                    {
                        Visible = true;

						ActualizarSuperficiesAhora();
					}
                    else
                    {
                        DialogResult = DialogResult.Yes;

						TipoDeSeleccion = Seleccion.SeleccionandoCauceTiempoDeViajeTres;


						Visible = false;
                    }
                    break;

                case 16:

                    // Deletion asks first, naming the Superficie by its Id. Only a Yes answer
                    // removes the Superficie from SuperficiesAhora.
                    Resultado = MyMessageBox.Show("Superficie", "¿Realmente desea eliminar la Superficie [" + Superficie.Id + "]?", MyMessageBoxIcon.Question, MyMessageBoxButtons.YesNo);

                    if (Resultado == DialogResult.Yes)
                    {
                        SuperficiesAhora.Remove(Superficie);

                        // CellClick is detached while ActualizarSuperficiesAhora runs and
                        // reattached afterwards, so no click event raised meanwhile reaches this
                        // switch.
                        DataGridViewTR55Ahora.CellClick -= DataGridViewTR55AhoraCellClick;
                        ActualizarSuperficiesAhora();
                        DataGridViewTR55Ahora.CellClick += DataGridViewTR55AhoraCellClick;
                    }

                    // The grid is repainted whether or not the deletion was confirmed.
                    DataGridViewTR55Ahora.Invalidate();
                    break;
            }
        }

        /// <summary>
        /// Handles edits in DataGridViewTR55Ahora: area in column 1, curve value in column 3, storm
        /// type in column 13 and pond factor in column 14.
        /// </summary>
        void DataGridViewTR55AhoraCellValueChanged(object Object, DataGridViewCellEventArgs DataGridViewCellEventArgs)
        {
            if (DataGridViewCellEventArgs.RowIndex < 0) return;

            DataGridViewRow = DataGridViewTR55Ahora.Rows[DataGridViewCellEventArgs.RowIndex];

            GastoPuntualPluvialEnTramo.Superficie Superficie = DataGridViewRow.Cells[0].Tag as GastoPuntualPluvialEnTramo.Superficie;

            switch (DataGridViewCellEventArgs.ColumnIndex)
            {
                case 1:

                    if (double.TryParse(Convert.ToString(DataGridViewRow.Cells[1].Value), out double Area))
                    {
                        // The area is written only when a keystroke raised AreaPorEscritura,
                        // following the same rule as the rational grid.
                        if (AreaPorEscritura)
                        {
                            ((DataGridViewRow.Cells[2] as DataGridViewButtonCell)).Value = "...";
                            ((DataGridViewRow.Cells[2] as DataGridViewButtonCell)).ToolTipText = "";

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

                    // The value must parse and lie between 0 and 100 inclusive. For example, 100
                    // is kept, while 100.5 reverts to the Tag text.
                    if (double.TryParse(Convert.ToString(DataGridViewRow.Cells[3].Value), out double CurvaDeEscurrimientoPonderado) &&
                        (CurvaDeEscurrimientoPonderado >= 0) && (CurvaDeEscurrimientoPonderado <= 100))
                    {
                        // A typed value turns off UsarCurvaDeEscurrimientoPonderado and is stored
                        // as CurvaDeEscurrimiento. CurvaDeEscurrimientoPorEscritura is shared with
                        // the VenTChow grid, and whichever handler runs next clears it.
                        if (CurvaDeEscurrimientoPorEscritura)
                        {
                            Superficie.UsarCurvaDeEscurrimientoPonderado = false;
                            Superficie.CurvaDeEscurrimiento = CurvaDeEscurrimientoPonderado;

                            CurvaDeEscurrimientoPorEscritura = false;
                        }

                        DataGridViewRow.Cells[3].Tag = DataGridViewRow.Cells[3].Value = CurvaDeEscurrimientoPonderado.ToString("N");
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

                case 13:

                    // Column 13 shows names from TR55.NombresTiposDeTormenta, and the chosen
                    // name's position in that list is cast to TipoDeTormenta. The list order must
                    // therefore match the enum order, and a name not in the list gives IndexOf -1,
                    // which is cast as it stands.
                    int IndiceDeTipoDeTormenta = TR55.NombresTiposDeTormenta.ToList().IndexOf(Convert.ToString(DataGridViewRow.Cells[13].Value));

                    // The storm type is set on every Superficie in SuperficiesAhora, not only on
                    // this row's, so all surfaces share one storm type.
                    SuperficiesAhora.ForEach(new Action<GastoPuntualPluvialEnTramo.Superficie>(P => P.TipoDeTormenta = (TipoDeTormenta)IndiceDeTipoDeTormenta));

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

                case 14:

                    // The pond factor must lie between 0 and 1 inclusive. Unlike area and curve,
                    // it needs no keystroke flag and is written whenever it passes.
                    if (double.TryParse(Convert.ToString(DataGridViewRow.Cells[14].Value), out double FactorDeAjusteParaEstanques) &&
                        (FactorDeAjusteParaEstanques >= 0) && (FactorDeAjusteParaEstanques <= 1))
                    {
                        // The nested assignment stores the value in the Superficie first, then
                        // formats that same value for both Value and Tag. Under en-US, for
                        // example, 0.7 becomes "0.70".
                        DataGridViewRow.Cells[14].Tag = DataGridViewRow.Cells[14].Value = (Superficie.FactorDeAjusteParaEstanques = FactorDeAjusteParaEstanques).ToString("N");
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

        /// <summary>
        /// Attaches the same KeyPress filter for DataGridViewTR55Ahora, covering columns 1, 3 and
        /// 14.
        /// </summary>
        void DataGridViewTR55AhoraEditingControlShowing(object Object, DataGridViewEditingControlShowingEventArgs DataGridViewEditingControlShowingEventArgs)
        {
            // Almacenar por tecla
            DataGridViewEditingControlShowingEventArgs.Control.KeyPress += delegate (object Objectt, KeyPressEventArgs KeyPressEventArgs)
            {

                switch (DataGridViewTR55Ahora.SelectedCells[0].ColumnIndex)
                {
                    case 1:

                        if (!char.IsNumber(KeyPressEventArgs.KeyChar) && (KeyPressEventArgs.KeyChar != '.') && (KeyPressEventArgs.KeyChar != (char)8)) KeyPressEventArgs.Handled = true;

                        AreaPorEscritura = true;
                        break;

                    case 3:

                        if (!char.IsNumber(KeyPressEventArgs.KeyChar) && (KeyPressEventArgs.KeyChar != '.') && (KeyPressEventArgs.KeyChar != (char)8)) KeyPressEventArgs.Handled = true;

                        // Column 3 raises CurvaDeEscurrimientoPorEscritura, the flag read and
                        // cleared by the TR55 and VenTChow value-changed handlers.
                        CurvaDeEscurrimientoPorEscritura = true;
                        break;

                    case 14:

                        // Column 14 is filtered but sets no flag, because its value-changed case
                        // writes the Superficie without one.
                        if (!char.IsNumber(KeyPressEventArgs.KeyChar) && (KeyPressEventArgs.KeyChar != '.') && (KeyPressEventArgs.KeyChar != (char)8)) KeyPressEventArgs.Handled = true;
                        break;

                }
            };
        }

        /// <summary>
        /// A combo-box cell normally commits its choice only when the cell is left. Committing as
        /// soon as column 13 turns dirty makes CellValueChanged fire right after a storm type is
        /// picked.
        /// </summary>
        void DataGridViewTR55AhoraCurrentCellDirtyStateChanged(object Object, EventArgs EventArgs)
        {
            int ColumnIndex = DataGridViewTR55Ahora.CurrentCell.ColumnIndex;

            if (ColumnIndex < 0) return;

            switch (ColumnIndex)
            {
                case 13: if (DataGridViewTR55Ahora.IsCurrentCellDirty) DataGridViewTR55Ahora.CommitEdit(DataGridViewDataErrorContexts.Commit); break;
            }
        }

        /// <summary>
        /// Dispatches clicks in DataGridViewVenTChowAhora the same way as the TR55 grid, except
        /// that deletion sits in column 15.
        /// </summary>
        void DataGridViewVenTChowAhoraCellClick(object Object, DataGridViewCellEventArgs DataGridViewCellEventArgs)
        {
            if (DataGridViewCellEventArgs.RowIndex < 0) return;

            DataGridViewRow = DataGridViewVenTChowAhora.Rows[DataGridViewCellEventArgs.RowIndex];

            GastoPuntualPluvialEnTramo.Superficie Superficie = DataGridViewRow.Cells[0].Tag as GastoPuntualPluvialEnTramo.Superficie;

            DialogResult Resultado;

            switch (DataGridViewCellEventArgs.ColumnIndex)
            {
                case 2:

                    DialogResult = DialogResult.Yes;

                    TipoDeSeleccion = Seleccion.SeleccionandoSuperficie;

                    Close();
                    break;

                case 4:

                    FormularioParaCurvaDeEscurrimientoEnTramo = new FormularioParaCurvaDeEscurrimientoEnTramo(Superficie);

                    Resultado = FormularioParaCurvaDeEscurrimientoEnTramo.ShowDialog();

                    if (Resultado != DialogResult.Yes)
                    {
                        Visible = true;

						ActualizarSuperficiesAhora();
					}
                    else
                    {
                        DialogResult = DialogResult.Yes;

						TipoDeSeleccion = Seleccion.SeleccionandoAreaParaCurvaDeEscurrimiento;


						Visible = false;
                    }
                    break;

                case 6:

                    FormularioParaGastoPuntualPluvialTiempoDeViajeUnoEnTramo = new FormularioParaGastoPuntualPluvialTiempoDeViajeUnoEnTramo(Superficie);

                    Resultado = FormularioParaGastoPuntualPluvialTiempoDeViajeUnoEnTramo.ShowDialog();

                    if (Resultado != DialogResult.Yes)
                    {
                        Visible = true;

						ActualizarSuperficiesAhora();
					}
                    else
                    {
                        DialogResult = DialogResult.Yes;

						TipoDeSeleccion = Seleccion.SeleccionandoCauceTiempoDeViajeUno;

						Visible = false;
                    }
                    break;

                case 8:

                    FormularioParaGastoPuntualPluvialTiempoDeViajeDosEnTramo = new FormularioParaGastoPuntualPluvialTiempoDeViajeDosEnTramo(Superficie);

                    Resultado = FormularioParaGastoPuntualPluvialTiempoDeViajeDosEnTramo.ShowDialog();

                    if (Resultado != DialogResult.Yes)
                    {
                        Visible = true;

						ActualizarSuperficiesAhora();
					}
                    else
                    {
                        DialogResult = DialogResult.Yes;

						TipoDeSeleccion = Seleccion.SeleccionandoCauceTiempoDeViajeDos;

						Visible = false;
                    }
                    break;

                case 10:

                    FormularioParaGastoPuntualPluvialTiempoDeViajeTresEnTramo = new FormularioParaGastoPuntualPluvialTiempoDeViajeTresEnTramo(Superficie);

                    Resultado = FormularioParaGastoPuntualPluvialTiempoDeViajeTresEnTramo.ShowDialog();

                    if (Resultado != DialogResult.Yes)
                    {
                        Visible = true;

						ActualizarSuperficiesAhora();
					}
                    else
                    {
                        DialogResult = DialogResult.Yes;

						TipoDeSeleccion = Seleccion.SeleccionandoCauceTiempoDeViajeTres;


						Visible = false;
                    }
                    break;

                case 15:

                    // A confirmed deletion removes the Superficie from the same SuperficiesAhora
                    // list that the TR55 grid works on.
                    Resultado = MyMessageBox.Show("Superficie", "¿Realmente desea eliminar la Superficie [" + Superficie.Id + "]?", MyMessageBoxIcon.Question, MyMessageBoxButtons.YesNo);

                    if (Resultado == DialogResult.Yes)
                    {
                        SuperficiesAhora.Remove(Superficie);

                        DataGridViewVenTChowAhora.CellClick -= DataGridViewVenTChowAhoraCellClick;
                        ActualizarSuperficiesAhora();
                        DataGridViewVenTChowAhora.CellClick += DataGridViewVenTChowAhoraCellClick;
                    }

                    DataGridViewVenTChowAhora.Invalidate();
                    break;
            }
        }

        /// <summary>
        /// Handles edits in DataGridViewVenTChowAhora: area in column 1 and curve in column 3, with
        /// the same ranges, shared flags and refocus sequence as the TR55 grid. Storm type and pond
        /// factor are not handled here.
        /// </summary>
        void DataGridViewVenTChowAhoraCellValueChanged(object Object, DataGridViewCellEventArgs DataGridViewCellEventArgs)
        {
            if (DataGridViewCellEventArgs.RowIndex < 0) return;

            DataGridViewRow = DataGridViewVenTChowAhora.Rows[DataGridViewCellEventArgs.RowIndex];

            GastoPuntualPluvialEnTramo.Superficie Superficie = DataGridViewRow.Cells[0].Tag as GastoPuntualPluvialEnTramo.Superficie;

            switch (DataGridViewCellEventArgs.ColumnIndex)
            {
                case 1:

                    if (double.TryParse(Convert.ToString(DataGridViewRow.Cells[1].Value), out double Area))
                    {
                        if (AreaPorEscritura)
                        {
                            ((DataGridViewRow.Cells[2] as DataGridViewButtonCell)).Value = "...";
                            ((DataGridViewRow.Cells[2] as DataGridViewButtonCell)).ToolTipText = "";

                            Superficie.Area = Area;
                            Superficie.Point2dCollection = null;

                            AreaPorEscritura = false;
                        }

                        DataGridViewRow.Cells[1].Tag = DataGridViewRow.Cells[1].Value = Area.ToString("N");
                    }
                    else DataGridViewRow.Cells[1].Value = DataGridViewRow.Cells[1].Tag;

                    DataGridViewVenTChowAhora.CellValueChanged -= DataGridViewVenTChowAhoraCellValueChanged;
                    ActualizarSuperficiesAhora();
                    try
                    {
                        DataGridViewVenTChowAhora.CurrentCell = DataGridViewVenTChowAhora.Rows[DataGridViewCellEventArgs.RowIndex].Cells[DataGridViewCellEventArgs.ColumnIndex];
                        DataGridViewVenTChowAhora.BeginEdit(true);
                    }
                    catch (InvalidOperationException) { }
                    DataGridViewVenTChowAhora.CellValueChanged += DataGridViewVenTChowAhoraCellValueChanged;
                    break;

                case 3:

                    if (double.TryParse(Convert.ToString(DataGridViewRow.Cells[3].Value), out double CurvaDeEscurrimientoPonderado) &&
                        (CurvaDeEscurrimientoPonderado >= 0) && (CurvaDeEscurrimientoPonderado <= 100))
                    {
                        if (CurvaDeEscurrimientoPorEscritura)
                        {
                            Superficie.UsarCurvaDeEscurrimientoPonderado = false;
                            Superficie.CurvaDeEscurrimiento = CurvaDeEscurrimientoPonderado;

                            CurvaDeEscurrimientoPorEscritura = false;
                        }

                        DataGridViewRow.Cells[3].Tag = DataGridViewRow.Cells[3].Value = CurvaDeEscurrimientoPonderado.ToString("N");
                    }
                    else DataGridViewRow.Cells[3].Value = DataGridViewRow.Cells[3].Tag;

                    DataGridViewVenTChowAhora.CellValueChanged -= DataGridViewVenTChowAhoraCellValueChanged;
                    ActualizarSuperficiesAhora();
                    try
                    {
                        DataGridViewVenTChowAhora.CurrentCell = DataGridViewVenTChowAhora.Rows[DataGridViewCellEventArgs.RowIndex].Cells[DataGridViewCellEventArgs.ColumnIndex];
                        DataGridViewVenTChowAhora.BeginEdit(true);
                    }
                    catch (InvalidOperationException) { }
                    DataGridViewVenTChowAhora.CellValueChanged += DataGridViewVenTChowAhoraCellValueChanged;
                    break;
            }
        }

        /// <summary>
        /// Attaches the KeyPress filter for DataGridViewVenTChowAhora, which covers only columns 1
        /// and 3.
        /// </summary>
        void DataGridViewVenTChowAhoraEditingControlShowing(object Object, DataGridViewEditingControlShowingEventArgs DataGridViewEditingControlShowingEventArgs)
        {
            // Almacenar por tecla
            DataGridViewEditingControlShowingEventArgs.Control.KeyPress += delegate (object Objectt, KeyPressEventArgs KeyPressEventArgs)
            {

                switch (DataGridViewVenTChowAhora.SelectedCells[0].ColumnIndex)
                {
                    case 1:

                        if (!char.IsNumber(KeyPressEventArgs.KeyChar) && (KeyPressEventArgs.KeyChar != '.') && (KeyPressEventArgs.KeyChar != (char)8)) KeyPressEventArgs.Handled = true;

                        AreaPorEscritura = true;
                        break;

                    case 3:

                        if (!char.IsNumber(KeyPressEventArgs.KeyChar) && (KeyPressEventArgs.KeyChar != '.') && (KeyPressEventArgs.KeyChar != (char)8)) KeyPressEventArgs.Handled = true;

                        // This raises the same CurvaDeEscurrimientoPorEscritura flag used by the
                        // TR55 grid.
                        CurvaDeEscurrimientoPorEscritura = true;
                        break;

                }
            };
        }
	}
}
