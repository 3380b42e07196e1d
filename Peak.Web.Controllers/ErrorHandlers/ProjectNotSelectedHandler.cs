using System.Web.Mvc;

namespace Peak.Web.Controllers.ErrorHandlers
{
    /// <summary>
    /// Sends a page that needs a project, with none selected, to the project list.
    /// </summary>
    public class ProjectNotSelectedHandler : HandleErrorAttribute
    {
        public override void OnException(ExceptionContext filterContext)
        {
            if (filterContext.Exception is ProjectNotSelectedException)
            {
                filterContext.ExceptionHandled = true;
                filterContext.Result = new MvcContrib.ActionResults.RedirectToRouteResult<ProjectsController>(x => x.Index());
            }
        }
    }
}
