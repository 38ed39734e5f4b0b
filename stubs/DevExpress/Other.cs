// Stand-in for DevExpress WPF v14.2 (Charts, LayoutControl, NavBar, WindowsUI): plain elements
// that keep what they are given; charts draw nothing.
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.devexpress.com/winfx/2008/xaml/charts", "DevExpress.Xpf.Charts")]
[assembly: XmlnsDefinition("http://schemas.devexpress.com/winfx/2008/xaml/layoutcontrol", "DevExpress.Xpf.LayoutControl")]
[assembly: XmlnsDefinition("http://schemas.devexpress.com/winfx/2008/xaml/navbar", "DevExpress.Xpf.NavBar")]
[assembly: XmlnsDefinition("http://schemas.devexpress.com/winfx/2008/xaml/windowsui", "DevExpress.Xpf.WindowsUI")]

namespace DevExpress.Xpf.Charts
{
    public class ChartControl : Control
    {
        private readonly ObservableCollection<Title> titles = new ObservableCollection<Title>();

        public Diagram Diagram { get; set; }

        public Legend Legend { get; set; }

        public ObservableCollection<Title> Titles { get { return titles; } }
    }

    public abstract class Diagram : FrameworkContentElement { }

    public class XYDiagram2D : Diagram
    {
        private readonly ObservableCollection<Series> series = new ObservableCollection<Series>();

        public ObservableCollection<Series> Series { get { return series; } }
    }

    public class Series : FrameworkContentElement
    {
        public string DisplayName { get; set; }

        public object DataSource { get; set; }

        public string ArgumentDataMember { get; set; }

        public string ValueDataMember { get; set; }

        public bool Visible { get; set; } = true;
    }

    public class BarSideBySideSeries2D : Series { }

    public class Legend : Control { }

    public class Title : ContentControl { }
}

namespace DevExpress.Xpf.LayoutControl
{
    public enum LayoutGroupView { Group, GroupBox, Tabs }

    public class LayoutGroup : StackPanel
    {
        public object Header { get; set; }

        /// <summary>
        /// The view is only stored: children are stacked as in any StackPanel and Header is never
        /// shown, whereas DevExpress draws a group box or tabs for those views.
        /// </summary>
        public LayoutGroupView View { get; set; }
    }

    public class LayoutControl : LayoutGroup { }

    public class LayoutItem : ContentControl
    {
        public object Label { get; set; }
    }
}

namespace DevExpress.Xpf.NavBar
{
    public class NavBarControl : Control
    {
        private readonly ObservableCollection<NavBarGroup> groups = new ObservableCollection<NavBarGroup>();
        private object selectedItem;

        public ObservableCollection<NavBarGroup> Groups { get { return groups; } }

        /// <summary>Selecting an item raises its Select event, as a click on it does.</summary>
        public object SelectedItem
        {
            get { return selectedItem; }
            set { if (selectedItem == value) return; selectedItem = value; NavBarItem item = value as NavBarItem; if (item != null) item.RaiseSelect(); }
        }
    }

    [ContentProperty("Items")]
    public class NavBarGroup : FrameworkContentElement
    {
        private readonly ObservableCollection<NavBarItem> items = new ObservableCollection<NavBarItem>();

        public ObservableCollection<NavBarItem> Items { get { return items; } }

        public object Header { get; set; }
    }

    public class NavBarItem : FrameworkContentElement
    {
        public object Content { get; set; }

        public object CommandParameter { get; set; }

        public event EventHandler Select;

        internal void RaiseSelect() { Select?.Invoke(this, EventArgs.Empty); }
    }
}

namespace DevExpress.Xpf.WindowsUI
{
    public class NavigationFrame : ContentControl
    {
        public void Navigate(object source) { Content = source; }
    }
}
