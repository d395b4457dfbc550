/*
 * Code-behind for the triangulation options panel, which runs in one of two modes chosen by Op:
 * creating a new triangulation, or editing the FormularioTriangulacion passed in. The constructor
 * fills the controls and layer sub-controls through either Inicializadores or Actualizadores. The
 * parent VentanaTriangulacion supplies existing names for validation and forwards its fill calls
 * here, which copy control values back into the shared form object.
 */
using MileLio.AutoCAD;
using MileLio.BaseDatos;
using MileLio.Topografia.Formularios;
using MileLio.Topografia.Geometrias;
using NortaVia.CapaItem;
using NortaVia.VentanasPrincipales;
using Autodesk.AutoCAD.ApplicationServices;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;


namespace NortaVia.Elementos.Triangulacion
{
    /// <summary>
    /// Lógica de interacción para TriangulacionUC.xaml
    /// </summary>
    public partial class TriangulacionUC : UserControl
    {
        CapaItem.CapaUC[] CapasUC;
        VentanaTriangulacion Ventana;
        FormularioTriangulacion Formulario;
        /// <summary>
        /// True when creating, false when editing; it selects both the constructor's setup path and
        /// whether the accept button validates the name.
        /// </summary>
        bool Op;
        public TriangulacionUC(FormularioTriangulacion Formulario,VentanaTriangulacion Ventana, bool Op)
        {
            InitializeComponent();

            this.Formulario = Formulario;
            this.Ventana = Ventana;
            this.Op = Op;

            if (Op)
            {
                this.Formulario = Formulario;

                Inicializadores.ElementosTriangulacion(this);
                // CapasUC is still null at this point and is replaced by the returned array.
                CapasUC = Inicializadores.ElementosCapa(CapasUC, SPPrincipal, this);
            }
            else
            {
                this.Formulario = Formulario;
                // When editing an existing triangulation, typing in the name box no longer
                // rewrites the single-layer name derived from it.
                NombreTriangulacionTextBox.KeyUp -= NombreSuperficieTextBox_KeyUp;
                Actualizadores.ElementosTriangulacion(this, Formulario);
                CapasUC = Actualizadores.ElementosCapa(CapasUC, SPPrincipal, this, Formulario);
            }
        }

        /// <summary>
        /// Nothing happens without a parent window reference. In create mode the window closes with
        /// DialogResult true only if the name passes ValidarNombre against the existing names;
        /// otherwise focus returns to the name box. Edit mode closes without checking.
        /// </summary>
        public void AceptarButton_Click(object sender, RoutedEventArgs e)
        {
            Window Win = Window.GetWindow(this);

            if (Ventana != null)
            {
                if (Op)
                {
                    var OkNombre = Validaciones.ValidarNombre(NombreTriangulacionTextBox.Text, Ventana.ObtenerListaTriangulaciones());

                    if (OkNombre)
                    {

                        Win.DialogResult = true;

                        Win.Close();
                    }
                    else
                    {
                        NombreTriangulacionTextBox.Focus();
                    }
                }
                else
                {

                    Win.DialogResult = true;

                    Win.Close();
                }
            }
        }

        public void CancelarButton_Click(object sender, RoutedEventArgs e)
        {
            Window Win = Window.GetWindow(this);
            if (Win != null)
            {
                Win.DialogResult = false;

                Win.Close();
            }
        }

        /// <summary>
        /// Live feedback while typing: a green border when the name validates, red otherwise, and
        /// the single-layer name is rebuilt as the name plus the two VariablesUI suffixes; an empty
        /// box leaves that name untouched.
        /// </summary>
        private void NombreSuperficieTextBox_KeyUp(object sender, KeyEventArgs e)
        {
            var Ok = Validaciones.ValidarNombre(NombreTriangulacionTextBox.Text, Ventana.ObtenerListaTriangulaciones());
            NombreTriangulacionTextBox.BorderBrush = Ok ? System.Windows.Media.Brushes.Green : System.Windows.Media.Brushes.Red;
            if (NombreTriangulacionTextBox.Text.Length > 0)
                NombreCapaUnicaTextBox.Text = $"{NombreTriangulacionTextBox.Text}{VariablesUI.Triangulacion}{VariablesUI.CapaUnica}";
        }

        /// <summary>
        /// Flips the bool held in the button's Tag and recolours the button; Tag must already hold
        /// a bool or the cast throws.
        /// </summary>
        private void ActCapaUnicaButton_Click_1(object sender, RoutedEventArgs e)
        {
            var Boton = sender as Button;
            bool Act = (bool)Boton.Tag;
            Boton.Tag = !Act;
            Boton.Background = FuncionesFormulario.ObtenerFoco(!Act);
        }

        private void NombreSuperficieTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Rejects the whole typed chunk if any character is not a letter, digit or whitespace,
            // so typing "-" inserts nothing.
            if (!e.Text.All(x => Char.IsLetterOrDigit(x) || Char.IsWhiteSpace(x)))
                e.Handled = true;
            base.OnPreviewTextInput(e);
        }

        /// <summary>
        /// Creation path: writes every form field, including name, layer name and points, and
        /// requests layers and styles with the flag true. Empty numeric boxes fall back to 1000 for
        /// distance and 1 for angle and tolerance.
        /// </summary>
        public void RellenarFormulario(List<Punto> Puntos)
        {
            FuncionesFormulario.ActualizarCrearCapaInutil(NombreCapaUnicaTextBox.Text, (bool)ActCapaUnicaButton.Tag);
            Formulario.Capas = CapasUC.Select(x => x.ObtenerCapa(NombreTriangulacionTextBox.Text, true)).ToArray();
            Formulario.Estilos = CapasUC.Select(x => x.ObtenerEstilo(NombreTriangulacionTextBox.Text, true)).ToArray();
            Formulario.NombreCapa = NombreCapaUnicaTextBox.Text;
            Formulario.Nombre = NombreTriangulacionTextBox.Text;
            Formulario.DistanciaMaxima = DistanciaMaxima_UpDown.Value ?? 1000;
            Formulario.AnguloMinimo = AnguloMinimo_UpDown.Value ?? 1;
            Formulario.Tolerancia = Tolerancia_UpDown.Value ?? 1;
            Formulario.Puntos = Puntos;
        }

        /// <summary>
        /// Edit path: like RellenarFormulario, but passes false and leaves Nombre, NombreCapa and
        /// Puntos as they are.
        /// </summary>
        public void ActualizarRellenoFormulario()
        {
            FuncionesFormulario.ActualizarCrearCapaInutil(NombreCapaUnicaTextBox.Text, (bool)ActCapaUnicaButton.Tag);
            Formulario.Capas = CapasUC.Select(x => x.ObtenerCapa(NombreTriangulacionTextBox.Text, false)).ToArray();
            Formulario.Estilos = CapasUC.Select(x => x.ObtenerEstilo(NombreTriangulacionTextBox.Text, false)).ToArray();
            Formulario.DistanciaMaxima = DistanciaMaxima_UpDown.Value ?? 1000;
            Formulario.AnguloMinimo = AnguloMinimo_UpDown.Value ?? 1;
            Formulario.Tolerancia = Tolerancia_UpDown.Value ?? 1;
        }
    }

}
