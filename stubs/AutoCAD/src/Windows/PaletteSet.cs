// Part of the stand-in for the AutoCAD .NET API (AutoCAD can't be had here): a palette set, shown as a WinForms window whose tabs hold the added controls.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Autodesk.AutoCAD.Windows
{
    [Flags]
    public enum PaletteSetStyles
    {
        ShowPropertiesMenu = 1,
        ShowAutoHideButton = 2,
        ShowCloseButton = 4
    }

    public enum StateEventIndex { Show, Hide }

    public delegate void PaletteSetStateEventHandler(object sender, PaletteSetStateEventArgs e);

    public class PaletteSetStateEventArgs : EventArgs
    {
        internal PaletteSetStateEventArgs(StateEventIndex newState) { NewState = newState; }

        public StateEventIndex NewState { get; }
    }

    public class PaletteSet : Window
    {
        private readonly string Name;
        private Form Form;
        private TabControl Tabs;
        private Size _Size;

        public PaletteSet(string name) { Name = name; }

        public Icon Icon { get; set; }
        /// <summary>
        /// Style is stored but never read, so the properties menu, auto-hide and close buttons it
        /// selects in AutoCAD never appear.
        /// </summary>
        public PaletteSetStyles Style { get; set; }
        public Size MinimumSize { get; set; }

        public event PaletteSetStateEventHandler StateChanged;
        public event EventHandler Load;

        public override bool Visible
        {
            get { return Form != null && Form.Visible; }
            set
            {
                // Showing or hiding from code raises no StateChanged. Only a user close raises it,
                // with Hide, whereas AutoCAD reports both showing and hiding.
                if (value) Window().Show();
                else if (Form != null) Form.Hide();
            }
        }

        public override Size Size
        {
            get { return Form != null ? Form.Size : _Size; }
            set { _Size = value; if (Form != null) Form.Size = value; }
        }

        public void Add(string name, Control control)
        {
            var page = new TabPage(name);
            page.Controls.Add(control);
            Window();
            Tabs.TabPages.Add(page);
        }

        public void Activate(int index) { Window(); Tabs.SelectedIndex = index; }

        public void Remove(int index) { Window(); Tabs.TabPages.RemoveAt(index); }

        public void FloatControl(System.Windows.Point point)
        {
            Window().Location = new Point((int)point.X, (int)point.Y);
        }

        public void Close()
        {
            if (Form == null) return;
            Form.FormClosing -= Closing;
            Form.Close();
            Form = null;
        }

        protected override void Dispose(bool disposing) { Close(); }

        /// <summary>The window is made the first time it is needed, so a palette set that is never shown needs no display.</summary>
        private Form Window()
        {
            if (Form != null) return Form;
            Form = new Form { Text = Name, Icon = Icon, MinimumSize = MinimumSize, Size = _Size, ShowInTaskbar = false, FormBorderStyle = FormBorderStyle.SizableToolWindow };
            Tabs = new TabControl { Dock = DockStyle.Fill };
            Form.Controls.Add(Tabs);
            Form.FormClosing += Closing;
            Load?.Invoke(this, EventArgs.Empty);
            return Form;
        }

        /// <summary>The user's close hides the palette set, as its close button does.</summary>
        private void Closing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason != CloseReason.UserClosing) return;
            e.Cancel = true;
            Form.Hide();
            StateChanged?.Invoke(this, new PaletteSetStateEventArgs(StateEventIndex.Hide));
        }
    }
}
