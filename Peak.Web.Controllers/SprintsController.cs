/*
 * Lists the session project's sprints, deletes a sprint, and records which sprint the session
 * works on before handing over to SprintController.
 */
using System.Linq;
using System.Web.Mvc;
using Peak.Core.DataInterfaces;
using Peak.Web.Controllers.Models;
using Peak.Web.Controllers.Services;
using SharpArch.Web.NHibernate;
using MvcContrib;

namespace Peak.Web.Controllers
{
    public class SprintsController : BaseController
    {
        private readonly ISprintRepository _sprintRepository;

        public SprintsController(ISessionService sessionService, ISprintRepository sprintRepository):base(sessionService)
        {
            _sprintRepository = sprintRepository;
        }
        
        public ActionResult Index()
        {
            // The session back link is reset each time the sprint list is shown.
            _sessionService.BackLink.Reset();
            var project = _sessionService.Project;
            return View(new SprintsModel(_sessionService.Project.Sprints.Select(f => new SprintModel(f, project)).ToList()));
        }

        [Transaction]
        public ActionResult Remove(int sprintId)
        {
            // The sprint is detached from the project before it is deleted, and both steps happen
            // in one transaction.
            var sprint = _sprintRepository.Get(sprintId);
            _sessionService.Project.RemoveSprint(sprint);
            _sprintRepository.Delete(sprint);
            return this.RedirectToAction(f => f.Index());
        }

        public ActionResult SelectSprint(int sprintId)
        {
            // Only the id is stored here. SprintController.Index then shows the session's Sprint.
            _sessionService.SprintId = sprintId;
            return this.RedirectToAction<SprintController>(f => f.Index());
        }
    }
}
