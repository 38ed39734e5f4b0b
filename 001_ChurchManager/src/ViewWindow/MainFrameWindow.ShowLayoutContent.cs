/*
 * Opens a requested screen as a tabbed document panel inside one of two dock layout managers, or
 * brings it to the front if a panel for it is already open. fShowLayoutContent works in two
 * phases. First, a switch fills a set of locals for each enum value: caption text, icon, target
 * dock manager, document group name, XAML page path and panel name. It returns false early when
 * the screen's navigation link is disabled. Then a shared phase looks up an existing panel by
 * name, creates the group and panel if none is found, and calls fShowLayoutManager to reveal a
 * hidden dock manager.
 */
using System;
using System.Windows;
using System.Windows.Media.Imaging;
using DevExpress.XtraPrinting;
using DevExpress.Xpf.Printing;
using DevExpress.Xpf.Docking;
using DevExpress.Xpf.Layout.Core;
using DevExpress.Data;

namespace ChurchManager.ViewWindow
{
    /// <summary>
    /// MainFrameWindow.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class MainFrameWindow : DevExpress.Xpf.Ribbon.DXRibbonWindow
    {
    
        /// <summary>
        /// Returns false when the screen's link is disabled, when the selected case set no panel
        /// name or dock manager, or when a hidden dock manager has an unrecognized name.
        /// OpenMainAbout skips both phases and returns true. Any enum value without a case in the
        /// first switch leaves _titleHeader empty, so the guard in the second phase makes it return
        /// false.
        /// </summary>
        protected internal bool fShowLayoutContent(OpenLayoutContent arg)
        {
            // Each case of the first switch fills these locals. The shared phase needs both
            // _titleHeader and _dlm to be set, and bails out with false if either is missing.
            DockLayoutManager _dlm = null;
            DocumentGroup _docHost = null;
            string _titleHeader = string.Empty;
            string _name = string.Empty;
            string _xamlFile = string.Empty;
            // Stays null only for paths that never create a panel. When it is null at panel
            // creation, the caption image is hidden instead of set.
            BitmapImage bmi = null;
            string titleHeaderText = "";
            bool isRtn = false;
            // The first phase only collects settings and creates no UI, so returning false here
            // leaves the docking layout untouched.
            switch (arg)
            {
                ///////////////////////////////////////////////////////////////////////////////////////////
                // 재정관리 LAY-OUT 
                //////////////////////////////////////////////////////////////////////////////////////////
                case OpenLayoutContent.OpenMainHome:
                    // Gating on the link's IsEnabled state means a disabled menu entry also blocks
                    // programmatic opening. The method returns before any panel or group is
                    // touched.
                    if (Link_btnSubBar_Home_Dashboard.IsEnabled == false)
                    {
                        return false;
                    }

                    titleHeaderText = "교회통계";
                    // A relative URI, resolved as an application resource path, for the 16x16 tab
                    // icon.
                    bmi = new BitmapImage(new Uri("/Resource/Icons/Home_16x16.png", UriKind.Relative));
                    // Every case from here through OpenSystemUserManager uses this group name and
                    // DockContainerChristian, so those screens all share one tab group.
                    _name = "documentHostChristian";
                    _dlm = DockContainerChristian;
                    // Null when no item has that name or the item is not a DocumentGroup. The
                    // shared phase then creates the group and gives it this name.
                    _docHost = _dlm.GetItem(_name) as DocumentGroup;
                    // A relative path with backslashes that is later wrapped in a relative Uri and
                    // loaded as the panel's content.
                    _xamlFile = "ViewWindow\\Pages\\A13_Report\\_1310_Status_Christ.xaml";
                    // The panel name is the lookup key. If two cases shared a name, opening one
                    // would activate the other's panel instead of creating its own.
                    _titleHeader = "panel0021";
                    break;

                case OpenLayoutContent.OpenChristianManage:
                    if (Link_SubChristianManage.IsEnabled == false)
                    {
                        return false;
                    }

                    // Same pattern as the case above: only the caption, icon, page path and panel
                    // name differ.
                    titleHeaderText = "성도관리";
                    bmi = new BitmapImage(new Uri("/Resource/Icons/1Christ/ChristManage_16x16.png", UriKind.Relative));
                    _name = "documentHostChristian";
                    _dlm = DockContainerChristian;
                    _docHost = _dlm.GetItem(_name) as DocumentGroup;
                    _xamlFile = "ViewWindow\\UclChristianManager.xaml";
                    _titleHeader = "panel0001";
                    break;

                case OpenLayoutContent.OpenChristianSetup:
                    if (Link_SubChristianSetup.IsEnabled == false)
                    {
                        return false;
                    }
                    titleHeaderText = "교적설정";
                    bmi = new BitmapImage(new Uri("/Resource/Icons/7Setup/Setup_16x16.png", UriKind.Relative));
                    _name = "documentHostChristian";
                    _dlm = DockContainerChristian;
                    _docHost = _dlm.GetItem(_name) as DocumentGroup;
                    _xamlFile = "ViewWindow\\UclSetupCodeChristian.xaml";
                    _titleHeader = "panel0017";
                    break;

                case OpenLayoutContent.OpenAdminLocalWorship:
                    if (Link_SubAdminManageLocalWorship.IsEnabled == false)
                    {
                        return false;
                    }
                    titleHeaderText = "심방관리";
                    bmi = new BitmapImage(new Uri("/Resource/Icons/4Admin/AdminManageLocalWorship_16x16.png", UriKind.Relative));
                    _name = "documentHostChristian";
                    _dlm = DockContainerChristian;
                    _docHost = _dlm.GetItem(_name) as DocumentGroup;
                    _xamlFile = "ViewWindow\\UclVisitWorshipManage.xaml";
                    _titleHeader = "panel0002";
                    break;

                case OpenLayoutContent.OpenAdminAttendance:
                    if (Link_SubAdminManageAttendance.IsEnabled == false)
                    {
                        return false;
                    }
                    titleHeaderText = "출결관리";
                    bmi = new BitmapImage(new Uri("/Resource/Icons/4Admin/AdminManageAttendance_16x16.png", UriKind.Relative));
                    _name = "documentHostChristian";
                    _dlm = DockContainerChristian;
                    _docHost = _dlm.GetItem(_name) as DocumentGroup;
                    _xamlFile = "ViewWindow\\UclAttendanceManage.xaml";
                    _titleHeader = "panel0003";
                    break;

                case OpenLayoutContent.OpenFinanceOfferingManage:
                    if (Link_SubFinanceOfferingManage.IsEnabled == false)
                    {
                        return false;
                    }
                    // The finance cases below all target the shared Christian group and differ
                    // only in page and panel name.
                    titleHeaderText = "헌금입력";
                    bmi = new BitmapImage(new Uri("/Resource/Icons/2Finance/FinanceOffering_16x16.png", UriKind.Relative));
                    _name = "documentHostChristian";
                    _dlm = DockContainerChristian;
                    _docHost = _dlm.GetItem(_name) as DocumentGroup;
                    _xamlFile = "ViewWindow\\UclFinanceOfferingManage.xaml";
                    _titleHeader = "panel0004";
                    break;

                case OpenLayoutContent.OpenFinanceImportManage:
                    if (Link_SubFinanceImportManage.IsEnabled == false)
                    {
                        return false;
                    }
                    titleHeaderText = "수입입력";
                    bmi = new BitmapImage(new Uri("/Resource/Icons/2Finance/Action_PivotChart_Data_Unbind_16x16.png", UriKind.Relative));
                    _name = "documentHostChristian";
                    _dlm = DockContainerChristian;
                    _docHost = _dlm.GetItem(_name) as DocumentGroup;
                    _xamlFile = "ViewWindow\\UclFinanceIncomeManage.xaml";
                    _titleHeader = "panel0005";
                    break;

                case OpenLayoutContent.OpenFinanceExpendManage:
                    if (Link_SubFinanceExpendManage.IsEnabled == false)
                    {
                        return false;
                    }
                    titleHeaderText = "지출입력";
                    bmi = new BitmapImage(new Uri("/Resource/Icons/2Finance/1347003858_kwrite_16x16.png", UriKind.Relative));
                    _name = "documentHostChristian";
                    _dlm = DockContainerChristian;
                    _docHost = _dlm.GetItem(_name) as DocumentGroup;
                    _xamlFile = "ViewWindow\\UclFinancePaymentManage.xaml";
                    _titleHeader = "panel0006";
                    break;

                case OpenLayoutContent.OpenFinanceSetup:
                    if (Link_SubFinanceSetup.IsEnabled == false)
                    {
                        return false;
                    }
                    titleHeaderText = "재정설정";
                    bmi = new BitmapImage(new Uri("/Resource/Icons/7Setup/Setup_16x16.png", UriKind.Relative));
                    _name = "documentHostChristian";
                    _dlm = DockContainerChristian;
                    _docHost = _dlm.GetItem(_name) as DocumentGroup;
                    _xamlFile = "ViewWindow\\UclSetupCodeFinance.xaml";
                    _titleHeader = "panel0018";
                    break;

                case OpenLayoutContent.OpenOfferingStatistic:
                    if (Link_SubBar_OfferingStatistic.IsEnabled == false)
                    {
                        return false;
                    }
                    titleHeaderText = "헌금조회";
                    bmi = new BitmapImage(new Uri("/Resource/Icons/2Finance/FinanceStatistic_16x16.png", UriKind.Relative));
                    
                    // The order of these assignments differs from other cases but has no effect,
                    // since nothing reads them until the shared phase.
                    _name = "documentHostChristian";
                    _dlm = DockContainerChristian;
                    _xamlFile = "ViewWindow\\UclFinanceOfferingStatistic.xaml";
                    _docHost = _dlm.GetItem(_name) as DocumentGroup;
                    _titleHeader = "panel0010";
                    break;

                case OpenLayoutContent.OpenFinanceChristianList:
                    if (Link_SubBar_PaymentStatistic.IsEnabled == false)
                    {
                        return false;
                    }
                    // Caption text is shown on the tab. Only _titleHeader takes part in the
                    // lookup, so two tabs may share a caption without conflict.
                    titleHeaderText = "헌금자 조회";
                    bmi = new BitmapImage(new Uri("/Resource/Icons/2Finance/FinanceDonor_16x16.png", UriKind.Relative));
                    _name = "documentHostChristian";
                    _dlm = DockContainerChristian;
                    _xamlFile = "ViewWindow\\UclFinanceOfferingChristianList.xaml";
                    _docHost = _dlm.GetItem(_name) as DocumentGroup;
                    _titleHeader = "panel0013";
                    break;

                case OpenLayoutContent.OpenIncomStatistic:
                    if (Link_SubBar_IncomStatistic.IsEnabled == false)
                    {
                        return false;
                    }

                    titleHeaderText = "수입조회";
                    bmi = new BitmapImage(new Uri("/Resource/Icons/6Help/simbangchart_16x16.png", UriKind.Relative));
                    _name = "documentHostChristian";
                    _dlm = DockContainerChristian;
                    _xamlFile = "ViewWindow\\UclFinanceIncomeStatistic.xaml";
                    _docHost = _dlm.GetItem(_name) as DocumentGroup;
                    _titleHeader = "panel0011";
                    break;

                case OpenLayoutContent.OpenPaymentStatistic:
                    if (Link_SubBar_PaymentStatistic.IsEnabled == false)
                    {
                        return false;
                    }

                    titleHeaderText = "지출조회";
                    bmi = new BitmapImage(new Uri("/Resource/Icons/6Help/moneychart_16x16.png", UriKind.Relative));
                    _name = "documentHostChristian";
                    _dlm = DockContainerChristian;
                    _xamlFile = "ViewWindow\\UclFinancePaymentStatistic.xaml";
                    _docHost = _dlm.GetItem(_name) as DocumentGroup;
                    _titleHeader = "panel0012";
                    break;

                case OpenLayoutContent.OpenBudgetManage:
                    if (Link_SubBudgetManage.IsEnabled == false)
                    {
                        return false;
                    }
                    titleHeaderText = "예산설정";
                    bmi = new BitmapImage(new Uri("/Resource/Icons/3Budget/BudgetManage_16x16.png", UriKind.Relative));
                    _name = "documentHostChristian";
                    _dlm = DockContainerChristian;
                    _docHost = _dlm.GetItem(_name) as DocumentGroup;
                    _xamlFile = "ViewWindow\\UclBudgetManage.xaml";
                    _titleHeader = "panel0016";
                    break;

                case OpenLayoutContent.OpenFinanceReport:
                    if (Link_SubFinanceReport.IsEnabled == false)
                    {
                        return false;
                    }
                    titleHeaderText = "재정보고";
                    bmi = new BitmapImage(new Uri("/Resource/Icons/2Finance/FinanceReport_16x16.png", UriKind.Relative));
                    _name = "documentHostChristian";
                    _dlm = DockContainerChristian;
                    _docHost = _dlm.GetItem(_name) as DocumentGroup;
                    _xamlFile = "ViewWindow\\FrameFinanceReporting.xaml";
                    _titleHeader = "panel0007";
                    break;

                case OpenLayoutContent.OpenFinanceStatistic:
                    if (Link_SubFinanceStatistic.IsEnabled == false)
                    {
                        return false;
                    }
                    titleHeaderText = "재정통계";
                    bmi = new BitmapImage(new Uri("/Resource/Icons/2Finance/FinanceOthers_16x16.png", UriKind.Relative));
                    _name = "documentHostChristian";
                    _dlm = DockContainerChristian;
                    _docHost = _dlm.GetItem(_name) as DocumentGroup;
                    _xamlFile = "ViewWindow\\UclFinanceStatistic.xaml";
                    _titleHeader = "panel0008";
                    break;

                ///////////////////////////////////////////////////////////////////////////////////////////
                // 성도통계 
                //////////////////////////////////////////////////////////////////////////////////////////
                case OpenLayoutContent.OpenChristianStatistic:
                    if (Link_SubChristianStatistic.IsEnabled == false)
                    {
                        return false;
                    }

                    // Christian statistics opens in the shared group like the finance screens,
                    // under its own panel name.
                    titleHeaderText = "성도통계";
                    bmi = new BitmapImage(new Uri("/Resource/Icons/6Help/AdminMange_16x16.png", UriKind.Relative));
                    _name = "documentHostChristian";
                    _dlm = DockContainerChristian;
                    _xamlFile = "ViewWindow\\UclChristianStatistic.xaml";
                    _docHost = _dlm.GetItem(_name) as DocumentGroup;
                    _titleHeader = "panel0009";
                    break;

                case OpenLayoutContent.OpenLocalWorshipStatistic:
                    // This screen is not available. An information message is shown and false is
                    // returned, without touching the dock layout.
                    MessageBox.Show("추후 업데이트 버전에서 사용하실수 있습니다.", "", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    return false;

                case OpenLayoutContent.OpenSmsSender:
                    // The service and system-user cases have no IsEnabled check, so they always
                    // reach the shared phase.
                    titleHeaderText = "메시지 발송";
                    bmi = new BitmapImage(new Uri("/Resource/Icons/5Service/Paste_16x16.png", UriKind.Relative));
                    _name = "documentHostChristian";
                    _dlm = DockContainerChristian;
                    _docHost = _dlm.GetItem(_name) as DocumentGroup;
                    _xamlFile = "ViewWindow\\Message\\PageMessage_Main.xaml";
                    _titleHeader = "panel0014";
                    break;

                case OpenLayoutContent.OpenSmsHistory:
                    titleHeaderText = "문자 전송내역";
                    bmi = new BitmapImage(new Uri("/Resource/Icons/5Service/Paste_16x16.png", UriKind.Relative));
                    _name = "documentHostChristian";
                    _dlm = DockContainerChristian;
                    _docHost = _dlm.GetItem(_name) as DocumentGroup;
                    _xamlFile = "ViewWindow\\UclSMS_History.xaml";
                    _titleHeader = "panel0015";
                    break;

                case OpenLayoutContent.OpenCsHmoe:
                    titleHeaderText = "고객센터";
                    bmi = new BitmapImage(new Uri("/Resource/Icons/6Help/ContentArrangeInColums_16x16.png", UriKind.Relative));
                    _name = "documentHostChristian";
                    _dlm = DockContainerChristian;
                    _docHost = _dlm.GetItem(_name) as DocumentGroup;
                    _xamlFile = "ViewWindow\\Pages\\A16_CS\\_1601_CS.xaml";
                    _titleHeader = "panel0022";
                    break;

                ///////////////////////////////////////////////////////////////////////////////////////////
                // System관리 LAY-OUT 
                //////////////////////////////////////////////////////////////////////////////////////////

                case OpenLayoutContent.OpenSystemUserManager:
                    // This case still targets DockContainerChristian and documentHostChristian,
                    // even though it sits under the system heading.
                    titleHeaderText = "사용자관리";
                    bmi = new BitmapImage(new Uri("/Resource/Icons/7Setup/BO_Position_16x16.png", UriKind.Relative));
                    _name = "documentHostChristian";
                    _dlm = DockContainerChristian;
                    _docHost = _dlm.GetItem(_name) as DocumentGroup;
                    _xamlFile = "ViewWindow\\WinNetwork\\UclSystemUserManager.xaml";
                    _titleHeader = "panel0020";
                    break;

                case OpenLayoutContent.OpenSetupManager:
                    titleHeaderText = "관리자설정";
                    bmi = new BitmapImage(new Uri("/Resource/Icons/7Setup/AdminMange_16x16.png", UriKind.Relative));
                    // The setup screens use the second dock manager and their own group name, so
                    // their tabs never mix with the Christian group.
                    _name = "documentHostSetup";
                    _dlm = DockContainerSetup;
                    _docHost = _dlm.GetItem(_name) as DocumentGroup;
                    _xamlFile = "ViewWindow\\WinLite\\UclSystemAdmin.xaml";
                    // This has its own panel name, separate from OpenSetup's "panel0019".
                    _titleHeader = "panel0023";
                    break;

                case OpenLayoutContent.OpenSetup:
                    titleHeaderText = "시스템설정";
                    bmi = new BitmapImage(new Uri("/Resource/Icons/7Setup/Setup_16x16.png", UriKind.Relative));
                    _name = "documentHostSetup";
                    _dlm = DockContainerSetup;
                    _docHost = _dlm.GetItem(_name) as DocumentGroup;
                    // The page is chosen by the running edition. The Lite editions and the Net
                    // editions each load a different UclSystemSetup page.
                    switch (App.ThisVersion)
                    {
                        case SystemVersion.Lite:
                        case SystemVersion.LiteOne:
                        case SystemVersion.LiteOneM:
                        case SystemVersion.LiteFree:
                            _xamlFile = "ViewWindow\\WinLite\\UclSystemSetup.xaml";
                            break;

                        case SystemVersion.Net_Lite:
                        case SystemVersion.Net_Lite_Admin:
                            _xamlFile = "ViewWindow\\WinNetwork\\UclSystemSetup.xaml";
                            break;

                        // For these editions, and any edition not listed, _xamlFile stays empty.
                        // The shared phase then adds a panel with no content page.
                        case SystemVersion.CMS1NTA:
                        case SystemVersion.CMS1NTG:
                            break;
                    }
                    _titleHeader = "panel0019";
                    break;

                // Opens the connection settings as a modal dialog instead of a docked panel. Since
                // _titleHeader stays empty, the second phase returns false after the dialog
                // closes.
                case OpenLayoutContent.OpenSystemConnectSetup:
                    try
                    {
                        // The main window is disabled while the dialog is open. The finally block
                        // re-enables it even if constructing or showing the dialog throws.
                        this.IsEnabled = false;
                        PopSystemConnectSetup popSystemConnectSetup = new PopSystemConnectSetup(
                                                                                EmOptionEditMode.useUsingMode
                                                                                        , 0
                                                                                        , true
                                                                                    );
                        popSystemConnectSetup.ShowDialog();
                    }
                    finally
                    {
                        this.IsEnabled = true;
                    }
                    break;
            }

            // The second phase runs for every value that survived the first switch.
            switch (arg)
            {
                // OpenMainAbout has no first-phase case and is excluded here, so it falls through
                // to return true with nothing opened.
                case OpenLayoutContent.OpenMainAbout:
                      break;
                default:
                    // Catches values with no first-phase setup, including OpenSystemConnectSetup,
                    // before any docking calls.
                    if (string.IsNullOrEmpty(_titleHeader) || _dlm == null) return false;
                    // Set to true only when an existing live panel with the matching name was
                    // found and activated.
                    isRtn = false;
                    // Scans every item in the chosen dock manager, not just the target group, so a
                    // panel moved to another group is still found by name.
                    var _listPanel = _dlm.GetItems();
                    if( _listPanel.Length > 0)
                    {
                        for (int i = 0; i < _listPanel.Length; i++)
                        {
                            // Compares exact runtime types, so only plain DocumentPanel items
                            // qualify and groups or other item kinds are skipped.
                            if (_listPanel[i].GetType() != (new DocumentPanel()).GetType()) continue;

                            // Match on the panel name assigned at creation.
                            if (_listPanel[i].Name == _titleHeader)
                            {
                                // A panel with the right name that is detached or closed is not
                                // reused. Leaving the loop with isRtn false makes the code below
                                // create a fresh panel under the same name.
                                if( _listPanel[i].Parent == null || _listPanel[i].IsClosed || _listPanel[i] == null)
                                {
                                    break;
                                }
                                ((IActiveItemOwner)_dlm.DockController).Activate(_listPanel[i]);
                                // The existing tab is activated, and the creation branch is
                                // skipped.
                                isRtn = true;
                                break;
                            }
                        }
                    }

                    // Reached when no live panel matched, including when the manager had no items
                    // at all.
                    if( ! isRtn)
                    {
                        // The group is created only when the earlier GetItem lookup failed. It is
                        // docked on the left and named so that the next GetItem(_name) call finds
                        // it.
                        if (_docHost == null)
                        {
                            _docHost = (DocumentGroup)_dlm.DockController.AddDocumentGroup(DockType.Left);
                            _docHost.Name = _name;
                            // When its last child panel closes, the group is destroyed. The next
                            // open then goes through this creation branch again.
                            _docHost.DestroyOnClosingChildren = true;
                            // Tab pages get no close button and cannot be renamed. Scrolling tab
                            // headers with a fixed 120-unit caption width keep many open screens
                            // on one row.
                            _docHost.ClosePageButtonShowMode = ClosePageButtonShowMode.NoWhere;
                            _docHost.AllowRename = false;
                            _docHost.CaptionVerticalAlignment = VerticalAlignment.Center;
                            _docHost.TabHeaderLayoutType = TabHeaderLayoutType.Scroll;
                            _docHost.TabCaptionWidth = 120;
                        }


                        DocumentPanel _child;
                        // An empty page path, as in the unlisted editions of OpenSetup, yields a
                        // panel with no loaded content.
                        if (string.IsNullOrEmpty(_xamlFile))
                        {
                            _child = (DocumentPanel)_dlm.DockController.AddDocumentPanel(_docHost);
                        }
                        else
                        {
                            // The relative path from the case is turned into a Uri here, and the
                            // docking controller loads that XAML page as the panel's content.
                            _child = (DocumentPanel)_dlm.DockController.AddDocumentPanel(_docHost, new Uri(_xamlFile, UriKind.Relative));
                        }
                        // Restoring is turned off for the new panel.
                        _child.AllowRestore = false;
                        // Setting Name here is what lets the lookup loop above find and reuse this
                        // panel on the next call.
                        _child.Name = _titleHeader;
                        _child.Caption = titleHeaderText;

                        // A null icon hides the caption image slot rather than leaving an empty
                        // space on the tab.
                        if (bmi == null)
                        {
                            _child.ShowCaptionImage = false;
                        }
                        else
                        {
                            _child.CaptionImage = bmi;
                        }
                        ((IActiveItemOwner)_dlm.DockController).Activate(_child);
                        // When more tabs lie beyond the visible header range, the header is
                        // scrolled one step onward.
                        if (_docHost.TabHeaderCanScrollNext) _docHost.ScrollNext();
                    }

                    // Even after a successful open, a hidden dock manager would leave the panel
                    // invisible. It is shown through fShowLayoutManager, chosen by the manager's
                    // control name.
                    if (_dlm.Visibility != Visibility.Visible)
                    {
                        switch (_dlm.Name)
                        {
                            // These strings must match the dock managers' Name values exactly.
                            // Otherwise the default branch is taken.
                            case "DockContainerChristian":
                                fShowLayoutManager(OpenLayoutManager.OpenChristian);
                                break;

                            case "DockContainerSetup":
                                fShowLayoutManager(OpenLayoutManager.OpenSetup);
                                break;

                            default:
                                // Returns false even though a panel may already have been created
                                // or activated above.
                                return false;
                        }
                    }
                    break;

            }
            // Reached for OpenMainAbout and for every successful open or activation.
            return true;

            
        }


        /// <summary>
        /// Takes no action when a dock item in the Christian dock manager is closed.
        /// </summary>
        private void DockContainerChristian_DockItemClosed(object sender, DevExpress.Xpf.Docking.Base.DockItemClosedEventArgs e)
        {
        }


        /// <summary>
        /// 성도 번호를 수정합니당
        /// </summary>
        private void mSystem_LocalDB_ChristMemberSEQ_Check_Udate()
        {
            // Passes two fixed strings to the shared App.dbCmdHelper. The helper's result is not
            // checked here, and any exception it throws goes to the caller.
            App.dbCmdHelper.mCustomer_SeqModify_("CUSTOMER_MEMBER", "SEQ_CHRIST_MEMBER");
        }

    }
}
