/*
 * Saves edits to an existing member from this detail window. The form's controls are copied into
 * the bound DataRow drParentChrist, the member number is checked against other members, and the
 * row is written through App.dbCmdHelper. The stored photo is then read back into
 * imageEdit_CM_PHOTO_ID. BeginEdit, CancelEdit and EndEdit bracket the copy so that the
 * missing-sequence, duplicate-number and failed-update exits restore the row's earlier values.
 * Blank controls become DBNull, the coded combo boxes treat index 0 as no choice, and many columns
 * that are not read from the form are cleared on each save. A finally block ends the edit and
 * refreshes the row by its CM_SEQ.
 */
namespace ChurchManager.ViewWindow
{
    using ChurchManager.Library;
    using ChurchManager.Properties;
    using Microsoft.Win32;
    using System;
    using System.CodeDom.Compiler;
    using System.Data;
    using System.IO;
    using System.Runtime.CompilerServices;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Ink;
    using System.Windows.Markup;
    using System.Windows.Media.Animation;
    using System.Windows.Media.Imaging;

    public partial class PopChristianDetail : Window, IComponentConnector
    {
        /// <summary>
        /// Validates the form, copies it into drParentChrist inside a BeginEdit/EndEdit pair,
        /// rejects a member number (CM_CODE) already held by another member, then writes the row
        /// and photo and reloads both. Returns false only for a validation failure, a duplicate
        /// CM_CODE, a failed duplicate check or a failed database update, which also shows its
        /// message.
        /// </summary>
        private bool mUsr_Update_Christian(DataRow argDrChristInfo)
        {
            // mCheck_Birthday runs before anything touches the row. If it fails, the method
            // returns false with drParentChrist unchanged and no edit begun, and any message is
            // left to that method.
            if (!this.mCheck_Birthday())
            {
                return false;
            }
            // The name is the only required text field. Whitespace-only text counts as empty, and
            // focus moves to the box so the user can type it at once.
            if (string.IsNullOrWhiteSpace(this.textBox_CM_NAME.Text))
            {
                MessageBox.Show("이름을 입력하여주세요");
                this.textBox_CM_NAME.Focus();
                return false;
            }
            // drParentChrist is the row that receives every value below. Without it there is
            // nothing to copy into, so the method stops before BeginEdit.
            if (this.drParentChrist == null)
            {
                MessageBox.Show("성도정보를 수정할수 없습니다. 필수정보가 부족합니다.[E3020]");
                return false;
            }
            // BeginEdit makes each assignment below a proposed value. CancelEdit on a rejected
            // save puts every column back to what it held before this call, and EndEdit in the
            // finally block commits them otherwise.
            this.drParentChrist.BeginEdit();
            // CM_SEQ is used by the duplicate check, the update, the image read and the reload, so
            // a row without it is cancelled and rejected. The test treats DBNull, null and blank
            // text alike.
            if ((this.drParentChrist["CM_SEQ"] == DBNull.Value) || (this.drParentChrist["CM_SEQ"] == null) || string.IsNullOrWhiteSpace(this.drParentChrist["CM_SEQ"].ToString()))
            {
                this.drParentChrist.CancelEdit();
                MessageBox.Show("성도정보를 수정할수 없습니다. 성도 시퀀스가 없습니다. [E3040]");
                return false;
            }
            // Most text boxes below follow one pattern: whitespace-only text becomes DBNull and
            // anything else is stored, usually trimmed. The row therefore never receives a blank
            // string from them.
            if (string.IsNullOrWhiteSpace(this.textBox_CM_CODE.Text))
            {
                this.drParentChrist["CM_CODE"] = DBNull.Value;
            }
            else
            {
                this.drParentChrist["CM_CODE"] = this.textBox_CM_CODE.Text.Trim();
            }
            // A blank date editor clears the registration date. Otherwise the editor's DateTime
            // value is stored, not its display text.
            if (string.IsNullOrWhiteSpace(this.dateEdit_CM_REGISTER_DATETIME.Text))
            {
                this.drParentChrist["CM_REGISTER_DATETIME"] = DBNull.Value;
            }
            else
            {
                this.drParentChrist["CM_REGISTER_DATETIME"] = this.dateEdit_CM_REGISTER_DATETIME.DateTime;
            }
            // The modification time is stamped from the local clock on every attempt. If the save
            // is later cancelled, CancelEdit reverts this too.
            this.drParentChrist["CM_MODY_DATETIME"] = DateTime.Now;
            // The name was already checked non-blank above, so in practice only the trimmed branch
            // is reached here.
            if (string.IsNullOrWhiteSpace(this.textBox_CM_NAME.Text))
            {
                this.drParentChrist["CM_NAME"] = DBNull.Value;
            }
            else
            {
                this.drParentChrist["CM_NAME"] = this.textBox_CM_NAME.Text.Trim();
            }
            // The two split-name columns are cleared on each save, and only CM_NAME carries the
            // name from this form.
            this.drParentChrist["CM_NAME_FAST"] = DBNull.Value;
            this.drParentChrist["CM_NAME_LAST"] = DBNull.Value;
            // The four photo columns are not filled from the form here. Existing non-blank values
            // are kept, and null or blank ones are normalised to DBNull.
            if ((this.drParentChrist["CM_PHOTO_ID_NAME"] == null) || (this.drParentChrist["CM_PHOTO_ID_NAME"] == DBNull.Value) || string.IsNullOrWhiteSpace(this.drParentChrist["CM_PHOTO_ID_NAME"].ToString()))
            {
                this.drParentChrist["CM_PHOTO_ID_NAME"] = DBNull.Value;
            }
            if ((this.drParentChrist["CM_PHOTO_ID_PATH"] == null) || (this.drParentChrist["CM_PHOTO_ID_PATH"] == DBNull.Value) || string.IsNullOrWhiteSpace(this.drParentChrist["CM_PHOTO_ID_PATH"].ToString()))
            {
                this.drParentChrist["CM_PHOTO_ID_PATH"] = DBNull.Value;
            }
            if ((this.drParentChrist["CM_PHOTO_SUB_NAME"] == null) || (this.drParentChrist["CM_PHOTO_SUB_NAME"] == DBNull.Value) || string.IsNullOrWhiteSpace(this.drParentChrist["CM_PHOTO_SUB_NAME"].ToString()))
            {
                this.drParentChrist["CM_PHOTO_SUB_NAME"] = DBNull.Value;
            }
            if ((this.drParentChrist["CM_PHOTO_SUB_PATH"] == null) || (this.drParentChrist["CM_PHOTO_SUB_PATH"] == DBNull.Value) || string.IsNullOrWhiteSpace(this.drParentChrist["CM_PHOTO_SUB_PATH"].ToString()))
            {
                this.drParentChrist["CM_PHOTO_SUB_PATH"] = DBNull.Value;
            }
            // The stored gender is the checked radio button's Content converted to text, so
            // changing a button's label changes what is saved. With neither button checked, the
            // column is cleared.
            if (this.radioButton_CM_GENDER_F.IsChecked == true)
            {
                this.drParentChrist["CM_GENDER"] = this.radioButton_CM_GENDER_F.Content.ToString();
            }
            else if (this.radioButton_CM_GENDER_M.IsChecked == true)
            {
                this.drParentChrist["CM_GENDER"] = this.radioButton_CM_GENDER_M.Content.ToString();
            }
            else
            {
                this.drParentChrist["CM_GENDER"] = DBNull.Value;
            }
            // For example, "1980-05-12" stores that string in CM_BIRTHDAY and 19800512, the
            // dash-free digits as an int, in CM_BIRTHDAYN. int.Parse throws if anything but digits
            // remains, and this step sits outside the try blocks below.
            if ((this.textEdit_CM_BIRTHDAY.Text == null) || string.IsNullOrWhiteSpace(this.textEdit_CM_BIRTHDAY.Text.Trim().Replace("-", "")))
            {
                this.drParentChrist["CM_BIRTHDAY"] = DBNull.Value;
                this.drParentChrist["CM_BIRTHDAYN"] = DBNull.Value;
            }
            else
            {
                this.drParentChrist["CM_BIRTHDAY"] = this.textEdit_CM_BIRTHDAY.Text.Trim();
                this.drParentChrist["CM_BIRTHDAYN"] = int.Parse(this.textEdit_CM_BIRTHDAY.Text.Trim().Replace("-", ""));
            }
            // The birthday type combo is judged by its Text. When it is set, SelectedValue goes to
            // the code column and the shown text goes to the type column.
            if (string.IsNullOrWhiteSpace(this.comboBox_CM_BIRTHDAY_TYPE.Text))
            {
                this.drParentChrist["CM_BIRTHDAY_CODE"] = DBNull.Value;
                this.drParentChrist["CM_BIRTHDAY_TYPE"] = DBNull.Value;
            }
            else
            {
                this.drParentChrist["CM_BIRTHDAY_CODE"] = this.comboBox_CM_BIRTHDAY_TYPE.SelectedValue;
                this.drParentChrist["CM_BIRTHDAY_TYPE"] = this.comboBox_CM_BIRTHDAY_TYPE.Text;
            }
            if (string.IsNullOrWhiteSpace(this.textBox_CM_TEL_NO.Text))
            {
                this.drParentChrist["CM_TEL_NO"] = DBNull.Value;
            }
            else
            {
                this.drParentChrist["CM_TEL_NO"] = this.textBox_CM_TEL_NO.Text.Trim();
            }
            // The first phone segment comes from the combo editor's EditValue, which can be null,
            // so it is tested before ToString is called.
            if ((this.comboBoxEdit_CM_HP_NO_F.EditValue == null) || string.IsNullOrWhiteSpace(this.comboBoxEdit_CM_HP_NO_F.EditValue.ToString()))
            {
                this.drParentChrist["CM_HP_NO_F"] = DBNull.Value;
            }
            else
            {
                this.drParentChrist["CM_HP_NO_F"] = this.comboBoxEdit_CM_HP_NO_F.EditValue.ToString().Trim();
            }
            if (string.IsNullOrWhiteSpace(this.textBox_CM_HP_NO_M.Text))
            {
                this.drParentChrist["CM_HP_NO_M"] = DBNull.Value;
            }
            else
            {
                this.drParentChrist["CM_HP_NO_M"] = this.textBox_CM_HP_NO_M.Text.Trim();
            }
            if (string.IsNullOrWhiteSpace(this.textBox_CM_HP_NO_L.Text))
            {
                this.drParentChrist["CM_HP_NO_L"] = DBNull.Value;
            }
            else
            {
                this.drParentChrist["CM_HP_NO_L"] = this.textBox_CM_HP_NO_L.Text.Trim();
            }
            // The zone code and the two post number parts are stored in separate columns, and each
            // follows the blank-to-DBNull rule on its own.
            if (string.IsNullOrWhiteSpace(this.textBox_CM_ZoneCode.Text))
            {
                this.drParentChrist["CM_POST_ZONECODE"] = DBNull.Value;
            }
            else
            {
                this.drParentChrist["CM_POST_ZONECODE"] = this.textBox_CM_ZoneCode.Text.Trim();
            }
            if (string.IsNullOrWhiteSpace(this.textBox_CM_POST_NO_F.Text))
            {
                this.drParentChrist["CM_POST_NO_F"] = DBNull.Value;
            }
            else
            {
                this.drParentChrist["CM_POST_NO_F"] = this.textBox_CM_POST_NO_F.Text.Trim();
            }
            if (string.IsNullOrWhiteSpace(this.textBox_CM_POST_NO_L.Text))
            {
                this.drParentChrist["CM_POST_NO_L"] = DBNull.Value;
            }
            else
            {
                this.drParentChrist["CM_POST_NO_L"] = this.textBox_CM_POST_NO_L.Text;
            }
            if (string.IsNullOrWhiteSpace(this.textBox_CM_ADDRESS.Text))
            {
                this.drParentChrist["CM_ADDRESS"] = DBNull.Value;
            }
            else
            {
                this.drParentChrist["CM_ADDRESS"] = this.textBox_CM_ADDRESS.Text.Trim();
            }
            if (string.IsNullOrWhiteSpace(this.textBox_CM_ADDRESS_Bunji.Text))
            {
                this.drParentChrist["CM_ADDRESS_BUNJI"] = DBNull.Value;
            }
            else
            {
                this.drParentChrist["CM_ADDRESS_BUNJI"] = this.textBox_CM_ADDRESS_Bunji.Text.Trim();
            }
            if (string.IsNullOrWhiteSpace(this.textBox_CM_STREET.Text))
            {
                this.drParentChrist["CM_STREET"] = DBNull.Value;
            }
            else
            {
                this.drParentChrist["CM_STREET"] = this.textBox_CM_STREET.Text;
            }
            if (string.IsNullOrWhiteSpace(this.textBox_CM_EMAIL_ID.Text))
            {
                this.drParentChrist["CM_EMAIL_ID"] = DBNull.Value;
            }
            else
            {
                this.drParentChrist["CM_EMAIL_ID"] = this.textBox_CM_EMAIL_ID.Text.Trim();
            }
            // The domain comes from a combo selection past index 0 first, then from the free-text
            // domain box, and is otherwise DBNull. Single quotes are stripped from either source.
            // For example, with the combo at index 0 and a domain typed in the box, the typed text
            // is stored.
            if ((this.comboBox_CM_EMAIL_Domain.SelectedIndex > 0) && !string.IsNullOrWhiteSpace(this.comboBox_CM_EMAIL_Domain.SelectedValue.ToString().Trim()))
            {
                this.drParentChrist["CM_EMAIL_DOMAIN"] = this.comboBox_CM_EMAIL_Domain.SelectedValue.ToString().Trim().Replace("'", "");
            }
            else if (!string.IsNullOrWhiteSpace(this.textBox_CM_EMAIL_Domain.Text))
            {
                this.drParentChrist["CM_EMAIL_DOMAIN"] = this.textBox_CM_EMAIL_Domain.Text.Trim().Replace("'", "");
            }
            else
            {
                this.drParentChrist["CM_EMAIL_DOMAIN"] = DBNull.Value;
            }
            if (string.IsNullOrWhiteSpace(this.textBox_CM_MEMO.Text))
            {
                this.drParentChrist["CM_MEMO"] = DBNull.Value;
            }
            else
            {
                this.drParentChrist["CM_MEMO"] = this.textBox_CM_MEMO.Text.Trim();
            }
            // Residence and car columns are not read from the form; they are set to DBNull on each
            // save, replacing whatever the row held.
            this.drParentChrist["CM_RESIDENCE_TYPE"] = DBNull.Value;
            this.drParentChrist["CM_RESIDENCE_TYPE_CODE"] = DBNull.Value;
            this.drParentChrist["CM_HAVE_CAR"] = DBNull.Value;
            this.drParentChrist["CM_HAVE_CAR_NUMBER"] = DBNull.Value;
            this.drParentChrist["CM_HAVE_CAR_TYPE"] = DBNull.Value;
            // Marital status is stored as the checked radio button's Content text, as with gender,
            // and no selection clears it.
            if (this.radioButton_CM_MARRED_M.IsChecked == true)
            {
                this.drParentChrist["CM_MARRIED"] = this.radioButton_CM_MARRED_M.Content.ToString();
            }
            else if (this.radioButton_CM_MARRED_S.IsChecked == true)
            {
                this.drParentChrist["CM_MARRIED"] = this.radioButton_CM_MARRED_S.Content.ToString();
            }
            else
            {
                this.drParentChrist["CM_MARRIED"] = DBNull.Value;
            }
            // This block sets marriage date, education, registration reason and guide, previous
            // church, career and job columns to DBNull on every save; none of them are read from
            // the form.
            this.drParentChrist["CM_MARRED_DATE"] = DBNull.Value;
            this.drParentChrist["CM_EDU"] = DBNull.Value;
            this.drParentChrist["CM_EDU_TXT"] = DBNull.Value;
            this.drParentChrist["CM_EDU_YEAR"] = DBNull.Value;
            this.drParentChrist["CM_EDU_MONTH"] = DBNull.Value;
            this.drParentChrist["CM_EDU_DATE"] = DBNull.Value;
            this.drParentChrist["CM_EDU_SCHOOL_NAME"] = DBNull.Value;
            this.drParentChrist["CM_EDU_SPECIALTY"] = DBNull.Value;
            this.drParentChrist["CM_REGSTER_REASON"] = DBNull.Value;
            this.drParentChrist["CM_REGSTER_REASON_ID"] = DBNull.Value;
            this.drParentChrist["CM_REGSTER_GUIDE_NAME"] = DBNull.Value;
            this.drParentChrist["CM_REGSTER_GUIDE_ID"] = DBNull.Value;
            this.drParentChrist["CM_PREVIOUS_CHURCH_NAME"] = DBNull.Value;
            this.drParentChrist["CM_PREVIOUS_CHURCH_ID"] = DBNull.Value;
            this.drParentChrist["CM_CHRIST_CAREER"] = DBNull.Value;
            this.drParentChrist["CM_CHRIST_CAREER_ID"] = DBNull.Value;
            this.drParentChrist["CM_CHRIST_CAREER_YEAR"] = DBNull.Value;
            this.drParentChrist["CM_CHRIST_CAREER_MONTH"] = DBNull.Value;
            this.drParentChrist["CM_JOB_TYPE"] = DBNull.Value;
            this.drParentChrist["CM_JOB_TYPE_TXT"] = DBNull.Value;
            this.drParentChrist["CM_JOB_DUTY"] = DBNull.Value;
            this.drParentChrist["CM_JOB_DUTY_TXT"] = DBNull.Value;
            this.drParentChrist["CM_JOB_COMPANY_NAME"] = DBNull.Value;
            this.drParentChrist["CM_JOB_MEMO"] = DBNull.Value;
            this.drParentChrist["CM_JOB_TEL_NO"] = DBNull.Value;
            this.drParentChrist["CM_JOB_EMAIL_ID"] = DBNull.Value;
            this.drParentChrist["CM_JOB_EMAIL_DOMAIN"] = DBNull.Value;
            this.drParentChrist["CM_JOB_POST_NO_F"] = DBNull.Value;
            this.drParentChrist["CM_JOB_POST_NO_L"] = DBNull.Value;
            this.drParentChrist["CM_JOB_ADDRESS"] = DBNull.Value;
            this.drParentChrist["CM_JOB_STREET"] = DBNull.Value;
            // Unlike the other text boxes, this one uses IsNullOrEmpty after trimming and removing
            // single quotes, so text made only of quotes and spaces becomes DBNull. For example, "
            // '' " becomes "" and is stored as DBNull.
            if (string.IsNullOrEmpty(this.textBox_CM_ADD_VAR1.Text.Trim().Replace("'", "")))
            {
                this.drParentChrist["CM_ADD_VAR1"] = DBNull.Value;
            }
            else
            {
                this.drParentChrist["CM_ADD_VAR1"] = this.textBox_CM_ADD_VAR1.Text.Trim().Replace("'", "");
            }
            // A null or blank SelectedValue, or SelectedIndex 0, means no type. Otherwise the
            // display text goes to CM_TYPE_TXT and SelectedValue is parsed to int; for example,
            // SelectedValue "7" stores 7.
            if ((this.combobox_CM_TYPE.SelectedValue == null) || string.IsNullOrWhiteSpace(this.combobox_CM_TYPE.SelectedValue.ToString()) || (this.combobox_CM_TYPE.SelectedIndex < 1))
            {
                this.drParentChrist["CM_TYPE"] = DBNull.Value;
                this.drParentChrist["CM_TYPE_TXT"] = DBNull.Value;
            }
            else
            {
                this.drParentChrist["CM_TYPE_TXT"] = this.combobox_CM_TYPE.Text.ToString().Trim().Replace("'", "");
                this.drParentChrist["CM_TYPE"] = int.Parse(this.combobox_CM_TYPE.SelectedValue.ToString().Trim());
            }
            // The sub-type uses the same rule as CM_TYPE: index 0 or a blank value clears both
            // columns, otherwise the code is parsed to int.
            if ((this.combobox_CM_TYPE_SUB.SelectedValue == null) || string.IsNullOrWhiteSpace(this.combobox_CM_TYPE_SUB.SelectedValue.ToString()) || (this.combobox_CM_TYPE_SUB.SelectedIndex < 1))
            {
                this.drParentChrist["CM_TYPE_SUB"] = DBNull.Value;
                this.drParentChrist["CM_TYPE_SUB_TXT"] = DBNull.Value;
            }
            else
            {
                this.drParentChrist["CM_TYPE_SUB_TXT"] = this.combobox_CM_TYPE_SUB.Text.ToString().Trim().Replace("'", "");
                this.drParentChrist["CM_TYPE_SUB"] = int.Parse(this.combobox_CM_TYPE_SUB.SelectedValue.ToString().Trim());
            }
            // Status and gift columns are not read from the form and are cleared.
            this.drParentChrist["CM_STATUS"] = DBNull.Value;
            this.drParentChrist["CM_STATUS_TXT"] = DBNull.Value;
            this.drParentChrist["CM_GIFT"] = DBNull.Value;
            this.drParentChrist["CM_GIFT_TXT"] = DBNull.Value;
            // The partner sequence goes through int.Parse, so after trimming the box must hold
            // only an int-range number.
            if (string.IsNullOrWhiteSpace(this.textBox_CM_PARTHNER_SEQ.Text))
            {
                this.drParentChrist["CM_FAMILY_PARTHER_CM_SEQ"] = DBNull.Value;
            }
            else
            {
                this.drParentChrist["CM_FAMILY_PARTHER_CM_SEQ"] = int.Parse(this.textBox_CM_PARTHNER_SEQ.Text.Trim());
            }
            // The partner name is taken from the button editor's text, trimmed and with single
            // quotes stripped.
            if (string.IsNullOrWhiteSpace(this.buttonEdit_CM_PARTHNER_NAME.Text))
            {
                this.drParentChrist["CM_FAMILY_PARTHER_CM_NAME"] = DBNull.Value;
            }
            else
            {
                this.drParentChrist["CM_FAMILY_PARTHER_CM_NAME"] = this.buttonEdit_CM_PARTHNER_NAME.Text.Trim().Replace("'", "");
            }
            // Pastor columns are cleared, and the email consent flag is forced false on every save
            // regardless of its earlier value.
            this.drParentChrist["CM_MANAGE_PASTOR"] = DBNull.Value;
            this.drParentChrist["CM_MANAGE_PASTOR_ID"] = DBNull.Value;
            this.drParentChrist["CM_AGREE_EMAIL"] = false;
            // IsChecked is a nullable bool. Only an explicit true stores true, and both unchecked
            // and indeterminate (null) store false.
            if ((this.checkBox_CM_AGREE_SMS.IsChecked.HasValue && this.checkBox_CM_AGREE_SMS.IsChecked.Value))
            {
                this.drParentChrist["CM_AGREE_SMS"] = true;
            }
            else
            {
                this.drParentChrist["CM_AGREE_SMS"] = false;
            }
            // Manager and deleted flags are likewise set false on every save.
            this.drParentChrist["CM_IS_MANAGER"] = false;
            this.drParentChrist["CM_IS_DELETED"] = false;
            // Duty and position follow the index-0-means-none rule. Unlike CM_TYPE, SelectedValue
            // is stored as the object itself, not parsed to int.
            if ((this.combobox_CM_DUTY.SelectedValue == null) || string.IsNullOrWhiteSpace(this.combobox_CM_DUTY.SelectedValue.ToString()) || (this.combobox_CM_DUTY.SelectedIndex < 1))
            {
                this.drParentChrist["CM_DUTY"] = DBNull.Value;
                this.drParentChrist["CM_DUTY_TXT"] = DBNull.Value;
            }
            else
            {
                this.drParentChrist["CM_DUTY_TXT"] = this.combobox_CM_DUTY.Text.Trim().Replace("'", "");
                this.drParentChrist["CM_DUTY"] = this.combobox_CM_DUTY.SelectedValue;
            }
            if ((this.combobox_CM_POSITION.SelectedValue == null) || string.IsNullOrWhiteSpace(this.combobox_CM_POSITION.SelectedValue.ToString()) || (this.combobox_CM_POSITION.SelectedIndex < 1))
            {
                this.drParentChrist["CM_POSITION"] = DBNull.Value;
                this.drParentChrist["CM_POSITION_TXT"] = DBNull.Value;
            }
            else
            {
                this.drParentChrist["CM_POSITION_TXT"] = this.combobox_CM_POSITION.Text.Trim().Replace("'", "");
                this.drParentChrist["CM_POSITION"] = this.combobox_CM_POSITION.SelectedValue;
            }
            // A blank date editor clears the duty date; otherwise the editor's DateTime is stored.
            if (string.IsNullOrWhiteSpace(this.dateEdit_DUTY_DATE.Text) || (this.dateEdit_DUTY_DATE.DateTime == null))
            {
                this.drParentChrist["CM_DUTY_DATE"] = DBNull.Value;
            }
            else
            {
                this.drParentChrist["CM_DUTY_DATE"] = this.dateEdit_DUTY_DATE.DateTime;
            }
            if (string.IsNullOrWhiteSpace(this.textBox_CM_DUTY_CHRIST.Text))
            {
                this.drParentChrist["CM_DUTY_CHRIST"] = DBNull.Value;
            }
            else
            {
                this.drParentChrist["CM_DUTY_CHRIST"] = this.textBox_CM_DUTY_CHRIST.Text.Trim();
            }
            if (string.IsNullOrWhiteSpace(this.textBox_CM_DUTY_CHURCH.Text))
            {
                this.drParentChrist["CM_DUTY_CHURCH"] = DBNull.Value;
            }
            else
            {
                this.drParentChrist["CM_DUTY_CHURCH"] = this.textBox_CM_DUTY_CHURCH.Text.Trim().Replace("'", "");
            }
            // The duty ID columns are cleared, so only the names typed into the two boxes above
            // are kept.
            this.drParentChrist["CM_DUTY_CHRIST_ID"] = DBNull.Value;
            this.drParentChrist["CM_DUTY_CHURCH_ID"] = DBNull.Value;
            // Grade follows the same rule as duty: index 0 or a blank value clears both columns,
            // otherwise the SelectedValue object and the trimmed, quote-free text are stored.
            if ((this.comboBox_CM_GRADE.SelectedValue == null) || string.IsNullOrWhiteSpace(this.comboBox_CM_GRADE.SelectedValue.ToString()) || (this.comboBox_CM_GRADE.SelectedIndex < 1))
            {
                this.drParentChrist["CM_GRADE"] = DBNull.Value;
                this.drParentChrist["CM_GRADE_TXT"] = DBNull.Value;
            }
            else
            {
                this.drParentChrist["CM_GRADE_TXT"] = this.comboBox_CM_GRADE.Text.Trim().Replace("'", "");
                this.drParentChrist["CM_GRADE"] = this.comboBox_CM_GRADE.SelectedValue;
            }
            if (string.IsNullOrWhiteSpace(this.dateEdit_CM_GRADE_DATE.Text) || (this.dateEdit_CM_GRADE_DATE.DateTime == null))
            {
                this.drParentChrist["CM_GRADE_DATE"] = DBNull.Value;
            }
            else
            {
                this.drParentChrist["CM_GRADE_DATE"] = this.dateEdit_CM_GRADE_DATE.DateTime;
            }
            if (string.IsNullOrWhiteSpace(this.textBox_CM_GRADE_CHRIST.Text))
            {
                this.drParentChrist["CM_GRADE_CHRIST"] = DBNull.Value;
            }
            else
            {
                this.drParentChrist["CM_GRADE_CHRIST"] = this.textBox_CM_GRADE_CHRIST.Text.Trim().Replace("'", "");
            }
            if (string.IsNullOrWhiteSpace(this.textBox_CM_GRADE_CHURCH.Text))
            {
                this.drParentChrist["CM_GRADE_CHURCH"] = DBNull.Value;
            }
            else
            {
                this.drParentChrist["CM_GRADE_CHURCH"] = this.textBox_CM_GRADE_CHURCH.Text.Trim().Replace("'", "");
            }
            this.drParentChrist["CM_GRADE_CHURCH_ID"] = DBNull.Value;
            this.drParentChrist["CM_GRADE_CHRIST_ID"] = DBNull.Value;
            // Holder name and holder code come from separate controls and are stored
            // independently. The code uses long.Parse, so values beyond int range are accepted.
            if (string.IsNullOrWhiteSpace(this.buttonEdit_CM_CHRIST_HOLD_NAME.Text))
            {
                this.drParentChrist["CM_CHRIST_HOLD_NAME"] = DBNull.Value;
            }
            else
            {
                this.drParentChrist["CM_CHRIST_HOLD_NAME"] = this.buttonEdit_CM_CHRIST_HOLD_NAME.Text.Trim();
            }
            if (string.IsNullOrWhiteSpace(this.textBox_CM_CHRIST_HOLD_SEQ.Text))
            {
                this.drParentChrist["CM_CHRIST_HOLD_CODE"] = DBNull.Value;
            }
            else
            {
                this.drParentChrist["CM_CHRIST_HOLD_CODE"] = long.Parse(this.textBox_CM_CHRIST_HOLD_SEQ.Text.ToString().Trim());
            }
            // Family relation follows the CM_TYPE rule, with the code parsed to int from
            // SelectedValue.
            if ((this.comboBox_CM_CHRIST_FAMILY_RELATION.SelectedValue == null) || string.IsNullOrWhiteSpace(this.comboBox_CM_CHRIST_FAMILY_RELATION.SelectedValue.ToString()) || (this.comboBox_CM_CHRIST_FAMILY_RELATION.SelectedIndex < 1))
            {
                this.drParentChrist["CM_CHRIST_FAMILY_RELATION"] = DBNull.Value;
                this.drParentChrist["CM_CHRIST_FAMILY_RELATION_TXT"] = DBNull.Value;
            }
            else
            {
                this.drParentChrist["CM_CHRIST_FAMILY_RELATION_TXT"] = this.comboBox_CM_CHRIST_FAMILY_RELATION.Text.Trim().Replace("'", "");
                this.drParentChrist["CM_CHRIST_FAMILY_RELATION"] = int.Parse(this.comboBox_CM_CHRIST_FAMILY_RELATION.SelectedValue.ToString().Trim());
            }
            // The remaining spare and extra columns are cleared on each save. CM_ADD_BINARY is
            // cleared again after the image step below.
            this.drParentChrist["CM_BANABA_NAME"] = DBNull.Value;
            this.drParentChrist["CM_BANABA_CM_ID"] = DBNull.Value;
            this.drParentChrist["CM_ADD_INT1"] = DBNull.Value;
            this.drParentChrist["CM_ADD_INT2"] = DBNull.Value;
            this.drParentChrist["CM_ADD_INT3"] = DBNull.Value;
            this.drParentChrist["CM_ADD_INT4"] = DBNull.Value;
            this.drParentChrist["CM_ADD_VAR2"] = DBNull.Value;
            this.drParentChrist["CM_ADD_VAR3"] = DBNull.Value;
            this.drParentChrist["CM_ADD_VAR4"] = DBNull.Value;
            this.drParentChrist["CM_ADD_VAR5"] = DBNull.Value;
            this.drParentChrist["CM_ADD_VAR6"] = DBNull.Value;
            this.drParentChrist["CM_ADD_VAR7"] = DBNull.Value;
            this.drParentChrist["CM_ADD_VAR8"] = DBNull.Value;
            this.drParentChrist["CM_ADD_TEXT1"] = DBNull.Value;
            this.drParentChrist["CM_ADD_BINARY"] = DBNull.Value;
            this.drParentChrist["CM_ADD_BIG1"] = DBNull.Value;
            this.drParentChrist["CM_ADD_BIG2"] = DBNull.Value;
            this.drParentChrist["CM_ADD_DAE1"] = DBNull.Value;
            this.drParentChrist["CM_ADD_DAE2"] = DBNull.Value;
            this.drParentChrist["CM_ADD_DAS1"] = DBNull.Value;
            this.drParentChrist["CM_ADD_DAS2"] = DBNull.Value;
            this.drParentChrist["CM_ADD_BOL1"] = DBNull.Value;
            this.drParentChrist["CM_ADD_BOL2"] = DBNull.Value;
            this.drParentChrist["CM_ADD_BOL3"] = DBNull.Value;
            try
            {
                // The check reads CM_CODE back from the row, so it sees the trimmed value written
                // above. A blank code skips the check, so any number of members may be saved
                // without a code.
                if ((this.drParentChrist["CM_CODE"] != null) && (this.drParentChrist["CM_CODE"] != DBNull.Value) && !string.IsNullOrWhiteSpace(this.drParentChrist["CM_CODE"].ToString()))
                {
                    bool flag = false;
                    // fChristMember_AddedCodeToCM_SEQ receives the code and this member's CM_SEQ.
                    // A true result is taken to mean another member already holds the code, as the
                    // message below states.
                    flag = App.dbCmdHelper.fChristMember_AddedCodeToCM_SEQ(this.drParentChrist["CM_CODE"].ToString(), this.drParentChrist["CM_SEQ"].ToString());
                    if (flag)
                    {
                        // CancelEdit undoes every column assigned above, not just CM_CODE. The
                        // text box keeps the user's input so it can be corrected.
                        this.drParentChrist.CancelEdit();
                        this.textBox_CM_CODE.Focus();
                        MessageBox.Show("다른 성도가 사용하고 있는 교번입니다. 다른 교번을 사용하여 주세요.", "", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                        return false;
                    }
                }
            }
            catch (Exception ex)
            {
                // If the check itself throws, the save is blocked instead of going ahead with an
                // unverified code.
                MessageBox.Show("교번 중복 검사에 실패하였습니다. 확인후 다시 시도하여 주세요\n\n" + ex.Message, "", MessageBoxButton.OK, MessageBoxImage.Hand);
                return false;
            }
            // The finally attached to this try runs on every exit from it: the return true inside
            // the using block, the return false in the catch, and the fall-through to the final
            // return.
            try
            {
                // The row is written first, and then mUser_Christ_Image_Update handles the photo
                // with the same row. An exception from either goes to the catch below.
                App.dbCmdHelper.fChristMemberUpdate(this.drParentChrist);
                this.mUser_Christ_Image_Update(this.drParentChrist);
                // Resetting CM_ADD_BINARY after the image call leaves the in-memory row without
                // whatever that call may have placed there.
                this.drParentChrist["CM_ADD_BINARY"] = DBNull.Value;
                try
                {
                    // The photo is read back by CM_SEQ through fChristMemberSelect_Image rather
                    // than taken from the form, so the editor shows what that call returns for
                    // this member.
                    long num = long.Parse(this.drParentChrist["CM_SEQ"].ToString());
                    byte[] buffer = App.dbCmdHelper.fChristMemberSelect_Image(num);
                    // A null or zero-length result counts as no photo and falls through to
                    // clearing the editor.
                    if ((buffer != null) && (buffer.Length >= 1))
                    {
                        using (MemoryStream stream = new MemoryStream(buffer))
                        {
                            stream.Position = 0L;
                            BitmapImage image = new BitmapImage();
                            image.BeginInit();
                            // OnLoad makes the bitmap read the whole stream during EndInit, so
                            // disposing the MemoryStream at the end of the using block leaves the
                            // image intact. Freeze then makes the bitmap immutable.
                            image.CacheOption = BitmapCacheOption.OnLoad;
                            image.StreamSource = stream;
                            image.EndInit();
                            image.Freeze();
                            this.imageEdit_CM_PHOTO_ID.Source = image;
                            // Returning here still runs the outer finally, so the row is ended and
                            // reloaded before true reaches the caller.
                            return true;
                        }
                    }
                    // Clear, ClearError and a null Source together reset the editor when the
                    // member has no stored photo.
                    this.imageEdit_CM_PHOTO_ID.Clear();
                    this.imageEdit_CM_PHOTO_ID.ClearError();
                    this.imageEdit_CM_PHOTO_ID.Source = null;
                }
                catch (Exception exception2)
                {
                    // A failure while loading the photo is reported but not rethrown, so the saved
                    // data still counts as a success and the method goes on to its final return
                    // true.
                    this.imageEdit_CM_PHOTO_ID.Clear();
                    this.imageEdit_CM_PHOTO_ID.ClearError();
                    this.imageEdit_CM_PHOTO_ID.Source = null;
                    MessageBox.Show("성도 이미지를 불러올수 없습니다.\n\n" + exception2.Message, "[ERROR]", MessageBoxButton.OK, MessageBoxImage.Hand);
                }
            }
            catch (Exception exception3)
            {
                // The update failed, so the form's values are discarded from the row. The method
                // then returns false after the finally runs.
                this.drParentChrist.CancelEdit();
                MessageBox.Show("성도정보를 수정할수 없습니다. 잠시후 다시 시도하여 주세요\n[" + exception3.Message + "]");
                return false;
            }
            finally
            {
                // EndEdit commits the proposed values when the update succeeded. After the
                // CancelEdit in the catch, no proposed values are left to commit.
                this.drParentChrist.EndEdit();
                try
                {
                    // The refresh calls fChristMemberSelect with ChristMemberFilter.ChristSEQ and
                    // this member's sequence, passing drParentChrist as an argument. CM_SEQ is
                    // parsed as int and widened to long. Any exception is swallowed, so a failed
                    // refresh cannot replace the result already chosen.
                    App.dbCmdHelper.fChristMemberSelect(null, ChristMemberFilter.ChristSEQ, null, false, false, 0, 0, new long?((long)int.Parse(this.drParentChrist["CM_SEQ"].ToString())), this.drParentChrist, null);
                }
                catch
                {
                }
            }
            // This return is reached after a successful update when the photo was missing or
            // failed to load.
            return true;
        }
    }
}
