/*
 * Collects area, runoff coefficient and rain intensity for one tramo and shows the resulting flow
 * as soon as any of them changes. The flow comes from
 * MotorParaMetodosDeGastoPico.RacionalAmericano.Gasto. Aceptar writes the three inputs and the
 * flow to the tramo and switches the tramo to the simplified storm flow.
 */
using System;
using System.Windows.Forms;

namespace ZenviTo
{
    /// <summary>
    /// Simplified storm flow of a tramo by the rational method, Q = 2.778 · A(ha) · C · i / 1000
    /// in m³/s. The "..." button closes the dialog with Yes so the caller can pick a polyline and
    /// pass its area to AsignarArea; the dialog is then shown again with the values kept.
    /// </summary>
    internal class FormularioParaGastoSimplificadoPluvial : Form
    {
        // .: Constructor :.
        internal FormularioParaGastoSimplificadoPluvial(ZenviTo.Tramo Tramo)
        {
            this.Tramo = Tramo;
            InitializeComponent();
            // Runs after InitializeComponent so TextBoxGasto exists; the starting values are set
            // before ValueChanged is wired, so this call fills the box the first time.
            ActualizarGasto(null, EventArgs.Empty);
        }

        // .: Atributos :.
        private ZenviTo.Tramo Tramo;
        private NumericUpDown NumericUpDownArea, NumericUpDownCoeficienteDeEscurrimiento, NumericUpDownIntensidadDeLluvia;
        private TextBox TextBoxGasto;

        /// <summary>
        /// Recomputed on every read from the current control values, so the shown flow and the
        /// stored flow always use the same inputs.
        /// </summary>
        private double Gasto => MotorParaMetodosDeGastoPico.RacionalAmericano.Gasto(Convert.ToDouble(NumericUpDownArea.Value), Convert.ToDouble(NumericUpDownCoeficienteDeEscurrimiento.Value), Convert.ToDouble(NumericUpDownIntensidadDeLluvia.Value));

        internal void AsignarArea(double Area)
        {
            // Capped at Maximum (1,000,000,000) because NumericUpDown throws when Value is set
            // above its Maximum.
            NumericUpDownArea.Value = Math.Min(NumericUpDownArea.Maximum, Convert.ToDecimal(Area));
        }
        private void ActualizarGasto(object Object, EventArgs EventArgs)
        {
            // The value is scaled by 1000 only for the l/s box; the tramo receives the unscaled
            // Gasto.
            TextBoxGasto.Text = (Gasto * 1000).ToString("N3");
        }
        private void ButtonSeleccionarAreaClick(object Object, EventArgs EventArgs)
        {
            // Setting DialogResult on a modal form closes it, and no tramo field is written here.
            DialogResult = DialogResult.Yes;
        }
        private void ButtonAceptarClick(object Object, EventArgs EventArgs)
        {
            Tramo.GastoSimplificadoPluvialArea = Convert.ToDouble(NumericUpDownArea.Value);
            Tramo.GastoSimplificadoPluvialCoeficienteDeEscurrimiento = Convert.ToDouble(NumericUpDownCoeficienteDeEscurrimiento.Value);
            Tramo.GastoSimplificadoPluvialIntensidadDeLluvia = Convert.ToDouble(NumericUpDownIntensidadDeLluvia.Value);
            Tramo.GastoSimplificadoPluvial = Gasto;
            // Set only on Aceptar, so closing through the area button or Cancel leaves the tramo's
            // choice of flow unchanged.
            Tramo.UsarGastoSimplificadoPluvial = true;
            DialogResult = DialogResult.OK;
            Close();
        }

        private void InitializeComponent()
        {
            var T = Disposicion.Tabla(this, 400, 230);
            T.SuspendLayout();
            NumericUpDownArea = Disposicion.Fila(T, "Área (m²)", Disposicion.Numero(Convert.ToDecimal(Tramo.GastoSimplificadoPluvialArea), 0M, 1000000000M, 2));
            var ButtonSeleccionarArea = Disposicion.Fila(T, null, new Button { Text = "Seleccionar área en el dibujo..." });
            NumericUpDownCoeficienteDeEscurrimiento = Disposicion.Fila(T, "Coeficiente de escurrimiento", Disposicion.Numero(Convert.ToDecimal(Tramo.GastoSimplificadoPluvialCoeficienteDeEscurrimiento), 0M, 1M, 2));
            NumericUpDownIntensidadDeLluvia = Disposicion.Fila(T, "Intensidad de lluvia (mm/h)", Disposicion.Numero(Convert.ToDecimal(Tramo.GastoSimplificadoPluvialIntensidadDeLluvia), 0M, 10000M, 2));
            TextBoxGasto = Disposicion.Fila(T, "Gasto (l/s)", new TextBox { ReadOnly = true });
            NumericUpDownCoeficienteDeEscurrimiento.Increment = 0.05M;
            ButtonSeleccionarArea.Click += ButtonSeleccionarAreaClick;
            NumericUpDownArea.ValueChanged += ActualizarGasto;
            NumericUpDownCoeficienteDeEscurrimiento.ValueChanged += ActualizarGasto;
            NumericUpDownIntensidadDeLluvia.ValueChanged += ActualizarGasto;
            Disposicion.Botones(this, T, ButtonAceptarClick);
            Text = "Gasto Simplificado Pluvial Tramo [" + Tramo.PozoInicial.Id + " - " + Tramo.PozoFinal.Id + "]";
            T.ResumeLayout(false);
        }
    }
}
