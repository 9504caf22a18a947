/*
 * Unit tests for MessagesService run against a FakeMessagesRepository held in a static field, so
 * every test in the class reads and changes the same in-memory store. Before each test,
 * initialization builds a new service over that store, makes a Messages record whose id is above
 * every stored id, and saves the current record count. Tests call Create, Get, List, Edit and
 * Delete through the service and check counts and returned values. Cleanup deletes the built
 * record so a record added by one test does not shift the counts seen by the next. Passing null to
 * Create or Edit is expected to raise RulesException.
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
    public class FakeMessagesServiceTests
    {
        /// <summary>
        /// An instance field, and MSTest makes a new instance for each test method, so each test
        /// starts with an empty ModelStateDictionary.
        /// </summary>
        private readonly IValidationDictionary _validationDictionary = new ModelStateWrapper(new ModelStateDictionary());
        /// <summary>
        /// Static and created once, so records written by one test stay visible to later tests in
        /// this class unless they are deleted.
        /// </summary>
        private static readonly IMessagesRepository _Repository = new FakeMessagesRepository();
        static IMessagesService _target;
        int TotalRecords;
        static Messages FakeRecord;
        int currentTotalRecords;

        [TestInitialize()]
        public void MyTestInitialize()
        {
            
            // _target must be set before BuildFakeMessages runs, because that method reads the
            // stored records through it.
            _target = new MessagesService(_validationDictionary, _Repository);
            FakeRecord = BuildFakeMessages();

            // The built record is not stored yet, so both counts hold the number of records
            // already in the store.
            currentTotalRecords = _target.List().Count();
            TotalRecords = _target.List().Count();
           
        }

        [TestCleanup()]
        public void MyTestCleanup()
        {
            // Removes the built record whether or not the test stored it. The returned flag is not
            // checked.
            _target.Delete(FakeRecord);
            _target = null;
        }

        [TestMethod]
        public void List_MessagesService_Pass() {
            // Passes when the service's List returns as many records as the repository's own List.
            Assert.AreEqual(_Repository.List().Count(), TotalRecords, "Record count was not incremented as expected");
        }

        [TestMethod]
        public void Get_MessagesService_Pass()
        {
            // Single() throws if the store is empty, so this test needs at least one seeded
            // record. FakeRecord is a local here, so cleanup deletes only the built record.
            Messages FakeRecord = _target.List().Take(1).Single(); 
          
            Messages NewRecord = _target.Get(FakeRecord.id);

            Assert.AreEqual(NewRecord.Created, FakeRecord.Created, "Created is not added as expected");

            Assert.AreEqual(NewRecord.Message, FakeRecord.Message, "Message is not added as expected");

            Assert.AreEqual(NewRecord.Subject, FakeRecord.Subject, "Subject is not added as expected");

        }

        [TestMethod]
        public void Get_MessagesService_Fail()
        {

            // -1 serves as an id that is not in the store, and Get is expected to return null for
            // it rather than throw.
            Messages NewRecord = _target.Get(-1);

            Assert.AreEqual(null, NewRecord, "Missing record not found as expected");

        }

        [TestMethod]
        public void Create_MessagesService_Pass()
        {
            // This is the expected count after one insert: with 3 stored records it becomes 4, and
            // List must then return 4.
            currentTotalRecords++;
                                                    
            bool NewMessages = _target.Create(FakeRecord);

            // This local hides the field of the same name.
            int TotalRecords = _target.List().Count();
            
            Assert.AreEqual(currentTotalRecords, TotalRecords, " Record count was not incremented as expected");

            Assert.AreEqual(true, NewMessages, "Added Record as expected");

            List<Messages> TempMessages
            = _target.List().Where(x => x.id == FakeRecord.id).ToList();

            // Exactly one match shows that the id was stored once, not duplicated.
            Assert.IsTrue(TempMessages.Count == 1, "List result did not return the expected value");

        }

        [TestMethod()]
        [ExpectedException(typeof(RulesException), "I failed because of validation problems")]
        public void Create_MessagesService_Fail()
        {

            // A null record must make Create throw RulesException for this test to pass.
            bool NewMessages = _target.Create(null);

            Assert.AreEqual(false, NewMessages, "Added Not Record as expected");
        }

        [TestMethod()]
        public void Delete_MessagesService_Pass()
        {
            // Stores the built record first so Delete has something to remove. The count then goes
            // from, say, 3 to 4 and back to 3.
            _target.Create(FakeRecord);

            bool NewMessages = _target.Delete(FakeRecord);

            Assert.AreEqual(true, NewMessages, "Deleted Record as expected");

            int TotalRecords = _target.List().Count();

            Assert.AreEqual(currentTotalRecords, TotalRecords, "Record count was not incremented as expected");

            List<Messages> TempMessages
            = _target.List().Where(x => x.id == FakeRecord.id).ToList();

            Assert.IsTrue(TempMessages.Count == 0, "List result did not return the expected value");
        }

        [TestMethod]
        public void Delete_MessagesService_Fail()
        {

            // Delete with null is expected to return false, while Create and Edit with null are
            // expected to throw.
            bool NewMessages = _target.Delete(null);

            Assert.AreEqual(false, NewMessages, "Added Not Record as expected");
        }

        [TestMethod()]
        public void Edit_MessagesService_Pass()
        { 

            // This edits the first stored record in place, and puts the text back at the end so the
            // shared store is left as it was.
            Messages ToEdit = _target.List().Take(1).Single();

            // Kept so the stored text can be put back at the end.
            string OriginalName = ToEdit.Message;

            ToEdit.Message = "FakeName";

            bool NewMessages = _target.Edit(ToEdit);

            Assert.AreEqual(true, NewMessages, "Updated Record as expected");

            int TotalRecords = _target.List().Count();

            Assert.AreEqual(currentTotalRecords, TotalRecords, "Record count was not incremented as expected");

            List<Messages> TempMessages
            = _target.List().Where(x => x.id == ToEdit.id).ToList();

            Assert.IsTrue(TempMessages.Count == 1, "List result did not return the expected value");

            // The stored record must now show a message different from the original.
            Assert.AreNotEqual(OriginalName, TempMessages[0].Message, "Message was change correctly");
            // These restoring steps run only if every assert above has passed.
            ToEdit.Message = OriginalName;
            _target.Edit(ToEdit);
        }


        [TestMethod()]
        [ExpectedException(typeof(RulesException), "I failed because of validation problems")]
        public void Edit_MessagesService_Fail()
        {

            bool NewMessages = _target.Edit(null);

            Assert.AreEqual(false, NewMessages, "Updated Record as expected");
        }

        /// <summary>
        /// Max throws on an empty sequence, so the store needs at least one record before this is
        /// called.
        /// </summary>
        private static Messages BuildFakeMessages()
        {    
            // The id is one more than the largest stored id. For example, with ids up to 3 the id
            // is 4, so it is always unique.
            int i = _target.List().Max(x => x.id) + 1;

            return new Messages()
            {
                id = i , 
                Created = DateTime.Now , 
                Message = FieldBuilder("Message",i) , 
                Subject = FieldBuilder("Subject",i) , 
            };
        }

        private static string FieldBuilder(string name , int i)
        {           
          // For example, name "Message" and i 4 give "Fake-Message-4".
          return string.Format("Fake-{0}-{1}",name , i);
        }
    }
}
