/*
 * Wraps one drainage surface of a storm-flow point as a closed polyline in model space, and keeps
 * its settings as text in the GALDANEXPropiedades dictionary. One constructor draws a new polyline
 * from a transfer object and copies that object's values and child lists into this one. The other
 * constructor reopens an existing polyline by ObjectId and rebuilds the child lists from handles
 * stored in the properties. Each database change runs in its own transaction with undo recording
 * turned off, and AutoCAD exceptions are reported through the web service instead of being
 * rethrown. Actualizar restyles the polyline and shows or hides it, Borrar erases it with its
 * label and all five child collections, and the travel-time properties add up reach times into a
 * concentration time and a lag time.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.DatabaseServices;
using BraroMex;

namespace ZenviTo
{
    partial class Tramo
    {
        partial class GastoPuntualPluvialClass
        {
            internal partial class SuperficieClass : BraroMex.GALDANEXObjeto
            {
                /// <summary>
                /// The flag is kept as text under its own key. The getter parses that text; if it
                /// is unreadable, the getter writes "false" back to the dictionary and returns
                /// false, so the first read repairs the stored value. bool.TryParse ignores case,
                /// so the "True"/"False" text written by the setter reads back correctly.
                /// </summary>
                internal bool UsarAlgoritmoRowe
                {
                    get => bool.TryParse(GALDANEXPropiedades["UsarAlgoritmoRowe"], out bool B) ? B : System.Convert.ToBoolean(GALDANEXPropiedades["UsarAlgoritmoRowe"] = "false");
                    set
                    {
                        // Convert.ToString(bool) gives "True" or "False", which the getter parses
                        // back.
                        GALDANEXPropiedades["UsarAlgoritmoRowe"] = System.Convert.ToString(value);
                    }
                }
                /// <summary>
                /// Uses the same read-and-repair pattern as UsarAlgoritmoRowe and defaults to
                /// false. The Usar flags that follow work the same way.
                /// </summary>
                internal bool UsarAlgoritmoTemez
                {
                    get => bool.TryParse(GALDANEXPropiedades["UsarAlgoritmoTemez"], out bool B) ? B : System.Convert.ToBoolean(GALDANEXPropiedades["UsarAlgoritmoTemez"] = "false");
                    set
                    {
                        GALDANEXPropiedades["UsarAlgoritmoTemez"] = System.Convert.ToString(value);
                    }
                }
                internal bool UsarAlgoritmoUSCorpsEngineers
                {
                    get => bool.TryParse(GALDANEXPropiedades["UsarAlgoritmoUSCorpsEngineers"], out bool B) ? B : System.Convert.ToBoolean(GALDANEXPropiedades["UsarAlgoritmoUSCorpsEngineers"] = "false");
                    set
                    {
                        GALDANEXPropiedades["UsarAlgoritmoUSCorpsEngineers"] = System.Convert.ToString(value);
                    }
                }
                internal bool UsarAlgoritmoValencia
                {
                    get => bool.TryParse(GALDANEXPropiedades["UsarAlgoritmoValencia"], out bool B) ? B : System.Convert.ToBoolean(GALDANEXPropiedades["UsarAlgoritmoValencia"] = "false");
                    set
                    {
                        GALDANEXPropiedades["UsarAlgoritmoValencia"] = System.Convert.ToString(value);
                    }
                }
                internal bool UsarAlgoritmoVenTChow
                {
                    get => bool.TryParse(GALDANEXPropiedades["UsarAlgoritmoVenTChow"], out bool B) ? B : System.Convert.ToBoolean(GALDANEXPropiedades["UsarAlgoritmoVenTChow"] = "false");
                    set
                    {
                        GALDANEXPropiedades["UsarAlgoritmoVenTChow"] = System.Convert.ToString(value);
                    }
                }
                /// <summary>
                /// Adds up TiempoDeViaje over every natural reach. An empty list gives 0, so a
                /// surface with no natural reaches adds nothing to TiempoDeConcentracion.
                /// </summary>
                internal double TiempoDeViajeDos
                {
                    get => CaucesNaturales.Sum(C => C.TiempoDeViaje);
                }
                /// <summary>
                /// Text-backed flag with the same repair-on-read behaviour, defaulting to false.
                /// </summary>
                internal bool UsarTiempoDeViajeTres
                {
                    get => bool.TryParse(GALDANEXPropiedades["UsarTiempoDeViajeTres"], out bool B) ? B : System.Convert.ToBoolean(GALDANEXPropiedades["UsarTiempoDeViajeTres"] = "false");
                    set
                    {
                        GALDANEXPropiedades["UsarTiempoDeViajeTres"] = System.Convert.ToString(value);
                    }
                }
                /// <summary>
                /// Adds up TiempoDeViaje over every reach in CaucesEnCanal, and gives 0 when the
                /// list is empty.
                /// </summary>
                internal double TiempoDeViajeTres
                {
                    get => CaucesEnCanal.Sum(C => C.TiempoDeViaje);
                }
                /// <summary>
                /// Recomputed from the three travel times on every read, with nothing cached, so
                /// adding or removing reaches changes the result at once.
                /// </summary>
                internal double TiempoDeConcentracion
                {
                    get => TiempoDeViajeUno + TiempoDeViajeDos + TiempoDeViajeTres;
                }
                /// <summary>
                /// Stored as text and parsed with the current culture. Unreadable text is replaced
                /// by "0.0", and the value is then converted back from that text.
                /// </summary>
                internal double NumeroDeLaCurva
                {
                    get => double.TryParse(GALDANEXPropiedades["NumeroDeLaCurva"], out double D) ? D : System.Convert.ToDouble(GALDANEXPropiedades["NumeroDeLaCurva"] = "0.0");
                    set => GALDANEXPropiedades["NumeroDeLaCurva"] = System.Convert.ToString(value);
                }
                internal int IndiceDeTipoDeTormenta
                {
                    // Unreadable text is replaced by "0" and 0 is returned, so the first
                    // storm-type index is the default.
                    get => int.TryParse(GALDANEXPropiedades["IndiceDeTipoDeTormenta"], out int I) ? I : System.Convert.ToInt32(GALDANEXPropiedades["IndiceDeTipoDeTormenta"] = System.Convert.ToString(0));
                    set => GALDANEXPropiedades["IndiceDeTipoDeTormenta"] = System.Convert.ToString(value);
                }
                internal double FactorDeAjusteParaEstanques
                {
                    // Parses with NumberStyles.Float under the current culture, which is the same
                    // culture-dependent format Convert.ToString uses in the setter. Unreadable
                    // text resets the stored value to 1.0.
                    get => double.TryParse(GALDANEXPropiedades["FactorDeAjusteParaEstanques"], NumberStyles.Float, CultureInfo.CurrentCulture, out double D) ? D : System.Convert.ToDouble(GALDANEXPropiedades["FactorDeAjusteParaEstanques"] = System.Convert.ToString(1.0));
                    set => GALDANEXPropiedades["FactorDeAjusteParaEstanques"] = System.Convert.ToString(value);
                }
                internal double TiempoDeRetardo // en horas
                {
                    // Dividing by 60 turns the concentration time into hours, and the result is
                    // then scaled by 0.67. For example, a concentration time of 90 gives 90 / 60 ×
                    // 0.67 = 1.005 hours.
                    get => TiempoDeConcentracion / 60.0 * 0.67;
                }
                /// <summary>
                /// These are the child collections. Each Agregar method appends to its list and
                /// rewrites the matching property with the joined handles. The Recuperar methods
                /// refill the lists from that text when an existing polyline is reopened.
                /// </summary>
                internal List<Tramo.GastoPuntualPluvialClass.SuperficieClass.CoeficienteDeEscurrimientoClass> CoeficientesDeEscurrimiento = new List<Tramo.GastoPuntualPluvialClass.SuperficieClass.CoeficienteDeEscurrimientoClass>();
                internal List<Tramo.GastoPuntualPluvialClass.SuperficieClass.CurvaDeEscurrimientoClass> CurvasDeEscurrimiento = new List<Tramo.GastoPuntualPluvialClass.SuperficieClass.CurvaDeEscurrimientoClass>();
                internal List<Tramo.GastoPuntualPluvialClass.SuperficieClass.CauceEnTerrenoClass> CaucesEnTerreno = new List<Tramo.GastoPuntualPluvialClass.SuperficieClass.CauceEnTerrenoClass>();
                internal List<Tramo.GastoPuntualPluvialClass.SuperficieClass.CauceNaturalClass> CaucesNaturales = new List<Tramo.GastoPuntualPluvialClass.SuperficieClass.CauceNaturalClass>();
                internal List<Tramo.GastoPuntualPluvialClass.SuperficieClass.CauceEnCanalClass> CaucesEnCanal = new List<Tramo.GastoPuntualPluvialClass.SuperficieClass.CauceEnCanalClass>();
                /// <summary>
                /// Builds a new surface from a transfer object. The polyline is created on the
                /// network layer and styled with the present or previous style, depending on Ahora.
                /// It stays invisible unless the transfer object carries a point collection; in
                /// that case the points become the vertices and the shape is closed. A non-null but
                /// empty collection still marks the polyline visible. Actualizar later hides any
                /// polyline with two or fewer vertices.
                /// </summary>
                internal SuperficieClass(Tramo.GastoPuntualPluvialClass GastoPuntualPluvial, bool Ahora, GastoPuntualPluvialEnTramo.Superficie Superficie) : base(GastoPuntualPluvial.Documento)
                {
                    this.GastoPuntualPluvial = GastoPuntualPluvial; // guardar registro del gasto pluvial al que pertenece esta superficie
                    // Undo recording stays off for the whole transaction. It is turned back on in
                    // finally, even when the transaction throws.
                    Documento.Database.DisableUndoRecording(true); // registro para deshacer activado en falso
                    try
                    {
                        // iniciar transaccion
                        using (Autodesk.AutoCAD.DatabaseServices.Transaction T = Documento.Database.TransactionManager.StartTransaction())
                        {
                            // abrir la tabla de bloques, espacios y capas
                            Autodesk.AutoCAD.DatabaseServices.BlockTable BlockTable = T.GetObject(Documento.Database.BlockTableId, OpenMode.ForRead) as Autodesk.AutoCAD.DatabaseServices.BlockTable;
                            // Model space is opened for write because AppendEntity below adds the
                            // new polyline to it.
                            Autodesk.AutoCAD.DatabaseServices.BlockTableRecord BlockTableRecord = T.GetObject(BlockTable[Autodesk.AutoCAD.DatabaseServices.BlockTableRecord.ModelSpace], OpenMode.ForWrite) as Autodesk.AutoCAD.DatabaseServices.BlockTableRecord;
                            // crear y abrir una polyline vacia
                            Polyline = new Autodesk.AutoCAD.DatabaseServices.Polyline();
                            // asignar nombre de capa al objeto
                            Polyline.Layer = GastoPuntualPluvial.Tramo.Red.Capa.Nombre;
                            // aplicar estilo
                            if (Ahora)
                                GastoPuntualPluvial.Tramo.Red.EstiloDeSuperficiesAhora.Aplicar(Polyline);
                            else GastoPuntualPluvial.Tramo.Red.EstiloDeSuperficiesAntes.Aplicar(Polyline);
                            // hacer que la polyline sea invisible
                            Polyline.Visible = false; // inicialmente crear polyline invisible
                            // si el parametro no es nulo
                            if (!(Superficie.Point2dCollection == null))
                            {
                                // recorrer el poligono
                                for (int i = 0; i < Superficie.Point2dCollection.Count; i++)
                                    // agregar vertices al polyline creado
                                    Polyline.AddVertexAt(i, Superficie.Point2dCollection[i], 0.0, 0, 0);
                                // hacer que la polyline sea visible 
                                Polyline.Visible = true;
                                // hacer que la polyline sea cerrada
                                Polyline.Closed = true;
                            }
                            // agregar el objeto al modelspace (model space), agregar a la definicion de bloques
                            BlockTableRecord.AppendEntity(Polyline);
                            // agregar al objeto a la transaccion actual
                            T.AddNewlyCreatedDBObject(Polyline, true);
                            // guardar los cambios (guardar al objeto en la base de datos)
                            T.Commit();
                        }
                    }
                    catch (Autodesk.AutoCAD.Runtime.Exception E)
                    {
                        // The AutoCAD exception is reported and swallowed, so construction
                        // continues. The property, label and child steps below still run with
                        // whatever polyline state exists.
                        GALDANEX.WebService.SendException(System.Reflection.Assembly.GetExecutingAssembly(), E, this);
                    }
                    finally
                    {
                        // Restores undo recording whether or not the transaction committed.
                        Documento.Database.DisableUndoRecording(false); // registro para deshacer activado en verdadero
                    }
                    // Runs after the polyline block and before the first write to
                    // GALDANEXPropiedades in this constructor, including the handle lists that the
                    // Agregar calls below rewrite.
                    InicializarGALDANEXPropiedades();
                    // Id is copied as given. Ahora is stored as "True" or "False".
                    GALDANEXPropiedades["Id"] = Superficie.Id;
                    GALDANEXPropiedades["Ahora"] = System.Convert.ToString(Ahora);
                    // agregar una etiqueta de texto con el identificador
                    EtiquetaDeIdentificacion = new Tramo.GastoPuntualPluvialClass.SuperficieClass.EtiquetaDeIdentificacionClass(this);
                    // Scalar values and flags go through their property setters, so each one is
                    // written as text. The Agregar calls create one child per entry of the
                    // transfer lists, in list order.
                    Area = Superficie.Area;
                    CoeficienteDeEscurrimiento = Superficie.CoeficienteDeEscurrimiento;
                    UsarCoeficienteDeEscurrimientoPonderado = Superficie.UsarCoeficienteDeEscurrimientoPonderado;
                    // Each AgregarCoeficienteDeEscurrimiento call rewrites the joined handle list.
                    // After the loop, that list holds one handle per copied coefficient.
                    Superficie.CoeficientesDeEscurrimiento.ForEach(CE => AgregarCoeficienteDeEscurrimiento(CE));
                    CurvaDeEscurrimiento = Superficie.CurvaDeEscurrimiento;
                    UsarCurvaDeEscurrimientoPonderado = Superficie.UsarCurvaDeEscurrimientoPonderado;
                    Superficie.CurvasDeEscurrimiento.ForEach(CE => AgregarCurvaDeEscurrimiento(CE));
                    UsarAlgoritmoKerbyHathaWay = Superficie.UsarAlgoritmoKerbyHathaWay;
                    UsarAlgoritmoFederalAviationAgency = Superficie.UsarAlgoritmoFederalAviationAgency;
                    Superficie.CaucesEnTerreno.ForEach(CT => AgregarCauceEnTerreno(CT));
                    UsarAlgoritmoBransBay = Superficie.UsarAlgoritmoBransBay;
                    UsarAlgoritmoClark = Superficie.UsarAlgoritmoClark;
                    UsarAlgoritmoGiandotti = Superficie.UsarAlgoritmoGiandotti;
                    UsarAlgoritmoKirpich = Superficie.UsarAlgoritmoKirpich;
                    UsarAlgoritmoPassini = Superficie.UsarAlgoritmoPassini;
                    UsarAlgoritmoRowe = Superficie.UsarAlgoritmoRowe;
                    UsarAlgoritmoTemez = Superficie.UsarAlgoritmoTemez;
                    UsarAlgoritmoUSCorpsEngineers = Superficie.UsarAlgoritmoUSCorpsEngineers;
                    UsarAlgoritmoValencia = Superficie.UsarAlgoritmoValencia;
                    UsarAlgoritmoVenTChow = Superficie.UsarAlgoritmoVenTChow;
                    Superficie.CaucesNaturales.ForEach(CN => AgregarCauceNatural(CN));
                    Superficie.CaucesEnCanal.ForEach(CC => AgregarCauceEnCanal(CC));
                    IndiceDeTipoDeTormenta = Superficie.IndiceDeTipoDeTormenta;
                    FactorDeAjusteParaEstanques = Superficie.FactorDeAjusteParaEstanques;
                }
                /// <summary>
                /// Reattaches to a polyline already in the drawing and forces it onto the network
                /// layer. It then rebuilds the label and all five child lists from handles stored
                /// in the properties. No style or vertex is changed here.
                /// </summary>
                internal SuperficieClass(Tramo.GastoPuntualPluvialClass GastoPuntualPluvial, Autodesk.AutoCAD.DatabaseServices.ObjectId ObjectId) : base(GastoPuntualPluvial.Documento)
                {
                    this.GastoPuntualPluvial = GastoPuntualPluvial; // guardar registro del gasto pluvial al que pertenece esta superficie
                    Documento.Database.DisableUndoRecording(true); // registro para deshacer activado en falso
                    try
                    {
                        // iniciar transaccion
                        using (Autodesk.AutoCAD.DatabaseServices.Transaction T = Documento.Database.TransactionManager.StartTransaction())
                        {
                            // The polyline is opened for write because its layer is reassigned in
                            // the same transaction.
                            Polyline = T.GetObject(ObjectId, OpenMode.ForWrite) as Autodesk.AutoCAD.DatabaseServices.Polyline;
                            Polyline.Layer = GastoPuntualPluvial.Tramo.Red.Capa.Nombre; // forzar nombre de capa
                            T.Commit(); // guardar transaccion
                        }
                    }
                    catch (Autodesk.AutoCAD.Runtime.Exception E)
                    {
                        GALDANEX.WebService.SendException(System.Reflection.Assembly.GetExecutingAssembly(), E, this);
                    }
                    finally
                    {
                        Documento.Database.DisableUndoRecording(false); // registro para deshacer activado en verdadero
                    }
                    // The stored handle lists are read back only after this call, by the Recuperar
                    // calls below.
                    InicializarGALDANEXPropiedades();
                    // agregar una etiqueta de texto con el identificador
                    EtiquetaDeIdentificacion = new Tramo.GastoPuntualPluvialClass.SuperficieClass.EtiquetaDeIdentificacionClass(this);
                    // reconstruir la list de coeficientes de escurrimiento
                    RecuperarCoeficientesDeEscurrimiento();
                    // reconstruir la list de curvas de escurrimiento
                    RecuperarCurvasDeEscurrimiento();
                    // reconstruir la list de cauces en terreno
                    RecuperarCaucesEnTerreno();
                    // reconstruir la list de cauces naturales
                    RecuperarCaucesNaturales();
                    // reconstruir la list de cauces en canal
                    RecuperarCaucesEnCanal();
                }
                /// <summary>
                /// Refreshes the polyline and the objects that depend on it. When the network layer
                /// is on, the style is applied in one of two ways: always, when
                /// ConservarCambiosDeUsuario is false, or only when TieneCambiosDeUsuario reports
                /// no user edits. Visibility is then set whatever the layer state. It becomes the
                /// style's Visible flag combined with having more than two vertices, so a 3-vertex
                /// triangle shows while a 2-vertex line stays hidden. The label, the terrain
                /// reaches and the natural reaches are refreshed afterwards with the same flag.
                /// </summary>
                internal void Actualizar(bool ConservarCambiosDeUsuario = true)
                {
                    Documento.Database.DisableUndoRecording(true); // registro para deshacer activado en falso
                    try
                    {
                        // iniciar transaccion
                        using (Autodesk.AutoCAD.DatabaseServices.Transaction T = Documento.Database.TransactionManager.StartTransaction())
                        {
                            // The polyline is reopened for write through its ObjectId in this
                            // transaction. The stored reference came from an earlier transaction
                            // that has already been committed.
                            Polyline = T.GetObject(Polyline.ObjectId, OpenMode.ForWrite) as Autodesk.AutoCAD.DatabaseServices.Polyline;
                            Polyline.Layer = GastoPuntualPluvial.Tramo.Red.Capa.Nombre; // forzar nombre de capa
                            // si esta encendido
                            if (GastoPuntualPluvial.Tramo.Red.Capa.Encendida)
                            {
                                // With ConservarCambiosDeUsuario true, a polyline whose appearance
                                // the user has edited keeps those edits. With it false, the style
                                // overwrites them.
                                if (ConservarCambiosDeUsuario)
                                {
                                    if (Ahora)
                                    {
                                        if (!GastoPuntualPluvial.Tramo.Red.EstiloDeSuperficiesAhora.TieneCambiosDeUsuario(Polyline))
                                            // aplicar estilo
                                            GastoPuntualPluvial.Tramo.Red.EstiloDeSuperficiesAhora.Aplicar(Polyline);
                                    }
                                    else
                                    {
                                        if (!GastoPuntualPluvial.Tramo.Red.EstiloDeSuperficiesAntes.TieneCambiosDeUsuario(Polyline))
                                            // aplicar estilo
                                            GastoPuntualPluvial.Tramo.Red.EstiloDeSuperficiesAntes.Aplicar(Polyline);
                                    }
                                }
                                else
                                {
                                    // aplicar estilo
                                    if (Ahora)
                                        GastoPuntualPluvial.Tramo.Red.EstiloDeSuperficiesAhora.Aplicar(Polyline);
                                    else
                                        GastoPuntualPluvial.Tramo.Red.EstiloDeSuperficiesAntes.Aplicar(Polyline);
                                }
                            }
                            // si tiene mas de 2 vertices
                            // hacer visible al poligono
                            if (Ahora)
                                Polyline.Visible = GastoPuntualPluvial.Tramo.Red.EstiloDeSuperficiesAhora.Visible && Polyline.NumberOfVertices > 2;
                            else
                                Polyline.Visible = GastoPuntualPluvial.Tramo.Red.EstiloDeSuperficiesAntes.Visible && Polyline.NumberOfVertices > 2;
                            T.Commit(); // guardar transaccion
                        }
                    }
                    catch (Autodesk.AutoCAD.Runtime.Exception E)
                    {
                        GALDANEX.WebService.SendException(System.Reflection.Assembly.GetExecutingAssembly(), E, this);
                    }
                    finally
                    {
                        Documento.Database.DisableUndoRecording(false); // registro para deshacer activado en verdadero
                    }
                    // actualizar etiqueta de texto con el identificador
                    EtiquetaDeIdentificacion.Actualizar(ConservarCambiosDeUsuario);
                    // Only the terrain and natural reaches are refreshed here. Each one keeps or
                    // overrides user edits according to the same flag.
                    CaucesEnTerreno.ForEach(C => C.Actualizar(ConservarCambiosDeUsuario));
                    CaucesNaturales.ForEach(C => C.Actualizar(ConservarCambiosDeUsuario));
                }
                /// <summary>
                /// Erases the polyline, then the label and every child collection, and returns this
                /// same instance.
                /// </summary>
                internal Tramo.GastoPuntualPluvialClass.SuperficieClass Borrar()
                {
                    Documento.Database.DisableUndoRecording(true); // registro para deshacer activado en falso
                    // Erase protection is lifted only around the erase. It is restored in finally,
                    // together with undo recording.
                    Documento.EraseProtection.Disable();
                    try
                    {
                        // iniciar transaccion
                        using (Autodesk.AutoCAD.DatabaseServices.Transaction T = Documento.Database.TransactionManager.StartTransaction())
                        {
                            Polyline = T.GetObject(Polyline.ObjectId, OpenMode.ForWrite) as Autodesk.AutoCAD.DatabaseServices.Polyline;
                            // Erase(true) marks the polyline as erased. This object still keeps
                            // its Polyline reference afterwards.
                            Polyline.Erase(true);
                            T.Commit(); // guardar transaccion
                        }
                    }
                    catch (Autodesk.AutoCAD.Runtime.Exception E)
                    {
                        GALDANEX.WebService.SendException(System.Reflection.Assembly.GetExecutingAssembly(), E, this);
                    }
                    finally
                    {
                        Documento.Database.DisableUndoRecording(false); // registro para deshacer activado en verdadero
                        Documento.EraseProtection.Enable();
                    }
                    // These steps run even if erasing the polyline failed, because that exception
                    // was caught above.
                    EtiquetaDeIdentificacion.Borrar();
                    BorrarCoeficientesDeEscurrimiento();
                    BorrarCurvasDeEscurrimiento();
                    BorrarCaucesEnTerreno();
                    BorrarCaucesNaturales();
                    BorrarCaucesEnCanal();
                    return this;
                }
                /// <summary>
                /// Returns true when the ObjectId belongs to the polyline, its label, or any
                /// terrain or natural reach. Coefficient, curve and channel entries are not
                /// checked.
                /// </summary>
                internal bool Contiene(Autodesk.AutoCAD.DatabaseServices.ObjectId ObjectId)
                {
                    return
                        Polyline.ObjectId.Equals(ObjectId) ||
                        EtiquetaDeIdentificacion.ObjectId.Equals(ObjectId) ||
                        CaucesEnTerreno.Exists(C => C.ObjectId.Equals(ObjectId)) ||
                        CaucesNaturales.Exists(C => C.ObjectId.Equals(ObjectId));
                }
                /// <summary>
                /// Adds a coefficient built from an area, a percentage and a coefficient. It then
                /// rewrites the stored text as all current handles joined by "_", in list order;
                /// entries with handles 101 and 205 give "101_205". The new entry is returned via
                /// Last().
                /// </summary>
                internal Tramo.GastoPuntualPluvialClass.SuperficieClass.CoeficienteDeEscurrimientoClass AgregarCoeficienteDeEscurrimiento(double Area, double Porcentaje, double CoeficienteDeEscurrimiento)
                {
                    CoeficientesDeEscurrimiento.Add(new Tramo.GastoPuntualPluvialClass.SuperficieClass.CoeficienteDeEscurrimientoClass(this, Area, Porcentaje, CoeficienteDeEscurrimiento));
                    GALDANEXPropiedades["CoeficientesDeEscurrimiento"] = string.Join("_", CoeficientesDeEscurrimiento.Select(A => A.Handle));
                    // regresar el ultimo agregado
                    return CoeficientesDeEscurrimiento.Last();
                }
                /// <summary>
                /// Same as the overload above, but builds the entry from a transfer object, as the
                /// first constructor does for each coefficient it copies.
                /// </summary>
                internal Tramo.GastoPuntualPluvialClass.SuperficieClass.CoeficienteDeEscurrimientoClass AgregarCoeficienteDeEscurrimiento(GastoPuntualPluvialEnTramo.Superficie.CoeficienteDeEscurrimientoClass CoeficienteDeEscurrimiento)
                {
                    CoeficientesDeEscurrimiento.Add(new Tramo.GastoPuntualPluvialClass.SuperficieClass.CoeficienteDeEscurrimientoClass(this, CoeficienteDeEscurrimiento));
                    GALDANEXPropiedades["CoeficientesDeEscurrimiento"] = string.Join("_", CoeficientesDeEscurrimiento.Select(A => A.Handle));
                    // regresar el ultimo agregado
                    return CoeficientesDeEscurrimiento.Last();
                }
                /// <summary>
                /// Calls Borrar on each coefficient, then empties the list and stores an empty
                /// string, so a later Recuperar finds no handles.
                /// </summary>
                internal void BorrarCoeficientesDeEscurrimiento()
                {
                    CoeficientesDeEscurrimiento.ForEach(C => C.Borrar());
                    CoeficientesDeEscurrimiento.Clear();
                    GALDANEXPropiedades["CoeficientesDeEscurrimiento"] = string.Empty;
                }
                /// <summary>
                /// Rebuilds the coefficient list from the stored handle text. Each "_"-separated
                /// piece becomes a new entry only if it parses as a long, resolves to an ObjectId
                /// in this database, and is not erased; any other piece is skipped. The list is
                /// appended to rather than cleared, and the second constructor calls this on an
                /// empty list.
                /// </summary>
                internal void RecuperarCoeficientesDeEscurrimiento()
                {
                    var PropiedadesGALDANEX = new string[] { GALDANEXPropiedades["CoeficientesDeEscurrimiento"] };
                    // An empty string skips parsing and leaves the list unchanged.
                    if (PropiedadesGALDANEX[0].Length > 0)
                    {
                        // lista de manijas de cada coeficiente
                        PropiedadesGALDANEX = PropiedadesGALDANEX[0].Split(new char[] { '_' });
                        // reconstruir la colecion de coeficientes de escurrimiento
                        foreach (var PropiedadGALDANEX in PropiedadesGALDANEX)
                        {
                            // intentar convertir el texto a manija
                            if (long.TryParse(PropiedadGALDANEX, out long L2))
                            {
                                // si existe alguna entidad con la manija dada
                                if (Documento.Database.TryGetObjectId(new Autodesk.AutoCAD.DatabaseServices.Handle(L2), out ObjectId M))
                                {
                                    // y no se ha borrado
                                    if (!M.IsErased)
                                        CoeficientesDeEscurrimiento.Add(new Tramo.GastoPuntualPluvialClass.SuperficieClass.CoeficienteDeEscurrimientoClass(this, M));
                                }
                            }
                        }
                    }
                    // Rewriting the text from the entries that survived drops stale handles. For
                    // "12_abc_40" with 40 erased, the text ends up holding only the handle of the
                    // entry built from 12.
                    GALDANEXPropiedades["CoeficientesDeEscurrimiento"] = string.Join("_", CoeficientesDeEscurrimiento.Select(A => A.Handle));
                }
                /// <summary>
                /// Curve counterpart of the first AgregarCoeficienteDeEscurrimiento overload. It
                /// rewrites the "CurvasDeEscurrimiento" text after each add and returns the new
                /// curve.
                /// </summary>
                internal Tramo.GastoPuntualPluvialClass.SuperficieClass.CurvaDeEscurrimientoClass AgregarCurvaDeEscurrimiento(double Area, double Porcentaje, double NumeroDecurva)
                {
                    CurvasDeEscurrimiento.Add(new Tramo.GastoPuntualPluvialClass.SuperficieClass.CurvaDeEscurrimientoClass(this, Area, Porcentaje, NumeroDecurva));
                    GALDANEXPropiedades["CurvasDeEscurrimiento"] = string.Join("_", CurvasDeEscurrimiento.Select(A => A.Handle));
                    // regresar el ultimo agregado
                    return CurvasDeEscurrimiento.Last();
                }
                /// <summary>
                /// Builds the curve from a transfer object, as the first constructor does for each
                /// curve it copies.
                /// </summary>
                internal Tramo.GastoPuntualPluvialClass.SuperficieClass.CurvaDeEscurrimientoClass AgregarCurvaDeEscurrimiento(GastoPuntualPluvialEnTramo.Superficie.CurvaDeEscurrimientoClass CurvaDeEscurrimiento)
                {
                    CurvasDeEscurrimiento.Add(new Tramo.GastoPuntualPluvialClass.SuperficieClass.CurvaDeEscurrimientoClass(this, CurvaDeEscurrimiento));
                    GALDANEXPropiedades["CurvasDeEscurrimiento"] = string.Join("_", CurvasDeEscurrimiento.Select(A => A.Handle));
                    // regresar el ultimo agregado
                    return CurvasDeEscurrimiento.Last();
                }
                /// <summary>
                /// Calls Borrar on each curve, then clears the list and stores an empty string.
                /// </summary>
                internal void BorrarCurvasDeEscurrimiento()
                {
                    CurvasDeEscurrimiento.ForEach(C => C.Borrar());
                    CurvasDeEscurrimiento.Clear();
                    GALDANEXPropiedades["CurvasDeEscurrimiento"] = string.Empty;
                }
                /// <summary>
                /// Same handle rebuild as RecuperarCoeficientesDeEscurrimiento, applied to
                /// CurvasDeEscurrimiento. Unparsable, unresolved or erased handles are skipped, and
                /// the list is appended to.
                /// </summary>
                internal void RecuperarCurvasDeEscurrimiento()
                {
                    var PropiedadesGALDANEX = new string[] { GALDANEXPropiedades["CurvasDeEscurrimiento"] };
                    if (PropiedadesGALDANEX[0].Length > 0)
                    {
                        // lista de manijas de cada curva
                        PropiedadesGALDANEX = PropiedadesGALDANEX[0].Split(new char[] { '_' });
                        // reconstruir la colecion de curvas de escurrimiento
                        foreach (var PropiedadGALDANEX in PropiedadesGALDANEX)
                        {
                            // intentar convertir el texto a manija
                            if (long.TryParse(PropiedadGALDANEX, out long L2))
                            {
                                // si existe alguna entidad con la manija dada
                                if (Documento.Database.TryGetObjectId(new Autodesk.AutoCAD.DatabaseServices.Handle(L2), out ObjectId M))
                                {
                                    // y no se ha borrado
                                    if (!M.IsErased)
                                        CurvasDeEscurrimiento.Add(new Tramo.GastoPuntualPluvialClass.SuperficieClass.CurvaDeEscurrimientoClass(this, M));
                                }
                            }
                        }
                    }
                    // Keeps only the handles that resolved, so invalid or erased entries disappear
                    // from the stored text.
                    GALDANEXPropiedades["CurvasDeEscurrimiento"] = string.Join("_", CurvasDeEscurrimiento.Select(A => A.Handle));
                }
            }
        }
    }
}
