/*
 * Declares storage operations for Person: create, edit, delete, fetch by integer id, list as
 * IQueryable, a select-list lookup by table and column, and an object-typed context.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web;

namespace mvcmodeling.Models
{
    public interface IPersonRepository
    {
        object GetContext();
        /// <summary>
        /// Only Create returns an entity. Edit and Delete give the caller nothing back.
        /// </summary>
        Person Create(Person m);
        void Delete(Person m);
        void Edit(Person m);
        Person Get(int id);
        Person Get(int id, string includeTable);
        Person Get(int id, string[] includeTables);
        List<object> GetSelectList(string table, string column);
        IQueryable<Person> List();
        IQueryable<Person> List(string includeTable);
        IQueryable<Person> List(string[] includeTables);
    }
}
