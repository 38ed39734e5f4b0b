/*
 * Shows an exit confirmation dialog that reports the user's choice through a shared ArrayList, and
 * lets a top-level administrator back up the Firebird database to a chosen folder before exiting.
 * The constructor resets the caller's list to a single false entry. Each close or backup path
 * writes index 0 before closing, so the list holds true only when exit was confirmed, or when a
 * backup finished and the user chose to quit.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Collections;
using FirebirdSql.Data.Services;
using FirebirdSql.Data.FirebirdClient;
using System.IO;
using System.Windows.Forms;
using ChurchWebServiceOldLibary;

namespace ChurchManager.ViewWindow.WinNetwork {
    /// <summary>
    /// PopBranovanExit.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class PopBranovanExit : Window {
        /// <summary>
        /// The caller's list is kept by reference and reset to one false entry, so index 0 exists
        /// before any handler writes to it and the caller's list shows the result after close.
        /// </summary>
        public PopBranovanExit(ArrayList argIsExitApp) {
            InitializeComponent();
            argIsExitApp.Clear();
            IsExitApp = argIsExitApp;
            IsExitApp.Add(false);
        }
        #region 프로그램 종료/백업
        private void Window_Loaded(object sender, RoutedEventArgs e) {  
            // Only a top-level admin login gets the backup button. Other users get it Hidden,
            // which keeps its layout space, along with text saying a backup needs that role.
            if (App.IsMemberLogin_S_Admin) {
                this.textBlock_AutoSave_Info1.Text = " * \"백업후 종료\" 버튼으로 백업을 하실수 있습니다.";
                this.textBlock_AutoSave_Info2.Text = "";
                this.textBlock_TopTitle_2.Text = "  프로그램을 종료하기 전 데이터를 백업 하실수 있습니다.";
                this.textBlock_TopTitle_3.Text = "데이터 백업 후 종료 하시겠습니까?";
                this.button_Backup_Close.Visibility = Visibility.Visible;
            }
            else {
                this.textBlock_AutoSave_Info1.Text = "";
                this.textBlock_AutoSave_Info2.Text = "";
                this.textBlock_TopTitle_2.Text = "프로그램을 종료 하시겠습니까?";
                this.textBlock_TopTitle_3.Text = "* 총관리자 권한으로 로그인시 백업이 가능합니다.";
                this.button_Backup_Close.Visibility = Visibility.Hidden;
            }
        }
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e) {
        }
        ArrayList IsExitApp = null;
        void button_Close_Cancel(object sender, RoutedEventArgs e) {
            IsExitApp[0] = false;
            this.Close();
        }
        void button_Close_Process(object sender, RoutedEventArgs e) {
            IsExitApp[0] = true;
            this.Close();
        }
        /// <summary>
        /// The window is disabled while the folder picker is open, and finally re-enables it on
        /// every path, including cancel.
        /// </summary>
        void button_Close_Backup(object sender, RoutedEventArgs e) {      
            FolderBrowserDialog dlg = new FolderBrowserDialog();
            dlg.ShowNewFolderButton = true;
            String selectedPath = "";
            try {
                this.IsEnabled = false;
                DialogResult result  = dlg.ShowDialog();
                if (result != System.Windows.Forms.DialogResult.OK) {
                    this.IsEnabled = true;
                    return;
                }
                if (!String.IsNullOrWhiteSpace(dlg.SelectedPath)) {
                    selectedPath = dlg.SelectedPath;
                }
            }
            finally {
                this.IsEnabled = true;
            }

            // A blank SelectedPath leaves selectedPath empty, so it is rejected here along with a
            // folder that no longer exists.
            if (String.IsNullOrWhiteSpace(selectedPath) || !Directory.Exists(selectedPath)) {
                System.Windows.MessageBox.Show("잘못된 디렉토리 입니다. 디렉토리를 다시 설정하여 주세요", "", MessageBoxButton.OK, MessageBoxImage.Information);             
                return;
            }

            try {              
                FbConnection dbCon = App.dbCmdHelper.fCmsGetFbConnection() as FbConnection;
                FbBackup backup = new FbBackup();   //Firebird DB Backup

                // The connection string is copied before the connection is closed and disposed,
                // and ClearAllPools runs just before Execute, so no pooled connection from this
                // client stays open while the backup runs.
                backup.ConnectionString = dbCon.ConnectionString;

                if (dbCon.State != System.Data.ConnectionState.Closed) {
                    dbCon.Close();
                }
                dbCon.Dispose(); dbCon = null;

                // The name carries the current time down to the second, so backups taken in
                // different seconds get separate .fbk files in the chosen folder.
                string fileName = "cms_" + DateTime.Now.ToString("yyyyMMdd_HHmmss");
                
                backup.BackupFiles.Add(new FbBackupFile(String.Format("{0}\\{1}.fbk",
                                                        selectedPath, fileName), 2048));               
        
                backup.Verbose = true;
                backup.Options = FbBackupFlags.IgnoreLimbo;
                FbConnection.ClearAllPools();
                backup.Execute();

                MessageBoxResult result = System.Windows.MessageBox.Show("DB 백업을 완료하였습니다.\n프로그램을 종료 하시겠습니까?", "",
                                                                 MessageBoxButton.YesNo, MessageBoxImage.Information, MessageBoxResult.Yes);
                // Answering No keeps the dialog open with index 0 unchanged. After any exception
                // the message includes ex.Message, and the dialog also stays open.
                if (result == MessageBoxResult.Yes) {
                    IsExitApp[0] = true;
                    this.Close();
                }   
            }
            catch (Exception ex) {
                System.Windows.MessageBox.Show("DB 백업에 실패하였습니다.\n하드 용량및 백업 위치(폴더)를 확인하신후 다시 진행하여 주세요\n\n" + ex.Message, "", MessageBoxButton.OK, MessageBoxImage.Error);             
            }
        }     
        #endregion   
    }

}
