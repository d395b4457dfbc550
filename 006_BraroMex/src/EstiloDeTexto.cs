/*
 * Wraps one text style record in the document's database. The constructor finds the record by name
 * or creates it. Actualizar rewrites its font and size and remembers the previous size. The
 * Aplicar overloads assign the style to MText and aligned dimensions. The TieneCambiosDeUsuario
 * overloads compare an entity against the style, and Borrar erases the record. Every database
 * write runs with undo recording switched off, and recording is switched back on in a finally
 * block. AutoCAD exceptions are reported through WebService.SendException instead of being
 * rethrown.
 */
using System;
using System.Drawing;
using System.Reflection;

using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.GraphicsInterface;
using Autodesk.AutoCAD.Runtime;

using GALDANEX;

namespace BraroMex
{
    internal class EstiloDeTexto : GALDANEXObjeto
    {
        protected TextStyleTableRecord TextStyleTableRecord;
        protected Documento Documento;
        /// <summary>
        /// Text size held before the latest Actualizar; it stays 0 until Actualizar first runs.
        /// </summary>
        private double UltimoTamaño;

        internal override string GALDANEXTipo => "GALDANEXEstiloDeTexto";

        internal override string HandlePadre => Documento.Handle;

        internal override DBObject DBObject => TextStyleTableRecord;
        /// <summary>
        /// A new Font is built on each access from the record's typeface and size. Bold and italic
        /// flags are OR-ed together; Regular adds nothing.
        /// </summary>
        internal Font Fuente => new Font(TextStyleTableRecord.Font.TypeFace, Convert.ToSingle(TextStyleTableRecord.TextSize), ((TextStyleTableRecord.Font.Bold) ? FontStyle.Bold : FontStyle.Regular) | ((TextStyleTableRecord.Font.Italic) ? FontStyle.Italic : FontStyle.Regular));
        internal double Tamaño => TextStyleTableRecord.TextSize;

        #region Constructor
        /// <summary>
        /// If a style named Nombre already exists, it is reused as stored and the Fuente argument
        /// is ignored, so its font and size are not changed.
        /// </summary>
        internal EstiloDeTexto(Documento Documento, string Nombre, Font Fuente) : base (Documento)
        {
            this.Documento = Documento;

            // Variables de entorno
            Documento.Database.DisableUndoRecording(true);

            // Creación de textStyle
            try
            {
                using (Transaction Trámite = Documento.Database.TransactionManager.StartTransaction())
                {
                    // The table is opened for write because a new record may have to be added to
                    // it.
                    TextStyleTable TextStyleTable = Trámite.GetObject(Documento.Database.TextStyleTableId, OpenMode.ForWrite) as TextStyleTable;                                   // Obtener la Estructura desde la base de datos activa abierta para escritura

                    // Agregar registro de texto en la Estructura (si aun no existe)
                    if (TextStyleTable.Has(Nombre)) TextStyleTableRecord = Trámite.GetObject(TextStyleTable[Nombre], OpenMode.ForWrite) as TextStyleTableRecord;  // Si ya hay estilos de texto con este mismo nombre, obtener el primero y usarlo (invitando a la colisión si varia el color o tamaño).
                    else
                    {
                        TextStyleTableRecord = new TextStyleTableRecord();                                                                          // Si no, generar uno nuevo...
                        TextStyleTableRecord.Name = Nombre;                                                                                         // Asignándole un nombre.
                        TextStyleTableRecord.Font = new FontDescriptor(Fuente.Name, Fuente.Bold, Fuente.Italic, 0, 0);                              // Asignándole una fuente.
                        // Font.Size is copied as is into TextSize, with no unit conversion.
                        TextStyleTableRecord.TextSize = Fuente.Size;                                                                                // Asignándole un tamaño.

                        TextStyleTable.Add(TextStyleTableRecord);                                                                                   // y agregarlo a la lista de estilos de texto de la base de datos activa.
                        // Must follow Add so the transaction takes charge of the new record and
                        // commits it.
                        Trámite.AddNewlyCreatedDBObject(TextStyleTableRecord, true);                                                                // Añadir al Trámite de texto editor.
                    }

                    Trámite.Commit();                                                                                                               // Confirmar la finalización del trámite
                }
            }
            catch (Autodesk.AutoCAD.Runtime.Exception Error)
            {
                // The error is reported, not rethrown, so construction continues to the property
                // initialization below.
                WebService.SendException(Assembly.GetExecutingAssembly(), Error, null, null);
            }
            finally
            {
                Documento.Database.DisableUndoRecording(false);
            }

            InicializarGALDANEXPropiedades();
        }
        #endregion

        internal void Actualizar(Font Fuente)
        {
            Documento.Database.DisableUndoRecording(true);

            // The old size is saved before the change so TieneCambiosDeUsuario(MText) can still
            // recognise text that carries the pre-update height.
            UltimoTamaño = TextStyleTableRecord.TextSize;

            try
            {
                using (Transaction Trámite = Documento.Database.TransactionManager.StartTransaction())
                {
                    // The record is opened again by ObjectId inside this transaction so that the
                    // changes are written under it.
                    TextStyleTableRecord = Trámite.GetObject(TextStyleTableRecord.ObjectId, OpenMode.ForWrite) as TextStyleTableRecord;    // Obtener la Estructura desde la base de datos activa abierta para escritura

                    TextStyleTableRecord.Font = new FontDescriptor(Fuente.Name, Fuente.Bold, Fuente.Italic, 0, 0);                  // Asignándole una fuente.
                    TextStyleTableRecord.TextSize = Fuente.Size;                                                                    // Asignándole un tamaño.

                    Trámite.Commit();                                                                                               // Confirmar la finalización del trámite
                }
            }
            catch (Autodesk.AutoCAD.Runtime.Exception Error)
            {
                WebService.SendException(Assembly.GetExecutingAssembly(), Error, null, null);
            }
            finally { Documento.Database.DisableUndoRecording(false); }
        }
        /// <summary>
        /// Works directly on an MText the caller already holds open for write; otherwise it opens
        /// its own transaction. Unlike the other methods, errors here reach the caller.
        /// </summary>
        internal void Aplicar(MText MText)
        {
            if (MText.IsWriteEnabled)
            {
                MText.TextStyleId = ObjectId;
                // The height is set explicitly because MText keeps its own text height apart from
                // the style's.
                MText.TextHeight = Tamaño;
            }
            else
            {
                using (Transaction Trámite = Documento.Database.TransactionManager.StartTransaction())
                {
                    MText = Trámite.GetObject(MText.ObjectId, OpenMode.ForWrite) as MText;
                    MText.TextStyleId = ObjectId;
                    MText.TextHeight = Tamaño;

                    Trámite.Commit();
                }
            }
        }
        /// <summary>
        /// Only the style is assigned; the dimension's text height is left as it is.
        /// </summary>
        internal void Aplicar(AlignedDimension AlignedDimension)
        {
            if (AlignedDimension.IsWriteEnabled) AlignedDimension.TextStyleId = ObjectId;
            else
            {
                using (Transaction Trámite = Documento.Database.TransactionManager.StartTransaction())
                {
                    AlignedDimension = Trámite.GetObject(AlignedDimension.ObjectId, OpenMode.ForWrite) as AlignedDimension;
                    AlignedDimension.TextStyleId = ObjectId;

                    Trámite.Commit();
                }
            }
        }
        /// <summary>
        /// True when the MText uses another style or a height other than UltimoTamaño. Example:
        /// after Actualizar from 2.5 to 3.0, text at 2.5 gives false, text at 4.0 gives true. The
        /// comparison is exact.
        /// </summary>
        internal bool TieneCambiosDeUsuario(MText MText)
        {
            if (MText.TextStyleId != ObjectId) return true;
            if (MText.TextHeight != UltimoTamaño) return true;

            return false;
        }
        /// <summary>
        /// Only the style is compared, because Aplicar sets nothing else on dimensions.
        /// </summary>
        internal bool TieneCambiosDeUsuario(AlignedDimension AlignedDimension)
        {
            if (AlignedDimension.TextStyleId != ObjectId) return true;

            return false;
        }

        internal void Borrar()
        {
            Documento.Database.DisableUndoRecording(true);
            // Erase protection is lifted only for this erase and switched back on in the finally
            // block.
            Documento.EraseProtection.Disable();

            try
            {
                using (Transaction Trámite = Documento.Database.TransactionManager.StartTransaction())
                {
                    TextStyleTableRecord = Trámite.GetObject(TextStyleTableRecord.ObjectId, OpenMode.ForWrite) as TextStyleTableRecord;
                    TextStyleTableRecord.Erase(true);

                    Trámite.Commit();
                }
            }
            catch (Autodesk.AutoCAD.Runtime.Exception Error)
            {
                WebService.SendException(Assembly.GetExecutingAssembly(), Error, null, null);
            }
            finally
            {
                Documento.Database.DisableUndoRecording(false);
                Documento.EraseProtection.Enable();
            }

            // The record is disposed, so no other member of this object should be used after
            // Borrar.
            TextStyleTableRecord.Dispose();
        }
    }
}
