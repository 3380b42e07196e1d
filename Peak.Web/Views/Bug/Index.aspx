<%@ Page Title="" Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage<Peak.Web.Controllers.Models.BugModel>" %>
<asp:Content ContentPlaceHolderID="TitleContent" runat="server">Bug</asp:Content>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <h2>Bug #<%: Model.Id %> <%: Model.Name %> <%= Html.GoToStory<StoryController>(f => f.Select(Model.StoryId)) %></h2>
    <p><%: Model.Description %></p>
    
    <p><label>Status</label><span class="status"><%: Statuses.ResourceManager.GetString(Model.Status.ToString()) %></span></p>
    <p><label>Assigned to</label><span class="assigned"><%: Model.AssignedTo %></span></p>
    <p><label>Remaining</label><span class="remaining"><%: Model.RemainingEffort.TotalHours %>h</span></p>
    <p><%= Html.PeakButton<BugController>(f => f.Edit(Model.Id), "Edit") %> <%= Html.PeakButton<BugController>(f => f.AssignToMe(Model.Id), Labels.Me) %>
       <%= Html.Delete<BugController>(f => f.Remove(Model.Id)) %></p>
</asp:Content>
