<%@ Page Title="" Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage<Peak.Web.Controllers.Models.ProjectModel>" %>
<asp:Content ContentPlaceHolderID="TitleContent" runat="server">New project</asp:Content>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <h2>New project</h2>
    <% Html.RenderPartial("Form"); %>
</asp:Content>
