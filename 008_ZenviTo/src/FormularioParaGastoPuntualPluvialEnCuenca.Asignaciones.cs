/*
 * Edits the point storm discharge of one watershed inside AutoCAD. The constructor copies the
 * watershed, the discharge settings and the "now" and "before" surface lists into the form, then
 * fills the grids. The Asignar methods take values picked in the drawing (a polyline, an area or a
 * length), hand them to the current grid row or to a sub-form, and record the kind of pick in
 * TipoDeSeleccion. ActualizarSuperficiesAhora clears and rebuilds the four "now" grids (Rational,
 * TR55, Ven Te Chow and HUT) from SuperficiesAhora, writing each computed discharge back onto its
 * surface, and then calls ActualizarTotalesAhora for the area-weighted totals. Each grid row finds
 * its surface through the Tag on its first cell.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using BraroMex;

namespace ZenviTo
{
	internal partial class FormularioParaGastoPuntualPluvialEnCuenca : Form
	{
        /// <summary>
        /// Starts as Ninguna, and each Asignar method overwrites it with the kind of pick it has
        /// just applied.
        /// </summary>
        internal Seleccion TipoDeSeleccion = Seleccion.Ninguna;

        /// <summary>
        /// Working lists that the grids are rebuilt from. The constructor fills them with new
        /// Superficie objects built from the discharge's own lists, so they are separate list
        /// instances from the source.
        /// </summary>
        internal List<GastoPuntualPluvialEnCuenca.Superficie> SuperficiesAhora = new List<GastoPuntualPluvialEnCuenca.Superficie>();
        internal List<GastoPuntualPluvialEnCuenca.Superficie> SuperficiesAntes = new List<GastoPuntualPluvialEnCuenca.Superficie>();

        private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Controls must exist before anything is shown, so InitializeComponent runs first. The
		/// surface lists are copied before the grids are rebuilt, and the grid rebuild reads those
		/// copies.
		/// </summary>
		internal FormularioParaGastoPuntualPluvialEnCuenca(GastoPuntualPluvialEnCuenca GastoPuntualPluvialEnCuenca)
		{
			InitializeComponent();

            Cuenca = GastoPuntualPluvialEnCuenca.Cuenca;
            this.GastoPuntualPluvialEnCuenca = GastoPuntualPluvialEnCuenca;

            // The inner assignment checks Concurrente from the stored flag, and its result,
            // negated, sets Consecutivo. For example, Concurrente = true leaves Concurrente
            // checked and Consecutivo unchecked, so exactly one of the two is checked.
            RadioButtonConsecutivo.Checked = !(RadioButtonConcurrente.Checked = GastoPuntualPluvialEnCuenca.Concurrente);

            GroupBox.Text = "Cuenca [" + Cuenca.Sufijo + "]";

			TextBoxNubeDeEstaciones.Text = Cuenca.NubeDeEstaciones.Sufijo;

			// A non-null Estacion shows the single-station method with the station's name.
			// Otherwise the Thiessen method is shown, with the number of influence areas in the
			// same text box.
			if (Cuenca.Estacion != null)
			{
				TextBoxMetodoDePrecipitacion.Text = "Estación";
                LabelEstacionOEstaciones.Text = "Estación:";
                TextBoxEstacionOEstaciones.Text = Cuenca.Estacion.Nombre;
            }
			else
			{
				TextBoxMetodoDePrecipitacion.Text = "P. de Thiessen";
                LabelEstacionOEstaciones.Text = "No. Estaciones:";
                TextBoxEstacionOEstaciones.Text = Cuenca.AreasDeInfluencia.Count.ToString();
			}

            // Method names are added in their stored order, so the saved IndiceDeMetodoDeGastoPico
            // selects by position. An index outside the list makes SelectedIndex throw
            // ArgumentOutOfRangeException.
            MotorParaMetodosDeGastoPico.NombreDeMetodos.ToList().ForEach((string M) => ComboBoxMetodoDeGastoPico.Items.Add(M));
            ComboBoxMetodoDeGastoPico.SelectedIndex = GastoPuntualPluvialEnCuenca.IndiceDeMetodoDeGastoPico;

            // Each source surface is passed to the Superficie constructor together with the owning
            // discharge, and the new object goes into the form's own list.
            GastoPuntualPluvialEnCuenca.SuperficiesAhora.ForEach((GastoPuntualPluvialEnCuenca.Superficie S) => SuperficiesAhora.Add(new GastoPuntualPluvialEnCuenca.Superficie(GastoPuntualPluvialEnCuenca, S)));
            GastoPuntualPluvialEnCuenca.SuperficiesAntes.ForEach((GastoPuntualPluvialEnCuenca.Superficie S) => SuperficiesAntes.Add(new GastoPuntualPluvialEnCuenca.Superficie(GastoPuntualPluvialEnCuenca, S)));

            // Fills the grids and totals from the copied lists so the form opens showing current
            // values.
            ActualizarSuperficiesAhora();
            ActualizarSuperficiesAntes();

            // A non-zero regulation volume locks the discharge. After a warning, the data groups,
            // all eight grids and all eight add buttons for both "now" and "before" are disabled.
            if (GastoPuntualPluvialEnCuenca.VolumenDeRegulacion != 0.0)
            {
                MyMessageBox.Show("Volumen de Regulación", "El Gasto Puntual [" + GastoPuntualPluvialEnCuenca.Id + "] no es posible modificar y/o eliminar." + Environment.NewLine + "Debido que tiene asignado un Volumen de Regulación.", MyMessageBoxIcon.Warning);
                GroupBoxDatosHidrologicos.Enabled = false;
                GroupBoxCaracteristicas.Enabled = false;
                GroupBoxMetodo.Enabled = false;
                DataGridViewRacionalAhora.Enabled = false;
                DataGridViewTR55Ahora.Enabled = false;
                DataGridViewVenTChowAhora.Enabled = false;
                DataGridViewHUTAhora.Enabled = false;
                DataGridViewRacionalAntes.Enabled = false;
                DataGridViewTR55Antes.Enabled = false;
                DataGridViewVenTChowAntes.Enabled = false;
                DataGridViewHUTAntes.Enabled = false;
                ButtonAgregarSuperficieRacionalAhora.Enabled = false;
                ButtonAgregarSuperficieTR55Ahora.Enabled = false;
                ButtonAgregarSuperficieVenTChowAhora.Enabled = false;
                ButtonAgregarSuperficieHUTAhora.Enabled = false;
                ButtonAgregarSuperficieRacionalAntes.Enabled = false;
                ButtonAgregarSuperficieTR55Antes.Enabled = false;
                ButtonAgregarSuperficieVenTChowAntes.Enabled = false;
                ButtonAgregarSuperficieHUTAntes.Enabled = false;
            }
        }

		/// <summary>
		/// Produces the next free "S&lt;n&gt;" identifier for a grid. It starts at the row count
		/// plus one, and whenever column 0 already holds that text it increments and rescans from
		/// the first row. Example: rows S1 and S3 give a start of S3, which is taken, so it moves
		/// to S4, rescans, finds S4 free and returns it. The loop ends because the rows are finite.
		/// </summary>
		private string GenerarId(DataGridView DataGridView)
		{
			// Both branches give Rows.Count + 1, so an empty grid starts at S1.
			int Contador = DataGridView.Rows.Count == 0 ? 1 : DataGridView.Rows.Count + 1;

			string SId = "S" + Contador;

			bool SDesocupado;

			do
			{
				SDesocupado = true;

                foreach (DataGridViewRow DataGridViewRow in DataGridView.Rows)
                {
                    // Convert.ToString returns an empty string for a null cell value, and an empty
                    // string never equals an "S<n>" candidate.
                    string SIdOcupado = Convert.ToString(DataGridViewRow.Cells[0].Value);

                    // Ordinal comparison, so "s1" and "S1" count as different identifiers.
                    if (SId.Equals(SIdOcupado, StringComparison.Ordinal))
                    {
                        SId = "S" + ++Contador;
                        SDesocupado = false;
                        break;
                    }
				}
			}
			while (!SDesocupado);

			return SId;
		}

        /// <summary>
        /// Stores a picked polyline as the outline of the surface in the row held by
        /// DataGridViewRow. The vertices become a 2D point collection, the polyline's area goes
        /// onto the surface and into cell 1, and the button cell changes to "A". The row must carry
        /// its Superficie in the Tag that ActualizarSuperficiesAhora sets on cell 0.
        /// </summary>
        internal void AsignarSuperficie(Polyline Polyline)
        {
            Point2dCollection Point2dCollection = new Point2dCollection();

            for (int i = 0; i < Polyline.NumberOfVertices; i++)
            {
                // Each vertex is rebuilt from its coordinate array as a new Point2d rather than
                // stored as returned.
                Point2d Point2d = new Point2d(Polyline.GetPoint2dAt(i).ToArray());
                Point2dCollection.Add(Point2d);
            }

            GastoPuntualPluvialEnCuenca.Superficie Superficie = DataGridViewRow.Cells[0].Tag as GastoPuntualPluvialEnCuenca.Superficie;
            Superficie.Point2dCollection = Point2dCollection;
            Superficie.Area = Polyline.Area;
            // Cell 1 receives the raw double here. A later rebuild writes it as an "N"-formatted
            // string instead.
            DataGridViewRow.Cells[1].Value = Polyline.Area;
            (DataGridViewRow.Cells[2] as DataGridViewButtonCell).Value = "A";
            (DataGridViewRow.Cells[2] as DataGridViewButtonCell).ToolTipText = "Asignada";
            TipoDeSeleccion = Seleccion.SuperficieSeleccionada;
        }
        /// <summary>
        /// Each forwarding method below passes the picked value to the matching sub-form and then
        /// sets TipoDeSeleccion to the kind of pick applied.
        /// </summary>
        internal void AsignarAreaParaCoeficientesDeEscurrimiento(double Area)
        {
            FormularioParaCoeficienteDeEscurrimientoEnCuenca.AsignarArea(Area);
            TipoDeSeleccion = Seleccion.AreaParaCoeficienteDeEscurrimientoSeleccionada;
        }
        internal void AsignarAreaParaCurvasDeEscurrimiento(double Area)
        {
            FormularioParaCurvaDeEscurrimientoEnCuenca.AsignarArea(Area);
            TipoDeSeleccion = Seleccion.AreaParaCurvaDeEscurrimientoSeleccionada;
        }
        /// <summary>
        /// The three travel-time sub-forms differ in what they take: one and two take a channel
        /// polyline, and three takes only a length.
        /// </summary>
        internal void AsignarCauceTiempoDeViajeUno(Polyline Polyline)
        {
            FormularioParaGastoPuntualPluvialTiempoDeViajeUnoEnCuenca.AsignarCauce(Polyline);
            TipoDeSeleccion = Seleccion.CauceTiempoDeViajeUnoSeleccionado;
        }
        internal void AsignarCauceTiempoDeViajeDos(Polyline Polyline)
        {
            FormularioParaGastoPuntualPluvialTiempoDeViajeDosEnCuenca.AsignarCauce(Polyline);
            TipoDeSeleccion = Seleccion.CauceTiempoDeViajeDosSeleccionado;
        }
        internal void AsignarLongitudTiempoDeViajeTres(double Longitud)
        {
            FormularioParaGastoPuntualPluvialTiempoDeViajeTresEnCuenca.AsignarLongitud(Longitud);
            TipoDeSeleccion = Seleccion.CauceTiempoDeViajeTresSeleccionado;
        }

        /// <summary>
        /// Both helpers delegate to the watershed, which works out intensity or precipitation for
        /// the given duration from its station data. PrecipitacionDeLluvia is also passed as a
        /// method group to VenTChow.Gasto.
        /// </summary>
        internal double IntensidadDeLluvia(double TiempoDeConcentracion) => Cuenca.IntensidadDeLluvia(TiempoDeConcentracion);
        internal double PrecipitacionDeLluvia(double TiempoDeConcentracion) => Cuenca.PrecipitacionDeLluvia(TiempoDeConcentracion);

        /// <summary>
        /// Rebuilds the four "now" grids with one row per surface in list order. Each computed
        /// discharge is also stored on the surface (GastoRacionalAmericano, GastoTR55,
        /// GastoVenTChow, GastoHUT), and cell 0 of every row is tagged with its surface so
        /// AsignarSuperficie and other handlers can find it. Totals are refreshed at the end.
        /// </summary>
        internal void ActualizarSuperficiesAhora()
        {
            DataGridViewRacionalAhora.Rows.Clear();
            DataGridViewTR55Ahora.Rows.Clear();
            DataGridViewVenTChowAhora.Rows.Clear();
            DataGridViewHUTAhora.Rows.Clear();

            foreach (GastoPuntualPluvialEnCuenca.Superficie Superficie in SuperficiesAhora)
            {
                // Runs before any value of the surface is read for the rows below.
                Superficie.ActualizarCauces();

                // The expression `new DataGridViewButtonCell().Value = "..."` evaluates to the
                // assigned string, so the array holds the string and the cell type comes from the
                // grid's column.
                DataGridViewRacionalAhora.Rows.Add
                (
                    new object[] 
                    { 
                        Superficie.Id,
                        Superficie.Area.ToString("N"),
                        new DataGridViewButtonCell().Value = Superficie.Asignada ? "A" : "...",
                        Superficie.CoeficienteDeEscurrimiento.ToString("N"),
                        new DataGridViewButtonCell().Value = "...",
                        Superficie.TiempoDeViajeUno.ToString("N"),
                        new DataGridViewButtonCell().Value = "...",
                        Superficie.TiempoDeViajeDos.ToString("N"),
                        new DataGridViewButtonCell().Value = "...",
                        Superficie.TiempoDeViajeTres.ToString("N"),
                        new DataGridViewButtonCell().Value = "...",
                        Superficie.TiempoDeConcentracion.ToString("N"),
                        IntensidadDeLluvia(Superficie.TiempoDeConcentracion).ToString("N"),
                        (
                            Superficie.GastoRacionalAmericano = MotorParaMetodosDeGastoPico.RacionalAmericano.Gasto(Superficie.Area, Superficie.CoeficienteDeEscurrimiento, IntensidadDeLluvia(Superficie.TiempoDeConcentracion))
                        ).ToString("N3"),
                        new DataGridViewButtonCell().Value = "X",
                    }
                );

                // Tags the row just added, which is the last one because rows are appended in
                // order.
                DataGridViewRacionalAhora.Rows[DataGridViewRacionalAhora.Rows.Count - 1].Cells[0].Tag = Superficie;

                // TR55 and HUT use IntensidadDeLluvia(1440), a fixed duration, instead of the
                // surface's concentration time. PrecipitacionEnExcesoTR55 is passed by ref, so
                // Gasto writes into the surface's field, and that value is not shown in this grid.
                DataGridViewTR55Ahora.Rows.Add
                (
                    new Object[] 
                    { 
                        Superficie.Id,
                        Superficie.Area.ToString("N"),
                        new DataGridViewButtonCell().Value = Superficie.Asignada ? "A" : "...",
                        Superficie.CurvaDeEscurrimiento.ToString("N"),
                        new DataGridViewButtonCell().Value = "...",
                        Superficie.TiempoDeViajeUno.ToString("N"),
                        new DataGridViewButtonCell().Value = "...",
                        Superficie.TiempoDeViajeDos.ToString("N"),
                        new DataGridViewButtonCell().Value = "...",
                        Superficie.TiempoDeViajeTres.ToString("N"),
                        new DataGridViewButtonCell().Value = "...",
                        Superficie.TiempoDeConcentracion.ToString("N"),
                        IntensidadDeLluvia(1440).ToString("N"),
                        MotorParaMetodosDeGastoPico.TR55.NombresTiposDeTormenta[Superficie.IndiceDeTipoDeTormenta],
                        Superficie.FactorDeAjusteParaEstanques.ToString("N"),
                        (
                            Superficie.GastoTR55 = MotorParaMetodosDeGastoPico.TR55.Gasto(Superficie.Area, Superficie.CurvaDeEscurrimiento, Superficie.TiempoDeConcentracion, IntensidadDeLluvia(1440), Superficie.FactorDeAjusteParaEstanques, Superficie.IndiceDeTipoDeTormenta, ref Superficie.PrecipitacionEnExcesoTR55)
                        ).ToString("N3"),
                        new DataGridViewButtonCell().Value = "X"
                    }
                );

                DataGridViewTR55Ahora.Rows[DataGridViewTR55Ahora.Rows.Count - 1].Cells[0].Tag = Superficie;

                // Computed before the row is built because the row shows
                // PrecipitacionEnExcesoVenTChow, which Gasto fills by ref. Array elements are
                // evaluated left to right, so computing it inline at the discharge cell would
                // leave the precipitation cell showing the previous value. This uses the surface's
                // stored TiempoDeRetardo.
                double GastoVenTChow = MotorParaMetodosDeGastoPico.VenTChow.Gasto(Superficie.Area, Superficie.CurvaDeEscurrimiento, Superficie.TiempoDeRetardo, PrecipitacionDeLluvia, ref Superficie.PrecipitacionEnExcesoVenTChow);

                DataGridViewVenTChowAhora.Rows.Add
                (
                    new Object[]
                    {
                        Superficie.Id,
                        Superficie.Area.ToString("N"),
                        new DataGridViewButtonCell().Value = Superficie.Asignada ? "A" : "...",
                        Superficie.CurvaDeEscurrimiento.ToString("N"),
                        new DataGridViewButtonCell().Value = "...",
                        Superficie.TiempoDeViajeUno.ToString("N"),
                        new DataGridViewButtonCell().Value = "...",
                        Superficie.TiempoDeViajeDos.ToString("N"),
                        new DataGridViewButtonCell().Value = "...",
                        Superficie.TiempoDeViajeTres.ToString("N"),
                        new DataGridViewButtonCell().Value = "...",
                        Superficie.TiempoDeConcentracion.ToString("N"),
                        Superficie.TiempoDeRetardo.ToString("N"),
                        Superficie.PrecipitacionEnExcesoVenTChow.ToString("N"),
                        (
                            Superficie.GastoVenTChow = GastoVenTChow
                        ).ToString("N3"),
                        new DataGridViewButtonCell().Value = "X"
                    }
                );

                DataGridViewVenTChowAhora.Rows[DataGridViewVenTChowAhora.Rows.Count - 1].Cells[0].Tag = Superficie;

                // Computed ahead of the row for the same reason: TiempoPico and
                // PrecipitacionEnExcesoHUT are written by ref, and the precipitation cell reads
                // them.
                double GastoHUT = MotorParaMetodosDeGastoPico.HUT.Gasto(Superficie.Area, Superficie.CurvaDeEscurrimiento, Superficie.TiempoDeConcentracion, IntensidadDeLluvia(1440), ref Superficie.TiempoPico, ref Superficie.PrecipitacionEnExcesoHUT);

                DataGridViewHUTAhora.Rows.Add
                (
                    new Object[]
                    {
                        Superficie.Id,
                        Superficie.Area.ToString("N"),
                        new DataGridViewButtonCell().Value = Superficie.Asignada ? "A" : "...",
                        Superficie.CurvaDeEscurrimiento.ToString("N"),
                        new DataGridViewButtonCell().Value = "...",
                        Superficie.TiempoDeViajeUno.ToString("N"),
                        new DataGridViewButtonCell().Value = "...",
                        Superficie.TiempoDeViajeDos.ToString("N"),
                        new DataGridViewButtonCell().Value = "...",
                        Superficie.TiempoDeViajeTres.ToString("N"),
                        new DataGridViewButtonCell().Value = "...",
                        Superficie.TiempoDeConcentracion.ToString("N"),
                        Superficie.PrecipitacionEnExcesoHUT.ToString("N"),
                        (
                            Superficie.GastoHUT = GastoHUT
                        ).ToString("N3"),
                        new DataGridViewButtonCell().Value = "X"
                    }
                );

                DataGridViewHUTAhora.Rows[DataGridViewHUTAhora.Rows.Count - 1].Cells[0].Tag = Superficie;
            }

            ActualizarTotalesAhora();
        }

        /// <summary>
        /// Fills the total text boxes for each method. Area, runoff coefficient, curve number and
        /// pond factor are combined as area-weighted averages. Example: surfaces (A=2, C=0.5) and
        /// (A=6, C=0.9) give an area of 8 and C=(1+5.4)/8=0.8. A method block runs only when its
        /// inputs are non-zero, so otherwise its boxes keep their previous text. An empty list
        /// writes zeros.
        /// </summary>
        internal void ActualizarTotalesAhora()
        {
            if (SuperficiesAhora.Count > 0)
            {
                // Método Racional Americano

                double AreaTotal = SuperficiesAhora.Sum((GastoPuntualPluvialEnCuenca.Superficie S) => S.Area);
                // With a total area of 0 these divisions give NaN, but every block below tests
                // AreaTotal first, so NaN values are never displayed.
                double CoeficienteDeEscurrimiento = SuperficiesAhora.Sum((GastoPuntualPluvialEnCuenca.Superficie S) => S.CoeficienteDeEscurrimiento * S.Area) / AreaTotal;
                double CurvaDeEscurrimiento = SuperficiesAhora.Sum((GastoPuntualPluvialEnCuenca.Superficie S) => S.CurvaDeEscurrimiento * S.Area) / AreaTotal;
                // Read once and shared by all four method blocks.
                double TiempoDeConcentracion = TiempoDeConcentracionAhora;

                // The Rational block does not check concentration time, so a zero time still
                // reaches IntensidadDeLluvia.
                if (AreaTotal != 0.0 && CoeficienteDeEscurrimiento != 0.0)
                {
                    double IntensidadDeLluvia = this.IntensidadDeLluvia(TiempoDeConcentracion);

                    TextBoxAreaTotalRacionalAhora.Text = AreaTotal.ToString("N");
                    TextBoxCoeficienteDeEscurrimientoRacionalAhora.Text = CoeficienteDeEscurrimiento.ToString("N");
                    TextBoxTiempoDeConcentracionRacionalAhora.Text = TiempoDeConcentracion.ToString("N");
                    TextBoxIntensidadDeLluviaRacionalAhora.Text = IntensidadDeLluvia.ToString("N");
                    TextBoxGastoRacionalAhora.Text = MotorParaMetodosDeGastoPico.RacionalAmericano.Gasto(AreaTotal, CoeficienteDeEscurrimiento, IntensidadDeLluvia).ToString("N3");
                }

                // Método TR55 (SCS)

                if (AreaTotal != 0.0 && CurvaDeEscurrimiento != 0.0 && TiempoDeConcentracion != 0.0)
                {
                    double IntensidadDeLluvia = this.IntensidadDeLluvia(1440);
                    // The pond factor is area-weighted like the others.
                    double FactorDeAjusteParaEstanques = SuperficiesAhora.Sum((GastoPuntualPluvialEnCuenca.Superficie S) => S.FactorDeAjusteParaEstanques * S.Area) / AreaTotal;
                    // The storm type comes only from the first surface, so the storm types of the
                    // other surfaces do not change the total.
                    int IndiceDeTipoDeTormenta = SuperficiesAhora.First().IndiceDeTipoDeTormenta;

                    // Receives the excess precipitation by ref, but the TR55 totals do not display
                    // it.
                    double PrecipitacionEnExceso = 0.0;

                    TextBoxAreaTotalTR55Ahora.Text = AreaTotal.ToString("N");
                    TextBoxCurvaDeEscurrimientoTR55Ahora.Text = CurvaDeEscurrimiento.ToString("N");
                    TextBoxTiempoDeConcentracionTR55Ahora.Text = TiempoDeConcentracion.ToString("N");
                    TextBoxIntensidadDeLluviaTR55Ahora.Text = IntensidadDeLluvia.ToString("N");
                    TextBoxGastoTR55Ahora.Text = MotorParaMetodosDeGastoPico.TR55.Gasto(AreaTotal, CurvaDeEscurrimiento, TiempoDeConcentracion, IntensidadDeLluvia, FactorDeAjusteParaEstanques, IndiceDeTipoDeTormenta, ref PrecipitacionEnExceso).ToString("N3");
                }

                // Método VenT Chow (Triangular SCS)

                if (AreaTotal != 0.0 && CurvaDeEscurrimiento != 0.0 && TiempoDeConcentracion != 0.0)
                {
                    // The lag is derived from the total concentration time instead of averaging
                    // the surfaces' stored lags. Example: 90 gives 90/60*0.67 = 1.005.
                    double TiempoDeRetardo = TiempoDeConcentracion / 60 * 0.67;
                    double PrecipitacionEnExceso = 0.0;

                    double GastoVenTChow = MotorParaMetodosDeGastoPico.VenTChow.Gasto(AreaTotal, CurvaDeEscurrimiento, TiempoDeRetardo, PrecipitacionDeLluvia, ref PrecipitacionEnExceso);

                    TextBoxAreaTotalVenTChowAhora.Text = AreaTotal.ToString("N");
                    TextBoxCurvaDeEscurrimientoVenTChowAhora.Text = CurvaDeEscurrimiento.ToString("N");
                    TextBoxTiempoDeConcentracionVenTChowAhora.Text = TiempoDeConcentracion.ToString("N");
                    TextBoxPrecipitacionEnExcesoVenTChowAhora.Text = PrecipitacionEnExceso.ToString("N");
                    TextBoxGastoVenTChowAhora.Text = GastoVenTChow.ToString("N3");
                }

                // Método Hidrograma Unitario Triangular (HUT)

                if (AreaTotal != 0.0 && CurvaDeEscurrimiento != 0.0 && TiempoDeConcentracion != 0.0)
                {
                    // TiempoPico is filled by ref but not shown. Only the excess precipitation and
                    // the discharge appear in the HUT totals.
                    double TiempoPico = 0.0, PrecipitacionEnExceso = 0.0;

                    double GastoHUT = MotorParaMetodosDeGastoPico.HUT.Gasto(AreaTotal, CurvaDeEscurrimiento, TiempoDeConcentracion, IntensidadDeLluvia(1440), ref TiempoPico, ref PrecipitacionEnExceso);

                    TextBoxAreaTotalHUTAhora.Text = AreaTotal.ToString("N");
                    TextBoxCurvaDeEscurrimientoHUTAhora.Text = CurvaDeEscurrimiento.ToString("N");
                    TextBoxTiempoDeConcentracionHUTAhora.Text = TiempoDeConcentracion.ToString("N");
                    TextBoxPrecipitacionEnExcesoHUTAhora.Text = PrecipitacionEnExceso.ToString("N");
                    TextBoxGastoHUTAhora.Text = GastoHUT.ToString("N3");
                }
            }
            else
            {
                // The literal zeros match the formats used above: two decimals for "N" values and
                // three for discharges.
                TextBoxAreaTotalRacionalAhora.Text = "0.00";
                TextBoxCoeficienteDeEscurrimientoRacionalAhora.Text = "0.00";
                TextBoxTiempoDeConcentracionRacionalAhora.Text = "0.00";
                TextBoxIntensidadDeLluviaRacionalAhora.Text = "0.00";
                TextBoxGastoRacionalAhora.Text = "0.000";
                TextBoxAreaTotalTR55Ahora.Text = "0.00";
                TextBoxCurvaDeEscurrimientoTR55Ahora.Text = "0.00";
                TextBoxTiempoDeConcentracionTR55Ahora.Text = "0.00";
                TextBoxIntensidadDeLluviaTR55Ahora.Text = "0.00";
                TextBoxGastoTR55Ahora.Text = "0.000";
                TextBoxAreaTotalVenTChowAhora.Text = "0.00";
                TextBoxCurvaDeEscurrimientoVenTChowAhora.Text = "0.00";
                TextBoxTiempoDeConcentracionVenTChowAhora.Text = "0.00";
                TextBoxPrecipitacionEnExcesoVenTChowAhora.Text = "0.00";
                TextBoxGastoVenTChowAhora.Text = "0.000";
                TextBoxAreaTotalHUTAhora.Text = "0.00";
                TextBoxCurvaDeEscurrimientoHUTAhora.Text = "0.00";
                TextBoxTiempoDeConcentracionHUTAhora.Text = "0.00";
                TextBoxPrecipitacionEnExcesoHUTAhora.Text = "0.00";
                TextBoxGastoHUTAhora.Text = "0.000";
            }
        }
	}
}
