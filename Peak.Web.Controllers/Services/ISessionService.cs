using Peak.Core;

namespace Peak.Web.Controllers.Services
{
    /// <summary>
    /// The signed-in user's selections (project, story, sprint) and back link, kept per session.
    /// </summary>
    public interface ISessionService
    {
        int ProjectId { get; set; }
        int StoryId { get; set; }
        int SprintId { get; set; }
        Project Project { get; set; }
        Story Story { get; set; }
        Sprint Sprint { get; set; }
        bool IsProjectSelected { get; }
        IBackLink BackLink { get; }
        User User { get; }
    }
}
