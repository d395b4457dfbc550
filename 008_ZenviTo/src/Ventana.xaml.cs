/*
 * Maintains the AutoCAD entities of one row (Hilera) of a regulation system: its outline Polyline,
 * upper and lower covers, chambers and the trunk pieces drawn under the lower cover.
 * PonerTroncalInferior and QuitarTroncalInferior move the outline's bottom vertices and redraw or
 * remove the pieces in TroncalInferior. Borrar erases the row, Inhabilitar and Habilitar switch
 * flags, and RecuperarTrocalSuperior rebuilds a piece list from stored handles. Each drawing
 * method turns off undo recording and erase protection, works in one transaction, reports AutoCAD
 * exceptions through SendException and restores both settings in finally. Piece lists are kept in
 * GALDANEXPropiedades as handle values joined by underscores so they can be reloaded.
 */
namespace ZenviTo
{
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using Autodesk.AutoCAD.DatabaseServices;
  using Autodesk.AutoCAD.Geometry;
  using BraroMex;
  using System.Windows;
  using System.Windows.Controls;
  using Autodesk.AutoCAD.Runtime;

  internal partial class SistemaDeRegulacion : GALDANEXObjeto
  {
    internal partial class Hilera : GALDANEXObjeto
    {
      /// <summary>
      /// Rebuilds the lower trunk for the chosen shape. It lowers the bottom two vertices of the
      /// outline Polyline, erases the pieces already in TroncalInferior, draws new pieces in model
      /// space and finally stores their handles under "TroncalInferior". Positions come from
      /// vertices 2 and 3 of Polyline and from TapaInferior, so both must be set and the outline
      /// needs at least four vertices.
      /// </summary>
      internal void PonerTroncalInferior(TipoDeTroncal Tipo)
      {
        // Undo recording and erase protection stay off only for the span of the try; the finally
        // block turns them back on even when an exception escapes.
        Documento.Database.DisableUndoRecording(true);
        Documento.EraseProtection.Disable();
        try
        {
          // Each choice between inlet and outlet values tests PozoTroncalInferior against
          // PozoDeEntrada; any other value, null included, takes the outlet values.
          double DiametroDerivacionHorizontal = PozoTroncalInferior == SistemaDeRegulacion.PozoDeEntrada ? RadioDeTroncalDeEntrada : RadioDeTroncalDeSalida;
          double DiametroPozo = PozoTroncalInferior == SistemaDeRegulacion.PozoDeEntrada ? SistemaDeRegulacion.PozoDeEntrada.Radio : SistemaDeRegulacion.PozoDeSalida.Radio;

          // Bottom level of the trunk band, stacked below the cover. With cover Y 100,
          // LongitudDeTapa 2, DISTANCIA_DE_TAPA_A_POZO 1, DiametroPozo 3,
          // DiametroDerivacionHorizontal 0.5 and PerimetroDeGrava 0.2, Y is 93.3. The lower edge
          // of the trunk is then drawn at 93.5 and its upper edge at 93.5 + DiametroTroncal.
          double Y = TapaInferior.Position.Y - LongitudDeTapa - DISTANCIA_DE_TAPA_A_POZO - DiametroPozo - DiametroDerivacionHorizontal - PerimetroDeGrava;
          // X0 and X1 are read from vertices 3 and 2 before those vertices are moved, and give the
          // horizontal extent of every trunk band.
          double X0 = Polyline.GetPoint2dAt(3).X;
          double X1 = Polyline.GetPoint2dAt(2).X;

          double DiametroDerivacionVertical = PozoTroncalInferior == SistemaDeRegulacion.PozoDeEntrada ? RadioDeDerivacionDeEntrada : RadioDeDerivacionDeSalida;
          double DiametroTroncal = PozoTroncalInferior == SistemaDeRegulacion.PozoDeEntrada ? DiametroDeTroncalDeEntrada : DiametroDeTroncalDeSalida;

          // X2 and X3 bound the branch leaving the lower cover, one DiametroDerivacionVertical on
          // each side of the cover's insertion point, so the branch is twice that value wide.
          double X2 = TapaInferior.Position.X - DiametroDerivacionVertical;
          double X3 = TapaInferior.Position.X + DiametroDerivacionVertical;

          using (Transaction Transaction = Documento.Database.TransactionManager.StartTransaction())
          {
            BlockTable BlockTable = (BlockTable)Transaction.GetObject(Documento.Database.BlockTableId, OpenMode.ForRead);
            BlockTableRecord BlockTableRecord = (BlockTableRecord)Transaction.GetObject(BlockTable[BlockTableRecord.ModelSpace], OpenMode.ForWrite);

            // Old pieces are erased and the list is emptied before anything new is added, so
            // repeated calls replace the trunk instead of stacking copies.
            TroncalInferior.ForEach(T => Transaction.GetObject(T.ObjectId, OpenMode.ForWrite).Erase());
            TroncalInferior.Clear();

            // The field is reassigned to the copy opened for write in this transaction. Vertex 2
            // keeps the X of vertex 1 and vertex 3 keeps the X of vertex 0, so only the bottom
            // level changes.
            Polyline = Transaction.GetObject(Polyline.ObjectId, OpenMode.ForWrite) as Polyline;
            Polyline.SetPointAt(2, new Point2d(Polyline.GetPoint2dAt(1).X, Y));
            Polyline.SetPointAt(3, new Point2d(Polyline.GetPoint2dAt(0).X, Y));

            // The type is recorded before drawing. A value with no case below, such as Ninguna,
            // draws no pieces, but by then the old pieces are erased and the outline is lowered.
            TipoDeDerivacionInferior = Tipo;
            switch (Tipo)
            {
              // Tee: one full-width line at the lower edge, plus two L-shaped lines. These run
              // down from the cover at X2 and X3 and turn outward along the upper edge to X0 and
              // X1, leaving the upper edge open where the branch joins.
              case TipoDeTroncal.EnTee:
                {
                  Polyline Derivacion = new Polyline();
                  Derivacion.AddVertexRange(new Point2d[]{
                    new Point2d(X0, Y + PerimetroDeGrava),
                    new Point2d(X1, Y + PerimetroDeGrava)
                  });
                  Derivacion.Layer = SistemaDeRegulacion.Capa.Nombre;
                  SistemaDeRegulacion.EstiloDeColector.Aplicar(Derivacion);
                  TroncalInferior.Add(Derivacion);
                  BlockTableRecord.AppendEntity(Derivacion);
                  Transaction.AddNewlyCreatedDBObject(Derivacion, true);
                  // Tags the piece with this row's Handle under the given application and key
                  // names.
                  Derivacion.GuardarGALDANEXPropiedades("ZenviTo", "ZenviToSistemaDeRegulacionHileraTroncalInferior", this.Handle);

                  Polyline X2_Y0_X2_Y1 = new Polyline();
                  X2_Y0_X2_Y1.AddVertexRange(new List<Point2d>(){
                    new Point2d(X2, TapaInferior.Position.Y - LongitudDeTapa + 0.001),
                    new Point2d(X2, Y + PerimetroDeGrava + DiametroTroncal),
                    new Point2d(X0, Y + PerimetroDeGrava + DiametroTroncal)
                  });
                  X2_Y0_X2_Y1.Layer = SistemaDeRegulacion.Capa.Nombre;
                  SistemaDeRegulacion.EstiloDeColector.Aplicar(X2_Y0_X2_Y1);
                  TroncalInferior.Add(X2_Y0_X2_Y1);
                  BlockTableRecord.AppendEntity(X2_Y0_X2_Y1);
                  Transaction.AddNewlyCreatedDBObject(X2_Y0_X2_Y1, true);
                  X2_Y0_X2_Y1.GuardarGALDANEXPropiedades("ZenviTo", "ZenviToSistemaDeRegulacionHileraTroncalInferior", this.Handle);

                  Polyline X3_Y0_X2_Y1 = new Polyline();
                  X3_Y0_X2_Y1.AddVertexRange(new List<Point2d>(){
                    new Point2d(X3, TapaInferior.Position.Y - LongitudDeTapa + 0.001),
                    new Point2d(X3, Y + PerimetroDeGrava + DiametroTroncal),
                    new Point2d(X1, Y + PerimetroDeGrava + DiametroTroncal)
                  });
                  X3_Y0_X2_Y1.Layer = SistemaDeRegulacion.Capa.Nombre;
                  SistemaDeRegulacion.EstiloDeColector.Aplicar(X3_Y0_X2_Y1);
                  TroncalInferior.Add(X3_Y0_X2_Y1);
                  BlockTableRecord.AppendEntity(X3_Y0_X2_Y1);
                  Transaction.AddNewlyCreatedDBObject(X3_Y0_X2_Y1, true);
                  X3_Y0_X2_Y1.GuardarGALDANEXPropiedades("ZenviTo", "ZenviToSistemaDeRegulacionHileraTroncalInferior", this.Handle);
                }
                break;
              // Left turn: the X2 side turns at the upper edge and the X3 side at the lower edge,
              // and both end at X0, so the band runs only toward X0.
              case TipoDeTroncal.ALaIzquierda:
                {
                  Polyline X2_Y0_X0_Y1 = new Polyline();
                  X2_Y0_X0_Y1.AddVertexRange(new Point2d[]{
                    new Point2d(X2, TapaInferior.Position.Y - LongitudDeTapa + 0.001),
                    new Point2d(X2, Y + PerimetroDeGrava + DiametroTroncal),
                    new Point2d(X0, Y + PerimetroDeGrava + DiametroTroncal)
                  });
                  X2_Y0_X0_Y1.Layer = SistemaDeRegulacion.Capa.Nombre;
                  SistemaDeRegulacion.EstiloDeColector.Aplicar(X2_Y0_X0_Y1);
                  TroncalInferior.Add(X2_Y0_X0_Y1);
                  BlockTableRecord.AppendEntity(X2_Y0_X0_Y1);
                  Transaction.AddNewlyCreatedDBObject(X2_Y0_X0_Y1, true);
                  X2_Y0_X0_Y1.GuardarGALDANEXPropiedades("ZenviTo", "ZenviToSistemaDeRegulacionHileraTroncalInferior", this.Handle);

                  Polyline X3_Y0_X0_Y1 = new Polyline();
                  X3_Y0_X0_Y1.AddVertexRange(new Point2d[]{
                    new Point2d(X3, TapaInferior.Position.Y - LongitudDeTapa + 0.001),
                    new Point2d(X3, Y + PerimetroDeGrava),
                    new Point2d(X0, Y + PerimetroDeGrava)
                  });
                  X3_Y0_X0_Y1.Layer = SistemaDeRegulacion.Capa.Nombre;
                  SistemaDeRegulacion.EstiloDeColector.Aplicar(X3_Y0_X0_Y1);
                  TroncalInferior.Add(X3_Y0_X0_Y1);
                  BlockTableRecord.AppendEntity(X3_Y0_X0_Y1);
                  Transaction.AddNewlyCreatedDBObject(X3_Y0_X0_Y1, true);
                  X3_Y0_X0_Y1.GuardarGALDANEXPropiedades("ZenviTo", "ZenviToSistemaDeRegulacionHileraTroncalInferior", this.Handle);
                }
                break;
              // Mirror of the left turn: the X2 side turns at the lower edge and the X3 side at
              // the upper edge, and both end at X1.
              case TipoDeTroncal.ALaDerecha:
                {
                  Polyline X2_Y0_X1_Y1 = new Polyline();
                  X2_Y0_X1_Y1.AddVertexRange(new Point2d[]{
                    new Point2d(X2, TapaInferior.Position.Y - LongitudDeTapa + 0.001),
                    new Point2d(X2, Y + PerimetroDeGrava),
                    new Point2d(X1, Y + PerimetroDeGrava)
                  });
                  X2_Y0_X1_Y1.Layer = SistemaDeRegulacion.Capa.Nombre;
                  SistemaDeRegulacion.EstiloDeColector.Aplicar(X2_Y0_X1_Y1);
                  TroncalInferior.Add(X2_Y0_X1_Y1);
                  BlockTableRecord.AppendEntity(X2_Y0_X1_Y1);
                  Transaction.AddNewlyCreatedDBObject(X2_Y0_X1_Y1, true);
                  X2_Y0_X1_Y1.GuardarGALDANEXPropiedades("ZenviTo", "ZenviToSistemaDeRegulacionHileraTroncalInferior", this.Handle);

                  Polyline X3_Y0_X1_Y1 = new Polyline();
                  X3_Y0_X1_Y1.AddVertexRange(new Point2d[]{
                    new Point2d(X3, TapaInferior.Position.Y - LongitudDeTapa + 0.001),
                    new Point2d(X3, Y + PerimetroDeGrava + DiametroTroncal),
                    new Point2d(X1, Y + PerimetroDeGrava + DiametroTroncal)
                  });
                  X3_Y0_X1_Y1.Layer = SistemaDeRegulacion.Capa.Nombre;
                  SistemaDeRegulacion.EstiloDeColector.Aplicar(X3_Y0_X1_Y1);
                  TroncalInferior.Add(X3_Y0_X1_Y1);
                  BlockTableRecord.AppendEntity(X3_Y0_X1_Y1);
                  Transaction.AddNewlyCreatedDBObject(X3_Y0_X1_Y1, true);
                  X3_Y0_X1_Y1.GuardarGALDANEXPropiedades("ZenviTo", "ZenviToSistemaDeRegulacionHileraTroncalInferior", this.Handle);
                }
                break;
              // Straight trunk with no branch from the cover: two parallel full-width lines,
              // DiametroTroncal apart, at the lower and upper edges.
              case TipoDeTroncal.Horizontal:
                {
                  Polyline X0_X1 = new Polyline();
                  X0_X1.AddVertexRange(new Point2d[]{
                    new Point2d(X0, Y + PerimetroDeGrava),
                    new Point2d(X1, Y + PerimetroDeGrava)
                  });
                  X0_X1.Layer = SistemaDeRegulacion.Capa.Nombre;
                  SistemaDeRegulacion.EstiloDeColector.Aplicar(X0_X1);
                  TroncalInferior.Add(X0_X1);
                  BlockTableRecord.AppendEntity(X0_X1);
                  Transaction.AddNewlyCreatedDBObject(X0_X1, true);
                  X0_X1.GuardarGALDANEXPropiedades("ZenviTo", "ZenviToSistemaDeRegulacionHileraTroncalInferior", this.Handle);

                  Polyline X0_Y1__X1_Y1 = new Polyline();
                  X0_Y1__X1_Y1.AddVertexRange(new Point2d[]{
                    new Point2d(X0, Y + PerimetroDeGrava + DiametroTroncal),
                    new Point2d(X1, Y + PerimetroDeGrava + DiametroTroncal)
                  });
                  X0_Y1__X1_Y1.Layer = SistemaDeRegulacion.Capa.Nombre;
                  SistemaDeRegulacion.EstiloDeColector.Aplicar(X0_Y1__X1_Y1);
                  TroncalInferior.Add(X0_Y1__X1_Y1);
                  BlockTableRecord.AppendEntity(X0_Y1__X1_Y1);
                  Transaction.AddNewlyCreatedDBObject(X0_Y1__X1_Y1, true);
                  X0_Y1__X1_Y1.GuardarGALDANEXPropiedades("ZenviTo", "ZenviToSistemaDeRegulacionHileraTroncalInferior", this.Handle);
                }
                break;
              // Y is reset to the bottom of the cover, and the outline goes back to one
              // PerimetroDeGrava below it, the same level QuitarTroncalInferior uses, replacing
              // the lowered level set above.
              case TipoDeTroncal.Vertical:
                {
                  Y = TapaInferior.Position.Y - LongitudDeTapa;
                  Polyline.SetPointAt(2, new Point2d(Polyline.GetPoint2dAt(1).X, Y - PerimetroDeGrava));
                  Polyline.SetPointAt(3, new Point2d(Polyline.GetPoint2dAt(0).X, Y - PerimetroDeGrava));

                  // Two straight lines at X2 and X3 descend from the cover by
                  // DISTANCIA_DE_TAPA_A_POZO + DiametroPozo, with no horizontal band.
                  Polyline X2_Y0_X2_Y2 = new Polyline();
                  X2_Y0_X2_Y2.AddVertexRange(new Point2d[]{
                    new Point2d(X2, TapaInferior.Position.Y - LongitudDeTapa + 0.001),
                    new Point2d(X2, Y - DISTANCIA_DE_TAPA_A_POZO - DiametroPozo)
                  });
                  X2_Y0_X2_Y2.Layer = SistemaDeRegulacion.Capa.Nombre;
                  SistemaDeRegulacion.EstiloDeColector.Aplicar(X2_Y0_X2_Y2);
                  TroncalInferior.Add(X2_Y0_X2_Y2);
                  BlockTableRecord.AppendEntity(X2_Y0_X2_Y2);
                  Transaction.AddNewlyCreatedDBObject(X2_Y0_X2_Y2, true);
                  X2_Y0_X2_Y2.GuardarGALDANEXPropiedades("ZenviTo", "ZenviToSistemaDeRegulacionHileraTroncalSuperior", this.Handle);

                  Polyline X3_Y0_X3_Y2 = new Polyline();
                  X3_Y0_X3_Y2.AddVertexRange(new Point2d[]{
                    new Point2d(X3, TapaInferior.Position.Y - LongitudDeTapa + 0.001),
                    new Point2d(X3, Y - DISTANCIA_DE_TAPA_A_POZO - DiametroPozo)
                  });
                  X3_Y0_X3_Y2.Layer = SistemaDeRegulacion.Capa.Nombre;
                  SistemaDeRegulacion.EstiloDeColector.Aplicar(X3_Y0_X3_Y2);
                  TroncalInferior.Add(X3_Y0_X3_Y2);
                  BlockTableRecord.AppendEntity(X3_Y0_X3_Y2);
                  Transaction.AddNewlyCreatedDBObject(X3_Y0_X3_Y2, true);
                  X3_Y0_X3_Y2.GuardarGALDANEXPropiedades("ZenviTo", "ZenviToSistemaDeRegulacionHileraTroncalSuperior", this.Handle);
                }
                break;
            }
            // Nothing reaches the drawing until Commit; if an exception is thrown first, disposing
            // the uncommitted transaction aborts every change above.
            Transaction.Commit();
          }
        }
        catch (Autodesk.AutoCAD.Runtime.Exception ex)
        {
          // Only AutoCAD runtime exceptions are caught and reported; other exception types leave
          // the method once the finally block has run.
          GALDANEX.WebService.SendException(System.Reflection.Assembly.GetExecutingAssembly(), ex, this);
        }
        finally
        {
          Documento.Database.DisableUndoRecording(false);
          Documento.EraseProtection.Enable();
        }
        // Runs after the try, also when an AutoCAD exception was caught, and saves the handle
        // values of whatever TroncalInferior holds as decimal text joined by underscores. Handles
        // 0x2A3 and 0x2A4 give "675_676", the same format RecuperarTrocalSuperior splits.
        GALDANEXPropiedades["TroncalInferior"] = string.Join("_", TroncalInferior.Select(T => Convert.ToString(T.Handle.Value)));
      }

      /// <summary>
      /// Removes the lower trunk and puts the outline's bottom back at one PerimetroDeGrava below
      /// the lower cover; returns this row so calls can be chained.
      /// </summary>
      internal Hilera QuitarTroncalInferior()
      {
        Documento.Database.DisableUndoRecording(true);
        Documento.EraseProtection.Disable();
        try
        {
          using (Transaction Transaction = Documento.Database.TransactionManager.StartTransaction())
          {
            BlockTable BlockTable = (BlockTable)Transaction.GetObject(Documento.Database.BlockTableId, OpenMode.ForRead);
            BlockTableRecord BlockTableRecord = (BlockTableRecord)Transaction.GetObject(BlockTable[BlockTableRecord.ModelSpace], OpenMode.ForWrite);

            // These flags are cleared inside the try before the erasures, so they stay cleared
            // even if the transaction is aborted.
            DerivacionInferior = false;
            PozoTroncalInferior = null;
            TroncalInferior.ForEach(T => Transaction.GetObject(T.ObjectId, OpenMode.ForWrite).Erase());
            TroncalInferior.Clear();
            Polyline = Transaction.GetObject(Polyline.ObjectId, OpenMode.ForWrite) as Polyline;
            Polyline.SetPointAt(2, new Point2d(Polyline.GetPoint2dAt(1).X, TapaInferior.Position.Y - LongitudDeTapa - PerimetroDeGrava));
            Polyline.SetPointAt(3, new Point2d(Polyline.GetPoint2dAt(0).X, TapaInferior.Position.Y - LongitudDeTapa - PerimetroDeGrava));
            Transaction.Commit();
          }
        }
        catch (Autodesk.AutoCAD.Runtime.Exception ex)
        {
          GALDANEX.WebService.SendException(System.Reflection.Assembly.GetExecutingAssembly(), ex, this);
        }
        finally
        {
          Documento.Database.DisableUndoRecording(false);
          Documento.EraseProtection.Enable();
        }
        // The type and the stored handle string are reset after the finally, whether or not the
        // transaction committed.
        TipoDeDerivacionInferior = TipoDeTroncal.Ninguna;
        GALDANEXPropiedades["TroncalInferior"] = String.Empty;
        return this;
      }

      /// <summary>
      /// Only sets Habilitada and returns this row; nothing is drawn or recalculated, and a second
      /// call changes nothing.
      /// </summary>
      internal Hilera Habilitar()
      {
        if (Habilitada) { return this; }
        Habilitada = true;
        return this;
      }
      /// <summary>
      /// Clears Habilitada and both branch flags without touching the drawing. It then looks for a
      /// chamber in the previous row and one in the next row that line up, and shows their indices
      /// in a message. Anterior and Siguiente must both be non-null, since their Camaras lists are
      /// read directly.
      /// </summary>
      internal Hilera Inhabilitar()
      {
        Habilitada = false;
        DerivacionSuperior = false;
        DerivacionInferior = false;


        Hilera HileraAnterior = Anterior;
        BlockReference CAS = null;
        Hilera HileraSiguiente = Siguiente;
        // Takes the first chamber of the previous row that lines up with any chamber of the next
        // row; the inner break leaves the inner loop and the null check then leaves the outer one.
        foreach (BlockReference CA in HileraAnterior.Camaras)
        {
          foreach (BlockReference CS in HileraSiguiente.Camaras)
          {
            if (EsLinealCamaraCon(CA, CS))
            {
              CAS = CA;
              break;
            }
          }
          if (CAS != null) { break; }
        }

        BlockReference CSA = null;
        // Same search from the next row's side, with the line running from its chamber to the
        // previous row's chamber; whether this finds the partner of CAS depends on how Lineal
        // treats the reversed direction.
        foreach (BlockReference CS in HileraSiguiente.Camaras)
        {
          foreach (BlockReference CA in HileraAnterior.Camaras)
          {
            if (EsLinealCamaraCon(CS, CA))
            {
              CSA = CS;
              break;
            }
          }
          if (CSA != null) { break; }
        }

        // When no pair was found the chamber is null, and IndexOf gives -1 for a list with no null
        // entry, so the message shows -1 for that side.
        int CAIndice = HileraAnterior.Camaras.IndexOf(CAS);
        int CSIndice = HileraSiguiente.Camaras.IndexOf(CSA);

        Documento.Mensaje("CAIndice: " + CAIndice.ToString() + " CSIndice: " + CSIndice.ToString());

        return this;
      }

      /// <summary>
      /// The Line is a temporary object that is never added to the database. Its Angle is the
      /// direction from C1 to C2 in the XY plane; it is converted to degrees and passed to Lineal
      /// together with each block's rotation, and both checks must hold.
      /// </summary>
      internal bool EsLinealCamaraCon(BlockReference C1, BlockReference C2)
      {
        Line Linea = new Line(C1.Position, C2.Position);
        return Lineal(Linea.Angle.ToDegrees(), C1.Rotation.ToDegrees()) &&
               Lineal(Linea.Angle.ToDegrees(), C2.Rotation.ToDegrees());
      }

      /// <summary>
      /// Erases the outline, both covers, every trunk piece on both sides and every chamber in one
      /// transaction, then calls Espacios.Borrar. That call runs after the finally even when an
      /// AutoCAD exception was caught. The in-memory lists keep their entries.
      /// </summary>
      internal Hilera Borrar()
      {
        Documento.Database.DisableUndoRecording(true);
        Documento.EraseProtection.Disable();
        try
        {
          using (Transaction Transaction = Documento.Database.TransactionManager.StartTransaction())
          {


            Transaction.GetObject(Polyline.ObjectId, OpenMode.ForWrite).Erase();
            Transaction.GetObject(TapaSuperior.ObjectId, OpenMode.ForWrite).Erase();
            Transaction.GetObject(TapaInferior.ObjectId, OpenMode.ForWrite).Erase();
            TroncalSuperior.ForEach(T => Transaction.GetObject(T.ObjectId, OpenMode.ForWrite).Erase());
            TroncalInferior.ForEach(T => Transaction.GetObject(T.ObjectId, OpenMode.ForWrite).Erase());
            Camaras.ForEach(C => Transaction.GetObject(C.ObjectId, OpenMode.ForWrite).Erase());
            Transaction.Commit();
          }
        }
        catch (Autodesk.AutoCAD.Runtime.Exception ex)
        {
          GALDANEX.WebService.SendException(System.Reflection.Assembly.GetExecutingAssembly(), ex, this);
        }
        finally
        {
          Documento.Database.DisableUndoRecording(false);
          Documento.EraseProtection.Enable();
        }
        Espacios.Borrar();
        return this;
      }

      internal bool Contiene(ObjectId ObjectId)
      {
        return Todo.Exists(E => E.ObjectId.Equals(ObjectId));
      }

      /// <summary>
      /// Reloads the upper trunk pieces from the "TroncalSuperior" property, which holds decimal
      /// handle values joined by underscores, such as "675_676". An empty string opens no
      /// transaction. Tokens that fail to parse, handles with no object and erased objects are
      /// skipped. Found pieces are appended to TroncalSuperior as it stands and moved onto the
      /// system's layer.
      /// </summary>
      internal void RecuperarTrocalSuperior()
      {
        string[] ids = new string[] { GALDANEXPropiedades["TroncalSuperior"] };
        if (ids[0].Length > 0)
        {
          ids = ids[0].Split('_');
          using (Transaction Transaction = Documento.Database.TransactionManager.StartTransaction())
          {
            foreach (string id in ids)
            {
              if (long.TryParse(id, out long value) &&
                  Documento.Database.TryGetObjectId(new Handle(value), out ObjectId objectId) &&
                  objectId.IsErased == false)
              {
                // The as cast yields null for an object that is not a Polyline, so every stored
                // handle must name a polyline before Layer is set.
                Polyline Derivacion = Transaction.GetObject(objectId, OpenMode.ForWrite) as Polyline;
                Derivacion.Layer = SistemaDeRegulacion.Capa.Nombre;
                TroncalSuperior.Add(Derivacion);
              }
            }
            // Commit keeps the layer changes made to the reloaded pieces.
            Transaction.Commit();
          }
        }
      }

      internal void CrearCamaraSuperior()
      {
      }

      internal void CrearCamaraInferior()
      {
      }
    }
  }

}
