/*
 * Holds a quick-search query and its mixed results. The Add methods turn bugs, tasks and stories
 * into SearchResultItem rows appended to Items in call order. The validator requires QuickFilter
 * to be non-null and non-empty. Each result row records its kind, a localized status text and a
 * path naming its sprint or the backlog.
 */
using System.Collections.Generic;
using FluentValidation;
using Peak.Core;
using SharpArch.Core.CommonValidator;

namespace Peak.Web.Controllers.Models
{
    public class SearchModel : ModelBase
    {
        public SearchModel()
            : base(() => new SearchModelValidator())
        {
            // Items starts empty so the Add methods and the view can use it without null checks.
            Items = new List<SearchResultItem>();
        }

        public List<SearchResultItem> Items { get; set; }

        public string QuickFilter { get; set; }

        public void AddBugs(IEnumerable<Bug> bugs)
        {
            foreach (Bug bug in bugs)
            {
                Items.Add(new SearchResultItem(bug));
            }
        }

        public void AddTasks(IEnumerable<Core.Task> tasks)
        {
            foreach (Core.Task task in tasks)
            {
                Items.Add(new SearchResultItem(task));
            }
        }

        /// <summary>
        /// Internal, unlike the other Add methods, so only code in this assembly can add stories.
        /// </summary>
        internal void AddStory(IEnumerable<Story> stories)
        {
            foreach (Story story in stories)
            {
                Items.Add(new SearchResultItem(story));
            }
        }
    }

    public class SearchModelValidator : AbstractValidator<SearchModel>
    {
        public SearchModelValidator()
        {
            RuleFor(f => f.QuickFilter).NotNull().NotEmpty();
        }
    }

    public class SearchResultItem
    {
        /// <summary>
        /// Task here is the Peak.Core task type brought in by the using directive.
        /// </summary>
        public SearchResultItem(Task task)
        {
            Id = task.Id;
            Type = SearchResultItemType.Task;
            Name = task.Name;
            Assigned = task.AssignedTo;
            // Paths use " \ " with spaces, e.g. "Sprint 1 \ Login", unlike the dashboard rows;
            // with no story, Path stays null.
            if (task.Story != null)
            {
                if (task.Story.Sprint != null)
                    Path = task.Story.Sprint.Name + " \\ " + task.Story.Name;
                else
                    Path = Resources.Labels.Backlog + " \\ " + task.Story.Name;
            }
            Status = Resources.Statuses.ResourceManager.GetString(task.Status.ToString());
        }

        public SearchResultItem(Bug bug)
        {
            Id = bug.Id;
            Type = SearchResultItemType.Bug;
            Name = bug.Name;
            Assigned = bug.AssignedTo;
            if (bug.Story != null)
            {
                if (bug.Story.Sprint != null)
                    Path = bug.Story.Sprint.Name + " \\ " + bug.Story.Name;
                else
                    Path = Resources.Labels.Backlog + " \\ " + bug.Story.Name;
            }
            Status = Resources.Statuses.ResourceManager.GetString(bug.Status.ToString());
        }

        /// <summary>
        /// A story's path is just its sprint name, or the Backlog label when it has no sprint;
        /// Assigned is not set for stories.
        /// </summary>
        public SearchResultItem(Story story)
        {
            Id = story.Id;
            Type = SearchResultItemType.Story;
            Name = story.Name;
            if (story.Sprint != null)
                Path = story.Sprint.Name;
            else
                Path = Resources.Labels.Backlog;

            Status = Resources.Statuses.ResourceManager.GetString(story.Status.ToString());
        }

        public string Name { get; set; }

        public SearchResultItemType Type { get; set; }

        public int Id { get; set; }

        public User Assigned { get; set; }

        public string Path { get; set; }

        public string Status { get; set; }

    }
}
