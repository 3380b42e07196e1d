/*
 * Lists, selects, creates and edits projects for the signed-in user, and keeps the user's default
 * project in step with the form's Default box. Selecting a project stores its id in the session,
 * clears the selected story and sprint, and goes to the dashboard; CheckDefault does this for the
 * default project. New and Edit validate the form, copy it onto a Project, and then set or clear
 * the default through UpdateDefault.
 */
using System;
using System.Linq;
using System.Threading;
using System.Web.Mvc;
using MvcContrib;
using Peak.Core;
using Peak.Core.DataInterfaces;
using Peak.Web.Controllers.Models;
using Peak.Web.Controllers.Services;
using SharpArch.Web.NHibernate;

namespace Peak.Web.Controllers
{
    public class ProjectsController : BaseController
    {
        private readonly IProjectRepository _projectRepository;

        public ProjectsController(ISessionService sessionService, IProjectRepository projectRepository)
            : base(sessionService)
        {
            _projectRepository = projectRepository;
        }

        /// <summary>
        /// The signed-in user's projects; the default one is marked.
        /// </summary>
        public ActionResult Index()
        {
            _sessionService.BackLink.Reset();
            var user = _sessionService.User;
            // Only projects assigned to the user name are listed; each row is marked default by
            // comparing ids.
            var projects = _projectRepository.GetAllByAssignedTo(user.UserName)
                .Select(f => new ProjectModel(f, IsDefault(user, f))).ToList();
            return View(projects);
        }

        public ActionResult SelectProject(int projectId)
        {
            _sessionService.ProjectId = projectId;
            // The story and sprint belong to the previous project, so they are cleared.
            _sessionService.Story = null;
            _sessionService.Sprint = null;
            return this.RedirectToAction<DashboardController>(x => x.Index(null));
        }

        /// <summary>
        /// Selects the user's default project, or shows the list when there is none.
        /// </summary>
        public ActionResult CheckDefault()
        {
            var user = _sessionService.User;
            if (user.DefaultProject == null)
            {
                return this.RedirectToAction(f => f.Index());
            }
            // SelectProject's result is returned directly, so no extra redirect is made.
            return SelectProject(user.DefaultProject.Id);
        }

        public ActionResult New()
        {
            // The project starts today and ends three months later; AddMonths clamps the day, so
            // 31 January gives 30 April.
            return View(new ProjectModel { Start = DateTime.Today, End = DateTime.Today.AddMonths(3) });
        }

        [ValidateInput(false)]
        [AcceptVerbs(HttpVerbs.Post)]
        [Transaction]
        public ActionResult New(ProjectModel project)
        {
            if (!project.IsValid())
            {
                return View(project);
            }

            var item = new Project();
            project.Update(item);
            item.Created = DateTime.Now;
            item.CreatedBy = Thread.CurrentPrincipal.Identity.Name;
            var user = _sessionService.User;
            // The creator joins the project's users, so it shows in their project list.
            item.Users.Add(user);
            // In NHibernate, Save assigns the generated id, so it must come before UpdateDefault
            // and before item.Id is read.
            _projectRepository.Save(item);
            UpdateDefault(user, item, project.Default);
            _sessionService.ProjectId = item.Id;
            return Back();
        }

        public ActionResult Edit(int projectId)
        {
            var project = _projectRepository.Get(projectId);
            if (project == null)
            {
                return this.RedirectToAction(f => f.Index());
            }
            return View(new ProjectModel(project, IsDefault(_sessionService.User, project)));
        }

        [ValidateInput(false)]
        [AcceptVerbs(HttpVerbs.Post)]
        [Transaction]
        public ActionResult Edit(ProjectModel project)
        {
            if (!project.IsValid())
            {
                return View(project);
            }

            var item = _projectRepository.Get(project.Id);
            if (item == null)
            {
                return this.RedirectToAction(f => f.Index());
            }
            project.Update(item);
            UpdateDefault(_sessionService.User, item, project.Default);
            return Back();
        }

        private static bool IsDefault(User user, Project project)
        {
            // Ids are compared rather than references, so this matches even when the two objects
            // were loaded separately.
            return user.DefaultProject != null && user.DefaultProject.Id == project.Id;
        }

        private static void UpdateDefault(User user, Project project, bool isDefault)
        {
            // A ticked box makes this project the default, replacing any other. An unticked box
            // clears the default only when it was this project, so another default project stays
            // default.
            if (isDefault)
            {
                user.DefaultProject = project;
            }
            else if (IsDefault(user, project))
            {
                user.DefaultProject = null;
            }
        }
    }
}
