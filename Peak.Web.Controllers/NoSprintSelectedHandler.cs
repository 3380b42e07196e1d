/*
 * Exception filter that turns a SprintNotSelectedException into a redirect to the sprints index
 * and marks it handled; other exceptions pass through untouched.
 */
using System.Web.Mvc;

namespace Peak.Web.Controllers
{
    public class NoSprintSelectedHandler : HandleErrorAttribute
    {
        public override void OnException(ExceptionContext filterContext)
        {
            if (filterContext.Exception is SprintNotSelectedException)
            {
                filterContext.ExceptionHandled = true;
                 filterContext.Result = new MvcContrib.ActionResults.RedirectToRouteResult<SprintsController>(x=>x.Index()); 
            }
        }
    }
}
