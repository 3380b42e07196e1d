<%@ Control Language="C#" Inherits="System.Web.Mvc.ViewUserControl<System.Enum>" %>
<%= Html.DropDownList("Status", Enum.GetValues(Model.GetType()).Cast<Enum>().Select(s => new SelectListItem { Text = Statuses.ResourceManager.GetString(s.ToString()), Value = s.ToString(), Selected = s.Equals(Model) })) %>
<%= Html.ValidationMessage("Status") %>
