using System;
using System.Windows.Forms;

namespace SelmeTro
{
    /// <summary>
    /// Wizard step that lists the choices made before the installation starts.
    /// </summary>
    public partial class ResumeForm : Form
    {
        private ShortcutsForm ShortcutsForm;
        private InstallForm InstallForm;

        public ResumeForm(ShortcutsForm ShortcutsForm)
        {
            InitializeComponent();

            Text = "GALDANEX";
            this.ShortcutsForm = ShortcutsForm;
            InstallForm = new InstallForm(this);
            // Closing the installation step also closes this form, which ends the wizard.
            InstallForm.FormClosing += Close;
        }

        /// <summary>
        /// Hides Form.Show, so the summary is written again from the current choices on every
        /// visit made through this type.
        /// </summary>
        public new void Show()
        {
            TextBoxResume.Text = "Directorio de instalación:" + Environment.NewLine + "      " + Program.ProgramInstallationPath + Environment.NewLine + Environment.NewLine;
            TextBoxResume.Text += "Accesos directos:" + Environment.NewLine + "      Menú Inicio\\GALDANEX" + Environment.NewLine;
            if (Program.DirectAccessStartMenu) { TextBoxResume.Text += "      Menú Inicio" + Environment.NewLine; }
            if (Program.DirectAccessDesktop) { TextBoxResume.Text += "      Escritorio" + Environment.NewLine; }
            TextBoxResume.Text += Environment.NewLine + "Espacio requerido: " + (Program.Size / 1048576.0).ToString("F") + " MB";
            base.Show();
            CenterToScreen();
            ButtonNext.Focus();
        }

        private void TextBoxResumeEnter(object Object, EventArgs EventArgs)
        {
            // The summary is read-only; focus goes to the logo so the caret does not stay in it.
            PictureBoxLogo.Focus();
        }

        private void ButtonBackClick(object Object, EventArgs EventArgs)
        {
            Hide();
            ShortcutsForm.Show();
        }

        private void ButtonNextClick(object Object, EventArgs EventArgs)
        {
            Hide();
            InstallForm.Show();
        }

        private void ButtonCancelClick(object Object, EventArgs EventArgs)
        {
            Close();
        }

        private void Close(object Object, FormClosingEventArgs FormClosingEventArgs)
        {
            Close();
        }
    }
}
