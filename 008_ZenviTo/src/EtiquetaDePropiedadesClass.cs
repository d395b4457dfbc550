/*
 * Repositions a well's property label whenever it moves. Depending on which side of the well
 * centre the leader's last vertex lies, a horizontal line and three MText labels are re-anchored
 * and laid out to the left or right of the leader's dogleg. Both branches run the same steps
 * inside one open-close transaction with undo recording switched off, so these layout changes stay
 * out of the undo history. Only Autodesk runtime exceptions are caught and reported.
 */
using System;
using System.Reflection;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using GALDANEX;
using BraroMex;

namespace ZenviTo
{
    internal partial class SistemaDeRegulacion : GALDANEXObjeto
    {
        internal partial class Pozo : GALDANEXObjeto
        {
            internal partial class EtiquetaDePropiedadesClass : GALDANEXObjeto
            {
                /// <summary>
                /// Type tag string for this label, following the same naming pattern as the tags
                /// that SeleccionClass passes to GALDANEXObjeto.GuardarGALDANEXPropiedades.
                /// </summary>
                internal static readonly string HTPDUTipo = "ZenviToSistemaDeRegulacionHileraPozoEtiquetaDePropiedades";

                /// <summary>
                /// Event handler with the standard (sender, EventArgs) shape. Both arguments are
                /// ignored, and the layout is recomputed entirely from the current MLeader, Pozo
                /// and text entities.
                /// </summary>
                private void AjusteAlMovimiento(Object Objeto, EventArgs Evento)
                {
                    // The document is locked for the whole method because the handler writes to
                    // the database and may run outside a command. The test picks the side: with a
                    // last vertex at X=10, dogleg 2 and well centre X=15, 10 + 2 = 12 < 15, so the
                    // label is built to the left; otherwise it is built to the right.
                    using (Documento.LockDocument())
                        if (MLeader.GetLastVertex(Indice).X + MLeader.DoglegLength < Pozo.Centro.X)
                        {
                            // Undo recording is switched back on in the finally block, so it is
                            // restored even when the transaction throws.
                            Documento.Database.DisableUndoRecording(true);
                            try
                            {
                                // Each entity is reopened for write by ObjectId and its field is
                                // replaced with the opened object, so the following lines work on
                                // the instance bound to this transaction.
                                using (Transaction Transaccion = Documento.Database.TransactionManager.StartOpenCloseTransaction())
                                {
                                    Line = Transaccion.GetObject(Line.ObjectId, OpenMode.ForWrite) as Line;
                                    MTextElevacion = Transaccion.GetObject(MTextElevacion.ObjectId, OpenMode.ForWrite) as MText;
                                    // On the left side the texts are anchored on their right edge
                                    // so they extend away from the well: MTextElevacion above the
                                    // line, MTextProfundidad centred at its far end, MTextArrastre
                                    // below.
                                    MTextElevacion.Attachment = AttachmentPoint.BottomRight;
                                    MTextElevacion.Rotation = 0;
                                    MTextProfundidad = Transaccion.GetObject(MTextProfundidad.ObjectId, OpenMode.ForWrite) as MText;
                                    MTextProfundidad.Attachment = AttachmentPoint.MiddleRight;
                                    MTextProfundidad.Rotation = 0;
                                    MTextArrastre = Transaccion.GetObject(MTextArrastre.ObjectId, OpenMode.ForWrite) as MText;
                                    MTextArrastre.Attachment = AttachmentPoint.TopRight;
                                    MTextArrastre.Rotation = 0;
                                    // The line starts one dogleg length left of the last vertex,
                                    // at the vertex's Y. Continuing the example, 10 - 2 gives a
                                    // start X of 8.
                                    Line.StartPoint = new Point3d(MLeader.GetLastVertex(Indice).X - MLeader.DoglegLength, MLeader.GetLastVertex(Indice).Y, 0);
                                    // The length is the wider of MTextElevacion and MTextArrastre;
                                    // MTextProfundidad's width is not counted. With widths 5 and 3
                                    // the end lands at 8 - 5 = 3.
                                    Line.EndPoint = new Point3d(Line.StartPoint.X - (MTextElevacion.ActualWidth > MTextArrastre.ActualWidth ? MTextElevacion.ActualWidth : MTextArrastre.ActualWidth), Line.StartPoint.Y, 0);
                                    // The vertical offsets of the upper and lower texts, and the
                                    // gap before MTextProfundidad, all equal
                                    // PORCENTAJE_DE_SEPARACION times the label text size, so
                                    // spacing scales with the text style.
                                    MTextElevacion.Location = new Point3d(Line.StartPoint.X, Line.StartPoint.Y + PORCENTAJE_DE_SEPARACION * Pozo.SistemaDeRegulacion.EstiloDeTextoDePozosEtiquetas.Tamaño, 0);
                                    // Stepping left of the end point places the right-anchored
                                    // MTextProfundidad just beyond the line's far end.
                                    MTextProfundidad.Location = new Point3d(Line.EndPoint.X - PORCENTAJE_DE_SEPARACION * Pozo.SistemaDeRegulacion.EstiloDeTextoDePozosEtiquetas.Tamaño, Line.StartPoint.Y, 0);
                                    MTextArrastre.Location = new Point3d(Line.StartPoint.X, Line.StartPoint.Y - PORCENTAJE_DE_SEPARACION * Pozo.SistemaDeRegulacion.EstiloDeTextoDePozosEtiquetas.Tamaño, 0);
                                    // If an exception skips Commit, disposing the transaction
                                    // aborts it and none of these changes are kept.
                                    Transaccion.Commit();
                                }
                            }
                            catch (Autodesk.AutoCAD.Runtime.Exception Excepcion)
                            {
                                // Only Autodesk runtime exceptions are reported here; any other
                                // exception type propagates to the event source.
                                GALDANEX.WebService.SendException(Assembly.GetExecutingAssembly(), Excepcion, this);
                            }
                            finally
                            {
                                Documento.Database.DisableUndoRecording(false);
                            }
                        }
                        else
                        {
                            // Right-side branch: a mirror of the one above, with left-anchored
                            // texts and every horizontal offset added instead of subtracted.
                            Documento.Database.DisableUndoRecording(true);
                            try
                            {
                                using (Transaction Transaccion = Documento.Database.TransactionManager.StartOpenCloseTransaction())
                                {
                                    Line = Transaccion.GetObject(Line.ObjectId, OpenMode.ForWrite) as Line;
                                    MTextElevacion = Transaccion.GetObject(MTextElevacion.ObjectId, OpenMode.ForWrite) as MText;
                                    MTextElevacion.Attachment = AttachmentPoint.BottomLeft;
                                    MTextElevacion.Rotation = 0;
                                    MTextProfundidad = Transaccion.GetObject(MTextProfundidad.ObjectId, OpenMode.ForWrite) as MText;
                                    MTextProfundidad.Attachment = AttachmentPoint.MiddleLeft;
                                    MTextProfundidad.Rotation = 0;
                                    MTextArrastre = Transaccion.GetObject(MTextArrastre.ObjectId, OpenMode.ForWrite) as MText;
                                    MTextArrastre.Attachment = AttachmentPoint.TopLeft;
                                    MTextArrastre.Rotation = 0;
                                    // With a last vertex at X=10 and dogleg 2, the line starts at
                                    // X=12. With text widths 5 and 3 it ends at 17.
                                    Line.StartPoint = new Point3d(MLeader.GetLastVertex(Indice).X + MLeader.DoglegLength, MLeader.GetLastVertex(Indice).Y, 0);
                                    Line.EndPoint = new Point3d(Line.StartPoint.X + (MTextElevacion.ActualWidth > MTextArrastre.ActualWidth ? MTextElevacion.ActualWidth : MTextArrastre.ActualWidth), Line.StartPoint.Y, 0);
                                    MTextElevacion.Location = new Point3d(Line.StartPoint.X, Line.StartPoint.Y + PORCENTAJE_DE_SEPARACION * Pozo.SistemaDeRegulacion.EstiloDeTextoDePozosEtiquetas.Tamaño, 0);
                                    // MTextProfundidad sits one separation gap to the right of the
                                    // line's far end.
                                    MTextProfundidad.Location = new Point3d(Line.EndPoint.X + PORCENTAJE_DE_SEPARACION * Pozo.SistemaDeRegulacion.EstiloDeTextoDePozosEtiquetas.Tamaño, Line.StartPoint.Y, 0);
                                    MTextArrastre.Location = new Point3d(Line.StartPoint.X, Line.StartPoint.Y - PORCENTAJE_DE_SEPARACION * Pozo.SistemaDeRegulacion.EstiloDeTextoDePozosEtiquetas.Tamaño, 0);
                                    Transaccion.Commit();
                                }
                            }
                            catch (Autodesk.AutoCAD.Runtime.Exception Excepcion)
                            {
                                GALDANEX.WebService.SendException(Assembly.GetExecutingAssembly(), Excepcion, this);
                            }
                            finally
                            {
                                Documento.Database.DisableUndoRecording(false);
                            }
                        }
                }
            }
        }
    }
}
