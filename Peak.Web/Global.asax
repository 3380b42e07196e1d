<%@ Application Codebehind="Global.asax.cs" Inherits="Peak.Web.MvcApplication" Language="C#" %>
