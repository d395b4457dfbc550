using NortaVia.VentanasPrincipales;
using Mapsui.UI.Wpf;
using System.Windows.Controls;

namespace NortaVia.Elementos.Superficie
{
    /// <summary>
    /// Interaction logic for MapaUC.xaml
    /// </summary>
    public partial class MapaUC : UserControl
    {
        /// <summary>
        /// Assigned once by Inicializadores.InicializarMapa, which receives the grid that hosts the
        /// control.
        /// </summary>
        MapControl Mapa;

        public MapaUC(VentanaGeografica Ventana)
        {
            //Inicializacion de componentes
            InitializeComponent();

            //Inicializacion de mapa
            Mapa = Inicializadores.InicializarMapa(Mapa, GridMapaPrincipal);
        }

        public MapControl ObtenerMapa()
        {
            return Mapa;
        }
    }
}
