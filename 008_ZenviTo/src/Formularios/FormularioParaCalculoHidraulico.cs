/*
 * Edits the design data of a network, writes it all to the Red, runs the hydraulic engine on it
 * and keeps the result in DrenajeUrbano for the caller. Every control is filled from the Red when
 * the form is built, so the Red must not be null. A second dialog for construction features opens
 * from here with the chosen diameter's thickness. With the report box checked, the workbook path
 * returned by the report is what the project package is generated from.
 */
using System;
using System.Linq;
using System.Windows.Forms;

using BraroMex;

namespace ZenviTo
{
    /// <summary>
    /// Data of the hydraulic calculation of a network: the project, the design criteria, the
    /// minimum diameter, the alignment and which flows are used. Aceptar writes them to the
    /// network, runs the calculation engine (which writes the results back to the pozos and
    /// tramos) and, if asked, the Excel report.
    /// </summary>
    internal class FormularioParaCalculoHidraulico : Form
    {
        // .: Constructor :.
        internal FormularioParaCalculoHidraulico(Red Red)
        {
            this.Red = Red;
            InitializeComponent();
        }

        // .: Atributos :.
        private Red Red;
        /// <summary>
        /// Null until Aceptar has run the engine; the caller reads it after the dialog closes with
        /// OK.
        /// </summary>
        internal MotorParaCalculoHidraulico.DrenajeUrbano DrenajeUrbano;
        private TextBox TextBoxNombreDeProyecto, TextBoxLocalidad, TextBoxMunicipio, TextBoxEstado;
        private NumericUpDown NumericUpDownPoblacionTotal, NumericUpDownPeriodoDeDiseño, NumericUpDownDotacionPorPersona, NumericUpDownAportacion, NumericUpDownCoeficienteDeSeguridad;
        private NumericUpDown NumericUpDownColchonMinimo, NumericUpDownPendienteMinima, NumericUpDownGastoMinimoPorTramo, NumericUpDownVelocidadMinima, NumericUpDownVelocidadMaxima;
        private ComboBox ComboBoxDiametro, ComboBoxAlineacion;
        private CheckBox CheckBoxLongitudAcumulada, CheckBoxUnidadesDrenadas, CheckBoxGastosPuntualesSanitarios, CheckBoxGastosPuntualesPluviales, CheckBoxGastoPuntualPluvialSimplificado;
        private CheckBox CheckBoxCambiosDeUsuario, CheckBoxReporte;

        private void ButtonCaracteristicasConstructivasClick(object Object, EventArgs EventArgs)
        {
            var Diametro = ComboBoxDiametro.SelectedItem as Catalogos.Diametro;
            // Without a selected diameter the button does nothing, since the thickness comes from
            // that diameter.
            if (Diametro is null) return;
            new FormularioParaCalculoHidraulicoCaracteristicasConstructivas(Red, Diametro.Espesor).ShowDialog();
        }
        private void ButtonAceptarClick(object Object, EventArgs EventArgs)
        {
            // .: Datos del proyecto y criterios de diseño :.
            Red.NombreDeProyecto = TextBoxNombreDeProyecto.Text;
            Red.Localidad = TextBoxLocalidad.Text;
            Red.Municipio = TextBoxMunicipio.Text;
            Red.Estado = TextBoxEstado.Text;
            Red.PoblacionTotal = Convert.ToDouble(NumericUpDownPoblacionTotal.Value);
            Red.PeriodoDeDiseño = Convert.ToInt32(NumericUpDownPeriodoDeDiseño.Value);
            Red.DotacionPorPersona = Convert.ToDouble(NumericUpDownDotacionPorPersona.Value);
            Red.AportacionDeLongitudAcumulada = Convert.ToInt32(NumericUpDownAportacion.Value);
            Red.CoeficienteDeSeguridad = Convert.ToDouble(NumericUpDownCoeficienteDeSeguridad.Value);
            Red.ColchonMinimo = Convert.ToDouble(NumericUpDownColchonMinimo.Value);
            Red.PendienteMinima = Convert.ToDouble(NumericUpDownPendienteMinima.Value);
            Red.GastoMinimoPorTramo = Convert.ToDouble(NumericUpDownGastoMinimoPorTramo.Value);
            Red.VelocidadMinima = Convert.ToDouble(NumericUpDownVelocidadMinima.Value);
            Red.VelocidadMaxima = Convert.ToDouble(NumericUpDownVelocidadMaxima.Value);
            // With no diameter selected the network keeps the key it had.
            if (ComboBoxDiametro.SelectedItem is Catalogos.Diametro Diametro) Red.ClaveDeDiametro = Diametro.Clave;
            // The index 0 to 2 is stored directly as the alignment value, so the order of the
            // combo items matters.
            Red.Alineacion = ComboBoxAlineacion.SelectedIndex;
            Red.UsarPoblacionPorLongitudAcumulada = CheckBoxLongitudAcumulada.Checked;
            Red.UsarPoblacionPorUnidadesDrenadas = CheckBoxUnidadesDrenadas.Checked;
            Red.UsarGastosPuntualesSanitarios = CheckBoxGastosPuntualesSanitarios.Checked;
            Red.UsarGastosPuntualesPluviales = CheckBoxGastosPuntualesPluviales.Checked;
            Red.UsarGastoPuntualPluvialSimplificado = CheckBoxGastoPuntualPluvialSimplificado.Checked;
            Red.UsarCambiosDeUsuario = CheckBoxCambiosDeUsuario.Checked;

            // .: Cálculo :.
            Cursor = Cursors.WaitCursor;
            // Every value above is written before this call, so the engine is handed the Red as
            // edited in this dialog.
            DrenajeUrbano = MotorParaCalculoHidraulico.Calcular(Red);
            Cursor = Cursors.Default;
            // The report returns the workbook it wrote, and the project package is built from it.
            if (CheckBoxReporte.Checked)
            {
                string Ruta = GeneradorDeReportesEnExcel.ReporteDeCalculoHidraulico(DrenajeUrbano);
                // A null path means no workbook was written, and then no project package is
                // generated.
                if (Ruta != null) Red.Documento.GenerarProyecto(Red, Ruta);
            }

            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Only diameters whose material is flagged for this module are listed. A network key
        /// missing from the catalogue leaves the list without a selection. A stored alignment
        /// outside 0 to 2 is clamped into range. The report box starts unchecked every time.
        /// </summary>
        private void InitializeComponent()
        {
            var T = Disposicion.Tabla(this, 460, 720);
            T.SuspendLayout();
            TextBoxNombreDeProyecto = Disposicion.Fila(T, "Nombre del proyecto", new TextBox { Text = Red.NombreDeProyecto });
            TextBoxLocalidad = Disposicion.Fila(T, "Localidad", new TextBox { Text = Red.Localidad });
            TextBoxMunicipio = Disposicion.Fila(T, "Municipio", new TextBox { Text = Red.Municipio });
            TextBoxEstado = Disposicion.Fila(T, "Estado", new TextBox { Text = Red.Estado });
            NumericUpDownPoblacionTotal = Disposicion.Fila(T, "Población de proyecto (hab)", Disposicion.Numero(Convert.ToDecimal(Red.PoblacionTotal), 0M, 100000000M, 0));
            NumericUpDownPeriodoDeDiseño = Disposicion.Fila(T, "Periodo de diseño (años)", Disposicion.Numero(Red.PeriodoDeDiseño, 1M, 200M, 0));
            NumericUpDownDotacionPorPersona = Disposicion.Fila(T, "Dotación (l/hab/día)", Disposicion.Numero(Convert.ToDecimal(Red.DotacionPorPersona), 0M, 10000M, 1));
            NumericUpDownAportacion = Disposicion.Fila(T, "Aportación (%)", Disposicion.Numero(Red.AportacionDeLongitudAcumulada, 0M, 100M, 0));
            NumericUpDownCoeficienteDeSeguridad = Disposicion.Fila(T, "Coeficiente de seguridad", Disposicion.Numero(Convert.ToDecimal(Red.CoeficienteDeSeguridad), 1M, 10M, 2));
            NumericUpDownColchonMinimo = Disposicion.Fila(T, "Colchón mínimo (m)", Disposicion.Numero(Convert.ToDecimal(Red.ColchonMinimo), 0M, 100M, 2));
            NumericUpDownPendienteMinima = Disposicion.Fila(T, "Pendiente mínima (milésimas)", Disposicion.Numero(Convert.ToDecimal(Red.PendienteMinima), 0M, 1000M, 2));
            NumericUpDownGastoMinimoPorTramo = Disposicion.Fila(T, "Gasto mínimo por tramo (l/s)", Disposicion.Numero(Convert.ToDecimal(Red.GastoMinimoPorTramo), 0M, 10000M, 2));
            NumericUpDownVelocidadMinima = Disposicion.Fila(T, "Velocidad mínima (m/s)", Disposicion.Numero(Convert.ToDecimal(Red.VelocidadMinima), 0M, 100M, 2));
            NumericUpDownVelocidadMaxima = Disposicion.Fila(T, "Velocidad máxima (m/s)", Disposicion.Numero(Convert.ToDecimal(Red.VelocidadMaxima), 0M, 100M, 2));
            ComboBoxDiametro = Disposicion.Fila(T, "Diámetro mínimo", new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, FormattingEnabled = true });
            // Clave is a field, which DisplayMember can't show: each item is shown by its key.
            ComboBoxDiametro.Format += (S, E) => E.Value = (E.ListItem as Catalogos.Diametro)?.Clave;
            foreach (var Diametro in Catalogos.Diametros.Values.Where(D => D.Material.UsarEnModuloZenviTo)) ComboBoxDiametro.Items.Add(Diametro);
            ComboBoxDiametro.SelectedItem = Catalogos.Diametros.TryGetValue(Red.ClaveDeDiametro, out var DiametroDeRed) ? DiametroDeRed : null;
            var ButtonCaracteristicasConstructivas = Disposicion.Fila(T, null, new Button { Text = "Características constructivas..." });
            ButtonCaracteristicasConstructivas.Click += ButtonCaracteristicasConstructivasClick;
            ComboBoxAlineacion = Disposicion.Fila(T, "Alineación", new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList });
            // The order follows Red.ALINEACION_ARRASTRE, ALINEACION_CLAVE and ALINEACION_EJE.
            ComboBoxAlineacion.Items.AddRange(new object[] { "Cota de arrastre", "Cota clave", "Cota de eje" });
            ComboBoxAlineacion.SelectedIndex = Math.Max(0, Math.Min(2, Red.Alineacion));
            CheckBoxLongitudAcumulada = Disposicion.Fila(T, null, new CheckBox { Text = "Población por longitud acumulada", Checked = Red.UsarPoblacionPorLongitudAcumulada });
            CheckBoxUnidadesDrenadas = Disposicion.Fila(T, null, new CheckBox { Text = "Población por unidades drenadas", Checked = Red.UsarPoblacionPorUnidadesDrenadas });
            CheckBoxGastosPuntualesSanitarios = Disposicion.Fila(T, null, new CheckBox { Text = "Gastos puntuales sanitarios", Checked = Red.UsarGastosPuntualesSanitarios });
            CheckBoxGastosPuntualesPluviales = Disposicion.Fila(T, null, new CheckBox { Text = "Gastos puntuales pluviales", Checked = Red.UsarGastosPuntualesPluviales });
            CheckBoxGastoPuntualPluvialSimplificado = Disposicion.Fila(T, null, new CheckBox { Text = "Gasto pluvial simplificado", Checked = Red.UsarGastoPuntualPluvialSimplificado });
            CheckBoxCambiosDeUsuario = Disposicion.Fila(T, null, new CheckBox { Text = "Respetar cambios de usuario", Checked = Red.UsarCambiosDeUsuario });
            CheckBoxReporte = Disposicion.Fila(T, null, new CheckBox { Text = "Generar reporte en Excel" });
            Disposicion.Botones(this, T, ButtonAceptarClick);
            Text = "Cálculo Hidráulico Red [" + Red.Sufijo + "]";
            T.ResumeLayout(false);
        }
    }
}
