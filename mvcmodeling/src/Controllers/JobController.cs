/*
 * Handles the Job pages through an IJobService: a paged list, details, and create, edit and delete
 * forms. Create and Edit posts hand the bound Job to the service and redirect to Details on
 * success. A RulesException from the service is turned into ModelState errors so the form is shown
 * again. Details, the GET Edit and Delete load the record through GetJob, which throws when the
 * service finds nothing.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Data.Entity;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Linq.Expressions;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using System.Web.Security;
using System.Web.Profile;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using mvcmodeling.Models;
using mvcmodeling.Models.Validation;
using xVal.ServerSide;
using MvcContrib.Pagination;

namespace mvcmodeling.Controllers
{
    [HandleError]
    public class JobController : Controller
    {
        private readonly IJobService _service;

        /// <summary>
        /// Wraps this controller's own ModelState, so validation errors the service records show up
        /// on the posted form.
        /// </summary>
        public JobController()
        {
            _service = new JobService(new ModelStateWrapper(ModelState));
        }
        /// <summary>
        /// Lets a caller supply the service, for example a test double.
        /// </summary>
        public JobController(IJobService service)
        {
            _service = service;

        }

        public ActionResult Index(int? page)
        {
            return RedirectToAction("List", new { page });
        }

        public ActionResult List(int? page)
        {
            ViewData["Title"] = "Index Job";

            // Sorts by id before paging so page contents stay stable. A missing page becomes 1,
            // and page 3 with size 10 holds the 21st to 30th jobs.
            IPagination<Job> pgn = _service.List().OrderBy(x => x.id).AsPagination(page ?? 1, 10);

            return View("List", pgn);
        }


        /// <summary>
        /// Caches the rendered details using the Medium cache profile from configuration.
        /// </summary>
        [OutputCache(CacheProfile="Medium")]
        public ActionResult Details(int id)
        {
            ViewData["Title"] = "Details Job";
            Job job = GetJob(id);
            return View("Details", job);
        }

        //
        // GET: /Job/Create

        [AcceptVerbs(HttpVerbs.Get)]
        public ViewResult Create()
        {
            ViewData["Title"] = "Create Job";
            Job job = new Job();
            return View("Create",job);
        }

        /// <summary>
        /// The id is left out of binding, so a new job never takes an id from the form, and fields
        /// are read under the Job prefix.
        /// </summary>
        [AcceptVerbs(HttpVerbs.Post), ValidateAntiForgeryToken]
        public ActionResult Create([Bind(Exclude = "id", Prefix = "Job")] Job job)
        {
            try
            {
                if (_service.Create(job))
                {
                    return RedirectToAction("Details", new { id = job.id });
                }
            }
            catch (RulesException ex)
            {
                //RulesException will form asp.net mvc model errors
                //given two things.
                //no_1 ) Given intakes propertyName and ErrorMessage from brokenrules 
                //        list and it instantiate model errors on behalf of us
                //no_2 ) propertyName should match ill posted form fields.
                ex.AddModelStateErrors(ModelState, "job");
            }
            // Reached when Create returned false or threw a RulesException. An invalid state
            // redisplays the form, otherwise the action redirects to Index.
            if (!ModelState.IsValid)
                return View("Create", job);
            else
                return RedirectToAction("Index", new { id = job.id });
        }

        //
        // GET: /Job/Edit/5

        [AcceptVerbs(HttpVerbs.Get)]
        public ViewResult Edit(int id)
        {
            ViewData["Title"] = "Edit Job";
            Job job = GetJob(id);

            return View("Edit",job);
        }



        //
        // POST: /Job/Edit/5
        [AcceptVerbs(HttpVerbs.Post), ValidateAntiForgeryToken]
        public ActionResult Edit([Bind(Prefix = "Job")]Job job)
        {
            try
            {
                if (_service.Edit(job))
                {
                    return RedirectToAction("Details", new { id = job.id });
                }
            }
            catch (RulesException ex)
            {
                ex.AddModelStateErrors(ModelState, "job");
            }
            // Same fallback as Create, but a valid state goes to Details instead of Index.
            if(!ModelState.IsValid) 
                return View("Edit", job);
            else
                return RedirectToAction("Details", new { id = job.id });
        }

        [AcceptVerbs(HttpVerbs.Post), ValidateAntiForgeryToken]
        public ActionResult Delete(int id)
        {
            Job job = GetJob(id);
            // GetJob runs first, so an unknown id throws before the service is asked to delete
            // anything.
            _service.Delete(job);

            return RedirectToAction("Index");
        }
        /// <summary>
        /// Returns the job or throws an ApplicationException naming the id, so callers never
        /// receive null.
        /// </summary>
        private Job GetJob(int id)
        {
            Job job = _service.Get(id);
            if (job == null)
            {
                throw new ApplicationException("Could not find the record: Job "+id);
            }
            return job;
        }
       
    }
}
