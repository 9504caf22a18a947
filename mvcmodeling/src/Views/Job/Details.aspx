<%@ Page Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage<mvcmodeling.Models.Job>" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
  <dl>
    <dt>Name</dt><dd><%= Html.Encode(Model.Name) %></dd>
    <dt>Description</dt><dd><%= Html.Encode(Model.Description) %></dd>
    <dt>Location</dt><dd><%= Html.Encode(Model.Location) %></dd>
    <dt>Pay</dt><dd><%= Html.Encode(Model.Pay) %></dd>
  </dl>
  <p><%= Html.ActionLink("Edit", "Edit", new { id = Model.id }) %> <%= Html.ActionLink("Back to list", "List") %></p>
  <% using (Html.BeginForm("Delete", "Job", new { id = Model.id })) { %><%= Html.AntiForgeryToken() %><input type="submit" value="Delete" /><% } %>
</asp:Content>
