/*
 * Defines a WPF window for a site connection. The constructor builds the window's controls with
 * InitializeComponent, and the class holds a click handler for a login button and key-up handlers
 * for text input.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace ChurchManager.ViewWindow.A16_CS
{
    /// <summary>
    /// _1602_Win_SiteConnect.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class _1602_Win_SiteConnect : Window
    {
        public _1602_Win_SiteConnect()
        {
            InitializeComponent();

        }

        private void button_Login_Click(object sender, RoutedEventArgs e)
        {

        }

        private void textbox_Login_KeyUp(object sender, KeyEventArgs e)
        {
        }

        private void input_Event_KeyUp(object sender, KeyEventArgs e)
        {
        }



    }
}
