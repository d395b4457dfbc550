/*
 * Edits how a network's sanitary population is computed and its inhabitants per drained unit. Both
 * buttons store the same values through Guardar. They differ only in the result they return and in
 * whether the tramos are overwritten.
 */
using System;
using System.Windows.Forms;

namespace ZenviTo
{
    /// <summary>
    /// Which sanitary contributions the network uses and the inhabitants per drained unit. The
    /// "Asignar por tramo" button closes with Yes so the caller can set the density of single
    /// tramos; Aceptar writes the values and, unless the tramos keep their own density, gives
    /// every tramo the network's density.
    /// </summary>
    internal class FormularioParaConfiguracionDeApotacionesSanitarias : Form
    {
        // .: Constructor :.
        internal FormularioParaConfiguracionDeApotacionesSanitarias(Red Red)
        {
            this.Red = Red;
            InitializeComponent();
        }

        // .: Atributos :.
        private Red Red;
        private CheckBox CheckBoxLongitudAcumulada, CheckBoxUnidadesDrenadas, CheckBoxGastosPuntualesSanitarios, CheckBoxConservarDensidadDeTramos;
        private NumericUpDown NumericUpDownHabitantesPorUnidadesDrenadas;

        /// <summary>
        /// Shared by both buttons, so the Red holds the same values whichever button closes the
        /// form.
        /// </summary>
        private void Guardar()
        {
            Red.UsarPoblacionPorLongitudAcumulada = CheckBoxLongitudAcumulada.Checked;
            Red.UsarPoblacionPorUnidadesDrenadas = CheckBoxUnidadesDrenadas.Checked;
            Red.UsarGastosPuntualesSanitarios = CheckBoxGastosPuntualesSanitarios.Checked;
            Red.UsarConservarDensidadDeTramos = CheckBoxConservarDensidadDeTramos.Checked;
            Red.HabitantesPorUnidadesDrenadas = Convert.ToDouble(NumericUpDownHabitantesPorUnidadesDrenadas.Value);
        }
        private void ButtonAsignarPorTramoClick(object Object, EventArgs EventArgs)
        {
            // Densities set by hand are kept from now on.
            CheckBoxConservarDensidadDeTramos.Checked = true;
            // The keep-density box was checked just before, so the Red stores that flag as true.
            Guardar();
            // Setting DialogResult on a modal form closes it, so no Close call is needed here.
            DialogResult = DialogResult.Yes;
        }
        private void ButtonAceptarClick(object Object, EventArgs EventArgs)
        {
            Guardar();
            // Every tramo gets the network's density, replacing any value set per tramo, unless
            // the keep-density box is checked.
            if (!Red.UsarConservarDensidadDeTramos) Red.Tramos.ForEach(T => T.HabitantesPorUnidadesDrenadas = Red.HabitantesPorUnidadesDrenadas);
            DialogResult = DialogResult.OK;
            Close();
        }

        private void InitializeComponent()
        {
            var T = Disposicion.Tabla(this, 420, 250);
            T.SuspendLayout();
            CheckBoxLongitudAcumulada = Disposicion.Fila(T, null, new CheckBox { Text = "Población por longitud acumulada", Checked = Red.UsarPoblacionPorLongitudAcumulada });
            CheckBoxUnidadesDrenadas = Disposicion.Fila(T, null, new CheckBox { Text = "Población por unidades drenadas", Checked = Red.UsarPoblacionPorUnidadesDrenadas });
            CheckBoxGastosPuntualesSanitarios = Disposicion.Fila(T, null, new CheckBox { Text = "Gastos puntuales sanitarios", Checked = Red.UsarGastosPuntualesSanitarios });
            NumericUpDownHabitantesPorUnidadesDrenadas = Disposicion.Fila(T, "Habitantes por unidad drenada", Disposicion.Numero(Convert.ToDecimal(Red.HabitantesPorUnidadesDrenadas), 0M, 1000M, 2));
            CheckBoxConservarDensidadDeTramos = Disposicion.Fila(T, null, new CheckBox { Text = "Conservar la densidad de cada tramo", Checked = Red.UsarConservarDensidadDeTramos });
            var ButtonAsignarPorTramo = Disposicion.Fila(T, null, new Button { Text = "Asignar densidad por tramo..." });
            ButtonAsignarPorTramo.Click += ButtonAsignarPorTramoClick;
            Disposicion.Botones(this, T, ButtonAceptarClick);
            Text = "Aportaciones Sanitarias Red [" + Red.Sufijo + "]";
            T.ResumeLayout(false);
        }
    }
}
