/*
 * Builds AutoCAD ribbon pieces for subclasses. Static helpers look tabs up by Id in the shared
 * ribbon and create tabs, panels, buttons, menu items and tooltips, turning System.Drawing bitmaps
 * into WPF images through GetBitmapImage. Nothing created here is attached to anything, so the
 * caller adds items to a panel's Source.Items, panels to a tab and tabs to RibbonControl.Tabs.
 * Each button and menu item holds a RibbonCommandHandler, which on click cancels whatever is
 * running in the active drawing and then sends the stored command text.
 */
using Acad = Autodesk.AutoCAD.ApplicationServices.Core.Application;
using Atdw = Autodesk.Windows;
using Sysd = System.Drawing;
using Sysm = System.Management;
using Sysw = System.Windows;
using Sysi = System.Windows.Input;
using Sysio = System.IO;
using Sysim = System.Windows.Media.Imaging;

namespace GALDANEXCommon
{
    public abstract class Ribbon
    {
        /// <summary>
        /// Read once, when the class is first used, so a ribbon object set in ComponentManager
        /// after that is not seen here.
        /// </summary>
        protected static Atdw.RibbonControl RibbonControl = Atdw.ComponentManager.Ribbon;

        /// <summary>
        /// Finds the first tab whose Id matches Name exactly (ordinal, case-sensitive) and makes it
        /// visible and active. The value of the chained assignment, true, is what gets returned.
        /// With no match, or no tabs, it returns false and changes nothing.
        /// </summary>
        protected static bool Exists(string Name)
        {
            for (int _1 = 0; _1 < RibbonControl.Tabs.Count; _1++)
                if (RibbonControl.Tabs[_1].Id.Equals(Name, System.StringComparison.Ordinal))
                    return (RibbonControl.Tabs[_1].IsVisible = RibbonControl.Tabs[_1].IsActive = true);
            return false;
        }
        /// <summary>
        /// Uses the same ordinal Id match as Exists but leaves the tab untouched, and gives null
        /// when no tab matches.
        /// </summary>
        protected static Atdw.RibbonTab GetRibbonTab(string Name)
        {
            for (int _1 = 0; _1 < RibbonControl.Tabs.Count; _1++)
                if (RibbonControl.Tabs[_1].Id.Equals(Name, System.StringComparison.Ordinal))
                    return RibbonControl.Tabs[_1];
            return null;
        }
        protected static Atdw.RibbonTab CreateTab(string Name)
        {
            return new Atdw.RibbonTab { Id = Name, Name = Name, Title = Name };
        }
        protected static Atdw.RibbonPanel CreatePanel(string Name)
        {
            return new Atdw.RibbonPanel { Source = new Atdw.RibbonPanelSource { Id = Name, Name = Name, Title = Name } };
        }
        protected static Atdw.RibbonFoldPanel CreateFoldPanel(string Name)
        {
            return new Atdw.RibbonFoldPanel { Id = Name, Name = Name };
        }

        /// <summary>
        /// Text is wrapped in line breaks, so "Redes" becomes "\nRedes\n". IsSplit false makes a
        /// click anywhere on the button open its list, and IsSynchronizedWithCurrentItem false
        /// keeps the button's own text and icon instead of the last picked item's.
        /// </summary>
        protected static Atdw.RibbonSplitButton CreateSplitButton(string Name, Sysd.Bitmap Icon, bool Enabled = true)
        {
            return new Atdw.RibbonSplitButton
            {
                Text = '\n' + Name + '\n',
                ShowText = true,
                IsEnabled = Enabled,
                LargeImage = GetBitmapImage(Icon),
                ShowImage = true,
                ListImageSize = Atdw.RibbonImageSize.Large,
                Size = Atdw.RibbonItemSize.Large,
                IsSynchronizedWithCurrentItem = false,
                Orientation = Sysw.Controls.Orientation.Vertical,
                IsSplit = false
            };
        }

        /// <summary>
        /// The command is kept as text and runs only on click, through RibbonCommandHandler. A null
        /// Icon leaves LargeImage null.
        /// </summary>
        protected static Atdw.RibbonButton CreateButton(string Name, Sysd.Bitmap Icon, string Command, bool Enabled = true, Atdw.RibbonToolTip ToolTip = null)
        {
            return new Atdw.RibbonButton
            {
                Text = Name,
                ShowText = true,
                ShowImage = true,
                LargeImage = GetBitmapImage(Icon),
                Orientation = Sysw.Controls.Orientation.Vertical,
                Size = Atdw.RibbonItemSize.Large,
                CommandHandler = new RibbonCommandHandler(Command),
                IsEnabled = Enabled,
                ToolTip = ToolTip
            };
        }
        protected static Atdw.RibbonMenuButton CreateMenuButton(string Name, Sysd.Bitmap Icon, bool Enabled = true)
        {
            return new Atdw.RibbonMenuButton
            {
                Text = '\n' + Name + '\n',
                ShowText = true,
                IsEnabled = Enabled,
                LargeImage = GetBitmapImage(Icon),
                ShowImage = true,
                Size = Atdw.RibbonItemSize.Large,
                IsSynchronizedWithCurrentItem = false,
                Orientation = Sysw.Controls.Orientation.Vertical,
                IsSplit = false
            };
        }

        protected static Atdw.RibbonMenuItem CreateMenuItem(string Name, Sysd.Bitmap Icon, string Command, bool Enabled = true, Atdw.RibbonToolTip ToolTip = null)
        {
            return new Atdw.RibbonMenuItem
            {
                Text = Name,
                ShowText = true,
                ShowImage = true,
                LargeImage = GetBitmapImage(Icon),
                Size = Atdw.RibbonItemSize.Large,
                Width = 100,
                CommandHandler = new RibbonCommandHandler(Command),
                IsEnabled = Enabled,
                ToolTip = ToolTip
            };
        }
        protected static Atdw.RibbonToolTip CreateToolTip(string Title, string Message, Sysd.Bitmap Icon)
        {
            return new Atdw.RibbonToolTip { Title = Title, Content = Message, ExpandedImage = GetBitmapImage(Icon) };
        }
        /// <summary>
        /// Encodes the bitmap as PNG into a memory stream, which becomes the BitmapImage's source.
        /// A null bitmap gives null.
        /// </summary>
        protected static Sysim.BitmapImage GetBitmapImage(Sysd.Bitmap Bitmap)
        {
            if (Bitmap == null) return null;
            Sysio.MemoryStream _1 = new Sysio.MemoryStream();
            Bitmap.Save(_1, Sysd.Imaging.ImageFormat.Png);
            // Save leaves the position at the end of the written data, so without rewinding, the
            // image would be read from the end.
            _1.Position = 0;
            Sysim.BitmapImage _2 = new Sysim.BitmapImage();
            _2.BeginInit();
            _2.StreamSource = _1;
            _2.EndInit();
            return _2;
        }
        protected class RibbonCommandHandler : Sysi.ICommand
        {
            private readonly string Comando;
            public event System.EventHandler CanExecuteChanged;
            internal RibbonCommandHandler(string Comando) => this.Comando = Comando;
            /// <summary>
            /// Always true, so this handler never greys an item out; enabling depends only on
            /// IsEnabled.
            /// </summary>
            public bool CanExecute(object Parametro) => true;
            public void Execute(object Parametro)
            {
                // Sends the Escape character (27) first, so a command already running in the
                // active drawing is cancelled before the new one starts. This call does not echo.
                Acad.DocumentManager.MdiActiveDocument.SendStringToExecute(System.Char.ConvertFromUtf32(27), true, false, false);
                // The trailing line feed submits the command, and this call echoes it on the
                // command line.
                Acad.DocumentManager.MdiActiveDocument.SendStringToExecute(Comando + '\n', true, false, true);
            }
        }
    }
}
