<%@ Page Title="" Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage<Peak.Web.Controllers.Models.MessageBoxModel>" %>
<asp:Content ContentPlaceHolderID="TitleContent" runat="server">Message</asp:Content>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <p class="message"><%: Model.Message %></p>
    <%= Html.PeakButton<BaseController>(f => f.Back(), Buttons.Ok) %>
</asp:Content>
