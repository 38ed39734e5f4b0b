/*
 * A DevExpress popup window that closes when its close button is clicked and, on initialization,
 * takes the theme name used by the main frame window.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Core;


namespace ChurchManager.ViewWindow.Message
{
    public partial class PopMessage_Notice_080Service_01 : DXWindow
    {
        public PopMessage_Notice_080Service_01()
        {
            InitializeComponent();
        }

        private void close_Button_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void DXWindow_Initialized(object sender, EventArgs e)
        {
            // The main frame window holds the current theme name, so this popup follows it rather
            // than keeping its own.
            var v_MainFrame = CommUtility.fGetMainFrameWindow();
            var vThemeName = v_MainFrame.branovan_dxTheme_Get_name();

            // The theme is set only when it differs.
            if (ThemeManager.GetThemeName(this) != vThemeName)
            {
                ThemeManager.SetThemeName(this, vThemeName);
            }
        }
    }
}
