/*
 * Fills the form's rainfall-analysis tabs from one station and keeps the form's selectors in step
 * with the chosen station and year. ActualizarTabs is the central refresh. It lists the station's
 * years, shows its records in a grid and a chart, and builds a MotorParaCurvasIDTr.MotorDeCalculo
 * from the station. It then copies that engine's statistics, per-distribution values, standard
 * errors, coefficients and intensity and precipitation tables into grids, labels and charts, and
 * writes several of those values back onto the station. The two station selectors call
 * ActualizarTodo with the station at the selected index, and the year selector stores the chosen
 * year on the station before calling ActualizarTabs again, while most selector changes made from
 * code run with their own handler detached so a refresh does not start a nested one.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using BraroMex;

namespace ZenviTo
{

    internal partial class FormularioParaIDF: Form
    {
        /// <summary>
        /// Rebuilds every tab for the given station in a fixed order: year list, record grid,
        /// summary statistics, record chart, distribution grid and chart, error labels and chart,
        /// fit options and coefficients, then the intensity and precipitation tables. The engine is
        /// created once, after the record grid, and every later section reads from it. The records
        /// displayed come from the RegistrosPluviales field rather than from the station argument,
        /// so that field must already hold the records for the station and year being shown.
        /// </summary>
        private void ActualizarTabs(FormularioParaIDF.EstacionClass Estacion)
        {
            this.ComboBoxPrecipitacionesPorAño.Items.Clear();
            if (Estacion.RegistrosPluvialesTodosLosAños.Keys.Count > 1)
                this.ComboBoxPrecipitacionesPorAño.Items.Add((object)"Todos Los Años");
            foreach (int key in (IEnumerable<int>)Estacion.RegistrosPluvialesTodosLosAños.Keys)
                this.ComboBoxPrecipitacionesPorAño.Items.Add((object)key);
            // The handler is detached while the selection is restored because it calls
            // ActualizarTabs; leaving it attached would start a nested refresh from inside this
            // one.
            this.ComboBoxPrecipitacionesPorAño.SelectedIndexChanged -= new EventHandler(this.ComboBoxPrecipitacionesPorAñoSelectedIndexChanged);
            this.ComboBoxPrecipitacionesPorAño.SelectedIndex = Estacion.AñoSeleccionado == 0 ? 0 : this.ComboBoxPrecipitacionesPorAño.Items.IndexOf((object)Estacion.AñoSeleccionado);
            this.ComboBoxPrecipitacionesPorAño.SelectedIndexChanged += new EventHandler(this.ComboBoxPrecipitacionesPorAñoSelectedIndexChanged);
            this.DataGridViewRegistros.Rows.Clear();
            // With all years shown, each row is labelled only by its year; otherwise the full
            // dd/MM/yyyy date tells apart the records within one year.
            if (this.ComboBoxPrecipitacionesPorAño.SelectedIndex == 0 && Estacion.RegistrosPluvialesTodosLosAños.Keys.Count > 1)
            {
                foreach (FormularioParaIDF.RegistroPluvialClass registroPluvial in this.RegistrosPluviales)
                {
                    DataGridViewRowCollection rows = this.DataGridViewRegistros.Rows;
                    object[] values = new object[3]
                    {
            (object) registroPluvial.Fecha.Year,
            (object) registroPluvial.Precipitacion.ToString("N"),
            (object) (new DataGridViewButtonCell().Value = (object) "X")
                    };
                    rows.Add(values);
                    DataGridViewRow gridViewRow = this.DataGridViewRegistros.Rows[this.DataGridViewRegistros.Rows.Count - 1];
                    // The record object is kept in the row's Tag so a row can be mapped back to
                    // the record it displays.
                    gridViewRow.Tag = (object)registroPluvial;
                }
            }
            else
            {
                foreach (FormularioParaIDF.RegistroPluvialClass registroPluvial in this.RegistrosPluviales)
                {
                    DataGridViewRowCollection rows = this.DataGridViewRegistros.Rows;
                    object[] values = new object[3]
                    {
            (object) registroPluvial.Fecha.ToString("dd/MM/yyyy"),
            (object) registroPluvial.Precipitacion.ToString("N"),
            (object) (new DataGridViewButtonCell().Value = (object) "X")
                    };
                    rows.Add(values);
                    DataGridViewRow gridViewRow = this.DataGridViewRegistros.Rows[this.DataGridViewRegistros.Rows.Count - 1];
                    gridViewRow.Tag = (object)registroPluvial;
                }
            }
            // Every statistic, table and chart below the record grid is read from this one engine,
            // built from the station as it stands at this point.
            MotorParaCurvasIDTr.MotorDeCalculo motorDeCalculo = new MotorParaCurvasIDTr.MotorDeCalculo(Estacion);
            // Detached for the same reason as the year selector: setting Value from code would
            // otherwise run the correction-factor handler in the middle of the refresh.
            this.NumericUpDownFactorDeCorreccion.ValueChanged -= new EventHandler(this.NumericUpDownFactorDeCorreccionValueChanged);
            this.NumericUpDownFactorDeCorreccion.Value = Convert.ToDecimal(Estacion.FactorDeCorreccion);
            this.NumericUpDownFactorDeCorreccion.ValueChanged += new EventHandler(this.NumericUpDownFactorDeCorreccionValueChanged);
            this.TextBoxNoDeDatos.Text = this.RegistrosPluviales.Count<FormularioParaIDF.RegistroPluvialClass>().ToString();
            // Values are rounded to three decimals before display, e.g. 45.12345 shows as 45.123.
            this.TextBoxPromedioDeLasPrecipitaciones.Text = Math.Round(motorDeCalculo.GET_P_MediaDePrecipitacion, 3).ToString();
            this.TextBoxDesviacionEstandar.Text = Math.Round(motorDeCalculo.GET_S_DesviacionEstandarDePrecipitacion, 3).ToString();
            this.TextBoxLogaritmoDelPromedioDeLasPrecipitaciones.Text = Math.Round(motorDeCalculo.GET_Py_MediaDeLogaritmos, 3).ToString();
            this.TextBoxLogaritmoDeDesviacionEstandarPrecipitaciones.Text = Math.Round(motorDeCalculo.GET_Sy_DesviacionEstandarDeLogaritmos, 3).ToString();
            // Both series and areas are cleared because the two display modes below use different
            // axes and series.
            this.ChartPrecipitaciones.Series.Clear();
            this.ChartPrecipitaciones.ChartAreas.Clear();

            // Index 0 with more than one year draws one point per record against its year;
            // otherwise one bar is drawn per month of a single year.
            if (this.ComboBoxPrecipitacionesPorAño.SelectedIndex == 0 && Estacion.RegistrosPluvialesTodosLosAños.Keys.Count > 1)
            {
                this.ChartPrecipitaciones.ChartAreas.Add("ChartArea");
                this.ChartPrecipitaciones.ChartAreas[0].AxisX.Interval = 1.0;
                this.ChartPrecipitaciones.ChartAreas[0].AxisY.Title = "Precipitación (mm)";
                this.ChartPrecipitaciones.Series.Add("Precipitacion");
                this.ChartPrecipitaciones.Series["Precipitacion"].IsVisibleInLegend = false;
                this.ChartPrecipitaciones.Series["Precipitacion"].ChartType = SeriesChartType.Point;
                this.ChartPrecipitaciones.Series.Add("Año");
                this.ChartPrecipitaciones.Series["Año"].IsVisibleInLegend = false;
                // The X axis spans exactly the first to the last year present, e.g. records from
                // 1990 to 2005 give an axis from 1990 to 2005 with a tick every year, because the
                // interval is 1.
                this.ChartPrecipitaciones.ChartAreas[0].AxisX.Minimum = (double)this.RegistrosPluviales.Min<FormularioParaIDF.RegistroPluvialClass>((Func<FormularioParaIDF.RegistroPluvialClass, int>)(RP => RP.Fecha.Year));
                this.ChartPrecipitaciones.ChartAreas[0].AxisX.Maximum = (double)this.RegistrosPluviales.Max<FormularioParaIDF.RegistroPluvialClass>((Func<FormularioParaIDF.RegistroPluvialClass, int>)(RP => RP.Fecha.Year));
                foreach (FormularioParaIDF.RegistroPluvialClass registroPluvial in this.RegistrosPluviales)
                {
                    this.ChartPrecipitaciones.Series["Precipitacion"].Points.AddXY((double)registroPluvial.Fecha.Year, registroPluvial.Precipitacion);
                }
            }
            else
            {
                this.ChartPrecipitaciones.Series.Add("Meses");
                this.ChartPrecipitaciones.Series["Meses"].XValueType = ChartValueType.Date;
                this.ChartPrecipitaciones.Series["Meses"].IsValueShownAsLabel = true;
                this.ChartPrecipitaciones.ChartAreas.Add("ChartArea");
                this.ChartPrecipitaciones.ChartAreas[0].AxisX.LabelStyle.Format = "MMM";
                this.ChartPrecipitaciones.ChartAreas[0].AxisX.MajorGrid.Enabled = false;
                this.ChartPrecipitaciones.ChartAreas[0].AxisX.Interval = 1.0;
                this.ChartPrecipitaciones.ChartAreas[0].AxisX.IntervalType = DateTimeIntervalType.Months;
                // The axis title takes the year of the first record, which labels the whole chart
                // because this branch shows a single year.
                this.ChartPrecipitaciones.ChartAreas[0].AxisX.Title = this.RegistrosPluviales.First<FormularioParaIDF.RegistroPluvialClass>().Fecha.Year.ToString();
                this.ChartPrecipitaciones.ChartAreas[0].AxisY.IsInterlaced = true;
                this.ChartPrecipitaciones.ChartAreas[0].AxisY.MajorGrid.Enabled = false;
                // An alpha of 31 out of 255 makes the interlaced bands a faint tint.
                this.ChartPrecipitaciones.ChartAreas[0].AxisY.InterlacedColor = Color.FromArgb(31, Color.LightSeaGreen);
                this.ChartPrecipitaciones.ChartAreas[0].AxisY.Title = "Precipitación (mm)";
                this.ChartPrecipitaciones.ChartAreas[0].AxisY.LabelStyle.Format = "##0 mm";
                // Months are scanned from 1 to 12, and Find returns the first record in each
                // month. A month with no record gets no bar, and only one record per month is
                // plotted.
                for (int index = 1; index <= 12; ++index)
                {
                    FormularioParaIDF.RegistroPluvialClass rp = this.RegistrosPluviales.Find((Predicate<FormularioParaIDF.RegistroPluvialClass>)(RP => RP.Fecha.Month == index));
                    if (rp != null)
                    {
                        // Points use the first day of the month so that the "MMM" axis format
                        // shows the month name.
                        this.ChartPrecipitaciones.Series["Meses"].Points.AddXY((object)new DateTime(rp.Fecha.Year, rp.Fecha.Month, 1), (object)rp.Precipitacion);
                    }
                }
            }
            this.DataGridViewMetodos.Rows.Clear();
            // Adds one row per entry of GET_Años. The first cell is that value, then comes one
            // formatted value per distribution taken from GET_Trs24 at the same index, then the
            // "X" text. Each distribution's GET_Trs24 must therefore have at least as many entries
            // as GET_Años.
            for (int index1 = 0; index1 < motorDeCalculo.GET_Años.Count; ++index1)
            {
                List<object> values = new List<object>();
                values.Add((object)motorDeCalculo.GET_Años[index1]);
                for (int index2 = 0; index2 < motorDeCalculo.Distribuciones.Count; ++index2)
                    values.Add((object)motorDeCalculo.Distribuciones[index2].GET_Trs24[index1].ToString("N"));
                values.Add((object)(new DataGridViewButtonCell().Value = (object)"X"));
                this.DataGridViewMetodos.Rows.Add(values.ToArray());
                DataGridViewRow gridViewRow = this.DataGridViewMetodos.Rows[this.DataGridViewMetodos.Rows.Count - 1];
                // The row Tag holds that row's GET_Años value.
                gridViewRow.Tag = (object)motorDeCalculo.GET_Años[index1];
            }
            // Header indexes are offset by one because column 0 holds the year; the grid must
            // already have one column for each distribution.
            for (int index = 0; index < motorDeCalculo.Distribuciones.Count; ++index)
                this.DataGridViewMetodos.Columns[index + 1].HeaderText = motorDeCalculo.Distribuciones[index].Nombre;
            // Keeps the header font family and sets only its size, to 8 points.
            this.DataGridViewMetodos.ColumnHeadersDefaultCellStyle.Font = new Font(this.DataGridViewMetodos.ColumnHeadersDefaultCellStyle.Font.Name, 8f);
            this.ChartMetodosDeAjuste.Series.Clear();
            // Seven series are named and coloured here. The same colours are reused for the error
            // bars further down, so each method keeps one colour across both charts.
            this.ChartMetodosDeAjuste.Series.Add("Exponencial con b");
            this.ChartMetodosDeAjuste.Series.Add("Exponencial con b y x0");
            this.ChartMetodosDeAjuste.Series.Add("Gumbel");
            this.ChartMetodosDeAjuste.Series.Add("Nash");
            this.ChartMetodosDeAjuste.Series.Add("Normal");
            this.ChartMetodosDeAjuste.Series.Add("Log Normal 2");
            this.ChartMetodosDeAjuste.Series.Add("Gamma 2");
            this.ChartMetodosDeAjuste.Series["Exponencial con b"].ChartType = SeriesChartType.Line;
            this.ChartMetodosDeAjuste.Series["Exponencial con b"].BorderWidth = 3;
            this.ChartMetodosDeAjuste.Series["Exponencial con b"].Color = Color.Blue;
            this.ChartMetodosDeAjuste.Series["Exponencial con b"].XValueType = ChartValueType.Int32;
            this.ChartMetodosDeAjuste.Series["Exponencial con b"].YValueType = ChartValueType.Double;
            this.ChartMetodosDeAjuste.Series["Exponencial con b y x0"].ChartType = SeriesChartType.Line;
            this.ChartMetodosDeAjuste.Series["Exponencial con b y x0"].BorderWidth = 3;
            this.ChartMetodosDeAjuste.Series["Exponencial con b y x0"].Color = Color.Red;
            this.ChartMetodosDeAjuste.Series["Exponencial con b y x0"].XValueType = ChartValueType.Int32;
            this.ChartMetodosDeAjuste.Series["Exponencial con b y x0"].YValueType = ChartValueType.Double;
            this.ChartMetodosDeAjuste.Series["Gumbel"].ChartType = SeriesChartType.Line;
            this.ChartMetodosDeAjuste.Series["Gumbel"].BorderWidth = 2;
            this.ChartMetodosDeAjuste.Series["Gumbel"].Color = Color.Green;
            this.ChartMetodosDeAjuste.Series["Gumbel"].XValueType = ChartValueType.Int32;
            this.ChartMetodosDeAjuste.Series["Gumbel"].YValueType = ChartValueType.Double;
            this.ChartMetodosDeAjuste.Series["Nash"].ChartType = SeriesChartType.Line;
            this.ChartMetodosDeAjuste.Series["Nash"].BorderWidth = 2;
            this.ChartMetodosDeAjuste.Series["Nash"].Color = Color.Gold;
            this.ChartMetodosDeAjuste.Series["Nash"].XValueType = ChartValueType.Int32;
            this.ChartMetodosDeAjuste.Series["Nash"].YValueType = ChartValueType.Double;

            this.ChartMetodosDeAjuste.Series["Normal"].ChartType = SeriesChartType.Line;
            this.ChartMetodosDeAjuste.Series["Normal"].BorderWidth = 2;
            this.ChartMetodosDeAjuste.Series["Normal"].Color = Color.Orange;
            this.ChartMetodosDeAjuste.Series["Normal"].XValueType = ChartValueType.Int32;
            this.ChartMetodosDeAjuste.Series["Normal"].YValueType = ChartValueType.Double;

            this.ChartMetodosDeAjuste.Series["Log Normal 2"].ChartType = SeriesChartType.Line;
            this.ChartMetodosDeAjuste.Series["Log Normal 2"].BorderWidth = 2;
            this.ChartMetodosDeAjuste.Series["Log Normal 2"].Color = Color.Purple;
            this.ChartMetodosDeAjuste.Series["Log Normal 2"].XValueType = ChartValueType.Int32;
            this.ChartMetodosDeAjuste.Series["Log Normal 2"].YValueType = ChartValueType.Double;

            this.ChartMetodosDeAjuste.Series["Gamma 2"].ChartType = SeriesChartType.Line;
            this.ChartMetodosDeAjuste.Series["Gamma 2"].BorderWidth = 2;
            this.ChartMetodosDeAjuste.Series["Gamma 2"].Color = Color.Brown;
            this.ChartMetodosDeAjuste.Series["Gamma 2"].XValueType = ChartValueType.Int32;
            this.ChartMetodosDeAjuste.Series["Gamma 2"].YValueType = ChartValueType.Double;

            // Points are read back from the grid rather than from the engine, so the series depend
            // on column position: cells 1 to 7 feed the seven series in the order they were added.
            // If the order or number of distributions changes, both the series and these cell
            // indexes must change with it.
            foreach (DataGridViewRow current in this.DataGridViewMetodos.Rows)
            {
                // Cell 0 holds the GET_Años value, converted back to int for the X axis.
                int Año = Convert.ToInt32(current.Cells[0].Value);

                this.ChartMetodosDeAjuste.Series["Exponencial con b"].Points.AddXY((object)Año, current.Cells[1].Value);
                this.ChartMetodosDeAjuste.Series["Exponencial con b y x0"].Points.AddXY((object)Año, current.Cells[2].Value);
                this.ChartMetodosDeAjuste.Series["Gumbel"].Points.AddXY((object)Año, current.Cells[3].Value);
                this.ChartMetodosDeAjuste.Series["Nash"].Points.AddXY((object)Año, current.Cells[4].Value);
                this.ChartMetodosDeAjuste.Series["Normal"].Points.AddXY((object)Año, current.Cells[5].Value);
                this.ChartMetodosDeAjuste.Series["Log Normal 2"].Points.AddXY((object)Año, current.Cells[6].Value);
                this.ChartMetodosDeAjuste.Series["Gamma 2"].Points.AddXY((object)Año, current.Cells[7].Value);
            }
             
            // The "N" format adds group separators and uses the current culture's default number
            // of decimals.
            this.LabelErrorExponencialConB.Text = motorDeCalculo.GET_EE_ExponencialConB.ToString("N");
            this.LabelErrorExponencialConByX0.Text = motorDeCalculo.GET_EE_ExponencialConXoyB.ToString("N");
            this.LabelErrorGumbel.Text = motorDeCalculo.GET_EE_Gumbel.ToString("N");
            this.LabelErrorNash.Text = motorDeCalculo.GET_EE_Nash.ToString("N");
            this.LabelErrorNormal.Text = motorDeCalculo.GET_EE_Normal.ToString("N");
            this.LabelErrorLogNormal2.Text = motorDeCalculo.GET_EE_LogNormal2.ToString("N");
            this.LabelErrorGamma2.Text = motorDeCalculo.GET_EE_Gamma2.ToString("N");

            // Adds one column per method in the same order as the line chart; Last returns the
            // point just added so it can take the matching colour.
            this.ChartErrorEstandar.Series.Clear();
            this.ChartErrorEstandar.Series.Add("Error Estandar");
            this.ChartErrorEstandar.Series["Error Estandar"].ChartType = SeriesChartType.Column;

            this.ChartErrorEstandar.Series["Error Estandar"].Points.AddXY((object)"Exponencial con b", (object)motorDeCalculo.GET_EE_ExponencialConB);
            this.ChartErrorEstandar.Series["Error Estandar"].Points.Last<DataPoint>().Color = Color.Blue;
            this.ChartErrorEstandar.Series["Error Estandar"].Points.AddXY((object)"Exponencial con b y x0", (object)motorDeCalculo.GET_EE_ExponencialConXoyB);
            this.ChartErrorEstandar.Series["Error Estandar"].Points.Last<DataPoint>().Color = Color.Red;
            this.ChartErrorEstandar.Series["Error Estandar"].Points.AddXY((object)"Gumbel", (object)motorDeCalculo.GET_EE_Gumbel);
            this.ChartErrorEstandar.Series["Error Estandar"].Points.Last<DataPoint>().Color = Color.Green;
            this.ChartErrorEstandar.Series["Error Estandar"].Points.AddXY((object)"Nash", (object)motorDeCalculo.GET_EE_Nash);
            this.ChartErrorEstandar.Series["Error Estandar"].Points.Last<DataPoint>().Color = Color.Gold;
            this.ChartErrorEstandar.Series["Error Estandar"].Points.AddXY((object)"Normal", (object)motorDeCalculo.GET_EE_Normal);
            this.ChartErrorEstandar.Series["Error Estandar"].Points.Last<DataPoint>().Color = Color.Orange;
            this.ChartErrorEstandar.Series["Error Estandar"].Points.AddXY((object)"Log Normal 2", (object)motorDeCalculo.GET_EE_LogNormal2);
            this.ChartErrorEstandar.Series["Error Estandar"].Points.Last<DataPoint>().Color = Color.Purple;
            this.ChartErrorEstandar.Series["Error Estandar"].Points.AddXY((object)"Gamma 2", (object)motorDeCalculo.GET_EE_Gamma2);
            this.ChartErrorEstandar.Series["Error Estandar"].Points.Last<DataPoint>().Color = Color.Brown;

            // Detached so that restoring the station's saved method does not run the method
            // handler during the refresh.
            this.ComboBoxMetodoDeAjuste.SelectedIndexChanged -= new EventHandler(this.ComboBoxMetodoDeAjusteSelectedIndexChanged);
            this.ComboBoxMetodoDeAjuste.SelectedIndex = Estacion.MetodoDeAjusteSeleccionado;
            this.ComboBoxMetodoDeAjuste.SelectedIndexChanged += new EventHandler(this.ComboBoxMetodoDeAjusteSelectedIndexChanged);
            // The automatic option is set here with its handler detached. The later assignment
            // that pairs it with the modified option gives it this same value, so Checked does not
            // change and the handler is not raised there either.
            this.RadioButtonVariableRegionalAutomaticaR.CheckedChanged -= new EventHandler(this.RadioButtonVariableRegionalAutomaticaRCheckedChanged);
            this.RadioButtonVariableRegionalAutomaticaR.Checked = !Estacion.UsarFactorDeConveccionR;
            this.RadioButtonVariableRegionalAutomaticaR.CheckedChanged += new EventHandler(this.RadioButtonVariableRegionalAutomaticaRCheckedChanged);
            // Each option pair is set as opposites from one station flag: the inner assignment
            // sets the second option to the flag, and the outer one sets the first option to its
            // negation.
            this.RadioButtonFCBell.Checked = !(this.RadioButtonChengLungChen.Checked = Estacion.UsarIntensidadChengLungChen);
            this.RadioButtonVariableRegionalAutomaticaR.Checked = !(this.RadioButtonVariableRegionalModificadaR.Checked = Estacion.UsarFactorDeConveccionR);
            // The engine's R is written into the station's FactorDeConveccionR on every refresh
            // and shown with three decimals; the modified-R control below is then loaded from that
            // same value.
            this.TextBoxVariableRegionalRAutomatica.Text = Convert.ToDouble(Estacion.FactorDeConveccionR = motorDeCalculo.Datos.R).ToString("N3");
            this.NumericUpDownVariableRegionalModificadaR.ValueChanged -= new EventHandler(this.NumericUpDownVariableRegionalModificadaRValueChanged);
            this.NumericUpDownVariableRegionalModificadaR.Value = Convert.ToDecimal(Estacion.FactorDeConveccionR);
            this.NumericUpDownVariableRegionalModificadaR.ValueChanged += new EventHandler(this.NumericUpDownVariableRegionalModificadaRValueChanged);
            // Each coefficient is stored on the station and shown with four decimals, e.g.
            // 0.123456 shows as 0.1235.
            this.TextBoxA.Text = Convert.ToDouble(Estacion.A = motorDeCalculo.GET_a).ToString("N4");
            this.TextBoxB.Text = Convert.ToDouble(Estacion.B = motorDeCalculo.GET_b).ToString("N4");
            this.TextBoxC.Text = Convert.ToDouble(Estacion.C = motorDeCalculo.GET_c).ToString("N4");
            this.TextBoxF.Text = Convert.ToDouble(Estacion.F = motorDeCalculo.GET_f).ToString("N4");
            this.TextBoxP602.Text = Convert.ToDouble(Estacion.P602 = motorDeCalculo.GET_P2).ToString("N4");
            this.TextBoxP610.Text = Convert.ToDouble(Estacion.P610 = motorDeCalculo.GET_P6010).ToString("N4");
            // The summary statistics displayed earlier are also stored on the station here.
            Estacion.MediaDePrecipitacion = motorDeCalculo.GET_P_MediaDePrecipitacion;
            Estacion.DesviacionEstandarDePrecipitaciones = motorDeCalculo.GET_S_DesviacionEstandarDePrecipitacion;
            Estacion.MediaDeLogaritmosPrecipitaciones = motorDeCalculo.GET_Py_MediaDeLogaritmos;
            Estacion.DesviacionEstandarDeLogaritmosPrecipitaciones = motorDeCalculo.GET_Sy_DesviacionEstandarDeLogaritmos;
            this.DataGridViewIntensidad.Rows.Clear();
            // Columns are rebuilt so they always match the engine's Minutos list; column 0 labels
            // each row with its year.
            this.DataGridViewIntensidad.Columns.Clear();
            this.DataGridViewIntensidad.Columns.Add("TRMinutos", "TR/Minutos");
            foreach (int minuto in motorDeCalculo.Datos.Minutos)
                this.DataGridViewIntensidad.Columns.Add(minuto.ToString(), minuto.ToString());
            // Rows.Add with a count creates that many empty rows, which are then filled by index.
            // Cell j+1 of row i holds IntensidadAM for the i-th year and the j-th minute, so 3
            // years and 5 durations give 3 rows of 6 cells.
            this.DataGridViewIntensidad.Rows.Add(motorDeCalculo.Datos.Años.Count);
            for (int index1 = 0; index1 < motorDeCalculo.Datos.Años.Count; ++index1)
            {
                this.DataGridViewIntensidad.Rows[index1].Cells[0].Value = (object)motorDeCalculo.Datos.Años[index1];
                for (int index2 = 0; index2 < motorDeCalculo.Datos.Minutos.Count; ++index2)
                    this.DataGridViewIntensidad.Rows[index1].Cells[index2 + 1].Value = (object)motorDeCalculo.IntensidadAM(motorDeCalculo.Datos.Años[index1], motorDeCalculo.Datos.Minutos[index2]);
            }
            // Cleared so that no series from an earlier station or year list remains.
            this.ChartIntensidad.Series.Clear();
            // Adds one line series per entry of Años, named by its text, with the duration in
            // minutes on X. Chart series names must be unique, so Años must not repeat.
            foreach (int año in motorDeCalculo.Datos.Años)
            {
                this.ChartIntensidad.Series.Add(año.ToString());
                this.ChartIntensidad.Series[año.ToString()].ChartType = SeriesChartType.Line;
                this.ChartIntensidad.Series[año.ToString()].BorderWidth = 1;
                foreach (int minuto in motorDeCalculo.Datos.Minutos)
                    this.ChartIntensidad.Series[año.ToString()].Points.AddXY((double)minuto, motorDeCalculo.IntensidadAM(año, minuto));
            }
            // Built exactly like the intensity table, with PrecipitacionAM in place of
            // IntensidadAM, for both the grid and the chart.
            this.DataGridViewPrecipitacion.Rows.Clear();
            this.DataGridViewPrecipitacion.Columns.Clear();
            this.DataGridViewPrecipitacion.Columns.Add("TRMinutos", "TR/Minutos");
            foreach (int minuto in motorDeCalculo.Datos.Minutos)
                this.DataGridViewPrecipitacion.Columns.Add(minuto.ToString(), minuto.ToString());
            this.DataGridViewPrecipitacion.Rows.Add(motorDeCalculo.Datos.Años.Count);
            for (int index1 = 0; index1 < motorDeCalculo.Datos.Años.Count; ++index1)
            {
                this.DataGridViewPrecipitacion.Rows[index1].Cells[0].Value = (object)motorDeCalculo.Datos.Años[index1];
                for (int index2 = 0; index2 < motorDeCalculo.Datos.Minutos.Count; ++index2)
                    this.DataGridViewPrecipitacion.Rows[index1].Cells[index2 + 1].Value = (object)motorDeCalculo.PrecipitacionAM(motorDeCalculo.Datos.Años[index1], motorDeCalculo.Datos.Minutos[index2]);
            }
            this.ChartPrecipitacion.Series.Clear();
            foreach (int año in motorDeCalculo.Datos.Años)
            {
                this.ChartPrecipitacion.Series.Add(año.ToString());
                this.ChartPrecipitacion.Series[año.ToString()].ChartType = SeriesChartType.Line;
                this.ChartPrecipitacion.Series[año.ToString()].BorderWidth = 1;
                foreach (int minuto in motorDeCalculo.Datos.Minutos)
                    this.ChartPrecipitacion.Series[año.ToString()].Points.AddXY((double)minuto, motorDeCalculo.PrecipitacionAM(año, minuto));
            }
        }

        /// <summary>
        /// Selecting by name makes the station at the same index the current one, and
        /// ActualizarTodo refreshes the form for it. The key selector is then moved to the same
        /// index with its handler detached, so the refresh does not run a second time. Both
        /// selectors must list the stations in the order of Estaciones.
        /// </summary>
        private void ComboBoxEstacionesSelectedIndexChanged(object Object, EventArgs EventArgs)
        {
            this.ActualizarTodo(this.Estacion = this.Estaciones[this.ComboBoxEstaciones.SelectedIndex]);
            this.ComboBoxClaves.SelectedIndexChanged -= new EventHandler(this.ComboBoxClavesSelectedIndexChanged);
            this.ComboBoxClaves.SelectedIndex = this.ComboBoxEstaciones.SelectedIndex;
            this.ComboBoxClaves.SelectedIndexChanged += new EventHandler(this.ComboBoxClavesSelectedIndexChanged);
        }

        /// <summary>
        /// Mirror of the station-name handler: the key selector picks the station, and the name
        /// selector is synced with its handler detached.
        /// </summary>
        private void ComboBoxClavesSelectedIndexChanged(object Object, EventArgs EventArgs)
        {
            this.ActualizarTodo(this.Estacion = this.Estaciones[this.ComboBoxClaves.SelectedIndex]);
            this.ComboBoxEstaciones.SelectedIndexChanged -= new EventHandler(this.ComboBoxEstacionesSelectedIndexChanged);
            this.ComboBoxEstaciones.SelectedIndex = this.ComboBoxClaves.SelectedIndex;
            this.ComboBoxEstaciones.SelectedIndexChanged += new EventHandler(this.ComboBoxEstacionesSelectedIndexChanged);
        }

        /// <summary>
        /// Index 0 means the only year when the station has one year and all years otherwise, so it
        /// stores that year's key or 0, e.g. keys {2001} give 2001 and keys {2001, 2002} give 0.
        /// Any other entry is a year item whose text is parsed back to an int.
        /// </summary>
        private void ComboBoxPrecipitacionesPorAñoSelectedIndexChanged(object Object, EventArgs EventArgs)
        {
            if (this.ComboBoxPrecipitacionesPorAño.SelectedIndex == 0)
                this.Estacion.AñoSeleccionado = this.Estacion.RegistrosPluvialesTodosLosAños.Keys.Count == 1 ? this.Estacion.RegistrosPluvialesTodosLosAños.First<KeyValuePair<int, FormularioParaIDF.RegistroPluvialClass>>().Key : 0;
            else
                this.Estacion.AñoSeleccionado = Convert.ToInt32(this.ComboBoxPrecipitacionesPorAño.Text);
            // The refresh restores the selection from the year just stored, with this handler
            // detached, so it does not recurse.
            this.ActualizarTabs(this.Estacion);
        }

    }

}
