/*
 * Gives authenticated controllers a shared base. The attributes require a signed-in user and
 * attach exception handlers, two of which redirect when no sprint or story is selected. Every View
 * overload records the current request URL on the session's back-link stack, and Back and
 * RedirectToThis read that stack to send the browser to an earlier page or the current one.
 */
using Peak.Web.Controllers.ErrorHandlers;
using Peak.Web.Controllers.Models;
using Peak.Web.Controllers.Services;
using System.Web.Mvc;

namespace Peak.Web.Controllers
{
    [ProjectNotSelectedHandler]
    [NoSprintSelectedHandler]
    [HandleError(Order = 4)]
    [Authorize]
    [StoryNotSelectedHandler]
    public class BaseController : Controller
    {
        protected readonly ISessionService _sessionService;
        public BaseController(ISessionService sessionService)
        {
            _sessionService = sessionService;
        }

        /// <summary>
        /// Each overload hides Controller.View with new, so the push happens only when a call is
        /// bound at compile time to BaseController or a subclass; calls made through a Controller
        /// reference skip it.
        /// </summary>
        public new ActionResult View()
        {
            _sessionService.BackLink.Push(Request.Url);
            return base.View();
        }

        public new ActionResult View(string viewName)
        {
            _sessionService.BackLink.Push(Request.Url);
            return base.View(viewName);
        }

        public new ActionResult View(string viewName, object model)
        {
            _sessionService.BackLink.Push(Request.Url);
            return base.View(viewName, model);
        }

        public new ActionResult View(IView view)
        {
            _sessionService.BackLink.Push(Request.Url);
            return base.View(view);
        }

        public new ActionResult View(IView view, object model)
        {
            _sessionService.BackLink.Push(Request.Url);
            return base.View(view, model);
        }

        public new ActionResult View(object model)
        {
            _sessionService.BackLink.Push(Request.Url);
            return base.View(model);
        }

        public ActionResult Back()
        {
            // Pop removes the top entry and redirects to its path and query only, dropping the
            // host part.
            return Redirect(_sessionService.BackLink.Pop().PathAndQuery);
        }

        public ActionResult RedirectToThis()
        {
            return Redirect(_sessionService.BackLink.CurrentUrl.PathAndQuery);
        }

        public ActionResult MessageBox(string message)
        {
            // Goes through the View override, so showing a message also records a back link.
            return View("MessageBox", new MessageBoxModel { Message = message });
        }
    }
}
