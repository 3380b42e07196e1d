/*
 * Records one task change with its type, old and new string values and its time.
 */
using System;
using SharpArch.Core.DomainModel;

namespace Peak.Core
{
    public class TaskChange : Entity
    {
        public virtual TaskChangeType Type { get; set; }
        public virtual string OldValue { get; set; }
        public virtual string NewValue { get; set; }
        public virtual DateTime Date { get; set; }
    } 
}
