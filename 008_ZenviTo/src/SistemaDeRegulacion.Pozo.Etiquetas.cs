/*
 * Two nested label types for a Pozo each find their AutoCAD entities in model space through
 * handles stored as strings in property dictionaries, and create and register new entities when a
 * handle is missing, unparsable, unknown or erased. The identification label is one MText placed
 * at the lower right of the Pozo circle; Actualizar refreshes its layer, styles, position and
 * text, and Borrar erases it. The properties label is built in two transactions: first an MLeader
 * from the Pozo centre, then, after InicializarGALDANEXPropiedades, an underline Line and three
 * MTexts for Elevacion, Profundidad and Arrastre placed around that line. The constructors,
 * Actualizar and Borrar turn undo recording off and turn it back on in a finally block, and
 * AutoCAD runtime exceptions are passed to WebService.SendException instead of being rethrown.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using GALDANEX;
using BraroMex;
using Autodesk.AutoCAD.DatabaseServices;
using System.Windows;
using Autodesk.AutoCAD.Geometry;

namespace ZenviTo
{
    internal partial class SistemaDeRegulacion : GALDANEXObjeto
    {
        internal partial class Pozo
        {
            internal partial class EtiquetaDeIdentificacionClass : GALDANEXObjeto
            {
                internal EtiquetaDeIdentificacionClass(Pozo Pozo) : base(Pozo.Documento)
                {
                    this.Pozo = Pozo;
                    // Undo recording stays off for the whole transaction, and the finally block
                    // turns it back on even when an AutoCAD exception is caught.
                    this.Documento.Database.DisableUndoRecording(true);
                    try
                    {
                        using (var Transaction = this.Documento.Database.TransactionManager.StartTransaction())
                        {
                            var BlockTable = Transaction.GetObject(this.Documento.Database.BlockTableId, OpenMode.ForRead) as BlockTable;
                            var BlockTableRecord = Transaction.GetObject(BlockTable[Autodesk.AutoCAD.DatabaseServices.BlockTableRecord.ModelSpace], OpenMode.ForWrite) as BlockTableRecord;
                            // Reuse needs all three checks to pass: the stored string parses as a
                            // long, that value maps to an ObjectId in this database, and the
                            // object is not erased. An empty or non-numeric string fails the parse
                            // and leads to a new MText.
                            if (long.TryParse(Pozo.GALDANEXPropiedades["EtiquetaDeIdentificacion"], out long Valor) && this.Documento.Database.TryGetObjectId(new Handle(Valor), out ObjectId ObjectId) && !ObjectId.IsErased)
                            {
                                this.MText = Transaction.GetObject(ObjectId, OpenMode.ForWrite) as MText;
                                // A reused MText keeps its styles, text and location, and only its
                                // layer is reset to the current layer name.
                                this.MText.Layer = Pozo.SistemaDeRegulacion.Capa.Nombre;
                            }
                            else
                            {
                                this.MText = new MText();
                                this.MText.Layer = Pozo.SistemaDeRegulacion.Capa.Nombre;
                                Pozo.SistemaDeRegulacion.EstiloDePozosNumeracion.Aplicar(this.MText);
                                Pozo.SistemaDeRegulacion.EstiloDeTextoDePozosNumeracion.Aplicar(this.MText);
                                this.MText.Contents = Pozo.EsEntrada ? "E" : "S";
                                // The new label sits one radius right of and one radius below the
                                // centre, e.g. centre (100, 50) with Radio 2 gives (102, 48).
                                this.MText.Location = new Point3d(Pozo.Centro.X + Pozo.Radio, Pozo.Centro.Y - Pozo.Radio, 0);
                                BlockTableRecord.AppendEntity(this.MText);
                                Transaction.AddNewlyCreatedDBObject(this.MText, true);
                                // The handle is recorded under the same key the lookup above
                                // reads, so later constructions find this MText instead of
                                // creating another.
                                Pozo.GALDANEXPropiedades["EtiquetaDeIdentificacion"] = this.Handle;
                            }
                            Transaction.Commit();
                        }
                    }
                    catch (Autodesk.AutoCAD.Runtime.Exception Exception)
                    {
                        // Only AutoCAD runtime exceptions are caught here; other exception types
                        // propagate. After a caught failure the constructor still goes on to
                        // InicializarGALDANEXPropiedades, and MText may be unset.
                        WebService.SendException(Assembly.GetExecutingAssembly(), Exception, this);
                    }
                    finally
                    {
                        this.Documento.Database.DisableUndoRecording(false);
                    }
                    // This runs after the transaction has committed, outside the try block.
                    this.InicializarGALDANEXPropiedades();
                }
                /// <summary>
                /// Both flags default so that a plain call keeps user edits to the styles and
                /// leaves the label where it is.
                /// </summary>
                internal void Actualizar(bool ConservarCambiosDeUsuario = true, bool AjustarAlMovimiento = false)
                {
                    this.Documento.Database.DisableUndoRecording(true);
                    try
                    {
                        using (var Transaction = this.Documento.Database.TransactionManager.StartTransaction())
                        {
                            // MText is reopened for write by its ObjectId in this transaction, so
                            // it must have been resolved by the constructor.
                            this.MText = Transaction.GetObject(this.MText.ObjectId, OpenMode.ForWrite) as MText;
                            this.MText.Layer = this.Pozo.SistemaDeRegulacion.Capa.Nombre;
                            // Styles are applied only while the layer is on, but the layer name,
                            // the position and the text are updated in either case.
                            if (this.Pozo.SistemaDeRegulacion.Capa.Encendida)
                            {
                                if (ConservarCambiosDeUsuario)
                                {
                                    // Each style is checked on its own, so a user change to one
                                    // style does not stop the other style from being reapplied.
                                    if (!this.Pozo.SistemaDeRegulacion.EstiloDePozosNumeracion.TieneCambiosDeUsuario(this.MText)) this.Pozo.SistemaDeRegulacion.EstiloDePozosNumeracion.Aplicar(this.MText);
                                    if (!this.Pozo.SistemaDeRegulacion.EstiloDeTextoDePozosNumeracion.TieneCambiosDeUsuario(this.MText)) this.Pozo.SistemaDeRegulacion.EstiloDeTextoDePozosNumeracion.Aplicar(this.MText);
                                }
                                else
                                {
                                    this.Pozo.SistemaDeRegulacion.EstiloDePozosNumeracion.Aplicar(this.MText);
                                    this.Pozo.SistemaDeRegulacion.EstiloDeTextoDePozosNumeracion.Aplicar(this.MText);
                                }
                            }
                            // Repositioning uses the same offset as a new label, so after a move
                            // the label returns to one radius right of and below the centre.
                            if (AjustarAlMovimiento) this.MText.Location = new Point3d(this.Pozo.Centro.X + this.Pozo.Radio, this.Pozo.Centro.Y - this.Pozo.Radio, 0);
                            // With Id "P3" on an entrance Pozo the text is "P3 - E"; with an empty
                            // Id it is just "E" or "S".
                            if (Pozo.Id.Length > 0) this.MText.Contents = Pozo.Id + " - " + (Pozo.EsEntrada ? "E" : "S");
                            else this.MText.Contents = Pozo.EsEntrada ? "E" : "S";
                            Transaction.Commit();
                        }
                    }
                    catch (Autodesk.AutoCAD.Runtime.Exception Exception)
                    {
                        WebService.SendException(Assembly.GetExecutingAssembly(), Exception, this);
                    }
                    finally
                    {
                        this.Documento.Database.DisableUndoRecording(false);
                    }
                }
                /// <summary>
                /// Erase protection and undo recording are both suspended during the erase and
                /// restored in the finally block, whether or not an exception was caught.
                /// </summary>
                internal void Borrar()
                {
                    this.Documento.Database.DisableUndoRecording(true);
                    this.Documento.EraseProtection.Disable();
                    try
                    {
                        using (var Transaction = this.Documento.Database.TransactionManager.StartTransaction())
                        {
                            this.MText = Transaction.GetObject(this.MText.ObjectId, OpenMode.ForWrite) as MText;
                            // The MText field still refers to the erased object afterwards, so a
                            // later Actualizar on this instance would open an erased entity.
                            this.MText.Erase();
                            Transaction.Commit();
                        }
                    }
                    catch (Autodesk.AutoCAD.Runtime.Exception Exception)
                    {
                        WebService.SendException(Assembly.GetExecutingAssembly(), Exception, this);
                    }
                    finally
                    {
                        this.Documento.Database.DisableUndoRecording(false);
                        this.Documento.EraseProtection.Enable();
                    }
                }
            }
            internal partial class EtiquetaDePropiedadesClass : GALDANEXObjeto
            {
                /// <summary>
                /// Fraction of the label text size used as the gap between the underline and each
                /// text, e.g. text size 2.5 gives a gap of 0.625.
                /// </summary>
                const double PORCENTAJE_DE_SEPARACION = 0.25;
                internal MLeader MLeader;
                internal Line Line;
                internal MText MTextElevacion;
                internal MText MTextProfundidad;
                internal MText MTextArrastre;
                private readonly Pozo Pozo;
                /// <summary>
                /// Index of the leader line used for vertex lookups: the value returned by
                /// AddLeaderLine for a new MLeader, and 0 for a reused one.
                /// </summary>
                internal int Indice;
                /// <summary>
                /// True when the leader ends to the right of the Pozo centre; the constructor
                /// recomputes it from the leader's last vertex.
                /// </summary>
                internal bool Derecha = true;
                internal override string GALDANEXTipo => HTPDUTipo;
                internal override string HandlePadre => this.Pozo.Handle;
                /// <summary>
                /// The MLeader is the primary database object of this label; the underline and the
                /// three texts are tracked through their own handle keys.
                /// </summary>
                internal override DBObject DBObject => this.MLeader;
                /// <summary>
                /// Zero clears the text, and any other value is written in the "N" numeric format
                /// of the current culture, e.g. 1234.5 shows as "1,234.50" in an en-US culture. The
                /// setter commits its own transaction, queues a graphics flush and then calls
                /// Actualizar.
                /// </summary>
                internal double Arrastre { set { using (var Transaction = this.Pozo.Documento.Database.TransactionManager.StartTransaction()) { this.MTextArrastre = Transaction.GetObject(this.MTextArrastre.ObjectId, OpenMode.ForWrite) as MText; MTextArrastre.Contents = value != 0 ? value.ToString("N") : string.Empty; this.Pozo.Documento.Database.TransactionManager.QueueForGraphicsFlush(); Transaction.Commit(); } this.Actualizar(); } }
                /// <summary>
                /// Unlike Arrastre and Profundidad, zero is not blanked here, so an elevation of 0
                /// shows as a formatted zero.
                /// </summary>
                internal double Elevacion { set { using (var Transaction = this.Pozo.Documento.Database.TransactionManager.StartTransaction()) { this.MTextElevacion = Transaction.GetObject(this.MTextElevacion.ObjectId, OpenMode.ForWrite) as MText; MTextElevacion.Contents = value.ToString("N"); this.Pozo.Documento.Database.TransactionManager.QueueForGraphicsFlush(); Transaction.Commit(); } this.Actualizar(); } }
                internal double Profundidad { set { using (var Transaction = this.Pozo.Documento.Database.TransactionManager.StartTransaction()) { this.MTextProfundidad = Transaction.GetObject(this.MTextProfundidad.ObjectId, OpenMode.ForWrite) as MText; this.MTextProfundidad.Contents = value != 0 ? value.ToString("N") : string.Empty; this.Pozo.Documento.Database.TransactionManager.QueueForGraphicsFlush(); Transaction.Commit(); } this.Actualizar(); } }
                /// <summary>
                /// The array is rebuilt on each read in a fixed order: leader, line, elevation,
                /// depth, drag. A part that failed to resolve appears as null.
                /// </summary>
                internal IEnumerable<Entity> Todo => new Entity[] { this.MLeader, this.Line, this.MTextElevacion, this.MTextProfundidad, this.MTextArrastre };

                /// <summary>
                /// A new dictionary with the four part-handle keys set to empty strings is returned
                /// on each read; the second phase of the constructor reads these keys to decide
                /// between reusing and creating each part.
                /// </summary>
                protected override ObservableDictionary<string, string> DiccionarioDeGALDANEXPropiedades
                {
                    get
                    {
                        var Diccionario = new ObservableDictionary<string, string>();
                        Diccionario.Add("EtiquetaDePropiedadesLine", string.Empty);
                        Diccionario.Add("EtiquetaDePropiedadesMTextElevacion", string.Empty);
                        Diccionario.Add("EtiquetaDePropiedadesMTextProfundidad", string.Empty);
                        Diccionario.Add("EtiquetaDePropiedadesMTextArrastre", string.Empty);
                        return Diccionario;
                    }
                }

                /// <summary>
                /// The MLeader is resolved or created in a first transaction,
                /// InicializarGALDANEXPropiedades runs, and then a second transaction resolves or
                /// creates the other four parts.
                /// </summary>
                internal EtiquetaDePropiedadesClass(Pozo Pozo) : base(Pozo.Documento)
                {
                    this.Pozo = Pozo;
                    this.Documento.Database.DisableUndoRecording(true);
                    try
                    {
                        using (var Transaction = this.Documento.Database.TransactionManager.StartTransaction())
                        {
                            var BlockTable = Transaction.GetObject(this.Documento.Database.BlockTableId, OpenMode.ForRead) as BlockTable;
                            var BlockTableRecord = Transaction.GetObject(BlockTable[Autodesk.AutoCAD.DatabaseServices.BlockTableRecord.ModelSpace], OpenMode.ForWrite) as BlockTableRecord;
                            if (long.TryParse(Pozo.GALDANEXPropiedades["EtiquetaDePropiedades"], out long Valor) && this.Documento.Database.TryGetObjectId(new Handle(Valor), out ObjectId ObjectId) && !ObjectId.IsErased)
                            {
                                this.MLeader = Transaction.GetObject(ObjectId, OpenMode.ForWrite) as MLeader;
                                this.MLeader.Layer = Pozo.SistemaDeRegulacion.Capa.Nombre;
                                // A reused leader is read through leader line index 0 and not
                                // through an index looked up from the MLeader.
                                this.Indice = 0;
                            }
                            else
                            {
                                this.MLeader = new MLeader();
                                this.MLeader.Layer = Pozo.SistemaDeRegulacion.Capa.Nombre;
                                Pozo.SistemaDeRegulacion.EstiloDePozosEtiquetas.Aplicar(this.MLeader);
                                // The leader carries no content of its own and has no dogleg or
                                // arrowhead, so it is drawn as a bare line from the centre to the
                                // label.
                                this.MLeader.ContentType = ContentType.NoneContent;
                                this.MLeader.EnableDogleg = false;
                                this.MLeader.DoglegLength = 0;
                                this.Indice = this.MLeader.AddLeaderLine(this.MLeader.AddLeader());
                                this.MLeader.SetArrowSize(this.Indice, 0);
                                this.MLeader.AddFirstVertex(this.Indice, new Point3d(Pozo.Centro.X, Pozo.Centro.Y, 0));
                                // The leader runs from the Pozo centre to one radius right and two
                                // radii up, e.g. centre (100, 50) with Radio 2 ends at (102, 54).
                                this.MLeader.AddLastVertex(this.Indice, new Point3d(Pozo.Centro.X + Pozo.Radio, Pozo.Centro.Y + Pozo.Radio * 2, 0));
                                BlockTableRecord.AppendEntity(this.MLeader);
                                Transaction.AddNewlyCreatedDBObject(this.MLeader, true);
                                Pozo.GALDANEXPropiedades["EtiquetaDePropiedades"] = this.Handle;
                            }
                            // For a new leader with centre X 100 and Radio 2 the test is 102 + 0 >
                            // 100, so Derecha is true; a reused leader dragged to the left of the
                            // centre gives false.
                            this.Derecha = this.MLeader.GetLastVertex(this.Indice).X + this.MLeader.DoglegLength > Pozo.Centro.X;
                            Transaction.Commit();
                        }
                    }
                    catch (Autodesk.AutoCAD.Runtime.Exception Exception)
                    {
                        WebService.SendException(Assembly.GetExecutingAssembly(), Exception, this);
                    }
                    finally
                    {
                        this.Documento.Database.DisableUndoRecording(false);
                    }
                    // This must run between the two transactions, because the second one reads the
                    // part-handle keys from GALDANEXPropiedades.
                    this.InicializarGALDANEXPropiedades();

                    this.Documento.Database.DisableUndoRecording(true);
                    try
                    {
                        using (var Transaction = this.Documento.Database.TransactionManager.StartTransaction())
                        {
                            var BlockTable = Transaction.GetObject(this.Documento.Database.BlockTableId, OpenMode.ForRead) as BlockTable;
                            var BlockTableRecord = Transaction.GetObject(BlockTable[Autodesk.AutoCAD.DatabaseServices.BlockTableRecord.ModelSpace], OpenMode.ForWrite) as BlockTableRecord;
                            this.MLeader = Transaction.GetObject(this.MLeader.ObjectId, OpenMode.ForWrite) as MLeader;
                            // This flag records whether the elevation text was created in this
                            // call; the line branch uses it to place only a new text.
                            bool ElevacionNueva = false;
                            if (long.TryParse(this.GALDANEXPropiedades["EtiquetaDePropiedadesMTextElevacion"], out long Valor) && this.Documento.Database.TryGetObjectId(new Handle(Valor), out ObjectId ObjectId) && !ObjectId.IsErased)
                            {
                                this.MTextElevacion = Transaction.GetObject(ObjectId, OpenMode.ForWrite) as MText;
                                this.MTextElevacion.Layer = Pozo.SistemaDeRegulacion.Capa.Nombre;
                            }
                            else
                            {
                                this.MTextElevacion = new MText();
                                this.MTextElevacion.Layer = Pozo.SistemaDeRegulacion.Capa.Nombre;
                                Pozo.SistemaDeRegulacion.EstiloDePozosEtiquetas.Aplicar(this.MTextElevacion);
                                Pozo.SistemaDeRegulacion.EstiloDeTextoDePozosEtiquetas.Aplicar(this.MTextElevacion);
                                // A new elevation text starts as "0.00" so that ActualWidth has a
                                // value when a new underline is sized from it below.
                                this.MTextElevacion.Contents = "0.00";
                                ElevacionNueva = true;
                                // Bottom-left attachment makes the text sit above its location
                                // point, which is set just above the underline start.
                                this.MTextElevacion.Attachment = AttachmentPoint.BottomLeft;
                                BlockTableRecord.AppendEntity(this.MTextElevacion);
                                Transaction.AddNewlyCreatedDBObject(this.MTextElevacion, true);
                                // The new entity, a key name and this object's Handle are passed
                                // to GuardarGALDANEXPropiedades, and the entity's handle value is
                                // then stored as a decimal string for the next lookup.
                                GuardarGALDANEXPropiedades(this.MTextElevacion, "ZenviTo", "ZenviToSistemaDeRegulacionHileraPozoEtiquetaDePropiedadesMTextElevacion", Handle);
                                this.GALDANEXPropiedades["EtiquetaDePropiedadesMTextElevacion"] = Convert.ToString(this.MTextElevacion.Handle.Value);
                            }
                            // The out variables from the elevation lookup are reused for each of
                            // the later parts.
                            if (long.TryParse(this.GALDANEXPropiedades["EtiquetaDePropiedadesLine"], out Valor) && this.Documento.Database.TryGetObjectId(new Handle(Valor), out ObjectId) && !ObjectId.IsErased)
                            {
                                this.Line = Transaction.GetObject(ObjectId, OpenMode.ForWrite) as Line;
                                this.Line.Layer = Pozo.SistemaDeRegulacion.Capa.Nombre;
                                if (ElevacionNueva) this.MTextElevacion.Location = new Point3d(this.Line.StartPoint.X, this.Line.StartPoint.Y + PORCENTAJE_DE_SEPARACION * Pozo.SistemaDeRegulacion.EstiloDeTextoDePozosEtiquetas.Tamaño, 0);
                            }
                            else
                            {
                                this.Line = new Line();
                                this.Line.Layer = Pozo.SistemaDeRegulacion.Capa.Nombre;
                                Pozo.SistemaDeRegulacion.EstiloDePozosEtiquetas.Aplicar(this.Line);
                                // The underline starts where the leader ends, shifted by the
                                // dogleg length, which is 0 for a new leader but can be non-zero
                                // for a reused one.
                                this.Line.StartPoint = new Point3d(this.MLeader.GetLastVertex(this.Indice).X + this.MLeader.DoglegLength, this.MLeader.GetLastVertex(this.Indice).Y, 0);
                                // The underline is exactly as long as the elevation text is wide,
                                // e.g. leader end X 102, dogleg 0 and width 5 give a line from 102
                                // to 107 at the leader's Y.
                                this.Line.EndPoint = new Point3d(this.MLeader.GetLastVertex(this.Indice).X + this.MLeader.DoglegLength + this.MTextElevacion.ActualWidth, this.MLeader.GetLastVertex(this.Indice).Y, 0);
                                BlockTableRecord.AppendEntity(this.Line);
                                Transaction.AddNewlyCreatedDBObject(this.Line, true);
                                // A new line places the elevation text on it. A reused line
                                // places only a new elevation text and leaves an existing one alone.
                                this.MTextElevacion.Location = new Point3d(this.Line.StartPoint.X, this.Line.StartPoint.Y + PORCENTAJE_DE_SEPARACION * Pozo.SistemaDeRegulacion.EstiloDeTextoDePozosEtiquetas.Tamaño, 0);
                                GuardarGALDANEXPropiedades(this.Line, "ZenviTo", "ZenviToSistemaDeRegulacionHileraPozoEtiquetaDePropiedadesLine", Handle);
                                this.GALDANEXPropiedades["EtiquetaDePropiedadesLine"] = Convert.ToString(this.Line.Handle.Value);
                            }
                            if (long.TryParse(this.GALDANEXPropiedades["EtiquetaDePropiedadesMTextProfundidad"], out Valor) && this.Documento.Database.TryGetObjectId(new Handle(Valor), out ObjectId) && !ObjectId.IsErased)
                            {
                                this.MTextProfundidad = Transaction.GetObject(ObjectId, OpenMode.ForWrite) as MText;
                                this.MTextProfundidad.Layer = Pozo.SistemaDeRegulacion.Capa.Nombre;
                            }
                            else
                            {
                                // A new depth text starts empty, so nothing shows until the
                                // Profundidad setter writes a non-zero value.
                                this.MTextProfundidad = new MText();
                                this.MTextProfundidad.Layer = Pozo.SistemaDeRegulacion.Capa.Nombre;
                                Pozo.SistemaDeRegulacion.EstiloDePozosEtiquetas.Aplicar(this.MTextProfundidad);
                                Pozo.SistemaDeRegulacion.EstiloDeTextoDePozosEtiquetas.Aplicar(this.MTextProfundidad);
                                this.MTextProfundidad.Contents = string.Empty;
                                // Middle-left attachment centres the depth text vertically on the
                                // underline's height, one gap to the right of its end, e.g. end X
                                // 107 with gap 0.625 gives X 107.625.
                                this.MTextProfundidad.Attachment = AttachmentPoint.MiddleLeft;
                                this.MTextProfundidad.Location = new Point3d(this.Line.EndPoint.X + PORCENTAJE_DE_SEPARACION * Pozo.SistemaDeRegulacion.EstiloDeTextoDePozosEtiquetas.Tamaño, this.Line.StartPoint.Y, 0);
                                BlockTableRecord.AppendEntity(this.MTextProfundidad);
                                Transaction.AddNewlyCreatedDBObject(this.MTextProfundidad, true);
                                GuardarGALDANEXPropiedades(this.MTextProfundidad, "ZenviTo", "ZenviToSistemaDeRegulacionHileraPozoEtiquetaDePropiedadesMTextProfundidad", Handle);
                                this.GALDANEXPropiedades["EtiquetaDePropiedadesMTextProfundidad"] = Convert.ToString(this.MTextProfundidad.Handle.Value);
                            }
                            if (long.TryParse(this.GALDANEXPropiedades["EtiquetaDePropiedadesMTextArrastre"], out Valor) && this.Documento.Database.TryGetObjectId(new Handle(Valor), out ObjectId) && !ObjectId.IsErased)
                            {
                                this.MTextArrastre = Transaction.GetObject(ObjectId, OpenMode.ForWrite) as MText;
                                this.MTextArrastre.Layer = Pozo.SistemaDeRegulacion.Capa.Nombre;
                            }
                            else
                            {
                                // A new drag text also starts empty and, like the depth text,
                                // shows nothing while its value is zero.
                                this.MTextArrastre = new MText();
                                this.MTextArrastre.Layer = Pozo.SistemaDeRegulacion.Capa.Nombre;
                                Pozo.SistemaDeRegulacion.EstiloDePozosEtiquetas.Aplicar(this.MTextArrastre);
                                Pozo.SistemaDeRegulacion.EstiloDeTextoDePozosEtiquetas.Aplicar(this.MTextArrastre);
                                this.MTextArrastre.Contents = string.Empty;
                                // Top-left attachment hangs the drag text below the underline
                                // start, one gap down, mirroring the elevation text above it.
                                this.MTextArrastre.Attachment = AttachmentPoint.TopLeft;
                                this.MTextArrastre.Location = new Point3d(this.Line.StartPoint.X, this.Line.StartPoint.Y - PORCENTAJE_DE_SEPARACION * Pozo.SistemaDeRegulacion.EstiloDeTextoDePozosEtiquetas.Tamaño, 0);
                                BlockTableRecord.AppendEntity(this.MTextArrastre);
                                Transaction.AddNewlyCreatedDBObject(this.MTextArrastre, true);
                                GuardarGALDANEXPropiedades(this.MTextArrastre, "ZenviTo", "ZenviToSistemaDeRegulacionHileraPozoEtiquetaDePropiedadesMTextArrastre", Handle);
                                this.GALDANEXPropiedades["EtiquetaDePropiedadesMTextArrastre"] = Convert.ToString(this.MTextArrastre.Handle.Value);
                            }
                            // The handler is attached in this second transaction only after the
                            // leader and all four parts have been resolved or created; the first
                            // transaction attaches nothing.
                            this.MLeader.Modified += new EventHandler(AjusteAlMovimiento);
                            Transaction.Commit();
                        }
                    }
                    catch (Autodesk.AutoCAD.Runtime.Exception Exception)
                    {
                        WebService.SendException(Assembly.GetExecutingAssembly(), Exception, this);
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
