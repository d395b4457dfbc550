/*
 * Builds the design dialog of a profile that belongs to a network, so the document comes from the
 * network and suffixes are checked against that network's other profiles. Generar prepares the
 * dialog for a new profile and disables the base-point option. Modificar copies a stored Perfil
 * into the text, number and style controls and disables the terrain option. When changes are
 * applied, AplicarCambios lets the base apply its part and then copies the title, scales, grid
 * steps and decimals back onto that same Perfil. Every value property reads its control at the
 * moment it is accessed.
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
    /// Design dialog of a hydraulic profile: suffix and layer, title, drawing and real scales,
    /// grid steps, decimals and the display and text styles of its parts.
    /// </summary>
    internal class FormularioParaDiseñoDePerfil : FormularioParaDiseñoConEstilos
    {
        // .: Constructor :.
        internal FormularioParaDiseñoDePerfil(Red Red) : base(Red.Documento, "HTPDU_PERFIL_", "Diseño de Perfil")
        {
            // Stored before the controls are built, because SufijosUsados reads the network's
            // Perfiles from it.
            this.Red = Red;
            InitializeComponent();
        }

        // .: Atributos :.
        private Red Red;
        /// <summary>
        /// Set only by Modificar, and AplicarCambios writes into it, so the modify path must run
        /// before changes are applied.
        /// </summary>
        private Perfil Perfil;
        private TextBox TextBoxTitulo;
        private NumericUpDown NumericUpDownPlanoX, NumericUpDownPlanoY, NumericUpDownRealX, NumericUpDownRealY, NumericUpDownReticulaX, NumericUpDownReticulaY;
        private NumericUpDown NumericUpDownDecimalesLongitud, NumericUpDownDecimalesPendiente, NumericUpDownDecimalesDiametro, NumericUpDownDecimalesReticula, NumericUpDownDecimalesAnotacion;
        private CheckBox CheckBoxUsarPerfilDeTerreno;
        /// <summary>
        /// Internal so the caller can read whether to keep the base point. It starts checked, and
        /// Generar disables it.
        /// </summary>
        internal CheckBox CheckBoxPuntoBase;
        private FilaDeEstilo FilaDeTextosCuadriculaHorizontal, FilaDeTextosCuadriculaVertical, FilaDeLineasDeCuadricula, FilaDeContorno, FilaDeTitulo, FilaDeTextosDeAnotacion, FilaDeLineasDeAnotacion;
        private FilaDeEstilo FilaDeRasanteTerreno, FilaDeRasanteProyecto, FilaDeNumeroDePozo, FilaDePozos, FilaDeTuberias, FilaDeAnotacionTuberias;
        private Button ButtonFuenteCuadriculaHorizontal, ButtonFuenteCuadriculaVertical, ButtonFuenteTitulo, ButtonFuenteTextosDeAnotacion, ButtonFuenteNumeroDePozo, ButtonFuenteAnotacionTuberia;

        // .: Propiedades :.
        protected override IEnumerable<string> SufijosUsados => Red.Perfiles.Select(P => P.Sufijo);
        internal bool UsarPerfilDeTerreno => CheckBoxUsarPerfilDeTerreno.Checked;
        internal string Titulo => TextBoxTitulo.Text;
        /// <summary>
        /// NumericUpDown keeps its Value between Minimum and Maximum, so PlanoX always lies between
        /// 0.001 and 100000 as set in InitializeComponent.
        /// </summary>
        internal double PlanoX => Convert.ToDouble(NumericUpDownPlanoX.Value);
        internal double PlanoY => Convert.ToDouble(NumericUpDownPlanoY.Value);
        internal double RealX => Convert.ToDouble(NumericUpDownRealX.Value);
        internal double RealY => Convert.ToDouble(NumericUpDownRealY.Value);
        internal double ReticulaX => Convert.ToDouble(NumericUpDownReticulaX.Value);
        internal double ReticulaY => Convert.ToDouble(NumericUpDownReticulaY.Value);
        /// <summary>
        /// Convert.ToInt32 rounds the decimal, but the control shows zero decimal places, so the
        /// result is a whole count from 0 to 8.
        /// </summary>
        internal int DecimalesLongitud => Convert.ToInt32(NumericUpDownDecimalesLongitud.Value);
        internal int DecimalesPendiente => Convert.ToInt32(NumericUpDownDecimalesPendiente.Value);
        internal int DecimalesDiametro => Convert.ToInt32(NumericUpDownDecimalesDiametro.Value);
        internal int DecimalesReticula => Convert.ToInt32(NumericUpDownDecimalesReticula.Value);
        internal int DecimalesAnotacion => Convert.ToInt32(NumericUpDownDecimalesAnotacion.Value);
        /// <summary>
        /// Built by calling Estilo on the row at each read and never cached.
        /// </summary>
        internal Estilo EstiloDeTextosCuadriculaHorizontal => Estilo(FilaDeTextosCuadriculaHorizontal);
        internal Estilo EstiloDeTextosCuadriculaVertical => Estilo(FilaDeTextosCuadriculaVertical);
        internal Estilo EstiloDeLineasDeCuadricula => Estilo(FilaDeLineasDeCuadricula);
        internal Estilo EstiloDeContorno => Estilo(FilaDeContorno);
        internal Estilo EstiloDeTitulo => Estilo(FilaDeTitulo);
        internal Estilo EstiloDeTextosDeAnotacion => Estilo(FilaDeTextosDeAnotacion);
        internal Estilo EstiloDeLineasDeAnotacion => Estilo(FilaDeLineasDeAnotacion);
        internal Estilo EstiloDeRasanteTerreno => Estilo(FilaDeRasanteTerreno);
        internal Estilo EstiloDeRasanteProyecto => Estilo(FilaDeRasanteProyecto);
        internal Estilo EstiloDeNumeroDePozo => Estilo(FilaDeNumeroDePozo);
        internal Estilo EstiloDePozos => Estilo(FilaDePozos);
        internal Estilo EstiloDeTuberias => Estilo(FilaDeTuberias);
        internal Estilo EstiloDeAnotacionTuberias => Estilo(FilaDeAnotacionTuberias);
        // Same names as the recovery constructor of Perfil.
        internal EstiloDeTexto EstiloDeTextoDeTextosCuadriculaHorizontal => EstiloDeTexto("HTPDU_PERFIL_CH_" + SufijoDeCapa, ButtonFuenteCuadriculaHorizontal);
        internal EstiloDeTexto EstiloDeTextoDeTextosCuadriculaVertical => EstiloDeTexto("HTPDU_PERFIL_CV_" + SufijoDeCapa, ButtonFuenteCuadriculaVertical);
        /// <summary>
        /// Each name is the fixed prefix plus the layer suffix; for example, with SufijoDeCapa "B"
        /// this gives "HTPDU_PERFIL_T_B".
        /// </summary>
        internal EstiloDeTexto EstiloDeTextoDeTitulo => EstiloDeTexto("HTPDU_PERFIL_T_" + SufijoDeCapa, ButtonFuenteTitulo);
        internal EstiloDeTexto EstiloDeTextoDeTextosDeAnotacion => EstiloDeTexto("HTPDU_PERFIL_TS_" + SufijoDeCapa, ButtonFuenteTextosDeAnotacion);
        internal EstiloDeTexto EstiloDeTextoDeNumeroDePozo => EstiloDeTexto("HTPDU_PERFIL_P_" + SufijoDeCapa, ButtonFuenteNumeroDePozo);
        internal EstiloDeTexto EstiloDeTextoDeAnotacionTuberia => EstiloDeTexto("HTPDU_PERFIL_TR_" + SufijoDeCapa, ButtonFuenteAnotacionTuberia);

        internal Form Generar()
        {
            ReconocerBase();
            CheckBoxPuntoBase.Enabled = false;
            return this;
        }
        internal Form Modificar(Perfil Perfil)
        {
            // Remembered so that AplicarCambios writes the edited values back into this same
            // profile.
            this.Perfil = Perfil;
            // The terrain is sampled only when the profile is generated.
            CheckBoxUsarPerfilDeTerreno.Enabled = false;
            TextBoxTitulo.Text = Perfil.Titulo;
            // Setting Value outside the control's range throws ArgumentOutOfRangeException, so a
            // stored scale below 0.001 or above 100000 stops the dialog here.
            NumericUpDownPlanoX.Value = Convert.ToDecimal(Perfil.PlanoX);
            NumericUpDownPlanoY.Value = Convert.ToDecimal(Perfil.PlanoY);
            NumericUpDownRealX.Value = Convert.ToDecimal(Perfil.RealX);
            NumericUpDownRealY.Value = Convert.ToDecimal(Perfil.RealY);
            NumericUpDownReticulaX.Value = Convert.ToDecimal(Perfil.ReticulaX);
            NumericUpDownReticulaY.Value = Convert.ToDecimal(Perfil.ReticulaY);
            // The int widens to decimal implicitly, but it must still be between 0 and 8 or the
            // assignment throws.
            NumericUpDownDecimalesLongitud.Value = Perfil.DecimalesLongitud;
            NumericUpDownDecimalesPendiente.Value = Perfil.DecimalesPendiente;
            NumericUpDownDecimalesDiametro.Value = Perfil.DecimalesDiametro;
            NumericUpDownDecimalesReticula.Value = Perfil.DecimalesReticula;
            NumericUpDownDecimalesAnotacion.Value = Perfil.DecimalesAnotacion;
            // Runs after the profile-specific controls are filled. The pairs tie each stored style
            // to the row or font button that shows it.
            ModificarBase(Perfil.Sufijo,
                new List<Tuple<Estilo, FilaDeEstilo>>
                {
                    Tuple.Create(Perfil.EstiloDeTextosCuadriculaHorizontal, FilaDeTextosCuadriculaHorizontal), Tuple.Create(Perfil.EstiloDeTextosCuadriculaVertical, FilaDeTextosCuadriculaVertical),
                    Tuple.Create(Perfil.EstiloDeLineasDeCuadricula, FilaDeLineasDeCuadricula), Tuple.Create(Perfil.EstiloDeContorno, FilaDeContorno), Tuple.Create(Perfil.EstiloDeTitulo, FilaDeTitulo),
                    Tuple.Create(Perfil.EstiloDeTextosDeAnotacion, FilaDeTextosDeAnotacion), Tuple.Create(Perfil.EstiloDeLineasDeAnotacion, FilaDeLineasDeAnotacion),
                    Tuple.Create(Perfil.EstiloDeRasanteTerreno, FilaDeRasanteTerreno), Tuple.Create(Perfil.EstiloDeRasanteProyecto, FilaDeRasanteProyecto), Tuple.Create(Perfil.EstiloDeNumeroDePozo, FilaDeNumeroDePozo),
                    Tuple.Create(Perfil.EstiloDePozos, FilaDePozos), Tuple.Create(Perfil.EstiloDeTuberias, FilaDeTuberias), Tuple.Create(Perfil.EstiloDeAnotacionTuberias, FilaDeAnotacionTuberias),
                },
                new List<Tuple<EstiloDeTexto, Button>>
                {
                    Tuple.Create(Perfil.EstiloDeTextoDeTextosCuadriculaHorizontal, ButtonFuenteCuadriculaHorizontal), Tuple.Create(Perfil.EstiloDeTextoDeTextosCuadriculaVertical, ButtonFuenteCuadriculaVertical),
                    Tuple.Create(Perfil.EstiloDeTextoDeTitulo, ButtonFuenteTitulo), Tuple.Create(Perfil.EstiloDeTextoDeTextosDeAnotacion, ButtonFuenteTextosDeAnotacion),
                    Tuple.Create(Perfil.EstiloDeTextoDeNumeroDePozo, ButtonFuenteNumeroDePozo), Tuple.Create(Perfil.EstiloDeTextoDeAnotacionTuberia, ButtonFuenteAnotacionTuberia),
                });
            return this;
        }
        /// <summary>
        /// The caller redraws the profile with Perfil.Modificar(), which reads these values.
        /// </summary>
        protected override void AplicarCambios()
        {
            // The base part runs first, and then the profile's own fields are overwritten from the
            // controls, limited only by the controls' own ranges.
            base.AplicarCambios();
            Perfil.Titulo = Titulo;
            Perfil.PlanoX = PlanoX;
            Perfil.PlanoY = PlanoY;
            Perfil.RealX = RealX;
            Perfil.RealY = RealY;
            Perfil.ReticulaX = ReticulaX;
            Perfil.ReticulaY = ReticulaY;
            Perfil.DecimalesLongitud = DecimalesLongitud;
            Perfil.DecimalesPendiente = DecimalesPendiente;
            Perfil.DecimalesDiametro = DecimalesDiametro;
            Perfil.DecimalesReticula = DecimalesReticula;
            Perfil.DecimalesAnotacion = DecimalesAnotacion;
        }

        /// <summary>
        /// The title row is placed by hand. RowCount++ yields the old count as the new row index,
        /// the label goes in column 0, the text box goes in column 1 spanning three columns, and
        /// each checkbox gets a row of its own. Default scales are 1 to 1 horizontally and 1 to 2
        /// vertically, grid steps are 5, and every font starts as 1-point regular Arial.
        /// </summary>
        private void InitializeComponent()
        {
            TableLayoutPanelEstilos.SuspendLayout();
            // The profile is always drawn again whole (Perfil.Configurar), so it keeps no user changes.
            CheckBoxConservarCambiosDeUsuario.Visible = false;
            AgregarTitulo("Perfil");
            TextBoxTitulo = new TextBox { Dock = DockStyle.Fill, Text = "PERFIL HIDRÁULICO" };
            int Renglon = TableLayoutPanelEstilos.RowCount++;
            TableLayoutPanelEstilos.Controls.Add(new Label { Text = "Título", AutoSize = true, Anchor = AnchorStyles.Left }, 0, Renglon);
            TableLayoutPanelEstilos.Controls.Add(TextBoxTitulo, 1, Renglon);
            TableLayoutPanelEstilos.SetColumnSpan(TextBoxTitulo, 3);
            CheckBoxUsarPerfilDeTerreno = new CheckBox { Text = "Usar perfil de terreno (3DFace)", AutoSize = true };
            CheckBoxPuntoBase = new CheckBox { Text = "Conservar punto base", AutoSize = true, Checked = true };
            TableLayoutPanelEstilos.Controls.Add(CheckBoxUsarPerfilDeTerreno, 0, TableLayoutPanelEstilos.RowCount++);
            TableLayoutPanelEstilos.Controls.Add(CheckBoxPuntoBase, 0, TableLayoutPanelEstilos.RowCount++);
            AgregarTitulo("Escalas y retícula");
            NumericUpDownPlanoX = AgregarNumero("Plano X", 1M, 0.001M, 100000M, 3);
            NumericUpDownRealX = AgregarNumero("Real X", 1M, 0.001M, 100000M, 3);
            NumericUpDownPlanoY = AgregarNumero("Plano Y", 1M, 0.001M, 100000M, 3);
            NumericUpDownRealY = AgregarNumero("Real Y", 2M, 0.001M, 100000M, 3);
            NumericUpDownReticulaX = AgregarNumero("Retícula X", 5M, 0.01M, 100000M, 2);
            NumericUpDownReticulaY = AgregarNumero("Retícula Y", 5M, 0.01M, 100000M, 2);
            AgregarTitulo("Decimales");
            NumericUpDownDecimalesLongitud = AgregarNumero("Longitud", 0M, 0M, 8M, 0);
            NumericUpDownDecimalesPendiente = AgregarNumero("Pendiente", 0M, 0M, 8M, 0);
            NumericUpDownDecimalesDiametro = AgregarNumero("Diámetro", 0M, 0M, 8M, 0);
            NumericUpDownDecimalesReticula = AgregarNumero("Retícula", 0M, 0M, 8M, 0);
            NumericUpDownDecimalesAnotacion = AgregarNumero("Anotación", 0M, 0M, 8M, 0);
            AgregarTitulo("Estilos");
            FilaDeTextosCuadriculaHorizontal = AgregarEstilo("Textos de cuadrícula horizontal", Color.Gray);
            FilaDeTextosCuadriculaVertical = AgregarEstilo("Textos de cuadrícula vertical", Color.Gray);
            FilaDeLineasDeCuadricula = AgregarEstilo("Líneas de cuadrícula", Color.Gray);
            FilaDeContorno = AgregarEstilo("Contorno", Color.Gray);
            FilaDeTitulo = AgregarEstilo("Título", Color.Gray);
            FilaDeTextosDeAnotacion = AgregarEstilo("Textos de anotación", Color.Gray);
            FilaDeLineasDeAnotacion = AgregarEstilo("Líneas de anotación", Color.Gray);
            FilaDeRasanteTerreno = AgregarEstilo("Rasante de terreno", Color.Gray);
            FilaDeRasanteProyecto = AgregarEstilo("Rasante de proyecto", Color.FromArgb(204, 0, 0));
            FilaDeNumeroDePozo = AgregarEstilo("Número de pozo", Color.FromArgb(0, 127, 255));
            FilaDePozos = AgregarEstilo("Pozos", Color.Gray);
            FilaDeTuberias = AgregarEstilo("Tuberías", Color.FromArgb(0, 127, 255));
            FilaDeAnotacionTuberias = AgregarEstilo("Anotación de tuberías", Color.FromArgb(0, 127, 255));
            AgregarTitulo("Fuentes");
            ButtonFuenteCuadriculaHorizontal = AgregarFuente("Cuadrícula horizontal", new Font("Arial", 1f, FontStyle.Regular));
            ButtonFuenteCuadriculaVertical = AgregarFuente("Cuadrícula vertical", new Font("Arial", 1f, FontStyle.Regular));
            ButtonFuenteTitulo = AgregarFuente("Título", new Font("Arial", 1f, FontStyle.Regular));
            ButtonFuenteTextosDeAnotacion = AgregarFuente("Textos de anotación", new Font("Arial", 1f, FontStyle.Regular));
            ButtonFuenteNumeroDePozo = AgregarFuente("Número de pozo", new Font("Arial", 1f, FontStyle.Regular));
            ButtonFuenteAnotacionTuberia = AgregarFuente("Anotación de tubería", new Font("Arial", 1f, FontStyle.Regular));
            TableLayoutPanelEstilos.ResumeLayout(false);
        }
    }
}
