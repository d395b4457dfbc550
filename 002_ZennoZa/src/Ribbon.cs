/*
 * Builds the plugin's AutoCAD ribbon tab and fills it with command buttons. CreateRibbon creates
 * one tab titled by the Nombre constant and registers it on the ribbon. It then adds six panels,
 * each made of split buttons and plain buttons, in a fixed order. Every item pairs a display label
 * with a key string. For buttons the key is both the command passed on and the name of the PNG
 * icon that GetBitmapFromResource loads; split buttons use their key only for the icon. The
 * key-based private helpers turn that key into a Bitmap and defer to the Bitmap-taking overloads
 * inherited from GALDANEXCommon.Ribbon, but they handle icon failures differently.
 */
using Autodesk.AutoCAD.Runtime;
using Autodesk.Windows;
using GALDANEXCommon;
using System;
using System.Reflection;
using System.Drawing;

using Autodesk.AutoCAD.ApplicationServices;

namespace ZennoZa
{
    /// <summary>
    /// Calls in CreateRibbon pass two strings (optionally a bool and null) where the inherited
    /// overloads expect a Bitmap, so overload resolution picks the private key-based helpers below;
    /// only those helpers call the base versions.
    /// </summary>
    public class Ribbon : GALDANEXCommon.Ribbon
    {
        /// <summary>
        /// Tab title given to CreateTab. Inside CreateSplitButton a parameter with the same name
        /// hides this constant, so there Nombre means the icon key, not the tab title.
        /// </summary>
        private const string Nombre = "GALDANEX Presurizados";

        /// <summary>
        /// Each call creates a new RibbonTab object and adds it, with no lookup for one already
        /// present, so two calls put two tabs with this title on the ribbon.
        /// </summary>
        public static void CreateRibbon(bool Active = false, bool UsarCurso = false)
        {
            RibbonTab Tab = CreateTab(Nombre);
            // The tab is registered before any panel is built, so if a later step throws out of
            // this method, the tab stays on the ribbon holding only the panels added so far.
            RibbonControl.Tabs.Add(Tab);
            // With the default false the tab is only added; true makes it the selected tab right
            // away.
            Tab.IsActive = Active;

            #region Sistema

            // This first panel gets an empty title, so the Redes split button is the only visible
            // label for it.
            RibbonPanel Sistemas = CreatePanel("");
            {
                // The split-button icon key HTPSP_SISTEMA has no try/catch around it; a missing
                // PNG throws out of CreateRibbon instead of being reported and skipped like a
                // button.
                var Menu = CreateSplitButton(@"Redes", "HTPSP_SISTEMA");

                #region Menu

                // These six items rely on CreateButton's defaults (Habilitado true, no tooltip),
                // which is the same as the explicit true, null written in the later menus.
                Menu.Items.Add(
                    CreateButton(
                        @"Trazo",
                        "HTPSP_SISTEMA_TRAZAR"
                    )
                );

                Menu.Items.Add(
                    CreateButton(
                        @"Reconocer",
                        "HTPSP_SISTEMA_RECONOCER"
                    )
                );

                Menu.Items.Add(
                    CreateButton(
                        @"Editar",
                        "HTPSP_SISTEMA_EDITAR"
                    )
                );

                Menu.Items.Add(
                    CreateButton(
                        @"Eliminar",
                        "HTPSP_SISTEMA_ELIMINAR"
                    )
                );

                Menu.Items.Add(
                    CreateButton(
                        @"Configurar Parámetros",
                        "HTPSP_SISTEMA_CONFIGURAR"
                    )
                );

                Menu.Items.Add(
                    CreateButton(
                        @"Exportar",
                        "HTPSP_SISTEMA_EXPORTAR"
                    )
                );

                #endregion

                // The menu is attached to the panel only after all its items are in place; items
                // show in the order they were added.
                Sistemas.Source.Items.Add(Menu);
            }

            // The order of the Tab.Panels.Add calls sets the panel order on the tab: Sistemas,
            // Elementos, Calcular, ajustes, Tablas, then Contacto.
            Tab.Panels.Add(Sistemas);

            #endregion

            #region Elementos

            // This panel holds six split buttons. Each one is built in its own brace block so
            // every block can declare its own local named Menu without a name clash.
            RibbonPanel Elementos = CreatePanel(@"Elementos Hidraulicos");
            {
                var Menu = CreateSplitButton(@"Conexiones", "HTPSP_CONEXION");

                #region Menu
                
                // The true flag and null tooltip are forwarded unchanged to the base CreateButton
                // along with the command string HTPSP_CONEXION_RASANTE_INDICAR, which must also
                // exist as an icon resource.
                Menu.Items.Add(
                    CreateButton(
                        "Indicar Rasante", 
                        "HTPSP_CONEXION_RASANTE_INDICAR", 
                        true, 
                        null
                    )
                );

                Menu.Items.Add(
                    CreateButton(
                        "Calcular Rasante", 
                        "HTPSP_CONEXION_RASANTE_CALCULAR",
                        true, 
                        null
                    )
                );

                // The Numerar label is wired to the _NUMERACION_INICIALIZAR command, and the next
                // item's Renumerar label to _NUMERACION_EDITAR.
                Menu.Items.Add(
                    CreateButton(
                        "Numerar Conexiones", 
                        "HTPSP_CONEXION_NUMERACION_INICIALIZAR", 
                        true, 
                        null
                    )
                );

                Menu.Items.Add(
                    CreateButton(
                        "Renumerar Conexiones", 
                        "HTPSP_CONEXION_NUMERACION_EDITAR",
                        true, 
                        null
                    )
                );

                Menu.Items.Add(
                    CreateButton(
                        "Configurar Parámetros",
                        "HTPSP_CONEXION_CONFIGURAR",
                        true,
                        null
                    )
                );

                Menu.Items.Add(
                    CreateButton(
                        "Coeficiente de Emisor",
                        "HTPSP_CONEXION_COEFICIENTE_EMISOR",
                        true,
                        null
                    )
                );

                Menu.Items.Add(
                    CreateButton(
                        "Indicar Demanda",
                        "HTPSP_CONEXION_DEMANDA",
                        true,
                        null
                    )
                );

                // Every command string here shares the HTPSP_CONEXION_ prefix; renaming one means
                // renaming its embedded PNG as well, or the button turns into a null item.
                Menu.Items.Add(
                    CreateButton(
                        @"Insertar conexion", 
                        "HTPSP_CONEXION_INSERTAR",
                        true, 
                        null
                    )
                );

                Menu.Items.Add(
                    CreateButton(
                        @"Convertir", 
                        "HTPSP_CONEXION_CONVERTIR",
                        true, 
                        null
                    )
                );

                Menu.Items.Add(
                    CreateButton(
                        @"Localizar", 
                        "HTPSP_CONEXION_LOCALIZAR",
                        true, 
                        null
                    )
                );

                Menu.Items.Add(
                    CreateButton(
                        @"Eliminar", 
                        "HTPSP_CONEXION_ELIMINAR",
                        true, 
                        null
                    )
                );
                #endregion

                // Conexiones is the first split button of the Elementos panel; the blocks that
                // follow add theirs after it in source order.
                Elementos.Source.Items.Add(Menu);
            }
            {
                // The Tuberias menu uses the same key-naming scheme with the HTPSP_TUBERIA prefix.
                var Menu = CreateSplitButton(@"Tuberias", "HTPSP_TUBERIA");

                #region Menu

                Menu.Items.Add(
                    CreateButton(
                        @"Editar Numeración", 
                        "HTPSP_TUBERIA_NUMERACION_EDITAR",
                        true, 
                        null
                    )
                );

                // The Renumerar label in this menu sits on _NUMERACION_INICIALIZAR, while the
                // Conexiones menu puts its Renumerar label on _NUMERACION_EDITAR. The command
                // string alone decides what the item runs.
                Menu.Items.Add(
                    CreateButton(
                        @"Renumerar Tuberias", 
                        "HTPSP_TUBERIA_NUMERACION_INICIALIZAR",
                        true, 
                        null
                    )
                );

                Menu.Items.Add(
                    CreateButton(
                        @"Configurar Parámetros", 
                        "HTPSP_TUBERIA_CONFIGURAR", 
                        true, 
                        null
                    )
                );

                Menu.Items.Add(
                    CreateButton(
                        @"Insertar", 
                        "HTPSP_TUBERIA_INSERTAR",
                        true, 
                        null
                    )
                );

                Menu.Items.Add(
                    CreateButton(
                        @"Longitud", 
                        "HTPSP_TUBERIA_LONGITUD",
                        true, 
                        null
                    )
                );

                Menu.Items.Add(
                    CreateButton(
                        @"Localizar", 
                        "HTPSP_TUBERIA_LOCALIZAR",
                        true, 
                        null
                    )
                );

                Menu.Items.Add(
                    CreateButton(
                        @"Convertir", 
                        "HTPSP_TUBERIA_CONVERTIR",
                        true, 
                        null
                    )
                );

                Menu.Items.Add(
                    CreateButton(
                        @"Eliminar", 
                        "HTPSP_TUBERIA_ELIMINAR",
                        true, 
                        null
                    )
                );

                #endregion

                Elementos.Source.Items.Add(Menu);
            }
            {
                // Embalses and Deposito below build the same four items (insert, configure,
                // convert, delete) under their own key prefixes.
                var Menu = CreateSplitButton(@"Embalses", "HTPSP_EMBALSE");

                #region Menu

                Menu.Items.Add(
                    CreateButton(
                        @"Insertar Embalse", 
                        "HTPSP_EMBALSE_INSERTAR",
                        true, 
                        null
                    )
                );

                Menu.Items.Add(
                    CreateButton(
                        @"Configurar", 
                        "HTPSP_EMBALSE_CONFIGURAR",
                        true, 
                        null
                    )
                );

                Menu.Items.Add(
                    CreateButton(
                        @"Convertir", 
                        "HTPSP_EMBALSE_CONVERTIR",
                        true, 
                        null
                    )
                );

                Menu.Items.Add(
                    CreateButton(
                        @"Eliminar", 
                        "HTPSP_EMBALSE_ELIMINAR",
                        true, 
                        null
                    )
                );

                #endregion

                Elementos.Source.Items.Add(Menu);
            }
            {
                var Menu = CreateSplitButton(@"Deposito", "HTPSP_DEPOSITO");

                #region Menu

                Menu.Items.Add(
                    CreateButton(
                        @"Insertar Deposito", 
                        "HTPSP_DEPOSITO_INSERTAR",
                        true, 
                        null
                    )
                );

                Menu.Items.Add(
                    CreateButton(
                        @"Configurar", 
                        "HTPSP_DEPOSITO_CONFIGURAR",
                        true, 
                        null
                    )
                );

                Menu.Items.Add(
                    CreateButton(
                        @"Convertir", 
                        "HTPSP_DEPOSITO_CONVERTIR",
                        true, 
                        null
                    )
                );

                Menu.Items.Add(
                    CreateButton(
                        @"Eliminar", 
                        "HTPSP_DEPOSITO_ELIMINAR",
                        true, 
                        null
                    )
                );

                #endregion

                Elementos.Source.Items.Add(Menu);
            }
            {
                // Valvulas and Bombas share one layout, labelled Configuración General, with keys
                // ending in _CONFIGURAR.
                var Menu = CreateSplitButton(@"Valvulas", "HTPSP_VALVULA");

                #region Menu

                Menu.Items.Add(
                    CreateButton(
                        @"Insertar", 
                        "HTPSP_VALVULA_INSERTAR",
                        true, 
                        null
                    )
                );

                Menu.Items.Add(
                    CreateButton(
                        @"Configuración General", 
                        "HTPSP_VALVULA_CONFIGURAR",
                        true, 
                        null
                    )
                );

                Menu.Items.Add(
                    CreateButton(
                        @"Convertir", 
                        "HTPSP_VALVULA_CONVERTIR",
                        true, 
                        null
                    )
                );

                Menu.Items.Add(
                    CreateButton(
                        @"Eliminar", 
                        "HTPSP_VALVULA_ELIMINAR",
                        true, 
                        null
                    )
                );

                #endregion

                Elementos.Source.Items.Add(Menu);
            }
            {
                var Menu = CreateSplitButton(@"Bombas", "HTPSP_BOMBA");

                #region Menu

                Menu.Items.Add(
                    CreateButton(
                        @"Insertar", 
                        "HTPSP_BOMBA_INSERTAR",
                        true, 
                        null
                    )
                );

                Menu.Items.Add(
                    CreateButton(
                        @"Configuración General", 
                        "HTPSP_BOMBA_CONFIGURAR",
                        true, 
                        null
                    )
                );

                Menu.Items.Add(
                    CreateButton(
                        @"Convertir", 
                        "HTPSP_BOMBA_CONVERTIR",
                        true, 
                        null
                    )
                );

                Menu.Items.Add(
                    CreateButton(
                        @"Eliminar", 
                        "HTPSP_BOMBA_ELIMINAR",
                        true, 
                        null
                    )
                );

                #endregion

                Elementos.Source.Items.Add(Menu);
            }

            // Elementos is added second, after all six of its split buttons are attached.
            Tab.Panels.Add(Elementos);

            #endregion

            #region Cálculo

            // This panel holds two plain buttons directly rather than a split button, so each
            // command sits on the panel as its own item.
            RibbonPanel Calcular = CreatePanel("Cálculo Hidráulico");
            {
                // The \n inside the label puts a line break in the button text; the key
                // HTPSP_CALCULAR still has to match a PNG.
                Calcular.Source.Items.Add(
                    CreateButton(
                        "Cálculo\nHidráulico", 
                        "HTPSP_CALCULAR", 
                        true, 
                        null
                    )
                );
            }
            {
                Calcular.Source.Items.Add(
                    CreateButton(
                        "Revisión", 
                        "HTPSP_REVISION", 
                        true, 
                        null
                    )
                );
            }

            Tab.Panels.Add(Calcular);

            #endregion

            #region Ajustes

            // The local is lower-case ajustes, unlike the other panel variables, but it works the
            // same way.
            RibbonPanel ajustes = CreatePanel("Ajustes de Sistema");
            {
                var Menu = CreateSplitButton("Perfil Hidraulico", "HTPSP_PERFILHIDRAULICO");

                #region Menu

                // All three Perfil Hidraulico items pass false as Habilitado; that flag is
                // forwarded to the base helper as is.
                Menu.Items.Add(
                    CreateButton(
                        "Generar", 
                        "HTPSP_PERFILHIDRAULICO_GENERAR",
                        false,
                        null
                    )
                );

                Menu.Items.Add(
                    CreateButton(
                        "Editar", 
                        "HTPSP_PERFILHIDRAULICO_EDITAR",
                        false,
                        null
                    )
                );

                Menu.Items.Add(
                    CreateButton(
                        "Eliminar", 
                        "HTPSP_PERFILHIDRAULICO_ELIMINAR",
                        false,
                        null
                    )
                );

                #endregion

                ajustes.Source.Items.Add(Menu);
            }
            {
                // Both Geometria items act on connections, and their keys carry the
                // HTPSP_GEOMETRIA_CONEXION_ prefix.
                var Menu = CreateSplitButton("Geometria","HTPSP_GEOMETRIA");

                #region Menu

                Menu.Items.Add(
                    CreateButton(
                        "Conexion Interior", 
                        "HTPSP_GEOMETRIA_CONEXION_INSERTAR_INTERIOR",
                        true, 
                        null
                    )
                );

                Menu.Items.Add(
                    CreateButton(
                        "Mover Conexión", 
                        "HTPSP_GEOMETRIA_CONEXION_MOVER",
                        true, 
                        null
                    )
                );

                #endregion

                ajustes.Source.Items.Add(Menu);
            }
            {
                // The Herramientas menu adds two items, both passing true.
                var Menu = CreateSplitButton("Herramientas", "HTPSP_HERRAMIENTAS");

                #region Menu

                Menu.Items.Add(
                    CreateButton(
                        "Insertar Detalles", 
                        "HTPSP_HERRAMIENTAS_INSERTARDETALLES",
                        true,
                        null
                    )
                );

                Menu.Items.Add(
                    CreateButton(
                        "Población", 
                        "HTPSP_HERRAMIENTAS_POBLACION",
                        true,
                        null
                    )
                );

                #endregion

                ajustes.Source.Items.Add(Menu);
            }

            Tab.Panels.Add(ajustes);

            #endregion

            #region Datos

            // The panel and its only split button are both titled Datos; the panel title comes
            // from CreatePanel and the button label from CreateSplitButton.
            RibbonPanel Tablas = CreatePanel("Datos");
            {
                var Menu = CreateSplitButton("Datos", "HTPSP_DATOS");

                #region Menu

                Menu.Items.Add(
                    CreateButton(
                        "Patrones", 
                        "HTPSP_DATOS_PATRON",
                        true, 
                        null
                    )
                );

                Menu.Items.Add(
                    CreateButton(
                        "Curvas", 
                        "HTPSP_DATOS_CURVA",
                        true, 
                        null
                    )
                );

                // Controles is the one item in this menu that passes false, while Patrones and
                // Curvas pass true.
                Menu.Items.Add(
                    CreateButton(
                        "Controles",
                        "HTPSP_DATOS_CONTROLES",
                        false,
                        null
                    )
                );

                #endregion

                Tablas.Source.Items.Add(Menu);
            }

            Tab.Panels.Add(Tablas);

            #endregion

            // Contacto is built like Calcular, with plain buttons added straight to the panel's
            // Source.Items.
            RibbonPanel Contacto = CreatePanel("Contacto");
            {
                // Cotizar passes false as Habilitado; Contáctanos below passes true and is wired
                // to HTPSP_ACERCA_DE, a key that does not match its label.
                Contacto.Source.Items.Add(
                    CreateButton(
                        "Cotizar", 
                        "HTPSP_COTIZAR",
                        false,
                        null
                    )
                );
            }
            {
                Contacto.Source.Items.Add(
                    CreateButton(
                        "Contáctanos", 
                        "HTPSP_ACERCA_DE", 
                        true, 
                        null
                    )
                );
            }

            // Adding the last panel ends the method; the tab is not returned, so a caller reaches
            // it only through the ribbon's tab collection.
            Tab.Panels.Add(Contacto);
        }

        private static Bitmap GetBitmapFromResource(string Name)
        {
            // Images are embedded resources named "ZennoZa.Ribbon.Imagenes.<Name>.png", so every
            // split-button name and command string must have a matching PNG with exactly that
            // name. If the resource is missing, GetManifestResourceStream returns null and the
            // Bitmap constructor throws instead of returning an empty image.
            return new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("ZennoZa.Ribbon.Imagenes." + Name + ".png"));
        }

        /// <summary>
        /// Takes an icon key, loads its Bitmap, and defers to the base (string, Bitmap) overload.
        /// With no try/catch here, a missing or unreadable resource throws straight to the caller
        /// of CreateRibbon.
        /// </summary>
        private static RibbonSplitButton CreateSplitButton(string Texto, string Nombre)
        {
            var button = CreateSplitButton(Texto, GetBitmapFromResource(Nombre));

            return button;
        }

        /// <summary>
        /// Comando does double duty: it names the icon resource and is passed to the base helper as
        /// the button's command. Any exception from the icon load or the base call ends in the
        /// catch below.
        /// </summary>
        private static RibbonButton CreateButton(string Texto, string Comando, bool Habilitado = true, RibbonToolTip ToolTip = null)
        {
            try
            {
                return CreateButton(Texto, GetBitmapFromResource(Comando), Comando, Habilitado, ToolTip);
            }
            catch (System.Exception e)
            {
                // Here Elementos resolves to the Elementos.EElemento type path, not to the panel
                // local of CreateRibbon, which is out of scope in this method. The command string
                // goes along to identify the failing button.
                Elementos.EElemento.VerError(e, Comando);
                // Returning null instead of rethrowing lets CreateRibbon keep building. The null
                // is still passed to Items.Add by the caller, unchecked.
                return null;
            }
        }
    }
}
