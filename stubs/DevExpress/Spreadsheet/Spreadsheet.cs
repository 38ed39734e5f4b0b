// Stand-in for DevExpress Spreadsheet v14.2 (DevExpress.Xpf.Spreadsheet and .UI): a control that
// keeps its bar manager and ribbon; no workbook is shown.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.devexpress.com/winfx/2008/xaml/spreadsheet", "DevExpress.Xpf.Spreadsheet")]

namespace DevExpress.Xpf.Spreadsheet
{
    /// <summary>
    /// The command class and every UI item below are empty subclasses, and SpreadsheetControl
    /// offers only BarManager and Ribbon, whereas the DevExpress control also exposes a workbook
    /// through its Document.
    /// </summary>
    public class SpreadsheetUICommand { }

    public class SpreadsheetControl : Control
    {
        public static readonly DependencyProperty BarManagerProperty =
            DependencyProperty.Register("BarManager", typeof(DevExpress.Xpf.Bars.BarManager), typeof(SpreadsheetControl));

        public static readonly DependencyProperty RibbonProperty =
            DependencyProperty.Register("Ribbon", typeof(DevExpress.Xpf.Ribbon.RibbonControl), typeof(SpreadsheetControl));

        public DevExpress.Xpf.Bars.BarManager BarManager
        {
            get { return (DevExpress.Xpf.Bars.BarManager)GetValue(BarManagerProperty); }
            set { SetValue(BarManagerProperty, value); }
        }

        public DevExpress.Xpf.Ribbon.RibbonControl Ribbon
        {
            get { return (DevExpress.Xpf.Ribbon.RibbonControl)GetValue(RibbonProperty); }
            set { SetValue(RibbonProperty, value); }
        }
    }
}

namespace DevExpress.Xpf.Spreadsheet.UI
{
    using DevExpress.Xpf.Bars;

    public class PaperKindBarListItem : BarItem { }
    public class InsertFinancialFunctionsBarSubItem : BarSubItem { }
    public class InsertLogicalFunctionsBarSubItem : BarSubItem { }
    public class InsertTextFunctionsBarSubItem : BarSubItem { }
    public class InsertDateAndTimeFunctionsBarSubItem : BarSubItem { }
    public class InsertLookupAndReferenceFunctionsBarSubItem : BarSubItem { }
    public class InsertMathAndTrigonometryFunctionsBarSubItem : BarSubItem { }
    public class InsertStatisticalFunctionsBarSubItem : BarSubItem { }
    public class InsertEngineeringFunctionsBarSubItem : BarSubItem { }
    public class InsertCubeFunctionsBarSubItem : BarSubItem { }
    public class InsertInformationFunctionsBarSubItem : BarSubItem { }
    public class InsertCompatibilityFunctionsBarSubItem : BarSubItem { }
    public class InsertDefinedNamesBarSubItem : BarSubItem { }
}
