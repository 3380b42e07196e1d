<%@ Page Title="" Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage<IList<Peak.Core.User>>" %>
<asp:Content ContentPlaceHolderID="TitleContent" runat="server">Add members</asp:Content>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <h2>Add members</h2>
    <% using (Html.BeginForm("Add", "Team")) { %>
    <table class="list">
        <tr><th></th><th>User name</th><th>Name</th><th>E-mail</th></tr>
        <% foreach (var user in Model.OrderBy(f => f.UserName)) { %>
        <tr class="user">
            <td><input type="checkbox" name="userIds" value="<%= user.Id %>" /></td>
            <td><%: user.UserName %></td>
            <td><%: user.FirstName %> <%: user.LastName %></td>
            <td><%: user.Email %></td>
        </tr>
        <% } %>
    </table>
    <p><%= Html.OkButton() %> <%= Html.CancelButton() %></p>
    <% } %>
</asp:Content>
