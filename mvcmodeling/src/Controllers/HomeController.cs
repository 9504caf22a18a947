using System.Web.Mvc;

namespace mvcmodeling.Controllers
{
    /// <summary>
    /// The default route's Home/Index: links to the lists and to the uploads.
    /// </summary>
    [HandleError]
    public class HomeController : Controller
    {
        public ActionResult Index()
        {
            ViewData["Title"] = "Home";
            return View();
        }
    }
}
