/*
 * Service contract for Job: validation, create, edit and delete that report success as a bool,
 * fetch by id or as a list, select-list values, and filling view-data drop-downs. AutoSuggest and
 * Search take a column name and a value. NextItem, PrevoiusItem, FirstItem and LastItem return an
 * int? that can be null.
 */
#region Using Directives
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Linq;
using System.Web.UI.WebControls;

using mvcmodeling.CodeTemplates;
using mvcmodeling.Models.Validation;
using xVal.ServerSide;

#endregion
namespace mvcmodeling.Models
{
    public interface IJobService
    {
		void Validate(Job ToValidate);
		bool Create(Job p);
		bool Delete(Job p);
		bool Edit(Job p);
		Job Get(int id);
		Job Get(int id, string includeTable);
		Job Get(int id, string[] includeTables);
		IQueryable<Job> List();
		IQueryable<Job> List(string includeTable);
		IQueryable<Job> List(string[] includeTables);
        List<object> GetSelectList(string table, string column);
        IQueryable<string> AutoSuggest(string column, string value); 
        IQueryable<string> AutoSuggest(string column, string value, int count);
        IQueryable<Job> Search(string column, string value);
        int? NextItem(string column, int current);
        int? PrevoiusItem(string column, int current);
        int? NextItem(string column, string current);
        int? PrevoiusItem(string column, string current);
        int? FirstItem(string column);
        int? LastItem(string column);
        void PopulateViewDataDropDownLists(IDictionary<string, object> ViewData, Job job);
    }
}
