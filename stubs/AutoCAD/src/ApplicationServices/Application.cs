// Part of the stand-in for the AutoCAD .NET API (AutoCAD can't be had here): the application class of the managed layer, over the same state as Core.Application.
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace Autodesk.AutoCAD.ApplicationServices
{
    public static class Application
    {
        public static DocumentCollection DocumentManager { get { return Core.Application.DocumentManager; } }

        public static object AcadApplication { get; } = new AcadApplication();

        public static void SetSystemVariable(string name, object value)
        {
            Core.Application.SetSystemVariable(name, value);
        }

        public static DialogResult ShowModalDialog(IWin32Window owner, Form formToShow, bool persistSizeAndPosition)
        {
            return formToShow.ShowDialog(owner);
        }

        public static DialogResult ShowModalDialog(IntPtr owner, Form formToShow, bool persistSizeAndPosition)
        {
            return formToShow.ShowDialog();
        }

        /// <summary>The alert is printed on the command line, so a run needs no one to close it.</summary>
        public static void ShowAlertDialog(string message)
        {
            CommandLine.WriteMessage(message + "\n");
        }
    }

    /// <summary>The automation object of the application: Path is the folder the host runs from.</summary>
    public sealed class AcadApplication
    {
        public string Path { get; } = System.IO.Path.GetDirectoryName((Assembly.GetEntryAssembly() ?? typeof(AcadApplication).Assembly).Location);
    }
}
