/*
 * Holds process-wide static state for the WPF application: remote and local database helpers,
 * login and member flags, customer identity, version data, backup settings, a budget date range,
 * folder paths and one shared DsBRANOVAN dataset. Application_Startup resets this state, derives
 * the image, Christian-image and document folder paths from the current directory and creates the
 * string-keyed object registry. Other code reads and writes the state only through the static
 * properties, and the registry accessors need Startup to have run first. Application_Exit releases
 * Firebird pooled connections, closes every open window, may relaunch the executable and then ends
 * the process.
 */
namespace ChurchManager
{
    using ChurchManager.Library;
    using ChurchManager.ViewWindow;
    using DevExpress.Xpf.Ribbon;
    using FirebirdSql.Data.FirebirdClient;
    using Microsoft.Win32;
    using System;
    using System.Collections;
    using System.Diagnostics;
    using System.IO;
    using System.Runtime.CompilerServices;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Threading;

    public partial class App : Application
    {
        /// <summary>
        /// Null until some caller assigns dbCmdHelper, and Startup sets it back to null, so readers
        /// must handle null before a connection is set up.
        /// </summary>
        private static DbCmdHelper dbCmdHelperApp = null;
        private static DbConnectorHelper dbConnectDataHelperApp = null;
        private static bool _customerCanUsed = false;
        private static string _customerChurch = "";
        private static string _customerID = "";
        private static string _customerWebPwd = "";
        private static string _StrImageUrl = "";
        private static string _StrChristianUrl = "";
        private static string _StrDocumentUrl = "";
        private static bool _thisBackupAutoIs = false;
        private static string _thisBackupUrls = "";
        /// <summary>
        /// Has no initializer, so it starts false, and Startup does not reset it.
        /// </summary>
        private static bool _thisBackupFlag;
        private static bool _thisReStart = false;
        /// <summary>
        /// Startup leaves this true. Application_Exit relaunches only when it is false and
        /// _thisReStart is true, so a restart needs other code to clear it as well as request the
        /// restart.
        /// </summary>
        private static bool _thisDeEnd = false;
        /// <summary>
        /// Set once when the type loads and set again in Startup, so it records roughly when the
        /// application began rather than the current time.
        /// </summary>
        private static DateTime _appDateTimeNowInit = DateTime.Now;
        private static DataServerType _ThisDataServerType = DataServerType.None;
        private static bool _IsSystemShutdown = false;
        private static SystemVersion _thisVersion = SystemVersion.None;
        private static string _thisVersionNo = "2";
        /// <summary>
        /// Stays null until assigned. Startup sets ThisVersionUid to "" but leaves this field and
        /// _thisVersionDataDesign null.
        /// </summary>
        private static string _thisVersionCode;
        private static string _thisVersionUid;
        private static string _thisVersionTitle = "BRANOVAN Lite";
        private static string _thisVersionDataDesign;
        private static int _MaxConnectUserNo = 0;
        private static bool _IsMemberJoin = false;
        private static bool _IsMemberLogin = false;
        private static bool _IsMemberLogin_S_Admin = false;
        private static string _memberLogin_ID = "";
        private static bool _IsMemberAutoLogin = false;
        private static string _cusTelNo = "02-000-0000 (내선 4)";
        private static string _cusEmailAddress = "support@mail.example";
        private static DsBRANOVAN dsBranovanApp = new DsBRANOVAN();
        private static DbCmdHelper dbCmdLocalHelperApp = null;
        private static DbConnectorHelper dbConnectLocalDataHelperApp = null;
        /// <summary>
        /// The budget start, end, year difference and currency point keep their defaults
        /// (DateTime.MinValue, 0, null) until a caller assigns them. Nothing here keeps the year
        /// difference consistent with the two dates.
        /// </summary>
        private static DateTime _budgetDefineDateStartApp;
        private static DateTime _budgetDefineDateEndApp;
        private static int _budgetDefineDiffYear;
        private static string _currencyPoint;
        private static string _Post_DaumAddress_URL = "http://postcode.example/Korea_DaumPost.htm";
        /// <summary>
        /// Null until Startup creates it, so calling either registry accessor before Startup throws
        /// NullReferenceException.
        /// </summary>
        protected internal static Hashtable Contents_ClassCollection;

        /// <summary>
        /// Returns null both for a missing key and for a key stored with a null value, so callers
        /// cannot tell the two apart. A null name throws ArgumentNullException from
        /// Hashtable.Contains.
        /// </summary>
        protected internal static object _Contents_Get_ClassCollection(string arg_Class_Name)
        {
            return (Contents_ClassCollection.Contains(arg_Class_Name) ? Contents_ClassCollection[arg_Class_Name] : null);
        }

        /// <summary>
        /// Inserts or overwrites. Calling Add alone on an existing name would throw
        /// ArgumentException, so the Contains check lets the same name be registered again, and the
        /// newest object replaces the old one.
        /// </summary>
        protected internal static void _Contents_Set_ClassCollection(string arg_Class_Name, object arg_class)
        {
            if (Contents_ClassCollection.Contains(arg_Class_Name))
            {
                Contents_ClassCollection[arg_Class_Name] = arg_class;
            }
            else
            {
                Contents_ClassCollection.Add(arg_Class_Name, arg_class);
            }
        }

        [STAThread]
        private void Application_Startup(object sender, StartupEventArgs e)
        {
            // Each startup begins with an empty registry, so objects stored earlier are dropped.
            Contents_ClassCollection = new Hashtable();
            _thisDeEnd = false;
            _thisReStart = false;
            ThisVersion = SystemVersion.None;
            ThisVersionNo = "2";
            ThisVersionTitle = "BRANOVAN Lite";
            ThisVersionUid = "";
            _customerCanUsed = false;
            _cusTelNo = "02-000-0000 (내선 4)";
            _cusEmailAddress = "support@mail.example";
            dsBranovanApp = new DsBRANOVAN();
            // GetCurrentDirectory ends with a separator only for a drive root. For example
            // "D:\App" becomes "D:\App\" and gives "D:\App\Images\", while "C:\" stays as it is
            // and gives "C:\Images\", so the check avoids a doubled backslash.
            string currentDirectory = Directory.GetCurrentDirectory();
            if (!currentDirectory.EndsWith(":\\"))
            {
                currentDirectory = currentDirectory + "\\";
            }
            // These paths follow the working directory, not the executable's folder, so launching
            // from another directory changes where images and documents are looked for.
            _StrImageUrl = currentDirectory + "Images\\";
            _StrChristianUrl = currentDirectory + "ImagesChristian\\";
            _StrDocumentUrl = currentDirectory + "Document\\";
            _ThisDataServerType = DataServerType.None;
            // Both local and remote helpers are cleared, so database code must create new
            // connections after startup instead of reusing ones from the type initializers.
            dbConnectLocalDataHelperApp = null;
            dbCmdLocalHelperApp = null;
            dbCmdHelperApp = null;
            dbConnectDataHelperApp = null;
            _IsMemberJoin = false;
            _customerID = "";
            _IsMemberLogin = false;
            _memberLogin_ID = "";
            _IsMemberLogin_S_Admin = false;
            ThisBackupAutoIs = false;
            ThisDeEnd = true;
            _appDateTimeNowInit = DateTime.Now;
            _Post_DaumAddress_URL = "http://postcode.example/Korea_DaumPost.htm";
            DefaultRespectDocType respectDocType = new DefaultRespectDocType();
            respectDocType.SetIE_MaxVersion_RegKey();
        }

        /// <summary>
        /// Logs the full exception text, shows it to the user and marks it handled, so the
        /// dispatcher keeps the application running instead of ending it.
        /// </summary>
        private void Application_DispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            CommUtility.fAppendErrorLog("\n\nDispatcher Exception::\n" + e.Exception.ToString());
            MessageBox.Show("에러가 발생하였습니다.\n\n" + e.Exception.ToString(), "[ERROR]", MessageBoxButton.OK, MessageBoxImage.Hand);
            e.Handled = true;
        }

        private void Application_Exit(object sender, ExitEventArgs e)
        {
            // Clearing the Firebird pools first drops idle pooled connections before the windows
            // and the process go away.
            FbConnection.ClearAllPools();
            // Closes every window the application still has open, including the main window,
            // before the optional restart and the forced exit.
            foreach (Window window in Application.Current.Windows)
            {
                window.Close();
            }
            // Relaunches only when a restart was requested and ThisDeEnd was cleared. With the
            // value Startup leaves (true), no new instance starts.
            if (!_thisDeEnd && _thisReStart)
            {
                // Starts a new process from the entry assembly's file before this one exits, so
                // for a short time two instances exist.
                Process.Start(Application.ResourceAssembly.Location);
            }
            // Environment.Exit ends the process at once with code 0, whatever the ExitEventArgs
            // code is and whether or not the windows finished closing.
            _thisDeEnd = true;
            Environment.Exit(0);
        }

        /// <summary>
        /// Returns null when no main window is set yet or when it is not a MainFrameWindow, so
        /// callers must check the result.
        /// </summary>
        internal static MainFrameWindow Get_App_MainFrameWindow()
        {
            return (Application.Current.MainWindow as MainFrameWindow);
        }

        protected internal static DbCmdHelper dbCmdHelper
        {
            get
            {
                return dbCmdHelperApp;
            }
            set
            {
                dbCmdHelperApp = value;
            }
        }

        protected internal static DbConnectorHelper dbConnectDataHelper
        {
            get
            {
                return dbConnectDataHelperApp;
            }
            set
            {
                dbConnectDataHelperApp = value;
            }
        }

        /// <summary>
        /// Callers set this to true to ask Application_Exit to launch a fresh instance, and it
        /// takes effect only together with ThisDeEnd being false.
        /// </summary>
        protected internal static bool ThisReStart
        {
            get
            {
                return _thisReStart;
            }
            set
            {
                _thisReStart = value;
            }
        }

        protected internal static bool ThisDeEnd
        {
            get
            {
                return _thisDeEnd;
            }
            set
            {
                _thisDeEnd = value;
            }
        }

        protected internal static bool IsSystemShutdown
        {
            get
            {
                return _IsSystemShutdown;
            }
            set
            {
                _IsSystemShutdown = value;
            }
        }

        protected internal static bool ThisBackupAutoIs
        {
            get
            {
                return _thisBackupAutoIs;
            }
            set
            {
                _thisBackupAutoIs = value;
            }
        }

        protected internal static string ThisBackupUrls
        {
            get
            {
                return _thisBackupUrls;
            }
            set
            {
                _thisBackupUrls = value;
            }
        }

        protected internal static bool ThisBackupFlag
        {
            get
            {
                return _thisBackupFlag;
            }
            set
            {
                _thisBackupFlag = value;
            }
        }

        internal static DataServerType ThisDataServerType
        {
            get
            {
                return _ThisDataServerType;
            }
            set
            {
                _ThisDataServerType = value;
            }
        }

        protected internal static SystemVersion ThisVersion
        {
            get
            {
                return _thisVersion;
            }
            set
            {
                _thisVersion = value;
            }
        }

        protected internal static string ThisVersionNo
        {
            get
            {
                return _thisVersionNo;
            }
            set
            {
                _thisVersionNo = value;
            }
        }

        protected internal static string ThisVersionCode
        {
            get
            {
                return _thisVersionCode;
            }
            set
            {
                _thisVersionCode = value;
            }
        }

        protected internal static string ThisVersionUid
        {
            get
            {
                return _thisVersionUid;
            }
            set
            {
                _thisVersionUid = value;
            }
        }

        protected internal static string ThisVersionTitle
        {
            get
            {
                return _thisVersionTitle;
            }
            set
            {
                _thisVersionTitle = value;
            }
        }

        protected internal static string ThisVersionDataDesign
        {
            get
            {
                return _thisVersionDataDesign;
            }
            set
            {
                _thisVersionDataDesign = value;
            }
        }

        protected internal static int MaxConnectUserNo
        {
            get
            {
                return _MaxConnectUserNo;
            }
            set
            {
                _MaxConnectUserNo = value;
            }
        }

        protected internal static bool IsMemberJoin
        {
            get
            {
                return _IsMemberJoin;
            }
            set
            {
                _IsMemberJoin = value;
            }
        }

        protected internal static bool IsMemberLogin
        {
            get
            {
                return _IsMemberLogin;
            }
            set
            {
                _IsMemberLogin = value;
            }
        }

        protected internal static bool IsMemberLogin_S_Admin
        {
            get
            {
                return _IsMemberLogin_S_Admin;
            }
            set
            {
                _IsMemberLogin_S_Admin = value;
            }
        }

        protected internal static string MemberLogin_ID
        {
            get
            {
                return _memberLogin_ID;
            }
            set
            {
                _memberLogin_ID = value;
            }
        }

        protected internal static bool IsMemberAutoLogin
        {
            get
            {
                return _IsMemberAutoLogin;
            }
            set
            {
                _IsMemberAutoLogin = value;
            }
        }

        protected internal static string customerID
        {
            get
            {
                return _customerID;
            }
            set
            {
                _customerID = value;
            }
        }

        /// <summary>
        /// Startup does not reset this value, unlike customerID, so it keeps whatever was last
        /// assigned.
        /// </summary>
        protected internal static string customerWebPwd
        {
            get
            {
                return _customerWebPwd;
            }
            set
            {
                _customerWebPwd = value;
            }
        }

        protected internal static string customerChurch
        {
            get
            {
                return _customerChurch;
            }
            set
            {
                _customerChurch = value;
            }
        }

        /// <summary>
        /// Startup sets this to false, so it stays false until a caller assigns true.
        /// </summary>
        protected internal static bool customerCanUsed
        {
            get
            {
                return _customerCanUsed;
            }
            set
            {
                _customerCanUsed = value;
            }
        }

        protected internal static string StrImageUrl
        {
            get
            {
                return _StrImageUrl;
            }
            set
            {
                _StrImageUrl = value;
            }
        }

        protected internal static string StrChristianUrl
        {
            get
            {
                return _StrChristianUrl;
            }
            set
            {
                _StrChristianUrl = value;
            }
        }

        protected internal static string StrDocumentUrl
        {
            get
            {
                return _StrDocumentUrl;
            }
            set
            {
                _StrDocumentUrl = value;
            }
        }

        protected internal static DateTime appDateTimeNowInit
        {
            get
            {
                return _appDateTimeNowInit;
            }
            set
            {
                _appDateTimeNowInit = value;
            }
        }

        /// <summary>
        /// Read-only. The contact values are fixed by the initializers and again in Startup, and no
        /// setter exists to change them.
        /// </summary>
        protected internal static string cusTelNo
        {
            get
            {
                return _cusTelNo;
            }
        }

        protected internal static string cusEmailAddress
        {
            get
            {
                return _cusEmailAddress;
            }
        }

        /// <summary>
        /// The DsBRANOVAN instance is replaced at startup. Callers should read it through this
        /// property, not keep the earlier object.
        /// </summary>
        protected internal static DsBRANOVAN dsBranovanSys
        {
            get
            {
                return dsBranovanApp;
            }
        }

        internal static DbCmdHelper dbCmdLocalHelper
        {
            get
            {
                return dbCmdLocalHelperApp;
            }
            set
            {
                dbCmdLocalHelperApp = value;
            }
        }

        internal static DbConnectorHelper dbConnectLocalDataHelper
        {
            get
            {
                return dbConnectLocalDataHelperApp;
            }
            set
            {
                dbConnectLocalDataHelperApp = value;
            }
        }

        /// <summary>
        /// The start date, end date and year difference are stored separately. Whoever sets one of
        /// them must update the others to match.
        /// </summary>
        protected internal static DateTime _BudgetDefineDateStart
        {
            get
            {
                return _budgetDefineDateStartApp;
            }
            set
            {
                _budgetDefineDateStartApp = value;
            }
        }

        protected internal static DateTime _BudgetDefineDateEnd
        {
            get
            {
                return _budgetDefineDateEndApp;
            }
            set
            {
                _budgetDefineDateEndApp = value;
            }
        }

        protected internal static int _BudgetDefineDiffYear
        {
            get
            {
                return _budgetDefineDiffYear;
            }
            set
            {
                _budgetDefineDiffYear = value;
            }
        }

        protected internal static string _CurrencyPoint
        {
            get
            {
                return _currencyPoint;
            }
            set
            {
                _currencyPoint = value;
            }
        }

        /// <summary>
        /// Startup resets this to the default address, so a value set through the setter holds only
        /// for the rest of the session.
        /// </summary>
        protected internal static string Post_DaumAddress_URL
        {
            get
            {
                return _Post_DaumAddress_URL;
            }
            set
            {
                _Post_DaumAddress_URL = value;
            }
        }
    }
}
