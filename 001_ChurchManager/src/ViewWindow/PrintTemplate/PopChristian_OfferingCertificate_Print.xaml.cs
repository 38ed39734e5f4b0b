/*
 * Builds a yearly offering certificate for one church member. On construction it sets the form's
 * dates, loads the donor and church fields from the database, and sums that year's offerings for
 * the member and, separately, for the other members of the member's family. It then loads a Word
 * template into the rich edit control and replaces bracketed placeholders with values read back
 * from the form controls, so field edits reach the document on each reload. get_Donate_UseInfo
 * must run before get_Donate_Amount, because it fills the family table the sums walk. The two
 * buttons rerun the reload, one recomputing the amounts first.
 */
using System;
using System.IO;
using System.Data;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using DevExpress.Xpf.Core;
using DevExpress.XtraRichEdit;
using System.Collections;
using ChurchManager.Library;

namespace ChurchManager.ViewWindow.PrintTemplate
{
    public partial class PopChristian_OfferingCertificate_Print : DXWindow
    {
        /// <summary>
        /// gl_FamilySeq starts equal to gl_CmSeq and is replaced only when the member row carries a
        /// family master, so a member without one is treated as heading their own family.
        /// </summary>
        private long gl_CmSeq;
        private long gl_FamilySeq;

        /// <summary>
        /// gl_drChrist is a detached row of this dataset's CHRIST_MEMBER table; it receives the
        /// member's own record and is never added to the table.
        /// </summary>
        private DsBRANOVAN dsBranovanAdd;
        private DataRow gl_drChrist;
        private DataTable gl_dtFamily;

        /// <summary>
        /// Sums from the last get_Donate_Amount call; both are reset to zero at its start, so a
        /// skipped family query leaves amount_Family at zero.
        /// </summary>
        private decimal amount_Christ = 0.00M;
        private decimal amount_Family = 0.00M;

        public PopChristian_OfferingCertificate_Print(long arg_CmSeq)
        {
            InitializeComponent();

            gl_CmSeq = arg_CmSeq;
            // Fallback family key, kept if the member row has no family master.
            gl_FamilySeq = gl_CmSeq;

            dsBranovanAdd = new DsBRANOVAN();
            gl_drChrist = dsBranovanAdd.Tables["CHRIST_MEMBER"].NewRow();
            // This is the same table instance inside dsBranovanAdd, so the DetailFilter query on that
            // dataset fills the rows that get_Donate_Amount later walks.
            gl_dtFamily = dsBranovanAdd.Tables["CHRIST_MEMBER"];

            m_Initialize();
        }

        /// <summary>
        /// The year must be set before get_Donate_Amount reads it from dateEdit_Donated_Year, and
        /// RichText_FileLoad runs last because it reads only what the earlier steps wrote into the
        /// controls.
        /// </summary>
        private void m_Initialize()
        {
            m_Init_ControlData_Clear();

            get_Donate_UseInfo();
            get_Donate_Amount();

            RichText_FileLoad();
        }

        private void m_Init_ControlData_Clear()
        {
            DateTime WriteYear = DateTime.Now;

            // Before March the certificate covers the previous year: new DateTime(Year, 1,
            // 1).AddDays(-1) is December 31 of last year. For example, in February of year Y all
            // three date edits get December 31 of Y-1 and Y-1 is summed; from March 1 on, today
            // and year Y are used.
            if (WriteYear.Month < 3)
            {
                WriteYear = new DateTime(WriteYear.Year, 1, 1).AddDays(-1);
            }

            dateEdit_Donated_Year.DateTime = WriteYear;
            dateEdit_Donated_Date.DateTime = WriteYear;
            dateEdit_Chruch_Date.DateTime = WriteYear;

            textBox_Donated_AmountChrist.Text = "";
            textBox_Donated_AmountFamily.Text = "";
            textBox_Donated_AmountTotal.Text = "";

            // Checked by default, so the printed total includes the family amount unless the user
            // unticks it.
            checkBox_Sum_family.IsChecked = true;

            textBox_Donated_Name.Text = "";
            textBox_Donated_Number.Text = "";
            textBox_Donated_Address.Text = "";

            textBox_Church_Name.Text = "";
            textBox_Church_Number.Text = "";
            textBox_Church_Address.Text = "";
        }

        private void get_Donate_UseInfo() // 교인정보조회 (주소, 키워드)
        {
            #region 교인정보 GET

            // A fresh row and a cleared family table on each call keep values from an earlier load
            // from lingering.
            gl_drChrist = dsBranovanAdd.Tables["CHRIST_MEMBER"].NewRow();
            gl_dtFamily.Clear();

            App.dbCmdHelper.fChristMemberSelect(null, ChristMemberFilter.ChristSEQ, null, false, false, 0, 0, gl_CmSeq, gl_drChrist, null);

            // Each column is used only when it is not null, not DBNull and not blank; otherwise
            // the box is set to empty.
            if (gl_drChrist["CM_NAME"] != null && gl_drChrist["CM_NAME"] != DBNull.Value && !string.IsNullOrWhiteSpace(gl_drChrist["CM_NAME"].ToString()))
            {
                textBox_Donated_Name.Text = gl_drChrist["CM_NAME"].ToString();
            }
            else
            {
                textBox_Donated_Name.Text = "";
            }
            if (gl_drChrist["CM_ADDRESS"] != null && gl_drChrist["CM_ADDRESS"] != DBNull.Value && !string.IsNullOrWhiteSpace(gl_drChrist["CM_ADDRESS"].ToString()))
            {
                textBox_Donated_Address.Text = gl_drChrist["CM_ADDRESS"].ToString();
            }
            else
            {
                textBox_Donated_Address.Text = "";
            }
            // If CM_ADDRESS is blank, CM_ADDRESS_BUNJI is used instead. CM_STREET is then appended
            // with no separator to whichever base was used, even when both are blank.
            if (string.IsNullOrWhiteSpace(textBox_Donated_Address.Text) && gl_drChrist["CM_ADDRESS_BUNJI"] != null && gl_drChrist["CM_ADDRESS_BUNJI"] != DBNull.Value && !string.IsNullOrWhiteSpace(gl_drChrist["CM_ADDRESS_BUNJI"].ToString()))
            {
                textBox_Donated_Address.Text = gl_drChrist["CM_ADDRESS_BUNJI"].ToString();
            }
            if (gl_drChrist["CM_STREET"] != null && gl_drChrist["CM_STREET"] != DBNull.Value && !string.IsNullOrWhiteSpace(gl_drChrist["CM_STREET"].ToString()))
            {
                textBox_Donated_Address.Text += gl_drChrist["CM_STREET"].ToString();
            }
            if (gl_drChrist["CM_FAMILY_MASTER_CM_SEQ"] != null && gl_drChrist["CM_FAMILY_MASTER_CM_SEQ"] != DBNull.Value && !string.IsNullOrWhiteSpace(gl_drChrist["CM_FAMILY_MASTER_CM_SEQ"].ToString()))
            {
                // long.Parse throws on non-numeric text, and nothing on the constructor path
                // catches it.
                gl_FamilySeq = long.Parse(gl_drChrist["CM_FAMILY_MASTER_CM_SEQ"].ToString());
            }

            // Loads every member whose family key is gl_FamilySeq into dsBranovanAdd;
            // get_Donate_Amount removes the member's own sequence from that list.
            ChristListSearchKey xChristListSearchKey = new ChristListSearchKey();
            xChristListSearchKey.Data_Clear_ALL();
            xChristListSearchKey.ar_CM_FAMILY.Add(gl_FamilySeq);

            App.dbCmdHelper.fChristMemberSelect(dsBranovanAdd, ChristMemberFilter.DetailFilter, null, false, false, 0, 0, null, null, xChristListSearchKey);

            #endregion

            // The church record goes into a separate table. Rows[0] below is the row just added,
            // so it exists.
            DataTable tbCustomer = new DsBRANOVAN().Tables["CUSTOMER_MEMBER"];
            tbCustomer.Clear();

            DataRow dr = tbCustomer.NewRow();
            App.dbCmdHelper.mCustomer_Master_Select(dr); // 기본 정보 조회
            tbCustomer.Rows.Add(dr);

            #region 교회 정보 GET
            if (tbCustomer.Rows[0]["C_NAME"] != null && tbCustomer.Rows[0]["C_NAME"] != DBNull.Value && !string.IsNullOrWhiteSpace(tbCustomer.Rows[0]["C_NAME"].ToString()))
            {
                textBox_Church_Name.Text = tbCustomer.Rows[0]["C_NAME"].ToString();
            }
            else
            {
                textBox_Church_Name.Text = "";
            }
            if (tbCustomer.Rows[0]["C_ADDRESS"] != null && tbCustomer.Rows[0]["C_ADDRESS"] != DBNull.Value && !string.IsNullOrWhiteSpace(tbCustomer.Rows[0]["C_ADDRESS"].ToString()))
            {
                textBox_Church_Address.Text = tbCustomer.Rows[0]["C_ADDRESS"].ToString();
            }
            else
            {
                textBox_Church_Address.Text = "";
            }
            #endregion
        }

        /// <summary>
        /// Makes two yearly sums: one for the member alone, and one for every other family row in a
        /// single call. Leaving gl_CmSeq out of the second call keeps the member's offerings from
        /// being counted twice in the total.
        /// </summary>
        private void get_Donate_Amount() // 헌금정보 GET
        {
            amount_Christ = 0.00M;
            amount_Family = 0.00M;

            ChristListSearchKey xChristListSearchKey = new ChristListSearchKey();
            xChristListSearchKey.Data_Clear_ALL();

            // 개인
            {
                xChristListSearchKey.Data_Clear_ALL();
                xChristListSearchKey.ar_CM_SEQ.Add(gl_CmSeq);
                ArrayList ar_Christ = App.dbCmdHelper.mFinance_Import_Christ_AmountSum(xChristListSearchKey, dateEdit_Donated_Year.DateTime.Year, null, null);   // 당해 헌금기록 검색
                // Element 1 of the returned list is cast to decimal. A shorter list or a
                // non-decimal there throws.
                amount_Christ = (decimal)ar_Christ[1]; // 헌금액
            }
            // 가족
            {
                xChristListSearchKey = new ChristListSearchKey();
                xChristListSearchKey.Data_Clear_ALL();
                foreach (DataRowView dr in gl_dtFamily.DefaultView)
                {
                    // The exclusion test compares as strings, but the next line unboxes to long,
                    // so a CM_SEQ of another runtime type throws there.
                    if (dr["CM_SEQ"] != null && dr["CM_SEQ"] != DBNull.Value && !string.IsNullOrWhiteSpace(dr["CM_SEQ"].ToString()) && !gl_CmSeq.ToString().Equals(dr["CM_SEQ"].ToString()))
                    {
                        xChristListSearchKey.ar_CM_SEQ.Add(((long)dr["CM_SEQ"]));
                    }
                }

                // With no other family rows the query is skipped. For example, a member's 120,000
                // plus relatives' 30,000 and 50,000 give a family amount of 80,000 and a total of
                // 200,000.
                if (xChristListSearchKey.ar_CM_SEQ.Count > 0)
                {
                    ArrayList ar_Family = App.dbCmdHelper.mFinance_Import_Christ_AmountSum(xChristListSearchKey, dateEdit_Donated_Year.DateTime.Year, null, null);   // 당해 헌금기록 검색
                    amount_Family = (decimal)ar_Family[1]; // 헌금액
                }
            }
            {
                // The template later receives these formatted strings, not the decimals.
                decimal amountTotal = amount_Christ + amount_Family;
                textBox_Donated_AmountChrist.Text = CommUtility.Get_CurrencyPoint_Decimal_ToString(amount_Christ);
                textBox_Donated_AmountFamily.Text = CommUtility.Get_CurrencyPoint_Decimal_ToString(amount_Family);
                textBox_Donated_AmountTotal.Text = CommUtility.Get_CurrencyPoint_Decimal_ToString(amountTotal);
            }
        }

        /// <summary>
        /// The template is reloaded from disk on every call, so its placeholders are present again
        /// and a reload can fill them with new values. If the file is missing, the method warns,
        /// closes the window and returns without touching the document.
        /// </summary>
        private void RichText_FileLoad()
        {
            string strFilePath = App.StrDocumentUrl + "a12_45(2)_20140314.docx";
            if (!File.Exists(strFilePath))
            {
                MessageBox.Show("인쇄 템플릿이 없습니다. 관리자에 문의하여 주세요.", "", MessageBoxButton.OK, MessageBoxImage.Warning);
                this.Close();
                return;
            }

            richEditDoc.LoadDocument(strFilePath);
            // Writes an OpenXml copy of the freshly loaded template, before any placeholder is
            // replaced.
            richEditDoc.SaveDocument(App.StrDocumentUrl + "ChristInfo_Temp2", DocumentFormat.OpenXml);


            // 단체 정보
            ReplaceAllText("[o_1]", textBox_Church_Name.Text); // 상호                       
            ReplaceAllText("[o_2]", textBox_Church_Number.Text); // 목사사업자번호               
            ReplaceAllText("[o_3]", textBox_Church_Address.Text); // 교회 주소            

            // 기부자/헌금자 정보
            ReplaceAllText("[g_1]", textBox_Donated_Name.Text); // 성명(상호)            
            ReplaceAllText("[g_2]", textBox_Donated_Number.Text); // 주민등록번호(사업자등록번호)         
            ReplaceAllText("[g_3]", textBox_Donated_Address.Text); // 주소        

            // 기부금 정보
            if (checkBox_Sum_family.IsChecked == true)
            {
                // The checkbox chooses which box fills the total: the family-inclusive total or
                // the member's own amount.
                ReplaceAllText("[p_18]", textBox_Donated_AmountTotal.Text); // 기부금 합계액                 
            }
            else
            {
                ReplaceAllText("[p_18]", textBox_Donated_AmountChrist.Text); // 기부금 합계액
            }

            DateTime WriteYear = dateEdit_Donated_Year.DateTime;
            // yearTo is the last day of the chosen year: January 1, plus one year, minus one day,
            // printed as yyyy.MM.dd.
            DateTime yearTo = new DateTime(WriteYear.Year, 1, 1).AddYears(1).AddDays(-1);

            ReplaceAllText("[p_11]", "종교단체"); // 기부금액 - 구분            
            ReplaceAllText("[p_12]", "41"); // 기부금액 - 코드            
            ReplaceAllText("[p_13]", "헌금"); // 기부금액 - 과목           
            ReplaceAllText("[p_14]", yearTo.ToString("yyyy.MM.dd")); // 기부금액(최종)

            // These placeholders are replaced with empty text so their bracket markers do not
            // print.
            ReplaceAllText("[p_15]", ""); // 기부금명세 - 건수               
            ReplaceAllText("[p_16]", ""); // 기부금명세 - 금액               
            ReplaceAllText("[p_17]", ""); // 기부금명세 - 공제대상금액                  

            // 작성일자
            ReplaceAllText("[ss_y]", dateEdit_Donated_Date.DateTime.Year.ToString()); // 년
            ReplaceAllText("[ss_m]", dateEdit_Donated_Date.DateTime.Month.ToString()); // 월
            ReplaceAllText("[ss_d]", dateEdit_Donated_Date.DateTime.Day.ToString()); // 일

            // 작성자
            ReplaceAllText("[ss_1]", textBox_Donated_Name.Text); // 성명                      

            // 교회 확인
            ReplaceAllText("[sc_y]", dateEdit_Chruch_Date.DateTime.Year.ToString()); // 년
            ReplaceAllText("[sc_m]", dateEdit_Chruch_Date.DateTime.Month.ToString()); // 월
            ReplaceAllText("[sc_d]", dateEdit_Chruch_Date.DateTime.Day.ToString()); // 일

            ReplaceAllText("[sc_1]", textBox_Church_Name.Text); // 성명
        }

        // 문서 안의 지정된 텍스트를 모두 치환
        void ReplaceAllText(string strFind, string strReplace)
        {
            // Replaces every match in the whole document found with SearchOptions.None; an empty
            // search string does nothing. A replacement given as the literal text "null" is turned
            // into empty text.
            if (!string.IsNullOrEmpty(strFind))
            {
                DevExpress.XtraRichEdit.API.Native.DocumentRange[] rangesToReplace = richEditDoc.Document.FindAll(strFind, DevExpress.XtraRichEdit.API.Native.SearchOptions.None, richEditDoc.Document.Range);
                for (int i = 0; i < rangesToReplace.Length; i++)
                {
                    if (strReplace == "null")
                        strReplace = string.Empty;

                    richEditDoc.Document.Replace(rangesToReplace[i], strReplace);
                    DevExpress.XtraRichEdit.API.Native.CharacterProperties charProp = richEditDoc.Document.BeginUpdateCharacters(rangesToReplace[i]);
                    richEditDoc.Document.EndUpdateCharacters(charProp);
                }
            }
        }

        // 지정된 텍스트 배경 색상 변경
        void FindAll(string strFind)
        {
            // Sets a fixed background colour on every match without changing its text.
            if (!string.IsNullOrEmpty(strFind))
            {
                DevExpress.XtraRichEdit.API.Native.DocumentRange[] rangesToReplace = richEditDoc.Document.FindAll(strFind, DevExpress.XtraRichEdit.API.Native.SearchOptions.None, richEditDoc.Document.Range);
                for (int i = 0; i < rangesToReplace.Length; i++)
                {
                    DevExpress.XtraRichEdit.API.Native.CharacterProperties charProp = richEditDoc.Document.BeginUpdateCharacters(rangesToReplace[i]);
                    charProp.BackColor = System.Drawing.Color.FromArgb(180, 201, 233);
                    richEditDoc.Document.EndUpdateCharacters(charProp);
                }
            }
        }

        private void button_ReViewDocument(object sender, RoutedEventArgs e)
        {
            // After the window is disabled, the empty Invoke at ApplicationIdle blocks until the
            // dispatcher has worked through higher-priority pending work, so the disabled state
            // shows before the reload starts.
            this.IsEnabled = false;
            Dispatcher.Invoke(new ThreadStart(delegate() { }), DispatcherPriority.ApplicationIdle, new object[] { });
            try
            {
                // Only refills the template from the current control values; amounts are not
                // recomputed. The window is re-enabled on both the success and the error path.
                RichText_FileLoad();
            }
            catch (Exception ex)
            {
                MessageBox.Show("에러가 발생하였습니다.\n" + ex.Message.ToString(), "", MessageBoxButton.OK, MessageBoxImage.Error);
                this.IsEnabled = true;
                return;
            }
            this.IsEnabled = true;
        }

        private void button_Christinfo_Search_Click(object sender, RoutedEventArgs e)
        {
            this.IsEnabled = false;
            // Same idle wait as the preview button.
            Dispatcher.Invoke(new ThreadStart(delegate() { }), DispatcherPriority.ApplicationIdle, new object[] { });
            try
            {
                // Recomputes the sums for the year now in dateEdit_Donated_Year, using the family
                // rows loaded at construction; the family is not queried again.
                get_Donate_Amount();
            }
            catch (Exception ex)
            {
                MessageBox.Show("에러가 발생하였습니다.\n" + ex.Message.ToString(), "", MessageBoxButton.OK, MessageBoxImage.Error);
                this.IsEnabled = true;
                return;
            }
            try
            {
                // Runs only if summing succeeded, so a failed sum leaves the previous document in
                // place.
                RichText_FileLoad();
            }
            catch (Exception ex)
            {
                MessageBox.Show("에러가 발생하였습니다.\n" + ex.Message.ToString(), "", MessageBoxButton.OK, MessageBoxImage.Error);
                this.IsEnabled = true;
                return;
            }
            this.IsEnabled = true;
        }
    }
}
