/*
 * Shows one LayerListItem per layer, copying its name, enabled state and opacity and keeping a
 * reference to the layer itself.
 */
using System.Windows.Controls;
using Mapsui.Layers;

namespace NortaVia.Elementos.Capas;

/// <summary>
/// Lógica de interacción para LayerList.xaml
/// </summary>
public partial class LayerList : UserControl
{

    public LayerList()
    {

        InitializeComponent();
    }

    public void Initialize(LayerCollection layers)
    {

        // Clearing first lets Initialize run again without duplicating rows.
        Items.Children.Clear();
        foreach (var layer in layers)
        {

            var item = new LayerListItem
            {
                LayerName = layer.Name,

                Enabled = layer.Enabled,

                LayerOpacity = layer.Opacity,

                Layer = layer
            };
            Items.Children.Add(item);
        }
    }

}
