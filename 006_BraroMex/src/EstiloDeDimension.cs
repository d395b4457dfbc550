using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;

using GALDANEX;

namespace BraroMex
{
    /// <summary>
    /// Wraps one named dimension style record of a document's database. Construction reuses an
    /// existing record of the same name or creates a new one, so two instances with one name share
    /// a record.
    /// </summary>
    internal class EstiloDeDimension : GALDANEXObjeto
    {
        protected DimStyleTableRecord DimStyleTableRecord;
        protected Documento Documento;
        internal override string GALDANEXTipo => "GALDANEXEstiloDeDimension";
        internal override string HandlePadre => Documento.Handle;
        internal override DBObject DBObject => DimStyleTableRecord;

        #region Constructor
        /// <summary>
        /// DimTam is written straight into Dimtad, the vertical text position, and only when a new
        /// record is created; a reused record keeps its own settings.
        /// </summary>
        internal EstiloDeDimension(Documento Documento, string Nombre, int DimTam) : base (Documento)
        {
            this.Documento = Documento;

            // Variables de entorno
            Documento.Database.DisableUndoRecording(true);

            // Creación de dimStyle
            try
            {
                // Undo recording stays off for the whole transaction and is turned back on in the
                // finally block, even when an AutoCAD exception is caught.
                using (Transaction Trámite = Documento.Database.TransactionManager.StartTransaction())
                {
                    DimStyleTable DimStyleTable = Trámite.GetObject(Documento.Database.DimStyleTableId, OpenMode.ForWrite) as DimStyleTable;                              // Obtener la Estructura desde la base de datos activa abierta para escritura

                    // Agregar registro de dimensión en la Estructura (si aun no existe)
                    if (DimStyleTable.Has(Nombre)) DimStyleTableRecord = Trámite.GetObject(DimStyleTable[Nombre], OpenMode.ForWrite) as DimStyleTableRecord;          // Si ya hay estilos de dimensión con este mismo nombre, obtener el primero y usarlo (invitando a la colisión si varia el color o tamaño).
                    else
                    {
                        DimStyleTableRecord = new DimStyleTableRecord();                                                                       // Si no, generar uno nuevo...
                        DimStyleTableRecord.Name = Nombre;                                                                                     // Asignándole un nombre.
                        DimStyleTableRecord.Dimtih = false;                                                                                    // Sin alteración de texto (fuera de línea).
                        DimStyleTableRecord.Dimtad = DimTam;                                                                                   // Posición vertical del texto.
                        DimStyleTableRecord.Dimjust = 0;                                                                                       // Alineado con el texto al centro.
                        DimStyleTableRecord.Dimsd1 = true;                                                                                     // Anulado de línea de dimensión 1 habilitado.
                        DimStyleTableRecord.Dimsd2 = true;                                                                                     // Anulado de línea de dimensión 2 habilitado.
                        DimStyleTableRecord.Dimse1 = true;                                                                                     // Anulado de línea de extensión 1 habilitado.
                        DimStyleTableRecord.Dimse2 = true;                                                                                     // Anulado de línea de extensión 2 habilitado.

                        DimStyleTable.Add(DimStyleTableRecord);                                                                                // y agregarlo a la lista de Estilos de dimensión de la base de datos activa.
                        // A new record must be added to the table before AddNewlyCreatedDBObject,
                        // and both must happen before Commit, or the record is not saved.
                        Trámite.AddNewlyCreatedDBObject(DimStyleTableRecord, true);                                                            // Añadir al Trámite de dimensión editor.
                    }

                    Trámite.Commit();                                                                                                          // Confirmar la finalización del trámite
                }
            }
            catch (Autodesk.AutoCAD.Runtime.Exception Error)
            {
                // Only AutoCAD runtime exceptions are reported here; construction then goes on and
                // may leave DimStyleTableRecord null or not yet in the database.
                WebService.SendException(System.Reflection.Assembly.GetExecutingAssembly(), Error, this, null);
            }
            finally
            {
                Documento.Database.DisableUndoRecording(false);
            }

            // Runs after the transaction ends, so the base properties see the committed record.
            InicializarGALDANEXPropiedades();
        }

        /// <summary>
        /// Erases the style record with undo recording and erase protection both turned off, and
        /// turns both back on in the finally block whatever the outcome.
        /// </summary>
        internal void Borrar()
        {
            // Variables de entorno
            Documento.Database.DisableUndoRecording(true);
            Documento.EraseProtection.Disable();

            // Borrar objeto
            try
            {
                using (Transaction Trámite = Documento.Database.TransactionManager.StartTransaction())
                {
                    // Reopens the record by ObjectId because the stored reference came from a
                    // transaction that has already ended.
                    DimStyleTableRecord = Trámite.GetObject(DimStyleTableRecord.ObjectId, OpenMode.ForWrite) as DimStyleTableRecord;
                    DimStyleTableRecord.Erase(true);

                    Trámite.Commit();
                }
            }
            catch (Autodesk.AutoCAD.Runtime.Exception Error)
            {
                WebService.SendException(System.Reflection.Assembly.GetExecutingAssembly(), Error, this, null);
            }
            finally
            {
                Documento.Database.DisableUndoRecording(false);
                Documento.EraseProtection.Enable();
            }

            // Disposes of the managed wrapper after the commit; the instance should not be used
            // again after Borrar.
            DimStyleTableRecord.Dispose();
        }
        #endregion
    }
}
