<%@ Page Title="" Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage<Peak.Core.User>" %>
<asp:Content ContentPlaceHolderID="TitleContent" runat="server">User</asp:Content>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <h2><%: Model.UserName %></h2>
    <p><label>Name</label><%: Model.FirstName %> <%: Model.LastName %></p>
    <p><label>E-mail</label><%: Model.Email %></p>
    <p><label>Default project</label><%: Model.DefaultProject == null ? "" : Model.DefaultProject.Name %></p>
</asp:Content>
