/*
 * Stores uploaded files through an IUploadsService and serves them back as images, downloads or
 * share pages. UploadsFileSave writes the posted stream, records an Uploads row whose thumbnail is
 * the stored file name, and returns that name. AddFile then finds the row again by that name,
 * copies the form's path, tags and shareStatus onto it, saves it and mails a Share link built from
 * the thumbnail. Share and DownloadFile later find the row by matching that thumbnail against
 * urlSlug. Many actions catch every exception and reply with an empty or false result or the Error
 * view.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using mvcmodeling.Models;
using mvcmodeling.Models.Validation;


namespace mvcmodeling.Controllers
{
    public class UploadsController : Controller
    {
        readonly IUploadsService _service;

        public UploadsController() 
        {
            _service = new UploadsService(new ModelStateWrapper(ModelState));
        }

        public UploadsController(IUploadsService service)
        {
            _service = service;
        }

        [OutputCache(Duration = 0, Location = System.Web.UI.OutputCacheLocation.None, VaryByParam = "none")]
        public ActionResult GetImage(string id)
        {
            Uploads currentFile;
            string path;
            currentFile = _service.GetByThumb(id);
            // The folder comes from the Uploads setting: a setting of "/uploads" gives
            // "~/uploads/", and the thumbnail name is appended before MapPath turns the path into
            // a disk path.
            path  = "~"+Resources.settings.Uploads+"/";
            // A record with id 0 has its thumbnail read from the parent of the uploads folder and
            // is sent as GIF.
            if (currentFile.id == 0) {
                path += "../";
                currentFile.mime = "image/gif";
            }
            return File(Server.MapPath(path + currentFile.thumbnail), currentFile.mime);
        }
        public ActionResult GetFullImage(string id)
        {
            if (id == null) throw new ArgumentNullException("id");
            Uploads found = _service.GetByThumb(id);
            // Only a file of the uploads folder is served, whatever path the record holds.
            return File(_service.GetPhysicalFilePath(Path.GetFileName(found.path ?? "")), found.mime);
        }

        [Authorize(Roles = "Editor")]
        public ActionResult Index()
        {
            return RedirectToAction("Dashboard");
        }

        [AcceptVerbs(HttpVerbs.Get)]
        public ActionResult Dashboard()
        {
            return View();
        }

        [AcceptVerbs(HttpVerbs.Post)]                                       
        public ActionResult Dashboard(Guid? photo_guid, string photo_filename)
        {
            // A file is stored only if the form posted it under the field name "photo"; the
            // Completed view is shown either way.
            if (Request.Files["photo"] != null)
            {
                _service.CreateUpload(Request.Files["photo"]);
            } 
            
            return View("Completed");
        }

        public ActionResult AsyncUpload()
        {
            string response = _service.CreateUpload(Request.Files[0]);
            return Content(response);
        }

        [Authorize(Roles = "Editor,Admin")]
        public ActionResult Delete()
        {
            try
            {
                    // JSON true is sent only when a url is in the query string and DeleteUpload
                    // reports success; a missing url, a false result or any exception all give
                    // false.
                    if (Request.QueryString["url"] != null)
                    {
                        if (_service.DeleteUpload(Request.QueryString["url"]))
                        {
                            return Json(true, JsonRequestBehavior.AllowGet);
                        }
                    }
                    return Json(false, JsonRequestBehavior.AllowGet);

            }
            catch
            {
                return Json(false, JsonRequestBehavior.AllowGet);
            }
        }

        [Authorize(Roles = "Editor,Admin")]
        public ActionResult Rotate()
        {
            try
            {
                // The service's string goes back as JSON, and any exception also yields an empty
                // string.
                string response = _service.Rotate(Request.QueryString["url"]);
                if(response == "")
                {
                    return Json("", JsonRequestBehavior.AllowGet);
                } else 
                    return Json(response, JsonRequestBehavior.AllowGet);
            }
            catch
            {
                return Json("", JsonRequestBehavior.AllowGet);
            }
        }

        [Authorize(Roles = "Editor,Admin")]
        public ActionResult SearchImages(string id)
        {
            try
            {
                // Callers get a JSON array of strings on success but a JSON empty string on any
                // failure, so they must handle both shapes.
                List<string> photos = _service.SearchImages(id);
                return Json(photos, JsonRequestBehavior.AllowGet);
            }
            catch
            {
                return Json("", JsonRequestBehavior.AllowGet);
            }
        }

        [Authorize(Roles = "Editor,Admin")]
        public ActionResult Crop(int x, int y, int w, int h, string url)
        {
            try
            {
                // Rectangle takes a corner and a size: x=10, y=20, w=100, h=50 covers 10 to 110
                // across and 20 to 70 down.
                Rectangle cropZone = new Rectangle(x,y,w,h);
                // The image to crop is named by the url query-string value; the new path goes back
                // as plain text, or an empty string on failure.
                string newPath = _service.Crop(Request.QueryString["url"], cropZone);
                return Content(newPath);
            }
            catch
            {
                return Content("");
            }
        }
        #region AddFile

        [AcceptVerbs(HttpVerbs.Get)]
        [Authorize(Roles = "Editor,Admin")]
        public ActionResult AddFile()
        {
            Uploads theFile = new Uploads();
            return View("AddFile", theFile);
        }
        [Authorize(Roles = "Editor,Admin")]
        public ActionResult AJAXUpload()
        {
            try
            {
                string response = this.UploadsFileSave();
                // The stored file name goes back as JSON, or an empty string when saving throws.
                return Json(response, JsonRequestBehavior.AllowGet);
            }
            catch
            {
                return Json("", JsonRequestBehavior.AllowGet);
            }
        }

        private string UploadsFileSave()
        {
            // Upload and save the file
            HttpPostedFileBase photo = Request.Files[0];
            // Extension keeps its dot, so "report.pdf" gives ".pdf"; only this extension goes to
            // the service, which returns the stored file name.
            string extension = new FileInfo(photo.FileName).Extension;
            string renamedShortFile = _service.SavePhysicalFileFromStream(photo.InputStream, extension);
            // The name field holds the extension, originalname keeps the client's file name, and
            // shareStatus starts as "WAITING" until AddFile overwrites it.
            Uploads theFile = new Uploads
            {
                created = DateTime.Now,
                thumbnail = renamedShortFile, // physical filename
                mime = photo.ContentType,
                size = photo.ContentLength,
                originalname = photo.FileName, // original filename (with path)
                name = extension,
                shareStatus = "WAITING"
            };

            // Save record
            if (_service.Create(theFile))
            {
                return renamedShortFile; // physical localfile
            }
            else
            {
                // Callers catch this, so a failed save shows up as an empty reply or the Error
                // view.
                throw new Exception("Could not save file");
            }
        }

        /// <summary>
        /// id is not bound from the form; of the bound record, only path, tags and shareStatus are
        /// copied onto the stored one.
        /// </summary>
        [Authorize(Roles = "Editor,Admin")]
        [AcceptVerbs(HttpVerbs.Post)]

        public ActionResult AddFile([Bind(Exclude = "id")] Uploads file)
        {

            try {
                Uploads existingFile;
                // Are we uploading a file (completing a drag & drop or file selection box)
                if (Request.Files.Count > 0)
                {
                    string thumbnailName = this.UploadsFileSave();
                    // The record just created is found again by the stored name that
                    // UploadsFileSave returned.
                    existingFile = _service.GetByThumb(thumbnailName);
                }
                else
                {
                    // AJAX IE
                    if (!String.IsNullOrEmpty(Request["theFile_guid"])) 
                    {
                        string guidValue = Request["theFile_guid"];
                        // The first and last characters are stripped before the lookup, so a
                        // posted "{name}" is searched as "name".
                        guidValue = guidValue.Substring(1, guidValue.Length - 2); 
                        existingFile = _service.GetByThumb(guidValue);
                    } else
                    {
                        return View("AddFile", file);
                    }
                }

                existingFile.path = file.path;
                existingFile.tags = file.tags;
                existingFile.shareStatus = file.shareStatus;
                // Save record
                if (_service.Edit(existingFile))
                {
                    // The record is already saved at this point, so a mail failure shows the Error
                    // view over a successful edit.
                    try
                    {
                        // Send Notification Email
                        SendEmailShare(existingFile);
                    }catch
                    {
                        return View("Error");
                    }
                    return View("Success", existingFile);
                }
                else
                {
                    return View("AddFile", existingFile);
                }

            }
            catch
            {
                return View("Error");
            }
        }
        private void SendEmailShare(Uploads existingRes)
        {
            // Mail goes out only when shareStatus is non-blank after trimming; that value is the
            // first argument to SendMessage, and the message holds an absolute http link to Share
            // with the thumbnail as urlSlug.
            if ((existingRes.shareStatus ?? "").Trim().Length > 0)
            {
                CodeTemplates.Email mail = new CodeTemplates.Email();
                string subject = String.Format("CalbeVan.org - {0} sent you a new File: '{1}'", ControllerContext.HttpContext.User.Identity.Name, existingRes.originalname);
                string url = Url.Action("Share", "Uploads", new { urlSlug = existingRes.thumbnail }, "http");
                string message = String.Format("You can download the file here: {0}", url);
                mail.SendMessage(existingRes.shareStatus, subject, message);
            }
        }
        public ActionResult Share(string urlSlug)
        {

            try
            {
                // List() is enumerated in memory and the first record whose thumbnail equals
                // urlSlug is shown; with no match, the Success view gets null.
                Uploads existingFile = _service.List().AsEnumerable().FirstOrDefault(x => x.thumbnail == urlSlug);
                return View("Success", existingFile);
            }
            catch
            {
                return View("Error");
            }

        }

        public ActionResult DownloadFile(string urlSlug)
        {
            try
            {
                Uploads existingFile = _service.List().AsEnumerable().FirstOrDefault(x => x.thumbnail == urlSlug);
                // An unknown slug leaves existingFile null, so this line throws and the catch
                // shows the Error view; otherwise the file is sent under its original name.
                string path = _service.GetPhysicalFilePath(existingFile.thumbnail);
                return File(path, existingFile.mime, existingFile.originalname);
            }
            catch
            {
                return View("Error");
            }

        }
        #endregion
    }
}
