/*
 * Keeps sanitary point-flow records for a pipe segment inside the drawing database. Each record,
 * and each of its habitational-flow, drained-unit and tributary-area entries, is backed by a
 * DBText created invisible in model space, and its typed properties sit in a string dictionary
 * managed by the base type. A record is built either from form data, which creates its text and
 * then one text per child, or from an existing ObjectId, which reloads the children from
 * underscore-joined handle lists it stores. Each transaction here runs with undo recording off,
 * and AutoCAD runtime exceptions are reported through WebService instead of propagating. A nested
 * channel-bed type under the pluvial branch adopts an existing polyline and moves it to the
 * network's layer.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

using GALDANEX;
using BraroMex;

using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Colors;

using AcApp = Autodesk.AutoCAD.ApplicationServices.Application;
using NetTopologySuite;

namespace ZenviTo
{
    internal partial class Tramo : GALDANEXObjeto
    {
        internal partial class GastoPuntualPluvialClass : GALDANEXObjeto
        {
            internal partial class SuperficieClass : GALDANEXObjeto
            {
                internal partial class CauceEnCanalClass : GALDANEXObjeto
                {
                    /// <summary>
                    /// Adopts an existing drawing object as this channel bed. The object is opened
                    /// for write and its layer is set to the name of the layer of the network that
                    /// owns the segment, reached through Superficie, GastoPuntualPluvial, Tramo and
                    /// Red. Undo recording is off only around the transaction and is switched back
                    /// on in finally, so a failed open still restores it. Only AutoCAD runtime
                    /// exceptions are caught and reported. Property initialisation runs afterwards
                    /// either way.
                    /// </summary>
                    internal CauceEnCanalClass(SuperficieClass Superficie, ObjectId ObjectId) : base(Superficie.Documento)
                    {
                        this.Superficie = Superficie;
                        this.Documento.Database.DisableUndoRecording(true);
                        try
                        {
                            using (var Transaccion = Documento.Database.TransactionManager.StartTransaction())
                            {
                                Polyline = Transaccion.GetObject(ObjectId, OpenMode.ForWrite) as Polyline;
                                Polyline.Layer = Superficie.GastoPuntualPluvial.Tramo.Red.Capa.Nombre;
                                Transaccion.Commit();
                            }
                        }
                        catch (Autodesk.AutoCAD.Runtime.Exception Excepcion)
                        {
                            WebService.SendException(Assembly.GetExecutingAssembly(), Excepcion, this);
                        }
                        finally
                        {
                            this.Documento.Database.DisableUndoRecording(false);
                        }
                        this.InicializarGALDANEXPropiedades();
                    }
                    /// <summary>
                    /// Erases the polyline with erase protection lifted. Protection and undo
                    /// recording are both restored in finally, so neither stays off if the erase
                    /// throws. The object is reopened by its ObjectId in a new transaction because
                    /// the cached reference came from an earlier transaction that has already been
                    /// committed. Returns this so the caller can chain or pass along the removed
                    /// instance.
                    /// </summary>
                    internal CauceEnCanalClass Borrar()
                    {
                        Documento.Database.DisableUndoRecording(true);
                        Documento.EraseProtection.Disable();
                        try
                        {
                            using (var Transaccion = Documento.Database.TransactionManager.StartTransaction())
                            {
                                Polyline = Transaccion.GetObject(Polyline.ObjectId, OpenMode.ForWrite) as Polyline;
                                Polyline.Erase(true);
                                Transaccion.Commit();
                            }
                        }
                        catch (Autodesk.AutoCAD.Runtime.Exception Excepcion)
                        {
                            WebService.SendException(Assembly.GetExecutingAssembly(), Excepcion, this);
                        }
                        finally
                        {
                            Documento.Database.DisableUndoRecording(false);
                            Documento.EraseProtection.Enable();
                        }
                        return this;
                    }
                }
            }
        }
        internal partial class GastoPuntualSanitarioClass : GALDANEXObjeto
        {
            /// <summary>
            /// Hidden text entity that carries this record's properties; it is created with Visible
            /// set to false and serves only as storage.
            /// </summary>
            private DBText DBText;
            internal readonly Tramo Tramo;
            internal const string HTPDUTipo = "ZenviToTramoGastoPuntualSanitario";
            internal override string GALDANEXTipo => HTPDUTipo;
            /// <summary>
            /// Links this record to its owning segment by the segment's handle.
            /// </summary>
            internal override string HandlePadre => Tramo.Handle;
            /// <summary>
            /// Points the base type at the hidden text as the database object behind this record.
            /// </summary>
            internal override DBObject DBObject => DBText;
            /// <summary>
            /// Builds a fresh dictionary on every read, listing each key this record stores with
            /// its default. Id and the three handle lists default to empty strings, and an empty
            /// list string means no children of that kind. The direct flow defaults to 0.0 and the
            /// enabled flag defaults to true.
            /// </summary>
            protected override ObservableDictionary<string, string> DiccionarioDeGALDANEXPropiedades
            {
                get
                {
                    ObservableDictionary<string, string> DiccionarioDeGALDANEXPropiedades = new ObservableDictionary<string, string>();
                    DiccionarioDeGALDANEXPropiedades.Add("AreasTributarias", String.Empty);
                    DiccionarioDeGALDANEXPropiedades.Add("GastoDirecto", "0.0");
                    DiccionarioDeGALDANEXPropiedades.Add("GastosHabitacionales", String.Empty);
                    DiccionarioDeGALDANEXPropiedades.Add("Habilitado", "true");
                    DiccionarioDeGALDANEXPropiedades.Add("Id", String.Empty);
                    DiccionarioDeGALDANEXPropiedades.Add("UnidadesDrenadas", String.Empty);
                    return DiccionarioDeGALDANEXPropiedades;
                }
            }
            internal bool Habilitado
            {
                get
                {
                    bool Habilitado;
                    // If the stored text is not a boolean, "true" is written back into the store
                    // and returned, so a bad value is repaired on its first read. The setter
                    // stores "True" or "False", which bool.TryParse accepts because it ignores
                    // case.
                    return bool.TryParse(GALDANEXPropiedades["Habilitado"], out Habilitado) ? Habilitado : Convert.ToBoolean(GALDANEXPropiedades["Habilitado"] = "true");
                }
                set => GALDANEXPropiedades["Habilitado"] = Convert.ToString(value);
            }
            internal string Id
            {
                get => GALDANEXPropiedades["Id"];
                set => GALDANEXPropiedades["Id"] = value;
            }
            internal double GastoDirecto
            {
                get
                {
                    double GastoDirecto;
                    // Same repair rule as Habilitado. For example, if the store holds "abc", the
                    // parse fails, "0.0" is written back, and 0 is returned.
                    return double.TryParse(GALDANEXPropiedades["GastoDirecto"], out GastoDirecto) ? GastoDirecto : Convert.ToDouble(GALDANEXPropiedades["GastoDirecto"] = "0.0");
                }
                set => GALDANEXPropiedades["GastoDirecto"] = Convert.ToString(value);
            }
            /// <summary>
            /// Total flow is the direct flow plus the stored Gasto of every child in the three
            /// lists; an empty list adds 0. Example: direct flow 1.2, habitational flows 0.5 and
            /// 0.3, no drained units and one area of 0.4 give 2.4.
            /// </summary>
            internal double Gasto => GastoDirecto + GastosHabitacionales.Sum(G => G.Gasto) + UnidadesDrenadas.Sum(UD => UD.Gasto) + AreasTributarias.Sum(AT => AT.Gasto);
            /// <summary>
            /// In-memory child lists. Only the handles of their items are persisted, through the
            /// matching property keys. The lists start empty and are filled by the Agregar methods
            /// or, on load, by the Recuperar methods.
            /// </summary>
            internal List<GastoHabitacional> GastosHabitacionales = new List<GastoHabitacional>();
            internal List<UnidadDrenada> UnidadesDrenadas = new List<UnidadDrenada>();
            internal List<AreaTributaria> AreasTributarias = new List<AreaTributaria>();
            /// <summary>
            /// Creates a new record from form data. The hidden text is appended to model space and
            /// committed first, so the record exists in the database before its properties are set
            /// and before any child, which points back to it through HandlePadre, is created.
            /// </summary>
            internal GastoPuntualSanitarioClass(Tramo Tramo, FormularioParaGastosPuntualesSanitarios.GastoPuntualSanitario GastoPuntualSanitario) : base(Tramo.Documento)
            {
                this.Tramo = Tramo;
                this.Documento.Database.DisableUndoRecording(true);
                try
                {
                    using (var Transaccion = Documento.Database.TransactionManager.StartTransaction())
                    {
                        // The block table is only read; model space must be opened for write
                        // because the new text is appended to it.
                        BlockTable BlockTable = Transaccion.GetObject(Documento.Database.BlockTableId, OpenMode.ForRead) as BlockTable;
                        BlockTableRecord BlockTableRecord = Transaccion.GetObject(BlockTable[BlockTableRecord.ModelSpace], OpenMode.ForWrite) as BlockTableRecord;
                        DBText = new DBText();
                        DBText.Visible = false;
                        BlockTableRecord.AppendEntity(DBText);
                        // Registering the new entity with the transaction makes the commit add it
                        // to the database as a managed object.
                        Transaccion.AddNewlyCreatedDBObject(DBText, true);
                        Transaccion.Commit();
                    }
                }
                catch (Autodesk.AutoCAD.Runtime.Exception Excepcion)
                {
                    WebService.SendException(Assembly.GetExecutingAssembly(), Excepcion, this);
                }
                finally
                {
                    Documento.Database.DisableUndoRecording(false);
                }
                // Properties can only be assigned once the hidden text exists and
                // InicializarGALDANEXPropiedades has run. The assignments below write into that store,
                // so they must stay after this call.
                InicializarGALDANEXPropiedades();
                Habilitado = GastoPuntualSanitario.Habilitado;
                Id = GastoPuntualSanitario.Id;
                GastoDirecto = GastoPuntualSanitario.GastoDirecto;
                // Children are added in form order, each with its own hidden text. Every Agregar
                // call rewrites the full handle list, so after the loops the stored lists match
                // the in-memory ones.
                foreach (FormularioParaGastosPuntualesSanitarios.GastoPuntualSanitario.GastoHabitacional GastoHabitacional in GastoPuntualSanitario.GastosHabitacionales)
                    AgregarGastoHabitacional(GastoHabitacional.Id, GastoHabitacional.Poblacion, GastoHabitacional.Dotacion, GastoHabitacional.Aportacion, GastoHabitacional.CoeficienteDeSeguridad, GastoHabitacional.Gasto);
                foreach (FormularioParaGastosPuntualesSanitarios.GastoPuntualSanitario.UnidadDrenada UnidadDrenada in GastoPuntualSanitario.UnidadesDrenadas)
                    AgregarUnidadDrenada(UnidadDrenada.Id, UnidadDrenada.Unidades, UnidadDrenada.Densidad, UnidadDrenada.Dotacion, UnidadDrenada.Aportacion, UnidadDrenada.CoeficienteDeSeguridad, UnidadDrenada.Gasto);
                foreach (FormularioParaGastosPuntualesSanitarios.GastoPuntualSanitario.AreaTributaria AreaTributaria in GastoPuntualSanitario.AreasTributarias)
                    AgregarAreaTributaria(AreaTributaria.Id, AreaTributaria.Area, AreaTributaria.Dotacion, AreaTributaria.Aportacion, AreaTributaria.CoeficienteDeHarmon, AreaTributaria.CoeficienteDeSeguridad, AreaTributaria.Gasto);
            }
            /// <summary>
            /// Rebinds to a record already in the drawing. The text is opened for write, the
            /// properties are initialised, and then the three child lists are rebuilt from the
            /// stored handles. The Recuperar calls read the property store, so they must run after
            /// InicializarGALDANEXPropiedades.
            /// </summary>
            internal GastoPuntualSanitarioClass(Tramo Tramo, ObjectId ObjectId) : base(Tramo.Documento)
            {
                this.Tramo = Tramo;
                this.Documento.Database.DisableUndoRecording(true);
                try
                {
                    using (var Transaccion = Documento.Database.TransactionManager.StartTransaction())
                    {
                        DBText = Transaccion.GetObject(ObjectId, OpenMode.ForWrite) as DBText;
                        Transaccion.Commit();
                    }
                }
                catch (Autodesk.AutoCAD.Runtime.Exception Excepcion)
                {
                    WebService.SendException(Assembly.GetExecutingAssembly(), Excepcion, this);
                }
                finally
                {
                    Documento.Database.DisableUndoRecording(false);
                }
                InicializarGALDANEXPropiedades();
                RecuperarGastosHabitacionales();
                RecuperarUnidadesDrenadas();
                RecuperarAreasTributarias();
            }
            /// <summary>
            /// Erases this record's text, then erases the objects of every child list and empties
            /// the lists. The handle strings in the property store are not rewritten. The children
            /// are erased only after this record's transaction has committed and both settings have
            /// been restored in finally.
            /// </summary>
            internal GastoPuntualSanitarioClass Borrar()
            {
                Documento.Database.DisableUndoRecording(true);
                Documento.EraseProtection.Disable();
                try
                {
                    using (var Transaccion = Documento.Database.TransactionManager.StartTransaction())
                    {
                        DBText = Transaccion.GetObject(DBText.ObjectId, OpenMode.ForWrite) as DBText;
                        DBText.Erase(true);
                        Transaccion.Commit();
                    }
                }
                catch (Autodesk.AutoCAD.Runtime.Exception Excepcion)
                {
                    WebService.SendException(Assembly.GetExecutingAssembly(), Excepcion, this);
                }
                finally
                {
                    Documento.Database.DisableUndoRecording(false);
                    Documento.EraseProtection.Enable();
                }
                BorrarGastosHabitacionales();
                BorrarUnidadesDrenadas();
                BorrarAreasTributarias();
                return this;
            }
            /// <summary>
            /// Creates the child, which makes its own hidden text, and appends it to the list. It
            /// then rewrites the stored list by joining all child handles with underscores in list
            /// order; for example, handles 101 and 102 are stored as 101_102. Returns the new
            /// child, which is the last item in the list.
            /// </summary>
            internal GastoHabitacional AgregarGastoHabitacional(string Id, int Poblacion, int Dotacion, int Aportacion, double CoeficienteDeSeguridad, double Gasto)
            {
                GastosHabitacionales.Add(new GastoHabitacional(this, Id, Poblacion, Dotacion, Aportacion, CoeficienteDeSeguridad, Gasto));
                GALDANEXPropiedades["GastosHabitacionales"] = string.Join("_", GastosHabitacionales.Select(GH => GH.Handle));
                return GastosHabitacionales.Last();
            }
            /// <summary>
            /// Calls Borrar on each child and then empties the list. The stored handle string is
            /// left as it was.
            /// </summary>
            internal void BorrarGastosHabitacionales()
            {
                GastosHabitacionales.ForEach(GH => GH.Borrar());
                GastosHabitacionales.Clear();
            }
            /// <summary>
            /// Rebuilds the list from the stored underscore-joined handles, where an empty string
            /// means no children. Each token is parsed as a decimal long. Tokens that fail to
            /// parse, handles the database does not know and erased objects are all skipped, so
            /// 101_x_102 restores at most two children. Items are appended without clearing the
            /// list first, and the stored string is not rewritten to drop skipped tokens.
            /// </summary>
            internal void RecuperarGastosHabitacionales()
            {
                // Wrapping the raw value in a one-item array lets the empty check run before the
                // split. A non-empty value then replaces the array with the split tokens.
                string[] HandlesGastosHabitacionales = new string[] { GALDANEXPropiedades["GastosHabitacionales"] };
                if (HandlesGastosHabitacionales[0].Length > 0)
                {
                    HandlesGastosHabitacionales = HandlesGastosHabitacionales[0].Split(new char[] { '_' });
                    foreach (string HandleGastoHabitacional in HandlesGastosHabitacionales)
                        if (long.TryParse(HandleGastoHabitacional, out long LongGastoHabitacional))
                        {
                            // TryGetObjectId fails for handles that are not in this database, and
                            // the IsErased check drops objects erased since the list was written.
                            if (Documento.Database.TryGetObjectId(new Handle(LongGastoHabitacional), out ObjectId ObjectIdGastoHabitacional) && (!ObjectIdGastoHabitacional.IsErased))
                                GastosHabitacionales.Add(new GastoHabitacional(this, ObjectIdGastoHabitacional));
                        }
                }
            }
            /// <summary>
            /// Same flow as AgregarGastoHabitacional: create the child, append it, and rewrite the
            /// stored UnidadesDrenadas list as handles joined with underscores in list order.
            /// </summary>
            internal UnidadDrenada AgregarUnidadDrenada(string Id, int Unidades, double Densidad, int Dotacion, int Aportacion, double CoeficienteDeSeguridad, double Gasto)
            {
                UnidadesDrenadas.Add(new UnidadDrenada(this, Id, Unidades, Densidad, Dotacion, Aportacion, CoeficienteDeSeguridad, Gasto));
                GALDANEXPropiedades["UnidadesDrenadas"] = string.Join("_", UnidadesDrenadas.Select(UD => UD.Handle));
                return UnidadesDrenadas.Last();
            }
            /// <summary>
            /// Calls Borrar on each drained unit and then empties the list; the stored handle
            /// string is not changed.
            /// </summary>
            internal void BorrarUnidadesDrenadas()
            {
                UnidadesDrenadas.ForEach(UD => UD.Borrar());
                UnidadesDrenadas.Clear();
            }
            /// <summary>
            /// Same rules as RecuperarGastosHabitacionales. Unparsable, unknown or erased handles
            /// are skipped, and items are appended to the existing list without clearing it.
            /// </summary>
            internal void RecuperarUnidadesDrenadas()
            {
                string[] HandlesUnidadesDrenadas = new string[] { GALDANEXPropiedades["UnidadesDrenadas"] };
                if (HandlesUnidadesDrenadas[0].Length > 0)
                {
                    HandlesUnidadesDrenadas = HandlesUnidadesDrenadas[0].Split(new char[] { '_' });
                    foreach (string HandleUnidadDrenada in HandlesUnidadesDrenadas)
                        if (long.TryParse(HandleUnidadDrenada, out long LongUnidadDrenada))
                        {
                            if (Documento.Database.TryGetObjectId(new Handle(LongUnidadDrenada), out ObjectId ObjectIdUnidadDrenada) && (!ObjectIdUnidadDrenada.IsErased))
                                UnidadesDrenadas.Add(new UnidadDrenada(this, ObjectIdUnidadDrenada));
                        }
                }
            }
            /// <summary>
            /// Same flow as the other Agregar methods: create the child, append it, rewrite the
            /// stored AreasTributarias handle list, and return the new last item.
            /// </summary>
            internal AreaTributaria AgregarAreaTributaria(string Id, double Area, int Dotacion, int Aportacion, double CoeficienteDeHarmon, double CoeficienteDeSeguridad, double Gasto)
            {
                AreasTributarias.Add(new AreaTributaria(this, Id, Area, Dotacion, Aportacion, CoeficienteDeHarmon, CoeficienteDeSeguridad, Gasto));
                GALDANEXPropiedades["AreasTributarias"] = string.Join("_", AreasTributarias.Select(AT => AT.Handle));
                return AreasTributarias.Last();
            }
            /// <summary>
            /// Calls Borrar on each tributary area and then empties the list; the stored handle
            /// string is not changed.
            /// </summary>
            internal void BorrarAreasTributarias()
            {
                AreasTributarias.ForEach(AT => AT.Borrar());
                AreasTributarias.Clear();
            }
            /// <summary>
            /// Same rules as the other Recuperar methods. Unparsable, unknown or erased handles are
            /// skipped, and the list is appended to without being cleared.
            /// </summary>
            internal void RecuperarAreasTributarias()
            {
                string[] HandlesAreasTributarias = new string[] { GALDANEXPropiedades["AreasTributarias"] };
                if (HandlesAreasTributarias[0].Length > 0)
                {
                    HandlesAreasTributarias = HandlesAreasTributarias[0].Split(new char[] { '_' });
                    foreach (string HandleAreaTributaria in HandlesAreasTributarias)
                        if (long.TryParse(HandleAreaTributaria, out long LongAreaTributaria))
                        {
                            if (Documento.Database.TryGetObjectId(new Handle(LongAreaTributaria), out ObjectId ObjectIdAreaTributaria) && (!ObjectIdAreaTributaria.IsErased))
                                AreasTributarias.Add(new AreaTributaria(this, ObjectIdAreaTributaria));
                        }
                }
            }
            /// <summary>
            /// One habitational flow entry, stored in its own hidden text and linked to its parent
            /// record through HandlePadre. It keeps its input values and a Gasto supplied by the
            /// caller; nothing here derives Gasto from population, allotment or contribution.
            /// </summary>
            internal class GastoHabitacional : GALDANEXObjeto
            {
                private DBText DBText;
                private GastoPuntualSanitarioClass GastoPuntualSanitario;
                internal const string HTPDUTipo = "ZenviToTramoGastoPuntualSanitarioGastoHabitacional";
                internal override string GALDANEXTipo => HTPDUTipo;
                internal override string HandlePadre => GastoPuntualSanitario.Handle;
                internal override DBObject DBObject => DBText;
                /// <summary>
                /// Defaults for each stored key: empty Id, zero for the integer inputs and Gasto,
                /// and 1.5 for the safety coefficient.
                /// </summary>
                protected override ObservableDictionary<string, string> DiccionarioDeGALDANEXPropiedades
                {
                    get
                    {
                        ObservableDictionary<string, string> DiccionarioDeGALDANEXPropiedades = new ObservableDictionary<string, string>();
                        DiccionarioDeGALDANEXPropiedades.Add("Id", string.Empty);
                        DiccionarioDeGALDANEXPropiedades.Add("Poblacion", "0");
                        DiccionarioDeGALDANEXPropiedades.Add("Dotacion", "0");
                        DiccionarioDeGALDANEXPropiedades.Add("Aportacion", "0");
                        DiccionarioDeGALDANEXPropiedades.Add("CoeficienteDeSeguridad", "1.5");
                        DiccionarioDeGALDANEXPropiedades.Add("Gasto", "0.0");
                        return DiccionarioDeGALDANEXPropiedades;
                    }
                }
                internal string Id
                {
                    get => GALDANEXPropiedades["Id"];
                    set => GALDANEXPropiedades["Id"] = value;
                }
                internal int Poblacion
                {
                    get
                    {
                        int Poblacion;
                        // Repair-on-read rule shared by the integer properties: an unparsable
                        // value is replaced in the store by "0", and 0 is returned.
                        return int.TryParse(GALDANEXPropiedades["Poblacion"], out Poblacion) ? Poblacion : Convert.ToInt32(GALDANEXPropiedades["Poblacion"] = "0");
                    }
                    set => GALDANEXPropiedades["Poblacion"] = Convert.ToString(value);
                }
                internal int Dotacion
                {
                    get
                    {
                        int Dotacion;
                        return int.TryParse(GALDANEXPropiedades["Dotacion"], out Dotacion) ? Dotacion : Convert.ToInt32(GALDANEXPropiedades["Dotacion"] = "0");
                    }
                    set => GALDANEXPropiedades["Dotacion"] = Convert.ToString(value);
                }
                internal int Aportacion
                {
                    get
                    {
                        int Aportacion;
                        return int.TryParse(GALDANEXPropiedades["Aportacion"], out Aportacion) ? Aportacion : Convert.ToInt32(GALDANEXPropiedades["Aportacion"] = "0");
                    }
                    set => GALDANEXPropiedades["Aportacion"] = Convert.ToString(value);
                }
                internal double CoeficienteDeSeguridad
                {
                    get
                    {
                        double CoeficienteDeSeguridad;
                        // Parses with the current culture. The fallback is written through
                        // Convert.ToString(1.5), which formats it in the same culture, so this
                        // parse accepts it on later reads. In a culture that uses a comma for
                        // decimals, the literal default "1.5" fails this parse and is rewritten as
                        // "1,5".
                        return double.TryParse(GALDANEXPropiedades["CoeficienteDeSeguridad"], NumberStyles.Float, CultureInfo.CurrentCulture, out CoeficienteDeSeguridad) ? CoeficienteDeSeguridad : Convert.ToDouble(GALDANEXPropiedades["CoeficienteDeSeguridad"] = Convert.ToString(1.5));
                    }
                    set => GALDANEXPropiedades["CoeficienteDeSeguridad"] = Convert.ToString(value);
                }
                internal double Gasto
                {
                    get
                    {
                        double Gasto;
                        // Gasto is stored as given, not computed; the parent's total sums these
                        // stored values.
                        return double.TryParse(GALDANEXPropiedades["Gasto"], out Gasto) ? Gasto : Convert.ToDouble(GALDANEXPropiedades["Gasto"] = "0.0");
                    }
                    set => GALDANEXPropiedades["Gasto"] = Convert.ToString(value);
                }
                /// <summary>
                /// Creates a new entry. The hidden text is appended to model space and committed
                /// before the base properties are initialised. Each argument is then written into
                /// the store.
                /// </summary>
                internal GastoHabitacional(GastoPuntualSanitarioClass GastoPuntualSanitario, string Id, int Poblacion, int Dotacion, int Aportacion, double CoeficienteDeSeguridad, double Gasto) : base(GastoPuntualSanitario.Documento)
                {
                    this.GastoPuntualSanitario = GastoPuntualSanitario;
                    Documento.Database.DisableUndoRecording(true);
                    try
                    {
                        using (var Transaccion = Documento.Database.TransactionManager.StartTransaction())
                        {
                            BlockTable BlockTable = Transaccion.GetObject(Documento.Database.BlockTableId, OpenMode.ForRead) as BlockTable;
                            BlockTableRecord BlockTableRecord = Transaccion.GetObject(BlockTable[BlockTableRecord.ModelSpace], OpenMode.ForWrite) as BlockTableRecord;
                            DBText = new DBText();
                            DBText.Visible = false;
                            BlockTableRecord.AppendEntity(DBText);
                            Transaccion.AddNewlyCreatedDBObject(DBText, true);
                            Transaccion.Commit();
                        }
                    }
                    catch (Autodesk.AutoCAD.Runtime.Exception Excepcion)
                    {
                        WebService.SendException(Assembly.GetExecutingAssembly(), Excepcion, this);
                    }
                    finally
                    {
                        Documento.Database.DisableUndoRecording(false);
                    }
                    InicializarGALDANEXPropiedades();
                    this.Id = Id;
                    this.Poblacion = Poblacion;
                    this.Dotacion = Dotacion;
                    this.Aportacion = Aportacion;
                    this.CoeficienteDeSeguridad = CoeficienteDeSeguridad;
                    this.Gasto = Gasto;
                }
                /// <summary>
                /// Rebinds to an existing entry by opening its text for write and initialising its
                /// properties. This type has no child lists to rebuild.
                /// </summary>
                internal GastoHabitacional(GastoPuntualSanitarioClass GastoPuntualSanitario, ObjectId ObjectId) : base(GastoPuntualSanitario.Documento)
                {
                    this.GastoPuntualSanitario = GastoPuntualSanitario;
                    this.Documento.Database.DisableUndoRecording(true);
                    try
                    {
                        using (var Transaccion = Documento.Database.TransactionManager.StartTransaction())
                        {
                            DBText = Transaccion.GetObject(ObjectId, OpenMode.ForWrite) as DBText;
                            Transaccion.Commit();
                        }
                    }
                    catch (Autodesk.AutoCAD.Runtime.Exception Excepcion)
                    {
                        WebService.SendException(Assembly.GetExecutingAssembly(), Excepcion, this);
                    }
                    finally
                    {
                        Documento.Database.DisableUndoRecording(false);
                    }
                    InicializarGALDANEXPropiedades();
                }
                /// <summary>
                /// Unlike the parent's Borrar, this method also locks the document around the
                /// transaction, which AutoCAD requires for changes made outside a command context.
                /// The lock is released when the using block ends, before finally re-enables undo
                /// recording and erase protection.
                /// </summary>
                internal GastoHabitacional Borrar()
                {
                    Documento.Database.DisableUndoRecording(true);
                    Documento.EraseProtection.Disable();
                    try
                    {
                        using (Documento.LockDocument())
                        {
                            using (var Transaccion = Documento.Database.TransactionManager.StartTransaction())
                            {
                                DBText = Transaccion.GetObject(DBText.ObjectId, OpenMode.ForWrite) as DBText;
                                DBText.Erase(true);
                                Transaccion.Commit();
                            }
                        }
                    }
                    catch (Autodesk.AutoCAD.Runtime.Exception Excepcion)
                    {
                        WebService.SendException(Assembly.GetExecutingAssembly(), Excepcion, this);
                    }
                    finally
                    {
                        Documento.Database.DisableUndoRecording(false);
                        Documento.EraseProtection.Enable();
                    }
                    return this;
                }
            }
            internal partial class UnidadDrenada : GALDANEXObjeto
            {
                private DBText DBText;
                private GastoPuntualSanitarioClass GastoPuntualSanitario;
                internal const string HTPDUTipo = "ZenviToTramoGastoPuntualSanitarioUnidadDrenada";
                internal override string GALDANEXTipo => HTPDUTipo;
                internal override string HandlePadre => GastoPuntualSanitario.Handle;
                internal override DBObject DBObject => DBText;
                /// <summary>
                /// Defaults for each stored key: empty Id, zero for the counts, density and Gasto,
                /// and 1.5 for the safety coefficient.
                /// </summary>
                protected override ObservableDictionary<string, string> DiccionarioDeGALDANEXPropiedades
                {
                    get
                    {
                        ObservableDictionary<string, string> DiccionarioDeGALDANEXPropiedades = new ObservableDictionary<string, string>();
                        DiccionarioDeGALDANEXPropiedades.Add("Id", string.Empty);
                        DiccionarioDeGALDANEXPropiedades.Add("Unidades", "0");
                        DiccionarioDeGALDANEXPropiedades.Add("Densidad", "0.0");
                        DiccionarioDeGALDANEXPropiedades.Add("Dotacion", "0");
                        DiccionarioDeGALDANEXPropiedades.Add("Aportacion", "0");
                        DiccionarioDeGALDANEXPropiedades.Add("CoeficienteDeSeguridad", "1.5");
                        DiccionarioDeGALDANEXPropiedades.Add("Gasto", "0.0");
                        return DiccionarioDeGALDANEXPropiedades;
                    }
                }
                internal string Id
                {
                    get => GALDANEXPropiedades["Id"];
                    set => GALDANEXPropiedades["Id"] = value;
                }
                internal int Unidades
                {
                    get
                    {
                        int Unidades;
                        // An unparsable unit count is replaced in the store by "0", and 0 is
                        // returned.
                        return int.TryParse(GALDANEXPropiedades["Unidades"], out Unidades) ? Unidades : Convert.ToInt32(GALDANEXPropiedades["Unidades"] = "0");
                    }
                    set => GALDANEXPropiedades["Unidades"] = Convert.ToString(value);
                }
                internal double Densidad
                {
                    get
                    {
                        double Densidad;
                        // An unparsable density is replaced in the store by "0.0", and 0 is
                        // returned.
                        return double.TryParse(GALDANEXPropiedades["Densidad"], out Densidad) ? Densidad : Convert.ToDouble(GALDANEXPropiedades["Densidad"] = "0.0");
                    }
                    set => GALDANEXPropiedades["Densidad"] = Convert.ToString(value);
                }
                internal int Dotacion
                {
                    get
                    {
                        int Dotacion;
                        return int.TryParse(GALDANEXPropiedades["Dotacion"], out Dotacion) ? Dotacion : Convert.ToInt32(GALDANEXPropiedades["Dotacion"] = "0");
                    }
                    set => GALDANEXPropiedades["Dotacion"] = Convert.ToString(value);
                }
                internal int Aportacion
                {
                    get
                    {
                        int Aportacion;
                        return int.TryParse(GALDANEXPropiedades["Aportacion"], out Aportacion) ? Aportacion : Convert.ToInt32(GALDANEXPropiedades["Aportacion"] = "0");
                    }
                    set => GALDANEXPropiedades["Aportacion"] = Convert.ToString(value);
                }
                internal double CoeficienteDeSeguridad
                {
                    get
                    {
                        double CoeficienteDeSeguridad;
                        // Culture-aware parse with a culture-formatted fallback, matching the rule
                        // in GastoHabitacional.CoeficienteDeSeguridad.
                        return double.TryParse(GALDANEXPropiedades["CoeficienteDeSeguridad"], NumberStyles.Float, CultureInfo.CurrentCulture, out CoeficienteDeSeguridad) ? CoeficienteDeSeguridad : Convert.ToDouble(GALDANEXPropiedades["CoeficienteDeSeguridad"] = Convert.ToString(1.5));
                    }
                    set => GALDANEXPropiedades["CoeficienteDeSeguridad"] = Convert.ToString(value);
                }
                internal double Gasto
                {
                    get
                    {
                        double Gasto;
                        // Gasto is stored as given, and the parent record sums it into its total
                        // flow.
                        return double.TryParse(GALDANEXPropiedades["Gasto"], out Gasto) ? Gasto : Convert.ToDouble(GALDANEXPropiedades["Gasto"] = "0.0");
                    }
                    set => GALDANEXPropiedades["Gasto"] = Convert.ToString(value);
                }
                /// <summary>
                /// Creates a new drained-unit entry. The hidden text is appended to model space and
                /// committed first, then the properties are initialised, then each argument is
                /// written in.
                /// </summary>
                internal UnidadDrenada(GastoPuntualSanitarioClass GastoPuntualSanitario, string Id, int Unidades, double Densidad, int Dotacion, int Aportacion, double CoeficienteDeSeguridad, double Gasto) : base(GastoPuntualSanitario.Documento)
                {
                    this.GastoPuntualSanitario = GastoPuntualSanitario;
                    Documento.Database.DisableUndoRecording(true);
                    try
                    {
                        using (var Transaccion = Documento.Database.TransactionManager.StartTransaction())
                        {
                            BlockTable BlockTable = Transaccion.GetObject(Documento.Database.BlockTableId, OpenMode.ForRead) as BlockTable;
                            BlockTableRecord BlockTableRecord = Transaccion.GetObject(BlockTable[BlockTableRecord.ModelSpace], OpenMode.ForWrite) as BlockTableRecord;
                            DBText = new DBText();
                            DBText.Visible = false;
                            BlockTableRecord.AppendEntity(DBText);
                            Transaccion.AddNewlyCreatedDBObject(DBText, true);
                            Transaccion.Commit();
                        }
                    }
                    catch (Autodesk.AutoCAD.Runtime.Exception Excepcion)
                    {
                        WebService.SendException(Assembly.GetExecutingAssembly(), Excepcion, this);
                    }
                    finally
                    {
                        Documento.Database.DisableUndoRecording(false);
                    }
                    // Every assignment below writes into the property store, so this
                    // initialisation must come first.
                    InicializarGALDANEXPropiedades();
                    this.Id = Id;
                    this.Unidades = Unidades;
                    this.Densidad = Densidad;
                    this.Dotacion = Dotacion;
                    this.Aportacion = Aportacion;
                    this.CoeficienteDeSeguridad = CoeficienteDeSeguridad;
                    this.Gasto = Gasto;
                }
            }
        }
    }
}
