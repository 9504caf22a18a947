/*
 * Declares storage operations for Uploads: create, edit, delete, fetch by integer id, list as
 * IQueryable, a select-list lookup, and an object-typed context.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web;

namespace mvcmodeling.Models
{
    public interface IUploadsRepository
    {
        object GetContext();
        /// <summary>
        /// Create is the only write that returns an Uploads. Edit and Delete are void.
        /// </summary>
        Uploads Create(Uploads m);
        void Delete(Uploads m);
        void Edit(Uploads m);
        Uploads Get(int id);
        Uploads Get(int id, string includeTable);
        Uploads Get(int id, string[] includeTables);
        List<object> GetSelectList(string table, string column);
        IQueryable<Uploads> List();
        IQueryable<Uploads> List(string includeTable);
        IQueryable<Uploads> List(string[] includeTables);
    }
}
