/*
 * Dialog that sets how outflow is given for a GastoPuntualPluvialEnCuenca or a
 * GastoPuntualPluvialEnTramo, in one of three modes chosen by radio button: 0 with no inputs, 1
 * with an outflow and a retention time, 2 with a time/flow table drawn as a chart. Either
 * constructor loads the radio buttons, numeric inputs and grid from its arguments and caps both
 * inputs from the source object's current values. Each grid edit is filtered by key, then parsed
 * and either accepted or reverted to the value kept in the cell's Tag. Every accepted edit, added
 * row or deleted row redraws the chart from the grid. On Aceptar the mode and values are
 * validated, the grid is sorted by time with repeated times merged, and the results are written to
 * the internal fields before the dialog closes with OK.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

using BraroMex;

namespace ZenviTo
{
	/// <summary>
	///     FormularioParaCalcularVolumenGastoDeSalida
	/// </summary>
	internal class FormularioParaCalcularVolumenGastoDeSalida : Form
	{
		/// <summary>
		/// Two points are equal when their times (Item1) match, whatever their flows. Distinct then
		/// keeps only the first point seen for each time. The hash uses only Item1 so that it
		/// agrees with Equals.
		/// </summary>
		private class ItemEqualityComparer : IEqualityComparer<Tuple<int, double>>
		{
			public bool Equals(Tuple<int, double> X, Tuple<int, double> Y)
			{
				return X.Item1 == Y.Item1;
			}

			public int GetHashCode(Tuple<int, double> Tuple)
			{
				return Tuple.Item1.GetHashCode();
			}
		}

		/// <summary>
		/// Column indices into each grid row, in the order Column1, Column2 and Column3 are added
		/// in InitializeComponent.
		/// </summary>
		private const int ColumnaTiempo = 0;
		private const int ColumnaGasto = 1;
		private const int ColumnaEliminar = 2;
		/// <summary>
		/// These four fields start from the constructor arguments and are overwritten in
		/// ButtonAceptarClick. Hidrograma holds one inner array per point: index 0 is the time and
		/// index 1 is the flow.
		/// </summary>
		internal int IndiceDeTipoDeGastoDeSalida;
		internal double GastoDeSalida;
		internal int TiempoDeRetencion;
		internal double[][] Hidrograma;

		internal FormularioParaCalcularVolumenGastoDeSalida
		(
			GastoPuntualPluvialEnCuenca GastoPuntualPluvialEnCuenca,
			int IndiceDeTipoDeHidrograma,
			int IndiceDeTipoDeGastoDeSalida,
			double GastoDeSalida,
			int TiempoDeRetencion,
			double[][] Hidrograma
		)
		{
			// InitializeComponent must run first because it creates every control used below and
			// wires CheckedChanged. That wiring lets setting Checked in the switch also set which
			// inputs are enabled.
			InitializeComponent();
			GroupBox.Text = "Cuenca [" + GastoPuntualPluvialEnCuenca.Cuenca.Sufijo + "]";
			this.IndiceDeTipoDeGastoDeSalida = IndiceDeTipoDeGastoDeSalida;

			// An index outside 0–2 checks no radio button, so the enabled states keep their
			// designer defaults.
			switch (IndiceDeTipoDeGastoDeSalida)
			{
				case 0:
					RadioButtonGastoEntradaGastoSalida.Checked = true;
					break;
				case 1:
					RadioButtonGastoPuntualDeSalida.Checked = true;
					break;
				case 2:
					RadioButtonHidrogramaDeSalida.Checked = true;
					break;
			}

			this.GastoDeSalida = GastoDeSalida;
			NumericUpDownGastoDeSalida.Value = Convert.ToDecimal(GastoDeSalida);
			NumericUpDownGastoDeSalida.Maximum = Convert.ToDecimal(GastoPuntualPluvialEnCuenca.GastoAhora);
			this.TiempoDeRetencion = TiempoDeRetencion;
			NumericUpDownTiempoDeRetencion.Value = Convert.ToDecimal(TiempoDeRetencion);

			// The retention-time cap starts from TiempoPicoAhora × 60 when
			// IndiceDeMetodoDeGastoPico is 3, and from TiempoDeConcentracionAhora otherwise. For
			// example, with TiempoPicoAhora 0.5 and hydrograph type 0 the cap is 30 × 2.67 = 80.1;
			// with a TiempoDeConcentracionAhora of 20 and any other type it is 20 × 5 = 100.
			double TiempoDeConcentracionMaximo = GastoPuntualPluvialEnCuenca.IndiceDeMetodoDeGastoPico == 3 ? GastoPuntualPluvialEnCuenca.TiempoPicoAhora * 60 : GastoPuntualPluvialEnCuenca.TiempoDeConcentracionAhora;
			if (IndiceDeTipoDeHidrograma == 0)
			{
				if (GastoPuntualPluvialEnCuenca.IndiceDeMetodoDeGastoPico == 3)
					TiempoDeConcentracionMaximo *= 2.67;
				else
					TiempoDeConcentracionMaximo *= 2.00;
			}
			else
				TiempoDeConcentracionMaximo *= 5.00;

			NumericUpDownTiempoDeRetencion.Maximum = Convert.ToDecimal(TiempoDeConcentracionMaximo);

			this.Hidrograma = Hidrograma;
			// Rows loaded here keep their starting values in Tag as the fallback for a rejected
			// edit.
			for (int i = 0; i < Hidrograma.Length; i++)
				DataGridView.Rows.Add
				(
					Hidrograma[i][0],
					Hidrograma[i][1].ToString("N3"),
					new DataGridViewButtonCell
					{
						Value = "X"
					}
				);
			foreach (DataGridViewRow Fila in DataGridView.Rows)
			{
				Fila.Cells[ColumnaTiempo].Tag = Fila.Cells[ColumnaTiempo].Value;
				Fila.Cells[ColumnaGasto].Tag = Fila.Cells[ColumnaGasto].Value;
			}
			ActualizarGrafica();
		}

		/// <summary>
		/// Does the same work as the other constructor for a GastoPuntualPluvialEnTramo. The only
		/// difference is the group title, built from the red suffix, the tramo's two pozo ids and
		/// the GPP id.
		/// </summary>
		internal FormularioParaCalcularVolumenGastoDeSalida
		(
			GastoPuntualPluvialEnTramo GastoPuntualPluvial,
			int IndiceDeTipoDeHidrograma,
			int IndiceDeTipoDeGastoDeSalida,
			double GastoDeSalida,
			int TiempoDeRetencion,
			double[][] Hidrograma
		)
		{
			InitializeComponent();
			GroupBox.Text = "Red [" + GastoPuntualPluvial.Tramo.Red.Sufijo + "] - Tramo [" + GastoPuntualPluvial.Tramo.PozoInicial.Id + " - " + GastoPuntualPluvial.Tramo.PozoFinal.Id + "]" + " - GPP [" + GastoPuntualPluvial.Id + "]";
			this.IndiceDeTipoDeGastoDeSalida = IndiceDeTipoDeGastoDeSalida;

			switch (IndiceDeTipoDeGastoDeSalida)
			{
				case 0:
					RadioButtonGastoEntradaGastoSalida.Checked = true;
					break;
				case 1:
					RadioButtonGastoPuntualDeSalida.Checked = true;
					break;
				case 2:
					RadioButtonHidrogramaDeSalida.Checked = true;
					break;
			}

			this.GastoDeSalida = GastoDeSalida;
			NumericUpDownGastoDeSalida.Value = Convert.ToDecimal(GastoDeSalida);
			NumericUpDownGastoDeSalida.Maximum = Convert.ToDecimal(GastoPuntualPluvial.GastoAhora);
			this.TiempoDeRetencion = TiempoDeRetencion;
			NumericUpDownTiempoDeRetencion.Value = Convert.ToDecimal(TiempoDeRetencion);

			double TiempoDeConcentracionMaximo = GastoPuntualPluvial.IndiceDeMetodoDeGastoPico == 3 ? GastoPuntualPluvial.TiempoPicoAhora * 60 : GastoPuntualPluvial.TiempoDeConcentracionAhora;
			if (IndiceDeTipoDeHidrograma == 0)
			{
				if (GastoPuntualPluvial.IndiceDeMetodoDeGastoPico == 3)
					TiempoDeConcentracionMaximo *= 2.67;
				else
					TiempoDeConcentracionMaximo *= 2.00;
			}
			else
				TiempoDeConcentracionMaximo *= 5.00;

			NumericUpDownTiempoDeRetencion.Maximum = Convert.ToDecimal(TiempoDeConcentracionMaximo);

			this.Hidrograma = Hidrograma;
			for (int i = 0; i < Hidrograma.Length; i++)
				DataGridView.Rows.Add
				(
					Hidrograma[i][0],
					Hidrograma[i][1].ToString("N3"),
					new DataGridViewButtonCell
					{
						Value = "X"
					}
				);
			foreach (DataGridViewRow Fila in DataGridView.Rows)
			{
				Fila.Cells[ColumnaTiempo].Tag = Fila.Cells[ColumnaTiempo].Value;
				Fila.Cells[ColumnaGasto].Tag = Fila.Cells[ColumnaGasto].Value;
			}
			ActualizarGrafica();
		}

		/// <summary>
		/// Rebuilds the chart from the current grid rows rather than from Hidrograma, so unsaved
		/// edits show at once.
		/// </summary>
		internal void ActualizarGrafica()
		{
			List<Tuple<int, double>> Lista = new List<Tuple<int, double>>();
			for (int i = 0; i < DataGridView.Rows.Count; i++)
			{
				DataGridViewRow Row = DataGridView.Rows[i];
				// Values are read back as display text, so a flow passes through its "N3" string
				// before it is parsed again.
				string columna1 = Row.Cells[(int)FormularioParaCalcularVolumenGastoDeSalida.ColumnaTiempo].Value.ToString();
				string columna2 = Row.Cells[(int)FormularioParaCalcularVolumenGastoDeSalida.ColumnaGasto].Value.ToString();
				Lista.Add(new Tuple<int, double>(Convert.ToInt32(columna1), Convert.ToDouble(columna2)));
			}

			// OrderBy is a stable sort, so when two rows share a time, Distinct keeps the one
			// higher in the grid. Times 20, 0, 20 plot as 0 and 20, and the 20 uses the first
			// row's flow.
			Lista = Lista.OrderBy(i => i.Item1).ToList();
			Lista = Lista.Distinct(new ItemEqualityComparer()).ToList();

			// Clearing removes the designer's Series1 and the series from earlier calls, so
			// repeated redraws do not pile up points.
			Chart.Series.Clear();

			// The same points are added to two series: one marks each point and the other joins
			// them with a line.
			Chart.Series.Add("Puntos");
			Chart.Series["Puntos"].ChartType = SeriesChartType.Point;
			Chart.Series["Puntos"].IsVisibleInLegend = false;
			Chart.Series["Puntos"].XValueType = ChartValueType.Int32;
			Chart.Series["Puntos"].YValueType = ChartValueType.Double;

			Chart.Series.Add("Serie");
			Chart.Series["Serie"].ChartType = SeriesChartType.FastLine;
			Chart.Series["Serie"].IsVisibleInLegend = false;
			Chart.Series["Serie"].XValueType = ChartValueType.Int32;
			Chart.Series["Serie"].YValueType = ChartValueType.Double;

			foreach (Tuple<int, double> Item in Lista)
			{
				Chart.Series["Puntos"].Points.AddXY(Item.Item1, Item.Item2);
				Chart.Series["Serie"].Points.AddXY(Item.Item1, Item.Item2);
			}

			// An interval of 0 lets the chart pick its own tick spacing. Minimum and Crossing at 0
			// keep both axes anchored at the origin.
			Chart.ChartAreas[0].AxisY.Interval = 0.0;
			Chart.ChartAreas[0].AxisY.IsStartedFromZero = true;
			Chart.ChartAreas[0].AxisY.Crossing = 0.0;
			Chart.ChartAreas[0].AxisY.Minimum = 0.0;
			Chart.ChartAreas[0].AxisY.Title = "Gasto (m³/s)";

			Chart.ChartAreas[0].AxisX.Interval = 0.0;
			Chart.ChartAreas[0].AxisX.IsStartedFromZero = true;
			Chart.ChartAreas[0].AxisX.Crossing = 0.0;
			Chart.ChartAreas[0].AxisX.Minimum = 0.0;
			Chart.ChartAreas[0].AxisX.Title = "Tiempo (min)";
		}

		/// <summary>
		/// Shared by all three radio buttons. Mode 0 disables every input, mode 1 enables only the
		/// two numeric inputs, and mode 2 enables only the grid, the chart and the add button.
		/// </summary>
		private void RadioButtonsCheckedChanged(Object Object, EventArgs EventArgs)
		{
			if (RadioButtonGastoEntradaGastoSalida.Checked)
			{
				NumericUpDownGastoDeSalida.Enabled =
				NumericUpDownTiempoDeRetencion.Enabled =
				DataGridView.Enabled =
				Chart.Enabled =
				ButtonAgregar.Enabled = false;
			}
			else if (RadioButtonGastoPuntualDeSalida.Checked)
			{
				NumericUpDownGastoDeSalida.Enabled = true;
				NumericUpDownTiempoDeRetencion.Enabled = true;
				ButtonAgregar.Enabled = DataGridView.Enabled = Chart.Enabled = false;
			}
			else if (RadioButtonHidrogramaDeSalida.Checked)
			{
				NumericUpDownGastoDeSalida.Enabled = false;
				NumericUpDownTiempoDeRetencion.Enabled = false;
				ButtonAgregar.Enabled = DataGridView.Enabled = Chart.Enabled = true;
			}
		}

		private void DataGridViewUserAddedRow(Object Object, DataGridViewRowEventArgs DataGridViewRowEventArgs)
		{
			(DataGridView.Rows[DataGridViewRowEventArgs.Row.Index].Cells[ColumnaEliminar] as DataGridViewButtonCell).Value = "X";
		}

		private void DataGridViewEditingControlShowing(Object Object, DataGridViewEditingControlShowingEventArgs DataGridViewEditingControlShowingEventArgs)
		{
			DataGridViewEditingControlShowingEventArgs.Control.KeyPress +=
				(Object Control, KeyPressEventArgs KeyPressEventArgs) =>
				{
					// The allowed keys depend on the column of the selected cell. Time accepts
					// digits and backspace (0x08). Flow also accepts '.'. Any other key is
					// swallowed by setting Handled.
					switch (DataGridView.SelectedCells[0].ColumnIndex)
					{
						case ColumnaTiempo:
							if (!Char.IsNumber(KeyPressEventArgs.KeyChar) && KeyPressEventArgs.KeyChar != 0x08)
								KeyPressEventArgs.Handled = true;
							break;
						case ColumnaGasto:
							if (!Char.IsNumber(KeyPressEventArgs.KeyChar) && KeyPressEventArgs.KeyChar != '.' && KeyPressEventArgs.KeyChar != 0x08)
								KeyPressEventArgs.Handled = true;
							break;
					}
				};
		}

		private void DataGridViewCellValueChanged(Object Object, DataGridViewCellEventArgs DataGridViewCellEventArgs)
		{
			// A row index of -1 is the header row, which holds no data.
			if (DataGridViewCellEventArgs.RowIndex < 0)
				return;

			DataGridViewRow DataGridViewRow = DataGridView.Rows[DataGridViewCellEventArgs.RowIndex];
			switch (DataGridViewCellEventArgs.ColumnIndex)
			{
				case ColumnaTiempo:
					int NuevoTiempo;
					// Text that does not parse as an integer, such as an empty cell, is replaced
					// by the value saved in Tag.
					if (Int32.TryParse(Convert.ToString(DataGridViewRow.Cells[DataGridViewCellEventArgs.ColumnIndex].Value), out NuevoTiempo))
						DataGridViewRow.Cells[DataGridViewCellEventArgs.ColumnIndex].Value = NuevoTiempo;
					else
						DataGridViewRow.Cells[DataGridViewCellEventArgs.ColumnIndex].Value = Convert.ToInt32(DataGridViewRow.Cells[DataGridViewCellEventArgs.ColumnIndex].Tag);
					ActualizarGrafica();
					break;
				case ColumnaGasto:
					double NuevoGasto;
					// A flow is kept only if it parses and is strictly below the outflow input's
					// Maximum, which the constructor set to GastoAhora. With GastoAhora 2.5,
					// typing 2.4 stores "2.400", while typing 2.5 or 3 reverts the cell to its
					// Tag.
					if (double.TryParse(Convert.ToString(DataGridViewRow.Cells[DataGridViewCellEventArgs.ColumnIndex].Value), out NuevoGasto) && NuevoGasto < Convert.ToDouble(NumericUpDownGastoDeSalida.Maximum))
						DataGridViewRow.Cells[DataGridViewCellEventArgs.ColumnIndex].Value = NuevoGasto.ToString("N3");
					else
						DataGridViewRow.Cells[DataGridViewCellEventArgs.ColumnIndex].Value = Convert.ToDouble(DataGridViewRow.Cells[DataGridViewCellEventArgs.ColumnIndex].Tag);
					ActualizarGrafica();
					break;
			}
		}

		private void DataGridViewSortCompare(Object Object, DataGridViewSortCompareEventArgs DataGridViewSortCompareEventArgs)
		{
			// Cells are compared as numbers rather than text, so a time of 10 sorts after 9
			// instead of before it.
			DataGridViewSortCompareEventArgs.SortResult = double.Parse(DataGridViewSortCompareEventArgs.CellValue1.ToString()).CompareTo(double.Parse(DataGridViewSortCompareEventArgs.CellValue2.ToString()));
			DataGridViewSortCompareEventArgs.Handled = true;
		}

		private void DataGridViewCellClick(Object Object, DataGridViewCellEventArgs DataGridViewCellEventArgs)
		{
			// Clicks on the header row are ignored; only the delete column acts.
			if (DataGridViewCellEventArgs.RowIndex < 0)
				return;

			switch (DataGridViewCellEventArgs.ColumnIndex)
			{
				case ColumnaEliminar:
					// The row is removed only after the user answers Yes. The chart is then
					// redrawn, so the deleted point disappears from the plot as well.
					DialogResult ConfirmationDialogResult = BraroMex.MyMessageBox.Show("Eliminar", "¿Realmente desea eliminar el intervalo?", MyMessageBoxIcon.Question, MyMessageBoxButtons.YesNo);
					if (ConfirmationDialogResult == DialogResult.Yes)
					{
						DataGridView.Rows.RemoveAt(DataGridViewCellEventArgs.RowIndex);
						DataGridView.Invalidate();
						ActualizarGrafica();
					}
					break;
			}
		}

		private void ButtonAgregarClick(Object Object, EventArgs EventArgs)
		{
			// A new row starts at time 0 and flow 0.000 with its own delete button.
			DataGridView.Rows.Add
			(
				"0",
				"0.000",
				new DataGridViewButtonCell
				{
					Value = "X"
				}
			);
			// Saving the starting values in Tag means a rejected first edit falls back to 0 and
			// 0.000.
			DataGridView.Rows[DataGridView.Rows.Count - 1].Cells[0].Tag = DataGridView.Rows[DataGridView.Rows.Count - 1].Cells[0].Value;
			DataGridView.Rows[DataGridView.Rows.Count - 1].Cells[1].Tag = DataGridView.Rows[DataGridView.Rows.Count - 1].Cells[1].Value;
			// Focus moves to the new row's time cell and editing starts. BeginEdit(true) selects
			// the existing text so typing replaces it.
			DataGridView.CurrentCell = DataGridView.Rows[DataGridView.Rows.Count - 1].Cells[0];
			DataGridView.BeginEdit(true);
		}

		private void ButtonAceptarClick(Object Object, EventArgs EventArgs)
		{
			// Maps the checked radio button back to the same 0–2 index the constructor accepts.
			if (RadioButtonGastoEntradaGastoSalida.Checked)
				IndiceDeTipoDeGastoDeSalida = 0;
			else if (RadioButtonGastoPuntualDeSalida.Checked)
				IndiceDeTipoDeGastoDeSalida = 1;
			else if (RadioButtonHidrogramaDeSalida.Checked)
				IndiceDeTipoDeGastoDeSalida = 2;

			GastoDeSalida = Convert.ToDouble(NumericUpDownGastoDeSalida.Value);
			TiempoDeRetencion = Convert.ToInt32(NumericUpDownTiempoDeRetencion.Value);

			// Mode 1 requires a nonzero outflow. The input's minimum is left at its default of 0,
			// so 0 is the only value rejected here.
			if (IndiceDeTipoDeGastoDeSalida == 1 && GastoDeSalida == 0.0)
			{
				BraroMex.MyMessageBox.Show("Gasto de Salida", "El Gasto de Salida debe ser mayor que cero.");
				return;
			}
			else if (IndiceDeTipoDeGastoDeSalida == 2 && DataGridView.Rows.Count <= 2)
			{
				BraroMex.MyMessageBox.Show("Hidrograma de Salida", "Debe tener por lo menos 3 intervalos en el Hidrograma de Salida.", MyMessageBoxIcon.Warning);
				return;
			}

			// The point list is built from the grid whatever the mode, so Hidrograma is replaced
			// even in modes 0 and 1.
			List<Tuple<int, double>> Lista = new List<Tuple<int, double>>();
			for (int i = 0; i < DataGridView.Rows.Count; i++)
			{
				DataGridViewRow Row = DataGridView.Rows[i];
				string columna1 = Row.Cells[(int)FormularioParaCalcularVolumenGastoDeSalida.ColumnaTiempo].Value.ToString();
				string columna2 = Row.Cells[(int)FormularioParaCalcularVolumenGastoDeSalida.ColumnaGasto].Value.ToString();
				Lista.Add(new Tuple<int, double>(Convert.ToInt32(columna1), Convert.ToDouble(columna2)));
			}
			Lista = Lista.OrderBy(i => i.Item1).ToList();
			int Count = Lista.Count;
			Lista = Lista.Distinct(new ItemEqualityComparer()).ToList();

			// A drop in count means some times were repeated. Rows at 0, 10, 10 and 20 give four
			// points before merging and three after, and the user is asked whether to continue.
			// Answering No leaves the dialog open with the grid unchanged.
			if (Count != Lista.Count)
			{
				DialogResult ConfirmationDialogResult = BraroMex.MyMessageBox.Show
				(
					"Hidrograma de Salida",
					"Algunos elementos serán eliminados del Hidrograma de Salida debido a que estan repetidos." + Environment.NewLine + "¿Deseas Continuar?",
					MyMessageBoxIcon.Question,
					MyMessageBoxButtons.YesNo
				);
				if (ConfirmationDialogResult == DialogResult.No)
					return;
			}

			// Hidrograma is rebuilt only after every check has passed, as [time, flow] pairs in
			// ascending time order.
			Hidrograma = new double[Lista.Count][];
			for (int i = 0; i < Lista.Count; i++)
				Hidrograma[i] = new double[] { Lista[i].Item1, Lista[i].Item2 };

			// Setting DialogResult to OK marks success. ButtonCancelar carries DialogResult.Cancel
			// from the designer, so cancelling closes without reaching this method and leaves
			// Hidrograma as it was passed in.
			DialogResult = DialogResult.OK;
			Close();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
				this.components.Dispose();
			base.Dispose(disposing);
		}

		/// <summary>
		/// Creates and lays out the controls and wires every event handler used by this dialog. The
		/// grid does not let users add or delete rows directly; rows are added by ButtonAgregar and
		/// deleted through the X column.
		/// </summary>
		private void InitializeComponent()
		{
			DataGridViewCellStyle DataGridViewCellStyle1 = new DataGridViewCellStyle();
			DataGridViewCellStyle DataGridViewCellStyle2 = new DataGridViewCellStyle();
			DataGridViewCellStyle DataGridViewCellStyle3 = new DataGridViewCellStyle();
			DataGridViewCellStyle DataGridViewCellStyle4 = new DataGridViewCellStyle();
			ChartArea ChartArea1 = new ChartArea();
			Legend Legend1 = new Legend();
			Series Series1 = new Series();
			ComponentResourceManager ComponentResourceManager = new ComponentResourceManager(typeof(FormularioParaCalcularVolumenGastoDeSalida));
			this.GroupBox = new System.Windows.Forms.GroupBox();
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.ButtonAgregar = new System.Windows.Forms.Button();
			this.DataGridView = new RejillaDeDatos();
			this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Column2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Column3 = new System.Windows.Forms.DataGridViewButtonColumn();
			this.RadioButtonGastoPuntualDeSalida = new System.Windows.Forms.RadioButton();
			this.RadioButtonGastoEntradaGastoSalida = new System.Windows.Forms.RadioButton();
			this.RadioButtonHidrogramaDeSalida = new System.Windows.Forms.RadioButton();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.NumericUpDownTiempoDeRetencion = new System.Windows.Forms.NumericUpDown();
			this.NumericUpDownGastoDeSalida = new System.Windows.Forms.NumericUpDown();
			this.Chart = new System.Windows.Forms.DataVisualization.Charting.Chart();
			this.ButtonAceptar = new System.Windows.Forms.Button();
			this.ButtonCancelar = new System.Windows.Forms.Button();
			this.GroupBox.SuspendLayout();
			this.tableLayoutPanel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.DataGridView)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.NumericUpDownTiempoDeRetencion)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.NumericUpDownGastoDeSalida)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.Chart)).BeginInit();
			this.SuspendLayout();
			// 
			// GroupBox
			// 
			this.GroupBox.Controls.Add(this.tableLayoutPanel1);
			this.GroupBox.Location = new System.Drawing.Point(7, 7);
			this.GroupBox.Name = "GroupBox";
			this.GroupBox.Size = new System.Drawing.Size(597, 296);
			this.GroupBox.TabIndex = 0;
			this.GroupBox.TabStop = false;
			this.GroupBox.Text = "Cuenca [XYZ]";
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.ColumnCount = 5;
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 146F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 76F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 203F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 75F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel1.Controls.Add(this.ButtonAgregar, 0, 5);
			this.tableLayoutPanel1.Controls.Add(this.DataGridView, 0, 4);
			this.tableLayoutPanel1.Controls.Add(this.RadioButtonGastoPuntualDeSalida, 0, 1);
			this.tableLayoutPanel1.Controls.Add(this.RadioButtonGastoEntradaGastoSalida, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.RadioButtonHidrogramaDeSalida, 0, 3);
			this.tableLayoutPanel1.Controls.Add(this.label1, 2, 2);
			this.tableLayoutPanel1.Controls.Add(this.label2, 0, 2);
			this.tableLayoutPanel1.Controls.Add(this.NumericUpDownTiempoDeRetencion, 3, 2);
			this.tableLayoutPanel1.Controls.Add(this.NumericUpDownGastoDeSalida, 1, 2);
			this.tableLayoutPanel1.Controls.Add(this.Chart, 2, 4);
			this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel1.Location = new System.Drawing.Point(3, 17);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 6;
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
			this.tableLayoutPanel1.Size = new System.Drawing.Size(591, 276);
			this.tableLayoutPanel1.TabIndex = 0;
			// 
			// ButtonAgregar
			// 
			this.tableLayoutPanel1.SetColumnSpan(this.ButtonAgregar, 2);
			this.ButtonAgregar.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ButtonAgregar.Location = new System.Drawing.Point(1, 250);
			this.ButtonAgregar.Margin = new System.Windows.Forms.Padding(1);
			this.ButtonAgregar.Name = "ButtonAgregar";
			this.ButtonAgregar.Size = new System.Drawing.Size(220, 25);
			this.ButtonAgregar.TabIndex = 3;
			this.ButtonAgregar.Text = "Agregar Intervalo";
			this.ButtonAgregar.UseVisualStyleBackColor = true;
			this.ButtonAgregar.Click += new System.EventHandler(this.ButtonAgregarClick);
			// 
			// DataGridView
			// 
			this.DataGridView.AllowUserToAddRows = false;
			this.DataGridView.AllowUserToDeleteRows = false;
			this.DataGridView.AllowUserToResizeColumns = false;
			this.DataGridView.AllowUserToResizeRows = false;
			DataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			DataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
			DataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
			DataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
			DataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			DataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			DataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.DataGridView.ColumnHeadersDefaultCellStyle = DataGridViewCellStyle1;
			this.DataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.DataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column1,
            this.Column2,
            this.Column3});
			this.tableLayoutPanel1.SetColumnSpan(this.DataGridView, 2);
			this.DataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.DataGridView.Location = new System.Drawing.Point(3, 111);
			this.DataGridView.Name = "DataGridView";
			this.DataGridView.RowHeadersVisible = false;
			this.DataGridView.ShowCellErrors = false;
			this.DataGridView.ShowCellToolTips = false;
			this.DataGridView.ShowEditingIcon = false;
			this.DataGridView.ShowRowErrors = false;
			this.DataGridView.Size = new System.Drawing.Size(216, 135);
			this.DataGridView.TabIndex = 3;
			this.DataGridView.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.DataGridViewCellClick);
			this.DataGridView.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.DataGridViewCellValueChanged);
			this.DataGridView.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.DataGridViewEditingControlShowing);
			this.DataGridView.SortCompare += new System.Windows.Forms.DataGridViewSortCompareEventHandler(this.DataGridViewSortCompare);
			this.DataGridView.UserAddedRow += new System.Windows.Forms.DataGridViewRowEventHandler(this.DataGridViewUserAddedRow);
			// 
			// Column1
			// 
			this.Column1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			DataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			this.Column1.DefaultCellStyle = DataGridViewCellStyle2;
			this.Column1.HeaderText = "T (min)";
			this.Column1.Name = "Column1";
			this.Column1.ToolTipText = "Tiempo";
			// 
			// Column2
			// 
			this.Column2.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			DataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			this.Column2.DefaultCellStyle = DataGridViewCellStyle3;
			this.Column2.HeaderText = "Q (m³/s)";
			this.Column2.Name = "Column2";
			this.Column2.ToolTipText = "Gasto";
			// 
			// Column3
			// 
			DataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			DataGridViewCellStyle4.BackColor = System.Drawing.Color.Red;
			DataGridViewCellStyle4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			DataGridViewCellStyle4.ForeColor = System.Drawing.Color.White;
			DataGridViewCellStyle4.SelectionBackColor = System.Drawing.Color.Red;
			DataGridViewCellStyle4.SelectionForeColor = System.Drawing.Color.White;
			this.Column3.DefaultCellStyle = DataGridViewCellStyle4;
			this.Column3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.Column3.HeaderText = "";
			this.Column3.MinimumWidth = 25;
			this.Column3.Name = "Column3";
			this.Column3.Resizable = System.Windows.Forms.DataGridViewTriState.False;
			this.Column3.Width = 25;
			// 
			// RadioButtonGastoPuntualDeSalida
			// 
			this.RadioButtonGastoPuntualDeSalida.AutoSize = true;
			this.tableLayoutPanel1.SetColumnSpan(this.RadioButtonGastoPuntualDeSalida, 2);
			this.RadioButtonGastoPuntualDeSalida.Dock = System.Windows.Forms.DockStyle.Fill;
			this.RadioButtonGastoPuntualDeSalida.Location = new System.Drawing.Point(3, 30);
			this.RadioButtonGastoPuntualDeSalida.Name = "RadioButtonGastoPuntualDeSalida";
			this.RadioButtonGastoPuntualDeSalida.Size = new System.Drawing.Size(216, 21);
			this.RadioButtonGastoPuntualDeSalida.TabIndex = 3;
			this.RadioButtonGastoPuntualDeSalida.TabStop = true;
			this.RadioButtonGastoPuntualDeSalida.Text = "Gasto Puntual de Salida";
			this.RadioButtonGastoPuntualDeSalida.UseVisualStyleBackColor = true;
			this.RadioButtonGastoPuntualDeSalida.CheckedChanged += new System.EventHandler(this.RadioButtonsCheckedChanged);
			// 
			// RadioButtonGastoEntradaGastoSalida
			// 
			this.RadioButtonGastoEntradaGastoSalida.AutoSize = true;
			this.tableLayoutPanel1.SetColumnSpan(this.RadioButtonGastoEntradaGastoSalida, 3);
			this.RadioButtonGastoEntradaGastoSalida.Dock = System.Windows.Forms.DockStyle.Fill;
			this.RadioButtonGastoEntradaGastoSalida.Location = new System.Drawing.Point(3, 3);
			this.RadioButtonGastoEntradaGastoSalida.Name = "RadioButtonGastoEntradaGastoSalida";
			this.RadioButtonGastoEntradaGastoSalida.Size = new System.Drawing.Size(419, 21);
			this.RadioButtonGastoEntradaGastoSalida.TabIndex = 3;
			this.RadioButtonGastoEntradaGastoSalida.TabStop = true;
			this.RadioButtonGastoEntradaGastoSalida.Text = "Gasto de Entrada / Gasto de Salida";
			this.RadioButtonGastoEntradaGastoSalida.UseVisualStyleBackColor = true;
			this.RadioButtonGastoEntradaGastoSalida.CheckedChanged += new System.EventHandler(this.RadioButtonsCheckedChanged);
			// 
			// RadioButtonHidrogramaDeSalida
			// 
			this.RadioButtonHidrogramaDeSalida.AutoSize = true;
			this.tableLayoutPanel1.SetColumnSpan(this.RadioButtonHidrogramaDeSalida, 2);
			this.RadioButtonHidrogramaDeSalida.Dock = System.Windows.Forms.DockStyle.Fill;
			this.RadioButtonHidrogramaDeSalida.Location = new System.Drawing.Point(3, 84);
			this.RadioButtonHidrogramaDeSalida.Name = "RadioButtonHidrogramaDeSalida";
			this.RadioButtonHidrogramaDeSalida.Size = new System.Drawing.Size(216, 21);
			this.RadioButtonHidrogramaDeSalida.TabIndex = 3;
			this.RadioButtonHidrogramaDeSalida.TabStop = true;
			this.RadioButtonHidrogramaDeSalida.Text = "Hidrograma de Salida";
			this.RadioButtonHidrogramaDeSalida.UseVisualStyleBackColor = true;
			this.RadioButtonHidrogramaDeSalida.CheckedChanged += new System.EventHandler(this.RadioButtonsCheckedChanged);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.label1.Location = new System.Drawing.Point(225, 54);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(197, 27);
			this.label1.TabIndex = 4;
			this.label1.Text = "Tiempo de Retención (min):";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.label2.Location = new System.Drawing.Point(3, 54);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(140, 27);
			this.label2.TabIndex = 5;
			this.label2.Text = "Gasto de Salida (m³/s):";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// NumericUpDownTiempoDeRetencion
			// 
			this.NumericUpDownTiempoDeRetencion.Dock = System.Windows.Forms.DockStyle.Fill;
			this.NumericUpDownTiempoDeRetencion.Location = new System.Drawing.Point(428, 57);
			this.NumericUpDownTiempoDeRetencion.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
			this.NumericUpDownTiempoDeRetencion.Name = "NumericUpDownTiempoDeRetencion";
			this.NumericUpDownTiempoDeRetencion.Size = new System.Drawing.Size(69, 21);
			this.NumericUpDownTiempoDeRetencion.TabIndex = 6;
			// 
			// NumericUpDownGastoDeSalida
			// 
			this.NumericUpDownGastoDeSalida.DecimalPlaces = 3;
			this.NumericUpDownGastoDeSalida.Dock = System.Windows.Forms.DockStyle.Fill;
			this.NumericUpDownGastoDeSalida.Location = new System.Drawing.Point(149, 57);
			this.NumericUpDownGastoDeSalida.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
			this.NumericUpDownGastoDeSalida.Name = "NumericUpDownGastoDeSalida";
			this.NumericUpDownGastoDeSalida.Size = new System.Drawing.Size(70, 21);
			this.NumericUpDownGastoDeSalida.TabIndex = 7;
			this.NumericUpDownGastoDeSalida.Value = new decimal(new int[] {
            1,
            0,
            0,
            196608});
			// 
			// Chart
			// 
			this.Chart.BorderlineColor = System.Drawing.Color.WhiteSmoke;
			this.Chart.BorderlineDashStyle = System.Windows.Forms.DataVisualization.Charting.ChartDashStyle.Solid;
			ChartArea1.Name = "ChartArea1";
			this.Chart.ChartAreas.Add(ChartArea1);
			this.tableLayoutPanel1.SetColumnSpan(this.Chart, 3);
			this.Chart.Dock = System.Windows.Forms.DockStyle.Fill;
			Legend1.Name = "Legend1";
			this.Chart.Legends.Add(Legend1);
			this.Chart.Location = new System.Drawing.Point(225, 111);
			this.Chart.Name = "Chart";
			this.tableLayoutPanel1.SetRowSpan(this.Chart, 2);
			Series1.ChartArea = "ChartArea1";
			Series1.Legend = "Legend1";
			Series1.Name = "Series1";
			this.Chart.Series.Add(Series1);
			this.Chart.Size = new System.Drawing.Size(363, 162);
			this.Chart.TabIndex = 8;
			this.Chart.Text = "chart1";
			// 
			// ButtonAceptar
			// 
			this.ButtonAceptar.Location = new System.Drawing.Point(398, 308);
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
			this.ButtonCancelar.Location = new System.Drawing.Point(504, 308);
			this.ButtonCancelar.Name = "ButtonCancelar";
			this.ButtonCancelar.Size = new System.Drawing.Size(100, 34);
			this.ButtonCancelar.TabIndex = 2;
			this.ButtonCancelar.Text = "Cancelar";
			this.ButtonCancelar.UseVisualStyleBackColor = true;
			// 
			// FormularioParaCalcularVolumenGastoDeSalida
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(614, 351);
			this.Controls.Add(this.ButtonCancelar);
			this.Controls.Add(this.ButtonAceptar);
			this.Controls.Add(this.GroupBox);
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
			this.Icon = ((System.Drawing.Icon)(ComponentResourceManager.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MaximumSize = new System.Drawing.Size(630, 390);
			this.MinimumSize = new System.Drawing.Size(630, 390);
			this.Name = "FormularioParaCalcularVolumenGastoDeSalida";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Gasto de Salida";
			this.GroupBox.ResumeLayout(false);
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.DataGridView)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.NumericUpDownTiempoDeRetencion)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.NumericUpDownGastoDeSalida)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.Chart)).EndInit();
			this.ResumeLayout(false);

		}

		/// <summary>
		/// components is only disposed when it is not null, as checked in Dispose.
		/// </summary>
		private IContainer components = null;
		private System.Windows.Forms.GroupBox GroupBox;
		private System.Windows.Forms.Button ButtonAceptar;
		private System.Windows.Forms.Button ButtonCancelar;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		private System.Windows.Forms.RadioButton RadioButtonGastoPuntualDeSalida;
		private System.Windows.Forms.RadioButton RadioButtonGastoEntradaGastoSalida;
		private System.Windows.Forms.RadioButton RadioButtonHidrogramaDeSalida;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.NumericUpDown NumericUpDownTiempoDeRetencion;
		private System.Windows.Forms.NumericUpDown NumericUpDownGastoDeSalida;
		private RejillaDeDatos DataGridView;
		private System.Windows.Forms.DataVisualization.Charting.Chart Chart;
		private System.Windows.Forms.Button ButtonAgregar;
		private DataGridViewTextBoxColumn Column1;
		private DataGridViewTextBoxColumn Column2;
		private DataGridViewButtonColumn Column3;
	}
}
