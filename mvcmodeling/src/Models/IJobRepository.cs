/*
 * Data-access contract for Job records: create, edit and delete, fetch by id or as a queryable
 * list, with table-name overloads, plus select-list values for a table column.
 */
#region Using Directives
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
#endregion

namespace mvcmodeling.Models
{
    public interface IJobRepository
    {
        object GetContext();
		Job Create(Job m);
		void Delete(Job m);
		void Edit(Job m);
		Job Get(int id);
		Job Get(int id, string includeTable);
		Job Get(int id, string[] includeTables);
        List<object> GetSelectList(string table, string column);
		IQueryable<Job> List();
		IQueryable<Job> List(string includeTable);
		IQueryable<Job> List(string[] includeTables);
    }
}
