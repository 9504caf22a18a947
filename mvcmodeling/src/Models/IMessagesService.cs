/*
 * Declares service operations on Messages that mirror the repository reads and add validation,
 * view drop-down filling, and column-keyed suggestion, search and navigation helpers. Create, Edit
 * and Delete report success as a bool instead of returning the entity.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using mvcmodeling.Models.Validation;

namespace mvcmodeling.Models
{
    public interface IMessagesService
    {
        void PopulateViewDataDropDownLists(IDictionary<string,object> ViewData, Messages messages);
        /// <summary>
        /// Validate returns nothing, so any outcome has to be read from somewhere other than its
        /// return value.
        /// </summary>
        void Validate(Messages ToValidate);

        // Basic CRUD operations
        bool Create(Messages p);
        bool Delete(Messages p);
        bool Edit(Messages p);
        Messages Get(int id);
        Messages Get(int id, string includeTable);
        Messages Get(int id, string[] includeTables);
        IQueryable<Messages> List();
        IQueryable<Messages> List(string includeTable);
        IQueryable<Messages> List(string[] includeTables);

        // Additional Extended methods
        List<object> GetSelectList(string table, string column);
        IQueryable<String> AutoSuggest(string column, string value);
        IQueryable<String> AutoSuggest(string column, string value, int count);
        IQueryable<Messages> Search(string column, string value);
        /// <summary>
        /// The navigation methods return int?, so callers must handle null. The current position
        /// may be given as an int or a string.
        /// </summary>
        int? NextItem(string column, int current);
        int? PrevoiusItem(string column, int current);
        int? NextItem(string column, string current);
        int? PrevoiusItem(string column, string current);
        int? FirstItem(string column);
        int? LastItem(string column);
    }
}
