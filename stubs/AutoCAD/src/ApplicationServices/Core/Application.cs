// Part of the stand-in for the AutoCAD .NET API (AutoCAD can't be had here): the application with its one open drawing, system variables and events.
using System;
using System.Collections.Generic;
using Autodesk.AutoCAD.Windows;

namespace Autodesk.AutoCAD.ApplicationServices.Core
{
    public static class Application
    {
        private static readonly Dictionary<string, object> SystemVariables = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase)
        {
            { "CMDECHO", (short)1 },
            { "WSCURRENT", "Drafting & Annotation" },
            { "RIBBONSTATE", (short)0 },
        };

        public static DocumentCollection DocumentManager { get; } = new DocumentCollection();

        public static Window MainWindow { get; } = new Window();

        public static event EventHandler Idle;

        public static event SystemVariableChangedEventHandler SystemVariableChanged;

        public static object GetSystemVariable(string name)
        {
            return SystemVariables[name];
        }

        public static void SetSystemVariable(string name, object value)
        {
            object old;
            SystemVariables.TryGetValue(name, out old);
            SystemVariables[name] = value;
            if (!Equals(old, value)) SystemVariableChanged?.Invoke(null, new SystemVariableChangedEventArgs(name));
        }

        /// <summary>An alert goes to the command line: the console has no one to close a message box.</summary>
        public static void ShowAlertDialog(string message)
        {
            CommandLine.WriteMessage("\n** " + message + " **\n");
        }

        public static bool? ShowModalWindow(IntPtr owner, System.Windows.Window window)
        {
            return window.ShowDialog();
        }

        internal static void RaiseIdle()
        {
            Idle?.Invoke(null, EventArgs.Empty);
        }
    }
}
