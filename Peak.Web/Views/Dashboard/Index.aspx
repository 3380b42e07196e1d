<%@ Page Title="" Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="MvcContrib.FluentHtml.ModelViewPage<Peak.Web.Controllers.Models.DashboardModel>" %>
<asp:Content ContentPlaceHolderID="TitleContent" runat="server">Dashboard</asp:Content>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <h2>Dashboard</h2>
    <% using (Html.BeginForm("Index", "Dashboard", FormMethod.Get)) { %>
        <p>
            <%= Html.CheckBox("Filter.StatusToDo", Model.Filter.StatusToDo) %> <%: Statuses.ToDo %>
            <%= Html.CheckBox("Filter.StatusInProgress", Model.Filter.StatusInProgress) %> <%: Statuses.InProgress %>
            <%= Html.CheckBox("Filter.StatusReadyForTest", Model.Filter.StatusReadyForTest) %> <%: Statuses.ReadyForTest %>
            <%= Html.CheckBox("Filter.StatusDone", Model.Filter.StatusDone) %> <%: Statuses.Done %>
        </p>
        <p>
            <label>Assigned to</label><%= this.UsersList(f => f.Filter.AssignedTo) %>
            <label>Quick filter</label><%= Html.TextBox("Filter.QuickFilter", Model.Filter.QuickFilter) %>
            <%= Html.CheckBox("Filter.CurrentSprintOnly", Model.Filter.CurrentSprintOnly) %> Current sprint only
            <%= Html.PeakSubmitButton("Filter") %>
        </p>
    <% } %>
    <table class="list">
        <tr><th>Type</th><th>Name</th><th>Path</th><th>Status</th><th>Assigned to</th><th>Remaining</th></tr>
        <% foreach (var item in Model.Items) { %>
        <tr class="item">
            <td><%: item.Type %></td>
            <td><% if (item.Type == DashboardItemType.Task) { %><%= Html.ActionLink(item.Name, "Index", "Task", new { taskId = item.Id }, null) %><% } else { %><%= Html.ActionLink(item.Name, "Index", "Bug", new { bugId = item.Id }, null) %><% } %></td>
            <td><%: item.Path %></td>
            <td><%: item.Status %></td>
            <td><%= Html.AssignedTo(item.AssignedTo) %></td>
            <td class="remaining"><%: item.RemainingEffort.TotalHours %>h</td>
        </tr>
        <% } %>
    </table>
</asp:Content>
