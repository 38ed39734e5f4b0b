// Stand-in for DevExpress WPF v14.2 (DevExpress.Xpf.Docking): document groups and panels are
// kept for real (added, looked up by name, activated, closed); a panel given a XAML Uri loads
// that page as its content. Nothing is drawn.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;
using DevExpress.Xpf.Layout.Core;

[assembly: XmlnsDefinition("http://schemas.devexpress.com/winfx/2008/xaml/docking", "DevExpress.Xpf.Docking")]

namespace DevExpress.Xpf.Docking
{
    public enum ClosePageButtonShowMode { Default, InAllTabPageHeaders, InActiveTabPageHeader, InAllTabPagesAndTabControlHeader, InActiveTabPageAndTabControlHeader, InTabControlHeader, NoWhere }

    public class BaseLayoutItem : ContentControl
    {
        public object Caption { get; set; }

        public ImageSource CaptionImage { get; set; }

        public bool ShowCaptionImage { get; set; }

        public bool AllowRestore { get; set; }

        public bool IsClosed { get; internal set; }

        public bool IsActive { get; internal set; }
    }

    [ContentProperty("Items")]
    public class LayoutGroup : BaseLayoutItem
    {
        private readonly ObservableCollection<BaseLayoutItem> items = new ObservableCollection<BaseLayoutItem>();

        public LayoutGroup() { items.CollectionChanged += ItemsChanged; }

        public ObservableCollection<BaseLayoutItem> Items { get { return items; } }

        private void ItemsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.OldItems != null) foreach (BaseLayoutItem item in e.OldItems) RemoveLogicalChild(item);
            if (e.NewItems != null) foreach (BaseLayoutItem item in e.NewItems) AddLogicalChild(item);
        }
    }

    public class DocumentGroup : LayoutGroup
    {
        public bool AllowRename { get; set; }

        public VerticalAlignment CaptionVerticalAlignment { get; set; }

        public ClosePageButtonShowMode ClosePageButtonShowMode { get; set; }

        public bool DestroyOnClosingChildren { get; set; }

        public double TabCaptionWidth { get; set; }

        public TabHeaderLayoutType TabHeaderLayoutType { get; set; }

        public bool TabHeaderCanScrollNext { get { return false; } }

        public void ScrollNext() { }
    }

    /// <summary>A panel given a XAML Uri as content shows that page of the program.</summary>
    public class LayoutPanel : BaseLayoutItem
    {
        protected override void OnContentChanged(object oldContent, object newContent)
        {
            Uri uri = newContent as Uri;
            if (uri != null)
            {
                Content = DockController.Load(uri);
                return;
            }
            base.OnContentChanged(oldContent, newContent);
        }
    }

    public class DocumentPanel : LayoutPanel { }

    public interface IActiveItemOwner
    {
        void Activate(BaseLayoutItem item);
    }

    public interface IDockController
    {
        BaseLayoutItem AddDocumentGroup(DockType type);
        DocumentPanel AddDocumentPanel(DocumentGroup group);
        DocumentPanel AddDocumentPanel(DocumentGroup group, Uri uri);
        bool Close(BaseLayoutItem item);
    }

    [ContentProperty("LayoutRoot")]
    public class DockLayoutManager : Control
    {
        private LayoutGroup layoutRoot;

        public DockLayoutManager() { DockController = new DockController(this); }

        public LayoutGroup LayoutRoot
        {
            get { return layoutRoot; }
            set { if (layoutRoot != null) RemoveLogicalChild(layoutRoot); layoutRoot = value; if (value != null) AddLogicalChild(value); }
        }

        public IDockController DockController { get; private set; }

        public event DevExpress.Xpf.Docking.Base.DockItemClosedEventHandler DockItemClosed;

        public BaseLayoutItem[] GetItems()
        {
            List<BaseLayoutItem> all = new List<BaseLayoutItem>();
            if (layoutRoot != null) Collect(layoutRoot, all);
            return all.ToArray();
        }

        public BaseLayoutItem GetItem(string name)
        {
            foreach (BaseLayoutItem item in GetItems()) if (item.Name == name) return item;
            return null;
        }

        internal void RaiseDockItemClosed(BaseLayoutItem item)
        {
            DockItemClosed?.Invoke(this, new DevExpress.Xpf.Docking.Base.DockItemClosedEventArgs(item));
        }

        private static void Collect(BaseLayoutItem item, List<BaseLayoutItem> all)
        {
            all.Add(item);
            LayoutGroup group = item as LayoutGroup;
            if (group != null) foreach (BaseLayoutItem child in group.Items) Collect(child, all);
        }
    }

    public class DockController : IDockController, IActiveItemOwner
    {
        private readonly DockLayoutManager manager;

        public DockController(DockLayoutManager manager) { this.manager = manager; }

        /// <summary>
        /// The DockType argument is ignored in this stub, so each new group is simply appended to
        /// the root group, whereas DevExpress docks the new group at the side that the type names.
        /// </summary>
        public BaseLayoutItem AddDocumentGroup(DockType type)
        {
            if (manager.LayoutRoot == null) manager.LayoutRoot = new LayoutGroup();
            DocumentGroup group = new DocumentGroup();
            manager.LayoutRoot.Items.Add(group);
            return group;
        }

        public DocumentPanel AddDocumentPanel(DocumentGroup group)
        {
            DocumentPanel panel = new DocumentPanel();
            group.Items.Add(panel);
            return panel;
        }

        /// <summary>Adds a panel whose content is the XAML page at the given Uri of the program.</summary>
        public DocumentPanel AddDocumentPanel(DocumentGroup group, Uri uri)
        {
            DocumentPanel panel = AddDocumentPanel(group);
            panel.Content = Load(uri);
            return panel;
        }

        /// <summary>The XAML page of the program at the Uri; a Page is shown in a Frame.</summary>
        internal static object Load(Uri uri)
        {
            object content = Application.LoadComponent(new Uri(uri.OriginalString.Replace('\\', '/'), UriKind.Relative));
            if (content is Page)
            {
                Frame frame = new Frame();
                frame.Navigate(content);
                content = frame;
            }
            return content;
        }

        /// <summary>
        /// This always succeeds and returns true, because the stub raises no closing event that
        /// could cancel it, whereas DevExpress raises DockItemClosing first and returns false when
        /// a handler cancels the close.
        /// </summary>
        public bool Close(BaseLayoutItem item)
        {
            LayoutGroup group = item.Parent as LayoutGroup;
            if (group != null) group.Items.Remove(item);
            item.IsClosed = true;
            manager.RaiseDockItemClosed(item);
            return true;
        }

        public void Activate(BaseLayoutItem item)
        {
            foreach (BaseLayoutItem other in manager.GetItems()) other.IsActive = false;
            item.IsActive = true;
        }
    }
}

namespace DevExpress.Xpf.Docking.Base
{
    public class DockItemClosedEventArgs : EventArgs
    {
        public DockItemClosedEventArgs(DevExpress.Xpf.Docking.BaseLayoutItem item) { Item = item; }

        public DevExpress.Xpf.Docking.BaseLayoutItem Item { get; private set; }
    }

    public delegate void DockItemClosedEventHandler(object sender, DockItemClosedEventArgs e);
}
