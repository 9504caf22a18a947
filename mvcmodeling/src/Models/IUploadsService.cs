/*
 * Declares service operations on Uploads: the same CRUD, read, search and navigation contract as
 * the other services, plus file handling. That file handling covers lookup by a string thumbnail
 * id, keyword searches that return string lists, name checks, creating uploads from posted files
 * or streams, crop, rotate and deletion by string id, and physical path and size queries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using mvcmodeling.Models.Validation;

namespace mvcmodeling.Models
{
    public interface IUploadsService
    {
        /// <summary>
        /// Unlike Get, which takes an int id, this lookup is keyed by a string.
        /// </summary>
        Uploads GetByThumb(String id);
        List<string> SearchImages(string keyword);
        List<string> SearchUploads(string keyword);
        bool IsImage(string name);
        bool IsAllowed(string name);
        /// <summary>
        /// Takes an HttpPostedFileBase from the MVC request and returns a string rather than an
        /// Uploads entity.
        /// </summary>
        string CreateUpload(HttpPostedFileBase fileBase);
        bool DeleteUpload(string id);
        /// <summary>
        /// The crop region is a System.Drawing.Rectangle, and the result comes back as a string,
        /// like Rotate's.
        /// </summary>
        string Crop(string id, System.Drawing.Rectangle cropArea);
        string Rotate(string id);
        string SavePhysicalFileFromStream(System.IO.Stream stream, string extension);
        bool AddFile(Uploads file);
        /// <summary>
        /// Returns int? so a size may be absent. The path lookup below is keyed by the same
        /// thumbnail string.
        /// </summary>
        int? GetPhysicalFileSize(string thumbnail);
        string GetPhysicalFilePath(string thumbnail);
        void Validate(Uploads ToValidate);

        // Basic CRUD operations
        bool Create(Uploads p);
        bool Delete(Uploads p);
        bool Edit(Uploads p);
        Uploads Get(int id);
        Uploads Get(int id, string includeTable);
        Uploads Get(int id, string[] includeTables);
        IQueryable<Uploads> List();
        IQueryable<Uploads> List(string includeTable);
        IQueryable<Uploads> List(string[] includeTables);

        // Additional Extended methods
        List<object> GetSelectList(string table, string column);
        IQueryable<String> AutoSuggest(string column, string value);
        IQueryable<String> AutoSuggest(string column, string value, int count);
        IQueryable<Uploads> Search(string column, string value);
        int? NextItem(string column, int current);
        int? PrevoiusItem(string column, int current);
        int? NextItem(string column, string current);
        int? PrevoiusItem(string column, string current);
        int? FirstItem(string column);
        int? LastItem(string column);
    }
}
