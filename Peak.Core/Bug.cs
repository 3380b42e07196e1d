/*
 * Models a bug attached to a story and keeps that story's figures in step with its own. Changing
 * Status moves the story's opened bug count, sets remaining effort to zero on Done, then calls
 * Story.CheckStatus. Each effort setter passes only the change in value on to the matching story
 * total. The effort setters skip that step while business rules are turned off through
 * SetRulesEnabled.
 */
using System;
using System.Collections.Generic;
using NHibernate.Validator.Constraints;

namespace Peak.Core
{
    public class Bug : EntityWithBusinessRules
    {
        public Bug()
        {
            // A new bug starts with an empty change list, so callers can add entries without a
            // null check.
            Changes = new List<BugChange>();
        }

        [NotNullNotEmpty]
        public virtual string Name { get; set; }
        public virtual string Category { get; set; }
        public virtual string Description { get; set; }
        public virtual DateTime Created { get; set; }
        public virtual string CreatedBy { get; set; }
        public virtual User AssignedTo { get; set; }
        public virtual int Priority { get; set; }
        public virtual DateTime Modified { get; set; }
        [NotNullNotEmpty]
        public virtual string ModifiedBy { get; set; }
        [NotNull]
        public virtual Story Story { get; set; }
        public virtual Project Project { get; set; }
        public virtual IList<BugChange> Changes { get; set; }

        private BugStatus _status;
        public virtual BugStatus Status
        {
            get { return _status; }
            set
            {
                // Assigning the current status again does nothing, so one change never adjusts the
                // opened bug count twice.
                if (_status != value)
                {
                    // Leaving Done reopens the bug and entering Done closes it: Open to Done takes
                    // one off OpenedBugCount, and Done back to Open adds it again. The count moves
                    // even when rules are disabled.
                    if (_status == BugStatus.Done && Story != null)
                    {
                        Story.OpenedBugCount += 1;
                    }
                    if (value == BugStatus.Done && Story != null)
                    {
                        Story.OpenedBugCount -= 1;
                    }
                    // The new status is stored before the effort reset and CheckStatus, so the
                    // story already sees this bug in its new state.
                    _status = value;
                    if (_status == BugStatus.Done)
                    {
                        // This goes through the RemainingEffort setter, so with rules on, a bug
                        // left with 3h takes 3h off Story.RemainingEffort.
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
                    // Only the difference is applied: raising the estimate from 2h to 5h adds 3h
                    // to Story.EstimatedEffort.
                    if (this.RulesEnabled() && (Story != null))
                    {
                        Story.EstimatedEffort += value - _estimatedEffort;
                    }
                    // Remaining effort that still equals the old estimate follows the new one;
                    // otherwise it is left alone. With estimate and remaining both at 4h, setting
                    // 6h makes both 6h and also adds 2h to the story's remaining effort. With
                    // remaining at 1h, only the estimate changes.
                    if (RemainingEffort == _estimatedEffort)
                    {
                        // The chained assignment stores the estimate first, then runs the
                        // RemainingEffort setter with the new value.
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
                    // As with the other efforts, the story receives only the delta, and nothing at
                    // all when rules are off or the bug has no story.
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
