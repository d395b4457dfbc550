/*
 * Edits one point rainfall flow on a sewer segment. The form keeps working copies of the "now" and
 * "before" surface lists and a chosen station cloud, with either a station or a basin from that
 * cloud. It fills four grids (rational, TR55, Ven Te Chow and HUT) with one row per surface and
 * writes weighted totals into text boxes. The constructor loads this state from the flow object.
 * The Asignar methods receive a picked polyline, area, length, station or basin and record the
 * pick in TipoDeSeleccion. IntensidadDeLluvia and PrecipitacionDeLluvia pass rainfall queries to
 * whichever of station or basin is set.
 */
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using ZenviTo.Properties;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using static BraroMex.Aplicacion;
using static ZenviTo.MotorParaMetodosDeGastoPico;

namespace ZenviTo
{
  internal partial class FormularioParaGastoPuntualPluvialEnTramo : Form
  {
    /// <summary>
    /// Records which kind of pick last finished. It starts at Ninguna and every Asignar method
    /// below overwrites it with its own value.
    /// </summary>
    internal Seleccion TipoDeSeleccion = Seleccion.Ninguna;
    /// <summary>
    /// These hold new Superficie objects built from the flow object's lists in the constructor, so
    /// the grids are filled from these lists and not from the object's own entries.
    /// </summary>
    internal List<GastoPuntualPluvialEnTramo.Superficie> SuperficiesAhora = new List<GastoPuntualPluvialEnTramo.Superficie>();
    internal List<GastoPuntualPluvialEnTramo.Superficie> SuperficiesAntes = new List<GastoPuntualPluvialEnTramo.Superficie>();

    internal FormularioParaGastoPuntualPluvialEnTramo(Documento Documento, GastoPuntualPluvialEnTramo GastoPuntualPluvialEnTramo)
    {
      InitializeComponent();

      this.Documento = Documento;
      this.GastoPuntualPluvialEnTramo = GastoPuntualPluvialEnTramo;

      // When the flow object already names a cloud, both its station and its basin are read in
      // turn. If both are set, the label and text show the basin, because that block runs second.
      NubeDeEstaciones = GastoPuntualPluvialEnTramo.NubeDeEstaciones;
      if (NubeDeEstaciones != null)
      {
        TextBoxNubeDeEstaciones.Text = NubeDeEstaciones.Sufijo;
        Estacion = GastoPuntualPluvialEnTramo.Estacion;
        if (Estacion != null)
        {
          LabelCuencaOEstacion.Text = "Estación:";
          TextBoxEstacionOCuenca.Text = Estacion.Clave.ToString() + " - " + Estacion.Nombre;
        }

        Cuenca = GastoPuntualPluvialEnTramo.Cuenca;
        if (Cuenca != null)
        {
          LabelCuencaOEstacion.Text = "Cuenca:";
          TextBoxEstacionOCuenca.Text = Cuenca.Sufijo + " - " + (Cuenca.Estacion != null ? "Por Estación" : "Por Polígonos de Thiessen");
        }
      }
      else
      {
        // With no cloud stored, the cloud with the most basins is used, and a tie keeps the first
        // in Values order. First throws if the document holds no clouds.
        NubeDeEstaciones = Documento.NubesDeEstaciones.Values.ToList().OrderByDescending(N => N.Cuencas.Count).First();
        TextBoxNubeDeEstaciones.Text = NubeDeEstaciones.Sufijo;

        if (NubeDeEstaciones.TieneCuencas)
        {
          // The first basin is the default. Only when the cloud has no basins does the first
          // station get used, and indexing [0] throws if the cloud has no stations either.
          Cuenca = NubeDeEstaciones.Cuencas[0];

          LabelCuencaOEstacion.Text = "Cuenca:";
          TextBoxEstacionOCuenca.Text = Cuenca.Sufijo + " - " + (Cuenca.Estacion != null ? "Por Estación" : "Por Polígonos de Thiessen");
        }
        else
        {
          Estacion = NubeDeEstaciones.Estaciones.Values.ToList()[0];

          LabelCuencaOEstacion.Text = "Estación:";
          TextBoxEstacionOCuenca.Text = Estacion.Clave.ToString() + " - " + Estacion.Nombre;
        }
      }

      // The inner assignment both sets the concurrent button and yields its value, so the
      // consecutive button always gets the opposite state.
      RadioButtonConsecutivo.Checked = !(RadioButtonConcurrente.Checked = GastoPuntualPluvialEnTramo.Concurrente);

      GastoPuntualPluvialEnTramo.SuperficiesAhora.ForEach(S => SuperficiesAhora.Add(new GastoPuntualPluvialEnTramo.Superficie(GastoPuntualPluvialEnTramo, S)));
      GastoPuntualPluvialEnTramo.SuperficiesAntes.ForEach(S => SuperficiesAntes.Add(new GastoPuntualPluvialEnTramo.Superficie(GastoPuntualPluvialEnTramo, S)));

      // The title has the form Red [R1] - Tramo [3 - 4] - GPP [2], built from the network suffix,
      // the two manhole ids and this flow's id.
      GroupBox.Text = "Red [" + GastoPuntualPluvialEnTramo.Tramo.Red.Sufijo + "] - Tramo [" + GastoPuntualPluvialEnTramo.Tramo.PozoInicial.Id + " - " + GastoPuntualPluvialEnTramo.Tramo.PozoFinal.Id + "] - GPP [" + GastoPuntualPluvialEnTramo.Id + "]";

      // The grids are built only after both surface lists are filled. Otherwise the first render
      // would show empty tables.
      ActualizarSuperficiesAhora();
      ActualizarSuperficiesAntes();
    }

    /// <summary>
    /// Proposes the next free id. It starts at row count + 1 (the ternary gives 1 for an empty
    /// grid, which is the same value) and compares it with column 0 of each row. On a match it
    /// bumps the number and rescans from the top. Example: rows S1 and S3 give a first try of S3,
    /// which matches, then S4, which is free and is returned.
    /// </summary>
    private string GenerarId(DataGridView DataGridView)
    {
      int i = DataGridView.Rows.Count == 0 ? 1 : DataGridView.Rows.Count + 1;
      string sId = "S" + i.ToString();
      bool bBandera;

      do
      {
        bBandera = true;

        foreach (DataGridViewRow R in DataGridView.Rows)
        {
          string sColumnaI = Convert.ToString(R.Cells[0].Value);
          if (sId.Equals(sColumnaI, StringComparison.Ordinal))
          {
            sId = "S" + ++i;
            bBandera = false;

            break;
          }
        }
      } while (!bBandera);

      return sId;
    }

    /// <summary>
    /// Setting the station clears the basin and replaces the cloud with the station's own, so
    /// IntensidadDeLluvia and PrecipitacionDeLluvia now read from this station. Only the "now"
    /// grids are rebuilt.
    /// </summary>
    internal void AsignarEstacion(NubeDeEstaciones.Estacion Estacion)
    {
      NubeDeEstaciones = Estacion.NubeDeEstaciones;
      this.Estacion = Estacion;
      Cuenca = null;

      TextBoxNubeDeEstaciones.Text = NubeDeEstaciones.Sufijo;
      LabelCuencaOEstacion.Text = "Estación:";
      TextBoxEstacionOCuenca.Text = Estacion.Clave.ToString() + " - " + Estacion.Nombre;

      TipoDeSeleccion = Seleccion.CuencaOEstacionSeleccionanda;

      ActualizarSuperficiesAhora();
    }

    /// <summary>
    /// This mirrors AsignarEstacion. The station is cleared so that the rainfall methods fall
    /// through to this basin.
    /// </summary>
    internal void AsignarCuenca(Cuenca Cuenca)
    {
      NubeDeEstaciones = Cuenca.NubeDeEstaciones;
      Estacion = null;
      this.Cuenca = Cuenca;

      TextBoxNubeDeEstaciones.Text = NubeDeEstaciones.Sufijo;
      LabelCuencaOEstacion.Text = "Cuenca:";
      TextBoxEstacionOCuenca.Text = Cuenca.Sufijo + " - " + (Cuenca.Estacion != null ? "Por Estación" : "Por Polígonos de Thiessen");

      TipoDeSeleccion = Seleccion.CuencaOEstacionSeleccionanda;

      ActualizarSuperficiesAhora();
    }

    /// <summary>
    /// Writes the picked polyline onto the surface stored in the Tag of cell 0 of the form's
    /// DataGridViewRow member, so that member must point at the row being edited before this is
    /// called. Only that row's area cell and button cell change here. The totals boxes are not
    /// recomputed.
    /// </summary>
    internal void AsignarSuperficie(Polyline Polyline)
    {
      Point2dCollection Point2dCollection = new Point2dCollection();
      for (int i = 0; i < Polyline.NumberOfVertices; i++)
      {
        // Each vertex is rebuilt from its coordinate array into a new Point2d before being added
        // to the surface's outline.
        Point2d Point2d = new Point2d(Polyline.GetPoint2dAt(i).ToArray());
        Point2dCollection.Add(Point2d);
      }

      GastoPuntualPluvialEnTramo.Superficie S = DataGridViewRow.Cells[0].Tag as GastoPuntualPluvialEnTramo.Superficie;
      S.Point2dCollection = Point2dCollection;
      S.Area = Polyline.Area;

      DataGridViewRow.Cells[1].Value = Polyline.Area;
      (DataGridViewRow.Cells[2] as DataGridViewButtonCell).Value = "A";
      (DataGridViewRow.Cells[2] as DataGridViewButtonCell).ToolTipText = "Asignada";

      TipoDeSeleccion = Seleccion.SuperficieSeleccionada;
    }

    /// <summary>
    /// The area goes to the runoff coefficient subform, and the selection kind tells the caller
    /// which pick just finished.
    /// </summary>
    internal void AsignarAreaParaCoeficientesDeEscurrimiento(double Area)
    {
      FormularioParaCoeficienteDeEscurrimientoEnTramo.AsignarArea(Area);

      TipoDeSeleccion = Seleccion.AreaParaCoeficienteDeEscurrimientoSeleccionada;
    }

    /// <summary>
    /// This works like the coefficient case, but the area goes to the runoff curve subform.
    /// </summary>
    internal void AsignarAreaParaCurvasDeEscurrimiento(double Area)
    {
      FormularioParaCurvaDeEscurrimientoEnTramo.AsignarArea(Area);

      TipoDeSeleccion = Seleccion.AreaParaCurvaDeEscurrimientoSeleccionada;
    }

    /// <summary>
    /// The travel time subforms for one, two and three each take their own input. The first two
    /// take a channel polyline and the third takes only a length.
    /// </summary>
    internal void AsignarCauceTiempoDeViajeUno(Polyline Polyline)
    {
      FormularioParaGastoPuntualPluvialTiempoDeViajeUnoEnTramo.AsignarCauce(Polyline);

      TipoDeSeleccion = Seleccion.CauceTiempoDeViajeUnoSeleccionado;
    }

    internal void AsignarCauceTiempoDeViajeDos(Polyline Polyline)
    {
      FormularioParaGastoPuntualPluvialTiempoDeViajeDosEnTramo.AsignarCauce(Polyline);

      TipoDeSeleccion = Seleccion.CauceTiempoDeViajeDosSeleccionado;
    }

    internal void AsignarLongitudTiempoDeViajeTres(double Longitud)
    {
      FormularioParaGastoPuntualPluvialTiempoDeViajeTresEnTramo.AsignarLongitud(Longitud);

      TipoDeSeleccion = Seleccion.CauceTiempoDeViajeTresSeleccionado;
    }

    /// <summary>
    /// Returns NaN when no cloud is set. Otherwise a set station answers, with NaN as its second
    /// argument, and if no station is set the basin answers. The code assumes that a cloud comes
    /// with one of the two.
    /// </summary>
    internal double IntensidadDeLluvia(double TiempoDeConcentracion)
    {
      if (NubeDeEstaciones != null)
        if (Estacion != null)
          return Estacion.IntensidadDeLluvia(TiempoDeConcentracion, double.NaN);
        else
          return Cuenca.IntensidadDeLluvia(TiempoDeConcentracion);
      else
        return double.NaN;
    }

    /// <summary>
    /// Follows the same routing as IntensidadDeLluvia. This method is also passed as a delegate to
    /// VenTChow.Gasto.
    /// </summary>
    internal double PrecipitacionDeLluvia(double TiempoDeConcentracion)
    {
      if (NubeDeEstaciones != null)
        if (Estacion != null)
          return Estacion.PrecipitacionDeLluvia(TiempoDeConcentracion, double.NaN);
        else
          return Cuenca.PrecipitacionDeLluvia(TiempoDeConcentracion);
      else
        return double.NaN;
    }

    /// <summary>
    /// Clears all four "now" grids and then adds one row per surface to each. Every row keeps the
    /// Superficie object in the Tag of cell 0, which is how AsignarSuperficie finds the surface
    /// again.
    /// </summary>
    internal void ActualizarSuperficiesAhora()
    {
      DataGridViewRacionalAhora.Rows.Clear();
      DataGridViewTR55Ahora.Rows.Clear();
      DataGridViewVenTChowAhora.Rows.Clear();
      DataGridViewHUTAhora.Rows.Clear();

      foreach (GastoPuntualPluvialEnTramo.Superficie S in SuperficiesAhora)
      {
        // Channels are refreshed first so that travel times and concentration time are current
        // before any flow is computed from them.
        S.ActualizarCauces();

        double dGasto;

        // An expression like new DataGridViewButtonCell().Value = "..." yields the assigned
        // string, so the row receives text and the column defines the cell type. The computed
        // rational flow is also stored back on the surface through the chained assignment.
        DataGridViewRacionalAhora.Rows.Add(S.Id, S.Area.ToString("N"), (new DataGridViewButtonCell().Value = S.Asignada ? "A" : "..."),
                                                S.CoeficienteDeEscurrimiento.ToString("N"), (new DataGridViewButtonCell().Value = "..."),
                                                S.TiempoDeViajeUno.ToString("N"), (new DataGridViewButtonCell().Value = "..."),
                                                S.TiempoDeViajeDos.ToString("N"), (new DataGridViewButtonCell().Value = "..."),
                                                S.TiempoDeViajeTres.ToString("N"), (new DataGridViewButtonCell().Value = "..."),
                                                S.TiempoDeConcentracion.ToString("N"), IntensidadDeLluvia(S.TiempoDeConcentracion).ToString("N"),
                                                (dGasto = S.GastoRacionalAmericano = RacionalAmericano.Gasto(S.Area, S.CoeficienteDeEscurrimiento, IntensidadDeLluvia(S.TiempoDeConcentracion))).ToString("N3"),
                                                (new DataGridViewButtonCell().Value = "X"));
        DataGridViewRacionalAhora.Rows[DataGridViewRacionalAhora.Rows.Count - 1].Cells[0].Tag = S;

        // TR55 uses rainfall intensity at a fixed 1440 instead of the surface's concentration
        // time. Its excess precipitation is written into the surface through ref.
        DataGridViewTR55Ahora.Rows.Add(S.Id, S.Area.ToString("N"), (new DataGridViewButtonCell().Value = S.Asignada ? "A" : "..."),
                                            S.CurvaDeEscurrimiento.ToString("N"), (new DataGridViewButtonCell().Value = "..."),
                                            S.TiempoDeViajeUno.ToString("N"), (new DataGridViewButtonCell().Value = "..."),
                                            S.TiempoDeViajeDos.ToString("N"), (new DataGridViewButtonCell().Value = "..."),
                                            S.TiempoDeViajeTres.ToString("N"), (new DataGridViewButtonCell().Value = "..."),
                                            S.TiempoDeConcentracion.ToString("N"),
                                            IntensidadDeLluvia(1440).ToString("N"),
                                            TR55.NombresTiposDeTormenta[S.IndiceDeTipoDeTormenta],
                                            S.FactorDeAjusteParaEstanques.ToString("N"),
                                            (dGasto = S.GastoTR55 = TR55.Gasto(S.Area, S.CurvaDeEscurrimiento, S.TiempoDeConcentracion, IntensidadDeLluvia(1440), S.FactorDeAjusteParaEstanques, S.IndiceDeTipoDeTormenta, ref S.PrecipitacionEnExcesoTR55)).ToString("N3"),
                                            (new DataGridViewButtonCell().Value = "X"));
        DataGridViewTR55Ahora.Rows[DataGridViewTR55Ahora.Rows.Count - 1].Cells[0].Tag = S;

        // Ven Te Chow is computed before its row is added because the ref call fills
        // PrecipitacionEnExcesoVenTChow, and the row displays that value. It uses the surface's
        // lag time, not its concentration time.
        double dGastoOBaseDelTriangulo = VenTChow.Gasto(S.Area, S.CurvaDeEscurrimiento, S.TiempoDeRetardo, PrecipitacionDeLluvia, ref S.PrecipitacionEnExcesoVenTChow);
        DataGridViewVenTChowAhora.Rows.Add(S.Id, S.Area.ToString("N"), (new DataGridViewButtonCell().Value = S.Asignada ? "A" : "..."),
                                            S.CurvaDeEscurrimiento.ToString("N"), (new DataGridViewButtonCell().Value = "..."),
                                            S.TiempoDeViajeUno.ToString("N"), (new DataGridViewButtonCell().Value = "..."),
                                            S.TiempoDeViajeDos.ToString("N"), (new DataGridViewButtonCell().Value = "..."),
                                            S.TiempoDeViajeTres.ToString("N"), (new DataGridViewButtonCell().Value = "..."),
                                            S.TiempoDeConcentracion.ToString("N"),
                                            S.TiempoDeRetardo.ToString("N"),
                                            S.PrecipitacionEnExcesoVenTChow.ToString("N"),
                                            (dGasto = S.GastoVenTChow = dGastoOBaseDelTriangulo).ToString("N3"),
                                            (new DataGridViewButtonCell().Value = "X"));
        DataGridViewVenTChowAhora.Rows[DataGridViewVenTChowAhora.Rows.Count - 1].Cells[0].Tag = S;

        // HUT is computed ahead of its row for the same reason: TiempoPico and
        // PrecipitacionEnExcesoHUT are filled through ref before the row displays the excess.
        dGasto = HUT.Gasto(S.Area, S.CurvaDeEscurrimiento, S.TiempoDeConcentracion, IntensidadDeLluvia(1440), ref S.TiempoPico, ref S.PrecipitacionEnExcesoHUT);
        DataGridViewHUTAhora.Rows.Add(S.Id, S.Area.ToString("N"), (new DataGridViewButtonCell().Value = S.Asignada ? "A" : "..."),
                                           S.CurvaDeEscurrimiento.ToString("N"), (new DataGridViewButtonCell().Value = "..."),
                                           S.TiempoDeViajeUno.ToString("N"), (new DataGridViewButtonCell().Value = "..."),
                                           S.TiempoDeViajeDos.ToString("N"), (new DataGridViewButtonCell().Value = "..."),
                                           S.TiempoDeViajeTres.ToString("N"), (new DataGridViewButtonCell().Value = "..."),
                                           S.TiempoDeConcentracion.ToString("N"),
                                           S.PrecipitacionEnExcesoHUT.ToString("N"),
                                           (dGasto = S.GastoHUT = dGasto).ToString("N3"),
                                           (new DataGridViewButtonCell().Value = "X"));
        DataGridViewHUTAhora.Rows[DataGridViewHUTAhora.Rows.Count - 1].Cells[0].Tag = S;
      }

      // Totals are recomputed from the list and do not read the grid cells.
      ActualizarTotalesAhora();
    }

    /// <summary>
    /// All total boxes are cleared first. With no surfaces they stay blank, and the same holds for
    /// each method whose guard below fails.
    /// </summary>
    internal void ActualizarTotalesAhora()
    {
      TextBoxAreaTotalRacionalAhora.Text = TextBoxCoeficienteDeEscurrimientoRacionalAhora.Text = TextBoxTiempoDeConcentracionRacionalAhora.Text =
        TextBoxIntensidadDeLluviaRacionalAhora.Text = TextBoxGastoRacionalAhora.Text = string.Empty;
      TextBoxAreaTotalTR55Ahora.Text = TextBoxCurvaDeEscurrimientoTR55Ahora.Text = TextBoxTiempoDeConcentracionTR55Ahora.Text =
        TextBoxIntensidadDeLluviaTR55Ahora.Text = TextBoxGastoTR55Ahora.Text = string.Empty;
      TextBoxAreaTotalVenTChowAhora.Text = TextBoxCurvaDeEscurrimientoVenTChowAhora.Text = TextBoxTiempoDeConcentracionVenTChowAhora.Text =
        TextBoxPrecipitacionEnExcesoVenTChowAhora.Text = TextBoxGastoVenTChowAhora.Text = string.Empty;
      TextBoxAreaTotalHUTAhora.Text = TextBoxCurvaDeEscurrimientoHUTAhora.Text = TextBoxTiempoDeConcentracionHUTAhora.Text =
        TextBoxPrecipitacionEnExcesoHUTAhora.Text = TextBoxGastoHUTAhora.Text = string.Empty;

      if (SuperficiesAhora.Count > 0)
      {
        // Coefficient and curve totals are area-weighted means. Example: areas 2 and 3 with
        // coefficients 0.5 and 0.8 give (1.0 + 2.4) / 5 = 0.68. A zero total area makes these
        // divisions NaN or infinite, and the dAreaTotal != 0 guards below keep such values off
        // screen.
        double dAreaTotal = SuperficiesAhora.Sum(S => S.Area);
        double dCoeficienteDeEscurrimientoTotal = SuperficiesAhora.Sum(S => S.CoeficienteDeEscurrimiento * S.Area) / dAreaTotal;
        double dCurvaDeEscurrimientoTotal = SuperficiesAhora.Sum(S => S.CurvaDeEscurrimiento * S.Area) / dAreaTotal;
        double dTiempoDeConcentracionTotal = TiempoDeConcentracionAhora;

        if (dAreaTotal != 0 && dCoeficienteDeEscurrimientoTotal != 0)
        {
          // The combined rational total looks up intensity at the total concentration time, unlike
          // TR55 and HUT, which use 1440.
          double dIntensidadDeLluvia = IntensidadDeLluvia(dTiempoDeConcentracionTotal);

          TextBoxAreaTotalRacionalAhora.Text = dAreaTotal.ToString("N");
          TextBoxCoeficienteDeEscurrimientoRacionalAhora.Text = dCoeficienteDeEscurrimientoTotal.ToString("N");
          TextBoxTiempoDeConcentracionRacionalAhora.Text = dTiempoDeConcentracionTotal.ToString("N");
          TextBoxIntensidadDeLluviaRacionalAhora.Text = dIntensidadDeLluvia.ToString("N");
          TextBoxGastoRacionalAhora.Text = RacionalAmericano.Gasto(dAreaTotal, dCoeficienteDeEscurrimientoTotal, dIntensidadDeLluvia).ToString("N3");
        }

        if (dAreaTotal != 0 && dCurvaDeEscurrimientoTotal != 0)
        {
          double dIntensidadDeLluvia = IntensidadDeLluvia(1440);
          // The pond adjustment factor is area-weighted like the curve number.
          double dFactorDeAjusteTotal = SuperficiesAhora.Sum(S => S.FactorDeAjusteParaEstanques * S.Area) / dAreaTotal;
          // The storm type comes only from the first surface, so the other surfaces' storm types
          // do not affect the total.
          int iIndiceDeTipoDeTormenta = SuperficiesAhora.First().IndiceDeTipoDeTormenta;
          // The precipitation filled through ref is not displayed in the TR55 totals.
          double dPrecipitacionDeLluvia = 0;

          TextBoxAreaTotalTR55Ahora.Text = dAreaTotal.ToString("N");
          TextBoxCurvaDeEscurrimientoTR55Ahora.Text = dCurvaDeEscurrimientoTotal.ToString("N");
          TextBoxTiempoDeConcentracionTR55Ahora.Text = dTiempoDeConcentracionTotal.ToString("N");
          TextBoxIntensidadDeLluviaTR55Ahora.Text = dIntensidadDeLluvia.ToString("N");
          TextBoxGastoTR55Ahora.Text = TR55.Gasto(dAreaTotal, dCurvaDeEscurrimientoTotal, dTiempoDeConcentracionTotal, dIntensidadDeLluvia, dFactorDeAjusteTotal, iIndiceDeTipoDeTormenta, ref dPrecipitacionDeLluvia).ToString("N3");
        }

        if (dAreaTotal != 0 && dCurvaDeEscurrimientoTotal != 0 && dTiempoDeConcentracionTotal != 0)
        {
          // The lag time is concentration time / 60 × 0.67. For example, 30 gives 0.335. This
          // block also requires a non-zero concentration time, unlike the TR55 block.
          double dTiempoDeRetardoTotal = dTiempoDeConcentracionTotal / 60 * 0.67;
          double dPrecipitacionDeLluvia = 0;
          double dGastoOBaseDelTriangulo = VenTChow.Gasto(dAreaTotal, dCurvaDeEscurrimientoTotal, dTiempoDeRetardoTotal, PrecipitacionDeLluvia, ref dPrecipitacionDeLluvia);

          TextBoxAreaTotalVenTChowAhora.Text = dAreaTotal.ToString("N");
          TextBoxCurvaDeEscurrimientoVenTChowAhora.Text = dCurvaDeEscurrimientoTotal.ToString("N");
          TextBoxTiempoDeConcentracionVenTChowAhora.Text = dTiempoDeConcentracionTotal.ToString("N");
          TextBoxPrecipitacionEnExcesoVenTChowAhora.Text = dPrecipitacionDeLluvia.ToString("N");
          TextBoxGastoVenTChowAhora.Text = dGastoOBaseDelTriangulo.ToString("N3");
        }

        // The guard is the same as for Ven Te Chow. The peak time filled through ref is computed
        // but not shown.
        if (dAreaTotal != 0 && dCurvaDeEscurrimientoTotal != 0 && dTiempoDeConcentracionTotal != 0)
        {
          double pdeAhora = 0;
          double tpAhora = 0;
          double dGasto = HUT.Gasto(dAreaTotal, dCurvaDeEscurrimientoTotal, dTiempoDeConcentracionTotal, IntensidadDeLluvia(1440), ref tpAhora, ref pdeAhora);

          TextBoxAreaTotalHUTAhora.Text = dAreaTotal.ToString("N");
          TextBoxCurvaDeEscurrimientoHUTAhora.Text = dCurvaDeEscurrimientoTotal.ToString("N");
          TextBoxTiempoDeConcentracionHUTAhora.Text = dTiempoDeConcentracionTotal.ToString("N");
          TextBoxPrecipitacionEnExcesoHUTAhora.Text = pdeAhora.ToString("N");
          TextBoxGastoHUTAhora.Text = dGasto.ToString("N3");
        }
      }
    }
  }
}
