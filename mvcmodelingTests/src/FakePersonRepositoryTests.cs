/*
 * Tests a fake person repository directly through its List, Get, Create, Delete and Edit calls.
 * Each setup creates a new repository, builds a person whose id is the record count plus one, and
 * stores the count in two fields. Success tests check counts, field values and id lookups against
 * that count; failure tests pass null or -1 and expect a NullReferenceException. Cleanup deletes
 * whatever FakeRecord holds at the end of the test.
 */
using Microsoft.VisualStudio.TestTools.UnitTesting;
using System.Web.Mvc;
using System.Web.Routing;
using mvcmodeling.Models;
using System;
using System.Linq;
using System.Collections.Generic;

namespace mvcmodeling.Tests
{
    [TestClass]
    public class FakePersonRepositoryTests
    {
       /// <summary>
       /// Static, assigned a new FakePersonRepository in each setup and set to null in cleanup.
       /// </summary>
       private static IPersonRepository _target;

        // Global for this test class
        private int TotalRecords;

        /// <summary>
        /// Holds the built person, except after the Get test, which overwrites it with the first
        /// stored record.
        /// </summary>
        private static Person FakeRecord;

        /// <summary>
        /// Count at setup; Create expects it plus one, Delete and Edit expect it unchanged.
        /// </summary>
        private int currentTotalRecords;

        #region Test Initialize and Cleanup
        [TestInitialize()]
        public void MyTestInitialize()
        {
            // Creates a fakerecord object
            _target = new FakePersonRepository();
            // BuildFakePerson lists through _target, so the repository must be assigned first.
            FakeRecord = BuildFakePerson();
            currentTotalRecords = _target.List().Count();
            // Read directly after the previous count, so both fields start with the same value.
            TotalRecords = _target.List().Count();
        }

        /// <summary>
        /// Deletes whatever FakeRecord holds; the Delete call has no result here, and the test that
        /// already deleted the record still reaches this second call.
        /// </summary>
        [TestCleanup()]
        public void MyTestCleanup()
        {
            // Removes fake record
            _target.Delete(FakeRecord);

            _target = null;
        }
        #endregion

        #region Sucesss Tests
        /// <summary>
        /// Both counts were read back to back in setup, so this passes whenever List returns the
        /// same count twice.
        /// </summary>
        [TestMethod]
        public void List_PersonRepository_Pass()
        {
            // Assert
            Assert.AreEqual(currentTotalRecords, TotalRecords, "Record count was not incremented as expected");
        }
   

        /// <summary>
        /// Assigns the shared FakeRecord rather than a local, so the cleanup after this test
        /// deletes the first stored record instead of the built one.
        /// </summary>
        [TestMethod]
        public void Get_PersonRepository_Pass()
        {
            // Arrange
            FakeRecord = _target.List().Take(1).Single() as Person;

            // Act
            var input = _target.Get(FakeRecord.id);

            // Assert
            Assert.AreEqual(input.Name, FakeRecord.Name, "Name is not added as expected");
            Assert.AreEqual(input.Location, FakeRecord.Location, "Location is not added as expected");
            Assert.AreEqual(input.Travel, FakeRecord.Travel, "Travel is not added as expected");
            Assert.AreEqual(input.Pay, FakeRecord.Pay, "Pay is not added as expected");
            Assert.AreEqual(input.Photo, FakeRecord.Photo, "Photo is not added as expected");
         
        }

        /// <summary>
        /// Create returns a person; its fields must match the built record and the count must rise
        /// by one.
        /// </summary>
        [TestMethod]
        public void Create_PersonRepository_Pass()
        {
            // Arrange
            currentTotalRecords++;

            // Act
            var input = _target.Create(FakeRecord); 
            int actualTotalRecords = _target.List().Count();
            
            // Assert
            Assert.AreEqual(currentTotalRecords, actualTotalRecords, "Record count was not incremented as expected");
            Assert.AreEqual(input.Name, FakeRecord.Name, "Name is not added as expected");
            Assert.AreEqual(input.Location, FakeRecord.Location, "Location is not added as expected");
            Assert.AreEqual(input.Travel, FakeRecord.Travel, "Travel is not added as expected");
            Assert.AreEqual(input.Pay, FakeRecord.Pay, "Pay is not added as expected");
            Assert.AreEqual(input.Photo, FakeRecord.Photo, "Photo is not added as expected");

            // Exactly one match is expected, which holds only if no stored record already had the
            // id count plus one.
            List<Person> lPerson = _target.List().Where(x => x.id == FakeRecord.id).ToList();

            Assert.IsTrue(lPerson.Count == 1, "List result did not return the expected value");
        }

        /// <summary>
        /// Neither call returns a checked result; the count and an id lookup show the record is
        /// gone.
        /// </summary>
        [TestMethod]
        public void Delete_PersonRepository_Pass()
        {
            
            // Act
            _target.Create(FakeRecord);
            _target.Delete(FakeRecord);

            // Assert
            int actualTotalRecords = _target.List().Count();
            // Create plus Delete must leave the setup count.
            Assert.AreEqual(currentTotalRecords, actualTotalRecords, "Record count was not incremented as expected");

            List<Person> lPerson = _target.List().Where(x => x.id == FakeRecord.id).ToList();

            // No record with the fake id may remain.
            Assert.IsTrue(lPerson.Count == 0, "List result did not return the expected value");
        }

        [TestMethod]
        public void Edit_PersonRepository_Pass()
        {
            //Arrange objects to check
            var PersonToEdit = _target.List().Take(1).Single() as Person;
            // The old name is kept only for the assertion below; the name is not restored
            // afterwards.
            string OldName = PersonToEdit.Name;
            PersonToEdit.Name = "FakeName";

            //Act
            _target.Edit(PersonToEdit);

            // Assert
            int actualTotalRecords = _target.List().Count();
            Assert.AreEqual(currentTotalRecords, actualTotalRecords, "Record count was not incremented as expected");

            var lPerson = _target.List().Where(x => x.id == PersonToEdit.id).ToList();
            Assert.IsTrue(lPerson.Count == 1, "List result did not return the expected value");
            // Fails if the stored name was already "FakeName".
            Assert.AreNotEqual(OldName, lPerson[0].Name, "Name was change correctly");
        }
        #endregion

        #region Exception Tests
        /// <summary>
        /// Create(null) must throw NullReferenceException.
        /// </summary>
        [TestMethod]
        [ExpectedException(typeof(NullReferenceException), "I failed because I am looking for the wrong excpeption type")]
        public void Create_PersonRepository_Fail()
        {
            // Act
           var input = _target.Create(null);
        }

        /// <summary>
        /// Passes if either Get(-1) or reading id from its result throws NullReferenceException;
        /// the assertion is only reached when neither throws.
        /// </summary>
        [TestMethod]
        [ExpectedException(typeof(NullReferenceException), "Wrong excpeption")]
        public void Get_PersonRepository_Fail()
        {

            var input = _target.Get(-1);

            // Assert
            Assert.AreEqual(-1, input.id, "Record found as expected");
        }

        /// <summary>
        /// Delete(null) must throw NullReferenceException.
        /// </summary>
        [TestMethod]
        [ExpectedException(typeof(NullReferenceException), "I failed because I am looking for the wrong excpeption type")]
        public void Delete_PersonRepository_Fail()
        {
            // Act
            _target.Delete(null);
        }

        /// <summary>
        /// Edit(null) must throw NullReferenceException.
        /// </summary>
        [TestMethod]
        [ExpectedException(typeof(NullReferenceException), "I failed because I am looking for the wrong excpeption type")]
        public void Edit_PersonRepository_Fail()
        {
            // Act
            _target.Edit(null);
        }
        #endregion

        #region Fake objects
        static Person BuildFakePerson()
        {
            // With 4 stored records the id is 5 and Name is "Fake-Name-5"; an empty list gives id
            // 1. Travel and Pay are fixed at 12.
            int CurTotRecs = _target.List().Count() + 1;
          // Build test object
            return new Person()
            {
                id = CurTotRecs,
                Name = FieldBuilder("Name", CurTotRecs),
                Location = FieldBuilder("Location", CurTotRecs),
                Travel = 12,
                Pay = 12,
                Photo = FieldBuilder("Photo", CurTotRecs),
            };
        }

        static string FieldBuilder(string name, int i)
        {
            // Joins the field name and number, for example "Fake-Photo-5".
            return string.Format("Fake-{0}-{1}", name, i);
        }
        #endregion
    }
}
