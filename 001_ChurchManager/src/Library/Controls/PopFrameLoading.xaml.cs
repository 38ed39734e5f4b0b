using System;
using System.Windows;
using System.Windows.Media.Animation;


namespace ChurchManager.Library.Controls
{
    /// <summary>
    /// PopFrameLoading.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class PopFrameLoading : Window
    {

        /// <summary>
        /// Borderless, transparent, 120x120 window kept out of the taskbar and centred on screen,
        /// so only the spinner shows while work runs.
        /// </summary>
        public PopFrameLoading()
        {
            InitializeComponent();
        }

        private void Window_Initialized(object sender, EventArgs e)
        {
            // WPFSpinLib 통합 프로그레스 바.
            // http://www.codeproject.com/Articles/517995/WPFSpinLib-A-Collection-of-WPF-Spinners-Loaders-an
            spinner = new WPFSpinLib.Spinner();
        }
    }
}
