/*
 * Shows one page of the backlog of the project selected in the session.
 */
using System.Web.Mvc;
using Peak.Core;
using Peak.Core.DataInterfaces;
using Peak.Web.Controllers.Models;
using Peak.Web.Controllers.Services;

namespace Peak.Web.Controllers
{
    public class ProjectBacklogController : BaseController
    {
        private readonly IStoryRepository _storyRepository;

        public ProjectBacklogController(ISessionService sessionService, IStoryRepository storyRepository)
            : base(sessionService)
        {
            _storyRepository = storyRepository;
        }

        /// <summary>
        /// One page of the selected project's stories, as the filter (kept in the session) asks.
        /// </summary>
        public ActionResult Index(StoryFilterModel filter)
        {
            // Clearing the back-link stack makes page history start over at the backlog.
            _sessionService.BackLink.Reset();
            var criteria = new StoryFilter();
            // A fresh StoryFilter is filled on each request, while the filter form itself stays in
            // the session.
            filter.Update(criteria, _sessionService.ProjectId);
            return View(new BacklogModel { Filter = filter, Stories = _storyRepository.GetPage(criteria) });
        }
    }
}
