#if NanoCAD
#elif ZwCAD
#elif BricsCAD
#else

using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using GALDANEX;
using BraroMex;
using ZenviTo;
using System;
using System.Globalization;
using EntObj = Autodesk.AutoCAD.DatabaseServices.DBObject;

namespace ZenviTo
{
    internal partial class Cuenca : GALDANEXObjeto
    {
        internal partial class GastoPuntualPluvialClass : GALDANEXObjeto
        {
            internal partial class SuperficieClass : GALDANEXObjeto
            {
                internal partial class CurvaDeEscurrimientoClass : GALDANEXObjeto
                {
                    internal Cuenca.GastoPuntualPluvialClass.SuperficieClass.CurvaDeEscurrimientoClass
                    Borrar()
                    {
                        Documento.Database.DisableUndoRecording(true);
                        Documento.EraseProtection.Disable();

                        try
                        {
                            using (Transaction Transaction = Documento.Database.TransactionManager.StartTransaction())
                            {
                                DBText = Transaction.GetObject(DBObject.ObjectId, OpenMode.ForWrite) as DBText;
                                DBText.Erase(true);

                                Transaction.Commit();
                            }
                        }
                        catch (Autodesk.AutoCAD.Runtime.Exception Error)
                        {
                            WebService.SendException(System.Reflection.Assembly.GetExecutingAssembly(), Error, this, null);
                        }
                        finally
                        {
                            Documento.Database.DisableUndoRecording(false);
                            Documento.EraseProtection.Enable();
                        }

                        return this;
                    }
                }

                internal class CauceEnTerrenoClass : GALDANEXObjeto
                {
                    internal Polyline Polyline;
                    internal readonly Cuenca.GastoPuntualPluvialClass.SuperficieClass Superficie;

                    internal const string HTPDUTipo = "ZenviToTramoGastoPuntualPluvialSuperficieCauceEnTerreno";
                    internal override string GALDANEXTipo => HTPDUTipo;

                    internal override string HandlePadre => Superficie.Handle;

                    internal override EntObj DBObject => Polyline;

                    protected override ObservableDictionary<string, string> DiccionarioDeGALDANEXPropiedades
                    {
                        get
                        {
                            var diccionario = new ObservableDictionary<string, string>();

                            diccionario.Add("Longitud", "0.0");
                            diccionario.Add("Inclinacion", "0.0");
                            diccionario.Add("Pendiente", "0.0");
                            diccionario.Add("IndiceDeTerreno", "0");
                            diccionario.Add("NumeroDeRugosidad", Convert.ToString(MotorParaTiemposDeViaje.TiempoDeViajeUno.RugosidadDeTerrenos[0]));
                            diccionario.Add("TiempoDeViaje", "0.0");
                            diccionario.Add("Puntos", string.Empty);

                            return diccionario;
                        }
                    }
                    
                    internal bool Asignada => Polyline.Visible;

                    internal double Longitud
                    {
                        get => double.TryParse(GALDANEXPropiedades["Longitud"], out double dato) ?
                            dato : Convert.ToDouble(GALDANEXPropiedades["Longitud"] = "0.0");
                        set => GALDANEXPropiedades["Longitud"] = Convert.ToString(value);
                    }
                    internal double Inclinacion
                    {
                        get => double.TryParse(GALDANEXPropiedades["Inclinacion"], out double dato) ?
                            dato : Convert.ToDouble(GALDANEXPropiedades["Inclinacion"] = "0.0");
                        set => GALDANEXPropiedades["Inclinacion"] = Convert.ToString(value);
                    }
                    internal double Pendiente
                    {
                        get => double.TryParse(GALDANEXPropiedades["Pendiente"], out double dato) ?
                            dato : Convert.ToDouble(GALDANEXPropiedades["Pendiente"] = "0.0");
                        set => GALDANEXPropiedades["Pendiente"] = Convert.ToString(value);
                    }
                    internal int IndiceDeTerreno
                    {
                        get => int.TryParse(GALDANEXPropiedades["IndiceDeTerreno"], out int dato) ?
                            dato : Convert.ToInt32(GALDANEXPropiedades["IndiceDeTerreno"] = "0");
                        set => GALDANEXPropiedades["IndiceDeTerreno"] = Convert.ToString(value);
                    }
                    internal double NumeroDeRugosidad
                    {
                        get => double.TryParse(GALDANEXPropiedades["NumeroDeRugosidad"], out double dato) ?
                            dato : Convert.ToDouble(GALDANEXPropiedades["NumeroDeRugosidad"] = "0.0");
                        set => GALDANEXPropiedades["NumeroDeRugosidad"] = Convert.ToString(value);
                    }
                    internal double TiempoDeViaje
                    {
                        get => double.TryParse(GALDANEXPropiedades["TiempoDeViaje"], out double dato) ?
                            dato : Convert.ToDouble(GALDANEXPropiedades["TiempoDeViaje"] = "0.0");
                        set => GALDANEXPropiedades["TiempoDeViaje"] = Convert.ToString(value);
                    }
                    internal Point2dCollection Puntos
                    {
                        get
                        {
                            var point2D = new Point2dCollection();
                            var _string = new string[] { GALDANEXPropiedades["Puntos"] };

                            if (_string[0].Length > 0)
                            {
                                _string = _string[0].Split('|');

                                foreach (var element in _string)
                                {
                                    var __string = element.Split('_');

                                    if (__string.Length < 2) continue;

                                    point2D.Add(
                                        new Point2d(
                                            Convert.ToDouble(__string[0]),
                                            Convert.ToDouble(__string[1])));
                                }
                            }

                            return point2D;
                        }
                    }

                    internal CauceEnTerrenoClass(Cuenca.GastoPuntualPluvialClass.SuperficieClass Superficie,
                        GastoPuntualPluvialEnCuenca.Superficie.CauceEnTerreno CauceEnTerreno) : base(Superficie.Documento)
                    {
                        this.Superficie = Superficie;

                        Documento.Database.DisableUndoRecording(true);

                        try
                        {
                            using (Transaction Transaction = Documento.Database.TransactionManager.StartTransaction())
                            {
                                var BlockTable = Transaction.GetObject(Documento.Database.BlockTableId, OpenMode.ForRead) as BlockTable;
                                var BlockTableRecord = Transaction.GetObject(BlockTable[Autodesk.AutoCAD.DatabaseServices.BlockTableRecord.ModelSpace], OpenMode.ForWrite) as BlockTableRecord;

                                Polyline = new Polyline();

                                Polyline.Layer = Superficie.GastoPuntualPluvial.Cuenca.Capa.Nombre;

                                Superficie.EstiloDeCaucesEnTerreno.Aplicar(Polyline);

                                if (CauceEnTerreno.Point2dCollection != null)
                                {
                                    for (int i = 0; i < CauceEnTerreno.Point2dCollection.Count; i++) Polyline.AddVertexAt(i, CauceEnTerreno.Point2dCollection[i], 0d, 0d, 0d);
                                }

                                Polyline.Visible = Polyline.NumberOfVertices > 2;

                                BlockTableRecord.AppendEntity(Polyline);

                                Transaction.AddNewlyCreatedDBObject(Polyline, true);
                                Transaction.Commit();
                            }
                        }
                        catch (Autodesk.AutoCAD.Runtime.Exception Error)
                        {
                            WebService.SendException(System.Reflection.Assembly.GetExecutingAssembly(), Error, this, null);
                        }
                        finally
                        {
                            Documento.Database.DisableUndoRecording(false);
                        }

                        InicializarGALDANEXPropiedades();

                        Longitud = CauceEnTerreno.Longitud;
                        Inclinacion = CauceEnTerreno.Inclinacion;
                        Pendiente = CauceEnTerreno.Pendiente;
                        IndiceDeTerreno = CauceEnTerreno.IndiceDeTerreno;
                        NumeroDeRugosidad = CauceEnTerreno.NumeroDeRugosidad;
                        TiempoDeViaje = CauceEnTerreno.TiempoDeViaje;
                    }

                    internal CauceEnTerrenoClass(Cuenca.GastoPuntualPluvialClass.SuperficieClass Superficie,
                        ObjectId ObjectId) : base(Superficie.Documento)
                    {
                        this.Superficie = Superficie;

                        Documento.Database.DisableUndoRecording(true);

                        try
                        {
                            using (Transaction Transaction = Documento.Database.TransactionManager.StartTransaction())
                            {
                                Polyline = Transaction.GetObject(ObjectId, OpenMode.ForWrite) as Polyline;

                                Polyline.Layer = Superficie.GastoPuntualPluvial.Cuenca.Capa.Nombre;

                                Transaction.Commit();
                            }
                        }
                        catch (Autodesk.AutoCAD.Runtime.Exception Error)
                        {
                            WebService.SendException(System.Reflection.Assembly.GetExecutingAssembly(), Error, this, null);
                        }
                        finally
                        {
                            Documento.Database.DisableUndoRecording(false);
                        }

                        InicializarGALDANEXPropiedades();
                    }

                    internal void Actualizar(bool ConservarCambiosDeUsuario = true)
                    {
                        Documento.Database.DisableUndoRecording(true);

                        try
                        {
                            using (Transaction Transaction = Documento.Database.TransactionManager.StartTransaction())
                            {
                                Polyline = Transaction.GetObject(Polyline.ObjectId, OpenMode.ForWrite) as Polyline;

                                Polyline.Layer = Superficie.GastoPuntualPluvial.Cuenca.Capa.Nombre;

                                if (Superficie.GastoPuntualPluvial.Cuenca.Capa.Encendida)
                                {
                                    if (ConservarCambiosDeUsuario)
                                    {
                                        if (!Superficie.EstiloDeCaucesEnTerreno.TieneCambiosDeUsuario(Polyline)) Superficie.EstiloDeCaucesEnTerreno.Aplicar(Polyline);
                                    }
                                    else Superficie.EstiloDeCaucesEnTerreno.Aplicar(Polyline);
                                }

                                Polyline.Visible = Superficie.EstiloDeCaucesEnTerreno.Visible && Polyline.NumberOfVertices > 2;

                                Transaction.Commit();
                            }
                        }
                        catch (Autodesk.AutoCAD.Runtime.Exception Error)
                        {
                            WebService.SendException(System.Reflection.Assembly.GetExecutingAssembly(), Error, this, null);
                        }
                        finally
                        {
                            Documento.Database.DisableUndoRecording(false);
                        }
                    }

                    internal Cuenca.GastoPuntualPluvialClass.
                        SuperficieClass.CauceEnTerrenoClass
                        Borrar()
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
                        catch (Autodesk.AutoCAD.Runtime.Exception Error)
                        {
                            WebService.SendException(System.Reflection.Assembly.GetExecutingAssembly(), Error, this, null);
                        }
                        finally
                        {
                            Documento.Database.DisableUndoRecording(false);
                            Documento.EraseProtection.Enable();
                        }

                        return this;
                    }
                }

                internal class CauceNaturalClass : GALDANEXObjeto
                {
                    internal Polyline Polyline;
                    internal readonly Cuenca.GastoPuntualPluvialClass.SuperficieClass Superficie;

                    internal const string HTPDUTipo = "ZenviToTramoGastoPuntualPluvialSuperficieCauceNatural";
                    internal override string GALDANEXTipo => HTPDUTipo;

                    internal override string HandlePadre => Superficie.Handle;

                    internal override EntObj DBObject => Polyline;

                    protected override ObservableDictionary<string, string> DiccionarioDeGALDANEXPropiedades
                    {
                        get
                        {
                            var diccionario = new ObservableDictionary<string, string>();

                            diccionario.Add("Longitud", "0.0");
                            diccionario.Add("Inclinacion", "0.0");
                            diccionario.Add("Pendiente", "0.0");
                            diccionario.Add("TiempoDeViaje", "0.0");
                            diccionario.Add("Puntos", string.Empty);

                            return diccionario;
                        }
                    }

                    internal bool Asignada => Polyline.Visible;

                    internal double Longitud
                    {
                        get => double.TryParse(GALDANEXPropiedades["Longitud"], out double dato) ?
                                dato : Convert.ToDouble(GALDANEXPropiedades["Longitud"] = "0.0");
                        set => GALDANEXPropiedades["Longitud"] = Convert.ToString(value);
                    }
                    internal double Inclinacion
                    {
                        get => double.TryParse(GALDANEXPropiedades["Inclinacion"], out double dato) ?
                            dato : Convert.ToDouble(GALDANEXPropiedades["Inclinacion"] = "0.0");
                        set => GALDANEXPropiedades["Inclinacion"] = Convert.ToString(value);
                    }
                    internal double Pendiente
                    {
                        get => double.TryParse(GALDANEXPropiedades["Pendiente"], out double dato) ?
                                dato : Convert.ToDouble(GALDANEXPropiedades["Pendiente"] = "0.0");
                        set => GALDANEXPropiedades["Pendiente"] = Convert.ToString(value);
                    }
                    internal double TiempoDeViaje
                    {
                        get => double.TryParse(GALDANEXPropiedades["TiempoDeViaje"], out double dato) ?
                           dato : Convert.ToDouble(GALDANEXPropiedades["TiempoDeViaje"] = "0.0");
                        set => GALDANEXPropiedades["TiempoDeViaje"] = Convert.ToString(value);
                    }
                    internal Point2dCollection Puntos
                    {
                        get
                        {
                            var point2D = new Point2dCollection();
                            var _string = new string[] { GALDANEXPropiedades["Puntos"] };

                            if (_string[0].Length > 0)
                            {
                                _string = _string[0].Split('|');

                                foreach (var element in _string)
                                {
                                    var __string = element.Split('_');

                                    if (__string.Length < 2) continue;

                                    point2D.Add(
                                        new Point2d(
                                            Convert.ToDouble(__string[0]),
                                            Convert.ToDouble(__string[1])));
                                }
                            }

                            return point2D;
                        }
                    }

                    internal CauceNaturalClass(Cuenca.GastoPuntualPluvialClass.SuperficieClass Superficie,
                        GastoPuntualPluvialEnCuenca.Superficie.CauceNatural CauceNatural) : base(Superficie.Documento)
                    {
                        this.Superficie = Superficie;

                        Documento.Database.DisableUndoRecording(true);

                        try
                        {
                            using (Transaction Transaction = Documento.Database.TransactionManager.StartTransaction())
                            {
                                var BlockTable = Transaction.GetObject(Documento.Database.BlockTableId, OpenMode.ForRead) as BlockTable;
                                var BlockTableRecord = Transaction.GetObject(BlockTable[Autodesk.AutoCAD.DatabaseServices.BlockTableRecord.ModelSpace], OpenMode.ForWrite) as BlockTableRecord;

                                Polyline = new Polyline();

                                Polyline.Layer = Superficie.GastoPuntualPluvial.Cuenca.Capa.Nombre;

                                Superficie.EstiloDeCaucesNaturales.Aplicar(Polyline);

                                if (CauceNatural.Point2dCollection != null)
                                {
                                    for (int i = 0; i < CauceNatural.Point2dCollection.Count; i++) Polyline.AddVertexAt(i, CauceNatural.Point2dCollection[i], 0d, 0d, 0d);
                                }

                                Polyline.Visible = Polyline.NumberOfVertices > 2;

                                BlockTableRecord.AppendEntity(Polyline);

                                Transaction.AddNewlyCreatedDBObject(Polyline, true);
                                Transaction.Commit();
                            }
                        }
                        catch (Autodesk.AutoCAD.Runtime.Exception Error)
                        {
                            WebService.SendException(System.Reflection.Assembly.GetExecutingAssembly(), Error, this, null);
                        }
                        finally
                        {
                            Documento.Database.DisableUndoRecording(false);
                        }

                        InicializarGALDANEXPropiedades();

                        Longitud = CauceNatural.Longitud;
                        Inclinacion = CauceNatural.Inclinacion;
                        Pendiente = CauceNatural.Pendiente;
                        TiempoDeViaje = CauceNatural.TiempoDeViaje;
                    }

                    internal CauceNaturalClass(Cuenca.GastoPuntualPluvialClass.SuperficieClass Superficie,
                        ObjectId ObjectId) : base(Superficie.Documento)
                    {
                        this.Superficie = Superficie;

                        Documento.Database.DisableUndoRecording(true);

                        try
                        {
                            using (Transaction Transaction = Documento.Database.TransactionManager.StartTransaction())
                            {
                                Polyline = Transaction.GetObject(ObjectId, OpenMode.ForWrite) as Polyline;

                                Polyline.Layer = Superficie.GastoPuntualPluvial.Cuenca.Capa.Nombre;

                                Transaction.Commit();
                            }
                        }
                        catch (Autodesk.AutoCAD.Runtime.Exception Error)
                        {
                            WebService.SendException(System.Reflection.Assembly.GetExecutingAssembly(), Error, this, null);
                        }
                        finally
                        {
                            Documento.Database.DisableUndoRecording(false);
                        }

                        InicializarGALDANEXPropiedades();
                    }

                    internal void Actualizar(bool ConservarCambiosDeUsuario = true)
                    {
                        Documento.Database.DisableUndoRecording(true);

                        try
                        {
                            using (Transaction Transaction = Documento.Database.TransactionManager.StartTransaction())
                            {
                                Polyline = Transaction.GetObject(Polyline.ObjectId, OpenMode.ForWrite) as Polyline;

                                Polyline.Layer = Superficie.GastoPuntualPluvial.Cuenca.Capa.Nombre;

                                if (Superficie.GastoPuntualPluvial.Cuenca.Capa.Encendida)
                                {
                                    if (ConservarCambiosDeUsuario)
                                    {
                                        if (!Superficie.EstiloDeCaucesNaturales.TieneCambiosDeUsuario(Polyline)) Superficie.EstiloDeCaucesNaturales.Aplicar(Polyline);
                                    }
                                    else Superficie.EstiloDeCaucesNaturales.Aplicar(Polyline);
                                }

                                Polyline.Visible = Superficie.EstiloDeCaucesNaturales.Visible && Polyline.NumberOfVertices > 2;

                                Transaction.Commit();
                            }
                        }
                        catch (Autodesk.AutoCAD.Runtime.Exception Error)
                        {
                            WebService.SendException(System.Reflection.Assembly.GetExecutingAssembly(), Error, this, null);
                        }
                        finally
                        {
                            Documento.Database.DisableUndoRecording(false);
                        }
                    }

                    internal Cuenca.GastoPuntualPluvialClass.
                        SuperficieClass.CauceNaturalClass
                        Borrar()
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
                        catch (Autodesk.AutoCAD.Runtime.Exception Error)
                        {
                            WebService.SendException(System.Reflection.Assembly.GetExecutingAssembly(), Error, this, null);
                        }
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
                    Polyline Polyline;
                    internal readonly Cuenca.GastoPuntualPluvialClass.SuperficieClass Superficie;

                    internal const string HTPDUTipo = "ZenviToTramoGastoPuntualPluvialSuperficieCauceEnCanal";
                    internal override string GALDANEXTipo => HTPDUTipo;

                    internal override string HandlePadre => Superficie.Handle;

                    internal override EntObj DBObject => Polyline;

                    protected override ObservableDictionary<string, string> DiccionarioDeGALDANEXPropiedades
                    {
                        get
                        {
                            var diccionario = new ObservableDictionary<string, string>();

                            diccionario.Add("Longitud", "0.0");
                            diccionario.Add("Tirante", "0.0");
                            diccionario.Add("NumeroDeRugosidad", "0.015");
                            diccionario.Add("Inclinacion", "0.0");
                            diccionario.Add("Pendiente", "0.0");
                            diccionario.Add("TiempoDeViaje", "0.0");

                            return diccionario;
                        }
                    }

                    internal bool Ahora => bool.TryParse(GALDANEXPropiedades["Ahora"], out bool dato) ?
                        dato : Convert.ToBoolean(GALDANEXPropiedades["Ahora"] = "true");
                    internal double Longitud
                    {
                        get => double.TryParse(GALDANEXPropiedades["Longitud"], out double dato) ?
                            dato : Convert.ToDouble(GALDANEXPropiedades["Longitud"] = "0.0");
                        set => GALDANEXPropiedades["Longitud"] = Convert.ToString(value);
                    }
                    internal double Tirante
                    {
                        get => double.TryParse(GALDANEXPropiedades["Tirante"], out double dato) ?
                            dato : Convert.ToDouble(GALDANEXPropiedades["Tirante"] = "0.0");
                        set => GALDANEXPropiedades["Tirante"] = Convert.ToString(value);
                    }
                    internal double NumeroDeRugosidad
                    {
                        get => double.TryParse(GALDANEXPropiedades["NumeroDeRugosidad"], NumberStyles.Float, CultureInfo.CurrentCulture, out double dato) ?
                            dato : Convert.ToDouble(GALDANEXPropiedades["NumeroDeRugosidad"] = Convert.ToString(0.015));
                        set => GALDANEXPropiedades["NumeroDeRugosidad"] = Convert.ToString(value);
                    }
                    internal double Inclinacion
                    {
                        get => double.TryParse(GALDANEXPropiedades["Inclinacion"], out double dato) ?
                            dato : Convert.ToDouble(GALDANEXPropiedades["Inclinacion"] = "0.0");
                        set => GALDANEXPropiedades["Inclinacion"] = Convert.ToString(value);
                    }
                    internal double Pendiente
                    {
                        get => double.TryParse(GALDANEXPropiedades["Pendiente"], out double dato) ?
                            dato : Convert.ToDouble(GALDANEXPropiedades["Pendiente"] = "0.0");
                        set => GALDANEXPropiedades["Pendiente"] = Convert.ToString(value);
                    }
                    internal double TiempoDeViaje
                    {
                        get => double.TryParse(GALDANEXPropiedades["TiempoDeViaje"], out double dato) ?
                            dato : Convert.ToDouble(GALDANEXPropiedades["TiempoDeViaje"] = "0.0");
                        set => GALDANEXPropiedades["TiempoDeViaje"] = Convert.ToString(value);
                    }

                    internal CauceEnCanalClass(Cuenca.GastoPuntualPluvialClass.SuperficieClass Superficie,
                        GastoPuntualPluvialEnCuenca.Superficie.CauceEnCanal CauceEnCanal) : base(Superficie.Documento)
                    {
                        this.Superficie = Superficie;

                        Documento.Database.DisableUndoRecording(true);

                        try
                        {
                            using (Transaction Transaction = Documento.Database.TransactionManager.StartTransaction())
                            {
                                var BlockTable = Transaction.GetObject(Documento.Database.BlockTableId, OpenMode.ForRead) as BlockTable;
                                var BlockTableRecord = Transaction.GetObject(BlockTable[Autodesk.AutoCAD.DatabaseServices.BlockTableRecord.ModelSpace], OpenMode.ForWrite) as BlockTableRecord;

                                Polyline = new Polyline();

                                Polyline.Layer = Superficie.GastoPuntualPluvial.Cuenca.Capa.Nombre;

                                Polyline.Visible = false;

                                BlockTableRecord.AppendEntity(Polyline);

                                Transaction.AddNewlyCreatedDBObject(Polyline, true);
                                Transaction.Commit();
                            }
                        }
                        catch (Autodesk.AutoCAD.Runtime.Exception Error)
                        {
                            WebService.SendException(System.Reflection.Assembly.GetExecutingAssembly(), Error, this, null);
                        }
                        finally
                        {
                            Documento.Database.DisableUndoRecording(false);
                        }

                        InicializarGALDANEXPropiedades();

                        Longitud = CauceEnCanal.Longitud;
                        Tirante = CauceEnCanal.Tirante;
                        NumeroDeRugosidad = CauceEnCanal.NumeroDeRugosidad;
                        Inclinacion = CauceEnCanal.Inclinacion;
                        Pendiente = CauceEnCanal.Pendiente;
                        TiempoDeViaje = CauceEnCanal.TiempoDeViaje;
                    }

                    internal CauceEnCanalClass(Cuenca.GastoPuntualPluvialClass.SuperficieClass Superficie,
                        ObjectId ObjectId) : base(Superficie.Documento)
                    {
                        this.Superficie = Superficie;

                        Documento.Database.DisableUndoRecording(true);

                        try
                        {
                            using (Transaction Transaction = Documento.Database.TransactionManager.StartTransaction())
                            {
                                Polyline = Transaction.GetObject(ObjectId, OpenMode.ForWrite) as Polyline;

                                Polyline.Layer = Superficie.GastoPuntualPluvial.Cuenca.Capa.Nombre;

                                Transaction.Commit();
                            }
                        }
                        catch (Autodesk.AutoCAD.Runtime.Exception Error)
                        {
                            WebService.SendException(System.Reflection.Assembly.GetExecutingAssembly(), Error, this, null);
                        }
                        finally
                        {
                            Documento.Database.DisableUndoRecording(false);
                        }

                        InicializarGALDANEXPropiedades();
                    }
                }
            }
        }
    }
}

#endif
