/*
 * Declares storage operations for Skills: create, edit, delete, fetch by integer id, list as
 * IQueryable, a table-and-column select list, and a context exposed only as object.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web;

namespace mvcmodeling.Models
{
    public interface ISkillsRepository
    {
        object GetContext();
        /// <summary>
        /// Create returns a Skills, whereas Edit and Delete are void.
        /// </summary>
        Skills Create(Skills m);
        void Delete(Skills m);
        void Edit(Skills m);
        Skills Get(int id);
        Skills Get(int id, string includeTable);
        Skills Get(int id, string[] includeTables);
        List<object> GetSelectList(string table, string column);
        IQueryable<Skills> List();
        IQueryable<Skills> List(string includeTable);
        IQueryable<Skills> List(string[] includeTables);
    }
}
