/*
 * Moves a sprint between the Sprint entity and the web layer. The entity constructor copies fields
 * and also counts working days using the project's calendar. Update writes only the editable
 * fields back. RealVelocity, Days and RemainingEffort have private setters, so they come only from
 * the entity constructor.
 */
using System;
using Peak.Core;
using FluentValidation;

namespace Peak.Web.Controllers.Models
{
    public class SprintModel : ModelBase
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public DateTime Start { get; set; }
        public DateTime End { get; set; }
        public SprintStatus Status { get; set; }
        public int RealVelocity { get; private set; }
        public int EstimatedVelocity { get; set; }
        public int Days { get; private set; }
        public TimeSpan RemainingEffort { get; private set; }

        public SprintModel()
            : base(() => new SprintModelValidator())
        {
        }

        public SprintModel(Sprint sprint, Project project)
            : base(() => new SprintModelValidator())
        {
            Id = sprint.Id;
            Name = sprint.Name;
            Description = sprint.Description;
            Start = sprint.Start;
            End = sprint.End;
            Status = sprint.Status;
            RemainingEffort = sprint.RemainingEffort;
            EstimatedVelocity = sprint.EstimatedVelocity;
            RealVelocity = sprint.RealVelocity;
            // Counts calendar working days from Start to End inclusive, stepping whole days from
            // Start's time of day. For example, Monday 00:00 to Friday 00:00 on a Monday-to-Friday
            // calendar gives 5. With Start at 10:00 and End on Friday at 09:00, Friday is excluded
            // and the count is 4. If End is before Start, the count stays 0.
            for (DateTime day = Start; day <= End; day = day.AddDays(1))
            {
                if (project.Calendar.IsWorkingDay(day))
                    Days++;
            }
            
        }

        /// <summary>
        /// Real velocity, effort and day count are left out on purpose because they are derived or
        /// read-only here.
        /// </summary>
        public void Update(Sprint sprint)
        {
            sprint.Name = Name;
            sprint.Description = Description;
            sprint.Start = Start;
            sprint.End = End;
            sprint.Status = Status;
            sprint.EstimatedVelocity = EstimatedVelocity;
        }
    }
}
