/*
 * Edits a tramo's point sanitary flows in a grid whose rows carry editable copies of them. Each
 * row's Tag holds its GastoPuntualSanitario, and every list, total and report is read back from
 * those Tags. Editar opens the per-flow dialog. When that dialog asks for an area, the dialog and
 * its flow are kept as pending and this form closes with Yes. When this form is shown again,
 * FormularioShown reopens the pending dialog. Nothing reaches the tramo until Aceptar, which
 * clears the tramo's flows and adds the listed ones in row order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using BraroMex;

namespace ZenviTo
{
    /// <summary>
    /// Lists the point sanitary flows of a tramo. Each flow is edited in
    /// FormularioParaGastoPuntualSanitario. When that dialog asks for a tributary area it closes
    /// with Yes; this dialog then closes with Yes too, the caller picks the polyline and calls
    /// AsignarArea (or sets TipoDeSeleccion to AreaNoSeleccionada) and shows this dialog again,
    /// which reopens the pending flow. Aceptar replaces the tramo's flows with the listed ones.
    /// </summary>
    internal class FormularioParaGastosPuntualesSanitarios : Form
    {
        /// <summary>
        /// State of the area pick. Editar resets it to Ninguna when a pick is requested, and
        /// AsignarArea sets AreaSeleccionada. AreaNoSeleccionada is not assigned in this class.
        /// </summary>
        internal enum Seleccion
        {
            Ninguna,
            AreaSeleccionada,
            AreaNoSeleccionada,
        }

        /// <summary>
        /// One point sanitary flow while it is edited: a direct flow plus residential flows,
        /// drained units and tributary areas, each with its computed flow.
        /// </summary>
        internal class GastoPuntualSanitario
        {
            internal ZenviTo.Tramo Tramo;
            internal string Id;
            internal bool Habilitado = true;
            internal double GastoDirecto;
            internal List<GastoHabitacional> GastosHabitacionales = new List<GastoHabitacional>();
            internal List<UnidadDrenada> UnidadesDrenadas = new List<UnidadDrenada>();
            internal List<AreaTributaria> AreasTributarias = new List<AreaTributaria>();
            /// <summary>
            /// Computed on each read from the stored Gasto of every item. Empty lists add zero, so
            /// a new flow equals its GastoDirecto.
            /// </summary>
            internal double Gasto => GastoDirecto + GastosHabitacionales.Sum(G => G.Gasto) + UnidadesDrenadas.Sum(U => U.Gasto) + AreasTributarias.Sum(A => A.Gasto);

            internal GastoPuntualSanitario(ZenviTo.Tramo Tramo, string Id)
            {
                this.Tramo = Tramo;
                this.Id = Id;
            }
            /// <summary>
            /// Builds new item objects from the tramo's data. Edits made in this form change these
            /// copies, and the tramo's own flows stay as they were unless Aceptar runs.
            /// </summary>
            internal GastoPuntualSanitario(ZenviTo.Tramo Tramo, ZenviTo.Tramo.GastoPuntualSanitarioClass G) : this(Tramo, G.Id)
            {
                Habilitado = G.Habilitado;
                GastoDirecto = G.GastoDirecto;
                foreach (var H in G.GastosHabitacionales) GastosHabitacionales.Add(new GastoHabitacional(H.Id, H.Poblacion, H.Dotacion, H.Aportacion, H.CoeficienteDeSeguridad, H.Gasto));
                foreach (var U in G.UnidadesDrenadas) UnidadesDrenadas.Add(new UnidadDrenada(U.Id, U.Unidades, U.Densidad, U.Dotacion, U.Aportacion, U.CoeficienteDeSeguridad, U.Gasto));
                foreach (var A in G.AreasTributarias) AreasTributarias.Add(new AreaTributaria(A.Id, A.Area, A.Dotacion, A.Aportacion, A.CoeficienteDeHarmon, A.CoeficienteDeSeguridad, A.Gasto));
            }

            internal class GastoHabitacional
            {
                internal string Id;
                internal int Poblacion, Dotacion, Aportacion;
                internal double CoeficienteDeSeguridad, Gasto;
                internal GastoHabitacional(string Id, int Poblacion, int Dotacion, int Aportacion, double CoeficienteDeSeguridad, double Gasto)
                {
                    this.Id = Id; this.Poblacion = Poblacion; this.Dotacion = Dotacion; this.Aportacion = Aportacion; this.CoeficienteDeSeguridad = CoeficienteDeSeguridad; this.Gasto = Gasto;
                }
            }
            internal class UnidadDrenada
            {
                internal string Id;
                internal int Unidades, Dotacion, Aportacion;
                internal double Densidad, CoeficienteDeSeguridad, Gasto;
                internal UnidadDrenada(string Id, int Unidades, double Densidad, int Dotacion, int Aportacion, double CoeficienteDeSeguridad, double Gasto)
                {
                    this.Id = Id; this.Unidades = Unidades; this.Densidad = Densidad; this.Dotacion = Dotacion; this.Aportacion = Aportacion; this.CoeficienteDeSeguridad = CoeficienteDeSeguridad; this.Gasto = Gasto;
                }
            }
            internal class AreaTributaria
            {
                internal string Id;
                internal int Dotacion, Aportacion;
                internal double Area, CoeficienteDeHarmon, CoeficienteDeSeguridad, Gasto;
                internal AreaTributaria(string Id, double Area, int Dotacion, int Aportacion, double CoeficienteDeHarmon, double CoeficienteDeSeguridad, double Gasto)
                {
                    this.Id = Id; this.Area = Area; this.Dotacion = Dotacion; this.Aportacion = Aportacion; this.CoeficienteDeHarmon = CoeficienteDeHarmon; this.CoeficienteDeSeguridad = CoeficienteDeSeguridad; this.Gasto = Gasto;
                }
            }
        }

        /// <summary>
        /// These indexes must follow the order in which InitializeComponent adds the columns, and
        /// the order of the values passed to Rows.Add in AgregarFila.
        /// </summary>
        private const int ColumnaId = 0;
        private const int ColumnaHabilitado = 1;
        private const int ColumnaGasto = 2;
        private const int ColumnaEditar = 3;
        private const int ColumnaEliminar = 4;

        // .: Constructor :.
        internal FormularioParaGastosPuntualesSanitarios(ZenviTo.Tramo Tramo)
        {
            this.Tramo = Tramo;
            InitializeComponent();
            // Rows can only be added after InitializeComponent has created the grid and
            // LabelTotal.
            foreach (var G in Tramo.GastosPuntualesSanitarios) AgregarFila(new GastoPuntualSanitario(Tramo, G));
        }

        // .: Atributos :.
        private ZenviTo.Tramo Tramo;
        internal Seleccion TipoDeSeleccion = Seleccion.Ninguna;
        /// <summary>
        /// Holds the flow dialog that is waiting for an area pick across the hide and reopen of
        /// this form. It is null when nothing is pending.
        /// </summary>
        private FormularioParaGastoPuntualSanitario FormularioPendiente;
        private GastoPuntualSanitario GastoPendiente;
        private DataGridView DataGridViewGastos;
        private Label LabelTotal;

        /// <summary>
        /// Rebuilt on each access from the row Tags, in row order. A deleted row drops its flow
        /// from every later total, report and save.
        /// </summary>
        private List<GastoPuntualSanitario> Gastos => DataGridViewGastos.Rows.Cast<DataGridViewRow>().Select(R => R.Cells[ColumnaId].Tag as GastoPuntualSanitario).ToList();

        /// <summary>
        /// Writes the picked area into the pending row of the flow dialog.
        /// </summary>
        internal void AsignarArea(double Area)
        {
            // With no pending dialog the area is discarded, but TipoDeSeleccion still becomes
            // AreaSeleccionada.
            FormularioPendiente?.AsignarArea(Area);
            TipoDeSeleccion = Seleccion.AreaSeleccionada;
        }

        private void AgregarFila(GastoPuntualSanitario Gasto)
        {
            int Fila = DataGridViewGastos.Rows.Add(Gasto.Id, Gasto.Habilitado, Gasto.Gasto.ToString("N3"), "...", "X");
            // The Tag links the row to its object. Editar finds rows by this reference, and Gastos
            // reads it back.
            DataGridViewGastos.Rows[Fila].Cells[ColumnaId].Tag = Gasto;
            ActualizarTotal();
        }
        private void ActualizarTotal()
        {
            // Only enabled flows count. For example, enabled flows of 1.500 and 0.250 with a
            // disabled 2.000 give "Gasto total: 1.750 l/s".
            LabelTotal.Text = "Gasto total: " + Gastos.Where(G => G.Habilitado).Sum(G => G.Gasto).ToString("N3") + " l/s";
        }
        /// <summary>
        /// Opens the flow dialog. Yes means an area is wanted: the dialog is kept and this form
        /// closes with Yes.
        /// </summary>
        private void Editar(GastoPuntualSanitario Gasto, FormularioParaGastoPuntualSanitario Formulario)
        {
            // Blocks until the flow dialog closes. Any result other than Yes or OK falls through
            // and only clears the pending state.
            switch (Formulario.ShowDialog(this))
            {
                case DialogResult.Yes:
                    FormularioPendiente = Formulario;
                    GastoPendiente = Gasto;
                    // Reset so the caller can tell, once this form returns, whether AsignarArea
                    // was called or the pick was marked as not made.
                    TipoDeSeleccion = Seleccion.Ninguna;
                    // Closes this form too, letting the caller pick in the drawing; the return
                    // skips the clearing below so the pending dialog survives.
                    DialogResult = DialogResult.Yes;
                    return;
                case DialogResult.OK:
                    // A flow created by Agregar has no row until its dialog returns OK, so a
                    // cancelled new flow is never listed. An existing flow only gets its Gasto
                    // cell refreshed.
                    var Row = DataGridViewGastos.Rows.Cast<DataGridViewRow>().FirstOrDefault(R => R.Cells[ColumnaId].Tag == Gasto);
                    if (Row is null) AgregarFila(Gasto);
                    else Row.Cells[ColumnaGasto].Value = Gasto.Gasto.ToString("N3");
                    break;
            }
            FormularioPendiente = null;
            GastoPendiente = null;
            ActualizarTotal();
        }
        private void FormularioShown(object Object, EventArgs EventArgs)
        {
            // Deferred with BeginInvoke so the reused dialog opens only after this form is on
            // screen. Reusing the same dialog keeps the values typed before the pick.
            if (FormularioPendiente != null) BeginInvoke(new Action(() => Editar(GastoPendiente, FormularioPendiente)));
        }
        private void ButtonAgregarClick(object Object, EventArgs EventArgs)
        {
            // Ids run GPS-1, GPS-2, ... skipping those in use.
            int N = 1;
            while (Gastos.Exists(G => G.Id == "GPS-" + N)) N++;
            // With GPS-1 and GPS-3 in use, the loop stops at N = 2 and the new flow is GPS-2.
            var Gasto = new GastoPuntualSanitario(Tramo, "GPS-" + N);
            Editar(Gasto, new FormularioParaGastoPuntualSanitario(Gasto));
        }
        private void DataGridViewGastosCellContentClick(object Object, DataGridViewCellEventArgs DataGridViewCellEventArgs)
        {
            // Clicks on the header row arrive with RowIndex -1.
            if (DataGridViewCellEventArgs.RowIndex < 0) return;
            var Row = DataGridViewGastos.Rows[DataGridViewCellEventArgs.RowIndex];
            var Gasto = Row.Cells[ColumnaId].Tag as GastoPuntualSanitario;
            switch (DataGridViewCellEventArgs.ColumnIndex)
            {
                case ColumnaEditar:
                    Editar(Gasto, new FormularioParaGastoPuntualSanitario(Gasto));
                    break;
                case ColumnaEliminar:
                    if (MyMessageBox.Show("Eliminar", "¿Realmente desea eliminar el Gasto Puntual Sanitario \"" + Gasto.Id + "\"?", MyMessageBoxIcon.Question, MyMessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        DataGridViewGastos.Rows.Remove(Row);
                        ActualizarTotal();
                    }
                    break;
                case ColumnaHabilitado:
                    // A checkbox cell keeps its new value in edit mode during CellContentClick, so
                    // it is committed first; otherwise the old state would be read.
                    DataGridViewGastos.CommitEdit(DataGridViewDataErrorContexts.Commit);
                    Gasto.Habilitado = Convert.ToBoolean(Row.Cells[ColumnaHabilitado].Value);
                    ActualizarTotal();
                    break;
            }
        }
        private void ButtonReporteClick(object Object, EventArgs EventArgs)
        {
            // With no flows the report is skipped.
            if (Gastos.Count == 0) return;
            GeneradorDeReportesEnExcel.ReporteDeGastosPuntualesSanitarios(Gastos);
        }
        private void ButtonAceptarClick(object Object, EventArgs EventArgs)
        {
            // Replacement is wholesale: flows deleted here disappear from the tramo, and the saved
            // order is the row order.
            Tramo.BorrarGastosPuntualesSanitarios();
            foreach (var Gasto in Gastos) Tramo.AgregarGastoPuntualSanitario(Gasto);
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// The columns are added in the order fixed by the Columna constants, and Shown is wired so
        /// a pending edit resumes.
        /// </summary>
        private void InitializeComponent()
        {
            var T = Disposicion.Tabla(this, 520, 400);
            T.SuspendLayout();
            DataGridViewGastos = new DataGridView { AllowUserToAddRows = false, AllowUserToDeleteRows = false, RowHeadersVisible = false, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill, Height = 250 };
            DataGridViewGastos.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = "Id", ReadOnly = true });
            DataGridViewGastos.Columns.Add(new DataGridViewCheckBoxColumn { HeaderText = "Habilitado" });
            DataGridViewGastos.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = "Gasto (l/s)", ReadOnly = true });
            DataGridViewGastos.Columns.Add(new DataGridViewButtonColumn { HeaderText = "Editar" });
            DataGridViewGastos.Columns.Add(new DataGridViewButtonColumn { HeaderText = "Eliminar" });
            DataGridViewGastos.CellContentClick += DataGridViewGastosCellContentClick;
            Disposicion.Fila(T, null, DataGridViewGastos);
            LabelTotal = Disposicion.Fila(T, null, new Label { AutoSize = true });
            var ButtonAgregar = Disposicion.Fila(T, null, new Button { Text = "Agregar gasto puntual" });
            ButtonAgregar.Click += ButtonAgregarClick;
            var ButtonReporte = Disposicion.Fila(T, null, new Button { Text = "Reporte en Excel..." });
            ButtonReporte.Click += ButtonReporteClick;
            Disposicion.Botones(this, T, ButtonAceptarClick);
            Shown += FormularioShown;
            Text = "Gastos Puntuales Sanitarios Tramo [" + Tramo.PozoInicial.Id + " - " + Tramo.PozoFinal.Id + "]";
            T.ResumeLayout(false);
        }
    }
}
