/*
 * Builds the editing panel for a road axis (eje) inside a host window and, on accept, copies its
 * inputs into a FormularioEje. The constructor's Op flag chooses the mode: true fills the controls
 * through Inicializadores for a new axis, and false fills them from an existing Formulario through
 * Actualizadores. The host window calls RellenarFormulario in create mode or
 * ActualizarRellenoFormulario in edit mode after the dialog returns true. The CapaUC panels
 * returned by the initializers are kept in CapasUC and read again on fill.
 */
using MileLio.AutoCAD;
using MileLio.BaseDatos;
using MileLio.Topografia.Formularios;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace NortaVia.Elementos.Eje
{
    public partial class EjeUC : UserControl
    {
        private CapaItem.CapaUC[] CapasUC;
        private VentanasPrincipales.VentanaEje Ventana;
        private FormularioEje Formulario;
        private Boolean Op;
        public EjeUC(FormularioEje Formulario, VentanasPrincipales.VentanaEje Ventana, Boolean Op)
        {
            this.InitializeComponent();
            this.Formulario = Formulario;
            this.Ventana = Ventana;
            this.Op = Op;

            // Both branches store the CapaUC panels they build into CapasUC, because the two fill
            // methods read that array later.
            if (Op)
            {
                this.Formulario = Formulario;
                Inicializadores.ElementosEje(this);
                CapasUC = Inicializadores.ElementosCapa(CapasUC,SPPrincipal,this);
            }
            else
            {
                this.Formulario = Formulario;
                // In edit mode the name is not checked against existing axes as the user types.
                NombreEjeTextBox.KeyUp -= NombreEjeTextBox_KeyUp;
                Actualizadores.ElementosEje(this, Formulario);
                CapasUC = Actualizadores.ElementosCapa(CapasUC, SPPrincipal, this, Formulario);
            }
        }

        /// <summary>
        /// If Ventana is null this does nothing and the dialog stays open. In create mode it closes
        /// with true only when ValidarNombre accepts the typed name; otherwise it moves focus back
        /// to the name box so the user can correct it.
        /// </summary>
        public void AceptarButton_Click(object sender, RoutedEventArgs e)
        {
            Window window = Window.GetWindow(this);

            if (Ventana != null)
            {
                if (Op)
                {
                    Boolean InListaEviroment = Validaciones.ValidarNombre(NombreEjeTextBox.Text, Ventana.ObtenerListaEjes());
                    if (InListaEviroment)
                    {
                        window.DialogResult = true;
                        window.Close();
                    }
                    else
                    {
                        NombreEjeTextBox.Focus();
                    }
                }
                else
                {
                    window.DialogResult = true;
                    window.Close();
                }
            }
        }
        public void CancelarButton_Click(object sender, RoutedEventArgs e)
        {
            Window window = Window.GetWindow(this);

            if (window != null)
            {
                window.DialogResult = false;
                window.Close();
            }
        }

        #region Validaciones
        /// <summary>
        /// Gives live feedback with a green or red border from the same ValidarNombre check used on
        /// accept. A non-empty name also fills the single-layer name as the axis name followed by
        /// VariablesUI.Eje and VariablesUI.CapaUnica. An empty name leaves that box unchanged.
        /// </summary>
        private void NombreEjeTextBox_KeyUp(object sender, KeyEventArgs e)
        {
            Boolean InListaEvirement = Validaciones.ValidarNombre(NombreEjeTextBox.Text, Ventana.ObtenerListaEjes());
            if (InListaEvirement) NombreEjeTextBox.BorderBrush = Brushes.Green;
            else NombreEjeTextBox.BorderBrush = Brushes.Red;
            if (NombreEjeTextBox.Text.Length > 0)
                NombreCapaUnicaTextBox.Text =  NombreEjeTextBox.Text + VariablesUI.Eje + VariablesUI.CapaUnica;
        }
        #endregion
        #region Control De Cambios
        /// <summary>
        /// The button's Tag must hold a bool, because it is cast directly. Each click flips it, and
        /// the background comes from ObtenerFoco for the new state. RellenarFormulario and
        /// ActualizarRellenoFormulario read the same Tag.
        /// </summary>
        private void ActCapaUnicaButton_Click_1(object sender, RoutedEventArgs e)
        {
            Button button = sender as Button;
            bool BackgroundColor = (bool)button.Tag;
            button.Tag = !BackgroundColor;
            button.Background = FuncionesFormulario.ObtenerFoco(!BackgroundColor);
        }
        #endregion
        #region ValidarCaracteresInsertados
        private void NombreEjeTextBox_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
        {
            // Rejects the whole input if any character is not a letter, digit or whitespace. For
            // example, pasting "A-1" inserts nothing because of the '-'.
            if (!e.Text.All(x => (char.IsLetterOrDigit(x) || char.IsWhiteSpace(x)))) e.Handled = true;
            base.OnPreviewTextInput(e);
        }
        #endregion

        #region Rellenar Formulario 
        /// <summary>
        /// Create-mode fill: passes true to ObtenerCapa and ObtenerEstilo, and sets Nombre and
        /// NombreCapa. Empty up-downs fall back to 20 for Intervalos, 5 for each side length, and
        /// (0, 0) for the starting distance as a (km, m) pair.
        /// </summary>
        public void RellenarFormulario()
        {
            FuncionesFormulario.ActualizarCrearCapaInutil(NombreCapaUnicaTextBox.Text, (bool)ActCapaUnicaButton.Tag);
            Formulario.Capas = CapasUC.Select(x => x.ObtenerCapa(NombreEjeTextBox.Text,true)).ToArray();
            Formulario.Estilos = CapasUC.Select(x => x.ObtenerEstilo(NombreEjeTextBox.Text,true)).ToArray();
            Formulario.NombreCapa = NombreCapaUnicaTextBox.Text;
            Formulario.Nombre = NombreEjeTextBox.Text;
            Formulario.Invertir = InvertirRadioButton.IsChecked ?? false;
            Formulario.Intervalos = IntervalosUpDown.Value ?? 20;
            Formulario.CadenamientoDerecha = LongitudDerechaUpDown.Value ?? 5;
            Formulario.CadenamientoIzquierda = LongitudIzquierdaUpDown.Value ?? 5;
            Formulario.DistanciaInicial = Tuple.Create(DistanciaInicialKMUpDown.Value ?? 0, DistanciaInicialmUpDown.Value ?? 0);
        }
        #endregion
        #region Actualizar Rellenado Formulario
        /// <summary>
        /// Edit-mode fill: passes false to the CapaUC getters and leaves Formulario.Nombre and
        /// NombreCapa unchanged. The numeric fields use the same defaults as RellenarFormulario.
        /// </summary>
        public void ActualizarRellenoFormulario()
        {
            FuncionesFormulario.ActualizarCrearCapaInutil(NombreCapaUnicaTextBox.Text, (bool)ActCapaUnicaButton.Tag);
            Formulario.Capas = CapasUC.Select(x => x.ObtenerCapa(NombreEjeTextBox.Text,false)).ToArray();
            Formulario.Estilos = CapasUC.Select(x => x.ObtenerEstilo(NombreEjeTextBox.Text,false)).ToArray();
            Formulario.Invertir = InvertirRadioButton.IsChecked ?? false;
            Formulario.Intervalos = IntervalosUpDown.Value ?? 20;
            Formulario.CadenamientoDerecha = LongitudDerechaUpDown.Value ?? 5;
            Formulario.CadenamientoIzquierda = LongitudIzquierdaUpDown.Value ?? 5;
            Formulario.DistanciaInicial = Tuple.Create(DistanciaInicialKMUpDown.Value ?? 0, DistanciaInicialmUpDown.Value ?? 0);
        }
        #endregion
    }
}
