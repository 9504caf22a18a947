/*
 * Handles create, read, update, delete and paged listing of Messages records, passing all data
 * access and validation to an IMessagesService. The default constructor wraps this controller's
 * ModelState, so errors the service records appear on the redisplayed form. Create and Edit posts
 * put RulesException errors into ModelState, turn any other exception into one generic error, then
 * refill the drop-down lists and show the form again. Lookups load the related Job and Person
 * data.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Mvc;
using System.Collections.Generic;
using xVal.ServerSide;
using System.Linq;
using System.Linq.Expressions;
using MvcContrib.Pagination;

using mvcmodeling.Models;
using mvcmodeling.Models.Validation;

namespace mvcmodeling.Controllers
{
  [HandleError]
  public class MessagesController : Controller
  {
    private readonly IMessagesService _service;
    public MessagesController()
    {
      // The service and this controller share one ModelState, so the service's validation errors
      // show in the views.
      _service = new MessagesService(new ModelStateWrapper(ModelState));
    }

    public MessagesController(IMessagesService service)
    {
      _service = service;
    }

    public ActionResult Index(int? page)
    {
      return RedirectToAction("List", new { page });
    }

    public ActionResult List(int? page)
    {
      ViewData["Title"] = "Index Messages";

      // The list is sorted by id before paging, with page defaulting to 1 and ten items per page,
      // so page 3 shows items 21 to 30.
      return View("List", _service.List(new string[] { "Job", "Person" }).OrderBy(x => x.id).AsPagination(page ?? 1, 10));
    }

    /// <summary>
    /// Responses are cached under the "Medium" profile from configuration.
    /// </summary>
    [OutputCache(CacheProfile = "Medium")]
    public ActionResult Details(int id)
    { 
      ViewData["Title"] = "Details Messages";
      return View("Details", GetMessages(id)); 
    }

    [AcceptVerbs(HttpVerbs.Get)]
    public ViewResult Create()
    {
      ViewData["Title"] = "Create Messages";

      Messages messages = new Messages();

      _service.PopulateViewDataDropDownLists(ViewData, messages);

      return View("Create", messages);
    }

    [AcceptVerbs(HttpVerbs.Post)]
    [ValidateAntiForgeryToken]
    public ActionResult Create([Bind(Exclude = "id", Prefix = "Messages")] Messages messages)
    { 
      try
      {
        messages.Created = DateTime.Now;

        if (_service.Create(messages))
          return RedirectToAction("Details", new { id = messages.id });
      }
      catch (RulesException e)
      {
        e.AddModelStateErrors(ModelState, "messages");
      }
      // Anything else is a system error.
      catch
      { 
        ModelState.AddModelError("message.id", "Problem try again.");
      }

      // ViewData is not kept between requests, so the drop-down lists must be refilled before the
      // form is shown again.
      _service.PopulateViewDataDropDownLists(ViewData, messages);
      return View("Create", messages);
    }

    [AcceptVerbs(HttpVerbs.Get)]
    public ViewResult Edit(int id)
    {
      ViewData["Title"] = "Edit Messages";

      Messages messages = GetMessages(id);

      _service.PopulateViewDataDropDownLists(ViewData, messages);

      return View("Edit", messages);
    }

    [AcceptVerbs(HttpVerbs.Post)]
    [ValidateAntiForgeryToken]
    public ActionResult Edit([Bind(Prefix = "Messages")] Messages messages)
    {
      try
      {
        // The form does not post Created, so the stored creation time is kept.
        messages.Created = GetMessages(messages.id).Created;

        if (_service.Edit(messages))
          return RedirectToAction("Details", new { id = messages.id });
      }
      catch (RulesException e)
      {
        e.AddModelStateErrors(ModelState, "messages");
      }
      // Anything else is a system error.
      catch
      {
        ModelState.AddModelError("message.id", "Problem try again.");
      }

      _service.PopulateViewDataDropDownLists(ViewData, messages);
      return View("Edit", messages);
    }

    [AcceptVerbs(HttpVerbs.Post)]
    [ValidateAntiForgeryToken]
    public ActionResult Delete(int id)
    {
      // An unknown id throws here with no catch, so HandleError shows the error view.
      Messages messages = GetMessages(id);
      _service.Delete(messages);

      return RedirectToAction("Index");
    }

    /// <summary>
    /// Returns the record with Job and Person loaded, or throws ApplicationException if it is not
    /// found.
    /// </summary>
    private Messages GetMessages(int id)
    {
      Messages messages = _service.Get(id, new string[] { "Job", "Person" });
      if (messages == null)
      {
        throw new ApplicationException("Could not find the record: Messages " + id);
      }
      return messages;
    }
  }
}
