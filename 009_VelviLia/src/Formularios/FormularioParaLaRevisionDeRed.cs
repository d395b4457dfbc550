/*
 * Drives a review window that colours the nodes and links of a water network drawn in AutoCAD by a
 * chosen property at a chosen report time. On construction it fills missing colour legends in
 * Sistema.Opciones, parses the eight time options into (hours, minutes) tuples, and builds the
 * list of report times behind the time combo box and scroll bar. Every change of property, time or
 * legend ends in Pintar. Pintar writes the network to an input file, steps through the EPANET
 * hydraulic simulation and, at the step matching the chosen time, recolours and relabels each
 * element inside one AutoCAD transaction. ActualizarElementoC and ActualizarElementoT pick the
 * value and legend for one element, and getColor maps that value to one of five legend colours.
 * Handlers are detached with DesactivarEventos whenever code sets a combo index itself, so one
 * user action leads to one simulation run.
 */
using Autodesk.AutoCAD.DatabaseServices;
using ZennoZa.EPANET;
using ZennoZa.Elementos;
using ZennoZa.Dibujos;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using VelviLia.Formularios;
using MileLio.SPE.ElementosFisicos;
using System.Text.RegularExpressions;
using System.Windows.Media;

using GALDANEXCommon;
using Autodesk.AutoCAD.Colors;
using RalmeRio;
using MileLio.SPE.DTO;

namespace VelviLia.Formularios
{
    public partial class FormularioParaLaRevisionDeRed : Form
    {
        /// <summary>
        /// Legend last chosen by ActualizarElementoT; it stays null until a redraw has processed at
        /// least one link, and ButtonEditarLineas_Click opens this object for editing.
        /// </summary>
        private Leyenda LeyendaLinea;
        /// <summary>
        /// Legend last chosen by ActualizarElementoC; it is assigned only after that method passes
        /// its first early return, and ButtonEditarNodos_Click does nothing while it is null.
        /// </summary>
        private Leyenda LeyendaNodo;
        /// <summary>
        /// Network model whose elements are simulated and recoloured; its Opciones hold the legends
        /// and time options that this form reads and writes back.
        /// </summary>
        private Sistema Sistema;
        private ServicioDatosSP SD;
        //Variables para los tiempos
        bool Activo = false;
        int HoraActual_SEG = -1;
        /// <summary>
        /// Report times as (hours, minutes). Position i matches item i of ComboBoxTiempo and value
        /// i of ScrollBarTiempo, and Pintar reads Horas[indexHora].
        /// </summary>
        List<Tuple<int, int>> Horas = new List<Tuple<int, int>>();
        /// <summary>
        /// Time options parsed by ConvertirAHora. A component of -1 marks a string that could not
        /// be parsed, and ValidarYCargarTiempos rejects such a value.
        /// </summary>
        Tuple<int, int> DuracionTotal = Tuple.Create(0, 0);
        Tuple<int, int> IntervaloCalculoHidraulico = Tuple.Create(0, 0);
        Tuple<int, int> IntervaloCalculoCalidad = Tuple.Create(0, 0);
        Tuple<int, int> IntervaloPatrones = Tuple.Create(0, 0);
        Tuple<int, int> TiempoInicioPatron = Tuple.Create(0, 0);
        /// <summary>
        /// Step between consecutive entries of Horas; a zero or negative interval yields a single
        /// entry.
        /// </summary>
        Tuple<int, int> IntervaloInforme = Tuple.Create(0, 0);
        /// <summary>
        /// First entry of Horas, unless it lies past DuracionTotal, in which case GenerarListaHoras
        /// starts at 0.
        /// </summary>
        Tuple<int, int> TiempoInicioInforme = Tuple.Create(0, 0);
        Tuple<int, int> TiempoInicioReloj = Tuple.Create(0, 0);
        /// <summary>
        /// The order of steps matters: controls must exist before the lists are filled, legends
        /// must be non-null before any redraw, and times must parse before GenerarListaHoras uses
        /// them.
        /// </summary>
        public FormularioParaLaRevisionDeRed(Sistema Sistema, ServicioDatosSP SD)
        {
            InitializeComponent();
            // Drops the designer's fixed link options. CargarComboBox then refills all three lists
            // from the shared option lists, so the handlers compare against those lists and not
            // the designer text.
            this.ComboBoxLineas.Items.Clear();
            this.Sistema = Sistema;
            // ValidarOpciones changes Sistema.Opciones in place and returns the same object, so
            // this assignment keeps the reference unchanged.
            this.Sistema.Opciones = ValidarOpciones();


            // If the time options are invalid the form reports Abort, closes as soon as it
            // loads, and the constructor stops before loading the combo boxes.
            if (!ValidarYCargarTiempos())
            {
                this.Load += (s, e) => { DialogResult = DialogResult.Abort; this.Close(); };
                DialogResult = DialogResult.Abort;
                return;
            }
            // Runs only once the time options are valid, because GenerarListaHoras reads the
            // parsed tuples.
            CargarComboBox();


            ESistema.VisitadosFalse(Sistema);
            // Detaches handlers so that selecting index 0 below does not start three full
            // simulations. This also removes the subscriptions added by InitializeComponent.
            DesactivarEventos();
            ComboBoxLineas.SelectedIndex = 0;
            ComboBoxNodos.SelectedIndex = 0;
            ComboBoxTiempo.SelectedIndex = 0;
            // ActivarEventos first detaches again, so each listed handler ends up attached once.
            // ButtonRestaurar is not in that list and keeps its designer subscription.
            ActivarEventos();
        }
        //Métodos de tiempo
        public void CargarComboBox()
        {
            this.Horas.Clear();
            this.ComboBoxLineas.Items.Clear();
            this.ComboBoxNodos.Items.Clear();
            this.ComboBoxTiempo.Items.Clear();
            // Replaces the list object. Entries of Horas must stay index-aligned with the
            // ComboBoxTiempo items added below.
            this.Horas = GenerarListaHoras();
            // Option names come from the shared lists. The position of a name is the index later
            // passed to Pintar, and ActualizarElementoT and ActualizarOpcionesT look that index up
            // again in the same list.
            VariablesSP.REV_Tramos.ToList().ForEach(x => this.ComboBoxLineas.Items.Add(x));
            VariablesSP.REV_Nodos.ToList().ForEach(x => this.ComboBoxNodos.Items.Add(x));
            // Items show hours and minutes without padding: (2, 0) appears as "2:0" and (1, 30) as
            // "1:30".
            Horas.ForEach(x => this.ComboBoxTiempo.Items.Add(x.Item1.ToString() + ":" + x.Item2.ToString()));

            // With LargeChange set to 1, the scroll bar can reach its Maximum, so Count - 1 gives
            // one position per report time; 25 entries give positions 0 to 24. Math.Max keeps
            // Maximum at 0 for an empty list.
            this.ScrollBarTiempo.Maximum = Math.Max(0, this.Horas.Count - 1);

            // A single report time leaves nothing to step through, so both time controls are
            // disabled.
            if (Horas.Count() <= 1)
            {
                this.ScrollBarTiempo.Enabled = false;
                this.ComboBoxTiempo.Enabled = false;
            }


            // A zero total duration is handled as one period. The list is forced to a single 0:0
            // entry and all three combos are enabled, which overrides the disabling of the time
            // combo just above.
            if (TiempoADouble(DuracionTotal) == 0)
            {
                Horas.Clear();
                Horas.Add(Tuple.Create(0, 0));
                this.ComboBoxTiempo.Items.Clear();
                this.ComboBoxTiempo.Items.Add("0" + ":" + "0");
                this.ComboBoxNodos.Enabled = true;
                this.ComboBoxLineas.Enabled = true;
                this.ComboBoxTiempo.Enabled = true;
                this.ToolStripStatusLabelEsatdo.Text = "Duración Total 0";
            }

        }
        /// <summary>
        /// Converts (hours, minutes) to seconds, the unit of the simulation clock compared in
        /// Pintar; (2, 30) gives 7200 + 1800 = 9000.
        /// </summary>
        public int HorasASegundos(Tuple<int, int> Hora)
        {
            return Convert.ToInt32(Hora.Item1 * 3600 + (Hora.Item2 * 60));
        }

        /// <summary>
        /// Builds report times from TiempoInicioInforme to DuracionTotal inclusive, in steps of
        /// IntervaloInforme, working in decimal hours. Example: a duration of 24:00, a start of
        /// 0:00 and an interval of 1:00 give 0, 1, ..., 24, which is 25 entries. As long as the
        /// duration is not negative, the first entry is always added, so the list is not empty.
        /// </summary>
        public List<Tuple<int, int>> GenerarListaHoras()
        {
            List<Tuple<int, int>> Res = new List<Tuple<int, int>>();
            // Times run from the report start to the end of the run; a report start past the end counts as 0, as the engine takes it.
            double LimiteSuperior = TiempoADouble(DuracionTotal);
            double LimiteInferior = TiempoADouble(TiempoInicioInforme);
            if (LimiteInferior > LimiteSuperior) LimiteInferior = 0;
            double Intervalo = TiempoADouble(IntervaloInforme);
            double X = LimiteInferior;
            while (X <= LimiteSuperior)
            {
                // The decimal hour goes back through ConvertirAHora as text; 5 becomes "5" and
                // then (5, 0).
                Res.Add(ConvertirAHora(X.ToString()));
                // Stops after one entry when the interval is zero or negative; without this break,
                // X would never pass the limit.
                if (Intervalo <= 0) break;
                X = X + Intervalo;
            }

            return Res;
        }
        /// <summary>
        /// Decimal hours: (1, 30) gives 1.5 and (0, 15) gives 0.25. The 60.0 literal keeps the
        /// division in floating point.
        /// </summary>
        public double TiempoADouble(Tuple<int, int> Hora)
        {
            return Hora.Item1 + (Hora.Item2 / 60.0);
        }
        public int getHora(int index)
        {

            return 00;
        }
        /// <summary>
        /// Calling DesactivarEventos first makes repeated calls harmless: each handler stays
        /// attached once, because removing a delegate that is not attached does nothing.
        /// </summary>
        public void ActivarEventos()
        {
            DesactivarEventos();

            this.Load += FormularioParaLaRevisionDeRed_Load;
            ScrollBarTiempo.Scroll += ScrollBarTiempo_Scroll;

            this.ButtonRebobinar.Click += ButtonRebobinar_Click;
            this.ButtonCerrar.Click += ButtonCerrar_Click;
            this.ButtonStop.Click += ButtonStop_Click;

            this.ButtonAnterior.Click += ButtonAnterior_Click;
            this.ButtonSiguiente.Click += ButtonSiguiente_Click;
            this.ComboBoxNodos.SelectedIndexChanged += ComboBoxNodos_SelectedIndexChanged;
            this.ComboBoxLineas.SelectedIndexChanged += ComboBoxLineas_SelectedIndexChanged;
            this.ComboBoxTiempo.SelectedIndexChanged += ComboBoxTiempo_SelectedIndexChanged;

            this.ButtonEditarLineas.Click += ButtonEditarLineas_Click;
            this.ButtonEditarNodos.Click += ButtonEditarNodos_Click;
        }
        /// <summary>
        /// Removes one subscription per handler. It is paired with ActivarEventos around any code
        /// that sets a combo index or scroll value, so those changes do not start a redraw on their
        /// own.
        /// </summary>
        public void DesactivarEventos()
        {
            this.Load -= FormularioParaLaRevisionDeRed_Load;
            ScrollBarTiempo.Scroll -= ScrollBarTiempo_Scroll;

            this.ButtonRebobinar.Click -= ButtonRebobinar_Click;
            this.ButtonCerrar.Click -= ButtonCerrar_Click;
            this.ButtonStop.Click -= ButtonStop_Click;

            this.ButtonAnterior.Click -= ButtonAnterior_Click;
            this.ButtonSiguiente.Click -= ButtonSiguiente_Click;
            this.ComboBoxNodos.SelectedIndexChanged -= ComboBoxNodos_SelectedIndexChanged;
            this.ComboBoxLineas.SelectedIndexChanged -= ComboBoxLineas_SelectedIndexChanged;
            this.ComboBoxTiempo.SelectedIndexChanged -= ComboBoxTiempo_SelectedIndexChanged;

            this.ButtonEditarLineas.Click -= ButtonEditarLineas_Click;
            this.ButtonEditarNodos.Click -= ButtonEditarNodos_Click;
        }

        /// <summary>
        /// Fills every legend that is still null with a default: five colours running from blue
        /// through cyan, green and yellow to red, and four ascending thresholds in the property's
        /// unit. Legends already present, including ones edited earlier, are left untouched, so a
        /// second call changes nothing.
        /// </summary>
        public Opciones ValidarOpciones()
        {
            //Leyenda Tuberias
            if (Sistema.Opciones.Leyenda_Linea_Calidad == null) Sistema.Opciones.Leyenda_Linea_Calidad = new Leyenda()
            {
                Unidad = "",
                Color1 = System.Windows.Media.Color.FromRgb(0, 0, 255),
                Color2 = System.Windows.Media.Color.FromRgb(0, 255, 255),
                Color3 = System.Windows.Media.Color.FromRgb(0, 255, 0),
                Color4 = System.Windows.Media.Color.FromRgb(255, 255, 0),
                Color5 = System.Windows.Media.Color.FromRgb(255, 0, 0),
                Valor1 = 0.25,
                Valor2 = 0.50,
                Valor3 = 0.75,
                Valor4 = 1.0,
            };
            if (Sistema.Opciones.Leyenda_Linea_Caudal == null) Sistema.Opciones.Leyenda_Linea_Caudal = new Leyenda()
            {
                Unidad = "LPS",
                Color1 = System.Windows.Media.Color.FromRgb(0, 0, 255),
                Color2 = System.Windows.Media.Color.FromRgb(0, 255, 255),
                Color3 = System.Windows.Media.Color.FromRgb(0, 255, 0),
                Color4 = System.Windows.Media.Color.FromRgb(255, 255, 0),
                Color5 = System.Windows.Media.Color.FromRgb(255, 0, 0),
                Valor1 = 25,
                Valor2 = 50,
                Valor3 = 75,
                Valor4 = 100.0,
            };
            if (Sistema.Opciones.Leyenda_Linea_CoeficienteDeFlujo == null) Sistema.Opciones.Leyenda_Linea_CoeficienteDeFlujo = new Leyenda()
            {
                Unidad = "",
                Color1 = System.Windows.Media.Color.FromRgb(0, 0, 255),
                Color2 = System.Windows.Media.Color.FromRgb(0, 255, 255),
                Color3 = System.Windows.Media.Color.FromRgb(0, 255, 0),
                Color4 = System.Windows.Media.Color.FromRgb(255, 255, 0),
                Color5 = System.Windows.Media.Color.FromRgb(255, 0, 0),
                Valor1 = 0.25,
                Valor2 = 0.50,
                Valor3 = 0.75,
                Valor4 = 1.0,
            };
            if (Sistema.Opciones.Leyenda_Linea_CoeficienteDePared == null) Sistema.Opciones.Leyenda_Linea_CoeficienteDePared = new Leyenda()
            {
                Unidad = "",
                Color1 = System.Windows.Media.Color.FromRgb(0, 0, 255),
                Color2 = System.Windows.Media.Color.FromRgb(0, 255, 255),
                Color3 = System.Windows.Media.Color.FromRgb(0, 255, 0),
                Color4 = System.Windows.Media.Color.FromRgb(255, 255, 0),
                Color5 = System.Windows.Media.Color.FromRgb(255, 0, 0),
                Valor1 = 0.25,
                Valor2 = 0.50,
                Valor3 = 0.75,
                Valor4 = 1.0,
            };
            if (Sistema.Opciones.Leyenda_Linea_Diametro == null) Sistema.Opciones.Leyenda_Linea_Diametro = new Leyenda()
            {
                Unidad = "mm",
                Color1 = System.Windows.Media.Color.FromRgb(0, 0, 255),
                Color2 = System.Windows.Media.Color.FromRgb(0, 255, 255),
                Color3 = System.Windows.Media.Color.FromRgb(0, 255, 0),
                Color4 = System.Windows.Media.Color.FromRgb(255, 255, 0),
                Color5 = System.Windows.Media.Color.FromRgb(255, 0, 0),
                Valor1 = 50,
                Valor2 = 100,
                Valor3 = 200,
                Valor4 = 400.0,
            };
            if (Sistema.Opciones.Leyenda_Linea_FactorFriccion == null) Sistema.Opciones.Leyenda_Linea_FactorFriccion = new Leyenda()
            {
                Unidad = "",
                Color1 = System.Windows.Media.Color.FromRgb(0, 0, 255),
                Color2 = System.Windows.Media.Color.FromRgb(0, 255, 255),
                Color3 = System.Windows.Media.Color.FromRgb(0, 255, 0),
                Color4 = System.Windows.Media.Color.FromRgb(255, 255, 0),
                Color5 = System.Windows.Media.Color.FromRgb(255, 0, 0),
                Valor1 = 0.001,
                Valor2 = 0.01,
                Valor3 = 0.1,
                Valor4 = 1,
            };
            if (Sistema.Opciones.Leyenda_Linea_Longitud == null) Sistema.Opciones.Leyenda_Linea_Longitud = new Leyenda()
            {
                Unidad = "m",
                Color1 = System.Windows.Media.Color.FromRgb(0, 0, 255),
                Color2 = System.Windows.Media.Color.FromRgb(0, 255, 255),
                Color3 = System.Windows.Media.Color.FromRgb(0, 255, 0),
                Color4 = System.Windows.Media.Color.FromRgb(255, 255, 0),
                Color5 = System.Windows.Media.Color.FromRgb(255, 0, 0),
                Valor1 = 100,
                Valor2 = 500,
                Valor3 = 1000,
                Valor4 = 5000,
            };
            if (Sistema.Opciones.Leyenda_Linea_PerdidasInit == null) Sistema.Opciones.Leyenda_Linea_PerdidasInit = new Leyenda()
            {
                Unidad = "m/km",
                Color1 = System.Windows.Media.Color.FromRgb(0, 0, 255),
                Color2 = System.Windows.Media.Color.FromRgb(0, 255, 255),
                Color3 = System.Windows.Media.Color.FromRgb(0, 255, 0),
                Color4 = System.Windows.Media.Color.FromRgb(255, 255, 0),
                Color5 = System.Windows.Media.Color.FromRgb(255, 0, 0),
                Valor1 = 0.03,
                Valor2 = 0.05,
                Valor3 = 0.08,
                Valor4 = 0.1,
            };
            if (Sistema.Opciones.Leyenda_Linea_Rugosidad == null) Sistema.Opciones.Leyenda_Linea_Rugosidad = new Leyenda()
            {
                Unidad = "mm",
                Color1 = System.Windows.Media.Color.FromRgb(0, 0, 255),
                Color2 = System.Windows.Media.Color.FromRgb(0, 255, 255),
                Color3 = System.Windows.Media.Color.FromRgb(0, 255, 0),
                Color4 = System.Windows.Media.Color.FromRgb(255, 255, 0),
                Color5 = System.Windows.Media.Color.FromRgb(255, 0, 0),
                Valor1 = 0.1,
                Valor2 = 0.5,
                Valor3 = 1,
                Valor4 = 5,
            };
            if (Sistema.Opciones.Leyenda_Linea_Velocidad == null) Sistema.Opciones.Leyenda_Linea_Velocidad = new Leyenda()
            {
                Unidad = "m/s",
                Color1 = System.Windows.Media.Color.FromRgb(0, 0, 255),
                Color2 = System.Windows.Media.Color.FromRgb(0, 255, 255),
                Color3 = System.Windows.Media.Color.FromRgb(0, 255, 0),
                Color4 = System.Windows.Media.Color.FromRgb(255, 255, 0),
                Color5 = System.Windows.Media.Color.FromRgb(255, 0, 0),
                Valor1 = 0.01,
                Valor2 = 0.1,
                Valor3 = 1,
                Valor4 = 2,
            };
            // All four thresholds here are 10. getColor therefore returns Color1 for values up to
            // 10 and Color5 for values above it, and never the three middle colours.
            if (Sistema.Opciones.Leyenda_Linea_VelocidadDeReaccion == null) Sistema.Opciones.Leyenda_Linea_VelocidadDeReaccion = new Leyenda()
            {
                Unidad = "mg/L/d",
                Color1 = System.Windows.Media.Color.FromRgb(0, 0, 255),
                Color2 = System.Windows.Media.Color.FromRgb(0, 255, 255),
                Color3 = System.Windows.Media.Color.FromRgb(0, 255, 0),
                Color4 = System.Windows.Media.Color.FromRgb(255, 255, 0),
                Color5 = System.Windows.Media.Color.FromRgb(255, 0, 0),
                Valor1 = 10.0,
                Valor2 = 10.0,
                Valor3 = 10.0,
                Valor4 = 10.0,
            };
            //Leyenda Nodos
            if (Sistema.Opciones.Leyenda_Nodo_Altura == null) Sistema.Opciones.Leyenda_Nodo_Altura = new Leyenda()
            {
                Unidad = "m",
                Color1 = System.Windows.Media.Color.FromRgb(0, 0, 255),
                Color2 = System.Windows.Media.Color.FromRgb(0, 255, 255),
                Color3 = System.Windows.Media.Color.FromRgb(0, 255, 0),
                Color4 = System.Windows.Media.Color.FromRgb(255, 255, 0),
                Color5 = System.Windows.Media.Color.FromRgb(255, 0, 0),
                Valor1 = 25,
                Valor2 = 50,
                Valor3 = 75,
                Valor4 = 100,
            };
            if (Sistema.Opciones.Leyenda_Nodo_Calidad == null) Sistema.Opciones.Leyenda_Nodo_Calidad = new Leyenda()
            {
                Unidad = "",
                Color1 = System.Windows.Media.Color.FromRgb(0, 0, 255),
                Color2 = System.Windows.Media.Color.FromRgb(0, 255, 255),
                Color3 = System.Windows.Media.Color.FromRgb(0, 255, 0),
                Color4 = System.Windows.Media.Color.FromRgb(255, 255, 0),
                Color5 = System.Windows.Media.Color.FromRgb(255, 0, 0),
                Valor1 = 0.25,
                Valor2 = 0.50,
                Valor3 = 0.75,
                Valor4 = 1.0,
            };
            if (Sistema.Opciones.Leyenda_Nodo_CalidadInicial == null) Sistema.Opciones.Leyenda_Nodo_CalidadInicial = new Leyenda()
            {
                Unidad = "",
                Color1 = System.Windows.Media.Color.FromRgb(0, 0, 255),
                Color2 = System.Windows.Media.Color.FromRgb(0, 255, 255),
                Color3 = System.Windows.Media.Color.FromRgb(0, 255, 0),
                Color4 = System.Windows.Media.Color.FromRgb(255, 255, 0),
                Color5 = System.Windows.Media.Color.FromRgb(255, 0, 0),
                Valor1 = 0.25,
                Valor2 = 0.50,
                Valor3 = 0.75,
                Valor4 = 1.0,
            };
            if (Sistema.Opciones.Leyenda_Nodo_Cota == null) Sistema.Opciones.Leyenda_Nodo_Cota = new Leyenda()
            {
                Unidad = "m",
                Color1 = System.Windows.Media.Color.FromRgb(0, 0, 255),
                Color2 = System.Windows.Media.Color.FromRgb(0, 255, 255),
                Color3 = System.Windows.Media.Color.FromRgb(0, 255, 0),
                Color4 = System.Windows.Media.Color.FromRgb(255, 255, 0),
                Color5 = System.Windows.Media.Color.FromRgb(255, 0, 0),
                Valor1 = 25,
                Valor2 = 50,
                Valor3 = 75,
                Valor4 = 100.0,
            };
            if (Sistema.Opciones.Leyenda_Nodo_Demanda == null) Sistema.Opciones.Leyenda_Nodo_Demanda = new Leyenda()
            {
                Unidad = "LPS",
                Color1 = System.Windows.Media.Color.FromRgb(0, 0, 255),
                Color2 = System.Windows.Media.Color.FromRgb(0, 255, 255),
                Color3 = System.Windows.Media.Color.FromRgb(0, 255, 0),
                Color4 = System.Windows.Media.Color.FromRgb(255, 255, 0),
                Color5 = System.Windows.Media.Color.FromRgb(255, 0, 0),
                Valor1 = 25,
                Valor2 = 50,
                Valor3 = 75,
                Valor4 = 100,
            };
            if (Sistema.Opciones.Leyenda_Nodo_DemandaBase == null) Sistema.Opciones.Leyenda_Nodo_DemandaBase = new Leyenda()
            {
                Unidad = "LPS",
                Color1 = System.Windows.Media.Color.FromRgb(0, 0, 255),
                Color2 = System.Windows.Media.Color.FromRgb(0, 255, 255),
                Color3 = System.Windows.Media.Color.FromRgb(0, 255, 0),
                Color4 = System.Windows.Media.Color.FromRgb(255, 255, 0),
                Color5 = System.Windows.Media.Color.FromRgb(255, 0, 0),
                Valor1 = 25,
                Valor2 = 50,
                Valor3 = 75,
                Valor4 = 100,
            };
            if (Sistema.Opciones.Leyenda_Nodo_Presion == null) Sistema.Opciones.Leyenda_Nodo_Presion = new Leyenda()
            {
                Unidad = "m",
                Color1 = System.Windows.Media.Color.FromRgb(0, 0, 255),
                Color2 = System.Windows.Media.Color.FromRgb(0, 255, 255),
                Color3 = System.Windows.Media.Color.FromRgb(0, 255, 0),
                Color4 = System.Windows.Media.Color.FromRgb(255, 255, 0),
                Color5 = System.Windows.Media.Color.FromRgb(255, 0, 0),
                Valor1 = 25,
                Valor2 = 50,
                Valor3 = 75,
                Valor4 = 100,
            };
            // Returns the same Opciones instance it modified.
            return Sistema.Opciones;
        }

        /// <summary>
        /// Parses all eight time strings first, then checks them in a fixed order. The first one
        /// that failed shows its warning and the method returns false, so at most one message
        /// appears per call. Only the -1 marker is tested, so values such as 0 or 30 hours are
        /// accepted.
        /// </summary>
        public bool ValidarYCargarTiempos()
        {
            // For example, "24:00" parses to (24, 0) and "abc" parses to (-1, -1).
            this.DuracionTotal = ConvertirAHora(Sistema.Opciones.DuracionTotal);
            this.IntervaloCalculoHidraulico = ConvertirAHora(Sistema.Opciones.IntervaloCalculoHidraulico);
            this.IntervaloCalculoCalidad = ConvertirAHora(Sistema.Opciones.IntervaloCalculoCalidad);
            this.IntervaloPatrones = ConvertirAHora(Sistema.Opciones.IntervaloPatrones);
            this.TiempoInicioPatron = ConvertirAHora(Sistema.Opciones.TiempoInicioPatron);
            this.IntervaloInforme = ConvertirAHora(Sistema.Opciones.IntervaloIniforme);
            this.TiempoInicioInforme = ConvertirAHora(Sistema.Opciones.TiempoInicioInforme);
            this.TiempoInicioReloj = ConvertirAHora(Sistema.Opciones.TiempoInicioReloj);


            // Both parts are tested, although the parser's failure path sets both to -1 together.
            if (DuracionTotal.Item1 == -1 || DuracionTotal.Item2 == -1)
            {
                GALDANEXCommon.MSG.MsgWarning("Aviso", "Formato invalido de hora [Duración Total], Configurelo desde Opciones de Sistema");
                return false;
            }
            else if (IntervaloCalculoHidraulico.Item1 == -1 || IntervaloCalculoHidraulico.Item2 == -1)
            {
                GALDANEXCommon.MSG.MsgWarning("Aviso", "Formato invalido de hora [IntervaloCalculoHidraulico], Configurelo desde Opciones de Sistema");
                return false;
            }
            else if (IntervaloCalculoCalidad.Item1 == -1 || IntervaloCalculoCalidad.Item2 == -1)
            {
                GALDANEXCommon.MSG.MsgWarning("Aviso", "Formato invalido de hora [IntervaloCalculoCalidad], Configurelo desde Opciones de Sistema");
                return false;
            }
            else if (IntervaloPatrones.Item1 == -1 || IntervaloPatrones.Item2 == -1)
            {
                GALDANEXCommon.MSG.MsgWarning("Aviso", "Formato invalido de hora [IntervaloPatrones], Configurelo desde Opciones de Sistema");
                return false;
            }
            else if (TiempoInicioPatron.Item1 == -1 || TiempoInicioPatron.Item2 == -1)
            {
                GALDANEXCommon.MSG.MsgWarning("Aviso", "Formato invalido de hora [TiempoInicioPatron], Configurelo desde Opciones de Sistema");
                return false;
            }
            else if (IntervaloInforme.Item1 == -1 || IntervaloInforme.Item2 == -1)
            {
                GALDANEXCommon.MSG.MsgWarning("Aviso", "Formato invalido de hora [IntervaloInforme], Configurelo desde Opciones de Sistema");
                return false;
            }
            else if (TiempoInicioInforme.Item1 == -1 || TiempoInicioInforme.Item2 == -1)
            {
                GALDANEXCommon.MSG.MsgWarning("Aviso", "Formato invalido de hora [TiempoInicioInforme], Configurelo desde Opciones de Sistema");
                return false;
            }
            else if (TiempoInicioReloj.Item1 == -1 || TiempoInicioReloj.Item2 == -1)
            {
                GALDANEXCommon.MSG.MsgWarning("Aviso", "Formato invalido de hora [TiempoInicioReloj], Configurelo desde Opciones de Sistema");
                return false;
            }

            return true;
        }
        /// <summary>
        /// Accepts a plain number, a colon time, or either of these followed by AM or PM, after
        /// uppercasing and removing all whitespace. For "3:30 pm": the input becomes "3:30PM",
        /// splits on 'P' into "3:30" and "M", and the left part passes the colon check.
        /// </summary>
        public bool ValidarTiempoAmPm(string Hora)
        {
            Hora = Hora.ToUpper();
            Hora = Regex.Replace(Hora, @"\s", "");
            if (IsNumeric(Hora)) return true;
            if (HoraValidaFormado2P(Hora)) { return true; }
            if (Hora.EndsWith("PM"))
            {
                string[] s = Hora.Split('P');
                // A string that ends in PM always splits into at least two parts, because the P
                // itself is a separator.
                if (s.Count() > 1)
                {
                    if (CaracteresValidosHora(s[0]))
                    {
                        // Decimal hours with a suffix do not get this far, because
                        // CaracteresValidosHora rejects the decimal point; "3PM" passes as the
                        // whole number 3.
                        if (IsNumeric(s[0])) return true;
                        return HoraValidaFormado2P(s[0]);
                    }
                }
            }
            if (Hora.EndsWith("AM"))
            {
                string[] s = Hora.Split('A');
                if (s.Count() > 1)
                {
                    if (CaracteresValidosHora(s[0]))
                    {
                        if (IsNumeric(s[0])) return true;
                        return HoraValidaFormado2P(s[0]);
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Parses a time string into (hours, minutes), with (-1, -1) signalling failure. After
        /// uppercasing, removing whitespace and dropping A, M and P, two forms are accepted. The
        /// decimal form turns "1.5" into (1, 30) and "0.25" into (0, 15). The colon form turns
        /// "8:15" into (8, 15).
        /// </summary>
        public Tuple<int, int> ConvertirAHora(string Hora)
        {
            Tuple<int, int> T = Tuple.Create(-1, -1);
            Hora = Hora.ToUpper();
            Hora = Regex.Replace(Hora, @"\s", "");
            // Only the letters are removed and the suffix's meaning is not applied, so "2PM"
            // parses as (2, 0).
            if (Hora.Contains("AM") || Hora.Contains("PM")) Hora = this.RemoverAmPm(Hora);
            if (IsNumeric(Hora))
            {
                double a = Convert.ToDouble(Hora);
                double trunc = Math.Truncate(a);
                double decimalPart = Math.Abs(a - trunc);
                // Minutes are the fractional hour times 60, rounded to a whole number by
                // Convert.ToInt32, where halves go to the even value; "1.75" gives 45 minutes.
                int minutos = Convert.ToInt32(decimalPart * 60);
                int horas = Convert.ToInt32(trunc);
                return Tuple.Create(horas, minutos);

            }
            // Past this point only digits and colons can remain. The decimal form was already
            // handled, so a leftover point or letter fails here.
            if (!CaracteresValidosHora(Hora)) return T;
            string[] HM = Hora.Split(':');
            int o = -1;
            int oo = -1;
            // Split always returns at least one element, so HM[0] exists. An empty first part, as
            // in ":30", is not an integer and fails.
            if (HM.Count() > 0)
            {
                if (IsInteger(HM[0]))
                {
                    o = Convert.ToInt32(HM[0]);
                    // Minutes default to 0 when the second part is missing or empty, so "8:" gives
                    // (8, 0).
                    oo = 0;
                }
                else
                    return T;
                // Any part after the second is ignored, so "1:20:45" gives (1, 20).
                if (HM.Count() > 1)
                {
                    if (IsInteger(HM[1]))
                        oo = Convert.ToInt32(HM[1]);
                }
            }
            return Tuple.Create(o, oo);
        }
        /// <summary>
        /// Removes every A, M and P anywhere in the string, not only a trailing suffix. The input
        /// is uppercased first, so lowercase letters are caught as well.
        /// </summary>
        public string RemoverAmPm(string Hora)
        {
            string Res = "";
            Hora = Hora.ToUpper();
            foreach (char item in Hora.ToList())
            {
                if (item.Equals('A') || item.Equals('M') || item.Equals('P'))
                {
                    continue;
                }
                else
                    Res = Res + item.ToString();
                    
            }
            return Res;
        }

        /// <summary>
        /// True for decimal hours or for the colon form checked by HoraValidaFormado2P. AM/PM
        /// suffixes are not stripped here.
        /// </summary>
        public bool VerificarHora(string Hora)
        {

            if (IsNumeric(Hora))
                return true;
            if (!HoraValidaFormado2P(Hora)) return false;
            return true;
        }
        /// <summary>
        /// Allows only the digits 0 to 9 and ':' after whitespace is removed, and empty input is
        /// false. Signs, decimal points and letters all fail, so callers test decimal numbers with
        /// IsNumeric first.
        /// </summary>
        public bool CaracteresValidosHora(string Hora)
        {
            bool Res = false;
            Hora = Regex.Replace(Hora, @"\s", "");
            if (Hora.Equals(string.Empty)) return false;
            foreach (char item in Hora.ToList())
            {
                if (item.Equals(':'))
                    continue;
                if (item.Equals('0'))
                    continue;
                if (item.Equals('1'))
                    continue;
                if (item.Equals('2'))
                    continue;
                if (item.Equals('3'))
                    continue;
                if (item.Equals('4'))
                    continue;
                if (item.Equals('5'))
                    continue;
                if (item.Equals('6'))
                    continue;
                if (item.Equals('7'))
                    continue;
                if (item.Equals('8'))
                    continue;
                if (item.Equals('9'))
                    continue;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Uses int.TryParse with the current culture; the empty string and values beyond the int
        /// range return false.
        /// </summary>
        internal static bool IsInteger(string Exp)
        {

            int Res;
            return int.TryParse(Exp, out Res);
        }

        /// <summary>
        /// Accepts two or three colon-separated parts, such as "h:m" or "h:m:s", each made of
        /// digits. Empty parts are skipped instead of rejected, so ":" and "8:" pass, while "12"
        /// fails for having one part. Part values are not range-checked, so "99:99" passes.
        /// </summary>
        public bool HoraValidaFormado2P(string Hora)
        {

            if (!CaracteresValidosHora(Hora))
                return false;
            string[] s = Hora.Split(':');
            if (s.Count() > 3 || s.Count() < 2)
                return false; ;


            foreach (string item in s)
            {
                if (item.Equals(string.Empty))
                    continue;
                bool xx = !IsInteger(item);
                if (!IsInteger(item))
                    return false;
            }
            return true;
        }
        /// <summary>
        /// Next index on a 24-slot clock: 23 wraps to 0, and any other value has one added.
        /// </summary>
        public int intSiguiente(int ind)
        {
            if (ind == 23) return 0;
            return ind + 1;
        }
        /// <summary>
        /// Parses with the invariant culture and NumberStyles.Any, so '.' is the decimal separator
        /// and signs, surrounding spaces and thousands separators are allowed. "1.5" and "-2" count
        /// as numeric, while "1:30" does not.
        /// </summary>
        internal static bool IsNumeric(object Expression)
        {
            double retNum;
            bool isNum = double.TryParse(Convert.ToString(Expression), System.Globalization.NumberStyles.Any, System.Globalization.NumberFormatInfo.InvariantInfo, out retNum);
            return isNum;
        }

        /// <summary>
        /// Runs the full hydraulic simulation and recolours the drawing for one report time.
        /// indexHora picks an entry of Horas. indexNodoValor and indexTramoValor pick positions in
        /// the node and link option lists, and a negative value skips that whole group. Each call
        /// writes a fresh input file, so any edits made to Sistema since the last call are part of
        /// the simulation.
        /// </summary>
        public void Pintar(int indexHora, int indexNodoValor, int indexTramoValor)
        {
            try
            {
                // An out-of-range hour, such as -1 when the time combo has no selection, falls
                // back to the first report time after a message.
                if (indexHora >= Horas.Count || indexHora < 0)
                {
                    GALDANEXCommon.MSG.MsgError("Error", "Ocurrio un error al seleccionar la hora, se mostrará la hora por defecto.");
                    indexHora = 0;
                }


                long T = 0, Pt = 0, X = 0;
                // Target time in seconds, compared with the simulation clock; a selection of (2,
                // 0) gives 7200.
                long Inicio = HorasASegundos(Horas[indexHora]);
                long NumCambios = 0;
                int errcode = 0;
                int n = 0;
                int m = 0;
                int numclave;

                // Recolouring acts on whichever drawing database is active when Pintar runs.
                Database db = Autodesk.AutoCAD.DatabaseServices.HostApplicationServices.WorkingDatabase;
                // Fixed paths that each call overwrites; these three are the input, binary output
                // and report files passed to ENopen.
                var Origen = "C:/temp/EjemploC.inp";
                var SalidaBinariaTemporal = "C:/temp/EjemploC.out";
                var InformeComprobación = "C:/temp/EjemploC.rpt";
                // The directory must exist before GenerarINP writes into it; CreateDirectory does
                // nothing when it already exists.
                System.IO.Directory.CreateDirectory("C:/temp/");
                ESistema.GenerarINP(Sistema, Origen);


                // Opens the project and its hydraulic solver. Both are closed in the finally
                // block, which also runs after the early returns below.
                int a = ZennoZa.EPANET.Epanet.ENopen(Origen, SalidaBinariaTemporal, InformeComprobación);
                a = Epanet.ENopenH();



                errcode = ZennoZa.EPANET.Epanet.ENgetcount((int)EpanetCONST.CountType.NodeCount, ref n);

                // A failing toolkit call shows the message for its code and returns; the finally
                // block still closes the toolkit and reattaches the handlers.
                if (errcode != 0)
                {
                    GALDANEXCommon.MSG.MsgError("Error", GALDANEXCommon.VariablesSP.MsgError(errcode, true));
                    return;
                }

                errcode = ZennoZa.EPANET.Epanet.ENgetcount((int)EpanetCONST.CountType.LinkCount, ref m);


                if (errcode != 0)
                {
                    GALDANEXCommon.MSG.MsgError("Error", GALDANEXCommon.VariablesSP.MsgError(errcode, true));
                    return;
                }
                // The hydraulic solver must be initialised before the first ENrunH call.
                errcode = ZennoZa.EPANET.Epanet.ENinitH(1);
                if (errcode != 0)
                {
                    GALDANEXCommon.MSG.MsgError("Error", GALDANEXCommon.VariablesSP.MsgError(errcode, true));
                    return;
                }
                // Handlers are detached for the whole run so that nothing touched during drawing
                // can start a nested redraw; the finally block reattaches them.
                this.DesactivarEventos();



                // Steps the extended-period simulation. ENrunH solves at the current clock time T
                // in seconds, ENnextH returns the length of the next step in Pt, and a Pt of 0
                // means the run is over. The whole run is always simulated, even after the target
                // time has been drawn.
                do
                {
                    errcode = ZennoZa.EPANET.Epanet.ENrunH(ref T);
                    // Only a step whose clock time equals Inicio exactly is drawn; with a target
                    // of 7200 seconds, the values read are those solved at T = 7200.
                    if (Inicio.Equals(T))
                    {

                        // All colour and label changes for this time step go into one AutoCAD
                        // transaction. If an exception escapes before Commit, disposing the
                        // transaction discards every change made so far.
                        using (Autodesk.AutoCAD.DatabaseServices.Transaction Transaction = db.TransactionManager.StartTransaction())
                        {
                            NumCambios = 0;
                            // Nodes are drawn in three passes over Conexiones, Embalses and
                            // Depositos, and each element is looked up in the solver by its
                            // Nombre.
                            if (indexNodoValor >= 0)
                            {
                                for (int i = 0; i < Sistema.Conexiones.Count; i++)
                                {
                                    NumCambios = NumCambios + 1;
                                    float Calidad = 0;
                                    float Demanda = 0;
                                    float AlturaTotal = 0;
                                    float Presion = 0;

                                    string IDNodo = "N/A";

                                    // Reset before each lookup, so a name the solver does not know
                                    // leaves -1 and that element is skipped with a message.
                                    numclave = -1;

                                    errcode = Epanet.ENgetnodeindex(Sistema.Conexiones[i].Nombre, ref numclave);
                                    if (numclave == -1)
                                    {
                                        GALDANEXCommon.MSG.MsgWarning("Aviso", Sistema.Conexiones[i].Nombre + " No encontrado");
                                        continue;
                                    }
                                    errcode = Epanet.ENgetnodeid(numclave, IDNodo);
                                    // Demand, total head, pressure and quality are read for every
                                    // node; ActualizarElementoC decides which one is shown.
                                    errcode = Epanet.ENgetnodevalue(numclave, (int)EpanetCONST.NodeProperties.Demand, ref Demanda);
                                    errcode = Epanet.ENgetnodevalue(numclave, (int)EpanetCONST.NodeProperties.Head, ref AlturaTotal);
                                    errcode = Epanet.ENgetnodevalue(numclave, (int)EpanetCONST.NodeProperties.Pressure, ref Presion);
                                    errcode = Epanet.ENgetnodevalue(numclave, (int)EpanetCONST.NodeProperties.Quality, ref Calidad);
                                    this.ActualizarElementoC(Sistema.Conexiones[i], Transaction, Calidad, Demanda, AlturaTotal, Presion, Sistema.Conexiones[i].Nombre, true, indexNodoValor);
                                }
                                for (int i = 0; i < Sistema.Embalses.Count; i++)
                                {
                                    NumCambios = NumCambios + 1;
                                    float Calidad = 0;
                                    float Demanda = 0;
                                    float AlturaTotal = 0;
                                    float Presion = 0;

                                    string IDNodo = "N/A";

                                    numclave = -1;

                                    errcode = Epanet.ENgetnodeindex(Sistema.Embalses[i].Nombre, ref numclave);
                                    if (numclave == -1)
                                    {
                                        GALDANEXCommon.MSG.MsgError("Error", Sistema.Embalses[i].Nombre + " No encontrado");
                                        continue;
                                    }
                                    errcode = Epanet.ENgetnodevalue(numclave, (int)EpanetCONST.NodeProperties.Demand, ref Demanda);
                                    errcode = Epanet.ENgetnodevalue(numclave, (int)EpanetCONST.NodeProperties.Head, ref AlturaTotal);
                                    errcode = Epanet.ENgetnodevalue(numclave, (int)EpanetCONST.NodeProperties.Pressure, ref Presion);
                                    errcode = Epanet.ENgetnodevalue(numclave, (int)EpanetCONST.NodeProperties.Quality, ref Calidad);
                                    this.ActualizarElementoC(Sistema.Embalses[i], Transaction, Calidad, Demanda, AlturaTotal, Presion, Sistema.Embalses[i].Nombre, true, indexNodoValor);
                                }
                                for (int i = 0; i < Sistema.Depositos.Count; i++)
                                {
                                    NumCambios = NumCambios + 1;
                                    float Calidad = 0;
                                    float Demanda = 0;
                                    float AlturaTotal = 0;
                                    float Presion = 0;

                                    string IDNodo = "N/A";

                                    numclave = -1;

                                    errcode = Epanet.ENgetnodeindex(Sistema.Depositos[i].Nombre, ref numclave);
                                    if (numclave == -1)
                                    {
                                        GALDANEXCommon.MSG.MsgError("Error", Sistema.Depositos[i].Nombre + " No encontrado");
                                        continue;
                                    }
                                    errcode = Epanet.ENgetnodevalue(numclave, (int)EpanetCONST.NodeProperties.Demand, ref Demanda);
                                    errcode = Epanet.ENgetnodevalue(numclave, (int)EpanetCONST.NodeProperties.Head, ref AlturaTotal);
                                    errcode = Epanet.ENgetnodevalue(numclave, (int)EpanetCONST.NodeProperties.Pressure, ref Presion);
                                    errcode = Epanet.ENgetnodevalue(numclave, (int)EpanetCONST.NodeProperties.Quality, ref Calidad);
                                    this.ActualizarElementoC(Sistema.Depositos[i], Transaction, Calidad, Demanda, AlturaTotal, Presion, Sistema.Depositos[i].Nombre, true, indexNodoValor);
                                }

                            }
                            // Links are drawn in three passes over Tuberias, Valvulas and Bombas;
                            // an element missing from the solver is reported and skipped.
                            if (indexTramoValor >= 0)
                            {
                                for (int i = 0; i < Sistema.Tuberias.Count; i++)
                                {
                                    NumCambios = NumCambios + 1;
                                    float Longitud = 0;
                                    float Caudal = 0;
                                    float Velocidad = 0;
                                    float Perdidas = 0;
                                    float Status = 0;
                                    string IDTramo = "N/A";

                                    numclave = -1;

                                    errcode = Epanet.ENgetlinkindex(Sistema.Tuberias[i].Nombre, ref numclave);
                                    if (numclave == -1)
                                    {
                                        GALDANEXCommon.MSG.MsgError("Error", Sistema.Tuberias[i].Nombre + " No encontrado");
                                        continue;
                                    }
                                    IDTramo = Sistema.Tuberias[i].Nombre;
                                    // Flow, velocity, headloss, status and quality are read for
                                    // every link, and ActualizarElementoT uses the argument that
                                    // matches the chosen option.
                                    errcode = Epanet.ENgetlinkvalue(numclave, (int)EpanetCONST.LinkProperties.Flow, ref Caudal);
                                    errcode = Epanet.ENgetlinkvalue(numclave, (int)EpanetCONST.LinkProperties.Velocity, ref Velocidad);
                                    errcode = Epanet.ENgetlinkvalue(numclave, (int)EpanetCONST.LinkProperties.Headloss, ref Perdidas);
                                    errcode = Epanet.ENgetlinkvalue(numclave, (int)EpanetCONST.LinkProperties.Status, ref Status);
                                    errcode = Epanet.ENgetlinkvalue(numclave, (int)EpanetCONST.LinkProperties.Quality, ref Longitud);
                                    this.ActualizarElementoT(Sistema.Tuberias[i], Transaction, Longitud, Caudal, Velocidad, Perdidas, Status, IDTramo, indexTramoValor);
                                }
                                for (int i = 0; i < Sistema.Valvulas.Count; i++)
                                {
                                    NumCambios = NumCambios + 1;
                                    float Longitud = 0;
                                    float Caudal = 0;
                                    float Velocidad = 0;
                                    float Perdidas = 0;
                                    float Status = 0;
                                    string IDTramo = "N/A";

                                    numclave = -1;

                                    errcode = Epanet.ENgetlinkindex(Sistema.Valvulas[i].Nombre, ref numclave);
                                    if (numclave == -1)
                                    {
                                        GALDANEXCommon.MSG.MsgError("Error", Sistema.Valvulas[i].Nombre + " No encontrado");
                                        continue;
                                    }
                                    IDTramo = Sistema.Valvulas[i].Nombre;
                                    errcode = Epanet.ENgetlinkvalue(numclave, (int)EpanetCONST.LinkProperties.Flow, ref Caudal);
                                    errcode = Epanet.ENgetlinkvalue(numclave, (int)EpanetCONST.LinkProperties.Velocity, ref Velocidad);
                                    errcode = Epanet.ENgetlinkvalue(numclave, (int)EpanetCONST.LinkProperties.Headloss, ref Perdidas);
                                    errcode = Epanet.ENgetlinkvalue(numclave, (int)EpanetCONST.LinkProperties.Status, ref Status);
                                    errcode = Epanet.ENgetlinkvalue(numclave, (int)EpanetCONST.LinkProperties.Quality, ref Longitud);
                                    this.ActualizarElementoT(Sistema.Valvulas[i], Transaction, Longitud, Caudal, Velocidad, Perdidas, Status, IDTramo, indexTramoValor);
                                }
                                for (int i = 0; i < Sistema.Bombas.Count; i++)
                                {
                                    NumCambios = NumCambios + 1;
                                    float Calidad = 0;
                                    float Caudal = 0;
                                    float Velocidad = 0;
                                    float Perdidas = 0;
                                    float Status = 0;
                                    string IDTramo = "N/A";

                                    numclave = -1;

                                    errcode = Epanet.ENgetlinkindex(Sistema.Bombas[i].Nombre, ref numclave);
                                    if (numclave == -1)
                                    {
                                        GALDANEXCommon.MSG.MsgError("Error", Sistema.Bombas[i].Nombre + " No encontrado");
                                        continue;
                                    }
                                    IDTramo = Sistema.Bombas[i].Nombre;
                                    errcode = Epanet.ENgetlinkvalue(numclave, (int)EpanetCONST.LinkProperties.Flow, ref Caudal);
                                    errcode = Epanet.ENgetlinkvalue(numclave, (int)EpanetCONST.LinkProperties.Velocity, ref Velocidad);
                                    errcode = Epanet.ENgetlinkvalue(numclave, (int)EpanetCONST.LinkProperties.Headloss, ref Perdidas);
                                    errcode = Epanet.ENgetlinkvalue(numclave, (int)EpanetCONST.LinkProperties.Status, ref Status);
                                    errcode = Epanet.ENgetlinkvalue(numclave, (int)EpanetCONST.LinkProperties.Quality, ref Calidad);

                                    this.ActualizarElementoT(Sistema.Bombas[i], Transaction, Calidad, Caudal, Velocidad, Perdidas, Status, IDTramo, indexTramoValor);
                                }
                            }
                            // Committed once per drawn step, after every node and link has been
                            // updated.
                            Transaction.Commit();
                        }
                    }
                    // Pt is the time to the next hydraulic event; the loop keeps stepping until
                    // the solver reports 0.
                    errcode = Epanet.ENnextH(ref Pt);
                } while (Pt != 0);
            }
            catch (Exception Exc)
            {
                // Any exception from the drawing or the solver ends the run with only a status
                // message, and the finally block still runs.
                this.ToolStripStatusLabelEsatdo.Text = "Ocurrió un error al dibujar";
            }
            finally
            {
                // Closes the hydraulic solver and then the project. ActivarEventos runs here so
                // every exit path, including the early returns, leaves the handlers attached.
                Epanet.ENcloseH();
                Epanet.ENclose();
                this.ActivarEventos();
            }
        }
        /// <summary>
        /// Maps a value to a legend colour, using the four thresholds as inclusive upper bounds:
        /// values up to Valor1 get Color1, values up to Valor2 get Color2, and so on, while
        /// anything above Valor4 gets Color5. With the default Caudal legend (25, 50, 75, 100), a
        /// flow of 60 is above 50 and at most 75, so it gets green.
        /// </summary>
        public Autodesk.AutoCAD.Colors.Color getColor(Leyenda Leyenda, double Valor)
        {
            string Index = "ant";
            var Color = Autodesk.AutoCAD.Colors.Color.FromRgb(125, 125, 125);
            try
            {
                // Records whether the legend is null, so that a NullReferenceException from the
                // comparisons below is reported together with that fact.
                Index = "Leyenda: " + (Leyenda == null).ToString();
                if (Valor <= Leyenda.Valor1)
                    return Autodesk.AutoCAD.Colors.Color.FromRgb(Leyenda.Color1.R, Leyenda.Color1.G, Leyenda.Color1.B);
                if (Valor <= Leyenda.Valor2)
                    return Autodesk.AutoCAD.Colors.Color.FromRgb(Leyenda.Color2.R, Leyenda.Color2.G, Leyenda.Color2.B);
                if (Valor <= Leyenda.Valor3)
                    return Autodesk.AutoCAD.Colors.Color.FromRgb(Leyenda.Color3.R, Leyenda.Color3.G, Leyenda.Color3.B);
                if (Valor <= Leyenda.Valor4)
                    return Autodesk.AutoCAD.Colors.Color.FromRgb(Leyenda.Color4.R, Leyenda.Color4.G, Leyenda.Color4.B);
                return Autodesk.AutoCAD.Colors.Color.FromRgb(Leyenda.Color5.R, Leyenda.Color5.G, Leyenda.Color5.B);
            }
            catch (Exception e)
            {
                // On failure the details are shown and the element falls back to the grey set
                // above.
                GALDANEXCommon.MSG.MsgError("Codigo[" + Index + "]: \n", e.HelpLink + "\n" + e.HResult.ToString() + "\n" + e.Message + "\n" + e.Source + "\n" + e.StackTrace);
                return Color;
            }
        }
        /// <summary>
        /// Chooses the label, value and legend for one node according to the selected option, then
        /// recolours it. LeyendaNodo is overwritten on every call that gets past the first check.
        /// After a redraw it therefore holds the legend of the last node processed, which is the
        /// legend the node edit button opens.
        /// </summary>
        public void ActualizarElementoC(ElementoC EC, Autodesk.AutoCAD.DatabaseServices.Transaction Transaction, float Calidad, float Demanda, float AlturaTotal, float Presion, string Nombre, bool Visible, int indexNodoValor)
        {
            if (GALDANEXCommon.VariablesSP.REV_Tramos[indexNodoValor].Equals("Ocultar"))
            {
                new DibujosSP().RestaurarElementoC(EC, Sistema, Transaction);
                return;
            }
            // Default label made of the name and the option index; the checks below replace it
            // when the option name matches.
            string Etiqueta = EC.Nombre + " INDEX: " + indexNodoValor;
            double ValorActual = 0;
            // Default legend for option names not matched below; in that case the value stays 0.
            LeyendaNodo = Sistema.Opciones.Leyenda_Linea_Calidad;

            // The checks are separate ifs, but the option names are distinct exact strings, so at
            // most one branch runs.
            if (VariablesSP.REV_Nodos[indexNodoValor].Equals("Cota"))
            {
                Etiqueta = Nombre + " [" + EC.ElevacionDeLaTuberia.ToString("N2") + "]";
                ValorActual = EC.ElevacionDeLaTuberia;
                LeyendaNodo = Sistema.Opciones.Leyenda_Nodo_Cota;
            }
            // Demand is taken from the simulation only for Conexion elements. Other nodes get an
            // "N/D" label and the value 0, which falls in the first colour band of a legend whose
            // thresholds are not negative.
            if (VariablesSP.REV_Nodos[indexNodoValor].Equals("Demanda"))
            {
                if (EC is Conexion)
                {
                    Etiqueta = Nombre + " [" + Demanda.ToString("N2") + "]";
                    ValorActual = Demanda;
                    LeyendaNodo = Sistema.Opciones.Leyenda_Nodo_Demanda;
                }
                else
                {
                    Etiqueta = "N/D";
                    LeyendaNodo = Sistema.Opciones.Leyenda_Nodo_Demanda;
                }
            };
            // Demanda Base comes from the model property and not from the simulation, so it is the
            // same at every time step.
            if (VariablesSP.REV_Nodos[indexNodoValor].Equals("Demanda Base"))
            {
                if (EC is Conexion)
                {
                    Etiqueta = Nombre + " [" + (EC as Conexion).DemandaBase.ToString("N2") + "]";
                    ValorActual = (EC as Conexion).DemandaBase;
                    LeyendaNodo = Sistema.Opciones.Leyenda_Nodo_DemandaBase;
                }
                else
                {
                    Etiqueta = Nombre + " [N/D]";
                    LeyendaNodo = Sistema.Opciones.Leyenda_Nodo_DemandaBase;
                }
            }
            if (VariablesSP.REV_Nodos[indexNodoValor].Equals("Calidad"))
            {
                if (EC is Conexion)
                {
                    Etiqueta = Nombre + " [" + Calidad.ToString("N2") + "]";
                    ValorActual = Calidad;
                    LeyendaNodo = Sistema.Opciones.Leyenda_Nodo_Calidad;
                }
                else
                {
                    Etiqueta = Nombre + " [N/D]";
                    LeyendaNodo = Sistema.Opciones.Leyenda_Nodo_Calidad;
                }
            }
            // Calidad Inicial, like Cota, is a model property read from the ElementoC argument,
            // not a simulation result.
            if (VariablesSP.REV_Nodos[indexNodoValor].Equals("Calidad Inicial"))
            {
                Etiqueta = Nombre + " [" + EC.CalidadInicial.ToString("N2") + "]";
                ValorActual = EC.CalidadInicial;
                LeyendaNodo = Sistema.Opciones.Leyenda_Nodo_CalidadInicial;
            }
            // Altura and Presión are coloured with the Altura and Presión legends kept in
            // Opciones.
            if (VariablesSP.REV_Nodos[indexNodoValor].Equals("Altura"))
            {
                Etiqueta = Nombre + " [" + AlturaTotal.ToString("N2") + "]";
                ValorActual = AlturaTotal;
                LeyendaNodo = Sistema.Opciones.Leyenda_Nodo_Altura;
            }
            if (VariablesSP.REV_Nodos[indexNodoValor].Equals("Presión"))
            {
                Etiqueta = Nombre + " [" + Presion.ToString("N2") + "]";
                ValorActual = Presion;
                LeyendaNodo = Sistema.Opciones.Leyenda_Nodo_Presion;
            }

            // getColor returns grey when the chosen legend is null. DibujosSP then applies the
            // colour and the label to the drawing entity inside the caller's transaction.
            Autodesk.AutoCAD.Colors.Color Color = getColor(LeyendaNodo, ValorActual);
            new DibujosSP().ActualizarColorElementoC(EC, Etiqueta, Sistema, Color, Transaction);
        }
        /// <summary>
        /// Link counterpart of ActualizarElementoC: it picks the label, value and legend for the
        /// selected option, then recolours the link. LeyendaLinea is set on every call, before the
        /// hide check, so it is non-null after any redraw that processes a link and ends up as the
        /// last link's legend.
        /// </summary>
        public void ActualizarElementoT(ElementoT ET, Autodesk.AutoCAD.DatabaseServices.Transaction Transaction, float Calidad, float Caudal, float Velocidad, float Perdidas, float Status, string Nombre, int indexTramoValor)
        {
            // Options with no branch below keep an empty label, the value 0 and the line quality
            // legend.
            string Etiqueta = "";
            double ValorActual = 0;
            LeyendaLinea = Sistema.Opciones.Leyenda_Linea_Calidad;
            // The hide option restores the element's own appearance instead of colouring it, and
            // returns before any label is built.
            if (GALDANEXCommon.VariablesSP.REV_Tramos[indexTramoValor].Equals("Ocultar"))
            {
                new DibujosSP().RestaurarElementoT(ET, Sistema, Transaction);
                return;
            }
            // Longitud and Diametro come from the model, so they are the same at every time step.
            if (VariablesSP.REV_Tramos[indexTramoValor].Equals("Longitud"))
            {

                LeyendaLinea = Sistema.Opciones.Leyenda_Linea_Longitud;
                ValorActual = ET.Longitud;
                Etiqueta = "ID: " + Nombre + " [" + ET.Longitud.ToString("N2") + "]";
            }
            if (VariablesSP.REV_Tramos[indexTramoValor].Equals("Diametro"))
            {
                Etiqueta = "ID: " + Nombre + " [" + ET.Diametro.ToString("N2") + "]";
                LeyendaLinea = Sistema.Opciones.Leyenda_Linea_Diametro;
                ValorActual = ET.Diametro;
            }
            if (VariablesSP.REV_Tramos[indexTramoValor].Equals("Calidad"))
            {
                Etiqueta = "ID: " + Nombre + " [" + Calidad.ToString("N2") + "]";
                LeyendaLinea = Sistema.Opciones.Leyenda_Linea_Calidad;
                // The label and the colour both use the simulated Calidad argument.
                ValorActual = Calidad;
            }
            if (VariablesSP.REV_Tramos[indexTramoValor].Equals("Perdidas Unitarias."))
            {

                if (ET is Tuberia)
                {
                    Etiqueta = "ID: " + Nombre + " [" + Perdidas.ToString("N2") + "]";
                    LeyendaLinea = Sistema.Opciones.Leyenda_Linea_PerdidasInit;
                    ValorActual = Perdidas;
                }
                else if (ET is Bomba)
                {
                    Etiqueta = "ID: " + Nombre + " [" + Perdidas.ToString("N2") + "]";
                    LeyendaLinea = Sistema.Opciones.Leyenda_Linea_PerdidasInit;
                    ValorActual = Perdidas;
                }
                else
                    Etiqueta = "ID: " + Nombre + " [N/D]";
            }
            // Links that are not pipes get an "N/D" label and the value 0 for velocity, in the
            // same way that other links get N/D for flow and non-pipes get N/D for roughness
            // below.
            if (VariablesSP.REV_Tramos[indexTramoValor].Equals("Velocidad"))
            {
                if (ET is Tuberia)
                {
                    Etiqueta = "ID: " + Nombre + " [" + Velocidad.ToString("N2") + "]";
                    LeyendaLinea = Sistema.Opciones.Leyenda_Linea_Velocidad;
                    ValorActual = Velocidad;
                }
                else
                {
                    Etiqueta = "ID: " + Nombre + " [N/D]";
                    LeyendaLinea = Sistema.Opciones.Leyenda_Linea_Velocidad;
                    ValorActual = 0;
                }
            }
            // Flow is shown with three decimals; pipes and pumps use the simulated value, and
            // other links show N/D.
            if (VariablesSP.REV_Tramos[indexTramoValor].Equals("Caudal"))
            {
                if (ET is Tuberia)
                {
                    Etiqueta = "ID: " + Nombre + " [" + Caudal.ToString("N3") + "]";
                    LeyendaLinea = Sistema.Opciones.Leyenda_Linea_Caudal;
                    ValorActual = Caudal;
                }
                else if (ET is Bomba)
                {

                    Etiqueta = "ID: " + Nombre + " [" + Caudal.ToString("N3") + "]";
                    LeyendaLinea = Sistema.Opciones.Leyenda_Linea_Caudal;
                    ValorActual = Caudal;
                }
                else
                {
                    Etiqueta = "ID: " + Nombre + " [N/D]";
                    LeyendaLinea = Sistema.Opciones.Leyenda_Linea_Caudal;
                    ValorActual = 0;
                }
            }

            if (VariablesSP.REV_Tramos[indexTramoValor].Equals("Rugosidad"))
            {

                if (ET is Tuberia)
                {
                    // Roughness is shown with five decimals, and only Tuberia elements carry it.
                    Etiqueta = "ID: " + Nombre + " [" + (ET as Tuberia).Rugosidad.ToString("N5") + "]";
                    LeyendaLinea = Sistema.Opciones.Leyenda_Linea_Rugosidad;
                    ValorActual = (ET as Tuberia).Rugosidad;
                }
                else
                {
                    Etiqueta = "ID: " + Nombre + " [N/D]";
                    LeyendaLinea = Sistema.Opciones.Leyenda_Linea_Rugosidad;
                    ValorActual = 0;
                }
            }
            Autodesk.AutoCAD.Colors.Color Color = getColor(LeyendaLinea, ValorActual);
            new DibujosSP().ActualizarColorElementoT(ET, Color, Etiqueta, "-", Sistema, Transaction);
        }

        /// <summary>
        /// Copies red, green and blue only, so the result is fully opaque whatever the source
        /// alpha.
        /// </summary>
        public System.Drawing.Color getDrwColor(System.Windows.Media.Color Color)
        {
            return System.Drawing.Color.FromArgb(Color.R, Color.G, Color.B);
        }
        /// <summary>
        /// Copies red, green and blue only, so the result is fully opaque whatever the source
        /// alpha.
        /// </summary>
        public System.Windows.Media.Color getWMColor(System.Drawing.Color Color)
        {
            return System.Windows.Media.Color.FromRgb(Color.R, Color.G, Color.B);
        }
        /// <summary>
        /// Shows a node legend in the panel: the five colour swatches from top to bottom, the four
        /// thresholds between them and the unit. The legend passed in must be non-null.
        /// </summary>
        public void CargarANodo(Leyenda LeyendaNodo)
        {
            this.PictureBoxNodos_C1.BackColor = this.getDrwColor(LeyendaNodo.Color1);
            this.PictureBoxNodos_C2.BackColor = this.getDrwColor(LeyendaNodo.Color2);
            this.PictureBoxNodos_C3.BackColor = this.getDrwColor(LeyendaNodo.Color3);
            this.PictureBoxNodos_C4.BackColor = this.getDrwColor(LeyendaNodo.Color4);
            this.PictureBoxNodos_C5.BackColor = this.getDrwColor(LeyendaNodo.Color5);

            this.LabelNodos_E1.Text = LeyendaNodo.Valor1.ToString();
            this.LabelNodos_E2.Text = LeyendaNodo.Valor2.ToString();
            this.LabelNodos_E3.Text = LeyendaNodo.Valor3.ToString();
            this.LabelNodos_E4.Text = LeyendaNodo.Valor4.ToString();
            this.LabelNodos_Unidades.Text = LeyendaNodo.Unidad;
        }
        /// <summary>
        /// Same as CargarANodo, but fills the pipe panel's swatches, thresholds and unit.
        /// </summary>
        public void CargarATuberias(Leyenda Leyenda)
        {
            this.PictureBoxLineas_C1.BackColor = this.getDrwColor(Leyenda.Color1);
            this.PictureBoxLineas_C2.BackColor = this.getDrwColor(Leyenda.Color2);
            this.PictureBoxLineas_C3.BackColor = this.getDrwColor(Leyenda.Color3);
            this.PictureBoxLineas_C4.BackColor = this.getDrwColor(Leyenda.Color4);
            this.PictureBoxLineas_C5.BackColor = this.getDrwColor(Leyenda.Color5);

            this.LabelLineas_E1.Text = Leyenda.Valor1.ToString();
            this.LabelLineas_E2.Text = Leyenda.Valor2.ToString();
            this.LabelLineas_E3.Text = Leyenda.Valor3.ToString();
            this.LabelLineas_E4.Text = Leyenda.Valor4.ToString();
            this.LabelLineas_Unidad.Text = Leyenda.Unidad;
        }

        public void CargarAOpciones()
        {
        }
        /// <summary>
        /// Moves both time controls to index and redraws. Handlers are detached first so that
        /// setting SelectedIndex does not raise ComboBoxTiempo_SelectedIndexChanged and run Pintar
        /// a second time. index must lie within both the scroll bar range and the combo range,
        /// which CargarComboBox keeps equal.
        /// </summary>
        public void ActualizarHora(int index)
        {

            this.DesactivarEventos();
            this.ToolStripStatusLabelEsatdo.Text = "Actualizando el dibujo...";
            this.ScrollBarTiempo.Value = index;
            this.ComboBoxTiempo.SelectedIndex = index;
            this.Pintar(this.ComboBoxTiempo.SelectedIndex, this.ComboBoxNodos.SelectedIndex,
                this.ComboBoxLineas.SelectedIndex);

            // Pintar has already reattached the handlers in its finally block; this call leaves
            // the same single subscriptions.
            this.ActivarEventos();
            this.ToolStripStatusLabelEsatdo.Text = "Listo";
        }

        /// <summary>
        /// Writes an edited legend back into the Opciones slot for the selected node option, so
        /// later redraws and the panel use it. The index is looked up in the same option list the
        /// combo was filled from, and a name with no slot changes nothing.
        /// </summary>
        public void ActualizarOpcionesC(int indexNodoValor, Leyenda Leyenda)
        {
            // Progress marker included in the error message, showing how far the method got before
            // an exception, such as one from an index outside the list.
            string Index = "0";
            try
            {
                Index = "1";
                if (VariablesSP.REV_Nodos[indexNodoValor].Equals("Cota"))
                    Sistema.Opciones.Leyenda_Nodo_Cota = Leyenda;
                Index = "2";
                if (VariablesSP.REV_Nodos[indexNodoValor].Equals("Demanda"))
                    Sistema.Opciones.Leyenda_Nodo_Demanda = Leyenda;
                Index = "3";
                if (VariablesSP.REV_Nodos[indexNodoValor].Equals("Demanda Base"))
                    Sistema.Opciones.Leyenda_Nodo_DemandaBase = Leyenda;
                Index = "4";
                if (VariablesSP.REV_Nodos[indexNodoValor].Equals("Calidad"))
                    Sistema.Opciones.Leyenda_Nodo_Calidad = Leyenda;
                Index = "5";
                if (VariablesSP.REV_Nodos[indexNodoValor].Equals("Calidad Inicial"))
                    Sistema.Opciones.Leyenda_Nodo_CalidadInicial = Leyenda;
                Index = "6";
                if (VariablesSP.REV_Nodos[indexNodoValor].Equals("Altura"))
                    Sistema.Opciones.Leyenda_Nodo_Altura = Leyenda;
                Index = "7";
                if (VariablesSP.REV_Nodos[indexNodoValor].Equals("Presión"))
                    Sistema.Opciones.Leyenda_Nodo_Presion = Leyenda;
                Index = "8 " + (Sistema.Opciones == null);
            }
            catch (Exception e)
            {
                GALDANEXCommon.MSG.MsgError("Codigo[" + Index + "]: " + (Leyenda == null), e.HelpLink + "\n" + e.HResult.ToString() + "\n" + e.Message + "\n" + e.Source + "\n" + e.StackTrace);
            }
        }
        /// <summary>
        /// Link counterpart of ActualizarOpcionesC. Only the seven names checked here have a slot,
        /// so an edited legend for any other option name is not stored in Opciones.
        /// </summary>
        public void ActualizarOpcionesT(int indexTramoValor, Leyenda Leyenda)
        {
            string Index = "0";
            try
            {
                Index = "1";
                if (VariablesSP.REV_Tramos[indexTramoValor].Equals("Longitud"))
                    Sistema.Opciones.Leyenda_Linea_Longitud = Leyenda;
                Index = "2";
                if (VariablesSP.REV_Tramos[indexTramoValor].Equals("Diametro"))
                    Sistema.Opciones.Leyenda_Linea_Diametro = Leyenda;
                Index = "3";
                if (VariablesSP.REV_Tramos[indexTramoValor].Equals("Calidad"))
                    Sistema.Opciones.Leyenda_Linea_Calidad = Leyenda;
                Index = "4";
                if (VariablesSP.REV_Tramos[indexTramoValor].Equals("Perdidas Unitarias."))
                    Sistema.Opciones.Leyenda_Linea_PerdidasInit = Leyenda;
                Index = "5";
                if (VariablesSP.REV_Tramos[indexTramoValor].Equals("Velocidad"))
                    Sistema.Opciones.Leyenda_Linea_Velocidad = Leyenda;
                Index = "6";
                if (VariablesSP.REV_Tramos[indexTramoValor].Equals("Caudal"))
                    Sistema.Opciones.Leyenda_Linea_Caudal = Leyenda;
                Index = "7";
                if (VariablesSP.REV_Tramos[indexTramoValor].Equals("Rugosidad"))
                    Sistema.Opciones.Leyenda_Linea_Rugosidad = Leyenda;
                Index = "8 " + (Sistema.Opciones == null);
            }
            catch (Exception e)
            {
                GALDANEXCommon.MSG.MsgError("Codigo[" + Index + "]: " + (Leyenda == null), e.HelpLink + "\n" + e.HResult.ToString() + "\n" + e.Message + "\n" + e.Source + "\n" + e.StackTrace);
            }
        }

        private void FormularioParaLaRevisionDeRed_Load(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Redraws at the scroll bar position, which also serves as an index into Horas.
        /// </summary>
        private void ScrollBarTiempo_Scroll(object sender, ScrollEventArgs e)
        {
            this.ActualizarHora(ScrollBarTiempo.Value);
        }

        private void ButtonRebobinar_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Closes with Cancel, so a caller of ShowDialog can tell this apart from the Abort result
        /// set when the time options were invalid.
        /// </summary>
        private void ButtonCerrar_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void ButtonStop_Click(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Steps back one report time, wrapping from the first to the last: with 25 entries, index
        /// 0 becomes 24.
        /// </summary>
        private void ButtonAnterior_Click(object sender, EventArgs e)
        {
            this.ToolStripStatusLabelEsatdo.Text = "Actualizando en dibujo...";
            int Index = this.ComboBoxTiempo.SelectedIndex == 0 ? this.ComboBoxTiempo.Items.Count - 1 : this.ComboBoxTiempo.SelectedIndex - 1;
            // Handlers are off while the index is set, so the change does not redraw on its own;
            // Pintar is then called once directly.
            DesactivarEventos();
            this.ComboBoxTiempo.SelectedIndex = Index;
            ActivarEventos();
            this.Pintar(this.ComboBoxTiempo.SelectedIndex, this.ComboBoxNodos.SelectedIndex, this.ComboBoxLineas.SelectedIndex);
            this.ToolStripStatusLabelEsatdo.Text = "Listo";
        }
        /// <summary>
        /// Steps forward one report time, wrapping from the last to the first: with 25 entries,
        /// index 24 becomes 0.
        /// </summary>
        private void ButtonSiguiente_Click(object sender, EventArgs e)
        {
            this.ToolStripStatusLabelEsatdo.Text = "Actualizando en dibujo...";
            int Index = this.ComboBoxTiempo.SelectedIndex == this.ComboBoxTiempo.Items.Count - 1 ? 0 : this.ComboBoxTiempo.SelectedIndex + 1;
            DesactivarEventos();
            this.ComboBoxTiempo.SelectedIndex = Index;
            ActivarEventos();
            this.Pintar(this.ComboBoxTiempo.SelectedIndex, this.ComboBoxNodos.SelectedIndex, this.ComboBoxLineas.SelectedIndex);
            this.ToolStripStatusLabelEsatdo.Text = "Listo";
        }
        /// <summary>
        /// Shows the legend for the chosen node option in the panel, then redraws. Names are
        /// compared exactly, and an option with no matching name leaves the panel as it was.
        /// </summary>
        private void ComboBoxNodos_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.ToolStripStatusLabelEsatdo.Text = "Actualizando en dibujo...";
            if (this.ComboBoxNodos.SelectedItem.ToString().Equals("Altura"))
                CargarANodo(Sistema.Opciones.Leyenda_Nodo_Altura);
            if (this.ComboBoxNodos.SelectedItem.ToString().Equals("Calidad"))
                CargarANodo(Sistema.Opciones.Leyenda_Nodo_Calidad);
            if (this.ComboBoxNodos.SelectedItem.ToString().Equals("Calidad Inicial"))
                CargarANodo(Sistema.Opciones.Leyenda_Nodo_CalidadInicial);
            if (this.ComboBoxNodos.SelectedItem.ToString().Equals("Cota"))
                CargarANodo(Sistema.Opciones.Leyenda_Nodo_Cota);
            if (this.ComboBoxNodos.SelectedItem.ToString().Equals("Demanda"))
                CargarANodo(Sistema.Opciones.Leyenda_Nodo_Demanda);
            if (this.ComboBoxNodos.SelectedItem.ToString().Equals("Demanda Base"))
                CargarANodo(Sistema.Opciones.Leyenda_Nodo_DemandaBase);
            if (this.ComboBoxNodos.SelectedItem.ToString().Equals("Presión"))
                CargarANodo(Sistema.Opciones.Leyenda_Nodo_Presion);
            this.Pintar(this.ComboBoxTiempo.SelectedIndex, this.ComboBoxNodos.SelectedIndex,
                this.ComboBoxLineas.SelectedIndex);
            this.ToolStripStatusLabelEsatdo.Text = "Listo";
        }
        /// <summary>
        /// Same pattern for links; the panel is updated only when the selected text equals one of
        /// the names checked here.
        /// </summary>
        private void ComboBoxLineas_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.ToolStripStatusLabelEsatdo.Text = "Actualizando en dibujo...";
            if (this.ComboBoxLineas.SelectedItem.ToString().Equals("Calidad"))
                CargarATuberias(Sistema.Opciones.Leyenda_Linea_Calidad);
            if (this.ComboBoxLineas.SelectedItem.ToString().Equals("Caudal"))
                CargarATuberias(Sistema.Opciones.Leyenda_Linea_Caudal);
            if (this.ComboBoxLineas.SelectedItem.ToString().Equals("Coeficiente de Flujo"))
                CargarATuberias(Sistema.Opciones.Leyenda_Linea_CoeficienteDeFlujo);
            if (this.ComboBoxLineas.SelectedItem.ToString().Equals("Coeficiente De Pared"))
                CargarATuberias(Sistema.Opciones.Leyenda_Linea_CoeficienteDePared);
            if (this.ComboBoxLineas.SelectedItem.ToString().Equals("Diametro"))
                CargarATuberias(Sistema.Opciones.Leyenda_Linea_Diametro);
            if (this.ComboBoxLineas.SelectedItem.ToString().Equals("Factor Frión"))
                CargarATuberias(Sistema.Opciones.Leyenda_Linea_FactorFriccion);
            if (this.ComboBoxLineas.SelectedItem.ToString().Equals("Longitud"))
                CargarATuberias(Sistema.Opciones.Leyenda_Linea_Longitud);
            if (this.ComboBoxLineas.SelectedItem.ToString().Equals("Perdidas Unitarias."))
                CargarATuberias(Sistema.Opciones.Leyenda_Linea_PerdidasInit);
            if (this.ComboBoxLineas.SelectedItem.ToString().Equals("Rugosidad"))
                CargarATuberias(Sistema.Opciones.Leyenda_Linea_Rugosidad);
            if (this.ComboBoxLineas.SelectedItem.ToString().Equals("Velocidad"))
                CargarATuberias(Sistema.Opciones.Leyenda_Linea_Velocidad);
            if (this.ComboBoxLineas.SelectedItem.ToString().Equals("Velocidad de Reación"))
                CargarATuberias(Sistema.Opciones.Leyenda_Linea_VelocidadDeReaccion);
            this.Pintar(this.ComboBoxTiempo.SelectedIndex, this.ComboBoxNodos.SelectedIndex,
                this.ComboBoxLineas.SelectedIndex);
            this.ToolStripStatusLabelEsatdo.Text = "Listo";
        }
        /// <summary>
        /// Redraws at the newly chosen time with the current node and link options.
        /// </summary>
        private void ComboBoxTiempo_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.ToolStripStatusLabelEsatdo.Text = "Actualizando en dibujo...";
            this.Pintar(this.ComboBoxTiempo.SelectedIndex, this.ComboBoxNodos.SelectedIndex,
                this.ComboBoxLineas.SelectedIndex);
            this.ToolStripStatusLabelEsatdo.Text = "Listo";
        }

        /// <summary>
        /// Opens the legend editor on the legend last used for links. It does nothing before a
        /// redraw has set LeyendaLinea, or while the first option is selected.
        /// </summary>
        private void ButtonEditarLineas_Click(object sender, EventArgs e)
        {
            if (LeyendaLinea == null) return;
            if (this.ComboBoxLineas.SelectedIndex == 0) return;

            this.ToolStripStatusLabelEsatdo.Text = "Editando...";
            FormularioParaLaConfiguraciónDeLeyenda X = new FormularioParaLaConfiguraciónDeLeyenda(LeyendaLinea);

            // On OK, the edited legend is stored in the field and in Opciones, shown in the panel,
            // and used for a full redraw; on cancel, only the status text changes.
            if (X.ShowDialog() == DialogResult.OK)
            {
                this.LeyendaLinea = X.Leyenda;
                ActualizarOpcionesT(this.ComboBoxLineas.SelectedIndex, this.LeyendaLinea);
                this.ToolStripStatusLabelEsatdo.Text = "Cargando...";
                CargarATuberias(LeyendaLinea);
                this.ToolStripStatusLabelEsatdo.Text = "Actualizando en Red";
                this.ToolStripStatusLabelEsatdo.Text = "Actualizando en dibujo...";
                this.Pintar(this.ComboBoxTiempo.SelectedIndex, this.ComboBoxNodos.SelectedIndex,
                    this.ComboBoxLineas.SelectedIndex);
            }
            else
            {
                this.ToolStripStatusLabelEsatdo.Text = "Cancelado";
            }
        }

        /// <summary>
        /// Node counterpart of ButtonEditarLineas_Click; the editor's NombreGrupo is called with
        /// "Nodos" before the dialog is shown.
        /// </summary>
        private void ButtonEditarNodos_Click(object sender, EventArgs e)
        {
            if (LeyendaNodo == null) return;
            if (this.ComboBoxNodos.SelectedIndex == 0) return;


            this.ToolStripStatusLabelEsatdo.Text = "Editando...";
            FormularioParaLaConfiguraciónDeLeyenda X = new FormularioParaLaConfiguraciónDeLeyenda(LeyendaNodo);
            X.NombreGrupo("Nodos");
            if (X.ShowDialog() == DialogResult.OK)
            {

                this.LeyendaNodo = X.Leyenda;
                ActualizarOpcionesC(this.ComboBoxNodos.SelectedIndex, this.LeyendaNodo);
                this.ToolStripStatusLabelEsatdo.Text = "Cargando...";
                CargarANodo(LeyendaNodo);
                this.ToolStripStatusLabelEsatdo.Text = "Actualizando en Red";
                this.ToolStripStatusLabelEsatdo.Text = "Actualizando en dibujo...";
                this.Pintar(this.ComboBoxTiempo.SelectedIndex, this.ComboBoxNodos.SelectedIndex,
                    this.ComboBoxLineas.SelectedIndex);
            }
            else
            {
                this.ToolStripStatusLabelEsatdo.Text = "Cancelado";
            }
        }

        /// <summary>
        /// Sets both option combos back to the first entry with handlers attached. Each combo whose
        /// index actually changes raises SelectedIndexChanged and redraws, while a combo already at
        /// 0 raises nothing.
        /// </summary>
        private void ButtonRestaurar_Click(object sender, EventArgs e)
        {
            this.ComboBoxNodos.SelectedIndex = 0;
            this.ComboBoxLineas.SelectedIndex = 0;
        }
    }
}
