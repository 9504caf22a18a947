using System;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using System.Web.Mvc;
using mvcmodeling.Controllers;
using mvcmodeling.Models;
using System.Collections.Generic;
using System.Linq;

namespace mvcmodeling.Tests
{
    /// <summary>
    /// Tests for the job store, run through IJobRepository. Every test gets a new
    /// FakeJobRepository, so one test's inserts and edits cannot reach another.
    /// </summary>
    [TestClass()]
    public class FakeJobRepositoryTests
    {
        //setting repository to a interface so as to make the repository easily swapable 
        private static IJobRepository _target;

        //Field for total Records
        private int TotalRecords;

        //field to reference a fake inserted record
        private static Job FakeRecord;

        //Field to store the current count of record
        private int currentTotalRecords;

        /// <summary>
        /// _target must be assigned before BuildFakeJob, which reads _target.List() to pick the
        /// next id. Both counts are taken before any test runs, so they start out equal.
        /// </summary>
        [TestInitialize()]
        public void MyTestInitialize()
        {
            //building new repository to test against each time
            _target = new FakeJobRepository();

            //Building a fake record for the purpose of going down the pipeline.
            FakeRecord = BuildFakeJob();

            //Getting a inital count of total records
            currentTotalRecords = _target.List().Count();

            //getting a count of total records
            TotalRecords = _target.List().Count();
        }

        /// <summary>
        /// Removes FakeRecord after every test, even tests that never inserted it. Only the
        /// null-argument tests are shown to throw, so this relies on Delete accepting a record that
        /// is absent. Get_JobRepository_Pass points FakeRecord at a seeded job, so cleanup there
        /// deletes that job from its own fresh repository.
        /// </summary>
        [TestCleanup()]
        public void MyTestCleanup()
        {
            //removing fake records from repository
            _target.Delete(FakeRecord);

            //cleaning out the repository reference
            _target = null;
        }

        /// <summary>
        /// Both counts come from back-to-back List calls in MyTestInitialize, so this only checks
        /// that List is stable from one call to the next.
        /// </summary>
        [TestMethod()]
        public void List_JobRepository_Pass()
        {
            //Assert 
            Assert.AreEqual(currentTotalRecords, TotalRecords, "Record count was not incremented as expected");        
        }

        /// <summary>
        /// Reads back the first listed job through Get. The test needs at least one seeded job,
        /// because Single throws on an empty sequence.
        /// </summary>
        [TestMethod()]
        public void Get_JobRepository_Pass()
        {
            #region arrange
                  
            //getting a fake record for query
            FakeRecord = _target.List().Take(1).Single();

            #endregion                                                                                 
            #region act 

            //sending fake record to get the single fake record back
            Job WereRecord = _target.Get(FakeRecord.id);

            #endregion
            #region assert 
            // Name, Description, Location and Pay are compared, but id is not.
            Assert.AreEqual(WereRecord.Name, FakeRecord.Name, "Name is not added as expected");
            Assert.AreEqual(WereRecord.Description, FakeRecord.Description, "Description is not added as expected");
            Assert.AreEqual(WereRecord.Location, FakeRecord.Location, "Location is not added as expected");
            Assert.AreEqual(WereRecord.Pay, FakeRecord.Pay, "Pay is not added as expected");
            #endregion
        }

        /// <summary>
        /// Passes only if a NullReferenceException is thrown. For id -1, Get returns null or
        /// throws, and the .id read is what raises the exception. If Get returned an actual job,
        /// the assert would fail instead.
        /// </summary>
        [TestMethod()]
        [ExpectedException(typeof(NullReferenceException), "Wrong excpeption")]
        public void Get_JobRepository_Fail()
        {
            #region act 

            //asking for a record id that does not exist
            Job WereRecord = _target.Get(-1);

            #endregion
            #region assert 
                // The expected exception comes from reading .id on a null result. Without this
                // line, a null return from Get would not be caught.
                Assert.AreEqual(-1, WereRecord.id, "Record found as expected");
            #endregion
        }

        /// <summary>
        /// Expects exactly one new job. Its id is the seeded count + 1, so with 2 seeded jobs the
        /// new id is 3 and the count goes from 2 to 3.
        /// </summary>
        [TestMethod()]
        public void Create_JobRepository_Pass()
        {
            #region arrange
                  
            //Mimicing the next total record. 
            currentTotalRecords++;
            
            #endregion                                                                                 
            #region act 

                //sending fake record to insert into the pipeline
                Job WereRecord = _target.Create(FakeRecord);

                //storing the current total count of records
                int TotalFakeRecords = _target.List().Count();

            #endregion
            #region assert 
                // Compares against count-before + 1, because of the increment above.
                Assert.AreEqual(currentTotalRecords, TotalFakeRecords, "Record count was not incremented as expected");
                Assert.AreEqual(WereRecord.Name, FakeRecord.Name, "Name is not added as expected");
                Assert.AreEqual(WereRecord.Description, FakeRecord.Description, "Description is not added as expected");
                Assert.AreEqual(WereRecord.Location, FakeRecord.Location, "Location is not added as expected");
                // Pay is set to a fixed 12 in BuildFakeJob, so this compares against that
                // constant.
                Assert.AreEqual(WereRecord.Pay, FakeRecord.Pay, "Pay is not added as expected");
                // Exactly one match means the count-based id did not clash with any seeded id.
                List<Job> ListResult = _target.List().Where(x => x.id == FakeRecord.id).ToList();
                Assert.IsTrue(ListResult.Count == 1, "List result did not return the expected value");
            #endregion
        }

        /// <summary>
        /// Expects Create(null) to throw a NullReferenceException. Any other exception type, or no
        /// exception at all, fails the test.
        /// </summary>
        [TestMethod()]
        [ExpectedException(typeof(NullReferenceException) , "I failed because I am looking for the wrong excpeption type")]
        public void Create_JobRepository_Fail()
        {
            #region act 

            //sending a null record to insert into the pipeline
            Job WereRecord = _target.Create(null);
  
            #endregion
        //doing nothing as we are expecting the fail flag will throw a fake fit
        }

        /// <summary>
        /// Creating and then deleting FakeRecord should bring the count back to its starting value
        /// and leave no job with that id.
        /// </summary>
        [TestMethod()]
        public void Delete_JobRepository_Pass()
        {


            #region arrange
            
            //Intial saving the fake record to the list
            _target.Create(FakeRecord);
                  
            #endregion                                                                                 
            #region act 

                  //Send the initial record to the delete method
                  _target.Delete(FakeRecord);

                //storing the current total count of records
                int TotalFakeRecords = _target.List().Count();

            #endregion
            #region assert 
            // currentTotalRecords is unchanged in this test, so it still holds the count from
            // before Create.
            Assert.AreEqual(currentTotalRecords, TotalFakeRecords, "Record count was not incremented as expected");
            List<Job> ListResult = _target.List().Where(x => x.id == FakeRecord.id).ToList();
            Assert.IsTrue(ListResult.Count == 0, "List result did not return the expected value");
            #endregion
        }

        /// <summary>
        /// Expects Delete(null) to throw a NullReferenceException. Any other exception type, or no
        /// exception at all, fails the test.
        /// </summary>
        [TestMethod()]
        [ExpectedException(typeof(NullReferenceException), "I failed because I am looking for the wrong excpeption type")]
        public void Delete_JobRepository_Fail()
        {
            #region act

            //send a null data to the delete method
            _target.Delete(null);

            #endregion
        }

        /// <summary>
        /// Renames the first seeded job to "FakeName". The count should stay the same and the new
        /// name should show up in List.
        /// </summary>
        [TestMethod()]
        public void Edit_JobRepository_Pass()
        {
            #region arrange
                                
            //Getting the fake record 
            Job ToEdit = _target.List().Take(1).Single();     

            //original name
            string OrigName = ToEdit.Name;
                    
            //updating the values on the object to be edited
            ToEdit.Name = "FakeName";


            #endregion                                                                                 
            #region act 

            //send the updated record to the repo
            _target.Edit(ToEdit);


            //number of records persists
            int TotalFakeRecords = _target.List().Count();
            
            //getting fake record just edited. 
            List<Job> ListResult = _target.List().Where(x => x.id == ToEdit.id).ToList();

            #endregion
            #region assert 
            //Making sure the record count stays the same. 
            Assert.AreEqual(currentTotalRecords, TotalFakeRecords, "Record count was not incremented as expected");

            // Exactly one record with that id means Edit updated the job in place instead of
            // adding a second one.
            Assert.IsTrue(ListResult.Count == 1, "List result did not return the expected value");

            //making sure the name was updated.
            Assert.AreNotEqual(OrigName, ListResult[0].Name, "Name was change correctly");

            #endregion
        }

        /// <summary>
        /// Expects Edit(null) to throw a NullReferenceException. Any other exception type, or no
        /// exception at all, fails the test.
        /// </summary>
        [TestMethod()]
        [ExpectedException(typeof(NullReferenceException) , "I failed because I am looking for the wrong excpeption type")]
        public void Edit_JobRepository_Fail()
        {
            #region act 

            //send empty data set to repository.
            _target.Edit(null);


            #endregion
        }

        #region Build Fake Object 

        /// <summary>
        ///  Buildig up the fake object
        /// </summary>
        private static Job BuildFakeJob()
        {
            //getting the current list of id's, taking the next numerical value afterwards
            int NextidNumber = _target.List().Count() + 1;

            //creatign a fake job based off of the next  number
            Job FakeJobBuilder = new Job()
            {
                id = NextidNumber, 
                Name = FieldBuilder("Name", NextidNumber),
                Description = FieldBuilder("Description", NextidNumber),
                Location = FieldBuilder("Location", NextidNumber),
                Pay = 12
            };

            //returning the newly built fake object
            return FakeJobBuilder;
        }

        /// <summary>
        /// Fake field builder
        /// </summary>
        /// <param name="name"></param>
        /// <param name="count"></param>
        /// <returns></returns>
        private static string FieldBuilder(string name, int count)
        {
            //building the dynamic string
            string NewValue = String.Format("Fake-{0}-{1}", name, count);

            //returning the built string. 
            return NewValue;
        }
        #endregion
    }
}
