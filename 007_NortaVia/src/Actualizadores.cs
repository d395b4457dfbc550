/*
 * Copies a saved geographic form (surface, triangulation, contour lines, axis or profile) into its
 * matching user control, builds the control's layer rows, and loads the form's geometries onto the
 * map editor. Each Elementos method writes the form's values into the control. Most of them also
 * fill and lock the name field. Each one shows the single-layer button's state, which comes from
 * FuncionesFormulario.RecuperarCapaInutil. The ElementosCapa overloads create the layer rows and
 * then a transparent background in the control's configuration panel. LeerDevueltaGeometrias turns
 * polygons, polylines and points into Mapsui features, and LLenarMapaGeometrias adds them to the
 * editor's target layer.
 */
using MileLio.BaseDatos;
using MileLio.Topografia.Formularios;
using NortaVia.CapaItem;
using NortaVia.Elementos.CurvasNivel;
using NortaVia.Elementos.Eje;
using NortaVia.Elementos.Perfil;
using NortaVia.Elementos.Superficie;
using NortaVia.Elementos.Triangulacion;
using System.Collections.Generic;
using System.Windows.Controls;

namespace NortaVia
{
    /// <summary>
    /// Holds only static methods, each taking the control to fill and the form to read, so no
    /// instance is needed.
    /// </summary>
    public class Actualizadores
    {

        /// <summary>
        /// Fills a surface control from a geographic form and leaves the name and the three label
        /// check boxes read-only. It also clears the file path and disables the path button, so no
        /// file can be picked from this control while it shows the form.
        /// </summary>
        public static void ElementosSuperficie(SuperficieUC Superficie, FormularioGeografico Formulario)
        {

            Superficie.NombreSuperficieTextBox.Text = Formulario.Nombre;

            Superficie.NombreSuperficieTextBox.IsEnabled = false;

            Superficie.RutaArchivoTextBox.Text = "";

            Superficie.RutaArchivoButton.IsEnabled = false;

            Superficie.NombreCapaUnicaTextBox.Text = Formulario.NombreCapa;

            // The same state sets the button colour and is stored in its Tag, so both come from
            // one call and always agree.
            bool Estado = FuncionesFormulario.RecuperarCapaInutil(Formulario.NombreCapa);

            Superficie.ActCapaUnicaButton.Background = FuncionesFormulario.ObtenerFoco(Estado);

            Superficie.ActCapaUnicaButton.Tag = Estado;

            // PintarEtiquetas is read by position: 0 for vertices, 1 for identifiers and 2 for
            // descriptions. It needs at least three entries, or indexing throws.
            Superficie.ObtenerVerticesCheckBox.IsChecked = Formulario.PintarEtiquetas[0];

            Superficie.ObtenerVerticesCheckBox.IsEnabled = false;

            Superficie.IdentificadoresCheckBox.IsChecked = Formulario.PintarEtiquetas[1];

            Superficie.IdentificadoresCheckBox.IsEnabled = false;

            Superficie.DescripcionesCheckBox.IsChecked = Formulario.PintarEtiquetas[2];

            Superficie.DescripcionesCheckBox.IsEnabled = false;

        }

        /// <summary>
        /// Fills a triangulation control: it locks the name and copies the maximum distance,
        /// minimum angle and tolerance into their up-down controls.
        /// </summary>
        public static void ElementosTriangulacion(TriangulacionUC Triangulacion, FormularioTriangulacion Formulario)
        {

            Triangulacion.NombreTriangulacionTextBox.Text = Formulario.Nombre;

            Triangulacion.NombreTriangulacionTextBox.IsEnabled = false;

            Triangulacion.NombreCapaUnicaTextBox.Text = Formulario.NombreCapa;

            bool Estado = FuncionesFormulario.RecuperarCapaInutil(Formulario.NombreCapa);

            Triangulacion.ActCapaUnicaButton.Background = FuncionesFormulario.ObtenerFoco(Estado);

            Triangulacion.ActCapaUnicaButton.Tag = Estado;

            Triangulacion.DistanciaMaxima_UpDown.Value = Formulario.DistanciaMaxima;

            Triangulacion.AnguloMinimo_UpDown.Value = Formulario.AnguloMinimo;

            Triangulacion.Tolerancia_UpDown.Value = Formulario.Tolerancia;


        }

        /// <summary>
        /// Unlike the other fillers, this one writes no name field. Only the layer, the thin and
        /// thick contour spacings and the smoothing are copied, and the form's Tolerancia goes into
        /// the Precision control.
        /// </summary>
        public static void ElementosCurvasNivel(CurvasNivelUC CurvasNivel, FormularioCurvas Formulario)
        {
            CurvasNivel.NombreCapaUnicaTextBox.Text = Formulario.NombreCapa;

            bool Estado = FuncionesFormulario.RecuperarCapaInutil(Formulario.NombreCapa);

            CurvasNivel.ActCapaUnicaButton.Background = FuncionesFormulario.ObtenerFoco(Estado);

            CurvasNivel.ActCapaUnicaButton.Tag = Estado;

            CurvasNivel.DistanciaCurvasDelgadas_UpDown.Value = Formulario.DistanciaDelgadas;

            CurvasNivel.DistanciaCurvasGruesas_UpDown.Value = Formulario.DistanciaGruesas;

            CurvasNivel.Suavizado_Slider.Value = Formulario.Suavizado;

            CurvasNivel.Precision_UpDown.Value = Formulario.Tolerancia;

        }

        /// <summary>
        /// Fills an axis control: it locks the name and copies the inversion flag, interval, right
        /// and left lengths, and the split starting distance.
        /// </summary>
        public static void ElementosEje(EjeUC Eje, FormularioEje Formulario)
        {

            Eje.NombreEjeTextBox.Text = Formulario.Nombre;

            Eje.NombreEjeTextBox.IsEnabled = false;

            Eje.NombreCapaUnicaTextBox.Text = Formulario.NombreCapa;

            bool Estado = FuncionesFormulario.RecuperarCapaInutil(Formulario.NombreCapa);

            Eje.ActCapaUnicaButton.Background = FuncionesFormulario.ObtenerFoco(Estado);

            Eje.ActCapaUnicaButton.Tag = Estado;

            Eje.InvertirRadioButton.IsChecked = Formulario.Invertir;

            Eje.IntervalosUpDown.Value = Formulario.Intervalos;

            Eje.LongitudDerechaUpDown.Value = Formulario.CadenamientoDerecha;

            Eje.LongitudIzquierdaUpDown.Value = Formulario.CadenamientoIzquierda;

            // DistanciaInicial is a pair: Item1 goes to the kilometre control and Item2 to the
            // metre control, so (2, 350) shows 2 and 350.
            Eje.DistanciaInicialKMUpDown.Value = Formulario.DistanciaInicial.Item1;

            Eje.DistanciaInicialmUpDown.Value = Formulario.DistanciaInicial.Item2;

        }

        /// <summary>
        /// Fills a profile control. The form's HolguraRight, HolguraLeft, HolguraTop and
        /// HolguraDown map to the Derecha, Izquierda, Arriba and Abajo controls.
        /// </summary>
        public static void ElementosPerfil(PerfilUC Perfil, FormularioPerfil Formulario)
        {
            Perfil.NombrePerfilTextBox.Text = Formulario.Nombre;

            Perfil.NombrePerfilTextBox.IsEnabled = false;

            Perfil.NombreCapaUnicaTextBox.Text = Formulario.NombreCapa;

            bool Estado = FuncionesFormulario.RecuperarCapaInutil(Formulario.NombreCapa);

            Perfil.ActCapaUnicaButton.Background = FuncionesFormulario.ObtenerFoco(Estado);

            Perfil.ActCapaUnicaButton.Tag = Estado;

            Perfil.EscalarUpDown.Value = Formulario.Escalar;

            Perfil.HolguraDerechaUpDown.Value = Formulario.HolguraRight;

            Perfil.HolguraIzquierdaUpDown.Value = Formulario.HolguraLeft;

            Perfil.HolguraArribaUpDown.Value = Formulario.HolguraTop;

            Perfil.HolguraAbajoUpDown.Value = Formulario.HolguraDown;

            Perfil.DecimalesUpDown.Value = Formulario.Decimales;

            Perfil.GraduacionHorizontalUpDown.Value = Formulario.GraduacionHorizontal;

            Perfil.GraduacionVerticalUpDown.Value = Formulario.GraduacionVertical;

            Perfil.PuntoInsercionCheckBox.IsChecked = Formulario.MantenerInsercion;

        }

        /// <summary>
        /// The incoming CapasUC is never read. It is replaced by the rows CrearCapas builds from
        /// the form's Capas and Estilos, so callers must keep the returned array.
        /// </summary>
        public static CapaUC[] ElementosCapa(CapaUC[] CapasUC, StackPanel SPPrincipal, SuperficieUC SuperficieUC, FormularioGeografico Formulario)
        {
            CapasUC = FuncionesFormulario.CrearCapas(Formulario.Capas, Formulario.Estilos, SPPrincipal, SuperficieUC);

            // The transparent background is created after the rows, inside the control's own
            // SPConfiguracionCapas panel.
            FuncionesFormulario.CrearFondoTransparente(SuperficieUC.SPConfiguracionCapas);

            return CapasUC;
        }

        /// <summary>
        /// Same two steps as the surface overload, for a triangulation control and form.
        /// </summary>
        public static CapaUC[] ElementosCapa(CapaUC[] CapasUC, StackPanel SPPrincipal, TriangulacionUC TriangulacionUC, FormularioTriangulacion Formulario)
        {
            CapasUC = FuncionesFormulario.CrearCapas(Formulario.Capas, Formulario.Estilos, SPPrincipal, TriangulacionUC);

            FuncionesFormulario.CrearFondoTransparente(TriangulacionUC.SPConfiguracionCapas);

            return CapasUC;
        }

        /// <summary>
        /// Same two steps as the surface overload, for a contour-line control and form.
        /// </summary>
        public static CapaUC[] ElementosCapa(CapaUC[] CapasUC, StackPanel SPPrincipal, CurvasNivelUC CurvasNivelUC, FormularioCurvas Formulario)
        {
            CapasUC = FuncionesFormulario.CrearCapas(Formulario.Capas, Formulario.Estilos, SPPrincipal, CurvasNivelUC);

            FuncionesFormulario.CrearFondoTransparente(CurvasNivelUC.SPConfiguracionCapas);

            return CapasUC;
        }

        /// <summary>
        /// Same two steps as the surface overload, for an axis control and form.
        /// </summary>
        public static CapaUC[] ElementosCapa(CapaUC[] CapasUC, StackPanel SPPrincipal, EjeUC EjeUC, FormularioEje Formulario)
        {
            CapasUC = FuncionesFormulario.CrearCapas(Formulario.Capas, Formulario.Estilos, SPPrincipal, EjeUC);

            FuncionesFormulario.CrearFondoTransparente(EjeUC.SPConfiguracionCapas);

            return CapasUC;
        }

        /// <summary>
        /// Same two steps as the surface overload, for a profile control and form.
        /// </summary>
        public static CapaUC[] ElementosCapa(CapaUC[] CapasUC, StackPanel SPPrincipal, PerfilUC PerfilUC, FormularioPerfil Formulario)
        {
            CapasUC = FuncionesFormulario.CrearCapas(Formulario.Capas, Formulario.Estilos, SPPrincipal, PerfilUC);

            FuncionesFormulario.CrearFondoTransparente(PerfilUC.SPConfiguracionCapas);

            return CapasUC;
        }

        /// <summary>
        /// Converts the form's geometries in a fixed order: polygons, then polylines, then points.
        /// Any conversion that returns null is dropped. For example, two polygons (one converting
        /// to null) and one polyline give two features.
        /// </summary>
        public static List<Mapsui.Providers.Feature> LeerDevueltaGeometrias(FormularioGeografico Formulario)
        {
            List<Mapsui.Providers.Feature> features = new List<Mapsui.Providers.Feature>();

            // A null form yields an empty list rather than null, so callers can pass the result
            // straight to AddRange.
            if (Formulario!=null)
            {
                foreach (MileLio.Topografia.Geometrias.Poligono Poligono in Formulario.Poligonos)
                {
                    Mapsui.Providers.Feature Feature = TorraRix.Conversion.ActualizarPoligonoFeature(Poligono);

                    if (Feature != null)
                        features.Add(Feature);
                }

                foreach (MileLio.Topografia.Geometrias.Polilinea Polilinea in Formulario.Polilineas)
                {
                    Mapsui.Providers.Feature Feature = TorraRix.Conversion.ActualizarPolilineaFeature(Polilinea);

                    if (Feature != null)
                        features.Add(Feature);
                }

                foreach (MileLio.Topografia.Geometrias.Punto Punto in Formulario.Puntos)
                {
                    Mapsui.Providers.Feature Feature = TorraRix.Conversion.ActualizarPuntoFeature(Punto);

                    if (Feature != null)
                        features.Add(Feature);
                }

                return features;
            }

            else

                return features;

        }

        /// <summary>
        /// Gets its features through LeerDevueltaGeometrias, so a null form adds nothing to the
        /// editor's target layer.
        /// </summary>
        public static void LLenarMapaGeometrias(EditorUC Editor, MapaUC Mapa, FormularioGeografico Formulario)
        {
            Editor.ObtenertargetLayer().AddRange(LeerDevueltaGeometrias(Formulario));
        }

    }
}
