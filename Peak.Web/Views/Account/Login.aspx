<%@ Page Title="" Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage<Peak.Web.Controllers.Models.LoginDataModel>" %>
<asp:Content ContentPlaceHolderID="TitleContent" runat="server">Sign in</asp:Content>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <h2>Sign in</h2>
    <% using (Html.BeginForm("Login", "Account")) { %>
        <%= Html.Hidden("ReturnUrl", Request.QueryString["ReturnUrl"]) %>
        <p><label for="UserName">User name</label><%= Html.TextBox("UserName") %> <%= Html.ValidationMessage("UserName") %></p>
        <p><label for="Password">Password</label><%= Html.Password("Password") %> <%= Html.ValidationMessage("Password") %></p>
        <p><label for="RememberMe">Remember me</label><%= Html.CheckBox("RememberMe") %></p>
        <p><%= Html.PeakSubmitButton("Sign in") %></p>
    <% } %>
    <p><%= Html.ActionLink("Create an account", "CreateAccount", "Account") %></p>
</asp:Content>
