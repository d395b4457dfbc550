/*
 * An AutoCAD extension application that reports how many documents are open in an alert dialog. It
 * reports once when AutoCAD loads it, and again whenever a document is created. Both paths call
 * the same counting method, which reads the shared document collection field.
 */
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.ApplicationServices.Core;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.EditorInput;
using Application = Autodesk.AutoCAD.ApplicationServices.Core.Application;


namespace NortaVia.Comandos
{
    class Initialization : IExtensionApplication
    {
        /// <summary>
        /// Read once when the object is constructed, then shared by Initialize, the event handler
        /// and CountDocuments.
        /// </summary>
        DocumentCollection docMgr = Application.DocumentManager;

        public void Initialize()
        {
            // Reports the documents already open at load time, before the handler exists.
            CountDocuments();
            // Register a decidated eventhandler
            docMgr.DocumentCreated +=
            new Autodesk.AutoCAD.ApplicationServices.
               DocumentCollectionEventHandler(DocumentCreated);
        }

        public void Terminate()
        {
        }

        private void DocumentCreated(
          object sender, Autodesk.AutoCAD.ApplicationServices.
         DocumentCollectionEventArgs e)
        {
            // Each created document gets the same alert as at load.
            CountDocuments();
        }
        private void CountDocuments()
        {
            int Count = docMgr.Count;
            // Chooses the message by count: 0 gives "No files", 1 gives "1st file", and 3 gives
            // "Count of files: 3".
            switch(Count)
            {
                case 0:
                    Application.ShowAlertDialog(
                    "DocumentCreated\nNo files");
                    break;
                case 1:
                    Application.ShowAlertDialog(
                        "DocumentCreated\n1st file");
                        break;
                default:
                    Application.ShowAlertDialog(
                         "DocumentCreated\n" + "Count of files: " +
                          Count.ToString());
                    break;
            }
        }
    }
}
