/*
 * Serves uploaded files and their Uploads records. The file methods check extensions, leave the
 * disk work of storing, deleting, cropping and rotating to DiskFileStore under the mapped uploads
 * folder, and then save the record through the repository. A file is found by the name at the end
 * of a url, matched against a record's thumbnail or stored name. Validate throws RulesException
 * before Create or Edit, and repository failures become false or null. The search and navigation
 * methods build Entity SQL on the repository's context after an identifier check on the column.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Data.Entity.Core.Objects;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Hosting;
using System.Web.Mvc;
using mvcmodeling.CodeTemplates;
using mvcmodeling.Models.Validation;
using xVal.ServerSide;

namespace mvcmodeling.Models
{
    public class UploadsService : IUploadsService
    {
        readonly IValidationDictionary _validationDictionary;
        readonly IUploadsRepository _repository;

        public UploadsService(IValidationDictionary validationDictionary) :
            this(validationDictionary, new UploadsRepository()){  }

        public UploadsService(IValidationDictionary validationDictionary, IUploadsRepository repository)
        {
            _validationDictionary = validationDictionary;
            _repository = repository;
        }

        WorkEntities db
        {
            // Casts the repository's context; one that is not a WorkEntities makes the query
            // methods below fall into their catch and return null.
            get { return (WorkEntities)_repository.GetContext(); }
        }

        private static bool IsColumnName(string column)
        {
            // Only plain identifiers pass, since the column is pasted into query text: 'tags'
            // passes, 'tags desc' does not.
            return column != null && Regex.IsMatch(column, @"^[A-Za-z_][A-Za-z0-9_]*$");
        }

        /// <summary>
        /// Thumbnail of the record, with id 0, that GetByThumb returns when no upload matches.
        /// </summary>
        private const string PlaceholderImage = "noimage.gif";
        private static readonly string[] ImageExtensions = { ".jpg", ".jpeg", ".png", ".gif", ".bmp" };
        /// <summary>
        /// Holds every image extension plus the document and archive ones; IsAllowed checks against
        /// this list and IsImage against the images alone.
        /// </summary>
        private static readonly string[] AllowedExtensions = ImageExtensions.Concat(new[] { ".pdf", ".txt", ".doc", ".docx", ".xls", ".xlsx", ".zip" }).ToArray();

        /// <summary>
        /// The physical folder behind the Uploads setting, where DiskFileStore keeps the files.
        /// </summary>
        private static string UploadsFolder
        {
            // Maps the configured setting on each read instead of caching the path.
            get { return HostingEnvironment.MapPath("~" + Resources.settings.Uploads); }
        }

        // Files

        public Uploads GetByThumb(string id)
        {
            // Matches the stored thumbnail exactly; with no match the caller still gets a record,
            // with id 0 and the noimage thumbnail, never null.
            return _repository.List().Where(x => x.thumbnail == id).FirstOrDefault()
                ?? new Uploads { id = 0, thumbnail = PlaceholderImage };
        }

        public List<string> SearchImages(string keyword)
        {
            // Keeps only the thumbnail names from SearchUploads whose extension is an image one.
            return SearchUploads(keyword).Where(IsImage).ToList();
        }

        public List<string> SearchUploads(string keyword)
        {
            // ToList loads every upload before filtering, so the match runs in memory. Contains is
            // case-sensitive, an empty keyword matches every row, and a missing tags or
            // originalname counts as no text.
            return _repository.List().ToList()
                .Where(x => (x.tags ?? "").Contains(keyword) || (x.originalname ?? "").Contains(keyword))
                .Select(x => x.thumbnail).ToList();
        }

        public bool IsImage(string name)
        {
            // Path.GetExtension takes the last extension with its dot, lower-cased here:
            // 'Photo.JPG' gives '.jpg' and passes, 'a.tar.gz' gives '.gz' and fails, and a name
            // with no extension fails.
            return ImageExtensions.Contains(Path.GetExtension(name ?? "").ToLowerInvariant());
        }

        public bool IsAllowed(string name)
        {
            // Also accepts a bare extension, since Path.GetExtension('.png') is '.png'; this is
            // how SavePhysicalFileFromStream checks its argument.
            return AllowedExtensions.Contains(Path.GetExtension(name ?? "").ToLowerInvariant());
        }

        /// <summary>
        /// Stores the file and its thumbnail, saves the record and returns the thumbnail's name.
        /// </summary>
        public string CreateUpload(HttpPostedFileBase fileBase)
        {
            // The type is checked before DiskFileStore is made, so a refused file never reaches
            // it.
            if (!IsAllowed(fileBase.FileName)) throw new ArgumentException("File type not allowed: " + fileBase.FileName);
            var store = new DiskFileStore(fileBase, "");
            // Create validates the record DiskFileStore built and throws RulesException on rule
            // errors.
            Create(store.UploadData);
            return store.UploadData.thumbnail;
        }

        /// <summary>
        /// The upload whose stored name or thumbnail is the file name at the end of url, or null.
        /// </summary>
        private Uploads FindByUrl(string url)
        {
            // Only the part after the last separator counts: '/Uploads/ab_Thumb.png' looks for
            // 'ab_Thumb.png' as either thumbnail or stored name.
            string file = Path.GetFileName(url ?? "");
            return _repository.List().Where(x => x.thumbnail == file || x.name == file).FirstOrDefault();
        }

        public bool DeleteUpload(string id)
        {
            var upload = FindByUrl(id);
            // Removes the file first and the record only when that succeeds, so a failed disk
            // delete keeps the record and returns false.
            if (upload == null || !new DiskFileStore(upload, UploadsFolder).Delete()) return false;
            _repository.Delete(upload);
            return true;
        }

        public string Crop(string id, Rectangle cropArea)
        {
            var upload = FindByUrl(id);
            // An unknown id gives an empty string rather than an exception.
            if (upload == null) return "";
            // Saves the record that cropImageBoth returns, straight through the repository, so no
            // validation runs and repository errors reach the caller.
            _repository.Edit(new DiskFileStore(upload, UploadsFolder).cropImageBoth(cropArea));
            return upload.thumbnail;
        }

        public string Rotate(string id)
        {
            var upload = FindByUrl(id);
            if (upload == null) return "";
            bool rotated = new DiskFileStore(upload, UploadsFolder).Rotate() != null;
            // Saved either way: upload names each file as it now is on disk, so a failed thumbnail
            // still leaves the turned original under its new name.
            _repository.Edit(upload);
            // An empty string tells the caller the rotation did not complete.
            return rotated ? upload.thumbnail : "";
        }

        public string SavePhysicalFileFromStream(Stream stream, string extension)
        {
            if (!IsAllowed(extension)) throw new ArgumentException("File type not allowed: " + extension);
            // Gives each call a new GUID name, so only the extension comes from the caller.
            string name = Guid.NewGuid() + extension;
            // File.Create overwrites any file of that name. The stream is copied from its current
            // position, and the file is closed before the name is returned. No record is made
            // here; AddFile does that separately.
            using (var file = File.Create(GetPhysicalFilePath(name)))
            {
                stream.CopyTo(file);
            }
            return name;
        }

        public bool AddFile(Uploads file)
        {
            return Create(file);
        }

        /// <summary>
        /// Null when no file of that name exists in the uploads folder.
        /// </summary>
        public int? GetPhysicalFileSize(string thumbnail)
        {
            var file = new FileInfo(GetPhysicalFilePath(thumbnail));
            return file.Exists ? (int?)file.Length : null;
        }

        public string GetPhysicalFilePath(string thumbnail)
        {
            return Path.Combine(UploadsFolder, thumbnail);
        }

        public void Validate(Uploads ToValidate)
        {
            // A null entity is reported as a rule error on id.
            if (ToValidate == null) throw new RulesException("id", "Property is not Set");

            var errors = DataAnnotationsValidationRunner.GetErrors(ToValidate);

            if (errors.Any())
            {
                throw new RulesException(errors);
            }
        }

        public bool Create(Uploads p)
        {
            // Rule errors escape as RulesException; only repository failures give false.
            Validate(p);

            try
            {
                _repository.Create(p);
            }
            catch
            {
                return false;
            }

            return true;
        }
        public bool Delete(Uploads p)
        {
            try
            {
                // Deletes without validation; any repository failure returns false.
                _repository.Delete(p);
            }
            catch
            {
                return false;
            }

            return true;
        }
        public bool Edit(Uploads p)
        {
            Validate(p);

            try
            {
                _repository.Edit(p);
            }
            catch
            {
                return false;
            }
            return true;

        }

        public Uploads Get(int id)
        {
            try
            {
                // Null stands both for a missing id and for a failed query.
                return _repository.Get(id);
            }
            catch
            {
                return null;
            }
        }
        public Uploads Get(int id,string includeTable)
        {
            try
            {
                return _repository.Get(id,includeTable);
            }
            catch
            {
                return null;
            }
        }
        public Uploads Get(int id, string[] includeTables)
        {
            try
            {
                return _repository.Get(id,includeTables);
            }
            catch
            {
                return null;
            }
        }

        public IQueryable<Uploads> List()
        {
           // Returns the query unrun; its errors appear where it is enumerated.
           return _repository.List();
        }
        public IQueryable<Uploads> List(string includeTable)
        {
            return _repository.List(includeTable);
        }
        public IQueryable<Uploads> List(string[] includeTables)
        {
            return _repository.List(includeTables);
        }

        public List<object> GetSelectList(string table, string column)
        {
            try
            {
                return _repository.GetSelectList(table,column);
            }
            catch
            {
                return null;
            }
        }

        public IQueryable<string> AutoSuggest(string column, string value )
        {
            return AutoSuggest(column, value, 0);
        }
        public IQueryable<string> AutoSuggest(string column, string value, int count)
        {
            try
            {
                if (!IsColumnName(column)) return null;

                // @key is bound as given, so the caller adds any % wildcards, and a count of 0
                // returns every match.
                string sql = "SELECT VALUE it." + column + " FROM WorkEntities.Uploads AS it WHERE it." + column + " LIKE @key ORDER BY it." + column;
                var result = db.CreateQuery<string>(sql);

                result.Parameters.Add(new ObjectParameter("key", value));

                if (count != 0)
                {
                    return result.Take(count);
                }

                return result;

            }
            catch
            {
                return null;
            }
        }

        public IQueryable<Uploads> Search(string column, string value)
        {
            try
            {
                if (!IsColumnName(column)) return null;

                // Turns 'ab' into the prefix pattern 'ab%'; a null value throws and the method
                // returns null.
                if (!value.EndsWith("%")) value += "%";

                var result = db.Uploads.
                    Where("it." + column + " LIKE @key", new ObjectParameter("key", value)).
                    OrderBy("it." + column );

                return result;

            }
            catch
            {
                return null;
            }
        }

        public int? NextItem(string column, int current)
        {
            try
            {
                if (!IsColumnName(column)) return null;

                // Gives the id of the row with the next larger column value: with values 2, 4 and
                // 9 and current 4, the row holding 9; 0 when none is larger.
                return db.Uploads.
                   Where("it." + column + " > @key", new ObjectParameter("key", current)).
                   OrderBy("it." + column).
                   AsEnumerable().Select(x => x.id).
                   FirstOrDefault();

            }
            catch
            {
                return null;
            }
        }

        public int? PrevoiusItem(string column, int current)
        {
            try
            {
                if (!IsColumnName(column)) return null;

                // Keeps rows below current in ascending order and takes the last: with values 2, 4
                // and 9 and current 9, the row holding 4.
                return db.Uploads.
                   Where("it." + column + " < @key", new ObjectParameter("key", current)).
                   OrderBy("it." + column).
                   AsEnumerable().Select(x => x.id).
                   LastOrDefault();

            }
            catch
            {
                return null;
            }
        }

        public int? NextItem(string column, string current)
        {
            try
            {
                if (!IsColumnName(column)) return null;

                // Same as the int overload, with current compared as text.
                return db.Uploads.
                   Where("it." + column + " > @key", new ObjectParameter("key", current)).
                   OrderBy("it." + column).
                   AsEnumerable().Select(x => x.id).
                   FirstOrDefault();

            }
            catch
            {
                return null;
            }
        }

        public int? PrevoiusItem(string column, string current)
        {
            try
            {
                if (!IsColumnName(column)) return null;

                return db.Uploads.
                   Where("it." + column + " < @key", new ObjectParameter("key", current)).
                   OrderBy("it." + column).
                   AsEnumerable().Select(x => x.id).
                   LastOrDefault();

            }
            catch
            {
                return null;
            }
        }

        public int? FirstItem(string column)
        {
            try
            {
                if (!IsColumnName(column)) return null;

                // Gives 0 when there are no uploads.
                return db.Uploads.
                    OrderBy("it." + column).
                    AsEnumerable().Select(x => x.id).
                    FirstOrDefault();

            }
            catch
            {
                return null;
            }
        }

        public int? LastItem(string column)
        {
            try
            {
                if (!IsColumnName(column)) return null;

                // Reads every upload in column order to reach the last; 0 when there are none.
                return db.Uploads.
                    OrderBy("it." + column).
                    AsEnumerable().Select(x => x.id).
                    LastOrDefault();

            }
            catch
            {
                return null;
            }
        }
    }
}
