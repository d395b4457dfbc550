using System.Drawing;
using System.Windows.Forms;

namespace ZenviTo
{
    internal partial class FormularioParaGastoPuntualPluvialEnTramo
    {
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Creates the controls the other parts of the form use: the station or basin of the
        /// rain, the concurrent/consecutive choice, and for the conditions now and before one tab
        /// per peak flow method (rational, TR-55, Ven Te Chow, triangular unit hydrograph) with its
        /// surface grid, totals and "add surface" button. Column order follows the Columna*
        /// constants.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            SuspendLayout();

            // .: Lluvia :.
            groupBox1 = new GroupBox { Text = "Lluvia", Dock = DockStyle.Top, Height = 90 };
            tableLayoutPanel2 = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 4 };
            for (int i = 0; i < 4; i++) tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25F));
            TextBoxNubeDeEstaciones = new TextBox { ReadOnly = true, Dock = DockStyle.Fill };
            LabelCuencaOEstacion = new Label { Text = "Estación:", AutoSize = true, Anchor = AnchorStyles.Left };
            TextBoxEstacionOCuenca = new TextBox { ReadOnly = true, Dock = DockStyle.Fill };
            ButtonAsignarEstacionOCuenca = new Button { Text = "Asignar estación o cuenca...", Dock = DockStyle.Fill };
            ButtonIDF = new Button { Text = "Curvas IDF...", Dock = DockStyle.Fill };
            RadioButtonConcurrente = new RadioButton { Text = "Concurrente", AutoSize = true, Checked = true };
            RadioButtonConsecutivo = new RadioButton { Text = "Consecutivo", AutoSize = true };
            tableLayoutPanel2.Controls.Add(new Label { Text = "Nube de estaciones:", AutoSize = true, Anchor = AnchorStyles.Left }, 0, 0);
            tableLayoutPanel2.Controls.Add(TextBoxNubeDeEstaciones, 1, 0);
            tableLayoutPanel2.Controls.Add(LabelCuencaOEstacion, 2, 0);
            tableLayoutPanel2.Controls.Add(TextBoxEstacionOCuenca, 3, 0);
            tableLayoutPanel2.Controls.Add(ButtonAsignarEstacionOCuenca, 0, 1);
            tableLayoutPanel2.Controls.Add(ButtonIDF, 1, 1);
            tableLayoutPanel2.Controls.Add(RadioButtonConcurrente, 2, 1);
            tableLayoutPanel2.Controls.Add(RadioButtonConsecutivo, 3, 1);
            groupBox1.Controls.Add(tableLayoutPanel2);

            // .: Condiciones ahora :.
            TabPageCondicionesAhora = new TabPage("Condiciones Ahora");
            tabControl2 = new TabControl { Dock = DockStyle.Fill };
            TabPageRacionalAhora = Metodo("Racional", out tableLayoutPanel1, out tableLayoutPanel6, DataGridViewRacionalAhora = Rejilla(ColumnasRacional), ButtonAgregarSuperficieRacionalAhora = Agregar(),
                ("Área total (m²)", TextBoxAreaTotalRacionalAhora = Lectura()), ("Coeficiente de escurrimiento", TextBoxCoeficienteDeEscurrimientoRacionalAhora = Lectura()),
                ("Tiempo de concentración (min)", TextBoxTiempoDeConcentracionRacionalAhora = Lectura()), ("Intensidad de lluvia (mm/h)", TextBoxIntensidadDeLluviaRacionalAhora = Lectura()), ("Gasto (m³/s)", TextBoxGastoRacionalAhora = Lectura()));
            TabPageTR55Ahora = Metodo("TR-55", out tableLayoutPanel3, out tableLayoutPanel7, DataGridViewTR55Ahora = Rejilla(ColumnasTR55), ButtonAgregarSuperficieTR55Ahora = Agregar(),
                ("Área total (m²)", TextBoxAreaTotalTR55Ahora = Lectura()), ("Curva de escurrimiento", TextBoxCurvaDeEscurrimientoTR55Ahora = Lectura()),
                ("Tiempo de concentración (min)", TextBoxTiempoDeConcentracionTR55Ahora = Lectura()), ("Intensidad de lluvia (mm/h)", TextBoxIntensidadDeLluviaTR55Ahora = Lectura()), ("Gasto (m³/s)", TextBoxGastoTR55Ahora = Lectura()));
            TabPageVenTChowAhora = Metodo("Ven Te Chow", out tableLayoutPanel4, out tableLayoutPanel8, DataGridViewVenTChowAhora = Rejilla(ColumnasVenTChow), ButtonAgregarSuperficieVenTChowAhora = Agregar(),
                ("Área total (m²)", TextBoxAreaTotalVenTChowAhora = Lectura()), ("Curva de escurrimiento", TextBoxCurvaDeEscurrimientoVenTChowAhora = Lectura()),
                ("Tiempo de concentración (min)", TextBoxTiempoDeConcentracionVenTChowAhora = Lectura()), ("Precipitación en exceso (mm)", TextBoxPrecipitacionEnExcesoVenTChowAhora = Lectura()), ("Gasto (m³/s)", TextBoxGastoVenTChowAhora = Lectura()));
            TabPageHUTAhora = Metodo("HUT", out tableLayoutPanel5, out tableLayoutPanel9, DataGridViewHUTAhora = Rejilla(ColumnasHUT), ButtonAgregarSuperficieHUTAhora = Agregar(),
                ("Área total (m²)", TextBoxAreaTotalHUTAhora = Lectura()), ("Curva de escurrimiento", TextBoxCurvaDeEscurrimientoHUTAhora = Lectura()),
                ("Tiempo de concentración (min)", TextBoxTiempoDeConcentracionHUTAhora = Lectura()), ("Precipitación en exceso (mm)", TextBoxPrecipitacionEnExcesoHUTAhora = Lectura()), ("Gasto (m³/s)", TextBoxGastoHUTAhora = Lectura()));
            tabControl2.TabPages.AddRange(new[] { TabPageRacionalAhora, TabPageTR55Ahora, TabPageVenTChowAhora, TabPageHUTAhora });
            TabPageCondicionesAhora.Controls.Add(tabControl2);

            // .: Condiciones antes :.
            TabPageCondicionesAntes = new TabPage("Condiciones Antes");
            tabControl3 = new TabControl { Dock = DockStyle.Fill };
            tabPage1 = Metodo("Racional", out tableLayoutPanel10, out tableLayoutPanel11, DataGridViewRacionalAntes = Rejilla(ColumnasRacional), ButtonAgregarSuperficieRacionalAntes = Agregar(),
                ("Área total (m²)", TextBoxAreaTotalRacionalAntes = Lectura()), ("Coeficiente de escurrimiento", TextBoxCoeficienteDeEscurrimientoRacionalAntes = Lectura()),
                ("Tiempo de concentración (min)", TextBoxTiempoDeConcentracionRacionalAntes = Lectura()), ("Intensidad de lluvia (mm/h)", TextBoxIntensidadDeLluviaRacionalAntes = Lectura()), ("Gasto (m³/s)", TextBoxGastoRacionalAntes = Lectura()));
            tabPage2 = Metodo("TR-55", out tableLayoutPanel12, out tableLayoutPanel13, DataGridViewTR55Antes = Rejilla(ColumnasTR55), ButtonAgregarSuperficieTR55Antes = Agregar(),
                ("Área total (m²)", TextBoxAreaTotalTR55Antes = Lectura()), ("Curva de escurrimiento", TextBoxCurvaDeEscurrimientoTR55Antes = Lectura()),
                ("Tiempo de concentración (min)", TextBoxTiempoDeConcentracionTR55Antes = Lectura()), ("Intensidad de lluvia (mm/h)", TextBoxIntensidadDeLluviaTR55Antes = Lectura()), ("Gasto (m³/s)", TextBoxGastoTR55Antes = Lectura()));
            tabPage3 = Metodo("Ven Te Chow", out tableLayoutPanel14, out tableLayoutPanel15, DataGridViewVenTChowAntes = Rejilla(ColumnasVenTChow), ButtonAgregarSuperficieVenTChowAntes = Agregar(),
                ("Área total (m²)", TextBoxAreaTotalVenTChowAntes = Lectura()), ("Curva de escurrimiento", TextBoxCurvaDeEscurrimientoVenTChowAntes = Lectura()),
                ("Tiempo de concentración (min)", TextBoxTiempoDeConcentracionVenTChowAntes = Lectura()), ("Precipitación en exceso (mm)", TextBoxPrecipitacionEnExcesoVenTChowAntes = Lectura()), ("Gasto (m³/s)", TextBoxGastoVenTChowAntes = Lectura()));
            tabPage4 = Metodo("HUT", out tableLayoutPanel16, out tableLayoutPanel17, DataGridViewHUTAntes = Rejilla(ColumnasHUT), ButtonAgregarSuperficieHUTAntes = Agregar(),
                ("Área total (m²)", TextBoxAreaTotalHUTAntes = Lectura()), ("Curva de escurrimiento", TextBoxCurvaDeEscurrimientoHUTAntes = Lectura()),
                ("Tiempo de concentración (min)", TextBoxTiempoDeConcentracionHUTAntes = Lectura()), ("Precipitación en exceso (mm)", TextBoxPrecipitacionEnExcesoHUTAntes = Lectura()), ("Gasto (m³/s)", TextBoxGastoHUTAntes = Lectura()));
            tabControl3.TabPages.AddRange(new[] { tabPage1, tabPage2, tabPage3, tabPage4 });
            TabPageCondicionesAntes.Controls.Add(tabControl3);

            tabControl1 = new TabControl { Dock = DockStyle.Fill };
            tabControl1.TabPages.AddRange(new[] { TabPageCondicionesAhora, TabPageCondicionesAntes });
            GroupBox = new GroupBox { Text = "Gasto Puntual Pluvial", Dock = DockStyle.Fill };
            GroupBox.Controls.Add(tabControl1);

            // .: Botones :.
            tableLayoutPanel18 = new TableLayoutPanel { Dock = DockStyle.Bottom, ColumnCount = 2, Height = 36 };
            tableLayoutPanel18.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            tableLayoutPanel18.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            ButtonAceptar = new Button { Text = "Aceptar", Anchor = AnchorStyles.Right };
            ButtonCancelar = new Button { Text = "Cancelar", DialogResult = DialogResult.Cancel, Anchor = AnchorStyles.Left };
            tableLayoutPanel18.Controls.Add(ButtonAceptar, 0, 0);
            tableLayoutPanel18.Controls.Add(ButtonCancelar, 1, 0);

            // .: Eventos :.
            ButtonAsignarEstacionOCuenca.Click += ButtonAsignarCuencaOEstacionClick;
            ButtonIDF.Click += ButtonIDFClick;
            RadioButtonConcurrente.CheckedChanged += RadioButtonConcurrenteCheckedChanged;
            foreach (var Button in new[] { ButtonAgregarSuperficieRacionalAhora, ButtonAgregarSuperficieTR55Ahora, ButtonAgregarSuperficieVenTChowAhora, ButtonAgregarSuperficieHUTAhora }) Button.Click += ButtonAgregarSuperficieAhoraClick;
            foreach (var Button in new[] { ButtonAgregarSuperficieRacionalAntes, ButtonAgregarSuperficieTR55Antes, ButtonAgregarSuperficieVenTChowAntes, ButtonAgregarSuperficieHUTAntes }) Button.Click += ButtonAgregarSuperficieAntesClick;
            DataGridViewRacionalAhora.CellClick += DataGridViewRacionalAhoraCellClick;
            DataGridViewRacionalAhora.CellValueChanged += DataGridViewRacionalAhoraCellValueChanged;
            DataGridViewRacionalAhora.EditingControlShowing += DataGridViewRacionalAhoraEditingControlShowing;
            DataGridViewTR55Ahora.CellClick += DataGridViewTR55AhoraCellClick;
            DataGridViewTR55Ahora.CellValueChanged += DataGridViewTR55AhoraCellValueChanged;
            DataGridViewTR55Ahora.EditingControlShowing += DataGridViewTR55AhoraEditingControlShowing;
            DataGridViewTR55Ahora.CurrentCellDirtyStateChanged += DataGridViewTR55AhoraCurrentCellDirtyStateChanged;
            DataGridViewVenTChowAhora.CellClick += DataGridViewVenTChowAhoraCellClick;
            DataGridViewVenTChowAhora.CellValueChanged += DataGridViewVenTChowAhoraCellValueChanged;
            DataGridViewVenTChowAhora.EditingControlShowing += DataGridViewVenTChowAhoraEditingControlShowing;
            DataGridViewHUTAhora.CellClick += DataGridViewHUTAhoraCellClick;
            DataGridViewHUTAhora.CellValueChanged += DataGridViewHUTAhoraCellValueChanged;
            DataGridViewHUTAhora.EditingControlShowing += DataGridViewHUTAhoraEditingControlShowing;
            DataGridViewRacionalAntes.CellClick += DataGridViewRacionalAntesCellClick;
            DataGridViewRacionalAntes.CellValueChanged += DataGridViewRacionalAntesCellValueChanged;
            DataGridViewRacionalAntes.EditingControlShowing += DataGridViewRacionalAntesEditingControlShowing;
            DataGridViewTR55Antes.CellClick += DataGridViewTR55AntesCellClick;
            DataGridViewTR55Antes.CellValueChanged += DataGridViewTR55AntesCellValueChanged;
            DataGridViewTR55Antes.EditingControlShowing += DataGridViewTR55AntesEditingControlShowing;
            DataGridViewTR55Antes.CurrentCellDirtyStateChanged += DataGridViewTR55AntesCurrentCellDirtyStateChanged;
            DataGridViewVenTChowAntes.CellClick += DataGridViewVenTChowAntesCellClick;
            DataGridViewVenTChowAntes.CellValueChanged += DataGridViewVenTChowAntesCellValueChanged;
            DataGridViewVenTChowAntes.EditingControlShowing += DataGridViewVenTChowAntesEditingControlShowing;
            DataGridViewHUTAntes.CellClick += DataGridViewHUTAntesCellClick;
            DataGridViewHUTAntes.CellValueChanged += DataGridViewHUTAntesCellValueChanged;
            DataGridViewHUTAntes.EditingControlShowing += DataGridViewHUTAntesEditingControlShowing;
            ButtonAceptar.Click += ButtonAceptarClick;
            VisibleChanged += FormularioParaGastoPuntualPluvialEnTramoVisibleChanged;

            // .: FormularioParaGastoPuntualPluvialEnTramo :.
            CancelButton = ButtonCancelar;
            ClientSize = new Size(1200, 640);
            Controls.Add(GroupBox);
            Controls.Add(tableLayoutPanel18);
            Controls.Add(groupBox1);
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Gasto Puntual Pluvial en Tramo";
            ResumeLayout(false);
        }

        // Column headers; "…" marks a selection button column, "X" the delete column, a leading
        // "=" a read-only column and "T" the storm type list.
        private static readonly string[] ColumnasComunes = { "=Id", "Área (m²)", "…", "{0}", "…", "=T. viaje 1 (min)", "…", "=T. viaje 2 (min)", "…", "=T. viaje 3 (min)", "…", "=Tc (min)" };
        private static readonly string[] ColumnasRacional = Columnas("Coeficiente", "=Intensidad (mm/h)", "=Gasto (m³/s)", "X");
        private static readonly string[] ColumnasTR55 = Columnas("Curva (CN)", "=Intensidad (mm/h)", "T", "Factor de ajuste", "=Gasto (m³/s)", "X");
        private static readonly string[] ColumnasVenTChow = Columnas("Curva (CN)", "=T. retraso (h)", "=Precipitación en exceso (mm)", "=Gasto (m³/s)", "X");
        private static readonly string[] ColumnasHUT = Columnas("Curva (CN)", "=Precipitación en exceso (mm)", "=Gasto (m³/s)", "X");
        private static string[] Columnas(string Valor, params string[] Resto)
        {
            var Lista = new System.Collections.Generic.List<string>(ColumnasComunes);
            Lista[3] = Valor;
            Lista.AddRange(Resto);
            return Lista.ToArray();
        }
        private static DataGridView Rejilla(string[] Columnas)
        {
            var DataGridView = new RejillaDeDatos { Dock = DockStyle.Fill, AllowUserToAddRows = false, AllowUserToDeleteRows = false, RowHeadersVisible = false, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill };
            foreach (var Columna in Columnas)
            {
                DataGridViewColumn Column;
                if (Columna == "…" || Columna == "X") Column = new DataGridViewButtonColumn { HeaderText = "", FillWeight = 30, CellTemplate = new CeldaDeBoton() };
                else if (Columna == "T")
                {
                    var Combo = new DataGridViewComboBoxColumn { HeaderText = "Tipo de tormenta", CellTemplate = new CeldaDeLista() };
                    Combo.Items.AddRange(MotorParaMetodosDeGastoPico.TR55.NombresTiposDeTormenta);
                    Column = Combo;
                }
                else Column = new DataGridViewTextBoxColumn { HeaderText = Columna.TrimStart('='), ReadOnly = Columna.StartsWith("="), CellTemplate = new CeldaDeTexto() };
                Column.SortMode = DataGridViewColumnSortMode.NotSortable;
                DataGridView.Columns.Add(Column);
            }
            return DataGridView;
        }
        private static TextBox Lectura() => new TextBox { ReadOnly = true, Dock = DockStyle.Fill };
        private static Button Agregar() => new Button { Text = "Agregar superficie", Dock = DockStyle.Fill };
        /// <summary>
        /// One method tab: the surface grid above, the totals and the "add" button below.
        /// </summary>
        private static TabPage Metodo(string Titulo, out TableLayoutPanel Tabla, out TableLayoutPanel Totales, DataGridView DataGridView, Button ButtonAgregar, params (string Texto, TextBox TextBox)[] Valores)
        {
            var TabPage = new TabPage(Titulo);
            Tabla = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 1, RowCount = 2 };
            Tabla.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            Tabla.RowStyles.Add(new RowStyle(SizeType.Absolute, 60F));
            Totales = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = Valores.Length + 1, RowCount = 2 };
            for (int i = 0; i < Valores.Length; i++)
            {
                Totales.Controls.Add(new Label { Text = Valores[i].Texto, AutoSize = true }, i, 0);
                Totales.Controls.Add(Valores[i].TextBox, i, 1);
            }
            Totales.Controls.Add(ButtonAgregar, Valores.Length, 1);
            Tabla.Controls.Add(DataGridView, 0, 0);
            Tabla.Controls.Add(Totales, 0, 1);
            TabPage.Controls.Add(Tabla);
            return TabPage;
        }
    }
}
