<%@ Control Language="C#" Inherits="System.Web.Mvc.ViewUserControl<MvcContrib.Pagination.IPagination>" %>
<p>Page <%= Model.PageNumber %> of <%= Model.TotalPages %> (<%= Model.TotalItems %> items)
<% if (Model.HasPreviousPage) { %><%= Html.ActionLink("Previous", "List", new { page = Model.PageNumber - 1 }) %><% } %>
<% if (Model.HasNextPage) { %><%= Html.ActionLink("Next", "List", new { page = Model.PageNumber + 1 }) %><% } %></p>
