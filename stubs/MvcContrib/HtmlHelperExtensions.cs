// Stand-in for MvcContrib (MvcContrib.UI.Html): resolving an application-relative URL from a view.
using System.Web.Mvc;

namespace MvcContrib.UI.Html
{
    public static class HtmlHelperExtensions
    {
        /// <summary>
        /// "~/Content/a.png" becomes the URL under the application's root.
        /// </summary>
        public static string ResolveUrl(this HtmlHelper html, string relativeUrl)
        {
            return UrlHelper.GenerateContentUrl(relativeUrl, html.ViewContext.HttpContext);
        }
    }
}
