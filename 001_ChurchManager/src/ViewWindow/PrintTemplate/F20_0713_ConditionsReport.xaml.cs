/*
 * Fills a Word template with a financial conditions report and lets the user print it or save it
 * as PDF. A caller supplies a DataTable of detail rows and a Hashtable of summary values, through
 * the constructor or through fUser_SetData. The caller then calls fUserInitControl, which checks
 * that both are present before running RichText_FileLoad. RichText_FileLoad loads the .docx into
 * richEditDoc, replaces bracketed placeholders with summary values, and writes each data row into
 * the document's first table, adding rows as needed. The print and save handlers each copy the
 * editor's RTF into a separate document server set to landscape A4 before output.
 */
using System;
using System.IO;
using System.Windows;
using System.Drawing.Printing;
using System.Windows.Controls;
using System.Data;
using System.Collections;
using System.Windows.Media;

using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.API.Native;
using DevExpress.Xpf.Printing;

using ChurchManager;
using Microsoft.Win32;

namespace ChurchManager.ViewWindow.PrintTemplate
{
    /// <summary>
    /// f20_0713_ConditionsReport.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class f20_0713_ConditionsReport : DevExpress.Xpf.Core.DXWindow
    {
        /// <summary>
        /// Detail rows for the table. Each row must have the in_ and out_ text, remarks and
        /// ex_Amount columns that RichText_FileLoad reads.
        /// </summary>
        System.Data.DataTable dataList;
        /// <summary>
        /// Summary values keyed by name. RichText_FileLoad needs month, week, b1, b2, f1, c1, c2
        /// and f2, plus sumIn and sumOut stored as decimal.
        /// </summary>
        Hashtable dataHash;


        /// <summary>
        /// Leaves both data fields null, so fUser_SetData must run before fUserInitControl, or the
        /// first null check stops with a message.
        /// </summary>
        public f20_0713_ConditionsReport()
        {
            InitializeComponent();
        }

        public f20_0713_ConditionsReport(System.Data.DataTable arg_List, Hashtable arg_Summary)
        {
            InitializeComponent();

            this.dataList = arg_List;
            this.dataHash = arg_Summary;
        }

        #region < 외부 폼등 각종 데이터 설정 >
        /// <summary>
        /// Swaps both data sources without reloading the document, so fUserInitControl must be
        /// called again for the change to show.
        /// </summary>
        internal void fUser_SetData(System.Data.DataTable arg_List, Hashtable arg_Summary)
        {
            this.dataList = arg_List;
            this.dataHash = arg_Summary;
        }
        #endregion

        /// <summary>
        /// Stops with a coded message when either data source is null, so the template is loaded
        /// only when both are present.
        /// </summary>
        internal void fUserInitControl()        //화면단 루틴 정리 0
        {

            if (this.dataList == null) 
            {
                MessageBox.Show("1001 출력 데이터가 부족합니다.!!", "", MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }

            if (this.dataHash == null)
            {
                MessageBox.Show("2001 출력 데이터가 부족합니다.!!", "", MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }

            this.RichText_FileLoad();
            return;
        }



        private void RichText_FileLoad()
        {
            // The template path is App.StrDocumentUrl joined directly to the file name, so that
            // path must already end in a separator.
            string _FileName = App.StrDocumentUrl + "f20_0713_ConditionsReport.docx";


            if (!File.Exists(_FileName))
            {
                MessageBox.Show("인쇄 템플릿이 없습니다. 올바른 파일이 있는지 확인하여 주세요.", "", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }

            this.richEditDoc.LoadDocument(_FileName);
            // Saves the freshly loaded template, before any placeholder is replaced, to a
            // temporary OpenXml file under the same folder.
            this.richEditDoc.SaveDocument(App.StrDocumentUrl + "\\f20_0713_Temp3", DevExpress.XtraRichEdit.DocumentFormat.OpenXml);

            // The Hashtable indexer returns null for a missing key, so any missing entry throws a
            // NullReferenceException at ToString. [A01] gets month and week joined with no
            // separator.
            this.ReplaceAllText("[A01]", this.dataHash["month"].ToString() + this.dataHash["week"].ToString());
            this.ReplaceAllText("[B01]", this.dataHash["b1"].ToString());
            this.ReplaceAllText("[B02]", this.dataHash["b2"].ToString());
            this.ReplaceAllText("[B03]", this.dataHash["f1"].ToString());
            this.ReplaceAllText("[C01]", this.dataHash["c1"].ToString());
            this.ReplaceAllText("[C02]", this.dataHash["c2"].ToString());
            this.ReplaceAllText("[C03]", this.dataHash["f2"].ToString());


            Document worDoc = this.richEditDoc.Document;
            int rowCnt = 0;

            // A template with no table gets only the placeholder replacements; no rows and no
            // totals are written.
            if (worDoc.Tables.Count > 0)
            {
                // Data rows start at zero-based table row 8, below the template's header rows. The
                // last table row holds the totals.
                rowCnt = 8;
                worDoc.BeginUpdate();

                Table docTable = worDoc.Tables[0];
                

                // Rows come from DefaultView, so the view's current sort decides their order in
                // the table.
                foreach (DataRowView drView in this.dataList.DefaultView)
                {
                    // A row is inserted when the cursor reaches the second-to-last table row and
                    // the current item is not the final one, so the final item reuses that row and
                    // the totals stay last. Example: with a 12-row template and 5 items, rows 8
                    // and 9 are written directly. Rows 10 and 11 are each inserted before being
                    // written. The fifth item fills row 12, and the totals go to row 13.
                    if (rowCnt >= (docTable.Rows.Count - 2) && ((this.dataList.Rows.Count - 1) + 8) != rowCnt)
                    {
                        docTable.Rows.InsertAfter(rowCnt - 1);
                    }
                    
                    // Columns 0 to 3 take the incoming texts and remarks, and columns 5 to 8 take
                    // the outgoing ones; columns 4 and 9 are filled with amounts below. Each
                    // insert goes at the start of its cell.
                    worDoc.InsertSingleLineText(docTable[rowCnt, 0].Range.Start, drView["in_c1_text"].ToString());
                    worDoc.InsertSingleLineText(docTable[rowCnt, 1].Range.Start, drView["in_c2_text"].ToString());
                    worDoc.InsertSingleLineText(docTable[rowCnt, 2].Range.Start, drView["in_c3_text"].ToString());
                    worDoc.InsertSingleLineText(docTable[rowCnt, 3].Range.Start, drView["in_remarks"].ToString());
                    worDoc.InsertSingleLineText(docTable[rowCnt, 5].Range.Start, drView["out_c1_text"].ToString());
                    worDoc.InsertSingleLineText(docTable[rowCnt, 6].Range.Start, drView["out_c2_text"].ToString());
                    worDoc.InsertSingleLineText(docTable[rowCnt, 7].Range.Start, drView["out_c3_text"].ToString());
                    worDoc.InsertSingleLineText(docTable[rowCnt, 8].Range.Start, drView["out_remarks"].ToString());


                    decimal dcIn_Ex_Amt = new decimal(0);
                    decimal dcOut_Ex_Amt = new decimal(0);

                    // A blank amount stays 0. A non-blank amount goes through decimal.Parse with
                    // the current culture, so non-numeric text throws a FormatException.
                    if (!string.IsNullOrWhiteSpace(drView["in_ex_Amount"].ToString()))
                    {
                        dcIn_Ex_Amt = decimal.Parse(drView["in_ex_Amount"].ToString());
                    }
                    if (!string.IsNullOrWhiteSpace(drView["out_ex_Amount"].ToString()))
                    {
                        dcOut_Ex_Amt = decimal.Parse(drView["out_ex_Amount"].ToString());
                    }


                    // An amount cell is filled only when its source is non-blank, so a missing
                    // amount leaves the cell empty instead of showing zero.
                    if (!string.IsNullOrWhiteSpace(drView["in_ex_Amount"].ToString()))
                    {
                        worDoc.InsertSingleLineText(docTable[rowCnt, 4].Range.Start, CommUtility.Get_CurrencyPoint_Decimal_ToString(dcIn_Ex_Amt));
                    }
                    if (!string.IsNullOrWhiteSpace(drView["out_ex_Amount"].ToString()))
                    {
                        worDoc.InsertSingleLineText(docTable[rowCnt, 9].Range.Start, CommUtility.Get_CurrencyPoint_Decimal_ToString(dcOut_Ex_Amt));
                    }
                    
                    
                    rowCnt++;
                }

                // The totals row is found after any inserted rows. It receives the income total in
                // column 1 and the expense total in column 3.
                int intLastCnt = docTable.Rows.Count - 1;
                // The casts unbox the stored values, so any type other than decimal throws an
                // InvalidCastException.
                worDoc.InsertSingleLineText(docTable[intLastCnt, 1].Range.Start, CommUtility.Get_CurrencyPoint_Decimal_ToString((decimal)this.dataHash["sumIn"]));
                worDoc.InsertSingleLineText(docTable[intLastCnt, 3].Range.Start, CommUtility.Get_CurrencyPoint_Decimal_ToString((decimal)this.dataHash["sumOut"]));

                worDoc.EndUpdate();
            }

        }


        /// <summary>
        /// Replaces every match of strFind in the whole document with strReplace. An empty or null
        /// search string does nothing.
        /// </summary>
        private void ReplaceAllText(string strFind, string strReplace)
        {
            if (!String.IsNullOrEmpty(strFind))
            {

                DocumentRange[] ranges;
                ranges = this.richEditDoc.Document.FindAll(strFind, SearchOptions.None, this.richEditDoc.Document.Range);

                for (int i = 0; i < ranges.Length; i++)
                {
                    // A replacement that is literally the text "null" is written as empty, which
                    // leaves the placeholder blank.
                    if (strReplace == "null") { strReplace = string.Empty; }
                    this.richEditDoc.Document.Replace(ranges[i], strReplace);

                    CharacterProperties cpLinkText = this.richEditDoc.Document.BeginUpdateCharacters(ranges[i]);

                    this.richEditDoc.Document.EndUpdateCharacters(cpLinkText);

                }
            }

        }


        /// <summary>
        /// Gives every match of strFind a coloured background without changing its text. Empty or
        /// null input does nothing.
        /// </summary>
        private void FindAll(string strFind)
        {
            if (!String.IsNullOrEmpty(strFind))
            {

                DocumentRange[] ranges;
                ranges = this.richEditDoc.Document.FindAll(strFind, SearchOptions.None, this.richEditDoc.Document.Range);

                for (int i = 0; i < ranges.Length; i++)
                {
                    CharacterProperties cpLinkText = this.richEditDoc.Document.BeginUpdateCharacters(ranges[i]);
                    cpLinkText.BackColor = System.Drawing.Color.FromArgb(180, 201, 233);

                    this.richEditDoc.Document.EndUpdateCharacters(cpLinkText);

                }
            }
        }


        #region < 각종 컨트롤 이벤트 정리 >

        /// <summary>
        /// Prints from a copy of the editor content, so the page setup changes never touch
        /// richEditDoc. The window closes after printing.
        /// </summary>
        private void button_Print(object sender, RoutedEventArgs e)
        {

            // Create the document server.
            PrintDialog printDialog = new PrintDialog();
            RichEditDocumentServer server = new RichEditDocumentServer();
            server.RtfText = this.richEditDoc.RtfText;
            // Only the first section gets landscape A4; any other sections keep the template's
            // page settings.
            server.Document.Sections[0].Page.Landscape = true;
            server.Document.Sections[0].Page.PaperKind = PaperKind.A4;


            LegacyPrintableComponentLink link = new LegacyPrintableComponentLink(server);
            link.CreateDocument();
            link.Print();
            this.Close();

        }

        private void button_Close(object sender, RoutedEventArgs e)
        {
            this.Close();
        }


        #endregion

        /// <summary>
        /// Exports the report to a PDF path chosen in a save dialog, using the same landscape A4
        /// setup as printing. Unlike printing, this leaves the window open.
        /// </summary>
        private void button_Save(object sender, RoutedEventArgs e)
        {


            string _FileName = "재정상황보고서_" + this.dataHash["month"].ToString() + this.dataHash["week"].ToString();

            DateTime _dtDate = DateTime.Now;


            SaveFileDialog oDialog = new SaveFileDialog();
            // The suggested name joins a fixed title, month and week, and today's date in the
            // current culture's short date format.
            oDialog.FileName = _FileName + "_" + _dtDate.ToShortDateString();
            oDialog.DefaultExt = ".pdf";
            Nullable<bool> result = oDialog.ShowDialog();
            // ShowDialog returns a nullable bool, so both a cancel (false) and null end the save.
            if (result != true)
            {
                return;
            }

            if (String.IsNullOrWhiteSpace(oDialog.FileName))
            {
                return;
            }

            // Create the document server.
            PrintDialog printDialog = new PrintDialog();
            RichEditDocumentServer server = new RichEditDocumentServer();
            server.RtfText = this.richEditDoc.RtfText;
            server.Document.Sections[0].Page.Landscape = true;
            server.Document.Sections[0].Page.PaperKind = PaperKind.A4;

            LegacyPrintableComponentLink link = new LegacyPrintableComponentLink(server);
            link.CreateDocument();
            link.ExportToPdf(oDialog.FileName);

            return;
        }




    }
}
