/*
 * Finds the seven-day week that holds a given day after moving that day by whole weeks, and
 * formats the week's first and last days. The constructor does all the calculation and stores only
 * the start date. Every getter derives its result from that one value.
 */
using System;

namespace ChurchManager.Library
{
    /// <summary>
    /// The week that holds a day, moved by a number of weeks. The week starts on Sunday, or on
    /// Monday when argStartSunday is false.
    /// </summary>
    public class DayOfMoveWeekInfo
    {
        private readonly DateTime weekStart;

        public DayOfMoveWeekInfo(string argDate_yyyyMMdd, int argMoveWeeks, bool argStartSunday)
        {
            // ParseExact throws FormatException unless the text is exactly yyyyMMdd. A negative
            // argMoveWeeks moves the day back.
            DateTime day = DateTime.ParseExact(argDate_yyyyMMdd, "yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture).AddDays(7 * argMoveWeeks);
            DayOfWeek first = argStartSunday ? DayOfWeek.Sunday : DayOfWeek.Monday;
            // Steps back to the chosen first weekday. With a Monday start, a Wednesday gives (3 -
            // 1 + 7) % 7 = 2 days back, and a Sunday gives (0 - 1 + 7) % 7 = 6. The added 7 keeps
            // the remainder from going negative.
            weekStart = day.AddDays(-(((int)day.DayOfWeek - (int)first + 7) % 7));
        }

        public DateTime getWeekStartDate() { return weekStart; }

        public DateTime getWeekEndDate() { return weekStart.AddDays(6); }

        public string getWeekStartDate(string argSeparator) { return DateMoveFormat.Date(weekStart, argSeparator); }

        public string getWeekEndDate(string argSeparator) { return DateMoveFormat.Date(getWeekEndDate(), argSeparator); }

        public string getWeekStartDate_MMdd(string argSeparator) { return DateMoveFormat.MonthDay(weekStart, argSeparator); }

        public string getWeekEndDate_MMdd(string argSeparator) { return DateMoveFormat.MonthDay(getWeekEndDate(), argSeparator); }
    }

    internal static class DateMoveFormat
    {
        internal static string Date(DateTime date, string separator)
        {
            return date.ToString("yyyy") + separator + date.ToString("MM") + separator + date.ToString("dd");
        }

        internal static string MonthDay(DateTime date, string separator)
        {
            return date.ToString("MM") + separator + date.ToString("dd");
        }
    }
}
