/*
 * A modal prompt built entirely in code. Callers use the static Show, which creates the dialog,
 * shows it over the owner and disposes it once it returns.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace BravaRix
{
    /// <summary>
    /// Asks whether to take the revision the server offers: Yes or No.
    /// </summary>
    public class UpdateForm : Form
    {
        private UpdateForm(string Revision)
        {
            Text = "Actualización";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(380, 120);

            Label LabelMessage = new Label { Name = "LabelMessage", Location = new Point(12, 12), Size = new Size(356, 56), Text = "Está disponible la revisión " + Revision + " de GALDANEX." + Environment.NewLine + "¿Deseas actualizar ahora?" };
            Button ButtonYes = new Button { Text = "Actualizar", DialogResult = DialogResult.Yes, Location = new Point(182, 80), Size = new Size(90, 28) };
            Button ButtonNo = new Button { Text = "Más tarde", DialogResult = DialogResult.No, Location = new Point(278, 80), Size = new Size(90, 28) };
            Controls.AddRange(new Control[] { LabelMessage, ButtonYes, ButtonNo });
            // Enter answers Yes and Escape answers No; closing the window from its title bar
            // returns Cancel instead.
            AcceptButton = ButtonYes;
            CancelButton = ButtonNo;
        }

        public static DialogResult Show(IWin32Window Owner, string Revision)
        {
            // The using block disposes the form as soon as ShowDialog returns, and the result is
            // the DialogResult of the button pressed.
            using (UpdateForm UpdateForm = new UpdateForm(Revision))
                return UpdateForm.ShowDialog(Owner);
        }
    }
}
