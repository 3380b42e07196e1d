<%@ Control Language="C#" Inherits="System.Web.Mvc.ViewUserControl<Peak.Web.Controllers.Models.SprintModel>" %>
<% using (Html.BeginForm()) { %>
    <%= Html.Hidden("Id", Model.Id) %>
    <p><label for="Name">Name</label><%= Html.TextBox("Name", Model.Name) %> <%= Html.ValidationMessage("Name") %></p>
    <p><label for="Description">Description</label><%= Html.TextArea("Description", Model.Description) %></p>
    <p><label for="Start">Start</label><%= Html.TextBox("Start", Model.Start.ToString("yyyy-MM-dd")) %> <%= Html.ValidationMessage("Start") %></p>
    <p><label for="End">End</label><%= Html.TextBox("End", Model.End.ToString("yyyy-MM-dd")) %> <%= Html.ValidationMessage("End") %></p>
    <p><label for="EstimatedVelocity">Estimated velocity</label><%= Html.TextBox("EstimatedVelocity", Model.EstimatedVelocity) %></p>
    <% if (Model.Id != 0) { %><p><label for="Status">Status</label><% Html.RenderPartial("StatusList", Model.Status); %></p><% } %>
    <p><%= Html.OkButton() %> <%= Html.CancelButton() %></p>
<% } %>
