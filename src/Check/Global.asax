<%@ Application Codebehind="Global.asax.cs" Inherits="Check.MvcApplication" Language="C#" %>
