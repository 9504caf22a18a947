<%@ Control Language="C#" Inherits="System.Web.Mvc.ViewUserControl<mvcmodeling.Models.Person>" %>
<%= Html.ValidationSummary() %>
<%= Html.AntiForgeryToken() %>
<%= Html.Hidden("Person.id", Model.id) %>
<p><label for="Person_Name">Name</label> <%= Html.TextBox("Person.Name", Model.Name) %></p>
<p><label for="Person_Location">Location</label> <%= Html.TextBox("Person.Location", Model.Location) %></p>
<p><label for="Person_Travel">Travel</label> <%= Html.TextBox("Person.Travel", Model.Travel) %></p>
<p><label for="Person_Pay">Pay</label> <%= Html.TextBox("Person.Pay", Model.Pay) %></p>
<%-- With no file sent, the current photo is kept through these two fields, as the actions read them. --%>
<%= Html.Hidden("Person.Photo", Model.Photo) %><input type="hidden" name="Person.Photo_guid" value="[<%= Html.Encode(Model.Photo) %>]" />
<p><label for="Person_Photo">Photo</label> <input type="file" name="Person.Photo" id="Person_Photo" /></p>
<p><input type="submit" value="Save" /> <%= Html.ActionLink("Back to list", "List") %></p>
