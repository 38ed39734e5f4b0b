/*
 * Shows a per-giver offering summary screen. It fills the account, worship and giver-type pickers,
 * sets a default date range, and queries per-giver totals into one shared DataTable that is bound
 * to the grid. It then tallies a count and an amount per giver type into the summary labels.
 * Startup builds the pickers and the result table first, then the date inputs, then the query,
 * because the query reads both the controls and the shared table. The week, month and year buttons
 * rewrite the date range and rerun that query, as do the search button and Enter in any filter
 * field. Double-clicking a row opens a detail dialog seeded with the current filters and that
 * row's giver keys, except in the None and LiteFree editions; the grid can also be saved as an XLS
 * file.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using ChurchManager.Library;
using DevExpress.XtraPrinting;

namespace ChurchManager.ViewWindow
{
    /// <summary>
    /// uclFinanceOfferingChristianList.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class UclFinanceOfferingChristianList
	{
		/// <summary>
		/// Set from App.appDateTimeNowInit on each full init, then overwritten with DateTime.Now
		/// when the search inputs are reset; it seeds the default week range.
		/// </summary>
		DateTime dateTimeInitNow;
		/// <summary>
		/// Query result bound to the grid; it is created once with a fixed column set and
		/// afterwards only cleared and refilled, so the grid binding and its columns stay valid
		/// across refreshes.
		/// </summary>
		System.Data.DataTable gl_DtList; // 리스트
		/// <summary>
		/// While true, the next worship SelectedIndexChanged event is swallowed and the flag is
		/// reset, so selection changes made in code do not start a query.
		/// </summary>
		bool is_Fire_CopmboEvent;

		/// <summary>
		/// Sets the amount column's currency mask before the first load so amounts appear
		/// formatted, then runs the full initialization and the first query.
		/// </summary>
		public UclFinanceOfferingChristianList()
		{
			InitializeComponent();
			gridColumn_TextEdit_AMOUNT.Mask = CommUtility.Get_CurrencyPoint_MaskTo_Devexpress();

			fUserInitControl();
		}

		/// <summary>
		/// Order matters: the pickers and the result table come first, the date range next, then
		/// the query that reads both, and finally the first grid row is focused. The refresh button
		/// also calls this.
		/// </summary>
		void fUserInitControl()
		{
			dateTimeInitNow = App.appDateTimeNowInit;
			mUser_Collection_Init();
			mUser_Search_InputData_Init();
			mUser_ImportSummary_Select();

			finance_Offering_TableView.MoveFirstRow();
		}

		#region << 콤보 초기화 이벤트 핸들러 >>

		/// <summary>
		/// Builds the three filter sources and the result table. Any exception is shown in a
		/// message box and the remaining setup is skipped, which can leave the grid unbound.
		/// </summary>
		void mUser_Collection_Init()
		{
			try
			{
				// Each picker gets its own CHRIST_CODE table from a fresh typed dataset, so the
				// account and worship lists do not share rows.
				System.Data.DataTable gDt = new ChurchManager.Library.DsBRANOVAN()
					.Tables["CHRIST_CODE"];

				// Both lists are loaded through mChristCode_TreeSelect with the same flags; only
				// the last argument differs (18 here, 26 for worship below).
				App.dbCmdHelper.mChristCode_TreeSelect(gDt, false, true, false, 18);

				lookUpEditAccount.ItemsSource = gDt.DefaultView;
				// No account is chosen at start, and the query skips the account filter while
				// SelectedIndex is below 0.
				lookUpEditAccount.SelectedIndex = -1;
				lookUpEditAccount.EditValue = System.DBNull.Value;

				System.Data.DataTable gDt_Worship = new ChurchManager.Library.DsBRANOVAN()
					.Tables["CHRIST_CODE"];
				gDt_Worship.Clear();

				App.dbCmdHelper.mChristCode_TreeSelect(gDt_Worship, false, true, false, 26);

				// A leading row with CD_SEQ -1 stands for every worship. The query treats index 0
				// as no worship filter, so this row must stay first.
				System.Data.DataRow gDr = gDt_Worship.NewRow();

				gDr["CD_SEQ"] = -1;
				gDr["CD_TEXT"] = " 예배 전체 ";

				gDt_Worship.Rows.InsertAt(gDr, 0);

				// The flag is raised before binding and again before choosing index 0, so
				// whichever of those changes fires SelectedIndexChanged is ignored instead of
				// querying before the date range is set.
				this.is_Fire_CopmboEvent = true;
				comboBoxEdit_Search_WORSHIP.ItemsSource = gDt_Worship.DefaultView;

				this.is_Fire_CopmboEvent = true;
				comboBoxEdit_Search_WORSHIP.SelectedIndex = 0;
				// Cleared afterwards so that a later user change always reaches the handler, even
				// if no event fired here.
				this.is_Fire_CopmboEvent = false;

				// Giver-type choices. The CD_CODE values are matched literally in the query step
				// and in comboBoxEdit_Debtor_SelectedIndexChanged, so their spellings, including
				// "chirst" and "nomal", must stay in step with those switches.
				System.Data.DataTable gDt_Debtor
					= new System.Data.DataTable();

				gDt_Debtor.Columns.Add("CD_CODE", typeof(string)).DefaultValue = System.DBNull.Value;
				gDt_Debtor.Columns.Add("CD_TEXT", typeof(string)).DefaultValue = System.DBNull.Value;

				System.Data.DataRow gDr_Debtor;

				gDr_Debtor = gDt_Debtor.NewRow();
				gDr_Debtor["CD_CODE"] = "all";
				gDr_Debtor["CD_TEXT"] = " 헌금자 전체 ";
				// Inserted at position 0 and selected by default, so the first query covers all
				// giver types.
				gDt_Debtor.Rows.InsertAt(gDr_Debtor, 0);

				gDr_Debtor = gDt_Debtor.NewRow();
				gDr_Debtor["CD_CODE"] = "chirst";
				gDr_Debtor["CD_TEXT"] = " 성도";
				gDt_Debtor.Rows.Add(gDr_Debtor);

				gDr_Debtor = gDt_Debtor.NewRow();
				gDr_Debtor["CD_CODE"] = "nomal";
				gDr_Debtor["CD_TEXT"] = " 일반";
				gDt_Debtor.Rows.Add(gDr_Debtor);

				gDr_Debtor = gDt_Debtor.NewRow();
				gDr_Debtor["CD_CODE"] = "none";
				gDr_Debtor["CD_TEXT"] = " 무기명";
				gDt_Debtor.Rows.Add(gDr_Debtor);

				comboBoxEdit_Debtor.ItemsSource = gDt_Debtor.DefaultView;
				comboBoxEdit_Debtor.SelectedIndex = 0;


				// On a refresh the existing table is only cleared; the schema is built just the
				// first time.
				if (this.gl_DtList != null)
				{
					gl_DtList.Clear();
				}
				else
				{
					this.gl_DtList = new System.Data.DataTable();

					{
						// 합계
						this.gl_DtList.Columns.Add("sum_amount", typeof(decimal)).DefaultValue = 0.00M;
						// 건수
						this.gl_DtList.Columns.Add("count_amount", typeof(decimal)).DefaultValue = 0.00M;

						// 식별코드
						this.gl_DtList.Columns.Add("ext_import_christ_type_code", typeof(string)).DefaultValue = System.DBNull.Value;
						// 대상
						this.gl_DtList.Columns.Add("ext_import_christ_type", typeof(string)).DefaultValue = System.DBNull.Value;


						// 보조키
						this.gl_DtList.Columns.Add("fi_add_var1", typeof(string)).DefaultValue = System.DBNull.Value;
						// 교인의 시리얼
						this.gl_DtList.Columns.Add("fi_debtor_cm_seq", typeof(long)).DefaultValue = System.DBNull.Value;


						// 교인의 시리얼
						this.gl_DtList.Columns.Add("cm_seq", typeof(string)).DefaultValue = System.DBNull.Value;
						// 교인의 코드
						this.gl_DtList.Columns.Add("cm_code", typeof(string)).DefaultValue = System.DBNull.Value;
						// 이름
						this.gl_DtList.Columns.Add("cm_name", typeof(string)).DefaultValue = System.DBNull.Value;
						// 성별
						this.gl_DtList.Columns.Add("cm_gender", typeof(string)).DefaultValue = System.DBNull.Value;
						// 생일
						this.gl_DtList.Columns.Add("cm_birthday", typeof(string)).DefaultValue = System.DBNull.Value;
						this.gl_DtList.Columns.Add("cm_family_parther_cm_name", typeof(string)).DefaultValue = System.DBNull.Value;
						// 보조키
						this.gl_DtList.Columns.Add("cm_add_var1", typeof(string)).DefaultValue = System.DBNull.Value;
					}
				}

				// Binding the DefaultView lets the grid follow every Clear and refill of the same
				// table without rebinding.
				finance_Offering_GridControl.ItemsSource = this.gl_DtList.DefaultView;
			}
			catch (Exception ex)
			{
				MessageBox.Show("코드 초기화에 실패하였습니다. 다시 시도하여 주세요 \n" + ex.Message, "ERROR", MessageBoxButton.OK, MessageBoxImage.Error);
			}
		}

		/// <summary>
		/// Resets every filter to its default: the week range for today, no account, all worship,
		/// all givers, and an empty name box that is re-enabled.
		/// </summary>
		void mUser_Search_InputData_Init()
		{
            dateTimeInitNow = DateTime.Now;

            // Offset 0 asks DayOfMoveWeekInfo for the week around today's yyyyMMdd date; the start
            // and end it returns become the search range.
            var dateInfo = new DayOfMoveWeekInfo(dateTimeInitNow.ToString("yyyyMMdd"), 0, true);

			dateEdit_Search_Start_IN_DATE.DateTime = dateInfo.getWeekStartDate();
			dateEdit_Search_END_IN_DATE.DateTime = dateInfo.getWeekEndDate();

			lookUpEditAccount.SelectedIndex = -1;
			lookUpEditAccount.EditValue = System.DBNull.Value;

			// Guarded so that resetting worship to index 0 does not trigger a query; callers run
			// the query themselves afterwards.
			this.is_Fire_CopmboEvent = true;
			comboBoxEdit_Search_WORSHIP.SelectedIndex = 0;
			this.is_Fire_CopmboEvent = false;

			comboBoxEdit_Debtor.SelectedIndex = 0;
			textEdit_Search_DEBTOR_CM_NAME.IsEnabled = true;
			textEdit_Search_DEBTOR_CM_NAME.Text = "";
		}
		#endregion

        /// <summary>
        /// Reads every filter control, runs mFinance_Import_Christ into gl_DtList, and rewrites the
        /// ten summary labels. It needs gl_DtList to exist, so mUser_Collection_Init must have run
        /// first.
        /// </summary>
        void mUser_ImportSummary_Select()
        {
            try
            {
                // The control is disabled, and the empty Invoke at ApplicationIdle blocks until
                // the dispatcher has drained pending work. This makes the disabled state render
                // before the synchronous query runs.
                this.IsEnabled = false;
                Dispatcher.Invoke(new ThreadStart(delegate
                {
                }), System.Windows.Threading.DispatcherPriority.ApplicationIdle);

                // Two-element list: the start date first, the end date second.
                var search_Date = new List<DateTime>();
                
                search_Date.Add(dateEdit_Search_Start_IN_DATE.DateTime);
                search_Date.Add(dateEdit_Search_END_IN_DATE.DateTime);


                // Each account level stays null unless an account row is selected and holds a
                // non-blank value at that level. Choosing a higher-level code therefore leaves the
                // deeper levels unfiltered.
                int? search_CD_D1 = null
                    , search_CD_D2 = null
                    , search_CD_D3 = null;

                if (lookUpEditAccount.SelectedIndex >= 0)
                {
                    DataRowView gDr_Temp = (System.Data.DataRowView)lookUpEditAccount.SelectedItem;

                    if (gDr_Temp["CD_D1"] != null
                        && gDr_Temp["CD_D1"] != System.DBNull.Value
                        && !string.IsNullOrWhiteSpace(gDr_Temp["CD_D1"].ToString()))
                    {
                        search_CD_D1 = (int)gDr_Temp["CD_D1"];
                    }

                    if (gDr_Temp["CD_D2"] != null
                        && gDr_Temp["CD_D2"] != System.DBNull.Value
                        && !string.IsNullOrWhiteSpace(gDr_Temp["CD_D2"].ToString()))
                    {
                        search_CD_D2 = (int)gDr_Temp["CD_D2"];
                    }

                    if (gDr_Temp["CD_D3"] != null
                        && gDr_Temp["CD_D3"] != System.DBNull.Value
                        && !string.IsNullOrWhiteSpace(gDr_Temp["CD_D3"].ToString()))
                    {
                        search_CD_D3 = (int)gDr_Temp["CD_D3"];
                    }
                }

                int? search_CD_SEQ_WORSHIP = null;
                // Index 0 is the all-worship row with CD_SEQ -1, so the filter applies only from
                // index 1 up.
                if (comboBoxEdit_Search_WORSHIP.SelectedIndex > 0
                    && comboBoxEdit_Search_WORSHIP.EditValue != null
                    && comboBoxEdit_Search_WORSHIP.EditValue != System.DBNull.Value
                    && !string.IsNullOrWhiteSpace(comboBoxEdit_Search_WORSHIP.EditValue.ToString()))
                {
                    search_CD_SEQ_WORSHIP = (int)comboBoxEdit_Search_WORSHIP.EditValue;
                }

                bool search_no_debtor_yn = false;
                string[] search_non_christ_code = null;
                string[] searchText_non_christ_name = null;
                if (comboBoxEdit_Debtor.SelectedIndex >= 0
                    && comboBoxEdit_Debtor.EditValue != null
                    && comboBoxEdit_Debtor.EditValue != System.DBNull.Value
                    && !string.IsNullOrWhiteSpace(comboBoxEdit_Debtor.EditValue.ToString()))
                {
                    // Quote and percent characters are removed, then the text is split on commas
                    // and each part is trimmed; for example " A, B " gives ["A", "B"]. Blank text
                    // leaves the array null, which the query receives as no name filter.
                    string gVal_input_Search_Name = textEdit_Search_DEBTOR_CM_NAME.Text.Trim().Replace("'", "").Replace("%", "");
                    string[] gDt_input_Search_Name = null;
                    if (!string.IsNullOrEmpty(gVal_input_Search_Name))
                    {
                        gDt_input_Search_Name = gVal_input_Search_Name.Split(',');

                        for (int sval_i = 0; sval_i < gDt_input_Search_Name.Length; sval_i++)
                        {
                            gDt_input_Search_Name[sval_i] = gDt_input_Search_Name[sval_i].Trim();
                        }
                    }

                    // "none" asks only for rows without a giver and ignores the names. "chirst"
                    // passes the names as member codes and "nomal" passes them as non-member
                    // names. "all", or any other value, passes them as both.
                    switch (comboBoxEdit_Debtor.EditValue.ToString())
                    {
                        case "none":
                            search_no_debtor_yn = true;
                            break;
                        case "chirst":
                            search_non_christ_code = gDt_input_Search_Name;
                            break;
                        case "nomal":
                            searchText_non_christ_name = gDt_input_Search_Name;
                            break;
                        case "all":
                        default:
                            search_non_christ_code = gDt_input_Search_Name;
                            searchText_non_christ_name = gDt_input_Search_Name;
                            break;
                    }
                }

                // Labels are zeroed before the query so that an empty result or a failed query
                // shows zeros instead of the previous totals.
                textBlock_c_all.Text = "0";
                textBlock_c_c.Text = "0";
                textBlock_c_n.Text = "0";
                textBlock_c_x.Text = "0";
                textBlock_c_e.Text = "0";

                textBlock_s_all.Text = CommUtility.Get_CurrencyPoint_Decimal_ToString(0.0M);
                textBlock_s_c.Text = CommUtility.Get_CurrencyPoint_Decimal_ToString(0.0M);
                textBlock_s_n.Text = CommUtility.Get_CurrencyPoint_Decimal_ToString(0.0M);
                textBlock_s_x.Text = CommUtility.Get_CurrencyPoint_Decimal_ToString(0.0M);
                textBlock_s_e.Text = CommUtility.Get_CurrencyPoint_Decimal_ToString(0.0M);

                // Emptied first so the query fills a clean table and rows from the last search do
                // not linger in the grid.
                gl_DtList.Clear();

                App.dbCmdHelper.mFinance_Import_Christ(gl_DtList, search_Date, search_CD_D1, search_CD_D2, search_CD_D3, search_CD_SEQ_WORSHIP,
                    null, search_no_debtor_yn, search_non_christ_code, searchText_non_christ_name);

                if (gl_DtList.Rows.Count > 0)
                {
                    int c_All = 0;
                    int c_c = 0;
                    int c_n_N = 0;
                    int c_n_X = 0;
                    int c_e = 0;

                    decimal a_All = 0.0M;
                    decimal a_c = 0.0M;
                    decimal a_n_N = 0.0M;
                    decimal a_n_X = 0.0M;
                    decimal a_e = 0.0M;

                    #region << 금액 구하기 >>

                    // Every row adds to the overall count and sum. A row whose
                    // ext_import_christ_type is null counts only there, and a value other than the
                    // three labels goes to the e bucket. For example, sums of 10000 (성도), 5000
                    // (일반) and 3000 (null type) give all 3 / 18000, c 1 / 10000, n 1 / 5000, and
                    // zero for x and e.
                    foreach (DataRowView rows in gl_DtList.DefaultView)
                    {
                        decimal dAmt = 0.0M;
                        if (rows["sum_amount"] != null
                            && (rows["sum_amount"] != System.DBNull.Value))
                        {
                            // A value TryParse cannot read leaves dAmt at 0, so the row is still
                            // counted but adds nothing to any sum.
                            decimal.TryParse(rows["sum_amount"].ToString(), out dAmt);
                        }

                        c_All += 1;
                        a_All += dAmt;

                        if (rows["ext_import_christ_type"] != null
                            && (rows["ext_import_christ_type"] != System.DBNull.Value))
                        {
                            switch (System.Convert.ToString(rows["ext_import_christ_type"]))
                            {
                                case "성도":
                                    c_c += 1;
                                    a_c += dAmt;
                                    break;
                                case "일반":
                                    c_n_N += 1;
                                    a_n_N += dAmt;
                                    break;
                                case "무기명":
                                    c_n_X += 1;
                                    a_n_X += dAmt;
                                    break;
                                default:
                                    c_e += 1;
                                    a_e += dAmt;
                                    break;
                            }
                        }
                    }
                    #endregion

                    #region << 화면에 디스플레이 >>

                    textBlock_c_all.Text = CommUtility.Get_CurrencyPoint_Integer_ToString(c_All);
                    textBlock_c_c.Text = CommUtility.Get_CurrencyPoint_Integer_ToString(c_c);
                    textBlock_c_n.Text = CommUtility.Get_CurrencyPoint_Integer_ToString(c_n_N);
                    textBlock_c_x.Text = CommUtility.Get_CurrencyPoint_Integer_ToString(c_n_X);
                    textBlock_c_e.Text = CommUtility.Get_CurrencyPoint_Integer_ToString(c_e);

                    textBlock_s_all.Text = CommUtility.Get_CurrencyPoint_Decimal_ToString(a_All);
                    textBlock_s_c.Text = CommUtility.Get_CurrencyPoint_Decimal_ToString(a_c);
                    textBlock_s_n.Text = CommUtility.Get_CurrencyPoint_Decimal_ToString(a_n_N);
                    textBlock_s_x.Text = CommUtility.Get_CurrencyPoint_Decimal_ToString(a_n_X);
                    textBlock_s_e.Text = CommUtility.Get_CurrencyPoint_Decimal_ToString(a_e);

                    #endregion
                }
            }
            catch (Exception ex)
            {
                // After the message, the finally block still re-enables the control, so a failed
                // search does not leave the screen disabled.
                MessageBox.Show("헌금자 리스트를 불러오는데 실패하였습니다. 다시 시도하여 주세요 \n" + ex.Message, "ERROR", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
            finally
            {
                this.IsEnabled = true;
                Dispatcher.Invoke(new ThreadStart(delegate
                {
                }), System.Windows.Threading.DispatcherPriority.ApplicationIdle);
            }
        }

		/// <summary>
		/// Shared by the week image buttons; the clicked Image's Name picks the action. ToDay sets
		/// start and end to today only. Now sets today and then falls through to the week step with
		/// offset 0. Next and Last shift the week around the current start date by +1 or -1. Every
		/// path ends in a new query.
		/// </summary>
		private void button_Search_MoveWeek_MouseUp(object sender, MouseButtonEventArgs e)
		{
			// Refreshes the shared App clock so that every branch here reads the current moment.
			App.appDateTimeNowInit = DateTime.Now;

			string sValue = "";
			sValue = ((Image)sender).Name.ToString();

			if (sValue == "button_Search_MoveWeek_ToDay")
			{
				dateEdit_Search_Start_IN_DATE.EditValue = App.appDateTimeNowInit.ToShortDateString();
				dateEdit_Search_END_IN_DATE.EditValue = App.appDateTimeNowInit.ToShortDateString();
			}
			else
			{
				if (sValue == "button_Search_MoveWeek_Now")
				{
					dateEdit_Search_Start_IN_DATE.EditValue = App.appDateTimeNowInit.ToShortDateString();
					dateEdit_Search_END_IN_DATE.EditValue = App.appDateTimeNowInit.ToShortDateString();
				}
				else
				{
					// Empty date boxes are filled with today first, so the week step below always
					// has a start date to work from.
					if (string.IsNullOrWhiteSpace(dateEdit_Search_Start_IN_DATE.Text))
					{
						dateEdit_Search_Start_IN_DATE.EditValue = App.appDateTimeNowInit.ToShortDateString();
						dateEdit_Search_END_IN_DATE.EditValue = App.appDateTimeNowInit.ToShortDateString();
					}

					if (string.IsNullOrWhiteSpace(dateEdit_Search_END_IN_DATE.Text))
					{
						dateEdit_Search_END_IN_DATE.EditValue = App.appDateTimeNowInit.ToShortDateString();
					}
				}

				DateTime dTime_ToDay = dateEdit_Search_Start_IN_DATE.DateTime;
				if (string.IsNullOrWhiteSpace(dTime_ToDay.ToShortDateString()))
				{
					MessageBox.Show("검색일자가 잘못되었습니다. 일자를 확인하신후\n다시 시도하여 주세요", "", MessageBoxButton.OK, MessageBoxImage.Information);
					return;
				}

				DateTime dTime_Start = dateEdit_Search_Start_IN_DATE.DateTime;
				string sDateTime_Start = dTime_Start.ToString("yyyyMMdd");


				DayOfMoveWeekInfo weekDate;
				switch (sValue)
				{
					case "button_Search_MoveWeek_Next":
						DateTime dt = dateEdit_Search_Start_IN_DATE.DateTime;
						// Only the start date is read, so the new range is the following week as
						// computed from the start date, whatever the current end date is.
						weekDate = new DayOfMoveWeekInfo(dt.ToString("yyyyMMdd"), 1, true);
						break;
					case "button_Search_MoveWeek_Last":
						DateTime dt_1 = dateEdit_Search_Start_IN_DATE.DateTime;
						weekDate = new DayOfMoveWeekInfo(dt_1.ToString("yyyyMMdd"), -1, true);
						break;
					default:
						weekDate = new DayOfMoveWeekInfo(dateEdit_Search_Start_IN_DATE.DateTime.ToString("yyyyMMdd"), 0, true);
						break;
				}

				// Both ends come from the same DayOfMoveWeekInfo instance, so the range always
				// matches one week as that helper defines it.
				dateEdit_Search_Start_IN_DATE.EditValue = weekDate.getWeekStartDate("-");
				dateEdit_Search_END_IN_DATE.EditValue = weekDate.getWeekEndDate("-");
			}

			mUser_ImportSummary_Select();
		}

		/// <summary>
		/// Month buttons. Now uses the current year and month. Next and Last take the start date's
		/// year and month and move one month either way, and any other name keeps that month. The
		/// range then spans the month given by MonthOfMoveMonthInfo, and the query reruns.
		/// </summary>
		private void button_Search_MoveMonth_MouseUp(object sender, MouseButtonEventArgs e)
		{
			App.appDateTimeNowInit = DateTime.Now;

			string sValue = "";
			sValue = ((Image)sender).Name.ToString();

			if (sValue == "button_Search_MoveMonth_Now")
			{
				var dateInfo = new MonthOfMoveMonthInfo(App.appDateTimeNowInit.Year, App.appDateTimeNowInit.Month, 0, true);
				dateEdit_Search_Start_IN_DATE.EditValue = dateInfo.getMonthStartDate("-");
				dateEdit_Search_END_IN_DATE.EditValue = dateInfo.getMonthEndDate("-");
			}
			else
			{
				// A missing start or end date replaces both with today, so the month step is then
				// based on the current month.
				if (string.IsNullOrWhiteSpace(dateEdit_Search_Start_IN_DATE.Text)
					|| string.IsNullOrWhiteSpace(dateEdit_Search_END_IN_DATE.Text))
				{
					dateEdit_Search_Start_IN_DATE.EditValue = App.appDateTimeNowInit.ToShortDateString();
					dateEdit_Search_END_IN_DATE.EditValue = App.appDateTimeNowInit.ToShortDateString();
				}

				DateTime dTime_ToDay = dateEdit_Search_Start_IN_DATE.DateTime;
				if (string.IsNullOrWhiteSpace(dTime_ToDay.ToShortDateString()))
				{
					MessageBox.Show("검색일자가 잘못되었습니다. 일자를 확인하신후\n다시 시도하여 주세요", "", MessageBoxButton.OK, MessageBoxImage.Information);
					return;
				}

				MonthOfMoveMonthInfo weekDate;
				switch (sValue)
				{
					case "button_Search_MoveMonth_Next":
                        DateTime dt = dateEdit_Search_Start_IN_DATE.DateTime;
						weekDate = new MonthOfMoveMonthInfo(dt.Year, dateEdit_Search_Start_IN_DATE.DateTime.Month, 1, true);
						break;
					case "button_Search_MoveMonth_Last":
                        DateTime dt_1 = dateEdit_Search_Start_IN_DATE.DateTime;
						weekDate = new MonthOfMoveMonthInfo(dt_1.Year, dateEdit_Search_Start_IN_DATE.DateTime.Month, -1, true);
						break;
					default:
                        DateTime dt_2 = dateEdit_Search_Start_IN_DATE.DateTime;
						weekDate = new MonthOfMoveMonthInfo(dt_2.Year, dateEdit_Search_Start_IN_DATE.DateTime.Month, 0, true);
						break;
				}

				dateEdit_Search_Start_IN_DATE.EditValue = weekDate.getMonthStartDate("-");
				dateEdit_Search_END_IN_DATE.EditValue = weekDate.getMonthEndDate("-");
			}

			mUser_ImportSummary_Select();
		}

		/// <summary>
		/// Year buttons follow the same pattern with YearOfMoveYearInfo. Now uses this year, and
		/// Next and Last shift the start date's year by one; for example, a start in year Y with
		/// Last gives the range for year Y-1.
		/// </summary>
		private void button_Search_MoveYear_MouseUp(object sender, MouseButtonEventArgs e)
		{
			App.appDateTimeNowInit = DateTime.Now;

			string sValue = "";
			sValue = ((Image)sender).Name.ToString();

			if (sValue == "button_Search_MoveYear_Now")
			{
				var dateInfo = new YearOfMoveYearInfo(App.appDateTimeNowInit.Year, 0);

				dateEdit_Search_Start_IN_DATE.EditValue = dateInfo.getYearStartDate("-");
				dateEdit_Search_END_IN_DATE.EditValue = dateInfo.getYearEndDate("-");
			}
			else
			{
				if (string.IsNullOrWhiteSpace(dateEdit_Search_Start_IN_DATE.Text)
					|| string.IsNullOrWhiteSpace(dateEdit_Search_END_IN_DATE.Text))
				{
					dateEdit_Search_Start_IN_DATE.EditValue = App.appDateTimeNowInit.ToShortDateString();
					dateEdit_Search_END_IN_DATE.EditValue = App.appDateTimeNowInit.ToShortDateString();
				}

				DateTime dTime_ToDay = dateEdit_Search_Start_IN_DATE.DateTime;
				if (string.IsNullOrWhiteSpace(dTime_ToDay.ToShortDateString()))
				{
					MessageBox.Show("검색일자가 잘못되었습니다. 일자를 확인하신후\n다시 시도하여 주세요", "", MessageBoxButton.OK, MessageBoxImage.Information);
					return;
				}

				YearOfMoveYearInfo weekDate;
				switch (sValue)
				{
					case "button_Search_MoveYear_Next":
                        DateTime dt = dateEdit_Search_Start_IN_DATE.DateTime;
						weekDate = new YearOfMoveYearInfo(dt.Year, 1);
						break;
					case "button_Search_MoveYear_Last":
                        DateTime dt_1 = dateEdit_Search_Start_IN_DATE.DateTime;
						weekDate = new YearOfMoveYearInfo(dt_1.Year, -1);
						break;
					default:
						weekDate = new YearOfMoveYearInfo(dateEdit_Search_Start_IN_DATE.DateTime.Year, 0);
						break;
				}

				dateEdit_Search_Start_IN_DATE.EditValue = weekDate.getYearStartDate("-");
				dateEdit_Search_END_IN_DATE.EditValue = weekDate.getYearEndDate("-");
			}

			mUser_ImportSummary_Select();
		}


		#region << 그리드 내부 컨트롤 >>

		/// <summary>
		/// Exports what the table view shows to an XLS file the user chooses. Nothing is written if
		/// the grid is empty or the dialog is cancelled.
		/// </summary>
		private void button_Default_ExcelOut_Click(object sender, RoutedEventArgs e)
		{
			if (this.finance_Offering_GridControl.ItemsSource == null
				|| ((System.Data.DataView)this.finance_Offering_GridControl.ItemsSource).Count == 0)
			{
				MessageBox.Show("출력할 데이터가 없습니다.", "");
				return;
			}

			Microsoft.Win32.SaveFileDialog gDlg_Temp = new Microsoft.Win32.SaveFileDialog();
			// The default name is List_ plus today's short date string, whose format follows the
			// current culture.
			gDlg_Temp.FileName = "List_" + DateTime.Now.ToShortDateString(); // 기본 파일 이름
			gDlg_Temp.DefaultExt = ".xls"; // 기본 파일 확장자
			var result = gDlg_Temp.ShowDialog();

			string msg = @"C:\save001";
			if (result == true)
			{
				msg = gDlg_Temp.FileName;
				// TextExportMode.Value writes the underlying cell values rather than their
				// formatted display text, so amounts stay numeric in the sheet.
				finance_Offering_TableView.ExportToXls(msg,
					new XlsExportOptions()
					{
						TextExportMode = TextExportMode.Value,
					}
				);
			}

		}

		private void button_Default_Close_Click(object sender, RoutedEventArgs e)
		{
            // Closes this page through the shared page host, using its OpenLayoutContent key.
            CommUtility.fCloseDxPage(OpenLayoutContent.OpenFinanceChristianList);
		}

		private void button_Search_Import_List_Click(object sender, RoutedEventArgs e)
		{
			mUser_ImportSummary_Select();
		}

		/// <summary>
		/// Resets all filters and then queries, unlike refresh, which also rebuilds the pickers.
		/// </summary>
		private void button_DefaultTop_Christ_ReSelect_Click(object sender, RoutedEventArgs e)
		{
			this.mUser_Search_InputData_Init();
			this.mUser_ImportSummary_Select();
		}

		/// <summary>
		/// Clears the account filter without querying; the next search drops the account condition.
		/// </summary>
		private void buttonInfo_Clear_AccountEdit_Click(object sender, RoutedEventArgs e)
		{
			lookUpEditAccount.SelectedIndex = -1;
			lookUpEditAccount.EditValue = null;
		}

		/// <summary>
		/// Enter runs the search at once; the name box and both combos use the same pattern.
		/// </summary>
		private void lookUpEditAccount_PreviewKeyUp(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.Return)
			{
				mUser_ImportSummary_Select();
			}
		}

		/// <summary>
		/// Disables the name box for "none", since names are ignored for anonymous-only searches,
		/// and enables it for every other choice. Returns early while the name box field is not yet
		/// assigned.
		/// </summary>
		private void comboBoxEdit_Debtor_SelectedIndexChanged(object sender, RoutedEventArgs e)
		{
			if (textEdit_Search_DEBTOR_CM_NAME == null)
			{
				return;
			}

			string sValue = comboBoxEdit_Debtor.EditValue.ToString();
			switch (sValue)
			{
				case "none":
					this.textEdit_Search_DEBTOR_CM_NAME.IsEnabled = false;
					return;
			}

			this.textEdit_Search_DEBTOR_CM_NAME.IsEnabled = true;
		}

		private void textEdit_Search_DEBTOR_CM_NAME_PreviewKeyDown(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.Return)
			{
				mUser_ImportSummary_Select();
			}
		}

		private void comboBoxEdit_Search_WORSHIP_PreviewKeyUp(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.Return)
			{
				mUser_ImportSummary_Select();
			}
		}

		private void comboBoxEdit_Debtor_PreviewKeyUp(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.Return)
			{
				mUser_ImportSummary_Select();
			}
		}

		/// <summary>
		/// A user change to the worship combo runs the query at once. A change while
		/// is_Fire_CopmboEvent is set is consumed once and clears the flag.
		/// </summary>
		private void comboBoxEdit_Search_WORSHIP_SelectedIndexChanged(object sender, RoutedEventArgs e)
		{
			if (this.comboBoxEdit_Search_WORSHIP == null)
			{
				return;
			}
			else if (this.is_Fire_CopmboEvent)
			{
				this.is_Fire_CopmboEvent = false;
				return;
			}

			if (this.comboBoxEdit_Search_WORSHIP.SelectedIndex > -1)
			{
				this.mUser_ImportSummary_Select();
			}
		}
		#endregion

		/// <summary>
		/// Full reinit: rebuilds the pickers, clears and reuses gl_DtList, resets the filters and
		/// queries again.
		/// </summary>
		private void button_Default_Reflash_Click(object sender, RoutedEventArgs e)
		{
			fUserInitControl();
		}

        /// <summary>
        /// The None and LiteFree editions get a sign-up prompt, which opens a web page on Yes, and
        /// never reach the detail dialog.
        /// </summary>
        private void finance_Offering_TableView_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            switch (App.ThisVersion)
            {
                case SystemVersion.None:
                case SystemVersion.LiteFree:
                    if (MessageBoxResult.Yes == MessageBox.Show("유료버전만 이용하실수 있습니다.\n이용 신청 하시겠습니까?", "", MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No))
                    {
                        System.Diagnostics.Process.Start(@"https://elsafen.co.kr");
                    }
                    return;
                default:
                    break;
            }

            // Needs a focused row; with none, the handler does nothing.
            if (finance_Offering_GridControl.GetFocusedRow() == null)
            {
                return;
            }

            var gDr = (System.Data.DataRowView)finance_Offering_GridControl.GetFocusedRow();

            var openPopup = new PopFinanceOfferingChristianDetail();

            openPopup.search_date_s = dateEdit_Search_Start_IN_DATE.DateTime;
            openPopup.search_date_e = dateEdit_Search_END_IN_DATE.DateTime;

            // The worship code is passed only for a real worship (index above 0). For the
            // all-worship row it is null, while the display text still goes to search_class.
            if (comboBoxEdit_Search_WORSHIP.SelectedIndex > 0)
            {
                openPopup.search_class_code = comboBoxEdit_Search_WORSHIP.EditValue.ToString();
            }
            else
            {
                openPopup.search_class_code = null;
            }
            openPopup.search_class = comboBoxEdit_Search_WORSHIP.DisplayText.ToString();

            // The giver type and the row's member keys are copied as strings; DBNull cells become
            // empty strings through ToString.
            openPopup.search_type = gDr["ext_import_christ_type"].ToString();
            openPopup.search_type_code = gDr["ext_import_christ_type_code"].ToString();

            openPopup.search_unique = gDr["cm_seq"].ToString();
            openPopup.search_code = gDr["cm_code"].ToString();
            openPopup.search_name = gDr["cm_name"].ToString();
            openPopup.search_var1 = gDr["cm_add_var1"].ToString();

            // Page_Initialized is called after every search field is set and just before
            // ShowDialog.
            openPopup.Page_Initialized();
            openPopup.ShowDialog();
        }

        /// <summary>
        /// Reuses the double-click handler; passing null for the event args works because that
        /// handler never reads them.
        /// </summary>
        private void button_gridColumn_acc_view_Click(object sender, RoutedEventArgs e)
        {
            finance_Offering_TableView_MouseDoubleClick(finance_Offering_TableView, null);
        }
    }
}
