<%@ Page Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage<mvcmodeling.Models.Messages>" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
  <dl>
    <dt>Subject</dt><dd><%= Html.Encode(Model.Subject) %></dd>
    <dt>Message</dt><dd><%= Html.Encode(Model.Message) %></dd>
    <dt>Job</dt><dd><%= Html.Encode(Model.Job == null ? "" : Model.Job.Name) %></dd>
    <dt>Person</dt><dd><%= Html.Encode(Model.Person == null ? "" : Model.Person.Name) %></dd>
  </dl>
  <p><%= Html.ActionLink("Edit", "Edit", new { id = Model.id }) %> <%= Html.ActionLink("Back to list", "List") %></p>
  <% using (Html.BeginForm("Delete", "Messages", new { id = Model.id })) { %><%= Html.AntiForgeryToken() %><input type="submit" value="Delete" /><% } %>
</asp:Content>
