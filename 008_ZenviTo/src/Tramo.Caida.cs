/*
 * Manages the drop block drawn at the end of a pipe segment, together with its property label. The
 * constructor reuses the block whose handle is stored on the segment, or creates a hidden one. It
 * then builds the label, which reuses or creates a leader, an underline and two text entities, and
 * saves each handle in this object's properties so later loads find them again. Existe picks the
 * block definition from the segment's drop depth and calls Actualizar, which moves, rotates,
 * scales and restyles the block before updating the label. Each transaction here runs with undo
 * recording disabled and reports AutoCAD exceptions through the web service.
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
		internal partial class CaidaClass : GALDANEXObjeto
		{
			/// <summary>
			/// This is the block drawn for the drop. Each transaction opens it for write and
			/// reassigns the field to that opened instance.
			/// </summary>
			BlockReference BlockReference;

			internal readonly Tramo Tramo;

			internal const string HTPDUTipo = "ZenviToTramoCaida";
			internal override string GALDANEXTipo { get { return HTPDUTipo; } }

			/// <summary>
			/// Ties this object to its parent segment through the segment's handle.
			/// </summary>
			internal override string HandlePadre => Tramo.Handle;

			internal override DBObject DBObject => BlockReference;

			/// <summary>
			/// These are the default property values, and a new dictionary is built on each read.
			/// The handle entries hold no number until the constructors store one, so the lookups
			/// below fall through to creating new entities.
			/// </summary>
			protected override ObservableDictionary<string, string> DiccionarioDeGALDANEXPropiedades
			{
				get
				{
					ObservableDictionary<string, string> DiccionarioDeGALDANEXPropiedades = new ObservableDictionary<string, string>();

					DiccionarioDeGALDANEXPropiedades.Add("Insertada", "false");
					DiccionarioDeGALDANEXPropiedades.Add("Nombre", "GALDANEXCaidaLibre");
					DiccionarioDeGALDANEXPropiedades.Add("Profundidad", "0.0");
					DiccionarioDeGALDANEXPropiedades.Add("EtiquetaDePropiedadesMLeader", string.Empty);
					DiccionarioDeGALDANEXPropiedades.Add("EtiquetaDePropiedadesLine", string.Empty);
					DiccionarioDeGALDANEXPropiedades.Add("EtiquetaDePropiedadesMTextElevacion", string.Empty);
					DiccionarioDeGALDANEXPropiedades.Add("EtiquetaDePropiedadesMTextProfundidad", string.Empty);

					return DiccionarioDeGALDANEXPropiedades;
				}
			}

			internal bool Insertada
			{
				get
				{
					// A stored value that isn't a boolean is overwritten with "false" and read
					// back as false.
					return bool.TryParse(GALDANEXPropiedades["Insertada"], out bool Insertada) ? Insertada : Convert.ToBoolean(GALDANEXPropiedades["Insertada"] = "false");
				}
				set
				{
					GALDANEXPropiedades["Insertada"] = Convert.ToString(value);
				}
			}

			internal string Nombre
			{
				get
				{
					return GALDANEXPropiedades["Nombre"];
				}
				set
				{
					GALDANEXPropiedades["Nombre"] = value;
				}
			}

			/// <summary>
			/// Read from the block, so it reflects the last position that Actualizar wrote.
			/// </summary>
			internal Point3d Posicion { get { return BlockReference.Position; } }

			internal EtiquetaDePropiedadesClass EtiquetaDePropiedades;

			internal CaidaClass(Tramo Tramo) : base(Tramo.Documento)
			{
				this.Tramo = Tramo;

				// Undo recording is off for the whole construction, so creating or restyling the
				// block adds no undo step. The finally block turns it back on even after a
				// failure.
				Documento.Database.DisableUndoRecording(true);

				try
				{
					using (Transaction Transaction = Documento.Database.TransactionManager.StartTransaction())
					{
						BlockTable BlockTable = Transaction.GetObject(Documento.Database.BlockTableId, OpenMode.ForRead) as BlockTable;
						BlockTableRecord ModelSpace = Transaction.GetObject(BlockTable[BlockTableRecord.ModelSpace], OpenMode.ForWrite) as BlockTableRecord;

						// Reuse needs three things: the stored handle parses, it resolves in this
						// drawing, and the object it names is not erased. Otherwise a new block is
						// created.
						if (long.TryParse(Tramo.GALDANEXPropiedades["Caida"], out long Handle) && Tramo.Documento.Database.TryGetObjectId(new Handle(Handle), out ObjectId ObjectId) && !ObjectId.IsErased)
						{
							BlockReference = Transaction.GetObject(ObjectId, OpenMode.ForWrite) as BlockReference;

							BlockReference.Layer = Tramo.Red.Capa.Nombre;

							Tramo.Red.EstiloDeTramos.Aplicar(BlockReference);

							// A reused block is hidden here; Actualizar later sets its visibility
							// from Insertada.
							BlockReference.Visible = false;
						}
						else
						{
							// New blocks always start from the GALDANEXCaidaLibre definition,
							// placed at the segment's end point with Z set to 0. Existe may switch
							// the definition later.
							BlockReference = new BlockReference(new Point3d(Tramo.EndPoint.X, Tramo.EndPoint.Y, 0), BlockTable["GALDANEXCaidaLibre"]);

							BlockReference.Layer = Tramo.Red.Capa.Nombre;
							Tramo.Red.EstiloDeTramos.Aplicar(BlockReference);
							BlockReference.Rotation = Tramo.Angulo;
							BlockReference.ScaleFactors = new Scale3d(Tramo.Red.RadioDePozos);
							BlockReference.Visible = false;
							ModelSpace.AppendEntity(BlockReference);
							Transaction.AddNewlyCreatedDBObject(BlockReference, true);
							// Storing the handle on the segment lets the next construction find
							// this block instead of adding another.
							Tramo.GALDANEXPropiedades["Caida"] = Convert.ToString(BlockReference.Handle.Value);
						}

						Transaction.Commit();
					}
				}
				catch (Autodesk.AutoCAD.Runtime.Exception Excepcion)
				{
					GALDANEX.WebService.SendException(Assembly.GetExecutingAssembly(), Excepcion, this);
				}
				finally
				{
					Documento.Database.DisableUndoRecording(false);
				}

				InicializarGALDANEXPropiedades();

				// The label is built last because its constructor reads Posicion, so the block
				// must already be assigned.
				EtiquetaDePropiedades = new EtiquetaDePropiedadesClass(this);
			}

			/// <summary>
			/// Rewrites the block from the current segment and property state, then updates the
			/// label. Reposicionar is only passed on to the label.
			/// </summary>
			internal void Actualizar(bool ConservarCambiosDeUsuario = true, bool Reposicionar = false)
			{
				Documento.Database.DisableUndoRecording(true);

				try
				{
					using (Transaction Transaction = Documento.Database.TransactionManager.StartTransaction())
					{
						BlockTable BlockTable = Transaction.GetObject(Documento.Database.BlockTableId, OpenMode.ForRead) as BlockTable;

						BlockReference = Transaction.GetObject(BlockReference.ObjectId, OpenMode.ForWrite) as BlockReference;
						// Swapping the definition by name is how a Nombre set by Existe takes
						// effect; the name must exist in the block table.
						BlockReference.BlockTableRecord = BlockTable[Nombre];
						BlockReference.Layer = Tramo.Red.Capa.Nombre;

						// Style is reapplied only while the network layer is on. With the layer
						// off, the style is left untouched whatever the flags say.
						if (Tramo.Red.Capa.Encendida)
						{
							if (ConservarCambiosDeUsuario)
							{
								// When user changes are kept, the style is reapplied only if the
								// block shows none.
								if (!Tramo.Red.EstiloDeTramos.TieneCambiosDeUsuario(BlockReference))
									Tramo.Red.EstiloDeTramos.Aplicar(BlockReference);
							}
							else
								Tramo.Red.EstiloDeTramos.Aplicar(BlockReference);
						}

						// Position, rotation and scale are reset on every call from the segment's
						// end point, the segment's angle and RadioDePozos, overriding any manual
						// move.
						BlockReference.Position = new Point3d(Tramo.EndPoint.X, Tramo.EndPoint.Y, 0);
						BlockReference.Rotation = Tramo.Angulo;
						BlockReference.ScaleFactors = new Scale3d(Tramo.Red.RadioDePozos);
						// A block that is not inserted stays in the drawing but is hidden.
						BlockReference.Visible = Insertada;

						Transaction.Commit();
					}
				}
				catch (Autodesk.AutoCAD.Runtime.Exception Excepcion)
				{
					GALDANEX.WebService.SendException(Assembly.GetExecutingAssembly(), Excepcion, this);
				}
				finally
				{
					Documento.Database.DisableUndoRecording(false);
				}

				// This call sits outside the try, so the label is updated even if the block
				// transaction failed.
				EtiquetaDePropiedades.Actualizar(ConservarCambiosDeUsuario, Reposicionar);
			}

			internal void Borrar()
			{
				Documento.Database.DisableUndoRecording(true);
				// Erase protection is lifted only for this erase and is restored in finally.
				Documento.EraseProtection.Disable();

				try
				{
					using (Transaction Transaction = Documento.Database.TransactionManager.StartTransaction())
					{
						BlockReference = Transaction.GetObject(BlockReference.ObjectId, OpenMode.ForWrite) as BlockReference;
						BlockReference.Erase(true);
						Transaction.Commit();
					}
				}
				catch (Autodesk.AutoCAD.Runtime.Exception Excepcion)
				{
					GALDANEX.WebService.SendException(Assembly.GetExecutingAssembly(), Excepcion, this);
				}
				finally
				{
					Documento.Database.DisableUndoRecording(false);
					Documento.EraseProtection.Enable();
				}

				// The managed wrapper is disposed after the transaction ends, and the label is
				// erased afterwards through its own method.
				BlockReference.Dispose();

				EtiquetaDePropiedades.Borrar();
			}

			internal bool Contiene(ObjectId ObjectId)
			{
				// Returns true for the block itself or for any entity the label reports as its
				// own.
				return BlockReference.ObjectId.Equals(ObjectId) || EtiquetaDePropiedades.Contiene(ObjectId);
			}

			internal bool Existe()
			{
				// The definition is chosen from ProfundidadDeCaida. A depth of 0.3 falls in [0.01,
				// 0.5) and gives GALDANEXCaidaLibre; 0.8 gives GALDANEXCaidaAdosada; 0.005, a
				// negative depth or NaN hide the block. The method returns whether the drop is
				// inserted.
				if (Tramo.ProfundidadDeCaida >= 0.01 && Tramo.ProfundidadDeCaida < 0.5)
				{
					Nombre = "GALDANEXCaidaLibre";
					Insertada = true;
					// Passing false discards user style changes so the new definition gets the
					// full style; passing true repositions the label.
					Actualizar(false, true);
				}
				else if (Tramo.ProfundidadDeCaida >= 0.5)
				{
					Nombre = "GALDANEXCaidaAdosada";
					Insertada = true;
					Actualizar(false, true);
				}
				else
				{
					Insertada = false;
					// Actualizar(false) already updates the label with user changes discarded. The
					// label is then updated a second time with user changes kept and no
					// repositioning.
					Actualizar(false);
					EtiquetaDePropiedades.Actualizar(true, false);
				}

				return Insertada;
			}

			internal partial class EtiquetaDePropiedadesClass
			{
				const double PORCENTAJE_DE_SEPARACION = 0.25;

				MLeader MLeader;
				Autodesk.AutoCAD.DatabaseServices.Line Line;
				MText MTextArrastre;
				MText MTextProfundidad;

				internal readonly CaidaClass Caida;
				/// <summary>
				/// Index of the leader line whose vertices position the label.
				/// </summary>
				internal int Indice;

				internal EtiquetaDePropiedadesClass(CaidaClass Caida)
				{
					this.Caida = Caida;

					Caida.Documento.Database.DisableUndoRecording(true);

					try
					{
						using (Transaction Transaction = Caida.Documento.Database.TransactionManager.StartTransaction())
						{
							BlockTable BlockTable = Transaction.GetObject(Caida.Documento.Database.BlockTableId, OpenMode.ForRead) as BlockTable;
							BlockTableRecord ModelSpace = Transaction.GetObject(BlockTable[BlockTableRecord.ModelSpace], OpenMode.ForWrite) as BlockTableRecord;

							if (long.TryParse(Caida.GALDANEXPropiedades["EtiquetaDePropiedadesMLeader"], out long Handle) && Caida.Documento.Database.TryGetObjectId(new Handle(Handle), out ObjectId ObjectId) && !ObjectId.IsErased)
							{
								MLeader = Transaction.GetObject(ObjectId, OpenMode.ForWrite) as MLeader;
								MLeader.Layer = Caida.Tramo.Red.Capa.Nombre;
								// A reused leader takes line index 0, while a new leader takes
								// whatever AddLeaderLine returns.
								Indice = 0;
							}
							else
							{
								MLeader = new MLeader();

								MLeader.PostMLeaderToDb(Caida.Documento.Database);
								MLeader.Layer = Caida.Tramo.Red.Capa.Nombre;
								Caida.Tramo.Red.EstiloDeTramosCaidasEtiquetas.Aplicar(MLeader);
								MLeader.Visible = false;
								// With no content, the leader only draws a line; the label text
								// lives in the separate MText entities.
								MLeader.ContentType = ContentType.NoneContent;

								// With the dogleg off and an arrow size of 0, the leader is a bare
								// line running from the block to the label.
								MLeader.EnableDogleg = false;
								Indice = MLeader.AddLeaderLine(MLeader.AddLeader());
								MLeader.SetArrowSize(Indice, 0);
								MLeader.AddFirstVertex(Indice, new Point3d(Caida.Posicion.X, Caida.Posicion.Y, 0));
								// The last vertex is offset from the block by one label text
								// height. Its direction comes from the segment angle shifted by a
								// fixed constant, so the label turns with the segment.
								double X = Caida.Posicion.X - (Caida.Tramo.Red.EstiloDeTextoDeTramosCaidasEtiquetas.Tamaño) * Math.Cos(Caida.Tramo.Angulo - 4.1015237422);
								double Y = Caida.Posicion.Y + (Caida.Tramo.Red.EstiloDeTextoDeTramosCaidasEtiquetas.Tamaño) * Math.Sin(Caida.Tramo.Angulo + 4.1015237422);
								MLeader.AddLastVertex(Indice, new Point3d(X, Y, 0));

								Transaction.AddNewlyCreatedDBObject(MLeader, true);

								GuardarGALDANEXPropiedades(MLeader, "ZenviTo", "ZenviToTramoCaidaEtiquetaDePropiedadesMLeader", Caida.Handle);
								// Storing the handle lets the next construction reuse this leader
								// instead of creating another.
								Caida.GALDANEXPropiedades["EtiquetaDePropiedadesMLeader"] = Convert.ToString(MLeader.Handle.Value);
							}

							if (long.TryParse(Caida.GALDANEXPropiedades["EtiquetaDePropiedadesLine"], out Handle) && Caida.Documento.Database.TryGetObjectId(new Handle(Handle), out ObjectId) && !ObjectId.IsErased)
							{
								Line = Transaction.GetObject(ObjectId, OpenMode.ForWrite) as Autodesk.AutoCAD.DatabaseServices.Line;
								Line.Layer = Caida.Tramo.Red.Capa.Nombre;
							}
							else
							{
								Line = new Autodesk.AutoCAD.DatabaseServices.Line();

								Line.Layer = Caida.Tramo.Red.Capa.Nombre;
								Caida.Tramo.Red.EstiloDeTramosCaidasEtiquetas.Aplicar(Line);

								Line.StartPoint = new Point3d(MLeader.GetLastVertex(Indice).X, MLeader.GetLastVertex(Indice).Y, 0);
								// A new underline starts at the leader's last vertex and runs 6
								// units to the left.
								Line.EndPoint = new Point3d(MLeader.GetLastVertex(Indice).X - 6, MLeader.GetLastVertex(Indice).Y, 0);
								Line.Visible = false;
								ModelSpace.AppendEntity(Line);

								Transaction.AddNewlyCreatedDBObject(Line, true);

								GuardarGALDANEXPropiedades(Line, "ZenviTo", "ZenviToTramoCaidaEtiquetaDePropiedadesLine", Caida.Handle);
								Caida.GALDANEXPropiedades["EtiquetaDePropiedadesLine"] = Convert.ToString(Line.Handle.Value);
							}

							// The arrastre text is stored under the
							// EtiquetaDePropiedadesMTextElevacion key, so its lookup must use that
							// key.
							if (long.TryParse(Caida.GALDANEXPropiedades["EtiquetaDePropiedadesMTextElevacion"], out Handle) && Caida.Documento.Database.TryGetObjectId(new Handle(Handle), out ObjectId) && !ObjectId.IsErased)
							{
								MTextArrastre = Transaction.GetObject(ObjectId, OpenMode.ForWrite) as MText;
								MTextArrastre.Layer = Caida.Tramo.Red.Capa.Nombre;
							}
							else
							{
								MTextArrastre = new MText();

								MTextArrastre.Layer = Caida.Tramo.Red.Capa.Nombre;
								Caida.Tramo.Red.EstiloDeTramosCaidasEtiquetas.Aplicar(MTextArrastre);

								Caida.Tramo.Red.EstiloDeTextoDeTramosCaidasEtiquetas.Aplicar(MTextArrastre);
								// This text starts with a placeholder of 0.00, while the
								// profundidad text starts empty.
								MTextArrastre.Contents = "0.00";
								MTextArrastre.Visible = false;
								ModelSpace.AppendEntity(MTextArrastre);

								Transaction.AddNewlyCreatedDBObject(MTextArrastre, true);

								GuardarGALDANEXPropiedades(MTextArrastre, "ZenviTo", "ZenviToTramoCaidaEtiquetaDePropiedadesMTextArrastre", Caida.Handle);
								Caida.GALDANEXPropiedades["EtiquetaDePropiedadesMTextElevacion"] = Convert.ToString(MTextArrastre.Handle.Value);
							}

							if (long.TryParse(Caida.GALDANEXPropiedades["EtiquetaDePropiedadesMTextProfundidad"], out Handle) && Caida.Documento.Database.TryGetObjectId(new Handle(Handle), out ObjectId) && !ObjectId.IsErased)
							{
								MTextProfundidad = Transaction.GetObject(ObjectId, OpenMode.ForWrite) as MText;
								MTextProfundidad.Layer = Caida.Tramo.Red.Capa.Nombre;
							}
							else
							{
								MTextProfundidad = new MText();

								MTextProfundidad.Layer = Caida.Tramo.Red.Capa.Nombre;
								Caida.Tramo.Red.EstiloDeTramosCaidasEtiquetas.Aplicar(MTextProfundidad);

								Caida.Tramo.Red.EstiloDeTextoDeTramosCaidasEtiquetas.Aplicar(MTextProfundidad);
								MTextProfundidad.Contents = "";
								MTextProfundidad.Visible = false;
								ModelSpace.AppendEntity(MTextProfundidad);

								Transaction.AddNewlyCreatedDBObject(MTextProfundidad, true);

								GuardarGALDANEXPropiedades(MTextProfundidad, "ZenviTo", "ZenviToTramoCaidaEtiquetaDePropiedadesMTextProfundidad", Caida.Handle);
								Caida.GALDANEXPropiedades["EtiquetaDePropiedadesMTextProfundidad"] = Convert.ToString(MTextProfundidad.Handle.Value);
							}

							// The subscription happens on every construction, for reused and new
							// leaders alike, so any change to the leader runs AjusteAlMovimiento.
							MLeader.Modified += new EventHandler(AjusteAlMovimiento);

							Transaction.Commit();
						}
					}
					catch (Autodesk.AutoCAD.Runtime.Exception Excepcion)
					{
						GALDANEX.WebService.SendException(Assembly.GetExecutingAssembly(), Excepcion, this);
					}
					finally
					{
						Caida.Documento.Database.DisableUndoRecording(false);
					}
				}
			}
		}
    }
}
