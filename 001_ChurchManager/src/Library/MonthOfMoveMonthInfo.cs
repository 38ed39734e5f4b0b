/*
 * Stores the first day of a month moved from a given year and month, and formats either that day
 * or the month's last day through DateMoveFormat.
 */
using System;

namespace ChurchManager.Library
{
    /// <summary>The month of a year, moved by a number of months.</summary>
    public class MonthOfMoveMonthInfo
    {
        private readonly DateTime monthStart;

        public MonthOfMoveMonthInfo(int argYear, int argMonth, int argMoveMonths, bool argStartSunday)
        {
            // AddMonths carries over into the year, so month 11 moved by 3 gives the 1st of month
            // 2 of the next year. A month outside 1 to 12 throws ArgumentOutOfRangeException.
            monthStart = new DateTime(argYear, argMonth, 1).AddMonths(argMoveMonths);
        }

        public string getMonthStartDate(string argSeparator) { return DateMoveFormat.Date(monthStart, argSeparator); }

        /// <summary>
        /// The last day is the next month's first day minus one day, so month 2 ends on the 28th or
        /// the 29th, as the year requires.
        /// </summary>
        public string getMonthEndDate(string argSeparator) { return DateMoveFormat.Date(monthStart.AddMonths(1).AddDays(-1), argSeparator); }

        public string getMonthStart_MMdd(string argSeparator) { return DateMoveFormat.MonthDay(monthStart, argSeparator); }

        public string getMonthEndDate_MMdd(string argSeparator) { return DateMoveFormat.MonthDay(monthStart.AddMonths(1).AddDays(-1), argSeparator); }
    }
}
