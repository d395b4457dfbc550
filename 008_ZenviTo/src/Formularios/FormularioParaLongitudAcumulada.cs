/*
 * Edits the network-wide settings for sanitary population by accumulated length: the project
 * population, the allotment per person, the contribution percentage and the safety coefficient. It
 * shows the network length and the resulting density, which is recomputed whenever the population
 * changes. Aceptar writes all values and the on/off choice to the Red.
 */
using System;
using System.Windows.Forms;

namespace ZenviTo
{
    /// <summary>
    /// Sanitary population by accumulated length: the project population spread over the length
    /// of the network (hab/m), with the allotment, the contribution and the safety coefficient.
    /// Aceptar writes them to the network.
    /// </summary>
    internal class FormularioParaLongitudAcumulada : Form
    {
        // .: Constructor :.
        internal FormularioParaLongitudAcumulada(Red Red)
        {
            this.Red = Red;
            InitializeComponent();
            // Fills the density box once at start, since ValueChanged is wired only after the
            // starting population is set.
            ActualizarDensidad(null, EventArgs.Empty);
        }

        // .: Atributos :.
        private Red Red;
        private NumericUpDown NumericUpDownPoblacionTotal, NumericUpDownDotacionPorPersona, NumericUpDownAportacion, NumericUpDownCoeficienteDeSeguridad;
        private TextBox TextBoxLongitud, TextBoxDensidad;
        private CheckBox CheckBoxUsarPoblacionPorLongitudAcumulada;

        private void ActualizarDensidad(object Object, EventArgs EventArgs)
        {
            // Density is population over network length. For example, 5000 hab over 2500 m shows
            // "2.0000". A length of zero or less shows "0" so that no division by zero is done.
            TextBoxDensidad.Text = Red.Longitud > 0 ? (Convert.ToDouble(NumericUpDownPoblacionTotal.Value) / Red.Longitud).ToString("N4") : "0";
        }
        private void ButtonAceptarClick(object Object, EventArgs EventArgs)
        {
            Red.UsarPoblacionPorLongitudAcumulada = CheckBoxUsarPoblacionPorLongitudAcumulada.Checked;
            Red.PoblacionTotal = Convert.ToDouble(NumericUpDownPoblacionTotal.Value);
            Red.DotacionPorPersona = Convert.ToDouble(NumericUpDownDotacionPorPersona.Value);
            // Stored as an integer percentage; the control allows no decimals and a range of 0 to
            // 100.
            Red.AportacionDeLongitudAcumulada = Convert.ToInt32(NumericUpDownAportacion.Value);
            Red.CoeficienteDeSeguridad = Convert.ToDouble(NumericUpDownCoeficienteDeSeguridad.Value);
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// The safety coefficient control starts at 1, so that value cannot be entered below 1.
        /// </summary>
        private void InitializeComponent()
        {
            var T = Disposicion.Tabla(this, 420, 260);
            T.SuspendLayout();
            CheckBoxUsarPoblacionPorLongitudAcumulada = Disposicion.Fila(T, null, new CheckBox { Text = "Usar población por longitud acumulada", Checked = Red.UsarPoblacionPorLongitudAcumulada });
            NumericUpDownPoblacionTotal = Disposicion.Fila(T, "Población de proyecto (hab)", Disposicion.Numero(Convert.ToDecimal(Red.PoblacionTotal), 0M, 100000000M, 0));
            TextBoxLongitud = Disposicion.Fila(T, "Longitud de la red (m)", new TextBox { ReadOnly = true, Text = Red.Longitud.ToString("N2") });
            TextBoxDensidad = Disposicion.Fila(T, "Densidad (hab/m)", new TextBox { ReadOnly = true });
            NumericUpDownDotacionPorPersona = Disposicion.Fila(T, "Dotación (l/hab/día)", Disposicion.Numero(Convert.ToDecimal(Red.DotacionPorPersona), 0M, 10000M, 1));
            NumericUpDownAportacion = Disposicion.Fila(T, "Aportación (%)", Disposicion.Numero(Red.AportacionDeLongitudAcumulada, 0M, 100M, 0));
            NumericUpDownCoeficienteDeSeguridad = Disposicion.Fila(T, "Coeficiente de seguridad", Disposicion.Numero(Convert.ToDecimal(Red.CoeficienteDeSeguridad), 1M, 10M, 2));
            NumericUpDownPoblacionTotal.ValueChanged += ActualizarDensidad;
            Disposicion.Botones(this, T, ButtonAceptarClick);
            Text = "Longitud Acumulada Red [" + Red.Sufijo + "]";
            T.ResumeLayout(false);
        }
    }
}
