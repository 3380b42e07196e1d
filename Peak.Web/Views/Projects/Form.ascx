<%@ Control Language="C#" Inherits="System.Web.Mvc.ViewUserControl<Peak.Web.Controllers.Models.ProjectModel>" %>
<% using (Html.BeginForm()) { %>
    <%= Html.Hidden("Id", Model.Id) %>
    <p><label for="Name">Name</label><%= Html.TextBox("Name", Model.Name) %> <%= Html.ValidationMessage("Name") %></p>
    <p><label for="Vision">Vision</label><%= Html.TextArea("Vision", Model.Vision) %></p>
    <p><label for="DefinitionOfDone">Definition of done</label><%= Html.TextArea("DefinitionOfDone", Model.DefinitionOfDone) %></p>
    <p><label for="Start">Start</label><%= Html.TextBox("Start", Model.Start.ToString("yyyy-MM-dd")) %> <%= Html.ValidationMessage("Start") %></p>
    <p><label for="End">End</label><%= Html.TextBox("End", Model.End.ToString("yyyy-MM-dd")) %> <%= Html.ValidationMessage("End") %></p>
    <p><label for="Default">Default project</label><%= Html.CheckBox("Default", Model.Default) %></p>
    <p><%= Html.OkButton() %> <%= Html.CancelButton() %></p>
<% } %>
