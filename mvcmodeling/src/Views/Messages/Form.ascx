<%@ Control Language="C#" Inherits="System.Web.Mvc.ViewUserControl<mvcmodeling.Models.Messages>" %>
<%= Html.ValidationSummary() %>
<%= Html.AntiForgeryToken() %>
<%= Html.Hidden("Messages.id", Model.id) %>
<p><label for="Messages_Subject">Subject</label> <%= Html.TextBox("Messages.Subject", Model.Subject) %></p>
<p><label for="Messages_Message">Message</label> <%= Html.TextArea("Messages.Message", Model.Message) %></p>
<p><label for="Messages_Job">Job</label> <%= Html.DropDownList("Messages.Job.id", (SelectList)ViewData["SelectJob"]) %></p>
<p><label for="Messages_Person">Person</label> <%= Html.DropDownList("Messages.Person.id", (SelectList)ViewData["SelectPerson"]) %></p>
<p><input type="submit" value="Save" /> <%= Html.ActionLink("Back to list", "List") %></p>
