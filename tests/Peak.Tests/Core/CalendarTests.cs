/*
 * Checks Calendar.IsWorkingDay against the weekday flags (by default Monday on, Saturday off) and
 * against holidays that cover whole days.
 */
using System;
using System.Collections.Generic;
using Peak.Core;
using Xunit;

namespace Peak.Tests.Core
{
    public class CalendarTests
    {
        [Fact]
        public void WorkingDaysAreTheEnabledWeekdaysOutsideHolidays()
        {
            var calendar = new Calendar { Holidays = new List<Holiday>() };
            calendar.Holidays.Add(new Holiday { Start = new DateTime(2026, 12, 24), End = new DateTime(2026, 12, 25, 10, 0, 0) });

            Assert.True(calendar.IsWorkingDay(new DateTime(2026, 12, 21)));
            Assert.False(calendar.IsWorkingDay(new DateTime(2026, 12, 19)));
            Assert.False(calendar.IsWorkingDay(new DateTime(2026, 12, 24, 15, 0, 0)));
            // The holiday ends at 10:00 on the 25th, yet 23:00 that day is still off, so holidays
            // count by date, not time.
            Assert.False(calendar.IsWorkingDay(new DateTime(2026, 12, 25, 23, 0, 0)));

            calendar.Saturday = true;
            Assert.True(calendar.IsWorkingDay(new DateTime(2026, 12, 19)));
            calendar.Monday = false;
            Assert.False(calendar.IsWorkingDay(new DateTime(2026, 12, 21)));

            // A calendar with Holidays left unset still answers.
            Assert.True(new Calendar().IsWorkingDay(new DateTime(2026, 12, 21)));
        }
    }
}
