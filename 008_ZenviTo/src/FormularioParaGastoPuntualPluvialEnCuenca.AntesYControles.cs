/*
 * Recomputes the "before" side of a peak-flow form: for each surface in SuperficiesAntes it
 * computes flow by the RacionalAmericano, TR55, VenTChow and HUT methods, lists one row per
 * surface in each method's grid, and then fills the totals text boxes from area-weighted averages.
 * The per-surface pass stores each method's flow and excess precipitation back on the surface
 * objects, and it always finishes by calling ActualizarTotalesAntes. The event handlers reopen
 * sub-dialogs or rainfall data. After an accepted change they refresh the Ahora side and then the
 * Antes side. A summary button compares the Ahora flows and applies the method the user picks.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using BraroMex;

namespace ZenviTo
{
	internal partial class FormularioParaGastoPuntualPluvialEnCuenca : Form
	{
		/// <summary>
		/// Rebuilds all four "before" grids from scratch, so calling it again never duplicates
		/// rows.
		/// </summary>
		internal void ActualizarSuperficiesAntes()
		{
			DataGridViewRacionalAntes.Rows.Clear();

			DataGridViewTR55Antes.Rows.Clear();

			DataGridViewVenTChowAntes.Rows.Clear();

			DataGridViewHUTAntes.Rows.Clear();

			foreach (GastoPuntualPluvialEnCuenca.Superficie Superficie in SuperficiesAntes)
			{
				// Runs before any value is read so that the travel and concentration times shown
				// and used below are current.
				Superficie.ActualizarCauces();

				// The assignment inside the argument list both stores the flow on the surface and
				// formats it with three decimals for the grid. IntensidadDeLluvia is called twice
				// with the same concentration time, once for display and once for the flow.
				DataGridViewRacionalAntes.Rows.Add(Superficie.Id, Superficie.Area.ToString("N"), Superficie.Asignada ? "A" : "...", Superficie.CoeficienteDeEscurrimiento.ToString("N"), "...", Superficie.TiempoDeViajeUno.ToString("N"), "...", Superficie.TiempoDeViajeDos.ToString("N"), "...", Superficie.TiempoDeViajeTres.ToString("N"), "...", Superficie.TiempoDeConcentracion.ToString("N"), IntensidadDeLluvia(Superficie.TiempoDeConcentracion).ToString("N"), (Superficie.GastoRacionalAmericano = MotorParaMetodosDeGastoPico.RacionalAmericano.Gasto(Superficie.Area, Superficie.CoeficienteDeEscurrimiento, IntensidadDeLluvia(Superficie.TiempoDeConcentracion))).ToString("N3"), "X");

				// Tagging the first cell with the surface lets later code recover the surface
				// object from a grid row. The last row is the one just added.
				DataGridViewRacionalAntes.Rows[DataGridViewRacionalAntes.Rows.Count - 1].Cells[0].Tag = Superficie;

				// Unlike the rational row, TR55 uses the intensity for a fixed duration of 1440
				// and not the surface's own concentration time. The storm type index must be a
				// valid index into NombresTiposDeTormenta or the lookup throws.
				DataGridViewTR55Antes.Rows.Add(Superficie.Id, Superficie.Area.ToString("N"), Superficie.Asignada ? "A" : "...", Superficie.CurvaDeEscurrimiento.ToString("N"), "...", Superficie.TiempoDeViajeUno.ToString("N"), "...", Superficie.TiempoDeViajeDos.ToString("N"), "...", Superficie.TiempoDeViajeTres.ToString("N"), "...", Superficie.TiempoDeConcentracion.ToString("N"), IntensidadDeLluvia(1440D).ToString("N"), MotorParaMetodosDeGastoPico.TR55.NombresTiposDeTormenta[Superficie.IndiceDeTipoDeTormenta], Superficie.FactorDeAjusteParaEstanques.ToString("N"),(Superficie.GastoTR55 = MotorParaMetodosDeGastoPico.TR55.Gasto(Superficie.Area, Superficie.CurvaDeEscurrimiento, Superficie.TiempoDeConcentracion, IntensidadDeLluvia(1440D), Superficie.FactorDeAjusteParaEstanques, Superficie.IndiceDeTipoDeTormenta, ref Superficie.PrecipitacionEnExcesoTR55)).ToString("N3"), "X");

				DataGridViewTR55Antes.Rows[DataGridViewTR55Antes.Rows.Count - 1].Cells[0].Tag = Superficie;

				// Computed before the row is added because the row shows
				// PrecipitacionEnExcesoVenTChow, which this call fills through its ref argument.
				double GastoVenTChow = MotorParaMetodosDeGastoPico.VenTChow.Gasto(Superficie.Area, Superficie.CurvaDeEscurrimiento, Superficie.TiempoDeRetardo, PrecipitacionDeLluvia, ref Superficie.PrecipitacionEnExcesoVenTChow);

				DataGridViewVenTChowAntes.Rows.Add(Superficie.Id, Superficie.Area.ToString("N"), Superficie.Asignada ? "A" : "...", Superficie.CurvaDeEscurrimiento.ToString("N"), "...", Superficie.TiempoDeViajeUno.ToString("N"), "...", Superficie.TiempoDeViajeDos.ToString("N"), "...", Superficie.TiempoDeViajeTres.ToString("N"), "...", Superficie.TiempoDeConcentracion.ToString("N"), Superficie.TiempoDeRetardo.ToString("N"), Superficie.PrecipitacionEnExcesoVenTChow.ToString("N"), (Superficie.GastoVenTChow = GastoVenTChow).ToString("N3"), "X");

				DataGridViewVenTChowAntes.Rows[DataGridViewVenTChowAntes.Rows.Count - 1].Cells[0].Tag = Superficie;

				// Also called before its row so that TiempoPico and PrecipitacionEnExcesoHUT are
				// filled through the ref arguments before the row shows the excess.
				double GastoHUT = MotorParaMetodosDeGastoPico.HUT.Gasto(Superficie.Area, Superficie.CurvaDeEscurrimiento, Superficie.TiempoDeConcentracion, IntensidadDeLluvia(1440D), ref Superficie.TiempoPico, ref Superficie.PrecipitacionEnExcesoHUT);

				DataGridViewHUTAntes.Rows.Add(Superficie.Id, Superficie.Area.ToString("N"), Superficie.Asignada ? "A" : "...", Superficie.CurvaDeEscurrimiento.ToString("N"), "...", Superficie.TiempoDeViajeUno.ToString("N"), "...", Superficie.TiempoDeViajeDos.ToString("N"), "...", Superficie.TiempoDeViajeTres.ToString("N"), "...", Superficie.TiempoDeConcentracion.ToString("N"), Superficie.PrecipitacionEnExcesoHUT.ToString("N"), (Superficie.GastoHUT = GastoHUT).ToString("N3"), "X");

				DataGridViewHUTAntes.Rows[DataGridViewHUTAntes.Rows.Count - 1].Cells[0].Tag = Superficie;
			}

			ActualizarTotalesAntes();
		}

		/// <summary>
		/// When SuperficiesAntes is empty nothing is computed and every text box keeps its previous
		/// text. The same happens to a method whose nonzero check fails.
		/// </summary>
		internal void ActualizarTotalesAntes()
		{
			if (SuperficiesAntes.Count > 0)
			{
				#region Método Racional Americano

				double AreaTotalRacional = SuperficiesAntes.Sum(S => S.Area);

				// Area-weighted mean: areas 2 and 3 with coefficients 0.5 and 0.8 give (1.0 + 2.4)
				// / 5 = 0.68. A total area of 0 yields NaN here, but the check below rejects that
				// case on the area test first.
				double CoeficienteDeEscurrimientoRacional = SuperficiesAntes.Sum(S => S.CoeficienteDeEscurrimiento * S.Area) / AreaTotalRacional;

				// The totals use the basin-wide TiempoDeConcentracionAntes, not a value derived
				// from the surfaces' own times.
				double TiempoDeConcentracionRacional = TiempoDeConcentracionAntes;

				// Only area and coefficient are checked here. The other three methods also require
				// a nonzero concentration time.
				if (AreaTotalRacional != 0 && CoeficienteDeEscurrimientoRacional != 0)
				{
					double IntensidadDeLluviaRacional = IntensidadDeLluvia(TiempoDeConcentracionRacional);

					TextBoxAreaTotalRacionalAntes.Text = AreaTotalRacional.ToString("N");

					TextBoxCoeficienteDeEscurrimientoRacionalAntes.Text = CoeficienteDeEscurrimientoRacional.ToString("N");

					TextBoxTiempoDeConcentracionRacionalAntes.Text = TiempoDeConcentracionRacional.ToString("N");

					TextBoxIntensidadDeLluviaRacionalAntes.Text = IntensidadDeLluviaRacional.ToString("N");

					TextBoxGastoRacionalAntes.Text = MotorParaMetodosDeGastoPico.RacionalAmericano.Gasto(AreaTotalRacional, CoeficienteDeEscurrimientoRacional, IntensidadDeLluviaRacional).ToString("N3");
				}

				#endregion

				#region Método TR55

				double AreaTotalTR55 = AreaTotalRacional;

				// Area-weighted curve number, computed the same way as the coefficient above. The
				// VenTChow and HUT blocks repeat this calculation.
				double CurvaDeEscurrimientoTR55 = SuperficiesAntes.Sum(S => S.CurvaDeEscurrimiento * S.Area) / AreaTotalRacional;

				if (AreaTotalTR55 != 0 && CurvaDeEscurrimientoTR55 != 0 && TiempoDeConcentracionRacional != 0)
				{
					double IntensidadDeLluviaTR55 = IntensidadDeLluvia(1440);

					// The pond adjustment factor is also weighted by area. For example, factors
					// 1.0 on area 2 and 0.9 on area 3 give (2.0 + 2.7) / 5 = 0.94.
					double FactorPromedioDeAjusteParaEstanques = SuperficiesAntes.Sum(S => S.FactorDeAjusteParaEstanques * S.Area) / AreaTotalTR55;

					// The storm type for the whole set is taken from the first surface only, so it
					// ignores the types of the others.
					int IndiceDeTipoDeTormenta = SuperficiesAntes.First().IndiceDeTipoDeTormenta;

					// The ref result is needed by the call but is not displayed in the totals.
					double PrecipitacionEnExcesoTR55 = 0;

					TextBoxAreaTotalTR55Antes.Text = AreaTotalTR55.ToString("N");

					TextBoxCurvaDeEscurrimientoTR55Antes.Text = CurvaDeEscurrimientoTR55.ToString("N");

					TextBoxTiempoDeConcentracionTR55Antes.Text = TiempoDeConcentracionRacional.ToString("N");

					TextBoxIntensidadDeLluviaTR55Antes.Text = IntensidadDeLluviaTR55.ToString("N");

					TextBoxGastoTR55Antes.Text = MotorParaMetodosDeGastoPico.TR55.Gasto(AreaTotalTR55, CurvaDeEscurrimientoTR55, TiempoDeConcentracionRacional, IntensidadDeLluviaTR55, FactorPromedioDeAjusteParaEstanques, IndiceDeTipoDeTormenta, ref PrecipitacionEnExcesoTR55).ToString("N3");
				}

				#endregion

				#region Método VenTChow

				double AreaTotalVenTChow = AreaTotalRacional;

				double CurvaDeEscurrimientoVenTChow = SuperficiesAntes.Sum(S => S.CurvaDeEscurrimiento * S.Area) / AreaTotalVenTChow;

				double TiempoDeConcentracionVenTChow = TiempoDeConcentracionRacional;

				// Lag is the concentration time divided by 60 and scaled by 0.67. For example, 30
				// gives 30 / 60 * 0.67 = 0.335.
				double TiempoDeRetardoVenTChow = TiempoDeConcentracionVenTChow / 60.0 * 0.67;

				if (AreaTotalVenTChow != 0 && CurvaDeEscurrimientoVenTChow != 0 && TiempoDeConcentracionVenTChow != 0)
				{
					double PrecipitacionEnExcesoVenTChow = 0;

					double GastoVenTChow = MotorParaMetodosDeGastoPico.VenTChow.Gasto(AreaTotalVenTChow, CurvaDeEscurrimientoVenTChow, TiempoDeRetardoVenTChow, PrecipitacionDeLluvia, ref PrecipitacionEnExcesoVenTChow);

					TextBoxAreaTotalVenTChowAntes.Text = AreaTotalVenTChow.ToString("N");

					TextBoxCurvaDeEscurrimientoVenTChowAntes.Text = CurvaDeEscurrimientoVenTChow.ToString("N");

					TextBoxTiempoDeConcentracionVenTChowAntes.Text = TiempoDeConcentracionVenTChow.ToString("N");

					TextBoxPrecipitacionEnExcesoVenTChowAntes.Text = PrecipitacionEnExcesoVenTChow.ToString("N");

					TextBoxGastoVenTChowAntes.Text = GastoVenTChow.ToString("N3");
				}

				#endregion

				#region Método del HUT

				double AreaTotalHUT = AreaTotalRacional;

				double CurvaDeEscurrimientoHUT = SuperficiesAntes.Sum(S => S.CurvaDeEscurrimiento * S.Area) / AreaTotalHUT;

				double TiempoDeConcentracionHUT = TiempoDeConcentracionRacional;

				if (AreaTotalHUT != 0 && CurvaDeEscurrimientoHUT != 0 && TiempoDeConcentracionHUT != 0)
				{
					double TiempoPicoHUT = 0;

					double PrecipitacionEnExcesoHUT = 0;

					double GastoHUT = MotorParaMetodosDeGastoPico.HUT.Gasto(AreaTotalHUT, CurvaDeEscurrimientoHUT, TiempoDeConcentracionHUT, IntensidadDeLluvia(1440), ref TiempoPicoHUT, ref PrecipitacionEnExcesoHUT);

					TextBoxAreaTotalHUTAntes.Text = AreaTotalHUT.ToString("N");

					TextBoxCurvaDeEscurrimientoHUTAntes.Text = CurvaDeEscurrimientoHUT.ToString("N");

					TextBoxTiempoDeConcentracionHUTAntes.Text = TiempoDeConcentracionHUT.ToString("N");

					TextBoxPrecipitacionEnExcesoHUTAntes.Text = PrecipitacionEnExcesoHUT.ToString("N");

					TextBoxGastoHUTAntes.Text = GastoHUT.ToString("N3");
				}

				#endregion
			}
		}

		/// <summary>
		/// Only does work when the form is shown and a grid row is set. Hiding the form with
		/// Visible = false raises this event again, but the Visible guard makes that second call do
		/// nothing.
		/// </summary>
		private void FormularioParaGastoPuntualPluvialEnTramoVisibleChanged(object Object, EventArgs EventArgs)
		{
			if (Visible && DataGridViewRow != null)
				switch (TipoDeSeleccion)
				{
					case Seleccion.SuperficieSeleccionada:
					case Seleccion.SuperficieNoSeleccionada:
						ActualizarSuperficiesAhora();
						ActualizarSuperficiesAntes();
						break;
					case Seleccion.AreaParaCoeficienteDeEscurrimientoSeleccionada:
					case Seleccion.AreaParaCoeficienteDeEscurrimientoNoSeleccionada:
						// Each pair of selected/not-selected states opens its own sub-dialog. OK
						// resets the selection and refreshes both sides. Yes sets this form's
						// DialogResult to Yes, moves to the matching "Seleccionando" state and
						// hides the form. Any other result leaves TipoDeSeleccion unchanged.
						switch (FormularioParaCoeficienteDeEscurrimientoEnCuenca.ShowDialog())
						{
							case DialogResult.OK:
								TipoDeSeleccion = Seleccion.Ninguna;

								ActualizarSuperficiesAhora();
								ActualizarSuperficiesAntes();

								Visible = true;
								break;
							case DialogResult.Yes:
								DialogResult = DialogResult.Yes;

								TipoDeSeleccion = Seleccion.SeleccionandoAreaParaCoeficienteDeEscurrimiento;

								Visible = false;
								break;
						}
						break;
					case Seleccion.AreaParaCurvaDeEscurrimientoSeleccionada:
					case Seleccion.AreaParaCurvaDeEscurrimientoNoSeleccionada:
						switch (FormularioParaCurvaDeEscurrimientoEnCuenca.ShowDialog())
						{
							case DialogResult.OK:
								TipoDeSeleccion = Seleccion.Ninguna;

								ActualizarSuperficiesAhora();
								ActualizarSuperficiesAntes();

								Visible = true;
								break;
							case DialogResult.Yes:
								DialogResult = DialogResult.Yes;

								TipoDeSeleccion = Seleccion.SeleccionandoAreaParaCurvaDeEscurrimiento;

								Visible = false;
								break;
						}
						break;
					case Seleccion.CauceTiempoDeViajeUnoSeleccionado:
					case Seleccion.CauceTiempoDeViajeUnoNoSeleccionado:
						switch (FormularioParaGastoPuntualPluvialTiempoDeViajeUnoEnCuenca.ShowDialog())
						{
							case DialogResult.OK:
								TipoDeSeleccion = Seleccion.Ninguna;

								ActualizarSuperficiesAhora();

								ActualizarSuperficiesAntes();

								Visible = true;
								break;
							case DialogResult.Yes:
								DialogResult = DialogResult.Yes;

								TipoDeSeleccion = Seleccion.SeleccionandoCauceTiempoDeViajeUno;

								Visible = false;
								break;
						}
						break;
					case Seleccion.CauceTiempoDeViajeDosSeleccionado:
					case Seleccion.CauceTiempoDeViajeDosNoSeleccionado:
						switch (FormularioParaGastoPuntualPluvialTiempoDeViajeDosEnCuenca.ShowDialog())
						{
							case DialogResult.OK:
								TipoDeSeleccion = Seleccion.Ninguna;

								ActualizarSuperficiesAhora();
								ActualizarSuperficiesAntes();

								Visible = true;
								break;
							case DialogResult.Yes:
								DialogResult = DialogResult.Yes;

								TipoDeSeleccion = Seleccion.SeleccionandoCauceTiempoDeViajeDos;

								Visible = false;
								break;
						}
						break;
					case Seleccion.CauceTiempoDeViajeTresSeleccionado:
					case Seleccion.CauceTiempoDeViajeTresNoSeleccionado:
						switch (FormularioParaGastoPuntualPluvialTiempoDeViajeTresEnCuenca.ShowDialog())
						{
							case DialogResult.OK:
								TipoDeSeleccion = Seleccion.Ninguna;

								ActualizarSuperficiesAhora();
								ActualizarSuperficiesAntes();

								Visible = true;
								break;
							case DialogResult.Yes:
								DialogResult = DialogResult.Yes;

								TipoDeSeleccion = Seleccion.SeleccionandoCauceTiempoDeViajeTres;

								Visible = false;
								break;
						}
						break;
				}
		}

		/// <summary>
		/// With a station on the basin the IDF data is edited directly. Otherwise the precipitation
		/// summary for areas of influence is opened. Either way, both sides are recomputed only
		/// when the dialog returns OK, because the intensities depend on that data.
		/// </summary>
		private void ButtonIDFClick(object Object, EventArgs EventArgs)
		{
			if (Cuenca.Estacion != null)
			{
				FormularioParaIDF FormularioParaIDF = new FormularioParaIDF(Cuenca.Estacion);

				if (FormularioParaIDF.ShowDialog() == DialogResult.OK)
				{
					ActualizarSuperficiesAhora();
					ActualizarSuperficiesAntes();
				}
			}
			else
			{
				FormularioParaResumenDePrecipitacionesAreasDeInfluencia FormularioParaResumenDePrecipitacionesAreasDeInfluencia = new FormularioParaResumenDePrecipitacionesAreasDeInfluencia(Cuenca);

				if (FormularioParaResumenDePrecipitacionesAreasDeInfluencia.ShowDialog() == DialogResult.OK)
				{
					ActualizarSuperficiesAhora();
					ActualizarSuperficiesAntes();
				}
			}
		}

		/// <summary>
		/// Refreshes only the Ahora side. The Antes grids and totals are not recomputed here.
		/// </summary>
		private void RadioButtonConcurrenteCheckedChanged(object Object, EventArgs EventArgs)
		{
			ActualizarSuperficiesAhora();
		}

		private void ComboBoxMetodoDeGastoPicoSelectedIndexChanged(object Object, EventArgs EventArgs)
		{

		}

		private void ButtonResumenDeMetodosDeGastoPicoClick(object Object, EventArgs EventArgs)
		{
			double GastoRacionalAmericano = Convert.ToDouble(TextBoxGastoRacionalAhora.Text);

			double GastoTR55 = Convert.ToDouble(TextBoxGastoTR55Ahora.Text);

			double GastoVenTChow = Convert.ToDouble(TextBoxGastoVenTChowAhora.Text);

			double GastoHUT = Convert.ToDouble(TextBoxGastoHUTAhora.Text);

			int MetodosParaAnalisis = 0;

			if (GastoRacionalAmericano > 0) ++MetodosParaAnalisis;

			if (GastoTR55 > 0) ++MetodosParaAnalisis;

			if (GastoVenTChow > 0) ++MetodosParaAnalisis;

			if (GastoHUT > 0) ++MetodosParaAnalisis;

			// The summary opens only when at least three of the four flows are positive. A method
			// whose flow is zero or negative is not counted.
			if (MetodosParaAnalisis <= 2)
			{
				MyMessageBox.Show("Gastos Puntuales Pluviales", "Es necesario indicar más de un gastos para el análisis.", MyMessageBoxIcon.Error);
			}
			else
			{
				FormularioParaResumenDeMetodosDeGastosPico FormularioParaResumenDeMetodosDeGastosPico = new FormularioParaResumenDeMetodosDeGastosPico(GastoPuntualPluvialEnCuenca, GastoRacionalAmericano, GastoTR55, GastoVenTChow, GastoHUT);

				// Applies the method chosen in the summary only when that dialog returns OK.
				if (FormularioParaResumenDeMetodosDeGastosPico.ShowDialog() == DialogResult.OK)
					ComboBoxMetodoDeGastoPico.SelectedIndex = FormularioParaResumenDeMetodosDeGastosPico.IndiceDeMetodoDeGastoPico;
			}
		}
	}
}
