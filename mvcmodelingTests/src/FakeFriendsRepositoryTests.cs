/*
 * Unit tests drive the fake friends repository through List, Get, Create, Delete and Edit,
 * checking record counts, field values and the exceptions raised on missing or null input. Each
 * test starts from a new repository made in the initializer. The initializer also builds a fake
 * friend whose id and text fields come from the current record count, and notes that count for
 * later comparison. Tests that add the fake compare the new count with the noted one plus one. The
 * cleanup passes the shared FakeRecord to Delete before dropping the repository.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using mvcmodeling.Models;

namespace mvcmodeling.Tests
{
    [TestClass]
    public class FakeFriendsRepositoryTests
    {
        /// <summary>
        /// Static because the static BuildFakeFriends reads it; the initializer assigns a new
        /// repository before each test.
        /// </summary>
        private static IFriendsRepository _target;
        /// <summary>
        /// Read from List in the initializer just like currentTotalRecords, with no change in
        /// between, so List_FriendsRepository_Pass checks that two successive counts agree. Several
        /// tests declare a local of the same name that hides it.
        /// </summary>
        private int TotalRecords;
        private static Friends FakeRecord;
        /// <summary>
        /// Starting count for each test; Create_FriendsRepository_Pass raises it by one before
        /// comparing, and the other tests compare against it unchanged.
        /// </summary>
        private int currentTotalRecords;

        [TestInitialize]
        public void MyTestInitialize()
        {
            // The repository must exist before BuildFakeFriends runs, since that method reads its
            // count.
            _target = new FakeFriendsRepository();
            FakeRecord = BuildFakeFriends();
            currentTotalRecords = _target.List().Count();
            TotalRecords = _target.List().Count();
        }

        [TestCleanup]
        public void MyTestCleanup()
        {
            // Deletes whatever FakeRecord holds at this point: the built fake in most tests, but
            // the first stored friend after Get_FriendsRepository_Pass, which overwrites the
            // field.
            _target.Delete(FakeRecord);
            _target = null;
        }

        [TestMethod]
        public void List_FriendsRepository_Pass()
        {
            Assert.AreEqual(currentTotalRecords, TotalRecords, "Record count was not incremented as expected");
        }

        [TestMethod]
        public void Get_FriendsRepository_Pass()
        {
            // Assigns the static field rather than a local, which also changes what cleanup passes
            // to Delete; Single throws if List is empty.
            FakeRecord = _target.List()
                            .Take(1)
                            .Single();
            var friends = _target.Get(FakeRecord.id);
            Assert.AreEqual(friends.Created, FakeRecord.Created, "Created is not added as expected");
            Assert.AreEqual(friends.Subject, FakeRecord.Subject, "Subject is not added as expected");
            Assert.AreEqual(friends.Message, FakeRecord.Message, "Message is not added as expected");
            Assert.AreEqual(friends.Status, FakeRecord.Status, "Status is not added as expected");
        }

        [TestMethod]
        [ExpectedException(typeof(NullReferenceException), "Wrong excpeption")]
        public void Get_FriendsRepository_Fail()
        {
            // The expected NullReferenceException may come from Get itself or from reading id on a
            // null result; if neither happens, the test fails for lack of that exception.
            Friends friends = _target.Get(-1);
            Assert.AreEqual(-1, friends.id, "Record found as expected");
        }

        [TestMethod]
        public void Create_FriendsRepository_Pass()
        {
            // One more record is expected once the fake is added, e.g. 3 before gives 4 after.
            currentTotalRecords++;
            Friends friends = _target.Create(FakeRecord);
            int TotalRecords = _target.List().Count();
            Assert.AreEqual(currentTotalRecords, TotalRecords, "Record count was not incremented as expected");
            Assert.AreEqual(friends.Created, FakeRecord.Created, "Created is not added as expected");
            Assert.AreEqual(friends.Subject, FakeRecord.Subject, "Subject is not added as expected");
            Assert.AreEqual(friends.Message, FakeRecord.Message, "Message is not added as expected");
            Assert.AreEqual(friends.Status, FakeRecord.Status, "Status is not added as expected");

            // Filtering on the fake's id must give exactly one match, so the create must not leave
            // two records with that id.
            List<Friends> categories = _target.List().Where(x => x.id.Equals(FakeRecord.id))
                                .ToList();
            Assert.IsTrue(categories.Count == 1, "List result did not return the expected value");

        }

        [TestMethod]
        [ExpectedException(typeof(NullReferenceException), "I failed because I am looking for the wrong excpeption type")]
        public void Create_FriendsRepository_Fail()
        {
            _target.Create(null);
        }

        [TestMethod]
        public void Delete_FriendsRepository_Pass()
        {
            // Adds then removes the fake, so the count should fall back to the value noted in the
            // initializer and no record should keep its id.
            _target.Create(FakeRecord);
            _target.Delete(FakeRecord);
            int TotalRecords = _target.List().Count();
            Assert.AreEqual(currentTotalRecords, TotalRecords, "Record count was not incremented as expected");
            List<Friends> categories = _target.List().Where(x => x.id.Equals(FakeRecord.id))
                                .ToList();
            Assert.IsTrue(categories.Count == 0, "List result did not return the expected value");
        }

        [TestMethod]
        [ExpectedException(typeof(NullReferenceException), "I failed because I am looking for the wrong excpeption type")]
        public void Delete_FriendsRepository_Fail()
        {
            _target.Delete(null);
        }

        [TestMethod]
        public void Edit_FriendsRepository_Pass()
        {
            // Takes the first stored friend and changes Subject on that same object before passing
            // it to Edit.
            Friends ToEdit = _target.List()
                            .Take(1)
                            .Single();
            string oldName = ToEdit.Subject;
            ToEdit.Subject = "FakeName";
            _target.Edit(ToEdit);
            int TotalRecords = _target.List().Count();
            Assert.AreEqual(currentTotalRecords, TotalRecords, "Record count was not incremented as expected");
            List<Friends> categories = _target.List().Where(x => x.id.Equals(ToEdit.id))
                                .ToList();
            Assert.IsTrue(categories.Count == 1, "List result did not return the expected value");
            // Passes when the stored Subject after Edit differs from the one read before the
            // change.
            Assert.AreNotEqual(oldName, categories[0].Subject, "Name was change correctly");
        }

        [TestMethod]
        [ExpectedException(typeof(NullReferenceException), "I failed because I am looking for the wrong excpeption type")]
        public void Edit_FriendsRepository_Fail()
        {
            _target.Edit(null);
        }

        private static Friends BuildFakeFriends()
        {
            // The id is one past the record count, not past the largest id: 3 stored friends give
            // id 4 and texts such as "Fake-Subject-4".
            int i = _target.List().Count() + 1;
            Friends FakeRecord = new Friends
            {
                id = i,
                Created = DateTime.Now,
                Subject = FieldBuilder("Subject", i),
                Message = FieldBuilder("Message", i),
                Status = FieldBuilder("Status", i)
            };
            return FakeRecord;
        }

        private static string FieldBuilder(string name, int i)
        {
            // For example, ("Status", 4) gives "Fake-Status-4".
            return string.Format("Fake-{0}-{1}", name, i);
        }
    }
}
