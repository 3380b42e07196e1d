/*
 * Story keeps its own point and effort totals and passes every change up to its Project and Sprint
 * as a difference, so the parents' totals stay sums of their stories. Tasks and bugs join through
 * AddTask and AddBug, which raise the story's efforts through its own setters, so each amount
 * flows up in one step, and then keep the open-item counts. After each add or remove, CheckStatus
 * works the status out again from those counts and the items' states. When RulesEnabled() returns
 * false, the point and effort setters only store the new value and leave the parents alone.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NHibernate.Validator.Constraints;

namespace Peak.Core
{
    /// <summary>
    /// A story collects effort from its tasks and bugs and passes changes up to its project and
    /// sprint.
    /// </summary>
    public class Story : EntityWithBusinessRules
    {
        public Story()
        {
            Status = StoryStatus.ToDo;
            Tasks = new List<Task>();
            Bugs = new List<Bug>();
            Changes = new List<StoryChange>();
        }

        [NotNullNotEmpty]
        public virtual string Name { get; set; }
        public virtual string Category { get; set; }
        public virtual string Description { get; set; }
        public virtual string HowToDemo { get; set; }

        private StoryStatus _status;
        public virtual StoryStatus Status {
            get { return _status; }
            set
            {
                // Setting the current value again does nothing, so Done to Done never counts the
                // points twice.
                if (_status != value)
                {
                    // Work may not start on a story while its sprint is still being planned.
                    if (value != StoryStatus.ToDo && Sprint != null && Sprint.Status == SprintStatus.Planning)
                    {
                        throw new SprintPlaningException();
                    }
                    if (value == StoryStatus.Done || value == StoryStatus.Verify)
                    {
                        // Verify and Done both need no open items and zero remaining effort.
                        if (!AllFinished() || RemainingEffort != TimeSpan.Zero)
                        {
                            throw new NotFinishedTasksOrBugsException();
                        }
                    }
                    // Example: a 5-point story going from Verify to Done adds 5 to
                    // Sprint.RealVelocity, and going from Done back to Verify takes 5 off. Only
                    // one of the two blocks can run, because the old and new values differ.
                    if (value == StoryStatus.Done && Sprint != null)
                    {
                        // Real velocity counts only Done stories, so entering or leaving Done
                        // moves it by StoryPoints.
                        Sprint.RealVelocity += StoryPoints;
                    }
                    if (_status == StoryStatus.Done && Sprint != null)
                    {
                        Sprint.RealVelocity -= StoryPoints;
                    }
                    // The status is stored last, so a throw above leaves it and the sprint's
                    // velocity unchanged.
                    _status = value;
                }
            }
        }
        public virtual Project Project { get; set; }
        public virtual Sprint Sprint { get; set; }
        public virtual IList<StoryChange> Changes { get; set; }

        private int _storyPoints;
        public virtual int StoryPoints {
            get { return _storyPoints; }
            set {
                if (_storyPoints != value)
                {
                    // Passes the point difference up to the project and sprint. Example: 3 changed
                    // to 8 adds 5.
                    if (RulesEnabled() && Project != null)
                    {
                        Project.StoryPoints += (value - _storyPoints);
                    }
                    if (RulesEnabled() && Sprint != null)
                    {
                        Sprint.EstimatedVelocity += (value - _storyPoints);
                        // This matches Sprint.AddStory and RemoveStory, which count points as real
                        // velocity only for Done stories.
                        if (Status == StoryStatus.Done)
                        {
                            Sprint.RealVelocity += (value - _storyPoints);
                        }
                    }
                    // If rules are off or the story has no parents, only the local value changes.
                    _storyPoints = value;
                }
            }
        }
        /// <summary>
        /// Each effort setter passes only the difference. Example: remaining effort going from 10h
        /// to 6h takes 4h off both the project's and the sprint's remaining effort.
        /// </summary>
        private TimeSpan _estimatedEffort;
        public virtual TimeSpan EstimatedEffort {
            get { return _estimatedEffort; }
            set {
                if (_estimatedEffort != value)
                {
                    if (RulesEnabled() && Project != null)
                    {
                        Project.EstimatedEffort += (value - _estimatedEffort);
                    }
                    if (RulesEnabled() && Sprint != null)
                    {
                        Sprint.EstimatedEffort += (value - _estimatedEffort);
                    }
                    _estimatedEffort = value;
                }
            }
        }
        private TimeSpan _remainingEffort;
        public virtual TimeSpan RemainingEffort {
            get { return _remainingEffort; }
            set
            {
                if (_remainingEffort != value)
                {
                    if (RulesEnabled() && Project != null)
                    {
                        Project.RemainingEffort += (value - _remainingEffort);
                    }
                    if (RulesEnabled() && Sprint != null)
                    {
                        // While the sprint is InProgress, Sprint.RemainingEffort records a
                        // burndown point for today, so each change here can add or overwrite that
                        // day's entry.
                        Sprint.RemainingEffort += (value - _remainingEffort);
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
                    if (RulesEnabled() && Project != null)
                    {
                        Project.CurrentEffort += (value - _currentEffort);
                    }
                    if (RulesEnabled() && Sprint != null)
                    {
                        Sprint.CurrentEffort += (value - _currentEffort);
                    }
                    _currentEffort = value;
                }
            }
        }
        public virtual DateTime Created { get; set; }
        [NotNullNotEmpty]
        public virtual string CreatedBy { get; set; }
        public virtual DateTime Modified { get; set; }
        [NotEmpty]
        public virtual string ModifiedBy { get; set; }
        public virtual int Priority { get; set; }
        /// <summary>
        /// These counts are kept by AddTask, AddBug, RemoveTask, RemoveBug and the status setters
        /// of Task and Bug; they are not recounted.
        /// </summary>
        public virtual int OpenedTaskCount { get; set; }
        public virtual int OpenedBugCount { get; set; }

        public virtual IList<Task> Tasks { get; set; }
        public virtual IList<Bug> Bugs { get; set; }

        /// <summary>
        /// The estimate check runs before anything changes, so a throw leaves the story untouched.
        /// </summary>
        public virtual void AddTask(Task task)
        {
            // Once a sprint has been planned, new work must come with an estimate.
            if (task.EstimatedEffort == TimeSpan.Zero && Sprint != null && Sprint.Status != SprintStatus.Planning)
            {
                throw new NotEstimatedException();
            }
            // Example: a task estimated at 4h with 4h remaining raises the story's estimated and
            // remaining effort by 4h each, and through the setters the project's and sprint's as
            // well.
            EstimatedEffort += task.EstimatedEffort;
            RemainingEffort += task.RemainingEffort;
            CurrentEffort += task.CurrentEffort;
            // Story is linked only after the totals are added, so the task's own setters do not
            // add the same effort again.
            task.Story = this;
            task.Project = this.Project;
            if (task.Status != TaskStatus.Done)
            {
                // A task that is already Done is not counted as open, so a story holding only Done
                // tasks and bugs passes AllFinished.
                OpenedTaskCount += 1;
            }
            Tasks.Add(task);
            // The story's status is worked out again from its open items.
            CheckStatus();
        }
        public virtual void RemoveTask(Task task)
        {
            EstimatedEffort -= task.EstimatedEffort;
            RemainingEffort -= task.RemainingEffort;
            CurrentEffort -= task.CurrentEffort;
            // The totals are taken off first, while the task still points at this story.
            task.Story = null;
            task.Project = null;
            if (task.Status != TaskStatus.Done)
            {
                OpenedTaskCount -= 1;
            }
            Tasks.Remove(task);
            // Removing the last open item makes AllFinished true, so CheckStatus tries to move the
            // story to Verify, which needs zero remaining effort.
            CheckStatus();
        }

        /// <summary>
        /// Works like AddTask, with the bug count and BugStatus in place of the task ones.
        /// </summary>
        public virtual void AddBug(Bug bug)
        {
            if (bug.EstimatedEffort == TimeSpan.Zero && Sprint != null && Sprint.Status != SprintStatus.Planning)
            {
                throw new NotEstimatedException();
            }
            EstimatedEffort += bug.EstimatedEffort;
            RemainingEffort += bug.RemainingEffort;
            CurrentEffort += bug.CurrentEffort;
            bug.Story = this;
            bug.Project = this.Project;
            if (bug.Status != BugStatus.Done)
            {
                OpenedBugCount += 1;
            }
            Bugs.Add(bug);
            CheckStatus();
        }
        public virtual void RemoveBug(Bug bug)
        {
            EstimatedEffort -= bug.EstimatedEffort;
            RemainingEffort -= bug.RemainingEffort;
            CurrentEffort -= bug.CurrentEffort;
            bug.Story = null;
            bug.Project = null;
            if (bug.Status != BugStatus.Done)
            {
                OpenedBugCount -= 1;
            }
            Bugs.Remove(bug);
            CheckStatus();
        }

        /// <summary>
        /// This trusts the stored counters and does not scan Tasks or Bugs.
        /// </summary>
        private bool AllFinished()
        {
            return (OpenedTaskCount == 0 && OpenedBugCount == 0);
        }

        public virtual void CheckStatus()
        {
            if (AllFinished())
            {
                Status = StoryStatus.Verify;
            }
            else if (Tasks.FirstOrDefault(t => t.Status != TaskStatus.ToDo) == null &&
                Bugs.FirstOrDefault(t => t.Status != BugStatus.ToDo) == null)
            {
                Status = StoryStatus.ToDo;
            }
            else
            {
                Status = StoryStatus.InProgress;
            }            
        }

        /// <summary>
        /// An item with zero estimated effort counts as not estimated; a story with no items
        /// passes.
        /// </summary>
        public virtual bool AllEstimated()
        {
            // Sprint's status setter calls this for each story before leaving Planning, so one
            // zero-estimate task blocks the whole sprint.
            foreach(Task task in Tasks)
            {
                if (task.EstimatedEffort == TimeSpan.Zero)
                {
                    return false;
                }
            }
            foreach (Bug bug in Bugs)
            {
                if (bug.EstimatedEffort == TimeSpan.Zero)
                {
                    return false;
                }
            }
            return true;
        }
    }
}
