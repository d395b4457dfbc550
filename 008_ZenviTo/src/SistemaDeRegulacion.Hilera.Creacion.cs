/*
 * Draws one row of a regulation system into the model space of the owning document: an area
 * outline, the top trunk polylines, a top cap block, a column of chamber blocks, a bottom cap
 * block and, for the last row, outlet branches and a well. The constructor runs two transactions
 * with undo recording off. The first only registers the empty outline polyline; the row's property
 * store is then initialised, and the second transaction draws everything else and finally fills in
 * the outline. Handles of each group of entities are joined with underscores into
 * GALDANEXPropiedades, and each entity is tagged with this row's Handle through
 * GuardarGALDANEXPropiedades. Which trunk shape is drawn depends on whether the row is the first,
 * the last, or an even or odd middle row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using System.Windows.Media.TextFormatting;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using BraroMex;
using static ZenviTo.SistemaDeRegulacion;
using static ZenviTo.SistemaDeRegulacion.Hilera;
using Exception = System.Exception;
using Point = System.Windows.Point;

namespace ZenviTo
{
    partial class SistemaDeRegulacion : GALDANEXObjeto
    {
        internal partial class Hilera : GALDANEXObjeto
        {
            /// <summary>
            /// X1 and X2 are the left and right edges of the row's strip; y runs downward from 0,
            /// so every drawn y is negative. NoDeHilera 0 is checked before UltimaHilera, so a row
            /// that is both gets the first-row top trunk and still gets the last-row outlet.
            /// </summary>
            internal Hilera(SistemaDeRegulacion SistemaDeRegulacion, double X1, double X2, int NoDeHilera, int NoDeCamaras, bool UltimaHilera = false) : base(SistemaDeRegulacion.Documento)
            {
                this.SistemaDeRegulacion = SistemaDeRegulacion;

                // Undo recording stays off through both transactions and is switched back on only
                // in the finally of the second block, so drawing the row adds no undo entries.
                Documento.Database.DisableUndoRecording(true);
                try
                {
                    using Transaction T = Documento.Database.TransactionManager.StartTransaction();
                    BlockTable BT = T.GetObject(Documento.Database.BlockTableId, OpenMode.ForRead) as BlockTable;
                    BlockTableRecord BTR = T.GetObject(BT[BlockTableRecord.ModelSpace], OpenMode.ForWrite) as BlockTableRecord;
                    // The outline polyline is created empty and committed first so that it gets a
                    // handle before InicializarGALDANEXPropiedades runs. Its vertices are only added at
                    // the end, once LongitudTotal is known. If this transaction fails, Polyline
                    // has no ObjectId and the reopen before the outline is drawn fails too.
                    Polyline = new Polyline();
                    BTR.AppendEntity(Polyline);
                    T.AddNewlyCreatedDBObject(Polyline, true);
                    T.Commit();
                }
                catch (Autodesk.AutoCAD.Runtime.Exception ex)
                {

                    // Only AutoCAD runtime exceptions are reported and swallowed here, and
                    // construction carries on; exceptions of any other type propagate out of the
                    // constructor.
                    GALDANEX.WebService.SendException(System.Reflection.Assembly.GetExecutingAssembly(), ex, this);
                }
                // Runs between the two transactions, after the outline polyline has been committed
                // and before any entity is tagged with this row's Handle.
                InicializarGALDANEXPropiedades();


                try
                {
                    using Transaction T = Documento.Database.TransactionManager.StartTransaction();
                    BlockTable BT = T.GetObject(Documento.Database.BlockTableId, OpenMode.ForRead) as BlockTable;
                    BlockTableRecord BTR = T.GetObject(BT[BlockTableRecord.ModelSpace], OpenMode.ForWrite) as BlockTableRecord;

                    double RPI = SistemaDeRegulacion.RADIO_DE_POZO_DE_ENTRADA_EXTERIOR;
                    // Total height of the strip, from y = 0 down to the bottom of the outline:
                    // gravel margin at top and bottom, the chambers, two caps, the inlet trunk
                    // radius, the inlet well radius and the cap-to-well gap. Example:
                    // PerimetroDeGrava 1, 3 chambers of 2, LongitudDeTapa 0.5,
                    // RadioDeTroncalDeEntrada 0.5, RPI 1, gap 0.5 gives 2 + 6 + 1 + 0.5 + 1 + 0.5
                    // = 11. It uses the inlet radius, before RPI is reassigned for the last row.
                    double LongitudTotal = 2.0 * PerimetroDeGrava + NoDeCamaras * LongitudDeCamara + (2.0 * LongitudDeTapa) + RadioDeTroncalDeEntrada + RPI + DISTANCIA_DE_TAPA_A_POZO;

                    // Middle rows centre the chamber column in the strip; the first and last rows
                    // recompute X0 and both branch positions below.
                    double X0 = (X1 + X2) / 2;
                    double XDerivacion1 = X0 - RadioDeDerivacionDeEntrada;
                    double XDerivacion2 = X0 + RadioDeDerivacionDeEntrada;

                    // Y of the top cap insertion point and of the first chamber. With the numbers
                    // above it is -(1 + 0.5 + 1 + 0.5 + 0.5) = -3.5, so the branches start 0.001
                    // below YTopeHilera + LongitudDeTapa = -3.0.
                    double YTopeHilera = -(PerimetroDeGrava + RadioDeTroncalDeEntrada + RPI + DISTANCIA_DE_TAPA_A_POZO + LongitudDeTapa);


                    // Aquí comienza el dibujo

                    if (NoDeHilera == 0)
                    {
                        DerivacionSuperior = true;
                        TieneConexionAlTroncalSuperiorSiguiente = true;

                        // First row: the column is pushed toward the right edge, half a separation
                        // plus half a chamber width in from X2. With X2 = 10, Separacion 1 and
                        // AnchoDeCamara 2, X0 = 10 - 0.5 - 1 = 8.5.
                        X0 = X2 - Separacion / 2 - AnchoDeCamara / 2;
                        XDerivacion1 = X0 - RadioDeDerivacionDeEntrada;
                        XDerivacion2 = X0 + RadioDeDerivacionDeEntrada;

                        double YPozoSuperior = -(PerimetroDeGrava + RadioDeTroncalDeEntrada);
                        // The inlet well sits on the column axis, one trunk radius below the
                        // gravel margin, and is stored as both this row's top well and its top
                        // trunk well.
                        PozoTroncalSuperior = PozoSuperior = SistemaDeRegulacion.CrearPozo(this, new Point3d(X0, YPozoSuperior, 0), true);

                        Polyline Hilera = new Polyline();
                        // Left branch: rises from the cap at XDerivacion1 to the upper trunk line
                        // at -PerimetroDeGrava, then runs right to the strip's right edge X2.
                        Hilera.AddVertexRange
                        (
                            new[]
                            {
                                new Point2d(XDerivacion1, YTopeHilera + LongitudDeTapa - .001),
                                new Point2d(XDerivacion1, -PerimetroDeGrava),
                                new Point2d(X2, -PerimetroDeGrava)
                            }
                        );
                        Hilera.Layer = SistemaDeRegulacion.Capa.Nombre;
                        SistemaDeRegulacion.EstiloDeColector.Aplicar(Hilera);
                        TroncalSuperior.Add(Hilera);
                        BTR.AppendEntity(Hilera);
                        T.AddNewlyCreatedDBObject(Hilera, true);
                        GuardarGALDANEXPropiedades(Hilera, "ZenviTo", "ZenviToSistemaDeRegulacionHileraTroncalSuperior", Handle);

                        Polyline Hilera1 = new Polyline();                  
                        // Right branch: the same shape one DiametroDeTroncalDeEntrada lower, so
                        // the pair outlines a trunk of that width leaving the row to the right.
                        Hilera1.AddVertexRange
                        (
                            new[]
                            {
                                new Point2d(XDerivacion2, YTopeHilera + LongitudDeTapa - .001),
                                new Point2d(XDerivacion2, -(PerimetroDeGrava + DiametroDeTroncalDeEntrada)),
                                new Point2d(X2, -(PerimetroDeGrava + DiametroDeTroncalDeEntrada))
                            }
                        );
                        Hilera1.Layer = SistemaDeRegulacion.Capa.Nombre;
                        SistemaDeRegulacion.EstiloDeColector.Aplicar(Hilera1);
                        TroncalSuperior.Add(Hilera1);
                        BTR.AppendEntity(Hilera1);
                        T.AddNewlyCreatedDBObject(Hilera1, true);
                        GuardarGALDANEXPropiedades(Hilera1, "ZenviTo", "ZenviToSistemaDeRegulacionHileraTroncalSuperior", Handle);

                        TipoDeDerivacionSuperior = TipoDeTroncal.ALaDerecha;
                    }
                    else if (UltimaHilera)
                    {
                        DerivacionSuperior = true;
                        TieneConexionAlTroncalSuperiorAnterior = true;

                        // Last row mirrors the first: the column is pulled toward the left edge,
                        // half a separation plus half a chamber width in from X1.
                        X0 = X1 + Separacion / 2 + AnchoDeCamara / 2;
                        XDerivacion1 = X0 - RadioDeDerivacionDeEntrada;
                        XDerivacion2 = X0 + RadioDeDerivacionDeEntrada;

                        Polyline Hilera = new Polyline();
                        // Here the left branch takes the lower line and the right branch the upper
                        // one, the reverse of the first row, and both run left to X1.
                        Hilera.AddVertexRange
                            (
                                new[]
                                {
                                    new Point2d(XDerivacion1, YTopeHilera + LongitudDeTapa - .001),
                                    new Point2d(XDerivacion1, -(PerimetroDeGrava + DiametroDeTroncalDeEntrada)),
                                    new Point2d(X1, -(PerimetroDeGrava + DiametroDeTroncalDeEntrada))
                                }
                            );
                        Hilera.Layer = SistemaDeRegulacion.Capa.Nombre;
                        SistemaDeRegulacion.EstiloDeColector.Aplicar(Hilera);
                        TroncalSuperior.Add(Hilera);
                        BTR.AppendEntity(Hilera);
                        T.AddNewlyCreatedDBObject(Hilera, true);
                        GuardarGALDANEXPropiedades(Hilera, "ZenviTo", "ZenviToSistemaDeRegulacionHileraTroncalSuperior", Handle);

                        Polyline Hil = new Polyline();
                        Hil.AddVertexRange
                        (
                            new[]
                            {
                                new Point2d(XDerivacion2, YTopeHilera + LongitudDeTapa - .001),
                                new Point2d(XDerivacion2, -PerimetroDeGrava ),
                                new Point2d(X1, -PerimetroDeGrava )
                            }
                        );
                        Hil.Layer = SistemaDeRegulacion.Capa.Nombre;
                        SistemaDeRegulacion.EstiloDeColector.Aplicar(Hil);
                        TroncalSuperior.Add(Hil);
                        BTR.AppendEntity(Hil);
                        T.AddNewlyCreatedDBObject(Hil, true);
                        GuardarGALDANEXPropiedades(Hil, "ZenviTo", "ZenviToSistemaDeRegulacionHileraTroncalSuperior", Handle);


                        // No top well is created for the last row; the first entry of the system's
                        // Pozos is used. If Pozos is empty, First throws
                        // InvalidOperationException, which the AutoCAD-only catch does not handle.
                        PozoTroncalSuperior = SistemaDeRegulacion.Pozos.Values.First();

                        TipoDeDerivacionSuperior = TipoDeTroncal.ALaIzquierda;
                    }
                    else
                    {
                        // Middle rows also take their top trunk well from the first entry of Pozos
                        // and connect to both neighbouring rows.
                        PozoTroncalSuperior = SistemaDeRegulacion.Pozos.Values.First();

                        TieneConexionAlTroncalSuperiorAnterior = TieneConexionAlTroncalSuperiorSiguiente = true;
                        // Even middle rows get a tee branch down to their caps; odd middle rows
                        // only carry the trunk through and leave DerivacionSuperior unset.
                        if (NoDeHilera % 2 == 0)
                        {
                            DerivacionSuperior = true;

                            Polyline Hilera1 = new Polyline();
                            // Continuous upper trunk line across the whole strip; the lower line
                            // is instead split by the two branches.
                            Hilera1.AddVertexRange(new[] { new Point2d(X1, -PerimetroDeGrava), new Point2d(X2, -PerimetroDeGrava) });
                            Hilera1.Layer = SistemaDeRegulacion.Capa.Nombre;
                            SistemaDeRegulacion.EstiloDeColector.Aplicar(Hilera1);
                            TroncalSuperior.Add(Hilera1);
                            BTR.AppendEntity(Hilera1);
                            T.AddNewlyCreatedDBObject(Hilera1, true);
                            GuardarGALDANEXPropiedades(Hilera1, "ZenviTo", "ZenviToSistemaDeRegulacionHileraTroncalSuperior", Handle);

                            Polyline Hil1 = new Polyline();
                            // Left branch rises from the cap to the lower trunk line and runs left
                            // to X1; the right branch below runs to X2, leaving a gap in the lower
                            // line between XDerivacion1 and XDerivacion2 where the tee meets it.
                            Hil1.AddVertexRange
                                (
                                    new[]
                                    {
                                    new Point2d(XDerivacion1, YTopeHilera + LongitudDeTapa - .001),
                                    new Point2d(XDerivacion1, -(PerimetroDeGrava + DiametroDeTroncalDeEntrada)),
                                    new Point2d(X1, -(PerimetroDeGrava + DiametroDeTroncalDeEntrada))
                                    }
                                );

                            Hil1.Layer = SistemaDeRegulacion.Capa.Nombre;
                            SistemaDeRegulacion.EstiloDeColector.Aplicar(Hil1);
                            TroncalSuperior.Add(Hil1);
                            BTR.AppendEntity(Hil1);
                            T.AddNewlyCreatedDBObject(Hil1, true);
                            GuardarGALDANEXPropiedades(Hil1, "ZenviTo", "ZenviToSistemaDeRegulacionHileraTroncalSuperior", Handle);

                           
                            Polyline Hil2 = new Polyline();
                            Hil2.AddVertexRange
                            (
                                new[]
                                {
                                    new Point2d(XDerivacion2, YTopeHilera + LongitudDeTapa - .001),
                                    new Point2d(XDerivacion2, -(PerimetroDeGrava + DiametroDeTroncalDeEntrada)),
                                    new Point2d(X2, -(PerimetroDeGrava + DiametroDeTroncalDeEntrada))
                                }
                            );
                            Hil2.Layer = SistemaDeRegulacion.Capa.Nombre;
                            SistemaDeRegulacion.EstiloDeColector.Aplicar(Hil2);
                            TroncalSuperior.Add(Hil2);
                            BTR.AppendEntity(Hil2);
                            T.AddNewlyCreatedDBObject(Hil2, true);
                            GuardarGALDANEXPropiedades(Hil2, "ZenviTo", "ZenviToSistemaDeRegulacionHileraTroncalSuperior", Handle);

                            TipoDeDerivacionSuperior = TipoDeTroncal.EnTee;
                        }
                        else
                        {
                            // Odd middle rows: two plain horizontal lines, the upper and lower
                            // trunk edges, crossing the strip with no branch.
                            Polyline Ho = new Polyline();
                            Ho.AddVertexRange(new[] { new Point2d(X1, -PerimetroDeGrava), new Point2d(X2, -PerimetroDeGrava) });
                            Ho.Layer = SistemaDeRegulacion.Capa.Nombre;
                            SistemaDeRegulacion.EstiloDeColector.Aplicar(Ho);
                            TroncalSuperior.Add(Ho);
                            BTR.AppendEntity(Ho);
                            T.AddNewlyCreatedDBObject(Ho, true);
                            GuardarGALDANEXPropiedades(Ho, "ZenviTo", "ZenviToSistemaDeRegulacionHileraTroncalSuperior", Handle);


                            Polyline Ho1 = new Polyline();
                            Ho1.AddVertexRange(new[] { new Point2d(X1, -(PerimetroDeGrava + DiametroDeTroncalDeEntrada)), new Point2d(X2, -(PerimetroDeGrava + DiametroDeTroncalDeEntrada)) });
                            Ho1.Layer = SistemaDeRegulacion.Capa.Nombre;
                            SistemaDeRegulacion.EstiloDeColector.Aplicar(Ho1);
                            TroncalSuperior.Add(Ho1);
                            BTR.AppendEntity(Ho1);
                            T.AddNewlyCreatedDBObject(Ho1, true);
                            GuardarGALDANEXPropiedades(Ho1, "ZenviTo", "ZenviToSistemaDeRegulacionHileraTroncalSuperior", Handle);

                            TipoDeDerivacionSuperior = TipoDeTroncal.Horizontal;
                        }
                    }

                    // Stores the handles of all top trunk polylines in creation order as decimal
                    // numbers joined by underscores; handles with values 1050 and 1051 become
                    // "1050_1051".
                    GALDANEXPropiedades["TroncalSuperior"] = string.Join("_", TroncalSuperior.Select(T => Convert.ToString(T.Handle.Value)));


                    // The cap is created at the origin and positioned after its scale is set; the
                    // GALDANEXTapa block definition must already exist in the block table for this
                    // lookup.
                    TapaSuperior = new BlockReference(Point3d.Origin, BT["GALDANEXTapa"]);
                    TapaSuperior.Layer = SistemaDeRegulacion.Capa.Nombre;
                    SistemaDeRegulacion.EstiloDeTapas.Aplicar(TapaSuperior);
                    // The cap block is scaled to half the chamber width across and one cap length
                    // down. This assumes the GALDANEXTapa block is drawn in unit size.
                    TapaSuperior.ScaleFactors = new Scale3d(AnchoDeCamara / 2, LongitudDeTapa, 1);
                    // This insertion point is also where the first chamber goes, since Position is
                    // read back from it below.
                    TapaSuperior.Position = new Point3d(X0, YTopeHilera, 0);
                    BTR.AppendEntity(TapaSuperior);
                    T.AddNewlyCreatedDBObject(TapaSuperior, true);
                    GuardarGALDANEXPropiedades(TapaSuperior, "ZenviTo", "ZenviToSistemaDeRegulacionHileraTapaSuperior", Handle);
                    GALDANEXPropiedades["TapaSuperior"] = Convert.ToString(TapaSuperior.Handle.Value);

                    Point3d Position = TapaSuperior.Position;

                    // Chambers stack downward from the top cap point, each LongitudDeCamara below
                    // the last. With YTopeHilera -3.5 and LongitudDeCamara 2, three chambers sit
                    // at -3.5, -5.5 and -7.5, and Position ends at -9.5. With NoDeCamaras 0
                    // nothing is drawn and the bottom cap lands on the top cap's point.
                    for (int i = 0; i < NoDeCamaras; i++)
                    {
                        // The point passed here is replaced by Position a few lines down, so only
                        // Position decides where the chamber goes.
                        BlockReference Camara = new BlockReference(new Point3d(X0, -PerimetroDeGrava, 0), BT["GALDANEXCamara"]);
                        Camara.Layer = SistemaDeRegulacion.Capa.Nombre;
                        SistemaDeRegulacion.EstiloDeCamaras.Aplicar(Camara);
                        Camara.ScaleFactors = new Scale3d(SistemaDeRegulacion.AnchoDeCamara, LongitudDeCamara, 1);
                        Camara.Position = Position;
                        Camaras.Add(Camara);
                        BTR.AppendEntity(Camara);
                        T.AddNewlyCreatedDBObject(Camara, true);
                        GuardarGALDANEXPropiedades(Camara, "ZenviTo", "ZenviToSistemaDeRegulacionHileraCamara", Handle);
                        // Steps down by the Y scale just applied, which equals LongitudDeCamara.
                        Position = new Point3d(Camara.Position.X, Camara.Position.Y - Camara.ScaleFactors.Y, 0);
                    }

                    // Same underscore-joined decimal handle format as TroncalSuperior, listing
                    // chambers from top to bottom.
                    GALDANEXPropiedades["Camaras"] = string.Join("_", Camaras.Select(H => Convert.ToString(H.Handle.Value)));

                    TapaInferior = new BlockReference(Point3d.Origin, BT["GALDANEXTapa"]);
                    	
                    TapaInferior.Layer = SistemaDeRegulacion.Capa.Nombre;
                    SistemaDeRegulacion.EstiloDeTapas.Aplicar(TapaInferior);
                    TapaInferior.ScaleFactors = new Scale3d(SistemaDeRegulacion.AnchoDeCamara / 2, LongitudDeTapa, 1);
                    // Half a turn about the insertion point makes the bottom cap's geometry point
                    // the opposite way from the top cap's.
                    TapaInferior.Rotation += Math.PI;
                    // Position now holds the lower end of the last chamber, or the top cap point
                    // when there are no chambers.
                    TapaInferior.Position = Position;
                    BTR.AppendEntity(TapaInferior);
                    T.AddNewlyCreatedDBObject(TapaInferior, true);
                    GuardarGALDANEXPropiedades(TapaInferior, "ZenviTo", "ZenviToSistemaDeRegulacionHileraTapaInferior", Handle);
                    GALDANEXPropiedades["TapaInferior"] = Convert.ToString(TapaInferior.Handle.Value);

                    if (UltimaHilera)
                    {
                        DerivacionInferior = true ;
                        // From here on RPI is the outlet well radius; LongitudTotal was already
                        // computed with the inlet radius.
                        RPI = SistemaDeRegulacion.RADIO_DE_POZO_DE_SALIDA_EXTERIOR;
                        double XDerivacionizq = X0 - RadioDeDerivacionDeSalida;
                        double XDerivacionder = X0 + RadioDeDerivacionDeSalida;
                        // One cap length below the last chamber's end; the outlet branches start
                        // 0.001 above it. With Position -9.5 and LongitudDeTapa 0.5 this is -10.0,
                        // so the branches start at -9.999.
                        double YDerivacionInferior = Position.Y - LongitudDeTapa;

                        Polyline Derivacionizq = new Polyline();
                        Derivacionizq.AddVertexRange
                        (
                            new[]
                            {
                            new Point2d(XDerivacionizq, YDerivacionInferior + .001),
                            new Point2d(XDerivacionizq, TapaInferior.Position.Y - LongitudDeTapa - DISTANCIA_DE_TAPA_A_POZO - RPI)

                            }
                        );
                        Derivacionizq.Layer = SistemaDeRegulacion.Capa.Nombre;
                        SistemaDeRegulacion.EstiloDeColector.Aplicar(Derivacionizq);
                        TroncalInferior.Add(Derivacionizq);
                        BTR.AppendEntity(Derivacionizq);
                        T.AddNewlyCreatedDBObject(Derivacionizq, true);
                        GuardarGALDANEXPropiedades(Derivacionizq, "ZenviTo", "ZenviToSistemaDeRegulacionHileraTroncalInferior", Handle);

                        Polyline Derivacionder = new Polyline();
                        Derivacionder.AddVertexRange                        
                        (
                            new[]
                            {
                            new Point2d(XDerivacionder, YDerivacionInferior + .001),
                            new Point2d(XDerivacionder, TapaInferior.Position.Y - LongitudDeTapa - DISTANCIA_DE_TAPA_A_POZO - RPI)

                            }
                        );
                        Derivacionder.Layer = SistemaDeRegulacion.Capa.Nombre;
                        SistemaDeRegulacion.EstiloDeColector.Aplicar(Derivacionder);
                        TroncalInferior.Add(Derivacionder);
                        BTR.AppendEntity(Derivacionder);
                        T.AddNewlyCreatedDBObject(Derivacionder, true);
                        GuardarGALDANEXPropiedades(Derivacionder, "ZenviTo", "ZenviToSistemaDeRegulacionHileraTroncalInferior", Handle);

                        // Outlet well centre, a cap-to-well gap plus its own radius below
                        // YDerivacionInferior; it equals the y where both outlet branches end,
                        // because TapaInferior.Position is Position. With gap 0.5 and outlet
                        // radius 1: -10.0 - 0.5 - 1 = -11.5.
                        double YPozoInferior = YDerivacionInferior - DISTANCIA_DE_TAPA_A_POZO - RPI;
                        PozoTroncalInferior = PozoInferior = SistemaDeRegulacion.CrearPozo(this, new Point3d(X0, YPozoInferior, 0), false);

                        TipoDeDerivacionInferior = TipoDeTroncal.Vertical;
                    }

                    // Written for every row; for rows other than the last nothing is added to
                    // TroncalInferior here.
                    GALDANEXPropiedades["TroncalInferior"] = string.Join("_", TroncalInferior.Select(T => Convert.ToString(T.Handle.Value)));


                    // Reopens the outline committed in the first transaction, since the earlier
                    // reference belongs to a finished transaction and must be fetched again to be
                    // written.
                    Polyline = T.GetObject(Polyline.ObjectId, OpenMode.ForWrite) as Polyline;
                    // Rectangle over the strip from y 0 down to -LongitudTotal; with the example
                    // values its bottom edge is at -11, one PerimetroDeGrava below the bottom cap
                    // end at -10.
                    Polyline.AddVertexRange                         //Medidas area
                    (
                        new[]
                        {
                            new Point2d(X1, 0),
                            new Point2d(X2, 0),
                            new Point2d(X2, -LongitudTotal),
                            new Point2d(X1, -LongitudTotal)
                        }
                    );
                    Polyline.Closed = true;
                    Polyline.Layer = SistemaDeRegulacion.Capa.Nombre;
                    SistemaDeRegulacion.EstiloDeArea.Aplicar(Polyline);


                    // Nothing drawn in this block is kept until this commit; on a caught AutoCAD
                    // exception the using disposes the transaction uncommitted and the drawing is
                    // rolled back, while TroncalSuperior, Camaras and the other fields still hold
                    // the objects created before the failure.
                    T.Commit();
                }
                catch (Autodesk.AutoCAD.Runtime.Exception ex)
                {
                    GALDANEX.WebService.SendException(System.Reflection.Assembly.GetExecutingAssembly(), ex, this);
                }
                finally { Documento.Database.DisableUndoRecording(false); }

                // Runs after undo recording is restored and outside any transaction. The list's
                // Handle is stored before the list is filled, because the assignment inside
                // Convert.ToString sets Espacios first.
                GALDANEXPropiedades["Espacios"] = Convert.ToString((Espacios = new GALDANEXLista<int>(Documento, "")).Handle);
                // One entry per chamber, each starting at 1; with NoDeCamaras 0 the list stays
                // empty.
                Espacios.AddRange(Enumerable.Repeat(1, NoDeCamaras));
            }
        }
    }
}
