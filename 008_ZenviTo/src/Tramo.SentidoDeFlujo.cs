/*
 * Creates, restyles, shows, hides and erases the flow arrow of a segment, and decides or reverses
 * the segment's flow direction by swapping PozoInicial and PozoFinal. The constructor either
 * reattaches the arrow whose handle is kept in the segment's "SentidoDeFlujo" property, or creates
 * a new arrow and stores its handle there, so later loads find the same arrow. Actualizar, Borrar,
 * Mostrar and Ocultar reopen the arrow by its ObjectId in a new transaction with undo recording
 * off and turn recording back on in a finally block. Calcular and Invertir change only the order
 * of the two Pozo objects and leave the redrawing to Tramo.Actualizar.
 */
namespace ZenviTo
{
    using System;
    using Autodesk.AutoCAD.DatabaseServices;
    using Autodesk.AutoCAD.Geometry;

    internal partial class Tramo : BraroMex.GALDANEXObjeto
    {
        /// <summary>
        /// The flow arrow of a segment: a reference to the "GALDANEXFlecha" block at the segment
        /// midpoint, rotated to the segment angle. The segment keeps the arrow handle in its
        /// "SentidoDeFlujo" property.
        /// </summary>
        internal class SentidoDeFlujoClass : BraroMex.GALDANEXObjeto
        {
            /// <summary>
            /// The arrow entity; it is reopened by its ObjectId in each new transaction before it
            /// is changed.
            /// </summary>
            private BlockReference BlockReference;

            /// <summary>
            /// Owning segment; it is readonly, so an arrow stays tied to the Tramo it was built
            /// for.
            /// </summary>
            private readonly Tramo Tramo;

            internal const string HTPDUTipo = "ZenviToTramoSentidoDeFlujo";

            internal override string GALDANEXTipo
            {
                get { return SentidoDeFlujoClass.HTPDUTipo; }
            }

            internal override string HandlePadre
            {
                get { return this.Tramo.Handle; }
            }

            internal override DBObject DBObject => this.BlockReference;

            internal SentidoDeFlujoClass(Tramo Tramo)
                : base(Tramo.Documento)
            {
                this.Tramo = Tramo;
                this.Documento.Database.DisableUndoRecording(true);
                try
                {
                    using (var Tr = this.Documento.Database.TransactionManager.StartTransaction())
                    {
                        var BlockTable = Tr.GetObject(this.Documento.Database.BlockTableId, OpenMode.ForRead) as BlockTable;
                        var ModelSpace = Tr.GetObject(BlockTable[BlockTableRecord.ModelSpace], OpenMode.ForWrite) as BlockTableRecord;
                        long N;
                        ObjectId ObjectId;
                        // Reuse needs all three conditions: the property text parses as a long,
                        // the handle resolves in this database, and the object is not erased. Text
                        // that is not a number, or the handle of an erased arrow, falls to the
                        // else branch and a new arrow is made.
                        if (long.TryParse(Tramo.GALDANEXPropiedades["SentidoDeFlujo"], out N) && Tramo.Documento.Database.TryGetObjectId(new Handle(N), out ObjectId) && !ObjectId.IsErased)
                        {
                            this.BlockReference = Tr.GetObject(ObjectId, OpenMode.ForWrite) as BlockReference;
                            // For a reused arrow, only the layer, style and visibility are
                            // refreshed; its position, rotation and scale are left as stored.
                            this.BlockReference.Visible = false;
                            this.BlockReference.Layer = Tramo.Red.Capa.Nombre;
                            Tramo.Red.EstiloDeTramosSentidoDeFlujo.Aplicar(this.BlockReference);
                            this.BlockReference.Visible = Tramo.Red.UsarSentidoDeFlujo;
                        }
                        else
                        {
                            // Midpoint of the segment's end points, with Z forced to 0: a start of
                            // (0, 0) and an end of (10, 4) give (5, 2).
                            var X = (Tramo.StartPoint.X + Tramo.EndPoint.X) / 2;
                            var Y = (Tramo.StartPoint.Y + Tramo.EndPoint.Y) / 2;
                            // Assumes the "GALDANEXFlecha" block definition is already in the block
                            // table; if it is not, the lookup throws here.
                            this.BlockReference = new BlockReference(new Point3d(X, Y, 0.0), BlockTable["GALDANEXFlecha"]);
                            this.BlockReference.Layer = Tramo.Red.Capa.Nombre;
                            Tramo.Red.EstiloDeTramosSentidoDeFlujo.Aplicar(this.BlockReference);
                            this.BlockReference.Rotation = Tramo.Angulo;
                            // Applies the same scale on all three axes, taken from the network's
                            // arrow scale.
                            this.BlockReference.ScaleFactors = new Scale3d(Tramo.Red.EscalaDeFlechasDeFlujo);
                            this.BlockReference.Visible = Tramo.Red.UsarSentidoDeFlujo;
                            ModelSpace.AppendEntity(this.BlockReference);
                            Tr.AddNewlyCreatedDBObject(this.BlockReference, true);
                            // Handle.Value is saved as decimal text, the same form long.TryParse
                            // reads above, so the next load reattaches this arrow instead of
                            // creating another.
                            Tramo.GALDANEXPropiedades["SentidoDeFlujo"] = Convert.ToString(this.BlockReference.Handle.Value);
                        }
                        Tr.Commit();
                    }
                }
                catch (Autodesk.AutoCAD.Runtime.Exception ex)
                {
                    GALDANEX.WebService.SendException(System.Reflection.Assembly.GetExecutingAssembly(), ex, this);
                }
                finally
                {
                    this.Documento.Database.DisableUndoRecording(false);
                }
                // Runs even after a caught AutoCAD error, since the catch does not rethrow.
                this.InicializarGALDANEXPropiedades();
            }

            /// <summary>
            /// Refreshes the arrow's layer, visibility, style, scale and rotation; the arrow moves
            /// only when Reposicionar is true.
            /// </summary>
            internal void Actualizar(bool ConservarCambiosDeUsuario = true, bool Reposicionar = false)
            {
                this.Documento.Database.DisableUndoRecording(true);
                try
                {
                    using (var Tr = this.Documento.Database.TransactionManager.StartTransaction())
                    {
                        this.BlockReference = Tr.GetObject(this.BlockReference.ObjectId, OpenMode.ForWrite) as BlockReference;
                        this.BlockReference.Layer = this.Tramo.Red.Capa.Nombre;
                        this.BlockReference.Visible = this.Tramo.Red.UsarSentidoDeFlujo;
                        // The style is touched only while the network layer is on. With
                        // ConservarCambiosDeUsuario true, it is reapplied only when
                        // TieneCambiosDeUsuario reports no user changes, so those edits survive;
                        // with false, it is always reapplied.
                        if (this.Tramo.Red.Capa.Encendida)
                        {
                            if (ConservarCambiosDeUsuario)
                            {
                                if (!this.Tramo.Red.EstiloDeTramosSentidoDeFlujo.TieneCambiosDeUsuario(this.BlockReference))
                                    this.Tramo.Red.EstiloDeTramosSentidoDeFlujo.Aplicar(this.BlockReference);
                            }
                            else
                                this.Tramo.Red.EstiloDeTramosSentidoDeFlujo.Aplicar(this.BlockReference);
                        }
                        // This midpoint uses the centers of PozoInicial and PozoFinal, not the
                        // segment end points the constructor uses, and it is computed even when
                        // Reposicionar is false.
                        var X = (this.Tramo.PozoInicial.Centro.X + this.Tramo.PozoFinal.Centro.X) / 2;
                        var Y = (this.Tramo.PozoInicial.Centro.Y + this.Tramo.PozoFinal.Centro.Y) / 2;
                        if (Reposicionar)
                            this.BlockReference.Position = new Point3d(X, Y, 0.0);
                        // Scale and rotation are reset on every call, whatever
                        // ConservarCambiosDeUsuario says.
                        this.BlockReference.ScaleFactors = new Scale3d(this.Tramo.Red.EscalaDeFlechasDeFlujo);
                        this.BlockReference.Rotation = this.Tramo.Angulo;
                        Tr.Commit();
                    }
                }
                catch (Autodesk.AutoCAD.Runtime.Exception ex)
                {
                    GALDANEX.WebService.SendException(System.Reflection.Assembly.GetExecutingAssembly(), ex, this);
                    // The return only skips the rest of the method; the finally block still turns
                    // undo recording back on.
                    return;
                }
                finally
                {
                    this.Documento.Database.DisableUndoRecording(false);
                }
            }

            internal void Borrar()
            {
                this.Documento.Database.DisableUndoRecording(true);
                // Erase protection is lifted only for this erase and re-enabled in the finally
                // block.
                this.Documento.EraseProtection.Disable();
                try
                {
                    using (var Tr = this.Documento.Database.TransactionManager.StartTransaction())
                    {
                        this.BlockReference = Tr.GetObject(this.BlockReference.ObjectId, OpenMode.ForWrite) as BlockReference;
                        this.BlockReference.Erase(true);
                        Tr.Commit();
                    }
                }
                catch (Autodesk.AutoCAD.Runtime.Exception ex)
                {
                    GALDANEX.WebService.SendException(System.Reflection.Assembly.GetExecutingAssembly(), ex, this);
                }
                finally
                {
                    this.Documento.Database.DisableUndoRecording(false);
                    this.Documento.EraseProtection.Enable();
                }
                // The arrow object is disposed after the erase, so no other method of this
                // instance may use BlockReference afterwards.
                this.BlockReference.Dispose();
            }

            internal void Calcular()
            {
                // When either end has TienePozoDeRegulacion set, the direction is left unchanged
                // and Tramo.Actualizar is not called.
                if (this.Tramo.PozoInicial.TienePozoDeRegulacion || this.Tramo.PozoFinal.TienePozoDeRegulacion)
                    return;
                // Orders the flow from the higher to the lower elevation. With PozoInicial at
                // 100.0 and PozoFinal at 102.5, the two are swapped, so the segment starts at
                // 102.5; equal elevations keep their order.
                if (this.Tramo.PozoInicial.Elevacion < this.Tramo.PozoFinal.Elevacion)
                {
                    var TempPozo = this.Tramo.PozoInicial;
                    this.Tramo.PozoInicial = this.Tramo.PozoFinal;
                    this.Tramo.PozoFinal = TempPozo;
                }
                // Called with true and false here but with true and true in Invertir; PuntoInicial
                // and PuntoFinal are not reassigned here.
                this.Tramo.Actualizar(true, false);
            }

            /// <summary>
            /// Reverses the direction unconditionally, ignoring elevations and
            /// TienePozoDeRegulacion, then moves the segment points to the swapped centers.
            /// </summary>
            internal void Invertir()
            {
                var TempPozo = this.Tramo.PozoInicial;
                this.Tramo.PozoInicial = this.Tramo.PozoFinal;
                this.Tramo.PozoFinal = TempPozo;
                this.Tramo.PuntoInicial = this.Tramo.PozoInicial.Centro;
                this.Tramo.PuntoFinal = this.Tramo.PozoFinal.Centro;
                this.Tramo.Actualizar(true, true);
                // Each end's own SentidoDeFlujo is refreshed after the segment, because both Pozo
                // objects have swapped roles.
                this.Tramo.PozoInicial.SentidoDeFlujo.Actualizar();
                this.Tramo.PozoFinal.SentidoDeFlujo.Actualizar();
            }

            internal void Mostrar()
            {
                // When UsarSentidoDeFlujo is false, nothing happens, so the arrow keeps the hidden
                // state the constructor and Actualizar give it.
                if (this.Tramo.Red.UsarSentidoDeFlujo)
                {
                    this.Documento.Database.DisableUndoRecording(true);
                    try
                    {
                        using (var Tr = this.Documento.Database.TransactionManager.StartTransaction())
                        {
                            this.BlockReference = Tr.GetObject(this.BlockReference.ObjectId, OpenMode.ForWrite) as BlockReference;
                            this.BlockReference.Visible = true;
                            Tr.Commit();
                        }
                    }
                    catch (Autodesk.AutoCAD.Runtime.Exception ex)
                    {
                        GALDANEX.WebService.SendException(System.Reflection.Assembly.GetExecutingAssembly(), ex, this);
                        return;
                    }
                    finally
                    {
                        this.Documento.Database.DisableUndoRecording(false);
                    }
                }
            }

            internal void Ocultar()
            {
                // Also does nothing when UsarSentidoDeFlujo is false, because the arrow is then
                // already hidden.
                if (this.Tramo.Red.UsarSentidoDeFlujo)
                {
                    this.Documento.Database.DisableUndoRecording(true);
                    try
                    {
                        using (var Tr = this.Documento.Database.TransactionManager.StartTransaction())
                        {
                            this.BlockReference = Tr.GetObject(this.BlockReference.ObjectId, OpenMode.ForWrite) as BlockReference;
                            this.BlockReference.Visible = false;
                            Tr.Commit();
                        }
                    }
                    catch (Autodesk.AutoCAD.Runtime.Exception ex)
                    {
                        GALDANEX.WebService.SendException(System.Reflection.Assembly.GetExecutingAssembly(), ex, this);
                        return;
                    }
                    finally
                    {
                        this.Documento.Database.DisableUndoRecording(false);
                    }
                }
            }
        }
    }
}
