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
    /// Set by the static constructor (Catalogos.2.cs) when it loads the catalogue.
    /// </summary>
    private static readonly bool Inicializado;
    /// <summary>
    /// The position of each name must agree with the Unidad constants below. Reordering this array
    /// without changing them makes a unit index show the wrong name.
    /// </summary>
    internal static readonly string[] Unidades = { "mm", "cm", "inch" };
    internal const int UnidadMilimetro = 0;
    internal const int UnidadCentimetro = 1;
    internal const int UnidadPulgada = 2;
    /// <summary>
    /// This is a list, not a keyed dictionary like the collections that follow. It keeps insertion
    /// order and accepts duplicate brands.
    /// </summary>
    internal static readonly List<Marca> Marcas = new List<Marca>();
    /// <summary>
    /// Keys ignore case and use ordinal comparison, so "PVC" and "pvc" name the same entry. Adding
    /// a key that differs only in case throws, just like an exact duplicate.
    /// </summary>
    internal static readonly Dictionary<string, Material> Materiales = new Dictionary<string, Material>(StringComparer.OrdinalIgnoreCase);
    internal static readonly Dictionary<string, Serie> Series = new Dictionary<string, Serie>(StringComparer.OrdinalIgnoreCase);
    internal static readonly Dictionary<string, Espesor> Espesores = new Dictionary<string, Espesor>(StringComparer.OrdinalIgnoreCase);
    internal static readonly Dictionary<string, Diametro> Diametros = new Dictionary<string, Diametro>(StringComparer.OrdinalIgnoreCase);
    /// <summary>
    /// Each row starts with the nominal diameter, followed by eight values for that diameter, so
    /// every row has nine entries. Rows are in ascending order of the first column, from 14 to
    /// 1120, with no repeats. A lookup by nominal diameter has to match column 0, and a column
    /// index past 8 is out of range.
    /// </summary>
    internal static readonly double[][] EHSC =
    {
        new double[] { 14, 7.18, 7.21, 7.35, 7.76, 7.21, 6.65, 6.61, 6.88 },
        new double[] { 16, 8.21, 8.26, 8.40, 8.88, 8.25, 7.60, 7.56, 7.87 },
        new double[] { 19, 9.75, 9.81, 9.97, 10.54, 9.79, 9.02, 8.98, 9.35 },
        new double[] { 22, 11.29, 11.36, 11.54, 12.21, 11.34, 10.45, 10.40, 10.83 },
        new double[] { 25, 12.82, 12.90, 13.11, 13.87, 12.88, 11.87, 11.81, 12.30 },
        new double[] { 32, 16.42, 16.52, 16.78, 17.75, 16.49, 15.19, 15.12, 15.75 },
        new double[] { 40, 20.52, 20.64, 20.97, 22.19, 20.61, 18.99, 18.90, 19.69 },
        new double[] { 50, 25.65, 25.80, 26.21, 27.73, 25.76, 23.74, 23.63, 24.61 },
        new double[] { 63, 32.30, 32.50, 33.01, 34.93, 32.44, 29.78, 29.75, 31.00 },
        new double[] { 75, 37.95, 38.18, 38.79, 41.80, 38.15, 34.60, 34.45, 36.08 },
        new double[] { 90, 45.54, 45.81, 46.55, 49.28, 45.78, 42.09, 41.92, 43.40 },
        new double[] { 110, 55.60, 56.00, 56.80, 60.20, 56.90, 52.30, 52.00, 53.96 },
        new double[] { 125, 63.14, 63.58, 64.49, 68.30, 64.63, 59.29, 59.05, 61.04 },
        new double[] { 140, 70.69, 71.17, 72.18, 76.33, 72.34, 66.48, 66.11, 68.32 },
        new double[] { 160, 80.82, 81.39, 82.53, 87.24, 82.67, 75.98, 75.56, 78.08 },
        new double[] { 180, 91.83, 92.28, 93.57, 98.95, 93.80, 86.21, 85.75, 88.57 },
        new double[] { 200, 101.53, 102.12, 103.53, 108.75, 104.04, 95.92, 95.98, 97.35 },
        new double[] { 225, 114.25, 114.93, 116.48, 122.34, 117.09, 107.55, 107.84, 109.65 },
        new double[] { 250, 126.97, 127.70, 129.38, 135.92, 130.02, 120.01, 120.16, 121.91 },
        new double[] { 280, 142.86, 143.59, 145.46, 152.95, 146.48, 134.70, 135.68, 136.73 },
        new double[] { 315, 161.27, 162.20, 164.28, 172.66, 165.54, 152.31, 153.34, 154.43 },
        new double[] { 355, 181.14, 182.28, 184.40, 194.25, 186.28, 171.90, 172.92, 174.16 },
        new double[] { 400, 205.97, 207.35, 209.57, 219.07, 209.27, 193.45, 193.94, 196.06 },
        new double[] { 450, 232.07, 233.66, 236.16, 241.62, 235.49, 217.53, 218.16, 220.38 },
        new double[] { 500, 258.17, 259.98, 262.76, 276.90, 261.71, 238.53, 238.77, 244.28 },
        new double[] { 560, 289.15, 291.06, 293.68, 312.02, 294.66, 272.53, 273.10, 275.9},
        new double[] { 630, 325.34, 327.45, 330.08, 359.51, 332.35, 304.05, 304.60, 307.87 },
        new double[] { 710, 366.56, 368.85, 371.10, 413.23, 375.87, 342.53, 342.31, 347.3 },
        new double[] { 800, 413.04, 415.66, 418.14, 452.69, 418.35, 380.06, 380.28, 384.53 },
        new double[] { 900, 464.61, 467.32, 469.97, 540.39, 470.71, 427.53, 428.65, 431.07 },
        new double[] { 1000, 516.34, 519.27, 521.29, 599.74, 522.98, 474.57, 475.85, 477.93 },
        new double[] { 1120, 576.91, 580.02, 581.60, 702.57, 586.96, 530.61, 532.29, 532.27 }
    };
}
#endregion
}
