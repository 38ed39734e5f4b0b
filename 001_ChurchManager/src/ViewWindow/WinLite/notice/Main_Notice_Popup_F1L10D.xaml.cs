/*
 * A notice popup that asks the app's database helper whether the notice should be shown. Clicking
 * its close-today checkbox records that choice through the same helper and then closes the window.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace ChurchManager.ViewWindow.WinLite.notice
{
    public partial class Main_Notice_Popup_F1L10D : Window
    {
        public Main_Notice_Popup_F1L10D()
        {
            InitializeComponent();
        }

        private void Page_Initialized()
        {
            
        }

        private void checkbox_close_today_Click(object sender, RoutedEventArgs e)
        {
            // The update runs before Close, so the choice is stored even though the window goes
            // away.
            App.dbCmdHelper.notice_main_f1l10d_update();

            this.Close();
        }

        internal bool f_is_open_Notice()
        {
            bool tmpisOpen = App.dbCmdHelper.notice_main_f1l10d_select(1);
            
            return tmpisOpen;
        }
    }
}
