/*
 * Renders a drop-down of users for a view model property, reading the current value through the
 * compiled expression. The list starts with a Not selected entry whose value is empty, then a Me
 * entry for the current principal. It then adds the session project's other users sorted by name
 * and marks whichever entry matches the current value. The field name is built from the same
 * expression, so the posted value binds back to that property.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Web.Mvc;
using System.Web.Mvc.Html;
using System.Web.UI.WebControls;
using FluentValidation.Internal;
using FluentValidation.Results;
using MvcContrib.FluentHtml;
using CommonServiceLocator;
using MvcContrib.UI.InputBuilder.Helpers;
using Peak.Core;
using Peak.Resources;
using Peak.Web.Controllers.Models;
using Peak.Web.Controllers.Services;

namespace Peak.Web.Controllers.HtmlExtentions
{
    public static class UsersListExtension
    {
        public static MvcHtmlString UsersList<T>(this IViewModelContainer<T> html, Expression<Func<T, object>> action) where T : class
        {
            // The expression is compiled on every call and run against the model; a non-null value
            // is compared by its ToString text.
            object value = action.Compile()(html.ViewModel);
            string selectedUserName = null;
            if (value != null)
            {
                selectedUserName = value.ToString();
            }
            // The session service comes from the service locator because a static extension method
            // has no constructor to inject into.
            ISessionService sessionService = ServiceLocator.Current.GetInstance<ISessionService>();
            List<SelectListItem> selectListItemList = new List<SelectListItem>();
            selectListItemList.Add(new SelectListItem()
                {
                   Selected = selectedUserName == null,
                   Text = Labels.NotSelected,
                   Value = ""
                }
            );
            selectListItemList.Add(new SelectListItem()
            {
                Selected = selectedUserName == Thread.CurrentPrincipal.Identity.Name,
                Text = Labels.Me,
                Value = Thread.CurrentPrincipal.Identity.Name
            }
            );
            foreach (User user in (from f in sessionService.Project.Users
                                    orderby f.UserName
                                    select f))
            {
                // The current user is skipped because the Me entry already carries that name. For
                // example, with users ann and bob and bob signed in, the list is Not selected, Me
                // (bob), ann.
                if (user.UserName != Thread.CurrentPrincipal.Identity.Name)
                    selectListItemList.Add(new SelectListItem()
                        {
                            Selected = user.UserName == selectedUserName,
                            Text = user.UserName,
                            Value = user.UserName
                        }
                    );
            }

           return html.Html.DropDownList(ReflectionHelper.BuildNameFrom(action), selectListItemList);
        }
    }
}
