using System.Collections;
using System.Windows;

namespace ChurchManager.ViewWindow.WinNetwork
{
    /// <summary>
    /// Exit dialog of the online editions, whose data is on the server, so it offers no backup.
    /// Same contract as PopBranovanExit: the caller's list gets one slot, true when the user
    /// chose to exit.
    /// </summary>
    public partial class _301_WinAppExit : Window
    {
        private readonly ArrayList IsExitApp;

        public _301_WinAppExit(ArrayList argIsExitApp)
        {
            InitializeComponent();
            argIsExitApp.Clear();
            IsExitApp = argIsExitApp;
            IsExitApp.Add(false);
        }

        void button_Close_Cancel(object sender, RoutedEventArgs e)
        {
            IsExitApp[0] = false;
            this.Close();
        }

        void button_Close_Process(object sender, RoutedEventArgs e)
        {
            IsExitApp[0] = true;
            this.Close();
        }
    }
}
