/*
 * A font picker whose input and output are its own Font property: the caller sets Font, calls
 * ShowDialog with a title, then reads Font back. The controls are preset from the starting font.
 * On OK their values are combined into a new font; on any other result the starting font is put
 * back.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace BraroMex
{
    /// <summary>
    /// Elige una fuente (familia, tamaño y estilo) partiendo de Font; al aceptar, Font queda con la elegida.
    /// </summary>
    internal class FormularioDeFuentes : Form
    {
        private readonly ComboBox ComboBoxFamilia = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Bounds = new Rectangle(10, 10, 260, 21) };
        private readonly NumericUpDown NumericUpDownTamaño = new NumericUpDown { DecimalPlaces = 1, Minimum = 1, Maximum = 200, Bounds = new Rectangle(10, 40, 80, 21) };
        private readonly CheckBox CheckBoxNegrita = new CheckBox { Text = "Negrita", Bounds = new Rectangle(100, 40, 80, 21) };
        private readonly CheckBox CheckBoxCursiva = new CheckBox { Text = "Cursiva", Bounds = new Rectangle(185, 40, 80, 21) };

        internal FormularioDeFuentes()
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = MinimizeBox = false;
            ClientSize = new Size(280, 105);
            // Lists every font family installed on the system, by name.
            ComboBoxFamilia.Items.AddRange(FontFamily.Families.Select(F => F.Name).ToArray());
            Button Aceptar = new Button { Text = "Aceptar", DialogResult = DialogResult.OK, Location = new Point(110, 72) };
            Button Cancelar = new Button { Text = "Cancelar", DialogResult = DialogResult.Cancel, Location = new Point(195, 72) };
            Controls.AddRange(new Control[] { ComboBoxFamilia, NumericUpDownTamaño, CheckBoxNegrita, CheckBoxCursiva, Aceptar, Cancelar });
            // Los controles llevan su propia fuente para no tomar la que se está eligiendo.
            foreach (Control Control in Controls) Control.Font = SystemFonts.MessageBoxFont;
            AcceptButton = Aceptar;
            CancelButton = Cancelar;
        }

        internal DialogResult ShowDialog(string Titulo)
        {
            Text = Titulo;
            Font Fuente = Font;
            // A family missing from the list leaves nothing selected, and on OK the starting
            // family is then reused.
            ComboBoxFamilia.SelectedItem = Fuente.FontFamily.Name;
            // Setting Value outside 1 to 200 throws, so the starting font's size must fall in that
            // range.
            NumericUpDownTamaño.Value = (decimal)Fuente.Size;
            CheckBoxNegrita.Checked = Fuente.Bold;
            CheckBoxCursiva.Checked = Fuente.Italic;
            DialogResult DialogResult = ShowDialog();
            // Only bold and italic are rebuilt, so an underline or strikeout on the starting font
            // is dropped: Bold with Underline comes back as Bold.
            if (DialogResult == DialogResult.OK)
                Font = new Font(ComboBoxFamilia.SelectedItem as string ?? Fuente.FontFamily.Name, (float)NumericUpDownTamaño.Value, (CheckBoxNegrita.Checked ? FontStyle.Bold : FontStyle.Regular) | (CheckBoxCursiva.Checked ? FontStyle.Italic : FontStyle.Regular));
            else
                Font = Fuente;
            return DialogResult;
        }
    }
}
