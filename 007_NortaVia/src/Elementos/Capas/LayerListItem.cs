/*
 * Builds one layer-list row whose check box and 0–1 opacity slider write straight through to the
 * bound ILayer.
 */
using Mapsui.Layers;
using System.Windows;
using System.Windows.Controls;

namespace NortaVia.Elementos.Capas
{
    /// <summary>
    /// One row of LayerList: a check box that turns the layer on and off and a slider for its
    /// opacity.
    /// </summary>
    public class LayerListItem : UserControl
    {
        private readonly CheckBox Activa = new CheckBox { Margin = new Thickness(2) };
        private readonly Slider Opacidad = new Slider { Minimum = 0, Maximum = 1, Width = 60, Margin = new Thickness(2) };

        public ILayer Layer { get; set; }

        public LayerListItem()
        {
            var fila = new DockPanel();
            // The slider is docked right and added first, so the check box, added last, fills the
            // remaining width.
            DockPanel.SetDock(Opacidad, Dock.Right);
            fila.Children.Add(Opacidad);
            fila.Children.Add(Activa);
            Content = fila;
            // Click fires only on user clicks, so setting Enabled in code leaves the layer
            // untouched. ValueChanged also fires when LayerOpacity is set, which updates the
            // layer. Both handlers do nothing while Layer is null.
            Activa.Click += (s, e) => { if (Layer != null) Layer.Enabled = Activa.IsChecked == true; };
            Opacidad.ValueChanged += (s, e) => { if (Layer != null) Layer.Opacity = Opacidad.Value; };
        }

        public string LayerName { get => Activa.Content as string; set => Activa.Content = value; }
        public bool Enabled { get => Activa.IsChecked == true; set => Activa.IsChecked = value; }
        public double LayerOpacity { get => Opacidad.Value; set => Opacidad.Value = value; }
    }
}
