<%@ Page Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
  <h2>Upload completed</h2>
  <p><%= Html.ActionLink("Upload another", "Dashboard") %></p>
</asp:Content>
