// Part of the stand-in for the AutoCAD .NET API (AutoCAD can't be had here): an open drawing with its database, editor and command events.
using System;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;

namespace Autodesk.AutoCAD.ApplicationServices
{
    public delegate void CommandEventHandler(object sender, CommandEventArgs e);

    public class CommandEventArgs : EventArgs
    {
        internal CommandEventArgs(string globalCommandName) { GlobalCommandName = globalCommandName; }

        public string GlobalCommandName { get; }
    }

    public sealed class Document
    {
        internal Document(Database database)
        {
            Database = database;
            Editor = new Editor(this);
        }

        public Database Database { get; }

        public Editor Editor { get; }

        public Autodesk.AutoCAD.DatabaseServices.TransactionManager TransactionManager { get { return Database.TransactionManager; } }

        public event CommandEventHandler CommandWillStart;
        public event CommandEventHandler CommandEnded;
        public event CommandEventHandler CommandCancelled;
        public event CommandEventHandler CommandFailed;

        public DocumentLock LockDocument()
        {
            return new DocumentLock();
        }

        /// <summary>Queues the text for the command line: it runs once the current command has ended.</summary>
        public void SendStringToExecute(string command, bool activate, bool wrapUpInactiveDoc, bool echoCommand)
        {
            CommandLine.Queue(command);
        }

        internal void OnCommandWillStart(string name) { CommandWillStart?.Invoke(this, new CommandEventArgs(name)); }
        internal void OnCommandEnded(string name) { CommandEnded?.Invoke(this, new CommandEventArgs(name)); }
        internal void OnCommandCancelled(string name) { CommandCancelled?.Invoke(this, new CommandEventArgs(name)); }
        internal void OnCommandFailed(string name) { CommandFailed?.Invoke(this, new CommandEventArgs(name)); }
    }

    /// <summary>The console runs one command at a time on one thread, so holding the lock needs nothing more.</summary>
    public sealed class DocumentLock : IDisposable
    {
        internal DocumentLock() { }

        public void Dispose() { }
    }
}
