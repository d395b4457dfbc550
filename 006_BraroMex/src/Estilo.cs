/*
 * Keeps a drawing style inside the drawing itself, as an empty DBText in model space whose
 * visibility, colour, transparency, linetype and lineweight hold the style's values. The
 * constructors either build that carrier text or reopen an existing one, when given a handle
 * string that parses and resolves in the database. The Actualizar overloads rewrite the carrier
 * and record its previous values in the Ultimo fields. Aplicar copies the carrier's current values
 * onto other entities, and TieneCambiosDeUsuario compares an entity against the recorded previous
 * values. Apart from the Visible setter, every write to the carrier runs with undo recording off,
 * and a finally block turns it back on.
 */
using GALDANEX;
using System;
using System.Reflection;
using Autodesk.AutoCAD.DatabaseServices;
using AcAp = Autodesk.AutoCAD.ApplicationServices.Application;
using Colors = Autodesk.AutoCAD.Colors;
using Exception = Autodesk.AutoCAD.Runtime.Exception;
using DrawingColor = System.Drawing.Color;
namespace BraroMex
{
    /// <summary>
    /// The Documento passed to the base supplies the Database that every member here opens
    /// transactions on.
    /// </summary>
    internal class Estilo : GALDANEXObjeto
    {
        /// <summary>
        /// The carrier entity. It stays null if a caught exception ends a constructor before
        /// assignment. Each write method reopens it for write by ObjectId and keeps the reopened
        /// instance here.
        /// </summary>
        private DBText? DBText;
        /// <summary>
        /// These are the colour index and transparency alpha the carrier had just before the last
        /// colour-changing Actualizar, and they keep their default values until one runs.
        /// </summary>
        private int UltimoColorIndex;
        private byte UltimaTransparencia;
        #region Overrides
        internal override string GALDANEXTipo => "GALDANEXEstilo";

        /// <summary>
        /// The style belongs to the document, so its parent handle is the document's own handle.
        /// </summary>
        internal override string HandlePadre => Documento.Handle;

        /// <summary>
        /// Exposes the carrier text to the base class as the object behind this style.
        /// </summary>
        internal override DBObject DBObject => DBText!;
        #endregion Overrides
        #region Propiedades
        /// <summary>
        /// Built from the carrier's stored ARGB value, so it returns the RGB written with FromRgb
        /// by a constructor or Actualizar.
        /// </summary>
        internal DrawingColor Color =>
            DrawingColor.FromArgb(DBText!.Color.ColorValue.A,
                                  DBText.Color.ColorValue.R,
                                  DBText.Color.ColorValue.G,
                                  DBText.Color.ColorValue.B);
        /// <summary>
        /// Inverts the alpha the constructors compute. For alpha 178: 178/255*100 = 69.80, minus
        /// 100 gives -30.20, absolute 30.20, floor 30. Alpha 255 gives 0 and alpha 25 gives 90.
        /// </summary>
        internal int Transparencia => Convert.ToInt32(Math.Floor(Math.Abs(Convert.ToDecimal(DBText!.Transparency.Alpha) / (decimal)byte.MaxValue * 100 - 100)));
        internal bool Visible
        {
            get => DBText!.Visible;
            // Unlike Actualizar(bool), this setter neither turns undo recording off nor catches
            // exceptions, so a failure reaches the caller.
            set
            {
                using Transaction tr = Documento.Database.TransactionManager.StartTransaction();
                DBText = (DBText)tr.GetObject(DBText!.ObjectId, OpenMode.ForWrite)!;
                // Each write method empties the text again, so the carrier never shows a string.
                DBText.TextString = string.Empty;
                DBText.Visible = value;
                tr.Commit();
            }
        }
        /// <summary>
        /// Aplicar copies this index and the Transparency below onto entities, not the RGB Color.
        /// </summary>
        internal int ColorIndex => DBText!.ColorIndex;
        internal Colors.Transparency Transparency => DBText!.Transparency;
        #endregion Propiedades
        #region Propiedades (Solo disponibles para estilos de Capa)
        /// <summary>
        /// Each read starts and commits its own transaction, so Aplicar opens one for every use of
        /// TipoDeLinea.ObjectId.
        /// </summary>
        internal LinetypeTableRecord TipoDeLinea
        {
            get
            {
                using Transaction tr = Documento.Database.TransactionManager.StartTransaction();
                // The linetype record is opened for read and the transaction is committed, so
                // inside a caller's transaction the record stays open until that one ends.
                LinetypeTableRecord TipoDeLinea = (LinetypeTableRecord)tr.GetObject(DBText!.LinetypeId, OpenMode.ForRead)!;
                tr.Commit();
                return TipoDeLinea;
            }
        }
        /// <summary>
        /// Set only by the five-argument Actualizar, and ObjectId.Null until then.
        /// </summary>
        internal ObjectId UltimoTipoDeLinea;
        internal LineWeight GrosorDeLinea => DBText!.LineWeight;
        /// <summary>
        /// Set only by the five-argument Actualizar, and the enum's default value until then.
        /// </summary>
        internal LineWeight UltimoGrosorDeLinea;
        #endregion Propiedades (Solo disponibles para estilos de Capa)
        #region Métodos públicos
        #region Constructores
        /// <summary>
        /// Always creates a new carrier, with the Continuous linetype and the default lineweight.
        /// </summary>
        internal Estilo(Documento Documento, bool Visible, DrawingColor Color, int Transparencia) : base(Documento)
        {
            // Keeps the carrier's creation out of the undo history. The finally block restores
            // recording even when an exception leaves the try.
            Documento.Database.DisableUndoRecording(true);
            try
            {
                using Transaction tr = Documento.Database.TransactionManager.StartTransaction();
                BlockTable bt = (BlockTable)tr.GetObject(Documento.Database.BlockTableId, OpenMode.ForRead)!;
                // Model space is opened for write because the new carrier is appended to it.
                BlockTableRecord btr = (BlockTableRecord)tr.GetObject(bt[BlockTableRecord.ModelSpace], OpenMode.ForWrite)!;
                LinetypeTable lt = (LinetypeTable)tr.GetObject(Documento.Database.LinetypeTableId, OpenMode.ForRead)!;
                LinetypeTableRecord ltr = (LinetypeTableRecord)tr.GetObject(lt["Continuous"], OpenMode.ForWrite)!;
                DBText = new DBText();
                DBText.TextString = string.Empty;
                DBText.Visible = Visible;
                DBText.Color = Colors.Color.FromRgb(Color.R, Color.G, Color.B);
                // Transparencia is clamped to 0..90, then alpha = 255*(100-t)/100 with integer
                // division. For example, 30 gives 17850/100 = 178, 120 is clamped to 90 and gives
                // 25, and -5 is clamped to 0 and gives 255.
                DBText.Transparency = new Colors.Transparency(Convert.ToByte(byte.MaxValue * (100 - Convert.ToByte(Transparencia < 0 ? 0 : Transparencia > 90 ? 90 : Transparencia)) / 100));
#pragma warning disable CA1303
                DBText.LinetypeId = ltr.ObjectId;
                DBText.LineWeight = LineWeight.ByLineWeightDefault;
#pragma warning restore CA1303
                btr.AppendEntity(DBText);
                // Registering the new entity with the transaction makes the commit below keep it.
                tr.AddNewlyCreatedDBObject(DBText, true);
                tr.Commit();
            }
            catch (Exception ex)
            {
                // Only Autodesk runtime exceptions are caught here. They are passed to
                // WebService.SendException with this object, and construction continues; any other
                // exception propagates after the finally.
                WebService.SendException(Assembly.GetExecutingAssembly(), ex, this, null);
            }
            finally
            {
                Documento.Database.DisableUndoRecording(false);
            }
            // Runs after the finally whether or not the carrier was created.
            InicializarGALDANEXPropiedades();
        }
        /// <summary>
        /// Chains with Transparencia 0 and ObjectId.Null, so a newly created carrier gets a null
        /// linetype id.
        /// </summary>
        internal Estilo(Documento Documento, string Handle, bool Visible, DrawingColor Color, LineWeight GrosorDeLinea) : this(Documento, Handle, Visible, Color, 0, ObjectId.Null, GrosorDeLinea) { }
        /// <summary>
        /// Reopens the carrier named by Handle when possible; otherwise it creates one exactly as
        /// the first constructor does.
        /// </summary>
        internal Estilo(Documento Documento, string Handle, bool Visible, DrawingColor Color, int Transparencia = 0) : base(Documento)
        {
            Documento.Database.DisableUndoRecording(true);
            try
            {
                using Transaction tr = Documento.Database.TransactionManager.StartTransaction();
                BlockTable bt = (BlockTable)tr.GetObject(Documento.Database.BlockTableId, OpenMode.ForRead)!;
                BlockTableRecord btr = (BlockTableRecord)tr.GetObject(bt[BlockTableRecord.ModelSpace], OpenMode.ForWrite)!;
                LinetypeTable lt = (LinetypeTable)tr.GetObject(Documento.Database.LinetypeTableId, OpenMode.ForRead)!;
                LinetypeTableRecord ltr = (LinetypeTableRecord)tr.GetObject(lt["Continuous"], OpenMode.ForWrite)!;
                // Handle is parsed as a base-10 long. A string that fails to parse, or a handle
                // not in the database, leads to a new carrier. When the handle resolves, Visible,
                // Color and Transparencia are ignored, and the object found is cast to DBText.
                if (long.TryParse(Handle, out long h) && Documento.Database.TryGetObjectId(new Handle(h), out ObjectId id)) DBText = (DBText)tr.GetObject(id, OpenMode.ForWrite)!;
                else
                {
                    DBText = new DBText();
                    DBText.TextString = string.Empty;
                    DBText.Visible = Visible;
                    DBText.Color = Colors.Color.FromRgb(Color.R, Color.G, Color.B);
                    DBText.Transparency = new Colors.Transparency(Convert.ToByte(byte.MaxValue * (100 - Convert.ToByte(Transparencia < 0 ? 0 : Transparencia > 90 ? 90 : Transparencia)) / 100));
#pragma warning disable CA1303
                    DBText.LinetypeId = ltr.ObjectId;
                    DBText.LineWeight = LineWeight.ByLineWeightDefault;
#pragma warning restore CA1303
                    btr.AppendEntity(DBText);
                    tr.AddNewlyCreatedDBObject(DBText, true);
                }
                // Commits in both branches, so a reopened carrier is released and a new one is
                // kept.
                tr.Commit();
            }
            catch (Exception ex)
            {
                WebService.SendException(Assembly.GetExecutingAssembly(), ex, this, null);
            }
            finally
            {
                Documento.Database.DisableUndoRecording(false);
            }
            InicializarGALDANEXPropiedades();
        }
        /// <summary>
        /// Always creates a carrier with the caller's linetype and lineweight, so no Continuous
        /// lookup is needed.
        /// </summary>
        internal Estilo(Documento Documento, bool Visible, DrawingColor Color, int Transparencia, ObjectId TipoDeLinea, LineWeight GrosorDeLinea) : base(Documento)
        {
            Documento.Database.DisableUndoRecording(true);
            try
            {
                using Transaction tr = Documento.Database.TransactionManager.StartTransaction();
                BlockTable bt = (BlockTable)tr.GetObject(Documento.Database.BlockTableId, OpenMode.ForRead)!;
                BlockTableRecord btr = (BlockTableRecord)tr.GetObject(bt[BlockTableRecord.ModelSpace], OpenMode.ForWrite)!;
                DBText = new DBText();
                DBText.TextString = string.Empty;
                DBText.Visible = Visible;
                DBText.Color = Colors.Color.FromRgb(Color.R, Color.G, Color.B);
                DBText.Transparency = new Colors.Transparency(Convert.ToByte(byte.MaxValue * (100 - Convert.ToByte(Transparencia < 0 ? 0 : Transparencia > 90 ? 90 : Transparencia)) / 100));
                DBText.LinetypeId = TipoDeLinea;
                DBText.LineWeight = GrosorDeLinea;
                btr.AppendEntity(DBText);
                tr.AddNewlyCreatedDBObject(DBText, true);
                tr.Commit();
            }
            catch (Exception ex)
            {
                WebService.SendException(Assembly.GetExecutingAssembly(), ex, this, null);
            }
            finally
            {
                Documento.Database.DisableUndoRecording(false);
            }
            InicializarGALDANEXPropiedades();
        }
        /// <summary>
        /// Handle-based version of the previous constructor: an existing carrier is reopened
        /// unchanged, otherwise one is created with the given values.
        /// </summary>
        internal Estilo(Documento Documento, string Handle, bool Visible, DrawingColor Color, int Transparencia, ObjectId TipoDeLinea, LineWeight GrosorDeLinea) : base(Documento)
        {
            Documento.Database.DisableUndoRecording(true);
            try
            {
                using Transaction tr = Documento.Database.TransactionManager.StartTransaction();
                BlockTable bt = (BlockTable)tr.GetObject(Documento.Database.BlockTableId, OpenMode.ForRead)!;
                BlockTableRecord btr = (BlockTableRecord)tr.GetObject(bt[BlockTableRecord.ModelSpace], OpenMode.ForWrite)!;
                // Same parsing rule as the other handle constructor. When the handle resolves,
                // every value argument is ignored.
                if (long.TryParse(Handle, out long h) && Documento.Database.TryGetObjectId(new Handle(h), out ObjectId id)) DBText = (DBText)tr.GetObject(id, OpenMode.ForWrite)!;
                else
                {
                    DBText = new DBText();
                    DBText.TextString = string.Empty;
                    DBText.Visible = Visible;
                    DBText.Color = Colors.Color.FromRgb(Color.R, Color.G, Color.B);
                    DBText.Transparency = new Colors.Transparency(Convert.ToByte(byte.MaxValue * (100 - Convert.ToByte(Transparencia < 0 ? 0 : Transparencia > 90 ? 90 : Transparencia)) / 100));
                    DBText.LinetypeId = TipoDeLinea;
                    DBText.LineWeight = GrosorDeLinea;
                    btr.AppendEntity(DBText);
                    tr.AddNewlyCreatedDBObject(DBText, true);
                }
                tr.Commit();
            }
            catch (Exception ex)
            {
                WebService.SendException(Assembly.GetExecutingAssembly(), ex, this, null);
            }
            finally
            {
                Documento.Database.DisableUndoRecording(false);
            }
            InicializarGALDANEXPropiedades();
        }
        #endregion Constructores
        #region Actualizar
        /// <summary>
        /// Changes only visibility and leaves every Ultimo field as it was. Returns this so calls
        /// can be chained.
        /// </summary>
        internal Estilo Actualizar(bool Visible)
        {
            Documento.Database.DisableUndoRecording(true);
            try
            {
                using Transaction tr = Documento.Database.TransactionManager.StartTransaction();
                DBText = (DBText)tr.GetObject(DBText!.ObjectId, OpenMode.ForWrite)!;
                DBText.TextString = string.Empty;
                DBText.Visible = Visible;
                tr.Commit();
            }
            catch (Exception ex)
            {
                WebService.SendException(Assembly.GetExecutingAssembly(), ex, this, null);
            }
            finally
            {
                Documento.Database.DisableUndoRecording(false);
            }
            return this;
        }
        /// <summary>
        /// Leaves the carrier's linetype and lineweight, and UltimoTipoDeLinea and
        /// UltimoGrosorDeLinea, as they were.
        /// </summary>
        internal Estilo Actualizar(bool Visible, DrawingColor Color, int Transparencia)
        {
            Documento.Database.DisableUndoRecording(true);
            try
            {
                using Transaction tr = Documento.Database.TransactionManager.StartTransaction();
                BlockTable bt = (BlockTable)tr.GetObject(Documento.Database.BlockTableId, OpenMode.ForRead)!;
                BlockTableRecord btr = (BlockTableRecord)tr.GetObject(bt[BlockTableRecord.ModelSpace], OpenMode.ForWrite)!;
                DBText = (DBText)tr.GetObject(DBText!.ObjectId, OpenMode.ForWrite)!;
                // Remembers the values from before the update, read from the reopened object, so
                // that TieneCambiosDeUsuario can compare shapes against the style they were last
                // given. This overload records only colour and transparency.
                UltimoColorIndex = DBText.ColorIndex;
                UltimaTransparencia = DBText.Transparency.Alpha;
                DBText.TextString = string.Empty;
                DBText.Visible = Visible;
                DBText.Color = Colors.Color.FromRgb(Color.R, Color.G, Color.B);
                DBText.Transparency = new Colors.Transparency(Convert.ToByte(byte.MaxValue * (100 - Convert.ToByte(Transparencia < 0 ? 0 : Transparencia > 90 ? 90 : Transparencia)) / 100));
                tr.Commit();
            }
            catch (Exception ex)
            {
                WebService.SendException(Assembly.GetExecutingAssembly(), ex, this, null);
            }
            finally
            {
                Documento.Database.DisableUndoRecording(false);
            }
            return this;
        }
        /// <summary>
        /// The only overload that records and replaces all four styled values.
        /// </summary>
        internal Estilo Actualizar(bool Visible, DrawingColor Color, int Transparencia, ObjectId Tipo, LineWeight Grosor)
        {
            Documento.Database.DisableUndoRecording(true);
            try
            {
                using Transaction tr = Documento.Database.TransactionManager.StartTransaction();
                BlockTable bt = (BlockTable)tr.GetObject(Documento.Database.BlockTableId, OpenMode.ForRead)!;
                BlockTableRecord btr = (BlockTableRecord)tr.GetObject(bt[BlockTableRecord.ModelSpace], OpenMode.ForWrite)!;
                DBText = (DBText)tr.GetObject(DBText!.ObjectId, OpenMode.ForWrite)!;
                // Remembers all four values from before the update, read from the reopened object,
                // for TieneCambiosDeUsuario. Until an Actualizar overload has run, the Ultimo fields
                // keep their default values.
                UltimoColorIndex = DBText.ColorIndex;
                UltimaTransparencia = DBText.Transparency.Alpha;
                UltimoTipoDeLinea = DBText.LinetypeId;
                UltimoGrosorDeLinea = DBText.LineWeight;
                DBText.TextString = string.Empty;
                DBText.Visible = Visible;
                DBText.Color = Colors.Color.FromRgb(Color.R, Color.G, Color.B);
                DBText.Transparency = new Colors.Transparency(Convert.ToByte(byte.MaxValue * (100 - Convert.ToByte(Transparencia < 0 ? 0 : Transparencia > 90 ? 90 : Transparencia)) / 100));
                DBText.LinetypeId = Tipo;
                DBText.LineWeight = Grosor;
                tr.Commit();
            }
            catch (Exception ex)
            {
                WebService.SendException(Assembly.GetExecutingAssembly(), ex, this, null);
            }
            finally
            {
                Documento.Database.DisableUndoRecording(false);
            }
            return this;
        }
        #endregion Actualizar
        #region Aplicar
        /// <summary>
        /// Pushes the carrier's current values onto Entity. Objects the caller already holds open
        /// for write are changed directly; otherwise the entity is reopened in a transaction of its
        /// own.
        /// </summary>
        internal void Aplicar(Entity Entity)
        {
            // Block references also restyle every entity in their block definition, which every
            // reference to that definition shares.
            if (Entity is BlockReference br)
            {
                // The reference is already writable, so a transaction is needed only for the
                // definition's entities.
                if (br.IsWriteEnabled)
                {
                    br.Visible = Visible;
                    br.ColorIndex = ColorIndex;
                    br.Transparency = Transparency;
                    br.LinetypeId = TipoDeLinea.ObjectId;
                    br.LineWeight = GrosorDeLinea;
                    using Transaction tr1 = Documento.Database.TransactionManager.StartTransaction();
                    BlockTableRecord btr = (BlockTableRecord)tr1.GetObject(br.BlockTableRecord, OpenMode.ForWrite)!;
                    // Nested block references inside the definition get the values, but their own
                    // definitions are not visited.
                    foreach (ObjectId id in btr)
                    {
                        Entity e = (Entity)tr1.GetObject(id, OpenMode.ForWrite)!;
                        e.Visible = Visible;
                        e.ColorIndex = ColorIndex;
                        e.Transparency = Transparency;
                        e.LinetypeId = TipoDeLinea.ObjectId;
                        e.LineWeight = GrosorDeLinea;
                    }
                    tr1.Commit();
                }
                else
                {
                    using Transaction tr2 = Documento.Database.TransactionManager.StartTransaction();
                    // The caller's object is read-only, so the reference is reopened for write and
                    // the new values go to that instance.
                    BlockReference br2 = (BlockReference)tr2.GetObject(br.ObjectId, OpenMode.ForWrite)!;
                    br2.Visible = Visible;
                    br2.ColorIndex = ColorIndex;
                    br2.Transparency = Transparency;
                    br2.LinetypeId = TipoDeLinea.ObjectId;
                    br2.LineWeight = GrosorDeLinea;
                    BlockTableRecord btr = (BlockTableRecord)tr2.GetObject(br2.BlockTableRecord, OpenMode.ForWrite)!;
                    foreach (ObjectId id in btr)
                    {
                        Entity e = (Entity)tr2.GetObject(id, OpenMode.ForWrite)!;
                        e.Visible = Visible;
                        e.ColorIndex = ColorIndex;
                        e.Transparency = Transparency;
                        e.LinetypeId = TipoDeLinea.ObjectId;
                        e.LineWeight = GrosorDeLinea;
                    }
                    tr2.Commit();
                }
            }
            else if (Entity is MText mt)
            {
                // MText receives only visibility, colour index and transparency, and keeps its
                // linetype and lineweight.
                if (mt.IsWriteEnabled)
                {
                    mt.Visible = Visible;
                    mt.ColorIndex = ColorIndex;
                    mt.Transparency = Transparency;
                }
                else
                {
                    using Transaction tr = Documento.Database.TransactionManager.StartTransaction();
                    mt = (MText)tr.GetObject(mt.ObjectId, OpenMode.ForWrite)!;
                    mt.Visible = Visible;
                    mt.ColorIndex = ColorIndex;
                    mt.Transparency = Transparency;
                    tr.Commit();
                }
            }
            else
            {
                // Any other entity receives all five values.
                if (Entity.IsWriteEnabled)
                {
                    Entity.Visible = Visible;
                    Entity.ColorIndex = ColorIndex;
                    Entity.Transparency = Transparency;
                    Entity.LinetypeId = TipoDeLinea.ObjectId;
                    Entity.LineWeight = GrosorDeLinea;
                }
                else
                {
                    using Transaction tr = Documento.Database.TransactionManager.StartTransaction();
                    Entity = (Entity)tr.GetObject(Entity.ObjectId, OpenMode.ForWrite)!;
                    Entity.Visible = Visible;
                    Entity.ColorIndex = ColorIndex;
                    Entity.Transparency = Transparency;
                    Entity.LinetypeId = TipoDeLinea.ObjectId;
                    Entity.LineWeight = GrosorDeLinea;
                    tr.Commit();
                }
            }
        }
        #endregion Aplicar
        #region TieneCambiosDeUsuario
        /// <summary>
        /// Returns true as soon as any compared value differs from the Ultimo fields, meaning the
        /// entity no longer carries the style as it was before the last Actualizar. After Aplicar
        /// has pushed a changed style, the entity differs from those fields and reports true.
        /// Visibility is never compared.
        /// </summary>
        internal bool TieneCambiosDeUsuario(Entity Entity)
        {
            if (Entity is BlockReference br)
            {
                if (br.ColorIndex != UltimoColorIndex) return true;
                // Transparency is compared by raw alpha, the same form stored in
                // UltimaTransparencia.
                if (br.Transparency.Alpha != UltimaTransparencia) return true;
                if (br.LinetypeId != UltimoTipoDeLinea) return true;
                if (br.LineWeight != UltimoGrosorDeLinea) return true;
                using Transaction tr = Documento.Database.TransactionManager.StartTransaction();
                // This transaction is never committed. It only reads the definition's entities and
                // ends through the using on any return.
                BlockTableRecord btr = (BlockTableRecord)tr.GetObject(br.BlockTableRecord, OpenMode.ForWrite)!;
                foreach (ObjectId id in btr)
                {
                    Entity e = (Entity)tr.GetObject(id, OpenMode.ForRead)!;
                    // The definition's entities are checked against the same four remembered
                    // values as the reference.
                    if (e.ColorIndex != UltimoColorIndex) return true;
                    if (e.Transparency.Alpha != UltimaTransparencia) return true;
                    if (e.LinetypeId != UltimoTipoDeLinea) return true;
                    if (e.LineWeight != UltimoGrosorDeLinea) return true;
                }
            }
            else if (Entity is MText || Entity is AlignedDimension || Entity is DBPoint)
            {
                if (Entity.ColorIndex != UltimoColorIndex) return true;
                if (Entity.Transparency.Alpha != UltimaTransparencia) return true;
            }
            else
            {
                if (Entity.ColorIndex != UltimoColorIndex) return true;
                if (Entity.Transparency.Alpha != UltimaTransparencia) return true;
                if (Entity.LinetypeId != UltimoTipoDeLinea) return true;
                if (Entity.LineWeight != UltimoGrosorDeLinea) return true;
            }
            return false;
        }
        #endregion TieneCambiosDeUsuario
        /// <summary>
        /// Erases the carrier text, which ends this style in the drawing.
        /// </summary>
        internal void Borrar()
        {
            Documento.Database.DisableUndoRecording(true);
            // Erase protection is off only while the carrier is erased, and the finally block
            // turns it back on.
            Documento.EraseProtection.Disable();
            try
            {
                using Transaction tr = Documento.Database.TransactionManager.StartTransaction();
                DBText = (DBText)tr.GetObject(DBText!.ObjectId, OpenMode.ForWrite)!;
                DBText.Erase(true);
                tr.Commit();
            }
            catch (Exception ex)
            {
                WebService.SendException(Assembly.GetExecutingAssembly(), ex, this, null);
            }
            finally
            {
                Documento.Database.DisableUndoRecording(false);
                Documento.EraseProtection.Enable();
            }
            // Runs after the finally, outside the catch, so the carrier is disposed even when
            // erasing failed with a caught exception.
            DBText!.Dispose();
        }
        #endregion Métodos públicos
    }
}
