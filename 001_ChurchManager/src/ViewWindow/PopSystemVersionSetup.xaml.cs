/*
 * Offers a choice of system version and reports the result back through the list given to the
 * constructor. Index 0 of that list holds a SystemVersion and index 1 holds a flag that stays true
 * until a valid choice is made. Choosing local or network writes the matching version, sets the
 * flag to false and closes the window.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Collections;

using ChurchManager;
using ChurchManager.ViewWindow;

namespace ChurchManager.ViewWindow
{
    /// <summary>
    /// PopSystemVersionSetup.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class PopSystemVersionSetup : DevExpress.Xpf.Core.DXWindow
    {
        /// <summary>
        /// This is the same list object the caller passed in, so writes to it are seen by the
        /// caller.
        /// </summary>
        ArrayList gl_AryReturnVersion;

        public PopSystemVersionSetup(ref ArrayList argAryReturnVersion)
        {
            InitializeComponent();
            gl_AryReturnVersion = argAryReturnVersion;
            // Resets the list to exactly two entries, None and true, so a window closed without a
            // choice reads as no version chosen.
            gl_AryReturnVersion.Clear();
            gl_AryReturnVersion.Add(SystemVersion.None);
            gl_AryReturnVersion.Add(true);

        }


        void button_Version_Select(object sender, RoutedEventArgs e)
        {

            Object tmpTag = ((Button)sender).CommandParameter;
            if (tmpTag == null) { return; }

            switch (tmpTag.ToString())
            {
                case "fbLocal":
                    gl_AryReturnVersion[0] = SystemVersion.Lite;
                    gl_AryReturnVersion[1] = false;
                    this.Close();
                    break;
                case "fbNetwork":
                    gl_AryReturnVersion[0] = SystemVersion.Net_Lite;
                    gl_AryReturnVersion[1] = false;
                    this.Close();
                    break;
                // Any other parameter keeps the window open and restores None and true.
                default:
                    gl_AryReturnVersion[0] = SystemVersion.None;
                    gl_AryReturnVersion[1] = true;
                    System.Windows.MessageBox.Show("잘못 선택하셨습니다. 사용하실 버전을 선택하여 주세요.", "", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    break;
            }
        }

    }
}
