using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using BraroMex;

namespace ZenviTo
{
    partial class FormularioParaGastoPuntualPluvialEnCuenca
    {
        /// <summary>
        /// Validates a typed area (column 1) or curve number (column 3) in the VenTChow grid,
        /// stores it in the row's Superficie when it came from the keyboard, normalizes the cell
        /// text, then rebuilds the grid and puts the user back into the same cell.
        /// </summary>
        private void DataGridViewVenTChowAhoraCellValueChanged(
            Object Object,
            DataGridViewCellEventArgs DataGridViewCellEventArgs)
        {
            // Header cells report RowIndex -1; those events have no surface behind them and are
            // ignored.
            if (DataGridViewCellEventArgs.RowIndex < 0)
                return;

            DataGridViewRow = this.DataGridViewVenTChowAhora.Rows[DataGridViewCellEventArgs.RowIndex];

            // The Superficie for the row is kept in the Tag of the first cell; `as` yields null if
            // that Tag holds something else.
            var Superficie = DataGridViewRow.Cells[0].Tag as GastoPuntualPluvialEnCuenca.Superficie;

            switch (DataGridViewCellEventArgs.ColumnIndex)
            {
                case 1:
                    {
                        double Area;

                        // Parsing uses the current culture. With a period as decimal separator,
                        // "1234.5" succeeds and "12a" fails and takes the revert branch.
                        if (double.TryParse(Convert.ToString(DataGridViewRow.Cells[1].Value), out Area))
                        {
                            // The flag is set only by the KeyPress filter on the editing control,
                            // so a value that changed without typing updates the cell text but
                            // leaves the Superficie as it was.
                            if (AreaPorEscritura)
                            {
                                // Column 2 is the button that selects the surface from a drawing;
                                // resetting its text to "..." and clearing its tooltip shows that
                                // the area now comes from typing instead.
                                var DataGridViewButtonCell = DataGridViewRow.Cells[2] as DataGridViewButtonCell;
                                DataGridViewButtonCell.Value = "...";
                                DataGridViewButtonCell.ToolTipText = "";
                                Superficie.Area = Area;
                                // Clearing the stored outline makes the typed Area the only source
                                // of the surface's size.
                                Superficie.Point2dCollection = null;
                                AreaPorEscritura = false;
                            }

                            // Both assignments receive the same formatted text. The Tag keeps the
                            // last accepted text, which the else branch restores when later input
                            // does not parse. Under en-US, 1234.5 becomes "1,234.50", which parses
                            // back to the same number.
                            DataGridViewRow.Cells[1].Tag =
                            DataGridViewRow.Cells[1].Value = Area.ToString("N");
                        }
                        else
                            DataGridViewRow.Cells[1].Value =
                            DataGridViewRow.Cells[1].Tag;

                        // The handler is detached while ActualizarSuperficiesAhora rebuilds the
                        // rows and the edited cell is made current again, so writes made during
                        // the refresh do not run this handler again. It is reattached only after
                        // BeginEdit. Changing this order lets the refresh re-enter the handler
                        // while the flags may still be set.
                        // The refresh is posted so it runs after the grid finishes changing its
                        // current cell.
                        this.BeginInvoke((MethodInvoker)(() =>
                        {
                        this.DataGridViewVenTChowAhora.CellValueChanged -= new DataGridViewCellEventHandler(DataGridViewVenTChowAhoraCellValueChanged);
                            ActualizarSuperficiesAhora();
                            this.DataGridViewVenTChowAhora.CurrentCell = this.DataGridViewVenTChowAhora.Rows[DataGridViewCellEventArgs.RowIndex].Cells[DataGridViewCellEventArgs.ColumnIndex];
                            this.DataGridViewVenTChowAhora.BeginEdit(true);
                        this.DataGridViewVenTChowAhora.CellValueChanged += new DataGridViewCellEventHandler(DataGridViewVenTChowAhoraCellValueChanged);
                        }));


                    }
                    break;

                // Column 3 accepts a curve number only from 0 to 100 inclusive; 85 is stored as
                // "85.00", while 101 or -1 fails the test and the cell falls back to its previous
                // text.
                case 3:
                    {
                        double Curva;

                        if (double.TryParse(Convert.ToString(DataGridViewRow.Cells[3].Value), out Curva) && Curva >= 0 && Curva <= 100)
                        {
                            if (CurvaDeEscurrimientoPorEscritura)
                            {
                                // A typed curve number replaces the weighted one, so the weighted
                                // flag is turned off before the value is stored.
                                Superficie.UsarCurvaDeEscurrimientoPonderado = false;
                                Superficie.CurvaDeEscurrimiento = Curva;
                                CurvaDeEscurrimientoPorEscritura = false;
                            }

                            DataGridViewRow.Cells[3].Tag =
                            DataGridViewRow.Cells[3].Value = Curva.ToString("N");
                        }
                        else
                            DataGridViewRow.Cells[3].Value =
                            DataGridViewRow.Cells[3].Tag;

                        // Same detach, rebuild and reattach sequence as the area column, but run
                        // at once instead of being posted.
                        this.DataGridViewVenTChowAhora.CellValueChanged -= new DataGridViewCellEventHandler(DataGridViewVenTChowAhoraCellValueChanged);
                            ActualizarSuperficiesAhora();
                            // Moving the current cell or starting an edit from inside a
                            // CellValueChanged handler can throw InvalidOperationException;
                            // catching it here lets the code continue to the reattach below, so
                            // the handler is not left unsubscribed.
                            try
                            {
                                // RowIndex and ColumnIndex come from the original event, so after
                                // the rebuild this selects whatever row now sits at that position.
                                this.DataGridViewVenTChowAhora.CurrentCell = this.DataGridViewVenTChowAhora.Rows[DataGridViewCellEventArgs.RowIndex].Cells[DataGridViewCellEventArgs.ColumnIndex];
                                this.DataGridViewVenTChowAhora.BeginEdit(true);
                            }
                            catch (InvalidOperationException) { }
                        this.DataGridViewVenTChowAhora.CellValueChanged += new DataGridViewCellEventHandler(DataGridViewVenTChowAhoraCellValueChanged);
                    }
                    break;
            }
        }

        /// <summary>
        /// Runs each time the VenTChow grid shows an editing control and attaches a key filter that
        /// also marks which value the user is typing.
        /// </summary>
        private void DataGridViewVenTChowAhoraEditingControlShowing(
            Object Object,
            DataGridViewEditingControlShowingEventArgs DataGridViewEditingControlShowingEventArgs)
        {
            // The lambda is added to the editing control the grid hands out for this edit; it
            // reads the column at the moment of each key press, not when it was attached.
            DataGridViewEditingControlShowingEventArgs.Control.KeyPress += new KeyPressEventHandler((Objectt, KeyPressEventArgs) =>
            {
                // The column is taken from the first selected cell, which during an edit is the
                // cell being edited in single-cell selection.
                switch (this.DataGridViewVenTChowAhora.SelectedCells[0].ColumnIndex)
                {
                    case 1:
                        // Only numeric characters, the period and backspace (char 8) pass; any
                        // other key is marked Handled and never reaches the text box. Typing
                        // "-12,5a" leaves "125", so negative values and commas cannot be typed.
                        if (!Char.IsNumber(KeyPressEventArgs.KeyChar) && KeyPressEventArgs.KeyChar != '.' && KeyPressEventArgs.KeyChar != (char)8)
                            KeyPressEventArgs.Handled = true;
                        // The flag is set on every key press in this column, including rejected
                        // ones, and stays set until CellValueChanged accepts a parsed area and
                        // clears it.
                        AreaPorEscritura = true;
                        break;
                    case 3:
                        if (!Char.IsNumber(KeyPressEventArgs.KeyChar) && KeyPressEventArgs.KeyChar != '.' && KeyPressEventArgs.KeyChar != (char)8)
                            KeyPressEventArgs.Handled = true;
                        // Marks the curve number as typed so the next accepted value in column 3
                        // is written into the Superficie.
                        CurvaDeEscurrimientoPorEscritura = true;
                        break;
                }
            });
        }

        /// <summary>
        /// Dispatches button-column clicks in the HUT grid: column 2 ends this form to pick a
        /// surface, columns 4, 6, 8 and 10 open a sub-dialog for the row's surface, and column 14
        /// deletes it.
        /// </summary>
        private void DataGridViewHUTAhoraCellClick(
            Object Object,
            DataGridViewCellEventArgs DataGridViewCellEventArgs)
        {
            // Clicks on the header row (RowIndex -1) are ignored.
            if (DataGridViewCellEventArgs.RowIndex < 0)
                return;

            DataGridViewRow = this.DataGridViewHUTAhora.Rows[DataGridViewCellEventArgs.RowIndex];

            var Superficie = DataGridViewRow.Cells[0].Tag as GastoPuntualPluvialEnCuenca.Superficie;

            switch (DataGridViewCellEventArgs.ColumnIndex)
            {
                case 2:
                    {
                        // Setting DialogResult to Yes and recording TipoDeSeleccion tells the
                        // caller what to do next; if this form was shown with ShowDialog,
                        // assigning DialogResult also ends it, and Close is called in any case.
                        this.DialogResult = DialogResult.Yes;
                        this.TipoDeSeleccion = Seleccion.SeleccionandoSuperficie;
                        this.Close();
                    }
                    break;

                case 4:
                    {
                        // A new curve-number dialog is built for the clicked surface on every
                        // click and kept in the form's field.
                        this.FormularioParaCurvaDeEscurrimientoEnCuenca =
                            new FormularioParaCurvaDeEscurrimientoEnCuenca(Superficie);
                        // Any result other than Yes returns to this form: it is made visible and
                        // the rows are rebuilt from SuperficiesAhora so they show the surface's
                        // current values.
                        if (this.FormularioParaCurvaDeEscurrimientoEnCuenca.ShowDialog() != DialogResult.Yes)
                        {
                            this.Visible = true;
                            ActualizarSuperficiesAhora();
                        }
                        else
                        {
                            // A Yes from the sub-dialog means a selection is needed: this form
                            // records SeleccionandoAreaParaCurvaDeEscurrimiento and hides instead
                            // of closing.
                            this.DialogResult = DialogResult.Yes;
                            this.TipoDeSeleccion = Seleccion.SeleccionandoAreaParaCurvaDeEscurrimiento;
                            this.Visible = false;
                        }
                    }
                    break;

                case 6:
                    {
                        // Column 6 opens the first travel-time dialog for the surface, with the
                        // same two outcomes as column 4 but recording
                        // SeleccionandoCauceTiempoDeViajeUno.
                        this.FormularioParaGastoPuntualPluvialTiempoDeViajeUnoEnCuenca =
                            new FormularioParaGastoPuntualPluvialTiempoDeViajeUnoEnCuenca(Superficie);
                            if (this.FormularioParaGastoPuntualPluvialTiempoDeViajeUnoEnCuenca.ShowDialog() != DialogResult.Yes)
                            {
                                this.Visible = true;
                                ActualizarSuperficiesAhora();
                            }
                            else
                            {
                                this.DialogResult = DialogResult.Yes;
                                this.TipoDeSeleccion = Seleccion.SeleccionandoCauceTiempoDeViajeUno;
                                this.Visible = false;
                            }
                        }
                    break;

                case 8:
                    {
                        // Column 8 does the same with the second travel-time dialog and
                        // SeleccionandoCauceTiempoDeViajeDos.
                        this.FormularioParaGastoPuntualPluvialTiempoDeViajeDosEnCuenca =
                            new FormularioParaGastoPuntualPluvialTiempoDeViajeDosEnCuenca(Superficie);
                            if (this.FormularioParaGastoPuntualPluvialTiempoDeViajeDosEnCuenca.ShowDialog() != DialogResult.Yes)
                            {
                                this.Visible = true;
                                ActualizarSuperficiesAhora();
                            }
                            else
                            {
                                this.DialogResult = DialogResult.Yes;
                                this.TipoDeSeleccion = Seleccion.SeleccionandoCauceTiempoDeViajeDos;
                                this.Visible = false;
                            }
                        }
                    break;

                case 10:
                    {
                        // Column 10 does the same with the third travel-time dialog and
                        // SeleccionandoCauceTiempoDeViajeTres.
                        this.FormularioParaGastoPuntualPluvialTiempoDeViajeTresEnCuenca =
                            new FormularioParaGastoPuntualPluvialTiempoDeViajeTresEnCuenca(Superficie);
                            if (this.FormularioParaGastoPuntualPluvialTiempoDeViajeTresEnCuenca.ShowDialog() != DialogResult.Yes)
                            {
                                this.Visible = true;
                                ActualizarSuperficiesAhora();
                            }
                            else
                            {
                                this.DialogResult = DialogResult.Yes;
                                this.TipoDeSeleccion = Seleccion.SeleccionandoCauceTiempoDeViajeTres;
                                this.Visible = false;
                            }
                        }
                    break;

                // Column 14 asks for confirmation, naming the surface by its Id, before anything
                // is removed.
                case 14:
                    {
                        var DialogResult =
                        MyMessageBox.Show(
                            "Superficie",
                            "¿Realmente desea eliminar la Superficie [" + Superficie.Id + "]?",
                            MyMessageBoxIcon.Question,
                            MyMessageBoxButtons.YesNo);
                        if (DialogResult == DialogResult.Yes)
                        {
                            // The surface leaves SuperficiesAhora first, so the rebuild that
                            // follows no longer creates its row. The click handler is unsubscribed
                            // around the rebuild so it cannot run while the rows are being
                            // replaced.
                            SuperficiesAhora.Remove(Superficie);
                            this.DataGridViewHUTAhora.CellClick -= new DataGridViewCellEventHandler(DataGridViewHUTAhoraCellClick);
                                ActualizarSuperficiesAhora();
                            this.DataGridViewHUTAhora.CellClick += new DataGridViewCellEventHandler(DataGridViewHUTAhoraCellClick);
                        }

                        // Repaints the grid whether or not the user confirmed, so the clicked
                        // button cell is redrawn.
                        this.DataGridViewHUTAhora.Invalidate();
                    }
                    break;
            }
        }

        /// <summary>
        /// Same validation as the VenTChow grid for the HUT grid: area in column 1, curve number
        /// from 0 to 100 in column 3, stored only when typed, formatted with "N" and reverted from
        /// the cell Tag on bad input.
        /// </summary>
        private void DataGridViewHUTAhoraCellValueChanged(
            Object Object,
            DataGridViewCellEventArgs DataGridViewCellEventArgs)
        {
            if (DataGridViewCellEventArgs.RowIndex < 0)
                return;

            DataGridViewRow = this.DataGridViewHUTAhora.Rows[DataGridViewCellEventArgs.RowIndex];

            var Superficie = DataGridViewRow.Cells[0].Tag as GastoPuntualPluvialEnCuenca.Superficie;

            switch (DataGridViewCellEventArgs.ColumnIndex)
            {
                case 1:
                    {
                        double Area;

                        // A failed parse, such as an empty cell, restores the last accepted text
                        // kept in the Tag.
                        if (double.TryParse(Convert.ToString(DataGridViewRow.Cells[1].Value), out Area))
                        {
                            if (AreaPorEscritura)
                            {
                                var DataGridViewButtonCell = DataGridViewRow.Cells[2] as DataGridViewButtonCell;
                                DataGridViewButtonCell.Value = "...";
                                DataGridViewButtonCell.ToolTipText = "";
                                // The typed area replaces the drawn outline, which is why
                                // Point2dCollection is cleared and the selection button is reset
                                // to "...".
                                Superficie.Area = Area;
                                Superficie.Point2dCollection = null;
                                AreaPorEscritura = false;
                            }

                            DataGridViewRow.Cells[1].Tag =
                            DataGridViewRow.Cells[1].Value = Area.ToString("N");
                        }
                        else
                            DataGridViewRow.Cells[1].Value =
                            DataGridViewRow.Cells[1].Tag;

                        // The handler is detached, the grid rebuilt and the edit reopened
                        // synchronously; the try block keeps a refused cell move from skipping the
                        // reattach.
                        this.DataGridViewHUTAhora.CellValueChanged -= new DataGridViewCellEventHandler(DataGridViewHUTAhoraCellValueChanged);
                            ActualizarSuperficiesAhora();
                            try
                            {
                                this.DataGridViewHUTAhora.CurrentCell = 
                                this.DataGridViewHUTAhora.Rows[DataGridViewCellEventArgs.RowIndex].Cells[DataGridViewCellEventArgs.ColumnIndex];
                                this.DataGridViewHUTAhora.BeginEdit(true);
                            }
                            catch (InvalidOperationException) { }
                        this.DataGridViewHUTAhora.CellValueChanged += new DataGridViewCellEventHandler(DataGridViewHUTAhoraCellValueChanged);
                    }
                    break;

                case 3:
                    {
                        double Curva;

                        // The same 0 to 100 bound as the VenTChow grid; 100 is accepted and 100.5
                        // is rejected.
                        if(double.TryParse(Convert.ToString(DataGridViewRow.Cells[3].Value), out Curva) && Curva >= 0 && Curva <= 100)
                        {
                            if (CurvaDeEscurrimientoPorEscritura)
                            {
                                // A typed value turns off the weighted curve number before it is
                                // stored.
                                Superficie.UsarCurvaDeEscurrimientoPonderado = false;
                                Superficie.CurvaDeEscurrimiento = Curva;
                                CurvaDeEscurrimientoPorEscritura = false;
                            }

                            DataGridViewRow.Cells[3].Tag =
                            DataGridViewRow.Cells[3].Value = Curva.ToString("N");
                        }
                        else
                            DataGridViewRow.Cells[3].Value =
                            DataGridViewRow.Cells[3].Tag;

                        this.DataGridViewHUTAhora.CellValueChanged -= new DataGridViewCellEventHandler(DataGridViewHUTAhoraCellValueChanged);
                            ActualizarSuperficiesAhora();
                            try
                            {
                                this.DataGridViewHUTAhora.CurrentCell = this.DataGridViewHUTAhora.Rows[DataGridViewCellEventArgs.RowIndex].Cells[DataGridViewCellEventArgs.ColumnIndex];
                                this.DataGridViewHUTAhora.BeginEdit(true);
                            }
                            catch (InvalidOperationException) { }
                        this.DataGridViewHUTAhora.CellValueChanged += new DataGridViewCellEventHandler(DataGridViewHUTAhoraCellValueChanged);
                    }
                    break;
            }
        }

        /// <summary>
        /// Key filter and typing flags for the HUT grid, identical to the VenTChow one: digits,
        /// period and backspace pass, and any key press in column 1 or 3 sets the matching flag.
        /// </summary>
        private void DataGridViewHUTAhoraEditingControlShowing(
            Object Object,
            DataGridViewEditingControlShowingEventArgs DataGridViewEditingControlShowingEventArgs)
        {
            DataGridViewEditingControlShowingEventArgs.Control.KeyPress += new KeyPressEventHandler((Objectt, KeyPressEventArgs) =>
            {
                switch (this.DataGridViewHUTAhora.SelectedCells[0].ColumnIndex)
                {
                    case 1:
                        if (!Char.IsNumber(KeyPressEventArgs.KeyChar) && KeyPressEventArgs.KeyChar != '.' && KeyPressEventArgs.KeyChar != (char)8)
                            KeyPressEventArgs.Handled = true;
                        AreaPorEscritura = true;
                        break;
                    case 3:
                        if (!Char.IsNumber(KeyPressEventArgs.KeyChar) && KeyPressEventArgs.KeyChar != '.' && KeyPressEventArgs.KeyChar != (char)8)
                            KeyPressEventArgs.Handled = true;
                        CurvaDeEscurrimientoPorEscritura = true;
                        break;
                }
            });
        }

        /// <summary>
        /// Adds a new surface to SuperficiesAhora and rebuilds the "now" grids.
        /// </summary>
        private void ButtonAgregarSuperficieAhoraClick(
            Object Object,
            EventArgs EventArgs)
        {
            // The Id comes from GenerarId applied to DataGridViewRacionalAhora, and the new
            // Superficie is tied to this form's GastoPuntualPluvialEnCuenca.
            this.SuperficiesAhora.Add(new GastoPuntualPluvialEnCuenca.Superficie(this.GastoPuntualPluvialEnCuenca, GenerarId((DataGridView)this.DataGridViewRacionalAhora)));

            // With two or more surfaces, the new one copies the storm-type index of the first, so
            // surfaces added later match the first one. With a single surface, the one just added,
            // it keeps the index its constructor gave it.
            if (SuperficiesAhora.Count > 1)
                SuperficiesAhora.Last().IndiceDeTipoDeTormenta = SuperficiesAhora.First().IndiceDeTipoDeTormenta;

            // Rebuilding after the add makes the new surface appear as a row.
            ActualizarSuperficiesAhora();
        }

        /// <summary>
        /// Button-column clicks in the rational-method grid for SuperficiesAntes. It follows the
        /// HUT grid's layout, but column 4 opens the runoff-coefficient dialog and refreshes use
        /// ActualizarSuperficiesAntes.
        /// </summary>
        private void DataGridViewRacionalAntesCellClick(
            Object Object,
            DataGridViewCellEventArgs DataGridViewCellEventArgs)
        {
            if (DataGridViewCellEventArgs.RowIndex < 0)
                return;

            DataGridViewRow = this.DataGridViewRacionalAntes.Rows[DataGridViewCellEventArgs.RowIndex];

            var Superficie = DataGridViewRow.Cells[0].Tag as GastoPuntualPluvialEnCuenca.Superficie;

            switch (DataGridViewCellEventArgs.ColumnIndex)
            {
                case 2:
                    {
                        this.DialogResult = DialogResult.Yes;
                        this.TipoDeSeleccion = Seleccion.SeleccionandoSuperficie;
                        this.Close();
                    }
                    break;

                case 4:
                    {
                        // The coefficient dialog receives the clicked surface. A Yes result hides
                        // this form and records SeleccionandoAreaParaCoeficienteDeEscurrimiento;
                        // anything else shows it again and rebuilds the rows.
                        this.FormularioParaCoeficienteDeEscurrimientoEnCuenca =
                            new FormularioParaCoeficienteDeEscurrimientoEnCuenca(Superficie);
                        if (this.FormularioParaCoeficienteDeEscurrimientoEnCuenca.ShowDialog() != DialogResult.Yes)
                        {
                            this.Visible = true;
                            ActualizarSuperficiesAntes();
                        }
                        else
                        {
                            this.DialogResult = DialogResult.Yes;
                            this.TipoDeSeleccion = Seleccion.SeleccionandoAreaParaCoeficienteDeEscurrimiento;
                            this.Visible = false;
                        }
                    }
                    break;

                case 6:
                    {
                        // Columns 6, 8 and 10 open the first, second and third travel-time
                        // dialogs, exactly as in the HUT grid but refreshing the SuperficiesAntes
                        // rows.
                        this.FormularioParaGastoPuntualPluvialTiempoDeViajeUnoEnCuenca =
                            new FormularioParaGastoPuntualPluvialTiempoDeViajeUnoEnCuenca(Superficie);
                        if (this.FormularioParaGastoPuntualPluvialTiempoDeViajeUnoEnCuenca.ShowDialog() != DialogResult.Yes)
                        {
                            this.Visible = true;
                            ActualizarSuperficiesAntes();
                        }
                        else
                        {
                            this.DialogResult = DialogResult.Yes;
                            this.TipoDeSeleccion = Seleccion.SeleccionandoCauceTiempoDeViajeUno;
                            this.Visible = false;
                        }
                    }
                    break;

                case 8:
                    {
                        this.FormularioParaGastoPuntualPluvialTiempoDeViajeDosEnCuenca =
                            new FormularioParaGastoPuntualPluvialTiempoDeViajeDosEnCuenca(Superficie);
                        if (this.FormularioParaGastoPuntualPluvialTiempoDeViajeDosEnCuenca.ShowDialog() != DialogResult.Yes)
                        {
                            this.Visible = true;
                            ActualizarSuperficiesAntes();
                        }
                        else
                        {
                            this.DialogResult = DialogResult.Yes;
                            this.TipoDeSeleccion = Seleccion.SeleccionandoCauceTiempoDeViajeDos;
                            this.Visible = false;
                        }
                    }
                    break;

                case 10:
                    {
                        this.FormularioParaGastoPuntualPluvialTiempoDeViajeTresEnCuenca =
                            new FormularioParaGastoPuntualPluvialTiempoDeViajeTresEnCuenca(Superficie);
                        if (this.FormularioParaGastoPuntualPluvialTiempoDeViajeTresEnCuenca.ShowDialog() != DialogResult.Yes)
                        {
                            this.Visible = true;
                            ActualizarSuperficiesAntes();
                        }
                        else
                        {
                            this.DialogResult = DialogResult.Yes;
                            this.TipoDeSeleccion = Seleccion.SeleccionandoCauceTiempoDeViajeTres;
                            this.Visible = false;
                        }
                    }
                    break;

                // Column 14 deletes from SuperficiesAntes after a Yes answer, with the click
                // handler detached during the rebuild.
                case 14:
                    {
                        var DialogResult =
                        MyMessageBox.Show(
                            "Superficie",
                            "¿Realmente desea eliminar la Superficie [" + Superficie.Id + "]?",
                            MyMessageBoxIcon.Question,
                            MyMessageBoxButtons.YesNo);
                        if (DialogResult == DialogResult.Yes)
                        {
                            SuperficiesAntes.Remove(Superficie);
                            this.DataGridViewRacionalAntes.CellClick -= new DataGridViewCellEventHandler(DataGridViewRacionalAntesCellClick);
                                ActualizarSuperficiesAntes();
                            this.DataGridViewRacionalAntes.CellClick += new DataGridViewCellEventHandler(DataGridViewRacionalAntesCellClick);
                        }

                        // The grid is repainted in both outcomes of the confirmation.
                        this.DataGridViewRacionalAntes.Invalidate();
                    }
                    break;
            }
        }

        /// <summary>
        /// Validates the rational-method grid: area in column 1 as in the other grids, and in
        /// column 3 a runoff coefficient limited to the range 0 to 1 instead of a curve number.
        /// </summary>
        private void DataGridViewRacionalAntesCellValueChanged(
            Object Object,
            DataGridViewCellEventArgs DataGridViewCellEventArgs)
        {
            if (DataGridViewCellEventArgs.RowIndex < 0)
                return;

            DataGridViewRow = this.DataGridViewRacionalAntes.Rows[DataGridViewCellEventArgs.RowIndex];

            var Superficie = DataGridViewRow.Cells[0].Tag as GastoPuntualPluvialEnCuenca.Superficie;

            switch (DataGridViewCellEventArgs.ColumnIndex)
            {
                case 1:
                    {
                        double Area;

                        // Parsing follows the current culture; text that does not parse brings
                        // back the value stored in the cell Tag.
                        if (double.TryParse(Convert.ToString(DataGridViewRow.Cells[1].Value), out Area))
                        {
                            if (AreaPorEscritura)
                            {
                                var DataGridViewButtonCell = DataGridViewRow.Cells[2] as DataGridViewButtonCell;
                                DataGridViewButtonCell.Value = "...";
                                DataGridViewButtonCell.ToolTipText = "";
                                // A typed area is stored and the drawn outline is dropped, as in
                                // the other grids.
                                Superficie.Area = Area;
                                Superficie.Point2dCollection = null;
                                AreaPorEscritura = false;
                            }

                            DataGridViewRow.Cells[1].Tag =
                            DataGridViewRow.Cells[1].Value = Area.ToString("N");
                        }
                        else
                            DataGridViewRow.Cells[1].Value =
                            DataGridViewRow.Cells[1].Tag;

                        // Detach, rebuild SuperficiesAntes rows, reopen the edited cell, reattach;
                        // InvalidOperationException from the cell move is caught so the reattach
                        // still runs.
                        this.DataGridViewRacionalAntes.CellValueChanged -= new DataGridViewCellEventHandler(DataGridViewRacionalAntesCellValueChanged);
                            ActualizarSuperficiesAntes();
                            try
                            {
                                this.DataGridViewRacionalAntes.CurrentCell = 
                                this.DataGridViewRacionalAntes.Rows[DataGridViewCellEventArgs.RowIndex].Cells[DataGridViewCellEventArgs.ColumnIndex];
                                this.DataGridViewRacionalAntes.BeginEdit(true);
                            }
                            catch (InvalidOperationException) { }
                        this.DataGridViewRacionalAntes.CellValueChanged += new DataGridViewCellEventHandler(DataGridViewRacionalAntesCellValueChanged);
                    }
                    break;

                case 3:
                    {
                        double Curva;

                        // The local named Curva holds the coefficient here. 0.35 is accepted and
                        // shown as "0.35", while 1.2 fails the upper bound and the cell reverts.
                        if (double.TryParse(Convert.ToString(DataGridViewRow.Cells[3].Value), out Curva) && Curva >= 0 && Curva <= 1)
                        {
                            if (CoeficienteDeEscurrimientoPorEscritura)
                            {
                                // A typed coefficient turns off the weighted coefficient before it
                                // is stored.
                                Superficie.UsarCoeficienteDeEscurrimientoPonderado = false;
                                Superficie.CoeficienteDeEscurrimiento = Curva;
                                CoeficienteDeEscurrimientoPorEscritura = false;
                            }

                            // The formatted text becomes both the displayed value and the fallback
                            // for the next rejected entry.
                            DataGridViewRow.Cells[3].Tag =
                            DataGridViewRow.Cells[3].Value = Curva.ToString("N");
                        }
                        else
                            DataGridViewRow.Cells[3].Value =
                            DataGridViewRow.Cells[3].Tag;

                        // Same synchronous refresh sequence as the area column of this grid.
                        this.DataGridViewRacionalAntes.CellValueChanged -= new DataGridViewCellEventHandler(DataGridViewRacionalAntesCellValueChanged);
                            ActualizarSuperficiesAntes();
                            try
                            {
                                this.DataGridViewRacionalAntes.CurrentCell = 
                                this.DataGridViewRacionalAntes.Rows[DataGridViewCellEventArgs.RowIndex].Cells[DataGridViewCellEventArgs.ColumnIndex];
                                this.DataGridViewRacionalAntes.BeginEdit(true);
                            }
                            catch (InvalidOperationException) { }
                        this.DataGridViewRacionalAntes.CellValueChanged += new DataGridViewCellEventHandler(DataGridViewRacionalAntesCellValueChanged);
                    }
                    break;
            }
        }

        /// <summary>
        /// Key filter for the rational-method grid. Column 1 marks the area as typed, and column 3
        /// sets CoeficienteDeEscurrimientoPorEscritura instead of the curve-number flag.
        /// </summary>
        private void DataGridViewRacionalAntesEditingControlShowing(
            Object Object,
            DataGridViewEditingControlShowingEventArgs DataGridViewEditingControlShowingEventArgs)
        {
            DataGridViewEditingControlShowingEventArgs.Control.KeyPress += new KeyPressEventHandler((Objectt, KeyPressEventArgs) =>
            {
                switch (this.DataGridViewRacionalAntes.SelectedCells[0].ColumnIndex)
                {
                    case 1:
                        // Digits, the period and backspace pass, and every other key is swallowed,
                        // so a coefficient like ".5" can be typed but "-0.5" cannot.
                        if (!Char.IsNumber(KeyPressEventArgs.KeyChar) && KeyPressEventArgs.KeyChar != '.' && KeyPressEventArgs.KeyChar != (char)8)
                            KeyPressEventArgs.Handled = true;
                        AreaPorEscritura = true;
                        break;
                    case 3:
                        if (!Char.IsNumber(KeyPressEventArgs.KeyChar) && KeyPressEventArgs.KeyChar != '.' && KeyPressEventArgs.KeyChar != (char)8)
                            KeyPressEventArgs.Handled = true;
                        // Set on every key press in column 3 and cleared by CellValueChanged only
                        // when the coefficient parses and lies within 0 to 1.
                        CoeficienteDeEscurrimientoPorEscritura = true;
                        break;
                }
            });
        }

        /// <summary>
        /// Button-column clicks in the TR-55 grid for SuperficiesAntes. Columns 2 to 10 behave like
        /// the HUT grid, with ActualizarSuperficiesAntes for refreshes, and deletion is on column
        /// 16.
        /// </summary>
        private void DataGridViewTR55AntesCellClick(
            Object Object,
            DataGridViewCellEventArgs DataGridViewCellEventArgs)
        {
            if (DataGridViewCellEventArgs.RowIndex < 0)
                return;

            DataGridViewRow = this.DataGridViewTR55Antes.Rows[DataGridViewCellEventArgs.RowIndex];

            var Superficie = DataGridViewRow.Cells[0].Tag as GastoPuntualPluvialEnCuenca.Superficie;

            switch (DataGridViewCellEventArgs.ColumnIndex)
            {
                case 2:
                    {
                        this.DialogResult = DialogResult.Yes;
                        this.TipoDeSeleccion = Seleccion.SeleccionandoSuperficie;
                        this.Close();
                    }
                    break;

                case 4:
                    {
                        // Column 4 opens the curve-number dialog for the surface. Yes hides this
                        // form and records SeleccionandoAreaParaCurvaDeEscurrimiento; any other
                        // result shows it again and rebuilds the rows.
                        this.FormularioParaCurvaDeEscurrimientoEnCuenca =
                            new FormularioParaCurvaDeEscurrimientoEnCuenca(Superficie);
                        if (this.FormularioParaCurvaDeEscurrimientoEnCuenca.ShowDialog() != DialogResult.Yes)
                        {
                            this.Visible = true;
                            ActualizarSuperficiesAntes();
                        }
                        else
                        {
                            this.DialogResult = DialogResult.Yes;
                            this.TipoDeSeleccion = Seleccion.SeleccionandoAreaParaCurvaDeEscurrimiento;
                            this.Visible = false;
                        }
                    }
                    break;

                case 6:
                    {
                        // Columns 6, 8 and 10 open the three travel-time dialogs with the same
                        // show-or-hide outcomes.
                        this.FormularioParaGastoPuntualPluvialTiempoDeViajeUnoEnCuenca =
                            new FormularioParaGastoPuntualPluvialTiempoDeViajeUnoEnCuenca(Superficie);
                        if (this.FormularioParaGastoPuntualPluvialTiempoDeViajeUnoEnCuenca.ShowDialog() != DialogResult.Yes)
                        {
                            this.Visible = true;
                            ActualizarSuperficiesAntes();
                        }
                        else
                        {
                            this.DialogResult = DialogResult.Yes;
                            this.TipoDeSeleccion = Seleccion.SeleccionandoCauceTiempoDeViajeUno;
                            this.Visible = false;
                        }
                    }
                    break;

                case 8:
                    {
                        this.FormularioParaGastoPuntualPluvialTiempoDeViajeDosEnCuenca =
                            new FormularioParaGastoPuntualPluvialTiempoDeViajeDosEnCuenca(Superficie);
                        if (this.FormularioParaGastoPuntualPluvialTiempoDeViajeDosEnCuenca.ShowDialog() != DialogResult.Yes)
                        {
                            this.Visible = true;
                            ActualizarSuperficiesAntes();
                        }
                        else
                        {
                            this.DialogResult = DialogResult.Yes;
                            this.TipoDeSeleccion = Seleccion.SeleccionandoCauceTiempoDeViajeDos;
                            this.Visible = false;
                        }
                    }
                    break;

                case 10:
                    {
                        this.FormularioParaGastoPuntualPluvialTiempoDeViajeTresEnCuenca =
                            new FormularioParaGastoPuntualPluvialTiempoDeViajeTresEnCuenca(Superficie);
                        if (this.FormularioParaGastoPuntualPluvialTiempoDeViajeTresEnCuenca.ShowDialog() != DialogResult.Yes)
                        {
                            this.Visible = true;
                            ActualizarSuperficiesAntes();
                        }
                        else
                        {
                            this.DialogResult = DialogResult.Yes;
                            this.TipoDeSeleccion = Seleccion.SeleccionandoCauceTiempoDeViajeTres;
                            this.Visible = false;
                        }
                    }
                    break;

                // In this grid the delete button is column 16; after a Yes answer the surface is
                // removed from SuperficiesAntes and the rows are rebuilt with this click handler
                // detached.
                case 16:
                    {
                        var DialogResult =
                        MyMessageBox.Show(
                            "Superficie",
                            "¿Realmente desea eliminar la Superficie [" + Superficie.Id + "]?",
                            MyMessageBoxIcon.Question,
                            MyMessageBoxButtons.YesNo);
                        if (DialogResult == DialogResult.Yes)
                        {
                            SuperficiesAntes.Remove(Superficie);
                            this.DataGridViewTR55Antes.CellClick -= new DataGridViewCellEventHandler(DataGridViewTR55AntesCellClick);
                                ActualizarSuperficiesAntes();
                            this.DataGridViewTR55Antes.CellClick += new DataGridViewCellEventHandler(DataGridViewTR55AntesCellClick);
                        }

                        // Repaints the TR-55 grid whether or not the surface was deleted.
                        this.DataGridViewTR55Antes.Invalidate();
                    }
                    break;
            }
        }
    }
}
