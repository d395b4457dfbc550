/*
 * Adds an internal initialization entry point to the static partial Catalogos class; the entry
 * point checks the Inicializado flag first.
 */
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.ApplicationServices;
using System.Runtime.CompilerServices;

using IApp = Autodesk.AutoCAD.ApplicationServices.Application;
using Application = Autodesk.AutoCAD.ApplicationServices.Application;
using RalmeRio;
using ZennoZa;

namespace VelviLia
{
    public static partial class Catalogos
    {
        /// <summary>
        /// When Inicializado is true, the call returns at once, so callers may invoke it
        /// repeatedly.
        /// </summary>
        internal static void Inicializar() { if (Inicializado) return; }
    }
}
