/*
 * Models a project that owns stories, sprints, users, a burndown list and a working calendar.
 * AddStory and RemoveStory keep the project's story points and three effort totals as running
 * sums, and they set or clear story.Project. RemoveStory also detaches the story from its sprint.
 * AddSprint and RemoveSprint maintain CurrentSprint, the single unfinished sprint, which
 * Sprint.Status also claims and releases.
 */
using System;
using System.Collections.Generic;
using NHibernate.Validator.Constraints;
using SharpArch.Core.DomainModel;

namespace Peak.Core
{
    public class Project : Entity
    {
        /// <summary>
        /// Every collection and the calendar are created up front, so a new project can take
        /// stories and sprints straight away.
        /// </summary>
        public Project()
        {
            Sprints = new List<Sprint>();
            Stories = new List<Story>();
            Users = new List<User>();
            Burndown = new List<ProjectBacklogEntry>();
            Calendar = new Calendar();
        }

        public virtual Calendar Calendar { get; set; }
        [NotNullNotEmpty]
        public virtual string Name { get; set; }
        [NotEmpty]
        public virtual string Vision { get; set; }
        [NotEmpty]
        public virtual string DefinitionOfDone { get; set; }
        public virtual IList<ProjectBacklogEntry> Burndown { get; set; }
        public virtual DateTime Start { get; set; }
        public virtual DateTime End { get; set; }
        public virtual DateTime Created { get; set; }
        [NotNullNotEmpty]
        public virtual string CreatedBy { get; set; }
        /// <summary>
        /// These totals are changed only by adding or subtracting story values here, never
        /// recomputed from Stories.
        /// </summary>
        public virtual TimeSpan RemainingEffort { get; set; }
        public virtual TimeSpan EstimatedEffort { get; set; }
        public virtual TimeSpan CurrentEffort { get; set; }
        [Min(0)]
        public virtual int StoryPoints { get; set; }
        public virtual IList<Sprint> Sprints { get; set; }
        public virtual IList<Story> Stories { get; set; }
        public virtual IList<User> Users { get; set; }
        public virtual Sprint CurrentSprint { get; set; }

        /// <summary>
        /// Adds the story's values as they stand at this call: a project at 10 points that gets a
        /// 3-point story reaches 13.
        /// </summary>
        public virtual void AddStory(Story story)
        {
            Stories.Add(story);
            story.Project = this;
            StoryPoints += story.StoryPoints;

            RemainingEffort += story.RemainingEffort;
            EstimatedEffort += story.EstimatedEffort;
            CurrentEffort += story.CurrentEffort;
        }
        /// <summary>
        /// Subtracts the story's current values, so the totals return to what they were before the
        /// story was added only if those values have not changed since.
        /// </summary>
        public virtual void RemoveStory(Story story)
        {
            Stories.Remove(story);
            story.Project = null;
            StoryPoints -= story.StoryPoints;
            RemainingEffort -= story.RemainingEffort;
            EstimatedEffort -= story.EstimatedEffort;
            CurrentEffort -= story.CurrentEffort;
            // The sprint takes the story out of its list and its totals, and clears story.Sprint.
            if (story.Sprint != null)
            {
                story.Sprint.RemoveStory(story);
            }
        }

        public virtual void AddSprint(Sprint sprint)
        {
            // While a sprint is current, adding an unfinished sprint throws; a Finished sprint can
            // be added at any time and never becomes current.
            if (CurrentSprint != null && sprint.Status != SprintStatus.Finished)
            {
                throw new OnlyOneOngoingSprintException();
            }
            if (sprint.Status != SprintStatus.Finished)
            {
                CurrentSprint = sprint;
            }
            Sprints.Add(sprint);
            sprint.Project = this;
        }

        public virtual void RemoveSprint(Sprint sprint)
        {
            // Clearing the slot lets another unfinished sprint be added or started afterwards.
            if (CurrentSprint == sprint)
            {
                CurrentSprint = null;
            }
            Sprints.Remove(sprint);
            sprint.Project = null;
        }
    }
}
