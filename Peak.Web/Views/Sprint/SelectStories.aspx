<%@ Page Title="" Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage<Peak.Web.Controllers.Models.BacklogModel>" %>
<asp:Content ContentPlaceHolderID="TitleContent" runat="server">Select stories</asp:Content>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <h2>Select stories</h2>
    <% using (Html.BeginForm("SelectStories", "Sprint")) { %>
    <table class="list">
        <tr><th></th><th>#</th><th>Name</th><th>Points</th><th>Status</th></tr>
        <% foreach (var story in Model.Stories.Results) { %>
        <tr class="story">
            <td><input type="checkbox" name="ids" value="<%= story.Id %>" /></td>
            <td><%: story.Id %></td>
            <td><%: story.Name %></td>
            <td><%: story.StoryPoints %></td>
            <td><%: Statuses.ResourceManager.GetString(story.Status.ToString()) %></td>
        </tr>
        <% } %>
    </table>
    <p><%= Html.OkButton() %> <%= Html.CancelButton() %></p>
    <% } %>
</asp:Content>
