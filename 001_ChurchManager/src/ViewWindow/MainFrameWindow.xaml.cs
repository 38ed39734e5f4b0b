/*
 * Builds the main ribbon window. The constructor hides it, registers it with App under its type
 * name and runs its initialization. The Loaded handler then fills in the version title, the
 * status-bar account text, the theme and the visibility of the message controls before revealing
 * the window. Loaded reads shared static state on App (version, customer church, customer ID) and
 * writes ThisVersionTitle back to App, so the status bar depends on that switch running first. The
 * window stays collapsed until a queued dispatcher callback makes it visible, maximizes it and
 * opens the home content and layout.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Xml.Serialization;
using System.Xml.XPath;
using FirebirdSql.Data.FirebirdClient;

using Microsoft.Win32;
using System.Windows.Threading;
using System.Windows.Interop;

using DevExpress.Xpf.Printing;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Docking;

using DevExpress.Xpf.Core;
using DevExpress.Xpf.Ribbon;
using DevExpress.Xpf.Controls;
using DevExpress.Xpf.Editors;
using DevExpress.XtraPrinting;
using DevExpress.XtraPrinting.BarCode;
using DevExpress.Xpf.Charts;

using DevExpress.Office.Utils;

using DevExpress.Xpf.Editors.Helpers;






namespace ChurchManager.ViewWindow
{
    /// <summary>
    /// MainFrameWindow.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class MainFrameWindow : DevExpress.Xpf.Ribbon.DXRibbonWindow
    {
        public MainFrameWindow()
        {
            InitializeComponent();

            this.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen;
            this.WindowState = System.Windows.WindowState.Normal;
            // Starts collapsed so the window is never shown in its centered Normal state; the
            // deferred callback in the Loaded handler later makes it visible and maximized.
            this.Visibility = System.Windows.Visibility.Collapsed;

            // Registers this instance with App keyed by its type name, "MainFrameWindow", so other
            // code can look it up through that collection.
            App._Contents_Set_ClassCollection(GetType().Name, this);

            DxMainFrameWindow_Initialized();
        }

        
        private void DxMainFrameWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // When App.ThisDeEnd is set, the handler leaves the window collapsed and skips all
            // setup, including the deferred reveal.
            if(App.ThisDeEnd)
            {
                return;
            }

            DxMainFrameWindow.Title = "CMS1 교회관리시스템";

            // Sets the shared App.ThisVersionTitle, which the status bar text below reads;
            // SystemVersion.None and any unlisted value get the generic title.
            switch (App.ThisVersion)
            {
                case SystemVersion.Lite:
                    App.ThisVersionTitle = "CMS-1 데모";
                    break;
                case SystemVersion.LiteFree:
                    App.ThisVersionTitle = "CMS-2 무료";
                    break;
                case SystemVersion.LiteOneM:
                    App.ThisVersionTitle = "CMS-1 1PC 라이센스(월버전)";
                    break;
                case SystemVersion.LiteOne:
                    App.ThisVersionTitle = "CMS-1 1PC 라이센스(평생버전)";
                    break;
                case SystemVersion.Net_Lite:
                    App.ThisVersionTitle = "CMS-1 네트워크 통합관리자 ";
                    break;
                case SystemVersion.Net_Lite_Admin:
                    App.ThisVersionTitle = "CMS-1 네트워크 다중관리자";
                    break;
                case SystemVersion.CMS1NTA:
                    App.ThisVersionTitle = "CMS-1 온라인 통합관리자";
                    break;
                case SystemVersion.CMS1NTG:
                    App.ThisVersionTitle = "CMS-1 온라인 다중관리자";
                    break;

                case SystemVersion.None:
                default:
                    App.ThisVersionTitle = "CMS-1 교회관리시스템";
                    break;

            }

 
            string sCustomerChurch;
            string sSystemTitleTheme = "";

            sCustomerChurch = "";
            // Keeps at most the first 12 characters before trimming, so a 15-character church name
            // shows only its first 12, minus trailing spaces, in the status bar.
            if (App.customerChurch.Length > 12)
            {
                sCustomerChurch = App.customerChurch.Substring(0, 12).ToString().Trim();
            }
            else
            {
                sCustomerChurch = App.customerChurch.Trim();
            }

            barStatkc_LoginAccount.IsVisible = true;
            // The status text reads as title and version number, then church, then customer ID,
            // separated by vertical bars and followed by an honorific suffix.
            barStatkc_LoginAccount.Content = string.Format("{0}", App.ThisVersionTitle + " " + App.ThisVersionNo + 
                " | " + sCustomerChurch + " | " + App.customerID + "님 ");

            // The theme name comes from the stored setting, and a blank result falls back to
            // "DXStyle".
            sSystemTitleTheme = branovan_dxTheme_Get_name();

            if (string.IsNullOrWhiteSpace(sSystemTitleTheme))
            {
                sSystemTitleTheme = "DXStyle";
            }


            // The LiteFree edition always uses Office2007Black, overriding whatever theme was
            // stored.
            switch (App.ThisVersion)
            {
                case SystemVersion.LiteFree:
                    sSystemTitleTheme = "Office2007Black";
                    break;
                    
                default:
                    if (string.IsNullOrWhiteSpace(sSystemTitleTheme))
                    {
                        sSystemTitleTheme = "Office2007Black";
                    }
                    break;
            }

            // Sets the theme only when it differs, so the current theme is not reapplied.
            if (ThemeManager.GetThemeName(this) != sSystemTitleTheme)
            {
                ThemeManager.SetThemeName(this, sSystemTitleTheme);
            }

            
            // The message-sending controls are hidden and disabled by default. They are turned
            // back on only when App.customerID exactly matches one of the listed IDs, using a
            // case-sensitive string comparison.
            btnSubSmsSender.IsEnabled = false;
            btnSubSmsSender.IsVisible = false;
            ribbonPageGroup_Message.IsVisible = false;
            switch(App.customerID)
            {
                case "member01@mail.example":
                case "member02@mail.example":
                case "member03@mail.example":
                case "member04@mail.example":
                case "member05@mail.example":
                case "member06@mail.example":
                case "member07@mail.example":
                case "member08":
                case "member09":
                case "member10@mail.example":
                case "member11@mail.example":
                    btnSubSmsSender.IsEnabled = true;
                    btnSubSmsSender.IsVisible = true; 
                    ribbonPageGroup_Message.IsVisible = true;
                    break;
            }

            // Queued on the dispatcher so it runs after this Loaded handler returns. There the
            // window becomes visible and maximized, then the home content and the home layout open
            // in that order.
            this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, ((Action)(() =>
            {
                this.Visibility = System.Windows.Visibility.Visible;

                this.WindowState = System.Windows.WindowState.Maximized;


                fShowLayoutContent(OpenLayoutContent.OpenMainHome);
                fShowLayoutManager(OpenLayoutManager.OpenHome);
            })));

        }

    }
}
