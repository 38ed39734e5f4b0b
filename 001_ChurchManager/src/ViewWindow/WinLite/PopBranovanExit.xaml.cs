/*
 * Shows the exit confirmation window and, depending on the user's choice, writes a Firebird backup
 * file before the application closes. The caller passes in an ArrayList that the constructor
 * resets to a single false entry. The buttons set that entry and close the window, and
 * Window_Closing reads it to decide whether to run the automatic backup into the configured
 * folder. The manual backup button lets the user pick a folder and backs up there. If the user
 * then confirms, it marks the exit and closes, which goes through the same closing handler.
 */
using System;
using System.Collections;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.IO;

using FirebirdSql.Data.FirebirdClient;
using FirebirdSql.Data.Isql;
using FirebirdSql.Data.Services;

namespace ChurchManager.ViewWindow.WinLite
{
    /// <summary>
    /// PopBranovanExit.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class PopBranovanExit : Window
    {


        /// <summary>
        /// Shared with the caller, so element 0 is how the user's exit choice is visible outside
        /// this window after it closes.
        /// </summary>
        private ArrayList IsExitApp;
        public PopBranovanExit(ArrayList argIsExitApp)
        {
            InitializeComponent();
            // Clearing first makes element 0 this window's flag even if the list was reused. The
            // default false means closing any other way counts as not exiting.
            argIsExitApp.Clear();
            this.IsExitApp = argIsExitApp;
            this.IsExitApp.Add(false);
        }


        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // The two info lines appear only when automatic backup is switched on, and are blanked
            // otherwise.
            if (App.ThisBackupAutoIs)
            {
                this.textBlock_AutoSave_Info1.Text = "*현재 '자동백업'을 사용중입니다.";
                this.textBlock_AutoSave_Info2.Text = "  종료시 '설정한 폴더'에 자동 자동 백업됩니다.";
            }
            else
            {
                this.textBlock_AutoSave_Info1.Text = "";
                this.textBlock_AutoSave_Info2.Text = "";
            }
        }
        
        
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {

            #region 자동백업 설정 : 창이닫힘 -> 자동백업 설정 켜져있으면 해당 폴더에 자동 백업 
            // Only an exit choice triggers the automatic backup. The cancel button leaves the flag
            // false, so the window just closes.
            if (Boolean.Parse(this.IsExitApp[0].ToString()) )
            {

                if (App.ThisBackupAutoIs)
                {
                    if (String.IsNullOrWhiteSpace(App.ThisBackupUrls) || !Directory.Exists(App.ThisBackupUrls))
                    {
                        MessageBoxResult rtnResult = MessageBox.Show("백업할 디렉토리가 잘못되었습니다!\n" +
                                                       "'시스템설정'에서 백업위치를 확인하여 주세요!\n\n" +
                                                       "프로그램을 종료하시겠습니까? 종료시 백업이 되지 않습니다.\n\n[Not Found BackupUrl]" 
                                                      , "", MessageBoxButton.YesNo, MessageBoxImage.Warning);
                        // Yes lets the window close without a backup. No sets Cancel, so the
                        // window stays open and the user can fix the folder setting.
                        if (rtnResult == MessageBoxResult.Yes)
                        {   
                            return;
                        }
                        else
                        {
                            e.Cancel = true;
                            return;
                        }
                    }


                    try
                    {
                        // The connection is fetched only to copy its connection string into the
                        // backup service, then closed and disposed. If it is not an FbConnection,
                        // cn is null and the resulting exception is handled by the catch below.
                        IDbConnection rtn_Conn = App.dbCmdHelper.fCmsGetFbConnection();
                        FbConnection cn = rtn_Conn as FbConnection;
                        FbBackup fbBackup = new FbBackup();
                        fbBackup.ConnectionString = cn.ConnectionString;
                        if (cn.State != ConnectionState.Closed)
                        {
                            cn.Close();
                        }

                        cn.Dispose();
                        cn = null;

                        // The name is built from the current time, so each run writes a file
                        // shaped like cms_yyyyMMdd_hhmmss.fbk inside the configured folder.
                        string fileNames = "cms_" + DateTime.Now.ToString("yyyyMMdd_hhmmss");
                        fbBackup.BackupFiles.Add(new FbBackupFile(String.Format( "{0}\\{1}.fbk", App.ThisBackupUrls, fileNames), 2048));
                        //** verbose on
                        fbBackup.Verbose = true;
                        fbBackup.Options = FbBackupFlags.IgnoreLimbo;

                        // Releases this process's pooled Firebird connections before the
                        // service-based backup runs.
                        FbConnection.ClearAllPools();
                        fbBackup.Execute();
                    }
                    catch (Exception exA)
                    {
                        // A failure is only reported. Cancel is not set, so the window still
                        // closes after this message.
                        MessageBox.Show("DB 백업에 실패하였습니다." + "\n" +
                                        "하드 용량을 및 설정을 확인하신후" + "\n" +
                                        "다시 시도하여 주세요." + "\n\n\n" +
                                        exA.Message
                                        , "", MessageBoxButton.OK, MessageBoxImage.Information);
                    }
                }
            }
            #endregion

        }


        // 닫기버턴 클릭
        private void button_Close_Cancel(object sender, RoutedEventArgs e)
        {
            this.IsExitApp[0] =false;
            this.Close();
        }
        private void button_Close_Process(object sender, RoutedEventArgs e)
        {
            this.IsExitApp[0] = true;
            this.Close();
        }


        // 백업후 닫기 버턴 클릭
        private void button_Close_Backup(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.FolderBrowserDialog folderBrowser = new System.Windows.Forms.FolderBrowserDialog();
            folderBrowser.ShowNewFolderButton = true;
            string strSelectedPath = "";
            // Disables this window while the folder dialog is open. The finally block re-enables
            // it on every path, including the early return.
            this.IsEnabled = false;
            try
            {
                System.Windows.Forms.DialogResult rtn = folderBrowser.ShowDialog();
                if (rtn == System.Windows.Forms.DialogResult.OK)
                {
                    if (!String.IsNullOrWhiteSpace(folderBrowser.SelectedPath))
                    {
                        strSelectedPath = folderBrowser.SelectedPath;
                    }
                }
                else
                {
                    this.IsEnabled = true;
                    return;
                }
            }
            finally
            {
                this.IsEnabled = true;
            }
           

            // Catches both an OK with an empty path and a folder that no longer exists.
            if(String.IsNullOrWhiteSpace(strSelectedPath) 
           || !Directory.Exists(strSelectedPath)
                )
            {
                MessageBox.Show("잘못된 디렉토리 입니다. 디렉토리를 다시 설정하여 주세요"
                                , "", MessageBoxButton.OK, MessageBoxImage.Information);
                return;
            }


             #region(DB백업) - instance사용
            try
            {

                IDbConnection rtn_Conn = App.dbCmdHelper.fCmsGetFbConnection();
                FbConnection cn = rtn_Conn as FbConnection;
                FbBackup fbBackup = new FbBackup();
                fbBackup.ConnectionString = cn.ConnectionString;
                if (cn.State != ConnectionState.Closed)
                {
                    cn.Close();
                }

                cn.Dispose();
                cn = null;
                
                string fileNames = "cms_" + DateTime.Now.ToString("yyyyMMdd_hhmmss");
                fbBackup.BackupFiles.Add(new FbBackupFile(String.Format( "{0}\\{1}.fbk",strSelectedPath, fileNames), 2048));
                //** verbose on
                fbBackup.Verbose = true;
                fbBackup.Options = FbBackupFlags.IgnoreLimbo;

                FbConnection.ClearAllPools();
                fbBackup.Execute();
                

                // Yes is the default button, so pressing Enter confirms the exit.
                MessageBoxResult rs = MessageBox.Show("DB 백업을 완료하였습니다."+"\n"+"프로그램을 종료 하시겠습니까?"
                                , "", MessageBoxButton.YesNo, MessageBoxImage.Information, MessageBoxResult.Yes);

                if (rs == MessageBoxResult.Yes)
                {
                    // Setting the flag before Close means Window_Closing also runs the automatic
                    // backup when it is enabled.
                    this.IsExitApp[0] = true;
                    this.Close();
                }
            }
            catch (Exception ex)
            {
                // On failure the window stays open and the flag is unchanged, so the user can
                // retry or pick another button.
                MessageBox.Show("DB 백업에 실패하였습니다."+"\n"+"하드 용량및 백업 위치(폴더)를 확인하신후 다시 진행하여 주세요"+"\n\n"+ex.Message
                            , "", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            
            #endregion

        }

    }
}
