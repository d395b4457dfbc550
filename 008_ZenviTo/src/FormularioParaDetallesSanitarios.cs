/*
 * Shows a dialog for browsing a fixed catalog of drawing details, grouped by collection, with
 * thumbnails taken from embedded PNG resources. It downloads the chosen .dwg into a temp cache
 * before letting it be inserted. The constructor builds the tree and stores each leaf's catalog,
 * image list and relative URL folder in the node's Tag. Selecting a leaf fills the list view, and
 * selecting an item sets Code and Url. That choice also switches the main button between
 * "Descargar" and "Insertar", depending on whether a non-empty cached file exists. Downloads run
 * through WebClient, and the progress and completion handlers update the UI through Invoke.
 */
using System;
using System.ComponentModel;
using System.Threading;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using System.IO;
using System.Net;
using BraroMex;

namespace ZenviTo
{
	internal class FormularioParaDetallesSanitarios : Form
	{
		#region ATRIBUTOS Y CONSTANTES

		// The address is a setting: the environment variable GALDANEX_DETALLES, or else the value here.
		private static readonly string WEB_SERVER = Environment.GetEnvironmentVariable("GALDANEX_DETALLES") ?? "https://planos.example/assets/dwgs/sanitario/";

		/// <summary>
		/// Column indexes into each catalog row: the key is used as image key, resource name and
		/// remote file name; the description is the list item text.
		/// </summary>
		private const int CLAVE = 0;
		private const int DESCRIPCION = 1;

		/// <summary>
		/// Key of the selected list item; it names both the cached file and the last segment of the
		/// download URL.
		/// </summary>
		private string Code;
		/// <summary>
		/// Holds the relative folder after a tree selection and is rebuilt into the full download
		/// URL when a list item is selected.
		/// </summary>
		private string Url;
		private bool DownloadCancelled;

		private GroupBox groupBox1;
		private Button ButtonCerrar;
		private Button ButtonInsertar;
		private ProgressBar ProgressBarDownload;
		private Label LabelDownload;
		private TableLayoutPanel tableLayoutPanel1;
		private PictureBox pictureBox1;
		private TreeView TreeView;
		private GroupBox GroupBox;
		private ListView ListView;
		private Button ButtonLimpiarCache;

		private IContainer components = null;

		/// <summary>
		/// Each row is {key, description}; a key must match an embedded PNG resource, or building
		/// the tree in the constructor throws.
		/// </summary>
		private readonly string[][] Mapas2007_Cap2 = new[]
		{
			new[]{"PC_150_D30_D76","Pozo con Caída hasta 150 para D30 a D76"},
			new[]{"PC_200_D20_D25","Pozo con Caída hasta 200 para D20 a D25"},
			new[]{"PCE_D91_D244","Pozo con Caída Escalonada D91 a D244"},
			new[]{"PD_45_D152_D305","Pozo de Deflexión hasta 45 para D152 a D305"},
			new[]{"PVC_1","Pozo de Visita Común 1"},
			new[]{"PVC_2","Pozo de Visita Común 2"},
			new[]{"PVC_D183_D213_D244","Pozo de Visita para Colectores de D183, D213 y D244"},
			new[]{"PVC_D244","Pozo de Visita para Colectores de D244"},
			new[]{"PVC_T1_D122","Pozo de Visita Caja Tipo 1 D122"},
			new[]{"PVCU_T1_D152","Pozo de Visita Caja Unión Tipo 1 D152"},
			new[]{"PVCU_T1_D183_D213","Pozo de Visita Caja Unión Tipo 1 D183 a D213"},
			new[]{"PVCU_T2_D213","Pozo de Visita Caja Unión Tipo 2 D213"},
			new[]{"PVDC_183","Pozo de Visita para Dos Colectores de 1,83"},
			new[]{"PVE_E1","Pozo de Visita Espacial E1"},
			new[]{"PVE_E2","Pozo de Visita Espacial E2"},
			new[]{"PVTC_2_D152_D183","Pozo de Visita Tipo Caja 2 D152 a D183"},
			new[]{"PVTC_D150_D305","Pozo de Visita Tipo Caja D150 a D305"},
		};
		private readonly string[][] Mapas2007_Cap4 = new[]
		{
			new[]{ "BTC", "Brocal y Tapa Concreto" },
			new[]{ "BT_Fo_Fo", "Brocal y Tapa Fo Fo" },
			new[]{ "TRPV", "Tapas Removibles para Pozo de Visita" },
		};
		private readonly string[][] Mapas2007_Cap5 = new[]
		{
			new[]{ "BT_I_II", "Bocas de Tormenta Tipo I y II" },
			new[]{ "CCT_I_IV", "Coladeras sobre Conductos Tipo I al IV" },
			new[]{ "CP", "Coladera de Piso" },
			new[]{ "CPB", "Coladeras de Piso y Banqueta" },
			new[]{ "ICPB", "Isómetricos Coladeras de Piso y Banqueta" }
		};
		private readonly string[][] Mapas2007_Cap6 = new[]
		{
			new[]{ "EDE_D76", "Estructura de Descarga Esviajada hasta D76" },
			new[]{ "ED_D200_D300", "Estructura de Descarga de D200 a D300" },
		};
		private readonly string[][] Mapas2007_Cap8 = new[]
		{
			new[]{ "SIC", "Sifón Invertido Conducto" },
			new[]{ "SID", "Sifón Invertido Paso a Desnivel" },
			new[]{ "SIR", "Sifón Invertido Rio" },
		};

		private readonly string[][] Mapas2015 = new[]
		{
			new[]{ "BTB_1", "Boca de Tormenta de Banqueta 1" },
			new[]{ "BTB_2", "Boca de Tormenta de Banqueta 2" },
			new[]{ "BTM", "Boca de Tormenta Mixta" },
			new[]{ "BTP_105_75_1", "Boca de Tormenta de Piso 105x75 1" },
			new[]{ "BTP_105_75_2", "Boca de Tormenta Piso 105x75 2" },
			new[]{ "CC", "Cuneta de Concreto" },
			new[]{ "ECD_1", "Estructura de Captación y Descarga 1" },
			new[]{ "ECD_2", "Estructura de Captación y Descarga 2" },
			new[]{ "ECD_3", "Estructura de Captación y Descarga 3" },
			new[]{ "EP", "Especificaciones Planos" },
			new[]{ "LTV", "Localización de Tubería en Vialidad" },
			new[]{ "PVC_1", "Pozo de Visita Común 1" },
			new[]{ "PVC_2", "Pozo de Visita Común 2" },
			new[]{ "PVE", "Pozo de Visita Especial" },
			new[]{ "PVP_FV", "Pozo de Visita Prefabricado con Fibra de Vidrio" },
			new[]{ "PVTC", "Pozo de Visita Tipo Caja" },
			new[]{ "RBTB", "Registro para Boca de Tormenta de Banqueta" },
			new[]{ "RP", "Rejilla de Piso" },
			new[]{ "UBT", "Ubicación de Bocas de Tormenta" },
			new[]{ "VB", "Vado por Banqueta" },
		};

		private readonly string[][] ADS_StormTech = new[]
		{
			new[]{ "AC_ST", "Accesorios Stormtech" },
			new[]{ "MC_4500", "Modelo MC 4500" },
			new[]{ "MC_3500", "Modelo MC 3500" },
			new[]{ "SC_780", "Modelo SC 780" },
			new[]{ "SC_740", "Modelo SC 740" },
			new[]{ "SC_310", "Modelo SC 310" },
			new[]{ "SC_160", "Modelo SC 160" },
		};
		private readonly string[][] ADS_Pozos = new[]
		{
			new[]{ "CPWCS", "Conexión a Pozo Waterstop Colado en Sitio" },
			new[]{ "CPWG", "Conexión a Pozo Waterstop con GROUT" },
		};
		private readonly string[][] ADS_Tuberias = new[]
		{
			new[]{ "AC_FA", "Accesorios Fabricados" },
			new[]{ "AC_IN", "Accesorios Inyectados" },
			new[]{ "ADAPTADORES", "Adaptadores" },
			new[]{ "ARFT_PEADC", "Anclaje para Relleno Fluido en Tubería PEAD Corrugado" },
			new[]{ "CO_MU", "Componentes Múltiples" },
			new[]{ "COPLES", "Coples" },
			new[]{ "SALIDAS", "Salidas" },
			new[]{ "SZTP_PEADC", "Sección Zanja de Tubería Paralela PEAD Corrugado" },
			new[]{ "SZT_PEADC", "Sección Zanja Tubo PEAD Corrugado" },
			new[]{ "SZVFT_PEADC", "Sección Zanja Vías Ferreas Tubo PEAD Corrugado" },
			new[]{ "TAPONES", "Tapones" },
			new[]{ "TEES_FA", "Tees Fabricadas" },
			new[]{ "WYES_FA", "Wyes Fabricadas" },
		};

		private readonly string[][] OTEK = new[]
		{
			new[]{ "BT_PV", "Brocal y Tapa para Pozo de Visita" },
			new[]{ "IT_PRFV", "Iinstalación de Tubería de PRFV" },
			new[]{ "RI_PRFV", "Recomendaciones de Instalación para PRFV" },
			new[]{ "T_PRFV_CO_EN", "Tubo PRFV Con Cople Enchufado" },
		};

		private readonly string[][] SITMA_AguaPotable = new[]
		{
			new[]{ "CA_ME_EX", "Caja para Medidor Extendida" },
			new[]{ "CA_ME_SE", "Caja para Medidor Sencilla" },
			new[]{ "CA_VA", "Caja de Válvulas" },
			new[]{ "CO_HI", "Conexiones para Hidrotoma" },
		};
		private readonly string[][] SITMA_Alcantarillado = new[]
		{
			new[]{ "R_50_50", "Rejilla 50x50" },
			new[]{ "RE_66_55", "Rejilla 66x55" },
			new[]{ "TA_BR_H15", "Tapa y Brocal H-15" },
			new[]{ "TA_BRO_H20", "Tapa y Brocal H-20" },
			new[]{ "TA_BRO_H25", "Tapa y Brocal H-25" },
			new[]{ "TA_RE_SA", "Tapa Registro Sanitario" },
		};
		private readonly string[][] SITMA_RedElectrica = new[]
		{
			new[]{ "RE_EL_40_40", "Registro Eléctrico 40x40" },
		};

		private readonly string[][] TUBOCRETO_Cajones = new[]
		{
			new[]{ "CA_PRE_CO_4_7", "Cajones Prefabricados de Concreto de 4 a 7 m" },			
			new[]{ "CA_PRE_CON_1_4", "Cajones Prefabricados de Concreto de 1 a 4 m" },
		};
		private readonly string[][] TUBOCRETO_TuboSimple = new[]
		{
			new[]{ "IN_MU_TCS", "Instalación Múltiple para Tubo de Concreto Simple" },
			new[]{ "IN_SI_TCS", "Instalación Simple para Tubo de Concreto Simple" },
		};

		#endregion

		/// <summary>
		/// Tree nodes are fully built here, including every image list, so every thumbnail resource
		/// is loaded once when the form opens.
		/// </summary>
		internal FormularioParaDetallesSanitarios()
		{
			InitializeComponent();

			// The assignment inside the array initializer yields the same node, so "Capítulo 2" is
			// both added as a child and set as the selected node.
			TreeView.Nodes.Add(new TreeNode("MAPAS 2007", new[]{
			TreeView.SelectedNode = CargarImagenes(new TreeNode("Capítulo 2"), Mapas2007_Cap2, "Mapas2007.Cap2", "MAPAS2007/CAP2/"),
			CargarImagenes(new TreeNode("Capítulo 4"), Mapas2007_Cap4, "Mapas2007.Cap4", "MAPAS2007/CAP4/"),
			CargarImagenes(new TreeNode("Capítulo 5"), Mapas2007_Cap5, "Mapas2007.Cap5", "MAPAS2007/CAP5/"),
			CargarImagenes(new TreeNode("Capítulo 6"), Mapas2007_Cap6, "Mapas2007.Cap6", "MAPAS2007/CAP6/"),
			CargarImagenes(new TreeNode("Capítulo 8"), Mapas2007_Cap8, "Mapas2007.Cap8", "MAPAS2007/CAP8/"),
			}));
			// Collections without sub-chapters are added as leaves directly, so the top-level node
			// itself carries the Tag.
			TreeView.Nodes.Add(CargarImagenes(new TreeNode("MAPAS 2015"), Mapas2015, "Mapas2015", "MAPAS2015/"));
			TreeView.Nodes.Add(new TreeNode("ADS", new[]{
			CargarImagenes(new TreeNode("StormTech"), ADS_StormTech, "ADS.Stormtech", "ADS/STORMTECH/"),
			CargarImagenes(new TreeNode("Pozos"), ADS_Pozos, "ADS.Pozos", "ADS/POZOS/"),
			CargarImagenes(new TreeNode("Tuberías"), ADS_Tuberias, "ADS.Tuberias", "ADS/TUBERIAS/"),
			}));
			TreeView.Nodes.Add(CargarImagenes(new TreeNode("O-Tek"), OTEK, "OTEK", "OTEK/"));
			TreeView.Nodes.Add(new TreeNode("SITMA", new[]{
			CargarImagenes(new TreeNode("Agua Potable"), SITMA_AguaPotable, "SITMA.AguaPotable", "SITMA/AGUA_POTABLE/"),
			CargarImagenes(new TreeNode("Alcantarillado"), SITMA_Alcantarillado, "SITMA.Alcantarillado", "SITMA/ALCANTARILLADO/"),
			CargarImagenes(new TreeNode("Red Eléctrica"), SITMA_RedElectrica, "SITMA.RedElectrica", "SITMA/RED_ELECTRICA/"),
			}));
			TreeView.Nodes.Add(new TreeNode("TUBOCRETO", new[]{
			CargarImagenes(new TreeNode("Cajones"), TUBOCRETO_Cajones, "TUBOCRETO.Cajones", "TUBOCRETO/CAJONES/"),
			CargarImagenes(new TreeNode("Tubo Simple"), TUBOCRETO_TuboSimple, "TUBOCRETO.TuboSimple", "TUBOCRETO/TUBO_SIMPLE/"),
			}));
		}


		/*******************
		 * PROPIEDADES
		 *******************/

		internal string Archivo => Path.GetTempPath() + "GALDANEX/" + Code;

		/// <summary>
		/// Example: with Code "BTC" this is the temp path plus "GALDANEX/BTC.dwg", which is the
		/// download destination and the cache check target.
		/// </summary>
		private string ArchivoCache => Archivo + ".dwg";

		/*******************
		 * PRIVADOS
		 *******************/

		private TreeNode CargarImagenes(TreeNode TreeNode, string[][] Catalogo, string Path, string Url)
		{
			// Thumbnails are sized to the list view's tile size (175x100 as set in
			// InitializeComponent).
			ImageList ImageList = new ImageList{ ImageSize = new Size(ListView.TileSize.Width, ListView.TileSize.Height) };

			foreach(string[] Mapa in Catalogo)
				ImageList.Images.Add(Mapa[CLAVE], new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("ZenviTo.Resources.Imagenes.Detalles." + Path + "." + Mapa[CLAVE] + ".png")));

			// TreeViewAfterSelect casts this Tag back to exactly Tuple<string[][], ImageList,
			// string>, so the element order and types must stay in step.
			TreeNode.Tag = Tuple.Create(Catalogo, ImageList, Url);

			return TreeNode;
		}

		/// <summary>
		/// Fills a list view directly, using a fixed 150x100 image size and putting the URL folder
		/// in the list view's Tag.
		/// </summary>
		private void CargarImagenes(ListView ListView, string[][] Catalogo, string Path, string Url)
		{
			ImageList ImageList = new ImageList{ ImageSize = new Size(150, 100) };

			foreach(string[] Mapa in Catalogo)
				ImageList.Images.Add(Mapa[CLAVE], new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("ZenviTo.Resources.Imagenes.Detalles." + Path + "." + Mapa[CLAVE] + ".png")));

			ListView.LargeImageList = ImageList;
			ListView.Tag = Url;
			foreach(string[] Mapa in Catalogo)
				ListView.Items.Add(Mapa[DESCRIPCION], Mapa[CLAVE]);
		}

		private void TreeViewAfterSelect(object Object, TreeViewEventArgs TreeViewEventArgs)
		{
			// Branch nodes such as "MAPAS 2007" have children and no Tag, so only leaves
			// repopulate the list.
			if(TreeView.SelectedNode.Nodes.Count > 0)
				return;
			if(TreeView.SelectedNode.Tag == null)
				return;

			var Algo = TreeView.SelectedNode.Tag as Tuple<string[][], ImageList, string>;
			string[][] Catalogo = Algo.Item1;
			ImageList ImageList = Algo.Item2;
			Url = Algo.Item3;

			// FullPath joins node texts with the default "\" separator. For example,
			// "ADS\StormTech" becomes "ADS.StormTech" and then "ADS - StormTech".
			GroupBox.Text = TreeView.SelectedNode.FullPath.Replace('\\', '.').Replace(".", " - ");
			ListView.Items.Clear();
			ListView.LargeImageList = ImageList;
			// The folder is kept in ListView.Tag because ListViewSelectedIndexChanged rebuilds Url
			// from it rather than from the field.
			ListView.Tag = Url;
			// Each item's image key is the catalog key, which is how the selection handler
			// recovers Code.
			foreach(string[] Mapa in Catalogo)
				ListView.Items.Add(Mapa[DESCRIPCION], Mapa[CLAVE]);
		}

		private void ListViewSelectedIndexChanged(object Object, EventArgs EventArgs)
		{
			ListView Control = Object as ListView;

			if(Control.SelectedItems.Count > 0)
			{
				// Example: Tag "ADS/POZOS/" and key "CPWG" give WEB_SERVER + "ADS/POZOS/CPWG.dwg".
				Url = Convert.ToString(Control.Tag);
				Code = Control.SelectedItems[0].ImageKey;
				Url = WEB_SERVER + Url + Code + ".dwg";

				// The folder must exist before DownloadFileAsync writes into it, and
				// ButtonLimpiarCacheClick can delete it at any time.
				if(!Directory.Exists(Path.GetTempPath() + "GALDANEX"))
					Directory.CreateDirectory(Path.GetTempPath() + "GALDANEX");
				// A zero-length file counts as not cached, so an empty leftover forces a fresh
				// download.
				if(File.Exists(ArchivoCache) && new FileInfo(ArchivoCache).Length > 0)
					ButtonInsertar.Text = "Insertar";
				else
					ButtonInsertar.Text = "Descargar";
				// Following ButtonCerrar keeps the button disabled while a download is running,
				// even if the user picks another item.
				ButtonInsertar.Enabled = ButtonCerrar.Enabled;
			}
			else
			{
				// No selection, for example during the deselect step of a selection change, leaves
				// nothing to insert.
				ButtonInsertar.Text = "Insertar";
				ButtonInsertar.Enabled = false;
			}
		}

		private void ButtonInsertarClick(object Object, EventArgs EventArgs)
		{
			// The button text works as the state, so the strings here must match those set
			// elsewhere in this class.
			switch(ButtonInsertar.Text)
			{
				case "Insertar":
					// Closing with OK signals that the cached file for Code (see Archivo) is ready
					// to use.
					this.DialogResult = DialogResult.OK;
					this.Close();
					break;
				case "Descargar":
					if(GALDANEX.WebService.IsConnected)
					{
						WebClient WebClient = new WebClient();

						WebClient.DownloadProgressChanged += Downloading;
						WebClient.DownloadFileCompleted += Completed;

						// Both buttons stay disabled until Completed runs, which keeps the user
						// from starting a second download mid-transfer; the close box still closes.
						ButtonInsertar.Enabled = false;
						ButtonCerrar.Enabled = false;
						ProgressBarDownload.Visible = true;
						LabelDownload.Visible = true;

						DownloadCancelled = false;
						Cursor = Cursors.WaitCursor;
						// The path is copied before the thread starts, so a later change to Code
						// cannot redirect this download. It is also passed as UserState so that
						// Completed knows which file to delete.
						string Destino = ArchivoCache;
						// DownloadFileAsync returns at once, and the thread only issues the call.
						// Errors raised while starting, such as a malformed URI, are reported
						// through SendException.
						new Thread(() => {
							try
							{
								// The events of a call started from this thread may arrive off the
								// UI thread, which is why both handlers marshal through Invoke.
								WebClient.DownloadFileAsync(new Uri(Url), Destino, Destino);
							}
							catch(Exception Ex)
							{
								GALDANEX.WebService.SendException(Assembly.GetExecutingAssembly(), Ex, this, null);
							}
						}).Start();
					}
					else
						MyMessageBox.Show("Internet", "Es necesario estar Conectado a Internet.", MyMessageBoxIcon.Warning);
					break;
			}
		}

		private void Downloading(object Object, DownloadProgressChangedEventArgs DownloadProgressChangedEventArgs)
		{
			try
			{
				// Both the minimum and the value are set on the UI thread. ProgressPercentage runs
				// from 0 to 100, matching the bar's default range.
				Invoke((MethodInvoker)(() => {
					ProgressBarDownload.Minimum = 0;
					ProgressBarDownload.Value = DownloadProgressChangedEventArgs.ProgressPercentage;
					LabelDownload.Text = "Descargando... (" + DownloadProgressChangedEventArgs.ProgressPercentage + "%)";
				}));
			}
			catch(Exception Ex)
			{
				GALDANEX.WebService.SendException(Assembly.GetExecutingAssembly(), Ex, this, null);
			}
		}

		private void Completed(object Object, AsyncCompletedEventArgs AsyncCompletedEventArgs)
		{
			try
			{
				Invoke((MethodInvoker)(() => {
					// A failed or cancelled transfer can leave a partial file, and it is deleted
					// so that the cache check does not treat it as a finished download.
					if((AsyncCompletedEventArgs.Error != null || AsyncCompletedEventArgs.Cancelled) && File.Exists(Convert.ToString(AsyncCompletedEventArgs.UserState)))
						File.Delete(Convert.ToString(AsyncCompletedEventArgs.UserState));
					// All download UI is reset whatever the outcome, and both buttons are
					// re-enabled.
					ProgressBarDownload.Value = ProgressBarDownload.Maximum;
					ProgressBarDownload.Visible = false;
					LabelDownload.Visible = false;
					ButtonInsertar.Enabled = true;
					ButtonCerrar.Enabled = true;
					Cursor = Cursors.Default;
					ButtonInsertar.Text = "Insertar";
					// Re-running the selection handler recomputes the button text from the cache.
					// If the file was just deleted it goes back to "Descargar", overriding the
					// "Insertar" set above.
					ListViewSelectedIndexChanged(ListView, EventArgs.Empty);
				}));
			}
			catch(Exception Ex)
			{
				GALDANEX.WebService.SendException(Assembly.GetExecutingAssembly(), Ex, this, null);
			}
		}

		private void ButtonCancelarClick(object Object, EventArgs EventArgs)
		{

		}

		private void ButtonLimpiarCacheClick(object Object, EventArgs EventArgs)
		{
			try
			{
				// The chained assignment deselects the item and disables the button with the same
				// false value. Deselecting raises SelectedIndexChanged, which briefly sets the
				// text to "Insertar".
				if(ListView.SelectedItems.Count>0)
					ButtonInsertar.Enabled = ListView.SelectedItems[0].Selected = false;
				// The text is forced back afterwards, so the next selection starts from
				// "Descargar" until the cache check runs again.
				ButtonInsertar.Text = "Descargar";
				// Removes the whole GALDANEX temp folder with everything in it; it is recreated on
				// the next selection.
				if(Directory.Exists(Path.GetTempPath() + "GALDANEX"))
					Directory.Delete(Path.GetTempPath() + "GALDANEX", true);
			}
			catch(Exception Ex)
			{
				// Any I/O error, such as a file still held open, is only shown to the user. The
				// folder may then be partly deleted.
				MessageBox.Show(Ex.Message + ": " + Ex.StackTrace);
			}
		}

		/// <summary>
		/// Disposes the designer container, then the form and its controls through the base class.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the fixed-size layout: the logo and tree sit in the left column, and the list
		/// group spans both rows on the right. This method also wires the AfterSelect,
		/// SelectedIndexChanged and two click handlers. ButtonCerrar closes the dialog with Cancel
		/// through its DialogResult, without a handler.
		/// </summary>
		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(FormularioParaDetallesSanitarios));
			groupBox1 = new GroupBox();
			tableLayoutPanel1 = new TableLayoutPanel();
			pictureBox1 = new PictureBox();
			TreeView = new TreeView();
			GroupBox = new GroupBox();
			ListView = new ListView();
			ButtonCerrar = new Button();
			ButtonInsertar = new Button();
			ProgressBarDownload = new ProgressBar();
			LabelDownload = new Label();
			ButtonLimpiarCache = new Button();
			groupBox1.SuspendLayout();
			tableLayoutPanel1.SuspendLayout();
			((ISupportInitialize)pictureBox1).BeginInit();
			GroupBox.SuspendLayout();
			SuspendLayout();
			// 
			// groupBox1
			// 
			groupBox1.Controls.Add(tableLayoutPanel1);
			groupBox1.Location = new Point(7, 7);
			groupBox1.Name = "groupBox1";
			groupBox1.Size = new Size(890, 373);
			groupBox1.TabIndex = 0;
			groupBox1.TabStop = false;
			groupBox1.Text = "Catálogo de Bloques";
			// 
			// tableLayoutPanel1
			// 
			tableLayoutPanel1.ColumnCount = 2;
			tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 150F));
			tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
			tableLayoutPanel1.Controls.Add(pictureBox1, 0, 0);
			tableLayoutPanel1.Controls.Add(TreeView, 0, 1);
			tableLayoutPanel1.Controls.Add(GroupBox, 1, 0);
			tableLayoutPanel1.Dock = DockStyle.Fill;
			tableLayoutPanel1.Location = new Point(3, 17);
			tableLayoutPanel1.Name = "tableLayoutPanel1";
			tableLayoutPanel1.RowCount = 2;
			tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 17.84702F));
			tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 82.15298F));
			tableLayoutPanel1.Size = new Size(884, 353);
			tableLayoutPanel1.TabIndex = 1;
			// 
			// pictureBox1
			// 
			pictureBox1.BackgroundImage = Properties.Resources.HTPDULogo;
			pictureBox1.BackgroundImageLayout = ImageLayout.Zoom;
			pictureBox1.Dock = DockStyle.Fill;
			pictureBox1.Location = new Point(3, 3);
			pictureBox1.Name = "pictureBox1";
			pictureBox1.Size = new Size(144, 56);
			pictureBox1.TabIndex = 1;
			pictureBox1.TabStop = false;
			// 
			// TreeView
			// 
			TreeView.Dock = DockStyle.Fill;
			TreeView.Location = new Point(3, 65);
			TreeView.Name = "TreeView";
			TreeView.Size = new Size(144, 285);
			TreeView.TabIndex = 2;
			TreeView.AfterSelect += new TreeViewEventHandler(TreeViewAfterSelect);
			// 
			// GroupBox
			// 
			GroupBox.Controls.Add(ListView);
			GroupBox.Dock = DockStyle.Fill;
			GroupBox.Location = new Point(153, 3);
			GroupBox.Name = "GroupBox";
			tableLayoutPanel1.SetRowSpan(GroupBox, 2);
			GroupBox.Size = new Size(728, 347);
			GroupBox.TabIndex = 3;
			GroupBox.TabStop = false;
			GroupBox.Text = "MAPAS XYZ";
			// 
			// ListView
			// 
			ListView.Alignment = ListViewAlignment.Default;
			ListView.AutoArrange = false;
			ListView.Dock = DockStyle.Fill;
			ListView.HideSelection = false;
			ListView.Location = new Point(3, 17);
			ListView.MultiSelect = false;
			ListView.Name = "ListView";
			ListView.ShowGroups = false;
			ListView.Size = new Size(722, 327);
			ListView.TabIndex = 1;
			ListView.Tag = "";
			ListView.TileSize = new Size(175, 100);
			ListView.UseCompatibleStateImageBehavior = false;
			ListView.SelectedIndexChanged += new EventHandler(ListViewSelectedIndexChanged);
			// 
			// ButtonCerrar
			// 
			ButtonCerrar.DialogResult = DialogResult.Cancel;
			ButtonCerrar.Location = new Point(797, 386);
			ButtonCerrar.Name = "ButtonCerrar";
			ButtonCerrar.Size = new Size(100, 34);
			ButtonCerrar.TabIndex = 1;
			ButtonCerrar.Text = "Cerrar";
			ButtonCerrar.UseVisualStyleBackColor = true;
			// 
			// ButtonInsertar
			// 
			ButtonInsertar.Enabled = false;
			ButtonInsertar.Location = new Point(7, 386);
			ButtonInsertar.Name = "ButtonInsertar";
			ButtonInsertar.Size = new Size(100, 34);
			ButtonInsertar.TabIndex = 2;
			ButtonInsertar.Text = "Insertar";
			ButtonInsertar.UseVisualStyleBackColor = true;
			ButtonInsertar.Click += new EventHandler(ButtonInsertarClick);
			// 
			// ProgressBarDownload
			// 
			ProgressBarDownload.Location = new Point(113, 386);
			ProgressBarDownload.Name = "ProgressBarDownload";
			ProgressBarDownload.Size = new Size(250, 34);
			ProgressBarDownload.Step = 1;
			ProgressBarDownload.TabIndex = 3;
			ProgressBarDownload.Visible = false;
			// 
			// LabelDownload
			// 
			LabelDownload.Location = new Point(369, 386);
			LabelDownload.Name = "LabelDownload";
			LabelDownload.Size = new Size(211, 34);
			LabelDownload.TabIndex = 4;
			LabelDownload.Text = "Descargando (0%)";
			LabelDownload.TextAlign = ContentAlignment.MiddleLeft;
			LabelDownload.Visible = false;
			// 
			// ButtonLimpiarCache
			// 
			ButtonLimpiarCache.Location = new Point(692, 386);
			ButtonLimpiarCache.Name = "ButtonLimpiarCache";
			ButtonLimpiarCache.Size = new Size(99, 34);
			ButtonLimpiarCache.TabIndex = 5;
			ButtonLimpiarCache.Text = "Limpiar Caché";
			ButtonLimpiarCache.UseVisualStyleBackColor = true;
			ButtonLimpiarCache.Click += new EventHandler(ButtonLimpiarCacheClick);
			// 
			// FormularioParaDetallesSanitarios
			// 
			AutoScaleDimensions = new SizeF(7F, 15F);
			AutoScaleMode = AutoScaleMode.Font;
			BackColor = Color.White;
			ClientSize = new Size(909, 432);
			Controls.Add(ButtonLimpiarCache);
			Controls.Add(LabelDownload);
			Controls.Add(ProgressBarDownload);
			Controls.Add(ButtonInsertar);
			Controls.Add(ButtonCerrar);
			Controls.Add(groupBox1);
			Font = new Font("Microsoft Sans Serif", 9F);
			Icon = (Icon)resources.GetObject("$this.Icon");
			MaximizeBox = false;
			MaximumSize = new Size(925, 470);
			MinimumSize = new Size(925, 470);
			Name = "FormularioParaDetallesSanitarios";
			StartPosition = FormStartPosition.CenterScreen;
			Text = "Detalles Sanitarios";
			groupBox1.ResumeLayout(false);
			tableLayoutPanel1.ResumeLayout(false);
			((ISupportInitialize)pictureBox1).EndInit();
			GroupBox.ResumeLayout(false);
			ResumeLayout(false);
		}
	}
}
