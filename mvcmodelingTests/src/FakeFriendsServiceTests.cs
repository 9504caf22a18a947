/*
 * Tests a friends service built over a fake repository, through its List, Get, Create, Delete and
 * Edit calls. The repository sits in a static field, so every test in the class shares its
 * records, while setup builds a new service over it, makes a record whose id is above every stored
 * id, and notes the record count. Success tests compare counts and id lookups against that noted
 * count; failure tests pass null or a negative id and expect a RulesException or a false or null
 * result. Cleanup deletes the built record after each test, whether or not the test stored it.
 */
using Microsoft.VisualStudio.TestTools.UnitTesting;
using System.Web.Mvc;
using System.Web.Routing;
using mvcmodeling.Models;
using mvcmodeling.Models.Validation;
using System;
using xVal.ServerSide;
using System.Linq;
using System.Collections.Generic;

namespace mvcmodeling.Tests
{
    [TestClass]
    public class FakeFriendsServiceTests
    {
        /// <summary>
        /// Instance field, so each test-class instance gets a fresh ModelStateDictionary; the
        /// service receives it together with the shared repository.
        /// </summary>
        private readonly IValidationDictionary _validationDictionary = new ModelStateWrapper(new ModelStateDictionary());
        /// <summary>
        /// Static, so all tests share one repository and its records; this is why the Edit test
        /// puts its change back and cleanup deletes the built record.
        /// </summary>
        private static readonly IFriendsRepository _Repository = new FakeFriendsRepository();

        /// <summary>
        /// Rebuilt in every setup over the same repository, then set to null in cleanup.
        /// </summary>
        private static IFriendsService _target;

        // Global for this test class
        private int TotalRecords;

        /// <summary>
        /// Built anew in each setup; tests that store it rely on its id being unused.
        /// </summary>
        private static Friends FakeRecord;

        /// <summary>
        /// Count at setup; the Create test raises it by one to get the expected count, while Delete
        /// and Edit expect it unchanged.
        /// </summary>
        private int currentTotalRecords;

        #region Test Initialize and Cleanup
        [TestInitialize()]
        public void MyTestInitialize()
        {
            // Creates a fakerecord object
            _target = new FriendsService(_validationDictionary, _Repository);
            // BuildFakeFriends lists records through _target, so it must run after the service is
            // assigned on the line above.
            FakeRecord = BuildFakeFriends();
            currentTotalRecords = _target.List().Count();
            // Read right after the previous count with nothing in between, so both fields start
            // equal.
            TotalRecords = _target.List().Count();
        }

        [TestCleanup()]
        public void MyTestCleanup()
        {
            // Removes fake record
            _target.Delete(FakeRecord);

            // The next setup assigns a new service before any test uses it.
            _target = null;
        }
        #endregion

        #region Sucesss Tests
        /// <summary>
        /// Passes when the repository's own count matches the count the service listed at setup.
        /// </summary>
        [TestMethod]
        public void List_FriendsService_Pass()
        {
            // Assert
            Assert.AreEqual(_Repository.List().Count(), TotalRecords, "Record count was not incremented as expected");
        }

        /// <summary>
        /// FakeRecord is a local here, the first stored record, so cleanup deletes only the built
        /// one.
        /// </summary>
        [TestMethod]
        public void Get_FriendsService_Pass()
        {
            // Arrange
            Friends FakeRecord = _target.List().Take(1).Single() as Friends;

            // Act
            var input = _target.Get(FakeRecord.id);

            // Assert
            Assert.AreEqual(input.Created, FakeRecord.Created, "Created is not added as expected");
            Assert.AreEqual(input.Subject, FakeRecord.Subject, "Subject is not added as expected");
            Assert.AreEqual(input.Message, FakeRecord.Message, "Message is not added as expected");
            Assert.AreEqual(input.Status, FakeRecord.Status, "Status is not added as expected");
         
        }

        /// <summary>
        /// Expects one more record than at setup and exactly one record with the fake id.
        /// </summary>
        [TestMethod]
        public void Create_FriendsService_Pass()
        {
            // Arrange
            currentTotalRecords++;

            // Act
            bool input = _target.Create(FakeRecord);
            int actualTotalRecords = _target.List().Count();

            // Assert
            Assert.AreEqual(currentTotalRecords, actualTotalRecords, " Record count was not incremented as expected");
            // Create must report success with true.
            Assert.AreEqual(true, input, "Added Record as expected");

            // Filtering by id finds only the fake record, because its id is one above the largest
            // id stored before the create.
            List<Friends> lFriends = _target.List().Where(x => x.id == FakeRecord.id).ToList();

            Assert.IsTrue(lFriends.Count == 1, "List result did not return the expected value");
        }

        /// <summary>
        /// The result of Create is not checked; after create and delete the count must be back to
        /// the setup count.
        /// </summary>
        [TestMethod]
        public void Delete_FriendsService_Pass()
        {

            // Act
            bool okay = _target.Create(FakeRecord);
            // Delete must return true for a record that was just stored.
            bool input = _target.Delete(FakeRecord);
            // Assert
            Assert.AreEqual(true, input, "Deleted Record as expected");
            int actualTotalRecords = _target.List().Count();
            Assert.AreEqual(currentTotalRecords, actualTotalRecords, "Record count was not incremented as expected");

            List<Friends> lFriends = _target.List().Where(x => x.id == FakeRecord.id).ToList();

            // No record with the fake id may remain once it is deleted.
            Assert.IsTrue(lFriends.Count == 0, "List result did not return the expected value");
        }

        /// <summary>
        /// Edits the first stored record in place, and puts the subject back at the end for the
        /// later tests that share the repository.
        /// </summary>
        [TestMethod]
        public void Edit_FriendsService_Pass()
        {
            //Arrange objects to check
            var FriendsToEdit = _target.List().Take(1).Single() as Friends;
            // Saved so the subject can be written back at the end of the test.
            string OldSubject = FriendsToEdit.Subject;
            FriendsToEdit.Subject = "FakeName";

            //Act
            bool input = _target.Edit(FriendsToEdit);

            // Assert
            Assert.AreEqual(true, input, "Updated Record as expected");
            int actualTotalRecords = _target.List().Count();
            Assert.AreEqual(currentTotalRecords, actualTotalRecords, "Record count was not incremented as expected");

            var lFriends = _target.List().Where(x => x.id == FriendsToEdit.id).ToList();
            Assert.IsTrue(lFriends.Count == 1, "List result did not return the expected value");
            // Fails if the stored subject was already "FakeName", since then the edit changes
            // nothing.
            Assert.AreNotEqual(OldSubject, lFriends[0].Subject, "Subject was change correctly");
            FriendsToEdit.Subject = OldSubject;
            // The result of this restoring Edit is not checked.
            _target.Edit(FriendsToEdit);
        }
        #endregion

        #region Exception Tests
        /// <summary>
        /// Create(null) must throw RulesException; the assertion after the call only runs if
        /// nothing is thrown, and the test fails in that case anyway.
        /// </summary>
        [TestMethod]
        [ExpectedException(typeof(RulesException), "I failed because of validation problems")]
        public void Create_FriendsService_Fail()
        {

            // Act
            bool input = _target.Create(null);

            // Assert
            Assert.AreEqual(false, input, "Added Not Record as expected");
        }


        [TestMethod]
        public void Get_FriendsService_Fail()
        {

            // -1 is used as an id that no stored record has; Get must return null for it.
            var input = _target.Get(-1);

            // Assert
            Assert.AreEqual(null, input, "Missing record not found as expected");
        }


        /// <summary>
        /// Unlike Create and Edit, Delete(null) is expected to return false rather than throw.
        /// </summary>
        [TestMethod]
        public void Delete_FriendsService_Fail()
        {
            // Act
            bool input = _target.Delete(null);

            // Assert
            Assert.AreEqual(false, input, "Added Not Record as expected");
        }

        /// <summary>
        /// Edit(null) must throw RulesException, as Create(null) does.
        /// </summary>
        [TestMethod]
        [ExpectedException(typeof(RulesException), "I failed because of validation problems")]
        public void Edit_FriendsService_Fail()
        {

            // Act
            bool input = _target.Edit(null);

            // Assert
            Assert.AreEqual(false, input, "Updated Record as expected");
        }
        #endregion

        #region Fake objects
        /// <summary>
        /// Id is one above the largest stored id, so with ids up to 5 it is 6 and Subject is
        /// "Fake-Subject-6"; no stored record has that id.
        /// </summary>
        static Friends BuildFakeFriends()
        {
            // Max throws InvalidOperationException on an empty list, so setup needs at least one
            // stored record.
            int CurTotRecs = _target.List().Max(x => x.id) + 1;
            // Build test object
            return new Friends()
            {
                id = CurTotRecs,
                Created = DateTime.Now,
                Subject = FieldBuilder("Subject", CurTotRecs),
                Message = FieldBuilder("Message", CurTotRecs),
                Status = FieldBuilder("Status", CurTotRecs),
            };
        }

        static string FieldBuilder(string name, int i)
        {
            // For example FieldBuilder("Status", 6) gives "Fake-Status-6".
            return string.Format("Fake-{0}-{1}", name, i);
        }
        #endregion
    }
}
