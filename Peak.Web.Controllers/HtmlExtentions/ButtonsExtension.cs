/*
 * Renders buttons and icon action links whose targets come from strongly typed controller-action
 * expressions, which BuildUrlFromExpression turns into URL strings. Buttons are built with
 * html.Button and an inline onclick script that does one of three things: navigates with
 * document.location, points a named form at the action and submits it, or returns the result of a
 * confirmDelete or confirmDeleteForm call the page must define. Icon helpers wrap an image from
 * ~/Content/Images in a div or anchor with the action class and a localized tooltip. The formName
 * passed to the form-based helpers must equal the id of a form on the page, because the script
 * selects it with '#' plus that name.
 */
using System.Linq.Expressions;
using MvcContrib;
using MvcContrib.UI.Html;
using Peak.Core;
using Peak.Resources;
using Peak.Web.Controllers;
using Microsoft.Web.Mvc;
using System.Web;
using System.Web.Mvc;

namespace Peak.Web.Controllers.HtmlExtentions
{
    /// <summary>
    /// HTML helpers for page actions; every button carries the formButton class and action links
    /// use the action class.
    /// </summary>
    public static class ButtonsExtension
    {
        
        public static MvcHtmlString CancelButton(this HtmlHelper html)
        {
             // Cancel always routes through BaseController.Back, which returns to the stored back
             // link.
             return html.PeakButton<BaseController>(f => f.Back(), Buttons.Cancel);
        }


        /// <summary>
        /// Gives no onclick script, so the enclosing form posts to its own action with the
        /// localized Ok text on the button.
        /// </summary>
        public static MvcHtmlString OkButton(this HtmlHelper html)
        {
            return html.PeakSubmitButton(Buttons.Ok);
        }


        public static MvcHtmlString PeakSubmitButton(this HtmlHelper html, string text)
        {
            // Passing null as the onclick keeps the browser's plain submit behaviour; other
            // helpers in this class pass a script instead.
            return html.Button("button", text, HtmlButtonType.Submit, null, new { @class = "formButton"});
        }

        /// <summary>
        /// Both formName and the URL are put into the script between quotes without escaping, so
        /// neither may contain a single quote.
        /// </summary>
        public static MvcHtmlString PeakSubmitButton<T>(this HtmlHelper html,  Expression<System.Action<T>> action,string text, string formName) where T : Controller
        {
            

             // Retargets the named form to the action's URL and submits it, so one form can post
             // to several actions. Example: formName "list" gives $('#list').attr('action', url).
             return html.Button("button", text, HtmlButtonType.Submit,
                string.Format(@"$('#{0}').attr('action','{1}');
          $('#{0}').submit()", formName, html.BuildUrlFromExpression(action)), new { @class = "formButton" });
        }



        public static MvcHtmlString PeakButton<T>(this HtmlHelper html, Expression<System.Action<T>> action, string text) where T : Controller
        {
            string url = html.BuildUrlFromExpression(action);
            
            // The Button type means no form is submitted; a GET to the action's URL happens by
            // setting document.location.
            return html.Button("button", text, HtmlButtonType.Button, "document.location='" + url + "'", new { @class = "formButton"});
        }

        /// <summary>
        /// onClickCommand is used as raw script, so the caller supplies complete JavaScript and the
        /// text is not checked here.
        /// </summary>
        public static MvcHtmlString PeakButton(this HtmlHelper html, string onClickCommand, string text) 
        {
          

            return html.Button("button", text, HtmlButtonType.Button, onClickCommand, new { @class = "formButton" });
        }

        /// <summary>
        /// The button is of Submit type, but its onclick returns confirmDeleteForm's result; a
        /// false return stops the browser's default submit.
        /// </summary>
        public static MvcHtmlString PeakRemoveButton<T>(this HtmlHelper html, Expression<System.Action<T>> action, string formName) where T : Controller
        {
            string url = html.BuildUrlFromExpression(action);
            return html.Button("button", Peak.Resources.Buttons.Remove, HtmlButtonType.Submit, 
                string.Format("return confirmDeleteForm('{0}','{1}','{2}');",Messages.ConfirmDeleteMany, url, formName), new { @class = "formButton" });
        }

        public static MvcHtmlString PeakButton<T>(this HtmlHelper html, Expression<System.Action<T>> action, string @params, string text) where T : Controller
        {
            string url = html.BuildUrlFromExpression(action);

            // @params is placed unquoted into JavaScript and evaluated in the browser, so it must
            // be a script expression that yields the query string, e.g. "'id=' + sel".
            return html.Button("button", text, HtmlButtonType.Button, "document.location='" + url + "?'+" + @params , new { @class = "formButton" });
        }

        /// <summary>
        /// The wrapper is a div rather than an anchor, so clicking does nothing beyond the image's
        /// onclick; the div carries only the tooltip and the action class.
        /// </summary>
        public static MvcHtmlString Delete<T>(this HtmlHelper html, Expression<System.Action<T>> action) where T: Controller
        {
            string url = html.BuildUrlFromExpression(action);
            

            TagBuilder img = new TagBuilder("img");
            // The app-relative path is resolved against the application root, so the image loads
            // whatever page path the helper is rendered on.
            img.Attributes.Add("src", html.ResolveUrl("~/Content/Images/trash.png"));
            // The message and URL are put between single quotes with no escaping, so a quote in
            // either breaks the script.
            img.Attributes.Add("onclick", "return confirmDelete('" + Messages.ConfirmDelete + "','" + url + "')");

            TagBuilder div = new TagBuilder("div");
            div.Attributes.Add("title",ToolTips.Delete);
            div.AddCssClass("action");
            // TagBuilder.ToString renders the img in normal mode, as an opening and closing tag
            // pair inside the div.
            div.InnerHtml = img.ToString();

            return MvcHtmlString.Create(div.ToString());
        }

        /// <summary>
        /// Uses the same div and trash image as Delete, but passes the form id and the many-items
        /// message, so confirmation covers the form's selection instead of one URL.
        /// </summary>
        public static MvcHtmlString DeleteMany<T>(this HtmlHelper html, Expression<System.Action<T>> action, string formName) where T: Controller
        {

            TagBuilder img = new TagBuilder("img");
            img.Attributes.Add("src", html.ResolveUrl("~/Content/Images/trash.png"));
            // confirmDeleteForm gets the message, target URL and form id in that order, matching
            // PeakRemoveButton.
            img.Attributes.Add("onclick", string.Format("return confirmDeleteForm('{0}','{1}','{2}');",Messages.ConfirmDeleteMany, html.BuildUrlFromExpression(action), formName));
            

            TagBuilder div = new TagBuilder("div");
            div.Attributes.Add("title", ToolTips.Delete);
            div.AddCssClass("action");
            div.InnerHtml = img.ToString();

            return MvcHtmlString.Create(div.ToString());
        }


        /// <summary>
        /// A plain anchor with an href, so editing opens by GET without confirmation; GoToStory and
        /// Print use the same structure and differ only in image and tooltip.
        /// </summary>
        public static MvcHtmlString Edit<T>(this HtmlHelper html, Expression<System.Action<T>> action) where T: Controller
        {
            string url = html.BuildUrlFromExpression(action);

            
            TagBuilder img = new TagBuilder("img");
            img.Attributes.Add("src", html.ResolveUrl("~/Content/Images/edit.png"));

            TagBuilder link = new TagBuilder("a");
            link.AddCssClass("action");
            link.Attributes.Add("href", url);
            link.Attributes.Add("title", ToolTips.Edit);
            link.InnerHtml = img.ToString();

            return MvcHtmlString.Create(link.ToString());
        }

        /// <summary>
        /// The link stays visible for unassigned tasks and tasks of other users; the name test is
        /// case-sensitive string equality between UserName and the thread principal's name.
        /// </summary>
        public static MvcHtmlString AssignToMe<T>(this HtmlHelper html, Expression<System.Action<T>> action, User assigned) where T : Controller
        {

            // No link when the task is already assigned to the current user; the null result
            // renders nothing.
            if (assigned != null && assigned.UserName == System.Threading.Thread.CurrentPrincipal.Identity.Name)
            {
                return null;
            }

            string url = html.BuildUrlFromExpression(action);

            TagBuilder img = new TagBuilder("img");
            img.Attributes.Add("src", html.ResolveUrl("~/Content/Images/assignToMe.png"));

            TagBuilder link = new TagBuilder("a");
            link.AddCssClass("action");
            link.Attributes.Add("href", url);
            link.Attributes.Add("title", ToolTips.AssignToMe);
            link.InnerHtml = img.ToString();

            return MvcHtmlString.Create(link.ToString());
        }

        /// <summary>
        /// Never hidden, unlike AssignToMe, because which tasks are affected depends on what the
        /// form holds when it is submitted.
        /// </summary>
        public static MvcHtmlString AssignToMeMany<T>(this HtmlHelper html, Expression<System.Action<T>> action, string formName) where T : Controller
        {

            TagBuilder img = new TagBuilder("img");
            img.Attributes.Add("src", html.ResolveUrl("~/Content/Images/assignToMe.png"));

            TagBuilder link = new TagBuilder("a");
            link.AddCssClass("action");

            // href "#" keeps the link from navigating; the click handler posts the form to the
            // action instead, so the selected ids are sent.
            link.Attributes.Add("href", "#");
            // The form's action is overwritten before submit, so a later plain submit of the same
            // form on this page also goes to this action.
            link.Attributes.Add("onclick", string.Format("$('#{0}').attr('action','{1}');$('#{0}').submit()", formName, html.BuildUrlFromExpression(action)));
            link.Attributes.Add("title", ToolTips.AssignToMe);
            link.InnerHtml = img.ToString();

            return MvcHtmlString.Create(link.ToString());
        }

        /// <summary>
        /// Navigates by GET to the story action with no confirmation, like Edit.
        /// </summary>
        public static MvcHtmlString GoToStory<T>(this HtmlHelper html, Expression<System.Action<T>> action) where T : Controller
        {
            string url = html.BuildUrlFromExpression(action);

            TagBuilder img = new TagBuilder("img");
            img.Attributes.Add("src", html.ResolveUrl("~/Content/Images/story.png"));

            TagBuilder link = new TagBuilder("a");
            link.AddCssClass("action");
            link.Attributes.Add("href", url);
            link.Attributes.Add("title", ToolTips.GoToStory);
            link.InnerHtml = img.ToString();

            return MvcHtmlString.Create(link.ToString());
        }

        /// <summary>
        /// No target attribute is set, so the print view opens in the current window.
        /// </summary>
        public static MvcHtmlString Print<T>(this HtmlHelper html, Expression<System.Action<T>> action) where T : Controller
        {
            string url = html.BuildUrlFromExpression(action);

            TagBuilder img = new TagBuilder("img");
            img.Attributes.Add("src", html.ResolveUrl("~/Content/Images/print.png"));

            TagBuilder link = new TagBuilder("a");
            link.AddCssClass("action");
            link.Attributes.Add("href", url);
            link.Attributes.Add("title", ToolTips.Print);
            link.InnerHtml = img.ToString();

            return MvcHtmlString.Create(link.ToString());
        }
    }
}
