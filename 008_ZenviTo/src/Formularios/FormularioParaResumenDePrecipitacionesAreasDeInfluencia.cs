using System;
using System.Linq;
using System.Windows.Forms;

namespace ZenviTo
{
    /// <summary>
    /// Rain of a basin that takes it from the Thiessen polygons of a station cloud: one row per
    /// area of influence with its station, area, share of the basin and rain intensity for one
    /// hour, and the basin intensity weighted by area. A row opens the IDF data of its station;
    /// when any of them is accepted the dialog returns OK, because the basin rain has changed.
    /// </summary>
    internal class FormularioParaResumenDePrecipitacionesAreasDeInfluencia : Form
    {
        private const int ColumnaEstacion = 0;
        private const int ColumnaIDF = 5;

        // .: Constructor :.
        internal FormularioParaResumenDePrecipitacionesAreasDeInfluencia(Cuenca Cuenca)
        {
            this.Cuenca = Cuenca;
            InitializeComponent();
            Actualizar();
        }

        // .: Atributos :.
        private Cuenca Cuenca;
        private DataGridView DataGridView;
        private TextBox TextBoxIntensidad;
        private bool Modificada;

        private void Actualizar()
        {
            DataGridView.Rows.Clear();
            foreach (var Area in Cuenca.AreasDeInfluencia.Values)
            {
                var Estacion = Area.PoligonoDeThiessen?.Estacion;
                if (Estacion is null) continue;
                int i = DataGridView.Rows.Add(Estacion.Clave + " " + Estacion.Nombre, Area.Area.ToString("N2"), (Cuenca.Area > 0 ? Area.Area * 100 / Cuenca.Area : 0).ToString("F2"),
                    Estacion.NubeDeEstaciones.PeriodoDeRetorno, Estacion.IntensidadDeLluvia(60).ToString("F2"), "IDF...");
                DataGridView.Rows[i].Cells[ColumnaEstacion].Tag = Estacion;
            }
            TextBoxIntensidad.Text = Cuenca.IntensidadDeLluvia(60).ToString("F2");
        }
        private void DataGridViewCellContentClick(object Object, DataGridViewCellEventArgs DataGridViewCellEventArgs)
        {
            if (DataGridViewCellEventArgs.RowIndex < 0 || DataGridViewCellEventArgs.ColumnIndex != ColumnaIDF) return;
            var Estacion = DataGridView.Rows[DataGridViewCellEventArgs.RowIndex].Cells[ColumnaEstacion].Tag as NubeDeEstaciones.Estacion;
            if (new FormularioParaIDF(Cuenca.NubeDeEstaciones, Estacion).ShowDialog(this) != DialogResult.OK) return;
            Modificada = true;
            Actualizar();
        }
        private void ButtonReporteClick(object Object, EventArgs EventArgs) => GeneradorDeReportesEnExcel.ReporteDePoligonosDeThiessen(Cuenca);

        private void InitializeComponent()
        {
            var T = Disposicion.Tabla(this, 680, 360);
            T.SuspendLayout();
            DataGridView = Disposicion.Fila(T, null, new DataGridView { AllowUserToAddRows = false, AllowUserToDeleteRows = false, ReadOnly = true, RowHeadersVisible = false, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill, Height = 230 });
            foreach (var Encabezado in new[] { "Estación", "Área de influencia (m²)", "Porcentaje (%)", "Periodo de retorno (años)", "Intensidad 60 min (mm/h)" })
                DataGridView.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = Encabezado });
            DataGridView.Columns.Add(new DataGridViewButtonColumn { HeaderText = "" });
            DataGridView.CellContentClick += DataGridViewCellContentClick;
            TextBoxIntensidad = Disposicion.Fila(T, "Intensidad ponderada 60 min (mm/h)", new TextBox { ReadOnly = true });
            var ButtonReporte = Disposicion.Fila(T, null, new Button { Text = "Reporte en Excel..." });
            ButtonReporte.Click += ButtonReporteClick;
            Disposicion.Botones(this, T, (S, E) => { DialogResult = Modificada ? DialogResult.OK : DialogResult.Cancel; Close(); }).Text = "Cerrar";
            Text = "Precipitaciones por Áreas de Influencia Cuenca [" + Cuenca.Sufijo + "]";
            T.ResumeLayout(false);
        }
    }
}
