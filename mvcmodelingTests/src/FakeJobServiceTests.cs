/*
 * Unit tests run the job service over a fake job repository and a model-state validation wrapper,
 * checking List, Get, Create, Delete and Edit by return values, record counts and the
 * RulesException raised for null creates and edits. The repository is one static instance kept for
 * every test in the class. A new service around it is built before each test, together with a fake
 * job whose id is one above the largest stored id. Because stored jobs carry over between tests,
 * the cleanup deletes the fake and the edit test restores the name it changed.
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
    public class FakeJobServiceTests
    {
        /// <summary>
        /// An instance field, so MSTest's new class instance per test gives each service its own
        /// ModelStateDictionary and no validation errors carry over.
        /// </summary>
        private readonly IValidationDictionary _validationDictionary =
            new ModelStateWrapper(new ModelStateDictionary());
        /// <summary>
        /// One repository shared by all tests in the class; any job a test adds, removes or renames
        /// is seen by later tests.
        /// </summary>
        private static readonly IJobRepository _Repository =
            new FakeJobRepository();

        private static IJobService _target;
        private int TotalRecords;
        private static Job FakeRecord;
        /// <summary>
        /// Count taken in the initializer before the test body runs; Create_JobService_Pass adds
        /// one to it to get the expected total.
        /// </summary>
        private int currentTotalRecords;

        [TestInitialize]
        public void MyTestInitialize()
        {
            // Must come first: BuildFakeJob reads the stored jobs through _target.
            _target = new JobService(_validationDictionary, _Repository);
            FakeRecord = BuildFakeJob();
            currentTotalRecords = _target.List().Count();
            TotalRecords = _target.List().Count();
        }

        [TestCleanup]
        public void MyTestCleanup()
        {
            // Removes the fake that Create_JobService_Pass adds, so later tests start from the
            // same stored jobs and build the same fake id.
            _target.Delete(FakeRecord);
            _target = null;
        }

        [TestMethod]
        public void List_JobService_Pass()
        {
            // Checks that the service lists as many jobs as the repository it wraps.
            Assert.AreEqual(_Repository.List().Count(), TotalRecords, "Record count was not incremented as expected");
        }

        [TestMethod]
        public void Get_JobService_Pass()
        {
            // A local FakeRecord: the first stored job, so cleanup deletes only the built fake.
            Job FakeRecord = _target.List()
                            .Take(1)
                            .Single();
            // Getting the first listed job's id must return a job with the same Name, Description,
            // Location and Pay.
            var jobService = _target.Get(FakeRecord.id);
            Assert.AreEqual(jobService.Name, FakeRecord.Name, "Name is not added as expected");
            Assert.AreEqual(jobService.Description, FakeRecord.Description, "Description is not added as expected");
            Assert.AreEqual(jobService.Location, FakeRecord.Location, "Location is not added as expected");
            Assert.AreEqual(jobService.Pay, FakeRecord.Pay, "Pay is not added as expected");
        }

        [TestMethod]
        public void Get_JobService_Fail()
        {
            // A missing id must yield null here, not an exception.
            Job jobService = _target.Get(-1);
            Assert.AreEqual(null, jobService, "Missing record not found as expected");
        }

        [TestMethod]
        public void Create_JobService_Pass()
        {
            // Expected total after the create, e.g. 3 stored jobs means 4 afterwards.
            currentTotalRecords++;
            bool result = _target.Create(FakeRecord);
            int TotalRecords = _target.List().Count();
            Assert.AreEqual(currentTotalRecords, TotalRecords, " Record count was not incremented as expected");
            Assert.AreEqual(true, result, "Added Record as expected");

            // Exactly one job must carry the fake's id after the create.
            List<Job> jobs = _target.List().Where(x => x.id.Equals(FakeRecord.id))
                                .ToList();
            Assert.IsTrue(jobs.Count == 1, "List result did not return the expected value");

        }

        [TestMethod]
        [ExpectedException(typeof(RulesException), "I failed because of validation problems")]
        public void Create_JobService_Fail()
        {
            // Passes only if Create throws RulesException for null; if it returned instead, the
            // test fails for lack of that exception whatever the result.
            bool result = _target.Create(null);
            Assert.AreEqual(false, result, "Added Not Record as expected");
        }

        [TestMethod]
        public void Delete_JobService_Pass()
        {
            // Create then Delete must return true and leave the count at the initializer's value,
            // with no job holding the fake id.
            _target.Create(FakeRecord);
            bool result = _target.Delete(FakeRecord);
            Assert.AreEqual(true, result, "Deleted Record as expected");
            int TotalRecords = _target.List().Count();
            Assert.AreEqual(currentTotalRecords, TotalRecords, "Record count was not incremented as expected");
            List<Job> jobs = _target.List().Where(x => x.id.Equals(FakeRecord.id))
                                .ToList();
            Assert.IsTrue(jobs.Count == 0, "List result did not return the expected value");
        }

        [TestMethod]
        public void Delete_JobService_Fail()
        {
            // Unlike Create and Edit, Delete is expected to return false on null rather than
            // throw.
            bool result = _target.Delete(null);
            Assert.AreEqual(false, result, "Added Not Record as expected");
        }

        [TestMethod]
        public void Edit_JobService_Pass()
        {
            // Edits the first stored job in place, and puts the name back at the end because the
            // repository is shared.
            Job ToEdit = _target.List()
                            .Take(1)
                            .Single();
            string oldName = ToEdit.Name;
            ToEdit.Name = "FakeName";
            bool result = _target.Edit(ToEdit);
            Assert.AreEqual(true, result, "Updated Record as expected");
            int TotalRecords = _target.List().Count();
            Assert.AreEqual(currentTotalRecords, TotalRecords, "Record count was not incremented as expected");
            List<Job> jobs = _target.List().Where(x => x.id.Equals(ToEdit.id))
                                .ToList();
            Assert.IsTrue(jobs.Count == 1, "List result did not return the expected value");
            Assert.AreNotEqual(oldName, jobs[0].Name, "Name was change correctly");
            ToEdit.Name = oldName;
            _target.Edit(ToEdit);
        }

        [TestMethod]
        [ExpectedException(typeof (RulesException), "I failed because of validation problems")]
        public void Edit_JobService_Fail()
        {
            // As with Create, a null job is expected to surface as a validation RulesException, so
            // the assert only matters if no exception is thrown.
            bool result = _target.Edit(null);
            Assert.AreEqual(false, result, "Updated Record as expected");
        }

        /// <summary>
        /// Needs at least one stored job: Max over an empty sequence of ints throws
        /// InvalidOperationException, which would make the initializer fail.
        /// </summary>
        private static Job BuildFakeJob()
        {
            // The id is one above the largest stored id, e.g. ids up to 3 give id 4 and names like
            // "Fake-Name-4", so it never clashes with a stored job.
            int i = _target.List().Max(x => x.id) + 1;
            // Pay is fixed at 12; only the id and the text fields vary.
            Job FakeRecord = new Job
            {
                id = i,
                Name = FieldBuilder("Name", i),
                Description = FieldBuilder("Description", i),
                Location = FieldBuilder("Location", i),
                Pay = 12
            };
            return FakeRecord;
        }

        private static string FieldBuilder(string name, int i)
        {
            // For example, ("Location", 4) gives "Fake-Location-4".
            return string.Format("Fake-{0}-{1}", name, i);
        }

    }
}
