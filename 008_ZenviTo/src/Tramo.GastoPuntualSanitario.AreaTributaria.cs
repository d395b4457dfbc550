/*
 * Keeps the data of one tributary area of a point sanitary flow as text values in the GALDANEX
 * property dictionary of a hidden model-space text entity, and exposes them as typed properties.
 * One constructor creates the entity and then writes every value through the setters. The other
 * attaches to an entity that already exists, found by its ObjectId, and only initializes the
 * properties. Each typed getter parses its stored text; when parsing fails, it writes the default
 * back before returning it, so a bad value is repaired on first read. Borrar erases the entity
 * with undo recording and erase protection switched off around the transaction.
 */
namespace ZenviTo
{
    using System;
    using System.Globalization;
    using Autodesk.AutoCAD.DatabaseServices;

    internal partial class Tramo : BraroMex.GALDANEXObjeto
    {
        internal partial class GastoPuntualSanitarioClass : BraroMex.GALDANEXObjeto
        {
            /// <summary>
            /// A tributary area is stored as an invisible text entity in model space; its data
            /// lives in the GALDANEX properties attached to that entity, not in the text itself.
            /// </summary>
            internal class AreaTributaria : BraroMex.GALDANEXObjeto
            {
                /// <summary>
                /// The hidden text entity that carries the properties; Borrar reopens it by its
                /// ObjectId inside a new transaction instead of changing this reference directly.
                /// </summary>
                private DBText DBText;

                /// <summary>
                /// Owning flow object: its Handle is reported as HandlePadre, and its Documento is
                /// the document passed to the base constructor.
                /// </summary>
                private GastoPuntualSanitarioClass GastoPuntualSanitario;

                /// <summary>
                /// Type tag returned by GALDANEXTipo.
                /// </summary>
                internal const string HTPDUTipo = "ZenviToTramoGastoPuntualSanitarioAreaTributaria";

                internal override string GALDANEXTipo
                {
                    get { return AreaTributaria.HTPDUTipo; }
                }

                internal override string HandlePadre
                {
                    get { return this.GastoPuntualSanitario.Handle; }
                }

                /// <summary>
                /// Lets the base class reach the text entity that holds the properties.
                /// </summary>
                internal override DBObject DBObject => this.DBText;

                /// <summary>
                /// Builds a new dictionary on each read with every key and its default text; the
                /// getters below fall back to the same defaults, such as "1.5" for both
                /// coefficients.
                /// </summary>
                protected override BraroMex.ObservableDictionary<string, string> DiccionarioDeGALDANEXPropiedades
                {
                    get
                    {
                        var ObservableDictionary = new BraroMex.ObservableDictionary<string, string>();
                        ObservableDictionary.Add("Id", string.Empty);
                        ObservableDictionary.Add("Area", "0.0");
                        ObservableDictionary.Add("Dotacion", "0");
                        ObservableDictionary.Add("Aportacion", "0");
                        ObservableDictionary.Add("CoeficienteDeHarmon", "1.5");
                        ObservableDictionary.Add("CoeficienteDeSeguridad", "1.5");
                        ObservableDictionary.Add("Gasto", "0.0");
                        return ObservableDictionary;
                    }
                }

                internal string Id
                {
                    get { return this.GALDANEXPropiedades["Id"]; }
                    set { this.GALDANEXPropiedades["Id"] = value; }
                }

                internal double Area
                {
                    get
                    {
                        double Area;
                        // If the stored text is not a number, say "abc", it is overwritten with
                        // "0.0" and 0 is returned, so later reads find the repaired value.
                        if (double.TryParse(this.GALDANEXPropiedades["Area"], out Area))
                            return Area;
                        else
                            return Convert.ToDouble(this.GALDANEXPropiedades["Area"] = "0.0");
                    }
                    // Convert.ToString writes the number in the current culture, so 12.5 is stored
                    // as "12,5" where the comma is the decimal separator.
                    set { this.GALDANEXPropiedades["Area"] = Convert.ToString(value); }
                }

                internal int Dotacion
                {
                    get
                    {
                        int Dotacion;
                        // Whole numbers only: a stored "12.5" fails int.TryParse, so the text
                        // becomes "0" and the getter returns 0.
                        if (int.TryParse(this.GALDANEXPropiedades["Dotacion"], out Dotacion))
                            return Dotacion;
                        else
                            return Convert.ToInt32(this.GALDANEXPropiedades["Dotacion"] = "0");
                    }
                    set { this.GALDANEXPropiedades["Dotacion"] = Convert.ToString(value); }
                }

                internal int Aportacion
                {
                    get
                    {
                        int Aportacion;
                        // Same repair rule as Dotacion: text that is not a whole number is
                        // replaced by "0".
                        if (int.TryParse(this.GALDANEXPropiedades["Aportacion"], out Aportacion))
                            return Aportacion;
                        else
                            return Convert.ToInt32(this.GALDANEXPropiedades["Aportacion"] = "0");
                    }
                    set { this.GALDANEXPropiedades["Aportacion"] = Convert.ToString(value); }
                }

                internal double CoeficienteDeHarmon
                {
                    get
                    {
                        double CoeficienteDeHarmon;
                        // Parses with the current culture, and the fallback formats 1.5 with
                        // Convert.ToString under that same culture, so the repaired text reads
                        // back as 1.5 on the next call.
                        if (double.TryParse(this.GALDANEXPropiedades["CoeficienteDeHarmon"], NumberStyles.Float, CultureInfo.CurrentCulture, out CoeficienteDeHarmon))
                            return CoeficienteDeHarmon;
                        else
                            return Convert.ToDouble(this.GALDANEXPropiedades["CoeficienteDeHarmon"] = Convert.ToString(1.5));
                    }
                    set { this.GALDANEXPropiedades["CoeficienteDeHarmon"] = Convert.ToString(value); }
                }

                internal double CoeficienteDeSeguridad
                {
                    get
                    {
                        double CoeficienteDeSeguridad;
                        // Same rule as CoeficienteDeHarmon: an unreadable value resets to 1.5,
                        // written in current-culture text.
                        if (double.TryParse(this.GALDANEXPropiedades["CoeficienteDeSeguridad"], NumberStyles.Float, CultureInfo.CurrentCulture, out CoeficienteDeSeguridad))
                            return CoeficienteDeSeguridad;
                        else
                            return Convert.ToDouble(this.GALDANEXPropiedades["CoeficienteDeSeguridad"] = Convert.ToString(1.5));
                    }
                    set { this.GALDANEXPropiedades["CoeficienteDeSeguridad"] = Convert.ToString(value); }
                }

                internal double Gasto
                {
                    get
                    {
                        double Gasto;
                        // Unparsable text is reset to "0.0" and 0 is returned.
                        if (double.TryParse(this.GALDANEXPropiedades["Gasto"], out Gasto))
                            return Gasto;
                        else
                            return Convert.ToDouble(this.GALDANEXPropiedades["Gasto"] = "0.0");
                    }
                    set { this.GALDANEXPropiedades["Gasto"] = Convert.ToString(value); }
                }

                /// <summary>
                /// Creates a new area. Values are assigned only after InicializarGALDANEXPropiedades,
                /// because the setters write into the dictionary that call prepares.
                /// </summary>
                internal AreaTributaria(GastoPuntualSanitarioClass GastoPuntualSanitario, string Id, double Area, int Dotacion, int Aportacion, double CoeficienteDeHarmon, double CoeficienteDeSeguridad, double Gasto)
                    : base(GastoPuntualSanitario.Documento)
                {
                    this.GastoPuntualSanitario = GastoPuntualSanitario;
                    // Undo recording is off while the entity is created, so adding the hidden text
                    // is not recorded for undo; the finally block turns it back on even when the
                    // transaction throws.
                    this.Documento.Database.DisableUndoRecording(true);
                    try
                    {
                        using (var Tr = this.Documento.Database.TransactionManager.StartTransaction())
                        {
                            var BlockTable = Tr.GetObject(this.Documento.Database.BlockTableId, OpenMode.ForRead) as BlockTable;
                            // Model space is opened for write because the new entity is appended
                            // to it.
                            var ModelSpace = Tr.GetObject(BlockTable[BlockTableRecord.ModelSpace], OpenMode.ForWrite) as BlockTableRecord;
                            this.DBText = new DBText();
                            // Hidden so the carrier text does not show in the drawing.
                            this.DBText.Visible = false;
                            ModelSpace.AppendEntity(this.DBText);
                            // Registers the new entity with the transaction so it is committed
                            // along with it.
                            Tr.AddNewlyCreatedDBObject(this.DBText, true);
                            Tr.Commit();
                        }
                    }
                    catch (Autodesk.AutoCAD.Runtime.Exception ex)
                    {
                        // Only AutoCAD runtime exceptions are caught; each is passed to
                        // GALDANEX.WebService.SendException, and the constructor carries on to
                        // initialize the properties.
                        GALDANEX.WebService.SendException(System.Reflection.Assembly.GetExecutingAssembly(), ex, this);
                    }
                    finally
                    {
                        this.Documento.Database.DisableUndoRecording(false);
                    }
                    this.InicializarGALDANEXPropiedades();
                    this.Id = Id;
                    this.Area = Area;
                    this.Dotacion = Dotacion;
                    this.Aportacion = Aportacion;
                    this.CoeficienteDeHarmon = CoeficienteDeHarmon;
                    this.CoeficienteDeSeguridad = CoeficienteDeSeguridad;
                    // Gasto is stored as given; nothing here derives it from the area, the
                    // allowance or the coefficients.
                    this.Gasto = Gasto;
                }

                internal AreaTributaria(GastoPuntualSanitarioClass GastoPuntualSanitario, ObjectId ObjectId)
                    : base(GastoPuntualSanitario.Documento)
                {
                    this.GastoPuntualSanitario = GastoPuntualSanitario;
                    this.Documento.Database.DisableUndoRecording(true);
                    try
                    {
                        using (var Tr = this.Documento.Database.TransactionManager.StartTransaction())
                        {
                            // Opens the existing entity for write; if the ObjectId refers to
                            // something other than a DBText, the as cast leaves DBText null.
                            this.DBText = Tr.GetObject(ObjectId, OpenMode.ForWrite) as DBText;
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
                    // No setters run here, unlike the creating constructor.
                    this.InicializarGALDANEXPropiedades();
                }

                internal AreaTributaria Borrar()
                {
                    this.Documento.Database.DisableUndoRecording(true);
                    // Erase protection on the document is disabled for the erase and enabled again
                    // in the finally block, after undo recording is restored.
                    this.Documento.EraseProtection.Disable();
                    try
                    {
                        using (var Tr = this.Documento.Database.TransactionManager.StartTransaction())
                        {
                            // The entity is reopened for write by its ObjectId, since the stored
                            // reference came from an earlier transaction that has already been
                            // committed.
                            this.DBText = Tr.GetObject(this.DBText.ObjectId, OpenMode.ForWrite) as DBText;
                            this.DBText.Erase(true);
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
                    // Returns the same instance; the entity it wraps is erased, but the wrapper
                    // itself is not disposed.
                    return this;
                }
            }
        }
    }
}
