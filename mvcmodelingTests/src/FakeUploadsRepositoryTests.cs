/*
 * Exercises an uploads repository through MSTest. Before every test, a new FakeUploadsRepository
 * is placed in the static _target, a candidate Uploads record is built from the current list
 * count, and that count is captured as the baseline. After every test, the record is deleted and
 * _target is cleared. The Pass tests check that Create, Get, Delete and Edit keep the list count
 * and field values consistent. The Fail tests expect a NullReferenceException for null or missing
 * input.
 */
using Microsoft.VisualStudio.TestTools.UnitTesting;
using mvcmodeling.Models;
using System;
using System.Linq;

namespace mvcmodeling.Tests
{
    
    [TestClass]
    public class FakeUploadsRepositoryTests
    {
        public FakeUploadsRepositoryTests() { }

        [TestInitialize()]
        public void MyTestInitialize() {
            // _target must be assigned before BuildFakeUploads runs, because that static helper
            // reads the list count through _target.
            _target = new FakeUploadsRepository();

            FakeRecord = BuildFakeUploads();

            // Both counters come from the same repository state. Create_UploadsRepository_Pass
            // raises currentTotalRecords to predict the count after one insert, while the other
            // tests expect it to stay unchanged.
            currentTotalRecords = _target.List().Count();
            TotalRecords = _target.List().Count();
        }

        [TestCleanup()]
        public void MyTestCleanup() {
            // This runs after every test, including tests that never created FakeRecord. Delete
            // here may therefore get a record that is not in the list, or one that
            // Delete_UploadsRepository_Pass already removed.
            _target.Delete(FakeRecord);
            _target = null;
        }

        [TestMethod]
        public void List_UploadsRepository_Pass()
        {
            // Passes whenever List reports the same count on the two calls made in
            // MyTestInitialize.
            Assert.AreEqual(currentTotalRecords, TotalRecords, "Record count was not incremented as expected");
        }

        [TestMethod]
        public void Get_UploadsRepository_Pass()
        {
            // FakeRecord is replaced by the first listed record, so in this test the cleanup's
            // Delete receives that existing record instead of the built one. Single throws if List
            // is empty.
            FakeRecord = _target.List().Take(1).Single();

            Uploads Fetched = _target.Get(FakeRecord.id);

            Assert.AreEqual(Fetched.name, FakeRecord.name, "name is not added as expected");
            Assert.AreEqual(Fetched.thumbnail, FakeRecord.thumbnail, "thumbnail is not added as expected");
            Assert.AreEqual(Fetched.path, FakeRecord.path, "path is not added as expected");
            Assert.AreEqual(Fetched.tags, FakeRecord.tags, "tags is not added as expected");
            Assert.AreEqual(Fetched.created, FakeRecord.created, "created is not added as expected");
            Assert.AreEqual(Fetched.shareStatus, FakeRecord.shareStatus, "shareStatus is not added as expected");
            Assert.AreEqual(Fetched.mime, FakeRecord.mime, "mime is not added as expected");
            Assert.AreEqual(Fetched.Owner_id, FakeRecord.Owner_id, "Owner_id is not added as expected");
            Assert.AreEqual(Fetched.size, FakeRecord.size, "size is not added as expected");
            Assert.AreEqual(Fetched.thumbpath, FakeRecord.thumbpath, "thumbpath is not added as expected");
            Assert.AreEqual(Fetched.originalname, FakeRecord.originalname, "originalname is not added as expected");
        }

        [TestMethod]
        [ExpectedException(typeof(NullReferenceException), "Wrong excpeption")]
        public void Get_UploadsRepository_Fail() {
            // The expected exception may come from Get itself or from reading id on a null result.
            // Either way, the assert below never decides the outcome when Get returns null.
            Uploads Fetched = _target.Get(-1);
            Assert.AreEqual(-1, Fetched.id, "Record found as expected");
        }

        [TestMethod]
        public void Create_UploadsRepository_Pass()
        {
            // The expected count is raised by one before Create; for example, 3 existing records
            // give an expected count of 4.
            currentTotalRecords++;

            Uploads Added = _target.Create(FakeRecord);

            // This local shadows the TotalRecords field, so the field keeps the value set in
            // MyTestInitialize.
            int TotalRecords = _target.List().Count();

            Assert.AreEqual(currentTotalRecords, TotalRecords, "Record count was not incremented as expected");
            Assert.AreEqual(Added.name, FakeRecord.name, "name is not added as expected");
            Assert.AreEqual(Added.thumbnail, FakeRecord.thumbnail, "thumbnail is not added as expected");
            Assert.AreEqual(Added.path, FakeRecord.path, "path is not added as expected");
            Assert.AreEqual(Added.tags, FakeRecord.tags, "tags is not added as expected");
            Assert.AreEqual(Added.created, FakeRecord.created, "created is not added as expected");
            Assert.AreEqual(Added.shareStatus, FakeRecord.shareStatus, "shareStatus is not added as expected");
            Assert.AreEqual(Added.mime, FakeRecord.mime, "mime is not added as expected");
            Assert.AreEqual(Added.Owner_id, FakeRecord.Owner_id, "Owner_id is not added as expected");
            Assert.AreEqual(Added.size, FakeRecord.size, "size is not added as expected");
            Assert.AreEqual(Added.thumbpath, FakeRecord.thumbpath, "thumbpath is not added as expected");
            Assert.AreEqual(Added.originalname, FakeRecord.originalname, "originalname is not added as expected");


            // The built id is the list count plus one, so exactly one match means Create kept that
            // id and stored the record once.
            var FindRecord = _target.List().Where(x => x.id == FakeRecord.id).ToList();

            Assert.IsTrue(FindRecord.Count == 1, "List result did not return the expected value");
        }

        [TestMethod]
        [ExpectedException(typeof(NullReferenceException), "I failed because I am looking for the wrong excpeption type")]
        public void Create_UploadsRepository_Fail() {
            _target.Create(null);
        }

        [TestMethod]
            public void Delete_UploadsRepository_Pass() {

                // Create followed by Delete on the same object should leave the list at the
                // baseline count taken in MyTestInitialize.
                _target.Create(FakeRecord);
                _target.Delete(FakeRecord);

                int TotalRecords = _target.List().Count();
                Assert.AreEqual(currentTotalRecords, TotalRecords, "Record count was not incremented as expected");

                var FindRecord = _target.List().Where(x => x.id == FakeRecord.id).ToList();

                Assert.IsTrue(FindRecord.Count == 0, "List result did not return the expected value");

            }


        [TestMethod]
        [ExpectedException(typeof(NullReferenceException), "I failed because I am looking for the wrong excpeption type")]
        public void Delete_UploadsRepository_Fail() {
            _target.Delete(null);
        }

        [TestMethod]
        public void Edit_UploadsRepository_Pass() {
            // Single throws if List is empty. The AreNotEqual check below holds only if the first
            // record's name was not already FakeName.
            Uploads ToEdit = _target.List().Take(1).Single();

            string OldName = ToEdit.name;
            ToEdit.name = "FakeName";
            _target.Edit(ToEdit);

            int TotalRecords = _target.List().Count();
            Assert.AreEqual(currentTotalRecords, TotalRecords, "Record count was not incremented as expected");

            var FindRecord = _target.List().Where(x => x.id == ToEdit.id).ToList();

            Assert.IsTrue(FindRecord.Count == 1, "List result did not return the expected value");
            Assert.AreNotEqual(OldName, FindRecord[0].name, "Name was change correctly");
        }


        [TestMethod]
        [ExpectedException(typeof(NullReferenceException), "I failed because I am looking for the wrong excpeption type")]
        public void Edit_UploadsRepository_Fail() {
            _target.Edit(null);
        }

        private static Uploads BuildFakeUploads() {
            // The id and every string field use the next count. With 3 listed records, the id is 4
            // and FieldBuilder gives values such as Fake-name-4, while Owner_id and size are fixed
            // at 12.
            int TableCount = _target.List().Count() + 1;
            Uploads FakeUploads = new Uploads {
                id = TableCount,
                name = FieldBuilder("name", TableCount),
                thumbnail = FieldBuilder("thumbnail", TableCount),
                path = FieldBuilder("path", TableCount),
                tags = FieldBuilder("tags", TableCount),
                created = DateTime.Now,
                shareStatus = FieldBuilder("shareStatus", TableCount),
                mime = FieldBuilder("mime", TableCount),
                Owner_id = 12,
                size = 12,
                thumbpath = FieldBuilder("thumbpath", TableCount),
                originalname = FieldBuilder("originalname", TableCount),
            };

            return FakeUploads;
        }

        private static string FieldBuilder(string name, int i) {
            // Produces Fake-{name}-{i}; for example, ("path", 4) gives Fake-path-4.
            return String.Format("Fake-{0}-{1}", name, i);
        }

        /// <summary>
        /// The static fields are shared by all tests in the class, and MyTestInitialize reassigns
        /// _target and FakeRecord before each test.
        /// </summary>
        private static IUploadsRepository _target;
        private int TotalRecords;
        private static Uploads FakeRecord;
        private int currentTotalRecords;
    }
}
