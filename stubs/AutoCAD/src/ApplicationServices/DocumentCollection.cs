// Part of the stand-in for the AutoCAD .NET API (AutoCAD can't be had here): the open drawings (one, with a new database, at start) and their events.
using System;
using System.Collections.Generic;
using System.IO;
using Autodesk.AutoCAD.DatabaseServices;

namespace Autodesk.AutoCAD.ApplicationServices
{
    public delegate void DocumentCollectionEventHandler(object sender, DocumentCollectionEventArgs e);

    public class DocumentCollectionEventArgs : EventArgs
    {
        internal DocumentCollectionEventArgs(Document document) { Document = document; }

        public Document Document { get; }
    }

    public sealed class DocumentCollection
    {
        private readonly List<Document> Documents = new List<Document>();
        private Document Active;

        internal DocumentCollection()
        {
            Add(new Database(true, false));
        }

        public event DocumentCollectionEventHandler DocumentCreated;
        public event DocumentCollectionEventHandler DocumentToBeDestroyed;
        public event DocumentCollectionEventHandler DocumentToBeDeactivated;
        public event DocumentCollectionEventHandler DocumentBecameCurrent;

        public int Count { get { return Documents.Count; } }

        public Document MdiActiveDocument
        {
            get { return Active; }
            set
            {
                if (value == Active) return;
                if (Active != null) DocumentToBeDeactivated?.Invoke(this, new DocumentCollectionEventArgs(Active));
                Active = value;
                HostApplicationServices.WorkingDatabase = value.Database;
                DocumentBecameCurrent?.Invoke(this, new DocumentCollectionEventArgs(value));
            }
        }

        /// <summary>Opens the drawing file as a new document, which becomes the current one.</summary>
        public Document Open(string fileName)
        {
            var database = new Database(false, true);
            database.ReadDwgFile(fileName, FileShare.ReadWrite, true, "");
            return Add(database);
        }

        /// <summary>Starts a new drawing, which becomes the current one, and closes the others.</summary>
        internal Document New()
        {
            foreach (var document in Documents.ToArray()) Close(document);
            Active = null;
            return Add(new Database(true, false));
        }

        private Document Add(Database database)
        {
            var document = new Document(database);
            Documents.Add(document);
            DocumentCreated?.Invoke(this, new DocumentCollectionEventArgs(document));
            MdiActiveDocument = document;
            return document;
        }

        private void Close(Document document)
        {
            DocumentToBeDestroyed?.Invoke(this, new DocumentCollectionEventArgs(document));
            Documents.Remove(document);
            document.Database.Dispose();
        }
    }
}
