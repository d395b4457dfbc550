/*
 * Keeps a pipe segment's drawing annotations in step with its data: two aligned dimensions that
 * label it above and below, and, for its drop, a leader with an underline and two text entities.
 * The dimension-label constructor either reuses the dimensions whose handles are stored in the
 * segment's properties or creates hidden placeholders in model space and stores their handles, so
 * later updates can reopen them by ObjectId. Each update reapplies styles, rewrites texts and
 * visibility, and can reset geometry, all inside its own transaction with undo recording turned
 * off. The drop label lays out its underline and texts from the leader's last vertex, both during
 * an update and when the leader is modified, and turns the texts by half a turn when the pipe
 * angle falls between 90 and 270 degrees.
 */
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using GALDANEX;
using BraroMex;
using System;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace ZenviTo
{
    internal partial class Tramo : GALDANEXObjeto
    {
        internal partial class EtiquetasDePropiedadesClass : GALDANEXObjeto
        {
            /// <summary>
            /// Upper label entity. After each update it holds the instance opened by that update's
            /// transaction, and later calls reopen it through its ObjectId.
            /// </summary>
            private AlignedDimension AlignedDimensionSuperior;
            /// <summary>
            /// Lower label entity. It is also the object this label exposes through DBObject.
            /// </summary>
            private AlignedDimension AlignedDimensionInferior;
            /// <summary>
            /// Owning segment. Its start and end points, its network styles and its property bag
            /// drive every value written to the two dimensions.
            /// </summary>
            private readonly Tramo Tramo;

            /// <summary>
            /// Type tag reported through GALDANEXTipo for this label object.
            /// </summary>
            internal const string HTPDUTipo = "ZenviToTramoEtiquetasDePropiedades";
            internal override string GALDANEXTipo => HTPDUTipo;
            /// <summary>
            /// Links the label to its segment through the segment's handle.
            /// </summary>
            internal override string HandlePadre => Tramo.Handle;
            /// <summary>
            /// Only the lower dimension is exposed as this object's database object; the upper one
            /// is reached only through this class's own methods.
            /// </summary>
            internal override DBObject DBObject => AlignedDimensionInferior;
            /// <summary>
            /// The base constructor runs first, so Documento is already set when it is used below.
            /// </summary>
            internal EtiquetasDePropiedadesClass(Tramo Tramo) : base(Tramo.Documento)
            {
                this.Tramo = Tramo;
                // Creating or reopening the dimensions is kept out of the undo history. The
                // finally block turns recording back on even if the transaction throws.
                Documento.Database.DisableUndoRecording(true);
                try
                {
                    using (Transaction Transaccion = Documento.Database.TransactionManager.StartTransaction())
                    {
                        BlockTable BlockTable = Transaccion.GetObject(Documento.Database.BlockTableId, OpenMode.ForRead) as BlockTable;
                        BlockTableRecord BlockTableRecord = Transaccion.GetObject(BlockTable[BlockTableRecord.ModelSpace], OpenMode.ForWrite) as BlockTableRecord;
                        // A stored handle is reused only if three checks pass in order: the
                        // property text parses as a long, the handle resolves in this database,
                        // and the object is not erased. A missing or non-numeric value, a dangling
                        // handle or an erased entity all lead to a new dimension instead.
                        if (long.TryParse(Tramo.GALDANEXPropiedades["EtiquetasDePropiedadesSuperior"], out long Manija) && Tramo.Documento.Database.TryGetObjectId(new Handle(Manija), out ObjectId ObjectId) && !ObjectId.IsErased)
                        {
                            AlignedDimensionSuperior = Transaccion.GetObject(ObjectId, OpenMode.ForWrite) as AlignedDimension;
                            // A reused dimension is moved onto the network's current layer, but
                            // its style and geometry are left as the drawing holds them.
                            AlignedDimensionSuperior.Layer = Tramo.Red.Capa.Nombre;
                        }
                        else
                        {
                            // New dimensions start hidden, with empty text and the dimension line
                            // on the start point. The update methods fill in the text and
                            // visibility later.
                            AlignedDimensionSuperior = new AlignedDimension
                            {
                                Layer = Tramo.Red.Capa.Nombre
                            };
                            Tramo.Red.EstiloDeTramosEtiquetas.Aplicar(AlignedDimensionSuperior);
                            Tramo.Red.EstiloDeTextoDeTramosEtiquetas.Aplicar(AlignedDimensionSuperior);
                            // The upper and lower dimensions differ only in the dimension style
                            // assigned here and below.
                            AlignedDimensionSuperior.DimensionStyle = Tramo.Red.EstiloDeDimensionDeTramosEtiquetasSuperiores.ObjectId;
                            AlignedDimensionSuperior.XLine1Point = Tramo.PuntoInicial;
                            AlignedDimensionSuperior.XLine2Point = Tramo.PuntoFinal;
                            AlignedDimensionSuperior.DimLinePoint = Tramo.PuntoInicial;
                            AlignedDimensionSuperior.DimensionText = "";
                            AlignedDimensionSuperior.Visible = false;
                            // The entity must be appended to model space and registered with the
                            // transaction before it gets a handle worth storing.
                            BlockTableRecord.AppendEntity(AlignedDimensionSuperior);
                            Transaccion.AddNewlyCreatedDBObject(AlignedDimensionSuperior, true);
                            // Tags the new upper dimension with custom properties that point back
                            // to the segment's handle.
                            GuardarGALDANEXPropiedades(AlignedDimensionSuperior, "ZenviTo", "ZenviToTramoEtiquetasDePropiedadesSuperior", Tramo.Handle);
                            // Stores the handle as a decimal string. The TryParse check above
                            // reads it back when the label is built again for this segment.
                            Tramo.GALDANEXPropiedades["EtiquetasDePropiedadesSuperior"] = Convert.ToString(AlignedDimensionSuperior.Handle.Value);
                        }
                        // Same reuse-or-create rule as for the upper dimension, reusing the Manija
                        // and ObjectId variables.
                        if (long.TryParse(Tramo.GALDANEXPropiedades["EtiquetasDePropiedadesInferior"], out Manija) && Tramo.Documento.Database.TryGetObjectId(new Handle(Manija), out ObjectId) && !ObjectId.IsErased)
                        {
                            AlignedDimensionInferior = Transaccion.GetObject(ObjectId, OpenMode.ForWrite) as AlignedDimension;
                            AlignedDimensionInferior.Layer = Tramo.Red.Capa.Nombre;
                        }
                        else
                        {
                            AlignedDimensionInferior = new AlignedDimension
                            {
                                Layer = Tramo.Red.Capa.Nombre
                            };
                            Tramo.Red.EstiloDeTramosEtiquetas.Aplicar(AlignedDimensionInferior);
                            Tramo.Red.EstiloDeTextoDeTramosEtiquetas.Aplicar(AlignedDimensionInferior);
                            AlignedDimensionInferior.DimensionStyle = Tramo.Red.EstiloDeDimensionDeTramosEtiquetasInferiores.ObjectId;
                            AlignedDimensionInferior.XLine1Point = Tramo.PuntoInicial;
                            AlignedDimensionInferior.XLine2Point = Tramo.PuntoFinal;
                            AlignedDimensionInferior.DimLinePoint = Tramo.PuntoInicial;
                            AlignedDimensionInferior.DimensionText = "";
                            AlignedDimensionInferior.Visible = false;
                            BlockTableRecord.AppendEntity(AlignedDimensionInferior);
                            Transaccion.AddNewlyCreatedDBObject(AlignedDimensionInferior, true);
                            Tramo.GALDANEXPropiedades["EtiquetasDePropiedadesInferior"] = Convert.ToString(AlignedDimensionInferior.Handle.Value);
                        }
                        // Without this commit, disposing the transaction would discard both new
                        // dimensions and the layer changes.
                        Transaccion.Commit();
                    }
                }
                catch (Autodesk.AutoCAD.Runtime.Exception excepcion)
                {
                    // Only AutoCAD runtime exceptions are caught and reported; any other exception
                    // leaves the constructor. A caught failure before the commit rolls back the
                    // whole transaction.
                    WebService.SendException(Assembly.GetExecutingAssembly(), excepcion, this);
                }
                finally
                {
                    Documento.Database.DisableUndoRecording(false);
                }
                // Runs after the finally block, even when the transaction failed and was reported.
                InicializarGALDANEXPropiedades();
            }
            /// <summary>
            /// Updates the lower label first, then the upper one, with the same flags.
            /// </summary>
            internal void Actualizar(bool ConservarCambiosDeUsuario = true, bool Reposicionar = false)
            {
                ActualizarEtiquetaInferior(ConservarCambiosDeUsuario, Reposicionar);
                ActualizarEtiquetaSuperior(ConservarCambiosDeUsuario, Reposicionar);
            }
            /// <summary>
            /// ConservarCambiosDeUsuario keeps style properties that the user changed by hand;
            /// false forces the network styles back on. Reposicionar snaps the dimension back onto
            /// the segment's end points.
            /// </summary>
            internal void ActualizarEtiquetaSuperior(bool ConservarCambiosDeUsuario = true, bool Reposicionar = false)
            {
                Documento.Database.DisableUndoRecording(true);
                try
                {
                    using (Transaction Transaccion = Documento.Database.TransactionManager.StartTransaction())
                    {
                        // Reopens the stored entity for write in this transaction and replaces the
                        // field, so later calls work on this fresh instance.
                        AlignedDimensionSuperior = Transaccion.GetObject(AlignedDimensionSuperior.ObjectId, OpenMode.ForWrite) as AlignedDimension;
                        AlignedDimensionSuperior.Layer = Tramo.Red.Capa.Nombre;
                        // When the network layer is off, the styles are not reapplied, but the
                        // gap, text, visibility and position are still updated.
                        if (Tramo.Red.Capa.Encendida)
                        {
                            if (ConservarCambiosDeUsuario)
                            {
                                // Each style is checked on its own, so a hand edit to the text
                                // style does not stop the line style from being applied, and the
                                // reverse.
                                if (!Tramo.Red.EstiloDeTramosEtiquetas.TieneCambiosDeUsuario(AlignedDimensionSuperior))
                                    Tramo.Red.EstiloDeTramosEtiquetas.Aplicar(AlignedDimensionSuperior);

                                if (!Tramo.Red.EstiloDeTextoDeTramosEtiquetas.TieneCambiosDeUsuario(AlignedDimensionSuperior))
                                    Tramo.Red.EstiloDeTextoDeTramosEtiquetas.Aplicar(AlignedDimensionSuperior);
                            }
                            else
                            {
                                Tramo.Red.EstiloDeTramosEtiquetas.Aplicar(AlignedDimensionSuperior);
                                Tramo.Red.EstiloDeTextoDeTramosEtiquetas.Aplicar(AlignedDimensionSuperior);
                            }
                        }
                        // The text gap is taken from the network's flow-arrow scale, not from the
                        // label style.
                        AlignedDimensionSuperior.Dimgap = Tramo.Red.EscalaDeFlechasDeFlujo;
                        // The label gets text and can show only when hydraulic calculation is on
                        // for both the network and this segment; otherwise it is hidden and keeps
                        // its old text.
                        if (Tramo.Red.CalculoHidraulicoHabilitado && Tramo.CalculoHidraulicoHabilitado)
                        {
                            // Builds "length - slope - diameter[xN] - thickness". For example, a
                            // length of 12.5, a slope of 0.3, a 30.48 cm catalogue diameter and 2
                            // pipes give "12.50 - 0.30 - 30x2 - " followed by the thickness
                            // abbreviation, using the current culture's number format. A single
                            // pipe adds no "x" suffix.
                            AlignedDimensionSuperior.DimensionText = Tramo.Longitud.ToString("N") + " - " +
                                                                      Tramo.Pendiente.ToString("N") + " - " +
                                                                      (Math.Floor(BraroMex.Catalogos.Diametros[Tramo.ClaveDeDiametro].Centimetros)).ToString() +
                                                                      (Tramo.NumeroDeTubos > 1 ? "x" + Tramo.NumeroDeTubos.ToString() : "") + " - " +
                                                                      BraroMex.Catalogos.Diametros[Tramo.ClaveDeDiametro].Espesor.Siglas;
                            // Even with calculation on, the style's own Visible flag can keep the
                            // label hidden.
                            AlignedDimensionSuperior.Visible = Tramo.Red.EstiloDeTramosEtiquetas.Visible;
                        }
                        else
                            AlignedDimensionSuperior.Visible = false;
                        if (Reposicionar)
                        {
                            // Resets both extension points to the segment's ends and puts the
                            // dimension line back on the start point, as at creation. Any
                            // hand-dragged placement is lost.
                            AlignedDimensionSuperior.XLine1Point = Tramo.PuntoInicial;
                            AlignedDimensionSuperior.XLine2Point = Tramo.PuntoFinal;
                            AlignedDimensionSuperior.DimLinePoint = Tramo.PuntoInicial;
                        }
                        Transaccion.Commit();
                    }
                }
                catch (Autodesk.AutoCAD.Runtime.Exception excepcion)
                {
                    WebService.SendException(Assembly.GetExecutingAssembly(), excepcion, this);
                }
                finally
                {
                    Documento.Database.DisableUndoRecording(false);
                }
            }
        }
        internal partial class CaidaClass : GALDANEXObjeto
        {
            internal partial class EtiquetaDePropiedadesClass
            {
                /// <summary>
                /// Reopens the four drop-label entities, moves them to the network layer, restyles
                /// them, writes the invert and drop values, and rebuilds the underline and text
                /// layout from the leader.
                /// </summary>
                internal void Actualizar(bool ConservarCambiosDeUsuario = true, bool Reposicionar = false)
                {
                    Caida.Documento.Database.DisableUndoRecording(true);
                    try
                    {
                        using (Transaction Transaccion = Caida.Documento.Database.TransactionManager.StartTransaction())
                        {
                            // Each of the four fields is replaced by its write-opened instance, so
                            // every write below lands in this transaction.
                            MLeader = Transaccion.GetObject(MLeader.ObjectId, OpenMode.ForWrite) as MLeader;
                            MLeader.Layer = Caida.Tramo.Red.Capa.Nombre;
                            Line = Transaccion.GetObject(Line.ObjectId, OpenMode.ForWrite) as Line;
                            Line.Layer = Caida.Tramo.Red.Capa.Nombre;
                            MTextArrastre = Transaccion.GetObject(MTextArrastre.ObjectId, OpenMode.ForWrite) as MText;
                            MTextArrastre.Layer = Caida.Tramo.Red.Capa.Nombre;
                            MTextProfundidad = Transaccion.GetObject(MTextProfundidad.ObjectId, OpenMode.ForWrite) as MText;
                            MTextProfundidad.Layer = Caida.Tramo.Red.Capa.Nombre;
                            // Here styles are applied whether or not the layer is on. The line
                            // style goes on all four entities and the text style on the two texts,
                            // each skipped only if that entity carries user changes.
                            if (ConservarCambiosDeUsuario)
                            {
                                if (!Caida.Tramo.Red.EstiloDeTramosCaidasEtiquetas.TieneCambiosDeUsuario(MLeader))
                                    Caida.Tramo.Red.EstiloDeTramosCaidasEtiquetas.Aplicar(MLeader);

                                if (!Caida.Tramo.Red.EstiloDeTramosCaidasEtiquetas.TieneCambiosDeUsuario(Line))
                                    Caida.Tramo.Red.EstiloDeTramosCaidasEtiquetas.Aplicar(Line);

                                if (!Caida.Tramo.Red.EstiloDeTramosCaidasEtiquetas.TieneCambiosDeUsuario(MTextArrastre))
                                    Caida.Tramo.Red.EstiloDeTramosCaidasEtiquetas.Aplicar(MTextArrastre);

                                if (!Caida.Tramo.Red.EstiloDeTramosCaidasEtiquetas.TieneCambiosDeUsuario(MTextProfundidad))
                                    Caida.Tramo.Red.EstiloDeTramosCaidasEtiquetas.Aplicar(MTextProfundidad);

                                if (!Caida.Tramo.Red.EstiloDeTextoDeTramosCaidasEtiquetas.TieneCambiosDeUsuario(MTextArrastre))
                                    Caida.Tramo.Red.EstiloDeTextoDeTramosCaidasEtiquetas.Aplicar(MTextArrastre);

                                if (!Caida.Tramo.Red.EstiloDeTextoDeTramosCaidasEtiquetas.TieneCambiosDeUsuario(MTextProfundidad))
                                    Caida.Tramo.Red.EstiloDeTextoDeTramosCaidasEtiquetas.Aplicar(MTextProfundidad);
                            }
                            else
                            {
                                Caida.Tramo.Red.EstiloDeTramosCaidasEtiquetas.Aplicar(MLeader);
                                Caida.Tramo.Red.EstiloDeTramosCaidasEtiquetas.Aplicar(Line);
                                Caida.Tramo.Red.EstiloDeTramosCaidasEtiquetas.Aplicar(MTextArrastre);
                                Caida.Tramo.Red.EstiloDeTramosCaidasEtiquetas.Aplicar(MTextProfundidad);
                                Caida.Tramo.Red.EstiloDeTextoDeTramosCaidasEtiquetas.Aplicar(MTextArrastre);
                                Caida.Tramo.Red.EstiloDeTextoDeTramosCaidasEtiquetas.Aplicar(MTextProfundidad);
                            }
                            // With no arrow and no content, the leader draws only its line from
                            // the drop position to its last vertex.
                            MLeader.SetArrowSize(Indice, 0);
                            MLeader.ContentType = ContentType.NoneContent;
                            // The leader starts at the drop position, flattened to Z = 0.
                            MLeader.SetFirstVertex(Indice, new Point3d(Caida.Posicion.X, Caida.Posicion.Y, 0));
                            // All four entities are shown only while the drop is inserted.
                            MLeader.Visible = Caida.Insertada;
                            // Text contents use the "N" format, so 1.234 shows as "1.23" in a
                            // culture that uses a period for decimals.
                            MTextArrastre.Contents = Caida.Tramo.CotaArrastreFinal.ToString("N");
                            MTextArrastre.Visible = Caida.Insertada;
                            MTextProfundidad.Contents = Caida.Tramo.ProfundidadDeCaida.ToString("N");
                            MTextProfundidad.Visible = Caida.Insertada;
                            if (Reposicionar)
                            {
                                // Places the leader's last vertex one text height away from the
                                // drop, along the pipe angle plus a fixed offset angle.
                                double X = Caida.Posicion.X + Caida.Tramo.Red.EstiloDeTextoDeTramosCaidasEtiquetas.Tamaño * Math.Cos(Caida.Tramo.Angulo + 4.1015237422);
                                double Y = Caida.Posicion.Y + Caida.Tramo.Red.EstiloDeTextoDeTramosCaidasEtiquetas.Tamaño * Math.Sin(Caida.Tramo.Angulo + 4.1015237422);
                                MLeader.SetLastVertex(Indice, new Point3d(X, Y, 0));
                            }
                            // The underline ends at the leader's last vertex. Ajuste then sets its
                            // start back along the pipe angle by the invert text's width. For
                            // example, a width of 3 at angle 0 with the end at (10,5) gives a
                            // start of (7,5).
                            Line.EndPoint = MLeader.GetLastVertex(Indice);
                            Line.StartPoint = Ajuste(Line.EndPoint, Caida.Tramo.Angulo, MTextArrastre.ActualWidth);
                            Line.Visible = Caida.Insertada;
                            // Both texts first take the pipe angle. The branch below may then add
                            // half a turn.
                            MTextArrastre.Rotation = MTextProfundidad.Rotation = Caida.Tramo.Angulo;
                            // Angles are compared as whole degrees. 1.5708 rad floors to 90 and
                            // takes the first branch, 1.6 rad floors to 91 and takes the second,
                            // and 6.2 rad floors to 355 and takes the first. A value that floors
                            // below 0 or to 360 or more matches neither branch, and the locations
                            // are left as they were.
                            if ((RadianesAGrados(MTextArrastre.Rotation) >= 0 && RadianesAGrados(MTextArrastre.Rotation) <= 90) || (RadianesAGrados(MTextArrastre.Rotation) > 270 && RadianesAGrados(MTextArrastre.Rotation) < 360))
                            {
                                // Upright case: the invert text is offset sideways from the
                                // underline's start by the separation fraction of the text height.
                                // The depth text sits back from that start by its own width plus
                                // the separation, and half a text height to the other side.
                                MTextArrastre.Location = Ajuste(Line.StartPoint, Caida.Tramo.Angulo, 0, Caida.Tramo.Red.EstiloDeTextoDeTramosCaidasEtiquetas.Tamaño * PORCENTAJE_DE_SEPARACION);
                                MTextProfundidad.Location = Ajuste(Line.StartPoint, Caida.Tramo.Angulo, MTextProfundidad.ActualWidth + (Caida.Tramo.Red.EstiloDeTextoDeTramosCaidasEtiquetas.Tamaño * PORCENTAJE_DE_SEPARACION), -(Caida.Tramo.Red.EstiloDeTextoDeTramosCaidasEtiquetas.Tamaño / 2));
                            }
                            else if (RadianesAGrados(MTextArrastre.Rotation) > 90 && RadianesAGrados(MTextArrastre.Rotation) <= 270)
                            {
                                // Adds half a turn to both texts. The locations below are then
                                // computed with the flipped rotation, so the signs of the offsets
                                // are reversed compared with the upright case.
                                MTextArrastre.Rotation += Math.PI;
                                MTextProfundidad.Rotation += Math.PI;

                                MTextArrastre.Location = Ajuste(Line.EndPoint, MTextArrastre.Rotation, 0, -Caida.Tramo.Red.EstiloDeTextoDeTramosCaidasEtiquetas.Tamaño - (Caida.Tramo.Red.EstiloDeTextoDeTramosCaidasEtiquetas.Tamaño * PORCENTAJE_DE_SEPARACION));
                                MTextProfundidad.Location = Ajuste(Line.StartPoint, MTextProfundidad.Rotation, -(Caida.Tramo.Red.EstiloDeTextoDeTramosCaidasEtiquetas.Tamaño * PORCENTAJE_DE_SEPARACION), -(Caida.Tramo.Red.EstiloDeTextoDeTramosCaidasEtiquetas.Tamaño / 2));
                            }
                            Transaccion.Commit();
                        }
                    }
                    catch (Autodesk.AutoCAD.Runtime.Exception excepcion)
                    {
                        WebService.SendException(Assembly.GetExecutingAssembly(), excepcion, this);
                    }
                    finally
                    {
                        Caida.Documento.Database.DisableUndoRecording(false);
                    }
                }

                /// <summary>
                /// Erases all four drop-label entities in one transaction, with undo recording and
                /// the document's erase protection both switched off until the finally block.
                /// </summary>
                internal void Borrar()
                {
                    Caida.Documento.Database.DisableUndoRecording(true);
                    Caida.Documento.EraseProtection.Disable();
                    try
                    {
                        using (Transaction Transaccion = Caida.Documento.Database.TransactionManager.StartTransaction())
                        {
                            MLeader = Transaccion.GetObject(MLeader.ObjectId, OpenMode.ForWrite) as MLeader;
                            // The Modified handler is removed before the leader is erased, so the
                            // erase does not run the repositioning code on an entity that is going
                            // away.
                            MLeader.Modified -= AjusteAlMovimiento;
                            MLeader.Erase(true);
                            Line = Transaccion.GetObject(Line.ObjectId, OpenMode.ForWrite) as Line;
                            Line.Erase(true);
                            MTextArrastre = Transaccion.GetObject(MTextArrastre.ObjectId, OpenMode.ForWrite) as MText;
                            MTextArrastre.Erase(true);
                            MTextProfundidad = Transaccion.GetObject(MTextProfundidad.ObjectId, OpenMode.ForWrite) as MText;
                            MTextProfundidad.Erase(true);
                            Transaccion.Commit();
                        }
                    }
                    catch (Autodesk.AutoCAD.Runtime.Exception excepcion)
                    {
                        WebService.SendException(Assembly.GetExecutingAssembly(), excepcion, this);
                    }
                    finally
                    {
                        Caida.Documento.Database.DisableUndoRecording(false);
                        // Protection is restored in finally, so a failed erase does not leave it
                        // off.
                        Caida.Documento.EraseProtection.Enable();
                    }
                }

                /// <summary>
                /// True if the id belongs to any of the four entities that make up this label.
                /// </summary>
                internal bool Contiene(ObjectId ObjectId) => MLeader.ObjectId.Equals(ObjectId) || Line.ObjectId.Equals(ObjectId) || MTextArrastre.ObjectId.Equals(ObjectId) || MTextProfundidad.ObjectId.Equals(ObjectId);

                /// <summary>
                /// Converts radians to degrees and floors the result to a whole number. For
                /// example, 3.1416 rad gives 180.
                /// </summary>
                private double RadianesAGrados(double Angle) => Convert.ToInt32(Math.Floor(Angle * (180 / Math.PI)));

                /// <summary>
                /// Turns the local offset (X, Y) by Angulo and subtracts it from Punto, forcing Z
                /// to 0. For example, Punto (10,5) at angle 0 with X=2 and Y=1 gives (8,4); at
                /// angle π/2 with X=2 and Y=0 it gives about (10,3).
                /// </summary>
                private Point3d Ajuste(Point3d Punto, double Angulo, double X, double Y = 0)
                {
                    double DX = X * Math.Cos(Angulo) - Y * Math.Sin(Angulo),
                           DY = X * Math.Sin(Angulo) + Y * Math.Cos(Angulo);
                    return new Point3d(Punto.X - DX, Punto.Y - DY, 0);
                }

                /// <summary>
                /// Handler for the leader's Modified event; Borrar removes it. It rebuilds only the
                /// underline and text layout from the moved leader's last vertex, and leaves styles
                /// and contents as they are.
                /// </summary>
                private void AjusteAlMovimiento(object Objeto, EventArgs Evento)
                {
                    // The document is locked because this code writes to the database from an
                    // event callback, not from inside a command.
                    using (Caida.Documento.LockDocument())
                    {
                        Caida.Documento.Database.DisableUndoRecording(true);
                        try
                        {
                            // An open-close transaction is used inside this callback. The leader
                            // is read through the field without being reopened.
                            using (Transaction Transaccion = Caida.Documento.Database.TransactionManager.StartOpenCloseTransaction())
                            {
                                // The underline is moved before the texts are repositioned because
                                // both text locations are computed from its ends; its length is the
                                // invert text's width, so that text is opened first.
                                Line = Transaccion.GetObject(Line.ObjectId, OpenMode.ForWrite) as Line;
                                MTextArrastre = Transaccion.GetObject(MTextArrastre.ObjectId, OpenMode.ForWrite) as MText;
                                Line.EndPoint = MLeader.GetLastVertex(Indice);
                                Line.StartPoint = Ajuste(Line.EndPoint, Caida.Tramo.Angulo, MTextArrastre.ActualWidth);
                                MTextProfundidad = Transaccion.GetObject(MTextProfundidad.ObjectId, OpenMode.ForWrite) as MText;
                                // From here on, the rotation and placement rules are the same as
                                // in Actualizar, so the two copies must be kept in step.
                                MTextArrastre.Rotation = MTextProfundidad.Rotation = Caida.Tramo.Angulo;
                                if ((RadianesAGrados(MTextArrastre.Rotation) >= 0 && RadianesAGrados(MTextArrastre.Rotation) <= 90) || (RadianesAGrados(MTextArrastre.Rotation) > 270 && RadianesAGrados(MTextArrastre.Rotation) < 360))
                                {
                                    MTextArrastre.Location = Ajuste(Line.StartPoint, Caida.Tramo.Angulo, 0, Caida.Tramo.Red.EstiloDeTextoDeTramosCaidasEtiquetas.Tamaño * PORCENTAJE_DE_SEPARACION);
                                    MTextProfundidad.Location = Ajuste(Line.StartPoint, Caida.Tramo.Angulo, MTextProfundidad.ActualWidth + (Caida.Tramo.Red.EstiloDeTextoDeTramosCaidasEtiquetas.Tamaño * PORCENTAJE_DE_SEPARACION), -(Caida.Tramo.Red.EstiloDeTextoDeTramosCaidasEtiquetas.Tamaño / 2));
                                }
                                else if (RadianesAGrados(MTextArrastre.Rotation) > 90 && RadianesAGrados(MTextArrastre.Rotation) <= 270)
                                {
                                    MTextArrastre.Rotation += Math.PI;
                                    MTextProfundidad.Rotation += Math.PI;

                                    MTextArrastre.Location = Ajuste(Line.EndPoint, MTextArrastre.Rotation, 0, -Caida.Tramo.Red.EstiloDeTextoDeTramosCaidasEtiquetas.Tamaño - (Caida.Tramo.Red.EstiloDeTextoDeTramosCaidasEtiquetas.Tamaño * PORCENTAJE_DE_SEPARACION));
                                    MTextProfundidad.Location = Ajuste(Line.StartPoint, MTextProfundidad.Rotation, -(Caida.Tramo.Red.EstiloDeTextoDeTramosCaidasEtiquetas.Tamaño * PORCENTAJE_DE_SEPARACION), -(Caida.Tramo.Red.EstiloDeTextoDeTramosCaidasEtiquetas.Tamaño / 2));
                                }
                                // Committing writes the new underline and text positions; undo
                                // recording comes back on in finally.
                                Transaccion.Commit();
                            }
                        }
                        catch (Autodesk.AutoCAD.Runtime.Exception excepcion)
                        {
                            WebService.SendException(Assembly.GetExecutingAssembly(), excepcion, this);
                        }
                        finally
                        {
                            Caida.Documento.Database.DisableUndoRecording(false);
                        }
                    }
                }
                /// <summary>
                /// Whenever the underline or either text joins the selection, the implied selection
                /// is replaced with just the leader. The loop stops at the first match, and
                /// selecting the leader itself changes nothing.
                /// </summary>
                private void Seleccion(object Objeto, Autodesk.AutoCAD.EditorInput.SelectionAddedEventArgs Evento)
                {
                    foreach (ObjectId Id in Evento.AddedObjects.GetObjectIds())
                        if (Line.ObjectId == Id || MTextArrastre.ObjectId == Id || MTextProfundidad.ObjectId == Id)
                        {
                            Caida.Documento.Editor.SetImpliedSelection(new ObjectId[] { MLeader.ObjectId });
                            break;
                        }
                }
            }
        }
    }
}
