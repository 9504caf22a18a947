<%@ Page Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage<mvcmodeling.Models.Uploads>" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
  <h2>Add a file</h2>
  <% using (Html.BeginForm("AddFile", "Uploads", FormMethod.Post, new { enctype = "multipart/form-data" })) { %>
    <p><label for="theFile">File</label> <input type="file" name="theFile" id="theFile" /></p>
    <p><label for="path">Path</label> <%= Html.TextBox("path", Model.path) %></p>
    <p><label for="tags">Tags</label> <%= Html.TextBox("tags", Model.tags) %></p>
    <p><label for="shareStatus">Share with (e-mail addresses)</label> <%= Html.TextBox("shareStatus", Model.shareStatus) %></p>
    <p><input type="submit" value="Add" /></p>
  <% } %>
</asp:Content>
