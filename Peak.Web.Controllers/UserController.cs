/*
 * Shows the signed-in user's own record, looked up in the user repository by the name on the
 * authentication identity; BaseController's Authorize attribute means a signed-in name is present.
 */
using Peak.Core.DataInterfaces;
using Peak.Web.Controllers.Services;

namespace Peak.Web.Controllers
{
    public class UserController : BaseController
    {
        private readonly IUserRepository _userRepository;
        public UserController(ISessionService sessionService, IUserRepository userRepository)
            : base(sessionService)
        {
            _userRepository = userRepository;
        }


        public System.Web.Mvc.ActionResult Index()
        {
            return View(_userRepository.GetByUserName(User.Identity.Name));
        }
    }
}
