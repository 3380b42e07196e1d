<%@ Page Title="" Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage<Peak.Web.Controllers.Models.SprintModel>" %>
<asp:Content ContentPlaceHolderID="TitleContent" runat="server">Edit sprint</asp:Content>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <h2>Edit sprint</h2>
    <% Html.RenderPartial("Form"); %>
</asp:Content>
