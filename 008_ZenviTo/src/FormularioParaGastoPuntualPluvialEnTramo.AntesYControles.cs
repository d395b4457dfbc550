/*
 * Fills the "before" side of the rainfall peak-flow form and routes the form's user actions.
 * ActualizarSuperficiesAntes rebuilds four grids (rational, TR55, VenTChow, HUT) from
 * SuperficiesAntes. Each row's flows come from MotorParaMetodosDeGastoPico, and the results are
 * written back onto each Superficie. ActualizarTotalesAntes then computes area-weighted totals for
 * the text boxes. Cell clicks on the "now" rational grid open sub-dialogs or delete a surface;
 * when a drawing selection is needed, the form sets DialogResult to Yes, records the pending step
 * in TipoDeSeleccion and hides or closes. When the form is visible again, the VisibleChanged
 * handler reads that state to reopen the matching dialog, and each refresh there recomputes the
 * "now" side before the "before" side.
 */
using BraroMex;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

using NetTopologySuite.Geometries;
using NetTopologySuite.IO;

namespace ZenviTo
{
    internal partial class FormularioParaGastoPuntualPluvialEnTramo : Form
    {
        /// <summary>
        /// Rebuilds the four "before" grids in the same order for every surface, so row i of each
        /// grid is the same Superficie, then refreshes the totals.
        /// </summary>
        internal void ActualizarSuperficiesAntes()
        {
            // Clearing all grids first keeps repeated calls from appending duplicate rows.
            DataGridViewRacionalAntes.Rows.Clear();
            DataGridViewTR55Antes.Rows.Clear();
            DataGridViewVenTChowAntes.Rows.Clear();
            DataGridViewHUTAntes.Rows.Clear();

            foreach (GastoPuntualPluvialEnTramo.Superficie S in SuperficiesAntes)
            {
                // Runs before any value of S is read for the rows below.
                S.ActualizarCauces();

                //Primero actualizar la preliminar.
                DataGridViewRacionalAntes.Rows.Add(
                    S.Id,
                    S.Area.ToString("N"),
                    S.Asignada ? "A" : "...",
                    S.CoeficienteDeEscurrimiento.ToString("N"),
                    "...",
                    S.TiempoDeViajeUno.ToString("N"),
                    "...",
                    S.TiempoDeViajeDos.ToString("N"),
                    "...",
                    S.TiempoDeViajeTres.ToString("N"),
                    "...",
                    S.TiempoDeConcentracion.ToString("N"),
                    IntensidadDeLluvia(S.TiempoDeConcentracion).ToString("N"),
                    (S.GastoRacionalAmericano = MotorParaMetodosDeGastoPico.RacionalAmericano.Gasto(S.Area, S.CoeficienteDeEscurrimiento, IntensidadDeLluvia(S.TiempoDeConcentracion))).ToString("N3"),
                    "X"
                );
                // The Superficie is kept in the Tag of the row's first cell so handlers can
                // recover the object from a clicked row. The assignment inside Add also stores the
                // rational flow on S, so S keeps the value the grid shows.
                DataGridViewRacionalAntes.Rows[DataGridViewRacionalAntes.Rows.Count - 1].Cells[0].Tag = S;

                //Segundo actualizar TR55.
                DataGridViewTR55Antes.Rows.Add(
                    S.Id,
                    S.Area.ToString("N"),
                    S.Asignada ? "A" : "...",
                    S.CurvaDeEscurrimiento.ToString("N"),
                    "...",
                    S.TiempoDeViajeUno.ToString("N"),
                    "...",
                    S.TiempoDeViajeDos.ToString("N"),
                    "...",
                    S.TiempoDeViajeTres.ToString("N"),
                    "...",
                    S.TiempoDeConcentracion.ToString("N"),
                    IntensidadDeLluvia(1440D).ToString("N"),
                    MotorParaMetodosDeGastoPico.TR55.NombresTiposDeTormenta[S.IndiceDeTipoDeTormenta],
                    S.FactorDeAjusteParaEstanques.ToString("N"),
                    (S.GastoTR55 = MotorParaMetodosDeGastoPico.TR55.Gasto(S.Area, S.CurvaDeEscurrimiento, S.TiempoDeConcentracion, IntensidadDeLluvia(1440D), S.FactorDeAjusteParaEstanques, S.IndiceDeTipoDeTormenta, ref S.PrecipitacionEnExcesoTR55)).ToString("N3"),
                    "X"
                );
                // TR55 takes the intensity at a fixed duration of 1440 (the rational row uses the
                // surface's own concentration time). IndiceDeTipoDeTormenta must be a valid index
                // into NombresTiposDeTormenta. The call fills S.PrecipitacionEnExcesoTR55 through
                // ref and stores the flow in S.GastoTR55.
                DataGridViewTR55Antes.Rows[DataGridViewTR55Antes.Rows.Count - 1].Cells[0].Tag = S;

                //Calcular VenTChow.
                double GastoLocal = MotorParaMetodosDeGastoPico.VenTChow.Gasto(S.Area, S.CurvaDeEscurrimiento, S.TiempoDeRetardo, PrecipitacionDeLluvia, ref S.PrecipitacionEnExcesoVenTChow);

                //Tercero actualizar VenTChow.
                DataGridViewVenTChowAntes.Rows.Add(
                    S.Id,
                    S.Area.ToString("N"),
                    S.Asignada ? "A" : "...",
                    S.CurvaDeEscurrimiento.ToString("N"),
                    "...",
                    S.TiempoDeViajeUno.ToString("N"),
                    "...",
                    S.TiempoDeViajeDos.ToString("N"),
                    "...",
                    S.TiempoDeViajeTres.ToString("N"),
                    "...",
                    S.TiempoDeConcentracion.ToString("N"),
                    S.TiempoDeRetardo.ToString("N"),
                    S.PrecipitacionEnExcesoVenTChow.ToString("N"),
                    (S.GastoVenTChow = GastoLocal).ToString("N3"),
                    "X"
                );
                // VenTChow is computed before Add because its ref argument fills
                // S.PrecipitacionEnExcesoVenTChow, which this row displays. Since arguments are
                // evaluated left to right, calling it inline would show the excess from before the
                // call.
                DataGridViewVenTChowAntes.Rows[DataGridViewVenTChowAntes.Rows.Count - 1].Cells[0].Tag = S;

                //Cuarto calcular la HUT.
                GastoLocal = MotorParaMetodosDeGastoPico.HUT.Gasto(S.Area, S.CurvaDeEscurrimiento, S.TiempoDeConcentracion, IntensidadDeLluvia(1440D), ref S.TiempoPico, ref S.PrecipitacionEnExcesoHUT);

                //Cuarto actualizar la HUT.
                DataGridViewHUTAntes.Rows.Add(
                    S.Id,
                    S.Area.ToString("N"),
                    S.Asignada ? "A" : "...",
                    S.CurvaDeEscurrimiento.ToString("N"),
                    "...",
                    S.TiempoDeViajeUno.ToString("N"),
                    "...",
                    S.TiempoDeViajeDos.ToString("N"),
                    "...",
                    S.TiempoDeViajeTres.ToString("N"),
                    "...",
                    S.TiempoDeConcentracion.ToString("N"),
                    S.PrecipitacionEnExcesoHUT.ToString("N"),
                    (S.GastoHUT = GastoLocal).ToString("N3"),
                    "X"
                );
                // Same reason as VenTChow: HUT.Gasto runs first so the row shows the S.TiempoPico
                // and S.PrecipitacionEnExcesoHUT it fills through ref.
                DataGridViewHUTAntes.Rows[DataGridViewHUTAntes.Rows.Count - 1].Cells[0].Tag = S;
            }

            // Totals are recalculated only after every surface has been refreshed.
            ActualizarTotalesAntes();
        }
        /// <summary>
        /// Fills the "before" total text boxes for each method by treating all surfaces as one.
        /// With an empty list nothing is written and the boxes keep their earlier text. A method
        /// whose guard fails also leaves its boxes unchanged.
        /// </summary>
        internal void ActualizarTotalesAntes()
        {
            //En todos los métodos, todas las superficies deben tener atributos igualmente válidos, por ello sólo se considera el primer elemento.
            if (SuperficiesAntes.Count > 0)
            {
                //Seleccionar todos los atributos necesarios para los cálculos de gastos.
                double AreaLocal = SuperficiesAntes.Sum(S => S.Area);
                // Area-weighted mean: surfaces of area 2 with C 0.5 and area 3 with C 0.8 give (1
                // + 2.4) / 5 = 0.68. If the total area is zero this is NaN, but every block below
                // checks the area first.
                double CoeficienteDeEscurrimientoLocal = SuperficiesAntes.Sum(S => S.CoeficienteDeEscurrimiento * S.Area) / AreaLocal;
                double CurvaDeEscurrimientoLocal = SuperficiesAntes.Sum(S => S.CurvaDeEscurrimiento * S.Area) / AreaLocal;
                // The concentration time is not averaged from the surfaces; it comes from
                // TiempoDeConcentracionAntes.
                double TiempoDeConcentracionLocal = TiempoDeConcentracionAntes;

                //ANTERIOR.
                if (AreaLocal != 0d && CoeficienteDeEscurrimientoLocal != 0d)
                {
                    // The rational total uses the intensity for the combined concentration time,
                    // not the per-surface intensities.
                    double IntesidadLocal = IntensidadDeLluvia(TiempoDeConcentracionLocal);

                    TextBoxAreaTotalRacionalAntes.Text = AreaLocal.ToString("N");
                    TextBoxCoeficienteDeEscurrimientoRacionalAntes.Text = CoeficienteDeEscurrimientoLocal.ToString("N");
                    TextBoxTiempoDeConcentracionRacionalAntes.Text = TiempoDeConcentracionLocal.ToString("N");
                    TextBoxIntensidadDeLluviaRacionalAntes.Text = IntesidadLocal.ToString("N");
                    TextBoxGastoRacionalAntes.Text = MotorParaMetodosDeGastoPico.RacionalAmericano.Gasto(AreaLocal, CoeficienteDeEscurrimientoLocal, IntesidadLocal).ToString("N3");
                }

                if (AreaLocal != 0d && CurvaDeEscurrimientoLocal != 0d)
                {
                    // Same fixed duration of 1440 as the TR55 rows.
                    double IntesidadLocal = IntensidadDeLluvia(1440D);
                    // The pond adjustment factor is area-weighted like C and CN.
                    double FactorDeAjusteParaEstanquesLocal = SuperficiesAntes.Sum(S => S.FactorDeAjusteParaEstanques * S.Area) / AreaLocal;
                    int IndiceDeTipoDeTormentaLocal = SuperficiesAntes.First().IndiceDeTipoDeTormenta;
                    // Receives the excess precipitation through ref; the totals do not display it.
                    double PrecipitacionEnExcesoLocal = 0d;

                    TextBoxAreaTotalTR55Antes.Text = AreaLocal.ToString("N");
                    TextBoxCurvaDeEscurrimientoTR55Antes.Text = CurvaDeEscurrimientoLocal.ToString("N");
                    TextBoxTiempoDeConcentracionTR55Antes.Text = TiempoDeConcentracionLocal.ToString("N");
                    TextBoxIntensidadDeLluviaTR55Antes.Text = IntesidadLocal.ToString("N");
                    TextBoxGastoTR55Antes.Text = MotorParaMetodosDeGastoPico.TR55.Gasto(AreaLocal, CurvaDeEscurrimientoLocal, TiempoDeConcentracionLocal, IntesidadLocal, FactorDeAjusteParaEstanquesLocal, IndiceDeTipoDeTormentaLocal, ref PrecipitacionEnExcesoLocal).ToString("N3");
                }

                // A nonzero concentration time is also required because the lag time below is
                // derived from it.
                if (AreaLocal != 0d && CurvaDeEscurrimientoLocal != 0d && TiempoDeConcentracionLocal != 0d)
                {
                    // Lag is the concentration time divided by 60 and scaled by 0.67; for example
                    // 30 gives 30 / 60 * 0.67 = 0.335.
                    double TiempoDeRetardoLocal = TiempoDeConcentracionLocal / 60D * .67D;
                    double PrecipitacionEnExcesoLocal = 0d;
                    // Computed before the text boxes are filled because the ref argument supplies
                    // the excess precipitation shown below.
                    double GastoLocal = MotorParaMetodosDeGastoPico.VenTChow.Gasto(AreaLocal, CurvaDeEscurrimientoLocal, TiempoDeRetardoLocal, PrecipitacionDeLluvia, ref PrecipitacionEnExcesoLocal);

                    TextBoxAreaTotalVenTChowAntes.Text = AreaLocal.ToString("N");
                    TextBoxCurvaDeEscurrimientoVenTChowAntes.Text = CurvaDeEscurrimientoLocal.ToString("N");
                    TextBoxTiempoDeConcentracionVenTChowAntes.Text = TiempoDeConcentracionLocal.ToString("N");
                    TextBoxPrecipitacionEnExcesoVenTChowAntes.Text = PrecipitacionEnExcesoLocal.ToString("N");
                    TextBoxGastoVenTChowAntes.Text = GastoLocal.ToString("N3");
                }

                if (AreaLocal != 0d && CurvaDeEscurrimientoLocal != 0d && TiempoDeConcentracionLocal != 0d)
                {
                    // Both start as NaN; the values shown are whatever HUT.Gasto writes back
                    // through ref.
                    double TiempoPicoLocal = double.NaN;
                    double PrecipitacionEnExcesoLocal = double.NaN;
                    double GastoLocal = MotorParaMetodosDeGastoPico.HUT.Gasto(AreaLocal, CurvaDeEscurrimientoLocal, TiempoDeConcentracionLocal, IntensidadDeLluvia(1440D), ref TiempoPicoLocal, ref PrecipitacionEnExcesoLocal);

                    TextBoxAreaTotalHUTAntes.Text = AreaLocal.ToString("N");
                    TextBoxCurvaDeEscurrimientoHUTAntes.Text = CurvaDeEscurrimientoLocal.ToString("N");
                    TextBoxTiempoDeConcentracionHUTAntes.Text = TiempoDeConcentracionLocal.ToString("N");
                    TextBoxPrecipitacionEnExcesoHUTAntes.Text = PrecipitacionEnExcesoLocal.ToString("N");
                    TextBoxGastoHUTAntes.Text = GastoLocal.ToString("N3");
                }
            }
        }
        /// <summary>
        /// Resumes work when the form becomes visible again after a drawing selection. It acts only
        /// while visible and after a cell click has set DataGridViewRow. What it does depends on
        /// the step recorded in TipoDeSeleccion.
        /// </summary>
        private void FormularioParaGastoPuntualPluvialEnTramoVisibleChanged(object Object, EventArgs EventArgs)
        {
            if (Visible && DataGridViewRow != null)
            {
                //Saber que superficie hay que ubicar en DataGridView.
                GastoPuntualPluvialEnTramo.Superficie S = DataGridViewRow.Cells[0].Tag as GastoPuntualPluvialEnTramo.Superficie;

                switch (TipoDeSeleccion)
                {
                    // A surface selection ended, whether or not something was picked, so both
                    // sides are recalculated.
                    case Seleccion.SuperficieSeleccionada:
                    case Seleccion.SuperficieNoSeleccionada:
                        ActualizarSuperficiesAhora();
                        ActualizarSuperficiesAntes();
                        break;
                    case Seleccion.AreaParaCoeficienteDeEscurrimientoSeleccionada:
                    case Seleccion.AreaParaCoeficienteDeEscurrimientoNoSeleccionada:
                        // Reopens the dialog instance kept from the cell click. OK ends the flow:
                        // the state returns to Ninguna and both sides are refreshed. Yes asks for
                        // another drawing selection: the state is set again and the form hides, so
                        // this handler runs again when it reappears. Any other result leaves
                        // everything unchanged.
                        switch (FormularioParaCoeficienteDeEscurrimientoEnTramo.ShowDialog())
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
                        // Same OK/Yes pattern for the curve-number dialog.
                        switch (FormularioParaCurvaDeEscurrimientoEnTramo.ShowDialog())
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
                        // Same OK/Yes pattern for the first travel-time dialog.
                        switch (FormularioParaGastoPuntualPluvialTiempoDeViajeUnoEnTramo.ShowDialog())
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
                        // Same OK/Yes pattern for the second travel-time dialog.
                        switch (FormularioParaGastoPuntualPluvialTiempoDeViajeDosEnTramo.ShowDialog())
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
                        // Same OK/Yes pattern for the third travel-time dialog.
                        switch (FormularioParaGastoPuntualPluvialTiempoDeViajeTresEnTramo.ShowDialog())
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
        }
        /// <summary>
        /// Closing with Yes and this state tells the caller to let the user pick a basin or station
        /// in the drawing.
        /// </summary>
        private void ButtonAsignarCuencaOEstacionClick(object Object, EventArgs EventArgs)
        {
            DialogResult = DialogResult.Yes;
            TipoDeSeleccion = Seleccion.SeleccionandoCuencaOEstacion;
            Close();
        }
        /// <summary>
        /// Does nothing without NubeDeEstaciones. With a station it opens that station's IDF form;
        /// otherwise it opens the precipitation summary for Cuenca. Both sides are recalculated
        /// only when the dialog returns OK.
        /// </summary>
        private void ButtonIDFClick(object Object, EventArgs EventArgs)
        {
            if (NubeDeEstaciones != null)
            {
                if (Estacion != null)
                {
                    FormularioParaIDF FormularioParaIDF = new FormularioParaIDF(Estacion);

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
        }
        /// <summary>
        /// Only the "now" side is recalculated; the "before" side does not read this option here.
        /// </summary>
        private void RadioButtonConcurrenteCheckedChanged(object Object, EventArgs EventArgs)
        {
            ActualizarSuperficiesAhora();
        }
        /// <summary>
        /// Column indexes follow the order of the row values: 2 is the assignment marker, 4, 6, 8
        /// and 10 are the "..." cells next to C and the three travel times, and 14 is the "X" cell.
        /// Clicks with a negative row index, such as header clicks, are ignored.
        /// </summary>
        private void DataGridViewRacionalAhoraCellClick(object Object, DataGridViewCellEventArgs DataGridViewCellEventArgs)
        {
            if (DataGridViewCellEventArgs.RowIndex < 0) return;

            // The clicked row is stored in the field so VisibleChanged can still find it after the
            // form has been hidden and shown again.
            DataGridViewRow = DataGridViewRacionalAhora.Rows[DataGridViewCellEventArgs.RowIndex];

            //Saber que superficie hay que ubicar en DataGridView.
            GastoPuntualPluvialEnTramo.Superficie S = DataGridViewRow.Cells[0].Tag as GastoPuntualPluvialEnTramo.Superficie;

            switch (DataGridViewCellEventArgs.ColumnIndex)
            {
                default:
                    break;

                // Closes with Yes so the caller can start a surface selection in the drawing.
                case 2:
                    DialogResult = DialogResult.Yes;
                    TipoDeSeleccion = Seleccion.SeleccionandoSuperficie;
                    Close();
                    break;

                // The dialog is kept in a field so VisibleChanged can reopen the same instance
                // after a drawing selection. Yes hides this form for that selection. Any other
                // result keeps the form visible and refreshes only the "now" side.
                case 4:
                    FormularioParaCoeficienteDeEscurrimientoEnTramo = new FormularioParaCoeficienteDeEscurrimientoEnTramo(S);
                    if (FormularioParaCoeficienteDeEscurrimientoEnTramo.ShowDialog() == DialogResult.Yes)
                    {
                        DialogResult = DialogResult.Yes;
                        TipoDeSeleccion = Seleccion.SeleccionandoAreaParaCoeficienteDeEscurrimiento;
                        Visible = false;
                    }
                    else
                    {
                        Visible = true;
                        ActualizarSuperficiesAhora();
                    }
                    break;

                // Same pattern as column 4, for the first travel time.
                case 6:
                    FormularioParaGastoPuntualPluvialTiempoDeViajeUnoEnTramo = new FormularioParaGastoPuntualPluvialTiempoDeViajeUnoEnTramo(S);
                    if (FormularioParaGastoPuntualPluvialTiempoDeViajeUnoEnTramo.ShowDialog() == DialogResult.Yes)
                    {
                        DialogResult = DialogResult.Yes;
                        TipoDeSeleccion = Seleccion.SeleccionandoCauceTiempoDeViajeUno;
                        Visible = false;
                    }
                    else
                    {
                        Visible = true;
                        ActualizarSuperficiesAhora();
                    }
                    break;

                // Same pattern, for the second travel time.
                case 8:
                    FormularioParaGastoPuntualPluvialTiempoDeViajeDosEnTramo = new FormularioParaGastoPuntualPluvialTiempoDeViajeDosEnTramo(S);
                    if (FormularioParaGastoPuntualPluvialTiempoDeViajeDosEnTramo.ShowDialog() == DialogResult.Yes)
                    {
                        DialogResult = DialogResult.Yes;
                        TipoDeSeleccion = Seleccion.SeleccionandoCauceTiempoDeViajeDos;
                        Visible = false;
                    }
                    else
                    {
                        Visible = true;
                        ActualizarSuperficiesAhora();
                    }
                    break;

                // Same pattern, for the third travel time.
                case 10:
                    FormularioParaGastoPuntualPluvialTiempoDeViajeTresEnTramo = new FormularioParaGastoPuntualPluvialTiempoDeViajeTresEnTramo(S);
                    if (FormularioParaGastoPuntualPluvialTiempoDeViajeTresEnTramo.ShowDialog() == DialogResult.Yes)
                    {
                        DialogResult = DialogResult.Yes;
                        TipoDeSeleccion = Seleccion.SeleccionandoCauceTiempoDeViajeTres;
                        Visible = false;
                    }
                    else
                    {
                        Visible = true;
                        ActualizarSuperficiesAhora();
                    }
                    break;

                // Deletes the surface only after a Yes answer in the confirmation box.
                case 14:
                    if (MyMessageBox.Show("Superficie", "¿Realmente desea eliminar la Superficie [" + S.Id + "]?", MyMessageBoxIcon.Question, MyMessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        SuperficiesAhora.Remove(S);
                        // The handler is detached while the grid is rebuilt and attached again
                        // afterwards, so this method cannot run again during the rebuild.
                        DataGridViewRacionalAhora.CellClick -= DataGridViewRacionalAhoraCellClick;
                        ActualizarSuperficiesAhora();
                        DataGridViewRacionalAhora.CellClick += DataGridViewRacionalAhoraCellClick;
                    }
                    // Repaints the grid whether or not the surface was deleted.
                    DataGridViewRacionalAhora.Invalidate();
                    break;
            }
        }
    }
}
