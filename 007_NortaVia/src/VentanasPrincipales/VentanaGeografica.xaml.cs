/*
 * Builds the geographic editing view: a map, a widgets layer, a map editor and a surface control
 * that share one geographic form. The editor is not placed in the grid itself but inside the
 * surface control's BorderEditor, so the surface control must exist before that step. Filling the
 * form goes through the surface control first, then copies the editor's target-layer features into
 * the same form.
 */
using MileLio.Topografia.Formularios;
using NortaVia.Elementos.Superficie;
using Mapsui.UI.Wpf;
using System.Collections.Generic;
using System.Windows.Controls;

namespace NortaVia.VentanasPrincipales
{
    /// <summary>
    /// Lógica de interacción para VentanaGeografica.xaml
    /// </summary>
    public partial class VentanaGeografica : UserControl
    {
        private SuperficieUC SuperficiePrincipal;
        private MapaUC MapaPrincipal;
        private EditorUC EditorPrincipal;
        private WidgetsUC WidgetsPrincipal;
        private FormularioGeografico Formulario;
        private List<string> Superficies;

        /// <summary>
        /// Both branches build the controls in the same order. The new-form branch gets a fresh
        /// form and passes true. The other reuses the given form, passes false and then draws that
        /// form's geometries on the map. Superficies is stored only in the new-form branch, so
        /// ObtenerListaSuperficies returns null for a reopened form.
        /// </summary>
        public VentanaGeografica(
            List<string> Superficies,
            FormularioGeografico Formulario = null)
        {
            InitializeComponent();
            if (Formulario == null)
            {
                this.Superficies = Superficies;
                this.Formulario = Inicializadores.Formulario();
                GridVentana.Children.Add(MapaPrincipal = Inicializadores.MapaUC(MapaPrincipal, this));
                GridVentana.Children.Add(WidgetsPrincipal = Inicializadores.WidgetsUC(WidgetsPrincipal, this));
                EditorPrincipal = Inicializadores.EditorUC(EditorPrincipal, this);
                GridVentana.Children.Add(SuperficiePrincipal =
                    Inicializadores.SuperficieUC(this.Formulario, this, true));
                SuperficiePrincipal.BorderEditor.Child = EditorPrincipal;
            }
            else
            {
                this.Formulario = Formulario;
                GridVentana.Children.Add(MapaPrincipal = Inicializadores.MapaUC(MapaPrincipal, this));
                GridVentana.Children.Add(WidgetsPrincipal = Inicializadores.WidgetsUC(WidgetsPrincipal, this));
                EditorPrincipal = Inicializadores.EditorUC(EditorPrincipal, this);
                GridVentana.Children.Add(SuperficiePrincipal =
                    Inicializadores.SuperficieUC(Formulario, this, false));
                SuperficiePrincipal.BorderEditor.Child = EditorPrincipal;
                // Runs last because it needs both the editor and the map already built.
                Actualizadores.LLenarMapaGeometrias(EditorPrincipal, MapaPrincipal, Formulario);
            }
        }

        public MapControl ObtenerMapa()
        {
            return MapaPrincipal.ObtenerMapa();
        }

        public MapaUC ObtenerMapaUC()
        {
            return MapaPrincipal;
        }

        public FormularioGeografico ObtenerFormulario()
        {
            return Formulario;
        }

        public WidgetsUC ObtenerWidgetsUC()
        {
            return WidgetsPrincipal;
        }

        public SuperficieUC ObtenerSuperficieUC()
        {
            return SuperficiePrincipal;
        }

        public EditorUC ObtenerEditorUC()
        {
            return EditorPrincipal;
        }

        /// <summary>
        /// Surface data is filled first; then the features of the editor's target layer are written
        /// into Formulario, with Proyectar passed through to that conversion.
        /// </summary>
        public void RellenarFormulario(bool Proyectar)
        {
            SuperficiePrincipal.RellenarFormulario();
            FuncionesFormulario.FeaturesToFormulario(
                EditorPrincipal.ObtenertargetLayer(),
                Proyectar,
                Formulario);
        }

        public void ActualizarRellenoFormulario(bool Proyectar)
        {
            SuperficiePrincipal.ActualizarRellenoFormulario();
            FuncionesFormulario.ActualizarFeaturesToFormulario(
                EditorPrincipal.ObtenertargetLayer(), 
                Proyectar, 
                Formulario);
        }

        public List<string> ObtenerListaSuperficies()
        {
            return Superficies;
        }
    }
}
