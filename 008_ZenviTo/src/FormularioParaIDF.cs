/*
 * Shows one weather station's general data and rainfall records in a dialog where the user picks
 * the station from a list built at construction. The three constructors differ only in where that
 * list comes from: a single station, every station of a cloud, or a given list. Each wraps every
 * source station in an EstacionClass and appends its name and key to two combo boxes in the same
 * order. It then selects the requested station, hooks the change handlers, fills the fit-method
 * list and calls ActualizarTodo on the selected wrapper. RegistrosPluviales reads the year combo
 * box to choose which records of the selected station to return.
 */
#region ImportacionesGlobales
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Principal;
using System.Windows.Forms;
#endregion
namespace ZenviTo
{
    internal partial class FormularioParaIDF : Form
    {
        #region Propiedades
        /// <summary>
        /// Supplies the default return period for NumericUpDownPeriodoDeRetorno. The single-station
        /// and list constructors take it from the selected station's own NubeDeEstaciones, while
        /// the cloud constructor uses the cloud passed in.
        /// </summary>
        internal NubeDeEstaciones NubeDeEstaciones;
        /// <summary>
        /// The wrapper for the currently selected station, assigned in every constructor before
        /// ActualizarTodo runs. RegistrosPluviales dereferences it, so reading that property before
        /// construction finishes would fail on null.
        /// </summary>
        internal EstacionClass Estacion;
        /// <summary>
        /// Chooses between all years and one year from the year combo box. Index 0 counts as "all
        /// years" only when the station has more than one year key. In every other case the combo
        /// text is parsed as a year.
        /// </summary>
        internal List<RegistroPluvialClass> RegistrosPluviales
        {
            get
            {
                // Example: with keys 1990 and 1991 and index 0 selected, this returns the values
                // of RegistrosPluvialesTodosLosAños as a new list built by ToList. With index 0
                // but only one key, or any other index, the combo text must parse as an integer,
                // or Convert.ToInt32 throws. It must also be a year the per-month collection's
                // indexer accepts.
                if (ComboBoxPrecipitacionesPorAño.SelectedIndex == 0 && Estacion.RegistrosPluvialesTodosLosAños.Keys.Count > 1) return Estacion.RegistrosPluvialesTodosLosAños.Values.ToList(); else return Estacion.RegistrosPluvialesTodosLosMesesPorAño[Convert.ToInt32(ComboBoxPrecipitacionesPorAño.Text)];
            }
        }
        /// <summary>
        /// Kept index-aligned with the items of ComboBoxEstaciones and ComboBoxClaves, because each
        /// constructor appends to all three in the same step. The constructors map SelectedIndex
        /// straight into this list, so any insertion or removal must touch all three together.
        /// </summary>
        internal List<EstacionClass> Estaciones = new List<EstacionClass>();
        #endregion
        #region Constructores
        /// <summary>
        /// With a single station there is one item in each combo box, so IndexOf finds index 0
        /// whenever the name matches.
        /// </summary>
        internal FormularioParaIDF(NubeDeEstaciones.Estacion Estacion)
        {
            InitializeComponent();
            NubeDeEstaciones = Estacion.NubeDeEstaciones;
            // NumericUpDown.Value throws ArgumentOutOfRangeException if the cloud's period lies
            // outside the control's Minimum and Maximum, and construction stops there.
            NumericUpDownPeriodoDeRetorno.Value = Convert.ToDecimal(NubeDeEstaciones.PeriodoDeRetorno);
            Estaciones.Add(new EstacionClass(Estacion));
            ComboBoxEstaciones.Items.Add(Estacion.Nombre);
            ComboBoxClaves.Items.Add(Estacion.Clave);
            // The selection is set before the handler below is attached, so choosing the initial
            // station does not raise ComboBoxEstacionesSelectedIndexChanged.
            ComboBoxEstaciones.SelectedIndex = ComboBoxEstaciones.Items.IndexOf(Estacion.Nombre);
            ComboBoxEstaciones.SelectedIndexChanged += ComboBoxEstacionesSelectedIndexChanged;
            // The key combo is selected by its own IndexOf lookup rather than by copying the name
            // combo's index.
            ComboBoxClaves.SelectedIndex = ComboBoxClaves.Items.IndexOf(Estacion.Clave);
            ComboBoxClaves.SelectedIndexChanged += ComboBoxClavesSelectedIndexChanged;
            // Seven fitting methods in a fixed order. No item is selected here, so SelectedIndex
            // stays -1 until the user picks one.
            ComboBoxMetodoDeAjuste.Items.Add("Exponencial con b");
            ComboBoxMetodoDeAjuste.Items.Add("Exponencial con b y x0");
            ComboBoxMetodoDeAjuste.Items.Add("Gumbel");
            ComboBoxMetodoDeAjuste.Items.Add("Nash");
            ComboBoxMetodoDeAjuste.Items.Add("Normal");
            ComboBoxMetodoDeAjuste.Items.Add("Log Normal 2");
            ComboBoxMetodoDeAjuste.Items.Add("Gamma 2");
            // The assignment both stores the selected wrapper in the field and passes it on. If
            // the name was not found, IndexOf gave -1 and Estaciones[-1] throws
            // ArgumentOutOfRangeException.
            ActualizarTodo(this.Estacion = Estaciones[ComboBoxEstaciones.SelectedIndex]);
            // Puts initial focus on the cancel button rather than the first input control.
            ActiveControl = ButtonCancelar;
        }
        /// <summary>
        /// Lists every station of the given cloud. The Estacion argument only decides which entry
        /// starts selected, matched by Nombre and Clave.
        /// </summary>
        internal FormularioParaIDF(NubeDeEstaciones NubeDeEstaciones,NubeDeEstaciones.Estacion Estacion)
        {
            InitializeComponent();
            this.NubeDeEstaciones = NubeDeEstaciones;
            NumericUpDownPeriodoDeRetorno.Value = Convert.ToDecimal(NubeDeEstaciones.PeriodoDeRetorno);
            // Enumeration order of the cloud's Estaciones values fixes the order of the combo
            // items and of the wrapper list.
            foreach (var EstacionDeLaNube in NubeDeEstaciones.Estaciones.Values)
            {
                Estaciones.Add(new EstacionClass(EstacionDeLaNube));
                ComboBoxEstaciones.Items.Add(EstacionDeLaNube.Nombre);
                ComboBoxClaves.Items.Add(EstacionDeLaNube.Clave);
            }
            // IndexOf returns the first match. If two stations share a name, the first of them is
            // selected.
            ComboBoxEstaciones.SelectedIndex = ComboBoxEstaciones.Items.IndexOf(Estacion.Nombre);
            ComboBoxEstaciones.SelectedIndexChanged += ComboBoxEstacionesSelectedIndexChanged;
            // Name and key are looked up independently. With duplicate names the two combo boxes
            // can end up on different indexes, and the wrapper follows the name combo.
            ComboBoxClaves.SelectedIndex = ComboBoxClaves.Items.IndexOf(Estacion.Clave);
            ComboBoxClaves.SelectedIndexChanged += ComboBoxClavesSelectedIndexChanged;
            ComboBoxMetodoDeAjuste.Items.Add("Exponencial con b");
            ComboBoxMetodoDeAjuste.Items.Add("Exponencial con b y x0");
            ComboBoxMetodoDeAjuste.Items.Add("Gumbel");
            ComboBoxMetodoDeAjuste.Items.Add("Nash");
            ComboBoxMetodoDeAjuste.Items.Add("Normal");
            ComboBoxMetodoDeAjuste.Items.Add("Log Normal 2");
            ComboBoxMetodoDeAjuste.Items.Add("Gamma 2");
            ActualizarTodo(this.Estacion = Estaciones[ComboBoxEstaciones.SelectedIndex]);
            ActiveControl = ButtonCancelar;
        }
        /// <summary>
        /// Lists the given stations in list order. The cloud comes from the selected station rather
        /// than from the list entries.
        /// </summary>
        internal FormularioParaIDF(List<NubeDeEstaciones.Estacion> Estaciones,NubeDeEstaciones.Estacion Estacion)
        {
            InitializeComponent();
            NubeDeEstaciones = Estacion.NubeDeEstaciones;
            NumericUpDownPeriodoDeRetorno.Value = Convert.ToDecimal(NubeDeEstaciones.PeriodoDeRetorno);
            foreach (var EstacionDeLaLista in Estaciones)
            {
                // The parameter is also called Estaciones and hides the field, so this. is needed
                // to reach the form's wrapper list.
                this.Estaciones.Add(new EstacionClass(EstacionDeLaLista));
                ComboBoxEstaciones.Items.Add(EstacionDeLaLista.Nombre);
                ComboBoxClaves.Items.Add(EstacionDeLaLista.Clave);
            }
            // The selected station must appear in the list by name. Otherwise the index is -1 and
            // the lookup below throws.
            ComboBoxEstaciones.SelectedIndex = ComboBoxEstaciones.Items.IndexOf(Estacion.Nombre);
            ComboBoxEstaciones.SelectedIndexChanged += ComboBoxEstacionesSelectedIndexChanged;
            ComboBoxClaves.SelectedIndex = ComboBoxClaves.Items.IndexOf(Estacion.Clave);
            ComboBoxClaves.SelectedIndexChanged += ComboBoxClavesSelectedIndexChanged;
            ComboBoxMetodoDeAjuste.Items.Add("Exponencial con b");
            ComboBoxMetodoDeAjuste.Items.Add("Exponencial con b y x0");
            ComboBoxMetodoDeAjuste.Items.Add("Gumbel");
            ComboBoxMetodoDeAjuste.Items.Add("Nash");
            ComboBoxMetodoDeAjuste.Items.Add("Normal");
            ComboBoxMetodoDeAjuste.Items.Add("Log Normal 2");
            ComboBoxMetodoDeAjuste.Items.Add("Gamma 2");
            // this.Estaciones is indexed here, not the parameter list of source stations, so the
            // field and ActualizarTodo receive an EstacionClass.
            ActualizarTodo(this.Estacion = this.Estaciones[ComboBoxEstaciones.SelectedIndex]);
            ActiveControl = ButtonCancelar;
        }
        #endregion
        #region Funciones
        /// <summary>
        /// Refreshes the general information first and the tabs second. Both read only the wrapper
        /// passed in, not the form's Estacion field.
        /// </summary>
        private void ActualizarTodo(EstacionClass Estacion)
        {
            ActualizarInformacionGeneral(Estacion);
            ActualizarTabs(Estacion);
        }
        /// <summary>
        /// Uses the station's full RegistrosPluviales, not the form's year-filtered property, so
        /// the count and year range ignore the year combo box.
        /// </summary>
        private void ActualizarInformacionGeneral(EstacionClass Estacion)
        {
            TextBoxEstado.Text = Estacion.Estado;
            TextBoxMunicipio.Text = Estacion.Municipio;
            // Maps the Operando flag to one of two fixed labels.
            TextBoxStatus.Text = Estacion.Operando ? "Operando" : "Suspendida";
            // Counts every record of the station.
            TextBoxNumeroDeDatos.Text = Estacion.RegistrosPluviales.Count.ToString();
            TextBoxRH.Text = Estacion.RH;
            TextBoxAltura.Text = Estacion.Altitud.ToString();
            TextBoxLatitud.Text = Estacion.Latitud.ToString();
            TextBoxLongitud.Text = Estacion.Longitud.ToString();
            // Example: records dated in March 1985 and July 2010 give 1985 here and 2010 below.
            // With no records, Min and Max on an empty int sequence throw
            // InvalidOperationException.
            TextBoxAñoInicial.Text = Estacion.RegistrosPluviales.Min(R => R.Fecha.Year).ToString();
            TextBoxAñoFinal.Text = Estacion.RegistrosPluviales.Max(R => R.Fecha.Year).ToString();
        }
        #endregion
        #region CodigoGenerado
        /// <summary>
        /// Column positions are named here instead of written as literal numbers. They have to
        /// match the column layout of the corresponding grids.
        /// </summary>
        private const int ColumnaRegistrosAño = 0;
        private const int ColumnaRegistrosPrecipitacion = 1;
        private const int ColumnaRegistrosEliminar = 2;
        private const int ColumnaMetodosDeAjusteAño = 0;
        private const int ColumnaMetodosDeAjusteEliminar = 8;
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.GroupBox groupBox6;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel5;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.TextBox TextBoxAñoInicial;
        private System.Windows.Forms.TextBox TextBoxAñoFinal;
        private System.Windows.Forms.GroupBox GroupBoxInformacion;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel4;
        private System.Windows.Forms.TextBox TextBoxLongitud;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox ComboBoxClaves;
        private System.Windows.Forms.ComboBox ComboBoxEstaciones;
        private System.Windows.Forms.TextBox TextBoxAltura;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.TextBox TextBoxNumeroDeDatos;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox TextBoxStatus;
        private System.Windows.Forms.TextBox TextBoxRH;
        private System.Windows.Forms.TextBox TextBoxLatitud;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage TabPageDatos;
        private System.Windows.Forms.Button ButtonAceptar;
        private System.Windows.Forms.Button ButtonCancelar;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.DataGridView DataGridViewRegistros;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.NumericUpDown NumericUpDownFactorDeCorreccion;
        private System.Windows.Forms.TextBox TextBoxNoDeDatos;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.TextBox TextBoxPromedioDeLasPrecipitaciones;
        private System.Windows.Forms.TextBox TextBoxDesviacionEstandar;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.TextBox TextBoxLogaritmoDelPromedioDeLasPrecipitaciones;
        private System.Windows.Forms.TextBox TextBoxLogaritmoDeDesviacionEstandarPrecipitaciones;
        private System.Windows.Forms.GroupBox groupBox7;
        private System.Windows.Forms.DataVisualization.Charting.Chart ChartPrecipitaciones;
        private System.Windows.Forms.TextBox TextBoxMunicipio;
        private System.Windows.Forms.TextBox TextBoxEstado;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.Button ButtonAgregarRegistro;
        private System.Windows.Forms.DateTimePicker DateTimePickerNuevoRegistro;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.NumericUpDown NumericUpDownNuevoRegistro;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel6;
        private System.Windows.Forms.ComboBox ComboBoxPrecipitacionesPorAño;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel7;
        private System.Windows.Forms.DataGridView DataGridViewMetodos;
        private System.Windows.Forms.DataVisualization.Charting.Chart ChartMetodosDeAjuste;
        private System.Windows.Forms.DataVisualization.Charting.Chart ChartErrorEstandar;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.ComboBox ComboBoxMetodoDeAjuste;
        private System.Windows.Forms.GroupBox groupBox9;
        private System.Windows.Forms.GroupBox groupBox11;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel11;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.GroupBox groupBox10;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel10;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.GroupBox groupBox8;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel9;
        private System.Windows.Forms.Button ButtonRecalcular;
        private System.Windows.Forms.NumericUpDown NumericUpDownVariableRegionalModificadaR;
        private System.Windows.Forms.RadioButton RadioButtonVariableRegionalModificadaR;
        private System.Windows.Forms.RadioButton RadioButtonVariableRegionalAutomaticaR;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel8;
        private System.Windows.Forms.RadioButton RadioButtonFCBell;
        private System.Windows.Forms.RadioButton RadioButtonChengLungChen;
        private System.Windows.Forms.TextBox TextBoxP610;
        private System.Windows.Forms.TextBox TextBoxP602;
        private System.Windows.Forms.TextBox TextBoxF;
        private System.Windows.Forms.TextBox TextBoxC;
        private System.Windows.Forms.TextBox TextBoxB;
        private System.Windows.Forms.TextBox TextBoxA;
        private System.Windows.Forms.TabControl tabControl2;
        private System.Windows.Forms.TabPage tabPage3;
        private System.Windows.Forms.TabPage tabPage4;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel12;
        private System.Windows.Forms.DataGridView DataGridViewIntensidad;
        private System.Windows.Forms.DataVisualization.Charting.Chart ChartIntensidad;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel13;
        private System.Windows.Forms.DataGridView DataGridViewPrecipitacion;
        private System.Windows.Forms.DataVisualization.Charting.Chart ChartPrecipitacion;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel14;
        private System.Windows.Forms.CheckBox CheckBoxExponencialConB;
        private System.Windows.Forms.CheckBox CheckBoxExponencialConByX0;
        private System.Windows.Forms.CheckBox CheckBoxGumbel;
        private System.Windows.Forms.CheckBox CheckBoxNash;
        private System.Windows.Forms.CheckBox CheckBoxNormal;
        private System.Windows.Forms.CheckBox CheckBoxLogNormal2;
        private System.Windows.Forms.CheckBox CheckBoxGamma2;
        private System.Windows.Forms.Label label27;
        private System.Windows.Forms.Label label28;
        private System.Windows.Forms.Label label29;
        private System.Windows.Forms.Label label30;
        private System.Windows.Forms.Label label31;
        private System.Windows.Forms.Label label32;
        private System.Windows.Forms.Label label33;
        private System.Windows.Forms.Label label34;
        private System.Windows.Forms.Label label35;
        private System.Windows.Forms.Label label36;
        private System.Windows.Forms.Label label37;
        private System.Windows.Forms.Label label38;
        private System.Windows.Forms.Label label39;
        private System.Windows.Forms.Label label40;
        private System.Windows.Forms.Label LabelErrorGamma2;
        private System.Windows.Forms.Label LabelErrorLogNormal2;
        private System.Windows.Forms.Label LabelErrorNormal;
        private System.Windows.Forms.Label LabelErrorNash;
        private System.Windows.Forms.Label LabelErrorGumbel;
        private System.Windows.Forms.Label LabelErrorExponencialConByX0;
        private System.Windows.Forms.Label LabelErrorExponencialConB;
        private System.Windows.Forms.TextBox TextBoxVariableRegionalRAutomatica;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column4;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column5;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column6;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column7;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column8;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column9;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column10;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column11;
        private System.Windows.Forms.DataGridViewButtonColumn Column12;
        /// <summary>
        /// The constructors initialise this control from NubeDeEstaciones.PeriodoDeRetorno before
        /// any station data is shown.
        /// </summary>
        private System.Windows.Forms.NumericUpDown NumericUpDownPeriodoDeRetorno;
        private System.Windows.Forms.Label label41;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel15;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column1;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column2;
        private System.Windows.Forms.DataGridViewButtonColumn Column3;
        private System.Windows.Forms.Button ButtonGenerarReporte;
        private System.Windows.Forms.ToolTip ToolTipReporteExcel;
		#endregion
	}
}
