/*
 * Registers the AutoCAD commands that build and maintain surfaces and the layers derived from
 * them: geometry import, export, extension, editing, deletion and elevations, then triangulations
 * built from a surface's points, then contour lines built from a triangulation. Most commands
 * resolve their target from a picked entity through the shared FuncionesSuperficie field. The
 * triangulation, contour, drawing and elevation helpers all receive that same instance. Dialog
 * commands follow a fixed order: show the modal VentanaPrincipal, refill its form only when it
 * returns true, then read the form and create or update drawing objects. Wait-cursor commands
 * restore the default cursor in a finally block.
 */
using Autodesk.AutoCAD.ApplicationServices.Core;

using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using Dreambuild.AutoCAD;
using GALDANEXCommon;
using MileLio.BaseDatos;
using MileLio.Topografia;
using MileLio.Topografia.Geometrias;
using TorraRix;
using TorraRix.Geometrias;
using NortaVia.VentanasPrincipales;
using ProjNet.CoordinateSystems;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using Application = Autodesk.AutoCAD.ApplicationServices.Core.Application;
using WindowsForms = System.Windows.Forms;
using static NortaVia.Validaciones;
namespace NortaVia.Comandos
{
    /// <summary>
    /// The command methods are instance methods, so AutoCAD creates an instance of this class per
    /// document when one of its commands first runs there; the field below therefore lives per
    /// document, not per call.
    /// </summary>
    public class SuperficieComandos
    {
        /// <summary>
        /// Shared surface helper for every command here; it is also handed to
        /// FuncionesTriangulacion, FuncionesCurvasNivel, FuncionesDibujo and Acceso, so they all
        /// work through the same instance.
        /// </summary>
        FuncionesSuperficie FuncionesSuperficie = new FuncionesSuperficie();
        /// <summary>
        /// Creates a new surface from either a file or drawing entities. In the Dibujo branch,
        /// Proyectar first asks for a UTM zone and Mantener skips it. Each path ends with
        /// RellenarFormulario and CrearSuperficie once the main window is accepted.
        /// </summary>
        [CommandMethod("HTPT_SUPERFICIE_GEOMETRIAS_IMPORTAR")]
        public void ImportarGeometrias()
        {
            // The check runs before any prompt, so nothing is asked of the user if it stops the
            // command.
            ComprobacionGALDANEX();

            // The branches below compare against index 0 and 1 of these lists, so reordering them
            // swaps the branches; index 0 is also the default keyword passed to GetKeywords.
            List<string> keywordsArchivo = new List<string>() { "Archivo", "Dibujo" },
                keywordsElementos = new List<string>() { "Proyectar", "Mantener" };

            // The cursor is set before the try so the finally block always has a cursor to
            // restore, including when a prompt is cancelled.
            WindowsForms.Cursor.Current = WindowsForms.Cursors.WaitCursor;
            try
            {

                // A null keyword means the prompt was cancelled, and the command ends without
                // doing anything.
                string keyword = Interaction.GetKeywords("\nSelecciona una opción", keywordsArchivo.ToArray(), 0);

                if (keyword != null)
                {
                    // Existing surface names are read once here; the Dibujo branches pass this
                    // list to GuardarGeometriasTXT but build their windows from a fresh
                    // ObtenerSuperficies call.
                    List<string> Nombres = FuncionesSuperficie.ObtenerSuperficies();

                    if (keyword.Equals(keywordsArchivo[0]))
                    {//Archivo
                        // The null second argument means no existing form is loaded;
                        // EditarGeometrias passes the surface's current form in this position
                        // instead.
                        VentanaPrincipal ventana = VentanaPrincipal.VentanaPrincipalSuperficie(Nombres,null);
                        // ShowModalWindow returns a nullable bool, and the ?? false treats a null
                        // result the same as a cancelled dialog, so nothing is created.
                        if (Application.ShowModalWindow(Application.MainWindow.Handle, ventana) ?? false)
                        {
                            // The form must be refilled from the window before
                            // ObtenerFormularioGeografico is read; otherwise CrearSuperficie would
                            // receive a form without the user's entries.
                            ventana.RellenarFormulario(true);
                            FuncionesSuperficie.CrearSuperficie(ventana.ObtenerFormularioGeografico());
                        }

                    }
                    else if (keyword.Equals(keywordsArchivo[1]))
                    {//Dibujo

                        // The second prompt picks how selected drawing coordinates are treated,
                        // defaulting to Proyectar at index 0.
                        string keyword1 = Interaction.GetKeywords("\nSelecciona una opción", keywordsElementos.ToArray(), 0);
                        if (keyword1 != null)
                        {
                            if (keyword1.Equals(keywordsElementos[0]))
                            {//Proyectar
                                // An empty selection skips the whole branch, so no window is
                                // opened.
                                ObjectId[] ids = Interaction.GetSelection("\nSelecciona un grupo de elementos para agregar");
                                if (ids.Length != 0)
                                {
                                    // The UTM window is asked for first; if it is cancelled, the
                                    // main window is never built.
                                    VentanasPrincipales.VentanaUTM ventana2 = new VentanasPrincipales.VentanaUTM();
                                    if (Application.ShowModalWindow(Application.MainWindow.Handle, ventana2) ?? false)
                                    {
                                        // The wait cursor is set again after the UTM dialog
                                        // closes, before the geometry transfer and the second
                                        // window.
                                        WindowsForms.Cursor.Current = WindowsForms.Cursors.WaitCursor;
                                        VentanaPrincipal ventana = VentanaPrincipal.VentanaPrincipalSuperficie(FuncionesSuperficie.ObtenerSuperficies(),null);
                                        // GuardarGeometriasTXT runs on the window's geographic
                                        // view before that window is shown, receiving the selected
                                        // ids and the UTM window; the Mantener branch passes null
                                        // in the last position.
                                        FuncionesFormulario.GuardarGeometriasTXT(Nombres, ids, true, ventana.ObtenerVentanaGeografica(), ventana2);
                                        if (Application.ShowModalWindow(Application.MainWindow.Handle, ventana) ?? false)
                                        {
                                            // Proyectar refills with true, while Mantener below
                                            // passes false, so the two drawing paths fill the form
                                            // differently.
                                            ventana.RellenarFormulario(true);
                                            FuncionesSuperficie.CrearSuperficie(ventana.ObtenerFormularioGeografico());
                                        }
                                    }

                                }
                            }
                            else if (keyword1.Equals(keywordsElementos[1]))
                            {//Mantener
                                // Same selection step as Proyectar; an empty result ends the
                                // branch silently.
                                ObjectId[] ids = Interaction.GetSelection("\nSelecciona un grupo de elementos para agregar");
                                if (ids.Length != 0)
                                {
                                    WindowsForms.Cursor.Current = WindowsForms.Cursors.WaitCursor;
                                    VentanaPrincipal ventana = VentanaPrincipal.VentanaPrincipalSuperficie(FuncionesSuperficie.ObtenerSuperficies(),null);
                                    // Passing null instead of a UTM window is the only difference
                                    // in this call from the Proyectar branch.
                                    FuncionesFormulario.GuardarGeometriasTXT(Nombres, ids, true, ventana.ObtenerVentanaGeografica(), null);
                                    if (Application.ShowModalWindow(Application.MainWindow.Handle, ventana) ?? false)
                                    {
                                        // false here is the counterpart of the true used by the
                                        // Archivo and Proyectar paths.
                                        ventana.RellenarFormulario(false);
                                        FuncionesSuperficie.CrearSuperficie(ventana.ObtenerFormularioGeografico());
                                    }
                                }

                            }
                        }



                    }
                }

            }
            finally
            {
                // Runs on every exit path, including cancelled prompts and exceptions, so the wait
                // cursor is never left behind.
                WindowsForms.Cursor.Current = WindowsForms.Cursors.Default;
            }



        }
        [CommandMethod("HTPT_SUPERFICIE_GEOMETRIAS_EXPORTAR")]
        public void ExportarGeometrias()
        {
            ComprobacionGALDANEX();

            // The first list chooses the format and the second the scope; both are compared by
            // index below.
            List<string> keywordsArchivo = new List<string>() { "CSV", "KML" }, keywordsElementos = new List<string>() { "Todo", "Elementos" };
            string keyword = Interaction.GetKeywords("\nSelecciona una opción", keywordsArchivo.ToArray(), 0);
            if (keyword != null)
            {
                if (keyword.Equals(keywordsArchivo[0]))
                {//CSV
                    // The same keyword variable is reused, so from here on it holds the scope
                    // choice, not the format.
                    keyword = Interaction.GetKeywords("\nSelecciona una opción", keywordsElementos.ToArray(), 0);
                    if (keyword != null)
                    {
                        if (keyword.Equals(keywordsElementos[0]))
                        {//Todo
                            // The picked entity is only used to find the surface that owns it;
                            // what gets exported comes from the surface.
                            ObjectId ObjetoBuscar = Interaction.GetEntity("\nSelecciona un elemento de la superficie");
                            // A null result means the entity belongs to no known surface, which is
                            // reported instead of exporting.
                            Superficie Superficie = FuncionesSuperficie.ObtenerSuperficie(ObjetoBuscar);
                            if (Superficie != null)
                            {
                                // CrearCSV returns a success flag, which is turned into one of two
                                // console messages.
                                if (Archivo.CrearCSV(Superficie.Nombre, Superficie.FormularioGeografico.Puntos, Superficie.FormularioGeografico.Polilineas, Superficie.FormularioGeografico.Poligonos))
                                    Interaction.WriteLine("Se ha creado el archivo con exito");
                                else
                                    Interaction.WriteLine("No se pudo crear el archivo");
                            }
                            else Interaction.WriteLine("No se pudo encontrar la superficie");


                        }
                        else if (keyword.Equals(keywordsElementos[1]))
                        {//Elementos
                            ObjectId ObjetoBuscar = Interaction.GetEntity("\nSelecciona un elemento de la superficie");


                            Superficie Superficie = FuncionesSuperficie.ObtenerSuperficie(ObjetoBuscar);
                            if (Superficie != null)
                            {
                                // The selection is made after the surface is known, and an empty
                                // or null result exports nothing and prints no message.
                                ObjectId[] ids = Interaction.GetSelection("Selecciona los elementos a exportar");
                                if (ids != null && ids.Length != 0)
                                {
                                    // The final false selects CSV output; the KML branch below
                                    // makes the same call with true.
                                    if (FuncionesSuperficie.ExportarElementos(ids, Superficie.Id, false))
                                        Interaction.WriteLine("Se ha creado el archivo con exito");
                                    else
                                        Interaction.WriteLine("No se pudo crear el archivo");
                                }


                            }
                            else Interaction.WriteLine("No se pudo encontrar la superficie");

                        }
                    }
                }
                else if (keyword.Equals(keywordsArchivo[1]))
                {//KML
                    // Same scope prompt as the CSV branch, reusing the keyword variable again.
                    keyword = Interaction.GetKeywords("\nSelecciona una opción", keywordsElementos.ToArray(), 0);

                    if (keyword != null)
                    {
                        if (keyword.Equals(keywordsElementos[0]))
                        {//Todo
                            ObjectId ObjetoBuscar = Interaction.GetEntity("\nSelecciona un elemento de la superficie");
                            Superficie Superficie = FuncionesSuperficie.ObtenerSuperficie(ObjetoBuscar);
                            if (Superficie != null)
                            {
                                // Same arguments as CrearCSV, taken from the surface's stored
                                // form, only the output format differs.
                                if (Archivo.CrearKML(Superficie.Nombre, Superficie.FormularioGeografico.Puntos, Superficie.FormularioGeografico.Polilineas, Superficie.FormularioGeografico.Poligonos))
                                    Interaction.WriteLine("Se ha creado el archivo con exito");
                                else
                                    Interaction.WriteLine("No se pudo crear el archivo");
                            }
                            else Interaction.WriteLine("No se pudo encontrar la superficie");


                        }
                        else if (keyword.Equals(keywordsElementos[1]))
                        {//Elementos
                            // This pick resolves the owning surface before the entities to export
                            // are selected.
                            ObjectId ObjetoBuscar = Interaction.GetEntity("\nSelecciona un elemento de la superficie");


                            Superficie Superficie = FuncionesSuperficie.ObtenerSuperficie(ObjetoBuscar);
                            if (Superficie != null)
                            {

                                // Null or empty selections end the branch without writing
                                // anything.
                                ObjectId[] ids = Interaction.GetSelection("Selecciona los elementos a exportar");
                                if (ids != null && ids.Length != 0)
                                {

                                    // true selects KML output in ExportarElementos, mirroring the
                                    // false used for CSV.
                                    if (FuncionesSuperficie.ExportarElementos(ids, Superficie.Id, true))
                                        Interaction.WriteLine("Se ha creado el archivo con exito");
                                    else
                                        Interaction.WriteLine("No se pudo crear el archivo");
                                }

                            }
                            else Interaction.WriteLine("No se pudo encontrar la superficie");

                        }

                    }

                }




            }


        }
        /// <summary>
        /// Adds more drawing entities to an existing surface. Proyectar reprojects them through a
        /// WGS84 UTM coordinate system and an Albers projection; Mantener passes null for both so
        /// the coordinates are taken as they are.
        /// </summary>
        [CommandMethod("HTPT_SUPERFICIE_GEOMETRIAS_AMPLIAR")]
        public void AmpliarGeometrias()
        {
            // Runs before the surface pick, so a failed check stops the command before any prompt.
            ComprobacionGALDANEX();

            // Compared by index below: 0 is Proyectar, 1 is Mantener.
            List<string> keywordsElementos = new List<string>() { "Proyectar", "Mantener" };
            // The picked entity identifies the surface that receives the new geometries.
            ObjectId ObjetoBuscar = Interaction.GetEntity("\nSelecciona un elemento de la superficie");


            // Without a surface, the selection is never asked for and a message is printed
            // instead.
            Superficie Superficie = FuncionesSuperficie.ObtenerSuperficie(ObjetoBuscar);
            if (Superficie != null)
            {
               // Only null is rejected here; an empty array still goes on to the keyword prompt
               // and to AgregarNuevasGeometrias.
               ObjectId[] ids = Interaction.GetSelection("Selecciona los elementos a agregar");
                if (ids != null )
                {
                    string keyword = Interaction.GetKeywords("\nSelecciona una opción", keywordsElementos.ToArray(), 0);
                    if (keyword != null)
                    {
                        if (keyword.Equals(keywordsElementos[0]))
                        {
                            // This window is built with false, unlike the parameterless VentanaUTM
                            // used by the import command.
                            VentanaUTM ventana = new VentanaUTM(false);
                            if (Application.ShowModalWindow(Application.MainWindow.Handle, ventana) ?? false)
                            {
                                // ProjNet's WGS84_UTM builds the projected system from the zone
                                // number and a north-hemisphere flag, so ObtenerZona and
                                // ObtenerHemisferio supply those two values from the accepted
                                // window.
                                FuncionesDibujo.AgregarNuevasGeometrias(ids, Superficie, true,FuncionesSuperficie, ProjectedCoordinateSystem.WGS84_UTM(ventana.ObtenerZona(), ventana.ObtenerHemisferio()), Proyeccion.ProyeccionAlbers());
                            }
                        }
                        else if (keyword.Equals(keywordsElementos[1]))
                        {

                            // Both projection arguments are null, so the selected entities are
                            // added without any coordinate transformation being supplied.
                            FuncionesDibujo.AgregarNuevasGeometrias(ids, Superficie, true,FuncionesSuperficie,null,null);

                        }
                    }
                }

            }
            else Interaction.WriteLine("No se pudo encontrar la superficie");



        }
        /// <summary>
        /// Edits an existing surface through the main window loaded with its current form. After
        /// the window is accepted, the drawn geometries are removed, the form is refilled from the
        /// window and the surface is rewritten from it.
        /// </summary>
        [CommandMethod("HTPT_SUPERFICIE_GEOMETRIAS_EDITAR")]
        public void EditarGeometrias()
        {
            ComprobacionGALDANEX();

            // Any entity of the surface can be picked; ObtenerSuperficie maps it to its owner.
            ObjectId ObjetoBuscar = Interaction.GetEntity("\nSelecciona un elemento");


            Superficie Superficie = FuncionesSuperficie.ObtenerSuperficie(ObjetoBuscar);
            if (Superficie != null)
            {

                // The wait cursor and its try/finally only cover the case where a surface was
                // found.
                WindowsForms.Cursor.Current = WindowsForms.Cursors.WaitCursor;
                try
                {


                    // Passing the surface's current form, instead of null, opens the window in
                    // edit mode with the existing data.
                    VentanaPrincipal ventana = VentanaPrincipal.VentanaPrincipalSuperficie(FuncionesSuperficie.ObtenerSuperficies(), Superficie.FormularioGeografico);
                    if (Application.ShowModalWindow(Application.MainWindow.Handle, ventana) ?? false)
                    {
                        // Old geometries are removed before the form is refilled, then
                        // ActualizarSuperficie redraws from the refilled form; the triangulation
                        // and contour Rehacer branches follow the same three-step order.
                        FuncionesSuperficie.EliminarGeometrias(Superficie.FormularioGeografico);
                        ventana.ActualizarRellenoFormulario(true);
                        FuncionesSuperficie.ActualizarSuperficie(Superficie);

                    }
                }
                finally
                {
                    // Restores the cursor whether or not the window was accepted.
                    WindowsForms.Cursor.Current = WindowsForms.Cursors.Default;
                }
            }
            else
            {
                // Reported when the picked entity is not part of any surface.
                Interaction.WriteLine("No se pudo encontrar la superficie");
            }

        }
        [CommandMethod("HTPT_SUPERFICIE_GEOMETRIAS_ELIMINAR")]
        public void EliminarGeometrias()
        {
            ComprobacionGALDANEX();

            // Index 0 removes everything and index 1 removes a selection; the order matters for
            // the comparisons below.
            List<string> keywordsElementos = new List<string>() { "Todo", "Elementos" };
            string keyword = Interaction.GetKeywords("\nSelecciona una opción", keywordsElementos.ToArray(), 0);
            if (keyword != null)
            {
                if (keyword.Equals(keywordsElementos[0]))
                {//Todo
                    

                    // The picked geometry only identifies which surface to delete.
                    ObjectId ObjetoBuscar = Interaction.GetEntity("\nSelecciona una geometría");


                    Superficie Superficie = FuncionesSuperficie.ObtenerSuperficie(ObjetoBuscar);
                    if (Superficie != null)
                        FuncionesSuperficie.EliminarSuperficie(Superficie.FormularioGeografico);
                  
                }
                else if (keyword.Equals(keywordsElementos[1]))
                {//Elementos

                    ObjectId ObjetoBuscar = Interaction.GetEntity("\nSelecciona una geometría");


                    Superficie Superficie = FuncionesSuperficie.ObtenerSuperficie(ObjetoBuscar);
                    if (Superficie != null)
                    {
                        // The selection is asked for only once the owning surface is known.
                        ObjectId[] ids =
                           Interaction.GetSelection("\nSelecciona un grupo de elementos a eliminar");
                        if (ids.Length != 0)
                        {
                            // The surface id is passed with the ids so the deletion is bound to
                            // that surface.
                            FuncionesSuperficie.EliminarElementos(ids, Superficie.Id);
                        }
                    }

                }

            }

        }
        /// <summary>
        /// Edits one point's data. The picked entity is turned into a Punto, shown in
        /// VentanaEdicionPunto, and on acceptance the edited point and its label data are written
        /// back through ActualizarPunto.
        /// </summary>
        [CommandMethod("HTPT_SUPERFICIE_GEOMETRIAS_EDITAR_PUNTO")]
        public void EditarPuntoGeometrias()
        {
            ComprobacionGALDANEX();

            // The pick has no type filter here; non-point entities are handled by ObtenerPunto
            // returning null.
            ObjectId ObjetoBuscar = Interaction.GetEntity("Seleccione un punto");


            // Null means the entity is not a known point, and the command ends without a message.
            Punto Punto = FuncionesSuperficie.ObtenerPunto(ObjetoBuscar);
            if (Punto != null)
            {
                VentanaEdicionPunto ventana = new VentanaEdicionPunto(Punto);
                if (Application.ShowModalWindow(Application.MainWindow.Handle, ventana) ?? false)
                {
                    // The local Punto is replaced by the window's result, so ActualizarPunto
                    // receives the edited data, not the original object.
                    Punto = ventana.DevolverInfoPunto();
                    FuncionesSuperficie.ActualizarPunto(Punto,ventana.DevolverInfoPuntoEtiquetas());
                }
            }
        }

        /// <summary>
        /// Encontrar las elevaciones de todo o de todos los elementos seleccionados e importarlos
        /// (Seleccionar puntos para encuentra las elevaciones de puntos)
        /// </summary>
        [CommandMethod("HTPT_SUPERFICIE_GEOMETRIAS_ELEVACIONES")]
        public async void ElevacionesGeometrias()
        {
            // Because the method is async void, AutoCAD's call returns at the first await that
            // does not complete at once, and GuardarCambios runs later as a continuation.
            ComprobacionGALDANEX();
            // Index 0 processes every point of the surface and index 1 only selected entities.
            string[] Opciones = { "Todo", "Elementos" };
            string key = Interaction.GetKeywords("\nSelecciona una opción", Opciones, 0);

            if(key != null)
            {
                if (key.Equals(Opciones[0]))
                {
                    //Encontrar elevaciones a todo

                    ObjectId id = Interaction.GetEntity("\nSelecciona un elemento de la superficie");


                   Superficie Superficie = FuncionesSuperficie.ObtenerSuperficie(id);
                    if (Superficie != null)
                    {
                        // At most 100 points are sent: a surface with exactly 100 passes, while
                        // one with 101 is refused with a message suggesting the Elementos option.
                        if(Superficie.FormularioGeografico.Puntos.Count <= 100)
                        {
                            // A null list from ObtenerElevaciones skips saving, so nothing in the
                            // surface changes.
                            List<Punto> Puntos = await Acceso.ObtenerElevaciones(Superficie.FormularioGeografico.Puntos,FuncionesSuperficie);//Obtener las elevaciones
                            if (Puntos != null)
                                Acceso.GuardarCambios(Puntos,FuncionesSuperficie);                      
                        }
                        else
                        {
                            Interaction.WriteLine("Excede el numero de puntos maximo para asignar elevación (100), vuelva a realizarlo por elementos");
                        }
                    }

                }else if (key.Equals(Opciones[1]))
                {
                    //Encontrar los elevaciones de los elementos seleccionados (puntos)
                    ObjectId id = Interaction.GetEntity("\nSelecciona un elemento de la superficie", typeof(DBPoint),true);

                    // The pick just above is restricted to DBPoint entities; its result only
                    // locates the surface, not the points to process.
                    Superficie Superficie = FuncionesSuperficie.ObtenerSuperficie(id);
                    if (Superficie != null)
                    {
                        // This selection has no type filter; Acceso.ObtenerElevaciones receives
                        // the raw ids together with the surface id.
                        ObjectId[] ids = Interaction.GetSelection("Selecciona los elementos a exportar");
                        if (ids != null && ids.Length != 0)
                        {

                            // The limit counts selected entities, not points found: 100 selected
                            // ids are accepted and 101 are refused.
                            if(ids.Count() <= 100)
                            {
                                // This overload takes entity ids and the surface id instead of a
                                // point list; a null result again skips GuardarCambios.
                                List<Punto> Puntos = await Acceso.ObtenerElevaciones(ids,FuncionesSuperficie,Superficie.Id);//Obtener las elevaciones
                                if (Puntos != null)
                                    Acceso.GuardarCambios(Puntos, FuncionesSuperficie);
                            }
                            else
                            {
                                Interaction.WriteLine("El numero máximo permetido de puntos es 100 puntos, vuelva a intentarlo reduciendo la cantidad de puntos seleccionados");
                            }
                        }
                    }

                }
            }
            
        }

        /// <summary>
        /// Localizar algun punto, para visualizar rápido en a imagen, segun el nombre
        /// </summary>
        [CommandMethod("HTPT_SUPERFICIE_GEOMETRIAS_LOCALIZAR")]
        public void LocalizarGeometrias()
        {
            // Runs before the name prompt, like the other commands.
            ComprobacionGALDANEX();

            // GetString returns null on cancel, which ends the command.
            string nombre = Interaction.GetString("Escriba el ID del punto");
            if(nombre != null)
            {
                // A new local FuncionesSuperficie hides the shared field here, so the lookup and
                // zoom use a fresh instance.
                FuncionesSuperficie FuncionesSuperficie = new FuncionesSuperficie();
                // Looks the point up by the typed name rather than by a picked entity; null ends
                // the command silently.
                Punto punto = FuncionesSuperficie.ObtenerPunto(nombre);
                if(punto != null)
                {
                    // Zooms the view onto the found point.
                    FuncionesSuperficie.ZoomPunto(punto);

                }
            }

        }

        


        [CommandMethod("HTPT_SUPERFICIE_TRIANGULACION_GENERAR")]
        public void GenerarTriangulacion()
        {
            ComprobacionGALDANEX();

            // Index 0 triangulates all points and index 1 a selection.
            List<string> keywordsElementos = new List<string>() { "Todo", "Elementos" };

            WindowsForms.Cursor.Current = WindowsForms.Cursors.WaitCursor;
            try
            {


                // The picked entity selects which surface supplies the points.
                ObjectId ObjetoBuscar = Interaction.GetEntity("\nSelecciona un elemento");


                Superficie Superficie = FuncionesSuperficie.ObtenerSuperficie(ObjetoBuscar);
                if (Superficie != null)
                {
                    // The triangulation helper is built around the shared surface helper, so both
                    // use the same instance.
                    var funcionesTriang = new FuncionesTriangulacion(FuncionesSuperficie);
                   
                    string keyword = Interaction.GetKeywords("\nSelecciona una opción", keywordsElementos.ToArray(), 0);
                    if (keyword != null)
                    {
                        if (keyword.Equals(keywordsElementos[0]))
                        {//Todo
                            // Existing triangulation names are handed to the window, which is
                            // built with the surface and no existing triangulation form.
                            List<string> Nombres = funcionesTriang.ObtenerTriangulaciones();

                            VentanaPrincipal ventana = VentanaPrincipal.VentanaPrincipalTriangulacion(Nombres, Superficie,null);
                            if (Application.ShowModalWindow(Application.MainWindow.Handle, ventana) ?? false)
                            {
                                // The form receives every point of the surface before
                                // CrearTriangulacion reads it.
                                ventana.RellenarFormularioTriangulacion(Superficie.FormularioGeografico.Puntos);
                                funcionesTriang.CrearTriangulacion(ventana.ObtenerFormularioTriangulacion(), Superficie.FormularioGeografico);
                            }
                        }
                        else if (keyword.Equals(keywordsElementos[1]))
                        {//Elementos
                            // An empty selection ends the branch before any window is built.
                            ObjectId[] ids = Interaction.GetSelection("\nSelecciona un grupo de elementos");
                            if (ids.Length != 0)
                            {

                                List<string> Nombres = funcionesTriang.ObtenerTriangulaciones();

                                // Only the selected entities that map to points of this surface
                                // are returned.
                                List<Punto> Puntos = FuncionesSuperficie.ObtenerPuntos(ids, Superficie);
                                // With zero matching points the window is never shown and nothing
                                // is created.
                                if(Puntos.Count > 0)
                                {
                                    VentanaPrincipal ventana = VentanaPrincipal.VentanaPrincipalTriangulacion(Nombres, Superficie,null);
                                    if (Application.ShowModalWindow(Application.MainWindow.Handle, ventana) ?? false)
                                    {
                                        ventana.RellenarFormularioTriangulacion(Puntos);
                                        funcionesTriang.CrearTriangulacion(ventana.ObtenerFormularioTriangulacion(), Superficie.FormularioGeografico);
                                    }
                                }

                            }


                        }

                    }


                }
            }
            finally
            {
                // Restores the cursor on every exit path, including cancelled prompts.
                WindowsForms.Cursor.Current = WindowsForms.Cursors.Default;
            }



        }
        /// <summary>
        /// Changes an existing triangulation. Rehacer removes its drawn geometries, refills the
        /// form and rebuilds with the surface id; Actualizar only refills and calls the
        /// one-argument ActualizarTriangulacion, leaving the current geometries in place before
        /// that call.
        /// </summary>
        [CommandMethod("HTPT_SUPERFICIE_TRIANGULACION_EDITAR")]
        public void EditarTriangulacion()
        {
            ComprobacionGALDANEX();

            List<string> keywordsElementos = new List<string>() { "Rehacer", "Actualizar" };
            string keyword = Interaction.GetKeywords("\nSelecciona una opción", keywordsElementos.ToArray(), 0);
            if (keyword != null)
            {
                // The try starts before the picks, so the finally resets the cursor even when the
                // wait cursor was never set.
                try
                {
                    if (keyword.Equals(keywordsElementos[0]))
                    {//Rehacer
                        ObjectId ObjetoBuscar = Interaction.GetEntity("\nSelecciona un elemento");


                        FuncionesTriangulacion funciones = new FuncionesTriangulacion(FuncionesSuperficie);

                        // The same picked entity must resolve to both a triangulation and a
                        // surface; if either is missing, the message below is printed.
                        Triangulacion Triangulacion = funciones.ObtenerTriangulacion(ObjetoBuscar);
                        Superficie Superficie = FuncionesSuperficie.ObtenerSuperficie(ObjetoBuscar);
                        if (Triangulacion != null && Superficie != null)
                        {
                            // The wait cursor is set only after both lookups succeed.
                            WindowsForms.Cursor.Current = WindowsForms.Cursors.WaitCursor;

                            // The window lists existing triangulation names and opens with this
                            // triangulation's current form.
                            VentanaPrincipal ventana = VentanaPrincipal.VentanaPrincipalTriangulacion(funciones.ObtenerTriangulaciones(),Superficie, Triangulacion.FormularioTriangulacion);
                            if (Application.ShowModalWindow(Application.MainWindow.Handle, ventana) ?? false)
                            {
                                // Drawn geometries go first, then the form is refilled from the
                                // window, then the triangulation is rebuilt with the surface id.
                                funciones.EliminarGeometrias(Triangulacion.FormularioTriangulacion);
                                ventana.ActualizarRellenoFormularioTriangulacion();
                                funciones.ActualizarTriangulacion(Triangulacion, Superficie.Id);

                            }

                        }
                        else
                        {
                            Interaction.WriteLine("No se pudo encontrar la triangulacion");
                        }

                    }
                    else if (keyword.Equals(keywordsElementos[1]))
                    {//Actualizar
                        ObjectId ObjetoBuscar = Interaction.GetEntity("\nSelecciona un elemento");


                        FuncionesTriangulacion funciones = new FuncionesTriangulacion(FuncionesSuperficie);

                        // Same lookups as Rehacer; the surface is still required because the
                        // window is built with it.
                        Triangulacion Triangulacion = funciones.ObtenerTriangulacion(ObjetoBuscar);
                        Superficie Superficie = FuncionesSuperficie.ObtenerSuperficie(ObjetoBuscar);

                        if (Triangulacion != null && Superficie != null)
                        {
                            WindowsForms.Cursor.Current = WindowsForms.Cursors.WaitCursor;
                            VentanaPrincipal ventana = VentanaPrincipal.VentanaPrincipalTriangulacion(funciones.ObtenerTriangulaciones(), Superficie, Triangulacion.FormularioTriangulacion);
                            if (Application.ShowModalWindow(Application.MainWindow.Handle, ventana) ?? false)
                            {
                                // No geometry removal happens here; the refilled form goes
                                // straight to ActualizarTriangulacion.
                                ventana.ActualizarRellenoFormularioTriangulacion();
                                // This overload takes no surface id, unlike the Rehacer call.
                                funciones.ActualizarTriangulacion(Triangulacion);

                            }

                        }
                        else
                        {
                            Interaction.WriteLine("No se pudo encontrar la triangulacion");
                        }

                    }
                }
                finally
                {
                    WindowsForms.Cursor.Current = WindowsForms.Cursors.Default;
                }

            }


        }
        /// <summary>
        /// Edits triangles by hand. Intercambiar swaps two triangles that share the same IdPadre.
        /// Agregar adds three or more selected points of the surface to a picked triangulation.
        /// </summary>
        [CommandMethod("HTPT_SUPERFICIE_TRIANGULACION_MODIFICAR")]
        public void ModificarTriangulacion()
        {
            ComprobacionGALDANEX();

            // Index 0 swaps triangles and index 1 adds points.
            List<string> keywordsElementos = new List<string>() { "Intercambiar", "Agregar" };
            string keyword = Interaction.GetKeywords("\nSelecciona una opción", keywordsElementos.ToArray(), 0);
            if (keyword != null)
            {
                if (keyword.Equals(keywordsElementos[0]))
                {//Intercambiar
                    // Any number of objects can be selected here; the count is checked only after
                    // the triangles are resolved.
                    ObjectId[] ObjetoBuscar = Interaction.GetSelection("\nSelecciona dos triangulos");

                    // A null or empty selection ends the branch silently.
                    if (ObjetoBuscar != null && ObjetoBuscar.Length != 0)
                    {
                        FuncionesTriangulacion funciones = new FuncionesTriangulacion(FuncionesSuperficie);
                        // The surface is resolved from the first selected object only, and its id
                        // then filters the triangles.
                        Superficie Superficie = FuncionesSuperficie.ObtenerSuperficie(ObjetoBuscar[0]);
                        if(Superficie != null)
                        {
                            // A null list is reported as no valid triangles found.
                            List<Triangulo> Triangulos = funciones.ObtenerTriangulos(ObjetoBuscar,Superficie.Id);

                            if (Triangulos != null)
                            {


                                // The check is on the triangles returned, not on the raw selection
                                // size; any count other than two prints a message.
                                if (Triangulos.Count == 2)
                                {

                                    // Equal IdPadre values mean both triangles belong to the same
                                    // triangulation, which the swap requires.
                                    if (Triangulos[0].IdPadre == Triangulos[1].IdPadre)
                                    {
                                        funciones.IntercambiarTriangulos(Triangulos[0], Triangulos[1]);
                                    }
                                    else
                                        Interaction.WriteLine("No pertenecen a la misma triangulacion");
                                }
                                else
                                    Interaction.WriteLine("Se necesitan exactamente dos triangulos de la misma triangulación");
                            }
                            else
                                Interaction.WriteLine("No se encontraron triangulos validos");


                        }

                         
                    }

                }
                else if (keyword.Equals(keywordsElementos[1]))
                {//Agregar
                    // The picked entity must belong to a triangulation; the points are selected
                    // later.
                    ObjectId ObjetoBuscar = Interaction.GetEntity("\nSelecciona un elemento de la triangulación");


                    FuncionesTriangulacion funciones = new FuncionesTriangulacion(FuncionesSuperficie);

                    // Null means the pick is not part of a triangulation, which is reported below.
                    Triangulacion Triangulacion = funciones.ObtenerTriangulacion(ObjetoBuscar);
                    if(Triangulacion != null)
                    {

                        // The surface supplies the id needed to map the selection to points, so
                        // its absence ends the command early.
                        Superficie Superficie = FuncionesSuperficie.ObtenerSuperficie(ObjetoBuscar);
                        if(Superficie == null)
                        {
                            Interaction.WriteLine("No pertenecen a una superficie valida");
                            return;
                        }

                        // An empty selection ends the branch without a message.
                        ObjectId[] ids = Interaction.GetSelection("\nSelecciona tres o más de puntos");
                        if (ids.Length != 0)
                        {
                            // Selected entities are narrowed to points of this surface.
                            List<Punto> Puntos = FuncionesSuperficie.ObtenerPuntos(ids, Superficie);
                            if (Puntos != null)
                            {
                                // Fewer than three points, for example two, are ignored without a
                                // message.
                                if (Puntos.Count >= 3)
                                {
                                    // The surface id is passed along with the points and the
                                    // target triangulation.
                                    funciones.AgregarPuntosTriangulacion(Puntos, Triangulacion,Superficie.Id);

                                }
                            }
                        }

                    }
                    else
                        Interaction.WriteLine("No es una triangulación valida");

    


                }


            }



        }
        [CommandMethod("HTPT_SUPERFICIE_TRIANGULACION_ELIMINAR")]
        public void EliminarTriangulacion()
        {
            ComprobacionGALDANEX();

            List<string> keywordsElementos = new List<string>() { "Todo", "Elementos" };
            string keyword = Interaction.GetKeywords("\nSelecciona una opción", keywordsElementos.ToArray(), 0);
            if (keyword != null)
            {
                // One helper instance serves both branches and is built before the branch is
                // chosen.
                FuncionesTriangulacion funciones = new FuncionesTriangulacion(FuncionesSuperficie);
                if (keyword.Equals(keywordsElementos[0]))
                {//Todo

                    ObjectId ObjetoBuscar = Interaction.GetEntity("\nSelecciona un elemento");

                    // A pick outside any triangulation returns null, and nothing is deleted.
                    Triangulacion Triangulacion = funciones.ObtenerTriangulacion(ObjetoBuscar);
                    if (Triangulacion != null)
                        funciones.EliminarTriangulacion(Triangulacion);
                }
                else if (keyword.Equals(keywordsElementos[1]))
                {//Elementos
                    // Here the pick only locates the surface whose id bounds the deletion.
                    ObjectId ObjetoBuscar = Interaction.GetEntity("\nSelecciona un elemento");


                    Superficie Superficie = FuncionesSuperficie.ObtenerSuperficie(ObjetoBuscar);
                    if (Superficie != null)
                    {
                        ObjectId[] ids = Interaction.GetSelection("\nSelecciona un grupo de elementos a eliminar");
                        if (ids.Length != 0)
                        {
                            // The triangulation helper removes the selected ids within this
                            // surface.
                            funciones.EliminarElementos(ids, Superficie.Id);
                        }
                    }


                }

            }

        }



        /// <summary>
        /// Generates contour lines from a triangulation. The picked entity must resolve to both a
        /// triangulation and a surface. The window is built from the triangulation, and on
        /// acceptance its form is refilled with the triangulation's name and passed to
        /// CrearCurvasNivel with the triangulation form and surface id.
        /// </summary>
        [CommandMethod("HTPT_SUPERFICIE_CURVAS_GENERAR")]
        public void GenerarCurvasNivel()
        {
            ComprobacionGALDANEX();

            WindowsForms.Cursor.Current = WindowsForms.Cursors.WaitCursor;
            try
            {


                // One pick has to serve both the triangulation and the surface lookup.
                ObjectId ObjetoBuscar = Interaction.GetEntity("\nSelecciona un elemento de una triangulación");

                FuncionesTriangulacion funcionesTriang = new FuncionesTriangulacion(FuncionesSuperficie);

                Triangulacion Triangulacion = funcionesTriang.ObtenerTriangulacion(ObjetoBuscar);
                Superficie Superficie = FuncionesSuperficie.ObtenerSuperficie(ObjetoBuscar);
                if (Triangulacion != null && Superficie != null)
                {

                    // FunTriang holds the contour-line helper, built around the shared surface
                    // helper.
                    FuncionesCurvasNivel FunTriang = new FuncionesCurvasNivel(FuncionesSuperficie);

               
                    // null means no existing contour form is loaded; EditarCurvasNivel passes the
                    // current one here.
                    VentanaPrincipal ventana = VentanaPrincipal.VentanaPrincipalCurvasNivel(Triangulacion,null);
                    if (Application.ShowModalWindow(Application.MainWindow.Handle, ventana) ?? false)
                    {

                        // The triangulation's name is written into the form before it is read on
                        // the next line.
                        ventana.RellenarFormularioCurvasNivel(Triangulacion.Nombre);
                        // Contours are created from the triangulation's form and tied to the
                        // surface id.
                        FunTriang.CrearCurvasNivel(ventana.ObtenerFormularioCurvasNivel(), Triangulacion.FormularioTriangulacion, Superficie.Id);
                    }

                }
            }
            finally
            {
                // Restores the cursor even when a lookup fails or the window is cancelled.
                WindowsForms.Cursor.Current = WindowsForms.Cursors.Default;
            }



        }

        /// <summary>
        /// Changes existing contour lines with the same Rehacer and Actualizar split as
        /// triangulations. Rehacer removes drawn geometries, refills the form and rebuilds from the
        /// triangulation form and surface id; Actualizar only refills and calls the one-argument
        /// ActualizarCurvasNivel.
        /// </summary>
        [CommandMethod("HTPT_SUPERFICIE_CURVAS_EDITAR")]
        public void EditarCurvasNivel()
        {
            ComprobacionGALDANEX();

            List<string> keywordsElementos = new List<string>() { "Rehacer", "Actualizar" };
            string keyword = Interaction.GetKeywords("\nSelecciona una opción", keywordsElementos.ToArray(), 0);
            if (keyword != null)
            {
                // As in EditarTriangulacion, the try wraps the picks, so the cursor is reset
                // whatever happens.
                try
                {
                    if (keyword.Equals(keywordsElementos[0]))
                    {//Rehacer
                        ObjectId ObjetoBuscar = Interaction.GetEntity("\nSelecciona un elemento");


                        FuncionesCurvasNivel functriang = new FuncionesCurvasNivel(FuncionesSuperficie);
                        FuncionesTriangulacion functriang2 = new FuncionesTriangulacion(FuncionesSuperficie);

                        // The one pick is resolved three ways: contour set, triangulation and
                        // surface; all three must be found for Rehacer.
                        CurvasNivel CurvasNivel = functriang.ObtenerCurvaNivel(ObjetoBuscar);
                        Triangulacion Triangulacion = functriang2.ObtenerTriangulacion(ObjetoBuscar);

                        Superficie Superficie = FuncionesSuperficie.ObtenerSuperficie(ObjetoBuscar);
                        if (Triangulacion != null && CurvasNivel != null && Superficie != null)
                        {
                            // The wait cursor is set only after every lookup succeeds.
                            WindowsForms.Cursor.Current = WindowsForms.Cursors.WaitCursor;

                            // The window opens with the triangulation and the current contour
                            // form.
                            VentanaPrincipal ventana = VentanaPrincipal.VentanaPrincipalCurvasNivel(Triangulacion,CurvasNivel.FormularioCurvas);
                            if (Application.ShowModalWindow(Application.MainWindow.Handle, ventana) ?? false)
                            {
                                // Drawn contours are removed before the form is refilled and the
                                // contours rebuilt from the triangulation form.
                                functriang.EliminarGeometrias(CurvasNivel.FormularioCurvas);
                                ventana.ActualizarRellenoFormularioCurvasNivel();
                                functriang.ActualizarCurvasNivel(CurvasNivel, Triangulacion.FormularioTriangulacion, Superficie.Id);

                            }

                        }
                        else
                        {
                            Interaction.WriteLine("No se pudo encontrar las curvas de nivel");
                        }

                    }
                    else if (keyword.Equals(keywordsElementos[1]))
                    {//Actualizar
                        ObjectId ObjetoBuscar = Interaction.GetEntity("\nSelecciona un elemento");


                        FuncionesCurvasNivel functriang = new FuncionesCurvasNivel(FuncionesSuperficie);
                        FuncionesTriangulacion functriang2 = new FuncionesTriangulacion(FuncionesSuperficie);

                        // Only the contour set and triangulation are needed here; no surface
                        // lookup is made.
                        CurvasNivel CurvasNivel = functriang.ObtenerCurvaNivel(ObjetoBuscar);
                        Triangulacion Triangulacion = functriang2.ObtenerTriangulacion(ObjetoBuscar);

                        // Either lookup failing prints the same message as Rehacer.
                        if (Triangulacion != null && CurvasNivel != null )
                        {
                            WindowsForms.Cursor.Current = WindowsForms.Cursors.WaitCursor;
                            VentanaPrincipal ventana = VentanaPrincipal.VentanaPrincipalCurvasNivel(Triangulacion,CurvasNivel.FormularioCurvas);
                            if (Application.ShowModalWindow(Application.MainWindow.Handle, ventana) ?? false)
                            {
                                // The form is refilled without removing existing geometries first.
                                ventana.ActualizarRellenoFormularioCurvasNivel();
                                // This overload takes only the contour set, with no triangulation
                                // form or surface id.
                                functriang.ActualizarCurvasNivel(CurvasNivel);

                            }

                        }
                        else
                        {
                            Interaction.WriteLine("No se pudo encontrar las curvas de nivel");
                        }

                    }
                }
                finally
                {
                    WindowsForms.Cursor.Current = WindowsForms.Cursors.Default;
                }

            }


        }

        /// <summary>
        /// Marks where a line between two points crosses a set of contour lines. The contour set
        /// comes from a picked entity, then two points are asked for and passed to
        /// CrearIntersecciones.
        /// </summary>
        [CommandMethod("HTPT_SUPERFICIE_CURVAS_INSERTAR")]
        public void InsertarCurvasNivel()
        {
            ComprobacionGALDANEX();

            // The pick must belong to a contour set; otherwise a message is printed.
            ObjectId ObjetoBuscar = Interaction.GetEntity("\nSelecciona un elemento");


            // Built around the shared surface helper, which is also passed directly to
            // CrearIntersecciones below.
            FuncionesCurvasNivel funciones = new FuncionesCurvasNivel(FuncionesSuperficie);

            CurvasNivel CurvasNivel = funciones.ObtenerCurvaNivel(ObjetoBuscar);
            if (CurvasNivel != null)
            {
                //Pedir 2 puntos para obtener todas las interseccciones en las curvas de nivel
                Point3d punto1 = Interaction.GetPoint("Seleccione el primer punto");
                // The second point is taken as a line end point starting at the first one.
                Point3d punto2 = Interaction.GetLineEndPoint("Seleccione el segundo punto", punto1);

                // Receives both points, the contour set and the shared surface helper.
                funciones.CrearIntersecciones(punto1, punto2, CurvasNivel, FuncionesSuperficie);
 
            }
            else
                Interaction.WriteLine("No se encontró unas curvas de nivel");

        }

        [CommandMethod("HTPT_SUPERFICIE_CURVAS_ELIMINAR")]
        public void EliminarCurvasNivel()
        {
            ComprobacionGALDANEX();

            List<string> keywordsElementos = new List<string>() { "Todo", "Elementos" };
            string keyword = Interaction.GetKeywords("\nSelecciona una opción", keywordsElementos.ToArray(), 0);
            if (keyword != null)
            {
                // One contour helper serves both branches.
                FuncionesCurvasNivel functriang = new FuncionesCurvasNivel(FuncionesSuperficie);
                if (keyword.Equals(keywordsElementos[0]))
                {//Todo

                    ObjectId ObjetoBuscar = Interaction.GetEntity("\nSelecciona un elemento");

                    // The local named Triangulacion holds the CurvasNivel found from the pick;
                    // null means nothing is deleted.
                    CurvasNivel Triangulacion = functriang.ObtenerCurvaNivel(ObjetoBuscar);
                    if (Triangulacion != null)
                        functriang.EliminarCurvasNivel(Triangulacion);
                }
                else if (keyword.Equals(keywordsElementos[1]))
                {//Elementos
                    ObjectId ObjetoBuscar = Interaction.GetEntity("\nSelecciona un elemento");


                    // Elementos needs only the surface; its id bounds the deletion.
                    Superficie Superficie = FuncionesSuperficie.ObtenerSuperficie(ObjetoBuscar);
                    if (Superficie != null)
                    {
                        ObjectId[] ids = Interaction.GetSelection("\nSelecciona un grupo de elementos a eliminar");
                        if (ids.Length != 0)
                        {
                            // The contour helper removes the selected ids within this surface.
                            functriang.EliminarElementos(ids, Superficie.Id);
                        }
                    }


                }

            }

        }



        [CommandMethod("HTPT_TOPOGRAFIA_EXTRA")]
        public void Pruebas()
        {
       


        }

    }
}
