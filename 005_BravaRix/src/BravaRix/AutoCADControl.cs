/*
 * Lets the user pick one installed AutoCAD and a list of drawings, then launches that install with
 * the plugin deployed and the ticked drawings opened. LoadAutoCADS reads the machine's uninstall
 * registry entries into a one-row-tall grid, where the row scrolled to the top is the chosen
 * install. LoadFiles rebuilds the drawing list from per-file subkeys under HKCU\Software\GALDANEX,
 * and ButtonAddFileClick adds to both that list and the registry. ButtonStartClick copies embedded
 * plugin resources into the install, starts acad.exe elevated, and its Exited handler deletes the
 * plugin folders and reloads the list. Each drawing row keeps its DWGFile in Row.Tag, and each
 * install row keeps its version, file version and folder in the Tags of the row and its cells.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;
using System.Diagnostics;
using Ionic.Zip;
using System.IO;
using Microsoft.Win32;
using GALDANEX;
using Microsoft.WindowsAPICodePack.Shell;

namespace BravaRix {
    public class AutoCADControl : UserControl {
        /// <summary>
        /// Cell indices for DataGridViewFiles, in column order. ColumnVersion is the thumbnail
        /// image column, so the drawing's format version lives only in that cell's Tag and tooltip,
        /// never in its Value.
        /// </summary>
        private const int ColumnSelection = 0;
        private const int ColumnVersion = 1;
        private const int ColumnName = 2;
        private const int ColumnDateTime = 3;
        private const int ColumnDelete = 4;
        /// <summary>
        /// Sorts drawing rows newest first by comparing the DateTime cell values of Row2 against
        /// Row1. For example, a row dated March 5 sorts above one dated March 1. The cast fails on
        /// any row whose date cell does not hold a DateTime.
        /// </summary>
        private static readonly Comparer<DataGridViewRow> NewestFirst = Comparer<DataGridViewRow>.Create((Row1, Row2) => ((DateTime)Row2.Cells[ColumnDateTime].Value).CompareTo(Row1.Cells[ColumnDateTime].Value));
        /// <summary>
        /// Hidden while AutoCAD runs, shown again afterwards, and closed by Escape in either grid.
        /// </summary>
        private MainForm MainForm;
        private DataGridView DataGridViewFiles;
        private DataGridViewCheckBoxColumn DataGridViewFilesColumnSelection;
        private DataGridViewImageColumn DataGridViewFilesColumnIcon;
        private DataGridViewTextBoxColumn DataGridViewFilesColumnName;
        private DataGridViewTextBoxColumn DataGridViewFilesColumnDateTime;
        private DataGridViewButtonColumn DataGridViewFilesColumnDelete;
        private Label LabelSelectedFiles;
        private Button ButtonAddFile;
        /// <summary>
        /// Sized to show one 32-pixel row with a vertical scrollbar. Whichever row is scrolled to
        /// the top (FirstDisplayedCell) is the install that ButtonStartClick uses.
        /// </summary>
        private DataGridView DataGridViewAutoCADS;
        private DataGridViewImageColumn DataGridViewACADSIcon;
        private DataGridViewTextBoxColumn Column2;
        public Button ButtonStart;
        /// <summary>
        /// Each name must match an embedded resource "BravaRix.Resources.GALDANEXPlugin.&lt;name&gt;".
        /// Each file is copied into Plugins\GALDANEX before launch and removed with that folder when
        /// AutoCAD exits.
        /// </summary>
        public readonly string[] GALDANEXPluginsDlls = { "GMap.NET.Core.dll", "GMap.NET.WindowsForms.dll", "BraroMex.dll", "ZenviTo.dll", "System.Memory.dll", "System.Numerics.Vectors.dll", "System.Runtime.CompilerServices.Unsafe.dll", "itextsharp.dll", "NetTopologySuite.dll" };
        /// <summary>
        /// Designer container, disposed in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// InitializeComponent must run first because both loaders fill grids it creates.
        /// LoadAutoCADS also sets ButtonStart.Enabled, so the Start button's state is settled
        /// before the control is shown.
        /// </summary>
        public AutoCADControl(MainForm MainForm) {
            InitializeComponent();
            Dock = DockStyle.Fill;
            this.MainForm = MainForm;

            LoadAutoCADS();
            LoadFiles();
        }
        #region Methods
        /// <summary>
        /// Fills DataGridViewAutoCADS with every uninstall entry that matches a known product and
        /// has a Support folder. It then scrolls to the install saved in Program.RegistryKey, or
        /// saves the top row when no install has been saved.
        /// </summary>
        private void LoadAutoCADS()
        {
            try
            {
                // Read-only, using the registry view chosen by Program.RegistryView. If the
                // Uninstall key were absent, OpenSubKey would return null and the GetSubKeyNames
                // call would throw into the catch below.
                var RegistryKeyUninstall = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, Program.RegistryView).OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall");

                foreach (var Subkey in RegistryKeyUninstall.GetSubKeyNames())
                {
                    // Entries without a DisplayName are skipped. The Autodesk/AutoCAD substring
                    // test only narrows the search before the exact product match.
                    string DisplayName = RegistryKeyUninstall.OpenSubKey(Subkey).GetValue("DisplayName") != null ? Convert.ToString(RegistryKeyUninstall.OpenSubKey(Subkey).GetValue("DisplayName")) : null;
                    if (DisplayName != null && (DisplayName.Contains("Autodesk") || DisplayName.Contains("AutoCAD")))
                    {

                        // Every product whose Name starts the DisplayName adds its own row, so one
                        // registry entry can yield more than one row.
                        foreach (var item in AutoCAD.Products)
                        {
                            if (DisplayName.StartsWith(item.Name))
                            {
                                var DisplayIcon = RegistryKeyUninstall.OpenSubKey(Subkey).GetValue("DisplayIcon") != null ? Convert.ToString(RegistryKeyUninstall.OpenSubKey(Subkey).GetValue("DisplayIcon")) : null;
                                var InstallLocation = RegistryKeyUninstall.OpenSubKey(Subkey).GetValue("InstallLocation") != null ? Convert.ToString(RegistryKeyUninstall.OpenSubKey(Subkey).GetValue("InstallLocation")) : null;

                                // Some entries point at a parent folder rather than the product
                                // folder. In that case "<ProductName> <Version>\" is appended.
                                // Paths are built by plain concatenation, so InstallLocation must
                                // end with a backslash for "Support", "acad.exe" and "Plugins\GALDANEX"
                                // to resolve. For example, "C:\X\" becomes "C:\X\Support".
                                if (InstallLocation != null && !Directory.Exists(InstallLocation + "Support"))
                                    InstallLocation = InstallLocation + @"\" + item.ProductName + " " + item.Version + @"\";

                                // A row is added only when an icon path exists and the folder
                                // resolves to one that contains Support. Without an icon,
                                // ExtractAssociatedIcon would have nothing to read.
                                if (DisplayIcon != null && InstallLocation != null && Directory.Exists(InstallLocation + "Support"))
                                {
                                    DataGridViewAutoCADS.Rows.Add(Icon.ExtractAssociatedIcon(DisplayIcon).ToBitmap(), DisplayName);
                                    // Row.Tag holds the version string used for ordering. Cell 0's
                                    // Tag holds the numeric FileVersion, compared in
                                    // ButtonStartClick against each drawing's format. Cell 1's Tag
                                    // holds the install folder used for every path there.
                                    DataGridViewAutoCADS.Rows[DataGridViewAutoCADS.Rows.Count - 1].Tag = item.Version;
                                    DataGridViewAutoCADS.Rows[DataGridViewAutoCADS.Rows.Count - 1].Cells[0].Tag = item.FileVersion;
                                    DataGridViewAutoCADS.Rows[DataGridViewAutoCADS.Rows.Count - 1].Cells[0].ToolTipText = item.ProductName + " " + item.Version;
                                    DataGridViewAutoCADS.Rows[DataGridViewAutoCADS.Rows.Count - 1].Cells[1].Tag = InstallLocation;
                                    DataGridViewAutoCADS.Rows[DataGridViewAutoCADS.Rows.Count - 1].Cells[1].ToolTipText = item.ProductName + " " + item.Version;
                                }
                            }
                        }
                    }
                }
                // All subkeys have been read by this point, so the Uninstall key is no longer
                // needed.
                RegistryKeyUninstall.Close();

                if (DataGridViewAutoCADS.Rows.Count > 0)
                {
                    // Sorted on Row.Tag as DataGridViewAutoCADSSortCompare compares it, with the
                    // highest version string first. That row becomes the default shown when
                    // nothing is stored.
                    DataGridViewAutoCADS.Sort(Comparer<DataGridViewRow>.Create((Row1, Row2) => String.Compare(Row2.Tag.ToString(), Row1.Tag.ToString())));
                    // Mono's grid sets no first displayed cell by itself: the top row is made the first.
                    DataGridViewAutoCADS.FirstDisplayedCell = DataGridViewAutoCADS.Rows[0].Cells[0];
                    // CurrentAutoCAD holds a DisplayName. If no row matches it ordinally, the top
                    // row after sorting stays as the choice, and the stored value is left
                    // unchanged.
                    if (Program.RegistryKey.GetValue("CurrentAutoCAD") != null)
                    {
                        string CurrentAutoCAD = Convert.ToString(Program.RegistryKey.GetValue("CurrentAutoCAD"));
                        foreach (DataGridViewRow Row in DataGridViewAutoCADS.Rows)
                        {
                            if (Convert.ToString(Row.Cells[1].Value).Equals(CurrentAutoCAD, StringComparison.Ordinal))
                            {
                                // Making a row the first displayed cell scrolls it to the top,
                                // which is what selects it.
                                DataGridViewAutoCADS.FirstDisplayedCell = Row.Cells[0];
                                break;
                            }
                        }
                    }
                    else Program.RegistryKey.SetValue("CurrentAutoCAD", DataGridViewAutoCADS.Rows[DataGridViewAutoCADS.FirstDisplayedCell.RowIndex].Cells[1].Value.ToString(), RegistryValueKind.String);
                }

                // Selection is cleared because the choice is shown by scroll position, and a
                // highlighted row would only confuse it.
                this.ActiveControl = DataGridViewAutoCADS;
                DataGridViewAutoCADS.ClearSelection();
                // Blocks the mouse wheel (see DataGridViewAutoCADSMouseWheel) so the choice
                // changes only through the scrollbar, which raises Scroll and saves the choice.
                DataGridViewAutoCADS.MouseWheel += new MouseEventHandler(DataGridViewAutoCADSMouseWheel);
                // This is computed before the warning row is added. That row has no Tags, so Start
                // must stay disabled whenever it is the only row.
                ButtonStart.Enabled = DataGridViewAutoCADS.Rows.Count > 0;
                if (DataGridViewAutoCADS.Rows.Count == 0)
                    DataGridViewAutoCADS.Rows.Add(SystemIcons.Warning.ToBitmap(), "No se ha encontrado ningún AutoCAD instalado");
            }
            catch (Exception Exception)
            {
                // Any failure, such as a missing key or an unreadable icon, leaves the grid partly
                // filled and is reported through WebService.
                WebService.SendException(Assembly.GetExecutingAssembly(), Exception, this, null);
            }
        }
        
        /// <summary>
        /// Rebuilds the file list from the subkeys of HKCU\Software\GALDANEX, one per drawing. Subkeys
        /// whose file no longer exists are deleted. Locked files are skipped and marked unselected,
        /// but their subkey is kept.
        /// </summary>
        private void LoadFiles()
        {
            try
            {
                // Opened writable because stale subkeys are deleted below. If the key does not
                // exist, OpenSubKey returns null and the next use throws into the catch.
                var RegistryKeyGALDANEX = RegistryKey.OpenBaseKey(RegistryHive.CurrentUser, Program.RegistryView).OpenSubKey(@"Software\GALDANEX", true);

                // The list is rebuilt from scratch, since this also runs from the Exited handler
                // after each AutoCAD session.
                DataGridViewFiles.Rows.Clear();

                if (RegistryKeyGALDANEX.GetSubKeyNames().Length != 0)
                {
                    foreach (var Subkey in RegistryKeyGALDANEX.GetSubKeyNames())
                    {
                        // DWGFile wraps the subkey together with its parent key. Its Location,
                        // Selected and Thumbnail are what the row shows and what ButtonStartClick
                        // uses.
                        DWGFile DWGFile = new DWGFile(RegistryKeyGALDANEX, RegistryKeyGALDANEX.OpenSubKey(Subkey, true));
                        
                        if (File.Exists(DWGFile.Location))
                        {
                            FileInfo FileInfo = new FileInfo(DWGFile.Location);
                            if (FileInfo.IsLocked())
                            {
                                // A locked drawing is kept in the registry but gets no row, and it
                                // is unticked, so it will not be opened the next time either.
                                DWGFile.Selected = false;
                                continue;
                            }
                            // The format version is read from the file itself and compared with
                            // the chosen install's FileVersion at launch.
                            var Version = Functions.DWGVersion(DWGFile.Location);
                            var Name = Path.GetFileNameWithoutExtension(DWGFile.Location);
                            var DateTime = FileInfo.LastWriteTime;

                            // Values follow column order: tick, thumbnail, name without extension,
                            // last write time and delete label. The assignment expression
                            // evaluates to "X", so only that string reaches the button cell.
                            DataGridViewFiles.Rows.Add(DWGFile.Selected, DWGFile.Thumbnail, Name, DateTime, new DataGridViewButtonCell().Value = "X");
                            // The DWGFile reference drives removal and ticking in
                            // DataGridViewFilesCellMouseClick and supplies the path in
                            // ButtonStartClick.
                            DataGridViewFiles.Rows[DataGridViewFiles.Rows.Count - 1].Tag = DWGFile;
                            DataGridViewFiles.Rows[DataGridViewFiles.Rows.Count - 1].Cells[ColumnVersion].Tag = Version;
                            DataGridViewFiles.Rows[DataGridViewFiles.Rows.Count - 1].Cells[ColumnVersion].ToolTipText = "Formato AutoCAD " + Version;
                            DataGridViewFiles.Rows[DataGridViewFiles.Rows.Count - 1].Cells[ColumnName].ToolTipText = DWGFile.Location;
                            DataGridViewFiles.Rows[DataGridViewFiles.Rows.Count - 1].Cells[ColumnName].Style.WrapMode = DataGridViewTriState.False;
                            // This per-cell format overrides the column's default "g" format, for
                            // example "March 05, 2024 14:30".
                            DataGridViewFiles.Rows[DataGridViewFiles.Rows.Count - 1].Cells[ColumnDateTime].Style.Format = "MMMM dd, yyyy HH:mm";
                            (DataGridViewFiles.Rows[DataGridViewFiles.Rows.Count - 1].Cells[ColumnDelete] as DataGridViewButtonCell).Style.Font = new Font(DataGridViewFiles.Font.Name, 10, FontStyle.Regular);
                            (DataGridViewFiles.Rows[DataGridViewFiles.Rows.Count - 1].Cells[ColumnDelete] as DataGridViewButtonCell).Style.BackColor = Color.FromArgb(211, 47, 47);
                            (DataGridViewFiles.Rows[DataGridViewFiles.Rows.Count - 1].Cells[ColumnDelete] as DataGridViewButtonCell).Style.ForeColor = Color.White;
                            (DataGridViewFiles.Rows[DataGridViewFiles.Rows.Count - 1].Cells[ColumnDelete] as DataGridViewButtonCell).Style.SelectionBackColor = Color.FromArgb(211, 47, 47);
                            (DataGridViewFiles.Rows[DataGridViewFiles.Rows.Count - 1].Cells[ColumnDelete] as DataGridViewButtonCell).Style.SelectionForeColor = Color.White;
                            (DataGridViewFiles.Rows[DataGridViewFiles.Rows.Count - 1].Cells[ColumnDelete] as DataGridViewButtonCell).ToolTipText = "Eliminar de la lista";
                        }
                        else RegistryKeyGALDANEX.DeleteSubKey(Subkey.Replace('\\', '/'));
                    }

                    // When every subkey was deleted or skipped, no sort happens and the label
                    // keeps its earlier text.
                    if (DataGridViewFiles.Rows.Count > 0)
                    {
                        // Newest drawings first, compared on the DateTime values (Mono's grid would compare their text).
                        DataGridViewFiles.Sort(NewestFirst);
                        // Counts ticked rows after the sort. Sorting does not change the count,
                        // only the order.
                        LabelSelectedFiles.Text = DataGridViewSelectedFiles() + " Archivo(s) Seleccionado(s)";
                    }
                }
                else LabelSelectedFiles.Text = "";

            }
            catch (Exception Exception)
            {
                WebService.SendException(Assembly.GetExecutingAssembly(), Exception, this, null);
            }
        }
        
        /// <summary>
        /// Sums the tick column, where Convert.ToInt32 turns true into 1 and false or null into 0.
        /// Rows ticked true, false and true give 2.
        /// </summary>
        private int DataGridViewSelectedFiles() {
            int Selected = 0;
            foreach (DataGridViewRow Row in DataGridViewFiles.Rows) {
                Selected += Convert.ToInt32(Row.Cells[ColumnSelection].Value);
            }
            return Selected;
        }
        #endregion
        #region Events
        /// <summary>
        /// Shared by both grids. Enter or Space launches and Escape closes the main form.
        /// </summary>
        private void DataGridViewKeyDown(object Object, KeyEventArgs KeyEventArgs)
        {
            switch (KeyEventArgs.KeyCode)
            {
                case Keys.Enter:
                case Keys.Space:
                    // Suppressing the key press stops the grid from also moving to the next row on
                    // Enter.
                    KeyEventArgs.SuppressKeyPress = true;
                    ButtonStart.PerformClick();
                    return;
                case Keys.Escape:
                    MainForm.Close();
                    return;
            }
        }

        /// <summary>
        /// Runs only for column-header sorts, which Sort(IComparer) in LoadAutoCADS does not raise.
        /// It orders by the Row.Tag version string, ascending and culture-aware, so "2019" comes
        /// before "2020".
        /// </summary>
        private void DataGridViewAutoCADSSortCompare(object Object, DataGridViewSortCompareEventArgs DataGridViewSortCompareEventArgs) {
            DataGridViewSortCompareEventArgs.SortResult = String.Compare(DataGridViewAutoCADS.Rows[DataGridViewSortCompareEventArgs.RowIndex1].Tag.ToString(), DataGridViewAutoCADS.Rows[DataGridViewSortCompareEventArgs.RowIndex2].Tag.ToString());
            DataGridViewSortCompareEventArgs.Handled = true;
        }

        /// <summary>
        /// Only vertical scrolls change which install is on top. The new top row's DisplayName is
        /// saved at once, so the choice survives restarts.
        /// </summary>
        private void DataGridViewAutoCADSScroll(object Object, ScrollEventArgs ScrollEventArgs) {
            if (ScrollEventArgs.ScrollOrientation == ScrollOrientation.VerticalScroll) {
                Program.RegistryKey.SetValue("CurrentAutoCAD", DataGridViewAutoCADS.Rows[DataGridViewAutoCADS.FirstDisplayedCell.RowIndex].Cells[1].Value.ToString(), RegistryValueKind.String);
            }
        }

        /// <summary>
        /// Keeps the install grid from ever showing a highlighted row.
        /// </summary>
        private void DataGridViewAutoCADSSelectionChanged(object Object, EventArgs EventArgs) {
            (Object as DataGridView).ClearSelection();
        }

        /// <summary>
        /// Setting Handled stops the grid's own wheel scrolling. This only applies when the
        /// framework passes a HandledMouseEventArgs.
        /// </summary>
        private void DataGridViewAutoCADSMouseWheel(object Object, MouseEventArgs MouseEventArgs) {
            if (MouseEventArgs is HandledMouseEventArgs HandledMouseEventArgs) HandledMouseEventArgs.Handled = true;
        }

        /// <summary>
        /// Commits the tick edit immediately, so the cell's Value holds the new state before the
        /// count is read.
        /// </summary>
        private void DataGridViewFilesCurrentCellDirtyStateChanged(object Object, EventArgs EventArgs) {
            if (DataGridViewFiles.IsCurrentCellDirty)
                DataGridViewFiles.CommitEdit(DataGridViewDataErrorContexts.Commit);
        }

        /// <summary>
        /// Drawing rows are never left highlighted. The label is refreshed here because a row
        /// removal also triggers this event.
        /// </summary>
        private void DataGridViewFilesSelectionChanged(object Object, EventArgs EventArgs) {
            DataGridViewFiles.ClearSelection();
            LabelSelectedFiles.Text = DataGridViewSelectedFiles() + " Archivo(s) Seleccionado(s)";
        }

        /// <summary>
        /// The delete column asks for confirmation before removing a drawing. Any other cell
        /// toggles that drawing's tick.
        /// </summary>
        private void DataGridViewFilesCellMouseClick(object Object, DataGridViewCellMouseEventArgs DataGridViewCellMouseEventArgs) {
            try
            {
                if (DataGridViewCellMouseEventArgs.ColumnIndex == ColumnDelete)
                {
                    // The name cell holds no extension, so ".dwg" is appended only for display.
                    DialogResult Result = MessageBox.Show("¿Realmente desea quitar el archivo \"" + DataGridViewFiles.Rows[DataGridViewCellMouseEventArgs.RowIndex].Cells[ColumnName].Value + ".dwg\" de la lista?", "Lista", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                    if (Result != DialogResult.Yes) return;

                    (DataGridViewFiles.Rows[DataGridViewCellMouseEventArgs.RowIndex].Tag as DWGFile).Delete();

                    // Mono's grid still reads the clicked cell once this handler returns, so the
                    // row is removed after the click.
                    BeginInvoke(new Action(() =>
                    {
                        // RowIndex was captured when the click happened and is read again inside
                        // the deferred call.
                        DataGridViewFiles.Rows.RemoveAt(DataGridViewCellMouseEventArgs.RowIndex);
                        // When the last row is gone the label is cleared rather than showing "0".
                        LabelSelectedFiles.Text = DataGridViewFiles.Rows.Count > 0 ? DataGridViewSelectedFiles() + " Archivo(s) Seleccionado(s)" : "";
                    }));
                }
                else
                {
                    DataGridViewCheckBoxCell DataGridViewCheckBoxCell = DataGridViewFiles.Rows[DataGridViewCellMouseEventArgs.RowIndex].Cells[ColumnSelection] as DataGridViewCheckBoxCell;
                    // A chained assignment sets the DWGFile's Selected and the cell to the same
                    // value. A null cell converts to false, so the first click ticks it.
                    DataGridViewCheckBoxCell.Value = (DataGridViewFiles.Rows[DataGridViewCellMouseEventArgs.RowIndex].Tag as DWGFile).Selected = !Convert.ToBoolean(DataGridViewCheckBoxCell.Value);
                    LabelSelectedFiles.Text = DataGridViewSelectedFiles() + " Archivo(s) Seleccionado(s)";
                }
            }
            catch (Exception Exception)
            {
                WebService.SendException(Assembly.GetExecutingAssembly(), Exception, this, null);
            }
        }

        private void ButtonAddFileClick(object Object, EventArgs EventArgs) {
            // CreateSubKey opens the key writable, or creates it on first use, so the new drawings
            // can be stored.
            RegistryKey RegistryKeyGALDANEX = RegistryKey.OpenBaseKey(RegistryHive.CurrentUser, Program.RegistryView).CreateSubKey(@"Software\GALDANEX", true);

            // Several files can be picked at once. The filter accepts both lowercase and uppercase
            // extensions.
            OpenFileDialog OpenFileDialog = new OpenFileDialog {
                InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal) ?? "",
                Title = "Agregar AutoCAD Drawing",
                CheckFileExists = true,
                CheckPathExists = true,
                Multiselect = true,
                ShowHelp = true,
                DefaultExt = "dwg",
                Filter = "AutoCAD Drawing (*.dwg)|*.dwg;*.DWG"
            };
            
            if (OpenFileDialog.ShowDialog(this) == DialogResult.OK) {
                foreach (var File in OpenFileDialog.FileNames)
                {
                    FileInfo FileInfo = new FileInfo(File);
                    // Locked files are announced and skipped. The rest of the selection is still
                    // added.
                    if (FileInfo.IsLocked()) {
                        MessageBox.Show(MainForm, "El archivo " + FileInfo.Name + " será ignorado, porque esta en uso.", "Archivo");
                        continue;
                    }

                    var Location = FileInfo.FullName;
                    var Version = Functions.DWGVersion(Location);
                    var Name = Path.GetFileNameWithoutExtension(Location);
                    var DateTime = FileInfo.LastWriteTime;
                    
                    Boolean Exists = false;
                    // Duplicates are found by exact, case-sensitive full path. A match refreshes
                    // the existing row and re-ticks it instead of adding a second row.
                    foreach (DataGridViewRow DataGridViewRow in DataGridViewFiles.Rows)
                    {
                        if ((DataGridViewRow.Tag as DWGFile).Location.Equals(FileInfo.FullName, StringComparison.Ordinal)) {
                            // Registry key names cannot contain a backslash, so both kinds of
                            // separator become '|'. For example, "C:\a\b.dwg" is stored as
                            // "C:|a|b.dwg".
                            DWGFile DWGFile = new DWGFile(RegistryKeyGALDANEX, RegistryKeyGALDANEX.CreateSubKey(Location.Replace('\\', '|').Replace('/', '|')));
                            DWGFile.Location = Location;
                            DWGFile.Selected = true;
                            // The thumbnail comes from the Windows shell through ShellFile and is
                            // saved with the DWGFile.
                            DWGFile.Thumbnail = ShellFile.FromFilePath(Location).Thumbnail.Bitmap;

                            DataGridViewRow.Tag = DWGFile;
                            DataGridViewRow.Cells[ColumnSelection].Value = true;
                            DataGridViewRow.Cells[ColumnVersion].Tag = Version;
                            DataGridViewRow.Cells[ColumnVersion].ToolTipText = "Formato AutoCAD " + Version;
                            DataGridViewRow.Cells[ColumnName].ToolTipText = FileInfo.FullName;
                            DataGridViewRow.Cells[ColumnName].Style.WrapMode = DataGridViewTriState.False;
                            // Only the date, tooltips, version and tick are refreshed. The name
                            // and thumbnail cells keep their earlier values.
                            DataGridViewRow.Cells[ColumnDateTime].Value = FileInfo.LastWriteTime;
                            Exists = true;
                            break;
                        }
                    }

                    if (!Exists) {
                        DWGFile DWGFile = new DWGFile(RegistryKeyGALDANEX, RegistryKeyGALDANEX.CreateSubKey(Location.Replace('\\', '|').Replace('/', '|')));
                        DWGFile.Location = Location;
                        DWGFile.Selected = true;
                        DWGFile.Thumbnail = ShellFile.FromFilePath(Location).Thumbnail.Bitmap;

                        DataGridViewFiles.Rows.Add(true, DWGFile.Thumbnail, Name, DateTime, new DataGridViewButtonCell().Value = "X");
                        (DataGridViewFiles.Rows[DataGridViewFiles.Rows.Count - 1].Cells[ColumnSelection] as DataGridViewCheckBoxCell).Value = true;
                        DataGridViewFiles.Rows[DataGridViewFiles.Rows.Count - 1].Tag = DWGFile;
                        DataGridViewFiles.Rows[DataGridViewFiles.Rows.Count - 1].Cells[ColumnVersion].Tag = Version;
                        DataGridViewFiles.Rows[DataGridViewFiles.Rows.Count - 1].Cells[ColumnVersion].ToolTipText = "Formato AutoCAD " + Version;
                        DataGridViewFiles.Rows[DataGridViewFiles.Rows.Count - 1].Cells[ColumnName].ToolTipText = Location;
                        DataGridViewFiles.Rows[DataGridViewFiles.Rows.Count - 1].Cells[ColumnName].Style.WrapMode = DataGridViewTriState.False;
                        DataGridViewFiles.Rows[DataGridViewFiles.Rows.Count - 1].Cells[ColumnDateTime].Style.Format = "MMMM dd, yyyy HH:mm";
                        (DataGridViewFiles.Rows[DataGridViewFiles.Rows.Count - 1].Cells[ColumnDelete] as DataGridViewButtonCell).Style.Font = new Font(DataGridViewFiles.Font.Name, 10, FontStyle.Regular);
                        (DataGridViewFiles.Rows[DataGridViewFiles.Rows.Count - 1].Cells[ColumnDelete] as DataGridViewButtonCell).Style.BackColor = Color.FromArgb(211, 47, 47);
                        (DataGridViewFiles.Rows[DataGridViewFiles.Rows.Count - 1].Cells[ColumnDelete] as DataGridViewButtonCell).Style.ForeColor = Color.White;
                        (DataGridViewFiles.Rows[DataGridViewFiles.Rows.Count - 1].Cells[ColumnDelete] as DataGridViewButtonCell).Style.SelectionBackColor = Color.FromArgb(211, 47, 47);
                        (DataGridViewFiles.Rows[DataGridViewFiles.Rows.Count - 1].Cells[ColumnDelete] as DataGridViewButtonCell).Style.SelectionForeColor = Color.White;
                        (DataGridViewFiles.Rows[DataGridViewFiles.Rows.Count - 1].Cells[ColumnDelete] as DataGridViewButtonCell).ToolTipText = "Eliminar de la lista";
                    }
                }

                // Re-sorts so that added or refreshed rows take their place by date.
                DataGridViewFiles.Sort(NewestFirst);
                LabelSelectedFiles.Text = DataGridViewSelectedFiles() + " Archivo(s) Seleccionado(s)";
            }
        }

        /// <summary>
        /// Warns about drawings newer than the chosen install, refuses to start if the plugin is
        /// already loaded, deploys the plugin, and launches AutoCAD elevated with the ticked drawings
        /// it can open. Cleanup happens when the process exits.
        /// </summary>
        private void ButtonStartClick(object Object, EventArgs EventArgs)
        {
            // Any failure below, including a declined elevation prompt rethrown from the inner
            // catch, ends in a message box and a WebService report.
            try
            {
                // The chosen install is whichever row is scrolled to the top. Cell 1 holds its
                // DisplayName and its folder, which ends with a backslash.
                String DisplayName = Convert.ToString(DataGridViewAutoCADS.Rows[DataGridViewAutoCADS.FirstDisplayedCell.RowIndex].Cells[1].Value);
                String AutoCADPath = DataGridViewAutoCADS.Rows[DataGridViewAutoCADS.FirstDisplayedCell.RowIndex].Cells[1].Tag.ToString();
                // The ticked drawings that the install can open, quoted for AutoCAD's command line.
                String Drawings = String.Empty;

                foreach (DataGridViewRow DataGridViewRow in DataGridViewFiles.Rows)
                {
                    if (Convert.ToBoolean(DataGridViewRow.Cells[ColumnSelection].Value))
                    {
                        // A drawing whose format number is above the install's FileVersion cannot
                        // be opened by it. For example, a drawing tagged 5 with an install tagged
                        // 4 triggers the warning.
                        if (Convert.ToInt32(DataGridViewRow.Cells[ColumnVersion].Tag) > Convert.ToInt32(DataGridViewAutoCADS.Rows[DataGridViewAutoCADS.FirstDisplayedCell.RowIndex].Cells[0].Tag))
                        {
                            String Text = "El archivo \"" + Path.GetFileNameWithoutExtension(DataGridViewRow.Cells[ColumnName].ToolTipText) + "\" es incompatible con " + DataGridViewAutoCADS.Rows[DataGridViewAutoCADS.FirstDisplayedCell.RowIndex].Cells[1].ToolTipText + ", el archivo será ignorado al abrir." + Environment.NewLine + "¿Deseas continuar?";
                            // Answering No cancels the whole launch. Answering Yes skips only this
                            // drawing and keeps checking the rest.
                            if (MessageBox.Show(MainForm, Text, "Archivo Incompatible", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1) != DialogResult.Yes) return;
                            continue;
                        }
                        // Each path is quoted and preceded by a space, giving, for example, '
                        // "C:\a.dwg" "C:\b.dwg"'. This string is appended directly after the
                        // language argument.
                        Drawings += " \"" + (DataGridViewRow.Tag as DWGFile).Location + "\"";
                    }
                }

                // The lock check only matters when an earlier deployment is still in place.
                if (Directory.Exists(AutoCADPath + @"Plugins\GALDANEX")) {
                    if (File.Exists(AutoCADPath + @"Plugins\GALDANEX\BraroMex.dll")) {
                        FileInfo FileInfo = new FileInfo(AutoCADPath + @"Plugins\GALDANEX\BraroMex.dll");
                        // A locked BraroMex.dll means an AutoCAD session still has the plugin
                        // loaded. Overwriting it now would fail, so the launch stops.
                        if (FileInfo.IsLocked()) {
                            MessageBox.Show(this, "GALDANEX esta en ejecución con " + DataGridViewAutoCADS.Rows[DataGridViewAutoCADS.FirstDisplayedCell.RowIndex].Cells[0].ToolTipText, "Ejecución", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }
                    }
                }

                // Set before the copies and extraction; reset in the Exited handler or when start
                // fails.
                Cursor.Current = Cursors.WaitCursor;

                Directory.CreateDirectory(AutoCADPath + @"Plugins\GALDANEX");
                // FileMode.Create replaces any existing acad.lsp in Support with the embedded one.
                FileStream FileStream = new FileStream(AutoCADPath + @"Support\acad.lsp", FileMode.Create, FileAccess.Write);
                Assembly.GetExecutingAssembly().GetManifestResourceStream("BravaRix.Resources.GALDANEXPlugin.acad.lsp").CopyTo(FileStream);
                FileStream.Close();

                // If a resource name is missing, GetManifestResourceStream returns null, and
                // CopyTo throws into the outer catch after earlier files have been written.
                foreach (var PluginDll in GALDANEXPluginsDlls) {
                    FileStream = new FileStream(AutoCADPath + @"Plugins\GALDANEX\" + PluginDll, FileMode.Create, FileAccess.Write);
                    Assembly.GetExecutingAssembly().GetManifestResourceStream("BravaRix.Resources.GALDANEXPlugin." + PluginDll).CopyTo(FileStream);
                    FileStream.Close();
                }

                // The install's acad.exe.config is replaced by the embedded copy.
                FileStream = new FileStream(AutoCADPath + @"acad.exe.config", FileMode.Create, FileAccess.Write);
                Assembly.GetExecutingAssembly().GetManifestResourceStream("BravaRix.Resources.GALDANEXPlugin.acad.exe.config").CopyTo(FileStream);
                FileStream.Close();

                // The ApplicationPlugins folder is resolved relative to the install folder.
                if (!Directory.Exists(AutoCADPath + @"\..\ApplicationPlugins")) Directory.CreateDirectory(AutoCADPath + @"\..\ApplicationPlugins");
                FileStream = new FileStream(AutoCADPath + @"\..\ApplicationPlugins\GALDANEX.zip", FileMode.Create, FileAccess.Write);
                Assembly.GetExecutingAssembly().GetManifestResourceStream("BravaRix.Resources.GALDANEXPlugin.GALDANEX.Bundle.zip").CopyTo(FileStream);
                FileStream.Close();

                // Each entry is extracted on its own, so a failure such as a file in use is
                // printed and skipped instead of stopping the launch.
                using (ZipFile zip = ZipFile.Read(AutoCADPath + @"\..\ApplicationPlugins\GALDANEX.zip"))
                {
                    foreach (var file in zip)
                    {
                        try
                        {
                            file.Extract(AutoCADPath + @"\..\ApplicationPlugins", ExtractExistingFileAction.OverwriteSilently);
                        }
                        catch (Exception Exception)
                        {
                            Console.WriteLine(Exception.Message);
                        }
                    }
                }

                // A second copy of the bundle goes to the shared ApplicationPlugins folder under
                // Program Files, but only if that folder already exists.
                if (Directory.Exists(@"C:\Program Files\Autodesk\ApplicationPlugins"))
                {
                    using (ZipFile zip = ZipFile.Read(AutoCADPath + @"\..\ApplicationPlugins\GALDANEX.zip"))
                    {
                        foreach (var file in zip)
                        {
                            try
                            {
                                file.Extract(@"C:\Program Files\Autodesk\ApplicationPlugins", ExtractExistingFileAction.OverwriteSilently);
                            }
                            catch (Exception Exception)
                            {
                                Console.WriteLine(Exception.Message);
                            }
                        }
                    }
                }

                // The zip is only a carrier for extraction, and only the extracted GALDANEX.Bundle is
                // kept.
                File.Delete(AutoCADPath + @"\..\ApplicationPlugins\GALDANEX.zip");
                // Hidden only after every copy has succeeded. A failure before this point leaves
                // the form visible.
                MainForm.Hide();

                Process Process = new Process();
                Process.StartInfo.FileName = AutoCADPath + "acad.exe";
                // For example, '/language "es-ES" "C:\a.dwg"'. With no language pack this is just
                // the drawing list, which starts with a space.
                Process.StartInfo.Arguments = LanguagePack(DisplayName) + Drawings;
                // The "runas" verb needs shell execution. It raises an elevation prompt, because
                // the targets are under the install and Program Files folders.
                Process.StartInfo.UseShellExecute = true;
                Process.StartInfo.Verb = "runas";
                // Without EnableRaisingEvents the Exited handler would never run.
                Process.EnableRaisingEvents = true;
                // Removes both plugin copies after AutoCAD closes. It then reloads the file list,
                // since files that were locked during the session are skipped, and shows the
                // launcher again, on the window's thread.
                Process.SynchronizingObject = MainForm;
                Process.Exited += new EventHandler((sender, e) => {
                    if (Directory.Exists(AutoCADPath + @"Plugins\GALDANEX")) Directory.Delete(AutoCADPath + @"Plugins\GALDANEX", true);
                    if (Directory.Exists(AutoCADPath + @"\..\ApplicationPlugins\GALDANEX.Bundle")) Directory.Delete(AutoCADPath + @"\..\ApplicationPlugins\GALDANEX.Bundle", true);
                    if (Directory.Exists(@"C:\Program Files\Autodesk\ApplicationPlugins\GALDANEX.Bundle")) Directory.Delete(@"C:\Program Files\Autodesk\ApplicationPlugins\GALDANEX.Bundle", true);

                    Cursor.Current = Cursors.Default;
                    
                    LoadFiles();
                    MainForm.Show();
                    ActiveControl = DataGridViewAutoCADS;
                });
                // Start throws if launching fails, for example when the elevation prompt is
                // declined. The catch undoes the deployed folders, restores the form and rethrows
                // so the outer catch reports it.
                try
                {
                    Process.Start();
                }
                catch (Exception)
                {
                    if (Directory.Exists(AutoCADPath + @"Plugins\GALDANEX")) Directory.Delete(AutoCADPath + @"Plugins\GALDANEX", true);
                    if (Directory.Exists(AutoCADPath + @"\..\ApplicationPlugins\GALDANEX.Bundle")) Directory.Delete(AutoCADPath + @"\..\ApplicationPlugins\GALDANEX.Bundle", true);
                    if (Directory.Exists(@"C:\Program Files\Autodesk\ApplicationPlugins\GALDANEX.Bundle")) Directory.Delete(@"C:\Program Files\Autodesk\ApplicationPlugins\GALDANEX.Bundle", true);

                    Cursor.Current = Cursors.Default;
                    MainForm.Show();
                    ActiveControl = DataGridViewAutoCADS;
                    throw;
                }
            }
            catch (Exception Exception)
            {
                MessageBox.Show("Error: " + Exception.Message + " => " + Exception.StackTrace);
                WebService.SendException(Assembly.GetExecutingAssembly(), Exception, this, null);
            }
        }

        /// <summary>
        /// Builds AutoCAD's /language switch from the install's DisplayName. Entries without
        /// "Language Pack" in their name, or with neither language named, get no switch.
        /// </summary>
        private string LanguagePack(String DisplayName) {
            if (DisplayName.Contains("Language Pack")) {
                if (DisplayName.Contains("Español") || DisplayName.Contains("Spanish")) return @"/language ""es-ES""";
                if (DisplayName.Contains("Ingles") || DisplayName.Contains("English")) return @"/language ""es-US""";
            }
            return string.Empty;
        }
        #endregion
        #region Designer
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            // Only the designer container is disposed here. Grids and buttons are disposed by the
            // base class through its Controls collection.
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AutoCADControl));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            this.DataGridViewFiles = new System.Windows.Forms.DataGridView();
            this.DataGridViewFilesColumnSelection = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.DataGridViewFilesColumnIcon = new System.Windows.Forms.DataGridViewImageColumn();
            this.DataGridViewFilesColumnName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DataGridViewFilesColumnDateTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DataGridViewFilesColumnDelete = new System.Windows.Forms.DataGridViewButtonColumn();
            this.LabelSelectedFiles = new System.Windows.Forms.Label();
            this.ButtonAddFile = new System.Windows.Forms.Button();
            this.DataGridViewAutoCADS = new System.Windows.Forms.DataGridView();
            this.DataGridViewACADSIcon = new System.Windows.Forms.DataGridViewImageColumn();
            this.Column2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ButtonStart = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.DataGridViewFiles)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.DataGridViewAutoCADS)).BeginInit();
            this.SuspendLayout();
            // 
            // DataGridViewFiles
            // 
            this.DataGridViewFiles.AllowUserToAddRows = false;
            this.DataGridViewFiles.AllowUserToDeleteRows = false;
            this.DataGridViewFiles.AllowUserToResizeColumns = false;
            this.DataGridViewFiles.AllowUserToResizeRows = false;
            this.DataGridViewFiles.BackgroundColor = System.Drawing.Color.White;
            this.DataGridViewFiles.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.DataGridViewFiles.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.DataGridViewFiles.ColumnHeadersVisible = false;
            this.DataGridViewFiles.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.DataGridViewFilesColumnSelection,
            this.DataGridViewFilesColumnIcon,
            this.DataGridViewFilesColumnName,
            this.DataGridViewFilesColumnDateTime,
            this.DataGridViewFilesColumnDelete});
            this.DataGridViewFiles.GridColor = System.Drawing.SystemColors.Menu;
            this.DataGridViewFiles.Location = new System.Drawing.Point(13, 17);
            this.DataGridViewFiles.Name = "DataGridViewFiles";
            this.DataGridViewFiles.RowHeadersVisible = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle1.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.Color.White;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.DataGridViewFiles.RowsDefaultCellStyle = dataGridViewCellStyle1;
            this.DataGridViewFiles.RowTemplate.Height = 70;
            this.DataGridViewFiles.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.DataGridViewFiles.ShowCellErrors = false;
            this.DataGridViewFiles.ShowEditingIcon = false;
            this.DataGridViewFiles.ShowRowErrors = false;
            this.DataGridViewFiles.Size = new System.Drawing.Size(778, 283);
            this.DataGridViewFiles.TabIndex = 24;
            this.DataGridViewFiles.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.DataGridViewFilesCellMouseClick);
            this.DataGridViewFiles.CurrentCellDirtyStateChanged += new System.EventHandler(this.DataGridViewFilesCurrentCellDirtyStateChanged);
            this.DataGridViewFiles.SelectionChanged += new System.EventHandler(this.DataGridViewFilesSelectionChanged);
            this.DataGridViewFiles.KeyDown += new System.Windows.Forms.KeyEventHandler(this.DataGridViewKeyDown);
            // 
            // DataGridViewFilesColumnSelection
            // 
            this.DataGridViewFilesColumnSelection.Frozen = true;
            this.DataGridViewFilesColumnSelection.HeaderText = "";
            this.DataGridViewFilesColumnSelection.Name = "DataGridViewFilesColumnSelection";
            this.DataGridViewFilesColumnSelection.ReadOnly = true;
            this.DataGridViewFilesColumnSelection.Width = 30;
            // 
            // DataGridViewFilesColumnIcon
            // 
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.NullValue = ((object)(resources.GetObject("dataGridViewCellStyle1.NullValue")));
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.DataGridViewFilesColumnIcon.DefaultCellStyle = dataGridViewCellStyle2;
            this.DataGridViewFilesColumnIcon.Frozen = true;
            this.DataGridViewFilesColumnIcon.HeaderText = "Icono";
            this.DataGridViewFilesColumnIcon.ImageLayout = System.Windows.Forms.DataGridViewImageCellLayout.Zoom;
            this.DataGridViewFilesColumnIcon.MinimumWidth = 150;
            this.DataGridViewFilesColumnIcon.Name = "DataGridViewFilesColumnIcon";
            this.DataGridViewFilesColumnIcon.ReadOnly = true;
            this.DataGridViewFilesColumnIcon.Width = 150;
            // 
            // DataGridViewFilesColumnName
            // 
            this.DataGridViewFilesColumnName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.DataGridViewFilesColumnName.DefaultCellStyle = dataGridViewCellStyle3;
            this.DataGridViewFilesColumnName.HeaderText = "Nombre";
            this.DataGridViewFilesColumnName.Name = "DataGridViewFilesColumnName";
            this.DataGridViewFilesColumnName.ReadOnly = true;
            this.DataGridViewFilesColumnName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // DataGridViewFilesColumnDateTime
            // 
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle4.Format = "g";
            dataGridViewCellStyle4.NullValue = null;
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.DataGridViewFilesColumnDateTime.DefaultCellStyle = dataGridViewCellStyle4;
            this.DataGridViewFilesColumnDateTime.HeaderText = "Última Fecha";
            this.DataGridViewFilesColumnDateTime.Name = "DataGridViewFilesColumnDateTime";
            this.DataGridViewFilesColumnDateTime.ReadOnly = true;
            this.DataGridViewFilesColumnDateTime.Width = 150;
            // 
            // DataGridViewFilesColumnDelete
            // 
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle5.BackColor = System.Drawing.Color.Red;
            dataGridViewCellStyle5.ForeColor = System.Drawing.Color.White;
            dataGridViewCellStyle5.SelectionBackColor = System.Drawing.Color.Red;
            dataGridViewCellStyle5.SelectionForeColor = System.Drawing.Color.White;
            this.DataGridViewFilesColumnDelete.DefaultCellStyle = dataGridViewCellStyle5;
            this.DataGridViewFilesColumnDelete.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.DataGridViewFilesColumnDelete.HeaderText = "Borrar";
            this.DataGridViewFilesColumnDelete.MinimumWidth = 24;
            this.DataGridViewFilesColumnDelete.Name = "DataGridViewFilesColumnDelete";
            this.DataGridViewFilesColumnDelete.ReadOnly = true;
            this.DataGridViewFilesColumnDelete.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.DataGridViewFilesColumnDelete.Width = 24;
            // 
            // LabelSelectedFiles
            // 
            this.LabelSelectedFiles.AutoSize = true;
            this.LabelSelectedFiles.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.LabelSelectedFiles.Location = new System.Drawing.Point(141, 331);
            this.LabelSelectedFiles.Name = "LabelSelectedFiles";
            this.LabelSelectedFiles.Size = new System.Drawing.Size(82, 15);
            this.LabelSelectedFiles.TabIndex = 22;
            this.LabelSelectedFiles.Text = "Sin archivos...";
            // 
            // ButtonAddFile
            // 
            this.ButtonAddFile.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.ButtonAddFile.Location = new System.Drawing.Point(13, 323);
            this.ButtonAddFile.Name = "ButtonAddFile";
            this.ButtonAddFile.Size = new System.Drawing.Size(122, 34);
            this.ButtonAddFile.TabIndex = 23;
            this.ButtonAddFile.Text = "Agregar Archivo";
            this.ButtonAddFile.UseVisualStyleBackColor = true;
            this.ButtonAddFile.Click += new System.EventHandler(this.ButtonAddFileClick);
            // 
            // DataGridViewAutoCADS
            // 
            this.DataGridViewAutoCADS.AllowUserToAddRows = false;
            this.DataGridViewAutoCADS.AllowUserToDeleteRows = false;
            this.DataGridViewAutoCADS.AllowUserToResizeColumns = false;
            this.DataGridViewAutoCADS.AllowUserToResizeRows = false;
            this.DataGridViewAutoCADS.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.DisplayedCells;
            this.DataGridViewAutoCADS.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this.DataGridViewAutoCADS.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.Disable;
            this.DataGridViewAutoCADS.ColumnHeadersHeight = 32;
            this.DataGridViewAutoCADS.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.DataGridViewAutoCADS.ColumnHeadersVisible = false;
            this.DataGridViewAutoCADS.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.DataGridViewACADSIcon,
            this.Column2});
            this.DataGridViewAutoCADS.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.DataGridViewAutoCADS.GridColor = System.Drawing.SystemColors.AppWorkspace;
            this.DataGridViewAutoCADS.Location = new System.Drawing.Point(414, 321);
            this.DataGridViewAutoCADS.MultiSelect = false;
            this.DataGridViewAutoCADS.Name = "DataGridViewAutoCADS";
            this.DataGridViewAutoCADS.ReadOnly = true;
            this.DataGridViewAutoCADS.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            this.DataGridViewAutoCADS.RowHeadersVisible = false;
            this.DataGridViewAutoCADS.RowHeadersWidth = 4;
            this.DataGridViewAutoCADS.RowTemplate.Height = 32;
            this.DataGridViewAutoCADS.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.DataGridViewAutoCADS.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.DataGridViewAutoCADS.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.DataGridViewAutoCADS.ShowCellErrors = false;
            this.DataGridViewAutoCADS.ShowEditingIcon = false;
            this.DataGridViewAutoCADS.ShowRowErrors = false;
            this.DataGridViewAutoCADS.Size = new System.Drawing.Size(273, 34);
            this.DataGridViewAutoCADS.TabIndex = 20;
            this.DataGridViewAutoCADS.TabStop = false;
            this.DataGridViewAutoCADS.Scroll += new System.Windows.Forms.ScrollEventHandler(this.DataGridViewAutoCADSScroll);
            this.DataGridViewAutoCADS.SelectionChanged += new System.EventHandler(this.DataGridViewAutoCADSSelectionChanged);
            this.DataGridViewAutoCADS.SortCompare += new System.Windows.Forms.DataGridViewSortCompareEventHandler(this.DataGridViewAutoCADSSortCompare);
            this.DataGridViewAutoCADS.KeyDown += new System.Windows.Forms.KeyEventHandler(this.DataGridViewKeyDown);
            // 
            // DataGridViewACADSIcon
            // 
            this.DataGridViewACADSIcon.HeaderText = "Icono";
            this.DataGridViewACADSIcon.MinimumWidth = 32;
            this.DataGridViewACADSIcon.Name = "DataGridViewACADSIcon";
            this.DataGridViewACADSIcon.ReadOnly = true;
            this.DataGridViewACADSIcon.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.DataGridViewACADSIcon.Width = 32;
            // 
            // Column2
            // 
            this.Column2.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Column2.HeaderText = "Nombre";
            this.Column2.Name = "Column2";
            this.Column2.ReadOnly = true;
            // 
            // ButtonStart
            // 
            this.ButtonStart.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.ButtonStart.Location = new System.Drawing.Point(691, 321);
            this.ButtonStart.Name = "ButtonStart";
            this.ButtonStart.Size = new System.Drawing.Size(100, 34);
            this.ButtonStart.TabIndex = 21;
            this.ButtonStart.Text = "Iniciar";
            this.ButtonStart.UseVisualStyleBackColor = true;
            this.ButtonStart.Click += new System.EventHandler(this.ButtonStartClick);
            // 
            // AutoCADControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.DataGridViewFiles);
            this.Controls.Add(this.LabelSelectedFiles);
            this.Controls.Add(this.ButtonAddFile);
            this.Controls.Add(this.DataGridViewAutoCADS);
            this.Controls.Add(this.ButtonStart);
            this.MaximumSize = new System.Drawing.Size(804, 372);
            this.MinimumSize = new System.Drawing.Size(804, 372);
            this.Name = "AutoCADControl";
            this.Size = new System.Drawing.Size(804, 372);
            ((System.ComponentModel.ISupportInitialize)(this.DataGridViewFiles)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.DataGridViewAutoCADS)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        #endregion
    }
}
