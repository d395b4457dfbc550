/*
 * A wizard step in an installer that lets the user choose where GALDANEX is installed, sitting
 * between a RequirementsForm step and a ShortcutsForm step. The chosen path is written to
 * Program.ProgramInstallationPath both in the constructor and after every folder pick, so the
 * shared value is set even if the user never opens the dialog. Back hides this form and shows the
 * RequirementsForm passed in. Next hides it and shows the ShortcutsForm this form creates.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

namespace SelmeTro
{
    public class InstallationDirectoryForm : Form
    {
        private RequirementsForm RequirementsForm;
        private ShortcutsForm ShortcutsForm;
        private Panel PanelBottom;
        private Button ButtonNext;
        private Button ButtonCancel;
        private Panel PanelTop;
        private PictureBox pictureBoxLogo;
        private Label LabelTitle;
        private Label LabelSeparatorTop;
        private Label LabelSeparatorBottom;
        private Label LabelSubtitle;
        private Label LabelSoftwareSize;
        private PictureBox PictureBoxFolder;
        private TextBox TextBoxDirectory;
        private Button ButtonDirectory;
        private Button ButtonBack;
        private Label LabelDescriptionOne;
        private Label LabelDescriptionTwo;
        private IContainer components = null;

        public InstallationDirectoryForm(RequirementsForm RequirementsForm)
        {
            InitializeComponent();
            Text = "GALDANEX";
            this.RequirementsForm = RequirementsForm;
            LabelSubtitle.Text = "¿Donde deseas que sea instalado GALDANEX?";
            LabelDescriptionOne.Text = "La instalación de GALDANEX se realizara en el siguiente directorio.";
            // Appends to the designer default "C:\Program Files\", giving "C:\Program Files\GALDANEX",
            // so it must run after InitializeComponent.
            TextBoxDirectory.Text += "GALDANEX";
            ShortcutsForm = new ShortcutsForm(this);
            // When the shortcuts step starts closing, this form closes too, so the hidden earlier
            // step does not outlive it.
            ShortcutsForm.FormClosing += Close;
            // Converts Program.Size from bytes to megabytes; for example, 5242880 / 1048576.0 = 5,
            // which "F" formats with the culture's default decimals, such as "5.00".
            LabelSoftwareSize.Text = "Se requiere al menos " + (Program.Size / 1048576.0).ToString("F") + " MB de espacio libre en disco.";
            Program.ProgramInstallationPath = TextBoxDirectory.Text;
        }
        /// <summary>
        /// Bound to the read-only path box's Enter event; it tries to move focus to the logo so the
        /// box is not left focused.
        /// </summary>
        private void TextBoxLostFocus(object Object, System.EventArgs EventArgs)
        {
            pictureBoxLogo.Focus();
        }
        private void buttonBackClick(object Object, System.EventArgs EventArgs)
        {
            Hide();
            RequirementsForm.Show();
        }
        private void buttonNextClick(object Object, System.EventArgs EventArgs)
        {
            Hide();
            ShortcutsForm.Show();
        }
        private void buttonCancelClick(object Object, System.EventArgs EventArgs)
        {
            Close();
        }
        /// <summary>
        /// Matches the FormClosingEventHandler signature so it can be attached to
        /// ShortcutsForm.FormClosing; it only forwards to Close().
        /// </summary>
        private void Close(object Object, FormClosingEventArgs FormClosingEventArgs)
        {
            Close();
        }
        /// <summary>
        /// This hides Form.Show rather than overriding it, so only calls made through this type run
        /// it. It recentres the form on every return and focuses Next.
        /// </summary>
        public new void Show()
        {
            base.Show();
            CenterToScreen();
            ButtonNext.Focus();
        }
        private void buttonDirectoryClick (object Object, System.EventArgs EventArgs)
        {
            FolderBrowserDialog FolderBrowserDialog = new FolderBrowserDialog();
                FolderBrowserDialog.Description = "Selecciona el directorio de instalación";
                FolderBrowserDialog.ShowNewFolderButton = true;
                // The dialog opens at the root of the drive that holds the user's profile (Mono has no system directory).
                FolderBrowserDialog.SelectedPath = Path.GetPathRoot(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile));
            if (FolderBrowserDialog.ShowDialog() != DialogResult.OK) return;
            // A drive root such as "C:\" ends in a backslash; trimming it makes the result
            // "C:\GALDANEX" instead of "C:\\GALDANEX".
            if (FolderBrowserDialog.SelectedPath[FolderBrowserDialog.SelectedPath.Length - 1].Equals('\\')) 
                FolderBrowserDialog.SelectedPath = FolderBrowserDialog.SelectedPath.Substring(0, FolderBrowserDialog.SelectedPath.Length - 1);
            // The install always goes into a GALDANEX subfolder of the folder the user picked.
            TextBoxDirectory.Text = FolderBrowserDialog.SelectedPath + "\\GALDANEX";
            Program.ProgramInstallationPath = TextBoxDirectory.Text;
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InstallationDirectoryForm));
            PanelBottom = new System.Windows.Forms.Panel();
            ButtonBack = new System.Windows.Forms.Button();
            ButtonNext = new System.Windows.Forms.Button();
            ButtonCancel = new System.Windows.Forms.Button();
            PanelTop = new System.Windows.Forms.Panel();
            LabelTitle = new System.Windows.Forms.Label();
            pictureBoxLogo = new System.Windows.Forms.PictureBox();
            LabelSubtitle = new System.Windows.Forms.Label();
            LabelSeparatorTop = new System.Windows.Forms.Label();
            LabelSeparatorBottom = new System.Windows.Forms.Label();
            LabelSoftwareSize = new System.Windows.Forms.Label();
            TextBoxDirectory = new System.Windows.Forms.TextBox();
            ButtonDirectory = new System.Windows.Forms.Button();
            PictureBoxFolder = new System.Windows.Forms.PictureBox();
            LabelDescriptionOne = new System.Windows.Forms.Label();
            LabelDescriptionTwo = new System.Windows.Forms.Label();
            PanelBottom.SuspendLayout();
            PanelTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)pictureBoxLogo).BeginInit();
            ((System.ComponentModel.ISupportInitialize)PictureBoxFolder).BeginInit();
            SuspendLayout();
            // PanelBottom
            PanelBottom.BackColor = System.Drawing.SystemColors.Control;
            PanelBottom.Controls.Add(ButtonBack);
            PanelBottom.Controls.Add(ButtonNext);
            PanelBottom.Controls.Add(ButtonCancel);
            PanelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            PanelBottom.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            PanelBottom.Location = new System.Drawing.Point(0, 311);
            PanelBottom.Name = "PanelBottom";
            PanelBottom.Size = new System.Drawing.Size(484, 50);
            PanelBottom.TabIndex = 0;
            // ButtonBack
            ButtonBack.Location = new System.Drawing.Point(226, 15);
            ButtonBack.Name = "ButtonBack";
            ButtonBack.Size = new System.Drawing.Size(75, 23);
            ButtonBack.TabIndex = 2;
            ButtonBack.Text = "Atrás";
            ButtonBack.UseVisualStyleBackColor = true;
            ButtonBack.Click += new System.EventHandler(buttonBackClick);
            // ButtonNext
            ButtonNext.Location = new System.Drawing.Point(307, 15);
            ButtonNext.Name = "ButtonNext";
            ButtonNext.Size = new System.Drawing.Size(75, 23);
            ButtonNext.TabIndex = 1;
            ButtonNext.Text = "Siguiente";
            ButtonNext.UseVisualStyleBackColor = true;
            ButtonNext.Click += new System.EventHandler(buttonNextClick);
            // ButtonCancel
            ButtonCancel.Location = new System.Drawing.Point(397, 15);
            ButtonCancel.Name = "ButtonCancel";
            ButtonCancel.Size = new System.Drawing.Size(75, 23);
            ButtonCancel.TabIndex = 0;
            ButtonCancel.Text = "Cancelar";
            ButtonCancel.UseVisualStyleBackColor = true;
            ButtonCancel.Click += new System.EventHandler(buttonCancelClick);
            // PanelTop
            PanelTop.BackColor = System.Drawing.Color.White;
            PanelTop.Controls.Add(LabelTitle);
            PanelTop.Controls.Add(pictureBoxLogo);
            PanelTop.Dock = System.Windows.Forms.DockStyle.Top;
            PanelTop.Location = new System.Drawing.Point(0, 0);
            PanelTop.Name = "PanelTop";
            PanelTop.Size = new System.Drawing.Size(484, 60);
            PanelTop.TabIndex = 1;
            // LabelTitle
            LabelTitle.AutoSize = true;
            LabelTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            LabelTitle.Location = new System.Drawing.Point(12, 9);
            LabelTitle.Name = "LabelTitle";
            LabelTitle.Size = new System.Drawing.Size(196, 13);
            LabelTitle.TabIndex = 1;
            LabelTitle.Text = "Selección de locación de destino";
            // pictureBoxLogo
            pictureBoxLogo.BackgroundImage = global::SelmeTro.Properties.Resources.GALDANEXLogo;
            pictureBoxLogo.BackgroundImageLayout = ImageLayout.Zoom;
            pictureBoxLogo.Location = new System.Drawing.Point(384, 0);
            pictureBoxLogo.Margin = new System.Windows.Forms.Padding(0);
            pictureBoxLogo.Name = "pictureBoxLogo";
            pictureBoxLogo.Size = new System.Drawing.Size(100, 60);
            pictureBoxLogo.TabIndex = 0;
            pictureBoxLogo.TabStop = false;
            // LabelSubtitle
            LabelSubtitle.AutoSize = true;
            LabelSubtitle.Location = new System.Drawing.Point(9, 63);
            LabelSubtitle.Name = "LabelSubtitle";
            LabelSubtitle.Size = new System.Drawing.Size(199, 13);
            LabelSubtitle.TabIndex = 2;
            LabelSubtitle.Text = "¿Donde deseas que sea instalado GALDANEX?";
            // LabelSeparatorTop
            LabelSeparatorTop.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            LabelSeparatorTop.Location = new System.Drawing.Point(0, 59);
            LabelSeparatorTop.Margin = new System.Windows.Forms.Padding(0);
            LabelSeparatorTop.Name = "LabelSeparatorTop";
            LabelSeparatorTop.Size = new System.Drawing.Size(485, 2);
            LabelSeparatorTop.TabIndex = 2;
            // LabelSeparatorBottom
            LabelSeparatorBottom.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            LabelSeparatorBottom.Location = new System.Drawing.Point(0, 311);
            LabelSeparatorBottom.Name = "LabelSeparatorBottom";
            LabelSeparatorBottom.Size = new System.Drawing.Size(485, 2);
            LabelSeparatorBottom.TabIndex = 3;
            // LabelSoftwareSize
            LabelSoftwareSize.AutoSize = true;
            LabelSoftwareSize.Location = new System.Drawing.Point(15, 296);
            LabelSoftwareSize.Name = "LabelSoftwareSize";
            LabelSoftwareSize.Size = new System.Drawing.Size(69, 13);
            LabelSoftwareSize.TabIndex = 4;
            LabelSoftwareSize.Text = "SoftwareSize";
            // TextBoxDirectory
            TextBoxDirectory.BackColor = System.Drawing.Color.White;
            TextBoxDirectory.Cursor = System.Windows.Forms.Cursors.Default;
            TextBoxDirectory.Location = new System.Drawing.Point(12, 154);
            TextBoxDirectory.Name = "TextBoxDirectory";
            TextBoxDirectory.ReadOnly = true;
            TextBoxDirectory.Size = new System.Drawing.Size(379, 20);
            TextBoxDirectory.TabIndex = 9;
            TextBoxDirectory.Text = "C:\\Program Files\\";
            TextBoxDirectory.Enter += TextBoxLostFocus;
            // ButtonDirectory
            ButtonDirectory.Location = new System.Drawing.Point(397, 151);
            ButtonDirectory.Name = "ButtonDirectory";
            ButtonDirectory.Size = new System.Drawing.Size(75, 23);
            ButtonDirectory.TabIndex = 10;
            ButtonDirectory.Text = "Directorio...";
            ButtonDirectory.UseVisualStyleBackColor = true;
            ButtonDirectory.Click += buttonDirectoryClick;
            // PictureBoxFolder
            PictureBoxFolder.BackgroundImage = global::SelmeTro.Properties.Resources.Folder;
            PictureBoxFolder.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            PictureBoxFolder.Location = new System.Drawing.Point(12, 79);
            PictureBoxFolder.Name = "PictureBoxFolder";
            PictureBoxFolder.Size = new System.Drawing.Size(50, 50);
            PictureBoxFolder.TabIndex = 5;
            PictureBoxFolder.TabStop = false;
            // LabelDescriptionOne
            LabelDescriptionOne.AutoSize = true;
            LabelDescriptionOne.Location = new System.Drawing.Point(68, 116);
            LabelDescriptionOne.Name = "LabelDescriptionOne";
            LabelDescriptionOne.Size = new System.Drawing.Size(288, 13);
            LabelDescriptionOne.TabIndex = 11;
            LabelDescriptionOne.Text = "La instalación de GALDANEX se realizara en el siguiente directorio.";
            // LabelDescriptionTwo
            LabelDescriptionTwo.AutoSize = true;
            LabelDescriptionTwo.Location = new System.Drawing.Point(12, 138);
            LabelDescriptionTwo.Name = "LabelDescriptionTwo";
            LabelDescriptionTwo.Size = new System.Drawing.Size(467, 13);
            LabelDescriptionTwo.TabIndex = 12;
            LabelDescriptionTwo.Text = "Para continuar presione Siguiente, si desea seleccionar un directorio diferente presione Directorio.";
            // InstallationDirectoryForm
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            BackColor = System.Drawing.SystemColors.Control;
            ClientSize = new System.Drawing.Size(484, 361);
            Controls.Add(LabelDescriptionTwo);
            Controls.Add(LabelDescriptionOne);
            Controls.Add(LabelSubtitle);
            Controls.Add(ButtonDirectory);
            Controls.Add(TextBoxDirectory);
            Controls.Add(PictureBoxFolder);
            Controls.Add(LabelSoftwareSize);
            Controls.Add(LabelSeparatorBottom);
            Controls.Add(LabelSeparatorTop);
            Controls.Add(PanelTop);
            Controls.Add(PanelBottom);
            Icon = (global::System.Drawing.Icon)resources.GetObject("$this.Icon");
            MaximizeBox = false;
            MaximumSize = new System.Drawing.Size(500, 400);
            MinimumSize = new System.Drawing.Size(500, 400);
            Name = "InstallationDirectoryForm";
            StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            Text = "GALDANEX";
            TopMost = true;
            PanelBottom.ResumeLayout(false);
            PanelTop.ResumeLayout(false);
            PanelTop.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)pictureBoxLogo).EndInit();
            ((System.ComponentModel.ISupportInitialize)PictureBoxFolder).EndInit();
            ResumeLayout(false);
            PerformLayout();

        }
    }
}
