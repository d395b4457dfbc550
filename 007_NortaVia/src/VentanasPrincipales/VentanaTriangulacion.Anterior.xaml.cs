/*
 * Hosts the triangulation panel and chooses its mode. Without a form, it creates a new
 * FormularioTriangulacion and opens the panel for creation; with one, it opens the panel to edit
 * that form. The panel calls back for the existing names, and this window forwards the two fill
 * methods to it, so the form read through ObtenerFormulario holds the entered values.
 */
using MileLio.Topografia.Formularios;
using NortaVia.Elementos.Triangulacion;
using NortaVia.Elementos.Visualizacion;
using MileLio.Topografia.Geometrias;
using System.Windows;
using System.Windows.Controls;
using System.Collections.Generic;


namespace NortaVia.VentanasPrincipales
{
    /// <summary>
    /// Lógica de interacción para VentanaTriangulacion.xaml
    /// </summary>
    public partial class VentanaTriangulacion : UserControl
    {
        TriangulacionUC TriangulacionPrincipal;
        FormularioTriangulacion Formulario;
        FormularioGeografico FormularioG;
        List<string> Triangulaciones;
        public VentanaTriangulacion(List<string> Triangulaciones, FormularioGeografico FormularioG, FormularioTriangulacion Formulario = null)
        {
            InitializeComponent();

            // A null form means creation, and true is passed alongside; the edit branch passes
            // false.
            if (Formulario == null)
            {
                this.Formulario = Inicializadores.FormularioTriangulacion();

                this.Triangulaciones = Triangulaciones;

                this.FormularioG = FormularioG;

                GridVentana.Children.Add(TriangulacionPrincipal = Inicializadores.TriangulacionUC(this.Formulario,this,true));

            }
            else
            {
                this.Formulario = Formulario;

                this.FormularioG = FormularioG;

                this.Triangulaciones = Triangulaciones;

                GridVentana.Children.Add(TriangulacionPrincipal = Inicializadores.TriangulacionUC(this.Formulario, this, false));

            }
            
        }
        /// <summary>
        /// Returns the stored list itself; the panel validates names against it.
        /// </summary>
        public List<string> ObtenerListaTriangulaciones() { return Triangulaciones; }

        public void RellenarFormulario(List<Punto> Puntos)
        {
            TriangulacionPrincipal.RellenarFormulario(Puntos);

        }
        public void ActualizarRellenoFormulario()
        {
            TriangulacionPrincipal.ActualizarRellenoFormulario();
        }

        public FormularioTriangulacion ObtenerFormulario() { return Formulario; }

    }
}
