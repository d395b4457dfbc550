/*
 * An About box laid out in code at fixed positions. The title becomes the window caption, and the
 * image, version and date fill a picture box and two labels above the single button.
 */
using System.Drawing;
using System.Windows.Forms;

namespace BraroMex
{
    /// <summary>
    /// Ventana "Acerca de": logotipo, título, versión y fecha.
    /// </summary>
    internal class FormularioDeInformacion : Form
    {
        internal FormularioDeInformacion(Image Logotipo, string Titulo, string Version, string Fecha)
        {
            Text = Titulo;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MaximizeBox = MinimizeBox = false;
            ClientSize = new Size(360, 250);
            Button Aceptar = new Button { Text = "Aceptar", DialogResult = DialogResult.OK, Location = new Point(270, 215) };
            Controls.Add(new PictureBox { Image = Logotipo, SizeMode = PictureBoxSizeMode.Zoom, Bounds = new Rectangle(10, 10, 340, 130) });
            Controls.Add(new Label { Text = Version, AutoSize = true, Location = new Point(10, 150) });
            Controls.Add(new Label { Text = Fecha, AutoSize = true, Location = new Point(10, 175) });
            Controls.Add(Aceptar);
            // Enter closes the window with OK; with no CancelButton set, Escape does nothing.
            AcceptButton = Aceptar;
        }
    }
}
