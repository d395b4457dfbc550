/*
 * Hosts one editing view in a window: geographic surface, triangulation, contour lines, axis or
 * profile. The constructor is private, so callers use one of five static factories. Each factory
 * creates the window, which loads the UI assemblies, and then calls the matching Iniciar method to
 * build the view and add it to GridVentanaPrincipal. A window built by one factory sets only that
 * view's field. Its Obtener methods return null for the other views, while the Rellenar and
 * Actualizar methods dereference the field directly and need that view to exist.
 */
using MileLio.Topografia.Formularios;
using NortaVia.Elementos.CurvasNivel;
using NortaVia.Elementos.Eje;
using NortaVia.Elementos.Perfil;
using NortaVia.Elementos.Superficie;
using NortaVia.VentanasPrincipales;
using System.Collections.Generic;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;

namespace NortaVia
{
    /// <summary>
    /// Lógica de interacción para VentanaPrincipal.xaml
    /// </summary>
    public partial class VentanaPrincipal : Window
    {
        /// <summary>
        /// References to the hosted views; each is set by its Iniciar method and stays null
        /// otherwise, which the Obtener methods check before use.
        /// </summary>
        public VentanaGeografica VentanaGeografica;
        public VentanaTriangulacion VentanaTriangulacion;
        public VentanaCurvasNivel VentanaCurvasNivel;
        public VentanaEje VentanaEje;
        public VentanaPerfil VentanaPerfil;

        /// <summary>
        /// Private so that windows come only from the static factories, which always pair
        /// construction with one hosted view. The extra assemblies are loaded before
        /// InitializeComponent so they are already in the process when the XAML markup is parsed.
        /// </summary>
        private VentanaPrincipal()
        {
            CargarDlls();
            InitializeComponent();
        }

        /// <summary>
        /// Builds a window for the geographic surface view; a null Formulario starts a new form, a
        /// non-null one reopens that form for editing. The other four factories make the same
        /// null/non-null choice.
        /// </summary>
        public static VentanaPrincipal VentanaPrincipalSuperficie(
            List<string> Superficies,
            FormularioGeografico Formulario = null)
        {
            VentanaPrincipal VentanaPrincipal = new();
            VentanaPrincipal.IniciarFormularioGeografico(Superficies, Formulario);
            return VentanaPrincipal;
        }

        /// <summary>
        /// Superficie must be non-null, since its FormularioGeografico is read to give the
        /// triangulation view its source surface form.
        /// </summary>
        public static VentanaPrincipal VentanaPrincipalTriangulacion(
            List<string> Triangulaciones,
            MileLio.Topografia.Superficie Superficie,
            FormularioTriangulacion Formulario = null)
        {
            VentanaPrincipal VentanaPrincipal = new();
            VentanaPrincipal.IniciarFormularioTriangulacion(Triangulaciones, Superficie, Formulario);
            return VentanaPrincipal;
        }

        /// <summary>
        /// Triangulacion must be non-null, because the contour view is built from its
        /// FormularioTriangulacion.
        /// </summary>
        public static VentanaPrincipal VentanaPrincipalCurvasNivel(
            MileLio.Topografia.Triangulacion Triangulacion,
            FormularioCurvas Formulario = null)
        {
            VentanaPrincipal VentanaPrincipal = new();
            VentanaPrincipal.IniciarFormularioCurvasNivel(Triangulacion, Formulario);
            return VentanaPrincipal;
        }

        public static VentanaPrincipal VentanaPrincipalEje(
            List<string> Ejes,
            FormularioEje Formulario = null)
        {
            VentanaPrincipal VentanaPrincipal = new();
            VentanaPrincipal.IniciarFormularioEje(Ejes, Formulario);
            return VentanaPrincipal;
        }

        public static VentanaPrincipal VentanaPrincipalPerfil(
            List<string> Perfiles,
            FormularioPerfil Formulario = null)
        {
            VentanaPrincipal VentanaPrincipal = new();
            VentanaPrincipal.IniciarFormularioPerfil(Perfiles, Formulario);
            return VentanaPrincipal;
        }

        /// <summary>
        /// Unlike the other Iniciar methods, this one leaves the window's sizing and resize mode as
        /// set in XAML in both branches.
        /// </summary>
        public void IniciarFormularioGeografico(
            List<string> Superficies,
            FormularioGeografico Formulario)
        {
            if (Formulario == null)
            {
                VentanaGeografica = new(Superficies);
            }
            else
                VentanaGeografica = new(Superficies, Formulario);
            GridVentanaPrincipal.Children.Add(VentanaGeografica);
        }

        public void IniciarFormularioTriangulacion(
            List<string> Triangulaciones,
            MileLio.Topografia.Superficie Superficie,
            FormularioTriangulacion Formulario)
        {
            // A new form makes the window shrink to its content and lock its size; reopening an
            // existing form keeps the XAML sizing. The contour, axis and profile methods do the
            // same.
            if (Formulario == null)
            {
                VentanaTriangulacion = new(Triangulaciones, Superficie.FormularioGeografico);
                SizeToContent = SizeToContent.WidthAndHeight;
                ResizeMode = ResizeMode.NoResize;
            }
            else
            {
                VentanaTriangulacion = new(Triangulaciones, Superficie.FormularioGeografico, Formulario);
            }
            GridVentanaPrincipal.Children.Add(VentanaTriangulacion);
        }

        public void IniciarFormularioCurvasNivel(
            MileLio.Topografia.Triangulacion Triangulacion,
            FormularioCurvas Formulario)
        {
            if (Formulario == null)
            {
                VentanaCurvasNivel = new(Triangulacion.FormularioTriangulacion);
                SizeToContent = SizeToContent.WidthAndHeight;
                ResizeMode = ResizeMode.NoResize;
            }
            else
            {
                VentanaCurvasNivel = new(Triangulacion.FormularioTriangulacion, Formulario);
            }
            GridVentanaPrincipal.Children.Add(VentanaCurvasNivel);
        }

        public void IniciarFormularioEje(
            List<string> Ejes,
            FormularioEje Formulario)
        {
            if (Formulario == null)
            {
                VentanaEje = new(Ejes);
                SizeToContent = SizeToContent.WidthAndHeight;
                ResizeMode = ResizeMode.NoResize;
            }
            else
            {
                VentanaEje = new(Ejes, Formulario);
            }
            GridVentanaPrincipal.Children.Add(VentanaEje);
        }

        public void IniciarFormularioPerfil(
            List<string> Perfiles,
            FormularioPerfil Formulario)
        {
            if (Formulario == null)
            {
                VentanaPerfil = new(Perfiles);
                SizeToContent = SizeToContent.WidthAndHeight;
                ResizeMode = ResizeMode.NoResize;
            }
            else
            {
                VentanaPerfil = new(Perfiles, Formulario);
            }
            GridVentanaPrincipal.Children.Add(VentanaPerfil);
        }

        /// <summary>
        /// Returns the form held by the geographic view, or null when this window hosts a different
        /// view; the other four Obtener methods follow the same rule for their own views.
        /// </summary>
        public FormularioGeografico ObtenerFormularioGeografico()
        {
            if (VentanaGeografica != null)
                return VentanaGeografica.ObtenerFormulario();
            else return null;
        }

        public FormularioTriangulacion ObtenerFormularioTriangulacion()
        {
            if (VentanaTriangulacion != null)
                return VentanaTriangulacion.ObtenerFormulario();
            else return null;
        }

        public FormularioCurvas ObtenerFormularioCurvasNivel()
        {
            if (VentanaCurvasNivel != null)
                return VentanaCurvasNivel.ObtenerFormulario();
            else return null;
        }

        public FormularioEje ObtenerFormularioEje()
        {
            if (VentanaEje != null)
                return VentanaEje.ObtenerFormulario();
            else return null;
        }

        public FormularioPerfil ObtenerFormularioPerfil()
        {
            if (VentanaPerfil != null)
                return VentanaPerfil.ObtenerFormulario();
            else return null;
        }

        /// <summary>
        /// Forwards to the geographic view, which fills its surface data and then copies the map
        /// features into its form, passing Proyectar through unchanged. On a window without a
        /// geographic view this throws NullReferenceException, and the same holds for each Rellenar
        /// and Actualizar method with its own view.
        /// </summary>
        public void RellenarFormulario(bool Proyectar)
        {
            VentanaGeografica.RellenarFormulario(Proyectar);
        }

        /// <summary>
        /// Same path as RellenarFormulario, but through the view's update routine, for a form that
        /// was already filled.
        /// </summary>
        public void ActualizarRellenoFormulario(bool Proyectar)
        {
            VentanaGeografica.ActualizarRellenoFormulario(Proyectar);
        }

        /// <summary>
        /// The point list is handed unchanged to the triangulation view.
        /// </summary>
        public void RellenarFormularioTriangulacion(List<MileLio.Topografia.Geometrias.Punto> Puntos)
        {
            VentanaTriangulacion.RellenarFormulario(Puntos);
        }

        public void ActualizarRellenoFormularioTriangulacion()
        {
            VentanaTriangulacion.ActualizarRellenoFormulario();
        }

        /// <summary>
        /// The string is passed unchanged to the contour view's RellenarFormulario.
        /// </summary>
        public void RellenarFormularioCurvasNivel(string NombreCurvasNivel)
        {
            VentanaCurvasNivel.RellenarFormulario(NombreCurvasNivel);
        }

        public void ActualizarRellenoFormularioCurvasNivel()
        {
            VentanaCurvasNivel.ActualizarRellenoFormulario();
        }

        public void RellenarFormularioEje()
        {
            VentanaEje.RellenarFormulario();
        }

        public void ActualizarRellenoFormularioEje()
        {
            VentanaEje.ActualizarRellenoFormulario();
        }

        public void RellenarFormularioPerfil()
        {
            VentanaPerfil.RellenarFormulario();
        }

        public void ActualizarRellenoFormularioPerfil()
        {
            VentanaPerfil.ActualizarRellenoFormulario();
        }

        /// <summary>
        /// Loads three assemblies by absolute path from the folder that holds the running assembly.
        /// Assembly.LoadFrom throws if a file is missing, so no window can be built unless these
        /// files sit beside it.
        /// </summary>
        public void CargarDlls()
        {
            Assembly.LoadFrom(
                System.IO.Path.Combine(
                    System.IO.Path.GetDirectoryName(
                        Assembly.GetExecutingAssembly().Location), 
                        "MaterialDesignThemes.Wpf.dll"));
            Assembly.LoadFrom(
                System.IO.Path.Combine(
                    System.IO.Path.GetDirectoryName(
                        Assembly.GetExecutingAssembly().Location), 
                        "MaterialDesignColors.dll"));
            Assembly.LoadFrom(
                System.IO.Path.Combine(
                    System.IO.Path.GetDirectoryName(
                        Assembly.GetExecutingAssembly().Location), 
                        "Xceed.Wpf.Toolkit.dll"));
        }

        /// <summary>
        /// Gives callers the geographic view itself, for reaching its map, editor or surface
        /// controls; null unless the geographic factory was used.
        /// </summary>
        public VentanaGeografica ObtenerVentanaGeografica()
        {
            return VentanaGeografica;
        }

    }
}
