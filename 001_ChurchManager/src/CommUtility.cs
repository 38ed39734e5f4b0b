/*
 * Shared helpers for the WPF client, grouped by concern. They cover Korean lunisolar and
 * period-range date conversions, week-of-month numbering, lookups of the main DevExpress frame
 * window (to open, close or find document panels and to route Firebird connection failures),
 * builders that turn column values into SQL text fragments, DataTable sequence upkeep, currency
 * format masks, hashing and password-based Rijndael encryption, and WMI and DNS machine
 * identifiers. The class keeps no fields of its own. The shared state it touches is
 * App.appDateTimeNowInit, which fConvert_ToDayTo_XX refreshes from App.dbCmdHelper, and
 * App._CurrencyPoint, which selects every currency mask. The window helpers expect the main frame,
 * a window named "DxMainFrameWindow", to be open already; those that check the name do nothing or
 * return null without it.
 */
using System;
using System.Linq;
using System.Text;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Security.Cryptography;
using System.Management;
using System.Data.SqlClient;
using System.Data;
using System.Collections;
using System.IO;
using ChurchManager.ViewWindow;
using DevExpress.Xpf.Docking;
using DevExpress.Xpf.Grid;
using System.Net;
using System.Net.Sockets;
using ChurchManager.Library;
using FirebirdSql.Data.FirebirdClient;
using System.Data.Common;
using System.Net.Mail;
using System.Windows.Threading;

namespace ChurchManager
{
    /// <summary>
    /// 사용자 설정/환경/변수에 관한 모듈
    /// </summary>
    internal static class CommUtility
    {
        /// <summary>
        /// About 팝업화면
        /// </summary>
        public static void fPopAbout()
        {
        }

        /// <summary>
        /// 설정 팝업화면
        /// </summary>
        public static void fPopSetting()
        {
        }

        #region 날짜

        /// <summary>
        ///  Date를 받아 월일에 대하여 음력을 받는다
        /// </summary>
        /// <param name="argDate"></param>
        /// <returns></returns>
        public static String fConvertLunaToKorea_MonthDay(System.DateTime argDate)
        {
            // The KoreanLunisolarCalendar numbers months by their position in the lunar year, so
            // in a year with a leap month GetMonth can return 13, and months after the leap month
            // come out one higher than their usual number. This method passes that raw index
            // through unchanged. "0#" pads to two digits, so lunar month 3, day 7 gives "0307". A
            // date outside the calendar's supported range makes these calls throw
            // ArgumentOutOfRangeException.
            KoreanLunisolarCalendar koreanLunisolar = new KoreanLunisolarCalendar();

            int gj_mon = koreanLunisolar.GetMonth(argDate);
            return gj_mon.ToString("0#") + koreanLunisolar.GetDayOfMonth(argDate).ToString("0#");
        }

        /// <summary>
        ///  Date를 받아 년월일로 음력을 받는다
        /// </summary>
        /// <param name="argDate"></param>
        /// <returns></returns>
        public static String fConvertLunaToKorea_YearMonthDay(System.DateTime argDate)
        {
            KoreanLunisolarCalendar koreanLunisolar = new KoreanLunisolarCalendar();

            int gj_yaer = koreanLunisolar.GetYear(argDate);
            // "000#" pads the lunar year to four digits and the month and day to two each, giving
            // an eight-character yyyyMMdd string that carries the same raw month index described
            // above.
            return gj_yaer.ToString("000#") + koreanLunisolar.GetMonth(argDate).ToString("0#") + koreanLunisolar.GetDayOfMonth(argDate).ToString("0#");
        }

        /// <summary>
        /// 음력을 양력으로 바꿔주는 함수
        /// (윤달일 경우 음력을 일단 양력으로 바꾸고 한 달을 뺀다)
        /// </summary>
        /// <param name="argDateTime"></param>
        /// <returns></returns>
        public static System.DateTime fConvertLunaYangMum(System.DateTime argDateTime)
        {
            int year = 0;
            int month = 0;
            int day = 0;
            int leapMonth;

            KoreanLunisolarCalendar koreanLunisolar = new KoreanLunisolarCalendar();

            // The Gregorian argDateTime is read as lunar year, month index and day; its time of
            // day is not used.
            year = koreanLunisolar.GetYear(argDateTime);
            month = koreanLunisolar.GetMonth(argDateTime);
            day = koreanLunisolar.GetDayOfMonth(argDateTime);

            // More than 12 months means this lunar year contains a leap month, so month indexes at
            // or past it must be shifted back to the usual 1–12 numbering.
            if (koreanLunisolar.GetMonthsInYear(year) > 12)
            {
                // The leap month's index is one past the month it repeats, so subtracting one
                // gives it the same number as the ordinary month.
                if (koreanLunisolar.IsLeapMonth(year, month))
                {// 해당 월이 윤달이면  
                    --month;
                }
                else
                {
                    // Worked example: GetLeapMonth returns 5 when the leap month follows month 4.
                    // Index 7 becomes 6, and index 3 stays 3. Index 5 is itself the leap month and
                    // is handled by the branch above, becoming 4. This branch only sees non-leap
                    // months, so month >= leapMonth is only met by months after the leap.
                    leapMonth = koreanLunisolar.GetLeapMonth(year);
                    if (month >= leapMonth)
                    {
                        --month;
                    }
                }
            }
            // The lunar year, month and day are reused as numbers in DateTime's default calendar.
            // A lunar day such as 30 in month 2 has no such day there, and the constructor throws
            // ArgumentOutOfRangeException.
            System.DateTime newDateTime = new DateTime(year, month, day);

            return newDateTime;
        }

        /// <summary>
        /// 이동날짜에 따른 기준일을 타 날짜 값으로 변경
        /// return 0 : 시작날짜 , 1 : 종료날짜
        /// ToDay,nDay,pDay,ToWeek,nWeek,pWeek,ToMonth,nMonth,pMonth,ToYear,nYear,pYear
        /// </summary>
        /// <param name="argMoveDate"> 이동날짜</param>
        /// <param name="argDateTime">기준날짜</param>
        /// <returns></returns>
        public static string[] fConvert_ToDayTo_XX(String argMoveDate, System.DateTime argDateTime)
        {
            // Refreshes the shared App.appDateTimeNowInit from App.dbCmdHelper.get_ToDay() before
            // use. The ToDay, ToWeek, ToMonth and ToYear cases therefore follow that value and
            // ignore argDateTime, while the n and p cases step from argDateTime. Any other code
            // reading App.appDateTimeNowInit sees the new value after this call.
            App.appDateTimeNowInit = App.dbCmdHelper.get_ToDay();
            System.DateTime currentTime = App.appDateTimeNowInit;

            // Index 0 receives the period start and index 1 the end, both as yyyy-MM-dd text. An
            // argMoveDate outside the twelve keys below matches no case (matching is
            // case-sensitive), and both entries stay null.
            string[] currentTarget = new string[2];
            DayOfMoveWeekInfo dayWeekInfo;
            MonthOfMoveMonthInfo monthMonthInfo;
            YearOfMoveYearInfo yearYearInfo;
            switch (argMoveDate)
            {
                case "ToDay":   //금일 (오늘 / ToDay)
                    currentTarget[0] = currentTime.ToString("yyyy-MM-dd");
                    currentTarget[1] = currentTime.ToString("yyyy-MM-dd");
                    break;
                case "nDay":    //익일 (내일 / nDay)
                    // The day cases give the same text for start and end. AddDays rolls across
                    // month and year ends, so nDay on the last day of a month yields the first of
                    // the next month.
                    currentTarget[0] = argDateTime.AddDays(1).ToString("yyyy-MM-dd");
                    currentTarget[1] = argDateTime.AddDays(1).ToString("yyyy-MM-dd");
                    break;
                case "pDay":    //전일 (전일 / pDay)
                    currentTarget[0] = argDateTime.AddDays(-1).ToString("yyyy-MM-dd");
                    currentTarget[1] = argDateTime.AddDays(-1).ToString("yyyy-MM-dd");
                    break;
                case "ToWeek":  //금주 (이번주 / ToWeek)
                    // Each week case passes the date as yyyyMMdd with a week offset of 0, 1 or -1
                    // to DayOfMoveWeekInfo. It then reads that type's start and end with "-" as
                    // the separator, so the week boundaries are whatever DayOfMoveWeekInfo
                    // computes.
                    dayWeekInfo = new DayOfMoveWeekInfo(currentTime.ToString("yyyyMMdd"), 0, true);
                    currentTarget[0] = dayWeekInfo.getWeekStartDate("-");
                    currentTarget[1] = dayWeekInfo.getWeekEndDate("-");
                    break;
                case "nWeek":   //차주 (다음주/ NextWeek)
                    dayWeekInfo = new DayOfMoveWeekInfo(argDateTime.ToString("yyyyMMdd"), 1, true);
                    currentTarget[0] = dayWeekInfo.getWeekStartDate("-");
                    currentTarget[1] = dayWeekInfo.getWeekEndDate("-");
                    break;
                case "pWeek":   //전주 (전주 / PrewWeek)
                    dayWeekInfo = new DayOfMoveWeekInfo(argDateTime.ToString("yyyyMMdd"), -1, true);
                    currentTarget[0] = dayWeekInfo.getWeekStartDate("-");
                    currentTarget[1] = dayWeekInfo.getWeekEndDate("-");
                    break;
                case "ToMonth": //금월 (이번달 / ToMonth)
                    // ToMonth uses the refreshed date's year and month with offset 0. nMonth and
                    // pMonth below pass argDateTime's year and month with offset 1 or -1 to
                    // MonthOfMoveMonthInfo.
                    monthMonthInfo = new MonthOfMoveMonthInfo(currentTime.Year, currentTime.Month, 0, true);
                    currentTarget[0] = monthMonthInfo.getMonthStartDate("-");
                    currentTarget[1] = monthMonthInfo.getMonthEndDate("-");
                    break;
                case "nMonth":  //익월 (다음달 / nMonth)
                    monthMonthInfo = new MonthOfMoveMonthInfo(argDateTime.Year, argDateTime.Month, 1, true);
                    currentTarget[0] = monthMonthInfo.getMonthStartDate("-");
                    currentTarget[1] = monthMonthInfo.getMonthEndDate("-");
                    break;
                case "pMonth":  //전월 (전달/ pMonth)
                    monthMonthInfo = new MonthOfMoveMonthInfo(argDateTime.Year, argDateTime.Month, -1, true);
                    currentTarget[0] = monthMonthInfo.getMonthStartDate("-");
                    currentTarget[1] = monthMonthInfo.getMonthEndDate("-");
                    break;
                case "ToYear":  //금년 (올해 / ToYear)
                    // The year cases follow the same pattern through YearOfMoveYearInfo, which
                    // takes only a year and an offset.
                    yearYearInfo = new YearOfMoveYearInfo(currentTime.Year, 0);
                    currentTarget[0] = yearYearInfo.getYearStartDate("-");
                    currentTarget[1] = yearYearInfo.getYearEndDate("-");
                    break;
                case "nYear":   //익년 (내년 / nYear)
                    yearYearInfo = new YearOfMoveYearInfo(argDateTime.Year, 1);
                    currentTarget[0] = yearYearInfo.getYearStartDate("-");
                    currentTarget[1] = yearYearInfo.getYearEndDate("-");
                    break;
                case "pYear":   //전년 (작년 / pYear)
                    yearYearInfo = new YearOfMoveYearInfo(argDateTime.Year, -1);
                    currentTarget[0] = yearYearInfo.getYearStartDate("-");
                    currentTarget[1] = yearYearInfo.getYearEndDate("-");
                    break;
            }

            return currentTarget;
        }

        /// <summary>
        /// 기준 년월일을 시작요일 기준에 따라 표현(년월주)
        /// return : year, month, week, wWeekDate_T(기준일), wWeekDate_S(주 시작일), wWeekDate_E(주 종료일)
        /// </summary>
        /// <param name="arg_StartDayOfWeek">시작요일</param>
        /// <param name="year">기준년도</param>
        /// <param name="month">기준월</param>
        /// <param name="day">기준일</param>
        /// <returns></returns>
        public static System.Collections.Hashtable fConvert_ToDayTo_MonthInWeeks(DayOfWeek? arg_StartDayOfWeek, int year, int month, int day)
        {
            // A null start day falls back to Sunday. StartDay only feeds GetWeekOfYear below. The
            // week bounds read at 216 and 217 come from DayOfMoveWeekInfo, which does not receive
            // StartDay.
            var StartDay = System.DayOfWeek.Sunday;
            if (arg_StartDayOfWeek.HasValue)
            {
                StartDay = arg_StartDayOfWeek.Value;
            }
            Hashtable hargValue = new Hashtable();

            // An impossible year, month and day combination throws ArgumentOutOfRangeException
            // here. The date is returned unchanged under wWeekDate_T.
            DateTime dtm_T = new DateTime(year, month, day);
            DayOfMoveWeekInfo dayWeekInfo = new DayOfMoveWeekInfo(dtm_T.ToString("yyyyMMdd"), 0, true);

            // These overloads without a separator return DateTime values for the week holding the
            // base date (offset 0).
            DateTime cal_S = dayWeekInfo.getWeekStartDate();
            DateTime cal_E = dayWeekInfo.getWeekEndDate();
            int result_year = 0;
            int result_month = 0;
            int result_week = 0;

            // Week numbers come from the current culture's calendar. With the FirstDay rule used
            // below, week 1 begins on January 1 and each later week begins on StartDay.
            System.Globalization.Calendar ClW = System.Globalization.CultureInfo.CurrentCulture.Calendar;

            // A week lying entirely inside one month is numbered within that month. A month owns
            // the week holding its 1st only when that 1st falls from Sunday to Wednesday. For
            // Sunday-started weeks, that means at least four of that week's days are in the month.
            if (cal_S.Month == cal_E.Month)
            {
                DateTime cal = new DateTime(cal_S.Year, cal_S.Month, cal_S.Day);
                DateTime cal2 = new DateTime(cal_S.Year, cal_S.Month, 1);
                int addWeekValue = 0;

                // 첫 시작일이 월 속해 있는지 검토
                DateTime cal3 = new DateTime(cal.Year, cal.Month, 1);
                // cal3 is the 1st of the start date's month. Its weekday decides whether the
                // partial first week counts as this month's week 1, which adds one to the
                // difference below.
                var week3 = ClW.GetDayOfWeek(cal3);
                switch (week3)
                {
                    case System.DayOfWeek.Sunday:
                    case System.DayOfWeek.Monday:
                    case System.DayOfWeek.Tuesday:
                    case System.DayOfWeek.Wednesday:
                        addWeekValue = 1;
                        break;
                }

                result_year = cal_S.Year;
                result_month = cal_S.Month;
                // Worked example with StartDay Sunday and a month whose 1st is a Tuesday: the week
                // starting Sunday the 6th is one week after the 1st, so 1 plus addWeekValue 1
                // gives week 2, because the week holding Tuesday the 1st is week 1. If the 1st
                // were a Thursday, addWeekValue is 0, the week starting Sunday the 4th is week 1,
                // and the partial first week belongs to the previous month.
                result_week = ClW.GetWeekOfYear(cal, System.Globalization.CalendarWeekRule.FirstDay, StartDay)
                                        - ClW.GetWeekOfYear(cal2, System.Globalization.CalendarWeekRule.FirstDay, StartDay)
                                        + addWeekValue;
            }
            else
            {
                bool isOnMonth = false;

                //마지막날이 속한 월이 들어가는지 검사 수요일부터 포함
                System.DayOfWeek week2 = ClW.GetDayOfWeek(new DateTime(cal_E.Year, cal_E.Month, 1));
                // For a week crossing two months, the weekday of the 1st of the end date's month
                // decides the owner. Sunday to Wednesday gives the week to the later month as its
                // week 1.
                switch (week2)
                {
                    case System.DayOfWeek.Sunday:
                    case System.DayOfWeek.Monday:
                    case System.DayOfWeek.Tuesday:
                    case System.DayOfWeek.Wednesday:
                        isOnMonth = true;
                        break;
                }
                if (isOnMonth)
                {
                    result_year = cal_E.Year;
                    result_month = cal_E.Month;
                    result_week = 1;
                }
                else
                {
                    // Otherwise the crossing week stays with the start date's month as its last
                    // week, numbered by the same difference-plus-adjustment formula as the
                    // single-month case.
                    DateTime cal = new DateTime(cal_S.Year, cal_S.Month, cal_S.Day);
                    DateTime cal2 = new DateTime(cal_S.Year, cal_S.Month, 1);
                    int addWeekValue2 = 0;

                    // 첫 시작일이 월 속해 있는지 검토
                    DateTime cal3 = new DateTime(cal.Year, cal.Month, 1);
                    System.DayOfWeek week3 = ClW.GetDayOfWeek(cal3);
                    switch (week3)
                    {
                        case System.DayOfWeek.Sunday:
                        case System.DayOfWeek.Monday:
                        case System.DayOfWeek.Tuesday:
                        case System.DayOfWeek.Wednesday:
                            addWeekValue2 = 1;
                            break;
                    }

                    result_year = cal_S.Year;
                    result_month = cal_S.Month;
                    result_week = ClW.GetWeekOfYear(cal, System.Globalization.CalendarWeekRule.FirstDay, StartDay)
                                        - ClW.GetWeekOfYear(cal2, System.Globalization.CalendarWeekRule.FirstDay, StartDay)
                                        + addWeekValue2;
                }

            }
            // Values are stored boxed (ints and DateTimes) under fixed string keys, so callers
            // must cast when reading them. Hashtable.Add throws on duplicate keys, but each key is
            // added once here.
            hargValue.Add("year", result_year);
            hargValue.Add("month", result_month);
            hargValue.Add("week", result_week);
            hargValue.Add("wWeekDate_T", dtm_T);
            hargValue.Add("wWeekDate_S", cal_S);
            hargValue.Add("wWeekDate_E", cal_E);
            return hargValue;
        }

        /// <summary>
        /// 기준 년월일 기준 해당 년도 일수 현황
        /// </summary>
        /// <param name="year">기준년도</param>
        /// <param name="base_Fmonth">기준월</param>
        /// <param name="base_Fday">기준일</param>
        public static void fConvert_ToYearInDays_Info(int year, int base_Fmonth, int base_Fday)
        {

        }
        #endregion

        #region 환경

        /// <summary>
        /// 강제로 프로그램을 종료를 한다. for프로퍼티
        /// </summary>
        public static void f_App_Terminate_Shutdown()
        {
            // Application.Current is null when no WPF Application object exists, and the call is
            // skipped then. Shutdown runs WPF's normal shutdown sequence, including its Exit
            // event.
            if (Application.Current != null)
            {
                Application.Current.Shutdown();
            }
        }

        /// <summary>
        /// 강제로 프로그램을 종료를 한다. for모든 using, close 처리가 된 상태에서
        /// System.Environment.Exit(0);
        /// </summary>
        public static void f_App_Terminate_Exit()
        {
            // Ends the process at once with exit code 0, without WPF's Shutdown sequence.
            // Connections and streams must therefore already be closed by the caller.
            System.Environment.Exit(0);
        }

        #endregion

        #region 네트워크

        /// <summary>
        /// 해당서버 자신의 IP주소를 가져온다.
        /// </summary>
        public static string[] fGet_LocalIP_All()
        {
            // Resolves this machine's own host name through DNS to obtain every address bound to
            // it.
            IPHostEntry host = Dns.GetHostEntry(Dns.GetHostName());

            // IP4 형식의 주소만 담을 변수
            string[] sIP = new String[host.AddressList.Length];

            // The result has one slot per resolved address, and only IPv4 slots are filled. IPv6
            // and other families leave null at their index, so callers must skip nulls. A host
            // listing one IPv6 and then one IPv4 address returns a null followed by the IPv4 text.
            for (int iRow = 0; iRow < host.AddressList.Length; iRow++)
            {
                if (host.AddressList[iRow].AddressFamily == AddressFamily.InterNetwork)
                    sIP[iRow] = host.AddressList[iRow].ToString();
            }

            return sIP;
        }

        /// <summary>
        /// 선택 된 도하문서 이동
        /// </summary>
        public static void fMoveDxPage(OpenLayoutContent argMoveContent)
        {
            // The main frame must be the first entry of Application.Current.Windows. If another
            // window is first, or the name differs, nothing happens.
            if (Application.Current.Windows.Count > 0 && Application.Current.Windows[0].Name.ToString() == "DxMainFrameWindow")
            {
                MainFrameWindow mainOpenWindow = (MainFrameWindow)Application.Current.Windows[0];

                // The first three cases do nothing. Each remaining case selects
                // ribbonPageChristian before calling fShowLayoutContent with the same value, so
                // the ribbon page matches the opened panel. Enum values not listed also do
                // nothing.
                switch (argMoveContent)
                {
                    case OpenLayoutContent.OpenFinanceReport:
                    case OpenLayoutContent.OpenBudgetStatistic:
                    case OpenLayoutContent.OpenLocalWorshipStatistic:
                        break;
                    case OpenLayoutContent.OpenOfferingStatistic:           //십일조(BU003)
                        mainOpenWindow.mainRibbon.SelectedPage = ((MainFrameWindow)Application.Current.Windows[0]).ribbonPageChristian;
                        mainOpenWindow.fShowLayoutContent(OpenLayoutContent.OpenOfferingStatistic); // BU003
                        break;
                    case OpenLayoutContent.OpenFinanceChristianList:        //교인재정조회(BU0031_View)
                        mainOpenWindow.mainRibbon.SelectedPage = ((MainFrameWindow)Application.Current.Windows[0]).ribbonPageChristian;
                        mainOpenWindow.fShowLayoutContent(OpenLayoutContent.OpenFinanceChristianList); // BU0031_View
                        break;
                    case OpenLayoutContent.OpenIncomStatistic:              // 수입집계(BU011)
                        mainOpenWindow.mainRibbon.SelectedPage = ((MainFrameWindow)Application.Current.Windows[0]).ribbonPageChristian;
                        mainOpenWindow.fShowLayoutContent(OpenLayoutContent.OpenIncomStatistic); // BU011
                        break;
                    case OpenLayoutContent.OpenPaymentStatistic:            //지출집계(BU012)
                        mainOpenWindow.mainRibbon.SelectedPage = ((MainFrameWindow)Application.Current.Windows[0]).ribbonPageChristian;
                        mainOpenWindow.fShowLayoutContent(OpenLayoutContent.OpenPaymentStatistic);// BU012
                        break;
                    case OpenLayoutContent.OpenFinanceStatistic:            //재정집계(BU013)
                        mainOpenWindow.mainRibbon.SelectedPage = ((MainFrameWindow)Application.Current.Windows[0]).ribbonPageChristian;
                        mainOpenWindow.fShowLayoutContent(OpenLayoutContent.OpenFinanceStatistic); // BU013
                        break;
                    case OpenLayoutContent.OpenChristianSetup:              //교우설정(SYS060)
                        mainOpenWindow.mainRibbon.SelectedPage = ((MainFrameWindow)Application.Current.Windows[0]).ribbonPageChristian;
                        mainOpenWindow.fShowLayoutContent(OpenLayoutContent.OpenChristianSetup); // SYS060
                        break;
                    case OpenLayoutContent.OpenFinanceSetup:                //재정설정(SYS061)
                        mainOpenWindow.mainRibbon.SelectedPage = ((MainFrameWindow)Application.Current.Windows[0]).ribbonPageChristian;
                        mainOpenWindow.fShowLayoutContent(OpenLayoutContent.OpenFinanceSetup); // SYS061
                        break;
                }

            }
        }

        /// <summary>
        /// 선택 된 도하문서 종료
        /// </summary>
        public static void fCloseDxPage(OpenLayoutContent argCloseLayoutContent)
        {
            // Same first-window guard as fMoveDxPage. Closing itself is left entirely to
            // fCloseLayoutContent.
            if (Application.Current.Windows.Count > 0 && Application.Current.Windows[0].Name.ToString() == "DxMainFrameWindow")
            {
                MainFrameWindow mainOpenWindow = (MainFrameWindow)Application.Current.Windows[0];
                mainOpenWindow.fCloseLayoutContent(argCloseLayoutContent);
            }
        }

        /// <summary>
        /// Appends to the error log on the system drive. The log is optional: a user without
        /// write access there, or any other failure to write, leaves it out silently.
        /// </summary>
        public static void fAppendErrorLog(string argText)
        {
            try
            {
                // AppendAllText creates the file when it is missing and writes argText exactly as
                // given, adding no line break or timestamp, so callers supply their own
                // separators. The path is fixed at the root of drive C.
                File.AppendAllText(@"c:\branovan-error.txt", argText);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Opens argFbCon and handles Firebird failures by server type. For a non-embedded server,
        /// the FbException's ErrorCode goes to the main frame's mSystem_Connect_Shutdown, and
        /// nothing is rethrown from this method. For the embedded server, a plain Exception
        /// carrying the FbException's message and its InnerException is thrown, so callers catch
        /// Exception rather than FbException.
        /// </summary>
        public static void fOpen_mSystem_DbConnect(FbConnection argFbCon, DataServerType argSqlDbType)
        {
            try
            {
                argFbCon.Open();
            }
            catch (FbException f)
            {
                // 내장형이 아닌 경우 일반 처리
                if (argSqlDbType != DataServerType.FbEmbed)
                {
                    // The first window is cast directly, with no name check. If a different window
                    // is first, this throws InvalidCastException from inside the catch block.
                    MainFrameWindow mainFram = (MainFrameWindow)Application.Current.Windows[0];
                    mainFram.mSystem_Connect_Shutdown(f.ErrorCode);
                }
                else
                {
                    throw new Exception(f.Message, f.InnerException);
                }
            }
        }

        /// <summary>
        /// Returns the first DocumentPanel in documentHostChristian whose Name equals argDocName
        /// (case-sensitive), or null when none matches or the main frame is not the first window.
        /// The foreach casts every item to DocumentPanel, so any other item type in the host throws
        /// InvalidCastException.
        /// </summary>
        public static DocumentPanel fGetDxDocument(string argDocName)
        {
            if (Application.Current.Windows.Count > 0 && Application.Current.Windows[0].Name.ToString() == "DxMainFrameWindow")
            {
                MainFrameWindow mainFram = (MainFrameWindow)Application.Current.Windows[0];
                string cnt = mainFram.documentHostChristian.Items.Count.ToString();
                foreach (DocumentPanel dp in mainFram.documentHostChristian.Items)
                    if (dp.Name == argDocName)
                    {
                        return dp;
                    }
            }
            return null;
        }

        /// <summary>
        /// The first window is tested directly, then every open window is scanned by name, and null
        /// is returned when none is named "DxMainFrameWindow". With no open windows, Windows[0]
        /// throws before the scan is reached.
        /// </summary>
        public static MainFrameWindow fGetMainFrameWindow()
        {
            if (Application.Current.Windows[0].Name.ToString() == "DxMainFrameWindow")
            {
                return ((MainFrameWindow)Application.Current.Windows[0]);
            }
            else
            {
                foreach (Window win in Application.Current.Windows)
                {
                    if (win.Name.ToString() == "DxMainFrameWindow")
                    {
                        return (MainFrameWindow)win;
                    }
                }
            }
            return null;
        }
        #endregion

        #region TEXTBOX유효성
        /// <summary>
        /// textbox일자형식 유효성검토
        /// </summary>
        /// <param name="argTg"></param>
        /// <param name="dateQueryString"></param>
        /// <returns></returns>
        public static bool fConvertDateQueryString(string argTg, out string dateQueryString)
        {
            // Trim runs before the emptiness check, so a null argTg throws NullReferenceException
            // instead of returning false.
            argTg = argTg.Trim();
            if (String.IsNullOrEmpty(argTg))
            {
                dateQueryString = "";
                return false;
            }

            int checkInt = 0;
            // Dots are turned into dashes, then all dashes are removed, leaving the remaining text
            // for an Int32 parse. An eight-digit yyyy.MM.dd or yyyy-MM-dd passes, but month and
            // day ranges are not checked, and a value above Int32.MaxValue fails. On success the
            // returned text has dots replaced by dashes, so dotted input comes back
            // dash-separated.
            if (Int32.TryParse(argTg.Replace(".", "-").Replace("-", ""), out checkInt))
            {
                dateQueryString = argTg.Replace(".", "-");
                return true;
            }

            dateQueryString = "";
            return false;
        }

        /// <summary>
        /// bool 값으로 넘어온 값을 Int로변경
        /// </summary>
        /// <param name="argBool"></param>
        /// <returns></returns>
        public static string fConvertStrBoolToQuery(Nullable<bool> argBool)
        {
            // Maps a tri-state bool to SQL literal text: no value gives a null reference (not the
            // text "null"), true gives "1" and false gives "0".
            if (!argBool.HasValue)
            {
                return null;
            }
            else if (argBool == true)
            {
                return "1";
            }
            else if (argBool == false)
            {
                return "0";
            }
            return null;
        }
        /// <summary>
        /// The non-nullable overload returns "1" for true and "0" for false.
        /// </summary>
        public static string fConvertStrBoolToQuery(bool argBool)
        {
            if (argBool == true)
            {
                return "1";
            }
            else if (argBool == false)
            {
                return "0";
            }
            return null;
        }
        /// <summary>
        /// "1" and "0" pass through unchanged, and "true" or "false" in any letter case map to "1"
        /// or "0". Anything else, including "" or " 1", returns null. A null argBool passes the
        /// first comparison and then throws NullReferenceException at ToUpper.
        /// </summary>
        public static string fConvertStrBoolToQuery(string argBool)
        {
            if (argBool == "1" || argBool == "0")
            {
                return argBool;
            }
            else if (argBool.ToUpper() == "TRUE")
            {
                return "1";
            }
            else if (argBool.ToUpper() == "FALSE")
            {
                return "0";
            }
            return null;
        }

        /// <summary>
        /// Text 숫자 유효성검사
        /// </summary>
        /// <param name="argValue"></param>
        /// <returns></returns>
        public static bool fCheckStrToNumeric(string argValue)
        {
            // Null and empty input are reported as not numeric.
            if (String.IsNullOrEmpty(argValue))
            {
                return false;
            }

            bool chk = false;

            // Every character must pass Char.IsNumber, which accepts any Unicode number character
            // (full-width digits, superscripts, fractions), not only 0 to 9. A sign, decimal
            // point, group separator or space makes the result false at the first such character.
            foreach (Char ch in argValue)
            {
                if (Char.IsNumber(ch))
                    chk = true;
                else
                {
                    chk = false;
                    break;
                }
            }

            return chk;
        }
        #endregion

        #region 데이터컨트롤

        /// <summary>
        /// True for null, DBNull, or an object whose ToString is empty; a whitespace-only string
        /// counts as not empty. The null test sits before ToString, so that call is never made on a
        /// null reference.
        /// </summary>
        public static bool fDataDbNullToEmpty(object argColumn)
        {
            if (argColumn == DBNull.Value ||
                argColumn == null ||
                String.IsNullOrEmpty(argColumn.ToString()))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// DataDB textbox string 넘어온값을 sql  value사용가능값으로 변경
        /// </summary>
        /// <param name="argColumn"></param>
        /// <param name="argSepar"></param>
        /// <returns></returns>
        public static string fDataDbStrToSqlValue(object argColumn, string argSepar)
        {
            // The object overloads share one pattern: argSepar is prefixed to the fragment, and a
            // blank separator becomes one space, so callers can join fragments with ", " or " and
            // ". Text is trimmed, wrapped in single quotes, and any single quote inside is
            // doubled. With separator "," the value it's gives ",'it''s'".
            if (argColumn == null)
                throw new System.Exception("수정할 데이터가 부족합니다. [1000]");

            if (String.IsNullOrWhiteSpace(argSepar))
                argSepar = " ";

            // DBNull writes a space and null after the separator, so separator "," gives ", null".
            // A null reference throws instead.
            if (argColumn == DBNull.Value)
                return string.Format("{0} null", argSepar);
            else
                return string.Format("{0}'{1}'", argSepar, argColumn.ToString().Trim().Replace("'", "''"));
        }

        /// <summary>
        /// DataDB textbox string 구분자 및 DataColumnName이 있는 상태로Sql Value로 형식변경
        /// </summary>
        /// <param name="argColumn"></param>
        /// <param name="argColumnName"></param>
        /// <param name="argSepar"></param>
        /// <returns></returns>
        public static string fDataDbStrToSqlValue(object argColumn, string argColumnName, string argSepar)
        {
            // Produces "{separator}{column} = 'value'" for SET or WHERE lists. Separator ", ",
            // column NAME and value a'b give ", NAME = 'a''b'". The column name is used as given,
            // without trimming.
            if (argColumn == null)
                throw new System.Exception("수정할 데이터가 부족합니다. [E311]");
            if (String.IsNullOrWhiteSpace(argColumnName))
                throw new System.Exception("수정할 데이터 컬럼이 부족합니다. [E312]");

            if (String.IsNullOrWhiteSpace(argSepar))
                argSepar = " ";

            if (argColumn == DBNull.Value)
                return string.Format("{0}{1} = null", argSepar, argColumnName);
            else
                return string.Format("{0}{1} = '{2}'", argSepar, argColumnName, argColumn.ToString().Trim().Replace("'", "''"));
        }

        /// <summary>
        /// DataDB textbox string 데이터 상태로Sql Value로 형식변경
        /// </summary>
        /// <param name="argData"></param>
        /// <param name="argSepar"></param>
        /// <param name="argColumnName"></param>
        /// <returns></returns>
        public static string fDataDbStrToSqlValue(string argData, string argSepar, string argColumnName)
        {
            // The parameter order differs from the object overload above: here the separator is
            // second and the column name third. A string first argument binds to this overload at
            // compile time, so passing the object overload's order with a string value puts the
            // column name where the separator goes. The column name is trimmed here.
            if (argData == null)
                throw new System.Exception("수정할 데이터가 부족합니다. [1000]");

            if (String.IsNullOrWhiteSpace(argColumnName))
                throw new System.Exception("수정할 컬럼명이 없습니다. [1001]");

            if (String.IsNullOrWhiteSpace(argSepar))
                argSepar = " ";

            return string.Format("{0}{1} = '{2}'", argSepar, argColumnName.Trim(), argData.Trim().Replace("'", "''"));
        }

        /// <summary>
        /// DataDB textbox int 넘어온값을 sql  value사용가능값으로 변경
        /// </summary>
        /// <param name="argColumn"></param>
        /// <param name="argSepar"></param>
        /// <returns></returns>
        public static string fDataDbIntToSqlValue(object argColumn, string argSepar)
        {
            // Numbers are written unquoted, using the value's ToString in the current culture,
            // trimmed. Both null and DBNull give the separator followed by " null", whereas the
            // three-argument object overload throws on null.
            if (String.IsNullOrWhiteSpace(argSepar))
                argSepar = " ";

            if (argColumn == DBNull.Value || argColumn == null)
                return string.Format("{0} null", argSepar);
            else
                return string.Format("{0}{1}", argSepar, argColumn.ToString().Trim().Replace("'", "''"));
        }

        /// <summary>
        /// DataDB textbox Int 넘어온값을 sql value사용가능값으로 변경
        /// </summary>
        /// <param name="argColumn"></param>
        /// <param name="argColumnName"></param>
        /// <param name="argSepar"></param>
        /// <returns></returns>
        public static string fDataDbIntToSqlValue(object argColumn, string argColumnName, string argSepar)
        {
            // Gives "{separator}{column} = value" without quotes. A null argColumn throws E321,
            // while DBNull writes "= null".
            if (argColumn == null)
                throw new System.Exception("수정할 데이터가 부족합니다. [E321]");
            if (String.IsNullOrWhiteSpace(argColumnName))
                throw new System.Exception("수정할 데이터 컬럼이 부족합니다. [E322]");

            if (String.IsNullOrWhiteSpace(argSepar))
                argSepar = " ";

            if (argColumn == DBNull.Value)
                return string.Format("{0}{1} = null", argSepar, argColumnName);
            else
                return string.Format("{0}{1} = {2}", argSepar, argColumnName, argColumn.ToString().Trim().Replace("'", "''"));
        }

        /// <summary>
        /// DataDB textbox int 데이터 상태로 Sql Value 형식변경
        /// </summary>
        /// <param name="argData"></param>
        /// <param name="argSepar"></param>
        /// <param name="argColumnName"></param>
        /// <returns></returns>
        public static string fDataDbIntToSqlValue(int argData, string argSepar, string argColumnName)
        {
            // An int argument binds here rather than to the object overload, so the order is
            // separator then column name, as in the string overload. The column name is trimmed.
            if (String.IsNullOrWhiteSpace(argColumnName))
                throw new System.Exception("수정할 컬럼명이 없습니다. [1011]");

            if (String.IsNullOrWhiteSpace(argSepar))
                argSepar = " ";

            return string.Format("{0}{1} = {2}", argSepar, argColumnName.Trim(), argData.ToString().Trim().Replace("'", "''"));
        }

        /// <summary>
        /// DataDB textbox bool 넘어온값을 sql value사용가능값으로 변경
        /// </summary>
        /// <param name="argColumn"></param>
        /// <param name="argSepar"></param>
        /// <returns></returns>
        public static string fDataDbBoolToSqlValue(object argColumn, string argSepar)
        {
            if (String.IsNullOrWhiteSpace(argSepar))
                argSepar = " ";

            // Null and DBNull give the separator followed directly by null, with no space between
            // them.
            if (argColumn == null || argColumn == DBNull.Value)
                return string.Format("{0}null", argSepar);

            // Unboxing to bool only works for a boxed bool. A string such as "True" or an int 1
            // throws InvalidCastException.
            if ((bool)argColumn) //true, false
                return string.Format("{0}1", argSepar);
            else
                return string.Format("{0}0", argSepar);
        }

        /// <summary>
        /// DataDB textbox Bool 넘어온값을 sql value사용가능값으로 변경
        /// </summary>
        /// <param name="argColumn"></param>
        /// <param name="argColumnName"></param>
        /// <param name="argSepar"></param>
        /// <returns></returns>
        public static string fDataDbBoolToSqlValue(object argColumn, string argColumnName, string argSepar)
        {
            // Writes "{separator}{column} = 1" or "= 0". A null argColumn throws E331, DBNull
            // writes "= null", and anything other than a boxed bool fails at the cast.
            if (argColumn == null)
                throw new System.Exception("수정할 데이터가 부족합니다. [E331]");
            if (String.IsNullOrWhiteSpace(argColumnName))
                throw new System.Exception("수정할 데이터 컬럼이 부족합니다. [E332]");

            if (String.IsNullOrWhiteSpace(argSepar))
                argSepar = " ";

            if (argColumn == null || argColumn == DBNull.Value)
                return string.Format("{0}{1} = null", argSepar, argColumnName);

            if ((bool)argColumn) //true, false
                return string.Format("{0}{1} = 1", argSepar, argColumnName);
            else
                return string.Format("{0}{1} = 0", argSepar, argColumnName);
        }

        /// <summary>
        /// DataDB textbox bool 데이터 상태로 Sql Value 형식변경
        /// </summary>
        /// <param name="argData"></param>
        /// <param name="argSepar"></param>
        /// <param name="argColumnName"></param>
        /// <returns></returns>
        public static string fDataDbBoolToSqlValue(bool argData, string argSepar, string argColumnName)
        {
            // Unlike the object overloads, this one puts a space between the separator and the
            // trimmed column name, so separator "," and column FLAG give ", FLAG = 1".
            if (String.IsNullOrWhiteSpace(argColumnName))
                throw new System.Exception("수정할 컬럼명이 없습니다. [1021]");

            if (String.IsNullOrWhiteSpace(argSepar))
                argSepar = " ";

            if (argData) //true, false
                return string.Format("{0} {1} = 1", argSepar, argColumnName.Trim());
            else
                return string.Format("{0} {1} = 0", argSepar, argColumnName.Trim());
        }

        /// <summary>
        /// DataDB textbox DateTime 넘어온값을 sql value 사용가능값으로 변경
        /// </summary>
        /// <param name="argColumn"></param>
        /// <param name="argSepar"></param>
        /// <returns></returns>
        public static string fDataDbDateTimeToSqlValue(object argColumn, string argSepar)
        {
            // DateTime values are quoted in 24-hour "yyyy-MM-dd HH:mm:ss" form, where ':' in a
            // custom format is the current culture's time separator. Null, DBNull, or a value
            // whose text is blank give " null". A value that is not a boxed DateTime, such as a
            // date string, throws InvalidCastException at the cast.
            if (String.IsNullOrWhiteSpace(argSepar))
                argSepar = " ";

            if (argColumn == DBNull.Value || argColumn == null || String.IsNullOrWhiteSpace(argColumn.ToString()))
                return string.Format("{0} null", argSepar);

            return string.Format("{0}'{1}'", argSepar, ((DateTime)argColumn).ToString("yyyy-MM-dd HH:mm:ss"));
        }

        /// <summary>
        /// DataDB textbox DateTime 넘어온값을 sql value 사용가능값으로 변경
        /// </summary>
        /// <param name="argColumn"></param>
        /// <param name="argColumnName"></param>
        /// <param name="argSepar"></param>
        /// <returns></returns>
        public static string fDataDbDateTimeToSqlValue(object argColumn, string argColumnName, string argSepar)
        {
            // The value form puts a space after the separator and trims the column name; the null
            // form does neither. With the default one-space separator and column D, the results
            // are "  D = '…'" and " D = null".
            if (argColumn == null)
                throw new System.Exception("수정할 데이터가 부족합니다. [E341]");
            if (String.IsNullOrWhiteSpace(argColumnName))
                throw new System.Exception("수정할 데이터 컬럼이 부족합니다. [E342]");

            if (String.IsNullOrWhiteSpace(argSepar))
                argSepar = " ";

            if (argColumn == null || argColumn == DBNull.Value)
                return string.Format("{0}{1} = null", argSepar, argColumnName);

            return string.Format("{0} {1} = '{2}'", argSepar, argColumnName.Trim(), ((DateTime)argColumn).ToString("yyyy-MM-dd HH:mm:ss"));
        }
        /// <summary>
        /// DataDB textbox DateTime 데이터 상태로 Sql Value 형식변경
        /// </summary>
        /// <param name="argData"></param>
        /// <param name="argSepar"></param>
        /// <param name="argColumnName"></param>
        /// <returns></returns>
        public static string fDataDbDateTimeToSqlValue(DateTime argData, string argSepar, string argColumnName)
        {
            // A DateTime struct argument binds here, so the separator is second and the column
            // name third.
            if (String.IsNullOrWhiteSpace(argColumnName))
                throw new System.Exception("수정할 컬럼명이 없습니다. [1031]");

            if (String.IsNullOrWhiteSpace(argSepar))
                argSepar = " ";

            return string.Format("{0} {1} = '{2}'", argSepar, argColumnName.Trim(), argData.ToString("yyyy-MM-dd HH:mm:ss"));
        }

        /// <summary>
        /// DataDB textbox DateTime 넘어온값을 sql value 사용가능값으로 변경
        /// </summary>
        /// <param name="argColumn"></param>
        /// <param name="argSepar"></param>
        /// <returns></returns>
        public static string fDataDbDateToSqlValue(object argColumn, string argSepar)
        {
            // Same as fDataDbDateTimeToSqlValue, but only the date part is written, so any time of
            // day on the same day produces the same 'yyyy-MM-dd' text.
            if (String.IsNullOrWhiteSpace(argSepar))
                argSepar = " ";

            if (argColumn == DBNull.Value || argColumn == null || String.IsNullOrWhiteSpace(argColumn.ToString()))
                return string.Format("{0} null", argSepar);

            return string.Format("{0}'{1}'", argSepar, ((DateTime)argColumn).ToString("yyyy-MM-dd"));
        }

        /// <summary>
        /// DataDB textbox DateTime 넘어온값을 sql value 사용가능값으로 변경
        /// </summary>
        /// <param name="argColumn"></param>
        /// <param name="argColumnName"></param>
        /// <param name="argSepar"></param>
        /// <returns></returns>
        public static string fDataDbDateToSqlValue(object argColumn, string argColumnName, string argSepar)
        {
            // Uses the same E341 and E342 messages as the DateTime overload, so the message alone
            // does not show which helper raised it.
            if (argColumn == null)
                throw new System.Exception("수정할 데이터가 부족합니다. [E341]");
            if (String.IsNullOrWhiteSpace(argColumnName))
                throw new System.Exception("수정할 데이터 컬럼이 부족합니다. [E342]");

            if (String.IsNullOrWhiteSpace(argSepar))
                argSepar = " ";

            if (argColumn == null || argColumn == DBNull.Value)
                return string.Format("{0}{1} = null", argSepar, argColumnName);

            return string.Format("{0} {1} = '{2}'", argSepar, argColumnName.Trim(), ((DateTime)argColumn).ToString("yyyy-MM-dd"));
        }
        #endregion

        #region DataTable 처리
        /// <summary>
        /// 테이블내에서 해당 컬럼의 숫자가 가장큰값을 int형으로 넘겨준다.
        /// </summary>
        /// <param name="argDt"></param>
        /// <param name="argColumn"></param>
        /// <returns></returns>
        public static int fDataTableSearchMaxNo(System.Data.DataTable argDt, string argColumn, int argStartNo, int argAddNum)
        {
            // Walks DefaultView, so only rows passing the view's current RowFilter and row-state
            // filter count. Each value is unboxed as int, so DBNull or a long or decimal column
            // throws InvalidCastException. argStartNo acts as a floor: values 3, 7 and 5 with
            // start 0 and add 1 give 8, and an empty view returns start plus add, 0 + 1 = 1.
            if (argDt == null || String.IsNullOrWhiteSpace(argColumn))
                throw new System.Exception("인자가 부족합니다. [System 2001]");

            foreach (System.Data.DataRowView dv in argDt.DefaultView)
            {
                if ((int)dv[argColumn] > argStartNo)
                {
                    argStartNo = (int)dv[argColumn];
                }
            }

            argStartNo += argAddNum;
            return argStartNo;
        }

        /// <summary>
        ///  datarow에 컬럼값이 숫자인 항목 재처리
        /// </summary>
        /// <param name="argdv"></param>
        /// <param name="argSortColumn"></param>
        public static void fDataTableReSort(DataView argdv, string argSortColumn)
        {
            // Renumbers from 1 to Count in the view's current Sort and RowFilter order, writing
            // into the underlying rows. Rows hidden by the filter keep their old numbers.
            for (int iRow = 0; iRow < argdv.Count; iRow++)
            {
                argdv[iRow].Row[argSortColumn] = iRow + 1;
            }
        }

        public static void fDataTableReSort(DataTable argdv, string argSortColumn)
        {
            // Follows the Rows collection order, which ignores any view sort. A row marked Deleted
            // that is still in Rows throws DeletedRowInaccessibleException when written.
            for (int iRow = 0; iRow < argdv.Rows.Count; iRow++)
            {
                argdv.Rows[iRow][argSortColumn] = iRow + 1;
            }
        }

        /// <summary>
        /// 테이블에 해당no를 기준한 이전값과 다음값을 가져오때 가장 최상위 최하위 순번을 확인하여 바로 위 순번값을 반환한다.
        /// </summary>
        /// <param name="argView"></param>
        /// <param name="argRow"></param>
        /// <param name="argColumn"></param>
        /// <param name="argAction"></param>
        /// <returns></returns>
        public static System.Data.DataRowView fDataTableNextPrewSeq(DataView argView, DataRow argRow, string argColumn, ChristMoveAction argAction)
        {
            // Finds the row that sits next to argRow in the direction of the move within a
            // sequence column that may contain gaps, such as a neighbour to swap numbers with.
            System.Data.DataRowView returnDataRowView = null;

            // Only Up and Down are handled; any other action returns null without touching the
            // view.
            if (argAction != ChristMoveAction.Up && argAction != ChristMoveAction.Down)
            {
                return returnDataRowView;
            }

            // argRow's value is unboxed as int, and the comparison loop below unboxes too, so the
            // column must hold int values; the max scan alone parses text.
            int seq = (int)argRow[argColumn];
            // maxSeq starts at 1 and ends as the largest sequence in the view, bounding the search
            // below.
            int maxSeq = 1;

            foreach (System.Data.DataRowView dv in argView)
            {
                if (int.Parse(dv[argColumn].ToString()) >= maxSeq)
                {
                    maxSeq = int.Parse(dv[argColumn].ToString());
                }
            }


            // Steps one number at a time from argRow's sequence and returns the first view row
            // holding that number, so gaps are skipped. With sequences 1, 2 and 5, moving 2 down
            // checks 3 and 4, then returns the row with 5. Moving 1 up checks 0, finds nothing,
            // sees 0 < 1 and returns null. The bounds test ends the loop once the number leaves 1
            // to maxSeq.
            while (true)
            {
                switch (argAction)
                {
                    case ChristMoveAction.Up:
                        seq--;
                        break;
                    case ChristMoveAction.Down:
                        seq++;
                        break;
                    default:
                        return returnDataRowView;
                }
                foreach (System.Data.DataRowView dv in argView)
                {
                    // When several rows share the target number, the first one in view order is
                    // returned.
                    if ((int)dv[argColumn] == seq)
                    {
                        return dv;
                    }
                }
                if (seq < 1 || seq > maxSeq)
                {
                    return returnDataRowView;
                }
            }
        }
        #endregion

        #region 숫자형 통화 표시
        /// <summary>
        /// 숫자형 통화표시 유무를 Devexpress Mask 형식으로 반환한다
        /// </summary>
        /// <returns></returns>
        public static string Get_CurrencyPoint_MaskTo_Devexpress()
        {
            // App._CurrencyPoint selects the decimal places for DevExpress numeric masks: "0.00"
            // gives two decimals, while "0" and any other value give none.
            switch (App._CurrencyPoint)
            {
                case "0":
                    return "###,###,###,###,##0";
                case "0.00":
                    return "###,###,###,###,##0.00";
                default:
                    return "###,###,###,###,##0";
            }
        }

        /// <summary>
        /// 숫자형 통화표시 유무를 ToString 형식으로 반환한다
        /// </summary>
        /// <returns></returns>
        public static string Get_CurrencyPoint_MaskTo_ToString()
        {
            // These are .NET custom format strings. With comma grouping and dot decimals,
            // 1234567.456 formats as "1,234,567" under "#,0" and as "1,234,567.46" under "#,0.00".
            switch (App._CurrencyPoint)
            {
                case "0":
                    return "#,0";
                case "0.00":
                    return "#,0.00";
                default:
                    return "#,0";
            }
        }

        public static string Get_CurrencyPoint_Decimal_ToString(decimal argGetValue)
        {
            string argMask = Get_CurrencyPoint_MaskTo_ToString();
            // Builds the format item "{0:#,0}" or "{0:#,0.00}" at run time and formats it with the
            // current culture. The integer overloads below also show ".00" when two decimals are
            // selected.
            return string.Format("{0:" + argMask + "}", argGetValue);
        }

        public static string Get_CurrencyPoint_Integer_ToString(int argGetValue)
        {
            string argMask = Get_CurrencyPoint_MaskTo_ToString();
            return string.Format("{0:" + argMask + "}", argGetValue);
        }

        public static string Get_CurrencyPoint_Integer_ToString(long argGetValue)
        {
            string argMask = Get_CurrencyPoint_MaskTo_ToString();
            return string.Format("{0:" + argMask + "}", argGetValue);
        }

        #endregion

        #region 시스템

        /// <summary>
        /// ActiveX 컨트롤 컨트
        /// </summary>
        /// <param name="browser"></param>
        /// <returns></returns>
        public static Object GetActiveXInstance(System.Windows.Controls.WebBrowser browser)
        {
            Object doc = browser.Document;
            System.Type t = browser.GetType();
            Object inst;
            // Reads the WebBrowser's non-public ActiveXInstance property through reflection.
            // InvokeMember throws MissingMethodException if the runtime type has no such property.
            inst = t.InvokeMember("ActiveXInstance",
                                           System.Reflection.BindingFlags.Instance |
                                           System.Reflection.BindingFlags.NonPublic |
                                           System.Reflection.BindingFlags.GetProperty,
                                           null, browser, new Object[] { });

            // The as cast yields null instead of throwing when the object does not support
            // SHDocVw.WebBrowser.
            return inst as SHDocVw.WebBrowser;
        }

        #endregion

        #region 보안 처리 모음
        /// <summary>
        /// MD5 보안처리
        /// </summary>
        /// <param name="argStr"></param>
        /// <returns></returns>
        public static string fConvertMD5(string argStr)
        {
            // Null or empty input returns "" without hashing.
            if (string.IsNullOrEmpty(argStr))
            {
                return "";
            }
            // The UTF-8 bytes are hashed with MD5, and the 16-byte digest becomes a 24-character
            // Base64 string ending in "==".
            byte[] bytes = (new UTF8Encoding()).GetBytes(argStr);
            MD5 md5 = new MD5CryptoServiceProvider();
            byte[] resultFirst = md5.ComputeHash(bytes);
            string resultEnd = Convert.ToBase64String(resultFirst); // BASE64 인코딩
            return resultEnd;
        }
        /// <summary>
        /// SHA_5 보안처리
        /// </summary>
        /// <param name="argStr"></param>
        /// <returns></returns>
        public static string fConvertSHA_5(string argStr)
        {
            // The two public wrappers differ only in the fixed text placed before and after the
            // input. The same text hashed through each gives different results, so a stored value
            // must be checked with the same wrapper that produced it.
            return fConvertSHA_5(argStr, "#4#", "#f#");
        }
        public static string fConvertSHA_5_Web(string argStr)
        {
            return fConvertSHA_5(argStr, "#9#", "#9#");
        }

        /// <summary>
        /// Computes SHA-512 over the UTF-8 bytes of prefix, input and suffix. The 64-byte digest
        /// becomes an 88-character Base64 string ending in "=="; empty input returns "" before any
        /// prefix or suffix is added.
        /// </summary>
        private static string fConvertSHA_5(string argStr, string argFastWord, string argLastWord)
        {
            if (string.IsNullOrEmpty(argStr))
            {
                return "";
            }
            byte[] bytes = (new UTF8Encoding()).
                               GetBytes(argFastWord + argStr + argLastWord);

            SHA512 sha = new SHA512CryptoServiceProvider();

            byte[] resultFirst = sha.ComputeHash(bytes);

            string resultEnd = Convert.ToBase64String(resultFirst); // BASE64 인코딩
            return resultEnd;
        }

        /// <summary>
        /// AES128 암호화
        /// </summary>
        /// <param name="Input"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        public static string AES_Encrypt128(String Input, string key)
        {
            // RijndaelManaged defaults to a 128-bit block, CBC mode and PKCS7 padding, and
            // AES_Decrypt128 relies on the same defaults.
            RijndaelManaged RijndaelCipher = new RijndaelManaged();

            // The plaintext is taken as UTF-16 little-endian bytes (Encoding.Unicode), and
            // decryption decodes with the same encoding.
            byte[] PlainText = System.Text.Encoding.Unicode.GetBytes(Input);
            // The salt is the ASCII digits of the key's length, so an 8-character key uses the
            // one-byte salt "8", and keys of equal length share a salt.
            byte[] Salt = System.Text.Encoding.ASCII.GetBytes(key.Length.ToString());

            // PasswordDeriveBytes yields one continuing byte stream: the first 32 bytes become the
            // key (256 bits) and the next 16 the IV. Decryption must draw them in the same order
            // and sizes. The same key string always yields the same key and IV, so equal
            // plaintexts encrypt to equal ciphertexts.
            PasswordDeriveBytes SecretKey = new PasswordDeriveBytes(key, Salt);
            //Creates a symmetric Rijndael encryptor object.
            ICryptoTransform Encryptor = RijndaelCipher.CreateEncryptor(SecretKey.GetBytes(32), SecretKey.GetBytes(16));

            MemoryStream memoryStream = new MemoryStream();
            //Defines a stream that links data streams to cryptographic transformations
            CryptoStream cryptoStream = new CryptoStream(memoryStream, Encryptor, CryptoStreamMode.Write);


            // FlushFinalBlock writes the padded last block, so the memory stream is read only
            // afterwards. Five characters are 10 UTF-16 bytes, padded to 16 bytes, which becomes
            // 24 Base64 characters.
            cryptoStream.Write(PlainText, 0, PlainText.Length);
            cryptoStream.FlushFinalBlock();
            byte[] CipherBytes = memoryStream.ToArray();
            memoryStream.Close();
            cryptoStream.Close();

            string EncryptedData = Convert.ToBase64String(CipherBytes);

            return EncryptedData;
        }
        /// <summary>
        /// AES128 암호화 해제
        /// </summary>
        /// <param name="Input"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        public static string AES_Decrypt128(string Input, string key)
        {
            RijndaelManaged RijndaelCipher = new RijndaelManaged();

            // Input that is not valid Base64 throws FormatException here.
            byte[] EncryptedData = Convert.FromBase64String(Input);
            byte[] Salt = Encoding.ASCII.GetBytes(key.Length.ToString());
            // The salt, key and IV are rebuilt exactly as in AES_Encrypt128, so only the same key
            // string reproduces them.
            PasswordDeriveBytes SecretKey = new PasswordDeriveBytes(key, Salt);
            //Creates a symmetric Rijndael decryptor object.
            ICryptoTransform Decryptor = RijndaelCipher.CreateDecryptor(SecretKey.GetBytes(32), SecretKey.GetBytes(16));
            MemoryStream memoryStream = new MemoryStream(EncryptedData);
            //Defines the cryptographics stream for decryption.THe stream contains decrpted data
            CryptoStream cryptoStream = new CryptoStream(memoryStream, Decryptor, CryptoStreamMode.Read);

            // Padding only adds bytes, so a buffer the size of the ciphertext can hold the
            // plaintext. DecryptedCount gives the real length once padding is removed. A
            // mismatched key usually surfaces as a CryptographicException when the padding is
            // checked.
            byte[] PlainText = new byte[EncryptedData.Length];

            int DecryptedCount = cryptoStream.Read(PlainText, 0, PlainText.Length);

            memoryStream.Close();
            cryptoStream.Close();

            // Only DecryptedCount bytes are decoded, so the unused tail of the buffer does not
            // become '\0' characters.
            string DecryptedData = Encoding.Unicode.GetString(PlainText, 0, DecryptedCount);

            return DecryptedData;
        }

        /// <summary>
        /// pc고유번호(CPU고유번호)
        /// </summary>
        /// <returns></returns>
        public static string UNIQUE_PC_NUMBER()
        {
            // Returns the processor identifier alone; see UNIQUE_PC_CPU_ID for how it is chosen.
            return UNIQUE_PC_CPU_ID();
        }

        /// <summary>
        /// pc고유번호(CPU, HDD고유번호)
        /// </summary>
        /// <returns></returns>
        public static string UNIQUE_PC_NUMBER_HDD()
        {
            // Joins the CPU id and the disk serial with a space. If either part is empty, the
            // result has a leading or trailing space.
            return UNIQUE_PC_CPU_ID() + " " + UNIQUE_PC_HDD_ID();
        }

        /// <summary>
        /// 하드디스크의 일련번호를 생성합니다
        /// </summary>
        public static string UNIQUE_PC_HDD_ID()
        {
            string sHD_ID = "";
            ManagementObjectSearcher searcher = new ManagementObjectSearcher("select * from win32_diskdrive");
            try
            {
                // Walks each drive to its partitions and then to their logical disks, and returns
                // the SerialNumber of the first drive that has a partition mounted as a logical
                // disk; drives without a volume are passed over. Drives are visited in WMI's
                // enumeration order.
                foreach (ManagementObject wmi_HD in searcher.Get())
                {
                    foreach (ManagementObject wmi_Partition in wmi_HD.GetRelated("Win32_DiskPartition"))
                    {
                        foreach (ManagementBaseObject wmi_LogicalDisk in wmi_Partition.GetRelated("Win32_LogicalDisk"))
                        {
                            ManagementObject wmi_LogicalDiskObj = (ManagementObject)wmi_LogicalDisk;
                            // A drive whose SerialNumber is null throws at ToString. The outer
                            // catch then ends the search and returns "" instead of trying the next
                            // drive.
                            return sHD_ID = wmi_HD["SerialNumber"].ToString();
                        }
                    }
                }
            }
            catch { }

            // Empty when no drive qualifies or when any WMI call fails inside the try.
            return sHD_ID;
        }

        /// <summary>
        /// 최초 동작컴퓨터의 CPU 정보를 이용함
        /// </summary>
        /// <returns>CPUID</returns>
        public static string UNIQUE_PC_CPU_ID()
        {
            string sHD_ID = "";

            // The enumeration of searcher.Get() runs outside the try, so a failing WMI query
            // reaches the caller. Only reading each processor's ProcessorId is guarded.
            ManagementObjectSearcher searcher = new ManagementObjectSearcher("select * from Win32_Processor");
            foreach (ManagementObject wmi_HD in searcher.Get())
            {
                try
                {
                    // Returns the first processor whose ProcessorId can be read. A missing
                    // property or null value throws, is caught, and the next processor is tried;
                    // if none succeeds, the result is "".
                    return sHD_ID = wmi_HD.Properties["ProcessorId"].Value.ToString();
                }
                catch { }
            }

            return sHD_ID;
        }
        #endregion

        /// <summary>
        /// 해당서버 자신의 IP주소를 가져온다.
        /// </summary>
        public static string fGet_LocalIP()
        {
            IPHostEntry host = Dns.GetHostEntry(Dns.GetHostName());

            // Returns the text of the first IPv4 address in DNS order, or an empty string when the
            // host has none. Unlike fGet_LocalIP_All, the result never contains nulls.
            string mip = string.Empty;
            // IP4 형식의 주소만 담을 변수
            for (int i = 0; i < host.AddressList.Length; i++)
            {
                if (host.AddressList[i].AddressFamily == AddressFamily.InterNetwork)
                {
                    mip = host.AddressList[i].ToString();
                    break;
                }
            }
            return mip;
        }

    }
}
