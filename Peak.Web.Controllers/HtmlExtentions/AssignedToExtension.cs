/*
 * Renders an assignee's display text: nothing for a null user, the localized Me label when the
 * user is the current principal, and otherwise the HTML-encoded user name.
 */
using System.Threading;
using System.Web.Mvc;
using Peak.Core;
using Peak.Resources;

namespace Peak.Web.Controllers.HtmlExtentions
{
    public static class AssignedToExtension
    {
        public static MvcHtmlString AssignedTo(this HtmlHelper html, User assignedTo)
        {
            if (assignedTo == null)
                return null;
            
            if (assignedTo.UserName == Thread.CurrentPrincipal.Identity.Name)
                return MvcHtmlString.Create(Labels.Me);

            return MvcHtmlString.Create(html.Encode(assignedTo.UserName));
        }
    }
}
