<%@ Page Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage<mvcmodeling.Models.Person>" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
  <% using (Html.BeginForm(null, null, FormMethod.Post, new { enctype = "multipart/form-data" })) { Html.RenderPartial("Form", Model); } %>
</asp:Content>
