/*
 * Lists the detention volumes of a tramo's point storm flows and of its basins' flows. The
 * constructor wraps each flow in a new object, and all later edits go through those objects. Each
 * row's button opens the matching volume dialog on its object, and an OK rebuilds the grid and the
 * total. Aceptar calls AplicarCambiosDeVolumenes on every object; Cancelar closes without calling
 * it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace ZenviTo
{
    /// <summary>
    /// Detention volumes of every point storm flow of a tramo and of the basins assigned to it.
    /// Each row opens the volume dialog of its flow; Aceptar writes the volumes back and the total
    /// is the volume the tramo needs.
    /// </summary>
    internal class FormularioParaCalcularVolumenGastosPuntualesPluvialesEnTramo : Form
    {
        /// <summary>
        /// These column indexes must match both the order of Columns.Add in InitializeComponent and
        /// the value order in Rows.Add.
        /// </summary>
        private const int ColumnaId = 0;
        private const int ColumnaMetodo = 1;
        private const int ColumnaVolumen = 2;
        private const int ColumnaCalcular = 3;

        // .: Constructor :.
        internal FormularioParaCalcularVolumenGastosPuntualesPluvialesEnTramo(ZenviTo.Tramo Tramo)
        {
            this.Tramo = Tramo;
            // Tramo flows come before basin flows, and this is also the order of the grid rows.
            GastosPuntualesPluvialesEnTramo = Tramo.GastosPuntualesPluviales.Select(G => new GastoPuntualPluvialEnTramo(G)).ToList();
            GastosPuntualesPluvialesEnCuenca = Tramo.Cuencas.Select(C => new GastoPuntualPluvialEnCuenca(C.GastoPuntualPluvial)).ToList();
            InitializeComponent();
            // Runs after InitializeComponent, since the grid and total box are created there.
            ActualizarVolumenes();
        }

        // .: Atributos :.
        private ZenviTo.Tramo Tramo;
        private List<GastoPuntualPluvialEnTramo> GastosPuntualesPluvialesEnTramo;
        private List<GastoPuntualPluvialEnCuenca> GastosPuntualesPluvialesEnCuenca;
        private DataGridView DataGridView;
        private TextBox TextBoxVolumenTotal;

        private void ActualizarVolumenes()
        {
            // The grid is rebuilt from scratch each time. The Tag on the Id cell keeps the flow
            // object, so a click finds its object without relying on row position.
            DataGridView.Rows.Clear();
            foreach (var G in GastosPuntualesPluvialesEnTramo)
                DataGridView.Rows[DataGridView.Rows.Add(G.Id, MotorParaCalculoDeVolumen.NombreDeMetodos[G.IndiceDeMetodoDeCalculoDeVolumen], G.VolumenDeRegulacion.ToString("N3"), "...")].Cells[ColumnaId].Tag = G;
            foreach (var G in GastosPuntualesPluvialesEnCuenca)
                DataGridView.Rows[DataGridView.Rows.Add("Cuenca [" + G.Cuenca.Sufijo + "]", MotorParaCalculoDeVolumen.NombreDeMetodos[G.IndiceDeMetodoDeCalculoDeVolumen], G.VolumenDeRegulacion.ToString("N3"), "...")].Cells[ColumnaId].Tag = G;
            // Only enabled flows count toward the total. For example, volumes 10 and 5 with only
            // the first enabled give 10.000. Disabled rows are still listed.
            TextBoxVolumenTotal.Text = (GastosPuntualesPluvialesEnTramo.Where(G => G.HabilitadoParaVolumenDeRegulacion).Sum(G => G.VolumenDeRegulacion)
                + GastosPuntualesPluvialesEnCuenca.Where(G => G.HabilitadoParaVolumenDeRegulacion).Sum(G => G.VolumenDeRegulacion)).ToString("N3");
        }
        private void DataGridViewCellContentClick(object Object, DataGridViewCellEventArgs DataGridViewCellEventArgs)
        {
            // Header clicks have row index -1; only the button column opens a dialog.
            if (DataGridViewCellEventArgs.RowIndex < 0 || DataGridViewCellEventArgs.ColumnIndex != ColumnaCalcular) return;
            object Gasto = DataGridView.Rows[DataGridViewCellEventArgs.RowIndex].Cells[ColumnaId].Tag;
            // Any tag that is not a tramo flow is treated as a basin flow.
            Form Formulario = Gasto is GastoPuntualPluvialEnTramo GastoEnTramo ? new FormularioParaCalcularVolumenEnTramo(GastoEnTramo) : new FormularioParaCalcularVolumenEnCuenca(Gasto as GastoPuntualPluvialEnCuenca);
            if (Formulario.ShowDialog(this) == DialogResult.OK) ActualizarVolumenes();
        }
        private void ButtonAceptarClick(object Object, EventArgs EventArgs)
        {
            // Applies both lists before closing with OK.
            GastosPuntualesPluvialesEnTramo.ForEach(G => G.AplicarCambiosDeVolumenes());
            GastosPuntualesPluvialesEnCuenca.ForEach(G => G.AplicarCambiosDeVolumenes());
            DialogResult = DialogResult.OK;
            Close();
        }

        private void InitializeComponent()
        {
            var T = Disposicion.Tabla(this, 520, 360);
            T.SuspendLayout();
            DataGridView = Disposicion.Fila(T, null, new DataGridView { AllowUserToAddRows = false, AllowUserToDeleteRows = false, RowHeadersVisible = false, ReadOnly = true, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill, Height = 240 });
            DataGridView.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = "Gasto" });
            DataGridView.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = "Método" });
            DataGridView.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = "Volumen (m³)" });
            DataGridView.Columns.Add(new DataGridViewButtonColumn { HeaderText = "Calcular" });
            DataGridView.CellContentClick += DataGridViewCellContentClick;
            TextBoxVolumenTotal = Disposicion.Fila(T, "Volumen total (m³)", new TextBox { ReadOnly = true });
            Disposicion.Botones(this, T, ButtonAceptarClick);
            Text = "Volúmenes de Regulación Tramo [" + Tramo.PozoInicial.Id + " - " + Tramo.PozoFinal.Id + "]";
            T.ResumeLayout(false);
        }
    }
}
