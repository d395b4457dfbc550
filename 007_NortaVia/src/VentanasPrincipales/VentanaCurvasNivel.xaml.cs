/*
 * Wraps the contour-lines editing control and forwards fill and update calls to it. It keeps the
 * contour form it edits and the triangulation form that form derives from.
 */
using MileLio.Topografia.Formularios;
using NortaVia.Elementos.CurvasNivel;
using System.Windows.Controls;

namespace NortaVia.VentanasPrincipales
{
    /// <summary>
    /// Lógica de interacción para VentanaCurvasNivel.xaml
    /// </summary>
    public partial class VentanaCurvasNivel : UserControl
    {
        private CurvasNivelUC CurvasNivelPrincipal;
        private FormularioCurvas Formulario;
        private FormularioTriangulacion FormularioT;

        /// <summary>
        /// A null Formulario creates a fresh contour form and builds the control with true; a given
        /// form is reused and the control gets false. FormularioT is stored in both branches.
        /// </summary>
        public VentanaCurvasNivel(
            FormularioTriangulacion FormularioT,
            FormularioCurvas Formulario = null)
        {
            InitializeComponent();
            if (Formulario == null)
            {
                this.Formulario = Inicializadores.FormularioCurvas();
                this.FormularioT = FormularioT;
                GridVentana.Children.Add(CurvasNivelPrincipal = 
                    Inicializadores.CurvasNivelUC(this.Formulario, this, true));
            }
            else
            {
                this.Formulario = Formulario;
                this.FormularioT = FormularioT;
                GridVentana.Children.Add(CurvasNivelPrincipal = 
                    Inicializadores.CurvasNivelUC(this.Formulario, this, false));
            }
        }

        public void RellenarFormulario(string NombreTriangulacion)
        {
            CurvasNivelPrincipal.RellenarFormulario(NombreTriangulacion);
        }

        public void ActualizarRellenoFormulario()
        {
            CurvasNivelPrincipal.ActualizarRellenoFormulario();
        }

        public FormularioCurvas ObtenerFormulario()
        {
            return Formulario;
        }

        /// <summary>
        /// Reads Nombre from the stored triangulation form at call time, so it reflects any later
        /// change to that object.
        /// </summary>
        public string ObtenerNombreTriangulacion()
        {
            return FormularioT.Nombre;
        }

    }
}
