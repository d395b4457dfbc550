using System;
using System.Windows.Forms;

namespace SelmeTro
{
    /// <summary>
    /// Last page of the wizard. Closing it closes the installation page, which closes every page
    /// before it and ends the program.
    /// </summary>
    public partial class FinishForm : Form
    {
        private InstallForm InstallForm;

        public FinishForm(InstallForm InstallForm)
        {
            InitializeComponent();

            Text = "GALDANEX";
            this.InstallForm = InstallForm;
        }

        /// <summary>
        /// This hides Form.Show, so centering and focus on Finish happen only when called through
        /// this type.
        /// </summary>
        public new void Show()
        {
            base.Show();
            CenterToScreen();
            ButtonFinish.Focus();
        }

        private void ButtonFinishClick(object Object, EventArgs EventArgs)
        {
            Close();
        }
    }
}
