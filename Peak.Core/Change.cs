/*
 * Records one typed change with old and new values as strings and the time it happened.
 */
using System;
using SharpArch.Core.DomainModel;

namespace Peak.Core
{
    public class Change : Entity
    {
        public virtual TaskChangeType Type { get; set; }
        public virtual string OldValue { get; set; }
        public virtual string NewValue { get; set; }
        public virtual DateTime Date { get; set; }
    }
}
