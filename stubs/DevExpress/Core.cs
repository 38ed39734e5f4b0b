// Stand-in for DevExpress WPF v14.2 (DevExpress.Xpf.Core, Layout.Core, Utils, Printing):
// plain WPF classes with only the members ChurchManager uses.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.devexpress.com/winfx/2008/xaml/core", "DevExpress.Xpf.Core")]

namespace DevExpress.Xpf.Core
{
    public class DXWindow : Window { }

    public class DXTabControl : TabControl { }

    public class DXTabItem : TabItem { }

    public interface ISplashScreen
    {
        void Progress(double value);
        void CloseSplashScreen();
        void SetProgressState(bool isIndeterminate);
    }

    public class CancelRoutedEventArgs : RoutedEventArgs
    {
        public bool Cancel { get; set; }
    }

    public delegate void CancelRoutedEventHandler(object sender, CancelRoutedEventArgs e);

    /// <summary>Keeps the theme name given to an element; nothing is restyled.</summary>
    public static class ThemeManager
    {
        public static readonly DependencyProperty ThemeNameProperty = DependencyProperty.RegisterAttached(
            "ThemeName", typeof(string), typeof(ThemeManager), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Inherits));

        public static string GetThemeName(DependencyObject obj) { return (string)obj.GetValue(ThemeNameProperty); }

        public static void SetThemeName(DependencyObject obj, string value) { obj.SetValue(ThemeNameProperty, value); }
    }
}

namespace DevExpress.Xpf.Core.Serialization { internal class NamespaceHolder { } }
namespace DevExpress.Xpf.Core.ConditionalFormatting { internal class NamespaceHolder { } }
namespace DevExpress.Xpf.Controls { internal class NamespaceHolder { } }
namespace DevExpress.Data { internal class NamespaceHolder { } }
namespace DevExpress.XtraEditors { internal class NamespaceHolder { } }
namespace DevExpress.XtraCharts { internal class NamespaceHolder { } }
namespace DevExpress.Spreadsheet { internal class NamespaceHolder { } }
namespace DevExpress.Spreadsheet.Functions { internal class NamespaceHolder { } }
namespace DevExpress.XtraSpreadsheet.Model { internal class NamespaceHolder { } }
namespace DevExpress.Xpf.SpreadsheetControl { internal class NamespaceHolder { } }
namespace DevExpress.Office.Utils { internal class NamespaceHolder { } }
namespace DevExpress.XtraPrinting.BarCode { internal class NamespaceHolder { } }
namespace DevExpress.XtraPrintingLinks { internal class NamespaceHolder { } }

namespace DevExpress.Xpf.Layout.Core
{
    public enum DockType { Left, Top, Right, Bottom, Fill }

    public enum TabHeaderLayoutType { Default, Trim, Scroll, MultiLine }
}

namespace DevExpress.Utils
{
    public enum DefaultBoolean { True, False, Default }
}

namespace DevExpress.XtraPrinting
{
    public enum TextExportMode { Value, Text }

    public class XlsExportOptions
    {
        public XlsExportOptions() { }

        public XlsExportOptions(TextExportMode textExportMode) { TextExportMode = textExportMode; }

        public TextExportMode TextExportMode { get; set; }
    }
}

namespace DevExpress.Xpf.Printing
{
    /// <summary>Printing and export of a document: nothing is printed or written.</summary>
    public class LegacyPrintableComponentLink
    {
        public LegacyPrintableComponentLink(object component) { Component = component; }

        public object Component { get; private set; }

        /// <summary>
        /// Empty in this stub, unlike DevExpress, where CreateDocument builds the pages that Print
        /// and ExportToPdf then use, so no pages are ever produced here.
        /// </summary>
        public void CreateDocument() { }

        public void Print() { }

        public void ExportToPdf(string path) { }
    }
}
