/*
 * Unit tests for SkillsService share one static FakeSkillsRepository, so all tests in the class
 * work on the same in-memory store. Each test gets a new service, a built Skills record with an
 * unused id, and the record count taken before that record is stored. The tests drive Create, Get,
 * List, Edit and Delete through the service and compare counts and field values. Cleanup deletes
 * the built record so later tests see the same count. Null input to Create or Edit is expected to
 * raise RulesException, and null input to Delete is expected to return false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;

using Microsoft.VisualStudio.TestTools.UnitTesting;

using mvcmodeling;
using mvcmodeling.Controllers;
using mvcmodeling.Models;
using mvcmodeling.Models.Validation;

using xVal.ServerSide;


namespace mvcmodeling.Tests
{
    [TestClass]
    public class FakeSkillsServiceTests
    {
        /// <summary>
        /// A new ModelStateDictionary per test instance, so validation errors from one test do not
        /// carry into the next.
        /// </summary>
        private readonly IValidationDictionary _validationDictionary = new ModelStateWrapper(new ModelStateDictionary());
        /// <summary>
        /// Created once for the class, so changes made by one test stay in the store for the tests
        /// that follow.
        /// </summary>
        private static readonly ISkillsRepository _Repository = new FakeSkillsRepository();
        static ISkillsService _target;
        int TotalRecords;
        static Skills FakeRecord;
        int currentTotalRecords;

        [TestInitialize()]
        public void MyTestInitialize()
        {
            
            // Must come before BuildFakeSkills, which reads the stored skills through _target.
            _target = new SkillsService(_validationDictionary, _Repository);
            FakeRecord = BuildFakeSkills();

            // Taken before the built record is stored, so this is the count of records already in
            // the store.
            currentTotalRecords = _target.List().Count();
            TotalRecords = _target.List().Count();
           
        }

        [TestCleanup()]
        public void MyTestCleanup()
        {
            // Runs after every test, including tests that never stored the built record. The
            // returned flag is not checked.
            _target.Delete(FakeRecord);
            _target = null;
        }

        [TestMethod]
        public void List_SkillsService_Pass() {
            // Checks that the service's List returns as many records as the repository lists
            // directly.
            Assert.AreEqual(_Repository.List().Count(), TotalRecords, "Record count was not incremented as expected");
        }

        [TestMethod]
        public void Get_SkillsService_Pass()
        {
            // Single() throws if there is no seeded skill. FakeRecord is a local here, so cleanup
            // deletes only the built record.
            Skills FakeRecord = _target.List().Take(1).Single(); 
          
            Skills NewRecord = _target.Get(FakeRecord.id);

            Assert.AreEqual(NewRecord.Skill, FakeRecord.Skill, "Skill is not added as expected");

        }

        [TestMethod]
        public void Get_SkillsService_Fail()
        {

            // -1 serves as an id not in the store. Get is expected to return null for it.
            Skills NewRecord = _target.Get(-1);

            Assert.AreEqual(null, NewRecord, "Missing record not found as expected");

        }

        [TestMethod]
        public void Create_SkillsService_Pass()
        {
            // The expected count after one insert, for example 2 stored skills give 3.
            currentTotalRecords++;
                                                    
            bool NewSkills = _target.Create(FakeRecord);

            // This local hides the field of the same name.
            int TotalRecords = _target.List().Count();
            
            Assert.AreEqual(currentTotalRecords, TotalRecords, " Record count was not incremented as expected");

            Assert.AreEqual(true, NewSkills, "Added Record as expected");

            List<Skills> TempSkills
            = _target.List().Where(x => x.id == FakeRecord.id).ToList();

            // One match shows the new id was stored exactly once.
            Assert.IsTrue(TempSkills.Count == 1, "List result did not return the expected value");

        }

        [TestMethod()]
        [ExpectedException(typeof(RulesException), "I failed because of validation problems")]
        public void Create_SkillsService_Fail()
        {

            // Only a RulesException from Create lets this test pass.
            bool NewSkills = _target.Create(null);

            Assert.AreEqual(false, NewSkills, "Added Not Record as expected");
        }

        [TestMethod()]
        public void Delete_SkillsService_Pass()
        {
            // Stores the record so Delete has one to remove. The count goes from, say, 2 to 3 and
            // back to 2.
            _target.Create(FakeRecord);

            bool NewSkills = _target.Delete(FakeRecord);

            Assert.AreEqual(true, NewSkills, "Deleted Record as expected");

            int TotalRecords = _target.List().Count();

            Assert.AreEqual(currentTotalRecords, TotalRecords, "Record count was not incremented as expected");

            List<Skills> TempSkills
            = _target.List().Where(x => x.id == FakeRecord.id).ToList();

            Assert.IsTrue(TempSkills.Count == 0, "List result did not return the expected value");
        }

        [TestMethod]
        public void Delete_SkillsService_Fail()
        {

            // Null is expected to give false from Delete rather than an exception.
            bool NewSkills = _target.Delete(null);

            Assert.AreEqual(false, NewSkills, "Added Not Record as expected");
        }

        [TestMethod()]
        public void Edit_SkillsService_Pass()
        { 

            // This edits the first stored skill, and puts the value back at the end.
            Skills ToEdit = _target.List().Take(1).Single();

            // Saved so the stored skill can be restored after the checks.
            string OriginalName = ToEdit.Skill;

            ToEdit.Skill = "FakeName";

            bool NewSkills = _target.Edit(ToEdit);

            Assert.AreEqual(true, NewSkills, "Updated Record as expected");

            int TotalRecords = _target.List().Count();

            Assert.AreEqual(currentTotalRecords, TotalRecords, "Record count was not incremented as expected");

            List<Skills> TempSkills
            = _target.List().Where(x => x.id == ToEdit.id).ToList();

            Assert.IsTrue(TempSkills.Count == 1, "List result did not return the expected value");

            // The stored skill must differ from the saved original.
            Assert.AreNotEqual(OriginalName, TempSkills[0].Skill, "Skill was change correctly");
            // These restoring steps run only when every assert above has passed.
            ToEdit.Skill = OriginalName;
            _target.Edit(ToEdit);
        }


        [TestMethod()]
        [ExpectedException(typeof(RulesException), "I failed because of validation problems")]
        public void Edit_SkillsService_Fail()
        {

            bool NewSkills = _target.Edit(null);

            Assert.AreEqual(false, NewSkills, "Updated Record as expected");
        }

        /// <summary>
        /// Max throws if the store is empty, so at least one skill must be stored first.
        /// </summary>
        private static Skills BuildFakeSkills()
        {    
            // The id is one above the largest stored id. For example, ids up to 2 give id 3, so it
            // is always unique.
            int i = _target.List().Max(x => x.id) + 1;

            return new Skills()
            {
                id = i , 
                Skill = FieldBuilder("Skill",i) , 
            };
        }

        private static string FieldBuilder(string name , int i)
        {           
          // For example, name "Skill" and i 3 give "Fake-Skill-3".
          return string.Format("Fake-{0}-{1}",name , i);
        }
    }
}
