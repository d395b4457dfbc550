/*
 * Static catalog data published under the "v1" key: fixed unit indices with their labels, plus
 * manufacturer, material, series, thickness and diameter collections and a jagged numeric table.
 * Initializers run in textual order when the type first initializes, so Inicializar is called
 * after Unidades is built.
 */
using System.Collections.Generic;

namespace BraroMex
{
    // Catálogos publicados en el JSON bajo la clave "v1".
    internal static partial class CatalogosV1
    {
        // =====================================================================
        // UNIDADES SELECCIONABLES POR EL USUARIO
        // =====================================================================
        // Índices FIJOS: no pueden renumerarse ni reordenarse.
        internal const int UnidadMilimetro = 0;
        internal const int UnidadCentimetro = 1;
        internal const int UnidadPulgada = 2;
        /// <summary>
        /// Array positions must match the unit constants, so Unidades[UnidadPulgada] is "in" and
        /// Unidades[UnidadCentimetro] is "cm".
        /// </summary>
        internal static readonly string[] Unidades = { "mm", "cm", "in" };

        /// <summary>
        /// The bool exists only so Inicializar runs once during type initialization, before any
        /// static constructor body.
        /// </summary>
        private static readonly bool Inicializado = Inicializar();

        // =====================================================================
        // MARCAS FABRICANTE
        // =====================================================================
        internal static readonly List<Marca> Marcas;

        // =====================================================================
        // Materiales, series, espesores, diámetros
        // =====================================================================
        internal static readonly Dictionary<string, Material> Materiales;
        internal static readonly Dictionary<string, Serie> Series;
        internal static readonly Dictionary<string, Espesor> Espesores;
        internal static readonly Dictionary<string, Diametro> Diametros;

        // =====================================================================
        // EHSC
        // =====================================================================
        internal static readonly double[][] EHSC;
    }
}
