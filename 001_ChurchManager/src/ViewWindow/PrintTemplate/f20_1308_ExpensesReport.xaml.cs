/*
 * Fills a rich-edit template with one quarter's figures, then prints it on A4 or exports it to
 * PDF. fUser_SetData must come before fUserInitControl: the first only stores the inputs and
 * parses the quarter; the second loads the template chosen by the expense flag, replaces the
 * header placeholders and writes one table row per list row. Print and Save each copy the editor's
 * RTF into a separate document server, so they work on the document as filled and shown.
 */
using System;
using System.Collections;
using System.Data;
using System.Windows;
using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.API.Native;

namespace ChurchManager.ViewWindow.PrintTemplate
{
    /// <summary>
    /// Quarterly income or expense report: the month-by-month rows of one quarter, its totals and
    /// the budget ("budget", "left", "rate"), written into the report template.
    /// </summary>
    public partial class f20_1308_ExpensesReport : DevExpress.Xpf.Core.DXWindow
    {
        private string st_Title;
        private DataTable dataList;
        private Hashtable dataSummary;
        private Hashtable dataBudget;
        private int quarter;
        private bool is_Expense;

        public f20_1308_ExpensesReport()
        {
            this.InitializeComponent();
        }

        internal void fUser_SetData(string arg_Title, DataTable arg_List, Hashtable arg_Summary, Hashtable arg_Budget, string arg_Quarter, bool arg_IsExpense)
        {
            st_Title = arg_Title;
            dataList = arg_List;
            dataSummary = arg_Summary;
            dataBudget = arg_Budget;
            // A quarter that is not a whole number throws here. The quarter then names the columns
            // read later: "3" gives the sum key q3 and the months m7 to m9.
            quarter = int.Parse(arg_Quarter);
            is_Expense = arg_IsExpense;
        }

        internal void fUserInitControl()
        {
            // Missing data or a missing template stops before anything is loaded, leaving the
            // editor empty.
            if (dataList == null || dataSummary == null || dataBudget == null)
            {
                MessageBox.Show("1001 출력 데이터가 부족합니다.!!", "", MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }

            string filePath = App.StrDocumentUrl + (is_Expense ? "f20_1308_Expense_Report.docx" : "f20_1307_Import_Report.docx");
            if (!System.IO.File.Exists(filePath))
            {
                MessageBox.Show("인쇄 템플릿이 없습니다. 올바른 파일이 있는지 확인하여 주세요.", "", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }
            richEditDoc.LoadDocument(filePath);

            // Header: title, the quarter's total, and the budget with what is left of it.
            Replace("[A1]", st_Title);
            Replace("[B1]", Amount(dataSummary["q" + quarter]));
            Replace("[B2]", Amount(dataBudget["budget"]));
            Replace("[B3]", Amount(dataBudget["left"]));
            Replace("[B4]", Convert.ToString(dataBudget["rate"]));

            Document doc = richEditDoc.Document;
            // Without a table, the header placeholders are still replaced and only the row filling
            // is skipped.
            if (doc.Tables.Count == 0) return;

            // One table row per account from row 1, below the header row: the account levels, the
            // quarter's three months and the quarter's sum.
            doc.BeginUpdate();
            Table table = doc.Tables[0];
            int row = 1;
            // Quarter 2 gives firstMonth 4, so cells 3 to 5 take m4, m5 and m6, and cell 6 takes
            // q2.
            int firstMonth = quarter * 3 - 2;
            foreach (DataRowView drv in dataList.DefaultView)
            {
                // Rows are added one at a time once the list outgrows the template's table, so a
                // short template still fits any number of accounts.
                if (row >= table.Rows.Count) table.Rows.InsertAfter(table.Rows.Count - 1);
                // Text goes in at the start of each cell, ahead of anything the template already
                // has there.
                doc.InsertSingleLineText(table[row, 0].Range.Start, drv["c1"].ToString());
                doc.InsertSingleLineText(table[row, 1].Range.Start, drv["c2"].ToString());
                doc.InsertSingleLineText(table[row, 2].Range.Start, drv["c3"].ToString());
                for (int i = 0; i < 3; i++)
                {
                    doc.InsertSingleLineText(table[row, 3 + i].Range.Start, Amount(drv["m" + (firstMonth + i)]));
                }
                doc.InsertSingleLineText(table[row, 6].Range.Start, Amount(drv["q" + quarter]));
                row++;
            }
            doc.EndUpdate();
        }

        /// <summary>
        /// Anything that does not parse, null and DBNull included, prints as zero in the current
        /// currency format.
        /// </summary>
        private static string Amount(object value)
        {
            decimal amount;
            return CommUtility.Get_CurrencyPoint_Decimal_ToString(decimal.TryParse(Convert.ToString(value), out amount) ? amount : 0m);
        }

        private void Replace(string find, string text)
        {
            // Every match in the whole document is replaced; a null text becomes empty, so the
            // placeholder disappears.
            foreach (DocumentRange range in richEditDoc.Document.FindAll(find, SearchOptions.None, richEditDoc.Document.Range))
            {
                richEditDoc.Document.Replace(range, text ?? "");
            }
        }

        private void button_Print(object sender, RoutedEventArgs e)
        {
            RichEditDocumentServer server = new RichEditDocumentServer();
            server.RtfText = richEditDoc.RtfText;
            // Only the copy's first section is set to A4; the editor's own document keeps its page
            // size.
            server.Document.Sections[0].Page.PaperKind = System.Drawing.Printing.PaperKind.A4;
            DevExpress.Xpf.Printing.LegacyPrintableComponentLink link = new DevExpress.Xpf.Printing.LegacyPrintableComponentLink(server);
            link.CreateDocument();
            link.Print();
            // The window closes as soon as the print job is sent.
            this.Close();
        }

        private void button_Save(object sender, RoutedEventArgs e)
        {
            Microsoft.Win32.SaveFileDialog dlg = new Microsoft.Win32.SaveFileDialog();
            // The suggested name is the title plus today's date as yyyyMMdd, and PDF is the
            // default extension.
            dlg.FileName = st_Title.Trim() + "_" + DateTime.Now.ToString("yyyyMMdd");
            dlg.DefaultExt = ".pdf";
            if (dlg.ShowDialog() == true && !string.IsNullOrWhiteSpace(dlg.FileName))
            {
                RichEditDocumentServer server = new RichEditDocumentServer();
                server.RtfText = richEditDoc.RtfText;
                new DevExpress.Xpf.Printing.LegacyPrintableComponentLink(server).ExportToPdf(dlg.FileName);
            }
        }

        private void button_Close(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
