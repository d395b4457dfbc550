/*
 * Shows the channel reaches of one surface in an editable grid, one row per reach, and writes them
 * back to that surface only when the user accepts. The constructor copies each reach into a row as
 * formatted text and seeds the Tag of the four editable cells with that text. The cell-change
 * handler checks each edit against the Tag, then recomputes slope and travel time for the row. The
 * "..." button closes the dialog with DialogResult.Yes and remembers its row, so that
 * AsignarLongitud can write a length into that row afterwards. Aceptar checks every row before
 * replacing the surface's list.
 */
using BraroMex;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ZenviTo
{
    internal class FormularioParaGastoPuntualPluvialTiempoDeViajeTresEnCuenca : Form
    {
        //Columns

        private const int ColumnaLongitud = 0;
        /// <summary>
        /// Cell indices for each row; they must match the order of the columns passed to
        /// Columns.AddRange in InitializeComponent (Column7, Column1, Column13, ...), or every
        /// handler reads and writes the wrong cell.
        /// </summary>
        private const int ColumnaSeleccionaLongitud = 1;
        private const int ColumnaTirante = 2;
        private const int ColumnaNumeroDeRugosidad = 3;
        private const int ColumnaInclinacion = 4;
        private const int ColumnaPendiente = 5;
        private const int ColumnaTiempoDeViaje  = 6;
        private const int ColumnaEliminar = 7;

        //Variables
        private readonly GastoPuntualPluvialEnCuenca.Superficie Superficie;
        /// <summary>
        /// Set only when the "..." cell of a row is clicked, and read by AsignarLongitud; it stays
        /// null until then.
        /// </summary>
        private DataGridViewRow DataGridViewRowSeleccionada;

        //Controls
        private IContainer components = null;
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

        #region Constructors

        /// <summary>
        /// The grid starts with one row per existing reach. Pendiente and TiempoDeViaje are shown
        /// as stored in each reach and are not recomputed here.
        /// </summary>
        internal FormularioParaGastoPuntualPluvialTiempoDeViajeTresEnCuenca(GastoPuntualPluvialEnCuenca.Superficie Superficie)
        {
            InitializeComponent();
            this.Superficie = Superficie;

            // Replaces the placeholder caption set in InitializeComponent with the basin suffix
            // and the surface id.
            GroupBox.Text = "Cuenca [" + Superficie.GastoPuntualPluvialEnCuenca.Cuenca.Sufijo + "]" +
                           " - Superficie [" + Superficie.Id + "]";

            foreach (GastoPuntualPluvialEnCuenca.Superficie.CauceEnCanal CauceEnCanal in Superficie.CaucesEnCanal)
            {
                DataGridView.Rows.Add(CauceEnCanal.Longitud.ToString("F"),
                                      new DataGridViewButtonCell() { Value = "..." },
                                      CauceEnCanal.Tirante.ToString("F"),
                                      CauceEnCanal.NumeroDeRugosidad.ToString("N3"),
                                      CauceEnCanal.Inclinacion.ToString("F"),
                                      CauceEnCanal.Pendiente.ToString("F4"),
                                      CauceEnCanal.TiempoDeViaje.ToString("F"),
                                      new DataGridViewButtonCell() { Value = "X" });

                // Each Tag keeps the last accepted text of its cell, and the cell reverts to it
                // when an edit is rejected. Only the four user-editable columns need one.
                DataGridView.Rows[DataGridView.Rows.Count - 1].Cells[ColumnaLongitud].Tag = DataGridView.Rows[DataGridView.Rows.Count - 1].Cells[ColumnaLongitud].Value;
                DataGridView.Rows[DataGridView.Rows.Count - 1].Cells[ColumnaTirante].Tag = DataGridView.Rows[DataGridView.Rows.Count - 1].Cells[ColumnaTirante].Value;
                DataGridView.Rows[DataGridView.Rows.Count - 1].Cells[ColumnaNumeroDeRugosidad].Tag = DataGridView.Rows[DataGridView.Rows.Count - 1].Cells[ColumnaNumeroDeRugosidad].Value;
                DataGridView.Rows[DataGridView.Rows.Count - 1].Cells[ColumnaInclinacion].Tag = DataGridView.Rows[DataGridView.Rows.Count - 1].Cells[ColumnaInclinacion].Value;
            }
            // Starts with focus on "Agregar Cauce" rather than inside the grid.
            this.ActiveControl = ButtonAgregar;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Needs a row picked with the "..." button first, because DataGridViewRowSeleccionada is
        /// null until then. The value is written as text with two decimals, so 12.5 becomes
        /// "12.50". Setting Value goes through DataGridViewCellValueChanged, which re-checks the
        /// length, updates its Tag and recomputes the row's slope and travel time.
        /// </summary>
        internal void AsignarLongitud(double Longitud)
        {
            DataGridViewRowSeleccionada.Cells[ColumnaLongitud].Value = Longitud.ToString("F");
        }

        protected override void Dispose(bool disposing)
        {
            // Only the designer container is disposed here; the controls are released by
            // base.Dispose through the form's control tree.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds and lays out the controls. The order of the columns in AddRange defines the index
        /// constants above. This method connects the three grid events and the Aceptar and Agregar
        /// clicks. Cancelar has no handler: its DialogResult.Cancel closes the form and leaves the
        /// surface's reaches unchanged.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle EstiloEncabezadoColumnas = new DataGridViewCellStyle();
            DataGridViewCellStyle EstiloCeldas = new DataGridViewCellStyle();
            DataGridViewCellStyle EstiloEncabezadoFilas = new DataGridViewCellStyle();
            DataGridViewCellStyle EstiloFilas = new DataGridViewCellStyle();
            DataGridViewCellStyle EstiloLongitud = new DataGridViewCellStyle();
            DataGridViewCellStyle EstiloTirante = new DataGridViewCellStyle();
            DataGridViewCellStyle EstiloRugosidad = new DataGridViewCellStyle();
            DataGridViewCellStyle EstiloInclinacion = new DataGridViewCellStyle();
            DataGridViewCellStyle EstiloPendiente = new DataGridViewCellStyle();
            DataGridViewCellStyle EstiloTiempoDeViaje = new DataGridViewCellStyle();
            DataGridViewCellStyle EstiloEliminar = new DataGridViewCellStyle();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FormularioParaGastoPuntualPluvialTiempoDeViajeTresEnCuenca));
            this.GroupBox = new GroupBox();
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.DataGridView = new RejillaDeDatos();
            this.Label = new Label();
            this.ButtonAceptar = new Button();
            this.ButtonCancelar = new Button();
            this.ButtonAgregar = new Button();
            this.Column7 = new DataGridViewTextBoxColumn();
            this.Column1 = new DataGridViewButtonColumn();
            this.Column13 = new DataGridViewTextBoxColumn();
            this.Column6 = new DataGridViewTextBoxColumn();
            this.Column2 = new DataGridViewTextBoxColumn();
            this.Column5 = new DataGridViewTextBoxColumn();
            this.Column8 = new DataGridViewTextBoxColumn();
            this.Column9 = new DataGridViewButtonColumn();
            this.GroupBox.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((ISupportInitialize)this.DataGridView).BeginInit();
            this.SuspendLayout();
            // 
            // GroupBox
            // 
            this.GroupBox.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.GroupBox.Controls.Add(this.tableLayoutPanel1);
            this.GroupBox.Location = new Point(7, 7);
            this.GroupBox.Name = "GroupBox";
            this.GroupBox.Padding = new Padding(6);
            this.GroupBox.Size = new Size(534, 143);
            this.GroupBox.TabIndex = 0;
            this.GroupBox.TabStop = false;
            this.GroupBox.Text = "Red[Red] - Tramo[1 - 2] - GPP[XYZ] -Superficie[XYZ]";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.DataGridView, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.Label, 0, 0);
            this.tableLayoutPanel1.Dock = DockStyle.Fill;
            this.tableLayoutPanel1.Location = new Point(6, 20);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new Size(522, 117);
            this.tableLayoutPanel1.TabIndex = 4;
            // 
            // DataGridView
            // 
            this.DataGridView.AllowUserToAddRows = false;
            this.DataGridView.AllowUserToDeleteRows = false;
            this.DataGridView.AllowUserToResizeColumns = false;
            this.DataGridView.AllowUserToResizeRows = false;
            this.DataGridView.ClipboardCopyMode = DataGridViewClipboardCopyMode.Disable;
            EstiloEncabezadoColumnas.Alignment = DataGridViewContentAlignment.MiddleCenter;
            EstiloEncabezadoColumnas.BackColor = SystemColors.Control;
            EstiloEncabezadoColumnas.Font = new Font("Microsoft Sans Serif", 9F);
            EstiloEncabezadoColumnas.ForeColor = SystemColors.WindowText;
            EstiloEncabezadoColumnas.SelectionBackColor = SystemColors.Highlight;
            EstiloEncabezadoColumnas.SelectionForeColor = SystemColors.HighlightText;
            EstiloEncabezadoColumnas.WrapMode = DataGridViewTriState.True;
            this.DataGridView.ColumnHeadersDefaultCellStyle = EstiloEncabezadoColumnas;
            this.DataGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.DataGridView.Columns.AddRange(new DataGridViewColumn[] {
            this.Column7,
            this.Column1,
            this.Column13,
            this.Column6,
            this.Column2,
            this.Column5,
            this.Column8,
            this.Column9});
            EstiloCeldas.Alignment = DataGridViewContentAlignment.MiddleCenter;
            EstiloCeldas.BackColor = SystemColors.Window;
            EstiloCeldas.Font = new Font("Microsoft Sans Serif", 9F);
            EstiloCeldas.ForeColor = SystemColors.ControlText;
            EstiloCeldas.SelectionBackColor = SystemColors.Highlight;
            EstiloCeldas.SelectionForeColor = SystemColors.HighlightText;
            EstiloCeldas.WrapMode = DataGridViewTriState.False;
            this.DataGridView.DefaultCellStyle = EstiloCeldas;
            this.DataGridView.Dock = DockStyle.Fill;
            this.DataGridView.Location = new Point(3, 23);
            this.DataGridView.Name = "DataGridView";
            EstiloEncabezadoFilas.Alignment = DataGridViewContentAlignment.MiddleCenter;
            EstiloEncabezadoFilas.BackColor = SystemColors.Control;
            EstiloEncabezadoFilas.Font = new Font("Microsoft Sans Serif", 9F);
            EstiloEncabezadoFilas.ForeColor = SystemColors.WindowText;
            EstiloEncabezadoFilas.SelectionBackColor = SystemColors.Highlight;
            EstiloEncabezadoFilas.SelectionForeColor = SystemColors.HighlightText;
            EstiloEncabezadoFilas.WrapMode = DataGridViewTriState.False;
            this.DataGridView.RowHeadersDefaultCellStyle = EstiloEncabezadoFilas;
            this.DataGridView.RowHeadersVisible = false;
            EstiloFilas.Alignment = DataGridViewContentAlignment.MiddleCenter;
            this.DataGridView.RowsDefaultCellStyle = EstiloFilas;
            this.DataGridView.RowTemplate.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            this.DataGridView.ScrollBars = ScrollBars.Vertical;
            this.DataGridView.ShowCellErrors = false;
            this.DataGridView.ShowEditingIcon = false;
            this.DataGridView.ShowRowErrors = false;
            this.DataGridView.Size = new Size(516, 91);
            this.DataGridView.TabIndex = 0;
            this.DataGridView.CellClick += new DataGridViewCellEventHandler(this.DataGridViewCellClick);
            this.DataGridView.CellValueChanged += new DataGridViewCellEventHandler(this.DataGridViewCellValueChanged);
            this.DataGridView.EditingControlShowing += new DataGridViewEditingControlShowingEventHandler(this.DataGridViewEditingControlShowing);
            // 
            // Label
            // 
            this.Label.AutoSize = true;
            this.Label.Dock = DockStyle.Fill;
            this.Label.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Italic, GraphicsUnit.Point, ((byte)(0)));
            this.Label.Location = new Point(3, 0);
            this.Label.Name = "Label";
            this.Label.Size = new Size(516, 20);
            this.Label.TabIndex = 4;
            this.Label.Text = "Flujo en Canales Trapeciales";
            this.Label.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // ButtonAceptar
            // 
            this.ButtonAceptar.Location = new Point(335, 158);
            this.ButtonAceptar.Name = "ButtonAceptar";
            this.ButtonAceptar.Size = new Size(100, 34);
            this.ButtonAceptar.TabIndex = 1;
            this.ButtonAceptar.Text = "Aceptar";
            this.ButtonAceptar.UseVisualStyleBackColor = true;
            this.ButtonAceptar.Click += new EventHandler(this.ButtonAceptarClick);
            // 
            // ButtonCancelar
            // 
            this.ButtonCancelar.DialogResult = DialogResult.Cancel;
            this.ButtonCancelar.Location = new Point(441, 158);
            this.ButtonCancelar.Name = "ButtonCancelar";
            this.ButtonCancelar.Size = new Size(100, 34);
            this.ButtonCancelar.TabIndex = 2;
            this.ButtonCancelar.Text = "Cancelar";
            this.ButtonCancelar.UseVisualStyleBackColor = true;
            // 
            // ButtonAgregar
            // 
            this.ButtonAgregar.AutoSize = true;
            this.ButtonAgregar.Location = new Point(7, 158);
            this.ButtonAgregar.Name = "ButtonAgregar";
            this.ButtonAgregar.Size = new Size(100, 34);
            this.ButtonAgregar.TabIndex = 3;
            this.ButtonAgregar.Text = "Agregar Cauce";
            this.ButtonAgregar.UseVisualStyleBackColor = true;
            this.ButtonAgregar.Click += new EventHandler(this.ButtonAgregarClick);
            // 
            // Column7
            // 
            this.Column7.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            EstiloLongitud.Alignment = DataGridViewContentAlignment.MiddleCenter;
            this.Column7.DefaultCellStyle = EstiloLongitud;
            this.Column7.Frozen = true;
            this.Column7.HeaderText = "L (m)";
            this.Column7.MinimumWidth = 75;
            this.Column7.Name = "Column7";
            this.Column7.Resizable = DataGridViewTriState.False;
            this.Column7.ToolTipText = "Longitud";
            this.Column7.Width = 75;
            // 
            // Column1
            // 
            this.Column1.Frozen = true;
            this.Column1.HeaderText = "";
            this.Column1.MinimumWidth = 25;
            this.Column1.Name = "Column1";
            this.Column1.Resizable = DataGridViewTriState.True;
            this.Column1.Width = 25;
            // 
            // Column13
            // 
            EstiloTirante.Alignment = DataGridViewContentAlignment.MiddleCenter;
            this.Column13.DefaultCellStyle = EstiloTirante;
            this.Column13.Frozen = true;
            this.Column13.HeaderText = "y (m)";
            this.Column13.MinimumWidth = 75;
            this.Column13.Name = "Column13";
            this.Column13.Resizable = DataGridViewTriState.False;
            this.Column13.ToolTipText = "Tirante";
            this.Column13.Width = 75;
            // 
            // Column6
            // 
            this.Column6.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            EstiloRugosidad.Alignment = DataGridViewContentAlignment.MiddleCenter;
            this.Column6.DefaultCellStyle = EstiloRugosidad;
            this.Column6.Frozen = true;
            this.Column6.HeaderText = "n";
            this.Column6.MinimumWidth = 75;
            this.Column6.Name = "Column6";
            this.Column6.Resizable = DataGridViewTriState.False;
            this.Column6.ToolTipText = "Número de Rugosidad";
            this.Column6.Width = 75;
            // 
            // Column2
            // 
            this.Column2.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            EstiloInclinacion.Alignment = DataGridViewContentAlignment.MiddleCenter;
            this.Column2.DefaultCellStyle = EstiloInclinacion;
            this.Column2.Frozen = true;
            this.Column2.HeaderText = "∆H (m)";
            this.Column2.MinimumWidth = 75;
            this.Column2.Name = "Column2";
            this.Column2.Resizable = DataGridViewTriState.False;
            this.Column2.ToolTipText = "Inclinación";
            this.Column2.Width = 75;
            // 
            // Column5
            // 
            this.Column5.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            EstiloPendiente.Alignment = DataGridViewContentAlignment.MiddleCenter;
            EstiloPendiente.BackColor = Color.WhiteSmoke;
            EstiloPendiente.ForeColor = Color.Black;
            this.Column5.DefaultCellStyle = EstiloPendiente;
            this.Column5.HeaderText = "S (m/m)";
            this.Column5.MinimumWidth = 75;
            this.Column5.Name = "Column5";
            this.Column5.ReadOnly = true;
            this.Column5.ToolTipText = "Pendiente";
            // 
            // Column8
            // 
            this.Column8.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            EstiloTiempoDeViaje.Alignment = DataGridViewContentAlignment.MiddleCenter;
            EstiloTiempoDeViaje.BackColor = Color.WhiteSmoke;
            EstiloTiempoDeViaje.ForeColor = Color.Black;
            this.Column8.DefaultCellStyle = EstiloTiempoDeViaje;
            this.Column8.HeaderText = "Tv3";
            this.Column8.MinimumWidth = 75;
            this.Column8.Name = "Column8";
            this.Column8.ReadOnly = true;
            this.Column8.Resizable = DataGridViewTriState.False;
            this.Column8.ToolTipText = "Tiempo de Viaje 3";
            // 
            // Column9
            // 
            this.Column9.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            EstiloEliminar.Alignment = DataGridViewContentAlignment.MiddleCenter;
            EstiloEliminar.BackColor = Color.Red;
            EstiloEliminar.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            EstiloEliminar.ForeColor = Color.White;
            EstiloEliminar.SelectionBackColor = Color.Red;
            EstiloEliminar.SelectionForeColor = Color.White;
            this.Column9.DefaultCellStyle = EstiloEliminar;
            this.Column9.FlatStyle = FlatStyle.Flat;
            this.Column9.HeaderText = "";
            this.Column9.MinimumWidth = 25;
            this.Column9.Name = "Column9";
            this.Column9.ReadOnly = true;
            this.Column9.Resizable = DataGridViewTriState.False;
            this.Column9.ToolTipText = "Eliminar";
            this.Column9.Width = 25;
            // 
            // FormularioParaGastoPuntualPluvialTiempoDeViajeTresEnCuenca
            // 
            this.AutoScaleDimensions = new SizeF(7F, 15F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.ClientSize = new Size(560, 196);
            this.Controls.Add(this.ButtonAgregar);
            this.Controls.Add(this.ButtonCancelar);
            this.Controls.Add(this.ButtonAceptar);
            this.Controls.Add(this.GroupBox);
            this.Font = new Font("Microsoft Sans Serif", 9F);
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "FormularioParaGastoPuntualPluvialTiempoDeViajeTresEnTramo";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Tiempo de Viaje Tres";
            this.GroupBox.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((ISupportInitialize)this.DataGridView).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        #region Events

        private void DataGridViewCellValueChanged(Object Object, DataGridViewCellEventArgs DataGridViewCellEventArgs)
        {
            // A negative row index means a header cell, which has no values to check.
            if (DataGridViewCellEventArgs.RowIndex < 0) return;

            DataGridViewRow DataGridViewRow = DataGridView.Rows[DataGridViewCellEventArgs.RowIndex];

            double Longitud, Tirante, Rugosidad, Inclinacion;

            // Each editable column is parsed and checked. A valid value is reformatted and stored
            // in both Value and Tag. An invalid, empty or non-positive value puts back the Tag's
            // last good text.
            switch (DataGridViewCellEventArgs.ColumnIndex)
            {
                case ColumnaLongitud:
                    if (double.TryParse(Convert.ToString(DataGridViewRow.Cells[ColumnaLongitud].Value), out Longitud) && Longitud > 0)
                    {
                        DataGridViewRow.Cells[ColumnaLongitud].Value = DataGridViewRow.Cells[ColumnaLongitud].Tag = Longitud.ToString("F");
                    }
                    else
                    {
                        DataGridViewRow.Cells[ColumnaLongitud].Value = DataGridViewRow.Cells[ColumnaLongitud].Tag;
                    }
                    break;

                case ColumnaTirante:
                    if (double.TryParse(Convert.ToString(DataGridViewRow.Cells[ColumnaTirante].Value), out Tirante) && Tirante > 0)
                    {
                        DataGridViewRow.Cells[ColumnaTirante].Value = DataGridViewRow.Cells[ColumnaTirante].Tag = Tirante.ToString("F");
                    }
                    else
                    {
                        DataGridViewRow.Cells[ColumnaTirante].Value = DataGridViewRow.Cells[ColumnaTirante].Tag;
                    }
                    break;

                case ColumnaNumeroDeRugosidad:
                    // Roughness must lie in (0, 1]. For example, "0.0135" is accepted and shown
                    // with three decimals as "0.014", while "1.5" reverts to the previous value.
                    if (double.TryParse(Convert.ToString(DataGridViewRow.Cells[ColumnaNumeroDeRugosidad].Value), out Rugosidad) && (Rugosidad > 0 && Rugosidad <= 1))
                    {
                        DataGridViewRow.Cells[ColumnaNumeroDeRugosidad].Value = DataGridViewRow.Cells[ColumnaNumeroDeRugosidad].Tag = Rugosidad.ToString("N3");
                    }
                    else
                    {
                        DataGridViewRow.Cells[ColumnaNumeroDeRugosidad].Value = DataGridViewRow.Cells[ColumnaNumeroDeRugosidad].Tag;
                    }
                    break;

                case ColumnaInclinacion:
                    if (double.TryParse(Convert.ToString(DataGridViewRow.Cells[ColumnaInclinacion].Value), out Inclinacion) && Inclinacion > 0)
                    {
                        DataGridViewRow.Cells[ColumnaInclinacion].Value = DataGridViewRow.Cells[ColumnaInclinacion].Tag = Inclinacion.ToString("F");
                    }
                    else
                    {
                        DataGridViewRow.Cells[ColumnaInclinacion].Value = DataGridViewRow.Cells[ColumnaInclinacion].Tag;
                    }
                    break;
            }
            
            // Unsubscribes before writing the slope and travel-time cells, so those writes do not
            // run this handler again for the same row.
            DataGridView.CellValueChanged -= DataGridViewCellValueChanged;

            // At this point these cells hold either validated text or their reverted Tag text,
            // such as "0.00" for a newly added row, so these conversions read numbers.
            Longitud = Convert.ToDouble(DataGridViewRow.Cells[ColumnaLongitud].Value);
            Tirante = Convert.ToDouble(DataGridViewRow.Cells[ColumnaTirante].Value);
            Rugosidad = Convert.ToDouble(DataGridViewRow.Cells[ColumnaNumeroDeRugosidad].Value);
            Inclinacion = Convert.ToDouble(DataGridViewRow.Cells[ColumnaInclinacion].Value);

            double Pendiente = 0;

            // The slope is the height difference over the length. For example, ∆H 2.00 and L
            // 400.00 give 0.005, which is shown as "0.0050".
            if (Longitud != 0 && Inclinacion != 0)
            {
                DataGridViewRow.Cells[ColumnaPendiente].Value = (Pendiente = Inclinacion / Longitud).ToString("F4");
            }
            else
            {
                DataGridViewRow.Cells[ColumnaPendiente].Value = "0.0000";
            }

            // The travel time is computed only when slope, roughness and depth are all nonzero;
            // otherwise it is shown as "0.00". Its arguments go in the order length, roughness,
            // slope, depth.
            if (Pendiente != 0 && Rugosidad != 0 && Tirante != 0)
            {
                DataGridViewRow.Cells[ColumnaTiempoDeViaje].Value = MotorParaTiemposDeViaje.TiempoDeViajeTres.CalcularTiempoDeViaje(Longitud, Rugosidad, Pendiente, Tirante).ToString("F");
            }
            else
            {
                DataGridViewRow.Cells[ColumnaTiempoDeViaje].Value = "0.00";
            }
            
            // Re-subscribes so that the next user edit is checked again.
            DataGridView.CellValueChanged += DataGridViewCellValueChanged;
        }
        private void DataGridViewCellClick(Object Object, DataGridViewCellEventArgs DataGridViewCellEventArgs)
        {
            // Clicks on the header row are ignored.
            if (DataGridViewCellEventArgs.RowIndex < 0) return;

            switch (DataGridViewCellEventArgs.ColumnIndex)
            {
                case ColumnaSeleccionaLongitud:
                    // Picking a length closes the dialog with Yes without changing the surface.
                    // The caller can then pass a length back through AsignarLongitud into this
                    // remembered row.
                    DataGridViewRowSeleccionada = DataGridView.Rows[DataGridViewCellEventArgs.RowIndex];
                    DialogResult = DialogResult.Yes;
                    Close();
                    break;

                case ColumnaEliminar:
                    // Removing a row only changes the grid. The surface's list is rebuilt from the
                    // grid rows when Aceptar is pressed.
                    DialogResult Resultado = MyMessageBox.Show("Eliminar", "¿Realmente desea eliminar el cauce?", MyMessageBoxIcon.Question, MyMessageBoxButtons.YesNo);
                    if (Resultado == DialogResult.Yes) DataGridView.Rows.RemoveAt(DataGridViewCellEventArgs.RowIndex);
                    DataGridView.Invalidate();
                    break;                
            }
        }
        private void DataGridViewEditingControlShowing(Object Object, DataGridViewEditingControlShowingEventArgs DataGridViewEditingControlShowingEventArgs)
        {
            // Each editing control that is shown gets a KeyPress filter. The column is found from
            // the first selected cell.
            DataGridViewEditingControlShowingEventArgs.Control.KeyPress += new KeyPressEventHandler((Object Objectt, KeyPressEventArgs KeyPressEventArgs) =>
            {
                switch (DataGridView.SelectedCells[0].ColumnIndex)
                {
                    case ColumnaLongitud:
                    case ColumnaTirante:
                    case ColumnaNumeroDeRugosidad:
                    case ColumnaInclinacion:
                        // Lets through digits, '.', and backspace (character 8), and drops every
                        // other key. This filter applies only in the four editable columns.
                        if (!char.IsNumber(KeyPressEventArgs.KeyChar) && KeyPressEventArgs.KeyChar != '.' && !(KeyPressEventArgs.KeyChar == 8)) KeyPressEventArgs.Handled = true;
                        break;
                }
            }); 
        }

        private void ButtonAgregarClick(Object Object, EventArgs EventArgs)
        {
            // New rows start with all values at zero. Zero fails the positive checks in the change
            // handler, so "0.00" remains the fallback Tag until a positive value is typed.
            DataGridView.Rows.Add("0.00",
                                  new DataGridViewButtonCell() { Value = "..." },
                                   "0.00",
                                  "0.00",
                                  "0.00",
                                  "0.0000",
                                  "0.00",
                                  new DataGridViewButtonCell() { Value = "X" });

            DataGridView.Rows[DataGridView.Rows.Count - 1].Cells[ColumnaLongitud].Tag = DataGridView.Rows[DataGridView.Rows.Count - 1].Cells[ColumnaLongitud].Value;
            // The literal indices 2, 3 and 4 are the same cells as ColumnaTirante,
            // ColumnaNumeroDeRugosidad and ColumnaInclinacion.
            DataGridView.Rows[DataGridView.Rows.Count - 1].Cells[ColumnaTirante].Tag = DataGridView.Rows[DataGridView.Rows.Count - 1].Cells[2].Value;
            DataGridView.Rows[DataGridView.Rows.Count - 1].Cells[ColumnaNumeroDeRugosidad].Tag = DataGridView.Rows[DataGridView.Rows.Count - 1].Cells[3].Value;
            DataGridView.Rows[DataGridView.Rows.Count - 1].Cells[ColumnaInclinacion].Tag = DataGridView.Rows[DataGridView.Rows.Count - 1].Cells[4].Value;
            
            // Puts the new row's length cell into edit mode at once.
            DataGridView.CurrentCell = DataGridView.Rows[DataGridView.Rows.Count - 1].Cells[0];
            DataGridView.BeginEdit(true);
        }
        private void ButtonAceptarClick(Object Object, EventArgs EventArgs)
        {
            // The first pass only validates. On the first zero value it shows an error, focuses
            // that cell, and returns before the surface is touched. This keeps the surface's list
            // intact when any row is incomplete.
            foreach (DataGridViewRow DataGridViewRow in DataGridView.Rows)
            {
                double Longitud = Convert.ToDouble(DataGridViewRow.Cells[ColumnaLongitud].Value);
                if (Longitud == 0)
                {
                    MyMessageBox.Show("Dato Faltante", "La longitud no pueden ser 0.", MyMessageBoxIcon.Error);
                    // Cells[0] is the length cell, the same as ColumnaLongitud.
                    DataGridView.CurrentCell = DataGridViewRow.Cells[0];
                    DataGridView.BeginEdit(true);
                    return;
                }

                double Tirante = Convert.ToDouble(DataGridViewRow.Cells[ColumnaTirante].Value);
                if (Tirante == 0)
                {
                    MyMessageBox.Show("Dato Faltante", "El Tirante no pueden ser 0.", MyMessageBoxIcon.Error);
                    DataGridView.CurrentCell = DataGridViewRow.Cells[ColumnaTirante];
                    DataGridView.BeginEdit(true);
                    return;
                }

                double NumeroDeRugosidad = Convert.ToDouble(DataGridViewRow.Cells[ColumnaNumeroDeRugosidad].Value);
                if (NumeroDeRugosidad == 0)
                {
                    MyMessageBox.Show("Dato Faltante", "El Numero de Rugosidad no pueden ser 0.", MyMessageBoxIcon.Error);
                    DataGridView.CurrentCell = DataGridViewRow.Cells[ColumnaNumeroDeRugosidad];
                    DataGridView.BeginEdit(true);
                    return;
                }

                double Inclinacion = Convert.ToDouble(DataGridViewRow.Cells[ColumnaInclinacion].Value);
                if (Inclinacion == 0)
                {
                    MyMessageBox.Show("Dato Faltante", "La inclinacion no pueden ser 0.", MyMessageBoxIcon.Error);
                    DataGridView.CurrentCell = DataGridViewRow.Cells[ColumnaInclinacion];
                    DataGridView.BeginEdit(true);
                    return;
                }
            }

            // The surface's list is replaced wholesale, and removed rows simply are not re-added.
            // With an empty grid the list ends up empty and the dialog still closes with OK.
            Superficie.CaucesEnCanal.Clear();
            foreach (DataGridViewRow DataGridViewRow in DataGridView.Rows)
            {
                double NumeroDeRugosidad = Convert.ToDouble(DataGridViewRow.Cells[ColumnaNumeroDeRugosidad].Value);
                double Longitud = Convert.ToDouble(DataGridViewRow.Cells[ColumnaLongitud].Value);
                double Inclinacion = Convert.ToDouble(DataGridViewRow.Cells[ColumnaInclinacion].Value);
                // Slope and travel time are read back from the displayed text, so they keep its
                // rounding. For example, a slope shown as "0.0050" is stored as 0.005.
                double Pendiente = Convert.ToDouble(DataGridViewRow.Cells[ColumnaPendiente].Value);
                double Tirante = Convert.ToDouble(DataGridViewRow.Cells[ColumnaTirante].Value);
                double TiempoDeViaje = Convert.ToDouble(DataGridViewRow.Cells[ColumnaTiempoDeViaje].Value);
                // Each new reach gets this surface as its owner, along with the values read from
                // its row.
                Superficie.CaucesEnCanal.Add(new GastoPuntualPluvialEnCuenca.Superficie.CauceEnCanal(Superficie,
                                                                                                     Longitud,
                                                                                                     Tirante,
                                                                                                     NumeroDeRugosidad,
                                                                                                     Inclinacion,
                                                                                                     Pendiente,
                                                                                                     TiempoDeViaje));
            }
            
            // OK tells the caller that the surface's reaches were replaced; this differs from the
            // Yes result returned by the "..." button.
            DialogResult = DialogResult.OK;
            Close();
        }
        #endregion
    }
}
