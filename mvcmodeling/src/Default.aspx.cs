/*
 * Passes default-page requests to MVC, rewriting the path to the application root first.
 */
using System;
using System.Web;
using System.Web.Mvc;

namespace mvcmodeling
{
	public class _Default : System.Web.UI.Page
	{
		public void Page_Load(object sender, EventArgs e)
		{
			HttpContext.Current.RewritePath(Request.ApplicationPath, false);
			IHttpHandler httpHandler = new MvcHttpHandler();
			httpHandler.ProcessRequest(HttpContext.Current);
		}
	}
}
