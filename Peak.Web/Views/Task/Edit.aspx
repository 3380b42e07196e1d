<%@ Page Title="" Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage<Peak.Web.Controllers.Models.TaskModel>" %>
<asp:Content ContentPlaceHolderID="TitleContent" runat="server">Edit task</asp:Content>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <h2>Edit task</h2>
    <% Html.RenderPartial("Form"); %>
</asp:Content>
