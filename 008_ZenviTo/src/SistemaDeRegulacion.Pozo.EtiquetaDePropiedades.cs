/*
 * Keeps a Pozo's label in step with the Pozo and with the SistemaDeRegulacion layer and label
 * styles. The label is made of five entities: an MLeader, a Line and three MText objects. Each
 * method reopens these entities by ObjectId inside a single transaction, edits them and commits.
 * Undo recording is switched off for the duration and switched back on in a finally block.
 * Actualizar restyles the label and lays it out to the left or right, depending on where the
 * leader ends relative to the Pozo centre. AjustarPorLaDerecha forces the right-hand layout with a
 * unit dogleg, Borrar erases all five entities, and Contiene tells whether an ObjectId belongs to
 * the label.
 */
namespace ZenviTo
{
	partial class SistemaDeRegulacion
	{
		internal partial class Pozo
		{
			internal partial class EtiquetaDePropiedadesClass : BraroMex.GALDANEXObjeto
			{
				#region Métodos
				/// <summary>
				/// Restyles and repositions the label. When AjustarAlMovimiento is true, the leader
				/// is first snapped back to a fixed offset from Pozo.Centro before the text block
				/// is laid out.
				/// </summary>
				internal void Actualizar(bool ConservarCambiosDeUsuario = true, bool AjustarAlMovimiento = false)
				{
					// Keeps these programmatic edits off the undo stack; the finally block at the
					// end re-enables recording even when an exception escapes.
					Documento.Database.DisableUndoRecording(true);
					try
					{
						try
						{
							// If anything throws before Commit, disposing the transaction discards
							// every edit made so far, so the five entities change together or not
							// at all.
							using (var Transacción = Documento.Database.TransactionManager.StartTransaction())
							{
								// Each stored field is replaced by the write-opened object from
								// this transaction, so every field must already hold a valid
								// ObjectId.
								MLeader = Transacción.GetObject(MLeader.ObjectId, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForWrite) as Autodesk.AutoCAD.DatabaseServices.MLeader;
								Line = Transacción.GetObject(Line.ObjectId, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForWrite) as Autodesk.AutoCAD.DatabaseServices.Line;
								MTextElevacion = Transacción.GetObject(MTextElevacion.ObjectId, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForWrite) as Autodesk.AutoCAD.DatabaseServices.MText;
								MTextProfundidad = Transacción.GetObject(MTextProfundidad.ObjectId, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForWrite) as Autodesk.AutoCAD.DatabaseServices.MText;
								MTextArrastre = Transacción.GetObject(MTextArrastre.ObjectId, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForWrite) as Autodesk.AutoCAD.DatabaseServices.MText;
								// The layer is reassigned on every call, even when that layer is
								// off and no styles are applied.
								MLeader.Layer = Pozo.SistemaDeRegulacion.Capa.Nombre;
								Line.Layer = Pozo.SistemaDeRegulacion.Capa.Nombre;
								MTextElevacion.Layer = Pozo.SistemaDeRegulacion.Capa.Nombre;
								MTextProfundidad.Layer = Pozo.SistemaDeRegulacion.Capa.Nombre;
								MTextArrastre.Layer = Pozo.SistemaDeRegulacion.Capa.Nombre;
								// Styles are applied only while the system layer is on, so a
								// hidden label keeps whatever styling it had.
								if (Pozo.SistemaDeRegulacion.Capa.Encendida)
								{
									// Each entity is restyled only if the style reports no user
									// changes on it. The general label style covers all five
									// entities, while the text style covers just the three MText
									// objects.
									if (ConservarCambiosDeUsuario)
									{
										if (!Pozo.SistemaDeRegulacion.EstiloDePozosEtiquetas.TieneCambiosDeUsuario(MLeader))
                                            Pozo.SistemaDeRegulacion.EstiloDePozosEtiquetas.Aplicar(MLeader);
										if (!Pozo.SistemaDeRegulacion.EstiloDePozosEtiquetas.TieneCambiosDeUsuario(Line))
                                            Pozo.SistemaDeRegulacion.EstiloDePozosEtiquetas.Aplicar(Line);
										if (!Pozo.SistemaDeRegulacion.EstiloDePozosEtiquetas.TieneCambiosDeUsuario(MTextElevacion))
                                            Pozo.SistemaDeRegulacion.EstiloDePozosEtiquetas.Aplicar(MTextElevacion);
										if (!Pozo.SistemaDeRegulacion.EstiloDePozosEtiquetas.TieneCambiosDeUsuario(MTextProfundidad))
                                            Pozo.SistemaDeRegulacion.EstiloDePozosEtiquetas.Aplicar(MTextProfundidad);
										if (!Pozo.SistemaDeRegulacion.EstiloDePozosEtiquetas.TieneCambiosDeUsuario(MTextArrastre))
                                            Pozo.SistemaDeRegulacion.EstiloDePozosEtiquetas.Aplicar(MTextArrastre);
										if (!Pozo.SistemaDeRegulacion.EstiloDeTextoDePozosEtiquetas.TieneCambiosDeUsuario(MTextElevacion))
                                            Pozo.SistemaDeRegulacion.EstiloDeTextoDePozosEtiquetas.Aplicar(MTextElevacion);
										if (!Pozo.SistemaDeRegulacion.EstiloDeTextoDePozosEtiquetas.TieneCambiosDeUsuario(MTextProfundidad))
                                            Pozo.SistemaDeRegulacion.EstiloDeTextoDePozosEtiquetas.Aplicar(MTextProfundidad);
										if (!Pozo.SistemaDeRegulacion.EstiloDeTextoDePozosEtiquetas.TieneCambiosDeUsuario(MTextArrastre))
                                            Pozo.SistemaDeRegulacion.EstiloDeTextoDePozosEtiquetas.Aplicar(MTextArrastre);
									}
									else
									{
										// With ConservarCambiosDeUsuario false, both styles
										// overwrite every entity regardless of edits made by the
										// user.
										Pozo.SistemaDeRegulacion.EstiloDePozosEtiquetas.Aplicar(MLeader);
										Pozo.SistemaDeRegulacion.EstiloDePozosEtiquetas.Aplicar(Line);
										Pozo.SistemaDeRegulacion.EstiloDePozosEtiquetas.Aplicar(MTextElevacion);
										Pozo.SistemaDeRegulacion.EstiloDePozosEtiquetas.Aplicar(MTextProfundidad);
										Pozo.SistemaDeRegulacion.EstiloDePozosEtiquetas.Aplicar(MTextArrastre);
										Pozo.SistemaDeRegulacion.EstiloDeTextoDePozosEtiquetas.Aplicar(MTextElevacion);
										Pozo.SistemaDeRegulacion.EstiloDeTextoDePozosEtiquetas.Aplicar(MTextProfundidad);
										Pozo.SistemaDeRegulacion.EstiloDeTextoDePozosEtiquetas.Aplicar(MTextArrastre);
									}
								}
								MLeader.SetArrowSize(Indice, 0);
								MLeader.EnableDogleg = false; // TAMBIÉN APAGA «DOGLEG»
								// With DoglegLength at 0, the plus or minus DoglegLength terms
								// below add nothing, so the Line always starts exactly at the
								// leader's last vertex.
								MLeader.DoglegLength = 0;
								// The leader runs from the centre to a point one radius right and
								// two radii up. For example, centre (10,5) and Radio 2 give
								// vertices (10,5,0) and (12,9,0).
								if (AjustarAlMovimiento)
								{
									MLeader.SetFirstVertex(Indice, new Autodesk.AutoCAD.Geometry.Point3d(Pozo.Centro.X, Pozo.Centro.Y, 0));
									MLeader.SetLastVertex(Indice, new Autodesk.AutoCAD.Geometry.Point3d(Pozo.Centro.X + Pozo.Radio, Pozo.Centro.Y + Pozo.Radio * 2, 0));
								}
								// Chooses the side by comparing the leader's last vertex with the
								// centre. In the example above, 12 is not less than 10, so the
								// right-hand branch runs; a last vertex at X 8 would take this
								// left-hand branch.
								if (MLeader.GetLastVertex(Indice).X + MLeader.DoglegLength < Pozo.Centro.X) // ¿AJUSTAR POR LA IZQUIERDA?
								{
									Line = Transacción.GetObject(Line.ObjectId, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForWrite) as Autodesk.AutoCAD.DatabaseServices.Line;
									MTextElevacion = Transacción.GetObject(MTextElevacion.ObjectId, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForWrite) as Autodesk.AutoCAD.DatabaseServices.MText;
									MTextElevacion.Rotation = 0;
									// Right-side attachment points make the three texts extend
									// leftward from their locations, away from the leader.
									MTextElevacion.Attachment = Autodesk.AutoCAD.DatabaseServices.AttachmentPoint.BottomRight;
									MTextProfundidad = Transacción.GetObject(MTextProfundidad.ObjectId, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForWrite) as Autodesk.AutoCAD.DatabaseServices.MText;
									MTextProfundidad.Rotation = 0;
									MTextProfundidad.Attachment = Autodesk.AutoCAD.DatabaseServices.AttachmentPoint.MiddleRight;
									MTextArrastre = Transacción.GetObject(MTextArrastre.ObjectId, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForWrite) as Autodesk.AutoCAD.DatabaseServices.MText;
									MTextArrastre.Rotation = 0;
									MTextArrastre.Attachment = Autodesk.AutoCAD.DatabaseServices.AttachmentPoint.TopRight;
									Line.StartPoint = new Autodesk.AutoCAD.Geometry.Point3d(MLeader.GetLastVertex(Indice).X - MLeader.DoglegLength, MLeader.GetLastVertex(Indice).Y, 0);
									// The Line runs leftward for the wider of MTextElevacion and
									// MTextArrastre; MTextProfundidad's width plays no part.
									Line.EndPoint = new Autodesk.AutoCAD.Geometry.Point3d(Line.StartPoint.X - (MTextElevacion.ActualWidth > MTextArrastre.ActualWidth ? MTextElevacion.ActualWidth : MTextArrastre.ActualWidth), Line.StartPoint.Y, 0);
									// MTextElevacion sits above the line start and MTextArrastre
									// below it, each offset by PORCENTAJE_DE_SEPARACION times the
									// text size. MTextProfundidad sits the same distance beyond
									// the far end of the Line.
									MTextElevacion.Location = new Autodesk.AutoCAD.Geometry.Point3d(Line.StartPoint.X, Line.StartPoint.Y + PORCENTAJE_DE_SEPARACION * Pozo.SistemaDeRegulacion.EstiloDeTextoDePozosEtiquetas.Tamaño, 0);
									MTextProfundidad.Location = new Autodesk.AutoCAD.Geometry.Point3d(Line.EndPoint.X - PORCENTAJE_DE_SEPARACION * Pozo.SistemaDeRegulacion.EstiloDeTextoDePozosEtiquetas.Tamaño, Line.StartPoint.Y, 0);
									MTextArrastre.Location = new Autodesk.AutoCAD.Geometry.Point3d(Line.StartPoint.X, Line.StartPoint.Y - PORCENTAJE_DE_SEPARACION * Pozo.SistemaDeRegulacion.EstiloDeTextoDePozosEtiquetas.Tamaño, 0);
								}
								else // ¿AJUSTAR POR LA DERECHA?
								{
									Line = Transacción.GetObject(Line.ObjectId, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForWrite) as Autodesk.AutoCAD.DatabaseServices.Line;
									MTextElevacion = Transacción.GetObject(MTextElevacion.ObjectId, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForWrite) as Autodesk.AutoCAD.DatabaseServices.MText;
									MTextElevacion.Rotation = 0;
									// Left-side attachment points make the texts extend rightward
									// from their locations.
									MTextElevacion.Attachment = Autodesk.AutoCAD.DatabaseServices.AttachmentPoint.BottomLeft;
									MTextProfundidad = Transacción.GetObject(MTextProfundidad.ObjectId, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForWrite) as Autodesk.AutoCAD.DatabaseServices.MText;
									MTextProfundidad.Rotation = 0;
									MTextProfundidad.Attachment = Autodesk.AutoCAD.DatabaseServices.AttachmentPoint.MiddleLeft;
									MTextArrastre = Transacción.GetObject(MTextArrastre.ObjectId, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForWrite) as Autodesk.AutoCAD.DatabaseServices.MText;
									MTextArrastre.Rotation = 0;
									MTextArrastre.Attachment = Autodesk.AutoCAD.DatabaseServices.AttachmentPoint.TopLeft;
									Line.StartPoint = new Autodesk.AutoCAD.Geometry.Point3d(MLeader.GetLastVertex(Indice).X + MLeader.DoglegLength, MLeader.GetLastVertex(Indice).Y, 0);
									// For example, with the line starting at (12,9), an
									// MTextElevacion width of 3 and an MTextArrastre width of 4,
									// the Line ends at (16,9). MTextProfundidad is then placed at
									// 16 plus the separation offset.
									Line.EndPoint = new Autodesk.AutoCAD.Geometry.Point3d(Line.StartPoint.X + (MTextElevacion.ActualWidth > MTextArrastre.ActualWidth ? MTextElevacion.ActualWidth : MTextArrastre.ActualWidth), Line.StartPoint.Y, 0);
									MTextElevacion.Location = new Autodesk.AutoCAD.Geometry.Point3d(Line.StartPoint.X, Line.StartPoint.Y + PORCENTAJE_DE_SEPARACION * Pozo.SistemaDeRegulacion.EstiloDeTextoDePozosEtiquetas.Tamaño, 0);
									MTextProfundidad.Location = new Autodesk.AutoCAD.Geometry.Point3d(Line.EndPoint.X + PORCENTAJE_DE_SEPARACION * Pozo.SistemaDeRegulacion.EstiloDeTextoDePozosEtiquetas.Tamaño, Line.StartPoint.Y, 0);
									MTextArrastre.Location = new Autodesk.AutoCAD.Geometry.Point3d(Line.StartPoint.X, Line.StartPoint.Y - PORCENTAJE_DE_SEPARACION * Pozo.SistemaDeRegulacion.EstiloDeTextoDePozosEtiquetas.Tamaño, 0);
								}
								// Commits the layer, style and geometry changes as a single unit.
								Transacción.Commit();
							}
						}
						catch (Autodesk.AutoCAD.Runtime.Exception ex)
						{
							// Only AutoCAD runtime exceptions are caught and sent to the web
							// service. In that case the transaction is disposed uncommitted and no
							// change survives. Other exception types propagate, although undo
							// recording is still restored.
							GALDANEX.WebService.SendException(System.Reflection.Assembly.GetExecutingAssembly(), ex, this);
						}
					}
					finally
					{
						Documento.Database.DisableUndoRecording(false);
					}
				}
				/// <summary>
				/// Erases all five label entities in one transaction, with undo recording and erase
				/// protection both suspended until the finally block.
				/// </summary>
				internal void Borrar()
				{
					Documento.Database.DisableUndoRecording(true);
					// Erase protection is lifted before erasing and re-enabled in the finally
					// block, whether or not the erase succeeds.
					Documento.EraseProtection.Disable();
					try
					{
						try
						{
							using (var Transacción = Documento.Database.TransactionManager.StartTransaction())
							{
								MLeader = Transacción.GetObject(MLeader.ObjectId, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForWrite) as Autodesk.AutoCAD.DatabaseServices.MLeader;
								// AjusteAlMovimiento is detached before the erase so that it no
								// longer runs for this leader once it has been erased.
								MLeader.Modified -= AjusteAlMovimiento;
								// Each entity is erased in turn. If any GetObject or Erase call
								// throws an AutoCAD exception, none of the erases is committed.
								MLeader.Erase(true);
								Line = Transacción.GetObject(Line.ObjectId, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForWrite) as Autodesk.AutoCAD.DatabaseServices.Line;
								Line.Erase(true);
								MTextElevacion = Transacción.GetObject(MTextElevacion.ObjectId, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForWrite) as Autodesk.AutoCAD.DatabaseServices.MText;
								MTextElevacion.Erase(true);
								MTextProfundidad = Transacción.GetObject(MTextProfundidad.ObjectId, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForWrite) as Autodesk.AutoCAD.DatabaseServices.MText;
								MTextProfundidad.Erase(true);
								MTextArrastre = Transacción.GetObject(MTextArrastre.ObjectId, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForWrite) as Autodesk.AutoCAD.DatabaseServices.MText;
								MTextArrastre.Erase(true);
								Transacción.Commit();
							}
						}
						catch (Autodesk.AutoCAD.Runtime.Exception ex)
						{
							GALDANEX.WebService.SendException(System.Reflection.Assembly.GetExecutingAssembly(), ex, this);
						}
					}
					finally
					{
						Documento.Database.DisableUndoRecording(false);
						Documento.EraseProtection.Enable();
					}
				}
				/// <summary>
				/// Sets up the leader for a right-hand layout with a unit dogleg pointing along
				/// positive X. The line and texts are repositioned only when AjustarAlMovimiento is
				/// true.
				/// </summary>
				void AjustarPorLaDerecha(bool AjustarAlMovimiento = false)
				{
					Documento.Database.DisableUndoRecording(true);
					try
					{
						try
						{
							using (var Transacción = Documento.Database.TransactionManager.StartTransaction())
							{
								MLeader = Transacción.GetObject(MLeader.ObjectId, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForWrite) as Autodesk.AutoCAD.DatabaseServices.MLeader;
								MLeader.SetArrowSize(Indice, 0);
								// Unlike Actualizar, which zeroes the dogleg, this keeps a dogleg
								// of length 1. That shifts the start of the Line one unit right of
								// the last vertex.
								MLeader.DoglegLength = 1;
								MLeader.SetDogleg(Indice, new Autodesk.AutoCAD.Geometry.Vector3d(1, 0, 0));
								// Uses the same vertex rule as Actualizar: centre (10,5) with
								// Radio 2 gives a last vertex of (12,9).
								if (AjustarAlMovimiento)
								{
									MLeader.SetFirstVertex(Indice, new Autodesk.AutoCAD.Geometry.Point3d(Pozo.Centro.X, Pozo.Centro.Y, 0));
									MLeader.SetLastVertex(Indice, new Autodesk.AutoCAD.Geometry.Point3d(Pozo.Centro.X + Pozo.Radio, Pozo.Centro.Y + Pozo.Radio * 2, 0));
								}
								Line = Transacción.GetObject(Line.ObjectId, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForWrite) as Autodesk.AutoCAD.DatabaseServices.Line;
								MTextElevacion = Transacción.GetObject(MTextElevacion.ObjectId, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForWrite) as Autodesk.AutoCAD.DatabaseServices.MText;
								MTextProfundidad = Transacción.GetObject(MTextProfundidad.ObjectId, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForWrite) as Autodesk.AutoCAD.DatabaseServices.MText;
								MTextArrastre = Transacción.GetObject(MTextArrastre.ObjectId, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForWrite) as Autodesk.AutoCAD.DatabaseServices.MText;
								// The three MText attachment points are not set here, so the texts
								// keep whatever alignment they last had. With the example vertex,
								// the Line starts at (13,9).
								if (AjustarAlMovimiento)
								{
									Line.StartPoint = new Autodesk.AutoCAD.Geometry.Point3d(MLeader.GetLastVertex(Indice).X + MLeader.DoglegLength, MLeader.GetLastVertex(Indice).Y, 0);
									// The Line extends rightward by the wider of MTextElevacion
									// and MTextArrastre, as in the right-hand branch of
									// Actualizar.
									Line.EndPoint = new Autodesk.AutoCAD.Geometry.Point3d(Line.StartPoint.X + (MTextElevacion.ActualWidth > MTextArrastre.ActualWidth ? MTextElevacion.ActualWidth : MTextArrastre.ActualWidth), Line.StartPoint.Y, 0);
									MTextElevacion.Location = new Autodesk.AutoCAD.Geometry.Point3d(Line.StartPoint.X, Line.StartPoint.Y + PORCENTAJE_DE_SEPARACION * Pozo.SistemaDeRegulacion.EstiloDeTextoDePozosEtiquetas.Tamaño, 0);
									MTextProfundidad.Location = new Autodesk.AutoCAD.Geometry.Point3d(Line.EndPoint.X + PORCENTAJE_DE_SEPARACION * Pozo.SistemaDeRegulacion.EstiloDeTextoDePozosEtiquetas.Tamaño, Line.StartPoint.Y, 0);
									MTextArrastre.Location = new Autodesk.AutoCAD.Geometry.Point3d(Line.StartPoint.X, Line.StartPoint.Y - PORCENTAJE_DE_SEPARACION * Pozo.SistemaDeRegulacion.EstiloDeTextoDePozosEtiquetas.Tamaño, 0);
								}
								// When AjustarAlMovimiento is false, the leader's arrow and dogleg
								// settings are the only changes committed.
								Transacción.Commit();
							}
						}
						catch (Autodesk.AutoCAD.Runtime.Exception ex)
						{
							GALDANEX.WebService.SendException(System.Reflection.Assembly.GetExecutingAssembly(), ex, this);
						}
					}
					finally
					{
						Documento.Database.DisableUndoRecording(false);
					}
				}
				/// <summary>
				/// True when the ObjectId matches any of the five label entities; used to tell
				/// whether a database object belongs to this label.
				/// </summary>
				internal bool Contiene(Autodesk.AutoCAD.DatabaseServices.ObjectId ObjectId) => MLeader.ObjectId == ObjectId || Line.ObjectId == ObjectId || MTextElevacion.ObjectId == ObjectId || MTextProfundidad.ObjectId == ObjectId || MTextArrastre.ObjectId == ObjectId;
				#endregion Métodos
			}
		}
	}
}
