using System.Collections.Generic;
using System.Collections.Specialized;
using System.Security.Principal;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;

namespace mvcmodeling.Tests.Db
{
    /// <summary>
    /// A request with posted files, form and query values and a user, for the actions that read them.
    /// </summary>
    public class FakeHttp : HttpContextBase
    {
        readonly FakeRequest _request = new FakeRequest();
        public override HttpRequestBase Request { get { return _request; } }
        readonly System.Collections.Hashtable _items = new System.Collections.Hashtable();
        public override IPrincipal User { get; set; }
        public override System.Collections.IDictionary Items { get { return _items; } }
        public NameValueCollection Values { get { return _request.Values; } }
        public List<HttpPostedFileBase> Files { get { return _request.FileList.Posted; } }

        /// <summary>Hands this request to controller, as the host does.</summary>
        public T To<T>(T controller) where T : Controller
        {
            controller.ControllerContext = new ControllerContext(this, new RouteData(), controller);
            return controller;
        }

        class FakeRequest : HttpRequestBase
        {
            public readonly NameValueCollection Values = new NameValueCollection();
            public readonly FakeFiles FileList = new FakeFiles();
            public override HttpFileCollectionBase Files { get { return FileList; } }
            public override NameValueCollection QueryString { get { return Values; } }
            public override NameValueCollection Form { get { return Values; } }
            public override string this[string key] { get { return Values[key]; } }
        }

        class FakeFiles : HttpFileCollectionBase
        {
            public readonly List<HttpPostedFileBase> Posted = new List<HttpPostedFileBase>();
            public override int Count { get { return Posted.Count; } }
            public override HttpPostedFileBase this[int index] { get { return Posted[index]; } }
            public override HttpPostedFileBase this[string name] { get { return Posted.Count > 0 ? Posted[0] : null; } }
        }
    }
}
