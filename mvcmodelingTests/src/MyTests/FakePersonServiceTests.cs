/*
 * Tests PersonService against a fake person repository. The repository is a single static instance
 * shared by every test, while each test gets a fresh PersonService over it plus a validation
 * dictionary wrapping an empty ModelStateDictionary. MyTestInitialize builds a candidate Person
 * named from the current count and records a baseline count, and MyTestCleanup deletes that
 * candidate. Because repository changes persist between tests, a test that alters data undoes the
 * change itself. Null or missing input is expected to be handled in different ways: Create and
 * Edit throw RulesException, Get returns null, and Delete returns false.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Microsoft.VisualStudio.TestTools.UnitTesting;
using mvcmodeling.Models;

namespace MyTests {

    [TestClass]
    public class FakePersonServiceTests {

        /// <summary>
        /// This is an instance field, so each test's class instance gets its own
        /// ModelStateDictionary and errors recorded in one test do not carry into another.
        /// </summary>
        private readonly mvcmodeling.Models.Validation.IValidationDictionary _validationDictionary = new mvcmodeling.Models.Validation.ModelStateWrapper(
            new System.Web.Mvc.ModelStateDictionary());

        public FakePersonServiceTests() { }

        [TestInitialize()]
        public void MyTestInitialize() {
            // The service wraps the static _Repository, so a new service per test still sees data
            // left by earlier tests.
            _target = new PersonService(_validationDictionary, _Repository);

            FakeRecord = BuildFakePerson();

            // Both counters are taken from the same state here; List_PersonService_Pass compares
            // them with the repository's own count.
            currentTotalRecords = _target.List().Count();
            TotalRecords = _target.List().Count();

        }

        [TestCleanup()]
        public void MyTestCleanup() {
            // The repository outlives each test, so this removes the FakeRecord that a Create test
            // added. Tests that never created it pass a record that is not in the list.
            _target.Delete(FakeRecord);
            _target = null;
        }

        [TestMethod]
        public void List_PersonService_Pass() {

            // Compares the service's count with the repository's own List count, checking that the
            // service reports what the repository holds.
            Assert.AreEqual(_Repository.List().Count(), TotalRecords, "Record count was not incremented as expected");
        }

        [TestMethod]
        public void Get_PersonService_Pass() {
            Person FoundRecord = _target.List().Take(1).Single();

            Person GetRecord = _target.Get(FoundRecord.id);

            Assert.AreEqual(FoundRecord.id, GetRecord.id, "Record not found as expected");
            Assert.AreEqual(FoundRecord.Name, GetRecord.Name, "Record not found as expected");
        }
        [TestMethod]
        public void Get_PersonService_Fail() {
            // Unlike the uploads tests, a missing id is expected to yield null instead of an
            // exception.
            Person GetRecord = _target.Get(-1);

            Assert.AreEqual(null, GetRecord, "Missing record not found as expected");
        }

        [TestMethod]
        public void Create_PersonService_Pass() {

            currentTotalRecords++;

            bool results = _target.Create(FakeRecord);

            // This local shadows the TotalRecords field.
            int TotalRecords = _target.List().Count();

            Assert.AreEqual(currentTotalRecords, TotalRecords, "CreateGoodPersonTest: Record count was not incremented as expected");

            Assert.AreEqual(true, results, "Added Record as expected");
            // Lookup is by Name because BuildFakePerson sets id to 0. The Name, such as
            // Fake-Name-4, carries the count and should match exactly one person.
            List<Person> FindRecord = _target.List().Where(x => x.Name == FakeRecord.Name).ToList();

            Assert.IsTrue(FindRecord.Count == 1, "List result did not return the expected value");

        }
        [TestMethod]
        [ExpectedException(typeof(xVal.ServerSide.RulesException), "I failed because of validation problems")]
        public void Create_PersonService_Fail() {

            // If Create throws as expected, the assert below is not reached.
            bool results = _target.Create(null);

            Assert.AreEqual(false, results, "Added Not Record as expected");
        }

        [TestMethod]
        public void Delete_PersonService_Pass() {

            // The created record must exist before Delete, so that a true result and the restored
            // baseline count show an actual removal.
            bool CreateResults = _target.Create(FakeRecord);

            bool results = _target.Delete(FakeRecord);

            Assert.AreEqual(true, results, "Deleted Record as expected");

            int TotalRecords = _target.List().Count();
            Assert.AreEqual(currentTotalRecords, TotalRecords, "Record count was not incremented as expected");

            List<Person> FindRecord = _target.List().Where(x => x.Name == FakeRecord.Name).ToList();

            Assert.IsTrue(FindRecord.Count == 0, "List result did not return the expected value");

        }

        [TestMethod]
        public void Delete_PersonService_Fail() {
            // Delete on null is expected to return false instead of throwing, unlike Create and
            // Edit.
            bool results = _target.Delete(null);

            Assert.AreEqual(false, results, "Added Not Record as expected");
        }

        [TestMethod]
        public void Edit_PersonService_Pass() {
            // Single throws if the shared repository is empty.
            Person ToEdit = _target.List().Take(1).Single();

            string OldName = ToEdit.Name;
            ToEdit.Name = "FakeName";
            bool results = _target.Edit(ToEdit);

            Assert.AreEqual(true, results, "Updated Record as expected");

            int TotalRecords = _target.List().Count();
            Assert.AreEqual(currentTotalRecords, TotalRecords, "Record count was not incremented as expected");

            // Exactly one match requires that no other person is already named FakeName.
            List<Person> FindRecord = _target.List().Where(x => x.Name == ToEdit.Name).ToList();

            Assert.IsTrue(FindRecord.Count == 1, "List result did not return the expected value");
            Assert.AreNotEqual(OldName, FindRecord[0].Name, "Name was change correctly");
            // Restores the old name, because otherwise the edit would stay in the shared
            // repository for later tests.
            ToEdit.Name = OldName;
            _target.Edit(ToEdit);
        }


        [TestMethod]
        [ExpectedException(typeof(xVal.ServerSide.RulesException), "I failed because of validation problems")]
        public void Edit_PersonService_Fail() {
            bool results = _target.Edit(null);


            Assert.AreEqual(false, results, "Updated Record as expected");
        }

        private static Person BuildFakePerson() {
            // With 3 listed people the suffix is 4, so Name becomes Fake-Name-4 and Photo becomes
            // Fake-Photo-4, while id stays 0.
            int TableCount = _target.List().Count() + 1;
            Person FakePerson = new Person {
                id = 0,
                Name = FieldBuilder("Name", TableCount),
                Location = FieldBuilder("Location", TableCount),
                Travel = 12,
                Pay = 12,
                Photo = FieldBuilder("Photo", TableCount)
            };

            return FakePerson;
        }

        private static string FieldBuilder(string name, int i) {
            return String.Format("Fake-{0}-{1}", name, i);
        }

        private static IPersonService _target;
        private int TotalRecords;
        /// <summary>
        /// Being static readonly, this is created once for the class and kept across all its tests.
        /// </summary>
        private static readonly IPersonRepository _Repository = new FakePersonRepository();
        private static Person FakeRecord;
        private int currentTotalRecords;
    }
}
