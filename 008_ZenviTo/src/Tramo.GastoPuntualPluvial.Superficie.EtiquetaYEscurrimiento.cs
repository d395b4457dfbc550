/*
 * Tracks the AutoCAD entities that belong to one surface of a point storm-runoff calculation:
 * three lists of channel objects, an MText identification label, and hidden DBText carriers for
 * runoff-coefficient and curve-number entries. Each channel list is persisted as its handles
 * joined by underscores in the surface's GALDANEXPropiedades. The Agregar, Borrar and Recuperar
 * methods keep each list and its stored string in step. The label reopens its MText through a
 * handle stored on the surface, or creates one centred on the surface outline. The coefficient and
 * curve classes keep their numbers as strings in a property dictionary tied to an invisible
 * DBText, so each constructor must create or open that DBText before
 * InicializarGALDANEXPropiedades and the setters run.
 */
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.DatabaseServices.Filters;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using GALDANEX;
using BraroMex;
using System;
using System.Collections.Generic;
using System.Linq;
using DatabaseServices = Autodesk.AutoCAD.DatabaseServices;
using Exception = Autodesk.AutoCAD.Runtime.Exception;
using Reflection = System.Reflection;

namespace ZenviTo
{
    internal partial class Tramo
    {
        internal partial class GastoPuntualPluvialClass
        {
            internal partial class SuperficieClass
            {
                /// <summary>
                /// Wraps the incoming data in a CauceEnTerrenoClass owned by this surface, appends
                /// it, and rewrites the stored handle string from the whole list. With handles 512
                /// and 530 in the list, the string becomes "512_530".
                /// </summary>
                internal CauceEnTerrenoClass AgregarCauceEnTerreno(GastoPuntualPluvialEnTramo.Superficie.CauceEnTerreno CauceEnTerreno)
                {
                    CaucesEnTerreno.Add(new CauceEnTerrenoClass(this, CauceEnTerreno));
                    // The string is rebuilt from the entire list rather than appended to, so it
                    // always matches the list's contents and order.
                    GALDANEXPropiedades["CaucesEnTerreno"] = string.Join("_", CaucesEnTerreno.Select(A => A.Handle));
                    // Last() is the item appended two lines above, which the caller gets back to
                    // work with directly.
                    return CaucesEnTerreno.Last();
                }
                /// <summary>
                /// Erases every channel entity through its own Borrar, empties the list and blanks
                /// the stored string, so a later Recuperar loads nothing.
                /// </summary>
                internal void BorrarCaucesEnTerreno() { CaucesEnTerreno.ForEach(C => C.Borrar()); CaucesEnTerreno.Clear(); GALDANEXPropiedades["CaucesEnTerreno"] = string.Empty; }
                /// <summary>
                /// Rebuilds the list from the stored handle string, as when a drawing is reopened.
                /// Entries are appended to what the list already holds, so it expects an empty
                /// list.
                /// </summary>
                internal void RecuperarCaucesEnTerreno()
                {
                    // Wrapping the stored value in a one-element array lets the empty case be
                    // tested before splitting. An empty string means there are no channels, and
                    // the loop is skipped.
                    string[] Handles = new string[] { GALDANEXPropiedades["CaucesEnTerreno"] };
                    if (Handles[0].Length > 0)
                    {
                        // For example, "512_530" splits into the two tokens "512" and "530".
                        Handles = Handles[0].Split('_');
                        foreach (string Handle in Handles)
                        {
                            // A token that is not a whole number is skipped without any error.
                            if (long.TryParse(Handle, out long H))
                            {
                                // A handle is dropped when it no longer resolves in this database
                                // or points at an erased object. If 530 was erased, only 512 is
                                // loaded.
                                if (Documento.Database.TryGetObjectId(new DatabaseServices.Handle(H), out ObjectId I) && !I.IsErased)
                                    CaucesEnTerreno.Add(new CauceEnTerrenoClass(this, I));
                            }
                        }
                    }
                    // Rewriting the string after loading prunes the dropped handles, so "512_530"
                    // is stored back as "512" in that example.
                    GALDANEXPropiedades["CaucesEnTerreno"] = string.Join("_", CaucesEnTerreno.Select(A => A.Handle));
                }
                /// <summary>
                /// Natural channels follow the same add-and-persist scheme under the
                /// "CaucesNaturales" key.
                /// </summary>
                internal CauceNaturalClass AgregarCauceNatural(GastoPuntualPluvialEnTramo.Superficie.CauceNatural CauceNatural)
                {
                    CaucesNaturales.Add(new CauceNaturalClass(this, CauceNatural));
                    GALDANEXPropiedades["CaucesNaturales"] = string.Join("_", CaucesNaturales.Select(A => A.Handle));
                    return CaucesNaturales.Last();
                }
                /// <summary>
                /// Same clearing rule as for the terrain channels: each entity is erased, then the
                /// list and the stored string are emptied.
                /// </summary>
                internal void BorrarCaucesNaturales() { CaucesNaturales.ForEach(C => C.Borrar()); CaucesNaturales.Clear(); GALDANEXPropiedades["CaucesNaturales"] = string.Empty; }
                /// <summary>
                /// Same reload rule as for the terrain channels: numeric handles that resolve to
                /// non-erased objects are kept, and the stored string is then pruned to match.
                /// </summary>
                internal void RecuperarCaucesNaturales()
                {
                    string[] Handles = new string[] { GALDANEXPropiedades["CaucesNaturales"] };
                    if (Handles[0].Length > 0)
                    {
                        Handles = Handles[0].Split('_');
                        foreach (string Handle in Handles)
                        {
                            if (long.TryParse(Handle, out long H))
                            {
                                if (Documento.Database.TryGetObjectId(new DatabaseServices.Handle(H), out ObjectId I) && !I.IsErased)
                                    CaucesNaturales.Add(new CauceNaturalClass(this, I));
                            }
                        }
                    }
                    GALDANEXPropiedades["CaucesNaturales"] = string.Join("_", CaucesNaturales.Select(A => A.Handle));
                }
                /// <summary>
                /// Canal channels use the same add-and-persist scheme under the "CaucesEnCanal"
                /// key.
                /// </summary>
                internal CauceEnCanalClass AgregarCauceEnCanal(GastoPuntualPluvialEnTramo.Superficie.CauceEnCanal CauceEnCanal)
                {
                    CaucesEnCanal.Add(new CauceEnCanalClass(this, CauceEnCanal));
                    GALDANEXPropiedades["CaucesEnCanal"] = string.Join("_", CaucesEnCanal.Select(A => A.Handle));
                    return CaucesEnCanal.Last();
                }
                internal void BorrarCaucesEnCanal() { CaucesEnCanal.ForEach(C => C.Borrar()); CaucesEnCanal.Clear(); GALDANEXPropiedades["CaucesEnCanal"] = string.Empty; }
                /// <summary>
                /// Reloads the canal channels under the same rules, appending to the current list
                /// and then rewriting "CaucesEnCanal" with only the handles that survived.
                /// </summary>
                internal void RecuperarCaucesEnCanal()
                {
                    string[] Handles = new string[] { GALDANEXPropiedades["CaucesEnCanal"] };
                    if (Handles[0].Length > 0)
                    {
                        Handles = Handles[0].Split('_');
                        foreach (string Handle in Handles)
                        {
                            if (long.TryParse(Handle, out long H))
                            {
                                if (Documento.Database.TryGetObjectId(new DatabaseServices.Handle(H), out ObjectId I) && !I.IsErased)
                                    CaucesEnCanal.Add(new CauceEnCanalClass(this, I));
                            }
                        }
                    }
                    GALDANEXPropiedades["CaucesEnCanal"] = string.Join("_", CaucesEnCanal.Select(A => A.Handle));
                }
                /// <summary>
                /// Owns the MText that shows the surface Id. Its handle is stored on the surface
                /// under "EtiquetaDeIdentificacion", so the same text entity is reused each time
                /// the label object is rebuilt.
                /// </summary>
                internal class EtiquetaDeIdentificacionClass : GALDANEXObjeto
                {
                    internal const string HTPDUTipo = "ZenviToTramoGastoPuntualPluvialSuperficieEtiquetaDeIdentificacion";
                    /// <summary>
                    /// GALDANEXTipo exposes this constant as the label's type tag in its property
                    /// data.
                    /// </summary>
                    internal override string GALDANEXTipo => HTPDUTipo;
                    internal readonly SuperficieClass Superficie;
                    /// <summary>
                    /// HandlePadre links the label's property data to the handle of its surface.
                    /// </summary>
                    internal override string HandlePadre => Superficie.Handle;
                    private DatabaseServices.MText MText;
                    internal override DBObject DBObject => MText;
                    /// <summary>
                    /// Either reopens the stored label or builds a new one in model space, then
                    /// initialises its property data.
                    /// </summary>
                    internal EtiquetaDeIdentificacionClass(SuperficieClass Superficie) : base(Superficie.Documento)
                    {
                        this.Superficie = Superficie;
                        // Undo recording is switched off so creating or relayering the label is
                        // not recorded as an undoable step. The finally block switches it back on
                        // even after an error.
                        Superficie.Documento.Database.DisableUndoRecording(true);
                        try
                        {
                            using (Transaction Tr = Superficie.Documento.Database.TransactionManager.StartTransaction())
                            {
                                BlockTable BT = Tr.GetObject(Superficie.Documento.Database.BlockTableId, OpenMode.ForRead) as BlockTable;
                                // Model space is opened for write because a new MText may be
                                // appended to it below.
                                BlockTableRecord BTR = Tr.GetObject(BT[BlockTableRecord.ModelSpace], OpenMode.ForWrite) as BlockTableRecord;
                                // The three tests short-circuit: the stored value must parse as a
                                // number, resolve to an ObjectId in this database, and not be
                                // erased. Otherwise, for example when the property is still empty,
                                // a new label is created.
                                if (long.TryParse(Superficie.GALDANEXPropiedades["EtiquetaDeIdentificacion"], out long H) && Superficie.Documento.Database.TryGetObjectId(new Autodesk.AutoCAD.DatabaseServices.Handle(H), out ObjectId MTextId) && !MTextId.IsErased)
                                {
                                    MText = Tr.GetObject(MTextId, OpenMode.ForWrite) as DatabaseServices.MText;
                                    // A reused label keeps its current style and position; only
                                    // its layer is reset to the network's layer.
                                    MText.Layer = Superficie.GastoPuntualPluvial.Tramo.Red.Capa.Nombre;
                                }
                                else
                                {
                                    MText = new DatabaseServices.MText();
                                    // Defaults are set first so that the layer and style values
                                    // applied after them are not overwritten by database defaults.
                                    MText.SetDatabaseDefaults();
                                    MText.Layer = Superficie.GastoPuntualPluvial.Tramo.Red.Capa.Nombre;
                                    Superficie.EstiloDeSuperficiesEtiquetas.Aplicar(MText);
                                    Superficie.EstiloDeTextoDeLasSuperficies.Aplicar(MText);
                                    MText.Contents = Superficie.Id;
                                    // MiddleCenter makes Location the centre of the text, so the
                                    // label is centred on the midpoint computed below.
                                    MText.Attachment = AttachmentPoint.MiddleCenter;
                                    // This is an assignment, not a comparison: Visible takes the
                                    // value of Asignada, and the label is positioned only when
                                    // that value is true. An unassigned surface gets a hidden
                                    // label at the default location.
                                    if (MText.Visible = Superficie.Asignada)
                                    {
                                        // This is the midpoint of the outline's bounding box. With
                                        // MinPoint (0,0) and MaxPoint (10,4), the label goes to
                                        // (5,2,0), and Z is always forced to 0.
                                        var X = (Superficie.Contorno.MinPoint.X + Superficie.Contorno.MaxPoint.X) / 2;
                                        var Y = (Superficie.Contorno.MinPoint.Y + Superficie.Contorno.MaxPoint.Y) / 2;
                                        MText.Location = new Point3d(X, Y, 0);
                                    }
                                    BTR.AppendEntity(MText);
                                    Tr.AddNewlyCreatedDBObject(MText, true);
                                    // The handle is stored as the decimal string of Handle.Value,
                                    // which is the form that long.TryParse reads back when the
                                    // label is reopened.
                                    Superficie.GALDANEXPropiedades["EtiquetaDeIdentificacion"] = Convert.ToString(MText.Handle.Value);
                                }
                                // If any earlier step throws, Commit is never reached, and
                                // disposing the transaction discards the new label. The exception
                                // is reported and not rethrown, so construction still finishes.
                                Tr.Commit();
                            }
                        }
                        catch (Exception eEx)
                        {
                            WebService.SendException(Reflection.Assembly.GetExecutingAssembly(), eEx, this);
                        }
                        finally
                        {
                            Superficie.Documento.Database.DisableUndoRecording(false);
                        }
                        // Runs after the transaction and outside the try, so it runs even after a
                        // reported failure, once MText has been assigned for DBObject to return.
                        InicializarGALDANEXPropiedades();
                    }
                    /// <summary>
                    /// Reopens the label, resets its layer, reapplies styles when the network layer
                    /// is on, and then recomputes visibility and position from the current outline.
                    /// </summary>
                    internal void Actualizar(bool ConservarCambiosDeUsuario = true)
                    {
                        Superficie.Documento.Database.DisableUndoRecording(true);
                        try
                        {
                            using (Transaction Tr = Superficie.Documento.Database.TransactionManager.StartTransaction())
                            {
                                // The field is replaced with the instance opened for write in this
                                // transaction, because the previous reference came from an
                                // earlier, closed transaction.
                                MText = Tr.GetObject(MText.ObjectId, OpenMode.ForWrite) as DatabaseServices.MText;
                                MText.Layer = Superficie.GastoPuntualPluvial.Tramo.Red.Capa.Nombre;
                                // When the network layer is off, the styles are left untouched,
                                // but the layer, visibility and position are still updated.
                                if (Superficie.GastoPuntualPluvial.Tramo.Red.Capa.Encendida)
                                {
                                    // With the default value true, each style is reapplied only
                                    // when TieneCambiosDeUsuario reports no user edits for that
                                    // style, so manual overrides survive. Passing false forces
                                    // both styles back on.
                                    if (ConservarCambiosDeUsuario)
                                    {
                                        if(!Superficie.EstiloDeSuperficiesEtiquetas.TieneCambiosDeUsuario(MText))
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
                                // Uses the same visibility-and-centre rule as at creation. A label
                                // whose surface is unassigned is hidden and keeps its last
                                // position.
                                if (MText.Visible = Superficie.Asignada)
                                {
                                    var X = (Superficie.Contorno.MinPoint.X + Superficie.Contorno.MaxPoint.X) / 2;
                                    var Y = (Superficie.Contorno.MinPoint.Y + Superficie.Contorno.MaxPoint.Y) / 2;
                                    MText.Location = new Point3d(X, Y, 0);
                                }
                                Tr.Commit();
                            }
                        }
                        catch (Exception eEx)
                        {
                            WebService.SendException(Reflection.Assembly.GetExecutingAssembly(), eEx, this);
                        }
                        finally
                        {
                            Superficie.Documento.Database.DisableUndoRecording(false);
                        }
                    }
                    /// <summary>
                    /// Erases the label's MText. EraseProtection and undo recording are both
                    /// switched off for the erase, and both are restored in the finally block.
                    /// </summary>
                    internal void Borrar()
                    {
                        Superficie.Documento.Database.DisableUndoRecording(true);
                        Superficie.Documento.EraseProtection.Disable();
                        try
                        {
                            using (Transaction Tr = Superficie.Documento.Database.TransactionManager.StartTransaction())
                            {
                                MText = Tr.GetObject(MText.ObjectId, OpenMode.ForWrite) as DatabaseServices.MText;
                                // Erase(true) marks the object as erased; the field still refers
                                // to it after the commit.
                                MText.Erase(true);
                                Tr.Commit();
                            }
                        }
                        catch (Exception eEx)
                        {
                            WebService.SendException(Reflection.Assembly.GetExecutingAssembly(), eEx, this);
                        }
                        finally
                        {
                            Superficie.Documento.Database.DisableUndoRecording(false);
                            Superficie.Documento.EraseProtection.Enable();
                        }
                    }
                }
                /// <summary>
                /// Holds one runoff-coefficient entry for a surface. The values live in
                /// GALDANEXPropiedades attached to an invisible DBText in model space.
                /// </summary>
                internal class CoeficienteDeEscurrimientoClass : GALDANEXObjeto
                {
                    internal const string HTPDUTipo = "ZenviToTramoGastoPuntualPluvialSuperficieCoeficienteDeEscurrimiento";
                    /// <summary>
                    /// GALDANEXTipo exposes this constant as the entry's type tag.
                    /// </summary>
                    internal override string GALDANEXTipo => HTPDUTipo;
                    internal readonly SuperficieClass Superficie;
                    internal override string HandlePadre => Superficie.Handle;
                    private DatabaseServices.DBText DBText;
                    internal override DBObject DBObject => DBText;
                    /// <summary>
                    /// A new dictionary is built on every read, so each entry starts with all three
                    /// keys set to "0.0" and these defaults cannot be changed through this
                    /// property.
                    /// </summary>
                    protected override ObservableDictionary<string, string> DiccionarioDeGALDANEXPropiedades
                    {
                        get
                        {
                            return new ObservableDictionary<string, string>()
                            {
                                { "Area", "0.0" },
                                { "CoeficienteDeEscurrimiento", "0.0" },
                                { "Porcentaje", "0.0" }
                            };
                        }
                    }
                    internal double Area
                    {
                        get
                        {
                            // If the stored text does not parse, "0.0" is written back and 0 is
                            // returned, so a bad value such as "abc" is repaired on the first
                            // read. Parsing and Convert.ToString both use the current culture.
                            if (double.TryParse(GALDANEXPropiedades["Area"], out double A)) return A; else return Convert.ToDouble(GALDANEXPropiedades["Area"] = "0.0");
                        }
                        set
                        {
                            // The value is stored as text; for example, 12.5 is written as "12.5"
                            // under the current culture.
                            GALDANEXPropiedades["Area"] = Convert.ToString(value);
                        }
                    }
                    internal double CoeficienteDeEscurrimiento
                    {
                        get
                        {
                            // Uses the same parse-or-repair rule as Area, applied to the
                            // coefficient key.
                            if (double.TryParse(GALDANEXPropiedades["CoeficienteDeEscurrimiento"], out double A)) return A; else return Convert.ToDouble(GALDANEXPropiedades["CoeficienteDeEscurrimiento"] = "0.0");
                        }
                        set
                        {
                            GALDANEXPropiedades["CoeficienteDeEscurrimiento"] = Convert.ToString(value);
                        }
                    }
                    internal double Ponderacion
                    {
                        get
                        {
                            // The weighted share of this entry, computed on every read and never
                            // stored. Porcentaje 40 with coefficient 0.7 gives 40 * 0.7 / 100 =
                            // 0.28.
                            return Porcentaje * CoeficienteDeEscurrimiento / 100;
                        }
                    }
                    internal double Porcentaje
                    {
                        get
                        {
                            // Uses the same parse-or-repair rule as Area. The division by 100 in
                            // Ponderacion treats this value as a percentage, although no range is
                            // enforced.
                            if (double.TryParse(GALDANEXPropiedades["Porcentaje"], out double A)) return A; else return Convert.ToDouble(GALDANEXPropiedades["Porcentaje"] = "0.0");
                        }
                        set
                        {
                            GALDANEXPropiedades["Porcentaje"] = Convert.ToString(value);
                        }
                    }

                    /// <summary>
                    /// Creates a new entry whose hidden DBText in model space carries the property
                    /// data. There is no try/catch or undo suppression here, so a database error
                    /// reaches the caller.
                    /// </summary>
                    internal CoeficienteDeEscurrimientoClass(SuperficieClass Superficie, double Area = 0, double Porcentaje = 0, double CoeficienteDeEscurrimiento = 0) : base(Superficie.Documento)
                    {
                        this.Superficie = Superficie;
                        using (Transaction Tr = Documento.Database.TransactionManager.StartTransaction())
                        {
                            BlockTable BT = Tr.GetObject(Documento.Database.BlockTableId, OpenMode.ForRead) as BlockTable;
                            BlockTableRecord BTR = Tr.GetObject(BT[BlockTableRecord.ModelSpace], OpenMode.ForWrite) as BlockTableRecord;
                            DBText = new DatabaseServices.DBText { Visible = false };
                            BTR.AppendEntity(DBText);
                            // DBObject is the override that returns the DBText created above, so
                            // the same entity is registered with the transaction.
                            Tr.AddNewlyCreatedDBObject(DBObject, true);
                            Tr.Commit();
                        }
                        // Must run before the property setters below, because they write into
                        // GALDANEXPropiedades.
                        InicializarGALDANEXPropiedades();
                        // The arguments default to 0, matching the dictionary defaults. Each
                        // setter overwrites its own key, so their order does not matter.
                        this.Area = Area;
                        this.CoeficienteDeEscurrimiento = CoeficienteDeEscurrimiento;
                        this.Porcentaje = Porcentaje;
                    }
                    /// <summary>
                    /// Copies an existing GastoPuntualPluvialEnTramo entry into a new hidden DBText
                    /// carrier, taking its area, percentage and coefficient.
                    /// </summary>
                    internal CoeficienteDeEscurrimientoClass(SuperficieClass Superficie, GastoPuntualPluvialEnTramo.Superficie.CoeficienteDeEscurrimientoClass CoeficienteDeEscurrimiento) : base(Superficie.Documento)
                    {
                        this.Superficie = Superficie;
                        using (Transaction Tr = Documento.Database.TransactionManager.StartTransaction())
                        {
                            BlockTable BT = Tr.GetObject(Documento.Database.BlockTableId, OpenMode.ForRead) as BlockTable;
                            BlockTableRecord BTR = Tr.GetObject(BT[BlockTableRecord.ModelSpace], OpenMode.ForWrite) as BlockTableRecord;
                            DBText = new DatabaseServices.DBText { Visible = false };
                            BTR.AppendEntity(DBText);
                            Tr.AddNewlyCreatedDBObject(DBObject, true);
                            Tr.Commit();
                        }
                        InicializarGALDANEXPropiedades();
                        Area = CoeficienteDeEscurrimiento.Area;
                        Porcentaje = CoeficienteDeEscurrimiento.Porcentaje;
                        // "this." is needed only here, because the parameter has the same name as
                        // this property; Area and Porcentaje have no such clash.
                        this.CoeficienteDeEscurrimiento = CoeficienteDeEscurrimiento.CoeficienteDeEscurrimiento;
                    }
                    /// <summary>
                    /// Reopens an existing DBText by id and forces it hidden again. No values are
                    /// passed in; properties come only from InicializarGALDANEXPropiedades.
                    /// </summary>
                    internal CoeficienteDeEscurrimientoClass(SuperficieClass Superficie, ObjectId ObjectId) : base(Superficie.Documento)
                    {
                        // The base constructor has already set Documento, which the transaction
                        // below relies on.
                        this.Superficie = Superficie;
                        Documento.Database.DisableUndoRecording(true);
                        try
                        {
                            using (Transaction Tr = Documento.Database.TransactionManager.StartTransaction())
                            {
                                DBText = Tr.GetObject(ObjectId, OpenMode.ForWrite) as DatabaseServices.DBText;
                                // The carrier is forced hidden again even if it was made visible
                                // in the drawing in the meantime.
                                DBText.Visible = false;
                                Tr.Commit();
                            }
                        }
                        catch (Exception eEx)
                        {
                            WebService.SendException(Reflection.Assembly.GetExecutingAssembly(), eEx, this);
                        }
                        finally
                        {
                            Documento.Database.DisableUndoRecording(false);
                        }
                        // The values come only from the property data already attached to the
                        // reopened DBText, through this initialisation.
                        InicializarGALDANEXPropiedades();
                    }
                    /// <summary>
                    /// Erases the carrier DBText with erase protection and undo recording
                    /// suspended. It returns this so the caller can, for example, remove the same
                    /// instance from a list in one expression.
                    /// </summary>
                    internal CoeficienteDeEscurrimientoClass Borrar()
                    {
                        Documento.Database.DisableUndoRecording(true);
                        Documento.EraseProtection.Disable();
                        try
                        {
                            using (Transaction Tr = Documento.Database.TransactionManager.StartTransaction())
                            {
                                // DBObject.ObjectId is the id of the current DBText, which is
                                // reopened for write in this transaction before it is erased.
                                DBText = Tr.GetObject(DBObject.ObjectId, OpenMode.ForWrite) as DatabaseServices.DBText;
                                DBText.Erase(true);
                                Tr.Commit();
                            }
                        }
                        catch (Exception eEx)
                        {
                            WebService.SendException(Reflection.Assembly.GetExecutingAssembly(), eEx, this);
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
                    internal const string HTPDUTipo = "ZenviToTramoGastoPuntualPluvialSuperficieCurvaDeEscurrimiento";
                    internal override string GALDANEXTipo
                    {
                        get
                        {
                            return HTPDUTipo;
                        }
                    }
                    internal readonly SuperficieClass Superficie;
                    internal override string HandlePadre
                    {
                        get
                        {
                            return Superficie.Handle;
                        }
                    }
                    private DatabaseServices.DBText DBText;
                    internal override DBObject DBObject
                    {
                        get
                        {
                            return DBText;
                        }
                    }
                    /// <summary>
                    /// Each entry starts with area, percentage and curve number all set to "0.0",
                    /// in a new dictionary built on every read.
                    /// </summary>
                    protected override ObservableDictionary<string, string> DiccionarioDeGALDANEXPropiedades
                    {
                        get
                        {
                            return new ObservableDictionary<string, string>()
                            {
                                { "Area", "0.0" },
                                { "Porcentaje", "0.0" }, { "NumeroDeCurva", "0.0" }
                            };
                        }
                    }
                    internal double Area
                    {
                        get
                        {
                            // Uses the same parse-or-repair rule: unparseable text is replaced
                            // with "0.0" and read as 0.
                            if (double.TryParse(GALDANEXPropiedades["Area"], out double A)) return A; else return Convert.ToDouble(GALDANEXPropiedades["Area"] = "0.0");
                        }
                        set
                        {
                            GALDANEXPropiedades["Area"] = Convert.ToString(value);
                        }
                    }
                    internal double Ponderacion
                    {
                        get
                        {
                            // Porcentaje 25 with NumeroDeCurva 80 gives 25 * 80 / 100 = 20. When
                            // the percentages of a set of entries total 100, the sum of their
                            // Ponderacion values is the area-weighted curve number.
                            return Porcentaje * NumeroDeCurva / 100;
                        }
                    }
                    internal double Porcentaje
                    {
                        get
                        {
                            // Uses the same parse-or-repair rule, applied to the percentage key.
                            if (double.TryParse(GALDANEXPropiedades["Porcentaje"], out double A)) return A; else return Convert.ToDouble(GALDANEXPropiedades["Porcentaje"] = "0.0");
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
                            // Uses the same parse-or-repair rule, applied to the curve number key.
                            if (double.TryParse(GALDANEXPropiedades["NumeroDeCurva"], out double A)) return A; else return Convert.ToDouble(GALDANEXPropiedades["NumeroDeCurva"] = "0.0");
                        }
                        set
                        {
                            GALDANEXPropiedades["NumeroDeCurva"] = Convert.ToString(value);
                        }
                    }

                    /// <summary>
                    /// Creates a hidden DBText carrier in model space and stores the given values.
                    /// As in the coefficient class, errors are not caught here.
                    /// </summary>
                    internal CurvaDeEscurrimientoClass(SuperficieClass Superficie, double Area = 0, double Porcentaje = 0, double NumeroDeCurva = 0) : base(Superficie.Documento)
                    {
                        this.Superficie = Superficie;
                        using (Transaction Tr = Documento.Database.TransactionManager.StartTransaction())
                        {
                            BlockTable BT = Tr.GetObject(Documento.Database.BlockTableId, OpenMode.ForRead) as BlockTable;
                            BlockTableRecord BTR = Tr.GetObject(BT[BlockTableRecord.ModelSpace], OpenMode.ForWrite) as BlockTableRecord;
                            DBText = new DatabaseServices.DBText { Visible = false };
                            BTR.AppendEntity(DBText);
                            Tr.AddNewlyCreatedDBObject(DBObject, true);
                            Tr.Commit();
                        }
                        // Must come before the setters, which write into GALDANEXPropiedades.
                        InicializarGALDANEXPropiedades();
                        // These setters write into dictionary keys created by the initialisation
                        // just above. Each one writes only its own key.
                        this.Area = Area;
                        this.Porcentaje = Porcentaje;
                        this.NumeroDeCurva = NumeroDeCurva;
                    }
                    /// <summary>
                    /// Copies area, percentage and curve number from a GastoPuntualPluvialEnTramo
                    /// curve entry into a new hidden carrier.
                    /// </summary>
                    internal CurvaDeEscurrimientoClass(SuperficieClass Superficie, GastoPuntualPluvialEnTramo.Superficie.CurvaDeEscurrimientoClass CurvaDeEscurrimiento) : base(Superficie.Documento)
                    {
                        this.Superficie = Superficie;
                        using (Transaction Tr = Documento.Database.TransactionManager.StartTransaction())
                        {
                            BlockTable BT = Tr.GetObject(Documento.Database.BlockTableId, OpenMode.ForRead) as BlockTable;
                            BlockTableRecord BTR = Tr.GetObject(BT[BlockTableRecord.ModelSpace], OpenMode.ForWrite) as BlockTableRecord;
                            DBText = new DatabaseServices.DBText { Visible = false };
                            BTR.AppendEntity(DBText);
                            Tr.AddNewlyCreatedDBObject(DBObject, true);
                            Tr.Commit();
                        }
                        InicializarGALDANEXPropiedades();
                        // No "this." is needed here, because none of these property names clash
                        // with the parameter name.
                        Area = CurvaDeEscurrimiento.Area;
                        Porcentaje = CurvaDeEscurrimiento.Porcentaje;
                        NumeroDeCurva = CurvaDeEscurrimiento.NumeroDeCurva;
                    }
                }
            }
        }
    }
}
