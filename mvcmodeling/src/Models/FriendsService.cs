/*
 * Wraps a Friends repository with validation and with Entity SQL queries whose column name comes
 * from the caller. Create and Edit validate first and then call the repository, so rule violations
 * escape as RulesException while repository failures turn into false. Lookups, suggestions,
 * searches and paging catch exceptions and return null. The query methods run on the WorkEntities
 * context the repository exposes. Each one checks the column with IsColumnName first because that
 * name is spliced into the query text, while any compared value is bound as the @key parameter.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity.Core.Objects;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Mvc;
using mvcmodeling.Models.Validation;
using xVal.ServerSide;

namespace mvcmodeling.Models
{
    public class FriendsService : IFriendsService
    {
        readonly IValidationDictionary _validationDictionary;
        readonly IFriendsRepository _repository;


        // Populate Foreign Key form fields
        public void PopulateViewDataDropDownLists(IDictionary<string, object> ViewData, Friends friends)
        {
            // Adds one SelectList under the key "SelectPerson", built from the Name column of
            // Person. A Friends with no Person preselects 0, and one whose Person has id 4
            // preselects the entry whose Value is 4.
            MakeSelectList(ViewData, "SelectPerson", "Person", "Name", friends.Person == null ? 0 :friends.Person.id);
        }

        private void MakeSelectList(IDictionary<string, object> ViewData, string label, string table, string column, int? selectedIndex)
        {
            // The SelectList reads each item's Value and Name members, so the repository list must
            // expose those names. ViewData.Add throws if the label key is already present, so one
            // ViewData can be populated only once.
            ViewData.Add(  label,    new SelectList( _repository.GetSelectList(table, column), "Value", "Name", selectedIndex ));
        }

        public FriendsService(IValidationDictionary validationDictionary) :
            this(validationDictionary, new FriendsRepository()){  }

        public FriendsService(IValidationDictionary validationDictionary, IFriendsRepository repository)
        {
            _validationDictionary = validationDictionary;
            _repository = repository;
        }

        WorkEntities db
        {
            // Every access asks the repository for its context and casts it. A context that is not
            // WorkEntities throws InvalidCastException, which the query methods below catch and
            // turn into null.
            get { return (WorkEntities)_repository.GetContext(); }
        }

        private static bool IsColumnName(string column)
        {
            // Accepts only a letter or underscore followed by letters, digits or underscores:
            // "Name" and "first_name" pass, while "Name desc", "1st" and null fail.
            return column != null && Regex.IsMatch(column, @"^[A-Za-z_][A-Za-z0-9_]*$");
        }

        // Validation

        public void Validate(Friends ToValidate)
        {
            if (ToValidate == null) throw new RulesException("id", "Property is not Set");

            // Errors come from the data annotations on the Friends type, and any error aborts with
            // all of them at once.
            var errors = DataAnnotationsValidationRunner.GetErrors(ToValidate);

            if (errors.Any())
            {
                throw new RulesException(errors);
            }
        }

        // Insert/Delete/Update methods


        public bool Create(Friends p)
        {
            // Validate runs outside the try, so rule violations reach the caller as RulesException
            // while only repository failures become false.
            Validate(p);

            try
            {
                _repository.Create(p);
            }
            catch
            {
                return false;
            }

            return true;
        }
        public bool Delete(Friends p)
        {
            try
            {
                _repository.Delete(p);
            }
            catch
            {
                return false;
            }

            return true;
        }
        public bool Edit(Friends p)
        {
            Validate(p);

            try
            {
                _repository.Edit(p);
            }
            catch
            {
                return false;
            }
            return true;

        }


        // Query Methods
        public Friends Get(int id)
        {
            try
            {
                return _repository.Get(id);
            }
            catch
            {
                return null;
            }
        }
        public Friends Get(int id,string includeTable)
        {
            try
            {
                return _repository.Get(id,includeTable);
            }
            catch
            {
                return null;
            }
        }
        public Friends Get(int id, string[] includeTables)
        {
            try
            {
                return _repository.Get(id,includeTables);
            }
            catch
            {
                return null;
            }
        }

        public IQueryable<Friends> List()
        {
           // Unlike the other lookups this has no try, so errors from the repository or from
           // running the query reach the caller.
           return _repository.List();
        }
        public IQueryable<Friends> List(string includeTable)
        {
            return _repository.List(includeTable);
        }
        public IQueryable<Friends> List(string[] includeTables)
        {
            return _repository.List(includeTables);
        }


        public List<object> GetSelectList(string table, string column)
        {
            try
            {
                return _repository.GetSelectList(table,column);
            }
            catch
            {
                return null;
            }
        }

        public IQueryable<string> AutoSuggest(string column, string value )
        {
            return AutoSuggest(column, value, 0);
        }
        public IQueryable<string> AutoSuggest(string column, string value, int count)
        {
            try
            {
                if (!IsColumnName(column)) return null;

                // Only the checked column is concatenated, and the value is bound to @key. The
                // value is used as given, so a caller wanting a prefix match supplies its own %
                // wildcard.
                string sql = "SELECT VALUE it." + column + " FROM WorkEntities.Friends AS it WHERE it." + column + " LIKE @key ORDER BY it." + column;
                var result = db.CreateQuery<string>(sql);

                result.Parameters.Add(new ObjectParameter("key", value));

                // A count of 0 means no limit; count 5 wraps the query in Take(5).
                if (count != 0)
                {
                    return result.Take(count);
                }

                return result;

            }
            catch
            {
                return null;
            }
        }

        public IQueryable<Friends> Search(string column, string value)
        {
            try
            {
                if (!IsColumnName(column)) return null;

                // Turns the value into a prefix pattern: "Sm" becomes "Sm%", and "Sm%" is left as
                // is. A null value throws here and the catch returns null.
                if (!value.EndsWith("%")) value += "%";

                var result = db.Friends.
                    Where("it." + column + " LIKE @key", new ObjectParameter("key", value)).
                    OrderBy("it." + column );

                return result;

            }
            catch
            {
                return null;
            }
        }

        // Paging

        public int? NextItem(string column, int current)
        {
            try
            {
                if (!IsColumnName(column)) return null;

                // Rows whose column is greater than current are read in ascending order and the
                // first id is taken. With column id, current 7 and ids 3, 7, 9, 12 the result is
                // 9. When none match, FirstOrDefault yields the id type's default rather than the
                // catch's null.
                return db.Friends.
                   Where("it." + column + " > @key", new ObjectParameter("key", current)).
                   OrderBy("it." + column).
                   AsEnumerable().Select(x => x.id).
                   FirstOrDefault();

            }
            catch
            {
                return null;
            }
        }

        public int? PrevoiusItem(string column, int current)
        {
            try
            {
                if (!IsColumnName(column)) return null;

                // Keeps the rows below current in ascending order and takes the last one, the
                // nearest smaller value: ids 3, 7, 9 with current 9 give 7. All matching rows are
                // loaded to pick it.
                return db.Friends.
                   Where("it." + column + " < @key", new ObjectParameter("key", current)).
                   OrderBy("it." + column).
                   AsEnumerable().Select(x => x.id).
                   LastOrDefault();

            }
            catch
            {
                return null;
            }
        }

        

        public int? NextItem(string column, string current)
        {
            try
            {
                if (!IsColumnName(column)) return null;

                return db.Friends.
                   Where("it." + column + " > @key", new ObjectParameter("key", current)).
                   OrderBy("it." + column).
                   AsEnumerable().Select(x => x.id).
                   FirstOrDefault();

            }
            catch
            {
                return null;
            }
        }

        public int? PrevoiusItem(string column, string current)
        {
            try
            {
                if (!IsColumnName(column)) return null;

                return db.Friends.
                   Where("it." + column + " < @key", new ObjectParameter("key", current)).
                   OrderBy("it." + column).
                   AsEnumerable().Select(x => x.id).
                   LastOrDefault();

            }
            catch
            {
                return null;
            }
        }

        public int? FirstItem(string column)
        {
            try
            {
                if (!IsColumnName(column)) return null;

                // Sorts the whole set by the column and returns the id of the first row; an empty
                // set gives the default rather than null.
                return db.Friends.
                    OrderBy("it." + column).
                    AsEnumerable().Select(x => x.id).
                    FirstOrDefault();

            }
            catch
            {
                return null;
            }
        }

        public int? LastItem(string column)
        {
            try
            {
                if (!IsColumnName(column)) return null;

                return db.Friends.
                    OrderBy("it." + column).
                    AsEnumerable().Select(x => x.id).
                    LastOrDefault();

            }
            catch
            {
                return null;
            }
        }
    }
}
