/*
 * Carries the criteria for a bug query: page and optional page size, story, assignee, quick-filter
 * text, status, sort, project and optional sprint.
 */
namespace Peak.Core
{
    public class BugFilter
    {
        /// <summary>
        /// No defaults are set here, so Page starts at 0 and PageSize at null until assigned.
        /// </summary>
        public int Page { get; set; }
        public int? PageSize { get; set; }
        public long StoryId { get; set; }
        public string AssignedTo { get; set; }
        public string QuickFilter { get; set; }
        public FilterBugStatus Status { get; set; }
        public SortDirection SortDirection { get; set; }
        public BugSortOrder SortOrder { get; set; }
        public int ProjectId { get; set; }
        public int? SprintId { get; set; }
    }
}
