/*
 * Unit tests for UploadsService run against one static FakeUploadsRepository, so every test shares
 * the same in-memory store of uploads. Before each test a new service is built over that store, an
 * Uploads record is made with an id above all stored ids and fake values in each field, and the
 * current count is saved. Tests exercise Create, Get, List, Edit and Delete through the service
 * and check counts, single matches by id and field values. Cleanup deletes the built record so
 * later counts are not shifted. Null input to Create or Edit is expected to raise RulesException.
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
    public class FakeUploadsServiceTests
    {
        /// <summary>
        /// An instance field; MSTest makes a new instance per test method, so each test gets a
        /// fresh ModelStateDictionary.
        /// </summary>
        private readonly IValidationDictionary _validationDictionary = new ModelStateWrapper(new ModelStateDictionary());
        /// <summary>
        /// Static and made once, so an upload stored by one test stays in the store for later tests
        /// unless it is deleted.
        /// </summary>
        private static readonly IUploadsRepository _Repository = new FakeUploadsRepository();
        static IUploadsService _target;
        int TotalRecords;
        static Uploads FakeRecord;
        int currentTotalRecords;

        [TestInitialize()]
        public void MyTestInitialize()
        {
            
            // Set before BuildFakeUploads, since that method reads the stored uploads through
            // _target.
            _target = new UploadsService(_validationDictionary, _Repository);
            FakeRecord = BuildFakeUploads();

            // The built record is not stored yet, so this counts only the uploads already in the
            // store.
            currentTotalRecords = _target.List().Count();
            TotalRecords = _target.List().Count();
           
        }

        [TestCleanup()]
        public void MyTestCleanup()
        {
            // Deletes the built upload after every test, whether or not the test stored it. The
            // returned flag is not checked.
            _target.Delete(FakeRecord);
            _target = null;
        }

        [TestMethod]
        public void List_UploadsService_Pass() {
            // Passes when the service's List returns as many uploads as the repository's own List.
            Assert.AreEqual(_Repository.List().Count(), TotalRecords, "Record count was not incremented as expected");
        }

        [TestMethod]
        public void Get_UploadsService_Pass()
        {
            // This needs at least one seeded upload, otherwise Single() throws. FakeRecord is a
            // local here, so cleanup deletes only the built record.
            Uploads FakeRecord = _target.List().Take(1).Single(); 
          
            // The record read by id is compared with the listed record field by field, all eleven
            // fields after id.
            Uploads NewRecord = _target.Get(FakeRecord.id);

            Assert.AreEqual(NewRecord.name, FakeRecord.name, "name is not added as expected");

            Assert.AreEqual(NewRecord.thumbnail, FakeRecord.thumbnail, "thumbnail is not added as expected");

            Assert.AreEqual(NewRecord.path, FakeRecord.path, "path is not added as expected");

            Assert.AreEqual(NewRecord.tags, FakeRecord.tags, "tags is not added as expected");

            Assert.AreEqual(NewRecord.created, FakeRecord.created, "created is not added as expected");

            Assert.AreEqual(NewRecord.shareStatus, FakeRecord.shareStatus, "shareStatus is not added as expected");

            Assert.AreEqual(NewRecord.mime, FakeRecord.mime, "mime is not added as expected");

            Assert.AreEqual(NewRecord.Owner_id, FakeRecord.Owner_id, "Owner_id is not added as expected");

            Assert.AreEqual(NewRecord.size, FakeRecord.size, "size is not added as expected");

            Assert.AreEqual(NewRecord.thumbpath, FakeRecord.thumbpath, "thumbpath is not added as expected");

            Assert.AreEqual(NewRecord.originalname, FakeRecord.originalname, "originalname is not added as expected");

        }

        [TestMethod]
        public void Get_UploadsService_Fail()
        {

            // -1 serves as an id not in the store. Get is expected to return null rather than
            // throw.
            Uploads NewRecord = _target.Get(-1);

            Assert.AreEqual(null, NewRecord, "Missing record not found as expected");

        }

        [TestMethod]
        public void Create_UploadsService_Pass()
        {
            // The expected count after one insert: 5 stored uploads give 6.
            currentTotalRecords++;
                                                    
            bool NewUploads = _target.Create(FakeRecord);

            // This local hides the field of the same name.
            int TotalRecords = _target.List().Count();
            
            Assert.AreEqual(currentTotalRecords, TotalRecords, " Record count was not incremented as expected");

            Assert.AreEqual(true, NewUploads, "Added Record as expected");

            List<Uploads> TempUploads
            = _target.List().Where(x => x.id == FakeRecord.id).ToList();

            // One match for the new id shows it was stored exactly once.
            Assert.IsTrue(TempUploads.Count == 1, "List result did not return the expected value");

        }

        [TestMethod()]
        [ExpectedException(typeof(RulesException), "I failed because of validation problems")]
        public void Create_UploadsService_Fail()
        {

            // This test passes only if Create throws RulesException for a null record.
            bool NewUploads = _target.Create(null);

            Assert.AreEqual(false, NewUploads, "Added Not Record as expected");
        }

        [TestMethod()]
        public void Delete_UploadsService_Pass()
        {
            // Stores the upload first so Delete has one to remove. The count goes from, say, 5 to
            // 6 and back to 5.
            _target.Create(FakeRecord);

            bool NewUploads = _target.Delete(FakeRecord);

            Assert.AreEqual(true, NewUploads, "Deleted Record as expected");

            int TotalRecords = _target.List().Count();

            Assert.AreEqual(currentTotalRecords, TotalRecords, "Record count was not incremented as expected");

            List<Uploads> TempUploads
            = _target.List().Where(x => x.id == FakeRecord.id).ToList();

            Assert.IsTrue(TempUploads.Count == 0, "List result did not return the expected value");
        }

        [TestMethod]
        public void Delete_UploadsService_Fail()
        {

            // A null record is expected to make Delete return false, while Create and Edit are
            // expected to throw.
            bool NewUploads = _target.Delete(null);

            Assert.AreEqual(false, NewUploads, "Added Not Record as expected");
        }

        [TestMethod()]
        public void Edit_UploadsService_Pass()
        { 

            // This changes the name of the first stored upload, and puts it back at the end so the
            // tests that follow see the shared store as it was.
            Uploads ToEdit = _target.List().Take(1).Single();

            // Saved so the stored name can be restored after the checks.
            string OriginalName = ToEdit.name;

            ToEdit.name = "FakeName";

            bool NewUploads = _target.Edit(ToEdit);

            Assert.AreEqual(true, NewUploads, "Updated Record as expected");

            int TotalRecords = _target.List().Count();

            Assert.AreEqual(currentTotalRecords, TotalRecords, "Record count was not incremented as expected");

            List<Uploads> TempUploads
            = _target.List().Where(x => x.id == ToEdit.id).ToList();

            Assert.IsTrue(TempUploads.Count == 1, "List result did not return the expected value");

            // The stored upload must show a name different from the saved one.
            Assert.AreNotEqual(OriginalName, TempUploads[0].name, "name was change correctly");
            // These restoring steps run only if every assert above has passed.
            ToEdit.name = OriginalName;
            _target.Edit(ToEdit);
        }


        [TestMethod()]
        [ExpectedException(typeof(RulesException), "I failed because of validation problems")]
        public void Edit_UploadsService_Fail()
        {

            bool NewUploads = _target.Edit(null);

            Assert.AreEqual(false, NewUploads, "Updated Record as expected");
        }

        /// <summary>
        /// Max throws on an empty sequence, so the store needs at least one upload before this is
        /// called.
        /// </summary>
        private static Uploads BuildFakeUploads()
        {    
            // The next id is one above the largest stored id. For example, ids up to 5 give id 6,
            // whatever gaps the stored ids have.
            int i = _target.List().Max(x => x.id) + 1;

            // Each text field gets its own name and the id, so fields are easy to tell apart.
            // Owner_id and size hold the fixed value 12.
            return new Uploads()
            {
                id = i , 
                name = FieldBuilder("name",i) , 
                thumbnail = FieldBuilder("thumbnail",i) , 
                path = FieldBuilder("path",i) , 
                tags = FieldBuilder("tags",i) , 
                created = DateTime.Now , 
                shareStatus = FieldBuilder("shareStatus",i) , 
                mime = FieldBuilder("mime",i) , 
                Owner_id = 12 , 
                size = 12 , 
                thumbpath = FieldBuilder("thumbpath",i) , 
                originalname = FieldBuilder("originalname",i) , 
            };
        }

        private static string FieldBuilder(string name , int i)
        {           
          // For example, name "path" and i 6 give "Fake-path-6".
          return string.Format("Fake-{0}-{1}",name , i);
        }
    }
}
