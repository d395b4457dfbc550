// Part of the stand-in for the AutoCAD .NET API (AutoCAD can't be had here): the ribbon's palette set; the console shows no ribbon, so it is never created.
using System;
using Autodesk.AutoCAD.Windows;

namespace Autodesk.AutoCAD.Ribbon
{
    public static class RibbonServices
    {
        public static PaletteSet RibbonPaletteSet { get; }

        public static event EventHandler RibbonPaletteSetCreated;
    }
}
