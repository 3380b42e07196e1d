<%@ Page Title="" Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage<Peak.Web.Controllers.Models.StoryModel>" %>
<asp:Content ContentPlaceHolderID="TitleContent" runat="server">New story</asp:Content>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <h2>New story</h2>
    <% Html.RenderPartial("Form"); %>
</asp:Content>
