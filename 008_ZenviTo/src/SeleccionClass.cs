/*
 * Manages a pair of hidden lines that mark a well as selected. The constructor finds these lines
 * through handles stored in the well's GALDANEX properties, or creates them in model space.
 * Mostrar shows them and starts a background thread that rotates them around the well centre until
 * Ocultar clears the Girar flag, which is the only state shared with that thread. Each animation
 * step is marshalled through Synchronizer when needed. Every database change is made with undo
 * recording disabled and re-enabled in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using GALDANEX;
using BraroMex;

namespace ZenviTo
{
    using static Aplicacion;
    internal partial class SistemaDeRegulacion : GALDANEXObjeto
    {
        internal partial class Pozo : GALDANEXObjeto
        {
            internal class SeleccionClass
            {
                /// <summary>
                /// The constructor creates or reopens both lines; every other method only reopens
                /// them by ObjectId.
                /// </summary>
                Autodesk.AutoCAD.DatabaseServices.Line SeleccionDerecha, SeleccionIzquierda;
                readonly Pozo Pozo;
                /// <summary>
                /// Loop flag of the animation thread. Mostrar sets it before starting the thread;
                /// Ocultar clears it, ending the loop at its next check.
                /// </summary>
                Boolean Girar;
                /// <summary>
                /// Builds a new two-element array on each read, left line first.
                /// </summary>
                internal IEnumerable<Entity> Todo => new Entity[] { SeleccionIzquierda, SeleccionDerecha };

                /// <summary>
                /// For each side, the stored handle is reused only if the property parses as an
                /// Int64, resolves to an ObjectId in this database, and that object is not erased.
                /// Otherwise a new line is created and its handle written back, so later instances
                /// for the same well find it.
                /// </summary>
                internal SeleccionClass(Pozo Pozo)
                {
                    this.Pozo = Pozo;
                    Pozo.Documento.Database.DisableUndoRecording(true);
                    try
                    {
                        using (Transaction Transaccion = Pozo.Documento.Database.TransactionManager.StartTransaction())
                        {
                            BlockTable Blocks = Transaccion.GetObject(Pozo.Documento.Database.BlockTableId, OpenMode.ForRead) as BlockTable;
                            // Model space is opened for write up front because either side may
                            // need to append a new line.
                            BlockTableRecord Espacio = Transaccion.GetObject(Blocks[BlockTableRecord.ModelSpace], OpenMode.ForWrite) as BlockTableRecord;
                            if
                            (
                                Int64.TryParse(Pozo.GALDANEXPropiedades["SeleccionDerecha"], out Int64 HandleSeleccionDerecha)
                                &&
                                Pozo.Documento.Database.TryGetObjectId(new Handle(HandleSeleccionDerecha), out ObjectId IdSeleccionDerecha)
                                &&
                                !IdSeleccionDerecha.IsErased
                            )
                            {
                                // A reused line gets the system layer and is hidden, but its style
                                // is not reapplied here; Actualizar does that.
                                SeleccionDerecha = Transaccion.GetObject(IdSeleccionDerecha, OpenMode.ForWrite) as Autodesk.AutoCAD.DatabaseServices.Line;
                                SeleccionDerecha.Layer = Pozo.SistemaDeRegulacion.Capa.Nombre;
                                SeleccionDerecha.Visible = false;
                            }
                            else
                            {
                                SeleccionDerecha = new Autodesk.AutoCAD.DatabaseServices.Line();
                                SeleccionDerecha.Layer = Pozo.SistemaDeRegulacion.Capa.Nombre;
                                Pozo.SistemaDeRegulacion.EstiloDePozosEtiquetas.Aplicar(SeleccionDerecha);
                                SeleccionDerecha.Visible = false;
                                // The line is appended and registered with the transaction before
                                // its handle is read, because a new entity receives its handle
                                // only when added to the database.
                                Espacio.AppendEntity(SeleccionDerecha);
                                Transaccion.AddNewlyCreatedDBObject(SeleccionDerecha, true);
                                // Tags the new line with the well's handle, linking it to its
                                // owning Pozo.
                                GALDANEXObjeto.GuardarGALDANEXPropiedades(SeleccionDerecha, "ZenviTo", "ZenviToSistemaDeRegulacionHileraPozoSeleccionDerecha", Pozo.Handle);
                                // Stored as the decimal string of the handle value, the form that
                                // Int64.TryParse reads in the check above.
                                Pozo.GALDANEXPropiedades["SeleccionDerecha"] = Convert.ToString(SeleccionDerecha.Handle.Value);
                            }
                            if
                            (
                                Int64.TryParse(Pozo.GALDANEXPropiedades["SeleccionIzquierda"], out Int64 HandleSeleccionIzquierda)
                                &&
                                Pozo.Documento.Database.TryGetObjectId(new Handle(HandleSeleccionIzquierda), out ObjectId IdSeleccionIzquierda)
                                &&
                                !IdSeleccionIzquierda.IsErased
                            )

                            {
                                SeleccionIzquierda = Transaccion.GetObject(IdSeleccionIzquierda, OpenMode.ForWrite) as Autodesk.AutoCAD.DatabaseServices.Line;
                                SeleccionIzquierda.Layer = Pozo.SistemaDeRegulacion.Capa.Nombre;
                                SeleccionIzquierda.Visible = false;
                            }
                            else
                            {
                                // Same create path as the right-hand line, with its own tag and
                                // property key.
                                SeleccionIzquierda = new Autodesk.AutoCAD.DatabaseServices.Line();
                                SeleccionIzquierda.Layer = Pozo.SistemaDeRegulacion.Capa.Nombre;
                                Pozo.SistemaDeRegulacion.EstiloDePozosEtiquetas.Aplicar(SeleccionIzquierda);
                                SeleccionIzquierda.Visible = false;
                                Espacio.AppendEntity(SeleccionIzquierda);
                                Transaccion.AddNewlyCreatedDBObject(SeleccionIzquierda, true);
                                GALDANEXObjeto.GuardarGALDANEXPropiedades(SeleccionIzquierda, "ZenviTo", "ZenviToSistemaDeRegulacionHileraPozoSeleccionIzquierda", Pozo.Handle);
                                Pozo.GALDANEXPropiedades["SeleccionIzquierda"] = Convert.ToString(SeleccionIzquierda.Handle.Value);
                            }
                            Transaccion.Commit();
                        }
                    }
                    catch (Autodesk.AutoCAD.Runtime.Exception Excepcion)
                    {
                        // Only Autodesk runtime exceptions are reported; the transaction is then
                        // disposed without Commit, so nothing from this constructor is kept.
                        GALDANEX.WebService.SendException(Assembly.GetExecutingAssembly(), Excepcion, this);
                    }
                    finally
                    {
                        Pozo.Documento.Database.DisableUndoRecording(false);
                    }
                }
                /// <summary>
                /// One frame of the rotation. Each line is redrawn as a diameter of the well,
                /// running from Centro + Radio·(cos a, sin a) to Centro - Radio·(cos a, sin a).
                /// </summary>
                private void Animation(Double AnguloIzquierdo, Double AnguloDerecho)
                {
                    // The document is locked because this step is driven by the animation loop
                    // rather than by a command, and it writes to the database.
                    using (Pozo.Documento.LockDocument())
                    {
                        Pozo.Documento.Database.DisableUndoRecording(true);
                        try
                        {
                            using (Transaction Transaccion = Pozo.Documento.Database.TransactionManager.StartTransaction())
                            {
                                // Example: with Centro (0,0), Radio 1 and angle 0, the left line
                                // runs from (1,0) to (-1,0).
                                Double PuntoInicialIzquierdoX = Pozo.Centro.X + Pozo.Radio * Math.Cos(AnguloIzquierdo);
                                Double PuntoInicailIzquierdoY = Pozo.Centro.Y + Pozo.Radio * Math.Sin(AnguloIzquierdo);
                                Double PuntoFinalIzquierdoX = Pozo.Centro.X - Pozo.Radio * Math.Cos(AnguloIzquierdo);
                                Double PuntoFinalIzquierdoY = Pozo.Centro.Y - Pozo.Radio * Math.Sin(AnguloIzquierdo);
                                SeleccionIzquierda = Transaccion.GetObject(SeleccionIzquierda.ObjectId, OpenMode.ForWrite) as Autodesk.AutoCAD.DatabaseServices.Line;
                                SeleccionIzquierda.StartPoint = new Point3d(PuntoInicialIzquierdoX, PuntoInicailIzquierdoY, 0);
                                SeleccionIzquierda.EndPoint = new Point3d(PuntoFinalIzquierdoX, PuntoFinalIzquierdoY, 0);
                                Double PuntoInicialDerechoX = Pozo.Centro.X + Pozo.Radio * Math.Cos(AnguloDerecho);
                                Double PuntoInicialDerechoY = Pozo.Centro.Y + Pozo.Radio * Math.Sin(AnguloDerecho);
                                Double PuntoFinalDerechoX = Pozo.Centro.X - Pozo.Radio * Math.Cos(AnguloDerecho);
                                Double PuntoFinalDerechoY = Pozo.Centro.Y - Pozo.Radio * Math.Sin(AnguloDerecho);
                                SeleccionDerecha = Transaccion.GetObject(SeleccionDerecha.ObjectId, OpenMode.ForWrite) as Autodesk.AutoCAD.DatabaseServices.Line;
                                SeleccionDerecha.StartPoint = new Point3d(PuntoInicialDerechoX, PuntoInicialDerechoY, 0);
                                SeleccionDerecha.EndPoint = new Point3d(PuntoFinalDerechoX, PuntoFinalDerechoY, 0);
                                Transaccion.Commit();
                            }
                        }
                        catch (Autodesk.AutoCAD.Runtime.Exception Excepcion)
                        {
                            GALDANEX.WebService.SendException(Assembly.GetExecutingAssembly(), Excepcion, this);
                        }
                        finally
                        {
                            Pozo.Documento.Database.DisableUndoRecording(false);
                        }
                    }
                    // The screen is refreshed after the lock is released, so each frame is redrawn
                    // before the next step.
                    Pozo.Documento.Editor.UpdateScreen();
                }
                /// <summary>
                /// Reapplies the current label style to both lines. Visibility is then forced back
                /// to false, so the lines stay hidden until Mostrar.
                /// </summary>
                internal void Actualizar()
                {
                    Pozo.Documento.Database.DisableUndoRecording(true);
                    try
                    {
                        using (Transaction Transaccion = Pozo.Documento.Database.TransactionManager.StartTransaction())
                        {
                            SeleccionDerecha = Transaccion.GetObject(SeleccionDerecha.ObjectId, OpenMode.ForWrite) as Autodesk.AutoCAD.DatabaseServices.Line;
                            Pozo.SistemaDeRegulacion.EstiloDePozosEtiquetas.Aplicar(SeleccionDerecha);
                            SeleccionDerecha.Visible = false;
                            SeleccionIzquierda = Transaccion.GetObject(SeleccionIzquierda.ObjectId, OpenMode.ForWrite) as Autodesk.AutoCAD.DatabaseServices.Line;
                            Pozo.SistemaDeRegulacion.EstiloDePozosEtiquetas.Aplicar(SeleccionIzquierda);
                            SeleccionIzquierda.Visible = false;
                            Transaccion.Commit();
                        }
                    }
                    catch (Autodesk.AutoCAD.Runtime.Exception Excepcion)
                    {
                        GALDANEX.WebService.SendException(Assembly.GetExecutingAssembly(), Excepcion, this);
                    }
                    finally
                    {
                        Pozo.Documento.Database.DisableUndoRecording(false);
                    }
                }
                /// <summary>
                /// Erases both lines. Their handles stay in the well's properties, so the
                /// constructor's IsErased check makes a later instance create new lines.
                /// </summary>
                internal void Borrar()
                {
                    Pozo.Documento.Database.DisableUndoRecording(true);
                    // EraseProtection is disabled only around this transaction and re-enabled in
                    // the finally block, even if the erase throws.
                    Pozo.Documento.EraseProtection.Disable();
                    try
                    {
                        using (Transaction Transaccion = Pozo.Documento.Database.TransactionManager.StartTransaction())
                        {
                            SeleccionDerecha = Transaccion.GetObject(SeleccionDerecha.ObjectId, OpenMode.ForWrite) as Autodesk.AutoCAD.DatabaseServices.Line;
                            SeleccionDerecha.Erase(true);
                            SeleccionIzquierda = Transaccion.GetObject(SeleccionIzquierda.ObjectId, OpenMode.ForWrite) as Autodesk.AutoCAD.DatabaseServices.Line;
                            SeleccionIzquierda.Erase(true);
                            Transaccion.Commit();
                        }
                    }
                    catch (Autodesk.AutoCAD.Runtime.Exception Excepcion)
                    {
                        GALDANEX.WebService.SendException(Assembly.GetExecutingAssembly(), Excepcion, this);
                    }
                    finally
                    {
                        Pozo.Documento.Database.DisableUndoRecording(false);
                        Pozo.Documento.EraseProtection.Enable();
                    }
                }
                /// <summary>
                /// Runs on the thread started by Mostrar. Both angles advance by the same
                /// 0.1745329252 radians every 25 ms, so the two lines keep their starting
                /// difference as they turn. Girar is checked only between steps.
                /// </summary>
                private void IniciarAnimation()
                {
                    Double AnguloIzquierdo = 0;
                    Double AnguloDerecho = 1.5707963268;
                    while (Girar)
                    {
                        // When the calling thread is not Synchronizer's thread, Invoke runs the
                        // step there and blocks until it finishes, so steps never overlap.
                        if (Synchronizer.InvokeRequired)
                            Synchronizer.Invoke(new AnimationDelegate(Animation), new Object[] { AnguloIzquierdo, AnguloDerecho });
                        else
                            Animation(AnguloIzquierdo, AnguloDerecho);
                        AnguloIzquierdo += 0.1745329252;
                        AnguloDerecho += 0.1745329252;
                        Thread.Sleep(25);
                    }
                }
                private delegate void AnimationDelegate(Double AnguloIzquierdo, Double AnguloDerecho);
                /// <summary>
                /// Girar is set before the thread starts, so the loop condition is already true
                /// when IniciarAnimation begins.
                /// </summary>
                internal void Mostrar()
                {
                    Girar = true;
                    Pozo.Documento.Database.DisableUndoRecording(true);
                    try
                    {
                        using (Transaction Transaccion = Pozo.Documento.Database.TransactionManager.StartTransaction())
                        {
                            SeleccionIzquierda = Transaccion.GetObject(SeleccionIzquierda.ObjectId, OpenMode.ForWrite) as Autodesk.AutoCAD.DatabaseServices.Line;
                            SeleccionIzquierda.Visible = true;
                            SeleccionDerecha = Transaccion.GetObject(SeleccionDerecha.ObjectId, OpenMode.ForWrite) as Autodesk.AutoCAD.DatabaseServices.Line;
                            SeleccionDerecha.Visible = true;
                            Transaccion.Commit();
                        }
                    }
                    catch (Autodesk.AutoCAD.Runtime.Exception Excepcion)
                    {
                        GALDANEX.WebService.SendException(Assembly.GetExecutingAssembly(), Excepcion, this);
                    }
                    finally
                    {
                        Pozo.Documento.Database.DisableUndoRecording(false);
                    }
                    // The thread starts only after the visibility transaction has been committed
                    // or discarded, so its first step works on the lines as left by that
                    // transaction.
                    new Thread(IniciarAnimation).Start();
                }
                /// <summary>
                /// Girar is cleared before the lines are hidden. The animation thread stops at its
                /// next check, so one more step may still run after this method returns.
                /// </summary>
                internal void Ocultar()
                {
                    Girar = false;
                    Pozo.Documento.Database.DisableUndoRecording(true);
                    try
                    {
                        using (Transaction Transaccion = Pozo.Documento.Database.TransactionManager.StartTransaction())
                        {
                            SeleccionIzquierda = Transaccion.GetObject(SeleccionIzquierda.ObjectId, OpenMode.ForWrite) as Autodesk.AutoCAD.DatabaseServices.Line;
                            SeleccionIzquierda.Visible = false;
                            SeleccionDerecha = Transaccion.GetObject(SeleccionDerecha.ObjectId, OpenMode.ForWrite) as Autodesk.AutoCAD.DatabaseServices.Line;
                            SeleccionDerecha.Visible = false;
                            Transaccion.Commit();
                        }
                    }
                    catch (Autodesk.AutoCAD.Runtime.Exception Excepcion)
                    {
                        GALDANEX.WebService.SendException(Assembly.GetExecutingAssembly(), Excepcion, this);
                    }
                    finally
                    {
                        Pozo.Documento.Database.DisableUndoRecording(false);
                    }
                }
            }
        }
    }
}
