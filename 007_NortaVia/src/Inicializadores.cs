/*
 * Static helpers that build the starting state for each kind of work. The Formulario methods
 * return new data forms, each with a fresh ObjectId, empty collections and the current local time.
 * The Elementos methods reset a user control's inputs to fixed defaults. The ElementosCapa
 * overloads build each control's default layer panels from the matching name arrays in
 * VariablesUI. The remaining methods construct user controls and the map control, and the caller
 * must keep the returned instance.
 */
using MileLio.Topografia.Formularios;
using NortaVia.CapaItem;
using NortaVia.Elementos.CurvasNivel;
using NortaVia.Elementos.Eje;
using NortaVia.Elementos.Perfil;
using NortaVia.Elementos.Superficie;
using NortaVia.Elementos.Triangulacion;
using NortaVia.VentanasPrincipales;
using LiteDB;
using Mapsui.UI.Wpf;
using System;
using System.Windows.Controls;
using WF = System.Windows.Forms;

namespace NortaVia
{
    public class Inicializadores
    {
        #region Formularios

        /// <summary>
        /// Collections start empty rather than null, so callers can add to them at once;
        /// PintarEtiquetas gets three flags, all false.
        /// </summary>
        public static FormularioGeografico Formulario()
        {
            FormularioGeografico form = new()
            {
                Id = ObjectId.NewObjectId(),
                Puntos = [],
                Polilineas = [],
                Poligonos = [],
                Triangulaciones = [],
                PintarEtiquetas = new bool[3],
                FechaCreacion = DateTime.Now
            };

            return form;
        }

        /// <summary>
        /// Same pattern as Formulario: a new ObjectId on every call, empty point, triangle and
        /// contour lists, and a local creation timestamp.
        /// </summary>
        public static FormularioTriangulacion FormularioTriangulacion()
        {
            FormularioTriangulacion form = new()
            {
                Id = ObjectId.NewObjectId(),
                Puntos = [],
                Triangulos = [],
                Contornos = [],
                FechaCreacion = DateTime.Now
            };

            return form;
        }

        /// <summary>
        /// Thin and thick contour lists start empty; each call gets its own ObjectId, so two forms
        /// made in a row never share an Id.
        /// </summary>
        public static FormularioCurvas FormularioCurvas()
        {
            FormularioCurvas form = new()
            {
                Id = ObjectId.NewObjectId(),
                CurvasDelgadas = [],
                CurvasGruesas = [],
                FechaCreacion = DateTime.Now,
            };

            return form;
        }

        /// <summary>
        /// EjePrincipal is a new default instance rather than null, alongside empty station and
        /// profile lists.
        /// </summary>
        public static FormularioEje FormularioEje()
        {
            FormularioEje form = new()
            {
                Id = ObjectId.NewObjectId(),
                Cadenamientos = [],
                EjePrincipal = new(),
                Perfiles = [],
                FechaCreacion = DateTime.Now
            };

            return form;
        }

        /// <summary>
        /// Perfil is created empty so the form holds one default profile from the start.
        /// </summary>
        public static FormularioPerfil FormularioPerfil()
        {
            FormularioPerfil form = new()
            {
                Id = ObjectId.NewObjectId(),
                Perfil = new(),
                FechaCreacion = DateTime.Now,
            };

            return form;
        }
        #endregion

        #region Elementos
        /// <summary>
        /// Text boxes are cleared to empty strings, not null. The single-layer button gets the
        /// focused background from ObtenerFoco(true) and a Tag of true together. Vertex extraction
        /// starts off, while identifiers and descriptions start on.
        /// </summary>
        public static void ElementosSuperficie(SuperficieUC Superficie)
        {
            Superficie.NombreSuperficieTextBox.Text = "";
            Superficie.RutaArchivoTextBox.Text = "";
            Superficie.NombreCapaUnicaTextBox.Text = "";
            Superficie.ActCapaUnicaButton.Background = FuncionesFormulario.ObtenerFoco(true);
            Superficie.ActCapaUnicaButton.Tag = true;
            Superficie.ObtenerVerticesCheckBox.IsChecked = false;
            Superficie.IdentificadoresCheckBox.IsChecked = true;
            Superficie.DescripcionesCheckBox.IsChecked = true;
        }

        public static void ElementosTriangulacion(TriangulacionUC Triangulacion)
        {
            // Clears both names and sets the single-layer button to its focused look. Numeric
            // limits start at 1000 for maximum distance, 1 for minimum angle and 1 for tolerance.
            Triangulacion.NombreTriangulacionTextBox.Text = "";
            Triangulacion.NombreCapaUnicaTextBox.Text = "";
            Triangulacion.ActCapaUnicaButton.Background = FuncionesFormulario.ObtenerFoco(true);
            Triangulacion.ActCapaUnicaButton.Tag = true;
            Triangulacion.DistanciaMaxima_UpDown.Value = 1000;
            Triangulacion.AnguloMinimo_UpDown.Value = 1;
            Triangulacion.Tolerancia_UpDown.Value = 1;
        }

        public static void ElementosCurvasNivel(CurvasNivelUC CurvasNivel, string NombreTriangulacion)
        {
            // The layer name is the triangulation name plus two suffixes, so "T1" becomes
            // "T1_CurvasNivel__Capa_Unica", with a double underscore where the two constants meet.
            CurvasNivel.NombreCapaUnicaTextBox.Text = NombreTriangulacion + VariablesUI.CurvasNivel + VariablesUI.CapaUnica;
            CurvasNivel.ActCapaUnicaButton.Background = FuncionesFormulario.ObtenerFoco(true);
            CurvasNivel.ActCapaUnicaButton.Tag = true;
            CurvasNivel.DistanciaCurvasDelgadas_UpDown.Value = 0.5;
            // The thick-contour interval starts at 1 and the thin one at 0.5. Smoothing starts at
            // 0.
            CurvasNivel.DistanciaCurvasGruesas_UpDown.Value = 1;
            CurvasNivel.Suavizado_Slider.Value = 0;
        }

        public static void ElementosEje(EjeUC Eje)
        {
            // Chainage interval starts at 20, side lengths at 5 on each side, and the start
            // station at 0 km plus 0 m, with inversion off.
            Eje.NombreEjeTextBox.Text = "";
            Eje.NombreCapaUnicaTextBox.Text = "";
            Eje.ActCapaUnicaButton.Background = FuncionesFormulario.ObtenerFoco(true);
            Eje.ActCapaUnicaButton.Tag = true;
            Eje.IntervalosUpDown.Value = 20;
            Eje.InvertirRadioButton.IsChecked = false;
            Eje.LongitudDerechaUpDown.Value = 5;
            Eje.LongitudIzquierdaUpDown.Value = 5;
            Eje.DistanciaInicialKMUpDown.Value = 0;
            Eje.DistanciaInicialmUpDown.Value = 0;
        }

        public static void ElementosPerfil(PerfilUC Perfil)
        {
            // Scale starts at 1, with 2 decimals and 2 for each graduation. Every margin starts at
            // 1, and the insertion-point option starts on.
            Perfil.NombrePerfilTextBox.Text = "";
            Perfil.NombreCapaUnicaTextBox.Text = "";
            Perfil.ActCapaUnicaButton.Background = FuncionesFormulario.ObtenerFoco(true);
            Perfil.ActCapaUnicaButton.Tag = true;
            Perfil.EscalarUpDown.Value = 1;
            Perfil.DecimalesUpDown.Value = 2;
            Perfil.GraduacionHorizontalUpDown.Value = 2;
            Perfil.GraduacionVerticalUpDown.Value = 2;
            Perfil.HolguraArribaUpDown.Value = 1;
            Perfil.HolguraAbajoUpDown.Value = 1;
            Perfil.HolguraDerechaUpDown.Value = 1;
            Perfil.HolguraIzquierdaUpDown.Value = 1;
            Perfil.PuntoInsercionCheckBox.IsChecked = true;
        }

        /// <summary>
        /// Each ElementosCapa overload differs only in the VariablesUI array pair and the control
        /// type. It returns the array that CrearCapas builds, then gives the control's
        /// SPConfiguracionCapas a transparent background.
        /// </summary>
        public static CapaUC[] ElementosCapa(CapaUC[] CapasUC, StackPanel SPPrincipal, SuperficieUC SuperficieUC)
        {
            CapaUC[] capasUC = CapasUC;
            // Superficie has four layer names and four style names, one style per layer at the
            // same index.
            var capas = FuncionesFormulario.CrearCapasDefault(VariablesUI.CapasSuperficie);
            var estilos = FuncionesFormulario.CrearEstilosDefault(VariablesUI.EstilosSuperficie);
            capasUC = FuncionesFormulario.CrearCapas(capas, estilos, SPPrincipal, SuperficieUC);
            FuncionesFormulario.CrearFondoTransparente(SuperficieUC.SPConfiguracionCapas);
            return capasUC;
        }

        public static CapaUC[] ElementosCapa(CapaUC[] CapasUC, StackPanel SPPrincipal, TriangulacionUC TriangulacionUC)
        {
            CapaUC[] capasUC = CapasUC;
            // Two layers, triangles and contours, each with its matching style name.
            var capas = FuncionesFormulario.CrearCapasDefault(VariablesUI.CapasTriangulacion);
            var estilos = FuncionesFormulario.CrearEstilosDefault(VariablesUI.EstilosTriangulacion);
            capasUC = FuncionesFormulario.CrearCapas(capas, estilos, SPPrincipal, TriangulacionUC);
            FuncionesFormulario.CrearFondoTransparente(TriangulacionUC.SPConfiguracionCapas);
            return capasUC;
        }

        public static CapaUC[] ElementosCapa(CapaUC[] CapasUC, StackPanel SPPrincipal, CurvasNivelUC CurvasNivelUC)
        {
            CapaUC[] capasUC = CapasUC;
            // Three layers, thick contours, thin contours and labels, in the same order as their
            // styles.
            var capas = FuncionesFormulario.CrearCapasDefault(VariablesUI.CapasCurvasNivel);
            var estilos = FuncionesFormulario.CrearEstilosDefault(VariablesUI.EstilosCurvasNivel);
            capasUC = FuncionesFormulario.CrearCapas(capas, estilos, SPPrincipal, CurvasNivelUC);
            FuncionesFormulario.CrearFondoTransparente(CurvasNivelUC.SPConfiguracionCapas);
            return capasUC;
        }

        public static CapaUC[] ElementosCapa(CapaUC[] CapasUC, StackPanel SPPrincipal, EjeUC EjeUC)
        {
            CapaUC[] capasUC = CapasUC;
            // Three layers for the axis, its stations and the station labels.
            var capas = FuncionesFormulario.CrearCapasDefault(VariablesUI.CapasEje);
            var estilos = FuncionesFormulario.CrearEstilosDefault(VariablesUI.EstilosEje);
            capasUC = FuncionesFormulario.CrearCapas(capas, estilos, SPPrincipal, EjeUC);
            FuncionesFormulario.CrearFondoTransparente(EjeUC.SPConfiguracionCapas);
            return capasUC;
        }

        public static CapaUC[] ElementosCapa(CapaUC[] CapasUC, StackPanel SPPrincipal, PerfilUC PerfilUC)
        {
            CapaUC[] capasUC = CapasUC;
            // Four layers for the profile, grid, graduation and frame.
            var capas = FuncionesFormulario.CrearCapasDefault(VariablesUI.CapasPerfil);
            var estilos = FuncionesFormulario.CrearEstilosDefault(VariablesUI.EstilosPerfil);
            capasUC = FuncionesFormulario.CrearCapas(capas, estilos, SPPrincipal, PerfilUC);
            FuncionesFormulario.CrearFondoTransparente(PerfilUC.SPConfiguracionCapas);
            return capasUC;
        }
        #endregion

        #region UserControl
        /// <summary>
        /// Each factory passes its form, window and Op flag straight to the control's constructor.
        /// </summary>
        public static SuperficieUC SuperficieUC(FormularioGeografico Formulario, VentanaGeografica Ventana, bool Op)
            => new(Formulario, Ventana, Op);

        public static TriangulacionUC TriangulacionUC(FormularioTriangulacion Formulario, VentanaTriangulacion Ventana, bool Op)
            => new(Formulario, Ventana, Op);

        public static CurvasNivelUC CurvasNivelUC(FormularioCurvas Formulario, VentanaCurvasNivel Ventana, bool Op)
            => new(Formulario, Ventana, Op);

        public static EjeUC EjeUC(FormularioEje Formulario, VentanaEje Ventana, bool Op)
            => new(Formulario, Ventana, Op);

        public static PerfilUC PerfilUC(FormularioPerfil Formulario, VentanaPerfil Ventana, bool Op)
            => new(Formulario, Ventana, Op);

        /// <summary>
        /// Assigning the parameter does not change the caller's variable, so the caller must store
        /// the returned control.
        /// </summary>
        public static MapaUC MapaUC(MapaUC Mapa, VentanaGeografica Ventana)
        {
            Mapa = new MapaUC(Ventana);
            return Mapa;
        }

        /// <summary>
        /// Same pattern as MapaUC: a new editor bound to the window, reachable only through the
        /// return value.
        /// </summary>
        public static EditorUC EditorUC(EditorUC Editor, VentanaGeografica Ventana)
        {
            Editor = new EditorUC(Ventana);
            return Editor;
        }

        public static WidgetsUC WidgetsUC(WidgetsUC Widgets, VentanaGeografica Ventana)
        {
            // Builds a new widgets control for the window; the caller must keep the result.
            Widgets = new WidgetsUC(Ventana);
            return Widgets;
        }
        #endregion

        #region Mapa
        public static MapControl InicializarMapa(MapControl MapaPrincipal, Grid GridMapaPrincipal)
        {
            // Every call creates a new MapControl named "MapaPrincipal", so calling it twice puts
            // two controls in the grid.
            MapaPrincipal = new MapControl
            {
                Name = "MapaPrincipal",
            };
            // The control must be added to the grid's children to join the visual tree and be
            // shown.
            GridMapaPrincipal.Children.Add(MapaPrincipal);

            return MapaPrincipal;
        }
        #endregion
    }
}
