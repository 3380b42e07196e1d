/*
 * Models a task within a story and mirrors its own status and effort changes into that story. A
 * status change adjusts the story's opened task count, sets remaining effort to zero on Done and
 * then calls Story.CheckStatus. Each effort setter adds only the change in value to the story's
 * total, and none of them touch the story while business rules are off or Story is null.
 */
using System;
using System.Collections.Generic;
using NHibernate.Validator.Constraints;

namespace Peak.Core
{
    public class Task : EntityWithBusinessRules
    {
        public Task()
        {
            // The change list starts empty rather than null.
            Changes = new List<TaskChange>();
        }

        [NotNullNotEmpty]
        public virtual string Name { get; set; }
        [NotEmpty]
        public virtual string Category { get; set; }
        public virtual string Description { get; set; }
        public virtual DateTime Created { get; set; }
        public virtual string CreatedBy { get; set; }
        public virtual User AssignedTo { get; set; }
        public virtual DateTime Modified { get; set; }
        [NotNullNotEmpty]
        public virtual string ModifiedBy { get; set; }
        [NotNull]
        public virtual Story Story { get; set; }
        public virtual Project Project { get; set; }
        public virtual IList<TaskChange> Changes { get; set; }

        private TaskStatus _status;
        public virtual TaskStatus Status
        {
            get { return _status; }
            set
            {
                // Re-assigning the same status has no effect, which keeps OpenedTaskCount from
                // drifting.
                if (_status != value)
                {
                    // Moving away from Done adds one open task and moving into Done removes one;
                    // this happens even with rules disabled.
                    if (_status == TaskStatus.Done && Story != null)
                    {
                        Story.OpenedTaskCount += 1;
                    }
                    if (value == TaskStatus.Done && Story != null)
                    {
                        Story.OpenedTaskCount -= 1;
                    }
                    // The new status is stored before remaining effort is reset and before the
                    // story re-checks its state.
                    _status = value;
                    if (_status == TaskStatus.Done)
                    {
                        // Because the RemainingEffort setter runs here, a task with 2h left takes
                        // 2h off the story when rules are on.
                        RemainingEffort = TimeSpan.Zero;
                    }
                    if (Story != null)
                    {
                        Story.CheckStatus();
                    } 
                }
            }
        }

        private TimeSpan _estimatedEffort;
        public virtual TimeSpan EstimatedEffort
        {
            get { return _estimatedEffort; }
            set
            {
                if (_estimatedEffort != value)
                {
                    // Passes the story only the delta: going from 3h to 1h takes 2h off
                    // Story.EstimatedEffort.
                    if (this.RulesEnabled() && (Story != null))
                    {
                        Story.EstimatedEffort += value - _estimatedEffort;
                    }
                    // If no work has reduced remaining effort yet, it tracks the new estimate.
                    // With both at 3h, setting 5h lifts both to 5h, and the RemainingEffort setter
                    // adds 2h to the story. If remaining was already 1h, it stays at 1h.
                    if (RemainingEffort == _estimatedEffort)
                    {
                        RemainingEffort = _estimatedEffort = value;
                    } 
                    else
                    {
                        _estimatedEffort = value;
                    }
                }
            }
        }

        private TimeSpan _remainingEffort;
        public virtual TimeSpan RemainingEffort
        {
            get { return _remainingEffort; }
            set
            {
                if (_remainingEffort != value)
                {
                    // The story receives the same delta as this task, so one change from 5h to 4h
                    // lowers Story.RemainingEffort by 1h.
                    if (this.RulesEnabled() && (Story != null))
                    {
                        Story.RemainingEffort += value - _remainingEffort;
                    }
                    _remainingEffort = value;
                }
            }
        }

        private TimeSpan _currentEffort;
        public virtual TimeSpan CurrentEffort
        {
            get { return _currentEffort; }
            set
            {
                if (_currentEffort != value)
                {
                    // Current effort follows the same pattern: only the difference reaches the
                    // story, and only when rules are on.
                    if (this.RulesEnabled() && (Story != null))
                    {
                        Story.CurrentEffort += value - _currentEffort;
                    }
                    _currentEffort = value;
                }
            }
        }
    }
}
