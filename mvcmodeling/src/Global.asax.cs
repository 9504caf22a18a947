using System;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;

namespace mvcmodeling
{
    // Note: For instructions on enabling IIS6 or IIS7 classic mode, 
    // visit http://go.microsoft.com/?LinkId=9394801

    public class MvcApplication : System.Web.HttpApplication
    {
        public static void RegisterRoutes(RouteCollection routes)
        {
            // Must stay before the default route, since routes match in order; otherwise .axd
            // handler requests would be sent to a controller.
            routes.IgnoreRoute("{resource}.axd/{*pathInfo}");

            // A bare "/" resolves to Home/Index.
            routes.MapRoute(
                "Default",                                              // Route name
                "{controller}/{action}/{id}",                           // URL with parameters
                new { controller = "Home", action = "Index", id = "" }  // Parameter defaults
            );

        }

        protected void Application_Start()
        {
            RegisterRoutes(RouteTable.Routes);
        }
    }
}
