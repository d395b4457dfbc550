/*
 * Lists the ways a precipitation source can be chosen: by station, by Thiessen polygons, or none.
 */
using System;
using System.Net.Http;
using System.Windows.Controls;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.GraphicsInterface;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.Windows;
using BraroMex;
using NetTopologySuite;
using NetTopologySuite.Geometries;
using NetTopologySuite.Index;
using Exception = Autodesk.AutoCAD.Runtime.Exception;
using Point = System.Drawing.Point;
using Polyline = Autodesk.AutoCAD.DatabaseServices.Polyline;
using Application = Autodesk.AutoCAD.ApplicationServices.Application;
using Point2 = NetTopologySuite.Geometries.Point;

namespace ZenviTo
{
    internal partial class Cuenca
    {
        // Métodos de precipitación:
        internal enum TipoDeMetodoDePrecipitacion : short
        {
            /// <summary>
            /// With no explicit values these become 0, 1 and 2 in declaration order, stored as a
            /// short, so reordering them changes any stored numbers.
            /// </summary>
            PorEstacion,
            PorPoligonosDeThiessen,
            Ninguno
        }
    }
}
