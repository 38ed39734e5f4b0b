/*
 * Hosts the messaging section. It loads the linked user from the local database, queries the
 * remote account for balance, unit costs and sender numbers, saves the user back, and enables
 * navigation items according to whether the user is registered. Navigation selections become panel
 * ids such as "m1" or "set2", and f_move_documentPanel shows the matching panel, loading its page
 * only the first time. The page registers itself in the App class collection when constructed and
 * removes itself on unload. Page_Initialized must run before msg_popBill or msg_LinkUser is used,
 * and the refresh button repeats it.
 */
namespace ChurchManager.ViewWindow.Message
{
    using System;
    using System.Data;
    using System.Diagnostics;
    using System.Threading;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Threading;

    public partial class PageMessage_Main : Page
    {
        /// <summary>
        /// Loaded from the local database in f_fill_Get_LDB_LinkUser_Info and written back in
        /// f_fill_Set_LDB_LinkUser_Info; its Is_Registed flag decides which navigation items are
        /// enabled.
        /// </summary>
        internal ChurchManager.Message.Message_Popbill_LinkUser msg_LinkUser;
        /// <summary>
        /// Rebuilt from msg_LinkUser on each Page_Initialized; fUserInitData and the charge button
        /// call into it.
        /// </summary>
        internal ChurchManager.Message.Message_Popbill msg_popBill;
        /// <summary>
        /// Sender-number table, created from the template on first use and then cleared or replaced
        /// by fUserInitData.
        /// </summary>
        internal DataTable msg_sendNum_DT;

        /// <summary>Page_Main 생성자 ...</summary>
        public PageMessage_Main()
        {
            this.InitializeComponent();
            App._Contents_Set_ClassCollection(base.GetType().Name, this);
            this.Page_Initialized();
            // Selects the first sending item after initialization so the page opens on m1.
            this.f_select_NavBarItem_select("m1");
            SystemVersion thisVersion = App.ThisVersion;
            // Initialization still runs for None and LiteFree, but afterwards the whole root
            // element is disabled; answering Yes only opens the sign-up page in the default
            // browser.
            if ((thisVersion == SystemVersion.None) || (thisVersion == SystemVersion.LiteFree))
            {
                if (MessageBoxResult.Yes == MessageBox.Show("유료버전만 이용하실수 있습니다.\n이용 신청 하시겠습니까?", "", MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No))
                {
                    Process.Start("https://vendor.example");
                }
                this.PageRootUI.IsEnabled = false;
            }
        }

        /// <summary> Page_Main Initialized 초기화 </summary>
        internal void Page_Initialized()
        {
            base.IsEnabled = false;
            // A synchronous Invoke of an empty delegate at Normal priority returns only once the
            // dispatcher reaches it, giving already queued work a chance to run after the page is
            // disabled.
            this.Dispatcher.Invoke(new ThreadStart(delegate ()
            {
            }), DispatcherPriority.Normal, new object[0]);
            try
            {
                // Order matters: msg_popBill is built from the loaded user before fUserInitData
                // queries it, and the user is saved only after those queries. An exception at any
                // step skips the rest, including the enable states below.
                this.f_fill_Get_LDB_LinkUser_Info();
                this.fUserInitControl();
                this.fUserInitData();
                this.f_fill_Set_LDB_LinkUser_Info();
                // Unregistered users can still select m1, m2 and set2, but group C2, items s1, p1,
                // p2 and set1, the charge button and both sending panels are disabled.
                if (!this.msg_LinkUser.Is_Registed)
                {
                    this.navBarGroup_C1.IsEnabled = true;
                    this.navBarGroup_C2.IsEnabled = false;
                    this.navBarGroup_C3.IsEnabled = true;
                    this.NavBarItem_m1.IsEnabled = true;
                    this.NavBarItem_m2.IsEnabled = true;
                    this.NavBarItem_s1.IsEnabled = false;
                    this.NavBarItem_p1.IsEnabled = false;
                    this.NavBarItem_p2.IsEnabled = false;
                    this.NavBarItem_set2.IsEnabled = true;
                    this.NavBarItem_set1.IsEnabled = false;
                    this.button_Default_Charge.IsEnabled = false;
                    this.docPanel_msg_m1.IsEnabled = false;
                    this.docPanel_msg_m2.IsEnabled = false;
                }
                else
                {
                    this.navBarGroup_C1.IsEnabled = true;
                    this.navBarGroup_C2.IsEnabled = true;
                    this.navBarGroup_C3.IsEnabled = true;
                    this.NavBarItem_m1.IsEnabled = true;
                    this.NavBarItem_m2.IsEnabled = true;
                    this.NavBarItem_s1.IsEnabled = true;
                    this.NavBarItem_p1.IsEnabled = true;
                    this.NavBarItem_p2.IsEnabled = true;
                    this.NavBarItem_set2.IsEnabled = true;
                    this.NavBarItem_set1.IsEnabled = true;
                    this.button_Default_Charge.IsEnabled = true;
                    this.docPanel_msg_m1.IsEnabled = true;
                    this.docPanel_msg_m2.IsEnabled = true;
                }
            }
            catch (Exception exception)
            {
                MessageBox.Show("초기화중 에러가 발생하였습니다.\n인터넷을 확인하여 주세요.\n\n" + exception.Message, "[ERROR]", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
            finally
            {
                // Runs even after an error, so a failed initialization does not leave the page
                // disabled.
                base.IsEnabled = true;
                this.Dispatcher.Invoke(new ThreadStart(delegate ()
                {
                }), DispatcherPriority.Normal, new object[0]);
            }
        }

        internal void f_fill_Get_LDB_LinkUser_Info()
        {
            // The returned user also seeds a new msg_popBill each time, replacing the previous
            // instance.
            this.msg_LinkUser = App.dbCmdHelper.auth_LinkUser_Certi_Select();
            this.msg_popBill = new ChurchManager.Message.Message_Popbill(this.msg_LinkUser);
        }

        internal void f_fill_Set_LDB_LinkUser_Info()
        {
            App.dbCmdHelper.auth_LinkUser_Certi_Update(this.msg_LinkUser);
        }

        private void Page_Unloaded(object sender, RoutedEventArgs e)
        {
            // Clears the registration made in the constructor so the collection stops returning
            // this unloaded page.
            App._Contents_Set_ClassCollection(base.GetType().Name, null);
        }

        internal void fUserInitControl()
        {
        }

        private void fUserInitData()
        {
            // The first call builds the table from the template; later calls, such as a refresh,
            // clear the existing one.
            if (this.msg_sendNum_DT == null)
            {
                this.msg_sendNum_DT = App.dbCmdHelper.message_list_DataTable_Template();
            }
            else
            {
                this.msg_sendNum_DT.Clear();
            }
            // The texts are blanked first, so if the remote calls fail they stay empty instead of
            // showing stale values.
            this.textBlock_p_point.Text = "";
            this.textBlock_popBill_id.Text = "";
            if (this.msg_LinkUser.Is_Registed)
            {
                try
                {
                    this.msg_popBill.Set_User_GetBalance();
                    this.msg_popBill.Set_User_GetUnitCost();
                    this.msg_sendNum_DT.Clear();
                    // The table is replaced by the service's list rather than filled, so the
                    // template instance is discarded here.
                    this.msg_sendNum_DT = this.msg_popBill.GetSenderNumberList_DataTable();
                    // Formatted with thousands separators and no decimals, for example 12345.6
                    // becomes "12,346".
                    this.textBlock_p_point.Text = this.msg_popBill.u_info.p_point.ToString("#,##0");
                    this.textBlock_popBill_id.Text = this.msg_popBill.u_info.ID;
                }
                catch (Exception exception)
                {
                    MessageBox.Show("보유 포인트를 확인할수 없습니다. 페이지를 다시 열어주세요.\n\n" + exception.Message, "[에러]", MessageBoxButton.OK, MessageBoxImage.Hand);
                }
            }
            else
            {
                // Unregistered users see a zero balance and a placeholder ID without the service
                // being contacted.
                this.textBlock_p_point.Text = "0";
                this.textBlock_popBill_id.Text = "_________";
            }
        }

        private void button_Default_Close_Click(object sender, RoutedEventArgs e)
        {
            this.f_close_Main_Message();
        }

        private void button_Default_Reflash_Click(object sender, RoutedEventArgs e)
        {
            // Refresh reruns the full load, including the remote queries and the local save.
            this.Page_Initialized();
        }

        /// <summary>
        /// Finds the main window through the App class collection and asks it to close the
        /// OpenSmsSender layout content.
        /// </summary>
        internal void f_close_Main_Message()
        {
            ((MainFrameWindow)App._Contents_Get_ClassCollection("MainFrameWindow")).fCloseLayoutContent(OpenLayoutContent.OpenSmsSender);
        }

        private void NavBarItem_Select(object sender, EventArgs e)
        {
            // The item's CommandParameter carries the panel id, for example "s1", which is passed
            // on unchanged.
            string str_commander = ((DevExpress.Xpf.NavBar.NavBarItem)sender).CommandParameter.ToString();
            // Switches panels through the dispatcher at Normal priority rather than inline.
            this.Dispatcher.Invoke(new ThreadStart(delegate ()
            {
                this.f_move_documentPanel(str_commander);
            }), DispatcherPriority.Normal, new object[0]);
        }

        internal void f_select_NavBarItem_select(string arg_panel_id)
        {
            // Unknown ids leave the current selection as it is.
            switch (arg_panel_id)
            {
                case "p1":
                    this.navBar_msg.SelectedItem = this.NavBarItem_p1;
                    return;

                case "p2":
                    this.navBar_msg.SelectedItem = this.NavBarItem_p2;
                    return;

                case "s1":
                    this.navBar_msg.SelectedItem = this.NavBarItem_s1;
                    return;

                case "m1":
                    this.navBar_msg.SelectedItem = this.NavBarItem_m1;
                    return;

                case "m2":
                    this.navBar_msg.SelectedItem = this.NavBarItem_m2;
                    return;

                case "set1":
                    this.navBar_msg.SelectedItem = this.NavBarItem_set1;
                    return;

                case "set2":
                    this.navBar_msg.SelectedItem = this.NavBarItem_set2;
                    return;
            }
        }

        internal void f_move_documentPanel(string arg_panel_id)
        {
            try
            {
                // All seven panels are hidden first so only the chosen one ends up visible; an
                // unknown id leaves all of them hidden.
                this.docPanel_msg_m1.Visibility = Visibility.Hidden;
                this.docPanel_msg_m2.Visibility = Visibility.Hidden;
                this.docPanel_msg_s1.Visibility = Visibility.Hidden;
                this.docPanel_msg_p1.Visibility = Visibility.Hidden;
                this.docPanel_msg_p2.Visibility = Visibility.Hidden;
                this.docPanel_msg_set1.Visibility = Visibility.Hidden;
                this.docPanel_msg_set2.Visibility = Visibility.Hidden;
                switch (arg_panel_id)
                {
                    case "m1":
                        this.docPanel_msg_m1.Visibility = Visibility.Visible;
                        // Each page is assigned only while Content is null, so revisiting a panel
                        // keeps the existing content instead of reloading it.
                        if (this.docPanel_msg_m1.Content == null)
                        {
                            this.docPanel_msg_m1.Content = new Uri("ViewWindow\\Message\\PageMessage_Sender.xaml", UriKind.Relative);
                        }
                        break;
                    case "m2":
                        this.docPanel_msg_m2.Visibility = Visibility.Visible;
                        if (this.docPanel_msg_m2.Content == null)
                        {
                            this.docPanel_msg_m2.Content = new Uri("ViewWindow\\Message\\PageMessage_Sender_Reserve.xaml", UriKind.Relative);
                        }
                        break;
                    case "s1":
                        this.docPanel_msg_s1.Visibility = Visibility.Visible;
                        if (this.docPanel_msg_s1.Content == null)
                        {
                            this.docPanel_msg_s1.Content = new Uri("ViewWindow\\Message\\PageMessage_Web_Sending_History.xaml", UriKind.Relative);
                        }
                        break;
                    case "p1":
                        this.docPanel_msg_p1.Visibility = Visibility.Visible;
                        if (this.docPanel_msg_p1.Content == null)
                        {
                            this.docPanel_msg_p1.Content = new Uri("ViewWindow\\Message\\PageMessage_Web_PaymentHistory.xaml", UriKind.Relative);
                        }
                        break;
                    case "p2":
                        this.docPanel_msg_p2.Visibility = Visibility.Visible;
                        if (this.docPanel_msg_p2.Content == null)
                        {
                            this.docPanel_msg_p2.Content = new Uri("ViewWindow\\Message\\PageMessage_Web_PointHistory.xaml", UriKind.Relative);
                        }
                        break;
                    case "set1":
                        this.docPanel_msg_set1.Visibility = Visibility.Visible;
                        if (this.docPanel_msg_set1.Content == null)
                        {
                            this.docPanel_msg_set1.Content = new Uri("ViewWindow\\Message\\PageMessage_Web_CallerID_Number.xaml", UriKind.Relative);
                        }
                        break;
                    case "set2":
                        this.docPanel_msg_set2.Visibility = Visibility.Visible;
                        if (this.docPanel_msg_set2.Content == null)
                        {
                            this.docPanel_msg_set2.Content = new Uri("ViewWindow\\Message\\PageMessage_RegisterSetup.xaml", UriKind.Relative);
                        }
                        break;
                }
            }
            finally
            {
                // Re-enables the page whatever the switch did, including after an exception.
                this.IsEnabled = true;
            }
        }

        private void button_Default_Charge_Click(object sender, RoutedEventArgs e)
        {
            // Opens the URL returned by GetChargeURL with the system's default handler.
            string cHARGE_URL = this.msg_popBill.GetChargeURL();
            Process.Start(cHARGE_URL);
        }
    }
}
