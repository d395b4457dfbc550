/*
 * Runs a modal Windows Forms dialog that sets up a station cloud in an AutoCAD drawing. It holds a
 * layer suffix, a master on/off switch, and five style rows: points, names, codes, triangulation
 * and polygons. Each row has visibility, color and transparency; some rows also have a font, a
 * linetype or a lineweight. The dialog also holds a maximum distance and a minimum angle.
 * Reconocer prepares it for a new cloud, and the properties then return fresh Capa, Estilo and
 * EstiloDeTexto objects built from the controls. Modificar loads an existing cloud instead, and
 * its Aceptar handler writes the edits back through Actualizar. Most state lives in button Tags
 * (bools or tuples), so one of those two methods must run before the dialog is shown or any
 * property is read.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Runtime;

using BraroMex;

namespace ZenviTo
{
    // .: Class :.
    internal class FormularioParaDiseñoDeNubeDeEstaciones : Form
    {
        // .: Constructor :.
        internal FormularioParaDiseñoDeNubeDeEstaciones(Documento Documento)
        {
            // .: Load Components :.
            InitializeComponent();

            // .: Obtener el documento actual :.
            this.Documento = Documento;

            // .: Formulario para diálogos de fuentes :.
            FormularioDeFuentes = new FormularioDeFuentes();

            // .: Arrays para encendidas, colores y transparencias :.
            ButtonEncendidas = new Button[]         { ButtonEncendidaCapaDePuntos, ButtonEncendidaCapaDeNombres, ButtonEncendidaCapaDeClaves, ButtonEncendidaCapaDeTriangulacion, ButtonEncendidaCapaDePoligonos };
            // Keep these three arrays in the same row order (points, names, codes, triangulation,
            // polygons). Modificar pairs them by index with its list of styles, so any reordering
            // would show one layer's settings on another row.
            ButtonColores = new Button[]            { ButtonColorCapaDePuntos, ButtonColorCapaDeNombres, ButtonColorCapaDeClaves, ButtonColorCapaDeTriangulacion, ButtonColorCapaDePoligonos };
            // ButtonEncendidas is also walked by both on/off click handlers, so it must list all
            // five row buttons and none other.
            NumericUpDownTransp = new NumericUpDown[] { NumericUpDownTranspCapaDePuntos, NumericUpDownTranspCapaDeNombres, NumericUpDownTranspCapaDeClaves, NumericUpDownTranspCapaDeTriangulacion, NumericUpDownTranspCapaDePoligonos };
        }

        // .: Properties :.
        internal string SufijoDeCapa { get { return TextBoxSufijoDeCapa.Text; } }
        /// <summary>
        /// The designer starts this box checked, and Reconocer disables it, so a new cloud always
        /// reports true here. Only Modificar leaves it editable.
        /// </summary>
        internal bool ConservarCambiosDeUsuario { get { return CheckBoxConservarCambiosDeUsuario.Checked; } }
        internal BraroMex.Capa Capa
        {
            get
            {
                // With a suffix, this builds the same name that TextBoxNombreDeCapa shows, for
                // example "ZONA1" gives "HTPDU_NUBE_DE_ESTACIONES_ZONA1". With an empty suffix it
                // falls back to the name box, which then holds the bare prefix.
                string Nombre = TextBoxSufijoDeCapa.Text.Length > 0 ? "HTPDU_NUBE_DE_ESTACIONES" + "_" + TextBoxSufijoDeCapa.Text : TextBoxNombreDeCapa.Text;

                // A new Capa is built from the suffix on every read, so two reads return two
                // separate objects.
                return new Capa(Documento, Nombre);
            }
        }
        internal double DistaciaMaxima
        {
            get
            {
                // The control limits this to 1 through 1,000,000, with a default of 100,000.
                return Convert.ToDouble(NumericUpDownDistanciaMaxima.Value);
            }
        }
        internal double AnguloMinimo
        {
            get
            {
                // The decimal with scale bits 131072 has scale 2, so both the minimum and the
                // default are 0.01. The maximum is 1,000,000.
                return Convert.ToDouble(NumericUpDownAnguloMinimo.Value); ;
            }
        }
        /// <summary>
        /// Points, names and codes use the three-value Estilo, without linetype or lineweight. Each
        /// read builds a new Estilo from the current control values.
        /// </summary>
        internal BraroMex.Estilo EstiloDePuntos
        {
            get
            {
                // The Tag starts as the designer string "True" or "False" and later holds a bool.
                // Convert.ToBoolean reads both forms.
                bool Visible = Convert.ToBoolean(ButtonEncendidaCapaDePuntos.Tag);
                // BackColor keeps its designer default until ButtonColorClick or Modificar
                // replaces it.
                System.Drawing.Color Color = ButtonColorCapaDePuntos.BackColor;
                // The transparency controls range from 0 to 90.
                int Transparencia = Convert.ToInt32(NumericUpDownTranspCapaDePuntos.Value);

                return new Estilo(Documento, Visible, Color, Transparencia);
            }
        }
        /// <summary>
        /// This follows the same pattern as EstiloDePuntos, reading the names row of the grid.
        /// </summary>
        internal BraroMex.Estilo EstiloDeNombres
        {
            get
            {
                bool Visible = Convert.ToBoolean(ButtonEncendidaCapaDeNombres.Tag);
                System.Drawing.Color Color = ButtonColorCapaDeNombres.BackColor;
                int Transparencia = Convert.ToInt32(NumericUpDownTranspCapaDeNombres.Value);

                return new Estilo(Documento, Visible, Color, Transparencia);
            }
        }
        /// <summary>
        /// This follows the same pattern, reading the codes row of the grid.
        /// </summary>
        internal BraroMex.Estilo EstiloDeClaves
        {
            get
            {
                bool Visible = Convert.ToBoolean(ButtonEncendidaCapaDeClaves.Tag);
                System.Drawing.Color Color = ButtonColorCapaDeClaves.BackColor;
                int Transparencia = Convert.ToInt32(NumericUpDownTranspCapaDeClaves.Value);

                return new Estilo(Documento, Visible, Color, Transparencia);
            }
        }
        /// <summary>
        /// This row starts off in the designer (Tag "False" and the Apagada image), unlike the
        /// other four rows, which start on.
        /// </summary>
        internal BraroMex.Estilo EstiloDeTriangulacion
        {
            get
            {
                bool Visible = Convert.ToBoolean(ButtonEncendidaCapaDeTriangulacion.Tag);
                System.Drawing.Color Color = ButtonColorCapaDeTriangulacion.BackColor;
                int Transparencia = Convert.ToInt32(NumericUpDownTranspCapaDeTriangulacion.Value);
                // The Tag must hold a Tuple<ObjectId, ToolTip>, set by ReconocerPropiedades or
                // ModificarPropiedades. With any other shape the "as" cast yields null and .Item1
                // throws.
                ObjectId IDTipoDeLinea = (ButtonTipoLineaCapaDeTriangulacion.Tag as Tuple<ObjectId, ToolTip>).Item1;
                // The lineweight Tag must hold a Tuple<LineWeight, ToolTip>, which is seeded the
                // same way as the linetype Tag.
                LineWeight GrosorDeLinea = (ButtonGrosorLineaCapaDeTriangulacion.Tag as Tuple<LineWeight, ToolTip>).Item1;

                return new Estilo(Documento, Visible, Color, Transparencia, IDTipoDeLinea, GrosorDeLinea);
            }
        }
        /// <summary>
        /// This has the same shape as EstiloDeTriangulacion and reads the polygons row, so the same
        /// Tag rules apply.
        /// </summary>
        internal BraroMex.Estilo EstiloDePoligonos
        {
            get
            {
                bool Visible = Convert.ToBoolean(ButtonEncendidaCapaDePoligonos.Tag);
                System.Drawing.Color Color = ButtonColorCapaDePoligonos.BackColor;
                int Transparencia = Convert.ToInt32(NumericUpDownTranspCapaDePoligonos.Value);
                ObjectId IDTipoDeLinea = (ButtonTipoLineaCapaDePoligonos.Tag as Tuple<ObjectId, ToolTip>).Item1;
                LineWeight GrosorDeLinea = (ButtonGrosorLineaCapaDePoligonos.Tag as Tuple<LineWeight, ToolTip>).Item1;


                return new Estilo(Documento, Visible, Color, Transparencia, IDTipoDeLinea, GrosorDeLinea);
            }
        }
        internal BraroMex.EstiloDeTexto EstiloDeTextoDeLosNombres
        {
            get
            {
                // The text style name is derived from the suffix. For example, the suffix "ZONA1"
                // gives "HTPDU_NUBE_DE_ESTACIONES_NE_ZONA1", so styles of different clouds only
                // differ if their suffixes differ.
                string Nombre = "HTPDU_NUBE_DE_ESTACIONES_NE_" + TextBoxSufijoDeCapa.Text;
                // The Tag must hold a Tuple<Font, ToolTip, string>. Item1 is the real font at full
                // size, not the 8-point preview shown on the button.
                Font Fuente = (ButtonFuenteCapaDeNombres.Tag as Tuple<Font, ToolTip, string>).Item1;

                // Each read creates a new EstiloDeTexto object.
                return new EstiloDeTexto(Documento, Nombre, Fuente);
            }
        }
        internal BraroMex.EstiloDeTexto EstiloDeTextoDeLasClaves
        {
            get
            {
                // This uses the same rule as the name style, with "CE" in place of "NE". For
                // example, "ZONA1" gives "HTPDU_NUBE_DE_ESTACIONES_CE_ZONA1".
                string Nombre = "HTPDU_NUBE_DE_ESTACIONES_CE_" + TextBoxSufijoDeCapa.Text;
                Font Fuente = (ButtonFuenteCapaDeClaves.Tag as Tuple<Font, ToolTip, string>).Item1;

                return new EstiloDeTexto(Documento, Nombre, Fuente);
            }
        }

        // .: Atributos :.
        private Documento Documento;
        /// <summary>
        /// One font dialog serves both font buttons. ButtonFuenteClick loads the clicked button's
        /// font into it before each show.
        /// </summary>
        private BraroMex.FormularioDeFuentes FormularioDeFuentes;
        /// <summary>
        /// This stays null unless Modificar has run. ButtonAceptarModificarClick reads it and is
        /// only attached by Modificar.
        /// </summary>
        private NubeDeEstaciones NubeDeEstaciones;
        /// <summary>
        /// This is the starting font for the names label, used only by Reconocer. Modificar takes
        /// fonts from the cloud's text styles instead.
        /// </summary>
        private System.Drawing.Font FuenteDeLosNombres = new System.Drawing.Font("Arial Narrow", 50F, System.Drawing.FontStyle.Bold);
        /// <summary>
        /// This is the starting font for the codes label, 75 points against 50 for names, and is
        /// also used only by Reconocer.
        /// </summary>
        private System.Drawing.Font FuenteDeLasClaves = new System.Drawing.Font("Arial Narrow", 75F, System.Drawing.FontStyle.Bold);
        /// <summary>
        /// This is the single tooltip for the alert image. Each validation step replaces its text.
        /// </summary>
        private System.Windows.Forms.ToolTip ToolTipAlerta = new System.Windows.Forms.ToolTip();
        /// <summary>
        /// These hold the five row on/off buttons, in the order set by the constructor.
        /// </summary>
        private Button[] ButtonEncendidas;
        private Button[] ButtonColores;
        private NumericUpDown[] NumericUpDownTransp;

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
            // base.Dispose also disposes the form's child controls.
            base.Dispose(disposing);
        }

        #region .: Windows Form Designer generated code :.
        // .: Required designer variable :.
        private System.ComponentModel.IContainer components = null;
        private GroupBox groupBox3;
        private TableLayoutPanel tableLayoutPanel3;
        private Button ButtonEncendidaCapaDePuntos;
        private Button ButtonEncendidaCapaDeNombres;
        private Button ButtonEncendidaCapaDeClaves;
        private Button ButtonColorCapaDePuntos;
        private Button ButtonColorCapaDeNombres;
        private Button ButtonColorCapaDeClaves;
        private NumericUpDown NumericUpDownTranspCapaDePuntos;
        private NumericUpDown NumericUpDownTranspCapaDeNombres;
        private NumericUpDown NumericUpDownTranspCapaDeClaves;
        private Button ButtonAceptar;
        private Button ButtonCancelar;
        private Button ButtonFuenteCapaDeNombres;
        private Button ButtonFuenteCapaDeClaves;
        private Button ButtonEncendidaCapaDeTriangulacion;
        private Button ButtonColorCapaDeTriangulacion;
        private NumericUpDown NumericUpDownTranspCapaDeTriangulacion;
        private Button ButtonGrosorLineaCapaDeTriangulacion;
        private Button ButtonTipoLineaCapaDeTriangulacion;
        private NumericUpDown NumericUpDownTranspCapaDePoligonos;
        private Button ButtonTipoLineaCapaDePoligonos;
        private Button ButtonGrosorLineaCapaDePoligonos;
        private Button ButtonColorCapaDePoligonos;
        private Button ButtonEncendidaCapaDePoligonos;
        private NumericUpDown NumericUpDownDistanciaMaxima;
        private NumericUpDown NumericUpDownAnguloMinimo;
        /// <summary>
        /// This is the top group that holds the suffix box, the alert image, the read-only layer
        /// name and the master switch. Modificar changes its caption.
        /// </summary>
        private GroupBox GroupBox;
        private TableLayoutPanel tableLayoutPanel4;
        /// <summary>
        /// This is the master on/off button for the whole cloud. Its Tag holds the layer's on
        /// state.
        /// </summary>
        private Button ButtonEncendidaCapa;
        private PictureBox PictureBoxAlerta;
        private TextBox TextBoxSufijoDeCapa;
        private Label LabelSufijoCapas;
        /// <summary>
        /// This box is read-only and only ever shows the derived layer name.
        /// </summary>
        private TextBox TextBoxNombreDeCapa;
        private Label LabelNombreProyecto;
        private CheckBox CheckBoxConservarCambiosDeUsuario;
        private PictureBox PictureBoxLogo;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private Label label5;
        private Label label6;
        private Label label7;
        private Label label8;
        private Label label9;
        private Label label10;
        private Label label11;
        private Label label12;
        private Label label13;
        private Label label14;

        /// <summary>
        /// This sets up the dialog for a new cloud. The Aceptar handler is attached here, so call
        /// either Reconocer or Modificar once per form, never both; otherwise two handlers run on
        /// one click.
        /// </summary>
        internal Form Reconocer(int NumeroDeEstaciones)
        {
            // .: Tooltips :.
            ToolTipAlerta.SetToolTip(PictureBoxAlerta, "Debe escribir un sufijo.");

            // .: Propiedades :.
            ReconocerPropiedades(ButtonFuenteCapaDeNombres, ref FuenteDeLosNombres, "Etiqueta de los Nombres");
            // Each font button's Tag receives its font, tooltip and dialog title.
            // ButtonFuenteClick and the text style getters depend on that Tag.
            ReconocerPropiedades(ButtonFuenteCapaDeClaves, ref FuenteDeLasClaves, "Etiqueta de las Claves");
            // This seeds the linetype and lineweight Tags with Continuous and ByLineWeightDefault.
            // The style getters cast those Tags and need them set first.
            ReconocerPropiedades(ButtonTipoLineaCapaDeTriangulacion, ButtonGrosorLineaCapaDeTriangulacion);
            // This does the same seeding for the polygons row, which needs it for the same reason.
            ReconocerPropiedades(ButtonTipoLineaCapaDePoligonos, ButtonGrosorLineaCapaDePoligonos);

            // .: Checkboxs :.
            CheckBoxConservarCambiosDeUsuario.Enabled = false;

            // .: Focus :.
            ActiveControl = TextBoxSufijoDeCapa;

            // .: Acciones :.
            ButtonAceptar.Click += ButtonAceptarReconocerClick;

            // The form itself is returned, so the caller can follow directly with ShowDialog.
            return this;
        }
        /// <summary>
        /// This stores a Tuple&lt;Font, ToolTip, string&gt; in the Tag. ButtonFuenteClick, the text
        /// style getters and ButtonAceptarModificarClick all cast to exactly that shape.
        /// </summary>
        private void ReconocerPropiedades(Button Button, ref Font Fuente, string Titulo)
        {
            // The button previews the family and style at 8 points so it fits its cell. The real
            // size stays only in the Tag and the tooltip.
            Button.Font = new Font(Fuente.Name, 8F, Fuente.Style);

            // Each button gets its own ToolTip here. ButtonFuenteClick later takes it back out of
            // the Tag and reuses it instead of creating another.
            ToolTip ToolTipPropiedades = new ToolTip();
            // For example, the default names font gives the tooltip "[Arial Narrow, Bold, 50]".
            ToolTipPropiedades.SetToolTip(Button, "[" + Fuente.FontFamily.Name + ", " + Fuente.Style.ToString() + ", " + Fuente.Size.ToString() + "]");

            Button.Tag = Tuple.Create(Fuente, ToolTipPropiedades, Titulo);
        }
        /// <summary>
        /// This sets each button's caption, tooltip and Tag together, so the text shown always
        /// matches the value stored in the Tag.
        /// </summary>
        private void ReconocerPropiedades(System.Windows.Forms.Button ButtonTipoDeLinea, System.Windows.Forms.Button ButtonGrosorDeLinea)
        {
            ButtonTipoDeLinea.Text = "Continuous";
            System.Windows.Forms.ToolTip ToolTipTipoDeLinea = new System.Windows.Forms.ToolTip();
            ToolTipTipoDeLinea.SetToolTip(ButtonTipoDeLinea, "Continuous");
            // "Continuous" is looked up by name in the current drawing's linetype table. Only its
            // ObjectId is kept, and the Tag holds that id after the transaction ends.
            using (Transaction Transaction = Documento.Database.TransactionManager.StartTransaction())
            {
                LinetypeTable LinetypeTable = Transaction.GetObject(Documento.Database.LinetypeTableId, OpenMode.ForRead) as LinetypeTable;
                // The lookup by name needs "Continuous" to exist in the drawing's linetype table.
                LinetypeTableRecord LinetypeTableRecord = Transaction.GetObject(LinetypeTable["Continuous"], OpenMode.ForWrite) as LinetypeTableRecord;
                ObjectId IDTipoDeLinea = LinetypeTableRecord.ObjectId;

                ButtonTipoDeLinea.Tag = Tuple.Create(IDTipoDeLinea, ToolTipTipoDeLinea);
            }

            ButtonGrosorDeLinea.Text = "ByLineWeightDefault";
            System.Windows.Forms.ToolTip ToolTipGrosorDeLinea = new System.Windows.Forms.ToolTip();
            ToolTipGrosorDeLinea.SetToolTip(ButtonGrosorDeLinea, "ByLineWeightDefault");
            // The Tag's type argument must be LineWeight, because ButtonGrosorDeLineaClick and the
            // style getters cast to Tuple<LineWeight, ToolTip>.
            ButtonGrosorDeLinea.Tag = Tuple.Create(LineWeight.ByLineWeightDefault, ToolTipGrosorDeLinea);
        }

        /// <summary>
        /// This fills the dialog from an existing cloud. Edits are written back to that cloud only
        /// in ButtonAceptarModificarClick, so Cancel leaves it unchanged.
        /// </summary>
        internal Form Modificar(NubeDeEstaciones NubeDeEstaciones)
        {
            // .: Variabls locales :.
            this.NubeDeEstaciones = NubeDeEstaciones;

            // The suffix appears in the window title, for example "ZONA1" gives "Configuración de
            // ZONA1".
            Text = "Configuración de " + NubeDeEstaciones.Sufijo;
            GroupBox.Text = "Nube de Estaciones [" + NubeDeEstaciones.Sufijo + "]";
            TextBoxSufijoDeCapa.Text = NubeDeEstaciones.Sufijo;
            // The suffix is locked because the layer and text style names are derived from it.
            // This also keeps the uniqueness check from matching the cloud being edited.
            TextBoxSufijoDeCapa.Enabled = false;

            // The suffix already belongs to this cloud, so the alert shows it as valid from the
            // start.
            PictureBoxAlerta.BackgroundImage = ZenviTo.Properties.Resources.Correcto;

            // .: Estilos :.
            List<Estilo> Estilos = new List<Estilo>() { NubeDeEstaciones.EstiloDePuntos, NubeDeEstaciones.EstiloDeNombres, NubeDeEstaciones.EstiloDeClaves, NubeDeEstaciones.EstiloDeTriangulacion, NubeDeEstaciones.EstiloDePoligonos };
            // If the cloud's layer is on but every style is hidden, all five styles are shown as
            // visible. That way the dialog never shows the layer on while every row is off. The
            // change is made on the style objects themselves, not only on the buttons.
            if (NubeDeEstaciones.Capa.Encendida && Estilos.All(E => E.Visible == false)) Estilos.ForEach(E => E.Visible = true);
            // Index i matches the array order set in the constructor.
            for (int i = 0; i < Estilos.Count; i++) ModificarPropiedades(Estilos[i], ButtonEncendidas[i], ButtonColores[i], NumericUpDownTransp[i]);
            // The master switch shows the layer's own on state, independent of the five row states
            // loaded just above.
            ButtonEncendidaCapa.Tag = NubeDeEstaciones.Capa.Encendida;
            ButtonEncendidaCapa.Image = NubeDeEstaciones.Capa.Encendida ? ZenviTo.Properties.Resources.Encendida : ZenviTo.Properties.Resources.Apagada;

            // .: Propiedades :.
            ModificarPropiedades(NubeDeEstaciones.EstiloDeTextoDeNombres, ButtonFuenteCapaDeNombres, "Etiqueta de los Nombres");
            ModificarPropiedades(NubeDeEstaciones.EstiloDeTextoDeClaves, ButtonFuenteCapaDeClaves, "Etiqueta de las Claves");
            // Only the triangulation and polygons rows have linetype and lineweight buttons, so
            // only their styles are passed to this overload.
            ModificarPropiedades(NubeDeEstaciones.EstiloDeTriangulacion, ButtonTipoLineaCapaDeTriangulacion, ButtonGrosorLineaCapaDeTriangulacion);
            ModificarPropiedades(NubeDeEstaciones.EstiloDePoligonos, ButtonTipoLineaCapaDePoligonos, ButtonGrosorLineaCapaDePoligonos);


            // .: Acciones :.
            ButtonAceptar.Click += ButtonAceptarModificarClick;

            // .: Focus :.
            ActiveControl = ButtonAceptar;

            // The form is returned so ShowDialog can follow. Nothing is written to the cloud
            // unless Aceptar is clicked.
            return this;
        }
        /// <summary>
        /// This fills a name box, an on/off button, a color button and a transparency box from a
        /// Capa, using the same Tag shapes as the Estilo overload.
        /// </summary>
        private void ModificarPropiedades(BraroMex.Capa Capa, TextBox TextBoxNombre, Button ButtonEncendida, Button ButtonColor, NumericUpDown NumericUpDown)
        {
            TextBoxNombre.Text = Capa.Nombre;

            ButtonEncendida.Tag = Capa.Encendida;
            ButtonEncendida.Image = Capa.Encendida ? ZenviTo.Properties.Resources.Encendida : ZenviTo.Properties.Resources.Apagada;

            ButtonColor.BackColor = Capa.Color;

            // NumericUpDown.Value throws ArgumentOutOfRangeException outside 0 to 90, so a
            // transparency out of that range fails here.
            NumericUpDown.Value = Convert.ToDecimal(Capa.Transparencia);
        }
        private void ModificarPropiedades(BraroMex.Capa Capa, Button ButtonLinetype, Button ButtonLineWeight)
        {
            // The record's name goes on the button and tooltip, while the Tag keeps only its
            // ObjectId, which is the shape the getters cast to.
            LinetypeTableRecord LinetypeTableRecord = Capa.TipoDeLinea;
            ButtonLinetype.Text = LinetypeTableRecord.Name;
            ToolTip ToolTipLinetype = new ToolTip();
            ToolTipLinetype.SetToolTip(ButtonLinetype, LinetypeTableRecord.Name);
            ButtonLinetype.Tag = Tuple.Create(LinetypeTableRecord.ObjectId, ToolTipLinetype);

            // LineWeight.ToString gives the enum member name, so the button shows text such as
            // "ByLineWeightDefault".
            ButtonLineWeight.Text = Capa.GrosorDeLinea.ToString();
            ToolTip ToolTipLineWeight = new ToolTip();
            ToolTipLineWeight.SetToolTip(ButtonLineWeight, Capa.GrosorDeLinea.ToString());
            ButtonLineWeight.Tag = Tuple.Create(Capa.GrosorDeLinea, ToolTipLineWeight);
        }
        /// <summary>
        /// This loads one style row. Each Estilo's Visible, Color and Transparencia go to the row's
        /// Tag and image, BackColor and transparency box.
        /// </summary>
        private void ModificarPropiedades(BraroMex.Estilo Estilo, Button ButtonEncendida, Button ButtonColor, NumericUpDown NumericUpDown)
        {
            ButtonEncendida.Tag = Estilo.Visible;
            ButtonEncendida.Image = Estilo.Visible ? ZenviTo.Properties.Resources.Encendida : ZenviTo.Properties.Resources.Apagada;

            ButtonColor.BackColor = Estilo.Color;

            // As with the Capa overload, a transparency outside 0 to 90 makes the Value setter
            // throw.
            NumericUpDown.Value = Convert.ToDecimal(Estilo.Transparencia);
        }
        /// <summary>
        /// This mirrors the Capa linetype overload, reading from an Estilo instead, and leaves the
        /// Tags in the same shapes.
        /// </summary>
        private void ModificarPropiedades(BraroMex.Estilo Estilo, Button ButtonLinetype, Button ButtonLineWeight)
        {
            LinetypeTableRecord LinetypeTableRecord = Estilo.TipoDeLinea;
            ButtonLinetype.Text = LinetypeTableRecord.Name;
            ToolTip ToolTipLinetype = new ToolTip();
            ToolTipLinetype.SetToolTip(ButtonLinetype, LinetypeTableRecord.Name);
            ButtonLinetype.Tag = Tuple.Create(LinetypeTableRecord.ObjectId, ToolTipLinetype);

            ButtonLineWeight.Text = Estilo.GrosorDeLinea.ToString();
            ToolTip ToolTipLineWeight = new ToolTip();
            ToolTipLineWeight.SetToolTip(ButtonLineWeight, Estilo.GrosorDeLinea.ToString());
            ButtonLineWeight.Tag = Tuple.Create(Estilo.GrosorDeLinea, ToolTipLineWeight);
        }
        /// <summary>
        /// This loads a font button from a text style, keeping the Tuple&lt;Font, ToolTip,
        /// string&gt; shape that ButtonFuenteClick expects.
        /// </summary>
        private void ModificarPropiedades(EstiloDeTexto EstiloDeTexto, Button Button, string Titulo)
        {
            // Only the bold and italic bits are carried over to the 8-point preview. Underline and
            // strikeout are dropped from the button but kept in the Tag font.
            Button.Font = new Font(EstiloDeTexto.Fuente.Name, 8F, (EstiloDeTexto.Fuente.Bold ? FontStyle.Bold : 0) | (EstiloDeTexto.Fuente.Italic ? FontStyle.Italic : 0));
            // The caption is the font name, for example "Arial Narrow", while the size and style
            // only appear in the tooltip.
            Button.Text = EstiloDeTexto.Fuente.Name;

            // A separate Font copy goes into the Tag, so later changes made through the dialog do
            // not touch the style's own Font instance.
            Font F = new Font(EstiloDeTexto.Fuente.Name, EstiloDeTexto.Fuente.Size, EstiloDeTexto.Fuente.Style);
            ToolTip ToolTipPropiedades = new ToolTip();
            // The tooltip is built from the Tag copy, so it shows the real point size rather than
            // the 8-point preview.
            ToolTipPropiedades.SetToolTip(Button, "[" + F.FontFamily.Name + ", " + F.Style.ToString() + ", " + F.Size.ToString() + "]");

            Button.Tag = Tuple.Create(F, ToolTipPropiedades, Titulo);
        }


        /// <summary>
        /// This is wired to the suffix box's KeyPress in InitializeComponent. Limiting the
        /// characters keeps the derived layer and text style names to letters, digits and
        /// underscores.
        /// </summary>
        void TextBoxNombreKeyPress(object Object, KeyPressEventArgs KeyPressEventArgs)
        {
            // Only ASCII letters, digits, underscore, space and backspace get through; every other
            // key is swallowed.
            if (!((KeyPressEventArgs.KeyChar >= 'A' && KeyPressEventArgs.KeyChar <= 'Z') || (KeyPressEventArgs.KeyChar >= 'a' && KeyPressEventArgs.KeyChar <= 'z') || (KeyPressEventArgs.KeyChar >= '0' && KeyPressEventArgs.KeyChar <= '9') || (KeyPressEventArgs.KeyChar == (Char)Keys.Back) || (KeyPressEventArgs.KeyChar == '_') || (KeyPressEventArgs.KeyChar == ' '))) KeyPressEventArgs.Handled = true;
            // A space is turned into an underscore, so a typed space ends up as "_". For example,
            // "zona 1" becomes "zona_1".
            if (KeyPressEventArgs.KeyChar == Convert.ToChar(Keys.Space)) KeyPressEventArgs.KeyChar = '_';
            // Return is not in the allowed set, so it is swallowed above and works as pressing
            // Aceptar.
            if (KeyPressEventArgs.KeyChar == Convert.ToChar(Keys.Return)) ButtonAceptar.PerformClick();
        }
        /// <summary>
        /// This runs on every key release. It clears the red error marks and rebuilds the layer
        /// name from the suffix.
        /// </summary>
        void TextBoxNombreKeyUp(object Object, KeyEventArgs KeyEventArgs)
        {
            // This clears the red marks that ButtonAceptarReconocerClick sets when it rejects a
            // suffix.
            LabelSufijoCapas.ForeColor = Color.Black;
            TextBoxSufijoDeCapa.BackColor = Color.White;

            // .: Si se modifica el sufijo, actualizar el nombre de la capa :.
            if (TextBoxSufijoDeCapa.Text.Length > 0)
            {
                // .: Izquierda a Derecha :.
                TextBoxNombreDeCapa.Text = "HTPDU_NUBE_DE_ESTACIONES" + "_" + TextBoxSufijoDeCapa.Text;
                // This places the selection at the end of the layer name so the latest suffix
                // characters stay in view.
                TextBoxNombreDeCapa.Select(TextBoxNombreDeCapa.Text.Length - 1, TextBoxNombreDeCapa.Text.Length);

                // .: Si en las nubes de estaciones existe este sufijo :.
                foreach (NubeDeEstaciones LTD in Documento.NubesDeEstaciones.Values)
                {
                    // The match ignores case, so "Zona" and "zona" count as the same suffix.
                    if (LTD.Sufijo.ToLower().Equals(TextBoxSufijoDeCapa.Text.ToLower()))
                    {
                        // The first match stops the loop, so the image stays Incorrecto and the
                        // "available" state below is never reached.
                        PictureBoxAlerta.BackgroundImage = ZenviTo.Properties.Resources.Incorrecto;
                        ToolTipAlerta.SetToolTip(PictureBoxAlerta, "Sufijo no disponible.");
                        return;
                    }
                }

                // No existing cloud uses this suffix, so it is marked available.
                PictureBoxAlerta.BackgroundImage = ZenviTo.Properties.Resources.Correcto;
                ToolTipAlerta.SetToolTip(PictureBoxAlerta, "Sufijo disponible.");
            }
            else
            {
                // An empty suffix is always rejected, whatever clouds exist.
                PictureBoxAlerta.BackgroundImage = ZenviTo.Properties.Resources.Incorrecto;
                ToolTipAlerta.SetToolTip(PictureBoxAlerta, "Debe escribir un sufijo.");
                // An empty suffix resets the name to the bare prefix, with no trailing underscore.
                TextBoxNombreDeCapa.Text = "HTPDU_NUBE_DE_ESTACIONES";
            }
        }
        /// <summary>
        /// This is wired only to the Enter event of the read-only layer name box.
        /// </summary>
        private void TextBoxsEnter(object Object, EventArgs EventArgs)
        {
            // Focus is sent to the alert image so the read-only layer name box never holds the
            // caret.
            PictureBoxAlerta.Focus();
        }


        /// <summary>
        /// The master button sets all five rows to its new state at once.
        /// </summary>
        private void ButtonEncendidaCapaClick(object Object, EventArgs EventArgs)
        {
            // The designer Tag starts as the string "True", and Convert.ToBoolean reads it the
            // same way it reads the bool written later.
            bool Encendida = Convert.ToBoolean(ButtonEncendidaCapa.Tag);

            ButtonEncendidaCapa.Tag = !Encendida;
            // Encendida holds the state before the click, so the image shown is the opposite of
            // it.
            ButtonEncendidaCapa.Image = Encendida ? ZenviTo.Properties.Resources.Apagada : ZenviTo.Properties.Resources.Encendida;

            // Every row takes the master's new state, regardless of its own previous state.
            foreach (Button ButtonEncendida in ButtonEncendidas)
            {
                ButtonEncendida.Tag = !Encendida;
                ButtonEncendida.Image = Encendida ? ZenviTo.Properties.Resources.Apagada : ZenviTo.Properties.Resources.Encendida;
            }
        }
        /// <summary>
        /// This toggles one row and then keeps the master button consistent with the rows. For
        /// example, with all rows on, turning points off leaves the master on; turning every row
        /// off, one by one, switches the master off on the last click.
        /// </summary>
        private void ButtonEncendidaClick(object Object, EventArgs EventArgs)
        {
            // .: Propiedades :.
            Button ButtonEncendida = Object as Button;
            // Encendida is the state before the click. The row's new state is its opposite.
            bool Encendida = Convert.ToBoolean(ButtonEncendida.Tag);

            ButtonEncendida.Tag = !Encendida;
            ButtonEncendida.Image = Encendida ? ZenviTo.Properties.Resources.Apagada : ZenviTo.Properties.Resources.Encendida;

            // .: Apagar el botón principal :.
            bool Todaslasencendidasigualalprimero = false;
            // Inside this loop, the name ButtonEncendidaCapa means the loop variable, one of the
            // five row buttons, not the master field. After the loop the name refers to the master
            // again.
            foreach (Button ButtonEncendidaCapa in ButtonEncendidas)
            {
                // The clicked row is part of the array and always matches, so only the other four
                // rows can mark the set as mixed.
                bool ButtonEncendidaCapaEncendida = Convert.ToBoolean(ButtonEncendidaCapa.Tag);
                // This looks for any row whose state differs from the one just set. If none
                // differs, every row now matches the clicked row.
                if (ButtonEncendidaCapaEncendida != !Encendida)
                {
                    Todaslasencendidasigualalprimero = true;
                    break;
                }
            }

            // All rows agree, so the master button follows them: it turns on when all are on and
            // off when all are off.
            if (!Todaslasencendidasigualalprimero)
            {
                // Every row now holds !Encendida, so the master is set to that same value.
                ButtonEncendidaCapa.Tag = !Encendida;
                ButtonEncendidaCapa.Image = Encendida ? ZenviTo.Properties.Resources.Apagada : ZenviTo.Properties.Resources.Encendida;
            }
            else
            {
                // Rows are mixed. The master is only switched on here, never off, so it stays on
                // while at least one row is on.
                if (!Convert.ToBoolean(ButtonEncendidaCapa.Tag))
                {
                    ButtonEncendidaCapa.Tag = !Encendida;
                    ButtonEncendidaCapa.Image = Encendida ? ZenviTo.Properties.Resources.Apagada : ZenviTo.Properties.Resources.Encendida;
                }
            }
        }
        /// <summary>
        /// This is shared by all five color buttons and recolors whichever one was clicked.
        /// Cancelling the dialog leaves its color unchanged.
        /// </summary>
        private void ButtonColorClick(object Object, EventArgs EventArgs)
        {
            // .: Color Dialog :.
            Autodesk.AutoCAD.Windows.ColorDialog ColorDialog = new Autodesk.AutoCAD.Windows.ColorDialog();

            if (ColorDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                (Object as Button).BackColor = Color.FromArgb(ColorDialog.Color.ColorValue.A, ColorDialog.Color.ColorValue.R, ColorDialog.Color.ColorValue.G, ColorDialog.Color.ColorValue.B);
            }
        }
        private void ButtonFuenteClick(object Object, EventArgs EventArgs)
        {
            // The sender is always one of the two font buttons, wired in InitializeComponent.
            Button Button = Object as Button;

            Font Fuente = (Button.Tag as Tuple<Font, ToolTip, string>).Item1;
            ToolTip ToolTip = (Button.Tag as Tuple<Font, ToolTip, string>).Item2;
            string Titulo = (Button.Tag as Tuple<Font, ToolTip, string>).Item3;


            // The dialog opens preloaded with the font currently stored in this button's Tag.
            FormularioDeFuentes.Font = Fuente;

            // If the font dialog is cancelled, the Tag, button and tooltip stay as they were.
            if (FormularioDeFuentes.ShowDialog(Titulo) != DialogResult.OK) return;

            // A new Font is built so the Tag does not share the font instance held by
            // FormularioDeFuentes. That instance is reused for the other text button.
            Fuente = new Font(FormularioDeFuentes.Font.Name, FormularioDeFuentes.Font.Size, FormularioDeFuentes.Font.Style);

            // The preview keeps the full style, including underline and strikeout, unlike the bold
            // and italic only preview built in ModificarPropiedades.
            Button.Font = new Font(Fuente.Name, 8F, Fuente.Style);
            // The button shows the family name, while the tooltip shows family, style and full
            // size.
            Button.Text = Fuente.FontFamily.Name;

            ToolTip.SetToolTip(Button, "[" + Fuente.FontFamily.Name + ", " + Fuente.Style.ToString() + ", " + Fuente.Size.ToString() + "]");
            // The existing tooltip object is reused, so each button keeps a single ToolTip across
            // edits.
            Button.Tag = Tuple.Create(Fuente, ToolTip, Titulo);
        }
        /// <summary>
        /// This is shared by both linetype buttons. The dialog opens on the current id and hides
        /// ByBlock and ByLayer, so only a concrete linetype can be chosen.
        /// </summary>
        private void ButtonTipoDeLineaClick(object Object, EventArgs EventArgs)
        {
            // .: Properties :.
            Button Button = Object as Button;

            // .: Linetype :.
            ObjectId IDTipoDeLinea = (Button.Tag as Tuple<ObjectId, ToolTip>).Item1;
            ToolTip ToolTip = (Button.Tag as Tuple<ObjectId, ToolTip>).Item2;

            // .: Linetype Dialog :.
            Autodesk.AutoCAD.Windows.LinetypeDialog LinetypeDialog = new Autodesk.AutoCAD.Windows.LinetypeDialog()
            {
                Linetype = IDTipoDeLinea,
                IncludeByBlockByLayer = false,
            };

            // .: Show Dialog :.
            if (LinetypeDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // The transaction comes from the database of the chosen linetype and exists only
                // to read the record's name.
                using (Transaction Transaction = LinetypeDialog.Linetype.Database.TransactionManager.StartTransaction())
                {
                    IDTipoDeLinea = LinetypeDialog.Linetype;

                    // The record is opened only to read its name for the button and tooltip. The
                    // Tag keeps the dialog's ObjectId.
                    LinetypeTableRecord LinetypeTableRecord = Transaction.GetObject(new ObjectId(LinetypeDialog.Linetype.OldIdPtr), OpenMode.ForRead) as LinetypeTableRecord;
                    Button.Text = LinetypeTableRecord.Name;
                    ToolTip.SetToolTip(Button, LinetypeTableRecord.Name);
                    // The tooltip object from the old Tag is reused, as in ButtonFuenteClick.
                    Button.Tag = Tuple.Create(IDTipoDeLinea, ToolTip);
                }
            }
        }
        /// <summary>
        /// This is shared by both lineweight buttons. ByBlock and ByLayer are hidden, so the result
        /// is a concrete lineweight or a default value.
        /// </summary>
        private void ButtonGrosorDeLineaClick(object Object, EventArgs EventArgs)
        {
            // .: Properties :.
            Button Button = Object as Button;

            // .: LineWeight :.
            LineWeight GrosorDeLinea = (Button.Tag as Tuple<LineWeight, ToolTip>).Item1;
            ToolTip ToolTip = (Button.Tag as Tuple<LineWeight, ToolTip>).Item2;

            // .: LineWeight Dialog :.
            Autodesk.AutoCAD.Windows.LineWeightDialog LineWeightDialog = new Autodesk.AutoCAD.Windows.LineWeightDialog()
            {
                LineWeight = GrosorDeLinea,
                IncludeByBlockByLayer = false,
            };

            // .: Show Dialog :.
            if (LineWeightDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                GrosorDeLinea = LineWeightDialog.LineWeight;
                // The button and tooltip show the enum name of the chosen weight.
                Button.Text = LineWeightDialog.LineWeight.ToString();

                ToolTip.SetToolTip(Button, LineWeightDialog.LineWeight.ToString());
                // The Tag is rebuilt in the Tuple<LineWeight, ToolTip> shape the getters cast to.
                Button.Tag = Tuple.Create(GrosorDeLinea, ToolTip);
            }
        }

        /// <summary>
        /// The empty and duplicate checks run again at Aceptar, because the alert image may be
        /// stale, for example after text was pasted without a key release. The dialog never returns
        /// OK with an empty or taken suffix.
        /// </summary>
        private void ButtonAceptarReconocerClick(object Objeto, EventArgs EventArgs)
        {

            // On an empty suffix the dialog stays open, focus returns to the box, and the label
            // turns red.
            if (TextBoxSufijoDeCapa.Text.Length == 0)
            {
                PictureBoxAlerta.BackgroundImage = ZenviTo.Properties.Resources.Incorrecto;
                ToolTipAlerta.SetToolTip(PictureBoxAlerta, "Debe escribir un sufijo.");
                LabelSufijoCapas.ForeColor = Color.Red;
                TextBoxSufijoDeCapa.Focus();
            }
            else
            {
                // .: Si en las nubes de estaciones existe este sufijo :.
                foreach (NubeDeEstaciones LTD in Documento.NubesDeEstaciones.Values)
                {
                    // This is the same case-insensitive comparison used in TextBoxNombreKeyUp, so
                    // both checks agree on which suffixes are taken.
                    if (LTD.Sufijo.ToLower().Equals(TextBoxSufijoDeCapa.Text.ToLower()))
                    {
                        PictureBoxAlerta.BackgroundImage = ZenviTo.Properties.Resources.Incorrecto;
                        ToolTipAlerta.SetToolTip(PictureBoxAlerta, "Sufijo no disponible.");
                        LabelSufijoCapas.ForeColor = Color.Red;
                        TextBoxSufijoDeCapa.Focus();
                        return;
                    }
                }

                // Setting DialogResult before Close lets the caller tell acceptance apart from
                // Cancel, which returns DialogResult.Cancel.
                DialogResult = DialogResult.OK;
                // Closing with OK hands the current control values to the caller, which reads them
                // through the properties.
                Close();
            }
        }
        /// <summary>
        /// Changes are written straight to the existing cloud's layer, styles and text styles, in
        /// that order, before the dialog closes.
        /// </summary>
        private void ButtonAceptarModificarClick(object Objeto, EventArgs EventArgs)
        {
            // .: Setear Propiedades de la Capa :.
            NubeDeEstaciones.Capa.Actualizar(Convert.ToBoolean(ButtonEncendidaCapa.Tag));

            // .: Setear Propiedades de los Estilos :.
            NubeDeEstaciones.EstiloDePuntos.Actualizar(Convert.ToBoolean(ButtonEncendidaCapaDePuntos.Tag), ButtonColorCapaDePuntos.BackColor, Convert.ToInt32(NumericUpDownTranspCapaDePuntos.Value));
            // The names and codes rows update only visibility, color and transparency. They have
            // no linetype or lineweight controls.
            NubeDeEstaciones.EstiloDeNombres.Actualizar(Convert.ToBoolean(ButtonEncendidaCapaDeNombres.Tag), ButtonColorCapaDeNombres.BackColor, Convert.ToInt32(NumericUpDownTranspCapaDeNombres.Value));
            NubeDeEstaciones.EstiloDeClaves.Actualizar(Convert.ToBoolean(ButtonEncendidaCapaDeClaves.Tag), ButtonColorCapaDeClaves.BackColor, Convert.ToInt32(NumericUpDownTranspCapaDeClaves.Value));
            // The linetype and lineweight come from the button Tags, which Modificar set before
            // the form was shown.
            NubeDeEstaciones.EstiloDeTriangulacion.Actualizar(Convert.ToBoolean(ButtonEncendidaCapaDeTriangulacion.Tag), ButtonColorCapaDeTriangulacion.BackColor, Convert.ToInt32(NumericUpDownTranspCapaDeTriangulacion.Value), (ButtonTipoLineaCapaDeTriangulacion.Tag as Tuple<ObjectId, ToolTip>).Item1, (ButtonGrosorLineaCapaDeTriangulacion.Tag as Tuple<LineWeight, ToolTip>).Item1);
            NubeDeEstaciones.EstiloDePoligonos.Actualizar(Convert.ToBoolean(ButtonEncendidaCapaDePoligonos.Tag), ButtonColorCapaDePoligonos.BackColor, Convert.ToInt32(NumericUpDownTranspCapaDePoligonos.Value), (ButtonTipoLineaCapaDePoligonos.Tag as Tuple<ObjectId, ToolTip>).Item1, (ButtonGrosorLineaCapaDePoligonos.Tag as Tuple<LineWeight, ToolTip>).Item1);

            // .: Setear Propiedades de los EstilosDeTexto :.
            NubeDeEstaciones.EstiloDeTextoDeNombres.Actualizar((ButtonFuenteCapaDeNombres.Tag as Tuple<Font, ToolTip, string>).Item1);
            // The Font passed here is the separate copy held in the Tag, not the 8-point preview
            // font on the button.
            NubeDeEstaciones.EstiloDeTextoDeClaves.Actualizar((ButtonFuenteCapaDeClaves.Tag as Tuple<Font, ToolTip, string>).Item1);

            // .: Cerrar Formulario :.
            DialogResult = DialogResult.OK;
            // OK reports that the cloud has already been changed in place.
            Close();
        }


        /// <summary>
        /// This builds the fixed 900 by 345 window, the top suffix group, and the six-row,
        /// nine-column grid of style rows. Distance and angle sit on the triangulation row. Click
        /// handlers are wired for every row button, but Aceptar gets its handler only from
        /// Reconocer or Modificar. Cancelar carries DialogResult.Cancel, so clicking it closes the
        /// form with Cancel without running any handler.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormularioParaDiseñoDeNubeDeEstaciones));
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.ButtonGrosorLineaCapaDeTriangulacion = new System.Windows.Forms.Button();
            this.ButtonEncendidaCapaDePuntos = new System.Windows.Forms.Button();
            this.ButtonEncendidaCapaDeNombres = new System.Windows.Forms.Button();
            this.ButtonEncendidaCapaDeClaves = new System.Windows.Forms.Button();
            this.ButtonColorCapaDePuntos = new System.Windows.Forms.Button();
            this.ButtonColorCapaDeNombres = new System.Windows.Forms.Button();
            this.ButtonColorCapaDeClaves = new System.Windows.Forms.Button();
            this.NumericUpDownTranspCapaDePuntos = new System.Windows.Forms.NumericUpDown();
            this.NumericUpDownTranspCapaDeNombres = new System.Windows.Forms.NumericUpDown();
            this.NumericUpDownTranspCapaDeClaves = new System.Windows.Forms.NumericUpDown();
            this.ButtonFuenteCapaDeClaves = new System.Windows.Forms.Button();
            this.ButtonFuenteCapaDeNombres = new System.Windows.Forms.Button();
            this.ButtonEncendidaCapaDeTriangulacion = new System.Windows.Forms.Button();
            this.ButtonColorCapaDeTriangulacion = new System.Windows.Forms.Button();
            this.NumericUpDownTranspCapaDeTriangulacion = new System.Windows.Forms.NumericUpDown();
            this.ButtonTipoLineaCapaDeTriangulacion = new System.Windows.Forms.Button();
            this.NumericUpDownTranspCapaDePoligonos = new System.Windows.Forms.NumericUpDown();
            this.ButtonTipoLineaCapaDePoligonos = new System.Windows.Forms.Button();
            this.ButtonGrosorLineaCapaDePoligonos = new System.Windows.Forms.Button();
            this.ButtonColorCapaDePoligonos = new System.Windows.Forms.Button();
            this.ButtonEncendidaCapaDePoligonos = new System.Windows.Forms.Button();
            this.NumericUpDownDistanciaMaxima = new System.Windows.Forms.NumericUpDown();
            this.NumericUpDownAnguloMinimo = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.ButtonAceptar = new System.Windows.Forms.Button();
            this.ButtonCancelar = new System.Windows.Forms.Button();
            this.GroupBox = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
            this.ButtonEncendidaCapa = new System.Windows.Forms.Button();
            this.PictureBoxAlerta = new System.Windows.Forms.PictureBox();
            this.TextBoxSufijoDeCapa = new System.Windows.Forms.TextBox();
            this.LabelSufijoCapas = new System.Windows.Forms.Label();
            this.TextBoxNombreDeCapa = new System.Windows.Forms.TextBox();
            this.LabelNombreProyecto = new System.Windows.Forms.Label();
            this.CheckBoxConservarCambiosDeUsuario = new System.Windows.Forms.CheckBox();
            this.PictureBoxLogo = new System.Windows.Forms.PictureBox();
            this.groupBox3.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.NumericUpDownTranspCapaDePuntos)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NumericUpDownTranspCapaDeNombres)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NumericUpDownTranspCapaDeClaves)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NumericUpDownTranspCapaDeTriangulacion)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NumericUpDownTranspCapaDePoligonos)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NumericUpDownDistanciaMaxima)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NumericUpDownAnguloMinimo)).BeginInit();
            this.GroupBox.SuspendLayout();
            this.tableLayoutPanel4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PictureBoxAlerta)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PictureBoxLogo)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.tableLayoutPanel3);
            this.groupBox3.Location = new System.Drawing.Point(7, 63);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(865, 192);
            this.groupBox3.TabIndex = 3;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Características";
            // 
            // tableLayoutPanel3
            // 
            this.tableLayoutPanel3.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Single;
            this.tableLayoutPanel3.ColumnCount = 9;
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 135F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 60F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 60F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33334F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33334F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 70F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 70F));
            this.tableLayoutPanel3.Controls.Add(this.ButtonGrosorLineaCapaDeTriangulacion, 6, 4);
            this.tableLayoutPanel3.Controls.Add(this.ButtonEncendidaCapaDePuntos, 1, 1);
            this.tableLayoutPanel3.Controls.Add(this.ButtonEncendidaCapaDeNombres, 1, 2);
            this.tableLayoutPanel3.Controls.Add(this.ButtonEncendidaCapaDeClaves, 1, 3);
            this.tableLayoutPanel3.Controls.Add(this.ButtonColorCapaDePuntos, 2, 1);
            this.tableLayoutPanel3.Controls.Add(this.ButtonColorCapaDeNombres, 2, 2);
            this.tableLayoutPanel3.Controls.Add(this.ButtonColorCapaDeClaves, 2, 3);
            this.tableLayoutPanel3.Controls.Add(this.NumericUpDownTranspCapaDePuntos, 3, 1);
            this.tableLayoutPanel3.Controls.Add(this.NumericUpDownTranspCapaDeNombres, 3, 2);
            this.tableLayoutPanel3.Controls.Add(this.NumericUpDownTranspCapaDeClaves, 3, 3);
            this.tableLayoutPanel3.Controls.Add(this.ButtonFuenteCapaDeClaves, 4, 3);
            this.tableLayoutPanel3.Controls.Add(this.ButtonFuenteCapaDeNombres, 4, 2);
            this.tableLayoutPanel3.Controls.Add(this.ButtonEncendidaCapaDeTriangulacion, 1, 4);
            this.tableLayoutPanel3.Controls.Add(this.ButtonColorCapaDeTriangulacion, 2, 4);
            this.tableLayoutPanel3.Controls.Add(this.NumericUpDownTranspCapaDeTriangulacion, 3, 4);
            this.tableLayoutPanel3.Controls.Add(this.ButtonTipoLineaCapaDeTriangulacion, 5, 4);
            this.tableLayoutPanel3.Controls.Add(this.NumericUpDownTranspCapaDePoligonos, 3, 5);
            this.tableLayoutPanel3.Controls.Add(this.ButtonTipoLineaCapaDePoligonos, 5, 5);
            this.tableLayoutPanel3.Controls.Add(this.ButtonGrosorLineaCapaDePoligonos, 6, 5);
            this.tableLayoutPanel3.Controls.Add(this.ButtonColorCapaDePoligonos, 2, 5);
            this.tableLayoutPanel3.Controls.Add(this.ButtonEncendidaCapaDePoligonos, 1, 5);
            this.tableLayoutPanel3.Controls.Add(this.NumericUpDownDistanciaMaxima, 7, 4);
            this.tableLayoutPanel3.Controls.Add(this.NumericUpDownAnguloMinimo, 8, 4);
            this.tableLayoutPanel3.Controls.Add(this.label1, 0, 0);
            this.tableLayoutPanel3.Controls.Add(this.label2, 1, 0);
            this.tableLayoutPanel3.Controls.Add(this.label3, 2, 0);
            this.tableLayoutPanel3.Controls.Add(this.label4, 3, 0);
            this.tableLayoutPanel3.Controls.Add(this.label5, 4, 0);
            this.tableLayoutPanel3.Controls.Add(this.label6, 5, 0);
            this.tableLayoutPanel3.Controls.Add(this.label7, 6, 0);
            this.tableLayoutPanel3.Controls.Add(this.label8, 7, 0);
            this.tableLayoutPanel3.Controls.Add(this.label9, 8, 0);
            this.tableLayoutPanel3.Controls.Add(this.label10, 0, 1);
            this.tableLayoutPanel3.Controls.Add(this.label11, 0, 2);
            this.tableLayoutPanel3.Controls.Add(this.label12, 0, 3);
            this.tableLayoutPanel3.Controls.Add(this.label13, 0, 4);
            this.tableLayoutPanel3.Controls.Add(this.label14, 0, 5);
            this.tableLayoutPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel3.Location = new System.Drawing.Point(3, 17);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            this.tableLayoutPanel3.RowCount = 6;
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.tableLayoutPanel3.Size = new System.Drawing.Size(859, 172);
            this.tableLayoutPanel3.TabIndex = 0;
            // 
            // ButtonGrosorLineaCapaDeTriangulacion
            // 
            this.ButtonGrosorLineaCapaDeTriangulacion.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ButtonGrosorLineaCapaDeTriangulacion.Location = new System.Drawing.Point(578, 115);
            this.ButtonGrosorLineaCapaDeTriangulacion.Margin = new System.Windows.Forms.Padding(0);
            this.ButtonGrosorLineaCapaDeTriangulacion.Name = "ButtonGrosorLineaCapaDeTriangulacion";
            this.ButtonGrosorLineaCapaDeTriangulacion.Size = new System.Drawing.Size(137, 27);
            this.ButtonGrosorLineaCapaDeTriangulacion.TabIndex = 33;
            this.ButtonGrosorLineaCapaDeTriangulacion.Text = "ByLineWeightDefault";
            this.ButtonGrosorLineaCapaDeTriangulacion.UseVisualStyleBackColor = true;
            this.ButtonGrosorLineaCapaDeTriangulacion.Click += new System.EventHandler(this.ButtonGrosorDeLineaClick);
            // 
            // ButtonEncendidaCapaDePuntos
            // 
            this.ButtonEncendidaCapaDePuntos.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ButtonEncendidaCapaDePuntos.Image = global::ZenviTo.Properties.Resources.Encendida;
            this.ButtonEncendidaCapaDePuntos.Location = new System.Drawing.Point(137, 31);
            this.ButtonEncendidaCapaDePuntos.Margin = new System.Windows.Forms.Padding(0);
            this.ButtonEncendidaCapaDePuntos.Name = "ButtonEncendidaCapaDePuntos";
            this.ButtonEncendidaCapaDePuntos.Size = new System.Drawing.Size(40, 27);
            this.ButtonEncendidaCapaDePuntos.TabIndex = 10;
            this.ButtonEncendidaCapaDePuntos.Tag = "True";
            this.ButtonEncendidaCapaDePuntos.UseVisualStyleBackColor = true;
            this.ButtonEncendidaCapaDePuntos.Click += new System.EventHandler(this.ButtonEncendidaClick);
            // 
            // ButtonEncendidaCapaDeNombres
            // 
            this.ButtonEncendidaCapaDeNombres.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ButtonEncendidaCapaDeNombres.Image = ((System.Drawing.Image)(resources.GetObject("ButtonEncendidaCapaDeNombres.Image")));
            this.ButtonEncendidaCapaDeNombres.Location = new System.Drawing.Point(137, 59);
            this.ButtonEncendidaCapaDeNombres.Margin = new System.Windows.Forms.Padding(0);
            this.ButtonEncendidaCapaDeNombres.Name = "ButtonEncendidaCapaDeNombres";
            this.ButtonEncendidaCapaDeNombres.Size = new System.Drawing.Size(40, 27);
            this.ButtonEncendidaCapaDeNombres.TabIndex = 11;
            this.ButtonEncendidaCapaDeNombres.Tag = "True";
            this.ButtonEncendidaCapaDeNombres.UseVisualStyleBackColor = true;
            this.ButtonEncendidaCapaDeNombres.Click += new System.EventHandler(this.ButtonEncendidaClick);
            // 
            // ButtonEncendidaCapaDeClaves
            // 
            this.ButtonEncendidaCapaDeClaves.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ButtonEncendidaCapaDeClaves.Image = ((System.Drawing.Image)(resources.GetObject("ButtonEncendidaCapaDeClaves.Image")));
            this.ButtonEncendidaCapaDeClaves.Location = new System.Drawing.Point(137, 87);
            this.ButtonEncendidaCapaDeClaves.Margin = new System.Windows.Forms.Padding(0);
            this.ButtonEncendidaCapaDeClaves.Name = "ButtonEncendidaCapaDeClaves";
            this.ButtonEncendidaCapaDeClaves.Size = new System.Drawing.Size(40, 27);
            this.ButtonEncendidaCapaDeClaves.TabIndex = 12;
            this.ButtonEncendidaCapaDeClaves.Tag = "True";
            this.ButtonEncendidaCapaDeClaves.UseVisualStyleBackColor = true;
            this.ButtonEncendidaCapaDeClaves.Click += new System.EventHandler(this.ButtonEncendidaClick);
            // 
            // ButtonColorCapaDePuntos
            // 
            this.ButtonColorCapaDePuntos.BackColor = System.Drawing.Color.Red;
            this.ButtonColorCapaDePuntos.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ButtonColorCapaDePuntos.Location = new System.Drawing.Point(178, 31);
            this.ButtonColorCapaDePuntos.Margin = new System.Windows.Forms.Padding(0);
            this.ButtonColorCapaDePuntos.Name = "ButtonColorCapaDePuntos";
            this.ButtonColorCapaDePuntos.Size = new System.Drawing.Size(60, 27);
            this.ButtonColorCapaDePuntos.TabIndex = 13;
            this.ButtonColorCapaDePuntos.UseVisualStyleBackColor = false;
            this.ButtonColorCapaDePuntos.Click += new System.EventHandler(this.ButtonColorClick);
            // 
            // ButtonColorCapaDeNombres
            // 
            this.ButtonColorCapaDeNombres.BackColor = System.Drawing.Color.Yellow;
            this.ButtonColorCapaDeNombres.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ButtonColorCapaDeNombres.Location = new System.Drawing.Point(178, 59);
            this.ButtonColorCapaDeNombres.Margin = new System.Windows.Forms.Padding(0);
            this.ButtonColorCapaDeNombres.Name = "ButtonColorCapaDeNombres";
            this.ButtonColorCapaDeNombres.Size = new System.Drawing.Size(60, 27);
            this.ButtonColorCapaDeNombres.TabIndex = 14;
            this.ButtonColorCapaDeNombres.UseVisualStyleBackColor = false;
            this.ButtonColorCapaDeNombres.Click += new System.EventHandler(this.ButtonColorClick);
            // 
            // ButtonColorCapaDeClaves
            // 
            this.ButtonColorCapaDeClaves.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(192)))), ((int)(((byte)(0)))));
            this.ButtonColorCapaDeClaves.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ButtonColorCapaDeClaves.Location = new System.Drawing.Point(178, 87);
            this.ButtonColorCapaDeClaves.Margin = new System.Windows.Forms.Padding(0);
            this.ButtonColorCapaDeClaves.Name = "ButtonColorCapaDeClaves";
            this.ButtonColorCapaDeClaves.Size = new System.Drawing.Size(60, 27);
            this.ButtonColorCapaDeClaves.TabIndex = 15;
            this.ButtonColorCapaDeClaves.UseVisualStyleBackColor = false;
            this.ButtonColorCapaDeClaves.Click += new System.EventHandler(this.ButtonColorClick);
            // 
            // NumericUpDownTranspCapaDePuntos
            // 
            this.NumericUpDownTranspCapaDePuntos.Dock = System.Windows.Forms.DockStyle.Fill;
            this.NumericUpDownTranspCapaDePuntos.Location = new System.Drawing.Point(242, 34);
            this.NumericUpDownTranspCapaDePuntos.Maximum = new decimal(new int[] {
            90,
            0,
            0,
            0});
            this.NumericUpDownTranspCapaDePuntos.Name = "NumericUpDownTranspCapaDePuntos";
            this.NumericUpDownTranspCapaDePuntos.Size = new System.Drawing.Size(54, 21);
            this.NumericUpDownTranspCapaDePuntos.TabIndex = 16;
            // 
            // NumericUpDownTranspCapaDeNombres
            // 
            this.NumericUpDownTranspCapaDeNombres.Dock = System.Windows.Forms.DockStyle.Fill;
            this.NumericUpDownTranspCapaDeNombres.Location = new System.Drawing.Point(242, 62);
            this.NumericUpDownTranspCapaDeNombres.Maximum = new decimal(new int[] {
            90,
            0,
            0,
            0});
            this.NumericUpDownTranspCapaDeNombres.Name = "NumericUpDownTranspCapaDeNombres";
            this.NumericUpDownTranspCapaDeNombres.Size = new System.Drawing.Size(54, 21);
            this.NumericUpDownTranspCapaDeNombres.TabIndex = 17;
            // 
            // NumericUpDownTranspCapaDeClaves
            // 
            this.NumericUpDownTranspCapaDeClaves.Dock = System.Windows.Forms.DockStyle.Fill;
            this.NumericUpDownTranspCapaDeClaves.Location = new System.Drawing.Point(242, 90);
            this.NumericUpDownTranspCapaDeClaves.Maximum = new decimal(new int[] {
            90,
            0,
            0,
            0});
            this.NumericUpDownTranspCapaDeClaves.Name = "NumericUpDownTranspCapaDeClaves";
            this.NumericUpDownTranspCapaDeClaves.Size = new System.Drawing.Size(54, 21);
            this.NumericUpDownTranspCapaDeClaves.TabIndex = 18;
            // 
            // ButtonFuenteCapaDeClaves
            // 
            this.ButtonFuenteCapaDeClaves.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ButtonFuenteCapaDeClaves.Location = new System.Drawing.Point(300, 87);
            this.ButtonFuenteCapaDeClaves.Margin = new System.Windows.Forms.Padding(0);
            this.ButtonFuenteCapaDeClaves.Name = "ButtonFuenteCapaDeClaves";
            this.ButtonFuenteCapaDeClaves.Size = new System.Drawing.Size(138, 27);
            this.ButtonFuenteCapaDeClaves.TabIndex = 21;
            this.ButtonFuenteCapaDeClaves.Text = "Arial Narrow";
            this.ButtonFuenteCapaDeClaves.UseVisualStyleBackColor = true;
            this.ButtonFuenteCapaDeClaves.Click += new System.EventHandler(this.ButtonFuenteClick);
            // 
            // ButtonFuenteCapaDeNombres
            // 
            this.ButtonFuenteCapaDeNombres.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ButtonFuenteCapaDeNombres.Location = new System.Drawing.Point(300, 59);
            this.ButtonFuenteCapaDeNombres.Margin = new System.Windows.Forms.Padding(0);
            this.ButtonFuenteCapaDeNombres.Name = "ButtonFuenteCapaDeNombres";
            this.ButtonFuenteCapaDeNombres.Size = new System.Drawing.Size(138, 27);
            this.ButtonFuenteCapaDeNombres.TabIndex = 20;
            this.ButtonFuenteCapaDeNombres.Text = "Arial Narrow";
            this.ButtonFuenteCapaDeNombres.UseVisualStyleBackColor = true;
            this.ButtonFuenteCapaDeNombres.Click += new System.EventHandler(this.ButtonFuenteClick);
            // 
            // ButtonEncendidaCapaDeTriangulacion
            // 
            this.ButtonEncendidaCapaDeTriangulacion.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ButtonEncendidaCapaDeTriangulacion.Image = global::ZenviTo.Properties.Resources.Apagada;
            this.ButtonEncendidaCapaDeTriangulacion.Location = new System.Drawing.Point(137, 115);
            this.ButtonEncendidaCapaDeTriangulacion.Margin = new System.Windows.Forms.Padding(0);
            this.ButtonEncendidaCapaDeTriangulacion.Name = "ButtonEncendidaCapaDeTriangulacion";
            this.ButtonEncendidaCapaDeTriangulacion.Size = new System.Drawing.Size(40, 27);
            this.ButtonEncendidaCapaDeTriangulacion.TabIndex = 29;
            this.ButtonEncendidaCapaDeTriangulacion.Tag = "False";
            this.ButtonEncendidaCapaDeTriangulacion.UseVisualStyleBackColor = true;
            this.ButtonEncendidaCapaDeTriangulacion.Click += new System.EventHandler(this.ButtonEncendidaClick);
            // 
            // ButtonColorCapaDeTriangulacion
            // 
            this.ButtonColorCapaDeTriangulacion.BackColor = System.Drawing.Color.Yellow;
            this.ButtonColorCapaDeTriangulacion.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ButtonColorCapaDeTriangulacion.Location = new System.Drawing.Point(178, 115);
            this.ButtonColorCapaDeTriangulacion.Margin = new System.Windows.Forms.Padding(0);
            this.ButtonColorCapaDeTriangulacion.Name = "ButtonColorCapaDeTriangulacion";
            this.ButtonColorCapaDeTriangulacion.Size = new System.Drawing.Size(60, 27);
            this.ButtonColorCapaDeTriangulacion.TabIndex = 30;
            this.ButtonColorCapaDeTriangulacion.UseVisualStyleBackColor = false;
            this.ButtonColorCapaDeTriangulacion.Click += new System.EventHandler(this.ButtonColorClick);
            // 
            // NumericUpDownTranspCapaDeTriangulacion
            // 
            this.NumericUpDownTranspCapaDeTriangulacion.Dock = System.Windows.Forms.DockStyle.Fill;
            this.NumericUpDownTranspCapaDeTriangulacion.Location = new System.Drawing.Point(242, 118);
            this.NumericUpDownTranspCapaDeTriangulacion.Maximum = new decimal(new int[] {
            90,
            0,
            0,
            0});
            this.NumericUpDownTranspCapaDeTriangulacion.Name = "NumericUpDownTranspCapaDeTriangulacion";
            this.NumericUpDownTranspCapaDeTriangulacion.Size = new System.Drawing.Size(54, 21);
            this.NumericUpDownTranspCapaDeTriangulacion.TabIndex = 31;
            // 
            // ButtonTipoLineaCapaDeTriangulacion
            // 
            this.ButtonTipoLineaCapaDeTriangulacion.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ButtonTipoLineaCapaDeTriangulacion.Location = new System.Drawing.Point(439, 115);
            this.ButtonTipoLineaCapaDeTriangulacion.Margin = new System.Windows.Forms.Padding(0);
            this.ButtonTipoLineaCapaDeTriangulacion.Name = "ButtonTipoLineaCapaDeTriangulacion";
            this.ButtonTipoLineaCapaDeTriangulacion.Size = new System.Drawing.Size(138, 27);
            this.ButtonTipoLineaCapaDeTriangulacion.TabIndex = 32;
            this.ButtonTipoLineaCapaDeTriangulacion.Text = "Continuous";
            this.ButtonTipoLineaCapaDeTriangulacion.UseVisualStyleBackColor = true;
            this.ButtonTipoLineaCapaDeTriangulacion.Click += new System.EventHandler(this.ButtonTipoDeLineaClick);
            // 
            // NumericUpDownTranspCapaDePoligonos
            // 
            this.NumericUpDownTranspCapaDePoligonos.Dock = System.Windows.Forms.DockStyle.Fill;
            this.NumericUpDownTranspCapaDePoligonos.Location = new System.Drawing.Point(242, 146);
            this.NumericUpDownTranspCapaDePoligonos.Maximum = new decimal(new int[] {
            90,
            0,
            0,
            0});
            this.NumericUpDownTranspCapaDePoligonos.Name = "NumericUpDownTranspCapaDePoligonos";
            this.NumericUpDownTranspCapaDePoligonos.Size = new System.Drawing.Size(54, 21);
            this.NumericUpDownTranspCapaDePoligonos.TabIndex = 37;
            // 
            // ButtonTipoLineaCapaDePoligonos
            // 
            this.ButtonTipoLineaCapaDePoligonos.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ButtonTipoLineaCapaDePoligonos.Location = new System.Drawing.Point(439, 143);
            this.ButtonTipoLineaCapaDePoligonos.Margin = new System.Windows.Forms.Padding(0);
            this.ButtonTipoLineaCapaDePoligonos.Name = "ButtonTipoLineaCapaDePoligonos";
            this.ButtonTipoLineaCapaDePoligonos.Size = new System.Drawing.Size(138, 28);
            this.ButtonTipoLineaCapaDePoligonos.TabIndex = 38;
            this.ButtonTipoLineaCapaDePoligonos.Text = "Continuous";
            this.ButtonTipoLineaCapaDePoligonos.UseVisualStyleBackColor = true;
            this.ButtonTipoLineaCapaDePoligonos.Click += new System.EventHandler(this.ButtonTipoDeLineaClick);
            // 
            // ButtonGrosorLineaCapaDePoligonos
            // 
            this.ButtonGrosorLineaCapaDePoligonos.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ButtonGrosorLineaCapaDePoligonos.Location = new System.Drawing.Point(578, 143);
            this.ButtonGrosorLineaCapaDePoligonos.Margin = new System.Windows.Forms.Padding(0);
            this.ButtonGrosorLineaCapaDePoligonos.Name = "ButtonGrosorLineaCapaDePoligonos";
            this.ButtonGrosorLineaCapaDePoligonos.Size = new System.Drawing.Size(137, 28);
            this.ButtonGrosorLineaCapaDePoligonos.TabIndex = 39;
            this.ButtonGrosorLineaCapaDePoligonos.Text = "ByLineWeightDefault";
            this.ButtonGrosorLineaCapaDePoligonos.UseVisualStyleBackColor = true;
            this.ButtonGrosorLineaCapaDePoligonos.Click += new System.EventHandler(this.ButtonGrosorDeLineaClick);
            // 
            // ButtonColorCapaDePoligonos
            // 
            this.ButtonColorCapaDePoligonos.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(192)))), ((int)(((byte)(0)))));
            this.ButtonColorCapaDePoligonos.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ButtonColorCapaDePoligonos.Location = new System.Drawing.Point(178, 143);
            this.ButtonColorCapaDePoligonos.Margin = new System.Windows.Forms.Padding(0);
            this.ButtonColorCapaDePoligonos.Name = "ButtonColorCapaDePoligonos";
            this.ButtonColorCapaDePoligonos.Size = new System.Drawing.Size(60, 28);
            this.ButtonColorCapaDePoligonos.TabIndex = 36;
            this.ButtonColorCapaDePoligonos.UseVisualStyleBackColor = false;
            this.ButtonColorCapaDePoligonos.Click += new System.EventHandler(this.ButtonColorClick);
            // 
            // ButtonEncendidaCapaDePoligonos
            // 
            this.ButtonEncendidaCapaDePoligonos.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ButtonEncendidaCapaDePoligonos.Image = global::ZenviTo.Properties.Resources.Encendida;
            this.ButtonEncendidaCapaDePoligonos.Location = new System.Drawing.Point(137, 143);
            this.ButtonEncendidaCapaDePoligonos.Margin = new System.Windows.Forms.Padding(0);
            this.ButtonEncendidaCapaDePoligonos.Name = "ButtonEncendidaCapaDePoligonos";
            this.ButtonEncendidaCapaDePoligonos.Size = new System.Drawing.Size(40, 28);
            this.ButtonEncendidaCapaDePoligonos.TabIndex = 35;
            this.ButtonEncendidaCapaDePoligonos.Tag = "True";
            this.ButtonEncendidaCapaDePoligonos.UseVisualStyleBackColor = true;
            this.ButtonEncendidaCapaDePoligonos.Click += new System.EventHandler(this.ButtonEncendidaClick);
            // 
            // NumericUpDownDistanciaMaxima
            // 
            this.NumericUpDownDistanciaMaxima.Dock = System.Windows.Forms.DockStyle.Fill;
            this.NumericUpDownDistanciaMaxima.Location = new System.Drawing.Point(719, 118);
            this.NumericUpDownDistanciaMaxima.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.NumericUpDownDistanciaMaxima.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.NumericUpDownDistanciaMaxima.Name = "NumericUpDownDistanciaMaxima";
            this.NumericUpDownDistanciaMaxima.Size = new System.Drawing.Size(64, 21);
            this.NumericUpDownDistanciaMaxima.TabIndex = 42;
            this.NumericUpDownDistanciaMaxima.Value = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            // 
            // NumericUpDownAnguloMinimo
            // 
            this.NumericUpDownAnguloMinimo.DecimalPlaces = 2;
            this.NumericUpDownAnguloMinimo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.NumericUpDownAnguloMinimo.Location = new System.Drawing.Point(790, 118);
            this.NumericUpDownAnguloMinimo.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.NumericUpDownAnguloMinimo.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.NumericUpDownAnguloMinimo.Name = "NumericUpDownAnguloMinimo";
            this.NumericUpDownAnguloMinimo.Size = new System.Drawing.Size(65, 21);
            this.NumericUpDownAnguloMinimo.TabIndex = 43;
            this.NumericUpDownAnguloMinimo.Value = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.label1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.label1.Location = new System.Drawing.Point(1, 1);
            this.label1.Margin = new System.Windows.Forms.Padding(0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(135, 29);
            this.label1.TabIndex = 44;
            this.label1.Text = "Nube de Estaciones";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.WhiteSmoke;
            this.label2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.label2.Location = new System.Drawing.Point(137, 1);
            this.label2.Margin = new System.Windows.Forms.Padding(0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(40, 29);
            this.label2.TabIndex = 45;
            this.label2.Text = "Act.";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.BackColor = System.Drawing.Color.WhiteSmoke;
            this.label3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.label3.Location = new System.Drawing.Point(178, 1);
            this.label3.Margin = new System.Windows.Forms.Padding(0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(60, 29);
            this.label3.TabIndex = 46;
            this.label3.Text = "Color";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.BackColor = System.Drawing.Color.WhiteSmoke;
            this.label4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label4.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.label4.Location = new System.Drawing.Point(239, 1);
            this.label4.Margin = new System.Windows.Forms.Padding(0);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(60, 29);
            this.label4.TabIndex = 47;
            this.label4.Text = "Transp.";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.BackColor = System.Drawing.Color.WhiteSmoke;
            this.label5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label5.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.label5.Location = new System.Drawing.Point(300, 1);
            this.label5.Margin = new System.Windows.Forms.Padding(0);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(138, 29);
            this.label5.TabIndex = 48;
            this.label5.Text = "Fuente";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.BackColor = System.Drawing.Color.WhiteSmoke;
            this.label6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label6.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.label6.Location = new System.Drawing.Point(439, 1);
            this.label6.Margin = new System.Windows.Forms.Padding(0);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(138, 29);
            this.label6.TabIndex = 49;
            this.label6.Text = "Tipo";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.BackColor = System.Drawing.Color.WhiteSmoke;
            this.label7.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label7.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.label7.Location = new System.Drawing.Point(578, 1);
            this.label7.Margin = new System.Windows.Forms.Padding(0);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(137, 29);
            this.label7.TabIndex = 50;
            this.label7.Text = "Grosor";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.BackColor = System.Drawing.Color.WhiteSmoke;
            this.label8.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label8.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.label8.Location = new System.Drawing.Point(716, 1);
            this.label8.Margin = new System.Windows.Forms.Padding(0);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(70, 29);
            this.label8.TabIndex = 51;
            this.label8.Text = "Dist. Max.";
            this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.BackColor = System.Drawing.Color.WhiteSmoke;
            this.label9.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label9.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.label9.Location = new System.Drawing.Point(787, 1);
            this.label9.Margin = new System.Windows.Forms.Padding(0);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(71, 29);
            this.label9.TabIndex = 52;
            this.label9.Text = "Ang. Min.";
            this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label10.Location = new System.Drawing.Point(1, 31);
            this.label10.Margin = new System.Windows.Forms.Padding(0);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(135, 27);
            this.label10.TabIndex = 53;
            this.label10.Text = "Puntos";
            this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label11.Location = new System.Drawing.Point(1, 59);
            this.label11.Margin = new System.Windows.Forms.Padding(0);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(135, 27);
            this.label11.TabIndex = 54;
            this.label11.Text = "Anotación";
            this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label12.Location = new System.Drawing.Point(1, 87);
            this.label12.Margin = new System.Windows.Forms.Padding(0);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(135, 27);
            this.label12.TabIndex = 55;
            this.label12.Text = "Clave";
            this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label13.Location = new System.Drawing.Point(1, 115);
            this.label13.Margin = new System.Windows.Forms.Padding(0);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(135, 27);
            this.label13.TabIndex = 56;
            this.label13.Text = "Triangulación";
            this.label13.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label14.Location = new System.Drawing.Point(1, 143);
            this.label14.Margin = new System.Windows.Forms.Padding(0);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(135, 28);
            this.label14.TabIndex = 57;
            this.label14.Text = "Polígonos de Thiessen";
            this.label14.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ButtonAceptar
            // 
            this.ButtonAceptar.Location = new System.Drawing.Point(666, 264);
            this.ButtonAceptar.Name = "ButtonAceptar";
            this.ButtonAceptar.Size = new System.Drawing.Size(100, 34);
            this.ButtonAceptar.TabIndex = 5;
            this.ButtonAceptar.Text = "Aceptar";
            this.ButtonAceptar.UseVisualStyleBackColor = true;
            // 
            // ButtonCancelar
            // 
            this.ButtonCancelar.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.ButtonCancelar.Location = new System.Drawing.Point(772, 264);
            this.ButtonCancelar.Name = "ButtonCancelar";
            this.ButtonCancelar.Size = new System.Drawing.Size(100, 34);
            this.ButtonCancelar.TabIndex = 6;
            this.ButtonCancelar.Text = "Cancelar";
            this.ButtonCancelar.UseVisualStyleBackColor = true;
            // 
            // GroupBox
            // 
            this.GroupBox.Controls.Add(this.tableLayoutPanel4);
            this.GroupBox.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.GroupBox.Location = new System.Drawing.Point(142, 7);
            this.GroupBox.Name = "GroupBox";
            this.GroupBox.Padding = new System.Windows.Forms.Padding(5, 3, 5, 3);
            this.GroupBox.Size = new System.Drawing.Size(730, 50);
            this.GroupBox.TabIndex = 8;
            this.GroupBox.TabStop = false;
            this.GroupBox.Text = "Nube de Estaciones";
            // 
            // tableLayoutPanel4
            // 
            this.tableLayoutPanel4.ColumnCount = 6;
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 115F));
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 65F));
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 66.66666F));
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tableLayoutPanel4.Controls.Add(this.ButtonEncendidaCapa, 5, 0);
            this.tableLayoutPanel4.Controls.Add(this.PictureBoxAlerta, 2, 0);
            this.tableLayoutPanel4.Controls.Add(this.TextBoxSufijoDeCapa, 1, 0);
            this.tableLayoutPanel4.Controls.Add(this.LabelSufijoCapas, 0, 0);
            this.tableLayoutPanel4.Controls.Add(this.TextBoxNombreDeCapa, 4, 0);
            this.tableLayoutPanel4.Controls.Add(this.LabelNombreProyecto, 3, 0);
            this.tableLayoutPanel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel4.Location = new System.Drawing.Point(5, 17);
            this.tableLayoutPanel4.Name = "tableLayoutPanel4";
            this.tableLayoutPanel4.RowCount = 1;
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel4.Size = new System.Drawing.Size(720, 30);
            this.tableLayoutPanel4.TabIndex = 0;
            // 
            // ButtonEncendidaCapa
            // 
            this.ButtonEncendidaCapa.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.ButtonEncendidaCapa.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ButtonEncendidaCapa.Image = ((System.Drawing.Image)(resources.GetObject("ButtonEncendidaCapa.Image")));
            this.ButtonEncendidaCapa.Location = new System.Drawing.Point(678, 0);
            this.ButtonEncendidaCapa.Margin = new System.Windows.Forms.Padding(0);
            this.ButtonEncendidaCapa.Name = "ButtonEncendidaCapa";
            this.ButtonEncendidaCapa.Size = new System.Drawing.Size(42, 30);
            this.ButtonEncendidaCapa.TabIndex = 150;
            this.ButtonEncendidaCapa.Tag = "True";
            this.ButtonEncendidaCapa.UseVisualStyleBackColor = true;
            this.ButtonEncendidaCapa.Click += new System.EventHandler(this.ButtonEncendidaCapaClick);
            // 
            // PictureBoxAlerta
            // 
            this.PictureBoxAlerta.BackgroundImage = global::ZenviTo.Properties.Resources.Incorrecto;
            this.PictureBoxAlerta.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.PictureBoxAlerta.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PictureBoxAlerta.Location = new System.Drawing.Point(273, 3);
            this.PictureBoxAlerta.Name = "PictureBoxAlerta";
            this.PictureBoxAlerta.Size = new System.Drawing.Size(26, 24);
            this.PictureBoxAlerta.TabIndex = 3;
            this.PictureBoxAlerta.TabStop = false;
            // 
            // TextBoxSufijoDeCapa
            // 
            this.TextBoxSufijoDeCapa.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TextBoxSufijoDeCapa.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.TextBoxSufijoDeCapa.Location = new System.Drawing.Point(118, 3);
            this.TextBoxSufijoDeCapa.Name = "TextBoxSufijoDeCapa";
            this.TextBoxSufijoDeCapa.Size = new System.Drawing.Size(149, 23);
            this.TextBoxSufijoDeCapa.TabIndex = 2;
            this.TextBoxSufijoDeCapa.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TextBoxNombreKeyPress);
            this.TextBoxSufijoDeCapa.KeyUp += new System.Windows.Forms.KeyEventHandler(this.TextBoxNombreKeyUp);
            // 
            // LabelSufijoCapas
            // 
            this.LabelSufijoCapas.AutoSize = true;
            this.LabelSufijoCapas.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LabelSufijoCapas.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.LabelSufijoCapas.Location = new System.Drawing.Point(3, 0);
            this.LabelSufijoCapas.Name = "LabelSufijoCapas";
            this.LabelSufijoCapas.Size = new System.Drawing.Size(109, 30);
            this.LabelSufijoCapas.TabIndex = 0;
            this.LabelSufijoCapas.Text = "Sufijo de Capa:";
            this.LabelSufijoCapas.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TextBoxNombreDeCapa
            // 
            this.TextBoxNombreDeCapa.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TextBoxNombreDeCapa.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.TextBoxNombreDeCapa.Location = new System.Drawing.Point(370, 3);
            this.TextBoxNombreDeCapa.Name = "TextBoxNombreDeCapa";
            this.TextBoxNombreDeCapa.ReadOnly = true;
            this.TextBoxNombreDeCapa.Size = new System.Drawing.Size(305, 23);
            this.TextBoxNombreDeCapa.TabIndex = 3;
            this.TextBoxNombreDeCapa.Text = "HTPDU_NUBE_DE_ESTACIONES";
            this.TextBoxNombreDeCapa.Enter += new System.EventHandler(this.TextBoxsEnter);
            // 
            // LabelNombreProyecto
            // 
            this.LabelNombreProyecto.AutoSize = true;
            this.LabelNombreProyecto.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LabelNombreProyecto.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.LabelNombreProyecto.Location = new System.Drawing.Point(305, 0);
            this.LabelNombreProyecto.Name = "LabelNombreProyecto";
            this.LabelNombreProyecto.Size = new System.Drawing.Size(59, 30);
            this.LabelNombreProyecto.TabIndex = 4;
            this.LabelNombreProyecto.Text = "Capa:";
            this.LabelNombreProyecto.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // CheckBoxConservarCambiosDeUsuario
            // 
            this.CheckBoxConservarCambiosDeUsuario.AutoSize = true;
            this.CheckBoxConservarCambiosDeUsuario.Checked = true;
            this.CheckBoxConservarCambiosDeUsuario.CheckState = System.Windows.Forms.CheckState.Checked;
            this.CheckBoxConservarCambiosDeUsuario.Location = new System.Drawing.Point(10, 273);
            this.CheckBoxConservarCambiosDeUsuario.Name = "CheckBoxConservarCambiosDeUsuario";
            this.CheckBoxConservarCambiosDeUsuario.Size = new System.Drawing.Size(196, 19);
            this.CheckBoxConservarCambiosDeUsuario.TabIndex = 11;
            this.CheckBoxConservarCambiosDeUsuario.Text = "Conservar Cambios de Usuario";
            this.CheckBoxConservarCambiosDeUsuario.UseVisualStyleBackColor = true;
            // 
            // PictureBoxLogo
            // 
            this.PictureBoxLogo.BackgroundImage = global::ZenviTo.Properties.Resources.GALDANEXLogo;
            this.PictureBoxLogo.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.PictureBoxLogo.Location = new System.Drawing.Point(7, 7);
            this.PictureBoxLogo.Name = "PictureBoxLogo";
            this.PictureBoxLogo.Size = new System.Drawing.Size(127, 53);
            this.PictureBoxLogo.TabIndex = 12;
            this.PictureBoxLogo.TabStop = false;
            // 
            // FormularioParaDiseñoDeNubeDeEstaciones
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(884, 306);
            this.Controls.Add(this.PictureBoxLogo);
            this.Controls.Add(this.CheckBoxConservarCambiosDeUsuario);
            this.Controls.Add(this.GroupBox);
            this.Controls.Add(this.ButtonCancelar);
            this.Controls.Add(this.ButtonAceptar);
            this.Controls.Add(this.groupBox3);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(900, 345);
            this.MinimumSize = new System.Drawing.Size(900, 345);
            this.Name = "FormularioParaDiseñoDeNubeDeEstaciones";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Nueva Nube de Estaciones";
            this.groupBox3.ResumeLayout(false);
            this.tableLayoutPanel3.ResumeLayout(false);
            this.tableLayoutPanel3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.NumericUpDownTranspCapaDePuntos)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NumericUpDownTranspCapaDeNombres)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NumericUpDownTranspCapaDeClaves)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NumericUpDownTranspCapaDeTriangulacion)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NumericUpDownTranspCapaDePoligonos)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NumericUpDownDistanciaMaxima)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NumericUpDownAnguloMinimo)).EndInit();
            this.GroupBox.ResumeLayout(false);
            this.tableLayoutPanel4.ResumeLayout(false);
            this.tableLayoutPanel4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PictureBoxAlerta)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PictureBoxLogo)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
