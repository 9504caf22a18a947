/*
 * Tests PersonController against the test database with two people named Zed Quill, in Town and in
 * Port, added once for the class. Json unwraps a JsonResult after checking it allows GET, and Text
 * reads a member from its items by property or field. The counts of 2 rely on these two being the
 * only rows with that name.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using MvcContrib.Pagination;
using mvcmodeling.Controllers;
using mvcmodeling.Models;

namespace mvcmodeling.Tests.Db
{
    /// <summary>
    /// PersonController's look-ups, permalinks, list by tag and photo, on the test database.
    /// </summary>
    [TestClass]
    public class PeopleTests
    {
        static int id;

        [ClassInitialize]
        public static void AddPeople(TestContext context)
        {
            new PersonController().Create(new Person { Name = "Zed Quill", Location = "Town" });
            var person = new Person { Name = "Zed Quill", Location = "Port" };
            new PersonController().Create(person);
            // Read after Create has run, so it holds the second person's id as it stands then.
            id = person.id;
        }

        static List<object> Json(ActionResult result)
        {
            var json = (JsonResult)result;
            // Every JSON action here must answer GET requests.
            Assert.AreEqual(JsonRequestBehavior.AllowGet, json.JsonRequestBehavior);
            return ((IEnumerable)json.Data).Cast<object>().ToList();
        }

        static string Text(object item, string member)
        {
            // Properties cover anonymous objects; other item types may expose the member as a
            // field.
            return item.GetType().GetProperty(member) != null
                ? item.GetType().GetProperty(member).GetValue(item, null).ToString()
                : item.GetType().GetField(member).GetValue(item).ToString();
        }

        [TestMethod]
        public void DisplayNames_GivesEachIdAndName()
        {
            Assert.AreEqual(2, Json(new PersonController().DisplayNames()).Count(x => Text(x, "Name") == "Zed Quill"));
        }

        [TestMethod]
        public void GetTagSuggest_MatchesTheStartIgnoringCase()
        {
            // 'zED' matches the start of 'Zed Quill' in any case, and the two people yield one
            // suggestion.
            CollectionAssert.AreEqual(new[] { "Zed Quill" }, Json(new PersonController().GetTagSuggest("zED", null)));
        }

        [TestMethod]
        public void GetTagCloud_CountsPeoplePerName()
        {
            Assert.AreEqual("2", Text(Json(new PersonController().GetTagCloud(100)).Single(x => Text(x, "Tag") == "Zed Quill"), "Count"));
        }

        [TestMethod]
        public void SearchSuggest_GivesTheMatchedWords()
        {
            // Only the matched word comes back, not the whole name.
            CollectionAssert.AreEqual(new[] { "Quill" }, Json(new PersonController().SearchSuggest("qu", null)));
        }

        [TestMethod]
        public void Search_MatchesWholeWordsOnly()
        {
            Assert.AreEqual(2, Json(new PersonController().Search("quill", 100)).Count);
            // 'qu' is part of a word, not a whole one, so nothing matches.
            Assert.AreEqual(0, Json(new PersonController().Search("qu", 100)).Count);
        }

        [TestMethod]
        public void Permalink_GivesJsonOrTheDetailsView()
        {
            Assert.AreEqual(2, Json(new PersonController().Permalink("zed quill", "Json")).Count);
            var view = (ViewResult)new PersonController().Permalink("zed quill", null);
            Assert.AreEqual("Details", view.ViewName);
            Assert.AreEqual(2, ((IEnumerable<Person>)view.ViewData.Model).Count());
            // MVC tells the two methods named Permalink apart, as it does when the host routes to them.
            var actions = new ReflectedControllerDescriptor(typeof(PersonController));
            var context = new FakeHttp().To(new PersonController()).ControllerContext;
            // FindAction needs a ControllerContext, hence the FakeHttp; each name must resolve to
            // one method, told apart by parameter count.
            Assert.AreEqual(2, actions.FindAction(context, "Permalink").GetParameters().Length);
            Assert.AreEqual(1, actions.FindAction(context, "ByPermalink").GetParameters().Length);
        }

        [TestMethod]
        public void ByPermalink_FindsThePersonOfTheSlug()
        {
            // The slug differs from the name in case, spacing and punctuation; Helpers.PermaLink
            // turns 'Zed  Quill!' into 'zed-quill'.
            var view = (ViewResult)new PersonController().Permalink("Zed  Quill!");
            Assert.AreEqual("Zed Quill", ((Person)view.ViewData.Model).Name);
        }

        [TestMethod]
        public void ListByTag_GivesAPageOfTheTaggedPeople()
        {
            var view = (ViewResult)new PersonController().ListByTag("Zed", null);
            Assert.AreEqual("Index", view.ViewName);
            // TotalItems counts every tagged person, not only those on the page shown.
            Assert.AreEqual(2, ((IPagination<Person>)view.ViewData.Model).TotalItems);
        }

        [TestMethod]
        public void Edit_WithoutAFile_KeepsThePhoto()
        {
            var person = new Person { Name = "Photo Pat", Location = "Town", Photo = "pat_Thumb.png" };
            // Saved through the service with the photo name set directly, without any posted file.
            new PersonService(null).Create(person);

            var http = new FakeHttp();
            // The form carries the existing photo name in brackets and no file is posted, so Edit
            // must keep pat_Thumb.png while Location changes.
            http.Values["Person.Photo_guid"] = "[pat_Thumb.png]";
            http.To(new PersonController()).Edit(new Person { id = person.id, Name = "Photo Pat", Location = "Port" });
            Assert.AreEqual("pat_Thumb.png", new PersonService(null).Get(person.id).Photo);
        }
    }
}
