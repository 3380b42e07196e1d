/*
 * Shows, selects, creates, edits and removes stories of the project selected in the session. Index
 * builds task and bug queries for the selected story from two filter forms and passes the results
 * through ViewData. Actions that take an id use Find, so stories of other projects are treated as
 * missing. Select stores the story in the session, where Index reads it. Posted forms are
 * validated first; domain refusals become field errors with the transaction rolled back, and
 * successful saves return through Back.
 */
using System;
using System.Threading;
using System.Web.Mvc;
using MvcContrib;
using Peak.Core;
using Peak.Core.DataInterfaces;
using Peak.Resources;
using Peak.Web.Controllers.Models;
using Peak.Web.Controllers.Services;
using SharpArch.Web.NHibernate;

namespace Peak.Web.Controllers
{
    public class StoryController : BaseController
    {
        private readonly IStoryRepository _storyRepository;
        private readonly ITaskRepository _taskRepository;
        private readonly IBugRepository _bugRepository;

        public StoryController(ISessionService sessionService, IStoryRepository storyRepository,
            ITaskRepository taskRepository, IBugRepository bugRepository)
            : base(sessionService)
        {
            _storyRepository = storyRepository;
            _taskRepository = taskRepository;
            _bugRepository = bugRepository;
        }

        /// <summary>
        /// Stories of another project are reported as not existing.
        /// </summary>
        private Story Find(int storyId)
        {
            Story story = _storyRepository.Get(storyId);
            return story == null || story.Project != _sessionService.Project ? null : story;
        }

        /// <summary>
        /// The selected story with its tasks and bugs; null filters keep the ones in the session.
        /// </summary>
        public ActionResult Index(TaskFilterModel taskFilter, BugFilterModel bugFilter)
        {
            Story story = _sessionService.Story;
            var tasks = new TaskFilter();
            // Both queries get the same project and story ids; only their statuses and sort
            // differ.
            taskFilter.Update(tasks, _sessionService.ProjectId, story.Id);
            var bugs = new BugFilter();
            bugFilter.Update(bugs, _sessionService.ProjectId, story.Id);
            // The filter forms go to the view so that its boxes show as they were ticked.
            ViewData["TaskFilter"] = taskFilter;
            ViewData["BugFilter"] = bugFilter;
            // Only each page's Results reach the view, not its paging data.
            ViewData["Tasks"] = _taskRepository.GetPage(tasks).Results;
            ViewData["Bugs"] = _bugRepository.GetPage(bugs).Results;
            return View(story);
        }

        public ActionResult Select(int storyId)
        {
            Story story = Find(storyId);
            if (story == null)
            {
                return MessageBox(Messages.StoryNotExists);
            }
            // Index takes no story id and reads this session value instead.
            _sessionService.Story = story;
            return this.RedirectToAction(f => f.Index(null, null));
        }

        public ActionResult New()
        {
            // The empty model starts with id and numbers at 0 and the status at its enum's
            // default.
            return View(new StoryModel());
        }

        [ValidateInput(false)]
        [AcceptVerbs(HttpVerbs.Post)]
        [Transaction]
        public ActionResult New(StoryModel story)
        {
            if (!story.IsValid())
            {
                return View(story);
            }

            Story item = new Story();
            item.Created = DateTime.Now;
            // Creation stamps come from the server clock and the current thread's principal, not
            // from the form.
            item.CreatedBy = Thread.CurrentPrincipal.Identity.Name;
            story.UpdateNew(item);
            // The story joins the project through AddStory; no repository save is called on this
            // path.
            _sessionService.Project.AddStory(item);
            return Back();
        }

        public ActionResult Edit(int storyId)
        {
            Story story = Find(storyId);
            if (story == null)
            {
                return MessageBox(Messages.StoryNotExists);
            }
            return View(new StoryModel(story));
        }

        [ValidateInput(false)]
        [AcceptVerbs(HttpVerbs.Post)]
        [Transaction]
        public ActionResult Edit(StoryModel story)
        {
            if (!story.IsValid())
            {
                return View(story);
            }

            Story item = Find(story.Id);
            if (item == null)
            {
                return MessageBox(Messages.StoryNotExists);
            }

            try
            {
                // UpdateEdit copies the other fields before it sets the status, so a refused
                // status leaves the entity partly changed; that is why the transaction is rolled
                // back.
                story.UpdateEdit(item);
            }
            catch (SprintPlaningException)
            {
                ModelState.AddModelError<StoryModel>(f => f.Status, ValidationErrors.SprintIsInPlanningState);
                _storyRepository.DbContext.RollbackTransaction();
                return View(story);
            }
            catch (NotFinishedTasksOrBugsException)
            {
                ModelState.AddModelError<StoryModel>(f => f.Status, ValidationErrors.NotFinishedTasksOrBugs);
                _storyRepository.DbContext.RollbackTransaction();
                return View(story);
            }
            // The modified stamps are set only once the status change has been accepted.
            item.Modified = DateTime.Now;
            item.ModifiedBy = Thread.CurrentPrincipal.Identity.Name;
            return Back();
        }

        [Transaction]
        public ActionResult Remove(int storyId)
        {
            Story story = Find(storyId);
            if (story == null)
            {
                return MessageBox(Messages.StoryNotExists);
            }
            // The story is taken out of the project's collection before it is deleted, so the
            // project no longer holds it.
            _sessionService.Project.RemoveStory(story);
            _storyRepository.Delete(story);
            // After removal the user goes to the backlog, since the removed story may be the one
            // selected in the session.
            return this.RedirectToAction<ProjectBacklogController>(f => f.Index(null));
        }
    }
}
