<%@ Control Language="C#" Inherits="System.Web.Mvc.ViewUserControl<Peak.Web.Controllers.Models.StoryModel>" %>
<% using (Html.BeginForm()) { %>
    <%= Html.Hidden("Id", Model.Id) %>
    <p><label for="Name">Name</label><%= Html.TextBox("Name", Model.Name) %> <%= Html.ValidationMessage("Name") %></p>
    <p><label for="Description">Description</label><%= Html.TextArea("Description", Model.Description) %></p>
    <p><label for="HowToDemo">How to demo</label><%= Html.TextArea("HowToDemo", Model.HowToDemo) %></p>
    <p><label for="Category">Category</label><%= Html.TextBox("Category", Model.Category) %></p>
    <p><label for="Priority">Priority</label><%= Html.TextBox("Priority", Model.Priority) %> <%= Html.ValidationMessage("Priority") %></p>
    <p><label for="StoryPoints">Story points</label><%= Html.TextBox("StoryPoints", Model.StoryPoints) %> <%= Html.ValidationMessage("StoryPoints") %></p>
    <% if (Model.Id != 0) { %><p><label for="Status">Status</label><% Html.RenderPartial("StatusList", Model.Status); %></p><% } %>
    <p><%= Html.OkButton() %> <%= Html.CancelButton() %></p>
<% } %>
