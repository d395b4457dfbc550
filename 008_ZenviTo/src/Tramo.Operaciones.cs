/*
 * Operations on a Tramo and the static commands that drive them. Instance methods test whether a
 * drawing entity belongs to the Tramo, whether a point lies on its Line, and switch its highlight
 * and Cabeza de Atarjea. They also keep lists of point flows (gastos puntuales) whose handles are
 * saved as one underscore-joined string in GALDANEXPropiedades and read back from the database.
 * Each static command loops: it asks the user to pick a Tramo, rejects Tramos tied to a Sistema de
 * Regulación, applies the change, and repeats until the selection comes back null or a prompt is
 * cancelled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using ZenviTo.Properties;
using System.Windows.Forms;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using GeometryExtensions;
using BraroMex;

namespace ZenviTo
{
	/// <summary>
	/// Esta clase define Tramos de Red.
	/// </summary>
	internal partial class Tramo : GALDANEXObjeto
	{
		#region Métodos

		/// <summary>
		/// Determina si el Tramo contiene el ObjectID.
		/// </summary>
		/// <param name="ObjectId">ObjectID que desea evaluar.</param>
		internal bool Contiene(ObjectId ObjectId)
		{
			// True when the id is the Tramo's Line, its flow-direction or Cabeza de Atarjea
			// entity, or when the Caida, the property labels or any pluvial point flow reports
			// that it contains the id.
			if (
				 Line.ObjectId.Equals(ObjectId) ||
				 SentidoDeFlujo.ObjectId.Equals(ObjectId) ||
				 CabezaDeAtarjea.ObjectId.Equals(ObjectId) ||
				 Caida.Contiene(ObjectId) ||
				 EtiquetasDePropiedades.Contiene(ObjectId) ||
				 GastosPuntualesPluviales.Exists(GPP => GPP.Contiene(ObjectId))
			 ) { return true; } else { return false; }
		}

		/// <summary>
		/// Determina si el punto está sobre la Línea del Tramo.
		/// </summary>
		/// <param name="Point">Punto que desea evaluar.</param>
		internal bool PuntoDentro(Point3d Point)
		{
			// Bounding-box test on X, written for either order of start and end, so a line drawn
			// right-to-left also works. A point outside the X range is rejected before any
			// arithmetic.
			if (Line.StartPoint.X <= Point.X && Point.X <= Line.EndPoint.X ||
				 Line.EndPoint.X <= Point.X && Point.X <= Line.StartPoint.X)
			{ } else
			{ return false; }
			// Same test on Y. Together with the X test it keeps points on the extension of the
			// line beyond its ends from passing.
			if (Line.StartPoint.Y <= Point.Y && Point.Y <= Line.EndPoint.Y ||
				 Line.EndPoint.Y <= Point.Y && Point.Y <= Line.StartPoint.Y)
			{ } else
			{ return false; }
			// Absolute cross product of the vectors from the point to each end. This is twice the
			// area of the triangle they form, so it is zero when the point is exactly collinear
			// with the Line.
			double productoCruz = Math.Abs((Line.StartPoint.X - Point.X) * (Line.EndPoint.Y - Point.Y) - (Line.StartPoint.Y - Point.Y) * (Line.EndPoint.X - Point.X));
			// The deltas are rounded to int, so the tolerance scales with the squared length
			// rounded to whole units. A line shorter than half a unit on both axes gets dx = dy =
			// 0, a tolerance of 0, and no point passes.
			int dx = Convert.ToInt32(Line.EndPoint.X - Line.StartPoint.X);
			int dy = Convert.ToInt32(Line.EndPoint.Y - Line.StartPoint.Y);
			// The cross product equals perpendicular distance times length, so the allowed
			// distance is about 0.000003 × length. Example: Line (0,0)-(100,0), point (50,0.0002):
			// cross = 0.02, tolerance = 0.000003 × 10000 = 0.03, so the point counts as on the
			// line.
			double tolerancia = 0.000003 * (dx * dx + dy * dy);
			return productoCruz < tolerancia;
		}

		/// <summary>
		/// Determina si el Tramo es paralelo.
		/// </summary>
		/// <param name="Tramo">Tramo con respecto al cual se desea evaluar.</param>
		internal bool Paralelo(Tramo Tramo) => Line.Parallel(Tramo.Line);

		/// <summary>
		/// Obtiene las intersecciones del Tramo con la Línea.
		/// </summary>
		/// <param name="Line">Línea con respecto a la cual se desea evaluar.</param>
		/// <param name="Point3dCollection">Colección de Point3d donde se agregan las intersecciones.</param>
		internal void Interseccion(Line Line, Point3dCollection Point3dCollection) => this.Line.IntersectWith(Line, Intersect.OnBothOperands, Point3dCollection, IntPtr.Zero, IntPtr.Zero);

		/// <summary>
		/// Deselecciona el Tramo.
		/// </summary>
		internal Tramo Deseleccionar()
		{
			// Returns the same Tramo so the call can be chained.
			Line.Unhighlight();
			return this;
		}

		/// <summary>
		/// Selecciona el Tramo.
		/// </summary>
		internal Tramo Seleccionar()
		{
			Line.Highlight();
			return this;
		}

		/// <summary>
		/// Inserta Cabeza de Atarjea.
		/// </summary>
		internal void InsertarCabezaDeAtarjea()
		{
			// The flag is set before Actualizar so the Tramo redraws with the cabeza. The start
			// Pozo is then refreshed so it matches the new state.
			UsarCabezaDeAtarjea = true;
			Actualizar(true, false);
			PozoInicial.Actualizar(true, false);
		}

		/// <summary>
		/// Elimina Cabeza de Atarjea.
		/// </summary>
		internal void RemoveCabezaDeAtarjea()
		{
			// The flag is cleared first so that CabezaDeAtarjea.Actualizar sees it off. The Tramo
			// and then its start Pozo are refreshed afterwards.
			UsarCabezaDeAtarjea = false;
			CabezaDeAtarjea.Actualizar(true);
			Actualizar(true, false);
			PozoInicial.Actualizar(true, false);
		}

		#region Gastos Puntuales Sanitarios

		/// <summary>
		/// Agrega un Gasto Puntual Sanitario a el Tramo.
		/// </summary>
		/// <param name="GastoPuntualSanitario">Gasto Puntual Sanitario que desea agregar a el Tramo.</param>
		internal GastoPuntualSanitarioClass AgregarGastoPuntualSanitario(FormularioParaGastosPuntualesSanitarios.GastoPuntualSanitario GastoPuntualSanitario)
		{
			// After the new flow is added, the stored property is rebuilt from the whole list. For
			// example, handles 4021 and 4022 are saved as "4021_4022". The returned object is the
			// one just added.
			GastosPuntualesSanitarios.Add(new GastoPuntualSanitarioClass(this, GastoPuntualSanitario));
			GALDANEXPropiedades["GastosPuntualesSanitarios"] = string.Join("_", GastosPuntualesSanitarios.Select(GPS => GPS.Handle));
			return GastosPuntualesSanitarios.Last();
		}

		/// <summary>
		/// Borra los Gastos Puntuales Sanitarios correspondientes a el Tramo.
		/// </summary>
		internal void BorrarGastosPuntualesSanitarios()
		{
			// Each flow is deleted from the drawing before the list is emptied. The property is
			// set to empty so that a later recovery finds nothing.
			GastosPuntualesSanitarios.ForEach(GPS => GPS.Borrar());
			GastosPuntualesSanitarios.Clear();
			GALDANEXPropiedades["GastosPuntualesSanitarios"] = string.Empty;
		}

		/// <summary>
		/// Recupera los Gastos Puntuales Sanitarios correspondientes a el Tramo.
		/// </summary>
		internal void RecuperarGastosPuntualesSanitarios()
		{
			// The empty check avoids splitting an empty property. Recovered flows are appended to
			// the list as it stands.
			string propiedad = GALDANEXPropiedades["GastosPuntualesSanitarios"];
			if (propiedad.Length > 0)
			{
				string[] handles = propiedad.Split('_');
				foreach (string handle in handles)
				{
					// Each piece must parse as a long to become a Handle. Pieces that don't parse,
					// don't resolve to an ObjectId, or point to an erased object are skipped
					// silently.
					if (long.TryParse(handle, out long valor))
					{
						if (Documento.Database.TryGetObjectId(new Handle(valor), out ObjectId ObjectId))
							if (!ObjectId.IsErased)
								GastosPuntualesSanitarios.Add(new GastoPuntualSanitarioClass(this, ObjectId));
					}
				}
			}
		}

		#endregion

		#region Gastos Puntuales Pluviales

		/// <summary>
		/// Agrega un Gasto Puntual Pluvial a el Tramo.
		/// </summary>
		/// <param name="GastoPuntualPluvial">Gasto Puntual Pluvial que desea agregar a el Tramo.</param>
		internal GastoPuntualPluvialClass AgregarGastoPuntualPluvial(GastoPuntualPluvialEnTramo GastoPuntualPluvial)
		{
			// Besides the Tramo's own list, the new flow is registered in the document-wide map
			// keyed by its handle. AddIfNotExists leaves an existing entry for that handle
			// untouched.
			GastosPuntualesPluviales.Add(new GastoPuntualPluvialClass(this, GastoPuntualPluvial));
			Documento.GastosPuntualesPluvialesEnTramos.AddIfNotExists(GastosPuntualesPluviales.Last().Handle, GastosPuntualesPluviales.Last());
			GALDANEXPropiedades["GastosPuntualesPluviales"] = string.Join("_", GastosPuntualesPluviales.Select(GPP => GPP.Handle));
			return GastosPuntualesPluviales.Last();
		}

		/// <summary>
		/// Borra los Gastos Puntuales Pluviales correspondientes a el Tramo.
		/// </summary>
		internal void BorrarGastosPuntualesPluviales()
		{
			// Each flow is removed from the document-wide map before it is deleted, so the map
			// holds no entry for an erased flow.
			GastosPuntualesPluviales.ForEach(GastoPuntualPluvial =>
			{
				Documento.GastosPuntualesPluvialesEnTramos.RemoveIfExists(GastoPuntualPluvial.Handle);
				GastoPuntualPluvial.Borrar();
			});
			GastosPuntualesPluviales.Clear();
			GALDANEXPropiedades["GastosPuntualesPluviales"] = string.Empty;
		}

		/// <summary>
		/// Recupera los Gastos Puntuales Pluviales correspondientes a el Tramo.
		/// </summary>
		internal void RecuperarGastosPuntualesPluviales()
		{
			// Same parsing and skipping rules as the sanitary recovery. Entries are appended to
			// GastosPuntualesPluviales.
			string propiedad = GALDANEXPropiedades["GastosPuntualesPluviales"];
			if (propiedad.Length > 0)
			{
				string[] handles = propiedad.Split('_');
				foreach (string handle in handles)
				{
					if (long.TryParse(handle, out long valor))
					{
						if (Documento.Database.TryGetObjectId(new Handle(valor), out ObjectId ObjectId))
							if (!ObjectId.IsErased)
								GastosPuntualesPluviales.Add(new GastoPuntualPluvialClass(this, ObjectId));
					}
				}
			}
		}

		/// <summary>
		/// Agrega un Gasto Puntual Pluvial en Cuenca a el Tramo.
		/// </summary>
		/// <param name="GastoPuntualPluvialEnCuenca">Gasto Puntual Pluvial en Cuenca que desea agregar a el Tramo.</param>
		internal void AgregarGastoPuntualPluvial(GastoPuntualPluvialEnCuenca GastoPuntualPluvialEnCuenca)
		{
			// A flow on a Cuenca is not kept in the Tramo's lists. It only links the Cuenca back
			// to this Tramo.
			GastoPuntualPluvialEnCuenca.Cuenca.Tramo = this;
		}

		/// <summary>
		/// Borra los Gastos Puntuales Pluviales en Cuencas correspondientes a el Tramo.
		/// </summary>
		internal void BorrarGastosPuntualesPluvialesEnCuencas()
		{
			// Clears the back-link on every Cuenca currently listed for this Tramo.
			Cuencas.ForEach(C => C.Tramo = null);
		}

		#endregion

		#region Funciones Estáticas

		/// <summary>
		/// Calcula el Sentido de Flujo de un Tramo.
		/// </summary>
		/// <param name="Documento">Documento en el que se desea ejecutar el Método.</param>
		internal static void CalcularSentidoDeFlujo(Documento Documento)
		{
			(Red Red, PromptEntityResult PromptEntityResult) = Documento.SeleccionaRed("Seleccione cualquier elemento de la Red:", "Debe seleccionar cualquier elemento de la Red:");
			// A null Red means nothing usable was picked, and the command ends without changes.
			if (Red is null)
				return;
			Red.CalcularSentidoDeFlujo();
		}

		/// <summary>
		/// Invierte el Sentido de Flujo de un Tramo.
		/// </summary>
		/// <param name="Documento">Documento en el que se desea ejecutar el Método.</param>
		internal static void InvertirSentido(Documento Documento)
		{
			// The loop lets the user invert several Tramos in a row. A null pick ends the command.
			while (true)
			{
				(Tramo Tramo, PromptEntityResult PromptEntityResult) = Documento.SeleccionaTramo("Seleccione el Tramo:", "Debe seleccionar el Tramo:");
				if (Tramo is null)
					return;
				// Inverting requires the Red to be showing its flow direction. Otherwise the
				// command stops with a warning.
				if (Tramo.Red.UsarSentidoDeFlujo == false)
				{
					MyMessageBox.Show(@"Red", @"Necesita mostrar Sentido de Flujo de la Red [" + Tramo.Red.Sufijo + @"].", MyMessageBoxIcon.Exclamation);
					return;
				}
				// If either end Pozo belongs to a regulation system, the command stops. The ??
				// picks the start Pozo's regulation Pozo first and falls back to the end Pozo's,
				// to name the system in the message.
				if (Tramo.PozoInicial.TienePozoDeRegulacion || Tramo.PozoFinal.TienePozoDeRegulacion)
				{
					SistemaDeRegulacion.Pozo PozoDeRegulacion = Tramo.PozoInicial.PozoDeRegulacion ?? Tramo.PozoFinal.PozoDeRegulacion;
					MyMessageBox.Show(@"Tramo", @"El Tramo [" + Tramo.Id + @"] esta conectado al Sistema de Regulación ["
						+ PozoDeRegulacion.SistemaDeRegulacion.Sufijo + @"]." + MyMessageBox.NewLineX2
						+ @"No se permite Invertir Sentido de Flujo.", MyMessageBoxIcon.Exclamation);
					return;
				}
				// Only reached when both checks pass. After it, the loop returns to the selection
				// prompt.
				Tramo.SentidoDeFlujo.Invertir();
			}
		}

		/// <summary>
		/// Incerta Cabeza de Atarjea a un Tramo.
		/// </summary>
		/// <param name="Documento">Documento en el que se desea ejecutar el Método.</param>
		internal static void InsertarCabezaDeAtarjea(Documento Documento)
		{
			// Same selection loop and the same two guards as the flow-inversion command, applied
			// before inserting the Cabeza de Atarjea.
			while (true)
			{
				(Tramo Tramo, PromptEntityResult PromptEntityResult) = Documento.SeleccionaTramo("Seleccione el Tramo:", "Debe Seleccionar el Tramo:");
				if (Tramo is null)
					return;
				if (Tramo.Red.UsarSentidoDeFlujo == false)
				{
					MyMessageBox.Show(@"Red", @"Necesita mostrar Sentido de Flujo de la Red [" + Tramo.Red.Sufijo + @"].", MyMessageBoxIcon.Exclamation);
					return;
				}
				if (Tramo.PozoInicial.TienePozoDeRegulacion || Tramo.PozoFinal.TienePozoDeRegulacion)
				{
					SistemaDeRegulacion.Pozo PozoDeRegulacion = Tramo.PozoInicial.PozoDeRegulacion ?? Tramo.PozoFinal.PozoDeRegulacion;
					MyMessageBox.Show(@"Tramo", @"El Tramo [" + Tramo.Id + @"] esta conectado al Sistema de Regulación ["
						+ PozoDeRegulacion.SistemaDeRegulacion.Sufijo + @"]." + MyMessageBox.NewLineX2
						+ @"No se permite Insertar Cabeza de Atarjea.", MyMessageBoxIcon.Exclamation);
					return;
				}
				// Sets the flag and refreshes both the Tramo and its start Pozo.
				Tramo.InsertarCabezaDeAtarjea();
			}
		}

		/// <summary>
		/// Elimina Cabeza de Atarjea de un Tramo.
		/// </summary>
		/// <param name="Documento">Documento en el que se desea ejecutar el Método.</param>
		internal static void EliminarCabezaDeAtarjea(Documento Documento)
		{
			while (true)
			{
				(Tramo Tramo, PromptEntityResult PromptEntityResult) = Documento.SeleccionaTramo("Seleccione el Tramo:", "Debe Seleccionar el Tramo:");
				if (Tramo is null)
					return;
				// Removal is refused when the Tramo has no Cabeza de Atarjea, and the command
				// ends.
				if (Tramo.UsarCabezaDeAtarjea == false)
				{
					MyMessageBox.Show(@"Tramo", @"No es posible remover Cabeza de Atarjea.", MyMessageBoxIcon.Exclamation);
					return;
				}
				Tramo.RemoveCabezaDeAtarjea();
			}
		}

		/// <summary>
		/// Elimina un Tramo.
		/// </summary>
		/// <param name="Documento">Documento en el que se desea ejecutar el Método.</param>
		internal static void Eliminar(Documento Documento)
		{
			// Checks run in order: regulation systems assigned to the Tramo, then a regulation
			// Pozo at either end, which both abort the command. Next come confirmations for
			// existing sanitary and pluvial flows and a final confirmation. Answering No to any of
			// these returns to the selection prompt instead of ending.
			while (true)
			{
				(Tramo Tramo, PromptEntityResult PromptEntityResult) = Documento.SeleccionaTramo("Seleccione un Tramo:", "Debe Seleccionar un Tramo:");
				if (Tramo is null)
					return;
				if (Tramo.TieneSistemasDeRegulacion)
				{
					// Lists every assigned Sistema de Regulación, one per line, so the user knows
					// which ones to delete first.
					string mensaje = @"El Tramo [" + Tramo.Id + @"] tiene asignados a los siguientes Sistemas de Regulación:" + MyMessageBox.NewLineX2 +
					string.Join(Environment.NewLine, Tramo.SistemasDeRegulacion.Select(SR => @"Sistema de Regulación [" + SR.Sufijo + @"]")) + MyMessageBox.NewLineX2
					+ @"Debe eliminar a los Sistemas de Regulación antes de Eliminar a el Tramo.";
					MyMessageBox.Show(@"Tramo", mensaje, MyMessageBoxIcon.Exclamation);
					return;
				}
				if (Tramo.PozoInicial.TienePozoDeRegulacion || Tramo.PozoFinal.TienePozoDeRegulacion)
				{
					SistemaDeRegulacion.Pozo PozoDeRegulacion = Tramo.PozoInicial.PozoDeRegulacion ?? Tramo.PozoFinal.PozoDeRegulacion;
					MyMessageBox.Show(@"Tramo", @"El Tramo [" + Tramo.Id + @"] esta conectado al Sistema de Regulación ["
						+ PozoDeRegulacion.SistemaDeRegulacion.Sufijo + @"]." + MyMessageBox.NewLineX2
						+ @"No es posible Eliminarlo.", MyMessageBoxIcon.Exclamation);
					return;
				}
				if (Tramo.TieneGastosPuntualesSanitarios)
				{
					if ((DialogResult)MyMessageBox.Show(@"Tramo", @"El Tramo [" + Tramo.Id + @"] tiene Gastos Puntuales Sanitarios." + Environment.NewLine +
					@"¿Deseas continuar?", MyMessageBoxIcon.Question, MyMessageBoxButtons.YesNo) != DialogResult.Yes)
						continue;
				}
				if (Tramo.TieneGastosPuntualesPluviales)
				{
					if ((DialogResult)MyMessageBox.Show(@"Tramo", @"El Tramo [" + Tramo.Id + @"] tiene Gastos Puntuales Pluviales." + Environment.NewLine +
					@"¿Desea continuar?", MyMessageBoxIcon.Question, MyMessageBoxButtons.YesNo) != DialogResult.Yes)
						continue;
				}
				if ((DialogResult)MyMessageBox.Show(@"Tramo", @"¿Realmente desea eliminar el Tramo [" + Tramo.Id + @"]?", MyMessageBoxIcon.Question, MyMessageBoxButtons.YesNo) != DialogResult.Yes)
					continue;
				// The Red and both Pozos are captured before the Tramo is deleted, because they
				// are needed to clean up afterwards.
				Red Red = Tramo.Red;
				Pozo PozoInicial = Tramo.PozoInicial;
				// Entries in the start Pozo's Tramos whose TramoBase is this Tramo are removed
				// from that list.
				for (int i = 0; i < PozoInicial.Tramos.Count; i++)
				{
					if (PozoInicial.Tramos[i].TramoBase == Tramo)
						PozoInicial.Tramos.Remove(PozoInicial.Tramos[i]);
				}
				// A Pozo left with no Tramos is deleted from the Red. Otherwise it is refreshed to
				// reflect the lost connection.
				if (PozoInicial.Tramos.Empty())
					Red.BorrarPozo(PozoInicial);
				else
					PozoInicial.Actualizar(true, false);
				Pozo PozoFinal = Tramo.PozoFinal;
				// Same cleanup for the end Pozo.
				for (int i = 0; i < PozoFinal.Tramos.Count; i++)
				{
					if (PozoFinal.Tramos[i].TramoBase == Tramo)
						PozoFinal.Tramos.Remove(PozoFinal.Tramos[i]);
				}
				if (PozoFinal.Tramos.Empty())
					Red.BorrarPozo(PozoFinal);
				else
					PozoFinal.Actualizar(true, false);
				// The Tramo is deleted after both Pozos are handled. If the Red is left with no
				// Pozos, the Red itself is removed from the document.
				Red.BorrarTramo(Tramo);
				if (Red.Pozos.Empty())
					Documento.BorrarRed(Red);
			}
		}

		/// <summary>
		/// Indica Unidades Drenadas a un Tramo.
		/// </summary>
		/// <param name="Documento">Documento en el que se desea ejecutar el Método.</param>
		internal static void IndicarUnidadesDrenadas(Documento Documento)
		{
			// Loops over Tramos for drained units. Unlike inversion, this command does not require
			// the flow direction to be shown.
			while (true)
			{
				(Tramo Tramo, PromptEntityResult PromptEntityResult) = Documento.SeleccionaTramo("Seleccione el Tramo:", "Debe Seleccionar el Tramo:");
				if (Tramo is null)
					return;
				if (Tramo.PozoInicial.TienePozoDeRegulacion || Tramo.PozoFinal.TienePozoDeRegulacion)
				{
					SistemaDeRegulacion.Pozo PozoDeRegulacion = Tramo.PozoInicial.PozoDeRegulacion ?? Tramo.PozoFinal.PozoDeRegulacion;
					MyMessageBox.Show(@"Tramo", @"El Tramo [" + Tramo.Id + @"] esta conectado al Sistema de Regulación ["
						+ PozoDeRegulacion.SistemaDeRegulacion.Sufijo + @"]." + MyMessageBox.NewLineX2
						+ @"No se permite Asignar Unidades Drenadas.", MyMessageBoxIcon.Exclamation);
					return;
				}
				// Highlighted while the prompt is open so the user sees which Tramo is being
				// edited. The current value is offered as the default.
				Tramo.Seleccionar();
				PromptDoubleResult PromptDoubleResult = Documento.IndicaNumero(@"Indique unidades drenadas (UD) o", Tramo.UnidadesDrenadas,
				false, new string[] { @"Mostrar", @"Ocultar" }, @"Mostrar");
				// Typing a number stores it and turns its display on.
				if (PromptDoubleResult.Status == PromptStatus.OK)
				{
					Tramo.UnidadesDrenadas = PromptDoubleResult.Value;
					Tramo.MostrarUnidadesDrenadas = true;
				} else if (PromptDoubleResult.Status == PromptStatus.Keyword)
				{
					// A keyword changes only the display flag. Limpiar also resets the value to 0.
					switch (PromptDoubleResult.StringResult)
					{
					case (@"Mostrar"):
						Tramo.MostrarUnidadesDrenadas = true;
						break;
					case (@"Ocultar"):
						Tramo.MostrarUnidadesDrenadas = false;
						break;
					case (@"Limpiar"):
						Tramo.UnidadesDrenadas = 0;
						Tramo.MostrarUnidadesDrenadas = false;
						break;
					}
				} else
				{
					// Any other status (cancel, none, error) unhighlights the Tramo and leaves the
					// loop.
					Tramo.Deseleccionar();
					break;
				}
				// After a successful entry the Tramo is unhighlighted and its labels are redrawn
				// to show the new value or visibility.
				Tramo.Deseleccionar();
				Tramo.EtiquetasDePropiedades.Actualizar(true, false);
			}
		}

		/// <summary>
		/// Indica Gasto Puntual Sanitario a un Tramo.
		/// </summary>
		/// <param name="Documento">Documento en el que se desea ejecutar el Método.</param>
		internal static void IndicarGastoPuntualSanitario(Documento Documento)
		{
			while (true)
			{
				(Tramo Tramo, PromptEntityResult PromptEntityResult) = Documento.SeleccionaTramo("Seleccione el Tramo:", "Debe Seleccionar el Tramo:");
				if (Tramo is null)
					return;
				// Same regulation-system guard as the other commands. It ends the whole command,
				// not just this pick.
				if (Tramo.PozoInicial.TienePozoDeRegulacion || Tramo.PozoFinal.TienePozoDeRegulacion)
				{
					SistemaDeRegulacion.Pozo PozoDeRegulacion = Tramo.PozoInicial.PozoDeRegulacion ?? Tramo.PozoFinal.PozoDeRegulacion;
					MyMessageBox.Show(@"Tramo", @"El Tramo [" + Tramo.Id + @"] esta conectado al Sistema de Regulación ["
						+ PozoDeRegulacion.SistemaDeRegulacion.Sufijo + @"]." + MyMessageBox.NewLineX2
						+ @"No se permite Asignar Gasto Puntual Sanitario.", MyMessageBoxIcon.Exclamation);
					return;
				}
				Tramo.Seleccionar();
				// Añadir is the default keyword, so pressing Enter opens the form.
				PromptResult PromptResult = Documento.IndicaPalabra(@"Indique alguna opción", new string[] { @"Añadir", @"Mostrar", @"Ocultar", @"Limpiar" }, @"Añadir");
				if (PromptResult.Status == PromptStatus.OK)
				{
					switch (PromptResult.StringResult)
					{
					case (@"Añadir"):
#pragma warning disable CA2000
						// The form is created once and shown repeatedly. Yes means the user wants
						// to pick an area in the drawing, so the helper runs and the dialog is
						// shown again. OK turns the display on and ends the loop. Cancel ends the
						// loop without changes. Any other result sets repetir3 to false, so the
						// form is shown again.
						FormularioParaGastosPuntualesSanitarios FormularioParaGastosPuntualesSanitarios = new FormularioParaGastosPuntualesSanitarios(Tramo);
#pragma warning restore CA2000
						bool repetir3 = false;
						do
						{
							switch (FormularioParaGastosPuntualesSanitarios.ShowDialog())
							{
							case DialogResult.Yes:
								IndicarGastoPuntualSanitario(Documento, FormularioParaGastosPuntualesSanitarios);
								break;
							case DialogResult.OK:
								Tramo.MostrarGastoPuntualSanitario = true;
								repetir3 = true;
								break;
							case DialogResult.Cancel:
								repetir3 = true;
								break;
							default:
								repetir3 = false;
								break;
							}
						} while (!repetir3);
						break;
					case (@"Mostrar"):
						Tramo.MostrarGastoPuntualSanitario = true;
						break;
					case (@"Ocultar"):
						Tramo.MostrarGastoPuntualSanitario = false;
						break;
					case (@"Limpiar"):
						// Confirming deletes every sanitary flow and hides the display. Answering
						// No ends the whole command rather than returning to the selection prompt.
						if ((DialogResult)MyMessageBox.Show(@"Gastos Puntuales Sanitarios", @"¿Realmente desea eliminar los Gastos Puntuales Sanitarios en el Tramo [" + Tramo.Id + @"]?",
							MyMessageBoxIcon.Question, MyMessageBoxButtons.YesNo) == DialogResult.Yes)
						{
							Tramo.BorrarGastosPuntualesSanitarios();
							Tramo.MostrarGastoPuntualSanitario = false;
							break;
						}
						return;
					}
				} else
				{
					Tramo.Deseleccionar();
					break;
				}
				Tramo.Deseleccionar();
				Tramo.EtiquetasDePropiedades.Actualizar(true, false);
			}
		}

		/// <summary>
		/// Indica Gasto Puntual Sanitario a un Tramo.
		/// </summary>
		/// <param name="Documento">Documento en el que se desea ejecutar el Método.</param>
		/// <param name="FormularioParaGastosPuntualesSanitarios">FormularioParaGastosPuntualesSanitarios.</param>
		private static void IndicarGastoPuntualSanitario(Documento Documento, FormularioParaGastosPuntualesSanitarios FormularioParaGastosPuntualesSanitarios)
		{
			// Measures the area of a user-picked polyline and passes it to the form. If the
			// selection fails, the form is marked as having no area.
			PromptEntityResult PromptEntityResult = Documento.SeleccionaPolyline(@"Seleciona una Polilínea", @"Debes seleccionar una Polilínea");
			if (PromptEntityResult.Status == PromptStatus.OK)
			{
				using (Transaction Transaction = Documento.Database.TransactionManager.StartTransaction())
				{
					// A lightweight Polyline is used directly. Otherwise the entity is tried as
					// Polyline2d, then as Polyline3d.
					Polyline Polyline = Transaction.GetObject(PromptEntityResult.ObjectId, OpenMode.ForWrite) as Polyline;
					if (Polyline is null)
					{
						Polyline2d Polyline2d = Transaction.GetObject(PromptEntityResult.ObjectId, OpenMode.ForWrite) as Polyline2d;
						if (Polyline2d is not null)
						{
							// A Polyline2d is rebuilt vertex by vertex as a new lightweight
							// Polyline with zero bulge and widths, so its Area is read the same
							// way. The temporary Polyline is never added to the database.
							List<Vertex2d> Vertex2d = Polyline2d.GetVertices();
							Polyline = new Polyline();
							for (int i = 0; i < Vertex2d.Count; i++)
								Polyline.AddVertexAt(i, new Point2d(Vertex2d[i].Position.ToArray()), 0, 0, 0);
						} else
						{
							Polyline3d Polyline3d = Transaction.GetObject(PromptEntityResult.ObjectId, OpenMode.ForWrite) as Polyline3d;
							if (Polyline3d is not null)
							{
								List<Point3d> Vertex3d = new List<Point3d>();
								// The vertices of a Polyline3d are read from its child vertex
								// objects and copied into a temporary Polyline, as in the 2D case.
								foreach (ObjectId ObjectId in Polyline3d)
								{
									PolylineVertex3d PolylineVertex3d = Transaction.GetObject(ObjectId, OpenMode.ForRead) as PolylineVertex3d;
									Vertex3d.Add(PolylineVertex3d.Position);
								}
								Polyline = new Polyline();
								for (int i = 0; i < Vertex3d.Count; i++)
									Polyline.AddVertexAt(i, new Point2d(Vertex3d[i].ToArray()), 0, 0, 0);
							}
						}
					}
					FormularioParaGastosPuntualesSanitarios.AsignarArea(Polyline.Area);
					// The transaction is committed after the area has been handed to the form.
					Transaction.Commit();
				}
			} else
			{
				// Lets the form know the pick was cancelled, so it can react when it is shown
				// again.
				FormularioParaGastosPuntualesSanitarios.TipoDeSeleccion = FormularioParaGastosPuntualesSanitarios.Seleccion.AreaNoSeleccionada;
			}
		}

		/// <summary>
		/// Indica Gasto Puntual Pluvial Simplificado a un Tramo.
		/// </summary>
		/// <param name="Documento">Documento en el que se desea ejecutar el Método.</param>
		internal static void IndicarGastoSimplificadoPluvial(Documento Documento)
		{
			// Same selection loop and regulation guard as the other commands, for the simplified
			// pluvial flow.
			while (true)
			{
				(Tramo Tramo, PromptEntityResult PromptEntityResult) = Documento.SeleccionaTramo("Seleccione el Tramo:", "Debe Seleccionar el Tramo:");
				if (Tramo is null)
					return;
				if (Tramo.PozoInicial.TienePozoDeRegulacion || Tramo.PozoFinal.TienePozoDeRegulacion)
				{
					SistemaDeRegulacion.Pozo PozoDeRegulacion = Tramo.PozoInicial.PozoDeRegulacion ?? Tramo.PozoFinal.PozoDeRegulacion;
					MyMessageBox.Show(@"Tramo", @"El Tramo [" + Tramo.Id + @"] esta conectado al Sistema de Regulación ["
						+ PozoDeRegulacion.SistemaDeRegulacion.Sufijo + @"]." + MyMessageBox.NewLineX2
						+ @"No se permite Asignar Gastos Puntuales Pluviales.", MyMessageBoxIcon.Exclamation);
					return;
				}
				Tramo.Seleccionar();
				// The flow is stored in thousandths of the value shown. The prompt shows it
				// multiplied by 1000 as lps, so a stored 0.025 is offered as 25.
				PromptDoubleResult PromptDoubleResult = Documento.IndicaNumero(@"Indique gasto puntual pluvial (lps) o",
					Tramo.GastoSimplificadoPluvial * 1000, false, new string[] { @"Añadir", @"Mostrar", @"Ocultar", @"Limpiar" }, @"Añadir");
				if (PromptDoubleResult.Status == PromptStatus.OK)
				{
					// A typed number is divided back by 1000 (25 lps → 0.025). The form-based
					// inputs (area, runoff coefficient, rain intensity) are zeroed,
					// UsarGastoSimplificadoPluvial is cleared, and the display is turned on.
					Tramo.GastoSimplificadoPluvial = PromptDoubleResult.Value / 1000;
					Tramo.UsarGastoSimplificadoPluvial = false;
					Tramo.GastoSimplificadoPluvialArea = 0;
					Tramo.GastoSimplificadoPluvialCoeficienteDeEscurrimiento = 0;
					Tramo.GastoSimplificadoPluvialIntensidadDeLluvia = 0;
					Tramo.MostrarGastoSimplificadoPluvial = true;
				} else if (PromptDoubleResult.Status == PromptStatus.Keyword)
				{
					switch (PromptDoubleResult.StringResult)
					{
					case (@"Añadir"):
#pragma warning disable CA2000
						// Same dialog loop as the sanitary form. Yes runs the two-argument
						// overload with this form and shows it again. OK turns the display on, and
						// Cancel ends without changes.
						FormularioParaGastoSimplificadoPluvial FormularioParaGastoSimplificadoPluvial = new FormularioParaGastoSimplificadoPluvial(Tramo);
#pragma warning restore CA2000
						bool repetir3 = false;
						do
						{
							switch (FormularioParaGastoSimplificadoPluvial.ShowDialog())
							{
							case DialogResult.Yes:
								IndicarGastoSimplificadoPluvial(Documento, FormularioParaGastoSimplificadoPluvial);
								break;
							case DialogResult.OK:
								Tramo.MostrarGastoSimplificadoPluvial = true;
								repetir3 = true;
								break;
							case DialogResult.Cancel:
								repetir3 = true;
								break;
							default:
								repetir3 = false;
								break;
							}
						} while (!repetir3);
						break;
					case (@"Mostrar"):
						Tramo.MostrarGastoSimplificadoPluvial = true;
						break;
					case (@"Ocultar"):
						Tramo.MostrarGastoSimplificadoPluvial = false;
						break;
					case (@"Limpiar"):
						if ((DialogResult)MyMessageBox.Show(@"Gasto Simplificado Pluvial", @"¿Realmente desea eliminar el Gasto Simplificado Pluvial en el Tramo ["
							+ Tramo.Id + @"]?", MyMessageBoxIcon.Question, MyMessageBoxButtons.YesNo) == DialogResult.Yes)
						{
							// Confirming resets the flow, the flag and every form input to zero
							// and hides the display. Answering No ends the whole command.
							Tramo.GastoSimplificadoPluvial = 0;
							Tramo.UsarGastoSimplificadoPluvial = false;
							Tramo.GastoSimplificadoPluvialArea = 0;
							Tramo.GastoSimplificadoPluvialCoeficienteDeEscurrimiento = 0;
							Tramo.GastoSimplificadoPluvialIntensidadDeLluvia = 0;
							Tramo.MostrarGastoSimplificadoPluvial = false;
							break;
						}
						return;
					}
				} else
				{
					Tramo.Deseleccionar();
					break;
				}
				// After each handled pass the Tramo is unhighlighted and its labels are redrawn
				// before the next pick.
				Tramo.Deseleccionar();
				Tramo.EtiquetasDePropiedades.Actualizar(true, false);
			}
		}

		#endregion

		#endregion
	}
}
