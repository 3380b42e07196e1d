/*
 * Tells whether a search result row is a story, a task or a bug.
 */
namespace Peak.Web.Controllers.Models
{
    public enum SearchResultItemType
    {
        Story,
        Task,
        Bug
    }
}
