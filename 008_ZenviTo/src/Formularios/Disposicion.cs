/*
 * Builds the plain dialogs step by step. Tabla turns a form into a fixed-size dialog filled by a
 * two-column table. Fila then appends one row per call, Numero makes a numeric box with its start
 * value clamped, and Botones ends the table with the Aceptar/Cancelar row. Tabla must come first,
 * because Fila and Botones add rows to the panel it returns. Rows appear in call order, so Botones
 * goes last.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ZenviTo
{
    /// <summary>
    /// Layout steps shared by the plain dialogs: a two-column table of labelled values and an
    /// Aceptar/Cancelar row.
    /// </summary>
    internal static class Disposicion
    {
        internal static TableLayoutPanel Tabla(Form Form, int Ancho, int Alto)
        {
            // AutoScroll lets rows past the given client height scroll instead of being cut off.
            var TableLayoutPanel = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, Padding = new Padding(6), AutoScroll = true };
            TableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            TableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            Form.Controls.Add(TableLayoutPanel);
            Form.ClientSize = new Size(Ancho, Alto);
            Form.FormBorderStyle = FormBorderStyle.FixedDialog;
            Form.MaximizeBox = false;
            Form.MinimizeBox = false;
            Form.ShowInTaskbar = false;
            Form.StartPosition = FormStartPosition.CenterScreen;
            return TableLayoutPanel;
        }
        internal static T Fila<T>(TableLayoutPanel TableLayoutPanel, string Texto, T Control) where T : Control
        {
            // The post-increment returns the old count as the new row's index. On a fresh panel
            // the first call fills row 0 and leaves RowCount at 1. Fila and Botones share this
            // counter.
            int Renglon = TableLayoutPanel.RowCount++;
            TableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            Control.Dock = DockStyle.Fill;
            // A null text gives the control both columns, as for check boxes, grids and lone
            // buttons.
            if (Texto is null)
            {
                TableLayoutPanel.Controls.Add(Control, 0, Renglon);
                TableLayoutPanel.SetColumnSpan(Control, 2);
            }
            else
            {
                TableLayoutPanel.Controls.Add(new Label { Text = Texto, AutoSize = true, Anchor = AnchorStyles.Left }, 0, Renglon);
                TableLayoutPanel.Controls.Add(Control, 1, Renglon);
            }
            return Control;
        }
        internal static NumericUpDown Numero(decimal Valor, decimal Minimo, decimal Maximo, int Decimales)
        {
            // Assigning a Value outside Minimum..Maximum throws, so Valor is clamped first. For
            // example, Valor 150 with Maximo 100 becomes 100. The initializer also sets Minimum
            // and Maximum before Value for the same reason.
            if (Valor < Minimo) Valor = Minimo;
            if (Valor > Maximo) Valor = Maximo;
            return new NumericUpDown { Minimum = Minimo, Maximum = Maximo, DecimalPlaces = Decimales, Increment = Decimales > 0 ? 0.1M : 1M, Value = Valor, ThousandsSeparator = true };
        }
        /// <summary>
        /// Adds Aceptar and Cancelar. Cancelar closes with DialogResult.Cancel; Aceptar runs the
        /// given handler, which sets DialogResult.OK when the values are valid.
        /// </summary>
        internal static Button Botones(Form Form, TableLayoutPanel TableLayoutPanel, System.EventHandler Aceptar)
        {
            // Aceptar has no DialogResult. A click, or Enter through AcceptButton, only runs the
            // handler, and the dialog stays open unless that handler sets one.
            var ButtonAceptar = new Button { Text = "Aceptar", Anchor = AnchorStyles.Right };
            var ButtonCancelar = new Button { Text = "Cancelar", DialogResult = DialogResult.Cancel, Anchor = AnchorStyles.Left };
            ButtonAceptar.Click += Aceptar;
            int Renglon = TableLayoutPanel.RowCount++;
            TableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            TableLayoutPanel.Controls.Add(ButtonAceptar, 0, Renglon);
            TableLayoutPanel.Controls.Add(ButtonCancelar, 1, Renglon);
            Form.AcceptButton = ButtonAceptar;
            Form.CancelButton = ButtonCancelar;
            return ButtonAceptar;
        }
    }
}
