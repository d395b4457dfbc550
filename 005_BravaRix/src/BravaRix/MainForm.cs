using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using BraroMex;

namespace BravaRix
{
    /// <summary>
    /// Main window: the user's name and avatar, the update notice, and two tabs: AutoCAD (installs,
    /// recent drawings, launch) and Perfil (the profile). While it is shown the session keeps its
    /// connection with the server (start_connection, then continue_connection every five minutes).
    /// </summary>
    public class MainForm : Form
    {
        private readonly CirclePictureBox CirclePictureBoxAvatar;
        private readonly Label LabelName;
        private readonly LinkLabel LinkLabelUpdate;
        private readonly TabControl TabControl;
        private readonly AutoCADControl AutoCADControl;
        private readonly ProfileControl ProfileControl;
        private readonly Timer TimerConnection = new Timer { Interval = 1000 * 60 * 5 };
        private string UpdateURL;

        public MainForm()
        {
            SuspendLayout();
            Text = "GALDANEX";
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(820, 470);
            StartPosition = FormStartPosition.CenterScreen;
            BackColor = Color.White;

            Panel PanelHeader = new Panel { Dock = DockStyle.Top, Height = 64 };
            CirclePictureBoxAvatar = new CirclePictureBox { Location = new Point(8, 8), Size = new Size(48, 48), BackgroundImageLayout = ImageLayout.Stretch };
            LabelName = new Label { Location = new Point(64, 12), AutoSize = true, Font = new Font("Microsoft Sans Serif", 11F, FontStyle.Bold) };
            LinkLabelUpdate = new LinkLabel { Location = new Point(64, 36), AutoSize = true, Visible = false };
            LinkLabelUpdate.LinkClicked += (Object, EventArgs) => Process.Start(UpdateURL);
            PanelHeader.Controls.AddRange(new Control[] { CirclePictureBoxAvatar, LabelName, LinkLabelUpdate });

            TabControl = new TabControl { Dock = DockStyle.Fill };
            Controls.Add(TabControl);
            Controls.Add(PanelHeader);
            TabPage TabPageAutoCAD = new TabPage("AutoCAD");
            TabPage TabPageProfile = new TabPage("Perfil");
            TabControl.TabPages.AddRange(new[] { TabPageAutoCAD, TabPageProfile });
            // Their fixed sizes are lifted so that the tabs hold them when the fonts scale their controls up.
            AutoCADControl = new AutoCADControl(this) { MaximumSize = Size.Empty };
            ProfileControl = new ProfileControl(this) { Dock = DockStyle.Fill, MaximumSize = Size.Empty };
            TabPageAutoCAD.Controls.Add(AutoCADControl);
            TabPageProfile.Controls.Add(ProfileControl);

            TimerConnection.Tick += (Object, EventArgs) => Internet.ContinueConnection(out _);
            VisibleChanged += MainFormVisibleChanged;
            // Closing the main window ends the program, as the sign-in form does.
            FormClosed += (Object, EventArgs) => Application.Exit();
            ResumeLayout(false);
        }

        private void MainFormVisibleChanged(object Object, EventArgs EventArgs)
        {
            if (!Visible) return;
            LabelName.Text = Session.FirstName + " " + Session.LastName;
            CirclePictureBoxAvatar.BackgroundImage = Session.Avatar;
            if (!TimerConnection.Enabled)
            {
                Internet.StartConnection(out _);
                TimerConnection.Start();
            }
        }

        /// <summary>
        /// Shows the update offered by the server; with Open, its address is opened at once.
        /// </summary>
        public void LoadUpdate(string Date, string Revision, string Changes, string URL, bool Open)
        {
            UpdateURL = URL;
            LinkLabelUpdate.Text = "Actualización disponible: Rev. " + Revision + " (" + Date + ")";
            new ToolTip().SetToolTip(LinkLabelUpdate, Changes);
            LinkLabelUpdate.Visible = true;
            if (Open) Process.Start(URL);
        }

        public void SetAvatar(Image Image)
        {
            CirclePictureBoxAvatar.BackgroundImage = Image;
        }

        /// <summary>
        /// Back to a clean window after the session is closed.
        /// </summary>
        public void Reset()
        {
            TimerConnection.Stop();
            TabControl.SelectedIndex = 0;
            LabelName.Text = string.Empty;
            CirclePictureBoxAvatar.BackgroundImage = null;
            LinkLabelUpdate.Visible = false;
            UpdateURL = null;
        }
    }
}
