<%@ Control Language="C#" Inherits="System.Web.Mvc.ViewUserControl<mvcmodeling.Models.Job>" %>
<%= Html.ValidationSummary() %>
<%= Html.AntiForgeryToken() %>
<%= Html.Hidden("Job.id", Model.id) %>
<p><label for="Job_Name">Name</label> <%= Html.TextBox("Job.Name", Model.Name) %></p>
<p><label for="Job_Description">Description</label> <%= Html.TextBox("Job.Description", Model.Description) %></p>
<p><label for="Job_Location">Location</label> <%= Html.TextBox("Job.Location", Model.Location) %></p>
<p><label for="Job_Pay">Pay</label> <%= Html.TextBox("Job.Pay", Model.Pay) %></p>
<p><input type="submit" value="Save" /> <%= Html.ActionLink("Back to list", "List") %></p>
