/*
 * Serves the Person pages (list, details, create, edit and delete) through an IPersonService, plus
 * JSON endpoints for autosuggest, tag cloud, search and permalink lookup. Create and Edit first
 * set the photo from the upload, then call the service. Errors from a RulesException are copied
 * into ModelState, and the form is shown again while it is invalid. Most lookups load the full
 * list with List().ToList() and filter in memory, using the expressions in Fields. The default
 * constructor hands the service a wrapper over this controller's own ModelState, so errors the
 * service records appear in the views returned here.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;

using System.Linq.Expressions;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Mvc;

using mvcmodeling.Models;
using mvcmodeling.Models.Validation;
using MvcContrib.Pagination;
using mvcmodeling.CodeTemplates;
using xVal.ServerSide;

#endregion

namespace mvcmodeling.Controllers
{
    [HandleError]
    public class PersonController : Controller
    {
        /// <summary>
        /// Rows per page for List and ListByTag, and the result count the JSON lookups use when
        /// total is null.
        /// </summary>
        private const int PageSize = 10;
        private readonly IPersonService _service;
        #region Name Fields
        /// <summary>
        /// Every expression here reads the person's Name, so changing a field here changes every
        /// lookup that uses it.
        /// </summary>
        private static class Fields
        {
            /// <summary>
            /// Pairs each id with its name for the autosuggest list built in DisplayNames.
            /// </summary>
            public static readonly Expression<Func<Person, NameValuePair>> Display = x => new NameValuePair { Value = x.id, Name = x.Name };

            public static readonly Expression<Func<Person, string>> Tag = x => x.Name;

            public static readonly Expression<Func<Person, string>> Search = x => x.Name;

            /// <summary>
            /// Turns the name into a slug. GetListEqual compares it after loading the list into
            /// memory.
            /// </summary>
            public static readonly Expression<Func<Person, string>> Permalink = x => Helpers.PermaLink(x.Name);

        }
        #endregion
        public PersonController()
        {
            _service = new PersonService(new ModelStateWrapper(this.ModelState));
        }
        /// <summary>
        /// Lets a caller supply the service, for example one with its own validation state.
        /// </summary>
        public PersonController(IPersonService service)
        {
            _service = service;
        }

        /// <summary>
        /// Keeps the page number, so the old Index address lands on the same page of List.
        /// </summary>
        public ActionResult Index(int? page)
        {
            return RedirectToAction("List", new { page });

        }

        public ActionResult List(int? page)
        {
            this.ViewData["Title"] = "Index Person";
            // A null page becomes 1. The whole list is sorted by name and loaded before paging, so
            // page 3 with PageSize 10 shows the 21st to 30th names.
            return View("List", _service.List().OrderBy(Fields.Search).ToList().AsPagination(page ?? 1, PageSize));
        }

        /// <summary>
        /// Served from the "Medium" cache profile. A missing id throws from GetPerson instead of
        /// showing an empty page.
        /// </summary>
        [OutputCache(CacheProfile = "Medium")]
	        public ActionResult Details(int id)
	        {
		        ViewData["Title"] = "Details Person";
		        Person person = GetPerson(id);
		        return View("Details", person);
	        }

[AcceptVerbs(HttpVerbs.Get)]
         public ViewResult Create()
                {
                        this.ViewData["Title"] = "Create Person";
                        var person = new Person();
                        // Drop-down data has to be in ViewData before the Create view renders.
                        _service.PopulateViewDataDropDownLists(this.ViewData, person);

                        return View("Create",person);
                }

        /// <summary>
        /// Excluding id keeps the posted form from setting the key. The prefix means the form
        /// fields are named Person.X.
        /// </summary>
        [AcceptVerbs(HttpVerbs.Post), ValidateAntiForgeryToken]
        public ActionResult Create([Bind(Exclude = "id", Prefix="Person")]Person person)
        {
            // If reading the upload throws, Photo keeps its bound value and creation carries on.
            try
            {
                person.Photo = this.GetFileUploadName("Person.Photo");
            }
            catch { }
            try
            {

                // The redirect uses person.id as it stands after Create returns.
                if (_service.Create(person))
                    return RedirectToAction("Details", new {id=person.id});

            }
            catch (RulesException ex)
            {
                // Rule errors go into ModelState under the "person" prefix, so the view can show
                // them next to the matching fields.
                ex.AddModelStateErrors(this.ModelState, "person");
            }




            // Invalid state shows the form again. A false return with valid state redirects to
            // Index with the id as a route value.
            return !ModelState.IsValid
                ? View("Create",person)
                : (ActionResult)RedirectToAction("Index", new {person.id});
        }

[AcceptVerbs(HttpVerbs.Get)]
         public ViewResult Edit(int id)
                {
                        this.ViewData["Title"] = "Edit Person";
                        var person = GetPerson(id);
                        _service.PopulateViewDataDropDownLists(this.ViewData, person);
                        return View("Edit",person);
                 }

        /// <summary>
        /// Unlike Create, id is bound from the form here, so the posted id chooses the record to
        /// edit.
        /// </summary>
        [ValidateAntiForgeryToken, AcceptVerbs(HttpVerbs.Post)]
        public ActionResult Edit([Bind(Prefix="Person")]Person person)
        {

            // Same upload handling as Create: a failure is ignored and the bound Photo value
            // remains.
            try
            {
                person.Photo = this.GetFileUploadName("Person.Photo");
            }
            catch { }

            

            try
            {

                if (_service.Edit(person))
                    return RedirectToAction("Details", new { id = person.id });
                
            }
            catch (RulesException ex)
            {
                ex.AddModelStateErrors(this.ModelState, "person");
            }

            // Even when Edit returns false, a valid ModelState still leads to Details.
            return !ModelState.IsValid
                ? View("Edit",person)
                : (ActionResult)RedirectToAction("Details", new {id=person.id});

        }
/// <summary>
/// Accepts only an anti-forgery-checked POST. GetPerson throws before any delete if the id is
/// unknown, and the result of the service's Delete is not read.
/// </summary>
[AcceptVerbs(HttpVerbs.Post), ValidateAntiForgeryToken]
		public ActionResult Delete(int id)
		{
			var person = GetPerson(id);
			_service.Delete(person);
			return RedirectToAction("Index");
		}
        #region AutoSuggest Related Methods

        public ActionResult DisplayNames()
        {
            // Duplicate pairs are removed before sorting by name. GET is allowed so client scripts
            // can fetch the JSON directly.
            var returnValue = (from x in _service.List().Select(Fields.Display).Distinct() orderby x.Name select x);
            return Json(returnValue, JsonRequestBehavior.AllowGet);
        }

        public ActionResult GetTagSuggest(string id, int? total)
        {
            // Prefix match that ignores case, run in memory over all names, with duplicates
            // removed, sorted, then cut to total. For id "jo", "John" and "joan" both match.
            var returnValue = (from x in _service.List().Select(Fields.Tag).ToList().Where(x => x.ToLower().StartsWith(id.ToLower())).Distinct() orderby x select x).Take(total ?? PageSize);
            return Json(returnValue, JsonRequestBehavior.AllowGet);
        }

        public ActionResult GetTagCloud(int? total)
        {
            // Groups by name, then sorts the groups by size, largest first. Three "Ann" rows and
            // one "Bob" give Ann 3 ahead of Bob 1.
            var returnValue = (from x in _service.List().GroupBy(Fields.Tag)
                               select new { Tag = x.Key, Count = x.Count() }).OrderByDescending(x => x.Count).Take(total ?? PageSize);
            return Json(returnValue, JsonRequestBehavior.AllowGet);
        }

        public ActionResult SearchSuggest(string id, int? total)
        {
            // Matches any word that begins with the term, ignoring case. For "an", "Ann Lee"
            // yields "Ann", but "Susan" yields nothing, because there is no word boundary before
            // its "an".
            var searchTerm = new Regex("\\b" + Regex.Escape(id) + "\\S*", RegexOptions.IgnoreCase);
            var returnValue = from e in
                                  (from rec
                                   in _service.List().Select(Fields.Search).ToList()
                                   select new { rec, matches = searchTerm.Matches(rec) })
                              where
                                  searchTerm.Matches(e.rec).Count > 0
                              select new
                                  { record = from match in e.matches.Cast<Match>() select match.Value };

            // Returns the matched words, not whole names, with duplicates removed, sorted and cut
            // to total.
            var returnValueRecords = (from x in returnValue.SelectMany(x => x.record).ToList().Distinct() orderby x select x).Take(total ?? PageSize);

            return Json(returnValueRecords, JsonRequestBehavior.AllowGet);
        }

        public ActionResult Search(string id, int? total)
        {
            // Word boundaries on both sides mean only whole words match, so "an" no longer matches
            // "Ann".
            var searchTerm = new Regex(@"\b" + Regex.Escape(id) + @"\b", RegexOptions.IgnoreCase);
            var returnValue = from e in
                                  (from rec
                                    in (from x in _service.List().ToList() select x).ToList().Select(rec => new { rec, field = Fields.Search.Compile().Invoke(rec) })
                                   select new { rec, matches = searchTerm.Matches(rec.field) })
                              where
                                  searchTerm.Matches(e.rec.field).Count > 0
                              select new
                                         { e.rec.rec.id };
            // Returns only ids, unique and in ascending order, with at most total of them.
            var returnValueRecords = (from x in returnValue.ToList().Distinct() orderby x.id select x).Take(total ?? PageSize);
            return Json(returnValueRecords, JsonRequestBehavior.AllowGet);
        }

        public ActionResult Permalink(string link, string output)
        {
            // Compares the raw name to link, ignoring case. It does not slug either side, unlike
            // the ByPermalink action.
            var returnValue = from e in
                                  (from x in _service.List().ToList() select x).ToList().Select(rec => new { rec, field = Fields.Search.Compile().Invoke(rec) })
                              where
                                  e.field.ToLower() == link.ToLower()
                                  select e.rec;

            // Only the exact value "Json" gives JSON. Anything else, including null, renders
            // Details with the matching sequence.
            output = output ?? "html";
            if (output == "Json")
            {
                return Json(returnValue, JsonRequestBehavior.AllowGet);
            }
            else
            {
                return View("Details", returnValue);
            }

        }
        public ActionResult ListByTag(string tag, int? page)
        {
            this.ViewData["Title"] = "Index Person by tag: " + tag;
            // Case-sensitive substring match on the name through GetListContains, rendered with
            // the Index view.
            return View("Index", GetListContains(tag, Fields.Tag).AsPagination(page ?? 1, PageSize));
        }
        /// <summary>
        /// Turns the input into a slug before comparing it with each person's slug. If nothing
        /// matches, the view gets null. Reached as ByPermalink, since MVC cannot choose between two
        /// actions named Permalink.
        /// </summary>
        [ActionName("ByPermalink")]
        public ActionResult Permalink(string permalink)
        {
            this.ViewData["Title"] = "Index Person by Permalink: " + permalink;
            return View("Index", GetListEqual(Helpers.PermaLink(permalink), Fields.Permalink).FirstOrDefault());
        }
        #endregion
        #region Utility
        /// <summary>
        /// For example, "an" matches "Dana" but not "Ann".
        /// </summary>
        private IOrderedQueryable<Person> GetListContains(string word, Expression<Func<Person, string>> predicate)
        {
            // Contains is a case-sensitive substring test, and results are ordered by the same
            // field. The compiled predicate runs in memory, since the store cannot run it.
            return _service.List().ToList().AsQueryable().Where(x => predicate.Compile().Invoke(x).Contains(word)).OrderBy(x => predicate.Compile().Invoke(x));
        }
        /// <summary>
        /// Exact, case-sensitive equality with word. With the Permalink field, both sides are
        /// slugs.
        /// </summary>
        private IOrderedQueryable<Person> GetListEqual(string word, Expression<Func<Person, string>> predicate)
        {
            return _service.List().ToList().AsQueryable().Where(x => predicate.Compile().Invoke(x).Equals(word)).OrderBy(x => predicate.Compile().Invoke(x));
        }

        /// <summary>
        /// If any file is posted, the first one is stored through UploadsService and its result is
        /// returned, whatever FormItemName is. UploadsService reports errors into this ModelState.
        /// Otherwise the value of the "&lt;name&gt;_guid" form field is returned with its first and
        /// last characters removed, so "{abc}" becomes "abc". If neither is present, an empty
        /// string is returned.
        /// </summary>
        private string GetFileUploadName(string FormItemName)
        {
            string FormField_guid = FormItemName + "_guid";
            string returnValue = "";
            if (this.Request.Files.Count > 0)
            {
                var service = new UploadsService(new ModelStateWrapper(this.ModelState));
                returnValue = service.CreateUpload(this.Request.Files[0]);
            }
            else if (!string.IsNullOrEmpty(this.Request[FormField_guid]))
            {
                returnValue = this.Request[FormField_guid].Substring(1, this.Request[FormField_guid].Length - 2);
            }
            return returnValue;
        }
        /// <summary>
        /// Turns a null result from the service into an ApplicationException that names the id, so
        /// callers never receive a null Person.
        /// </summary>
        private Person GetPerson(int id)
        {
            var person = _service.Get(id);
            if (person == null)
            {
                throw new ApplicationException("Could not find the record: Person " + id);
            }

            return person;
        }
        #endregion

    }
}
