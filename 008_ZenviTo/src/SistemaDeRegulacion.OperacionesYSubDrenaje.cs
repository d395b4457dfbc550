/*
 * Manages a regulation system's drawing objects in AutoCAD and the user commands that act on them,
 * plus its sub-drain and part of its row type. Wells and rows are kept in handle-keyed
 * dictionaries, and each create method rewrites an underscore-joined handle list in
 * GALDANEXPropiedades; the Recuperar methods read that list back to rebuild the dictionaries when
 * a drawing is reopened. Each static command first asks the user to pick any element of a system,
 * returns quietly if nothing is chosen, and then opens a dialog, toggles the drain or deletes.
 * Drawing changes run in their own transaction with undo recording off, and the finally block
 * always turns it back on.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Forms;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.GraphicsInterface;
using BraroMex;
using Line = Autodesk.AutoCAD.DatabaseServices.Line;
using Polyline = Autodesk.AutoCAD.DatabaseServices.Polyline;
using Region = Autodesk.AutoCAD.DatabaseServices.Region;
using TextBox = System.Windows.Controls.TextBox;
using Viewport = Autodesk.AutoCAD.DatabaseServices.Viewport;

namespace ZenviTo
{
    internal partial class SistemaDeRegulacion : BraroMex.GALDANEXObjeto
    {
        /// <summary>
        /// Holds five drain diameters in the same order as the five trench values below, so the two
        /// lists line up by position; for example, index 2 pairs 8 with 30.35.
        /// </summary>
        internal static readonly List<double> DiametrosDeDren = new List<double>() { 4, 6, 8, 10, 12 };
        internal static readonly List<double> DiametrosDeZanjaDeDren = new List<double>() { 28.14, 28.14, 30.35, 34.06, 36.35 };


        /// <summary>
        /// Runs the redesign first and then refreshes the geometry palette if one exists, so the
        /// refresh comes after the recalculation.
        /// </summary>
        internal void ActualizarDiseño()
        {
            MotorParaCalculoDeRegulacion.ReDiseño(this);
            if (FormularioParaSistemaDeRegulacionModificacionDeGeometria != null)
                FormularioParaSistemaDeRegulacionModificacionDeGeometria.ActualizarInformacion();
        }
        /// <summary>
        /// Erases the system's text entity and then every owned member: rows, wells, drain, layer
        /// and all styles. It returns the same instance so the caller can keep using it in one
        /// expression.
        /// </summary>
        internal SistemaDeRegulacion Borrar()
        {
            #region Borrado
            // Undo recording and erase protection are switched off only for this erase, and the
            // finally block switches both back on even when the erase throws.
            Documento.Database.DisableUndoRecording(true);
            Documento.EraseProtection.Disable();
            try
            {
                using (Transaction Transaccion = Documento.Database.TransactionManager.StartTransaction())
                {
                    Transaccion.GetObject(DBText.ObjectId, OpenMode.ForWrite).Erase(true);
                    Transaccion.Commit();
                }
            }
            catch (Autodesk.AutoCAD.Runtime.Exception e)
            {
                // Only AutoCAD runtime exceptions are caught and reported here; any other
                // exception still runs the finally block and then propagates.
                GALDANEX.WebService.SendException(System.Reflection.Assembly.GetExecutingAssembly(), e, this, null);
            }
            finally
            {
                Documento.Database.DisableUndoRecording(false);
                Documento.EraseProtection.Enable();
            }
            #endregion
            #region Miembros
            // ToList takes a snapshot first, so the loop never enumerates the dictionary while a
            // member's Borrar runs.
            Hileras.Values.ToList().ForEach(H => H.Borrar());
            Pozos.Values.ToList().ForEach(P => P.Borrar());
            Dren.Borrar();
            Capa.Borrar();
            EstiloDeArea.Borrar();
            EstiloDeColector.Borrar();
            EstiloDeTapas.Borrar();
            EstiloDeCamaras.Borrar();
            EstiloDeDren.Borrar();
            EstiloDePozos.Borrar();
            EstiloDePozosEtiquetas.Borrar();
            EstiloDePozosNumeracion.Borrar();
            EstiloDeTextoDePozosEtiquetas.Borrar();
            EstiloDeTextoDePozosNumeracion.Borrar();
            #endregion
            // The palette is removed last, after all drawing objects are gone.
            if (FormularioParaSistemaDeRegulacionModificacionDeGeometria != null)
                Documento.PaletteSet.Remove(FormularioParaSistemaDeRegulacionModificacionDeGeometria);
            return this;
        }
        /// <summary>
        /// Tests rows first, then wells, then the drain, stopping at the first match. Only Dren is
        /// checked for null, so Hileras and Pozos must already be set.
        /// </summary>
        internal bool Contiene(ObjectId ObjectId) => Hileras.Values.ToList().Exists(H => H.Contiene(ObjectId)) || Pozos.Values.ToList().Exists(P => P.Contiene(ObjectId)) || (Dren != null && Dren.Contiene(ObjectId));

        internal Pozo CrearPozo(Hilera Hilera, Point3d Centro, bool EsEntrada = false)
        {
            Pozo Pozo = new Pozo(this, Hilera, Centro, EsEntrada);
            // Wells are keyed by handle. The handle list is saved in GALDANEXPropiedades so
            // RecuperarPozos can rebuild the dictionary when the drawing is reopened.
            Pozos.Add(Pozo.Handle, Pozo);
            GALDANEXPropiedades["Pozos"] = string.Join("_", Pozos.Values.Select(P => P.Handle));
            return Pozo;
        }
        internal void RecuperarPozos()
        {
            // Wraps the saved string in a one-element array so an empty property (no wells) skips
            // the split completely.
            string[] Pozos = new string[] { GALDANEXPropiedades["Pozos"] };
            if (Pozos[0].Length > 0)
            {
                // For example, "1200_1305" splits into two tokens. Each token becomes a dictionary
                // key only if it parses as a long, resolves to an object in this database and is
                // not erased; any other token is skipped silently.
                Pozos = Pozos[0].Split('_');
                foreach (string Pozo in Pozos)
                {
                    if (long.TryParse(Pozo, out long _Handle))
                    {
                        if (Documento.Database.TryGetObjectId(new Handle(_Handle), out ObjectId Id))
                        {
                            if (!Id.IsErased)
                                this.Pozos.Add(Pozo, new Pozo(this, Id));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Each of the three overloads builds the row through a different Hilera constructor, adds
        /// it under its handle and rewrites the saved handle list from the dictionary's current
        /// order.
        /// </summary>
        internal Hilera CrearHilera(double Ancho, int NoDeCamaras)
        {
            Hilera Hilera = new Hilera(this, Ancho, NoDeCamaras);
            Hileras.Add(Hilera.Handle, Hilera);
            GALDANEXPropiedades["Hileras"] = string.Join("_", Hileras.Values.Select(H => H.Handle));
            return Hilera;
        }
        internal Hilera CrearHilera(double X1, double X2, int NoDeHilera, int NoDeCamaras, bool UltimaHilera = false)
        {
            Hilera Hilera = new Hilera(this, X1, X2, NoDeHilera, NoDeCamaras, UltimaHilera);
            Hileras.Add(Hilera.Handle, Hilera);
            GALDANEXPropiedades["Hileras"] = string.Join("_", Hileras.Values.Select(H => H.Handle));
            return Hilera;
        }
        /// <summary>
        /// With AlInicio the row is put first through Insert, which returns a dictionary that
        /// replaces Hileras. The saved list then starts with this handle, so RecuperarHileras adds
        /// it back first.
        /// </summary>
        internal Hilera CrearHilera(double X1, double X2, double Y, int NoDeCamaras, bool AlInicio = false)
        {
            Hilera Hilera = new Hilera(this, X1, X2, Y, NoDeCamaras);
            if (AlInicio)
                Hileras = Hileras.Insert(0, Hilera.Handle, Hilera);
            else
                Hileras.Add(Hilera.Handle, Hilera);
            GALDANEXPropiedades["Hileras"] = string.Join("_", Hileras.Values.Select(H => H.Handle));
            return Hilera;
        }
        /// <summary>
        /// Borrar erases the row and returns it, which gives the handle to remove; the saved list
        /// is then rebuilt without it.
        /// </summary>
        internal void BorrarHilera(Hilera Hilera)
        {
            Hileras.RemoveIfExists(Hilera.Borrar().Handle);
            GALDANEXPropiedades["Hileras"] = string.Join("_", Hileras.Values.Select(H => H.Handle));
        }
        /// <summary>
        /// Mirrors RecuperarPozos: an empty property adds nothing, and tokens that do not parse, do
        /// not resolve or point to erased objects are skipped.
        /// </summary>
        internal void RecuperarHileras()
        {
            string[] Hileras = new string[] { GALDANEXPropiedades["Hileras"] };
            if (Hileras[0].Length > 0)
            {
                Hileras = Hileras[0].Split('_');
                foreach (string Hilera in Hileras)
                {
                    if (long.TryParse(Hilera, out long _Handle))
                    {
                        if (Documento.Database.TryGetObjectId(new Handle(_Handle), out ObjectId Id))
                        {
                            if (!Id.IsErased)
                                this.Hileras.Add(Hilera, new Hilera(this, Id));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Refreshes the form before showing it, then activates it in the palette set and floats
        /// the set at screen point (50, 200). Unlike ActualizarDiseño, this method does not check
        /// the form for null.
        /// </summary>
        internal void ModificarGeometria()
        {
            FormularioParaSistemaDeRegulacionModificacionDeGeometria.ActualizarInformacion();
            Documento.PaletteSet.Activate(FormularioParaSistemaDeRegulacionModificacionDeGeometria);
            Documento.PaletteSet.Visible = true;
            Documento.PaletteSet.FloatControl(new System.Windows.Point(50, 200));
        }

        /// <summary>
        /// Construction changes are blocked when the inlet or outlet well already has a manhole of
        /// a network. The chambers are rebuilt only when the dialog closes with OK.
        /// </summary>
        internal static void CaracteristicasConstructivas(Documento Documento)
        {
            var Resultado = Documento.SeleccionaSistemaDeRegulacion("Seleccione cualquier elemento del Sistema de Regulación:", "Debe seleccionar cualquier elemento del Sistema de regulación:");
            if (Resultado.Item1 == null) return;
            SistemaDeRegulacion SistemaDeRegulacion = Resultado.Item1;
            if (SistemaDeRegulacion.PozoDeEntrada.TienePozoDeVisita || SistemaDeRegulacion.PozoDeSalida.TienePozoDeVisita)
            {
                BraroMex.MyMessageBox.Show("Sistema de Regulación", "No es posible modificar un Sistema de Regulación, ya conectado a una Red.", BraroMex.MyMessageBoxIcon.Warning);
                return;
            }
            FormularioParaSistemaDeRegulacionCaracteristicasConstructivas Formulario = new FormularioParaSistemaDeRegulacionCaracteristicasConstructivas(SistemaDeRegulacion);
            if (Formulario.ShowDialog() != DialogResult.OK) return;
            SistemaDeRegulacion.ActualizarCamaras();
        }
        internal static void ModificarGeometria(Documento Documento)
        {
            var Resultado = Documento.SeleccionaSistemaDeRegulacion("Seleccione cualquier elemento del Sistema de Regulación:", "Debe seleccionar cualquier elemento del Sistema de regulación:");
            if (Resultado.Item1 == null) return;
            SistemaDeRegulacion SistemaDeRegulacion = Resultado.Item1;
            SistemaDeRegulacion.ModificarGeometria();
        }
        internal static void ModificarGeometriaPozos(Documento Documento) => Pozo.ModificarGeometriaPozos(Documento);
        internal static void ModificarGeometriaConexion(Documento Documento) => Hilera.ModificarGeometriaConexion(Documento);
        internal static void ModificarGeometriaAgregarHilera(Documento Documento) => Hilera.ModificarGeometriaAgregarHilera(Documento);
        internal static void ModificarGeometriaEliminarHilera(Documento Documento) => Hilera.ModificarGeometriaEliminarHilera(Documento);
        internal static void ModificarGeometriaAgregarCamara(Documento Documento) => Hilera.ModificarGeometriaAgregarCamara(Documento);
        internal static void ModificarGeometriaEliminarCamara(Documento Documento) => Hilera.ModificarGeometriaEliminarCamara(Documento);
        /// <summary>
        /// Writes a fixed text to the document.
        /// </summary>
        internal static void ModificarGeometriaTapas(Documento Documento)
        {
            Documento.Mensaje("LALALALA");
        }
        internal static void ModificarGeometriaDren(Documento Documento) => SubDrenaje.ModificarGeometriaDren(Documento);


        /// <summary>
        /// The Excel report is built on the calling thread. The upload then runs on a new thread
        /// that is started and not awaited, so the command returns before the upload finishes.
        /// </summary>
        internal static void GenerarReporte(Documento Documento)
        {
            var Resultado = Documento.SeleccionaSistemaDeRegulacion("Seleccione cualquier elemento del Sistema de Regulación:", "Debe seleccionar cualquier elemento del Sistema de regulación:");
            if (Resultado.Item1 == null) return;
            SistemaDeRegulacion SistemaDeRegulacion = Resultado.Item1;
            GeneradorDeReportesEnExcel.ReporteSistemaDeRegulacion(SistemaDeRegulacion);
            new System.Threading.Thread(() =>
            {
                ApiService.SubirProyecto(SistemaDeRegulacion);
            }).Start();
        }
        /// <summary>
        /// On OK, the form's ConservarCambiosDeUsuario flag decides whether user changes survive
        /// the update, and Regen redraws the drawing afterwards.
        /// </summary>
        internal static void Configurar(Documento Documento)
        {
            var Resultado = Documento.SeleccionaSistemaDeRegulacion("Seleccione cualquier elemento del Sistema de Regulación:", "Debe seleccionar cualquier elemento del Sistema de regulación:");
            if (Resultado.Item1 == null) return;
            SistemaDeRegulacion SistemaDeRegulacion = Resultado.Item1;
            FormularioParaDiseñoDeSistemaDeRegulacion Formulario = new FormularioParaDiseñoDeSistemaDeRegulacion(Documento);
            if (Formulario.Modificar(SistemaDeRegulacion).ShowDialog() != DialogResult.OK) return;
            SistemaDeRegulacion.Actualizar(Formulario.ConservarCambiosDeUsuario);
            Documento.Regen();
        }
        /// <summary>
        /// Deletion is refused while either end well is connected. The message names the inlet's
        /// network if the inlet is connected, and otherwise the outlet's network.
        /// </summary>
        internal static void Eliminar(Documento Documento)
        {
            var Resultado = Documento.SeleccionaSistemaDeRegulacion("Seleccione cualquier elemento del Sistema de Regulación:", "Debe seleccionar cualquier elemento del Sistema de regulación:");
            if (Resultado.Item1 == null) return;
            SistemaDeRegulacion SistemaDeRegulacion = Resultado.Item1;
            if (SistemaDeRegulacion.PozoDeEntrada.TienePozoDeVisita || SistemaDeRegulacion.PozoDeSalida.TienePozoDeVisita)
            {
                Red Red = SistemaDeRegulacion.PozoDeEntrada.TienePozoDeVisita ? SistemaDeRegulacion.PozoDeEntrada.PozoDeVisita.Red : SistemaDeRegulacion.PozoDeSalida.PozoDeVisita.Red;
                BraroMex.MyMessageBox.Show("Sistema de Regulación", "Es necesario eliminar las conexiones con la Red [" + Red.Sufijo + "].", BraroMex.MyMessageBoxIcon.Error);
                return;
            }
            // Only an explicit Yes goes on to delete; No or closing the box leaves the system
            // unchanged.
            if (BraroMex.MyMessageBox.Show("Sistema de Regulación", "¿Realmente desea eliminar el Sistema de Regulacion [" + SistemaDeRegulacion.Sufijo + "]?", BraroMex.MyMessageBoxIcon.Question, BraroMex.MyMessageBoxButtons.YesNo) != DialogResult.Yes) return;
            Documento.BorrarSistemaDeRegulacion(SistemaDeRegulacion);
        }


        /// <summary>
        /// Represents the sub-drain as one model-space polyline owned by a regulation system. It is
        /// found again through the system's "Dren" property, which holds the polyline's handle.
        /// </summary>
        internal class SubDrenaje : BraroMex.GALDANEXObjeto
        {
            internal override string GALDANEXTipo { get => HTPDUTipo; }
            internal override string HandlePadre { get => SistemaDeRegulacion.Handle; }
            internal override DBObject DBObject { get => Polyline; }


            /// <summary>
            /// Actualizar replaces this reference with the object it opens for write in each
            /// update.
            /// </summary>
            internal Polyline Polyline;
            internal readonly SistemaDeRegulacion SistemaDeRegulacion;


            internal const string HTPDUTipo = "ZenviToSistemaDeRegulacionDren";
            /// <summary>
            /// Reattaches to the saved polyline when the "Dren" handle parses, resolves and is not
            /// erased. Otherwise it draws a new one and saves its handle in that property.
            /// </summary>
            internal SubDrenaje(SistemaDeRegulacion SistemaDeRegulacion) : base(SistemaDeRegulacion.Documento)
            {
                this.SistemaDeRegulacion = SistemaDeRegulacion;
                #region Antecedentes
                Documento.Database.DisableUndoRecording(true);
                try
                {
                    using (Transaction Transaccion = Documento.Database.TransactionManager.StartTransaction())
                    {
                        BlockTable BlockTable = Transaccion.GetObject(Documento.Database.BlockTableId, OpenMode.ForRead) as BlockTable;
                        // Model space is opened for write in both branches, but an entity is
                        // appended only in the new-polyline branch.
                        BlockTableRecord MSpace = Transaccion.GetObject(BlockTable[BlockTableRecord.ModelSpace], OpenMode.ForWrite) as BlockTableRecord;
                        if (
                            long.TryParse(SistemaDeRegulacion.GALDANEXPropiedades["Dren"], out long _Handle)
                            && Documento.Database.TryGetObjectId(new Handle(_Handle), out ObjectId Id)
                            && !Id.IsErased
                            )
                        {
                            Polyline = Transaccion.GetObject(Id, OpenMode.ForWrite) as Polyline;
                            Polyline.Layer = SistemaDeRegulacion.Capa.Nombre;
                        }
                        else
                        {
                            Polyline = new Polyline();
                            Polyline.Layer = SistemaDeRegulacion.Capa.Nombre;
                            SistemaDeRegulacion.EstiloDeDren.Aplicar(Polyline);
                            // Three vertices: the outlet well's center, then two points on a
                            // vertical line a cover length beyond each cover. For example,
                            // PuntoInferiorDerecha.X = 100, trench 28.14 and drain 4 put that line
                            // at x = 100 - 28.14 - 2 = 69.86.
                            Polyline.AddVertexRange(new Point2d[] {
                                new Point2d(SistemaDeRegulacion.PozoDeSalida.Centro.X, SistemaDeRegulacion.PozoDeSalida.Centro.Y),
                                new Point2d(SistemaDeRegulacion.PozoDeSalida.Hilera.PuntoInferiorDerecha.X - SistemaDeRegulacion.DiametroDeZanjaDeDren - SistemaDeRegulacion.DiametroDeDren / 2, SistemaDeRegulacion.PozoDeSalida.Hilera.TapaInferior.Position.Y - SistemaDeRegulacion.LongitudDeTapa),
                                new Point2d(SistemaDeRegulacion.PozoDeSalida.Hilera.PuntoInferiorDerecha.X - SistemaDeRegulacion.DiametroDeZanjaDeDren - SistemaDeRegulacion.DiametroDeDren / 2, SistemaDeRegulacion.PozoDeSalida.Hilera.TapaSuperior.Position.Y + SistemaDeRegulacion.LongitudDeTapa)
                            });
                            // A new drain is hidden while the drain is disabled; here the style's
                            // own visibility is not yet taken into account.
                            Polyline.Visible = SistemaDeRegulacion.DrenHabilitado;
                            MSpace.AppendEntity(Polyline);
                            Transaccion.AddNewlyCreatedDBObject(Polyline, true);
                            // The handle is stored only after AddNewlyCreatedDBObject, once the
                            // polyline is in the database.
                            SistemaDeRegulacion.GALDANEXPropiedades["Dren"] = Handle;
                        }
                        Transaccion.Commit();
                    }
                }
                catch (Autodesk.AutoCAD.Runtime.Exception e)
                {
                    GALDANEX.WebService.SendException(System.Reflection.Assembly.GetExecutingAssembly(), e, this, null);
                }
                finally
                {
                    Documento.Database.DisableUndoRecording(false);
                }
                #endregion
                // Runs after the transaction, so it runs even when the transaction block threw and
                // was reported.
                InicializarGALDANEXPropiedades();
            }


            /// <summary>
            /// Reapplies layer and style and can also move the vertices back to match the current
            /// outlet well and row. It expects a polyline with at least three vertices, because it
            /// writes vertex indexes 0 to 2.
            /// </summary>
            internal void Actualizar(bool ConservarCambiosDeUsuario = true, bool Reposicionar = false)
            {
                #region Actualizar
                Documento.Database.DisableUndoRecording(true);
                try
                {
                    using (Transaction Transaccion = Documento.Database.TransactionManager.StartTransaction())
                    {
                        Polyline = Transaccion.GetObject(Polyline.ObjectId, OpenMode.ForWrite) as Polyline;
                        Polyline.Layer = SistemaDeRegulacion.Capa.Nombre;
                        // The style is applied only while the system's layer is on; with the layer
                        // off, only the layer name is set.
                        if (SistemaDeRegulacion.Capa.Encendida)
                        {
                            // When user changes are kept, the style is reapplied only if
                            // EstiloDeDren reports no user edits on this polyline; otherwise it is
                            // always reapplied.
                            if (ConservarCambiosDeUsuario)
                            {
                                if (!SistemaDeRegulacion.EstiloDeDren.TieneCambiosDeUsuario(Polyline))
                                    SistemaDeRegulacion.EstiloDeDren.Aplicar(Polyline);
                            }
                            else SistemaDeRegulacion.EstiloDeDren.Aplicar(Polyline);

                        }
                        if (Reposicionar)
                        {
                            Pozo PozoDeSalida = SistemaDeRegulacion.PozoDeSalida;
                            // Vertex 0 always follows the outlet well's center.
                            Polyline.SetPointAt(0, new Point2d(SistemaDeRegulacion.PozoDeSalida.Centro.X, SistemaDeRegulacion.PozoDeSalida.Centro.Y));
                            Hilera Hilera = SistemaDeRegulacion.PozoDeSalida.Hilera;
                            // The x of the vertical run depends on the row: for an initial row it
                            // is the left edge plus trench plus half the drain; for a final row it
                            // is the right edge minus trench and half the drain; for any other row
                            // it is the right edge itself.
                            if (SistemaDeRegulacion.PozoDeSalida == Hilera.PozoSuperior)
                            {
                                if (Hilera.EsInicial)
                                {
                                    // When the outlet is the row's top well, vertex 1 is above the
                                    // top cover and vertex 2 below the bottom cover, each offset
                                    // by LongitudDeTapa.
                                    Polyline.SetPointAt(1, new Point2d(Hilera.PuntoSuperiorIzquierda.X + SistemaDeRegulacion.DiametroDeZanjaDeDren + SistemaDeRegulacion.DiametroDeDren / 2, Hilera.TapaSuperior.Position.Y + SistemaDeRegulacion.LongitudDeTapa));
                                    Polyline.SetPointAt(2, new Point2d(Hilera.PuntoSuperiorIzquierda.X + SistemaDeRegulacion.DiametroDeZanjaDeDren + SistemaDeRegulacion.DiametroDeDren / 2, Hilera.TapaInferior.Position.Y - SistemaDeRegulacion.LongitudDeTapa));
                                }
                                else if (Hilera.EsFinal)
                                {
                                    Polyline.SetPointAt(1, new Point2d(Hilera.PuntoInferiorDerecha.X - SistemaDeRegulacion.DiametroDeZanjaDeDren - SistemaDeRegulacion.DiametroDeDren / 2, Hilera.TapaSuperior.Position.Y + SistemaDeRegulacion.LongitudDeTapa));
                                    Polyline.SetPointAt(2, new Point2d(Hilera.PuntoInferiorDerecha.X - SistemaDeRegulacion.DiametroDeZanjaDeDren - SistemaDeRegulacion.DiametroDeDren / 2, Hilera.TapaInferior.Position.Y - SistemaDeRegulacion.LongitudDeTapa));
                                }
                                else
                                {
                                    Polyline.SetPointAt(1, new Point2d(Hilera.PuntoInferiorDerecha.X, Hilera.TapaSuperior.Position.Y + SistemaDeRegulacion.LongitudDeTapa));
                                    Polyline.SetPointAt(2, new Point2d(Hilera.PuntoInferiorDerecha.X, Hilera.TapaInferior.Position.Y - SistemaDeRegulacion.LongitudDeTapa));
                                }
                            }
                            else
                            {
                                // For any other outlet well, the two ends are swapped: vertex 1
                                // goes below the bottom cover and vertex 2 above the top cover.
                                if (Hilera.EsInicial)
                                {
                                    Polyline.SetPointAt(1, new Point2d(Hilera.PuntoSuperiorIzquierda.X + SistemaDeRegulacion.DiametroDeZanjaDeDren + SistemaDeRegulacion.DiametroDeDren / 2, Hilera.TapaInferior.Position.Y - SistemaDeRegulacion.LongitudDeTapa));
                                    Polyline.SetPointAt(2, new Point2d(Hilera.PuntoSuperiorIzquierda.X + SistemaDeRegulacion.DiametroDeZanjaDeDren + SistemaDeRegulacion.DiametroDeDren / 2, Hilera.TapaSuperior.Position.Y + SistemaDeRegulacion.LongitudDeTapa));
                                }
                                else if (Hilera.EsFinal)
                                {
                                    Polyline.SetPointAt(1, new Point2d(Hilera.PuntoInferiorDerecha.X - SistemaDeRegulacion.DiametroDeZanjaDeDren - SistemaDeRegulacion.DiametroDeDren / 2, Hilera.TapaInferior.Position.Y - SistemaDeRegulacion.LongitudDeTapa));
                                    Polyline.SetPointAt(2, new Point2d(Hilera.PuntoInferiorDerecha.X - SistemaDeRegulacion.DiametroDeZanjaDeDren - SistemaDeRegulacion.DiametroDeDren / 2, Hilera.TapaSuperior.Position.Y + SistemaDeRegulacion.LongitudDeTapa));
                                }
                                else
                                {
                                    Polyline.SetPointAt(1, new Point2d(Hilera.PuntoInferiorDerecha.X, Hilera.TapaInferior.Position.Y - SistemaDeRegulacion.LongitudDeTapa));
                                    Polyline.SetPointAt(2, new Point2d(Hilera.PuntoInferiorDerecha.X, Hilera.TapaSuperior.Position.Y + SistemaDeRegulacion.LongitudDeTapa));
                                }
                            }
                        }
                        // After an update, the drain is visible only when both the style is
                        // visible and the drain is enabled.
                        Polyline.Visible = SistemaDeRegulacion.EstiloDeDren.Visible && SistemaDeRegulacion.DrenHabilitado;
                        Transaccion.Commit();
                    }
                }
                catch (Autodesk.AutoCAD.Runtime.Exception e)
                {
                    GALDANEX.WebService.SendException(System.Reflection.Assembly.GetExecutingAssembly(), e, this, null);
                }
                finally
                {
                    Documento.Database.DisableUndoRecording(false);
                }
                #endregion
            }
            /// <summary>
            /// Erases only the polyline; its handle stays in the system's "Dren" property. Both
            /// switches are restored in finally, whether or not the erase succeeds.
            /// </summary>
            internal SubDrenaje Borrar()
            {
                #region Borrar
                Documento.Database.DisableUndoRecording(true);
                Documento.EraseProtection.Disable();
                try
                {
                    using (Transaction Transaccion = Documento.Database.TransactionManager.StartTransaction())
                    {
                        Transaccion.GetObject(Polyline.ObjectId, OpenMode.ForWrite).Erase(true);
                        Transaccion.Commit();
                    }
                }
                catch (Autodesk.AutoCAD.Runtime.Exception e)
                {
                    GALDANEX.WebService.SendException(System.Reflection.Assembly.GetExecutingAssembly(), e, this, null);
                }
                finally
                {
                    Documento.EraseProtection.Enable();
                    Documento.Database.DisableUndoRecording(false);
                }
                #endregion
                return this;
            }
            /// <summary>
            /// Matches the exact ObjectId of the polyline.
            /// </summary>
            internal bool Contiene(ObjectId ObjectId) => Polyline.ObjectId.Equals(ObjectId);
            /// <summary>
            /// Toggles the drain on the chosen system. Turning it off is refused when the design
            /// considers only the drain. Turning it on is refused when Plantilla is below the drain
            /// diameter, for example Plantilla 4 with a 6 drain.
            /// </summary>
            internal static void ModificarGeometriaDren(Documento Documento)
            {
                var Resultado = Documento.SeleccionaSistemaDeRegulacion("Seleccione cualquier elemento del Sistema de Regulación:", "Debe seleccionar cualquier elemento del Sistema de regulación:");
                if (Resultado.Item1 == null) return;
                SistemaDeRegulacion SistemaDeRegulacion = Resultado.Item1;
                if (SistemaDeRegulacion.DrenHabilitado && SistemaDeRegulacion.ConsiderarUnicamenteDren)
                {
                    BraroMex.MyMessageBox.Show("Dren", "No es posible eliminarlo." + BraroMex.MyMessageBox.NewLineX2 + "Se está considerando únicamente el Dren.", BraroMex.MyMessageBoxIcon.Warning);
                    return;
                }
                if (!SistemaDeRegulacion.DrenHabilitado && SistemaDeRegulacion.Plantilla < SistemaDeRegulacion.DiametroDeDren)
                {
                    BraroMex.MyMessageBox.Show("Dren", "El espesor de Plantilla es insuficiente.", BraroMex.MyMessageBoxIcon.Warning);
                    return;
                }
                // The flag is flipped only after both checks pass. The drain is then refreshed and
                // the system redesigned so the result reflects the new state.
                SistemaDeRegulacion.DrenHabilitado = !SistemaDeRegulacion.DrenHabilitado;
                SistemaDeRegulacion.ActualizarDren(true, true);
                SistemaDeRegulacion.ActualizarDiseño();
            }
        }


        internal partial class Hilera : BraroMex.GALDANEXObjeto
        {
            internal override string GALDANEXTipo { get => HTPDUTipo; }
            internal override string HandlePadre { get => SistemaDeRegulacion.Handle; }
            internal override DBObject DBObject { get => Polyline; }


            /// <summary>
            /// Private row outline, exposed to the base class through DBObject.
            /// </summary>
            private Polyline Polyline;
            private readonly BraroMex.GALDANEXLista<int> Espacios;


            /// <summary>
            /// Block references for the row's top and bottom covers. The drain uses their Y
            /// positions, offset by the cover length, to place its vertical run.
            /// </summary>
            internal BlockReference TapaSuperior;
            internal BlockReference TapaInferior;
            internal readonly SistemaDeRegulacion SistemaDeRegulacion;
            /// <summary>
            /// A row has a top well exactly when PozoSuperior is set.
            /// </summary>
            internal bool TienePozoSuperior => PozoSuperior != null;
            internal const string HTPDUTipo = "ZenviToSistemaDeRegulacionHilera";
            /// <summary>
            /// Builds a new dictionary on every read, so changing the returned instance never
            /// changes the defaults. Handle-type entries start empty, connection flags start as
            /// "false", Habilitada and Activa start as "true", and both branch types start as the
            /// name of TipoDeTroncal.Ninguna.
            /// </summary>
            protected override BraroMex.ObservableDictionary<string, string> DiccionarioDeGALDANEXPropiedades
            {
                get
                {
                    BraroMex.ObservableDictionary<string, string> Lista = new BraroMex.ObservableDictionary<string, string>();
                    Lista.Add("Area", string.Empty);
                    Lista.Add("Dren", string.Empty);
                    Lista.Add("TroncalSuperior", string.Empty);
                    Lista.Add("TroncalInferior", string.Empty);
                    Lista.Add("TapaSuperior", string.Empty);
                    Lista.Add("TapaInferior", string.Empty);
                    Lista.Add("Camaras", string.Empty);
                    Lista.Add("PozoSuperior", string.Empty);
                    Lista.Add("PozoInferior", string.Empty);
                    Lista.Add("PozoTroncalSuperior", string.Empty);
                    Lista.Add("PozoTroncalInferior", string.Empty);
                    Lista.Add("DerivacionSuperior", "false");
                    Lista.Add("DerivacionInferior", "false");
                    Lista.Add("TipoDeDerivacionSuperior", Convert.ToString(TipoDeTroncal.Ninguna));
                    Lista.Add("TipoDeDerivacionInferior", Convert.ToString(TipoDeTroncal.Ninguna));
                    Lista.Add("TieneConexionAlTroncalSuperiorAnterior", "false");
                    Lista.Add("TieneConexionAlTroncalSuperiorSiguiente", "false");
                    Lista.Add("TieneConexionAlTroncalInferiorAnterior", "false");
                    Lista.Add("TieneConexionAlTroncalInferiorSiguiente", "false");
                    Lista.Add("Habilitada", "true");
                    Lista.Add("Activa", "true");
                    Lista.Add("Espacios", string.Empty);
                    return Lista;
                }
            }
        }
    }
}
