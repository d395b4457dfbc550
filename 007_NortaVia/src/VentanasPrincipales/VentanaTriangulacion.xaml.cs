/*
 * Wraps the triangulation editing control and forwards fill and update calls to it. It holds the
 * triangulation form it edits, the geographic form of the source surface and the list of
 * triangulation names.
 */
using MileLio.Topografia.Formularios;
using MileLio.Topografia.Geometrias;
using NortaVia.Elementos.Triangulacion;
using System.Collections.Generic;
using System.Windows.Controls;

namespace NortaVia.VentanasPrincipales
{
    /// <summary>
    /// Lógica de interacción para VentanaTriangulacion.xaml
    /// </summary>
    public partial class VentanaTriangulacion : UserControl
    {
        private TriangulacionUC TriangulacionPrincipal;
        private FormularioTriangulacion Formulario;
        private FormularioGeografico FormularioG;
        private List<string> Triangulaciones;

        /// <summary>
        /// With a null Formulario, a new triangulation form is created and the control is built
        /// with true; otherwise the given form is reused with false. FormularioG and
        /// Triangulaciones are kept in both branches.
        /// </summary>
        public VentanaTriangulacion(
            List<string> Triangulaciones,
            FormularioGeografico FormularioG,
            FormularioTriangulacion Formulario = null)
        {
            InitializeComponent();
            if (Formulario == null)
            {
                this.Formulario = Inicializadores.FormularioTriangulacion();
                this.FormularioG = FormularioG;
                this.Triangulaciones = Triangulaciones;
                GridVentana.Children.Add(TriangulacionPrincipal =
                    Inicializadores.TriangulacionUC(this.Formulario, this, true));
            }
            else
            {
                this.Formulario = Formulario;
                this.FormularioG = FormularioG;
                this.Triangulaciones = Triangulaciones;
                GridVentana.Children.Add(TriangulacionPrincipal = 
                    Inicializadores.TriangulacionUC(this.Formulario, this, false));
            };
        }

        public List<string> ObtenerListaTriangulaciones()
        {
            return Triangulaciones;
        }

        /// <summary>
        /// Passes the points unchanged to the child control's RellenarFormulario.
        /// </summary>
        public void RellenarFormulario(List<Punto> Puntos)
        {
            TriangulacionPrincipal.RellenarFormulario(Puntos);
        }

        public void ActualizarRellenoFormulario()
        {
            TriangulacionPrincipal.ActualizarRellenoFormulario();
        }

        public FormularioTriangulacion ObtenerFormulario()
        {
            return Formulario;
        }

        /// <summary>
        /// Returns the geographic form passed in at construction, which VentanaPrincipal takes from
        /// the surface.
        /// </summary>
        public FormularioGeografico ObtenerFormularioG()
        {
            return FormularioG;
        }
    }
}
