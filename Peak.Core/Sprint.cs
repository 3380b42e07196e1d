/*
 * Models a sprint whose Status setter enforces transitions. Leaving Planning requires every story
 * estimated, and any unfinished state claims the project's CurrentSprint slot. Starting records
 * the first burndown point, returning to Planning clears the burndown, and finishing requires
 * every story Done and frees the slot. AddStory and RemoveStory keep velocities and effort totals
 * as running sums. Each RemainingEffort change while InProgress adds a burndown point through
 * AddBurndownEffort, which keeps one entry per day, in date order, within Start to End.
 */
using System;
using System.Collections.Generic;
using NHibernate.Validator.Constraints;

namespace Peak.Core
{
    public class Sprint : SharpArch.Core.DomainModel.Entity
    {
        public Sprint()
        {
            Stories = new List<Story>();
            Burndown = new List<SprintBacklogEntry>();
        }

        [NotNullNotEmpty]
        public virtual string Name { get; set; }
        [NotEmpty]
        public virtual string Description { get; set; }
        public virtual DateTime Start { get; set; }
        public virtual DateTime End { get; set; }
        public virtual DateTime Created { get; set; }
        [NotNullNotEmpty]
        public virtual string CreatedBy { get; set; }
        private SprintStatus _status;
        public virtual SprintStatus Status {
            get { return _status; }
            set
            {
                // Setting the same status again skips every check and side effect.
                if (_status != value)
                {
                    // Any state other than Planning needs every task and bug to have an
                    // estimate.
                    if (value != SprintStatus.Planning && !AllEstimated())
                    {
                        throw new NotEstimatedException();
                    }
                    if (value != SprintStatus.Finished && Project != null)
                    {
                        // A different sprint already holding the project's slot blocks this one; a
                        // sprint that already holds it passes.
                        if (Project.CurrentSprint != null && Project.CurrentSprint != this)
                        {
                            throw new OnlyOneOngoingSprintException();
                        }
                        else
                        {
                            // The slot is claimed only once every item is estimated; finishing,
                            // the one later check that throws, never claims it.
                            Project.CurrentSprint = this;
                        }                        
                    }
                    // Starting the sprint logs today's remaining effort as the first burndown
                    // point, but only if today lies between Start and End.
                    if (_status == SprintStatus.Planning && value == SprintStatus.InProgress)
                    {
                        AddBurndownEffort(DateTime.Now, RemainingEffort);
                    }
                    if (value == SprintStatus.Planning)
                    {
                        // Moving back to Planning drops all recorded burndown.
                        Burndown.Clear();
                    }
                    if (value == SprintStatus.Finished)
                    {
                        // An empty sprint passes this check, since AllDone finds no story that is
                        // not Done.
                        if (!AllDone())
                        {
                            throw new NotFinishedStoriesException();
                        }
                        if (Project != null)
                        {
                            // Finishing frees the project's slot, so another sprint can be
                            // started.
                            this.Project.CurrentSprint = null;
                        }
                    }
                    // The status is stored only after every check has passed, so an exception
                    // leaves the previous status in place.
                    _status = value;
                }
            }
        }
        public virtual Project Project { get; set; }
        
        private bool AllDone()
        {
            foreach(Story story in Stories)
            {
                if (story.Status != StoryStatus.Done)
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Delegates to each story's AllEstimated and returns true for a sprint with no stories.
        /// </summary>
        private bool AllEstimated()
        {
            foreach(Story story in Stories)
            {
                if (!story.AllEstimated())
                {
                    return false;
                }
            }
            return true;
        }

        private TimeSpan _remainingEffort;
        public virtual TimeSpan RemainingEffort {
            get {
                return _remainingEffort; 
            }
            set {
                if (_remainingEffort != value)
                {
                    _remainingEffort = value;
                    // Only an InProgress sprint logs changes, so story moves during Planning leave
                    // the burndown empty.
                    if (Status == SprintStatus.InProgress)
                    {
                        AddBurndownEffort(DateTime.Now, value);
                    }
                }
            } 
        }
        public virtual TimeSpan EstimatedEffort { get; set; }
        public virtual TimeSpan CurrentEffort { get; set; }
        
        [Min(0)]
        public virtual int EstimatedVelocity { get; set; }
        [Min(0)]
        public virtual int RealVelocity { get; set; }

        public virtual IList<Story> Stories { get; set; }
        public virtual IList<SprintBacklogEntry> Burndown { get; set; }
        
        /// <summary>
        /// Dates outside Start to End are silently ignored, and the stored date has its time part
        /// removed.
        /// </summary>
        public virtual void AddBurndownEffort(DateTime date, TimeSpan effort)
        {
            if (date.Date > End.Date || date.Date < Start.Date) return;
            if (Burndown.Count == 0 || Burndown[Burndown.Count - 1].Date != date.Date)
            {
                // A new day earlier than the last entry's day throws: with a last entry on day 5,
                // adding day 3 fails.
                if (Burndown.Count > 0 && Burndown[Burndown.Count - 1].Date > date)
                {
                    throw new ArgumentException("Date is too low, there is higher value in collection");
                }
                Burndown.Add(new SprintBacklogEntry() { Date = date.Date, Effort = effort });
            }
            else
            {
                // A second value on the same day overwrites the last entry only when there are at
                // least two entries, so the single first point keeps the effort it was created
                // with.
                if (Burndown.Count > 1)
                {
                    Burndown[Burndown.Count - 1].Effort = effort;
                }
            }
        }

        public virtual void AddStory(Story story)
        {
            // Adding a story that is already here returns early, so its points and efforts are not
            // counted twice.
            if (story.Sprint == this)
            {
                return;
            }
            // A story coming from another sprint is first removed there, so that sprint's totals
            // drop before this one's rise.
            if (story.Sprint != null)
            {
                story.Sprint.RemoveStory(story);
            }
            Stories.Add(story);
            story.Sprint = this;
            // A Done 5-point story and an open 3-point story give an EstimatedVelocity of 8 and a
            // RealVelocity of 5.
            EstimatedVelocity += story.StoryPoints;
            if (story.Status == StoryStatus.Done)
            {
                RealVelocity += story.StoryPoints;
            }
            // This goes through the RemainingEffort setter, so adding a story to a running sprint
            // also logs a burndown point.
            RemainingEffort += story.RemainingEffort;
            EstimatedEffort += story.EstimatedEffort;
            CurrentEffort += story.CurrentEffort;
        }

        /// <summary>
        /// This mirrors AddStory, subtracting the story's current points and efforts and clearing
        /// its sprint link.
        /// </summary>
        public virtual void RemoveStory(Story story)
        {
            Stories.Remove(story);
            story.Sprint = null;
            EstimatedVelocity -= story.StoryPoints;
            if (story.Status == StoryStatus.Done)
            {
                RealVelocity -= story.StoryPoints;
            }
            RemainingEffort -= story.RemainingEffort;
            EstimatedEffort -= story.EstimatedEffort;
            CurrentEffort -= story.CurrentEffort;
        }
    }
}
