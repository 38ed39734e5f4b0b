// Stand-in for DevExpress WPF v14.2 (DevExpress.Xpf.Bars, Ribbon, Office.UI): bar items keep
// their content, command and visibility; nothing is drawn.
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.devexpress.com/winfx/2008/xaml/bars", "DevExpress.Xpf.Bars")]
[assembly: XmlnsDefinition("http://schemas.devexpress.com/winfx/2008/xaml/ribbon", "DevExpress.Xpf.Ribbon")]
[assembly: XmlnsDefinition("http://schemas.devexpress.com/winfx/2008/xaml/office", "DevExpress.Xpf.Office.UI")]

namespace DevExpress.Xpf.Bars
{
    public enum GlyphSize { Default, Small, Large }

    [ContentProperty("Content")]
    public class BarManager : ContentControl
    {
        private readonly ObservableCollection<BarItem> items = new ObservableCollection<BarItem>();

        public ObservableCollection<BarItem> Items { get { return items; } }

        public GlyphSize ToolbarGlyphSize { get; set; }
    }

    public class ItemClickEventArgs : RoutedEventArgs
    {
        public ItemClickEventArgs(BarItem item) { Item = item; }

        public BarItem Item { get; private set; }
    }

    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

    public class BarItem : FrameworkContentElement
    {
        public static readonly DependencyProperty CommandProperty =
            DependencyProperty.Register("Command", typeof(ICommand), typeof(BarItem));

        public ICommand Command
        {
            get { return (ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }

        /// <summary>
        /// Content is a plain CLR property in this stub, unlike DevExpress, where it is a
        /// dependency property, so a XAML Binding set on Content fails here.
        /// </summary>
        public object Content { get; set; }

        public bool IsVisible { get; set; } = true;

        public event ItemClickEventHandler ItemClick;

        /// <summary>What a click on the item does: raises ItemClick, then runs the command.</summary>
        public void PerformClick()
        {
            ItemClick?.Invoke(this, new ItemClickEventArgs(this));
            // The stub always passes null to CanExecute and Execute, unlike DevExpress bar items,
            // which as WPF command sources pass their CommandParameter, a property this stub
            // lacks.
            if (Command != null && Command.CanExecute(null)) Command.Execute(null);
        }
    }

    public class BarButtonItem : BarItem { }

    public class BarCheckItem : BarButtonItem { }

    public class BarStaticItem : BarItem { }

    public class BarSplitButtonItem : BarButtonItem
    {
        public object PopupControl { get; set; }
    }

    public class BarEditItem : BarItem
    {
        public double EditWidth { get; set; }

        public DevExpress.Xpf.Editors.Settings.BaseEditSettings EditSettings { get; set; }
    }

    [ContentProperty("Items")]
    public class BarSubItem : BarItem
    {
        private readonly ObservableCollection<object> items = new ObservableCollection<object>();
        private readonly ObservableCollection<BarItemLink> itemLinks = new ObservableCollection<BarItemLink>();

        public ObservableCollection<object> Items { get { return items; } }

        public ObservableCollection<BarItemLink> ItemLinks { get { return itemLinks; } }
    }

    public class BarItemLink : FrameworkContentElement
    {
        public string BarItemName { get; set; }

        public bool IsVisible { get; set; } = true;
    }

    public class BarButtonItemLink : BarItemLink { }

    public class BarCheckItemLink : BarButtonItemLink { }

    public class BarSubItemLink : BarItemLink { }

    public class BarStaticItemLink : BarItemLink { }

    public class BarSplitButtonItemLink : BarButtonItemLink { }

    public class BarListItemLink : BarItemLink { }

    public class Gallery : FrameworkContentElement
    {
        private readonly ObservableCollection<GalleryItemGroup> groups = new ObservableCollection<GalleryItemGroup>();

        public int ColCount { get; set; }

        public ObservableCollection<GalleryItemGroup> Groups { get { return groups; } }
    }

    public class GalleryItemGroup : FrameworkContentElement
    {
        private readonly ObservableCollection<GalleryItem> items = new ObservableCollection<GalleryItem>();

        public ObservableCollection<GalleryItem> Items { get { return items; } }
    }

    public class GalleryItem : FrameworkContentElement
    {
        public static readonly DependencyProperty CommandProperty =
            DependencyProperty.Register("Command", typeof(ICommand), typeof(GalleryItem));

        public ICommand Command
        {
            get { return (ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }
    }
}

namespace DevExpress.Xpf.Ribbon
{
    using DevExpress.Xpf.Bars;

    public class DXRibbonWindow : DevExpress.Xpf.Core.DXWindow { }

    public enum RibbonStyle { Office2007, Office2010, TabletOffice, OfficeSlim }

    public class RibbonPropertyChangedEventArgs : EventArgs
    {
        public object OldValue { get; set; }

        public object NewValue { get; set; }
    }

    public delegate void RibbonPropertyChangedEventHandler(object sender, RibbonPropertyChangedEventArgs e);

    [ContentProperty("Categories")]
    public class RibbonControl : Control
    {
        private readonly ObservableCollection<object> categories = new ObservableCollection<object>();
        private RibbonPage selectedPage;

        public ObservableCollection<object> Categories { get { return categories; } }

        public RibbonStyle RibbonStyle { get; set; }

        public bool ShowApplicationButton { get; set; }

        public RibbonPage SelectedPage
        {
            get { return selectedPage; }
            set
            {
                if (selectedPage == value) return;
                RibbonPage old = selectedPage;
                selectedPage = value;
                SelectedPageChanged?.Invoke(this, new RibbonPropertyChangedEventArgs { OldValue = old, NewValue = value });
            }
        }

        public event RibbonPropertyChangedEventHandler SelectedPageChanged;
    }

    [ContentProperty("Pages")]
    public class RibbonDefaultPageCategory : FrameworkContentElement
    {
        private readonly ObservableCollection<RibbonPage> pages = new ObservableCollection<RibbonPage>();

        public ObservableCollection<RibbonPage> Pages { get { return pages; } }
    }

    public class RibbonPageCategory : RibbonDefaultPageCategory
    {
        public object Caption { get; set; }
    }

    [ContentProperty("Groups")]
    public class RibbonPage : FrameworkContentElement
    {
        private readonly ObservableCollection<RibbonPageGroup> groups = new ObservableCollection<RibbonPageGroup>();

        public ObservableCollection<RibbonPageGroup> Groups { get { return groups; } }

        public object Caption { get; set; }

        public bool IsVisible { get; set; } = true;
    }

    [ContentProperty("ItemLinks")]
    public class RibbonPageGroup : FrameworkContentElement
    {
        private readonly ObservableCollection<BarItemLink> itemLinks = new ObservableCollection<BarItemLink>();

        public ObservableCollection<BarItemLink> ItemLinks { get { return itemLinks; } }

        public object Caption { get; set; }

        public bool IsVisible { get; set; } = true;
    }

    public class RibbonStatusBarControl : Control { }

    [ContentProperty("Items")]
    public class BarButtonGroup : BarItem
    {
        private readonly ObservableCollection<BarItem> items = new ObservableCollection<BarItem>();

        public ObservableCollection<BarItem> Items { get { return items; } }
    }

    public class BarButtonGroupLink : BarItemLink { }

    public class GalleryDropDownPopupMenu : FrameworkContentElement
    {
        public Gallery Gallery { get; set; }
    }

    public class RibbonGalleryBarItem : BarItem { }

    public class RibbonGalleryBarItemLink : BarItemLink { }
}

namespace DevExpress.Xpf.Office.UI
{
    public class BarSplitButtonColorEditItem : DevExpress.Xpf.Bars.BarSplitButtonItem { }

    public class BarButtonColorEditItem : DevExpress.Xpf.Bars.BarButtonItem { }
}
