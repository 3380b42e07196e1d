<%@ Page Title="" Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage<List<Peak.Web.Controllers.Models.ProjectModel>>" %>
<asp:Content ContentPlaceHolderID="TitleContent" runat="server">Projects</asp:Content>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <h2>Projects</h2>
    <table class="list">
        <tr><th>Name</th><th>Start</th><th>End</th><th>Story points</th><th>Remaining</th><th>Default</th><th></th></tr>
        <% foreach (var project in Model) { %>
        <tr class="project">
            <td><%= Html.ActionLink(project.Name, "SelectProject", new { projectId = project.Id }) %></td>
            <td><%: project.Start.ToShortDateString() %></td>
            <td><%: project.End.ToShortDateString() %></td>
            <td class="points"><%: project.StoryPoints %></td>
            <td class="remaining"><%: project.RemainingEffort.TotalHours %>h</td>
            <td><%= project.Default ? "Default" : "" %></td>
            <td><%= Html.Edit<ProjectsController>(f => f.Edit(project.Id)) %></td>
        </tr>
        <% } %>
    </table>
    <p><%= Html.PeakButton<ProjectsController>(f => f.New(), "New project") %></p>
</asp:Content>
