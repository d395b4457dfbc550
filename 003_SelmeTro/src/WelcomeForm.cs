using System;
using System.Windows.Forms;

namespace SelmeTro
{
    /// <summary>
    /// First page of the wizard and the application's main form: closing it ends the program.
    /// </summary>
    public partial class WelcomeForm : Form
    {
        private UserAgreementForm UserAgreementForm;

        public WelcomeForm()
        {
            InitializeComponent();

            Text = "GALDANEX";
            // The next page is created once, here, and receives this form so it can navigate back.
            UserAgreementForm = new UserAgreementForm(this);
            // Closing the next page closes this one too, which ends the whole wizard.
            UserAgreementForm.FormClosing += Close;
        }

        /// <summary>
        /// Hides Form.Show, so centering and focus on Next happen only when called through this
        /// type (the agreement page's Back button).
        /// </summary>
        public new void Show()
        {
            base.Show();
            CenterToScreen();
            ButtonNext.Focus();
        }

        private void ButtonCancelClick(object Object, EventArgs EventArgs)
        {
            Close();
        }

        private void ButtonNextClick(object Object, EventArgs EventArgs)
        {
            Hide();
            UserAgreementForm.Show();
        }

        private void Close(object Object, FormClosingEventArgs FormClosingEventArgs)
        {
            Close();
        }
    }
}
