/*
 * Ties a surface's drawing objects in an AutoCAD database to string properties kept in
 * GALDANEXPropiedades. The CaucesNaturales and CaucesEnCanal lists are rebuilt from decimal
 * handles joined by '_', and each property is then rewritten from whatever was recovered.
 * EtiquetaDeIdentificacionClass owns one MText that shows Superficie.Id at the center of the
 * surface's Contorno box, and it saves that MText's handle back on the surface.
 * CoeficienteDeEscurrimientoClass and CurvaDeEscurrimientoClass keep numeric values as text
 * properties on a hidden DBText and derive a percentage-weighted value from them. Every database
 * write runs inside a transaction that has to be committed, and several of them switch off undo
 * recording around it.
 */
using Autodesk.AutoCAD.DatabaseServices;
using BraroMex;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZenviTo
{
    internal partial class Cuenca
    {
        internal partial class GastoPuntualPluvialClass
        {
            internal partial class SuperficieClass
            {
                /// <summary>
                /// Rebuilds CaucesNaturales from the stored property, which holds decimal handle
                /// values joined by '_'. Items are appended without clearing the list first. The
                /// property is then rewritten from each item's Handle, so entries that could not be
                /// recovered drop out of the stored string.
                /// </summary>
                internal void RecuperarCaucesNaturales()
                {
                    // Wrapped in a one-element array so that the same variable can later hold the
                    // split pieces.
                    var Handles = new[] { GALDANEXPropiedades["CaucesNaturales"] };

                    // An empty property skips the loop but still reaches the rewrite below.
                    // Splitting on '_' leaves empty pieces where separators are doubled. For
                    // "12__34", the middle piece fails long.TryParse and is skipped like any other
                    // unreadable one.
                    if (Handles[0].Length > 0)
                    {
                        Handles = Handles[0].Split('_');
                        foreach (var _Handle in Handles)
                        {
                            // A piece becomes a CauceNaturalClass only when three checks pass: it
                            // parses as a long, it maps to an ObjectId in this database, and that
                            // object is not erased. A handle whose object was erased is silently
                            // left out.
                            if (long.TryParse(_Handle, out var Handle)
                                && Documento.Database.TryGetObjectId(new Handle(Handle), out var ObjectId)
                                && !ObjectId.IsErased)
                                CaucesNaturales.Add(new CauceNaturalClass(this, ObjectId));
                        }
                    }
                    // Rewriting after the loop keeps the stored string in step with the list and
                    // removes handles that failed any of the three checks above.
                    GALDANEXPropiedades["CaucesNaturales"] = string.Join("_", CaucesNaturales.Select(A => A.Handle));
                }
                /// <summary>
                /// Wraps the given CauceEnCanal in a CauceEnCanalClass tied to this surface,
                /// appends it and refreshes the stored handle string. It then returns the new item,
                /// which Last() picks because it was just appended.
                /// </summary>
                internal CauceEnCanalClass AgregarCauceEnCanal(GastoPuntualPluvialEnCuenca.Superficie.CauceEnCanal CauceEnCanal)
                {
                    CaucesEnCanal.Add(new CauceEnCanalClass(this, CauceEnCanal));
                    GALDANEXPropiedades["CaucesEnCanal"] = string.Join("_", CaucesEnCanal.Select(A => A.Handle));
                    return CaucesEnCanal.Last();
                }
                internal void BorrarCaucesEnCanal()
                {
                    // Each item is erased through its own Borrar before the list is cleared.
                    // Clearing first would leave the drawing objects with no reference left to
                    // reach them.
                    CaucesEnCanal.ForEach(C => C.Borrar());
                    CaucesEnCanal.Clear();
                    // Emptied so that a later RecuperarCaucesEnCanal finds no handles to restore.
                    GALDANEXPropiedades["CaucesEnCanal"] = string.Empty;
                }
                /// <summary>
                /// Same recovery as for the natural ones, applied to CaucesEnCanal and its
                /// property. Pieces that fail parsing, lookup or the erased check are skipped, and
                /// the property is rewritten from what was added.
                /// </summary>
                internal void RecuperarCaucesEnCanal()
                {
                    var Handles = new[] { GALDANEXPropiedades["CaucesEnCanal"] };

                    if (Handles[0].Length > 0)
                    {
                        Handles = Handles[0].Split('_');
                        foreach(var _Handle in Handles)
                        {
                            if (long.TryParse(_Handle, out var Handle)
                                && Documento.Database.TryGetObjectId(new Handle(Handle), out var ObjectId)
                                && !ObjectId.IsErased)
                                CaucesEnCanal.Add(new CauceEnCanalClass(this, ObjectId));
                        }
                    }
                    GALDANEXPropiedades["CaucesEnCanal"] = string.Join("_", CaucesEnCanal.Select(A => A.Handle));
                }
                /// <summary>
                /// Wraps the MText that shows a surface's Id in the drawing. Its handle is kept in
                /// the surface's EtiquetaDeIdentificacion property, and GuardarGALDANEXPropiedades
                /// links the MText to the surface's Handle.
                /// </summary>
                internal class EtiquetaDeIdentificacionClass : GALDANEXObjeto
                {
                    /// <summary>
                    /// Replaced by the copy opened in each transaction that touches the label.
                    /// Location, Actualizar and Borrar all read it, so they need it assigned.
                    /// </summary>
                    MText MText;
                    internal readonly SuperficieClass Superficie;
                    internal const string HTPDUTipo = "ZenviToCuencaGastoPuntualPluvialSuperficieEtiquetaDeIdentificacion";
                    internal override string GALDANEXTipo { get => HTPDUTipo; }
                    internal override string HandlePadre { get => Superficie.Handle; }
                    internal override DBObject DBObject { get => MText; }
                    /// <summary>
                    /// Read straight from the held MText, so it gives the value as of the last
                    /// transaction that opened it.
                    /// </summary>
                    internal Autodesk.AutoCAD.Geometry.Point3d Location { get => MText.Location; }
                    /// <summary>
                    /// Finds or makes the label. An empty stored handle creates a new MText. A
                    /// stored handle that resolves to a live object reuses that object and
                    /// refreshes only its layer. A stored handle whose object is gone or erased
                    /// creates a new MText and overwrites the stored handle.
                    /// </summary>
                    internal EtiquetaDeIdentificacionClass(SuperficieClass Superficie) : base(Superficie.Documento)
                    {
                        this.Superficie = Superficie;

                        // Undo recording stays off for the whole build and is restored in the
                        // finally block, even when an AutoCAD exception is caught.
                        Superficie.Documento.Database.DisableUndoRecording(true);
                        try
                        {
                            using (var Transaction = Superficie.Documento.Database.TransactionManager.StartTransaction())
                            {
                                var BlockTable = Transaction.GetObject(Superficie.Documento.Database.BlockTableId, OpenMode.ForRead) as BlockTable;
                                // Model space is opened for write because a new label may be
                                // appended to it.
                                var BlockTableRecord = Transaction.GetObject(BlockTable[Autodesk.AutoCAD.DatabaseServices.BlockTableRecord.ModelSpace], OpenMode.ForWrite) as BlockTableRecord;

                                if (Superficie.GALDANEXPropiedades["EtiquetaDeIdentificacion"] == string.Empty)
                                {
                                    MText = new MText();
                                    MText.SetDatabaseDefaults();
                                    MText.Layer = Superficie.GastoPuntualPluvial.Cuenca.Capa.Nombre;
                                    Superficie.EstiloDeSuperficiesEtiquetas.Aplicar(MText);
                                    Superficie.EstiloDeTextoDeLasSuperficies.Aplicar(MText);
                                    // Middle-center attachment makes Location the center of the
                                    // text, so the label centers on the point computed below.
                                    MText.Contents = Superficie.Id;
                                    MText.Attachment = AttachmentPoint.MiddleCenter;
                                    // A surface that is not Asignada gets a hidden label, and no
                                    // Location is assigned to it here.
                                    MText.Visible = Superficie.Asignada;
                                    if (Superficie.Asignada)
                                    {
                                        // The label goes at the middle of the Contorno bounding
                                        // box: with MinPoint (2,4) and MaxPoint (10,8) it lands at
                                        // (6,6,0). Z is always 0, whatever Z the box has.
                                        var X = (Superficie.Contorno.MinPoint.X + Superficie.Contorno.MaxPoint.X) / 2;
                                        var Y = (Superficie.Contorno.MinPoint.Y + Superficie.Contorno.MaxPoint.Y) / 2;
                                        MText.Location = new Autodesk.AutoCAD.Geometry.Point3d(X, Y, 0);
                                    }
                                    BlockTableRecord.AppendEntity(MText);
                                    // Registers the new MText with the transaction after
                                    // AppendEntity has added it to the database and given it a
                                    // handle.
                                    Transaction.AddNewlyCreatedDBObject(MText, true);
                                    GuardarGALDANEXPropiedades(MText, "ZenviTo", "ZenviToSuperficieEtiquetaDeIdentificacion", Superficie.Handle);
                                    // The handle is stored as its decimal Value, which matches the
                                    // long.TryParse used to read it back.
                                    Superficie.GALDANEXPropiedades["EtiquetaDeIdentificacion"] = Convert.ToString(MText.Handle.Value);
                                }
                                else
                                {
                                    // A stored value that does not parse as a long enters neither
                                    // branch, so nothing is created or opened here.
                                    if (long.TryParse(Superficie.GALDANEXPropiedades["EtiquetaDeIdentificacion"], out var Handle))
                                    {
                                        if (Superficie.Documento.Database.TryGetObjectId(new Handle(Handle), out var ObjectId)
                                            && !ObjectId.IsErased)
                                        {
                                            // A reused label keeps its styles, contents,
                                            // visibility and location; only the layer is reapplied
                                            // here. Actualizar refreshes the rest.
                                            MText = Transaction.GetObject(ObjectId, OpenMode.ForWrite) as MText;
                                            MText.Layer = Superficie.GastoPuntualPluvial.Cuenca.Capa.Nombre;
                                        }
                                        else
                                        {
                                            // The object behind the stored handle is gone, so a
                                            // fresh label is built the same way as in the
                                            // first-time branch, and its new handle replaces the
                                            // old one.
                                            MText = new MText();
                                            MText.SetDatabaseDefaults();
                                            MText.Layer = Superficie.GastoPuntualPluvial.Cuenca.Capa.Nombre;
                                            Superficie.EstiloDeSuperficiesEtiquetas.Aplicar(MText);
                                            Superficie.EstiloDeTextoDeLasSuperficies.Aplicar(MText);
                                            MText.Contents = Superficie.Id;
                                            MText.Attachment = AttachmentPoint.MiddleCenter;
                                            MText.Visible = Superficie.Asignada;
                                            if (Superficie.Asignada)
                                            {
                                                var X = (Superficie.Contorno.MinPoint.X + Superficie.Contorno.MaxPoint.X) / 2;
                                                var Y = (Superficie.Contorno.MinPoint.Y + Superficie.Contorno.MaxPoint.Y) / 2;
                                                MText.Location = new Autodesk.AutoCAD.Geometry.Point3d(X, Y, 0);
                                            }
                                            MText.Visible = Superficie.Asignada;
                                            BlockTableRecord.AppendEntity(MText);
                                            Transaction.AddNewlyCreatedDBObject(MText, true);
                                            GuardarGALDANEXPropiedades(MText, "ZenviTo", "ZenviToSuperficieEtiquetaDeIdentificacion", Superficie.Handle);
                                            Superficie.GALDANEXPropiedades["EtiquetaDeIdentificacion"] = Convert.ToString(MText.Handle.Value);
                                        }
                                    }
                                }
                                // Without Commit, the transaction is aborted when it is disposed
                                // and the new or reopened label's changes are discarded.
                                Transaction.Commit();
                            }
                        }
                        catch (Autodesk.AutoCAD.Runtime.Exception E)
                        {
                            // Only AutoCAD runtime exceptions are caught and reported here. Any
                            // other exception passes to the caller, and the finally block still
                            // restores undo recording.
                            GALDANEX.WebService.SendException(System.Reflection.Assembly.GetExecutingAssembly(), E, this);
                        }
                        finally
                        {
                            Superficie.Documento.Database.DisableUndoRecording(false);
                        }
                        // Runs after the transaction, including after a caught exception.
                        InicializarGALDANEXPropiedades();
                    }
                    /// <summary>
                    /// Refreshes an existing label in its own transaction. The layer is always
                    /// reset, but styles are reapplied only while the Cuenca layer is Encendida.
                    /// Visibility and position follow Asignada and Contorno on every call.
                    /// </summary>
                    internal void Actualizar(bool ConservarCambiosDeUsuario = true)
                    {
                        Superficie.Documento.Database.DisableUndoRecording(true);
                        try
                        {
                            using (Transaction Transaction = Superficie.Documento.Database.TransactionManager.StartTransaction())
                            {
                                // The MText from an earlier transaction is reopened for write by
                                // its ObjectId, and the field is replaced with the copy owned by
                                // this transaction.
                                MText = Transaction.GetObject(MText.ObjectId, OpenMode.ForWrite) as MText;
                                MText.Layer = Superficie.GastoPuntualPluvial.Cuenca.Capa.Nombre;
                                if (Superficie.GastoPuntualPluvial.Cuenca.Capa.Encendida)
                                {
                                    // When ConservarCambiosDeUsuario is true, each style is
                                    // applied only if TieneCambiosDeUsuario reports no user change
                                    // for it, so a user edit to one style does not block the
                                    // other. When it is false, both styles are forced.
                                    if (ConservarCambiosDeUsuario)
                                    {
                                        if (!Superficie.EstiloDeSuperficiesEtiquetas.TieneCambiosDeUsuario(MText))
                                            Superficie.EstiloDeSuperficiesEtiquetas.Aplicar(MText);
                                        if (!Superficie.EstiloDeTextoDeLasSuperficies.TieneCambiosDeUsuario(MText))
                                            Superficie.EstiloDeTextoDeLasSuperficies.Aplicar(MText);
                                    }
                                    else
                                    {
                                        Superficie.EstiloDeSuperficiesEtiquetas.Aplicar(MText);
                                        Superficie.EstiloDeTextoDeLasSuperficies.Aplicar(MText);
                                    }
                                }
                                // This is an assignment, not a comparison: Visible is set to
                                // Asignada, and the branch runs on that same value. A hidden label
                                // keeps its last Location, while a shown one is recentered on the
                                // Contorno box as in the constructor.
                                if (MText.Visible = Superficie.Asignada)
                                {
                                    var X = (Superficie.Contorno.MinPoint.X + Superficie.Contorno.MaxPoint.X) / 2;
                                    var Y = (Superficie.Contorno.MinPoint.Y + Superficie.Contorno.MaxPoint.Y) / 2;
                                    MText.Location = new Autodesk.AutoCAD.Geometry.Point3d(X, Y, 0);
                                }
                                Transaction.Commit();
                            }
                        }
                        catch (Autodesk.AutoCAD.Runtime.Exception E)
                        {
                            GALDANEX.WebService.SendException(System.Reflection.Assembly.GetExecutingAssembly(), E, this);
                        }
                        finally
                        {
                            Superficie.Documento.Database.DisableUndoRecording(false);
                        }
                    }
                    /// <summary>
                    /// Erases the label inside a transaction with undo recording and
                    /// EraseProtection both turned off, and turns both back on in finally whatever
                    /// happens. Afterwards the field still points at the erased object.
                    /// </summary>
                    internal void Borrar()
                    {
                        Superficie.Documento.Database.DisableUndoRecording(true);
                        Superficie.Documento.EraseProtection.Disable();
                        try
                        {
                            using (var Transaction = Superficie.Documento.Database.TransactionManager.StartTransaction())
                            {
                                MText = Transaction.GetObject(MText.ObjectId, OpenMode.ForWrite) as MText;
                                MText.Erase(true);
                                Transaction.Commit();
                            }
                        }
                        catch (Autodesk.AutoCAD.Runtime.Exception E)
                        {
                            GALDANEX.WebService.SendException(System.Reflection.Assembly.GetExecutingAssembly(), E, this);
                        }
                        finally
                        {
                            Superficie.Documento.Database.DisableUndoRecording(false);
                            Superficie.Documento.EraseProtection.Enable();
                        }
                    }
                }
                /// <summary>
                /// Stores Area, CoeficienteDeEscurrimiento and Porcentaje as text properties on a
                /// DBText that is kept hidden, so the values live in the drawing without showing in
                /// it.
                /// </summary>
                internal class CoeficienteDeEscurrimientoClass : GALDANEXObjeto
                {
                    /// <summary>
                    /// Hidden text entity that carries the properties. DBObject returns it, and
                    /// each reopening transaction replaces it.
                    /// </summary>
                    DBText DBText;
                    internal readonly SuperficieClass Superficie;
                    internal const string HTPDUTipo = "ZenviToTramoGastoPuntualPluvialSuperficieCoeficienteDeEscurrimiento";
                    internal override string GALDANEXTipo { get => HTPDUTipo; }
                    internal override string HandlePadre { get => Superficie.Handle; }
                    internal override DBObject DBObject { get => DBText; }
                    /// <summary>
                    /// Default entries, each set to "0.0". A new dictionary is built on every read,
                    /// so no caller shares or alters an earlier instance.
                    /// </summary>
                    protected override ObservableDictionary<string, string> DiccionarioDeGALDANEXPropiedades
                    {
                        get
                        {
                            return new ObservableDictionary<string, string>()
                            {
                                {"Area", "0.0" },
                                {"CoeficienteDeEscurrimiento", "0.0"},
                                {"Porcentaje", "0.0" }
                            };
                        }
                    }
                    /// <summary>
                    /// Each numeric property parses its stored text. Text that does not parse is
                    /// overwritten with "0.0" and 0 is returned, so a bad value is repaired on its
                    /// first read; the same pattern holds for the other two properties.
                    /// </summary>
                    internal double Area
                    {
                        get
                        {
                            if (double.TryParse(GALDANEXPropiedades["Area"], out var Porcentaje))
                                return Porcentaje;
                            else
                                return Convert.ToDouble(GALDANEXPropiedades["Area"] = "0.0");
                        }
                        set
                        {
                            // Convert.ToString and double.TryParse both use the current culture,
                            // so the stored text round-trips as long as that culture stays the
                            // same.
                            GALDANEXPropiedades["Area"] = Convert.ToString(value);
                        }
                    }
                    internal double CoeficienteDeEscurrimiento
                    {
                        get
                        {
                            if (double.TryParse(GALDANEXPropiedades["CoeficienteDeEscurrimiento"], out var CoeficienteDeEscorrentia))
                                return CoeficienteDeEscorrentia;
                            else
                                return Convert.ToDouble(GALDANEXPropiedades["CoeficienteDeEscurrimiento"] = "0.0");
                        }
                        set
                        {
                            GALDANEXPropiedades["CoeficienteDeEscurrimiento"] = Convert.ToString(value);
                        }
                    }
                    /// <summary>
                    /// Porcentaje weights the coefficient: Porcentaje 40 with
                    /// CoeficienteDeEscurrimiento 0.5 gives 40 × 0.5 / 100 = 0.2.
                    /// </summary>
                    internal double Ponderacion { get => Porcentaje * CoeficienteDeEscurrimiento / 100; }
                    internal double Porcentaje
                    {
                        get
                        {
                            if (double.TryParse(GALDANEXPropiedades["Porcentaje"], out var Porcentaje))
                                return Porcentaje;
                            else
                                return Convert.ToDouble(GALDANEXPropiedades["Porcentaje"] = "0.0");
                        }
                        set
                        {
                            GALDANEXPropiedades["Porcentaje"] = Convert.ToString(value);
                        }
                    }
                    /// <summary>
                    /// Creates a new hidden DBText in model space. The values are written only
                    /// after InicializarGALDANEXPropiedades, because the setters store into
                    /// GALDANEXPropiedades, which must exist first.
                    /// </summary>
                    internal CoeficienteDeEscurrimientoClass(SuperficieClass Superficie, double Area = 0, double Porcentaje = 0, double CoeficienteDeEscurrimiento = 0) : base(Superficie.Documento)
                    {
                        this.Superficie = Superficie;
                        // Unlike the reopening constructor, this one neither switches off undo
                        // recording nor catches exceptions, so an AutoCAD error here reaches the
                        // caller.
                        using (var Transaction = Documento.Database.TransactionManager.StartTransaction())
                        {
                            var BlockTable = Transaction.GetObject(Documento.Database.BlockTableId, OpenMode.ForRead) as BlockTable;
                            var BlockTableRecord = Transaction.GetObject(BlockTable[Autodesk.AutoCAD.DatabaseServices.BlockTableRecord.ModelSpace], OpenMode.ForWrite) as BlockTableRecord;
                            DBText = new DBText();
                            DBText.Visible = false;
                            BlockTableRecord.AppendEntity(DBText);
                            // DBObject returns the DBText field, so this registers the same object
                            // that was just appended.
                            Transaction.AddNewlyCreatedDBObject(DBObject, true);
                            Transaction.Commit();
                        }
                        InicializarGALDANEXPropiedades();
                        // The order of these setters does not matter, because each one writes its
                        // own key.
                        this.Area = Area;
                        this.CoeficienteDeEscurrimiento = CoeficienteDeEscurrimiento;
                        this.Porcentaje = Porcentaje;
                    }
                    /// <summary>
                    /// Creates a hidden DBText the same way as the value constructor, then copies
                    /// Area, Porcentaje and CoeficienteDeEscurrimiento from the given instance of
                    /// the GastoPuntualPluvialEnCuenca type.
                    /// </summary>
                    internal CoeficienteDeEscurrimientoClass(SuperficieClass Superficie, GastoPuntualPluvialEnCuenca.Superficie.CoeficienteDeEscurrimientoClass CoeficienteDeEscurrimiento) : base(Superficie.Documento)
                    {
                        this.Superficie = Superficie;
                        using (var Transaction = Documento.Database.TransactionManager.StartTransaction())
                        {
                            var BlockTable = Transaction.GetObject(Documento.Database.BlockTableId, OpenMode.ForRead) as BlockTable;
                            var BlockTableRecord = Transaction.GetObject(BlockTable[Autodesk.AutoCAD.DatabaseServices.BlockTableRecord.ModelSpace], OpenMode.ForWrite) as BlockTableRecord;
                            DBText = new DBText();
                            DBText.Visible = false;
                            BlockTableRecord.AppendEntity(DBText);
                            Transaction.AddNewlyCreatedDBObject(DBObject, true);
                            Transaction.Commit();
                        }
                        InicializarGALDANEXPropiedades();
                        Area = CoeficienteDeEscurrimiento.Area;
                        Porcentaje = CoeficienteDeEscurrimiento.Porcentaje;
                        // The parameter shares the property's name, so "this." is required;
                        // without it the assignment would target the parameter.
                        this.CoeficienteDeEscurrimiento = CoeficienteDeEscurrimiento.CoeficienteDeEscurrimiento;
                    }
                    /// <summary>
                    /// Reopens an existing DBText and forces it hidden again. The stored properties
                    /// are loaded by InicializarGALDANEXPropiedades.
                    /// </summary>
                    internal CoeficienteDeEscurrimientoClass(SuperficieClass Superficie, ObjectId ObjectId) : base(Superficie.Documento)
                    {
                        this.Superficie = Superficie;
                        Documento.Database.DisableUndoRecording(true);
                        try
                        {
                            using (var Transaction = Documento.Database.TransactionManager.StartTransaction())
                            {
                                DBText = Transaction.GetObject(ObjectId, OpenMode.ForWrite) as DBText;
                                // Visible is forced to false on every reopen, so a carrier that
                                // was made visible by hand is hidden again.
                                DBText.Visible = false;
                                Transaction.Commit();
                            }
                        }
                        catch (Autodesk.AutoCAD.Runtime.Exception E)
                        {
                            GALDANEX.WebService.SendException(System.Reflection.Assembly.GetExecutingAssembly(), E, this);
                        }
                        finally
                        {
                            Documento.Database.DisableUndoRecording(false);
                        }
                        InicializarGALDANEXPropiedades();
                    }
                    /// <summary>
                    /// Erases the hidden DBText with undo recording and EraseProtection off, and
                    /// restores both in finally. It returns this so that the caller can use the
                    /// erased instance in the same expression.
                    /// </summary>
                    internal CoeficienteDeEscurrimientoClass Borrar()
                    {
                        Documento.Database.DisableUndoRecording(true);
                        Documento.EraseProtection.Disable();
                        try
                        {
                            using (var Transaction = Documento.Database.TransactionManager.StartTransaction())
                            {
                                // Reopened for write through DBObject.ObjectId, because the held
                                // reference belongs to an earlier transaction.
                                DBText = Transaction.GetObject(DBObject.ObjectId, OpenMode.ForWrite) as DBText;
                                (DBText as Entity).Erase(true);
                                Transaction.Commit();
                            }
                        }
                        catch (Autodesk.AutoCAD.Runtime.Exception E)
                        {
                            GALDANEX.WebService.SendException(System.Reflection.Assembly.GetExecutingAssembly(), E, this);
                        }
                        finally
                        {
                            Documento.Database.DisableUndoRecording(false);
                            Documento.EraseProtection.Enable();
                        }
                        return this;
                    }
                }
                internal partial class CurvaDeEscurrimientoClass : GALDANEXObjeto
                {
                    /// <summary>
                    /// Hidden text entity that carries the Area, Porcentaje and NumeroDeCurva
                    /// properties; DBObject exposes it, and each reopen replaces it.
                    /// </summary>
                    DBText DBText;
                    internal readonly SuperficieClass Superficie;
                    internal const string HTPDUTipo = "ZenviToTramoGastoPuntualPluvialSuperficieCurvaDeEscurrimiento";
                    internal override string GALDANEXTipo { get => HTPDUTipo; }
                    internal override string HandlePadre { get => Superficie.Handle; }
                    internal override DBObject DBObject { get => DBText; }
                    /// <summary>
                    /// Default entries, each set to "0.0", built as a new dictionary on every read.
                    /// </summary>
                    protected override ObservableDictionary<string, string> DiccionarioDeGALDANEXPropiedades
                    {
                        get
                        {
                            return new ObservableDictionary<string, string>()
                            {
                                {"Area", "0.0" },
                                {"Porcentaje", "0.0"},
                                {"NumeroDeCurva", "0.0" }
                            };
                        }
                    }
                    /// <summary>
                    /// Parses the stored text. On failure it writes "0.0" back and returns 0, and
                    /// the other two properties follow the same rule.
                    /// </summary>
                    internal double Area
                    {
                        get
                        {
                            if (double.TryParse(GALDANEXPropiedades["Area"], out var Porcentaje))
                                return Porcentaje;
                            else
                                return Convert.ToDouble(GALDANEXPropiedades["Area"] = "0.0");
                        }
                        set
                        {
                            GALDANEXPropiedades["Area"] = Convert.ToString(value);
                        }
                    }
                    /// <summary>
                    /// Porcentaje weights the curve number: 25 percent at NumeroDeCurva 80 gives 25
                    /// × 80 / 100 = 20.
                    /// </summary>
                    internal double Ponderacion { get => Porcentaje * NumeroDeCurva / 100; }
                    internal double Porcentaje
                    {
                        get
                        {
                            if (double.TryParse(GALDANEXPropiedades["Porcentaje"], out var Porcentaje))
                                return Porcentaje;
                            else
                                return Convert.ToDouble(GALDANEXPropiedades["Porcentaje"] = "0.0");
                        }
                        set
                        {
                            GALDANEXPropiedades["Porcentaje"] = Convert.ToString(value);
                        }
                    }
                    internal double NumeroDeCurva
                    {
                        get
                        {
                            if (double.TryParse(GALDANEXPropiedades["NumeroDeCurva"], out var NumeroDeCurva))
                                return NumeroDeCurva;
                            else
                                return Convert.ToDouble(GALDANEXPropiedades["NumeroDeCurva"] = "0.0");
                        }
                        set
                        {
                            GALDANEXPropiedades["NumeroDeCurva"] = Convert.ToString(value);
                        }
                    }
                    /// <summary>
                    /// The hidden carrier is added to model space first, and the values are written
                    /// after InicializarGALDANEXPropiedades so that the setters have a property store to
                    /// write to.
                    /// </summary>
                    internal CurvaDeEscurrimientoClass(SuperficieClass Superficie, double Area = 0, double Porcentaje = 0, double NumeroDeCurva = 0) : base(Superficie.Documento)
                    {
                        this.Superficie = Superficie;
                        // Like the matching CoeficienteDeEscurrimientoClass constructor, this one
                        // leaves undo recording on and lets AutoCAD exceptions reach the caller.
                        using (var Transaction = Documento.Database.TransactionManager.StartTransaction())
                        {
                            var BlockTable = Transaction.GetObject(Documento.Database.BlockTableId, OpenMode.ForRead) as BlockTable;
                            var BlockTableRecord = Transaction.GetObject(BlockTable[Autodesk.AutoCAD.DatabaseServices.BlockTableRecord.ModelSpace], OpenMode.ForWrite) as BlockTableRecord;
                            DBText = new DBText();
                            DBText.Visible = false;
                            BlockTableRecord.AppendEntity(DBText);
                            Transaction.AddNewlyCreatedDBObject(DBObject, true);
                            Transaction.Commit();
                        }
                        InicializarGALDANEXPropiedades();
                        this.Area = Area;
                        this.Porcentaje = Porcentaje;
                        this.NumeroDeCurva = NumeroDeCurva;
                    }
                    /// <summary>
                    /// Builds a fresh hidden DBText and copies Area, Porcentaje and NumeroDeCurva
                    /// from the given GastoPuntualPluvialEnCuenca instance once the property store
                    /// exists.
                    /// </summary>
                    internal CurvaDeEscurrimientoClass(SuperficieClass Superficie, GastoPuntualPluvialEnCuenca.Superficie.CurvaDeEscurrimientoClass CurvaDeEscurrimiento) : base(Superficie.Documento)
                    {
                        this.Superficie = Superficie;
                        using (var Transaction = Documento.Database.TransactionManager.StartTransaction())
                        {
                            var BlockTable = Transaction.GetObject(Documento.Database.BlockTableId, OpenMode.ForRead) as BlockTable;
                            var BlockTableRecord = Transaction.GetObject(BlockTable[Autodesk.AutoCAD.DatabaseServices.BlockTableRecord.ModelSpace], OpenMode.ForWrite) as BlockTableRecord;
                            DBText = new DBText();
                            DBText.Visible = false;
                            BlockTableRecord.AppendEntity(DBText);
                            Transaction.AddNewlyCreatedDBObject(DBObject, true);
                            Transaction.Commit();
                        }
                        InicializarGALDANEXPropiedades();
                        Area = CurvaDeEscurrimiento.Area;
                        Porcentaje = CurvaDeEscurrimiento.Porcentaje;
                        NumeroDeCurva = CurvaDeEscurrimiento.NumeroDeCurva;
                    }
                    /// <summary>
                    /// Reopens an existing carrier by ObjectId with undo recording off, and reports
                    /// any caught AutoCAD exception before loading the stored properties.
                    /// </summary>
                    internal CurvaDeEscurrimientoClass(SuperficieClass Superficie, ObjectId ObjectId) : base(Superficie.Documento)
                    {
                        this.Superficie = Superficie;
                        Documento.Database.DisableUndoRecording(true);
                        try
                        {
                            using (var Transaction = Documento.Database.TransactionManager.StartTransaction())
                            {
                                DBText = Transaction.GetObject(ObjectId, OpenMode.ForWrite) as DBText;
                                // Forced hidden on every reopen, as with the coefficient carrier.
                                DBText.Visible = false;
                                Transaction.Commit();
                            }
                        }
                        catch (Autodesk.AutoCAD.Runtime.Exception E)
                        {
                            GALDANEX.WebService.SendException(System.Reflection.Assembly.GetExecutingAssembly(), E, this);
                        }
                        finally
                        {
                            Documento.Database.DisableUndoRecording(false);
                        }
                        InicializarGALDANEXPropiedades();
                    }
                }
            }
        }
    }
}
