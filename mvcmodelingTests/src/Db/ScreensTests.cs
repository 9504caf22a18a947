/*
 * Drives the job, person, skill, message and home controllers against the test database by calling
 * their actions directly and unwrapping the results. The helpers read an id from a redirect or a
 * model from a view, and NewJob and NewPerson create rows through the controllers' own Create
 * actions. Each test runs create, edit, details, list and delete in order on rows it made itself.
 * Deletion is then checked through a service built with null. All tests share one database, so
 * list checks look rows up by id or name and do not count on an empty table.
 */
using System;
using System.Linq;
using System.Web.Mvc;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using MvcContrib.Pagination;
using mvcmodeling.Controllers;
using mvcmodeling.Models;

namespace mvcmodeling.Tests.Db
{
    /// <summary>
    /// The screens of people, jobs, skills and messages, through controllers built as the host
    /// builds them, on the test database.
    /// </summary>
    [TestClass]
    public class ScreensTests
    {
        static int Id(ActionResult result)
        {
            // This cast throws InvalidCastException when the action shows a view instead of
            // redirecting, for example when a rule fails on Create, so a failed create shows up
            // here.
            return (int)((RedirectToRouteResult)result).RouteValues["id"];
        }

        static T Model<T>(ActionResult result)
        {
            // This cast needs a ViewResult whose model is of type T; a redirect or another model
            // type throws here.
            return (T)((ViewResult)result).ViewData.Model;
        }

        static int NewJob(string name)
        {
            // Description and Location are filled because a Job without Description goes back to
            // the Create form, and then Id's cast would fail; see
            // Job_WithoutDescription_ShowsTheRuleOnTheForm.
            return Id(new JobController().Create(new Job { Name = name, Description = "Builds", Location = "Town" }));
        }

        static int NewPerson(string name)
        {
            return Id(new PersonController().Create(new Person { Name = name, Location = "Town", Pay = 5 }));
        }

        [TestMethod]
        public void Home_Index_ShowsTheLinksView()
        {
            // Only the Title that Index puts in ViewData is checked.
            Assert.AreEqual("Home", ((ViewResult)new HomeController().Index()).ViewData["Title"]);
        }

        [TestMethod]
        public void Job_CreateEditDetailsDelete()
        {
            int id = NewJob("Welder");
            Assert.AreEqual("Welder", Model<Job>(new JobController().Details(id)).Name);

            // The return value is not checked; the Details call below shows whether the edit was
            // stored.
            new JobController().Edit(new Job { id = id, Name = "Fitter", Description = "Fits", Location = "Town" });
            Assert.AreEqual("Fitter", Model<Job>(new JobController().Details(id)).Name);

            new JobController().Delete(id);
            // The job must be gone from the service's full list, not just from one page of a
            // controller list.
            Assert.IsFalse(new JobService(null).List().Any(x => x.id == id));
        }

        [TestMethod]
        public void Job_WithoutDescription_ShowsTheRuleOnTheForm()
        {
            var controller = new JobController();
            // A failed rule gives the Create form back as a ViewResult, not a redirect.
            var result = (ViewResult)controller.Create(new Job { Name = "NoDescription", Location = "Town" });
            Assert.AreEqual("Create", result.ViewName);
            // The key is the prefix "job", a dot and the property name, which is the form that
            // AddModelStateErrors builds.
            Assert.IsTrue(controller.ModelState["job.Description"].Errors.Any());
        }

        [TestMethod]
        [ExpectedException(typeof(ApplicationException))]
        public void Details_UnknownId_ThrowsForTheErrorView()
        {
            new JobController().Details(-1);
        }

        [TestMethod]
        public void List_PagesByTenAndIndexKeepsThePage()
        {
            // Eleven new jobs make sure at least 11 rows exist, so page 2 holds at least one item.
            for (int i = 0; i < 11; i++) NewJob("Paged" + i);
            var page = Model<IPagination<Job>>(new JobController().List(2));
            Assert.AreEqual(2, page.PageNumber);
            // With pages of 10, page 2 holds items 11 to 20. With 11 rows in all it holds min(10,
            // 1) = 1 item; with 25 rows it holds min(10, 15) = 10.
            Assert.AreEqual(Math.Min(10, page.TotalItems - 10), page.Count());
            // Index forwards the page number into the route values of its redirect to the list,
            // for both jobs and skills.
            Assert.AreEqual(2, ((RedirectToRouteResult)new JobController().Index(2)).RouteValues["page"]);
            Assert.AreEqual(2, ((RedirectToRouteResult)new SkillsController().Index(2)).RouteValues["page"]);
        }

        [TestMethod]
        public void Person_CreateEditListDelete()
        {
            int id = NewPerson("Ann Lee");
            new PersonController().Edit(new Person { id = id, Name = "Ann Lee", Location = "Harbour" });
            Assert.AreEqual("Harbour", Model<Person>(new PersonController().Details(id)).Location);
            // With a null page, List still returns a page with a total; Ann Lee was created above,
            // so it is above zero.
            Assert.IsTrue(Model<IPagination<Person>>(new PersonController().List(null)).TotalItems > 0);

            new PersonController().Delete(id);
            Assert.IsFalse(new PersonService(null).List().Any(x => x.id == id));
        }

        [TestMethod]
        public void Skills_CreateWithPersonListEditDelete()
        {
            int person = NewPerson("Bob");
            var create = new SkillsController();
            // The create form gets a person list in ViewData under "SelectPerson".
            Assert.IsNotNull(((ViewResult)create.Create()).ViewData["SelectPerson"]);
            // The person is given by id alone; its name is filled in when the skill is read back.
            create.Create(new Skills { Skill = "Welding", Person = new Person { id = person } });

            // Single needs exactly one skill named Welding on the page that List(null) returns.
            var skill = Model<IPagination<Skills>>(new SkillsController().List(null)).Single(x => x.Skill == "Welding");
            // The listed skill carries its person's name, so the list loads each skill's Person.
            Assert.AreEqual("Bob", skill.Person.Name);

            new SkillsController().Edit(new Skills { id = skill.id, Skill = "Brazing", Person = new Person { id = person } });
            Assert.AreEqual("Brazing", Model<Skills>(new SkillsController().Details(skill.id)).Skill);

            new SkillsController().Delete(skill.id);
            Assert.IsFalse(new SkillsService(null).List().Any(x => x.id == skill.id));
        }

        [TestMethod]
        public void Messages_CreateWithJobAndPersonEditDelete()
        {
            // Both ids are created first because the message form and the new message refer to
            // them.
            int job = NewJob("Driver"), person = NewPerson("Cy");
            var form = (ViewResult)new MessagesController().Create();
            Assert.IsNotNull(form.ViewData["SelectJob"]);
            Assert.IsNotNull(form.ViewData["SelectPerson"]);

            int id = Id(new MessagesController().Create(new Messages { Subject = "Hi", Message = "Hello", Job = new Job { id = job }, Person = new Person { id = person } }));
            // Details loads the message's Job and Person, so their names come back even though
            // only ids were posted.
            var message = Model<Messages>(new MessagesController().Details(id));
            Assert.AreEqual("Driver", message.Job.Name);
            Assert.AreEqual("Cy", message.Person.Name);

            // The edit posts no Created value.
            new MessagesController().Edit(new Messages { id = id, Subject = "Re", Message = "Hello", Job = new Job { id = job }, Person = new Person { id = person } });
            var edited = Model<IPagination<Messages>>(new MessagesController().List(null)).Single(x => x.id == id);
            Assert.AreEqual("Re", edited.Subject);
            // Created is still the value from the create, so Edit keeps the stored creation time.
            Assert.AreEqual(message.Created, edited.Created);

            new MessagesController().Delete(id);
            Assert.IsFalse(new MessagesService(null).List().Any(x => x.id == id));
        }
    }
}
