/*
 * Tests a fake skills repository directly through its List, Get, Create, Delete and Edit calls.
 * Each setup creates a new repository, builds a skill whose id is the record count plus one, and
 * records the count twice. Success tests compare counts, the Skill field and id lookups with that
 * count; failure tests pass null or -1 and expect a NullReferenceException. Cleanup deletes
 * whatever FakeRecord holds when the test ends.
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
    public class FakeSkillsRepositoryTests
    {
       /// <summary>
       /// Static, replaced by a new FakeSkillsRepository in each setup and cleared in cleanup.
       /// </summary>
       private static ISkillsRepository _target;

        // Global for this test class
        private int TotalRecords;

        /// <summary>
        /// Built in setup, but the Get test overwrites it with the first stored skill.
        /// </summary>
        private static Skills FakeRecord;

        /// <summary>
        /// Count at setup; Create expects one more, Delete and Edit expect the same.
        /// </summary>
        private int currentTotalRecords;

        #region Test Initialize and Cleanup
        [TestInitialize()]
        public void MyTestInitialize()
        {
            // Creates a fakerecord object
            _target = new FakeSkillsRepository();
            // BuildFakeSkills lists through _target, so it must follow the assignment above.
            FakeRecord = BuildFakeSkills();
            currentTotalRecords = _target.List().Count();
            TotalRecords = _target.List().Count();
        }

        /// <summary>
        /// Deletes FakeRecord whether or not the test stored it; after the Get test this is the
        /// first stored skill.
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
        /// Compares two counts read one after the other in setup, so it passes whenever List
        /// returns the same count twice.
        /// </summary>
        [TestMethod]
        public void List_SkillsRepository_Pass()
        {
            // Assert
            Assert.AreEqual(currentTotalRecords, TotalRecords, "Record count was not incremented as expected");
        }
   

        /// <summary>
        /// Writes the shared FakeRecord, so cleanup then deletes the first stored skill rather than
        /// the built one.
        /// </summary>
        [TestMethod]
        public void Get_SkillsRepository_Pass()
        {
            // Arrange
            FakeRecord = _target.List().Take(1).Single() as Skills;

            // Act
            var input = _target.Get(FakeRecord.id);

            // Assert
            Assert.AreEqual(input.Skill, FakeRecord.Skill, "Skill is not added as expected");
         
        }

        /// <summary>
        /// Create returns a skill whose Skill must match the built one, and the count must rise by
        /// one.
        /// </summary>
        [TestMethod]
        public void Create_SkillsRepository_Pass()
        {
            // Arrange
            currentTotalRecords++;

            // Act
            var input = _target.Create(FakeRecord); 
            int actualTotalRecords = _target.List().Count();
            
            // Assert
            Assert.AreEqual(currentTotalRecords, actualTotalRecords, "Record count was not incremented as expected");
            Assert.AreEqual(input.Skill, FakeRecord.Skill, "Skill is not added as expected");
            
            // One match is expected, which needs no stored skill to already have the id count plus
            // one.
            List<Skills> lSkills = _target.List().Where(x => x.id == FakeRecord.id).ToList();

            Assert.IsTrue(lSkills.Count == 1, "List result did not return the expected value");
        }

        /// <summary>
        /// After storing and deleting the built skill, the count must equal the setup count and no
        /// record may carry its id.
        /// </summary>
        [TestMethod]
        public void Delete_SkillsRepository_Pass()
        {
            
            // Act
            _target.Create(FakeRecord);
            _target.Delete(FakeRecord);

            // Assert
            int actualTotalRecords = _target.List().Count();
            Assert.AreEqual(currentTotalRecords, actualTotalRecords, "Record count was not incremented as expected");

            List<Skills> lSkills = _target.List().Where(x => x.id == FakeRecord.id).ToList();

            Assert.IsTrue(lSkills.Count == 0, "List result did not return the expected value");
        }

        [TestMethod]
        public void Edit_SkillsRepository_Pass()
        {
            //Arrange objects to check
            var SkillsToEdit = _target.List().Take(1).Single() as Skills;
            // Kept only for the assertion; the old value is not written back.
            string OldSkill = SkillsToEdit.Skill;
            SkillsToEdit.Skill = "FakeName";

            //Act
            _target.Edit(SkillsToEdit);

            // Assert
            int actualTotalRecords = _target.List().Count();
            Assert.AreEqual(currentTotalRecords, actualTotalRecords, "Record count was not incremented as expected");

            var lSkills = _target.List().Where(x => x.id == SkillsToEdit.id).ToList();
            Assert.IsTrue(lSkills.Count == 1, "List result did not return the expected value");
            // Fails if the stored skill was already "FakeName".
            Assert.AreNotEqual(OldSkill, lSkills[0].Skill, "Name was change correctly");
        }
        #endregion

        #region Exception Tests
        /// <summary>
        /// Create(null) must throw NullReferenceException.
        /// </summary>
        [TestMethod]
        [ExpectedException(typeof(NullReferenceException), "I failed because I am looking for the wrong excpeption type")]
        public void Create_SkillsRepository_Fail()
        {
            // Act
           var input = _target.Create(null);
        }

        /// <summary>
        /// Passes if Get(-1) throws or returns null, since reading id from null throws
        /// NullReferenceException.
        /// </summary>
        [TestMethod]
        [ExpectedException(typeof(NullReferenceException), "Wrong excpeption")]
        public void Get_SkillsRepository_Fail()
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
        public void Delete_SkillsRepository_Fail()
        {
            // Act
            _target.Delete(null);
        }

        /// <summary>
        /// Edit(null) must throw NullReferenceException.
        /// </summary>
        [TestMethod]
        [ExpectedException(typeof(NullReferenceException), "I failed because I am looking for the wrong excpeption type")]
        public void Edit_SkillsRepository_Fail()
        {
            // Act
            _target.Edit(null);
        }
        #endregion

        #region Fake objects
        static Skills BuildFakeSkills()
        {
            // With 3 stored skills the id is 4 and Skill is "Fake-Skill-4"; an empty list gives id
            // 1.
            int CurTotRecs = _target.List().Count() + 1;
          // Build test object
            return new Skills()
            {
                id = CurTotRecs,
                Skill = FieldBuilder("Skill", CurTotRecs),
            };
        }

        static string FieldBuilder(string name, int i)
        {
            return string.Format("Fake-{0}-{1}", name, i);
        }
        #endregion
    }
}
