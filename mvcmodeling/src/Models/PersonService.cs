/*
 * Exposes Person entities to controllers through an IPersonRepository, adding data annotation
 * checks before Create and Edit and converting repository exceptions into false or null. Query
 * helpers use the repository's WorkEntities context to build Entity SQL over the Person set.
 * AutoSuggest returns matching column values, Search returns matching entities, and the paging
 * methods return the id of the first, last, next or previous row in a chosen column's order. A
 * caller-supplied column name is accepted only after IsColumnName approves it.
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
    public class PersonService : IPersonService
    {
        readonly IValidationDictionary _validationDictionary;
        readonly IPersonRepository _repository;

        /// <summary>
        /// Chains to the two-argument constructor with a new PersonRepository.
        /// </summary>
        public PersonService(IValidationDictionary validationDictionary) :
            this(validationDictionary, new PersonRepository()){  }

        public PersonService(IValidationDictionary validationDictionary, IPersonRepository repository)
        {
            _validationDictionary = validationDictionary;
            _repository = repository;
        }

        WorkEntities db
        {
            // The cast assumes the repository's context is WorkEntities; a different type throws
            // inside the query methods and ends as null.
            get { return (WorkEntities)_repository.GetContext(); }
        }

        private static bool IsColumnName(string column)
        {
            // Null, empty, spaced or punctuated names fail, while "Name" and "_x1" pass.
            return column != null && Regex.IsMatch(column, @"^[A-Za-z_][A-Za-z0-9_]*$");
        }


        // Validation

        public void Validate(Person ToValidate)
        {
            // A null Person is reported as a rule error on id.
            if (ToValidate == null) throw new RulesException("id", "Property is not Set");

            var errors = DataAnnotationsValidationRunner.GetErrors(ToValidate);

            if (errors.Any())
            {
                throw new RulesException(errors);
            }
        }

        // Insert/Delete/Update methods


        public bool Create(Person p)
        {
            // RulesException from Validate is not caught, so an invalid Person never reaches the
            // repository.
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
        public bool Delete(Person p)
        {
            try
            {
                // No validation here; whatever the repository throws becomes false.
                _repository.Delete(p);
            }
            catch
            {
                return false;
            }

            return true;
        }
        public bool Edit(Person p)
        {
            Validate(p);

            try
            {
                // Runs only after Validate has passed.
                _repository.Edit(p);
            }
            catch
            {
                return false;
            }
            return true;

        }


        // Query Methods
        public Person Get(int id)
        {
            try
            {
                // Returns null when the repository throws, whatever the cause.
                return _repository.Get(id);
            }
            catch
            {
                return null;
            }
        }
        public Person Get(int id,string includeTable)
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
        public Person Get(int id, string[] includeTables)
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

        public IQueryable<Person> List()
        {
           // Forwards the repository's query unchanged and uncaught.
           return _repository.List();
        }
        public IQueryable<Person> List(string includeTable)
        {
            return _repository.List(includeTable);
        }
        public IQueryable<Person> List(string[] includeTables)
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
            // Delegates with count 0, which the three-argument overload reads as no limit.
            return AutoSuggest(column, value, 0);
        }
        public IQueryable<string> AutoSuggest(string column, string value, int count)
        {
            try
            {
                if (!IsColumnName(column)) return null;

                // The column, already checked, is written into the text in three places; only
                // value travels as a parameter.
                string sql = "SELECT VALUE it." + column + " FROM WorkEntities.Person AS it WHERE it." + column + " LIKE @key ORDER BY it." + column;
                var result = db.CreateQuery<string>(sql);

                // The value is used as the LIKE pattern exactly as given, so "Ann" matches only
                // "Ann" while "Ann%" matches values starting with it.
                result.Parameters.Add(new ObjectParameter("key", value));

                if (count != 0)
                {
                    // Limits results to count, so 3 returns the first three in column order; the
                    // query is still unexecuted.
                    return result.Take(count);
                }

                return result;

            }
            catch
            {
                return null;
            }
        }

        public IQueryable<Person> Search(string column, string value)
        {
            try
            {
                if (!IsColumnName(column)) return null;

                // Appending % makes a prefix search, so "Ann" becomes "Ann%". The value must not
                // be null, or the catch returns null.
                if (!value.EndsWith("%")) value += "%";

                // Returned as a deferred query ordered by the same column.
                var result = db.Person.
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

                // Fetches ids of rows whose column exceeds current in ascending order and keeps
                // the first: ids 4, 6, 10 and current 6 give 10. No match gives FirstOrDefault's
                // default.
                return db.Person.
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

                // LastOrDefault over the ascending rows below current gives the nearest one below:
                // ids 4, 6, 10 and current 10 give 6.
                return db.Person.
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

                // Text counterpart of NextItem: current is bound as a string parameter against the
                // column.
                return db.Person.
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

                return db.Person.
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

                // The entire set is ordered by column and the first id is returned; the query is
                // materialized before Select.
                return db.Person.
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

                // Reads all ids in column order to reach the last one.
                return db.Person.
                    OrderBy("it." + column).
                    AsEnumerable().Select(x => x.id).
                    LastOrDefault();

            }
            catch
            {
                return null;
            }
        }


        // View Data helpers

        public void PopulateViewDataDropDownLists(IDictionary<string, object> ViewData, Person person)
        {
        }



        private void MakeSelectList(IDictionary<string, object> ViewData, string label, string table, string column, int? selectedIndex)
        {
            // Requires list items with Value and Name members and a label not already in ViewData,
            // since Add rejects duplicate keys.
            ViewData.Add(  label,    new SelectList( _repository.GetSelectList(table, column), "Value", "Name", selectedIndex ));
        }
    }
}
