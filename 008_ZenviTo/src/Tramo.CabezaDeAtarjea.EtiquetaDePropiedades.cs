/*
 * Builds and keeps up a three-part label for a CabezaDeAtarjea in the drawing: a multileader from
 * the head's position, a horizontal line at the leader's end, and an MText with a value set
 * against that line. The constructor reopens these entities from handles stored in
 * CabezaDeAtarjea.GALDANEXPropiedades, or creates them and stores their handles, then attaches
 * AjusteAlMovimiento to the leader's Modified event. Actualizar and AjustarPorLaDerecha reopen the
 * same entities by ObjectId in new transactions and reposition them from the current Posicion.
 * Borrar erases all three, and Contiene tells whether an ObjectId belongs to the label. Each
 * drawing change runs with undo recording off, and a finally block turns it back on.
 */
using Autodesk.AutoCAD.ApplicationServices.Core;
using Autodesk.AutoCAD.DatabaseServices;
using GALDANEX;
using BraroMex;
using System;
using System.Reflection;

namespace ZenviTo
{
    internal partial class Tramo
    {
        internal partial class CabezaDeAtarjeaClass
        {
            internal partial class EtiquetaDePropiedadesClass
            {
                /// <summary>
                /// True when the text side of the label lies to the right of the head position. The
                /// constructor sets it from the leader's last vertex; the other methods shown leave
                /// it unchanged.
                /// </summary>
                internal bool Derecha = true;

                /// <summary>
                /// Restores or creates the leader, then the line, then the text in one transaction.
                /// The order matters because the line is placed from the leader's last vertex and
                /// the text from the line's start point. An entity whose stored handle still
                /// resolves to a live object is reopened for write and only refreshed. Otherwise a
                /// new one is created, tagged with GuardarGALDANEXPropiedades, and its handle is
                /// written back. When the stored text does not parse as a long, neither the lookup
                /// nor the creation runs for that entity.
                /// </summary>
                internal EtiquetaDePropiedadesClass(CabezaDeAtarjeaClass CabezaDeAtarjea)
                {
                    this.CabezaDeAtarjea = CabezaDeAtarjea;

                    // Undo recording is off while the label entities are built, so they stay off
                    // the undo stack; the finally block turns it back on even when an exception
                    // escapes.
                    CabezaDeAtarjea.Documento.Database.DisableUndoRecording(true);
                    try
                    {
                        using (Transaction Transaction = CabezaDeAtarjea.Documento.Database.TransactionManager.StartTransaction())
                        {
                            var BlockTable = Transaction.GetObject(CabezaDeAtarjea.Documento.Database.BlockTableId, OpenMode.ForRead) as BlockTable;
                            // Model space is opened for write because the line and text are
                            // appended to it; the leader enters the database through
                            // PostMLeaderToDb instead.
                            var BlockTableRecord = Transaction.GetObject(BlockTable[Autodesk.AutoCAD.DatabaseServices.BlockTableRecord.ModelSpace], OpenMode.ForWrite) as BlockTableRecord;

                            // With no stored leader handle, a leader is built with no content, a
                            // dogleg of length 1 and a zero-size arrow. Its leader line runs from
                            // the head position to a point offset by (RadioDePozos, 2 ×
                            // RadioDePozos). For Posicion (100, 50) and RadioDePozos 1.5, that is
                            // (100, 50) to (101.5, 53).
                            if (CabezaDeAtarjea.GALDANEXPropiedades["EtiquetaDePropiedadesMLeader"] == string.Empty)
                            {
                                MLeader = new MLeader();
                                MLeader.PostMLeaderToDb(CabezaDeAtarjea.Documento.Database);
                                MLeader.ContentType = ContentType.NoneContent;
                                MLeader.EnableDogleg = true;
                                MLeader.DoglegLength = 1;
                                // AddLeader creates the leader cluster and AddLeaderLine returns
                                // the index of the new line within it; each later vertex call uses
                                // this index.
                                Indice = MLeader.AddLeaderLine(MLeader.AddLeader());
                                MLeader.SetArrowSize(Indice, 0);
                                MLeader.AddFirstVertex(Indice, new Autodesk.AutoCAD.Geometry.Point3d(CabezaDeAtarjea.Posicion.X, CabezaDeAtarjea.Posicion.Y, 0));
                                MLeader.AddLastVertex(Indice, new Autodesk.AutoCAD.Geometry.Point3d(CabezaDeAtarjea.Posicion.X + CabezaDeAtarjea.Tramo.Red.RadioDePozos, CabezaDeAtarjea.Posicion.Y + CabezaDeAtarjea.Tramo.Red.RadioDePozos * 2, 0));
                                // Visibility here follows Tramo.UsarCabezaDeAtarjea alone;
                                // Actualizar later also requires CalculoHidraulicoHabilitado.
                                MLeader.Visible = CabezaDeAtarjea.Tramo.UsarCabezaDeAtarjea;
                                Transaction.AddNewlyCreatedDBObject(MLeader, true);
                                GuardarGALDANEXPropiedades(MLeader, "ZenviTo", "ZenviToTramoCabezaDeAtarjeaEtiquetaDePropiedadesMLeader", CabezaDeAtarjea.Handle);
                                // The handle is stored as the decimal text of Handle.Value, the
                                // form that long.TryParse reads back below, rather than the
                                // hexadecimal text of Handle.ToString.
                                CabezaDeAtarjea.GALDANEXPropiedades["EtiquetaDePropiedadesMLeader"] = Convert.ToString(MLeader.Handle.Value);
                            }
                            else
                            {
                                if (long.TryParse(CabezaDeAtarjea.GALDANEXPropiedades["EtiquetaDePropiedadesMLeader"], out long MLeaderHandle))
                                {
                                    // An erased object can still resolve from its handle, so
                                    // IsErased is tested separately. Both a failed lookup and an
                                    // erased object lead to the same creation steps as an empty
                                    // value.
                                    if (CabezaDeAtarjea.Documento.Database.TryGetObjectId(new Handle(MLeaderHandle), out ObjectId MLeaderObjectId) && !MLeaderObjectId.IsErased)
                                    {
                                        MLeader = Transaction.GetObject(MLeaderObjectId, OpenMode.ForWrite) as MLeader;
                                        MLeader.Visible = CabezaDeAtarjea.Tramo.UsarCabezaDeAtarjea;
                                        // A reopened leader keeps its stored geometry and is
                                        // addressed through leader-line index 0, not an index read
                                        // from the object.
                                        Indice = 0;
                                    }
                                    else
                                    {
                                        // The stored leader is gone, so a new one is built as in
                                        // the empty case, and its handle replaces the stale one.
                                        MLeader = new MLeader();
                                        MLeader.PostMLeaderToDb(CabezaDeAtarjea.Documento.Database);
                                        MLeader.ContentType = ContentType.NoneContent;
                                        MLeader.EnableDogleg = true;
                                        MLeader.DoglegLength = 1;
                                        Indice = MLeader.AddLeaderLine(MLeader.AddLeader());
                                        MLeader.SetArrowSize(Indice, 0);
                                        MLeader.AddFirstVertex(Indice, new Autodesk.AutoCAD.Geometry.Point3d(CabezaDeAtarjea.Posicion.X, CabezaDeAtarjea.Posicion.Y, 0));
                                        MLeader.AddLastVertex(Indice, new Autodesk.AutoCAD.Geometry.Point3d(CabezaDeAtarjea.Posicion.X + CabezaDeAtarjea.Tramo.Red.RadioDePozos, CabezaDeAtarjea.Posicion.Y + CabezaDeAtarjea.Tramo.Red.RadioDePozos * 2, 0));
                                        MLeader.Visible = CabezaDeAtarjea.Tramo.UsarCabezaDeAtarjea;
                                        Transaction.AddNewlyCreatedDBObject(MLeader, true);
                                        GuardarGALDANEXPropiedades(MLeader, "ZenviTo", "ZenviToTramoCabezaDeAtarjeaEtiquetaDePropiedadesMLeader", CabezaDeAtarjea.Handle);
                                        CabezaDeAtarjea.GALDANEXPropiedades["EtiquetaDePropiedadesMLeader"] = Convert.ToString(MLeader.Handle.Value);
                                    }
                                }
                            }
                            // The handler is attached on every path, reopened or created; Borrar
                            // detaches it before erasing.
                            MLeader.Modified += AjusteAlMovimiento;
                            // Compares the end of the dogleg with the head's X. A new leader's
                            // last vertex sits RadioDePozos to the right, so with Posicion.X 100
                            // and RadioDePozos 1.5 the test is 101.5 + 1 > 100, giving true. A
                            // reopened leader yields whatever its stored vertex gives.
                            Derecha = MLeader.GetLastVertex(Indice).X + MLeader.DoglegLength > CabezaDeAtarjea.Posicion.X;

                            // A new line gets equal start and end points at the dogleg's end, so
                            // it has zero length until Actualizar or AjustarPorLaDerecha stretches
                            // it to the text width. In the example above, both points are (102.5,
                            // 53).
                            if (CabezaDeAtarjea.GALDANEXPropiedades["EtiquetaDePropiedadesLine"] == string.Empty)
                            {
                                Line = new Line();
                                Line.StartPoint = new Autodesk.AutoCAD.Geometry.Point3d(MLeader.GetLastVertex(Indice).X + MLeader.DoglegLength, MLeader.GetLastVertex(Indice).Y, 0);
                                Line.EndPoint = new Autodesk.AutoCAD.Geometry.Point3d(MLeader.GetLastVertex(Indice).X + MLeader.DoglegLength, MLeader.GetLastVertex(Indice).Y, 0);
                                Line.Visible = CabezaDeAtarjea.Tramo.UsarCabezaDeAtarjea;
                                BlockTableRecord.AppendEntity(Line);
                                Transaction.AddNewlyCreatedDBObject(Line, true);
                                GuardarGALDANEXPropiedades(Line, "ZenviTo", "ZenviToTramoCabezaDeAtarjeaEtiquetaDePropiedadesLine", CabezaDeAtarjea.Handle);
                                CabezaDeAtarjea.GALDANEXPropiedades["EtiquetaDePropiedadesLine"] = Convert.ToString(Line.Handle.Value);
                            }
                            else
                            {
                                if (long.TryParse(CabezaDeAtarjea.GALDANEXPropiedades["EtiquetaDePropiedadesLine"], out long LineHandle))
                                {
                                    if (CabezaDeAtarjea.Documento.Database.TryGetObjectId(new Handle(LineHandle), out ObjectId LineObjectId) && !LineObjectId.IsErased)
                                    {
                                        Line = Transaction.GetObject(LineObjectId, OpenMode.ForWrite) as Line;
                                        Line.Visible = CabezaDeAtarjea.Tramo.UsarCabezaDeAtarjea;
                                    }
                                    else
                                    {
                                        Line = new Line();
                                        Line.StartPoint = new Autodesk.AutoCAD.Geometry.Point3d(MLeader.GetLastVertex(Indice).X + MLeader.DoglegLength, MLeader.GetLastVertex(Indice).Y, 0);
                                        Line.EndPoint = new Autodesk.AutoCAD.Geometry.Point3d(MLeader.GetLastVertex(Indice).X + MLeader.DoglegLength, MLeader.GetLastVertex(Indice).Y, 0);
                                        Line.Visible = CabezaDeAtarjea.Tramo.UsarCabezaDeAtarjea;
                                        BlockTableRecord.AppendEntity(Line);
                                        Transaction.AddNewlyCreatedDBObject(Line, true);
                                        GuardarGALDANEXPropiedades(Line, "ZenviTo", "ZenviToTramoCabezaDeAtarjeaEtiquetaDePropiedadesLine", CabezaDeAtarjea.Handle);
                                        CabezaDeAtarjea.GALDANEXPropiedades["EtiquetaDePropiedadesLine"] = Convert.ToString(Line.Handle.Value);
                                    }
                                }
                            }

                            // A new text starts with the placeholder "0.00" and is attached at its
                            // top left. It sits at the line's start, lowered by
                            // PORCENTAJE_DE_SEPARACION times the style's Tamaño so that it hangs
                            // below the line. The line is resolved first, so its StartPoint is
                            // available here.
                            if (CabezaDeAtarjea.GALDANEXPropiedades["EtiquetaDePropiedadesMTextCota"] == string.Empty)
                            {
                                MTextCota = new MText();
                                MTextCota.TextStyleId = CabezaDeAtarjea.Tramo.Red.EstiloDeTextoDePozosEtiquetas.ObjectId;
                                MTextCota.TextHeight = CabezaDeAtarjea.Tramo.Red.EstiloDeTextoDePozosEtiquetas.Tamaño;
                                MTextCota.Contents = "0.00";
                                MTextCota.Attachment = AttachmentPoint.TopLeft;
                                MTextCota.Location = new Autodesk.AutoCAD.Geometry.Point3d(Line.StartPoint.X, Line.StartPoint.Y - PORCENTAJE_DE_SEPARACION * CabezaDeAtarjea.Tramo.Red.EstiloDeTextoDePozosEtiquetas.Tamaño, 0);
                                MTextCota.Visible = CabezaDeAtarjea.Tramo.UsarCabezaDeAtarjea;
                                BlockTableRecord.AppendEntity(MTextCota);
                                Transaction.AddNewlyCreatedDBObject(MTextCota, true);
                                GuardarGALDANEXPropiedades(MTextCota, "ZenviTo", "ZenviToTramoCabezaDeAtarjeaEtiquetaDePropiedadesMTextCota", CabezaDeAtarjea.Handle);
                                CabezaDeAtarjea.GALDANEXPropiedades["EtiquetaDePropiedadesMTextCota"] = Convert.ToString(MTextCota.Handle.Value);
                            }
                            else
                            {
                                if (long.TryParse(CabezaDeAtarjea.GALDANEXPropiedades["EtiquetaDePropiedadesMTextCota"], out long MTextCotaHandle))
                                {
                                    // A reopened text also takes the current style and height from
                                    // Red.EstiloDeTextoDePozosEtiquetas on each load; its contents
                                    // and position are kept.
                                    if (CabezaDeAtarjea.Documento.Database.TryGetObjectId(new Handle(MTextCotaHandle), out ObjectId MTextCotaObjectId) && !MTextCotaObjectId.IsErased)
                                    {
                                        MTextCota = Transaction.GetObject(MTextCotaObjectId, OpenMode.ForWrite) as MText;
                                        MTextCota.TextStyleId = CabezaDeAtarjea.Tramo.Red.EstiloDeTextoDePozosEtiquetas.ObjectId;
                                        MTextCota.TextHeight = CabezaDeAtarjea.Tramo.Red.EstiloDeTextoDePozosEtiquetas.Tamaño;
                                        MTextCota.Visible = CabezaDeAtarjea.Tramo.UsarCabezaDeAtarjea;
                                    }
                                    else
                                    {
                                        MTextCota = new MText();
                                        MTextCota.TextStyleId = CabezaDeAtarjea.Tramo.Red.EstiloDeTextoDePozosEtiquetas.ObjectId;
                                        MTextCota.TextHeight = CabezaDeAtarjea.Tramo.Red.EstiloDeTextoDePozosEtiquetas.Tamaño;
                                        MTextCota.Contents = "0.00";
                                        MTextCota.Attachment = AttachmentPoint.TopLeft;
                                        MTextCota.Location = new Autodesk.AutoCAD.Geometry.Point3d(Line.StartPoint.X, Line.StartPoint.Y - PORCENTAJE_DE_SEPARACION * CabezaDeAtarjea.Tramo.Red.EstiloDeTextoDePozosEtiquetas.Tamaño, 0);
                                        MTextCota.Visible = CabezaDeAtarjea.Tramo.UsarCabezaDeAtarjea;
                                        BlockTableRecord.AppendEntity(MTextCota);
                                        Transaction.AddNewlyCreatedDBObject(MTextCota, true);
                                        GuardarGALDANEXPropiedades(MTextCota, "ZenviTo", "ZenviToTramoCabezaDeAtarjeaEtiquetaDePropiedadesMTextCota", CabezaDeAtarjea.Handle);
                                        CabezaDeAtarjea.GALDANEXPropiedades["EtiquetaDePropiedadesMTextCota"] = Convert.ToString(MTextCota.Handle.Value);
                                    }
                                }
                            }
                            // Commit runs only after all three entities are resolved. An exception
                            // before it disposes the transaction uncommitted, so none of this
                            // transaction's drawing changes are kept.
                            Transaction.Commit();
                        }
                    }
                    catch (Autodesk.AutoCAD.Runtime.Exception e)
                    {
                        // Only AutoCAD runtime exceptions are caught; they are handed to
                        // WebService.SendException with the executing assembly and this label.
                        // Other exception types propagate after the finally block.
                        WebService.SendException(Assembly.GetExecutingAssembly(), e, this);
                    }
                    finally { CabezaDeAtarjea.Documento.Database.DisableUndoRecording(false); }
                }

                /// <summary>
                /// Rebuilds the leader from the current Posicion and lays out the line and text on
                /// one side of the dogleg. The leader and text are visible only when both
                /// UsarCabezaDeAtarjea and CalculoHidraulicoHabilitado hold. Each entity is
                /// reopened by the ObjectId held in its field, because objects from an earlier
                /// committed transaction cannot be written in this one.
                /// </summary>
                internal void Actualizar()
                {
                    CabezaDeAtarjea.Documento.Database.DisableUndoRecording(true);
                    try
                    {
                        using (Transaction Transaction = CabezaDeAtarjea.Documento.Database.TransactionManager.StartTransaction())
                        {
                            // Assumes the constructor has set MLeader, Line and MTextCota.
                            MLeader = Transaction.GetObject(MLeader.ObjectId, OpenMode.ForWrite) as MLeader;
                            MLeader.SetArrowSize(Indice, 0);
                            MLeader.DoglegLength = 1;
                            MLeader.SetFirstVertex(Indice, new Autodesk.AutoCAD.Geometry.Point3d(CabezaDeAtarjea.Posicion.X, CabezaDeAtarjea.Posicion.Y, 0));
                            MLeader.SetLastVertex(Indice, new Autodesk.AutoCAD.Geometry.Point3d(CabezaDeAtarjea.Posicion.X + CabezaDeAtarjea.Tramo.Red.RadioDePozos, CabezaDeAtarjea.Posicion.Y + CabezaDeAtarjea.Tramo.Red.RadioDePozos * 2, 0));
                            MLeader.Visible = CabezaDeAtarjea.Tramo.UsarCabezaDeAtarjea && CabezaDeAtarjea.Tramo.CalculoHidraulicoHabilitado;

                            // After the vertices set above, the last vertex X is Posicion.X +
                            // RadioDePozos. This left-hand layout is therefore taken only when
                            // RadioDePozos + 1 < 0; otherwise the right-hand branch runs.
                            if (MLeader.GetLastVertex(Indice).X + MLeader.DoglegLength < CabezaDeAtarjea.Posicion.X)
                            {
                                Line = Transaction.GetObject(Line.ObjectId, OpenMode.ForWrite) as Line;
                                Line.Visible = CabezaDeAtarjea.Tramo.UsarCabezaDeAtarjea;

                                MTextCota = Transaction.GetObject(MTextCota.ObjectId, OpenMode.ForWrite) as MText;
                                MTextCota.TextStyleId = CabezaDeAtarjea.Tramo.Red.EstiloDeTextoDePozosEtiquetas.ObjectId;
                                MTextCota.TextHeight = CabezaDeAtarjea.Tramo.Red.EstiloDeTextoDePozosEtiquetas.Tamaño;
                                // In the left layout the text hangs from its top right corner and
                                // the line runs leftwards from the dogleg's end. The contents are
                                // not refreshed in this branch.
                                MTextCota.Attachment = AttachmentPoint.TopRight;
                                MTextCota.Visible = CabezaDeAtarjea.Tramo.UsarCabezaDeAtarjea && CabezaDeAtarjea.Tramo.CalculoHidraulicoHabilitado;

                                Line.StartPoint = new Autodesk.AutoCAD.Geometry.Point3d(MLeader.GetLastVertex(Indice).X - MLeader.DoglegLength, MLeader.GetLastVertex(Indice).Y, 0);
                                // EndPoint is computed from the StartPoint just assigned, so these
                                // two lines must keep this order. The line's length equals the
                                // text's ActualWidth, so it spans the text.
                                Line.EndPoint = new Autodesk.AutoCAD.Geometry.Point3d(Line.StartPoint.X - MTextCota.ActualWidth, Line.StartPoint.Y, 0);

                                MTextCota.Location = new Autodesk.AutoCAD.Geometry.Point3d(Line.StartPoint.X, Line.StartPoint.Y - PORCENTAJE_DE_SEPARACION * CabezaDeAtarjea.Tramo.Red.EstiloDeTextoDePozosEtiquetas.Tamaño, 0);
                            }
                            else
                            {
                                Line = Transaction.GetObject(Line.ObjectId, OpenMode.ForWrite) as Line;
                                Line.Visible = CabezaDeAtarjea.Tramo.UsarCabezaDeAtarjea && CabezaDeAtarjea.Tramo.CalculoHidraulicoHabilitado;
                                MTextCota = Transaction.GetObject(MTextCota.ObjectId, OpenMode.ForWrite) as MText;
                                // The "N" format uses the current culture's number format with two
                                // decimals and group separators; under en-US, 1234.5 becomes
                                // "1,234.50".
                                MTextCota.Contents = CabezaDeAtarjea.Tramo.CotaArrastreInicial.ToString("N");
                                MTextCota.TextStyleId = CabezaDeAtarjea.Tramo.Red.EstiloDeTextoDePozosEtiquetas.ObjectId;
                                MTextCota.TextHeight = CabezaDeAtarjea.Tramo.Red.EstiloDeTextoDePozosEtiquetas.Tamaño;
                                MTextCota.Attachment = AttachmentPoint.TopLeft;
                                MTextCota.Visible = CabezaDeAtarjea.Tramo.UsarCabezaDeAtarjea && CabezaDeAtarjea.Tramo.CalculoHidraulicoHabilitado;

                                Line.StartPoint = new Autodesk.AutoCAD.Geometry.Point3d(MLeader.GetLastVertex(Indice).X + MLeader.DoglegLength, MLeader.GetLastVertex(Indice).Y, 0);
                                // Contents, style and height are set before ActualWidth is read,
                                // since the measured width depends on them. For Posicion (100,
                                // 50), RadioDePozos 1.5 and an ActualWidth of 6, the line runs
                                // from (102.5, 53) to (108.5, 53). The text's top left then sits
                                // at (102.5, 53 − PORCENTAJE_DE_SEPARACION × Tamaño).
                                Line.EndPoint = new Autodesk.AutoCAD.Geometry.Point3d(Line.StartPoint.X + MTextCota.ActualWidth, Line.StartPoint.Y, 0);
                                MTextCota.Location = new Autodesk.AutoCAD.Geometry.Point3d(Line.StartPoint.X, Line.StartPoint.Y - PORCENTAJE_DE_SEPARACION * CabezaDeAtarjea.Tramo.Red.EstiloDeTextoDePozosEtiquetas.Tamaño, 0);
                            }
                            Transaction.Commit();
                        }
                    }
                    catch (Autodesk.AutoCAD.Runtime.Exception e)
                    {
                        WebService.SendException(Assembly.GetExecutingAssembly(), e, this);
                    }
                    finally { CabezaDeAtarjea.Documento.Database.DisableUndoRecording(false); }
                }

                /// <summary>
                /// Erases the leader, line and text in a single transaction, so an AutoCAD
                /// exception before Commit leaves all three in place. Undo recording and
                /// Documento.EraseProtection are both switched off for the duration and switched
                /// back on in the finally block.
                /// </summary>
                internal void Borrar()
                {
                    CabezaDeAtarjea.Documento.Database.DisableUndoRecording(true);
                    CabezaDeAtarjea.Documento.EraseProtection.Disable();
                    try
                    {
                        using (Transaction Transaction = CabezaDeAtarjea.Documento.Database.TransactionManager.StartTransaction())
                        {
                            MLeader = Transaction.GetObject(MLeader.ObjectId, OpenMode.ForWrite) as MLeader;
                            // The Modified handler added in the constructor is removed before the
                            // leader is erased, so this label no longer listens to it.
                            MLeader.Modified -= AjusteAlMovimiento;
                            MLeader.Erase(true);

                            Line = Transaction.GetObject(Line.ObjectId, OpenMode.ForWrite) as Line;
                            Line.Erase(true);

                            MTextCota = Transaction.GetObject(MTextCota.ObjectId, OpenMode.ForWrite) as MText;
                            MTextCota.Erase(true);
                            Transaction.Commit();
                        }
                    }

                    catch (Autodesk.AutoCAD.Runtime.Exception e)
                    {
                        WebService.SendException(Assembly.GetExecutingAssembly(), e, this);
                    }
                    finally
                    {
                        CabezaDeAtarjea.Documento.Database.DisableUndoRecording(false);
                        CabezaDeAtarjea.Documento.EraseProtection.Enable();
                    }
                }

                /// <summary>
                /// Reapplies the fixed leader settings and the label text style and height. With
                /// AjustarAlMovimiento true, it also rebuilds the leader vertices from Posicion and
                /// lays out the line and text on the right, as in Actualizar's right-hand branch.
                /// Unlike that branch, it leaves contents and visibility alone. With the default
                /// false, no geometry changes.
                /// </summary>
                private void AjustarPorLaDerecha(bool AjustarAlMovimiento = false)
                {
                    CabezaDeAtarjea.Documento.Database.DisableUndoRecording(true);
                    try
                    {
                        using (Transaction Transaction = CabezaDeAtarjea.Documento.Database.TransactionManager.StartTransaction())
                        {
                            MLeader = Transaction.GetObject(MLeader.ObjectId, OpenMode.ForWrite) as MLeader;
                            // Arrow size 0 and dogleg 1 are reapplied on each call, matching the
                            // values used at creation, so the line below starts one unit past the
                            // last vertex.
                            MLeader.SetArrowSize(Indice, 0);
                            MLeader.DoglegLength = 1;

                            if (AjustarAlMovimiento)
                            {
                                MLeader.SetFirstVertex(Indice, new Autodesk.AutoCAD.Geometry.Point3d(CabezaDeAtarjea.Posicion.X, CabezaDeAtarjea.Posicion.Y, 0));
                                MLeader.SetLastVertex(Indice, new Autodesk.AutoCAD.Geometry.Point3d(CabezaDeAtarjea.Posicion.X + CabezaDeAtarjea.Tramo.Red.RadioDePozos, CabezaDeAtarjea.Posicion.Y + CabezaDeAtarjea.Tramo.Red.RadioDePozos * 2, 0));
                            }
                            Line = Transaction.GetObject(Line.ObjectId, OpenMode.ForWrite) as Line;

                            MTextCota = Transaction.GetObject(this.MTextCota.ObjectId, OpenMode.ForWrite) as MText;
                            MTextCota.TextStyleId = CabezaDeAtarjea.Tramo.Red.EstiloDeTextoDePozosEtiquetas.ObjectId;
                            MTextCota.TextHeight = CabezaDeAtarjea.Tramo.Red.EstiloDeTextoDePozosEtiquetas.Tamaño;
                            // Style and height are applied above before ActualWidth is read here,
                            // so the line length matches the text as it will appear.
                            if (AjustarAlMovimiento)
                            {
                                Line.StartPoint = new Autodesk.AutoCAD.Geometry.Point3d(MLeader.GetLastVertex(Indice).X + MLeader.DoglegLength, MLeader.GetLastVertex(Indice).Y, 0);
                                Line.EndPoint = new Autodesk.AutoCAD.Geometry.Point3d(Line.StartPoint.X + MTextCota.ActualWidth, Line.StartPoint.Y, 0);
                                MTextCota.Location = new Autodesk.AutoCAD.Geometry.Point3d(Line.StartPoint.X, Line.StartPoint.Y - PORCENTAJE_DE_SEPARACION * CabezaDeAtarjea.Tramo.Red.EstiloDeTextoDePozosEtiquetas.Tamaño, 0);
                            }
                            Transaction.Commit();
                        }
                    }
                    catch (Autodesk.AutoCAD.Runtime.Exception e)
                    {
                        WebService.SendException(Assembly.GetExecutingAssembly(), e, this);
                    }
                    finally { CabezaDeAtarjea.Documento.Database.DisableUndoRecording(false); }
                }
                /// <summary>
                /// True when the id matches the leader, line or text of this label. It compares
                /// against the ObjectIds held in the fields, so it needs the constructor to have
                /// set all three.
                /// </summary>
                internal bool Contiene(ObjectId ObjectId)
                {
                    return MLeader.ObjectId == ObjectId || Line.ObjectId == ObjectId || MTextCota.ObjectId == ObjectId;
                }
            }
        }
    }
}
