/*
 * Shared string constants for the UI. These include pack URIs for the on and off images and, for
 * each element type, paired arrays of default layer names and style names. ElementosCapa passes
 * each pair to CrearCapasDefault and CrearEstilosDefault. The remaining strings are suffixes
 * joined to user-given names to build layer names.
 */
namespace NortaVia
{
    public class VariablesUI
    {
        /// <summary>
        /// Pack URIs to images compiled into the NortaVia assembly.
        /// </summary>
        public const string Encendido = "pack://application:,,,/NortaVia;component/Imagenes/Encendido.png";
        /// <summary>
        /// Both image URIs point into the same assembly's Imagenes folder.
        /// </summary>
        public const string Apagado = "pack://application:,,,/NortaVia;component/Imagenes/Apagado.png";

        /// <summary>
        /// Each Capas array has the same length as its Estilos array, and entries match by index:
        /// 4, 2, 3, 3, 4 and 8 entries.
        /// </summary>
        public static readonly string[] CapasSuperficie = ["Puntos", "Identificadores", "Descripciones", "Geometrías"];
        public static readonly string[] EstilosSuperficie = ["_Punto_Estilo_texto", "_Identificador_Estilo_texto", "_Descripcion_Estilo_texto", "_Geometria_Estilo_texto"];

        public static readonly string[] CapasTriangulacion = ["Triangulos", "Contornos"];
        public static readonly string[] EstilosTriangulacion = ["_Triangulos_Estilo_texto", "_Contornos_Estilo_texto"];

        public static readonly string[] CapasCurvasNivel = ["Curvas_Gruesas", "Curvas_Delgadas", "Etiquetas_Curvas"];
        public static readonly string[] EstilosCurvasNivel = ["_Curvas_Gruesas_Estilo_texto", "_Curvas_Delgadas_Estilo_texto", "_Etiquetas_Curvas_Estilo_texto"];

        public static readonly string[] CapasEje = ["Eje", "Cadenamientos", "Etiquetas_Cadenamientos"];
        public static readonly string[] EstilosEje = ["_Eje_Estilo_texto", "_Cadenamientos_Estilo_texto", "_Etiquetas_Cadenamientos_Estilo_texto"];

        public static readonly string[] CapasPerfil = ["Perfil_Longitudinal", "Reticula", "Graduación", "Marco"];
        public static readonly string[] EstilosPerfil = ["_Perfil_Longitudinal_Estilo_texto", "_Reticula_Estilo_texto", "_Graduación_Estilo_texto", "_Marco_Estilo_texto"];

        /// <summary>
        /// Reuses names from the axis and profile sets and adds three more layers.
        /// </summary>
        public static readonly string[] CapasSeccionamientos = ["Eje", "Perfil_Longitudinal", "Reticula", "Graduación", "Marco", "Instalaciones", "Cubierta", "Dren"];
        public static readonly string[] EstilosSeccionamientos = ["_Eje_Longitudinal_Estilo_texto", "_Perfil_Longitudinal_Estilo_texto", "_Reticula_Estilo_texto", "_Graduación_Estilo_texto", "_Marco_Estilo_texto", "_Instalaciones_Estilo_texto", "_Cubierta_Estilo_texto", "_Dren_Estilo_texto"];

        /// <summary>
        /// Appended after a type suffix; for example, a curve layer name ends in
        /// "_CurvasNivel__Capa_Unica".
        /// </summary>
        public static readonly string CapaUnica = "_Capa_Unica";

        /// <summary>
        /// Type suffixes start and end with an underscore, so they separate the user's name from
        /// what follows.
        /// </summary>
        public static readonly string Superficie = "_Superficie_";
        public static readonly string Triangulacion = "_Triangulacion_";
        public static readonly string CurvasNivel = "_CurvasNivel_";
        public static readonly string Eje = "_Eje_";
        public static readonly string Perfiil = "_Perfil_";
        public static readonly string Seccionamientos = "_Seccionamientos_";
    }
}
