/*
 * Builds one row of chambers in model space: a closed rectangular outline, an upper well with two
 * vertical upper trunks, an upper cap, a downward run of chamber blocks, a half-turned lower cap,
 * two lower trunks and a lower well. The constructor first commits the empty outline polyline in
 * its own transaction, then calls InicializarGALDANEXPropiedades, then reopens the polyline in a
 * second transaction to give it geometry and create every other entity. Each new entity is tagged
 * with this row's Handle through GuardarGALDANEXPropiedades, and each group's handles are joined
 * with underscores under a GALDANEXPropiedades key. Last, an Espacios list holding one entry of 1
 * per chamber is created and its handle stored.
 */
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using BraroMex;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace ZenviTo
{
    internal partial class SistemaDeRegulacion : GALDANEXObjeto
    {
        internal partial class Hilera : GALDANEXObjeto
        {
            /// <summary>
            /// Each list keeps creation order, which is the order of the handles later joined into
            /// GALDANEXPropiedades.
            /// </summary>
            readonly List<Polyline> TroncalSuperior = new List<Polyline>();
            readonly List<Polyline> TroncalInferior = new List<Polyline>();
            readonly List<BlockReference> Camaras = new List<BlockReference>();

            /// <summary>
            /// Ancho is the outline width and NoDeCamaras the number of chamber blocks stacked down
            /// the row; SistemaDeRegulacion supplies the document, layer, styles, chamber width,
            /// well diameter and CrearPozo.
            /// </summary>
            internal Hilera(SistemaDeRegulacion SistemaDeRegulacion, double Ancho, int NoDeCamaras) : base((Documento)SistemaDeRegulacion.Documento)
            {
                this.SistemaDeRegulacion = SistemaDeRegulacion;
                // Undo recording is off only while the empty outline is created; the finally turns
                // it back on even if the transaction throws.
                Documento.Database.DisableUndoRecording(true);
                try
                {
                    using (Transaction TR = Documento.Database.TransactionManager.StartTransaction())
                    {
                        BlockTable BT = TR.GetObject(Documento.Database.BlockTableId, OpenMode.ForRead) as BlockTable;
                        BlockTableRecord BTR = TR.GetObject(BT[BlockTableRecord.ModelSpace], OpenMode.ForWrite) as BlockTableRecord;
                        // The polyline is appended and committed with no vertices; its vertices
                        // are added only in the second transaction.
                        Polyline = new Polyline();
                        BTR.AppendEntity(Polyline);
                        TR.AddNewlyCreatedDBObject(Polyline, true);
                        TR.Commit();
                    }
                }
                catch (Autodesk.AutoCAD.Runtime.Exception exception) { GALDANEX.WebService.SendException(Assembly.GetExecutingAssembly(), exception, this); }
                finally { Documento.Database.DisableUndoRecording(false); }
                // Runs after the outline is committed and before the second transaction writes
                // keys into GALDANEXPropiedades.
                InicializarGALDANEXPropiedades();

                try
                {
                    using (Transaction TR = Documento.Database.TransactionManager.StartTransaction())
                    {
                        BlockTable BT = TR.GetObject(Documento.Database.BlockTableId, OpenMode.ForRead) as BlockTable;
                        BlockTableRecord BTR = TR.GetObject(BT[BlockTableRecord.ModelSpace], OpenMode.ForWrite) as BlockTableRecord;

                        //  Calculo la longitud de la hilera de cámaras.
                        Polyline = TR.GetObject(Polyline.ObjectId, OpenMode.ForWrite) as Polyline;

                        // Total row length, for example PerimetroDeGrava 0.3, 3 chambers of
                        // LongitudDeCamara 2 and LongitudDeTapa 0.5 give 0.6 + 6 + 1 = 7.6, so the
                        // outline runs from y 0 down to y -7.6.
                        double Longitud = PerimetroDeGrava * 2 + NoDeCamaras * LongitudDeCamara + LongitudDeTapa * 2;

                        // Medio is the row's centre line; both trunk pairs and both wells sit on
                        // or around it.
                        double Medio = Ancho / 2;
                        double D1 = SistemaDeRegulacion.DIAMETRO_DE_POZO_DE_ENTRADA_INTERIOR;

                        // Upper trunks sit one inlet radius either side of the centre, for example
                        // Ancho 2 and radius 0.1 give x 0.9 and 1.1.
                        double XS1 = Medio - RadioDeDerivacionDeEntrada;
                        double XS2 = Medio + RadioDeDerivacionDeEntrada;
                        //  Calculo la ubicación y tamaño de la derivación de salida
                        double XI1 = Medio - RadioDeDerivacionDeSalida;
                        double XI2 = Medio + RadioDeDerivacionDeSalida;

                        // PosX is used as the upper cap's Y: below the top by the gravel perimeter
                        // and one cap length, for example -0.3 - 0.5 = -0.8.
                        double PosX = -PerimetroDeGrava - LongitudDeTapa;

                        // The outline's top-left corner is the origin; it extends Ancho to the
                        // right and Longitud downward.
                        Polyline.AddVertexRange(new Point2d[] { new Point2d(0, 0), new Point2d(Ancho, 0), new Point2d(Ancho, -Longitud), new Point2d(0, -Longitud) });
                        Polyline.Closed = true;
                        Polyline.Layer = SistemaDeRegulacion.Capa.Nombre;
                        SistemaDeRegulacion.EstiloDeArea.Aplicar(Polyline);

                        //  Añado los troncales superiores
                        Polyline P;
                        // The upper well is centred D1 above the outline's top edge;
                        // PozoTroncalSuperior and PozoSuperior end up holding the same object.
                        PozoTroncalSuperior = PozoSuperior = SistemaDeRegulacion.CrearPozo(this, new Point3d(Medio, D1, 0), true);
                        DerivacionSuperior = true;

                        P = new Polyline();
                        // Each upper trunk runs from 0.001 below the gravel line up to the well
                        // centre height D1.
                        P.AddVertexRange(new Point2d[] { new Point2d(XS1, -PerimetroDeGrava - 0.001), new Point2d(XS1, D1) });
                        P.Layer = SistemaDeRegulacion.Capa.Nombre;
                        SistemaDeRegulacion.EstiloDeColector.Aplicar(P);
                        TroncalSuperior.Add(P);
                        BTR.AppendEntity(P);
                        TR.AddNewlyCreatedDBObject(P, true);
                        GuardarGALDANEXPropiedades(P, "ZenviTo", "ZenviToSistemaDeRegulacionHileraTroncalSuperior", Handle);

                        P = new Polyline();
                        P.AddVertexRange(new Point2d[] { new Point2d(XS2, -PerimetroDeGrava - 0.001), new Point2d(XS2, D1) });
                        P.Layer = SistemaDeRegulacion.Capa.Nombre;
                        SistemaDeRegulacion.EstiloDeColector.Aplicar(P);
                        TroncalSuperior.Add(P);
                        BTR.AppendEntity(P);
                        TR.AddNewlyCreatedDBObject(P, true);
                        GuardarGALDANEXPropiedades(P, "ZenviTo", "ZenviToSistemaDeRegulacionHileraTroncalSuperior", Handle);
                        TipoDeDerivacionSuperior = TipoDeTroncal.Vertical;
                        // Stored as decimal handle values joined by underscores, in creation
                        // order, such as "1234_1235".
                        GALDANEXPropiedades["TroncalSuperior"] = string.Join("_", TroncalSuperior.Select(T => Convert.ToString(T.Handle.Value)));


                        //  Dibujo una tapa en la parte superior.
                        TapaSuperior = new BlockReference(Point3d.Origin, BT["GALDANEXTapa"]);
                        TapaSuperior.Layer = SistemaDeRegulacion.Capa.Nombre;
                        SistemaDeRegulacion.EstiloDeTapas.Aplicar(TapaSuperior);
                        // The cap is scaled to half the chamber width across and LongitudDeTapa
                        // along the row.
                        TapaSuperior.ScaleFactors = new Scale3d(SistemaDeRegulacion.AnchoDeCamara / 2, LongitudDeTapa, 1);
                        // This Position replaces the origin given to the BlockReference
                        // constructor.
                        TapaSuperior.Position = new Point3d(Medio, PosX, 0);
                        BTR.AppendEntity(TapaSuperior);
                        TR.AddNewlyCreatedDBObject(TapaSuperior, true);
                        GuardarGALDANEXPropiedades(TapaSuperior, "ZenviTo", "ZenviToSistemaDeRegulacionHileraTapaSuperior", Handle);

                        GALDANEXPropiedades["TapaSuperior"] = Convert.ToString(TapaSuperior.Handle.Value);

                        //  Dibujo las cámaras
                        Point3d Insertar = TapaSuperior.Position;

                        for (int i = 0; i < NoDeCamaras; i++)
                        {
                            // The point passed here is replaced by Insertar on the Position
                            // assignment below.
                            BlockReference Camara = new BlockReference(new Point3d(Medio, -PerimetroDeGrava, 0), BT["GALDANEXCamara"]);
                            Camara.Layer = SistemaDeRegulacion.Capa.Nombre;
                            SistemaDeRegulacion.EstiloDeCamaras.Aplicar(Camara);
                            Camara.ScaleFactors = new Scale3d(SistemaDeRegulacion.AnchoDeCamara, LongitudDeCamara, 1);
                            Camara.Position = Insertar;
                            Camaras.Add(Camara);
                            BTR.AppendEntity(Camara);
                            TR.AddNewlyCreatedDBObject(Camara, true);
                            GuardarGALDANEXPropiedades(Camara, "ZenviTo", "ZenviToSistemaDeRegulacionHileraCamara", Handle);
                            // Moves down by the chamber's Y scale, which is LongitudDeCamara; with
                            // a cap at -0.8 and length 2, chambers go at -0.8, -2.8 and -4.8 and
                            // Insertar ends at -6.8. With zero chambers Insertar stays at the
                            // upper cap and the Camaras value is an empty string.
                            Insertar = new Point3d(Camara.Position.X, Camara.Position.Y - Camara.ScaleFactors.Y, 0);
                        }
                        GALDANEXPropiedades["Camaras"] = string.Join("_", Camaras.Select(H => Convert.ToString(H.Handle.Value)));

                        //  Dibujo una tapa en la parte inferior.
                        TapaInferior = new BlockReference(Point3d.Origin, BT["GALDANEXTapa"]);
                        TapaInferior.Layer = SistemaDeRegulacion.Capa.Nombre;
                        SistemaDeRegulacion.EstiloDeTapas.Aplicar(TapaInferior);
                        TapaInferior.ScaleFactors = new Scale3d(SistemaDeRegulacion.AnchoDeCamara / 2, LongitudDeTapa, 1);
                        // The lower cap is turned half a circle relative to the upper one and
                        // placed where the next chamber would have gone.
                        TapaInferior.Rotation += Math.PI;
                        TapaInferior.Position = Insertar;
                        BTR.AppendEntity(TapaInferior);
                        TR.AddNewlyCreatedDBObject(TapaInferior, true);
                        GuardarGALDANEXPropiedades(TapaInferior, "ZenviTo", "ZenviToSistemaDeRegulacionHileraTapaInferior", Handle);

                        GALDANEXPropiedades["TapaInferior"] = Convert.ToString(TapaInferior.Handle.Value);

                        //  Añado los troncales inferiores
                        P = new Polyline();
                        // Starts 0.001 inside the lower cap's far end and ends PerimetroDeGrava +
                        // D1 beyond it; with the numbers above the cap end is -6.8 - 0.5 = -7.3
                        // and the trunk ends at -7.6 - D1, that is D1 below the outline's bottom,
                        // mirroring the upper well.
                        P.AddVertexRange(new Point2d[] { new Point2d(XI1, TapaInferior.Position.Y - LongitudDeTapa + 0.001), new Point2d(XI1, TapaInferior.Position.Y - LongitudDeTapa - PerimetroDeGrava - D1) });
                        P.Layer = SistemaDeRegulacion.Capa.Nombre;
                        SistemaDeRegulacion.EstiloDeColector.Aplicar(P);
                        TroncalInferior.Add(P);
                        BTR.AppendEntity(P);
                        TR.AddNewlyCreatedDBObject(P, true);
                        GuardarGALDANEXPropiedades(P, "ZenviTo", "ZenviToSistemaDeRegulacionHileraTroncalInferior", Handle);

                        P = new Polyline();
                        // Second lower trunk, on the other side of the centre at the outlet
                        // radius, with the same start and end heights as the first.
                        P.AddVertexRange(new Point2d[] { new Point2d(XI2, TapaInferior.Position.Y - LongitudDeTapa + 0.001), new Point2d(XI2, TapaInferior.Position.Y - LongitudDeTapa - PerimetroDeGrava - D1) });
                        P.Layer = SistemaDeRegulacion.Capa.Nombre;
                        SistemaDeRegulacion.EstiloDeColector.Aplicar(P);
                        TroncalInferior.Add(P);
                        BTR.AppendEntity(P);
                        TR.AddNewlyCreatedDBObject(P, true);
                        GuardarGALDANEXPropiedades(P, "ZenviTo", "ZenviToSistemaDeRegulacionHileraTroncalInferior", Handle);

                        TipoDeDerivacionInferior = TipoDeTroncal.Vertical;
                        GALDANEXPropiedades["TroncalInferior"] = string.Join("_", TroncalInferior.Select(T => Convert.ToString(T.Handle.Value)));

                        //  Añado el pozo inferior
                        PozoTroncalInferior = PozoInferior = SistemaDeRegulacion.CrearPozo(this, new Point3d(Medio, TapaInferior.Position.Y - LongitudDeTapa - PerimetroDeGrava - D1, 0), false);
                        DerivacionInferior = true;

                        // If an AutoCAD exception is raised before this commit, the transaction is
                        // disposed uncommitted, none of this block's entities are kept and the
                        // exception is sent through the web service; other exception types are not
                        // caught here.
                        TR.Commit();
                    }
                }
                catch (Autodesk.AutoCAD.Runtime.Exception exception) { GALDANEX.WebService.SendException(Assembly.GetExecutingAssembly(), exception, this); }
                finally { Documento.Database.DisableUndoRecording(false); }

                // The new list is created with an empty string as its second argument, and its
                // handle is stored as a string under "Espacios".
                GALDANEXPropiedades["Espacios"] = Convert.ToString((Espacios = new GALDANEXLista<int>(Documento, "")).Handle);
                // One value of 1 per chamber; a negative NoDeCamaras makes Enumerable.Repeat
                // throw, whereas the loop above simply skips.
                Espacios.AddRange(Enumerable.Repeat(1, NoDeCamaras));
            }
        }
    }
}
