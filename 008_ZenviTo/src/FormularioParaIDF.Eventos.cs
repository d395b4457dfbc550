/*
 * Event handlers for the IDF form, each tied to a control. Most handlers copy a control's value
 * into the current station object `Estacion` and then call `ActualizarTabs` or `ActualizarTodo`.
 * The delete handlers ask for confirmation through `MyMessageBox`, refuse to delete below a
 * minimum count, and refresh only when the user answers Yes. Each fitting-method checkbox copies
 * one column of `DataGridViewMetodos` into the chart series of the same name, or clears that
 * series. The accept button sets the return period on `NubeDeEstaciones`, calls `Mapear` on every
 * station and closes the form.
 */
using System;
using System.Collections.Generic;

using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using BraroMex;
using static ZenviTo.MotorParaCurvasIDTr;



namespace ZenviTo {
    partial class FormularioParaIDF : Form {
        /// <summary>
        /// Only clicks on column 2 (the delete column) do anything here; clicks on other columns
        /// fall through the switch untouched.
        /// </summary>
        void DataGridViewRegistrosCellMouseClick(object Object, DataGridViewCellMouseEventArgs DataGridViewCellMouseEventArgs) {
            // Header clicks report a `RowIndex` of -1, so they are ignored.
            if (DataGridViewCellMouseEventArgs.RowIndex < 0) return;

            switch (DataGridViewCellMouseEventArgs.ColumnIndex) {
                case 2: //Eliminar Registro
                    // Each grid row carries its `RegistroPluvialClass` in `Tag`, and that record
                    // supplies the year or date to delete.
                    var RP = DataGridViewRegistros.Rows[DataGridViewCellMouseEventArgs.RowIndex].Tag as RegistroPluvialClass;
                    // `SelectedIndex` 0 is the all-years view. When more than one year exists,
                    // each row stands for a whole year, so this branch removes every record of
                    // that year.
                    if (ComboBoxPrecipitacionesPorAño.SelectedIndex == 0 && Estacion.RegistrosPluvialesTodosLosAños.Keys.Count > 1) { //Todos los Años cuando hay más de 1 año
                        // With fewer than three rows (for example two yearly rows), deletion is
                        // refused and nothing changes.
                        if (DataGridViewRegistros.Rows.Count < 3) {
                            MyMessageBox.Show("Registro", "Imposible eleminar estos registros, es necesario por lo menos 2 Registros Anuales Activos.", MyMessageBoxIcon.Warning);
                            return;
                        }
                        if (MyMessageBox.Show("Registro", "¿Realmente desea eliminar los registros del año " + RP.Fecha.Year + "?" + MyMessageBox.NewLineX2 + "Nota: Serán eliminados todos los registros de ese Año.", MyMessageBoxIcon.Question, MyMessageBoxButtons.YesNo) == DialogResult.Yes)
                            Estacion.RemoverRegistrosPluvialesPorAño(RP.Fecha.Year);
                        else
                            return;
                    } else { //Mensual o Anual si solo hay 1 año
                        // Refusal needs both counts below 3. A year with 2 months, in a store that
                        // holds 3 years, can still lose a month; only when the year and the year
                        // count are both small is the delete blocked.
                        if (Estacion.RegistrosPluvialesTodosLosMesesPorAño[RP.Fecha.Year].Count < 3 && Estacion.RegistrosPluvialesTodosLosAños.Count < 3) {
                            MyMessageBox.Show("Registro", "Imposible eleminar este registro, es necesario por lo menos 2 Registros Mensuales Activos.", MyMessageBoxIcon.Warning);
                            return;
                        }
                        if (MyMessageBox.Show("Registro", "¿Realmente desea eliminar el registro del " + RP.Fecha.ToLongDateString() + " con " + RP.Precipitacion.ToString("N") + " Precipitación?", MyMessageBoxIcon.Question, MyMessageBoxButtons.YesNo) == DialogResult.Yes) {
                            Estacion.RemoverRegistroPluvial(RP);
                            // If that was the last record of its year, the year key disappears, so
                            // `AñoSeleccionado` is reset to 0 and no longer names a year that is
                            // gone.
                            if (!Estacion.RegistrosPluvialesTodosLosMesesPorAño.ContainsKey(RP.Fecha.Year))
                                Estacion.AñoSeleccionado = 0;
                        } else
                            return;
                    }
                    // Reached only after a confirmed delete in either branch; a No answer returns
                    // before any refresh.
                    ActualizarTodo(Estacion);
                    DataGridViewRegistros.Invalidate();
                    break;
            }
        }
        /// <summary>
        /// Builds a new record from the date picker and the numeric input, then refreshes
        /// everything.
        /// </summary>
        void ButtonAgregarRegistroClick(object Object, EventArgs EventArgs) {
            DateTime Fecha = DateTimePickerNuevoRegistro.Value;
            // The `NumericUpDown` value is a decimal and is converted to the double the record
            // takes.
            double Precipitacción = Convert.ToDouble(NumericUpDownNuevoRegistro.Value);

            // Duplicates are matched on year and month only, so two different days in the same
            // month and year count as the same record and the second is rejected.
            if (Estacion.RegistrosPluviales.Exists(RP => RP.Fecha.Year == Fecha.Year && RP.Fecha.Month == Fecha.Month)) {
                MyMessageBox.Show("Agregar Registro", "La Fecha proporcionada ya existe o es invalida.", MyMessageBoxIcon.Information);
                return;
            }
            
            Estacion.AgregarRegistroPluvial(new RegistroPluvialClass(Fecha, Precipitacción));
            
            ActualizarTodo(Estacion);
        }
        /// <summary>
        /// The correction factor affects only the computed tabs, so `ActualizarTabs` is called
        /// rather than `ActualizarTodo`.
        /// </summary>
        void NumericUpDownFactorDeCorreccionValueChanged(object Object, EventArgs EventArgs) {
            Estacion.FactorDeCorreccion = Convert.ToDouble(NumericUpDownFactorDeCorreccion.Value);
            ActualizarTabs(Estacion);
        }
        /// <summary>
        /// Column 8 of the methods grid deletes the return period shown in column 0 of that row.
        /// </summary>
        void DataGridViewMetodosCellMouseClick(object Object, DataGridViewCellMouseEventArgs DataGridViewCellMouseEventArgs) {
            if (DataGridViewCellMouseEventArgs.RowIndex < 0) return;

            switch (DataGridViewCellMouseEventArgs.ColumnIndex) {
                case 8: //Eliminar Tiempo de Retorno
                    // Keeps at least two return periods. A grid with two rows shows the warning
                    // and removes nothing.
                    if (DataGridViewMetodos.Rows.Count < 3) {
                        MyMessageBox.Show("Eliminar", "Imposible eleminar, es necesario por lo menos 2 Tiempos de Retorno.", MyMessageBoxIcon.Warning);
                        return;
                    }
                    // Column 0 holds the return period; its integer value is what gets removed
                    // from `Estacion.TiemposDeRetorno`.
                    var Tr = Convert.ToInt32(DataGridViewMetodos.Rows[DataGridViewCellMouseEventArgs.RowIndex].Cells[0].Value);
                    if (MyMessageBox.Show("Registro", "¿Realmente desea eliminar el Tiempo de Retorno " + Tr + "?", MyMessageBoxIcon.Question, MyMessageBoxButtons.YesNo) != DialogResult.Yes) return;
                    Estacion.TiemposDeRetorno.Remove(Tr);
                    ActualizarTodo(Estacion);
                    DataGridViewMetodos.Invalidate();
                    break;
            }
        }
        /// <summary>
        /// The seven checkbox handlers below follow one pattern: checking adds one point per
        /// current grid row, with x the return period from column 0 and y the value of the method's
        /// column; unchecking clears that series. This one plots column 1.
        /// </summary>
        void CheckBoxExponencialConBCheckedChanged(object Object, EventArgs EventArgs) {
            if (CheckBoxExponencialConB.Checked)
                foreach (DataGridViewRow Row in DataGridViewMetodos.Rows)
                    ChartMetodosDeAjuste.Series["Exponencial con b"].Points.AddXY(Convert.ToInt32(Row.Cells[0].Value), Row.Cells[1].Value);
            else
                ChartMetodosDeAjuste.Series["Exponencial con b"].Points.Clear();
        }
        /// <summary>
        /// Same pattern, plotting column 2 into the "Exponencial con b y x0" series.
        /// </summary>
        void CheckBoxExponencialConByX0CheckedChanged(object Object, EventArgs EventArgs) {
            if (CheckBoxExponencialConByX0.Checked)
                foreach (DataGridViewRow Row in DataGridViewMetodos.Rows)
                    ChartMetodosDeAjuste.Series["Exponencial con b y x0"].Points.AddXY(Convert.ToInt32(Row.Cells[0].Value), Row.Cells[2].Value);
            else
                ChartMetodosDeAjuste.Series["Exponencial con b y x0"].Points.Clear();
        }
        /// <summary>
        /// Same pattern, plotting column 3 into the "Gumbel" series.
        /// </summary>
        void CheckBoxGumbelCheckedChanged(object Object, EventArgs EventArgs) {
            if (CheckBoxGumbel.Checked)
                foreach (DataGridViewRow Row in DataGridViewMetodos.Rows)
                    ChartMetodosDeAjuste.Series["Gumbel"].Points.AddXY(Convert.ToInt32(Row.Cells[0].Value), Row.Cells[3].Value);
            else
                ChartMetodosDeAjuste.Series["Gumbel"].Points.Clear();
        }
        /// <summary>
        /// Same pattern, plotting column 4 into the "Nash" series.
        /// </summary>
        void CheckBoxNashCheckedChanged(object Object, EventArgs EventArgs) {
            if (CheckBoxNash.Checked)
                foreach (DataGridViewRow Row in DataGridViewMetodos.Rows)
                    ChartMetodosDeAjuste.Series["Nash"].Points.AddXY(Convert.ToInt32(Row.Cells[0].Value), Row.Cells[4].Value);
            else
                ChartMetodosDeAjuste.Series["Nash"].Points.Clear();
        }
        /// <summary>
        /// Same pattern, plotting column 5 into the "Normal" series.
        /// </summary>
        void CheckBoxNormalCheckedChanged(object Object, EventArgs EventArgs) {
            if (CheckBoxNormal.Checked)
                foreach (DataGridViewRow Row in DataGridViewMetodos.Rows)
                    ChartMetodosDeAjuste.Series["Normal"].Points.AddXY(Convert.ToInt32(Row.Cells[0].Value), Row.Cells[5].Value);
            else
                ChartMetodosDeAjuste.Series["Normal"].Points.Clear();
        }
        /// <summary>
        /// Same pattern, plotting column 6 into the "Log Normal 2" series.
        /// </summary>
        void CheckBoxLogNormal2CheckedChanged(object Object, EventArgs EventArgs) {
            if (CheckBoxLogNormal2.Checked)
                foreach (DataGridViewRow Row in DataGridViewMetodos.Rows)
                    ChartMetodosDeAjuste.Series["Log Normal 2"].Points.AddXY(Convert.ToInt32(Row.Cells[0].Value), Row.Cells[6].Value);
            else
                ChartMetodosDeAjuste.Series["Log Normal 2"].Points.Clear();
        }
        /// <summary>
        /// Same pattern, plotting column 7 into the "Gamma 2" series.
        /// </summary>
        void CheckBoxGamma2CheckedChanged(object Object, EventArgs EventArgs) {
            if (CheckBoxGamma2.Checked)
                foreach (DataGridViewRow Row in DataGridViewMetodos.Rows)
                    ChartMetodosDeAjuste.Series["Gamma 2"].Points.AddXY(Convert.ToInt32(Row.Cells[0].Value), Row.Cells[7].Value);
            else
                ChartMetodosDeAjuste.Series["Gamma 2"].Points.Clear();
        }
        /// <summary>
        /// The combo box index is stored unchanged, so the order of its items decides which fitting
        /// method the station uses.
        /// </summary>
        void ComboBoxMetodoDeAjusteSelectedIndexChanged(object Object, EventArgs EventArgs) {
            Estacion.MetodoDeAjusteSeleccionado = ComboBoxMetodoDeAjuste.SelectedIndex;
            ActualizarTabs(Estacion);
        }
        /// <summary>
        /// The radio button's checked state sets the `UsarIntensidadChengLungChen` flag, and the
        /// tabs are then refreshed.
        /// </summary>
        void RadioButtonChengLungChenCheckedChanged(object Object, EventArgs EventArgs) {
            Estacion.UsarIntensidadChengLungChen = RadioButtonChengLungChen.Checked;
            ActualizarTabs(Estacion);
        }
        /// <summary>
        /// The chained assignment uses one value for two things: the manual R input is enabled, and
        /// `UsarFactorDeConveccionR` is true, exactly when the automatic option is not checked.
        /// </summary>
        void RadioButtonVariableRegionalAutomaticaRCheckedChanged(object Object, EventArgs EventArgs) {
            Estacion.UsarFactorDeConveccionR = NumericUpDownVariableRegionalModificadaR.Enabled = !RadioButtonVariableRegionalAutomaticaR.Checked;
            ActualizarTabs(Estacion);
        }
        /// <summary>
        /// Stores the manually entered R value and recomputes the tabs.
        /// </summary>
        void NumericUpDownVariableRegionalModificadaRValueChanged(object Object, EventArgs EventArgs) {
            Estacion.FactorDeConveccionR = Convert.ToDouble(NumericUpDownVariableRegionalModificadaR.Value);
            ActualizarTabs(Estacion);
        }
        /// <summary>
        /// Passes the station at the `ComboBoxEstaciones` index to the `MotorDeCalculo`
        /// constructor.
        /// </summary>
        void ButtonRecalcularClick(object Object, EventArgs EventArgs) {
            var Motor = new MotorDeCalculo(Estaciones[ComboBoxEstaciones.SelectedIndex]);
        }
        void ButtonGenerarReporteClick(object Object, EventArgs EventArgs) {
            // Builds the Excel report from the current station.
            GeneradorDeReportesEnExcel.ReporteDeEstacionHidrologica(Estacion);
        }
        void ButtonAceptarClick(object Object, EventArgs EventArgs) {
            // The return period is set before the stations are mapped, so every `Mapear` call sees
            // the new value; the form then closes.
            NubeDeEstaciones.PeriodoDeRetorno = Convert.ToInt32(NumericUpDownPeriodoDeRetorno.Value);
            Estaciones.ForEach(E => E.Mapear());
            Close();
        }
        /// <summary>
        /// Standard dispose pattern: the designer's components are released only on an explicit
        /// dispose, then the base form cleans up.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }
    }
}
