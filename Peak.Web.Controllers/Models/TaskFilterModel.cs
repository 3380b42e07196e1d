/*
 * Holds the task list's filter form and copies it, with the project and story ids, onto a
 * TaskFilter for the task repository.
 */
using Peak.Core;

namespace Peak.Web.Controllers.Models
{
    /// <summary>
    /// The filter of a story's task list; it starts with every status.
    /// </summary>
    public class TaskFilterModel
    {
        public TaskFilterModel()
        {
            StatusToDo = StatusInProgress = StatusDone = true;
            SortOrder = TaskSortOrder.Name;
        }

        public bool StatusToDo { get; set; }
        public bool StatusInProgress { get; set; }
        public bool StatusDone { get; set; }
        public TaskSortOrder SortOrder { get; set; }
        public SortDirection SortDirection { get; set; }

        public void Update(TaskFilter filter, int projectId, int storyId)
        {
            filter.ProjectId = projectId;
            filter.StoryId = storyId;
            filter.SortOrder = SortOrder;
            filter.SortDirection = SortDirection;
            filter.Status = FilterTaskStatus.None;
            if (StatusToDo) filter.Status |= FilterTaskStatus.ToDo;
            if (StatusInProgress) filter.Status |= FilterTaskStatus.InProgress;
            if (StatusDone) filter.Status |= FilterTaskStatus.Done;
        }
    }
}
