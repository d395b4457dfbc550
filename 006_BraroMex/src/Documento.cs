/*
 * Wraps one AutoCAD Document and handles the add-in's work on it. The constructor subscribes to
 * command events, resets the UCS and makes sure a registered-application record named after the
 * application exists; that record then serves as the document's own database object and parent
 * handle. Objects are found by the extended data attached under the application name, comparing
 * its second entry with a type name and its third with a parent handle. Editor prompts are wrapped
 * with fixed options, commands are sent through a delegate built once by reflection, and two
 * nested DrawJig classes preview a move or a rotation and report the resulting matrix.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Linq.Expressions;

using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.GraphicsInterface;
using Autodesk.AutoCAD.Runtime;

using IWin32Window = System.Windows.Forms.IWin32Window;
using Form = System.Windows.Forms.Form;
using DialogResult = System.Windows.Forms.DialogResult;

namespace BraroMex
{
    internal abstract class Documento : GALDANEXObjeto
    {
        /// <summary>
        /// Built once, when the class is first used, and shared by every document, so the
        /// reflection lookup and the expression compile are not repeated on each command.
        /// </summary>
        private static Action<Editor, object[]> AcCommandRun = AcGenerateCommand();

        /// <summary>
        /// Picks "Command" when GALDANEX.AutoCAD.CurrentVersion is 2015 or later and "RunCommand"
        /// otherwise. It finds that Editor instance method by reflection, public or not, and
        /// compiles a lambda (editor, args) =&gt; editor.Method(args). If no method of that name is
        /// found, GetMethod returns null and Expression.Call throws, so the type initializer fails.
        /// </summary>
        private static Action<Editor, object[]> AcGenerateCommand()
        {
            string methodName = GALDANEX.AutoCAD.CurrentVersion >= 2015
                ? "Command"
                : "RunCommand";
            MethodInfo method = typeof(Editor).GetMethod(methodName, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public);

            // The two parameter expressions serve both as the lambda's signature and as the call's
            // target and single argument, so the object[] is passed whole as the method's params
            // array.
            var editorParameter = Expression.Parameter(typeof(Editor));
            var parmsParameter = Expression.Parameter(typeof(object[]));

            return Expression.Lambda<Action<Editor, object[]>>(Expression.Call(editorParameter, method, parmsParameter), editorParameter, parmsParameter).Compile();
        }

        /// <summary>
        /// Set in the constructor, either opened from the RegApp table or newly added to it.
        /// DBObject and HandlePadre both read it, so it must be assigned before either is used.
        /// </summary>
        protected RegAppTableRecord RegAppTableRecord;

        /// <summary>
        /// Records whether ComandoInicializado switched undo recording off. ComandoFinalizado then
        /// turns recording back on only for a command this class muted, and leaves other commands
        /// alone.
        /// </summary>
        private bool ComandoIgnorado;
        /// <summary>
        /// Global command names during which undo recording is suspended. Contains on a string
        /// array compares case-sensitively, so entries must match GlobalCommandName exactly as it
        /// is reported.
        /// </summary>
        private string[] Comandos { get; }

        /// <summary>
        /// Each concrete document supplies its own erase-protection object; nothing in this class
        /// reads it.
        /// </summary>
        internal abstract Overrules.EraseProtection EraseProtection { get; }

        /// <summary>
        /// The cancelled, ended and failed events all go to ComandoFinalizado, so the undo flag is
        /// restored however a listed command stops.
        /// </summary>
        internal Documento(string Aplicacion, Document Document, string[] Comandos) : base(Aplicacion, Document)
        {
            this.Comandos = Comandos;

            Document.CommandWillStart += ComandoInicializado;
            Document.CommandCancelled += ComandoFinalizado;
            Document.CommandEnded += ComandoFinalizado;
            Document.CommandFailed += ComandoFinalizado;

            // The database is written here, so the document is locked first; a constructor can run
            // outside a command context, where an unlocked write would be refused.
            using (Document.LockDocument())
            {
                // Resetting the UCS to identity makes user coordinates equal world coordinates
                // from the start, which the jigs and prompts below rely on when they transform
                // points.
                Document.Editor.CurrentUserCoordinateSystem = Matrix3d.Identity;
                Document.Database.LineWeightDisplay = true;
                // Undo recording stays off while the RegApp record is created, so an undo cannot
                // remove the registration. The finally block turns recording back on even when the
                // transaction throws.
                Document.Database.DisableUndoRecording(true); try
                {
                    using (Transaction Transaction = Document.TransactionManager.StartTransaction())
                    {
                        RegAppTable RegAppTable = Transaction.GetObject(Database.RegAppTableId, OpenMode.ForWrite) as RegAppTable;

                        // An existing record with this name is reused, so building a Documento
                        // again for the same drawing never registers the application twice.
                        if (RegAppTable.Has(Aplicacion)) RegAppTableRecord = Transaction.GetObject(RegAppTable[Aplicacion], OpenMode.ForWrite) as RegAppTableRecord;

                        else
                        {
                            RegAppTableRecord = new RegAppTableRecord
                            {
                                Name = Aplicacion
                            };

                            RegAppTable.Add(RegAppTableRecord);
                            // A new record must be both added to the table and registered with the
                            // transaction; otherwise the commit would not manage it.
                            Transaction.AddNewlyCreatedDBObject(RegAppTableRecord, true);
                        }
                        Transaction.Commit();
                    }
                }
                catch (Autodesk.AutoCAD.Runtime.Exception Exception) { GALDANEX.WebService.SendException(Assembly.GetExecutingAssembly(), Exception, this); }
                finally { Document.Database.DisableUndoRecording(false); }
            }
            // Runs last, after RegAppTableRecord is assigned, so any override that reads DBObject
            // or HandlePadre during initialization finds the record in place.
            InicializarGALDANEXPropiedades();
        }
        /// <summary>
        /// Compares by reference with the wrapped Document, which lets a caller find the wrapper
        /// that belongs to a given open drawing.
        /// </summary>
        internal bool Equals(Document Document) { return this.Document == Document; }
        internal override string GALDANEXTipo { get { return "GALDANEXDocumento"; } }
        /// <summary>
        /// Gives the record's handle as a decimal string. For example, a handle whose value is 0x2A
        /// yields "42". This is the same form that the three-string BuscarObjetos overload compares
        /// with xdata entry 2.
        /// </summary>
        internal override string HandlePadre { get { return Convert.ToString(RegAppTableRecord.Handle.Value); } }

        internal override DBObject DBObject { get { return RegAppTableRecord; } }
        internal Database Database { get { return Document.Database; } }
        internal Editor Editor { get { return Document.Editor; } }

        /// <summary>
        /// The caller must dispose the returned lock, typically in a using block, to release the
        /// document.
        /// </summary>
        internal DocumentLock LockDocument() => Document.LockDocument();
        internal void Regen()
        {
            // The leading "." runs the built-in command even when it has been redefined, and "_"
            // uses the English command name whatever the language of the install.
            Comando("._REGEN");
        }
        /// <summary>
        /// Objects already erased are skipped, so the same id can be passed twice. Undo recording
        /// is off during the erase, so the user cannot undo the deletion.
        /// </summary>
        internal void EliminarObjeto(ObjectId ObjectId)
        {
            if (ObjectId.IsErased) return;
            Document.Database.DisableUndoRecording(true);
            using (Transaction Transaction = Document.Database.TransactionManager.StartTransaction())
            {
                Transaction.GetObject(ObjectId, OpenMode.ForWrite).Erase(true);
                Transaction.Commit();
            }
            Document.Database.DisableUndoRecording(false);
        }
        /// <summary>
        /// Only X and Y are used, so Z is ignored. With Minimo (0,0) and Maximo (10,4), the center
        /// is (0,0)+(10,4)/2=(5,2), the height is 4 and the width is 10. Minimo must lie below and
        /// left of Maximo, or the width and height come out negative.
        /// </summary>
        internal void Zoom(Point3d Minimo, Point3d Maximo)
        {
            Point2d Minimo2d = new Point2d(Minimo.X, Minimo.Y);
            Point2d Maximo2d = new Point2d(Maximo.X, Maximo.Y);
            ViewTableRecord View = new ViewTableRecord();
            View.CenterPoint = Minimo2d + ((Maximo2d - Minimo2d) / 2);
            View.Height = Maximo2d.Y - Minimo2d.Y;
            View.Width = Maximo2d.X - Minimo2d.X;
            Document.Editor.SetCurrentView(View);
        }
        /// <summary>
        /// Selects every object of DXF type Type that carries xdata for Aplicacion. It keeps those
        /// whose xdata entry at the index given by Propiedad's numeric value converts to Handle.
        /// For example, an enum member worth 2 reads TypedValue[2]. When the selection finds
        /// nothing, SelectAll does not return OK and the collection stays empty.
        /// </summary>
        internal DBObjectCollection ObtenerObjetos(string Aplicacion, string Type, long Handle, Enum Propiedad)
        {
            DBObjectCollection DBObjectCollection = new DBObjectCollection();
            PromptSelectionResult PromptSelectionResult = Editor.SelectAll(new SelectionFilter(new TypedValue[]
                {
                    new TypedValue(Convert.ToInt32(DxfCode.ExtendedDataRegAppName), Aplicacion),
                    new TypedValue(Convert.ToInt32(DxfCode.Start), Type)
                }));
            if ((PromptSelectionResult.Status == PromptStatus.OK))
            {
                // The transaction is only used to open objects for reading and is disposed without
                // a commit.
                using (Transaction Transaction = Database.TransactionManager.StartTransaction())
                {
                    foreach (SelectedObject SelectedObject in PromptSelectionResult.Value)
                    {
                        DBObject DBObject = Transaction.GetObject(SelectedObject.ObjectId, OpenMode.ForRead);
                        ResultBuffer ResultBuffer = DBObject.GetXDataForApplication(Aplicacion);
                        if (ResultBuffer != null)
                        {
                            TypedValue[] TypedValue = ResultBuffer.AsArray();
                            // The entry's value goes through Convert.ToInt64, so a stored string
                            // such as "42" and a stored integer 42 both match a Handle of 42.
                            if (Handle.Equals(Convert.ToInt64(TypedValue[Convert.ToInt32(Propiedad)].Value))) DBObjectCollection.Add(DBObject);
                        }
                    }
                }
            }
            return DBObjectCollection;
        }
        /// <summary>
        /// Returns every object carrying xdata for Aplicacion, whatever its contents. The selection
        /// filter already restricts the set to such objects, and the null check guards the read
        /// anyway.
        /// </summary>
        internal DBObjectCollection BuscarObjetos(string Aplicacion)
        {
            DBObjectCollection DBObjectCollection = new DBObjectCollection();
            PromptSelectionResult PromptSelectionResult = Editor.SelectAll(new SelectionFilter(new TypedValue[]
                        {
                            new TypedValue(Convert.ToInt32(DxfCode.ExtendedDataRegAppName), Aplicacion)
                        }));
            if ((PromptSelectionResult.Status == PromptStatus.OK))
            {
                using (Transaction Transaction = Database.TransactionManager.StartTransaction())
                {
                    foreach (SelectedObject SelectedObject in PromptSelectionResult.Value)
                    {
                        DBObject DBObject = Transaction.GetObject(SelectedObject.ObjectId, OpenMode.ForRead);
                        ResultBuffer ResultBuffer = DBObject.GetXDataForApplication(Aplicacion);
                        if (ResultBuffer != null)
                        {
                            DBObjectCollection.Add(DBObject);
                        }
                    }
                }
            }
            return DBObjectCollection;
        }
        /// <summary>
        /// An exact two-argument call resolves here rather than to the overload with optional
        /// parameters, because C# prefers the candidate that needs no defaults filled in. Entry 1
        /// must exist, or the index throws.
        /// </summary>
        internal DBObjectCollection BuscarObjetos(string Aplicacion, string GALDANEXTipo)
        {
            DBObjectCollection DBObjectCollection = new DBObjectCollection();
            PromptSelectionResult PromptSelectionResult = Editor.SelectAll(new SelectionFilter(new TypedValue[]
            {
                new TypedValue(Convert.ToInt32(DxfCode.ExtendedDataRegAppName), Aplicacion)
            }));
            if ((PromptSelectionResult.Status == PromptStatus.OK))
            {
                using (Transaction Transaction = Database.TransactionManager.StartTransaction())
                {
                    foreach (SelectedObject SelectedObject in PromptSelectionResult.Value)
                    {
                        DBObject DBObject = Transaction.GetObject(SelectedObject.ObjectId, OpenMode.ForRead);
                        ResultBuffer ResultBuffer = DBObject.GetXDataForApplication(Aplicacion);
                        if (ResultBuffer != null && Convert.ToString(ResultBuffer.AsArray()[1].Value).Equals(GALDANEXTipo))
                        {
                            DBObjectCollection.Add(DBObject);
                        }
                    }
                }
            }
            return DBObjectCollection;
        }
        /// <summary>
        /// Compares entry 2 as a string, so the parent handle must be written the way HandlePadre
        /// formats it (decimal, for example "42"). A long argument selects the next overload, which
        /// compares numerically instead.
        /// </summary>
        internal DBObjectCollection BuscarObjetos(string Aplicacion, string GALDANEXTipo, string HandlePadre)
        {
            DBObjectCollection DBObjectCollection = new DBObjectCollection();
            PromptSelectionResult PromptSelectionResult = Editor.SelectAll(new SelectionFilter(new TypedValue[]
            {
                new TypedValue(Convert.ToInt32(DxfCode.ExtendedDataRegAppName), Aplicacion)
            }));
            if ((PromptSelectionResult.Status == PromptStatus.OK))
            {
                using (Transaction Transaction = Database.TransactionManager.StartTransaction())
                {
                    foreach (SelectedObject SelectedObject in PromptSelectionResult.Value)
                    {
                        DBObject DBObject = Transaction.GetObject(SelectedObject.ObjectId, OpenMode.ForRead);
                        ResultBuffer ResultBuffer = DBObject.GetXDataForApplication(Aplicacion);
                        if (ResultBuffer != null && Convert.ToString(ResultBuffer.AsArray()[1].Value).Equals(GALDANEXTipo) && Convert.ToString(ResultBuffer.AsArray()[2].Value) == HandlePadre)
                        {
                            DBObjectCollection.Add(DBObject);
                        }
                    }
                }
            }
            return DBObjectCollection;
        }
        /// <summary>
        /// Defaults widen the match. An empty GALDANEXTipo returns every tagged object, and a
        /// HandlePadre of 0 accepts any parent once the type matches.
        /// </summary>
        internal DBObjectCollection BuscarObjetos(string Aplicacion, string GALDANEXTipo = "", long HandlePadre = 0, int X = 0)
        {
            DBObjectCollection DBObjectCollection = new DBObjectCollection();
            PromptSelectionResult PromptSelectionResult = Editor.SelectAll(new SelectionFilter(new TypedValue[]
            {
                new TypedValue(Convert.ToInt32(DxfCode.ExtendedDataRegAppName), Aplicacion)
            }));
            if ((PromptSelectionResult.Status == PromptStatus.OK))
            {
                using (Transaction Transaction = Database.TransactionManager.StartTransaction())
                {
                    foreach (SelectedObject SelectedObject in PromptSelectionResult.Value)
                    {
                        DBObject DBObject = Transaction.GetObject(SelectedObject.ObjectId, OpenMode.ForRead);
                        ResultBuffer ResultBuffer = DBObject.GetXDataForApplication(Aplicacion);
                        if (ResultBuffer != null)
                        {
                            if (GALDANEXTipo != "")
                            {
                                TypedValue[] TypedValue = ResultBuffer.AsArray();
                                if (GALDANEXTipo.Equals(Convert.ToString(TypedValue[1].Value)))
                                {
                                    if (HandlePadre != 0)
                                    {
                                        if (HandlePadre.Equals(Convert.ToInt64(TypedValue[2].Value))) DBObjectCollection.Add(DBObject);
                                    }
                                    else DBObjectCollection.Add(DBObject);
                                }
                            }
                            else DBObjectCollection.Add(DBObject);
                        }
                    }
                }
            }
            return DBObjectCollection;
        }
        /// <summary>
        /// The assignment inside the call sets the flag and passes true in one step, so the flag
        /// and the database state change together.
        /// </summary>
        private void ComandoInicializado(object Object, CommandEventArgs CommandEventArgs)
        {
            if (Comandos.Contains(CommandEventArgs.GlobalCommandName))
            {
                Document.Database.DisableUndoRecording(ComandoIgnorado = true);
            }
        }
        /// <summary>
        /// Runs for every command that stops in any way, but re-enables recording only if this
        /// class turned it off.
        /// </summary>
        private void ComandoFinalizado(object Object, CommandEventArgs CommandEventArgs)
        {
            if (ComandoIgnorado)
            {
                Document.Database.DisableUndoRecording(ComandoIgnorado = false);
            }
        }
        /// <summary>
        /// Both the old CMDECHO value and undo recording are restored in the finally block, even
        /// when the command throws. The commands it sends are therefore never recorded for undo.
        /// </summary>
        internal void Comando(params object[] Params)
        {
            object Eco = Autodesk.AutoCAD.ApplicationServices.Core.Application.GetSystemVariable("CMDECHO");
            Document.Database.DisableUndoRecording(true); try
            {
                // CMDECHO 0 hides the command's echo on the command line. Afterwards it gets back
                // the value it held before.
                Application.SetSystemVariable("CMDECHO", 0);
                // Params are handed over as one array and reach Editor.Command or RunCommand as
                // its params argument, for example ("._REGEN") or a command name followed by its
                // inputs.
                AcCommandRun(Document.Editor, Params);
            }
            finally
            {
                Application.SetSystemVariable("CMDECHO", Eco);
                Document.Database.DisableUndoRecording(false);
            }
        }

        /// <summary>
        /// Permite seleccionar trazos del tipo (LINE) de la capa (GALDANEXTrazos).
        /// </summary>
        internal PromptSelectionResult SeleccionaTrazos(string Mensaje, string MensajeDeReintento)
        {
            PromptSelectionOptions PromptSelectionOptions = new PromptSelectionOptions
            {
                AllowDuplicates = false,
                AllowSubSelections = false,
                ForceSubSelections = false,
                MessageForAdding = Mensaje,
                MessageForRemoval = MensajeDeReintento,
                PrepareOptionalDetails = false,
                RejectObjectsFromNonCurrentSpace = true,
                RejectObjectsOnLockedLayers = true,
                RejectPaperspaceViewport = true,
                SelectEverythingInAperture = false,
                SingleOnly = false,
                SinglePickInSpace = false
            };
            // Only LINE entities on the layer GALDANEXTrazos can be picked. Objects on locked layers
            // or outside the current space are rejected.
            return Document.Editor.GetSelection(PromptSelectionOptions, new SelectionFilter(new TypedValue[] { new TypedValue(Convert.ToInt32(DxfCode.Start), "LINE"), new TypedValue(Convert.ToInt32(DxfCode.LayerName), "GALDANEXTrazos") }));
        }
        /// <summary>
        /// Zero is accepted, while negative input is refused unless Negativos is true. An empty
        /// Enter is refused too. Keywords are appended to the prompt, and
        /// PalabraClavePredeterminada becomes the default keyword only when it is not empty.
        /// </summary>
        internal PromptIntegerResult IndicaNumero(string Mensaje, int Valor, bool Negativos = false, string[] PalabrasClave = null, string PalabraClavePredeterminada = "")
        {
            PromptIntegerOptions PromptIntegerOptions = new PromptIntegerOptions("\n" + Mensaje)
            {
                AllowArbitraryInput = false,
                AllowNegative = Negativos,
                AllowNone = false,
                AllowZero = true,
                DefaultValue = Valor
            };
            if (PalabrasClave != null)
            {
                PromptIntegerOptions.AppendKeywordsToMessage = true;
                foreach (string Palabra in PalabrasClave)
                {
                    PromptIntegerOptions.Keywords.Add(Palabra);
                }
                if (!PalabraClavePredeterminada.Equals(string.Empty))
                    PromptIntegerOptions.Keywords.Default = PalabraClavePredeterminada;
            }
            return Document.Editor.GetInteger(PromptIntegerOptions);
        }
        /// <summary>
        /// Same option rules as the integer overload, but it reads a real number through GetDouble.
        /// Overload resolution follows the type of Valor, so passing 5 selects the integer version
        /// and 5.0 this one.
        /// </summary>
        internal PromptDoubleResult IndicaNumero(string Mensaje, double Valor, bool Negativos = false, string[] PalabrasClave = null, string PalabraClavePredeterminada = "")
        {
            PromptDoubleOptions PromptDoubleOptions = new PromptDoubleOptions("\n" + Mensaje)
            {
                AllowArbitraryInput = false,
                AllowNegative = Negativos,
                AllowNone = false,
                AllowZero = true,
                DefaultValue = Valor
            };
            if (PalabrasClave != null)
            {
                PromptDoubleOptions.AppendKeywordsToMessage = true;
                foreach (string Palabra in PalabrasClave)
                {
                    PromptDoubleOptions.Keywords.Add(Palabra);
                }
                if (!PalabraClavePredeterminada.Equals(string.Empty))
                    PromptDoubleOptions.Keywords.Default = PalabraClavePredeterminada;
            }
            return Document.Editor.GetDouble(PromptDoubleOptions);
        }
        /// <summary>
        /// Espacios false means a space ends the input, as Enter does. Valor is the value offered
        /// as the default.
        /// </summary>
        internal PromptResult IndicaTexto(string Mensaje, string Valor = "", bool Espacios = false, string[] PalabrasClave = null, string PalabraClavePredeterminada = "")
        {
            PromptStringOptions PromptStringOptions = new PromptStringOptions("\n" + Mensaje)
            {
                AllowSpaces = Espacios,
                DefaultValue = Valor,
            };
            if (PalabrasClave != null)
            {
                PromptStringOptions.AppendKeywordsToMessage = true;
                foreach (string Palabra in PalabrasClave)
                {
                    PromptStringOptions.Keywords.Add(Palabra);
                }
                if (!PalabraClavePredeterminada.Equals(string.Empty))
                    PromptStringOptions.Keywords.Default = PalabraClavePredeterminada;
            }
            return Document.Editor.GetString(PromptStringOptions);
        }
        /// <summary>
        /// Unlike the other prompts, Mensaje is not prefixed with a newline here, and arbitrary
        /// input and an empty reply are both refused, so the result is a keyword or a cancel.
        /// </summary>
        internal PromptResult IndicaPalabra(string Mensaje, string[] PalabrasClave, string PalabraClavePredeterminada = "")
        {
            PromptKeywordOptions PromptKeywordOptions = new PromptKeywordOptions(Mensaje)
            {
                AllowArbitraryInput = false,
                AllowNone = false,
                AppendKeywordsToMessage = true
            };
            foreach (string Palabra in PalabrasClave) PromptKeywordOptions.Keywords.Add(Palabra);
            if (!PalabraClavePredeterminada.Equals(string.Empty))
                PromptKeywordOptions.Keywords.Default = PalabraClavePredeterminada;
            return Document.Editor.GetKeywords(PromptKeywordOptions);
        }
        /// <summary>
        /// Without a base point the prompt draws no rubber band, so UseDashedLine set from
        /// Desplazamiento has no line to draw. When keywords are supplied, AllowNone becomes true,
        /// so the caller may also get PromptStatus.None besides OK and Keyword.
        /// </summary>
        internal PromptPointResult IndicaPunto(string Mensaje, bool Desplazamiento = false, string[] PalabrasClave = null, string PalabraClavePredeterminada = "")
        {
            PromptPointOptions PromptPointOptions = new PromptPointOptions("\n" + Mensaje)
            {
                AllowArbitraryInput = false,
                LimitsChecked = false,
                AllowNone = false,
                UseBasePoint = false,
                UseDashedLine = Desplazamiento
            };
            if (PalabrasClave != null)
            {
                PromptPointOptions.AppendKeywordsToMessage = true;
                foreach (string Palabra in PalabrasClave)
                {
                    PromptPointOptions.Keywords.Add(Palabra);
                }
                if (!PalabraClavePredeterminada.Equals(string.Empty))
                    PromptPointOptions.Keywords.Default = PalabraClavePredeterminada;
                PromptPointOptions.AllowNone = true;
            }
            return Document.Editor.GetPoint(PromptPointOptions);
        }
        /// <summary>
        /// PuntoBase anchors the rubber band drawn from the base to the cursor, dashed when
        /// Desplazamiento is true. The keyword handling matches the other IndicaPunto overload,
        /// including the switch to AllowNone.
        /// </summary>
        internal PromptPointResult IndicaPunto(string Mensaje, Point3d PuntoBase, bool Desplazamiento = false, string[] PalabrasClave = null, string PalabraClavePredeterminada = "")
        {
            PromptPointOptions PromptPointOptions = new PromptPointOptions("\n" + Mensaje)
            {
                AllowArbitraryInput = false,
                LimitsChecked = false,
                AllowNone = false,
                BasePoint = PuntoBase,
                UseBasePoint = true,
                UseDashedLine = Desplazamiento
            };
            if (PalabrasClave != null)
            {
                PromptPointOptions.AppendKeywordsToMessage = true;
                foreach (string Palabra in PalabrasClave)
                {
                    PromptPointOptions.Keywords.Add(Palabra);
                }
                if (!PalabraClavePredeterminada.Equals(string.Empty))
                    PromptPointOptions.Keywords.Default = PalabraClavePredeterminada;
                PromptPointOptions.AllowNone = true;
            }
            return Document.Editor.GetPoint(PromptPointOptions);
        }
        /// <summary>
        /// UseDefaultValue makes Enter return Angulo. The angle can also be picked as a second
        /// point relative to PuntoBase. Supplying keywords switches on AllowNone in the same way as
        /// the point prompts.
        /// </summary>
        internal PromptDoubleResult IndicaAngulo(string Mensaje, Point3d PuntoBase, bool Desplazamiento = false, double Angulo = 1.5708, string[] PalabrasClave = null, string PalabraClavePredeterminada = "")
        {
            PromptAngleOptions PromptAngleOptions = new PromptAngleOptions("\n" + Mensaje)
            {
                AllowArbitraryInput = false,
                AllowNone = false,
                BasePoint = PuntoBase,
                UseBasePoint = true,
                UseDashedLine = Desplazamiento,
                DefaultValue = Angulo,
                UseDefaultValue = true
            };
            if (PalabrasClave != null)
            {
                PromptAngleOptions.AppendKeywordsToMessage = true;
                foreach (string Palabra in PalabrasClave)
                {
                    PromptAngleOptions.Keywords.Add(Palabra);
                }
                if (!PalabraClavePredeterminada.Equals(string.Empty))
                    PromptAngleOptions.Keywords.Default = PalabraClavePredeterminada;
                PromptAngleOptions.AllowNone = true;
            }
            return Document.Editor.GetAngle(PromptAngleOptions);
        }
        /// <summary>
        /// Zero, negative and empty replies are refused unless keywords are given; keywords switch
        /// AllowNone on. Only2d makes a distance picked with two points ignore Z.
        /// </summary>
        internal PromptDoubleResult IndicaDistancia(string Mensaje, string[] PalabrasClave = null, string PalabraClavePredeterminada = "")
        {
            PromptDistanceOptions PromptDistanceOptions = new PromptDistanceOptions(Mensaje)
            {
                AllowArbitraryInput = false,
                AllowNegative = false,
                AllowNone = false,
                AllowZero = false,
                Only2d = true,
                UseDashedLine = true,
            };
            if (PalabrasClave != null)
            {
                PromptDistanceOptions.AppendKeywordsToMessage = true;
                foreach (string Palabra in PalabrasClave)
                {
                    PromptDistanceOptions.Keywords.Add(Palabra);
                }
                if (!PalabraClavePredeterminada.Equals(string.Empty))
                    PromptDistanceOptions.Keywords.Default = PalabraClavePredeterminada;
                PromptDistanceOptions.AllowNone = true;
            }
            return Document.Editor.GetDistance(PromptDistanceOptions);
        }
        /// <summary>
        /// Prompts for one entity, reads its xdata for Aplicacion and returns the object only when
        /// entry 1 equals GALDANEXTipo. It returns null when the pick is cancelled, when the object
        /// has no such xdata, or when the type differs.
        /// </summary>
        internal DBObject Selecciona(string Aplicacion, string GALDANEXTipo, string Mensaje, string MensajeDeReintento)
        {
            PromptEntityOptions PromptEntityOptions = new PromptEntityOptions("\n" + Mensaje)
            {
                AllowObjectOnLockedLayer = true,
                AllowNone = false
            };
            PromptEntityOptions.SetRejectMessage("\n" + MensajeDeReintento);
            
            PromptEntityResult PromptEntityResult = Document.Editor.GetEntity(PromptEntityOptions);
            if (PromptEntityResult.Status == PromptStatus.OK)
            {
                ObjectId ObjectId = PromptEntityResult.ObjectId;
                using (Transaction Transaction = Database.TransactionManager.StartTransaction())
                {
                    // The object is opened for read in a transaction that is disposed when the
                    // method returns, so callers receive it after that transaction has ended.
                    DBObject DBObject = Transaction.GetObject(ObjectId, OpenMode.ForRead);
                    ResultBuffer ResultBuffer = DBObject.GetXDataForApplication(Aplicacion);
                    if (ResultBuffer != null)
                    {
                        TypedValue[] TypedValue = ResultBuffer.AsArray();
                        // The object is returned only when its xdata type name equals GALDANEXTipo.
                        // Otherwise the method falls through to null.
                        if (GALDANEXTipo.Equals(Convert.ToString(TypedValue[1].Value))) return DBObject;
                    }
                    else return null;
                }
            }
            return null;
        }
        /// <summary>
        /// Inicia la selección de un punto en el modelo, a base de un punto dado Punto (Point3d)
        /// </summary>
        internal PromptPointResult SeleccionaCorner(string Mensaje, Point3d Punto)
        {
            // Punto is the fixed first corner; the user picks the opposite corner while a dashed
            // rectangle follows the cursor.
            PromptCornerOptions PromptCornerOptions = new PromptCornerOptions("\n" + Mensaje, Punto)
            {
                AllowArbitraryInput = false,
                AllowNone = false,
                LimitsChecked = false,
                UseDashedLine = true
            };
            return Document.Editor.GetCorner(PromptCornerOptions);
        }
        /// <summary>
        /// Inicia la selección de un objeto tipo línea en el modelo.
        /// </summary>
        internal PromptEntityResult SeleccionaLine(string Mensaje, string Reintento)
        {
            PromptEntityOptions PromptEntityOptions = new PromptEntityOptions("\n" + Mensaje);
            PromptEntityOptions.SetRejectMessage("\n" + Reintento);
            PromptEntityOptions.AllowNone = false;
            PromptEntityOptions.AllowObjectOnLockedLayer = true;
            // The true argument requires an exact class match, so classes derived from Line are
            // rejected and the reject message is shown.
            PromptEntityOptions.AddAllowedClass(typeof(Autodesk.AutoCAD.DatabaseServices.Line), true);
            return Document.Editor.GetEntity(PromptEntityOptions);
        }
        internal PromptEntityResult SeleccionaPolyline(string Mensaje, string Reintento)
        {
            PromptEntityOptions PromptEntityOptions = new PromptEntityOptions("\n" + Mensaje);
            PromptEntityOptions.SetRejectMessage("\n" + Reintento);
            PromptEntityOptions.AllowNone = false;
            PromptEntityOptions.AllowObjectOnLockedLayer = true;
            // Lightweight, 2D and 3D polylines are each allowed by exact class, since passing true
            // matches no subclasses.
            PromptEntityOptions.AddAllowedClass(typeof(Autodesk.AutoCAD.DatabaseServices.Polyline), true);
            PromptEntityOptions.AddAllowedClass(typeof(Autodesk.AutoCAD.DatabaseServices.Polyline2d), true);
            PromptEntityOptions.AddAllowedClass(typeof(Autodesk.AutoCAD.DatabaseServices.Polyline3d), true);
            return Document.Editor.GetEntity(PromptEntityOptions);
        }
        /// <summary>
        /// Inicia la selección multiple de líneas en el modelo.
        /// </summary>
        /// <param name="Mensaje">Mensaje de selección en el modelo (AutoCAD)</param>
        internal PromptSelectionResult SeleccionaLines(string Mensaje)
        {
            PromptSelectionOptions PromptSelectionOptions = new PromptSelectionOptions
            {
                MessageForAdding = "\n" + Mensaje,
                RejectObjectsOnLockedLayers = false,
                AllowDuplicates = false,
                AllowSubSelections = false
            };
            // Group code 0 is the entity type, the same code as DxfCode.Start. Unlike
            // SeleccionaTrazos, objects on locked layers are accepted here and any layer is
            // allowed.
            return Document.Editor.GetSelection(PromptSelectionOptions, new SelectionFilter(new TypedValue[]
            {
                new TypedValue(0, "LINE")
            }));
        }
        internal PromptSelectionResult SeleccionaFaces(string Mensaje)
        {
            PromptSelectionOptions PromptSelectionOptions = new PromptSelectionOptions
            {
                MessageForAdding = "\n" + Mensaje,
                RejectObjectsOnLockedLayers = false,
                AllowDuplicates = false,
                AllowSubSelections = false
            };
            // Filters on entity type 3DFACE; it uses the same options as SeleccionaLines.
            return Document.Editor.GetSelection(PromptSelectionOptions, new SelectionFilter(new TypedValue[]
            {
                new TypedValue(0, "3DFACE")
            }));
        }
        /// <summary>
        /// Envía un mensaje a la linea de comandos de AutoCAD.
        /// </summary>
        /// <param name="Mensaje">Mensaje para tener como prompt en la linea de comandos.</param>
        internal void Mensaje(string Mensaje)
        {
            Document.Editor.WriteMessage("\n" + Mensaje);
        }
        /// <summary>
        /// Despliega un mensaje modal en AutoCAD. (MessageBox)
        /// </summary>
        /// <param name="Mensaje">Mensaje a desplegar.</param>
        internal void Ventana(string Mensaje)
        {
            Autodesk.AutoCAD.ApplicationServices.Core.Application.ShowAlertDialog(Mensaje);
        }
        /// <summary>
        /// Despliega un formulario Windows (WinForm, Form) modal en el sistema, desde un origen. (IWin32Window)
        /// </summary>
        /// <param name="Form">Formulario a desplegar (WinForm, Form).</param>
        /// <param name="Owner">Origen del que es abierto el formulario.</param>
        internal DialogResult Ventana(IWin32Window Owner, Form Form)
        {
            // new bool() is false, so the form's size and position are not saved for the next
            // display.
            return Autodesk.AutoCAD.ApplicationServices.Application.ShowModalDialog(Owner, Form, new bool());
        }
        /// <summary>
        /// Despliega un formulario Windows (WinForm, Form) modal en el sistema, desde AutoCAD.
        /// </summary>
        /// <param name="Form">Formulario a desplegar (WinForm, Form).</param>
        internal DialogResult Ventana(Form Form)
        {
            // Passes AutoCAD's main window as the owner, so the form stays modal to the
            // application itself.
            return Autodesk.AutoCAD.ApplicationServices.Application.ShowModalDialog(Autodesk.AutoCAD.ApplicationServices.Core.Application.MainWindow.UnmanagedWindow, Form, new bool());
        }
        /// <summary>
        /// Inicia un command para translación de objetos.
        /// </summary>
        /// <param name="Mensaje">Mensaje a desplegar.</param>
        /// <param name="PuntoBase">Punto base de la translación.</param>
        /// <param name="Entidades">Entidades a recibir la translación.</param>
        internal PromptTranslationResult Traslacion(string Mensaje, Point3d PuntoBase, IEnumerable<Entity> Entidades)
        {
            // Editor.Drag drives the jig's Sampler and WorldDraw until the user picks or cancels.
            // After that the jig's last Position and Matrix3d are read and packed with the drag
            // status.
            Translation Translation = new Translation(Mensaje, PuntoBase, Entidades);
            return new PromptTranslationResult(Editor.Drag(Translation), Translation.Position, Translation.Matrix3d);
        }
        /// <summary>
        /// Inicia un command para rotación de entidades.
        /// </summary>
        /// <param name="Mensaje">Mensaje a desplegar.</param>
        /// <param name="PuntoBase">Punto base de la rotación.</param>
        /// <param name="Entidades">Entidades a recibir la rotación.</param>
        internal PromptRotationResult Rotacion(string Mensaje, Point3d PuntoBase, IEnumerable<Entity> Entidades)
        {
            // Same pattern as Traslacion, returning the jig's final Angle and its rotation matrix
            // alongside the drag status.
            Rotation Rotation = new Rotation(Mensaje, PuntoBase, Entidades);
            return new PromptRotationResult(Editor.Drag(Rotation), Rotation.Angle, Rotation.Matrix3d);
        }
        /// <summary>
        /// Previews the entities moved from BasePoint to the cursor without changing them in the
        /// database. The caller applies Matrix3d afterwards if it wants the move made.
        /// </summary>
        internal class Translation : DrawJig
        {
            private readonly string Message;
            private readonly Point3d BasePoint;
            private readonly IEnumerable<Entity> Selection;

            private Point3d _Position;
            internal Point3d Position { get { return _Position; } }
            /// <summary>
            /// For example, a BasePoint of (0,0,0) and a Position of (5,3,0) give a displacement of
            /// (5,3,0). Before the first sample Position equals BasePoint, so the matrix is the
            /// identity.
            /// </summary>
            internal Matrix3d Matrix3d { get { return Matrix3d.Displacement(BasePoint.GetVectorTo(Position)); } }

            internal Translation(string Message, Point3d PuntoBase, IEnumerable<Entity> Entidades)
            {
                this.Message = Message;
                // The base point is converted from the active document's UCS to world coordinates.
                // Position starts at that same point, so the first preview shows no movement.
                _Position = BasePoint = PuntoBase.TransformBy(Application.DocumentManager.MdiActiveDocument.Editor.CurrentUserCoordinateSystem);
                Selection = Entidades;
            }
            protected override bool WorldDraw(WorldDraw WorldDraw)
            {
                WorldGeometry WorldGeometry = WorldDraw.Geometry;
                if (WorldGeometry != null)
                {
                    // The push and pop bracket the drawing, so the displacement applies only to
                    // these entities. Returning true tells AutoCAD no per-viewport drawing is
                    // needed.
                    WorldGeometry.PushModelTransform(Matrix3d);
                    foreach (Entity Entity in Selection) WorldGeometry.Draw(Entity);
                    WorldGeometry.PopModelTransform();
                }
                return true;
            }
            protected override SamplerStatus Sampler(JigPrompts JigPrompts)
            {
                JigPromptPointOptions JigPromptPointOptions = new JigPromptPointOptions("\n" + Message)
                {
                    UserInputControls = UserInputControls.GovernedByOrthoMode | UserInputControls.GovernedByUCSDetect
                };
                PromptPointResult PromptPointResult = JigPrompts.AcquirePoint(JigPromptPointOptions);
                if ((PromptPointResult.Status == PromptStatus.Cancel) || (PromptPointResult.Status == PromptStatus.Error)) return SamplerStatus.Cancel;
                else if (PromptPointResult.Value.Equals(Position)) return SamplerStatus.NoChange;
                else
                {
                    _Position = PromptPointResult.Value;
                    return SamplerStatus.OK;
                }
            }
        }
        /// <summary>
        /// Previews the entities rotated about BasePoint. Unlike Translation, the base point is
        /// used as given, with no UCS conversion.
        /// </summary>
        internal class Rotation : DrawJig
        {
            private readonly string Message;
            private readonly Point3d BasePoint;
            private readonly IEnumerable<Entity> Selection;

            /// <summary>
            /// Radians, starting at 0. The caller reads it after the drag to get the final angle.
            /// </summary>
            internal double Angle = 0;
            /// <summary>
            /// Rotates about an axis through BasePoint that is parallel to the active UCS's Z axis.
            /// For example, an Angle of π/2 about the world Z axis through (1,0,0) moves (2,0,0) to
            /// (1,1,0).
            /// </summary>
            internal Matrix3d Matrix3d { get { return Matrix3d.Rotation(Angle, Application.DocumentManager.MdiActiveDocument.Editor.CurrentUserCoordinateSystem.CoordinateSystem3d.Zaxis, BasePoint); } }

            public Rotation(string Message, Point3d BasePoint, IEnumerable<Entity> Selection)
            {
                this.Message = Message;
                this.BasePoint = BasePoint;
                this.Selection = Selection;
            }
            protected override bool WorldDraw(WorldDraw WorldDraw)
            {
                WorldGeometry WorldGeometry = WorldDraw.Geometry;
                if (WorldGeometry != null)
                {
                    WorldGeometry.PushModelTransform(Matrix3d);
                    foreach (Entity Entity in Selection) WorldGeometry.Draw(Entity);
                    WorldGeometry.PopModelTransform();
                }
                return true;
            }
            protected override SamplerStatus Sampler(JigPrompts JigPrompts)
            {
                // The current Angle is offered as the default, and the rubber band runs from
                // BasePoint to the cursor while the angle is measured.
                JigPromptAngleOptions JigPromptAngleOptions = new JigPromptAngleOptions("\n" + Message)
                {
                    BasePoint = BasePoint,
                    DefaultValue = Angle,
                    UseBasePoint = true,
                    Cursor = CursorType.RubberBand
                };
                PromptDoubleResult PromptDoubleResult = JigPrompts.AcquireAngle(JigPromptAngleOptions);
                // Only the value is compared: an equal angle returns NoChange and causes no
                // redraw; any other value is stored, and OK triggers a redraw with the new matrix.
                if (PromptDoubleResult.Value == Angle) return SamplerStatus.NoChange;
                else
                {
                    Angle = PromptDoubleResult.Value;
                    return SamplerStatus.OK;
                }
            }
        }
    }
}
