/*
 * Unit tests run the person service over a fake person repository and a model-state validation
 * wrapper, checking List, Get, Create, Delete and Edit by return values, record counts and the
 * RulesException raised for null creates and edits. One static repository serves every test in the
 * class. The initializer wraps it in a new service and builds a fake person whose id is one above
 * the largest stored id, with text fields derived from that id. Since stored persons persist
 * across tests, cleanup deletes the fake and the edit test puts the changed name back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using mvcmodeling.Models;
using mvcmodeling.Models.Validation;
using System.Web.Mvc;
using xVal.ServerSide;

namespace mvcmodeling.Tests
{
    [TestClass]
    public class FakePersonServiceTests
    {
        /// <summary>
        /// An instance field, so with MSTest's new class instance per test each service gets its
        /// own ModelStateDictionary and no validation errors leak between tests.
        /// </summary>
        private readonly IValidationDictionary _validationDictionary =
            new ModelStateWrapper(new ModelStateDictionary());
        /// <summary>
        /// Shared by all tests in the class, so counts and ids seen by one test depend on what
        /// earlier tests left stored.
        /// </summary>
        private static readonly IPersonRepository _Repository =
            new FakePersonRepository();

        private static IPersonService _target;
        private int TotalRecords;
        private static Person FakeRecord;
        /// <summary>
        /// Count taken in the initializer; Create_PersonService_Pass expects it plus one after
        /// adding the fake.
        /// </summary>
        private int currentTotalRecords;

        [TestInitialize]
        public void MyTestInitialize()
        {
            // Built first because BuildFakePerson reads the stored persons through _target.
            _target = new PersonService(_validationDictionary, _Repository);
            FakeRecord = BuildFakePerson();
            currentTotalRecords = _target.List().Count();
            TotalRecords = _target.List().Count();
        }

        [TestCleanup]
        public void MyTestCleanup()
        {
            // Removes the fake added by Create_PersonService_Pass from the shared repository, so
            // the next initializer sees the same count and builds the same id.
            _target.Delete(FakeRecord);
            _target = null;
        }

        [TestMethod]
        public void List_PersonService_Pass()
        {
            // The service's List must report as many persons as the repository it wraps.
            Assert.AreEqual(_Repository.List().Count(), TotalRecords, "Record count was not incremented as expected");
        }

        [TestMethod]
        public void Get_PersonService_Pass()
        {
            // A local FakeRecord: the first stored person, so cleanup deletes only the built fake.
            Person FakeRecord = _target.List()
                            .Take(1)
                            .Single();
            // Get with the first listed person's id must return matching Name, Location, Travel,
            // Pay and Photo.
            var personService = _target.Get(FakeRecord.id);
            Assert.AreEqual(personService.Name, FakeRecord.Name, "Name is not added as expected");
            Assert.AreEqual(personService.Location, FakeRecord.Location, "Location is not added as expected");
            Assert.AreEqual(personService.Travel, FakeRecord.Travel, "Travel is not added as expected");
            Assert.AreEqual(personService.Pay, FakeRecord.Pay, "Pay is not added as expected");
            Assert.AreEqual(personService.Photo, FakeRecord.Photo, "Photo is not added as expected");
        }

        [TestMethod]
        public void Get_PersonService_Fail()
        {
            // A missing id must yield null, not an exception.
            Person personService = _target.Get(-1);
            Assert.AreEqual(null, personService, "Missing record not found as expected");
        }

        [TestMethod]
        public void Create_PersonService_Pass()
        {
            // Expected total after adding the fake, e.g. 5 stored persons means 6 afterwards.
            currentTotalRecords++;
            bool result = _target.Create(FakeRecord);
            int TotalRecords = _target.List().Count();
            Assert.AreEqual(currentTotalRecords, TotalRecords, " Record count was not incremented as expected");
            Assert.AreEqual(true, result, "Added Record as expected");

            // Exactly one person must carry the fake's id after the create.
            List<Person> persons = _target.List().Where(x => x.id.Equals(FakeRecord.id))
                                .ToList();
            Assert.IsTrue(persons.Count == 1, "List result did not return the expected value");

        }

        [TestMethod]
        [ExpectedException(typeof(RulesException), "I failed because of validation problems")]
        public void Create_PersonService_Fail()
        {
            // Passes only if Create throws RulesException on null; a returned value of any kind
            // fails the test for lack of that exception.
            bool result = _target.Create(null);
            Assert.AreEqual(false, result, "Added Not Record as expected");
        }

        [TestMethod]
        public void Delete_PersonService_Pass()
        {
            // Create then Delete must return true and leave the count at the initializer's value
            // with no person holding the fake id.
            _target.Create(FakeRecord);
            bool result = _target.Delete(FakeRecord);
            Assert.AreEqual(true, result, "Deleted Record as expected");
            int TotalRecords = _target.List().Count();
            Assert.AreEqual(currentTotalRecords, TotalRecords, "Record count was not incremented as expected");
            List<Person> persons = _target.List().Where(x => x.id.Equals(FakeRecord.id))
                                .ToList();
            Assert.IsTrue(persons.Count == 0, "List result did not return the expected value");
        }

        [TestMethod]
        public void Delete_PersonService_Fail()
        {
            // Delete is expected to report false on null rather than throw, unlike Create and
            // Edit.
            bool result = _target.Delete(null);
            Assert.AreEqual(false, result, "Added Not Record as expected");
        }

        [TestMethod]
        public void Edit_PersonService_Pass()
        {
            // Renames the first stored person in place, and puts the name back at the end, since
            // later tests share the repository.
            Person ToEdit = _target.List()
                            .Take(1)
                            .Single();
            string oldName = ToEdit.Name;
            ToEdit.Name = "FakeName";
            bool result = _target.Edit(ToEdit);
            Assert.AreEqual(true, result, "Updated Record as expected");
            int TotalRecords = _target.List().Count();
            Assert.AreEqual(currentTotalRecords, TotalRecords, "Record count was not incremented as expected");
            List<Person> persons = _target.List().Where(x => x.id.Equals(ToEdit.id))
                                .ToList();
            Assert.IsTrue(persons.Count == 1, "List result did not return the expected value");
            // Passes when the stored name after Edit differs from the one read before the change.
            Assert.AreNotEqual(oldName, persons[0].Name, "Name was change correctly");
            ToEdit.Name = oldName;
            _target.Edit(ToEdit);
        }

        [TestMethod]
        [ExpectedException(typeof (RulesException), "I failed because of validation problems")]
        public void Edit_PersonService_Fail()
        {
            // Null input is expected to surface as a validation RulesException, so the assert
            // after it only matters if nothing is thrown.
            bool result = _target.Edit(null);
            Assert.AreEqual(false, result, "Updated Record as expected");
        }

        /// <summary>
        /// Needs at least one stored person, since Max over an empty sequence of ints throws
        /// InvalidOperationException and the initializer would fail.
        /// </summary>
        private static Person BuildFakePerson()
        {
            // Id is one above the largest stored id, e.g. ids up to 5 give id 6, which no stored
            // person uses.
            int i = _target.List().Max(x => x.id) + 1;
            // Travel and Pay are fixed at 12; Name, Location and Photo vary with the id, e.g.
            // "Fake-Photo-6".
            Person FakeRecord = new Person
            {
                id = i,
                Name = FieldBuilder("Name", i),
                Location = FieldBuilder("Location", i),
                Travel = 12,
                Pay = 12,
                Photo = FieldBuilder("Photo", i)
            };
            return FakeRecord;
        }

        private static string FieldBuilder(string name, int i)
        {
            // For example, ("Name", 6) gives "Fake-Name-6".
            return string.Format("Fake-{0}-{1}", name, i);
        }

    }
}
