/*
 * Shows and recomputes the detention volume of one point storm flow by reading and writing
 * abstract properties. Each subclass maps those properties onto the fields of its own G object. A
 * subclass constructor must set G and then call Iniciar, which builds the controls, loads the
 * stored state and runs Calcular once. Each change of method or hydrograph type, and each outflow
 * dialog closed with OK, writes the selection into G at once and recomputes VolumenDeRegulacion.
 * The enabled flag is the one value written only by Aceptar.
 */
using System;
using System.Windows.Forms;

namespace ZenviTo
{
    /// <summary>
    /// Common part of the detention volume dialogs of a basin and of a point storm flow of a
    /// tramo: the method (MotorParaCalculoDeVolumen.NombreDeMetodos), for the volumetric method the
    /// inflow hydrograph and the outflow (edited in FormularioParaCalcularVolumenGastoDeSalida),
    /// and the resulting volume. The values live in the working copy (GastoPuntualPluvialEnCuenca
    /// or GastoPuntualPluvialEnTramo); the caller writes them back when the dialog returns OK.
    /// </summary>
    internal abstract class FormularioParaCalcularVolumen : Form
    {
        // .: Atributos :.
        private ComboBox ComboBoxMetodo, ComboBoxTipoDeHidrograma;
        private Button ButtonGastoDeSalida;
        private CheckBox CheckBoxHabilitado;
        private TextBox TextBoxVolumen, TextBoxGastoAhora, TextBoxGastoAntes;
        /// <summary>
        /// Stays false until Iniciar has loaded both combos. Setting the method index raises
        /// Calcular while the hydrograph combo is still at -1. Without this guard that -1 would be
        /// written into IndiceDeTipoDeHidrograma.
        /// </summary>
        private bool Iniciado;

        // .: Working copy :.
        protected abstract string Titulo { get; }
        protected abstract bool Habilitado { get; set; }
        protected abstract int IndiceDeMetodoDeCalculoDeVolumen { get; set; }
        protected abstract int IndiceDeTipoDeHidrograma { get; set; }
        protected abstract double VolumenDeRegulacion { get; set; }
        /// <summary>
        /// GastoAhora and GastoAntes are only displayed here. A GastoAhora above 0 is what allows a
        /// volume to be computed at all.
        /// </summary>
        protected abstract double GastoAhora { get; }
        protected abstract double GastoAntes { get; }
        /// <summary>
        /// Returns the volume for a method index taken from the MotorParaCalculoDeVolumen
        /// constants.
        /// </summary>
        protected abstract double Volumen(int IndiceDeMetodo);
        /// <summary>
        /// The outflow dialog is seeded from G's current values; AsignarGastoDeSalida copies its
        /// results back only after OK.
        /// </summary>
        protected abstract FormularioParaCalcularVolumenGastoDeSalida FormularioParaGastoDeSalida();
        protected abstract void AsignarGastoDeSalida(FormularioParaCalcularVolumenGastoDeSalida Formulario);

        protected void Iniciar()
        {
            InitializeComponent();
            CheckBoxHabilitado.Checked = Habilitado;
            // Clamps the stored index into the list. If the list held 5 names, a stored 9 would
            // select 4, and -1 would select 0.
            ComboBoxMetodo.SelectedIndex = Math.Max(0, Math.Min(ComboBoxMetodo.Items.Count - 1, IndiceDeMetodoDeCalculoDeVolumen));
            // Only two hydrograph types are listed, so any stored value is forced into 0..1.
            ComboBoxTipoDeHidrograma.SelectedIndex = Math.Max(0, Math.Min(1, IndiceDeTipoDeHidrograma));
            TextBoxGastoAhora.Text = GastoAhora.ToString("N3");
            TextBoxGastoAntes.Text = GastoAntes.ToString("N3");
            Iniciado = true;
            // The first run replaces the stored volume with a fresh one. It also writes the
            // clamped indices back.
            Calcular(null, EventArgs.Empty);
        }
        /// <summary>
        /// The volume needs a flow after development; with none it is 0.
        /// </summary>
        private void Calcular(object Object, EventArgs EventArgs)
        {
            if (!Iniciado) return;
            // Written before Volumen runs, because the volumetric branch reads
            // G.IndiceDeTipoDeHidrograma from the object, not from the combo.
            IndiceDeMetodoDeCalculoDeVolumen = ComboBoxMetodo.SelectedIndex;
            IndiceDeTipoDeHidrograma = ComboBoxTipoDeHidrograma.SelectedIndex;
            bool Volumetrico = IndiceDeMetodoDeCalculoDeVolumen == MotorParaCalculoDeVolumen.METODO_VOLUMETRICO_MAPAS_2015;
            // Hydrograph type and outflow are used only by the volumetric method. For other
            // methods they are disabled, but their values are kept.
            ComboBoxTipoDeHidrograma.Enabled = Volumetrico;
            ButtonGastoDeSalida.Enabled = Volumetrico;
            // With GastoAhora at 0 or below, the method is never called and the volume is 0.
            VolumenDeRegulacion = GastoAhora > 0 ? Volumen(IndiceDeMetodoDeCalculoDeVolumen) : 0;
            // A NaN or infinite result is stored and shown as 0.
            if (double.IsNaN(VolumenDeRegulacion) || double.IsInfinity(VolumenDeRegulacion)) VolumenDeRegulacion = 0;
            TextBoxVolumen.Text = VolumenDeRegulacion.ToString("N3");
        }
        private void ButtonGastoDeSalidaClick(object Object, EventArgs EventArgs)
        {
            var Formulario = FormularioParaGastoDeSalida();
            // A cancelled outflow dialog changes nothing and skips the recalculation.
            if (Formulario.ShowDialog(this) != DialogResult.OK) return;
            AsignarGastoDeSalida(Formulario);
            Calcular(null, EventArgs.Empty);
        }
        private void ButtonAceptarClick(object Object, EventArgs EventArgs)
        {
            // The enabled flag reaches G only here, so cancelling keeps its previous value.
            Habilitado = CheckBoxHabilitado.Checked;
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Titulo is read here, which is why subclass constructors set G before calling Iniciar.
        /// The rows appear in the order of the Fila calls.
        /// </summary>
        private void InitializeComponent()
        {
            var T = Disposicion.Tabla(this, 440, 300);
            T.SuspendLayout();
            CheckBoxHabilitado = Disposicion.Fila(T, null, new CheckBox { Text = "Habilitado para volumen de regulación" });
            TextBoxGastoAhora = Disposicion.Fila(T, "Gasto ahora (m³/s)", new TextBox { ReadOnly = true });
            TextBoxGastoAntes = Disposicion.Fila(T, "Gasto antes (m³/s)", new TextBox { ReadOnly = true });
            ComboBoxMetodo = Disposicion.Fila(T, "Método", new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList });
            ComboBoxMetodo.Items.AddRange(MotorParaCalculoDeVolumen.NombreDeMetodos);
            ComboBoxTipoDeHidrograma = Disposicion.Fila(T, "Hidrograma de entrada", new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList });
            // Order of TIPO_HIDROGRAMA_TRIANGULAR and TIPO_HIDROGRAMA_SINTETICO_SCS.
            ComboBoxTipoDeHidrograma.Items.AddRange(new object[] { "Triangular", "Sintético SCS" });
            ButtonGastoDeSalida = Disposicion.Fila(T, null, new Button { Text = "Gasto de salida..." });
            TextBoxVolumen = Disposicion.Fila(T, "Volumen de regulación (m³)", new TextBox { ReadOnly = true });
            ComboBoxMetodo.SelectedIndexChanged += Calcular;
            ComboBoxTipoDeHidrograma.SelectedIndexChanged += Calcular;
            ButtonGastoDeSalida.Click += ButtonGastoDeSalidaClick;
            Disposicion.Botones(this, T, ButtonAceptarClick);
            Text = Titulo;
            T.ResumeLayout(false);
        }
    }

    /// <summary>
    /// Detention volume of a basin.
    /// </summary>
    internal class FormularioParaCalcularVolumenEnCuenca : FormularioParaCalcularVolumen
    {
        /// <summary>
        /// The flow object edited by every property below.
        /// </summary>
        private readonly GastoPuntualPluvialEnCuenca G;
        internal FormularioParaCalcularVolumenEnCuenca(GastoPuntualPluvialEnCuenca GastoPuntualPluvialEnCuenca)
        {
            G = GastoPuntualPluvialEnCuenca;
            Iniciar();
        }
        protected override string Titulo => "Volumen de Regulación Cuenca [" + G.Cuenca.Sufijo + "]";
        protected override bool Habilitado { get => G.HabilitadoParaVolumenDeRegulacion; set => G.HabilitadoParaVolumenDeRegulacion = value; }
        protected override int IndiceDeMetodoDeCalculoDeVolumen { get => G.IndiceDeMetodoDeCalculoDeVolumen; set => G.IndiceDeMetodoDeCalculoDeVolumen = value; }
        protected override int IndiceDeTipoDeHidrograma { get => G.IndiceDeTipoDeHidrograma; set => G.IndiceDeTipoDeHidrograma = value; }
        protected override double VolumenDeRegulacion { get => G.VolumenDeRegulacion; set => G.VolumenDeRegulacion = value; }
        protected override double GastoAhora => G.GastoAhora;
        protected override double GastoAntes => G.GastoAntes;
        /// <summary>
        /// Only the four named constants get their own method. Any other index, including the
        /// volumetric one, takes the volumetric path with G's hydrograph type, outflow type,
        /// outflow, retention time and outflow hydrograph.
        /// </summary>
        protected override double Volumen(int IndiceDeMetodo)
        {
            switch (IndiceDeMetodo)
            {
                case MotorParaCalculoDeVolumen.METODO_HIDROGRAMA_TRIANGULAR: return MotorParaCalculoDeVolumen.HidrogramaTriangular.Volumen(G);
                case MotorParaCalculoDeVolumen.METODO_CURVAS_IDF: return MotorParaCalculoDeVolumen.CurvasIDF.Volumen(G);
                case MotorParaCalculoDeVolumen.METODO_TR55: return MotorParaCalculoDeVolumen.TR55.Volumen(G);
                case MotorParaCalculoDeVolumen.METODO_JAMES_C_Y_GUO: return MotorParaCalculoDeVolumen.JamesCGuo.Volumen(G);
                default: return MotorParaCalculoDeVolumen.VolumentricoMapas2015.Volumen(G.IndiceDeTipoDeHidrograma, G.IndiceDeTipoDeGastoDeSalida, G, G.GastoDeSalida, G.TiempoDeRetencion, G.HidrogramaDeSalida);
            }
        }
        protected override FormularioParaCalcularVolumenGastoDeSalida FormularioParaGastoDeSalida() =>
            new FormularioParaCalcularVolumenGastoDeSalida(G, G.IndiceDeTipoDeHidrograma, G.IndiceDeTipoDeGastoDeSalida, G.GastoDeSalida, G.TiempoDeRetencion, G.HidrogramaDeSalida);
        /// <summary>
        /// Copies the four outflow values from an accepted dialog into G; the next Calcular uses
        /// them.
        /// </summary>
        protected override void AsignarGastoDeSalida(FormularioParaCalcularVolumenGastoDeSalida F)
        {
            G.IndiceDeTipoDeGastoDeSalida = F.IndiceDeTipoDeGastoDeSalida;
            G.GastoDeSalida = F.GastoDeSalida;
            G.TiempoDeRetencion = F.TiempoDeRetencion;
            G.HidrogramaDeSalida = F.Hidrograma;
        }
    }

    /// <summary>
    /// Detention volume of one point storm flow of a tramo.
    /// </summary>
    internal class FormularioParaCalcularVolumenEnTramo : FormularioParaCalcularVolumen
    {
        private readonly GastoPuntualPluvialEnTramo G;
        internal FormularioParaCalcularVolumenEnTramo(GastoPuntualPluvialEnTramo GastoPuntualPluvialEnTramo)
        {
            G = GastoPuntualPluvialEnTramo;
            Iniciar();
        }
        /// <summary>
        /// The title is built from the ids of the tramo's first and last wells plus the flow's Id.
        /// </summary>
        protected override string Titulo => "Volumen de Regulación Tramo [" + G.Tramo.PozoInicial.Id + " - " + G.Tramo.PozoFinal.Id + "] - " + G.Id;
        protected override bool Habilitado { get => G.HabilitadoParaVolumenDeRegulacion; set => G.HabilitadoParaVolumenDeRegulacion = value; }
        protected override int IndiceDeMetodoDeCalculoDeVolumen { get => G.IndiceDeMetodoDeCalculoDeVolumen; set => G.IndiceDeMetodoDeCalculoDeVolumen = value; }
        protected override int IndiceDeTipoDeHidrograma { get => G.IndiceDeTipoDeHidrograma; set => G.IndiceDeTipoDeHidrograma = value; }
        protected override double VolumenDeRegulacion { get => G.VolumenDeRegulacion; set => G.VolumenDeRegulacion = value; }
        protected override double GastoAhora => G.GastoAhora;
        protected override double GastoAntes => G.GastoAntes;
        /// <summary>
        /// Same dispatch as in the basin dialog, here applied to the tramo's flow.
        /// </summary>
        protected override double Volumen(int IndiceDeMetodo)
        {
            switch (IndiceDeMetodo)
            {
                case MotorParaCalculoDeVolumen.METODO_HIDROGRAMA_TRIANGULAR: return MotorParaCalculoDeVolumen.HidrogramaTriangular.Volumen(G);
                case MotorParaCalculoDeVolumen.METODO_CURVAS_IDF: return MotorParaCalculoDeVolumen.CurvasIDF.Volumen(G);
                case MotorParaCalculoDeVolumen.METODO_TR55: return MotorParaCalculoDeVolumen.TR55.Volumen(G);
                case MotorParaCalculoDeVolumen.METODO_JAMES_C_Y_GUO: return MotorParaCalculoDeVolumen.JamesCGuo.Volumen(G);
                default: return MotorParaCalculoDeVolumen.VolumentricoMapas2015.Volumen(G.IndiceDeTipoDeHidrograma, G.IndiceDeTipoDeGastoDeSalida, G, G.GastoDeSalida, G.TiempoDeRetencion, G.HidrogramaDeSalida);
            }
        }
        protected override FormularioParaCalcularVolumenGastoDeSalida FormularioParaGastoDeSalida() =>
            new FormularioParaCalcularVolumenGastoDeSalida(G, G.IndiceDeTipoDeHidrograma, G.IndiceDeTipoDeGastoDeSalida, G.GastoDeSalida, G.TiempoDeRetencion, G.HidrogramaDeSalida);
        protected override void AsignarGastoDeSalida(FormularioParaCalcularVolumenGastoDeSalida F)
        {
            G.IndiceDeTipoDeGastoDeSalida = F.IndiceDeTipoDeGastoDeSalida;
            G.GastoDeSalida = F.GastoDeSalida;
            G.TiempoDeRetencion = F.TiempoDeRetencion;
            G.HidrogramaDeSalida = F.Hidrograma;
        }
    }
}
