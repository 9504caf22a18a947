/*
 * Builds an HttpContext over an empty worker request, makes it the current one and wraps its
 * request. Tests can then set form values, query values and posted files that controllers read
 * back through the usual base types. To attaches this context, empty route data and a UrlHelper to
 * a controller. Routes are registered on the shared route table the first time one is made.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Web;
using System.Web.Hosting;
using System.Web.Mvc;
using System.Web.Routing;

namespace mvcmodeling.Tests.Db
{
    /// <summary>
    /// A request of the web root with posted files, form and query values and a user, for the
    /// actions that read them. It is also HttpContext.Current, so that paths map as under the host.
    /// </summary>
    public class FakeHttp : HttpContextWrapper
    {
        readonly FakeRequest _request;
        public override HttpRequestBase Request { get { return _request; } }
        public NameValueCollection Values { get { return _request.Values; } }
        public List<HttpPostedFileBase> Files { get { return _request.FileList.Posted; } }

        public FakeHttp() : this(new HttpContext(new SimpleWorkerRequest("", "", TextWriter.Null))) { }

        FakeHttp(HttpContext context) : base(context)
        {
            // Set before anything else, so code that reads HttpContext.Current during the test
            // sees this context.
            HttpContext.Current = context;
            _request = new FakeRequest(context.Request);
            // RouteTable.Routes is static, so routes are added only while it is empty and several
            // instances in one run register them once.
            if (RouteTable.Routes.Count == 0) MvcApplication.RegisterRoutes(RouteTable.Routes);
        }

        /// <summary>Hands this request to controller, as the host does.</summary>
        public T To<T>(T controller) where T : Controller
        {
            controller.ControllerContext = new ControllerContext(this, new RouteData(), controller);
            // Url needs the request context built just above, so it is set after
            // ControllerContext.
            controller.Url = new UrlHelper(controller.ControllerContext.RequestContext);
            return controller;
        }

        class FakeRequest : HttpRequestWrapper
        {
            public FakeRequest(HttpRequest request) : base(request) { }
            public readonly NameValueCollection Values = new NameValueCollection();
            public readonly FakeFiles FileList = new FakeFiles();
            public override HttpFileCollectionBase Files { get { return FileList; } }
            /// <summary>
            /// Form, QueryString and the indexer all read the one Values collection, so a value set
            /// once is seen by every lookup.
            /// </summary>
            public override NameValueCollection QueryString { get { return Values; } }
            public override NameValueCollection Form { get { return Values; } }
            public override string this[string key] { get { return Values[key]; } }
        }

        class FakeFiles : HttpFileCollectionBase
        {
            public readonly List<HttpPostedFileBase> Posted = new List<HttpPostedFileBase>();
            public override int Count { get { return Posted.Count; } }
            public override HttpPostedFileBase this[int index] { get { return Posted[index]; } }
            /// <summary>
            /// Any name gives the first posted file, whatever the field was called, or null when
            /// none is posted.
            /// </summary>
            public override HttpPostedFileBase this[string name] { get { return Posted.Count > 0 ? Posted[0] : null; } }
        }
    }

    /// <summary>A posted file with the given bytes.</summary>
    public class FakeFile : HttpPostedFileBase
    {
        readonly byte[] _bytes;
        readonly string _name, _type;
        public FakeFile(string name, string type, byte[] bytes) { _name = name; _type = type; _bytes = bytes; }
        public override string FileName { get { return _name; } }
        public override string ContentType { get { return _type; } }
        public override int ContentLength { get { return _bytes.Length; } }
        /// <summary>
        /// Returns a fresh stream on each read, so every reader starts at the first byte.
        /// </summary>
        public override Stream InputStream { get { return new MemoryStream(_bytes); } }
        public override void SaveAs(string filename) { File.WriteAllBytes(filename, _bytes); }
    }
}
