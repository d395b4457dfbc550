/*
 * Finds or creates one named AutoCAD layer in a document's layer table, reads its properties, and
 * writes changes back. The constructors open the layer table for write and reuse an existing layer
 * unchanged, or create one with the settings supplied. Each write runs in its own transaction,
 * with undo recording switched off and switched back on in a finally block. AutoCAD runtime
 * exceptions go to the GALDANEX web service. Transparency is passed in as a percentage clamped to
 * 0..90 and stored as an alpha byte; the Transparencia getter converts it back to a percentage.
 */
using System;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Runtime;
using autocad = Autodesk.AutoCAD.Colors;
using System.Drawing;

namespace BraroMex
{
    internal class Capa : GALDANEXObjeto
    {
        /// <summary>
        /// Holds the layer record this object wraps. The constructors set it, and each Actualizar
        /// and Borrar call replaces it with the copy opened in that call's transaction, so the
        /// getters read whichever copy was opened last.
        /// </summary>
        protected LayerTableRecord LayerTableRecord = null;
        /// <summary>
        /// Owning document. Every constructor assigns it before starting a transaction, because its
        /// Database supplies the layer table and the undo switch.
        /// </summary>
        protected Documento Documento = null;

        /// <summary>
        /// Type tag reported to the base class; the same string for every layer.
        /// </summary>
        internal override string GALDANEXTipo
        {
            get { return "GALDANEXCapa"; }
        }

        /// <summary>
        /// A layer's parent is its document, so the document's handle is returned.
        /// </summary>
        internal override string HandlePadre
        {
            get { return Documento.Handle; }
        }

        /// <summary>
        /// Exposes the wrapped record to the base class as its database object.
        /// </summary>
        internal override DBObject DBObject
        {
            get { return LayerTableRecord; }
        }

        internal LineWeight GrosorDeLinea
        {
            get { return LayerTableRecord.LineWeight; }
        }

        /// <summary>
        /// Copies AutoCAD's color value into a System.Drawing.Color one channel at a time, alpha
        /// included.
        /// </summary>
        internal Color Color
        {
            get { return Color.FromArgb(LayerTableRecord.Color.ColorValue.A, LayerTableRecord.Color.ColorValue.R, LayerTableRecord.Color.ColorValue.G, LayerTableRecord.Color.ColorValue.B); }
        }

        /// <summary>
        /// True when the layer is not switched off.
        /// </summary>
        internal bool Encendida
        {
            get { return !LayerTableRecord.IsOff; }
        }

        internal string Nombre
        {
            get { return LayerTableRecord.Name; }
        }

        internal LinetypeTableRecord TipoDeLinea
        {
            get
            {
                using (Transaction tr = this.Documento.Database.TransactionManager.StartTransaction())
                {
                    // The line type record is opened for read and the transaction is committed, so
                    // inside a caller's transaction the record stays open until that one ends.
                    var TipoDeLinea = tr.GetObject(LayerTableRecord.LinetypeObjectId, OpenMode.ForRead) as LinetypeTableRecord;
                    tr.Commit();
                    return TipoDeLinea;
                }
            }
        }

        /// <summary>
        /// Turns the stored alpha byte back into a transparency percentage, the reverse of the
        /// mapping used when writing. Example: alpha 127 gives 127/255*100 = 49.8; minus 100 is
        /// -50.2; the absolute value is 50.2, floored to 50. Alpha 255 gives 0, and alpha 25 gives
        /// 90.
        /// </summary>
        internal int Transparencia
        {
            get { return Convert.ToInt32(Math.Floor(Math.Abs(Convert.ToDecimal(LayerTableRecord.Transparency.Alpha) / 255 * 100 - 100))); }
        }

        /// <summary>
        /// Gets or creates the layer named Nombre. An existing layer is used as found. A new one is
        /// created switched on and fully opaque.
        /// </summary>
        internal Capa(Documento Documento, string Nombre) : base(Documento)
        {
            this.Documento = Documento;
            // Undo recording stays off for the whole layer change and is switched back on in
            // finally, whether the transaction succeeds or throws.
            Documento.Database.DisableUndoRecording(true);
            try
            {
                using (Transaction tr = Documento.Database.TransactionManager.StartTransaction())
                {
                    // The table is opened for write because a new record may have to be added to
                    // it.
                    var LayerTable = tr.GetObject(Documento.Database.LayerTableId, OpenMode.ForWrite) as LayerTable;
                    // An existing layer is not changed at all; none of the settings passed in
                    // apply to it.
                    if (LayerTable.Has(Nombre))
                        this.LayerTableRecord = tr.GetObject(LayerTable[Nombre], OpenMode.ForWrite) as LayerTableRecord;
                    else
                    {
                        this.LayerTableRecord = new LayerTableRecord();
                        this.LayerTableRecord.Name = Nombre;
                        this.LayerTableRecord.IsOff = false;
                        // The new record is added to the table and registered with the transaction
                        // before commit; only then is it stored in the database when the
                        // transaction commits.
                        LayerTable.Add(this.LayerTableRecord);
                        tr.AddNewlyCreatedDBObject(this.LayerTableRecord, true);
                        // With 0 percent the alpha is 255*(100-0)/100 = 255, which is opaque.
                        // Transparency is assigned after the record has been added to the
                        // database.
                        this.LayerTableRecord.Transparency = new autocad.Transparency(Convert.ToByte((0xFF * (100 - Convert.ToByte(0))) / 100));
                    }
                    tr.Commit();
                }
            }
            catch (Autodesk.AutoCAD.Runtime.Exception ex)
            {
                // Only AutoCAD runtime exceptions are reported to the service. In that case the
                // exception is passed on to the caller, so no object is built without a record.
                GALDANEX.WebService.SendException(System.Reflection.Assembly.GetExecutingAssembly(), ex, this);
                throw;
            }
            finally
            {
                Documento.Database.DisableUndoRecording(false);
            }
            // Base-class property setup runs only after the record is resolved, because the
            // overrides above read it.
            InicializarGALDANEXPropiedades();
        }

        /// <summary>
        /// Same as the name-only constructor, except that a new layer starts on or off according to
        /// Encendida.
        /// </summary>
        internal Capa(Documento Documento, string Nombre, bool Encendida) : base(Documento)
        {
            this.Documento = Documento;
            Documento.Database.DisableUndoRecording(true);
            try
            {
                using (Transaction tr = Documento.Database.TransactionManager.StartTransaction())
                {
                    var LayerTable = tr.GetObject(Documento.Database.LayerTableId, OpenMode.ForWrite) as LayerTable;
                    if (LayerTable.Has(Nombre))
                    {
                        this.LayerTableRecord = tr.GetObject(LayerTable[Nombre], OpenMode.ForWrite) as LayerTableRecord;
                    }
                    else
                    {
                        this.LayerTableRecord = new LayerTableRecord();
                        this.LayerTableRecord.Name = Nombre;
                        this.LayerTableRecord.IsOff = !Encendida;
                        LayerTable.Add(this.LayerTableRecord);
                        tr.AddNewlyCreatedDBObject(this.LayerTableRecord, true);
                        this.LayerTableRecord.Transparency = new autocad.Transparency(Convert.ToByte((0xFF * (100 - Convert.ToByte(0))) / 100));
                    }
                    tr.Commit();
                }
            }
            catch (Autodesk.AutoCAD.Runtime.Exception ex)
            {
                // Here the exception is reported but not rethrown, so the constructor goes on to
                // InicializarGALDANEXPropiedades.
                GALDANEX.WebService.SendException(System.Reflection.Assembly.GetExecutingAssembly(), ex, this);
            }
            finally
            {
                Documento.Database.DisableUndoRecording(false);
            }
            InicializarGALDANEXPropiedades();
        }

        /// <summary>
        /// Also gives a new layer the red, green and blue of Color plus a transparency percentage;
        /// the alpha channel of Color is not used.
        /// </summary>
        internal Capa(Documento Documento, string Nombre, bool Encendida, Color Color, int Transparencia) : base(Documento)
        {
            this.Documento = Documento;
            Documento.Database.DisableUndoRecording(true);
            try
            {
                using (Transaction tr = Documento.Database.TransactionManager.StartTransaction())
                {
                    var LayerTable = tr.GetObject(Documento.Database.LayerTableId, OpenMode.ForWrite) as LayerTable;
                    if (LayerTable.Has(Nombre))
                    {
                        this.LayerTableRecord = tr.GetObject(LayerTable[Nombre], OpenMode.ForWrite) as LayerTableRecord;
                    }
                    else
                    {
                        this.LayerTableRecord = new LayerTableRecord();
                        this.LayerTableRecord.Name = Nombre;
                        this.LayerTableRecord.IsOff = !Encendida;
                        this.LayerTableRecord.Color = autocad.Color.FromRgb(Color.R, Color.G, Color.B);
                        LayerTable.Add(this.LayerTableRecord);
                        tr.AddNewlyCreatedDBObject(this.LayerTableRecord, true);
                        // Transparencia is clamped to 0..90, then integer arithmetic maps it to
                        // alpha. For example, 50 gives 255*50/100 = 12750/100 = 127, and 90 gives
                        // 25. Values below 0 or above 90 act as 0 or 90.
                        this.LayerTableRecord.Transparency = new autocad.Transparency(Convert.ToByte((0xFF * (100 - Convert.ToByte(Transparencia < 0 ? 0 : (Transparencia > 90 ? 90 : Transparencia)))) / 100));
                    }
                    tr.Commit();
                }
            }
            catch (Autodesk.AutoCAD.Runtime.Exception ex)
            {
                GALDANEX.WebService.SendException(System.Reflection.Assembly.GetExecutingAssembly(), ex, this);
            }
            finally
            {
                Documento.Database.DisableUndoRecording(false);
            }
            InicializarGALDANEXPropiedades();
        }

        /// <summary>
        /// Also sets linetype and lineweight on a new layer; TipoLinea is stored as given as the
        /// layer's linetype id.
        /// </summary>
        internal Capa(Documento Documento, string Nombre, bool Encendida, Color Color, int Transparencia, ObjectId TipoLinea, LineWeight GrosorLinea) : base(Documento)
        {
            this.Documento = Documento;
            Documento.Database.DisableUndoRecording(true);
            try
            {
                using (Transaction tr = Documento.Database.TransactionManager.StartTransaction())
                {
                    var LayerTable = tr.GetObject(Documento.Database.LayerTableId, OpenMode.ForWrite) as LayerTable;
                    if (LayerTable.Has(Nombre))
                    {
                        this.LayerTableRecord = tr.GetObject(LayerTable[Nombre], OpenMode.ForWrite) as LayerTableRecord;
                    }
                    else
                    {
                        this.LayerTableRecord = new LayerTableRecord();
                        this.LayerTableRecord.Name = Nombre;
                        this.LayerTableRecord.IsOff = !Encendida;
                        this.LayerTableRecord.Color = autocad.Color.FromRgb(Color.R, Color.G, Color.B);
                        this.LayerTableRecord.LinetypeObjectId = TipoLinea;
                        this.LayerTableRecord.LineWeight = GrosorLinea;
                        LayerTable.Add(this.LayerTableRecord);
                        tr.AddNewlyCreatedDBObject(this.LayerTableRecord, true);
                        this.LayerTableRecord.Transparency = new autocad.Transparency(Convert.ToByte((0xFF * (100 - Convert.ToByte(Transparencia < 0 ? 0 : (Transparencia > 90 ? 90 : Transparencia)))) / 100));
                    }
                    tr.Commit();
                }
            }
            catch (Autodesk.AutoCAD.Runtime.Exception ex)
            {
                GALDANEX.WebService.SendException(System.Reflection.Assembly.GetExecutingAssembly(), ex, this);
            }
            finally
            {
                Documento.Database.DisableUndoRecording(false);
            }
            InicializarGALDANEXPropiedades();
        }

        /// <summary>
        /// Switches the layer on or off in a fresh transaction. It also resets transparency to 0
        /// percent (alpha 255), whatever the layer had before.
        /// </summary>
        internal void Actualizar(bool Encendida)
        {
            Documento.Database.DisableUndoRecording(true);
            try
            {
                using (Transaction tr = this.Documento.Database.TransactionManager.StartTransaction())
                {
                    // The record is reopened by ObjectId because objects obtained in an earlier,
                    // committed transaction are closed; the field is replaced with the copy opened
                    // for write here.
                    this.LayerTableRecord = tr.GetObject(LayerTableRecord.ObjectId, OpenMode.ForWrite) as LayerTableRecord;
                    this.LayerTableRecord.IsOff = !Encendida;
                    this.LayerTableRecord.Transparency = new autocad.Transparency(Convert.ToByte((0xFF * (100 - Convert.ToByte(0))) / 100));
                    tr.Commit();
                }
            }
            catch (Autodesk.AutoCAD.Runtime.Exception ex)
            {
                GALDANEX.WebService.SendException(System.Reflection.Assembly.GetExecutingAssembly(), ex, this);
            }
            finally
            {
                Documento.Database.DisableUndoRecording(false);
            }
        }

        /// <summary>
        /// Overwrites the on/off state, color and transparency whether or not they differ from the
        /// current values; linetype and lineweight stay as they are.
        /// </summary>
        internal void Actualizar(bool Encendida, Color Color, int Transparencia)
        {
            Documento.Database.DisableUndoRecording(true);
            try
            {
                using (Transaction tr = this.Documento.Database.TransactionManager.StartTransaction())
                {
                    this.LayerTableRecord = tr.GetObject(LayerTableRecord.ObjectId, OpenMode.ForWrite) as LayerTableRecord;
                    this.LayerTableRecord.IsOff = !Encendida;
                    this.LayerTableRecord.Color = autocad.Color.FromRgb(Color.R, Color.G, Color.B);
                    // Uses the same clamped mapping as the constructors: 95 is treated as 90 and
                    // stored as alpha 25.
                    this.LayerTableRecord.Transparency = new autocad.Transparency(Convert.ToByte((0xFF * (100 - Convert.ToByte(Transparencia < 0 ? 0 : (Transparencia > 90 ? 90 : Transparencia)))) / 100));
                    tr.Commit();
                }
            }
            catch (Autodesk.AutoCAD.Runtime.Exception ex)
            {
                GALDANEX.WebService.SendException(System.Reflection.Assembly.GetExecutingAssembly(), ex, this);
            }
            finally
            {
                Documento.Database.DisableUndoRecording(false);
            }
        }

        /// <summary>
        /// Overwrites every setting the constructors accept except the name.
        /// </summary>
        internal void Actualizar(bool Encendida, Color Color, int Transparencia, ObjectId TipoLinea, LineWeight GrosorLinea)
        {
            Documento.Database.DisableUndoRecording(true);
            try
            {
                using (Transaction tr = this.Documento.Database.TransactionManager.StartTransaction())
                {
                    LayerTableRecord = tr.GetObject(LayerTableRecord.ObjectId, OpenMode.ForWrite) as LayerTableRecord;
                    this.LayerTableRecord.IsOff = !Encendida;
                    this.LayerTableRecord.Color = autocad.Color.FromRgb(Color.R, Color.G, Color.B);
                    this.LayerTableRecord.LinetypeObjectId = TipoLinea;
                    this.LayerTableRecord.LineWeight = GrosorLinea;
                    this.LayerTableRecord.Transparency = new autocad.Transparency(Convert.ToByte((0xFF * (100 - Convert.ToByte(Transparencia < 0 ? 0 : (Transparencia > 90 ? 90 : Transparencia)))) / 100));
                    tr.Commit();
                }
            }
            catch (Autodesk.AutoCAD.Runtime.Exception ex)
            {
                GALDANEX.WebService.SendException(System.Reflection.Assembly.GetExecutingAssembly(), ex, this);
            }
            finally
            {
                Documento.Database.DisableUndoRecording(false);
            }
        }

        /// <summary>
        /// Erases the layer. Undo recording and the document's erase protection are both switched
        /// off for the erase and restored together in finally.
        /// </summary>
        internal void Borrar()
        {
            Documento.Database.DisableUndoRecording(true);
            this.Documento.EraseProtection.Disable();
            try
            {
                using (Transaction tr = this.Documento.Database.TransactionManager.StartTransaction())
                {
                    LayerTableRecord = tr.GetObject(LayerTableRecord.ObjectId, OpenMode.ForWrite) as LayerTableRecord;
                    // A layer that is already erased is skipped. The return leaves the transaction
                    // uncommitted, the finally block still restores undo recording and erase
                    // protection, and the Dispose call after it does not run.
                    if (LayerTableRecord.IsErased)
                        return;
                    // The lock flag is cleared before Erase is called on the record.
                    LayerTableRecord.IsLocked = false;
                    LayerTableRecord.Erase(true);
                    tr.Commit();
                }
            }
            catch (Autodesk.AutoCAD.Runtime.Exception ex)
            {
                GALDANEX.WebService.SendException(System.Reflection.Assembly.GetExecutingAssembly(), ex, this);
            }
            finally
            {
                Documento.Database.DisableUndoRecording(false);
                this.Documento.EraseProtection.Enable();
            }
            // Runs after a successful erase or after a reported exception. Afterwards the field
            // refers to a disposed record, so later reads through the getters go to that disposed
            // object.
            LayerTableRecord.Dispose();
        }

        /// <summary>
        /// Raised by ModifyUndone with this layer as the sender and empty arguments.
        /// </summary>
        public event EventHandler EventHandler;

        /// <summary>
        /// Has the EventHandler delegate signature. It raises the event only when the record
        /// reports data or graphics modifications, and does nothing if no subscriber is attached.
        /// </summary>
        private void ModifyUndone(object Object, EventArgs EventArgs)
        {
            if (this.LayerTableRecord.IsModified || this.LayerTableRecord.IsModifiedGraphics)
                EventHandler?.Invoke(this, EventArgs.Empty);
        }
    }
}
