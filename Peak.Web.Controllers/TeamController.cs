/*
 * Manages the team of the project held in the session: it lists members, offers all users for
 * adding, and takes posted user ids to add or remove. Both post actions change that session
 * project's user collection in place, are marked as transactions, and then redirect to the list.
 */
using System.Linq;
using Peak.Core.DataInterfaces;
using Peak.Web.Controllers.Services;
using System.Web.Mvc;
using MvcContrib;
using SharpArch.Web.NHibernate;

namespace Peak.Web.Controllers
{
    public class TeamController : BaseController
    {
        private readonly IUserRepository _userRepository;

        public TeamController(ISessionService sessionService, IUserRepository userRepository)
            : base(sessionService)
        {
            _userRepository = userRepository;
        }

        public ActionResult Index()
        {
            // Shows only members of the session's project, not every user.
            return View(_sessionService.Project.Users);
        }

        public ActionResult Add()
        {
            // Lists every user, members included; the post action skips ids already in the team.
            var users = _userRepository.GetAll();
            return View(users);
        }

        /// <summary>
        /// Ids already in the project are skipped, so posting a duplicate id adds the user only
        /// once.
        /// </summary>
        [AcceptVerbs(HttpVerbs.Post)]
        [Transaction]
        public ActionResult Add(int[] userIds)
        {
            var project = _sessionService.Project;
            // A null userIds counts as an empty array, so nothing changes.
            foreach (var userId in userIds ?? new int[0])
            {
                if (project.Users.FirstOrDefault(f => f.Id == userId) == null)
                {
                    var user = _userRepository.Get(userId);
                    project.Users.Add(user);
                }
            }
            return this.RedirectToAction(f => f.Index());
        }

        [AcceptVerbs(HttpVerbs.Post)]
        [Transaction]
        public ActionResult Remove(int[] userIds)
        {
            var project = _sessionService.Project;
            foreach (var userId in userIds ?? new int[0])
            {
                var user = project.Users.FirstOrDefault(f => f.Id == userId);
                project.Users.Remove(user);
            }
            return this.RedirectToAction(f => f.Index());
        }
    }
}
