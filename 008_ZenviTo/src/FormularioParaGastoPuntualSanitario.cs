/*
 * Edits one sanitary point-flow record in a dialog. The record has a direct flow plus three grids:
 * habitational flows, drained units and tributary areas, and MotorParaCalculoHidraulico computes
 * each row's flow. The constructor copies the record's lists into the grids and keeps each
 * editable cell's last accepted value in its Tag. CellValueChanged handlers check an edit, fall
 * back to the Tag on bad input, recompute the row's flow and refresh that grid's subtotal box and
 * the grand total. The record itself changes only in ButtonAceptarClick, and only after every row
 * passes its zero checks.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using HTPC = global::BraroMex;
using SD = global::System.Drawing;
using SWF = global::System.Windows.Forms;

namespace ZenviTo
{
	/// <summary>
	/// The record passed in is changed in place only by ButtonAceptarClick. Closing with Cancel, or
	/// through a tributary area's '...' cell, leaves its lists as they were loaded.
	/// </summary>
	internal class FormularioParaGastoPuntualSanitario : Form
	{
		/// <summary>
		/// Record being edited. Its Tramo supplies the caption, and its three lists feed the grids
		/// on load. On accept, those lists are replaced wholesale by the grid rows.
		/// </summary>
		private FormularioParaGastosPuntualesSanitarios.GastoPuntualSanitario GastoPuntualSanitario;
		/// <summary>
		/// Row whose '...' cell was clicked last. It stays null until that click happens, so
		/// AsignarArea depends on it having been set first.
		/// </summary>
		private DataGridViewRow DataGridViewRowSeleccionada;

		/// <summary>
		/// Habitational grid column indexes. They must match the order in which InitializeComponent
		/// adds the columns to DataGridViewGastosHabitacionales: Id, population, dotation,
		/// contribution, safety coefficient, flow, delete button. Reordering the designer columns
		/// without updating these breaks every handler.
		/// </summary>
		private const int ColumnaGastosHabitacionalesId = 0;
		private const int ColumnaGastosHabitacionalesPoblacion = 1;
		private const int ColumnaGastosHabitacionalesDotacion = 2;
		private const int ColumnaGastosHabitacionalesAportacion = 3;
		private const int ColumnaGastosHabitacionalesCoeficienteDeSeguridad = 4;
		private const int ColumnaGastosHabitacionalesGasto = 5;
		private const int ColumnaGastosHabitacionalesEliminar = 6;

		/// <summary>
		/// Drained-unit grid column indexes, matching the column order added to
		/// DataGridViewUnidadesDrenadas: Id, units, density, dotation, contribution, safety
		/// coefficient, flow, delete button.
		/// </summary>
		private const int ColumnaUnidadesDrenadasId = 0;
		private const int ColumnaUnidadesDrenadasUnidadDrenada = 1;
		private const int ColumnaUnidadesDrenadasDensidad = 2;
		private const int ColumnaUnidadesDrenadasDotacion = 3;
		private const int ColumnaUnidadesDrenadasAportacion = 4;
		private const int ColumnaUnidadesDrenadasCoeficienteDeSeguridad = 5;
		private const int ColumnaUnidadesDrenadasGasto = 6;
		private const int ColumnaUnidadesDrenadasEliminar = 7;

		/// <summary>
		/// Tributary-area grid column indexes, matching DataGridViewAreasTributarias. Index 2 is
		/// the '...' button column that triggers selection rather than holding data, and index 8 is
		/// the delete button.
		/// </summary>
		private const int ColumnaAreasTributariasId = 0;
		private const int ColumnaAreasTributariasArea = 1;
		private const int ColumnaAreasTributariasSeleccion = 2;
		private const int ColumnaAreasTributariasDotacion = 3;
		private const int ColumnaAreasTributariasAportacion = 4;
		private const int ColumnaAreasTributariasCoeficienteDeHarmon = 5;
		private const int ColumnaAreasTributariasCoeficienteDeSeguridad = 6;
		private const int ColumnaAreasTributariasGasto = 7;
		private const int ColumnaAreasTributariasEliminar = 8;

		/// <summary>
		/// Fills the form from the record: caption, direct flow, then each grid in turn. After each
		/// grid it calls that grid's refresh method, so subtotals and the total reflect the loaded
		/// rows.
		/// </summary>
		internal FormularioParaGastoPuntualSanitario(FormularioParaGastosPuntualesSanitarios.GastoPuntualSanitario GastoPuntualSanitario)
		{
			InitializeComponent();

			this.GastoPuntualSanitario = GastoPuntualSanitario;

			// Caption combines the network suffix, the start and end well Ids of the tramo, and
			// the record Id, e.g. "Red[A] - Tramo[P1 - P2] - Gasto Sanitario[GS1]".
			GroupBox.Text = "Red[" + GastoPuntualSanitario.Tramo.Red.Sufijo + "] - Tramo[" + GastoPuntualSanitario.Tramo.PozoInicial.Id + " - " + GastoPuntualSanitario.Tramo.PozoFinal.Id + "] - Gasto Sanitario[" + GastoPuntualSanitario.Id + "]";

			// Setting Value raises ValueChanged while the subtotal boxes still hold the designer's
			// "0.00", so the total briefly equals the direct flow alone. A value outside the
			// control's range of 0 to 1,000,000 makes NumericUpDown throw
			// ArgumentOutOfRangeException.
			NumericUpDownGastoDirecto.Value = Convert.ToDecimal(GastoPuntualSanitario.GastoDirecto);

			foreach (var GastoHabitacional in GastoPuntualSanitario.GastosHabitacionales)
			{
				DataGridViewGastosHabitacionales.Rows.Add(GastoHabitacional.Id, GastoHabitacional.Poblacion, GastoHabitacional.Dotacion, GastoHabitacional.Aportacion, GastoHabitacional.CoeficienteDeSeguridad.ToString("N"), GastoHabitacional.Gasto.ToString("N3"), new DataGridViewButtonCell { Value = "X" });
				var DataGridViewRow = DataGridViewGastosHabitacionales.Rows[DataGridViewGastosHabitacionales.Rows.Count - 1];
				// Tag keeps the last accepted value of each editable cell. When a later entry
				// fails to parse or is out of range, the CellValueChanged handler writes this Tag
				// back into Value.
				DataGridViewRow.Cells[ColumnaGastosHabitacionalesPoblacion].Tag = DataGridViewRow.Cells[ColumnaGastosHabitacionalesPoblacion].Value;
				DataGridViewRow.Cells[ColumnaGastosHabitacionalesDotacion].Tag = DataGridViewRow.Cells[ColumnaGastosHabitacionalesDotacion].Value;
				DataGridViewRow.Cells[ColumnaGastosHabitacionalesAportacion].Tag = DataGridViewRow.Cells[ColumnaGastosHabitacionalesAportacion].Value;
				DataGridViewRow.Cells[ColumnaGastosHabitacionalesCoeficienteDeSeguridad].Tag = DataGridViewRow.Cells[ColumnaGastosHabitacionalesCoeficienteDeSeguridad].Value;
			}
			// Each refresh method rebuilds the total from the two other subtotal boxes, and here
			// those still read "0.00". The total becomes complete only after the final refresh for
			// tributary areas.
			ActualizarGastosHabitacionales();

			foreach (var UnidadDrenada in GastoPuntualSanitario.UnidadesDrenadas)
			{
				// Density is formatted with "N" (two decimals), so a loaded 2.5 shows as "2.50"
				// and is parsed back from that text on later reads.
				DataGridViewUnidadesDrenadas.Rows.Add(UnidadDrenada.Id, UnidadDrenada.Unidades, UnidadDrenada.Densidad.ToString("N"), UnidadDrenada.Dotacion, UnidadDrenada.Aportacion, UnidadDrenada.CoeficienteDeSeguridad.ToString("N"), UnidadDrenada.Gasto.ToString("N3"), new DataGridViewButtonCell { Value = "X" });
				var DataGridViewRow = DataGridViewUnidadesDrenadas.Rows[DataGridViewUnidadesDrenadas.Rows.Count - 1];
				DataGridViewRow.Cells[ColumnaUnidadesDrenadasUnidadDrenada].Tag = DataGridViewRow.Cells[ColumnaUnidadesDrenadasUnidadDrenada].Value;
				DataGridViewRow.Cells[ColumnaUnidadesDrenadasDensidad].Tag = DataGridViewRow.Cells[ColumnaUnidadesDrenadasDensidad].Value;
				DataGridViewRow.Cells[ColumnaUnidadesDrenadasDotacion].Tag = DataGridViewRow.Cells[ColumnaUnidadesDrenadasDotacion].Value;
				DataGridViewRow.Cells[ColumnaUnidadesDrenadasAportacion].Tag = DataGridViewRow.Cells[ColumnaUnidadesDrenadasAportacion].Value;
				DataGridViewRow.Cells[ColumnaUnidadesDrenadasCoeficienteDeSeguridad].Tag = DataGridViewRow.Cells[ColumnaUnidadesDrenadasCoeficienteDeSeguridad].Value;
			}
			ActualizarUnidadesDrenadas();

			foreach (var AreaTributaria in GastoPuntualSanitario.AreasTributarias)
			{
				// Column 2 gets a '...' button cell, which the click handler treats as the
				// area-selection trigger. It has no Tag because it is never edited as a value.
				DataGridViewAreasTributarias.Rows.Add(AreaTributaria.Id, AreaTributaria.Area.ToString("N"), new DataGridViewButtonCell { Value = "..." }, AreaTributaria.Dotacion, AreaTributaria.Aportacion, AreaTributaria.CoeficienteDeHarmon.ToString("N"), AreaTributaria.CoeficienteDeSeguridad.ToString("N"), AreaTributaria.Gasto.ToString("N3"), new DataGridViewButtonCell { Value = "X" });
				var DataGridViewRow = DataGridViewAreasTributarias.Rows[DataGridViewAreasTributarias.Rows.Count - 1];
				DataGridViewRow.Cells[ColumnaAreasTributariasArea].Tag = DataGridViewRow.Cells[ColumnaAreasTributariasArea].Value;
				DataGridViewRow.Cells[ColumnaAreasTributariasDotacion].Tag = DataGridViewRow.Cells[ColumnaAreasTributariasDotacion].Value;
				DataGridViewRow.Cells[ColumnaAreasTributariasAportacion].Tag = DataGridViewRow.Cells[ColumnaAreasTributariasAportacion].Value;
				DataGridViewRow.Cells[ColumnaAreasTributariasCoeficienteDeHarmon].Tag = DataGridViewRow.Cells[ColumnaAreasTributariasCoeficienteDeHarmon].Value;
				DataGridViewRow.Cells[ColumnaAreasTributariasCoeficienteDeSeguridad].Tag = DataGridViewRow.Cells[ColumnaAreasTributariasCoeficienteDeSeguridad].Value;
			}
			// By now the habitational and drained-unit boxes hold their real subtotals, so this
			// refresh leaves TextBoxGastoTotal with all four parts.
			ActualizarAreasTributarias();
		}

		/// <summary>
		/// Writes an area into the row remembered by the last '...' click, formatted with "F" (no
		/// group separators). Assigning Value raises CellValueChanged, whose Area case reparses it,
		/// stores it as an "N" string in Value and Tag, and recomputes that row's flow and the
		/// totals. If no '...' click has happened, the field is null and this throws
		/// NullReferenceException.
		/// </summary>
		internal void AsignarArea(double Area)
		{
			DataGridViewRowSeleccionada.Cells[ColumnaAreasTributariasArea].Value = Area.ToString("F");
		}

		/// <summary>
		/// Builds an Id not yet used in column 0 of the grid: the prefix plus the row count plus
		/// one, raised by one each time it matches an existing Id (ordinal comparison). Example:
		/// rows GH1 and GH3 give a first try of GH3. That matches, so GH4 is tried, and a full pass
		/// without a match returns GH4. An empty grid yields the prefix followed by 1.
		/// </summary>
		private string GenerarId(DataGridView DataGridView, string Prefijo)
		{
			var Numero = DataGridView.Rows.Count == 0 ? 1 : DataGridView.Rows.Count + 1;
			var IdGenerada = Prefijo + Numero.ToString();

			// Repetida stays true only when a full pass over the rows finds no matching Id. A
			// match sets it false and breaks out, which restarts the scan from the first row with
			// the bumped number.
			bool Repetida;
			do
			{
				Repetida = true;
				foreach (DataGridViewRow DataGridViewRow in DataGridView.Rows)
				{
					// Convert.ToString turns a null Id cell into an empty string, so such a cell
					// never matches a generated Id.
					var Id = Convert.ToString(DataGridViewRow.Cells[0].Value);
					if (IdGenerada.Equals(Id, StringComparison.Ordinal))
					{
						IdGenerada = Prefijo + (++Numero).ToString();
						Repetida = false;
						break;
					}
				}
			} while (!Repetida);

			return IdGenerada;
		}

		/// <summary>
		/// Sums column 5 of every habitational row and writes the sum with "N3". It then adds that
		/// sum to the direct flow and the other two subtotal texts to get the total. Example: rows
		/// 1.250 and 2.500, direct flow 0.500 and other subtotals 0.000 give a subtotal of 3.750
		/// and a total of 4.250. An empty grid gives 0.000.
		/// </summary>
		private void ActualizarGastosHabitacionales()
		{
			var Gasto = 0.0;
			foreach (DataGridViewRow DataGridViewRow in DataGridViewGastosHabitacionales.Rows) Gasto = Gasto + Convert.ToDouble(DataGridViewRow.Cells[ColumnaGastosHabitacionalesGasto].Value);
			TextBoxGastoHabitacional.Text = Gasto.ToString("N3");

			// The other subtotals exist only as text in their boxes, so those boxes must hold
			// numeric text or FormatException is thrown here.
			var GastoDirecto = Convert.ToDouble(NumericUpDownGastoDirecto.Value);
			var GastoUnidadesDrenadas = Convert.ToDouble(TextBoxGastoUnidadesDrenadas.Text);
			var GastoAreasTributarias = Convert.ToDouble(TextBoxGastoAreasTributarias.Text);
			TextBoxGastoTotal.Text = (GastoDirecto + GastoUnidadesDrenadas + GastoAreasTributarias + Gasto).ToString("N3");
		}

		/// <summary>
		/// Same scheme as ActualizarGastosHabitacionales, summing the drained-unit flows in column
		/// 6 into TextBoxGastoUnidadesDrenadas before rebuilding the total.
		/// </summary>
		private void ActualizarUnidadesDrenadas()
		{
			var Gasto = 0.0;
			foreach (DataGridViewRow DataGridViewRow in DataGridViewUnidadesDrenadas.Rows) Gasto = Gasto + Convert.ToDouble(DataGridViewRow.Cells[ColumnaUnidadesDrenadasGasto].Value);
			TextBoxGastoUnidadesDrenadas.Text = Gasto.ToString("N3");

			var GastoDirecto = Convert.ToDouble(NumericUpDownGastoDirecto.Value);
			var GastoHabitacional = Convert.ToDouble(TextBoxGastoHabitacional.Text);
			var GastoAreasTributarias = Convert.ToDouble(TextBoxGastoAreasTributarias.Text);
			TextBoxGastoTotal.Text = (GastoDirecto + GastoHabitacional + GastoAreasTributarias + Gasto).ToString("N3");
		}

		/// <summary>
		/// Same scheme, summing the tributary-area flows in column 7 into
		/// TextBoxGastoAreasTributarias before rebuilding the total.
		/// </summary>
		private void ActualizarAreasTributarias()
		{
			var Gasto = 0.0;
			foreach (DataGridViewRow DataGridViewRow in DataGridViewAreasTributarias.Rows) Gasto = Gasto + Convert.ToDouble(DataGridViewRow.Cells[ColumnaAreasTributariasGasto].Value);
			TextBoxGastoAreasTributarias.Text = Gasto.ToString("N3");

			var GastoDirecto = Convert.ToDouble(NumericUpDownGastoDirecto.Value);
			var GastoHabitacional = Convert.ToDouble(TextBoxGastoHabitacional.Text);
			var GastoUnidadesDrenadas = Convert.ToDouble(TextBoxGastoUnidadesDrenadas.Text);
			TextBoxGastoTotal.Text = (GastoDirecto + GastoHabitacional + GastoUnidadesDrenadas + Gasto).ToString("N3");
		}

		/// <summary>
		/// Recomputes only the grand total from the direct flow and the three subtotal texts,
		/// without reading any grid. The constructor's initial Value assignment also triggers it.
		/// </summary>
		private void NumericUpDownGastoDirectoValueChanged(object Object, EventArgs EventArgs)
		{
			var GastoDirecto = Convert.ToDouble(NumericUpDownGastoDirecto.Value);
			var GastoHabitacional = Convert.ToDouble(TextBoxGastoHabitacional.Text);
			var GastoUnidadesDrenadas = Convert.ToDouble(TextBoxGastoUnidadesDrenadas.Text);
			var GastoAreasTributarias = Convert.ToDouble(TextBoxGastoAreasTributarias.Text);
			TextBoxGastoTotal.Text = (GastoDirecto + GastoHabitacional + GastoUnidadesDrenadas + GastoAreasTributarias).ToString("N3");
		}

		/// <summary>
		/// Checks the edited habitational cell, then recomputes the row's flow from all four inputs
		/// whichever column changed, and refreshes the subtotal and total. Header events arrive
		/// with RowIndex -1 and are ignored.
		/// </summary>
		private void DataGridViewGastosHabitacionalesCellValueChanged(object Object, DataGridViewCellEventArgs DataGridViewCellEventArgs)
		{
			if (DataGridViewCellEventArgs.RowIndex < 0) return;
			var DataGridViewRow = DataGridViewGastosHabitacionales.Rows[DataGridViewCellEventArgs.RowIndex];

			int Poblacion, Dotacion, Aportacion;
			double CoeficienteDeSeguridad;

			switch (DataGridViewCellEventArgs.ColumnIndex)
			{
				// A successful parse is written into both Value and Tag, so it becomes the new
				// fallback; a failed one restores Tag. Example: clearing Población makes
				// int.TryParse("") fail, so the previous population reappears. Population and
				// dotation accept any int here, including 0.
				case ColumnaGastosHabitacionalesPoblacion:
					if (int.TryParse(Convert.ToString(DataGridViewRow.Cells[ColumnaGastosHabitacionalesPoblacion].Value), out Poblacion)) DataGridViewRow.Cells[ColumnaGastosHabitacionalesPoblacion].Value = DataGridViewRow.Cells[ColumnaGastosHabitacionalesPoblacion].Tag = Poblacion;
					else DataGridViewRow.Cells[ColumnaGastosHabitacionalesPoblacion].Value = DataGridViewRow.Cells[ColumnaGastosHabitacionalesPoblacion].Tag;
					break;
				case ColumnaGastosHabitacionalesDotacion:
					if (int.TryParse(Convert.ToString(DataGridViewRow.Cells[ColumnaGastosHabitacionalesDotacion].Value), out Dotacion)) DataGridViewRow.Cells[ColumnaGastosHabitacionalesDotacion].Value = DataGridViewRow.Cells[ColumnaGastosHabitacionalesDotacion].Tag = Dotacion;
					else DataGridViewRow.Cells[ColumnaGastosHabitacionalesDotacion].Value = DataGridViewRow.Cells[ColumnaGastosHabitacionalesDotacion].Tag;
					break;
				case ColumnaGastosHabitacionalesAportacion:
					// Contribution must lie between 1 and 100. Entering 150 or 0 puts the previous
					// value back.
					if (int.TryParse(Convert.ToString(DataGridViewRow.Cells[ColumnaGastosHabitacionalesAportacion].Value), out Aportacion) && Aportacion <= 100 && Aportacion > 0) DataGridViewRow.Cells[ColumnaGastosHabitacionalesAportacion].Value = DataGridViewRow.Cells[ColumnaGastosHabitacionalesAportacion].Tag = Aportacion;
					else DataGridViewRow.Cells[ColumnaGastosHabitacionalesAportacion].Value = DataGridViewRow.Cells[ColumnaGastosHabitacionalesAportacion].Tag;
					break;
				case ColumnaGastosHabitacionalesCoeficienteDeSeguridad:
					// The safety coefficient must parse and be nonzero. It is stored as an "N"
					// string, so 1.5 becomes "1.50".
					if (double.TryParse(Convert.ToString(DataGridViewRow.Cells[ColumnaGastosHabitacionalesCoeficienteDeSeguridad].Value), out CoeficienteDeSeguridad) && CoeficienteDeSeguridad != 0) DataGridViewRow.Cells[ColumnaGastosHabitacionalesCoeficienteDeSeguridad].Value = DataGridViewRow.Cells[ColumnaGastosHabitacionalesCoeficienteDeSeguridad].Tag = CoeficienteDeSeguridad.ToString("N");
					else DataGridViewRow.Cells[ColumnaGastosHabitacionalesCoeficienteDeSeguridad].Value = DataGridViewRow.Cells[ColumnaGastosHabitacionalesCoeficienteDeSeguridad].Tag;
					break;
			}

			// Inputs are read back from the cells after the check above, so only accepted or
			// restored values reach the calculation.
			Poblacion = Convert.ToInt32(DataGridViewRow.Cells[ColumnaGastosHabitacionalesPoblacion].Value);
			Dotacion = Convert.ToInt32(DataGridViewRow.Cells[ColumnaGastosHabitacionalesDotacion].Value);
			Aportacion = Convert.ToInt32(DataGridViewRow.Cells[ColumnaGastosHabitacionalesAportacion].Value);
			CoeficienteDeSeguridad = Convert.ToDouble(DataGridViewRow.Cells[ColumnaGastosHabitacionalesCoeficienteDeSeguridad].Value);
			// This form only supplies the row's inputs and stores the result; the formula itself
			// sits in MotorParaCalculoHidraulico.
			var Gasto = MotorParaCalculoHidraulico.GastoHabitacional.Gasto(Poblacion, Dotacion, Aportacion, CoeficienteDeSeguridad);
			// The flow is kept as an "N3" string, so later sums and the saved record see it
			// rounded to three decimals.
			DataGridViewRow.Cells[ColumnaGastosHabitacionalesGasto].Value = DataGridViewRow.Cells[ColumnaGastosHabitacionalesGasto].Tag = Gasto.ToString("N3");

			ActualizarGastosHabitacionales();
		}

		/// <summary>
		/// Only the delete column reacts. The confirmation is asked during the click, and the
		/// removal is deferred through BeginInvoke.
		/// </summary>
		private void DataGridViewGastosHabitacionalesCellMouseClick(object Object, DataGridViewCellMouseEventArgs DataGridViewCellMouseEventArgs)
		{
			if (DataGridViewCellMouseEventArgs.RowIndex < 0) return;
			var DataGridViewRow = DataGridViewGastosHabitacionales.Rows[DataGridViewCellMouseEventArgs.RowIndex];

			switch (DataGridViewCellMouseEventArgs.ColumnIndex)
			{
				case ColumnaGastosHabitacionalesEliminar:
					var Id = Convert.ToString(DataGridViewRow.Cells[ColumnaGastosHabitacionalesId].Value);
					// The local shares its name with the form's DialogResult property, so the enum
					// is reached through the SWF alias below. Assigning this local does not change
					// how the form closes.
					var DialogResult = HTPC.MyMessageBox.Show("Eliminar", "¿Realmente desea eliminar el Gasto Habitacional \"" + Id + "\"?", HTPC.MyMessageBoxIcon.Question, HTPC.MyMessageBoxButtons.YesNo);
					// The row is only removed on Yes. The subtotal is still recalculated either
					// way. Mono's grid still reads the clicked cell once this handler returns, so
					// this runs after the click.
					BeginInvoke(new Action(() =>
					{
						// The row is removed by the RowIndex captured from the click event, at the
						// time the queued action runs.
						if (DialogResult == SWF.DialogResult.Yes) DataGridViewGastosHabitacionales.Rows.RemoveAt(DataGridViewCellMouseEventArgs.RowIndex);
						DataGridViewGastosHabitacionales.Invalidate();
						ActualizarGastosHabitacionales();
					}));
					break;
			}
		}

		/// <summary>
		/// Commits the edit as soon as the current cell turns dirty. This makes CellValueChanged,
		/// and with it the flow and totals, follow the edit without waiting for the user to leave
		/// the cell.
		/// </summary>
		private void DataGridViewGastosHabitacionalesCurrentCellDirtyStateChanged(object Object, EventArgs EventArgs)
		{
			if (DataGridViewGastosHabitacionales.IsCurrentCellDirty) DataGridViewGastosHabitacionales.CommitEdit(DataGridViewDataErrorContexts.Commit);
		}

		/// <summary>
		/// Attaches a KeyPress filter to the editing control each time one is shown. Population,
		/// dotation and contribution accept only digits and Backspace (char 8). The coefficient and
		/// flow columns also accept '.'. Setting Handled drops the key.
		/// </summary>
		private void DataGridViewGastosHabitacionalesEditingControlShowing(object Object, DataGridViewEditingControlShowingEventArgs DataGridViewEditingControlShowingEventArgs)
		{
			DataGridViewEditingControlShowingEventArgs.Control.KeyPress += new KeyPressEventHandler
			(
				delegate (object Objectt, KeyPressEventArgs KeyPressEventArgs)
				{
					// The column is taken from the first selected cell, not from the event
					// arguments, so the filter follows whatever cell is selected when the key
					// arrives.
					switch (DataGridViewGastosHabitacionales.SelectedCells[0].ColumnIndex)
					{
						case ColumnaGastosHabitacionalesPoblacion:
						case ColumnaGastosHabitacionalesDotacion:
						case ColumnaGastosHabitacionalesAportacion:
							if ((!char.IsNumber(KeyPressEventArgs.KeyChar)) && (KeyPressEventArgs.KeyChar != (char)8)) KeyPressEventArgs.Handled = true;
							break;

						case ColumnaGastosHabitacionalesCoeficienteDeSeguridad:
						case ColumnaGastosHabitacionalesGasto:
							if ((!char.IsNumber(KeyPressEventArgs.KeyChar)) && (KeyPressEventArgs.KeyChar != '.') && (KeyPressEventArgs.KeyChar != (char)8)) KeyPressEventArgs.Handled = true;
							break;
					}
				}
			);
		}

		/// <summary>
		/// Appends a row with an Id from GenerarId and default values: population, dotation and
		/// contribution 0, coefficient 1.50, flow 0.000. It seeds the Tags and opens the population
		/// cell for typing. ButtonAceptarClick rejects the zero defaults, so a new row must be
		/// filled in before accepting.
		/// </summary>
		private void ButtonAgregarGastoHabitacionalClick(object Object, EventArgs EventArgs)
		{
			// The defaults go in as strings, not numbers. Convert reads them the same way as the
			// int values loaded by the constructor.
			DataGridViewGastosHabitacionales.Rows.Add(GenerarId(DataGridViewGastosHabitacionales, "GH"), "0", "0", "0", "1.50", "0.000", new DataGridViewButtonCell { Value = "X" });
			var DataGridViewRow = DataGridViewGastosHabitacionales.Rows[DataGridViewGastosHabitacionales.Rows.Count - 1];
			DataGridViewRow.Cells[ColumnaGastosHabitacionalesPoblacion].Tag = DataGridViewRow.Cells[ColumnaGastosHabitacionalesPoblacion].Value;
			DataGridViewRow.Cells[ColumnaGastosHabitacionalesDotacion].Tag = DataGridViewRow.Cells[ColumnaGastosHabitacionalesDotacion].Value;
			DataGridViewRow.Cells[ColumnaGastosHabitacionalesAportacion].Tag = DataGridViewRow.Cells[ColumnaGastosHabitacionalesAportacion].Value;
			DataGridViewRow.Cells[ColumnaGastosHabitacionalesCoeficienteDeSeguridad].Tag = DataGridViewRow.Cells[ColumnaGastosHabitacionalesCoeficienteDeSeguridad].Value;
			DataGridViewRow.Cells[ColumnaGastosHabitacionalesGasto].Tag = DataGridViewRow.Cells[ColumnaGastosHabitacionalesGasto].Value;

			// Setting CurrentCell before BeginEdit(true) puts the caret in the new row's
			// population cell with its text selected.
			DataGridViewGastosHabitacionales.CurrentCell = DataGridViewGastosHabitacionales.Rows[DataGridViewGastosHabitacionales.Rows.Count - 1].Cells[ColumnaGastosHabitacionalesPoblacion];
			DataGridViewGastosHabitacionales.BeginEdit(true);
			// The new row's flow is 0.000, so this refresh leaves the subtotal unchanged but keeps
			// the boxes in step.
			ActualizarGastosHabitacionales();
		}

		/// <summary>
		/// Same scheme as the habitational handler, with an extra density column. Density is parsed
		/// as a double and kept as an "N" string. It has no range check beyond parsing, so 0 is
		/// accepted here and rejected later by ButtonAceptarClick.
		/// </summary>
		private void DataGridViewUnidadesDrenadasCellValueChanged(object Object, DataGridViewCellEventArgs DataGridViewCellEventArgs)
		{
			if (DataGridViewCellEventArgs.RowIndex < 0) return;
			var DataGridViewRow = DataGridViewUnidadesDrenadas.Rows[DataGridViewCellEventArgs.RowIndex];

			int Unidades, Dotacion, Aportacion;
			double Densidad, CoeficienteDeSeguridad;

			switch (DataGridViewCellEventArgs.ColumnIndex)
			{
				case ColumnaUnidadesDrenadasUnidadDrenada:
					// Units and dotation accept any int, including 0. A failed parse, such as an
					// emptied cell, puts the Tag value back.
					if (int.TryParse(Convert.ToString(DataGridViewRow.Cells[ColumnaUnidadesDrenadasUnidadDrenada].Value), out Unidades)) DataGridViewRow.Cells[ColumnaUnidadesDrenadasUnidadDrenada].Value = DataGridViewRow.Cells[ColumnaUnidadesDrenadasUnidadDrenada].Tag = Unidades;
					else DataGridViewRow.Cells[ColumnaUnidadesDrenadasUnidadDrenada].Value = DataGridViewRow.Cells[ColumnaUnidadesDrenadasUnidadDrenada].Tag;
					break;
				case ColumnaUnidadesDrenadasDensidad:
					if (double.TryParse(Convert.ToString(DataGridViewRow.Cells[ColumnaUnidadesDrenadasDensidad].Value), out Densidad)) DataGridViewRow.Cells[ColumnaUnidadesDrenadasDensidad].Value = DataGridViewRow.Cells[ColumnaUnidadesDrenadasDensidad].Tag = Densidad.ToString("N");
					else DataGridViewRow.Cells[ColumnaUnidadesDrenadasDensidad].Value = DataGridViewRow.Cells[ColumnaUnidadesDrenadasDensidad].Tag;
					break;
				case ColumnaUnidadesDrenadasDotacion:
					if (int.TryParse(Convert.ToString(DataGridViewRow.Cells[ColumnaUnidadesDrenadasDotacion].Value), out Dotacion)) DataGridViewRow.Cells[ColumnaUnidadesDrenadasDotacion].Value = DataGridViewRow.Cells[ColumnaUnidadesDrenadasDotacion].Tag = Dotacion;
					else DataGridViewRow.Cells[ColumnaUnidadesDrenadasDotacion].Value = DataGridViewRow.Cells[ColumnaUnidadesDrenadasDotacion].Tag;
					break;
				case ColumnaUnidadesDrenadasAportacion:
					// As in the habitational grid, contribution must lie between 1 and 100, or the
					// previous value returns.
					if (int.TryParse(Convert.ToString(DataGridViewRow.Cells[ColumnaUnidadesDrenadasAportacion].Value), out Aportacion) && Aportacion <= 100 && Aportacion > 0) DataGridViewRow.Cells[ColumnaUnidadesDrenadasAportacion].Value = DataGridViewRow.Cells[ColumnaUnidadesDrenadasAportacion].Tag = Aportacion;
					else DataGridViewRow.Cells[ColumnaUnidadesDrenadasAportacion].Value = DataGridViewRow.Cells[ColumnaUnidadesDrenadasAportacion].Tag;
					break;
				case ColumnaUnidadesDrenadasCoeficienteDeSeguridad:
					// A nonzero safety coefficient is kept as an "N" string; 0 or an unparsable
					// entry reverts to the Tag.
					if (double.TryParse(Convert.ToString(DataGridViewRow.Cells[ColumnaUnidadesDrenadasCoeficienteDeSeguridad].Value), out CoeficienteDeSeguridad) && CoeficienteDeSeguridad != 0) DataGridViewRow.Cells[ColumnaUnidadesDrenadasCoeficienteDeSeguridad].Value = DataGridViewRow.Cells[ColumnaUnidadesDrenadasCoeficienteDeSeguridad].Tag = CoeficienteDeSeguridad.ToString("N");
					else DataGridViewRow.Cells[ColumnaUnidadesDrenadasCoeficienteDeSeguridad].Value = DataGridViewRow.Cells[ColumnaUnidadesDrenadasCoeficienteDeSeguridad].Tag;
					break;
			}

			Unidades = Convert.ToInt32(DataGridViewRow.Cells[ColumnaUnidadesDrenadasUnidadDrenada].Value);
			Densidad = Convert.ToDouble(DataGridViewRow.Cells[ColumnaUnidadesDrenadasDensidad].Value);
			Dotacion = Convert.ToInt32(DataGridViewRow.Cells[ColumnaUnidadesDrenadasDotacion].Value);
			Aportacion = Convert.ToInt32(DataGridViewRow.Cells[ColumnaUnidadesDrenadasAportacion].Value);
			CoeficienteDeSeguridad = Convert.ToDouble(DataGridViewRow.Cells[ColumnaUnidadesDrenadasCoeficienteDeSeguridad].Value);
			// Five inputs go to MotorParaCalculoHidraulico.UnidadesDrenadas.Gasto, and the result
			// is stored as "N3" in both Value and Tag.
			var Gasto = MotorParaCalculoHidraulico.UnidadesDrenadas.Gasto(Unidades, Densidad, Dotacion, Aportacion, CoeficienteDeSeguridad);
			DataGridViewRow.Cells[ColumnaUnidadesDrenadasGasto].Value = DataGridViewRow.Cells[ColumnaUnidadesDrenadasGasto].Tag = Gasto.ToString("N3");

			ActualizarUnidadesDrenadas();
		}

		/// <summary>
		/// Handles only the delete column, with the same confirm-then-defer pattern as the
		/// habitational grid.
		/// </summary>
		private void DataGridViewUnidadesDrenadasCellMouseClick(object Object, DataGridViewCellMouseEventArgs DataGridViewCellMouseEventArgs)
		{
			if (DataGridViewCellMouseEventArgs.RowIndex < 0) return;
			var DataGridViewRow = DataGridViewUnidadesDrenadas.Rows[DataGridViewCellMouseEventArgs.RowIndex];

			switch (DataGridViewCellMouseEventArgs.ColumnIndex)
			{
				case ColumnaUnidadesDrenadasEliminar:
					var Id = Convert.ToString(DataGridViewRow.Cells[ColumnaUnidadesDrenadasId].Value);
					var DialogResult = HTPC.MyMessageBox.Show("Eliminar", "¿Realmente desea eliminar el Gasto por Unidades Drenadas \"" + Id + "\"?", HTPC.MyMessageBoxIcon.Question, HTPC.MyMessageBoxButtons.YesNo);
					// Run after the click, as for the habitational grid.
					BeginInvoke(new Action(() =>
					{
						if (DialogResult == SWF.DialogResult.Yes) DataGridViewUnidadesDrenadas.Rows.RemoveAt(DataGridViewCellMouseEventArgs.RowIndex);
						DataGridViewUnidadesDrenadas.Invalidate();
						ActualizarUnidadesDrenadas();
					}));
					break;
			}
		}

		/// <summary>
		/// Commits on dirty so the drained-unit flow and totals update while the user edits.
		/// </summary>
		private void DataGridViewUnidadesDrenadasCurrentCellDirtyStateChanged(object Object, EventArgs EventArgs)
		{
			if (DataGridViewUnidadesDrenadas.IsCurrentCellDirty) DataGridViewUnidadesDrenadas.CommitEdit(DataGridViewDataErrorContexts.Commit);
		}

		/// <summary>
		/// Units, dotation and contribution accept digits and Backspace; density and the safety
		/// coefficient also accept '.'.
		/// </summary>
		private void DataGridViewUnidadesDrenadasEditingControlShowing(object Object, DataGridViewEditingControlShowingEventArgs DataGridViewEditingControlShowingEventArgs)
		{
			DataGridViewEditingControlShowingEventArgs.Control.KeyPress += new KeyPressEventHandler
			(
				delegate (object Objectt, KeyPressEventArgs KeyPressEventArgs)
				{
					switch (DataGridViewUnidadesDrenadas.SelectedCells[0].ColumnIndex)
					{
						case ColumnaUnidadesDrenadasUnidadDrenada:
						case ColumnaUnidadesDrenadasDotacion:
						case ColumnaUnidadesDrenadasAportacion:
							if ((!char.IsNumber(KeyPressEventArgs.KeyChar)) && (KeyPressEventArgs.KeyChar != (char)8)) KeyPressEventArgs.Handled = true;
							break;

						case ColumnaUnidadesDrenadasDensidad:
						case ColumnaUnidadesDrenadasCoeficienteDeSeguridad:
							if ((!char.IsNumber(KeyPressEventArgs.KeyChar)) && (KeyPressEventArgs.KeyChar != '.') && (KeyPressEventArgs.KeyChar != (char)8)) KeyPressEventArgs.Handled = true;
							break;
					}
				}
			);
		}

		/// <summary>
		/// Defaults are units 0, density "0.00", dotation 0, contribution 0 and coefficient 1.50,
		/// with flow "0.000". The flow cell gets no Tag, since no code path restores it from one.
		/// </summary>
		private void ButtonAgregarUnidadDrenadaClick(object Object, EventArgs EventArgs)
		{
			DataGridViewUnidadesDrenadas.Rows.Add(GenerarId(DataGridViewUnidadesDrenadas, "UD"), "0", "0.00", "0", "0", "1.50", "0.000", new DataGridViewButtonCell { Value = "X" });
			var DataGridViewRow = DataGridViewUnidadesDrenadas.Rows[DataGridViewUnidadesDrenadas.Rows.Count - 1];
			DataGridViewRow.Cells[ColumnaUnidadesDrenadasUnidadDrenada].Tag = DataGridViewRow.Cells[ColumnaUnidadesDrenadasUnidadDrenada].Value;
			DataGridViewRow.Cells[ColumnaUnidadesDrenadasDensidad].Tag = DataGridViewRow.Cells[ColumnaUnidadesDrenadasDensidad].Value;
			DataGridViewRow.Cells[ColumnaUnidadesDrenadasDotacion].Tag = DataGridViewRow.Cells[ColumnaUnidadesDrenadasDotacion].Value;
			DataGridViewRow.Cells[ColumnaUnidadesDrenadasAportacion].Tag = DataGridViewRow.Cells[ColumnaUnidadesDrenadasAportacion].Value;
			DataGridViewRow.Cells[ColumnaUnidadesDrenadasCoeficienteDeSeguridad].Tag = DataGridViewRow.Cells[ColumnaUnidadesDrenadasCoeficienteDeSeguridad].Value;

			// Opens the units cell of the new row for editing, as the habitational add does with
			// population.
			DataGridViewUnidadesDrenadas.CurrentCell = DataGridViewUnidadesDrenadas.Rows[DataGridViewUnidadesDrenadas.Rows.Count - 1].Cells[ColumnaUnidadesDrenadasUnidadDrenada];
			DataGridViewUnidadesDrenadas.BeginEdit(true);
			ActualizarUnidadesDrenadas();
		}

		/// <summary>
		/// Area, the Harmon coefficient and the safety coefficient are parsed as doubles and stored
		/// as "N" strings. Only contribution has a range check (1 to 100). A zero coefficient is
		/// accepted here and caught later by ButtonAceptarClick.
		/// </summary>
		private void DataGridViewDataGridViewAreasTributariasCellValueChanged(object Object, DataGridViewCellEventArgs DataGridViewCellEventArgs)
		{
			if (DataGridViewCellEventArgs.RowIndex < 0) return;
			var DataGridViewRow = DataGridViewAreasTributarias.Rows[DataGridViewCellEventArgs.RowIndex];

			double Area, CoeficienteDeHarmon, CoeficienteDeSeguridad;
			int Dotacion, Aportacion;

			switch (DataGridViewCellEventArgs.ColumnIndex)
			{
				case ColumnaAreasTributariasArea:
					// This case also runs when AsignarArea writes an "F" string, which it
					// reformats to "N"; 1234.5 becomes "1,234.50" in cultures that group with
					// commas.
					if (double.TryParse(Convert.ToString(DataGridViewRow.Cells[ColumnaAreasTributariasArea].Value), out Area)) DataGridViewRow.Cells[ColumnaAreasTributariasArea].Value = DataGridViewRow.Cells[ColumnaAreasTributariasArea].Tag = Area.ToString("N");
					else DataGridViewRow.Cells[ColumnaAreasTributariasArea].Value = DataGridViewRow.Cells[ColumnaAreasTributariasArea].Tag;
					break;
				case ColumnaAreasTributariasDotacion:
					if (int.TryParse(Convert.ToString(DataGridViewRow.Cells[ColumnaAreasTributariasDotacion].Value), out Dotacion)) DataGridViewRow.Cells[ColumnaAreasTributariasDotacion].Value = DataGridViewRow.Cells[ColumnaAreasTributariasDotacion].Tag = Dotacion;
					else DataGridViewRow.Cells[ColumnaAreasTributariasDotacion].Value = DataGridViewRow.Cells[ColumnaAreasTributariasDotacion].Tag;
					break;
				case ColumnaAreasTributariasAportacion:
					if (int.TryParse(Convert.ToString(DataGridViewRow.Cells[ColumnaAreasTributariasAportacion].Value), out Aportacion) && Aportacion <= 100 && Aportacion > 0) DataGridViewRow.Cells[ColumnaAreasTributariasAportacion].Value = DataGridViewRow.Cells[ColumnaAreasTributariasAportacion].Tag = Aportacion;
					else DataGridViewRow.Cells[ColumnaAreasTributariasAportacion].Value = DataGridViewRow.Cells[ColumnaAreasTributariasAportacion].Tag;
					break;
				case ColumnaAreasTributariasCoeficienteDeHarmon:
					if (double.TryParse(Convert.ToString(DataGridViewRow.Cells[ColumnaAreasTributariasCoeficienteDeHarmon].Value), out CoeficienteDeHarmon)) DataGridViewRow.Cells[ColumnaAreasTributariasCoeficienteDeHarmon].Value = DataGridViewRow.Cells[ColumnaAreasTributariasCoeficienteDeHarmon].Tag = CoeficienteDeHarmon.ToString("N");
					else DataGridViewRow.Cells[ColumnaAreasTributariasCoeficienteDeHarmon].Value = DataGridViewRow.Cells[ColumnaAreasTributariasCoeficienteDeHarmon].Tag;
					break;
				case ColumnaAreasTributariasCoeficienteDeSeguridad:
					if (double.TryParse(Convert.ToString(DataGridViewRow.Cells[ColumnaAreasTributariasCoeficienteDeSeguridad].Value), out CoeficienteDeSeguridad)) DataGridViewRow.Cells[ColumnaAreasTributariasCoeficienteDeSeguridad].Value = DataGridViewRow.Cells[ColumnaAreasTributariasCoeficienteDeSeguridad].Tag = CoeficienteDeSeguridad.ToString("N");
					else DataGridViewRow.Cells[ColumnaAreasTributariasCoeficienteDeSeguridad].Value = DataGridViewRow.Cells[ColumnaAreasTributariasCoeficienteDeSeguridad].Tag;
					break;
			}

			Area = Convert.ToDouble(DataGridViewRow.Cells[ColumnaAreasTributariasArea].Value);
			Dotacion = Convert.ToInt32(DataGridViewRow.Cells[ColumnaAreasTributariasDotacion].Value);
			Aportacion = Convert.ToInt32(DataGridViewRow.Cells[ColumnaAreasTributariasAportacion].Value);
			CoeficienteDeHarmon = Convert.ToDouble(DataGridViewRow.Cells[ColumnaAreasTributariasCoeficienteDeHarmon].Value);
			CoeficienteDeSeguridad = Convert.ToDouble(DataGridViewRow.Cells[ColumnaAreasTributariasCoeficienteDeSeguridad].Value);
			// The area flow uses five inputs, including the Harmon coefficient that the other two
			// grids lack.
			var Gasto = MotorParaCalculoHidraulico.AreasTributarias.Gasto(Area, Dotacion, Aportacion, CoeficienteDeHarmon, CoeficienteDeSeguridad);
			DataGridViewRow.Cells[ColumnaAreasTributariasGasto].Value = DataGridViewRow.Cells[ColumnaAreasTributariasGasto].Tag = Gasto.ToString("N3");

			ActualizarAreasTributarias();
		}

		/// <summary>
		/// A click on column 2 ('...') remembers the row and closes the dialog with Yes, so the
		/// caller can tell it apart from OK and Cancel; the record is left unchanged. A click on
		/// column 8 deletes after confirmation, as in the other grids.
		/// </summary>
		private void DataGridViewDataGridViewAreasTributariasCellMouseClick(object Object, DataGridViewCellMouseEventArgs DataGridViewCellMouseEventArgs)
		{
			if (DataGridViewCellMouseEventArgs.RowIndex < 0) return;
			var DataGridViewRow = DataGridViewAreasTributarias.Rows[DataGridViewCellMouseEventArgs.RowIndex];

			switch (DataGridViewCellMouseEventArgs.ColumnIndex)
			{
				case ColumnaAreasTributariasSeleccion:
					// Kept in DataGridViewRowSeleccionada so that AsignarArea can later write an
					// area into this same row.
					DataGridViewRowSeleccionada = DataGridViewRow;
					DialogResult = SWF.DialogResult.Yes;
					Close();
					break;
				case ColumnaAreasTributariasEliminar:
					var Id = Convert.ToString(DataGridViewRow.Cells[ColumnaAreasTributariasId].Value);
					// Named Respuesta because the selection case in this switch assigns the form's
					// own DialogResult property.
					var Respuesta = HTPC.MyMessageBox.Show("Eliminar", "¿Realmente desea eliminar el Gasto por Área Tributaria \"" + Id + "\"?", HTPC.MyMessageBoxIcon.Question, HTPC.MyMessageBoxButtons.YesNo);
					// Run after the click, as for the habitational grid.
					BeginInvoke(new Action(() =>
					{
						if (Respuesta == SWF.DialogResult.Yes) DataGridViewAreasTributarias.Rows.RemoveAt(DataGridViewCellMouseEventArgs.RowIndex);
						DataGridViewAreasTributarias.Invalidate();
						ActualizarAreasTributarias();
					}));
					break;
			}
		}

		/// <summary>
		/// Commits on dirty so the area flow and totals update while the user edits.
		/// </summary>
		private void DataGridViewDataGridViewAreasTributariasCurrentCellDirtyStateChanged(object Object, EventArgs EventArgs)
		{
			if (DataGridViewAreasTributarias.IsCurrentCellDirty) DataGridViewAreasTributarias.CommitEdit(DataGridViewDataErrorContexts.Commit);
		}

		/// <summary>
		/// Dotation and contribution accept digits and Backspace. Area and both coefficients also
		/// accept '.'. The '...' column never reaches the filter as a text editor.
		/// </summary>
		private void DataGridViewDataGridViewAreasTributariasEditingControlShowing(object Object, DataGridViewEditingControlShowingEventArgs DataGridViewEditingControlShowingEventArgs)
		{
			DataGridViewEditingControlShowingEventArgs.Control.KeyPress += new KeyPressEventHandler
			(
				delegate (object Objectt, KeyPressEventArgs KeyPressEventArgs)
				{
					switch (DataGridViewAreasTributarias.SelectedCells[0].ColumnIndex)
					{
						case ColumnaAreasTributariasDotacion:
						case ColumnaAreasTributariasAportacion:
							if ((!char.IsNumber(KeyPressEventArgs.KeyChar)) && (KeyPressEventArgs.KeyChar != (char)8)) KeyPressEventArgs.Handled = true;
							break;

						case ColumnaAreasTributariasArea:
						case ColumnaAreasTributariasCoeficienteDeHarmon:
						case ColumnaAreasTributariasCoeficienteDeSeguridad:
							if ((!char.IsNumber(KeyPressEventArgs.KeyChar)) && (KeyPressEventArgs.KeyChar != '.') && (KeyPressEventArgs.KeyChar != (char)8)) KeyPressEventArgs.Handled = true;
							break;
					}
				}
			);
		}

		/// <summary>
		/// Defaults are area "0.0", dotation 0, contribution 0, Harmon 1.50, safety 1.50 and flow
		/// "0.000". A '...' cell in column 2 allows picking the area instead of typing it.
		/// </summary>
		private void ButtonAgregarAreaTributariaClick(object Object, EventArgs EventArgs)
		{
			DataGridViewAreasTributarias.Rows.Add(GenerarId(DataGridViewAreasTributarias, "AT"), "0.0", new DataGridViewButtonCell { Value = "..." }, "0", "0", "1.50", "1.50", "0.000", new DataGridViewButtonCell { Value = "X" });
			var DataGridViewRow = DataGridViewAreasTributarias.Rows[DataGridViewAreasTributarias.Rows.Count - 1];
			DataGridViewRow.Cells[ColumnaAreasTributariasArea].Tag = DataGridViewRow.Cells[ColumnaAreasTributariasArea].Value;
			DataGridViewRow.Cells[ColumnaAreasTributariasDotacion].Tag = DataGridViewRow.Cells[ColumnaAreasTributariasDotacion].Value;
			DataGridViewRow.Cells[ColumnaAreasTributariasAportacion].Tag = DataGridViewRow.Cells[ColumnaAreasTributariasAportacion].Value;
			DataGridViewRow.Cells[ColumnaAreasTributariasCoeficienteDeHarmon].Tag = DataGridViewRow.Cells[ColumnaAreasTributariasCoeficienteDeHarmon].Value;
			DataGridViewRow.Cells[ColumnaAreasTributariasCoeficienteDeSeguridad].Tag = DataGridViewRow.Cells[ColumnaAreasTributariasCoeficienteDeSeguridad].Value;

			// Editing starts in the area cell, the first value column after Id.
			DataGridViewAreasTributarias.CurrentCell = DataGridViewAreasTributarias.Rows[DataGridViewAreasTributarias.Rows.Count - 1].Cells[ColumnaAreasTributariasArea];
			DataGridViewAreasTributarias.BeginEdit(true);
			ActualizarAreasTributarias();
		}

		/// <summary>
		/// Checks every row of the three grids in order (habitational, drained units, tributary
		/// areas), field by field. The first zero found shows a warning, focuses and opens that
		/// cell, and returns with the record untouched. Only when all rows pass does it overwrite
		/// the direct flow, rebuild the three lists and close with OK.
		/// </summary>
		private void ButtonAceptarClick(object Object, EventArgs EventArgs)
		{
			foreach (DataGridViewRow DataGridViewRow in DataGridViewGastosHabitacionales.Rows)
			{
				var Poblacion = Convert.ToInt32(DataGridViewRow.Cells[ColumnaGastosHabitacionalesPoblacion].Value);
				// Edits that failed their check were already reverted, so a zero here means a
				// default that was never changed or a 0 that was accepted.
				if (Poblacion == 0)
				{
					HTPC.MyMessageBox.Show("Gasto Habitacional", "Es necesario indicar la Población.", HTPC.MyMessageBoxIcon.Warning);
					DataGridViewGastosHabitacionales.CurrentCell = DataGridViewRow.Cells[ColumnaGastosHabitacionalesPoblacion];
					DataGridViewGastosHabitacionales.BeginEdit(true);
					return;
				}

				var Dotacion = Convert.ToInt32(DataGridViewRow.Cells[ColumnaGastosHabitacionalesDotacion].Value);
				if (Dotacion == 0)
				{
					HTPC.MyMessageBox.Show("Gasto Habitacional", "Es necesario indicar la Dotacion.", HTPC.MyMessageBoxIcon.Warning);
					DataGridViewGastosHabitacionales.CurrentCell = DataGridViewRow.Cells[ColumnaGastosHabitacionalesDotacion];
					DataGridViewGastosHabitacionales.BeginEdit(true);
					return;
				}

				var Aportacion = Convert.ToInt32(DataGridViewRow.Cells[ColumnaGastosHabitacionalesAportacion].Value);
				// The edit handler already keeps contribution between 1 and 100 for edited cells,
				// so this mainly catches the zero default of a new row.
				if (Aportacion == 0)
				{
					HTPC.MyMessageBox.Show("Gasto Habitacional", "Es necesario indicar la Aportación.", HTPC.MyMessageBoxIcon.Warning);
					DataGridViewGastosHabitacionales.CurrentCell = DataGridViewRow.Cells[ColumnaGastosHabitacionalesAportacion];
					DataGridViewGastosHabitacionales.BeginEdit(true);
					return;
				}

				var CoeficienteDeSeguridad = Convert.ToDouble(DataGridViewRow.Cells[ColumnaGastosHabitacionalesCoeficienteDeSeguridad].Value);
				if (CoeficienteDeSeguridad == 0)
				{
					HTPC.MyMessageBox.Show("Gasto Habitacional", "Es necesario indicar el Coeficiente de Seguridad.", HTPC.MyMessageBoxIcon.Warning);
					DataGridViewGastosHabitacionales.CurrentCell = DataGridViewRow.Cells[ColumnaGastosHabitacionalesCoeficienteDeSeguridad];
					DataGridViewGastosHabitacionales.BeginEdit(true);
					return;
				}
			}

			foreach (DataGridViewRow DataGridViewRow in DataGridViewUnidadesDrenadas.Rows)
			{
				var Unidades = Convert.ToInt32(DataGridViewRow.Cells[ColumnaUnidadesDrenadasUnidadDrenada].Value);
				if (Unidades == 0)
				{
					HTPC.MyMessageBox.Show("Unidades Drenadas", "Es necesario indicar las Unidades Drenadas.", HTPC.MyMessageBoxIcon.Warning);
					DataGridViewUnidadesDrenadas.CurrentCell = DataGridViewRow.Cells[ColumnaUnidadesDrenadasUnidadDrenada];
					DataGridViewUnidadesDrenadas.BeginEdit(true);
					return;
				}

				var Densidad = Convert.ToDouble(DataGridViewRow.Cells[ColumnaUnidadesDrenadasDensidad].Value);
				if (Densidad == 0)
				{
					HTPC.MyMessageBox.Show("Unidades Drenadas", "Es necesario indicar la Densidad.", HTPC.MyMessageBoxIcon.Warning);
					DataGridViewUnidadesDrenadas.CurrentCell = DataGridViewRow.Cells[ColumnaUnidadesDrenadasDensidad];
					DataGridViewUnidadesDrenadas.BeginEdit(true);
					return;
				}

				var Dotacion = Convert.ToInt32(DataGridViewRow.Cells[ColumnaUnidadesDrenadasDotacion].Value);
				if (Dotacion == 0)
				{
					HTPC.MyMessageBox.Show("Unidades Drenadas", "Es necesario indicar la Dotación.", HTPC.MyMessageBoxIcon.Warning);
					DataGridViewUnidadesDrenadas.CurrentCell = DataGridViewRow.Cells[ColumnaUnidadesDrenadasDotacion];
					DataGridViewUnidadesDrenadas.BeginEdit(true);
					return;
				}

				var Aportacion = Convert.ToInt32(DataGridViewRow.Cells[ColumnaUnidadesDrenadasAportacion].Value);
				if (Aportacion == 0)
				{
					HTPC.MyMessageBox.Show("Unidades Drenadas", "Es necesario indicar la Aportación.", HTPC.MyMessageBoxIcon.Warning);
					DataGridViewUnidadesDrenadas.CurrentCell = DataGridViewRow.Cells[ColumnaUnidadesDrenadasAportacion];
					DataGridViewUnidadesDrenadas.BeginEdit(true);
					return;
				}

				var CoeficienteDeSeguridad = Convert.ToDouble(DataGridViewRow.Cells[ColumnaUnidadesDrenadasCoeficienteDeSeguridad].Value);
				if (CoeficienteDeSeguridad == 0)
				{
					HTPC.MyMessageBox.Show("Unidades Drenadas", "Es necesario indicar el Coeficiente de Seguridad.", HTPC.MyMessageBoxIcon.Warning);
					DataGridViewUnidadesDrenadas.CurrentCell = DataGridViewRow.Cells[ColumnaUnidadesDrenadasCoeficienteDeSeguridad];
					DataGridViewUnidadesDrenadas.BeginEdit(true);
					return;
				}
			}

			foreach (DataGridViewRow DataGridViewRow in DataGridViewAreasTributarias.Rows)
			{
				var Area = Convert.ToDouble(DataGridViewRow.Cells[ColumnaAreasTributariasArea].Value);
				if (Area == 0)
				{
					HTPC.MyMessageBox.Show("Áreas Tributarias", "Es necesario indicar un Área.", HTPC.MyMessageBoxIcon.Warning);
					DataGridViewAreasTributarias.CurrentCell = DataGridViewRow.Cells[ColumnaAreasTributariasArea];
					DataGridViewAreasTributarias.BeginEdit(true);
					return;
				}

				var Dotacion = Convert.ToInt32(DataGridViewRow.Cells[ColumnaAreasTributariasDotacion].Value);
				if (Dotacion == 0)
				{
					HTPC.MyMessageBox.Show("Áreas Tributarias", "Es necesario indicar una Dotación.", HTPC.MyMessageBoxIcon.Warning);
					DataGridViewAreasTributarias.CurrentCell = DataGridViewRow.Cells[ColumnaAreasTributariasDotacion];
					DataGridViewAreasTributarias.BeginEdit(true);
					return;
				}

				var Aportacion = Convert.ToInt32(DataGridViewRow.Cells[ColumnaAreasTributariasAportacion].Value);
				if (Aportacion == 0)
				{
					HTPC.MyMessageBox.Show("Áreas Tributarias", "Es necesario indicar la Aportación.", HTPC.MyMessageBoxIcon.Warning);
					DataGridViewAreasTributarias.CurrentCell = DataGridViewRow.Cells[ColumnaAreasTributariasAportacion];
					DataGridViewAreasTributarias.BeginEdit(true);
					return;
				}

				var CoeficienteDeHarmon = Convert.ToDouble(DataGridViewRow.Cells[ColumnaAreasTributariasCoeficienteDeHarmon].Value);
				if (CoeficienteDeHarmon == 0)
				{
					HTPC.MyMessageBox.Show("Áreas Tributarias", "Es necesario indicar el coeficiente de harmon.", HTPC.MyMessageBoxIcon.Warning);
					DataGridViewAreasTributarias.CurrentCell = DataGridViewRow.Cells[ColumnaAreasTributariasCoeficienteDeHarmon];
					DataGridViewAreasTributarias.BeginEdit(true);
					return;
				}

				var CoeficienteDeSeguridad = Convert.ToDouble(DataGridViewRow.Cells[ColumnaAreasTributariasCoeficienteDeSeguridad].Value);
				// For this grid the zero safety coefficient is checked only here, because the edit
				// handler accepts 0.
				if (CoeficienteDeSeguridad == 0)
				{
					HTPC.MyMessageBox.Show("Áreas Tributarias", "Es necesario indicar el Coeficiente de Seguridad.", HTPC.MyMessageBoxIcon.Warning);
					DataGridViewAreasTributarias.CurrentCell = DataGridViewRow.Cells[ColumnaAreasTributariasCoeficienteDeSeguridad];
					DataGridViewAreasTributarias.BeginEdit(true);
					return;
				}
			}

			// This runs only after every row passed, so a failed check never leaves the record
			// half-updated.
			GastoPuntualSanitario.GastoDirecto = Convert.ToDouble(NumericUpDownGastoDirecto.Value);

			// Each list is cleared and refilled from its grid. Deleted rows therefore vanish,
			// added rows appear, and list order follows grid order.
			GastoPuntualSanitario.GastosHabitacionales.Clear();
			foreach (DataGridViewRow DataGridViewRow in DataGridViewGastosHabitacionales.Rows)
			{
				var Id = Convert.ToString(DataGridViewRow.Cells[ColumnaGastosHabitacionalesId].Value);
				var Poblacion = Convert.ToInt32(DataGridViewRow.Cells[ColumnaGastosHabitacionalesPoblacion].Value);
				var Dotacion = Convert.ToInt32(DataGridViewRow.Cells[ColumnaGastosHabitacionalesDotacion].Value);
				var Aportacion = Convert.ToInt32(DataGridViewRow.Cells[ColumnaGastosHabitacionalesAportacion].Value);
				var CoeficienteDeSeguridad = Convert.ToDouble(DataGridViewRow.Cells[ColumnaGastosHabitacionalesCoeficienteDeSeguridad].Value);
				// The stored flow is the grid's "N3" text parsed back, so it carries at most three
				// decimals rather than the unrounded value returned by MotorParaCalculoHidraulico.
				var Gasto = Convert.ToDouble(DataGridViewRow.Cells[ColumnaGastosHabitacionalesGasto].Value);
				GastoPuntualSanitario.GastosHabitacionales.Add(new FormularioParaGastosPuntualesSanitarios.GastoPuntualSanitario.GastoHabitacional(Id, Poblacion, Dotacion, Aportacion, CoeficienteDeSeguridad, Gasto));
			}

			GastoPuntualSanitario.UnidadesDrenadas.Clear();
			foreach (DataGridViewRow DataGridViewRow in DataGridViewUnidadesDrenadas.Rows)
			{
				var Id = Convert.ToString(DataGridViewRow.Cells[ColumnaUnidadesDrenadasId].Value);
				var Unidades = Convert.ToInt32(DataGridViewRow.Cells[ColumnaUnidadesDrenadasUnidadDrenada].Value);
				var Densidad = Convert.ToDouble(DataGridViewRow.Cells[ColumnaUnidadesDrenadasDensidad].Value);
				var Dotacion = Convert.ToInt32(DataGridViewRow.Cells[ColumnaUnidadesDrenadasDotacion].Value);
				var Aportacion = Convert.ToInt32(DataGridViewRow.Cells[ColumnaUnidadesDrenadasAportacion].Value);
				var CoeficienteDeSeguridad = Convert.ToDouble(DataGridViewRow.Cells[ColumnaUnidadesDrenadasCoeficienteDeSeguridad].Value);
				var Gasto = Convert.ToDouble(DataGridViewRow.Cells[ColumnaUnidadesDrenadasGasto].Value);
				GastoPuntualSanitario.UnidadesDrenadas.Add(new FormularioParaGastosPuntualesSanitarios.GastoPuntualSanitario.UnidadDrenada(Id, Unidades, Densidad, Dotacion, Aportacion, CoeficienteDeSeguridad, Gasto));
			}

			GastoPuntualSanitario.AreasTributarias.Clear();
			foreach (DataGridViewRow DataGridViewRow in DataGridViewAreasTributarias.Rows)
			{
				var Id = Convert.ToString(DataGridViewRow.Cells[ColumnaAreasTributariasId].Value);
				var Area = Convert.ToDouble(DataGridViewRow.Cells[ColumnaAreasTributariasArea].Value);
				var Dotacion = Convert.ToInt32(DataGridViewRow.Cells[ColumnaAreasTributariasDotacion].Value);
				var Aportacion = Convert.ToInt32(DataGridViewRow.Cells[ColumnaAreasTributariasAportacion].Value);
				var CoeficienteDeHarmon = Convert.ToDouble(DataGridViewRow.Cells[ColumnaAreasTributariasCoeficienteDeHarmon].Value);
				var CoeficienteDeSeguridad = Convert.ToDouble(DataGridViewRow.Cells[ColumnaAreasTributariasCoeficienteDeSeguridad].Value);
				var Gasto = Convert.ToDouble(DataGridViewRow.Cells[ColumnaAreasTributariasGasto].Value);
				GastoPuntualSanitario.AreasTributarias.Add(new FormularioParaGastosPuntualesSanitarios.GastoPuntualSanitario.AreaTributaria(Id, Area, Dotacion, Aportacion, CoeficienteDeHarmon, CoeficienteDeSeguridad, Gasto));
			}

			// OK marks an accepted edit. ButtonCancelar's designer-set Cancel and the Yes from
			// area selection close without writing anything.
			DialogResult = SWF.DialogResult.OK;
			Close();
		}


		/// <summary>
		/// Holds designer components; Dispose releases it when it was created.
		/// </summary>
		private IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}


		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			SWF.DataGridViewCellStyle dataGridViewCellStyle1 = new SWF.DataGridViewCellStyle();
			SWF.DataGridViewCellStyle dataGridViewCellStyle2 = new SWF.DataGridViewCellStyle();
			SWF.DataGridViewCellStyle dataGridViewCellStyle3 = new SWF.DataGridViewCellStyle();
			SWF.DataGridViewCellStyle dataGridViewCellStyle4 = new SWF.DataGridViewCellStyle();
			SWF.DataGridViewCellStyle dataGridViewCellStyle5 = new SWF.DataGridViewCellStyle();
			SWF.DataGridViewCellStyle dataGridViewCellStyle6 = new SWF.DataGridViewCellStyle();
			SWF.DataGridViewCellStyle dataGridViewCellStyle7 = new SWF.DataGridViewCellStyle();
			SWF.DataGridViewCellStyle dataGridViewCellStyle8 = new SWF.DataGridViewCellStyle();
			SWF.DataGridViewCellStyle dataGridViewCellStyle9 = new SWF.DataGridViewCellStyle();
			SWF.DataGridViewCellStyle dataGridViewCellStyle10 = new SWF.DataGridViewCellStyle();
			SWF.DataGridViewCellStyle dataGridViewCellStyle11 = new SWF.DataGridViewCellStyle();
			SWF.DataGridViewCellStyle dataGridViewCellStyle12 = new SWF.DataGridViewCellStyle();
			SWF.DataGridViewCellStyle dataGridViewCellStyle13 = new SWF.DataGridViewCellStyle();
			SWF.DataGridViewCellStyle dataGridViewCellStyle14 = new SWF.DataGridViewCellStyle();
			SWF.DataGridViewCellStyle dataGridViewCellStyle15 = new SWF.DataGridViewCellStyle();
			SWF.DataGridViewCellStyle dataGridViewCellStyle16 = new SWF.DataGridViewCellStyle();
			SWF.DataGridViewCellStyle dataGridViewCellStyle17 = new SWF.DataGridViewCellStyle();
			SWF.DataGridViewCellStyle dataGridViewCellStyle18 = new SWF.DataGridViewCellStyle();
			SWF.DataGridViewCellStyle dataGridViewCellStyle19 = new SWF.DataGridViewCellStyle();
			SWF.DataGridViewCellStyle dataGridViewCellStyle20 = new SWF.DataGridViewCellStyle();
			SWF.DataGridViewCellStyle dataGridViewCellStyle21 = new SWF.DataGridViewCellStyle();
			SWF.DataGridViewCellStyle dataGridViewCellStyle22 = new SWF.DataGridViewCellStyle();
			SWF.DataGridViewCellStyle dataGridViewCellStyle23 = new SWF.DataGridViewCellStyle();
			SWF.DataGridViewCellStyle dataGridViewCellStyle24 = new SWF.DataGridViewCellStyle();
			SWF.DataGridViewCellStyle dataGridViewCellStyle25 = new SWF.DataGridViewCellStyle();
			SWF.DataGridViewCellStyle dataGridViewCellStyle26 = new SWF.DataGridViewCellStyle();
			SWF.DataGridViewCellStyle dataGridViewCellStyle27 = new SWF.DataGridViewCellStyle();
			SWF.DataGridViewCellStyle dataGridViewCellStyle28 = new SWF.DataGridViewCellStyle();
			SWF.DataGridViewCellStyle dataGridViewCellStyle29 = new SWF.DataGridViewCellStyle();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormularioParaGastoPuntualSanitario));
			this.GroupBox = new SWF.GroupBox();
			this.tableLayoutPanel1 = new SWF.TableLayoutPanel();
			this.groupBox1 = new SWF.GroupBox();
			this.tableLayoutPanel3 = new SWF.TableLayoutPanel();
			this.ButtonAgregarUnidadDrenada = new SWF.Button();
			this.DataGridViewUnidadesDrenadas = new RejillaDeDatos();
			this.label3 = new SWF.Label();
			this.TextBoxGastoUnidadesDrenadas = new SWF.TextBox();
			this.groupBox3 = new SWF.GroupBox();
			this.tableLayoutPanel2 = new SWF.TableLayoutPanel();
			this.DataGridViewGastosHabitacionales = new RejillaDeDatos();
			this.ButtonAgregarGastoHabitacional = new SWF.Button();
			this.label2 = new SWF.Label();
			this.TextBoxGastoHabitacional = new SWF.TextBox();
			this.groupBox2 = new SWF.GroupBox();
			this.tableLayoutPanel4 = new SWF.TableLayoutPanel();
			this.DataGridViewAreasTributarias = new RejillaDeDatos();
			this.ButtonAgregarAreaTributaria = new SWF.Button();
			this.label4 = new SWF.Label();
			this.TextBoxGastoAreasTributarias = new SWF.TextBox();
			this.label1 = new SWF.Label();
			this.NumericUpDownGastoDirecto = new SWF.NumericUpDown();
			this.label5 = new SWF.Label();
			this.TextBoxGastoTotal = new SWF.TextBox();
			this.ButtonAceptar = new SWF.Button();
			this.ButtonCancelar = new SWF.Button();
			this.dataGridViewTextBoxColumn1 = new SWF.DataGridViewTextBoxColumn();
			this.dataGridViewTextBoxColumn2 = new SWF.DataGridViewTextBoxColumn();
			this.dataGridViewTextBoxColumn3 = new SWF.DataGridViewTextBoxColumn();
			this.dataGridViewTextBoxColumn4 = new SWF.DataGridViewTextBoxColumn();
			this.dataGridViewTextBoxColumn5 = new SWF.DataGridViewTextBoxColumn();
			this.Column14 = new SWF.DataGridViewTextBoxColumn();
			this.dataGridViewButtonColumn1 = new SWF.DataGridViewButtonColumn();
			this.Column12 = new SWF.DataGridViewTextBoxColumn();
			this.Column1 = new SWF.DataGridViewTextBoxColumn();
			this.Column2 = new SWF.DataGridViewTextBoxColumn();
			this.Column3 = new SWF.DataGridViewTextBoxColumn();
			this.Column4 = new SWF.DataGridViewTextBoxColumn();
			this.Column15 = new SWF.DataGridViewTextBoxColumn();
			this.Column16 = new SWF.DataGridViewTextBoxColumn();
			this.Column5 = new SWF.DataGridViewButtonColumn();
			this.Column13 = new SWF.DataGridViewTextBoxColumn();
			this.Column6 = new SWF.DataGridViewTextBoxColumn();
			this.Column7 = new SWF.DataGridViewButtonColumn();
			this.Column8 = new SWF.DataGridViewTextBoxColumn();
			this.Column9 = new SWF.DataGridViewTextBoxColumn();
			this.Column10 = new SWF.DataGridViewTextBoxColumn();
			this.Column17 = new SWF.DataGridViewTextBoxColumn();
			this.Column18 = new SWF.DataGridViewTextBoxColumn();
			this.Column11 = new SWF.DataGridViewButtonColumn();
			this.GroupBox.SuspendLayout();
			this.tableLayoutPanel1.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.tableLayoutPanel3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.DataGridViewUnidadesDrenadas)).BeginInit();
			this.groupBox3.SuspendLayout();
			this.tableLayoutPanel2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.DataGridViewGastosHabitacionales)).BeginInit();
			this.groupBox2.SuspendLayout();
			this.tableLayoutPanel4.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.DataGridViewAreasTributarias)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.NumericUpDownGastoDirecto)).BeginInit();
			this.SuspendLayout();
			// 
			// GroupBox
			// 
			this.GroupBox.Controls.Add(this.tableLayoutPanel1);
			this.GroupBox.Location = new System.Drawing.Point(8, 8);
			this.GroupBox.Name = "GroupBox";
			this.GroupBox.Size = new System.Drawing.Size(885, 525);
			this.GroupBox.TabIndex = 0;
			this.GroupBox.TabStop = false;
			this.GroupBox.Text = "Red [XYZ] - Tramos [A-B]";
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.ColumnCount = 4;
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 200F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 200F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 106F));
			this.tableLayoutPanel1.Controls.Add(this.groupBox1, 0, 2);
			this.tableLayoutPanel1.Controls.Add(this.groupBox3, 0, 1);
			this.tableLayoutPanel1.Controls.Add(this.groupBox2, 0, 3);
			this.tableLayoutPanel1.Controls.Add(this.label1, 1, 0);
			this.tableLayoutPanel1.Controls.Add(this.NumericUpDownGastoDirecto, 3, 0);
			this.tableLayoutPanel1.Controls.Add(this.label5, 2, 4);
			this.tableLayoutPanel1.Controls.Add(this.TextBoxGastoTotal, 3, 4);
			this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel1.Location = new System.Drawing.Point(3, 17);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 6;
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 150F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 150F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 150F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel1.Size = new System.Drawing.Size(879, 505);
			this.tableLayoutPanel1.TabIndex = 0;
			// 
			// groupBox1
			// 
			this.tableLayoutPanel1.SetColumnSpan(this.groupBox1, 4);
			this.groupBox1.Controls.Add(this.tableLayoutPanel3);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox1.Location = new System.Drawing.Point(3, 180);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(873, 144);
			this.groupBox1.TabIndex = 1;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Unidades Drenadas";
			// 
			// tableLayoutPanel3
			// 
			this.tableLayoutPanel3.ColumnCount = 4;
			this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 200F));
			this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 200F));
			this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
			this.tableLayoutPanel3.Controls.Add(this.ButtonAgregarUnidadDrenada, 0, 1);
			this.tableLayoutPanel3.Controls.Add(this.DataGridViewUnidadesDrenadas, 0, 0);
			this.tableLayoutPanel3.Controls.Add(this.label3, 2, 1);
			this.tableLayoutPanel3.Controls.Add(this.TextBoxGastoUnidadesDrenadas, 3, 1);
			this.tableLayoutPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel3.Location = new System.Drawing.Point(3, 17);
			this.tableLayoutPanel3.Name = "tableLayoutPanel3";
			this.tableLayoutPanel3.RowCount = 2;
			this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
			this.tableLayoutPanel3.Size = new System.Drawing.Size(867, 124);
			this.tableLayoutPanel3.TabIndex = 0;
			// 
			// ButtonAgregarUnidadDrenada
			// 
			this.ButtonAgregarUnidadDrenada.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ButtonAgregarUnidadDrenada.Location = new System.Drawing.Point(0, 97);
			this.ButtonAgregarUnidadDrenada.Margin = new System.Windows.Forms.Padding(0);
			this.ButtonAgregarUnidadDrenada.Name = "ButtonAgregarUnidadDrenada";
			this.ButtonAgregarUnidadDrenada.Size = new System.Drawing.Size(200, 27);
			this.ButtonAgregarUnidadDrenada.TabIndex = 3;
			this.ButtonAgregarUnidadDrenada.Text = "Agregar Unidades Drenadas";
			this.ButtonAgregarUnidadDrenada.UseVisualStyleBackColor = true;
			this.ButtonAgregarUnidadDrenada.Click += new System.EventHandler(this.ButtonAgregarUnidadDrenadaClick);
			// 
			// DataGridViewUnidadesDrenadas
			// 
			this.DataGridViewUnidadesDrenadas.AllowUserToAddRows = false;
			this.DataGridViewUnidadesDrenadas.AllowUserToDeleteRows = false;
			this.DataGridViewUnidadesDrenadas.AllowUserToResizeColumns = false;
			this.DataGridViewUnidadesDrenadas.AllowUserToResizeRows = false;
			dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
			dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
			dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
			dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.DataGridViewUnidadesDrenadas.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
			this.DataGridViewUnidadesDrenadas.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.DataGridViewUnidadesDrenadas.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column12,
            this.Column1,
            this.Column2,
            this.Column3,
            this.Column4,
            this.Column15,
            this.Column16,
            this.Column5});
			this.tableLayoutPanel3.SetColumnSpan(this.DataGridViewUnidadesDrenadas, 4);
			dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
			dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
			dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
			dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
			this.DataGridViewUnidadesDrenadas.DefaultCellStyle = dataGridViewCellStyle2;
			this.DataGridViewUnidadesDrenadas.Dock = System.Windows.Forms.DockStyle.Fill;
			this.DataGridViewUnidadesDrenadas.Location = new System.Drawing.Point(3, 3);
			this.DataGridViewUnidadesDrenadas.Name = "DataGridViewUnidadesDrenadas";
			this.DataGridViewUnidadesDrenadas.RowHeadersVisible = false;
			this.DataGridViewUnidadesDrenadas.ShowCellErrors = false;
			this.DataGridViewUnidadesDrenadas.ShowCellToolTips = false;
			this.DataGridViewUnidadesDrenadas.ShowEditingIcon = false;
			this.DataGridViewUnidadesDrenadas.ShowRowErrors = false;
			this.DataGridViewUnidadesDrenadas.Size = new System.Drawing.Size(861, 91);
			this.DataGridViewUnidadesDrenadas.TabIndex = 1;
			this.DataGridViewUnidadesDrenadas.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.DataGridViewUnidadesDrenadasCellMouseClick);
			this.DataGridViewUnidadesDrenadas.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.DataGridViewUnidadesDrenadasCellValueChanged);
			this.DataGridViewUnidadesDrenadas.CurrentCellDirtyStateChanged += new System.EventHandler(this.DataGridViewUnidadesDrenadasCurrentCellDirtyStateChanged);
			this.DataGridViewUnidadesDrenadas.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.DataGridViewUnidadesDrenadasEditingControlShowing);
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Dock = System.Windows.Forms.DockStyle.Fill;
			this.label3.Location = new System.Drawing.Point(570, 97);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(194, 27);
			this.label3.TabIndex = 8;
			this.label3.Text = "Gasto Unidades Drenadas (lps):";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// TextBoxGastoUnidadesDrenadas
			// 
			this.TextBoxGastoUnidadesDrenadas.Dock = System.Windows.Forms.DockStyle.Fill;
			this.TextBoxGastoUnidadesDrenadas.Location = new System.Drawing.Point(770, 100);
			this.TextBoxGastoUnidadesDrenadas.Name = "TextBoxGastoUnidadesDrenadas";
			this.TextBoxGastoUnidadesDrenadas.Size = new System.Drawing.Size(94, 21);
			this.TextBoxGastoUnidadesDrenadas.TabIndex = 11;
			this.TextBoxGastoUnidadesDrenadas.Text = "0.00";
			// 
			// groupBox3
			// 
			this.tableLayoutPanel1.SetColumnSpan(this.groupBox3, 4);
			this.groupBox3.Controls.Add(this.tableLayoutPanel2);
			this.groupBox3.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox3.Location = new System.Drawing.Point(3, 30);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(873, 144);
			this.groupBox3.TabIndex = 5;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "Gastos Habitacionales";
			// 
			// tableLayoutPanel2
			// 
			this.tableLayoutPanel2.ColumnCount = 4;
			this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 200F));
			this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 200F));
			this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
			this.tableLayoutPanel2.Controls.Add(this.DataGridViewGastosHabitacionales, 0, 0);
			this.tableLayoutPanel2.Controls.Add(this.ButtonAgregarGastoHabitacional, 0, 1);
			this.tableLayoutPanel2.Controls.Add(this.label2, 2, 1);
			this.tableLayoutPanel2.Controls.Add(this.TextBoxGastoHabitacional, 3, 1);
			this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel2.Location = new System.Drawing.Point(3, 17);
			this.tableLayoutPanel2.Name = "tableLayoutPanel2";
			this.tableLayoutPanel2.RowCount = 2;
			this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
			this.tableLayoutPanel2.Size = new System.Drawing.Size(867, 124);
			this.tableLayoutPanel2.TabIndex = 0;
			// 
			// DataGridViewGastosHabitacionales
			// 
			this.DataGridViewGastosHabitacionales.AllowUserToAddRows = false;
			this.DataGridViewGastosHabitacionales.AllowUserToDeleteRows = false;
			this.DataGridViewGastosHabitacionales.AllowUserToResizeColumns = false;
			this.DataGridViewGastosHabitacionales.AllowUserToResizeRows = false;
			dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
			dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
			dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
			dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.DataGridViewGastosHabitacionales.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle3;
			this.DataGridViewGastosHabitacionales.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.DataGridViewGastosHabitacionales.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewTextBoxColumn1,
            this.dataGridViewTextBoxColumn2,
            this.dataGridViewTextBoxColumn3,
            this.dataGridViewTextBoxColumn4,
            this.dataGridViewTextBoxColumn5,
            this.Column14,
            this.dataGridViewButtonColumn1});
			this.tableLayoutPanel2.SetColumnSpan(this.DataGridViewGastosHabitacionales, 4);
			dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.Window;
			dataGridViewCellStyle4.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
			dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.ControlText;
			dataGridViewCellStyle4.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
			this.DataGridViewGastosHabitacionales.DefaultCellStyle = dataGridViewCellStyle4;
			this.DataGridViewGastosHabitacionales.Dock = System.Windows.Forms.DockStyle.Fill;
			this.DataGridViewGastosHabitacionales.Location = new System.Drawing.Point(3, 3);
			this.DataGridViewGastosHabitacionales.Name = "DataGridViewGastosHabitacionales";
			this.DataGridViewGastosHabitacionales.RowHeadersVisible = false;
			this.DataGridViewGastosHabitacionales.ShowCellErrors = false;
			this.DataGridViewGastosHabitacionales.ShowCellToolTips = false;
			this.DataGridViewGastosHabitacionales.ShowEditingIcon = false;
			this.DataGridViewGastosHabitacionales.ShowRowErrors = false;
			this.DataGridViewGastosHabitacionales.Size = new System.Drawing.Size(861, 91);
			this.DataGridViewGastosHabitacionales.TabIndex = 2;
			this.DataGridViewGastosHabitacionales.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.DataGridViewGastosHabitacionalesCellMouseClick);
			this.DataGridViewGastosHabitacionales.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.DataGridViewGastosHabitacionalesCellValueChanged);
			this.DataGridViewGastosHabitacionales.CurrentCellDirtyStateChanged += new System.EventHandler(this.DataGridViewGastosHabitacionalesCurrentCellDirtyStateChanged);
			this.DataGridViewGastosHabitacionales.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.DataGridViewGastosHabitacionalesEditingControlShowing);
			// 
			// ButtonAgregarGastoHabitacional
			// 
			this.ButtonAgregarGastoHabitacional.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ButtonAgregarGastoHabitacional.Location = new System.Drawing.Point(0, 97);
			this.ButtonAgregarGastoHabitacional.Margin = new System.Windows.Forms.Padding(0);
			this.ButtonAgregarGastoHabitacional.Name = "ButtonAgregarGastoHabitacional";
			this.ButtonAgregarGastoHabitacional.Size = new System.Drawing.Size(200, 27);
			this.ButtonAgregarGastoHabitacional.TabIndex = 6;
			this.ButtonAgregarGastoHabitacional.Text = "Agregar Gasto Habitacional";
			this.ButtonAgregarGastoHabitacional.UseVisualStyleBackColor = true;
			this.ButtonAgregarGastoHabitacional.Click += new System.EventHandler(this.ButtonAgregarGastoHabitacionalClick);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.label2.Location = new System.Drawing.Point(570, 97);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(194, 27);
			this.label2.TabIndex = 7;
			this.label2.Text = "Gasto Habitacional (lps):";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// TextBoxGastoHabitacional
			// 
			this.TextBoxGastoHabitacional.Dock = System.Windows.Forms.DockStyle.Fill;
			this.TextBoxGastoHabitacional.Location = new System.Drawing.Point(770, 100);
			this.TextBoxGastoHabitacional.Name = "TextBoxGastoHabitacional";
			this.TextBoxGastoHabitacional.Size = new System.Drawing.Size(94, 21);
			this.TextBoxGastoHabitacional.TabIndex = 10;
			this.TextBoxGastoHabitacional.Text = "0.00";
			// 
			// groupBox2
			// 
			this.tableLayoutPanel1.SetColumnSpan(this.groupBox2, 4);
			this.groupBox2.Controls.Add(this.tableLayoutPanel4);
			this.groupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox2.Location = new System.Drawing.Point(3, 330);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(873, 144);
			this.groupBox2.TabIndex = 2;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Áreas Tributarias";
			// 
			// tableLayoutPanel4
			// 
			this.tableLayoutPanel4.ColumnCount = 4;
			this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 200F));
			this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 200F));
			this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
			this.tableLayoutPanel4.Controls.Add(this.DataGridViewAreasTributarias, 0, 0);
			this.tableLayoutPanel4.Controls.Add(this.ButtonAgregarAreaTributaria, 0, 1);
			this.tableLayoutPanel4.Controls.Add(this.label4, 2, 1);
			this.tableLayoutPanel4.Controls.Add(this.TextBoxGastoAreasTributarias, 3, 1);
			this.tableLayoutPanel4.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel4.Location = new System.Drawing.Point(3, 17);
			this.tableLayoutPanel4.Name = "tableLayoutPanel4";
			this.tableLayoutPanel4.RowCount = 2;
			this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
			this.tableLayoutPanel4.Size = new System.Drawing.Size(867, 124);
			this.tableLayoutPanel4.TabIndex = 0;
			// 
			// DataGridViewAreasTributarias
			// 
			this.DataGridViewAreasTributarias.AllowUserToAddRows = false;
			this.DataGridViewAreasTributarias.AllowUserToDeleteRows = false;
			this.DataGridViewAreasTributarias.AllowUserToResizeColumns = false;
			this.DataGridViewAreasTributarias.AllowUserToResizeRows = false;
			dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			dataGridViewCellStyle5.BackColor = System.Drawing.SystemColors.Control;
			dataGridViewCellStyle5.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
			dataGridViewCellStyle5.ForeColor = System.Drawing.SystemColors.WindowText;
			dataGridViewCellStyle5.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle5.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle5.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.DataGridViewAreasTributarias.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle5;
			this.DataGridViewAreasTributarias.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.DataGridViewAreasTributarias.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column13,
            this.Column6,
            this.Column7,
            this.Column8,
            this.Column9,
            this.Column10,
            this.Column17,
            this.Column18,
            this.Column11});
			this.tableLayoutPanel4.SetColumnSpan(this.DataGridViewAreasTributarias, 4);
			dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			dataGridViewCellStyle6.BackColor = System.Drawing.SystemColors.Window;
			dataGridViewCellStyle6.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
			dataGridViewCellStyle6.ForeColor = System.Drawing.SystemColors.ControlText;
			dataGridViewCellStyle6.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle6.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle6.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
			this.DataGridViewAreasTributarias.DefaultCellStyle = dataGridViewCellStyle6;
			this.DataGridViewAreasTributarias.Dock = System.Windows.Forms.DockStyle.Fill;
			this.DataGridViewAreasTributarias.Location = new System.Drawing.Point(3, 3);
			this.DataGridViewAreasTributarias.Name = "DataGridViewAreasTributarias";
			this.DataGridViewAreasTributarias.RowHeadersVisible = false;
			this.DataGridViewAreasTributarias.ShowCellErrors = false;
			this.DataGridViewAreasTributarias.ShowCellToolTips = false;
			this.DataGridViewAreasTributarias.ShowEditingIcon = false;
			this.DataGridViewAreasTributarias.ShowRowErrors = false;
			this.DataGridViewAreasTributarias.Size = new System.Drawing.Size(861, 91);
			this.DataGridViewAreasTributarias.TabIndex = 1;
			this.DataGridViewAreasTributarias.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.DataGridViewDataGridViewAreasTributariasCellMouseClick);
			this.DataGridViewAreasTributarias.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.DataGridViewDataGridViewAreasTributariasCellValueChanged);
			this.DataGridViewAreasTributarias.CurrentCellDirtyStateChanged += new System.EventHandler(this.DataGridViewDataGridViewAreasTributariasCurrentCellDirtyStateChanged);
			this.DataGridViewAreasTributarias.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.DataGridViewDataGridViewAreasTributariasEditingControlShowing);
			// 
			// ButtonAgregarAreaTributaria
			// 
			this.ButtonAgregarAreaTributaria.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ButtonAgregarAreaTributaria.Location = new System.Drawing.Point(0, 97);
			this.ButtonAgregarAreaTributaria.Margin = new System.Windows.Forms.Padding(0);
			this.ButtonAgregarAreaTributaria.Name = "ButtonAgregarAreaTributaria";
			this.ButtonAgregarAreaTributaria.Size = new System.Drawing.Size(200, 27);
			this.ButtonAgregarAreaTributaria.TabIndex = 4;
			this.ButtonAgregarAreaTributaria.Text = "Agregar Área Tributaria";
			this.ButtonAgregarAreaTributaria.UseVisualStyleBackColor = true;
			this.ButtonAgregarAreaTributaria.Click += new System.EventHandler(this.ButtonAgregarAreaTributariaClick);
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Dock = System.Windows.Forms.DockStyle.Fill;
			this.label4.Location = new System.Drawing.Point(570, 97);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(194, 27);
			this.label4.TabIndex = 9;
			this.label4.Text = "Gasto Áreas Tributarias (lps):";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// TextBoxGastoAreasTributarias
			// 
			this.TextBoxGastoAreasTributarias.Dock = System.Windows.Forms.DockStyle.Fill;
			this.TextBoxGastoAreasTributarias.Location = new System.Drawing.Point(770, 100);
			this.TextBoxGastoAreasTributarias.Name = "TextBoxGastoAreasTributarias";
			this.TextBoxGastoAreasTributarias.Size = new System.Drawing.Size(94, 21);
			this.TextBoxGastoAreasTributarias.TabIndex = 12;
			this.TextBoxGastoAreasTributarias.Text = "0.00";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.tableLayoutPanel1.SetColumnSpan(this.label1, 2);
			this.label1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.label1.Location = new System.Drawing.Point(203, 0);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(567, 27);
			this.label1.TabIndex = 0;
			this.label1.Text = "Gasto Puntual Sanitario (lps):";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// NumericUpDownGastoDirecto
			// 
			this.NumericUpDownGastoDirecto.DecimalPlaces = 3;
			this.NumericUpDownGastoDirecto.Dock = System.Windows.Forms.DockStyle.Fill;
			this.NumericUpDownGastoDirecto.Location = new System.Drawing.Point(776, 3);
			this.NumericUpDownGastoDirecto.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
			this.NumericUpDownGastoDirecto.Name = "NumericUpDownGastoDirecto";
			this.NumericUpDownGastoDirecto.Size = new System.Drawing.Size(100, 21);
			this.NumericUpDownGastoDirecto.TabIndex = 1;
			this.NumericUpDownGastoDirecto.ValueChanged += new System.EventHandler(this.NumericUpDownGastoDirectoValueChanged);
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Dock = System.Windows.Forms.DockStyle.Fill;
			this.label5.Location = new System.Drawing.Point(576, 477);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(194, 27);
			this.label5.TabIndex = 13;
			this.label5.Text = "Gasto Total (lps):";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// TextBoxGastoTotal
			// 
			this.TextBoxGastoTotal.BackColor = System.Drawing.Color.White;
			this.TextBoxGastoTotal.Dock = System.Windows.Forms.DockStyle.Fill;
			this.TextBoxGastoTotal.Location = new System.Drawing.Point(776, 480);
			this.TextBoxGastoTotal.Name = "TextBoxGastoTotal";
			this.TextBoxGastoTotal.ReadOnly = true;
			this.TextBoxGastoTotal.Size = new System.Drawing.Size(100, 21);
			this.TextBoxGastoTotal.TabIndex = 14;
			this.TextBoxGastoTotal.Text = "0.00";
			// 
			// ButtonAceptar
			// 
			this.ButtonAceptar.Location = new System.Drawing.Point(687, 539);
			this.ButtonAceptar.Name = "ButtonAceptar";
			this.ButtonAceptar.Size = new System.Drawing.Size(100, 34);
			this.ButtonAceptar.TabIndex = 1;
			this.ButtonAceptar.Text = "Aceptar";
			this.ButtonAceptar.UseVisualStyleBackColor = true;
			this.ButtonAceptar.Click += new System.EventHandler(this.ButtonAceptarClick);
			// 
			// ButtonCancelar
			// 
			this.ButtonCancelar.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.ButtonCancelar.Location = new System.Drawing.Point(793, 539);
			this.ButtonCancelar.Name = "ButtonCancelar";
			this.ButtonCancelar.Size = new System.Drawing.Size(100, 34);
			this.ButtonCancelar.TabIndex = 2;
			this.ButtonCancelar.Text = "Cancelar";
			this.ButtonCancelar.UseVisualStyleBackColor = true;
			// 
			// dataGridViewTextBoxColumn1
			// 
			dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			dataGridViewCellStyle7.BackColor = System.Drawing.Color.WhiteSmoke;
			dataGridViewCellStyle7.ForeColor = System.Drawing.Color.Black;
			this.dataGridViewTextBoxColumn1.DefaultCellStyle = dataGridViewCellStyle7;
			this.dataGridViewTextBoxColumn1.Frozen = true;
			this.dataGridViewTextBoxColumn1.HeaderText = "Id";
			this.dataGridViewTextBoxColumn1.MinimumWidth = 70;
			this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
			this.dataGridViewTextBoxColumn1.ReadOnly = true;
			this.dataGridViewTextBoxColumn1.Resizable = System.Windows.Forms.DataGridViewTriState.False;
			this.dataGridViewTextBoxColumn1.Width = 70;
			// 
			// dataGridViewTextBoxColumn2
			// 
			dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			this.dataGridViewTextBoxColumn2.DefaultCellStyle = dataGridViewCellStyle8;
			this.dataGridViewTextBoxColumn2.Frozen = true;
			this.dataGridViewTextBoxColumn2.HeaderText = "Población Hab.";
			this.dataGridViewTextBoxColumn2.MinimumWidth = 140;
			this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
			this.dataGridViewTextBoxColumn2.Resizable = System.Windows.Forms.DataGridViewTriState.False;
			this.dataGridViewTextBoxColumn2.Width = 140;
			// 
			// dataGridViewTextBoxColumn3
			// 
			dataGridViewCellStyle9.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			this.dataGridViewTextBoxColumn3.DefaultCellStyle = dataGridViewCellStyle9;
			this.dataGridViewTextBoxColumn3.Frozen = true;
			this.dataGridViewTextBoxColumn3.HeaderText = "Dotación(l/hab/día)";
			this.dataGridViewTextBoxColumn3.MinimumWidth = 140;
			this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
			this.dataGridViewTextBoxColumn3.Resizable = System.Windows.Forms.DataGridViewTriState.False;
			this.dataGridViewTextBoxColumn3.Width = 140;
			// 
			// dataGridViewTextBoxColumn4
			// 
			dataGridViewCellStyle10.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			this.dataGridViewTextBoxColumn4.DefaultCellStyle = dataGridViewCellStyle10;
			this.dataGridViewTextBoxColumn4.Frozen = true;
			this.dataGridViewTextBoxColumn4.HeaderText = "Aportación(%)";
			this.dataGridViewTextBoxColumn4.MinimumWidth = 140;
			this.dataGridViewTextBoxColumn4.Name = "dataGridViewTextBoxColumn4";
			this.dataGridViewTextBoxColumn4.Resizable = System.Windows.Forms.DataGridViewTriState.False;
			this.dataGridViewTextBoxColumn4.ToolTipText = "Dotación";
			this.dataGridViewTextBoxColumn4.Width = 140;
			// 
			// dataGridViewTextBoxColumn5
			// 
			dataGridViewCellStyle11.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			this.dataGridViewTextBoxColumn5.DefaultCellStyle = dataGridViewCellStyle11;
			this.dataGridViewTextBoxColumn5.Frozen = true;
			this.dataGridViewTextBoxColumn5.HeaderText = "Coef. de Seguridad";
			this.dataGridViewTextBoxColumn5.MinimumWidth = 140;
			this.dataGridViewTextBoxColumn5.Name = "dataGridViewTextBoxColumn5";
			this.dataGridViewTextBoxColumn5.Resizable = System.Windows.Forms.DataGridViewTriState.False;
			this.dataGridViewTextBoxColumn5.Width = 175;
			// 
			// Column14
			// 
			this.Column14.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			dataGridViewCellStyle12.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			dataGridViewCellStyle12.BackColor = System.Drawing.Color.WhiteSmoke;
			dataGridViewCellStyle12.ForeColor = System.Drawing.Color.Black;
			this.Column14.DefaultCellStyle = dataGridViewCellStyle12;
			this.Column14.HeaderText = "Gasto(lps)";
			this.Column14.MinimumWidth = 120;
			this.Column14.Name = "Column14";
			this.Column14.ReadOnly = true;
			this.Column14.Resizable = System.Windows.Forms.DataGridViewTriState.False;
			// 
			// dataGridViewButtonColumn1
			// 
			dataGridViewCellStyle13.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			dataGridViewCellStyle13.BackColor = System.Drawing.Color.Red;
			dataGridViewCellStyle13.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			dataGridViewCellStyle13.ForeColor = System.Drawing.Color.White;
			dataGridViewCellStyle13.SelectionBackColor = System.Drawing.Color.Red;
			dataGridViewCellStyle13.SelectionForeColor = System.Drawing.Color.White;
			this.dataGridViewButtonColumn1.DefaultCellStyle = dataGridViewCellStyle13;
			this.dataGridViewButtonColumn1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.dataGridViewButtonColumn1.HeaderText = "";
			this.dataGridViewButtonColumn1.MinimumWidth = 25;
			this.dataGridViewButtonColumn1.Name = "dataGridViewButtonColumn1";
			this.dataGridViewButtonColumn1.Resizable = System.Windows.Forms.DataGridViewTriState.False;
			this.dataGridViewButtonColumn1.ToolTipText = "Eliminar";
			this.dataGridViewButtonColumn1.Width = 25;
			// 
			// Column12
			// 
			dataGridViewCellStyle14.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			dataGridViewCellStyle14.BackColor = System.Drawing.Color.WhiteSmoke;
			dataGridViewCellStyle14.ForeColor = System.Drawing.Color.Black;
			this.Column12.DefaultCellStyle = dataGridViewCellStyle14;
			this.Column12.Frozen = true;
			this.Column12.HeaderText = "Id";
			this.Column12.MinimumWidth = 70;
			this.Column12.Name = "Column12";
			this.Column12.ReadOnly = true;
			this.Column12.Resizable = System.Windows.Forms.DataGridViewTriState.False;
			this.Column12.Width = 70;
			// 
			// Column1
			// 
			dataGridViewCellStyle15.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			this.Column1.DefaultCellStyle = dataGridViewCellStyle15;
			this.Column1.Frozen = true;
			this.Column1.HeaderText = "U. Drenadas";
			this.Column1.MinimumWidth = 105;
			this.Column1.Name = "Column1";
			this.Column1.Resizable = System.Windows.Forms.DataGridViewTriState.False;
			this.Column1.Width = 105;
			// 
			// Column2
			// 
			dataGridViewCellStyle16.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			this.Column2.DefaultCellStyle = dataGridViewCellStyle16;
			this.Column2.Frozen = true;
			this.Column2.HeaderText = "Densidad Hab/UD";
			this.Column2.MinimumWidth = 135;
			this.Column2.Name = "Column2";
			this.Column2.Resizable = System.Windows.Forms.DataGridViewTriState.False;
			this.Column2.Width = 135;
			// 
			// Column3
			// 
			dataGridViewCellStyle17.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			this.Column3.DefaultCellStyle = dataGridViewCellStyle17;
			this.Column3.Frozen = true;
			this.Column3.HeaderText = "Dotación(l/hab/día)";
			this.Column3.MinimumWidth = 140;
			this.Column3.Name = "Column3";
			this.Column3.Resizable = System.Windows.Forms.DataGridViewTriState.False;
			this.Column3.Width = 140;
			// 
			// Column4
			// 
			dataGridViewCellStyle18.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			this.Column4.DefaultCellStyle = dataGridViewCellStyle18;
			this.Column4.Frozen = true;
			this.Column4.HeaderText = "Aportación(%)";
			this.Column4.MinimumWidth = 110;
			this.Column4.Name = "Column4";
			this.Column4.Resizable = System.Windows.Forms.DataGridViewTriState.False;
			this.Column4.Width = 110;
			// 
			// Column15
			// 
			dataGridViewCellStyle19.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			this.Column15.DefaultCellStyle = dataGridViewCellStyle19;
			this.Column15.Frozen = true;
			this.Column15.HeaderText = "Coef. de Seguridad";
			this.Column15.MinimumWidth = 140;
			this.Column15.Name = "Column15";
			this.Column15.Resizable = System.Windows.Forms.DataGridViewTriState.False;
			this.Column15.Width = 140;
			// 
			// Column16
			// 
			this.Column16.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			dataGridViewCellStyle20.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			dataGridViewCellStyle20.BackColor = System.Drawing.Color.WhiteSmoke;
			dataGridViewCellStyle20.ForeColor = System.Drawing.Color.Black;
			this.Column16.DefaultCellStyle = dataGridViewCellStyle20;
			this.Column16.HeaderText = "Gasto(lps)";
			this.Column16.MinimumWidth = 120;
			this.Column16.Name = "Column16";
			this.Column16.ReadOnly = true;
			this.Column16.Resizable = System.Windows.Forms.DataGridViewTriState.False;
			// 
			// Column5
			// 
			dataGridViewCellStyle21.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			dataGridViewCellStyle21.BackColor = System.Drawing.Color.Red;
			dataGridViewCellStyle21.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			dataGridViewCellStyle21.ForeColor = System.Drawing.Color.White;
			dataGridViewCellStyle21.SelectionBackColor = System.Drawing.Color.Red;
			dataGridViewCellStyle21.SelectionForeColor = System.Drawing.Color.White;
			this.Column5.DefaultCellStyle = dataGridViewCellStyle21;
			this.Column5.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.Column5.HeaderText = "";
			this.Column5.MinimumWidth = 25;
			this.Column5.Name = "Column5";
			this.Column5.Resizable = System.Windows.Forms.DataGridViewTriState.False;
			this.Column5.ToolTipText = "Eliminar";
			this.Column5.Width = 25;
			// 
			// Column13
			// 
			dataGridViewCellStyle22.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			dataGridViewCellStyle22.BackColor = System.Drawing.Color.WhiteSmoke;
			dataGridViewCellStyle22.ForeColor = System.Drawing.Color.Black;
			this.Column13.DefaultCellStyle = dataGridViewCellStyle22;
			this.Column13.Frozen = true;
			this.Column13.HeaderText = "Id";
			this.Column13.MinimumWidth = 70;
			this.Column13.Name = "Column13";
			this.Column13.ReadOnly = true;
			this.Column13.Resizable = System.Windows.Forms.DataGridViewTriState.False;
			this.Column13.Width = 70;
			// 
			// Column6
			// 
			dataGridViewCellStyle23.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			this.Column6.DefaultCellStyle = dataGridViewCellStyle23;
			this.Column6.Frozen = true;
			this.Column6.HeaderText = "Área(m²)";
			this.Column6.MinimumWidth = 85;
			this.Column6.Name = "Column6";
			this.Column6.Resizable = System.Windows.Forms.DataGridViewTriState.False;
			this.Column6.Width = 85;
			// 
			// Column7
			// 
			this.Column7.Frozen = true;
			this.Column7.HeaderText = "";
			this.Column7.MinimumWidth = 25;
			this.Column7.Name = "Column7";
			this.Column7.Resizable = System.Windows.Forms.DataGridViewTriState.False;
			this.Column7.Width = 25;
			// 
			// Column8
			// 
			dataGridViewCellStyle24.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			this.Column8.DefaultCellStyle = dataGridViewCellStyle24;
			this.Column8.Frozen = true;
			this.Column8.HeaderText = "Dotación(l/m²/día)";
			this.Column8.MinimumWidth = 140;
			this.Column8.Name = "Column8";
			this.Column8.Resizable = System.Windows.Forms.DataGridViewTriState.False;
			this.Column8.Width = 140;
			// 
			// Column9
			// 
			dataGridViewCellStyle25.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			this.Column9.DefaultCellStyle = dataGridViewCellStyle25;
			this.Column9.Frozen = true;
			this.Column9.HeaderText = "Aportación(%)";
			this.Column9.MinimumWidth = 110;
			this.Column9.Name = "Column9";
			this.Column9.Resizable = System.Windows.Forms.DataGridViewTriState.False;
			this.Column9.Width = 110;
			// 
			// Column10
			// 
			dataGridViewCellStyle26.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			this.Column10.DefaultCellStyle = dataGridViewCellStyle26;
			this.Column10.Frozen = true;
			this.Column10.HeaderText = "Coef. de Harmon";
			this.Column10.MinimumWidth = 125;
			this.Column10.Name = "Column10";
			this.Column10.Resizable = System.Windows.Forms.DataGridViewTriState.False;
			this.Column10.Width = 125;
			// 
			// Column17
			// 
			dataGridViewCellStyle27.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			this.Column17.DefaultCellStyle = dataGridViewCellStyle27;
			this.Column17.Frozen = true;
			this.Column17.HeaderText = "Coef. de Seguridad";
			this.Column17.MinimumWidth = 140;
			this.Column17.Name = "Column17";
			this.Column17.Resizable = System.Windows.Forms.DataGridViewTriState.False;
			this.Column17.Width = 140;
			// 
			// Column18
			// 
			this.Column18.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			dataGridViewCellStyle28.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			dataGridViewCellStyle28.BackColor = System.Drawing.Color.WhiteSmoke;
			dataGridViewCellStyle28.ForeColor = System.Drawing.Color.Black;
			this.Column18.DefaultCellStyle = dataGridViewCellStyle28;
			this.Column18.HeaderText = "Gasto(lps)";
			this.Column18.MinimumWidth = 75;
			this.Column18.Name = "Column18";
			this.Column18.ReadOnly = true;
			this.Column18.Resizable = System.Windows.Forms.DataGridViewTriState.False;
			// 
			// Column11
			// 
			dataGridViewCellStyle29.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			dataGridViewCellStyle29.BackColor = System.Drawing.Color.Red;
			dataGridViewCellStyle29.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			dataGridViewCellStyle29.ForeColor = System.Drawing.Color.White;
			dataGridViewCellStyle29.SelectionBackColor = System.Drawing.Color.Red;
			dataGridViewCellStyle29.SelectionForeColor = System.Drawing.Color.White;
			this.Column11.DefaultCellStyle = dataGridViewCellStyle29;
			this.Column11.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.Column11.HeaderText = "";
			this.Column11.MinimumWidth = 25;
			this.Column11.Name = "Column11";
			this.Column11.Resizable = System.Windows.Forms.DataGridViewTriState.False;
			this.Column11.Width = 25;
			// 
			// FormularioParaGastoPuntualSanitario
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(904, 581);
			this.Controls.Add(this.ButtonCancelar);
			this.Controls.Add(this.ButtonAceptar);
			this.Controls.Add(this.GroupBox);
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MaximumSize = new System.Drawing.Size(920, 620);
			this.MinimumSize = new System.Drawing.Size(920, 620);
			this.Name = "FormularioParaGastoPuntualSanitario";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Gastos Sanitarios";
			this.GroupBox.ResumeLayout(false);
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			this.groupBox1.ResumeLayout(false);
			this.tableLayoutPanel3.ResumeLayout(false);
			this.tableLayoutPanel3.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.DataGridViewUnidadesDrenadas)).EndInit();
			this.groupBox3.ResumeLayout(false);
			this.tableLayoutPanel2.ResumeLayout(false);
			this.tableLayoutPanel2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.DataGridViewGastosHabitacionales)).EndInit();
			this.groupBox2.ResumeLayout(false);
			this.tableLayoutPanel4.ResumeLayout(false);
			this.tableLayoutPanel4.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.DataGridViewAreasTributarias)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.NumericUpDownGastoDirecto)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Its designer caption is replaced in the constructor with the network, tramo and record
		/// Ids.
		/// </summary>
		private SWF.GroupBox GroupBox;
		private SWF.TableLayoutPanel tableLayoutPanel1;
		/// <summary>
		/// Direct flow with three decimals, range 0 to 1,000,000; its ValueChanged handler rebuilds
		/// the total.
		/// </summary>
		private SWF.NumericUpDown NumericUpDownGastoDirecto;
		private SWF.Label label1;
		private SWF.GroupBox groupBox1;
		/// <summary>
		/// The three grids are RejillaDeDatos instances; their columns must stay in the order the
		/// Columna constants assume.
		/// </summary>
		private RejillaDeDatos DataGridViewUnidadesDrenadas;
		private SWF.GroupBox groupBox2;
		private RejillaDeDatos DataGridViewAreasTributarias;
		private SWF.Button ButtonAceptar;
		/// <summary>
		/// Closes the dialog through its designer-set DialogResult Cancel, without touching the
		/// record.
		/// </summary>
		private SWF.Button ButtonCancelar;
		private SWF.Button ButtonAgregarUnidadDrenada;
		private SWF.Button ButtonAgregarAreaTributaria;
		private SWF.GroupBox groupBox3;
		private RejillaDeDatos DataGridViewGastosHabitacionales;
		private SWF.Button ButtonAgregarGastoHabitacional;
		private SWF.Label label2;
		private SWF.Label label3;
		private SWF.Label label4;
		/// <summary>
		/// These boxes are the only place the subtotals are kept. Every total computation parses
		/// their Text back, so they must keep numeric text.
		/// </summary>
		private SWF.TextBox TextBoxGastoHabitacional;
		private SWF.TextBox TextBoxGastoUnidadesDrenadas;
		private SWF.TextBox TextBoxGastoAreasTributarias;
		private SWF.Label label5;
		/// <summary>
		/// Read-only grand total. Every code write to it sums the direct flow and the three
		/// subtotal texts.
		/// </summary>
		private SWF.TextBox TextBoxGastoTotal;
		private SWF.TableLayoutPanel tableLayoutPanel2;
		private SWF.TableLayoutPanel tableLayoutPanel3;
		private SWF.TableLayoutPanel tableLayoutPanel4;
		/// <summary>
		/// Drained-unit columns in grid order: Column12 is Id (index 0), then Column1, 2, 3, 4, 15,
		/// 16, and Column5 is the delete button (index 7).
		/// </summary>
		private SWF.DataGridViewTextBoxColumn Column12;
		private SWF.DataGridViewTextBoxColumn Column1;
		private SWF.DataGridViewTextBoxColumn Column2;
		private SWF.DataGridViewTextBoxColumn Column3;
		private SWF.DataGridViewTextBoxColumn Column4;
		private SWF.DataGridViewTextBoxColumn Column15;
		private SWF.DataGridViewTextBoxColumn Column16;
		private SWF.DataGridViewButtonColumn Column5;
		/// <summary>
		/// Habitational columns in grid order: dataGridViewTextBoxColumn1 is Id (index 0) through
		/// dataGridViewTextBoxColumn5, Column14 is the flow (5), and dataGridViewButtonColumn1 is
		/// delete (6).
		/// </summary>
		private SWF.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
		private SWF.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
		private SWF.DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
		private SWF.DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
		private SWF.DataGridViewTextBoxColumn dataGridViewTextBoxColumn5;
		private SWF.DataGridViewTextBoxColumn Column14;
		private SWF.DataGridViewButtonColumn dataGridViewButtonColumn1;
		/// <summary>
		/// Tributary-area columns in grid order: Column13 is Id (0), Column6 area, Column7 the
		/// '...' selection button (2), then Column8, 9, 10, 17, Column18 flow (7) and Column11
		/// delete (8).
		/// </summary>
		private SWF.DataGridViewTextBoxColumn Column13;
		private SWF.DataGridViewTextBoxColumn Column6;
		private SWF.DataGridViewButtonColumn Column7;
		private SWF.DataGridViewTextBoxColumn Column8;
		private SWF.DataGridViewTextBoxColumn Column9;
		private SWF.DataGridViewTextBoxColumn Column10;
		private SWF.DataGridViewTextBoxColumn Column17;
		private SWF.DataGridViewTextBoxColumn Column18;
		private SWF.DataGridViewButtonColumn Column11;
	}
}
