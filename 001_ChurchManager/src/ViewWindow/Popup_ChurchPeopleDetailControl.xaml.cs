/*
 * Part of the member detail popup: it saves or clears a member's photo, loads the member's family,
 * visit, attendance, offering, duty and grade data into the window's tables, adds members to or
 * removes them from a family, and handles the window's buttons, address lookup, e-mail domain
 * toggle and certificate printing. The current member row is held in drParentChrist, and its
 * CM_SEQ and CM_FAMILY_MASTER_CM_SEQ values are passed to App.dbCmdHelper calls, which fill
 * dsBranovanAdd or the dtChrist* tables. mUser_Chrsit_Addon_Select is the central reload: it
 * empties the six detail tables and then runs each section loader, and the update and family
 * handlers call it again after changing data. Three one-shot flags make each year editor ignore
 * its first value change.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Collections;
using System.Data;
using System.IO;

using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;

using DevExpress.Xpf.Docking;

using ChurchManager.Library;
using ChurchManager;

namespace ChurchManager.ViewWindow
{
    /// <summary>
    /// PopChristianDetail.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class PopChristianDetail : Window
    {
        #region mUser_Christ_Image_Update : 이미지 저장 메서드

        /// <summary>
        /// 이미지 저장
        /// </summary>
        /// <param name="argDr"></param>
        private void mUser_Christ_Image_Update(DataRow argDr)
        {
            // A null row shows a message and returns before anything is written.
            if (argDr == null)
            {
                MessageBox.Show("입력할 항목이 없습니다.");
                return;
            }
            // CM_SEQ is required because it is the key the photo is stored under; null, DBNull and
            // blank text are all rejected here.
            if (argDr["CM_SEQ"] == null || argDr["CM_SEQ"] == DBNull.Value || string.IsNullOrWhiteSpace(argDr["CM_SEQ"].ToString()))
            {
                MessageBox.Show("입력할 항목이 없습니다.");
                return;
            }

            // Only null, DBNull and blank were filtered above, so non-numeric text in CM_SEQ makes
            // long.Parse throw here.
            long seq = long.Parse(argDr["CM_SEQ"].ToString());
            //https://docs.microsoft.com/en-us/dotnet/api/system.io.memorystream?view=netframework-4.8
            //https://stackoverflow.com/questions/807984/convert-a-byte-array-to-an-imagesource-in-code
            if (imageEdit_CM_PHOTO_ID.Source != null && imageEdit_CM_PHOTO_ID.Source as BitmapImage != null)
            {
                // A photo can be saved only when it is a BitmapImage backed by a MemoryStream. A
                // BitmapImage with another kind of source returns at this point without a message
                // and without a database call.
                BitmapImage srcBit = (BitmapImage)imageEdit_CM_PHOTO_ID.Source;
                MemoryStream stream = srcBit.StreamSource as MemoryStream;
                if (stream == null)
                {
                    stream = null;
                    srcBit = null;
                    return;
                }

                // If the stream cannot be read, nothing is saved and no message is shown.
                if (stream.CanRead)
                {
                    System.Drawing.Image drawBit = System.Drawing.Image.FromStream(new MemoryStream(stream.ToArray()));

                    // System.Drawing reads its own copy of the bytes, so the source stream stays
                    // open and the BitmapImage on screen can be saved again later.
                    stream = null;

                    // Every saved photo is redrawn at a fixed 100 x 120 size, whatever its source
                    // size. A 400 x 600 picture is scaled by 1/4 across and 1/5 down, so its
                    // proportions are not kept.
                    int width = 100, height = 120;

                    System.Drawing.Bitmap bmp = new System.Drawing.Bitmap(width, height);
                    System.Drawing.Graphics gp = System.Drawing.Graphics.FromImage(bmp);
                    System.Drawing.SolidBrush blackBrush = new System.Drawing.SolidBrush(System.Drawing.Color.Black);

                    // The black fill goes under the drawn image, so transparent areas come out
                    // black in the JPEG, which has no alpha channel.
                    gp.FillRectangle(blackBrush, 0, 0, bmp.Width, bmp.Height);
                    gp.DrawImage(drawBit, 0, 0, bmp.Width, bmp.Height); //이미지 처리

                    // The encoded JPEG is copied into a byte array sized to the stream length.
                    // Position is reset to 0 first because Save leaves it at the end of the data.
                    MemoryStream memoryStream = new MemoryStream();
                    bmp.Save(memoryStream, System.Drawing.Imaging.ImageFormat.Jpeg);

                    try
                    {
                        byte[] streamBytes = new byte[memoryStream.Length];
                        memoryStream.Position = 0;
                        memoryStream.Read(streamBytes, 0, (int)streamBytes.Length);

                        memoryStream.Position = 0;
                        memoryStream.Flush();
                        memoryStream.Close();
                        memoryStream.Dispose();
                        memoryStream = null;

                        // The JPEG bytes are written for this seq. An exception from the write is
                        // caught below and shown to the user.
                        App.dbCmdHelper.fChristMemberUpdate_Image(seq, streamBytes);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show("이미지 등록에 실패하였습니다.\n\n\n" + ex.Message);
                        return;
                    }
                }
            }
            else
            {
                // With no BitmapImage in the editor, the photo is treated as deleted: the editor
                // is cleared and null is sent as the stored image.
                try
                {
                    imageEdit_CM_PHOTO_ID.Source = null;
                    imageEdit_CM_PHOTO_ID.Clear();

                    App.dbCmdHelper.fChristMemberUpdate_Image(seq, null);
                    return;
                }
                catch (Exception ex)
                {
                    MessageBox.Show("성도 이미지 삭제에 실패하였습니다.\n\n" + ex.Message);
                    return;
                }
            }
        }

        #endregion

        #region
        /// <summary>
        /// 부가기능 정보 불러오기
        /// </summary>
        /// <param name="argDrCurrentRow"></param>
        private void mUser_Chrsit_Addon_Select(DataRow argDrCurrentRow)
        {
            // All six tables are emptied before the null check, so a null row leaves every grid
            // empty instead of showing the previous member.
            dtChristFamily.Clear();
            dtChristLocalWorShip.Clear();
            dtChristAttend.Clear();
            dtChristOffering.Clear();
            dtChristDuty.Clear();
            dtChristGrade.Clear();

            if (argDrCurrentRow == null) { return; };

            #region 가족정보 가져오기
            // The family list is looked up by the family master's SEQ, not the member's own SEQ. A
            // member with no master therefore gets an empty family table.
            if (argDrCurrentRow["CM_FAMILY_MASTER_CM_SEQ"] != null
                && argDrCurrentRow["CM_FAMILY_MASTER_CM_SEQ"] != DBNull.Value
                && !string.IsNullOrWhiteSpace(argDrCurrentRow["CM_FAMILY_MASTER_CM_SEQ"].ToString()))
            {
                mUser_Christ_Family_Select(long.Parse(argDrCurrentRow["CM_FAMILY_MASTER_CM_SEQ"].ToString()));
            }
            #endregion

            #region 선택한 회원의 추가정보 가져오기
            if (argDrCurrentRow["CM_SEQ"] != null
                 && argDrCurrentRow["CM_SEQ"] != DBNull.Value
                 && !string.IsNullOrWhiteSpace(argDrCurrentRow["CM_SEQ"].ToString()))
            {
                // The text is trimmed and single quotes are removed before parsing, so values such
                // as ' 57' or '57' parse to 57.
                long rlongSEQ = long.Parse(argDrCurrentRow["CM_SEQ"].ToString().Trim().Replace("'", ""));

                // Each loader catches its own errors and shows a message, so a failure in one
                // section does not stop the later sections from loading.
                mUser_Christ_Attending_Select(rlongSEQ); //출석정보 출력
                mUser_Christ_LocalWorShip_Select(rlongSEQ); //심방정보 출력

                mUser_Christ_Offering_Select(rlongSEQ); //헌금내역 출력

                mUser_Christ_Duty_Select(rlongSEQ); //직분이력 출력
                mUser_Christ_Grade_Select(rlongSEQ); //등급이력 출력
            }
            #endregion
        }
        #endregion

        #region : 가족정보 조회

        private void mUser_Christ_Family_Select(long argFamilyMasterKey)
        {
            try
            {
                // familySerchKey is a shared search object. Its family list is reset so that only
                // this one master key is searched.
                familySerchKey.ar_CM_FAMILY.Clear();
                familySerchKey.ar_CM_FAMILY.Add(argFamilyMasterKey);
                // The result is filled into dsBranovanAdd, and dtChristFamily is read from it just
                // below, so the family rows are expected to land in that table.
                App.dbCmdHelper.fChristMemberSelect(dsBranovanAdd, ChristMemberFilter.DetailFilter, null, false, false, 0, 0, null, null, familySerchKey);

                // Each family row gets its photo through a separate call keyed by its CM_SEQ,
                // which means one image query per family member, stored in CM_ADD_BINARY.
                foreach (DataRowView DR in dtChristFamily.DefaultView)
                {
                    DR.Row["CM_ADD_BINARY"] = App.dbCmdHelper.fChristMemberSelect_Image(Convert.ToInt64(DR.Row["CM_SEQ"].ToString()));
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("가족관계 목록 불로오기가 실패하였습니다.\n\n" + ex.Message, "[ERROR]", MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }
        }

        #endregion

        #region : 심방정보 출력

        private void mUser_Christ_LocalWorShip_Select(long argCmSeq)
        {
            DateTime TStart = dateEdit_Add_LocalWarship_Year.DateTime;

            // A year text of "0" or blank stops the load with a warning, so the visits table the
            // caller cleared stays empty.
            if (dateEdit_Add_LocalWarship_Year.Text == "0" || string.IsNullOrWhiteSpace(dateEdit_Add_LocalWarship_Year.Text))
            {
                MessageBox.Show("검색 년도가 잘못되었습니다.", "", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }

            // Only the year of the editor's date is sent, as a string in a one-item list; for
            // example, a date of 2023-03-15 sends "2023".
            ArrayList cAr_LongCode = new ArrayList();
            if (string.IsNullOrWhiteSpace(dateEdit_Add_LocalWarship_Year.Text))
            {
                cAr_LongCode.Add(DateTime.Now.Year.ToString());
            }
            else
            {
                cAr_LongCode.Add(dateEdit_Add_LocalWarship_Year.DateTime.Year.ToString());
            }

            try
            {
                // The member SEQ is passed as a one-item list of strings, the same shape used for
                // the offering search.
                ArrayList argSchKey = new ArrayList();
                argSchKey.Add(argCmSeq.ToString());
                App.dbCmdHelper.mLocalWorShip_Select(dsBranovanAdd, argSchKey, cAr_LongCode);
            }
            catch (Exception ex)
            {
                MessageBox.Show("심방내역 불로오기가 실패하였습니다.\n\n" + ex.Message, "[ERROR]", MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }
        }
        #endregion

        #region : 출석정보 출력

        private void mUser_Christ_Attending_Select(long argCmSeq)
        {
            DateTime TStart = dateEdit_Add_Attendance_Year.DateTime;

            // The same year check as the visits loader applies here: "0" or blank text stops the
            // attendance query with a warning.
            if (dateEdit_Add_Attendance_Year.Text == "0" || string.IsNullOrWhiteSpace(dateEdit_Add_Attendance_Year.Text))
            {
                MessageBox.Show("검색 년도가 잘못되었습니다.", "", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }

            try
            {
                string loc_DataValue = "";
                if (string.IsNullOrWhiteSpace(dateEdit_Add_Attendance_Year.Text))
                {
                    loc_DataValue = DateTime.Now.Year.ToString();
                }
                else
                {
                    loc_DataValue = dateEdit_Add_Attendance_Year.DateTime.Year.ToString();
                }

                // Weekly attendance statistics for this member and year are loaded into
                // dsBranovanAdd. The member SEQ and the year are both passed as strings.
                App.dbCmdHelper.mChrist_Attend_StatisticWeeks(dsBranovanAdd, argCmSeq.ToString(), loc_DataValue);
            }
            catch (Exception ex)
            {
                MessageBox.Show("출석내역 불로오기가 실패하였습니다.\n\n" + ex.Message, "[ERROR]", MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }
        }
        #endregion

        #region : 헌금정보 조회

        private void mUser_Christ_Offering_Select(long argCmSeq)
        {
            // Without the "_offering" permission, the offering tab is disabled and no query runs.
            // The offering query takes no year.
            if (!CommUtility.fGetMainFrameWindow().mSystem_Permission_Status("_offering"))
            {
                dXTabItem6.IsEnabled = false;
                return;
            }

            try
            {
                ArrayList cAr_SchKey = new ArrayList();
                cAr_SchKey.Add(argCmSeq.ToString());
                // The record kind passed here is fixed to offerings and the member's SEQ is the
                // only search key.
                App.dbCmdHelper.mFinance_Import_Select(dsBranovanAdd, (int)ImportType.Offering, cAr_SchKey, null);
            }
            catch (Exception ex)
            {
                MessageBox.Show("헌금내역 불로오기가 실패하였습니다.\n\n" + ex.Message, "[ERROR]", MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }
        }
        #endregion

        #region : 가족으로 추가

        private bool mUser_Christ_Family_Add_Member(string argFamiliySeq, string argHolderCode, string argHolderName)
        {
            // The family number is required, and a null or whitespace value returns false with a
            // message.
            if (argFamiliySeq == null || string.IsNullOrWhiteSpace(argFamiliySeq.Trim()))
            {
                MessageBox.Show("가족으로 추가할 성도의 정보가 부족합니다.\n 성도의 고유 가족번호가 없습니다.", "", MessageBoxButton.OK, MessageBoxImage.Hand);
                return false;
            }

            // The search popup writes its result into alSerchKey. A list that is still empty after
            // the dialog closes means nobody was chosen, and the method returns false without a
            // message.
            ArrayList alSerchKey = new ArrayList();
            PopChristSearchSingle popSearchContorol = new PopChristSearchSingle(alSerchKey, SelectedChristMode.SimpleChristianData);
            popSearchContorol.Owner = Window.GetWindow(this);
            // The owner window is disabled while the search dialog is open and enabled again after
            // ShowDialog returns.
            popSearchContorol.Owner.IsEnabled = false;
            popSearchContorol.ShowActivated = true;

            popSearchContorol.ShowDialog();
            popSearchContorol.Owner.IsEnabled = true;

            if (alSerchKey.Count > 0)
            {
                if (string.IsNullOrWhiteSpace(alSerchKey[0].ToString()))
                {
                    MessageBox.Show("가족으로 추가할 성도의 정보가 부족합니다.\n 성도의 고유번호SEQ가 없습니다. 고객센터로 문의하여 주세요", "", MessageBoxButton.OK, MessageBoxImage.Hand);
                    return false;
                }
            }
            else
            {
                return false;
            }

            // Index 2 of the search result is compared with the family number. A match is reported
            // as already being in this family, and nothing is written.
            if (argFamiliySeq == alSerchKey[2].ToString())
            {
                MessageBox.Show("이미 가족으로 추가된 성도입니다.", "", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                return false;
            }

            // Index 0 is sent as the first argument. Index 2 is sent as the second argument when
            // it is not blank, and as null otherwise.
            string loc_fname = alSerchKey[0].ToString();
            string loc_fhname = null;
            if (!string.IsNullOrWhiteSpace(alSerchKey[2].ToString()))
            {
                loc_fhname = alSerchKey[2].ToString();
            }

            // A database failure shows a message and returns false. Only a completed call returns
            // true.
            try
            {
                //가족 추가시 @P_CM_FAMILY_MASTER_CM_SEQ, @P_CM_FAMILY_MASTER_CM_NAME을 신청자 성도 SEQ, 이름으로 처리 W1811110001

                App.dbCmdHelper.fChristMember_FAMILY_ADD_UPDATE(
                    loc_fname, loc_fhname
                    , argFamiliySeq, null, null
                    , argHolderCode, argHolderName // W1811140001
                );
            }
            catch (Exception ex)
            {
                MessageBox.Show("성도 합가에 실패하였습니다. 화면을 닫으신후 다시 시도하여 주세요.\n" + ex.Message, "", MessageBoxButton.OK, MessageBoxImage.Hand);
                return false;
            }

            return true;
        }
        #endregion

        #region : 가족에서 분가

        private bool mUser_Christ_Family_Out_Member()
        {
            bool rObj = false;
            // Both the family table and the focused family row are required. The focused row is
            // set by the family grid's focus handler, and without it the method returns false
            // silently.
            if (dtChristFamily == null || drCurrentFamiliyChrist == null)
            {
                return rObj;
            }

            if (drCurrentFamiliyChrist["CM_SEQ"] == null ||
            drCurrentFamiliyChrist["CM_SEQ"] == DBNull.Value ||
            string.IsNullOrWhiteSpace(drCurrentFamiliyChrist["CM_SEQ"].ToString()))
            {
                return rObj;
            }

            string loc_SEQ = null;
            loc_SEQ = drCurrentFamiliyChrist["CM_SEQ"].ToString();
            loc_SEQ = loc_SEQ.Trim().Replace("'", "");

            string strCmFamiliyStatCode = "";
            string strCmFamiliyStatName = "";
            // The family status sent with the removal is looked up in dtCode by CD_CODE 'FA0101'.
            // If no row matches, empty code and name strings are sent.
            DataRow[] loc_dr = dtCode.Select("CD_CODE = 'FA0101'", "", DataViewRowState.CurrentRows);
            if (loc_dr != null && loc_dr.Length > 0)
            {
                strCmFamiliyStatCode = loc_dr[0]["CD_SEQ"].ToString();
                strCmFamiliyStatName = loc_dr[0]["CD_TEXT"].ToString();
            }

            try
            {
                // The whole family table is passed along with the SEQ of the member leaving, and
                // any exception is turned into a message and a false result.
                App.dbCmdHelper.fChristMember_FAMILY_OUT_UPDATE(dtChristFamily, loc_SEQ, strCmFamiliyStatCode, strCmFamiliyStatName);
                rObj = true;
            }
            catch (Exception ex)
            {
                MessageBox.Show("가족 분가중 에러가 발생하였습니다." + ex.Message, "", MessageBoxButton.OK, MessageBoxImage.Hand);
                rObj = false;
            }

            return rObj;
        }

        #endregion

        #region : 성도 직분 정보 출력

        private void mUser_Christ_Duty_Select(long arg_CmSeq)
        {
            try
            {
                // The table is cleared before the helper fills it, so duty rows do not pile up
                // across reloads.
                dtChristDuty.Clear();
                App.dbCmdHelper.fChristDuty_Select(dtChristDuty, arg_CmSeq);
            }
            catch (Exception ex)
            {
                MessageBox.Show("직급내역 불러오기에 실패하였습니다.\n\n" + ex.Message, "[ERROR]", MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }
        }

        #endregion

        #region : 성도 교적 정보 출력

        private void mUser_Christ_Grade_Select(long arg_CmSeq)
        {
            try
            {
                // Grade history is cleared and refilled the same way as duty history, keyed by the
                // member SEQ.
                dtChristGrade.Clear();
                App.dbCmdHelper.fChristGrade_Select(dtChristGrade, arg_CmSeq);
            }
            catch (Exception ex)
            {
                MessageBox.Show("직급내역 불러오기에 실패하였습니다.\n\n" + ex.Message, "[ERROR]", MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }
        }

        #endregion

        #region : Event Handlers

        private void button_Default_Reflash_Click(object sender, RoutedEventArgs e)
        {
            // Refresh reinitialises the form for the current mode: Mody re-runs the edit setup,
            // and any other mode runs the insert setup.
            EmPageActMove selectedMode = this.pageActMode;
            if (selectedMode == EmPageActMove.Mody)
            {
                this.mUserInit_Mody();
            }
            else
            {
                this.mUserInit_Insert();
            }
        }

        private void button_Default_Close_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// The four save buttons all go through mUsr_Insert_Christian and differ only in the
        /// EmChristDetailButton value passed.
        /// </summary>
        private void button_Christ_SaveNew_Click(object sender, RoutedEventArgs e)
        {
            mUsr_Insert_Christian(EmChristDetailButton.saveToNew);
        }

        private void button_Christ_SaveMody_Click(object sender, RoutedEventArgs e)
        {
            mUsr_Insert_Christian(EmChristDetailButton.saveToMody);
        }

        private void button_Christ_SaveClose_Click(object sender, RoutedEventArgs e)
        {
            mUsr_Insert_Christian(EmChristDetailButton.SaveToClose);
        }

        private void button_Christ_SaveToAFamilyAdd_Click(object sender, RoutedEventArgs e)
        {
            mUsr_Insert_Christian(EmChristDetailButton.saveToAddFamily);
        }

        private void button_Christ_Update_Click(object sender, RoutedEventArgs e)
        {
            // The detail sections are reloaded only when the update reports success.
            bool rBool = mUsr_Update_Christian(this.drParentChrist);

            if (rBool == false) { return; }

            mUser_Chrsit_Addon_Select(this.drParentChrist);
        }

        private void button_Christ_UpdateToClose_Click(object sender, RoutedEventArgs e)
        {
            // The window closes only after a successful update. On failure it stays open with the
            // user's edits.
            bool rBool = mUsr_Update_Christian(this.drParentChrist);
            if (rBool == false) { return; }

            this.Close();
        }

        private void button_Christ_FamilyAdd_Click(object sender, RoutedEventArgs e)
        {


            //20160926 : 신규등록
            if (drParentChrist["CM_FAMILY_MASTER_CM_SEQ"] == null
                || drParentChrist["CM_FAMILY_MASTER_CM_SEQ"] == DBNull.Value
                || string.IsNullOrWhiteSpace(drParentChrist["CM_FAMILY_MASTER_CM_SEQ"].ToString()))
            {
                // The new family member joins the parent's household. A parent with no master uses
                // its own SEQ as the key (member 57 gives 57), and otherwise the master SEQ is
                // used (master 12 gives 12).
                christFamilyKey = long.Parse(drParentChrist["CM_SEQ"].ToString());
            }
            else
            {
                christFamilyKey = long.Parse(drParentChrist["CM_FAMILY_MASTER_CM_SEQ"].ToString());
            }
            // The household code, phone, zone code, postal numbers and address lines are copied
            // into fields before the form is reset, so they survive mUserInitControl.
            str_christFamily_Code = textBox_CM_CODE.Text;
            str_christFamily_Tel = textBox_CM_TEL_NO.Text;
            str_christFamily_ZonecodeHome = textBox_CM_ZoneCode.Text;
            str_christFamily_Zip1Home = textBox_CM_POST_NO_F.Text;
            str_christFamily_Zip2Home = textBox_CM_POST_NO_L.Text;
            str_christFamily_Addr1Home = textBox_CM_ADDRESS.Text;
            str_christFamily_Addr2Home = textBox_CM_STREET.Text;
            str_christFamily_Addr3Home = textBox_CM_ADDRESS_Bunji.Text;

            // The window switches to insert mode and is reinitialised, and then the title is set
            // last.
            pageActMode = EmPageActMove.Insert;
            mUserInitControl();
            textBlock_TopTitle.Text = "가족추가";
        }

        //성도 삭제
        private void button_Christ_Delete_Click(object sender, RoutedEventArgs e)
        {
            mUsr_Delete_Christian();
        }

        private void christFamilyList_TableView_FocusedRowHandleChanged(object sender, DevExpress.Xpf.Grid.FocusedRowHandleChangedEventArgs e)
        {
            //https://documentation.devexpress.com/#WPF/CustomDocument12558

            if (this.christFamilyList_GridControl.GetFocusedRow() == null)
            {
                // With no focused row, the stored family row is cleared, so the remove-from-family
                // action returns false.
                this.drCurrentFamiliyChrist = null;
                return;
            }

            // The focused row's DataRow is kept for mUser_Christ_Family_Out_Member.
            this.drCurrentFamiliyChrist = (this.christFamilyList_GridControl.GetFocusedRow() as DataRowView).Row;
        }

        private void button_Christ_Address_Search_Click(object sender, RoutedEventArgs e)
        {

            // The helper object is handed to the postal code popup, and its fields are read back
            // after the dialog closes.
            ScriptingHelper_DaumPost_Address scriptHelper = new ScriptingHelper_DaumPost_Address();

            PopZipCodeSearch popSearch = new PopZipCodeSearch(ref scriptHelper);
            popSearch.Owner = Window.GetWindow(this);
            popSearch.Owner.IsEnabled = false;
            try
            {
                popSearch.ShowActivated = true;
                popSearch.ShowDialog();
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // The finally block enables the owner again even when the dialog throws.
                popSearch.Owner.IsEnabled = true;
            }

            // The text boxes are filled only when the helper reports a non-empty result. Otherwise
            // the existing address is left as it is.
            if (scriptHelper != null && !scriptHelper.isEmpty)
            {
                this.textBox_CM_ZoneCode.Text = scriptHelper.zonecode;
                this.textBox_CM_POST_NO_F.Text = scriptHelper.postcode1;
                this.textBox_CM_POST_NO_L.Text = scriptHelper.postcode2;
                this.textBox_CM_ADDRESS.Text = scriptHelper.fullRoadAddr;
                this.textBox_CM_ADDRESS_Bunji.Text = scriptHelper.jibunAddress;
            }

            // Focus moves to the street box for the detail address whether or not a search result
            // came back.
            textBox_CM_STREET.Focus();
        }

        private void comboBox_CM_EMAIL_Domain_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Index 0, or -1 when nothing is selected, means the domain is typed by hand: the
            // combo box shrinks to 60 and the text box is shown. Any other choice widens the combo
            // box to 165 and hides the text box, which keeps its layout space.
            if (comboBox_CM_EMAIL_Domain.SelectedIndex < 1)
            {
                comboBox_CM_EMAIL_Domain.Width = 60;
                textBox_CM_EMAIL_Domain.Visibility = Visibility.Visible;
            }
            else
            {
                comboBox_CM_EMAIL_Domain.Width = 165;
                if (textBox_CM_EMAIL_Domain.Visibility == Visibility.Visible)
                {
                    textBox_CM_EMAIL_Domain.Visibility = Visibility.Hidden;
                }
            }
        }

        private void button_Print_Click(object sender, RoutedEventArgs e)
        {
            // The shared timestamp is refreshed so that the certificate's issue date is the moment
            // of printing.
            App.appDateTimeNowInit = DateTime.Now;

            // The handler branches on the clicked button's Name, so the control names must match
            // these case labels exactly. Any other name does nothing.
            switch ((sender as Button).Name)
            {
                case "button_Print_Baptism": //세례증표
                    ChurchManager.ViewWindow.PrintTemplate.PopPrint_Certificate_Baptism poPrint = new PrintTemplate.PopPrint_Certificate_Baptism();
                    if (drParentChrist != null)
                    {
                        poPrint.textBlock_Number.Text = drParentChrist["CM_CODE"].ToString();
                        if (drParentChrist["CM_NAME"] != null && drParentChrist["CM_NAME"] != DBNull.Value && !string.IsNullOrWhiteSpace(drParentChrist["CM_NAME"].ToString()))
                        {
                            poPrint.textBlock_Name.Text = drParentChrist["CM_NAME"].ToString();
                        }


                        if (drParentChrist["CM_BIRTHDAY"] != null && drParentChrist["CM_BIRTHDAY"] != DBNull.Value && !string.IsNullOrWhiteSpace(drParentChrist["CM_BIRTHDAY"].ToString()))
                        {
                            // The birthday text is split on '-'; for example, "1980-05-07" fills
                            // year 1980, month 05 and day 07. Text with fewer parts leaves the
                            // later fields unset.
                            string[] strBD = drParentChrist["CM_BIRTHDAY"].ToString().Split('-');
                            if (strBD.Length >= 1)
                            {
                                poPrint.textBlock_Birth_Year.Text = strBD[0].ToString();
                            }
                            if (strBD.Length >= 2)
                            {
                                poPrint.textBlock_Birth_Month.Text = strBD[1].ToString();
                            }
                            if (strBD.Length >= 3)
                            {
                                poPrint.textBlock_Birth_Day.Text = strBD[2].ToString();
                            }
                        }

                        if (drParentChrist["CM_GRADE_DATE"] != null && drParentChrist["CM_GRADE_DATE"] != DBNull.Value && !string.IsNullOrWhiteSpace(drParentChrist["CM_GRADE_DATE"].ToString()))
                        {
                            // The grade date is cast to DateTime, so the month and day print
                            // without leading zeros; for example, 2001-05-07 prints 2001, 5 and 7.
                            poPrint.textBlock_Grade_Year.Text = ((DateTime)drParentChrist["CM_GRADE_DATE"]).Year.ToString();
                            poPrint.textBlock_Grade_Month.Text = ((DateTime)drParentChrist["CM_GRADE_DATE"]).Month.ToString();
                            poPrint.textBlock_Grade_Day.Text = ((DateTime)drParentChrist["CM_GRADE_DATE"]).Day.ToString();
                        }

                        poPrint.textBlock_Out_Year.Text = App.appDateTimeNowInit.Year.ToString();
                        poPrint.textBlock_Out_Month.Text = App.appDateTimeNowInit.Month.ToString();
                        poPrint.textBlock_Out_Day.Text = App.appDateTimeNowInit.Day.ToString();

                        if (drParentChrist["CM_GRADE_CHRIST"] != null && drParentChrist["CM_GRADE_CHRIST"] != DBNull.Value && !string.IsNullOrWhiteSpace(drParentChrist["CM_GRADE_CHRIST"].ToString()))
                        {
                            // Every occurrence of 교회 is removed from CM_GRADE_CHRIST before it
                            // fills the pastor field.
                            poPrint.textBlock_Out_Pastor.Text = drParentChrist["CM_GRADE_CHRIST"].ToString().Replace("교회", "");
                        }
                        if (drParentChrist["CM_GRADE_CHURCH"] != null && drParentChrist["CM_GRADE_CHURCH"] != DBNull.Value && !string.IsNullOrWhiteSpace(drParentChrist["CM_GRADE_CHURCH"].ToString()))
                        {
                            poPrint.textBlock_Out_Church.Text = drParentChrist["CM_GRADE_CHURCH"].ToString();
                        }
                    }

                    // This window is disabled while the modal certificate preview is open and
                    // enabled again afterwards.
                    this.IsEnabled = false;
                    poPrint.ShowDialog();
                    this.IsEnabled = true;
                    break;

                case "button_Print_Offering": //기부금영수증
                    long loc_CM_SEQ = 0;
                    // The receipt window opens only when CM_SEQ parses as a long. Otherwise the
                    // button does nothing.
                    if (long.TryParse(drParentChrist["CM_SEQ"].ToString(), out loc_CM_SEQ))
                    {
                        PrintTemplate.PopChristian_OfferingCertificate_Print popCertificateOffering = new PrintTemplate.PopChristian_OfferingCertificate_Print(loc_CM_SEQ);
                        popCertificateOffering.ShowDialog();
                    }
                    break;

                case "button_Print_ChristInfo": //프리미엄 성도정보
                    long loc_CM_SEQ2 = 0;
                    // The member print window opens only when CM_SEQ parses as a long. Otherwise
                    // the button does nothing.
                    if (long.TryParse(drParentChrist["CM_SEQ"].ToString(), out loc_CM_SEQ2))
                    {
                        PrintTemplate.PopChristianPrint poChristPrint = new PrintTemplate.PopChristianPrint(loc_CM_SEQ2);
                        poChristPrint.ShowDialog();
                    }
                    break;
            }
        }

        private void button_Add_Family_Click(object sender, RoutedEventArgs e)
        {
            // Yes is the default button, and only an explicit No cancels.
            MessageBoxResult rtn = MessageBox.Show("가족에 추가 하시겠습니까? ", "[가족추가]", MessageBoxButton.YesNo, MessageBoxImage.Exclamation, MessageBoxResult.Yes);
            if (rtn == MessageBoxResult.No)
            {
                return;
            }

            // A parent with no CM_SEQ cannot anchor a family, so the handler stops with a message.
            if (drParentChrist["CM_SEQ"] == null || drParentChrist["CM_SEQ"] == DBNull.Value || string.IsNullOrWhiteSpace(drParentChrist["CM_SEQ"].ToString()))
            {
                MessageBox.Show("가족을 등록할수 없는 성도입니다. \n\n성도 고유 SEQ가 없습니다. 고객센터에 문의하여 주세요.", "", MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }

            string fam_seq = drParentChrist["CM_SEQ"].ToString();

            string masterFamilyID;
            if (drParentChrist["CM_FAMILY_MASTER_CM_SEQ"] == null || drParentChrist["CM_FAMILY_MASTER_CM_SEQ"] == DBNull.Value || string.IsNullOrWhiteSpace(drParentChrist["CM_FAMILY_MASTER_CM_SEQ"].ToString()))
            {
                // A member with no master becomes the master of the family, using its own SEQ.
                masterFamilyID = fam_seq;
            }
            else
            {
                masterFamilyID = drParentChrist["CM_FAMILY_MASTER_CM_SEQ"].ToString();
            }

            //신청자 코드 W1811140001
            string strHolderCode = null;
            // The holder code and holder name are sent as null when they are missing or blank.
            if (drParentChrist["CM_CHRIST_HOLD_CODE"] != null && drParentChrist["CM_CHRIST_HOLD_CODE"] != DBNull.Value && !string.IsNullOrWhiteSpace(drParentChrist["CM_CHRIST_HOLD_CODE"].ToString()))
            {
                strHolderCode = drParentChrist["CM_CHRIST_HOLD_CODE"].ToString();
            }

            //신청자 이름 W1811140001
            string strHolderName = null;
            if (drParentChrist["CM_CHRIST_HOLD_NAME"] != null && drParentChrist["CM_CHRIST_HOLD_NAME"] != DBNull.Value && !string.IsNullOrWhiteSpace(drParentChrist["CM_CHRIST_HOLD_NAME"].ToString()))
            {
                strHolderName = drParentChrist["CM_CHRIST_HOLD_NAME"].ToString();
            }

            // The reload below runs whether the add returned true or false.
            mUser_Christ_Family_Add_Member(masterFamilyID, strHolderCode, strHolderName);

            //추가된 가족정보 다시 로딩
            mUser_Chrsit_Addon_Select(this.drParentChrist);
        }

        private void button_Del_Family_Click(object sender, RoutedEventArgs e)
        {
            // No is the default button here, so pressing Enter cancels the removal.
            MessageBoxResult rtn = MessageBox.Show("가족 분가를 하시겠습니까? ", "[가족분가]", MessageBoxButton.YesNo, MessageBoxImage.Exclamation, MessageBoxResult.No);
            if (rtn == MessageBoxResult.No)
            {
                return;
            }
            // After the removal, the member is read again by lgParentChrist into a fresh row to
            // learn its current family master.
            mUser_Christ_Family_Out_Member();
            //성도 정보 불러옴
            DataRow dr = dtChrist.NewRow();
            App.dbCmdHelper.fChristMemberSelect((DsBRANOVAN)null, ChristMemberFilter.ChristSEQ, null, false, false, 0, 0, lgParentChrist, dr, (ChristListSearchKey)null);
            if (dr["CM_FAMILY_MASTER_CM_SEQ"] == null
                || dr["CM_FAMILY_MASTER_CM_SEQ"] == DBNull.Value
                || string.IsNullOrWhiteSpace(dr["CM_FAMILY_MASTER_CM_SEQ"].ToString()))
            {
                // With no master left, the cached family key becomes null and the parent row's
                // column becomes DBNull, so later family actions start a new family from the
                // member's own SEQ.
                christFamilyKey = null;
                drParentChrist["CM_FAMILY_MASTER_CM_SEQ"] = DBNull.Value;
            }
            else
            {
                drParentChrist["CM_FAMILY_MASTER_CM_SEQ"] = dr["CM_FAMILY_MASTER_CM_SEQ"];
                christFamilyKey = long.Parse(dr["CM_FAMILY_MASTER_CM_SEQ"].ToString());
            }

            mUser_Chrsit_Addon_Select(this.drParentChrist);
        }

        #region dateEdit_Add_

        #region : 심방정보
        private void dateEdit_AddonInfo_Year_EditValueChanged(object sender, DevExpress.Xpf.Editors.EditValueChangedEventArgs e)
        {
            //최초 로드시 skip하는 Logic
            if (!isExeAddinfo_LocalWorShip)
            {
                // The first value change, which comes from the initial load, only sets the flag.
                // Later changes reload the visits.
                isExeAddinfo_LocalWorShip = true;
                return;
            }
            if (this.drParentChrist == null) { return; };

            // Only the visits table is cleared and reloaded for the newly chosen year. The other
            // sections are left as they are.
            dtChristLocalWorShip.Clear();
            if (drParentChrist["CM_SEQ"] != null && drParentChrist["CM_SEQ"] != DBNull.Value && !string.IsNullOrWhiteSpace(drParentChrist["CM_SEQ"].ToString()))
            {
                mUser_Christ_LocalWorShip_Select(long.Parse(drParentChrist["CM_SEQ"].ToString().Trim().Replace("'", "")));
            }
        }

        private void dateEdit_BtnInfo_Reflash_LocalWarship_Year_Click(object sender, RoutedEventArgs e)
        {
            App.appDateTimeNowInit = DateTime.Now;
            // The editor is set to today's date as a short date string, and the loader uses only
            // its year.
            this.dateEdit_Add_LocalWarship_Year.Text = App.appDateTimeNowInit.ToShortDateString();
        }
        #endregion

        #region  출석정보
        private void dateEdit_Add_Attendance_Year_EditValueChanged(object sender, DevExpress.Xpf.Editors.EditValueChangedEventArgs e)
        {
            //최초 로드시 skip하는 Logic
            if (!isExeAddinfo_Attending)
            {
                // The first change only sets the attendance flag. Later changes reload attendance
                // for the new year.
                isExeAddinfo_Attending = true;
                return;
            }
            if (this.drParentChrist == null) { return; };

            // Only the attendance table is cleared and reloaded. The other sections keep their
            // rows.
            dtChristAttend.Clear();
            if (drParentChrist["CM_SEQ"] != null && drParentChrist["CM_SEQ"] != DBNull.Value && !string.IsNullOrWhiteSpace(drParentChrist["CM_SEQ"].ToString()))
            {
                mUser_Christ_Attending_Select(long.Parse(drParentChrist["CM_SEQ"].ToString().Trim().Replace("'", "")));
            }
        }

        private void dateEdit_BtnInfo_Reflash_Attendance_Year_Click(object sender, RoutedEventArgs e)
        {
            App.appDateTimeNowInit = DateTime.Now;
            // The attendance year editor is reset to today's date.
            this.dateEdit_Add_Attendance_Year.Text = App.appDateTimeNowInit.ToShortDateString();
        }
        #endregion

        #region  헌금내역
        private void dateEdit_BtnInfo_Reflash_Offering_Year_Click(object sender, RoutedEventArgs e)
        {
            App.appDateTimeNowInit = DateTime.Now;
            // The offering year editor is reset to today's date.
            dateEdit_Add_Offering_Year.Text = App.appDateTimeNowInit.ToShortDateString();
        }

        private void dateEdit_Add_Offering_Year_EditValueChanged(object sender, DevExpress.Xpf.Editors.EditValueChangedEventArgs e)
        {
            //최초 로드시 skip하는 Logic
            if (!isExeAddinfo_Offering)
            {
                // The first change only sets the offering flag, and a reload happens on later
                // changes.
                isExeAddinfo_Offering = true;
                return;
            }
            if (this.drParentChrist == null) { return; };

            // The offering table is cleared and reloaded, but the offering query takes no year, so
            // the same member rows come back for any date chosen.
            dtChristOffering.Clear();
            if (drParentChrist["CM_SEQ"] != null && drParentChrist["CM_SEQ"] != DBNull.Value && !string.IsNullOrWhiteSpace(drParentChrist["CM_SEQ"].ToString()))
            {
                mUser_Christ_Offering_Select(long.Parse(drParentChrist["CM_SEQ"].ToString().Trim().Replace("'", "")));
            }
        }

        #endregion

        #endregion

        #endregion

    }
}
