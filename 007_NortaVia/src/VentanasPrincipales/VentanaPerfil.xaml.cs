/*
 * Wraps the profile editing control and forwards fill and update calls to it. It keeps the profile
 * form it edits and the list of profile names it received.
 */
using MileLio.Topografia.Formularios;
using NortaVia.Elementos.Perfil;
using System.Collections.Generic;
using System.Windows.Controls;

namespace NortaVia.VentanasPrincipales
{
    /// <summary>
    /// Lógica de interacción para VentanaPerfil.xaml
    /// </summary>
    public partial class VentanaPerfil : UserControl
    {
        private PerfilUC PerfilPrincipal;
        private FormularioPerfil Formulario;
        private List<string> Perfiles;

        /// <summary>
        /// A null Formulario makes a new profile form and builds the control with true; a given
        /// form is reused with false. Perfiles is kept in both branches for ObtenerListaPerfiles.
        /// </summary>
        public VentanaPerfil(List<string> Perfiles, FormularioPerfil Formulario = null)
        {
            InitializeComponent();
            if (Formulario == null)
            {
                this.Formulario = Inicializadores.FormularioPerfil();
                this.Perfiles = Perfiles;
                GridVentana.Children.Add(PerfilPrincipal =
                    Inicializadores.PerfilUC(this.Formulario, this, true));
            }
            else
            {
                this.Formulario = Formulario;
                this.Perfiles = Perfiles;
                GridVentana.Children.Add(PerfilPrincipal =
                    Inicializadores.PerfilUC(this.Formulario, this, false));
            };
        }

        public List<string> ObtenerListaPerfiles()
        {
            return Perfiles;
        }

        public void RellenarFormulario()
        {
            PerfilPrincipal.RellenarFormulario();
        }

        public void ActualizarRellenoFormulario()
        {
            PerfilPrincipal.ActualizarRellenoFormulario();
        }

        public FormularioPerfil ObtenerFormulario()
        {
            return Formulario;
        }
    }
}
