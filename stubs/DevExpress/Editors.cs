// Stand-in for DevExpress WPF v14.2 (DevExpress.Xpf.Editors and .Settings): editors keep their
// value for real (EditValue, Text, DateTime, IsChecked, selection); nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;

[assembly: XmlnsDefinition("http://schemas.devexpress.com/winfx/2008/xaml/editors", "DevExpress.Xpf.Editors")]
[assembly: XmlnsDefinition("http://schemas.devexpress.com/winfx/2008/xaml/editors", "DevExpress.Xpf.Editors.Settings")]
[assembly: XmlnsDefinition("http://schemas.devexpress.com/winfx/2008/xaml/editors", "DevExpress.Xpf.Editors.DateNavigator")]

namespace DevExpress.Xpf.Editors
{
    public enum MaskType { None, DateTime, DateTimeAdvancingCaret, Numeric, RegEx, Regular, Simple }

    public enum GlyphKind { None, User, Cancel, Refresh, Search, Apply, Down, Edit, Forward, Left, Minus, Plus, Right, Undo, Up }

    public class EditValueChangedEventArgs : RoutedEventArgs
    {
        public EditValueChangedEventArgs(object oldValue, object newValue) { OldValue = oldValue; NewValue = newValue; }

        public object OldValue { get; private set; }

        public object NewValue { get; private set; }
    }

    public delegate void EditValueChangedEventHandler(object sender, EditValueChangedEventArgs e);

    public class BaseEdit : Control
    {
        public static readonly DependencyProperty EditValueProperty = DependencyProperty.Register(
            "EditValue", typeof(object), typeof(BaseEdit),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnEditValueChanged));

        public object EditValue
        {
            get { return GetValue(EditValueProperty); }
            set { SetValue(EditValueProperty, value); }
        }

        public bool IsReadOnly { get; set; }

        public virtual string DisplayText { get { return EditValue == null ? "" : Convert.ToString(EditValue, CultureInfo.CurrentCulture); } }

        public event EditValueChangedEventHandler EditValueChanged;

        protected virtual void OnEditValueChanged(object oldValue, object newValue)
        {
            EditValueChanged?.Invoke(this, new EditValueChangedEventArgs(oldValue, newValue));
        }

        private static void OnEditValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((BaseEdit)d).OnEditValueChanged(e.OldValue, e.NewValue);
        }
    }

    public class TextEditBase : BaseEdit
    {
        public virtual string Text
        {
            get { return DisplayText; }
            set { EditValue = value; }
        }

        public int MaxLength { get; set; }

        public int CaretIndex { get; set; }

        public int SelectionStart { get; set; }
    }

    public class TextEdit : TextEditBase
    {
        /// <summary>
        /// The mask is only stored here: this stub applies no mask to typed or displayed text (only
        /// DateEdit reads it, as a date format), whereas DevExpress restricts input to the mask
        /// and, with MaskUseAsDisplayFormat, also formats the display text with it.
        /// </summary>
        public string Mask { get; set; }

        public MaskType MaskType { get; set; }

        public bool MaskUseAsDisplayFormat { get; set; }

        public string NullText { get; set; }

        public bool AcceptsReturn { get; set; }

        public TextWrapping TextWrapping { get; set; }
    }

    public class ButtonInfo : FrameworkContentElement
    {
        public object Content { get; set; }

        public GlyphKind GlyphKind { get; set; }

        public event RoutedEventHandler Click;

        public void PerformClick() { Click?.Invoke(this, new RoutedEventArgs()); }
    }

    public class ButtonEdit : TextEdit
    {
        private readonly ObservableCollection<ButtonInfo> buttons = new ObservableCollection<ButtonInfo>();

        public ObservableCollection<ButtonInfo> Buttons { get { return buttons; } }

        public bool IsTextEditable { get; set; } = true;
    }

    public class PopupBaseEdit : ButtonEdit
    {
        public bool IsPopupOpen { get; set; }
    }

    public class DateEdit : PopupBaseEdit
    {
        /// <summary>The date held by EditValue (a DateTime, or text that parses as one).</summary>
        public DateTime DateTime
        {
            get
            {
                if (EditValue is DateTime) return (DateTime)EditValue;
                DateTime parsed;
                return EditValue != null && DateTime.TryParse(EditValue.ToString(), out parsed) ? parsed : DateTime.MinValue;
            }
            set { EditValue = value; }
        }

        public override string DisplayText
        {
            get
            {
                if (EditValue is DateTime)
                {
                    // With Mask "d" or no mask, this stub always shows the date as yyyy-MM-dd
                    // whatever the current culture; DevExpress shows "d" as the culture's short
                    // date pattern, so for example a US culture would give 3/7/2015 rather than
                    // 2015-03-07.
                    string format = string.IsNullOrEmpty(Mask) || Mask == "d" ? "yyyy-MM-dd" : Mask;
                    return ((DateTime)EditValue).ToString(format, CultureInfo.CurrentCulture);
                }
                return base.DisplayText;
            }
        }
    }

    /// <summary>A selection over ItemsSource (or Items): SelectedIndex, SelectedItem and EditValue
    /// (the ValueMember of the selected item) follow each other.</summary>
    public class LookUpEditBase : PopupBaseEdit
    {
        private object itemsSource;
        private int selectedIndex = -1;
        private bool syncing;
        private readonly ObservableCollection<object> items = new ObservableCollection<object>();

        public ObservableCollection<object> Items { get { return items; } }

        public string DisplayMember { get; set; }

        public string ValueMember { get; set; }

        public event RoutedEventHandler SelectedIndexChanged;

        public object ItemsSource
        {
            get { return itemsSource; }
            set { itemsSource = value; SetSelectedIndex(IndexOfValue(EditValue), false); }
        }

        public int SelectedIndex
        {
            get { return selectedIndex; }
            set { SetSelectedIndex(value, true); }
        }

        public object SelectedItem
        {
            get { IList list = CurrentItems(); return selectedIndex >= 0 && selectedIndex < list.Count ? list[selectedIndex] : null; }
            set { SetSelectedIndex(CurrentItems().IndexOf(value), true); }
        }

        public override string DisplayText
        {
            get { object item = SelectedItem; return item == null ? base.DisplayText : Convert.ToString(MemberOf(item, DisplayMember)); }
        }

        public override string Text
        {
            get { return DisplayText; }
            set
            {
                IList list = CurrentItems();
                for (int i = 0; i < list.Count; i++)
                {
                    if (Convert.ToString(MemberOf(list[i], DisplayMember)) == value) { SetSelectedIndex(i, true); return; }
                }
                SetSelectedIndex(-1, false);
                EditValue = value;
            }
        }

        protected override void OnEditValueChanged(object oldValue, object newValue)
        {
            if (!syncing)
            {
                int found = IndexOfValue(newValue);
                if (found >= 0 || newValue == null) SetSelectedIndex(found, false);
            }
            base.OnEditValueChanged(oldValue, newValue);
        }

        /// <summary>The index of the item whose ValueMember equals the value, or -1.</summary>
        private int IndexOfValue(object value)
        {
            IList list = CurrentItems();
            for (int i = 0; i < list.Count && value != null; i++)
            {
                object itemValue = MemberOf(list[i], ValueMember);
                if (object.Equals(itemValue, value) || Convert.ToString(itemValue) == Convert.ToString(value)) return i;
            }
            return -1;
        }

        private void SetSelectedIndex(int index, bool updateValue)
        {
            IList list = CurrentItems();
            if (index < -1 || index >= list.Count) index = -1;
            bool changed = index != selectedIndex;
            selectedIndex = index;
            if (updateValue)
            {
                syncing = true;
                try { EditValue = index < 0 ? null : MemberOf(list[index], ValueMember); }
                finally { syncing = false; }
            }
            if (changed) SelectedIndexChanged?.Invoke(this, new RoutedEventArgs());
        }

        private IList CurrentItems()
        {
            if (itemsSource == null) return items;
            if (itemsSource is DataTable) return ((IListSource)((DataTable)itemsSource)).GetList();
            if (itemsSource is IList) return (IList)itemsSource;
            if (itemsSource is IListSource) return ((IListSource)itemsSource).GetList();
            ArrayList copy = new ArrayList();
            foreach (object o in (IEnumerable)itemsSource) copy.Add(o);
            return copy;
        }

        /// <summary>The named member of an item: a column of a row view, a property, or the item.</summary>
        public static object MemberOf(object item, string member)
        {
            if (item == null || string.IsNullOrEmpty(member)) return item is ContentControl ? ((ContentControl)item).Content : item;
            if (item is DataRowView) return ((DataRowView)item)[member];
            if (item is DataRow) return ((DataRow)item)[member];
            PropertyDescriptor property = TypeDescriptor.GetProperties(item)[member];
            return property == null ? item : property.GetValue(item);
        }
    }

    [ContentProperty("Items")]
    public class ComboBoxEdit : LookUpEditBase { }

    public class ComboBoxEditItem : ContentControl { }

    public class PasswordBoxEdit : TextEditBase
    {
        /// <summary>
        /// Password is read-only here and simply returns Text, whereas DevExpress's PasswordBoxEdit
        /// also lets Password be set.
        /// </summary>
        public string Password { get { return Text; } }
    }

    public class CheckEdit : BaseEdit
    {
        public object Content { get; set; }

        public bool? IsChecked
        {
            get { return EditValue as bool?; }
            set { EditValue = value; }
        }

        public event RoutedEventHandler Checked;

        public event RoutedEventHandler Unchecked;

        protected override void OnEditValueChanged(object oldValue, object newValue)
        {
            base.OnEditValueChanged(oldValue, newValue);
            if (object.Equals(newValue, true)) Checked?.Invoke(this, new RoutedEventArgs());
            else if (object.Equals(oldValue, true)) Unchecked?.Invoke(this, new RoutedEventArgs());
        }
    }

    public class ImageEdit : BaseEdit
    {
        public ImageSource Source
        {
            get { return EditValue as ImageSource; }
            set { EditValue = value; }
        }

        public bool HasImage { get { return Source != null; } }

        public void Clear() { Source = null; }

        public void ClearError() { }
    }
}

namespace DevExpress.Xpf.Editors.DateNavigator
{
    public class DateNavigator : Control
    {
        private readonly ObservableCollection<DayOfWeek> workdays = new ObservableCollection<DayOfWeek>();
        private DateTime focusedDate = DateTime.Today;

        public DateTime FocusedDate
        {
            get { return focusedDate; }
            set
            {
                if (focusedDate == value) return;
                focusedDate = value;
                SelectedDatesChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public IList<DayOfWeek> Workdays { get { return workdays; } }

        public event EventHandler SelectedDatesChanged;
    }
}

namespace DevExpress.Xpf.Editors.Helpers { internal class NamespaceHolder { } }
namespace DevExpress.Xpf.Editors.Popups { internal class NamespaceHolder { } }

namespace DevExpress.Xpf.Editors.Settings
{
    public class BaseEditSettings : FrameworkContentElement
    {
        public HorizontalAlignment HorizontalContentAlignment { get; set; }
    }

    public class TextEditSettings : BaseEditSettings
    {
        public string Mask { get; set; }

        public MaskType MaskType { get; set; }

        public bool MaskUseAsDisplayFormat { get; set; }
    }

    public class CheckEditSettings : BaseEditSettings { }

    public class ButtonEditSettings : TextEditSettings
    {
        private readonly ObservableCollection<ButtonInfo> buttons = new ObservableCollection<ButtonInfo>();

        public ObservableCollection<ButtonInfo> Buttons { get { return buttons; } }
    }

    public class LookUpEditSettingsBase : ButtonEditSettings
    {
        public object ItemsSource { get; set; }

        public string DisplayMember { get; set; }

        public string ValueMember { get; set; }
    }

    public class ComboBoxEditSettings : LookUpEditSettingsBase { }

    public class DateEditSettings : TextEditSettings { }
}
