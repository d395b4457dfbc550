/*
 * Registers the HTPT_EJE_* AutoCAD commands, which turn user picks and dialog input into calls on
 * FuncionesEje for axes and on TorraRix.FuncionesPerfiles for longitudinal profiles. Most commands
 * follow one path: run Validaciones.ComprobacionGALDANEX, prompt through the Dreambuild
 * Interaction helpers, and resolve the picked ObjectId into an axis or profile. They then open a
 * VentanaPrincipal modal dialog over the AutoCAD main window and act only when it returns true.
 * Axis commands share the FuncionesEje field, while each profile command builds its own
 * FuncionesPerfiles. Where a wait cursor is set, a finally block restores the default cursor even
 * if a prompt or helper throws.
 */
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using TorraRix;
using System.Collections.Generic;
using System.Windows.Forms;
using static Dreambuild.AutoCAD.Interaction;
using AcadApp = Autodesk.AutoCAD.ApplicationServices.Core.Application;

namespace NortaVia.Comandos
{
    /// <summary>
    /// Each command starts with Validaciones.ComprobacionGALDANEX before any prompt, except
    /// HTPT_EJE_PERFIL_EDITAR.
    /// </summary>
    public class EjeComandos
    {
        /// <summary>
        /// A single helper instance serves every axis command run on the same EjeComandos object,
        /// so any state FuncionesEje keeps carries over from one command to the next.
        /// </summary>
        FuncionesEje FuncionesEje = new();

        /// <summary>
        /// Offers two ways to obtain the alignment polyline, and both branches then run the same
        /// steps. Each lists the existing axis names with ObtenerEjes and opens an empty axis
        /// dialog (null form). On confirmation it fills the form and passes it, with the polyline,
        /// to CrearEje.
        /// </summary>
        [CommandMethod("HTPT_EJE_GENERAR")]
        public void GenerarEje()
        {
            Validaciones.ComprobacionGALDANEX();
            string[] options = { "Crear", "Seleccionar" };
            // The wait cursor is set before the keyword prompt and reset in finally, so cancelling
            // or an exception from any prompt or helper still restores the default cursor.
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                var userChoise = GetKeywords("\nSelecciona una opción", options);

                // A null choice means no keyword was returned, and the command ends without doing
                // anything.
                if (userChoise != null)
                {
                    if (userChoise.Equals(options[0]))
                    { //Crear
                        // In the Crear branch, ObtenerTrazo is called without an ObjectId; a null
                        // result ends the branch before any dialog opens.
                        Autodesk.AutoCAD.DatabaseServices.Polyline polyline = FuncionesEje.ObtenerTrazo();
                        if (polyline != null)
                        {
                            List<string> ejes = FuncionesEje.ObtenerEjes();

                            VentanaPrincipal ventana = VentanaPrincipal.VentanaPrincipalEje(ejes, null);
                            // Only an explicit true continues; a false or null result from the
                            // modal window runs nothing further.
                            bool? bandera = AcadApp.ShowModalWindow(AcadApp.MainWindow.Handle, ventana);
                            if (bandera == true)
                            {
                                // The form is filled from the dialog before it is fetched and
                                // handed, with the polyline, to CrearEje.
                                ventana.RellenarFormularioEje();
                                FuncionesEje.CrearEje(ventana.ObtenerFormularioEje(), false, polyline);
                            }
                        }
                    }
                    else if (userChoise.Equals(options[1]))
                    { //Seleccionar
                        // In the Seleccionar branch, the pick is limited to Polyline entities, and
                        // the chosen ObjectId goes to the ObtenerTrazo overload that takes an id.
                        ObjectId selectedObjectId = GetEntity("Selecciona una polilinea", typeof(Polyline), true);
                        bool indeterminado = true;

                        Autodesk.AutoCAD.DatabaseServices.Polyline polyline = FuncionesEje.ObtenerTrazo(selectedObjectId);
                        if (polyline != null)
                        {
                            List<string> ejes = FuncionesEje.ObtenerEjes();

                            VentanaPrincipal ventana = VentanaPrincipal.VentanaPrincipalEje(ejes, null);
                            bool? bandera = AcadApp.ShowModalWindow(AcadApp.MainWindow.Handle, ventana);
                            if (bandera == true)
                            {
                                ventana.RellenarFormularioEje();
                                FuncionesEje.CrearEje(ventana.ObtenerFormularioEje(), false, polyline);
                            }
                        }
                    }
                }
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        //Editar el eje, se puede editar tanto el trazo como el eje de las rasantes
        [CommandMethod("HTPT_EJE_EDITAR")]
        public void EditarEje()
        {
            Validaciones.ComprobacionGALDANEX();
            ObjectId selectedObjectId = GetEntity("\nSelecciona un elemento");
            bool indeterminado = true;
            var _eje = FuncionesEje.ObtenerEje(selectedObjectId);
            if (_eje != null)
            {
                try
                {
                    // The wait cursor is set only after the pick succeeds and the axis is found,
                    // so the selection prompt shows the normal cursor.
                    List<string> poligonosPerfiles = FuncionesEje.ObtenerEjes();
                    Cursor.Current = Cursors.WaitCursor;
                    VentanaPrincipal ventana = VentanaPrincipal.VentanaPrincipalEje(poligonosPerfiles, _eje.FormularioEje);
                    bool? bandera = AcadApp.ShowModalWindow(AcadApp.MainWindow.Handle, ventana);
                    if (bandera == true)
                    {
                        // Old geometry is removed using the axis's form before the dialog's values
                        // are written back; ActualizarEje then runs on the same _eje object.
                        FuncionesEje.EliminarGeometrias(_eje.FormularioEje);
                        ventana.ActualizarRellenoFormularioEje();
                        FuncionesEje.ActualizarEje(_eje, true);
                    }
                } 
                finally
                {
                    Cursor.Current = Cursors.Default;
                }

            }
            else
            {
                // Reached when the picked entity does not resolve to an axis, that is, when
                // ObtenerEje returned null.
                WriteLine("No se pudo encontrar la superficie");
            }
        }

        //Eliminar el eje o el cadenamiento
        [CommandMethod("HTPT_EJE_ELIMINAR")]
        public void EliminarEje()
        {
            Validaciones.ComprobacionGALDANEX();
            string[] keywordsOptions = { "Todo", "Elementos" };
            var userChoice = GetKeywords("\nSelecciona una opción", keywordsOptions);

            if (userChoice != null)
            {
                if (userChoice.Equals(keywordsOptions[0]))
                {
                    ObjectId selectedObjectId = GetEntity("\nSelecciona un elemento");
                    bool indeterminado = true;
                    var _eje = FuncionesEje.ObtenerEje(selectedObjectId);
                    if (_eje != null)
                    {
                        try
                        {
                            FuncionesEje.EliminarEje(_eje);
                        }
                        finally
                        {
                            Cursor.Current = Cursors.Default;
                        }

                    }
                    else
                    {
                        WriteLine("No se pudo encontrar la superficie");
                    }
                }
                else if (userChoice.Equals(keywordsOptions[1]))
                {
                    ObjectId selectedObjectId = GetEntity("Seleccione el cadenamiento");
                    bool indeterminado = true;
                    FuncionesEje.EliminarCadenamiento(selectedObjectId);
                }
            }
        }

        /// <summary>
        /// Adds a chainage to a picked axis, either at a typed distance or at a picked point. The
        /// axis is resolved before the keyword prompt, so a pick that is not part of an axis ends
        /// the command before any option is offered.
        /// </summary>
        [CommandMethod("HTPT_EJE_MODIFICAR")]
        public void ModificarEje()
        {
            Validaciones.ComprobacionGALDANEX();
            string[] keywordsOptions = { "Distancia", "Punto" };
            ObjectId selectedObjectId = GetEntity("\nSelecciona un elemento");
            bool indeterminado = true;
            var _eje = FuncionesEje.ObtenerEje(selectedObjectId);
            if (_eje != null)
            {
                var userChoice = GetKeywords("\nSelecciona una opción", keywordsOptions);
                if (userChoice != null)
                {
                    if (userChoice.Equals(keywordsOptions[0]))
                    {
                        double cadenamiento = GetValue("Ingresa la distancia");
                        // Zero and negative distances are rejected with a message: 0 prints Valor
                        // incorrecto, while 25.5 is passed on to InsertarCadenamientoDistancia.
                        if (cadenamiento > 0)
                        {
                            FuncionesEje.InsertarCadenamientoDistancia(cadenamiento, _eje);
                        }
                        else
                            WriteLine("Valor incorrecto");
                    }
                    else if (userChoice.Equals(keywordsOptions[1]))
                    {
                        Point3d point = GetPoint("Ingresa el punto");
                        bool hola = true;
                        // The picked point is passed unchanged, together with the axis, to
                        // InsertarCadenamientoPunto.
                        FuncionesEje.InsertarCadenamientoPunto(point, _eje);
                    }
                }
            }
            else
                WriteLine("No se encontró ningún eje valido");
        }

        // Se puede generar el perfil longitudinal del eje
        [CommandMethod("HTPT_EJE_PERFIL_GENERAR")]
        public void GenerarEjePerfil()
        {
            Validaciones.ComprobacionGALDANEX();
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                ObjectId objetcId = GetEntity("\nSelecciona un elemento del eje");
                bool booleano = true;
                var eje = FuncionesEje.ObtenerEje(objetcId);
                if (eje != null)
                {
                    objetcId = GetEntity("\nSelecciona un elemento de la triangulación");
                    bool booleano2 = true;
                    var triangulacion = FuncionesEje.ObtenerTriangulacion(objetcId);
                    if (triangulacion != null)
                    {
                        // The same FuncionesPerfiles instance lists the profile names for the
                        // dialog and later creates the profile.
                        var perfilestudy = new TorraRix.FuncionesPerfiles();
                        List<string> perfilesEstudy = perfilestudy.ObtenerPerfiles();
                        VentanaPrincipal ventana = VentanaPrincipal.VentanaPrincipalPerfil(perfilesEstudy, null);
                        bool? bandera = AcadApp.ShowModalWindow(AcadApp.MainWindow.Handle, ventana);
                        if (bandera == true)
                        {
                            // The insertion point is requested only after the dialog is confirmed.
                            // It comes before the form is filled and passed, with the axis and
                            // triangulation, to CrearPerfil.
                            Point3d point = GetPoint("Seleccione el punto de insercción");
                            bool booleano1 = true;
                            ventana.RellenarFormularioPerfil();
                            perfilestudy.CrearPerfil(ventana.ObtenerFormularioPerfil(), eje, triangulacion, point);
                        }
                    }
                }
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Reopens the profile dialog preloaded with the picked profile's FormularioPerfil. On
        /// confirmation the form is filled first, then the old profile is removed through that
        /// form, and ActualizarPerfil runs on the same perfil object.
        /// </summary>
        [CommandMethod("HTPT_EJE_PERFIL_EDITAR")]
        public void EditarEjePerfil()
        {
            ObjectId selectedObjectId = GetEntity("\nSelecciona un elemento");
            bool indeterminado = true;
            var _perfil = new TorraRix.FuncionesPerfiles();
            var perfil = _perfil.ObtenerPerfilLongitudinal(selectedObjectId);
            if (perfil != null)
            {
                try
                {
                    // The profile names for the dialog come from the same FuncionesPerfiles
                    // instance that located the profile.
                    List<string> poligonosPerfiles = _perfil.ObtenerPerfiles();

                    VentanaPrincipal ventana = VentanaPrincipal.VentanaPrincipalPerfil(poligonosPerfiles, perfil.FormularioPerfil);

                    bool? bandera = AcadApp.ShowModalWindow(AcadApp.MainWindow.Handle, ventana);
                    if (bandera == true)
                    {
                        ventana.RellenarFormularioPerfil();
                        _perfil.EliminarPerfil(perfil.FormularioPerfil);
                        _perfil.ActualizarPerfil(perfil);
                    }
                }
                finally
                {
                    Cursor.Current = Cursors.Default;
                }
            }
            else
            {
                WriteLine("No se pudo encontrar la superficie");
            }

        }

        /// <summary>
        /// Resolves a picked profile element to its longitudinal profile and hands it whole to
        /// EliminarTodo; a null result does nothing and prints no message.
        /// </summary>
        [CommandMethod("HTPT_EJE_PERFIL_ELIMINAR")]
        public void EliminarEjePerfil()
        {
            Validaciones.ComprobacionGALDANEX();
            ObjectId selectedObjectId = GetEntity("\nSelecciona un elemento del perfil");
            bool indeterminado = true;
            var _perfil = new TorraRix.FuncionesPerfiles();
            var _poligono = _perfil.ObtenerPerfilLongitudinal(selectedObjectId);
            if (_poligono != null)
            {
                _perfil.EliminarTodo(_poligono);
            }
        }


        //Crear secciones
        [CommandMethod("HTPT_EJE_SECCIONES_GENERAR")]
        public void GenerarEjeSecciones()
        {
            Validaciones.ComprobacionGALDANEX();
            WriteLine("En construcción");
        }

        //Editar secciones
        [CommandMethod("HTPT_EJE_SECCIONES_EDITAR")]
        public void EditarEjeSecciones()
        {
        }

        //Eliminar secciones
        [CommandMethod("HTPT_EJE_SECCIONES_ELIMINAR")]
        public void EliminarEjeSecciones() 
        {
        }
    }
}
