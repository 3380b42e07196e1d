<%@ Page Title="" Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage<Peak.Web.Controllers.Models.SprintModel>" %>
<asp:Content ContentPlaceHolderID="TitleContent" runat="server">New sprint</asp:Content>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <h2>New sprint</h2>
    <% Html.RenderPartial("Form"); %>
</asp:Content>
