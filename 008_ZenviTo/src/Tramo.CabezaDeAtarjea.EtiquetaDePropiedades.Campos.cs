/*
 * Moves a property label's underline and text whenever its leader is modified, and chooses which
 * side of the leader the label sits on. The handler compares the leader's last vertex with the
 * drain head's block position. In one open-close transaction it then rewrites the line endpoints
 * and the text's style, height, anchor and location. Undo recording is switched off around the
 * edit and restored in finally, so these automatic adjustments stay out of the user's undo
 * history.
 */
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using BraroMex;
using System;
using System.Reflection;

namespace ZenviTo
{
    partial class Tramo
    {
		internal partial class CabezaDeAtarjeaClass : GALDANEXObjeto
		{
			internal partial class EtiquetaDePropiedadesClass
			{
				void AjusteAlMovimiento(object Objeto, EventArgs Evento)
				{
					// The label goes left when the vertex plus the dogleg lies left of the block.
					// For example, vertex X 100, dogleg 2 and block X 110 give 102 < 110, so the
					// line starts at 98 and, for text 10 wide, ends at 88.
					if (MLeader.GetLastVertex(Indice).X + MLeader.DoglegLength < CabezaDeAtarjea.Posicion.X)
					{
						CabezaDeAtarjea.Documento.Database.DisableUndoRecording(true);

						try
						{
							using (Transaction Transaccion = CabezaDeAtarjea.Documento.Database.TransactionManager.StartOpenCloseTransaction())
							{
								// The fields are replaced by the write-opened objects, so later
								// code keeps using these instances.
								Line = Transaccion.GetObject(Line.ObjectId, OpenMode.ForWrite) as Autodesk.AutoCAD.DatabaseServices.Line;
								MTextCota = Transaccion.GetObject(MTextCota.ObjectId, OpenMode.ForWrite) as MText;

								MTextCota.TextStyleId = CabezaDeAtarjea.Tramo.Red.EstiloDeTextoDePozosEtiquetas.ObjectId;
								MTextCota.TextHeight = CabezaDeAtarjea.Tramo.Red.EstiloDeTextoDePozosEtiquetas.Tamaño;

								// TopRight keeps the text's right edge at the line start, so the
								// text extends leftward along the line.
								MTextCota.Attachment = AttachmentPoint.TopRight;

								Line.StartPoint = new Point3d(MLeader.GetLastVertex(Indice).X - MLeader.DoglegLength, MLeader.GetLastVertex(Indice).Y, 0);
								// ActualWidth is read after the style and height are set, so the
								// line matches the width of the restyled text.
								Line.EndPoint = new Point3d(Line.StartPoint.X - MTextCota.ActualWidth, Line.StartPoint.Y, 0);

								// The text hangs below the line by PORCENTAJE_DE_SEPARACION times
								// the text height.
								MTextCota.Location = new Point3d(Line.StartPoint.X, Line.StartPoint.Y - PORCENTAJE_DE_SEPARACION * CabezaDeAtarjea.Tramo.Red.EstiloDeTextoDePozosEtiquetas.Tamaño, 0);

								Transaccion.Commit();
							}
						}
						catch (Autodesk.AutoCAD.Runtime.Exception Excepcion)
						{
							GALDANEX.WebService.SendException(Assembly.GetExecutingAssembly(), Excepcion, this);
						}
						finally
						{
							CabezaDeAtarjea.Documento.Database.DisableUndoRecording(false);
						}
					}
					else
					{
						CabezaDeAtarjea.Documento.Database.DisableUndoRecording(true);

						try
						{
							using (Transaction Transaccion = CabezaDeAtarjea.Documento.Database.TransactionManager.StartOpenCloseTransaction())
							{
								Line = Transaccion.GetObject(Line.ObjectId, OpenMode.ForWrite) as Autodesk.AutoCAD.DatabaseServices.Line;
								MTextCota = Transaccion.GetObject(MTextCota.ObjectId, OpenMode.ForWrite) as MText;

								MTextCota.TextStyleId = CabezaDeAtarjea.Tramo.Red.EstiloDeTextoDePozosEtiquetas.ObjectId;
								MTextCota.TextHeight = CabezaDeAtarjea.Tramo.Red.EstiloDeTextoDePozosEtiquetas.Tamaño;

								MTextCota.Attachment = AttachmentPoint.TopLeft;

								// This mirrors the left case: the line starts past the dogleg and
								// runs right, and the text uses a TopLeft anchor.
								Line.StartPoint = new Point3d(MLeader.GetLastVertex(Indice).X + MLeader.DoglegLength, MLeader.GetLastVertex(Indice).Y, 0);
								Line.EndPoint = new Point3d(Line.StartPoint.X + MTextCota.ActualWidth, Line.StartPoint.Y, 0);

								MTextCota.Location = new Point3d(Line.StartPoint.X, Line.StartPoint.Y - PORCENTAJE_DE_SEPARACION * CabezaDeAtarjea.Tramo.Red.EstiloDeTextoDePozosEtiquetas.Tamaño, 0);

								Transaccion.Commit();
							}
						}
						catch (Autodesk.AutoCAD.Runtime.Exception Excepcion)
						{
							GALDANEX.WebService.SendException(Assembly.GetExecutingAssembly(), Excepcion, this);
						}
						finally
						{
							CabezaDeAtarjea.Documento.Database.DisableUndoRecording(false);
						}
					}
				}
			}
		}
	}
}
