<%@ Page Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
  <%-- ListByTag hands a page of people; Permalink(permalink) one person, or none. --%>
  <% var person = Model as mvcmodeling.Models.Person; %>
  <% Html.RenderPartial("Rows", person != null ? new[] { person } : (IEnumerable<mvcmodeling.Models.Person>)Model ?? new mvcmodeling.Models.Person[0]); %>
  <% if (Model is MvcContrib.Pagination.IPagination) Html.RenderPartial("Pager", Model); %>
</asp:Content>
