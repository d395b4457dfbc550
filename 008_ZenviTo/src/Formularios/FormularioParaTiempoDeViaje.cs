/*
 * Keeps a grid of flow stretches for one surface, turns each row's length and drop into a slope
 * and a travel time, and sums every row into a total. The base form builds the controls and does
 * all the editing. Each derived form only supplies which methods exist, where their checked flags
 * live, how one stretch's time is computed, and how rows are read from and written back to its
 * surface. Rows are loaded once from Cauces in Iniciar and recalculated on every cell or method
 * change. They are written back only by the accept button, which replaces the surface's whole
 * list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;

namespace ZenviTo
{
    /// <summary>
    /// Common part of the travel time dialogs of a surface: one row per stretch with its length,
    /// drop (Inclinacion), slope = drop / length and travel time, and the methods to average.
    /// Sheet flow over ground (Uno) adds the terrain and its roughness. The "..." button of a row
    /// closes the dialog with Yes so the caller can pick a polyline for AsignarCauce; the dialog
    /// is shown again afterwards.
    /// </summary>
    internal abstract class FormularioParaTiempoDeViaje : Form
    {
        /// <summary>
        /// Column positions; they must follow the order in which InitializeComponent adds the
        /// columns, since every cell read and write goes by these indexes.
        /// </summary>
        private const int ColumnaLongitud = 0;
        private const int ColumnaSeleccionaLongitud = 1;
        private const int ColumnaInclinacion = 2;
        private const int ColumnaPendiente = 3;
        private const int ColumnaTerreno = 4;
        private const int ColumnaNumeroDeRugosidad = 5;
        private const int ColumnaTiempoDeViaje = 6;
        private const int ColumnaEliminar = 7;

        // .: Atributos :.
        protected DataGridView DataGridView;
        /// <summary>
        /// One check box per entry of NombresDeMetodos, in the same order, so box i matches element
        /// i of MetodosUsados and of the flags passed to TiempoDeViaje.
        /// </summary>
        protected readonly List<CheckBox> Metodos = new List<CheckBox>();
        /// <summary>
        /// Row whose "..." button closed the dialog; AsignarCauce writes into it when the dialog
        /// comes back.
        /// </summary>
        private DataGridViewRow DataGridViewRowSeleccionada;
        private TextBox TextBoxTiempoTotal;
        /// <summary>
        /// True only while AsignarCauce writes a picked length, so the cell change handler keeps
        /// the new points instead of clearing them.
        /// </summary>
        private bool AsignandoCauce;

        // .: Superficie :.
        protected abstract string Titulo { get; }
        protected abstract bool ConTerreno { get; }
        protected abstract string[] NombresDeMetodos { get; }
        protected abstract bool[] MetodosUsados { get; set; }
        /// <summary>
        /// Gives the time of one stretch from its values and the checked flags; Calcular calls it
        /// only with a positive length and slope.
        /// </summary>
        protected abstract double TiempoDeViaje(double Longitud, double Inclinacion, double Pendiente, double NumeroDeRugosidad, bool[] Usados);
        /// <summary>
        /// Each stretch: points (null if typed), length, drop, slope, terrain, roughness, time.
        /// </summary>
        protected abstract IEnumerable<Tuple<Point2dCollection, double, double, double, int, double, double>> Cauces { get; }
        /// <summary>
        /// Receives every row at accept time, in grid order, with the same tuple layout as Cauces.
        /// </summary>
        protected abstract void GuardarCauces(List<Tuple<Point2dCollection, double, double, double, int, double, double>> Cauces);

        /// <summary>
        /// Must be called by the derived constructor after its own fields are set, because building
        /// the dialog already reads the abstract members. Stored flags are applied before the
        /// CheckedChanged handler is attached, so loading does not recalculate once per box; the
        /// rows are then added and the total is shown once.
        /// </summary>
        protected void Iniciar()
        {
            InitializeComponent();
            var Usados = MetodosUsados;
            for (int i = 0; i < Metodos.Count; i++) Metodos[i].Checked = Usados[i];
            foreach (var C in Cauces) Agregar(C.Item1, C.Item2, C.Item3, C.Item5, C.Item6);
            Metodos.ForEach(M => M.CheckedChanged += MetodosCheckedChanged);
            ActualizarTotal();
        }

        /// <summary>
        /// Reads a cell as a number in the current culture; empty, null or unreadable text gives 0,
        /// which Calcular then treats as no stretch.
        /// </summary>
        private static double Numero(object Valor) => double.TryParse(Convert.ToString(Valor), out double Numero) ? Numero : 0;

        /// <summary>
        /// Adds a row from stored values: the button shows "A" when points exist and "..." when the
        /// length was typed, and the points ride in that button cell's Tag. A negative terrain
        /// index falls back to the first terrain, and the slope and time placeholders are filled by
        /// Calcular right after.
        /// </summary>
        private void Agregar(Point2dCollection Puntos, double Longitud, double Inclinacion, int IndiceDeTerreno, double NumeroDeRugosidad)
        {
            int i = DataGridView.Rows.Add(Longitud.ToString("F"), Puntos != null ? "A" : "...", Inclinacion.ToString("F"), "0", MotorParaTiemposDeViaje.TiempoDeViajeUno.Terrenos[Math.Max(0, IndiceDeTerreno)], NumeroDeRugosidad.ToString("F"), "0", "X");
            DataGridView.Rows[i].Cells[ColumnaSeleccionaLongitud].Tag = Puntos;
            Calcular(DataGridView.Rows[i]);
        }
        /// <summary>
        /// A row with no length, drop or (on ground) roughness has no travel time.
        /// </summary>
        private void Calcular(DataGridViewRow Row)
        {
            // The handler is detached while this method rewrites the row's cells; otherwise each
            // write would raise CellValueChanged and call Calcular again.
            DataGridView.CellValueChanged -= DataGridViewCellValueChanged;
            double Longitud = Numero(Row.Cells[ColumnaLongitud].Value), Inclinacion = Numero(Row.Cells[ColumnaInclinacion].Value), NumeroDeRugosidad = Numero(Row.Cells[ColumnaNumeroDeRugosidad].Value);
            // Example: length 200 and drop 5 give slope 0.025, shown as 0.0250; a zero length
            // gives slope 0 instead of a division by zero.
            double Pendiente = Longitud > 0 ? Inclinacion / Longitud : 0;
            // A negative drop gives a negative slope, so such a row also gets time 0.
            double Tiempo = Longitud > 0 && Pendiente > 0 && (!ConTerreno || NumeroDeRugosidad > 0) ? TiempoDeViaje(Longitud, Inclinacion, Pendiente, NumeroDeRugosidad, Metodos.Select(M => M.Checked).ToArray()) : 0;
            // Writing the parsed numbers back normalises the cells: unreadable text becomes zero
            // and values are rounded to the fixed-point format. In a culture with two default
            // decimals, a picked length of 123.456 is kept as 123.46.
            Row.Cells[ColumnaLongitud].Value = Longitud.ToString("F");
            Row.Cells[ColumnaInclinacion].Value = Inclinacion.ToString("F");
            Row.Cells[ColumnaNumeroDeRugosidad].Value = NumeroDeRugosidad.ToString("F");
            Row.Cells[ColumnaPendiente].Value = Pendiente.ToString("F4");
            // A formula that divides by zero or overflows gives NaN or infinity; both are shown as
            // 0, so the total stays a number.
            Row.Cells[ColumnaTiempoDeViaje].Value = (double.IsNaN(Tiempo) || double.IsInfinity(Tiempo) ? 0 : Tiempo).ToString("F");
            DataGridView.CellValueChanged += DataGridViewCellValueChanged;
        }
        /// <summary>
        /// Sums the time column of every row, read back from its text, into the read-only total
        /// box.
        /// </summary>
        private void ActualizarTotal() => TextBoxTiempoTotal.Text = DataGridView.Rows.Cast<DataGridViewRow>().Sum(R => Numero(R.Cells[ColumnaTiempoDeViaje].Value)).ToString("F");

        /// <summary>
        /// The length of the picked polyline goes to the row whose "..." was clicked, with its
        /// points.
        /// </summary>
        internal void AsignarCauce(Polyline Polyline)
        {
            // Nothing happens unless a row's "..." button was clicked earlier.
            if (DataGridViewRowSeleccionada is null) return;
            var Puntos = new Point2dCollection();
            // Copies each vertex position, in order, into a new collection stored with the row.
            for (int i = 0; i < Polyline.NumberOfVertices; i++) Puntos.Add(new Point2d(Polyline.GetPoint2dAt(i).ToArray()));
            DataGridViewRowSeleccionada.Cells[ColumnaSeleccionaLongitud].Tag = Puntos;
            DataGridViewRowSeleccionada.Cells[ColumnaSeleccionaLongitud].Value = "A";
            // The length write below raises CellValueChanged; with this flag set, the handler
            // recalculates the row but leaves the new points and the "A" marker in place.
            AsignandoCauce = true;
            DataGridViewRowSeleccionada.Cells[ColumnaLongitud].Value = Polyline.Length.ToString("F");
            AsignandoCauce = false;
        }

        private void MetodosCheckedChanged(object Object, EventArgs EventArgs)
        {
            // At least one method stays checked.
            if (Metodos.All(M => !M.Checked)) { Metodos[0].Checked = true; return; }
            // Reached only while at least one box is checked. When the first box was forced back
            // on above, that assignment raised this handler again, and the recalculation happened
            // in that call.
            foreach (DataGridViewRow Row in DataGridView.Rows) Calcular(Row);
            ActualizarTotal();
        }
        private void DataGridViewCellValueChanged(object Object, DataGridViewCellEventArgs DataGridViewCellEventArgs)
        {
            // Header cells report row -1 and are ignored.
            if (DataGridViewCellEventArgs.RowIndex < 0) return;
            var Row = DataGridView.Rows[DataGridViewCellEventArgs.RowIndex];
            // Choosing a terrain copies its listed roughness into the row; that write raises this
            // handler once more for the roughness column, which recalculates too. An unknown
            // terrain text leaves the roughness as it was.
            if (DataGridViewCellEventArgs.ColumnIndex == ColumnaTerreno)
            {
                int i = Array.IndexOf(MotorParaTiemposDeViaje.TiempoDeViajeUno.Terrenos, Convert.ToString(Row.Cells[ColumnaTerreno].Value));
                if (i >= 0) Row.Cells[ColumnaNumeroDeRugosidad].Value = MotorParaTiemposDeViaje.TiempoDeViajeUno.RugosidadDeTerrenos[i].ToString("F");
            }
            // A typed length drops the picked polyline.
            if (DataGridViewCellEventArgs.ColumnIndex == ColumnaLongitud && !AsignandoCauce)
            {
                Row.Cells[ColumnaSeleccionaLongitud].Tag = null;
                Row.Cells[ColumnaSeleccionaLongitud].Value = "...";
            }
            // Runs for any column, so slope, time and total always follow the edit.
            Calcular(Row);
            ActualizarTotal();
        }
        private void DataGridViewCurrentCellDirtyStateChanged(object Object, EventArgs EventArgs)
        {
            // A combo box cell would otherwise hold its choice uncommitted until the cell is left;
            // committing on the dirty state makes CellValueChanged fire as soon as a terrain is
            // chosen.
            if (DataGridView.CurrentCell is DataGridViewComboBoxCell) DataGridView.CommitEdit(DataGridViewDataErrorContexts.Commit);
        }
        private void DataGridViewCellContentClick(object Object, DataGridViewCellEventArgs DataGridViewCellEventArgs)
        {
            // Clicks on header cells are ignored.
            if (DataGridViewCellEventArgs.RowIndex < 0) return;
            switch (DataGridViewCellEventArgs.ColumnIndex)
            {
                case ColumnaSeleccionaLongitud:
                    DataGridViewRowSeleccionada = DataGridView.Rows[DataGridViewCellEventArgs.RowIndex];
                    // Setting DialogResult closes the modal dialog with Yes. The chosen row is
                    // kept so the caller can pick a polyline and hand it to AsignarCauce.
                    DialogResult = DialogResult.Yes;
                    break;
                case ColumnaEliminar:
                    DataGridView.Rows.RemoveAt(DataGridViewCellEventArgs.RowIndex);
                    // The removed row's time must leave the sum, so the total is refreshed here.
                    ActualizarTotal();
                    break;
            }
        }
        private void ButtonAceptarClick(object Object, EventArgs EventArgs)
        {
            // Stores the flags through the derived setter, in check box order.
            MetodosUsados = Metodos.Select(M => M.Checked).ToArray();
            // Every row is read back from its cell text, so values keep the grid's rounding. The
            // terrain becomes its index in the terrain list, or 0 when the text is not found.
            GuardarCauces(DataGridView.Rows.Cast<DataGridViewRow>().Select(R => Tuple.Create(
                R.Cells[ColumnaSeleccionaLongitud].Tag as Point2dCollection, Numero(R.Cells[ColumnaLongitud].Value), Numero(R.Cells[ColumnaInclinacion].Value), Numero(R.Cells[ColumnaPendiente].Value),
                Math.Max(0, Array.IndexOf(MotorParaTiemposDeViaje.TiempoDeViajeUno.Terrenos, Convert.ToString(R.Cells[ColumnaTerreno].Value))), Numero(R.Cells[ColumnaNumeroDeRugosidad].Value), Numero(R.Cells[ColumnaTiempoDeViaje].Value))).ToList());
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Builds the layout once; the columns must be added in the order of the Columna constants.
        /// The terrain and roughness columns exist in every form but are hidden when ConTerreno is
        /// false, so rows still carry values there. A new row starts with no points, zero length
        /// and drop, and the first terrain's roughness.
        /// </summary>
        private void InitializeComponent()
        {
            var T = Disposicion.Tabla(this, 720, 460);
            T.SuspendLayout();
            var PanelMetodos = Disposicion.Fila(T, null, new FlowLayoutPanel { AutoSize = true });
            foreach (var Nombre in NombresDeMetodos)
            {
                var CheckBox = new CheckBox { Text = Nombre, AutoSize = true };
                PanelMetodos.Controls.Add(CheckBox);
                Metodos.Add(CheckBox);
            }
            DataGridView = Disposicion.Fila(T, null, new DataGridView { AllowUserToAddRows = false, RowHeadersVisible = false, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill, Height = 260 });
            DataGridView.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = "Longitud (m)" });
            DataGridView.Columns.Add(new DataGridViewButtonColumn { HeaderText = "" });
            DataGridView.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = "Desnivel (m)" });
            DataGridView.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = "Pendiente", ReadOnly = true });
            var Terreno = new DataGridViewComboBoxColumn { HeaderText = "Terreno", Visible = ConTerreno };
            Terreno.Items.AddRange(MotorParaTiemposDeViaje.TiempoDeViajeUno.Terrenos);
            DataGridView.Columns.Add(Terreno);
            DataGridView.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = "Rugosidad", Visible = ConTerreno });
            DataGridView.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = "Tiempo (min)", ReadOnly = true });
            DataGridView.Columns.Add(new DataGridViewButtonColumn { HeaderText = "" });
            DataGridView.CellValueChanged += DataGridViewCellValueChanged;
            DataGridView.CellContentClick += DataGridViewCellContentClick;
            DataGridView.CurrentCellDirtyStateChanged += DataGridViewCurrentCellDirtyStateChanged;
            var ButtonAgregar = Disposicion.Fila(T, null, new Button { Text = "Agregar cauce" });
            ButtonAgregar.Click += (S, E) => { Agregar(null, 0, 0, 0, MotorParaTiemposDeViaje.TiempoDeViajeUno.RugosidadDeTerrenos[0]); ActualizarTotal(); };
            TextBoxTiempoTotal = Disposicion.Fila(T, "Tiempo de viaje total (min)", new TextBox { ReadOnly = true });
            Disposicion.Botones(this, T, ButtonAceptarClick);
            Text = Titulo;
            T.ResumeLayout(false);
        }
    }

    /// <summary>
    /// Sheet flow over the ground of a basin surface (Kerby-Hathaway and Federal Aviation Agency).
    /// </summary>
    internal class FormularioParaGastoPuntualPluvialTiempoDeViajeUnoEnCuenca : FormularioParaTiempoDeViaje
    {
        private readonly GastoPuntualPluvialEnCuenca.Superficie S;
        /// <summary>
        /// S is assigned before Iniciar because building the dialog already reads the title, names,
        /// flags and stretches from it.
        /// </summary>
        internal FormularioParaGastoPuntualPluvialTiempoDeViajeUnoEnCuenca(GastoPuntualPluvialEnCuenca.Superficie Superficie) { S = Superficie; Iniciar(); }
        protected override string Titulo => "Tiempo de Viaje en Terreno - Cuenca [" + S.GastoPuntualPluvialEnCuenca.Cuenca.Sufijo + "] - Superficie [" + S.Id + "]";
        protected override bool ConTerreno => true;
        protected override string[] NombresDeMetodos => new[] { "Kerby-Hathaway", "Federal Aviation Agency" };
        /// <summary>
        /// Flag order must match NombresDeMetodos: element 0 belongs to the first name and element
        /// 1 to the second.
        /// </summary>
        protected override bool[] MetodosUsados
        {
            get => new[] { S.UsarAlgoritmoKerbyHathaWay, S.UsarAlgoritmoFederalAviationAgency };
            set { S.UsarAlgoritmoKerbyHathaWay = value[0]; S.UsarAlgoritmoFederalAviationAgency = value[1]; }
        }
        /// <summary>
        /// The drop is not passed on; this calculation works from length, slope, roughness, the
        /// surface's CoeficienteDeEscurrimiento and the two flags.
        /// </summary>
        protected override double TiempoDeViaje(double Longitud, double Inclinacion, double Pendiente, double NumeroDeRugosidad, bool[] U) =>
            MotorParaTiemposDeViaje.TiempoDeViajeUno.CalcularTiempoDeViaje(Longitud, Pendiente, NumeroDeRugosidad, S.CoeficienteDeEscurrimiento, U[0], U[1]);
        /// <summary>
        /// Maps each stored stretch to the shared tuple: points, length, drop, slope, terrain
        /// index, roughness and time.
        /// </summary>
        protected override IEnumerable<Tuple<Point2dCollection, double, double, double, int, double, double>> Cauces =>
            S.CaucesEnTerreno.Select(C => Tuple.Create(C.Point2dCollection, C.Longitud, C.Inclinacion, C.Pendiente, C.IndiceDeTerreno, C.NumeroDeRugosidad, C.TiempoDeViaje));
        protected override void GuardarCauces(List<Tuple<Point2dCollection, double, double, double, int, double, double>> Cauces)
        {
            // Clears first, so rows deleted in the grid are gone from the surface too.
            S.CaucesEnTerreno.Clear();
            Cauces.ForEach(C => S.CaucesEnTerreno.Add(new GastoPuntualPluvialEnCuenca.Superficie.CauceEnTerreno(S, C.Item1, C.Item2, C.Item3, C.Item4, C.Item5, C.Item6, C.Item7)));
        }
    }

    /// <summary>
    /// Flow in natural channels of a basin surface: the mean of the checked formulas.
    /// </summary>
    internal class FormularioParaGastoPuntualPluvialTiempoDeViajeDosEnCuenca : FormularioParaTiempoDeViaje
    {
        private readonly GastoPuntualPluvialEnCuenca.Superficie S;
        internal FormularioParaGastoPuntualPluvialTiempoDeViajeDosEnCuenca(GastoPuntualPluvialEnCuenca.Superficie Superficie) { S = Superficie; Iniciar(); }
        protected override string Titulo => "Tiempo de Viaje en Cauces Naturales - Cuenca [" + S.GastoPuntualPluvialEnCuenca.Cuenca.Sufijo + "] - Superficie [" + S.Id + "]";
        protected override bool ConTerreno => false;
        /// <summary>
        /// Reuses the tramo form's name list, so these ten flags follow that order.
        /// </summary>
        protected override string[] NombresDeMetodos => FormularioParaGastoPuntualPluvialTiempoDeViajeDosEnTramo.Nombres;
        protected override bool[] MetodosUsados
        {
            // Order matches Nombres, elements 0 to 9.
            get => new[] { S.UsarAlgoritmoBransBay, S.UsarAlgoritmoClark, S.UsarAlgoritmoGiandotti, S.UsarAlgoritmoKirpich, S.UsarAlgoritmoPassini, S.UsarAlgoritmoRowe, S.UsarAlgoritmoTemez, S.UsarAlgoritmoUSCorpsOfEngineers, S.UsarAlgoritmoValencia, S.UsarAlgoritmoVenTChow };
            set
            {
                S.UsarAlgoritmoBransBay = value[0]; S.UsarAlgoritmoClark = value[1]; S.UsarAlgoritmoGiandotti = value[2]; S.UsarAlgoritmoKirpich = value[3]; S.UsarAlgoritmoPassini = value[4];
                S.UsarAlgoritmoRowe = value[5]; S.UsarAlgoritmoTemez = value[6]; S.UsarAlgoritmoUSCorpsOfEngineers = value[7]; S.UsarAlgoritmoValencia = value[8]; S.UsarAlgoritmoVenTChow = value[9];
            }
        }
        // The formulas that need the area are left out while the surface has none.
        protected override double TiempoDeViaje(double Longitud, double Inclinacion, double Pendiente, double NumeroDeRugosidad, bool[] U) =>
            MotorParaTiemposDeViaje.TiempoDeViajeDos.CalcularTiempoDeViaje(S.Area, Longitud, Inclinacion, Pendiente, U[0] && S.Area > 0, U[1], U[2] && S.Area > 0, U[3], U[4] && S.Area > 0, U[5], U[6], U[7], U[8] && S.Area > 0, U[9]);
        /// <summary>
        /// Natural channels have no terrain or roughness, so index 0 and 0.0 fill those tuple
        /// slots; the grid hides their columns.
        /// </summary>
        protected override IEnumerable<Tuple<Point2dCollection, double, double, double, int, double, double>> Cauces =>
            S.CaucesNaturales.Select(C => Tuple.Create(C.Point2dCollection, C.Longitud, C.Inclinacion, C.Pendiente, 0, 0.0, C.TiempoDeViaje));
        protected override void GuardarCauces(List<Tuple<Point2dCollection, double, double, double, int, double, double>> Cauces)
        {
            S.CaucesNaturales.Clear();
            // Terrain and roughness (Item5, Item6) are dropped; only points, length, drop, slope
            // and time are kept.
            Cauces.ForEach(C => S.CaucesNaturales.Add(new GastoPuntualPluvialEnCuenca.Superficie.CauceNatural(S, C.Item1, C.Item2, C.Item3, C.Item4, C.Item7)));
        }
    }

    /// <summary>
    /// Flow in natural channels of a surface of a point storm flow of a tramo.
    /// </summary>
    internal class FormularioParaGastoPuntualPluvialTiempoDeViajeDosEnTramo : FormularioParaTiempoDeViaje
    {
        /// <summary>
        /// Names in the order used by both natural channel forms' flag arrays and their
        /// TiempoDeViaje calls.
        /// </summary>
        internal static readonly string[] Nombres = { "Brans. y Bay", "Clark", "Giandotti", "Kirpich", "Passini", "Rowe", "Témez", "U.S. Corps of Engineers", "Valencia", "Ven T. Chow" };
        private readonly GastoPuntualPluvialEnTramo.Superficie S;
        internal FormularioParaGastoPuntualPluvialTiempoDeViajeDosEnTramo(GastoPuntualPluvialEnTramo.Superficie Superficie) { S = Superficie; Iniciar(); }
        protected override string Titulo => "Tiempo de Viaje en Cauces Naturales - GPP [" + S.GastoPuntualPluvialEnTramo.Id + "] - Superficie [" + S.Id + "]";
        protected override bool ConTerreno => false;
        protected override string[] NombresDeMetodos => Nombres;
        protected override bool[] MetodosUsados
        {
            get => new[] { S.UsarAlgoritmoBransBay, S.UsarAlgoritmoClark, S.UsarAlgoritmoGiandotti, S.UsarAlgoritmoKirpich, S.UsarAlgoritmoPassini, S.UsarAlgoritmoRowe, S.UsarAlgoritmoTemez, S.UsarAlgoritmoUSCorpsEngineers, S.UsarAlgoritmoValencia, S.UsarAlgoritmoVenTChow };
            set
            {
                S.UsarAlgoritmoBransBay = value[0]; S.UsarAlgoritmoClark = value[1]; S.UsarAlgoritmoGiandotti = value[2]; S.UsarAlgoritmoKirpich = value[3]; S.UsarAlgoritmoPassini = value[4];
                S.UsarAlgoritmoRowe = value[5]; S.UsarAlgoritmoTemez = value[6]; S.UsarAlgoritmoUSCorpsEngineers = value[7]; S.UsarAlgoritmoValencia = value[8]; S.UsarAlgoritmoVenTChow = value[9];
            }
        }
        /// <summary>
        /// As in the basin form, the formulas at positions 0, 2, 4 and 8 are switched off while the
        /// surface area is not positive, even when checked.
        /// </summary>
        protected override double TiempoDeViaje(double Longitud, double Inclinacion, double Pendiente, double NumeroDeRugosidad, bool[] U) =>
            MotorParaTiemposDeViaje.TiempoDeViajeDos.CalcularTiempoDeViaje(S.Area, Longitud, Inclinacion, Pendiente, U[0] && S.Area > 0, U[1], U[2] && S.Area > 0, U[3], U[4] && S.Area > 0, U[5], U[6], U[7], U[8] && S.Area > 0, U[9]);
        protected override IEnumerable<Tuple<Point2dCollection, double, double, double, int, double, double>> Cauces =>
            S.CaucesNaturales.Select(C => Tuple.Create(C.Point2dCollection, C.Longitud, C.Inclinacion, C.Pendiente, 0, 0.0, C.TiempoDeViaje));
        protected override void GuardarCauces(List<Tuple<Point2dCollection, double, double, double, int, double, double>> Cauces)
        {
            // Replaces the whole list with the grid rows, so deleted rows disappear.
            S.CaucesNaturales.Clear();
            Cauces.ForEach(C => S.CaucesNaturales.Add(new GastoPuntualPluvialEnTramo.Superficie.CauceNatural(S, C.Item1, C.Item2, C.Item3, C.Item4, C.Item7)));
        }
    }
}
