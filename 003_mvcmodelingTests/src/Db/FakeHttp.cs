using System.Collections.Specialized;
using System.Security.Principal;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;

namespace mvcmodeling.Tests.Db
{
    /// <summary>
    /// A request with form and query values and a user, and no posted file, for the actions that read them.
    /// </summary>
    public class FakeHttp : HttpContextBase
    {
        readonly FakeRequest _request = new FakeRequest();
        public override HttpRequestBase Request { get { return _request; } }
        readonly System.Collections.Hashtable _items = new System.Collections.Hashtable();
        public override IPrincipal User { get; set; }
        public override System.Collections.IDictionary Items { get { return _items; } }
        public NameValueCollection Values { get { return _request.Values; } }

        /// <summary>Hands this request to controller, as the host does.</summary>
        public T To<T>(T controller) where T : Controller
        {
            controller.ControllerContext = new ControllerContext(this, new RouteData(), controller);
            return controller;
        }

        class FakeRequest : HttpRequestBase
        {
            public readonly NameValueCollection Values = new NameValueCollection();
            public override HttpFileCollectionBase Files { get { return new NoFiles(); } }
            public override NameValueCollection QueryString { get { return Values; } }
            public override NameValueCollection Form { get { return Values; } }
            public override string this[string key] { get { return Values[key]; } }
        }

        /// <summary>A request that posts no file.</summary>
        class NoFiles : HttpFileCollectionBase
        {
            public override int Count { get { return 0; } }
        }
    }
}
