/*
 * Edits the list of trapezoidal channel reaches stored on one surface and shows each reach's slope
 * and its travel time from MotorParaTiemposDeViaje.TiempoDeViajeTres. The constructor copies the
 * surface's reaches into grid rows as text. Each edited cell is either accepted or reverted to the
 * copy kept in its Tag, and then slope and travel time for that row are recomputed. The surface's
 * list is rebuilt from the grid only when Aceptar passes validation, so Cancelar leaves it
 * untouched. Clicking the "..." cell closes the form with DialogResult.Yes and remembers the row,
 * so AsignarLongitud can later write a length into it.
 */
using System;
using System.Windows.Forms;
using BraroMex;

namespace ZenviTo
{
	internal class FormularioParaGastoPuntualPluvialTiempoDeViajeTresEnTramo : Form
	{
		/// <summary>
		/// Cell indices into each row. They must match the order of the columns passed to
		/// Columns.AddRange in InitializeComponent: Column7 is 0, Column1 is 1, and so on up to
		/// Column9 at 7.
		/// </summary>
		private const int ColumnaLongitud = 0;
		private const int ColumnaSeleccionaLongitud = 1;
		private const int ColumnaTirante = 2;
		private const int ColumnaNumeroDeRugosidad = 3;
		private const int ColumnaInclinacion = 4;
		private const int ColumnaPendiente = 5;
		private const int ColumnaTiempoDeViaje = 6;
		private const int ColumnaEliminar = 7;
		/// <summary>
		/// The surface whose CaucesEnCanal list is read when the form opens and replaced on
		/// Aceptar.
		/// </summary>
		private readonly GastoPuntualPluvialEnTramo.Superficie Superficie;
		/// <summary>
		/// Set only by a click in the "..." column, so it stays null until then.
		/// </summary>
		private DataGridViewRow DataGridViewRowSeleccionada;
		private System.ComponentModel.IContainer components = null;
		private GroupBox GroupBox;
		private Button ButtonAceptar;
		private Button ButtonCancelar;
		private RejillaDeDatos DataGridView;
		private Button ButtonAgregar;
		private Label Label;
		private TableLayoutPanel tableLayoutPanel1;
		private DataGridViewTextBoxColumn Column7;
		private DataGridViewButtonColumn Column1;
		private DataGridViewTextBoxColumn Column13;
		private DataGridViewTextBoxColumn Column6;
		private DataGridViewTextBoxColumn Column2;
		private DataGridViewTextBoxColumn Column5;
		private DataGridViewTextBoxColumn Column8;
		private DataGridViewButtonColumn Column9;

		/// <summary>
		/// Throws if Superficie or any object along the Tramo chain used in the title is null.
		/// </summary>
		internal FormularioParaGastoPuntualPluvialTiempoDeViajeTresEnTramo(GastoPuntualPluvialEnTramo.Superficie Superficie)
		{
			InitializeComponent();
			this.Superficie = Superficie;
			GroupBox.Text = "Red ["
				+ Superficie.GastoPuntualPluvialEnTramo.Tramo.Red.Sufijo
				+ "] - Tramo ["
				+ Superficie.GastoPuntualPluvialEnTramo.Tramo.PozoInicial.Id
				+ " - "
				+ Superficie.GastoPuntualPluvialEnTramo.Tramo.PozoFinal.Id
				+ "] - GPP ["
				+ Superficie.GastoPuntualPluvialEnTramo.Id
				+ "] - Superficie ["
				+ Superficie.Id
				+ "]";
			foreach (GastoPuntualPluvialEnTramo.Superficie.CauceEnCanal CauceEnCanal in Superficie.CaucesEnCanal)
			{
				// Values go in as formatted strings, such as 0.013 with "N3" or 0.0050 with "F4".
				// Every later read parses these strings back, so grid values carry at most this
				// rounding.
				DataGridView.Rows.Add(new object[]
				{
					CauceEnCanal.Longitud.ToString("F"),
					"...",
					CauceEnCanal.Tirante.ToString("F"),
					CauceEnCanal.NumeroDeRugosidad.ToString("N3"),
					CauceEnCanal.Inclinacion.ToString("F"),
					CauceEnCanal.Pendiente.ToString("F4"),
					CauceEnCanal.TiempoDeViaje.ToString("F"),
					"X"
				});
				// Seeds each editable cell's Tag with its starting text, so the first invalid edit
				// has a value to fall back to.
				DataGridView.Rows[DataGridView.Rows.Count - 1].Cells[ColumnaLongitud].Tag = DataGridView.Rows[DataGridView.Rows.Count - 1].Cells[ColumnaLongitud].Value;
				DataGridView.Rows[DataGridView.Rows.Count - 1].Cells[ColumnaTirante].Tag = DataGridView.Rows[DataGridView.Rows.Count - 1].Cells[ColumnaTirante].Value;
				DataGridView.Rows[DataGridView.Rows.Count - 1].Cells[ColumnaNumeroDeRugosidad].Tag = DataGridView.Rows[DataGridView.Rows.Count - 1].Cells[ColumnaNumeroDeRugosidad].Value;
				DataGridView.Rows[DataGridView.Rows.Count - 1].Cells[ColumnaInclinacion].Tag = DataGridView.Rows[DataGridView.Rows.Count - 1].Cells[ColumnaInclinacion].Value;
			}
			ActiveControl = ButtonAgregar;
		}

		/// <summary>
		/// Precondition: a "..." click has set DataGridViewRowSeleccionada. Setting Value raises
		/// CellValueChanged, so the length is checked and slope and travel time are recomputed as
		/// for typed input.
		/// </summary>
		internal void AsignarLongitud(double Longitud)
		{
			DataGridViewRowSeleccionada.Cells[0].Value = Longitud.ToString("F");
		}

		/// <summary>
		/// Runs on every cell change, including the code's own writes to cells 0 to 4. Those writes
		/// re-enter this handler; only the writes to cells 5 and 6 below are shielded.
		/// </summary>
		private void DataGridViewCellValueChanged(object Object, DataGridViewCellEventArgs DataGridViewCellEventArgs)
		{
			// Verificar que el índice de fila no sea -1
			if (DataGridViewCellEventArgs.RowIndex < 0) return;

			DataGridViewRow DataGridViewRow = DataGridView.Rows[DataGridViewCellEventArgs.RowIndex];
			switch (DataGridViewCellEventArgs.ColumnIndex)
			{
				case ColumnaLongitud:
					{
						// Accepts a parseable value greater than zero and stores the formatted
						// text in both Value and Tag. Anything else, such as empty text or 0,
						// restores the last accepted text from Tag.
						if (Double.TryParse(Convert.ToString(DataGridViewRow.Cells[0].Value), out double Valor) && Valor > 0.0)
						{
							DataGridViewRow.Cells[0].Tag = DataGridViewRow.Cells[0].Value = Valor.ToString("F");
						}
						else
						{
							DataGridViewRow.Cells[0].Value = DataGridViewRow.Cells[0].Tag;
						}
					}
					break;

				case ColumnaTirante:
					{
						if (Double.TryParse(Convert.ToString(DataGridViewRow.Cells[2].Value), out double Valor) && Valor > 0.0)
						{
							DataGridViewRow.Cells[2].Tag = DataGridViewRow.Cells[2].Value = Valor.ToString("F");
						}
						else
						{
							DataGridViewRow.Cells[2].Value = DataGridViewRow.Cells[2].Tag;
						}
					}
					break;

				case ColumnaNumeroDeRugosidad:
					{
						// Roughness is also capped at 1.0, and kept with three decimals (0.013), as
						// rows loaded from the surface show it.
						if (Double.TryParse(Convert.ToString(DataGridViewRow.Cells[3].Value), out double Valor) && Valor > 0.0 && Valor <= 1.0)
						{
							DataGridViewRow.Cells[3].Tag = DataGridViewRow.Cells[3].Value = Valor.ToString("N3");
						}
						else
						{
							DataGridViewRow.Cells[3].Value = DataGridViewRow.Cells[3].Tag;
						}
					}
					break;

				case ColumnaInclinacion:
					{
						if (Double.TryParse(Convert.ToString(DataGridViewRow.Cells[4].Value), out double Valor) && Valor > 0.0)
						{
							DataGridViewRow.Cells[4].Tag = DataGridViewRow.Cells[4].Value = Valor.ToString("F");
						}
						else
						{
							DataGridViewRow.Cells[4].Value = DataGridViewRow.Cells[4].Tag;
						}
					}
					break;
			}

			// Desactivar el evento temporalmente
			DataGridView.CellValueChanged -= DataGridViewCellValueChanged;

			// Reaching this point means all four inputs were accepted earlier or seeded as numeric
			// text. Unhooking the handler first keeps the writes to the read-only cells 5 and 6
			// from re-entering it.
			double Longitud = Convert.ToDouble(DataGridViewRow.Cells[0].Value);
			double Tirante = Convert.ToDouble(DataGridViewRow.Cells[2].Value);
			double NumeroDeRugosidad = Convert.ToDouble(DataGridViewRow.Cells[3].Value);
			double Inclinacion = Convert.ToDouble(DataGridViewRow.Cells[4].Value);
			double Pendiente = 0.0;
			// Slope is Inclinacion divided by Longitud. For example, 2.00 over 400.00 gives 0.005,
			// shown as "0.0050". If either value is zero, the slope is shown as "0.0000".
			if (Longitud != 0.0 && Inclinacion != 0.0) DataGridViewRow.Cells[5].Value = (Pendiente = Inclinacion / Longitud).ToString("F4");
			else DataGridViewRow.Cells[5].Value = "0.0000";
			// The travel time is computed only when slope, roughness and depth are all nonzero, so
			// new rows still holding "0.00" show 0.00 instead of calling the engine with zeros.
			if (Pendiente != 0.0 && NumeroDeRugosidad != 0.0 && Tirante != 0.0) DataGridViewRow.Cells[6].Value = MotorParaTiemposDeViaje.TiempoDeViajeTres.CalcularTiempoDeViaje(Longitud, NumeroDeRugosidad, Pendiente, Tirante).ToString("F");
			else DataGridViewRow.Cells[6].Value = "0.00";
			
			// Volver a activar el evento
			DataGridView.CellValueChanged += DataGridViewCellValueChanged;
		}

		private void DataGridViewCellClick(object Object, DataGridViewCellEventArgs DataGridViewCellEventArgs)
		{
			// Verificar que el índice de fila no sea -1
			if (DataGridViewCellEventArgs.RowIndex < 0) return;

			switch (DataGridViewCellEventArgs.ColumnIndex)
			{
				// Returns DialogResult.Yes instead of OK. The grid is not copied to the surface,
				// so the caller can pick a length and pass it back through AsignarLongitud.
				case ColumnaSeleccionaLongitud:
					DataGridViewRowSeleccionada = DataGridView.Rows[DataGridViewCellEventArgs.RowIndex];
					DialogResult = DialogResult.Yes;
					Close();
					break;

				case ColumnaEliminar:
					var Resultado = MyMessageBox.Show("Eliminar", "¿Realmente desea eliminar el cauce?", MyMessageBoxIcon.Question, MyMessageBoxButtons.YesNo);
					// The row is removed from the grid only. The surface list changes only when
					// Aceptar rebuilds it.
					if (Resultado == DialogResult.Yes) DataGridView.Rows.RemoveAt(DataGridViewCellEventArgs.RowIndex);
					// Asegura que la vista se refresque después de cambios
					DataGridView.Invalidate();
					break;
			}
		}

		/// <summary>
		/// Limits keystrokes in the four input columns to digits, '.', and backspace (char 8).
		/// Values that still fail to parse are caught later by CellValueChanged.
		/// </summary>
		private void DataGridViewEditingControlShowing(object Object, DataGridViewEditingControlShowingEventArgs DataGridViewEditingControlShowingEventArgs)
		{
			DataGridViewEditingControlShowingEventArgs.Control.KeyPress += delegate (object objectt, KeyPressEventArgs KeyPressEventArgs)
			{
				int Index = DataGridView.SelectedCells[0].ColumnIndex;
				switch (Index)
				{
					default: return;
					case ColumnaLongitud:
					case ColumnaTirante:
					case ColumnaNumeroDeRugosidad:
					case ColumnaInclinacion:
						{
							if (!char.IsNumber(KeyPressEventArgs.KeyChar) && KeyPressEventArgs.KeyChar != '.' && KeyPressEventArgs.KeyChar != 8) KeyPressEventArgs.Handled = true;
						}
						break;
				}
			};
		}

		/// <summary>
		/// New rows start with zeros, and their Tags are seeded with those zeros. An invalid first
		/// edit therefore reverts to "0.00", which Aceptar then rejects.
		/// </summary>
		private void ButtonAgregarClick(object Object, EventArgs EventArgs)
		{
			DataGridView.Rows.Add(new object[]
			{
				"0.00",
				"...",
				"0.00",
				"0.00",
				"0.00",
				"0.0000",
				"0.00",
				"X"
			});
			DataGridView.Rows[DataGridView.Rows.Count - 1].Cells[ColumnaLongitud].Tag = DataGridView.Rows[DataGridView.Rows.Count - 1].Cells[ColumnaLongitud].Value;
			DataGridView.Rows[DataGridView.Rows.Count - 1].Cells[ColumnaTirante].Tag = DataGridView.Rows[DataGridView.Rows.Count - 1].Cells[ColumnaTirante].Value;
			DataGridView.Rows[DataGridView.Rows.Count - 1].Cells[ColumnaNumeroDeRugosidad].Tag = DataGridView.Rows[DataGridView.Rows.Count - 1].Cells[ColumnaNumeroDeRugosidad].Value;
			DataGridView.Rows[DataGridView.Rows.Count - 1].Cells[ColumnaInclinacion].Tag = DataGridView.Rows[DataGridView.Rows.Count - 1].Cells[ColumnaInclinacion].Value;
			// Puts the cursor in the new row's length cell in edit mode so typing can start at
			// once.
			DataGridView.CurrentCell = DataGridView.Rows[DataGridView.Rows.Count - 1].Cells[ColumnaLongitud];
			DataGridView.BeginEdit(true);
		}

		/// <summary>
		/// Validates every row before touching the surface. The first zero length, depth, roughness
		/// or height difference found shows a warning, puts that cell in edit mode and returns with
		/// the surface unchanged.
		/// </summary>
		private void ButtonAceptarClick(object Object, EventArgs EventArgs)
		{
			foreach (DataGridViewRow DataGridViewRow in DataGridView.Rows)
			{
				double Longitud = Convert.ToDouble(DataGridViewRow.Cells[ColumnaLongitud].Value);
				if (Longitud == 0.0)
				{
					MyMessageBox.Show("Dato Faltante", "La longitud no pueden ser 0.", MyMessageBoxIcon.Warning);
					DataGridView.CurrentCell = DataGridViewRow.Cells[ColumnaLongitud];
					DataGridView.BeginEdit(true);
					return;
				}
				double Tirante = Convert.ToDouble(DataGridViewRow.Cells[ColumnaTirante].Value);
				if (Tirante == 0.0)
				{
					MyMessageBox.Show("Dato Faltante", "El Tirante no pueden ser 0.", MyMessageBoxIcon.Warning);
					DataGridView.CurrentCell = DataGridViewRow.Cells[ColumnaTirante];
					DataGridView.BeginEdit(true);
					return;
				}
				double NumeroDeRugosidad = Convert.ToDouble(DataGridViewRow.Cells[ColumnaNumeroDeRugosidad].Value);
				if (NumeroDeRugosidad == 0.0)
				{
					MyMessageBox.Show("Dato Faltante", "El Numero de Rugosidad no pueden ser 0.", MyMessageBoxIcon.Warning);
					DataGridView.CurrentCell = DataGridViewRow.Cells[ColumnaNumeroDeRugosidad];
					DataGridView.BeginEdit(true);
					return;
				}
				double Inclinacion = Convert.ToDouble(DataGridViewRow.Cells[ColumnaInclinacion].Value);
				if (Inclinacion == 0.0)
				{
					MyMessageBox.Show("Dato Faltante", "La inclinacion no pueden ser 0.", MyMessageBoxIcon.Warning);
					DataGridView.CurrentCell = DataGridViewRow.Cells[ColumnaInclinacion];
					DataGridView.BeginEdit(true);
					return;
				}
			}

			// Clearing happens only after all rows pass. An empty grid passes and leaves the
			// surface with no reaches.
			Superficie.CaucesEnCanal.Clear();
			foreach (DataGridViewRow DataGridViewRow in DataGridView.Rows)
			{
				double DataGridViewRow3 = Convert.ToDouble(DataGridViewRow.Cells[3].Value);
				double DataGridViewRow0 = Convert.ToDouble(DataGridViewRow.Cells[0].Value);
				double Inclinacion = Convert.ToDouble(DataGridViewRow.Cells[4].Value);
				// Slope and travel time are taken from the displayed cells, rounded to 4 and 2
				// decimals, not recomputed.
				double Pendiente = Convert.ToDouble(DataGridViewRow.Cells[5].Value);
				double Tirante = Convert.ToDouble(DataGridViewRow.Cells[2].Value);
				double TiempoDeViaje = Convert.ToDouble(DataGridViewRow.Cells[6].Value);
				Superficie.CaucesEnCanal.Add(new GastoPuntualPluvialEnTramo.Superficie.CauceEnCanal(Superficie, DataGridViewRow0, Tirante, DataGridViewRow3, Inclinacion, Pendiente, TiempoDeViaje));
			}
			// OK signals that the surface was rewritten; Cancelar gets DialogResult.Cancel from
			// the button's own property.
			DialogResult = DialogResult.OK;
			Close();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// AllowUserToAddRows is false, so rows come only from the constructor and ButtonAgregar.
		/// The Pendiente and Tv3 columns are ReadOnly and are filled only by
		/// DataGridViewCellValueChanged. The GroupBox text set here is replaced in the constructor.
		/// </summary>
		private void InitializeComponent()
		{
			var DataGridViewCellStyle1 = new DataGridViewCellStyle();
			var DataGridViewCellStyle2 = new DataGridViewCellStyle();
			var DataGridViewCellStyle3 = new DataGridViewCellStyle();
			var DataGridViewCellStyle4 = new DataGridViewCellStyle();
			var DataGridViewCellStyle5 = new DataGridViewCellStyle();
			var DataGridViewCellStyle6 = new DataGridViewCellStyle();
			var DataGridViewCellStyle7 = new DataGridViewCellStyle();
			var DataGridViewCellStyle8 = new DataGridViewCellStyle();
			var DataGridViewCellStyle9 = new DataGridViewCellStyle();
			var DataGridViewCellStyle10 = new DataGridViewCellStyle();
			var DataGridViewCellStyle11 = new DataGridViewCellStyle();
			var resources = new System.ComponentModel.ComponentResourceManager(typeof(FormularioParaGastoPuntualPluvialTiempoDeViajeTresEnTramo));
			GroupBox = new GroupBox();
			tableLayoutPanel1 = new TableLayoutPanel();
			DataGridView = new RejillaDeDatos();
			Label = new Label();
			ButtonAceptar = new Button();
			ButtonCancelar = new Button();
			ButtonAgregar = new Button();
			Column7 = new DataGridViewTextBoxColumn();
			Column1 = new DataGridViewButtonColumn();
			Column13 = new DataGridViewTextBoxColumn();
			Column6 = new DataGridViewTextBoxColumn();
			Column2 = new DataGridViewTextBoxColumn();
			Column5 = new DataGridViewTextBoxColumn();
			Column8 = new DataGridViewTextBoxColumn();
			Column9 = new DataGridViewButtonColumn();
			GroupBox.SuspendLayout();
			tableLayoutPanel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(DataGridView)).BeginInit();
			SuspendLayout();
			// 
			// GroupBox
			// 
			GroupBox.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			GroupBox.Controls.Add(tableLayoutPanel1);
			GroupBox.Location = new System.Drawing.Point(7, 7);
			GroupBox.Name = "GroupBox";
			GroupBox.Padding = new System.Windows.Forms.Padding(6);
			GroupBox.Size = new System.Drawing.Size(534, 143);
			GroupBox.TabIndex = 0;
			GroupBox.TabStop = false;
			GroupBox.Text = "Red[Red] - Tramo[1 - 2] - GPP[XYZ] -Superficie[XYZ]";
			// 
			// tableLayoutPanel1
			// 
			tableLayoutPanel1.ColumnCount = 1;
			tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
			tableLayoutPanel1.Controls.Add(DataGridView, 0, 1);
			tableLayoutPanel1.Controls.Add(Label, 0, 0);
			tableLayoutPanel1.Dock = DockStyle.Fill;
			tableLayoutPanel1.Location = new System.Drawing.Point(6, 20);
			tableLayoutPanel1.Name = "tableLayoutPanel1";
			tableLayoutPanel1.RowCount = 2;
			tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
			tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
			tableLayoutPanel1.Size = new System.Drawing.Size(522, 117);
			tableLayoutPanel1.TabIndex = 4;
			// 
			// DataGridView
			// 
			DataGridView.AllowUserToAddRows = false;
			DataGridView.AllowUserToDeleteRows = false;
			DataGridView.AllowUserToResizeColumns = false;
			DataGridView.AllowUserToResizeRows = false;
			DataGridView.ClipboardCopyMode = DataGridViewClipboardCopyMode.Disable;
			DataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.MiddleCenter;
			DataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
			DataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
			DataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
			DataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			DataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			DataGridViewCellStyle1.WrapMode = DataGridViewTriState.True;
			DataGridView.ColumnHeadersDefaultCellStyle = DataGridViewCellStyle1;
			DataGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			DataGridView.Columns.AddRange(new DataGridViewColumn[] {
            Column7,
            Column1,
            Column13,
            Column6,
            Column2,
            Column5,
            Column8,
            Column9});
			DataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleCenter;
			DataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
			DataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
			DataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
			DataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			DataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			DataGridViewCellStyle2.WrapMode = DataGridViewTriState.False;
			DataGridView.DefaultCellStyle = DataGridViewCellStyle2;
			DataGridView.Dock = DockStyle.Fill;
			DataGridView.Location = new System.Drawing.Point(3, 23);
			DataGridView.Name = "DataGridView";
			DataGridViewCellStyle3.Alignment = DataGridViewContentAlignment.MiddleCenter;
			DataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
			DataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
			DataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
			DataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			DataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			DataGridViewCellStyle3.WrapMode = DataGridViewTriState.False;
			DataGridView.RowHeadersDefaultCellStyle = DataGridViewCellStyle3;
			DataGridView.RowHeadersVisible = false;
			DataGridViewCellStyle4.Alignment = DataGridViewContentAlignment.MiddleCenter;
			DataGridView.RowsDefaultCellStyle = DataGridViewCellStyle4;
			DataGridView.RowTemplate.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
			DataGridView.ScrollBars = ScrollBars.Vertical;
			DataGridView.ShowCellErrors = false;
			DataGridView.ShowEditingIcon = false;
			DataGridView.ShowRowErrors = false;
			DataGridView.Size = new System.Drawing.Size(516, 91);
			DataGridView.TabIndex = 0;
			DataGridView.CellClick += DataGridViewCellClick;
			DataGridView.CellValueChanged += DataGridViewCellValueChanged;
			DataGridView.EditingControlShowing += DataGridViewEditingControlShowing;
			// 
			// Label
			// 
			Label.AutoSize = true;
			Label.Dock = DockStyle.Fill;
			Label.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, 0);
			Label.Location = new System.Drawing.Point(3, 0);
			Label.Name = "Label";
			Label.Size = new System.Drawing.Size(516, 20);
			Label.TabIndex = 4;
			Label.Text = "Flujo en Canales Trapeciales";
			Label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ButtonAceptar
			// 
			ButtonAceptar.Location = new System.Drawing.Point(335, 158);
			ButtonAceptar.Name = "ButtonAceptar";
			ButtonAceptar.Size = new System.Drawing.Size(100, 34);
			ButtonAceptar.TabIndex = 1;
			ButtonAceptar.Text = "Aceptar";
			ButtonAceptar.UseVisualStyleBackColor = true;
			ButtonAceptar.Click += ButtonAceptarClick;
			// 
			// ButtonCancelar
			// 
			ButtonCancelar.DialogResult = DialogResult.Cancel;
			ButtonCancelar.Location = new System.Drawing.Point(441, 158);
			ButtonCancelar.Name = "ButtonCancelar";
			ButtonCancelar.Size = new System.Drawing.Size(100, 34);
			ButtonCancelar.TabIndex = 2;
			ButtonCancelar.Text = "Cancelar";
			ButtonCancelar.UseVisualStyleBackColor = true;
			// 
			// ButtonAgregar
			// 
			ButtonAgregar.AutoSize = true;
			ButtonAgregar.Location = new System.Drawing.Point(7, 158);
			ButtonAgregar.Name = "ButtonAgregar";
			ButtonAgregar.Size = new System.Drawing.Size(100, 34);
			ButtonAgregar.TabIndex = 3;
			ButtonAgregar.Text = "Agregar Cauce";
			ButtonAgregar.UseVisualStyleBackColor = true;
			ButtonAgregar.Click += ButtonAgregarClick;
			// 
			// Column7
			// 
			Column7.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
			DataGridViewCellStyle5.Alignment = DataGridViewContentAlignment.MiddleCenter;
			Column7.DefaultCellStyle = DataGridViewCellStyle5;
			Column7.Frozen = true;
			Column7.HeaderText = "L (m)";
			Column7.MinimumWidth = 75;
			Column7.Name = "Column7";
			Column7.Resizable = DataGridViewTriState.False;
			Column7.ToolTipText = "Longitud";
			Column7.Width = 75;
			// 
			// Column1
			// 
			Column1.Frozen = true;
			Column1.HeaderText = "";
			Column1.MinimumWidth = 25;
			Column1.Name = "Column1";
			Column1.Resizable = DataGridViewTriState.True;
			Column1.Width = 25;
			// 
			// Column13
			// 
			DataGridViewCellStyle6.Alignment = DataGridViewContentAlignment.MiddleCenter;
			Column13.DefaultCellStyle = DataGridViewCellStyle6;
			Column13.Frozen = true;
			Column13.HeaderText = "y (m)";
			Column13.MinimumWidth = 75;
			Column13.Name = "Column13";
			Column13.Resizable = DataGridViewTriState.False;
			Column13.ToolTipText = "Tirante";
			Column13.Width = 75;
			// 
			// Column6
			// 
			Column6.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
			DataGridViewCellStyle7.Alignment = DataGridViewContentAlignment.MiddleCenter;
			Column6.DefaultCellStyle = DataGridViewCellStyle7;
			Column6.Frozen = true;
			Column6.HeaderText = "n";
			Column6.MinimumWidth = 75;
			Column6.Name = "Column6";
			Column6.Resizable = DataGridViewTriState.False;
			Column6.ToolTipText = "Número de Rugosidad";
			Column6.Width = 75;
			// 
			// Column2
			// 
			Column2.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
			DataGridViewCellStyle8.Alignment = DataGridViewContentAlignment.MiddleCenter;
			Column2.DefaultCellStyle = DataGridViewCellStyle8;
			Column2.Frozen = true;
			Column2.HeaderText = "∆H (m)";
			Column2.MinimumWidth = 75;
			Column2.Name = "Column2";
			Column2.Resizable = DataGridViewTriState.False;
			Column2.ToolTipText = "Inclinación";
			Column2.Width = 75;
			// 
			// Column5
			// 
			Column5.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
			DataGridViewCellStyle9.Alignment = DataGridViewContentAlignment.MiddleCenter;
			DataGridViewCellStyle9.BackColor = System.Drawing.Color.WhiteSmoke;
			DataGridViewCellStyle9.ForeColor = System.Drawing.Color.Black;
			Column5.DefaultCellStyle = DataGridViewCellStyle9;
			Column5.HeaderText = "S (m/m)";
			Column5.MinimumWidth = 75;
			Column5.Name = "Column5";
			Column5.ReadOnly = true;
			Column5.ToolTipText = "Pendiente";
			// 
			// Column8
			// 
			Column8.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
			DataGridViewCellStyle10.Alignment = DataGridViewContentAlignment.MiddleCenter;
			DataGridViewCellStyle10.BackColor = System.Drawing.Color.WhiteSmoke;
			DataGridViewCellStyle10.ForeColor = System.Drawing.Color.Black;
			Column8.DefaultCellStyle = DataGridViewCellStyle10;
			Column8.HeaderText = "Tv3";
			Column8.MinimumWidth = 75;
			Column8.Name = "Column8";
			Column8.ReadOnly = true;
			Column8.Resizable = DataGridViewTriState.False;
			Column8.ToolTipText = "Tiempo de Viaje 3";
			// 
			// Column9
			// 
			Column9.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
			DataGridViewCellStyle11.Alignment = DataGridViewContentAlignment.MiddleCenter;
			DataGridViewCellStyle11.BackColor = System.Drawing.Color.Red;
			DataGridViewCellStyle11.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			DataGridViewCellStyle11.ForeColor = System.Drawing.Color.White;
			DataGridViewCellStyle11.SelectionBackColor = System.Drawing.Color.Red;
			DataGridViewCellStyle11.SelectionForeColor = System.Drawing.Color.White;
			Column9.DefaultCellStyle = DataGridViewCellStyle11;
			Column9.FlatStyle = FlatStyle.Flat;
			Column9.HeaderText = "";
			Column9.MinimumWidth = 25;
			Column9.Name = "Column9";
			Column9.ReadOnly = true;
			Column9.Resizable = DataGridViewTriState.False;
			Column9.ToolTipText = "Eliminar";
			Column9.Width = 25;
			// 
			// FormularioParaGastoPuntualPluvialTiempoDeViajeTresEnTramo
			// 
			AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
			AutoScaleMode = AutoScaleMode.Font;
			BackColor = System.Drawing.Color.White;
			ClientSize = new System.Drawing.Size(560, 196);
			Controls.Add(ButtonAgregar);
			Controls.Add(ButtonCancelar);
			Controls.Add(ButtonAceptar);
			Controls.Add(GroupBox);
			Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
			Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
			MaximizeBox = false;
			Name = "FormularioParaGastoPuntualPluvialTiempoDeViajeTresEnTramo";
			StartPosition = FormStartPosition.CenterScreen;
			Text = "Tiempo de Viaje Tres";
			GroupBox.ResumeLayout(false);
			tableLayoutPanel1.ResumeLayout(false);
			tableLayoutPanel1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)DataGridView).EndInit();
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
