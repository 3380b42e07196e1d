/*
 * Holds the bug list's filter form and copies it, with the project and story ids, onto a BugFilter
 * for the repository.
 */
using Peak.Core;

namespace Peak.Web.Controllers.Models
{
    /// <summary>
    /// The filter of a story's bug list; it starts with every status.
    /// </summary>
    public class BugFilterModel
    {
        public BugFilterModel()
        {
            StatusToDo = StatusInProgress = StatusReadyForTest = StatusDone = true;
            SortOrder = BugSortOrder.Name;
        }

        public bool StatusToDo { get; set; }
        public bool StatusInProgress { get; set; }
        public bool StatusReadyForTest { get; set; }
        public bool StatusDone { get; set; }
        public BugSortOrder SortOrder { get; set; }
        /// <summary>
        /// SortDirection is not set in the constructor, so it starts at its enum's default value.
        /// </summary>
        public SortDirection SortDirection { get; set; }

        public void Update(BugFilter filter, int projectId, int storyId)
        {
            filter.ProjectId = projectId;
            filter.StoryId = storyId;
            filter.SortOrder = SortOrder;
            filter.SortDirection = SortDirection;
            filter.Status = FilterBugStatus.None;
            if (StatusToDo) filter.Status |= FilterBugStatus.ToDo;
            if (StatusInProgress) filter.Status |= FilterBugStatus.InProgress;
            if (StatusReadyForTest) filter.Status |= FilterBugStatus.ReadyForTest;
            if (StatusDone) filter.Status |= FilterBugStatus.Done;
        }
    }
}
