/*
 * Loads one member's record into this detail window for editing, checks a typed birthday, and
 * fills the window's combo boxes from code tables. mUserInit_Mody needs lgParentChrist to be set:
 * it fetches the member through App.dbCmdHelper into drParentChrist, copies each column into its
 * control with DBNull shown as blank, then loads the photo with a separate image query.
 * mCheck_Birthday reads the birthday text box together with the birthday-type combo, so that
 * combo's items from mUser_Collection_Init and a selection must exist before it can return true.
 * mUser_Collection_Init clears and reloads the shared code tables, then sets the item sources of
 * the combos it covers.
 */
using System;
using System.Windows;


using System.Data;
using System.Globalization;

using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using System.IO;
using DevExpress.Xpf.Docking;
using System.Windows.Controls;
using ChurchManager.Library;
using DevExpress.Xpf.Editors.Settings;
using DevExpress.Xpf.Editors.Popups;
using DevExpress.Xpf.Editors;


namespace ChurchManager.ViewWindow
{
    /// <summary> 성도 정보 상세 </summary>
    public partial class PopChristianDetail : Window
    {
        #region 사용자 정의 메소드

        /// <summary>
        /// 수정화면 초기화 화면 설정
        /// </summary>
        private void mUserInit_Mody()
        {
            //예배 추가 정보 등록 여부 false
            isExeAddinfo_LocalWorShip = false;
            isExeAddinfo_Attending = false;
            isExeAddinfo_Offering = false;

            //예배 추강 정보 등록 날짜
            dateEdit_Add_LocalWarship_Year.Text = App.appDateTimeNowInit.ToShortDateString();
            // The three add-entry date boxes all start from the shared App.appDateTimeNowInit
            // value, written in the current culture's short date pattern rather than as a
            // DateTime, so they show the same day.
            dateEdit_Add_Attendance_Year.Text = App.appDateTimeNowInit.ToShortDateString();
            dateEdit_Add_Offering_Year.Text = App.appDateTimeNowInit.ToShortDateString();

            #region 성도 정보가져오기
            // Without a member key there is nothing to fetch, so the window warns and closes
            // itself. The return matters because Close does not stop this method, and the binding
            // below would otherwise run on missing data.
            if (lgParentChrist == null)
            {
                MessageBox.Show("표시할 데이터가 부족합니다.", "", MessageBoxButton.OK, MessageBoxImage.Warning);
                this.Close();
                return;
            }

            // NewRow gives a detached row with dtChrist's columns, so every column name read below
            // exists even before the fetch. The row is not added to dtChrist.
            if (drParentChrist == null) drParentChrist = dtChrist.NewRow();

            try
            {
                // The fetch is filtered by ChristSEQ with lgParentChrist and is given
                // drParentChrist, which is the only source the binding section reads afterward.
                // The add-on select then works on that same row.
                App.dbCmdHelper.fChristMemberSelect(null, ChristMemberFilter.ChristSEQ, null, false, false, 0, 0, lgParentChrist, drParentChrist, null);
                mUser_Chrsit_Addon_Select(drParentChrist);
            }
            catch
            {
                // A failure in either the member fetch or the add-on select lands here. The window
                // then closes and returns before any control is bound, so the user never sees a
                // half-filled form.
                MessageBox.Show("성도 정보를 가져올수 없습니다.\n화면을 닫으신후 다시 시도하여 주세요.", "", MessageBoxButton.OK, MessageBoxImage.Error);
                this.Close();
                return;
            }
            #endregion


            #region 데이터 바인딩
            //성도 코드
            if (drParentChrist["CM_CODE"] != System.DBNull.Value)
            {
                // Every field below follows the same rule: a DBNull column clears the control
                // (empty string or null), and any other value is shown through ToString. A changed
                // column name only fails at run time, when the indexer throws.
                textBox_CM_CODE.Text = drParentChrist["CM_CODE"].ToString();
            }
            else
            {
                textBox_CM_CODE.Text = "";
            }


            //성도 이름
            if (drParentChrist["CM_NAME"] != DBNull.Value)
            {
                textBox_CM_NAME.Text = drParentChrist["CM_NAME"].ToString();
            }
            else
            {
                textBox_CM_NAME.Text = null;
            }

            //성별
            if (drParentChrist["CM_NAME"] != DBNull.Value)
            {
                // Gender is matched against each radio button's visible Content text, not against
                // a code. A stored value that equals neither label leaves both buttons unchecked.
                if (drParentChrist["CM_GENDER"].ToString() == radioButton_CM_GENDER_F.Content.ToString())
                {
                    radioButton_CM_GENDER_F.IsChecked = true;
                }
                else radioButton_CM_GENDER_F.IsChecked = false;

                if (drParentChrist["CM_GENDER"].ToString() == radioButton_CM_GENDER_M.Content.ToString())
                {
                    radioButton_CM_GENDER_M.IsChecked = true;
                }
                else radioButton_CM_GENDER_M.IsChecked = false;
            }
            else
            {
                radioButton_CM_GENDER_F.IsChecked = false;
                radioButton_CM_GENDER_M.IsChecked = false;
            }

            //생년월일.
            if (drParentChrist["CM_BIRTHDAY"] != System.DBNull.Value)
            {
                textEdit_CM_BIRTHDAY.Text = drParentChrist["CM_BIRTHDAY"].ToString();
            }
            else
            {
                textEdit_CM_BIRTHDAY.Text = "";
            }
            //음력 양력
            if (drParentChrist["CM_BIRTHDAY_TYPE"] != DBNull.Value)
            {
                // The birthday type is set by display text, so the stored text must equal an
                // item's text to select it.
                comboBox_CM_BIRTHDAY_TYPE.Text = drParentChrist["CM_BIRTHDAY_TYPE"].ToString();
            }
            else
            {
                // With no stored type, the first item is selected. If setting index 0 throws, the
                // selection falls back to -1 so that initialisation continues.
                try { comboBox_CM_BIRTHDAY_TYPE.SelectedIndex = 0; }
                catch { comboBox_CM_BIRTHDAY_TYPE.SelectedIndex = -1; }
            }


            //휴대전화번호1
            if (drParentChrist["CM_HP_NO_F"] != System.DBNull.Value)
            {
                // Trim is applied only to the first phone segment, so padding in the stored prefix
                // doesn't stop it from matching a combo entry.
                comboBoxEdit_CM_HP_NO_F.Text = drParentChrist["CM_HP_NO_F"].ToString().Trim();
            }
            else
            {
                comboBoxEdit_CM_HP_NO_F.Text = "";
            }
            //휴대전화번호2
            if (drParentChrist["CM_HP_NO_M"] != System.DBNull.Value)
            {
                textBox_CM_HP_NO_M.Text = drParentChrist["CM_HP_NO_M"].ToString();
            }
            else
            {
                textBox_CM_HP_NO_M.Text = "";
            }
            //휴대전화번호3
            if (drParentChrist["CM_HP_NO_L"] != System.DBNull.Value)
            {
                textBox_CM_HP_NO_L.Text = drParentChrist["CM_HP_NO_L"].ToString();
            }
            else
            {
                textBox_CM_HP_NO_L.Text = "";
            }
            //SMS 수신 동의
            if (drParentChrist["CM_AGREE_SMS"] != System.DBNull.Value || !string.IsNullOrWhiteSpace(drParentChrist["CM_AGREE_SMS"].ToString()))
            {
                // The cast assumes that a non-null CM_AGREE_SMS holds a bool. The else branch
                // below checks the box, so a missing value shows SMS consent as given.
                if ((bool)drParentChrist["CM_AGREE_SMS"]) checkBox_CM_AGREE_SMS.IsChecked = true;
                else checkBox_CM_AGREE_SMS.IsChecked = false;
            }
            else checkBox_CM_AGREE_SMS.IsChecked = true;

            //전화번호
            if (drParentChrist["CM_TEL_NO"] != System.DBNull.Value)
            {
                textBox_CM_TEL_NO.Text = drParentChrist["CM_TEL_NO"].ToString();
            }
            else
            {
                textBox_CM_TEL_NO.Text = "";
            }
            //우편주소코드
            if (drParentChrist["CM_POST_ZONECODE"] != System.DBNull.Value)
            {
                textBox_CM_ZoneCode.Text = drParentChrist["CM_POST_ZONECODE"].ToString();
            }
            else
            {
                textBox_CM_ZoneCode.Text = "";
            }
            //우편번호1
            if (drParentChrist["CM_POST_NO_F"] != System.DBNull.Value)
            {
                textBox_CM_POST_NO_F.Text = drParentChrist["CM_POST_NO_F"].ToString();
            }
            else
            {
                textBox_CM_POST_NO_F.Text = "";
            }
            //우편번호2
            if (drParentChrist["CM_POST_NO_L"] != System.DBNull.Value)
            {
                textBox_CM_POST_NO_L.Text = drParentChrist["CM_POST_NO_L"].ToString();
            }
            else
            {
                textBox_CM_POST_NO_L.Text = "";
            }
            //주소1
            if (drParentChrist["CM_ADDRESS"] != System.DBNull.Value)
            {
                textBox_CM_ADDRESS.Text = drParentChrist["CM_ADDRESS"].ToString();
            }
            else
            {
                textBox_CM_ADDRESS.Text = "";
            }

            //도로명주소
            if (drParentChrist["CM_STREET"] != System.DBNull.Value)
            {
                textBox_CM_STREET.Text = drParentChrist["CM_STREET"].ToString();
            }
            else
            {
                textBox_CM_STREET.Text = "";
            }
            //주소2
            if (drParentChrist["CM_ADDRESS_BUNJI"] != System.DBNull.Value)
            {
                textBox_CM_ADDRESS_Bunji.Text = drParentChrist["CM_ADDRESS_BUNJI"].ToString();
            }
            else
            {
                textBox_CM_ADDRESS_Bunji.Text = "";
            }
            //이메일아이디
            if (drParentChrist["CM_EMAIL_ID"] != System.DBNull.Value)
            {
                textBox_CM_EMAIL_ID.Text = drParentChrist["CM_EMAIL_ID"].ToString();
            }
            else
            {
                textBox_CM_EMAIL_ID.Text = "";
            }
            //이메일도메인
            if (drParentChrist["CM_EMAIL_DOMAIN"] != System.DBNull.Value)
            {
                // Index 0 is selected first, then the stored domain is copied to the text box and
                // tried as the combo's value. If no item's value matches, the index reads -1 and
                // is reset to the first entry, while the text box still keeps the stored domain.
                comboBox_CM_EMAIL_Domain.SelectedIndex = 0;
                textBox_CM_EMAIL_Domain.Text = drParentChrist["CM_EMAIL_DOMAIN"].ToString();
                comboBox_CM_EMAIL_Domain.SelectedValue = drParentChrist["CM_EMAIL_DOMAIN"].ToString();
                if (comboBox_CM_EMAIL_Domain.SelectedIndex == -1) comboBox_CM_EMAIL_Domain.SelectedIndex = 0;
            }
            else
            {
                textBox_CM_EMAIL_Domain.Text = "";
                comboBox_CM_EMAIL_Domain.SelectedIndex = 0;
            }
            //결혼여부
            if (drParentChrist["CM_MARRIED"] != System.DBNull.Value)
            {
                // Each button is checked only when its Content text equals the stored value. A
                // value matching neither label leaves both buttons as they were.
                if (drParentChrist["CM_MARRIED"].ToString() == radioButton_CM_MARRED_M.Content.ToString()) radioButton_CM_MARRED_M.IsChecked = true;
                if (drParentChrist["CM_MARRIED"].ToString() == radioButton_CM_MARRED_S.Content.ToString()) radioButton_CM_MARRED_S.IsChecked = true;
            }
            else
            {
                radioButton_CM_MARRED_M.IsChecked = false;
                radioButton_CM_MARRED_S.IsChecked = false;
            }
            //가정에서의 관계
            if (drParentChrist["CM_CHRIST_FAMILY_RELATION_TXT"] != System.DBNull.Value && comboBox_CM_CHRIST_FAMILY_RELATION.SelectedIndex < 1)
            {
                // The stored relation text is applied only while the combo's selected index is
                // below 1. Any other case, including a DBNull value, clears its text.
                comboBox_CM_CHRIST_FAMILY_RELATION.Text = drParentChrist["CM_CHRIST_FAMILY_RELATION_TXT"].ToString();
            }
            else
            {
                comboBox_CM_CHRIST_FAMILY_RELATION.Text = "";
            }
            //배우자 성도 이름
            if (drParentChrist["CM_FAMILY_PARTHER_CM_NAME"] != System.DBNull.Value)
            {
                buttonEdit_CM_PARTHNER_NAME.Text = drParentChrist["CM_FAMILY_PARTHER_CM_NAME"].ToString();
            }
            else
            {
                buttonEdit_CM_PARTHNER_NAME.Text = "";
            }
            //배우자 성도 SEQ
            if (drParentChrist["CM_FAMILY_PARTHER_CM_SEQ"] != System.DBNull.Value)
            {
                textBox_CM_PARTHNER_SEQ.Text = drParentChrist["CM_FAMILY_PARTHER_CM_SEQ"].ToString();
            }
            else
            {
                textBox_CM_PARTHNER_SEQ.Text = "";
            }
            //교구정보 SEQ
            if (drParentChrist["CM_CHRIST_HOLD_CODE"] != System.DBNull.Value)
            {
                textBox_CM_CHRIST_HOLD_SEQ.Text = drParentChrist["CM_CHRIST_HOLD_CODE"].ToString();
            }
            else
            {
                textBox_CM_CHRIST_HOLD_SEQ.Text = "";
            }
            //교구정보 이름
            if (drParentChrist["CM_CHRIST_HOLD_NAME"] != System.DBNull.Value)
            {
                buttonEdit_CM_CHRIST_HOLD_NAME.Text = drParentChrist["CM_CHRIST_HOLD_NAME"].ToString();
            }
            else
            {
                buttonEdit_CM_CHRIST_HOLD_NAME.Text = "";
            }
            //메모
            if (drParentChrist["CM_MEMO"] != System.DBNull.Value)
            {
                textBox_CM_MEMO.Text = drParentChrist["CM_MEMO"].ToString();
            }
            else
            {
                textBox_CM_MEMO.Text = "";
            }

            //등록일
            if (drParentChrist["CM_REGISTER_DATETIME"] != System.DBNull.Value)
            {
                // The cast requires the column to hold a DateTime. Setting DateTime first and then
                // Text to its short date keeps the editor's value and its display in step. The
                // grade and duty dates below use the same two steps.
                dateEdit_CM_REGISTER_DATETIME.DateTime = (DateTime)drParentChrist["CM_REGISTER_DATETIME"];
                dateEdit_CM_REGISTER_DATETIME.Text = dateEdit_CM_REGISTER_DATETIME.DateTime.ToShortDateString();
            }
            else
            {
                // With no registration date stored, the shared App.appDateTimeNowInit is reset to
                // now, and the box shows the short date of whatever DateTime the editor already
                // holds.
                App.appDateTimeNowInit = System.DateTime.Now;
                dateEdit_CM_REGISTER_DATETIME.Text = dateEdit_CM_REGISTER_DATETIME.DateTime.ToShortDateString();
            }
            //수정일
            if (drParentChrist["CM_MODY_DATETIME"] != System.DBNull.Value)
            {
                // EditValue receives the modified date as a short-date string, not as a DateTime.
                dateEdit_CM_MODY_DATETIME.EditValue = ((DateTime)drParentChrist["CM_MODY_DATETIME"]).ToShortDateString();
            }
            else
            {
                dateEdit_CM_MODY_DATETIME.Text = "";
            }

            //참고사항1
            if (drParentChrist["CM_ADD_VAR1"] != System.DBNull.Value)
            {
                textBox_CM_ADD_VAR1.Text = drParentChrist["CM_ADD_VAR1"].ToString();
            }
            else
            {
                textBox_CM_ADD_VAR1.Text = "";
            }

            //성도 구분
            if (drParentChrist["CM_TYPE_TXT"] != System.DBNull.Value)
            {
                combobox_CM_TYPE.Text = drParentChrist["CM_TYPE_TXT"].ToString();
            }
            else
            {
                combobox_CM_TYPE.Text = "";
            }

            //성도 구분
            if (drParentChrist["CM_TYPE_SUB_TXT"] != System.DBNull.Value)
            {
                combobox_CM_TYPE_SUB.Text = drParentChrist["CM_TYPE_SUB_TXT"].ToString();
            }
            else
            {
                combobox_CM_TYPE_SUB.Text = "";
            }

            //직급
            if (drParentChrist["CM_GRADE_TXT"] != System.DBNull.Value)
            {
                comboBox_CM_GRADE.Text = drParentChrist["CM_GRADE_TXT"].ToString();
            }
            else
            {
                comboBox_CM_GRADE.Text = "";
            }

            //직급임명일
            if (drParentChrist["CM_GRADE_DATE"] != System.DBNull.Value)
            {
                
                // Same two steps as the registration date, for example a stored 2010-05-01 shows
                // as that day in the culture's short date form.
                dateEdit_CM_GRADE_DATE.DateTime = (DateTime)drParentChrist["CM_GRADE_DATE"];
                dateEdit_CM_GRADE_DATE.Text = dateEdit_CM_GRADE_DATE.DateTime.ToShortDateString();
            }
            else
            {
                dateEdit_CM_GRADE_DATE.Text = "";
            }

            //직급 그리스도
            if (drParentChrist["CM_GRADE_CHRIST"] != System.DBNull.Value)
            {
                textBox_CM_GRADE_CHRIST.Text = drParentChrist["CM_GRADE_CHRIST"].ToString();
            }
            else
            {
                textBox_CM_GRADE_CHRIST.Text = "";
            }

            //직급 교회
            if (drParentChrist["CM_GRADE_CHURCH"] != System.DBNull.Value)
            {
                textBox_CM_GRADE_CHURCH.Text = drParentChrist["CM_GRADE_CHURCH"].ToString();
            }
            else
            {
                textBox_CM_GRADE_CHURCH.Text = "";
            }

            //임직
            if (drParentChrist["CM_DUTY_TXT"] != System.DBNull.Value)
            {
                combobox_CM_DUTY.Text = drParentChrist["CM_DUTY_TXT"].ToString();
            }
            else
            {
                combobox_CM_DUTY.Text = "";
            }

            //성직
            if (drParentChrist["CM_POSITION_TXT"] != System.DBNull.Value)
            {
                combobox_CM_POSITION.Text = drParentChrist["CM_POSITION_TXT"].ToString();
            }
            else
            {
                combobox_CM_POSITION.Text = "";
            }
            //임직일
            if (drParentChrist["CM_DUTY_DATE"] != System.DBNull.Value)
            {
                dateEdit_DUTY_DATE.DateTime = (DateTime)drParentChrist["CM_DUTY_DATE"];
                dateEdit_DUTY_DATE.Text = dateEdit_DUTY_DATE.DateTime.ToShortDateString();
            }
            else
            {
                dateEdit_DUTY_DATE.Text = "";
            }

            //근무교회
            if (drParentChrist["CM_DUTY_CHURCH"] != System.DBNull.Value)
            {
                textBox_CM_DUTY_CHURCH.Text = drParentChrist["CM_DUTY_CHURCH"].ToString();
            }
            else
            {
                textBox_CM_DUTY_CHURCH.Text = "";
            }
            //근무그리스도
            if (drParentChrist["CM_DUTY_CHRIST"] != System.DBNull.Value)
            {
                textBox_CM_DUTY_CHRIST.Text = drParentChrist["CM_DUTY_CHRIST"].ToString();
            }
            else
            {
                textBox_CM_DUTY_CHRIST.Text = "";
            }

            #endregion

           
            #region 성도 이미지 표시
            // Any picture bytes held in the row are dropped. The photo is shown only from the
            // separate query below, keyed by CM_SEQ.
            drParentChrist["CM_ADD_BINARY"] = DBNull.Value;

            try
            {
                // CM_SEQ is parsed inside the try, so a missing or non-numeric key goes to the
                // catch: it clears the photo and shows the error message, and it does not close
                // the window.
                long ltmp = long.Parse(drParentChrist["CM_SEQ"].ToString());

                byte[] result = App.dbCmdHelper.fChristMemberSelect_Image(ltmp);

                // A null or zero-length result means no stored photo. The editor is cleared, its
                // error state reset and its Source removed, so a previous picture isn't left
                // showing.
                if (result == null || result.Length < 1)
                {
                    imageEdit_CM_PHOTO_ID.Clear(); 
                    imageEdit_CM_PHOTO_ID.ClearError();
                    imageEdit_CM_PHOTO_ID.Source = null;
                }
                else
                {
                    // The stream wraps the fetched bytes, and Position is set to 0 so decoding
                    // starts at the first byte.
                    using (MemoryStream stream = new MemoryStream(result))
                    {
                        stream.Position = 0;

                        BitmapImage bi = new System.Windows.Media.Imaging.BitmapImage();

                        bi.BeginInit();
                        // OnLoad makes EndInit read the whole stream at once, so the image stays
                        // valid after the using block disposes the MemoryStream.
                        bi.CacheOption = BitmapCacheOption.OnLoad;
                        bi.StreamSource = stream;
                        bi.EndInit();
                        // Freeze makes the bitmap read-only, so it can be set as Source without
                        // being tied to later changes.
                        bi.Freeze();

                        imageEdit_CM_PHOTO_ID.Source = bi;
                    }
                }
            }
            catch (Exception er)
            {
                // Decode or query errors leave the photo editor empty and report the exception
                // text. The rest of the already-bound form stays open.
                imageEdit_CM_PHOTO_ID.Clear();
                imageEdit_CM_PHOTO_ID.ClearError(); 
                imageEdit_CM_PHOTO_ID.Source = null;

                MessageBox.Show("성도 이미지를 불러올수 없습니다.\n\n" + er.Message, "[ERROR]", MessageBoxButton.OK, MessageBoxImage.Error);
            } 
            #endregion

        }

        /// <summary>
        /// 성도 생일 확인
        /// </summary>
        /// <returns></returns>
        private bool mCheck_Birthday()
        {
            // An empty birthday is accepted as valid. For the emptiness check the dashes are
            // removed, so text of only dashes and spaces also counts as empty.
            if (textEdit_CM_BIRTHDAY.Text == null || string.IsNullOrWhiteSpace(textEdit_CM_BIRTHDAY.Text.Trim().Replace("-", "")))
            {
                return true;
            }

            // The text must be three dash-separated parts of lengths 4, 2 and 2, for example
            // "1985-03-07". "1985-3-7" fails the length check.
            string[] strMok = textEdit_CM_BIRTHDAY.Text.Trim().Split('-');

            #region 생년월일 Format

            // 생년월일
            if (strMok.Length != 3 || strMok[0].Length != 4 || strMok[1].Length != 2 || strMok[2].Length != 2)
            {
                MessageBox.Show("생일 일자형식이 잘못되었습니다.  생년월일을 확인하여 주세요.");
                return false;
            }
            #endregion

            // int.Parse runs on each part once the lengths are known. For "1985-03-07" this gives
            // year 1985, month 3 and day 7.
            int intyear = int.Parse(strMok[0].ToString());
            int intmonth = int.Parse(strMok[1].ToString());
            int intday = int.Parse(strMok[2].ToString());

            // These range checks catch plainly bad values, for example month 13 or day 00, before
            // any calendar is asked.
            if (intyear < 1000)
            {
                MessageBox.Show("생년월일은 1000년 이하는 입력하실수 없습니다.");
                return false;
            }

            if (intyear > 9999)
            {
                MessageBox.Show("생년월일의 년도가 잘못되었습니다.");
                return false;
            }

            if (intmonth < 1 || intmonth > 12)
            {
                MessageBox.Show("생년월일의 월이 잘못되었습니다.");
                return false;
            }

            // Day 31 passes here whatever the month. The check against the real calendar happens
            // in the switch below.
            if (intday < 1 || intday > 31)
            {
                MessageBox.Show("생년월일의 월이 잘못되었습니다.");
                return false;
            }

            #region 생년월일의 실제 날 체크
            string strCDCode = "";

            // The birthday type is taken from the CD_CODE of the selected DataRowView. With no
            // item source or no selection, strCDCode stays empty and the default branch rejects
            // the birthday.
            if (comboBox_CM_BIRTHDAY_TYPE.ItemsSource != null)
            {
                var rowView = (DataRowView)comboBox_CM_BIRTHDAY_TYPE.SelectedItem;

                if (rowView != null && rowView["CD_CODE"] != null) strCDCode = rowView["CD_CODE"].ToString();
            }

            switch (strCDCode)
            {
                // This code is checked as a Gregorian date. For example "1990-02-30" passes the
                // range checks above, but DateTime's constructor throws, so false is returned.
                case "BT10010":
                    try
                    {
                        DateTime dt = new DateTime(intyear, intmonth, intday);
                    }
                    catch
                    {
                        MessageBox.Show("생년월일의 데이터가 잘못되었습니다.");
                        return false;
                    }
                    break;
                case "BT10020":
                    try
                    {
                        // This code is checked against KoreanLunisolarCalendar. ToDateTime throws
                        // when the year, month or day is not valid in that calendar, or the year
                        // is outside its supported range, and the method returns false.
                        EastAsianLunisolarCalendar dt = new KoreanLunisolarCalendar();
                        dt.ToDateTime(intyear, intmonth, intday, 0, 0, 0, 0);
                    }
                    catch
                    {
                        MessageBox.Show("생년월일의 데이터가 잘못되었습니다.");
                        return false;
                    }
                    break;
                // Any other code, including the empty string left when nothing is selected, asks
                // the user to pick a birthday type and fails the check.
                default:
                    MessageBox.Show("생년월일의 음력/양력을 선택하여 주세요.");
                    return false;

            }
            #endregion

            return true;
        }

        /// <summary>
        /// 콤보박스 초기화
        /// </summary>
        private void mUser_Collection_Init()
        {
            try
            {
                // The rows are cleared first, so that calling this again reloads the code tables
                // instead of adding to the rows already held.
                dtCode.Clear();
                dtCodeDefine.Clear();

                // dsBranovanCode is filled once. Each fInitComboCodeNewTable call below builds a
                // new table from it, using a numeric group and an optional leading text, for
                // example "선택" for the email domain.
                App.dbCmdHelper.mChristCode_Fill(dsBranovanCode);

                //휴대전화번호
                comboBoxEdit_CM_HP_NO_F.ItemsSource = App.dbCmdHelper.fInitComboCodeNewTable(dsBranovanCode, 2, true, "");

                //가족관계
                comboBox_CM_CHRIST_FAMILY_RELATION.ItemsSource = App.dbCmdHelper.fInitComboCodeNewTable(dsBranovanCode, 7, true, "");

                //이메일도메인
                comboBox_CM_EMAIL_Domain.ItemsSource = App.dbCmdHelper.fInitComboCodeNewTable(dsBranovanCode, 3, true, "선택");

                //성도구분
                combobox_CM_TYPE.ItemsSource = App.dbCmdHelper.fInitComboCodeNewTable(dsBranovanCode, 8, true, "");
                combobox_CM_TYPE_SUB.ItemsSource = App.dbCmdHelper.fInitComboCodeNewTable(dsBranovanCode, 15, true, "");

                // The birthday-type combo is given a DataView over dtCode filtered to CD_CDD_FK 31
                // and sorted by CD_SORT_NO. Its rows carry CD_CODE, which mCheck_Birthday reads
                // from the selected item.
                comboBox_CM_BIRTHDAY_TYPE.ItemsSource = new DataView(dtCode, "CD_CDD_FK = 31", "CD_SORT_NO", DataViewRowState.CurrentRows);

                //임직
                combobox_CM_DUTY.ItemsSource = App.dbCmdHelper.fInitComboCodeNewTable(dsBranovanCode, 11, true, "");

                //성직
                combobox_CM_POSITION.ItemsSource = App.dbCmdHelper.fInitComboCodeNewTable(dsBranovanCode, 12, true, "");

                //직급
                comboBox_CM_GRADE.ItemsSource = App.dbCmdHelper.fInitComboCodeNewTable(dsBranovanCode, 10, true, "");

                //가족 리스트 남일경우 여자 관계 선택
                comboBoxEdit_Family_Gender.ItemsSource = new DataView(dtCode, "CD_CDD_FK = 1", "CD_SORT_NO", DataViewRowState.CurrentRows);
                // The two family grid combos also use filtered, sorted views of dtCode rather than
                // new tables, so they show the rows dtCode holds at this moment.
                comboBoxEdit_Family_Rel.ItemsSource = new DataView(dtCode, "CD_CDD_FK = 7", "CD_SORT_NO", DataViewRowState.CurrentRows);
            }
            catch (Exception er)
            {
                // A failure is only reported, and the window stays open. Combos bound before the
                // error keep their sources, and the ones after it stay unbound.
                MessageBox.Show("코드 초기화에 실패하였습니다. 화면을 종료하신 후 \n 다시 시도하여 주세요 \n" + er.Message, "ERROR", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        #endregion
    }
}
