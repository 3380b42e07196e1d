<%@ Page Title="" Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage<Peak.Web.Controllers.Models.BacklogModel>" %>
<asp:Content ContentPlaceHolderID="TitleContent" runat="server">Product backlog</asp:Content>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <h2>Product backlog</h2>
    <% using (Html.BeginForm("Index", "ProjectBacklog", FormMethod.Get)) { %>
        <%= Html.Hidden("Page", 0) %>
        <p>
            <%= Html.CheckBox("StatusToDo", Model.Filter.StatusToDo) %> <%: Statuses.ToDo %>
            <%= Html.CheckBox("StatusInProgress", Model.Filter.StatusInProgress) %> <%: Statuses.InProgress %>
            <%= Html.CheckBox("StatusVerify", Model.Filter.StatusVerify) %> <%: Statuses.Verify %>
            <%= Html.CheckBox("StatusDone", Model.Filter.StatusDone) %> <%: Statuses.Done %>
        </p>
        <p>
            <label>Quick filter</label><%= Html.TextBox("QuickFilter", Model.Filter.QuickFilter) %>
            Sort by <%= Html.DropDownList("SortOrder", Enum.GetNames(typeof(StorySortOrder)).Select(f => new SelectListItem { Text = f, Value = f, Selected = f == Model.Filter.SortOrder.ToString() })) %>
            <%= Html.DropDownList("SortDirection", Enum.GetNames(typeof(Peak.Core.SortDirection)).Select(f => new SelectListItem { Text = f, Value = f, Selected = f == Model.Filter.SortDirection.ToString() })) %>
            Page size <%= Html.DropDownList("PageSize", Model.GetPageSizeValues()) %>
            <%= Html.PeakSubmitButton("Filter") %>
        </p>
    <% } %>
    <table class="list">
        <tr><th>#</th><th>Name</th><th>Category</th><th>Priority</th><th>Points</th><th>Status</th><th>Sprint</th><th></th></tr>
        <% foreach (var story in Model.Stories.Results) { %>
        <tr class="story">
            <td><%: story.Id %></td>
            <td><%= Html.ActionLink(story.Name, "Select", "Story", new { storyId = story.Id }, null) %></td>
            <td><%: story.Category %></td>
            <td><%: story.Priority %></td>
            <td class="points"><%: story.StoryPoints %></td>
            <td><%: Statuses.ResourceManager.GetString(story.Status.ToString()) %></td>
            <td><%: story.Sprint == null ? "" : story.Sprint.Name %></td>
            <td><%= Html.Edit<StoryController>(f => f.Edit(story.Id)) %><%= Html.Delete<StoryController>(f => f.Remove(story.Id)) %></td>
        </tr>
        <% } %>
    </table>
    <p class="pager"><%= Html.Pager<ProjectBacklogController>(Model.Filter.Page, Model.Filter.PageSize, Model.Stories.TotalCount, f => f.Index(null)) %></p>
    <p><%= Html.PeakButton<StoryController>(f => f.New(), "New story") %></p>
</asp:Content>
