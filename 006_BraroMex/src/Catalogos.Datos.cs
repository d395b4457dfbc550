/*
 * Holds the shared static catalogue data: unit names with index constants, a list of brands, four
 * lookup dictionaries keyed by name (materials, series, thicknesses, diameters), and the EHSC
 * table of partial-flow ratios for a circular pipe. Everything is static, so every caller reads
 * the same instances. The readonly modifiers fix the field references only, so the collections
 * remain mutable and can be filled after the type is set up. In EHSC each row is {Q/Qo, d/D,
 * V/Vo}. For example, the row for d/D 0.50 gives Q/Qo 0.5000 and V/Vo 1.0000, so a half-full pipe
 * carries half the full flow at full-pipe velocity. Column 0 only rises through the table, so a
 * flow ratio maps to one depth. Its largest value is 1.0757, at d/D 0.94, so no row covers a
 * larger Q/Qo.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using acadApp = Autodesk.AutoCAD.ApplicationServices.Application;

namespace BraroMex
{
#region Configuracion_y_Datos
internal static partial class Catalogos
{
    /// <summary>
    /// Set by the static constructor (Catalogos.Carga.cs) when it loads the catalogue.
    /// </summary>
    private static readonly bool Inicializado;
    /// <summary>
    /// Unit labels are looked up by position, so the order of this array must match the three index
    /// constants below. Reordering the array or adding an entry in the middle would silently change
    /// which label each constant selects.
    /// </summary>
    internal static readonly string[] Unidades = { "mm", "cm", "inch" };
    /// <summary>
    /// The value is an index into Unidades rather than a scale factor. For example,
    /// Unidades[UnidadMilimetro] is "mm".
    /// </summary>
    internal const int UnidadMilimetro = 0;
    internal const int UnidadCentimetro = 1;
    /// <summary>
    /// Selects the last entry, so Unidades[UnidadPulgada] is "inch". Any index outside 0..2 would
    /// make the array lookup throw IndexOutOfRangeException.
    /// </summary>
    internal const int UnidadPulgada = 2;
    /// <summary>
    /// Brands are kept in a List rather than a dictionary. Insertion order is therefore preserved
    /// and duplicate entries are allowed, and finding a brand means scanning the list.
    /// </summary>
    internal static readonly List<Marca> Marcas = new List<Marca>();
    /// <summary>
    /// Keys compare with OrdinalIgnoreCase, so "PVC" and "pvc" refer to the same material. Calling
    /// Add with a key that differs from an existing one only by case throws ArgumentException,
    /// whereas assigning through the indexer replaces the existing entry.
    /// </summary>
    internal static readonly Dictionary<string, Material> Materiales = new Dictionary<string, Material>(StringComparer.OrdinalIgnoreCase);
    /// <summary>
    /// Uses the same case-insensitive ordinal comparison as Materiales, so a series name matches
    /// regardless of how its letters are cased.
    /// </summary>
    internal static readonly Dictionary<string, Serie> Series = new Dictionary<string, Serie>(StringComparer.OrdinalIgnoreCase);
    /// <summary>
    /// Thickness entries are keyed by a string, not by a number. Two keys that denote the same
    /// value but are written differently are therefore distinct; only a difference in letter case
    /// is ignored.
    /// </summary>
    internal static readonly Dictionary<string, Espesor> Espesores = new Dictionary<string, Espesor>(StringComparer.OrdinalIgnoreCase);
    /// <summary>
    /// Diameters also use string keys with case-insensitive matching. As with Espesores, the
    /// comparison is on the text of the key and not on its numeric value.
    /// </summary>
    internal static readonly Dictionary<string, Diametro> Diametros = new Dictionary<string, Diametro>(StringComparer.OrdinalIgnoreCase);
    /// <summary>
    /// Hydraulic elements of a partly full circular section (Manning, n constant): each row holds
    /// the flow ratio Q/Qo, the depth ratio d/D and the velocity ratio V/Vo, for d/D from 0.01 to
    /// 0.94 in steps of 0.01. With θ = 2·acos(1 − 2·d/D), A/Ao = (θ − sin θ)/2π, R/Ro = 1 − sin θ/θ,
    /// V/Vo = (R/Ro)^(2/3) and Q/Qo = A/Ao·V/Vo. Column 0 ascends up to the largest flow, at d/D 0.94.
    /// </summary>
    internal static readonly double[][] EHSC =
    {
        new double[] { 0.0002, 0.01, 0.0890 },
        new double[] { 0.0007, 0.02, 0.1408 },
        new double[] { 0.0016, 0.03, 0.1839 },
        new double[] { 0.0030, 0.04, 0.2221 },
        new double[] { 0.0048, 0.05, 0.2569 },
        new double[] { 0.0071, 0.06, 0.2892 },
        new double[] { 0.0098, 0.07, 0.3194 },
        new double[] { 0.0130, 0.08, 0.3480 },
        new double[] { 0.0167, 0.09, 0.3752 },
        new double[] { 0.0209, 0.10, 0.4012 },
        new double[] { 0.0255, 0.11, 0.4260 },
        new double[] { 0.0306, 0.12, 0.4500 },
        new double[] { 0.0361, 0.13, 0.4730 },
        new double[] { 0.0421, 0.14, 0.4953 },
        new double[] { 0.0486, 0.15, 0.5168 },
        new double[] { 0.0555, 0.16, 0.5376 },
        new double[] { 0.0629, 0.17, 0.5578 },
        new double[] { 0.0707, 0.18, 0.5775 },
        new double[] { 0.0789, 0.19, 0.5965 },
        new double[] { 0.0876, 0.20, 0.6151 },
        new double[] { 0.0966, 0.21, 0.6331 },
        new double[] { 0.1061, 0.22, 0.6507 },
        new double[] { 0.1160, 0.23, 0.6678 },
        new double[] { 0.1263, 0.24, 0.6844 },
        new double[] { 0.1370, 0.25, 0.7007 },
        new double[] { 0.1480, 0.26, 0.7165 },
        new double[] { 0.1595, 0.27, 0.7320 },
        new double[] { 0.1712, 0.28, 0.7471 },
        new double[] { 0.1834, 0.29, 0.7618 },
        new double[] { 0.1958, 0.30, 0.7761 },
        new double[] { 0.2086, 0.31, 0.7902 },
        new double[] { 0.2218, 0.32, 0.8038 },
        new double[] { 0.2352, 0.33, 0.8172 },
        new double[] { 0.2489, 0.34, 0.8302 },
        new double[] { 0.2629, 0.35, 0.8430 },
        new double[] { 0.2772, 0.36, 0.8554 },
        new double[] { 0.2918, 0.37, 0.8675 },
        new double[] { 0.3066, 0.38, 0.8794 },
        new double[] { 0.3217, 0.39, 0.8909 },
        new double[] { 0.3370, 0.40, 0.9022 },
        new double[] { 0.3525, 0.41, 0.9132 },
        new double[] { 0.3682, 0.42, 0.9239 },
        new double[] { 0.3842, 0.43, 0.9343 },
        new double[] { 0.4003, 0.44, 0.9445 },
        new double[] { 0.4165, 0.45, 0.9544 },
        new double[] { 0.4330, 0.46, 0.9640 },
        new double[] { 0.4495, 0.47, 0.9734 },
        new double[] { 0.4662, 0.48, 0.9825 },
        new double[] { 0.4831, 0.49, 0.9914 },
        new double[] { 0.5000, 0.50, 1.0000 },
        new double[] { 0.5170, 0.51, 1.0084 },
        new double[] { 0.5341, 0.52, 1.0165 },
        new double[] { 0.5513, 0.53, 1.0243 },
        new double[] { 0.5685, 0.54, 1.0319 },
        new double[] { 0.5857, 0.55, 1.0393 },
        new double[] { 0.6030, 0.56, 1.0464 },
        new double[] { 0.6202, 0.57, 1.0533 },
        new double[] { 0.6375, 0.58, 1.0599 },
        new double[] { 0.6547, 0.59, 1.0663 },
        new double[] { 0.6718, 0.60, 1.0724 },
        new double[] { 0.6889, 0.61, 1.0783 },
        new double[] { 0.7060, 0.62, 1.0839 },
        new double[] { 0.7229, 0.63, 1.0893 },
        new double[] { 0.7397, 0.64, 1.0944 },
        new double[] { 0.7564, 0.65, 1.0993 },
        new double[] { 0.7729, 0.66, 1.1039 },
        new double[] { 0.7893, 0.67, 1.1083 },
        new double[] { 0.8055, 0.68, 1.1124 },
        new double[] { 0.8215, 0.69, 1.1162 },
        new double[] { 0.8372, 0.70, 1.1198 },
        new double[] { 0.8527, 0.71, 1.1231 },
        new double[] { 0.8680, 0.72, 1.1261 },
        new double[] { 0.8829, 0.73, 1.1288 },
        new double[] { 0.8976, 0.74, 1.1313 },
        new double[] { 0.9119, 0.75, 1.1335 },
        new double[] { 0.9258, 0.76, 1.1353 },
        new double[] { 0.9394, 0.77, 1.1369 },
        new double[] { 0.9525, 0.78, 1.1382 },
        new double[] { 0.9652, 0.79, 1.1391 },
        new double[] { 0.9775, 0.80, 1.1397 },
        new double[] { 0.9892, 0.81, 1.1400 },
        new double[] { 1.0004, 0.82, 1.1399 },
        new double[] { 1.0110, 0.83, 1.1395 },
        new double[] { 1.0211, 0.84, 1.1387 },
        new double[] { 1.0304, 0.85, 1.1374 },
        new double[] { 1.0391, 0.86, 1.1358 },
        new double[] { 1.0471, 0.87, 1.1337 },
        new double[] { 1.0542, 0.88, 1.1311 },
        new double[] { 1.0605, 0.89, 1.1280 },
        new double[] { 1.0658, 0.90, 1.1243 },
        new double[] { 1.0701, 0.91, 1.1200 },
        new double[] { 1.0733, 0.92, 1.1151 },
        new double[] { 1.0752, 0.93, 1.1093 },
        new double[] { 1.0757, 0.94, 1.1027 }
    };
}
#endregion
}
