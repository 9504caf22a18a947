/*
 * Service contract for Friends: validation, create, edit and delete that report success as a bool,
 * fetch by id or as a list, select-list values, and filling view-data drop-downs. AutoSuggest and
 * Search take a column name and a value. NextItem, PrevoiusItem, FirstItem and LastItem take a
 * column and return an int? that can be null.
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
    public interface IFriendsService
    {
        void PopulateViewDataDropDownLists(IDictionary<string, object> ViewData, Friends friends);
		void Validate(Friends ToValidate);
		bool Create(Friends p);
		bool Delete(Friends p);
		bool Edit(Friends p);
		Friends Get(int id);
		Friends Get(int id, string includeTable);
		Friends Get(int id, string[] includeTables);
		IQueryable<Friends> List();
		IQueryable<Friends> List(string includeTable);
		IQueryable<Friends> List(string[] includeTables);
        List<object> GetSelectList(string table, string column);
        IQueryable<string> AutoSuggest(string column, string value); 
        IQueryable<string> AutoSuggest(string column, string value, int count);
        IQueryable<Friends> Search(string column, string value);
        int? NextItem(string column, int current);
        int? PrevoiusItem(string column, int current);
        int? NextItem(string column, string current);
        int? PrevoiusItem(string column, string current);
        int? FirstItem(string column);
        int? LastItem(string column);
    }
}
