/*
 * Binds a FormularioCurvas to this control. The Op flag chooses whether the controls start from
 * Inicializadores with the triangulation name, or from Actualizadores with an existing form. The
 * two Rellenar methods copy the control values back into that form. The Accept and Cancel buttons
 * close the hosting window with a dialog result.
 */
using BruTile;
using BruTile.Predefined;
using MileLio.AutoCAD;
using MileLio.BaseDatos;
using MileLio.Topografia.Formularios;
using NortaVia.CapaItem;
using NortaVia.VentanasPrincipales;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace NortaVia.Elementos.CurvasNivel
{
    /// <summary>
    /// Lógica de interacción para CurvasNivelUC.xaml
    /// </summary>
    public partial class CurvasNivelUC : UserControl
    {
        /// <summary>
        /// Holds one CapaUC per layer row, built in the constructor and read back when the form is
        /// filled.
        /// </summary>
        private CapaUC[] CapasUC;
        private VentanaCurvasNivel Ventana;
        private FormularioCurvas Formulario;

        /// <summary>
        /// True when building from a triangulation name, false when updating an existing form; it
        /// is set only in the constructor.
        /// </summary>
        private bool Op;

        public CurvasNivelUC(FormularioCurvas Formulario, VentanaCurvasNivel Ventana, bool Op)
        {
            InitializeComponent();

            this.Formulario = Formulario;
            this.Ventana = Ventana;
            this.Op = Op;

            if (Op)
            {
                this.Formulario = Formulario;
                Inicializadores.ElementosCurvasNivel(this, Ventana.ObtenerNombreTriangulacion());
                CapasUC = Inicializadores.ElementosCapa(CapasUC, SPPrincipal, this);
            }
            else
            {
                this.Formulario = Formulario;
                Actualizadores.ElementosCurvasNivel(this, Formulario);
                CapasUC = Actualizadores.ElementosCapa(CapasUC, SPPrincipal, this, Formulario);
            }
        }

        public void AceptarButton_Click(object sender, RoutedEventArgs e)
        {
            Window Ventana = Window.GetWindow(this);

            if (this.Ventana != null)
            {
                Ventana.DialogResult = true;
                Ventana.Close();
            }
        }

        public void CancelarButton_Click(object sender, RoutedEventArgs e)
        {
            Window Ventana = Window.GetWindow(this);

            // GetWindow gives null when the control is not hosted in a window, and then nothing is
            // closed.
            if (Ventana != null)
            {
                Ventana.DialogResult = false;
                Ventana.Close();
            }
        }

        private void ActCapaUnicaButton_Click(object sender, RoutedEventArgs e)
        {
            Button Boton = sender as Button;

            // Tag must hold a bool, because the cast throws otherwise. The inverted value is
            // stored and also picks the background.
            bool Tag = (bool)Boton.Tag;

            Boton.Tag = !Tag;
            Boton.Background = FuncionesFormulario.ObtenerFoco(!Tag);
        }

        public void RellenarFormulario(string NombreTriangulacion)
        {
            FuncionesFormulario.ActualizarCrearCapaInutil(NombreCapaUnicaTextBox.Text, (bool)ActCapaUnicaButton.Tag);

            Formulario.Nombre = NombreTriangulacion;
            // Capas and Estilos are built in the same CapasUC order, so index i in each comes from
            // the same row. This method passes true, while ActualizarRellenoFormulario passes
            // false.
            Formulario.Capas = CapasUC.Select(x => x.ObtenerCapa(NombreTriangulacion, true)).ToArray();
            Formulario.Estilos = CapasUC.Select(x => x.ObtenerEstilo(NombreTriangulacion, true)).ToArray();
            Formulario.NombreCapa = NombreCapaUnicaTextBox.Text;
            // Empty up-down controls fall back to a spacing of 1.0 for thick curves and 0.5 for
            // thin ones.
            Formulario.DistanciaGruesas = DistanciaCurvasGruesas_UpDown.Value ?? 1.0;
            Formulario.DistanciaDelgadas = DistanciaCurvasDelgadas_UpDown.Value ?? 0.5;
            // Convert.ToInt32 rounds to the nearest integer with ties to even, so a slider at 2.5
            // gives 2.
            Formulario.Suavizado = Convert.ToInt32(Suavizado_Slider.Value);
            Formulario.Tolerancia = Convert.ToInt32(Precision_UpDown.Value);
        }

        public void ActualizarRellenoFormulario()
        {
            FuncionesFormulario.ActualizarCrearCapaInutil(NombreCapaUnicaTextBox.Text, (bool)ActCapaUnicaButton.Tag);

            // Keeps the name already stored in the form instead of setting a new one, and leaves
            // NombreCapa unchanged.
            Formulario.Capas = CapasUC.Select(x => x.ObtenerCapa(Formulario.Nombre, false)).ToArray();
            Formulario.Estilos = CapasUC.Select(x => x.ObtenerEstilo(Formulario.Nombre, false)).ToArray();
            Formulario.DistanciaGruesas = DistanciaCurvasGruesas_UpDown.Value ?? 1.0;
            Formulario.DistanciaDelgadas = DistanciaCurvasDelgadas_UpDown.Value ?? 0.5;
            Formulario.Suavizado = Convert.ToInt32(Suavizado_Slider.Value);
            Formulario.Tolerancia = Convert.ToInt32(Precision_UpDown.Value);
        }
    }
}
