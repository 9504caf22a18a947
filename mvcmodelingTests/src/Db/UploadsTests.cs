/*
 * Runs UploadsController's actions against the test database and the uploads folder of the test
 * application. Posting builds a FakeHttp request that carries a small generated PNG, and To
 * attaches a request to a controller. Stored, Find and Add make or look up Uploads rows through
 * UploadsService. The two AddFile tests listen on the loopback port named in
 * Resources.settings.SMTPPort, so that port must be free and must be the one the controller mails
 * to. The guard test calls the AuthorizeAttribute itself, because calling an action directly runs
 * no filters.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Principal;
using System.Text;
using System.Threading.Tasks;
using System.Web.Mvc;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using mvcmodeling.Controllers;
using mvcmodeling.Models;

namespace mvcmodeling.Tests.Db
{
    /// <summary>
    /// UploadsController's jobs on the test database and the test application's uploads folder.
    /// </summary>
    [TestClass]
    public class UploadsTests
    {
        /// <summary>A request that posts a 40 x 20 PNG named name.</summary>
        static FakeHttp Posting(string name)
        {
            var http = new FakeHttp();
            using (var image = new Bitmap(40, 20))
            using (var png = new MemoryStream())
            {
                // The image is written as PNG into memory, and ToArray copies the bytes before the
                // stream is disposed.
                image.Save(png, ImageFormat.Png);
                http.Files.Add(new FakeFile(name, "image/png", png.ToArray()));
            }
            return http;
        }

        /// <summary>The upload that AsyncUpload stored for a posted PNG.</summary>
        static Uploads Stored()
        {
            // AsyncUpload answers the thumbnail name as plain content, and GetByThumb finds the
            // row by that name.
            var thumbnail = ((ContentResult)Posting("stored.png").To(new UploadsController()).AsyncUpload()).Content;
            return new UploadsService(null).GetByThumb(thumbnail);
        }

        static Uploads Find(string originalname)
        {
            // Single needs exactly one row with this original name, so each test posts a file name
            // of its own.
            return new UploadsService(null).List().AsEnumerable().Single(x => x.originalname == originalname);
        }

        static Size SizeOf(string path)
        {
            // The Bitmap is disposed right after its size is read, because GDI+ keeps the file
            // locked while the Bitmap is open.
            using (var image = new Bitmap(path)) return image.Size;
        }

        [TestMethod]
        public void Dashboard_StoresThePhotoAndItsThumbnail()
        {
            // Dashboard is called with two nulls and the file in the request.
            var view = (ViewResult)Posting("dashboard.png").To(new UploadsController()).Dashboard(null, null);
            Assert.AreEqual("Completed", view.ViewName);
            var upload = Find("dashboard.png");
            // The original keeps its 40 by 20 size, while the thumbnail is 200 by 200 even though
            // the image is not square.
            Assert.AreEqual(new Size(40, 20), SizeOf(upload.path));
            Assert.AreEqual(new Size(200, 200), SizeOf(upload.thumbpath));
        }

        [TestMethod]
        public void Index_ForwardsToDashboard()
        {
            Assert.AreEqual("Dashboard", ((RedirectToRouteResult)new UploadsController().Index()).RouteValues["action"]);
        }

        [TestMethod]
        public void AsyncUpload_AnswersTheThumbnailOfTheStoredFile()
        {
            var upload = Stored();
            // path is a physical file path, while thumbnail is a name that GetPhysicalFilePath
            // turns into one.
            Assert.IsTrue(File.Exists(upload.path));
            Assert.IsTrue(File.Exists(new UploadsService(null).GetPhysicalFilePath(upload.thumbnail)));
        }

        [TestMethod]
        public void AJAXUpload_AnswersTheStoredFile()
        {
            var name = (string)((JsonResult)Posting("ajax.png").To(new UploadsController()).AJAXUpload()).Data;
            Assert.AreEqual(name, Find("ajax.png").thumbnail);
            // The name answered by AJAXUpload is stored as the thumbnail, yet the file under that
            // name keeps the original 40 by 20 size.
            Assert.AreEqual(new Size(40, 20), SizeOf(new UploadsService(null).GetPhysicalFilePath(name)));
            // A .exe file gets an empty string and, as the next line checks, no row.
            Assert.AreEqual("", ((JsonResult)Posting("tool.exe").To(new UploadsController()).AJAXUpload()).Data);
            Assert.IsFalse(new UploadsService(null).List().Any(x => x.originalname == "tool.exe"));
        }

        [TestMethod]
        public void GetImage_SendsTheThumbnailOrThePlaceholder()
        {
            var upload = Stored();
            var image = (FilePathResult)new FakeHttp().To(new UploadsController()).GetImage(upload.thumbnail);
            Assert.AreEqual(upload.thumbpath, image.FileName);
            // An unknown name gives the GIF placeholder, which TestDatabase copies into App_Data.
            var placeholder = (FilePathResult)new FakeHttp().To(new UploadsController()).GetImage("missing.png");
            Assert.AreEqual("image/gif", placeholder.ContentType);
            Assert.IsTrue(File.Exists(placeholder.FileName));
        }

        [TestMethod]
        public void GetFullImage_SendsTheOriginal()
        {
            var upload = Stored();
            Assert.AreEqual(upload.path, ((FilePathResult)new UploadsController().GetFullImage(upload.thumbnail)).FileName);
        }

        [TestMethod]
        public void Rotate_TurnsTheImageAndItsThumbnail()
        {
            var http = new FakeHttp();
            // The url value is given here as a full GetImage path, and in the Crop and Delete
            // tests as a bare thumbnail name.
            http.Values["url"] = "/Uploads/GetImage/" + Stored().thumbnail;
            var rotated = new UploadsService(null).GetByThumb((string)((JsonResult)http.To(new UploadsController()).Rotate()).Data);
            StringAssert.EndsWith(rotated.thumbnail, "R_Thumb.png");
            // Rotating turns the 40 by 20 original into 20 by 40.
            Assert.AreEqual(new Size(20, 40), SizeOf(rotated.path));
        }

        [TestMethod]
        public void Crop_CutsTheImageAndItsThumbnail()
        {
            var http = new FakeHttp();
            http.Values["url"] = Stored().thumbnail;
            // Crop answers the new thumbnail name as plain content.
            var cropped = new UploadsService(null).GetByThumb(((ContentResult)http.To(new UploadsController()).Crop(100, 50, 100, 100, null)).Content);
            // After the crop the thumbnail is 100 by 100 and the original is 20 by 20.
            Assert.AreEqual(new Size(100, 100), SizeOf(cropped.thumbpath));
            Assert.AreEqual(new Size(20, 20), SizeOf(cropped.path));
        }

        [TestMethod]
        public void Delete_RemovesTheFilesAndTheRecord()
        {
            var upload = Stored();
            var http = new FakeHttp();
            http.Values["url"] = upload.thumbnail;
            Assert.AreEqual(true, ((JsonResult)http.To(new UploadsController()).Delete()).Data);
            Assert.IsFalse(File.Exists(upload.path) || File.Exists(upload.thumbpath));
            // GetByThumb of a deleted name gives an object with id 0 rather than null.
            Assert.AreEqual(0, new UploadsService(null).GetByThumb(upload.thumbnail).id);
            // A second delete of the same name answers false.
            Assert.AreEqual(false, ((JsonResult)http.To(new UploadsController()).Delete()).Data);
        }

        [TestMethod]
        public void AddFile_SavesTheDetailsAndMailsTheShareNotice()
        {
            // The listener is started before the action runs, so the mail connection finds it.
            var mail = ReceiveMail();
            var http = Posting("shared.png");
            // The user is a signed-in editor in the Editor role.
            http.User = new GenericPrincipal(new GenericIdentity("editor"), new[] { "Editor" });
            // shareStatus lists addresses split by semicolons, with a trailing one; each address
            // must become its own RCPT TO.
            var view = (ViewResult)http.To(new UploadsController()).AddFile(new Uploads { path = "docs", tags = "sea", shareStatus = "friend@example.com; mate@example.com;" });
            Assert.AreEqual("Success", view.ViewName);
            var upload = Find("shared.png");
            Assert.AreEqual("sea", upload.tags);
            // This waits up to ten seconds for the SMTP session to end.
            Assert.IsTrue(mail.Wait(10000));
            StringAssert.Contains(mail.Result, "RCPT TO:<friend@example.com>");
            StringAssert.Contains(mail.Result, "RCPT TO:<mate@example.com>");
            // The mailed text carries a Share link whose slug is the stored thumbnail name.
            StringAssert.Contains(mail.Result, "/Uploads/Share?urlSlug=" + upload.thumbnail);
        }

        [TestMethod]
        public void AddFile_WithNoShareAddressesShowsSuccessAndSendsNoMail()
        {
            // This listener never accepts a client; Pending tells whether any connection was
            // attempted.
            var smtp = new TcpListener(IPAddress.Loopback, int.Parse(Resources.settings.SMTPPort));
            smtp.Start();
            try
            {
                var http = Posting("unshared.png");
                var view = (ViewResult)http.To(new UploadsController()).AddFile(new Uploads { path = "docs", tags = "waves", shareStatus = null });
                Assert.AreEqual("Success", view.ViewName);
                Assert.AreEqual("waves", ((Uploads)view.ViewData.Model).tags);
                var full = (FilePathResult)new UploadsController().GetFullImage(((Uploads)view.ViewData.Model).thumbnail);
                // The path posted in the form, "docs", ends up as the stored path, so GetFullImage
                // answers GetPhysicalFilePath("docs").
                Assert.AreEqual(new UploadsService(null).GetPhysicalFilePath("docs"), full.FileName);
                Assert.IsFalse(smtp.Pending());
            }
            finally { smtp.Stop(); }
        }

        [TestMethod]
        public void DownloadFile_SendsTheFileUnderItsOriginalName()
        {
            var http = Posting("download.png");
            var name = (string)((JsonResult)http.To(new UploadsController()).AJAXUpload()).Data;
            var file = (FilePathResult)new UploadsController().DownloadFile(name);
            // DownloadFile sends the stored file under the name it was uploaded with.
            Assert.AreEqual("download.png", file.FileDownloadName);
            Assert.AreEqual(new UploadsService(null).GetPhysicalFilePath(name), file.FileName);
        }

        /// <summary>Answers one SMTP session on the settings' port and gives all that the client sent.</summary>
        static Task<string> ReceiveMail()
        {
            var listener = new TcpListener(IPAddress.Loopback, int.Parse(Resources.settings.SMTPPort));
            // Start runs before the task, so the port is bound by the time ReceiveMail returns.
            listener.Start();
            return Task.Run(() =>
            {
                using (var client = listener.AcceptTcpClient())
                {
                    var reader = new StreamReader(client.GetStream());
                    var writer = new StreamWriter(client.GetStream()) { AutoFlush = true, NewLine = "\r\n" };
                    var text = new StringBuilder();
                    bool data = false;
                    // An SMTP client waits for this 220 greeting before it sends anything.
                    writer.WriteLine("220 test");
                    // Lines are read until QUIT or until the client closes the connection; the
                    // QUIT line is not recorded.
                    for (string line; (line = reader.ReadLine()) != null && !line.StartsWith("QUIT");)
                    {
                        text.AppendLine(line);
                        // Inside DATA every line is recorded, and a line holding only "." ends the
                        // message with a 250 reply.
                        if (data) { if (line == ".") { data = false; writer.WriteLine("250 ok"); } }
                        else if (line.StartsWith("DATA")) { data = true; writer.WriteLine("354 go on"); }
                        else writer.WriteLine("250 ok");
                    }
                    writer.WriteLine("221 bye");
                    // The listener is stopped so that the next test can bind the same port.
                    listener.Stop();
                    return text.ToString();
                }
            });
        }
        static Uploads Add(string thumbnail, string tags)
        {
            // The row is created directly, with no files on disk, for the lookups by tag and by
            // slug.
            var upload = new Uploads { thumbnail = thumbnail, originalname = thumbnail, tags = tags, mime = "image/png" };
            new UploadsService(null).Create(upload);
            return upload;
        }

        [TestMethod]
        public void GuardedActions_RefuseWithoutASignedInEditor()
        {
            // A GenericIdentity with an empty name is not authenticated, and it has no roles.
            var http = new FakeHttp { User = new GenericPrincipal(new GenericIdentity(""), new string[0]) };
            foreach (var action in new[] { "SearchImages", "Delete", "Rotate", "AJAXUpload" })
            {
                // The AuthorizationContext is built the way MVC builds it before running an
                // action's filters.
                var context = new AuthorizationContext(http.To(new UploadsController()).ControllerContext,
                    new ReflectedActionDescriptor(typeof(UploadsController).GetMethod(action), action,
                        new ReflectedControllerDescriptor(typeof(UploadsController))));
                // Single needs exactly one AuthorizeAttribute on each named action.
                var guard = (AuthorizeAttribute)typeof(UploadsController).GetMethod(action).GetCustomAttributes(typeof(AuthorizeAttribute), true).Single();

                guard.OnAuthorization(context);
                // A refused request gets HttpUnauthorizedResult, which is a 401 reply.
                Assert.IsInstanceOfType(context.Result, typeof(HttpUnauthorizedResult), action);
            }
        }

        [TestMethod]
        public void SearchImages_FindsImagesByTag()
        {
            Add("beach_Thumb.png", "sea beach");
            Add("beach.pdf", "beach");
            var found = (List<string>)((JsonResult)new UploadsController().SearchImages("beach")).Data;
            // Only the image row comes back; the .pdf with the same tag does not.
            CollectionAssert.AreEqual(new[] { "beach_Thumb.png" }, found);
        }

        [TestMethod]
        public void Share_ShowsTheUploadOfTheSlug()
        {
            Add("shared_Thumb.png", "x");
            // The slug is the thumbnail name of the upload to show.
            var view = (ViewResult)new UploadsController().Share("shared_Thumb.png");
            Assert.AreEqual("Success", view.ViewName);
            Assert.AreEqual("shared_Thumb.png", ((Uploads)view.ViewData.Model).thumbnail);
        }
    }
}
