/*
 * Builds the station selection of a rain gauge cloud. The checked states pick the catalogue
 * stations, and the location, radius and suspended-station filters narrow them further. Every
 * filter change reruns Buscar, which rebuilds the station list and decides which stations stay
 * checked. The caller reads the chosen stations and map settings through the internal properties
 * after an OK result. When an existing cloud is passed in, its stored settings and station keys
 * seed the controls and the first search.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using BraroMex;
using GMap.NET;

namespace ZenviTo
{
    /// <summary>
    /// Chooses the rain gauge stations of a cloud from the catalogue: by state, within a radius
    /// around the project location (or all of them) and with or without the suspended ones. The
    /// stations found are listed checked; the checked ones are the cloud's stations.
    /// </summary>
    internal class FormularioParaNubeDeEstaciones : Form
    {
        // .: Constructor :.
        internal FormularioParaNubeDeEstaciones(Documento Documento, NubeDeEstaciones NubeDeEstaciones)
        {
            this.Documento = Documento;
            InitializeComponent();
            // A null cloud means a new one, which keeps the defaults from InitializeComponent.
            if (NubeDeEstaciones != null)
            {
                // Modificar: the controls start from the stored settings and stations.
                Text = "Nube de Estaciones [" + NubeDeEstaciones.Sufijo + "]";
                // States are restored by position, so EstadosSeleccionados must keep the order of
                // Hidrologia.Estados; extra entries on either side are ignored.
                for (int i = 0; i < NubeDeEstaciones.EstadosSeleccionados.Count && i < CheckedListBoxEstados.Items.Count; i++) CheckedListBoxEstados.SetItemChecked(i, NubeDeEstaciones.EstadosSeleccionados[i]);
                NumericUpDownLatitud.Value = Convert.ToDecimal(NubeDeEstaciones.Ubicacion.Lat);
                NumericUpDownLongitud.Value = Convert.ToDecimal(NubeDeEstaciones.Ubicacion.Lng);
                // Clamped because a NumericUpDown throws when Value falls outside Minimum and
                // Maximum.
                NumericUpDownRadio.Value = Math.Max(NumericUpDownRadio.Minimum, Math.Min(NumericUpDownRadio.Maximum, NubeDeEstaciones.Radio));
                NumericUpDownZoom.Value = Math.Max(NumericUpDownZoom.Minimum, Math.Min(NumericUpDownZoom.Maximum, NubeDeEstaciones.Zoom));
                if (!string.IsNullOrEmpty(NubeDeEstaciones.Proveedor)) ComboBoxProveedor.Text = NubeDeEstaciones.Proveedor;
                if (!string.IsNullOrEmpty(NubeDeEstaciones.Tipo)) ComboBoxTipo.Text = NubeDeEstaciones.Tipo;
                CheckBoxFijarProyecto.Checked = NubeDeEstaciones.FijarProyecto;
                CheckBoxMostrarTodasLasEstaciones.Checked = NubeDeEstaciones.MostrarTodasLasEstaciones;
                CheckBoxMostrarLasEstacionesSuspendidas.Checked = NubeDeEstaciones.MostrarLasEstacionesSuspendidas;
                // Used only by the first Buscar, so the cloud's saved stations start checked and
                // any others start unchecked.
                ClavesSeleccionadas = new HashSet<int>(NubeDeEstaciones.Estaciones.Values.Select(E => E.Clave));
            }
            Buscar();
        }

        // .: Atributos :.
        private Documento Documento;
        private HashSet<int> ClavesSeleccionadas;
        private CheckedListBox CheckedListBoxEstados, CheckedListBoxEstaciones;
        private NumericUpDown NumericUpDownLatitud, NumericUpDownLongitud, NumericUpDownRadio, NumericUpDownZoom;
        private ComboBox ComboBoxProveedor, ComboBoxTipo;
        private CheckBox CheckBoxFijarProyecto, CheckBoxMostrarTodasLasEstaciones, CheckBoxMostrarLasEstacionesSuspendidas;
        /// <summary>
        /// Guards Buscar against reentry while the list is being rebuilt.
        /// </summary>
        private bool Buscando;

        // .: Propiedades :.
        internal List<Hidrologia.Estacion> Estaciones => CheckedListBoxEstaciones.CheckedItems.Cast<Hidrologia.Estacion>().ToList();
        /// <summary>
        /// One flag per state, in list order, checked or not.
        /// </summary>
        internal List<bool> EstadosSeleccionados => Enumerable.Range(0, CheckedListBoxEstados.Items.Count).Select(i => CheckedListBoxEstados.GetItemChecked(i)).ToList();
        internal bool FijarProyecto => CheckBoxFijarProyecto.Checked;
        internal PointLatLng Ubicacion => new PointLatLng(Convert.ToDouble(NumericUpDownLatitud.Value), Convert.ToDouble(NumericUpDownLongitud.Value));
        internal int Zoom => Convert.ToInt32(NumericUpDownZoom.Value);
        internal string Proveedor => ComboBoxProveedor.Text;
        internal string Tipo => ComboBoxTipo.Text;
        internal int Radio => Convert.ToInt32(NumericUpDownRadio.Value);
        internal bool MostrarTodasLasEstaciones => CheckBoxMostrarTodasLasEstaciones.Checked;
        internal bool MostrarLasEstacionesSuspendidas => CheckBoxMostrarLasEstacionesSuspendidas.Checked;

        /// <summary>
        /// Great-circle distance in kilometres between two points given in degrees.
        /// </summary>
        private static double DistanciaEnKilometros(double Latitud1, double Longitud1, double Latitud2, double Longitud2)
        {
            // Haversine formula on a sphere of radius 6371 km. For example, one degree of latitude
            // apart gives 6371 · π/180 ≈ 111.19 km.
            double R = Math.PI / 180.0;
            double dLat = (Latitud2 - Latitud1) * R, dLon = (Longitud2 - Longitud1) * R;
            double a = Math.Sin(dLat / 2) * Math.Sin(dLat / 2) + Math.Cos(Latitud1 * R) * Math.Cos(Latitud2 * R) * Math.Sin(dLon / 2) * Math.Sin(dLon / 2);
            return 6371.0 * 2 * Math.Atan2(Math.Sqrt(a), Math.Sqrt(1 - a));
        }
        /// <summary>
        /// Lists the catalogue stations of the checked states that pass the filters. A station
        /// stays checked if it was checked before (or belongs to the cloud being modified);
        /// a newly found one starts checked.
        /// </summary>
        private void Buscar()
        {
            if (Buscando) return;
            Buscando = true;
            // Captured and then cleared, so the cloud's saved keys apply to one search only.
            var Inicial = ClavesSeleccionadas;
            // Keys that were checked or listed before, used to keep the user's unchecks across
            // searches.
            var Antes = new HashSet<int>(CheckedListBoxEstaciones.CheckedItems.Cast<Hidrologia.Estacion>().Select(E => E.Clave));
            var Conocidas = new HashSet<int>(CheckedListBoxEstaciones.Items.Cast<Hidrologia.Estacion>().Select(E => E.Clave));
            ClavesSeleccionadas = null;
            var Estados = CheckedListBoxEstados.CheckedItems.Cast<Hidrologia.Estado>().ToList();
            double Latitud = Convert.ToDouble(NumericUpDownLatitud.Value), Longitud = Convert.ToDouble(NumericUpDownLongitud.Value);
            // A station passes only if its state is checked, if it is operating or suspended ones
            // are shown, and if it lies within Radio km of the location or all stations are shown.
            var Encontradas = Hidrologia.Estaciones.Values
                .Where(E => Estados.Contains(E.Municipio.Estado))
                .Where(E => MostrarLasEstacionesSuspendidas || E.Operando)
                .Where(E => MostrarTodasLasEstaciones || DistanciaEnKilometros(Latitud, Longitud, E.Latitud, E.Longitud) <= Radio)
                .OrderBy(E => E.Nombre).ToList();
            CheckedListBoxEstaciones.BeginUpdate();
            CheckedListBoxEstaciones.Items.Clear();
            // Example: a station that was listed and unchecked stays unchecked. One that was not
            // listed before, for instance because the radius was widened, starts checked.
            foreach (var Estacion in Encontradas) CheckedListBoxEstaciones.Items.Add(Estacion, Inicial != null ? Inicial.Contains(Estacion.Clave) : Antes.Contains(Estacion.Clave) || !Conocidas.Contains(Estacion.Clave));
            CheckedListBoxEstaciones.EndUpdate();
            Buscando = false;
        }
        /// <summary>
        /// Any filter change runs the search through the same deferral as the state list.
        /// </summary>
        private void FiltroCambiado(object Object, EventArgs EventArgs) => BeginInvokeSiHayHandle(Buscar);
        private void BeginInvokeSiHayHandle(Action Accion)
        {
            // ItemCheck fires before the check changes, so the search runs after it.
            if (IsHandleCreated) BeginInvoke(Accion); else Accion();
        }
        /// <summary>
        /// At least one checked station is required before the dialog can close with OK.
        /// </summary>
        private void ButtonAceptarClick(object Object, EventArgs EventArgs)
        {
            if (CheckedListBoxEstaciones.CheckedItems.Count < 1)
            {
                MyMessageBox.Show("Nube de Estaciones", "Debe seleccionar al menos una estación.", MyMessageBoxIcon.Warning);
                return;
            }
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Latitude, longitude, radius, zoom and map options get fixed defaults here, and the
        /// constructor overwrites them when a cloud is modified.
        /// </summary>
        private void InitializeComponent()
        {
            var T = Disposicion.Tabla(this, 520, 720);
            T.SuspendLayout();
            CheckedListBoxEstados = Disposicion.Fila(T, "Estados", new CheckedListBox { CheckOnClick = true, Height = 140 });
            foreach (var Estado in Hidrologia.Estados) CheckedListBoxEstados.Items.Add(Estado);
            CheckedListBoxEstados.FormattingEnabled = true;
            CheckedListBoxEstados.Format += (S, E) => E.Value = (E.ListItem as Hidrologia.Estado)?.Nombre;
            NumericUpDownLatitud = Disposicion.Fila(T, "Latitud del proyecto (°)", Disposicion.Numero(19.4326M, -90M, 90M, 4));
            NumericUpDownLongitud = Disposicion.Fila(T, "Longitud del proyecto (°)", Disposicion.Numero(-99.1332M, -180M, 180M, 4));
            NumericUpDownRadio = Disposicion.Fila(T, "Radio de búsqueda (km)", Disposicion.Numero(5M, 1M, 5000M, 0));
            NumericUpDownZoom = Disposicion.Fila(T, "Zoom del mapa", Disposicion.Numero(10M, 1M, 20M, 0));
            ComboBoxProveedor = Disposicion.Fila(T, "Proveedor del mapa", new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList });
            ComboBoxProveedor.Items.AddRange(new object[] { "Google", "Bing", "OpenStreetMap" });
            ComboBoxProveedor.SelectedIndex = 0;
            ComboBoxTipo = Disposicion.Fila(T, "Tipo de mapa", new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList });
            ComboBoxTipo.Items.AddRange(new object[] { "Mapa", "Satélite", "Híbrido", "Terreno" });
            ComboBoxTipo.SelectedIndex = 0;
            CheckBoxFijarProyecto = Disposicion.Fila(T, null, new CheckBox { Text = "Fijar ubicación del proyecto" });
            CheckBoxMostrarTodasLasEstaciones = Disposicion.Fila(T, null, new CheckBox { Text = "Mostrar todas las estaciones de los estados" });
            CheckBoxMostrarLasEstacionesSuspendidas = Disposicion.Fila(T, null, new CheckBox { Text = "Mostrar las estaciones suspendidas", Checked = true });
            CheckedListBoxEstaciones = Disposicion.Fila(T, "Estaciones", new CheckedListBox { CheckOnClick = true, Height = 200, FormattingEnabled = true });
            // The user's own stations are added to the catalogue there, so the list is searched again.
            var ButtonMisEstaciones = Disposicion.Fila(T, null, new Button { Text = "Mis estaciones..." });
            ButtonMisEstaciones.Click += (S, E) => { if (new FormularioParaMisEstaciones(Documento).ShowDialog(this) == DialogResult.OK) Buscar(); };
            CheckedListBoxEstaciones.Format += (S, E) => E.Value = E.ListItem is Hidrologia.Estacion Estacion ? Estacion.Clave + " " + Estacion.Nombre + (Estacion.Operando ? "" : " (suspendida)") : "";
            CheckedListBoxEstados.ItemCheck += (S, E) => BeginInvokeSiHayHandle(Buscar);
            NumericUpDownLatitud.ValueChanged += FiltroCambiado;
            NumericUpDownLongitud.ValueChanged += FiltroCambiado;
            NumericUpDownRadio.ValueChanged += FiltroCambiado;
            CheckBoxMostrarTodasLasEstaciones.CheckedChanged += FiltroCambiado;
            CheckBoxMostrarLasEstacionesSuspendidas.CheckedChanged += FiltroCambiado;
            Disposicion.Botones(this, T, ButtonAceptarClick);
            Text = "Nube de Estaciones";
            T.ResumeLayout(false);
        }
    }
}
