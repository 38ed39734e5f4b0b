/*
 * Restores the local Firebird database from a chosen .fbk backup and then re-registers this PC
 * with the web authentication service. The browse button fills the path box, and the execute
 * button checks that file and runs the restore steps, going on to the success message and
 * application shutdown only when they return true. Those steps run in a fixed order: a proxy open
 * to test the connection, a Yes/No confirmation, the Firebird restore, index activation, turning
 * off auto-login, a main-window check, and last the certification update that sends the stored PC
 * number.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using ChurchWebServiceOldLibary;
using FirebirdSql.Data.FirebirdClient;
using System.Windows.Threading;

namespace ChurchManager.ViewWindow.WinLite
{
    /// <summary>
    /// PopDataRestore.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class PopDataRestore : Window
    {

        /// <summary>
        /// Set once in the constructor and later sent as the PC identity in the certification
        /// update, while the window shows the machine name instead.
        /// </summary>
        private string str_Unique_PC_SerialNo;
        public PopDataRestore()
        {
            InitializeComponent();

            this.str_Unique_PC_SerialNo = CommUtility.UNIQUE_PC_NUMBER();
            this.textBlock_PC_UNI.Text = System.Environment.MachineName;
        }

        private void button_Bakup_Restore_Search_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.OpenFileDialog uiFileDailog = new System.Windows.Forms.OpenFileDialog();
            uiFileDailog.AutoUpgradeEnabled = true;
            uiFileDailog.AddExtension = true;
            uiFileDailog.CheckFileExists = true;
            uiFileDailog.CheckPathExists = true;
            uiFileDailog.DefaultExt = "fbk";
            uiFileDailog.Title = "fbk 백업파일 불러오기";
            uiFileDailog.Filter = "DB백업화일 | *.fbk";
            uiFileDailog.SupportMultiDottedExtensions = false;
            uiFileDailog.Multiselect = false;

            // The window stays disabled while the file dialog is open, and is enabled again
            // whatever the user chose.
            this.IsEnabled = false;

            uiFileDailog.ShowDialog();

            // The dialog result is ignored; a cancelled dialog leaves FileName empty, so the
            // previous path in the box is kept.
            if (!string.IsNullOrWhiteSpace(uiFileDailog.FileName))
            {
                this.textEdit_Restore_Uri.Text = uiFileDailog.FileName;
            }

            this.IsEnabled = true;
        }

        private void button_Bakup_Restore_Excute_Click(object sender, RoutedEventArgs e)
        {
            // The path is checked again here because the box may hold a typed path or a file that
            // has since been removed.
            if (string.IsNullOrWhiteSpace(this.textEdit_Restore_Uri.Text) || System.IO.File.Exists(this.textEdit_Restore_Uri.Text) == false)
            {
                MessageBox.Show("복원할 DB파일이 없습니다. 복원할 파일을 선택하여 주세요.", "", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                return;
            }

            // A false result covers both a failure, already reported inside, and the user
            // declining the confirmation, so nothing more is shown.
            if (this.process_Restore_Excute() == false)
            {
                return;
            }

            MessageBox.Show("DB복구에 성공하였습니다. 프로그램이 재시작 됩니다.", "", MessageBoxButton.OK, MessageBoxImage.Asterisk);

            App.ThisDeEnd = false;
            App.ThisReStart = true;
            Application.Current.Shutdown();
            this.Close();

        }

        private bool process_Restore_Excute()
        {
            WcfService_CMS_M8 _serve = new WcfService_CMS_M8();

            try
            {
                try
                {
                    _serve.mInit_Proxy();
                    if (_serve._proxy.State != System.ServiceModel.CommunicationState.Opened)
                    { _serve._proxy.Open(); }
                }
                catch (Exception ee)
                {
                    MessageBox.Show("인터넷 연결을 확인후 다시 시도하여 주세요.\nDB복원은 인터넷 연결이 필요합니다." + ee.Message, "ERROR", MessageBoxButton.OK, MessageBoxImage.Hand);
                    return false;
                }
            }
            finally
            {
                // This finally also runs on success, so the proxy is closed again before the
                // restore and reopened for the certification call further down.
                _serve.mClose_Proxy();
            }

            // The default button is No, so pressing Enter cancels the restore.
            MessageBoxResult confirmResult = MessageBox.Show("-DB복원 전에 현재 DB를 백업 하시기 바랍니다.\n-현재 PC에서 인증(DB복구) 받으시면\n  다른 PC에 인증 사용이 중지 됩니다.\n-복구완료시 데이터는 백업시점으로 복원됩니다.\n  진행하시겠습니까?", "", MessageBoxButton.YesNo, MessageBoxImage.Exclamation, MessageBoxResult.No);
            if (confirmResult != MessageBoxResult.Yes)
            {
                return false;
            }

            FirebirdSql.Data.FirebirdClient.FbConnection fb;
            FirebirdSql.Data.Services.FbRestore fRestore;
            try
            {
                fb = App.dbCmdHelper.fCmsGetFbConnection() as FirebirdSql.Data.FirebirdClient.FbConnection;
                fRestore = new FirebirdSql.Data.Services.FbRestore();

                fRestore.ConnectionString = fb.ConnectionString;
                // The backup path comes straight from the text box, which the execute handler has
                // already checked.
                fRestore.BackupFiles.Add(new FirebirdSql.Data.Services.FbBackupFile(this.textEdit_Restore_Uri.Text, 2048));
                fRestore.Verbose = true;
                // Page size of the restored database, in bytes.
                fRestore.PageSize = 4096;
                // Replace lets the restore overwrite the existing database and Create lets it make
                // one if none exists. DeactivateIndexes leaves the indexes inactive, which is why
                // the index step follows.
                fRestore.Options = FirebirdSql.Data.Services.FbRestoreFlags.Replace | FirebirdSql.Data.Services.FbRestoreFlags.DeactivateIndexes | FirebirdSql.Data.Services.FbRestoreFlags.Create;
                // Pooled connections to the database are released before the restore replaces it.
                FirebirdSql.Data.FirebirdClient.FbConnection.ClearAllPools();
                fRestore.Execute();
            }
            catch (Exception ee)
            {
                MessageBox.Show("DB복원에 실패하였습니다.\n디스크용량을 확인후 다시 시도하여 주세요." + ee.Message);
                return false;
            }

            DbCmdHelper_DB_INIT ch3;
            try
            {
                ch3 = new DbCmdHelper_DB_INIT(App.dbCmdHelper.DbConDataHelper);
                ch3.mSystemDb_Active_Index();
            }
            catch (Exception ee)
            {
                MessageBox.Show("DB 인덱스 생성에 실폐하였습니다. 처리 속도가 느려집니다.\nDB복원을 다시 시도하여 주세요.\n" + ee.Message);
            }

            try
            {
                App.IsMemberAutoLogin = false;
                App.dbCmdHelper.mCustomer_AutoLogin(false);
            }
            catch (Exception)
            { }

            CommUtility.fGetMainFrameWindow().mSystem_DB_User_Check_Udate();



            ChurchWebServiceOldLibary.ServiceReference_CMS_Auth_M8.CMS_Certified_Update_Info Certified_Update_Info_update, recInfo_update;

            try
            {
                try
                {
                    _serve.mInit_Proxy();
                    if (_serve._proxy.State != System.ServiceModel.CommunicationState.Opened)
                    { _serve._proxy.Open(); }

                    Certified_Update_Info_update = _serve._proxy.NewClass_CMS_Certified_Update_Info();
                    recInfo_update = _serve._proxy.NewClass_CMS_Certified_Update_Info();
                    recInfo_update._Auth_Id = App.customerID;
                    recInfo_update._user_pc = str_Unique_PC_SerialNo;
                    Certified_Update_Info_update = _serve._proxy.CMS_CertifiedUpdate_Lite(recInfo_update);
                    // The proxy is closed before the result is checked, so a failed result does
                    // not leave it open.
                    if (_serve._proxy.State != System.ServiceModel.CommunicationState.Closed)
                    { _serve._proxy.Close(); }
                    if (Certified_Update_Info_update.process_Result._ResultComplate == false)
                    {
                        // A rejected update is turned into an exception so it reaches the same
                        // error message as a connection failure, showing the service's code and
                        // message.
                        throw new Exception(Certified_Update_Info_update.process_Result._ResultCode.ToString() + " " + Certified_Update_Info_update.process_Result._ResultMessage);
                    }
                }
                catch (Exception ee)
                {
                    MessageBox.Show("PC인증이 실패하였습니다.\nDB복원은 인터넷 연결이 필요합니다.\n\nDB복원을 다시 시도하여 주세요." + ee.Message, "ERROR", MessageBoxButton.OK, MessageBoxImage.Hand);
                    // The restore itself has already succeeded by this point; false only holds
                    // back the restart message and shutdown.
                    return false;
                }

            }
            finally
            {
                _serve.mClose_Proxy();
            }

            return true;
        }
    }


}
