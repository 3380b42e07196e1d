<%@ Page Title="" Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage<Peak.Web.Controllers.Models.BugModel>" %>
<asp:Content ContentPlaceHolderID="TitleContent" runat="server">Edit bug</asp:Content>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <h2>Edit bug</h2>
    <% Html.RenderPartial("Form"); %>
</asp:Content>
