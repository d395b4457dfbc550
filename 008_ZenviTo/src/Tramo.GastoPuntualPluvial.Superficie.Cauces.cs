/*
 * Wraps AutoCAD entities that belong to a catchment surface: a hidden text label, two kinds of
 * flow path drawn as model-space polylines, and a channel flow path backed by an empty hidden
 * polyline. Each wrapper keeps its values as strings in the GALDANEXPropiedades store inherited
 * from GALDANEXObjeto. Typed properties parse those strings on read and write a default back when
 * the text does not parse. Every transaction runs with undo recording switched off, and the Borrar
 * methods also lift the document's erase protection until they finish. Constructors either build a
 * new entity from a data object and then copy its values into the store, or adopt an existing
 * entity by ObjectId; Actualizar, where present, later reapplies layer, style and visibility.
 */
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using GALDANEX;
using BraroMex;
using System;
using System.Globalization;
using System.Reflection;

namespace ZenviTo
{
    internal partial class Tramo : GALDANEXObjeto
    {
        internal partial class GastoPuntualPluvialClass : GALDANEXObjeto
        {
            internal partial class SuperficieClass : GALDANEXObjeto
            {
                internal partial class CurvaDeEscurrimientoClass : GALDANEXObjeto
                {
                    /// <summary>
                    /// Adopts an existing DBText by ObjectId and hides it, with undo recording off
                    /// so that hiding it leaves no undo step. InicializarGALDANEXPropiedades runs
                    /// after the transaction, including when an AutoCAD exception was reported and
                    /// swallowed. The instance is therefore still built when the text could not be
                    /// opened.
                    /// </summary>
                    internal CurvaDeEscurrimientoClass(SuperficieClass Superficie, ObjectId ObjectId) : base(Superficie.Documento)
                    {
                        this.Superficie = Superficie;

                        // The finally block turns undo recording back on whether the transaction
                        // commits or throws. Only AutoCAD runtime exceptions are caught and sent
                        // through WebService.SendException; any other exception propagates after
                        // the finally block has run.
                        Documento.Database.DisableUndoRecording(true);
                        try
                        {
                            using (Transaction Transaction = Documento.Database.TransactionManager.StartTransaction())
                            {
                                // Opened for write because its Visible flag is changed within this
                                // transaction.
                                DBText = Transaction.GetObject(ObjectId, OpenMode.ForWrite) as DBText;
                                DBText.Visible = false;
                                Transaction.Commit();
                            }
                        }
                        catch (Autodesk.AutoCAD.Runtime.Exception Error) { WebService.SendException(Assembly.GetExecutingAssembly(), Error, this); }
                        finally { Documento.Database.DisableUndoRecording(false); }

                        InicializarGALDANEXPropiedades();
                    }

                    /// <summary>
                    /// Erases the wrapped text and returns this same instance. Erase protection is
                    /// disabled first and re-enabled in the finally block, so it is restored even
                    /// when the erase throws. Undo recording stays off for the whole sequence.
                    /// </summary>
                    internal CurvaDeEscurrimientoClass Borrar()
                    {
                        Documento.Database.DisableUndoRecording(true);
                        Documento.EraseProtection.Disable();
                        try
                        {
                            using (Transaction Transaction = Documento.Database.TransactionManager.StartTransaction())
                            {
                                // The entity is reopened by the ObjectId of DBObject inside this
                                // transaction. An AutoCAD object can only be modified while it is
                                // open in an active transaction.
                                DBText = Transaction.GetObject(DBObject.ObjectId, OpenMode.ForWrite) as DBText;
                                DBText.Erase(true);
                                Transaction.Commit();
                            }
                        }
                        catch (Autodesk.AutoCAD.Runtime.Exception Error) { WebService.SendException(Assembly.GetExecutingAssembly(), Error, this); }
                        finally
                        {
                            Documento.Database.DisableUndoRecording(false);
                            Documento.EraseProtection.Enable();
                        }

                        return this;
                    }
                }

                /// <summary>
                /// One overland flow path of the catchment, held as a polyline in model space. Its
                /// hydraulic values live in GALDANEXPropiedades as strings, not in the geometry.
                /// </summary>
                internal class CauceEnTerrenoClass : GALDANEXObjeto
                {
                    /// <summary>
                    /// Reassigned by each constructor, by Actualizar and by Borrar from the object
                    /// opened in that call's transaction.
                    /// </summary>
                    internal Polyline Polyline;
                    internal readonly SuperficieClass Superficie;
                    /// <summary>
                    /// Type tag returned through GALDANEXTipo; each of the three flow-path classes
                    /// here has its own distinct value.
                    /// </summary>
                    internal const string HTPDUTipo = "ZenviToTramoGastoPuntualPluvialSuperficieCauceEnTerreno";
                    internal override string GALDANEXTipo => HTPDUTipo;
                    /// <summary>
                    /// Links this entity to its parent through the surface's Handle.
                    /// </summary>
                    internal override string HandlePadre => Superficie.Handle;
                    /// <summary>
                    /// The polyline is the database object the base class works with for this
                    /// wrapper.
                    /// </summary>
                    internal override DBObject DBObject => Polyline;

                    /// <summary>
                    /// Builds a new dictionary on every read with the keys and default texts for
                    /// this flow path. The NumeroDeRugosidad default is the first entry of
                    /// MotorParaTiemposDeViaje.TiempoDeViajeUno.RugosidadDeTerrenos. It is passed
                    /// through Convert.ToString, so it follows the current culture's number format.
                    /// </summary>
                    protected override ObservableDictionary<string, string> DiccionarioDeGALDANEXPropiedades
                    {
                        get
                        {
                            ObservableDictionary<String, String> Diccionario = new ObservableDictionary<string, string>();
                            Diccionario.Add("Longitud", "0.0");
                            Diccionario.Add("Inclinacion", "0.0");
                            Diccionario.Add("Pendiente", "0.0");
                            Diccionario.Add("IndiceDeTerreno", "0");
                            Diccionario.Add("NumeroDeRugosidad", Convert.ToString(MotorParaTiemposDeViaje.TiempoDeViajeUno.RugosidadDeTerrenos[0]));
                            Diccionario.Add("TiempoDeViaje", "0.0");
                            // An empty Puntos text is read by the Puntos property as an empty
                            // vertex list.
                            Diccionario.Add("Puntos", String.Empty);
                            return Diccionario;
                        }
                    }
                    /// <summary>
                    /// True only while the polyline is visible; the code here makes it visible only
                    /// when it has more than two vertices.
                    /// </summary>
                    internal bool Asignada => Polyline.Visible;
                    /// <summary>
                    /// The stored text is parsed with double.TryParse under the current culture.
                    /// When it does not parse, "0.0" is written back into the store and converted,
                    /// so a bad value turns into zero on first read. For example, a stored "abc"
                    /// returns 0 and leaves "0.0" in the store. Inclinacion, Pendiente and
                    /// TiempoDeViaje below work the same way.
                    /// </summary>
                    internal double Longitud
                    {
                        get
                        {
                            double Valor;
                            if (double.TryParse(GALDANEXPropiedades["Longitud"], out Valor)) return Valor;
                            else return Convert.ToDouble(GALDANEXPropiedades["Longitud"] = "0.0");
                        }
                        // Convert.ToString also formats with the current culture, so reading and
                        // writing use the same decimal separator.
                        set => GALDANEXPropiedades["Longitud"] = Convert.ToString(value);
                    }
                    internal double Inclinacion
                    {
                        get
                        {
                            double Valor;
                            if (double.TryParse(GALDANEXPropiedades["Inclinacion"], out Valor)) return Valor;
                            else return Convert.ToDouble(GALDANEXPropiedades["Inclinacion"] = "0.0");
                        }
                        set => GALDANEXPropiedades["Inclinacion"] = Convert.ToString(value);
                    }
                    internal double Pendiente
                    {
                        get
                        {
                            double Valor;
                            if (double.TryParse(GALDANEXPropiedades["Pendiente"], out Valor)) return Valor;
                            else return Convert.ToDouble(GALDANEXPropiedades["Pendiente"] = "0.0");
                        }
                        set => GALDANEXPropiedades["Pendiente"] = Convert.ToString(value);
                    }
                    /// <summary>
                    /// Integer version of the same pattern: text that int.TryParse rejects, such as
                    /// "2.5", is replaced by "0" and read as 0.
                    /// </summary>
                    internal int IndiceDeTerreno
                    {
                        get
                        {
                            int Valor;
                            if (int.TryParse(GALDANEXPropiedades["IndiceDeTerreno"], out Valor)) return Valor;
                            else return Convert.ToInt32(GALDANEXPropiedades["IndiceDeTerreno"] = "0");
                        }
                        set => GALDANEXPropiedades["IndiceDeTerreno"] = Convert.ToString(value);
                    }
                    /// <summary>
                    /// When the stored text does not parse, the fallback is "0.0", not the table
                    /// entry used as the dictionary default.
                    /// </summary>
                    internal double NumeroDeRugosidad
                    {
                        get
                        {
                            double Valor;
                            if (double.TryParse(GALDANEXPropiedades["NumeroDeRugosidad"], out Valor)) return Valor;
                            else return Convert.ToDouble(GALDANEXPropiedades["NumeroDeRugosidad"] = "0.0");
                        }
                        set => GALDANEXPropiedades["NumeroDeRugosidad"] = Convert.ToString(value);
                    }
                    internal double TiempoDeViaje
                    {
                        get
                        {
                            double Valor;
                            if (double.TryParse(GALDANEXPropiedades["TiempoDeViaje"], out Valor)) return Valor;
                            else return Convert.ToDouble(GALDANEXPropiedades["TiempoDeViaje"] = "0.0");
                        }
                        set => GALDANEXPropiedades["TiempoDeViaje"] = Convert.ToString(value);
                    }
                    internal Point2dCollection Puntos
                    {
                        get
                        {
                            Point2dCollection Collection = new Point2dCollection();
                            // The raw text is held as a one-element array so that the same
                            // variable can later hold its split parts.
                            String[] Vertices = new String[] { GALDANEXPropiedades["Puntos"] };
                            if (Vertices[0].Length > 0)
                            {
                                Vertices = Vertices[0].Split('|');
                                foreach (String Vertice in Vertices)
                                {
                                    String[] Coordenadas = Vertice.Split('_');
                                    if (Coordenadas.Length < 2) continue;
                                    Collection.Add(new Point2d(Convert.ToDouble(Coordenadas[0]), Convert.ToDouble(Coordenadas[1])));
                                }
                            }
                            return Collection;
                        }
                    }

                    /// <summary>
                    /// Creates a new polyline in model space from the data object's points and then
                    /// copies six values into the store. The layer is assigned first, from
                    /// Superficie.GastoPuntualPluvial.Tramo.Red.Capa.Nombre. After that, the
                    /// surface's EstiloDeCaucesEnTerreno style is applied.
                    /// </summary>
                    internal CauceEnTerrenoClass(SuperficieClass Superficie, GastoPuntualPluvialEnTramo.Superficie.CauceEnTerreno CauceEnTerreno) : base(Superficie.Documento)
                    {
                        this.Superficie = Superficie;

                        Documento.Database.DisableUndoRecording(true);
                        try
                        {
                            using (Transaction Transaction = Documento.Database.TransactionManager.StartTransaction())
                            {
                                // The block table is only read, to locate model space. Model space
                                // itself is opened for write because the new polyline is appended
                                // to it.
                                BlockTable BlockTable = Transaction.GetObject(Documento.Database.BlockTableId, OpenMode.ForRead) as BlockTable;
                                BlockTableRecord BlockTableRecord = Transaction.GetObject(BlockTable[BlockTableRecord.ModelSpace], OpenMode.ForWrite) as BlockTableRecord;
                                Polyline = new Polyline();
                                Polyline.Layer = Superficie.GastoPuntualPluvial.Tramo.Red.Capa.Nombre;
                                Superficie.EstiloDeCaucesEnTerreno.Aplicar(Polyline);
                                // With a null point collection the polyline gets no vertices, and
                                // the visibility rule below then hides it.
                                if (CauceEnTerreno.Point2dCollection != null)
                                {
                                    // Vertices are added in order with zero bulge and zero start
                                    // and end width, which gives straight segments with no width.
                                    for (var P = 0; P < CauceEnTerreno.Point2dCollection.Count; P++) Polyline.AddVertexAt(P, CauceEnTerreno.Point2dCollection[P], 0, 0, 0);
                                }
                                // Needs at least three vertices to be shown: two vertices give
                                // false, three give true.
                                Polyline.Visible = Polyline.NumberOfVertices > 2;
                                BlockTableRecord.AppendEntity(Polyline);
                                // Registering the new entity with the transaction makes the commit
                                // store it together with the model-space change.
                                Transaction.AddNewlyCreatedDBObject(Polyline, true);
                                Transaction.Commit();
                            }
                        }
                        catch (Autodesk.AutoCAD.Runtime.Exception Error) { WebService.SendException(Assembly.GetExecutingAssembly(), Error, this); }
                        finally { Documento.Database.DisableUndoRecording(false); }

                        // Runs even after a reported AutoCAD exception, so the store exists even
                        // if no polyline was committed.
                        InicializarGALDANEXPropiedades();
                        // Values pass through the culture-formatted setters above. Puntos is not
                        // among the copied values.
                        Longitud = CauceEnTerreno.Longitud;
                        Inclinacion = CauceEnTerreno.Inclinacion;
                        Pendiente = CauceEnTerreno.Pendiente;
                        IndiceDeTerreno = CauceEnTerreno.IndiceDeTerreno;
                        NumeroDeRugosidad = CauceEnTerreno.NumeroDeRugosidad;
                        TiempoDeViaje = CauceEnTerreno.TiempoDeViaje;
                    }
                    /// <summary>
                    /// Adopts an existing polyline by ObjectId and moves it onto the section's
                    /// layer. Unlike the other constructor, it applies no style, leaves visibility
                    /// unchanged and copies no values; the store is left to
                    /// InicializarGALDANEXPropiedades.
                    /// </summary>
                    internal CauceEnTerrenoClass(SuperficieClass Superficie, ObjectId ObjectId) : base(Superficie.Documento)
                    {
                        this.Superficie = Superficie;

                        Documento.Database.DisableUndoRecording(true);
                        try
                        {
                            using (Transaction Transaction = Documento.Database.TransactionManager.StartTransaction())
                            {
                                Polyline = Transaction.GetObject(ObjectId, OpenMode.ForWrite) as Polyline;
                                Polyline.Layer = Superficie.GastoPuntualPluvial.Tramo.Red.Capa.Nombre;
                                Transaction.Commit();
                            }
                        }
                        catch (Autodesk.AutoCAD.Runtime.Exception Error) { WebService.SendException(Assembly.GetExecutingAssembly(), Error, this); }
                        finally { Documento.Database.DisableUndoRecording(false); }

                        InicializarGALDANEXPropiedades();
                    }

                    /// <summary>
                    /// Reapplies layer, style and visibility to the polyline. The style is applied
                    /// only while Capa.Encendida is true. With ConservarCambiosDeUsuario true (the
                    /// default), the style is skipped when TieneCambiosDeUsuario reports edits;
                    /// with false, it is applied regardless. For example, a layer that is on, the
                    /// default argument and an edited polyline together give no restyle.
                    /// </summary>
                    internal void Actualizar(Boolean ConservarCambiosDeUsuario = true)
                    {
                        Documento.Database.DisableUndoRecording(true);
                        try
                        {
                            using (Transaction Transaction = Documento.Database.TransactionManager.StartTransaction())
                            {
                                // Reopened by ObjectId and stored back into the field, because an
                                // object from a finished transaction cannot be written.
                                Polyline = Transaction.GetObject(Polyline.ObjectId, OpenMode.ForWrite) as Polyline;
                                Polyline.Layer = Superficie.GastoPuntualPluvial.Tramo.Red.Capa.Nombre;
                                if (Superficie.GastoPuntualPluvial.Tramo.Red.Capa.Encendida)
                                {
                                    if (ConservarCambiosDeUsuario) { if (!Superficie.EstiloDeCaucesEnTerreno.TieneCambiosDeUsuario(Polyline)) Superficie.EstiloDeCaucesEnTerreno.Aplicar(Polyline); }
                                    else Superficie.EstiloDeCaucesEnTerreno.Aplicar(Polyline);
                                }
                                // Visibility is recomputed even while the layer is off. It needs
                                // both the style's Visible flag and more than two vertices, so a
                                // visible style with a two-vertex polyline still hides it.
                                Polyline.Visible = Superficie.EstiloDeCaucesEnTerreno.Visible && Polyline.NumberOfVertices > 2;
                                Transaction.Commit();
                            }
                        }
                        catch (Autodesk.AutoCAD.Runtime.Exception Error) { WebService.SendException(Assembly.GetExecutingAssembly(), Error, this); }
                        finally { Documento.Database.DisableUndoRecording(false); }
                    }
                    /// <summary>
                    /// Runs the same erase sequence as the text label's Borrar, applied to the
                    /// polyline, and returns this instance.
                    /// </summary>
                    internal CauceEnTerrenoClass Borrar()
                    {
                        Documento.Database.DisableUndoRecording(true);
                        Documento.EraseProtection.Disable();
                        try
                        {
                            using (Transaction Transaction = Documento.Database.TransactionManager.StartTransaction())
                            {
                                Polyline = Transaction.GetObject(Polyline.ObjectId, OpenMode.ForWrite) as Polyline;
                                Polyline.Erase(true);
                                Transaction.Commit();
                            }
                        }
                        catch (Autodesk.AutoCAD.Runtime.Exception Error) { WebService.SendException(Assembly.GetExecutingAssembly(), Error, this); }
                        finally
                        {
                            Documento.Database.DisableUndoRecording(false);
                            Documento.EraseProtection.Enable();
                        }

                        return this;
                    }
                }
                /// <summary>
                /// Natural flow path with the same polyline lifecycle as CauceEnTerrenoClass. It is
                /// styled by EstiloDeCaucesNaturales and stores no IndiceDeTerreno or
                /// NumeroDeRugosidad.
                /// </summary>
                internal class CauceNaturalClass : GALDANEXObjeto
                {
                    internal Polyline Polyline;
                    internal readonly SuperficieClass Superficie;
                    internal const string HTPDUTipo = "ZenviToTramoGastoPuntualPluvialSuperficieCauceNatural";
                    internal override string GALDANEXTipo => HTPDUTipo;
                    internal override string HandlePadre => Superficie.Handle;
                    internal override DBObject DBObject => Polyline;
                    /// <summary>
                    /// Default store with Longitud, Inclinacion, Pendiente and TiempoDeViaje at
                    /// "0.0", plus an empty Puntos text.
                    /// </summary>
                    protected override ObservableDictionary<string, string> DiccionarioDeGALDANEXPropiedades
                    {
                        get
                        {
                            ObservableDictionary<String, String> Diccionario = new ObservableDictionary<string, string>();
                            Diccionario.Add("Longitud", "0.0");
                            Diccionario.Add("Inclinacion", "0.0");
                            Diccionario.Add("Pendiente", "0.0");
                            Diccionario.Add("TiempoDeViaje", "0.0");
                            Diccionario.Add("Puntos", String.Empty);
                            return Diccionario;
                        }
                    }
                    /// <summary>
                    /// Visible only with more than two vertices, as for the overland flow path.
                    /// </summary>
                    internal bool Asignada => Polyline.Visible;
                    /// <summary>
                    /// Same parse-or-reset pattern as CauceEnTerrenoClass: unparsable text becomes
                    /// "0.0" in the store and reads as 0.
                    /// </summary>
                    internal double Longitud
                    {
                        get
                        {
                            double Valor;
                            if (double.TryParse(GALDANEXPropiedades["Longitud"], out Valor)) return Valor;
                            else return Convert.ToDouble(GALDANEXPropiedades["Longitud"] = "0.0");
                        }
                        set => GALDANEXPropiedades["Longitud"] = Convert.ToString(value);
                    }
                    internal double Inclinacion
                    {
                        get
                        {
                            double Valor;
                            if (double.TryParse(GALDANEXPropiedades["Inclinacion"], out Valor)) return Valor;
                            else return Convert.ToDouble(GALDANEXPropiedades["Inclinacion"] = "0.0");
                        }
                        set => GALDANEXPropiedades["Inclinacion"] = Convert.ToString(value);
                    }
                    internal double Pendiente
                    {
                        get
                        {
                            double Valor;
                            if (double.TryParse(GALDANEXPropiedades["Pendiente"], out Valor)) return Valor;
                            else return Convert.ToDouble(GALDANEXPropiedades["Pendiente"] = "0.0");
                        }
                        set => GALDANEXPropiedades["Pendiente"] = Convert.ToString(value);
                    }
                    internal double TiempoDeViaje
                    {
                        get
                        {
                            double Valor;
                            if (double.TryParse(GALDANEXPropiedades["TiempoDeViaje"], out Valor)) return Valor;
                            else return Convert.ToDouble(GALDANEXPropiedades["TiempoDeViaje"] = "0.0");
                        }
                        set => GALDANEXPropiedades["TiempoDeViaje"] = Convert.ToString(value);
                    }
                    /// <summary>
                    /// Same '|' and '_' vertex format and skipping rules as
                    /// CauceEnTerrenoClass.Puntos.
                    /// </summary>
                    internal Point2dCollection Puntos
                    {
                        get
                        {
                            Point2dCollection Collection = new Point2dCollection();
                            String[] Vertices = new String[] { GALDANEXPropiedades["Puntos"] };
                            if (Vertices[0].Length > 0)
                            {
                                Vertices = Vertices[0].Split('|');
                                foreach (String Vertice in Vertices)
                                {
                                    String[] Coordenadas = Vertice.Split('_');
                                    if (Coordenadas.Length < 2) continue;
                                    Collection.Add(new Point2d(Convert.ToDouble(Coordenadas[0]), Convert.ToDouble(Coordenadas[1])));
                                }
                            }
                            return Collection;
                        }
                    }
                    /// <summary>
                    /// Builds the model-space polyline the same way as the overland version, but
                    /// with EstiloDeCaucesNaturales. Only four values are copied from the data
                    /// object.
                    /// </summary>
                    internal CauceNaturalClass(SuperficieClass Superficie, GastoPuntualPluvialEnTramo.Superficie.CauceNatural CauceNatural) : base(Superficie.Documento)
                    {
                        this.Superficie = Superficie;

                        Documento.Database.DisableUndoRecording(true);
                        try
                        {
                            using (Transaction Transaction = Documento.Database.TransactionManager.StartTransaction())
                            {
                                BlockTable BlockTable = Transaction.GetObject(Documento.Database.BlockTableId, OpenMode.ForRead) as BlockTable;
                                BlockTableRecord BlockTableRecord = Transaction.GetObject(BlockTable[BlockTableRecord.ModelSpace], OpenMode.ForWrite) as BlockTableRecord;
                                Polyline = new Polyline();
                                Polyline.Layer = Superficie.GastoPuntualPluvial.Tramo.Red.Capa.Nombre;
                                Superficie.EstiloDeCaucesNaturales.Aplicar(Polyline);
                                if (CauceNatural.Point2dCollection != null)
                                {
                                    for (var P = 0; P < CauceNatural.Point2dCollection.Count; P++) Polyline.AddVertexAt(P, CauceNatural.Point2dCollection[P], 0, 0, 0);
                                }
                                // Example: a three-point path is shown and a two-point path stays
                                // hidden.
                                Polyline.Visible = Polyline.NumberOfVertices > 2;
                                BlockTableRecord.AppendEntity(Polyline);
                                Transaction.AddNewlyCreatedDBObject(Polyline, true);
                                Transaction.Commit();
                            }
                        }
                        catch (Autodesk.AutoCAD.Runtime.Exception Error) { WebService.SendException(Assembly.GetExecutingAssembly(), Error, this); }
                        finally { Documento.Database.DisableUndoRecording(false); }

                        InicializarGALDANEXPropiedades();
                        // Values are assigned after InicializarGALDANEXPropiedades has run and
                        // outside the transaction.
                        Longitud = CauceNatural.Longitud;
                        Inclinacion = CauceNatural.Inclinacion;
                        Pendiente = CauceNatural.Pendiente;
                        TiempoDeViaje = CauceNatural.TiempoDeViaje;
                    }
                    /// <summary>
                    /// Adopts an existing polyline and sets only its layer; style, visibility and
                    /// stored values are left unchanged here.
                    /// </summary>
                    internal CauceNaturalClass(SuperficieClass Superficie, ObjectId ObjectId) : base(Superficie.Documento)
                    {
                        this.Superficie = Superficie;

                        Documento.Database.DisableUndoRecording(true);
                        try
                        {
                            using (Transaction Transaction = Documento.Database.TransactionManager.StartTransaction())
                            {
                                Polyline = Transaction.GetObject(ObjectId, OpenMode.ForWrite) as Polyline;
                                Polyline.Layer = Superficie.GastoPuntualPluvial.Tramo.Red.Capa.Nombre;
                                Transaction.Commit();
                            }
                        }
                        catch (Autodesk.AutoCAD.Runtime.Exception Error) { WebService.SendException(Assembly.GetExecutingAssembly(), Error, this); }
                        finally { Documento.Database.DisableUndoRecording(false); }

                        InicializarGALDANEXPropiedades();
                    }

                    /// <summary>
                    /// Same restyling rules as CauceEnTerrenoClass.Actualizar, using
                    /// EstiloDeCaucesNaturales.
                    /// </summary>
                    internal void Actualizar(Boolean ConservarCambiosDeUsuario = true)
                    {
                        Documento.Database.DisableUndoRecording(true);
                        try
                        {
                            using (Transaction Transaction = Documento.Database.TransactionManager.StartTransaction())
                            {
                                // Reopened for write inside this transaction so the layer, style
                                // and visibility changes can be saved by the commit.
                                Polyline = Transaction.GetObject(Polyline.ObjectId, OpenMode.ForWrite) as Polyline;
                                Polyline.Layer = Superficie.GastoPuntualPluvial.Tramo.Red.Capa.Nombre;
                                if (Superficie.GastoPuntualPluvial.Tramo.Red.Capa.Encendida)
                                {
                                    if (ConservarCambiosDeUsuario) { if (!Superficie.EstiloDeCaucesNaturales.TieneCambiosDeUsuario(Polyline)) Superficie.EstiloDeCaucesNaturales.Aplicar(Polyline); }
                                    else Superficie.EstiloDeCaucesNaturales.Aplicar(Polyline);
                                }
                                // Combines the natural-path style's Visible flag with the
                                // more-than-two-vertices rule.
                                Polyline.Visible = Superficie.EstiloDeCaucesNaturales.Visible && Polyline.NumberOfVertices > 2;
                                Transaction.Commit();
                            }
                        }
                        catch (Autodesk.AutoCAD.Runtime.Exception Error) { WebService.SendException(Assembly.GetExecutingAssembly(), Error, this); }
                        finally { Documento.Database.DisableUndoRecording(false); }
                    }
                    /// <summary>
                    /// Erases the polyline and returns this instance. Here erase protection is
                    /// re-enabled before undo recording, the reverse order of the other Borrar
                    /// methods; both are restored in the finally block either way.
                    /// </summary>
                    internal CauceNaturalClass Borrar()
                    {
                        Documento.Database.DisableUndoRecording(true);
                        Documento.EraseProtection.Disable();
                        try
                        {
                            using (Transaction Transaction = Documento.Database.TransactionManager.StartTransaction())
                            {
                                Polyline = Transaction.GetObject(Polyline.ObjectId, OpenMode.ForWrite) as Polyline;
                                Polyline.Erase(true);
                                Transaction.Commit();
                            }
                        }
                        catch (Autodesk.AutoCAD.Runtime.Exception Error) { WebService.SendException(Assembly.GetExecutingAssembly(), Error, this); }
                        finally
                        {
                            Documento.EraseProtection.Enable();
                            Documento.Database.DisableUndoRecording(false);
                        }

                        return this;
                    }
                }
                internal partial class CauceEnCanalClass : GALDANEXObjeto
                {
                    /// <summary>
                    /// Private, unlike the polyline fields of the other two flow-path classes.
                    /// </summary>
                    private Polyline Polyline;
                    internal readonly SuperficieClass Superficie;
                    /// <summary>
                    /// Type tag distinct from the other two flow-path classes.
                    /// </summary>
                    internal const string HTPDUTipo = "ZenviToTramoGastoPuntualPluvialSuperficieCauceEnCanal";
                    internal override string GALDANEXTipo => HTPDUTipo;
                    internal override string HandlePadre => Superficie.Handle;
                    internal override DBObject DBObject => Polyline;
                    /// <summary>
                    /// Defaults with NumeroDeRugosidad as the literal text "0.015" and the rest at
                    /// "0.0". There is no Puntos key and no Ahora key.
                    /// </summary>
                    protected override ObservableDictionary<string, string> DiccionarioDeGALDANEXPropiedades
                    {
                        get
                        {
                            ObservableDictionary<String, String> Diccionario = new ObservableDictionary<string, string>();
                            Diccionario.Add("Longitud", "0.0");
                            Diccionario.Add("Tirante", "0.0");
                            Diccionario.Add("NumeroDeRugosidad", "0.015");
                            Diccionario.Add("Inclinacion", "0.0");
                            Diccionario.Add("Pendiente", "0.0");
                            Diccionario.Add("TiempoDeViaje", "0.0");
                            return Diccionario;
                        }
                    }
                    /// <summary>
                    /// Read-only flag kept under "Ahora", which is not among the defaults above.
                    /// When the stored text does not parse as a Boolean, "true" is written and
                    /// returned.
                    /// </summary>
                    internal bool Ahora
                    {
                        get
                        {
                            Boolean Valor;
                            if (Boolean.TryParse(GALDANEXPropiedades["Ahora"], out Valor)) return Valor;
                            else return Convert.ToBoolean(GALDANEXPropiedades["Ahora"] = "true");
                        }
                    }
                    internal double Longitud
                    {
                        get
                        {
                            double Valor;
                            if (double.TryParse(GALDANEXPropiedades["Longitud"], out Valor)) return Valor;
                            else return Convert.ToDouble(GALDANEXPropiedades["Longitud"] = "0.0");
                        }
                        set => GALDANEXPropiedades["Longitud"] = Convert.ToString(value);
                    }
                    /// <summary>
                    /// Same parse-or-reset pattern: unparsable Tirante text becomes "0.0" and reads
                    /// as 0.
                    /// </summary>
                    internal double Tirante
                    {
                        get
                        {
                            double Valor;
                            if (double.TryParse(GALDANEXPropiedades["Tirante"], out Valor)) return Valor;
                            else return Convert.ToDouble(GALDANEXPropiedades["Tirante"] = "0.0");
                        }
                        set => GALDANEXPropiedades["Tirante"] = Convert.ToString(value);
                    }
                    /// <summary>
                    /// Parses with NumberStyles.Float and the current culture, which accepts no
                    /// group separators. Under a culture whose decimal separator is ',', the
                    /// literal default "0.015" does not parse. The fallback then stores
                    /// Convert.ToString(0.015), giving "0,015", and returns 0.015.
                    /// </summary>
                    internal double NumeroDeRugosidad
                    {
                        get
                        {
                            double Valor;
                            if (double.TryParse(GALDANEXPropiedades["NumeroDeRugosidad"], NumberStyles.Float, CultureInfo.CurrentCulture, out Valor)) return Valor;
                            else return Convert.ToDouble(GALDANEXPropiedades["NumeroDeRugosidad"] = Convert.ToString(0.015));
                        }
                        set => GALDANEXPropiedades["NumeroDeRugosidad"] = Convert.ToString(value);
                    }
                    internal double Inclinacion
                    {
                        get
                        {
                            double Valor;
                            if (double.TryParse(GALDANEXPropiedades["Inclinacion"], out Valor)) return Valor;
                            else return Convert.ToDouble(GALDANEXPropiedades["Inclinacion"] = "0.0");
                        }
                        set => GALDANEXPropiedades["Inclinacion"] = Convert.ToString(value);
                    }
                    internal double Pendiente
                    {
                        get
                        {
                            double Valor;
                            if (double.TryParse(GALDANEXPropiedades["Pendiente"], out Valor)) return Valor;
                            else return Convert.ToDouble(GALDANEXPropiedades["Pendiente"] = "0.0");
                        }
                        set => GALDANEXPropiedades["Pendiente"] = Convert.ToString(value);
                    }
                    internal double TiempoDeViaje
                    {
                        get
                        {
                            double Valor;
                            if (double.TryParse(GALDANEXPropiedades["TiempoDeViaje"], out Valor)) return Valor;
                            else return Convert.ToDouble(GALDANEXPropiedades["TiempoDeViaje"] = "0.0");
                        }
                        set => GALDANEXPropiedades["TiempoDeViaje"] = Convert.ToString(value);
                    }

                    /// <summary>
                    /// Creates a polyline in model space on the section's layer with no vertices
                    /// and no style applied. It is appended hidden, and then the data object's six
                    /// values are copied into the store.
                    /// </summary>
                    internal CauceEnCanalClass(SuperficieClass Superficie, GastoPuntualPluvialEnTramo.Superficie.CauceEnCanal CauceEnCanal) : base(Superficie.Documento)
                    {
                        this.Superficie = Superficie;

                        Documento.Database.DisableUndoRecording(true);
                        try
                        {
                            using (Transaction Transaction = Documento.Database.TransactionManager.StartTransaction())
                            {
                                BlockTable BlockTable = Transaction.GetObject(Documento.Database.BlockTableId, OpenMode.ForRead) as BlockTable;
                                BlockTableRecord BlockTableRecord = Transaction.GetObject(BlockTable[BlockTableRecord.ModelSpace], OpenMode.ForWrite) as BlockTableRecord;
                                Polyline = new Polyline();
                                Polyline.Layer = Superficie.GastoPuntualPluvial.Tramo.Red.Capa.Nombre;
                                // Hidden from creation; it has no vertices, so there is no shape
                                // to show.
                                Polyline.Visible = false;
                                BlockTableRecord.AppendEntity(Polyline);
                                Transaction.AddNewlyCreatedDBObject(Polyline, true);
                                Transaction.Commit();
                            }
                        }
                        catch (Autodesk.AutoCAD.Runtime.Exception Error) { WebService.SendException(Assembly.GetExecutingAssembly(), Error, this); }
                        finally { Documento.Database.DisableUndoRecording(false); }

                        // The store is initialised before the assignments, which then overwrite
                        // its defaults through the setters.
                        InicializarGALDANEXPropiedades();
                        Longitud = CauceEnCanal.Longitud;
                        Tirante = CauceEnCanal.Tirante;
                        // Goes through the setter, so the value is stored in the current culture's
                        // format and read back by the culture-aware getter above.
                        NumeroDeRugosidad = CauceEnCanal.NumeroDeRugosidad;
                        Inclinacion = CauceEnCanal.Inclinacion;
                        Pendiente = CauceEnCanal.Pendiente;
                        TiempoDeViaje = CauceEnCanal.TiempoDeViaje;
                    }
                }
            }
        }
    }
}
