/*
 * Ties a SuperficieClass to one polyline in model space and to five lists of child objects. Child
 * handles are kept as underscore-joined strings in GALDANEXPropiedades. One constructor builds a
 * new polyline from a GastoPuntualPluvialEnCuenca.Superficie and copies its values and children;
 * the other reopens an existing polyline by ObjectId and rebuilds the child lists from the stored
 * handles. Actualizar re-styles the polyline, shows or hides it, and refreshes the label and two
 * channel lists; Borrar erases the polyline, the label and every child list. Each drawing edit
 * runs in its own transaction with undo recording off, and AutoCAD runtime exceptions are reported
 * through GALDANEX.WebService.SendException instead of being rethrown.
 */
using Autodesk.AutoCAD.DatabaseServices;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZenviTo
{
    internal partial class Cuenca
    {
        internal partial class GastoPuntualPluvialClass : BraroMex.GALDANEXObjeto
        {
            internal partial class SuperficieClass : BraroMex.GALDANEXObjeto
            {
                #region Constructores
                /// <summary>
                /// Builds a new polyline from a surface data object. Ahora chooses whether
                /// EstiloDeSuperficiesAhora or EstiloDeSuperficiesAntes styles it, and the flag is
                /// also stored as a property further down.
                /// </summary>
                internal SuperficieClass(GastoPuntualPluvialClass GastoPuntualPluvial, bool Ahora, GastoPuntualPluvialEnCuenca.Superficie Superficie) : base(GastoPuntualPluvial.Documento)
                {
                    this.GastoPuntualPluvial = GastoPuntualPluvial;
                    // Undo recording stays off while the polyline is built. The finally block
                    // turns it back on even when an exception other than an AutoCAD runtime one
                    // escapes.
                    Documento.Database.DisableUndoRecording(true);
                    try
                    {
                        using (Transaction ObjTr = Documento.Database.TransactionManager.StartTransaction())
                        {
                            BlockTable ObjBTb = ObjTr.GetObject(Documento.Database.BlockTableId, OpenMode.ForRead) as BlockTable;
                            // Model space is opened for write because the new polyline is appended
                            // to it below.
                            BlockTableRecord ObjBTr = ObjTr.GetObject(ObjBTb[BlockTableRecord.ModelSpace], OpenMode.ForWrite) as BlockTableRecord;
                            Polyline = new Autodesk.AutoCAD.DatabaseServices.Polyline();
                            // The polyline goes on the cuenca's layer before the style is applied,
                            // so the style acts on an entity already on its final layer.
                            Polyline.Layer = GastoPuntualPluvial.Cuenca.Capa.Nombre;
                            if (Ahora)
                                GastoPuntualPluvial.Cuenca.EstiloDeSuperficiesAhora.Aplicar(Polyline);
                            else
                                GastoPuntualPluvial.Cuenca.EstiloDeSuperficiesAntes.Aplicar(Polyline);
                            // The polyline starts hidden, so a surface whose Point2dCollection is
                            // null still gets an invisible entity in the drawing. Only when points
                            // are given is it filled, shown and closed.
                            Polyline.Visible = false;
                            if (Superficie.Point2dCollection is not null)
                            {
                                // Each point becomes a straight vertex (bulge 0, start and end
                                // width 0) at the next index, so the order of the collection fixes
                                // the outline.
                                for (int i = 0; i < Superficie.Point2dCollection.Count; i++) Polyline.AddVertexAt(i, Superficie.Point2dCollection[i], 0.0, 0.0, 0.0);
                                Polyline.Visible = true;
                                Polyline.Closed = true;
                            }
                            // AppendEntity and AddNewlyCreatedDBObject together hand the new
                            // entity to the transaction, and Commit makes it permanent. If an
                            // exception skips Commit, the transaction is disposed without
                            // committing.
                            ObjBTr.AppendEntity(Polyline);
                            ObjTr.AddNewlyCreatedDBObject(Polyline, true);
                            ObjTr.Commit();
                        }
                    }
                    catch (Autodesk.AutoCAD.Runtime.Exception ex)
                    {
                        // The failure is reported and swallowed, so construction goes on with the
                        // property and child setup below.
                        GALDANEX.WebService.SendException(System.Reflection.Assembly.GetExecutingAssembly(), ex, this, null);
                    }
                    finally { Documento.Database.DisableUndoRecording(false); }
                    // Properties must be initialized before any GALDANEXPropiedades entry is
                    // written. Ahora is stored as the text that Convert.ToString gives for a bool,
                    // "True" or "False".
                    InicializarGALDANEXPropiedades();
                    GALDANEXPropiedades["Id"] = Superficie.Id;
                    GALDANEXPropiedades["Ahora"] = System.Convert.ToString(Ahora);
                    EtiquetaDeIdentificacion = new EtiquetaDeIdentificacionClass(this);
                    // Scalar values and algorithm flags are copied straight from the data object.
                    Area = Superficie.Area;
                    CoeficienteDeEscurrimiento = Superficie.CoeficienteDeEscurrimiento;
                    UsarCoeficienteDeEscurrimientoPonderado = Superficie.UsarCoeficienteDeEscurrimientoPonderado;
                    // Each coefficient is added through AgregarCoeficienteDeEscurrimiento so its
                    // handle lands in the property. With n coefficients the handle string is
                    // rebuilt n times, ending with all n handles.
                    Superficie.CoeficientesDeEscurrimiento.ForEach(CE => AgregarCoeficienteDeEscurrimiento(CE));
                    CurvaDeEscurrimiento = Superficie.CurvaDeEscurrimiento;
                    UsarCurvaDeEscurrimientoPonderado = Superficie.UsarCurvaDeEscurrimientoPonderado;
                    UsarAlgoritmoKerbyHathaWay = Superficie.UsarAlgoritmoKerbyHathaWay;
                    UsarAlgoritmoFederalAviationAgency = Superficie.UsarAlgoritmoFederalAviationAgency;
                    UsarAlgoritmoBransBay = Superficie.UsarAlgoritmoBransBay;
                    UsarAlgoritmoClark = Superficie.UsarAlgoritmoClark;
                    UsarAlgoritmoGiandotti = Superficie.UsarAlgoritmoGiandotti;
                    UsarAlgoritmoKirpich = Superficie.UsarAlgoritmoKirpich;
                    UsarAlgoritmoPassini = Superficie.UsarAlgoritmoPassini;
                    UsarAlgoritmoRowe = Superficie.UsarAlgoritmoRowe;
                    UsarAlgoritmoTemez = Superficie.UsarAlgoritmoTemez;
                    UsarAlgoritmoUSCorpsOfEngineers = Superficie.UsarAlgoritmoUSCorpsOfEngineers;
                    UsarAlgoritmoValencia = Superficie.UsarAlgoritmoValencia;
                    UsarAlgoritmoVenTChow = Superficie.UsarAlgoritmoVenTChow;
                    // Curves and the three channel kinds follow the same add-and-record path as
                    // the coefficients.
                    Superficie.CurvasDeEscurrimiento.ForEach(CE => AgregarCurvaDeEscurrimiento(CE));
                    Superficie.CaucesEnTerreno.ForEach(CT => AgregarCauceEnTerreno(CT));
                    Superficie.CaucesNaturales.ForEach(CN => AgregarCauceNatural(CN));
                    Superficie.CaucesEnCanal.ForEach(CC => AgregarCauceEnCanal(CC));
                    IndiceDeTipoDeTormenta = Superficie.IndiceDeTipoDeTormenta;
                    FactorDeAjusteParaEstanques = Superficie.FactorDeAjusteParaEstanques;
                }
                /// <summary>
                /// Reattaches to an existing polyline by ObjectId and rebuilds the child lists from
                /// handles already stored in the properties, not from a data object.
                /// </summary>
                internal SuperficieClass(GastoPuntualPluvialClass GastoPuntualPluvial, Autodesk.AutoCAD.DatabaseServices.ObjectId ObjectId) : base(GastoPuntualPluvial.Documento)
                {
                    this.GastoPuntualPluvial = GastoPuntualPluvial;
                    Documento.Database.DisableUndoRecording(true);
                    try
                    {
                        using (Transaction ObjTr = Documento.Database.TransactionManager.StartTransaction())
                        {
                            // The polyline is opened for write so its layer can be reset to the
                            // cuenca's current layer name.
                            Polyline = ObjTr.GetObject(ObjectId, OpenMode.ForWrite) as Autodesk.AutoCAD.DatabaseServices.Polyline;
                            Polyline.Layer = GastoPuntualPluvial.Cuenca.Capa.Nombre;
                            ObjTr.Commit();
                        }
                    }
                    catch (Autodesk.AutoCAD.Runtime.Exception ex)
                    {
                        GALDANEX.WebService.SendException(System.Reflection.Assembly.GetExecutingAssembly(), ex, this, null);
                    }
                    finally { Documento.Database.DisableUndoRecording(false); }
                    // Every Recuperar call reads GALDANEXPropiedades, so initialization has to
                    // come first. Each one drops handles that no longer resolve and rewrites its
                    // property with what is left.
                    InicializarGALDANEXPropiedades();
                    EtiquetaDeIdentificacion = new EtiquetaDeIdentificacionClass(this);
                    RecuperarCoeficientesDeEscurrimiento();
                    RecuperarCurvasDeEscurrimiento();
                    RecuperarCaucesEnTerreno();
                    RecuperarCaucesNaturales();
                    RecuperarCaucesEnCanal();
                }
                #endregion

                #region Atributos
                /// <summary>
                /// These are child lists. Each Agregar, Borrar and Recuperar method below keeps a
                /// list in step with a same-named, underscore-joined handle string in
                /// GALDANEXPropiedades.
                /// </summary>
                internal List<CoeficienteDeEscurrimientoClass> CoeficientesDeEscurrimiento = new();
                internal List<CurvaDeEscurrimientoClass> CurvasDeEscurrimiento = new();                
                internal List<CauceEnTerrenoClass> CaucesEnTerreno = new();                
                internal List<CauceNaturalClass> CaucesNaturales = new();
                internal List<CauceEnCanalClass> CaucesEnCanal = new();
                #endregion

                #region Métodos
                /// <summary>
                /// Re-syncs the polyline with the cuenca's layer and style. With
                /// ConservarCambiosDeUsuario true, a style is reapplied only when
                /// TieneCambiosDeUsuario reports no user edits on the polyline; with false, the
                /// style always overwrites them.
                /// </summary>
                internal void Actualizar(bool ConservarCambiosDeUsuario = true)
                {
                    Documento.Database.DisableUndoRecording(true);
                    try
                    {
                        using (Transaction ObjTr = Documento.Database.TransactionManager.StartTransaction())
                        {
                            // The stored Polyline reference is reopened for write inside this
                            // transaction before any property is changed.
                            Polyline = ObjTr.GetObject(Polyline.ObjectId, OpenMode.ForWrite) as Autodesk.AutoCAD.DatabaseServices.Polyline;
                            Polyline.Layer = GastoPuntualPluvial.Cuenca.Capa.Nombre;
                            // While the layer is off no style is applied, but the layer name and
                            // visibility below are still set.
                            if (GastoPuntualPluvial.Cuenca.Capa.Encendida)
                            {
                                if (ConservarCambiosDeUsuario)
                                {
                                    if (Ahora)
                                    {
                                        if (!GastoPuntualPluvial.Cuenca.EstiloDeSuperficiesAhora.TieneCambiosDeUsuario(Polyline))
                                            GastoPuntualPluvial.Cuenca.EstiloDeSuperficiesAhora.Aplicar(Polyline);
                                    }
                                    else if (!GastoPuntualPluvial.Cuenca.EstiloDeSuperficiesAntes.TieneCambiosDeUsuario(Polyline))
                                        GastoPuntualPluvial.Cuenca.EstiloDeSuperficiesAntes.Aplicar(Polyline);
                                }
                                else
                                {
                                    if (Ahora)
                                        GastoPuntualPluvial.Cuenca.EstiloDeSuperficiesAhora.Aplicar(Polyline);
                                    else
                                        GastoPuntualPluvial.Cuenca.EstiloDeSuperficiesAntes.Aplicar(Polyline);
                                }
                            }
                            // Visibility needs both a visible style and more than two vertices. A
                            // triangle with 3 vertices shows, while a polyline with 2 or fewer
                            // stays hidden even under a visible style.
                            if (Ahora)
                                Polyline.Visible = (GastoPuntualPluvial.Cuenca.EstiloDeSuperficiesAhora.Visible && Polyline.NumberOfVertices > 2);
                            else
                                Polyline.Visible = (GastoPuntualPluvial.Cuenca.EstiloDeSuperficiesAntes.Visible && Polyline.NumberOfVertices > 2);
                            ObjTr.Commit();
                        }
                    }
                    catch (Autodesk.AutoCAD.Runtime.Exception ex)
                    {
                        GALDANEX.WebService.SendException(System.Reflection.Assembly.GetExecutingAssembly(), ex, this, null);
                    }
                    finally { Documento.Database.DisableUndoRecording(false); }
                    // After the polyline's transaction, the label and the terrain and natural
                    // channel children are refreshed with the same flag. Coefficients, curves and
                    // canal channels are not touched here.
                    EtiquetaDeIdentificacion.Actualizar(ConservarCambiosDeUsuario);
                    CaucesEnTerreno.ForEach(C => C.Actualizar(ConservarCambiosDeUsuario));
                    CaucesNaturales.ForEach(C => C.Actualizar(ConservarCambiosDeUsuario));
                }
                /// <summary>
                /// Erases the polyline first and then the label and all five child lists, and
                /// returns this same instance to the caller.
                /// </summary>
                internal SuperficieClass Borrar()
                {
                    Documento.Database.DisableUndoRecording(true);
                    // Erase protection on the document is lifted only for this erase. The finally
                    // block restores it together with undo recording.
                    Documento.EraseProtection.Disable();
                    try
                    {
                        using (Transaction ObjTr = Documento.Database.TransactionManager.StartTransaction())
                        {
                            Polyline = ObjTr.GetObject(Polyline.ObjectId, OpenMode.ForWrite) as Autodesk.AutoCAD.DatabaseServices.Polyline;
                            // Erase(true) marks the polyline erased inside the transaction, and
                            // Commit makes that permanent.
                            Polyline.Erase(true);
                            ObjTr.Commit();
                        }
                    }
                    catch (Autodesk.AutoCAD.Runtime.Exception ex)
                    {
                        GALDANEX.WebService.SendException(System.Reflection.Assembly.GetExecutingAssembly(), ex, this, null);
                    }
                    finally
                    {
                        Documento.Database.DisableUndoRecording(false);
                        Documento.EraseProtection.Enable();
                    }
                    // Each child Borrar call erases its entities, clears its list and empties its
                    // handle property. These calls run even if the polyline erase failed and was
                    // reported.
                    EtiquetaDeIdentificacion.Borrar();
                    BorrarCoeficientesDeEscurrimiento();
                    BorrarCurvasDeEscurrimiento();
                    BorrarCaucesEnTerreno();
                    BorrarCaucesNaturales();
                    BorrarCaucesEnCanal();
                    return this;
                }
                /// <summary>
                /// Returns true when ObjectId is the polyline, the label, or one of the terrain or
                /// natural channel entities. Coefficients, curves and canal channels are not
                /// checked.
                /// </summary>
                internal bool Contiene(Autodesk.AutoCAD.DatabaseServices.ObjectId ObjectId) => Polyline.ObjectId.Equals(ObjectId) || EtiquetaDeIdentificacion.ObjectId.Equals(ObjectId) || CaucesEnTerreno.Exists(C => C.ObjectId.Equals(ObjectId)) || CaucesNaturales.Exists(C => C.ObjectId.Equals(ObjectId));
                /// <summary>
                /// Appends a coefficient built from area, percentage and coefficient value, then
                /// rewrites the whole handle list. For example, with two children whose handles
                /// print as 101 and 205, the property becomes "101_205".
                /// </summary>
                internal CoeficienteDeEscurrimientoClass AgregarCoeficienteDeEscurrimiento(double Area, double Porcentaje, double CoeficienteDeEscurrimiento)
                {
                    CoeficientesDeEscurrimiento.Add(new CoeficienteDeEscurrimientoClass(this, Area, Porcentaje, CoeficienteDeEscurrimiento));
                    GALDANEXPropiedades["CoeficientesDeEscurrimiento"] = string.Join("_", System.Linq.Enumerable.Select(CoeficientesDeEscurrimiento, A => A.Handle));
                    // Last() is the element just added, because Add always appends at the end.
                    return CoeficientesDeEscurrimiento.Last();
                }
                /// <summary>
                /// Does the same as the overload above, but copies the coefficient from its data
                /// object.
                /// </summary>
                internal CoeficienteDeEscurrimientoClass AgregarCoeficienteDeEscurrimiento(GastoPuntualPluvialEnCuenca.Superficie.CoeficienteDeEscurrimientoClass CoeficienteDeEscurrimiento)
                {
                    CoeficientesDeEscurrimiento.Add(new CoeficienteDeEscurrimientoClass(this, CoeficienteDeEscurrimiento));
                    GALDANEXPropiedades["CoeficientesDeEscurrimiento"] = string.Join("_", System.Linq.Enumerable.Select(CoeficientesDeEscurrimiento, A => A.Handle));
                    return CoeficientesDeEscurrimiento.Last();
                }
                /// <summary>
                /// Each child erases itself before the list is cleared. The property is then
                /// emptied, so a later RecuperarCoeficientesDeEscurrimiento finds nothing to
                /// restore.
                /// </summary>
                internal void BorrarCoeficientesDeEscurrimiento()
                {
                    CoeficientesDeEscurrimiento.ForEach(C => C.Borrar());
                    CoeficientesDeEscurrimiento.Clear();
                    GALDANEXPropiedades["CoeficientesDeEscurrimiento"] = string.Empty;
                }
                /// <summary>
                /// Rebuilds the list from the stored handles. A piece of the underscore-split
                /// string yields a child only when it parses as a long, resolves to an ObjectId and
                /// is not erased. Items are appended, so the list should be empty on entry, as it
                /// is in the constructor.
                /// </summary>
                internal void RecuperarCoeficientesDeEscurrimiento()
                {
                    string[] Handles = GALDANEXPropiedades["CoeficientesDeEscurrimiento"].Split(new char[] { '_' });
                    foreach (var H in Handles)
                    {
                        // A piece that does not parse is skipped. An empty property splits into
                        // one empty piece, which fails here and adds nothing.
                        if (long.TryParse(H, out long Handle))
                        {
                            if (Documento.Database.TryGetObjectId(new Autodesk.AutoCAD.DatabaseServices.Handle(Handle), out Autodesk.AutoCAD.DatabaseServices.ObjectId ObjectId))
                            {
                                if (!ObjectId.IsErased) CoeficientesDeEscurrimiento.Add(new CoeficienteDeEscurrimientoClass(this, ObjectId));
                            }
                        }
                    }
                    // Rewriting the property drops handles that did not resolve. For "101_205"
                    // where 205 is erased, only 101 is kept and the property becomes "101".
                    GALDANEXPropiedades["CoeficientesDeEscurrimiento"] = string.Join("_", System.Linq.Enumerable.Select(CoeficientesDeEscurrimiento, A => A.Handle));
                }
                /// <summary>
                /// Same add-and-record step as AgregarCoeficienteDeEscurrimiento, for a runoff
                /// curve built from area, percentage and NumeroDecurva.
                /// </summary>
                internal CurvaDeEscurrimientoClass AgregarCurvaDeEscurrimiento(double Area, double Porcentaje, double NumeroDecurva)
                {
                    CurvasDeEscurrimiento.Add(new CurvaDeEscurrimientoClass(this, Area, Porcentaje, NumeroDecurva));
                    GALDANEXPropiedades["CurvasDeEscurrimiento"] = string.Join("_", System.Linq.Enumerable.Select(CurvasDeEscurrimiento, A => A.Handle));
                    return CurvasDeEscurrimiento.Last();
                }
                /// <summary>
                /// Copies the curve from its data object, then rewrites the CurvasDeEscurrimiento
                /// handle string.
                /// </summary>
                internal CurvaDeEscurrimientoClass AgregarCurvaDeEscurrimiento(GastoPuntualPluvialEnCuenca.Superficie.CurvaDeEscurrimientoClass CurvaDeEscurrimiento)
                {
                    CurvasDeEscurrimiento.Add(new CurvaDeEscurrimientoClass(this, CurvaDeEscurrimiento));
                    GALDANEXPropiedades["CurvasDeEscurrimiento"] = string.Join("_", System.Linq.Enumerable.Select(CurvasDeEscurrimiento, A => A.Handle));
                    return CurvasDeEscurrimiento.Last();
                }
                /// <summary>
                /// Erases every curve, clears the list and empties its property, in that order.
                /// </summary>
                internal void BorrarCurvasDeEscurrimiento()
                {
                    CurvasDeEscurrimiento.ForEach(C => C.Borrar());
                    CurvasDeEscurrimiento.Clear();
                    GALDANEXPropiedades["CurvasDeEscurrimiento"] = string.Empty;
                }
                /// <summary>
                /// Restores curves from the stored handles with the same parse, resolve and erased
                /// checks as the coefficients.
                /// </summary>
                internal void RecuperarCurvasDeEscurrimiento()
                {
                    string[] Handles = GALDANEXPropiedades["CurvasDeEscurrimiento"].Split(new char[] { '_' });
                    foreach (var H in Handles)
                    {
                        if (long.TryParse(H, out long Handle))
                        {
                            if (Documento.Database.TryGetObjectId(new Autodesk.AutoCAD.DatabaseServices.Handle(Handle), out Autodesk.AutoCAD.DatabaseServices.ObjectId ObjectId))
                            {
                                if (!ObjectId.IsErased) CurvasDeEscurrimiento.Add(new CurvaDeEscurrimientoClass(this, ObjectId));
                            }
                        }
                    }
                    // The property is rewritten so that only handles which resolved stay recorded.
                    GALDANEXPropiedades["CurvasDeEscurrimiento"] = string.Join("_", System.Linq.Enumerable.Select(CurvasDeEscurrimiento, A => A.Handle));
                }
                /// <summary>
                /// Adds a terrain channel built from its data object and records its handle in the
                /// CaucesEnTerreno property.
                /// </summary>
                internal CauceEnTerrenoClass AgregarCauceEnTerreno(GastoPuntualPluvialEnCuenca.Superficie.CauceEnTerreno CauceEnTerreno)
                {
                    CaucesEnTerreno.Add(new CauceEnTerrenoClass(this, CauceEnTerreno));
                    GALDANEXPropiedades["CaucesEnTerreno"] = string.Join("_", System.Linq.Enumerable.Select(CaucesEnTerreno, A => A.Handle));
                    return CaucesEnTerreno.Last();
                }
                /// <summary>
                /// Erases every terrain channel, then clears the list and its property.
                /// </summary>
                internal void BorrarCaucesEnTerreno()
                {
                    CaucesEnTerreno.ForEach(C => C.Borrar());
                    CaucesEnTerreno.Clear();
                    GALDANEXPropiedades["CaucesEnTerreno"] = string.Empty;
                }
                /// <summary>
                /// Restores terrain channels from the stored handles, skipping pieces that are
                /// unparsable, missing or erased.
                /// </summary>
                internal void RecuperarCaucesEnTerreno()
                {
                    string[] Handles = GALDANEXPropiedades["CaucesEnTerreno"].Split(new char[] { '_' });
                    foreach (var H in Handles)
                    {
                        if (long.TryParse(H, out long Handle))
                        {
                            if (Documento.Database.TryGetObjectId(new Autodesk.AutoCAD.DatabaseServices.Handle(Handle), out Autodesk.AutoCAD.DatabaseServices.ObjectId ObjectId))
                            {
                                if (!ObjectId.IsErased) CaucesEnTerreno.Add(new CauceEnTerrenoClass(this, ObjectId));
                            }
                        }
                    }
                    GALDANEXPropiedades["CaucesEnTerreno"] = string.Join("_", System.Linq.Enumerable.Select(CaucesEnTerreno, A => A.Handle));
                }
                /// <summary>
                /// Adds a natural channel built from its data object and rewrites the
                /// CaucesNaturales handle string.
                /// </summary>
                internal CauceNaturalClass AgregarCauceNatural(GastoPuntualPluvialEnCuenca.Superficie.CauceNatural CauceNatural)
                {
                    CaucesNaturales.Add(new CauceNaturalClass(this, CauceNatural));
                    GALDANEXPropiedades["CaucesNaturales"] = string.Join("_", System.Linq.Enumerable.Select(CaucesNaturales, A => A.Handle));
                    return CaucesNaturales.Last();
                }
                /// <summary>
                /// Erases every natural channel, clears the list and empties its property, so
                /// nothing is left to recover.
                /// </summary>
                internal void BorrarCaucesNaturales()
                {
                    CaucesNaturales.ForEach(C => C.Borrar());
                    CaucesNaturales.Clear();
                    GALDANEXPropiedades["CaucesNaturales"] = string.Empty;
                }
                #endregion
            }
        }
    }
}
