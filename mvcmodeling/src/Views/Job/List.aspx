<%@ Page Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage<MvcContrib.Pagination.IPagination<mvcmodeling.Models.Job>>" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
  <p><%= Html.ActionLink("Create Job", "Create") %></p>
  <table>
    <tr><th>Name</th><th>Description</th><th>Location</th><th>Pay</th><th></th></tr>
    <% foreach (var item in Model) { %>
    <tr><td><%= Html.Encode(item.Name) %></td><td><%= Html.Encode(item.Description) %></td><td><%= Html.Encode(item.Location) %></td><td><%= Html.Encode(item.Pay) %></td>
      <td><%= Html.ActionLink("Details", "Details", new { id = item.id }) %> <%= Html.ActionLink("Edit", "Edit", new { id = item.id }) %></td></tr>
    <% } %>
  </table>
  <% Html.RenderPartial("Pager", Model); %>
</asp:Content>
