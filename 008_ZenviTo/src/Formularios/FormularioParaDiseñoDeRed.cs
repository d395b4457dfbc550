/*
 * Builds the network design dialog on FormularioParaDiseñoConEstilos and checks suffixes against
 * the document's other networks. The constructor lays out general numbers, style rows and font
 * buttons for pozos, tramos and both surface states. Reconocer prepares the dialog for recognising
 * a new network. Modificar stores the Red, fills the radius and arrow scale and passes the
 * network's styles to ModificarBase. AplicarCambios writes the radius and scale back into that Red
 * after the base part runs. Text and dimension style names are composed from network prefixes and
 * the current layer suffix each time they are read.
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
    /// Design dialog of a network: suffix and layer, the recognition tolerance, the radius of the
    /// pozos, the scale of the flow arrows and the display and text styles of its parts.
    /// </summary>
    internal class FormularioParaDiseñoDeRed : FormularioParaDiseñoConEstilos
    {
        // .: Constructor :.
        internal FormularioParaDiseñoDeRed(Documento Documento) : base(Documento, "HTPDU_RED_", "Diseño de Red")
        {
            // The base constructor has already run, so the shared table exists. The row, button
            // and number fields are assigned only by this call.
            InitializeComponent();
        }

        // .: Atributos :.
        private Red Red;
        /// <summary>
        /// Read only through Tolerancia. Modificar disables it, and AplicarCambios never writes it
        /// back.
        /// </summary>
        private NumericUpDown NumericUpDownTolerancia;
        private NumericUpDown NumericUpDownRadioDeLosPozos;
        private NumericUpDown NumericUpDownEscalaDeFlechasDeFlujo;
        private FilaDeEstilo FilaDePozos, FilaDePozosEtiquetas, FilaDePozosNumeracion, FilaDeTramos, FilaDeTramosSentidoDeFlujo, FilaDeTramosEtiquetas, FilaDeTramosCaidasEtiquetas;
        private FilaDeEstilo FilaDeSuperficiesAhora, FilaDeSuperficiesEtiquetasAhora, FilaDeSuperficiesCaucesEnTerrenoAhora, FilaDeSuperficiesCaucesNaturalesAhora;
        private FilaDeEstilo FilaDeSuperficiesAntes, FilaDeSuperficiesEtiquetasAntes, FilaDeSuperficiesCaucesEnTerrenoAntes, FilaDeSuperficiesCaucesNaturalesAntes;
        private Button ButtonFuenteDePozosNumeracion, ButtonFuenteDePozosEtiquetas, ButtonFuenteDeTramosEtiquetas, ButtonFuenteDeTramosCaidasEtiquetas, ButtonFuenteDeSuperficiesEtiquetasAhora, ButtonFuenteDeSuperficiesEtiquetasAntes;

        // .: Propiedades :.
        protected override IEnumerable<string> SufijosUsados => Documento.Redes.Values.Select(R => R.Sufijo);
        /// <summary>
        /// Converted from decimal at each read. The control keeps the value between 0 and 100 with
        /// three decimals, with a default of 0.10.
        /// </summary>
        internal double Tolerancia => Convert.ToDouble(NumericUpDownTolerancia.Value);
        internal double RadioDeLosPozos => Convert.ToDouble(NumericUpDownRadioDeLosPozos.Value);
        internal double EscalaDeFlechasDeFlujo => Convert.ToDouble(NumericUpDownEscalaDeFlechasDeFlujo.Value);
        /// <summary>
        /// Each style reads its row at the moment of access.
        /// </summary>
        internal Estilo EstiloDePozos => Estilo(FilaDePozos);
        internal Estilo EstiloDePozosEtiquetas => Estilo(FilaDePozosEtiquetas);
        internal Estilo EstiloDePozosNumeracion => Estilo(FilaDePozosNumeracion);
        internal Estilo EstiloDeTramos => Estilo(FilaDeTramos);
        internal Estilo EstiloDeTramosSentidoDeFlujo => Estilo(FilaDeTramosSentidoDeFlujo);
        internal Estilo EstiloDeTramosEtiquetas => Estilo(FilaDeTramosEtiquetas);
        internal Estilo EstiloDeTramosCaidasEtiquetas => Estilo(FilaDeTramosCaidasEtiquetas);
        internal Estilo EstiloDeSuperficiesAhora => Estilo(FilaDeSuperficiesAhora);
        internal Estilo EstiloDeSuperficiesEtiquetasAhora => Estilo(FilaDeSuperficiesEtiquetasAhora);
        internal Estilo EstiloDeSuperficiesCaucesEnTerrenoAhora => Estilo(FilaDeSuperficiesCaucesEnTerrenoAhora);
        internal Estilo EstiloDeSuperficiesCaucesNaturalesAhora => Estilo(FilaDeSuperficiesCaucesNaturalesAhora);
        internal Estilo EstiloDeSuperficiesAntes => Estilo(FilaDeSuperficiesAntes);
        internal Estilo EstiloDeSuperficiesEtiquetasAntes => Estilo(FilaDeSuperficiesEtiquetasAntes);
        internal Estilo EstiloDeSuperficiesCaucesEnTerrenoAntes => Estilo(FilaDeSuperficiesCaucesEnTerrenoAntes);
        internal Estilo EstiloDeSuperficiesCaucesNaturalesAntes => Estilo(FilaDeSuperficiesCaucesNaturalesAntes);
        // The text and dimension style names follow the same rule as the recovery constructor of
        // Red: "HTPDU_RED_" + prefix + "_" + suffix.
        internal EstiloDeTexto EstiloDeTextoDePozosNumeracion => EstiloDeTexto($"HTPDU_RED_{Red.PREFIJO_POZOS_NUMERACION}_{SufijoDeCapa}", ButtonFuenteDePozosNumeracion);
        /// <summary>
        /// Here Red may name either the field or the type. Under the C# rule for a member whose
        /// name matches its type, a static prefix resolves through the type, so no network needs to
        /// be loaded for the name to be built.
        /// </summary>
        internal EstiloDeTexto EstiloDeTextoDePozosEtiquetas => EstiloDeTexto($"HTPDU_RED_{Red.PREFIJO_POZOS_ETIQUETAS}_{SufijoDeCapa}", ButtonFuenteDePozosEtiquetas);
        internal EstiloDeTexto EstiloDeTextoDeTramosEtiquetas => EstiloDeTexto($"HTPDU_RED_{Red.PREFIJO_TRAMOS_ETIQUETAS}_{SufijoDeCapa}", ButtonFuenteDeTramosEtiquetas);
        internal EstiloDeTexto EstiloDeTextoDeTramosCaidasEtiquetas => EstiloDeTexto($"HTPDU_RED_{Red.PREFIJO_TRAMOS_CAIDAS_ETIQUETAS}_{SufijoDeCapa}", ButtonFuenteDeTramosCaidasEtiquetas);
        internal EstiloDeTexto EstiloDeTextoDeSuperficiesEtiquetasAhora => EstiloDeTexto($"HTPDU_RED_{Red.PREFIJO_SUPERFICIES_ETIQUETAS_AHORA}_{SufijoDeCapa}", ButtonFuenteDeSuperficiesEtiquetasAhora);
        internal EstiloDeTexto EstiloDeTextoDeSuperficiesEtiquetasAntes => EstiloDeTexto($"HTPDU_RED_{Red.PREFIJO_SUPERFICIES_ETIQUETAS_ANTES}_{SufijoDeCapa}", ButtonFuenteDeSuperficiesEtiquetasAntes);
        /// <summary>
        /// A new EstiloDeDimension is created on every read from the document, a name built the
        /// same way as the text styles, and the number given here.
        /// </summary>
        internal EstiloDeDimension EstiloDeDimensionDeTramosEtiquetasSuperiores => new EstiloDeDimension(Documento, $"HTPDU_RED_{Red.PREFIJO_TRAMOS_ETIQUETAS_SUPERIORES}_{SufijoDeCapa}", 1);
        internal EstiloDeDimension EstiloDeDimensionDeTramosEtiquetasInferiores => new EstiloDeDimension(Documento, $"HTPDU_RED_{Red.PREFIJO_TRAMOS_ETIQUETAS_INFERIORES}_{SufijoDeCapa}", 4);

        internal Form Reconocer()
        {
            ReconocerBase();
            return this;
        }
        internal Form Modificar(Red Red)
        {
            // Kept for AplicarCambios, which writes into it. The Reconocer path leaves this field
            // null.
            this.Red = Red;
            // The tolerance only applies when lines are recognised.
            NumericUpDownTolerancia.Enabled = false;
            // Setting Value throws ArgumentOutOfRangeException if the stored radius is outside 0.1
            // to 1000, so the network must hold a value in that range.
            NumericUpDownRadioDeLosPozos.Value = Convert.ToDecimal(Red.RadioDePozos);
            NumericUpDownEscalaDeFlechasDeFlujo.Value = Convert.ToDecimal(Red.EscalaDeFlechasDeFlujo);
            // Each tuple pairs a stored style of the network with the row or font button that
            // shows it, covering both surface states.
            ModificarBase(Red.Sufijo,
                new List<Tuple<Estilo, FilaDeEstilo>>
                {
                    Tuple.Create(Red.EstiloDePozos, FilaDePozos), Tuple.Create(Red.EstiloDePozosEtiquetas, FilaDePozosEtiquetas), Tuple.Create(Red.EstiloDePozosNumeracion, FilaDePozosNumeracion),
                    Tuple.Create(Red.EstiloDeTramos, FilaDeTramos), Tuple.Create(Red.EstiloDeTramosSentidoDeFlujo, FilaDeTramosSentidoDeFlujo), Tuple.Create(Red.EstiloDeTramosEtiquetas, FilaDeTramosEtiquetas), Tuple.Create(Red.EstiloDeTramosCaidasEtiquetas, FilaDeTramosCaidasEtiquetas),
                    Tuple.Create(Red.EstiloDeSuperficiesAhora, FilaDeSuperficiesAhora), Tuple.Create(Red.EstiloDeSuperficiesEtiquetasAhora, FilaDeSuperficiesEtiquetasAhora), Tuple.Create(Red.EstiloDeSuperficiesCaucesEnTerrenoAhora, FilaDeSuperficiesCaucesEnTerrenoAhora), Tuple.Create(Red.EstiloDeSuperficiesCaucesNaturalesAhora, FilaDeSuperficiesCaucesNaturalesAhora),
                    Tuple.Create(Red.EstiloDeSuperficiesAntes, FilaDeSuperficiesAntes), Tuple.Create(Red.EstiloDeSuperficiesEtiquetasAntes, FilaDeSuperficiesEtiquetasAntes), Tuple.Create(Red.EstiloDeSuperficiesCaucesEnTerrenoAntes, FilaDeSuperficiesCaucesEnTerrenoAntes), Tuple.Create(Red.EstiloDeSuperficiesCaucesNaturalesAntes, FilaDeSuperficiesCaucesNaturalesAntes),
                },
                new List<Tuple<EstiloDeTexto, Button>>
                {
                    Tuple.Create(Red.EstiloDeTextoDePozosNumeracion, ButtonFuenteDePozosNumeracion), Tuple.Create(Red.EstiloDeTextoDePozosEtiquetas, ButtonFuenteDePozosEtiquetas),
                    Tuple.Create(Red.EstiloDeTextoDeTramosEtiquetas, ButtonFuenteDeTramosEtiquetas), Tuple.Create(Red.EstiloDeTextoDeTramosCaidasEtiquetas, ButtonFuenteDeTramosCaidasEtiquetas),
                    Tuple.Create(Red.EstiloDeTextoDeSuperficiesEtiquetasAhora, ButtonFuenteDeSuperficiesEtiquetasAhora), Tuple.Create(Red.EstiloDeTextoDeSuperficiesEtiquetasAntes, ButtonFuenteDeSuperficiesEtiquetasAntes),
                });
            return this;
        }
        protected override void AplicarCambios()
        {
            // Runs the base part first and then copies only the radius and arrow scale, since the
            // tolerance has no stored counterpart here.
            base.AplicarCambios();
            Red.RadioDePozos = RadioDeLosPozos;
            Red.EscalaDeFlechasDeFlujo = EscalaDeFlechasDeFlujo;
        }

        /// <summary>
        /// Rows appear in the order of these calls. Font sizes are written as a value times 2, so
        /// the numbering font is 2.5 × 2 = 5-point Arial Black and the label fonts are 1.5 × 2 =
        /// 3-point Arial Narrow. Layout stays suspended until every row is added.
        /// </summary>
        private void InitializeComponent()
        {
            TableLayoutPanelEstilos.SuspendLayout();
            AgregarTitulo("Generales");
            NumericUpDownTolerancia = AgregarNumero("Tolerancia de unión (m)", 0.10M, 0M, 100M, 3);
            NumericUpDownRadioDeLosPozos = AgregarNumero("Radio de los pozos", 3.0M, 0.1M, 1000M, 2);
            NumericUpDownEscalaDeFlechasDeFlujo = AgregarNumero("Escala de flechas de flujo", 3.0M, 0.1M, 1000M, 2);
            AgregarTitulo("Pozos");
            FilaDePozos = AgregarEstilo("Pozos", Color.FromArgb(255, 63, 0));
            FilaDePozosEtiquetas = AgregarEstilo("Etiquetas", Color.FromArgb(0, 127, 255));
            FilaDePozosNumeracion = AgregarEstilo("Numeración", Color.Red);
            ButtonFuenteDePozosNumeracion = AgregarFuente("Fuente de numeración", new Font("Arial Black", 2.5F * 2, FontStyle.Regular));
            ButtonFuenteDePozosEtiquetas = AgregarFuente("Fuente de etiquetas", new Font("Arial Narrow", 1.5F * 2, FontStyle.Bold));
            AgregarTitulo("Tramos");
            FilaDeTramos = AgregarEstilo("Tramos", Color.FromArgb(41, 165, 0));
            FilaDeTramosSentidoDeFlujo = AgregarEstilo("Sentido de flujo", Color.FromArgb(0, 127, 255));
            FilaDeTramosEtiquetas = AgregarEstilo("Etiquetas", Color.FromArgb(0, 127, 255));
            FilaDeTramosCaidasEtiquetas = AgregarEstilo("Etiquetas de caídas", Color.FromArgb(0, 127, 255));
            ButtonFuenteDeTramosEtiquetas = AgregarFuente("Fuente de etiquetas", new Font("Arial Narrow", 1.5F * 2, FontStyle.Regular));
            ButtonFuenteDeTramosCaidasEtiquetas = AgregarFuente("Fuente de caídas", new Font("Arial Narrow", 1.5F * 2, FontStyle.Regular));
            AgregarTitulo("Superficies (ahora)");
            FilaDeSuperficiesAhora = AgregarEstilo("Superficies", Color.FromArgb(0, 127, 255));
            FilaDeSuperficiesEtiquetasAhora = AgregarEstilo("Etiquetas", Color.FromArgb(0, 127, 255));
            FilaDeSuperficiesCaucesEnTerrenoAhora = AgregarEstilo("Cauces en terreno", Color.FromArgb(224, 224, 224));
            FilaDeSuperficiesCaucesNaturalesAhora = AgregarEstilo("Cauces naturales", Color.FromArgb(192, 64, 0));
            ButtonFuenteDeSuperficiesEtiquetasAhora = AgregarFuente("Fuente de etiquetas", new Font("Arial Narrow", 1.5F * 2, FontStyle.Regular));
            AgregarTitulo("Superficies (antes)");
            FilaDeSuperficiesAntes = AgregarEstilo("Superficies", Color.FromArgb(0, 127, 255));
            FilaDeSuperficiesEtiquetasAntes = AgregarEstilo("Etiquetas", Color.FromArgb(0, 127, 255));
            FilaDeSuperficiesCaucesEnTerrenoAntes = AgregarEstilo("Cauces en terreno", Color.FromArgb(224, 224, 224));
            FilaDeSuperficiesCaucesNaturalesAntes = AgregarEstilo("Cauces naturales", Color.FromArgb(192, 64, 0));
            ButtonFuenteDeSuperficiesEtiquetasAntes = AgregarFuente("Fuente de etiquetas", new Font("Arial Narrow", 1.5F * 2, FontStyle.Regular));
            TableLayoutPanelEstilos.ResumeLayout(false);
        }
    }
}
