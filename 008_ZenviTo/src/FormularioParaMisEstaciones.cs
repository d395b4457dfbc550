/*
 * Shows a dialog that lists a document's stations in a grid, where the user can check, edit,
 * delete, create, export to JSON and import from JSON before the final list is handed back to the
 * document. The constructor copies each station of Documento into a MiEstacion and stores it in
 * the Tag of its row's key cell. Every handler then reads and replaces stations through that Tag,
 * so the grid rows are the one working list. New and edited stations go through
 * FormularioParaCrearEstacion, which receives the catalogue's keys plus the keys already in the
 * grid. Only the Aceptar click passes the rows' stations to Documento.CrearEstaciones; Cancelar
 * closes without touching the document.
 */
using System.Windows.Forms;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using static BraroMex.Hidrologia;
using GALDANEX;
using BraroMex;
using System;
using System.IO;
using System.Globalization;

namespace ZenviTo {
	/// <summary>
	/// Formulario para agregar o eliminar estaciones.
	/// </summary>
	internal class FormularioParaMisEstaciones : Form {
		/// <summary>
		/// Columna de selección.
		/// </summary>
		private const Int32 ColumnaSeleccion = 0;

		/// <summary>
		/// Columna de la clave.
		/// </summary>
		private const Int32 ColumnaClave = 1;

		/// <summary>
		/// Columna del nombre.
		/// </summary>
		private const Int32 ColumnaNombre = 2;

		/// <summary>
		/// Columna del estado.
		/// </summary>
		private const Int32 ColumnaEstado = 3;

		/// <summary>
		/// Columna del municipio.
		/// </summary>
		private const Int32 ColumnaMunicipio = 4;

		/// <summary>
		/// Columna del estatus.
		/// </summary>
		private const Int32 ColumnaEstatus = 5;

		/// <summary>
		/// Columna de la altitud.
		/// </summary>
		private const Int32 ColumnaAltitud = 6;

		/// <summary>
		/// Columna del número de datos.
		/// </summary>
		private const Int32 ColumnaNoDeDatos = 7;

		/// <summary>
		/// Columna "Modificar".
		/// </summary>
		private const Int32 ColumnaModificar = 8;

		/// <summary>
		/// Columna "Eliminar".
		/// </summary>
		private const Int32 ColumnaEliminar = 9;

		/// <summary>
		/// Documento
		/// </summary>
		private readonly Documento Documento;

		/// <summary>
		/// Contenedor de estaciones.
		/// </summary>
		private GroupBox GroupBox;

		/// <summary>
		/// Botón para crear una estación.
		/// </summary>
		private Button ButtonCrearEstacion;

		/// <summary>
		/// Botón para exportar estaciones.
		/// </summary>
		private Button ButtonExportarEstaciones;

		/// <summary>
		/// Separador de botones.
		/// </summary>
		private Label label1;

		/// <summary>
		/// Botón para importar estaciones.
		/// </summary>
		private Button ButtonImportarEstaciones;

		/// <summary>
		/// Botón para aceptar.
		/// </summary>
		private Button ButtonAceptar;

		/// <summary>
		/// Botón para cancelar.
		/// </summary>
		private Button ButtonCancelar;

		/// <summary>
		/// Lista de estaciones.
		/// </summary>
		private DataGridView DataGridViewEstaciones;

		/// <summary>
		/// The ten column fields are added to the grid in this order, so their positions are what
		/// the Columna constants index: Column1 is 0 (selection), Column2 to Column6 are 1 to 5,
		/// Column10 is 6 (altitude), Column11 is 7 (data count), Column12 is 8 (modify) and
		/// Column13 is 9 (delete).
		/// </summary>
		private DataGridViewCheckBoxColumn Column1;

		private DataGridViewTextBoxColumn Column2;

		private DataGridViewTextBoxColumn Column3;

		private DataGridViewTextBoxColumn Column4;

		private DataGridViewTextBoxColumn Column5;

		private DataGridViewTextBoxColumn Column6;

		private DataGridViewTextBoxColumn Column10;

		private DataGridViewTextBoxColumn Column11;

		private DataGridViewButtonColumn Column12;

		private DataGridViewButtonColumn Column13;

		/// <summary>
		/// Contenedor de componentes.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Estructura que representa la estación.
		/// </summary>
		internal class MiEstacion : BraroMex.Hidrologia.Estacion {
			/// <summary>
			/// Índice del estado.
			/// </summary>
			internal Int32 IndiceDeEstado;

			/// <summary>
			/// Índice del municipio.
			/// </summary>
			internal Int32 IndiceDeMunicipio;

			/// <summary>
			/// Estado
			/// </summary>
			internal new Estado Estado => Municipio.Estado;

			/// <summary>
			/// Texto JSON.
			/// </summary>
			internal String ToJson {
				// Builds the station's JSON text by string concatenation, one field per line.
				// Every scalar is written as a quoted string, numbers included, in the current
				// culture's format. The import handler reads every field back through
				// Convert.ToString and a TryParse, so either quoted or bare values load.
				get {
					String json = String.Empty;
					json += "{\n";
					json += "\"nombre\": \"" + Nombre + "\",\n";
					json += "\"clave\": \"" + Clave + "\",\n";
					json += "\"estado\": \"" + Estado.Nombre + "\",\n";
					json += "\"municipio\": \"" + Municipio.Nombre + "\",\n";
					json += "\"estatus\": \"" + (Operando ? "Operando" : "Suspendida") + "\",\n";
					json += "\"rh\": \"" + RH + "\",\n";
					json += "\"latitud\": \"" + Latitud + "\",\n";
					json += "\"longitud\": \"" + Longitud + "\",\n";
					json += "\"altitud\": \"" + Altitud + "\",\n";
					json += "\"precipitaciones\":[\n";
					// Each rain record becomes one object on its own line. The date uses the
					// pattern dd/MM/yyyy and the amount uses "F" (two decimals by default), for
					// example {"fecha": "05/03/2020", "precipitacion": "12.50"}.
					foreach (var Medicion in RegistrosPluviales)
						json += "{\"fecha\": \"" + Medicion.Fecha.ToString("dd/MM/yyyy") + "\", \"precipitacion\": \"" + Medicion.Precipitacion.ToString("F") + "\"},\n";
					// Every record line ends with ",\n", so the last two characters are cut to
					// drop the trailing comma. With no records nothing was appended and nothing is
					// cut, which gives an empty array "[\n\n]".
					if (RegistrosPluviales.Count > 0) json = json.Remove(json.Length - 2);
					json += "\n]\n";
					json += "}";
					return json;
				}
			}

			/// <summary>
			/// Constructores.
			/// </summary>
			public MiEstacion ( Int32 Clave, String Nombre, Int32 IndiceDeEstado, Int32 IndiceDeMunicipio, Boolean Operando, String RH, Double Latitud, Double Longitud, Double Altitud,
							List<Tuple<DateTime, Double>> RegistrosPluviales ) : base ( Estados [ IndiceDeEstado ].Municipios [ IndiceDeMunicipio ], Clave, Nombre, Operando, RH, Latitud, Longitud, Altitud, RegistrosPluviales ) {
				// The indices are kept next to the Municipio already resolved by the base call,
				// which looked up Estados[IndiceDeEstado].Municipios[IndiceDeMunicipio]; an index
				// out of range fails in that lookup before this line runs.
				this.IndiceDeEstado = IndiceDeEstado;
				this.IndiceDeMunicipio = IndiceDeMunicipio;
			}

			/// <summary>
			/// Copy constructor used when the form opens. The rain records are passed as a new list
			/// from ToList, so adding or removing records on the copy does not change the list of
			/// the document's station. Edits stay in the grid until Aceptar is clicked.
			/// </summary>
			public MiEstacion ( Estacion Estacion ) : base ( Estados [ Estacion.IndiceDeEstado ].Municipios [ Estacion.IndiceDeMunicipio ], Estacion.Clave, Estacion.Nombre, Estacion.Operando, Estacion.RH, Estacion.Latitud, Estacion.Longitud, Estacion.Altitud, Estacion.RegistrosPluviales.ToList ( ) ) {
				IndiceDeEstado = Estacion.IndiceDeEstado;
				IndiceDeMunicipio = Estacion.IndiceDeMunicipio;
			}
		}

		#region Constructores. 
		/// <summary>
		/// Constructor.
		/// </summary>
		internal FormularioParaMisEstaciones ( Documento Documento ) {
			// The controls must exist before the loop below adds rows to DataGridViewEstaciones.
			InitializeComponent ( );

			this.Documento = Documento;

			// Each station of the document becomes one unchecked row whose two button cells show
			// "..." (modify) and "X" (delete). The altitude is shown with "F" and the data column
			// shows the number of rain records.
			foreach ( var Estacion in Documento.Estaciones.Values ) {
				DataGridViewEstaciones.Rows.Add ( false, Estacion.Clave, Estacion.Nombre, Estacion.Estado.Nombre, Estacion.Municipio.Nombre, (Estacion.Operando ? "Operando" : "Suspendida"), Estacion.Altitud.ToString ( "F" ), Estacion.RegistrosPluviales.Count.ToString ( ), "...", "X" );
				// Rows.Add appends, so the row just added is the last one.
				DataGridViewRow Fila = DataGridViewEstaciones.Rows [ DataGridViewEstaciones.Rows.Count - 1 ];
				// The station object lives in the Tag of the key cell. The click, export, import
				// and Aceptar handlers all read the station from here rather than from the
				// displayed text.
				Fila.Cells [ ColumnaClave ].Tag = new MiEstacion ( Estacion );
				Fila.Cells [ ColumnaNombre ].ToolTipText = Estacion.Nombre;
				Fila.Cells [ ColumnaEstado ].ToolTipText = Estacion.Estado.Nombre;
				Fila.Cells [ ColumnaMunicipio ].ToolTipText = Estacion.Municipio.Nombre;
			}
			// Export starts disabled when the document has no stations.
			ButtonExportarEstaciones.Enabled = DataGridViewEstaciones.Rows.Count > 0;
		}
		#endregion

		#region Métodos.
		/// <summary>
		/// Evento que se invoca cuando se da clic sobre una celda.
		/// </summary>
		private void DataGridViewEstacionesCellMouseClick ( Object Object, DataGridViewCellMouseEventArgs DataGridViewCellMouseEventArgs ) {
			// A click on the column header gives RowIndex -1, so header clicks do nothing here.
			if ( DataGridViewCellMouseEventArgs.RowIndex < 0 ) return;
			// The station is fetched for every column, but only the modify and delete cases use
			// it.
			MiEstacion MiEstacion = DataGridViewEstaciones.Rows [ DataGridViewCellMouseEventArgs.RowIndex ].Cells [ ColumnaClave ].Tag as MiEstacion;
			switch ( DataGridViewCellMouseEventArgs.ColumnIndex ) {
				// The selection column is read-only, so its checkbox does not toggle by itself.
				// This case flips the value on every click of the cell.
				case ColumnaSeleccion: {
						//Invierte la selección en la celda de checkbox.
						DataGridViewCheckBoxCell DataGridViewCheckBoxCell = DataGridViewEstaciones.Rows [ DataGridViewCellMouseEventArgs.RowIndex ].Cells [ ColumnaSeleccion ] as DataGridViewCheckBoxCell;
						// Convert.ToBoolean treats a null value as false, so a cell that was never
						// set becomes true on its first click.
						DataGridViewCheckBoxCell.Value = !System.Convert.ToBoolean ( DataGridViewCheckBoxCell.Value );
						break;
					}
				case ColumnaModificar: {
						//Obtiene claves.
						List<Int32> Claves = Hidrologia.Estaciones.Keys.ToList ( );
						foreach ( DataGridViewRow Row in DataGridViewEstaciones.Rows )
							Claves.Add ( System.Convert.ToInt32 ( Row.Cells [ ColumnaClave ].Value ) );
						// Removes the edited station's own key, so it may keep its key. A station
						// already in the drawing is also in the catalogue's keys.
						Claves.RemoveAll ( Clave => Clave == MiEstacion.Clave );

						// This constructor receives the station being edited, so the form opens
						// filled with its data.
						FormularioParaCrearEstacion FormularioParaCrearEstacion = new FormularioParaCrearEstacion ( Claves, MiEstacion );
						// On cancel the row, its Tag and the cells stay as they were.
						if ( FormularioParaCrearEstacion.ShowDialog ( ) != DialogResult.OK ) return;

						// The edited station from the form replaces the Tag, so later export and
						// Aceptar use the new object.
						DataGridViewEstaciones.Rows [ DataGridViewCellMouseEventArgs.RowIndex ].Cells [ ColumnaClave ].Tag = MiEstacion = FormularioParaCrearEstacion.Estacion;

						//Llena la columna nombre.
						DataGridViewEstaciones.Rows [ DataGridViewCellMouseEventArgs.RowIndex ].Cells [ ColumnaNombre ].Value = MiEstacion.Nombre;
						// The key can change during editing, so the key cell's value is rewritten
						// as well as its Tag.
						DataGridViewEstaciones.Rows [ DataGridViewCellMouseEventArgs.RowIndex ].Cells [ ColumnaClave ].Value = MiEstacion.Clave;
						DataGridViewEstaciones.Rows [ DataGridViewCellMouseEventArgs.RowIndex ].Cells [ ColumnaEstado ].Value = MiEstacion.Estado.Nombre;
						DataGridViewEstaciones.Rows [ DataGridViewCellMouseEventArgs.RowIndex ].Cells [ ColumnaMunicipio ].Value = MiEstacion.Municipio.Nombre;
						DataGridViewEstaciones.Rows [ DataGridViewCellMouseEventArgs.RowIndex ].Cells [ ColumnaEstatus ].Value = MiEstacion.Operando ? "Operando" : "Suspendida";
						DataGridViewEstaciones.Rows [ DataGridViewCellMouseEventArgs.RowIndex ].Cells [ ColumnaAltitud ].Value = MiEstacion.Altitud.ToString ( "F" );
						DataGridViewEstaciones.Rows [ DataGridViewCellMouseEventArgs.RowIndex ].Cells [ ColumnaNoDeDatos ].Value = MiEstacion.RegistrosPluviales.Count;
						break;
					}
				// The confirmation box is shown right away. Only the row removal and the button
				// update are deferred through BeginInvoke.
				case ColumnaEliminar: {
						DialogResult DialogResult = MyMessageBox.Show ( "Mis Estaciones", "¿Realmente desea eliminar la estación \"" + MiEstacion.Nombre + "\"?",
									MyMessageBoxIcon.Question, MyMessageBoxButtons.YesNo );
						// The row is removed only on "Yes". The export button is then
						// re-evaluated, because the grid may now be empty. Mono's grid still reads
						// the clicked cell once this handler returns, so this runs after the click.
						BeginInvoke ( new Action ( ( ) => {
							// RowIndex is taken from the event arguments captured by the lambda,
							// so the row removed is the one that was clicked.
							if ( DialogResult == DialogResult.Yes ) DataGridViewEstaciones.Rows.RemoveAt ( DataGridViewCellMouseEventArgs.RowIndex );
							DataGridViewEstaciones.Invalidate ( );
							ButtonExportarEstaciones.Enabled = DataGridViewEstaciones.Rows.Count > 0;
						} ) );
						break;
					}
				default:
					break;
			}
			// After any click, focus leaves the grid and goes to the group box.
			GroupBox.Focus ( );
		}

		/// <summary>
		/// Evento que se invoca cuando la celda actual cambia.
		/// </summary>
		private void DataGridViewEstacionesCurrentCellDirtyStateChanged ( Object Object, EventArgs EventArgs ) {
			// Commits a pending cell edit as soon as the cell becomes dirty, so the cell's Value
			// holds the new state at once and not only when the current cell changes.
			if ( DataGridViewEstaciones.IsCurrentCellDirty ) DataGridViewEstaciones.CommitEdit ( DataGridViewDataErrorContexts.Commit );
		}

		/// <summary>
		/// Evento que se invoca cuando la selección cambia.
		/// </summary>
		private void DataGridViewEstacionesSelectionChanged ( Object Object, EventArgs EventArgs ) => DataGridViewEstaciones.ClearSelection ( );

		/// <summary>
		/// Evento que se invoca cuando se da clic sobre el botón "Crear Estación".
		/// </summary>
		private void ButtonCrearEstacionClick ( Object Object, EventArgs EventArgs ) {
			//Obtiene claves.
			List<Int32> Claves = Hidrologia.Estaciones.Keys.ToList ( );
			// The keys already shown in the grid are added to the catalogue's keys, so the form
			// receives every key that is taken in either place.
			foreach ( DataGridViewRow Row in DataGridViewEstaciones.Rows )
				Claves.Add ( System.Convert.ToInt32 ( Row.Cells [ ColumnaClave ].Value ) );

			FormularioParaCrearEstacion FormularioParaCrearEstacion = new FormularioParaCrearEstacion ( Claves );
			// Cancelling the creation form adds nothing.
			if ( FormularioParaCrearEstacion.ShowDialog ( ) != DialogResult.OK ) return;

			Int32 Clave = FormularioParaCrearEstacion.Clave;
			String Nombre = FormularioParaCrearEstacion.Nombre;
			Int32 IndiceDeEstado = FormularioParaCrearEstacion.IndiceDeEstado;
			Int32 IndiceDeMunicipio = FormularioParaCrearEstacion.IndiceDeMunicipio;
			Boolean Operando = FormularioParaCrearEstacion.Operando;
			String RH = FormularioParaCrearEstacion.RH;
			Double Latitud = FormularioParaCrearEstacion.Latitud;
			Double Longitud = FormularioParaCrearEstacion.Longitud;
			Double Altitud = FormularioParaCrearEstacion.Altitud;
			List<Tuple<DateTime, Double>> RegistrosPluviales = FormularioParaCrearEstacion.RegistrosPluviales;
			// The state and municipality indices are resolved into a Municipio by the MiEstacion
			// constructor.
			MiEstacion MiEstacion = new MiEstacion ( Clave, Nombre, IndiceDeEstado, IndiceDeMunicipio, Operando, RH, Latitud, Longitud, Altitud, RegistrosPluviales );
			// The row is built the same way as in the form's constructor: unchecked, "..." and "X"
			// in the button cells, and the station in the key cell's Tag.
			DataGridViewEstaciones.Rows.Add ( false, MiEstacion.Clave, MiEstacion.Nombre, MiEstacion.Estado.Nombre, MiEstacion.Municipio.Nombre, MiEstacion.Operando ? "Operando" : "Suspendida", MiEstacion.Altitud.ToString ( "F" ),
				MiEstacion.RegistrosPluviales.Count.ToString ( ), "...", "X" );
			DataGridViewRow Fila = DataGridViewEstaciones.Rows [ DataGridViewEstaciones.Rows.Count - 1 ];
			Fila.Cells [ ColumnaClave ].Tag = MiEstacion;
			Fila.Cells [ ColumnaNombre ].ToolTipText = MiEstacion.Nombre;
			Fila.Cells [ ColumnaEstado ].ToolTipText = MiEstacion.Estado.Nombre;
			Fila.Cells [ ColumnaMunicipio ].ToolTipText = MiEstacion.Municipio.Nombre;
			// At least one row now exists, so export can be enabled without checking the count.
			ButtonExportarEstaciones.Enabled = true;
		}

		/// <summary>
		/// Evento que se invoca cuando se da clic sobre el botón "Exportar".
		/// </summary>
		private void ButtonExportarEstacionesClick ( Object Object, EventArgs EventArgs ) {
			// Only rows whose checkbox is true are exported, in grid order.
			List<MiEstacion> MiEstaciones = new List<MiEstacion> ( );
			foreach ( DataGridViewRow Row in DataGridViewEstaciones.Rows ) {
				if ( System.Convert.ToBoolean ( Row.Cells [ ColumnaSeleccion ].Value ) )
					MiEstaciones.Add ( Row.Cells [ ColumnaClave ].Tag as MiEstacion );
			}

			// With no row checked the user is warned and no file dialog opens. This check also
			// guarantees that the JSON built below has at least one element.
			if ( MiEstaciones.Count == 0 ) {
				MessageBox.Show ( "Debes seleccionar por lo menos una estación.", "Exportar Estaciones", MessageBoxButtons.OK, MessageBoxIcon.Exclamation );
				return;
			}

			SaveFileDialog SaveFileDialog = new SaveFileDialog ( );
			SaveFileDialog.Filter = "JSON |*.json";
			SaveFileDialog.Title = "Exportar Estación";
			SaveFileDialog.ShowHelp = true;
			// Cancelling the save dialog writes nothing.
			if ( SaveFileDialog.ShowDialog ( this ) != DialogResult.OK )
				return;

			String JSON = String.Empty;
			JSON += "[\n";
			// The file is a JSON array of the ToJson objects, each followed by ",\n".
			foreach ( MiEstacion Estacion in MiEstaciones ) {
				JSON += Estacion.ToJson + ",\n";
			}
			// The last two characters are the trailing ",\n" of the final station. Removing them
			// closes the array cleanly: with two stations the text becomes "[\n{...},\n{...}]".
			JSON = JSON.Remove ( JSON.Length - 2 );
			JSON += "]";
			// WriteAllText creates the file or overwrites an existing one with the same name.
			File.WriteAllText ( SaveFileDialog.FileName, JSON );
		}

		/// <summary>
		/// Evento que se invoca cuando se da clic sobre el botón "Importar".
		/// </summary>
		private void ButtonImportarEstacionesClick ( object Object, EventArgs EventArgs ) {
			OpenFileDialog OpenFileDialog = new OpenFileDialog ( );
			OpenFileDialog.InitialDirectory = Environment.GetFolderPath ( Environment.SpecialFolder.Personal ) ?? "";
			OpenFileDialog.Title = "Importar Estación";
			OpenFileDialog.CheckFileExists = true;
			OpenFileDialog.CheckPathExists = true;
			OpenFileDialog.Multiselect = false;
			OpenFileDialog.ShowHelp = true;
			OpenFileDialog.DefaultExt = "json";
			OpenFileDialog.Filter = "JSON |*.json";
			if ( OpenFileDialog.ShowDialog ( this ) != DialogResult.OK )
				return;

			// Stations are collected here first, and the grid is changed only after the whole file
			// parsed. Any missing or malformed field shows a message and returns, so nothing from
			// that file is added.
			List<MiEstacion> MisEstaciones = new List<MiEstacion> ( );
			try {
				// The top level must be an array whose items are objects. A non-array result makes
				// the foreach fail on null, and a non-object item fails the cast. Both errors,
				// like any other exception inside the try, end in the generic message of the catch
				// below.
				JsonCollection Json = new JsonTextParser ( ).Parse ( File.ReadAllText ( OpenFileDialog.FileName ) ) as JsonCollection;

				foreach ( JsonObjectCollection EstacionJson in Json ) {
					// Each required field follows the same pattern. If the key is absent, the user
					// is told which field is missing and the whole import stops.
					String Nombre = String.Empty;
					if ( EstacionJson [ "nombre" ] != null )
						Nombre = System.Convert.ToString ( EstacionJson [ "nombre" ].GetValue ( ) );
					else {
						MessageBox.Show ( "El formato del documento es incorrecto, falta el campo \"nombre\".", "Importar Estación", MessageBoxButtons.OK, MessageBoxIcon.Error );
						return;
					}

					Int32 Clave = 45678;
					if ( EstacionJson [ "clave" ] != null ) {
						// The value is converted to text before parsing, so both "clave": "1001"
						// and "clave": 1001 are accepted. Text that is not an Int32, such as
						// "10a", stops the import.
						if ( !Int32.TryParse ( System.Convert.ToString ( EstacionJson [ "clave" ].GetValue ( ) ), out Clave ) ) {
							MessageBox.Show ( "El formato del campo \"clave\" es incorrecto.", "Importar Estación", MessageBoxButtons.OK, MessageBoxIcon.Error );
							return;
						}
					} else {
						MessageBox.Show ( "El formato del documento es incorrecto, falta el campo \"clave\".", "Importar Estación", MessageBoxButtons.OK, MessageBoxIcon.Error );
						return;
					}

					String Estado = String.Empty;
					if ( EstacionJson [ "estado" ] != null )
						Estado = System.Convert.ToString ( EstacionJson [ "estado" ].GetValue ( ) );
					else {
						MessageBox.Show ( "El formato del documento es incorrecto, falta el campo \"estado\".", "Importar Estación", MessageBoxButtons.OK, MessageBoxIcon.Error );
						return;
					}
					// The state is matched by exact, case-sensitive name. An unknown name gives
					// -1, and indexing Estados with it on the municipality lookup throws, which
					// the catch reports as a format error.
					Int32 IndiceDeEstado = Estados.FindIndex ( E => E.Nombre.Equals ( Estado, StringComparison.Ordinal ) );

					String Municipio = String.Empty;
					if ( EstacionJson [ "municipio" ] != null )
						Municipio = System.Convert.ToString ( EstacionJson [ "municipio" ].GetValue ( ) );
					else {
						MessageBox.Show ( "El formato del documento es incorrecto, falta el campo \"municipio\".", "Importar Estación", MessageBoxButtons.OK, MessageBoxIcon.Error );
						return;
					}
					// The municipality is looked up only within the matched state. An unknown name
					// gives -1, which makes the MiEstacion constructor's lookup throw into the
					// same catch.
					Int32 IndiceDeMunicipio = Estados [ IndiceDeEstado ].Municipios.FindIndex ( M => M.Nombre.Equals ( Municipio, StringComparison.Ordinal ) );

					String Estatus = String.Empty;
					if ( EstacionJson [ "estatus" ] != null )
						Estatus = System.Convert.ToString ( EstacionJson [ "estatus" ].GetValue ( ) );
					else {
						MessageBox.Show ( "El formato del documento es incorrecto, falta el campo \"estatus\".", "Importar Estación", MessageBoxButtons.OK, MessageBoxIcon.Error );
						return;
					}
					// Only the exact text "Operando" marks the station as operating. Any other
					// value, "operando" included, makes it suspended, matching the two words
					// ToJson writes.
					Boolean Operando = Estatus.Equals ( "Operando", StringComparison.Ordinal );

					String RH = String.Empty;
					if ( EstacionJson [ "rh" ] != null )
						RH = System.Convert.ToString ( EstacionJson [ "rh" ].GetValue ( ) );
					else {
						MessageBox.Show ( "El formato del documento es incorrecto, falta el campo \"rh\".", "Importar Estación", MessageBoxButtons.OK, MessageBoxIcon.Error );
						return;
					}

					Double Latitud = 19.0361394;
					if ( EstacionJson [ "latitud" ] != null ) {
						// Double.TryParse uses the current culture, as does the concatenation in
						// ToJson. A file exported and imported under the same culture therefore
						// round-trips: under a comma-decimal culture "19,5" parses to 19.5.
						if ( !Double.TryParse ( System.Convert.ToString ( EstacionJson [ "latitud" ].GetValue ( ) ), out Latitud ) ) {
							MessageBox.Show ( "El formato del campo \"latitud\" es incorrecto.", "Importar Estación", MessageBoxButtons.OK, MessageBoxIcon.Error );
							return;
						}
					} else {
						MessageBox.Show ( "El formato del documento es incorrecto, falta el campo \"latitud\".", "Importar Estación", MessageBoxButtons.OK, MessageBoxIcon.Error );
						return;
					}

					Double Longitud = -98.2254072;
					if ( EstacionJson [ "longitud" ] != null ) {
						if ( !Double.TryParse ( System.Convert.ToString ( EstacionJson [ "longitud" ].GetValue ( ) ), out Longitud ) ) {
							MessageBox.Show ( "El formato del campo \"longitud\" es incorrecto.", "Importar Estación", MessageBoxButtons.OK, MessageBoxIcon.Error );
							return;
						}
					} else {
						MessageBox.Show ( "El formato del documento es incorrecto, falta el campo \"longitud\".", "Importar Estación", MessageBoxButtons.OK, MessageBoxIcon.Error );
						return;
					}

					Double Altitud = 0d;
					if ( EstacionJson [ "altitud" ] != null ) {
						if ( !Double.TryParse ( System.Convert.ToString ( EstacionJson [ "altitud" ].GetValue ( ) ), out Altitud ) ) {
							MessageBox.Show ( "El formato del campo \"altitud\" es incorrecto.", "Importar Estación", MessageBoxButtons.OK, MessageBoxIcon.Error );
							return;
						}
					} else {
						MessageBox.Show ( "El formato del documento es incorrecto, falta el campo \"altitud\".", "Importar Estación", MessageBoxButtons.OK, MessageBoxIcon.Error );
						return;
					}

					// An empty "precipitaciones" array is valid and gives a station with no
					// records.
					List<Tuple<DateTime, Double>> Precipitaciones = new List<Tuple<DateTime, Double>> ( );
					if ( EstacionJson [ "precipitaciones" ] != null ) {
						JsonCollection JsonPrecipitaciones = EstacionJson [ "precipitaciones" ] as JsonCollection;
						foreach ( JsonObjectCollection Precipitacion in JsonPrecipitaciones ) {
							// In the pattern, "/" stands for the current culture's date separator,
							// as it does in ToString at export. A record object without "fecha" or
							// "precipitacion" throws on GetValue and lands in the catch.
							if ( !DateTime.TryParseExact ( System.Convert.ToString ( Precipitacion [ "fecha" ].GetValue ( ) ), "dd/MM/yyyy", CultureInfo.CurrentCulture, DateTimeStyles.None, out DateTime Fecha ) ) {
								MessageBox.Show ( "El formato del campo \"fecha\" en alguna de las precipitaciones es incorrecto.", "Importar Estación", MessageBoxButtons.OK, MessageBoxIcon.Error );
								return;
							}
							if ( !Double.TryParse ( System.Convert.ToString ( Precipitacion [ "precipitacion" ].GetValue ( ) ), out Double Precipitacion_ ) ) {
								MessageBox.Show ( "El formato del campo \"precipitacion\" en alguna de las precipitaciones es incorrecto.", "Importar Estación", MessageBoxButtons.OK, MessageBoxIcon.Error );
								return;
							}
							Precipitaciones.Add ( Tuple.Create ( Fecha, Precipitacion_ ) );
						}
					} else {
						MessageBox.Show ( "El formato del documento es incorrecto, falta el campo \"precipitaciones\".", "Importar Estación", MessageBoxButtons.OK, MessageBoxIcon.Error );
						return;
					}

					// The constructor resolves the municipality from the two indices, so bad
					// indices surface here at the latest.
					MisEstaciones.Add ( new MiEstacion ( Clave, Nombre, IndiceDeEstado, IndiceDeMunicipio, Operando, RH, Latitud, Longitud, Altitud, Precipitaciones ) );
				}
			} catch {
				MessageBox.Show ( "El formato del documento JSON es incorrecto." );
				return;
			}

			// The replace-or-append question is asked only when the grid already has rows. With an
			// empty grid the imported stations are simply added.
			if ( DataGridViewEstaciones.Rows.Count > 0 ) {
				String Mensaje = "Se han cargado " + MisEstaciones.Count + " estaciones.\n\n";
				Mensaje += "¿Deseas reemplazar las estaciones, con las estaciones cargadas?\n\nSi eliges \"No\", solo serán agregadas.";
				switch ( MessageBox.Show ( Mensaje, "Importar Estaciones", MessageBoxButtons.YesNoCancel ) ) {
					case DialogResult.Yes:
						// "Yes" drops every current row before the imported ones are added.
						DataGridViewEstaciones.Rows.Clear ( );
						break;
					case DialogResult.No: {
							// "No" keeps the current rows, so every existing key is compared with
							// every imported key. For example, with 101 and 205 in the grid and
							// 205 in the file, the warning names 205 and nothing is added.
							List<MiEstacion> MuisEstaciones = DataGridViewEstaciones.Rows.Cast<DataGridViewRow> ( ).Select ( X => X.Cells [ ColumnaClave ].Tag as MiEstacion ).ToList ( );
							foreach ( MiEstacion MiEstacion in MuisEstaciones )
								foreach ( MiEstacion Estacion in MisEstaciones ) {
									if ( MiEstacion.Clave == Estacion.Clave ) {
										MessageBox.Show ( "No es posible cargar las estaciones.\n\nLa clave \"" + MiEstacion.Clave + "\" esta repetida.", "Importar Estaciones", MessageBoxButtons.OK, MessageBoxIcon.Warning );
										return;
									}
								}
							break;
						}
					// "Cancel" discards the parsed stations and leaves the grid unchanged.
					case DialogResult.Cancel:
						return;
					default:
						break;
				}
			}

			// The imported stations are added in file order, with the same row layout as in the
			// constructor.
			foreach ( MiEstacion MiEstacion in MisEstaciones ) {
				DataGridViewEstaciones.Rows.Add ( false, MiEstacion.Clave, MiEstacion.Nombre, MiEstacion.Estado.Nombre, MiEstacion.Municipio.Nombre, MiEstacion.Operando ? "Operando" : "Suspendida", MiEstacion.Altitud.ToString ( "F" ),
					MiEstacion.RegistrosPluviales.Count.ToString ( ), "...", "X" );
				DataGridViewRow Fila = DataGridViewEstaciones.Rows [ DataGridViewEstaciones.Rows.Count - 1 ];
				Fila.Cells [ ColumnaClave ].Tag = MiEstacion;
				Fila.Cells [ ColumnaNombre ].ToolTipText = MiEstacion.Nombre;
				Fila.Cells [ ColumnaEstado ].ToolTipText = MiEstacion.Estado.Nombre;
				Fila.Cells [ ColumnaMunicipio ].ToolTipText = MiEstacion.Municipio.Nombre;
			}
			ButtonExportarEstaciones.Enabled = true;
		}

		/// <summary>
		/// Evento que se invoca cuando se hace clic sobre el botón de aceptar.
		/// </summary>
		private void ButtonAceptarClick ( Object Object, EventArgs EventArgs ) {
			// The list follows grid order and holds one station per row, taken from the key cell's
			// Tag. It is empty when every row was deleted.
			List<MiEstacion> Estaciones = DataGridViewEstaciones.Rows.Cast<DataGridViewRow> ( ).Select ( R => R.Cells [ ColumnaClave ].Tag as MiEstacion ).ToList ( );
			// ButtonAceptar has DialogResult OK, so the form closes after this handler has given
			// the stations to the document.
			Documento.CrearEstaciones ( Estaciones );
		}
		#endregion

		#region Dispose && InitializeComponent
		/// <summary>
		/// Limpieza de los recursos que se estén utilizando.
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose ( bool disposing ) {
			// The components container is disposed only on an explicit Dispose call, not from a
			// finalizer.
			if ( disposing && ( components != null ) ) {
				components.Dispose ( );
			}
			base.Dispose ( disposing );
		}

		/// <summary>
		/// Builds and lays out the controls and wires the event handlers. The constructor calls it
		/// before filling the grid.
		/// </summary>
		private void InitializeComponent ( ) {
			DataGridViewCellStyle DataGridViewCellStyle1 = new DataGridViewCellStyle ( );
			DataGridViewCellStyle DataGridViewCellStyle2 = new DataGridViewCellStyle ( );
			DataGridViewCellStyle DataGridViewCellStyle3 = new DataGridViewCellStyle ( );
			DataGridViewCellStyle DataGridViewCellStyle4 = new DataGridViewCellStyle ( );
			DataGridViewCellStyle DataGridViewCellStyle5 = new DataGridViewCellStyle ( );
			DataGridViewCellStyle DataGridViewCellStyle6 = new DataGridViewCellStyle ( );
			DataGridViewCellStyle DataGridViewCellStyle7 = new DataGridViewCellStyle ( );
			DataGridViewCellStyle DataGridViewCellStyle8 = new DataGridViewCellStyle ( );
			DataGridViewCellStyle DataGridViewCellStyle9 = new DataGridViewCellStyle ( );
			DataGridViewCellStyle DataGridViewCellStyle10 = new DataGridViewCellStyle ( );
			// The resource manager supplies the form's icon, read further down.
			System.ComponentModel.ComponentResourceManager ComponentResourceManager = new System.ComponentModel.ComponentResourceManager ( typeof ( FormularioParaMisEstaciones ) );
			this.GroupBox = new System.Windows.Forms.GroupBox ( );
			this.DataGridViewEstaciones = new System.Windows.Forms.DataGridView ( );
			this.ButtonCrearEstacion = new System.Windows.Forms.Button ( );
			this.ButtonExportarEstaciones = new System.Windows.Forms.Button ( );
			this.label1 = new System.Windows.Forms.Label ( );
			this.ButtonImportarEstaciones = new System.Windows.Forms.Button ( );
			this.ButtonAceptar = new System.Windows.Forms.Button ( );
			this.ButtonCancelar = new System.Windows.Forms.Button ( );
			this.Column1 = new System.Windows.Forms.DataGridViewCheckBoxColumn ( );
			this.Column2 = new System.Windows.Forms.DataGridViewTextBoxColumn ( );
			this.Column3 = new System.Windows.Forms.DataGridViewTextBoxColumn ( );
			this.Column4 = new System.Windows.Forms.DataGridViewTextBoxColumn ( );
			this.Column5 = new System.Windows.Forms.DataGridViewTextBoxColumn ( );
			this.Column6 = new System.Windows.Forms.DataGridViewTextBoxColumn ( );
			this.Column10 = new System.Windows.Forms.DataGridViewTextBoxColumn ( );
			this.Column11 = new System.Windows.Forms.DataGridViewTextBoxColumn ( );
			this.Column12 = new System.Windows.Forms.DataGridViewButtonColumn ( );
			this.Column13 = new System.Windows.Forms.DataGridViewButtonColumn ( );
			// Layout is suspended while the controls are configured and resumed at the end, so the
			// form is not laid out for each property change.
			this.GroupBox.SuspendLayout ( );
			((System.ComponentModel.ISupportInitialize)(this.DataGridViewEstaciones)).BeginInit ( );
			this.SuspendLayout ( );
			// 
			// GroupBox
			// 
			this.GroupBox.Controls.Add ( this.DataGridViewEstaciones );
			this.GroupBox.Location = new System.Drawing.Point ( 7, 7 );
			this.GroupBox.Name = "GroupBox";
			this.GroupBox.Size = new System.Drawing.Size ( 735, 133 );
			this.GroupBox.TabIndex = 0;
			this.GroupBox.TabStop = false;
			this.GroupBox.Text = "Estaciones";
			// 
			// DataGridViewEstaciones
			// 
			this.DataGridViewEstaciones.AllowUserToAddRows = false;
			this.DataGridViewEstaciones.AllowUserToDeleteRows = false;
			this.DataGridViewEstaciones.AllowUserToResizeColumns = false;
			this.DataGridViewEstaciones.AllowUserToResizeRows = false;
			DataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			DataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
			DataGridViewCellStyle1.Font = new System.Drawing.Font ( "Microsoft Sans Serif", 9F );
			DataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
			DataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			DataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			DataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.DataGridViewEstaciones.ColumnHeadersDefaultCellStyle = DataGridViewCellStyle1;
			this.DataGridViewEstaciones.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			// The order of this array fixes the column positions that the Columna constants refer
			// to.
			this.DataGridViewEstaciones.Columns.AddRange ( new System.Windows.Forms.DataGridViewColumn [ ] {
            this.Column1,
            this.Column2,
            this.Column3,
            this.Column4,
            this.Column5,
            this.Column6,
            this.Column10,
            this.Column11,
            this.Column12,
            this.Column13} );
			this.DataGridViewEstaciones.Dock = System.Windows.Forms.DockStyle.Fill;
			this.DataGridViewEstaciones.Location = new System.Drawing.Point ( 3, 17 );
			// Single full-row selection is configured, but the SelectionChanged handler clears any
			// selection right away.
			this.DataGridViewEstaciones.MultiSelect = false;
			this.DataGridViewEstaciones.Name = "DataGridViewEstaciones";
			this.DataGridViewEstaciones.RowHeadersVisible = false;
			DataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			this.DataGridViewEstaciones.RowsDefaultCellStyle = DataGridViewCellStyle2;
			this.DataGridViewEstaciones.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.DataGridViewEstaciones.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.DataGridViewEstaciones.ShowCellErrors = false;
			this.DataGridViewEstaciones.ShowEditingIcon = false;
			this.DataGridViewEstaciones.ShowRowErrors = false;
			this.DataGridViewEstaciones.Size = new System.Drawing.Size ( 729, 113 );
			this.DataGridViewEstaciones.TabIndex = 0;
			// The cell-click handler carries the checkbox, modify and delete logic. The
			// dirty-state handler commits checkbox changes at once, and the selection handler
			// keeps rows unselected.
			this.DataGridViewEstaciones.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler ( this.DataGridViewEstacionesCellMouseClick );
			this.DataGridViewEstaciones.CurrentCellDirtyStateChanged += new System.EventHandler ( this.DataGridViewEstacionesCurrentCellDirtyStateChanged );
			this.DataGridViewEstaciones.SelectionChanged += new System.EventHandler ( this.DataGridViewEstacionesSelectionChanged );
			// 
			// ButtonCrearEstacion
			// 
			this.ButtonCrearEstacion.Location = new System.Drawing.Point ( 7, 145 );
			this.ButtonCrearEstacion.Name = "ButtonCrearEstacion";
			this.ButtonCrearEstacion.Size = new System.Drawing.Size ( 100, 34 );
			this.ButtonCrearEstacion.TabIndex = 1;
			this.ButtonCrearEstacion.Text = "Crear Estación";
			this.ButtonCrearEstacion.UseVisualStyleBackColor = true;
			this.ButtonCrearEstacion.Click += new System.EventHandler ( this.ButtonCrearEstacionClick );
			// 
			// ButtonExportarEstaciones
			// 
			this.ButtonExportarEstaciones.Location = new System.Drawing.Point ( 120, 145 );
			this.ButtonExportarEstaciones.Name = "ButtonExportarEstaciones";
			this.ButtonExportarEstaciones.Size = new System.Drawing.Size ( 100, 34 );
			this.ButtonExportarEstaciones.TabIndex = 2;
			this.ButtonExportarEstaciones.Text = "Exportar";
			this.ButtonExportarEstaciones.UseVisualStyleBackColor = true;
			this.ButtonExportarEstaciones.Click += new System.EventHandler ( this.ButtonExportarEstacionesClick );
			// 
			// label1
			// 
			this.label1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.label1.Location = new System.Drawing.Point ( 113, 145 );
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size ( 1, 34 );
			this.label1.TabIndex = 3;
			// 
			// ButtonImportarEstaciones
			// 
			this.ButtonImportarEstaciones.Location = new System.Drawing.Point ( 226, 145 );
			this.ButtonImportarEstaciones.Name = "ButtonImportarEstaciones";
			this.ButtonImportarEstaciones.Size = new System.Drawing.Size ( 100, 34 );
			this.ButtonImportarEstaciones.TabIndex = 4;
			this.ButtonImportarEstaciones.Text = "Importar";
			this.ButtonImportarEstaciones.UseVisualStyleBackColor = true;
			this.ButtonImportarEstaciones.Click += new System.EventHandler ( this.ButtonImportarEstacionesClick );
			// 
			// ButtonAceptar
			// 
			this.ButtonAceptar.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.ButtonAceptar.Location = new System.Drawing.Point ( 536, 146 );
			this.ButtonAceptar.Name = "ButtonAceptar";
			this.ButtonAceptar.Size = new System.Drawing.Size ( 100, 34 );
			this.ButtonAceptar.TabIndex = 5;
			this.ButtonAceptar.Text = "Aceptar";
			this.ButtonAceptar.UseVisualStyleBackColor = true;
			this.ButtonAceptar.Click += new System.EventHandler ( this.ButtonAceptarClick );
			// 
			// ButtonCancelar
			// 
			this.ButtonCancelar.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.ButtonCancelar.Location = new System.Drawing.Point ( 642, 146 );
			this.ButtonCancelar.Name = "ButtonCancelar";
			this.ButtonCancelar.Size = new System.Drawing.Size ( 100, 34 );
			this.ButtonCancelar.TabIndex = 6;
			this.ButtonCancelar.Text = "Cancelar";
			this.ButtonCancelar.UseVisualStyleBackColor = true;
			// 
			// Column1
			// 
			this.Column1.Frozen = true;
			this.Column1.HeaderText = "";
			this.Column1.MinimumWidth = 25;
			this.Column1.Name = "Column1";
			this.Column1.ReadOnly = true;
			this.Column1.Resizable = System.Windows.Forms.DataGridViewTriState.False;
			this.Column1.Width = 25;
			// 
			// Column2
			// 
			DataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			this.Column2.DefaultCellStyle = DataGridViewCellStyle3;
			this.Column2.Frozen = true;
			this.Column2.HeaderText = "Clave";
			this.Column2.MinimumWidth = 60;
			this.Column2.Name = "Column2";
			this.Column2.ReadOnly = true;
			this.Column2.Resizable = System.Windows.Forms.DataGridViewTriState.False;
			this.Column2.Width = 60;
			// 
			// Column3
			// 
			DataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			this.Column3.DefaultCellStyle = DataGridViewCellStyle4;
			this.Column3.Frozen = true;
			this.Column3.HeaderText = "Nombre";
			this.Column3.MinimumWidth = 125;
			this.Column3.Name = "Column3";
			this.Column3.ReadOnly = true;
			this.Column3.Resizable = System.Windows.Forms.DataGridViewTriState.False;
			this.Column3.Width = 125;
			// 
			// Column4
			// 
			DataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			this.Column4.DefaultCellStyle = DataGridViewCellStyle5;
			this.Column4.Frozen = true;
			this.Column4.HeaderText = "Estado";
			this.Column4.MinimumWidth = 100;
			this.Column4.Name = "Column4";
			this.Column4.ReadOnly = true;
			this.Column4.Resizable = System.Windows.Forms.DataGridViewTriState.False;
			// 
			// Column5
			// 
			DataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			this.Column5.DefaultCellStyle = DataGridViewCellStyle6;
			this.Column5.Frozen = true;
			this.Column5.HeaderText = "Municipio";
			this.Column5.MinimumWidth = 100;
			this.Column5.Name = "Column5";
			this.Column5.ReadOnly = true;
			this.Column5.Resizable = System.Windows.Forms.DataGridViewTriState.False;
			// 
			// Column6
			// 
			DataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			this.Column6.DefaultCellStyle = DataGridViewCellStyle7;
			this.Column6.Frozen = true;
			this.Column6.HeaderText = "Estatus";
			this.Column6.MinimumWidth = 85;
			this.Column6.Name = "Column6";
			this.Column6.ReadOnly = true;
			this.Column6.Resizable = System.Windows.Forms.DataGridViewTriState.False;
			this.Column6.Width = 85;
			// 
			// Column10
			// 
			DataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			this.Column10.DefaultCellStyle = DataGridViewCellStyle8;
			this.Column10.Frozen = true;
			this.Column10.HeaderText = "Altura";
			this.Column10.MinimumWidth = 75;
			this.Column10.Name = "Column10";
			this.Column10.ReadOnly = true;
			this.Column10.Resizable = System.Windows.Forms.DataGridViewTriState.False;
			this.Column10.Width = 75;
			// 
			// Column11
			// 
			this.Column11.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			DataGridViewCellStyle9.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			this.Column11.DefaultCellStyle = DataGridViewCellStyle9;
			this.Column11.HeaderText = "No. Datos";
			this.Column11.MinimumWidth = 85;
			this.Column11.Name = "Column11";
			this.Column11.ReadOnly = true;
			this.Column11.Resizable = System.Windows.Forms.DataGridViewTriState.False;
			// 
			// Column12
			// 
			this.Column12.HeaderText = "";
			this.Column12.MinimumWidth = 22;
			this.Column12.Name = "Column12";
			this.Column12.Resizable = System.Windows.Forms.DataGridViewTriState.False;
			this.Column12.Width = 22;
			// 
			// Column13
			// 
			DataGridViewCellStyle10.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			DataGridViewCellStyle10.BackColor = System.Drawing.Color.Red;
			DataGridViewCellStyle10.Font = new System.Drawing.Font ( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( ( byte ) ( 0 ) ) );
			DataGridViewCellStyle10.ForeColor = System.Drawing.Color.White;
			this.Column13.DefaultCellStyle = DataGridViewCellStyle10;
			// A flat style lets the red background and white bold "X" of the delete buttons show.
			this.Column13.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.Column13.HeaderText = "";
			this.Column13.MinimumWidth = 22;
			this.Column13.Name = "Column13";
			this.Column13.Resizable = System.Windows.Forms.DataGridViewTriState.False;
			this.Column13.Width = 22;
			// 
			// FormularioParaMisEstaciones
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF ( 7F, 15F );
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size ( 749, 187 );
			this.Controls.Add ( this.ButtonCancelar );
			this.Controls.Add ( this.ButtonAceptar );
			this.Controls.Add ( this.ButtonImportarEstaciones );
			this.Controls.Add ( this.label1 );
			this.Controls.Add ( this.ButtonExportarEstaciones );
			this.Controls.Add ( this.ButtonCrearEstacion );
			this.Controls.Add ( this.GroupBox );
			this.Font = new System.Drawing.Font ( "Microsoft Sans Serif", 9F );
			this.Icon = ((System.Drawing.Icon)(ComponentResourceManager.GetObject ( "$this.Icon" )));
			this.MaximizeBox = false;
			// Equal minimum and maximum sizes keep the dialog at a fixed 765 by 225 pixels.
			this.MaximumSize = new System.Drawing.Size ( 765, 225 );
			this.MinimumSize = new System.Drawing.Size ( 765, 225 );
			this.Name = "FormularioParaMisEstaciones";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Mis Estaciones";
			this.GroupBox.ResumeLayout ( false );
			((System.ComponentModel.ISupportInitialize)(this.DataGridViewEstaciones)).EndInit ( );
			this.ResumeLayout ( false );

		}
		#endregion

	}
}
