/*
 * Adds a signed number of years to a year once, when the object is built. It then formats that
 * year's first and last day through DateMoveFormat.Date with the caller's separator.
 */
using System;

namespace ChurchManager.Library
{
    /// <summary>A year, moved by a number of years.</summary>
    public class YearOfMoveYearInfo
    {
        private readonly int year;

        public YearOfMoveYearInfo(int argYear, int argMoveYears)
        {
            year = argYear + argMoveYears;
        }

        public string getYearStartDate(string argSeparator) { return DateMoveFormat.Date(new DateTime(year, 1, 1), argSeparator); }

        public string getYearEndDate(string argSeparator) { return DateMoveFormat.Date(new DateTime(year, 12, 31), argSeparator); }
    }
}
