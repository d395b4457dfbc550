// Part of the stand-in for the AutoCAD .NET API (AutoCAD can't be had here): the ribbon's classes, which hold what is added to them; the console draws no ribbon.
using System.Collections.ObjectModel;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Autodesk.Windows
{
    public enum RibbonItemSize { Standard, Large }

    public enum RibbonImageSize { Standard, Large }

    public static class ComponentManager
    {
        /// <summary>
        /// In this stub it is always a ready RibbonControl, created once. In AutoCAD,
        /// ComponentManager.Ribbon is null until the ribbon has been created.
        /// </summary>
        public static RibbonControl Ribbon { get; } = new RibbonControl();
    }

    public class RibbonControl
    {
        public ObservableCollection<RibbonTab> Tabs { get; } = new ObservableCollection<RibbonTab>();
    }

    public class RibbonTab
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Title { get; set; }
        public bool IsActive { get; set; }
        public bool IsVisible { get; set; } = true;
        public ObservableCollection<RibbonPanel> Panels { get; } = new ObservableCollection<RibbonPanel>();
    }

    public class RibbonPanel
    {
        public RibbonPanelSource Source { get; set; }
    }

    public class RibbonPanelSource
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Title { get; set; }
        public RibbonItemCollection Items { get; } = new RibbonItemCollection();
    }

    public class RibbonItemCollection : ObservableCollection<RibbonItem> { }

    public class RibbonItem
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Text { get; set; }
        public bool ShowText { get; set; }
        public bool ShowImage { get; set; }
        public ImageSource Image { get; set; }
        public ImageSource LargeImage { get; set; }
        public RibbonItemSize Size { get; set; }
        public Orientation Orientation { get; set; }
        public bool IsEnabled { get; set; } = true;
        public object ToolTip { get; set; }
        public double Width { get; set; }
    }

    public class RibbonSeparator : RibbonItem { }

    public class RibbonCommandItem : RibbonItem
    {
        public ICommand CommandHandler { get; set; }
    }

    public class RibbonButton : RibbonCommandItem { }

    public class RibbonMenuItem : RibbonCommandItem { }

    public class RibbonListButton : RibbonButton
    {
        public RibbonItemCollection Items { get; } = new RibbonItemCollection();
        public bool IsSplit { get; set; }
        public bool IsSynchronizedWithCurrentItem { get; set; }
        public RibbonImageSize ListImageSize { get; set; }
    }

    public class RibbonMenuButton : RibbonListButton { }

    public class RibbonSplitButton : RibbonListButton { }

    public class RibbonRowPanel : RibbonItem
    {
        public RibbonItemCollection Items { get; } = new RibbonItemCollection();
    }

    public class RibbonFlowPanel : RibbonRowPanel { }

    public class RibbonFoldPanel : RibbonRowPanel { }

    public class RibbonToolTip
    {
        public string Title { get; set; }
        public object Content { get; set; }
        public ImageSource ExpandedImage { get; set; }
    }
}
