/*
 * Runs the quick search within the session's current project. One filter string goes to the bug,
 * task and story repositories, each scoped by the session project id. The page each repository
 * returns is merged into one SearchModel for the Results view, and Index shows the same view with
 * an empty model.
 */
using Peak.Core.DataInterfaces;
using Peak.Web.Controllers.Providers;
using Peak.Web.Controllers.Services;

namespace Peak.Web.Controllers
{
    public class SearchController : BaseController
    {
        private readonly IBugRepository _bugRepository;
        private readonly ITaskRepository _taskRepository;
        private readonly IStoryRepository _storyRepository;

        public SearchController(
            ISessionService sessionService, 
            IBugRepository bugRepository,
            ITaskRepository taskRepository,
            IStoryRepository storyRepository) : base(sessionService)
        {
            _bugRepository = bugRepository;
            _taskRepository = taskRepository;
            _storyRepository = storyRepository;
        }

        public System.Web.Mvc.ActionResult Index()
        {
            // Renders the Results view by name, so the empty search form and the result list share
            // one view.
            return View("Results", new Models.SearchModel());
        }

        public System.Web.Mvc.ActionResult Results(string quickFilter)
        {
            Models.SearchModel searchModel = new Models.SearchModel();

            // A null or empty filter skips all three queries, so the view gets an empty model with
            // QuickFilter left null.
            if(!string.IsNullOrEmpty(quickFilter))
            {
                searchModel.QuickFilter = quickFilter;

                var bugs = _bugRepository.GetPage(
                    new Core.BugFilter
                        {
                            QuickFilter = quickFilter,
                            ProjectId = _sessionService.ProjectId
                        });

                var tasks = _taskRepository.GetPage(
                    new Core.TaskFilter
                    {
                        QuickFilter = quickFilter,
                        ProjectId = _sessionService.ProjectId
                    });

                var stories = _storyRepository.GetPage(
                    new Core.StoryFilter
                    {
                        QuickFilter = quickFilter,
                        ProjectId = _sessionService.ProjectId
                    });

                // Rows are added bugs first, then tasks, then stories, which fixes the order of
                // Items.
                searchModel.AddBugs(bugs.Results);
                searchModel.AddTasks(tasks.Results);
                searchModel.AddStory(stories.Results);
            }

            // The model is not validated here; the View override also pushes this URL, query
            // included, onto the back-link stack.
            return View(searchModel);
        }
    }
}
