using System;
using ChurchManager;
using ChurchManager.Library;
using Xunit;

namespace ChurchManager.Tests
{
    public class DateRuleTests
    {
        // A lunar birthday is stored as the lunar date; the solar day of a year is found from it.
        [Fact]
        public void Lunar_birthday_converts_to_and_from_the_solar_calendar()
        {
            // Seollal 2024 (lunar 1-1) fell on 10 February 2024.
            Assert.Equal("0101", CommUtility.fConvertLunaToKorea_MonthDay(new DateTime(2024, 2, 10)));
            Assert.Equal("20240101", CommUtility.fConvertLunaToKorea_YearMonthDay(new DateTime(2024, 2, 10)));
            // 2023 had a leap second month: a day in it keeps month 2, later months shift back.
            Assert.Equal(new DateTime(2023, 2, 1), CommUtility.fConvertLunaYangMum(new DateTime(2023, 3, 22)));
            Assert.Equal(new DateTime(2023, 8, 15), CommUtility.fConvertLunaYangMum(new DateTime(2023, 9, 29)));
        }

        // The search ranges (this/next/previous week, month, year) that queries use.
        [Fact]
        public void Week_month_and_year_ranges_move_and_start_on_the_right_day()
        {
            DayOfMoveWeekInfo week = new DayOfMoveWeekInfo("20240613", 0, true);
            Assert.Equal("2024-06-09", week.getWeekStartDate("-"));
            Assert.Equal("2024-06-15", week.getWeekEndDate("-"));
            Assert.Equal("06-16", new DayOfMoveWeekInfo("20240613", 1, true).getWeekStartDate_MMdd("-"));
            Assert.Equal("2024-06-10", new DayOfMoveWeekInfo("20240613", 0, false).getWeekStartDate("-"));

            MonthOfMoveMonthInfo lastMonth = new MonthOfMoveMonthInfo(2024, 3, -1, true);
            Assert.Equal("2024-02-01", lastMonth.getMonthStartDate("-"));
            Assert.Equal("2024-02-29", lastMonth.getMonthEndDate("-"));
            Assert.Equal("12-31", new MonthOfMoveMonthInfo(2024, 1, -1, true).getMonthEndDate_MMdd("-"));

            Assert.Equal("2025-01-01", new YearOfMoveYearInfo(2024, 1).getYearStartDate("-"));
        }

        // The attendance statistics walk every week of every month until the last one.
        [Fact]
        public void Weeks_of_a_month_cover_it_and_end_with_the_last_week()
        {
            MonthWeekInfo first = new MonthWeekInfo("2024", "06", "1");
            Assert.Equal("20240526", first.getWeekStartDate());
            Assert.False(first.getIsLastWeek());
            MonthWeekInfo last = new MonthWeekInfo("2024", "06", "6");
            Assert.Equal("20240630", last.getWeekStartDate());
            Assert.True(last.getIsLastWeek());
        }
    }
}
