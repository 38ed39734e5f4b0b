// Stand-in for DevExpress WPF v14.2 (DevExpress.Xpf.Grid, .LookUp, .TreeList): the grid keeps
// its rows and focused row for real (GetFocusedRow, GetCellValue, FocusedRowHandle); nothing
// is drawn and nothing is exported.
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using DevExpress.Utils;
using DevExpress.Xpf.Editors.Settings;

[assembly: XmlnsDefinition("http://schemas.devexpress.com/winfx/2008/xaml/grid", "DevExpress.Xpf.Grid")]
[assembly: XmlnsDefinition("http://schemas.devexpress.com/winfx/2008/xaml/grid", "DevExpress.Xpf.Grid.LookUp")]
[assembly: XmlnsDefinition("http://schemas.devexpress.com/winfx/2008/xaml/grid", "DevExpress.Xpf.Grid.TreeList")]

namespace DevExpress.Xpf.Grid
{
    public enum AutoGenerateColumnsMode { None, AddNew, KeepOld, RemoveOld }

    public enum GridViewNavigationStyle { Row, Cell, None }

    public class CellValueChangedEventArgs : RoutedEventArgs
    {
        public GridColumn Column { get; set; }

        public object Value { get; set; }

        public object OldValue { get; set; }

        public object Row { get; set; }

        public int RowHandle { get; set; }
    }

    public delegate void CellValueChangedEventHandler(object sender, CellValueChangedEventArgs e);

    public class FocusedRowHandleChangedEventArgs : RoutedEventArgs { }

    public delegate void FocusedRowHandleChangedEventHandler(object sender, FocusedRowHandleChangedEventArgs e);

    public class FocusedRowChangedEventArgs : RoutedEventArgs { }

    public delegate void FocusedRowChangedEventHandler(object sender, FocusedRowChangedEventArgs e);

    public class ColumnBase : FrameworkContentElement
    {
        public string FieldName { get; set; }

        public object Header { get; set; }

        public double Width { get; set; }

        public bool Visible { get; set; } = true;

        public int VisibleIndex { get; set; }

        public DataTemplate HeaderTemplate { get; set; }

        public DataTemplate CellTemplate { get; set; }

        public BaseEditSettings EditSettings { get; set; }

        public DefaultBoolean AllowEditing { get; set; }

        public DefaultBoolean AllowSorting { get; set; }

        public bool ReadOnly { get; set; }
    }

    public class GridColumn : ColumnBase { }

    [ContentProperty("Columns")]
    public class GridControlBand : FrameworkContentElement
    {
        private readonly ObservableCollection<GridColumn> columns = new ObservableCollection<GridColumn>();

        public ObservableCollection<GridColumn> Columns { get { return columns; } }

        public object Header { get; set; }

        public double Width { get; set; }
    }

    /// <summary>Rows of ItemsSource (a DataView's row views, a DataTable's default view, or a list).</summary>
    public class DataControlBase : Control
    {
        public const int InvalidRowHandle = int.MinValue;

        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register(
            "ItemsSource", typeof(object), typeof(DataControlBase), new PropertyMetadata(null, OnItemsSourceChanged));

        private readonly ObservableCollection<GridColumn> columns = new ObservableCollection<GridColumn>();
        private readonly ObservableCollection<GridControlBand> bands = new ObservableCollection<GridControlBand>();
        private DataViewBase view;

        public object ItemsSource
        {
            get { return GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        public object SelectedItem { get; set; }

        public AutoGenerateColumnsMode AutoGenerateColumns { get; set; }

        public ObservableCollection<GridColumn> Columns { get { return columns; } }

        public ObservableCollection<GridControlBand> Bands { get { return bands; } }

        public DataViewBase View
        {
            get { return view; }
            set { view = value; if (view != null) { view.DataControl = this; view.FocusedRowHandle = RowCount > 0 ? 0 : InvalidRowHandle; } }
        }

        public int RowCount { get { return Rows().Count; } }

        public object GetRow(int rowHandle)
        {
            IList rows = Rows();
            return rowHandle >= 0 && rowHandle < rows.Count ? rows[rowHandle] : null;
        }

        public object GetFocusedRow() { return view == null ? null : GetRow(view.FocusedRowHandle); }

        public object GetCellValue(int rowHandle, string fieldName)
        {
            object row = GetRow(rowHandle);
            return row == null ? null : DevExpress.Xpf.Editors.LookUpEditBase.MemberOf(row, fieldName);
        }

        public int GetRowHandleByVisibleIndex(int visibleIndex) { return visibleIndex >= 0 && visibleIndex < RowCount ? visibleIndex : InvalidRowHandle; }

        public bool IsGroupRowHandle(int rowHandle) { return rowHandle < 0 && rowHandle != InvalidRowHandle; }

        public void UnselectAll() { SelectedItem = null; }

        internal IList Rows()
        {
            object source = ItemsSource;
            if (source == null) return new object[0];
            if (source is DataTable) return ((DataTable)source).DefaultView;
            if (source is DataSet) return ((DataSet)source).Tables.Count > 0 ? ((DataSet)source).Tables[0].DefaultView : (IList)new object[0];
            if (source is IList) return (IList)source;
            if (source is IListSource) return ((IListSource)source).GetList();
            ArrayList copy = new ArrayList();
            foreach (object o in (IEnumerable)source) copy.Add(o);
            return copy;
        }

        private static void OnItemsSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            DataControlBase grid = (DataControlBase)d;
            if (grid.view != null) grid.view.FocusedRowHandle = grid.RowCount > 0 ? 0 : InvalidRowHandle;
        }
    }

    public class GridControl : DataControlBase { }

    public class DataViewBase : Control
    {
        private int focusedRowHandle = DataControlBase.InvalidRowHandle;

        public DataControlBase DataControl { get; internal set; }

        public int FocusedRowHandle
        {
            get { return focusedRowHandle; }
            set
            {
                if (focusedRowHandle == value) return;
                focusedRowHandle = value;
                FocusedRowHandleChanged?.Invoke(this, new FocusedRowHandleChangedEventArgs());
                FocusedRowChanged?.Invoke(this, new FocusedRowChangedEventArgs());
            }
        }

        public bool AllowEditing { get; set; } = true;

        public GridViewNavigationStyle NavigationStyle { get; set; }

        public event FocusedRowHandleChangedEventHandler FocusedRowHandleChanged;

        public event FocusedRowChangedEventHandler FocusedRowChanged;

        public event DevExpress.Xpf.Core.CancelRoutedEventHandler BeforeLayoutRefresh;

        /// <summary>
        /// This always reports success, because the stub keeps no pending edit and runs no
        /// validation; DevExpress returns false when the active editor's value fails validation and
        /// cannot be posted.
        /// </summary>
        public bool CommitEditing() { return true; }

        public void CloseEditor() { }

        public void MoveFirstRow() { if (RowCount() > 0) FocusedRowHandle = 0; }

        public void MoveLastRow() { if (RowCount() > 0) FocusedRowHandle = RowCount() - 1; }

        public void MoveFocusedRow(int rowHandle) { if (rowHandle >= 0 && rowHandle < RowCount()) FocusedRowHandle = rowHandle; }

        /// <summary>Export of the grid to a spreadsheet file: nothing is written.</summary>
        public void ExportToXls(string filePath, DevExpress.XtraPrinting.XlsExportOptions options) { }

        /// <summary>
        /// This always gives null in this stub, whereas DevExpress returns the column under the
        /// mouse pointer.
        /// </summary>
        public ColumnBase GetColumnByMouseEventArgs(MouseEventArgs e) { return null; }

        /// <summary>
        /// This returns the focused row whatever the mouse position, whereas DevExpress returns the
        /// handle of the row under the pointer, so code that expects a click on an unfocused row to
        /// name that row gets the focused one here.
        /// </summary>
        public int GetRowHandleByMouseEventArgs(MouseEventArgs e) { return FocusedRowHandle; }

        private int RowCount() { return DataControl == null ? 0 : DataControl.RowCount; }
    }

    public class GridViewBase : DataViewBase
    {
        public bool ShowGroupPanel { get; set; }
    }

    public class TableView : GridViewBase
    {
        public bool AutoWidth { get; set; }

        /// <summary>
        /// This stub never raises the event, because it has no cell editing, whereas DevExpress
        /// raises it after a user changes a cell value.
        /// </summary>
        public event CellValueChangedEventHandler CellValueChanged;

        public void CancelRowEdit() { }
    }

    public class TreeListView : DataViewBase
    {
        public bool AutoWidth { get; set; }

        public string KeyFieldName { get; set; }

        public string ParentFieldName { get; set; }

        public event DevExpress.Xpf.Grid.TreeList.TreeListCellValueChangedEventHandler CellValueChanged;

        /// <summary>
        /// This does nothing in this stub, whereas DevExpress expands every node of the tree.
        /// </summary>
        public void ExpandAllNodes() { }
    }
}

namespace DevExpress.Xpf.Grid.TreeList
{
    public class TreeListCellValueChangedEventArgs : DevExpress.Xpf.Grid.CellValueChangedEventArgs { }

    public delegate void TreeListCellValueChangedEventHandler(object sender, TreeListCellValueChangedEventArgs e);
}

namespace DevExpress.Xpf.Grid.LookUp
{
    public class LookUpEdit : DevExpress.Xpf.Editors.LookUpEditBase
    {
        public bool AutoPopulateColumns { get; set; }
    }

    public class LookUpEditSettings : LookUpEditSettingsBase { }
}
