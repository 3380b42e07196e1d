<%@ Page Title="" Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage<Peak.Core.Sprint>" %>
<asp:Content ContentPlaceHolderID="TitleContent" runat="server">Sprint</asp:Content>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <h2><%: Model.Name %></h2>
    <p><%: Model.Description %></p>
    <p><label>Dates</label><%: Model.Start.ToShortDateString() %> - <%: Model.End.ToShortDateString() %>
       <label>Status</label><span class="status"><%: Statuses.ResourceManager.GetString(Model.Status.ToString()) %></span></p>
    <p><label>Estimated velocity</label><span class="velocity"><%: Model.EstimatedVelocity %></span> <label>Real velocity</label><%: Model.RealVelocity %>
       <label>Remaining</label><span class="remaining"><%: Model.RemainingEffort.TotalHours %>h</span></p>
    <p><%= Html.PeakButton<SprintController>(f => f.Edit(Model.Id), "Edit sprint") %> <%= Html.PeakButton<SprintController>(f => f.SelectStories(), "Select stories") %></p>
    <% using (Html.BeginForm("RemoveStories", "Sprint", FormMethod.Post, new { id = "stories" })) { %>
    <table class="list">
        <tr><th></th><th>#</th><th>Name</th><th>Points</th><th>Status</th><th>Remaining</th></tr>
        <% foreach (var story in Model.Stories) { %>
        <tr class="story">
            <td><input type="checkbox" name="ids" value="<%= story.Id %>" /></td>
            <td><%: story.Id %></td>
            <td><%= Html.ActionLink(story.Name, "Select", "Story", new { storyId = story.Id }, null) %></td>
            <td><%: story.StoryPoints %></td>
            <td><%: Statuses.ResourceManager.GetString(story.Status.ToString()) %></td>
            <td><%: story.RemainingEffort.TotalHours %>h</td>
        </tr>
        <% } %>
    </table>
    <%= Html.PeakRemoveButton<SprintController>(f => f.RemoveStories(null), "stories") %>
    <% } %>
    <h3>Burndown</h3>
    <div id="burndown" class="chart" style="width: 600px; height: <%= SprintController.BurndownHeight %>px; border: 1px solid #bbbeab">
        The chart's data: <a href="<%= Html.BuildUrlFromExpression<SprintController>(f => f.Burndown()) %>">burndown</a>
    </div>
</asp:Content>
