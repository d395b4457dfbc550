using System;
using System.Windows.Forms;

namespace SelmeTro
{
    /// <summary>
    /// Wizard step between the folder and the summary: the optional shortcuts in the Start menu
    /// and on the desktop.
    /// </summary>
    public partial class ShortcutsForm : Form
    {
        private InstallationDirectoryForm InstallationDirectoryForm;
        private ResumeForm ResumeForm;

        public ShortcutsForm(InstallationDirectoryForm InstallationDirectoryForm)
        {
            InitializeComponent();

            Text = "GALDANEX";
            this.InstallationDirectoryForm = InstallationDirectoryForm;
            ResumeForm = new ResumeForm(this);
            // Closing the summary step also closes this form, which ends the wizard.
            ResumeForm.FormClosing += Close;
        }

        /// <summary>
        /// This hides Form.Show, so centering and focus on Next happen only when called through
        /// this type.
        /// </summary>
        public new void Show()
        {
            base.Show();
            CenterToScreen();
            ButtonNext.Focus();
        }

        private void ButtonBackClick(object Object, EventArgs EventArgs)
        {
            Hide();
            InstallationDirectoryForm.Show();
        }

        private void ButtonNextClick(object Object, EventArgs EventArgs)
        {
            // The choices are published on Next, so the summary and the installation read the
            // last ones made.
            Program.DirectAccessStartMenu = CheckBoxStartMenu.Checked;
            Program.DirectAccessDesktop = CheckBoxDesktop.Checked;
            Hide();
            ResumeForm.Show();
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
