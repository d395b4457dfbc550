/*
 * Edits the construction dimensions of a detention system, with inputs in centimetres and percent.
 * The values are converted to metres and fractions only after Aceptar passes the drain check. The
 * constructor stores the system before it builds the controls, because InitializeComponent reads
 * the system's current values to fill them.
 */
using System;
using System.Windows.Forms;

namespace ZenviTo
{
    /// <summary>
    /// Construction data of a detention system: cover, bedding, spacing between rows and gravel
    /// perimeter (cm) and gravel porosity (%), stored in the system in metres and as a fraction.
    /// The caller rebuilds the chambers when the dialog returns OK.
    /// </summary>
    internal class FormularioParaSistemaDeRegulacionCaracteristicasConstructivas : Form
    {
        // .: Constructor :.
        internal FormularioParaSistemaDeRegulacionCaracteristicasConstructivas(SistemaDeRegulacion SistemaDeRegulacion)
        {
            this.SistemaDeRegulacion = SistemaDeRegulacion;
            InitializeComponent();
        }

        // .: Atributos :.
        private SistemaDeRegulacion SistemaDeRegulacion;
        private NumericUpDown NumericUpDownColchon, NumericUpDownPlantilla, NumericUpDownSeparacion, NumericUpDownPerimetroDeGrava, NumericUpDownPorosidadDeGrava;
        private CheckBox CheckBoxDren;
        private ComboBox ComboBoxDiametrosDren;

        private void ButtonAceptarClick(object Object, EventArgs EventArgs)
        {
            // The drain sits in the bedding, so the bedding must be at least as deep as the drain.
            if (CheckBoxDren.Checked && SistemaDeRegulacion.DiametrosDeDren[ComboBoxDiametrosDren.SelectedIndex] * 2.54 > Convert.ToDouble(NumericUpDownPlantilla.Value))
            {
                BraroMex.MyMessageBox.Show("Sistema de Regulación", "La plantilla debe ser mayor o igual al diámetro del dren.", BraroMex.MyMessageBoxIcon.Warning);
                return;
            }
            // Each centimetre value becomes metres, so 45 cm is stored as 0.45.
            SistemaDeRegulacion.Colchon = Convert.ToDouble(NumericUpDownColchon.Value) / 100.0;
            SistemaDeRegulacion.Plantilla = Convert.ToDouble(NumericUpDownPlantilla.Value) / 100.0;
            SistemaDeRegulacion.Separacion = Convert.ToDouble(NumericUpDownSeparacion.Value) / 100.0;
            SistemaDeRegulacion.PerimetroDeGrava = Convert.ToDouble(NumericUpDownPerimetroDeGrava.Value) / 100.0;
            // Porosity goes from percent to a fraction, so 40 % is stored as 0.40.
            SistemaDeRegulacion.PorosidadDeGrava = Convert.ToDouble(NumericUpDownPorosidadDeGrava.Value) / 100.0;
            // The drain index is saved even when the drain is off, so the chosen diameter is kept.
            SistemaDeRegulacion.DrenHabilitado = CheckBoxDren.Checked;
            SistemaDeRegulacion.IndiceDeDiametroDeDren = ComboBoxDiametrosDren.SelectedIndex;
            DialogResult = DialogResult.OK;
            Close();
        }

        private void InitializeComponent()
        {
            var T = Disposicion.Tabla(this, 400, 280);
            T.SuspendLayout();
            NumericUpDownColchon = Disposicion.Fila(T, "Colchón (cm)", Disposicion.Numero(Convert.ToDecimal(SistemaDeRegulacion.Colchon * 100), 0M, 1000M, 2));
            NumericUpDownPlantilla = Disposicion.Fila(T, "Plantilla (cm)", Disposicion.Numero(Convert.ToDecimal(SistemaDeRegulacion.Plantilla * 100), 0M, 1000M, 2));
            NumericUpDownSeparacion = Disposicion.Fila(T, "Separación entre hileras (cm)", Disposicion.Numero(Convert.ToDecimal(SistemaDeRegulacion.Separacion * 100), 0M, 1000M, 2));
            NumericUpDownPerimetroDeGrava = Disposicion.Fila(T, "Perímetro de grava (cm)", Disposicion.Numero(Convert.ToDecimal(SistemaDeRegulacion.PerimetroDeGrava * 100), 0M, 1000M, 2));
            NumericUpDownPorosidadDeGrava = Disposicion.Fila(T, "Porosidad de grava (%)", Disposicion.Numero(Convert.ToDecimal(SistemaDeRegulacion.PorosidadDeGrava * 100), 0M, 100M, 1));
            CheckBoxDren = Disposicion.Fila(T, null, new CheckBox { Text = "Dren", Checked = SistemaDeRegulacion.DrenHabilitado });
            ComboBoxDiametrosDren = Disposicion.Fila(T, "Diámetro del dren (in)", new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList });
            SistemaDeRegulacion.DiametrosDeDren.ForEach(D => ComboBoxDiametrosDren.Items.Add(D));
            ComboBoxDiametrosDren.SelectedIndex = Math.Max(0, Math.Min(ComboBoxDiametrosDren.Items.Count - 1, SistemaDeRegulacion.IndiceDeDiametroDeDren));
            ComboBoxDiametrosDren.Enabled = CheckBoxDren.Checked;
            CheckBoxDren.CheckedChanged += (S, E) => ComboBoxDiametrosDren.Enabled = CheckBoxDren.Checked;
            Disposicion.Botones(this, T, ButtonAceptarClick);
            Text = "Características Constructivas [" + SistemaDeRegulacion.Sufijo + "]";
            T.ResumeLayout(false);
        }
    }
}
