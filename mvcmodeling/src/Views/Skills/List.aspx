<%@ Page Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage<MvcContrib.Pagination.IPagination<mvcmodeling.Models.Skills>>" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
  <p><%= Html.ActionLink("Create Skills", "Create") %></p>
  <table>
    <tr><th>Skill</th><th>Person</th><th></th></tr>
    <% foreach (var item in Model) { %>
    <tr><td><%= Html.Encode(item.Skill) %></td><td><%= Html.Encode(item.Person == null ? "" : item.Person.Name) %></td>
      <td><%= Html.ActionLink("Details", "Details", new { id = item.id }) %> <%= Html.ActionLink("Edit", "Edit", new { id = item.id }) %></td></tr>
    <% } %>
  </table>
  <% Html.RenderPartial("Pager", Model); %>
</asp:Content>
