using System.Collections.Generic;
using System.Linq;
using System.Security.Principal;
using System.Web.Mvc;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using mvcmodeling.Controllers;
using mvcmodeling.Models;

namespace mvcmodeling.Tests.Db
{
    /// <summary>
    /// UploadsController's jobs that need no uploads folder, on the test database.
    /// </summary>
    [TestClass]
    public class UploadsTests
    {
        static Uploads Add(string thumbnail, string tags)
        {
            var upload = new Uploads { thumbnail = thumbnail, originalname = thumbnail, tags = tags, mime = "image/png" };
            new UploadsService(null).Create(upload);
            return upload;
        }

        [TestMethod]
        public void GuardedActions_RefuseWithoutASignedInEditor()
        {
            var http = new FakeHttp { User = new GenericPrincipal(new GenericIdentity(""), new string[0]) };
            var context = new AuthorizationContext(http.To(new UploadsController()).ControllerContext,
                new ReflectedActionDescriptor(typeof(UploadsController).GetMethod("SearchImages"), "SearchImages",
                    new ReflectedControllerDescriptor(typeof(UploadsController))));
            var guard = (AuthorizeAttribute)typeof(UploadsController).GetMethod("SearchImages").GetCustomAttributes(typeof(AuthorizeAttribute), true).Single();

            guard.OnAuthorization(context);
            Assert.IsInstanceOfType(context.Result, typeof(HttpUnauthorizedResult));
        }

        [TestMethod]
        public void SearchImages_FindsImagesByTag()
        {
            Add("beach_Thumb.png", "sea beach");
            Add("beach.pdf", "beach");
            var found = (List<string>)((JsonResult)new UploadsController().SearchImages("beach")).Data;
            CollectionAssert.AreEqual(new[] { "beach_Thumb.png" }, found);
        }

        [TestMethod]
        public void Share_ShowsTheUploadOfTheSlug()
        {
            Add("shared_Thumb.png", "x");
            var view = (ViewResult)new UploadsController().Share("shared_Thumb.png");
            Assert.AreEqual("Success", view.ViewName);
            Assert.AreEqual("shared_Thumb.png", ((Uploads)view.ViewData.Model).thumbnail);
        }

        [TestMethod]
        public void GetByThumb_UnknownName_GivesThePlaceholder()
        {
            var upload = new UploadsService(null).GetByThumb("missing.png");
            Assert.AreEqual(0, upload.id);
            Assert.AreEqual("noimage.gif", upload.thumbnail);
        }
    }
}
