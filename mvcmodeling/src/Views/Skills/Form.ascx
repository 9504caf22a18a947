<%@ Control Language="C#" Inherits="System.Web.Mvc.ViewUserControl<mvcmodeling.Models.Skills>" %>
<%= Html.ValidationSummary() %>
<%= Html.AntiForgeryToken() %>
<%= Html.Hidden("Skills.id", Model.id) %>
<p><label for="Skills_Skill">Skill</label> <%= Html.TextBox("Skills.Skill", Model.Skill) %></p>
<p><label for="Skills_Person">Person</label> <%= Html.DropDownList("Skills.Person.id", (SelectList)ViewData["SelectPerson"]) %></p>
<p><input type="submit" value="Save" /> <%= Html.ActionLink("Back to list", "List") %></p>
