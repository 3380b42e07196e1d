/*
 * Holds one holiday period; Calendar.IsWorkingDay treats both end dates as days off.
 */
using System;
using SharpArch.Core.DomainModel;

namespace Peak.Core
{
    public class Holiday : Entity
    {
        public virtual DateTime Start { get; set; }
        public virtual DateTime End { get; set;  }
    }
}
