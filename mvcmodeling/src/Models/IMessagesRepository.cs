/*
 * Declares storage operations for Messages: create, edit, delete, fetch by integer id and list as
 * IQueryable, plus a select-list lookup and a context typed only as object.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web;

namespace mvcmodeling.Models
{
    public interface IMessagesRepository
    {
        object GetContext();
        /// <summary>
        /// Create hands back a Messages, while Edit and Delete return nothing, so only creation
        /// yields a result to the caller.
        /// </summary>
        Messages Create(Messages m);
        void Delete(Messages m);
        void Edit(Messages m);
        Messages Get(int id);
        Messages Get(int id, string includeTable);
        Messages Get(int id, string[] includeTables);
        List<object> GetSelectList(string table, string column);
        IQueryable<Messages> List();
        IQueryable<Messages> List(string includeTable);
        IQueryable<Messages> List(string[] includeTables);
    }
}
