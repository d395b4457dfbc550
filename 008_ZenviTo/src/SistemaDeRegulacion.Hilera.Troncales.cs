/*
 * Manages the pipe outlines ("troncales") that join each row ("Hilera") of a regulation system to
 * the wells above and below it, drawn as AutoCAD polylines in model space.
 * ActualizarTroncalInferior works out the pipe shape for the lower side from the row's own well,
 * its trunk well and the neighbouring rows reached through Anterior and Siguiente, then draws it
 * or erases it. Lineal, EsLinealSuperiorCon and EsLinealInferiorCon decide whether two rows' caps
 * lie on one straight line. ColocarPozoSuperior and ColocarPozoInferior attach a well and move it
 * beside a cap. PonerTroncalSuperior and QuitarTroncalSuperior redraw or clear the upper pipe and
 * keep the row's outline polyline, TipoDeDerivacionSuperior and the "TroncalSuperior" property in
 * step with it.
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
            /// Re-evaluates the lower pipe from the current state of this row and its immediate and
            /// chained neighbours, so it should run after wells are attached or neighbours change.
            /// Every branch ends in exactly one call to PonerTroncalInferior or
            /// QuitarTroncalInferior.
            /// </summary>
            internal void ActualizarTroncalInferior()
            {
                // This row owns the well, so the well is first re-centred under the cap, and then
                // the shape depends only on which adjacent collinear rows are fed from the same
                // well.
                if (TienePozoInferior)
                {
                    // The well centre is placed a cap length, the fixed gap and one well radius
                    // below the cap position, so its rim sits DISTANCIA_DE_TAPA_A_POZO from the
                    // cap end. Z is always 0.
                    PozoInferior.Mover(new Point3d(
                        TapaInferior.Position.X,
                        TapaInferior.Position.Y - LongitudDeTapa - DISTANCIA_DE_TAPA_A_POZO - PozoInferior.Radio,
                        new double()));
                    // A counts only the immediate neighbour, not rows further along, and requires
                    // the neighbour's lower cap to be collinear with this one.
                    bool A = Anterior != null && EsLinealInferiorCon(Anterior) && Anterior.TienePozoTroncalInferior && Anterior.PozoTroncalInferior == PozoInferior;
                    bool B = Siguiente != null && EsLinealInferiorCon(Siguiente) && Siguiente.TienePozoTroncalInferior && Siguiente.PozoTroncalInferior == PozoInferior;
                    // Both sides give a tee, one side bends the pipe toward that side, and no side
                    // gives a straight vertical drop into the well. For example, with only
                    // Siguiente sharing the well, B alone is true and the result is ALaDerecha.
                    if (A && B)
                        PonerTroncalInferior(TipoDeTroncal.EnTee);
                    else if (A)
                        PonerTroncalInferior(TipoDeTroncal.ALaIzquierda);
                    else if (B)
                        PonerTroncalInferior(TipoDeTroncal.ALaDerecha);
                    else
                        PonerTroncalInferior(TipoDeTroncal.Vertical);
                }
                else if (TienePozoTroncalInferior)
                {
                    // This row shares a trunk well it does not own, so the owner is searched for
                    // along the chain of collinear rows on each side.
                    Hilera HileraIzquierda;
                    // The walk passes over rows that share this trunk well without owning a well.
                    // It stops at the first row that is null, not collinear with this row, not on
                    // the same trunk well, or owns a lower well, and the stopping row is left in
                    // HileraIzquierda.
                    for (HileraIzquierda = Anterior; HileraIzquierda != null && EsLinealInferiorCon(HileraIzquierda) && HileraIzquierda.TienePozoTroncalInferior && HileraIzquierda.PozoTroncalInferior == PozoTroncalInferior && HileraIzquierda.PozoInferior == null; HileraIzquierda = HileraIzquierda.Anterior) { }
                    // A1 is true only when the walk stopped at the row whose own well is this
                    // trunk well, meaning the owner lies to the left through an unbroken chain.
                    bool A1 = HileraIzquierda != null && HileraIzquierda.TienePozoInferior && HileraIzquierda.PozoInferior == PozoTroncalInferior;
                    Hilera HileraDerecha;
                    // Mirror of the left walk, following Siguiente to the right.
                    for (HileraDerecha = Siguiente; HileraDerecha != null && EsLinealInferiorCon(HileraDerecha) && HileraDerecha.TienePozoTroncalInferior && HileraDerecha.PozoTroncalInferior == PozoTroncalInferior && HileraDerecha.PozoInferior == null; HileraDerecha = HileraDerecha.Siguiente) { }
                    bool B1 = HileraDerecha != null && HileraDerecha.TienePozoInferior && HileraDerecha.PozoInferior == PozoTroncalInferior;
                    // The left owner is tested first, so when owners are found on both sides the
                    // left one decides the shape.
                    if (A1)
                    {
                        // B2 asks whether the pipe must continue past this row to the right, so
                        // that this row sits in the middle of the run rather than at its end.
                        bool B2 = Siguiente != null && EsLinealInferiorCon(Siguiente) && Siguiente.TienePozoTroncalInferior && Siguiente.PozoTroncalInferior == PozoTroncalInferior;
                        if (B2)
                        {
                            // In mid-run a row with its own derivation gets a tee, and one without
                            // gets a plain horizontal pass-through.
                            if (DerivacionInferior)
                                PonerTroncalInferior(TipoDeTroncal.EnTee);
                            else
                                PonerTroncalInferior(TipoDeTroncal.Horizontal);
                        }
                        else
                        {
                            // At the right end of a run fed from the left, the pipe only turns
                            // down into this row if it has a derivation; otherwise nothing is
                            // drawn here.
                            if (DerivacionInferior)
                                PonerTroncalInferior(TipoDeTroncal.ALaIzquierda);
                            else
                                QuitarTroncalInferior();
                        }
                    }
                    else if (B1)
                    {
                        // Mirror of B2: A2 asks whether the run continues to the left of this row
                        // when the owner lies to the right.
                        bool A2 = Anterior != null && EsLinealInferiorCon(Anterior) && Anterior.TienePozoTroncalInferior && Anterior.PozoTroncalInferior == PozoTroncalInferior;
                        if (A2)
                        {
                            if (DerivacionInferior)
                                PonerTroncalInferior(TipoDeTroncal.EnTee);
                            else
                                PonerTroncalInferior(TipoDeTroncal.Horizontal);
                        }
                        else
                        {
                            // At the left end of a run fed from the right, a derivation bends the
                            // pipe to the right; otherwise the pipe is removed.
                            if (DerivacionInferior)
                                PonerTroncalInferior(TipoDeTroncal.ALaDerecha);
                            else
                                QuitarTroncalInferior();
                        }
                    }
                    else
                    {
                        // No owner is reachable through an unbroken collinear chain on either
                        // side, so this row gets no lower pipe.
                        QuitarTroncalInferior();
                    }
                }
                else
                {
                    // The row has neither its own lower well nor a shared trunk well.
                    QuitarTroncalInferior();
                }
            }
            /// <summary>
            /// Angles are in degrees. The result is true when they differ by a multiple of 180, so
            /// that the two directions are parallel or opposite.
            /// </summary>
            internal bool Lineal(double A1, double A2)
            {
                // The absolute difference is cast to float before the modulo, so the tests below
                // compare float values.
                float Echo = (float)Math.Abs(A1 - A2) % 360;
                // Differences above 180 are folded into the range 0 to 180. For example, 10 and
                // 350 give 340, which folds to 20 and returns false, while 90 and 270 give 180 and
                // return true.
                if (Echo > 180) Echo = 360 - Echo;
                // Only an exact 0 or 180 counts. No tolerance is applied, so 179.9 returns false.
                return Echo == 0 || Echo == 180;
            }
            /// <summary>
            /// The cap positions are collinear when the line joining them runs along both caps'
            /// rotations. The Line is a temporary used only for its Angle and is never added to the
            /// database.
            /// </summary>
            internal bool EsLinealSuperiorCon(Hilera Hilera)
            {
                Line Line = new Line(TapaSuperior.Position, Hilera.TapaSuperior.Position);
                // Line.Angle is in radians and is converted to degrees so it can be compared with
                // each cap's Rotation through Lineal.
                return Lineal(Line.Angle.ToDegrees(), TapaSuperior.Rotation.ToDegrees()) && Lineal(Line.Angle.ToDegrees(), Hilera.TapaSuperior.Rotation.ToDegrees());
            }
            /// <summary>
            /// Same test as EsLinealSuperiorCon, applied to the lower caps, and used by
            /// ActualizarTroncalInferior for neighbour matching.
            /// </summary>
            internal bool EsLinealInferiorCon(Hilera Hilera)
            {
                Line Line = new Line(TapaInferior.Position, Hilera.TapaInferior.Position);
                return Lineal(Line.Angle.ToDegrees(), TapaInferior.Rotation.ToDegrees()) && Lineal(Line.Angle.ToDegrees(), Hilera.TapaInferior.Rotation.ToDegrees());
            }
            /// <summary>
            /// Makes this row the owner of the upper well and moves the well into place. It draws
            /// no pipe.
            /// </summary>
            internal void ColocarPozoSuperior(Pozo Pozo)
            {
                // The back-reference from the well to this row is set before the row's own fields.
                Pozo.Hilera = this;
                DerivacionSuperior = true;
                PozoSuperior = Pozo;
                // The owned well is also recorded as the trunk well, which is the equality
                // ActualizarTroncalInferior's owner search relies on for the lower side.
                PozoTroncalSuperior = Pozo;
                // Mirrors the lower placement upward: the centre sits a cap length, the gap and
                // one radius above the cap position, with Z at 0.
                Pozo.Mover(new Point3d(
                    TapaSuperior.Position.X,
                    TapaSuperior.Position.Y + LongitudDeTapa + DISTANCIA_DE_TAPA_A_POZO + Pozo.Radio,
                    new double()));
            }
            /// <summary>
            /// Lower counterpart of ColocarPozoSuperior. The well's centre goes below the cap, at
            /// the same Y that ActualizarTroncalInferior recomputes.
            /// </summary>
            internal void ColocarPozoInferior(Pozo Pozo)
            {
                Pozo.Hilera = this;
                DerivacionInferior = true;
                PozoInferior = Pozo;
                PozoTroncalInferior = Pozo;
                Pozo.Mover(new Point3d(
                    TapaInferior.Position.X,
                    TapaInferior.Position.Y - LongitudDeTapa - DISTANCIA_DE_TAPA_A_POZO - Pozo.Radio,
                    new double()));
            }

            /// <summary>
            /// Rebuilds the upper pipe for the given shape. It erases the previously drawn pieces,
            /// raises the row outline to clear the pipe, and draws new walls, all inside one
            /// transaction with undo recording and erase protection switched off.
            /// </summary>
            internal void PonerTroncalSuperior(TipoDeTroncal Tipo)
            {
                Documento.Database.DisableUndoRecording(true);
                Documento.EraseProtection.Disable();
                try
                {
                    // Inlet or outlet sizes are chosen by whether the trunk well is the system's
                    // inlet well. Any other well is treated as the outlet.
                    double RCPH = PozoTroncalSuperior == SistemaDeRegulacion.PozoDeEntrada ? RadioDeTroncalDeEntrada : RadioDeTroncalDeSalida;
                    double RPR = PozoTroncalSuperior == SistemaDeRegulacion.PozoDeEntrada ? SistemaDeRegulacion.PozoDeEntrada.Radio : SistemaDeRegulacion.PozoDeSalida.Radio;
                    // PY is the new top edge of the row outline: cap end, gap, well radius, trunk
                    // radius and gravel margin stacked upward. The upper pipe wall lies at PY -
                    // PerimetroDeGrava, and the lower wall one trunk diameter below that.
                    double PY = TapaSuperior.Position.Y + LongitudDeTapa + DISTANCIA_DE_TAPA_A_POZO + RPR + RCPH + PerimetroDeGrava;
                    // PX and UX are the X values of vertices 0 and 1 of the row outline, and they
                    // bound the horizontal pipe runs.
                    double PX = Polyline.GetPoint2dAt(0).X, UX = Polyline.GetPoint2dAt(1).X;
                    double RCPV = PozoTroncalSuperior == SistemaDeRegulacion.PozoDeEntrada ? RadioDeDerivacionDeEntrada : RadioDeDerivacionDeSalida;
                    double DCPH = PozoTroncalSuperior == SistemaDeRegulacion.PozoDeEntrada ? DiametroDeTroncalDeEntrada : DiametroDeTroncalDeSalida;
                    // PXV and UXV are the two vertical branch walls, one derivation radius either
                    // side of the cap centre.
                    double PXV = TapaSuperior.Position.X - RCPV, UXV = TapaSuperior.Position.X + RCPV;
                    using (Transaction Transaction = Documento.Database.TransactionManager.StartTransaction())
                    {
                        var BlockTable = Transaction.GetObject(Documento.Database.BlockTableId, OpenMode.ForRead) as BlockTable;
                        BlockTableRecord BlockTableRecord = Transaction.GetObject(BlockTable[BlockTableRecord.ModelSpace], OpenMode.ForWrite) as BlockTableRecord;
                        // Previous pipe pieces are erased before new ones are drawn, so repeated
                        // calls never stack duplicates.
                        TroncalSuperior.ForEach(T => Transaction.GetObject(T.ObjectId, OpenMode.ForWrite).Erase(true));
                        TroncalSuperior.Clear();
                        // The outline is reopened for write inside this transaction before its
                        // first two vertices are lifted to PY. Only their Y values change.
                        Polyline = Transaction.GetObject(Polyline.ObjectId, OpenMode.ForWrite) as Polyline;
                        Polyline.SetPointAt(0, new Point2d(Polyline.GetPoint2dAt(0).X, PY));
                        Polyline.SetPointAt(1, new Point2d(Polyline.GetPoint2dAt(1).X, PY));
                        // The type is stored before drawing, so it is already set even if an
                        // exception interrupts the drawing.
                        TipoDeDerivacionSuperior = Tipo;
                        switch (Tipo)
                        {
                            // In the tee, the upper wall runs unbroken from PX to UX. The lower
                            // wall is split at the branch, and each half turns down into a
                            // vertical branch wall, forming two L shapes.
                            case TipoDeTroncal.EnTee:
                                {
                                    var Polyline1 = new Polyline();
                                    // This is the unbroken upper trunk wall.
                                    Polyline1.AddVertexRange(new Point2d[] { new Point2d(PX, PY - PerimetroDeGrava), new Point2d(UX, PY - PerimetroDeGrava) });
                                    Polyline1.Layer = SistemaDeRegulacion.Capa.Nombre;
                                    SistemaDeRegulacion.EstiloDeColector.Aplicar(Polyline1);
                                    TroncalSuperior.Add(Polyline1);
                                    BlockTableRecord.AppendEntity(Polyline1);
                                    Transaction.AddNewlyCreatedDBObject(Polyline1, true);
                                    GuardarGALDANEXPropiedades(Polyline1, "ZenviTo", "ZenviToSistemaDeRegulacionHileraTroncalSuperior", Handle);
                                    var Polyline2 = new Polyline();
                                    // The left L starts 0.001 below the cap end, rises along PXV
                                    // to the lower trunk wall, and runs left to PX. The right L at
                                    // 172 mirrors it toward UX.
                                    Polyline2.AddVertexRange(new List<Point2d>() { new Point2d(PXV, TapaSuperior.Position.Y + LongitudDeTapa - 0.001), new Point2d(PXV, PY - (PerimetroDeGrava + DCPH)), new Point2d(PX, PY - (PerimetroDeGrava + DCPH)) });
                                    Polyline2.Layer = SistemaDeRegulacion.Capa.Nombre;
                                    SistemaDeRegulacion.EstiloDeColector.Aplicar(Polyline2);
                                    TroncalSuperior.Add(Polyline2);
                                    BlockTableRecord.AppendEntity(Polyline2);
                                    Transaction.AddNewlyCreatedDBObject(Polyline2, true);
                                    GuardarGALDANEXPropiedades(Polyline2, "ZenviTo", "ZenviToSistemaDeRegulacionHileraTroncalSuperior", Handle);
                                    var Polyline3 = new Polyline();
                                    Polyline3.AddVertexRange(new List<Point2d>() { new Point2d(UXV, TapaSuperior.Position.Y + LongitudDeTapa - 0.001), new Point2d(UXV, PY - (PerimetroDeGrava + DCPH)), new Point2d(UX, PY - (PerimetroDeGrava + DCPH)) });
                                    Polyline3.Layer = SistemaDeRegulacion.Capa.Nombre;
                                    SistemaDeRegulacion.EstiloDeColector.Aplicar(Polyline3);
                                    TroncalSuperior.Add(Polyline3);
                                    BlockTableRecord.AppendEntity(Polyline3);
                                    Transaction.AddNewlyCreatedDBObject(Polyline3, true);
                                    GuardarGALDANEXPropiedades(Polyline3, "ZenviTo", "ZenviToSistemaDeRegulacionHileraTroncalSuperior", Handle);
                                }
                                break;
                            // The pipe bends left: the left branch wall meets the lower trunk wall
                            // and the right branch wall meets the upper wall, and both run left to
                            // PX.
                            case TipoDeTroncal.ALaIzquierda:
                                {
                                    var Polyline1 = new Polyline();
                                    Polyline1.AddVertexRange(new Point2d[] { new Point2d(PXV, TapaSuperior.Position.Y + LongitudDeTapa - 0.001), new Point2d(PXV, PY - (PerimetroDeGrava + DCPH)), new Point2d(PX, PY - (PerimetroDeGrava + DCPH)) });
                                    Polyline1.Layer = SistemaDeRegulacion.Capa.Nombre;
                                    SistemaDeRegulacion.EstiloDeColector.Aplicar(Polyline1);
                                    TroncalSuperior.Add(Polyline1);
                                    BlockTableRecord.AppendEntity(Polyline1);
                                    Transaction.AddNewlyCreatedDBObject(Polyline1, true);
                                    GuardarGALDANEXPropiedades(Polyline1, "ZenviTo", "ZenviToSistemaDeRegulacionHileraTroncalSuperior", Handle);
                                    var Polyline2 = new Polyline();
                                    Polyline2.AddVertexRange(new Point2d[] { new Point2d(UXV, TapaSuperior.Position.Y + LongitudDeTapa - 0.001), new Point2d(UXV, PY - PerimetroDeGrava), new Point2d(PX, PY - PerimetroDeGrava) });
                                    Polyline2.Layer = SistemaDeRegulacion.Capa.Nombre;
                                    SistemaDeRegulacion.EstiloDeColector.Aplicar(Polyline2);
                                    TroncalSuperior.Add(Polyline2);
                                    BlockTableRecord.AppendEntity(Polyline2);
                                    Transaction.AddNewlyCreatedDBObject(Polyline2, true);
                                    GuardarGALDANEXPropiedades(Polyline2, "ZenviTo", "ZenviToSistemaDeRegulacionHileraTroncalSuperior", Handle);
                                }
                                break;
                            // Mirror of ALaIzquierda: the left branch wall meets the upper wall,
                            // the right one meets the lower wall, and both run right to UX.
                            case TipoDeTroncal.ALaDerecha:
                                {
                                    var Polyline1 = new Polyline();
                                    Polyline1.AddVertexRange(new Point2d[] { new Point2d(PXV, TapaSuperior.Position.Y + LongitudDeTapa - 0.001), new Point2d(PXV, PY - PerimetroDeGrava), new Point2d(UX, PY - PerimetroDeGrava) });
                                    Polyline1.Layer = SistemaDeRegulacion.Capa.Nombre;
                                    SistemaDeRegulacion.EstiloDeColector.Aplicar(Polyline1);
                                    TroncalSuperior.Add(Polyline1);
                                    BlockTableRecord.AppendEntity(Polyline1);
                                    Transaction.AddNewlyCreatedDBObject(Polyline1, true);
                                    GuardarGALDANEXPropiedades(Polyline1, "ZenviTo", "ZenviToSistemaDeRegulacionHileraTroncalSuperior", Handle);
                                    var Polyline2 = new Polyline();
                                    Polyline2.AddVertexRange(new Point2d[] { new Point2d(UXV, TapaSuperior.Position.Y + LongitudDeTapa - 0.001), new Point2d(UXV, PY - (PerimetroDeGrava + DCPH)), new Point2d(UX, PY - (PerimetroDeGrava + DCPH)) });
                                    Polyline2.Layer = SistemaDeRegulacion.Capa.Nombre;
                                    SistemaDeRegulacion.EstiloDeColector.Aplicar(Polyline2);
                                    TroncalSuperior.Add(Polyline2);
                                    BlockTableRecord.AppendEntity(Polyline2);
                                    Transaction.AddNewlyCreatedDBObject(Polyline2, true);
                                    GuardarGALDANEXPropiedades(Polyline2, "ZenviTo", "ZenviToSistemaDeRegulacionHileraTroncalSuperior", Handle);
                                }
                                break;
                            // A straight pass-through with two parallel walls from PX to UX and no
                            // branch.
                            case TipoDeTroncal.Horizontal:
                                {
                                    var Polyline1 = new Polyline();
                                    Polyline1.AddVertexRange(new Point2d[] { new Point2d(PX, PY - PerimetroDeGrava), new Point2d(UX, PY - PerimetroDeGrava) });
                                    Polyline1.Layer = SistemaDeRegulacion.Capa.Nombre;
                                    SistemaDeRegulacion.EstiloDeColector.Aplicar(Polyline1);
                                    TroncalSuperior.Add(Polyline1);
                                    BlockTableRecord.AppendEntity(Polyline1);
                                    Transaction.AddNewlyCreatedDBObject(Polyline1, true);
                                    GuardarGALDANEXPropiedades(Polyline1, "ZenviTo", "ZenviToSistemaDeRegulacionHileraTroncalSuperior", Handle);
                                    var Polyline2 = new Polyline();
                                    Polyline2.AddVertexRange(new Point2d[] { new Point2d(PX, PY - (PerimetroDeGrava + DCPH)), new Point2d(UX, PY - (PerimetroDeGrava + DCPH)) });
                                    Polyline2.Layer = SistemaDeRegulacion.Capa.Nombre;
                                    SistemaDeRegulacion.EstiloDeColector.Aplicar(Polyline2);
                                    TroncalSuperior.Add(Polyline2);
                                    BlockTableRecord.AppendEntity(Polyline2);
                                    Transaction.AddNewlyCreatedDBObject(Polyline2, true);
                                    GuardarGALDANEXPropiedades(Polyline2, "ZenviTo", "ZenviToSistemaDeRegulacionHileraTroncalSuperior", Handle);
                                }
                                break;
                            // With no horizontal run, the outline is lowered to one gravel margin
                            // above the cap end, overriding the PY set at 148.
                            case TipoDeTroncal.Vertical:
                                // PY is reused here as the cap-end Y, so the walls at 246 and 254
                                // end at cap end plus gap plus well radius, which is the well
                                // centre Y used by ColocarPozoSuperior.
                                PY = TapaSuperior.Position.Y + LongitudDeTapa;
                                Polyline.SetPointAt(0, new Point2d(Polyline.GetPoint2dAt(0).X, PY + PerimetroDeGrava));
                                Polyline.SetPointAt(1, new Point2d(Polyline.GetPoint2dAt(1).X, PY + PerimetroDeGrava));
                                var Polyline4 = new Polyline();
                                Polyline4.AddVertexRange(new Point2d[] { new Point2d(PXV, TapaSuperior.Position.Y + LongitudDeTapa - 0.001), new Point2d(PXV, PY + DISTANCIA_DE_TAPA_A_POZO + RPR) });
                                Polyline4.Layer = SistemaDeRegulacion.Capa.Nombre;
                                SistemaDeRegulacion.EstiloDeColector.Aplicar(Polyline4);
                                TroncalSuperior.Add(Polyline4);
                                BlockTableRecord.AppendEntity(Polyline4);
                                Transaction.AddNewlyCreatedDBObject(Polyline4, true);
                                GuardarGALDANEXPropiedades(Polyline4, "ZenviTo", "ZenviToSistemaDeRegulacionHileraTroncalSuperior", Handle);
                                var Polyline5 = new Polyline();
                                Polyline5.AddVertexRange(new Point2d[] { new Point2d(UXV, TapaSuperior.Position.Y + LongitudDeTapa - 0.001), new Point2d(UXV, PY + DISTANCIA_DE_TAPA_A_POZO + RPR) });
                                Polyline5.Layer = SistemaDeRegulacion.Capa.Nombre;
                                SistemaDeRegulacion.EstiloDeColector.Aplicar(Polyline5);
                                TroncalSuperior.Add(Polyline5);
                                BlockTableRecord.AppendEntity(Polyline5);
                                Transaction.AddNewlyCreatedDBObject(Polyline5, true);
                                GuardarGALDANEXPropiedades(Polyline5, "ZenviTo", "ZenviToSistemaDeRegulacionHileraTroncalSuperior", Handle);
                                break;
                        }
                        // Commit makes the erasures, the outline change and the new polylines
                        // permanent together. Without it, disposing the transaction discards all
                        // of them.
                        Transaction.Commit();
                    }
                }
                catch (Autodesk.AutoCAD.Runtime.Exception _Exception)
                {
                    // Only AutoCAD runtime exceptions are caught and reported. Any other exception
                    // propagates after the finally block runs.
                    GALDANEX.WebService.SendException(Assembly.GetExecutingAssembly(), _Exception, this);
                }
                finally
                {
                    // Undo recording and erase protection are restored whether or not drawing
                    // succeeded.
                    Documento.Database.DisableUndoRecording(false);
                    Documento.EraseProtection.Enable();
                }
                // The handles of the drawn pieces are stored as decimal numbers joined by "_", for
                // example "418_419" for two entities. This runs even after a caught exception.
                GALDANEXPropiedades["TroncalSuperior"] = string.Join("_", TroncalSuperior.Select(T => Convert.ToString(T.Handle.Value)));
            }
            /// <summary>
            /// Clears the upper pipe and returns this row so calls can be chained.
            /// </summary>
            internal Hilera QuitarTroncalSuperior()
            {
                Documento.Database.DisableUndoRecording(true);
                Documento.EraseProtection.Disable();
                try
                {
                    using (Transaction Transaction = Documento.Database.TransactionManager.StartTransaction())
                    {
                        var BlockTable = Transaction.GetObject(Documento.Database.BlockTableId, OpenMode.ForRead) as BlockTable;
                        BlockTableRecord BlockTableRecord = Transaction.GetObject(BlockTable[BlockTableRecord.ModelSpace], OpenMode.ForWrite) as BlockTableRecord;
                        // The derivation flag and trunk well are cleared, but PozoSuperior stays
                        // set. These field changes happen before the erase, so they persist even
                        // if a later step throws.
                        DerivacionSuperior = false;
                        PozoTroncalSuperior = null;
                        TroncalSuperior.ForEach(T => Transaction.GetObject(T.ObjectId, OpenMode.ForWrite).Erase(true));
                        TroncalSuperior.Clear();
                        Polyline = Transaction.GetObject(Polyline.ObjectId, OpenMode.ForWrite) as Polyline;
                        // The outline top returns to one gravel margin above the cap end, the same
                        // height the Vertical shape uses.
                        Polyline.SetPointAt(0, new Point2d(Polyline.GetPoint2dAt(0).X, TapaSuperior.Position.Y + LongitudDeTapa + PerimetroDeGrava));
                        Polyline.SetPointAt(1, new Point2d(Polyline.GetPoint2dAt(1).X, TapaSuperior.Position.Y + LongitudDeTapa + PerimetroDeGrava));
                        Transaction.Commit();
                    }
                }
                catch (Autodesk.AutoCAD.Runtime.Exception _Exception)
                {
                    GALDANEX.WebService.SendException(Assembly.GetExecutingAssembly(), _Exception, this);
                }
                finally
                {
                    Documento.Database.DisableUndoRecording(false);
                    Documento.EraseProtection.Enable();
                }
                // The type and the stored handle list are reset after the finally block, so they
                // are cleared even when an AutoCAD exception was caught.
                TipoDeDerivacionSuperior = TipoDeTroncal.Ninguna;
                GALDANEXPropiedades["TroncalSuperior"] = string.Empty;
                return this;
            }
        }
    }
}
