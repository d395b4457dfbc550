/*
 * Handles the "before" surface grids (TR55, VenTChow and HUT) of the point storm-flow dialog, plus
 * adding surfaces, accepting and disposing. Each grid row carries its Superficie object in the Tag
 * of column 0, and each editable cell keeps its last accepted text in its own Tag so bad input can
 * be rolled back. The KeyPress filters installed by the EditingControlShowing handlers set
 * AreaPorEscritura or CurvaDeEscurrimientoPorEscritura; the CellValueChanged handlers read and
 * clear those flags to tell typed values from values the code writes. Cell clicks open helper
 * dialogs or hide or close this form with TipoDeSeleccion set, and accepting validates both
 * surface lists before copying them into GastoPuntualPluvialEnTramo.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Autodesk.AutoCAD.Geometry;
using BraroMex;

namespace ZenviTo
{
	internal partial class FormularioParaGastoPuntualPluvialEnTramo : Form
	{
		#region TR55

		/// <summary>
		/// Parses and validates a committed edit in the TR55 grid, writes it to the row's
		/// Superficie, then rebuilds the grid through ActualizarSuperficiesAntes and puts the caret
		/// back in the edited cell. Columns 1, 3, 13 and 14 are handled here; edits in other
		/// columns change nothing.
		/// </summary>
		void DataGridViewTR55AntesCellValueChanged(object Object, DataGridViewCellEventArgs DataGridViewCellEventArgs)
		{
			// Header-row notifications have RowIndex -1 and carry no surface.
			if (DataGridViewCellEventArgs.RowIndex < 0)
				return;

			// DataGridViewRow is a form field shared by every handler here, so it always points at
			// the row touched most recently.
			DataGridViewRow = DataGridViewTR55Antes.Rows[DataGridViewCellEventArgs.RowIndex];
			var Superficie = DataGridViewRow.Cells[0].Tag as GastoPuntualPluvialEnTramo.Superficie;

			switch (DataGridViewCellEventArgs.ColumnIndex)
			{
				case 1:
					// Valid text is stored back formatted with "N", which adds group separators
					// and two decimals in the current culture (1234.5 becomes "1,234.50" under
					// en-US); that text still parses on the next edit because double.TryParse
					// accepts thousands separators by default.
					if (double.TryParse(Convert.ToString(DataGridViewRow.Cells[1].Value), out var Area))
					{
						// The flag is only true when the user typed in the cell, so a value
						// written by code only gets reformatted and the surface is left as it is.
						if (AreaPorEscritura)
						{
							(DataGridViewRow.Cells[2] as DataGridViewButtonCell).Value = "...";
							(DataGridViewRow.Cells[2] as DataGridViewButtonCell).ToolTipText = "";
							// A typed area replaces one taken from a drawing: the point collection
							// is dropped and the selection button in column 2 goes back to "...".
							Superficie.Area = Area;
							Superficie.Point2dCollection = null;
							AreaPorEscritura = false;
						}

						DataGridViewRow.Cells[1].Tag = DataGridViewRow.Cells[1].Value = Area.ToString("N");
					}
					else
						DataGridViewRow.Cells[1].Value = DataGridViewRow.Cells[1].Tag;

					// The handler is detached while the grid is rebuilt because
					// ActualizarSuperficiesAntes rewrites cell values, which would otherwise raise
					// this event again for each of them.
					DataGridViewTR55Antes.CellValueChanged -= new DataGridViewCellEventHandler(DataGridViewTR55AntesCellValueChanged);
					ActualizarSuperficiesAntes();
					try
					{
						// Moving the current cell during a value-change notification can throw
						// InvalidOperationException; that case is ignored and the user simply has
						// to click the cell again.
						DataGridViewTR55Antes.CurrentCell = DataGridViewTR55Antes.Rows[DataGridViewCellEventArgs.RowIndex].Cells[DataGridViewCellEventArgs.ColumnIndex];
						// BeginEdit(true) reopens the editor with all its text selected, so the
						// user can keep typing in the same cell.
						DataGridViewTR55Antes.BeginEdit(true);
					}
					catch (InvalidOperationException) { }
					DataGridViewTR55Antes.CellValueChanged += new DataGridViewCellEventHandler(DataGridViewTR55AntesCellValueChanged);
					break;
				case 3:
					// The runoff curve number is accepted only in the closed range 0 to 100; 100.5
					// or -1 restore the previous text.
					if (double.TryParse(Convert.ToString(DataGridViewRow.Cells[3].Value), out var CurvaDeEscurrimiento) && CurvaDeEscurrimiento >= 0 && CurvaDeEscurrimiento <= 100)
					{
						if (CurvaDeEscurrimientoPorEscritura)
						{
							// A typed curve number turns off the weighted value so the surface
							// uses the number entered here.
							Superficie.UsarCurvaDeEscurrimientoPonderado = false;
							Superficie.CurvaDeEscurrimiento = CurvaDeEscurrimiento;
							CurvaDeEscurrimientoPorEscritura = false;
						}

						DataGridViewRow.Cells[3].Tag = DataGridViewRow.Cells[3].Value = CurvaDeEscurrimiento.ToString("N");
					}
					else
						DataGridViewRow.Cells[3].Value = DataGridViewRow.Cells[3].Tag;

					DataGridViewTR55Antes.CellValueChanged -= new DataGridViewCellEventHandler(DataGridViewTR55AntesCellValueChanged);
					ActualizarSuperficiesAntes();
					try
					{
						DataGridViewTR55Antes.CurrentCell = DataGridViewTR55Antes.Rows[DataGridViewCellEventArgs.RowIndex].Cells[DataGridViewCellEventArgs.ColumnIndex];
						DataGridViewTR55Antes.BeginEdit(true);
					}
					catch (InvalidOperationException) { }
					DataGridViewTR55Antes.CellValueChanged += new DataGridViewCellEventHandler(DataGridViewTR55AntesCellValueChanged);
					break;
				case 13:
					// Column 13 holds the storm type name; its position in NombresTiposDeTormenta
					// becomes the index, and IndexOf gives -1 for a name that is not in the list.
					var IndiceDeTipoDeTormenta = MotorParaMetodosDeGastoPico.TR55.NombresTiposDeTormenta.ToList().IndexOf(Convert.ToString(DataGridViewRow.Cells[13].Value));
					// The storm type is shared: changing it on any row sets it on every "before"
					// surface, not just the edited one.
					SuperficiesAntes.ForEach(S => S.IndiceDeTipoDeTormenta = IndiceDeTipoDeTormenta);
					DataGridViewTR55Antes.CellValueChanged -= new DataGridViewCellEventHandler(DataGridViewTR55AntesCellValueChanged);
					ActualizarSuperficiesAntes();
					try
					{
						DataGridViewTR55Antes.CurrentCell = DataGridViewTR55Antes.Rows[DataGridViewCellEventArgs.RowIndex].Cells[DataGridViewCellEventArgs.ColumnIndex];
						DataGridViewTR55Antes.BeginEdit(true);
					}
					catch (InvalidOperationException) { }
					DataGridViewTR55Antes.CellValueChanged += new DataGridViewCellEventHandler(DataGridViewTR55AntesCellValueChanged);
					break;
				case 14:
					// The pond adjustment factor must lie between 0 and 1 inclusive; the chained
					// assignment stores it on the surface and writes the formatted text to both
					// the cell Value and Tag.
					if (double.TryParse(Convert.ToString(DataGridViewRow.Cells[14].Value), out var FactorDeAjuste) && FactorDeAjuste >= 0 && FactorDeAjuste <= 1)
						DataGridViewRow.Cells[14].Tag = DataGridViewRow.Cells[14].Value = (Superficie.FactorDeAjusteParaEstanques = FactorDeAjuste).ToString("N");
					else
						DataGridViewRow.Cells[14].Value = DataGridViewRow.Cells[14].Tag;

					DataGridViewTR55Antes.CellValueChanged -= new DataGridViewCellEventHandler(DataGridViewTR55AntesCellValueChanged);
					ActualizarSuperficiesAntes();
					try
					{
						DataGridViewTR55Antes.CurrentCell = DataGridViewTR55Antes.Rows[DataGridViewCellEventArgs.RowIndex].Cells[DataGridViewCellEventArgs.ColumnIndex];
						DataGridViewTR55Antes.BeginEdit(true);
					}
					catch (InvalidOperationException) { }
					DataGridViewTR55Antes.CellValueChanged += new DataGridViewCellEventHandler(DataGridViewTR55AntesCellValueChanged);
					break;
			}
		}

		/// <summary>
		/// Hooks a key filter onto the editing control each time an edit starts, letting only
		/// digits, '.' and Backspace through for the numeric columns.
		/// </summary>
		void DataGridViewTR55AntesEditingControlShowing(object Object, DataGridViewEditingControlShowingEventArgs DataGridViewEditingControlShowingEventArgs)
		{
			DataGridViewEditingControlShowingEventArgs.Control.KeyPress += new KeyPressEventHandler((Objectt, KeyPressEventArgs) =>
			{
				// The column is read from the selected cell when the key is pressed, because the
				// editing control can be reused across columns.
				switch (DataGridViewTR55Antes.SelectedCells[0].ColumnIndex)
				{
					case 1:
						if (!char.IsNumber(KeyPressEventArgs.KeyChar) && KeyPressEventArgs.KeyChar != '.' && KeyPressEventArgs.KeyChar != (char)Keys.Back)
							KeyPressEventArgs.Handled = true;

						// Marks the area as typed so the next CellValueChanged for column 1
						// applies it to the surface. Rejected keys still set the flag.
						AreaPorEscritura = true;
						break;
					case 3:
						if (!char.IsNumber(KeyPressEventArgs.KeyChar) && KeyPressEventArgs.KeyChar != '.' && KeyPressEventArgs.KeyChar != (char)Keys.Back)
							KeyPressEventArgs.Handled = true;

						CurvaDeEscurrimientoPorEscritura = true;
						break;
					case 14:
						if (!char.IsNumber(KeyPressEventArgs.KeyChar) && KeyPressEventArgs.KeyChar != '.' && KeyPressEventArgs.KeyChar != (char)Keys.Back)
							KeyPressEventArgs.Handled = true;

						break;
				}
			});
		}

		/// <summary>
		/// Commits combo-box edits in column 13 as soon as the selection changes, so
		/// CellValueChanged fires without the user having to leave the cell.
		/// </summary>
		void DataGridViewTR55AntesCurrentCellDirtyStateChanged(object Object, EventArgs EventArgs)
		{
			int ColumnIndex = DataGridViewTR55Antes.CurrentCell.ColumnIndex;
			if (ColumnIndex < 0)
				return;

			if (ColumnIndex == 13 && DataGridViewTR55Antes.IsCurrentCellDirty)
				DataGridViewTR55Antes.CommitEdit(DataGridViewDataErrorContexts.Commit);
		}

		#endregion

		#region VenTChow

		/// <summary>
		/// Dispatches clicks on button columns of the VenTChow grid: area selection, curve number,
		/// the three travel-time dialogs, and deletion.
		/// </summary>
		void DataGridViewVenTChowAntesCellClick(object Object, DataGridViewCellEventArgs DataGridViewCellEventArgs)
		{
			if (DataGridViewCellEventArgs.RowIndex < 0)
				return;

			DataGridViewRow = DataGridViewVenTChowAntes.Rows[DataGridViewCellEventArgs.RowIndex];
			var Superficie = DataGridViewRow.Cells[0].Tag as GastoPuntualPluvialEnTramo.Superficie;

			switch (DataGridViewCellEventArgs.ColumnIndex)
			{
				case 2:
					// Closing with DialogResult.Yes and SeleccionandoSuperficie tells whoever
					// reads the result afterwards that a surface outline should be picked for this
					// row.
					DialogResult = DialogResult.Yes;
					TipoDeSeleccion = Seleccion.SeleccionandoSuperficie;
					Close();
					break;
				case 4:
					// The helper dialog receives the row's Superficie and can change it; a Yes
					// result means it wants a selection made, so this form hides with the matching
					// TipoDeSeleccion instead of closing.
					FormularioParaCurvaDeEscurrimientoEnTramo = new FormularioParaCurvaDeEscurrimientoEnTramo(Superficie);

					if (FormularioParaCurvaDeEscurrimientoEnTramo.ShowDialog() == DialogResult.Yes)
					{
						DialogResult = DialogResult.Yes;
						TipoDeSeleccion = Seleccion.SeleccionandoAreaParaCurvaDeEscurrimiento;
						Visible = false;
					}
					else
					{
						// Any other result brings the form back and rebuilds the grid to show
						// whatever the helper dialog changed on the surface.
						Visible = true;
						ActualizarSuperficiesAntes();
					}

					break;
				case 6:
					FormularioParaGastoPuntualPluvialTiempoDeViajeUnoEnTramo = new FormularioParaGastoPuntualPluvialTiempoDeViajeUnoEnTramo(Superficie);

					if (FormularioParaGastoPuntualPluvialTiempoDeViajeUnoEnTramo.ShowDialog() == DialogResult.Yes)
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
				case 8:
					FormularioParaGastoPuntualPluvialTiempoDeViajeDosEnTramo = new FormularioParaGastoPuntualPluvialTiempoDeViajeDosEnTramo(Superficie);

					if (FormularioParaGastoPuntualPluvialTiempoDeViajeDosEnTramo.ShowDialog() == DialogResult.Yes)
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
				case 10:
					FormularioParaGastoPuntualPluvialTiempoDeViajeTresEnTramo = new FormularioParaGastoPuntualPluvialTiempoDeViajeTresEnTramo(Superficie);

					if (FormularioParaGastoPuntualPluvialTiempoDeViajeTresEnTramo.ShowDialog() == DialogResult.Yes)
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
				case 15:
					// Deletion asks for confirmation using the surface Id; in this grid the delete
					// button is column 15, while in the HUT grid it is column 14.
					if (MyMessageBox.Show("Superficie", "¿Realmente desea eliminar la Superficie [" + Superficie.Id + "]?", MyMessageBoxIcon.Question, MyMessageBoxButtons.YesNo) == DialogResult.Yes)
					{
						SuperficiesAntes.Remove(Superficie);
						// CellClick is detached while rows are rebuilt so the refresh cannot
						// trigger this handler again on a row that no longer exists.
						DataGridViewVenTChowAntes.CellClick -= new DataGridViewCellEventHandler(DataGridViewVenTChowAntesCellClick);
						ActualizarSuperficiesAntes();
						DataGridViewVenTChowAntes.CellClick += new DataGridViewCellEventHandler(DataGridViewVenTChowAntesCellClick);

					}

					// Repaints the grid whether or not the surface was deleted.
					DataGridViewVenTChowAntes.Invalidate();
					break;
			}
		}

		/// <summary>
		/// Same edit handling as the TR55 grid, but only for area (column 1) and curve number
		/// (column 3); the value flows to the row's Superficie and the grid is rebuilt.
		/// </summary>
		void DataGridViewVenTChowAntesCellValueChanged(object Object, DataGridViewCellEventArgs DataGridViewCellEventArgs)
		{
			if (DataGridViewCellEventArgs.RowIndex < 0)
				return;

			DataGridViewRow = DataGridViewVenTChowAntes.Rows[DataGridViewCellEventArgs.RowIndex];
			var Superficie = DataGridViewRow.Cells[0].Tag as GastoPuntualPluvialEnTramo.Superficie;

			switch (DataGridViewCellEventArgs.ColumnIndex)
			{
				case 1:
					// Failed parses fall back to the text saved in the cell Tag; a typed area
					// clears the drawn outline exactly as in the TR55 grid.
					if (double.TryParse(Convert.ToString(DataGridViewRow.Cells[1].Value), out var Area))
					{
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
					else
						DataGridViewRow.Cells[1].Value = DataGridViewRow.Cells[1].Tag;

					DataGridViewVenTChowAntes.CellValueChanged -= new DataGridViewCellEventHandler(DataGridViewVenTChowAntesCellValueChanged);
					ActualizarSuperficiesAntes();
					try
					{
						DataGridViewVenTChowAntes.CurrentCell = DataGridViewVenTChowAntes.Rows[DataGridViewCellEventArgs.RowIndex].Cells[DataGridViewCellEventArgs.ColumnIndex];
						DataGridViewVenTChowAntes.BeginEdit(true);
					}
					catch (InvalidOperationException) { }
					DataGridViewVenTChowAntes.CellValueChanged += new DataGridViewCellEventHandler(DataGridViewVenTChowAntesCellValueChanged);
					break;
				case 3:
					// Curve numbers outside 0 to 100 are rejected and the previous text comes
					// back.
					if (double.TryParse(Convert.ToString(DataGridViewRow.Cells[3].Value), out var CurvaDeEscurrimiento) && CurvaDeEscurrimiento >= 0 && CurvaDeEscurrimiento <= 100)
					{
						if (CurvaDeEscurrimientoPorEscritura)
						{
							Superficie.UsarCurvaDeEscurrimientoPonderado = false;
							Superficie.CurvaDeEscurrimiento = CurvaDeEscurrimiento;
							CurvaDeEscurrimientoPorEscritura = false;
						}

						DataGridViewRow.Cells[3].Tag = DataGridViewRow.Cells[3].Value = CurvaDeEscurrimiento.ToString("N");
					}
					else
						DataGridViewRow.Cells[3].Value = DataGridViewRow.Cells[3].Tag;

					DataGridViewVenTChowAntes.CellValueChanged -= new DataGridViewCellEventHandler(DataGridViewVenTChowAntesCellValueChanged);
					ActualizarSuperficiesAntes();
					try
					{
						DataGridViewVenTChowAntes.CurrentCell = DataGridViewVenTChowAntes.Rows[DataGridViewCellEventArgs.RowIndex].Cells[DataGridViewCellEventArgs.ColumnIndex];
						DataGridViewVenTChowAntes.BeginEdit(true);
					}
					catch (InvalidOperationException) { }
					DataGridViewVenTChowAntes.CellValueChanged += new DataGridViewCellEventHandler(DataGridViewVenTChowAntesCellValueChanged);
					break;
			}
		}

		/// <summary>
		/// Installs the numeric key filter for columns 1 and 3 of the VenTChow grid and sets the
		/// matching typed-value flag.
		/// </summary>
		void DataGridViewVenTChowAntesEditingControlShowing(object Object, DataGridViewEditingControlShowingEventArgs DataGridViewEditingControlShowingEventArgs)
		{
			DataGridViewEditingControlShowingEventArgs.Control.KeyPress += new KeyPressEventHandler((Objectt, KeyPressEventArgs) =>
			{
				switch (DataGridViewVenTChowAntes.SelectedCells[0].ColumnIndex)
				{
					case 1:
						if (!char.IsNumber(KeyPressEventArgs.KeyChar) && KeyPressEventArgs.KeyChar != '.' && KeyPressEventArgs.KeyChar != (char)Keys.Back)
							KeyPressEventArgs.Handled = true;

						AreaPorEscritura = true;
						break;
					case 3:
						if (!char.IsNumber(KeyPressEventArgs.KeyChar) && KeyPressEventArgs.KeyChar != '.' && KeyPressEventArgs.KeyChar != (char)Keys.Back)
							KeyPressEventArgs.Handled = true;

						CurvaDeEscurrimientoPorEscritura = true;
						break;
				}
			});
		}
		#endregion

		#region HUT

		/// <summary>
		/// Same click dispatch as the VenTChow grid; the only difference is that deletion sits in
		/// column 14.
		/// </summary>
		void DataGridViewHUTAntesCellClick(object Object, DataGridViewCellEventArgs DataGridViewCellEventArgs)
		{
			if (DataGridViewCellEventArgs.RowIndex < 0)
				return;

			DataGridViewRow = DataGridViewHUTAntes.Rows[DataGridViewCellEventArgs.RowIndex];
			var Superficie = DataGridViewRow.Cells[0].Tag as GastoPuntualPluvialEnTramo.Superficie;

			switch (DataGridViewCellEventArgs.ColumnIndex)
			{
				case 2:
					// Hands control back with SeleccionandoSuperficie so an outline can be picked
					// for the row.
					DialogResult = DialogResult.Yes;
					TipoDeSeleccion = Seleccion.SeleccionandoSuperficie;
					Close();
					break;
				case 4:
					FormularioParaCurvaDeEscurrimientoEnTramo = new FormularioParaCurvaDeEscurrimientoEnTramo(Superficie);

					if (FormularioParaCurvaDeEscurrimientoEnTramo.ShowDialog() == DialogResult.Yes)
					{
						DialogResult = DialogResult.Yes;
						TipoDeSeleccion = Seleccion.SeleccionandoAreaParaCurvaDeEscurrimiento;
						Visible = false;
					}
					else
					{
						Visible = true;
						ActualizarSuperficiesAntes();
					}

					break;
				case 6:
					FormularioParaGastoPuntualPluvialTiempoDeViajeUnoEnTramo = new FormularioParaGastoPuntualPluvialTiempoDeViajeUnoEnTramo(Superficie);

					if (FormularioParaGastoPuntualPluvialTiempoDeViajeUnoEnTramo.ShowDialog() == DialogResult.Yes)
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
				case 8:
					FormularioParaGastoPuntualPluvialTiempoDeViajeDosEnTramo = new FormularioParaGastoPuntualPluvialTiempoDeViajeDosEnTramo(Superficie);

					if (FormularioParaGastoPuntualPluvialTiempoDeViajeDosEnTramo.ShowDialog() == DialogResult.Yes)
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
				case 10:
					FormularioParaGastoPuntualPluvialTiempoDeViajeTresEnTramo = new FormularioParaGastoPuntualPluvialTiempoDeViajeTresEnTramo(Superficie);

					if (FormularioParaGastoPuntualPluvialTiempoDeViajeTresEnTramo.ShowDialog() == DialogResult.Yes)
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
				case 14:
					// Asks before removing the surface and, on Yes, rebuilds the grid with the
					// click handler detached.
					if (MyMessageBox.Show("Superficie", "¿Realmente desea eliminar la Superficie [" + Superficie.Id + "]?", MyMessageBoxIcon.Question, MyMessageBoxButtons.YesNo) == DialogResult.Yes)
					{
						SuperficiesAntes.Remove(Superficie);
						DataGridViewHUTAntes.CellClick -= new DataGridViewCellEventHandler(DataGridViewHUTAntesCellClick);
						ActualizarSuperficiesAntes();
						DataGridViewHUTAntes.CellClick += new DataGridViewCellEventHandler(DataGridViewHUTAntesCellClick);

					}

					DataGridViewHUTAntes.Invalidate();
					break;
			}
		}

		/// <summary>
		/// Applies typed area and curve-number edits from the HUT grid to the row's Superficie,
		/// using the same rules as the other two grids.
		/// </summary>
		void DataGridViewHUTAntesCellValueChanged(object Object, DataGridViewCellEventArgs DataGridViewCellEventArgs)
		{
			if (DataGridViewCellEventArgs.RowIndex < 0)
				return;

			DataGridViewRow = DataGridViewHUTAntes.Rows[DataGridViewCellEventArgs.RowIndex];
			var Superficie = DataGridViewRow.Cells[0].Tag as GastoPuntualPluvialEnTramo.Superficie;

			switch (DataGridViewCellEventArgs.ColumnIndex)
			{
				case 1:
					if (double.TryParse(Convert.ToString(DataGridViewRow.Cells[1].Value), out var Area))
					{
						// Only a typed area resets the selection button and drops the surface's
						// drawn points.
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
					else
						DataGridViewRow.Cells[1].Value = DataGridViewRow.Cells[1].Tag;

					DataGridViewHUTAntes.CellValueChanged -= new DataGridViewCellEventHandler(DataGridViewHUTAntesCellValueChanged);
					ActualizarSuperficiesAntes();
					try
					{
						DataGridViewHUTAntes.CurrentCell = DataGridViewHUTAntes.Rows[DataGridViewCellEventArgs.RowIndex].Cells[DataGridViewCellEventArgs.ColumnIndex];
						DataGridViewHUTAntes.BeginEdit(true);
					}
					catch (InvalidOperationException) { }
					DataGridViewHUTAntes.CellValueChanged += new DataGridViewCellEventHandler(DataGridViewHUTAntesCellValueChanged);
					break;
				case 3:
					// Bounds 0 to 100 apply here as well; otherwise the previous cell Tag text is
					// restored.
					if (double.TryParse(Convert.ToString(DataGridViewRow.Cells[3].Value), out var CurvaDeEscurrimiento) && CurvaDeEscurrimiento >= 0 && CurvaDeEscurrimiento <= 100)
					{
						if (CurvaDeEscurrimientoPorEscritura)
						{
							Superficie.UsarCurvaDeEscurrimientoPonderado = false;
							Superficie.CurvaDeEscurrimiento = CurvaDeEscurrimiento;
							CurvaDeEscurrimientoPorEscritura = false;
						}

						DataGridViewRow.Cells[3].Tag = DataGridViewRow.Cells[3].Value = CurvaDeEscurrimiento.ToString("N");
					}
					else
						DataGridViewRow.Cells[3].Value = DataGridViewRow.Cells[3].Tag;

					DataGridViewHUTAntes.CellValueChanged -= new DataGridViewCellEventHandler(DataGridViewHUTAntesCellValueChanged);
					ActualizarSuperficiesAntes();
					try
					{
						DataGridViewHUTAntes.CurrentCell = DataGridViewHUTAntes.Rows[DataGridViewCellEventArgs.RowIndex].Cells[DataGridViewCellEventArgs.ColumnIndex];
						DataGridViewHUTAntes.BeginEdit(true);
					}
					catch (InvalidOperationException) { }
					DataGridViewHUTAntes.CellValueChanged += new DataGridViewCellEventHandler(DataGridViewHUTAntesCellValueChanged);
					break;
			}
		}

		/// <summary>
		/// Numeric key filter for the HUT grid's area and curve-number columns.
		/// </summary>
		void DataGridViewHUTAntesEditingControlShowing(object Object, DataGridViewEditingControlShowingEventArgs DataGridViewEditingControlShowingEventArgs)
		{
			DataGridViewEditingControlShowingEventArgs.Control.KeyPress += new KeyPressEventHandler((Objectt, KeyPressEventArgs) =>
			{
				switch (DataGridViewHUTAntes.SelectedCells[0].ColumnIndex)
				{
					case 1:
						if (!char.IsNumber(KeyPressEventArgs.KeyChar) && KeyPressEventArgs.KeyChar != '.' && KeyPressEventArgs.KeyChar != (char)Keys.Back)
							KeyPressEventArgs.Handled = true;

						AreaPorEscritura = true;
						break;
					case 3:
						if (!char.IsNumber(KeyPressEventArgs.KeyChar) && KeyPressEventArgs.KeyChar != '.' && KeyPressEventArgs.KeyChar != (char)Keys.Back)
							KeyPressEventArgs.Handled = true;

						CurvaDeEscurrimientoPorEscritura = true;
						break;
				}
			});

		}
		#endregion

		#region
		/// <summary>
		/// Adds a "before" surface; it refuses while no station or basin cloud is assigned, because
		/// the new surface depends on NubeDeEstaciones.
		/// </summary>
		void ButtonAgregarSuperficieAntesClick(object Object, EventArgs EventArgs)
		{
			if (NubeDeEstaciones is null)
			{
				MyMessageBox.Show("Gasto Puntual Pluvial", "Es necesario asignar una estación o cuenca.", MyMessageBoxIcon.Warning);
				return;
			}

			// The new surface's Id comes from GenerarId applied to DataGridViewRacionalAntes.
			SuperficiesAntes.Add(new GastoPuntualPluvialEnTramo.Superficie(GastoPuntualPluvialEnTramo, GenerarId(DataGridViewRacionalAntes)));

			// A new surface takes the storm type of the first one, so all "before" surfaces keep
			// the single shared storm type set through column 13 of the TR55 grid.
			if (SuperficiesAntes.Count > 1)
				SuperficiesAntes.Last().IndiceDeTipoDeTormenta = SuperficiesAntes.First().IndiceDeTipoDeTormenta;

			ActualizarSuperficiesAntes();
		}
		/// <summary>
		/// Validates every surface and then writes the dialog's state into
		/// GastoPuntualPluvialEnTramo; nothing is written unless all checks pass.
		/// </summary>
		void ButtonAceptarClick(object Object, EventArgs EventArgs)
		{
			// "Now" surfaces are checked first, then "before" ones; the first surface missing a
			// flow or with a zero time of concentration shows a message and stops the accept.
			foreach (var S in SuperficiesAhora)
			{
				if (!S.TieneGasto)
				{
					MyMessageBox.Show("Superficie", "Es necesario indicar Gasto sobre la Superficie Ahora [" + S.Id + "]", MyMessageBoxIcon.Exclamation);
					return;
				}

				if (S.TiempoDeConcentracion == 0)
				{
					MyMessageBox.Show("Superficie", "Es necesario indicar Tiempo de Concentración sobre la Superficie Ahora ["+S.Id+"]", MyMessageBoxIcon.Exclamation);
					return;
				}
			}

			foreach (var S in SuperficiesAntes)
			{
				if (!S.TieneGasto)
				{
					MyMessageBox.Show("Superficie", "Es necesario indicar Gasto sobre la Superficie Antes [" + S.Id + "]", MyMessageBoxIcon.Exclamation);
					return;
				}

				if (S.TiempoDeConcentracion == 0)
				{
					MyMessageBox.Show("Superficie", "Es necesario indicar Tiempo de Concentración sobre la Superficie Antes [" + S.Id + "]", MyMessageBoxIcon.Exclamation);
					return;
				}
			}

			// The station, basin and concurrency choice are copied only after validation succeeds.
			GastoPuntualPluvialEnTramo.NubeDeEstaciones = NubeDeEstaciones;
			GastoPuntualPluvialEnTramo.Estacion = Estacion;
			GastoPuntualPluvialEnTramo.Cuenca = Cuenca;
			GastoPuntualPluvialEnTramo.Concurrente = RadioButtonConcurrente.Checked;

			// The target lists are cleared and refilled with surfaces built from the edited ones
			// and tied to GastoPuntualPluvialEnTramo, replacing whatever it held before.
			GastoPuntualPluvialEnTramo.SuperficiesAhora.Clear();
			SuperficiesAhora.ForEach(S => GastoPuntualPluvialEnTramo.SuperficiesAhora.Add(new GastoPuntualPluvialEnTramo.Superficie(GastoPuntualPluvialEnTramo, S)));

			GastoPuntualPluvialEnTramo.SuperficiesAntes.Clear();
			SuperficiesAntes.ForEach(S => GastoPuntualPluvialEnTramo.SuperficiesAntes.Add(new GastoPuntualPluvialEnTramo.Superficie(GastoPuntualPluvialEnTramo, S)));

			// OK marks a completed accept, unlike Yes, which this form uses to ask for a
			// selection.
			DialogResult = DialogResult.OK;
			Close();
		}

		#endregion

		/// <summary>
		/// Disposes the designer's component container when disposing from code, then lets Form
		/// release the rest.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();

			base.Dispose(disposing);
		}
	}
}
