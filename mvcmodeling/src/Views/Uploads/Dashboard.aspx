<%@ Page Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
  <h2>Upload a photo</h2>
  <% using (Html.BeginForm("Dashboard", "Uploads", FormMethod.Post, new { enctype = "multipart/form-data" })) { %>
    <p><input type="file" name="photo" /> <input type="submit" value="Upload" /></p>
  <% } %>
  <p><%= Html.ActionLink("Add a file to share", "AddFile") %></p>
</asp:Content>
