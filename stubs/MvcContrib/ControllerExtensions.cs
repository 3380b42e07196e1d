// Stand-in for MvcContrib (MvcContrib): strongly typed RedirectToAction.
using System;
using System.Linq.Expressions;
using System.Web.Mvc;

namespace MvcContrib
{
    /// <summary>Redirects to the controller action named by an expression.</summary>
    public static class ControllerExtensions
    {
        public static RedirectToRouteResult RedirectToAction<T>(this T controller, Expression<Action<T>> action) where T : Controller
        {
            return new RedirectToRouteResult(ExpressionRouteValues.From(action));
        }

        public static RedirectToRouteResult RedirectToAction<T>(this Controller controller, Expression<Action<T>> action) where T : Controller
        {
            return new RedirectToRouteResult(ExpressionRouteValues.From(action));
        }
    }
}
