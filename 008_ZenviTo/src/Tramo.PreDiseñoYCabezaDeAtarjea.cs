/*
 * Collects regulation volumes from a Tramo and its Cuencas and lets the user add more from other
 * Tramos through a dialog loop. It then builds a SistemaDeRegulacion in the drawing, moves it to a
 * picked point, links every collected volume to it and runs its redesign. A nested class keeps one
 * block reference at the Tramo's start point. It reuses the block whose handle is stored in the
 * Tramo's properties, or creates a hidden one in model space, and keeps its layer, style,
 * position, rotation, scale and visibility in step with the Tramo. Every drawing write runs inside
 * a transaction with undo recording turned off and restored in a finally block. AutoCAD exceptions
 * are sent to the web service and are not rethrown.
 */
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using GMap.NET.WindowsForms;
using BraroMex;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace ZenviTo
{
    #region Tramo

    internal partial class Tramo : GALDANEXObjeto
    {
        #region PreDiseño
        /// <summary>
        /// Runs in a fixed order: collect eligible volumes, run the selection dialog loop, run the
        /// design dialog, create the system, place it, then link the volumes and redesign. A cancel
        /// or any non-OK result before placement leaves the volumes unlinked.
        /// </summary>
        internal static void PreDiseño(Documento Documento, Tramo Tramo)
        {
            // A point flow qualifies only when it is enabled for a regulation volume, has a volume
            // and is not already attached to a regulation system; each one that qualifies is
            // wrapped in a GastoPuntualPluvialEnTramo.
            List<global::ZenviTo.GastoPuntualPluvialEnTramo> GastosPuntualesPluvialesEnTramo = Tramo.GastosPuntualesPluviales.Where(GPP => GPP.HabilitadoParaVolumenDeRegulacion && GPP.TieneVolumenDeRegulacion && !GPP.TieneSistemaDeRegulacion).Select(GPP => new global::ZenviTo.GastoPuntualPluvialEnTramo(GPP)).ToList();
            // The same three-part filter is applied to the GastoPuntualPluvial of each Cuenca, so
            // a Cuenca whose flow is already regulated is left out.
            List<GastoPuntualPluvialEnCuenca> GastosPuntualesPluvialesEnCuenca = Tramo.Cuencas.Where(C => C.GastoPuntualPluvial.HabilitadoParaVolumenDeRegulacion && C.GastoPuntualPluvial.TieneVolumenDeRegulacion && !C.GastoPuntualPluvial.TieneSistemaDeRegulacion).Select(C => new GastoPuntualPluvialEnCuenca(C.GastoPuntualPluvial)).ToList();
            // With nothing in either list there is nothing to regulate, so the user is warned and
            // no dialog is opened.
            if (GastosPuntualesPluvialesEnTramo.Empty() && GastosPuntualesPluvialesEnCuenca.Empty())
            {
                MyMessageBox.Show("Tramo", "El Tramo [" + Tramo.Id + "] no tiene Volumenes con los cuales generar un Sistema de Regulación.", MyMessageBoxIcon.Warning);
                return;
            }

            // The form holds the collected lists across the loop, so volumes added during drawing
            // picks are still there when it is shown again.
            FormularioParaSistemaDeRegulacionPreDiseño FormularioParaSistemaDeRegulacionPreDiseño = new FormularioParaSistemaDeRegulacionPreDiseño(Tramo, GastosPuntualesPluvialesEnTramo, GastosPuntualesPluvialesEnCuenca);
            bool Bucle = false;
            // Yes means the form wants a pick in the drawing, after which the form is shown again.
            // OK ends the loop and goes on to design, and Cancel leaves without changes. Any other
            // result simply shows the form again.
            while (!Bucle)
                switch (FormularioParaSistemaDeRegulacionPreDiseño.ShowDialog())
                {
                    case DialogResult.Yes:
                        switch (FormularioParaSistemaDeRegulacionPreDiseño.TipoDeSeleccion)
                        {
                            case FormularioParaSistemaDeRegulacionPreDiseño.Seleccion.SeleccionandoAnchoDisponible:
                                #region
                                {
                                    // The distance reaches the form only when the prompt returns
                                    // OK; an escape shows the form again with its previous width.
                                    PromptDoubleResult PromptDistance = Documento.IndicaDistancia("Indica un punto o escriba una distancia:");
                                    if (PromptDistance.Status == PromptStatus.OK)
                                        FormularioParaSistemaDeRegulacionPreDiseño.AsignarAnchoDisponible(PromptDistance.Value);
                                }
                                #endregion
                                break;
                            case FormularioParaSistemaDeRegulacionPreDiseño.Seleccion.SeleccionandoTramos:
                                #region
                                // Picking repeats until the user selects nothing, picks a Tramo
                                // the form already holds, or picks one with no eligible volumes.
                                // Each of these ends picking and returns to the dialog. For
                                // example, picking two new Tramos and then pressing escape adds
                                // both Tramos' volumes and then shows the form.
                                while (true)
                                {
                                    Tuple<Tramo, PromptEntityResult> TramoYPromptEntityResult = Documento.SeleccionaTramo("Seleccione el Tramo:", "Debe seleccionar el Tramo:");
                                    if (TramoYPromptEntityResult.Item1 == null)
                                        break;
                                    Tramo Tramo_Seleccionado = TramoYPromptEntityResult.Item1;
                                    // Guards against adding the same Tramo's volumes twice; a
                                    // repeat pick also ends the picking loop instead of only being
                                    // skipped.
                                    if (FormularioParaSistemaDeRegulacionPreDiseño.ExisteTramo(Tramo_Seleccionado))
                                    {
                                        MyMessageBox.Show("Tramo", "Los Volúmenes del Tramo [" + Tramo_Seleccionado.Id + "] ya estan agregados.", MyMessageBoxIcon.Warning);
                                        break;
                                    }

                                    // Reuses the local list variables with the same filter as the
                                    // initial collection, now applied to the picked Tramo.
                                    GastosPuntualesPluvialesEnTramo = Tramo_Seleccionado.GastosPuntualesPluviales.Where(GPP => GPP.HabilitadoParaVolumenDeRegulacion && GPP.TieneVolumenDeRegulacion && !GPP.TieneSistemaDeRegulacion).Select(GPP => new global::ZenviTo.GastoPuntualPluvialEnTramo(GPP)).ToList();
                                    GastosPuntualesPluvialesEnCuenca = Tramo_Seleccionado.Cuencas.Where(GPP => GPP.GastoPuntualPluvial.HabilitadoParaVolumenDeRegulacion && GPP.GastoPuntualPluvial.TieneVolumenDeRegulacion && !GPP.GastoPuntualPluvial.TieneSistemaDeRegulacion).Select(C => new GastoPuntualPluvialEnCuenca(C.GastoPuntualPluvial)).ToList();
                                    if (GastosPuntualesPluvialesEnTramo.Empty() && GastosPuntualesPluvialesEnCuenca.Empty())
                                    {
                                        // This message names the Tramo by its start and end Pozo
                                        // ids, unlike the other messages, which use the Tramo's
                                        // Id.
                                        MyMessageBox.Show("Tramo", "El Tramo [" + Tramo_Seleccionado.PozoInicial.Id + " - " + Tramo_Seleccionado.PozoFinal.Id + "] no tiene Volúmenes de Regulación.", MyMessageBoxIcon.Warning);
                                        break;
                                    }

                                    // Each list is handed over only when non-empty, so a Tramo
                                    // with only Cuenca volumes adds nothing to the Tramo list.
                                    if (GastosPuntualesPluvialesEnTramo.Count > 0)
                                        FormularioParaSistemaDeRegulacionPreDiseño.AgregarGastosPuntualesPluvialesEnTramo(GastosPuntualesPluvialesEnTramo);
                                    if (GastosPuntualesPluvialesEnCuenca.Count > 0)
                                        FormularioParaSistemaDeRegulacionPreDiseño.AgregarGastosPuntualesPluvialesEnCuenca(GastosPuntualesPluvialesEnCuenca);

                                    MyMessageBox.Show("Tramo", "Se han agregado los Volúmenes de Regulación del Tramo [" + Tramo_Seleccionado.Id + "].");
                                }
                                #endregion

                                break;
                        }

                        break;
                    case DialogResult.OK:
                        #region
                        Bucle = true;
                        #endregion

                        break;
                    case DialogResult.Cancel:
                        #region
                        return;
                        #endregion
                }

            // Reconocer() returns the form to display. Any result other than OK stops here, before
            // anything is created in the drawing.
            FormularioParaDiseñoDeSistemaDeRegulacion FormularioParaDiseñoDeSistemaDeRegulacion = new FormularioParaDiseñoDeSistemaDeRegulacion(Documento);
            if (FormularioParaDiseñoDeSistemaDeRegulacion.Reconocer().ShowDialog() != DialogResult.OK)
                return;

            // The system is built from both forms' data. Its entities are then moved by a
            // translation that starts at the origin.
            global::ZenviTo.SistemaDeRegulacion SistemaDeRegulacion = Documento.CrearSistemaDeRegulacion(FormularioParaSistemaDeRegulacionPreDiseño, FormularioParaDiseñoDeSistemaDeRegulacion);
            PromptTranslationResult PromptTranslationResult = Documento.Traslacion("Indique el punto de inserción:", Point3d.Origin, SistemaDeRegulacion.Todo);
            switch (PromptTranslationResult.Status)
            {
                case PromptStatus.OK:
                    #region
                    using (Transaction Transaction = Documento.Database.TransactionManager.StartTransaction())
                    {
                        // Each entity is reopened for write in this transaction before it is
                        // transformed. Reassigning the lambda parameter leaves the list's contents
                        // unchanged.
                        SistemaDeRegulacion.Todo.ForEach(Entity =>
                        {
                            Entity = Transaction.GetObject(Entity.ObjectId, OpenMode.ForWrite) as Entity;
                            Entity.TransformBy(PromptTranslationResult.Translation);
                        });
                        Transaction.Commit();
                    }

                    #endregion
                    break;
                default:
                    #region
                    // Any status other than OK, such as an escape, deletes the just-created
                    // system, and the volumes stay unlinked.
                    Documento.BorrarSistemaDeRegulacion(SistemaDeRegulacion);
                    return;
                    #endregion
            }

            // The position is recorded only after the entities have actually been moved.
            SistemaDeRegulacion.Posicion = PromptTranslationResult.Position;
            // Each Pozo of the new system is refreshed after the move so that it reflects its new
            // location.
            SistemaDeRegulacion.Pozos.Values.ToList().ForEach(P => P.Actualizar(false, true));
            // Linking happens only after placement succeeded. It covers the original volumes and
            // those added from picked Tramos, and each volume change is applied after its link is
            // set.
            FormularioParaSistemaDeRegulacionPreDiseño.GastosPuntualesPluvialesEnTramo.ForEach(GastoPuntualPluvialEnTramo =>
            {
                GastoPuntualPluvialEnTramo.GastoPuntualPluvial.SistemaDeRegulacion = SistemaDeRegulacion;
                GastoPuntualPluvialEnTramo.AplicarCambiosDeVolumenes();
            });

            FormularioParaSistemaDeRegulacionPreDiseño.GastosPuntualesPluvialesEnCuenca.ForEach(GastoPuntualPluvialEnCuenca =>
            {
                GastoPuntualPluvialEnCuenca.GastoPuntualPluvial.SistemaDeRegulacion = SistemaDeRegulacion;
                GastoPuntualPluvialEnCuenca.AplicarCambiosDeVolumenes();
            });

            // Redesign runs last, once every collected volume points at the new system.
            MotorParaCalculoDeRegulacion.ReDiseño(SistemaDeRegulacion);
        }
        #endregion
    }
    #endregion


    #region CabezaDeAtarjea

    internal partial class Tramo : GALDANEXObjeto
    {
        internal partial class CabezaDeAtarjeaClass : GALDANEXObjeto
        {
            #region DBObject
            /// <summary>
            /// Holds the block at the Tramo's start. Each method reopens it through its own
            /// transaction and stores the reopened object back here.
            /// </summary>
            private BlockReference BlockReference;
            #endregion


            #region Misc
            internal readonly Tramo Tramo;
            #endregion


            #region GALDANEXObjeto
            internal const string HTPDUTipo = "ZenviToTramoCabezaDeAtarjea";

            /// <summary>
            /// Returns the HTPDUTipo constant, which identifies this kind of object.
            /// </summary>
            internal override string GALDANEXTipo
            {
                get => HTPDUTipo;
            }

            /// <summary>
            /// The parent is the owning Tramo, identified by its handle.
            /// </summary>
            internal override string HandlePadre
            {
                get => Tramo.Handle;
            }

            internal override DBObject DBObject
            {
                get => BlockReference;
            }

            /// <summary>
            /// Builds a new dictionary on every read, holding three label keys with empty values,
            /// so no instance is shared between reads.
            /// </summary>
            protected override ObservableDictionary<string, string> DiccionarioDeGALDANEXPropiedades
            {
                get
                {
                    ObservableDictionary<string, string> DiccionarioDeGALDANEXPropiedades = new ObservableDictionary<string, string>();
                    DiccionarioDeGALDANEXPropiedades.Add("EtiquetaDePropiedadesMLeader", string.Empty);
                    DiccionarioDeGALDANEXPropiedades.Add("EtiquetaDePropiedadesLine", string.Empty);
                    DiccionarioDeGALDANEXPropiedades.Add("EtiquetaDePropiedadesMTextCota", string.Empty);
                    return DiccionarioDeGALDANEXPropiedades;
                }
            }
            #endregion


            #region Igual que en el DBObject
            /// <summary>
            /// Reads the block's position directly, without opening a transaction.
            /// </summary>
            internal Point3d Posicion
            {
                get => BlockReference.Position;
            }
            #endregion


            #region CabezaDeAtarjeaClass
            /// <summary>
            /// Finds or creates the block in model space, then initializes the property set once
            /// the transaction has ended.
            /// </summary>
            internal CabezaDeAtarjeaClass(Tramo Tramo) : base(Tramo.Documento)
            {
                this.Tramo = Tramo;
                Documento.Database.DisableUndoRecording(true);
                try
                {
                    #region
                    using (Transaction Transaction = Documento.Database.TransactionManager.StartTransaction())
                    {
                        BlockTable BlockTable = Transaction.GetObject(Documento.Database.BlockTableId, OpenMode.ForRead) as BlockTable;
                        BlockTableRecord BlockTableRecord = Transaction.GetObject(BlockTable[BlockTableRecord.ModelSpace], OpenMode.ForWrite) as BlockTableRecord;

                        // The stored block is reused only if the property parses as a long, the
                        // handle resolves in this database and the object is not erased. For
                        // example, a non-numeric value or the handle of an erased block leads to a
                        // new block being created.
                        if (long.TryParse(Tramo.GALDANEXPropiedades["CabezaDeAtarjea"], out long Long) && Tramo.Documento.Database.TryGetObjectId(new Handle(Long), out ObjectId ObjectId) && !ObjectId.IsErased)
                        {
                            BlockReference = Transaction.GetObject(ObjectId, OpenMode.ForWrite) as BlockReference;
                            // A reused block is re-synced to the Tramo's layer, the flow-direction
                            // style and the current UsarCabezaDeAtarjea flag.
                            BlockReference.Layer = Tramo.Red.Capa.Nombre;
                            Tramo.Red.EstiloDeTramosSentidoDeFlujo.Aplicar(BlockReference);
                            BlockReference.Visible = Tramo.UsarCabezaDeAtarjea;
                        }
                        else
                        {
                            // A new block is placed at the Tramo's start point flattened to Z = 0,
                            // using the GALDANEXCabezaAtarjea definition from the block table.
                            BlockReference = new BlockReference(new Point3d(Tramo.StartPoint.X, Tramo.StartPoint.Y, 0), BlockTable["GALDANEXCabezaAtarjea"]);
                            BlockReference.Layer = Tramo.Red.Capa.Nombre;
                            // A new block is given EstiloDeTramos, the Tramo angle, a scale equal
                            // to RadioDePozos and is hidden. A later Actualizar applies the
                            // flow-direction style and the visibility flag.
                            Tramo.Red.EstiloDeTramos.Aplicar(BlockReference);
                            BlockReference.Rotation = Tramo.Angulo;
                            BlockReference.ScaleFactors = new Scale3d(Tramo.Red.RadioDePozos);
                            BlockReference.Visible = false;
                            BlockTableRecord.AppendEntity(BlockReference);
                            Transaction.AddNewlyCreatedDBObject(BlockReference, true);
                            // The handle is stored as a decimal string, so the next construction
                            // finds this block through the TryParse branch instead of creating
                            // another one.
                            Tramo.GALDANEXPropiedades["CabezaDeAtarjea"] = Convert.ToString(BlockReference.Handle.Value);
                        }

                        Transaction.Commit();
                    }
                    #endregion
                }
                catch (Autodesk.AutoCAD.Runtime.Exception Exception)
                {
                    // The exception is reported and swallowed. Construction continues, and
                    // InicializarGALDANEXPropiedades still runs even when no block was obtained.
                    GALDANEX.WebService.SendException(System.Reflection.Assembly.GetExecutingAssembly(), Exception, this);
                }
                finally
                {
                    Documento.Database.DisableUndoRecording(false);
                }

                // Runs after the transaction has been committed and undo recording restored.
                InicializarGALDANEXPropiedades();
            }
            #endregion


            #region Actualizar
            /// <summary>
            /// Re-syncs the block to the Tramo's current geometry and network settings. With
            /// ConservarCambiosDeUsuario false, the flow-direction style is reapplied even over
            /// changes the user made.
            /// </summary>
            internal void Actualizar(bool ConservarCambiosDeUsuario = true)
            {
                Documento.Database.DisableUndoRecording(true);
                try
                {
                    #region
                    using (Transaction Transaction = Documento.Database.TransactionManager.StartTransaction())
                    {
                        BlockReference = Transaction.GetObject(BlockReference.ObjectId, OpenMode.ForWrite) as BlockReference;
                        BlockReference.Layer = Tramo.Red.Capa.Nombre;
                        // The style is touched only while the network layer is on. When user
                        // changes are to be kept, the style is applied only if none are detected
                        // on the block.
                        if (Tramo.Red.Capa.Encendida)
                        {
                            if (ConservarCambiosDeUsuario)
                            {
                                if (!Tramo.Red.EstiloDeTramosSentidoDeFlujo.TieneCambiosDeUsuario(BlockReference))
                                    Tramo.Red.EstiloDeTramosSentidoDeFlujo.Aplicar(BlockReference);
                            }
                            else
                                Tramo.Red.EstiloDeTramosSentidoDeFlujo.Aplicar(BlockReference);
                        }
                        // Position, rotation, scale and visibility are updated whether or not the
                        // layer is on. The position keeps the Tramo start's X and Y at Z = 0.
                        BlockReference.Position = new Point3d(Tramo.StartPoint.X, Tramo.StartPoint.Y, 0);
                        BlockReference.Rotation = Tramo.Angulo;
                        BlockReference.ScaleFactors = new Scale3d(Tramo.Red.RadioDePozos);
                        BlockReference.Visible = Tramo.UsarCabezaDeAtarjea;

                        Transaction.Commit();
                    }
                    #endregion
                }
                catch (Autodesk.AutoCAD.Runtime.Exception Exception)
                {
                    GALDANEX.WebService.SendException(System.Reflection.Assembly.GetExecutingAssembly(), Exception, this);
                }
                finally
                {
                    Documento.Database.DisableUndoRecording(false);
                }
            }
            #endregion


            #region Borrar
            /// <summary>
            /// Erases the block from the drawing and then disposes the held reference. The object
            /// should not be used after this call.
            /// </summary>
            internal void Borrar()
            {
                Documento.Database.DisableUndoRecording(true);
                // Erase protection is lifted only for this erase and re-enabled in the finally
                // block, even when the erase throws.
                Documento.EraseProtection.Disable();
                try
                {
                    #region
                    using (Transaction Transaction = Documento.Database.TransactionManager.StartTransaction())
                    {
                        BlockReference = Transaction.GetObject(BlockReference.ObjectId, OpenMode.ForWrite) as BlockReference;
                        BlockReference.Erase(true);

                        Transaction.Commit();
                    }
                    #endregion
                }
                catch (Autodesk.AutoCAD.Runtime.Exception Exception)
                {
                    GALDANEX.WebService.SendException(System.Reflection.Assembly.GetExecutingAssembly(), Exception, this);
                }
                finally
                {
                    Documento.Database.DisableUndoRecording(false);
                    Documento.EraseProtection.Enable();
                }

                // The dispose runs after the transaction, even if the erase failed and the
                // exception was reported.
                BlockReference.Dispose();
            }
            #endregion

            internal partial class EtiquetaDePropiedadesClass
            {
                #region Misc
                private const double PORCENTAJE_DE_SEPARACION = 0.25;
                internal MLeader MLeader;
                internal Line Line;
                internal MText MTextCota;
                private CabezaDeAtarjeaClass CabezaDeAtarjea;
                #endregion


                #region Identificación
                internal int Indice;
                #endregion
            }
        }
    }
    #endregion
}
