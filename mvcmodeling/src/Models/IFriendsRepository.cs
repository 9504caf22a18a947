/*
 * Data-access contract for Friends records: create, edit and delete, fetch by id or as a queryable
 * list, with overloads that take one or more table names, plus select-list values for a table
 * column.
 */
#region Using Directives
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
#endregion

namespace mvcmodeling.Models
{
    public interface IFriendsRepository
    {
        object GetContext();
		Friends Create(Friends m);
		void Delete(Friends m);
		void Edit(Friends m);
		Friends Get(int id);
		Friends Get(int id, string includeTable);
		Friends Get(int id, string[] includeTables);
        List<object> GetSelectList(string table, string column);
		IQueryable<Friends> List();
		IQueryable<Friends> List(string includeTable);
		IQueryable<Friends> List(string[] includeTables);
    }
}
