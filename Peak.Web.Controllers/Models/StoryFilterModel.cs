/*
 * Holds the backlog's filter and paging form, which StoryFilterModelBinder keeps in the session.
 * Update copies it, with the project id, onto a StoryFilter for the story repository.
 */
using Peak.Core;

namespace Peak.Web.Controllers.Models
{
    /// <summary>
    /// The backlog's filter form; it starts with the stories that are not done.
    /// </summary>
    public class StoryFilterModel
    {
        public StoryFilterModel()
        {
            // Page keeps its default of 0.
            PageSize = 20;
            StatusToDo = StatusInProgress = StatusVerify = true;
        }

        public int Page { get; set; }
        public int PageSize { get; set; }
        public string QuickFilter { get; set; }
        public bool StatusToDo { get; set; }
        public bool StatusInProgress { get; set; }
        public bool StatusVerify { get; set; }
        public bool StatusDone { get; set; }
        public SortDirection SortDirection { get; set; }
        public StorySortOrder SortOrder { get; set; }
        /// <summary>
        /// Nullable, so the filter has three states; null is passed on to the query object
        /// unchanged.
        /// </summary>
        public bool? AssignedToSprint { get; set; }

        public void Update(StoryFilter filter, int projectId)
        {
            filter.ProjectId = projectId;
            filter.Page = Page;
            filter.PageSize = PageSize;
            filter.QuickFilter = QuickFilter;
            filter.SortDirection = SortDirection;
            filter.SortOrder = SortOrder;
            filter.AssignedToSprint = AssignedToSprint;
            filter.Status = FilterStoryStatus.None;
            if (StatusToDo) filter.Status |= FilterStoryStatus.ToDo;
            if (StatusInProgress) filter.Status |= FilterStoryStatus.InProgress;
            if (StatusVerify) filter.Status |= FilterStoryStatus.Verify;
            if (StatusDone) filter.Status |= FilterStoryStatus.Done;
        }
    }
}
