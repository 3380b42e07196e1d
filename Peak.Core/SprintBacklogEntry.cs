/*
 * Holds one burndown point: a day and the remaining effort recorded for it.
 */
using System;
using SharpArch.Core.DomainModel;

namespace Peak.Core
{
    public class SprintBacklogEntry : Entity
    {
        public virtual DateTime Date { get; set; }
        public virtual TimeSpan Effort { get; set; }
    }
}
