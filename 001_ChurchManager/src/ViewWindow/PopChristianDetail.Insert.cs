/*
 * Collects the member-entry fields of the detail window into a new DataRow, checks the member code
 * for duplicates, inserts the row through App.dbCmdHelper, and then finishes the save according to
 * the button the user pressed. The row is built from dtParentChrist when a parent table was
 * supplied, and from the window's own dtChrist otherwise. The order of the steps matters. The
 * insert has to happen first because it yields the new sequence, which the grade and duty records
 * need. The reload then brings database values back into the same row, and the image upload uses
 * them. Only then is the row added to the parent table. Fields such as christFamilyKey, the
 * str_christFamily_* strings, the detail DataTables and pageActMode are shared with the rest of
 * the window. The save-action branches reset them, or refill them from the saved row, before the
 * controls are initialized again.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Data;

using ChurchManager.Library;

namespace ChurchManager.ViewWindow
{
    /// <summary>
    /// PopChristianDetail.xaml에 대한 상호 작용 논리
    /// </summary>
    /// 
    public partial class PopChristianDetail : Window
    {
        #region 개체 Method 성도 입력

        /// <summary>
        /// 사용자 입력 데이터 저장
        /// </summary>
        /// 
        /// <history>
        /// 2016-06-27 : 환경설정 - 성도입력, 이미지 업로드 항상 창고정 체크여부에 따른 창닫음 여부 (수정)
        /// </history>
        private Boolean mUsr_Insert_Christian(EmChristDetailButton argAction)
        {
            // The birthday check runs before anything else. If it fails, no row is built, nothing
            // reaches the database, and the caller gets false, so the window stays as it is.
            if (mCheck_Birthday() == false)
            {
                return false;
            }

            // The name is the only field this method requires. Text made only of spaces counts as
            // empty, and focus goes back to the name box so the user can type at once.
            if (String.IsNullOrWhiteSpace(this.textBox_CM_NAME.Text))
            {
                MessageBox.Show("이름을 입력하여주세요");
                this.textBox_CM_NAME.Focus();
                return false;
            }

            DataRow drNew;

            // NewRow only creates a row with the table's schema; it does not add the row to the
            // table. Building it from dtParentChrist lets this same row object be inserted into
            // the parent table at the end without copying values.
            if (this.dtParentChrist == null)
            {
                drNew = this.dtChrist.NewRow();
            }
            else
            {
                drNew = this.dtParentChrist.NewRow();
            }

            drNew["CM_GRID_CHECKED"] = false;
            // CM_SEQ starts as DBNull because the database assigns the sequence. The later code
            // expects the reload by sequence to put that value into this row.
            drNew["CM_SEQ"] = DBNull.Value;

            // The member code is trimmed and every apostrophe is removed before the blank test.
            // For example, " A'12 " becomes "A12", while "'" alone becomes empty and is stored as
            // DBNull. The same cleaned value drives the duplicate check further down.
            if (string.IsNullOrWhiteSpace(this.textBox_CM_CODE.Text.Trim().Replace("'", "")))
            {
                drNew["CM_CODE"] = DBNull.Value;
            }
            else
            {
                drNew["CM_CODE"] = this.textBox_CM_CODE.Text.Trim().Replace("'", "");
            }

            if (string.IsNullOrWhiteSpace(this.dateEdit_CM_REGISTER_DATETIME.Text))
            {
                // When the register date editor is empty, the current local time is used, so every
                // inserted row has a register date.
                drNew["CM_REGISTER_DATETIME"] = DateTime.Now;
            }
            else
            {
                drNew["CM_REGISTER_DATETIME"] = this.dateEdit_CM_REGISTER_DATETIME.DateTime;
            }

            drNew["CM_MODY_DATETIME"] = DBNull.Value;

            if (string.IsNullOrWhiteSpace(this.textBox_CM_NAME.Text))
            {
                drNew["CM_NAME"] = DBNull.Value;
            }
            else
            {
                drNew["CM_NAME"] = this.textBox_CM_NAME.Text.Trim();
            }

            // The photo columns are left empty here. Images are attached afterwards by
            // mUser_Christ_Image_Update, once the row has been saved and reloaded.
            drNew["CM_NAME_FAST"] = DBNull.Value; //--DBNull.Value
            drNew["CM_NAME_LAST"] = DBNull.Value; //--DBNull.Value
            drNew["CM_PHOTO_ID_NAME"] = DBNull.Value;
            drNew["CM_PHOTO_ID_PATH"] = DBNull.Value;
            drNew["CM_PHOTO_SUB_NAME"] = DBNull.Value;
            drNew["CM_PHOTO_SUB_PATH"] = DBNull.Value;

            // Gender is stored as the displayed Content text of the checked radio button, not as a
            // code. IsChecked is a nullable bool, so "== true" treats an unset state as unchecked.
            // With neither button checked, DBNull is stored.
            if (this.radioButton_CM_GENDER_F.IsChecked == true)
            {
                drNew["CM_GENDER"] = this.radioButton_CM_GENDER_F.Content.ToString();
            }
            else if (this.radioButton_CM_GENDER_M.IsChecked == true)
            {
                drNew["CM_GENDER"] = this.radioButton_CM_GENDER_M.Content.ToString();
            }
            else
            {
                drNew["CM_GENDER"] = DBNull.Value;
            }

            // Hyphens are removed only for the blank test, so input made only of hyphens counts as
            // no birthday.
            if (string.IsNullOrWhiteSpace(this.textEdit_CM_BIRTHDAY.Text.Trim().Replace("-", "")))
            {
                drNew["CM_BIRTHDAY"] = DBNull.Value;
                drNew["CM_BIRTHDAYN"] = DBNull.Value;
            }
            else
            {
                // The birthday is stored twice: as the trimmed text and as an integer of its
                // digits. For example, "1980-05-17" gives CM_BIRTHDAY "1980-05-17" and
                // CM_BIRTHDAYN 19800517. int.Parse throws if anything other than digits is left
                // after the hyphens are removed, and nothing in this method catches that.
                drNew["CM_BIRTHDAY"] = this.textEdit_CM_BIRTHDAY.Text.Trim();
                drNew["CM_BIRTHDAYN"] = int.Parse(this.textEdit_CM_BIRTHDAY.Text.Trim().Replace("-", ""));
            }

            if (string.IsNullOrWhiteSpace(this.comboBox_CM_BIRTHDAY_TYPE.Text))
            {
                drNew["CM_BIRTHDAY_CODE"] = DBNull.Value; //--DBNull.Value
                drNew["CM_BIRTHDAY_TYPE"] = DBNull.Value;
            }
            else
            {
                // The birthday type is saved as a pair: the code comes from SelectedValue and the
                // label from the visible Text. Both are DBNull when the combo text is blank.
                drNew["CM_BIRTHDAY_CODE"] = this.comboBox_CM_BIRTHDAY_TYPE.SelectedValue;
                drNew["CM_BIRTHDAY_TYPE"] = this.comboBox_CM_BIRTHDAY_TYPE.Text;
            }

            if (string.IsNullOrWhiteSpace(this.textBox_CM_TEL_NO.Text))
            {
                drNew["CM_TEL_NO"] = DBNull.Value;
            }
            else
            {
                drNew["CM_TEL_NO"] = this.textBox_CM_TEL_NO.Text.Trim();
            }

            // For the mobile prefix combo, index 0 is treated as "no choice", as are a null or
            // blank EditValue. In all these cases the prefix is DBNull. Otherwise the trimmed text
            // of EditValue is stored.
            if (this.comboBoxEdit_CM_HP_NO_F.EditValue == null ||
                String.IsNullOrWhiteSpace(this.comboBoxEdit_CM_HP_NO_F.EditValue.ToString()) ||
                this.comboBoxEdit_CM_HP_NO_F.SelectedIndex < 1)
            {
                drNew["CM_HP_NO_F"] = DBNull.Value;
            }
            else
            {
                drNew["CM_HP_NO_F"] = this.comboBoxEdit_CM_HP_NO_F.EditValue.ToString().Trim();
            }

            // The middle and last parts of the mobile number are stored in separate columns. Each
            // is DBNull when blank, independently of the prefix.
            if (string.IsNullOrWhiteSpace(this.textBox_CM_HP_NO_M.Text))
            {
                drNew["CM_HP_NO_M"] = DBNull.Value;
            }
            else
            {
                drNew["CM_HP_NO_M"] = this.textBox_CM_HP_NO_M.Text.Trim();
            }

            if (string.IsNullOrWhiteSpace(this.textBox_CM_HP_NO_L.Text))
            {
                drNew["CM_HP_NO_L"] = DBNull.Value;
            }
            else
            {
                drNew["CM_HP_NO_L"] = this.textBox_CM_HP_NO_L.Text.Trim();
            }

            // The postal zone code and the two-part postal number are kept as separate columns.
            // Each one is DBNull when its box is blank.
            if (string.IsNullOrWhiteSpace(this.textBox_CM_ZoneCode.Text))
            {
                drNew["CM_POST_ZONECODE"] = DBNull.Value;
            }
            else
            {
                drNew["CM_POST_ZONECODE"] = this.textBox_CM_ZoneCode.Text.Trim();
            }

            if (string.IsNullOrWhiteSpace(this.textBox_CM_POST_NO_F.Text))
            {
                drNew["CM_POST_NO_F"] = DBNull.Value;
            }
            else
            {
                drNew["CM_POST_NO_F"] = this.textBox_CM_POST_NO_F.Text.Trim();
            }

            if (string.IsNullOrWhiteSpace(this.textBox_CM_POST_NO_L.Text))
            {
                drNew["CM_POST_NO_L"] = DBNull.Value;
            }
            else
            {
                drNew["CM_POST_NO_L"] = this.textBox_CM_POST_NO_L.Text;
            }

            if (string.IsNullOrWhiteSpace(this.textBox_CM_ADDRESS.Text))
            {
                drNew["CM_ADDRESS"] = DBNull.Value;
            }
            else
            {
                drNew["CM_ADDRESS"] = this.textBox_CM_ADDRESS.Text.Trim();
            }

            if (string.IsNullOrWhiteSpace(this.textBox_CM_ADDRESS_Bunji.Text))
            {
                drNew["CM_ADDRESS_BUNJI"] = DBNull.Value;
            }
            else
            {
                drNew["CM_ADDRESS_BUNJI"] = this.textBox_CM_ADDRESS_Bunji.Text.Trim();
            }

            if (string.IsNullOrWhiteSpace(this.textBox_CM_STREET.Text))
            {
                drNew["CM_STREET"] = DBNull.Value;
            }
            else
            {
                drNew["CM_STREET"] = this.textBox_CM_STREET.Text;
            }

            if (string.IsNullOrWhiteSpace(this.textBox_CM_EMAIL_ID.Text))
            {
                drNew["CM_EMAIL_ID"] = DBNull.Value;
            }
            else
            {
                drNew["CM_EMAIL_ID"] = this.textBox_CM_EMAIL_ID.Text.Trim();
            }

            // The domain combo wins only when an item past index 0 is selected and its value is
            // not blank. Otherwise the free-text domain box is used. For example, with combo index
            // 0 and the text box holding "mail.example", the text box value is stored. Apostrophes
            // are removed either way.
            if (this.comboBox_CM_EMAIL_Domain.SelectedIndex > 0 &&
                !String.IsNullOrWhiteSpace(this.comboBox_CM_EMAIL_Domain.SelectedValue.ToString()))
            {
                drNew["CM_EMAIL_DOMAIN"] = this.comboBox_CM_EMAIL_Domain.SelectedValue.ToString().Trim().Replace("'", "");
            }
            else if (!string.IsNullOrWhiteSpace(this.textBox_CM_EMAIL_Domain.Text))
            {
                drNew["CM_EMAIL_DOMAIN"] = this.textBox_CM_EMAIL_Domain.Text.Trim().Replace("'", "");
            }
            else
            {
                drNew["CM_EMAIL_DOMAIN"] = DBNull.Value;
            }

            if (string.IsNullOrWhiteSpace(this.textBox_CM_MEMO.Text))
            {
                drNew["CM_MEMO"] = DBNull.Value;
            }
            else
            {
                drNew["CM_MEMO"] = this.textBox_CM_MEMO.Text.Trim();
            }

            // The columns for residence, car, marriage date and education are not edited on this
            // form. They are set to DBNull explicitly rather than left at whatever default the
            // column defines.
            drNew["CM_RESIDENCE_TYPE"] = DBNull.Value;
            drNew["CM_RESIDENCE_TYPE_CODE"] = DBNull.Value;
            drNew["CM_HAVE_CAR"] = DBNull.Value;
            drNew["CM_HAVE_CAR_NUMBER"] = DBNull.Value;
            drNew["CM_HAVE_CAR_TYPE"] = DBNull.Value;

            // Marital status follows the same pattern as gender: the checked radio button's
            // Content text, or DBNull when neither button is checked.
            if (this.radioButton_CM_MARRED_M.IsChecked == true)
            {
                drNew["CM_MARRIED"] = this.radioButton_CM_MARRED_M.Content.ToString();
            }
            else if (this.radioButton_CM_MARRED_S.IsChecked == true)
            {
                drNew["CM_MARRIED"] = this.radioButton_CM_MARRED_S.Content.ToString();
            }
            else
            {
                drNew["CM_MARRIED"] = DBNull.Value;
            }

            drNew["CM_MARRED_DATE"] = DBNull.Value;
            drNew["CM_EDU"] = DBNull.Value;
            drNew["CM_EDU_TXT"] = DBNull.Value;
            drNew["CM_EDU_YEAR"] = DBNull.Value;
            drNew["CM_EDU_MONTH"] = DBNull.Value;
            drNew["CM_EDU_DATE"] = DBNull.Value;

            drNew["CM_EDU_SCHOOL_NAME"] = DBNull.Value;
            drNew["CM_EDU_SPECIALTY"] = DBNull.Value;
            drNew["CM_REGSTER_REASON"] = DBNull.Value;
            drNew["CM_REGSTER_REASON_ID"] = DBNull.Value;
            drNew["CM_REGSTER_GUIDE_NAME"] = DBNull.Value;
            drNew["CM_REGSTER_GUIDE_ID"] = DBNull.Value;
            drNew["CM_PREVIOUS_CHURCH_NAME"] = DBNull.Value;
            drNew["CM_PREVIOUS_CHURCH_ID"] = DBNull.Value;
            drNew["CM_CHRIST_CAREER"] = DBNull.Value;
            drNew["CM_CHRIST_CAREER_ID"] = DBNull.Value;
            drNew["CM_CHRIST_CAREER_YEAR"] = DBNull.Value;
            drNew["CM_CHRIST_CAREER_MONTH"] = DBNull.Value;
            drNew["CM_CHRIST_CAREER_ID"] = DBNull.Value;

            // CM_JOB_TYPE
            // CM_JOB_TYPE_TXT
            // CM_JOB_DUTY
            // CM_JOB_DUTY_TXT
            // CM_JOB_COMPANY_NAME
            // CM_JOB_MEMO
            // CM_JOB_TEL_NO
            // CM_JOB_EMAIL_ID
            // CM_JOB_EMAIL_DOMAIN
            // CM_JOB_POST_NO_F
            // CM_JOB_POST_NO_L
            // CM_JOB_ADDRESS
            // CM_JOB_STREET
            drNew["CM_JOB_TYPE"] = DBNull.Value;
            drNew["CM_JOB_TYPE_TXT"] = DBNull.Value;
            drNew["CM_JOB_DUTY"] = DBNull.Value;
            drNew["CM_JOB_DUTY_TXT"] = DBNull.Value;
            drNew["CM_JOB_COMPANY_NAME"] = DBNull.Value;
            drNew["CM_JOB_MEMO"] = DBNull.Value;
            drNew["CM_JOB_TEL_NO"] = DBNull.Value;
            drNew["CM_JOB_EMAIL_ID"] = DBNull.Value;
            drNew["CM_JOB_EMAIL_DOMAIN"] = DBNull.Value;
            drNew["CM_JOB_POST_NO_F"] = DBNull.Value;
            drNew["CM_JOB_POST_NO_L"] = DBNull.Value;
            drNew["CM_JOB_ADDRESS"] = DBNull.Value;
            drNew["CM_JOB_STREET"] = DBNull.Value;

            // Trimming first makes IsNullOrEmpty behave as a blank test here. Apostrophes are
            // removed from the stored extra value in the same way as the member code.
            if (String.IsNullOrEmpty(this.textBox_CM_ADD_VAR1.Text.Trim().Replace("'", "")))
            {
                drNew["CM_ADD_VAR1"] = DBNull.Value;
            }
            else
            {
                drNew["CM_ADD_VAR1"] = this.textBox_CM_ADD_VAR1.Text.Trim().Replace("'", "");
            }

            // For the member type, index 0 or a null or blank SelectedValue stores DBNull in both
            // columns. Otherwise the label is saved with apostrophes removed, and the code is
            // saved as an int parsed from SelectedValue. A non-numeric value would throw here.
            if (this.combobox_CM_TYPE.SelectedValue == null ||
                string.IsNullOrWhiteSpace(this.combobox_CM_TYPE.SelectedValue.ToString()) || this.combobox_CM_TYPE.SelectedIndex < 1)
            {
                drNew["CM_TYPE_TXT"] = DBNull.Value;
                drNew["CM_TYPE"] = DBNull.Value;
            }
            else
            {
                drNew["CM_TYPE_TXT"] = this.combobox_CM_TYPE.Text.Trim().Replace("'", "");
                drNew["CM_TYPE"] = int.Parse(this.combobox_CM_TYPE.SelectedValue.ToString());
            }

            // The sub-type uses the same rules as the type: index 0 means no choice, and the
            // numeric code is parsed from SelectedValue.
            if (this.combobox_CM_TYPE_SUB.SelectedValue == null ||
                string.IsNullOrWhiteSpace(this.combobox_CM_TYPE_SUB.SelectedValue.ToString()) || this.combobox_CM_TYPE_SUB.SelectedIndex < 1)
            {
                drNew["CM_TYPE_SUB_TXT"] = DBNull.Value;
                drNew["CM_TYPE_SUB"] = DBNull.Value;
            }
            else
            {
                drNew["CM_TYPE_SUB_TXT"] = this.combobox_CM_TYPE_SUB.Text.Trim().Replace("'", "");
                drNew["CM_TYPE_SUB"] = int.Parse(this.combobox_CM_TYPE_SUB.SelectedValue.ToString());
            }

            drNew["CM_STATUS_TXT"] = DBNull.Value; // --DBNull.Value
            drNew["CM_STATUS"] = DBNull.Value;

            drNew["CM_GIFT_TXT"] = DBNull.Value; // --DBNull.Value
            drNew["CM_GIFT"] = DBNull.Value; // --DBNull.Value



            //----------DB에서 가져오는 데이터

            if (string.IsNullOrWhiteSpace(this.textBox_CM_DUTY_CHRIST.Text))
            {
                // CM_DUTY_CHRIST is written again further down from the same text box, with
                // apostrophes removed. That later assignment is the value the insert sees.
                drNew["CM_DUTY_CHRIST"] = DBNull.Value;
            }
            else
            {
                drNew["CM_DUTY_CHRIST"] = this.textBox_CM_DUTY_CHRIST.Text.Trim();
            }

            drNew["CM_MANAGE_PASTOR"] = DBNull.Value; // --DBNull.Value
            drNew["CM_MANAGE_PASTOR_ID"] = DBNull.Value; // --DBNull.Value

            // Email consent is always stored as false on insert. SMS consent follows the check
            // box, and an unset (null) IsChecked counts as false.
            drNew["CM_AGREE_EMAIL"] = false;
            if (this.checkBox_CM_AGREE_SMS.IsChecked == true)
            {
                drNew["CM_AGREE_SMS"] = true;
            }
            else
            {
                drNew["CM_AGREE_SMS"] = false;
            }

            // A newly entered member is never stored as a manager or as deleted.
            drNew["CM_IS_MANAGER"] = false;
            drNew["CM_IS_DELETED"] = false;

            // 2016-03-09 : DB저장 - Duty(임직분) 얻어올 수 있도록 추가
            if (string.IsNullOrWhiteSpace(this.combobox_CM_DUTY.Text.Trim().Replace("'", "")))
            {
                // For duty, the blank test uses the combo text after trimming and removing
                // apostrophes. When text is present, the label comes from Text and the code is
                // SelectedValue, stored as the raw object.
                drNew["CM_DUTY"] = DBNull.Value;
                drNew["CM_DUTY_TXT"] = DBNull.Value;
            }
            else
            {
                drNew["CM_DUTY_TXT"] = this.combobox_CM_DUTY.Text.Trim().Replace("'", "");
                drNew["CM_DUTY"] = this.combobox_CM_DUTY.SelectedValue;
            }

            if (string.IsNullOrWhiteSpace(this.combobox_CM_POSITION.Text.Trim().Replace("'", "")))
            {
                // Position follows the same text-then-SelectedValue rule as duty, with both
                // columns DBNull when the text is blank.
                drNew["CM_POSITION_TXT"] = DBNull.Value;
                drNew["CM_POSITION"] = DBNull.Value;
            }
            else
            {
                drNew["CM_POSITION_TXT"] = this.combobox_CM_POSITION.Text.Trim().Replace("'", "");
                drNew["CM_POSITION"] = this.combobox_CM_POSITION.SelectedValue;
            }

            // 2016-03-08 : DB저장 - CM_DUTY_DATE(임직일 추가)
            if (String.IsNullOrWhiteSpace(this.dateEdit_DUTY_DATE.Text))
            {
                // The duty date is stored as the editor's DateTime only when the editor shows some
                // text; otherwise it is DBNull.
                drNew["CM_DUTY_DATE"] = DBNull.Value;
            }
            else
            {
                drNew["CM_DUTY_DATE"] = this.dateEdit_DUTY_DATE.DateTime;
            }

            // 2016-06-09 :교회명 입력
            drNew["CM_DUTY_CHURCH_ID"] = DBNull.Value;
            // For the duty church, only the typed name is kept; the church id column is always
            // DBNull on insert.
            if (string.IsNullOrWhiteSpace(this.textBox_CM_DUTY_CHURCH.Text.Trim().Replace("'", "")))
            {
                drNew["CM_DUTY_CHURCH"] = DBNull.Value;
            }
            else
            {
                drNew["CM_DUTY_CHURCH"] = this.textBox_CM_DUTY_CHURCH.Text.Trim().Replace("'", "");
            }

            drNew["CM_DUTY_CHRIST_ID"] = DBNull.Value;
            if (string.IsNullOrWhiteSpace(this.textBox_CM_DUTY_CHRIST.Text.Trim().Replace("'", "")))
            {
                drNew["CM_DUTY_CHRIST"] = DBNull.Value;
            }
            else
            {
                drNew["CM_DUTY_CHRIST"] = this.textBox_CM_DUTY_CHRIST.Text.Trim().Replace("'", "");
            }

            /////////////////////////////////////////////////////////////////////////////////////////////////////
            // 2016-06-08 : 교회직분, 담임목사 관련 부분 추가
            if (string.IsNullOrWhiteSpace(this.comboBox_CM_GRADE.Text.Trim().Replace("'", "")))
            {
                // For grade, the code comes from SelectedValue and the label from the cleaned
                // Text. The same non-blank grade text later decides whether mUser_Apply_Grade
                // runs.
                drNew["CM_GRADE_TXT"] = DBNull.Value;
                drNew["CM_GRADE"] = DBNull.Value;
            }
            else
            {
                drNew["CM_GRADE"] = this.comboBox_CM_GRADE.SelectedValue;
                drNew["CM_GRADE_TXT"] = this.comboBox_CM_GRADE.Text.Trim().Replace("'", "");
            }

            if (string.IsNullOrWhiteSpace(this.dateEdit_CM_GRADE_DATE.Text))
            {
                drNew["CM_GRADE_DATE"] = DBNull.Value;
            }
            else
            {
                // The grade date is handled the same way as the duty date: the DateTime is stored
                // only when the editor's text is non-blank.
                drNew["CM_GRADE_DATE"] = this.dateEdit_CM_GRADE_DATE.DateTime;
            }

            // The grade church and grade member are stored only as typed names. Their id columns
            // are always DBNull on insert.
            drNew["CM_GRADE_CHURCH_ID"] = DBNull.Value;
            if (string.IsNullOrWhiteSpace(this.textBox_CM_GRADE_CHURCH.Text.Trim().Replace("'", "")))
            {
                drNew["CM_GRADE_CHURCH"] = DBNull.Value;
            }
            else
            {
                drNew["CM_GRADE_CHURCH"] = this.textBox_CM_GRADE_CHURCH.Text.Trim().Replace("'", "");
            }

            drNew["CM_GRADE_CHRIST_ID"] = DBNull.Value;

            if (string.IsNullOrWhiteSpace(this.textBox_CM_GRADE_CHRIST.Text.Trim().Replace("'", "")))
            {
                drNew["CM_GRADE_CHRIST"] = DBNull.Value;
            }
            else
            {
                drNew["CM_GRADE_CHRIST"] = this.textBox_CM_GRADE_CHRIST.Text.Trim().Replace("'", "");
            }
            /////////////////////////////////////////////////////////////////////////////////////////////////////


            // 2011.09.05 CM_CHRIST_HOLD 구분 저장
            if (string.IsNullOrWhiteSpace(this.buttonEdit_CM_CHRIST_HOLD_NAME.Text))
            {
                // The hold name is taken from the button editor's text, while the hold code comes
                // from the separate sequence box. The two are filled independently.
                drNew["CM_CHRIST_HOLD_NAME"] = DBNull.Value;
            }
            else
            {
                drNew["CM_CHRIST_HOLD_NAME"] = this.buttonEdit_CM_CHRIST_HOLD_NAME.Text.Trim();
            }

            if (string.IsNullOrWhiteSpace(this.textBox_CM_CHRIST_HOLD_SEQ.Text))
            {
                drNew["CM_CHRIST_HOLD_CODE"] = DBNull.Value;
            }
            else
            {
                // The hold code is parsed as a long from the sequence box, so any non-numeric text
                // throws at this point.
                drNew["CM_CHRIST_HOLD_CODE"] = long.Parse(this.textBox_CM_CHRIST_HOLD_SEQ.Text.ToString());
            }

            if (this.comboBox_CM_CHRIST_FAMILY_RELATION.SelectedValue == null ||
                string.IsNullOrWhiteSpace(this.comboBox_CM_CHRIST_FAMILY_RELATION.SelectedValue.ToString()))
            {
                // A relation counts as missing when SelectedValue is null or blank. Otherwise its
                // label and its int-parsed code are both stored.
                drNew["CM_CHRIST_FAMILY_RELATION"] = DBNull.Value;
            }
            else
            {
                drNew["CM_CHRIST_FAMILY_RELATION_TXT"] = this.comboBox_CM_CHRIST_FAMILY_RELATION.Text.Trim().Replace("'", "");
                drNew["CM_CHRIST_FAMILY_RELATION"] = int.Parse(this.comboBox_CM_CHRIST_FAMILY_RELATION.SelectedValue.ToString());
            }

            // 2012-06-27 : 바나바 성도 선택 정보 관련
            drNew["CM_BANABA_NAME"] = DBNull.Value;
            // No banaba member is chosen from this form, so both banaba columns start empty.
            drNew["CM_BANABA_CM_ID"] = DBNull.Value;

            // christFamilyKey holds the family master's sequence. The saveToAddFamily branch below
            // sets it from the row just saved, so members entered one after another share one
            // master. When it has no value, DBNull is stored.
            if (this.christFamilyKey != null && this.christFamilyKey.HasValue == true)
            {
                drNew["CM_FAMILY_MASTER_CM_SEQ"] = this.christFamilyKey;
            }
            else
            {
                drNew["CM_FAMILY_MASTER_CM_SEQ"] = DBNull.Value;
            }

            if (string.IsNullOrWhiteSpace(this.textBox_CM_PARTHNER_SEQ.Text))
            {
                drNew["CM_FAMILY_PARTHER_CM_SEQ"] = DBNull.Value;
            }
            else
            {
                // The partner sequence is parsed as an int from its text box, while the partner
                // name is stored separately from the button editor's text.
                drNew["CM_FAMILY_PARTHER_CM_SEQ"] = int.Parse(this.textBox_CM_PARTHNER_SEQ.Text.Trim());
            }

            if (string.IsNullOrWhiteSpace(this.buttonEdit_CM_PARTHNER_NAME.Text))
            {
                drNew["CM_FAMILY_PARTHER_CM_NAME"] = DBNull.Value;
            }
            else
            {
                drNew["CM_FAMILY_PARTHER_CM_NAME"] = this.buttonEdit_CM_PARTHNER_NAME.Text.Trim().Replace("'", "");
            }

            // All of the generic extra columns except CM_ADD_VAR1 are left empty on insert.
            drNew["CM_ADD_INT1"] = DBNull.Value;
            drNew["CM_ADD_INT2"] = DBNull.Value;
            drNew["CM_ADD_INT3"] = DBNull.Value;
            drNew["CM_ADD_INT4"] = DBNull.Value;
            drNew["CM_ADD_VAR2"] = DBNull.Value;
            drNew["CM_ADD_VAR3"] = DBNull.Value;
            drNew["CM_ADD_VAR4"] = DBNull.Value;
            drNew["CM_ADD_VAR5"] = DBNull.Value;
            drNew["CM_ADD_VAR6"] = DBNull.Value;
            drNew["CM_ADD_VAR7"] = DBNull.Value;
            drNew["CM_ADD_VAR8"] = DBNull.Value;
            drNew["CM_ADD_TEXT1"] = DBNull.Value;
            drNew["CM_ADD_BINARY"] = DBNull.Value;
            drNew["CM_ADD_BIG1"] = DBNull.Value;
            drNew["CM_ADD_BIG2"] = DBNull.Value;
            drNew["CM_ADD_DAE1"] = DBNull.Value;
            drNew["CM_ADD_DAE2"] = DBNull.Value;
            drNew["CM_ADD_DAS1"] = DBNull.Value;
            drNew["CM_ADD_DAS2"] = DBNull.Value;
            drNew["CM_ADD_BOL1"] = DBNull.Value;
            drNew["CM_ADD_BOL2"] = DBNull.Value;
            drNew["CM_ADD_BOL3"] = DBNull.Value;

            // -1 is the failure value the insert helper returns, so the variable starts at that
            // value until a real sequence is assigned.
            long lgChristSeq = -1;

            Boolean blDuplication = false;
            try
            {
                // The duplicate check runs only when a non-blank code was entered. A true result
                // means another member already uses the code: focus moves to the code box, a
                // warning is shown, and nothing is inserted. A failure of the lookup itself also
                // aborts the save.
                if (drNew["CM_CODE"] != null && drNew["CM_CODE"] != DBNull.Value && !string.IsNullOrWhiteSpace(drNew["CM_CODE"].ToString()))
                {
                    blDuplication = App.dbCmdHelper.fChristMember_AddedCode(drNew["CM_CODE"].ToString());

                    if (blDuplication == true)
                    {
                        this.textBox_CM_CODE.Focus();
                        MessageBox.Show("다른 성도가 사용하고 있는 교번입니다. 다른 교번을 사용하여 주세요.", "", MessageBoxButton.OK, MessageBoxImage.Warning);
                        return false;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("교번 조회에 실패하였습니다. 확인후 다시 시도하여 주세요.\n" + ex.Message, "[ERROR]");
                return false;
            }

            // 성도 입력 시키고, 입력된 성도 SEQ 구하기
            try
            {
                // The insert returns the new member's sequence. A result of -1 is turned into an
                // exception, so a silent failure and a thrown error end with the same message and
                // a false result.
                lgChristSeq = App.dbCmdHelper.fChristMemberInsert(drNew);

                if (lgChristSeq == -1)
                {
                    throw new Exception("Not Insert DB Christan Member [E0020]");
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("성도 입력에 실패하였습니다.  잠시후 다시 시도하여 주세요\n" + ex.Message, "[ERROR]");
                return false;
            }

            // 입력된 성도에 대한 등급이 있는 경우
            if (!String.IsNullOrWhiteSpace(this.comboBox_CM_GRADE.Text))
            {
                // Grade records need the sequence of the member just inserted, which is why this
                // step comes after the insert.
                mUser_Apply_Grade(false, false, lgChristSeq);// 입력된 IS_HISTORY(false),MAX_RECORD(false), LG_CM_SEQ
            }

            // dtChristGrade is cleared whether or not a grade was applied, so its rows do not
            // carry over into the next entry. dtChristDuty is handled the same way below.
            dtChristGrade.Clear();

            // 입력된 성도에 대한 직분이 있는 경우
            if (!String.IsNullOrWhiteSpace(this.combobox_CM_DUTY.Text))
            {
                // Duty records are applied only when the duty combo has text, and they use the new
                // sequence just as the grade records do.
                mUser_Apply_Duty(false, false, lgChristSeq);// 입력된 IS_HISTORY(false),MAX_RECORD(false), LG_CM_SEQ
            }

            dtChristDuty.Clear();

            // 데이터 Reload (저장후 조회)
            try
            {
                // The saved member is read back by its new sequence, with drNew passed in as the
                // target row. The filter built in the saveToMody branch uses drNew's CM_SEQ, so
                // that branch relies on this reload. On failure the method still returns true,
                // because the member is already in the database and only the reload and image
                // steps are lost.
                App.dbCmdHelper.fChristMemberSelect(null, ChristMemberFilter.ChristSEQ, null, false, false, 0, 0, lgChristSeq, drNew, null);
            }
            catch (Exception ex)
            {
                MessageBox.Show("입력된 성도 정보 조회가 실패하였습니다. 또한 성도 이미지가 등록되지 않았습니다.\n\n화면을 닫으신후 다시 진행하여 주세요.\n\n" + ex.Message, "[ERROR]", MessageBoxButton.OK, MessageBoxImage.Error);
                return true;
            }


            // 성도idmage등록
            try
            {
                // Images are uploaded only after the reload. A failure here also returns true,
                // because the member record itself was saved.
                mUser_Christ_Image_Update(drNew);
            }
            catch (Exception ex)
            {
                MessageBox.Show("성도 이미지 등록이 실패하였습니다.\n\n화면을 닫으신후 다시 진행하여 주세요.\n\n" + ex.Message, "[ERROR]", MessageBoxButton.OK, MessageBoxImage.Error);
                return true;
            }

            if (this.dtParentChrist != null)
            {
                // drNew was created by dtParentChrist.NewRow, so it can be inserted directly.
                // Placing it at index 0 puts the new member first among the parent table's rows.
                // When the row came from dtChrist instead, it is not added to any table here.
                this.dtParentChrist.Rows.InsertAt(drNew, 0);
            }

            // 저장 행동에 따른 Process
            switch (argAction)
            {
                // Save-and-close ends the window. True is returned after Close so the caller still
                // sees a successful save.
                case EmChristDetailButton.SaveToClose: // [저장후 창닫기]
                    Close();
                    return true;

                // Save-and-new clears the family link and the cached family code, phone and
                // address strings, so the next entry starts unlinked. It also clears every detail
                // table and returns the window to insert mode before the controls are reset.
                case EmChristDetailButton.saveToNew: // [저장후 등록]
                    this.christFamilyKey = null;
                    this.str_christFamily_Code = "";
                    this.str_christFamily_Tel = "";
                    this.str_christFamily_ZonecodeHome = "";
                    this.str_christFamily_Zip1Home = "";
                    this.str_christFamily_Zip2Home = "";
                    this.str_christFamily_Addr1Home = "";
                    this.str_christFamily_Addr2Home = "";
                    this.str_christFamily_Addr3Home = "";

                    this.dtChrist.Clear();
                    this.dtChristFamily.Clear();
                    this.dtChristLocalWorShip.Clear();
                    this.dtChristAttend.Clear();
                    this.dtChristOffering.Clear();

                    this.pageActMode = EmPageActMove.Insert;

                    // 컨트롤러 초기화
                    this.mUserInitControl();
                    return true;

                // Save-and-edit clears the same state as save-and-new. It then looks up the member
                // just saved in the parent table, so the window can switch to editing that member.
                case EmChristDetailButton.saveToMody: // [저장후 고침]
                    this.christFamilyKey = null;
                    this.str_christFamily_Code = "";
                    this.str_christFamily_Tel = "";
                    this.str_christFamily_ZonecodeHome = "";
                    this.str_christFamily_Zip1Home = "";
                    this.str_christFamily_Zip2Home = "";
                    this.str_christFamily_Addr1Home = "";
                    this.str_christFamily_Addr2Home = "";
                    this.str_christFamily_Addr3Home = "";                   

                    this.dtChrist.Clear();
                    this.dtChristFamily.Clear();
                    this.dtChristLocalWorShip.Clear();
                    this.dtChristAttend.Clear();
                    this.dtChristOffering.Clear();

                    // The filter is built from the reloaded CM_SEQ. When no parent table was
                    // given, no view is built and the parent row fields keep their previous
                    // values.
                    if (this.dtParentChrist != null)
                    {
                        DataView dvParentChrist = new DataView(this.dtParentChrist, "CM_SEQ = " + drNew["CM_SEQ"].ToString(), "", DataViewRowState.CurrentRows);
                        if (dvParentChrist.Count > 0)
                        {
                            // The key and the row are assigned together, so lgParentChrist and
                            // drParentChrist always refer to the same member. If no parent table
                            // was given, or no row matched, both keep their earlier values.
                            this.lgParentChrist = long.Parse(drNew["CM_SEQ"].ToString());
                            this.drParentChrist = dvParentChrist[0].Row;
                        }
                    }

                    // The mode is switched to edit before mUserInitControl is called, the same
                    // order the save-and-new branch uses for insert mode.
                    this.pageActMode = EmPageActMove.Mody;

                    // 컨트롤러 초기화
                    this.mUserInitControl();
                    return true;

                // Save-and-add-family keeps the family link and the saved member's contact data in
                // the str_christFamily_* fields, so the next family member can start from them. It
                // then reinitializes the window with mUserInit_Insert rather than
                // mUserInitControl.
                case EmChristDetailButton.saveToAddFamily: // [저장하고 가족추가]
                    // 2011.09.30 BUG 가족추가 Value 할당 오류 수정
                    if (argAction == EmChristDetailButton.saveToAddFamily)
                    {
                        // A DBNull or blank master sequence clears the family key. Otherwise the
                        // key is parsed as a long; for example, a stored 87 gives christFamilyKey
                        // 87.
                        if (drNew["CM_FAMILY_MASTER_CM_SEQ"] == null || drNew["CM_FAMILY_MASTER_CM_SEQ"] == DBNull.Value || string.IsNullOrWhiteSpace(drNew["CM_FAMILY_MASTER_CM_SEQ"].ToString()))
                        {
                            this.christFamilyKey = null;
                        }
                        else
                        {
                            this.christFamilyKey = long.Parse(drNew["CM_FAMILY_MASTER_CM_SEQ"].ToString());
                        }

                        // 주소록
                        if (drNew["CM_CODE"] != DBNull.Value)
                        {
                            // Each cached family field takes the saved row's value, or an empty
                            // string when that column is DBNull. Note the mapping: Addr1Home comes
                            // from CM_ADDRESS, Addr2Home from CM_STREET, and Addr3Home from
                            // CM_ADDRESS_BUNJI.
                            this.str_christFamily_Code = drNew["CM_CODE"].ToString();
                        }
                        else
                        {
                            this.str_christFamily_Code = "";
                        }

                        if (drNew["CM_TEL_NO"] != DBNull.Value)
                        {
                            this.str_christFamily_Tel = drNew["CM_TEL_NO"].ToString();
                        }
                        else
                        {
                            this.str_christFamily_Tel = "";
                        }

                        if (drNew["CM_POST_ZONECODE"] != DBNull.Value)
                        {
                            this.str_christFamily_ZonecodeHome = drNew["CM_POST_ZONECODE"].ToString();
                        }
                        else
                        {
                            this.str_christFamily_ZonecodeHome = "";
                        }

                        if (drNew["CM_POST_NO_F"] != DBNull.Value)
                        {
                            this.str_christFamily_Zip1Home = drNew["CM_POST_NO_F"].ToString();
                        }
                        else
                        {
                            this.str_christFamily_Zip1Home = "";
                        }

                        if (drNew["CM_POST_NO_L"] != DBNull.Value)
                        {
                            this.str_christFamily_Zip2Home = drNew["CM_POST_NO_L"].ToString();
                        }
                        else
                        {
                            this.str_christFamily_Zip2Home = "";
                        }

                        if (drNew["CM_ADDRESS"] != DBNull.Value)
                        {
                            this.str_christFamily_Addr1Home = drNew["CM_ADDRESS"].ToString();
                        }
                        else
                        {
                            this.str_christFamily_Addr1Home = "";
                        }

                        if (drNew["CM_STREET"] != DBNull.Value)
                        {
                            this.str_christFamily_Addr2Home = drNew["CM_STREET"].ToString();
                        }
                        else
                        {
                            this.str_christFamily_Addr2Home = "";
                        }

                        if (drNew["CM_ADDRESS_BUNJI"] != DBNull.Value)
                        {
                            this.str_christFamily_Addr3Home = drNew["CM_ADDRESS_BUNJI"].ToString();
                        }
                        else
                        {
                            this.str_christFamily_Addr3Home = "";
                        }
                    }
                    else
                    {
                        // This branch resets the family key and every cached family string to
                        // empty values, the same reset used by save-and-new and save-and-edit.
                        this.christFamilyKey = null;
                        this.str_christFamily_Code = "";
                        this.str_christFamily_Tel = "";
                        this.str_christFamily_ZonecodeHome = "";
                        this.str_christFamily_Zip1Home = "";
                        this.str_christFamily_Zip2Home = "";
                        this.str_christFamily_Addr1Home = "";
                        this.str_christFamily_Addr2Home = "";
                        this.str_christFamily_Addr3Home = "";
                    }

                    // 컨트롤러 초기화
                    this.mUserInit_Insert();

                    // 가족 구분 건적용
                    if (this.christFamilyKey != null && this.christFamilyKey.HasValue == true && this.christFamilyKey.Value > 0)
                    {
                        // After mUserInit_Insert has cleared the form, the saved member's hold
                        // code and hold name are written back into it when the family key is
                        // positive. The next family member therefore starts with the same
                        // grouping.
                        if (drNew["CM_CHRIST_HOLD_CODE"] != null || drNew["CM_CHRIST_HOLD_CODE"] != DBNull.Value || !string.IsNullOrWhiteSpace(drNew["CM_CHRIST_HOLD_CODE"].ToString()))
                        {
                            this.textBox_CM_CHRIST_HOLD_SEQ.Text = drNew["CM_CHRIST_HOLD_CODE"].ToString();
                        }

                        if (drNew["CM_CHRIST_HOLD_NAME"] != null || drNew["CM_CHRIST_HOLD_NAME"] != DBNull.Value || !string.IsNullOrWhiteSpace(drNew["CM_CHRIST_HOLD_NAME"].ToString()))
                        {
                            this.buttonEdit_CM_CHRIST_HOLD_NAME.Text = drNew["CM_CHRIST_HOLD_NAME"].ToString();
                        }
                    }

                    // The window title is changed to the family registration label so the user can
                    // see that the next entry belongs to the family.
                    this.textBlock_TopTitle.Text = " 가족등록";


                    // 2012-04-13 : 가족정보 재불러오기 코드 보강
                    try
                    {
                        // The family table is emptied and then reloaded for the master key, so the
                        // family list includes the member just saved. If the reload fails, the
                        // method still returns true, because the member itself was saved.
                        this.dtChristFamily.Clear();

                        if (this.christFamilyKey != null && this.christFamilyKey.HasValue == true)
                        {
                            mUser_Christ_Family_Select(this.christFamilyKey.Value);
                        }
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show("가족 정보 불러오기에 실패하였습니다. 화면을 닫으신후 다시 시도하여 주세요\n\n" + ex.Message, "[ERROR]", MessageBoxButton.OK, MessageBoxImage.Error);
                        return true;
                    }
                    return true;

                default:
                    // Any other action value throws, but only after the member has already been
                    // inserted, reloaded and given images, so the caller has to handle the
                    // exception.
                    throw new Exception("저장후 인자가 잘못되었습니다. 고객센터에 문의 하여주세요. [ERROR:CM4902");
            }
        }

        #endregion
    }
}
