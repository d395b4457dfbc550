/*
 * Hosts the sections panel as a WPF user control; only the XAML-defined components are loaded, and
 * there is no further logic here.
 */
using NortaVia.CapaItem;
using MileLio.BaseDatos;
using System.Windows;
using System.Windows.Controls;
using MileLio.Topografia.Formularios;
using NortaVia.VentanasPrincipales;
using MileLio.Topografia.Geometrias;
using Autodesk.AutoCAD.ApplicationServices;
using MileLio.AutoCAD;

namespace NortaVia.Elementos.Secciones
{
    /// <summary>
    /// Lógica de interacción para SeccionesUC.xaml
    /// </summary>
    public partial class SeccionesUC : UserControl
    {

        public SeccionesUC()
        {
            InitializeComponent();
        }
    }

}
