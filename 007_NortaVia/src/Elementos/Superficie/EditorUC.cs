/*
 * Hosts an interactive Mapsui editor for drawing and changing geometries on a map that the
 * enclosing window owns. The constructor takes the map control, the layer list widget and a form
 * from the window. It wires the mouse handlers, then replaces the map with the first one built by
 * SuperficieFactory. Features move between two named layers: "Capa Geometrias" holds the stored
 * shapes and "Capa de edicion" holds shapes being edited. The Load and Add buttons keep a snapshot
 * of the stored shapes in _tempFeatures so that Cancel can put them back. Mouse events go to
 * EditManipulation, and its result decides whether panning is locked.
 */
using MileLio.Topografia.Formularios;
using NortaVia.Edicion;
using NortaVia.Elementos.Superficie.Extra;
using NortaVia.VentanasPrincipales;
using Mapsui;
using Mapsui.Geometries;
using Mapsui.Layers;
using Mapsui.Projection;
using Mapsui.Providers;
using Mapsui.UI;
using Mapsui.UI.Wpf;
using Mapsui.Utilities;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using BruTile.Predefined;

namespace NortaVia.Elementos.Superficie
{
    /// <summary>
    /// Interaction logic for EditorUC.xaml
    /// </summary>
    public partial class EditorUC : UserControl
    {
        /// <summary>
        /// Supplied by the window in the constructor. Every handler uses it without a null check,
        /// except the Loaded and combo box handlers.
        /// </summary>
        private MapControl MapaPrincipal = null;
        private WidgetsUC Widgets = null;
        public WritableLayer _targetLayer;
        /// <summary>
        /// Snapshot of the target layer taken by Load or an Add button, used only by Cancel. Null
        /// means there is nothing to restore.
        /// </summary>
        private IEnumerable<IFeature> _tempFeatures;
        /// <summary>
        /// Toggled by the Select button. Only Delete and the mouse-up handler read it.
        /// </summary>
        private bool _selectMode;

        private ILayer CapaMapaBing = new TileLayer(KnownTileSources.Create(KnownTileSource.BingHybrid, "Enter your api key here"), 200, 300);
        private ILayer CapaMapaOpenStreetMap = OpenStreetMap.CreateTileLayer();

        readonly EditManager _editManager = new EditManager();
        private readonly EditManipulation _editManipulation = new EditManipulation();

        private FormularioGeografico Formulario = null;

        public EditorUC(VentanaGeografica Ventana)
        {
            //inicializacion de componentes
            InitializeComponent();

            // All three values must come from the window before ConfiguracionMapa runs, because
            // that method subscribes to events on this control at once.
            MapaPrincipal = Ventana.ObtenerMapa();
            Widgets = Ventana.ObtenerWidgetsUC();
            Formulario = Ventana.ObtenerFormulario();

            ConfiguracionMapa();
            IniciarPrimeraVez();
        }

        void IniciarPrimeraVez()
        {
            MapaPrincipal.Map.Layers.Clear(); 
            MapaPrincipal.RenderMode = RenderMode.Wpf;

            // Uses the first map in the factory's dictionary. First throws if the dictionary is
            // empty.
            var _map = CrearListaPrimeraVez().First().Value;

            MapaPrincipal.Map = _map;

            // The layer list has to be reinitialised because the map, and so its layer collection,
            // was just replaced.
            Widgets.ListaCapas.Initialize(MapaPrincipal.Map.Layers);

            //inicializacion de setup
            InitializeSetup();
        }
        /// <summary>
        /// Same as IniciarPrimeraVez, but the map is built from the stored form instead of the
        /// factory defaults.
        /// </summary>
        void LlenarConSuperficie()
        {
            MapaPrincipal.Map.Layers.Clear();
            var _map = RecuperarLista().First().Value;

            MapaPrincipal.Map = _map;

            Widgets.ListaCapas.Initialize(MapaPrincipal.Map.Layers);

            //inicializacion de setup
            InitializeSetup();
        }

        static Dictionary<string, Mapsui.Map> CrearListaPrimeraVez()
        {
            return SuperficieFactory.CrearLista();
        }
        Dictionary<string, Mapsui.Map> RecuperarLista()
        {
            return SuperficieFactory.CrearLista(new List<FormularioGeografico> { Formulario });
        }

        public void ConfiguracionMapa()
        {
            //Habilitar eventos de click y desplazamiento
            MapaPrincipal.MouseMove += MapControlOnMouseMove;
            MapaPrincipal.MouseLeftButtonDown += MapControlOnMouseLeftButtonDown;
            MapaPrincipal.MouseLeftButtonUp += MapControlOnMouseLeftButtonUp;

            //Evento de carga de mapa
            MapaPrincipal.Loaded += MapaPrincipal_Loaded;

            //habilitar la rotacion del mapa
            MapaPrincipal.Map.RotationLock = false;
            // The map only starts to rotate after a 30 degree twist, and it snaps back to north
            // once it is within 5 degrees.
            MapaPrincipal.UnSnapRotationDegrees = 30;
            MapaPrincipal.ReSnapRotationDegrees = 5;
        }

        private void MapaPrincipal_Loaded(object sender, RoutedEventArgs e)
        {
            // Centres the view on the stored geometries. The guard skips this when the layer has
            // not been resolved yet.
            if (_targetLayer != null && MapaPrincipal != null)
                FuncionesFormulario.CentrarGeometriasMapa(_targetLayer, MapaPrincipal);
        }

        public WritableLayer ObtenertargetLayer()
        {
            return _targetLayer;
        }

        /// <summary>
        /// Returns the extent of all layers in the current map.
        /// </summary>
        public BoundingBox ObtenerEnvelope()
        {
            return MapaPrincipal.Map.Envelope;
        }

        /// <summary>
        /// Inicializar los eventos de edición gráfica
        /// </summary>
        void InitializeEditSetup()
        {
            // Both layers must exist under these exact names, or First throws. The copies go to
            // the edit layer and the target is emptied, so each shape is shown only once.
            _editManager.Layer = MapaPrincipal.Map.Layers.First(l => l.Name == "Capa de edicion") as WritableLayer;
            _targetLayer = MapaPrincipal.Map.Layers.First(l => l.Name == "Capa Geometrias") as WritableLayer;

            _editManager.Layer.AddRange(_targetLayer.GetFeatures().Copy());
            _targetLayer.Clear();

            _editManager.EditMode = EditMode.Modify;
            Loaded += (sender, args) =>
            {
                // Grow widens the edit extent by 20% of its width on every side. For example, a
                // layer 1000 units wide gets a 200-unit margin.
                MapaPrincipal.Navigator.NavigateTo(_editManager.Layer.Envelope.Grow(_editManager.Layer.Envelope.Width * 0.2));
            };
        }

        /// <summary>
        /// Obtener las capas de edicion y de geometrias del mapa
        /// </summary>
        private void InitializeSetup()
        {
            // Starts with no snapshot, so Cancel skips its restore branch until Load or an Add
            // button takes one.
            _tempFeatures = null;
            // The names are looked up again after every map rebuild, because each rebuild creates
            // new layer objects.
            _editManager.Layer = MapaPrincipal.Map.Layers.First(l => l.Name == "Capa de edicion") as WritableLayer;
            _targetLayer = MapaPrincipal.Map.Layers.First(l => l.Name == "Capa Geometrias") as WritableLayer;
        }

        private void AddPoint_OnClick(object sender, RoutedEventArgs args)
        {
            // Each copy has its cached rendering cleared, so a restored shape is drawn again
            // instead of reusing stale graphics.
            var copies = _targetLayer.GetFeatures().Copy();

            foreach (var f in copies)
            {
                f.RenderedGeometry.Clear();
            }

            _tempFeatures = new List<IFeature>(copies);

            // Only the snapshot is taken here. The target layer stays as it is while the user adds
            // shapes in the edit layer.
            _editManager.EditMode = EditMode.AddPoint;
        }

        private void Modify_OnClick(object sender, RoutedEventArgs args)
        {
            _editManager.EditMode = EditMode.Modify;
        }

        private void Save_OnClick(object sender, RoutedEventArgs args)
        {
            // Copies the edited shapes into the target layer and empties the edit layer. The
            // snapshot is not cleared, so a later Cancel restores the target to its state before
            // the last Load or Add.
            _targetLayer.AddRange(_editManager.Layer.GetFeatures().Copy());
            _editManager.Layer.Clear();
            MapaPrincipal.RefreshGraphics();
        }

        private void None_OnClick(object sender, RoutedEventArgs args)
        {
            _editManager.EditMode = EditMode.None;
        }

        private void Select_OnClick(object sender, RoutedEventArgs args)
        {
            _selectMode = !_selectMode;
        }

        private void AddLine_OnClick(object sender, RoutedEventArgs args)
        {
            // Takes the same snapshot as AddPoint_OnClick before switching to line drawing.
            var copies = _targetLayer.GetFeatures().Copy();

            foreach (var f in copies)
            {
                f.RenderedGeometry.Clear();
            }

            _tempFeatures = new List<IFeature>(copies);
            _editManager.EditMode = EditMode.AddLine;
        }

        private void AddPolygon_OnClick(object sender, RoutedEventArgs args)
        {
            // Takes the same snapshot as AddPoint_OnClick before switching to polygon drawing.
            var copies = _targetLayer.GetFeatures().Copy();

            foreach (var f in copies)
            {
                f.RenderedGeometry.Clear();
            }

            _tempFeatures = new List<IFeature>(copies);
            _editManager.EditMode = EditMode.AddPolygon;
        }

        private void Rotate_OnClick(object sender, RoutedEventArgs e)
        {
            _editManager.EditMode = EditMode.Rotate;
        }

        private void Scale_OnClick(object sender, RoutedEventArgs e)
        {
            _editManager.EditMode = EditMode.Scale;
        }

        /// <summary>
        /// Carga los features de la capa target a la capa de edicion
        /// </summary>
        private void Load_OnClick(object sender, RoutedEventArgs args)
        {
            var copies = _targetLayer.GetFeatures().Copy();

            foreach (var f in copies)
            {
                f.RenderedGeometry.Clear();
            }

            // The snapshot is a second copy, so edits to the features moved into the edit layer do
            // not change what Cancel restores.
            _tempFeatures = new List<IFeature>(copies.Copy());

            _editManager.Layer.AddRange(copies);

            // The target is emptied so that the loaded shapes exist only in the edit layer while
            // they are being changed.
            _targetLayer.Clear();
            MapaPrincipal.RefreshGraphics();
        }

        private void Cancel_OnClick(object sender, RoutedEventArgs args)
        {
            // Without a snapshot, the target layer is left as it is and only the edit layer is
            // discarded.
            if (_targetLayer != null && _tempFeatures != null)
            {
                _targetLayer.Clear();
                // A fresh copy is added so the target layer never holds the snapshot's own
                // instances.
                _targetLayer.AddRange(_tempFeatures.Copy());
                MapaPrincipal.RefreshGraphics();
            }

            _editManager.Layer.Clear();
            MapaPrincipal.RefreshGraphics();

            _editManager.EditMode = EditMode.None;
            // Clears the snapshot, so a second Cancel does not restore the target layer again.
            _tempFeatures = null;
        }

        private void Delete_OnClick(object sender, RoutedEventArgs args)
        {
            if (_selectMode)
            {
                // A feature that was never clicked has no "Selected" value. The nullable cast
                // treats it as unselected.
                var selected = _editManager.Layer.GetFeatures().Where(f => (bool?)f["Selected"] == true);
                foreach (IFeature feature in selected)
                {
                    _editManager.Layer.TryRemove(feature);
                }

                MapaPrincipal.RefreshGraphics();
            }
        }

        //-----Cambio de mapa por combobox------

        private void MapaElegido_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var ComboBox = (ComboBox)sender;
            int index = ComboBox.SelectedIndex;

            LayerCollection CapaPrincipal = new LayerCollection();

            // The Bing layer is given this name each time, so the lookup for "BingHybrid" on a
            // later switch finds it.
            CapaMapaBing.Name = "BingHybrid";

            // Keeps the handler from running before the constructor has assigned the map.
            if (MapaPrincipal != null)
            {
                CapaPrincipal = MapaPrincipal.Map.Layers;
                if (index == 0)
                {
                    // Index 0 swaps Bing for OpenStreetMap. First throws if no layer named
                    // "BingHybrid" is present.
                    MapaPrincipal.Map.Layers.Remove(MapaPrincipal.Map.Layers.First(l => l.Name == "BingHybrid"));//Remover la capa de bing (por defecto)
                    // The base map goes in at index 0 so it is drawn beneath the geometry and edit
                    // layers.
                    MapaPrincipal.Map.Layers.Insert(0, CapaMapaOpenStreetMap);
                    //Actualizar capas
                    Widgets.ListaCapas.Initialize(MapaPrincipal.Map.Layers);
                }
                else if (index == 1)
                {
                    // Index 1 swaps OpenStreetMap back out for Bing, with the same First
                    // requirement on the "OpenStreetMap" name.
                    MapaPrincipal.Map.Layers.Remove(MapaPrincipal.Map.Layers.First(l => l.Name == "OpenStreetMap"));//Remover la capa de osm
                    MapaPrincipal.Map.Layers.Insert(0, CapaMapaBing);
                    //Actualizar capas
                    Widgets.ListaCapas.Initialize(MapaPrincipal.Map.Layers);
                }
            }
        }

        //----Escuchador de eventos del mouse----

        //Movimiento del mouse dentro del mapa
        private void MapControlOnMouseMove(object sender, MouseEventArgs args)
        {
            var screenPosition = args.GetPosition(MapaPrincipal).ToMapsui();
            var worldPosition = MapaPrincipal.Viewport.ScreenToWorld(screenPosition);

            // Movement with the left button held counts as a drag, which can move vertices or
            // shapes. Other movement counts as hovering.
            if (args.LeftButton == MouseButtonState.Pressed)
            {
                _editManipulation.Manipulate(MouseState.Dragging, screenPosition, _editManager, MapaPrincipal);
            }
            else
            {
                _editManipulation.Manipulate(MouseState.Moving, screenPosition, _editManager, MapaPrincipal);
            }
        }

        //Click izquierdo precionado
        private void MapControlOnMouseLeftButtonDown(object sender, MouseButtonEventArgs args)
        {
            // A second click within the double-click interval has a ClickCount above 1. Marking it
            // handled keeps the control from processing it further.
            if (args.ClickCount > 1)
            {
                MapaPrincipal.Map.PanLock = _editManipulation.Manipulate(MouseState.DoubleClick,
                    args.GetPosition(MapaPrincipal).ToMapsui(), _editManager, MapaPrincipal);
                args.Handled = true;
            }
            else
            {
                // If Manipulate returns true, the press has hit something editable, so panning is
                // locked and the drag changes the geometry instead of moving the map.
                MapaPrincipal.Map.PanLock = _editManipulation.Manipulate(MouseState.Down,
                    args.GetPosition(MapaPrincipal).ToMapsui(), _editManager, MapaPrincipal);
            }
        }

        //Click izquierdo suelto
        private void MapControlOnMouseLeftButtonUp(object sender, MouseButtonEventArgs args)
        {
            // Panning is unlocked or kept locked according to how Manipulate handles the release.
            MapaPrincipal.Map.PanLock = _editManipulation.Manipulate(MouseState.Up,
                args.GetPosition(MapaPrincipal).ToMapsui(), _editManager, MapaPrincipal);

            // In select mode, the feature under the cursor has its "Selected" flag flipped. A
            // missing flag counts as false, so the first click selects the feature.
            if (_selectMode)
            {
                var eventArgsWorldPosition = args.GetPosition(MapaPrincipal).ToMapsui();
                var mapInfo = MapaPrincipal.GetMapInfo(eventArgsWorldPosition);

                if (mapInfo.Feature != null)
                {
                    bool wasSelected = (bool?) mapInfo.Feature["Selected"] == true;
                    mapInfo.Feature["Selected"] = !wasSelected;
                }
            }
        }
    }
}
