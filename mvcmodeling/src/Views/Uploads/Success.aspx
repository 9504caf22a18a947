<%@ Page Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage<mvcmodeling.Models.Uploads>" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
  <h2>File</h2>
  <% if (Model != null) { %>
  <dl>
    <dt>Name</dt><dd><%= Html.Encode(Model.originalname) %></dd>
    <dt>Type</dt><dd><%= Html.Encode(Model.mime) %></dd>
    <dt>Size</dt><dd><%= Model.size %></dd>
    <dt>Path</dt><dd><%= Html.Encode(Model.path) %></dd>
    <dt>Tags</dt><dd><%= Html.Encode(Model.tags) %></dd>
    <dt>Shared with</dt><dd><%= Html.Encode(Model.shareStatus) %></dd>
  </dl>
  <p><%= Html.ActionLink("Download", "DownloadFile", new { urlSlug = Model.thumbnail }) %></p>
  <% } %>
</asp:Content>
