/*
 * Collects one rain-gauge station's data (name, five-digit key, state, municipality, status, RH,
 * coordinates, altitude and dated precipitation records) and, once ButtonAceptarClick validates
 * and closes with OK, exposes it as a MiEstacion through Estacion. One constructor starts from a
 * fixed sample municipality and the other fills every control from an existing station. Both
 * attach the cascading combo handlers only after setting the first selections. The state,
 * municipality and RH lists cascade through those handlers, and the coordinate boxes, map clicks
 * and zoom keep a single marker redrawn through ActualizarMapa. The grid stores dates as
 * "dd/MM/yyyy" text and amounts as "F" text, which the properties, sorting, year boxes and JSON
 * export/import parse back.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using GMap.NET.MapProviders;
using GMap.NET.WindowsForms;
using GMap.NET.WindowsForms.Markers;

using GALDANEX;

using BraroMex;

namespace ZenviTo
{
    public partial class FormularioParaCrearEstacion : Form
    {
        /// <summary>
        /// These indices follow the designer's column order: Column1 holds the date, Column2 the
        /// precipitation and Column3 the delete button. Reordering the designer columns requires
        /// changing these constants too.
        /// </summary>
        private const int ColumnaFecha = 0;
        private const int ColumnaPrecipitacion = 1;
        private const int ColumnaEliminar = 2;
        /// <summary>
        /// Keys of stations the caller already has. The form only reads this list, and
        /// ButtonAceptarClick rejects any key found in it.
        /// </summary>
        internal List<int> ClavesUtilizadas;

        /// <summary>
        /// A new MiEstacion is built from the controls on every read, and each getter reads its
        /// control at that moment. Read it only after ButtonAceptarClick has passed its checks,
        /// because Clave and RH throw on empty input.
        /// </summary>
        internal FormularioParaMisEstaciones.MiEstacion Estacion
        {
            get { return new FormularioParaMisEstaciones.MiEstacion(Clave, Nombre, IndiceDeEstado, IndiceDeMunicipio, Operando, RH, Latitud, Longitud, Altitud, RegistrosPluviales); }
        }

        internal int Clave
        {
            // The KeyPress filter keeps this text numeric and the checks keep it at five
            // characters. Leading zeros are lost in the conversion, so "01234" becomes 1234.
            get { return Convert.ToInt32(TextBoxClave.Text); }
        }

        internal string Nombre
        {
            get { return TextBoxNombre.Text; }
        }

        internal int IndiceDeEstado
        {
            // Items were added in the order of Hidrologia.Estados, so this index also indexes that
            // list.
            get { return ComboBoxEstados.SelectedIndex; }
        }

        internal int IndiceDeMunicipio
        {
            // Municipalities were added in the order of the selected state's Municipios list, so
            // the index maps straight into it.
            get { return ComboBoxMunicipios.SelectedIndex; }
        }

        internal bool Operando
        {
            // Both constructors add "Operando" first and "Suspendida" second, so index 0 means
            // operating. Any other index, including -1, reads as false.
            get { return ComboBoxStatus.SelectedIndex == 0; }
        }

        internal string RH
        {
            // This throws when SelectedIndex is -1, which happens when the municipality has no
            // stations. ButtonAceptarClick and export reject that case before this is read.
            get { return ComboBoxRH.Items[ComboBoxRH.SelectedIndex].ToString(); }
        }

        internal double Latitud
        {
            // The designer limits this box to the range -85 to 85 with seven decimals. The getter
            // only widens the decimal to double.
            get { return Convert.ToDouble(NumericUpDownLatitud.Value); }
        }

        internal double Longitud
        {
            get { return Convert.ToDouble(NumericUpDownLongitud.Value); }
        }

        internal double Altitud
        {
            get { return Convert.ToDouble(NumericUpDownAltitud.Value); }
        }

        /// <summary>
        /// The list is rebuilt in the grid's current row order. After an addition or deletion that
        /// order is ascending by date, because both paths re-sort.
        /// </summary>
        internal List<Tuple<DateTime, double>> RegistrosPluviales
        {
            get
            {
                var Registros = new List<Tuple<DateTime, double>>();

                foreach (DataGridViewRow Registro in DataGridViewPrecipitaciones.Rows)
                {
                    // The date column holds text written as "dd/MM/yyyy", and it is parsed back
                    // with that same pattern.
                    var FechaRegistro = DateTime.ParseExact(Registro.Cells[ColumnaFecha].Value.ToString(), "dd/MM/yyyy", null);
                    // The "F" text is parsed with the current culture, the same culture that
                    // formatted it. For example, "12.50" gives 12.5.
                    var PrecipitacionRegistro = Convert.ToDouble(Registro.Cells[ColumnaPrecipitacion].Value);

                    Registros.Add(Tuple.Create(FechaRegistro, PrecipitacionRegistro));
                }

                return Registros;
            }
        }

        /// <summary>
        /// GMapaOnMapDrag sets this flag and GMapaMouseUp clears it. WinForms raises MouseClick
        /// before MouseUp, so the click that ends a drag still sees true and does not move the
        /// station.
        /// </summary>
        private bool Dragging = false;

        /// <summary>
        /// Constructor for a new station. The state, municipality and RH selections come from the
        /// sample municipality, and the coordinates keep the designer's initial values.
        /// </summary>
        internal FormularioParaCrearEstacion(List<int> ClavesUtilizadas)
        {
            InitializeComponent();
            this.ClavesUtilizadas = ClavesUtilizadas;

            // The sample municipality is used only to choose the starting selections, which are
            // then found by name with IndexOf.
            var EstacionEjemplo = Hidrologia.Estados[20].Municipios[63];

            foreach (BraroMex.Hidrologia.Estado Estado in Hidrologia.Estados)
            {
                ComboBoxEstados.Items.Add(Estado.Nombre);
            }

            ComboBoxEstados.SelectedIndex = ComboBoxEstados.Items.IndexOf(EstacionEjemplo.Estado.Nombre);
            // The handler is attached after the selection is made. If it were attached first, it
            // would fill the municipalities and the loop below would add them a second time.
            ComboBoxEstados.SelectedIndexChanged += ComboBoxEstadosSelectedIndexChanged;

            foreach (BraroMex.Hidrologia.Municipio Municipio in EstacionEjemplo.Estado.Municipios)
            {
                ComboBoxMunicipios.Items.Add(Municipio.Nombre);
            }

            ComboBoxMunicipios.SelectedIndex = ComboBoxMunicipios.Items.IndexOf(EstacionEjemplo.Nombre);
            ComboBoxMunicipios.SelectedIndexChanged += ComboBoxMunicipiosSelectedIndexChanged;

            // RH options are the distinct RH values of the municipality's stations, in order of
            // first appearance. For example, stations with RH A, B, A give the items A and B.
            foreach (BraroMex.Hidrologia.Estacion Estacion in EstacionEjemplo.Estaciones)
            {
                if (!ComboBoxRH.Items.Contains(Estacion.RH))
                    ComboBoxRH.Items.Add(Estacion.RH);
            }

            // A municipality without stations offers no RH, and then none is selected.
            ComboBoxRH.SelectedIndex = ComboBoxRH.Items.Count > 0 ? 0 : -1;

            ComboBoxStatus.Items.Add("Operando");
            ComboBoxStatus.Items.Add("Suspendida");
            ComboBoxStatus.SelectedIndex = 0;

            // The map handlers are attached after the designer values are in place, so the first
            // marker is drawn by the ActualizarMapa call at the end of the constructor.
            NumericUpDownLatitud.ValueChanged += NumericUpDownValueChanged;
            NumericUpDownLongitud.ValueChanged += NumericUpDownValueChanged;

            // Every cache flag of the map manager is switched off before the provider is chosen.
            GMapa.Manager.UseDirectionsCache = false;
            GMapa.Manager.UseGeocoderCache = false;
            GMapa.Manager.UseMemoryCache = false;
            GMapa.Manager.UsePlacemarkCache = false;
            GMapa.Manager.UseRouteCache = false;
            GMapa.Manager.UseUrlCache = false;
            GMapa.MapProvider = GMapProviders.GoogleMap;
            // This sets only where the view starts. The marker is placed from the latitude and
            // longitude boxes inside ActualizarMapa.
            GMapa.Position = new GMap.NET.PointLatLng(19.0361394, -98.2254072);
            // These zoom limits replace the designer's values, and the starting zoom of 10 lies
            // between them.
            GMapa.MinZoom = 5;
            GMapa.MaxZoom = 17;
            GMapa.Zoom = 10;
            GMapa.DragButton = MouseButtons.Left;
            GMapa.CanDragMap = true;
            GMapa.AutoScroll = true;
            GMapa.ShowCenter = false;
            ActualizarMapa();
        }

        /// <summary>
        /// Constructor for an existing station. Each combo's handler is attached only after its
        /// stored index is set, so the cascade cannot reset the municipality to 0 or clear the RH
        /// that is loaded next.
        /// </summary>
        internal FormularioParaCrearEstacion(List<int> ClavesUtilizadas, FormularioParaMisEstaciones.MiEstacion Estacion)
        {
            InitializeComponent();
            this.ClavesUtilizadas = ClavesUtilizadas;
            TextBoxNombre.Text = Estacion.Nombre;
            TextBoxClave.Text = Estacion.Clave.ToString();

            foreach (BraroMex.Hidrologia.Estado Estado in Hidrologia.Estados)
            {
                ComboBoxEstados.Items.Add(Estado.Nombre);
            }

            // The stored index is used directly, so it must still match the order of
            // Hidrologia.Estados.
            ComboBoxEstados.SelectedIndex = Estacion.IndiceDeEstado;
            ComboBoxEstados.SelectedIndexChanged += ComboBoxEstadosSelectedIndexChanged;

            var Municipios = Hidrologia.Estados[ComboBoxEstados.SelectedIndex].Municipios;

            foreach (BraroMex.Hidrologia.Municipio Municipio in Municipios)
            {
                ComboBoxMunicipios.Items.Add(Municipio.Nombre);
            }

            ComboBoxMunicipios.SelectedIndex = Estacion.IndiceDeMunicipio;
            ComboBoxMunicipios.SelectedIndexChanged += ComboBoxMunicipiosSelectedIndexChanged;

            ComboBoxStatus.Items.Add("Operando");
            ComboBoxStatus.Items.Add("Suspendida");
            ComboBoxStatus.SelectedIndex = Estacion.Operando ? 0 : 1;

            // The RH options are rebuilt from the stored municipality's stations. If the stored RH
            // is not among them, IndexOf gives -1, no RH is selected, and Aceptar asks for one.
            var Estaciones = Municipios[ComboBoxMunicipios.SelectedIndex].Estaciones.Select(E => E.RH).ToList();

            foreach (string Estacione in Estaciones)
            {
                if (!ComboBoxRH.Items.Contains(Estacione))
                    ComboBoxRH.Items.Add(Estacione);
            }

            ComboBoxRH.SelectedIndex = ComboBoxRH.Items.IndexOf(Estacion.RH);

            // Records are loaded into the same text forms the grid uses everywhere: a 3.5 mm
            // reading becomes "3.50", and its date becomes "dd/MM/yyyy" text.
            foreach (BraroMex.Hidrologia.RegistroPluvial Registro in Estacion.RegistrosPluviales)
            {
                DataGridViewPrecipitaciones.Rows.Add(
                    Registro.Fecha.ToString("dd/MM/yyyy"),
                    Registro.Precipitacion.ToString("F"),
                    "X"
                    );
            }

            // The dates are parsed before taking Min and Max because day-first text does not order
            // by year. The years of the earliest and latest dates fill the two read-only boxes.
            var Anios = DataGridViewPrecipitaciones.Rows.Cast<DataGridViewRow>().Select(X => DateTime.ParseExact(Convert.ToString(X.Cells[ColumnaFecha].Value), "dd/MM/yyyy", null));
            TextBoxAñoInicial.Text = Anios.Min().Year.ToString();
            TextBoxAñoFinal.Text = Anios.Max().Year.ToString();

            // These values are set before the ValueChanged handlers are attached, so the map is
            // not redrawn for each one. A value outside a box's Minimum and Maximum makes
            // NumericUpDown throw.
            NumericUpDownLatitud.Value = Convert.ToDecimal(Estacion.Latitud);
            NumericUpDownLongitud.Value = Convert.ToDecimal(Estacion.Longitud);
            NumericUpDownAltitud.Value = Convert.ToDecimal(Estacion.Altitud);
            NumericUpDownLatitud.ValueChanged += NumericUpDownValueChanged;
            NumericUpDownLongitud.ValueChanged += NumericUpDownValueChanged;
            GMapa.Manager.UseDirectionsCache = false;
            GMapa.Manager.UseGeocoderCache = false;
            GMapa.Manager.UseMemoryCache = false;
            GMapa.Manager.UsePlacemarkCache = false;
            GMapa.Manager.UseRouteCache = false;
            GMapa.Manager.UseUrlCache = false;
            GMapa.MapProvider = GMapProviders.GoogleMap;
            // Unlike the new-station constructor, the view starts centred on the stored station.
            GMapa.Position = new GMap.NET.PointLatLng(Estacion.Latitud, Estacion.Longitud);
            GMapa.MinZoom = 5;
            GMapa.MaxZoom = 17;
            GMapa.Zoom = 10;
            GMapa.DragButton = MouseButtons.Left;
            GMapa.CanDragMap = true;
            GMapa.AutoScroll = true;
            GMapa.ShowCenter = false;
            ActualizarMapa();
        }

        /// <summary>
        /// Draws one red marker at the coordinates in the latitude and longitude boxes. The view
        /// does not follow the marker: the map position is set to its own current value at the end.
        /// </summary>
        private void ActualizarMapa()
        {
            // Clearing the overlays first keeps a single marker. Without it, every call would
            // stack another overlay with another marker.
            GMapa.Overlays.Clear();
            double Latitud = Convert.ToDouble(NumericUpDownLatitud.Value);
            double Longitud = Convert.ToDouble(NumericUpDownLongitud.Value);

            var markersOverlay = new GMapOverlay("markers");
            var marker = new GMarkerGoogle(new GMap.NET.PointLatLng(Latitud, Longitud), GMarkerGoogleType.red_dot) { ToolTipText = "Estación" };
            markersOverlay.Markers.Add(marker);
            GMapa.Overlays.Add(markersOverlay);

            GMapa.Cursor = Cursors.Cross;

            GMapa.Position = new GMap.NET.PointLatLng(GMapa.Position.Lat, GMapa.Position.Lng);
        }

        /// <summary>
        /// Only digits and backspace (character 8) get through. Any other key is marked handled, so
        /// it is never inserted, and the designer's MaxLength of 5 caps the length.
        /// </summary>
        private void TextBoxClaveKeyPress(object Object, KeyPressEventArgs KeyPressEventArgs)
        {
            if (!Char.IsNumber(KeyPressEventArgs.KeyChar) && KeyPressEventArgs.KeyChar != 8/*BackSpace*/)
                KeyPressEventArgs.Handled = true;
        }

        /// <summary>
        /// Rebuilds the municipality list for the chosen state and selects the first one. Moving
        /// from no selection to index 0 raises ComboBoxMunicipiosSelectedIndexChanged, which
        /// rebuilds the RH options. The state needs at least one municipality.
        /// </summary>
        private void ComboBoxEstadosSelectedIndexChanged(object Object, EventArgs EventArgs)
        {
            ComboBoxMunicipios.Items.Clear();
            BraroMex.Hidrologia.Estado EstadoElegido = Hidrologia.Estados[ComboBoxEstados.SelectedIndex];
            foreach (BraroMex.Hidrologia.Municipio Municipio in EstadoElegido.Municipios)
            {
                ComboBoxMunicipios.Items.Add(Municipio.Nombre);
            }
            ComboBoxMunicipios.SelectedIndex = 0;
        }

        /// <summary>
        /// RH options are the distinct RH values of the selected municipality's stations. When it
        /// has no stations the list stays empty and the selection is -1.
        /// </summary>
        private void ComboBoxMunicipiosSelectedIndexChanged(object Object, EventArgs EventArgs)
        {
            ComboBoxRH.Items.Clear();

            foreach (var Estacion in Hidrologia.Estados[ComboBoxEstados.SelectedIndex].Municipios[ComboBoxMunicipios.SelectedIndex].Estaciones)
            {
                if (!ComboBoxRH.Items.Contains(Estacion.RH))
                    ComboBoxRH.Items.Add(Estacion.RH);
            }

            ComboBoxRH.SelectedIndex = ComboBoxRH.Items.Count > 0 ? 0 : -1;
        }

        /// <summary>
        /// Runs the same checks as Aceptar except the duplicate-key and zero-altitude checks, then
        /// writes JSON built by string concatenation. The row-count check matters below: the final
        /// trim assumes at least one record line exists.
        /// </summary>
        private void ButtonExportarEstacionClick(object Object, EventArgs EventArgs)
        {
            if (TextBoxNombre.Text.Length == 0)
            {
                MessageBox.Show("En necesario indicar un Nombre.", "Nombre", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                TextBoxNombre.Focus();
                return;
            }
            if (TextBoxClave.Text.Length == 0)
            {
                MessageBox.Show("En necesario indicar una Clave.", "Clave", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                TextBoxClave.Focus();
                return;
            }
            if (TextBoxClave.Text.Length != 5)
            {
                MessageBox.Show("En necesario indicar una Clave de 5 dígitos.", "Clave", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                TextBoxClave.Focus();
                return;
            }
            if (DataGridViewPrecipitaciones.Rows.Count == 0)
            {
                MessageBox.Show("En necesario ingresar por lo menos un Registro de Precipitación.", "Precipitaciones", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            if (ComboBoxRH.SelectedIndex < 0)
            {
                MessageBox.Show("En necesario indicar una RH.", "RH", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                ComboBoxRH.Focus();
                return;
            }

            var SaveFileDialog = new SaveFileDialog();
            SaveFileDialog.Filter = "JSON |*.json";
            SaveFileDialog.Title = "Exportar Estación";
            SaveFileDialog.ShowHelp = true;

            if (SaveFileDialog.ShowDialog(this) != DialogResult.OK)
                return;

            // Every value, numbers included, is written as a JSON string, and state and
            // municipality are written by name. Import maps the names back with FindIndex and
            // parses the numbers with TryParse under the same current culture used by ToString
            // here.
            string[] Lines = {
                    "[{",
                    "\"nombre\": \"" + Nombre + "\",",
                    "\"clave\": \"" + Clave.ToString() + "\",",
                    "\"estado\": \"" + Hidrologia.Estados[IndiceDeEstado].Nombre + "\",",
                    "\"municipio\": \"" + Hidrologia.Estados[IndiceDeEstado].Municipios[IndiceDeMunicipio].Nombre + "\",",
                    "\"estatus\": \"" + (Operando ? "Operando" : "Suspendida") + "\",",
                    "\"rh\": \"" + RH + "\",",
                    "\"latitud\": \"" + Latitud.ToString() + "\",",
                    "\"longitud\": \"" + Longitud.ToString() + "\",",
                    "\"altitud\": \"" + Altitud.ToString() + "\",",
                    "\"precipitaciones\":[",
                };

            // With two records the content ends in "},\n{...},\n". Removing the last two
            // characters drops the trailing ",\n", and the closing "\n]\n}]" completes the array
            // and the object.
            string Contenido = string.Join("\n", Lines) + "\n";

            foreach (DataGridViewRow Registro in DataGridViewPrecipitaciones.Rows)
                Contenido += "{\"fecha\": \"" + Registro.Cells[ColumnaFecha].Value?.ToString() + "\", \"precipitacion\": \"" + Registro.Cells[ColumnaPrecipitacion].Value?.ToString() + "\"},\n";
            Contenido = Contenido.Remove(Contenido.Length - 2);
            Contenido += "\n]\n";

            Contenido += "}]";
            File.WriteAllText(SaveFileDialog.FileName, Contenido);
        }

        /// <summary>
        /// Expects a JSON array whose first element is the station object with the same fields that
        /// export writes. Fields are checked in order, and the first one that is missing or
        /// unparsable shows a message and returns before any control is written.
        /// </summary>
        private void ButtonImportarEstacionClick(object Object, EventArgs EventArgs)
        {
            var OpenFileDialog = new OpenFileDialog();
            OpenFileDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal) ?? "";
            OpenFileDialog.Title = "Importar Estación";
            OpenFileDialog.CheckFileExists = true;
            OpenFileDialog.CheckPathExists = true;
            OpenFileDialog.Multiselect = false;
            OpenFileDialog.ShowHelp = true;
            OpenFileDialog.DefaultExt = "json";
            OpenFileDialog.Filter = "JSON |*.json";

            if (OpenFileDialog.ShowDialog(this) != DialogResult.OK)
                return;

            JsonObjectCollection Root;

            try
            {
                var DatosComoCadena = File.ReadAllText(OpenFileDialog.FileName);
                var Texto = new JsonTextParser().Parse(DatosComoCadena);
                var Coleccion = Texto as JsonCollection;
                // Any exception from reading the file, parsing it or taking element 0 ends in the
                // catch below, which shows a single format message.
                Root = Coleccion[0] as JsonObjectCollection; // root is array
            }
            catch
            {
                MessageBox.Show("El formato del documento JSON es incorrecto.");
                return;
            }

            string Nombre = string.Empty;
            // An indexer result of null is taken to mean the field is absent.
            if (Root["nombre"] != null)
                Nombre = Convert.ToString(Root["nombre"].GetValue());
            else
            {
                MessageBox.Show("El formato del documento es incorrecto, falta el campo \"nombre\".", "Importar Estación", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            string Clave = string.Empty;
            if (Root["clave"] != null)
                Clave = Convert.ToString(Root["clave"].GetValue());
            else
            {
                MessageBox.Show("El formato del documento es incorrecto, falta el campo \"clave\".", "Importar Estación", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            string Estado = string.Empty;
            if (Root["estado"] != null)
                Estado = Convert.ToString(Root["estado"].GetValue());
            else
            {
                MessageBox.Show("El formato del documento es incorrecto, falta el campo \"estado\".", "Importar Estación", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            string Municipio = string.Empty;
            if (Root["municipio"] != null)
                Municipio = Convert.ToString(Root["municipio"].GetValue());
            else
            {
                MessageBox.Show("El formato del documento es incorrecto, falta el campo \"municipio\".", "Importar Estación", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            string Estatus = string.Empty;
            if (Root["estatus"] != null)
                Estatus = Convert.ToString(Root["estatus"].GetValue());
            else
            {
                MessageBox.Show("El formato del documento es incorrecto, falta el campo \"estatus\".", "Importar Estación", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            string RH = string.Empty;
            if (Root["rh"] != null)
                RH = Convert.ToString(Root["rh"].GetValue());
            else
            {
                MessageBox.Show("El formato del documento es incorrecto, falta el campo \"rh\".", "Importar Estación", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            double Latitud = 19.0361394;
            if (Root["latitud"] != null)
            {
                // The text is parsed with the current culture, matching Latitud.ToString() in
                // export. A file exported under a culture with a different decimal separator can
                // fail here or parse to a different number.
                if (!double.TryParse(Convert.ToString(Root["latitud"].GetValue()), out Latitud))
                {
                    MessageBox.Show("El formato del campo \"latitud\" es incorrecto.", "Importar Estación", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }
            else
            {
                MessageBox.Show("El formato del documento es incorrecto, falta el campo \"latitud\".", "Importar Estación", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            double Longitud = -98.2254072;
            if (Root["longitud"] != null)
            {
                if (!double.TryParse(Convert.ToString(Root["longitud"].GetValue()), out Longitud))
                {
                    MessageBox.Show("El formato del campo \"longitud\" es incorrecto.", "Importar Estación", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }
            else
            {
                MessageBox.Show("El formato del documento es incorrecto, falta el campo \"longitud\".", "Importar Estación", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            double Altitud = 0;
            if (Root["altitud"] != null)
            {
                if (!double.TryParse(Convert.ToString(Root["altitud"].GetValue()), out Altitud))
                {
                    MessageBox.Show("El formato del campo \"altitud\" es incorrecto.", "Importar Estación", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }
            else
            {
                MessageBox.Show("El formato del documento es incorrecto, falta el campo \"altitud\".", "Importar Estación", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            var Precipitaciones = new List<Tuple<DateTime, double>>();
            if (Root["precipitaciones"] != null)
            {
                // Each element must be an object whose "fecha" matches "dd/MM/yyyy" exactly and
                // whose "precipitacion" parses as a double. The first bad element aborts the whole
                // import.
                var Arreglo = Root["precipitaciones"] as JsonCollection;
                foreach (JsonObjectCollection Dato in Arreglo)
                {
                    if (!DateTime.TryParseExact(Convert.ToString(Dato["fecha"].GetValue()), "dd/MM/yyyy", null, System.Globalization.DateTimeStyles.None, out DateTime Fecha))
                    {
                        MessageBox.Show("El formato del campo \"fecha\" en alguna de las precipitaciones es incorrecto.", "Importar Estación", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                    if (!double.TryParse(Convert.ToString(Dato["precipitacion"].GetValue()), out double Precipitacion))
                    {
                        MessageBox.Show("El formato del campo \"precipitacion\" en alguna de las precipitaciones es incorrecto.", "Importar Estación", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }

                    Precipitaciones.Add(Tuple.Create(Fecha, Precipitacion));
                }
            }
            else
            {
                MessageBox.Show("El formato del documento es incorrecto, falta el campo \"precipitaciones\".", "Importar Estación", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // Name and key are written before the state and municipality lookup below, which may
            // still return.
            TextBoxNombre.Text = Nombre;
            TextBoxClave.Text = Clave;
            // Names are matched ordinally, so a state or municipality that differs only in case or
            // accents is not found.
            var IndiceEstado = Hidrologia.Estados.FindIndex(E => E.Nombre.Equals(Estado, StringComparison.Ordinal));
            if (IndiceEstado < 0 || Hidrologia.Estados[IndiceEstado].Municipios.FindIndex(M => M.Nombre.Equals(Municipio, StringComparison.Ordinal)) < 0)
            {
                MessageBox.Show("El estado o el municipio del documento no existe.", "Importar Estación", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // Changing the index runs ComboBoxEstadosSelectedIndexChanged. The list is still
            // cleared and refilled here so it is correct when the index does not change.
            ComboBoxEstados.SelectedIndex = IndiceEstado;
            var Municipios = Hidrologia.Estados[ComboBoxEstados.SelectedIndex].Municipios;

            ComboBoxMunicipios.Items.Clear();
            foreach (BraroMex.Hidrologia.Municipio MunicipioTemp in Municipios)
            {
                ComboBoxMunicipios.Items.Add(MunicipioTemp.Nombre);
            }

            var IndiceMunicipio = Municipios.FindIndex(M => M.Nombre.Equals(Municipio, StringComparison.Ordinal));
            // The handler is detached while the index is set so the RH list is not rebuilt twice.
            // It is rebuilt right below.
            ComboBoxMunicipios.SelectedIndexChanged -= ComboBoxMunicipiosSelectedIndexChanged;
            ComboBoxMunicipios.SelectedIndex = IndiceMunicipio;
            ComboBoxMunicipios.SelectedIndexChanged += ComboBoxMunicipiosSelectedIndexChanged;

            var Estaciones = Municipios[ComboBoxMunicipios.SelectedIndex].Estaciones.Select(E => E.RH).ToList();

            ComboBoxRH.Items.Clear();
            foreach (string Estacion in Estaciones)
            {
                if (!ComboBoxRH.Items.Contains(Estacion))
                    ComboBoxRH.Items.Add(Estacion);
            }
            // An RH or status text that is not among the items gives -1 and leaves that combo
            // empty. Status text must be exactly "Operando" or "Suspendida".
            ComboBoxRH.SelectedIndex = ComboBoxRH.Items.IndexOf(RH);
            ComboBoxStatus.SelectedIndex = ComboBoxStatus.Items.IndexOf(Estatus);

            // Imported records are appended after any rows already in the grid, in file order.
            foreach (var Precipitacion in Precipitaciones)
            {
                DataGridViewPrecipitaciones.Rows.Add(
                    Precipitacion.Item1.ToString("dd/MM/yyyy"),
                    Precipitacion.Item2.ToString("F"),
                    "X"
                    );
            }

            var Anios = DataGridViewPrecipitaciones.Rows.Cast<DataGridViewRow>().Select(X => DateTime.ParseExact(Convert.ToString(X.Cells[ColumnaFecha].Value), "dd/MM/yyyy", null));
            TextBoxAñoInicial.Text = Anios.Min().Year.ToString();
            TextBoxAñoFinal.Text = Anios.Max().Year.ToString();

            // Each handler is detached around its assignment so the map is redrawn once, at the
            // end, instead of once per box.
            NumericUpDownLatitud.ValueChanged -= NumericUpDownValueChanged;
            NumericUpDownLatitud.Value = Convert.ToDecimal(Latitud);
            NumericUpDownLatitud.ValueChanged += NumericUpDownValueChanged;
            NumericUpDownLongitud.ValueChanged -= NumericUpDownValueChanged;
            NumericUpDownLongitud.Value = Convert.ToDecimal(Longitud);
            NumericUpDownLongitud.ValueChanged += NumericUpDownValueChanged;
            NumericUpDownAltitud.Value = Convert.ToDecimal(Altitud);
            ActualizarMapa();
        }

        /// <summary>
        /// Dates are compared as parsed dates because "dd/MM/yyyy" text orders by day first. Other
        /// columns are compared as doubles: as text "10.00" sorts before "9.00", but numerically 9
        /// comes first. Handled tells the grid to use SortResult.
        /// </summary>
        private void DataGridViewPrecipitacionesSortCompare(object Object, DataGridViewSortCompareEventArgs DataGridViewSortCompareEventArgs)
        {
            DataGridViewSortCompareEventArgs.SortResult = DataGridViewSortCompareEventArgs.Column.Index == ColumnaFecha
                ? DateTime.ParseExact(DataGridViewSortCompareEventArgs.CellValue1.ToString(), "dd/MM/yyyy", null).
                CompareTo(DateTime.ParseExact(DataGridViewSortCompareEventArgs.CellValue2.ToString(), "dd/MM/yyyy", null))
                : double.Parse(DataGridViewSortCompareEventArgs.CellValue1.ToString()).
                CompareTo(double.Parse(DataGridViewSortCompareEventArgs.CellValue2.ToString()));
            DataGridViewSortCompareEventArgs.Handled = true;
        }

        private void DataGridViewPrecipitacionesCellMouseClick(object Object, DataGridViewCellMouseEventArgs DataGridViewCellMouseEventArgs)
        {
            // Header clicks arrive with RowIndex -1 and are ignored.
            if (DataGridViewCellMouseEventArgs.RowIndex < 0) return;

            switch (DataGridViewCellMouseEventArgs.ColumnIndex)
            {
                case ColumnaEliminar:
                    // Mono's grid still reads the clicked cell once this handler returns, so the row
                    // is removed after the click. The rows are then re-sorted by the date column.
                    BeginInvoke(new Action(() =>
                    {
                        DataGridViewPrecipitaciones.Rows.RemoveAt(DataGridViewCellMouseEventArgs.RowIndex);
                        DataGridViewPrecipitaciones.Invalidate();
                        DataGridViewPrecipitaciones.Sort(DataGridViewPrecipitaciones.Columns[ColumnaFecha], ListSortDirection.Ascending);
                    }));
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Attached only to latitude and longitude, because altitude does not affect the marker.
        /// </summary>
        private void NumericUpDownValueChanged(object Object, EventArgs EventArgs)
        {
            ActualizarMapa();
        }

        /// <summary>
        /// Only a left click that did not end a drag moves the station to the clicked pixel's
        /// coordinates. Each Value assignment also raises NumericUpDownValueChanged, so the marker
        /// is redrawn for every box and once more on the last line.
        /// </summary>
        private void GMapaMouseClick(object Object, MouseEventArgs MouseEventArgs)
        {
            if (MouseEventArgs.Button == MouseButtons.Left && !Dragging)
            {
                NumericUpDownLatitud.Value = Convert.ToDecimal(GMapa.FromLocalToLatLng(MouseEventArgs.X, MouseEventArgs.Y).Lat);
                NumericUpDownLongitud.Value = Convert.ToDecimal(GMapa.FromLocalToLatLng(MouseEventArgs.X, MouseEventArgs.Y).Lng);
                ActualizarMapa();
            }
        }

        /// <summary>
        /// A zoom change redraws the marker at the coordinates in the boxes.
        /// </summary>
        private void GMapaOnMapZoomChanged()
        {
            ActualizarMapa();
        }

        /// <summary>
        /// Raised while the map is being dragged, before MouseClick and MouseUp.
        /// </summary>
        private void GMapaOnMapDrag()
        {
            Dragging = true;
        }

        /// <summary>
        /// Clears the flag after MouseClick has already seen it, so the next click on the map
        /// counts again.
        /// </summary>
        private void GMapaMouseUp(object Object, MouseEventArgs MouseEventArgs)
        {
            Dragging = false;
        }

        /// <summary>
        /// Rewrites an edited precipitation in "F" form: "3.456" becomes "3.46", and text that does
        /// not parse becomes "0.10". Changes in other columns are ignored.
        /// </summary>
        private void DataGridViewCellValueChanged(object Object, DataGridViewCellEventArgs DataGridViewCellEventArgs)
        {
            if (DataGridViewCellEventArgs.RowIndex < 0) return;

            switch (DataGridViewCellEventArgs.ColumnIndex)
            {
                case ColumnaPrecipitacion:
                    if ((double.TryParse(Convert.ToString(DataGridViewPrecipitaciones.Rows[DataGridViewCellEventArgs.RowIndex].Cells[ColumnaPrecipitacion].Value), out double Precipitacion)))
                        DataGridViewPrecipitaciones.Rows[DataGridViewCellEventArgs.RowIndex].Cells[ColumnaPrecipitacion].Value = Precipitacion.ToString("F");
                    else
                        DataGridViewPrecipitaciones.Rows[DataGridViewCellEventArgs.RowIndex].Cells[ColumnaPrecipitacion].Value = "0.10";
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Adds a KeyPress filter to the editing control each time one is shown. The filter acts
        /// only when the selected cell is in the precipitation column and lets through digits, '.'
        /// and backspace. The date and delete columns are read-only in the designer.
        /// </summary>
        private void DataGridViewEditingControlShowing(object Object, DataGridViewEditingControlShowingEventArgs DataGridViewEditingControlShowingEventArgs)
        {
            DataGridViewEditingControlShowingEventArgs.Control.KeyPress += delegate (object Objectt, KeyPressEventArgs KeyPressEventArgs)
            {
                switch (DataGridViewPrecipitaciones.SelectedCells[0].ColumnIndex)
                {
                    case ColumnaPrecipitacion:
                        if (!Char.IsNumber(KeyPressEventArgs.KeyChar) && KeyPressEventArgs.KeyChar != '.' && KeyPressEventArgs.KeyChar != 8/*BackSpace*/)
                            KeyPressEventArgs.Handled = true;
                        return;

                    default:
                        return;
                }
            };
        }

        /// <summary>
        /// Adds the picker's date with the amount, or offers to replace the amount on an existing
        /// row. Dates are compared as "dd/MM/yyyy" text, so the picker's time of day is ignored.
        /// </summary>
        private void ButtonAgregarRegistroClick(object Object, EventArgs EventArgs)
        {
            DateTime Fecha = DateTimePickerNuevoRegistro.Value;
            double Precipitacion = Convert.ToDouble(NumericUpDownNuevoRegistro.Value);

            foreach (DataGridViewRow Registro in DataGridViewPrecipitaciones.Rows)
            {
                string RegistroFecha = Convert.ToString(Registro.Cells[ColumnaFecha].Value);
                if (RegistroFecha.Equals(Fecha.ToString("dd/MM/yyyy"), StringComparison.Ordinal))
                {
                    DialogResult Ans = MessageBox.Show(
                        "La Fecha " + Fecha.ToString("dd/MM/yyyy") + " Ya Existe.\n¿Deseas reemplazar su Precipitación?",
                        "Fecha Existente",
                        MessageBoxButtons.YesNo, MessageBoxIcon.Warning);

                    // Replacing an amount keeps the row's date, so the order and the year range
                    // stay the same, and the method returns without re-sorting.
                    if (Ans == DialogResult.Yes)
                        Registro.Cells[ColumnaPrecipitacion].Value = Precipitacion.ToString("F");
                    return;
                }
            }

            DataGridViewPrecipitaciones.Rows.Add(
                Fecha.ToString("dd/MM/yyyy"),
                Precipitacion.ToString("F"),
                "X"
                );
            // A new row is appended at the end, and sorting puts it back into date order. The year
            // range is then recomputed: a record whose year is later than every other moves the
            // final-year box to that year.
            DataGridViewPrecipitaciones.Sort(DataGridViewPrecipitaciones.Columns[ColumnaFecha], ListSortDirection.Ascending);

            var Anios = DataGridViewPrecipitaciones.Rows.Cast<DataGridViewRow>().Select(X => DateTime.ParseExact(Convert.ToString(X.Cells[ColumnaFecha].Value), "dd/MM/yyyy", null));
            TextBoxAñoInicial.Text = Anios.Min().Year.ToString();
            TextBoxAñoFinal.Text = Anios.Max().Year.ToString();
        }

        /// <summary>
        /// Checks run in this order, and the first failure shows a warning, focuses the control and
        /// returns, leaving the form open. Only when every check passes does the form close with OK
        /// for the caller to read Estacion.
        /// </summary>
        private void ButtonAceptarClick(object Object, EventArgs EventArgs)
        {
            if (TextBoxNombre.Text.Length == 0)
            {
                MessageBox.Show("En necesario indicar un Nombre.", "Nombre", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                TextBoxNombre.Focus();
                return;
            }
            if (TextBoxClave.Text.Length == 0)
            {
                MessageBox.Show("En necesario indicar una Clave.", "Clave", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                TextBoxClave.Focus();
                return;
            }
            if (TextBoxClave.Text.Length != 5)
            {
                MessageBox.Show("En necesario indicar una Clave de 5 dígitos.", "Clave", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                TextBoxClave.Focus();
                return;
            }
            // Keys are compared as numbers, so an existing key 123 rejects the entry "00123".
            if (ClavesUtilizadas.Contains(Convert.ToInt32(TextBoxClave.Text)))
            {
                MessageBox.Show("La Clave ingresada existe en el Registro de Estaciones.\nPor favor ingresa otra.", "Clave", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                TextBoxClave.Focus();
                return;
            }
            if (DataGridViewPrecipitaciones.Rows.Count == 0)
            {
                MessageBox.Show("En necesario ingresar por lo menos un Registro de Precipitación.", "Precipitaciones", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (ComboBoxRH.SelectedIndex < 0)
            {
                MessageBox.Show("En necesario indicar una RH.", "RH", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                ComboBoxRH.Focus();
                return;
            }
            if (Convert.ToDouble(NumericUpDownAltitud.Value) == 0)
            {
                MessageBox.Show("En necesario indicar una Altitud difente de 0.", "Altitud", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                NumericUpDownAltitud.Focus();
                return;
            }

            // The caller's ShowDialog returns OK. The designer gives the Cancel button
            // DialogResult.Cancel, so that path needs no handler.
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
