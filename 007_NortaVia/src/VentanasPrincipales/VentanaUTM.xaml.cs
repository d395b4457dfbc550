/*
 * Dialog for a UTM zone, hemisphere and format. These are read through the Obtener methods after
 * it closes with DialogResult true from accept or false from cancel.
 */
using System.Windows;


namespace NortaVia.VentanasPrincipales
{
    /// <summary>
    /// Lógica de interacción para VentanaUTM.xaml
    /// </summary>
    public partial class VentanaUTM : Window
    {
        public VentanaUTM()
        {
            InitializeComponent();
        }

        /// <summary>
        /// A Formato value of false disables the format choice.
        /// </summary>
        public VentanaUTM(bool Formato)
        {
            InitializeComponent();
            FormatoComboBox.IsEnabled = Formato;
        }

        /// <summary>
        /// An empty zone box yields zone 14.
        /// </summary>
        public int ObtenerZona() { return ZonaUTM.Value ?? 14; }
        public bool ObtenerHemisferio() { return HNorte.IsChecked.GetValueOrDefault(); }

        /// <summary>
        /// Returns -1 when nothing is selected.
        /// </summary>
        public int ObtenerFormato() { return FormatoComboBox.SelectedIndex; }

        private void AceptarButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
            Close();
        }

        private void CancelarButtonUTM_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
            Close();
        }
    }
}
