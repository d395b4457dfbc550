/*
 * Builds the basin design dialog on top of FormularioParaDiseñoConEstilos. The constructor lays
 * out three titled groups of style rows and font buttons and keeps each returned row or button in
 * a field. Reconocer prepares the dialog through ReconocerBase. Modificar hands the basin's suffix
 * to ModificarBase, together with its stored styles, each paired with the row or button that shows
 * it. The Estilo and EstiloDeTexto properties read the chosen values back from those controls
 * whenever they are accessed.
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
    /// Design dialog of a basin: suffix and layer and the display and text styles of its outline,
    /// name, areas of influence, surfaces and channels.
    /// </summary>
    internal class FormularioParaDiseñoDeCuenca : FormularioParaDiseñoConEstilos
    {
        // .: Constructor :.
        internal FormularioParaDiseñoDeCuenca(Documento Documento) : base(Documento, "HTPDU_CUENCA_", "Diseño de Cuenca")
        {
            InitializeComponent();
        }

        // .: Atributos :.
        private FilaDeEstilo FilaDeArea, FilaDeNombre, FilaDePoligonos;
        /// <summary>
        /// The Ahora and Antes groups mirror each other row for row, and Modificar pairs each one
        /// with the basin style of the same state.
        /// </summary>
        private FilaDeEstilo FilaDeSuperficiesAhora, FilaDeSuperficiesEtiquetasAhora, FilaDeCaucesEnTerrenoAhora, FilaDeCaucesNaturalesAhora;
        private FilaDeEstilo FilaDeSuperficiesAntes, FilaDeSuperficiesEtiquetasAntes, FilaDeCaucesEnTerrenoAntes, FilaDeCaucesNaturalesAntes;
        private Button ButtonFuenteDeNombre, ButtonFuenteDeSuperficiesEtiquetasAhora, ButtonFuenteDeSuperficiesEtiquetasAntes;

        // .: Propiedades :.
        protected override IEnumerable<string> SufijosUsados => Documento.Cuencas.Values.Select(C => C.Sufijo);
        /// <summary>
        /// Each property calls Estilo on its row at every read, so it reflects the row's state at
        /// that moment and nothing is cached.
        /// </summary>
        internal Estilo EstiloDeArea => Estilo(FilaDeArea);
        internal Estilo EstiloDeNombre => Estilo(FilaDeNombre);
        internal Estilo EstiloDePoligonos => Estilo(FilaDePoligonos);
        internal Estilo EstiloDeSuperficiesAhora => Estilo(FilaDeSuperficiesAhora);
        internal Estilo EstiloDeSuperficiesEtiquetasAhora => Estilo(FilaDeSuperficiesEtiquetasAhora);
        internal Estilo EstiloDeCaucesEnTerrenoAhora => Estilo(FilaDeCaucesEnTerrenoAhora);
        internal Estilo EstiloDeCaucesNaturalesAhora => Estilo(FilaDeCaucesNaturalesAhora);
        internal Estilo EstiloDeSuperficiesAntes => Estilo(FilaDeSuperficiesAntes);
        internal Estilo EstiloDeSuperficiesEtiquetasAntes => Estilo(FilaDeSuperficiesEtiquetasAntes);
        internal Estilo EstiloDeCaucesEnTerrenoAntes => Estilo(FilaDeCaucesEnTerrenoAntes);
        internal Estilo EstiloDeCaucesNaturalesAntes => Estilo(FilaDeCaucesNaturalesAntes);
        // Same names as the recovery constructor of Cuenca.
        internal EstiloDeTexto EstiloDeTextoDeNombre => EstiloDeTexto("HTPDU_CUENCA_CE_" + SufijoDeCapa, ButtonFuenteDeNombre);
        /// <summary>
        /// The layer suffix is appended at read time, so if SufijoDeCapa is "A" this name becomes
        /// "HTPDU_CUENCA_SEAH_A".
        /// </summary>
        internal EstiloDeTexto EstiloDeTextoDeLasSuperficiesEtiquetasAhora => EstiloDeTexto("HTPDU_CUENCA_SEAH_" + SufijoDeCapa, ButtonFuenteDeSuperficiesEtiquetasAhora);
        internal EstiloDeTexto EstiloDeTextoDeLasSuperficiesEtiquetasAntes => EstiloDeTexto("HTPDU_CUENCA_SEAN_" + SufijoDeCapa, ButtonFuenteDeSuperficiesEtiquetasAntes);

        /// <summary>
        /// Prepares the dialog for a new basin and returns the form itself, so the caller can show
        /// it in the same expression.
        /// </summary>
        internal Form Reconocer()
        {
            ReconocerBase();
            return this;
        }
        internal Form Modificar(Cuenca Cuenca)
        {
            // Each tuple ties a stored style of the basin to the row or font button that must
            // display it. The areas-of-influence style goes to FilaDePoligonos, and the surface
            // text styles go to the etiquetas font buttons.
            ModificarBase(Cuenca.Sufijo,
                new List<Tuple<Estilo, FilaDeEstilo>>
                {
                    Tuple.Create(Cuenca.EstiloDeArea, FilaDeArea), Tuple.Create(Cuenca.EstiloDeNombre, FilaDeNombre), Tuple.Create(Cuenca.EstiloDeAreasDeInfluencia, FilaDePoligonos),
                    Tuple.Create(Cuenca.EstiloDeSuperficiesAhora, FilaDeSuperficiesAhora), Tuple.Create(Cuenca.EstiloDeSuperficiesEtiquetasAhora, FilaDeSuperficiesEtiquetasAhora), Tuple.Create(Cuenca.EstiloDeCaucesEnTerrenoAhora, FilaDeCaucesEnTerrenoAhora), Tuple.Create(Cuenca.EstiloDeCaucesNaturalesAhora, FilaDeCaucesNaturalesAhora),
                    Tuple.Create(Cuenca.EstiloDeSuperficiesAntes, FilaDeSuperficiesAntes), Tuple.Create(Cuenca.EstiloDeSuperficiesEtiquetasAntes, FilaDeSuperficiesEtiquetasAntes), Tuple.Create(Cuenca.EstiloDeCaucesEnTerrenoAntes, FilaDeCaucesEnTerrenoAntes), Tuple.Create(Cuenca.EstiloDeCaucesNaturalesAntes, FilaDeCaucesNaturalesAntes),
                },
                new List<Tuple<EstiloDeTexto, Button>>
                {
                    Tuple.Create(Cuenca.EstiloDeTextoDeNombre, ButtonFuenteDeNombre), Tuple.Create(Cuenca.EstiloDeTextoDeSuperficiesAhora, ButtonFuenteDeSuperficiesEtiquetasAhora), Tuple.Create(Cuenca.EstiloDeTextoDeSuperficiesAntes, ButtonFuenteDeSuperficiesEtiquetasAntes),
                });
            return this;
        }

        /// <summary>
        /// Rows appear on screen in the order of these calls. Defaults are red for the area, yellow
        /// for names and labels, green for the rest, and 100-point bold Arial Narrow fonts.
        /// </summary>
        private void InitializeComponent()
        {
            TableLayoutPanelEstilos.SuspendLayout();
            AgregarTitulo("Cuenca");
            FilaDeArea = AgregarEstilo("Área", Color.FromArgb(255, 0, 0));
            FilaDeNombre = AgregarEstilo("Nombre", Color.FromArgb(255, 255, 0));
            FilaDePoligonos = AgregarEstilo("Áreas de influencia", Color.FromArgb(0, 192, 0));
            ButtonFuenteDeNombre = AgregarFuente("Fuente del nombre", new Font("Arial Narrow", 100, FontStyle.Bold));
            AgregarTitulo("Superficies (ahora)");
            FilaDeSuperficiesAhora = AgregarEstilo("Superficies", Color.FromArgb(0, 192, 0));
            FilaDeSuperficiesEtiquetasAhora = AgregarEstilo("Etiquetas", Color.FromArgb(255, 255, 0));
            FilaDeCaucesEnTerrenoAhora = AgregarEstilo("Cauces en terreno", Color.FromArgb(0, 192, 0));
            FilaDeCaucesNaturalesAhora = AgregarEstilo("Cauces naturales", Color.FromArgb(0, 192, 0));
            ButtonFuenteDeSuperficiesEtiquetasAhora = AgregarFuente("Fuente de etiquetas", new Font("Arial Narrow", 100, FontStyle.Bold));
            AgregarTitulo("Superficies (antes)");
            FilaDeSuperficiesAntes = AgregarEstilo("Superficies", Color.FromArgb(0, 192, 0));
            FilaDeSuperficiesEtiquetasAntes = AgregarEstilo("Etiquetas", Color.FromArgb(255, 255, 0));
            FilaDeCaucesEnTerrenoAntes = AgregarEstilo("Cauces en terreno", Color.FromArgb(0, 192, 0));
            FilaDeCaucesNaturalesAntes = AgregarEstilo("Cauces naturales", Color.FromArgb(0, 192, 0));
            ButtonFuenteDeSuperficiesEtiquetasAntes = AgregarFuente("Fuente de etiquetas", new Font("Arial Narrow", 100, FontStyle.Bold));
            TableLayoutPanelEstilos.ResumeLayout(false);
        }
    }
}
