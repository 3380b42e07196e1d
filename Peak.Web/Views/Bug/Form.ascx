<%@ Control Language="C#" Inherits="MvcContrib.FluentHtml.ModelViewUserControl<Peak.Web.Controllers.Models.BugModel>" %>
<% using (Html.BeginForm()) { %>
    <%= Html.Hidden("Id", Model.Id) %>
    <p><label for="Name">Name</label><%= Html.TextBox("Name", Model.Name) %> <%= Html.ValidationMessage("Name") %></p>
    <p><label for="Description">Description</label><%= Html.TextArea("Description", Model.Description) %></p>
    <p><label for="RemainingEffort">Remaining (h:mm)</label><%= Html.TextBox("RemainingEffort", Model.RemainingEffort) %> <%= Html.ValidationMessage("RemainingEffort") %></p>
    <p><label for="Status">Status</label><% Html.RenderPartial("StatusList", Model.Status); %></p>
    <p><label for="AssignedTo">Assigned to</label><%= this.UsersList(f => f.AssignedTo) %></p>
    <p><%= Html.OkButton() %> <%= Html.CancelButton() %></p>
<% } %>
