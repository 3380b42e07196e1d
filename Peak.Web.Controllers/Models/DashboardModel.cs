/*
 * Collects tasks and bugs as DashboardItem rows for the dashboard view, next to the filter that
 * chose them. Callers add each kind and then call Sort, so that both kinds share one order.
 */
using System.Collections.Generic;
using System.Linq;
using Peak.Core;

namespace Peak.Web.Controllers.Models
{
    /// <summary>
    /// Tasks and bugs listed together on the dashboard.
    /// </summary>
    public class DashboardModel
    {
        public DashboardModel(DashboardFilterModel filter)
        {
            Filter = filter;
            Items = new List<DashboardItem>();
        }

        public DashboardFilterModel Filter { get; private set; }
        public List<DashboardItem> Items { get; private set; }

        public void AddTasks(IEnumerable<Task> tasks)
        {
            Items.AddRange(tasks.Select(f => new DashboardItem(f)));
        }

        public void AddBugs(IEnumerable<Bug> bugs)
        {
            Items.AddRange(bugs.Select(f => new DashboardItem(f)));
        }

        /// <summary>
        /// By story path, then by name.
        /// </summary>
        public void Sort()
        {
            // OrderBy is stable and builds a new list, so rows with equal path and name keep the
            // order in which they were added.
            Items = Items.OrderBy(f => f.Path).ThenBy(f => f.Name).ToList();
        }
    }
}
