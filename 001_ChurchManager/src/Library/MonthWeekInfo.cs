using System;

namespace ChurchManager.Library
{
    /// <summary>
    /// The n-th week (Sunday to Saturday) of a month: the first week is the one that holds the
    /// 1st, and the last is the one that holds the month's last day. Dates are yyyyMMdd.
    /// </summary>
    public class MonthWeekInfo
    {
        private readonly DateTime weekStart;
        private readonly DateTime monthEnd;

        public MonthWeekInfo(string argYear, string argMonth, string argWeek)
        {
            DateTime first = new DateTime(int.Parse(argYear), int.Parse(argMonth), 1);
            monthEnd = first.AddMonths(1).AddDays(-1);
            weekStart = first.AddDays(-(int)first.DayOfWeek).AddDays(7 * (int.Parse(argWeek) - 1));
        }

        public string getWeekStartDate() { return weekStart.ToString("yyyyMMdd"); }

        public string getWeekEndDate() { return weekStart.AddDays(6).ToString("yyyyMMdd"); }

        public bool getIsLastWeek() { return weekStart.AddDays(6) >= monthEnd; }
    }
}
