/*
 * Shows the message service's sent-message list in an embedded web browser and holds the Firebird
 * connection classes used elsewhere in the program. The page registers itself in the App class
 * collection and borrows its messaging objects from the registered PageMessage_Main. It then asks
 * those objects for a list URL and navigates the browser to it, disabling itself until loading
 * finishes. DbConnectorHelper turns a DataServerType into a Firebird connection string. For the
 * two network modes, it first reads the host, credentials and port from a local embedded database,
 * then builds the network connection string from them.
 */
#region [#01.USING] [] [Using Define]
using System;
using System.Windows;
using System.Windows.Controls;

using ChurchManager.Message;
#endregion [END#01.USING]

namespace ChurchManager.ViewWindow.Message
{
    /// <summary>
    /// PageMessage_Web_Sending_History.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class PageMessage_Web_Sending_History : Page
    {
        #region [Param Global define]
        private PageMessage_Main pageMain = null;
        /// <summary>
        /// Shared with the main page rather than created here; web_url_go uses it for the sent-list
        /// URL.
        /// </summary>
        private Message_Popbill msg_popbill = null;
        private Message_Popbill_LinkUser msg_linkUser = null;
        #endregion [END Param Global define]

        #region [Init Event]
        /// <summary>
        /// Registration, lookup and navigation all happen in this order, because navigation needs
        /// msg_popbill, which comes from the main page.
        /// </summary>
        public PageMessage_Web_Sending_History()
        {
            InitializeComponent();

            // Stored under the class name so other code can find this page; Page_Unloaded clears
            // the entry with null.
            App._Contents_Set_ClassCollection(this.GetType().Name, this);
            pageMain = App._Contents_Get_ClassCollection("PageMessage_Main") as PageMessage_Main;
            msg_popbill = pageMain.msg_popBill;
            msg_linkUser = pageMain.msg_LinkUser;

            Page_Initialized();
        }

        private void Page_Unloaded(object sender, RoutedEventArgs e)
        {
            App._Contents_Set_ClassCollection(this.GetType().Name, null);
        }

        private void Page_Initialized()
        {
            web_url_go();
        }
        #endregion [END Init Event]

        #region [Function Define]
        /// <summary>
        /// Also called by the refresh button, so every refresh asks for a new URL rather than
        /// reusing the previous one.
        /// </summary>
        internal void web_url_go()
        {
            try
            {
                // Blocks input while the page loads; webBrowser_LoadCompleted re-enables it, so
                // the page stays disabled until a load completes.
                this.IsEnabled = false;
                string url = msg_popbill.GetSentListURL();
                webBrowser.Navigate(new Uri(url));
            }
            catch(Exception ex)
            {
                // On failure no navigation starts and LoadCompleted will not run, so the page must
                // be re-enabled here.
                this.IsEnabled = true;
                MessageBox.Show(ex.Message, "", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        #endregion [END Function Define]

        #region [Button Event Define]
        private void button_Default_Reflash_Click(object sender, RoutedEventArgs e)
        {
            web_url_go();
        }

        private void webBrowser_LoadCompleted(object sender, System.Windows.Navigation.NavigationEventArgs e)
        {
            this.IsEnabled = true;
        }

        /// <summary>
        /// Closing goes through the main page, which owns this page's lifetime.
        /// </summary>
        private void button_Default_Close_Click(object sender, RoutedEventArgs e)
        {
            pageMain.f_close_Main_Message();
        }
        #endregion [END Button Event Define]
    }
}

namespace ChurchManager
{

    /// <summary>
    /// Carries database connection settings read from the local store; the fields are protected
    /// internal, so only code in this assembly can set them.
    /// </summary>
    [Serializable]
    public class SystemDbConnectorInfomation
    {
        protected internal string strDbID;
        protected internal string strDbPwd;
        protected internal string strDbDbName;
        protected internal string strDbSourceIP;
        protected internal int strPort;
        protected internal string strDesKey;
        protected internal bool IsRemoteConnect;
        protected internal string strUserID;
        protected internal int limitedUser;

        public SystemDbConnectorInfomation()
        {
            strDbID = "";
            strDbPwd = "";
            strDbDbName = "";
            strDbSourceIP = "";
            // Used unless the stored settings supply another port; fbConnectInfoCheck treats only
            // -1 as a missing port.
            strPort = 3050;
            strDesKey = "";
            IsRemoteConnect = true;
            strUserID = "";
            limitedUser = 1;
        }
    }
    /// <summary>
    /// Default state is not connected, with an empty error and code 0.
    /// </summary>
    [Serializable]
    public class SystemDbConnectionTestInfo
    {
        public bool isConnected;
        public string strConnectedError;
        public int errorCode;

        public SystemDbConnectionTestInfo()
        {
            isConnected = false;
            strConnectedError = "";
            errorCode = 0;
        }
    }

    /// <summary>
    /// Filled by fbConnectInfoCheck: isComplate reports whether every required setting is present,
    /// and errorString lists the missing ones.
    /// </summary>
    [Serializable]
    public class SystemDbConnectionDataCheck
    {
        public bool isComplate;
        public string errorString;
        public int errorCode;

        public SystemDbConnectionDataCheck()
        {
            isComplate = false;
            errorString = "";
            errorCode = 0;
        }
    }
    [Serializable]
    public class SystemDbConnectionAdminInfo
    {
        public bool Is_Connected_S_Admin;
        public string str_Connected_Admin_ID;

        public SystemDbConnectionAdminInfo()
        {
            Is_Connected_S_Admin = false;
            str_Connected_Admin_ID = "";
        }
    }

    ////#01.SqlConnection 함수
    [Serializable]
    public class DbConnectorHelper
    {
        /// <summary>
        /// Set by dbConnectStringBuild and later used by fGetSqlConnion to pick the branch.
        /// </summary>
        private DataServerType dbServerType;
        private string strDbConnect;

        /// <summary>
        /// Builds the connection string right away, so an unsupported mode or a failed settings
        /// read throws from the constructor.
        /// </summary>
        public DbConnectorHelper(DataServerType sqlMode)
        {
            dbConnectStringBuild(sqlMode);
        }

        protected internal void dbConnectStringBuild(DataServerType sqlMode)
        {
            dbServerType = sqlMode;
            switch (sqlMode)
            {
                case DataServerType.FbEmbed:
                    // The embedded database file is resolved relative to the process's current
                    // directory, not the executable's folder.
                    string tmpDrPath = System.IO.Directory.GetCurrentDirectory();
                    // A drive root such as "C:\" already ends with a backslash, while "D:\App"
                    // does not, so "D:\App" becomes "D:\App\fdb\FBUCMSDATA.FDB".
                    if (tmpDrPath.EndsWith(":\\") == false)
                    {
                        tmpDrPath = tmpDrPath + "\\";
                    }

                    FirebirdSql.Data.FirebirdClient.FbConnectionStringBuilder fbc = new FirebirdSql.Data.FirebirdClient.FbConnectionStringBuilder();

                    fbc.UserID = "sysdba";
                    fbc.Password = "masterkey";
                    fbc.Database = $"{tmpDrPath}fdb\\FBUCMSDATA.FDB";
                    fbc.DataSource = "localhost";
                    fbc.Charset = "UTF8";
                    fbc.Dialect = 3;
                    fbc.ServerType = FirebirdSql.Data.FirebirdClient.FbServerType.Embedded;

                    strDbConnect = fbc.ToString();
                    break;
                // Same embedded setup as FbEmbed, but pointing at FBLOCALDATA.FDB, the store that
                // FbIpNetwork reads its settings from.
                case DataServerType.FbIpNetworkConfig:
                    string tmpDrPath2 = System.IO.Directory.GetCurrentDirectory();
                    if (tmpDrPath2.EndsWith(":\\") == false)
                    {
                        tmpDrPath2 = tmpDrPath2 + "\\";
                    }

                    FirebirdSql.Data.FirebirdClient.FbConnectionStringBuilder fbc2 = new FirebirdSql.Data.FirebirdClient.FbConnectionStringBuilder();

                    fbc2.UserID = "sysdba";
                    fbc2.Password = "masterkey";
                    fbc2.Database = $"{tmpDrPath2}fdb\\FBLOCALDATA.FDB";
                    fbc2.DataSource = "localhost";
                    fbc2.Charset = "UTF8";
                    fbc2.Dialect = 3;
                    fbc2.ServerType = FirebirdSql.Data.FirebirdClient.FbServerType.Embedded;

                    strDbConnect = fbc2.ToString();
                    break;
                // Opens the embedded FbEmbed database through a nested helper to read the remote
                // server's settings, so that database must exist before network mode can connect.
                case DataServerType.FbNetwork:
                    DbConnectorHelper dbSysDataConnectorOffline = new DbConnectorHelper(DataServerType.FbEmbed);
                    DbCmdHelper_CodeDefine dbCmdSysHelperLocal = new DbCmdHelper_CodeDefine(dbSysDataConnectorOffline);
                    SystemDbConnectorInfomation strSysDbConnectInfoNetwork = dbCmdSysHelperLocal.fSystem_Db_ConnectionInfo_Select();

                    FirebirdSql.Data.FirebirdClient.FbConnectionStringBuilder fbcNetwork =
                        new FirebirdSql.Data.FirebirdClient.FbConnectionStringBuilder();

                    fbcNetwork.UserID = strSysDbConnectInfoNetwork.strDbID;
                    fbcNetwork.Password = strSysDbConnectInfoNetwork.strDbPwd;
                    fbcNetwork.Database = strSysDbConnectInfoNetwork.strDbDbName;
                    fbcNetwork.DataSource = strSysDbConnectInfoNetwork.strDbSourceIP;
                    fbcNetwork.Charset = "UTF8";
                    fbcNetwork.Dialect = 3;
                    fbcNetwork.ServerType = FirebirdSql.Data.FirebirdClient.FbServerType.Default;
                    // Port comes from the stored settings, and ServerType Default selects a server
                    // connection rather than the embedded engine.
                    fbcNetwork.Port = strSysDbConnectInfoNetwork.strPort;

                    strDbConnect = fbcNetwork.ToString();
                    break;
                case DataServerType.FbIpNetwork:
                    // Same pattern as FbNetwork, but it reads the settings from the
                    // FbIpNetworkConfig database with DbCmdHelper_CodeUtil.
                    DbConnectorHelper dbSysDataConnectorIpConfig = new DbConnectorHelper(DataServerType.FbIpNetworkConfig);
                    DbCmdHelper_CodeUtil dbCodeIpConfig = new DbCmdHelper_CodeUtil(dbSysDataConnectorIpConfig);
                    SystemDbConnectorInfomation strSysDbConnectInfoNetworkIpConfig = dbCodeIpConfig.fSystem_Db_ConnectionInfo();

                    FirebirdSql.Data.FirebirdClient.FbConnectionStringBuilder fbcNetworkIpConfig =
                        new FirebirdSql.Data.FirebirdClient.FbConnectionStringBuilder();

                    fbcNetworkIpConfig.UserID = strSysDbConnectInfoNetworkIpConfig.strDbID;
                    fbcNetworkIpConfig.Password = strSysDbConnectInfoNetworkIpConfig.strDbPwd;
                    fbcNetworkIpConfig.Database = strSysDbConnectInfoNetworkIpConfig.strDbDbName;
                    fbcNetworkIpConfig.DataSource = strSysDbConnectInfoNetworkIpConfig.strDbSourceIP;
                    fbcNetworkIpConfig.Charset = "UTF8";
                    fbcNetworkIpConfig.Dialect = 3;
                    fbcNetworkIpConfig.ServerType = FirebirdSql.Data.FirebirdClient.FbServerType.Default;
                    fbcNetworkIpConfig.Port = strSysDbConnectInfoNetworkIpConfig.strPort;

                    strDbConnect = fbcNetworkIpConfig.ToString();
                    break;
                case DataServerType.None:
                    throw (new Exception("[EX1423] 저장소에 접근할수 없습니다."));
                default:
                    throw (new Exception("사용할수 있는 DB가 아닙니다."));
            }
        }

        /// <summary>
        /// Validates the stored network settings and, as a side effect, replaces this helper's
        /// strDbConnect with a string built from them even when validation fails.
        /// </summary>
        protected internal SystemDbConnectionDataCheck fbConnectInfoCheck(DataServerType sqlMode)
        {
            SystemDbConnectionDataCheck res = new SystemDbConnectionDataCheck();

            DbCmdHelper_CodeUtil dbSrc = null;

            if (sqlMode == DataServerType.FbIpNetwork)
            {
                DbConnectorHelper dbSysDataConnectorIpConfig = new DbConnectorHelper(DataServerType.FbIpNetworkConfig);
                dbSrc = new DbCmdHelper_CodeUtil(dbSysDataConnectorIpConfig);
            }
            else
            {
                // For any mode other than FbIpNetwork, settings are read through the application's
                // local helper connection.
                dbSrc = new DbCmdHelper_CodeUtil(App.dbCmdLocalHelper.DbConDataHelper);
            }
            
            SystemDbConnectorInfomation strSysDbConnectInfoNetwork = dbSrc.fSystem_Db_ConnectionInfo();

            FirebirdSql.Data.FirebirdClient.FbConnectionStringBuilder fbcNetwork =
                new FirebirdSql.Data.FirebirdClient.FbConnectionStringBuilder();

            fbcNetwork.UserID = strSysDbConnectInfoNetwork.strDbID;
            fbcNetwork.Password = strSysDbConnectInfoNetwork.strDbPwd;
            fbcNetwork.Database = strSysDbConnectInfoNetwork.strDbDbName;
            fbcNetwork.DataSource = strSysDbConnectInfoNetwork.strDbSourceIP;
            fbcNetwork.Charset = "UTF8";
            fbcNetwork.Dialect = 3;
            fbcNetwork.ServerType = FirebirdSql.Data.FirebirdClient.FbServerType.Default;
            fbcNetwork.Port = strSysDbConnectInfoNetwork.strPort;
            
            // Overwrites the string built by the constructor, so later fGetSqlConnion calls use
            // these settings.
            strDbConnect = fbcNetwork.ToString();

            res.isComplate = true;
            res.errorString = "";

            // Removing single quotes before the blank test means a value made only of quotes and
            // spaces counts as missing. This first message is assigned with =, and the later ones
            // are appended.
            if (strSysDbConnectInfoNetwork.strDbID == null || string.IsNullOrWhiteSpace(strSysDbConnectInfoNetwork.strDbID.Trim().Replace("'", "")))
            {
                res.errorCode = -10;
                res.isComplate = false;
                res.errorString = "\nDB 접속 ID를 설정하여 주세요.";
            }

            if (strSysDbConnectInfoNetwork.strDbPwd == null || string.IsNullOrWhiteSpace(strSysDbConnectInfoNetwork.strDbPwd.Trim().Replace("'", "")))
            {
                res.errorCode = -11;
                res.isComplate = false;
                res.errorString += "\nDB 접속 비밀번호를 설정하여 주세요.";
            }

            if (strSysDbConnectInfoNetwork.strDbDbName == null || string.IsNullOrWhiteSpace(strSysDbConnectInfoNetwork.strDbDbName.Trim().Replace("'", "")))
            {
                res.errorCode = -12;
                res.isComplate = false;
                res.errorString += "\nDB 이름또는 URL을 설정하여 주세요.";
            }

            if (strSysDbConnectInfoNetwork.strDbSourceIP == null || string.IsNullOrWhiteSpace(strSysDbConnectInfoNetwork.strDbSourceIP.Trim().Replace("'", "")))
            {
                res.errorCode = -13;
                res.isComplate = false;
                res.errorString += "\nDB IP 또는 도메인을 설정하여 주세요.";
            }

            // Only -1 counts as missing; 0 or other out-of-range ports pass this check.
            if (strSysDbConnectInfoNetwork.strPort == -1)
            {
                res.errorCode = -14;
                res.isComplate = false;
                res.errorString += "\nDB 포트가 없습니다. . ";
            }


            // Any failed check ends with errorCode -9, whatever specific code was set. For
            // example, a blank ID and port -1 set -10 and then -14, and the result is -9 with the
            // general prefix followed by both messages.
            if (res.isComplate == false)
            {
                res.errorCode = -9;
                res.errorString = "네트워크를 설정하여 주세요.\n" + res.errorString;
            }

            return res;
        }

        protected internal DataServerType databaseServerType
        {
            get { return dbServerType; }
        }

        /// <summary>
        /// Returns a new, unopened FbConnection on each call; the caller must open and dispose it.
        /// </summary>
        protected internal System.Data.IDbConnection fGetSqlConnion()
        {
            return fGetSqlConnion(dbServerType);
        }

        /// <summary>
        /// Every branch builds the same connection type from strDbConnect, so the mode only matters
        /// for how the string was built earlier.
        /// </summary>
        private System.Data.IDbConnection fGetSqlConnion(DataServerType sqlMode)
        {
            switch (sqlMode)
            {
                case DataServerType.FbEmbed:
                    return new FirebirdSql.Data.FirebirdClient.FbConnection(strDbConnect);
                case DataServerType.FbNetwork:
                    return new FirebirdSql.Data.FirebirdClient.FbConnection(strDbConnect);
                case DataServerType.FbIpNetwork:
                    return new FirebirdSql.Data.FirebirdClient.FbConnection(strDbConnect);
                case DataServerType.FbIpNetworkConfig:
                default:
                    return new FirebirdSql.Data.FirebirdClient.FbConnection(strDbConnect);
            }
        }
    }
}
