<%@ Page Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage<MvcContrib.Pagination.IPagination<mvcmodeling.Models.Person>>" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
  <p><%= Html.ActionLink("Create Person", "Create") %></p>
  <% Html.RenderPartial("Rows", Model); %>
  <% Html.RenderPartial("Pager", Model); %>
</asp:Content>
