/*
 * Code-behind for a DevExpress window whose content comes entirely from its XAML markup, which the
 * constructor loads.
 */
using System.Windows;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Spreadsheet;
using DevExpress.Xpf.Core.Serialization;

namespace ChurchManager.ViewWindow.PrintTemplate
{
    /// <summary>
    /// PopChristianExcel.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class PopChristianExcel : DXWindow
    {
        public PopChristianExcel()
        {
            // Builds the XAML-defined elements, so any code added later must come after this call.
            InitializeComponent();
        }
    }
}
