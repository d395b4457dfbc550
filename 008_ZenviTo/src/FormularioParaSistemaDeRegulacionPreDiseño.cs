/*
 * Sizes a regulation system of chambers from a set of flow entries. The entries sit in two lists,
 * one per reach and one per catchment. Their VolumenDeRegulacion values are summed into the
 * needed-volume box, and the grid is always rebuilt from those lists rather than edited in place.
 * Every numeric input shares one ValueChanged handler, which first raises the minimum available
 * width for the current chamber and gravel perimeter and then runs
 * MotorParaCalculoDeRegulacion.PreDiseño, copying its results into the read-only boxes. The form
 * closes with Yes plus TipoDeSeleccion when the user must pick something in the drawing, or with
 * OK once volume and width are nonzero. The caller then reads the engine result and the input
 * properties.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using BraroMex;
using static BraroMex.Catalogos;
using static ZenviTo.SistemaDeRegulacion;

namespace ZenviTo
{
    /// <summary>
    /// Two constructors open the same dialog from different starting points: one from a reach with
    /// lists the caller already holds, one from a single catchment whose flow is wrapped in a new
    /// entry.
    /// </summary>
    internal class FormularioParaSistemaDeRegulacionPreDiseño : Form
    {
        #region Constants

        /// <summary>
        /// These indexes follow the designer's column order: Column1, Column3, Column2, Column4.
        /// </summary>
        private const int ColumnaId = 0;
        private const int ColumnaVolumenDeRegulacion = 1;
        /// <summary>
        /// Clicking a cell in this column opens the per-entry volume dialog for that row's flow
        /// object.
        /// </summary>
        private const int ColumnaSeleccionMetodoDeVolumen = 2;
        /// <summary>
        /// Clicking a cell in this column removes that row's flow object from its list, unless it
        /// is the last row.
        /// </summary>
        private const int ColumnaEliminar = 3;

        #endregion Constants

        #region Backing Fields

        /// <summary>
        /// Read by the caller after the dialog closes with DialogResult.Yes, to know what the user
        /// must select next.
        /// </summary>
        internal Seleccion TipoDeSeleccion = Seleccion.Ninguna;
        /// <summary>
        /// Only the reach constructor sets this, so it stays null when the form is opened from a
        /// catchment. ButtonAgregarVolumenClick relies on that null to choose the selection kind.
        /// </summary>
        private readonly Tramo Tramo;
        /// <summary>
        /// Only the catchment constructor sets this field.
        /// </summary>
        private readonly Cuenca Cuenca;
        /// <summary>
        /// The reach constructor replaces this empty list with the caller's own list object, so
        /// every Add and Remove done here changes that caller's list too.
        /// </summary>
        internal readonly List<GastoPuntualPluvialEnTramo> GastosPuntualesPluvialesEnTramo = new List<GastoPuntualPluvialEnTramo>();
        /// <summary>
        /// The reach constructor also swaps in the caller's list here. The catchment constructor
        /// keeps the fresh list from this initializer.
        /// </summary>
        internal readonly List<GastoPuntualPluvialEnCuenca> GastosPuntualesPluvialesEnCuenca = new List<GastoPuntualPluvialEnCuenca>();
        /// <summary>
        /// Stays null until Calcular runs with a nonzero volume and width. After that it holds the
        /// most recent engine result, replaced on every recalculation.
        /// </summary>
        internal MotorParaCalculoDeRegulacion MotorParaCalculoDeRegulacion;
        /// <summary>
        /// Built during field initialization, before the constructor body runs, but only shown once
        /// a constructor adds it to PanelCamaras.
        /// </summary>
        private readonly TreeView TreeView = CrearTreeViewCamaras();
        /// <summary>
        /// The chamber model preselected when the dialog opens. Its catalogue defaults fill the
        /// cover, bedding and spacing fields.
        /// </summary>
        internal Catalogos.Camaras.Camara Camara = BraroMex.Catalogos.Camaras.Todas["SC310"];

        #endregion Backing Fields

        #region Controls

        private IContainer components = null;
        private GroupBox groupBox1;
        private GroupBox groupBox2;
        private TableLayoutPanel tableLayoutPanel1;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        /// <summary>
        /// Capped at 100,000,000 with two decimals. The user can also type into it, so its value
        /// may differ from the sum of the listed volumes.
        /// </summary>
        private NumericUpDown NumericUpDownVolumenNecesario;
        /// <summary>
        /// The designer leaves Minimum at 0, and NumericUpDownValueChanged later raises it to
        /// AnchoMinimo. Maximum is 1,000,000.
        /// </summary>
        private NumericUpDown NumericUpDownAnchoDisponible;
        private GroupBox groupBox4;
        private GroupBox groupBox5;
        private Button ButtonAsignarAncho;
        private TableLayoutPanel tableLayoutPanel2;
        private Label label5;
        /// <summary>
        /// Range is 1 to the default maximum of 100, starting at 40. The label gives it as a
        /// percentage.
        /// </summary>
        private NumericUpDown NumericUpDownPorosidadDeGrava;
        private TableLayoutPanel tableLayoutPanel3;
        private GroupBox groupBox6;
        private TableLayoutPanel tableLayoutPanel4;
        private Button ButtonCaracteristicasConstructivas;
        private Panel PanelCamaras;
        private Label LabelCamara;
        private PictureBox PictureBoxCamara;
        private Button ButtonAceptar;
        private Button ButtonCancelar;
        private TableLayoutPanel tableLayoutPanel5;
        private PictureBox pictureBox1;
        private Label label7;
        private Label label8;
        private Label label9;
        private Label label10;
        /// <summary>
        /// Like Separacion and Plantilla, its Maximum is left at the NumericUpDown default of 100,
        /// so the catalogue value written into it must lie inside the control's range.
        /// </summary>
        private NumericUpDown NumericUpDownColchon;
        private NumericUpDown NumericUpDownSeparacion;
        private NumericUpDown NumericUpDownPlantilla;
        /// <summary>
        /// Starts at 30.48 cm, stored by the designer as 3048 with two decimal places. This value
        /// feeds AnchoMinimo.
        /// </summary>
        private NumericUpDown NumericUpDownPerimetroDeGrava;
        /// <summary>
        /// Users cannot add or delete rows here. All changes go through the button columns and
        /// ActualizarVolumenes.
        /// </summary>
        private DataGridView DataGridView;
        private GroupBox groupBox7;
        private TableLayoutPanel tableLayoutPanel7;
        private TextBox TextBoxVolumenDeGrava;
        private TextBox TextBoxVolumenInstaladoPorTapa;
        private TextBox TextBoxVolumenInstaladoPorCamara;
        private TextBox TextBoxVolumenDeExcavacion;
        private TextBox TextBoxNoDeTapas;
        private Label label19;
        private Label label20;
        private Label label21;
        private TextBox TextBoxNoDeHileras;
        private Label label26;
        private Label label22;
        private TextBox TextBoxNoDeCamaras;
        private Label label23;
        private Label label25;
        private GroupBox groupBox3;
        /// <summary>
        /// Starts checked, so both constructors begin with the drain rule on the Plantilla minimum.
        /// </summary>
        private CheckBox CheckBoxDren;
        private Label label6;
        private TextBox TextBoxArea;
        /// <summary>
        /// DropDownList style only lets the user choose listed diameters, so SelectedIndex always
        /// indexes DiametrosDeDren once items are loaded.
        /// </summary>
        private ComboBox ComboBoxDiametrosDren;
        private Label LabelDescripcion;
        private Label label12;
        private TextBox TextBoxAnchoNecesario;
        private TextBox TextBoxLargoNecesario;
        private TextBox TextBoxVolumenAlmacenado;
        private TableLayoutPanel tableLayoutPanel6;
        private Button ButtonAgregarVolumen;
        /// <summary>
        /// Column1 to Column4 are added to the grid in the order Column1, Column3, Column2,
        /// Column4. That gives indexes 0 to 3, matching ColumnaId through ColumnaEliminar.
        /// </summary>
        private DataGridViewTextBoxColumn Column1;
        private DataGridViewTextBoxColumn Column3;
        private DataGridViewButtonColumn Column2;
        private DataGridViewButtonColumn Column4;

        #endregion Controls

        #region Properties

        /// <summary>
        /// Minimum width in metres: the chamber width in cm converted to m, plus one gravel
        /// perimeter on each side (cm × 2 / 100), rounded up to the next centimetre. Example: a
        /// width of 86.4 cm with a 30.48 cm perimeter gives 0.864 + 0.6096 = 1.4736, which rounds
        /// up to 1.48 m.
        /// </summary>
        private double AnchoMinimo => Math.Ceiling((Camara.Ancho / 100d + Convert.ToDouble(NumericUpDownPerimetroDeGrava.Value) * 0.02) * 100) / 100;

        /// <summary>
        /// Each of these properties converts the control's decimal Value to double on every read,
        /// so it always reflects the box as it is now.
        /// </summary>
        internal double Colchon => Convert.ToDouble(NumericUpDownColchon.Value);

        internal double Plantilla => Convert.ToDouble(NumericUpDownPlantilla.Value);

        internal double Separacion => Convert.ToDouble(NumericUpDownSeparacion.Value);

        internal double PerimetroDeGrava => Convert.ToDouble(NumericUpDownPerimetroDeGrava.Value);

        internal double PorosidadDeGrava => Convert.ToDouble(NumericUpDownPorosidadDeGrava.Value);

        /// <summary>
        /// In this form the drain flag only controls the Plantilla minimum and the combo's Enabled
        /// state. The engine call in Calcular does not take it.
        /// </summary>
        internal bool DrenHabilitado => CheckBoxDren.Checked;

        /// <summary>
        /// Items were added in DiametrosDeDren order, so this index maps straight back into that
        /// list.
        /// </summary>
        internal int IndiceDeDiametroDeDren => ComboBoxDiametrosDren.SelectedIndex;

        #endregion Properties

        #region Constructors

        /// <summary>
        /// The Tramo given here only supplies the tooltip text of the initial rows. The two lists
        /// are kept by reference, not copied.
        /// </summary>
        internal FormularioParaSistemaDeRegulacionPreDiseño(Tramo Tramo, List<GastoPuntualPluvialEnTramo> GastosPuntualesPluvialesEnTramo,
            List<GastoPuntualPluvialEnCuenca> GastosPuntualesPluvialesEnCuenca)
        {
            // Must run first, because it creates every control and wires the ValueChanged handlers
            // that the Value writes below will fire.
            InitializeComponent();

            this.Tramo = Tramo;
            this.GastosPuntualesPluvialesEnTramo = GastosPuntualesPluvialesEnTramo;
            this.GastosPuntualesPluvialesEnCuenca = GastosPuntualesPluvialesEnCuenca;

            // An empty pair of lists leaves this at 0. Writing 0 to a box that already holds 0
            // raises no ValueChanged, so nothing is recalculated. Example: entries of 12.5 and
            // 7.25 sum to 19.75.
            double volumenNecesario = 0;
            foreach (var GastoPuntualPluvialEnTramo in GastosPuntualesPluvialesEnTramo)
            {
                volumenNecesario += GastoPuntualPluvialEnTramo.VolumenDeRegulacion;
                // The Tag is set so DataGridViewCellClick can reach this object. Column order here
                // must match ColumnaId through ColumnaEliminar.
                DataGridView.Rows.Add(new object[] { GastoPuntualPluvialEnTramo.Id, GastoPuntualPluvialEnTramo.VolumenDeRegulacion.ToString("N"), new DataGridViewButtonCell() { Value = "..." }, new DataGridViewButtonCell() { Value = "X" } });
                // With AllowUserToAddRows off there is no placeholder row at the end, so the row
                // just added is always the last one.
                var fila = DataGridView.Rows[DataGridView.Rows.Count - 1];
                // Shows the ids of the reach's initial and final well.
                fila.Cells[0].ToolTipText = $"Tramo [{Tramo.PozoInicial.Id} - {Tramo.PozoFinal.Id}]";
                fila.Cells[0].Tag = GastoPuntualPluvialEnTramo;
            }
            foreach (var GastoPuntualPluvialEnCuenca in GastosPuntualesPluvialesEnCuenca)
            {
                volumenNecesario += GastoPuntualPluvialEnCuenca.VolumenDeRegulacion;
                // Catchment rows show the catchment's Sufijo in the Id column rather than a
                // numeric id.
                DataGridView.Rows.Add(new object[] { GastoPuntualPluvialEnCuenca.Cuenca.Sufijo, GastoPuntualPluvialEnCuenca.VolumenDeRegulacion.ToString("N"), new DataGridViewButtonCell() { Value = "..." }, new DataGridViewButtonCell() { Value = "X" } });
                var fila = DataGridView.Rows[DataGridView.Rows.Count - 1];
                fila.Cells[0].ToolTipText = $"Tramo [{Tramo.PozoInicial.Id} - {Tramo.PozoFinal.Id}]";
                fila.Cells[0].Tag = GastoPuntualPluvialEnCuenca;
            }
            // Assigning Value throws if the sum falls outside 0 to 100,000,000 m³.
            NumericUpDownVolumenNecesario.Value = Convert.ToDecimal(volumenNecesario);

            var TreeNode = Camara.TreeNode;
            // Every ancestor of the default chamber's node is expanded so the selected model is
            // visible when the tree first shows.
            do
            {
                TreeNode.Expand();
                TreeNode = TreeNode.Parent;
            } while (TreeNode != null);
            // Only nodes tagged with a chamber change the selection. Category nodes are ignored by
            // the handler.
            TreeView.NodeMouseClick += new TreeNodeMouseClickEventHandler(TreeViewNodeMouseClick);

            // The tree is created outside InitializeComponent, so it has to be placed into its
            // panel here.
            PanelCamaras.Controls.Add(TreeView);

            // These writes fill the inputs from the default chamber. Each changed NumericUpDown
            // fires NumericUpDownValueChanged and recalculates.
            PictureBoxCamara.BackgroundImage = Camara.Imagen;
            LabelCamara.Text = Camara.Nombre;
            NumericUpDownColchon.Value = Convert.ToDecimal(Camara.Colchon);
            NumericUpDownPlantilla.Value = Convert.ToDecimal(Camara.Plantilla);
            NumericUpDownSeparacion.Value = Convert.ToDecimal(Camara.Separacion);

            DiametrosDeDren.ForEach(D => ComboBoxDiametrosDren.Items.Add(D));
            // The combo is enabled at this point, so this write runs
            // ComboBoxDiametrosDrenSelectedIndexChanged, which sets the Plantilla minimum from the
            // first diameter.
            ComboBoxDiametrosDren.SelectedIndex = 0;

            // Drain diameters are in inches, and × 2.54 turns them into cm. The bedding
            // (Plantilla) therefore has to be at least as deep as the first drain diameter,
            // because the drain checkbox starts checked.
            NumericUpDownPlantilla.Minimum = Convert.ToDecimal(DiametrosDeDren[0] * 2.54);
        }

        /// <summary>
        /// Leaves Tramo null. The Plantilla minimum here comes only from the SelectedIndexChanged
        /// handler that the SelectedIndex write below triggers.
        /// </summary>
        internal FormularioParaSistemaDeRegulacionPreDiseño(Cuenca Cuenca)
        {
            InitializeComponent();

            this.Cuenca = Cuenca;
            // The catchment's flow is wrapped in a new entry, and that entry becomes the only
            // initial volume.
            var GastoPuntualPluvialEnCuenca = new GastoPuntualPluvialEnCuenca(Cuenca.GastoPuntualPluvial);
            GastosPuntualesPluvialesEnCuenca.Add(GastoPuntualPluvialEnCuenca);
            DataGridView.Rows.Add(new object[] { GastoPuntualPluvialEnCuenca.Cuenca.Sufijo, GastoPuntualPluvialEnCuenca.VolumenDeRegulacion.ToString("N"), new DataGridViewButtonCell() { Value = "..." }, new DataGridViewButtonCell() { Value = "X" } });
            var fila = DataGridView.Rows[DataGridView.Rows.Count - 1];
            fila.Cells[0].ToolTipText = $"Cuenca";
            fila.Cells[0].Tag = GastoPuntualPluvialEnCuenca;
            // Here the total is just this one entry's volume. It must fall within 0 to
            // 100,000,000, or the write throws.
            NumericUpDownVolumenNecesario.Value = Convert.ToDecimal(GastoPuntualPluvialEnCuenca.VolumenDeRegulacion);

            var TreeNode = Camara.TreeNode;
            do
            {
                TreeNode.Expand();
                TreeNode = TreeNode.Parent;
            } while (TreeNode != null);
            TreeView.NodeMouseClick += new TreeNodeMouseClickEventHandler(TreeViewNodeMouseClick);

            // As in the reach constructor, the tree joins its panel only after the chamber's
            // ancestor nodes are expanded.
            PanelCamaras.Controls.Add(TreeView);
            PictureBoxCamara.BackgroundImage = Camara.Imagen;
            LabelCamara.Text = Camara.Nombre;
            NumericUpDownColchon.Value = Convert.ToDecimal(Camara.Colchon);
            NumericUpDownPlantilla.Value = Convert.ToDecimal(Camara.Plantilla);
            NumericUpDownSeparacion.Value = Convert.ToDecimal(Camara.Separacion);

            DiametrosDeDren.ForEach(D => ComboBoxDiametrosDren.Items.Add(D));
            ComboBoxDiametrosDren.SelectedIndex = 0;
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Clears and rebuilds the grid from both lists and re-sums the needed volume. Writing that
        /// total raises ValueChanged, which recalculates the design.
        /// </summary>
        private void ActualizarVolumenes()
        {
            // Clearing first means rows are never duplicated, and no row keeps a Tag pointing at
            // an entry that has since been removed.
            DataGridView.Rows.Clear();
            double volumenNecesario = 0;
            foreach (var GastoPuntualPluvialEnTramo in GastosPuntualesPluvialesEnTramo)
            {
                // This local shadows the form's Tramo field, so each row's tooltip names the
                // entry's own reach.
                var Tramo = GastoPuntualPluvialEnTramo.Tramo;
                volumenNecesario += GastoPuntualPluvialEnTramo.VolumenDeRegulacion;
                DataGridView.Rows.Add(new object[] { GastoPuntualPluvialEnTramo.Id, GastoPuntualPluvialEnTramo.VolumenDeRegulacion.ToString("N"), new DataGridViewButtonCell() { Value = "..." }, new DataGridViewButtonCell() { Value = "X" } });
                var fila = DataGridView.Rows[DataGridView.Rows.Count - 1];
                fila.Cells[0].ToolTipText = "Tramo [" + Tramo.PozoInicial.Id + " - " + Tramo.PozoFinal.Id + "]";
                fila.Cells[0].Tag = GastoPuntualPluvialEnTramo;
            }
            foreach (var GastoPuntualPluvialEnCuenca in GastosPuntualesPluvialesEnCuenca)
            {
                volumenNecesario += GastoPuntualPluvialEnCuenca.VolumenDeRegulacion;
                DataGridView.Rows.Add(new object[] { GastoPuntualPluvialEnCuenca.Cuenca.Sufijo, GastoPuntualPluvialEnCuenca.VolumenDeRegulacion.ToString("N"), new DataGridViewButtonCell() { Value = "..." }, new DataGridViewButtonCell() { Value = "X" } });
                var fila = DataGridView.Rows[DataGridView.Rows.Count - 1];
                // Unlike the reach constructor, a rebuild labels every catchment row simply as
                // Cuenca.
                fila.Cells[0].ToolTipText = "Cuenca";
                fila.Cells[0].Tag = GastoPuntualPluvialEnCuenca;
            }
            // If the new total equals the current value, no ValueChanged fires and the design is
            // not recalculated. Removing a zero-volume row is one such case.
            NumericUpDownVolumenNecesario.Value = Convert.ToDecimal(volumenNecesario);
        }

        /// <summary>
        /// Assigning Value throws if Ancho lies outside the control's current Minimum and Maximum.
        /// The Minimum is AnchoMinimo, so Ancho must be at least that wide.
        /// </summary>
        internal void AsignarAnchoDisponible(double Ancho) => NumericUpDownAnchoDisponible.Value = Convert.ToDecimal(Ancho);

        /// <summary>
        /// A reach counts as present if it carries a flow directly or owns one of the catchments
        /// already listed.
        /// </summary>
        internal bool ExisteTramo(Tramo Tramo)
        {
            // Returns on the first match. With both lists empty, the result is false.
            foreach (var GastoPuntualPluvialEnTramo in GastosPuntualesPluvialesEnTramo)
                if (GastoPuntualPluvialEnTramo.Tramo == Tramo) return true;
            foreach (var GastoPuntualPluvialEnCuenca in GastosPuntualesPluvialesEnCuenca)
                if (GastoPuntualPluvialEnCuenca.Cuenca.Tramo == Tramo) return true;
            return false;
        }

        /// <summary>
        /// Entries are appended as given and nothing filters duplicates, so callers check
        /// ExisteTramo or ExisteCuenca first.
        /// </summary>
        internal void AgregarGastosPuntualesPluvialesEnTramo(List<GastoPuntualPluvialEnTramo> GastosPuntualesPluvialesEnTramo)
        {
            // The rebuild that follows adds the new entries' volumes to the total and to the grid.
            this.GastosPuntualesPluvialesEnTramo.AddRange(GastosPuntualesPluvialesEnTramo);
            ActualizarVolumenes();
        }

        /// <summary>
        /// Works the same as the reach overload. The entries are appended unfiltered and the grid
        /// is rebuilt.
        /// </summary>
        internal void AgregarGastosPuntualesPluvialesEnCuenca(List<GastoPuntualPluvialEnCuenca> GastosPuntualesPluvialesEnCuenca)
        {
            this.GastosPuntualesPluvialesEnCuenca.AddRange(GastosPuntualesPluvialesEnCuenca);
            ActualizarVolumenes();
        }

        /// <summary>
        /// Looks only at the catchment list, unlike ExisteTramo, which also checks the catchments'
        /// reaches.
        /// </summary>
        internal bool ExisteCuenca(Cuenca Cuenca)
        {
            foreach (var GastoPuntualPluvialEnCuenca in GastosPuntualesPluvialesEnCuenca)
                if (GastoPuntualPluvialEnCuenca.Cuenca == Cuenca) return true;
            return false;
        }

        /// <summary>
        /// Single-entry overload used to append one catchment flow. It rebuilds just like the list
        /// overloads.
        /// </summary>
        internal void AgregarGastosPuntualesPluvialesEnCuenca(GastoPuntualPluvialEnCuenca GastoPuntualPluvialEnCuenca)
        {
            GastosPuntualesPluvialesEnCuenca.Add(GastoPuntualPluvialEnCuenca);
            ActualizarVolumenes();
        }

        /// <summary>
        /// Read by the caller after closing. It gives whatever the box holds, including a value the
        /// user typed by hand.
        /// </summary>
        internal double VolumenNecesario => Convert.ToDouble(NumericUpDownVolumenNecesario.Value);
        /// <summary>
        /// This reads back text written with the "N" format, which may contain group separators.
        /// Before Calcular has run, the text is the designer's "0.00".
        /// </summary>
        internal double VolumenAlmacenado => Convert.ToDouble(TextBoxVolumenAlmacenado.Text);

        /// <summary>
        /// Reads every input straight from its control, so it can run from any handler without
        /// arguments. It only writes the result boxes and the engine field.
        /// </summary>
        private void Calcular()
        {
            double VolumenNecesario = Convert.ToDouble(NumericUpDownVolumenNecesario.Value);
            double AnchoDisponible = Convert.ToDouble(NumericUpDownAnchoDisponible.Value);
            double Colchon = Convert.ToDouble(NumericUpDownColchon.Value);
            double Plantilla = Convert.ToDouble(NumericUpDownPlantilla.Value);
            double Separacion = Convert.ToDouble(NumericUpDownSeparacion.Value);
            double PerimetroDeGrava = Convert.ToDouble(NumericUpDownPerimetroDeGrava.Value);
            double PorosidadDeGrava = Convert.ToDouble(NumericUpDownPorosidadDeGrava.Value);

            // The engine is not run while the needed volume or the available width is zero. In
            // that case the result boxes keep their previous values, and
            // MotorParaCalculoDeRegulacion may stay null.
            if (VolumenNecesario == 0 || AnchoDisponible == 0) return;

            // The engine result is stored on the form so the caller can read the full design after
            // the dialog closes.
            MotorParaCalculoDeRegulacion = MotorParaCalculoDeRegulacion.PreDiseño(
                Camara, VolumenNecesario, AnchoDisponible, Colchon, Plantilla, Separacion, PerimetroDeGrava, PorosidadDeGrava);

            // Lengths and volumes use the "N" format, which uses two decimals and the current
            // culture's group separator. The counts below are written as plain integers.
            TextBoxLargoNecesario.Text = MotorParaCalculoDeRegulacion.LargoNecesario.ToString("N");
            TextBoxAnchoNecesario.Text = MotorParaCalculoDeRegulacion.AnchoNecesario.ToString("N");
            TextBoxVolumenAlmacenado.Text = MotorParaCalculoDeRegulacion.VolumenAlmacenado.ToString("N");
            TextBoxNoDeCamaras.Text = MotorParaCalculoDeRegulacion.NumeroDeCamaras.ToString();
            TextBoxNoDeTapas.Text = MotorParaCalculoDeRegulacion.NumeroDeTapas.ToString();
            TextBoxNoDeHileras.Text = MotorParaCalculoDeRegulacion.NumeroDeHileras.ToString();
            // The engine supplies the system description as ready-made text.
            LabelDescripcion.Text = MotorParaCalculoDeRegulacion.DescriptionDeSistema;
            TextBoxVolumenInstaladoPorCamara.Text = MotorParaCalculoDeRegulacion.VolumenPorCamara.ToString("N");
            TextBoxVolumenInstaladoPorTapa.Text = MotorParaCalculoDeRegulacion.VolumenPorTapa.ToString("N");
            TextBoxArea.Text = MotorParaCalculoDeRegulacion.Area.ToString("N");
            TextBoxVolumenDeGrava.Text = MotorParaCalculoDeRegulacion.VolumenDeGrava.ToString("N");
            TextBoxVolumenDeExcavacion.Text = MotorParaCalculoDeRegulacion.VolumenDeExcavacion.ToString("N");
        }

        #region EventHandling

        /// <summary>
        /// Clicks in the Id or volume columns match neither branch and do nothing.
        /// </summary>
        private void DataGridViewCellClick(object Object, DataGridViewCellEventArgs DataGridViewCellEventArgs)
        {
            // A RowIndex of -1 means the header row was clicked.
            if (DataGridViewCellEventArgs.RowIndex < 0) return;
            var DataGridViewRow = DataGridView.Rows[DataGridViewCellEventArgs.RowIndex];
            // The Id cell's Tag holds the flow object itself, so each row maps back to its list
            // entry without searching.
            object ObjetoDeGasto = DataGridViewRow.Cells[ColumnaId].Tag;
            // The CurrentCell write after this block works after a rebuild too. The lists keep
            // their order and length, so the rebuilt grid has the same rows in the same places.
            if (DataGridViewCellEventArgs.ColumnIndex == ColumnaSeleccionMetodoDeVolumen)
            {
                if (ObjetoDeGasto is GastoPuntualPluvialEnTramo GastoPuntualPluvialEnTramo)
                {
                    var FormularioParaCalcularVolumenEnTramo = new FormularioParaCalcularVolumenEnTramo(GastoPuntualPluvialEnTramo);
                    // Only an OK result triggers a rebuild. Any other result leaves the grid and
                    // total as they were.
                    if (FormularioParaCalcularVolumenEnTramo.ShowDialog() == DialogResult.OK) ActualizarVolumenes();
                }
                else if (ObjetoDeGasto is GastoPuntualPluvialEnCuenca GastoPuntualPluvialEnCuenca)
                {
                    var FormularioParaCalcularVolumenEnCuenca = new FormularioParaCalcularVolumenEnCuenca(GastoPuntualPluvialEnCuenca);
                    if (FormularioParaCalcularVolumenEnCuenca.ShowDialog() == DialogResult.OK) ActualizarVolumenes();
                }
                // Selection is restored to the clicked cell because ActualizarVolumenes clears and
                // rebuilds every row.
                DataGridView.CurrentCell = DataGridView.Rows[DataGridViewCellEventArgs.RowIndex].Cells[DataGridViewCellEventArgs.ColumnIndex];
            }
            else if (DataGridViewCellEventArgs.ColumnIndex == ColumnaEliminar)
            {
                // At least one volume row always remains, so the needed volume cannot be emptied
                // from the grid.
                if (DataGridView.Rows.Count < 2)
                {
                    // The removal is refused and the lists are untouched while the grid holds a
                    // single row.
                    MessageBox.Show("No es posible eliminar el Volúmen restante.", "Volúmenes", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                if (ObjetoDeGasto is GastoPuntualPluvialEnTramo GastoPuntualPluvialEnTramo)
                {
                    // List.Remove drops only the first element equal to this entry.
                    GastosPuntualesPluvialesEnTramo.Remove(GastoPuntualPluvialEnTramo);
                }
                else if (ObjetoDeGasto is GastoPuntualPluvialEnCuenca GastoPuntualPluvialEnCuenca)
                {
                    GastosPuntualesPluvialesEnCuenca.Remove(GastoPuntualPluvialEnCuenca);
                }
                // The grid and the total are rebuilt from the lists rather than edited in place,
                // so they always match the lists.
                ActualizarVolumenes();
            }
        }

        private void ButtonAgregarVolumenClick(object Object, EventArgs EventArgs)
        {
            // Yes, rather than OK, tells the caller the dialog closed so the user can pick more
            // reaches or catchments in the drawing. TipoDeSeleccion says which kind, chosen by
            // whether this form was opened from a reach.
            DialogResult = DialogResult.Yes;
            // Example: a form opened with a Tramo asks for SeleccionandoTramos, and one opened
            // from a Cuenca asks for SeleccionandoCuencas.
            TipoDeSeleccion = Tramo != null ? Seleccion.SeleccionandoTramos : Seleccion.SeleccionandoCuencas;
            Close();
        }

        private void ButtonAsignarAnchoClick(object Object, EventArgs EventArgs)
        {
            // Same Yes protocol as above, but here the caller is asked to pick the available
            // width.
            DialogResult = DialogResult.Yes;
            // Here the caller gets a width back and can write it with AsignarAnchoDisponible.
            TipoDeSeleccion = Seleccion.SeleccionandoAnchoDisponible;
            Close();
        }

        private void TreeViewNodeMouseClick(object Object, TreeNodeMouseClickEventArgs TreeNodeMouseClickEventArgs)
        {
            if (TreeNodeMouseClickEventArgs.Node.Tag is Catalogos.Camaras.Camara Camara)
            {
                // Clicking the current model again does nothing, so any values the user edited are
                // not reset.
                if (this.Camara == Camara) return;
                // The field is updated before AnchoMinimo is read below, because AnchoMinimo uses
                // this.Camara's width.
                this.Camara = Camara;

                // Minimum is set before the chamber's defaults are written because each of those
                // writes raises ValueChanged. Each of those events recalculates against the new
                // chamber.
                NumericUpDownAnchoDisponible.Minimum = Convert.ToDecimal(AnchoMinimo);
                PictureBoxCamara.BackgroundImage = this.Camara.Imagen;
                LabelCamara.Text = this.Camara.Nombre;

                // Each of these writes fires NumericUpDownValueChanged only when it actually
                // changes the box's value.
                NumericUpDownColchon.Value = Convert.ToDecimal(this.Camara.Colchon);
                // Math.Max keeps the write at or above the drain-based minimum, so it cannot
                // throw. Example: a minimum of 10.16 and a catalogue value of 7.5 give 10.16.
                NumericUpDownPlantilla.Value = Math.Max(NumericUpDownPlantilla.Minimum, Convert.ToDecimal(this.Camara.Plantilla));
                // Without a drain the minimum is 1 cm, so the catalogue bedding is written as
                // given.
                if (!CheckBoxDren.Checked) NumericUpDownPlantilla.Value = Convert.ToDecimal(this.Camara.Plantilla);
                NumericUpDownSeparacion.Value = Convert.ToDecimal(this.Camara.Separacion);
                // Runs explicitly because, if none of the writes changed a value, no ValueChanged
                // fired to recalculate for the new chamber.
                Calcular();
            }
        }

        private void CheckBoxDrenCheckedChanged(object Object, EventArgs EventArgs)
        {
            // A disabled combo is how ComboBoxDiametrosDrenSelectedIndexChanged knows to leave the
            // minimum alone.
            ComboBoxDiametrosDren.Enabled = CheckBoxDren.Checked;
            // With the drain enabled, the bedding must cover the chosen pipe diameter (inches ×
            // 2.54 to cm). Without a drain, the floor drops to 1 cm.
            if (CheckBoxDren.Checked) NumericUpDownPlantilla.Minimum = Convert.ToDecimal(DiametrosDeDren[ComboBoxDiametrosDren.SelectedIndex] * 2.54);
            else NumericUpDownPlantilla.Minimum = Convert.ToDecimal(1);
        }

        private void ComboBoxDiametrosDrenSelectedIndexChanged(object Object, EventArgs EventArgs)
        {
            // While the drain is disabled, the 1 cm floor set in CheckBoxDrenCheckedChanged has to
            // be kept, so a selection change must not raise it.
            if (!ComboBoxDiametrosDren.Enabled) return;
            // A smaller diameter lowers only the floor. The Plantilla value itself keeps whatever
            // it held.
            NumericUpDownPlantilla.Minimum = Convert.ToDecimal(DiametrosDeDren[ComboBoxDiametrosDren.SelectedIndex] * 2.54);
        }

        /// <summary>
        /// All seven NumericUpDowns share this handler, so any input change re-derives the minimum
        /// width before recalculating.
        /// </summary>
        private void NumericUpDownValueChanged(object Object, EventArgs EventArgs)
        {
            // Raising Minimum above the current Value makes NumericUpDown clamp the Value up to
            // it. That clamp raises ValueChanged again, so the available width can never stay
            // below what the chamber and gravel need.
            NumericUpDownAnchoDisponible.Minimum = Convert.ToDecimal(AnchoMinimo);
            // Calcular reads the width after any clamp above, so it never designs with a width
            // below AnchoMinimo.
            Calcular();
        }

        /// <summary>
        /// The dialog is only accepted when there is a volume and a width to design with. Otherwise
        /// it stays open.
        /// </summary>
        private void ButtonAceptarClick(object Object, EventArgs EventArgs)
        {
            // Reads the boxes directly, the same two values Calcular checks before running the
            // engine.
            double VolumenNecesario = Convert.ToDouble(NumericUpDownVolumenNecesario.Value);
            double AnchoDisponible = Convert.ToDouble(NumericUpDownAnchoDisponible.Value);

            if (VolumenNecesario == 0 || AnchoDisponible == 0)
            {
                MessageBox.Show("No es posible Dibujar el Sistema de Regulación.", "Sistema de Regulación", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // OK is the only result this form sets for acceptance. Yes is used for selection
            // requests, and Cancel comes from ButtonCancelar's DialogResult.
            DialogResult = DialogResult.OK;
            Close();
        }

        #endregion EventHandling

        #region Designer

        /// <summary>
        /// Standard designer disposal: the components container is released along with the form's
        /// own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only disposes the container when called with disposing true, which is the Dispose()
            // path rather than finalization.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout and wires every event handler the form uses. It must run before any
        /// control is touched.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle4 = new DataGridViewCellStyle();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FormularioParaSistemaDeRegulacionPreDiseño));
            groupBox1 = new GroupBox();
            tableLayoutPanel6 = new TableLayoutPanel();
            ButtonAgregarVolumen = new Button();
            DataGridView = new DataGridView();
            Column1 = new DataGridViewTextBoxColumn();
            Column3 = new DataGridViewTextBoxColumn();
            Column2 = new DataGridViewButtonColumn();
            Column4 = new DataGridViewButtonColumn();
            groupBox2 = new GroupBox();
            tableLayoutPanel1 = new TableLayoutPanel();
            label1 = new Label();
            label3 = new Label();
            NumericUpDownVolumenNecesario = new NumericUpDown();
            NumericUpDownAnchoDisponible = new NumericUpDown();
            ButtonAsignarAncho = new Button();
            label4 = new Label();
            label2 = new Label();
            label12 = new Label();
            TextBoxAnchoNecesario = new TextBox();
            TextBoxLargoNecesario = new TextBox();
            TextBoxVolumenAlmacenado = new TextBox();
            groupBox4 = new GroupBox();
            tableLayoutPanel2 = new TableLayoutPanel();
            label5 = new Label();
            NumericUpDownPorosidadDeGrava = new NumericUpDown();
            groupBox5 = new GroupBox();
            tableLayoutPanel3 = new TableLayoutPanel();
            ComboBoxDiametrosDren = new ComboBox();
            CheckBoxDren = new CheckBox();
            groupBox6 = new GroupBox();
            tableLayoutPanel4 = new TableLayoutPanel();
            ButtonCaracteristicasConstructivas = new Button();
            PanelCamaras = new Panel();
            LabelCamara = new Label();
            PictureBoxCamara = new PictureBox();
            tableLayoutPanel5 = new TableLayoutPanel();
            groupBox7 = new GroupBox();
            tableLayoutPanel7 = new TableLayoutPanel();
            TextBoxNoDeTapas = new TextBox();
            label19 = new Label();
            label20 = new Label();
            TextBoxNoDeCamaras = new TextBox();
            TextBoxNoDeHileras = new TextBox();
            label21 = new Label();
            label23 = new Label();
            TextBoxVolumenInstaladoPorCamara = new TextBox();
            label22 = new Label();
            TextBoxVolumenInstaladoPorTapa = new TextBox();
            label6 = new Label();
            label26 = new Label();
            label25 = new Label();
            TextBoxVolumenDeExcavacion = new TextBox();
            TextBoxVolumenDeGrava = new TextBox();
            TextBoxArea = new TextBox();
            LabelDescripcion = new Label();
            pictureBox1 = new PictureBox();
            label7 = new Label();
            NumericUpDownColchon = new NumericUpDown();
            label8 = new Label();
            NumericUpDownSeparacion = new NumericUpDown();
            label9 = new Label();
            NumericUpDownPlantilla = new NumericUpDown();
            label10 = new Label();
            NumericUpDownPerimetroDeGrava = new NumericUpDown();
            ButtonAceptar = new Button();
            ButtonCancelar = new Button();
            groupBox3 = new GroupBox();
            groupBox1.SuspendLayout();
            tableLayoutPanel6.SuspendLayout();
            ((ISupportInitialize)DataGridView).BeginInit();
            groupBox2.SuspendLayout();
            tableLayoutPanel1.SuspendLayout();
            ((ISupportInitialize)NumericUpDownVolumenNecesario).BeginInit();
            ((ISupportInitialize)NumericUpDownAnchoDisponible).BeginInit();
            groupBox4.SuspendLayout();
            tableLayoutPanel2.SuspendLayout();
            ((ISupportInitialize)NumericUpDownPorosidadDeGrava).BeginInit();
            groupBox5.SuspendLayout();
            tableLayoutPanel3.SuspendLayout();
            groupBox6.SuspendLayout();
            tableLayoutPanel4.SuspendLayout();
            ((ISupportInitialize)PictureBoxCamara).BeginInit();
            tableLayoutPanel5.SuspendLayout();
            groupBox7.SuspendLayout();
            tableLayoutPanel7.SuspendLayout();
            ((ISupportInitialize)pictureBox1).BeginInit();
            ((ISupportInitialize)NumericUpDownColchon).BeginInit();
            ((ISupportInitialize)NumericUpDownSeparacion).BeginInit();
            ((ISupportInitialize)NumericUpDownPlantilla).BeginInit();
            ((ISupportInitialize)NumericUpDownPerimetroDeGrava).BeginInit();
            groupBox3.SuspendLayout();
            SuspendLayout();
            //
            // groupBox1
            //
            groupBox1.Controls.Add(tableLayoutPanel6);
            groupBox1.Location = new Point(7, 7);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new Size(220, 156);
            groupBox1.TabIndex = 0;
            groupBox1.TabStop = false;
            groupBox1.Text = "Volúmenes";
            //
            // tableLayoutPanel6
            //
            tableLayoutPanel6.ColumnCount = 1;
            tableLayoutPanel6.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tableLayoutPanel6.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20F));
            tableLayoutPanel6.Controls.Add(ButtonAgregarVolumen, 0, 1);
            tableLayoutPanel6.Controls.Add(DataGridView, 0, 0);
            tableLayoutPanel6.Dock = DockStyle.Fill;
            tableLayoutPanel6.Location = new Point(3, 17);
            tableLayoutPanel6.Name = "tableLayoutPanel6";
            tableLayoutPanel6.RowCount = 2;
            tableLayoutPanel6.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tableLayoutPanel6.RowStyles.Add(new RowStyle(SizeType.Absolute, 29F));
            tableLayoutPanel6.Size = new Size(214, 136);
            tableLayoutPanel6.TabIndex = 9;
            //
            // ButtonAgregarVolumen
            //
            ButtonAgregarVolumen.Dock = DockStyle.Fill;
            ButtonAgregarVolumen.Location = new Point(1, 108);
            ButtonAgregarVolumen.Margin = new Padding(1);
            ButtonAgregarVolumen.Name = "ButtonAgregarVolumen";
            ButtonAgregarVolumen.Size = new Size(212, 27);
            ButtonAgregarVolumen.TabIndex = 9;
            ButtonAgregarVolumen.Text = "Agregar Volumen";
            ButtonAgregarVolumen.UseVisualStyleBackColor = true;
            ButtonAgregarVolumen.Click += new EventHandler(ButtonAgregarVolumenClick);
            //
            // DataGridView
            //
            DataGridView.AllowUserToAddRows = false;
            DataGridView.AllowUserToDeleteRows = false;
            DataGridView.AllowUserToResizeColumns = false;
            DataGridView.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = SystemColors.Control;
            dataGridViewCellStyle1.Font = new Font("Microsoft Sans Serif", 9F);
            dataGridViewCellStyle1.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = DataGridViewTriState.True;
            DataGridView.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            DataGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            DataGridView.Columns.AddRange(new DataGridViewColumn[] { Column1, Column3, Column2, Column4 });
            DataGridView.Dock = DockStyle.Fill;
            DataGridView.Location = new Point(3, 3);
            DataGridView.Name = "DataGridView";
            DataGridView.RowHeadersVisible = false;
            DataGridView.ShowCellErrors = false;
            DataGridView.ShowEditingIcon = false;
            DataGridView.ShowRowErrors = false;
            DataGridView.Size = new Size(208, 101);
            DataGridView.TabIndex = 8;
            DataGridView.CellClick += new DataGridViewCellEventHandler(DataGridViewCellClick);
            //
            // Column1
            //
            dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleCenter;
            Column1.DefaultCellStyle = dataGridViewCellStyle2;
            Column1.Frozen = true;
            Column1.HeaderText = "Id";
            Column1.MinimumWidth = 50;
            Column1.Name = "Column1";
            Column1.ReadOnly = true;
            Column1.Resizable = DataGridViewTriState.False;
            Column1.SortMode = DataGridViewColumnSortMode.NotSortable;
            Column1.Width = 50;
            //
            // Column3
            //
            Column3.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle3.Alignment = DataGridViewContentAlignment.MiddleCenter;
            Column3.DefaultCellStyle = dataGridViewCellStyle3;
            Column3.HeaderText = "Volumen (m³)";
            Column3.MinimumWidth = 100;
            Column3.Name = "Column3";
            Column3.ReadOnly = true;
            Column3.Resizable = DataGridViewTriState.False;
            //
            // Column2
            //
            Column2.HeaderText = "";
            Column2.MinimumWidth = 25;
            Column2.Name = "Column2";
            Column2.Width = 25;
            //
            // Column4
            //
            Column4.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            dataGridViewCellStyle4.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle4.BackColor = Color.Red;
            dataGridViewCellStyle4.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle4.ForeColor = Color.White;
            dataGridViewCellStyle4.SelectionBackColor = Color.Red;
            dataGridViewCellStyle4.SelectionForeColor = Color.White;
            Column4.DefaultCellStyle = dataGridViewCellStyle4;
            Column4.FlatStyle = FlatStyle.Flat;
            Column4.HeaderText = "";
            Column4.MinimumWidth = 25;
            Column4.Name = "Column4";
            Column4.ToolTipText = "Eliminar";
            Column4.Width = 25;
            //
            // groupBox2
            //
            groupBox2.Controls.Add(tableLayoutPanel1);
            groupBox2.Location = new Point(233, 7);
            groupBox2.Name = "groupBox2";
            groupBox2.Size = new Size(243, 156);
            groupBox2.TabIndex = 1;
            groupBox2.TabStop = false;
            groupBox2.Text = "Dimensionamiento";
            //
            // tableLayoutPanel1
            //
            tableLayoutPanel1.ColumnCount = 3;
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 138F));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 30F));
            tableLayoutPanel1.Controls.Add(label1, 0, 0);
            tableLayoutPanel1.Controls.Add(label3, 0, 1);
            tableLayoutPanel1.Controls.Add(NumericUpDownVolumenNecesario, 1, 0);
            tableLayoutPanel1.Controls.Add(NumericUpDownAnchoDisponible, 1, 1);
            tableLayoutPanel1.Controls.Add(ButtonAsignarAncho, 2, 1);
            tableLayoutPanel1.Controls.Add(label4, 0, 2);
            tableLayoutPanel1.Controls.Add(label2, 0, 4);
            tableLayoutPanel1.Controls.Add(label12, 0, 3);
            tableLayoutPanel1.Controls.Add(TextBoxAnchoNecesario, 1, 3);
            tableLayoutPanel1.Controls.Add(TextBoxLargoNecesario, 1, 2);
            tableLayoutPanel1.Controls.Add(TextBoxVolumenAlmacenado, 1, 4);
            tableLayoutPanel1.Dock = DockStyle.Fill;
            tableLayoutPanel1.Location = new Point(3, 17);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 6;
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 27F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 27F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 27F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 27F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 27F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tableLayoutPanel1.Size = new Size(237, 136);
            tableLayoutPanel1.TabIndex = 5;
            //
            // label1
            //
            label1.AutoSize = true;
            label1.Dock = DockStyle.Fill;
            label1.Location = new Point(3, 0);
            label1.Name = "label1";
            label1.Size = new Size(132, 27);
            label1.TabIndex = 0;
            label1.Text = "Vol. Necesario (m³):";
            label1.TextAlign = ContentAlignment.MiddleRight;
            //
            // label3
            //
            label3.AutoSize = true;
            label3.Dock = DockStyle.Fill;
            label3.Location = new Point(3, 27);
            label3.Name = "label3";
            label3.Size = new Size(132, 27);
            label3.TabIndex = 2;
            label3.Text = "Ancho Disponible (m):";
            label3.TextAlign = ContentAlignment.MiddleRight;
            //
            // NumericUpDownVolumenNecesario
            //
            tableLayoutPanel1.SetColumnSpan(NumericUpDownVolumenNecesario, 2);
            NumericUpDownVolumenNecesario.DecimalPlaces = 2;
            NumericUpDownVolumenNecesario.Dock = DockStyle.Fill;
            NumericUpDownVolumenNecesario.Location = new Point(141, 3);
            NumericUpDownVolumenNecesario.Maximum = new decimal(new int[] { 100000000, 0, 0, 0 });
            NumericUpDownVolumenNecesario.Name = "NumericUpDownVolumenNecesario";
            NumericUpDownVolumenNecesario.Size = new Size(93, 21);
            NumericUpDownVolumenNecesario.TabIndex = 4;
            NumericUpDownVolumenNecesario.ThousandsSeparator = true;
            NumericUpDownVolumenNecesario.ValueChanged += new EventHandler(NumericUpDownValueChanged);
            //
            // NumericUpDownAnchoDisponible
            //
            NumericUpDownAnchoDisponible.DecimalPlaces = 2;
            NumericUpDownAnchoDisponible.Dock = DockStyle.Fill;
            NumericUpDownAnchoDisponible.Location = new Point(141, 30);
            NumericUpDownAnchoDisponible.Maximum = new decimal(new int[] { 1000000, 0, 0, 0 });
            NumericUpDownAnchoDisponible.Name = "NumericUpDownAnchoDisponible";
            NumericUpDownAnchoDisponible.Size = new Size(63, 21);
            NumericUpDownAnchoDisponible.TabIndex = 6;
            NumericUpDownAnchoDisponible.ThousandsSeparator = true;
            NumericUpDownAnchoDisponible.ValueChanged += new EventHandler(NumericUpDownValueChanged);
            //
            // ButtonAsignarAncho
            //
            ButtonAsignarAncho.Dock = DockStyle.Fill;
            ButtonAsignarAncho.Location = new Point(209, 29);
            ButtonAsignarAncho.Margin = new Padding(2);
            ButtonAsignarAncho.Name = "ButtonAsignarAncho";
            ButtonAsignarAncho.Size = new Size(26, 23);
            ButtonAsignarAncho.TabIndex = 8;
            ButtonAsignarAncho.Text = "...";
            ButtonAsignarAncho.UseVisualStyleBackColor = true;
            ButtonAsignarAncho.Click += new EventHandler(ButtonAsignarAnchoClick);
            //
            // label4
            //
            label4.AutoSize = true;
            label4.Dock = DockStyle.Fill;
            label4.Location = new Point(3, 54);
            label4.Name = "label4";
            label4.Size = new Size(132, 27);
            label4.TabIndex = 3;
            label4.Text = "Largo Necesario (m):";
            label4.TextAlign = ContentAlignment.MiddleRight;
            //
            // label2
            //
            label2.AutoSize = true;
            label2.Dock = DockStyle.Fill;
            label2.Location = new Point(3, 108);
            label2.Name = "label2";
            label2.Size = new Size(132, 27);
            label2.TabIndex = 1;
            label2.Text = "Vol. Almacenado (m³):";
            label2.TextAlign = ContentAlignment.MiddleRight;
            //
            // label12
            //
            label12.AutoSize = true;
            label12.Dock = DockStyle.Fill;
            label12.Location = new Point(3, 81);
            label12.Name = "label12";
            label12.Size = new Size(132, 27);
            label12.TabIndex = 9;
            label12.Text = "Ancho Necesario (m):";
            label12.TextAlign = ContentAlignment.MiddleRight;
            //
            // TextBoxAnchoNecesario
            //
            TextBoxAnchoNecesario.BackColor = Color.WhiteSmoke;
            tableLayoutPanel1.SetColumnSpan(TextBoxAnchoNecesario, 2);
            TextBoxAnchoNecesario.Dock = DockStyle.Fill;
            TextBoxAnchoNecesario.Location = new Point(141, 84);
            TextBoxAnchoNecesario.Name = "TextBoxAnchoNecesario";
            TextBoxAnchoNecesario.Size = new Size(93, 21);
            TextBoxAnchoNecesario.TabIndex = 10;
            TextBoxAnchoNecesario.Text = "0.00";
            //
            // TextBoxLargoNecesario
            //
            TextBoxLargoNecesario.BackColor = Color.WhiteSmoke;
            tableLayoutPanel1.SetColumnSpan(TextBoxLargoNecesario, 2);
            TextBoxLargoNecesario.Dock = DockStyle.Fill;
            TextBoxLargoNecesario.Location = new Point(141, 57);
            TextBoxLargoNecesario.Name = "TextBoxLargoNecesario";
            TextBoxLargoNecesario.Size = new Size(93, 21);
            TextBoxLargoNecesario.TabIndex = 11;
            TextBoxLargoNecesario.Text = "0.00";
            //
            // TextBoxVolumenAlmacenado
            //
            TextBoxVolumenAlmacenado.BackColor = Color.WhiteSmoke;
            tableLayoutPanel1.SetColumnSpan(TextBoxVolumenAlmacenado, 2);
            TextBoxVolumenAlmacenado.Dock = DockStyle.Fill;
            TextBoxVolumenAlmacenado.Location = new Point(141, 111);
            TextBoxVolumenAlmacenado.Name = "TextBoxVolumenAlmacenado";
            TextBoxVolumenAlmacenado.Size = new Size(93, 21);
            TextBoxVolumenAlmacenado.TabIndex = 12;
            TextBoxVolumenAlmacenado.Text = "0.00";
            //
            // groupBox4
            //
            groupBox4.Controls.Add(tableLayoutPanel2);
            groupBox4.Location = new Point(7, 366);
            groupBox4.Name = "groupBox4";
            groupBox4.Size = new Size(234, 50);
            groupBox4.TabIndex = 3;
            groupBox4.TabStop = false;
            groupBox4.Text = "Material de Relleno";
            //
            // tableLayoutPanel2
            //
            tableLayoutPanel2.ColumnCount = 2;
            tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 67F));
            tableLayoutPanel2.Controls.Add(label5, 0, 0);
            tableLayoutPanel2.Controls.Add(NumericUpDownPorosidadDeGrava, 1, 0);
            tableLayoutPanel2.Dock = DockStyle.Fill;
            tableLayoutPanel2.Location = new Point(3, 17);
            tableLayoutPanel2.Name = "tableLayoutPanel2";
            tableLayoutPanel2.RowCount = 2;
            tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Absolute, 29F));
            tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tableLayoutPanel2.Size = new Size(228, 30);
            tableLayoutPanel2.TabIndex = 0;
            //
            // label5
            //
            label5.AutoSize = true;
            label5.Dock = DockStyle.Fill;
            label5.Location = new Point(3, 0);
            label5.Name = "label5";
            label5.Size = new Size(155, 29);
            label5.TabIndex = 0;
            label5.Text = "Porosidad de Grava (%):";
            label5.TextAlign = ContentAlignment.MiddleRight;
            //
            // NumericUpDownPorosidadDeGrava
            //
            NumericUpDownPorosidadDeGrava.Dock = DockStyle.Fill;
            NumericUpDownPorosidadDeGrava.Location = new Point(164, 3);
            NumericUpDownPorosidadDeGrava.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            NumericUpDownPorosidadDeGrava.Name = "NumericUpDownPorosidadDeGrava";
            NumericUpDownPorosidadDeGrava.Size = new Size(61, 21);
            NumericUpDownPorosidadDeGrava.TabIndex = 1;
            NumericUpDownPorosidadDeGrava.Value = new decimal(new int[] { 40, 0, 0, 0 });
            NumericUpDownPorosidadDeGrava.ValueChanged += new EventHandler(NumericUpDownValueChanged);
            //
            // groupBox5
            //
            groupBox5.Controls.Add(tableLayoutPanel3);
            groupBox5.Location = new Point(247, 366);
            groupBox5.Name = "groupBox5";
            groupBox5.Size = new Size(229, 50);
            groupBox5.TabIndex = 4;
            groupBox5.TabStop = false;
            groupBox5.Text = "Dren";
            //
            // tableLayoutPanel3
            //
            tableLayoutPanel3.ColumnCount = 2;
            tableLayoutPanel3.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 70.94017F));
            tableLayoutPanel3.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 29.05983F));
            tableLayoutPanel3.Controls.Add(ComboBoxDiametrosDren, 1, 0);
            tableLayoutPanel3.Controls.Add(CheckBoxDren, 0, 0);
            tableLayoutPanel3.Dock = DockStyle.Fill;
            tableLayoutPanel3.Location = new Point(3, 17);
            tableLayoutPanel3.Name = "tableLayoutPanel3";
            tableLayoutPanel3.RowCount = 2;
            tableLayoutPanel3.RowStyles.Add(new RowStyle(SizeType.Absolute, 29F));
            tableLayoutPanel3.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tableLayoutPanel3.Size = new Size(223, 30);
            tableLayoutPanel3.TabIndex = 0;
            //
            // ComboBoxDiametrosDren
            //
            ComboBoxDiametrosDren.Dock = DockStyle.Fill;
            ComboBoxDiametrosDren.DropDownStyle = ComboBoxStyle.DropDownList;
            ComboBoxDiametrosDren.FormattingEnabled = true;
            ComboBoxDiametrosDren.Location = new Point(161, 3);
            ComboBoxDiametrosDren.Name = "ComboBoxDiametrosDren";
            ComboBoxDiametrosDren.Size = new Size(59, 23);
            ComboBoxDiametrosDren.TabIndex = 9;
            ComboBoxDiametrosDren.SelectedIndexChanged += new EventHandler(ComboBoxDiametrosDrenSelectedIndexChanged);
            //
            // CheckBoxDren
            //
            CheckBoxDren.AutoSize = true;
            CheckBoxDren.Checked = true;
            CheckBoxDren.CheckState = CheckState.Checked;
            CheckBoxDren.Dock = DockStyle.Fill;
            CheckBoxDren.Location = new Point(3, 3);
            CheckBoxDren.Margin = new Padding(3, 3, 0, 3);
            CheckBoxDren.Name = "CheckBoxDren";
            CheckBoxDren.Size = new Size(155, 23);
            CheckBoxDren.TabIndex = 9;
            CheckBoxDren.Text = "Tubería Perforada (in):";
            CheckBoxDren.UseVisualStyleBackColor = true;
            CheckBoxDren.CheckedChanged += new EventHandler(CheckBoxDrenCheckedChanged);
            //
            // groupBox6
            //
            groupBox6.Controls.Add(tableLayoutPanel4);
            groupBox6.Location = new Point(7, 169);
            groupBox6.Name = "groupBox6";
            groupBox6.Size = new Size(469, 191);
            groupBox6.TabIndex = 1;
            groupBox6.TabStop = false;
            groupBox6.Text = "Materiales";
            //
            // tableLayoutPanel4
            //
            tableLayoutPanel4.ColumnCount = 2;
            tableLayoutPanel4.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            tableLayoutPanel4.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            tableLayoutPanel4.Controls.Add(ButtonCaracteristicasConstructivas, 0, 1);
            tableLayoutPanel4.Controls.Add(PanelCamaras, 0, 0);
            tableLayoutPanel4.Controls.Add(LabelCamara, 1, 1);
            tableLayoutPanel4.Controls.Add(PictureBoxCamara, 1, 0);
            tableLayoutPanel4.Dock = DockStyle.Fill;
            tableLayoutPanel4.Location = new Point(3, 17);
            tableLayoutPanel4.Margin = new Padding(0);
            tableLayoutPanel4.Name = "tableLayoutPanel4";
            tableLayoutPanel4.RowCount = 2;
            tableLayoutPanel4.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tableLayoutPanel4.RowStyles.Add(new RowStyle(SizeType.Absolute, 29F));
            tableLayoutPanel4.Size = new Size(463, 171);
            tableLayoutPanel4.TabIndex = 0;
            //
            // ButtonCaracteristicasConstructivas
            //
            ButtonCaracteristicasConstructivas.BackColor = Color.WhiteSmoke;
            ButtonCaracteristicasConstructivas.Dock = DockStyle.Fill;
            ButtonCaracteristicasConstructivas.Enabled = false;
            ButtonCaracteristicasConstructivas.Location = new Point(0, 142);
            ButtonCaracteristicasConstructivas.Margin = new Padding(0);
            ButtonCaracteristicasConstructivas.Name = "ButtonCaracteristicasConstructivas";
            ButtonCaracteristicasConstructivas.Size = new Size(231, 29);
            ButtonCaracteristicasConstructivas.TabIndex = 4;
            ButtonCaracteristicasConstructivas.Text = "Características Constructivas";
            ButtonCaracteristicasConstructivas.UseVisualStyleBackColor = false;
            //
            // PanelCamaras
            //
            PanelCamaras.Dock = DockStyle.Fill;
            PanelCamaras.Location = new Point(0, 0);
            PanelCamaras.Margin = new Padding(0);
            PanelCamaras.Name = "PanelCamaras";
            PanelCamaras.Size = new Size(231, 142);
            PanelCamaras.TabIndex = 4;
            //
            // LabelCamara
            //
            LabelCamara.AutoSize = true;
            LabelCamara.BorderStyle = BorderStyle.FixedSingle;
            LabelCamara.Dock = DockStyle.Fill;
            LabelCamara.Location = new Point(234, 142);
            LabelCamara.Name = "LabelCamara";
            LabelCamara.Size = new Size(226, 29);
            LabelCamara.TabIndex = 6;
            LabelCamara.Text = "Cámara";
            LabelCamara.TextAlign = ContentAlignment.MiddleCenter;
            //
            // PictureBoxCamara
            //
            PictureBoxCamara.BackColor = Color.White;
            PictureBoxCamara.BackgroundImageLayout = ImageLayout.Stretch;
            PictureBoxCamara.BorderStyle = BorderStyle.FixedSingle;
            PictureBoxCamara.Dock = DockStyle.Fill;
            PictureBoxCamara.Location = new Point(234, 3);
            PictureBoxCamara.Name = "PictureBoxCamara";
            PictureBoxCamara.Size = new Size(226, 136);
            PictureBoxCamara.TabIndex = 0;
            PictureBoxCamara.TabStop = false;
            //
            // tableLayoutPanel5
            //
            tableLayoutPanel5.ColumnCount = 4;
            tableLayoutPanel5.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 113F));
            tableLayoutPanel5.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            tableLayoutPanel5.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 150F));
            tableLayoutPanel5.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            tableLayoutPanel5.Controls.Add(groupBox7, 0, 3);
            tableLayoutPanel5.Controls.Add(pictureBox1, 0, 0);
            tableLayoutPanel5.Controls.Add(label7, 0, 1);
            tableLayoutPanel5.Controls.Add(NumericUpDownColchon, 1, 1);
            tableLayoutPanel5.Controls.Add(label8, 0, 2);
            tableLayoutPanel5.Controls.Add(NumericUpDownSeparacion, 1, 2);
            tableLayoutPanel5.Controls.Add(label9, 2, 1);
            tableLayoutPanel5.Controls.Add(NumericUpDownPlantilla, 3, 1);
            tableLayoutPanel5.Controls.Add(label10, 2, 2);
            tableLayoutPanel5.Controls.Add(NumericUpDownPerimetroDeGrava, 3, 2);
            tableLayoutPanel5.Dock = DockStyle.Fill;
            tableLayoutPanel5.Location = new Point(3, 17);
            tableLayoutPanel5.Name = "tableLayoutPanel5";
            tableLayoutPanel5.RowCount = 4;
            tableLayoutPanel5.RowStyles.Add(new RowStyle(SizeType.Absolute, 175F));
            tableLayoutPanel5.RowStyles.Add(new RowStyle(SizeType.Absolute, 27F));
            tableLayoutPanel5.RowStyles.Add(new RowStyle(SizeType.Absolute, 27F));
            tableLayoutPanel5.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tableLayoutPanel5.Size = new Size(452, 389);
            tableLayoutPanel5.TabIndex = 0;
            //
            // groupBox7
            //
            tableLayoutPanel5.SetColumnSpan(groupBox7, 4);
            groupBox7.Controls.Add(tableLayoutPanel7);
            groupBox7.Dock = DockStyle.Fill;
            groupBox7.Location = new Point(3, 232);
            groupBox7.Name = "groupBox7";
            groupBox7.Size = new Size(446, 154);
            groupBox7.TabIndex = 8;
            groupBox7.TabStop = false;
            groupBox7.Text = "Resultados";
            //
            // tableLayoutPanel7
            //
            tableLayoutPanel7.ColumnCount = 4;
            tableLayoutPanel7.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            tableLayoutPanel7.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 70F));
            tableLayoutPanel7.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            tableLayoutPanel7.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 76F));
            tableLayoutPanel7.Controls.Add(TextBoxNoDeTapas, 1, 1);
            tableLayoutPanel7.Controls.Add(label19, 0, 0);
            tableLayoutPanel7.Controls.Add(label20, 0, 1);
            tableLayoutPanel7.Controls.Add(TextBoxNoDeCamaras, 1, 0);
            tableLayoutPanel7.Controls.Add(TextBoxNoDeHileras, 1, 2);
            tableLayoutPanel7.Controls.Add(label21, 2, 0);
            tableLayoutPanel7.Controls.Add(label23, 0, 2);
            tableLayoutPanel7.Controls.Add(TextBoxVolumenInstaladoPorCamara, 3, 0);
            tableLayoutPanel7.Controls.Add(label22, 2, 1);
            tableLayoutPanel7.Controls.Add(TextBoxVolumenInstaladoPorTapa, 3, 1);
            tableLayoutPanel7.Controls.Add(label6, 2, 2);
            tableLayoutPanel7.Controls.Add(label26, 2, 3);
            tableLayoutPanel7.Controls.Add(label25, 2, 4);
            tableLayoutPanel7.Controls.Add(TextBoxVolumenDeExcavacion, 3, 4);
            tableLayoutPanel7.Controls.Add(TextBoxVolumenDeGrava, 3, 3);
            tableLayoutPanel7.Controls.Add(TextBoxArea, 3, 2);
            tableLayoutPanel7.Controls.Add(LabelDescripcion, 0, 3);
            tableLayoutPanel7.Dock = DockStyle.Fill;
            tableLayoutPanel7.Location = new Point(3, 17);
            tableLayoutPanel7.Name = "tableLayoutPanel7";
            tableLayoutPanel7.RowCount = 6;
            tableLayoutPanel7.RowStyles.Add(new RowStyle(SizeType.Absolute, 27F));
            tableLayoutPanel7.RowStyles.Add(new RowStyle(SizeType.Absolute, 27F));
            tableLayoutPanel7.RowStyles.Add(new RowStyle(SizeType.Absolute, 27F));
            tableLayoutPanel7.RowStyles.Add(new RowStyle(SizeType.Absolute, 27F));
            tableLayoutPanel7.RowStyles.Add(new RowStyle(SizeType.Absolute, 27F));
            tableLayoutPanel7.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tableLayoutPanel7.Size = new Size(440, 134);
            tableLayoutPanel7.TabIndex = 0;
            //
            // TextBoxNoDeTapas
            //
            TextBoxNoDeTapas.BackColor = Color.WhiteSmoke;
            TextBoxNoDeTapas.Cursor = Cursors.Arrow;
            TextBoxNoDeTapas.Dock = DockStyle.Fill;
            TextBoxNoDeTapas.Location = new Point(150, 30);
            TextBoxNoDeTapas.Name = "TextBoxNoDeTapas";
            TextBoxNoDeTapas.ReadOnly = true;
            TextBoxNoDeTapas.Size = new Size(64, 21);
            TextBoxNoDeTapas.TabIndex = 9;
            TextBoxNoDeTapas.Text = "0";
            //
            // label19
            //
            label19.AutoSize = true;
            label19.Dock = DockStyle.Fill;
            label19.Location = new Point(3, 0);
            label19.Name = "label19";
            label19.Size = new Size(141, 27);
            label19.TabIndex = 0;
            label19.Text = "No. de Cámaras (pzas):";
            label19.TextAlign = ContentAlignment.MiddleRight;
            //
            // label20
            //
            label20.AutoSize = true;
            label20.Dock = DockStyle.Fill;
            label20.Location = new Point(3, 27);
            label20.Name = "label20";
            label20.Size = new Size(141, 27);
            label20.TabIndex = 1;
            label20.Text = "No. de Tapas (pzas):";
            label20.TextAlign = ContentAlignment.MiddleRight;
            //
            // TextBoxNoDeCamaras
            //
            TextBoxNoDeCamaras.BackColor = Color.WhiteSmoke;
            TextBoxNoDeCamaras.Cursor = Cursors.Arrow;
            TextBoxNoDeCamaras.Dock = DockStyle.Fill;
            TextBoxNoDeCamaras.Location = new Point(150, 3);
            TextBoxNoDeCamaras.Name = "TextBoxNoDeCamaras";
            TextBoxNoDeCamaras.ReadOnly = true;
            TextBoxNoDeCamaras.Size = new Size(64, 21);
            TextBoxNoDeCamaras.TabIndex = 8;
            TextBoxNoDeCamaras.Text = "0";
            //
            // TextBoxNoDeHileras
            //
            TextBoxNoDeHileras.BackColor = Color.WhiteSmoke;
            TextBoxNoDeHileras.Cursor = Cursors.Arrow;
            TextBoxNoDeHileras.Dock = DockStyle.Fill;
            TextBoxNoDeHileras.Location = new Point(150, 57);
            TextBoxNoDeHileras.Name = "TextBoxNoDeHileras";
            TextBoxNoDeHileras.ReadOnly = true;
            TextBoxNoDeHileras.Size = new Size(64, 21);
            TextBoxNoDeHileras.TabIndex = 12;
            TextBoxNoDeHileras.Text = "0";
            //
            // label21
            //
            label21.AutoSize = true;
            label21.Dock = DockStyle.Fill;
            label21.Location = new Point(220, 0);
            label21.Name = "label21";
            label21.Size = new Size(141, 27);
            label21.TabIndex = 2;
            label21.Text = "Vol. Inst. Cámara (m³):";
            label21.TextAlign = ContentAlignment.MiddleRight;
            //
            // label23
            //
            label23.AutoSize = true;
            label23.Dock = DockStyle.Fill;
            label23.Location = new Point(3, 54);
            label23.Name = "label23";
            label23.Size = new Size(141, 27);
            label23.TabIndex = 4;
            label23.Text = "No. de Hileras:";
            label23.TextAlign = ContentAlignment.MiddleRight;
            //
            // TextBoxVolumenInstaladoPorCamara
            //
            TextBoxVolumenInstaladoPorCamara.BackColor = Color.WhiteSmoke;
            TextBoxVolumenInstaladoPorCamara.Cursor = Cursors.Arrow;
            TextBoxVolumenInstaladoPorCamara.Dock = DockStyle.Fill;
            TextBoxVolumenInstaladoPorCamara.Location = new Point(367, 3);
            TextBoxVolumenInstaladoPorCamara.Name = "TextBoxVolumenInstaladoPorCamara";
            TextBoxVolumenInstaladoPorCamara.ReadOnly = true;
            TextBoxVolumenInstaladoPorCamara.Size = new Size(70, 21);
            TextBoxVolumenInstaladoPorCamara.TabIndex = 10;
            TextBoxVolumenInstaladoPorCamara.Text = "0.00";
            //
            // label22
            //
            label22.AutoSize = true;
            label22.Dock = DockStyle.Fill;
            label22.Location = new Point(220, 27);
            label22.Name = "label22";
            label22.Size = new Size(141, 27);
            label22.TabIndex = 3;
            label22.Text = "Vol. Inst. Tapa (m³):";
            label22.TextAlign = ContentAlignment.MiddleRight;
            //
            // TextBoxVolumenInstaladoPorTapa
            //
            TextBoxVolumenInstaladoPorTapa.BackColor = Color.WhiteSmoke;
            TextBoxVolumenInstaladoPorTapa.Cursor = Cursors.Arrow;
            TextBoxVolumenInstaladoPorTapa.Dock = DockStyle.Fill;
            TextBoxVolumenInstaladoPorTapa.Location = new Point(367, 30);
            TextBoxVolumenInstaladoPorTapa.Name = "TextBoxVolumenInstaladoPorTapa";
            TextBoxVolumenInstaladoPorTapa.ReadOnly = true;
            TextBoxVolumenInstaladoPorTapa.Size = new Size(70, 21);
            TextBoxVolumenInstaladoPorTapa.TabIndex = 11;
            TextBoxVolumenInstaladoPorTapa.Text = "0.00";
            //
            // label6
            //
            label6.AutoSize = true;
            label6.Dock = DockStyle.Fill;
            label6.Location = new Point(220, 54);
            label6.Name = "label6";
            label6.Size = new Size(141, 27);
            label6.TabIndex = 16;
            label6.Text = "Área (m³):";
            label6.TextAlign = ContentAlignment.MiddleRight;
            //
            // label26
            //
            label26.AutoSize = true;
            label26.Dock = DockStyle.Fill;
            label26.Location = new Point(220, 81);
            label26.Name = "label26";
            label26.Size = new Size(141, 27);
            label26.TabIndex = 7;
            label26.Text = "Vol. de Grava (m³):";
            label26.TextAlign = ContentAlignment.MiddleRight;
            //
            // label25
            //
            label25.AutoSize = true;
            label25.Dock = DockStyle.Fill;
            label25.Location = new Point(220, 108);
            label25.Name = "label25";
            label25.Size = new Size(141, 27);
            label25.TabIndex = 6;
            label25.Text = "Vol. de Excavación (m³):";
            label25.TextAlign = ContentAlignment.MiddleRight;
            //
            // TextBoxVolumenDeExcavacion
            //
            TextBoxVolumenDeExcavacion.BackColor = Color.WhiteSmoke;
            TextBoxVolumenDeExcavacion.Cursor = Cursors.Arrow;
            TextBoxVolumenDeExcavacion.Dock = DockStyle.Fill;
            TextBoxVolumenDeExcavacion.Location = new Point(367, 111);
            TextBoxVolumenDeExcavacion.Name = "TextBoxVolumenDeExcavacion";
            TextBoxVolumenDeExcavacion.ReadOnly = true;
            TextBoxVolumenDeExcavacion.Size = new Size(70, 21);
            TextBoxVolumenDeExcavacion.TabIndex = 14;
            TextBoxVolumenDeExcavacion.Text = "0.00";
            //
            // TextBoxVolumenDeGrava
            //
            TextBoxVolumenDeGrava.BackColor = Color.WhiteSmoke;
            TextBoxVolumenDeGrava.Cursor = Cursors.Arrow;
            TextBoxVolumenDeGrava.Dock = DockStyle.Fill;
            TextBoxVolumenDeGrava.Location = new Point(367, 84);
            TextBoxVolumenDeGrava.Name = "TextBoxVolumenDeGrava";
            TextBoxVolumenDeGrava.ReadOnly = true;
            TextBoxVolumenDeGrava.Size = new Size(70, 21);
            TextBoxVolumenDeGrava.TabIndex = 15;
            TextBoxVolumenDeGrava.Text = "0.00";
            //
            // TextBoxArea
            //
            TextBoxArea.BackColor = Color.WhiteSmoke;
            TextBoxArea.Cursor = Cursors.Arrow;
            TextBoxArea.Dock = DockStyle.Fill;
            TextBoxArea.Location = new Point(367, 57);
            TextBoxArea.Name = "TextBoxArea";
            TextBoxArea.ReadOnly = true;
            TextBoxArea.Size = new Size(70, 21);
            TextBoxArea.TabIndex = 17;
            TextBoxArea.Text = "0.00";
            //
            // LabelDescripcion
            //
            LabelDescripcion.AutoSize = true;
            tableLayoutPanel7.SetColumnSpan(LabelDescripcion, 2);
            LabelDescripcion.Dock = DockStyle.Fill;
            LabelDescripcion.Location = new Point(5, 86);
            LabelDescripcion.Margin = new Padding(5);
            LabelDescripcion.Name = "LabelDescripcion";
            tableLayoutPanel7.SetRowSpan(LabelDescripcion, 2);
            LabelDescripcion.Size = new Size(207, 44);
            LabelDescripcion.TabIndex = 18;
            LabelDescripcion.TextAlign = ContentAlignment.MiddleCenter;
            //
            // pictureBox1
            //
            pictureBox1.BackgroundImage = Properties.Resources.CamaraPlantilla;
            pictureBox1.BackgroundImageLayout = ImageLayout.Zoom;
            tableLayoutPanel5.SetColumnSpan(pictureBox1, 4);
            pictureBox1.Dock = DockStyle.Fill;
            pictureBox1.Location = new Point(3, 3);
            pictureBox1.Name = "pictureBox1";
            pictureBox1.Size = new Size(446, 169);
            pictureBox1.TabIndex = 0;
            pictureBox1.TabStop = false;
            //
            // label7
            //
            label7.AutoSize = true;
            label7.Dock = DockStyle.Fill;
            label7.Location = new Point(3, 175);
            label7.Name = "label7";
            label7.Size = new Size(107, 27);
            label7.TabIndex = 1;
            label7.Text = "Colchón (cm):";
            label7.TextAlign = ContentAlignment.MiddleRight;
            //
            // NumericUpDownColchon
            //
            NumericUpDownColchon.DecimalPlaces = 2;
            NumericUpDownColchon.Dock = DockStyle.Fill;
            NumericUpDownColchon.Location = new Point(116, 178);
            NumericUpDownColchon.Name = "NumericUpDownColchon";
            NumericUpDownColchon.Size = new Size(88, 21);
            NumericUpDownColchon.TabIndex = 5;
            NumericUpDownColchon.ValueChanged += new EventHandler(NumericUpDownValueChanged);
            //
            // label8
            //
            label8.AutoSize = true;
            label8.Dock = DockStyle.Fill;
            label8.Location = new Point(3, 202);
            label8.Name = "label8";
            label8.Size = new Size(107, 27);
            label8.TabIndex = 2;
            label8.Text = "Separación (cm):";
            label8.TextAlign = ContentAlignment.MiddleRight;
            //
            // NumericUpDownSeparacion
            //
            NumericUpDownSeparacion.DecimalPlaces = 2;
            NumericUpDownSeparacion.Dock = DockStyle.Fill;
            NumericUpDownSeparacion.Location = new Point(116, 205);
            NumericUpDownSeparacion.Name = "NumericUpDownSeparacion";
            NumericUpDownSeparacion.Size = new Size(88, 21);
            NumericUpDownSeparacion.TabIndex = 6;
            NumericUpDownSeparacion.ValueChanged += new EventHandler(NumericUpDownValueChanged);
            //
            // label9
            //
            label9.AutoSize = true;
            label9.Dock = DockStyle.Fill;
            label9.Location = new Point(210, 175);
            label9.Name = "label9";
            label9.Size = new Size(144, 27);
            label9.TabIndex = 3;
            label9.Text = "Plantilla (cm):";
            label9.TextAlign = ContentAlignment.MiddleRight;
            //
            // NumericUpDownPlantilla
            //
            NumericUpDownPlantilla.DecimalPlaces = 2;
            NumericUpDownPlantilla.Dock = DockStyle.Fill;
            NumericUpDownPlantilla.Location = new Point(360, 178);
            NumericUpDownPlantilla.Name = "NumericUpDownPlantilla";
            NumericUpDownPlantilla.Size = new Size(89, 21);
            NumericUpDownPlantilla.TabIndex = 7;
            NumericUpDownPlantilla.ValueChanged += new EventHandler(NumericUpDownValueChanged);
            //
            // label10
            //
            label10.AutoSize = true;
            label10.Dock = DockStyle.Fill;
            label10.Location = new Point(210, 202);
            label10.Name = "label10";
            label10.Size = new Size(144, 27);
            label10.TabIndex = 4;
            label10.Text = "Perímetro de Grava (cm):";
            label10.TextAlign = ContentAlignment.MiddleRight;
            //
            // NumericUpDownPerimetroDeGrava
            //
            NumericUpDownPerimetroDeGrava.DecimalPlaces = 2;
            NumericUpDownPerimetroDeGrava.Dock = DockStyle.Fill;
            NumericUpDownPerimetroDeGrava.Location = new Point(360, 205);
            NumericUpDownPerimetroDeGrava.Name = "NumericUpDownPerimetroDeGrava";
            NumericUpDownPerimetroDeGrava.Size = new Size(89, 21);
            NumericUpDownPerimetroDeGrava.TabIndex = 8;
            NumericUpDownPerimetroDeGrava.Value = new decimal(new int[] { 3048, 0, 0, 131072 });
            NumericUpDownPerimetroDeGrava.ValueChanged += new EventHandler(NumericUpDownValueChanged);
            //
            // ButtonAceptar
            //
            ButtonAceptar.Location = new Point(734, 422);
            ButtonAceptar.Name = "ButtonAceptar";
            ButtonAceptar.Size = new Size(100, 34);
            ButtonAceptar.TabIndex = 6;
            ButtonAceptar.Text = "Aceptar";
            ButtonAceptar.UseVisualStyleBackColor = true;
            ButtonAceptar.Click += new EventHandler(ButtonAceptarClick);
            //
            // ButtonCancelar
            //
            ButtonCancelar.DialogResult = DialogResult.Cancel;
            ButtonCancelar.Location = new Point(840, 422);
            ButtonCancelar.Name = "ButtonCancelar";
            ButtonCancelar.Size = new Size(100, 34);
            ButtonCancelar.TabIndex = 7;
            ButtonCancelar.Text = "Cancelar";
            ButtonCancelar.UseVisualStyleBackColor = true;
            //
            // groupBox3
            //
            groupBox3.Controls.Add(tableLayoutPanel5);
            groupBox3.Location = new Point(482, 7);
            groupBox3.Name = "groupBox3";
            groupBox3.Size = new Size(458, 409);
            groupBox3.TabIndex = 8;
            groupBox3.TabStop = false;
            groupBox3.Text = "Características Constructivas";
            //
            // FormularioParaSistemaDeRegulacionPreDiseño
            //
            AutoScaleDimensions = new SizeF(7F, 15F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.White;
            ClientSize = new Size(949, 462);
            Controls.Add(groupBox3);
            Controls.Add(ButtonCancelar);
            Controls.Add(ButtonAceptar);
            Controls.Add(groupBox6);
            Controls.Add(groupBox5);
            Controls.Add(groupBox4);
            Controls.Add(groupBox2);
            Controls.Add(groupBox1);
            Font = new Font("Microsoft Sans Serif", 9F);
            Icon = (Icon)resources.GetObject("$this.Icon");
            MaximizeBox = false;
            MaximumSize = new Size(965, 500);
            MinimumSize = new Size(965, 500);
            Name = "FormularioParaSistemaDeRegulacionPreDiseño";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Pre Diseño de Sistemas de Regulación";
            groupBox1.ResumeLayout(false);
            tableLayoutPanel6.ResumeLayout(false);
            ((ISupportInitialize)DataGridView).EndInit();
            groupBox2.ResumeLayout(false);
            tableLayoutPanel1.ResumeLayout(false);
            tableLayoutPanel1.PerformLayout();
            ((ISupportInitialize)NumericUpDownVolumenNecesario).EndInit();
            ((ISupportInitialize)NumericUpDownAnchoDisponible).EndInit();
            groupBox4.ResumeLayout(false);
            tableLayoutPanel2.ResumeLayout(false);
            tableLayoutPanel2.PerformLayout();
            ((ISupportInitialize)NumericUpDownPorosidadDeGrava).EndInit();
            groupBox5.ResumeLayout(false);
            tableLayoutPanel3.ResumeLayout(false);
            tableLayoutPanel3.PerformLayout();
            groupBox6.ResumeLayout(false);
            tableLayoutPanel4.ResumeLayout(false);
            tableLayoutPanel4.PerformLayout();
            ((ISupportInitialize)PictureBoxCamara).EndInit();
            tableLayoutPanel5.ResumeLayout(false);
            tableLayoutPanel5.PerformLayout();
            groupBox7.ResumeLayout(false);
            tableLayoutPanel7.ResumeLayout(false);
            tableLayoutPanel7.PerformLayout();
            ((ISupportInitialize)pictureBox1).EndInit();
            ((ISupportInitialize)NumericUpDownColchon).EndInit();
            ((ISupportInitialize)NumericUpDownSeparacion).EndInit();
            ((ISupportInitialize)NumericUpDownPlantilla).EndInit();
            ((ISupportInitialize)NumericUpDownPerimetroDeGrava).EndInit();
            groupBox3.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion Designer

        #endregion Methods

        /// <summary>
        /// The selection the caller must perform after the dialog closes with Yes. Ninguna means no
        /// selection is pending.
        /// </summary>
        internal enum Seleccion { Ninguna, SeleccionandoAnchoDisponible, SeleccionandoTramos, SeleccionandoCuencas }
    }
}
