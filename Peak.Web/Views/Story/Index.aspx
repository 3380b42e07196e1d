<%@ Page Title="" Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage<Peak.Core.Story>" %>
<asp:Content ContentPlaceHolderID="TitleContent" runat="server">Story</asp:Content>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <% var taskFilter = (TaskFilterModel)ViewData["TaskFilter"]; var bugFilter = (BugFilterModel)ViewData["BugFilter"]; %>
    <h2>#<%: Model.Id %> <%: Model.Name %></h2>
    <p><%: Model.Description %></p>
    <p><label>How to demo</label><%: Model.HowToDemo %></p>
    <p><label>Category</label><%: Model.Category %> <label>Priority</label><%: Model.Priority %> <label>Story points</label><span class="points"><%: Model.StoryPoints %></span></p>
    <p><label>Status</label><span class="status"><%: Statuses.ResourceManager.GetString(Model.Status.ToString()) %></span>
       <label>Sprint</label><%: Model.Sprint == null ? Labels.Backlog : Model.Sprint.Name %></p>
    <p><label>Estimated</label><%: Model.EstimatedEffort.TotalHours %>h <label>Remaining</label><span class="remaining"><%: Model.RemainingEffort.TotalHours %>h</span></p>
    <p><%= Html.PeakButton<StoryController>(f => f.Edit(Model.Id), "Edit story") %>
       <%= Html.PeakButton<TaskController>(f => f.New(), "New task") %>
       <%= Html.PeakButton<BugController>(f => f.New(), "New bug") %></p>
    <% using (Html.BeginForm("Index", "Story", FormMethod.Get)) { %>
        <p>Tasks: <%= Html.CheckBox("taskFilter.StatusToDo", taskFilter.StatusToDo) %> <%: Statuses.ToDo %>
            <%= Html.CheckBox("taskFilter.StatusInProgress", taskFilter.StatusInProgress) %> <%: Statuses.InProgress %>
            <%= Html.CheckBox("taskFilter.StatusDone", taskFilter.StatusDone) %> <%: Statuses.Done %>
            <%= Html.DropDownList("taskFilter.SortOrder", Enum.GetNames(typeof(TaskSortOrder)).Select(f => new SelectListItem { Text = f, Value = f, Selected = f == taskFilter.SortOrder.ToString() })) %>
            Bugs: <%= Html.CheckBox("bugFilter.StatusToDo", bugFilter.StatusToDo) %> <%: Statuses.ToDo %>
            <%= Html.CheckBox("bugFilter.StatusInProgress", bugFilter.StatusInProgress) %> <%: Statuses.InProgress %>
            <%= Html.CheckBox("bugFilter.StatusReadyForTest", bugFilter.StatusReadyForTest) %> <%: Statuses.ReadyForTest %>
            <%= Html.CheckBox("bugFilter.StatusDone", bugFilter.StatusDone) %> <%: Statuses.Done %>
            <%= Html.PeakSubmitButton("Filter") %></p>
    <% } %>
    <h3>Tasks</h3>
    <% using (Html.BeginForm("RemoveMany", "Task", FormMethod.Post, new { id = "tasks" })) { %>
    <table class="list">
        <tr><th></th><th>#</th><th>Name</th><th>Category</th><th>Status</th><th>Assigned to</th><th>Remaining</th><th></th></tr>
        <% foreach (var task in (Task[])ViewData["Tasks"]) { %>
        <tr class="task">
            <td><input type="checkbox" name="ids" value="<%= task.Id %>" /></td>
            <td><%: task.Id %></td>
            <td><%= Html.ActionLink(task.Name, "Index", "Task", new { taskId = task.Id }, null) %></td>
            <td><%: task.Category %></td>
            <td><%: Statuses.ResourceManager.GetString(task.Status.ToString()) %></td>
            <td><%= Html.AssignedTo(task.AssignedTo) %></td>
            <td><%: task.RemainingEffort.TotalHours %>h</td>
            <td><%= Html.Edit<TaskController>(f => f.Edit(task.Id)) %><%= Html.Delete<TaskController>(f => f.Remove(task.Id)) %><%= Html.AssignToMe<TaskController>(f => f.AssignToMe(task.Id), task.AssignedTo) %></td>
        </tr>
        <% } %>
    </table>
    <%= Html.DeleteMany<TaskController>(f => f.RemoveMany(null), "tasks") %><%= Html.AssignToMeMany<TaskController>(f => f.AssignToMeMany(null), "tasks") %>
    <% } %>
    <h3>Bugs</h3>
    <table class="list">
        <tr><th>#</th><th>Name</th><th>Status</th><th>Assigned to</th><th>Remaining</th><th></th></tr>
        <% foreach (var bug in (Bug[])ViewData["Bugs"]) { %>
        <tr class="bug">
            <td><%: bug.Id %></td>
            <td><%= Html.ActionLink(bug.Name, "Index", "Bug", new { bugId = bug.Id }, null) %></td>
            <td><%: Statuses.ResourceManager.GetString(bug.Status.ToString()) %></td>
            <td><%= Html.AssignedTo(bug.AssignedTo) %></td>
            <td><%: bug.RemainingEffort.TotalHours %>h</td>
            <td><%= Html.Edit<BugController>(f => f.Edit(bug.Id)) %><%= Html.Delete<BugController>(f => f.Remove(bug.Id)) %><%= Html.AssignToMe<BugController>(f => f.AssignToMe(bug.Id), bug.AssignedTo) %></td>
        </tr>
        <% } %>
    </table>
</asp:Content>
