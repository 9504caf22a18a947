<%@ Page Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage<mvcmodeling.Models.Skills>" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
  <dl>
    <dt>Skill</dt><dd><%= Html.Encode(Model.Skill) %></dd>
    <dt>Person</dt><dd><%= Html.Encode(Model.Person == null ? "" : Model.Person.Name) %></dd>
  </dl>
  <p><%= Html.ActionLink("Edit", "Edit", new { id = Model.id }) %> <%= Html.ActionLink("Back to list", "List") %></p>
  <% using (Html.BeginForm("Delete", "Skills", new { id = Model.id })) { %><%= Html.AntiForgeryToken() %><input type="submit" value="Delete" /><% } %>
</asp:Content>
