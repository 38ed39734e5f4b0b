/*
 * Loads one member into a detached row, shows its fields as text and prints the bordered area on
 * request. The row comes from a fresh dataset's CHRIST_MEMBER table and is never added to it;
 * fChristMemberSelect fills it by the member key.
 */
using System;
using System.Data;
using System.Windows;
using System.Windows.Controls;

namespace ChurchManager.ViewWindow.PrintTemplate
{
    /// <summary>A member's information sheet, read by the member key; Print sends it to a printer.</summary>
    public partial class PopChristianPrint : Window
    {
        public PopChristianPrint(long arg_CmSeq)
        {
            InitializeComponent();

            DataRow drChrist = new DsBRANOVAN().Tables["CHRIST_MEMBER"].NewRow();
            App.dbCmdHelper.fChristMemberSelect(null, ChristMemberFilter.ChristSEQ, null, false, false, 0, 0, arg_CmSeq, drChrist, null);

            textBlock_CM_CODE.Text = mText(drChrist, "CM_CODE");
            textBlock_CM_NAME.Text = mText(drChrist, "CM_NAME");
            textBlock_CM_GENDER.Text = mText(drChrist, "CM_GENDER");
            textBlock_CM_BIRTHDAY.Text = mText(drChrist, "CM_BIRTHDAY");
            textBlock_CM_DUTY_TXT.Text = mText(drChrist, "CM_DUTY_TXT");
            textBlock_CM_TEL_NO.Text = mText(drChrist, "CM_TEL_NO");
            textBlock_CM_ADDRESS.Text = mText(drChrist, "CM_ADDRESS");
            textBlock_CM_STREET.Text = mText(drChrist, "CM_STREET");
            textBlock_CM_REGISTER_DATETIME.Text = mText(drChrist, "CM_REGISTER_DATETIME");
            textBlock_CM_MEMO.Text = mText(drChrist, "CM_MEMO");
            string hp = mText(drChrist, "CM_HP_NO_F") + "-" + mText(drChrist, "CM_HP_NO_M") + "-" + mText(drChrist, "CM_HP_NO_L");
            // All three parts empty would give "--". Removing the hyphens exposes that case, so
            // the phone shows blank instead.
            textBlock_EXT_HP_NO.Text = hp.Replace("-", "").Trim().Length == 0 ? "" : hp;
        }

        /// <summary>
        /// Null and DBNull become an empty string, dates are cut to yyyy-MM-dd, and every other
        /// value uses its ToString.
        /// </summary>
        private static string mText(DataRow argRow, string argColumn)
        {
            object value = argRow[argColumn];
            if (value == null || value == DBNull.Value) return "";
            return value is DateTime ? ((DateTime)value).ToString("yyyy-MM-dd") : value.ToString();
        }

        private void button_Print_Click(object sender, RoutedEventArgs e)
        {
            PrintDialog printDialog = new PrintDialog();
            if (printDialog.ShowDialog() == true)
            {
                // Only border_PrintArea is printed, so the buttons outside it stay off the page.
                printDialog.PrintVisual(border_PrintArea, "성도정보");
            }
        }

        private void button_Close_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
