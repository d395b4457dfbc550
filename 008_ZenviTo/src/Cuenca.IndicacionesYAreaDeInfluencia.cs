/*
 * Drives the AutoCAD commands that let a user edit a basin's point storm-water flows, work out its
 * regulation volume and pre-design a regulation system, and holds two drawing objects owned by a
 * basin: its influence-area polyline and its name label. The command methods check the basin's
 * state first, then loop over modal dialogs. A dialog that returns Yes hands control back to the
 * editor so the user can pick geometry, and the loop then shows the dialog again. The nested
 * classes each wrap one model-space entity. They create it or adopt an existing one inside a
 * transaction with undo recording turned off, then call InicializarGALDANEXPropiedades.
 */
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using GeometryExtensions;
using GALDANEX;
using BraroMex;
using ZenviTo.Properties;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZenviTo
{
    internal partial class Cuenca : GALDANEXObjeto
    {
        #region Comandos

        /// <summary>
        /// Edits the basin's point storm-water flows through a modal form. The form works on a
        /// GastoPuntualPluvialEnCuenca built from Cuenca.GastoPuntualPluvial, and changes reach the
        /// basin only through AplicarCambiosDeGastos on OK. A basin with no precipitation method
        /// gets a warning and no form.
        /// </summary>
        internal static void IndicarGastoPuntualPluvial(
            Documento Documento,
            Cuenca Cuenca)
        {
            if (!Cuenca.TieneMetodoDePrecipitacion)
            {
                MyMessageBox.Show("Cuenca", "La Cuenca [" + Cuenca.Sufijo + "] debe tener algún Método de Precipitación.", MyMessageBoxIcon.Warning);
            }
            else
            {
                GastoPuntualPluvialEnCuenca GastoPuntualPluvialEnCuenca = new GastoPuntualPluvialEnCuenca(Cuenca.GastoPuntualPluvial);

                FormularioParaGastoPuntualPluvialEnCuenca FormularioParaGastoPuntualPluvialEnCuenca = new FormularioParaGastoPuntualPluvialEnCuenca(GastoPuntualPluvialEnCuenca);

                bool Salir = false;

                // The form is shown again after each pick, so the user can pick several entities
                // in one session. Any result other than Yes, OK or Cancel matches no case, leaves
                // Salir false and shows the form again.
                do
                {
                    switch (FormularioParaGastoPuntualPluvialEnCuenca.ShowDialog())
                    {
                        case System.Windows.Forms.DialogResult.Yes:
                            {
                                // Yes means the user asked to pick an entity in the drawing. The
                                // overload below reads the form's TipoDeSeleccion to decide which
                                // form field the pick fills.
                                IndicarGastoPuntualPluvial(Documento, FormularioParaGastoPuntualPluvialEnCuenca);
                                break;
                            }
                        case System.Windows.Forms.DialogResult.OK:
                            {
                                GastoPuntualPluvialEnCuenca.AplicarCambiosDeGastos();
                                Salir = true;
                                break;
                            }
                        case System.Windows.Forms.DialogResult.Cancel:
                            {
                                // Cancel leaves the loop without calling AplicarCambiosDeGastos,
                                // so the form's edits are not pushed to the basin.
                                Salir = true;
                                break;
                            }
                    }
                }
                while (!Salir);
            }
        }
        /// <summary>
        /// Asks the user for a polyline of any of the three AutoCAD kinds and routes it, or its
        /// area or length, to the form field named by TipoDeSeleccion. If the prompt is not OK, the
        /// pending selection state is switched to its matching "not selected" state, so the form
        /// can tell that the pick was abandoned.
        /// </summary>
        private static void IndicarGastoPuntualPluvial(
            Documento Documento,
            FormularioParaGastoPuntualPluvialEnCuenca FormularioParaGastoPuntualPluvialEnCuenca)
        {
            PromptEntityResult PromptEntityResult = Documento.SeleccionaPolyline("Seleciona una Polilínea", "Debes seleccionar una Polilínea");

            if (PromptEntityResult.Status == PromptStatus.OK)
            {
                using (Transaction Transaction = Documento.Database.TransactionManager.StartTransaction())
                {
                    // The entity is tried as a lightweight Polyline first. Polyline2d and
                    // Polyline3d are tried only when that cast gives null, and they are turned
                    // into a lightweight Polyline so the rest of the method handles a single type.
                    Polyline Polyline = Transaction.GetObject(PromptEntityResult.ObjectId, OpenMode.ForWrite) as Polyline;
                    if (Polyline == null)
                    {
                        Polyline2d Polyline2d = Transaction.GetObject(PromptEntityResult.ObjectId, OpenMode.ForWrite) as Polyline2d;
                        if (Polyline2d != null)
                        {
                            List<Vertex2d> Vertices = Polyline2d.GetVertices();
                            // The new Polyline exists only in memory and is never appended to
                            // model space here. Every vertex gets bulge 0 and widths 0, so curved
                            // segments are measured as straight chords.
                            Polyline = new Polyline();
                            for (int i = 0; i < Vertices.Count; i++)
                                Polyline.AddVertexAt(i, new Point2d(Vertices[i].Position.ToArray()), 0, 0, 0);
                        }
                        else
                        {
                            Polyline3d Polyline3d = Transaction.GetObject(PromptEntityResult.ObjectId, OpenMode.ForWrite) as Polyline3d;
                            if (Polyline3d != null)
                            {
                                List<Point3d> Vertices = new List<Point3d>();
                                // Enumerating a Polyline3d gives the ObjectIds of its vertex
                                // sub-entities. Each one is opened to read its Position.
                                foreach (ObjectId ObjectId in Polyline3d)
                                {
                                    PolylineVertex3d Vertice = Transaction.GetObject(ObjectId, OpenMode.ForRead) as PolylineVertex3d;
                                    Vertices.Add(Vertice.Position);
                                }
                                Polyline = new Polyline();
                                for (int i = 0; i < Vertices.Count; i++)
                                    Polyline.AddVertexAt(i, new Point2d(Vertices[i].ToArray()), 0, 0, 0);
                            }
                        }
                    }

                    // Surface picks and the first two travel-time channel picks pass the whole
                    // polyline. Both runoff-area picks pass only Polyline.Area, and the third
                    // travel-time pick passes only Polyline.Length.
                    switch (FormularioParaGastoPuntualPluvialEnCuenca.TipoDeSeleccion)
                    {
                        case FormularioParaGastoPuntualPluvialEnCuenca.Seleccion.SeleccionandoSuperficie:
                            FormularioParaGastoPuntualPluvialEnCuenca.AsignarSuperficie(Polyline);
                            break;
                        case FormularioParaGastoPuntualPluvialEnCuenca.Seleccion.SeleccionandoAreaParaCoeficienteDeEscurrimiento:
                            FormularioParaGastoPuntualPluvialEnCuenca.AsignarAreaParaCoeficientesDeEscurrimiento(Polyline.Area);
                            break;
                        case FormularioParaGastoPuntualPluvialEnCuenca.Seleccion.SeleccionandoAreaParaCurvaDeEscurrimiento:
                            FormularioParaGastoPuntualPluvialEnCuenca.AsignarAreaParaCurvasDeEscurrimiento(Polyline.Area);
                            break;
                        case FormularioParaGastoPuntualPluvialEnCuenca.Seleccion.SeleccionandoCauceTiempoDeViajeUno:
                            FormularioParaGastoPuntualPluvialEnCuenca.AsignarCauceTiempoDeViajeUno(Polyline);
                            break;
                        case FormularioParaGastoPuntualPluvialEnCuenca.Seleccion.SeleccionandoCauceTiempoDeViajeDos:
                            FormularioParaGastoPuntualPluvialEnCuenca.AsignarCauceTiempoDeViajeDos(Polyline);
                            break;
                        case FormularioParaGastoPuntualPluvialEnCuenca.Seleccion.SeleccionandoCauceTiempoDeViajeTres:
                            FormularioParaGastoPuntualPluvialEnCuenca.AsignarLongitudTiempoDeViajeTres(Polyline.Length);
                            break;
                    }
                    // The commit closes the transaction in which the selected entity was opened
                    // for write.
                    Transaction.Commit();
                }
            }
            else
            {
                // Each Seleccionando state maps to its own NoSeleccionada/NoSeleccionado state.
                // Any other TipoDeSeleccion value is left unchanged.
                switch (FormularioParaGastoPuntualPluvialEnCuenca.TipoDeSeleccion)
                {
                    case FormularioParaGastoPuntualPluvialEnCuenca.Seleccion.SeleccionandoSuperficie:
                        FormularioParaGastoPuntualPluvialEnCuenca.TipoDeSeleccion = FormularioParaGastoPuntualPluvialEnCuenca.Seleccion.SuperficieNoSeleccionada;
                        break;
                    case FormularioParaGastoPuntualPluvialEnCuenca.Seleccion.SeleccionandoAreaParaCoeficienteDeEscurrimiento:
                        FormularioParaGastoPuntualPluvialEnCuenca.TipoDeSeleccion = FormularioParaGastoPuntualPluvialEnCuenca.Seleccion.AreaParaCoeficienteDeEscurrimientoNoSeleccionada;
                        break;
                    case FormularioParaGastoPuntualPluvialEnCuenca.Seleccion.SeleccionandoAreaParaCurvaDeEscurrimiento:
                        FormularioParaGastoPuntualPluvialEnCuenca.TipoDeSeleccion = FormularioParaGastoPuntualPluvialEnCuenca.Seleccion.AreaParaCurvaDeEscurrimientoNoSeleccionada;
                        break;
                    case FormularioParaGastoPuntualPluvialEnCuenca.Seleccion.SeleccionandoCauceTiempoDeViajeUno:
                        FormularioParaGastoPuntualPluvialEnCuenca.TipoDeSeleccion = FormularioParaGastoPuntualPluvialEnCuenca.Seleccion.CauceTiempoDeViajeUnoNoSeleccionado;
                        break;
                    case FormularioParaGastoPuntualPluvialEnCuenca.Seleccion.SeleccionandoCauceTiempoDeViajeDos:
                        FormularioParaGastoPuntualPluvialEnCuenca.TipoDeSeleccion = FormularioParaGastoPuntualPluvialEnCuenca.Seleccion.CauceTiempoDeViajeDosNoSeleccionado;
                        break;
                    case FormularioParaGastoPuntualPluvialEnCuenca.Seleccion.SeleccionandoCauceTiempoDeViajeTres:
                        FormularioParaGastoPuntualPluvialEnCuenca.TipoDeSeleccion = FormularioParaGastoPuntualPluvialEnCuenca.Seleccion.CauceTiempoDeViajeTresNoSeleccionado;
                        break;
                }
            }
        }

        /// <summary>
        /// Opens the regulation-volume form for a basin with no Tramo assigned that already has
        /// point storm-water flows (TieneGastoAhora). Volumes are written back through
        /// AplicarCambiosDeVolumenes only when the form returns OK. In every other case the basin
        /// is left as it was.
        /// </summary>
        internal static void CalculoDeVolumenDeRegulacion(
            Documento Documento,
            Cuenca Cuenca)
        {
            if (Cuenca.TieneTramo)
            {
                MyMessageBox.Show("Cuenca", "La Cuenca [" + Cuenca.Sufijo + "] esta asignada al Tramo [" + Cuenca.Tramo.Id + "]." + MyMessageBox.NewLineX2 + "No es posible Calcular el Volumen de Regulación.", MyMessageBoxIcon.Warning);
            }
            else if (!Cuenca.GastoPuntualPluvial.TieneGastoAhora)
            {
                MyMessageBox.Show("Cuenca", "Debe añadir Gastos Puntuales Pluviales a la Cuenca [" + Cuenca.Sufijo + "]." + MyMessageBox.NewLineX2 + "No es posible Calcular el Volumen de Regulación.", MyMessageBoxIcon.Warning);
            }
            else
            {
                GastoPuntualPluvialEnCuenca GastoPuntualPluvialEnCuenca = new GastoPuntualPluvialEnCuenca(Cuenca.GastoPuntualPluvial);

                FormularioParaCalcularVolumenEnCuenca FormularioParaCalcularVolumenEnCuenca = new FormularioParaCalcularVolumenEnCuenca(GastoPuntualPluvialEnCuenca);

                if (FormularioParaCalcularVolumenEnCuenca.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    GastoPuntualPluvialEnCuenca.AplicarCambiosDeVolumenes();
            }
        }

        /// <summary>
        /// Pre-designs a new regulation system from the selected basin. The basin must have no
        /// Tramo, must have a regulation volume and must not already have a regulation system. The
        /// pre-design form loops to gather an available width and more basins, then a design form
        /// runs, the system is created, the user places it, and every gathered basin's flows are
        /// linked to it before ReDiseño runs.
        /// </summary>
        internal static void PreDiseño(
            Documento Documento,
            Cuenca Cuenca)
        {
            if (Cuenca.TieneTramo)
            {
                MyMessageBox.Show("Cuenca", "La Cuenca [" + Cuenca.Sufijo + "] esta asignada al Tramo [" + Cuenca.Tramo.Id + "]." + MyMessageBox.NewLineX2 + "No es posible realizar el Prediseño.", MyMessageBoxIcon.Warning);
            }
            else if (!Cuenca.TieneVolumenDeRegulacion)
            {
                MyMessageBox.Show("Cuenca", "La Cuenca [" + Cuenca.Sufijo + "] no tiene asignado un Volumen de Regulación." + MyMessageBox.NewLineX2 + "No es posible realizar el Prediseño.", MyMessageBoxIcon.Warning);
            }
            else if (Cuenca.TieneSistemaDeRegulacion)
            {
                MyMessageBox.Show("Cuenca", "La Cuenca [" + Cuenca.Sufijo + "] tiene el Sistema de Regulación [" + Cuenca.SistemaDeRegulacion.Sufijo + "]." + MyMessageBox.NewLineX2 + "No es posible realizar el Prediseño.", MyMessageBoxIcon.Warning);
            }
            else
            {
                FormularioParaSistemaDeRegulacionPreDiseño FormularioParaSistemaDeRegulacionPreDiseño = new FormularioParaSistemaDeRegulacionPreDiseño(Cuenca);
                bool Salir = false;

                // Yes hands control to the drawing for the kind of pick in TipoDeSeleccion, then
                // shows the form again. OK leaves the loop and goes on to design. Cancel ends the
                // command with nothing created.
                while (Salir == false)
                    switch (FormularioParaSistemaDeRegulacionPreDiseño.ShowDialog())
                    {
                        case System.Windows.Forms.DialogResult.Yes:
                            switch (FormularioParaSistemaDeRegulacionPreDiseño.TipoDeSeleccion)
                            {
                                case FormularioParaSistemaDeRegulacionPreDiseño.Seleccion.SeleccionandoAnchoDisponible:
                                    // The width can be given by picking points or by typing a
                                    // distance. A prompt that is not OK leaves the form's width as
                                    // it was.
                                    PromptDoubleResult PromptDobleResult = Documento.IndicaDistancia("Indica un punto o escriba una distancia:", null, "");
                                    if (PromptDobleResult.Status == PromptStatus.OK)
                                        FormularioParaSistemaDeRegulacionPreDiseño.AsignarAnchoDisponible(PromptDobleResult.Value);
                                    break;
                                case FormularioParaSistemaDeRegulacionPreDiseño.Seleccion.SeleccionandoCuencas:
                                    // Basins are picked one after another until a pick returns no
                                    // basin, which falls through to the outer break and the form
                                    // is shown again.
                                    while (true)
                                    {
                                        Tuple<Cuenca, PromptEntityResult> Tupla = Documento.SeleccionaCuenca("Seleccione una cuenca:", "Debe seleccionar una cuenca:", null, "");
                                        // A cancelled or empty pick leaves the pick loop, and
                                        // control goes back to showing the dialog.
                                        if (Tupla.Item1 == null) break;
                                        Cuenca Cuencaa = Tupla.Item1;
                                        // A picked basin that fails any of the three checks the
                                        // main basin passed ends the whole command at once,
                                        // through return. Nothing is created, including for basins
                                        // already gathered.
                                        if (Cuencaa.TieneTramo)
                                        {
                                            MyMessageBox.Show("Cuenca", "La Cuenca [" + Cuencaa.Sufijo + "] esta asignada al Tramo [" + Cuencaa.Tramo.Id + "].", MyMessageBoxIcon.Warning);
                                            return;
                                        }
                                        if (!Cuencaa.TieneVolumenDeRegulacion)
                                        {
                                            MyMessageBox.Show("Cuenca", "La Cuenca [" + Cuencaa.Sufijo + "] no tiene asignado un Volumen de Regulación", MyMessageBoxIcon.Warning);
                                            return;
                                        }
                                        if (Cuencaa.TieneSistemaDeRegulacion)
                                        {
                                            MyMessageBox.Show("Cuenca", "La Cuenca [" + Cuencaa.Sufijo + "] tiene el Sistema de Regulación [" + Cuencaa.SistemaDeRegulacion.Sufijo + "]", MyMessageBoxIcon.Warning);
                                            return;
                                        }
                                        // A basin that was already added shows a notice and ends
                                        // the pick loop (break), not the command, so control goes
                                        // back to the form.
                                        if (FormularioParaSistemaDeRegulacionPreDiseño.ExisteCuenca(Cuencaa))
                                        {
                                            MyMessageBox.Show("Cuenca", "Los Volúmenes de la Cuenca [" + Cuencaa.Sufijo + "] ya estan agregados.", MyMessageBoxIcon.Exclamation);
                                            break;
                                        }
                                        else
                                        {
                                            // Each accepted basin is added to the form as its own
                                            // GastoPuntualPluvialEnCuenca. These are the objects
                                            // later linked to the new system.
                                            FormularioParaSistemaDeRegulacionPreDiseño.AgregarGastosPuntualesPluvialesEnCuenca(new GastoPuntualPluvialEnCuenca(Cuencaa.GastoPuntualPluvial));
                                            MyMessageBox.Show("Cuenca", "Se han agregado los Volúmenes de Regulación de la Cuenca [" + Cuencaa.Sufijo + "].", MyMessageBoxIcon.Information);
                                        }
                                    }
                                    break;
                            }
                            break;
                        case System.Windows.Forms.DialogResult.OK:
                            Salir = true;
                            break;
                        case System.Windows.Forms.DialogResult.Cancel:
                            return;
                    }

                FormularioParaDiseñoDeSistemaDeRegulacion FormularioParaDiseñoDeSistemaDeRegulacion = new FormularioParaDiseñoDeSistemaDeRegulacion(Documento);
                // Reconocer is called on the design form, and the form it returns is the one shown
                // modally. Any result other than OK ends the command before anything is created.
                if (FormularioParaDiseñoDeSistemaDeRegulacion.Reconocer().ShowDialog() != System.Windows.Forms.DialogResult.OK)
                    return;

                // Creates the system's entities from both forms. They are drawn relative to the
                // origin, which is why the translation prompt below uses Point3d.Origin as its
                // base point.
                SistemaDeRegulacion SistemaDeRegulacion = Documento.CrearSistemaDeRegulacion(FormularioParaSistemaDeRegulacionPreDiseño, FormularioParaDiseñoDeSistemaDeRegulacion);

                PromptTranslationResult PromptTranslationResult = Documento.Traslacion("Indique el punto de inserción:", Point3d.Origin, SistemaDeRegulacion.Todo);

                if (PromptTranslationResult.Status == PromptStatus.OK)
                {
                    using (Transaction Transaction = Documento.Database.TransactionManager.StartTransaction())
                    {
                        SistemaDeRegulacion.Todo.ForEach(Entity => { Entity = Transaction.GetObject(Entity.ObjectId, OpenMode.ForWrite) as Entity; Entity.TransformBy(PromptTranslationResult.Translation); });

                        Transaction.Commit();
                    }
                }
                else
                {
                    // A cancelled placement erases the newly created system. The gathered basins
                    // are not linked to it and ReDiseño is not run.
                    Documento.BorrarSistemaDeRegulacion(SistemaDeRegulacion);
                    return;
                }

                // Posicion is recorded only after the entities have been moved, so it matches
                // where they now are.
                SistemaDeRegulacion.Posicion = PromptTranslationResult.Position;

                SistemaDeRegulacion.Pozos.Values.ToList().ForEach(P => P.Actualizar(false, true));

                // Linking happens only after a successful placement. Each gathered flow set points
                // at the new system, then pushes its volumes with AplicarCambiosDeVolumenes, and
                // only after that is ReDiseño called on the system.
                FormularioParaSistemaDeRegulacionPreDiseño.GastosPuntualesPluvialesEnCuenca.ForEach(GastoPuntualPluvialEnCuenca =>
                {
                    GastoPuntualPluvialEnCuenca.GastoPuntualPluvial.SistemaDeRegulacion = SistemaDeRegulacion;
                    GastoPuntualPluvialEnCuenca.AplicarCambiosDeVolumenes();
                });

                MotorParaCalculoDeRegulacion.ReDiseño(SistemaDeRegulacion);
            }
        }

        #endregion

        #region Objetos

        /// <summary>
        /// Wraps the one polyline that outlines a basin's area of influence. Its parent handle is
        /// the basin's, and it exposes the DBObject that the GALDANEX base class works with.
        /// </summary>
        internal class AreaDeInfluencia : GALDANEXObjeto
        {
            #region Propiedades

            /// <summary>
            /// Set by the constructors, and assigned again from a fresh transaction in Actualizar
            /// and Borrar. Its ObjectId is what ties this wrapper to the drawing.
            /// </summary>
            internal Polyline Polyline;

            #endregion

            #region Especificas

            /// <summary>
            /// Type tag returned by GALDANEXTipo, which marks this object kind among GALDANEX
            /// objects.
            /// </summary>
            internal const string HTPDUTipo = "ZenviToCuencaAreaDeInfluencia";

            internal override string GALDANEXTipo => HTPDUTipo;

            internal readonly Cuenca Cuenca;

            internal override string HandlePadre => Cuenca.Handle;

            internal override DBObject DBObject => Polyline;

            /// <summary>
            /// Builds a fresh dictionary of default properties on every read. It has one key,
            /// "PoligonoDeThiessen", that starts empty and holds no polygon.
            /// </summary>
            protected override ObservableDictionary<string, string> DiccionarioDeGALDANEXPropiedades
            {
                get
                {
                    ObservableDictionary<string, string> DiccionarioDeGALDANEXPropiedades = new ObservableDictionary<string, string>();
                    DiccionarioDeGALDANEXPropiedades.Add("PoligonoDeThiessen", string.Empty);
                    return DiccionarioDeGALDANEXPropiedades;
                }
            }

            /// <summary>
            /// Stores a Thiessen polygon by its handle string and looks it up again in the basin's
            /// NubeDeEstaciones. An empty or stale handle gives null instead of an exception. The
            /// setter reads value.Handle, so a null value cannot be assigned.
            /// </summary>
            internal NubeDeEstaciones.PoligonoDeThiessen PoligonoDeThiessen
            {
                set { GALDANEXPropiedades["PoligonoDeThiessen"] = value.Handle; }
                get
                {
                    if (Cuenca.NubeDeEstaciones.PoligonosDeThiessen.ContainsKey(GALDANEXPropiedades["PoligonoDeThiessen"]))
                        return Cuenca.NubeDeEstaciones.PoligonosDeThiessen[GALDANEXPropiedades["PoligonoDeThiessen"]];
                    else
                        return null;
                }
            }

            #endregion

            #region Generales

            /// <summary>
            /// Area de la cuenca en metros cuadrados m².
            /// </summary>
            internal double Area => Polyline.Area;

            #endregion

            #region Constructores

            /// <summary>
            /// Crea el área de influencia de la cuenca a través de un conjunto de puntos, en un plano XY a la elevación 0.
            /// La capa sobre la que se agrega es la capa de la cuenca.
            /// </summary>
            /// <param name="Cuenca"></param>
            /// <param name="Puntos">Puntos en coordenadas de proyecto UTM.</param>
            internal AreaDeInfluencia(Cuenca Cuenca, List<Point2d> Puntos) : base(Cuenca.Documento)
            {
                // Cuenca is set first because the rest of the constructor reads its Documento,
                // Capa and EstiloDeAreasDeInfluencia.
                this.Cuenca = Cuenca;

                // Undo recording stays off while the polyline is created. The finally block turns
                // it back on even when the transaction throws.
                Cuenca.Documento.Database.DisableUndoRecording(true);

                try
                {
                    using (Transaction Transaction = Documento.Database.TransactionManager.StartTransaction())
                    {
                        // Apertura del espacio de dibujo

                        BlockTable BlockTable = Transaction.GetObject(Documento.Database.BlockTableId, OpenMode.ForRead) as BlockTable;
                        // Model space is opened for write because the new polyline is appended to
                        // it.
                        BlockTableRecord BlockTableRecord = Transaction.GetObject(BlockTable[BlockTableRecord.ModelSpace], OpenMode.ForWrite) as BlockTableRecord;

                        // Creación de polilínea

                        Polyline = new Polyline();
                        // The layer is set before the style is applied, so the style is applied to
                        // an entity already on the basin's layer.
                        Polyline.Layer = Cuenca.Capa.Nombre;

                        // The points are added in list order as straight segments (bulge 0, widths
                        // 0). An empty list gives a polyline with no vertices.
                        for (int i = 0; i < Puntos.Count; i++)
                            Polyline.AddVertexAt(i, Puntos[i], 0, 0, 0);

                        Cuenca.EstiloDeAreasDeInfluencia.Aplicar(Polyline);

                        // AppendEntity and AddNewlyCreatedDBObject must both run before Commit for
                        // the polyline to become part of the database.
                        BlockTableRecord.AppendEntity(Polyline);
                        Transaction.AddNewlyCreatedDBObject(Polyline, true);
                        Transaction.Commit();
                    }
                }
                catch (Autodesk.AutoCAD.Runtime.Exception Exception)
                {
                    // AutoCAD runtime exceptions are reported through WebService.SendException and
                    // not rethrown, so construction goes on to InicializarGALDANEXPropiedades.
                    // Other exception types still propagate after the finally block.
                    WebService.SendException(System.Reflection.Assembly.GetExecutingAssembly(), Exception, this);
                }
                finally
                {
                    Documento.Database.DisableUndoRecording(false);
                }

                InicializarGALDANEXPropiedades();
            }
            /// <summary>
            /// Adopts an existing drawing entity as the influence area and moves it to the basin's
            /// layer. The entity is opened for write because its layer changes. The same undo and
            /// exception handling as the first constructor applies.
            /// </summary>
            internal AreaDeInfluencia(Cuenca Cuenca, ObjectId ObjectId) : base(Cuenca.Documento)
            {
                this.Cuenca = Cuenca;

                Cuenca.Documento.Database.DisableUndoRecording(true);

                try
                {
                    using (Transaction Transaction = Documento.Database.TransactionManager.StartTransaction())
                    {
                        Polyline = Transaction.GetObject(ObjectId, OpenMode.ForWrite) as Polyline;
                        Polyline.Layer = Cuenca.Capa.Nombre;
                        Transaction.Commit();
                    }
                }
                catch (Autodesk.AutoCAD.Runtime.Exception Exception)
                {
                    WebService.SendException(System.Reflection.Assembly.GetExecutingAssembly(), Exception, this);
                }
                finally
                {
                    Cuenca.Documento.Database.DisableUndoRecording(false);
                }

                InicializarGALDANEXPropiedades();
            }

            #endregion

            #region Metodos

            /// <summary>
            /// Refreshes the polyline to match the basin. The layer is always set again. The style
            /// is applied only when the basin's layer is on. When ConservarCambiosDeUsuario is true
            /// (the default), the style is skipped for a polyline the user has restyled. With
            /// false, the style is forced back onto it.
            /// </summary>
            internal void Actualizar(bool ConservarCambiosDeUsuario = true)
            {
                Cuenca.Documento.Database.DisableUndoRecording(true);

                try
                {
                    using (Transaction Transaction = Cuenca.Documento.Database.TransactionManager.StartTransaction())
                    {
                        // Propiedades

                        Polyline = Transaction.GetObject(Polyline.ObjectId, OpenMode.ForWrite) as Polyline;
                        Polyline.Layer = Cuenca.Capa.Nombre;

                        if (Cuenca.Capa.Encendida)
                        {
                            if (ConservarCambiosDeUsuario)
                            {
                                if (!Cuenca.EstiloDeAreasDeInfluencia.TieneCambiosDeUsuario(Polyline))
                                    Cuenca.EstiloDeAreasDeInfluencia.Aplicar(Polyline);
                            }
                            else
                            {
                                Cuenca.EstiloDeAreasDeInfluencia.Aplicar(Polyline);
                            }
                        }

                        Transaction.Commit();
                    }
                }
                catch (Autodesk.AutoCAD.Runtime.Exception Exception)
                {
                    WebService.SendException(System.Reflection.Assembly.GetExecutingAssembly(), Exception, this);
                }
                finally
                {
                    Cuenca.Documento.Database.DisableUndoRecording(false);
                }
            }
            /// <summary>
            /// Erases the polyline and returns this same wrapper to the caller. Erase protection
            /// and undo recording are both switched off for the erase and switched back on in the
            /// finally block.
            /// </summary>
            internal Cuenca.AreaDeInfluencia Borrar()
            {
                Cuenca.Documento.Database.DisableUndoRecording(true);
                Cuenca.Documento.EraseProtection.Disable();

                try
                {
                    using (Transaction Transaction = Cuenca.Documento.Database.TransactionManager.StartTransaction())
                    {
                        // The polyline is reached again through its ObjectId, because Erase needs
                        // the object opened for write in the current transaction.
                        Polyline = Transaction.GetObject(Polyline.ObjectId, OpenMode.ForWrite) as Polyline;
                        Polyline.Erase();
                        Transaction.Commit();
                    }
                }
                catch (Autodesk.AutoCAD.Runtime.Exception Exception)
                {
                    WebService.SendException(System.Reflection.Assembly.GetExecutingAssembly(), Exception, this);
                }
                finally
                {
                    Documento.Database.DisableUndoRecording(false);
                    Documento.EraseProtection.Enable();
                }

                return this;
            }

            /// <summary>
            /// Tells whether a given drawing ObjectId is this area's polyline, by comparing
            /// ObjectIds and not geometry.
            /// </summary>
            internal bool Contiene(ObjectId ObjectId) => Polyline.ObjectId.Equals(ObjectId);

            #endregion
        }

        internal partial class EtiquetaDeIdentificacionClass : GALDANEXObjeto
        {
            #region Propiedades

            /// <summary>
            /// The label's text entity. It is the DBObject exposed to the GALDANEX base class, and
            /// Ubicacion reads its Location.
            /// </summary>
            MText MText;

            #endregion
            #region Especificas

            /// <summary>
            /// Type tag returned by GALDANEXTipo for basin name labels.
            /// </summary>
            internal const string HTPDUTipo = "ZenviToCuencaEtiquetaDeIdentificacion";

            internal override string GALDANEXTipo => HTPDUTipo;

            internal readonly Cuenca Cuenca;

            internal override string HandlePadre => Cuenca.Handle;

            internal override DBObject DBObject => MText;

            internal Point3d Ubicacion => MText.Location;

            #endregion
            #region Constructores

            /// <summary>
            /// Crea la EtiquetaDeNombre de la cuenca en la capa de la cuenca.
            /// </summary>
            /// <param name="Cuenca"></param>
            internal EtiquetaDeIdentificacionClass(Cuenca Cuenca) : base(Cuenca.Documento)
            {
                this.Cuenca = Cuenca;

                Cuenca.Documento.Database.DisableUndoRecording(true);

                try
                {
                    using (Transaction Transaction = Cuenca.Documento.Database.TransactionManager.StartTransaction())
                    {
                        BlockTable BlockTable = Transaction.GetObject(Cuenca.Documento.Database.BlockTableId, OpenMode.ForRead) as BlockTable;
                        BlockTableRecord BlockTableRecord = Transaction.GetObject(BlockTable[BlockTableRecord.ModelSpace], OpenMode.ForWrite) as BlockTableRecord;

                        // Three steps must all succeed to reuse the label: the stored text must
                        // parse as a long, that handle must resolve to an ObjectId in this
                        // database, and the object must not be erased. An empty or stale value
                        // falls through to creating a new label.
                        if (long.TryParse(Cuenca.GALDANEXPropiedades["EtiquetaDeIdentificacion"], out long Valor) && Cuenca.Documento.Database.TryGetObjectId(new Handle(Valor), out ObjectId ObjectId) && !ObjectId.IsErased)
                        {
                            MText = Transaction.GetObject(ObjectId, OpenMode.ForWrite) as MText;
                            // A reused label keeps its text, style and position. Only its layer is
                            // set again to the basin's layer.
                            MText.Layer = Cuenca.Capa.Nombre;
                        }
                        else
                        {
                            MText = new MText();
                            // Database defaults are set before the layer and styles, so the values
                            // set afterwards override the defaults.
                            MText.SetDatabaseDefaults();

                            MText.Layer = Cuenca.Capa.Nombre;
                            Cuenca.EstiloDeNombre.Aplicar(MText);
                            Cuenca.EstiloDeTextoDeNombre.Aplicar(MText);

                            MText.Contents = Cuenca.Sufijo;
                            // MiddleCenter attachment makes Location the centre of the text, which
                            // keeps the label centred on the point computed next.
                            MText.Attachment = AttachmentPoint.MiddleCenter;
                            // The label sits at the centre of the basin outline's bounding box.
                            // For example, MinPoint (100, 200) and MaxPoint (300, 260) give Xc 200
                            // and Yc 230, so Location is (200, 230, 0).
                            double Xc = (Cuenca.Contorno.MinPoint.X + Cuenca.Contorno.MaxPoint.X) / 2;
                            double Yc = (Cuenca.Contorno.MinPoint.Y + Cuenca.Contorno.MaxPoint.Y) / 2;
                            MText.Location = new Point3d(Xc, Yc, 0);

                            BlockTableRecord.AppendEntity(MText);
                            Transaction.AddNewlyCreatedDBObject(MText, true);
                            // The handle is saved as the decimal string of Handle.Value. This is
                            // exactly the format long.TryParse reads back above, so a later
                            // construction finds and reuses this label instead of drawing a second
                            // one.
                            Cuenca.GALDANEXPropiedades["EtiquetaDeIdentificacion"] = Convert.ToString(MText.Handle.Value);
                        }

                        Transaction.Commit();
                    }
                }
                catch (Autodesk.AutoCAD.Runtime.Exception Exception)
                {
                    WebService.SendException(System.Reflection.Assembly.GetExecutingAssembly(), Exception, this);
                }
                finally
                {
                    Cuenca.Documento.Database.DisableUndoRecording(false);
                }

                // Runs even when an AutoCAD exception was caught above. In that case MText may not
                // have been set.
                InicializarGALDANEXPropiedades();
            }

            #endregion
        }

        #endregion
    }
}
