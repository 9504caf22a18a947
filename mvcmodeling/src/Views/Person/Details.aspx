<%@ Page Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
  <%-- Details shows one person; Permalink(link, output) hands it every person whose name matches. --%>
  <% foreach (var person in Model as IEnumerable<mvcmodeling.Models.Person> ?? new[] { (mvcmodeling.Models.Person)Model }) { %>
  <dl>
    <dt>Name</dt><dd><%= Html.Encode(person.Name) %></dd>
    <dt>Location</dt><dd><%= Html.Encode(person.Location) %></dd>
    <dt>Travel</dt><dd><%= person.Travel %></dd>
    <dt>Pay</dt><dd><%= person.Pay %></dd>
    <dt>Photo</dt><dd><% if (!string.IsNullOrEmpty(person.Photo)) { %><img src="<%= Url.Action("GetImage", "Uploads", new { id = person.Photo }) %>" alt="Photo" /><% } %></dd>
  </dl>
  <p><%= Html.ActionLink("Edit", "Edit", new { id = person.id }) %> <%= Html.ActionLink("Back to list", "List") %></p>
  <% using (Html.BeginForm("Delete", "Person", new { id = person.id })) { %><%= Html.AntiForgeryToken() %><input type="submit" value="Delete" /><% } %>
  <% } %>
</asp:Content>
