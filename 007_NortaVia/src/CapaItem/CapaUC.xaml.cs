/*
 * Builds one horizontal row of WPF controls that shows and edits a single layer (Capa) and its
 * text style (EstiloTexto), both passed in by the caller and changed in place. The constructor
 * must run InitializeComponent before CrearElementoCapa, because the row is added to SPPrincipal,
 * which comes from the XAML. Each control's handler writes its new value straight into Capa or
 * Estilo, so the caller sees edits without any save step. ObtenerCapa and ObtenerEstilo hand back
 * those same objects, optionally renaming them first. Colour, font, linetype and lineweight are
 * picked through AutoCAD or Windows Forms modal dialogs.
 */
using Autodesk.AutoCAD.Windows;
using MileLio.AutoCAD;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Dreambuild.AutoCAD;
using Autodesk.AutoCAD.DatabaseServices;
using Xceed.Wpf.Toolkit;
using Color = System.Windows.Media.Color;

namespace NortaVia.CapaItem
{
    /// <summary>
    /// Lógica de interacción para CapaUC.xaml
    /// </summary>
    public partial class CapaUC : UserControl
    {
        /// <summary>
        /// Font parsed from Estilo.Fuente when the row is built; it is also stored in
        /// FuenteButton.Tag to seed the font dialog.
        /// </summary>
        private System.Drawing.Font FuenteRecuperada;
        private TextBox NombreCapaButton;
        private Button ActButton;
        private Button ColorButton;
        private Button FuenteButton;
        private Button TipoButton;
        private Button GrosorButton;
        private DoubleUpDown TransparenciaButton;

        /// <summary>
        /// Caller's objects: every handler writes into these same instances, so anyone holding the
        /// references sees the edits.
        /// </summary>
        private Capa Capa;
        private EstiloTexto Estilo;

        public CapaUC(Capa Capa, EstiloTexto Estilo)
        {
            InitializeComponent();
            this.Capa = Capa;
            this.Estilo = Estilo;
            CrearElementoCapa();
        }

        /// <summary>
        /// Adds controls left to right, with a separator before each one and another after the
        /// last: name, active toggle, colour, transparency, font, linetype, lineweight. Each
        /// control starts from the current Capa or Estilo value.
        /// </summary>
        private void CrearElementoCapa()
        {
            SPPrincipal.Orientation = Orientation.Horizontal;
            System.Drawing.FontConverter convE = new System.Drawing.FontConverter();

            SPPrincipal.Children.Add(FuncionesFormulario.CrearSeparator());
            Border border = new Border
            {
                BorderBrush = Brushes.Gray,
                Margin = new Thickness(2, 0, 2, 0),
                BorderThickness = new Thickness(1)
            };
            NombreCapaButton = new TextBox
            {
                Width = 150,
                Text = Capa.Nombre,
                HorizontalContentAlignment = HorizontalAlignment.Center,
                VerticalContentAlignment = VerticalAlignment.Center,
                BorderThickness = new Thickness(0)
            };
            // The name is shown but cannot be typed into; within this control it changes only
            // through ObtenerCapa.
            NombreCapaButton.IsEnabled = false;
            border.Child = NombreCapaButton;
            SPPrincipal.Children.Add(border);

            SPPrincipal.Children.Add(FuncionesFormulario.CrearSeparator());
            ActButton = new Button
            {
                Width = 35,
                Tag = true,
                Background = FuncionesFormulario.ObtenerFoco(Capa.Act),
                Margin = FuncionesFormulario.Separacion()
            };
            ActButton.Click += Act_Click;
            SPPrincipal.Children.Add(ActButton);
            SPPrincipal.Children.Add(FuncionesFormulario.CrearSeparator());

            ColorButton = new Button
            {
                Width = 50,
                Background = new SolidColorBrush(Capa.Color),
                Margin = FuncionesFormulario.Separacion()
            };
            ColorButton.Click += ColorButton_Click;
            SPPrincipal.Children.Add(ColorButton);
            SPPrincipal.Children.Add(FuncionesFormulario.CrearSeparator());

            TransparenciaButton = new DoubleUpDown
            {
                Width = 80,
                Value = Capa.Transparencia,
                Minimum = 0,
                Maximum = 100,
                Background = Brushes.Gainsboro,
                Margin = FuncionesFormulario.Separacion()
            };
            // Minimum and Maximum keep the value within 0 to 100, and each change is copied into
            // Capa.Transparencia.
            TransparenciaButton.ValueChanged += TransparenciaButton_ValueChanged;
            SPPrincipal.Children.Add(TransparenciaButton);
            SPPrincipal.Children.Add(FuncionesFormulario.CrearSeparator());

            // Estilo.Fuente must be a string that FontConverter can parse into a Font, the same
            // form FuentebuttonClick writes back; otherwise the cast gives null and reading
            // FontFamily below throws.
            FuenteRecuperada = convE.ConvertFromString(Estilo.Fuente) as System.Drawing.Font;
            FuenteButton = new Button
            {
                Width = 95,
                Content = FuenteRecuperada.FontFamily.Name,
                HorizontalContentAlignment = HorizontalAlignment.Center,
                FontSize = 12,
                FontFamily = new System.Windows.Media.FontFamily(FuenteRecuperada.FontFamily.Name),
                FontWeight = FuenteRecuperada.Bold ? FontWeights.Bold : FontWeights.Regular,
                FontStyle = FuenteRecuperada.Italic ? FontStyles.Italic : FontStyles.Normal,
                Tag = FuenteRecuperada,
                Background = Brushes.Gainsboro,
                Margin = FuncionesFormulario.Separacion()
            };
            FuenteButton.Click += FuentebuttonClick;
            SPPrincipal.Children.Add(FuenteButton);
            SPPrincipal.Children.Add(FuncionesFormulario.CrearSeparator());

            TipoButton = new Button
            {
                Width = 80,
                Content = Capa.Tipo,
                FontSize = 11,
                Background = Brushes.Gainsboro,
                Padding = new Thickness(2, 1, 2, 1),
                Margin = FuncionesFormulario.Separacion()
            };
            TipoButton.Click += TipobuttonClick;
            SPPrincipal.Children.Add(TipoButton);
            SPPrincipal.Children.Add(FuncionesFormulario.CrearSeparator());

            GrosorButton = new Button
            {
                Width = 80,
                Content = Capa.Grosor,
                FontSize = 12,
                Background = Brushes.Gainsboro,
                Margin = FuncionesFormulario.Separacion()
            };
            GrosorButton.Click += GrosorbuttonClick;
            SPPrincipal.Children.Add(GrosorButton);
            SPPrincipal.Children.Add(FuncionesFormulario.CrearSeparator());
        }

        private void TransparenciaButton_ValueChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            DoubleUpDown obj = sender as DoubleUpDown;
            // Clearing the box makes Value null, and GetValueOrDefault then stores 0.
            Capa.Transparencia = obj.Value.GetValueOrDefault();
        }

        /// <summary>
        /// Flips Capa.Act and repaints the button from the new value, so flag and colour stay in
        /// step; e.g. Act true becomes false and ObtenerFoco(false) supplies the background.
        /// </summary>
        private void Act_Click(object sender, RoutedEventArgs e)
        {
            Button B = sender as Button;
            bool ActivarBool = Capa.Act;
            Capa.Act = !ActivarBool;
            B.Background = FuncionesFormulario.ObtenerFoco(!ActivarBool);
        }

        private void ColorButton_Click(object sender, RoutedEventArgs e)
        {
            Button b = sender as Button;

            ColorDialog cD = new ColorDialog();
            // Cancelling leaves both the button and Capa.Color untouched.
            if (cD.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // ColorValue is a System.Drawing.Color; its four channels, alpha included, are
                // copied into a WPF Color, so the brush and Capa.Color get the same value.
                Color color = Color.FromArgb(
                    cD.Color.ColorValue.A,
                    cD.Color.ColorValue.R,
                    cD.Color.ColorValue.G,
                    cD.Color.ColorValue.B);

                b.Background = new SolidColorBrush(color);
                Capa.Color = color;
            }
        }

        private void FuentebuttonClick(object sender, RoutedEventArgs e)
        {
            Button button = sender as Button;
            System.Drawing.FontConverter convE = new System.Drawing.FontConverter();
            System.Windows.Forms.FontDialog fontDialog = new System.Windows.Forms.FontDialog();
            // Tag holds the Font built in CrearElementoCapa, so the dialog opens on that font.
            fontDialog.Font = button.Tag as System.Drawing.Font;
            fontDialog.AllowScriptChange = false;
            fontDialog.AllowVerticalFonts = false;
            fontDialog.AllowVectorFonts = false;
            if (fontDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                var f = fontDialog.Font;
                button.Content = f.FontFamily.Name;
                button.FontFamily = new System.Windows.Media.FontFamily(f.FontFamily.Name);
                button.FontWeight = f.Bold ? FontWeights.Bold : FontWeights.Regular;
                button.FontStyle = f.Italic ? FontStyles.Italic : FontStyles.Normal;
                button.HorizontalAlignment = HorizontalAlignment.Left;
                // Saved in FontConverter's string form so CrearElementoCapa can parse it back
                // later; cancelling the dialog changes nothing.
                Estilo.Fuente = convE.ConvertToString(f);
            }
        }

        private void TipobuttonClick(object sender, RoutedEventArgs e)
        {
            Button button = sender as Button;

            LinetypeDialog lD = new LinetypeDialog();
            // Keeps ByBlock and ByLayer out of the list. Unlike the colour and font dialogs,
            // cancelling here is not a no-op: it resets the layer to Continuous.
            lD.IncludeByBlockByLayer = false;
            if (lD.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // Linetype is an ObjectId; its table record is opened for read to get the name,
                // which becomes both the caption and Capa.Tipo.
                button.Content = lD.Linetype.QOpenForRead<LinetypeTableRecord>().Name;
                Capa.Tipo = button.Content as string;
            }
            else
            {
                button.Content = "Continuous";
                Capa.Tipo = "Continuous";
            }
        }

        private void GrosorbuttonClick(object sender, RoutedEventArgs e)
        {
            Button button = sender as Button;

            LineWeightConverter lineWeightConverter = new LineWeightConverter();
            LineWeightDialog lwD = new LineWeightDialog();
            lwD.IncludeByBlockByLayer = false;
            // OK stores the chosen weight's display string; cancelling resets to the string for
            // ByLineWeightDefault. After either branch Capa.Grosor equals the caption.
            if (lwD.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                button.Content = lineWeightConverter.ConvertToString(lwD.LineWeight);
                Capa.Grosor = button.Content as string;
            }
            else
            {
                button.Content = lineWeightConverter.ConvertToString(LineWeight.ByLineWeightDefault);
                Capa.Grosor = button.Content as string;
            }
        }

        /// <summary>
        /// With Op true, appends an underscore and Nombre to the layer name in place; e.g. Eje with
        /// Nombre Tramo1 becomes Eje_Tramo1. Each such call appends again, so a second call gives
        /// Eje_Tramo1_Tramo1.
        /// </summary>
        public Capa ObtenerCapa(string Nombre, bool Op)
        {
            if (Op) Capa.Nombre = Capa.Nombre + "_" + Nombre;
            return Capa;
        }

        /// <summary>
        /// With Op true, the style name is prefixed rather than suffixed: Nombre Tramo1 and style
        /// Texto give Tramo1_Texto. Like ObtenerCapa, it renames the shared instance and repeats on
        /// every call.
        /// </summary>
        public EstiloTexto ObtenerEstilo(string Nombre, bool Op)
        {
            if (Op) Estilo.Nombre = Nombre + "_" + Estilo.Nombre;
            return Estilo;
        }
    }
}
