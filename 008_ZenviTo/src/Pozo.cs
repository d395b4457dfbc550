/*
 * Models a manhole in an AutoCAD drawing as a circle in model space plus the entities that depend
 * on it: an identification text, a type text, a leader label with elevation, depth and drag
 * values, a hidden two-line selection cross and flow-direction marks. Each part keeps its entity
 * handle in the owning well's GALDANEXPropiedades, so reopening a drawing reattaches existing
 * entities and recreates any that are missing or erased. Writes reopen the cached entity for write
 * in a new transaction with undo recording off, and Pozo.Actualizar passes layer, style, position
 * and visibility on to every part. Static methods implement interactive commands that pick wells
 * through Documento, edit their data, interpolate elevations from 3D faces, and insert, join,
 * move, renumber or delete wells and the Tramo segments between them.
 */
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using BraroMex;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using static BraroMex.MyMessageBox;
using static GALDANEX.WebService;

namespace ZenviTo
{
    internal class Pozo : GALDANEXObjeto
    {
        /// <summary>
        /// Allowed type codes for a well. Index 0 is the default type, and EtiquetaDeTipo shows an
        /// empty text when a well's type equals it, so changing which code is first changes which
        /// wells show no type label.
        /// </summary>
        internal static readonly string[] TipoDePozos = { "PV", "PE1", "PE2", "PC1", "PC2", "PC3", "PCU1", "PCU2", "PCDB", "PCDC", "PCDD", "PCC1", "PCC2", "PCE1", "PCE2", "PCE3" };
        internal static readonly string TipoDePozoPredetermidado = TipoDePozos[0];
        /// <summary>
        /// Tag string for the well's circle, returned through GALDANEXTipo; each nested label class
        /// returns its own tag in the same way.
        /// </summary>
        internal static readonly string HTPDUTipo = "ZenviToPozo";
        internal override string GALDANEXTipo { get => HTPDUTipo; }
        /// <summary>
        /// The well's stored properties name the owning Red as parent through the Red's handle.
        /// </summary>
        internal override string HandlePadre { get => Red.Handle; }
        /// <summary>
        /// The circle is the DBObject exposed for the well itself; each label class exposes its own
        /// entity.
        /// </summary>
        internal override DBObject DBObject { get => Circle; }

        /// <summary>
        /// Defaults for every key this file reads from the well's GALDANEXPropiedades. Numeric
        /// values are kept as text, the handle keys start empty so that long.TryParse fails and
        /// each part constructor creates a fresh entity, and Tipo starts at the default code.
        /// </summary>
        protected override ObservableDictionary<string, string> DiccionarioDeGALDANEXPropiedades
        {
            get
            {
                var RetVal = new ObservableDictionary<string, string>();

                RetVal.Add("Arrastre", "0.00");
                RetVal.Add("Elevacion", "0.00");
                RetVal.Add("EtiquetaDeIdentificacion", string.Empty);
                RetVal.Add("EtiquetaDePropiedades", string.Empty);
                RetVal.Add("EtiquetaDeTipo", string.Empty);
                RetVal.Add("Id", string.Empty);
                RetVal.Add("PozoDeRegulacion", string.Empty);
                RetVal.Add("Profundidad", "0.00");
                RetVal.Add("SeleccionDerecha", string.Empty);
                RetVal.Add("SeleccionIzquierda", string.Empty);
                RetVal.Add("SentidoDeFlujo", string.Empty);
                RetVal.Add("Tipo", TipoDePozoPredetermidado);

                return RetVal;
            }
        }

        /// <summary>
        /// Drag value of the well. While a regulation well is linked, reads come from it; otherwise
        /// the stored text is parsed, and the setter writes to the regulation well, the local store
        /// and the property label.
        /// </summary>
        internal double Arrastre
        {
            get
            {
                // A linked regulation well owns the value; the locally stored text is not read
                // while the link exists.
                if (TienePozoDeRegulacion) return PozoDeRegulacion.Arrastre;
                // TryParse uses the current culture. Text that does not parse is replaced in the
                // store by "0.00"; the assignment expression yields that text, which converts to
                // 0, so the caller gets 0 and the next read parses cleanly.
                return double.TryParse(GALDANEXPropiedades["Arrastre"], out double arrastre) ? arrastre : Convert.ToDouble(GALDANEXPropiedades["Arrastre"] = "0.00");
            }
            set
            {
                // The value is forwarded to the regulation well and still stored locally, so the
                // local copy stays current if the link is later cleared.
                if (TienePozoDeRegulacion) PozoDeRegulacion.Arrastre = value;
                // The inner assignment runs the label setter first, which rewrites the drag text
                // and relayouts the label, and its result is the value itself. Example: 1234.5
                // gives label text "1,234.50" under an en-US culture and stored text "1234.5".
                GALDANEXPropiedades["Arrastre"] = Convert.ToString(EtiquetaDePropiedades.Arrastre = value);
            }
        }
        /// <summary>
        /// Always rebuilt with Z 0, so plan-view geometry, label placement and the
        /// point-in-triangle test ignore the circle's own elevation.
        /// </summary>
        internal Point3d Centro
        {
            get => new Point3d(Circle.Center.X, Circle.Center.Y, 0);
        }
        /// <summary>
        /// Elevation follows the same rules as Arrastre: the linked regulation well first, a
        /// repaired "0.00" for unparseable text, and a setter that refreshes the elevation text of
        /// the property label.
        /// </summary>
        internal double Elevacion
        {
            get
            {
                if (TienePozoDeRegulacion) return PozoDeRegulacion.Elevacion;
                return double.TryParse(GALDANEXPropiedades["Elevacion"], out double elevacion) ? elevacion : Convert.ToDouble(GALDANEXPropiedades["Elevacion"] = "0.00");
            }
            set
            {
                if (TienePozoDeRegulacion) PozoDeRegulacion.Elevacion = value;
                GALDANEXPropiedades["Elevacion"] = Convert.ToString(EtiquetaDePropiedades.Elevacion = value);
            }
        }
        /// <summary>
        /// The getter reads the stored text even when a regulation well is linked. The setter also
        /// rewrites the regulation well's identification label, then stores the value and rewrites
        /// this well's label, so it needs the labels to exist; constructors therefore write the
        /// "Id" key directly.
        /// </summary>
        internal string Id
        {
            get => GALDANEXPropiedades["Id"];
            set
            {
                if (TienePozoDeRegulacion) PozoDeRegulacion.EtiquetaDeIdentificacion.Id = value;
                GALDANEXPropiedades["Id"] = EtiquetaDeIdentificacion.Id = value;
            }
        }
        /// <summary>
        /// Depth follows the same rules as Arrastre and Elevacion, refreshing the depth text of the
        /// property label.
        /// </summary>
        internal double Profundidad
        {
            get
            {
                if (TienePozoDeRegulacion) return PozoDeRegulacion.Profundidad;
                return double.TryParse(GALDANEXPropiedades["Profundidad"], out double profundidad) ? profundidad : Convert.ToDouble(GALDANEXPropiedades["Profundidad"] = "0.00");
            }
            set
            {
                if (TienePozoDeRegulacion) PozoDeRegulacion.Profundidad = value;
                GALDANEXPropiedades["Profundidad"] = Convert.ToString(EtiquetaDePropiedades.Profundidad = value);
            }
        }
        /// <summary>
        /// Radius used for label placement, flow marks and the selection cross; a linked regulation
        /// well's radius takes precedence over the circle's.
        /// </summary>
        internal double Radio
        {
            get => TienePozoDeRegulacion ? PozoDeRegulacion.Radio : Circle.Radius;
        }
        /// <summary>
        /// Stored exactly as given; the type label turns the default code into an empty text.
        /// </summary>
        internal string Tipo
        {
            get => GALDANEXPropiedades["Tipo"];
            set => GALDANEXPropiedades["Tipo"] = EtiquetaDeTipo.Tipo = value;
        }
        /// <summary>
        /// Resolves the stored handle text through the document's regulation-well dictionary on
        /// every read, returning null when it is not a key. Setting null clears the link by storing
        /// an empty string.
        /// </summary>
        internal SistemaDeRegulacion.Pozo PozoDeRegulacion
        {
            get => Documento.PozosDeRegulacion.ContainsKey(GALDANEXPropiedades["PozoDeRegulacion"]) ? Documento.PozosDeRegulacion[GALDANEXPropiedades["PozoDeRegulacion"]] : null;
            set => GALDANEXPropiedades["PozoDeRegulacion"] = value != null ? value.Handle : string.Empty;
        }
        /// <summary>
        /// Each call repeats the dictionary lookup, so the answer follows later changes to
        /// Documento.PozosDeRegulacion.
        /// </summary>
        internal bool TienePozoDeRegulacion
        {
            get => PozoDeRegulacion != null;
        }
        /// <summary>
        /// Reads the cached circle. Every label copies this flag when it is created or refreshed,
        /// so a hidden circle, as used for wells tied to a regulation well, gives hidden labels.
        /// </summary>
        internal bool Visible
        {
            get => Circle.Visible;
        }

        /// <summary>
        /// Cached circle. Methods reopen it through its ObjectId inside a new transaction and
        /// assign the reopened object back to this field before writing.
        /// </summary>
        Circle Circle;
        internal readonly Documento Documento;
        internal Red Red;
        /// <summary>
        /// Directed views of the connected segments. The commands in this file add each connection
        /// to both end wells, with the owning well second and the neighbour third, so an entry's
        /// PozoFinal is the well at the other end.
        /// </summary>
        internal List<Tramo> Tramos = new List<Tramo>();
        /// <summary>
        /// Traversal mark used by Numerar; the numbering command clears it on every well of the Red
        /// before starting.
        /// </summary>
        internal bool Visitado = false;

        internal EtiquetaDeIdentificacionClass EtiquetaDeIdentificacion;
        /// <summary>
        /// Text entity showing the well's Id at the lower right of the circle, reattached through
        /// the handle stored under "EtiquetaDeIdentificacion" on the owning well.
        /// </summary>
        internal class EtiquetaDeIdentificacionClass : GALDANEXObjeto
        {
            internal readonly Pozo Pozo;

            private MText MText;
            internal const string HTPDUTipo = "ZenviToPozoEtiquetaDeIdentificacion";
            internal override string GALDANEXTipo { get => HTPDUTipo; }
            internal override string HandlePadre { get => Pozo.Handle; }
            internal override DBObject DBObject { get => MText; }
            /// <summary>
            /// Rewrites only the text; position, layer and style are left alone.
            /// QueueForGraphicsFlush queues the change for display so it shows without a
            /// regeneration.
            /// </summary>
            internal string Id
            {
                set
                {
                    using (var Transaction = Documento.Database.TransactionManager.StartTransaction())
                    {
                        MText = Transaction.GetObject(MText.ObjectId, OpenMode.ForWrite) as MText;
                        MText.Contents = value;
                        Documento.Database.TransactionManager.QueueForGraphicsFlush();
                        Transaction.Commit();
                    }
                }
            }
            /// <summary>
            /// Read from the cached MText without a transaction; EtiquetaDeTipo places itself
            /// relative to this point, so the identification label must exist first.
            /// </summary>
            internal Point3d Location { get => MText.Location; }

            /// <summary>
            /// Creates or reattaches the text in one transaction, then initializes this label's own
            /// stored properties.
            /// </summary>
            internal EtiquetaDeIdentificacionClass(Pozo Pozo) : base(Pozo.Documento)
            {
                this.Pozo = Pozo;

                // Undo recording is off while the entity is created or reattached; the finally
                // block switches it back on even when an AutoCAD exception is raised and reported
                // through SendException. Other exception types are not caught here.
                Documento.Database.DisableUndoRecording(true);
                try
                {
                    using (var Transaction = Documento.Database.TransactionManager.StartTransaction())
                    {
                        var BlockTable = Transaction.GetObject(Documento.Database.BlockTableId, OpenMode.ForRead) as BlockTable;
                        var BlockTableRecord = Transaction.GetObject(BlockTable[Autodesk.AutoCAD.DatabaseServices.BlockTableRecord.ModelSpace], OpenMode.ForWrite) as BlockTableRecord;

                        // Reattaches only when the stored text parses as a decimal long, that
                        // handle exists in this database and the object is not erased. Any other
                        // case falls through to creating a new text, whose handle then replaces
                        // the stored one.
                        if (long.TryParse(Pozo.GALDANEXPropiedades["EtiquetaDeIdentificacion"], out long longOut) && Documento.Database.TryGetObjectId(new Handle(longOut), out ObjectId objectId) && !objectId.IsErased)
                        {
                            MText = Transaction.GetObject(objectId, OpenMode.ForWrite) as MText;

                            // A reattached text keeps its contents, style and position; only the
                            // layer and visibility are brought in line with the Red and the
                            // circle.
                            MText.Layer = Pozo.Red.Capa.Nombre;
                            MText.Visible = Pozo.Visible;
                        }
                        else
                        {
                            MText = new MText();

                            MText.Layer = Pozo.Red.Capa.Nombre;
                            Pozo.Red.EstiloDePozosNumeracion.Aplicar(MText);
                            Pozo.Red.EstiloDeTextoDePozosNumeracion.Aplicar(MText);
                            MText.Contents = Pozo.GALDANEXPropiedades["Id"];
                            // Example: centre (10, 20) and radius 0.5 put the text at (10.5,
                            // 19.5).
                            MText.Location = new Point3d(Pozo.Centro.X + Pozo.Radio, Pozo.Centro.Y - Pozo.Radio, 0);
                            MText.Visible = Pozo.Visible;

                            BlockTableRecord.AppendEntity(MText);
                            Transaction.AddNewlyCreatedDBObject(MText, true);

                            // The well now records this label's Handle, so the next reopen of the
                            // drawing finds this text instead of creating another.
                            Pozo.GALDANEXPropiedades["EtiquetaDeIdentificacion"] = Handle;
                        }

                        Transaction.Commit();
                    }
                }
                catch (Autodesk.AutoCAD.Runtime.Exception E)
                {
                    SendException(System.Reflection.Assembly.GetExecutingAssembly(), E, this);
                }
                finally
                {
                    Documento.Database.DisableUndoRecording(false);
                }
                // Runs after MText is assigned, so the DBObject override returns the text rather
                // than null.
                InicializarGALDANEXPropiedades();
            }

            /// <summary>
            /// Resynchronises layer and visibility on every call and restyles only while the Red's
            /// layer is on. With ConservarCambiosDeUsuario set, each of the two styles is applied
            /// only when TieneCambiosDeUsuario reports no user edit for it; false applies both. The
            /// text is moved back to the circle's corner only when Reposicionar is true.
            /// </summary>
            internal void Actualizar(bool ConservarCambiosDeUsuario = true, bool Reposicionar = false)
            {
                Documento.Database.DisableUndoRecording(true);
                try
                {
                    using (var Transaction = Documento.Database.TransactionManager.StartTransaction())
                    {
                        MText = Transaction.GetObject(MText.ObjectId, OpenMode.ForWrite) as MText;

                        MText.Layer = Pozo.Red.Capa.Nombre;
                        if (Pozo.Red.Capa.Encendida)
                        {
                            if (ConservarCambiosDeUsuario)
                            {
                                if (!Pozo.Red.EstiloDePozosNumeracion.TieneCambiosDeUsuario(MText)) Pozo.Red.EstiloDePozosNumeracion.Aplicar(MText);
                                if (!Pozo.Red.EstiloDeTextoDePozosNumeracion.TieneCambiosDeUsuario(MText)) Pozo.Red.EstiloDeTextoDePozosNumeracion.Aplicar(MText);
                            }
                            else
                            {
                                Pozo.Red.EstiloDePozosNumeracion.Aplicar(MText);
                                Pozo.Red.EstiloDeTextoDePozosNumeracion.Aplicar(MText);
                            }
                        }

                        // Same placement rule as a new label, using the current centre and radius,
                        // so a moved well carries its number along.
                        if (Reposicionar) MText.Location = new Point3d(Pozo.Centro.X + Pozo.Radio, Pozo.Centro.Y - Pozo.Radio, 0);
                        MText.Visible = Pozo.Visible;

                        Transaction.Commit();
                    }
                }
                catch (Autodesk.AutoCAD.Runtime.Exception E)
                {
                    SendException(System.Reflection.Assembly.GetExecutingAssembly(), E, this);
                }
                finally
                {
                    Documento.Database.DisableUndoRecording(false);
                }
            }
            internal void Borrar()
            {
                Documento.Database.DisableUndoRecording(true);
                // Erase protection is lifted only around this erase; finally restores it and undo
                // recording even when the erase fails.
                Documento.EraseProtection.Disable();
                try
                {
                    using (var Transaction = Documento.Database.TransactionManager.StartTransaction())
                    {
                        MText = Transaction.GetObject(MText.ObjectId, OpenMode.ForWrite) as MText;
                        MText.Erase(true);

                        Transaction.Commit();
                    }
                }
                catch (Autodesk.AutoCAD.Runtime.Exception E)
                {
                    SendException(System.Reflection.Assembly.GetExecutingAssembly(), E, this);
                }
                finally
                {
                    Documento.Database.DisableUndoRecording(false);
                    Documento.EraseProtection.Enable();
                }
            }
        }

        internal EtiquetaDePropiedadesClass EtiquetaDePropiedades;
        /// <summary>
        /// Leader label with three texts: elevation above a horizontal line, depth past its far end
        /// and drag below it. The leader handle is kept on the well under "EtiquetaDePropiedades",
        /// while the line and texts are kept in this label's own properties, and a Modified handler
        /// on the leader relayouts them when the leader is dragged.
        /// </summary>
        internal class EtiquetaDePropiedadesClass : GALDANEXObjeto
        {
            /// <summary>
            /// Gap between the line and the texts as a fraction of the label text size: with size
            /// 0.2 the gap is 0.05 drawing units.
            /// </summary>
            private const  double PORCENTAJE_DE_SEPARACION = 0.25;

            internal MLeader MLeader;
            internal Line Line;
            internal MText MTextElevacion;
            internal MText MTextProfundidad;
            internal MText MTextArrastre;

            private readonly Pozo Pozo;
            /// <summary>
            /// Index of the single leader line; every vertex read and write on the leader goes
            /// through it.
            /// </summary>
            internal int Indice;
            /// <summary>
            /// True when the landing lies right of the centre once the dogleg length is added; it
            /// is worked out in the constructor only.
            /// </summary>
            internal bool Derecha = true;

            internal static readonly string HTPDUTipo = "ZenviToPozoEtiquetaDePropiedades";
            internal override string GALDANEXTipo { get => HTPDUTipo; }
            internal override string HandlePadre { get => Pozo.Handle; }
            internal override DBObject DBObject { get => MLeader; }

            /// <summary>
            /// Handle keys for the line and the three texts, empty by default so the constructor
            /// creates them.
            /// </summary>
            protected override ObservableDictionary<string, string> DiccionarioDeGALDANEXPropiedades
            {
                get
                {
                    var RetVal = new ObservableDictionary<string, string>();

                    RetVal.Add("EtiquetaDePropiedadesLine", string.Empty);
                    RetVal.Add("EtiquetaDePropiedadesMTextElevacion", string.Empty);
                    RetVal.Add("EtiquetaDePropiedadesMTextProfundidad", string.Empty);
                    RetVal.Add("EtiquetaDePropiedadesMTextArrastre", string.Empty);

                    return RetVal;
                }
            }

            /// <summary>
            /// Formats with "N", grouped with two decimals in the current culture, then calls
            /// Actualizar, because the line spans the wider of the elevation and drag texts and the
            /// depth text sits past the line end.
            /// </summary>
            internal double Arrastre
            {
                set
                {
                    using (var Transaction = Pozo.Documento.Database.TransactionManager.StartTransaction())
                    {
                        MTextArrastre = Transaction.GetObject(MTextArrastre.ObjectId, OpenMode.ForWrite) as MText;
                        MTextArrastre.Contents = value.ToString("N");
                        Pozo.Documento.Database.TransactionManager.QueueForGraphicsFlush();
                        Transaction.Commit();
                    }
                    Actualizar();
                }
            }
            internal double Elevacion
            {
                set
                {
                    using (var Transaction = Pozo.Documento.Database.TransactionManager.StartTransaction())
                    {
                        MTextElevacion = Transaction.GetObject(MTextElevacion.ObjectId, OpenMode.ForWrite) as MText;
                        MTextElevacion.Contents = value.ToString("N");
                        Pozo.Documento.Database.TransactionManager.QueueForGraphicsFlush();
                        Transaction.Commit();
                    }
                    Actualizar();
                }
            }
            /// <summary>
            /// The depth text width plays no part in the line length; Actualizar only places the
            /// text again past the line end.
            /// </summary>
            internal double Profundidad
            {
                set
                {
                    using (var Transaction = Pozo.Documento.Database.TransactionManager.StartTransaction())
                    {
                        MTextProfundidad = Transaction.GetObject(MTextProfundidad.ObjectId, OpenMode.ForWrite) as MText;
                        MTextProfundidad.Contents = value.ToString("N");
                        Pozo.Documento.Database.TransactionManager.QueueForGraphicsFlush();
                        Transaction.Commit();
                    }
                    Actualizar();
                }
            }

            /// <summary>
            /// Works in two transactions. The first creates or reattaches the leader and stores its
            /// handle on the well; the second, after InicializarGALDANEXPropiedades has loaded this
            /// label's own keys, creates or reattaches the line and texts. They are handled in the
            /// order elevation, line, depth, drag, because a new line takes its length from the
            /// elevation text and the other texts are placed from the line.
            /// </summary>
            internal EtiquetaDePropiedadesClass(Pozo Pozo) : base(Pozo.Documento)
            {
                this.Pozo = Pozo;

                Documento.Database.DisableUndoRecording(true);
                try
                {
                    using (var Transaction = Documento.Database.TransactionManager.StartTransaction())
                    {
                        var BlockTable = Transaction.GetObject(Documento.Database.BlockTableId, OpenMode.ForRead) as BlockTable;
                        var BlockTableRecord = Transaction.GetObject(BlockTable[Autodesk.AutoCAD.DatabaseServices.BlockTableRecord.ModelSpace], OpenMode.ForWrite) as BlockTableRecord;

                        if (long.TryParse(Pozo.GALDANEXPropiedades["EtiquetaDePropiedades"], out long longOut) && Documento.Database.TryGetObjectId(new Handle(longOut), out ObjectId objectId) && !objectId.IsErased)
                        {
                            MLeader = Transaction.GetObject(objectId, OpenMode.ForWrite) as MLeader;

                            MLeader.Layer = Pozo.Red.Capa.Nombre;
                            MLeader.Visible = Pozo.Visible;

                            // A reattached leader is taken to carry its line at index 0.
                            Indice = 0;
                        }
                        else
                        {
                            MLeader = new MLeader();

                            MLeader.Layer = Pozo.Red.Capa.Nombre;
                            Pozo.Red.EstiloDePozosEtiquetas.Aplicar(MLeader);
                            // The leader has no content of its own; the line and texts are
                            // separate entities laid out by this class, and an arrow size of 0
                            // leaves a plain leader line.
                            MLeader.ContentType = ContentType.NoneContent;
                            MLeader.EnableDogleg = true;
                            MLeader.DoglegLength = 1;
                            Indice = MLeader.AddLeaderLine(MLeader.AddLeader());
                            MLeader.SetArrowSize(Indice, 0);
                            // The leader runs from the centre to one radius right and two radii
                            // up: centre (0, 0) and radius 1 give a landing at (1, 2).
                            MLeader.AddFirstVertex(Indice, new Point3d(Pozo.Centro.X, Pozo.Centro.Y, 0));
                            MLeader.AddLastVertex(Indice, new Point3d(Pozo.Centro.X + Pozo.Radio, Pozo.Centro.Y + Pozo.Radio * 2, 0));
                            MLeader.Visible = Pozo.Visible;

                            BlockTableRecord.AppendEntity(MLeader);
                            Transaction.AddNewlyCreatedDBObject(MLeader, true);

                            GuardarGALDANEXPropiedades(MLeader, "ZenviTo", "ZenviToPozoEtiquetaDePropiedadesMLeader", Pozo.Handle);
                            // Stores this label's Handle on the well under the same key the
                            // reattach test reads.
                            Pozo.GALDANEXPropiedades["EtiquetaDePropiedades"] = Handle;
                        }
                        // Example: centre X 0, landing X -0.5 and dogleg 1 give 0.5 > 0, so a
                        // landing slightly left of the centre still counts as right-side.
                        Derecha = MLeader.GetLastVertex(Indice).X + MLeader.DoglegLength > Pozo.Centro.X;

                        Transaction.Commit();
                    }
                }
                catch (Autodesk.AutoCAD.Runtime.Exception E)
                {
                    SendException(System.Reflection.Assembly.GetExecutingAssembly(), E, this);
                }
                finally
                {
                    Documento.Database.DisableUndoRecording(false);
                }
                // Must run before the second transaction, which reads this label's own handle keys
                // from GALDANEXPropiedades.
                InicializarGALDANEXPropiedades();

                Documento.Database.DisableUndoRecording(true);
                try
                {
                    using (var Transaction = Documento.Database.TransactionManager.StartTransaction())
                    {
                        var BlockTable = Transaction.GetObject(Documento.Database.BlockTableId, OpenMode.ForRead) as BlockTable;
                        var BlockTableRecord = Transaction.GetObject(BlockTable[Autodesk.AutoCAD.DatabaseServices.BlockTableRecord.ModelSpace], OpenMode.ForWrite) as BlockTableRecord;

                        // The leader is reopened because the first transaction has ended; a new
                        // line reads its landing vertex and dogleg length.
                        MLeader = Transaction.GetObject(MLeader.ObjectId, OpenMode.ForWrite) as MLeader;

                        if (long.TryParse(GALDANEXPropiedades["EtiquetaDePropiedadesMTextElevacion"], out long longOut) && Documento.Database.TryGetObjectId(new Handle(longOut), out ObjectId objectId) && !objectId.IsErased)
                        {
                            MTextElevacion = Transaction.GetObject(objectId, OpenMode.ForWrite) as MText;

                            MTextElevacion.Layer = Pozo.Red.Capa.Nombre;
                            MTextElevacion.Visible = Pozo.Visible;
                        }
                        else
                        {
                            MTextElevacion = new MText();

                            MTextElevacion.Layer = Pozo.Red.Capa.Nombre;
                            Pozo.Red.EstiloDePozosEtiquetas.Aplicar(MTextElevacion);
                            Pozo.Red.EstiloDeTextoDePozosEtiquetas.Aplicar(MTextElevacion);
                            // A new elevation text starts at "0.00" anchored bottom-left, so it
                            // grows up and to the right from a location just above the line start.
                            MTextElevacion.Contents = "0.00";
                            MTextElevacion.Attachment = AttachmentPoint.BottomLeft;
                            MTextElevacion.Visible = Pozo.Visible;

                            BlockTableRecord.AppendEntity(MTextElevacion);
                            Transaction.AddNewlyCreatedDBObject(MTextElevacion, true);

                            GuardarGALDANEXPropiedades(MTextElevacion, "ZenviTo", "ZenviToPozoEtiquetaDePropiedadesMTextElevacion", Handle);
                            // Stored as the decimal handle value, the same form long.TryParse
                            // reads back on the next reopen.
                            GALDANEXPropiedades["EtiquetaDePropiedadesMTextElevacion"] = Convert.ToString(MTextElevacion.Handle.Value);
                        }

                        if (long.TryParse(GALDANEXPropiedades["EtiquetaDePropiedadesLine"], out longOut) && Documento.Database.TryGetObjectId(new Handle(longOut), out objectId) && !objectId.IsErased)
                        {
                            Line = Transaction.GetObject(objectId, OpenMode.ForWrite) as Line;

                            Line.Layer = Pozo.Red.Capa.Nombre;
                            Line.Visible = Pozo.Visible;
                        }
                        else
                        {
                            Line = new Line();

                            Line.Layer = Pozo.Red.Capa.Nombre;
                            Pozo.Red.EstiloDePozosEtiquetas.Aplicar(Line);
                            // A new line starts one dogleg length past the landing and is as long
                            // as the elevation text: landing (1, 2), dogleg 1 and width 3 give a
                            // line from (2, 2) to (5, 2).
                            Line.StartPoint = new Point3d(MLeader.GetLastVertex(Indice).X + MLeader.DoglegLength, MLeader.GetLastVertex(Indice).Y, 0);
                            Line.EndPoint = new Point3d(MLeader.GetLastVertex(Indice).X + MLeader.DoglegLength + MTextElevacion.ActualWidth, MLeader.GetLastVertex(Indice).Y, 0);
                            Line.Visible = Pozo.Visible;

                            BlockTableRecord.AppendEntity(Line);
                            Transaction.AddNewlyCreatedDBObject(Line, true);

                            // The elevation text is placed only when the line is new. Example:
                            // text size 0.2 puts it one gap of 0.05 above the line start, at (2,
                            // 2.05).
                            MTextElevacion.Location = new Point3d(Line.StartPoint.X, Line.StartPoint.Y + PORCENTAJE_DE_SEPARACION * Pozo.Red.EstiloDeTextoDePozosEtiquetas.Tamaño, 0);

                            GuardarGALDANEXPropiedades(Line, "ZenviTo", "ZenviToPozoEtiquetaDePropiedadesLine", Handle);
                            GALDANEXPropiedades["EtiquetaDePropiedadesLine"] = Convert.ToString(Line.Handle.Value);
                        }

                        if (long.TryParse(GALDANEXPropiedades["EtiquetaDePropiedadesMTextProfundidad"], out longOut) && Documento.Database.TryGetObjectId(new Handle(longOut), out objectId) && !objectId.IsErased)
                        {
                            MTextProfundidad = Transaction.GetObject(objectId, OpenMode.ForWrite) as MText;

                            MTextProfundidad.Layer = Pozo.Red.Capa.Nombre;
                            MTextProfundidad.Visible = Pozo.Visible;
                        }
                        else
                        {
                            MTextProfundidad = new MText();

                            MTextProfundidad.Layer = Pozo.Red.Capa.Nombre;
                            Pozo.Red.EstiloDePozosEtiquetas.Aplicar(MTextProfundidad);
                            Pozo.Red.EstiloDeTextoDePozosEtiquetas.Aplicar(MTextProfundidad);
                            MTextProfundidad.Contents = string.Empty;
                            MTextProfundidad.Attachment = AttachmentPoint.MiddleLeft;
                            // The depth text sits one gap past the line end, middle-left anchored:
                            // (5.05, 2) in the same example.
                            MTextProfundidad.Location = new Point3d(Line.EndPoint.X + PORCENTAJE_DE_SEPARACION * Pozo.Red.EstiloDeTextoDePozosEtiquetas.Tamaño, Line.StartPoint.Y, 0);
                            MTextProfundidad.Visible = Pozo.Visible;

                            BlockTableRecord.AppendEntity(MTextProfundidad);
                            Transaction.AddNewlyCreatedDBObject(MTextProfundidad, true);

                            GuardarGALDANEXPropiedades(MTextProfundidad, "ZenviTo", "ZenviToPozoEtiquetaDePropiedadesMTextProfundidad", Handle);
                            GALDANEXPropiedades["EtiquetaDePropiedadesMTextProfundidad"] = Convert.ToString(MTextProfundidad.Handle.Value);
                        }

                        if (long.TryParse(GALDANEXPropiedades["EtiquetaDePropiedadesMTextArrastre"], out longOut) && Documento.Database.TryGetObjectId(new Handle(longOut), out objectId) && !objectId.IsErased)
                        {
                            MTextArrastre = Transaction.GetObject(objectId, OpenMode.ForWrite) as MText;

                            MTextArrastre.Layer = Pozo.Red.Capa.Nombre;
                            MTextArrastre.Visible = Pozo.Visible;
                        }
                        else
                        {
                            MTextArrastre = new MText();

                            MTextArrastre.Layer = Pozo.Red.Capa.Nombre;
                            Pozo.Red.EstiloDePozosEtiquetas.Aplicar(MTextArrastre);
                            Pozo.Red.EstiloDeTextoDePozosEtiquetas.Aplicar(MTextArrastre);
                            MTextArrastre.Contents = string.Empty;
                            MTextArrastre.Attachment = AttachmentPoint.TopLeft;
                            // The drag text hangs one gap below the line start, top-left anchored:
                            // (2, 1.95) in the same example.
                            MTextArrastre.Location = new Point3d(Line.StartPoint.X, Line.StartPoint.Y - PORCENTAJE_DE_SEPARACION * Pozo.Red.EstiloDeTextoDePozosEtiquetas.Tamaño, 0);
                            MTextArrastre.Visible = Pozo.Visible;

                            BlockTableRecord.AppendEntity(MTextArrastre);
                            Transaction.AddNewlyCreatedDBObject(MTextArrastre, true);

                            GuardarGALDANEXPropiedades(MTextArrastre, "ZenviTo", "ZenviToPozoEtiquetaDePropiedadesMTextArrastre", Handle);
                            GALDANEXPropiedades["EtiquetaDePropiedadesMTextArrastre"] = Convert.ToString(MTextArrastre.Handle.Value);
                        }

                        // Subscribed on each construction of this label; Borrar removes the same
                        // handler before erasing the leader.
                        MLeader.Modified += new EventHandler(AjusteAlMovimiento);

                        Transaction.Commit();
                    }
                }
                catch (Autodesk.AutoCAD.Runtime.Exception E)
                {
                    SendException(System.Reflection.Assembly.GetExecutingAssembly(), E, this);
                }
                finally
                {
                    Documento.Database.DisableUndoRecording(false);
                }
            }

            /// <summary>
            /// Reopens all five entities and resynchronises layer, styles and visibility, with the
            /// same user-change rules as the identification label, then redoes the layout. The side
            /// comes from the landing: when its X plus the dogleg lies left of the centre, the line
            /// runs left and the texts use right-side attachments.
            /// </summary>
            internal void Actualizar(bool ConservarCambiosDeUsuario = true, bool Reposicionar = false)
            {
                Documento.Database.DisableUndoRecording(true);
                try
                {
                    using (var Transaction = Documento.Database.TransactionManager.StartTransaction())
                    {
                        MLeader = Transaction.GetObject(MLeader.ObjectId, OpenMode.ForWrite) as MLeader;
                        Line = Transaction.GetObject(Line.ObjectId, OpenMode.ForWrite) as Line;
                        MTextElevacion = Transaction.GetObject(MTextElevacion.ObjectId, OpenMode.ForWrite) as MText;
                        MTextProfundidad = Transaction.GetObject(MTextProfundidad.ObjectId, OpenMode.ForWrite) as MText;
                        MTextArrastre = Transaction.GetObject(MTextArrastre.ObjectId, OpenMode.ForWrite) as MText;

                        // Layers are set on every call, whether or not the Red's layer is on.
                        MLeader.Layer = Pozo.Red.Capa.Nombre;
                        Line.Layer = Pozo.Red.Capa.Nombre;
                        MTextElevacion.Layer = Pozo.Red.Capa.Nombre;
                        MTextProfundidad.Layer = Pozo.Red.Capa.Nombre;
                        MTextArrastre.Layer = Pozo.Red.Capa.Nombre;
                        if (Pozo.Red.Capa.Encendida)
                        {
                            if (ConservarCambiosDeUsuario)
                            {
                                if (!Pozo.Red.EstiloDePozosEtiquetas.TieneCambiosDeUsuario(MLeader)) Pozo.Red.EstiloDePozosEtiquetas.Aplicar(MLeader);
                                if (!Pozo.Red.EstiloDePozosEtiquetas.TieneCambiosDeUsuario(Line)) Pozo.Red.EstiloDePozosEtiquetas.Aplicar(Line);
                                if (!Pozo.Red.EstiloDePozosEtiquetas.TieneCambiosDeUsuario(MTextElevacion)) Pozo.Red.EstiloDePozosEtiquetas.Aplicar(MTextElevacion);
                                if (!Pozo.Red.EstiloDePozosEtiquetas.TieneCambiosDeUsuario(MTextProfundidad)) Pozo.Red.EstiloDePozosEtiquetas.Aplicar(MTextProfundidad);
                                if (!Pozo.Red.EstiloDePozosEtiquetas.TieneCambiosDeUsuario(MTextArrastre)) Pozo.Red.EstiloDePozosEtiquetas.Aplicar(MTextArrastre);
                                if (!Pozo.Red.EstiloDeTextoDePozosEtiquetas.TieneCambiosDeUsuario(MTextElevacion)) Pozo.Red.EstiloDeTextoDePozosEtiquetas.Aplicar(MTextElevacion);
                                if (!Pozo.Red.EstiloDeTextoDePozosEtiquetas.TieneCambiosDeUsuario(MTextProfundidad)) Pozo.Red.EstiloDeTextoDePozosEtiquetas.Aplicar(MTextProfundidad);
                                if (!Pozo.Red.EstiloDeTextoDePozosEtiquetas.TieneCambiosDeUsuario(MTextArrastre)) Pozo.Red.EstiloDeTextoDePozosEtiquetas.Aplicar(MTextArrastre);
                            }
                            else
                            {
                                Pozo.Red.EstiloDePozosEtiquetas.Aplicar(MLeader);
                                Pozo.Red.EstiloDePozosEtiquetas.Aplicar(Line);
                                Pozo.Red.EstiloDePozosEtiquetas.Aplicar(MTextElevacion);
                                Pozo.Red.EstiloDePozosEtiquetas.Aplicar(MTextProfundidad);
                                Pozo.Red.EstiloDePozosEtiquetas.Aplicar(MTextArrastre);
                                Pozo.Red.EstiloDeTextoDePozosEtiquetas.Aplicar(MTextElevacion);
                                Pozo.Red.EstiloDeTextoDePozosEtiquetas.Aplicar(MTextProfundidad);
                                Pozo.Red.EstiloDeTextoDePozosEtiquetas.Aplicar(MTextArrastre);
                            }
                        }

                        // Arrow size 0 and dogleg length 1 are written on every refresh, replacing
                        // any edit made to them on the leader.
                        MLeader.SetArrowSize(Indice, 0);
                        MLeader.DoglegLength = 1;
                        if (Reposicionar)
                        {
                            // Restores the default leader geometry from the current centre and
                            // radius, as for a new label.
                            MLeader.SetFirstVertex(Indice, new Point3d(Pozo.Centro.X, Pozo.Centro.Y, 0));
                            MLeader.SetLastVertex(Indice, new Point3d(Pozo.Centro.X + Pozo.Radio, Pozo.Centro.Y + Pozo.Radio * 2, 0));
                        }
                        // Example: centre X 0 and landing (-3, 2) give -3 + 1 = -2 < 0, so the
                        // line starts at (-4, 2) and runs left by the wider of the elevation and
                        // drag texts; with width 3 it ends at (-7, 2) and the depth text is
                        // right-anchored at (-7.05, 2).
                        if (MLeader.GetLastVertex(Indice).X + MLeader.DoglegLength < Pozo.Centro.X)
                        {
                            Line = Transaction.GetObject(Line.ObjectId, OpenMode.ForWrite) as Line;
                            MTextElevacion = Transaction.GetObject(MTextElevacion.ObjectId, OpenMode.ForWrite) as MText;
                            MTextElevacion.Attachment = AttachmentPoint.BottomRight;
                            MTextProfundidad = Transaction.GetObject(MTextProfundidad.ObjectId, OpenMode.ForWrite) as MText;
                            MTextProfundidad.Attachment = AttachmentPoint.MiddleRight;
                            MTextArrastre = Transaction.GetObject(MTextArrastre.ObjectId, OpenMode.ForWrite) as MText;
                            MTextArrastre.Attachment = AttachmentPoint.TopRight;
                            Line.StartPoint = new Point3d(MLeader.GetLastVertex(Indice).X - MLeader.DoglegLength, MLeader.GetLastVertex(Indice).Y, 0);
                            // The line spans the wider of the elevation and drag texts so both fit
                            // over and under it; the depth text width is not used.
                            Line.EndPoint = new Point3d(Line.StartPoint.X - (MTextElevacion.ActualWidth > MTextArrastre.ActualWidth ? MTextElevacion.ActualWidth : MTextArrastre.ActualWidth), Line.StartPoint.Y, 0);

                            MTextElevacion.Location = new Point3d(Line.StartPoint.X, Line.StartPoint.Y + PORCENTAJE_DE_SEPARACION * Pozo.Red.EstiloDeTextoDePozosEtiquetas.Tamaño, 0);
                            MTextProfundidad.Location = new Point3d(Line.EndPoint.X - PORCENTAJE_DE_SEPARACION * Pozo.Red.EstiloDeTextoDePozosEtiquetas.Tamaño, Line.StartPoint.Y, 0);
                            MTextArrastre.Location = new Point3d(Line.StartPoint.X, Line.StartPoint.Y - PORCENTAJE_DE_SEPARACION * Pozo.Red.EstiloDeTextoDePozosEtiquetas.Tamaño, 0);
                        }
                        else
                        {
                            Line = Transaction.GetObject(Line.ObjectId, OpenMode.ForWrite) as Line;
                            MTextElevacion = Transaction.GetObject(MTextElevacion.ObjectId, OpenMode.ForWrite) as MText;
                            MTextElevacion.Attachment = AttachmentPoint.BottomLeft;
                            MTextProfundidad = Transaction.GetObject(MTextProfundidad.ObjectId, OpenMode.ForWrite) as MText;
                            MTextProfundidad.Attachment = AttachmentPoint.MiddleLeft;
                            MTextArrastre = Transaction.GetObject(MTextArrastre.ObjectId, OpenMode.ForWrite) as MText;
                            MTextArrastre.Attachment = AttachmentPoint.TopLeft;
                            Line.StartPoint = new Point3d(MLeader.GetLastVertex(Indice).X + MLeader.DoglegLength, MLeader.GetLastVertex(Indice).Y, 0);
                            Line.EndPoint = new Point3d(Line.StartPoint.X + (MTextElevacion.ActualWidth > MTextArrastre.ActualWidth ? MTextElevacion.ActualWidth : MTextArrastre.ActualWidth), Line.StartPoint.Y, 0);

                            MTextElevacion.Location = new Point3d(Line.StartPoint.X, Line.StartPoint.Y + PORCENTAJE_DE_SEPARACION * Pozo.Red.EstiloDeTextoDePozosEtiquetas.Tamaño, 0);
                            MTextProfundidad.Location = new Point3d(Line.EndPoint.X + PORCENTAJE_DE_SEPARACION * Pozo.Red.EstiloDeTextoDePozosEtiquetas.Tamaño, Line.StartPoint.Y, 0);
                            MTextArrastre.Location = new Point3d(Line.StartPoint.X, Line.StartPoint.Y - PORCENTAJE_DE_SEPARACION * Pozo.Red.EstiloDeTextoDePozosEtiquetas.Tamaño, 0);
                        }

                        // Visibility copies the circle, so a hidden well keeps hidden label parts.
                        MLeader.Visible = Pozo.Visible;
                        Line.Visible = Pozo.Visible;
                        MTextElevacion.Visible = Pozo.Visible;
                        MTextProfundidad.Visible = Pozo.Visible;
                        MTextArrastre.Visible = Pozo.Visible;

                        Transaction.Commit();
                    }
                }
                catch (Autodesk.AutoCAD.Runtime.Exception E)
                {
                    SendException(System.Reflection.Assembly.GetExecutingAssembly(), E, this);
                }
                finally
                {
                    Documento.Database.DisableUndoRecording(false);
                }
            }
            /// <summary>
            /// Removes the Modified handler before erasing. The new delegate wraps the same method
            /// on the same instance, which delegate equality matches with the one added in the
            /// constructor.
            /// </summary>
            internal void Borrar()
            {
                Documento.Database.DisableUndoRecording(true);
                Documento.EraseProtection.Disable();
                try
                {
                    using (var Transaction = Documento.Database.TransactionManager.StartTransaction())
                    {
                        MLeader = Transaction.GetObject(MLeader.ObjectId, OpenMode.ForWrite) as MLeader;
                        MLeader.Modified -= new EventHandler(AjusteAlMovimiento);
                        MLeader.Erase(true);
                        Line = Transaction.GetObject(Line.ObjectId, OpenMode.ForWrite) as Line;
                        Line.Erase(true);
                        MTextElevacion = Transaction.GetObject(MTextElevacion.ObjectId, OpenMode.ForWrite) as MText;
                        MTextElevacion.Erase(true);
                        MTextProfundidad = Transaction.GetObject(MTextProfundidad.ObjectId, OpenMode.ForWrite) as MText;
                        MTextProfundidad.Erase(true);
                        MTextArrastre = Transaction.GetObject(MTextArrastre.ObjectId, OpenMode.ForWrite) as MText;
                        MTextArrastre.Erase(true);

                        Transaction.Commit();
                    }
                }
                catch (Autodesk.AutoCAD.Runtime.Exception E)
                {
                    SendException(System.Reflection.Assembly.GetExecutingAssembly(), E, this);
                }
                finally
                {
                    Documento.Database.DisableUndoRecording(false);
                    Documento.EraseProtection.Enable();
                }
            }
            private void AjustarPorLaDerecha(bool AjustarAlMovimiento = false)
            {
                Documento.Database.DisableUndoRecording(true);
                try
                {
                    using (var Transaction = Documento.Database.TransactionManager.StartTransaction())
                    {
                        MLeader = Transaction.GetObject(MLeader.ObjectId, OpenMode.ForWrite) as MLeader;

                        MLeader.SetArrowSize(Indice, 0);
                        MLeader.DoglegLength = 1;
                        if (AjustarAlMovimiento)
                        {
                            MLeader.SetFirstVertex(Indice, new Point3d(Pozo.Centro.X, Pozo.Centro.Y, 0));
                            MLeader.SetLastVertex(Indice, new Point3d(Pozo.Centro.X + Pozo.Red.RadioDePozos, Pozo.Centro.Y + Pozo.Red.RadioDePozos * 2, 0));
                        }

                        Line = Transaction.GetObject(Line.ObjectId, OpenMode.ForWrite) as Line;
                        MTextElevacion = Transaction.GetObject(MTextElevacion.ObjectId, OpenMode.ForWrite) as MText;
                        MTextProfundidad = Transaction.GetObject(MTextProfundidad.ObjectId, OpenMode.ForWrite) as MText;
                        MTextArrastre = Transaction.GetObject(MTextArrastre.ObjectId, OpenMode.ForWrite) as MText;
                        if (AjustarAlMovimiento)
                        {
                            Line.StartPoint = new Point3d(MLeader.GetLastVertex(Indice).X + MLeader.DoglegLength, MLeader.GetLastVertex(Indice).Y, 0);
                            Line.EndPoint = new Point3d(Line.StartPoint.X + (MTextElevacion.ActualWidth > MTextArrastre.ActualWidth ? MTextElevacion.ActualWidth : MTextArrastre.ActualWidth), Line.StartPoint.Y, 0);

                            MTextElevacion.Location = new Point3d(Line.StartPoint.X, Line.StartPoint.Y + PORCENTAJE_DE_SEPARACION * Pozo.Red.EstiloDeTextoDePozosEtiquetas.Tamaño, 0);
                            MTextProfundidad.Location = new Point3d(Line.EndPoint.X + PORCENTAJE_DE_SEPARACION * Pozo.Red.EstiloDeTextoDePozosEtiquetas.Tamaño, Line.StartPoint.Y, 0);
                            MTextArrastre.Location = new Point3d(Line.StartPoint.X, Line.StartPoint.Y - PORCENTAJE_DE_SEPARACION * Pozo.Red.EstiloDeTextoDePozosEtiquetas.Tamaño, 0);
                        }

                        Transaction.Commit();
                    }
                }
                catch (Autodesk.AutoCAD.Runtime.Exception E)
                {
                    SendException(System.Reflection.Assembly.GetExecutingAssembly(), E, this);
                }
                finally
                {
                    Documento.Database.DisableUndoRecording(false);
                }
            }
            /// <summary>
            /// True for any of the five entities, so picking the line or a text counts as picking
            /// this label.
            /// </summary>
            internal bool Contiene(ObjectId ObjectId)
            {
                return MLeader.ObjectId == ObjectId || Line.ObjectId == ObjectId || MTextElevacion.ObjectId == ObjectId || MTextProfundidad.ObjectId == ObjectId || MTextArrastre.ObjectId == ObjectId;
            }
            /// <summary>
            /// Modified handler on the leader. It locks the document so the database can be written
            /// from the callback, reads the landing from the cached leader that raised the event,
            /// and opens only the line and texts to redo the left or right layout with the same
            /// formulas as Actualizar.
            /// </summary>
            private void AjusteAlMovimiento(object Objeto, EventArgs Evento)
            {
                using (Documento.LockDocument())
                {
                    // Same side test as Actualizar, so dragging the landing across the centre
                    // flips all three texts to the other side.
                    if (MLeader.GetLastVertex(Indice).X + MLeader.DoglegLength < Pozo.Centro.X)
                    {
                        Documento.Database.DisableUndoRecording(true);
                        try
                        {
                            // An open-close transaction opens the objects directly instead of
                            // nesting in a transaction that may be running when the event fires.
                            using (var Transaction = Documento.Database.TransactionManager.StartOpenCloseTransaction())
                            {
                                Line = Transaction.GetObject(Line.ObjectId, OpenMode.ForWrite) as Line;
                                MTextElevacion = Transaction.GetObject(MTextElevacion.ObjectId, OpenMode.ForWrite) as MText;
                                MTextElevacion.Attachment = AttachmentPoint.BottomRight;
                                MTextProfundidad = Transaction.GetObject(MTextProfundidad.ObjectId, OpenMode.ForWrite) as MText;
                                MTextProfundidad.Attachment = AttachmentPoint.MiddleRight;
                                MTextArrastre = Transaction.GetObject(MTextArrastre.ObjectId, OpenMode.ForWrite) as MText;
                                MTextArrastre.Attachment = AttachmentPoint.TopRight;
                                Line.StartPoint = new Point3d(MLeader.GetLastVertex(Indice).X - MLeader.DoglegLength, MLeader.GetLastVertex(Indice).Y, 0);
                                Line.EndPoint = new Point3d(Line.StartPoint.X - (MTextElevacion.ActualWidth > MTextArrastre.ActualWidth ? MTextElevacion.ActualWidth : MTextArrastre.ActualWidth), Line.StartPoint.Y, 0);

                                MTextElevacion.Location = new Point3d(Line.StartPoint.X, Line.StartPoint.Y + PORCENTAJE_DE_SEPARACION * Pozo.Red.EstiloDeTextoDePozosEtiquetas.Tamaño, 0);
                                MTextProfundidad.Location = new Point3d(Line.EndPoint.X - PORCENTAJE_DE_SEPARACION * Pozo.Red.EstiloDeTextoDePozosEtiquetas.Tamaño, Line.StartPoint.Y, 0);
                                MTextArrastre.Location = new Point3d(Line.StartPoint.X, Line.StartPoint.Y - PORCENTAJE_DE_SEPARACION * Pozo.Red.EstiloDeTextoDePozosEtiquetas.Tamaño, 0);

                                Transaction.Commit();
                            }
                        }
                        catch (Autodesk.AutoCAD.Runtime.Exception E)
                        {
                            SendException(System.Reflection.Assembly.GetExecutingAssembly(), E, this);
                        }
                        finally
                        {
                            Documento.Database.DisableUndoRecording(false);
                        }
                    }
                    else
                    {
                        Documento.Database.DisableUndoRecording(true);
                        try
                        {
                            using (var Transaction = Documento.Database.TransactionManager.StartOpenCloseTransaction())
                            {
                                Line = Transaction.GetObject(Line.ObjectId, OpenMode.ForWrite) as Line;
                                MTextElevacion = Transaction.GetObject(MTextElevacion.ObjectId, OpenMode.ForWrite) as MText;
                                MTextElevacion.Attachment = AttachmentPoint.BottomLeft;
                                MTextProfundidad = Transaction.GetObject(MTextProfundidad.ObjectId, OpenMode.ForWrite) as MText;
                                MTextProfundidad.Attachment = AttachmentPoint.MiddleLeft;
                                MTextArrastre = Transaction.GetObject(MTextArrastre.ObjectId, OpenMode.ForWrite) as MText;
                                MTextArrastre.Attachment = AttachmentPoint.TopLeft;
                                Line.StartPoint = new Point3d(MLeader.GetLastVertex(Indice).X + MLeader.DoglegLength, MLeader.GetLastVertex(Indice).Y, 0);
                                Line.EndPoint = new Point3d(Line.StartPoint.X + (MTextElevacion.ActualWidth > MTextArrastre.ActualWidth ? MTextElevacion.ActualWidth : MTextArrastre.ActualWidth), Line.StartPoint.Y, 0);

                                MTextElevacion.Location = new Point3d(Line.StartPoint.X, Line.StartPoint.Y + PORCENTAJE_DE_SEPARACION * Pozo.Red.EstiloDeTextoDePozosEtiquetas.Tamaño, 0);
                                MTextProfundidad.Location = new Point3d(Line.EndPoint.X + PORCENTAJE_DE_SEPARACION * Pozo.Red.EstiloDeTextoDePozosEtiquetas.Tamaño, Line.StartPoint.Y, 0);
                                MTextArrastre.Location = new Point3d(Line.StartPoint.X, Line.StartPoint.Y - PORCENTAJE_DE_SEPARACION * Pozo.Red.EstiloDeTextoDePozosEtiquetas.Tamaño, 0);

                                Transaction.Commit();
                            }
                        }
                        catch (Autodesk.AutoCAD.Runtime.Exception E)
                        {
                            SendException(System.Reflection.Assembly.GetExecutingAssembly(), E, this);
                        }
                        finally
                        {
                            Documento.Database.DisableUndoRecording(false);
                        }
                    }
                }
            }
        }

        internal SeleccionClass Seleccion;
        /// <summary>
        /// Highlight shown while a command works on a well: two diameters of the circle at right
        /// angles, hidden by default, that a worker thread spins while shown. Their handles are
        /// kept on the well under "SeleccionDerecha" and "SeleccionIzquierda".
        /// </summary>
        internal class SeleccionClass
        {
            private Line SeleccionDerecha;
            private Line SeleccionIzquierda;
            private readonly Pozo Pozo;
            /// <summary>
            /// Loop flag for the worker thread: Mostrar sets it before starting the thread and
            /// Ocultar clears it so the loop ends at its next check.
            /// </summary>
            private bool Girar;

            /// <summary>
            /// Reattaches or creates both lines with the same handle test as the labels; they use
            /// the label style, start hidden and are tagged with the well as parent.
            /// </summary>
            internal SeleccionClass( Pozo Pozo)
            {
                this.Pozo = Pozo;

                Pozo.Documento.Database.DisableUndoRecording(true);
                try
                {
                    using (var Transaction = Pozo.Documento.Database.TransactionManager.StartTransaction())
                    {
                        var BlockTable = Transaction.GetObject(Pozo.Documento.Database.BlockTableId, OpenMode.ForRead) as BlockTable;
                        var BlockTableRecord = Transaction.GetObject(BlockTable[Autodesk.AutoCAD.DatabaseServices.BlockTableRecord.ModelSpace], OpenMode.ForWrite) as BlockTableRecord;

                        if (long.TryParse(Pozo.GALDANEXPropiedades["SeleccionDerecha"], out long longOut) && Pozo.Documento.Database.TryGetObjectId(new Handle(longOut), out ObjectId objectId) && !objectId.IsErased)
                        {
                            SeleccionDerecha = Transaction.GetObject(objectId, OpenMode.ForWrite) as Line;

                            SeleccionDerecha.Layer = Pozo.Red.Capa.Nombre;
                            SeleccionDerecha.Visible = false;
                        }
                        else
                        {
                            SeleccionDerecha = new Line();

                            SeleccionDerecha.Layer = Pozo.Red.Capa.Nombre;
                            Pozo.Red.EstiloDePozosEtiquetas.Aplicar(SeleccionDerecha);
                            SeleccionDerecha.Visible = false;

                            BlockTableRecord.AppendEntity(SeleccionDerecha);
                            Transaction.AddNewlyCreatedDBObject(SeleccionDerecha, true);

                            GuardarGALDANEXPropiedades(SeleccionDerecha, "ZenviTo", "ZenviToPozoSeleccionDerecha", Pozo.Handle);
                            Pozo.GALDANEXPropiedades["SeleccionDerecha"] = Convert.ToString(SeleccionDerecha.Handle.Value);
                        }

                        if (long.TryParse(Pozo.GALDANEXPropiedades["SeleccionIzquierda"], out longOut) && Pozo.Documento.Database.TryGetObjectId(new Handle(longOut), out objectId) && !objectId.IsErased)
                        {
                            SeleccionIzquierda = Transaction.GetObject(objectId, OpenMode.ForWrite) as Line;

                            SeleccionIzquierda.Layer = Pozo.Red.Capa.Nombre;
                            SeleccionIzquierda.Visible = false;
                        }
                        else
                        {
                            SeleccionIzquierda = new Line();

                            SeleccionIzquierda.Layer = Pozo.Red.Capa.Nombre;
                            Pozo.Red.EstiloDePozosEtiquetas.Aplicar(SeleccionIzquierda);
                            SeleccionIzquierda.Visible = false;

                            BlockTableRecord.AppendEntity(SeleccionIzquierda);
                            Transaction.AddNewlyCreatedDBObject(SeleccionIzquierda, true);

                            GuardarGALDANEXPropiedades(SeleccionIzquierda, "ZenviTo", "ZenviToPozoSeleccionIzquierda", Pozo.Handle);
                            Pozo.GALDANEXPropiedades["SeleccionIzquierda"] = Convert.ToString(SeleccionIzquierda.Handle.Value);
                        }

                        Transaction.Commit();
                    }
                }
                catch (Autodesk.AutoCAD.Runtime.Exception E)
                {
                    SendException(System.Reflection.Assembly.GetExecutingAssembly(), E, this);
                }
                finally
                {
                    Pozo.Documento.Database.DisableUndoRecording(false);
                }
            }

            /// <summary>
            /// Signature used to marshal Animation onto the synchronizer's thread.
            /// </summary>
            private delegate void AnimationDelegate(double AnguloIzquierdo, double AnguloDerecho);
            /// <summary>
            /// Sets each line as a diameter through the centre at the given angle, with endpoints
            /// centre ± radius·(cos, sin). Example: centre (0, 0), radius 1 and angles 0 and π/2
            /// give (1, 0)–(-1, 0) and (0, 1)–(0, -1).
            /// </summary>
            private void Animation(double AnguloIzquierdo, double AnguloDerecho)
            {
                // The document is locked because this runs on each frame of the animation loop,
                // outside the command that showed the cross.
                using (Pozo.Documento.LockDocument())
                {
                    Pozo.Documento.Database.DisableUndoRecording(true);
                    try
                    {
                        using (var Transaction = Pozo.Documento.Database.TransactionManager.StartTransaction())
                        {
                            var x1 = Pozo.Centro.X + Pozo.Radio * Math.Cos(AnguloIzquierdo);
                            var y1 = Pozo.Centro.Y + Pozo.Radio * Math.Sin(AnguloIzquierdo);
                            var x01 = Pozo.Centro.X - Pozo.Radio * Math.Cos(AnguloIzquierdo);
                            var y01 = Pozo.Centro.Y - Pozo.Radio * Math.Sin(AnguloIzquierdo);
                            var x2 = Pozo.Centro.X + Pozo.Radio * Math.Cos(AnguloDerecho);
                            var y2 = Pozo.Centro.Y + Pozo.Radio * Math.Sin(AnguloDerecho);
                            var x02 = Pozo.Centro.X - Pozo.Radio * Math.Cos(AnguloDerecho);
                            var y02 = Pozo.Centro.Y - Pozo.Radio * Math.Sin(AnguloDerecho);

                            SeleccionIzquierda = Transaction.GetObject(SeleccionIzquierda.ObjectId, OpenMode.ForWrite) as Line;
                            SeleccionIzquierda.StartPoint = new Point3d(x1, y1, 0);
                            SeleccionIzquierda.EndPoint = new Point3d(x01, y01, 0);
                            SeleccionDerecha = Transaction.GetObject(SeleccionDerecha.ObjectId, OpenMode.ForWrite) as Line;
                            SeleccionDerecha.StartPoint = new Point3d(x2, y2, 0);
                            SeleccionDerecha.EndPoint = new Point3d(x02, y02, 0);

                            Transaction.Commit();
                        }
                    }
                    catch (Autodesk.AutoCAD.Runtime.Exception E)
                    {
                        SendException(System.Reflection.Assembly.GetExecutingAssembly(), E, this);
                    }
                    finally
                    {
                        Pozo.Documento.Database.DisableUndoRecording(false);
                    }
                }
                // UpdateScreen after the lock is released repaints the frame without a
                // regeneration.
                Pozo.Documento.Editor.UpdateScreen();
            }
            /// <summary>
            /// Restyles both lines on every call, without checking for user changes, and keeps them
            /// hidden.
            /// </summary>
            internal void Actualizar()
            {
                Pozo.Documento.Database.DisableUndoRecording(true);
                try
                {
                    using (var Transaction = Pozo.Documento.Database.TransactionManager.StartTransaction())
                    {
                        SeleccionDerecha = Transaction.GetObject(SeleccionDerecha.ObjectId, OpenMode.ForWrite) as Line;
                        Pozo.Red.EstiloDePozosEtiquetas.Aplicar(SeleccionDerecha);
                        SeleccionDerecha.Visible = false;
                        SeleccionIzquierda = Transaction.GetObject(SeleccionIzquierda.ObjectId, OpenMode.ForWrite) as Line;
                        Pozo.Red.EstiloDePozosEtiquetas.Aplicar(SeleccionIzquierda);
                        SeleccionIzquierda.Visible = false;

                        Transaction.Commit();
                    }
                }
                catch (Autodesk.AutoCAD.Runtime.Exception E)
                {
                    SendException(System.Reflection.Assembly.GetExecutingAssembly(), E, this);
                }
                finally
                {
                    Pozo.Documento.Database.DisableUndoRecording(false);
                }
            }
            /// <summary>
            /// Erases both lines under the same erase-protection and undo bracket as the labels.
            /// </summary>
            internal void Borrar()
            {
                Pozo.Documento.Database.DisableUndoRecording(true);
                Pozo.Documento.EraseProtection.Disable();
                try
                {
                    using (var Transaction = Pozo.Documento.Database.TransactionManager.StartTransaction())
                    {
                        SeleccionDerecha = Transaction.GetObject(SeleccionDerecha.ObjectId, OpenMode.ForWrite) as Line;
                        SeleccionDerecha.Erase(true);

                        SeleccionIzquierda = Transaction.GetObject(SeleccionIzquierda.ObjectId, OpenMode.ForWrite) as Line;
                        SeleccionIzquierda.Erase(true);

                        Transaction.Commit();
                    }
                }
                catch (Autodesk.AutoCAD.Runtime.Exception E)
                {
                    SendException(System.Reflection.Assembly.GetExecutingAssembly(), E, this);
                }
                finally
                {
                    Pozo.Documento.Database.DisableUndoRecording(false);
                    Pozo.Documento.EraseProtection.Enable();
                }
            }
            /// <summary>
            /// Runs on its own thread: every 25 ms both angles advance by π/18 (10°) and one frame
            /// is drawn, through Synchronizer.Invoke when this thread is not the synchronizer's.
            /// The cross looks the same every 90°, so the picture repeats every 9 frames, about 225
            /// ms plus drawing time.
            /// </summary>
            private void IniciarAnimation()
            {
                double anguloIzquierdo = 0;
                double anguloDerecho = Math.PI / 2;
                while (Girar)
                {
                    if (ZenviTo.Aplicacion.Synchronizer.InvokeRequired) ZenviTo.Aplicacion.Synchronizer.Invoke(new AnimationDelegate(Animation), new object[] { anguloIzquierdo, anguloDerecho });
                    else Animation(anguloIzquierdo, anguloDerecho);
                    anguloIzquierdo += Math.PI / 18;
                    anguloDerecho += Math.PI / 18;
                    Thread.Sleep(25);
                }
            }
            /// <summary>
            /// Shows the lines in a transaction, then starts a new animation thread on each call.
            /// </summary>
            internal void Mostrar()
            {
                Girar = true;
                Pozo.Documento.Database.DisableUndoRecording(true);
                try
                {
                    using (var Transaction = Pozo.Documento.Database.TransactionManager.StartTransaction())
                    {
                        SeleccionIzquierda = Transaction.GetObject(SeleccionIzquierda.ObjectId, OpenMode.ForWrite) as Line;
                        SeleccionIzquierda.Visible = true;
                        SeleccionDerecha = Transaction.GetObject(SeleccionDerecha.ObjectId, OpenMode.ForWrite) as Line;
                        SeleccionDerecha.Visible = true;

                        Transaction.Commit();
                    }
                }
                catch (Autodesk.AutoCAD.Runtime.Exception E)
                {
                    SendException(System.Reflection.Assembly.GetExecutingAssembly(), E, this);
                }
                finally
                {
                    Pozo.Documento.Database.DisableUndoRecording(false);
                }
                new Thread(IniciarAnimation).Start();
            }
            /// <summary>
            /// Clears Girar first so the worker loop ends on its next check, then hides both lines
            /// in this transaction.
            /// </summary>
            internal void Ocultar()
            {
                Girar = false;
                Pozo.Documento.Database.DisableUndoRecording(true);
                try
                {
                    using (var Transaction = Pozo.Documento.Database.TransactionManager.StartTransaction())
                    {
                        SeleccionIzquierda = Transaction.GetObject(SeleccionIzquierda.ObjectId, OpenMode.ForWrite) as Line;
                        SeleccionIzquierda.Visible = false;
                        SeleccionDerecha = Transaction.GetObject(SeleccionDerecha.ObjectId, OpenMode.ForWrite) as Line;
                        SeleccionDerecha.Visible = false;

                        Transaction.Commit();
                    }
                }
                catch (Autodesk.AutoCAD.Runtime.Exception E)
                {
                    SendException(System.Reflection.Assembly.GetExecutingAssembly(), E, this);
                }
                finally
                {
                    Pozo.Documento.Database.DisableUndoRecording(false);
                }
            }
        }

        /// <summary>
        /// This creates a new manhole circle in model space at Centro, flattened to Z 0, and then
        /// creates or reattaches all its labels. InicializarGALDANEXPropiedades must run before the
        /// labels, because they read and write handle keys in GALDANEXPropiedades.
        /// </summary>
        internal Pozo(Red Red, string Id, Point3d Centro) : base(Red.Documento)
        {
            // Red is assigned first because the selection and label constructors read Pozo.Red for
            // layer, styles and radius.
            this.Red = Red;
            Documento = Red.Documento;

            Documento.Database.DisableUndoRecording(true);
            try
            {
                using (var Transaction = Documento.Database.TransactionManager.StartTransaction())
                {
                    var BlockTable = Transaction.GetObject(Documento.Database.BlockTableId, OpenMode.ForRead) as BlockTable;
                    var BlockTableRecord = Transaction.GetObject(BlockTable[Autodesk.AutoCAD.DatabaseServices.BlockTableRecord.ModelSpace], OpenMode.ForWrite) as BlockTableRecord;

                    Circle = new Circle();

                    Circle.Layer = Red.Capa.Nombre;
                    Red.EstiloDePozos.Aplicar(Circle);
                    Circle.Center = new Point3d(Centro.X, Centro.Y, 0);
                    // New wells take the Red's standard radius.
                    Circle.Radius = Red.RadioDePozos;

                    BlockTableRecord.AppendEntity(Circle);
                    Transaction.AddNewlyCreatedDBObject(Circle, true);

                    Transaction.Commit();
                }
            }
            catch (Autodesk.AutoCAD.Runtime.Exception E)
            {
                SendException(System.Reflection.Assembly.GetExecutingAssembly(), E, this);
            }
            finally
            {
                Documento.Database.DisableUndoRecording(false);
            }
            InicializarGALDANEXPropiedades();

            // Written straight into the store: the Id setter would write to labels that do not
            // exist yet, and a new identification label takes its first text from this key.
            GALDANEXPropiedades["Id"] = Id;

            // The selection cross is created before the labels and needs only the handle keys.
            Seleccion = new SeleccionClass(this);
            EtiquetaDeIdentificacion = new EtiquetaDeIdentificacionClass(this);
            // EtiquetaDeTipo must come after EtiquetaDeIdentificacion, because a new type label is
            // placed under the identification label's location.
            EtiquetaDeTipo = new EtiquetaDeTipoClass(this);
            EtiquetaDePropiedades = new EtiquetaDePropiedadesClass(this);
            // SentidoDeFlujo comes last; its constructor only reattaches stored marks and draws
            // nothing until Actualizar.
            SentidoDeFlujo = new SentidoDeFlujoClass(this);
        }
        /// <summary>
        /// Creates the well attached to a regulation well. The circle copies the regulation well's
        /// centre and radius and is hidden, so every label created after it is hidden too. The
        /// two-way link is set only after all parts exist: the regulation well gets this well as
        /// PozoDeVisita and this well stores the regulation well's handle.
        /// </summary>
        internal Pozo(Red Red, string Id, SistemaDeRegulacion.Pozo PozoDeRegulacion) : base(Red.Documento)
        {
            this.Red = Red;
            Documento = Red.Documento;

            Documento.Database.DisableUndoRecording(true);
            try
            {
                using (var Transaction = Documento.Database.TransactionManager.StartTransaction())
                {
                    var BlockTable = Transaction.GetObject(Documento.Database.BlockTableId, OpenMode.ForRead) as BlockTable;
                    var BlockTableRecord = Transaction.GetObject(BlockTable[Autodesk.AutoCAD.DatabaseServices.BlockTableRecord.ModelSpace], OpenMode.ForWrite) as BlockTableRecord;

                    Circle = new Circle();

                    Circle.Layer = Red.Capa.Nombre;
                    Red.EstiloDePozos.Aplicar(Circle);
                    Circle.Center = new Point3d(PozoDeRegulacion.Centro.X, PozoDeRegulacion.Centro.Y, 0);
                    Circle.Radius = PozoDeRegulacion.Radio;
                    Circle.Visible = false;

                    BlockTableRecord.AppendEntity(Circle);
                    Transaction.AddNewlyCreatedDBObject(Circle, true);

                    Transaction.Commit();
                }
            }
            catch (Autodesk.AutoCAD.Runtime.Exception E)
            {
                SendException(System.Reflection.Assembly.GetExecutingAssembly(), E, this);
            }
            finally
            {
                Documento.Database.DisableUndoRecording(false);
            }
            InicializarGALDANEXPropiedades();

            GALDANEXPropiedades["Id"] = Id;

            Seleccion = new SeleccionClass(this);
            EtiquetaDeIdentificacion = new EtiquetaDeIdentificacionClass(this);
            EtiquetaDeTipo = new EtiquetaDeTipoClass(this);
            EtiquetaDePropiedades = new EtiquetaDePropiedadesClass(this);
            SentidoDeFlujo = new SentidoDeFlujoClass(this);

            PozoDeRegulacion.PozoDeVisita = this;
            this.PozoDeRegulacion = PozoDeRegulacion;
        }
        /// <summary>
        /// This reopens a manhole from an existing circle in the drawing. Labels are reattached
        /// through the handles stored in GALDANEXPropiedades, and any label whose handle is missing
        /// or erased is recreated.
        /// </summary>
        internal Pozo(Red Red, ObjectId ObjectId) : base(Red.Documento)
        {
            this.Red = Red;
            Documento = Red.Documento;

            try
            {
                using (var Transaction = Documento.Database.TransactionManager.StartTransaction())
                {
                    // The existing circle is kept as it is apart from its layer, which follows the
                    // Red.
                    Circle = Transaction.GetObject(ObjectId, OpenMode.ForWrite) as Circle;
                    Circle.Layer = Red.Capa.Nombre;

                    Transaction.Commit();
                }
            }
            catch (Autodesk.AutoCAD.Runtime.Exception E)
            {
                SendException(System.Reflection.Assembly.GetExecutingAssembly(), E, this);
            }

            // This constructor assigns no Id; the labels read the Id and every handle from what
            // this call leaves in GALDANEXPropiedades.
            InicializarGALDANEXPropiedades();

            Seleccion = new SeleccionClass(this);
            EtiquetaDeIdentificacion = new EtiquetaDeIdentificacionClass(this);
            EtiquetaDeTipo = new EtiquetaDeTipoClass(this);
            EtiquetaDePropiedades = new EtiquetaDePropiedadesClass(this);
            SentidoDeFlujo = new SentidoDeFlujoClass(this);
        }
        /// <summary>
        /// Refreshes the circle, then the selection cross, both text labels, the property label,
        /// the flow marks when the Red uses flow direction, and the linked regulation well. The
        /// radius is reset to Red.RadioDePozos together with the style, so a resized circle keeps
        /// its size only while ConservarCambiosDeUsuario is true and TieneCambiosDeUsuario reports
        /// the change.
        /// </summary>
        internal void Actualizar(bool ConservarCambiosDeUsuario = true, bool Reposicionar = false)
        {
            Documento.Database.DisableUndoRecording(true);
            try
            {
                using (var Transaction = Documento.Database.TransactionManager.StartTransaction())
                {
                    Circle = Transaction.GetObject(Circle.ObjectId, OpenMode.ForWrite) as Circle;

                    Circle.Layer = Red.Capa.Nombre;
                    // Styles are reapplied only while the Red's layer is on; the layer itself is
                    // set either way.
                    if (Red.Capa.Encendida)
                    {
                        if (ConservarCambiosDeUsuario)
                        {
                            if (!Red.EstiloDePozos.TieneCambiosDeUsuario(Circle))
                            {
                                Red.EstiloDePozos.Aplicar(Circle);
                                Circle.Radius = Red.RadioDePozos;
                            }
                        }
                        else
                        {
                            Red.EstiloDePozos.Aplicar(Circle);
                            Circle.Radius = Red.RadioDePozos;
                        }
                    }
                    // A well tied to a regulation well is hidden again after restyling; no branch
                    // here makes a hidden circle visible.
                    if (TienePozoDeRegulacion) Circle.Visible = false;

                    Transaction.Commit();
                }
            }
            catch (Autodesk.AutoCAD.Runtime.Exception E)
            {
                SendException(System.Reflection.Assembly.GetExecutingAssembly(), E, this);
            }
            finally
            {
                Documento.Database.DisableUndoRecording(false);
            }
            // The parts are refreshed after the circle's transaction commits, so they read the
            // updated radius and visibility.
            Seleccion.Actualizar();
            EtiquetaDeIdentificacion.Actualizar(ConservarCambiosDeUsuario, Reposicionar);
            EtiquetaDeTipo.Actualizar(ConservarCambiosDeUsuario, Reposicionar);
            EtiquetaDePropiedades.Actualizar(ConservarCambiosDeUsuario, Reposicionar);
            if (Red.UsarSentidoDeFlujo) SentidoDeFlujo.Actualizar();
            // The regulation well is refreshed keeping its user changes and without repositioning.
            if (TienePozoDeRegulacion) PozoDeRegulacion.Actualizar(true, false);
        }
        /// <summary>
        /// Erases the circle and then every part; the parts are still erased when erasing the
        /// circle raised a reported AutoCAD exception. The same well is returned for chaining.
        /// </summary>
        internal Pozo Borrar()
        {
            Documento.Database.DisableUndoRecording(true);
            Documento.EraseProtection.Disable();
            try
            {
                using (var Transaction = Documento.Database.TransactionManager.StartTransaction())
                {
                    Circle = Transaction.GetObject(Circle.ObjectId, OpenMode.ForWrite) as Circle;
                    Circle.Erase(true);

                    Transaction.Commit();
                }
            }
            catch (Autodesk.AutoCAD.Runtime.Exception E)
            {
                SendException(System.Reflection.Assembly.GetExecutingAssembly(), E, this);
            }
            finally
            {
                Documento.EraseProtection.Enable();
                Documento.Database.DisableUndoRecording(false);
            }
            Seleccion.Borrar();
            EtiquetaDeIdentificacion.Borrar();
            EtiquetaDeTipo.Borrar();
            EtiquetaDePropiedades.Borrar();
            SentidoDeFlujo.Borrar();

            return this;
        }
        /// <summary>
        /// Matches the circle, either text label, any entity of the property label or any flow
        /// mark; the selection cross lines are not checked.
        /// </summary>
        internal bool Contiene(ObjectId ObjectId)
        {
            return Circle.ObjectId.Equals(ObjectId) || EtiquetaDeIdentificacion.ObjectId.Equals(ObjectId) || EtiquetaDeTipo.ObjectId.Equals(ObjectId) || EtiquetaDePropiedades.Contiene(ObjectId) || SentidoDeFlujo.Contiene(ObjectId);
        }
        /// <summary>
        /// Moves the circle centre in plan, then refreshes each connected segment with
        /// repositioning, each neighbouring well without repositioning, and this well last with
        /// repositioning so its labels follow the new centre. Neighbours are refreshed because
        /// their flow marks depend on segment angles that the move changes.
        /// </summary>
        internal void Mover(Point3d Posicion)
        {
            Documento.Database.DisableUndoRecording(true);
            try
            {
                using (var Transaction = Documento.Database.TransactionManager.StartTransaction())
                {
                    Circle = Transaction.GetObject(Circle.ObjectId, OpenMode.ForWrite) as Circle;
                    Circle.Center = new Point3d(Posicion.X, Posicion.Y, 0);

                    Transaction.Commit();
                }
            }
            catch (Autodesk.AutoCAD.Runtime.Exception E)
            {
                SendException(System.Reflection.Assembly.GetExecutingAssembly(), E, this);
            }
            finally
            {
                Documento.Database.DisableUndoRecording(false);
            }

            foreach (var Tramo in Tramos)
            {
                Tramo.TramoBase.Actualizar(true, true);
                // The neighbour is whichever end of TramoBase is not this well, worked out from
                // the stored segment rather than from the directed entry.
                if (Tramo.TramoBase.PozoInicial == this) Tramo.TramoBase.PozoFinal.Actualizar(true, false);
                else Tramo.TramoBase.PozoInicial.Actualizar(true, false);
            }
            Actualizar(true, true);
        }
        /// <summary>
        /// Seleccionar and Deseleccionar show or hide the spinning cross and return the well for
        /// chaining.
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
        /// Command: pick a start well, refuse a disconnected Red, ask for the first number with
        /// default 1, then number the Red by a depth-first walk. The cross stays shown during the
        /// prompt and is hidden whether the prompt succeeds or is cancelled.
        /// </summary>
        internal static void Numerar(Documento Documento)
        {
            if (Documento.SeleccionaPozo("Seleccione el Pozo inicial:", "Debe seleccionar el Pozo inicial:").Item1 is Pozo Pozo)
            {
                if (!Pozo.Red.Conectada())
                {
                    Show("Red", string.Concat("La Red [", Pozo.Red.Sufijo, "] esta desconectada."), MyMessageBoxIcon.Information);
                    return;
                }

                Pozo.Seleccion.Mostrar();

                var Resultado = Documento.IndicaNumero("Indique el número inicial:", 1, false);
                if (Resultado.Status == PromptStatus.OK)
                {
                    Pozo.Seleccion.Ocultar();

                    // Marks must be cleared first, or wells numbered in an earlier run would be
                    // skipped by the Visitado check.
                    Pozo.Red.Pozos.ForEach(P => P.Visitado = false);
                    int Numero = Resultado.Value;
                    Numerar(Pozo, ref Numero);
                }
                else Pozo.Seleccion.Ocultar();
            }
        }
        /// <summary>
        /// Depth-first preorder numbering: the well takes the current number, the shared counter
        /// advances, each neighbour is visited in Tramos order, and finally the walk jumps across a
        /// regulation system from its entry well to its exit well or the reverse. Example on a
        /// chain A–B–C started at A with 1: A gets 1, B gets 2, B's entry back to A is skipped as
        /// visited, C gets 3. Recursion depth grows with the longest unvisited path.
        /// </summary>
        internal static void Numerar(Pozo Pozo, ref int Numero)
        {
            if (Pozo.Visitado) return;

            Pozo.Visitado = true;
            // Id goes through the setter, so the labels update immediately; Numero++ hands out the
            // current value and advances the caller's counter through the ref parameter.
            Pozo.Id = Convert.ToString(Numero++);

            foreach (var Tramo in Pozo.Tramos) Numerar(Tramo.PozoFinal, ref Numero);

            if (Pozo.TienePozoDeRegulacion)
            {
                var SistemaDeRegulacion = Pozo.PozoDeRegulacion.SistemaDeRegulacion;
                var PozoDeRegulacion = Pozo.PozoDeRegulacion;
                // Only the opposite end of the system is followed, and only when that end is
                // attached to a well.
                if (PozoDeRegulacion.EsEntrada && SistemaDeRegulacion.PozoDeSalida.TienePozoDeVisita) Numerar(SistemaDeRegulacion.PozoDeSalida.PozoDeVisita, ref Numero);
                else if (PozoDeRegulacion.EsSalida && SistemaDeRegulacion.PozoDeEntrada.TienePozoDeVisita) Numerar(SistemaDeRegulacion.PozoDeEntrada.PozoDeVisita, ref Numero);
            }
        }
        /// <summary>
        /// Loops until a pick or prompt is cancelled. If another well of the same Red already holds
        /// the new Id, compared case-insensitively through ToUpper, it receives the selected well's
        /// old Id, so the two swap: with wells 3 and 5, picking 3 and entering "5" leaves them as 5
        /// and 3. Only the first match is changed.
        /// </summary>
        internal static void EditarNumeracion(Documento Documento)
        {
            while (Documento.SeleccionaPozo("Seleccione el Pozo:", "Debe seleccionar el Pozo:").Item1 is Pozo Pozo)
            {
                Pozo.Seleccion.Mostrar();
                var Resultado = Documento.IndicaTexto("Indique nuevo identificador de Pozo:", Pozo.Id);
                if (Resultado.Status == PromptStatus.OK)
                {
                    foreach (var PozoBase in Pozo.Red.Pozos)
                    {
                        // When the selected well is the first match, for instance when its own Id
                        // is entered again, it is given its own Id and the result is unchanged.
                        if (PozoBase.Id.ToUpper().Equals(Resultado.StringResult.ToUpper(), StringComparison.Ordinal))
                        {
                            PozoBase.Id = Pozo.Id;
                            break;
                        }
                    }
                    Pozo.Id = Resultado.StringResult;

                    Pozo.Seleccion.Ocultar();
                }
                else
                {
                    Pozo.Seleccion.Ocultar();
                    break;
                }
            }
        }
        /// <summary>
        /// Loops over picks with the current elevation as default; the value goes through the
        /// Elevacion setter, which also updates a linked regulation well and the property label.
        /// </summary>
        internal static void IndicarRasante(Documento Documento)
        {
            while (Documento.SeleccionaPozo("Seleccione Pozo:", "Debe Seleccionar Pozo:").Item1 is Pozo Pozo)
            {
                Pozo.Seleccion.Mostrar();
                var Resultado = Documento.IndicaNumero("Indique la rasante:", Pozo.Elevacion);
                if (Resultado.Status == PromptStatus.OK)
                {
                    Pozo.Elevacion = Resultado.Value;

                    Pozo.Seleccion.Ocultar();
                }
                else
                {
                    Pozo.Seleccion.Ocultar();
                    break;
                }
            }
        }
        /// <summary>
        /// Interpolates well elevations from picked 3D faces. Every segment's Elevaciones list in
        /// the Red is cleared first. For each face, each well whose plan centre lies inside the
        /// triangle of the face's first three vertices gets the plane height there; a later face
        /// overwrites an earlier one, and wells under no face keep their elevation. Work grows with
        /// faces times wells.
        /// </summary>
        internal static void CalcularRasantes(Documento Documento)
        {
            if (Documento.SeleccionaRed("Selecciona cualquier elemento de la Red: ", "Debe seleccionar cualquier elemento de la Red:").Item1 is Red Red)
            {
                var Resultado = Documento.SeleccionaFaces("Seleccione elementos 3DFace:");
                if (Resultado.Status == PromptStatus.OK)
                {
                    var SelectionSet = Resultado.Value;

                    Red.Tramos.ForEach(T => T.Elevaciones.Clear());

                    // The meter is sized by the number of picked faces and advances once per face.
                    var Progreso = new Autodesk.AutoCAD.Runtime.ProgressMeter().Initialize("Calculado rasantes...", SelectionSet.Count);
                    using (var Transaction = Documento.Database.TransactionManager.StartTransaction())
                    {
                        foreach (var SelectedObject in SelectionSet)
                        {
                            // Only vertices 0 to 2 are used, so a four-sided face counts as the
                            // triangle of its first three corners.
                            var Face = Transaction.GetObject(SelectedObject.ObjectId, OpenMode.ForRead) as Face;
                            var Vertex0 = Face.GetVertexAt(0);
                            var Vertex1 = Face.GetVertexAt(1);
                            var Vertex2 = Face.GetVertexAt(2);

                            foreach (var Pozo in Red.Pozos)
                            {
                                // The elevation goes through the setter, so each hit also rewrites
                                // the property label and any linked regulation well.
                                if (Triangulacion(Pozo.Centro, Vertex0, Vertex1, Vertex2)) Pozo.Elevacion = Convert.ToDouble(CalcularElevacion(Pozo.Centro, Vertex0, Vertex1, Vertex2));
                            }
                            Progreso.MeterProgress();
                        }
                        Transaction.Commit();
                    }
                    Progreso.Stop();
                }
            }
        }
        /// <summary>
        /// Height at the given point on the plane through the three points, in decimal. detT,
        /// lambda1, lambda2 and lambda3 are the coefficients A, B, C and D of Ax + By + Cz + D = 0,
        /// and the result is z = -(A·x + B·y + D) / C. Example: (0,0,0), (1,0,10) and (0,1,20) give
        /// A = -10, B = -20, C = 1, D = 0, so the point (0.5, 0.25) yields 10.
        /// </summary>
        internal static decimal CalcularElevacion(Point3d point, Point3d point0, Point3d point1, Point3d point2)
        {
            decimal detT, lambda1, lambda2, lambda3;

            var dX = (decimal)point.X;
            var dX0 = (decimal)point0.X;
            var dX1 = (decimal)point1.X;
            var dX2 = (decimal)point2.X;
            var dY = (decimal)point.Y;
            var dY0 = (decimal)point0.Y;
            var dY1 = (decimal)point1.Y;
            var dY2 = (decimal)point2.Y;
            var dZ0 = (decimal)point0.Z;
            var dZ1 = (decimal)point1.Z;
            var dZ2 = (decimal)point2.Z;

            detT = dY0 * (dZ1 - dZ2) + dY1 * (dZ2 - dZ0) + dY2 * (dZ0 - dZ1);
            lambda1 = dZ0 * (dX1 - dX2) + dZ1 * (dX2 - dX0) + dZ2 * (dX0 - dX1);
            // lambda2 is twice the signed plan area of the triangle; for three points collinear in
            // XY it is 0 and the decimal division throws DivideByZeroException.
            lambda2 = dX0 * (dY1 - dY2) + dX1 * (dY2 - dY0) + dX2 * (dY0 - dY1);
            lambda3 = -dX0 * (dY1 * dZ2 - dY2 * dZ1) - dX1 * (dY2 * dZ0 - dY0 * dZ2) - dX2 * (dY0 * dZ1 - dY1 * dZ0);
            decimal pdBetha = -(detT * dX + lambda1 * dY + lambda3) / lambda2;
            // Math.Round on decimal rounds halves to even: 1.2345 becomes 1.234.
            return Math.Round(pdBetha, 3);
        }
        /// <summary>
        /// Plan-view point-in-triangle test. FactorCommun is twice the signed area, and AB and AC
        /// are the barycentric weights of point0 and point1 multiplied by it; the point is inside
        /// or on an edge when both and their sum lie between 0 and the factor.
        /// </summary>
        internal static bool Triangulacion(Point3d point, Point3d point0, Point3d point1, Point3d point2)
        {
            double abX = point.X - point2.X;
            double abY = point.Y - point2.Y;
            double acX = point2.X - point1.X;
            double acY = point1.Y - point2.Y;
            double FactorCommun = acY * (point0.X - point2.X) + acX * (point0.Y - point2.Y);
            double AB = acY * abX + acX * abY;
            double AC = (point2.Y - point0.Y) * abX + (point0.X - point2.X) * abY;
            // A clockwise triangle has a negative factor, so the inequalities flip. Example:
            // triangle (0,0), (1,0), (0,1) gives factor 1, and for (0.25, 0.25) AB = 0.5 and AC =
            // 0.25 with sum 0.75 ≤ 1, so the point is inside.
            if (FactorCommun < 0) return AB <= 0 && AC <= 0 && AB + AC >= FactorCommun;
            return AB >= 0 && AC >= 0 && AB + AC <= FactorCommun;
        }
        internal static void IndicarGastoPuntualPluvial(Documento Documento, Pozo Pozo)
        {

        }
        /// <summary>
        /// Loops over picks; the form opens with the current type, and only OK writes the chosen
        /// type, which rewrites the type label.
        /// </summary>
        internal static void Etiquetar(Documento Documento)
        {
            while (Documento.SeleccionaPozo("Seleccione un Pozo:", "Debe seleccionar un Pozo:").Item1 is Pozo Pozo)
            {
                Pozo.Seleccion.Mostrar();

                var Formulario = new FormularioParaTipoDePozo(Pozo.Tipo);
                if (Formulario.ShowDialog() == DialogResult.OK) Pozo.Tipo = Formulario.Tipo;

                Pozo.Seleccion.Ocultar();
            }
        }
        /// <summary>
        /// Finds the first well of the Red whose Id matches case-insensitively and zooms to a
        /// square of half-side ceil(5 × radius) around it: radius 0.6 gives 3 and radius 0.65 gives
        /// 4. Otherwise the entered text is reported as not found.
        /// </summary>
        internal static void Localizar(Documento Documento)
        {
            if (Documento.SeleccionaRed("Seleccione cualquier elemento de la Red:", "Debe seleccionar cualquier elemento de la Red:").Item1 is Red Red)
            {
                var Resultado = Documento.IndicaTexto("Indique el identificador de Pozo:", "");
                if (Resultado.Status == PromptStatus.OK)
                {
                    foreach (var Pozo in Red.Pozos)
                    {
                        if (Resultado.StringResult.ToUpper().Equals(Pozo.Id.ToUpper(), StringComparison.Ordinal))
                        {
                            var PuntoInicial = new Point3d(Pozo.Centro.X - Math.Ceiling(Red.RadioDePozos * 5), Pozo.Centro.Y - Math.Ceiling(Red.RadioDePozos * 5), 0);
                            var PuntoFinal = new Point3d(Pozo.Centro.X + Math.Ceiling(Red.RadioDePozos * 5), Pozo.Centro.Y + Math.Ceiling(Red.RadioDePozos * 5), 0);
                            Documento.Zoom(PuntoInicial, PuntoFinal);

                            Show("Pozo", "El Pozo [" + Pozo.Id + "] fue localizado.", MyMessageBoxIcon.Success);
                            return;
                        }
                    }
                    Show("Pozo", "El Pozo [" + Resultado.StringResult + "] no fue localizado.", MyMessageBoxIcon.Warning);
                }
            }
        }
        /// <summary>
        /// Splits a picked segment at a point into two segments around a new well. A segment
        /// touching a regulation well is refused and ends the command. The directed entries between
        /// the old ends are removed, the new well is created through Red.CrearPozo, and two
        /// segments are made, each running from an old end toward the new well, with entries on
        /// both sides. The new elevation is interpolated by distance, the old segment is deleted,
        /// and flow marks are recalculated when the Red uses them.
        /// </summary>
        internal static void InsertarInterior(Documento Documento)
        {
            while (Documento.SeleccionaTramo("Seleccione el Tramo:", "Debe seleccionar el Tramo:").Item1 is Tramo Tramo)
            {
                if (Tramo.PozoInicial.TienePozoDeRegulacion || Tramo.PozoFinal.TienePozoDeRegulacion)
                {
                    var PozoDeRegulacion = Tramo.PozoInicial.PozoDeRegulacion ?? Tramo.PozoFinal.PozoDeRegulacion;
                    Show("Tramo", "El Tramo [" + Tramo.Id + "] esta conectado al Sistema de Regulación [" + PozoDeRegulacion.SistemaDeRegulacion.Sufijo + "]." + NewLineX2 + "No se permite Insertar Pozo Interior.", MyMessageBoxIcon.Stop);
                    return;
                }

                // The segment's flow mark is hidden during the point prompt and shown again on
                // refusal or cancel.
                Tramo.SentidoDeFlujo.Ocultar();

                var Resultado = Documento.IndicaPunto("Indique el punto de inserción:", true);
                if (Resultado.Status == PromptStatus.OK)
                {
                    if (!Tramo.PuntoDentro(Resultado.Value))
                    {
                        Tramo.SentidoDeFlujo.Mostrar();
                        Show("Tramo", "El punto seleccionado estaba afuera del Tramo [" + Tramo.Id + "].", MyMessageBoxIcon.Stop);
                        return;
                    }
                    var PuntoDeInsercion = Resultado.Value;
                    Pozo PozoInicial = Tramo.PozoInicial;
                    Pozo PozoFinal = Tramo.PozoFinal;
                    // Each loop breaks right after Remove, so the enumerator is never advanced
                    // over the changed list.
                    foreach (var T in PozoInicial.Tramos)
                    {
                        if (T.PozoFinal == PozoFinal)
                        {
                            PozoInicial.Tramos.Remove(T);
                            break;
                        }
                    }
                    foreach (var T in PozoFinal.Tramos)
                    {
                        if (T.PozoFinal == PozoInicial)
                        {
                            PozoFinal.Tramos.Remove(T);
                            break;
                        }
                    }
                    // The new well gets the Red's standard radius and the default properties of a
                    // new well.
                    var PozoIntermedio = Tramo.Red.CrearPozo(PuntoDeInsercion);
                    var TramoInferior = Tramo.Red.CrearTramo(new Line(PozoInicial.Centro, PozoIntermedio.Centro), PozoInicial, PozoIntermedio);
                    var TramoSuperior = Tramo.Red.CrearTramo(new Line(PozoFinal.Centro, PozoIntermedio.Centro), PozoFinal, PozoIntermedio);
                    PozoInicial.Tramos.Add(new Tramo(TramoInferior, PozoInicial, PozoIntermedio));
                    PozoFinal.Tramos.Add(new Tramo(TramoSuperior, PozoFinal, PozoIntermedio));
                    PozoIntermedio.Tramos.Add(new Tramo(TramoInferior, PozoIntermedio, PozoInicial));
                    PozoIntermedio.Tramos.Add(new Tramo(TramoSuperior, PozoIntermedio, PozoFinal));
                    // TMPElevacion is the higher and TMPElevacion0 the lower end elevation, so
                    // Diferencia is never negative.
                    var TMPElevacion = PozoInicial.Elevacion > PozoFinal.Elevacion ? PozoInicial.Elevacion : PozoFinal.Elevacion;
                    var TMPElevacion0 = PozoInicial.Elevacion > PozoFinal.Elevacion ? PozoFinal.Elevacion : PozoInicial.Elevacion;
                    var Diferencia = TMPElevacion - TMPElevacion0;
                    if (Diferencia != 0)
                    {
                        // Interpolation starts from the lower end and adds Diferencia times the
                        // share of the length measured from that end. Example: start 100, end 102,
                        // length 50, point 30 from the end: (50 - 30) × 2 / 50 = 0.8, giving
                        // 100.8.
                        if (PozoFinal.Elevacion > PozoInicial.Elevacion)
                        {
                            var Tmp1 = Math.Sqrt(Math.Pow(PuntoDeInsercion.X - PozoFinal.Centro.X, 2) + Math.Pow(PuntoDeInsercion.Y - PozoFinal.Centro.Y, 2));
                            var ValorIntermedio = (Tramo.Longitud - Tmp1) * Diferencia / Tramo.Longitud;
                            PozoIntermedio.Elevacion = PozoInicial.Elevacion + ValorIntermedio;
                        }
                        else
                        {
                            // Mirror case: start 102, end 100, point 20 from the start: (50 - 20)
                            // × 2 / 50 = 1.2 added to 100 gives 101.2, the height 20 along a line
                            // falling from 102 to 100.
                            var Tmp2 = Math.Sqrt(Math.Pow(PuntoDeInsercion.X - PozoInicial.Centro.X, 2) + Math.Pow(PuntoDeInsercion.Y - PozoInicial.Centro.Y, 2));
                            var ValorIntermedio = (Tramo.Longitud - Tmp2) * Diferencia / Tramo.Longitud;
                            PozoIntermedio.Elevacion = PozoFinal.Elevacion + ValorIntermedio;
                        }
                    }
                    else PozoIntermedio.Elevacion = PozoInicial.Elevacion;
                    // The old segment is deleted only after its Longitud and ends have been used
                    // for the interpolation.
                    Tramo.Red.BorrarTramo(Tramo);

                    if (Tramo.Red.UsarSentidoDeFlujo)
                    {
                        TramoInferior.SentidoDeFlujo.Calcular();
                        TramoSuperior.SentidoDeFlujo.Calcular();
                        PozoIntermedio.SentidoDeFlujo.Actualizar();
                    }
                    // A regeneration redraws everything changed during the split.
                    Tramo.Red.Documento.Regen();
                }
                else
                {
                    Tramo.SentidoDeFlujo.Mostrar();
                    break;
                }
            }
        }
        /// <summary>
        /// Draw-and-connect command that takes points first: each point becomes a temporary circle
        /// of radius 2, joined to the previous one by a temporary line. With Terminar the user
        /// picks an existing well; the circles become wells chained back from that well, and a null
        /// pick removes the temporary geometry instead.
        /// </summary>
        [Obsolete]
        internal static void InsertarExterior(Documento Documento)
        {
            var Circulos = new List<Circle>();
            var Lineas = new List<Line>();
            bool Recomenzar = false;
            do
            {
                var Resultado = Documento.IndicaPunto("Indique el punto de inserción:", false);
                if (Resultado.Status != PromptStatus.OK) return;
                Circulos.Add(Documento.CrearCirculo(Resultado.Value, 2));
                bool Creando = true;
                do
                {
                    // Later points rubber-band from the last circle; Deshacer and Terminar are
                    // offered as keywords, with Terminar as the default.
                    Resultado = Documento.IndicaPunto("Indique el punto de inserción o", Circulos.Last().Center, true, new[] { "Deshacer", "Terminar" }, "Terminar");
                    if (Resultado.Status == PromptStatus.OK)
                    {
                        var CentroAnterior = Circulos.Last().Center;
                        Circulos.Add(Documento.CrearCirculo(Resultado.Value, 2));
                        Lineas.Add(Documento.CrearLinea(CentroAnterior, Resultado.Value));
                    }
                    else if (Resultado.Status == PromptStatus.Keyword)
                    {
                        switch (Resultado.StringResult)
                        {
                            // Removes the last circle and, when there is one, the last line; once
                            // no circle is left the inner loop ends and the outer loop asks for a
                            // first point again.
                            case ("Deshacer"):
                                {
                                    Documento.EliminarObjeto(Circulos.Last().ObjectId);
                                    Circulos.Remove(Circulos.Last());
                                    if (Lineas.Any())
                                    {
                                        Documento.EliminarObjeto(Lineas.Last().ObjectId);
                                        Lineas.Remove(Lineas.Last());
                                    }
                                    if (Circulos.Empty()) Creando = false;
                                    break;
                                }
                            case ("Terminar"):
                                {
                                    Creando = false;
                                    Recomenzar = true;
                                    // Recomenzar is set before the pick, so both outcomes end the
                                    // outer loop after this branch.
                                    var Resultado1 = Documento.SeleccionaPozo("Indique el pozo para conectar: ", "Debe seleccionar el pozo para conectar:");
                                    if (Resultado1.Item1 is null)
                                    {
                                        foreach (var Circulo in Circulos)
                                        {
                                            Documento.EliminarObjeto(Circulo.ObjectId);
                                        }
                                        foreach (var Linea in Lineas)
                                        {
                                            Documento.EliminarObjeto(Linea.ObjectId);
                                        }
                                    }
                                    else
                                    {
                                        var Pozo = Resultado1.Item1;
                                        Lineas.Add(Documento.CrearLinea(Circulos.Last().Center, Pozo.Centro));

                                        // The list is reversed so the first new well is the last
                                        // point drawn, next to the picked well. Example: points
                                        // P1, P2, P3 connected to W give segments W–P3, P3–P2,
                                        // P2–P1.
                                        Circulos.Reverse();
                                        var ListaDePozos = new List<Pozo>();
                                        ListaDePozos.Add(Pozo);
                                        foreach (var Circulo in Circulos)
                                        {
                                            ListaDePozos.Add(Pozo.Red.CrearPozo(Circulo.Center));
                                            Documento.EliminarObjeto(Circulo.ObjectId);
                                        }
                                        // Consecutive list entries are joined, each segment
                                        // getting one directed entry on each of its two wells.
                                        for (int Inicio = 0; Inicio < ListaDePozos.Count - 1; Inicio++)
                                        {
                                            var Tramo = ListaDePozos.ToArray()[Inicio].Red.CrearTramo(new Line(ListaDePozos.ToArray()[Inicio].Centro, ListaDePozos.ToArray()[Inicio + 1].Centro), ListaDePozos.ToArray()[Inicio], ListaDePozos.ToArray()[Inicio + 1]);
                                            ListaDePozos.ToArray()[Inicio].Tramos.Add(new Tramo(Tramo, ListaDePozos.ToArray()[Inicio], ListaDePozos.ToArray()[Inicio + 1]));
                                            ListaDePozos.ToArray()[Inicio + 1].Tramos.Add(new Tramo(Tramo, ListaDePozos.ToArray()[Inicio + 1], ListaDePozos.ToArray()[Inicio]));
                                        }
                                        Pozo.Red.Actualizar();
                                    }
                                    break;
                                }
                        }
                    }
                    else
                    {
                        // Any other prompt status removes all temporary geometry and ends the
                        // command.
                        foreach (var Circulo in Circulos)
                        {
                            Documento.EliminarObjeto(Circulo.ObjectId);
                        }
                        foreach (var Linea in Lineas)
                        {
                            Documento.EliminarObjeto(Linea.ObjectId);
                        }
                        return;
                    }
                }
                while (Creando);
            }
            while (!Recomenzar);
        }
        /// <summary>
        /// Draw-and-connect starting from a picked well: each point adds a temporary circle of the
        /// Red's well radius and a line from the previous point. Terminar turns the circles into
        /// wells chained from the picked well in drawing order, connects them and refreshes each
        /// new segment; cancelling the keyword prompt removes the temporaries and ends the command.
        /// </summary>
        internal static void InsertarExteriorV2(Documento Documento)
        {
            var Circulos = new List<Circle>();
            var Lineas = new List<Line>();

            if (Documento.SeleccionaPozo("Indique el Pozo para conectar: ", "Debe seleccionar el Pozo para conectar:").Item1 is Pozo Pozo)
            {
                var Red = Pozo.Red;
                bool Recomenzar = false;

                Pozo.Seleccionar();

                do
                {
                    // The first point rubber-bands from the well's centre; the following ones from
                    // the last circle.
                    var Resultado = Documento.IndicaPunto("Indique el siguiente punto:", Pozo.Centro, true);
                    if (Resultado.Status != PromptStatus.OK)
                    {
                        Pozo.Deseleccionar();
                        break;
                    }
                    Circulos.Add(Documento.CrearCirculo(Resultado.Value, Red.RadioDePozos));
                    Lineas.Add(Documento.CrearLinea(Pozo.Centro, Resultado.Value));

                    bool Creando = true;
                    do
                    {
                        Resultado = Documento.IndicaPunto("Indique el siguiente punto de inserción o", Circulos.Last().Center, true, new[] { "Deshacer", "Terminar" }, "Terminar");
                        if (Resultado.Status == PromptStatus.OK)
                        {
                            var CentroAnterior = Circulos.Last().Center;
                            Circulos.Add(Documento.CrearCirculo(Resultado.Value, Red.RadioDePozos));
                            Lineas.Add(Documento.CrearLinea(CentroAnterior, Resultado.Value));
                        }
                        else if (Resultado.Status == PromptStatus.Keyword)
                        {
                            switch (Resultado.StringResult)
                            {
                                case ("Deshacer"):
                                    {
                                        Documento.EliminarObjeto(Circulos.Last().ObjectId);
                                        Circulos.Remove(Circulos.Last());
                                        // Here every circle has a matching line, the first one
                                        // from the well, so undo removes them in pairs.
                                        if (Lineas.Any())
                                        {
                                            Documento.EliminarObjeto(Lineas.Last().ObjectId);
                                            Lineas.Remove(Lineas.Last());
                                        }
                                        // When every point is undone the inner loop ends and the
                                        // outer loop asks again from the well.
                                        if (Circulos.Empty()) Creando = false;
                                        break;
                                    }
                                case ("Terminar"):
                                    {
                                        Creando = false;
                                        Recomenzar = true;

                                        List<Pozo> ListaDePozos = new List<Pozo>();
                                        ListaDePozos.Add(Pozo);
                                        // Circles stay in drawing order, so the chain runs from
                                        // the picked well through P1, P2 and on, and each
                                        // temporary circle is erased once its well exists.
                                        foreach (var Circulo in Circulos)
                                        {
                                            ListaDePozos.Add(Red.CrearPozo(Circulo.Center));
                                            Documento.EliminarObjeto(Circulo.ObjectId);
                                        }
                                        for (int Inicio = 0; Inicio < ListaDePozos.Count - 1; Inicio++)
                                        {
                                            var Tramo = ListaDePozos.ToArray()[Inicio].Red.CrearTramo(new Line(ListaDePozos.ToArray()[Inicio].Centro, ListaDePozos.ToArray()[Inicio + 1].Centro), ListaDePozos.ToArray()[Inicio], ListaDePozos.ToArray()[Inicio + 1]);
                                            ListaDePozos.ToArray()[Inicio].Tramos.Add(new Tramo(Tramo, ListaDePozos.ToArray()[Inicio], ListaDePozos.ToArray()[Inicio + 1]));
                                            ListaDePozos.ToArray()[Inicio + 1].Tramos.Add(new Tramo(Tramo, ListaDePozos.ToArray()[Inicio + 1], ListaDePozos.ToArray()[Inicio]));
                                            // Each new segment is refreshed right after both of
                                            // its directed entries are added.
                                            Tramo.Actualizar();
                                        }
                                        Pozo.Deseleccionar();
                                        Red.Documento.Regen();
                                        break;
                                    }
                                default: break;
                            }
                        }
                        else
                        {
                            Circulos.ForEach(C => Documento.EliminarObjeto(C.ObjectId));
                            Lineas.ForEach(L => Documento.EliminarObjeto(L.ObjectId));
                            Pozo.Deseleccionar();
                            return;
                        }
                    }
                    while (Creando);
                }
                while (!Recomenzar);
            }
        }
        /// <summary>
        /// Loops over picks; the point prompt rubber-bands from the centre, and the cross is hidden
        /// before Pozo.Mover relocates and refreshes the well and its neighbours.
        /// </summary>
        internal static void Mover(Documento Documento)
        {
            while (Documento.SeleccionaPozo("Seleccione el Pozo:", "Debe seleccionar el Pozo:").Item1 is Pozo Pozo)
            {
                Pozo.Seleccion.Mostrar();
                var Resultado = Documento.IndicaPunto("Indique el punto:", Pozo.Centro, true);
                if (Resultado.Status == PromptStatus.OK)
                {
                    Pozo.Seleccion.Ocultar();
                    Pozo.Mover(Resultado.Value);
                }
                else
                {
                    Pozo.Seleccion.Ocultar();
                    break;
                }
            }
        }
        /// <summary>
        /// Joins two wells of the same Red with a new segment. It is refused for different Reds,
        /// for the same well picked twice, or when Pozo1 already has an entry whose neighbour is
        /// Pozo2; since joins in this file add entries to both wells, that one-sided check covers
        /// both directions.
        /// </summary>
        internal static void Unir(Documento Documento)
        {
            if (Documento.SeleccionaPozo("Seleccione el Pozo Inicial:", "Debe seleccionar el Pozo Inicial:").Item1 is Pozo Pozo1)
            {
                Pozo1.Seleccion.Mostrar();
                if (Documento.SeleccionaPozo("Seleccione el Pozo Final:", "Debe seleccionar el Pozo Final:").Item1 is Pozo Pozo2)
                {
                    if (Pozo1.Red != Pozo2.Red)
                    {
                        Pozo1.Seleccion.Ocultar();
                        Show("Pozo", "No es posible unir Pozos de diferentes Redes.", MyMessageBoxIcon.Stop);
                        return;
                    }
                    if (Pozo1 == Pozo2)
                    {
                        Pozo1.Seleccion.Ocultar();
                        Show("Pozo", "No es posible unir el mismo Pozo.", MyMessageBoxIcon.Stop);
                        return;
                    }

                    foreach (var Tramo in Pozo1.Tramos)
                    {
                        if (Tramo.PozoFinal == Pozo2)
                        {
                            Pozo1.Seleccion.Ocultar();
                            Show("Pozo", "Los Pozos estan conectados.", MyMessageBoxIcon.Stop);
                            return;
                        }
                    }

                    Documento.CrearLinea(Pozo1.Centro, Pozo2.Centro);
                    var Tramo0 = Pozo1.Red.CrearTramo(new Line(Pozo1.Centro, Pozo2.Centro), Pozo1, Pozo2);
                    // Both directed entries are added before the refreshes, which read Tramos to
                    // draw flow marks.
                    Pozo1.Tramos.Add(new Tramo(Tramo0, Pozo1, Pozo2));
                    Pozo2.Tramos.Add(new Tramo(Tramo0, Pozo2, Pozo1));

                    Pozo1.Seleccion.Ocultar();
                    Pozo1.Actualizar();
                    Pozo2.Actualizar();
                    Tramo0.Actualizar();
                }
                else Pozo1.Seleccion.Ocultar();
            }
        }
        /// <summary>
        /// Deletes picked wells in a loop. A well whose segments carry regulation systems is
        /// refused and ends the command. Otherwise, after confirmation, the entries pointing to it
        /// are removed from each neighbour, its segments and the well are deleted, neighbours left
        /// without segments are deleted too, and the Red is deleted once it has no wells.
        /// </summary>
        internal static void Eliminar(Documento Documento)
        {
            while (Documento.SeleccionaPozo("Seleccione el Pozo:", "Debe Seleccionar el Pozo:").Item1 is Pozo Pozo)
            {
                // An exception from the regulation check is shown with its message and stack
                // trace, and processing goes on to the confirmation.
                try
                {
                    foreach (var Tramo in Pozo.Tramos)
                    {
                        if (Tramo.TramoBase.TieneSistemasDeRegulacion)
                        {
                            var Mensaje = "El Tramo [" + Tramo.Id + "] tiene asignados a los siguientes Sistemas de Regulación:" + NewLineX2 + string.Join(System.Environment.NewLine, Tramo.TramoBase.SistemasDeRegulacion.Select(SR => "Sistema de Regulación [" + SR.Sufijo + "]")) + NewLineX2 + "Debe eliminar a los Sistemas de Regulación antes de Eliminar a el Tramo.";
                            Show("Tramo", Mensaje, MyMessageBoxIcon.Stop);
                            return;
                        }
                    }
                }
                catch (Exception Ex)
                {
                    Show("Error", Ex.Message + ":: " + Ex.StackTrace);
                }

                // Any answer but Yes moves on to the next pick without deleting.
                if (Show("Pozo", "¿Realmente desea eliminar el Pozo [" + Pozo.Id + "]?", MyMessageBoxIcon.Question, MyMessageBoxButtons.YesNo) != DialogResult.Yes) continue;

                var PozosAdyacentes = new List<Pozo>();
                // Neighbours are collected before any entry is removed, since the well's own
                // entries are needed again to delete its segments.
                Pozo.Tramos.ForEach(T => PozosAdyacentes.Add(T.PozoFinal));
                foreach (var PozoAdyacente in PozosAdyacentes)
                {
                    for (int Inicio = 0; Inicio < PozoAdyacente.Tramos.Count; Inicio++)
                    {
                        if (PozoAdyacente.Tramos[Inicio].PozoFinal == Pozo) PozoAdyacente.Tramos.Remove(PozoAdyacente.Tramos[Inicio]);
                    }
                }

                var Red = Pozo.Red;
                Pozo.Tramos.ForEach(T => Red.BorrarTramo(T.TramoBase));
                Red.BorrarPozo(Pozo);
                foreach (var PozoAdyacente in PozosAdyacentes)
                {
                    // Example: deleting the middle well of A–B–C leaves A and C without entries,
                    // so both are deleted, and the Red follows when Red.Pozos ends up empty.
                    if (PozoAdyacente.Tramos.Count == 0) Red.BorrarPozo(PozoAdyacente);
                }
                if (Red.Pozos.Empty()) Documento.BorrarRed(Red);
                else Red.Actualizar();
            }
        }
        /// <summary>
        /// Toggles per-well flow marks for a Red that uses flow direction and does nothing
        /// otherwise. Every well then rebuilds its marks, and because SentidoDeFlujo.Actualizar
        /// erases before checking the flag, turning it off clears them.
        /// </summary>
        internal static void HabilitarSentidoDeFlujo(Documento Documento)
        {
            if (Documento.SeleccionaRed("Seleccione cualquier elemento de la Red:", "Debe seleccionar cualquier elemento de la Red:").Item1 is Red Red)
            {
                if( !Red.UsarSentidoDeFlujo)return;

                Red.UsarSentidoDeFlujoEnPozos = !Red.UsarSentidoDeFlujoEnPozos;
                Red.Pozos.ForEach(P => P.SentidoDeFlujo.Actualizar());

                Documento.Mensaje(Red.UsarSentidoDeFlujoEnPozos ? "El Sentido de Flujo en Pozos ha sido habilitado." : "El Sentido de Flujo en Pozos ha sido deshabilitado.");
            }
        }

        internal EtiquetaDeTipoClass EtiquetaDeTipo;
        /// <summary>
        /// Text entity showing the well type under the identification label, empty for the default
        /// type; its handle is kept on the well under "EtiquetaDeTipo".
        /// </summary>
        internal class EtiquetaDeTipoClass : GALDANEXObjeto
        {
            internal readonly Pozo Pozo;
            private const double PORCENTAJE_DE_SEPARACION = 0.25;

            MText MText;

            internal const string HTPDUTipo = "ZenviToPozoEtiquetaDeTipo";
            internal override string GALDANEXTipo { get => HTPDUTipo; }
            internal override string HandlePadre { get => Pozo.Handle; }
            internal override DBObject DBObject { get => MText; }

            internal string Tipo
            {
                set
                {
                    using (var Transaction = Documento.Database.TransactionManager.StartTransaction())
                    {
                        MText = Transaction.GetObject(MText.ObjectId, OpenMode.ForWrite) as MText;
                        // The comparison is ordinal, so "pv" does not match the default code and
                        // is shown as written.
                        MText.Contents = TipoDePozoPredetermidado.Equals(value, StringComparison.Ordinal) ? string.Empty : value;
                        Documento.Database.TransactionManager.QueueForGraphicsFlush();
                        Transaction.Commit();
                    }
                }
            }

            /// <summary>
            /// Creates or reattaches the text with the same handle test as the identification
            /// label, then initializes its own stored properties.
            /// </summary>
            internal EtiquetaDeTipoClass(Pozo Pozo) : base(Pozo.Documento)
            {
                this.Pozo = Pozo;

                Documento.Database.DisableUndoRecording(true);
                try
                {
                    using (var Transaction = Documento.Database.TransactionManager.StartTransaction())
                    {
                        var BlockTable = Transaction.GetObject(Documento.Database.BlockTableId, OpenMode.ForRead) as BlockTable;
                        var BlockTableRecord = Transaction.GetObject(BlockTable[Autodesk.AutoCAD.DatabaseServices.BlockTableRecord.ModelSpace], OpenMode.ForWrite) as BlockTableRecord;

                        if (long.TryParse(Pozo.GALDANEXPropiedades["EtiquetaDeTipo"], out long longOut) && Documento.Database.TryGetObjectId(new Handle(longOut), out ObjectId objectId) && !objectId.IsErased)
                        {
                            MText = Transaction.GetObject(objectId, OpenMode.ForWrite) as MText;

                            MText.Layer = Pozo.Red.Capa.Nombre;
                            MText.Visible = Pozo.Visible;
                        }
                        else
                        {
                            MText = new MText();

                            MText.Layer = Pozo.Red.Capa.Nombre;
                            Pozo.Red.EstiloDePozosNumeracion.Aplicar(MText);
                            Pozo.Red.EstiloDeTextoDePozosNumeracion.Aplicar(MText);
                            // A new label starts empty, so a stored non-default type shows only
                            // after the next Tipo assignment.
                            MText.Contents = string.Empty;
                            // Placed one text height plus a quarter of it below the identification
                            // label: a label at (10.5, 19.5) with height 0.4 gives Y = 19.5 - 0.4
                            // - 0.1 = 19.0. TextHeight is read after both styles are applied, so
                            // the style's height sets the gap.
                            MText.Location = new Point3d(Pozo.EtiquetaDeIdentificacion.Location.X, Pozo.EtiquetaDeIdentificacion.Location.Y - MText.TextHeight - MText.TextHeight * PORCENTAJE_DE_SEPARACION, 0);
                            MText.Visible = Pozo.Visible;

                            BlockTableRecord.AppendEntity(MText);
                            Transaction.AddNewlyCreatedDBObject(MText, true);

                            Pozo.GALDANEXPropiedades["EtiquetaDeTipo"] = Handle;
                        }

                        Transaction.Commit();
                    }
                }
                catch (Autodesk.AutoCAD.Runtime.Exception E)
                {
                    SendException(System.Reflection.Assembly.GetExecutingAssembly(), E, this);
                }
                finally
                {
                    Documento.Database.DisableUndoRecording(false);
                }
                InicializarGALDANEXPropiedades();
            }

            /// <summary>
            /// Same restyling rules as the identification label. With Reposicionar it moves under
            /// the identification label's current location, so that label must be refreshed first,
            /// as Pozo.Actualizar does.
            /// </summary>
            internal void Actualizar(bool ConservarCambiosDeUsuario = true, bool Reposicionar = false)
            {
                Documento.Database.DisableUndoRecording(true);
                try
                {
                    using (var Transaction = Documento.Database.TransactionManager.StartTransaction())
                    {
                        MText = Transaction.GetObject(MText.ObjectId, OpenMode.ForWrite) as MText;

                        MText.Layer = Pozo.Red.Capa.Nombre;
                        if (Pozo.Red.Capa.Encendida)
                        {
                            if (ConservarCambiosDeUsuario)
                            {
                                if (!Pozo.Red.EstiloDePozosNumeracion.TieneCambiosDeUsuario(MText)) Pozo.Red.EstiloDePozosNumeracion.Aplicar(MText);
                                if (!Pozo.Red.EstiloDeTextoDePozosNumeracion.TieneCambiosDeUsuario(MText)) Pozo.Red.EstiloDeTextoDePozosNumeracion.Aplicar(MText);
                            }
                            else
                            {
                                Pozo.Red.EstiloDePozosNumeracion.Aplicar(MText);
                                Pozo.Red.EstiloDeTextoDePozosNumeracion.Aplicar(MText);
                            }
                        }

                        if (Reposicionar) MText.Location = new Point3d(Pozo.EtiquetaDeIdentificacion.Location.X, Pozo.EtiquetaDeIdentificacion.Location.Y - MText.TextHeight - MText.TextHeight * PORCENTAJE_DE_SEPARACION, 0);
                        MText.Visible = Pozo.Visible;

                        Transaction.Commit();
                    }
                }
                catch (Autodesk.AutoCAD.Runtime.Exception E)
                {
                    SendException(System.Reflection.Assembly.GetExecutingAssembly(), E, this);
                }
                finally
                {
                    Documento.Database.DisableUndoRecording(false);
                }
            }
            internal void Borrar()
            {
                Documento.Database.DisableUndoRecording(true);
                Documento.EraseProtection.Disable();
                try
                {
                    using (var Transaction = Documento.Database.TransactionManager.StartTransaction())
                    {
                        MText = Transaction.GetObject(MText.ObjectId, OpenMode.ForWrite) as MText;
                        MText.Erase(true);

                        Transaction.Commit();
                    }
                }
                catch (Autodesk.AutoCAD.Runtime.Exception E)
                {
                    SendException(System.Reflection.Assembly.GetExecutingAssembly(), E, this);
                }
                finally
                {
                    Documento.Database.DisableUndoRecording(false);
                    Documento.EraseProtection.Enable();
                }
            }
        }

        internal SentidoDeFlujoClass SentidoDeFlujo;
        /// <summary>
        /// Flow marks drawn inside the well: lines or arcs from each incoming segment to each
        /// outgoing one. Their handle values are stored on the well under "SentidoDeFlujo" joined
        /// by '_', and Actualizar erases and redraws them as a whole.
        /// </summary>
        internal class SentidoDeFlujoClass
        {
            private readonly Pozo Pozo;

            /// <summary>
            /// Entities currently drawn for this well; Borrar erases them and empties the list.
            /// </summary>
            internal List<DBObject> SentidosDeFlujo;

            /// <summary>
            /// Reattaches stored marks: the text is split on '_', and each part is parsed as a
            /// decimal long and resolved as a handle; parts that fail either step are skipped.
            /// Example: "4567_4568" reattaches two entities.
            /// </summary>
            internal SentidoDeFlujoClass(Pozo Pozo)
            {
                this.Pozo = Pozo;

                SentidosDeFlujo = new List<DBObject>();

                if (Pozo.GALDANEXPropiedades["SentidoDeFlujo"] != string.Empty)
                {
                    Pozo.Documento.Database.DisableUndoRecording(true);
                    try
                    {
                        using (var Transaction = Pozo.Documento.Database.TransactionManager.StartTransaction())
                        {
                            var SentidosDeFlujo = new string[] { Pozo.GALDANEXPropiedades["SentidoDeFlujo"] };
                            if (SentidosDeFlujo[0].Length > 0)
                            {
                                SentidosDeFlujo = SentidosDeFlujo[0].Split(new char[] { '_' });
                                foreach (var SentidoDeFlujo in SentidosDeFlujo)
                                {
                                    if (long.TryParse(SentidoDeFlujo, out long longOut) && Pozo.Documento.Database.TryGetObjectId(new Handle(longOut), out ObjectId objectId))
                                    {
                                        var DBObject = Transaction.GetObject(objectId, OpenMode.ForWrite);
                                        this.SentidosDeFlujo.Add(DBObject);
                                    }
                                }
                            }
                            Transaction.Commit();
                        }
                    }
                    catch (Autodesk.AutoCAD.Runtime.Exception E)
                    {
                        SendException(System.Reflection.Assembly.GetExecutingAssembly(), E, this);
                    }
                    finally
                    {
                        Pozo.Documento.Database.DisableUndoRecording(false);
                    }
                }
            }

            /// <summary>
            /// Erases the old marks first, so disabling per-well flow marks leaves none. Segments
            /// that start at this well are outgoing unless they use UsarCabezaDeAtarjea, and all
            /// others are incoming. Marks are drawn only when both groups have members, one per
            /// incoming–outgoing pair, and the new handle list is stored at the end.
            /// </summary>
            internal void Actualizar()
            {
                Borrar();

                if (!Pozo.Red.UsarSentidoDeFlujoEnPozos) return;

                var PozosDeInicio = new List<Tramo>();
                var PozosDeFin = new List<Tramo>();
                foreach (var Tramo in Pozo.Tramos)
                {
                    // Direction comes from TramoBase.PozoInicial, the stored segment's own start,
                    // not from the order inside the directed entry.
                    if (Tramo.TramoBase.PozoInicial == Pozo)
                    {
                        if (!Tramo.TramoBase.UsarCabezaDeAtarjea) PozosDeFin.Add(Tramo.TramoBase);
                    }
                    else PozosDeInicio.Add(Tramo.TramoBase);
                }
                if (PozosDeInicio.Count > 0 && PozosDeFin.Count > 0)
                {
                    foreach (var TramoDeInicio in PozosDeInicio)
                    {
                        foreach (var TramoDeFin in PozosDeFin)
                        {
                            // Parallel pair: a straight line from the circle point at the incoming
                            // angle to the opposite point along the outgoing angle. With both
                            // angles 0, radius 1 and centre (0, 0) it runs from (1, 0) to (-1, 0),
                            // a full diameter.
                            if (TramoDeInicio.Paralelo(TramoDeFin))
                            {
                                double x1 = Pozo.Centro.X + Pozo.Radio * Math.Cos(TramoDeInicio.Angulo);
                                double y1 = Pozo.Centro.Y + Pozo.Radio * Math.Sin(TramoDeInicio.Angulo);
                                double x01 = Pozo.Centro.X - Pozo.Radio * Math.Cos(TramoDeFin.Angulo);
                                double y01 = Pozo.Centro.Y - Pozo.Radio * Math.Sin(TramoDeFin.Angulo);
                                CrearLinea(new Point3d(x1, y1, 0), new Point3d(x01, y01, 0));
                            }
                            else
                            {
                                // Other pairs: a 0.1-long stub just outside the circle, opposite
                                // the incoming angle, is added to model space and filleted with
                                // the outgoing segment, then erased, so only the arc remains.
                                double x1 = Pozo.Centro.X - (Pozo.Radio + 0.1) * Math.Cos(TramoDeInicio.Angulo);
                                double y1 = Pozo.Centro.Y - (Pozo.Radio + 0.1) * Math.Sin(TramoDeInicio.Angulo);
                                double x01 = Pozo.Centro.X - Pozo.Radio * Math.Cos(TramoDeInicio.Angulo);
                                double y01 = Pozo.Centro.Y - Pozo.Radio * Math.Sin(TramoDeInicio.Angulo);
                                var Line = new Line(new Point3d(x1, y1, 0), new Point3d(x01, y01, 0));
                                using (var Transaction = Pozo.Documento.Database.TransactionManager.StartTransaction())
                                {
                                    var BlockTable = Transaction.GetObject(Pozo.Documento.Database.BlockTableId, OpenMode.ForRead) as BlockTable;
                                    var BlockTableRecord = Transaction.GetObject(BlockTable[Autodesk.AutoCAD.DatabaseServices.BlockTableRecord.ModelSpace], OpenMode.ForWrite) as BlockTableRecord;
                                    BlockTableRecord.AppendEntity(Line);
                                    Transaction.AddNewlyCreatedDBObject(Line, true);
                                    Transaction.Commit();
                                }
                                double angulo = (TramoDeInicio.EndPoint - TramoDeInicio.StartPoint).GetAngleTo(TramoDeFin.EndPoint - TramoDeFin.StartPoint);
                                double deg = angulo * 180 / Math.PI;
                                // deg · π / 360 is half the angle between the two direction
                                // vectors, so the radius is r / tan(θ / 2): 90° gives r, and 60°
                                // gives about 1.73 r.
                                double radio = Pozo.Radio / Math.Tan(deg * Math.PI / 360);
                                CrearArco(Line, TramoDeFin, radio);
                                Pozo.Documento.EliminarObjeto(Line.ObjectId);
                            }
                        }
                    }
                }
                // Example: marks with handle values 1000 and 1001 are stored as "1000_1001".
                Pozo.GALDANEXPropiedades["SentidoDeFlujo"] = string.Join("_", SentidosDeFlujo.Select(SentidoDeFlujo => SentidoDeFlujo.Handle.Value));
            }
            /// <summary>
            /// The list is cleared after the finally block, so it is emptied even when erasing
            /// raised a reported AutoCAD exception.
            /// </summary>
            internal void Borrar()
            {
                Pozo.Documento.Database.DisableUndoRecording(true);
                Pozo.Documento.EraseProtection.Disable();
                try
                {
                    using (var Transaction = Pozo.Documento.Database.TransactionManager.StartTransaction())
                    {
                        foreach (var SentidoDeFlujo in SentidosDeFlujo)
                        {
                            var DBObject = Transaction.GetObject(SentidoDeFlujo.ObjectId, OpenMode.ForWrite);
                            DBObject.Erase(true);
                        }
                        Transaction.Commit();
                    }
                }
                catch (Autodesk.AutoCAD.Runtime.Exception E)
                {
                    SendException(System.Reflection.Assembly.GetExecutingAssembly(), E, this);
                }
                finally
                {
                    Pozo.Documento.Database.DisableUndoRecording(false);
                    Pozo.Documento.EraseProtection.Enable();
                }
                SentidosDeFlujo.Clear();
            }
            /// <summary>
            /// Used by Pozo.Contiene so that picking a flow mark counts as picking this well.
            /// </summary>
            internal bool Contiene(ObjectId ObjectId)
            {
                return SentidosDeFlujo.Exists(E => E.ObjectId.Equals(ObjectId));
            }
            /// <summary>
            /// Sets the database fillet radius, runs FILLET on the stub and the segment through
            /// Documento.Comando, then takes the last entity in the drawing. If that entity is an
            /// Arc it gets the Red's layer and segment style and is recorded and tagged with the
            /// well as parent; otherwise nothing is recorded.
            /// </summary>
            private void CrearArco(Line Line, Tramo Tramo, double Radio)
            {
                Pozo.Documento.Database.DisableUndoRecording(true);
                Pozo.Documento.Database.Filletrad = Radio;
                // The "._" prefix asks for the built-in, non-localized command name.
                Pozo.Documento.Comando("._FILLET", Line.ObjectId, Tramo.ObjectId);

                try
                {
                    using (var Transaction = Pozo.Documento.Database.TransactionManager.StartTransaction())
                    {
                        var Arco = Transaction.GetObject(Autodesk.AutoCAD.Internal.Utils.EntLast(), OpenMode.ForWrite) as Arc;
                        if (Arco != null)
                        {
                            Arco.Layer = Pozo.Red.Capa.Nombre;
                            Pozo.Red.EstiloDeTramos.Aplicar(Arco);
                            SentidosDeFlujo.Add(Arco);
                            GuardarGALDANEXPropiedades(Arco, "ZenviTo", "ZenviToPozoSentidoDeFlujo", Pozo.Handle);
                        }
                        Transaction.Commit();
                    }
                }
                catch (Autodesk.AutoCAD.Runtime.Exception E)
                {
                    SendException(System.Reflection.Assembly.GetExecutingAssembly(), E, this);
                }
                finally
                {
                    Pozo.Documento.Database.DisableUndoRecording(false);
                }
            }
            /// <summary>
            /// Adds a straight mark on the Red's layer with the segment style, records it in the
            /// list and tags it with the well as parent, all in one transaction with undo recording
            /// off.
            /// </summary>
            private void CrearLinea(Point3d StartPoint, Point3d EndPoint)
            {
                Pozo.Documento.Database.DisableUndoRecording(true);
                try
                {
                    using (var Transaction = Pozo.Documento.Database.TransactionManager.StartTransaction())
                    {
                        var BlockTable = Transaction.GetObject(Pozo.Documento.Database.BlockTableId, OpenMode.ForRead) as BlockTable;
                        var BlockTableRecord = Transaction.GetObject(BlockTable[Autodesk.AutoCAD.DatabaseServices.BlockTableRecord.ModelSpace], OpenMode.ForWrite) as BlockTableRecord;

                        var Line = new Line(StartPoint, EndPoint);

                        Line.Layer = Pozo.Red.Capa.Nombre;
                        Pozo.Red.EstiloDeTramos.Aplicar(Line);

                        BlockTableRecord.AppendEntity(Line);
                        Transaction.AddNewlyCreatedDBObject(Line, true);
                        SentidosDeFlujo.Add(Line);
                        GuardarGALDANEXPropiedades(Line, "ZenviTo", "ZenviToPozoSentidoDeFlujo", Pozo.Handle);

                        Transaction.Commit();
                    }
                }
                catch (Autodesk.AutoCAD.Runtime.Exception E)
                {
                    SendException(System.Reflection.Assembly.GetExecutingAssembly(), E, this);
                }
                finally
                {
                    Pozo.Documento.Database.DisableUndoRecording(false);
                }
            }
        }
    }
}
