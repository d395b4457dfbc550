/*
 * A PictureBox that stretches its background image over the whole control and clips the control to
 * an ellipse. The ellipse is rebuilt on every resize, so the circular shape follows the control's
 * current size.
 */
namespace BraroMex
{
    internal class CirclePictureBox : System.Windows.Forms.PictureBox
    {
        internal CirclePictureBox() { }

        /// <summary>
        /// The parameterless constructor keeps the PictureBox defaults, and this one fills the
        /// parent with a stretched background image.
        /// </summary>
        internal CirclePictureBox(System.Drawing.Image Image)
        {
            BackColor = System.Drawing.Color.Gainsboro;
            BackgroundImage = Image;
            BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            Dock = System.Windows.Forms.DockStyle.Fill;
            Margin = new System.Windows.Forms.Padding(3);
        }

        protected override void OnResize(System.EventArgs EventArgs)
        {
            base.OnResize(EventArgs);
            using (System.Drawing.Drawing2D.GraphicsPath GraphicsPath = new System.Drawing.Drawing2D.GraphicsPath())
            {
                // The ellipse is inset by one pixel on each side, so a 100 by 80 control is
                // clipped to an ellipse at (1,1) that is 98 by 78.
                GraphicsPath.AddEllipse(new System.Drawing.Rectangle(1, 1, Width - 2, Height - 2));
                Region = new System.Drawing.Region(GraphicsPath);
            }
        }
    }
}
