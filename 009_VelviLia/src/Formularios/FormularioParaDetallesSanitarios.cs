/*
 * Shows a dialog listing drawing details by category. The user picks one, downloads its .dwg into
 * a cache folder under the temp path when no copy is there yet, and closes with OK once a cached
 * copy exists. The constructor turns each fixed key/label table into a tree node whose Tag carries
 * the table, its preview images and its server folder. Selecting a node fills the list view, and
 * selecting an item sets Code and Url and decides whether the action button reads "Insertar" or
 * "Descargar". The click handler switches on that button text, and the download handlers marshal
 * back to the UI thread and re-evaluate the current selection.
 */
#region Imports

using Dreambuild.AutoCAD;
using ZennoZa;
using GALDANEX;
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

#endregion Imports

namespace VelviLia.Formularios
{
    /// <summary>
    /// Dialog listing detail drawings by category. On OK, Code names the chosen drawing, and its
    /// file sits in the GALDANEX folder under the temp path as Code + ".dwg".
    /// </summary>
    internal class FormularioParaDetallesSanitarios : Form
    {
        // The address is a setting: the environment variable GALDANEX_DETALLES_PRESURIZADOS, or else the value here.
        private static readonly string WEB_SERVER = Environment.GetEnvironmentVariable("GALDANEX_DETALLES_PRESURIZADOS") ?? "https://downloads.example/assets/dwgs/presurizados/";
        /// <summary>
        /// Column indices into every catalog row: index 0 is the key and index 1 is the label shown
        /// under the preview.
        /// </summary>
        private const int CLAVE = 0;
        private const int DESCRIPCION = 1;

        /// <summary>
        /// Key of the last selected item. It names the embedded preview and the cached file, and it
        /// is not cleared when the selection goes away.
        /// </summary>
        private string Code;
        /// <summary>
        /// Holds the server folder of the current category after a node is picked, then the full
        /// download address once an item is picked.
        /// </summary>
        private string Url;
        private bool DownloadCancelled;

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button ButtonCerrar;
        private System.Windows.Forms.Button ButtonInsertar;
        private System.Windows.Forms.ProgressBar ProgressBarDownload;
        private System.Windows.Forms.Label LabelDownload;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.TreeView TreeView;
        private System.Windows.Forms.GroupBox GroupBox;
        private System.Windows.Forms.ListView ListView;
        private System.Windows.Forms.Button ButtonLimpiarCache;

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Cache path for Code without the ".dwg" extension that the existence check and the
        /// download add to this same path.
        /// </summary>
        internal string Archivo
        {
            get
            {
                return Path.GetTempPath() + "GALDANEX/" + Code;
            }
        }

        /// <summary>
        /// Each catalog row is {key, label}. The key names the embedded PNG, the ImageList entry,
        /// and the file both on the server and in the cache. All categories share one cache folder,
        /// so a key repeated in two catalogs would map to one cached file.
        /// </summary>
        private readonly string[][] AMANCO_WAVIN = new string[][]
        {
            new string[] { "ADAPTADOR_CAMPANA", "ADAPTADOR CAMPANA" },
            new string[] { "ADAPTADOR_ESPIGA", "ADAPTADOR ESPIGA" },
            new string[] { "CODO_45", "CODO 45°" },
            new string[] { "CODO_90", "CODO 90°" },
            new string[] { "COPLE_DE_REPARACION", "COPLE DE REPARACIÓN" },
            new string[] { "CRUZ", "CRUZ" },
            new string[] { "EXTREMIDAD_CAMPANA", "EXTREMIDAD CAMPANA" },
            new string[] { "EXTREMIDAD_ESPIGA", "EXTREMIDAD ESPIGA" },
            new string[] { "REDUCCION_CAMPANA", "REDUCCIÓN CAMPANA" },
            new string[] { "REDUCCION_ESPIGA", "REDUCCIÓN ESPIGA" },
            new string[] { "TAPON_CAMPANA", "TAPÓN CAMPANA" },
            new string[] { "TAPON_ESPIGA", "TAPÓN ESPIGA" },
            new string[] { "TEE", "TEE" },
        };

        private readonly string[][] NOTAS_HIDRAULICAS = new string[][]
        {
            new string[] { "DATOS_DE_PROYECTO", "DATOS DE PROYECTO" },
            new string[] { "DATOS_DE_PROYECTO_2", "DATOS DE PROYECTO 2" },
        };

        private readonly string[][] ZANJA = new string[][]
        {
            new string[] { "ATRAQUES_PARA_PIEZAS_ESPECIALES", "ATRAQUES PARA PIEZAS ESPECIALES" },
            new string[] { "SECCIONES_DE_EXCAVACION", "SECCIONES DE EXCAVACIÓN" },
            new string[] { "SECCION_ZANJA_CONSTRUIDA_TIPO", "SECCIÓN ZANJA CONSTRUIDA TIPO" },
            new string[] { "SECCION_ZANJA_PARA_DIAMETROS_DE_25_MM_A_250_MM", "SECCIÓN ZANJA PARA DIÁMETROS DE 25 MM (1) A 250 MM (10)" },
            new string[] { "SECCION_ZANJA_PARA_DIAMETROS_DE_300_MM_A_1370_MM", "SECCIÓN ZANJA PARA DIÁMETROS DE 300 MM (12) A 1370 MM (54)" },
            new string[] { "TUBERIA_EN_VIALIDADES", "TUBERÍA EN VIALIDADES" },
        };

        private readonly string[][] CAJA_DE_VALVULAS = new string[][]
        {
            new string[] { "CAJA_DE_OPERACION_PARA_VALVULAS_TIPO_I", "CAJA DE OPERACIÓN PARA VÁLVULAS TIPO I" },
            new string[] { "CAJA_DE_OPERACION_PARA_VALVULAS_TIPO_II", "CAJA DE OPERACIÓN PARA VÁLVULAS TIPO II" },
            new string[] { "CAJA_DE_OPERACION_PARA_VALVULAS_TIPO_III", "CAJA DE OPERACIÓN PARA VÁLVULAS TIPO III" },
            new string[] { "CAJA_DE_OPERACION_PARA_VALVULAS_TIPO_IV", "CAJA DE OPERACIÓN PARA VÁLVULAS TIPO IV" },
            new string[] { "CAJA_DE_OPERACION_PARA_VALVULAS_TIPO_IX", "CAJA DE OPERACIÓN PARA VÁLVULAS TIPO IX" },
            new string[] { "CAJA_DE_OPERACION_PARA_VALVULAS_TIPO_V", "CAJA DE OPERACIÓN PARA VÁLVULAS TIPO V" },
            new string[] { "CAJA_DE_OPERACION_PARA_VALVULAS_TIPO_VI", "CAJA DE OPERACIÓN PARA VÁLVULAS TIPO VI" },
            new string[] { "CAJA_DE_OPERACION_PARA_VALVULAS_TIPO_VII", "CAJA DE OPERACIÓN PARA VÁLVULAS TIPO VII" },
            new string[] { "CAJA_DE_OPERACION_PARA_VALVULAS_TIPO_VIII", "CAJA DE OPERACIÓN PARA VÁLVULAS TIPO VIII" },
            new string[] { "CAJA_DE_OPERACION_PARA_VALVULAS_TIPO_X", "CAJA DE OPERACIÓN PARA VÁLVULAS TIPO X" },
            new string[] { "CAJA_DE_OPERACION_PARA_VALVULAS_TIPO_XI", "CAJA DE OPERACIÓN PARA VÁLVULAS TIPO XI" },
            new string[] { "CAJA_DE_OPERACION_PARA_VALVULAS_TIPO_XII", "CAJA DE OPERACIÓN PARA VÁLVULAS TIPO XII" },
            new string[] { "CAJA_DE_OPERACION_PARA_VALVULAS_TIPO_XIII", "CAJA DE OPERACIÓN PARA VÁLVULAS TIPO XIII" },
            new string[] { "CONJUNTO_DE_CAJAS_DE_OPERACION_PARA_VALVULAS", "CONJUNTO DE CAJAS DE OPERACIÓN PARA VÁLVULAS" },
            new string[] { "DETALLE_TIPO_DE_CAJA_DE_OPERACION_PARA_VALVULAS", "DETALLE TIPO DE CAJA DE OPERACIÓN PARA VÁLVULAS" },
            new string[] { "DETALLE_TIPO_DE_CAJA_DE_OPERACION_PARA_VALVULAS_PLANTA_Y_ELEVACION", "DETALLE TIPO DE CAJA DE OPERACIÓN PARA VÁLVULAS PLANTA Y ELEVACIÓN" },
            new string[] { "MARCO_Y_TAPA_PARA_CAJA_DE_VALVULAS", "MARCO Y TAPA PARA CAJA DE VÁLVULAS" },
        };

        private readonly string[][] TOMA_DOMICILIARIA = new string[][]
        {
            new string[] { "REGISTRO_DE_PLASTICO", "REGISTRO DE PLÁSTICO" },
            new string[] { "TOMA_DOMICILIARIA_TIPO", "TOMA DOMICILIARIA TIPO" },
        };

        private readonly string[][] HIDRANTES_Y_VALVULAS = new string[][]
        {
            new string[] { "DESFOGUE_EN_TUBERIAS", "DESFOGUE EN TUBERÍAS" },
            new string[] { "HIDRANTE_CONTRA_INCENDIO_4", "HIDRANTE CONTRA INCENDIO (4 ∅)" },
            new string[] { "HIDRANTE_CONTRA_INCENDIO_TIPO_POSTE", "HIDRANTE CONTRA INCENDIO TIPO POSTE" },
            new string[] { "INSTALACION_DE_VALVULA_PARA_LA_RED_DE_DISTRIBUCION_DE_AGUA_POTABLE", "INSTALACIÓN DE VÁLVULA PARA LA RED DE DISTRIBUCIÓN DE AGUA POTABLE" },
            new string[] { "VALVULA_DE_ADMISION_Y_EXPULSION_DE_AIRE", "VÁLVULA DE ADMISIÓN Y EXPULSIÓN DE AIRE" },
        };

        private readonly string[][] BLUDREN = new string[][]
        {
            new string[] { "ACOSTILLADO_CON_MATERIAL_DE_BANCO", "ACOSTILLADO CON MATERIAL DE BANCO" },
            new string[] { "ACOSTILLADO_CON_RELLENO_FLUIDO", "ACOSTILLADO CON RELLENO FLUIDO" },
            new string[] { "ARREGLO_DE_VALVULA_ALFALFERA", "ARREGLO DE VÁLVULA ALFALFERA" },
            new string[] { "ARREGLO_DE_VALVULA_DE_ADMISION_Y_EXPULSION_DE_AIRE", "ARREGLO DE VÁLVULA DE ADMISIÓN Y EXPULSIÓN DE AIRE" },
            new string[] { "SECCION_TRANSVERSAL_CON_NAF_Y_SUELO_POBRE", "SECCIÓN TRANSVERSAL CON N.A.F. Y SUELO POBRE" },
        };

        private readonly string[][] SITMA = new string[][]
        {
            new string[] { "CAJA_PARA_MEDIDOR_EXTENDIDA", "CAJA PARA MEDIDOR EXTENDIDA" },
            new string[] { "CAJA_PARA_MEDIDOR_SENCILLA", "CAJA PARA MEDIDOR SENCILLA" },
            new string[] { "TAPA_PARA_CAJA_DE_VALVULAS", "TAPA PARA CAJA DE VÁLVULAS" },
        };

        /// <summary>
        /// Categories appear in the order added here, not sorted. A category whose previews fail to
        /// load is left out of the tree and reported through Interaction.WriteLine, and the
        /// remaining categories still load.
        /// </summary>
        internal FormularioParaDetallesSanitarios()
        {
            // Must run first, because CargarImagenes reads ListView.TileSize and the nodes are
            // added to TreeView.
            InitializeComponent();

            try
            {
                TreeNode TreeNode;

                TreeNode = CargarImagenes(new TreeNode("Caja de Válvulas"), CAJA_DE_VALVULAS, "CAJA_DE_VALVULAS", "CAJA_DE_VALVULAS/");
                if (TreeNode != null)
                    TreeView.Nodes.Add(TreeNode);
                else
                    Interaction.WriteLine("No se pudo cargar correctamente CAJA_DE_VALVULAS\n");
                TreeNode = CargarImagenes(new TreeNode("Hidrantes y Válvulas"), HIDRANTES_Y_VALVULAS, "HIDRANTES_Y_VALVULAS", "HIDRANTES_Y_VALVULAS/");
                if (TreeNode != null)
                    TreeView.Nodes.Add(TreeNode);
                else
                    Interaction.WriteLine("No se pudo cargar correctamente HIDRANTES_Y_VALVULAS\n");
                TreeNode = CargarImagenes(new TreeNode("Notas Hidráulicas"), NOTAS_HIDRAULICAS, "NOTAS_HIDRAULICAS", "NOTAS_HIDRAULICAS/");
                if (TreeNode != null)
                    TreeView.Nodes.Add(TreeNode);
                else
                    Interaction.WriteLine("No se pudo cargar correctamente NOTAS_HIDRAULICAS\n");
                TreeNode = CargarImagenes(new TreeNode("Toma Domiciliaria"), TOMA_DOMICILIARIA, "TOMA_DOMICILIARIA", "TOMA_DOMICILIARIA/");
                if (TreeNode != null)
                    TreeView.Nodes.Add(TreeNode);
                else
                    Interaction.WriteLine("No se pudo cargar correctamente TOMA_DOMICILIARIA\n");
                TreeNode = CargarImagenes(new TreeNode("Zanja"), ZANJA, "ZANJA", "ZANJA/");
                if (TreeNode != null)
                    TreeView.Nodes.Add(TreeNode);
                else
                    Interaction.WriteLine("No se pudo cargar correctamente ZANJA\n");
                TreeNode = CargarImagenes(new TreeNode("Amanco Wavin"), AMANCO_WAVIN, "AMANCO_WAVIN", "AMANCO_WAVIN/");
                if (TreeNode != null)
                    TreeView.Nodes.Add(TreeNode);
                else
                    Interaction.WriteLine("No se pudo cargar correctamente AMANCO_WAVIN\n");
                TreeNode = CargarImagenes(new TreeNode("Bludren"), BLUDREN, "BLUDREN", "BLUDREN/");
                if (TreeNode != null)
                    TreeView.Nodes.Add(TreeNode);
                else
                    Interaction.WriteLine("No se pudo cargar correctamente BLUDREN\n");
                TreeNode = CargarImagenes(new TreeNode("Sitma"), SITMA, "SITMA", "SITMA/");
                if (TreeNode != null)
                    TreeView.Nodes.Add(TreeNode);
                else
                    Interaction.WriteLine("No se pudo cargar correctamente SITMA\n");
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Loads one preview per row, sized to the list view tile (175 by 100 from the designer).
        /// It stores the table, the images and the folder in the node's Tag as a tuple that
        /// TreeViewAfterSelect unpacks. Any failure, including a single missing image, discards the
        /// whole category by returning null.
        /// </summary>
        private TreeNode CargarImagenes(TreeNode TreeNode, string[][] Catalogo, string Path, string Url)
        {
            try
            {
                ImageList ImageList = new ImageList();
                ImageList.ImageSize = new Size(ListView.TileSize.Width, ListView.TileSize.Height);
                // The resource name is built from the folder and the key, for example
                // "VelviLia.Resources.Detalles.ZANJA.TUBERIA_EN_VIALIDADES.png". A missing
                // resource makes the stream null and the Bitmap constructor throw.
                foreach (string[] x in Catalogo)
                    ImageList.Images.Add(x[CLAVE], new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("VelviLia.Resources.Detalles." + Path + "." + x[CLAVE] + ".png")));
                // The tuple order (catalog, images, folder) must match the cast in
                // TreeViewAfterSelect, or that cast yields null.
                TreeNode.Tag = Tuple.Create(Catalogo, ImageList, Url);
                return TreeNode;
            }
            catch (Exception)
            {
                return null;
            }
        }

        private void CargarImagenes(ListView ListView, string[][] Catalogo, string Path, string Url)
        {
            ImageList ImageList = new ImageList();
            ImageList.ImageSize = new Size(150, 100);
            foreach (string[] x in Catalogo)
                ImageList.Images.Add(x[CLAVE], new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("ZenviTo.Resources.Imagenes.Detalles." + Path + "." + x[CLAVE] + ".png")));
            ListView.LargeImageList = ImageList;
            ListView.Tag = Url;
            foreach (string[] Nombre in Catalogo)
                ListView.Items.Add(Nombre[DESCRIPCION], Nombre[CLAVE]);
        }

        public string getCode()
        {
            return Code;
        }

        /// <summary>
        /// Every category node is a top-level node without children, so a click on any category
        /// passes the first check and fills the list.
        /// </summary>
        private void TreeViewAfterSelect(object Object, TreeViewEventArgs TreeViewEventArgs)
        {
            if (TreeView.SelectedNode.Nodes.Count > 0) return; // Se valida si se selecciono el nombre del árbol (Categorias)...
            if (TreeView.SelectedNode.Tag == null) return; // Se valida si el TreeView.SelectedNode.Tag no es null...

            var Tag = TreeView.SelectedNode.Tag as Tuple<string[][], ImageList, string>;

            string[][] Catalogo = Tag.Item1;
            ImageList ImageList = Tag.Item2;

            Url = Tag.Item3;
            // The group title follows the node path: a top-level node "Zanja" gives "Zanja", while
            // a nested path "A\B" would become "A.B" and then "A - B".
            GroupBox.Text = TreeView.SelectedNode.FullPath.Replace('\\', '.').Replace(".", " - ");
            ListView.Items.Clear();
            // The category's ImageList is attached before the items are added, so each item finds
            // its picture through its key.
            ListView.LargeImageList = ImageList;
            // The folder is kept in the list view's Tag because ListViewSelectedIndexChanged reads
            // it from there and then overwrites the Url field with the full address.
            ListView.Tag = Url;
            foreach (string[] PDF in Catalogo)
                ListView.Items.Add(PDF[DESCRIPCION], PDF[CLAVE]);
        }

        /// <summary>
        /// Runs on every selection change and also from Completed. With MultiSelect off,
        /// SelectedItems[0] is the only selected item.
        /// </summary>
        private void ListViewSelectedIndexChanged(object Object, EventArgs EventArgs)
        {
            ListView ListView = Object as ListView;
            if (ListView.SelectedItems.Count > 0)
            {
                Url = Convert.ToString(ListView.Tag);
                // ImageKey holds the row key, because items are added with the key as their image
                // key.
                Code = ListView.SelectedItems[0].ImageKey;
                // Example: folder "ZANJA/" and key "TUBERIA_EN_VIALIDADES" give the server address
                // followed by "ZANJA/TUBERIA_EN_VIALIDADES.dwg".
                Url = WEB_SERVER + Url + Code + ".dwg";

                if (!Directory.Exists(Path.GetTempPath() + "GALDANEX")) // Si no existe la carpeta...
                    Directory.CreateDirectory(Path.GetTempPath() + "GALDANEX");

                // The cached file is looked up by key alone, without the category folder.
                if (File.Exists(Path.GetTempPath() + "GALDANEX/" + Code + ".dwg")) // Si existe el archivo...
                {
                    FileInfo FileInfo = new FileInfo(Path.GetTempPath() + "GALDANEX/" + Code + ".dwg");
                    // A zero-length file counts as not downloaded, so an empty leftover shows
                    // "Descargar" again.
                    if (FileInfo.Length > 0) ButtonInsertar.Text = "Insertar"; else ButtonInsertar.Text = "Descargar";
                }
                else
                    ButtonInsertar.Text = "Descargar";

                // While a download runs the close button is off, and so the insert button stays.
                ButtonInsertar.Enabled = ButtonCerrar.Enabled;
            }
            else
            {
                // With no selection the button goes back to "Insertar" but is disabled, so it
                // cannot close the dialog without a chosen Code.
                ButtonInsertar.Text = "Insertar";
                ButtonInsertar.Enabled = false;
            }
        }

        /// <summary>
        /// The button text selects the action: "Insertar" closes with OK, "Descargar" starts
        /// fetching Url into the cache, and any other text does nothing.
        /// </summary>
        private void ButtonInsertarClick(object Object, EventArgs EventArgs)
        {
            switch (ButtonInsertar.Text)
            {
                case "Insertar":
                    DialogResult = DialogResult.OK;
                    // Setting DialogResult before Close makes ShowDialog return OK, with Code
                    // still holding the chosen key.
                    Close();
                    break;

                case "Descargar":
                    if (!WebService.IsConnected)
                        MessageBox.Show("Es necesario estar Conectado a Internet.", "Internet");
                    else
                    {
                        // A new WebClient is created for each download, with its progress and
                        // completion events wired to this form.
                        WebClient WebClient = new WebClient();
                        WebClient.DownloadProgressChanged += Downloading;
                        WebClient.DownloadFileCompleted += Completed;

                        // Insert and close stay disabled until Completed runs, so the dialog
                        // cannot close while the file is being written.
                        ButtonInsertar.Enabled = false;
                        ButtonCerrar.Enabled = false;
                        ProgressBarDownload.Visible = true;
                        LabelDownload.Visible = true;
                        DownloadCancelled = false;

                        Cursor = Cursors.WaitCursor;

                        // The destination is also passed as the user token, so Completed can find
                        // and delete it through UserState when the download fails or is cancelled.
                        string Destino = Path.GetTempPath() + "GALDANEX/" + Code + ".dwg";
                        // The download is started from a thread without the form's synchronization
                        // context, so the WebClient events can arrive off the UI thread; that is
                        // why both handlers go through Invoke. Exceptions thrown while starting
                        // are caught on that thread and dropped.
                        new Thread(() =>
                        {
                            try
                            {
                                // Url is read when this line runs on the new thread, not when the
                                // button was clicked.
                                WebClient.DownloadFileAsync(new Uri(Url), Destino, Destino);
                            }
                            catch (Exception)
                            {
                            }
                        }).Start();
                    }
                    break;
            }
        }

        /// <summary>
        /// ProgressPercentage runs from 0 to 100, which fits the bar's default Maximum of 100. If
        /// the form is gone when Invoke runs, the exception is swallowed.
        /// </summary>
        private void Downloading(object Object, DownloadProgressChangedEventArgs DownloadProgressChangedEventArgs)
        {
            try
            {
                Invoke((MethodInvoker)delegate ()
                {
                    ProgressBarDownload.Minimum = 0;
                    ProgressBarDownload.Value = DownloadProgressChangedEventArgs.ProgressPercentage;
                    LabelDownload.Text = "Descargando... (" + DownloadProgressChangedEventArgs.ProgressPercentage + "%)";
                });
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Restores the controls after the download ends and switches the button to "Insertar" for
        /// the same Code when the file arrived, or back to "Descargar" otherwise.
        /// </summary>
        private void Completed(object Object, AsyncCompletedEventArgs AsyncCompletedEventArgs)
        {
            try
            {
                Invoke((MethodInvoker)delegate ()
                {
                    ProgressBarDownload.Value = ProgressBarDownload.Maximum;
                    ProgressBarDownload.Visible = false;
                    LabelDownload.Visible = false;
                    ButtonInsertar.Enabled = true;
                    // Both buttons are re-enabled before the selection is re-evaluated, because
                    // ListViewSelectedIndexChanged copies ButtonCerrar.Enabled into
                    // ButtonInsertar.
                    ButtonCerrar.Enabled = true;
                    Cursor = Cursors.Default;
                    // Success requires no error and no cancellation. Otherwise the partial file is
                    // deleted, so the existence and length check does not take it for a finished
                    // download.
                    if (AsyncCompletedEventArgs.Error == null && !AsyncCompletedEventArgs.Cancelled)
                        ButtonInsertar.Text = "Insertar";
                    else
                    {
                        ButtonInsertar.Text = "Descargar";
                        try
                        {
                            // UserState is the destination path given to DownloadFileAsync, and a
                            // failed delete is ignored.
                            File.Delete(Convert.ToString(AsyncCompletedEventArgs.UserState));
                        }
                        catch (Exception)
                        {
                        }
                    }
                    // The item selected now may not be the one downloaded.
                    ListViewSelectedIndexChanged(ListView, EventArgs.Empty);
                });
            }
            catch (Exception)
            {
            }
        }

        private void ButtonCancelarClick(object Object, EventArgs EventArgs)
        {
        }

        /// <summary>
        /// Clearing the selection raises ListViewSelectedIndexChanged with nothing selected, which
        /// disables the button and sets "Insertar". The text is then forced to "Descargar".
        /// </summary>
        private void ButtonLimpiarCacheClick(object Object, EventArgs EventArgs)
        {
            try
            {
                if (ListView.SelectedItems.Count > 0)
                    ButtonInsertar.Enabled = ListView.SelectedItems[0].Selected = false; // Es importante que este primero que Directory.Delete()...
                ButtonInsertar.Text = "Descargar";
                // Removes the whole GALDANEX cache folder and every drawing in it, not only the
                // selected one.
                if (Directory.Exists(Path.GetTempPath() + "GALDANEX")) // Si existe la carpeta...
                    Directory.Delete(Path.GetTempPath() + "GALDANEX", true); // Se borra recursivamente...
            }
            catch (Exception Exception)
            {
                // Failures, for example a file in the folder that is still open, are shown with
                // their message and stack trace.
                MessageBox.Show(Exception.Message + ": " + Exception.StackTrace);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: a two-column table puts the logo above the category tree in a fixed
        /// 150-pixel column, and the item group spans both rows in the rest. Minimum and maximum
        /// size are both 925 by 470, so the window cannot be resized. ButtonCerrar carries
        /// DialogResult.Cancel, which closes the dialog without a click handler. ListView's
        /// TileSize of 175 by 100 sets the preview size that CargarImagenes uses.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormularioParaDetallesSanitarios));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.TreeView = new System.Windows.Forms.TreeView();
            this.GroupBox = new System.Windows.Forms.GroupBox();
            this.ListView = new System.Windows.Forms.ListView();
            this.ButtonCerrar = new System.Windows.Forms.Button();
            this.ButtonInsertar = new System.Windows.Forms.Button();
            this.ProgressBarDownload = new System.Windows.Forms.ProgressBar();
            this.LabelDownload = new System.Windows.Forms.Label();
            this.ButtonLimpiarCache = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.GroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.tableLayoutPanel1);
            this.groupBox1.Location = new System.Drawing.Point(7, 7);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(890, 373);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Catálogo de Bloques";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 150F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.pictureBox1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.TreeView, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.GroupBox, 1, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(3, 17);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 17.84702F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 82.15298F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(884, 353);
            this.tableLayoutPanel1.TabIndex = 1;
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackgroundImage = global::VelviLia.Properties.Resources.SOFTWARE_GALDANEX3chida___copia;
            this.pictureBox1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBox1.Location = new System.Drawing.Point(3, 3);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(144, 56);
            this.pictureBox1.TabIndex = 1;
            this.pictureBox1.TabStop = false;
            // 
            // TreeView
            // 
            this.TreeView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TreeView.Location = new System.Drawing.Point(3, 65);
            this.TreeView.Name = "TreeView";
            this.TreeView.Size = new System.Drawing.Size(144, 285);
            this.TreeView.TabIndex = 2;
            this.TreeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.TreeViewAfterSelect);
            // 
            // GroupBox
            // 
            this.GroupBox.Controls.Add(this.ListView);
            this.GroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.GroupBox.Location = new System.Drawing.Point(153, 3);
            this.GroupBox.Name = "GroupBox";
            this.tableLayoutPanel1.SetRowSpan(this.GroupBox, 2);
            this.GroupBox.Size = new System.Drawing.Size(728, 347);
            this.GroupBox.TabIndex = 3;
            this.GroupBox.TabStop = false;
            this.GroupBox.Text = "MAPAS XYZ";
            // 
            // ListView
            // 
            this.ListView.Alignment = System.Windows.Forms.ListViewAlignment.Default;
            this.ListView.AutoArrange = false;
            this.ListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ListView.HideSelection = false;
            this.ListView.Location = new System.Drawing.Point(3, 17);
            this.ListView.MultiSelect = false;
            this.ListView.Name = "ListView";
            this.ListView.ShowGroups = false;
            this.ListView.Size = new System.Drawing.Size(722, 327);
            this.ListView.TabIndex = 1;
            this.ListView.Tag = "";
            this.ListView.TileSize = new System.Drawing.Size(175, 100);
            this.ListView.UseCompatibleStateImageBehavior = false;
            this.ListView.SelectedIndexChanged += new System.EventHandler(this.ListViewSelectedIndexChanged);
            // 
            // ButtonCerrar
            // 
            this.ButtonCerrar.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.ButtonCerrar.Location = new System.Drawing.Point(797, 386);
            this.ButtonCerrar.Name = "ButtonCerrar";
            this.ButtonCerrar.Size = new System.Drawing.Size(100, 34);
            this.ButtonCerrar.TabIndex = 1;
            this.ButtonCerrar.Text = "Cerrar";
            this.ButtonCerrar.UseVisualStyleBackColor = true;
            // 
            // ButtonInsertar
            // 
            this.ButtonInsertar.Enabled = false;
            this.ButtonInsertar.Location = new System.Drawing.Point(7, 386);
            this.ButtonInsertar.Name = "ButtonInsertar";
            this.ButtonInsertar.Size = new System.Drawing.Size(100, 34);
            this.ButtonInsertar.TabIndex = 2;
            this.ButtonInsertar.Text = "Insertar";
            this.ButtonInsertar.UseVisualStyleBackColor = true;
            this.ButtonInsertar.Click += new System.EventHandler(this.ButtonInsertarClick);
            // 
            // ProgressBarDownload
            // 
            this.ProgressBarDownload.Location = new System.Drawing.Point(113, 386);
            this.ProgressBarDownload.Name = "ProgressBarDownload";
            this.ProgressBarDownload.Size = new System.Drawing.Size(250, 34);
            this.ProgressBarDownload.Step = 1;
            this.ProgressBarDownload.TabIndex = 3;
            this.ProgressBarDownload.Visible = false;
            // 
            // LabelDownload
            // 
            this.LabelDownload.Location = new System.Drawing.Point(369, 386);
            this.LabelDownload.Name = "LabelDownload";
            this.LabelDownload.Size = new System.Drawing.Size(211, 34);
            this.LabelDownload.TabIndex = 4;
            this.LabelDownload.Text = "Descargando (0%)";
            this.LabelDownload.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.LabelDownload.Visible = false;
            // 
            // ButtonLimpiarCache
            // 
            this.ButtonLimpiarCache.Location = new System.Drawing.Point(692, 386);
            this.ButtonLimpiarCache.Name = "ButtonLimpiarCache";
            this.ButtonLimpiarCache.Size = new System.Drawing.Size(99, 34);
            this.ButtonLimpiarCache.TabIndex = 5;
            this.ButtonLimpiarCache.Text = "Limpiar Caché";
            this.ButtonLimpiarCache.UseVisualStyleBackColor = true;
            this.ButtonLimpiarCache.Click += new System.EventHandler(this.ButtonLimpiarCacheClick);
            // 
            // FormularioParaDetallesSanitarios
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(909, 432);
            this.Controls.Add(this.ButtonLimpiarCache);
            this.Controls.Add(this.LabelDownload);
            this.Controls.Add(this.ProgressBarDownload);
            this.Controls.Add(this.ButtonInsertar);
            this.Controls.Add(this.ButtonCerrar);
            this.Controls.Add(this.groupBox1);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(925, 470);
            this.MinimumSize = new System.Drawing.Size(925, 470);
            this.Name = "FormularioParaDetallesSanitarios";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Detalles Sanitarios";
            this.groupBox1.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.GroupBox.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
