/*
 * A user control that edits a profile in create mode (Op true) or edit mode (Op false). The
 * constructor fills its controls and an array of layer controls through the Inicializadores or
 * Actualizadores helpers. In create mode, Accept closes the dialog only if the name passes
 * Validaciones.ValidarNombre against Ventana's profile list. After that, RellenarFormulario or
 * ActualizarRellenoFormulario copies the control values into the shared Formulario object.
 */
using MileLio.Topografia.Formularios;
using NortaVia.CapaItem;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Xceed.Wpf.Toolkit;
using Xceed.Wpf.Toolkit.Primitives;
using MessageBox = System.Windows.MessageBox;

namespace NortaVia.Elementos.Perfil
{
    /// <summary>
    /// Lógica de interacción para PerfilUC.xaml
    /// </summary>
    public partial class PerfilUC : UserControl
    {
        /// <summary>
        /// Returned by the ElementosCapa helpers and read by both fill methods to build
        /// Formulario.Capas and Formulario.Estilos, one entry per layer control.
        /// </summary>
        private CapaUC[] CapasUC;

        private VentanasPrincipales.VentanaPerfil Ventana;
        private FormularioPerfil Formulario;
        /// <summary>
        /// True selects create mode and false selects edit mode. It decides how the constructor
        /// fills the controls and whether Accept validates the name.
        /// </summary>
        private bool Op;

        public PerfilUC(FormularioPerfil Formulario, VentanasPrincipales.VentanaPerfil Ventana, bool Op)
        {
            InitializeComponent();
            this.Formulario = Formulario;
            this.Ventana = Ventana;
            this.Op = Op;
            if (Op)
            {
                this.Formulario = Formulario;

                Inicializadores.ElementosPerfil(this);

                CapasUC = Inicializadores.ElementosCapa(CapasUC, SPPrincipal, this);
            }
            else
            {
                this.Formulario = Formulario;
                // In edit mode the KeyUp handler is detached, so the name box no longer shows the
                // validity border or rewrites the layer name while typing.
                NombrePerfilTextBox.KeyUp -= NombrePerfilTextBox_KeyUp;

                Actualizadores.ElementosPerfil(this, Formulario);

                CapasUC = Actualizadores.ElementosCapa(CapasUC, SPPrincipal, this, Formulario);
            }
        }

        public void AceptarButton_Click(Object sender, RoutedEventArgs e)
        {
            var window = Window.GetWindow(this);
            if (Ventana != null)
            {
                // Only create mode checks the name. Edit mode accepts the dialog at once.
                if (Op)
                {
                    bool b;
                    b = Validaciones.ValidarNombre(NombrePerfilTextBox.Text, Ventana.ObtenerListaPerfiles());
                    if (b)
                    {
                        window.DialogResult = true;
                        window.Close();
                    }
                    else
                    {
                        // On an invalid name the window stays open and focus returns to the name
                        // box so the user can correct it.
                        NombrePerfilTextBox.Focus();
                    }
                }
                else
                {
                    window.DialogResult = true;
                    window.Close();
                }
            }
        }

        public void CancelarButton_Click(Object sender, RoutedEventArgs e)
        {
            var window = Window.GetWindow(this);
            if (window != null)
            {
                window.DialogResult = false;
                window.Close();
            }
        }

        /// <summary>
        /// Runs on every key release in create mode. The border turns green for a valid name and
        /// red for an invalid one.
        /// </summary>
        private void NombrePerfilTextBox_KeyUp(Object sender, KeyEventArgs e)
        {
            var b = Validaciones.ValidarNombre(NombrePerfilTextBox.Text, Ventana.ObtenerListaPerfiles());
            NombrePerfilTextBox.BorderBrush = b ? Brushes.Green : Brushes.Red;
            // For a name such as "Via", the layer name becomes "Via" + VariablesUI.Eje +
            // VariablesUI.CapaUnica. An empty name leaves the layer name unchanged.
            if (NombrePerfilTextBox.Text.Length > 0) NombreCapaUnicaTextBox.Text = NombrePerfilTextBox.Text + VariablesUI.Eje + VariablesUI.CapaUnica;
        }

        /// <summary>
        /// The button's Tag holds a bool on/off state. Each click inverts it, so true becomes
        /// false, and repaints the background from FuncionesFormulario.ObtenerFoco for the new
        /// state.
        /// </summary>
        private void ActCapaUnicaButton_Click_1(Object sender, RoutedEventArgs e)
        {
            var button = sender as Button;
            var b = (bool)button.Tag;
            button.Tag = !b;
            button.Background = FuncionesFormulario.ObtenerFoco(!b);
        }

        private void NombrePerfilTextBox_PreviewTextInput(Object sender, TextCompositionEventArgs e)
        {
            // Input is rejected when any typed character is not a letter, digit or whitespace. "A
            // 1" passes, while "-" is marked Handled and never reaches the box.
            if (!e.Text.All(x => char.IsLetterOrDigit(x) || char.IsWhiteSpace(x))) e.Handled = true;

            base.OnPreviewTextInput(e);
        }

        /// <summary>
        /// Fill for create mode. It also sets Nombre and NombreCapa, and passes true to the layer
        /// controls' ObtenerCapa and ObtenerEstilo.
        /// </summary>
        public void RellenarFormulario()
        {
            // Passes the layer name and the toggle state kept in ActCapaUnicaButton.Tag to
            // FuncionesFormulario before the layer arrays are built.
            FuncionesFormulario.ActualizarCrearCapaInutil(NombreCapaUnicaTextBox.Text, (bool)ActCapaUnicaButton.Tag);

            Formulario.Capas = CapasUC.Select(x => x.ObtenerCapa(NombrePerfilTextBox.Text, true)).ToArray();
            Formulario.Estilos = CapasUC.Select(x => x.ObtenerEstilo(NombrePerfilTextBox.Text, true)).ToArray();
            Formulario.NombreCapa = NombreCapaUnicaTextBox.Text;

            Formulario.Nombre = NombrePerfilTextBox.Text;
            // An empty up-down falls back to a default: 2 decimals, scale 1, graduations 2 and
            // margins 1.
            Formulario.Decimales = Convert.ToInt32(DecimalesUpDown.Value ?? 2);
            Formulario.Escalar = EscalarUpDown.Value ?? 1;
            Formulario.GraduacionHorizontal = GraduacionHorizontalUpDown.Value ?? 2;
            Formulario.GraduacionVertical = GraduacionVerticalUpDown.Value ?? 2;
            Formulario.HolguraDown = HolguraAbajoUpDown.Value ?? 1;
            Formulario.HolguraTop = HolguraArribaUpDown.Value ?? 1;
            Formulario.HolguraLeft = HolguraIzquierdaUpDown.Value ?? 1;
            Formulario.HolguraRight = HolguraDerechaUpDown.Value ?? 1;

            // An unchecked or indeterminate (null) checkbox both give false.
            Formulario.MantenerInsercion = PuntoInsercionCheckBox.IsChecked == true;
        }

        /// <summary>
        /// Fill for edit mode. It leaves Nombre and NombreCapa as they were and passes false to the
        /// layer controls instead of true.
        /// </summary>
        public void ActualizarRellenoFormulario()
        {
            FuncionesFormulario.ActualizarCrearCapaInutil(NombreCapaUnicaTextBox.Text, (bool)ActCapaUnicaButton.Tag);

            Formulario.Capas = CapasUC.Select(x => x.ObtenerCapa(NombrePerfilTextBox.Text, false)).ToArray();
            Formulario.Estilos = CapasUC.Select(x => x.ObtenerEstilo(NombrePerfilTextBox.Text, false)).ToArray();

            Formulario.Decimales = Convert.ToInt32(DecimalesUpDown.Value ?? 2);
            Formulario.Escalar = EscalarUpDown.Value ?? 1;
            Formulario.GraduacionHorizontal = GraduacionHorizontalUpDown.Value ?? 2;
            Formulario.GraduacionVertical = GraduacionVerticalUpDown.Value ?? 2;
            Formulario.HolguraDown = HolguraAbajoUpDown.Value ?? 1;
            Formulario.HolguraTop = HolguraArribaUpDown.Value ?? 1;
            Formulario.HolguraLeft = HolguraIzquierdaUpDown.Value ?? 1;
            Formulario.HolguraRight = HolguraDerechaUpDown.Value ?? 1;

            Formulario.MantenerInsercion = PuntoInsercionCheckBox.IsChecked == true;
        }
    }
}
