/*
 * Runs the AutoCAD command-line picks for pluvial flows ("gastos") on a Tramo and hands the
 * results to the Windows Forms dialogs that collect them. The public IndicarGastoPuntualPluvial
 * checks its preconditions, offers four keywords, and for "Añadir" keeps re-showing one dialog
 * instance. Each Yes result sends it to the private overload, which reads the dialog's
 * TipoDeSeleccion to choose the pick. That overload writes back either the picked object or
 * measure, or a matching "NoSeleccionada" state, and the dialog reads this when shown again.
 * Polyline2d and Polyline3d picks are copied into a new lightweight Polyline so that Area and
 * Length can be read the same way for all three kinds.
 */
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using GeometryExtensions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZenviTo
{
	internal partial class Tramo : BraroMex.GALDANEXObjeto
	{
		/// <summary>
		/// Gets an area for the simplified flow dialog from one picked polyline and passes it to
		/// AsignarArea; if the pick is cancelled the dialog is left unchanged.
		/// </summary>
		private static void IndicarGastoSimplificadoPluvial(Documento Documento, FormularioParaGastoSimplificadoPluvial FormularioParaGastoSimplificadoPluvial)
		{
			PromptEntityResult PromptEntityResult = Documento.SeleccionaPolyline("Seleciona una Polilínea", "Debes seleccionar una Polilínea");
			if (PromptEntityResult.Status == PromptStatus.OK)
            {
				using Transaction Transaction = Documento.Database.TransactionManager.StartTransaction();
				// The pick is tried as a lightweight Polyline first, then as Polyline2d, then as
				// Polyline3d, and only the first cast that succeeds is used.
				Polyline Polyline = Transaction.GetObject(PromptEntityResult.ObjectId, OpenMode.ForWrite) as Polyline;
				if (Polyline == null)
				{
					Polyline2d Polyline2d = Transaction.GetObject(PromptEntityResult.ObjectId, OpenMode.ForWrite) as Polyline2d;
					if (Polyline2d != null)
					{
						// Each vertex becomes a vertex of a new Polyline with bulge and both
						// widths set to zero, so arc segments of the source become straight ones;
						// the copy is never added to the database.
						List<Vertex2d> Vertices = Polyline2d.GetVertices();
						Polyline = new();
						for (int A = 0; A < Vertices.Count; A++) Polyline.AddVertexAt(A, new Point2d(Vertices[A].Position.ToArray()), 0, 0, 0);
					}
					else
					{
						Polyline3d Polyline3d = Transaction.GetObject(PromptEntityResult.ObjectId, OpenMode.ForWrite) as Polyline3d;
						if (Polyline3d != null)
                        {
							List<Point3d> Vertices = new();
							// Iterating a Polyline3d yields vertex ObjectIds, so each vertex is
							// opened in the same transaction to read its Position.
							foreach (ObjectId ObjectId in Polyline3d)
                            {
								PolylineVertex3d PolylineVertex3d = Transaction.GetObject(ObjectId, OpenMode.ForRead) as PolylineVertex3d;
								Vertices.Add(PolylineVertex3d.Position);
							}
							Polyline = new();
							for (int A = 0; A < Vertices.Count; A++) Polyline.AddVertexAt(A, new Point2d(Vertices[A].ToArray()), 0, 0, 0);
						}
					}
				}
				// Polyline.Area is in drawing units, as measured on the lightweight polyline or
				// its copy.
				FormularioParaGastoSimplificadoPluvial.AsignarArea(Polyline.Area);
				Transaction.Commit();
			}
		}
		/// <summary>
		/// Entry point for point pluvial flows on one Tramo: the station cloud check runs first,
		/// then the regulation-well check at either end, and only when both pass is the Tramo
		/// highlighted and the keyword prompt shown.
		/// </summary>
		internal static void IndicarGastoPuntualPluvial(Documento Documento, Tramo Tramo)
		{
			if (Documento.NubesDeEstaciones.Count == 0)
			{
				BraroMex.MyMessageBox.Show("Tramo", "Es necesario generar una Nube de Estaciones.", BraroMex.MyMessageBoxIcon.Warning);
			}
			else if (Tramo.PozoInicial.TienePozoDeRegulacion || Tramo.PozoFinal.TienePozoDeRegulacion)
			{
				BraroMex.MyMessageBox.Show("Tramo", "No es posible Asignar Gastos Puntuales Pluviales a un Tramo conectado a un Sistema de Regulación.", BraroMex.MyMessageBoxIcon.Warning);
			}
			else
			{
				// The Tramo stays highlighted while the user chooses and works in the dialog; the
				// non-OK prompt path and the normal end both call Deseleccionar.
				Tramo.Seleccionar();
				PromptResult PromptResult = Documento.IndicaPalabra("Indique alguna opción", new string[] { "Añadir", "Mostrar", "Ocultar", "Limpiar" }, "Añadir");
				if (PromptResult.Status == PromptStatus.OK)
				{
					switch (PromptResult.StringResult)
					{
						case "Añadir":
							// The dialog is created once, so whatever it holds persists across
							// every ShowDialog in the loop, including the states written by the
							// private overload.
							FormularioParaGastosPuntualesPluvialesEnTramo FormularioParaGastosPuntualesPluviales = new(Documento, Tramo);
							bool PararEjecucion = false;
							// Yes asks for a drawing pick and then re-shows the dialog; OK turns
							// the flow display on and ends; Cancel ends without changing display.
							// Any other result simply shows the dialog again.
							do
							{
								switch(FormularioParaGastosPuntualesPluviales.ShowDialog())
								{
									case System.Windows.Forms.DialogResult.Yes:
										IndicarGastoPuntualPluvial(Documento, FormularioParaGastosPuntualesPluviales);
										break;
									case System.Windows.Forms.DialogResult.OK:
										Tramo.MostrarGastoPuntualPluvial = true;
										PararEjecucion = true;
										break;
									case System.Windows.Forms.DialogResult.Cancel:
										PararEjecucion = true;
										break;
								}
							}
							while (!PararEjecucion);
							break;
						case "Mostrar":
							Tramo.MostrarGastoPuntualPluvial = true;
							break;
						case "Ocultar":
							Tramo.MostrarGastoPuntualPluvial = false;
							break;
						case "Limpiar":
							// Clearing is refused while the Tramo has regulation systems; the
							// message lists one "Sistema de Regulación [suffix]" line per system,
							// e.g. two systems give two lines between the blank-line separators.
							if (Tramo.TieneSistemasDeRegulacion)
							{
								List<SistemaDeRegulacion> SistemasDeRegulacion = Tramo.SistemasDeRegulacion;
								string Mensaje = "El Tramo [" + Tramo.Id + "] tiene asignados a los siguientes Sistemas de Regulación:" + BraroMex.MyMessageBox.NewLineX2 + string.Join(Environment.NewLine, SistemasDeRegulacion.Select(SR => "Sistema de Regulación [" + SR.Sufijo + "]")) + BraroMex.MyMessageBox.NewLineX2 + "Debe eliminar a los Sistemas de Regulación antes de Eliminar a el Tramo.";
								BraroMex.MyMessageBox.Show("Tramo", Mensaje, BraroMex.MyMessageBoxIcon.Error);
								return;
							}
							// Any answer other than Yes leaves the flows untouched and returns at
							// once.
							System.Windows.Forms.DialogResult DialogResult = BraroMex.MyMessageBox.Show("Gastos Puntuales Pluviales", "¿Realmente desea eliminar los Gastos Puntuales Pluviales en el Tramo [" + Tramo.Id + "]?", BraroMex.MyMessageBoxIcon.Question, BraroMex.MyMessageBoxButtons.YesNo);
							if (DialogResult != System.Windows.Forms.DialogResult.Yes) return;
							// Flows stored on the Tramo and those stored on its basins are both
							// cleared, then the display flag is turned off so nothing stale is
							// drawn.
							Tramo.BorrarGastosPuntualesPluviales();
							Tramo.BorrarGastosPuntualesPluvialesEnCuencas();
							Tramo.MostrarGastoPuntualPluvial = false;
							break;
					}
				}
                else
                {
					Tramo.Deseleccionar();
					return;
				}
				// Reached after any of the four keywords completes; the property labels are
				// refreshed so a changed display flag or cleared flows show up.
				Tramo.Deseleccionar();
				Tramo.EtiquetasDePropiedades.Actualizar(true, false);
			}
		}
		/// <summary>
		/// Performs the single drawing pick the dialog asked for, chosen by the outer
		/// TipoDeSeleccion; for any state other than the three tested here nothing happens and
		/// control returns to the dialog loop.
		/// </summary>
		private static void IndicarGastoPuntualPluvial(Documento Documento, FormularioParaGastosPuntualesPluvialesEnTramo FormularioParaGastosPuntualesPluviales)
		{
			if (FormularioParaGastosPuntualesPluviales.TipoDeSeleccion == FormularioParaGastosPuntualesPluvialesEnTramo.Seleccion.CuencaSeleccionando)
			{
				// Repeats the basin pick until one basin is accepted; cancelling the pick is the
				// only other way out.
				bool FuncionExitosa = false;
				do
				{
					Tuple<Cuenca, PromptEntityResult> Muestra = Documento.SeleccionaCuenca("Seleccione una Cuenca:", "Debe seleccionar una Cuenca:");
					// A null basin means the pick was cancelled, and the dialog is told so through
					// CuencaNoSeleccionada rather than through a return value.
					if (Muestra.Item1 == null)
					{
						FormularioParaGastosPuntualesPluviales.TipoDeSeleccion = FormularioParaGastosPuntualesPluvialesEnTramo.Seleccion.CuencaNoSeleccionada;
						return;
					}
					Cuenca Cuenca = Muestra.Item1;
					// Rejections are tested in this order: basin already tied to a Tramo, basin
					// without a point pluvial flow, basin with a regulation system; each shows a
					// message and asks again.
					if (Cuenca.TieneTramo)
                    {
						BraroMex.MyMessageBox.Show("Cuenca", "La Cuenca [" + Cuenca.Sufijo + "] esta asignada al Tramo [" + Cuenca.Tramo.Id + "].", BraroMex.MyMessageBoxIcon.Warning);
                    }
					else if (!Cuenca.TieneGastoPuntualPluvial)
					{
						BraroMex.MyMessageBox.Show("Cuenca", "La Cuenca [" + Cuenca.Sufijo + "] no tiene asignado un Gasto Puntual Pluvial.", BraroMex.MyMessageBoxIcon.Warning);
					}
					else if (Cuenca.TieneSistemaDeRegulacion)
                    {
						BraroMex.MyMessageBox.Show("Cuenca", "La Cuenca [" + Cuenca.Sufijo + "] tiene el Sistema de Regulación [" + Cuenca.SistemaDeRegulacion.Sufijo + "]", BraroMex.MyMessageBoxIcon.Error);
					}
					else if (FormularioParaGastosPuntualesPluviales.AgregarCuenca(Cuenca))
					{
						FuncionExitosa = true;
						BraroMex.MyMessageBox.Show("Cuenca", "La Cuenca [" + Cuenca.Sufijo + "] se asigno al Tramo.", BraroMex.MyMessageBoxIcon.Information);
					}
					else BraroMex.MyMessageBox.Show("Cuenca", "La Cuenca [" + Cuenca.Sufijo + "] ya esta asignada al Tramo.", BraroMex.MyMessageBoxIcon.Warning);
				}
				while (!FuncionExitosa);
			}
			else if (FormularioParaGastosPuntualesPluviales.TipoDeSeleccion == FormularioParaGastosPuntualesPluvialesEnTramo.Seleccion.TramoGastoPuntualPluvialSeleccionando)
			{
				// The nested dialog for a flow on the Tramo itself either wants a basin or station
				// as rain source, or one of the polyline measures handled below.
				if (FormularioParaGastosPuntualesPluviales.FormularioParaGastoPuntualPluvialEnTramo.TipoDeSeleccion == FormularioParaGastoPuntualPluvialEnTramo.Seleccion.SeleccionandoCuencaOEstacion)
				{
					bool FuncionExitosa = false;
					do
					{
						Tuple<object, PromptEntityResult> Muestra = Documento.SeleccionaCuencaOEstacion("Seleccione una cuenca, o una estación:", "Debe seleccionar una cuenca, o una estación:");
						// Cancelling the pick sets CuencaOEstacionNoSeleccionada on the nested
						// dialog and leaves the loop.
						if (Muestra.Item1 == null)
						{
							FormularioParaGastosPuntualesPluviales.FormularioParaGastoPuntualPluvialEnTramo.TipoDeSeleccion = FormularioParaGastoPuntualPluvialEnTramo.Seleccion.CuencaOEstacionNoSeleccionada;
							return;
						}
						if (Muestra.Item1 is Cuenca)
						{
							Cuenca Cuenca = Muestra.Item1 as Cuenca;
							// A basin is only accepted as source once it has a precipitation
							// method; a station is accepted with no check. If the picked object is
							// neither type, the loop asks again.
							if (!Cuenca.TieneMetodoDePrecipitacion)
							{
								BraroMex.MyMessageBox.Show("Cuenca", "La Cuenca [" + Cuenca.Sufijo + "] debe tener algún Método de Precipitación.", BraroMex.MyMessageBoxIcon.Warning);
							}
							else
							{
								FormularioParaGastosPuntualesPluviales.FormularioParaGastoPuntualPluvialEnTramo.AsignarCuenca(Cuenca);
								FuncionExitosa = true;
							}
						}
						else if (Muestra.Item1 is NubeDeEstaciones.Estacion)
						{
							NubeDeEstaciones.Estacion Estacion = Muestra.Item1 as NubeDeEstaciones.Estacion;
							FormularioParaGastosPuntualesPluviales.FormularioParaGastoPuntualPluvialEnTramo.AsignarEstacion(Estacion);
							FuncionExitosa = true;
						}
					}
					while (!FuncionExitosa);
				}
                else
                {
					// Every remaining nested state needs a polyline, so one pick serves them all
					// and the nested state decides below what is taken from it.
					PromptEntityResult PromptEntityResult = Documento.SeleccionaPolyline("Seleciona una Polilínea", "Debes seleccionar una Polilínea");
					if (PromptEntityResult.Status == PromptStatus.OK)
					{
						using Transaction Transaction = Documento.Database.TransactionManager.StartTransaction();
						// Same three-way conversion as in the simplified method; for Polyline2d
						// and Polyline3d picks the dialog receives the unsaved copy, not the
						// drawing entity.
						Polyline Polyline = Transaction.GetObject(PromptEntityResult.ObjectId, OpenMode.ForWrite) as Polyline;
						if (Polyline == null)
						{
							Polyline2d Polyline2d = Transaction.GetObject(PromptEntityResult.ObjectId, OpenMode.ForWrite) as Polyline2d;
							if (Polyline2d != null)
							{
								List<Vertex2d> Vertices = Polyline2d.GetVertices();
								Polyline = new();
								for (int A = 0; A < Vertices.Count; A++) Polyline.AddVertexAt(A, new Point2d(Vertices[A].Position.ToArray()), 0, 0, 0);
							}
							else
							{
								Polyline3d Polyline3d = Transaction.GetObject(PromptEntityResult.ObjectId, OpenMode.ForWrite) as Polyline3d;
								if (Polyline3d != null)
								{
									List<Point3d> Vertices = new();
									foreach (ObjectId ObjectId in Polyline3d)
									{
										PolylineVertex3d PolylineVertex3d = Transaction.GetObject(ObjectId, OpenMode.ForRead) as PolylineVertex3d;
										Vertices.Add(PolylineVertex3d.Position);
									}
									Polyline = new();
									for (int A = 0; A < Vertices.Count; A++) Polyline.AddVertexAt(A, new Point2d(Vertices[A].ToArray()), 0, 0, 0);
								}
							}
						}
						// Surface and the first two channel states receive the whole Polyline; the
						// two area states receive only Area, and the third channel state receives
						// only Length. For example, a 3-vertex polyline 100 units long passes 100
						// to AsignarLongitudTiempoDeViajeTres.
						switch (FormularioParaGastosPuntualesPluviales.FormularioParaGastoPuntualPluvialEnTramo.TipoDeSeleccion)
						{
							case FormularioParaGastoPuntualPluvialEnTramo.Seleccion.SeleccionandoSuperficie:
								FormularioParaGastosPuntualesPluviales.FormularioParaGastoPuntualPluvialEnTramo.AsignarSuperficie(Polyline);
								break;
							case FormularioParaGastoPuntualPluvialEnTramo.Seleccion.SeleccionandoAreaParaCoeficienteDeEscurrimiento:
								FormularioParaGastosPuntualesPluviales.FormularioParaGastoPuntualPluvialEnTramo.AsignarAreaParaCoeficientesDeEscurrimiento(Polyline.Area);
								break;
							case FormularioParaGastoPuntualPluvialEnTramo.Seleccion.SeleccionandoAreaParaCurvaDeEscurrimiento:
								FormularioParaGastosPuntualesPluviales.FormularioParaGastoPuntualPluvialEnTramo.AsignarAreaParaCurvasDeEscurrimiento(Polyline.Area);
								break;
							case FormularioParaGastoPuntualPluvialEnTramo.Seleccion.SeleccionandoCauceTiempoDeViajeUno:
								FormularioParaGastosPuntualesPluviales.FormularioParaGastoPuntualPluvialEnTramo.AsignarCauceTiempoDeViajeUno(Polyline);
								break;
							case FormularioParaGastoPuntualPluvialEnTramo.Seleccion.SeleccionandoCauceTiempoDeViajeDos:
								FormularioParaGastosPuntualesPluviales.FormularioParaGastoPuntualPluvialEnTramo.AsignarCauceTiempoDeViajeDos(Polyline);
								break;
							case FormularioParaGastoPuntualPluvialEnTramo.Seleccion.SeleccionandoCauceTiempoDeViajeTres:
								FormularioParaGastosPuntualesPluviales.FormularioParaGastoPuntualPluvialEnTramo.AsignarLongitudTiempoDeViajeTres(Polyline.Length);
								break;
						}
						// The commit comes after the dialog has read the polyline, while the
						// entity is still open in this transaction.
						Transaction.Commit();
					}
                    else
                    {
						// On a cancelled pick each "Seleccionando" state is swapped for its
						// matching "NoSeleccionada" state so the dialog can tell the user nothing
						// was picked. Any other state is left as it was.
						switch (FormularioParaGastosPuntualesPluviales.FormularioParaGastoPuntualPluvialEnTramo.TipoDeSeleccion)
						{
							case FormularioParaGastoPuntualPluvialEnTramo.Seleccion.SeleccionandoSuperficie:
								FormularioParaGastosPuntualesPluviales.FormularioParaGastoPuntualPluvialEnTramo.TipoDeSeleccion = FormularioParaGastoPuntualPluvialEnTramo.Seleccion.SuperficieNoSeleccionada;
								break;
							case FormularioParaGastoPuntualPluvialEnTramo.Seleccion.SeleccionandoAreaParaCoeficienteDeEscurrimiento:
								FormularioParaGastosPuntualesPluviales.FormularioParaGastoPuntualPluvialEnTramo.TipoDeSeleccion = FormularioParaGastoPuntualPluvialEnTramo.Seleccion.AreaParaCoeficienteDeEscurrimientoNoSeleccionada;
								break;
							case FormularioParaGastoPuntualPluvialEnTramo.Seleccion.SeleccionandoAreaParaCurvaDeEscurrimiento:
								FormularioParaGastosPuntualesPluviales.FormularioParaGastoPuntualPluvialEnTramo.TipoDeSeleccion = FormularioParaGastoPuntualPluvialEnTramo.Seleccion.AreaParaCurvaDeEscurrimientoNoSeleccionada;
								break;
							case FormularioParaGastoPuntualPluvialEnTramo.Seleccion.SeleccionandoCauceTiempoDeViajeUno:
								FormularioParaGastosPuntualesPluviales.FormularioParaGastoPuntualPluvialEnTramo.TipoDeSeleccion = FormularioParaGastoPuntualPluvialEnTramo.Seleccion.CauceTiempoDeViajeUnoNoSeleccionado;
								break;
							case FormularioParaGastoPuntualPluvialEnTramo.Seleccion.SeleccionandoCauceTiempoDeViajeDos:
								FormularioParaGastosPuntualesPluviales.FormularioParaGastoPuntualPluvialEnTramo.TipoDeSeleccion = FormularioParaGastoPuntualPluvialEnTramo.Seleccion.CauceTiempoDeViajeDosNoSeleccionado;
								break;
							case FormularioParaGastoPuntualPluvialEnTramo.Seleccion.SeleccionandoCauceTiempoDeViajeTres:
								FormularioParaGastosPuntualesPluviales.FormularioParaGastoPuntualPluvialEnTramo.TipoDeSeleccion = FormularioParaGastoPuntualPluvialEnTramo.Seleccion.CauceTiempoDeViajeTresNoSeleccionado;
								break;
						}
					}
				}
			}
			else if (FormularioParaGastosPuntualesPluviales.TipoDeSeleccion == FormularioParaGastosPuntualesPluvialesEnTramo.Seleccion.CuencaGastoPuntualPluvialSeleccionando)
            {
				// Mirrors the Tramo branch for a flow defined on a basin, using the basin dialog
				// and its own Seleccion enum, but without the basin-or-station step.
				PromptEntityResult PromptEntityResult = Documento.SeleccionaPolyline("Seleciona una Polilínea", "Debes seleccionar una Polilínea");
				if (PromptEntityResult.Status == PromptStatus.OK)
				{
					using Transaction Transaction = Documento.Database.TransactionManager.StartTransaction();
					Polyline Polyline = Transaction.GetObject(PromptEntityResult.ObjectId, OpenMode.ForWrite) as Polyline;
					if (Polyline == null)
					{
						Polyline2d Polyline2d = Transaction.GetObject(PromptEntityResult.ObjectId, OpenMode.ForWrite) as Polyline2d;
						if (Polyline2d != null)
						{
							List<Vertex2d> Vertices = Polyline2d.GetVertices();
							Polyline = new();
							for (int A = 0; A < Vertices.Count; A++) Polyline.AddVertexAt(A, new Point2d(Vertices[A].Position.ToArray()), 0, 0, 0);
						}
						else
						{
							Polyline3d Polyline3d = Transaction.GetObject(PromptEntityResult.ObjectId, OpenMode.ForWrite) as Polyline3d;
							if (Polyline3d != null)
							{
								List<Point3d> Vertices = new();
								foreach (ObjectId ObjectId in Polyline3d)
								{
									PolylineVertex3d PolylineVertex3d = Transaction.GetObject(ObjectId, OpenMode.ForRead) as PolylineVertex3d;
									Vertices.Add(PolylineVertex3d.Position);
								}
								Polyline = new();
								for (int A = 0; A < Vertices.Count; A++) Polyline.AddVertexAt(A, new Point2d(Vertices[A].ToArray()), 0, 0, 0);
							}
						}
					}
					// Dispatch matches the Tramo case: surface and first two channels take the
					// Polyline, the area states take Area, and the third channel takes Length.
					switch (FormularioParaGastosPuntualesPluviales.FormularioParaGastoPuntualPluvialEnCuenca.TipoDeSeleccion)
					{
						case FormularioParaGastoPuntualPluvialEnCuenca.Seleccion.SeleccionandoSuperficie:
							FormularioParaGastosPuntualesPluviales.FormularioParaGastoPuntualPluvialEnCuenca.AsignarSuperficie(Polyline);
							break;
						case FormularioParaGastoPuntualPluvialEnCuenca.Seleccion.SeleccionandoAreaParaCoeficienteDeEscurrimiento:
							FormularioParaGastosPuntualesPluviales.FormularioParaGastoPuntualPluvialEnCuenca.AsignarAreaParaCoeficientesDeEscurrimiento(Polyline.Area);
							break;
						case FormularioParaGastoPuntualPluvialEnCuenca.Seleccion.SeleccionandoAreaParaCurvaDeEscurrimiento:
							FormularioParaGastosPuntualesPluviales.FormularioParaGastoPuntualPluvialEnCuenca.AsignarAreaParaCurvasDeEscurrimiento(Polyline.Area);
							break;
						case FormularioParaGastoPuntualPluvialEnCuenca.Seleccion.SeleccionandoCauceTiempoDeViajeUno:
							FormularioParaGastosPuntualesPluviales.FormularioParaGastoPuntualPluvialEnCuenca.AsignarCauceTiempoDeViajeUno(Polyline);
							break;
						case FormularioParaGastoPuntualPluvialEnCuenca.Seleccion.SeleccionandoCauceTiempoDeViajeDos:
							FormularioParaGastosPuntualesPluviales.FormularioParaGastoPuntualPluvialEnCuenca.AsignarCauceTiempoDeViajeDos(Polyline);
							break;
						case FormularioParaGastoPuntualPluvialEnCuenca.Seleccion.SeleccionandoCauceTiempoDeViajeTres:
							FormularioParaGastosPuntualesPluviales.FormularioParaGastoPuntualPluvialEnCuenca.AsignarLongitudTiempoDeViajeTres(Polyline.Length);
							break;
					}
					Transaction.Commit();
				}
				else
				{
					// A cancelled pick is again reported through the matching "NoSeleccionada"
					// state of the basin dialog.
					switch (FormularioParaGastosPuntualesPluviales.FormularioParaGastoPuntualPluvialEnCuenca.TipoDeSeleccion)
					{
						case FormularioParaGastoPuntualPluvialEnCuenca.Seleccion.SeleccionandoSuperficie:
							FormularioParaGastosPuntualesPluviales.FormularioParaGastoPuntualPluvialEnCuenca.TipoDeSeleccion = FormularioParaGastoPuntualPluvialEnCuenca.Seleccion.SuperficieNoSeleccionada;
							break;
						case FormularioParaGastoPuntualPluvialEnCuenca.Seleccion.SeleccionandoAreaParaCoeficienteDeEscurrimiento:
							FormularioParaGastosPuntualesPluviales.FormularioParaGastoPuntualPluvialEnCuenca.TipoDeSeleccion = FormularioParaGastoPuntualPluvialEnCuenca.Seleccion.AreaParaCoeficienteDeEscurrimientoNoSeleccionada;
							break;
						case FormularioParaGastoPuntualPluvialEnCuenca.Seleccion.SeleccionandoAreaParaCurvaDeEscurrimiento:
							FormularioParaGastosPuntualesPluviales.FormularioParaGastoPuntualPluvialEnCuenca.TipoDeSeleccion = FormularioParaGastoPuntualPluvialEnCuenca.Seleccion.AreaParaCurvaDeEscurrimientoNoSeleccionada;
							break;
						case FormularioParaGastoPuntualPluvialEnCuenca.Seleccion.SeleccionandoCauceTiempoDeViajeUno:
							FormularioParaGastosPuntualesPluviales.FormularioParaGastoPuntualPluvialEnCuenca.TipoDeSeleccion = FormularioParaGastoPuntualPluvialEnCuenca.Seleccion.CauceTiempoDeViajeUnoNoSeleccionado;
							break;
						case FormularioParaGastoPuntualPluvialEnCuenca.Seleccion.SeleccionandoCauceTiempoDeViajeDos:
							FormularioParaGastosPuntualesPluviales.FormularioParaGastoPuntualPluvialEnCuenca.TipoDeSeleccion = FormularioParaGastoPuntualPluvialEnCuenca.Seleccion.CauceTiempoDeViajeDosNoSeleccionado;
							break;
						case FormularioParaGastoPuntualPluvialEnCuenca.Seleccion.SeleccionandoCauceTiempoDeViajeTres:
							FormularioParaGastosPuntualesPluviales.FormularioParaGastoPuntualPluvialEnCuenca.TipoDeSeleccion = FormularioParaGastoPuntualPluvialEnCuenca.Seleccion.CauceTiempoDeViajeTresNoSeleccionado;
							break;
					}
				}
			}
		}
	}
}
