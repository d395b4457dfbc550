/*
 * Provides map widgets: a slider that rotates the main map, a live readout of the world
 * coordinates under the mouse, and a log box that shows only the latest six log entries. The map
 * is taken from the VentanaGeografica passed to the constructor, and the mouse handler is attached
 * to it there.
 */
using NortaVia.Elementos.Capas;
using NortaVia.Utilidades;
using NortaVia.VentanasPrincipales;
using Mapsui.Logging;
using Mapsui.UI.Wpf;
using Mapsui.Utilities;
using System;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace NortaVia.Elementos.Superficie
{
    public partial class WidgetsUC : UserControl
    {
        /// <summary>
        /// Capacity 6 caps how many entries the log box shows.
        /// </summary>
        private readonly LimitedQueue<LogModel> _logMessage = new LimitedQueue<LogModel>(6);
        private MapControl MapaPrincipal;
        public WidgetsUC(VentanaGeografica Ventana)
        {
            InitializeComponent();
            MapaPrincipal = Ventana.ObtenerMapa();
            MapaPrincipal.MouseMove += MapControlOnMouseMove;
        }
        private void RotationSliderChanged(object sender, RoutedPropertyChangedEventArgs<double> args)
        {
            // The value is not offset by Minimum. With a 0–360 range, a value of 90 gives 0.25,
            // which becomes 90°.
            var rotationSliderProportion = RotationSlider.Value / (RotationSlider.Maximum - RotationSlider.Minimum); // between 0 and 1
            // A duration of 0 applies the rotation immediately.
            MapaPrincipal.Navigator.RotateTo(rotationSliderProportion * 360, 0L);
            MapaPrincipal.Refresh();
        }
        private new void MapControlOnMouseMove(object sender, MouseEventArgs args)
        {
            var mousePosition = args.GetPosition(MapaPrincipal).ToMapsui();
            var worldPosition = MapaPrincipal.Viewport.ScreenToWorld(mousePosition);
            // F0 rounds both coordinates to whole map units.
            MouseCoordinates.Text = $"{worldPosition.X:F0}, {worldPosition.Y:F0}";
        }
        private void LogMethod(LogLevel logLevel, string message, Exception exception)
        {
            // Dispatcher.Invoke runs the enqueue and the text update synchronously on the
            // control's UI thread.
            Dispatcher.Invoke(() =>
            {
                _logMessage.Enqueue(new LogModel
                {
                    Exception = exception,
                    LogLevel = logLevel,
                    Message = message
                });
                // The whole box is rebuilt from the queue each time rather than appended to.
                return LogTextBox.Text = ToMultiLineString(_logMessage);
            });
        }
        private string ToMultiLineString(LimitedQueue<LogModel> logMessages)
        {
            var stringBuilder = new StringBuilder();
            var lst = logMessages.ToList();
            foreach (var item in lst)
            {
                // Null entries are skipped. Each entry becomes one line such as "[Warning]
                // message", and the exception is not printed.
                if (item is null) continue;
                stringBuilder.Append($"[{item.LogLevel}] {item.Message}{Environment.NewLine}");
            }
            return stringBuilder.ToString();
        }
    }
}
