/*
 * Carries paging, text, project, sprint, status, sort and sprint-assignment criteria for story
 * queries.
 */
namespace Peak.Core
{
    /// <summary>
    /// Story filter for filtering results.
    /// </summary>
    public class StoryFilter
    {
        public int Page { get; set; }
        public int? PageSize { get; set; }
        public string QuickFilter { get; set; }
        public int ProjectId { get; set; }
        public int? SprintId { get; set; }
        public FilterStoryStatus Status { get; set; }
        public SortDirection SortDirection { get; set; }
        public StorySortOrder SortOrder { get; set; }
        public bool? AssignedToSprint { get; set; }

        public StoryFilter()
        {
            // New filters start at page 0 with 20 items per page; PageSize is nullable, so a
            // caller can set it to null.
            Page = 0;
            PageSize = 20;
        }
        
    }
}
