/*
 * Builds three popup triggers: a link, an arrow image and a button. Each one gets a fresh GUID as
 * its id, and its click handler passes the popup id, its own id and the 'below left' placement to
 * the client-side Popup.show. Because the handler carries the trigger's own id, several triggers
 * on one page can open the same popup without clashing.
 */
using System;
using System.Linq.Expressions;
using System.Web.Mvc;
using System.Web.Mvc.Html;
using FluentValidation.Internal;
using FluentValidation.Results;
using MvcContrib.UI.InputBuilder.Helpers;
using System.Web.UI.WebControls;
using MvcContrib.FluentHtml;

namespace Peak.Web.Controllers.HtmlExtentions
{
    public static class PopupExtension
    {
        public static MvcHtmlString PopupLink(this HtmlHelper html, string label, string popupId)
        {
            // A new GUID per call keeps ids distinct when one popup has several triggers on a
            // page, so each handler refers to its own element.
            string clientId = Guid.NewGuid().ToString();
            TagBuilder tag = new TagBuilder("a")
            {
                Attributes =
                {
                    { "id", clientId },
                    { "href", "#" },
                    { "onClick", "Popup.show('" + popupId + "','" + clientId + "','below left',{'constrainToScreen':true});return false;" }
                },
                InnerHtml = label
            };

            // The handler's return false stops the browser from following the '#' href.
            return MvcHtmlString.Create(tag.ToString());
        }

        public static MvcHtmlString PopupDropDownButton(this HtmlHelper html, string popupId)
        {
            string clientId = Guid.NewGuid().ToString();

            // The image has no src; its appearance comes only from the down-arrow CSS class.
            TagBuilder tag = new TagBuilder("img")
            {
                Attributes =
                {
                    { "id", clientId },
                    { "class", "down-arrow" },
                    { "onClick", "Popup.show('" + popupId + "','" + clientId + "','below left',{'constrainToScreen':true});return false;"  }
                }
            };

            return MvcHtmlString.Create(tag.ToString());
        }

        public static MvcHtmlString PopupButton(this HtmlHelper html, string label, string popupId)
        {
            string clientId = Guid.NewGuid().ToString();

            // Inside a form a button defaults to submit, and the handler's return false is what
            // keeps the click from submitting the form.
            TagBuilder tag = new TagBuilder("button")
            {
                Attributes =
                {
                    { "id", clientId },
                    { "onClick", "Popup.show('" + popupId + "','" + clientId + "','below left',{'constrainToScreen':true});return false;"  }
                },
                InnerHtml = label
            };

            return MvcHtmlString.Create(tag.ToString());
        }
    }
}
