/*
 * Draws one well block of a regulation system in model space and runs the interactive commands
 * that edit such wells. A new well picks its block definition from whether it is an inlet and from
 * the system's inlet trunk diameter, then takes the system's layer and well style. Each edit
 * reopens the stored BlockReference by its ObjectId in a fresh transaction, commits, and only then
 * refreshes the selection marker and the two labels so they read the committed block. The static
 * commands prompt the user to move a well to another cap, set elevations by hand or from 3D faces,
 * link the inlet or outlet well to a network well through a new segment, or undo those links.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using BraroMex;

namespace ZenviTo
{
    internal partial class SistemaDeRegulacion : GALDANEXObjeto
    {
        internal partial class Pozo : GALDANEXObjeto
        {
            /// <summary>
            /// Type tag string that identifies this kind of object among the GALDANEX objects.
            /// </summary>
            internal static readonly string HTPDUTipo = "ZenviToSistemaDeRegulacionPozo";

            /// <summary>
            /// Yields the block first, then the selection marker's entities, then the property
            /// label's entities; the identification label's MText is not part of this sequence.
            /// </summary>
            internal IEnumerable<Entity> Todo
            {
                // A one-item list wraps the block so that Concat can chain it with the companion
                // sequences.
                get => new List<Entity> { BlockReference }.Concat(Seleccion.Todo).Concat(EtiquetaDePropiedades.Todo);
            }

            /// <summary>
            /// Builds a new well at Centro in the given row; EsEntrada marks an inlet well, which
            /// affects both the block choice and the identification label text.
            /// </summary>
            internal Pozo(SistemaDeRegulacion SistemaDeRegulacion, SistemaDeRegulacion.Hilera Hilera, Point3d Centro, bool EsEntrada = false) : base(SistemaDeRegulacion.Documento)
            {
                this.Documento = SistemaDeRegulacion.Documento;
                this.SistemaDeRegulacion = SistemaDeRegulacion;
                // Undo recording is off while the block is created, and the finally block turns it
                // back on even when the transaction throws.
                this.Documento.Database.DisableUndoRecording(true);
                try
                {
                    using (Transaction transaccion = this.Documento.Database.TransactionManager.StartTransaction())
                    {
                        BlockTable tablaDeBloques = transaccion.GetObject(this.Documento.Database.BlockTableId, OpenMode.ForRead) as BlockTable;
                        BlockTableRecord espacioModelo = transaccion.GetObject(tablaDeBloques[BlockTableRecord.ModelSpace], OpenMode.ForWrite) as BlockTableRecord;
                        // An inlet well uses "GALDANEXPozo30in" when DiametroDeTroncalDeEntrada is
                        // 0.762 or more, so 0.9 picks that block and 0.6 picks "GALDANEXPozo"; an
                        // outlet well always gets "GALDANEXPozo" whatever the diameter.
                        BlockReference = new BlockReference(Centro, EsEntrada
                            ? SistemaDeRegulacion.DiametroDeTroncalDeEntrada >= 0.762 ? tablaDeBloques["GALDANEXPozo30in"] : tablaDeBloques["GALDANEXPozo"]
                            : tablaDeBloques["GALDANEXPozo"]);
                        // Layer and style are set before the block is appended, so it enters model
                        // space already styled.
                        BlockReference.Layer = SistemaDeRegulacion.Capa.Nombre;
                        SistemaDeRegulacion.EstiloDePozos.Aplicar(BlockReference);
                        espacioModelo.AppendEntity(BlockReference);
                        transaccion.AddNewlyCreatedDBObject(BlockReference, true);
                        transaccion.Commit();
                    }
                }
                catch (Autodesk.AutoCAD.Runtime.Exception e)
                {
                    GALDANEX.WebService.SendException(Assembly.GetExecutingAssembly(), e, this, null);
                }
                finally
                {
                    this.Documento.Database.DisableUndoRecording(false);
                }
                // Properties are set up only after the block exists, and Hilera and EsEntrada are
                // assigned before the companions are built, because each companion receives this
                // well.
                InicializarGALDANEXPropiedades();
                this.Hilera = Hilera;
                this.EsEntrada = EsEntrada;
                Seleccion = new SeleccionClass(this);
                EtiquetaDeIdentificacion = new EtiquetaDeIdentificacionClass(this);
                EtiquetaDePropiedades = new EtiquetaDePropiedadesClass(this);
            }

            /// <summary>
            /// Wraps a well block that is already in the drawing. It reapplies the system layer and
            /// well style, but unlike the other constructor it leaves undo recording on and does
            /// not set Hilera or EsEntrada.
            /// </summary>
            internal Pozo(SistemaDeRegulacion SistemaDeRegulacion, ObjectId ObjectId) : base(SistemaDeRegulacion.Documento)
            {
                this.Documento = SistemaDeRegulacion.Documento;
                this.SistemaDeRegulacion = SistemaDeRegulacion;
                try
                {
                    using (Transaction transaccion = this.Documento.Database.TransactionManager.StartTransaction())
                    {
                        // The block is opened for write because the layer and style are changed on
                        // it here.
                        BlockReference = transaccion.GetObject(ObjectId, OpenMode.ForWrite) as BlockReference;
                        BlockReference.Layer = SistemaDeRegulacion.Capa.Nombre;
                        SistemaDeRegulacion.EstiloDePozos.Aplicar(BlockReference);
                        transaccion.Commit();
                    }
                }
                catch (Autodesk.AutoCAD.Runtime.Exception e)
                {
                    GALDANEX.WebService.SendException(Assembly.GetExecutingAssembly(), e, this, null);
                }
                InicializarGALDANEXPropiedades();
                Seleccion = new SeleccionClass(this);
                EtiquetaDeIdentificacion = new EtiquetaDeIdentificacionClass(this);
                EtiquetaDePropiedades = new EtiquetaDePropiedadesClass(this);
            }

            /// <summary>
            /// Re-syncs the block with the system and then refreshes the companions.
            /// ConservarCambiosDeUsuario keeps user edits to the style, and AjustarAlMovimiento is
            /// passed to both labels.
            /// </summary>
            internal void Actualizar(bool ConservarCambiosDeUsuario = true, bool AjustarAlMovimiento = false)
            {
                this.Documento.Database.DisableUndoRecording(true);
                try
                {
                    using (Transaction transaccion = this.Documento.Database.TransactionManager.StartTransaction())
                    {
                        BlockTable tablaDeBloques = transaccion.GetObject(this.Documento.Database.BlockTableId, OpenMode.ForRead) as BlockTable;
                        BlockTableRecord espacioModelo = transaccion.GetObject(tablaDeBloques[BlockTableRecord.ModelSpace], OpenMode.ForWrite) as BlockTableRecord;
                        // The field is replaced by the copy opened in this transaction, so the
                        // later property writes act on a writable object.
                        BlockReference = transaccion.GetObject(BlockReference.ObjectId, OpenMode.ForWrite) as BlockReference;
                        // The previous definition is kept so that a change of block (for example,
                        // an inlet trunk that grows from 0.6 to 0.8 and switches the well to the
                        // 30in block) can force the style to be reapplied.
                        ObjectId bloqueAnterior = BlockReference.BlockTableRecord;
                        BlockReference.BlockTableRecord = EsEntrada
                            ? this.SistemaDeRegulacion.DiametroDeTroncalDeEntrada >= 0.762 ? tablaDeBloques["GALDANEXPozo30in"] : tablaDeBloques["GALDANEXPozo"]
                            : tablaDeBloques["GALDANEXPozo"];
                        BlockReference.Layer = this.SistemaDeRegulacion.Capa.Nombre;
                        // While the system layer is off, the style is not touched at all; only the
                        // block definition and the layer are updated.
                        if (this.SistemaDeRegulacion.Capa.Encendida)
                        {
                            if (ConservarCambiosDeUsuario)
                            {
                                // The style is reapplied when the block has no user changes or
                                // when its definition just changed; a user-edited block whose
                                // definition stayed the same keeps its edits.
                                if (!this.SistemaDeRegulacion.EstiloDePozos.TieneCambiosDeUsuario(BlockReference) || bloqueAnterior != BlockReference.BlockTableRecord)
                                    this.SistemaDeRegulacion.EstiloDePozos.Aplicar(BlockReference);
                            }
                            else
                                this.SistemaDeRegulacion.EstiloDePozos.Aplicar(BlockReference);
                        }
                        transaccion.Commit();
                    }
                }
                catch (Autodesk.AutoCAD.Runtime.Exception e)
                {
                    GALDANEX.WebService.SendException(Assembly.GetExecutingAssembly(), e, this, null);
                }
                finally
                {
                    this.Documento.Database.DisableUndoRecording(false);
                }
                // Companions are refreshed after the commit and outside the undo-disabled section,
                // so they see the final block state.
                Seleccion.Actualizar();
                EtiquetaDeIdentificacion.Actualizar(ConservarCambiosDeUsuario, AjustarAlMovimiento);
                EtiquetaDePropiedades.Actualizar(ConservarCambiosDeUsuario, AjustarAlMovimiento);
            }

            /// <summary>
            /// Erases the block with erase protection lifted, then erases the selection marker and
            /// both labels, and returns this well for chaining.
            /// </summary>
            internal Pozo Borrar()
            {
                this.Documento.Database.DisableUndoRecording(true);
                // Erase protection is turned off just for this erase and turned back on in the
                // finally block, even if the erase fails.
                this.Documento.EraseProtection.Disable();
                try
                {
                    using (Transaction transaccion = this.Documento.Database.TransactionManager.StartTransaction())
                    {
                        transaccion.GetObject(BlockReference.ObjectId, OpenMode.ForWrite).Erase(true);
                        transaccion.Commit();
                    }
                }
                catch (Autodesk.AutoCAD.Runtime.Exception e)
                {
                    GALDANEX.WebService.SendException(Assembly.GetExecutingAssembly(), e, this, null);
                }
                finally
                {
                    this.Documento.EraseProtection.Enable();
                    this.Documento.Database.DisableUndoRecording(false);
                }
                Seleccion.Borrar();
                EtiquetaDeIdentificacion.Borrar();
                EtiquetaDePropiedades.Borrar();
                return this;
            }

            /// <summary>
            /// True when the id is the block, the identification label, or any entity of the
            /// property label; selection marker entities do not match.
            /// </summary>
            internal bool Contiene(ObjectId ObjectId)
            {
                return BlockReference.ObjectId.Equals(ObjectId)
                    || EtiquetaDeIdentificacion.ObjectId.Equals(ObjectId)
                    || EtiquetaDePropiedades.Contiene(ObjectId);
            }

            /// <summary>
            /// Shows the selection marker and returns the same well, so callers can chain the call.
            /// </summary>
            internal Pozo Seleccionar()
            {
                Seleccion.Mostrar();
                return this;
            }

            internal Pozo Deseleccionar()
            {
                Seleccion.Ocultar();
                return this;
            }

            /// <summary>
            /// Moves the block to the X and Y of Posicion and sets Z to 0, then runs Actualizar
            /// with AjustarAlMovimiento set so the labels follow the move.
            /// </summary>
            internal void Mover(Point3d Posicion)
            {
                this.Documento.Database.DisableUndoRecording(true);
                try
                {
                    using (Transaction transaccion = this.Documento.Database.TransactionManager.StartTransaction())
                    {
                        BlockReference = transaccion.GetObject(BlockReference.ObjectId, OpenMode.ForWrite) as BlockReference;
                        BlockReference.Position = new Point3d(Posicion.X, Posicion.Y, 0d);
                        transaccion.Commit();
                    }
                }
                catch (Autodesk.AutoCAD.Runtime.Exception e)
                {
                    GALDANEX.WebService.SendException(Assembly.GetExecutingAssembly(), e, this, null);
                }
                finally
                {
                    this.Documento.Database.DisableUndoRecording(false);
                }
                // Called outside the undo-disabled block, because Actualizar turns undo recording
                // off and back on by itself.
                Actualizar(true, true);
            }

            /// <summary>
            /// Entry point of the well geometry command. The cursor is centered on the primary
            /// screen, then keyword prompts lead to one of five actions, and a cancel at any prompt
            /// ends the command.
            /// </summary>
            internal static void ModificarGeometriaPozos(Documento Documento)
            {
                System.Windows.Forms.Cursor.Position = new System.Drawing.Point(Screen.PrimaryScreen.Bounds.Width / 2, Screen.PrimaryScreen.Bounds.Height / 2);
                PromptResult opcion = Documento.IndicaPalabra("¿Que deseas realizar?", new string[] { "Mover", "Rasante", "Unir", "Separar" }, "Mover");
                if (opcion.Status != PromptStatus.OK) return;
                switch (opcion.StringResult)
                {
                    case "Mover":
                        ModificarGeometriaPozosMover(Documento);
                        break;
                    case "Rasante":
                        opcion = Documento.IndicaPalabra("¿Que deseas realizar?", new string[] { "Indicar", "Calcular" }, "Indicar");
                        if (opcion.Status != PromptStatus.OK) return;
                        switch (opcion.StringResult)
                        {
                            case "Indicar":
                                ModificarGeometriaPozosIndicarRasante(Documento);
                                break;
                            case "Calcular":
                                ModificarGeometriaPozosCalcularRasante(Documento);
                                break;
                        }
                        break;
                    case "Unir":
                        opcion = Documento.IndicaPalabra("¿Que Pozo deseas unir?", new string[] { "Entrada", "Salida" }, "Entrada");
                        if (opcion.Status != PromptStatus.OK) return;
                        switch (opcion.StringResult)
                        {
                            case "Entrada":
                                ModificarGeometriaPozosUnirEntrada(Documento);
                                break;
                            case "Salida":
                                ModificarGeometriaPozosUnirSalida(Documento);
                                break;
                        }
                        break;
                    case "Separar":
                        ModificarGeometriaPozosSeparar(Documento);
                        break;
                }
            }

            /// <summary>
            /// Moves a well from its current cap slot to the top or bottom slot of a cap in the
            /// same system, then rebuilds the trunks. A well linked to a network is refused, and
            /// the well is deselected on every exit.
            /// </summary>
            internal static void ModificarGeometriaPozosMover(Documento Documento)
            {
                var seleccionPozo = Documento.SeleccionaSistemaDeRegulacionPozo("Seleccione un Pozo del Sistema de Regulación:", "Debe seleccionar un Pozo del Sistema de regulación:", null, "");
                if (seleccionPozo.Item1 == null) return;
                Pozo pozo = seleccionPozo.Item1;
                if (pozo.TienePozoDeVisita)
                {
                    MyMessageBox.Show("Red", "No es posible Mover un Pozo con una conexión a una Red.", MyMessageBoxIcon.Warning);
                    return;
                }
                SistemaDeRegulacion sistema = pozo.SistemaDeRegulacion;
                Hilera hileraActual = pozo.Hilera;
                pozo.Seleccionar();
                var seleccionTapa = Documento.SeleccionaSistemaDeRegulacionTapa("Seleccione una Tapa del Sistema de Regulación:", "Debe seleccionar una Tapa del Sistema de regulación:", null, "");
                if (seleccionTapa.Item1 == null)
                {
                    pozo.Deseleccionar();
                    return;
                }
                Hilera hileraDestino = seleccionTapa.Item1;
                // Both rows must belong to the same system object; otherwise nothing changes.
                if (hileraActual.SistemaDeRegulacion != hileraDestino.SistemaDeRegulacion)
                {
                    pozo.Deseleccionar();
                    MyMessageBox.Show("Sistema de Regulación", "No es posible Mover un Pozo a otro Sistema de Regulación.", MyMessageBoxIcon.Warning);
                    return;
                }
                BlockReference tapa = seleccionTapa.Item2;
                // Picking the row's top cap targets the top slot; any other cap of that row
                // targets the bottom slot.
                if (hileraDestino.TapaSuperior == tapa)
                {
                    if (hileraDestino.TienePozoSuperior)
                    {
                        pozo.Deseleccionar();
                        MyMessageBox.Show("Sistema de Regulación", "No es posible Mover un Pozo a esta Tapa porque ya tiene uno.", MyMessageBoxIcon.Warning);
                        return;
                    }
                    // A trunk well in the target slot blocks the move unless it is the well being
                    // moved.
                    if (hileraDestino.TienePozoTroncalSuperior && hileraDestino.PozoTroncalSuperior != pozo)
                    {
                        pozo.Deseleccionar();
                        MyMessageBox.Show("Sistema de Regulación", "No es posible Mover un Pozo a esta Tapa porque tiene Colector.", MyMessageBoxIcon.Warning);
                        return;
                    }
                    // The well is removed from its old slot before it is placed; if it is not the
                    // current row's top well, it is treated as the bottom one.
                    if (hileraActual.PozoSuperior == pozo)
                        hileraActual.PozoSuperior = null;
                    else
                        hileraActual.PozoInferior = null;
                    hileraDestino.ColocarPozoSuperior(pozo);
                }
                else
                {
                    if (hileraDestino.TienePozoInferior)
                    {
                        pozo.Deseleccionar();
                        MyMessageBox.Show("Sistema de Regulación", "No es posible Mover un Pozo a esta Tapa porque ya tiene uno.", MyMessageBoxIcon.Warning);
                        return;
                    }
                    if (hileraDestino.TienePozoTroncalInferior && hileraDestino.PozoTroncalInferior != pozo)
                    {
                        pozo.Deseleccionar();
                        MyMessageBox.Show("Sistema de Regulación", "No es posible Mover un Pozo a esta Tapa porque tiene Colector.", MyMessageBoxIcon.Warning);
                        return;
                    }
                    if (hileraActual.PozoSuperior == pozo)
                        hileraActual.PozoSuperior = null;
                    else
                        hileraActual.PozoInferior = null;
                    hileraDestino.ColocarPozoInferior(pozo);
                }
                pozo.Deseleccionar();
                // Trunks are recomputed for the whole system after the well changes slot.
                sistema.ActualizarTroncales(null, null);
            }

            /// <summary>
            /// Loops over wells: each picked well is highlighted and offered its current elevation
            /// as the default. Cancelling the well pick returns, and cancelling the number prompt
            /// hides the marker and leaves the loop.
            /// </summary>
            internal static void ModificarGeometriaPozosIndicarRasante(Documento Documento)
            {
                while (true)
                {
                    var seleccion = Documento.SeleccionaSistemaDeRegulacionPozo("Seleccione Pozo:", "Debe Seleccionar Pozo:", null, "");
                    if (seleccion.Item1 == null) return;
                    Pozo pozo = seleccion.Item1;
                    pozo.Seleccion.Mostrar();
                    PromptDoubleResult rasante = Documento.IndicaNumero("Indique la rasante:", pozo.Elevacion, true, null, "");
                    if (rasante.Status != PromptStatus.OK)
                    {
                        pozo.Seleccion.Ocultar();
                        break;
                    }
                    pozo.Elevacion = rasante.Value;
                    pozo.Seleccion.Ocultar();
                }
            }

            /// <summary>
            /// Sets well elevations from the user's 3D faces. For each face, the first three
            /// vertices make a triangle, and every well of the system whose center falls inside it
            /// takes the elevation computed on that triangle.
            /// </summary>
            internal static void ModificarGeometriaPozosCalcularRasante(Documento Documento)
            {
                var seleccion = Documento.SeleccionaSistemaDeRegulacion("Seleccione cualquier elemento del Sistema de Regulación:", "Debe seleccionar cualquier elemento del Sistema de regulación:", null, "");
                if (seleccion.Item1 == null) return;
                SistemaDeRegulacion sistema = seleccion.Item1;
                PromptSelectionResult seleccionCaras = Documento.SeleccionaFaces("Seleccione elementos 3DFace:");
                if (seleccionCaras.Status != PromptStatus.OK) return;
                SelectionSet caras = seleccionCaras.Value;
                ProgressMeter progreso = new ProgressMeter().Initialize("Calculado rasantes...", caras.Count);
                using (Transaction transaccion = Documento.Database.TransactionManager.StartTransaction())
                {
                    // When faces overlap, the face processed last sets the well's elevation. The
                    // progress meter ticks once per face, not once per well.
                    foreach (SelectedObject objeto in caras)
                    {
                        Face cara = transaccion.GetObject(objeto.ObjectId, OpenMode.ForRead) as Face;
                        Point3d vertice1 = cara.GetVertexAt(0);
                        Point3d vertice2 = cara.GetVertexAt(1);
                        Point3d vertice3 = cara.GetVertexAt(2);
                        foreach (Pozo pozo in sistema.Pozos.Values)
                        {
                            if (ZenviTo.Pozo.Triangulacion(pozo.Centro, vertice1, vertice2, vertice3))
                                pozo.Elevacion = Convert.ToDouble(ZenviTo.Pozo.CalcularElevacion(pozo.Centro, vertice1, vertice2, vertice3));
                        }
                        progreso.MeterProgress();
                    }
                    transaccion.Commit();
                }
                progreso.Stop();
            }

            /// <summary>
            /// Links the system's inlet well to a network well picked by the user. It requires that
            /// the system has segments, that the inlet is not already linked to a network well with
            /// segments, that the picked well has no regulation well yet, that the network matches
            /// any network the outlet uses, and that the network has flow direction turned on.
            /// </summary>
            internal static void ModificarGeometriaPozosUnirEntrada(Documento Documento)
            {
                var seleccion = Documento.SeleccionaSistemaDeRegulacion("Seleccione cualquier elemento del Sistema de Regulación:", "Debe seleccionar cualquier elemento del Sistema de regulación:", null, "");
                if (seleccion.Item1 == null) return;
                SistemaDeRegulacion sistema = seleccion.Item1;
                if (!sistema.TieneTramos)
                {
                    MyMessageBox.Show("Pozo", "Este Sistema de Regulación, no fue generado a través de un Tramo.", MyMessageBoxIcon.Warning);
                    return;
                }
                Pozo pozo = sistema.PozoDeEntrada;
                if (pozo.TienePozoDeVisita && pozo.PozoDeVisita.Tramos.Count > 0)
                {
                    MyMessageBox.Show("Pozo", "Ya tiene conexión con un Pozo de Visita.", MyMessageBoxIcon.Warning);
                    return;
                }
                pozo.Seleccionar();
                // The inlet well stays highlighted only while the user picks the network well, and
                // it is deselected on both the cancel and the success paths.
                var seleccionPozo = Documento.SeleccionaPozo("Seleccione un Pozo de Visita que entrara al Pozo del Sistema de Regulación:", "Debe seleccionar un Pozo de Visita:", null, "");
                if (seleccionPozo.Item1 == null)
                {
                    pozo.Deseleccionar();
                    return;
                }
                ZenviTo.Pozo pozoDeVisita = seleccionPozo.Item1;
                pozo.Deseleccionar();
                if (pozoDeVisita.TienePozoDeRegulacion)
                {
                    MyMessageBox.Show("Pozo", "Ya tiene conexión con un Pozo de Regulación.", MyMessageBoxIcon.Warning);
                    return;
                }
                Red red = pozoDeVisita.Red;
                if (sistema.PozoDeSalida.TienePozoDeVisita && sistema.PozoDeSalida.PozoDeVisita.Red != red)
                {
                    MyMessageBox.Show("Pozo", "No es posible conectar la Entrada a una Red diferente.", MyMessageBoxIcon.Warning);
                }
                else if (!red.UsarSentidoDeFlujo)
                {
                    MyMessageBox.Show("Pozo", "Es necesario indicar el Sentido de Flujo sobre la Red.", MyMessageBoxIcon.Warning);
                }
                else
                {
                    // An existing network well of the inlet is reused; otherwise the network
                    // creates one for it.
                    ZenviTo.Pozo pozoDeEntrada = pozo.TienePozoDeVisita ? pozo.PozoDeVisita : red.CrearPozo(pozo);
                    // The segment line runs from the picked well to the inlet, so flow goes into
                    // the system. Each end then records its own Tramo entry, whose second argument
                    // is that end and whose third is the far end.
                    Tramo tramo = red.CrearTramo(new Line(pozoDeVisita.Centro, pozoDeEntrada.Centro), pozoDeVisita, pozoDeEntrada);
                    pozoDeVisita.Tramos.Add(new Tramo(tramo, pozoDeVisita, pozoDeEntrada));
                    pozoDeEntrada.Tramos.Add(new Tramo(tramo, pozoDeEntrada, pozoDeVisita));
                    // The outlet also gets a network well if it lacks one, so both ends of the
                    // system are in the network before the update.
                    if (!sistema.PozoDeSalida.TienePozoDeVisita) red.CrearPozo(sistema.PozoDeSalida);
                    red.Actualizar(true, false);
                }
            }

            /// <summary>
            /// Mirror of the inlet link for the outlet well: the segment runs from the outlet's
            /// network well to the picked well, so flow leaves the system.
            /// </summary>
            internal static void ModificarGeometriaPozosUnirSalida(Documento Documento)
            {
                var seleccion = Documento.SeleccionaSistemaDeRegulacion("Seleccione cualquier elemento del Sistema de Regulación:", "Debe seleccionar cualquier elemento del Sistema de regulación:", null, "");
                if (seleccion.Item1 == null) return;
                SistemaDeRegulacion sistema = seleccion.Item1;
                if (!sistema.TieneTramos)
                {
                    MyMessageBox.Show("Pozo", "Este Sistema de Regulación, no fue generado a través de un Tramo.", MyMessageBoxIcon.Warning);
                    return;
                }
                Pozo pozo = sistema.PozoDeSalida;
                if (pozo.TienePozoDeVisita && pozo.PozoDeVisita.Tramos.Count > 0)
                {
                    MyMessageBox.Show("Pozo", "Ya tiene conexión con un Pozo de Visita.", MyMessageBoxIcon.Warning);
                    return;
                }
                pozo.Seleccionar();
                var seleccionPozo = Documento.SeleccionaPozo("Seleccione un Pozo de Visita que saldra del Sistema de Regulación:", "Debe seleccionar un Pozo de Visita:", null, "");
                if (seleccionPozo.Item1 == null)
                {
                    pozo.Deseleccionar();
                    return;
                }
                ZenviTo.Pozo pozoDeVisita = seleccionPozo.Item1;
                pozo.Deseleccionar();
                if (pozoDeVisita.TienePozoDeRegulacion)
                {
                    MyMessageBox.Show("Pozo", "Ya tiene conexión con un Pozo de Regulación.", MyMessageBoxIcon.Warning);
                    return;
                }
                Red red = pozoDeVisita.Red;
                if (sistema.PozoDeEntrada.TienePozoDeVisita && sistema.PozoDeEntrada.PozoDeVisita.Red != red)
                {
                    MyMessageBox.Show("Red", "No es posible conectar la Salida a una Red diferente.", MyMessageBoxIcon.Warning);
                }
                else if (!red.UsarSentidoDeFlujo)
                {
                    MyMessageBox.Show("Red", "Es necesario indicar el Sentido de Flujo sobre la Red.", MyMessageBoxIcon.Warning);
                }
                else
                {
                    // An existing network well of the outlet is reused; otherwise the network
                    // creates one for it.
                    ZenviTo.Pozo pozoDeSalida = pozo.TienePozoDeVisita ? pozo.PozoDeVisita : red.CrearPozo(pozo);
                    Tramo tramo = red.CrearTramo(new Line(pozoDeSalida.Centro, pozoDeVisita.Centro), pozoDeSalida, pozoDeVisita);
                    pozoDeSalida.Tramos.Add(new Tramo(tramo, pozoDeSalida, pozoDeVisita));
                    pozoDeVisita.Tramos.Add(new Tramo(tramo, pozoDeVisita, pozoDeSalida));
                    // The inlet also gets a network well if it lacks one, so both ends of the
                    // system are in the network before the update.
                    if (!sistema.PozoDeEntrada.TienePozoDeVisita) red.CrearPozo(sistema.PozoDeEntrada);
                    red.Actualizar(true, false);
                }
            }

            /// <summary>
            /// Detaches each end of the system from its network well. The network is read before
            /// detaching, from the inlet if it is linked and otherwise from the outlet, and it is
            /// updated once at the end.
            /// </summary>
            internal static void ModificarGeometriaPozosSeparar(Documento Documento)
            {
                var seleccion = Documento.SeleccionaSistemaDeRegulacion("Seleccione cualquier elemento del Sistema de Regulación:", "Debe seleccionar cualquier elemento del Sistema de regulación:", null, "");
                if (seleccion.Item1 == null) return;
                SistemaDeRegulacion sistema = seleccion.Item1;
                if (!sistema.PozoDeEntrada.TienePozoDeVisita && !sistema.PozoDeSalida.TienePozoDeVisita)
                {
                    MyMessageBox.Show("Sistema de Regulación", "Los Pozos no tiene conexión con Pozos de Visita.", MyMessageBoxIcon.Warning);
                    return;
                }
                Red red = sistema.PozoDeEntrada.TienePozoDeVisita ? sistema.PozoDeEntrada.PozoDeVisita.Red : sistema.PozoDeSalida.PozoDeVisita.Red;
                if (sistema.PozoDeEntrada.TienePozoDeVisita) ModificarGeometriaPozosSeparar(sistema.PozoDeEntrada);
                if (sistema.PozoDeSalida.TienePozoDeVisita) ModificarGeometriaPozosSeparar(sistema.PozoDeSalida);
                red.Actualizar(true, false);
            }

            /// <summary>
            /// Removes one well's network link. It drops the neighbors' segment entries that point
            /// back to the network well, deletes the shared segments and the network well, and
            /// deletes any neighbor left with no segments.
            /// </summary>
            private static void ModificarGeometriaPozosSeparar(Pozo Pozo)
            {
                ZenviTo.Pozo pozoDeVisita = Pozo.PozoDeVisita;
                // The reference is cleared first, but the network well is kept in a local so its
                // segments and network are still reachable.
                Pozo.PozoDeVisita = null;
                Red Red = pozoDeVisita.Red;
                List<ZenviTo.Pozo> PozosAdyacentes = new List<ZenviTo.Pozo>();
                // Neighbors are gathered before any removal, because the steps below change the
                // segment lists.
                pozoDeVisita.Tramos.ForEach(T => PozosAdyacentes.Add(T.PozoFinal));
                foreach (ZenviTo.Pozo adyacente in PozosAdyacentes)
                {
                    // Drops each neighbor entry whose far end is the network well being removed.
                    for (int i = 0; i < adyacente.Tramos.Count; i++)
                    {
                        if (adyacente.Tramos[i].PozoFinal == pozoDeVisita) adyacente.Tramos.Remove(adyacente.Tramos[i]);
                    }
                }
                // Each underlying segment object is deleted once, through the network well's own
                // entries.
                pozoDeVisita.Tramos.ForEach(T => Red.BorrarTramo(T.TramoBase));
                Red.BorrarPozo(pozoDeVisita);
                foreach (ZenviTo.Pozo adyacente in PozosAdyacentes)
                {
                    // A neighbor with no segments left would stand alone, so it is deleted as
                    // well.
                    if (adyacente.Tramos.Count == 0) Red.BorrarPozo(adyacente);
                }
                // Arrastre and Profundidad go back to 0 before the refresh, because they no longer
                // apply once the link is gone.
                Pozo.Arrastre = 0d;
                Pozo.Profundidad = 0d;
                Pozo.Actualizar(true, false);
            }

            internal partial class EtiquetaDeIdentificacionClass : GALDANEXObjeto
            {
                /// <summary>
                /// The label text object; its ObjectId is used to reopen it whenever the text
                /// changes.
                /// </summary>
                private MText MText;
                internal readonly Pozo Pozo;
                /// <summary>
                /// Type tag string that identifies this label kind among the GALDANEX objects.
                /// </summary>
                internal const string HTPDUTipo = "ZenviToSistemaDeRegulacionHileraPozoEtiquetaDeIdentificacion";

                internal override string GALDANEXTipo
                {
                    get => HTPDUTipo;
                }

                /// <summary>
                /// Links the label to its well through the well's handle.
                /// </summary>
                internal override string HandlePadre
                {
                    get => this.Pozo.Handle;
                }

                /// <summary>
                /// Exposes the MText as the label's database object.
                /// </summary>
                internal override DBObject DBObject
                {
                    get => MText;
                }

                /// <summary>
                /// Write-only. It writes the id followed by " - E" for an inlet or " - S" for an
                /// outlet, so "P3" on an inlet shows "P3 - E"; an empty id shows only the letter.
                /// </summary>
                internal string Id
                {
                    set
                    {
                        using (Transaction transaccion = Documento.Database.TransactionManager.StartTransaction())
                        {
                            MText = transaccion.GetObject(MText.ObjectId, OpenMode.ForWrite) as MText;
                            if (value.Length > 0)
                                MText.Contents = value + " - " + (this.Pozo.EsEntrada ? "E" : "S");
                            else
                                MText.Contents = this.Pozo.EsEntrada ? "E" : "S";
                            // A graphics flush is queued so the new text is drawn once the
                            // transaction commits.
                            Documento.Database.TransactionManager.QueueForGraphicsFlush();
                            transaccion.Commit();
                        }
                    }
                }

                /// <summary>
                /// Reads the location from the MText held in the field, without opening a
                /// transaction.
                /// </summary>
                internal Point3d Location
                {
                    get => MText.Location;
                }
            }
        }
    }
}
