/*
 * Shows an installer step that checks the machine's .NET Framework 4 "Release" registry value and
 * lets the user either continue or run a bundled installer. Show centers the form and calls
 * CheckFramework, which disables the buttons and starts a BackgroundWorker whose DoWork only
 * sleeps. RunWorkerCompleted then reads the registry on the UI thread, sets the label, icon and
 * Next text, and re-enables the buttons. Next's text picks its action: "Siguiente" moves on to the
 * directory form, while any other text runs the embedded installer and then calls Show again so
 * the check repeats.
 */
using GALDANEX;
using Microsoft.Win32;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace SelmeTro
{
    public class RequirementsForm : Form
    {
        /// <summary>
        /// Previous step, shown again when Back is pressed.
        /// </summary>
        private UserAgreementForm UserAgreementForm;
        private InstallationDirectoryForm InstallationDirectoriesForm;
        /// <summary>
        /// Replaced with a new worker on every CheckFramework call.
        /// </summary>
        private BackgroundWorker BackgroundWorker;
        private System.Windows.Forms.Panel PanelTop;
        private System.Windows.Forms.Panel PanelBottom;
        private System.Windows.Forms.PictureBox PictureBoxLogo;
        private System.Windows.Forms.Label LabelTitle;
        private System.Windows.Forms.Label LabelSeparatorTop;
        private System.Windows.Forms.Label LabelSeparatorBottom;
        private System.Windows.Forms.Button ButtonBack;
        private System.Windows.Forms.Button ButtonNext;
        private System.Windows.Forms.Button ButtonCancel;
        private System.Windows.Forms.ProgressBar ProgressBarCheckFramework;
        private System.Windows.Forms.Label LabelCheckFramework;
        private System.Windows.Forms.PictureBox PictureBoxCheckFramework;
        private System.Windows.Forms.Label LabelDescription;
        private System.Windows.Forms.PictureBox PictureBoxNETFramework;
        private System.Windows.Forms.Label LabelDescriptionWindowsUpdate;
        private System.Windows.Forms.LinkLabel LinkLabelWindowsUpdate;
        private System.ComponentModel.IContainer components = null;

        public RequirementsForm(UserAgreementForm UserAgreementForm)
        {
            InitializeComponent();
            this.Text = "GALDANEX";

            this.UserAgreementForm = UserAgreementForm;

            InstallationDirectoriesForm = new InstallationDirectoryForm(this);
            // Closing the directory form also closes this one, through the
            // FormClosingEventHandler-shaped Close below.
            InstallationDirectoriesForm.FormClosing += new FormClosingEventHandler(Close);
        }

        private void CheckFramework()
        {
            PictureBoxCheckFramework.BackgroundImage = Properties.Resources.Caution;
            ProgressBarCheckFramework.MarqueeAnimationSpeed = 5;
            ProgressBarCheckFramework.Style = ProgressBarStyle.Marquee;
            ProgressBarCheckFramework.Value = 0;

            // The buttons stay disabled until RunWorkerCompleted enables them, so no step can be
            // taken while the check is shown as running.
            ButtonBack.Enabled = false;
            ButtonNext.Enabled = false;
            ButtonCancel.Enabled = false;
            // This is reset on every check because ButtonNextClick branches on this exact text,
            // and a failed check changes it to "Instalar".
            ButtonNext.Text = "Siguiente";

            BackgroundWorker = new BackgroundWorker();
            BackgroundWorker.DoWork += DoWork;
            BackgroundWorker.RunWorkerCompleted += RunWorkerCompleted;
            // Started from the UI thread, so RunWorkerCompleted is raised back on that thread and
            // may touch controls directly.
            BackgroundWorker.RunWorkerAsync();
        }

        private void DoWork(Object Objeto, DoWorkEventArgs e)
        {
            // Only a visible delay for the marquee; the registry read happens in
            // RunWorkerCompleted.
            Thread.Sleep(2500);
        }

        private void RunWorkerCompleted(Object Objeto, RunWorkerCompletedEventArgs RunWorkerCompletedEventArgs)
        {
            ProgressBarCheckFramework.MarqueeAnimationSpeed = 0;
            ProgressBarCheckFramework.Style = ProgressBarStyle.Blocks;
            // The Blocks style with Value at Maximum shows a full bar once the check ends.
            ProgressBarCheckFramework.Value = ProgressBarCheckFramework.Maximum;

            bool An48 = NETFrameworkInstalled48();
            if (An48)
            {
                LabelCheckFramework.Text = "Instalación de Microsoft .NET Framework Compatible.";
                PictureBoxCheckFramework.BackgroundImage = Properties.Resources.Correct;
            }
            else
            {
                LabelCheckFramework.Text = "Instalación de Microsoft .NET Framework Incompatible. Presiona Instalar para continuar.";
                LabelDescriptionWindowsUpdate.Visible = true;
                LinkLabelWindowsUpdate.Visible = true;
                PictureBoxCheckFramework.BackgroundImage = Properties.Resources.Incorrect;
                // For example, with Release 461808 the 528040 test fails, so this branch runs and
                // the next Next click starts the installer.
                ButtonNext.Text = "Instalar";
            }

            this.ActiveControl = ButtonNext;
            ButtonBack.Enabled = true;
            ButtonNext.Enabled = true;
            ButtonCancel.Enabled = true;
            ButtonNext.Focus();
        }

        private static Boolean NETFrameworkInstalled45()
        {
            // OpenSubKey gives null for a missing key, and the null checks turn that, or a missing
            // value, into false. Otherwise the stored value is converted to int and compared with
            // the minimum.
            using (RegistryKey registryKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, Software.RegistryView).OpenSubKey("SOFTWARE\\Microsoft\\NET Framework Setup\\NDP\\v4\\Full\\"))
            {
                if ((registryKey != null) && (registryKey.GetValue("Release") != null) && (Convert.ToInt32(registryKey.GetValue("Release")) >= 378389))
                    return true;
                else
                    return false;
            }
        }

        private static Boolean NETFrameworkInstalled472()
        {
            using (RegistryKey registryKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, Software.RegistryView).OpenSubKey("SOFTWARE\\Microsoft\\NET Framework Setup\\NDP\\v4\\Full\\"))
            {
                if ((registryKey != null) && (registryKey.GetValue("Release") != null) && (Convert.ToInt32(registryKey.GetValue("Release")) >= 461808))
                    return true;
                else
                    return false;
            }
        }

        private static Boolean NETFrameworkInstalled48()
        {
            using (RegistryKey registryKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, Software.RegistryView).OpenSubKey("SOFTWARE\\Microsoft\\NET Framework Setup\\NDP\\v4\\Full\\"))
            {
                if ((registryKey != null) && (registryKey.GetValue("Release") != null) && (Convert.ToInt32(registryKey.GetValue("Release")) >= 528040))
                    return true;
                else
                    return false;
            }
        }

        /// <summary>
        /// The new modifier hides Form.Show, so the check runs only when the call is made through a
        /// RequirementsForm reference.
        /// </summary>
        public new void Show()
        {
            base.Show();
            CenterToScreen();
            CheckFramework();
        }

        private void Close(Object Object, FormClosingEventArgs FormClosingEventArgs)
        {
            base.Close();
        }

        private void ButtonBackClick(Object Object, EventArgs EventArgs)
        {
            this.Hide();
            this.UserAgreementForm.Show();
        }

        private void ButtonNextClick(Object Object, EventArgs EventArgs)
        {
            // Compares against the text set in CheckFramework and RunWorkerCompleted, so changing
            // either string changes which branch runs.
            if (ButtonNext.Text.Equals("Siguiente"))
            {
                this.Hide();
                InstallationDirectoriesForm.Show();
            }
            else
            {
                this.Cursor = Cursors.WaitCursor;
                // FileMode.Create overwrites an earlier copy left in the temp folder.
                FileStream FileStream = new FileStream(Path.GetTempPath()+"\\NETFramework48.exe", FileMode.Create, FileAccess.Write);
                Assembly.GetExecutingAssembly().GetManifestResourceStream("SelmeTro.Resources.Installation.NETFramework48.exe").CopyTo(FileStream);
                FileStream.Close();

                ProcessStartInfo processStartInfo = new ProcessStartInfo(Path.GetTempPath() + "\\NETFramework48.exe");
                processStartInfo.UseShellExecute = false;
                processStartInfo.Verb = "runas";
                var processGALDANEXUninstall = Process.Start(processStartInfo);
                this.Hide();
                try {
                    // GetProcessById throws once the process has exited, and the empty catch turns
                    // that into the loop's exit. Until then the UI thread is held here.
                    while (Process.GetProcessById(processGALDANEXUninstall.Id) != null)
                    {
                    }
                }
                catch { }

                this.Cursor = Cursors.Default;
                // Running the check again lets a completed install flip Next back to "Siguiente".
                Show();
            }
        }

        private void ButtonCancelClick(Object Object, EventArgs EventArgs)
        {
            // Closes only this form; other forms are not touched here.
            base.Close();
        }

        private void LinkLabelWindowsUpdateLinkClicked(Object Object, LinkLabelLinkClickedEventArgs LinkLabelLinkClickedEventArgs)
        {
            // Opens the address with the system's default handler.
            System.Diagnostics.Process.Start("https://support.microsoft.com/es-mx/help/931275/windows-update-automatically-downloads-and-installs-updates-when-you-c");
        }

        protected override void Dispose(Boolean disposing)
        {
            // The shown code never assigns components, so base.Dispose is what releases the child
            // controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: equal minimum and maximum sizes fix the window at 500x400. All three
        /// buttons start disabled, and the Windows Update label and link start hidden until a
        /// failed check shows them.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RequirementsForm));
            this.PanelTop = new System.Windows.Forms.Panel();
            this.LabelTitle = new System.Windows.Forms.Label();
            this.PictureBoxLogo = new System.Windows.Forms.PictureBox();
            this.PanelBottom = new System.Windows.Forms.Panel();
            this.ButtonBack = new System.Windows.Forms.Button();
            this.ButtonNext = new System.Windows.Forms.Button();
            this.ButtonCancel = new System.Windows.Forms.Button();
            this.LabelSeparatorTop = new System.Windows.Forms.Label();
            this.LabelSeparatorBottom = new System.Windows.Forms.Label();
            this.ProgressBarCheckFramework = new System.Windows.Forms.ProgressBar();
            this.LabelCheckFramework = new System.Windows.Forms.Label();
            this.LabelDescription = new System.Windows.Forms.Label();
            this.PictureBoxNETFramework = new System.Windows.Forms.PictureBox();
            this.PictureBoxCheckFramework = new System.Windows.Forms.PictureBox();
            this.LabelDescriptionWindowsUpdate = new System.Windows.Forms.Label();
            this.LinkLabelWindowsUpdate = new System.Windows.Forms.LinkLabel();
            this.PanelTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PictureBoxLogo)).BeginInit();
            this.PanelBottom.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PictureBoxNETFramework)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PictureBoxCheckFramework)).BeginInit();
            this.SuspendLayout();
            // 
            // PanelTop
            // 
            this.PanelTop.BackColor = System.Drawing.Color.White;
            this.PanelTop.Controls.Add(this.LabelTitle);
            this.PanelTop.Controls.Add(this.PictureBoxLogo);
            this.PanelTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.PanelTop.Location = new System.Drawing.Point(0, 0);
            this.PanelTop.Name = "PanelTop";
            this.PanelTop.Size = new System.Drawing.Size(484, 60);
            this.PanelTop.TabIndex = 0;
            // 
            // LabelTitle
            // 
            this.LabelTitle.AutoSize = true;
            this.LabelTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LabelTitle.Location = new System.Drawing.Point(12, 9);
            this.LabelTitle.Name = "LabelTitle";
            this.LabelTitle.Size = new System.Drawing.Size(163, 13);
            this.LabelTitle.TabIndex = 2;
            this.LabelTitle.Text = "Requisitos de la instalación";
            // 
            // PictureBoxLogo
            // 
            this.PictureBoxLogo.BackgroundImage = global::SelmeTro.Properties.Resources.GALDANEXLogo;
            this.PictureBoxLogo.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.PictureBoxLogo.Location = new System.Drawing.Point(384, 0);
            this.PictureBoxLogo.Name = "PictureBoxLogo";
            this.PictureBoxLogo.Size = new System.Drawing.Size(100, 60);
            this.PictureBoxLogo.TabIndex = 2;
            this.PictureBoxLogo.TabStop = false;
            // 
            // PanelBottom
            // 
            this.PanelBottom.Controls.Add(this.ButtonBack);
            this.PanelBottom.Controls.Add(this.ButtonNext);
            this.PanelBottom.Controls.Add(this.ButtonCancel);
            this.PanelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.PanelBottom.Location = new System.Drawing.Point(0, 311);
            this.PanelBottom.Name = "PanelBottom";
            this.PanelBottom.Size = new System.Drawing.Size(484, 50);
            this.PanelBottom.TabIndex = 1;
            // 
            // ButtonBack
            // 
            this.ButtonBack.Enabled = false;
            this.ButtonBack.Location = new System.Drawing.Point(225, 15);
            this.ButtonBack.Name = "ButtonBack";
            this.ButtonBack.Size = new System.Drawing.Size(75, 23);
            this.ButtonBack.TabIndex = 4;
            this.ButtonBack.Text = "Atrás";
            this.ButtonBack.UseVisualStyleBackColor = true;
            this.ButtonBack.Click += new System.EventHandler(ButtonBackClick);
            // 
            // ButtonNext
            // 
            this.ButtonNext.Enabled = false;
            this.ButtonNext.Location = new System.Drawing.Point(306, 15);
            this.ButtonNext.Name = "ButtonNext";
            this.ButtonNext.Size = new System.Drawing.Size(75, 23);
            this.ButtonNext.TabIndex = 5;
            this.ButtonNext.Text = "Siguiente";
            this.ButtonNext.UseVisualStyleBackColor = true;
            this.ButtonNext.Click += new System.EventHandler(ButtonNextClick);
            // 
            // ButtonCancel
            // 
            this.ButtonCancel.Enabled = false;
            this.ButtonCancel.Location = new System.Drawing.Point(397, 15);
            this.ButtonCancel.Name = "ButtonCancel";
            this.ButtonCancel.Size = new System.Drawing.Size(75, 23);
            this.ButtonCancel.TabIndex = 6;
            this.ButtonCancel.Text = "Cancelar";
            this.ButtonCancel.UseVisualStyleBackColor = true;
            this.ButtonCancel.Click += new System.EventHandler(ButtonCancelClick);
            // 
            // LabelSeparatorTop
            // 
            this.LabelSeparatorTop.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.LabelSeparatorTop.Location = new System.Drawing.Point(0, 59);
            this.LabelSeparatorTop.Name = "LabelSeparatorTop";
            this.LabelSeparatorTop.Size = new System.Drawing.Size(484, 2);
            this.LabelSeparatorTop.TabIndex = 2;
            // 
            // LabelSeparatorBottom
            // 
            this.LabelSeparatorBottom.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.LabelSeparatorBottom.Location = new System.Drawing.Point(0, 311);
            this.LabelSeparatorBottom.Name = "LabelSeparatorBottom";
            this.LabelSeparatorBottom.Size = new System.Drawing.Size(484, 2);
            this.LabelSeparatorBottom.TabIndex = 3;
            this.LabelSeparatorBottom.Text = "label2";
            // 
            // ProgressBarCheckFramework
            // 
            this.ProgressBarCheckFramework.Location = new System.Drawing.Point(9, 276);
            this.ProgressBarCheckFramework.MarqueeAnimationSpeed = 5;
            this.ProgressBarCheckFramework.Name = "ProgressBarCheckFramework";
            this.ProgressBarCheckFramework.Size = new System.Drawing.Size(427, 30);
            this.ProgressBarCheckFramework.Step = 25;
            this.ProgressBarCheckFramework.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.ProgressBarCheckFramework.TabIndex = 4;
            this.ProgressBarCheckFramework.Value = 100;
            // 
            // LabelCheckFramework
            // 
            this.LabelCheckFramework.AutoSize = true;
            this.LabelCheckFramework.Location = new System.Drawing.Point(9, 260);
            this.LabelCheckFramework.Name = "LabelCheckFramework";
            this.LabelCheckFramework.Size = new System.Drawing.Size(259, 13);
            this.LabelCheckFramework.TabIndex = 5;
            this.LabelCheckFramework.Text = "Analizando instalación de Microsoft .NET Framework.";
            // 
            // LabelDescription
            // 
            this.LabelDescription.Location = new System.Drawing.Point(93, 66);
            this.LabelDescription.Name = "LabelDescription";
            this.LabelDescription.Size = new System.Drawing.Size(382, 40);
            this.LabelDescription.TabIndex = 7;
            this.LabelDescription.Text = "Es necesario hacer un análisis previo de tu instalación de Microsoft .NET Framewo" +
    "rk, y revisar si tu instalación mínima es la versión 4.8";
            // 
            // PictureBoxNETFramework
            // 
            this.PictureBoxNETFramework.BackgroundImage = global::SelmeTro.Properties.Resources.NETFramework;
            this.PictureBoxNETFramework.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.PictureBoxNETFramework.Location = new System.Drawing.Point(12, 66);
            this.PictureBoxNETFramework.Name = "PictureBoxNETFramework";
            this.PictureBoxNETFramework.Size = new System.Drawing.Size(75, 75);
            this.PictureBoxNETFramework.TabIndex = 8;
            this.PictureBoxNETFramework.TabStop = false;
            // 
            // PictureBoxCheckFramework
            // 
            this.PictureBoxCheckFramework.BackgroundImage = global::SelmeTro.Properties.Resources.Caution;
            this.PictureBoxCheckFramework.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.PictureBoxCheckFramework.Location = new System.Drawing.Point(442, 276);
            this.PictureBoxCheckFramework.Name = "PictureBoxCheckFramework";
            this.PictureBoxCheckFramework.Size = new System.Drawing.Size(30, 30);
            this.PictureBoxCheckFramework.TabIndex = 6;
            this.PictureBoxCheckFramework.TabStop = false;
            // 
            // LabelDescriptionWindowsUpdate
            // 
            this.LabelDescriptionWindowsUpdate.ForeColor = System.Drawing.Color.Red;
            this.LabelDescriptionWindowsUpdate.Location = new System.Drawing.Point(9, 164);
            this.LabelDescriptionWindowsUpdate.Name = "LabelDescriptionWindowsUpdate";
            this.LabelDescriptionWindowsUpdate.Size = new System.Drawing.Size(463, 28);
            this.LabelDescriptionWindowsUpdate.TabIndex = 9;
            this.LabelDescriptionWindowsUpdate.Text = "Si ha intentado varias veces instalar el .NET Framework y no lo ha logrado, pued" +
    "e que su sistema operativo esta desactualizado.";
            this.LabelDescriptionWindowsUpdate.Visible = false;
            // 
            // LinkLabelWindowsUpdate
            // 
            this.LinkLabelWindowsUpdate.ActiveLinkColor = System.Drawing.Color.Blue;
            this.LinkLabelWindowsUpdate.AutoSize = true;
            this.LinkLabelWindowsUpdate.DisabledLinkColor = System.Drawing.Color.Blue;
            this.LinkLabelWindowsUpdate.Location = new System.Drawing.Point(9, 192);
            this.LinkLabelWindowsUpdate.Name = "LinkLabelWindowsUpdate";
            this.LinkLabelWindowsUpdate.Size = new System.Drawing.Size(89, 13);
            this.LinkLabelWindowsUpdate.TabIndex = 10;
            this.LinkLabelWindowsUpdate.TabStop = true;
            this.LinkLabelWindowsUpdate.Text = "Windows Update";
            this.LinkLabelWindowsUpdate.Visible = false;
            this.LinkLabelWindowsUpdate.VisitedLinkColor = System.Drawing.Color.Blue;
            this.LinkLabelWindowsUpdate.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LinkLabelWindowsUpdateLinkClicked);
            // 
            // RequirementsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(484, 361);
            this.Controls.Add(this.LinkLabelWindowsUpdate);
            this.Controls.Add(this.LabelDescriptionWindowsUpdate);
            this.Controls.Add(this.PictureBoxNETFramework);
            this.Controls.Add(this.LabelDescription);
            this.Controls.Add(this.PictureBoxCheckFramework);
            this.Controls.Add(this.LabelCheckFramework);
            this.Controls.Add(this.ProgressBarCheckFramework);
            this.Controls.Add(this.LabelSeparatorBottom);
            this.Controls.Add(this.LabelSeparatorTop);
            this.Controls.Add(this.PanelBottom);
            this.Controls.Add(this.PanelTop);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(500, 400);
            this.MinimumSize = new System.Drawing.Size(500, 400);
            this.Name = "RequirementsForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "GALDANEX";
            this.PanelTop.ResumeLayout(false);
            this.PanelTop.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PictureBoxLogo)).EndInit();
            this.PanelBottom.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.PictureBoxNETFramework)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PictureBoxCheckFramework)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
