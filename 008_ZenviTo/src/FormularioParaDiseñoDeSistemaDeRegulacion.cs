/*
 * Runs a dialog that either gathers the settings for a new regulation system or edits the styles
 * of an existing one. Until the dialog closes, each setting lives in its control's Tag or
 * BackColor. The caller builds the form with a Documento and then calls exactly one of Reconocer
 * (new system) or Modificar (existing system). Each of these seeds every row's Tag tuples,
 * attaches its own Aceptar handler and returns the form for showing. Click handlers for the
 * on/off, colour, font, line type and weight buttons replace those Tags through AutoCAD and font
 * dialogs. On accept, the new-system path validates the suffix and leaves the values to be read
 * through the Estilo properties, while the edit path writes them back through Actualizar.
 */
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Windows;
using BraroMex;
using System;
using System.Drawing;
using System.Windows.Forms;
using ColorDialog = Autodesk.AutoCAD.Windows.ColorDialog;

namespace ZenviTo
{
    internal partial class FormularioParaDiseñoDeSistemaDeRegulacion : Form
    {
        /// <summary>
        /// Supplies the database for linetype lookups and the collection of existing systems that
        /// suffixes are checked against.
        /// </summary>
        private readonly Documento Documento;
        /// <summary>
        /// Set only by Modificar, and ButtonAceptarModificarClick dereferences it, so that handler
        /// works only on the edit path.
        /// </summary>
        private SistemaDeRegulacion SistemaDeRegulacion;
        /// <summary>
        /// One font dialog is shared by both font buttons; ButtonFuenteClick loads the current font
        /// into it before each showing.
        /// </summary>
        private readonly FormularioDeFuentes FormularioDeFuentes;
        /// <summary>
        /// The three arrays share one row order (Área, Colector, Tapas, Cámaras, Dren, Pozos,
        /// etiquetas, numeración). Modificar relies on this order when it pairs the arrays by index
        /// with its Estilo array.
        /// </summary>
        private readonly Button[] ButtonEncendidas;
        private readonly Button[] ButtonColores;
        private readonly NumericUpDown[] NumericUpDownTransp;
        /// <summary>
        /// Starting fonts for the two text rows at their real text sizes, 0.75 and 0.5; the buttons
        /// only show them at 8 points.
        /// </summary>
        private Font FuenteDePozosEtiquetas = new Font("Arial Narrow", 0.75f, FontStyle.Bold);
        private Font FuenteDePozosNumeracion = new Font("Arial Black", 0.5f, FontStyle.Regular);

        internal string SufijoDeCapa => TextBoxSufijoDeCapa.Text;
        internal bool ConservarCambiosDeUsuario => CheckBoxConservarCambiosDeUsuario.Checked;
        /// <summary>
        /// Builds a new Capa on every read from the read-only name box, which TextBoxNombreKeyUp
        /// keeps as "HTPDU_SIS_REG_" plus the suffix.
        /// </summary>
        internal Capa Capa => new Capa(Documento, TextBoxNombreDeCapa.Text);
        /// <summary>
        /// Each Estilo property rebuilds its value from the controls on every read. The on/off Tag
        /// is the string "True" from the designer or a bool after a click, and Convert.ToBoolean
        /// accepts both. The line type and weight Tags are tuples placed there by Reconocer or
        /// Modificar, so reading these properties before either has run throws.
        /// </summary>
        internal Estilo EstiloDeArea => new Estilo(Documento, Convert.ToBoolean(ButtonEncendidaCapaDeArea.Tag), ButtonColorCapaDeArea.BackColor, Convert.ToInt32(NumericUpDownTranspCapaDeArea.Value), ((Tuple<ObjectId, ToolTip>)ButtonTipoLineaCapaDeArea.Tag).Item1, ((Tuple<LineWeight, ToolTip>)ButtonGrosorLineaCapaDeArea.Tag).Item1);
        internal Estilo EstiloDeColector => new Estilo(Documento, Convert.ToBoolean(ButtonEncendidaCapaDeColector.Tag), ButtonColorCapaDeColector.BackColor, Convert.ToInt32(NumericUpDownTranspCapaDeColector.Value), ((Tuple<ObjectId, ToolTip>)ButtonTipoLineaCapaDeColector.Tag).Item1, ((Tuple<LineWeight, ToolTip>)ButtonGrosorLineaCapaDeColector.Tag).Item1);
        internal Estilo EstiloDeTapas => new Estilo(Documento, Convert.ToBoolean(ButtonEncendidaCapaDeTapas.Tag), ButtonColorCapaDeTapas.BackColor, Convert.ToInt32(NumericUpDownTranspCapaDeTapas.Value), ((Tuple<ObjectId, ToolTip>)ButtonTipoLineaCapaDeTapas.Tag).Item1, ((Tuple<LineWeight, ToolTip>)ButtonGrosorLineaCapaDeTapas.Tag).Item1);
        internal Estilo EstiloDeCamaras => new Estilo(Documento, Convert.ToBoolean(ButtonEncendidaCapaDeCamaras.Tag), ButtonColorCapaDeCamaras.BackColor, Convert.ToInt32(NumericUpDownTranspCapaDeCamaras.Value), ((Tuple<ObjectId, ToolTip>)ButtonTipoLineaCapaDeCamaras.Tag).Item1, ((Tuple<LineWeight, ToolTip>)ButtonGrosorLineaCapaDeCamaras.Tag).Item1);
        internal Estilo EstiloDeDren => new Estilo(Documento, Convert.ToBoolean(ButtonEncendidaCapaDeDren.Tag), ButtonColorCapaDeDren.BackColor, Convert.ToInt32(NumericUpDownTranspCapaDeDren.Value), ((Tuple<ObjectId, ToolTip>)ButtonTipoLineaCapaDeDren.Tag).Item1, ((Tuple<LineWeight, ToolTip>)ButtonGrosorLineaCapaDeDren.Tag).Item1);
        internal Estilo EstiloDePozos => new Estilo(Documento, Convert.ToBoolean(ButtonEncendidaCapaDePozos.Tag), ButtonColorCapaDePozos.BackColor, Convert.ToInt32(NumericUpDownTranspCapaDePozos.Value), ((Tuple<ObjectId, ToolTip>)ButtonTipoLineaCapaDePozos.Tag).Item1, ((Tuple<LineWeight, ToolTip>)ButtonGrosorLineaCapaDePozos.Tag).Item1);
        internal Estilo EstiloDePozosEtiquetas => new Estilo(Documento, Convert.ToBoolean(ButtonEncendidaCapaDePozosEtiquetas.Tag), ButtonColorCapaDePozosEtiquetas.BackColor, Convert.ToInt32(NumericUpDownTranspCapaDePozosEtiquetas.Value), ((Tuple<ObjectId, ToolTip>)ButtonTipoLineaCapaDePozosEtiquetas.Tag).Item1, ((Tuple<LineWeight, ToolTip>)ButtonGrosorLineaCapaDePozosEtiquetas.Tag).Item1);
        /// <summary>
        /// The numeración row has no line type or weight buttons, so its Estilo is built from
        /// visibility, colour and transparency only.
        /// </summary>
        internal Estilo EstiloDePozosNumeracion => new Estilo(Documento, Convert.ToBoolean(ButtonEncendidaCapaDePozosNumeracion.Tag), ButtonColorCapaDePozosNumeracion.BackColor, Convert.ToInt32(NumericUpDownTranspCapaDePozosNumeracion.Value));
        /// <summary>
        /// Text style names join a fixed prefix with the suffix: for suffix "Norte" the etiquetas
        /// style is "HTPDU_SIS_REG_PE_Norte". The font comes from the Tag tuple, not from the
        /// button's own 8-point preview font.
        /// </summary>
        internal EstiloDeTexto EstiloDeTextoDePozosEtiquetas => new EstiloDeTexto(Documento, "HTPDU_SIS_REG_PE_" + TextBoxSufijoDeCapa.Text, ((Tuple<Font, ToolTip, string>)ButtonFuenteCapaDePozosEtiquetas.Tag).Item1);
        internal EstiloDeTexto EstiloDeTextoDePozosNumeracion => new EstiloDeTexto(Documento, "HTPDU_SIS_REG_PN_" + TextBoxSufijoDeCapa.Text, ((Tuple<Font, ToolTip, string>)ButtonFuenteCapaDePozosNumeracion.Tag).Item1);
        /// <summary>
        /// A single tooltip for the alert icon, reused so that each SetToolTip call replaces the
        /// previous message instead of adding another tooltip.
        /// </summary>
        private readonly ToolTip ToolTipAlerta = new ToolTip();

        internal FormularioParaDiseñoDeSistemaDeRegulacion(Documento Documento)
        {
            // Must run first, because the arrays below capture the control references it creates
            // and would otherwise hold nulls.
            InitializeComponent();
            this.Documento = Documento;
            FormularioDeFuentes = new FormularioDeFuentes();
            ButtonEncendidas = new[] { ButtonEncendidaCapaDeArea, ButtonEncendidaCapaDeColector, ButtonEncendidaCapaDeTapas, ButtonEncendidaCapaDeCamaras, ButtonEncendidaCapaDeDren, ButtonEncendidaCapaDePozos, ButtonEncendidaCapaDePozosEtiquetas, ButtonEncendidaCapaDePozosNumeracion };
            ButtonColores = new[] { ButtonColorCapaDeArea, ButtonColorCapaDeColector, ButtonColorCapaDeTapas, ButtonColorCapaDeCamaras, ButtonColorCapaDeDren, ButtonColorCapaDePozos, ButtonColorCapaDePozosEtiquetas, ButtonColorCapaDePozosNumeracion };
            NumericUpDownTransp = new[] { NumericUpDownTranspCapaDeArea, NumericUpDownTranspCapaDeColector, NumericUpDownTranspCapaDeTapas, NumericUpDownTranspCapaDeCamaras, NumericUpDownTranspCapaDeDren, NumericUpDownTranspCapaDePozos, NumericUpDownTranspCapaDePozosEtiquetas, NumericUpDownTranspCapaDePozosNumeracion };
        }

        /// <summary>
        /// Prepares the form for a new system. It seeds both font Tags and gives every line row
        /// "Continuous" plus a weight: LineWeight030 for Colector and Dren, the default for the
        /// rest. It then locks the checkbox, focuses the suffix box and wires Aceptar to the
        /// validating handler. It returns the form itself so it can be shown directly.
        /// </summary>
        internal Form Reconocer()
        {
            // Alerta
            ToolTipAlerta.SetToolTip(PictureBoxAlerta, "Debe escribir un prefijo.");

            // FuenteDePozosEtiquetas
            ReconocerPropiedades(ButtonFuenteCapaDePozosEtiquetas, ref FuenteDePozosEtiquetas, "Etiqueta de los Pozos");

            // FuenteDePozosNumeracion
            ReconocerPropiedades(ButtonFuenteCapaDePozosNumeracion, ref FuenteDePozosNumeracion, "Numeración de los Pozos");

            // Área
            ReconocerPropiedades(ButtonTipoLineaCapaDeArea, ButtonGrosorLineaCapaDeArea);

            // Colector
            ReconocerPropiedades(ButtonTipoLineaCapaDeColector, ButtonGrosorLineaCapaDeColector, LineWeight.LineWeight030);

            // Tapas
            ReconocerPropiedades(ButtonTipoLineaCapaDeTapas, ButtonGrosorLineaCapaDeTapas);

            // Cámaras
            ReconocerPropiedades(ButtonTipoLineaCapaDeCamaras, ButtonGrosorLineaCapaDeCamaras);

            // Dren
            ReconocerPropiedades(ButtonTipoLineaCapaDeDren, ButtonGrosorLineaCapaDeDren, LineWeight.LineWeight030);

            // Pozos
            ReconocerPropiedades(ButtonTipoLineaCapaDePozos, ButtonGrosorLineaCapaDePozos);

            // PozosEtiquetas
            ReconocerPropiedades(ButtonTipoLineaCapaDePozosEtiquetas, ButtonGrosorLineaCapaDePozosEtiquetas);

            // ConservarCambiosDeUsuario
            CheckBoxConservarCambiosDeUsuario.Enabled = false;

            // ActiveControl
            ActiveControl = TextBoxSufijoDeCapa;

            // Botones
            ButtonAceptar.Click += new EventHandler(ButtonAceptarReconocerClick);

            return this;
        }

        /// <summary>
        /// Stores a font in a font button's Tag as a (font, tooltip, title) tuple.
        /// ButtonFuenteClick and the EstiloDeTexto properties read that tuple back, and the title
        /// is passed to FormularioDeFuentes.ShowDialog.
        /// </summary>
        private void ReconocerPropiedades(Button Button, ref Font Fuente, string Titulo)
        {
            // The button previews the face and style at a fixed 8 points, because stored sizes
            // such as 0.75 would be unreadable on screen.
            Button.Font = new Font(Fuente.Name, 8f, Fuente.Style);
            ToolTip ToolTip = new ToolTip();
            // For the default etiquetas font the tooltip reads "[Arial Narrow, Bold, 0.75]"; the
            // decimal separator of the size follows the current culture.
            ToolTip.SetToolTip(Button, "[" + Fuente.FontFamily.Name + ", " + Fuente.Style.ToString() + ", " + Fuente.Size.ToString() + "]");
            Button.Tag = Tuple.Create(Fuente, ToolTip, Titulo);
        }

        /// <summary>
        /// Seeds a line type button with the drawing's "Continuous" linetype and a weight button
        /// with the given weight. Both Tags hold (value, tooltip) tuples so the click handlers can
        /// reuse the tooltip instead of creating another.
        /// </summary>
        private void ReconocerPropiedades(Button ButtonTipoDeLinea, Button ButtonGrosorDeLinea, LineWeight LineWeight = LineWeight.ByLineWeightDefault)
        {
            // Linetype
            ButtonTipoDeLinea.Text = "Continuous";
            ToolTip ToolTipLinetype = new ToolTip();
            ToolTipLinetype.SetToolTip(ButtonTipoDeLinea, "Continuous");
            // Only the record's ObjectId leaves this block, and the Tag stores that id rather than
            // the opened record.
            using (Transaction Transaction = Documento.Database.TransactionManager.StartTransaction())
            {
                LinetypeTable LinetypeTable = Transaction.GetObject(Documento.Database.LinetypeTableId, OpenMode.ForRead) as LinetypeTable;
                LinetypeTableRecord LinetypeTableRecord = Transaction.GetObject(LinetypeTable["Continuous"], OpenMode.ForWrite) as LinetypeTableRecord;
                ObjectId LinetypeId = LinetypeTableRecord.ObjectId;
                ButtonTipoDeLinea.Tag = Tuple.Create(LinetypeId, ToolTipLinetype);
            }

            // LineWeight
            ButtonGrosorDeLinea.Text = LineWeight.ToString();
            // Enum ToString yields member names such as "LineWeight030" or "ByLineWeightDefault",
            // which matches the text the designer puts on these buttons.
            ToolTip ToolTipLineWeight = new ToolTip();
            ToolTipLineWeight.SetToolTip(ButtonGrosorDeLinea, LineWeight.ToString());
            ButtonGrosorDeLinea.Tag = Tuple.Create(LineWeight, ToolTipLineWeight);
        }

        /// <summary>
        /// Prepares the form for editing an existing system. It shows the system's suffix and layer
        /// name in disabled boxes, loads every row from its styles and wires Aceptar to the handler
        /// that writes the values back. It must not be combined with Reconocer on one instance,
        /// since each adds its own Aceptar click handler.
        /// </summary>
        internal Form Modificar(SistemaDeRegulacion SistemaDeRegulacion)
        {
            // Kept for ButtonAceptarModificarClick, which calls Actualizar on this system's layer
            // and styles.
            this.SistemaDeRegulacion = SistemaDeRegulacion;

            // Form
            Text = "Configuración de SistemaDeRegulacion";
            GroupBox.Text = "SistemaDeRegulacion [" + SistemaDeRegulacion.Sufijo + "]";

            // TextBox
            TextBoxSufijoDeCapa.Text = SistemaDeRegulacion.Sufijo;
            // A disabled box raises no key events, so the KeyPress filter and the KeyUp
            // availability check never run on this path.
            TextBoxSufijoDeCapa.Enabled = false;
            TextBoxNombreDeCapa.Text = SistemaDeRegulacion.Capa.Nombre;
            TextBoxNombreDeCapa.Enabled = false;

            // Alerta
            PictureBoxAlerta.BackgroundImage = Properties.Resources.Correcto;

            // Estilos
            var Estilos = new Estilo[] { SistemaDeRegulacion.EstiloDeArea, SistemaDeRegulacion.EstiloDeColector, SistemaDeRegulacion.EstiloDeTapas, SistemaDeRegulacion.EstiloDeCamaras, SistemaDeRegulacion.EstiloDeDren, SistemaDeRegulacion.EstiloDePozos, SistemaDeRegulacion.EstiloDePozosEtiquetas, SistemaDeRegulacion.EstiloDePozosNumeracion };
            // Index i pairs Estilos[i] with the i-th entry of each control array, so this array's
            // order must match the constructor's array order.
            for (int i = 0; i < Estilos.Length; i++)
                ModificarPropiedades(Estilos[i], ButtonEncendidas[i], ButtonColores[i], NumericUpDownTransp[i]);

            // EstilosDeTexto
            ModificarPropiedades(SistemaDeRegulacion.EstiloDeTextoDePozosEtiquetas, ButtonFuenteCapaDePozosEtiquetas, "Etiqueta de los Pozos");
            ModificarPropiedades(SistemaDeRegulacion.EstiloDeTextoDePozosNumeracion, ButtonFuenteCapaDePozosNumeracion, "Numeración de los Pozos");

            // EstilosDeLinea
            ModificarPropiedades(SistemaDeRegulacion.EstiloDeArea, ButtonTipoLineaCapaDeArea, ButtonGrosorLineaCapaDeArea);
            // Only seven rows get line settings here, because the numeración row has no line type
            // or weight buttons.
            ModificarPropiedades(SistemaDeRegulacion.EstiloDeColector, ButtonTipoLineaCapaDeColector, ButtonGrosorLineaCapaDeColector);
            ModificarPropiedades(SistemaDeRegulacion.EstiloDeTapas, ButtonTipoLineaCapaDeTapas, ButtonGrosorLineaCapaDeTapas);
            ModificarPropiedades(SistemaDeRegulacion.EstiloDeCamaras, ButtonTipoLineaCapaDeCamaras, ButtonGrosorLineaCapaDeCamaras);
            ModificarPropiedades(SistemaDeRegulacion.EstiloDeDren, ButtonTipoLineaCapaDeDren, ButtonGrosorLineaCapaDeDren);
            ModificarPropiedades(SistemaDeRegulacion.EstiloDePozos, ButtonTipoLineaCapaDePozos, ButtonGrosorLineaCapaDePozos);
            ModificarPropiedades(SistemaDeRegulacion.EstiloDePozosEtiquetas, ButtonTipoLineaCapaDePozosEtiquetas, ButtonGrosorLineaCapaDePozosEtiquetas);

            // Botones
            ButtonAceptar.Click += new EventHandler(ButtonAceptarModificarClick);

            // ActiveControl
            ActiveControl = ButtonAceptar;

            return this;
        }

        /// <summary>
        /// Here the on/off Tag becomes a real bool, replacing the designer's "True" string.
        /// NumericUpDown.Value throws ArgumentOutOfRangeException outside Minimum..Maximum. The
        /// first five rows allow 0–90 and the three Pozos rows 0–100, so a stored transparency of
        /// 95 on the Área style throws at this point.
        /// </summary>
        private void ModificarPropiedades(Estilo Estilo, Button ButtonEncendida, Button ButtonColor, NumericUpDown NumericUpDown)
        {
            ButtonEncendida.Tag = Estilo.Visible;
            ButtonEncendida.Image = Estilo.Visible ? Properties.Resources.Encendida : Properties.Resources.Apagada;
            ButtonColor.BackColor = Estilo.Color;
            NumericUpDown.Value = Convert.ToDecimal(Estilo.Transparencia);
        }

        private void ModificarPropiedades(Estilo Estilo, Button ButtonLinetype, Button ButtonLineWeight)
        {
            // Stores the record's ObjectId in the Tag with a fresh tooltip. This is the same tuple
            // shape ReconocerPropiedades builds, so the click and Aceptar handlers read both paths
            // alike.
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
        /// The preview keeps only bold and italic: a bold italic font shows as 8-point Bold|Italic,
        /// while any other style flags appear only in the stored copy built below.
        /// </summary>
        private void ModificarPropiedades(EstiloDeTexto EstiloDeTexto, Button Button, string Titulo)
        {
            Button.Font = new Font(EstiloDeTexto.Fuente.Name, 8f, (EstiloDeTexto.Fuente.Bold ? FontStyle.Bold : FontStyle.Regular) | (EstiloDeTexto.Fuente.Italic ? FontStyle.Italic : FontStyle.Regular));
            Button.Text = EstiloDeTexto.Fuente.Name;
            // A fresh Font at the style's real size goes into the Tag, so a later
            // ButtonFuenteClick starts from the stored face, size and style.
            Font Fuente = new Font(EstiloDeTexto.Fuente.Name, EstiloDeTexto.Fuente.Size, EstiloDeTexto.Fuente.Style);
            ToolTip ToolTip = new ToolTip();
            ToolTip.SetToolTip(Button, "[" + Fuente.FontFamily.Name + ", " + Fuente.Style.ToString() + ", " + Fuente.Size.ToString() + "]");
            Button.Tag = Tuple.Create(Fuente, ToolTip, Titulo);
        }

        /// <summary>
        /// Filters keystrokes typed into the suffix box before they reach the text.
        /// </summary>
        private void TextBoxNombreKeyPress(object Object, KeyPressEventArgs KeyPressEventArgs)
        {
            // Handled = true drops the character. Only ASCII letters, digits, backspace (code 8),
            // underscore and space pass, so accented letters such as "ñ" or "á" are rejected as
            // well.
            if ((KeyPressEventArgs.KeyChar < 'A' || KeyPressEventArgs.KeyChar > 'Z') && (KeyPressEventArgs.KeyChar < 'a' || KeyPressEventArgs.KeyChar > 'z') && (KeyPressEventArgs.KeyChar < '0' || KeyPressEventArgs.KeyChar > '9') && KeyPressEventArgs.KeyChar != 8 && KeyPressEventArgs.KeyChar != '_' && KeyPressEventArgs.KeyChar != ' ') KeyPressEventArgs.Handled = true; // Solo letras, números, _ o espacio
            // This runs after the filter, so a space passes it and is then rewritten: typing "Red
            // Norte" leaves "Red_Norte" in the box.
            if (KeyPressEventArgs.KeyChar == Convert.ToChar(Keys.Space)) KeyPressEventArgs.KeyChar = '_'; // Cambiar espacio por _
            // Enter ('\r') is not in the allowed set, so the filter has already suppressed it;
            // this line then fires whichever Aceptar handler is attached.
            if (KeyPressEventArgs.KeyChar == Convert.ToChar(Keys.Return)) ButtonAceptar.PerformClick();
        }

        /// <summary>
        /// Runs on every key release, backspace included, so the layer name and the alert icon
        /// follow the suffix as it is typed.
        /// </summary>
        private void TextBoxNombreKeyUp(object Object, KeyEventArgs KeyEventArgs)
        {
            // Clears the red label and white-resets the box after a failed Aceptar once the user
            // types again.
            LabelSufijoCapas.ForeColor = Color.Black;
            TextBoxSufijoDeCapa.BackColor = Color.White;

            if (TextBoxSufijoDeCapa.Text.Length > 0)
            {
                // LayerName
                TextBoxNombreDeCapa.Text = "HTPDU_SIS_REG_" + TextBoxSufijoDeCapa.Text;
                TextBoxNombreDeCapa.Select(TextBoxNombreDeCapa.Text.Length - 1, TextBoxNombreDeCapa.Text.Length);

                // Verificar disponibilidad
                foreach (SistemaDeRegulacion SistemaDeRegulacion in Documento.SistemasDeRegulacion.Values)
                {
                    // The comparison ignores case: with an existing system "Norte", typing "NORTE"
                    // or "norte" marks the suffix as taken. This check is only feedback;
                    // ButtonAceptarReconocerClick repeats it and that is what blocks closing.
                    if (SistemaDeRegulacion.Sufijo.ToLower().Equals(TextBoxSufijoDeCapa.Text.ToLower()))
                    {
                        PictureBoxAlerta.BackgroundImage = Properties.Resources.Incorrecto;
                        ToolTipAlerta.SetToolTip(PictureBoxAlerta, "Sufijo no disponible.");
                        // The first clash ends the check so the "available" state below never
                        // overwrites it.
                        return;
                    }
                }
                PictureBoxAlerta.BackgroundImage = Properties.Resources.Correcto;
                ToolTipAlerta.SetToolTip(PictureBoxAlerta, "Sufijo disponible.");
            }
            else
            {
                PictureBoxAlerta.BackgroundImage = Properties.Resources.Incorrecto;
                ToolTipAlerta.SetToolTip(PictureBoxAlerta, "Debe escribir un sufijo.");
                // Restores the base name, without the trailing underscore, when the suffix is
                // emptied.
                TextBoxNombreDeCapa.Text = "HTPDU_SIS_REG"; // Limpiar
            }
        }

        /// <summary>
        /// The layer name box is read-only and only mirrors the suffix; entering it hands focus to
        /// the alert icon.
        /// </summary>
        private void TextBoxsEnter(object Object, EventArgs EventArgs)
        {
            PictureBoxAlerta.Focus();
        }

        /// <summary>
        /// Master on/off for the whole system. Reversa holds the state before the click, and every
        /// row is forced to the new state. Example: with the master on, a click turns the master
        /// and all eight rows to false with the Apagada image.
        /// </summary>
        private void ButtonEncendidaCapaClick(object Object, EventArgs EventArgs)
        {
            bool Reversa = Convert.ToBoolean(ButtonEncendidaCapa.Tag);
            ButtonEncendidaCapa.Tag = !Reversa;
            ButtonEncendidaCapa.Image = Reversa ? Properties.Resources.Apagada : Properties.Resources.Encendida;
            foreach (Button Button in ButtonEncendidas)
            {
                Button.Tag = !Reversa;
                Button.Image = Reversa ? Properties.Resources.Apagada : Properties.Resources.Encendida;
            }
        }

        /// <summary>
        /// Toggles one row, then keeps the master button in line with the rows.
        /// </summary>
        private void ButtonEncendidaClick(object Object, EventArgs EventArgs)
        {
            Button Button = Object as Button;
            bool Reversa = Convert.ToBoolean(Button.Tag);
            Button.Tag = !Reversa;
            Button.Image = Reversa ? Properties.Resources.Apagada : Properties.Resources.Encendida;

            // Becomes true when any row differs from the state just given to the clicked row, that
            // is, when the rows are not all equal.
            bool TodasLasCapasActivadasACapaPrincipal = false;
            foreach (Button ButtonCapa in ButtonEncendidas)
            {
                bool Activada = Convert.ToBoolean(ButtonCapa.Tag);
                if (Activada != !Reversa)
                {
                    TodasLasCapasActivadasACapaPrincipal = true;
                    break;
                }

            }

            // When all rows are equal, the master copies their state. When rows are mixed and the
            // master is off, the master takes the clicked row's new state, so turning any row on
            // turns the master on. Example: all on, turn Área off: rows are mixed and the master
            // stays on. Turn the other seven off: all rows equal false, so the master goes off.
            if (!TodasLasCapasActivadasACapaPrincipal)
            {
                ButtonEncendidaCapa.Tag = !Reversa;
                ButtonEncendidaCapa.Image = Reversa ? Properties.Resources.Apagada : Properties.Resources.Encendida;
            }
            else if (!Convert.ToBoolean(ButtonEncendidaCapa.Tag))
            {
                ButtonEncendidaCapa.Tag = !Reversa;
                ButtonEncendidaCapa.Image = Reversa ? Properties.Resources.Apagada : Properties.Resources.Encendida;
            }
        }

        /// <summary>
        /// Uses the AutoCAD colour dialog; cancelling leaves the colour unchanged.
        /// </summary>
        private void ButtonColorClick(object Object, EventArgs EventArgs)
        {
            ColorDialog ColorDialog = new ColorDialog();
            // ColorValue gives a System.Drawing.Color whose ARGB is copied into BackColor.
            // BackColor is what the Estilo properties and the edit handler read as the row's
            // colour.
            if (ColorDialog.ShowDialog() == DialogResult.OK)
                (Object as Button).BackColor = Color.FromArgb(ColorDialog.Color.ColorValue.A, ColorDialog.Color.ColorValue.R, ColorDialog.Color.ColorValue.G, ColorDialog.Color.ColorValue.B);
        }

        /// <summary>
        /// Opens the shared font dialog seeded with the stored font. On OK it stores a copy of the
        /// chosen font in the Tag and reuses the existing tooltip.
        /// </summary>
        private void ButtonFuenteClick(object Object, EventArgs EventArgs)
        {
            Button Button = Object as Button;
            Font Fuente = (Button.Tag as Tuple<Font, ToolTip, string>).Item1;
            ToolTip ToolTip = (Button.Tag as Tuple<Font, ToolTip, string>).Item2;
            string Titulo = (Button.Tag as Tuple<Font, ToolTip, string>).Item3;

            FormularioDeFuentes.Font = Fuente;
            // On cancel the Tag, text and tooltip stay as they were.
            if (FormularioDeFuentes.ShowDialog(Titulo) != DialogResult.OK) return;
            // Copying into a new Font keeps the Tag independent of the Font object held by the
            // dialog.
            Fuente = new Font(FormularioDeFuentes.Font.Name, FormularioDeFuentes.Font.Size, FormularioDeFuentes.Font.Style);
            Button.Font = new Font(Fuente.Name, 8f, Fuente.Style);
            Button.Text = Fuente.FontFamily.Name;
            ToolTip.SetToolTip(Button, "[" + Fuente.FontFamily.Name + ", " + Fuente.Style.ToString() + ", " + Fuente.Size.ToString() + "]");
            Button.Tag = Tuple.Create(Fuente, ToolTip, Titulo);
        }

        private void ButtonTipoDeLineaClick(object Object, EventArgs EventArgs)
        {
            Button Button = Object as Button;
            ObjectId IdLinetype = (Button.Tag as Tuple<ObjectId, ToolTip>).Item1;
            ToolTip ToolTip = (Button.Tag as Tuple<ObjectId, ToolTip>).Item2;

            // Opens with the current linetype preselected. IncludeByBlockByLayer = false keeps
            // ByBlock and ByLayer out of the offered choices.
            LinetypeDialog LinetypeDialog = new LinetypeDialog { Linetype = IdLinetype, IncludeByBlockByLayer = false };
            if (LinetypeDialog.ShowDialog() == DialogResult.OK)
                using (Transaction Transaction = LinetypeDialog.Linetype.Database.TransactionManager.StartTransaction())
                {
                    // The chosen id goes into the Tag; the record is opened only to read its name
                    // for the button text and tooltip.
                    IdLinetype = LinetypeDialog.Linetype;
                    LinetypeTableRecord LinetypeTableRecord = Transaction.GetObject(new ObjectId(LinetypeDialog.Linetype.OldIdPtr), OpenMode.ForRead) as LinetypeTableRecord;
                    Button.Text = LinetypeTableRecord.Name;
                    ToolTip.SetToolTip(Button, LinetypeTableRecord.Name);
                    Button.Tag = Tuple.Create(IdLinetype, ToolTip);
                }
        }

        private void ButtonGrosorDeLineaClick(object Object, EventArgs EventArgs)
        {
            Button Button = Object as Button;
            LineWeight LineWeight = (Button.Tag as Tuple<LineWeight, ToolTip>).Item1;
            ToolTip ToolTip = (Button.Tag as Tuple<LineWeight, ToolTip>).Item2;

            // Same pattern as the linetype button: preselects the stored weight, excludes
            // ByBlock/ByLayer, and on OK stores the chosen enum value and shows its name.
            LineWeightDialog LineWeightDialog = new LineWeightDialog { LineWeight = LineWeight, IncludeByBlockByLayer = false };
            if (LineWeightDialog.ShowDialog() == DialogResult.OK)
            {
                LineWeight = LineWeightDialog.LineWeight;
                Button.Text = LineWeightDialog.LineWeight.ToString();
                ToolTip.SetToolTip(Button, LineWeightDialog.LineWeight.ToString());
                Button.Tag = Tuple.Create(LineWeight, ToolTip);
            }
        }

        /// <summary>
        /// Accept handler for a new system. The form closes with OK only when the suffix is
        /// non-empty and matches no existing system, compared without regard to case. Otherwise the
        /// label turns red, the alert shows the reason and focus returns to the suffix box.
        /// </summary>
        private void ButtonAceptarReconocerClick(object Object, EventArgs EventArgs)
        {
            // Comprobar SufijoDeCapa de la capa
            if (TextBoxSufijoDeCapa.Text.Length == 0)
            {
                PictureBoxAlerta.BackgroundImage = Properties.Resources.Incorrecto;
                ToolTipAlerta.SetToolTip(PictureBoxAlerta, "Debe escribir un sufijo.");
                LabelSufijoCapas.ForeColor = Color.Red;
                TextBoxSufijoDeCapa.Focus();
            }
            else // Comprobar que el SufijoDeCapa de la capa NO exista
            {
                foreach (SistemaDeRegulacion SistemaDeRegulacion in Documento.SistemasDeRegulacion.Values)
                {
                    if (SistemaDeRegulacion.Sufijo.ToLower().Equals(TextBoxSufijoDeCapa.Text.ToLower()))
                    {
                        PictureBoxAlerta.BackgroundImage = Properties.Resources.Incorrecto;
                        ToolTipAlerta.SetToolTip(PictureBoxAlerta, "Sufijo no disponible.");
                        LabelSufijoCapas.ForeColor = Color.Red;
                        TextBoxSufijoDeCapa.Focus();
                        return;
                    }
                }
                // ShowDialog then returns OK, after which the public properties read the
                // still-populated controls.
                DialogResult = DialogResult.OK;
                Close();
            }
        }

        /// <summary>
        /// Accept handler for an existing system. The master button's state goes to
        /// Capa.Actualizar, and each row's visibility, colour, transparency, line type and weight
        /// go to its style, followed by the two fonts. The suffix box is disabled on this path, so
        /// there is nothing to validate.
        /// </summary>
        private void ButtonAceptarModificarClick(object Object, EventArgs EventArgs)
        {
            // Actualizar capa
            SistemaDeRegulacion.Capa.Actualizar(Convert.ToBoolean(ButtonEncendidaCapa.Tag));

            // Actualizar estilo de área
            SistemaDeRegulacion.EstiloDeArea.Actualizar(Convert.ToBoolean(ButtonEncendidaCapaDeArea.Tag), ButtonColorCapaDeArea.BackColor, Convert.ToInt32(NumericUpDownTranspCapaDeArea.Value), (ButtonTipoLineaCapaDeArea.Tag as Tuple<ObjectId, ToolTip>).Item1, (ButtonGrosorLineaCapaDeArea.Tag as Tuple<LineWeight, ToolTip>).Item1);

            // Actualizar estilo de colector
            SistemaDeRegulacion.EstiloDeColector.Actualizar(Convert.ToBoolean(ButtonEncendidaCapaDeColector.Tag), ButtonColorCapaDeColector.BackColor, Convert.ToInt32(NumericUpDownTranspCapaDeColector.Value), (ButtonTipoLineaCapaDeColector.Tag as Tuple<ObjectId, ToolTip>).Item1, (ButtonGrosorLineaCapaDeColector.Tag as Tuple<LineWeight, ToolTip>).Item1);

            // Actualizar estilo de tapas
            SistemaDeRegulacion.EstiloDeTapas.Actualizar(Convert.ToBoolean(ButtonEncendidaCapaDeTapas.Tag), ButtonColorCapaDeTapas.BackColor, Convert.ToInt32(NumericUpDownTranspCapaDeTapas.Value), (ButtonTipoLineaCapaDeTapas.Tag as Tuple<ObjectId, ToolTip>).Item1, (ButtonGrosorLineaCapaDeTapas.Tag as Tuple<LineWeight, ToolTip>).Item1);

            // Actualizar estilo de cámaras
            SistemaDeRegulacion.EstiloDeCamaras.Actualizar(Convert.ToBoolean(ButtonEncendidaCapaDeCamaras.Tag), ButtonColorCapaDeCamaras.BackColor, Convert.ToInt32(NumericUpDownTranspCapaDeCamaras.Value), (ButtonTipoLineaCapaDeCamaras.Tag as Tuple<ObjectId, ToolTip>).Item1, (ButtonGrosorLineaCapaDeCamaras.Tag as Tuple<LineWeight, ToolTip>).Item1);

            // Actualizar estilo de dren
            SistemaDeRegulacion.EstiloDeDren.Actualizar(Convert.ToBoolean(ButtonEncendidaCapaDeDren.Tag), ButtonColorCapaDeDren.BackColor, Convert.ToInt32(NumericUpDownTranspCapaDeDren.Value), (ButtonTipoLineaCapaDeDren.Tag as Tuple<ObjectId, ToolTip>).Item1, (ButtonGrosorLineaCapaDeDren.Tag as Tuple<LineWeight, ToolTip>).Item1);

            // Actualizar estilo de pozos
            SistemaDeRegulacion.EstiloDePozos.Actualizar(Convert.ToBoolean(ButtonEncendidaCapaDePozos.Tag), ButtonColorCapaDePozos.BackColor, Convert.ToInt32(NumericUpDownTranspCapaDePozos.Value), (ButtonTipoLineaCapaDePozos.Tag as Tuple<ObjectId, ToolTip>).Item1, (ButtonGrosorLineaCapaDePozos.Tag as Tuple<LineWeight, ToolTip>).Item1);

            // Actualizar estilo de etiquetas de pozos
            SistemaDeRegulacion.EstiloDePozosEtiquetas.Actualizar(Convert.ToBoolean(ButtonEncendidaCapaDePozosEtiquetas.Tag), ButtonColorCapaDePozosEtiquetas.BackColor, Convert.ToInt32(NumericUpDownTranspCapaDePozosEtiquetas.Value), (ButtonTipoLineaCapaDePozosEtiquetas.Tag as Tuple<ObjectId, ToolTip>).Item1, (ButtonGrosorLineaCapaDePozosEtiquetas.Tag as Tuple<LineWeight, ToolTip>).Item1);

            // Actualizar estilo de numeración de pozos
            SistemaDeRegulacion.EstiloDePozosNumeracion.Actualizar(Convert.ToBoolean(ButtonEncendidaCapaDePozosNumeracion.Tag), ButtonColorCapaDePozosNumeracion.BackColor, Convert.ToInt32(NumericUpDownTranspCapaDePozosNumeracion.Value));

            // Actualizar estilo de texto de etiquetas de pozos
            SistemaDeRegulacion.EstiloDeTextoDePozosEtiquetas.Actualizar((ButtonFuenteCapaDePozosEtiquetas.Tag as Tuple<Font, ToolTip, string>).Item1);

            // Actualizar estilo de texto de numeración de pozos
            SistemaDeRegulacion.EstiloDeTextoDePozosNumeracion.Actualizar((ButtonFuenteCapaDePozosNumeracion.Tag as Tuple<Font, ToolTip, string>).Item1);

            // Reached only when every Actualizar call returns normally; an exception skips setting
            // OK and closing.
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
