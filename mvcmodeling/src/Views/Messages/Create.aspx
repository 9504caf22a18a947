<%@ Page Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage<mvcmodeling.Models.Messages>" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
  <% using (Html.BeginForm()) { Html.RenderPartial("Form", Model); } %>
</asp:Content>
