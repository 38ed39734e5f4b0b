/*
 * Lets the user choose whether the database is on this machine or on a remote server, and saves
 * that choice and the address through the code-table helper. The setting is applied only after it
 * passes a check and a live connection test. On success it rebuilds the App's connection helpers,
 * rewrites the customer master row, and terminates the app with the restart flag set. The edit
 * mode decides whether Cancel or a full-shutdown Exit is offered, and the last connection error
 * code decides which panels are shown.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using FirebirdSql.Data.FirebirdClient;
using System.Data;

namespace ChurchManager.ViewWindow {
    /// <summary>
    /// PopSystemConnectSetup.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class PopSystemConnectSetup : Window {
        private DbCmdHelper_CodeUtil dbHelperCode;
        /// <summary>
        /// Holds the stored connection settings. Its strDbSourceIP refills the address box whenever
        /// Client is checked, and it changes only after a successful test.
        /// </summary>
        private SystemDbConnectorInfomation dbConnectInfo;
        private DataTable dtCodeUtil = null;
        EmOptionEditMode windowMode;
        int connectErrorCode;
        bool bolIsAllViewNet;

        DbConnectorHelper dbConHelper;
        /// <summary>
        /// dbConHelper must exist before init_DbConnect_Data, which builds dbHelperCode on it. It
        /// uses the network config type, not the live network type tested later.
        /// </summary>
        public PopSystemConnectSetup(EmOptionEditMode argMode, int argError, bool argIsAllViewNet) {
            this.windowMode = argMode;
            this.connectErrorCode = argError;
            this.bolIsAllViewNet = argIsAllViewNet;
            InitializeComponent();
            dbConHelper = new DbConnectorHelper(DataServerType.FbIpNetworkConfig);
            init_DbConnect_Data();
        }
        private void init_DbConnect_Data() {
            textbox_Server_IP.Text = "";
            if (this.windowMode == EmOptionEditMode.useInitMode) {
                this.button_Cancel.Visibility = Visibility.Collapsed;
                this.button_Exit.Visibility = Visibility.Visible;
            }
            else {
                this.button_Cancel.Visibility = Visibility.Visible;
                this.button_Exit.Visibility = Visibility.Collapsed;
            }

            showErrorType();

            this.dbHelperCode = new DbCmdHelper_CodeUtil(this.dbConHelper);
            this.dbConnectInfo = dbHelperCode.fSystem_Db_ConnectionInfo();
            this.dtCodeUtil = new ChurchManager.Library.DsManager.CODE_UTIL_LEFDataTable();
            
            //로컬
            if (!this.dbConnectInfo.IsRemoteConnect) {
                // A local setting forces the loopback address and locks the box. A remote one
                // shows the stored address and unlocks it.
                textbox_Server_IP.Text = "127.0.0.1";
                textbox_Server_IP.IsEnabled = false;
                radioButtonConnectType_Server.IsChecked = true;
            }
            //원격
            else {
                textbox_Server_IP.Text = this.dbConnectInfo.strDbSourceIP;
                textbox_Server_IP.IsEnabled = true;
                radioButtonConnectType_Client.IsChecked = true;
            }
        }
        private void showErrorType() {
            // When bolIsAllViewNet is true the layout is left as designed. Otherwise the height is
            // fixed at 180 and the display border is always collapsed. Only the domain panel
            // depends on the code: the one listed case collapses it, and any other code shows it.
            if (!bolIsAllViewNet) {
                switch (connectErrorCode) {
                    case 335544472:///unable to connect
                        this.Height = 180.0;
                        stackPanelDomain.Visibility = Visibility.Collapsed;
                        border_Disp.Visibility = Visibility.Collapsed;
                        break;
                    default:
                        this.Height = 180.0;
                        stackPanelDomain.Visibility = Visibility.Visible;
                        border_Disp.Visibility = Visibility.Collapsed;
                        break;
                }
            }
        }
        #region 서버설정

        private void radioButtonConnectType_Server_Checked(object sender, RoutedEventArgs e) {
            textbox_Server_IP.Text = "127.0.0.1";
            textbox_Server_IP.IsEnabled = false;
        }
        private void radioButtonConnectType_Client_Checked(object sender, RoutedEventArgs e) {
            textbox_Server_IP.Text = this.dbConnectInfo.strDbSourceIP;
            textbox_Server_IP.IsEnabled = true;
        }
        private void button_Login_Click(object sender, RoutedEventArgs e) {
            this.mUser_UpdateConnectInfo();
        }
        private void button_PwdChange_Click(object sender, RoutedEventArgs e) {
            
        }
        private void mUser_UpdateConnectInfo() {
            string rawIp = textbox_Server_IP.Text.Trim().Replace("'", "");
            
            if (rawIp == string.Empty || rawIp == null || String.IsNullOrWhiteSpace(rawIp)) {
                System.Windows.MessageBox.Show("접속할 서버의 IP 또는 도메인을 입력하여 주세요.", "", MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }

            // The address is written before the server/client flag, and each step returns at its
            // first failure, so an address already stored stays stored if a later step fails.
            bool isUpdatedIP = this.mUser_dbConnectInfo_IP_Update();
            if (!isUpdatedIP) {
                System.Windows.MessageBox.Show("IP 적용에 실패하였습니다.", "", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
            bool isUpdatedServerClient = this.mUser_dbConnectInfo_IsServer_Update();
            if (!isUpdatedServerClient) {
                System.Windows.MessageBox.Show("서버/클라이언트 변경에 실패하였습니다.", "", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            // The stored settings are validated first, then the connection string is built and a
            // live connection is tried. On failure the returned error code is kept and
            // showErrorType runs again, so the panels follow the new error.
            SystemDbConnectionDataCheck connCheckss = App.dbConnectDataHelper.fbConnectInfoCheck(DataServerType.FbIpNetwork);
            if (!connCheckss.isComplate) {
                System.Windows.MessageBox.Show(connCheckss.errorString, "", MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }

            App.dbConnectDataHelper.dbConnectStringBuild(DataServerType.FbIpNetwork);
            SystemDbConnectionTestInfo connInfos = App.dbCmdHelper.mSystem_Db_IsConnection();
            if (!connInfos.isConnected) {
                System.Windows.MessageBox.Show(connInfos.strConnectedError, "", MessageBoxButton.OK, MessageBoxImage.Warning);
                this.connectErrorCode = connInfos.errorCode;
                showErrorType();
                return;
            }

            // Updating the cached address only here means that toggling back to Client after a
            // failed attempt restores the previously loaded address, not the rejected one.
            this.dbConnectInfo.strDbSourceIP = rawIp;

            // The main frame's user check runs while the local helper uses the network type.
            // Afterwards both the local and main helpers are rebuilt on the embedded type before
            // the customer update.
            App.dbConnectLocalDataHelper = new DbConnectorHelper(DataServerType.FbIpNetwork);
            CommUtility.fGetMainFrameWindow().mSystem_DB_User_Check_Udate();

            // Rows[0] takes the first CUSTOMER_MEMBER row and throws if that table is empty. That
            // row's own field values are passed into mCustomer_Master_Update.
            DataRow drPCur4 = App.dsBranovanSys.Tables["CUSTOMER_MEMBER"].Rows[0];

            #region 로컬 DB
            App.dbConnectLocalDataHelper = new DbConnectorHelper(DataServerType.FbEmbed);
            App.dbCmdLocalHelper = new DbCmdHelper(App.dbConnectLocalDataHelper);
            #endregion

            App.dbConnectDataHelper = new DbConnectorHelper(DataServerType.FbEmbed);
            App.dbCmdHelper = new DbCmdHelper(App.dbConnectDataHelper);

            App.dbCmdHelper.mCustomer_Master_Update(
                drPCur4, drPCur4["C_NAME"].ToString(), drPCur4["C_MANAGER"].ToString(), drPCur4["C_ADDRESS"].ToString(), drPCur4["C_DUTY"].ToString(),
                drPCur4["C_TEL_NO"].ToString(), drPCur4["C_EMAIL_ID"].ToString(), "", "", true, drPCur4["C_ADDON_VAR1"].ToString()
            );

            System.Windows.MessageBox.Show("\n서버설정이 완료되었습니다.\n\n", "", MessageBoxButton.OK, MessageBoxImage.Information);
            App.ThisDeEnd = false;
            App.ThisReStart = true;
            CommUtility.f_App_Terminate_Shutdown(); 
            this.Close();
        }
        private bool mUser_dbConnectInfo_IsServer_Update() {
            // A null IsChecked counts as false, so the saved flag is true only when Client is
            // checked. In both update helpers, any positive row count means success.
            object UpdateValue = (bool)(this.radioButtonConnectType_Client.IsChecked ?? false) == true ? true : false;

            int rowsAffected = dbHelperCode.fCode_Update(8, null, UpdateValue); 
            if (rowsAffected > 0) { return true; } else { return false; }
        }
        private bool mUser_dbConnectInfo_IP_Update() {
            string strIpAddress = textbox_Server_IP.Text.Trim().Replace("'", "");
            int rowsAffected = dbHelperCode.fCode_Update(2, strIpAddress, null);
            if (rowsAffected > 0) { return true; } else { return false; }
        }
        private void button_Cancel_Click(object sender, RoutedEventArgs e) {
            this.Close();
        }
        private void button_Exit_Click(object sender, RoutedEventArgs e) {

            // Pools are cleared in both modes. Init mode sets ThisDeEnd and IsSystemShutdown to
            // true, while the other mode only sets IsSystemShutdown to false before shutting down.
            FbConnection.ClearAllPools();

            if (this.windowMode == EmOptionEditMode.useInitMode) {
                App.ThisDeEnd = true;
                App.IsSystemShutdown = true;
                System.Windows.Application.Current.Shutdown();
            }
            else {
                App.IsSystemShutdown = false;
                System.Windows.Application.Current.Shutdown();
            }
        }

     

        #endregion
    }
}
