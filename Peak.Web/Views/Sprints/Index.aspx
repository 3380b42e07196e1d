<%@ Page Title="" Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage<Peak.Web.Controllers.Models.SprintsModel>" %>
<asp:Content ContentPlaceHolderID="TitleContent" runat="server">Sprints</asp:Content>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <h2>Sprints</h2>
    <table class="list">
        <tr><th>Name</th><th>Start</th><th>End</th><th>Working days</th><th>Status</th><th>Estimated velocity</th><th>Real velocity</th><th>Remaining</th><th></th></tr>
        <% foreach (var sprint in Model.Sprints) { %>
        <tr class="sprint">
            <td><%= Html.ActionLink(sprint.Name, "SelectSprint", new { sprintId = sprint.Id }) %></td>
            <td><%: sprint.Start.ToShortDateString() %></td>
            <td><%: sprint.End.ToShortDateString() %></td>
            <td class="days"><%: sprint.Days %></td>
            <td class="status"><%: Statuses.ResourceManager.GetString(sprint.Status.ToString()) %></td>
            <td class="velocity"><%: sprint.EstimatedVelocity %></td>
            <td><%: sprint.RealVelocity %></td>
            <td><%: sprint.RemainingEffort.TotalHours %>h</td>
            <td><%= Html.Edit<SprintController>(f => f.Edit(sprint.Id)) %><%= Html.Delete<SprintsController>(f => f.Remove(sprint.Id)) %></td>
        </tr>
        <% } %>
    </table>
    <p><%= Html.PeakButton<SprintController>(f => f.New(), "New sprint") %></p>
</asp:Content>
