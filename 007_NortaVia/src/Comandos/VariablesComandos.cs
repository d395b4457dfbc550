/*
 * Holds command-name strings as public constants, grouped by area: surface geometries,
 * triangulation and contour lines, the axis with its profile and sections, and Cuadro and Retícula
 * tools, plus one extra entry. Every value starts with HTPT_, and most have the form
 * HTPT_area_element_action. Because they are const, their values are copied into each assembly
 * that uses them, so changing one needs those assemblies rebuilt.
 */
namespace NortaVia.Comandos
{
    /// <summary>
    /// Clase donde se guardarán todos los comandos principales del programa.
    /// </summary>
    public class VariablesComandos
    {
        // Superficie Poligonales
        public const string ImportarGeometrias = "HTPT_SUPERFICIE_GEOMETRIAS_IMPORTAR";
        public const string ExportarGeometrias = "HTPT_SUPERFICIE_GEOMETRIAS_EXPORTAR";
        public const string AmpliarGeometrias = "HTPT_SUPERFICIE_GEOMETRIAS_AMPLIAR";
        public const string EditarGeometrias = "HTPT_SUPERFICIE_GEOMETRIAS_EDITAR";
        public const string EliminarGeometrias = "HTPT_SUPERFICIE_GEOMETRIAS_ELIMINAR";
        /// <summary>
        /// Adds a fourth segment, PUNTO, after the action, unlike the other geometry commands.
        /// </summary>
        public const string EditarPuntoGeometrias = "HTPT_SUPERFICIE_GEOMETRIAS_EDITAR_PUNTO";
        public const string ElevacionesGeometrias = "HTPT_SUPERFICIE_GEOMETRIAS_ELEVACIONES";
        public const string LocalizarGeometrias = "HTPT_SUPERFICIE_GEOMETRIAS_LOCALIZAR";

        // Superficie Triangulación
        public const string GenerarTriangulacion = "HTPT_SUPERFICIE_TRIANGULACION_GENERAR";
        public const string EditarTriangulacion = "HTPT_SUPERFICIE_TRIANGULACION_EDITAR";
        /// <summary>
        /// Triangulación keeps EDITAR and MODIFICAR as two commands with distinct strings, as the
        /// Eje group does.
        /// </summary>
        public const string ModificarTriangulacion = "HTPT_SUPERFICIE_TRIANGULACION_MODIFICAR";
        public const string EliminarTriangulacion = "HTPT_SUPERFICIE_TRIANGULACION_ELIMINAR";

        // Superficie Curvas
        public const string GenerarCurvasNivel = "HTPT_SUPERFICIE_CURVAS_GENERAR";
        public const string EditarCurvasNivel = "HTPT_SUPERFICIE_CURVAS_EDITAR";
        public const string InsertarCurvasNivel = "HTPT_SUPERFICIE_CURVAS_INSERTAR";
        public const string EliminarCurvasNivel = "HTPT_SUPERFICIE_CURVAS_ELIMINAR";

        // Eje
        public const string GenerarEje = "HTPT_EJE_GENERAR";
        /// <summary>
        /// Eje commands skip the element segment, e.g. HTPT_EJE_EDITAR, so they are one segment
        /// shorter than the perfil and secciones names.
        /// </summary>
        public const string EditarEje = "HTPT_EJE_EDITAR";
        public const string EliminarEje = "HTPT_EJE_ELIMINAR";
        public const string ModificarEje = "HTPT_EJE_MODIFICAR";

        // Eje Perfil
        public const string GenerarEjePerfil = "HTPT_EJE_PERFIL_GENERAR";
        public const string EditarEjePerfil = "HTPT_EJE_PERFIL_EDITAR";
        public const string EliminarEjePerfil = "HTPT_EJE_PERFIL_ELIMINAR";

        // Eje Secciones
        public const string GenerarEjeSecciones = "HTPT_EJE_SECCIONES_GENERAR";
        public const string EditarEjeSecciones = "HTPT_EJE_SECCIONES_EDITAR";
        public const string EliminarEjeSecciones = "HTPT_EJE_SECCIONES_ELIMINAR";

        // Herramientas Cuadro
        public const string GenerarCuadro = "HTPT_HERRAMIENTAS_CUADRO_GENERAR";
        public const string EditarCuadro = "HTPT_HERRAMIENTAS_CUADRO_EDITAR";
        public const string EliminarCuadro = "HTPT_HERRAMIENTAS_CUADRO_ELIMINAR";

        // Herramientas Retícula
        public const string GenerarReticula = "HTPT_HERRAMIENTAS_RETICULA_GENERAR";
        public const string EditarReticula = "HTPT_HERRAMIENTAS_RETICULA_EDITAR";
        public const string EliminarReticula = "HTPT_HERRAMIENTAS_RETICULA_ELIMINAR";

        // TOPOGRAFIA EXTRA
        public const string Pruebas = "HTPT_TOPOGRAFIA_EXTRA";
    }
}
