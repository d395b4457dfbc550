/*
 * Erases the polyline held by a CauceEnCanalClass instance. Borrar turns off undo recording and
 * the document's erase protection, then reopens the polyline for write in its own transaction,
 * erases it and commits. Any AutoCAD runtime exception is reported through the web service and not
 * rethrown. Both settings are restored before the method returns the same instance.
 */
using System;
using System.Reflection;
using System.Windows.Controls;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.Windows;
using BraroMex;
using NetTopologySuite;
using NetTopologySuite.Geometries;
using NetTopologySuite.Mathematics;
using NetTopologySuite.Noding;
using NetTopologySuite.Noding.Snapround;
using Application = Autodesk.AutoCAD.ApplicationServices.Application;
using Exception = Autodesk.AutoCAD.Runtime.Exception;

namespace ZenviTo
{
    internal partial class Cuenca
    {
        internal partial class GastoPuntualPluvialClass
        {
            internal partial class SuperficieClass
            {
                internal partial class CauceEnCanalClass : GALDANEXObjeto
                {
                    internal CauceEnCanalClass Borrar()
                    {
                        // Undo recording and erase protection are switched back on in the finally
                        // block, so they are restored whether the erase succeeds or throws.
                        Documento.Database.DisableUndoRecording(true);
                        Documento.EraseProtection.Disable();
                        try
                        {
                            using (var Transaction =
                                Documento.Database.TransactionManager.StartTransaction())
                            {
                                // The Polyline member is replaced by the copy opened for write in
                                // this transaction, because Erase needs the object open for write.
                                Polyline = Transaction.GetObject(Polyline.ObjectId, OpenMode.ForWrite) as Polyline;
                                Polyline.Erase(true);
                                Transaction.Commit();
                            }
                        }
                        catch (Exception e)
                        {
                            GALDANEX.WebService.SendException(Assembly.GetExecutingAssembly(), e, this);
                        }
                        finally
                        {
                            Documento.Database.DisableUndoRecording(false);
                            Documento.EraseProtection.Enable();
                        }

                        return this;
                    }
                }
            }
        }
    }
}
