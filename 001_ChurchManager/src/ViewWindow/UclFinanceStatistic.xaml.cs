using System.Windows;
using System.Windows.Controls;

namespace ChurchManager.ViewWindow
{
    /// <summary>The finance statistics (재정통계): the finance report frame opened at page 1313.</summary>
    public partial class UclFinanceStatistic : UserControl
    {
        public UclFinanceStatistic()
        {
            InitializeComponent();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            frameFinanceReporting.fn_Page_Navigate("1313");
        }
    }
}
