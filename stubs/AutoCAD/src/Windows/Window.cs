// Part of the stand-in for the AutoCAD .NET API (AutoCAD can't be had here): an application window; the console host has no main window, so its handles are zero.
using System;
using System.Drawing;
using Autodesk.AutoCAD.Runtime;

namespace Autodesk.AutoCAD.Windows
{
    public class Window : DisposableWrapper
    {
        public IntPtr Handle { get { return IntPtr.Zero; } }

        public IntPtr UnmanagedWindow { get { return IntPtr.Zero; } }

        public virtual bool Visible { get; set; }

        public virtual Size Size { get; set; }
    }
}
