// Stand-in for MvcContrib (MvcContrib.ActionResults): redirect result built from an action expression.
using System;
using System.Linq.Expressions;
using System.Web.Mvc;

namespace MvcContrib.ActionResults
{
    /// <summary>Redirects to the action of controller T named by an expression.</summary>
    public class RedirectToRouteResult<T> : RedirectToRouteResult where T : Controller
    {
        public RedirectToRouteResult(Expression<Action<T>> expression)
            : base(ExpressionRouteValues.From(expression))
        {
        }
    }
}
