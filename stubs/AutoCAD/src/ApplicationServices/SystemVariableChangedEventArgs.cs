// Part of the stand-in for the AutoCAD .NET API (AutoCAD can't be had here): tells which system variable changed.
using System;

namespace Autodesk.AutoCAD.ApplicationServices
{
    public delegate void SystemVariableChangedEventHandler(object sender, SystemVariableChangedEventArgs e);

    public class SystemVariableChangedEventArgs : EventArgs
    {
        internal SystemVariableChangedEventArgs(string name) { Name = name; }

        public string Name { get; }
    }
}
