/*
 * Base dialog for the styles of a drawn object. Derived forms build the style table by calling
 * AgregarTitulo, AgregarEstilo, AgregarFuente and AgregarNumero, which append rows in call order.
 * They then call ReconocerBase for a new object or ModificarBase for an existing one. Each choice
 * lives in its control: on/off in a button's Tag, colour in a BackColor, font in the font button's
 * Tag. The properties and the Estilo helpers read these back. Aceptar validates the suffix for a
 * new object or writes the styles back for an existing one; Cancelar closes without writing.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using BraroMex;

namespace ZenviTo
{
    /// <summary>
    /// Common part of the design dialogs of a network, a basin and a profile: the layer suffix,
    /// one row per display style (on/off, colour, transparency) and one font button per text
    /// style. Reconocer returns new styles from the rows; Modificar fills the rows from the
    /// existing object and writes them back to it on Aceptar.
    /// </summary>
    internal class FormularioParaDiseñoConEstilos : Form
    {
        // .: Fila de un estilo :.
        protected class FilaDeEstilo
        {
            /// <summary>
            /// Its Tag holds a bool that ButtonEncendidaClick flips and Visible reads back.
            /// </summary>
            internal Button ButtonEncendida;
            internal Button ButtonColor;
            /// <summary>
            /// Transparency chosen here ranges from 0 to 90.
            /// </summary>
            internal NumericUpDown NumericUpDownTransp;
            internal bool Visible => Convert.ToBoolean(ButtonEncendida.Tag);
            internal Color Color => ButtonColor.BackColor;
            internal int Transparencia => Convert.ToInt32(NumericUpDownTransp.Value);
        }

        // .: Atributos :.
        protected Documento Documento;
        /// <summary>
        /// The layer name shown is always this prefix followed by the suffix.
        /// </summary>
        protected readonly string PrefijoDeCapa;
        protected readonly List<FilaDeEstilo> Filas = new List<FilaDeEstilo>();
        /// <summary>
        /// Filled only by ModificarBase. It stays empty for a new object, so AplicarCambios then
        /// writes no style.
        /// </summary>
        protected readonly List<Tuple<Estilo, FilaDeEstilo>> EstilosAModificar = new List<Tuple<Estilo, FilaDeEstilo>>();
        protected readonly List<Tuple<EstiloDeTexto, Button>> EstilosDeTextoAModificar = new List<Tuple<EstiloDeTexto, Button>>();
        /// <summary>
        /// One font dialog is reused for every font button.
        /// </summary>
        private readonly BraroMex.FormularioDeFuentes FormularioDeFuentes = new BraroMex.FormularioDeFuentes();
        private readonly ToolTip ToolTip = new ToolTip();
        /// <summary>
        /// Set only by ModificarBase. It switches Aceptar from checking the suffix to applying the
        /// changes.
        /// </summary>
        private bool Modificando;

        // .: Controles :.
        protected TableLayoutPanel TableLayoutPanel;
        protected TableLayoutPanel TableLayoutPanelEstilos;
        protected Label LabelSufijoCapas;
        protected TextBox TextBoxSufijoDeCapa;
        protected TextBox TextBoxNombreDeCapa;
        protected CheckBox CheckBoxConservarCambiosDeUsuario;
        protected Button ButtonAceptar;
        protected Button ButtonCancelar;

        /// <summary>
        /// Protected: only derived forms create it, and they must add their rows after this
        /// constructor has built the tables.
        /// </summary>
        protected FormularioParaDiseñoConEstilos(Documento Documento, string PrefijoDeCapa, string Titulo)
        {
            this.Documento = Documento;
            this.PrefijoDeCapa = PrefijoDeCapa;
            InitializeComponent(Titulo);
        }

        // .: Propiedades :.
        internal string SufijoDeCapa => TextBoxSufijoDeCapa.Text;
        internal bool ConservarCambiosDeUsuario => CheckBoxConservarCambiosDeUsuario.Checked;
        /// <summary>
        /// Read by the caller after the dialog closes. Each read builds a new Capa from the layer
        /// name shown.
        /// </summary>
        internal Capa Capa => new Capa(Documento, TextBoxNombreDeCapa.Text);

        /// <summary>
        /// The suffixes already taken by objects of the same kind, compared without case.
        /// </summary>
        protected virtual IEnumerable<string> SufijosUsados => Enumerable.Empty<string>();

        /// <summary>
        /// Builds a fresh style from the current state of the row's controls.
        /// </summary>
        protected Estilo Estilo(FilaDeEstilo Fila) => new Estilo(Documento, Fila.Visible, Fila.Color, Fila.Transparencia);
        /// <summary>
        /// Uses the full-size font kept in the Tag by MostrarFuente, not the button's own 8-point
        /// display font.
        /// </summary>
        protected EstiloDeTexto EstiloDeTexto(string Nombre, Button ButtonFuente) => new EstiloDeTexto(Documento, Nombre, ButtonFuente.Tag as Font);

        protected void AgregarTitulo(string Titulo)
        {
            var Label = new Label { Text = Titulo, AutoSize = true, Font = new Font(Font, FontStyle.Bold), Margin = new Padding(3, 8, 3, 3) };
            // The label goes in the next free row and spans all four columns. RowCount grows by
            // one, so the next row starts below it.
            TableLayoutPanelEstilos.Controls.Add(Label, 0, TableLayoutPanelEstilos.RowCount);
            TableLayoutPanelEstilos.SetColumnSpan(Label, 4);
            TableLayoutPanelEstilos.RowCount++;
        }
        protected FilaDeEstilo AgregarEstilo(string Nombre, Color Color)
        {
            // Every row starts switched on, with the given colour and no transparency.
            var Fila = new FilaDeEstilo
            {
                ButtonEncendida = new Button { Tag = true, Text = "Sí", Width = 40, FlatStyle = FlatStyle.Flat },
                ButtonColor = new Button { BackColor = Color, Width = 60, FlatStyle = FlatStyle.Flat },
                NumericUpDownTransp = new NumericUpDown { Minimum = 0, Maximum = 90, Width = 50 },
            };
            Fila.ButtonEncendida.Click += ButtonEncendidaClick;
            Fila.ButtonColor.Click += ButtonColorClick;
            // Post-increment: Renglon is the index of the new row, while RowCount already counts
            // it.
            int Renglon = TableLayoutPanelEstilos.RowCount++;
            TableLayoutPanelEstilos.Controls.Add(new Label { Text = Nombre, AutoSize = true, Anchor = AnchorStyles.Left }, 0, Renglon);
            TableLayoutPanelEstilos.Controls.Add(Fila.ButtonEncendida, 1, Renglon);
            TableLayoutPanelEstilos.Controls.Add(Fila.ButtonColor, 2, Renglon);
            TableLayoutPanelEstilos.Controls.Add(Fila.NumericUpDownTransp, 3, Renglon);
            // Filas keeps the rows in the order they were added.
            Filas.Add(Fila);
            return Fila;
        }
        /// <summary>
        /// The button is returned rather than stored. The caller keeps it to pass to EstiloDeTexto
        /// or ModificarBase.
        /// </summary>
        protected Button AgregarFuente(string Nombre, Font Fuente)
        {
            var Button = new Button { Dock = DockStyle.Fill, FlatStyle = FlatStyle.Flat };
            MostrarFuente(Button, Fuente);
            Button.Click += ButtonFuenteClick;
            int Renglon = TableLayoutPanelEstilos.RowCount++;
            TableLayoutPanelEstilos.Controls.Add(new Label { Text = Nombre, AutoSize = true, Anchor = AnchorStyles.Left }, 0, Renglon);
            TableLayoutPanelEstilos.Controls.Add(Button, 1, Renglon);
            TableLayoutPanelEstilos.SetColumnSpan(Button, 3);
            return Button;
        }
        protected NumericUpDown AgregarNumero(string Nombre, decimal Valor, decimal Minimo, decimal Maximo, int Decimales)
        {
            // Minimum and Maximum are assigned before Value in the initializer, so Valor is
            // checked against the given range and a value outside it throws. The step is 0.1 when
            // there are decimals, otherwise 1.
            var NumericUpDown = new NumericUpDown { Minimum = Minimo, Maximum = Maximo, DecimalPlaces = Decimales, Increment = Decimales > 0 ? 0.1M : 1M, Value = Valor, Dock = DockStyle.Fill };
            int Renglon = TableLayoutPanelEstilos.RowCount++;
            TableLayoutPanelEstilos.Controls.Add(new Label { Text = Nombre, AutoSize = true, Anchor = AnchorStyles.Left }, 0, Renglon);
            TableLayoutPanelEstilos.Controls.Add(NumericUpDown, 1, Renglon);
            TableLayoutPanelEstilos.SetColumnSpan(NumericUpDown, 3);
            return NumericUpDown;
        }
        private void MostrarFuente(Button Button, Font Fuente)
        {
            // The Tag keeps the chosen font at full size. The button shows the name at 8 points in
            // the same style, and the tooltip gives family, style and size.
            Button.Tag = Fuente;
            Button.Text = Fuente.Name;
            Button.Font = new Font(Fuente.Name, 8F, Fuente.Style);
            ToolTip.SetToolTip(Button, "[" + Fuente.FontFamily.Name + ", " + Fuente.Style.ToString() + ", " + Fuente.Size.ToString() + "]");
        }

        /// <summary>
        /// Sets the dialog up for a new object. Call Reconocer or Modificar once per form.
        /// </summary>
        protected void ReconocerBase()
        {
            // A new object has no user changes to keep, so the box stays checked and disabled.
            CheckBoxConservarCambiosDeUsuario.Enabled = false;
            ActiveControl = TextBoxSufijoDeCapa;
        }
        /// <summary>
        /// Fills the rows from the existing styles. The suffix is locked because the layer and the
        /// text style names are derived from it.
        /// </summary>
        protected void ModificarBase(string Sufijo, List<Tuple<Estilo, FilaDeEstilo>> Estilos, List<Tuple<EstiloDeTexto, Button>> EstilosDeTexto)
        {
            Modificando = true;
            Text = Text + " [" + Sufijo + "]";
            TextBoxSufijoDeCapa.Text = Sufijo;
            TextBoxSufijoDeCapa.Enabled = false;
            TextBoxNombreDeCapa.Text = PrefijoDeCapa + Sufijo;
            foreach (var E in Estilos)
            {
                // A null style leaves its row at the defaults but is still added to the list
                // below. AplicarCambios then skips it through the null-conditional call.
                if (E.Item1 is null) continue;
                E.Item2.ButtonEncendida.Tag = E.Item1.Visible;
                E.Item2.ButtonEncendida.Text = E.Item1.Visible ? "Sí" : "No";
                E.Item2.ButtonColor.BackColor = E.Item1.Color;
                // Clamped to the control's 0 to 90 range, because assigning a value outside it
                // would throw.
                E.Item2.NumericUpDownTransp.Value = Math.Min(90, Math.Max(0, E.Item1.Transparencia));
            }
            // A copy of the style's font is shown, so the Tag never holds the style's own Font
            // object.
            foreach (var E in EstilosDeTexto) if (E.Item1 != null) MostrarFuente(E.Item2, new Font(E.Item1.Fuente.Name, E.Item1.Fuente.Size, E.Item1.Fuente.Style));
            EstilosAModificar.AddRange(Estilos);
            EstilosDeTextoAModificar.AddRange(EstilosDeTexto);
            // Focus goes to Aceptar because the suffix box has just been disabled.
            ActiveControl = ButtonAceptar;
        }
        /// <summary>
        /// Writes the rows back to the styles given to ModificarBase; the derived form writes the
        /// rest of its values in AplicarCambios.
        /// </summary>
        protected virtual void AplicarCambios()
        {
            // Only visibility, colour and transparency come from the row; line type and thickness
            // are passed back unchanged. An override that skips this base call leaves the style
            // rows unwritten.
            foreach (var E in EstilosAModificar) E.Item1?.Actualizar(E.Item2.Visible, E.Item2.Color, E.Item2.Transparencia, E.Item1.TipoDeLinea.ObjectId, E.Item1.GrosorDeLinea);
            foreach (var E in EstilosDeTextoAModificar) E.Item1?.Actualizar(E.Item2.Tag as Font);
        }

        private void ButtonEncendidaClick(object Object, EventArgs EventArgs)
        {
            Button Button = Object as Button;
            // The Tag flips between true and false and the text follows it.
            bool Encendida = !Convert.ToBoolean(Button.Tag);
            Button.Tag = Encendida;
            Button.Text = Encendida ? "Sí" : "No";
        }
        private void ButtonColorClick(object Object, EventArgs EventArgs)
        {
            Autodesk.AutoCAD.Windows.ColorDialog ColorDialog = new Autodesk.AutoCAD.Windows.ColorDialog();
            // Cancelling leaves the colour unchanged. On OK the alpha channel is copied along with
            // red, green and blue.
            if (ColorDialog.ShowDialog() == DialogResult.OK)
                (Object as Button).BackColor = Color.FromArgb(ColorDialog.Color.ColorValue.A, ColorDialog.Color.ColorValue.R, ColorDialog.Color.ColorValue.G, ColorDialog.Color.ColorValue.B);
        }
        private void ButtonFuenteClick(object Object, EventArgs EventArgs)
        {
            Button Button = Object as Button;
            // The button's current font is preselected, and cancelling keeps it.
            FormularioDeFuentes.Font = Button.Tag as Font;
            if (FormularioDeFuentes.ShowDialog("Fuente") != DialogResult.OK) return;
            // A new Font is built from the dialog's choice, so the Tag never holds the dialog's
            // own object.
            MostrarFuente(Button, new Font(FormularioDeFuentes.Font.Name, FormularioDeFuentes.Font.Size, FormularioDeFuentes.Font.Style));
        }
        void TextBoxSufijoKeyPress(object Object, KeyPressEventArgs KeyPressEventArgs)
        {
            // Only ASCII letters, digits, underscore and backspace get through; a space becomes "_".
            if (KeyPressEventArgs.KeyChar == ' ') { KeyPressEventArgs.KeyChar = '_'; return; }
            if (!(char.IsLetterOrDigit(KeyPressEventArgs.KeyChar) && KeyPressEventArgs.KeyChar < 128 || KeyPressEventArgs.KeyChar == (char)Keys.Back || KeyPressEventArgs.KeyChar == '_')) KeyPressEventArgs.Handled = true;
        }
        void TextBoxSufijoTextChanged(object Object, EventArgs EventArgs)
        {
            // Clears the red mark left by a rejected suffix and keeps the layer name in step with
            // every keystroke.
            LabelSufijoCapas.ForeColor = Color.Black;
            TextBoxNombreDeCapa.Text = PrefijoDeCapa + TextBoxSufijoDeCapa.Text;
        }
        /// <summary>
        /// A new object needs a suffix that no object of the same kind uses yet.
        /// </summary>
        private void ButtonAceptarClick(object Object, EventArgs EventArgs)
        {
            // Existing objects skip the suffix check, since their suffix box is locked, and go
            // straight to AplicarCambios.
            if (!Modificando)
            {
                string Sufijo = TextBoxSufijoDeCapa.Text;
                // SufijosUsados is empty unless a derived form overrides it, so by default only an
                // empty suffix is refused. The comparison ignores case: with "Red1" in use, "red1"
                // is refused.
                if (Sufijo.Length == 0 || SufijosUsados.Any(S => string.Equals(S, Sufijo, StringComparison.OrdinalIgnoreCase)))
                {
                    LabelSufijoCapas.ForeColor = Color.Red;
                    MyMessageBox.Show(Text, Sufijo.Length == 0 ? "Debe escribir un sufijo." : "Sufijo no disponible.", MyMessageBoxIcon.Warning);
                    TextBoxSufijoDeCapa.Focus();
                    return;
                }
            }
            else AplicarCambios();
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// The outer table has five rows: suffix, layer name, the scrolling style table that takes
        /// the remaining height, the keep-changes box and the buttons. In the style table the first
        /// column stretches and the other three fit their controls. Cancelar carries
        /// DialogResult.Cancel, so it closes the form without writing anything.
        /// </summary>
        private void InitializeComponent(string Titulo)
        {
            TableLayoutPanel = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, RowCount = 5, Padding = new Padding(6) };
            TableLayoutPanelEstilos = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 4, RowCount = 0, AutoScroll = true, CellBorderStyle = TableLayoutPanelCellBorderStyle.None };
            LabelSufijoCapas = new Label { Text = "Sufijo:", AutoSize = true, Anchor = AnchorStyles.Left };
            TextBoxSufijoDeCapa = new TextBox { Dock = DockStyle.Fill };
            TextBoxNombreDeCapa = new TextBox { Dock = DockStyle.Fill, ReadOnly = true, Text = PrefijoDeCapa };
            CheckBoxConservarCambiosDeUsuario = new CheckBox { Text = "Conservar cambios de usuario", AutoSize = true, Checked = true };
            ButtonAceptar = new Button { Text = "Aceptar", Anchor = AnchorStyles.Right };
            ButtonCancelar = new Button { Text = "Cancelar", DialogResult = DialogResult.Cancel, Anchor = AnchorStyles.Left };
            TableLayoutPanel.SuspendLayout();

            TableLayoutPanelEstilos.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            for (int i = 0; i < 3; i++) TableLayoutPanelEstilos.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            TableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            TableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            TableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            TableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            TableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            TableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            TableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            TableLayoutPanel.Controls.Add(LabelSufijoCapas, 0, 0);
            TableLayoutPanel.Controls.Add(TextBoxSufijoDeCapa, 1, 0);
            TableLayoutPanel.Controls.Add(new Label { Text = "Capa:", AutoSize = true, Anchor = AnchorStyles.Left }, 0, 1);
            TableLayoutPanel.Controls.Add(TextBoxNombreDeCapa, 1, 1);
            TableLayoutPanel.Controls.Add(TableLayoutPanelEstilos, 0, 2);
            TableLayoutPanel.SetColumnSpan(TableLayoutPanelEstilos, 2);
            TableLayoutPanel.Controls.Add(CheckBoxConservarCambiosDeUsuario, 0, 3);
            TableLayoutPanel.SetColumnSpan(CheckBoxConservarCambiosDeUsuario, 2);
            TableLayoutPanel.Controls.Add(ButtonAceptar, 0, 4);
            TableLayoutPanel.Controls.Add(ButtonCancelar, 1, 4);

            TextBoxSufijoDeCapa.KeyPress += TextBoxSufijoKeyPress;
            TextBoxSufijoDeCapa.TextChanged += TextBoxSufijoTextChanged;
            ButtonAceptar.Click += ButtonAceptarClick;

            AcceptButton = ButtonAceptar;
            CancelButton = ButtonCancelar;
            Controls.Add(TableLayoutPanel);
            ClientSize = new Size(420, 640);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = Titulo;
            TableLayoutPanel.ResumeLayout(false);
            TableLayoutPanel.PerformLayout();
        }
    }
}
