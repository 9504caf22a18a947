/*
 * Declares service operations on Skills: view drop-down filling, validation, bool-reporting CRUD,
 * and reads taking no, one or several include-table names. It also declares column-keyed
 * auto-suggest, search, and first, last, next and previous item lookups, which return nullable
 * ints.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using mvcmodeling.Models.Validation;

namespace mvcmodeling.Models
{
    public interface ISkillsService
    {
        /// <summary>
        /// Takes the view data as a generic string-to-object dictionary together with the Skills
        /// being shown.
        /// </summary>
        void PopulateViewDataDropDownLists(IDictionary<string,object> ViewData, Skills skills);
        void Validate(Skills ToValidate);

        // Basic CRUD operations
        bool Create(Skills p);
        bool Delete(Skills p);
        bool Edit(Skills p);
        Skills Get(int id);
        Skills Get(int id, string includeTable);
        Skills Get(int id, string[] includeTables);
        IQueryable<Skills> List();
        IQueryable<Skills> List(string includeTable);
        IQueryable<Skills> List(string[] includeTables);

        // Additional Extended methods
        List<object> GetSelectList(string table, string column);
        IQueryable<String> AutoSuggest(string column, string value);
        IQueryable<String> AutoSuggest(string column, string value, int count);
        IQueryable<Skills> Search(string column, string value);
        /// <summary>
        /// Each navigation method comes in an int form and a string form for the current value, and
        /// both return int? rather than a guaranteed id.
        /// </summary>
        int? NextItem(string column, int current);
        int? PrevoiusItem(string column, int current);
        int? NextItem(string column, string current);
        int? PrevoiusItem(string column, string current);
        int? FirstItem(string column);
        int? LastItem(string column);
    }
}
