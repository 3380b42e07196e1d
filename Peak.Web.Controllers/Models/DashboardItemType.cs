/*
 * Tells whether a dashboard row came from a task or a bug.
 */
namespace Peak.Web.Controllers.Models
{
    public enum DashboardItemType
    {
        Task,
        Bug
    }
}
