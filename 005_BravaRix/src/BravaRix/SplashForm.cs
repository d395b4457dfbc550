/*
 * A WinForms timer, started on Shown rather than in the constructor, counts ticks. Each tick uses
 * that count to pick the next entry of both Program arrays, and the fifth tick ends the form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace BravaRix
{
    /// <summary>
    /// Start screen: the logo and the loading image, alternating the images and colors of
    /// Program.LoadingImages and Program.Colors; it closes itself after about two seconds.
    /// </summary>
    public class SplashForm : Form
    {
        private readonly PictureBox PictureBoxLoading;
        private readonly Label LabelLoading;
        /// <summary>
        /// 400 ms times the five ticks before closing gives the two seconds.
        /// </summary>
        private readonly Timer Timer = new Timer { Interval = 400 };
        private int Ticks;

        public SplashForm()
        {
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterScreen;
            ShowInTaskbar = false;
            BackColor = Color.White;
            ClientSize = new Size(360, 260);

            PictureBox PictureBoxLogo = new PictureBox { Dock = DockStyle.Top, Height = 170, BackgroundImage = Properties.Resources.GALDANEXLogo, BackgroundImageLayout = ImageLayout.Zoom };
            // Index 0 is read here, so both Program arrays need at least one entry.
            PictureBoxLoading = new PictureBox { Location = new Point(164, 180), Size = new Size(32, 32), SizeMode = PictureBoxSizeMode.Zoom, Image = Program.LoadingImages[0] };
            LabelLoading = new Label { Location = new Point(0, 220), Size = new Size(360, 24), TextAlign = ContentAlignment.MiddleCenter, Text = "Cargando GALDANEX...", ForeColor = Program.Colors[0] };
            Controls.AddRange(new Control[] { LabelLoading, PictureBoxLoading, PictureBoxLogo });

            Timer.Tick += TimerTick;
            // Starting on Shown keeps the two seconds from running out before the window is
            // visible.
            Shown += (Object, EventArgs) => Timer.Start();
        }

        private void TimerTick(object Object, EventArgs EventArgs)
        {
            Ticks++;
            // The remainder cycles through arrays of any length: with two images, ticks 1 to 5
            // show entries 1, 0, 1, 0, 1.
            PictureBoxLoading.Image = Program.LoadingImages[Ticks % Program.LoadingImages.Length];
            LabelLoading.ForeColor = Program.Colors[Ticks % Program.Colors.Length];
            if (Ticks == 5)
            {
                Timer.Stop();
                Close();
            }
        }
    }
}
