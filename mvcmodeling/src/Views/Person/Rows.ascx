<%@ Control Language="C#" Inherits="System.Web.Mvc.ViewUserControl<IEnumerable<mvcmodeling.Models.Person>>" %>
<table>
  <tr><th>Name</th><th>Location</th><th>Travel</th><th>Pay</th><th></th></tr>
  <% foreach (var item in Model) { %>
  <tr><td><%= Html.Encode(item.Name) %></td><td><%= Html.Encode(item.Location) %></td><td><%= item.Travel %></td><td><%= item.Pay %></td>
    <td><%= Html.ActionLink("Details", "Details", new { id = item.id }) %> <%= Html.ActionLink("Edit", "Edit", new { id = item.id }) %></td></tr>
  <% } %>
</table>
