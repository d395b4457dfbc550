using System.Drawing;
using System.Windows.Forms;

namespace ZenviTo
{
    internal enum ProgressBarDisplayMode
    {
        Percentage,
        TextOnly,
    }

    /// <summary>
    /// A progress bar that draws its own bar and, on top of it, either the percentage or the
    /// control's Text.
    /// </summary>
    internal class TextProgressBar : ProgressBar
    {
        internal ProgressBarDisplayMode VisualMode { get; set; } = ProgressBarDisplayMode.Percentage;

        internal TextProgressBar()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Rectangle Rectangulo = ClientRectangle;
            e.Graphics.FillRectangle(SystemBrushes.Control, Rectangulo);
            int Ancho = Maximum > Minimum ? (int)((long)Rectangulo.Width * (Value - Minimum) / (Maximum - Minimum)) : 0;
            e.Graphics.FillRectangle(Brushes.LightGreen, new Rectangle(Rectangulo.X, Rectangulo.Y, Ancho, Rectangulo.Height));
            ControlPaint.DrawBorder(e.Graphics, Rectangulo, SystemColors.ControlDark, ButtonBorderStyle.Solid);
            string Texto = VisualMode == ProgressBarDisplayMode.TextOnly ? Text : (Maximum > Minimum ? (Value - Minimum) * 100 / (Maximum - Minimum) : 0) + " %";
            TextRenderer.DrawText(e.Graphics, Texto, Font, Rectangulo, Color.Black, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
        }

        /// <summary>
        /// Text is not shown by a ProgressBar, so a change must repaint.
        /// </summary>
        protected override void OnTextChanged(System.EventArgs e)
        {
            base.OnTextChanged(e);
            Invalidate();
        }
    }
}
