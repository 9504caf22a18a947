<%@ Page Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
  <ul>
    <li><%= Html.ActionLink("People", "List", "Person") %></li>
    <li><%= Html.ActionLink("Jobs", "List", "Job") %></li>
    <li><%= Html.ActionLink("Skills", "List", "Skills") %></li>
    <li><%= Html.ActionLink("Messages", "List", "Messages") %></li>
    <li><%= Html.ActionLink("Uploads", "Dashboard", "Uploads") %></li>
  </ul>
</asp:Content>
