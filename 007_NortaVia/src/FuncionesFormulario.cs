/*
 * Builds the WPF rows for editing drawing layers and moves geometry between the AutoCAD drawing, a
 * Mapsui map layer and a geographic form. On the UI side, CrearCapasDefault and
 * CrearEstilosDefault make the Capa and EstiloTexto records, and CrearCapas lays them out in a
 * StackPanel. That panel gets a header row, one CapaUC per layer and Aceptar/Cancelar buttons
 * wired to the owning control. On the geometry side, selected AutoCAD entities are converted by
 * GeometriasToFeatures, reprojected into Web Mercator and added to the editor's target layer.
 * FeaturesToFormulario later turns that layer's features into the form's point, polyline and
 * polygon lists. Every member is static and keeps no state of its own; it works only on the
 * objects passed in.
 */
using Autodesk.AutoCAD.DatabaseServices;
using Dreambuild.AutoCAD;
using GALDANEXCommon;
using MileLio.AutoCAD;
using MileLio.Topografia;
using MileLio.Topografia.Formularios;
using MileLio.Topografia.Geometrias;
using TorraRix;
using TorraRix.Geometrias;
using NortaVia.CapaItem;
using NortaVia.Elementos;
using NortaVia.Elementos.CurvasNivel;
using NortaVia.Elementos.Eje;
using NortaVia.Elementos.Perfil;
using NortaVia.Elementos.Superficie;
using NortaVia.Elementos.Triangulacion;
using NortaVia.VentanasPrincipales;
using LiteDB;
using Mapsui.Layers;
using Mapsui.Providers;
using Mapsui.UI.Wpf;
using NetTopologySuite.Geometries;
using ProjNet.CoordinateSystems;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using ObjectId = Autodesk.AutoCAD.DatabaseServices.ObjectId;
namespace NortaVia
{
    public class FuncionesFormulario
    {
        //Valores defecto acad
        public static string LineweightByDefault()
        {
            // Returns the AutoCAD converter's text for ByLineWeightDefault, so new layers store
            // their lineweight in the same string form the converter reads back.
            var lwc = new Autodesk.AutoCAD.DatabaseServices.LineWeightConverter();
            return lwc.ConvertToString(Autodesk.AutoCAD.DatabaseServices.LineWeight.ByLineWeightDefault);
        }
        public static string FuenteDefault()
        {
            // Serializes an Arial Narrow font of size 3.0 to its converter string;
            // CrearEstilosDefault stores this as the Fuente of every new text style.
            var lwc = new System.Drawing.FontConverter();
            return lwc.ConvertToString(new System.Drawing.Font("Arial Narrow", 3.0f));
        }
        public static string TipoDefault()
        {
            return "Continuous";
        }
        //Crear UI Layers
        public static NortaVia.CapaItem.CapaUC[] CrearCapas(Capa[] Capas, EstiloTexto[] Estilos, StackPanel SPPrincipal,SuperficieUC SC)
        {
            // Fills SPPrincipal in this order: a separator with a 3-unit top margin, the header
            // row, then a separator and a CapaUC for each layer, a closing separator and the
            // button row. Estilos is indexed with the same i as Capas, so it needs at least
            // Capas.Length entries. The returned array keeps the order of Capas, so UCs[i] edits
            // Capas[i]. An empty Capas still yields the header and the buttons, and returns an
            // empty array.
            var UCs = new NortaVia.CapaItem.CapaUC[Capas.Length];
            NortaVia.CapaItem.CapaUC UC;
            System.Windows.Shapes.Rectangle Separador1 = CrearSeparatorSP();
            Separador1.Margin = new Thickness(0, 3, 0, 0);
            SPPrincipal.Children.Add(Separador1);

            CrearEtiquetasCapas(SPPrincipal);

            for (int i = 0; i < Capas.Length; i++)
            {
                SPPrincipal.Children.Add(CrearSeparatorSP());
                UC = new NortaVia.CapaItem.CapaUC(Capas[i], Estilos[i]);
                UCs[i] = UC;
                SPPrincipal.Children.Add(UC);
            }
            SPPrincipal.Children.Add(CrearSeparatorSP());
            CrearAceptarCancelar(SPPrincipal,SC);
            return UCs;
        }
        public static NortaVia.CapaItem.CapaUC[] CrearCapas(Capa[] Capas, EstiloTexto[] Estilos, StackPanel SPPrincipal, TriangulacionUC TUC)
        {
            // Same layout as the SuperficieUC overload. Only the owner whose Aceptar/Cancelar
            // handlers get attached differs, here a TriangulacionUC.
            var UCs = new NortaVia.CapaItem.CapaUC[Capas.Length];
            NortaVia.CapaItem.CapaUC UC;
            System.Windows.Shapes.Rectangle Separador1 = CrearSeparatorSP();
            Separador1.Margin = new Thickness(0, 3, 0, 0);
            SPPrincipal.Children.Add(Separador1);

            CrearEtiquetasCapas(SPPrincipal);

            for (int i = 0; i < Capas.Length; i++)
            {
                SPPrincipal.Children.Add(CrearSeparatorSP());
                UC = new NortaVia.CapaItem.CapaUC(Capas[i], Estilos[i]);
                UCs[i] = UC;
                SPPrincipal.Children.Add(UC);
            }
            SPPrincipal.Children.Add(CrearSeparatorSP());
            CrearAceptarCancelar(SPPrincipal, TUC);
            return UCs;
        }
        public static NortaVia.CapaItem.CapaUC[] CrearCapas(Capa[] Capas, EstiloTexto[] Estilos, StackPanel SPPrincipal, CurvasNivelUC CNUC)
        {
            // Same layout as the SuperficieUC overload, with the buttons wired to a CurvasNivelUC.
            var UCs = new NortaVia.CapaItem.CapaUC[Capas.Length];
            NortaVia.CapaItem.CapaUC UC;
            System.Windows.Shapes.Rectangle Separador1 = CrearSeparatorSP();
            Separador1.Margin = new Thickness(0, 3, 0, 0);
            SPPrincipal.Children.Add(Separador1);

            CrearEtiquetasCapas(SPPrincipal);

            for (int i = 0; i < Capas.Length; i++)
            {
                SPPrincipal.Children.Add(CrearSeparatorSP());
                UC = new NortaVia.CapaItem.CapaUC(Capas[i], Estilos[i]);
                UCs[i] = UC;
                SPPrincipal.Children.Add(UC);
            }
            SPPrincipal.Children.Add(CrearSeparatorSP());
            CrearAceptarCancelar(SPPrincipal, CNUC);
            return UCs;
        }
        public static NortaVia.CapaItem.CapaUC[] CrearCapas(Capa[] Capas, EstiloTexto[] Estilos, StackPanel SPPrincipal, EjeUC EUC)
        {
            // Same layout as the SuperficieUC overload, with the buttons wired to an EjeUC.
            var UCs = new NortaVia.CapaItem.CapaUC[Capas.Length];
            NortaVia.CapaItem.CapaUC UC;
            System.Windows.Shapes.Rectangle Separador1 = CrearSeparatorSP();
            Separador1.Margin = new Thickness(0, 3, 0, 0);
            SPPrincipal.Children.Add(Separador1);

            CrearEtiquetasCapas(SPPrincipal);

            for (int i = 0; i < Capas.Length; i++)
            {
                SPPrincipal.Children.Add(CrearSeparatorSP());
                UC = new NortaVia.CapaItem.CapaUC(Capas[i], Estilos[i]);
                UCs[i] = UC;
                SPPrincipal.Children.Add(UC);
            }
            SPPrincipal.Children.Add(CrearSeparatorSP());
            CrearAceptarCancelar(SPPrincipal, EUC);
            return UCs;
        }
        public static NortaVia.CapaItem.CapaUC[] CrearCapas(Capa[] Capas, EstiloTexto[] Estilos, StackPanel SPPrincipal, PerfilUC PUC)
        {
            // Same layout as the SuperficieUC overload, with the buttons wired to a PerfilUC.
            var UCs = new NortaVia.CapaItem.CapaUC[Capas.Length];
            NortaVia.CapaItem.CapaUC UC;
            System.Windows.Shapes.Rectangle Separador1 = CrearSeparatorSP();
            Separador1.Margin = new Thickness(0, 3, 0, 0);
            SPPrincipal.Children.Add(Separador1);

            CrearEtiquetasCapas(SPPrincipal);

            for (int i = 0; i < Capas.Length; i++)
            {
                SPPrincipal.Children.Add(CrearSeparatorSP());
                UC = new NortaVia.CapaItem.CapaUC(Capas[i], Estilos[i]);
                UCs[i] = UC;
                SPPrincipal.Children.Add(UC);
            }
            SPPrincipal.Children.Add(CrearSeparatorSP());
            CrearAceptarCancelar(SPPrincipal, PUC);
            return UCs;
        }
        //Crear botones aceptar cancelar
        public static void CrearAceptarCancelar(StackPanel SPPrincipal, SuperficieUC SC)
        {
            // The row runs right to left, so the first child added, Cancelar, sits at the right
            // end and Aceptar appears to its left. Adding them in the opposite order would swap
            // their on-screen positions.
            var SPButtons = new StackPanel
            {
                Orientation = System.Windows.Controls.Orientation.Horizontal,
                Width = 626,
                FlowDirection = FlowDirection.RightToLeft,
            };

            var cancelarButton = new Button
            {
                Margin = new System.Windows.Thickness(0, 4, 30, 0),
                Content = "Cancelar",
                Background = System.Windows.Media.Brushes.Gainsboro,
            };
            // The click goes straight to the owning control's handler, so whatever closing or
            // saving happens is decided there, not here.
            cancelarButton.Click += new RoutedEventHandler(SC.CancelarButton_Click);
            SPButtons.Children.Add(cancelarButton);
            var aceptarButton = new Button
            {
                Margin = new System.Windows.Thickness(0, 4, 0, 0),
                Content = "Aceptar",
                Background = System.Windows.Media.Brushes.Gainsboro,
            };
            aceptarButton.Click += new RoutedEventHandler(SC.AceptarButton_Click);
            SPButtons.Children.Add(aceptarButton);

            SPPrincipal.Children.Add(SPButtons);
        }
        public static void CrearAceptarCancelar(StackPanel SPPrincipal, TriangulacionUC TUC)
        {
            // Same button row as the SuperficieUC overload, with clicks routed to the
            // TriangulacionUC handlers.
            var SPButtons = new StackPanel
            {
                Orientation = System.Windows.Controls.Orientation.Horizontal,
                Width = 626,
                FlowDirection = FlowDirection.RightToLeft,
            };

            var cancelarButton = new Button
            {
                Margin = new System.Windows.Thickness(0, 4, 30, 0),
                Content = "Cancelar",
                Background = System.Windows.Media.Brushes.Gainsboro,
            };
            cancelarButton.Click += new RoutedEventHandler(TUC.CancelarButton_Click);
            SPButtons.Children.Add(cancelarButton);
            var aceptarButton = new Button
            {
                Margin = new System.Windows.Thickness(0, 4, 0, 0),
                Content = "Aceptar",
                Background = System.Windows.Media.Brushes.Gainsboro,
            };
            aceptarButton.Click += new RoutedEventHandler(TUC.AceptarButton_Click);
            SPButtons.Children.Add(aceptarButton);

            SPPrincipal.Children.Add(SPButtons);
        }
        public static void CrearAceptarCancelar(StackPanel SPPrincipal, CurvasNivelUC CNUC)
        {
            // Same button row as the SuperficieUC overload, with clicks routed to the
            // CurvasNivelUC handlers.
            var SPButtons = new StackPanel
            {
                Orientation = System.Windows.Controls.Orientation.Horizontal,
                Width = 626,
                FlowDirection = FlowDirection.RightToLeft,
            };

            var cancelarButton = new Button
            {
                Margin = new System.Windows.Thickness(0, 4, 30, 0),
                Content = "Cancelar",
                Background = System.Windows.Media.Brushes.Gainsboro,
            };
            cancelarButton.Click += new RoutedEventHandler(CNUC.CancelarButton_Click);
            SPButtons.Children.Add(cancelarButton);
            var aceptarButton = new Button
            {
                Margin = new System.Windows.Thickness(0, 4, 0, 0),
                Content = "Aceptar",
                Background = System.Windows.Media.Brushes.Gainsboro,
            };
            aceptarButton.Click += new RoutedEventHandler(CNUC.AceptarButton_Click);
            SPButtons.Children.Add(aceptarButton);

            SPPrincipal.Children.Add(SPButtons);
        }
        public static void CrearAceptarCancelar(StackPanel SPPrincipal, EjeUC EUC)
        {
            // Same button row as the SuperficieUC overload, with clicks routed to the EjeUC
            // handlers.
            var SPButtons = new StackPanel
            {
                Orientation = System.Windows.Controls.Orientation.Horizontal,
                Width = 626,
                FlowDirection = FlowDirection.RightToLeft,
            };

            var cancelarButton = new Button
            {
                Margin = new System.Windows.Thickness(0, 4, 30, 0),
                Content = "Cancelar",
                Background = System.Windows.Media.Brushes.Gainsboro,
            };
            cancelarButton.Click += new RoutedEventHandler(EUC.CancelarButton_Click);
            SPButtons.Children.Add(cancelarButton);
            var aceptarButton = new Button
            {
                Margin = new System.Windows.Thickness(0, 4, 0, 0),
                Content = "Aceptar",
                Background = System.Windows.Media.Brushes.Gainsboro,
            };
            aceptarButton.Click += new RoutedEventHandler(EUC.AceptarButton_Click);
            SPButtons.Children.Add(aceptarButton);

            SPPrincipal.Children.Add(SPButtons);
        }
        public static void CrearAceptarCancelar(StackPanel SPPrincipal, PerfilUC PUC)
        {
            // Same button row as the SuperficieUC overload, with clicks routed to the PerfilUC
            // handlers.
            var SPButtons = new StackPanel
            {
                Orientation = System.Windows.Controls.Orientation.Horizontal,
                Width = 626,
                FlowDirection = FlowDirection.RightToLeft,
            };

            var cancelarButton = new Button
            {
                Margin = new System.Windows.Thickness(0, 4, 30, 0),
                Content = "Cancelar",
                Background = System.Windows.Media.Brushes.Gainsboro,
            };
            cancelarButton.Click += new RoutedEventHandler(PUC.CancelarButton_Click);
            SPButtons.Children.Add(cancelarButton);
            var aceptarButton = new Button
            {
                Margin = new System.Windows.Thickness(0, 4, 0, 0),
                Content = "Aceptar",
                Background = System.Windows.Media.Brushes.Gainsboro,
            };
            aceptarButton.Click += new RoutedEventHandler(PUC.AceptarButton_Click);
            SPButtons.Children.Add(aceptarButton);

            SPPrincipal.Children.Add(SPButtons);
        }
        //Crear capas
        public static Capa[] CrearCapasDefault(string[] CapasT)
        {
            // Makes one Capa per name, in the same order. Each gets a fresh LiteDB ObjectId, is
            // active and red with transparency 0, and uses the "Continuous" type and the default
            // lineweight string. Duplicate names are not merged: two equal names give two records
            // with different Ids. An empty name array gives an empty result.
            Capa[] Capas = new Capa[CapasT.Length];
            for (int i = 0; i < CapasT.Length; i++)
            {
                Capas[i] = new Capa
                {
                    Id = LiteDB.ObjectId.NewObjectId(),
                    Nombre = CapasT[i],
                    Act = true,
                    Color = System.Windows.Media.Colors.Red,
                    Transparencia = 0,
                    Tipo = TipoDefault(),
                    Grosor = LineweightByDefault(),
                    FechaCreacion = DateTime.Now
                };
            }
            return Capas;
        }
        public static EstiloTexto[] CrearEstilosDefault(string[] EstilosT)
        {
            // Makes one EstiloTexto per name, in order, each with a fresh LiteDB ObjectId and the
            // default font string from FuenteDefault. FechaCreacion is read from DateTime.Now
            // separately for each item.
            EstiloTexto[] Estilos = new EstiloTexto[EstilosT.Length];
            for (int i = 0; i < EstilosT.Length; i++)
            {
                Estilos[i] = new EstiloTexto
                {
                    Id = LiteDB.ObjectId.NewObjectId(),
                    Nombre = EstilosT[i],
                    Fuente = FuenteDefault(),
                    FechaCreacion = DateTime.Now
                };
            }
            return Estilos;
        }
        //Etiquetas
        public static void CrearEtiquetasCapas(StackPanel SPPrincipal)
        {
            // Builds the header as one horizontal row: a 2-unit separator, then each label
            // followed by another separator. That gives seven labels and eight separators. Label
            // widths are 156, 41, 56, 86, 101, 86 and 86, which sum to 612; adding 8 × 2 for the
            // separators makes the row 628 units wide.
            var SPEtiquetas = new StackPanel();
            SPEtiquetas.Orientation = System.Windows.Controls.Orientation.Horizontal;
            //Capas
            SPEtiquetas.Children.Add(CrearSeparatorEtiquetas());
            // Each header label sets its Background to the separator gray and has zero margin, so
            // the labels and bars form one continuous gray band 31 units high.
            var LCapaTitulo = new Label
            {
                Width = 156,
                Height = 31,
                Content = "Capas",
                HorizontalContentAlignment = HorizontalAlignment.Center,
                VerticalContentAlignment = VerticalAlignment.Center,
                Background = ColorSeparador(),
                Margin = SeparacionLabel()
            };
            SPEtiquetas.Children.Add(LCapaTitulo);
            SPEtiquetas.Children.Add(CrearSeparatorEtiquetas());
            //Activas
            var LActTitulo = new Label
            {
                Width = 41,
                Height = 31,
                Content="Act.",
                HorizontalContentAlignment = HorizontalAlignment.Center,
                VerticalContentAlignment = VerticalAlignment.Center,
                Background = ColorSeparador(),
                Margin = SeparacionLabel()
            };
            SPEtiquetas.Children.Add(LActTitulo);
            SPEtiquetas.Children.Add(CrearSeparatorEtiquetas());
            //Colores
            var LColorTitulo = new Label
            {
                Width = 56,
                Height = 31,
                Content="Color",
                HorizontalContentAlignment = HorizontalAlignment.Center,
                VerticalContentAlignment = VerticalAlignment.Center,
                Background = ColorSeparador(),
                Margin = SeparacionLabel()
            };
            SPEtiquetas.Children.Add(LColorTitulo);
            SPEtiquetas.Children.Add(CrearSeparatorEtiquetas());
            //Transparencia
            var LTransTitulo = new Label
            {
                Width = 86,
                Height = 31,
                HorizontalContentAlignment = HorizontalAlignment.Center,
                VerticalContentAlignment = VerticalAlignment.Center,
                Content="Transp.",
                Background = ColorSeparador(),
                Margin = SeparacionLabel()
            };
            SPEtiquetas.Children.Add(LTransTitulo);
            SPEtiquetas.Children.Add(CrearSeparatorEtiquetas());
            //Cuadros texto
            var LTextoTitulo = new Label
            {
                Width = 101,
                Height = 31,
                HorizontalContentAlignment = HorizontalAlignment.Center,
                VerticalContentAlignment = VerticalAlignment.Center,
                Content="Fuente",
                Background = ColorSeparador(),
                Margin = SeparacionLabel()
            };
            SPEtiquetas.Children.Add(LTextoTitulo);
            SPEtiquetas.Children.Add(CrearSeparatorEtiquetas());
            //Tipo
            var LTipoTitulo = new Label
            {
                Width = 86,
                Height = 31,
                HorizontalContentAlignment = HorizontalAlignment.Center,
                VerticalContentAlignment = VerticalAlignment.Center,
                Content = "Tipo",
                Background = ColorSeparador(),
                Margin = SeparacionLabel()
            };
            SPEtiquetas.Children.Add(LTipoTitulo);
            SPEtiquetas.Children.Add(CrearSeparatorEtiquetas());
            //Grosor
            var LColapseTitulo = new Label
            {
                Width = 86,
                Height = 31,
                HorizontalContentAlignment = HorizontalAlignment.Center,
                VerticalContentAlignment = VerticalAlignment.Center,
                Content = "Grosor",
                Background = ColorSeparador(),
                Margin = SeparacionLabel()
            };
            SPEtiquetas.Children.Add(LColapseTitulo);
            SPEtiquetas.Children.Add(CrearSeparatorEtiquetas());
            //Agregar
            SPPrincipal.Children.Add(SPEtiquetas);
        }
        public static Thickness Separacion()
        {
            // Gives 3 units of horizontal space on both the left and right sides and none above or
            // below.
            return new Thickness(3, 0, 3, 0);
        }
        public static Thickness SeparacionLabel()
        {
            // Zero thickness on every side, so the header labels touch the separators next to
            // them.
            return new Thickness(0, 0, 0, 0);
        }
        public static System.Windows.Shapes.Rectangle CrearSeparatorEtiquetas()
        {
            // A vertical 2-unit bar between header labels. The ScaleTransform is a render
            // transform, so it draws the bar 20% taller than its layout height without changing
            // how much room the row reserves. With the default origin at the top-left, the extra
            // height extends downward.
            return new System.Windows.Shapes.Rectangle
            {
                HorizontalAlignment = HorizontalAlignment.Stretch,
                Fill = ColorSeparador(),
                Margin = new System.Windows.Thickness(0, 0, 0, 0),
                RenderTransform = new ScaleTransform(1, 1.2),
                Width = 2
            };
        }
        //Separadores UI
        public static System.Windows.Shapes.Rectangle CrearSeparatorSP()
        {
            // A horizontal bar 2 units high with 3 units of space above and below, used between
            // the layer rows. Each call returns a new Rectangle because a WPF element can have
            // only one parent.
            return new System.Windows.Shapes.Rectangle
            {
                VerticalAlignment = System.Windows.VerticalAlignment.Stretch,
                Fill = ColorSeparador(),
                Margin = new System.Windows.Thickness(0, 3, 0, 3),
                Height = 2
            };
        }
        //Crear fondo para el foco
        public static ImageBrush ObtenerFoco(string URL)
        {
            // URL must be absolute, or the Uri constructor throws. Stretch.None draws the image at
            // its own pixel size, without scaling it to the area it paints.
            var focolayer = new ImageBrush()
            {
                ImageSource = new BitmapImage(new Uri(URL, UriKind.Absolute)),
                Stretch = Stretch.None
            };
            return focolayer;
        }
        public static void CrearFondoTransparente(StackPanel SPConfiguracionCapas)
        {
            // The opacity is set on the brush, not the panel, so only the background is 75% opaque
            // and the panel's child controls stay fully opaque.
            var Fondo = new SolidColorBrush();
            Fondo.Opacity = 0.75;
            Fondo.Color = Colors.WhiteSmoke;
            SPConfiguracionCapas.Background = Fondo;
        }
        /// <summary>
        /// These pack URIs require the images to be built into the NortaVia assembly as resources.
        /// </summary>
        public static ImageBrush ObtenerFoco(bool Op)
        {
            // True selects the Encendido image and false the Apagado image, so the icon reflects
            // whether a layer is on.
            return ObtenerFoco(Op ? "pack://application:,,,/NortaVia;component/Imagenes/Encendido.png" : "pack://application:,,,/NortaVia;component/Imagenes/Apagado.png");
        }
        public static bool ObtenerAct(string NombreCapa)
        {
            // Looks up the layer by name and reports it as active when IsOff is false. It only
            // reads, so the drawing is not changed.
            var link = DbHelper.GetLayerId(NombreCapa);
            var layer = link.QOpenForRead<LayerTableRecord>();
            return !layer.IsOff;
        }
        //Separadores UI
        public static System.Windows.Shapes.Rectangle CrearSeparator()
        {
            // A vertical 2-unit bar like CrearSeparatorEtiquetas. The -3 top margin pulls it 3
            // units upward, and the 1.1 vertical render scale draws it 10% taller than its layout
            // height.
            return new System.Windows.Shapes.Rectangle
            {
                HorizontalAlignment = HorizontalAlignment.Stretch,
                Fill = ColorSeparador(),
                RenderTransform = new ScaleTransform(1, 1.1),
                Margin = new System.Windows.Thickness(0, -3, 0, 0),
                Width = 2
            };
        }
        /// <summary>
        /// Devuelve el Color del legendario divisor en el UI
        /// </summary>
        /// <returns></returns>
        public static SolidColorBrush ColorSeparador()
        {
            // Builds a new gray brush with red, green and blue all at 166 on each call, so no
            // brush instance is shared between controls.
            return new SolidColorBrush(color: System.Windows.Media.Color.FromRgb(166, 166, 166));
        }
        public static void ActualizarCrearCapaInutil(string NombreCapa, bool Act)
        {
            // An empty name changes nothing. Otherwise the layer is opened for write and IsOff is
            // set to the opposite of Act, so Act = true turns the layer on.
            if (NombreCapa.Length > 0)
            {
                var link = DbHelper.GetLayerId(NombreCapa);
                link.QOpenForWrite<LayerTableRecord>(layer =>
                {
                    layer.IsOff = !Act;
                });
            }
        }
        public static bool RecuperarCapaInutil(string NombreCapa)
        {
            // An empty name returns false. Otherwise this reads IsOff, like
            // ObtenerAct.
            if (NombreCapa.Length > 0)
            {
                // Reads the same IsOff flag that ActualizarCrearCapaInutil writes, so a value just
                // written is read back as the same Act.
                var link = DbHelper.GetLayerId(NombreCapa);
                var layer = link.QOpenForRead<LayerTableRecord>();
                return !layer.IsOff;
            }
            else
            {
                return false;
            }
        }
        private static CoordinateZ[] CerrarAnillo(CoordinateZ[] coor)
        {
            // Appends a copy of the first coordinate when the ring is not closed in 2D. For
            // example, (0,0),(1,0),(1,1) becomes (0,0),(1,0),(1,1),(0,0), which is four
            // coordinates. Equals2D ignores Z, so a first and last point that differ only in
            // elevation count as closed and nothing is added. An empty array is returned
            // unchanged.
            if (coor.Length > 0 && !coor[0].Equals2D(coor[coor.Length - 1]))
                return coor.Concat(new[] { new CoordinateZ(coor[0]) }).ToArray();
            return coor;
        }
        /// <summary>
        /// Convierte las geometrias de AutoCAD en Features, para poder guardar su geometria,
        /// se divide la gestión de puntos en 3: Puntos (DBPoint), MPuntoZ (BlkReferences) y puntos
        /// que forman parte de una MPolilínea.
        /// </summary>
        /// <param name="ids"> IDs de las geometrias seleccionadas</param>
        /// <param name="Proyectar"> Falso si ya están proyectadas en world mercator</param>
        public static void GuardarGeometriasTXT(List<string> Superficies, ObjectId[] ids, bool Proyectar,VentanaGeografica VentanaG, VentanaUTM Ventana = null)
        {
            // The features go into the target layer of the window's editor. With a VentanaUTM, the
            // source system is WGS84 UTM for that window's zone and hemisphere; without one, it is
            // the Albers projection. The destination is always Web Mercator.
            var _targetLayer = VentanaG.ObtenerEditorUC().ObtenertargetLayer();
            if (Ventana != null)
            {
                // Proyectar is passed straight through, so whether any reprojection happens is
                // decided inside the Conversion helpers.
                List<Feature> Features = GeometriasToFeatures(ids, Proyectar, ProjectedCoordinateSystem.WGS84_UTM(Ventana.ObtenerZona(), Ventana.ObtenerHemisferio()), Proyeccion.WebMercator());

                // A null list means GeometriasToFeatures hit invalid geometry. In that case
                // nothing is added, not even the entities converted before the failure.
                if (Features != null)
                    _targetLayer.AddRange(Features);
            }
            else
            {
                List<Feature> Features = GeometriasToFeatures(ids, Proyectar, Proyeccion.ProyeccionAlbers(), Proyeccion.WebMercator());

                if (Features != null)
                    _targetLayer.AddRange(Features);
            }
        }
        /// <summary>
        /// Convierte las geometrias de AutoCAD en Features, para poder guardar su geometria,
        /// se divide la gestión de puntos en 3: Puntos (DBPoint), MPuntoZ (BlkReferences) y puntos
        /// que forman parte de una MPolilínea.
        /// </summary>
        /// <param name="ids"> IDs de las geometrias seleccionadas</param>
        /// <param name="Proyectar"> Falso si ya están proyectadas en world mercator</param>
        public static List<Feature> GeometriasToFeatures(ObjectId[] ids, bool Proyectar, CoordinateSystem Origen, CoordinateSystem Destino)
        {
            // Dispatches on the entity's class name, so only AcDbPoint, AcDbPolyline and
            // AcDb3dPolyline produce features and every other selected entity is passed over. Each
            // name matches at most one of the three checks, so each id adds at most one feature.
            // An empty ids array returns the empty list.
            var Features = new List<Feature>();
            try
            {
                if (ids.Length != 0)
                {
                    foreach (ObjectId id in ids)
                    {
                        if (id.ObjectClass.Name.Equals("AcDbPoint"))
                        {
                            // QOpenForRead opens the entity only for reading, so the drawing is
                            // not modified by this conversion.
                            var p = id.QOpenForRead<DBPoint>();
                            if (p != null)
                            {
                                // The point keeps its Z coordinate, so elevation reaches the point
                                // feature built from it.
                                var np = new NetTopologySuite.Geometries.Point(p.Position.X, p.Position.Y, p.Position.Z);
                                var feature = Conversion.GuardarPuntoFeature(np, Proyectar, Origen, Destino);
                                // A null feature from the Conversion helper is skipped, and the
                                // remaining ids are still processed.
                                if (feature != null)
                                    Features.Add(feature);
                                else
                                    continue;
                            }
                        }
                        if (id.ObjectClass.Name.Equals("AcDbPolyline"))
                        {
                            var p = id.QOpenForRead<Autodesk.AutoCAD.DatabaseServices.Polyline>();
                            if (p != null)
                            {
                                // Open polylines become LineStrings and closed ones become
                                // Polygons. A closed polyline gets its first coordinate repeated
                                // at the end when missing, since LinearRing needs the first and
                                // last coordinates to match. An invalid ring still makes
                                // NetTopologySuite throw ArgumentException, which the
                                // catch below turns into a null result for the whole call.
                                if (!p.Closed)
                                {
                                    // GetPolyPoints supplies the vertices with their Z, which
                                    // becomes the coordinate's Z for the LineString.
                                    var coor = p.GetPolyPoints().Select(x => new CoordinateZ(x.X, x.Y, x.Z)).ToArray();
                                    var feature = Conversion.GuardarPolilineaFeature(new LineString(coor), Proyectar, Origen, Destino);
                                    if (feature != null)
                                        Features.Add(feature);
                                    else
                                        continue;
                                }
                                else
                                {
                                    var coor = p.GetPolyPoints().Select(x => new CoordinateZ(x.X, x.Y, x.Z)).ToArray();
                                    // CerrarAnillo repeats the first vertex at the end when the
                                    // polyline's point list does not already end on it, as
                                    // LinearRing needs before the Polygon is built.
                                    var feature = Conversion.GuardarPoligonoFeature(new NetTopologySuite.Geometries.Polygon(new LinearRing(CerrarAnillo(coor))), Proyectar, Origen, Destino);
                                    if (feature != null)
                                        Features.Add(feature);
                                    else
                                        continue;
                                }
                            }
                        }
                        if (id.ObjectClass.Name.Equals("AcDb3dPolyline"))
                        {
                            var p = id.QOpenForRead<Autodesk.AutoCAD.DatabaseServices.Polyline3d>();
                            if (p != null)
                            {
                                if (!p.Closed)
                                {
                                    // GetPoints supplies the 3D polyline's vertices; an open one
                                    // becomes a LineString with the same coordinates.
                                    var coor = p.GetPoints().Select(x => new CoordinateZ(x.X, x.Y, x.Z)).ToArray();
                                    var feature = Conversion.GuardarPolilineaFeature(new LineString(coor), Proyectar, Origen, Destino);
                                    if (feature != null)
                                        Features.Add(feature);
                                    else
                                        continue;
                                }
                                else
                                {
                                    var coor = p.GetPoints().Select(x => new CoordinateZ(x.X, x.Y, x.Z)).ToArray();
                                    // The 3D vertex list is handed to LinearRing as GetPoints
                                    // returns it.
                                    var feature = Conversion.GuardarPoligonoFeature(new NetTopologySuite.Geometries.Polygon(new LinearRing(coor)), Proyectar, Origen, Destino);
                                    if (feature != null)
                                        Features.Add(feature);
                                    else
                                        continue;
                                }
                            }
                        }
                    }
                    // This list holds every feature collected, in the same order as ids minus the
                    // skipped entries.
                    return Features;
                }
                else
                {
                    return Features;
                }
            }
            catch (ArgumentException e)
            {
                // Any ArgumentException, including one from building a LinearRing, reports the
                // message on the command line and returns null, which discards the features
                // collected so far.
                Interaction.WriteLine("Geometria invalida: " + e.Message);
                return null;
            }
        }
        public static void FeaturesToFormulario(WritableLayer _targetLayer, bool Proyectar, FormularioGeografico Formulario)
        {
            // Rebuilds the form's three geometry lists from scratch on each call. With a null
            // layer the form is left untouched; otherwise its previous lists are replaced.
            var Puntos = new List<Punto>();
            var Polilineas = new List<Polilinea>();
            var Poligonos = new List<Poligono>();
            if (_targetLayer != null)
            {
                foreach (var f in _targetLayer.GetFeatures())
                {
                    // The geometry type is compared exactly, so only a geometry whose runtime type
                    // is exactly Mapsui's Point, LineString or Polygon is picked up.
                    if (f.Geometry.GetType() == typeof(Mapsui.Geometries.Point))
                    {
                        // Points for which CrearPunto returns null are dropped.
                        var P = Crear.CrearPunto(f, Proyectar, Formulario.Id);
                        if (P != null)
                            Puntos.Add(P);
                    }
                    else
                    if (f.Geometry.GetType() == typeof(Mapsui.Geometries.LineString))
                    {
                        // Only open LineStrings become polylines; a closed LineString adds nothing
                        // to any list.
                        if (!((Mapsui.Geometries.LineString)f.Geometry).IsClosed)
                        {
                            Polilineas.Add(Crear.CrearPolilinea(f, Proyectar, Formulario.Id));
                            // When the first PintarEtiquetas flag is set, each vertex of the
                            // polyline just added also becomes a Punto. A three-vertex line
                            // therefore adds one polyline and three points.
                            if (Formulario.PintarEtiquetas[0])
                                foreach (var v in Polilineas.Last().Vertices)
                                    Puntos.Add(Crear.CrearPunto(v, Proyectar, Formulario.Id));
                        }
                    }
                    else
                    if (f.Geometry.GetType() == typeof(Mapsui.Geometries.Polygon))
                    {
                        // Each polygon is added, and with the first PintarEtiquetas flag set its
                        // vertices are added as points too, in the same way as for polylines.
                        Poligonos.Add(Crear.CrearPoligono(f, Proyectar, Formulario.Id));
                        if (Formulario.PintarEtiquetas[0])
                            foreach (var v in Poligonos.Last().Vertices)
                                Puntos.Add(Crear.CrearPunto(v, Proyectar, Formulario.Id));
                    }
                }
                Formulario.Puntos = Puntos;
                Formulario.Polilineas = Polilineas;
                Formulario.Poligonos = Poligonos;
            }
        }
        public static void ActualizarFeaturesToFormulario(WritableLayer _targetLayer, bool Proyectar, FormularioGeografico Formulario)
        {
            // Same rebuild as FeaturesToFormulario, but vertices are never turned into extra
            // points, whatever PintarEtiquetas holds.
            var Puntos = new List<Punto>();
            var Polilineas = new List<Polilinea>();
            var Poligonos = new List<Poligono>();
            if (_targetLayer != null)
            {
                foreach (var f in _targetLayer.GetFeatures())
                {
                    if (f.Geometry.GetType() == typeof(Mapsui.Geometries.Point))
                    {
                        var P = Crear.CrearPunto(f, Proyectar, Formulario.Id);
                        if (P != null)
                            Puntos.Add(P);
                    }
                    else
                    if (f.Geometry.GetType() == typeof(Mapsui.Geometries.LineString))
                    {
                        // As in FeaturesToFormulario, a closed LineString adds nothing to any
                        // list.
                        if (!((Mapsui.Geometries.LineString)f.Geometry).IsClosed)
                        {
                            Polilineas.Add(Crear.CrearPolilinea(f, Proyectar, Formulario.Id));
                        }
                    }
                    else
                    if (f.Geometry.GetType() == typeof(Mapsui.Geometries.Polygon))
                    {
                        Poligonos.Add(Crear.CrearPoligono(f, Proyectar, Formulario.Id));
                    }
                }
                Formulario.Puntos = Puntos;
                Formulario.Polilineas = Polilineas;
                Formulario.Poligonos = Poligonos;
            }
        }
        public static List<Feature> LeerPuntosUTM(List<string> Textos, int Patron, int Zona, bool Hemisferio, bool Proyectar)
        {
            // Reads one point per text line. Empty strings are skipped. The rest are parsed by
            // ObtenerPuntoCadena and then ObtenerPuntoNet using Patron. The resulting point goes
            // from WGS84 UTM in the given zone and hemisphere to Web Mercator.
            var fts = new List<Feature>();
            foreach (string Texto in Textos)
            {
                try
                {
                    if (Texto != string.Empty)
                    {
                        // A line whose parsed geometry is null is passed over, and reading
                        // continues with the next line.
                        var geom = Conversion.ObtenerPuntoNet(Conversion.ObtenerPuntoCadena(Texto), Patron);
                        if (geom == null)
                            continue;
                        // The UTM system is built from Zona and Hemisferio for every line, so all
                        // lines in one call are read in the same zone and hemisphere.
                        var ft = Conversion.GuardarPuntoFeature(geom, Proyectar, ProjectedCoordinateSystem.WGS84_UTM(Zona, Hemisferio), Proyeccion.WebMercator());
                        if (ft != null)
                            fts.Add(ft);
                        else
                            break;
                    }
                }
                catch (Exception)
                {
                    
                }
            }
            return fts;
        }
        public static void CentrarSuperficie(VentanaGeografica Ventana)
        {
            // Takes the editor layer's envelope in Web Mercator and projects its two corners into
            // the Albers system. It then zooms the AutoCAD view to the box between them, with Z
            // set to 0.
            var env = Ventana.ObtenerEditorUC().ObtenertargetLayer().Envelope;
            var c1 = Proyeccion.ProyeccionA(new NetTopologySuite.Geometries.Point(env.Max.X, env.Max.Y), Proyeccion.WebMercator(), Proyeccion.ProyeccionAlbers());
            var c2 = Proyeccion.ProyeccionA(new NetTopologySuite.Geometries.Point(env.Min.X, env.Min.Y), Proyeccion.WebMercator(), Proyeccion.ProyeccionAlbers());
            var p1 = new Autodesk.AutoCAD.Geometry.Point3d(c1.Item1, c1.Item2, 0);
            var p2 = new Autodesk.AutoCAD.Geometry.Point3d(c2.Item1, c2.Item2, 0);
            // Extents3d takes the minimum corner first, so p2, the projected Min corner, goes
            // before p1.
            var ext = new Extents3d(p2, p1);
            Interaction.ZoomView(ext);
        }
        public static void CentrarGeometriasMapa(WritableLayer Capa, MapControl Mapa)
        {
            // An empty layer does nothing, leaving the map where it was.
            if (Capa.GetFeatures().Count() > 0)
            {
                var env = Capa.Envelope;
                // Each value is 20% of one envelope dimension. For an envelope 1000 wide and 500
                // high, p is 100 and l is 200, and both go to Grow to widen the view past the
                // features.
                var p = env.Height * 0.2;
                var l = env.Width * 0.2;
                Mapa.Navigator.NavigateTo(env.Grow(p, l));
                // RefreshGraphics redraws the control after NavigateTo has moved the view to the
                // grown envelope.
                Mapa.RefreshGraphics();
            }
        }
    }
}
