/*
 * Partial class of the main ribbon window that saves the chosen theme name to an XML file, fills
 * lookup tables for minutes and hours, and copies customer and system settings from the shared
 * dataset App.dsBranovanSys into static App fields. It also sends ribbon page changes and menu
 * clicks on to the layout helpers. fShowLayoutManager switches which dock container is shown and
 * whether the home grid appears, and fCloseLayoutContent finds a document panel by its fixed name
 * and closes it. The methods share state through App's static fields, the dataset tables, and the
 * visibility of DockContainerChristian, DockContainerSetup and Grid_MainHome.
 */
#region Require Library

using System;
using System.Collections;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Media.Effects;
using System.Xml;



using ChurchManager.ViewWindow.WinLite;

using DevExpress.Utils;
using DevExpress.Xpf.Docking;
using DevExpress.Xpf.Ribbon;
#endregion

namespace ChurchManager.ViewWindow
{
    /// <summary>
    /// MainFrameWindow.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class MainFrameWindow : DXRibbonWindow
    {
        #region Application DX Theme Info.

        /// <summary>
        /// Writes the theme name to ApplicationThemeInfo.xml and replaces any existing file of that
        /// name. The result has one root element, ApplicationInfo, which holds one AppDxThemeInfo
        /// element carrying the name in its dxtheme_name attribute.
        /// </summary>
        internal void branovan_dxTheme_Set_name(string strDxTheme)
        {

            // A null name is stored as an empty attribute value. Any other name has its
            // surrounding whitespace removed, so " Blue " is written as "Blue".
            if (strDxTheme == null)
            {
                strDxTheme = "";
            }
            else
            {
                strDxTheme = strDxTheme.Trim();
            }

            // The file goes into the process's current working directory, which is not always the
            // executable's folder. If the working directory changes, the next save lands somewhere
            // else.
            string strFilePath = Directory.GetCurrentDirectory();
            string strFileName = "ApplicationThemeInfo.xml";

            // Indent makes each element go on its own line. CloseOutput ties the file stream that
            // XmlWriter.Create opens to the writer, so closing the writer also releases the file.
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            settings.Encoding = Encoding.UTF8;
            settings.CloseOutput = true;

            // The path is joined with a backslash, so it follows Windows path rules. Creating the
            // writer from a path creates the file, or truncates it if it already exists.
            XmlWriter xWriter = XmlWriter.Create(strFilePath + "\\" + strFileName, settings);

            xWriter.WriteStartDocument();
            xWriter.WriteStartElement("ApplicationInfo");

            xWriter.WriteStartElement("AppDxThemeInfo");
            xWriter.WriteAttributeString("dxtheme_name", strDxTheme);
            xWriter.WriteEndElement();

            xWriter.WriteEndElement();
            xWriter.WriteEndDocument();
            // Flush pushes the buffered XML to the file before the writer is closed.
            xWriter.Flush();

            // After a normal write the state is not Closed, so Close runs and releases the file.
            // The check skips Close only when the writer was already closed.
            if (xWriter.WriteState != System.Xml.WriteState.Closed)
            {
                xWriter.Close();
            }
        }
        #endregion

        #region Private Method

        /// <summary>
        /// Appends the two-digit minute values "00" to "59" to EX_UTIL_MM and the hour values "00"
        /// to "23" to EX_UTIL_HH. The tables are not cleared first, so each call adds another 60
        /// and 24 rows.
        /// </summary>
        private void mSystem_DateTime_MakeRow_Check()
        {
            DataRow newRow;

            for (int zz = 0; zz < 60; zz++)
            {
                newRow = App.dsBranovanSys.Tables["EX_UTIL_MM"].NewRow();

                // PadLeft(2, '0') turns single digits into two characters: 7 becomes "07", while
                // 45 stays "45".
                newRow["VALUE"] = zz.ToString().PadLeft(2, '0');
                App.dsBranovanSys.Tables["EX_UTIL_MM"].Rows.Add(newRow);
            }

            for (int kk = 0; kk < 24; kk++)
            {
                newRow = App.dsBranovanSys.Tables["EX_UTIL_HH"].NewRow();

                newRow["VALUE"] = kk.ToString().PadLeft(2, '0');
                App.dsBranovanSys.Tables["EX_UTIL_HH"].Rows.Add(newRow);
            }
        }

        /// <summary>
        /// Reloads the customer row and then the system settings row. Each table is cleared, a new
        /// row is passed to the command helper, and the row is appended as Rows[0]. Its columns are
        /// then copied into static App fields. A parse or cast failure on any column is not caught
        /// here and propagates to the caller, as do the two explicit exceptions.
        /// </summary>
        internal void mSystem_DB_User_Check_Udate()
        {

            // Clearing first makes Rows[0] the row loaded by this call rather than one left over
            // from an earlier call.
            App.dsBranovanSys.Tables["CUSTOMER_MEMBER"].Clear();

            DataRow drowSelect = App.dsBranovanSys.Tables["CUSTOMER_MEMBER"].NewRow();
            // The helper receives the row while it is still detached. Whatever it writes into the
            // row is in place when the row is added to the table on the next line.
            App.dbCmdHelper.mCustomer_Master_Select(drowSelect);
            App.dsBranovanSys.Tables["CUSTOMER_MEMBER"].Rows.Add(drowSelect);

            if (App.dsBranovanSys.Tables["CUSTOMER_MEMBER"].Rows.Count == 0)
            {
                throw new Exception("[ERROR_X1] 초기화 데이터를 불러올수 없습니다. 프로그램을 중지합니다. ER003");
            }

            // Every customer field below is copied only when C_IS_REGSTED holds non-blank text. If
            // it is null, DBNull or whitespace, IsMemberJoin, customerID, customerWebPwd,
            // customerChurch, customerCanUsed and IsMemberAutoLogin all keep their earlier values.
            if (App.dsBranovanSys.Tables["CUSTOMER_MEMBER"].Rows[0]["C_IS_REGSTED"] != null && App.dsBranovanSys.Tables["CUSTOMER_MEMBER"].Rows[0]["C_IS_REGSTED"] != DBNull.Value && !string.IsNullOrWhiteSpace(App.dsBranovanSys.Tables["CUSTOMER_MEMBER"].Rows[0]["C_IS_REGSTED"].ToString()))
            {
                if (App.dsBranovanSys.Tables["CUSTOMER_MEMBER"].Rows[0]["C_IS_REGSTED"] != null && App.dsBranovanSys.Tables["CUSTOMER_MEMBER"].Rows[0]["C_IS_REGSTED"] != DBNull.Value && !string.IsNullOrWhiteSpace(App.dsBranovanSys.Tables["CUSTOMER_MEMBER"].Rows[0]["C_IS_REGSTED"].ToString()))
                {
                    // bool.Parse accepts "True" or "False" in any letter case, with surrounding
                    // whitespace. Text such as "1" or "Y" throws FormatException, which leaves the
                    // method.
                    App.IsMemberJoin = bool.Parse(App.dsBranovanSys.Tables["CUSTOMER_MEMBER"].Rows[0]["C_IS_REGSTED"].ToString());
                }
                else
                {
                    App.IsMemberJoin = false;
                }

                // Null, DBNull and blank values become an empty string, so the App string fields
                // are never set to null here. The next two string fields follow the same rule.
                if (App.dsBranovanSys.Tables["CUSTOMER_MEMBER"].Rows[0]["C_EMAIL_ID"] != null && App.dsBranovanSys.Tables["CUSTOMER_MEMBER"].Rows[0]["C_EMAIL_ID"] != DBNull.Value && !string.IsNullOrWhiteSpace(App.dsBranovanSys.Tables["CUSTOMER_MEMBER"].Rows[0]["C_EMAIL_ID"].ToString()))
                {
                    App.customerID = App.dsBranovanSys.Tables["CUSTOMER_MEMBER"].Rows[0]["C_EMAIL_ID"].ToString();
                }
                else
                {
                    App.customerID = "";
                }

                if (App.dsBranovanSys.Tables["CUSTOMER_MEMBER"].Rows[0]["C_WEB_PASSWD"] != null && App.dsBranovanSys.Tables["CUSTOMER_MEMBER"].Rows[0]["C_WEB_PASSWD"] != DBNull.Value && !string.IsNullOrWhiteSpace(App.dsBranovanSys.Tables["CUSTOMER_MEMBER"].Rows[0]["C_WEB_PASSWD"].ToString()))
                {
                    App.customerWebPwd = App.dsBranovanSys.Tables["CUSTOMER_MEMBER"].Rows[0]["C_WEB_PASSWD"].ToString();
                }
                else
                {
                    App.customerWebPwd = "";
                }

                if (App.dsBranovanSys.Tables["CUSTOMER_MEMBER"].Rows[0]["C_NAME"] != null && App.dsBranovanSys.Tables["CUSTOMER_MEMBER"].Rows[0]["C_NAME"] != DBNull.Value && !string.IsNullOrWhiteSpace(App.dsBranovanSys.Tables["CUSTOMER_MEMBER"].Rows[0]["C_NAME"].ToString()))
                {
                    App.customerChurch = App.dsBranovanSys.Tables["CUSTOMER_MEMBER"].Rows[0]["C_NAME"].ToString();
                }
                else
                {
                    App.customerChurch = "";
                }

                // Follows the same parse rules as C_IS_REGSTED: a missing or blank value gives
                // false, and unparsable text throws.
                if (App.dsBranovanSys.Tables["CUSTOMER_MEMBER"].Rows[0]["C_CAN_USED"] != null && App.dsBranovanSys.Tables["CUSTOMER_MEMBER"].Rows[0]["C_CAN_USED"] != DBNull.Value && !string.IsNullOrWhiteSpace(App.dsBranovanSys.Tables["CUSTOMER_MEMBER"].Rows[0]["C_CAN_USED"].ToString()))
                {
                    App.customerCanUsed = bool.Parse(App.dsBranovanSys.Tables["CUSTOMER_MEMBER"].Rows[0]["C_CAN_USED"].ToString());
                }
                else
                {
                    App.customerCanUsed = false;
                }

                if (App.dsBranovanSys.Tables["CUSTOMER_MEMBER"].Rows[0]["C_ADDON_BOL1"] != null && App.dsBranovanSys.Tables["CUSTOMER_MEMBER"].Rows[0]["C_ADDON_BOL1"] != DBNull.Value && !string.IsNullOrWhiteSpace(App.dsBranovanSys.Tables["CUSTOMER_MEMBER"].Rows[0]["C_ADDON_BOL1"].ToString()))
                {
                    // C_ADDON_BOL1 feeds IsMemberAutoLogin with the same rules: blank means false,
                    // and text other than True or False throws.
                    App.IsMemberAutoLogin = bool.Parse(App.dsBranovanSys.Tables["CUSTOMER_MEMBER"].Rows[0]["C_ADDON_BOL1"].ToString());
                }
                else
                {
                    App.IsMemberAutoLogin = false;
                }
            }

            // The system settings table goes through the same clear, fill and append sequence as
            // the customer table. Its columns are then read through drowSelect, which is the same
            // row object now stored as Rows[0].
            App.dsBranovanSys.Tables["CUSTOMER_MEMBER_SYSTEM"].Clear();

            drowSelect = App.dsBranovanSys.Tables["CUSTOMER_MEMBER_SYSTEM"].NewRow();
            App.dbCmdHelper.mSystem_Master_Select(drowSelect, 10);
            App.dsBranovanSys.Tables["CUSTOMER_MEMBER_SYSTEM"].Rows.Add(drowSelect);

            if (App.dsBranovanSys.Tables["CUSTOMER_MEMBER_SYSTEM"].Rows.Count == 0)
            {
                throw new Exception("[ERROR_X1] 초기화 데이터를 불러올수 없습니다. 프로그램을 중지합니다. ER004");
            }

            // A missing, DBNull or blank value turns automatic backup off.
            if (drowSelect["CSS_AUTO_BACKUP"] == null || drowSelect["CSS_AUTO_BACKUP"] == DBNull.Value || string.IsNullOrWhiteSpace(drowSelect["CSS_AUTO_BACKUP"].ToString()))
            {
                App.ThisBackupAutoIs = false;
            }
            else
            {
                // This is an unboxing cast, so the column must hold a boxed bool. A stored string
                // such as "True" throws InvalidCastException here, unlike the bool.Parse path used
                // for the customer fields.
                if ((bool)drowSelect["CSS_AUTO_BACKUP"])
                {
                    App.ThisBackupAutoIs = true;
                }
                else
                {
                    App.ThisBackupAutoIs = false;
                }
            }

            // A blank backup address is stored as an empty string instead of null.
            if (drowSelect["CSS_AUTO_BACKUP_URL"] == null || drowSelect["CSS_AUTO_BACKUP_URL"] == DBNull.Value || string.IsNullOrWhiteSpace(drowSelect["CSS_AUTO_BACKUP_URL"].ToString()))
            {
                App.ThisBackupUrls = "";
            }
            else
            {
                App.ThisBackupUrls = drowSelect["CSS_AUTO_BACKUP_URL"].ToString();
            }

            // Follows the same rules as CSS_AUTO_BACKUP: missing or blank gives false, and a
            // non-bool stored value fails the cast.
            if (drowSelect["CSS_BACKUP_FLAG"] == null || drowSelect["CSS_BACKUP_FLAG"] == DBNull.Value || string.IsNullOrWhiteSpace(drowSelect["CSS_BACKUP_FLAG"].ToString()))
            {
                App.ThisBackupFlag = false;
            }
            else
            {
                if ((bool)drowSelect["CSS_BACKUP_FLAG"])
                {
                    App.ThisBackupFlag = true;
                }
                else
                {
                    App.ThisBackupFlag = false;
                }
            }
        }

        #endregion;

        #region Ribbin Event

        /// <summary>
        /// Maps the newly selected ribbon page to a dock layout and always asks for the home-grid
        /// check by passing true.
        /// </summary>
        void mainRibbon_SelectedPageChanged(object sender, RibbonPropertyChangedEventArgs e)
        {
            // OldValue is null when no page was selected before, such as the first selection. In
            // that case the layout is left as it is.
            if (e.OldValue == null)
            {
                return;
            }

            if (e.NewValue == null)
            {
                return;
            }

            // The cast expects the new value to be a RibbonPage, and only its Name decides the
            // layout.
            switch (((RibbonPage)e.NewValue).Name)
            {
                case "ribbonPageChristian":
                    fShowLayoutManager(OpenLayoutManager.OpenChristian, true);
                    break;
                case "ribbonPageSetup":
                    fShowLayoutManager(OpenLayoutManager.OpenSetup, true);
                    break;
                // Any page other than the two named ones opens the Home layout, which
                // fShowLayoutManager treats like the Christian layout when choosing containers.
                default:
                    fShowLayoutManager(OpenLayoutManager.OpenHome, true);
                    break;
            }
        }

        #endregion;

        #region Button.Menu Click Event

        /// <summary>
        /// Shared click handler for the ribbon and bar items. It switches on the clicked item's
        /// Name, so renaming an item in markup silently breaks its case. Names that match no case
        /// do nothing.
        /// </summary>
        private void btnMoveSubContent(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            switch (((FrameworkContentElement)e.Item).Name)
            {
                case "btnMainHome":
                case "btnSubBar_Home_Dashboard":
                    fShowLayoutContent(OpenLayoutContent.OpenMainHome);
                    break;
                case "btnAbout":
                    // Picks the info dialog setup by product version. Versions not listed here,
                    // such as CMS1NTA and CMS1NTG, show no dialog at all.
                    switch (App.ThisVersion)
                    {
                        case SystemVersion.Lite:
                        case SystemVersion.LiteOne:
                        case SystemVersion.LiteOneM:
                            {
                                // Each init call runs before ShowDialog, so the dialog is set up
                                // for its version before it appears. The dialog is modal and
                                // blocks this handler until it closes.
                                PopBranovanInfo wla = new PopBranovanInfo();
                                wla._init_LocalVersion();
                                wla.ShowDialog();
                            }
                            break;
                        case SystemVersion.LiteFree:
                            {
                                PopBranovanInfo ll = new PopBranovanInfo();
                                ll._init_LocalFreeVersion();
                                ll.ShowDialog();
                            }
                            break;
                        case SystemVersion.Net_Lite:
                        case SystemVersion.Net_Lite_Admin:
                            {
                                PopBranovanInfo n = new PopBranovanInfo();
                                n._init_NewWorkVersion();
                                n.ShowDialog();
                            }
                            break;
                    }
                    break;
                case "btnSubChristianManage":
                    fShowLayoutContent(OpenLayoutContent.OpenChristianManage);
                    break;
                case "btnSubChristianSetup":
                    fShowLayoutContent(OpenLayoutContent.OpenChristianSetup);
                    break;
                case "btnSubAdminManageLocalWorship":
                    fShowLayoutContent(OpenLayoutContent.OpenAdminLocalWorship);
                    break;
                case "btnSubAdminManageAttendance":
                    fShowLayoutContent(OpenLayoutContent.OpenAdminAttendance);
                    break;
                case "btnSubSetupChristian":
                    fShowLayoutContent(OpenLayoutContent.OpenSetupChristian);
                    break;
                case "btnSubFinanceOfferingManage":
                    fShowLayoutContent(OpenLayoutContent.OpenFinanceOfferingManage);
                    break;
                case "btnSubFinanceImportManage":
                    fShowLayoutContent(OpenLayoutContent.OpenFinanceImportManage);
                    break;
                case "btnSubFinanceExpendManage":
                    fShowLayoutContent(OpenLayoutContent.OpenFinanceExpendManage);
                    break;
                case "btnSubFinanceSetup":
                    fShowLayoutContent(OpenLayoutContent.OpenFinanceSetup);
                    break;
                case "btnSubBar_OfferingStatistic":
                    fShowLayoutContent(OpenLayoutContent.OpenOfferingStatistic);
                    break;
                case "btnSubBar_IncomStatistic":
                    fShowLayoutContent(OpenLayoutContent.OpenIncomStatistic);
                    break;
                case "btnSubBar_PaymentStatistic":
                    fShowLayoutContent(OpenLayoutContent.OpenPaymentStatistic);
                    break;
                case "btnSubBar_OfferingChristianList":
                    fShowLayoutContent(OpenLayoutContent.OpenFinanceChristianList);
                    break;
                case "btnSubSetupFinance":
                    fShowLayoutContent(OpenLayoutContent.OpenSetupFinance);
                    break;
                case "btnSubFinanceReport":
                    fShowLayoutContent(OpenLayoutContent.OpenFinanceReport);
                    break;
                case "btnSubFinanceStatistic":
                    fShowLayoutContent(OpenLayoutContent.OpenFinanceStatistic);
                    break;
                case "btnSubChristianStatistic":
                    fShowLayoutContent(OpenLayoutContent.OpenChristianStatistic);
                    break;
                case "btnSubBar_Pastor_localTot":
                    fShowLayoutContent(OpenLayoutContent.OpenLocalWorshipStatistic);
                    break;
                case "btnSubBudgetManage":
                    fShowLayoutContent(OpenLayoutContent.OpenBudgetManage);
                    break;
                case "btnSubSmsSender":
                    fShowLayoutContent(OpenLayoutContent.OpenSmsSender);
                    break;
                case "btnSubSmsCharge":
                    // Shows only a warning message box. No layout content is opened or closed.
                    MessageBox.Show("해당 서비스는 제공되지 않습니다.", "", MessageBoxButton.OK, MessageBoxImage.Warning);
                    break;
                case "btnSubSmsSendHistory":
                    fShowLayoutContent(OpenLayoutContent.OpenSmsHistory);
                    break;
                case "btnSubBar_CsHome":
                    fShowLayoutContent(OpenLayoutContent.OpenCsHmoe);
                    break;
                case "btnSubBar_Exit":

                    // The empty list is passed to whichever exit dialog opens. After the dialog
                    // closes, only element 0 is read, as a bool.
                    ArrayList mResultArray = new ArrayList();

                    // Three exit dialogs are chosen by version. The default covers every version
                    // except Net_Lite, Net_Lite_Admin, CMS1NTA and CMS1NTG.
                    switch (App.ThisVersion)
                    {
                        case SystemVersion.Net_Lite:
                        case SystemVersion.Net_Lite_Admin:
                            {
                                ChurchManager.ViewWindow.WinNetwork.PopBranovanExit mWin = new ChurchManager.ViewWindow.WinNetwork.PopBranovanExit(mResultArray);
                                mWin.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                                // The main window stays disabled while the modal dialog is open.
                                // The finally block enables it again even if ShowDialog throws.
                                this.IsEnabled = false;

                                try
                                {
                                    mWin.ShowDialog();
                                }
                                finally
                                {
                                    this.IsEnabled = true;
                                }
                            }
                            break;
                        case SystemVersion.CMS1NTA:
                        case SystemVersion.CMS1NTG:
                            {
                                ChurchManager.ViewWindow.WinNetwork._301_WinAppExit mWin = new ChurchManager.ViewWindow.WinNetwork._301_WinAppExit(mResultArray);
                                mWin.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                                this.IsEnabled = false;

                                try
                                {
                                    mWin.ShowDialog();
                                }
                                finally
                                {
                                    this.IsEnabled = true;
                                }
                            }
                            break;
                        default:
                            {
                                PopBranovanExit mWin = new PopBranovanExit(mResultArray);
                                mWin.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                                this.IsEnabled = false;

                                try
                                {
                                    mWin.ShowDialog();
                                }
                                finally
                                {
                                    this.IsEnabled = true;
                                }
                            }
                            break;
                    }

                    // An empty list means no exit decision was recorded, and the application keeps
                    // running. [true] leads to shutdown and [false] does nothing. Element 0 must
                    // be a boxed bool, or the cast throws InvalidCastException.
                    if (mResultArray.Count > 0)
                    {
                        if ((bool)mResultArray[0])
                        {
                            // The end flag is set before Shutdown is called, so it is already true
                            // while shutdown runs.
                            App.ThisDeEnd = true;

                            // Application.Current is checked for null before Shutdown is called on
                            // it.
                            if (Application.Current != null)
                            {
                                Application.Current.Shutdown();
                            }
                        }
                    }
                    break;
                case "btnSubSetupManager":
                    fShowLayoutContent(OpenLayoutContent.OpenSetupManager);
                    break;
                case "btnSubSetup":
                    fShowLayoutContent(OpenLayoutContent.OpenSetup);
                    break;
                // Behaves the same as the btnAbout case, including showing nothing for versions
                // that are not listed.
                case "btnSubBar_Info":
                    switch (App.ThisVersion)
                    {
                        case SystemVersion.Lite:
                        case SystemVersion.LiteOne:
                        case SystemVersion.LiteOneM:
                            {
                                PopBranovanInfo wla = new PopBranovanInfo();
                                wla._init_LocalVersion();
                                wla.ShowDialog();
                            }
                            break;
                        case SystemVersion.LiteFree:
                            {
                                PopBranovanInfo ll = new PopBranovanInfo();
                                ll._init_LocalFreeVersion();
                                ll.ShowDialog();
                            }
                            break;
                        case SystemVersion.Net_Lite:
                        case SystemVersion.Net_Lite_Admin:
                            {
                                PopBranovanInfo n = new PopBranovanInfo();
                                n._init_NewWorkVersion();
                                n.ShowDialog();
                            }
                            break;
                    }
                    break;
                case "btnSubSetupUserManager":
                    fShowLayoutContent(OpenLayoutContent.OpenSystemUserManager);
                    break;
                case "btnSubSetupConnect":
                    fShowLayoutContent(OpenLayoutContent.OpenSystemConnectSetup);
                    break;
                // Process.Start with a web address hands it to the shell to open in the default
                // handler. Both shop buttons and the home page button open the same address.
                case "btnSubBuyToShop":
                case "btnSubBuyToShopS":
                    System.Diagnostics.Process.Start("https://www.elsafen.example");
                    break;
                case "btnSubBar_HomePage":
                    System.Diagnostics.Process.Start("https://www.elsafen.example");
                    break;
                // This name is matched but has no action, so clicking it does nothing.
                case "btnSubBar_Remote":
                    break;
                case "btnSubBar_Help":
                    System.Diagnostics.Process.Start("https://www.elsafen.example/bbs/board.php?bo_table=cms01");
                    break;
                case "btnSubBar_Shop":
                    System.Diagnostics.Process.Start("https://www.ixvetia.example/");
                    break;
            }
        }

        #endregion;

        #region User Method

        #region Main Function

        /// <summary>
        /// Shorthand for the full overload with argIsZeroPageOpen false, so the home grid
        /// visibility is left alone.
        /// </summary>
        void fShowLayoutManager(OpenLayoutManager arg)
        {
            fShowLayoutManager(arg, false);
        }

        /// <summary>
        /// Sets dock container visibility with two independent switches. Home and Christian show
        /// DockContainerChristian, and Setup shows DockContainerSetup. The container that does not
        /// match is collapsed. For example, OpenSetup collapses the Christian container and shows
        /// the Setup one. Any exception is shown to the user in a message box and not rethrown.
        /// </summary>
        void fShowLayoutManager(OpenLayoutManager arg, bool argIsZeroPageOpen)
        {
            try
            {
                // Home and Christian both use the Christian container. Every other value collapses
                // it, but only when it is currently Visible, so a Hidden state is kept.
                switch (arg)
                {
                    case OpenLayoutManager.OpenHome:
                    case OpenLayoutManager.OpenChristian:
                        {
                            this.DockContainerChristian.Visibility = Visibility.Visible;
                            break;
                        }
                    default:
                        {
                            if (this.DockContainerChristian.Visibility == Visibility.Visible)
                            {
                                this.DockContainerChristian.Visibility = Visibility.Collapsed;
                            }
                            break;
                        }
                }

                // Only OpenSetup shows the Setup container. Every other value, including Home,
                // collapses it if it is currently Visible.
                switch (arg)
                {
                    case OpenLayoutManager.OpenSetup:
                        {
                            this.DockContainerSetup.Visibility = Visibility.Visible;
                            break;
                        }
                    default:
                        {
                            if (this.DockContainerSetup.Visibility == Visibility.Visible)
                            {
                                this.DockContainerSetup.Visibility = Visibility.Collapsed;
                            }
                            break;
                        }
                }

                // With the flag set, Grid_MainHome is shown when the matching document host has no
                // items and hidden otherwise. OpenHome is not handled in this switch, so it leaves
                // the grid unchanged.
                if (argIsZeroPageOpen)
                {
                    switch (arg)
                    {
                        case OpenLayoutManager.OpenChristian:
                            // A count below 1 means no documents are open in the Christian host,
                            // so the home grid fills the empty area.
                            if (this.documentHostChristian.Items.Count < 1)
                            {
                                Grid_MainHome.Visibility = Visibility.Visible;
                            }
                            else
                            {
                                Grid_MainHome.Visibility = Visibility.Collapsed;
                            }
                            break;
                        case OpenLayoutManager.OpenSetup:
                            {
                                if (this.documentHostSetup.Items.Count < 1)
                                {
                                    Grid_MainHome.Visibility = Visibility.Visible;
                                }
                                else
                                {
                                    Grid_MainHome.Visibility = Visibility.Collapsed;
                                }
                            }
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Closes the document panel tied to one content value. Each value maps to a fixed panel
        /// name, "panel0001" through "panel0023", and to the dock container that holds it.
        /// </summary>
        protected internal void fCloseLayoutContent(OpenLayoutContent arg)
        {
            // The panel name stays empty for any value that is not listed in the switch, and that
            // makes the method return before searching.
            string strPaneSearch = "";
            BaseLayoutItem[] cItems = null;
            // Panels are searched in the Christian container unless a case below switches to the
            // Setup container.
            DockLayoutManager dockContainer = this.DockContainerChristian;

            switch (arg)
            {
                case OpenLayoutContent.OpenChristianManage:
                    strPaneSearch = "panel0001";
                    cItems = this.DockContainerChristian.GetItems();
                    break;
                case OpenLayoutContent.OpenAdminLocalWorship:
                    strPaneSearch = "panel0002";
                    cItems = this.DockContainerChristian.GetItems();
                    break;
                case OpenLayoutContent.OpenAdminAttendance:
                    strPaneSearch = "panel0003";
                    cItems = this.DockContainerChristian.GetItems();
                    break;
                case OpenLayoutContent.OpenFinanceOfferingManage:
                    strPaneSearch = "panel0004";
                    cItems = this.DockContainerChristian.GetItems();
                    break;
                case OpenLayoutContent.OpenFinanceImportManage:
                    strPaneSearch = "panel0005";
                    cItems = this.DockContainerChristian.GetItems();
                    break;
                case OpenLayoutContent.OpenFinanceExpendManage:
                    strPaneSearch = "panel0006";
                    cItems = this.DockContainerChristian.GetItems();
                    break;
                case OpenLayoutContent.OpenFinanceReport:
                    strPaneSearch = "panel0007";
                    cItems = this.DockContainerChristian.GetItems();
                    break;
                case OpenLayoutContent.OpenFinanceStatistic:
                    strPaneSearch = "panel0008";
                    cItems = this.DockContainerChristian.GetItems();
                    break;
                case OpenLayoutContent.OpenChristianStatistic:
                    strPaneSearch = "panel0009";
                    cItems = this.DockContainerChristian.GetItems();
                    break;
                case OpenLayoutContent.OpenOfferingStatistic:
                    strPaneSearch = "panel0010";
                    cItems = this.DockContainerChristian.GetItems();
                    break;
                case OpenLayoutContent.OpenIncomStatistic:
                    strPaneSearch = "panel0011";
                    cItems = this.DockContainerChristian.GetItems();
                    break;
                case OpenLayoutContent.OpenPaymentStatistic:
                    strPaneSearch = "panel0012";
                    cItems = this.DockContainerChristian.GetItems();
                    break;
                case OpenLayoutContent.OpenFinanceChristianList:
                    strPaneSearch = "panel0013";
                    cItems = this.DockContainerChristian.GetItems();
                    break;
                case OpenLayoutContent.OpenSmsSender:
                    strPaneSearch = "panel0014";
                    cItems = this.DockContainerChristian.GetItems();
                    break;
                case OpenLayoutContent.OpenSmsHistory:
                    strPaneSearch = "panel0015";
                    cItems = this.DockContainerChristian.GetItems();
                    break;
                case OpenLayoutContent.OpenBudgetManage:
                    strPaneSearch = "panel0016";
                    cItems = this.DockContainerChristian.GetItems();
                    break;
                case OpenLayoutContent.OpenSetupChristian:
                    strPaneSearch = "panel0017";
                    cItems = this.DockContainerChristian.GetItems();
                    break;
                case OpenLayoutContent.OpenSetupFinance:
                    strPaneSearch = "panel0018";
                    cItems = this.DockContainerChristian.GetItems();
                    break;
                // OpenSetup, OpenSetupManager and OpenMainHome are the three values whose panels
                // are looked up in the Setup container. The panel numbers are not in enum order:
                // OpenSetupManager uses panel0023 and OpenMainHome uses panel0021.
                case OpenLayoutContent.OpenSetup:
                    strPaneSearch = "panel0019";
                    dockContainer = this.DockContainerSetup;
                    cItems = this.DockContainerSetup.GetItems();
                    break;
                case OpenLayoutContent.OpenSetupManager:
                    strPaneSearch = "panel0023";
                    dockContainer = this.DockContainerSetup;
                    cItems = this.DockContainerSetup.GetItems();
                    break;
                case OpenLayoutContent.OpenSystemUserManager:
                    strPaneSearch = "panel0020";
                    cItems = this.DockContainerChristian.GetItems();
                    break;
                case OpenLayoutContent.OpenMainHome:
                    strPaneSearch = "panel0021";
                    dockContainer = this.DockContainerSetup;
                    cItems = this.DockContainerSetup.GetItems();
                    break;
                case OpenLayoutContent.OpenCsHmoe:
                    strPaneSearch = "panel0022";
                    cItems = this.DockContainerChristian.GetItems();
                    break;
            }

            // Values without a case end here with nothing closed. Examples are OpenChristianSetup,
            // OpenFinanceSetup, OpenLocalWorshipStatistic and OpenSystemConnectSetup, which the
            // click handler can open but which are not listed here.
            if (string.IsNullOrWhiteSpace(strPaneSearch.Trim()))
            {
                return;
            }

            // Every item returned by GetItems is checked. If several open panels share the
            // searched name, all of them are closed in one call.
            if (cItems != null || cItems.Length > 0)
            {
                for (int qq = 0; qq < cItems.Length; qq++)
                {
                    // This is an exact type comparison, so items of a class derived from
                    // DocumentPanel are skipped.
                    if (cItems[qq].GetType() == typeof(DocumentPanel))
                    {
                        // Panels that are already closed are skipped, so a second call for the
                        // same value makes no close request.
                        if ((((BaseLayoutItem)cItems[qq]).Name == strPaneSearch) && (!((BaseLayoutItem)cItems[qq]).IsClosed))
                        {
                            // The close request goes through the DockController of the container
                            // whose items were searched.
                            dockContainer.DockController.Close(cItems[qq]);
                        }
                    }
                }
            }
        }
        #endregion;

        #endregion;        
    }
}
