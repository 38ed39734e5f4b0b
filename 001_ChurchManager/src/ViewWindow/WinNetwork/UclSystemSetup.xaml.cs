/*
 * Runs a settings panel for automatic backup, manual Firebird backup and restore, and database
 * reset. On initialization it reloads a single CUSTOMER_MEMBER_SYSTEM row through App.dbCmdHelper,
 * copies its auto-backup flag and folder into App.ThisBackupAutoIs and App.ThisBackupUrls, and
 * shows them on screen. Saving writes the screen values back against that same row and then
 * reloads. Backup and restore take the connection string from App.dbCmdHelper's connection and run
 * the FirebirdSql service classes after clearing all connection pools. Restore and reset both end
 * by setting App.ThisDeEnd false and App.ThisReStart true and then shutting the application down.
 */
using System;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.IO;
using System.Windows.Forms;
using FirebirdSql.Data.Services;
using FirebirdSql.Data.FirebirdClient;

namespace ChurchManager.ViewWindow.WinNetwork
{
    /// <summary>
    /// UclSystemSetup.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class UclSystemSetup : System.Windows.Controls.UserControl
    {
        public UclSystemSetup()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The settings load runs as soon as the control is initialized, and any exception it
        /// throws propagates out of this handler.
        /// </summary>
        private void UserControl_Initialized(object sender, EventArgs e)
        {
            fUserInitControl();
        }

        private void fUserInitControl()
        {
            mUser_Init_Data();
        }

        private void mUser_Init_Data()
        {
            // Clearing first keeps the table at exactly one row, and mUser_AutoBackup_Update
            // depends on that when it reads Rows[0].
            App.dsBranovanSys.Tables["CUSTOMER_MEMBER_SYSTEM"].Clear();

            DataRow dr = App.dsBranovanSys.Tables["CUSTOMER_MEMBER_SYSTEM"].NewRow();
            // dr is passed to mSystem_Master_Select before it is added, and its columns are read
            // below; the argument 10 is passed through unchanged.
            App.dbCmdHelper.mSystem_Master_Select(dr, 10);
            App.dsBranovanSys.Tables["CUSTOMER_MEMBER_SYSTEM"].Rows.Add(dr);

            if (App.dsBranovanSys.Tables["CUSTOMER_MEMBER_SYSTEM"].Rows.Count == 0)
            {
                throw new System.Exception("[ERROR_X1] 초기화 데이터를 불러올수 없습니다. 프로그램을 중지합니다. ER004");
            }
            else
            {
                // 자동백업 설정
                if (dr["CSS_AUTO_BACKUP"] == null || dr["CSS_AUTO_BACKUP"] == System.DBNull.Value || string.IsNullOrWhiteSpace(dr["CSS_AUTO_BACKUP"].ToString()))
                {
                    // A null, DBNull or whitespace-only value all mean auto-backup is off.
                    App.ThisBackupAutoIs = false;
                }
                else
                {
                    // The column is unboxed directly as bool, so it must hold a boolean value; any
                    // other stored type throws InvalidCastException here.
                    if ((bool)dr["CSS_AUTO_BACKUP"])
                    {
                        App.ThisBackupAutoIs = true;
                    }
                    else
                    {
                        App.ThisBackupAutoIs = false;
                    }
                }
                // 백업위치 설정
                if (dr["CSS_AUTO_BACKUP_URL"] == null || dr["CSS_AUTO_BACKUP_URL"] == System.DBNull.Value || string.IsNullOrWhiteSpace(dr["CSS_AUTO_BACKUP_URL"].ToString()))
                {
                    // A missing or blank folder is stored as an empty string, so
                    // App.ThisBackupUrls and the text box receive "" rather than null.
                    App.ThisBackupUrls = "";
                }
                else
                {
                    App.ThisBackupUrls = dr["CSS_AUTO_BACKUP_URL"].ToString();
                }
            }
            
            // 화면 초기화
            if ( App.ThisBackupAutoIs) { checkBox_Backup_IsAutoBackup.IsChecked = true; }
            else { checkBox_Backup_IsAutoBackup.IsChecked = false; }

            // 자동백업위치 
            textEdit_Bakup_Locate.Text = App.ThisBackupUrls;
        }

        // (전도시스템-시스템설정) 자동백업 설치 위치 설정
        private void mUser_AutoBackup_Update()
        {
            // These hold the values written when auto-backup is unchecked: false, plus the folder
            // text if there is any, else "". Both are passed as object to mSystem_Master_Update.
            object ssBackup_Auto;
            object ssBackup_Auto_Urls;
            ssBackup_Auto = false;
            ssBackup_Auto_Urls = "";
            // The folder is kept even when auto-backup is off, so unchecking the box does not
            // erase the chosen path.
            if (!string.IsNullOrWhiteSpace(textEdit_Bakup_Locate.Text))
            {
                ssBackup_Auto_Urls = textEdit_Bakup_Locate.Text.ToString();
            }

            // 자동백업 설정 체크를 하였을 때
            if (checkBox_Backup_IsAutoBackup.IsChecked.Value == true)
            {
                ssBackup_Auto = true;

                // With the box checked, the folder must be non-blank and must exist on disk.
                // Either failure shows a warning and returns before the database is touched.
                if (string.IsNullOrWhiteSpace(textEdit_Bakup_Locate.Text))
                {
                    System.Windows.MessageBox.Show("백업하실 디렉토리를 입력하여 주세요", "", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    return;
                }
                else
                {
                    // 디렉토리 위치를 알수 없는 경우 실행불가
                    if (!Directory.Exists(textEdit_Bakup_Locate.Text))
                    {
                        System.Windows.MessageBox.Show("지정하신 디렉토리에 접근할수 없습니다. 다른 디렉토리로 변경하여 주세요", "", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                        return;
                    }
                }
            }
            
            try
            {
                // This writes against Rows[0], the row loaded by mUser_Init_Data, so that load
                // must have run first; the four trailing nulls are passed for arguments this panel
                // does not set.
                App.dbCmdHelper.mSystem_Master_Update(
                    App.dsBranovanSys.Tables["CUSTOMER_MEMBER_SYSTEM"].Rows[0], 
                    0,// 로그발생여부 (0 or 1 or 2)
                    ssBackup_Auto, ssBackup_Auto_Urls, 
                    null, null, 
                    null, null);
            }
            catch (Exception ex)
            {
                // On failure, the user's edits stay on screen and the reload after the success
                // message is skipped.
                System.Windows.MessageBox.Show("설정변경에 실패하였습니다. 잠시후 다시 시도하여주세요.\n\n" + ex.Message, "", MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }

            // Only after a successful save is the data reloaded, which refreshes
            // App.ThisBackupAutoIs and App.ThisBackupUrls from the database.
            System.Windows.MessageBox.Show("자동백업 설정이 적용되었습니다.", "", MessageBoxButton.OK, MessageBoxImage.Information);
            // 초기화
            mUser_Init_Data();
        }

        private void button_Bakup_Locate_Search_Click(object sender, RoutedEventArgs e)
        {
            // The control is disabled while the modal dialog is open. A cancelled dialog leaves
            // SelectedPath empty on this new instance, so the text box keeps its earlier value.
            System.Windows.Forms.FolderBrowserDialog Fb = new System.Windows.Forms.FolderBrowserDialog();

            Fb.ShowNewFolderButton = true; // Folder 생성 허용
            this.IsEnabled = false;
            Fb.ShowDialog();

            if (!string.IsNullOrWhiteSpace(Fb.SelectedPath)) { textEdit_Bakup_Locate.Text = Fb.SelectedPath; }
            this.IsEnabled = true;
        }

        private void button_Bakup_Locate_Excute_Click(object sender, RoutedEventArgs e)
        {
            // 수정
            mUser_AutoBackup_Update();
        }

        /// <summary>
        /// This is the same folder pick as for the auto-backup location, but it fills the manual
        /// backup target box instead.
        /// </summary>
        private void button_Bakup_User_Search_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.FolderBrowserDialog Fb = new System.Windows.Forms.FolderBrowserDialog();

            Fb.ShowNewFolderButton = true; // Folder 생성 허용
            this.IsEnabled = false;
            Fb.ShowDialog();

            if (!string.IsNullOrWhiteSpace(Fb.SelectedPath)) { textEdit_User_Uri.Text = Fb.SelectedPath; }

            this.IsEnabled = true;
        }

        // (전도시스템-시스템설정) 데이터베이스 백업
        private void button_Bakup_User_Excute_Click(object sender, RoutedEventArgs e)
        {
            // The path is checked whether it was typed or chosen through the dialog, so a typed
            // folder that does not exist is rejected.
            if ( string.IsNullOrWhiteSpace(textEdit_User_Uri.Text) || !System.IO.Directory.Exists(textEdit_User_Uri.Text) )
            {
                System.Windows.MessageBox.Show("잘못된 디렉토리 입니다. 디렉토리를 다시 설정하여 주세요", "", MessageBoxButton.OK, MessageBoxImage.Information);
                return;
            }

            try
            {
                // Only the connection string is used; the connection is closed and disposed right
                // away so it is not held open while the backup runs.
                FbConnection conn = App.dbCmdHelper.fCmsGetFbConnection() as FbConnection;
                
                FbBackup backupSvc = new FbBackup();
                backupSvc.ConnectionString = conn.ConnectionString;

                if (conn.State != ConnectionState.Closed) { conn.Close(); }                
                conn.Dispose(); conn = null;

                string fileName = "cms_" + DateTime.Now.ToString("yyyyMMdd_hhmmss");

                // The file goes into the chosen folder as cms_ followed by the timestamp and .fbk.
                // For example, the folder D:\Bak gives D:\Bak\cms_<timestamp>.fbk.
                backupSvc.BackupFiles.Add(
                    new FbBackupFile(
                        string.Format("{0}\\{1}.fbk", 
                        textEdit_User_Uri.Text, 
                        fileName
                    ), 2048));

                backupSvc.Verbose = true;
                // IgnoreLimbo lets the backup proceed past transactions left in limbo rather than
                // stopping on them.
                backupSvc.Options = FbBackupFlags.IgnoreLimbo;

                // Clearing the pools closes this process's pooled connections before the backup
                // service connects.
                FirebirdSql.Data.FirebirdClient.FbConnection.ClearAllPools();

                backupSvc.Execute();

                System.Windows.MessageBox.Show("DB 백업을 완료하였습니다.", "", MessageBoxButton.OK, MessageBoxImage.Information);
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show("DB 백업에 실패하였습니다.\n하드 용량을 확인하신후 다시 진행하여 주세요\n\n" + ex.Message, "", MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }
        }

        private void button_Bakup_Restore_Search_Click(object sender, RoutedEventArgs e)
        {
            // This picks a single existing .fbk file. A cancelled dialog leaves FileName empty on
            // this new instance, so the restore box keeps its previous value.
            System.Windows.Forms.OpenFileDialog Fb = new System.Windows.Forms.OpenFileDialog();

            Fb.AutoUpgradeEnabled = true;
            Fb.AddExtension = true;
            Fb.CheckFileExists = true;
            Fb.CheckPathExists = true;
            Fb.DefaultExt = "fbk";
            Fb.Title = "fbk 백업파일 불러오기";
            Fb.Filter = "DB백업화일 | *.fbk";
            Fb.SupportMultiDottedExtensions = false;
            Fb.Multiselect = false; // True = 여러개의 파일 선택 허용.

            this.IsEnabled = false;
            Fb.ShowDialog();

            if (!string.IsNullOrWhiteSpace(Fb.FileName))
            {
                textEdit_Restore_Uri.Text = Fb.FileName;
            }

            this.IsEnabled = true;
        }

        // (전도시스템-시스템설정) 데이터베이스 복원
        private void button_Bakup_Restore_Excute_Click(object sender, RoutedEventArgs e)
        {
            if ( string.IsNullOrWhiteSpace(textEdit_Restore_Uri.Text) || !System.IO.File.Exists(textEdit_Restore_Uri.Text) )
            {
                System.Windows.MessageBox.Show("복원할 파일이 없습니다. 복원할 파일을 선택하여 주세요.", "", MessageBoxButton.OK, MessageBoxImage.Information);
                return;
            }

            // The prompt defaults to No, so only an explicit Yes goes on to the restore.
            MessageBoxResult ss = System.Windows.MessageBox.Show(" DB복원전에 현재DB를 백업 하시기 바랍니다.\n 실행시 데이터는 백업시점으로 복원됩니다.\n 또한 복원이후 프로그램이 재시작 됩니다. 진행하시겠습니까?", "", MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No);

            if (ss != MessageBoxResult.Yes) { return; }
            
            // 백업복구 진행
            try
            {
                FbConnection conn = App.dbCmdHelper.fCmsGetFbConnection() as FbConnection;

                FbRestore restoreSvc = new FbRestore();
                restoreSvc.ConnectionString = conn.ConnectionString;
                restoreSvc.BackupFiles.Add(new FbBackupFile(textEdit_Restore_Uri.Text, 2048));
                restoreSvc.Verbose = true;
                restoreSvc.PageSize = 4096;
                // Create | Replace lets the restore overwrite the database named by the current
                // connection string, and PageSize 4096 sets the page size of the rebuilt database.
                restoreSvc.Options = FbRestoreFlags.Create | FbRestoreFlags.Replace;

                // Pools are cleared so this process holds no open connections to the database
                // being replaced.
                FirebirdSql.Data.FirebirdClient.FbConnection.ClearAllPools();

                restoreSvc.Execute();
                                
                // 데이터베이스 준비
                DbCmdHelper_DB_INIT db = new DbCmdHelper_DB_INIT(App.dbCmdHelper.DbConDataHelper);
                // This runs only if restoreSvc.Execute returned without throwing, using a
                // DbCmdHelper_DB_INIT built on the existing helper's connection data.
                db.mSystemDb_Active_Index();
                
                // 자동 로그인 체크 해제
                try
                {
                    // A failure while clearing auto-login is swallowed, so it cannot turn a
                    // completed restore into the failure message below.
                    App.IsMemberAutoLogin = false;
                    App.dbCmdHelper.mCustomer_AutoLogin(false);
                }
                catch (Exception)
                { 
                    // 자동로그인 실패
                }

                System.Windows.MessageBox.Show("DB복구에 성공하였습니다. 자동으로 프로그램이 재시작 됩니다.");
               
            }
            catch (Exception ex)
            {
                // Any exception, including one from the index step, shows this message and returns
                // without shutting down.
                System.Windows.MessageBox.Show("DB복원에 실패하였습니다.\n DB를 이용중인 사용자가 있을시 복원이 중지 됩니다. \n\n잠시후 다시 시도하여 주세요.\n\n" + ex.Message, "", MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }
            // 프로그램 재시작 (재시작해야 가동됨)
            App.ThisDeEnd = false;
            App.ThisReStart = true;
            System.Windows.Application.Current.Shutdown();
        }

        private void button_Database_SetInit_Click(object sender, RoutedEventArgs e)
        {
            // An information notice is shown first, followed by a Yes/No prompt that defaults to
            // No.
            System.Windows.MessageBox.Show("DB초기화를 실행하시면 모든 데이터가 삭제됩니다.\n 또한 DB복구를 통하여 DB복원이 가능합니다.", "", MessageBoxButton.OK, MessageBoxImage.Information);

            MessageBoxResult ss = System.Windows.MessageBox.Show(" DB초기화 전에 현재DB를 백업 하시기 바랍니다.\n\n DB초기화를 진행하시겠습니까?", "", MessageBoxButton.YesNo, MessageBoxImage.Exclamation, MessageBoxResult.No);

            if (ss != MessageBoxResult.Yes) { return; }

            try
            {
                App.dbCmdHelper.mSystem_DB_Initialize();
            }
            catch(Exception ex)
            {
                System.Windows.MessageBox.Show("DB초기화에 실패하였습니다. 프로그램이 다시 실행됩니다.\n" + ex.Message, "", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
            // 프로그램 재시작 (재시작해야 가동됨)
            App.ThisDeEnd = false;
            App.ThisReStart = true;
            // Unlike restore, reset shuts down even when mSystem_DB_Initialize throws, because the
            // catch only shows a message and then falls through.
            System.Windows.Application.Current.Shutdown();
        }

        /// <summary>
        /// Closes this panel by passing OpenLayoutContent.OpenSetup to CommUtility.fCloseDxPage.
        /// </summary>
        private void button_Default_Close_Click(object sender, RoutedEventArgs e)
        {
            // 패널 닫기
            CommUtility.fCloseDxPage(OpenLayoutContent.OpenSetup);
        }

        private void button_ChangePassword_Click(object sender, RoutedEventArgs e)
        {

        }
    }
}
