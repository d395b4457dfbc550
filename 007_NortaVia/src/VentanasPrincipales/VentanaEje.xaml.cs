/*
 * Wraps the axis editing control and forwards fill and update calls to it. It holds the axis form
 * it edits and the list of axis names it was given.
 */
using MileLio.Topografia.Formularios;
using NortaVia.Elementos.Eje;
using System.Collections.Generic;
using System.Windows.Controls;

namespace NortaVia.VentanasPrincipales
{
    /// <summary>
    /// Lógica de interacción para VentanaEje.xaml
    /// </summary>
    public partial class VentanaEje : UserControl
    {
        private EjeUC EjePrincipal;
        private FormularioEje Formulario;
        private List<string> Ejes;

        /// <summary>
        /// A null Formulario creates a new axis form and builds the control with true; otherwise
        /// the given form is reused and the control gets false. Ejes is stored in both cases and
        /// returned unchanged by ObtenerListaEjes.
        /// </summary>
        public VentanaEje(List<string> Ejes, FormularioEje Formulario = null)
        {
            InitializeComponent();
            if (Formulario == null)
            {
                this.Formulario = Inicializadores.FormularioEje();
                this.Ejes = Ejes;
                GridVentana.Children.Add(EjePrincipal =
                    Inicializadores.EjeUC(this.Formulario, this, true));
            }
            else
            {
                this.Formulario = Formulario;
                this.Ejes = Ejes;
                GridVentana.Children.Add(EjePrincipal =
                    Inicializadores.EjeUC(this.Formulario, this, false));
            };
        }

        public List<string> ObtenerListaEjes()
        {
            return Ejes;
        }

        public void RellenarFormulario()
        {
            EjePrincipal.RellenarFormulario();
        }

        public void ActualizarRellenoFormulario()
        {
            EjePrincipal.ActualizarRellenoFormulario();
        }

        public FormularioEje ObtenerFormulario()
        {
            return Formulario;
        }
    }
}
