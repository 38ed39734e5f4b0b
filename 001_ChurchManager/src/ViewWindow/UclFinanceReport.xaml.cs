/*
 * A WPF user control that shows finance income and expense statistics for a date range in a grid,
 * with summary totals for income, expense and their difference. On construction it sets the
 * currency masks, creates the report dataset, binds the grid to the in/out table, sets the range
 * to the current week and runs the query. The week, month and year navigation handlers rebuild the
 * start and end dates through helper classes and then query again. mUser_Statics_Select does the
 * loading: it clears the tables, fills them through App.dbCmdHelper and reads the totals from the
 * row marked SUM.
 */
using DevExpress.Xpf.WindowsUI;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using System.Data;

namespace ChurchManager.ViewWindow {
	/// <summary>
	/// UclFinanceReport.xaml에 대한 상호 작용 논리
	/// </summary>
	public partial class UclFinanceReport : UserControl {

		/// <summary>
		/// Dataset that holds the In, Out and InOut statistics tables; fUserInitControl replaces it
		/// with a new instance each time it runs.
		/// </summary>
		private ChurchManager.Library.DsDataReport dsReport;
		/// <summary>
		/// Points at the InOut table of the current dsReport and is reassigned whenever dsReport is
		/// recreated.
		/// </summary>
		private DataTable dsInOutReport;

		public UclFinanceReport() {
			// InitializeComponent has to run first, because fUserInitControl uses editors and the
			// grid that it creates.
			this.InitializeComponent();
			fUserInitControl();
		}

		private void UserControl_Initialized(object sender, EventArgs e) {

		}

		/// <summary>
		/// Also called by the refresh button, so each call makes a new dataset, rebinds the grid to
		/// it and resets the range to the current week.
		/// </summary>
		private void fUserInitControl() {
			// 금액 표시형식 설정
			textEditSettings_IN_AMOUNT.Mask = CommUtility.Get_CurrencyPoint_MaskTo_Devexpress();
			// Income and expense columns use the same DevExpress currency mask from CommUtility.
			textEditSettings_OUT_AMOUNT.Mask = CommUtility.Get_CurrencyPoint_MaskTo_Devexpress();

			//Design Data 수신 객체생성
			dsReport = new ChurchManager.Library.DsDataReport();
			// The grid is bound to the new dataset's table view, so the tables must be filled in
			// place and must not be swapped out.
			dsInOutReport = dsReport.Finance_InOut_Static;

			// 조회 필드 초기화
			mUser_SearchField_Init();

			// 그리드바인딩
			finance_Report_GridControl.ItemsSource = dsReport.Finance_InOut_Static.DefaultView;

			// 재정통계 조회
			mUser_Statics_Select();
		}

		/// <summary>
		/// 조회 필드 초기화
		/// </summary>
		private void mUser_SearchField_Init() {

			// 현재일자 Init
			ChurchManager.Library.DayOfMoveWeekInfo _DaysOfMoveToWeekInfo;
			// Refreshes the shared App.appDateTimeNowInit, which the navigation handlers also
			// write before they use it.
			App.appDateTimeNowInit = DateTime.Now;
			// An offset of 0 keeps the week that contains today; the date is passed as a yyyyMMdd
			// string.
			_DaysOfMoveToWeekInfo = new ChurchManager.Library.DayOfMoveWeekInfo(App.appDateTimeNowInit.ToString("yyyyMMdd"), 0, true);

			// 이번주일자 초기화
			dateEdit_Search_Start_IN_DATE.EditValue = _DaysOfMoveToWeekInfo.getWeekStartDate("-");
			// The helpers return date strings with "-" separators, and the date editors parse them
			// through EditValue.
			dateEdit_Search_END_IN_DATE.EditValue = _DaysOfMoveToWeekInfo.getWeekEndDate("-");

		}

		/// <summary>
		/// 재정보고서 통계를 조회하여 데이터부분을 갱신
		/// </summary>
		private bool mUser_Statics_Select() {
			// 검색일자 체크
			if (string.IsNullOrWhiteSpace(dateEdit_Search_Start_IN_DATE.Text) ||
				string.IsNullOrWhiteSpace(dateEdit_Search_END_IN_DATE.Text)) {
				// Only empty or blank editor text is rejected here; the query itself still reads
				// the editors' DateTime values.
				MessageBox.Show("검색일자를 입력하여 주세요.", "", MessageBoxButton.OK, MessageBoxImage.Exclamation);
				return false;
			}

			// 데이타 검색및 갱신
			try {
				// 테이블 DataClear
				dsReport.Finance_In_Static.Clear();
				// All three tables are cleared before the fill, so rows from an earlier query are
				// not kept.
				dsReport.Finance_Out_Static.Clear();
				dsReport.Finance_InOut_Static.Clear();
				
				
				// The totals are reset first, so the old figures do not stay on screen if the
				// query throws or returns no SUM row.
				textBlock_Summary_Total_IN.Text = App._CurrencyPoint.ToString();
				textBlock_Summary_Total_Out.Text = App._CurrencyPoint.ToString();
				textBlock_Summary_Total_Sum.Text = App._CurrencyPoint.ToString();
				
				// 데이터 조회조건 호출
				App.dbCmdHelper.mFinance_Statics_InOut(dsReport, dateEdit_Search_Start_IN_DATE.DateTime.ToString("yyyy-MM-dd"), dateEdit_Search_END_IN_DATE.DateTime.ToString("yyyy-MM-dd"));
				
				// The summary is read from the InOut table's rows whose column_type is SUM, and
				// only the first match is used.
				DataView dvSum = new DataView(dsReport.Finance_InOut_Static, " column_type='SUM'", "", DataViewRowState.CurrentRows);

				if (dvSum.Count > 0) {
					decimal _inSum = 0.00M, _outSum = 0.00M, _FinalSum = 0.00M;
					// A null, DBNull or blank value leaves the total at 0; non-numeric text makes
					// Decimal.Parse throw, and the catch below reports it.
					if (dvSum[0]["in_ex_Amount"] != null && dvSum[0]["in_ex_Amount"] != DBNull.Value && !string.IsNullOrWhiteSpace(dvSum[0]["in_ex_Amount"].ToString())) {
						_inSum = Decimal.Parse(dvSum[0]["in_ex_Amount"].ToString());
					}
					if (dvSum[0]["out_ex_Amount"] != null && dvSum[0]["out_ex_Amount"] != DBNull.Value && !string.IsNullOrWhiteSpace(dvSum[0]["out_ex_Amount"].ToString())) {
						_outSum = Decimal.Parse(dvSum[0]["out_ex_Amount"].ToString());
					}

					// Net is income minus expense; for example 1500.00 in and 400.00 out gives
					// 1100.00, and the result turns negative when expense is larger.
					_FinalSum = _inSum - _outSum;

					textBlock_Summary_Total_IN.Text = CommUtility.Get_CurrencyPoint_Decimal_ToString(_inSum);
					textBlock_Summary_Total_Out.Text = CommUtility.Get_CurrencyPoint_Decimal_ToString(_outSum);
					textBlock_Summary_Total_Sum.Text = CommUtility.Get_CurrencyPoint_Decimal_ToString(_FinalSum);

				}

			} catch (Exception ex) {
				// Any failure during clear, fill or parse ends up here; the callers in this class
				// ignore the false result.
				MessageBox.Show("데이터 조회에 실패하였습니다.\n\n" + ex.Message, "", MessageBoxButton.OK, MessageBoxImage.Error);
				return false;
			}
			return true;
		}

		/// <summary>
		/// Shared by the week buttons and told apart by the sender Image's Name, so a sender that
		/// is not an Image makes the cast throw.
		/// </summary>
		private void button_Search_MoveWeek_MouseUp(object sender, MouseButtonEventArgs e) {
			// 이동버튼 체크 Next or Last
			string _MoveBtnName = "";

			App.appDateTimeNowInit = DateTime.Now;

			// 이전인지 다음인지 판별하는 Name
			_MoveBtnName = ((Image)sender).Name.ToString();

			// 검색기간을 정리한다.
			if (_MoveBtnName == "button_Search_MoveWeek_ToDay") {

				// ToDay sets both ends to today and skips the week alignment below, which gives a
				// one-day range.
				dateEdit_Search_Start_IN_DATE.EditValue = App.appDateTimeNowInit.ToShortDateString();
				dateEdit_Search_END_IN_DATE.EditValue = App.appDateTimeNowInit.ToShortDateString();

			} else {

				// Now also starts from today, but it then reaches the default switch case and
				// grows to the full current week.
				if (_MoveBtnName == "button_Search_MoveWeek_Now") {

					dateEdit_Search_Start_IN_DATE.EditValue = App.appDateTimeNowInit.ToShortDateString();
					dateEdit_Search_END_IN_DATE.EditValue = App.appDateTimeNowInit.ToShortDateString();

				} else {

					// 조회기간이 비었다면 초기화 한다.
					if (string.IsNullOrWhiteSpace(dateEdit_Search_Start_IN_DATE.Text)) {
						// A blank start resets both ends to today, so the week step below works
						// from today.
						dateEdit_Search_Start_IN_DATE.EditValue = App.appDateTimeNowInit.ToShortDateString();
						dateEdit_Search_END_IN_DATE.EditValue = App.appDateTimeNowInit.ToShortDateString();

					}

					// Only the end is blank here, so the user's start date is kept.
					if (string.IsNullOrWhiteSpace(dateEdit_Search_END_IN_DATE.Text)) {
						dateEdit_Search_END_IN_DATE.EditValue = App.appDateTimeNowInit.ToShortDateString();
					}


				}
				if (string.IsNullOrWhiteSpace(dateEdit_Search_Start_IN_DATE.DateTime.ToShortDateString())) {
					MessageBox.Show("검색일자가 잘못되었습니다. 일자를 확인하신후\n다시 시도하여 주세요", "", MessageBoxButton.OK, MessageBoxImage.Information);
					return;
				}

				ChurchManager.Library.DayOfMoveWeekInfo _DaysOfMoveToWeekInfo = null;
				// Next and Last move one week forward or back from the week that contains the
				// current start date.
				switch (_MoveBtnName) {
					case "button_Search_MoveWeek_Next":
						_DaysOfMoveToWeekInfo = new ChurchManager.Library.DayOfMoveWeekInfo(dateEdit_Search_Start_IN_DATE.DateTime.ToString("yyyyMMdd"), 1, true);
						break;
					case "button_Search_MoveWeek_Last":
						_DaysOfMoveToWeekInfo = new ChurchManager.Library.DayOfMoveWeekInfo(dateEdit_Search_Start_IN_DATE.DateTime.ToString("yyyyMMdd"), -1, true);
						break;
					default:
						_DaysOfMoveToWeekInfo = new ChurchManager.Library.DayOfMoveWeekInfo(dateEdit_Search_Start_IN_DATE.DateTime.ToString("yyyyMMdd"), 0, true);
						break;
				}


				// Both ends are replaced with the week bounds from the helper, which drops any
				// custom range the user typed.
				dateEdit_Search_Start_IN_DATE.EditValue = _DaysOfMoveToWeekInfo.getWeekStartDate("-");
				dateEdit_Search_END_IN_DATE.EditValue = _DaysOfMoveToWeekInfo.getWeekEndDate("-");

			}

			// Runs on every path except the early return above.
			mUser_Statics_Select();
		}

		/// <summary>
		/// Works like the week handler but on whole months, using the year and month of the start
		/// editor.
		/// </summary>
		private void button_Search_MoveMonth_MouseUp(object sender, MouseButtonEventArgs e) {
			// 이동버튼 체크 Next or Last
			string _MoveBtnName = "";
			App.appDateTimeNowInit = DateTime.Now;
			// 이전인지 다음인지 판별하는 Name
			_MoveBtnName = ((Image)sender).Name.ToString();

			// 검색기간을 정리한다.
			if (_MoveBtnName == "button_Search_MoveMonth_Now") {

				// Now always uses the current year and month with an offset of 0, whatever the
				// editors hold.
				ChurchManager.Library.MonthOfMoveMonthInfo _DaysOfMoveMonthInfo = new ChurchManager.Library.MonthOfMoveMonthInfo(App.appDateTimeNowInit.Year, App.appDateTimeNowInit.Month, 0, true);
				dateEdit_Search_Start_IN_DATE.EditValue = _DaysOfMoveMonthInfo.getMonthStartDate("-");
				dateEdit_Search_END_IN_DATE.EditValue = _DaysOfMoveMonthInfo.getMonthEndDate("-");

			} else {

				// If either end is blank, both reset to today, so the month step below works from
				// the current month.
				if (string.IsNullOrWhiteSpace(dateEdit_Search_Start_IN_DATE.Text) || string.IsNullOrWhiteSpace(dateEdit_Search_END_IN_DATE.Text)) {
					// 조회기간이 비었다면 초기화 한다. 방어코드
					dateEdit_Search_Start_IN_DATE.EditValue = App.appDateTimeNowInit.ToShortDateString();
					dateEdit_Search_END_IN_DATE.EditValue = App.appDateTimeNowInit.ToShortDateString();

				}

				if (string.IsNullOrWhiteSpace(dateEdit_Search_Start_IN_DATE.DateTime.ToShortDateString())) {
					MessageBox.Show("검색일자가 잘못되었습니다. 일자를 확인하신후\n다시 시도하여 주세요", "", MessageBoxButton.OK, MessageBoxImage.Information);
					return;
				}

				ChurchManager.Library.MonthOfMoveMonthInfo _DaysOfMoveMonthInfo = null;
				switch (_MoveBtnName) {
					case "button_Search_MoveMonth_Next":
						// The helper gets the year, month and an offset of plus or minus one; any
						// year change happens inside the helper.
						_DaysOfMoveMonthInfo = new ChurchManager.Library.MonthOfMoveMonthInfo(dateEdit_Search_Start_IN_DATE.DateTime.Year, dateEdit_Search_Start_IN_DATE.DateTime.Month, 1, true);
						break;
					case "button_Search_MoveMonth_Last":
						_DaysOfMoveMonthInfo = new ChurchManager.Library.MonthOfMoveMonthInfo(dateEdit_Search_Start_IN_DATE.DateTime.Year, dateEdit_Search_Start_IN_DATE.DateTime.Month, -1, true);
						break;
					default:
						_DaysOfMoveMonthInfo = new ChurchManager.Library.MonthOfMoveMonthInfo(dateEdit_Search_Start_IN_DATE.DateTime.Year, dateEdit_Search_Start_IN_DATE.DateTime.Month, 0, true);
						break;
				}

				// The range becomes the helper's first and last day of the target month.
				dateEdit_Search_Start_IN_DATE.EditValue = _DaysOfMoveMonthInfo.getMonthStartDate("-");
				dateEdit_Search_END_IN_DATE.EditValue = _DaysOfMoveMonthInfo.getMonthEndDate("-");
			}
			mUser_Statics_Select();
		}

		/// <summary>
		/// Works like the month handler at year level, keyed only on the start editor's year.
		/// </summary>
		private void button_Search_MoveYear_MouseUp(object sender, MouseButtonEventArgs e) {

			// 이동버튼 체크 Next or Last
			string _MoveBtnName = "";

			App.appDateTimeNowInit = DateTime.Now;

			// 이전인지 다음인지 판별하는 Name
			_MoveBtnName = ((Image)sender).Name.ToString();

			// 검색기간을 정리한다.
			if (_MoveBtnName == "button_Search_MoveYear_Now") {

				// The year helper takes only a year and an offset, with no month or flag.
				ChurchManager.Library.YearOfMoveYearInfo _DaysOfMoveYearInfo = new ChurchManager.Library.YearOfMoveYearInfo(App.appDateTimeNowInit.Year, 0);
				dateEdit_Search_Start_IN_DATE.EditValue = _DaysOfMoveYearInfo.getYearStartDate("-");
				dateEdit_Search_END_IN_DATE.EditValue = _DaysOfMoveYearInfo.getYearEndDate("-");

			} else {

				if (string.IsNullOrWhiteSpace(dateEdit_Search_Start_IN_DATE.Text) || string.IsNullOrWhiteSpace(dateEdit_Search_END_IN_DATE.Text)) {
					// 조회기간이 비었다면 초기화 한다. 방어코드
					dateEdit_Search_Start_IN_DATE.EditValue = App.appDateTimeNowInit.ToShortDateString();
					dateEdit_Search_END_IN_DATE.EditValue = App.appDateTimeNowInit.ToShortDateString();

				}

				if (string.IsNullOrWhiteSpace(dateEdit_Search_Start_IN_DATE.DateTime.ToShortDateString())) {
					MessageBox.Show("검색일자가 잘못되었습니다. 일자를 확인하신후\n다시 시도하여 주세요", "", MessageBoxButton.OK, MessageBoxImage.Information);
					return;
				}

				ChurchManager.Library.YearOfMoveYearInfo _DaysOfMoveYearInfo = null;
				switch (_MoveBtnName) {
					case "button_Search_MoveYear_Next":
						// Next and Last move one year from the start date's year; the end editor's
						// year is not used.
						_DaysOfMoveYearInfo = new ChurchManager.Library.YearOfMoveYearInfo(dateEdit_Search_Start_IN_DATE.DateTime.Year, 1);
						break;
					case "button_Search_MoveYear_Last":
						_DaysOfMoveYearInfo = new ChurchManager.Library.YearOfMoveYearInfo(dateEdit_Search_Start_IN_DATE.DateTime.Year, -1);
						break;
					default:
						_DaysOfMoveYearInfo = new ChurchManager.Library.YearOfMoveYearInfo(dateEdit_Search_Start_IN_DATE.DateTime.Year, 0);
						break;
				}

				// The range becomes the helper's year start and end dates.
				dateEdit_Search_Start_IN_DATE.EditValue = _DaysOfMoveYearInfo.getYearStartDate("-");
				dateEdit_Search_END_IN_DATE.EditValue = _DaysOfMoveYearInfo.getYearEndDate("-");

			}

			mUser_Statics_Select();
		}
		
		/// <summary>
		/// Goes back to the current week and then queries again.
		/// </summary>
		private void button_DefaultTop_Christ_ReSelect_Click(object sender, RoutedEventArgs e) {
			// 조회 필드 초기화
			mUser_SearchField_Init();

			// 재조회
			mUser_Statics_Select();
		}

		/// <summary>
		/// Queries again with whatever range the editors hold now.
		/// </summary>
		private void button_Search_Expense_List_Click(object sender, RoutedEventArgs e) {
			// 재조회
			mUser_Statics_Select();
		}

		private void button_Default_ExcelOut_Click(object sender, RoutedEventArgs e) {

			// Exports the grid's table view to an Excel file whose path the user chooses.
			Microsoft.Win32.SaveFileDialog dlg = new Microsoft.Win32.SaveFileDialog();
	
			// Set default file name and default file extension
			dlg.FileName = "NewReport_" + DateTime.Now.ToShortDateString();            // Default file name
			// The default name includes the short date, which follows the current culture.
			dlg.DefaultExt = ".xls";  // Default file extension
			
			// Display SaveFileDialog by calling ShowDialog method
			bool? result = dlg.ShowDialog();
			// Stops without exporting if the user cancels or closes the dialog.
			if (result != true) return;
	
			// Get the selected file name
			string _Path = "C:\\report00";  // Default file name
			if (result == true) {
				_Path = dlg.FileName;
			}

			// TextExportMode.Text writes cell values as display text and not as native numbers or
			// dates.
			finance_Report_TableView.ExportToXls(_Path, new DevExpress.XtraPrinting.XlsExportOptions() { TextExportMode = DevExpress.XtraPrinting.TextExportMode.Text });


		}

		private void button_Default_Close_Click(object sender, RoutedEventArgs e) {
			// Closes this page through CommUtility, identified by
			// OpenLayoutContent.OpenFinanceReport.
			CommUtility.fCloseDxPage(OpenLayoutContent.OpenFinanceReport);
		}

		private void button_Default_Reflash_Click(object sender, RoutedEventArgs e) {
			// Fully rebuilds the control: new dataset, range reset to the current week, and a new
			// query.
			fUserInitControl();
		}


	}

}
