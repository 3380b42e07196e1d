/*
 * Exception filter that marks a StoryNotSelectedException as handled and redirects to the project
 * backlog index; any other exception is left to the other error filters.
 */
using System.Web.Mvc;

namespace Peak.Web.Controllers.ErrorHandlers
{
    public class StoryNotSelectedHandler : HandleErrorAttribute
    {
        public override void OnException(ExceptionContext filterContext)
        {
            if (filterContext.Exception is StoryNotSelectedException)
            {
                filterContext.ExceptionHandled = true;
                filterContext.Result = new MvcContrib.ActionResults.RedirectToRouteResult<ProjectBacklogController>(x=>x.Index(null));
            }
        }
    }
}
