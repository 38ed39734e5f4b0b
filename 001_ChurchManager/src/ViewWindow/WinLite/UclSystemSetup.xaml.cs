/*
 * Loads the stored system record into shared App state when the control initializes, then lets the
 * user change auto backup settings, run a manual Firebird backup to a chosen folder, open the
 * restore dialog, reset the database and toggle auto-login. mUser_Init_Data fills the one-row
 * CUSTOMER_MEMBER_SYSTEM table in App.dsBranovanSys through App.dbCmdHelper and copies the backup
 * flag and path into App.ThisBackupAutoIs and App.ThisBackupUrls, which then drive the controls.
 * Saving auto backup settings checks the input, writes through mSystem_Master_Update against that
 * same row, and reloads so the controls and App state match what was stored. The database reset
 * ends by shutting the application down with restart flags set.
 */
using System;
using System.Windows;
using System.Windows.Controls;

using System.Data;
using FirebirdSql.Data.FirebirdClient;
using FirebirdSql.Data.Services;


namespace ChurchManager.ViewWindow.WinLite
{
    /// <summary>
    /// UclSystemSetup.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class UclSystemSetup : UserControl
    {
        public UclSystemSetup()
        {
            InitializeComponent();
        }

        #region 컨트롤 로드
        /// <summary>
        /// Runs on the Initialized event, so the settings are read and the controls filled before
        /// the page is shown.
        /// </summary>
        void UserControl_Initialized(object sender, EventArgs e)
        {
            this.fUserInitControl();
        }
        #endregion

        /// 초기화 컨트롤
        #region private void fUserInitControl()
        private void fUserInitControl()
        {
            mUser_Init_Data();
        }
        #endregion

        /// 데이터 초기화
        #region private void mUser_Init_Data()
        private void mUser_Init_Data()
        {
            // Clearing first keeps the shared table at a single row, which mUser_AutoBackup_Update
            // reads as Rows[0]; without it every reload would append another row.
            App.dsBranovanSys.Tables["CUSTOMER_MEMBER_SYSTEM"].Clear();
            DataRow drSys = App.dsBranovanSys.Tables["CUSTOMER_MEMBER_SYSTEM"].NewRow();
            App.dbCmdHelper.mSystem_Master_Select(drSys, 10);
            App.dsBranovanSys.Tables["CUSTOMER_MEMBER_SYSTEM"].Rows.Add(drSys);
            
            if (App.dsBranovanSys.Tables["CUSTOMER_MEMBER_SYSTEM"].Rows.Count == 0)
            {
                throw new Exception("[ERROR_X1] 초기화 데이터를 불러올수 없습니다. 프로그램을 중지합니다. ER004");
            }

            #region  백업 정보 가져오기
            // A null, DBNull or blank value counts as auto backup off; any other value is cast to
            // bool, which throws InvalidCastException if the column holds a non-bool.
            if (drSys["CSS_AUTO_BACKUP"] == null || drSys["CSS_AUTO_BACKUP"] == DBNull.Value || string.IsNullOrWhiteSpace(drSys["CSS_AUTO_BACKUP"].ToString()))
            {
                App.ThisBackupAutoIs = false;
            }
            else
            {
                if ((bool)drSys["CSS_AUTO_BACKUP"]) App.ThisBackupAutoIs = true;
                else App.ThisBackupAutoIs = false;
            }

            // A missing or blank backup path becomes the empty string, so the text box is never
            // given null.
            if (drSys["CSS_AUTO_BACKUP_URL"] == null || drSys["CSS_AUTO_BACKUP_URL"] == DBNull.Value || string.IsNullOrWhiteSpace(drSys["CSS_AUTO_BACKUP_URL"].ToString()))
            {
                App.ThisBackupUrls = "";
            }
            else
            {
                App.ThisBackupUrls = drSys["CSS_AUTO_BACKUP_URL"].ToString();
            }

            // The controls are set from the App fields just written, not from the row directly.
            if (App.ThisBackupAutoIs) checkBox_Backup_IsAutoBackup.IsChecked = true;
            else checkBox_Backup_IsAutoBackup.IsChecked = false;

            textEdit_Bakup_Locate.Text = App.ThisBackupUrls;
            #endregion

            // Reflects App.IsMemberAutoLogin, the same flag buttonAutoLoginSave_Click updates
            // after saving.
            checkBoxAutoLogin.IsChecked = App.IsMemberAutoLogin;
        }
        #endregion

        /// 자동백업 설정저장
        #region private void mUser_AutoBackup_Update()
        private void mUser_AutoBackup_Update()
        {
            // Defaults written when the checkbox is off: false and an empty path; a typed path is
            // still saved in that case, without checking that it exists.
            object isAuto = false;
            object urlAuto = "";

            if (!string.IsNullOrWhiteSpace(textEdit_Bakup_Locate.Text))
            {
                urlAuto = textEdit_Bakup_Locate.Text.ToString();
            }

            // IsChecked.Value throws if the checkbox is left in its indeterminate null state.
            if (checkBox_Backup_IsAutoBackup.IsChecked.Value)
            {
                isAuto = true;
                // Only when auto backup is on must the path be non-blank and an existing
                // directory; either failure returns before anything is written.
                if (string.IsNullOrWhiteSpace(textEdit_Bakup_Locate.Text))
                {
                    System.Windows.MessageBox.Show("백업하실 디렉토리를 입력하여 주세요", ""
                        , MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    return;
                }
                else if (!System.IO.Directory.Exists(textEdit_Bakup_Locate.Text))
                {
                    System.Windows.MessageBox.Show("지정하신 디렉토리에 접근할수 없습니다. 다른 디렉토리로 변경하여 주세요", ""
                        , MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    return;
                }
            }

            try
            {
                // Updates the row loaded by mUser_Init_Data, so that load must have run first; the
                // 0 and trailing nulls are passed through to the helper as given.
                App.dbCmdHelper.mSystem_Master_Update(App.dsBranovanSys.Tables["CUSTOMER_MEMBER_SYSTEM"].Rows[0]
                    , 0, isAuto, urlAuto, null, null, null, null);
            }
            catch (Exception exu)
            {
                // On a failed write the App fields and controls keep their old values, since the
                // reload below is skipped.
                System.Windows.MessageBox.Show("설정변경에 실패하였습니다. 잠시후 다시 시도하여주세요.\n\n" + exu.Message, ""
                    , MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }

            System.Windows.MessageBox.Show("자동백업 설정이 적용되었습니다.", ""
                , MessageBoxButton.OK, MessageBoxImage.Asterisk);
            // Re-reading from the database makes App.ThisBackupAutoIs, App.ThisBackupUrls and the
            // controls show what was actually stored.
            this.mUser_Init_Data() ;
        }
        #endregion

        /// 자동백업 디렉토리찾기
        #region private void button_Bakup_Locate_Search_Click(object sender, RoutedEventArgs e)
        private void button_Bakup_Locate_Search_Click(object sender, RoutedEventArgs e)
        {
            // A new dialog each time starts with an empty SelectedPath, so cancelling leaves the
            // text box unchanged; the control is disabled while the modal dialog is open.
            System.Windows.Forms.FolderBrowserDialog f1 = new System.Windows.Forms.FolderBrowserDialog();
            f1.ShowNewFolderButton = true;
            
            this.IsEnabled = false;
            f1.ShowDialog();
            
            if (!string.IsNullOrWhiteSpace(f1.SelectedPath))
            {
                textEdit_Bakup_Locate.Text = f1.SelectedPath;
            }
            
            this.IsEnabled = true;
        }
        #endregion

        /// 자동백업 설정변경
        #region private void button_Bakup_Locate_Excute_Click(object sender, RoutedEventArgs e)
        private void button_Bakup_Locate_Excute_Click(object sender, RoutedEventArgs e)
        {
            this.mUser_AutoBackup_Update();
        }
        #endregion


        /// 수동 백업 - 디렉토리 찾기
        #region private void button_Bakup_User_Search_Click(object sender, RoutedEventArgs e)
        private void button_Bakup_User_Search_Click(object sender, RoutedEventArgs e)
        {
            // Same browse flow as for auto backup, but it fills the manual backup folder box.
            System.Windows.Forms.FolderBrowserDialog f1 = new System.Windows.Forms.FolderBrowserDialog();
            f1.ShowNewFolderButton = true;

            this.IsEnabled = false;
            f1.ShowDialog();

            if (!string.IsNullOrWhiteSpace(f1.SelectedPath))
            {
                textEdit_User_Uri.Text = f1.SelectedPath;
            }

            this.IsEnabled = true;
        }
        #endregion

        /// 수동 백업 - 백업 실행
        #region private void button_Bakup_User_Excute_Click(object sender, RoutedEventArgs e)
        private void button_Bakup_User_Excute_Click(object sender, RoutedEventArgs e)
        {
            // A blank or non-existent folder stops the backup before any connection is opened.
            if (string.IsNullOrWhiteSpace(textEdit_User_Uri.Text) || !System.IO.Directory.Exists(textEdit_User_Uri.Text))
            {
                System.Windows.MessageBox.Show("잘못된 디렉토리 입니다. 디렉토리를 다시 설정하여 주세요", ""
                    , MessageBoxButton.OK, MessageBoxImage.Asterisk);
                return;
            }

            FbConnection fb1 = null;
            try
            {
                // The connection is only used to copy its connection string into FbBackup, then
                // closed and disposed; the backup service works from the string alone.
                fb1 = App.dbCmdHelper.fCmsGetFbConnection() as FbConnection ;

                FbBackup backup = new FbBackup();
                backup.ConnectionString = fb1.ConnectionString;

                if (fb1.State != ConnectionState.Closed)
                {
                    fb1.Close();
                }
                fb1.Dispose();
                fb1 = null;

                // The timestamp format gives names such as cms_ followed by an eight-digit date,
                // an underscore and a six-digit 24-hour time, so backups made in different seconds
                // never share a name.
                string ftItem1 = "cms_" + System.DateTime.Now.ToString("yyyyMMdd_HHmmss");

                backup.BackupFiles.Add(new FbBackupFile(
                    string.Format(@"{0}\{1}.fbk", textEdit_User_Uri.Text, ftItem1), 2048));
                backup.Verbose = true;
                backup.Options = FbBackupFlags.IgnoreLimbo;


                // Clears all pooled Firebird connections before the backup starts.
                FbConnection.ClearAllPools();
                backup.Execute();

                System.Windows.MessageBox.Show("DB 백업을 완료하였습니다.", ""
                    , MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }
            catch (Exception exu)
            {
                // Any exception, from getting the connection through running the backup, is
                // reported here with its message.
                System.Windows.MessageBox.Show("DB 백업에 실패하였습니다.\n하드 용량을 확인하신후 다시 진행하여 주세요\n\n" + exu.Message, ""
                    , MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }
        #endregion

        /// 파일검색
        #region private void button_Bakup_Restore_Search_Click(object sender, RoutedEventArgs e)
        private void button_Bakup_Restore_Search_Click(object sender, RoutedEventArgs e)
        {
            // The search and restore buttons both open the same restore dialog modally.
            PopDataRestore p1 = new PopDataRestore();
            p1.ShowDialog();
        }
        #endregion

        /// 파일 복원
        #region private void button_Bakup_Restore_Excute_Click(object sender, RoutedEventArgs e)
        private void button_Bakup_Restore_Excute_Click(object sender, RoutedEventArgs e)
        {
            PopDataRestore p1 = new PopDataRestore();
            p1.ShowDialog();
        }
        #endregion

        /// DB 초기화
        #region private void button_Database_SetInit_Click(object sender, RoutedEventArgs e)
        private void button_Database_SetInit_Click(object sender, RoutedEventArgs e)
        {
            // An informational notice comes first, then a Yes/No prompt defaulting to No; any
            // answer other than Yes, including closing the box, cancels the reset.
            System.Windows.MessageBox.Show("DB초기화를 실행하시면 모든 데이터가 삭제됩니다.\n 또한 DB복구를 통하여 DB복원이 가능합니다.", ""
                , MessageBoxButton.OK, MessageBoxImage.Asterisk);

            MessageBoxResult isOk = System.Windows.MessageBox.Show(" DB초기화 전에 현재DB를 백업 하시기 바랍니다.\n\n DB초기화를 진행하시겠습니까?", ""
                , MessageBoxButton.YesNo, MessageBoxImage.Exclamation, MessageBoxResult.No);

            if (isOk != MessageBoxResult.Yes) return;

            try
            {
                App.dbCmdHelper.mSystem_DB_Initialize();
            }
            catch (Exception exu)
            {
                System.Windows.MessageBox.Show("DB초기화에 실패하였습니다. 프로그램이 다시 실행됩니다.\n" + exu.Message, ""
                    , MessageBoxButton.OK, MessageBoxImage.Hand);
            }

            // These flags are set and the application shuts down whether or not initialization
            // succeeded, which matches the failure message saying the program will run again.
            App.ThisDeEnd = false;
            App.ThisReStart = true;
            App.Current.Shutdown();
        }
        #endregion

        /// 자동로그인 설정
        #region private void buttonAutoLoginSave_Click(object sender, RoutedEventArgs e)
        private void buttonAutoLoginSave_Click(object sender, RoutedEventArgs e)
        {
            // An indeterminate (null) state counts as off. The database is updated before
            // App.IsMemberAutoLogin, so if mCustomer_AutoLogin throws, the flag stays as it was
            // and nothing here catches the error.
            if (checkBoxAutoLogin != null && checkBoxAutoLogin.IsChecked == true)
            {
                App.dbCmdHelper.mCustomer_AutoLogin(true);
                App.IsMemberAutoLogin = true;

                System.Windows.MessageBox.Show("자동로그인이 설정되었습니다.\n프로그램 종료이후 자동으로 로그된 처리 됩니다.", ""
                , MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }
            else
            {
                App.dbCmdHelper.mCustomer_AutoLogin(false);
                App.IsMemberAutoLogin = false;

                System.Windows.MessageBox.Show("자동로그인을 해지하였습니다.", ""
                , MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }
        }
        #endregion

        #region private void button_Default_Close_Click(object sender, RoutedEventArgs e)
        private void button_Default_Close_Click(object sender, RoutedEventArgs e)
        {
            // Closes this setup page by passing OpenLayoutContent.OpenSetup to
            // CommUtility.fCloseDxPage.
            CommUtility.fCloseDxPage(OpenLayoutContent.OpenSetup);
        }
        #endregion

    }
}
