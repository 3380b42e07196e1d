/*
 * Describes a project's working time as weekday flags, a daily start and end time, and a list of
 * holidays. IsWorkingDay combines the flags and holidays to decide whether one date counts as a
 * working day.
 */
using System;
using System.Collections.Generic;
using SharpArch.Core.DomainModel;

namespace Peak.Core
{
    public class Calendar : Entity
    {
        public virtual bool Monday { get; set; }
        public virtual bool Tuesday { get; set; }
        public virtual bool Wednesday { get; set; }
        public virtual bool Thursday { get; set; }
        public virtual bool Friday { get; set; }
        public virtual bool Saturday { get; set; }
        public virtual bool Sunday { get; set; }
        public virtual TimeSpan StartTime { get; set; }
        public virtual TimeSpan EndTime { get; set; }

        public virtual IList<Holiday> Holidays { get; set; }

        public Calendar()
        {
            // New calendars default to Monday through Friday, with weekends off and no holidays.
            Monday = Tuesday = Wednesday = Thursday = Friday = true;
            Sunday = Saturday = false;
            // The default working hours run from 08:00 to 16:00; IsWorkingDay does not read these
            // times.
            StartTime = new TimeSpan(8,0,0);
            EndTime = new TimeSpan(16,0,0);
            Holidays = new List<Holiday>();
        }

        /// <summary>
        /// A date is rejected when its weekday flag is off or it falls inside any holiday;
        /// otherwise it is a working day. An empty holiday list leaves only the weekday check.
        /// </summary>
        public virtual bool IsWorkingDay(DateTime date)
        {
            if (date.DayOfWeek == DayOfWeek.Monday && !Monday)
            {
                return false;
            }
            if (date.DayOfWeek == DayOfWeek.Tuesday && !Tuesday)
            {
                return false;
            }
            if (date.DayOfWeek == DayOfWeek.Wednesday && !Wednesday)
            {
                return false;
            }
            if (date.DayOfWeek == DayOfWeek.Thursday && !Thursday)
            {
                return false;
            }
            if (date.DayOfWeek == DayOfWeek.Friday && !Friday)
            {
                return false;
            }
            if (date.DayOfWeek == DayOfWeek.Saturday && !Saturday)
            {
                return false;
            }
            if (date.DayOfWeek == DayOfWeek.Sunday && !Sunday)
            {
                return false;
            }
            // Only date parts are compared and both ends count, so a holiday running from a Friday
            // afternoon to a Monday morning makes both Friday and Monday fully non-working.
            foreach(Holiday holiday in Holidays)
            {
                if (date.Date >= holiday.Start.Date)
                {
                    if (date.Date <= holiday.End.Date)
                    {
                        return false;
                    }
                }
            }
            return true;
        }
    }
}
