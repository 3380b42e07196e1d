/*
 * Flattens a task or a bug into one dashboard row shape. It copies id, name, story, assignee and
 * remaining effort and tags the Type. Status becomes localized text looked up in the Statuses
 * resources by the enum name, and Path shows where the item sits.
 */
using Peak.Resources;
using SharpArch.Core.PersistenceSupport;

namespace Peak.Web.Controllers.Models
{
    public class DashboardItem
    {
        public DashboardItem(Core.Task task)
        {
            Id = task.Id;
            Type = DashboardItemType.Task;
            Name = task.Name;
            Story = task.Story;
            // ResourceManager.GetString returns null when no resource has the status name as its
            // key.
            Status = Statuses.ResourceManager.GetString(task.Status.ToString());
            AssignedTo = task.AssignedTo;
            RemainingEffort = task.RemainingEffort;
            // Path is built only when there is a story: the sprint name and story name joined by a
            // backslash, e.g. "Sprint 1\Login", or the Backlog label in place of the sprint. With
            // no story, Path stays null.
            if (task.Story != null)
            {
                if (task.Story.Sprint != null)
                    Path = task.Story.Sprint.Name + "\\" + task.Story.Name;
                else
                    Path = Labels.Backlog + "\\" + task.Story.Name;
            }
        }

        public DashboardItem(Core.Bug bug)
        {
            Id = bug.Id;
            Type = DashboardItemType.Bug;
            Name = bug.Name;
            Story = bug.Story;
            Status = Statuses.ResourceManager.GetString(bug.Status.ToString());
            AssignedTo = bug.AssignedTo;
            RemainingEffort = bug.RemainingEffort;
            if (bug.Story != null)
            {
                if (bug.Story.Sprint != null)
                    Path = bug.Story.Sprint.Name + "\\" + bug.Story.Name;
                else
                    Path = Labels.Backlog + "\\" + bug.Story.Name;
            }
        }

        public string Name { get; set; }

        public DashboardItemType Type { get; set; }

        public int Id { get; set; }

        public string Status { get; set; }

        public Core.Story Story { get; set; }

        public Core.User AssignedTo { get; set; }

        public System.TimeSpan RemainingEffort { get; set; }

        public string Path { get; set; }
    }
}
