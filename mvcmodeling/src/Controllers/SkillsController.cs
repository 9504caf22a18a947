/*
 * Serves list, detail, create, edit and delete pages for Skills records, plus a JSON list of id
 * and name pairs, and hands every read and write to an ISkillsService. The parameterless
 * constructor builds a SkillsService over a wrapper of this controller's ModelState, and the POST
 * actions check that ModelState after the service call to choose between showing the form again
 * and redirecting. Create and Edit fill drop-down data in ViewData on both the GET path and the
 * failed-POST path, so the form can render again.
 */
using System;
using System.Web.Mvc;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using mvcmodeling.Models;
using mvcmodeling.Models.Validation;
using xVal.ServerSide;
using MvcContrib.Pagination;

namespace mvcmodeling.Controllers
{
    [HandleError]
    public class SkillsController : Controller
    {
        readonly ISkillsService _service;

        public SkillsController()
        {
           _service = new SkillsService(new ModelStateWrapper(ModelState));
           
        }
        public SkillsController(ISkillsService service)  
        {
            _service = service;            
        }
        
        private Expression<Func<Skills, NameValuePair>> DisplayNames = x => new NameValuePair()
        {
            Value = x.id,
            Name = x.Skill
        };

        public ActionResult Index(int? page)
        {
            // Index only passes the optional page number on, so the bare controller URL shows the
            // same paged list.
            return RedirectToAction("List", new { page });
        }
        public ActionResult List(int? page)
        {
            ViewData["Title"] = "Index Skills";
            var skills = _service.List("Person").OrderBy(x => x.id);
            // A missing page means page 1, and each page holds 10 records of the id-ordered list,
            // so page 3 shows the 21st to 30th.
            return View("List", skills.AsPagination(page ?? 1, 10) );
        }
        [OutputCache(CacheProfile = "Medium")]
        public ActionResult Details(int id)
        {
            ViewData["Title"] = "Details Skills";
            Skills skills = GetSkills(id);
            return View("Details", skills);
        }
        
        [AcceptVerbs(HttpVerbs.Get)]
        public ViewResult Create()
        {
            ViewData["Title"] = "Create Skills";

            Skills skills = new Skills { };
                        
            _service.PopulateViewDataDropDownLists(ViewData,skills);

            return View("Create", skills);
        } 
      
        [AcceptVerbs(HttpVerbs.Post), ValidateAntiForgeryToken]
        public ActionResult Create([Bind(Exclude = "id", Prefix = "Skills")] Skills skills)
        {
            try
            {
                if (_service.Create(skills))
                    return RedirectToAction("List");
            }
            catch (RulesException e)
            {
                // Rule failures thrown as RulesException become ModelState errors under the
                // "skills" prefix, so the form shows them when it is displayed again.
                e.AddModelStateErrors(ModelState, "skills");
            }

            _service.PopulateViewDataDropDownLists(ViewData, skills);
            // When Create returns false without leaving an error in ModelState, this check still
            // redirects to List.
            return !ModelState.IsValid ? View("Create", skills) : RedirectToAction("List");
        }
        
        [AcceptVerbs(HttpVerbs.Get)]
        public ViewResult Edit(int id)
        {
            ViewData["Title"] = "Edit Skills";

            Skills skills = _service.Get(id,"Person");
           
                        
            _service.PopulateViewDataDropDownLists(ViewData, skills);

            return View("Edit", skills);
        } 
      
        [AcceptVerbs(HttpVerbs.Post), ValidateAntiForgeryToken]
        public ActionResult Edit([Bind(Prefix = "Skills")] Skills skills)
        {
            try
            {
                if (_service.Edit(skills))
                    return RedirectToAction("List");
            }
            catch (RulesException e)
            {
                e.AddModelStateErrors(ModelState, "skills");
            }

            _service.PopulateViewDataDropDownLists(ViewData, skills);
            return !ModelState.IsValid ? View("Edit", skills) : RedirectToAction("List");
        }

        [AcceptVerbs(HttpVerbs.Post), ValidateAntiForgeryToken]
        public ActionResult Delete(int id)
        {            Skills skills = GetSkills(id);
            _service.Delete(skills);
            
            // Index in turn redirects to List.
            return RedirectToAction("Index");
        }

        public ActionResult BuildSelector()
        {
            // DisplayNames is an expression tree, so this is the queryable Select, and the
            // projection to id and name is built on the service's query before the names are
            // ordered.
            var d = _service.List().Select(DisplayNames).
                Distinct().
                OrderBy(x => x.Name);
            return Json(d, JsonRequestBehavior.AllowGet);
        }                
        #region Private

        private Skills GetSkills(int id)
        {
            var skills = _service.Get(id);
              
            if (skills == null)
            {
                // A missing id ends here, and the HandleError attribute on the class governs how
                // the exception is shown.
                throw new ApplicationException("Could not find the record: Skills " + id);
            }

            return skills;
        }

        #endregion
    }
}
