/*
 * Calls the model services directly, with no controller, on the test database, each built with
 * null. Friends_CreateGetEditListDelete runs a friend message through create, get with the person
 * loaded, edit, list and delete, and checks AutoSuggest on three services along the way.
 * LookUps_SearchFirstLastNextPreviousAndSelectList creates three jobs, then checks search order,
 * next and previous by name and by id, first and last, and the select list.
 */
using System;
using System.Linq;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using mvcmodeling.Models;

namespace mvcmodeling.Tests.Db
{
    /// <summary>
    /// The model services without a screen, and the services' look-ups, on the test database.
    /// </summary>
    [TestClass]
    public class ServicesTests
    {
        [TestMethod]
        public void Friends_CreateGetEditListDelete()
        {
            var person = new Person { Name = "Dee", Location = "Town" };
            // After Create the person's id is filled in; the friend message below refers to that
            // id.
            new PersonService(null).Create(person);
            var service = new FriendsService(null);
            var friends = new Friends { Created = DateTime.Now, Subject = "Hi", Message = "Hello", Status = "new", Person = new Person { id = person.id } };
            Assert.IsTrue(service.Create(friends));

            // The second argument, "Person", makes Get load the person, whose name is checked
            // next.
            var stored = new FriendsService(null).Get(friends.id, "Person");
            Assert.AreEqual("Dee", stored.Person.Name);

            Assert.IsTrue(new FriendsService(null).Edit(new Friends { id = friends.id, Created = stored.Created, Subject = "Re", Message = "Hello", Status = "read", Person = new Person { id = person.id } }));
            Assert.AreEqual("Re", new FriendsService(null).List().Single(x => x.id == friends.id).Subject);

            // "R%" matches subjects that start with R; the expected array holds one value, so no
            // other friend message in the table may start with R.
            CollectionAssert.AreEqual(new[] { "Re" }, new FriendsService(null).AutoSuggest("Subject", "R%").ToArray());
            new SkillsService(null).Create(new Skills { Skill = "Suggested", Person = new Person { id = person.id } });
            CollectionAssert.AreEqual(new[] { "Suggested" }, new SkillsService(null).AutoSuggest("Skill", "Sugg%", 1).ToArray());
            CollectionAssert.AreEqual(new[] { "Dee" }, new PersonService(null).AutoSuggest("Name", "Dee").ToArray());

            var deleting = new FriendsService(null);
            // The message is read and deleted through one service instance, and Delete gets an
            // object that this instance loaded.
            Assert.IsTrue(deleting.Delete(deleting.Get(friends.id)));
            // Get of a deleted id returns null.
            Assert.IsNull(new FriendsService(null).Get(friends.id));
        }

        [TestMethod]
        public void LookUps_SearchFirstLastNextPreviousAndSelectList()
        {
            var service = new JobService(null);
            // The jobs are made in the order C, A, B, so their ids rise in that order while their
            // names do not.
            var ids = new[] { "Look-C", "Look-A", "Look-B" }.Select(name =>
            {
                var job = new Job { Name = name, Description = "D", Location = "L" };
                new JobService(null).Create(job);
                return job.id;
            }).ToArray();

            // Search returns the matches ordered by name: A (ids[1]), B (ids[2]), C (ids[0]).
            CollectionAssert.AreEqual(new[] { ids[1], ids[2], ids[0] }, service.Search("Name", "Look-").Select(x => x.id).ToArray());
            CollectionAssert.AreEqual(new[] { "Look-A", "Look-B", "Look-C" }, service.AutoSuggest("Name", "Look-%").ToArray());
            // NextItem by name moves from Look-A to Look-B, ids[2]; PrevoiusItem from Look-C lands
            // on that same row.
            Assert.AreEqual(ids[2], service.NextItem("Name", "Look-A"));
            Assert.AreEqual(ids[2], service.PrevoiusItem("Name", "Look-C"));
            // Other tests leave more jobs behind, so the last name is worked out over the whole
            // table in ordinal order and compared by name.
            var byName = service.List().ToList().OrderBy(x => x.Name, StringComparer.Ordinal);
            Assert.AreEqual(byName.Last().Name, service.Get(service.LastItem("Name").Value).Name);
            // By id, ids[1] sits between ids[0] and ids[2].
            Assert.AreEqual(ids[2], service.NextItem("id", ids[1]));
            Assert.AreEqual(ids[0], service.PrevoiusItem("id", ids[1]));
            Assert.AreEqual(service.List().Min(x => x.id), service.FirstItem("id"));
            Assert.AreEqual(service.List().Max(x => x.id), service.LastItem("id"));
            // A column name of "id; drop" gives null, with no id and no exception.
            Assert.IsNull(service.FirstItem("id; drop"));

            var select = service.GetSelectList("Job", "Name");
            Assert.AreEqual(service.List().Count(), select.Count);
        }
    }
}
