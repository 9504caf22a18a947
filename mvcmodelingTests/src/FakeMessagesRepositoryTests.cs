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
    /// Tests for the message store, run through IMessagesRepository. Every test gets a new
    /// FakeMessagesRepository, so records added or changed in one test do not carry into the next.
    /// </summary>
    [TestClass()]
    public class FakeMessagesRepositoryTests
    {
        //setting repository to a interface so as to make the repository easily swapable 
        private static IMessagesRepository _target;

        //Field for total Records
        private int TotalRecords;

        //field to reference a fake inserted record
        private static Messages FakeRecord;

        //Field to store the current count of record
        private int currentTotalRecords;

        /// <summary>
        /// The order matters here. _target has to be built before BuildFakeMessages, because that
        /// method reads _target to choose the next id. Both counts are taken before any test adds a
        /// record, so they start out equal.
        /// </summary>
        [TestInitialize()]
        public void MyTestInitialize()
        {
            //building new repository to test against each time
            _target = new FakeMessagesRepository();

            //Building a fake record for the purpose of going down the pipeline.
            FakeRecord = BuildFakeMessages();

            //Getting a inital count of total records
            currentTotalRecords = _target.List().Count();

            //getting a count of total records
            TotalRecords = _target.List().Count();
        }

        /// <summary>
        /// Deletes FakeRecord after every test, including tests that never inserted it. Only the
        /// null-argument tests are shown to throw, so this relies on Delete accepting a record that
        /// is not in the store. Get_MessagesRepository_Pass replaces FakeRecord with a seeded
        /// record, so cleanup there removes that record from its own fresh repository.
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
        /// Both counts are read in MyTestInitialize with nothing in between, so this checks that
        /// List gives the same count on two calls in a row.
        /// </summary>
        [TestMethod()]
        public void List_MessagesRepository_Pass()
        {
            //Assert 
            Assert.AreEqual(currentTotalRecords, TotalRecords, "Record count was not incremented as expected");        
        }

        /// <summary>
        /// Checks Get against the first record from List. The test needs the store to hold at least
        /// one seeded record, because Single throws on an empty sequence.
        /// </summary>
        [TestMethod()]
        public void Get_MessagesRepository_Pass()
        {
            #region arrange
                  
            //getting a fake record for query
            FakeRecord = _target.List().Take(1).Single();

            #endregion                                                                                 
            #region act 

            //sending fake record to get the single fake record back
            Messages WereRecord = _target.Get(FakeRecord.id);

            #endregion
            #region assert 
            // Only Created, Message and Subject are compared, not id, and no other fields are
            // checked.
            Assert.AreEqual(WereRecord.Created, FakeRecord.Created, "Created is not added as expected");
            Assert.AreEqual(WereRecord.Message, FakeRecord.Message, "Message is not added as expected");
            Assert.AreEqual(WereRecord.Subject, FakeRecord.Subject, "Subject is not added as expected");
            #endregion
        }

        /// <summary>
        /// The test passes only if the code throws a NullReferenceException. For id -1, Get returns
        /// null or throws that same exception, and reading WereRecord.id is what raises it. If Get
        /// returned a record with id -1, this test would fail.
        /// </summary>
        [TestMethod()]
        [ExpectedException(typeof(NullReferenceException), "Wrong excpeption")]
        public void Get_MessagesRepository_Fail()
        {
            #region act 

            //asking for a record id that does not exist
            Messages WereRecord = _target.Get(-1);

            #endregion
            #region assert 
                // Reading .id here is what raises the expected exception. If this line is removed,
                // a null result from Get goes unnoticed and the test fails.
                Assert.AreEqual(-1, WereRecord.id, "Record found as expected");
            #endregion
        }

        /// <summary>
        /// Expects Create to add exactly one record. The id is the seeded count + 1, so with 3
        /// seeded records the new id is 4 and the count goes from 3 to 4.
        /// </summary>
        [TestMethod()]
        public void Create_MessagesRepository_Pass()
        {
            #region arrange
                  
            //Mimicing the next total record. 
            currentTotalRecords++;
            
            #endregion                                                                                 
            #region act 

                //sending fake record to insert into the pipeline
                Messages WereRecord = _target.Create(FakeRecord);

                //storing the current total count of records
                int TotalFakeRecords = _target.List().Count();

            #endregion
            #region assert 
                // currentTotalRecords was raised by one above, so this checks count-before + 1.
                Assert.AreEqual(currentTotalRecords, TotalFakeRecords, "Record count was not incremented as expected");
                Assert.AreEqual(WereRecord.Created, FakeRecord.Created, "Created is not added as expected");
                Assert.AreEqual(WereRecord.Message, FakeRecord.Message, "Message is not added as expected");
                Assert.AreEqual(WereRecord.Subject, FakeRecord.Subject, "Subject is not added as expected");
                // Exactly one match means the new id did not clash with a seeded id. This holds
                // only while seeded ids are not the same as the count + 1.
                List<Messages> ListResult = _target.List().Where(x => x.id == FakeRecord.id).ToList();
                Assert.IsTrue(ListResult.Count == 1, "List result did not return the expected value");
            #endregion
        }

        /// <summary>
        /// Expects Create(null) to throw a NullReferenceException. Any other exception type, or no
        /// exception at all, fails the test.
        /// </summary>
        [TestMethod()]
        [ExpectedException(typeof(NullReferenceException) , "I failed because I am looking for the wrong excpeption type")]
        public void Create_MessagesRepository_Fail()
        {
            #region act 

            //sending a null record to insert into the pipeline
            Messages WereRecord = _target.Create(null);
  
            #endregion
        //doing nothing as we are expecting the fail flag will throw a fake fit
        }

        /// <summary>
        /// Create followed by Delete should leave the count exactly where it was at initialisation,
        /// and no record with FakeRecord's id should remain.
        /// </summary>
        [TestMethod()]
        public void Delete_MessagesRepository_Pass()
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
            // currentTotalRecords was not changed in this test, so it still holds the count from
            // before Create.
            Assert.AreEqual(currentTotalRecords, TotalFakeRecords, "Record count was not incremented as expected");
            List<Messages> ListResult = _target.List().Where(x => x.id == FakeRecord.id).ToList();
            Assert.IsTrue(ListResult.Count == 0, "List result did not return the expected value");
            #endregion
        }

        /// <summary>
        /// Expects Delete(null) to throw a NullReferenceException. Any other exception type, or no
        /// exception at all, fails the test.
        /// </summary>
        [TestMethod()]
        [ExpectedException(typeof(NullReferenceException), "I failed because I am looking for the wrong excpeption type")]
        public void Delete_MessagesRepository_Fail()
        {
            #region act

            //send a null data to the delete method
            _target.Delete(null);

            #endregion
        }

        /// <summary>
        /// Edits the first seeded record by setting Message to "FakeName". The count should stay
        /// the same and the change should show up in List.
        /// </summary>
        [TestMethod()]
        public void Edit_MessagesRepository_Pass()
        {
            #region arrange
                                
            //Getting the fake record 
            Messages ToEdit = _target.List().Take(1).Single();     

            //original message
            string OrigName = ToEdit.Message;
                    
            //updating the values on the object to be edited
            ToEdit.Message = "FakeName";


            #endregion                                                                                 
            #region act 

            //send the updated record to the repo
            _target.Edit(ToEdit);


            //number of records persists
            int TotalFakeRecords = _target.List().Count();
            
            //getting fake record just edited. 
            List<Messages> ListResult = _target.List().Where(x => x.id == ToEdit.id).ToList();

            #endregion
            #region assert 
            //Making sure the record count stays the same. 
            Assert.AreEqual(currentTotalRecords, TotalFakeRecords, "Record count was not incremented as expected");

            // Exactly one record with that id means Edit replaced the record in place rather than
            // adding a copy.
            Assert.IsTrue(ListResult.Count == 1, "List result did not return the expected value");

            //making sure the message was updated.
            Assert.AreNotEqual(OrigName, ListResult[0].Message, "Name was change correctly");

            #endregion
        }

        [TestMethod()]
        [ExpectedException(typeof(NullReferenceException) , "I failed because I am looking for the wrong excpeption type")]
        public void Edit_MessagesRepository_Fail()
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
        private static Messages BuildFakeMessages()
        {
            //getting the current list of id's, taking the next numerical value afterwards
            int NextidNumber = _target.List().Count() + 1;

            //creatign a fake message based off of the next  number
            Messages FakeMessagesBuilder = new Messages()
            {
                id = NextidNumber, 
                Created = DateTime.Now,
                Message = FieldBuilder("Message", NextidNumber),
                Subject = FieldBuilder("Subject", NextidNumber),
            };

            //returning the newly built fake object
            return FakeMessagesBuilder;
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
