<%@ Page Title="" Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage<Peak.Web.Controllers.Models.SearchModel>" %>
<asp:Content ContentPlaceHolderID="TitleContent" runat="server">Search</asp:Content>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <h2>Search</h2>
    <% using (Html.BeginForm("Results", "Search", FormMethod.Get)) { %>
        <p><%= Html.TextBox("quickFilter", Model.QuickFilter) %> <%= Html.PeakSubmitButton("Search") %></p>
    <% } %>
    <table class="list">
        <tr><th>Type</th><th>#</th><th>Name</th><th>Path</th><th>Status</th></tr>
        <% foreach (var item in Model.Items) { %>
        <tr class="result">
            <td><%: item.Type %></td>
            <td><%: item.Id %></td>
            <td><% if (item.Type == SearchResultItemType.Story) { %><%= Html.ActionLink(item.Name, "Select", "Story", new { storyId = item.Id }, null) %>
                <% } else if (item.Type == SearchResultItemType.Task) { %><%= Html.ActionLink(item.Name, "Index", "Task", new { taskId = item.Id }, null) %>
                <% } else { %><%= Html.ActionLink(item.Name, "Index", "Bug", new { bugId = item.Id }, null) %><% } %></td>
            <td><%: item.Path %></td>
            <td><%: item.Status %></td>
        </tr>
        <% } %>
    </table>
</asp:Content>
