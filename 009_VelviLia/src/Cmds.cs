/*
 * Runs AutoCAD commands from code, either by queueing a command string on the active document or
 * by calling the editor's command method directly through a delegate built once with reflection.
 * The delegate targets Editor.Command on version 2015 and later, and RunCommand before that. The
 * version number is parsed from the install path. Comando wraps each call by turning off undo
 * recording and command echo, and restores both afterwards.
 */
using System;
using System.Reflection;
using Autodesk.AutoCAD.EditorInput;
using System.Linq.Expressions;
using Autodesk.AutoCAD.ApplicationServices.Core;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.Windows;

namespace VelviLia
{
    public class Cmds
    {
        private static readonly Int32[] Versiones = { 2013, 2014, 2015, 2016, 2017, 2018, 2019, 2020, 2021, 2022, 2023, 2024 };
        /// <summary>
        /// Built when the class is first used; if the method lookup or compilation fails, the
        /// exception surfaces as a TypeInitializationException and every later use of Cmds fails
        /// too.
        /// </summary>
        private static Action<Editor, Object[]> AcCommandRun = AcGenerateCommand();

        public Cmds() { }

        public void SimpleCommand(string command)
        {
            var doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            // Queued rather than run at once: the string executes after the current command
            // returns, and it is not echoed.
            doc.SendStringToExecute(command, false, false, false);
        }

        public void Comando(params Object[] Params)
        {
            var doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            // Undo recording stays off while the command runs, so its changes are not recorded for
            // undo; the finally block turns recording back on even if the command throws.
            doc.Database.DisableUndoRecording(true);

            Object oldEcho = Autodesk.AutoCAD.ApplicationServices.Core.Application.GetSystemVariable("CMDECHO");
            try
            {
                Autodesk.AutoCAD.ApplicationServices.Core.Application.SetSystemVariable("CMDECHO", 0);
                AcCommandRun(doc.Editor, Params);
            }
            finally
            {
                Autodesk.AutoCAD.ApplicationServices.Core.Application.SetSystemVariable("CMDECHO", oldEcho);

                doc.Database.DisableUndoRecording(false);
            }
        }

        private static Action<Autodesk.AutoCAD.EditorInput.Editor, Object[]> AcGenerateCommand()
        {
            try
            {
                String name;
                // A version of 0 from a failed parse picks RunCommand.
                name = Cmds.CurrentVersion >= 2015 ? "Command" : "RunCommand";
                var info = typeof(Autodesk.AutoCAD.EditorInput.Editor).GetMethod
                (
                    name,
                    BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance
                );

                var editor = Expression.Parameter(typeof(Autodesk.AutoCAD.EditorInput.Editor));
                var parameters = Expression.Parameter(typeof(Object[]));

                // If GetMethod found no method, info is null and Expression.Call throws here.
                var ex = Expression.Lambda<Action<Autodesk.AutoCAD.EditorInput.Editor, Object[]>>
                (
                    Expression.Call(editor, info, parameters),
                    editor, parameters
                );

                return ex.Compile();
            }
            catch (System.Exception)
            {
                throw;
            }
        }

        public static Int32 CurrentVersion
        {
            get
            {
                try
                {
                    dynamic appl = Autodesk.AutoCAD.ApplicationServices.Application.AcadApplication;
                    String version = appl.Path;
                    // Takes the last four characters of the path, so a path ending in 2024 gives
                    // 2024. A path that does not end in four digits fails conversion, and the
                    // catch returns 0.
                    String releaseNumber = version.Substring(version.Length - 4);
                    Int16 versionNumber = Convert.ToInt16(releaseNumber);
                    return versionNumber;
                }
                catch { return 0; }
            }
        }
    }
}
