/*
 * Builds Mapsui maps, one per geographic form, or a single default map named "Topografia". Each
 * map has the same layer stack, added in this order: an OpenStreetMap tile layer, a geometry
 * layer, a writable edit layer, and a vertex-only layer created from that edit layer. The maps
 * differ only in the geometry layer's name. The static colours and styles at the end define the
 * look of the geometry layer and the edit layer. In the edit layer, a feature's "Selected" field
 * switches the red highlight on.
 */
using MileLio.Topografia.Formularios;
using NortaVia.Layers;
using Mapsui;
using Mapsui.Layers;
using Mapsui.Providers;
using Mapsui.Styles;
using Mapsui.Styles.Thematics;
using Mapsui.Utilities;
using System.Collections.Generic;


namespace NortaVia.Elementos.Superficie.Extra
{
    public static class SuperficieFactory
    {
		/// <summary>
		/// Each map is keyed by the form's Nombre. Two forms with the same Nombre make
		/// Dictionary.Add throw ArgumentException, and an empty list gives an empty dictionary.
		/// </summary>
		public static Dictionary<string, Map> CrearLista(List<FormularioGeografico> Formularios)
        {
            Dictionary<string, Map> Mapas = new Dictionary<string, Map>();
            foreach (FormularioGeografico geografico in Formularios)
            {
                Mapas.Add(geografico.Nombre, CrearMapaBase(geografico));
            }
            return Mapas;
        }

        public static Dictionary<string, Map> CrearLista()
        {
            return new Dictionary<string, Map>()
            {
                {"Topografia"  ,  CrearMapaBase() }
            };
        }

        #region CrearMapas
        /// <summary>
        /// The vertex layer is added after the edit layer it receives, so vertices are drawn on top
        /// of edit shapes.
        /// </summary>
        public static Map CrearMapaBase()
        {
            Map mp = new Map();
            mp.Layers.Add(OpenStreetMap.CreateTileLayer());
            mp.BackColor = global::Mapsui.Styles.Color.FromString("#faebd7");


            mp.Layers.Add(CrearCapa("Capa Geometrias"));

            WritableLayer editModeLayer = CrearCapaEdicion();

            mp.Layers.Add(editModeLayer);
            mp.Layers.Add(CrearCapaSoloVertices(editModeLayer));

            return mp;
        }
        /// <summary>
        /// Same stack as the parameterless overload, except the geometry layer is named after the
        /// form, e.g. Nombre "Zona" gives "Zona_Geometria".
        /// </summary>
        public static Map CrearMapaBase(FormularioGeografico Formulario)
        {
            Map mp = new Map();
            mp.Layers.Add(OpenStreetMap.CreateTileLayer());
            mp.BackColor = global::Mapsui.Styles.Color.FromString("#faebd7");


            mp.Layers.Add(CrearCapa(Formulario.Nombre + "_Geometria", Formulario));

            WritableLayer editModeLayer = CrearCapaEdicion();

            mp.Layers.Add(editModeLayer);
            mp.Layers.Add(CrearCapaSoloVertices(editModeLayer));

            return mp;
        }
        #endregion
        #region CrearCapas
        /// <summary>
        /// IsMapInfoLayer makes this layer answer Mapsui map-info queries, so features here can be
        /// found by clicking. Its style pairs the purple edit style with the selection highlight.
        /// </summary>
        private static WritableLayer CrearCapaEdicion()
        {
            return new WritableLayer
            {
                Name = "Capa de edicion",
                Style = CrearEstilosCapaEdicion(),
                IsMapInfoLayer = true
            };
        }
        private static WritableLayer CrearCapa(string Nombre)
        {
            WritableLayer Capa = new WritableLayer
            {
                Name = Nombre,
                Style = CrearEstiloGeometria()
            };
            return Capa;
        }
        /// <summary>
        /// The layer takes its name from Nombre; only CrearEstiloGeometria decides its look.
        /// </summary>
        private static WritableLayer CrearCapa(string Nombre, FormularioGeografico Formulario)
        {
            WritableLayer Capa = new WritableLayer
            {
                Name = Nombre,
                Style = CrearEstiloGeometria()
            };
            return Capa;
        }
        /// <summary>
        /// Receives the edit layer as its source, so the vertices shown belong to the features on
        /// that layer.
        /// </summary>
        private static VertexOnlyLayer CrearCapaSoloVertices(ILayer Capa)
        {
            return new VertexOnlyLayer(Capa)
            {
                Name = "Capa vertices"
            };
        }
        #endregion
        #region Estilos
        /// <summary>
        /// Colour arguments are red, green, blue and alpha. Alpha 180 of 255 leaves edit shapes
        /// partly see-through, while 240 makes geometry nearly opaque.
        /// </summary>
        private static readonly Color EditModeColor = new Color(124, 22, 111, 180);
        private static readonly Color GeometryLayerColor = new Color(20, 20, 20, 240);

        /// <summary>
        /// The styles apply in order, so the red selection outline is drawn over the purple base
        /// style.
        /// </summary>
        private static StyleCollection CrearEstilosCapaEdicion()
        {
            StyleCollection Collec = new StyleCollection();
            Collec.Add(CrearEstiloCapaEdicionBasico());
            Collec.Add(CrearEstiloSeleccionado());
            return Collec;
        }

        private static IStyle CrearEstiloCapaEdicionBasico()
        {
            VectorStyle edicionStyle = new VectorStyle
            {
                Fill = new Brush(EditModeColor),
                Line = new Pen(EditModeColor, 3),
                Outline = new Pen(EditModeColor, 3),
            };
            return edicionStyle;
        }

        private static readonly SymbolStyle SelectedStyle = new SymbolStyle
        {
            Fill = null,
            Outline = new Pen(Color.Red, 3),
            Line = new Pen(Color.Red, 3),
        };
        private static readonly SymbolStyle DisableStyle = new SymbolStyle { Enabled = false };

        /// <summary>
        /// Chooses a style per feature. A "Selected" value of true gives the red outline, while
        /// null, false or a missing value gives the disabled style, which adds nothing. A non-bool
        /// value in that field would make the cast throw.
        /// </summary>
        private static IStyle CrearEstiloSeleccionado()
        {
            return new ThemeStyle(f =>
            {
                return ((bool?)f["Selected"]) == true ? SelectedStyle : DisableStyle;
            });
        }

        /// <summary>
        /// Fills and outlines with a copy of GeometryLayerColor at pen width 3, with Opacity set to
        /// 50.
        /// </summary>
        private static IStyle CrearEstiloGeometria()
        {
            VectorStyle edicionStyle = new VectorStyle
            {
                Opacity = 50,
                Fill = new Brush(new Color(GeometryLayerColor)),
                Line = new Pen(GeometryLayerColor, 3),
                Outline = new Pen(GeometryLayerColor, 3)
            };

            return edicionStyle;
        }
        #endregion
    }
}
