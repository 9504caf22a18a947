<%@ Application Codebehind="Global.asax.cs" Inherits="mvcmodeling.MvcApplication" Language="C#" %>
