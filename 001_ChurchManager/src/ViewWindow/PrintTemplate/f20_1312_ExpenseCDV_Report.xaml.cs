/*
 * Builds a printable report by loading one of two .docx templates and replacing bracketed
 * placeholders with the title, date and total. It then writes one table row for each record of a
 * DataTable. Data arrive through the constructor or fUser_SetData, and fUserInitControl must be
 * called afterwards to load and fill the editor. For output, the filled editor content is copied
 * as RTF into a separate document server, set to landscape A4, and either printed or exported to
 * PDF.
 */
using System.Windows;
using System.Windows.Controls;
using System;
using System.Linq;

using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Resources;
using System.Windows.Documents;
using System.Windows.Media;

using System.Data;
using ChurchManager;
using ChurchManager.ViewWindow;

using DevExpress.Xpf.Printing;
using DevExpress.XtraPrinting;
using DevExpress.Xpf.Docking;
using DevExpress.Xpf.LayoutControl;
using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.API.Native;

using DevExpress.XtraPrintingLinks;

namespace ChurchManager.ViewWindow.PrintTemplate
{
    /// <summary>
    /// f20_1312_ExpenseCDV_Report.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class f20_1312_ExpenseCDV_Report : DevExpress.Xpf.Core.DXWindow
    {
        /// <summary>
        /// Rows to list in the report; each row is read for the columns c1, c2, c3, remarks and
        /// total_amount.
        /// </summary>
        private DataTable dataList;
        private string st_Title;
        private string st_tot_Amount;
        private string st_WrieDay;
        /// <summary>
        /// Chooses the template: true selects the f20_1312 file and false selects the f20_1311
        /// file.
        /// </summary>
        private bool is_Expense = false;


        public f20_1312_ExpenseCDV_Report()
        {
            this.InitializeComponent();

            // Insert code required on object creation below this point.
        }

        public f20_1312_ExpenseCDV_Report(string arg_Title, string arg_WrieDay, string arg_tot_Amount, DataTable arg_List, bool arg_IsExpense)
        {
            this.InitializeComponent();

            // Insert code required on object creation below this point.
            st_Title = arg_Title;
            st_tot_Amount = arg_tot_Amount;
            st_WrieDay = arg_WrieDay;
            dataList = arg_List;

            is_Expense = arg_IsExpense;
        }

        /// <summary>
        /// Makes the same assignments as the parameterised constructor, for an instance that
        /// already exists, and runs InitializeComponent again.
        /// </summary>
        internal void fUser_SetData(string arg_Title, string arg_WrieDay, string arg_tot_Amount, DataTable arg_List, bool arg_IsExpense)
        {
            this.InitializeComponent();

            // Insert code required on object creation below this point.
            st_Title = arg_Title;
            st_tot_Amount = arg_tot_Amount;
            st_WrieDay = arg_WrieDay;
            dataList = arg_List;

            is_Expense = arg_IsExpense;
        }


        /// <summary>
        /// Call this after the data are set. With no DataTable it only shows a message, and the
        /// editor keeps whatever it already held.
        /// </summary>
        internal void fUserInitControl()
        {
            if (dataList == null)
            {
                System.Windows.MessageBox.Show("1001 출력 데이터가 부족합니다.!!", "", MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }

            RichText_FileLoad();

        }

        void RichText_FileLoad()
        {
            string InitFilePath;

            if (is_Expense)
            {
                InitFilePath = App.StrDocumentUrl + "f20_1312_Expose_CDV_Report.docx";
            }
            else
            {
                InitFilePath = App.StrDocumentUrl + "f20_1311_Import_CDV_Report.docx";
            }


            // A missing template stops here before anything is loaded, so the editor is left
            // unchanged.
            if (!System.IO.File.Exists(InitFilePath))
            {
                System.Windows.MessageBox.Show("인쇄 템플릿이 없습니다. 올바른 파일이 있는지 확인하여 주세요.", "", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }

            richEditDoc.LoadDocument(InitFilePath);
            // Writes the freshly loaded, still unfilled template to a fixed file name in the
            // document folder in OpenXml format.
            richEditDoc.SaveDocument(App.StrDocumentUrl + "f20_1311__Temp2", DocumentFormat.OpenXml);

            // Placeholders are replaced before the table is filled. Each call replaces every
            // occurrence, and a value that is the literal text null becomes empty.
            this.ReplaceAllText("[A1]", st_Title);
            this.ReplaceAllText("[B1]", st_WrieDay);
            this.ReplaceAllText("[B2]", st_tot_Amount);

            var doc = richEditDoc.Document;

            if (doc.Tables.Count > 0)
            {
                // Data start at row index 6, the seventh row, below the template's header rows.
                // Only the document's first table is filled.
                int row = 6;  // 행수
                doc.BeginUpdate();
                DevExpress.XtraRichEdit.API.Native.Table t = doc.Tables[0];

                decimal tmpDecimal;

                foreach (DataRowView drv in dataList.DefaultView)
                {
                    // Grows the table one row at a time. With 8 template rows and 3 records, rows
                    // 6 and 7 are used and a ninth row is appended for the third record.
                    if (row >= t.Rows.Count)
                    {
                        t.Rows.InsertAfter(t.Rows.Count - 1);
                    }

                    // 서명
                    doc.InsertSingleLineText(t[row, 0].Range.Start, drv["c1"].ToString());
                    // 수신인
                    doc.InsertSingleLineText(t[row, 1].Range.Start, drv["c2"].ToString());
                    // 의뢰인
                    doc.InsertSingleLineText(t[row, 2].Range.Start, drv["c3"].ToString());
                    // 적요
                    doc.InsertSingleLineText(t[row, 3].Range.Start, drv["remarks"].ToString());
                    // A blank amount prints as 0; this includes DBNull, which converts to an empty
                    // string. Any other text goes through decimal.Parse, which throws on
                    // non-numeric input.
                    tmpDecimal = 0;
                    if (!string.IsNullOrWhiteSpace(drv["total_amount"].ToString()))
                    {
                        tmpDecimal = decimal.Parse(drv["total_amount"].ToString());
                    }
                    // Text is inserted at the start of each cell, so it comes before any content
                    // the template already has in that cell.
                    doc.InsertSingleLineText(t[row, 4].Range.Start, CommUtility.Get_CurrencyPoint_Decimal_ToString(tmpDecimal));

                    row += 1;
                }

                // Closes the batch opened by BeginUpdate so the editor applies all inserted rows
                // at once.
                doc.EndUpdate();
            }
        }



        /// Special case for Find and Replace all Source: <a href="http://www.devexpress.com/Support/Center/p/K18330">http://www.devexpress.com/Support/Center/p/K18330</a>.aspx
        private void ReplaceAllText(string strFind, string strReplace)
        {
            // Invoke a find method to find all ranges that match the specified text
            // and then replace this range.
            if (!string.IsNullOrEmpty(strFind))
            {
                // Every match across the whole document is found first and then replaced in order.
                DocumentRange[] ps = richEditDoc.Document.FindAll(strFind, SearchOptions.None, richEditDoc.Document.Range);
                for (int i = 0; i < ps.Length; i++)
                {
                    // null 처리
                    if (strReplace == "null") { strReplace = string.Empty; }
                    richEditDoc.Document.Replace(ps[i], strReplace);

                    // Opens and closes a character update on the replaced range without changing
                    // any property.
                    CharacterProperties cProp = richEditDoc.Document.BeginUpdateCharacters(ps[i]);

                    richEditDoc.Document.EndUpdateCharacters(cProp);
                }
            }
        }

        /// <summary>
        /// Marks every match of strFind with a light blue background instead of replacing it.
        /// </summary>
        private void FindAll(string strFind)
        {
            // Invoke a find method to find all ranges that match the specified text
            // and highlight this range.
            if (!string.IsNullOrEmpty(strFind))
            {
                DocumentRange[] ps = richEditDoc.Document.FindAll(strFind, SearchOptions.None, richEditDoc.Document.Range);
                for (int i = 0; i < ps.Length; i++)
                {
                    CharacterProperties cProp = richEditDoc.Document.BeginUpdateCharacters(ps[i]);

                    cProp.BackColor = System.Drawing.Color.FromArgb(180, 201, 233);
                    richEditDoc.Document.EndUpdateCharacters(cProp);
                }
            }
        }


        private void button_Print(object sender, System.Windows.RoutedEventArgs e)
        {
            System.Windows.Controls.PrintDialog printDialog = new System.Windows.Controls.PrintDialog();

            DevExpress.XtraRichEdit.RichEditDocumentServer server = new DevExpress.XtraRichEdit.RichEditDocumentServer();
            // Printing works from an RTF copy of the editor's content, so the page settings below
            // change only the copy and not the window's document.
            server.RtfText = richEditDoc.RtfText;
            // Only the first section is set to landscape A4.
            server.Document.Sections[0].Page.Landscape = true;
            server.Document.Sections[0].Page.PaperKind = System.Drawing.Printing.PaperKind.A4;


            DevExpress.Xpf.Printing.LegacyPrintableComponentLink link = new DevExpress.Xpf.Printing.LegacyPrintableComponentLink(server);


            link.CreateDocument();
            link.Print();

            // The window closes right after the print job is sent.
            this.Close();
        }


        private void button_Close(object sender, System.Windows.RoutedEventArgs e)
        {
            this.Close();
        }

        private void button_Save(object sender, System.Windows.RoutedEventArgs e)
        {
            Microsoft.Win32.SaveFileDialog dlg = new Microsoft.Win32.SaveFileDialog();
            // The default name is the trimmed title, an underscore and today's short date in the
            // current culture, and the extension defaults to .pdf.
            dlg.FileName = st_Title.Trim() + "_" + DateTime.Now.ToShortDateString();
            dlg.DefaultExt = ".pdf";
            Nullable<bool> result = dlg.ShowDialog();

            if (result == true)
            {
                // An empty name exits without exporting.
                if (string.IsNullOrWhiteSpace(dlg.FileName))
                {
                    return;
                }

                System.Windows.Controls.PrintDialog printDialog = new System.Windows.Controls.PrintDialog();

                DevExpress.XtraRichEdit.RichEditDocumentServer server = new DevExpress.XtraRichEdit.RichEditDocumentServer();
                // Uses the same copy and landscape A4 steps as printing, but writes a PDF to the
                // chosen path and leaves the window open.
                server.RtfText = richEditDoc.RtfText;
                server.Document.Sections[0].Page.Landscape = true;
                server.Document.Sections[0].Page.PaperKind = System.Drawing.Printing.PaperKind.A4;

                DevExpress.Xpf.Printing.LegacyPrintableComponentLink link = new DevExpress.Xpf.Printing.LegacyPrintableComponentLink(server);


                link.CreateDocument();
                link.ExportToPdf(dlg.FileName);
            }
        }

    }
}
