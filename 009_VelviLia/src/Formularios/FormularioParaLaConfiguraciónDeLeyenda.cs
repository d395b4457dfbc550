/*
 * Edits a Leyenda in a dialog. The constructor copies its five colors, four values and unit into
 * the color buttons, numeric boxes and label. The user can change those controls with a color
 * picker, a palette chooser, a color reversal or a preset of evenly spaced values. Aceptar writes
 * the controls back into the same Leyenda and returns OK, while Cancelar closes without writing
 * anything back.
 */
using Autodesk.AutoCAD.Windows;
using MileLio.SPE.DTO;
using System;
using System.Windows.Forms;

namespace VelviLia.Formularios
{
    public partial class FormularioParaLaConfiguraciónDeLeyenda : Form
    {
        /// <summary>
        /// The instance passed to the constructor; CargarALeyenda writes into this same object, so
        /// the caller sees the edits through its own reference after an OK result.
        /// </summary>
        public Leyenda Leyenda;

        public FormularioParaLaConfiguraciónDeLeyenda(Leyenda Leyenda)
        {
            InitializeComponent();
            this.Leyenda = Leyenda;
            // Runs after InitializeComponent because it sets properties on the controls that call
            // creates.
            CargarAFormulario();
        }
        public void NombreGrupo(string Nombre)
        {
            GroupBox.Text = Nombre;
        }
        public void CargarAFormulario()
        {
            var C1 = Leyenda.Color1;
            var C2 = Leyenda.Color2;
            var C3 = Leyenda.Color3;
            var C4 = Leyenda.Color4;
            var C5 = Leyenda.Color5;

            // Converts each color by R, G and B only, so alpha is dropped and the button color is
            // opaque (alpha 255).
            ButtonColor1.BackColor = System.Drawing.Color.FromArgb(C1.R, C1.G, C1.B);
            ButtonColor2.BackColor = System.Drawing.Color.FromArgb(C2.R, C2.G, C2.B);
            ButtonColor3.BackColor = System.Drawing.Color.FromArgb(C3.R, C3.G, C3.B);
            ButtonColor4.BackColor = System.Drawing.Color.FromArgb(C4.R, C4.G, C4.B);
            ButtonColor5.BackColor = System.Drawing.Color.FromArgb(C5.R, C5.G, C5.B);

            // Setting Value throws ArgumentOutOfRangeException if the converted double falls
            // outside the box's Minimum or Maximum.
            NumericUpDownN1.Value = Convert.ToDecimal(Leyenda.Valor1);
            NumericUpDownN2.Value = Convert.ToDecimal(Leyenda.Valor2);
            NumericUpDownN3.Value = Convert.ToDecimal(Leyenda.Valor3);
            NumericUpDownN4.Value = Convert.ToDecimal(Leyenda.Valor4);

            // The unit is only displayed; CargarALeyenda does not write it back.
            LabelUnidad.Text = Leyenda.Unidad;
        }
        public void CargarALeyenda()
        {
            var Color1 = ButtonColor1.BackColor;
            Leyenda.Color1 = System.Windows.Media.Color.FromRgb(Color1.R, Color1.G, Color1.B);

            var Color2 = ButtonColor2.BackColor;
            Leyenda.Color2 = System.Windows.Media.Color.FromRgb(Color2.R, Color2.G, Color2.B);

            var Color3 = ButtonColor3.BackColor;
            Leyenda.Color3 = System.Windows.Media.Color.FromRgb(Color3.R, Color3.G, Color3.B);

            var Color4 = ButtonColor4.BackColor;
            Leyenda.Color4 = System.Windows.Media.Color.FromRgb(Color4.R, Color4.G, Color4.B);

            var Color5 = ButtonColor5.BackColor;
            Leyenda.Color5 = System.Windows.Media.Color.FromRgb(Color5.R, Color5.G, Color5.B);

            // Only the four values and five colors are written back; DecimalPlaces affects
            // display, not the stored decimal.
            Leyenda.Valor1 = Convert.ToDouble(NumericUpDownN1.Value);
            Leyenda.Valor2 = Convert.ToDouble(NumericUpDownN2.Value);
            Leyenda.Valor3 = Convert.ToDouble(NumericUpDownN3.Value);
            Leyenda.Valor4 = Convert.ToDouble(NumericUpDownN4.Value);
        }
        /// <summary>
        /// Shows the AutoCAD color dialog and, only on OK, repaints the given button with the
        /// chosen color; on cancel the button keeps its color.
        /// </summary>
        public static void FormularioColor(Button Btn)
        {
            Autodesk.AutoCAD.Windows.ColorDialog FormularioDeSeleccionDeColor = new Autodesk.AutoCAD.Windows.ColorDialog();

            if (FormularioDeSeleccionDeColor.ShowDialog() == DialogResult.OK)
            {
                Btn.BackColor = System.Drawing.Color.FromArgb(FormularioDeSeleccionDeColor.Color.ColorValue.ToArgb());
            }
        }
        /// <summary>
        /// All five color buttons share this handler, and sender tells which one to repaint.
        /// </summary>
        private void ButtonColor1_Click(object sender, EventArgs e)
        {
            FormularioColor((Button)sender);
        }

        private void NumericUpDownN1_ValueChanged(object sender, EventArgs e)
        {

        }

        private void NumericUpDownN2_ValueChanged(object sender, EventArgs e)
        {

        }

        private void NumericUpDownN3_ValueChanged(object sender, EventArgs e)
        {

        }

        private void NumericUpDownN4_ValueChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Sets fixed cut points 0.2, 0.4, 0.6 and 0.8, in equal steps of 0.2, whatever the
        /// previous values were.
        /// </summary>
        private void ButtonIntervalosIguales_Click(object sender, EventArgs e)
        {
            NumericUpDownN1.Value = 0.2m;
            NumericUpDownN2.Value = 0.4m;
            NumericUpDownN3.Value = 0.6m;
            NumericUpDownN4.Value = 0.8m;
        }

        private void ButtonCantidadesIguales_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Reads Colores indices 0 to 4 into the buttons in order, and does so only when the
        /// palette dialog returns OK.
        /// </summary>
        private void ButtonPaletaDeColor_Click(object sender, EventArgs e)
        {
            var PaletaDeColor = new FormularioParaLaSeleccionDePaletaDeColor();

            if (PaletaDeColor.ShowDialog() == DialogResult.OK) 
            {
                ButtonColor1.BackColor = PaletaDeColor.Colores[0];
                ButtonColor2.BackColor = PaletaDeColor.Colores[1];
                ButtonColor3.BackColor = PaletaDeColor.Colores[2];
                ButtonColor4.BackColor = PaletaDeColor.Colores[3];
                ButtonColor5.BackColor = PaletaDeColor.Colores[4];
            }
        }

        /// <summary>
        /// Reverses the color order by swapping 1 with 5 and 2 with 4, and 3 stays put: A,B,C,D,E
        /// becomes E,D,C,B,A. Colors 1 and 2 are saved first because they are overwritten before
        /// being copied to 5 and 4.
        /// </summary>
        private void ButtonInvertirColores_Click(object sender, EventArgs e)
        {
            var Color1 = ButtonColor1.BackColor;
            var Color2 = ButtonColor2.BackColor;

            ButtonColor2.BackColor = ButtonColor4.BackColor;
            ButtonColor1.BackColor = ButtonColor5.BackColor;
            ButtonColor4.BackColor = Color2;
            ButtonColor5.BackColor = Color1;
        }
        private void ButtonAceptar_Click(object sender, EventArgs e)
        {
            // Writes back before closing, so the Leyenda is already updated when the caller's
            // ShowDialog returns OK.
            CargarALeyenda();
            DialogResult = DialogResult.OK;
            Close();
        }

        private void ButtonCancelar_Click(object sender, EventArgs e)
        {
            // Closes without calling CargarALeyenda.
            DialogResult = DialogResult.Cancel;
            Close();
        }
    }
}
