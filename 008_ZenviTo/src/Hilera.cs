/*
 * Builds and maintains one row of a regulation system in an AutoCAD drawing: a closed outline
 * polyline around a top cap block, a vertical stack of chamber blocks and a bottom cap block, all
 * in model space. The first constructor creates these entities and stores their handles as decimal
 * strings in GALDANEXPropiedades. The second constructor rebuilds the row from those strings.
 * Actualizar, ActualizarCamaras and ActualizarTroncalSuperior later reopen the same entities
 * through their ObjectIds to restyle, recenter or reconnect them. Every database write runs inside
 * a transaction, with undo recording switched off and then switched back on in a finally block.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System;
using BraroMex;
using GALDANEX;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Colors;

namespace ZenviTo
{
    internal partial class SistemaDeRegulacion
    {
        internal partial class Hilera : GALDANEXObjeto
        {
            /// <summary>
            /// Creates a new row. X1 and X2 are the left and right edges of the outline, Y1 is the
            /// insertion Y of the top cap, and NoDeCamaras is how many chamber blocks are stacked
            /// below it. Chambers, caps and the Espacios list all come from these four values plus
            /// the row's LongitudDeCamara, LongitudDeTapa and PerimetroDeGrava.
            /// </summary>
            internal Hilera(SistemaDeRegulacion SistemaDeRegulacion, double X1, double X2, double Y1, int NoDeCamaras) : base(SistemaDeRegulacion.Documento)
            {
                //inicialización de atributos
                this.SistemaDeRegulacion = SistemaDeRegulacion;
                //creación de los elementos que conforman la hilera
                Documento.Database.DisableUndoRecording(true);
                // The outline is appended and committed while still empty, in its own transaction,
                // before InicializarGALDANEXPropiedades runs. Its vertices are only added in the
                // second transaction.
                try
                {
                    using (Transaction T = Documento.Database.TransactionManager.StartTransaction())
                    {
                        BlockTable BT = T.GetObject(Documento.Database.BlockTableId, OpenMode.ForRead) as BlockTable;
                        BlockTableRecord BTRMS = T.GetObject(BT[BlockTableRecord.ModelSpace], OpenMode.ForWrite) as BlockTableRecord;
                        Polyline = new Polyline();
                        BTRMS.AppendEntity(Polyline);
                        T.AddNewlyCreatedDBObject(Polyline, true);
                        T.Commit();
                    }
                }
                catch (Autodesk.AutoCAD.Runtime.Exception E) { WebService.SendException(Assembly.GetExecutingAssembly(), E, this); }
                finally { Documento.Database.DisableUndoRecording(false); }
                //creación de las propiedades
                InicializarGALDANEXPropiedades();
                //creación de los elementos gráficos que conforman la hilera
                try
                {
                    using (Transaction T = Documento.Database.TransactionManager.StartTransaction())
                    {
                        BlockTable BT = T.GetObject(Documento.Database.BlockTableId, OpenMode.ForRead) as BlockTable;
                        BlockTableRecord BTRMS = T.GetObject(BT[BlockTableRecord.ModelSpace], OpenMode.ForWrite) as BlockTableRecord;
                        // YCamaras is the outline's bottom edge. With Y1 = 10, PerimetroDeGrava =
                        // 0.5, three chambers of length 2 and LongitudDeTapa = 1, it is 10 - 0.5 -
                        // 6 - 1 = 2.5.
                        var YCamaras = Y1 - PerimetroDeGrava - NoDeCamaras * LongitudDeCamara - LongitudDeTapa;
                        // All caps and chambers share this horizontal center, the midpoint of X1
                        // and X2.
                        var MX = (X1 + X2) / 2;
                        //... tapa superior ...
                        TapaSuperior = new BlockReference(Point3d.Origin, BT["GALDANEXTapa"]);
                        TapaSuperior.Layer = SistemaDeRegulacion.Capa.Nombre;
                        SistemaDeRegulacion.EstiloDeTapas.Aplicar(TapaSuperior);
                        // The X scale is half the chamber width and the Y scale is the cap length,
                        // so the block's own geometry sets the final size.
                        TapaSuperior.ScaleFactors = new Scale3d(SistemaDeRegulacion.AnchoDeCamara / 2, LongitudDeTapa, 1);
                        TapaSuperior.Position = new Point3d(MX, Y1, 0);
                        BTRMS.AppendEntity(TapaSuperior);
                        T.AddNewlyCreatedDBObject(TapaSuperior, true);
                        // Tags the block with this row's Handle so it can be traced back to its
                        // row. The property then records the block's own handle as a decimal
                        // string for the second constructor to parse.
                        GALDANEXObjeto.GuardarGALDANEXPropiedades(TapaSuperior, "ZenviTo", "ZenviToSistemaDeRegulacionHileraTapaSuperior", Handle);
                        GALDANEXPropiedades["TapaSuperior"] = Convert.ToString(TapaSuperior.Handle.Value);
                        //... cámaras ...
                        var Punto = TapaSuperior.Position;
                        for (int i = 0; i < NoDeCamaras; i++)
                        {
                            // The insertion point given here is replaced by Position = Punto a few
                            // lines below, so only Punto decides where the chamber goes.
                            var Camara = new BlockReference(new Point3d(MX, -PerimetroDeGrava, 0), BT["GALDANEXCamara"]);
                            Camara.Layer = SistemaDeRegulacion.Capa.Nombre;
                            SistemaDeRegulacion.EstiloDeCamaras.Aplicar(Camara);
                            Camara.ScaleFactors = new Scale3d(SistemaDeRegulacion.AnchoDeCamara, LongitudDeCamara, 1);
                            Camara.Position = Punto;
                            // Camaras keeps the chambers in insertion order, top to bottom.
                            // Actualizar and ActualizarCamaras iterate this list.
                            Camaras.Add(Camara);
                            BTRMS.AppendEntity(Camara);
                            T.AddNewlyCreatedDBObject(Camara, true);
                            GALDANEXObjeto.GuardarGALDANEXPropiedades(Camara, "ZenviTo", "ZenviToSistemaDeRegulacionHileraCamara", Handle);
                            Punto = new Point3d(Camara.Position.X, Camara.Position.Y - Camara.ScaleFactors.Y, 0);
                        }
                        // Stores the chamber handles as decimal numbers joined by underscores, for
                        // example 612_613_614 for three chambers. With zero chambers the stored
                        // value is an empty string.
                        GALDANEXPropiedades["Camaras"] = string.Join("_", Camaras.Select(H => Convert.ToString(H.Handle.Value)));
                        //... tapa inferior ...
                        TapaInferior = new BlockReference(Point3d.Origin, BT["GALDANEXTapa"]);
                        TapaInferior.Layer = SistemaDeRegulacion.Capa.Nombre;
                        SistemaDeRegulacion.EstiloDeTapas.Aplicar(TapaInferior);
                        TapaInferior.ScaleFactors = new Scale3d(SistemaDeRegulacion.AnchoDeCamara / 2, LongitudDeTapa, 1);
                        // The π rotation turns the bottom cap to face the opposite way from the
                        // top cap. It is placed at Punto, one chamber length below the last
                        // chamber. With zero chambers, Punto is still the top cap's point, so both
                        // caps share the same insertion point.
                        TapaInferior.Rotation += Math.PI;
                        TapaInferior.Position = Punto;
                        BTRMS.AppendEntity(TapaInferior);
                        T.AddNewlyCreatedDBObject(TapaInferior, true);
                        GALDANEXObjeto.GuardarGALDANEXPropiedades(TapaInferior, "ZenviTo", "ZenviToSistemaDeRegulacionHileraTapaInferior", Handle);
                        GALDANEXPropiedades["TapaInferior"] = Convert.ToString(TapaInferior.Handle.Value);
                        //... polygono de la hilera ...
                        Polyline = T.GetObject(Polyline.ObjectId, OpenMode.ForWrite) as Polyline;
                        // The vertex order is top-left, top-right, bottom-right, bottom-left.
                        // ActualizarCamaras relies on indices 0 and 1 being the top edge. The top
                        // edge sits LongitudDeTapa + PerimetroDeGrava above Y1; in the example it
                        // sits at 11.5.
                        Polyline.AddVertexRange(new Point2d[]
                        {
                        new Point2d(X1, Y1+LongitudDeTapa+PerimetroDeGrava),
                        new Point2d(X2, Y1+LongitudDeTapa+PerimetroDeGrava),
                        new Point2d(X2, YCamaras),
                        new Point2d(X1, YCamaras),
                        });
                        // Closing the polyline joins bottom-left back to top-left, making the four
                        // points a rectangle.
                        Polyline.Closed = true;
                        Polyline.Layer = SistemaDeRegulacion.Capa.Nombre;
                        SistemaDeRegulacion.EstiloDeArea.Aplicar(Polyline);
                        //grabación de los cambios
                        T.Commit();
                    }
                }
                catch (Autodesk.AutoCAD.Runtime.Exception E) { WebService.SendException(Assembly.GetExecutingAssembly(), E, this); }
                finally { Documento.Database.DisableUndoRecording(false); }
                // The list is created with an empty string and then gets its own Handle, which is
                // stored so the second constructor can reopen it. It starts with one entry of 1
                // per chamber.
                GALDANEXPropiedades["Espacios"] = Convert.ToString((Espacios = new GALDANEXLista<int>(Documento, "")).Handle);
                Espacios.AddRange(Enumerable.Repeat(1, NoDeCamaras));
            }
            /// <summary>
            /// Rebuilds a row from an existing outline polyline. The cap, chamber and collector
            /// handles are read from the properties stored by the creating constructor, so
            /// InicializarGALDANEXPropiedades must run before any of them is resolved.
            /// </summary>
            internal Hilera(SistemaDeRegulacion SistemaDeRegulacion, ObjectId ObjectId) : base(SistemaDeRegulacion.Documento)
            {
                //inicialización de atributos
                this.SistemaDeRegulacion = SistemaDeRegulacion;
                Documento.Database.DisableUndoRecording(true);
                try
                {
                    using (Transaction T = Documento.Database.TransactionManager.StartTransaction())
                    {
                        // The existing outline is opened for write only so its layer can be reset
                        // to the system's current layer.
                        Polyline = T.GetObject(ObjectId, OpenMode.ForWrite) as Polyline;
                        Polyline.Layer = SistemaDeRegulacion.Capa.Nombre;
                        T.Commit();
                    }
                }
                catch (Autodesk.AutoCAD.Runtime.Exception E) { WebService.SendException(Assembly.GetExecutingAssembly(), E, this); }
                finally { Documento.Database.DisableUndoRecording(false); }
                InicializarGALDANEXPropiedades();
                try
                {
                    using (Transaction T = Documento.Database.TransactionManager.StartTransaction())
                    {
                        BlockTable BT = T.GetObject(Documento.Database.BlockTableId, OpenMode.ForRead) as BlockTable;
                        BlockTableRecord BTRMS = T.GetObject(BT[BlockTableRecord.ModelSpace], OpenMode.ForWrite) as BlockTableRecord;
                        // A cap is taken up only if its stored handle parses, resolves in this
                        // database and has not been erased. Otherwise it stays null and is left
                        // out, as erased chambers and collectors are, and Actualizar and
                        // ActualizarCamaras skip it.
                        if (long.TryParse(GALDANEXPropiedades["TapaSuperior"], out long Handle) && Documento.Database.TryGetObjectId(new Handle(Handle), out ObjectId) && !ObjectId.IsErased)
                        {
                            // The cap is restyled with the cap style on every rebuild, so a user's
                            // style changes on it are overwritten here.
                            TapaSuperior = T.GetObject(ObjectId, OpenMode.ForWrite) as BlockReference;
                            TapaSuperior.Layer = SistemaDeRegulacion.Capa.Nombre;
                            SistemaDeRegulacion.EstiloDeTapas.Aplicar(TapaSuperior);
                        }
                        if (long.TryParse(GALDANEXPropiedades["TapaInferior"], out Handle) && Documento.Database.TryGetObjectId(new Handle(Handle), out ObjectId) && !ObjectId.IsErased)
                        {
                            TapaInferior = T.GetObject(ObjectId, OpenMode.ForWrite) as BlockReference;
                            TapaInferior.Layer = SistemaDeRegulacion.Capa.Nombre;
                            SistemaDeRegulacion.EstiloDeTapas.Aplicar(TapaInferior);
                        }
                        T.Commit();
                    }
                }
                catch (Autodesk.AutoCAD.Runtime.Exception E) { WebService.SendException(Assembly.GetExecutingAssembly(), E, this); }
                finally { Documento.Database.DisableUndoRecording(false); }
                // The list is reopened from the handle string saved under Espacios, not created
                // anew.
                Espacios = new GALDANEXLista<int>(Documento, GALDANEXPropiedades["Espacios"]);
                // The recovery calls run after the properties and caps are loaded, in the order
                // top collectors, chambers, bottom collectors.
                RecuperarTrocalSuperior();
                RecuperarCamaras();
                RecuperarTrocalInferior();
            }
            /// <summary>
            /// Reapplies the layer and styles to the outline, caps, chambers and both collector
            /// lists, then sets block visibility from Activa. When ConservarCambiosDeUsuario is
            /// true, an object whose style TieneCambiosDeUsuario reports as user-changed keeps that
            /// style; otherwise every object gets the current style.
            /// </summary>
            internal void Actualizar(bool ConservarCambiosDeUsuario = false)
            {
                Documento.Database.DisableUndoRecording(true);
                try
                {
                    using (Transaction T = Documento.Database.TransactionManager.StartTransaction())
                    {
                        // Each stored object is reopened for write in this transaction before it
                        // is changed. The references kept on the row belong to transactions that
                        // were already committed.
                        Polyline = T.GetObject(Polyline.ObjectId, OpenMode.ForWrite) as Polyline;
                        Polyline.Layer = SistemaDeRegulacion.Capa.Nombre;
                        if (TapaSuperior != null)
                        {
                            TapaSuperior = T.GetObject(TapaSuperior.ObjectId, OpenMode.ForWrite) as BlockReference;
                            TapaSuperior.Layer = SistemaDeRegulacion.Capa.Nombre;
                        }
                        if (TapaInferior != null)
                        {
                            TapaInferior = T.GetObject(TapaInferior.ObjectId, OpenMode.ForWrite) as BlockReference;
                            TapaInferior.Layer = SistemaDeRegulacion.Capa.Nombre;
                        }
                        // Styles are applied only while the system layer is on. Layer assignment
                        // for the outline and caps, and the visibility block below, still run when
                        // it is off.
                        if (SistemaDeRegulacion.Capa.Encendida)
                        {
                            if (ConservarCambiosDeUsuario)
                            {
                                if (!SistemaDeRegulacion.EstiloDeArea.TieneCambiosDeUsuario(Polyline)) SistemaDeRegulacion.EstiloDeArea.Aplicar(Polyline);
                                if (TapaSuperior != null && !SistemaDeRegulacion.EstiloDeTapas.TieneCambiosDeUsuario(TapaSuperior)) SistemaDeRegulacion.EstiloDeTapas.Aplicar(TapaSuperior);
                                if (TapaInferior != null && !SistemaDeRegulacion.EstiloDeTapas.TieneCambiosDeUsuario(TapaInferior)) SistemaDeRegulacion.EstiloDeTapas.Aplicar(TapaInferior);
                            }
                            else
                            {
                                SistemaDeRegulacion.EstiloDeArea.Aplicar(Polyline);
                                if (TapaSuperior != null) SistemaDeRegulacion.EstiloDeTapas.Aplicar(TapaSuperior);
                                if (TapaInferior != null) SistemaDeRegulacion.EstiloDeTapas.Aplicar(TapaInferior);
                            }                            
                            // Collector polylines get the layer and the collector style under the
                            // same ConservarCambiosDeUsuario rule as the outline and caps.
                            foreach (var LS in TroncalSuperior)
                            {
                                var PL = T.GetObject(LS.ObjectId, OpenMode.ForWrite) as Polyline;
                                PL.Layer = SistemaDeRegulacion.Capa.Nombre;
                                if (ConservarCambiosDeUsuario)
                                {
                                    if (!SistemaDeRegulacion.EstiloDeColector.TieneCambiosDeUsuario(PL)) SistemaDeRegulacion.EstiloDeColector.Aplicar(PL);
                                }
                                else SistemaDeRegulacion.EstiloDeColector.Aplicar(PL);
                            }
                            foreach (var BR in Camaras)
                            {
                                var BR2 = T.GetObject(BR.ObjectId, OpenMode.ForWrite) as BlockReference;
                                BR2.Layer = SistemaDeRegulacion.Capa.Nombre;
                                if (ConservarCambiosDeUsuario)
                                {
                                    if (!SistemaDeRegulacion.EstiloDeCamaras.TieneCambiosDeUsuario(BR2)) SistemaDeRegulacion.EstiloDeCamaras.Aplicar(BR2);
                                }
                                else SistemaDeRegulacion.EstiloDeCamaras.Aplicar(BR2);
                            }
                            foreach (var LS in TroncalInferior)
                            {
                                var PL = T.GetObject(LS.ObjectId, OpenMode.ForWrite) as Polyline;
                                PL.Layer = SistemaDeRegulacion.Capa.Nombre;
                                if (ConservarCambiosDeUsuario)
                                {
                                    if (!SistemaDeRegulacion.EstiloDeColector.TieneCambiosDeUsuario(PL)) SistemaDeRegulacion.EstiloDeColector.Aplicar(PL);
                                }
                                else SistemaDeRegulacion.EstiloDeColector.Aplicar(PL);
                            }
                        }
                        // Visibility follows Activa whether or not the layer is on. The chambers
                        // are reopened here because the style loop above only ran when the layer
                        // was on.
                        if (TapaSuperior != null) TapaSuperior.Visible = Activa;
                        foreach (var BR in Camaras)
                        {
                            var BR2 = T.GetObject(BR.ObjectId, OpenMode.ForWrite) as BlockReference;
                            BR2.Visible = Activa;
                        }
                        if (TapaInferior != null) TapaInferior.Visible = Activa;
                        T.Commit();
                    }
                }
                catch (Autodesk.AutoCAD.Runtime.Exception E) { WebService.SendException(Assembly.GetExecutingAssembly(), E, this); }
                finally { Documento.Database.DisableUndoRecording(false); }
            }
            /// <summary>
            /// Resizes and recenters the row horizontally. X1 and X2 become the new top-edge ends
            /// of the outline, and MX becomes the X of every cap and chamber. Each block's
            /// visibility and transparency are also set from Activa and Habilitada.
            /// </summary>
            internal void ActualizarCamaras(double X1, double X2, double MX)
            {
                Documento.Database.DisableUndoRecording(true);
                try
                {
                    using (Transaction T = Documento.Database.TransactionManager.StartTransaction())
                    {
                        var BT = T.GetObject(Documento.Database.BlockTableId, OpenMode.ForRead) as BlockTable;
                        var BTRMS = T.GetObject(BT[BlockTableRecord.ModelSpace], OpenMode.ForWrite) as BlockTableRecord;
                        Polyline = T.GetObject(Polyline.ObjectId, OpenMode.ForWrite) as Polyline;
                        // The Y of vertex 0 is kept for both top vertices, so only the top edge's
                        // width changes. Vertices 2 and 3, the bottom edge, are not touched.
                        var YPol = Polyline.GetPoint2dAt(0).Y;
                        Polyline.SetPointAt(0, new Point2d(X1, YPol));
                        Polyline.SetPointAt(1, new Point2d(X2, YPol));
                        if (TapaSuperior != null)
                        {
                            TapaSuperior = T.GetObject(TapaSuperior.ObjectId, OpenMode.ForWrite) as BlockReference;
                            TapaSuperior.Visible = Activa; 
                            // For an active row, an enabled block gets alpha 255, which is opaque.
                            // A disabled block gets 255 * 25 / 100, which is 63 in integer
                            // arithmetic, about 75 percent transparent. An inactive row is only
                            // hidden, and its transparency is left unchanged.
                            if (Activa)
                            {
                                if (Habilitada) TapaSuperior.Transparency = new Transparency(Convert.ToByte(255));
                                else TapaSuperior.Transparency = new Transparency(Convert.ToByte(255 * (100 - 75) / 100));
                            }                        
                            // Only X changes, so the vertical stacking from construction is kept.
                            TapaSuperior.Position = new Point3d(MX, TapaSuperior.Position.Y, 0);
                        }
                        // Chambers follow the same visibility, transparency and recentering rule
                        // as the caps.
                        foreach (var BR in Camaras)
                        {
                            var BR2 = T.GetObject(BR.ObjectId, OpenMode.ForWrite) as BlockReference;
                            BR2.Visible = Activa;
                            if (Activa)
                            {
                                if (Habilitada) BR2.Transparency = new Transparency(Convert.ToByte(255));
                                else BR2.Transparency = new Transparency(Convert.ToByte(255 * (100 - 75) / 100));
                            }
                            BR2.Position = new Point3d(MX, BR2.Position.Y, 0);
                        }
                        // The bottom cap is skipped when null, like the top cap, so a row that
                        // lost a cap can still be recentered.
                        if (TapaInferior != null)
                        {
                            TapaInferior = T.GetObject(TapaInferior.ObjectId, OpenMode.ForWrite) as BlockReference;
                            TapaInferior.Visible = Activa;
                            if (Activa)
                            {
                                if (Habilitada) TapaInferior.Transparency = new Transparency(Convert.ToByte(255));
                                else TapaInferior.Transparency = new Transparency(Convert.ToByte(255 * (100 - 75) / 100));
                            }
                            TapaInferior.Position = new Point3d(MX, TapaInferior.Position.Y, 0);
                        }
                        T.Commit();
                    }
                }
                catch (Autodesk.AutoCAD.Runtime.Exception E) { WebService.SendException(Assembly.GetExecutingAssembly(), E, this); }
                finally { Documento.Database.DisableUndoRecording(false); }
            }
            /// <summary>
            /// Chooses the shape of the upper collector from this row's well and its neighbors
            /// along the Anterior and Siguiente chain, then calls PonerTroncalSuperior with that
            /// shape or QuitarTroncalSuperior. A row that owns a well (TienePozoSuperior) is
            /// handled first. A row that only shares another row's well (TienePozoTroncalSuperior)
            /// is handled second. A row with neither loses its collector.
            /// </summary>
            internal void ActualizarTroncalSuperior()
            {
                if (TienePozoSuperior)
                {
                    // The well is moved to sit above the top cap on its center line: its Y is the
                    // cap's Y plus LongitudDeTapa, DISTANCIA_DE_TAPA_A_POZO and the well's radius.
                    PozoSuperior.Mover(new Point3d(TapaSuperior.Position.X, TapaSuperior.Position.Y + LongitudDeTapa + DISTANCIA_DE_TAPA_A_POZO + PozoSuperior.Radio, 0));
                    // AI and AD are true when the previous or next row passes EsLinealSuperiorCon
                    // against this row and uses this row's well as its trunk well.
                    var AI = Anterior != null && EsLinealSuperiorCon(Anterior) && Anterior.TienePozoTroncalSuperior && Anterior.PozoTroncalSuperior == PozoSuperior;
                    var AD = Siguiente != null && EsLinealSuperiorCon(Siguiente) && Siguiente.TienePozoTroncalSuperior && Siguiente.PozoTroncalSuperior == PozoSuperior;
                    // Both neighbors joined gives a tee, one side joined gives a branch toward
                    // that side, and no neighbor joined gives a vertical collector.
                    if (AI && AD) PonerTroncalSuperior(TipoDeTroncal.EnTee);
                    else if (AI) PonerTroncalSuperior(TipoDeTroncal.ALaIzquierda);
                    else if (AD) PonerTroncalSuperior(TipoDeTroncal.ALaDerecha);
                    else PonerTroncalSuperior(TipoDeTroncal.Vertical);
                }
                else if (TienePozoTroncalSuperior)
                {
                    // Walks left past rows that pass EsLinealSuperiorCon, share this row's trunk
                    // well and have no well of their own. The walk stops at the first row that
                    // fails any of these tests, or at the start of the chain.
                    var PreviaLinealCompatibleConElPozoTroncal = Anterior;
                    while (PreviaLinealCompatibleConElPozoTroncal != null && EsLinealSuperiorCon(PreviaLinealCompatibleConElPozoTroncal) && PreviaLinealCompatibleConElPozoTroncal.TienePozoTroncalSuperior && PreviaLinealCompatibleConElPozoTroncal.PozoTroncalSuperior == PozoTroncalSuperior && !PreviaLinealCompatibleConElPozoTroncal.TienePozoSuperior) PreviaLinealCompatibleConElPozoTroncal = PreviaLinealCompatibleConElPozoTroncal.Anterior;
                    // AI is true only if the row where the walk stopped owns the shared well. AD
                    // is found the same way to the right.
                    var AI = PreviaLinealCompatibleConElPozoTroncal != null && PreviaLinealCompatibleConElPozoTroncal.TienePozoSuperior && PreviaLinealCompatibleConElPozoTroncal.PozoSuperior == PozoTroncalSuperior;
                    var PosteriorLinealCompatibleConElPozoTroncal = Siguiente;
                    while (PosteriorLinealCompatibleConElPozoTroncal != null && EsLinealSuperiorCon(PosteriorLinealCompatibleConElPozoTroncal) && PosteriorLinealCompatibleConElPozoTroncal.TienePozoTroncalSuperior && PosteriorLinealCompatibleConElPozoTroncal.PozoTroncalSuperior == PozoTroncalSuperior && !PosteriorLinealCompatibleConElPozoTroncal.TienePozoSuperior) PosteriorLinealCompatibleConElPozoTroncal = PosteriorLinealCompatibleConElPozoTroncal.Siguiente;
                    var AD = PosteriorLinealCompatibleConElPozoTroncal != null && PosteriorLinealCompatibleConElPozoTroncal.TienePozoSuperior && PosteriorLinealCompatibleConElPozoTroncal.PozoSuperior == PozoTroncalSuperior;
                    // When the owning well is found on both sides, the left side wins. For rows A,
                    // B, C where A owns the well and B and C share it: B has a sharing next row
                    // and gets EnTee or Horizontal, while C has no next row and gets ALaIzquierda
                    // or no collector.
                    if (AI)
                    {
                        // A next row that shares the same well means the collector must continue
                        // through this row. DerivacionSuperior then decides between a tee with a
                        // branch and a straight horizontal run.
                        var SiguienteIgualAlPozoTroncal = Siguiente != null && EsLinealSuperiorCon(Siguiente) && Siguiente.TienePozoTroncalSuperior && Siguiente.PozoTroncalSuperior == PozoTroncalSuperior;
                        if (SiguienteIgualAlPozoTroncal)
                        {
                            if (DerivacionSuperior) PonerTroncalSuperior(TipoDeTroncal.EnTee);
                            else PonerTroncalSuperior(TipoDeTroncal.Horizontal);
                        }
                        else
                        {
                            // With nothing sharing the well on the right, the collector ends here.
                            // It stays as a left branch only when DerivacionSuperior is set.
                            if (DerivacionSuperior) PonerTroncalSuperior(TipoDeTroncal.ALaIzquierda);
                            else QuitarTroncalSuperior();
                        }
                    }
                    else if (AD)
                    {
                        // This mirrors the left case: a previous row sharing the same well means
                        // the collector runs through this row.
                        var AnteriorIgualAlPozoTroncal = Anterior != null && EsLinealSuperiorCon(Anterior) && Anterior.TienePozoTroncalSuperior && Anterior.PozoTroncalSuperior == PozoTroncalSuperior;
                        if (AnteriorIgualAlPozoTroncal)
                        {
                            if (DerivacionSuperior) PonerTroncalSuperior(TipoDeTroncal.EnTee);
                            else PonerTroncalSuperior(TipoDeTroncal.Horizontal);
                        }
                        else
                        {
                            // With nothing sharing the well on the left, the collector ends here.
                            // It stays as a right branch only when DerivacionSuperior is set.
                            if (DerivacionSuperior) PonerTroncalSuperior(TipoDeTroncal.ALaDerecha);
                            else QuitarTroncalSuperior();
                        }
                    }
                    else QuitarTroncalSuperior();
                }
                else QuitarTroncalSuperior();
            }
        }
    }
}
