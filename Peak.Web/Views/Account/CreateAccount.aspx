<%@ Page Title="" Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage<Peak.Web.Controllers.Models.UserModel>" %>
<asp:Content ContentPlaceHolderID="TitleContent" runat="server">Create an account</asp:Content>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <h2>Create an account</h2>
    <% using (Html.BeginForm("CreateAccount", "Account")) { %>
        <p><label for="UserName">User name</label><%= Html.TextBox("UserName") %> <%= Html.ValidationMessage("UserName") %></p>
        <p><label for="Email">E-mail</label><%= Html.TextBox("Email") %> <%= Html.ValidationMessage("Email") %></p>
        <p><label for="Password">Password</label><%= Html.Password("Password") %> <%= Html.ValidationMessage("Password") %></p>
        <p><label for="ReEnteredPassword">Password again</label><%= Html.Password("ReEnteredPassword") %> <%= Html.ValidationMessage("ReEnteredPassword") %></p>
        <p><%= Html.PeakSubmitButton("Create") %></p>
    <% } %>
</asp:Content>
