/*
 * Carries the criteria for a task query: page and optional page size, story, assignee,
 * quick-filter text, status, sort, project and optional sprint.
 */
namespace Peak.Core
{
    public class TaskFilter
    {
        /// <summary>
        /// No defaults are set, so Page is 0 and PageSize null until assigned.
        /// </summary>
        public int Page { get; set; }
        public int? PageSize { get; set; }
        public long StoryId { get; set; }
        public string AssignedTo { get; set; }
        public string QuickFilter { get; set; }
        public FilterTaskStatus Status { get; set; }
        public SortDirection SortDirection { get; set; }
        public TaskSortOrder SortOrder { get; set; }
        public int ProjectId { get; set; }
        public int? SprintId { get; set; }
    }
}
