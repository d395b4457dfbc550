/*
 * Collects a surface name, a single-layer name and per-layer settings, loads geometries into the
 * editor's target layer, and writes the results into the FormularioGeografico it shares with a
 * VentanaGeografica. The constructor builds the fields in one of two ways. When Op is true they
 * are built without the form. Otherwise they are seeded from the form, and the handler that
 * revalidates the name on key-up is detached. Each import from KML/KMZ, SHP or TXT/CSV adds its
 * features to the target layer and pushes that batch onto a stack, so the undo button removes
 * imports in reverse order. RellenarFormulario and ActualizarRellenoFormulario copy the control
 * state into the form, passing true or false respectively to ObtenerCapa and ObtenerEstilo.
 */
using Autodesk.AutoCAD.ApplicationServices;
using Dreambuild.AutoCAD;
using GALDANEXCommon;
using MileLio.BaseDatos;
using MileLio.Topografia.Formularios;
using TorraRix.Geometrias;
using NortaVia.CapaItem;
using NortaVia.VentanasPrincipales;
using Mapsui.Layers;
using Microsoft.Win32;
using ProjNet.CoordinateSystems;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using static GALDANEXCommon.Proyeccion;
using static NortaVia.VariablesUI;
using static TorraRix.Geometrias.FuncionesKML;
using static TorraRix.Geometrias.FuncionesSHP;
using static NortaVia.FuncionesFormulario;
using static NortaVia.Inicializadores;
using static NortaVia.Actualizadores;
using static NortaVia.Validaciones;

namespace NortaVia.Elementos.Superficie
{
    public partial class SuperficieUC : UserControl
    {
        /// <summary>
        /// One CapaUC per layer row, created by ElementosCapa inside SPPrincipal; the form's layer
        /// and style arrays are built from it in this order.
        /// </summary>
        private CapaUC[] CapasUC;
        private readonly EditorUC Editor;
        private readonly VentanaGeografica Ventana;
        private readonly FormularioGeografico Formulario;
        /// <summary>
        /// Each entry is the feature list of one successful import, so undo pops the most recent
        /// batch first.
        /// </summary>
        private readonly Stack<List<Mapsui.Providers.Feature>> ultimasFeatures = new Stack<List<Mapsui.Providers.Feature>>();
        /// <summary>
        /// Selects the constructor path, and in AceptarButton_Click whether the name and geometry
        /// checks run before the dialog may close.
        /// </summary>
        private readonly bool Op;
        public SuperficieUC(FormularioGeografico Formulario, VentanaGeografica Ventana, bool Op)
        {
            InitializeComponent();
            this.Formulario = Formulario;
            this.Ventana = Ventana;
            this.Op = Op;
            // Fetched once; its target layer receives every import and is the layer used by undo
            // and by centring.
            Editor = Ventana.ObtenerEditorUC();
            if (Op)
            {
                ElementosSuperficie(this);
                CapasUC = ElementosCapa(CapasUC, SPPrincipal, this);
            }
            else
            {
                // With the handler detached, typing no longer recolours the name box or rewrites
                // the single-layer name.
                NombreSuperficieTextBox.KeyUp -= NombreSuperficieTextBox_KeyUp;
                ElementosSuperficie(this, Formulario);
                CapasUC = ElementosCapa(CapasUC, SPPrincipal, this, Formulario);
            }
        }
        public void RellenarFormulario()
        {
            // The button's Tag holds the toggle state flipped by ActCapaUnicaButton_Click; the
            // cast requires that Tag was set to a bool beforehand.
            ActualizarCrearCapaInutil(NombreCapaUnicaTextBox.Text, (bool)ActCapaUnicaButton.Tag);
            // Layers and styles come back as arrays parallel to CapasUC, each tagged with the
            // current surface name and the flag true.
            Formulario.Capas = CapasUC.Select(x => x.ObtenerCapa(NombreSuperficieTextBox.Text, true)).ToArray();
            Formulario.Estilos = CapasUC.Select(x => x.ObtenerEstilo(NombreSuperficieTextBox.Text, true)).ToArray();
            Formulario.NombreCapa = NombreCapaUnicaTextBox.Text;
            Formulario.Nombre = NombreSuperficieTextBox.Text;
            // Order is vertices, identifiers, descriptions; an unchecked or indeterminate (null)
            // box becomes false.
            Formulario.PintarEtiquetas = new[] { ObtenerVerticesCheckBox.IsChecked.GetValueOrDefault(), IdentificadoresCheckBox.IsChecked.GetValueOrDefault(), DescripcionesCheckBox.IsChecked.GetValueOrDefault() };
        }
        public void ActualizarRellenoFormulario()
        {
            // Same sequence as RellenarFormulario, but with the flag false, and
            // Formulario.NombreCapa and Formulario.Nombre are left unchanged.
            ActualizarCrearCapaInutil(NombreCapaUnicaTextBox.Text, (bool)ActCapaUnicaButton.Tag);
            Formulario.Capas = CapasUC.Select(x => x.ObtenerCapa(NombreSuperficieTextBox.Text, false)).ToArray();
            Formulario.Estilos = CapasUC.Select(x => x.ObtenerEstilo(NombreSuperficieTextBox.Text, false)).ToArray();
            Formulario.PintarEtiquetas = new[] { ObtenerVerticesCheckBox.IsChecked.GetValueOrDefault(), IdentificadoresCheckBox.IsChecked.GetValueOrDefault(), DescripcionesCheckBox.IsChecked.GetValueOrDefault() };
        }
        private void ActCapaUnicaButton_Click(object sender, RoutedEventArgs e)
        {
            var Boton = sender as Button;
            // Tag is the on/off state; flipping it and repainting via ObtenerFoco keeps colour and
            // value in step.
            var Foco = (bool)Boton.Tag;
            Boton.Tag = !Foco;
            Boton.Background = ObtenerFoco(!Foco);
        }
        private void btnLeftMenuHide_Click(object sender, RoutedEventArgs e)
        {
            ShowHideMenu("sbHideLeftMenu", btnLeftMenuHide, btnLeftMenuShow, pnlLeftMenu);
        }
        private void btnLeftMenuShow_Click(object sender, RoutedEventArgs e)
        {
            ShowHideMenu("sbShowLeftMenu", btnLeftMenuHide, btnLeftMenuShow, pnlLeftMenu);
        }
        private void btnBottomMenuHide_Click(object sender, RoutedEventArgs e)
        {
            ShowHideMenu("sbHideBottomMenu", btnBottomMenuHide, btnBottomMenuShow, pnlBottomMenu);
        }
        private void btnBottomMenuShow_Click(object sender, RoutedEventArgs e)
        {
            ShowHideMenu("sbShowBottomMenu", btnBottomMenuHide, btnBottomMenuShow, pnlBottomMenu);
        }
        /// <summary>
        /// The name must be a key in Resources. "Show" is tested first, so a name containing "Show"
        /// reveals the hide button and a name containing only "Hide" reveals the show button.
        /// </summary>
        private void ShowHideMenu(string Storyboard, Button btnHide, Button btnShow, StackPanel pnl)
        {
            Storyboard SB = Resources[Storyboard] as Storyboard;
            SB.Begin(pnl);
            if (Storyboard.Contains("Show"))
            {
                btnHide.Visibility = Visibility.Visible;
                btnShow.Visibility = Visibility.Hidden;
            }
            else if (Storyboard.Contains("Hide"))
            {
                btnHide.Visibility = Visibility.Hidden;
                btnShow.Visibility = Visibility.Visible;
            }
        }
        /// <summary>
        /// Nothing happens when Ventana is null. In Op mode the dialog closes with true only when
        /// ValidarNombre accepts the name against the existing surfaces and the target layer holds
        /// at least one feature; otherwise focus returns to the name box.
        /// </summary>
        public void AceptarButton_Click(object sender, RoutedEventArgs e)
        {
            Window Window = Window.GetWindow(this);
            if (Ventana != null)
            {
                if (Op)
                {
                    bool ValidarNombreSuperficie = ValidarNombre(NombreSuperficieTextBox.Text, Ventana.ObtenerListaSuperficies());
                    if (ValidarNombreSuperficie)
                    {
                        var capa = Ventana.ObtenerEditorUC().ObtenertargetLayer();
                        if (capa != null)
                        {
                            if (capa.GetFeatures().Count() > 0)
                            {
                                Window.DialogResult = true;
                                Window.Close();
                            }
                        }
                    }
                    NombreSuperficieTextBox.Focus();
                }
                else
                {
                    Window.DialogResult = true;
                    Window.Close();
                }
            }
        }
        public void CancelarButton_Click(object sender, RoutedEventArgs e)
        {
            Window Window = Window.GetWindow(this);
            if (Window != null)
            {
                Window.DialogResult = false;
                Window.Close();
            }
        }
        /// <summary>
        /// Border turns green or red from ValidarNombre. A non-empty name such as "Norte" also
        /// rewrites the single-layer name to "Norte" followed by VariablesUI.Superficie and
        /// VariablesUI.CapaUnica, while an empty name leaves that text unchanged.
        /// </summary>
        private void NombreSuperficieTextBox_KeyUp(object sender, KeyEventArgs e)
        {
            var ValidarNombreSuperficie = ValidarNombre(NombreSuperficieTextBox.Text, Ventana.ObtenerListaSuperficies());
            NombreSuperficieTextBox.BorderBrush = ValidarNombreSuperficie ? Brushes.Green : Brushes.Red;
            if (NombreSuperficieTextBox.Text.Length > 0) NombreCapaUnicaTextBox.Text = NombreSuperficieTextBox.Text + VariablesUI.Superficie + VariablesUI.CapaUnica;
        }
        private void NombreSuperficieTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // A typed chunk is rejected whole if any character is not a letter, digit or
            // whitespace, e.g. "-" or "_".
            if (!e.Text.All(x => char.IsLetterOrDigit(x) || char.IsWhiteSpace(x))) e.Handled = true;
            base.OnPreviewTextInput(e);
        }
        /// <summary>
        /// The loop reopens the file dialog until a branch returns. Cancelling the dialog also
        /// returns. An IOException, a dismissed UTM window or an extension matching no branch leads
        /// to another pass.
        /// </summary>
        private void RutaArchivoButton_Click(object sender, RoutedEventArgs e)
        {
            string error = "Error al abrir el archivo: ";
            string error_tit = "Error archivo";
            OpenFileDialog file_ = new OpenFileDialog()
            {
                Title = "Agregar geometrías",
                DefaultExt = ".kml",
                Filter = "KML (*.kml,*.KML)|*.kml;*.KML|KMZ (*.kmz,*.KMZ)|*.kmz;*.KMZ|SHP (*.shp,*.SHP)|*.shp;*.SHP|TXT (*.txt,*.TXT)|*.txt;*.TXT|CSV (*.csv,*.CSV)|*.csv;*.CSV"
            };
            List<string> Todo = new List<string>();
            while (true)
            {
                try
                {
                    if (file_.ShowDialog() == true)
                    {
                        RutaArchivoTextBox.Text = file_.FileName;
                        // Comparisons are case-sensitive, so only all-lowercase or all-uppercase
                        // extensions match; ".Kml" matches no branch and the dialog opens again.
                        if (string.Equals(Path.GetExtension(file_.FileName), ".kml") || string.Equals(Path.GetExtension(file_.FileName), ".KML") ||
                            string.Equals(Path.GetExtension(file_.FileName), ".kmz") || string.Equals(Path.GetExtension(file_.FileName), ".KMZ"))
                        {
                            // KML/KMZ coordinates are read as WGS 1984 and reprojected to Web
                            // Mercator before being added to the layer.
                            var res = LeerGeometriasKML(file_.FileName, true, WGS_1984(), WebMercator());
                            if (res.Count > 0)
                            {
                                Editor.ObtenertargetLayer().AddRange(res);
                                ultimasFeatures.Push(res);
                                CentrarGeometriasMapa(Editor.ObtenertargetLayer(), Ventana.ObtenerMapa());
                            }
                            else MessageBox.Show("No se pudo procesar ninguna geometría", "Aviso Geometrías KML/KMZ", MessageBoxButton.OK, MessageBoxImage.Warning);
                            return;
                        }
                        else if (string.Equals(Path.GetExtension(file_.FileName), ".shp") || string.Equals(Path.GetExtension(file_.FileName), ".SHP"))
                        {
                            // The projection comes from ObtenerProjeccionSHP; when it returns
                            // null, the shapefile is read as WGS 1984 instead.
                            CoordinateSystem cs = ObtenerProjeccionSHP(file_.FileName);
                            if (cs != null)
                            {
                                var resultados_ = LeerGeometriasSHP(file_.FileName, true, cs, WebMercator());
                                // A non-empty result is added, recorded for undo and the map is
                                // centred on the layer; an empty result only shows a warning.
                                if (resultados_.Count > 0)
                                {
                                    Editor.ObtenertargetLayer().AddRange(resultados_);
                                    ultimasFeatures.Push(resultados_);
                                    CentrarGeometriasMapa(Editor.ObtenertargetLayer(), Ventana.ObtenerMapa());
                                }
                                else MessageBox.Show("No se pudo procesar ninguna geometría", "Aviso Geometrías SHP", MessageBoxButton.OK, MessageBoxImage.Warning);
                            }
                            else
                            {
                                var resultados = LeerGeometriasSHP(file_.FileName, true, WGS_1984(), WebMercator());
                                if (resultados.Count > 0)
                                {
                                    Editor.ObtenertargetLayer().AddRange(resultados);
                                    ultimasFeatures.Push(resultados);
                                    CentrarGeometriasMapa(Editor.ObtenertargetLayer(), Ventana.ObtenerMapa());
                                }
                                else MessageBox.Show("No se pudo procesar ninguna geometría", "Aviso Geometrías SHP", MessageBoxButton.OK, MessageBoxImage.Warning);
                            }
                            return;
                        }
                        else if (string.Equals(Path.GetExtension(file_.FileName), ".txt") || string.Equals(Path.GetExtension(file_.FileName), ".TXT") ||
                                 string.Equals(Path.GetExtension(file_.FileName), ".csv") || string.Equals(Path.GetExtension(file_.FileName), ".CSV"))
                        {
                            // The wait cursor is set through Windows Forms before the modal UTM
                            // window opens.
                            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                            // The UTM window supplies the format, zone and hemisphere that
                            // LeerPuntosUTM needs to turn text lines into points.
                            VentanaUTM Ventana_UTM = new VentanaUTM(true);
                            // Shown modally over the AutoCAD main window; a null dialog result
                            // counts as cancelled.
                            var ResVentana = Autodesk.AutoCAD.ApplicationServices.Core.Application.ShowModalWindow(Autodesk.AutoCAD.ApplicationServices.Core.Application.MainWindow.Handle, Ventana_UTM).GetValueOrDefault();
                            if (ResVentana)
                            {
                                using (StreamReader sr = new StreamReader(file_.FileName))
                                {
                                    string line;
                                    while ((line = sr.ReadLine()) != null)
                                    {
                                        Todo.Add(line);
                                    }
                                }
                                if (Todo.Count > 0)
                                {
                                    var resultados = LeerPuntosUTM(Todo, Ventana_UTM.ObtenerFormato(), Ventana_UTM.ObtenerZona(), Ventana_UTM.ObtenerHemisferio(), true);
                                    // A null or empty parse result writes a note to the command
                                    // line instead of showing a message box.
                                    if (resultados != null && resultados.Count > 0)
                                    {
                                        Editor.ObtenertargetLayer().AddRange(resultados);
                                        ultimasFeatures.Push(resultados);
                                        CentrarGeometriasMapa(Editor.ObtenertargetLayer(), Ventana.ObtenerMapa());
                                    }
                                    else Interaction.WriteLine("Verifique el contenido de su archivo o el formato de entrada");
                                }
                                else MessageBox.Show("No se pudo procesar ninguna geometría", "Aviso Geometrías TXT", MessageBoxButton.OK, MessageBoxImage.Warning);
                                return;
                            }
                        }
                    }
                    else return;
                }
                catch (IOException ex)
                {
                    // Shows the name of the method that threw; whichever button is pressed, the
                    // loop continues and the file dialog opens again.
                    MessageBox.Show(error + ex.TargetSite.Name, error_tit, MessageBoxButton.OKCancel, MessageBoxImage.Warning);
                }
            }
        }
        private void deshacer_button_Click(object sender, RoutedEventArgs e)
        {
            // Undo runs only when the layer has features and a batch is on the stack. It removes
            // each feature of the latest batch and then redraws the map.
            if (Editor.ObtenertargetLayer().GetFeatures().Count() > 0)
            {
                if (ultimasFeatures.Count() > 0)
                {
                    var utimas = ultimasFeatures.Pop();
                    foreach(var g in utimas)
                    {
                        Editor.ObtenertargetLayer().TryRemove(g);
                    }
                    Ventana.ObtenerMapa().RefreshGraphics();
                }
            }
        }
        private void CentrarButton_Click(object sender, RoutedEventArgs e)
        {
            // Fits the map view to everything currently in the target layer.
            CentrarGeometriasMapa(Editor.ObtenertargetLayer(), Ventana.ObtenerMapa());
        }
    }
}
