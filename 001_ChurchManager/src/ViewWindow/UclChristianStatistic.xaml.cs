using System.Windows;
using System.Windows.Controls;
namespace ChurchManager.ViewWindow
{
    /// <summary>
    /// UclChristianStatistic.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class UclChristianStatistic : UserControl
    {
        public UclChristianStatistic()
        {
            // Loads the markup content; it must run before any element is used.
            InitializeComponent();
        }
    }
}
