// Stand-in for ASP.NET MVC Futures (Microsoft.Web.Mvc): URL of a controller action named by an expression.
using System;
using System.Linq.Expressions;
using System.Web.Mvc;
using System.Web.Routing;
using MvcContrib;

namespace Microsoft.Web.Mvc
{
    /// <summary>Builds URLs from the route table for action expressions.</summary>
    public static class LinkExtensions
    {
        public static string BuildUrlFromExpression<T>(this HtmlHelper helper, Expression<Action<T>> action) where T : Controller
        {
            RouteValueDictionary values = ExpressionRouteValues.From(action);
            VirtualPathData path = helper.RouteCollection.GetVirtualPath(helper.ViewContext.RequestContext, values);
            return path == null ? null : path.VirtualPath;
        }
    }
}
