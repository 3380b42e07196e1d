/*
 * Creates, shows, edits, removes and self-assigns bugs under the story selected in the session.
 * Every action that takes an id goes through Find, so bugs of other projects are treated as
 * missing. Posted forms are validated by the model first. When the story or bug refuses a change
 * by throwing, the exception becomes a field error, the open transaction is rolled back and the
 * form is shown again. Successful saves return through Back.
 */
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
    /// <summary>
    /// Bugs under the selected story, beside its tasks.
    /// </summary>
    public class BugController : BaseController
    {
        private readonly IBugRepository _bugRepository;

        public BugController(ISessionService sessionService, IBugRepository bugRepository)
            : base(sessionService)
        {
            _bugRepository = bugRepository;
        }

        /// <summary>
        /// Bugs of another project are reported as not existing, as tasks are.
        /// </summary>
        private Bug Find(int bugId)
        {
            Bug bug = _bugRepository.Get(bugId);
            // A missing bug and a bug of another project both become null, so callers need only
            // one check.
            return bug == null || bug.Project != _sessionService.Project ? null : bug;
        }

        public ActionResult Index(int bugId)
        {
            Bug bug = Find(bugId);
            if (bug == null)
            {
                return MessageBox(Messages.BugNotExists);
            }
            return View(new BugModel(bug));
        }

        public ActionResult New()
        {
            // Reading the story first sends a visitor with none selected to the backlog.
            return View(new BugModel { StoryId = _sessionService.StoryId });
        }

        [ValidateInput(false)]
        [AcceptVerbs(HttpVerbs.Post)]
        [Transaction]
        public ActionResult New(BugModel bug)
        {
            // Validation runs before any entity is built, so an invalid form changes nothing.
            if (!bug.IsValid())
            {
                return View(bug);
            }

            Bug item = new Bug();
            // Creation stamps come from the server clock and the current thread's principal, not
            // from the form.
            item.Created = System.DateTime.Now;
            item.CreatedBy = Thread.CurrentPrincipal.Identity.Name;
            bug.UpdateNew(item, _sessionService.Project.Users);
            try
            {
                // The bug is added through the story, which may refuse it by throwing; no
                // repository save is called on this path.
                _sessionService.Story.AddBug(item);
            }
            catch (SprintPlaningException)
            {
                ModelState.AddModelError<BugModel>(f => f.Status, ValidationErrors.SprintIsInPlanningState);
                // Rolling back keeps the half-built bug out of the commit that the Transaction
                // attribute would otherwise make.
                _bugRepository.DbContext.RollbackTransaction();
                return View(bug);
            }
            catch (NotEstimatedException)
            {
                ModelState.AddModelError<BugModel>(f => f.RemainingEffort, ValidationErrors.NotEstimated);
                _bugRepository.DbContext.RollbackTransaction();
                return View(bug);
            }
            return Back();
        }

        public ActionResult Edit(int bugId)
        {
            Bug bug = Find(bugId);
            if (bug == null)
            {
                return MessageBox(Messages.BugNotExists);
            }
            return View(new BugModel(bug));
        }

        [ValidateInput(false)]
        [AcceptVerbs(HttpVerbs.Post)]
        [Transaction]
        public ActionResult Edit(BugModel bug)
        {
            if (!bug.IsValid())
            {
                return View(bug);
            }

            Bug item = Find(bug.Id);
            if (item == null)
            {
                return MessageBox(Messages.BugNotExists);
            }
            try
            {
                // On edit, only SprintPlaningException is turned into a field error.
                bug.UpdateEdit(item, _sessionService.Project.Users);
            }
            catch (SprintPlaningException)
            {
                ModelState.AddModelError<BugModel>(f => f.Status, ValidationErrors.SprintIsInPlanningState);
                _bugRepository.DbContext.RollbackTransaction();
                return View(bug);
            }
            // Unlike New, the changed bug is saved explicitly through the repository.
            _bugRepository.SaveOrUpdate(item);
            return Back();
        }

        [Transaction]
        public ActionResult Remove(int bugId)
        {
            Bug bug = Find(bugId);
            if (bug == null)
            {
                return MessageBox(Messages.BugNotExists);
            }
            // Removal goes through the bug's own story, and the user then lands on the page of the
            // story selected in the session.
            bug.Story.RemoveBug(bug);
            return this.RedirectToAction<StoryController>(f => f.Index(null, null));
        }

        [Transaction]
        public ActionResult AssignToMe(int bugId)
        {
            Bug bug = Find(bugId);
            if (bug == null)
            {
                return MessageBox(Messages.BugNotExists);
            }
            // The assignee is always the session's user; the change is written when the action's
            // transaction commits.
            bug.AssignedTo = _sessionService.User;
            return RedirectToThis();
        }
    }
}
