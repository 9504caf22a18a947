/*
 * Provides the service layer for Job entities over an IJobRepository. Validate checks data
 * annotations and Create and Edit run it before writing, while Delete, Get and GetSelectList
 * forward to the repository with exceptions mapped to false or null. AutoSuggest, Search and the
 * paging methods build Entity SQL against the Job set of the repository's WorkEntities context,
 * accepting a caller-supplied column only after IsColumnName approves it. The paging methods
 * return entity ids ordered by that column, so a view can step first, previous, next and last
 * through it.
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
    public class JobService : IJobService
    {
        readonly IValidationDictionary _validationDictionary;
        readonly IJobRepository _repository;

        /// <summary>
        /// Builds a JobRepository of its own; the other constructor takes any IJobRepository.
        /// </summary>
        public JobService(IValidationDictionary validationDictionary) :
            this(validationDictionary, new JobRepository()){  }

        public JobService(IValidationDictionary validationDictionary, IJobRepository repository)
        {
            _validationDictionary = validationDictionary;
            _repository = repository;
        }

        WorkEntities db
        {
            // Calls GetContext on each use, so the queries see whatever context the repository
            // holds. The cast requires it to be WorkEntities.
            get { return (WorkEntities)_repository.GetContext(); }
        }

        private static bool IsColumnName(string column)
        {
            // Column names must look like identifiers, because the name becomes part of Entity SQL
            // text: "Title" passes but "Title;" or "2x" fails.
            return column != null && Regex.IsMatch(column, @"^[A-Za-z_][A-Za-z0-9_]*$");
        }


        // Validation

        public void Validate(Job ToValidate)
        {
            if (ToValidate == null) throw new RulesException("id", "Property is not Set");

            // Any data annotation failure on the Job sends the whole error list out in one
            // RulesException.
            var errors = DataAnnotationsValidationRunner.GetErrors(ToValidate);

            if (errors.Any())
            {
                throw new RulesException(errors);
            }
        }

        // Insert/Delete/Update methods


        public bool Create(Job p)
        {
            // Validation throws past this method, whereas a repository exception is reduced to
            // false with its details lost.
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
        public bool Delete(Job p)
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
        public bool Edit(Job p)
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
        public Job Get(int id)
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
        public Job Get(int id,string includeTable)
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
        public Job Get(int id, string[] includeTables)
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

        public IQueryable<Job> List()
        {
           // Not wrapped in try, so a failing repository call throws to the caller.
           return _repository.List();
        }
        public IQueryable<Job> List(string includeTable)
        {
            return _repository.List(includeTable);
        }
        public IQueryable<Job> List(string[] includeTables)
        {
            return _repository.List(includeTables);
        }


        public List<object> GetSelectList(string table, string column)
        {
            try
            {
                // Returns null rather than an empty list when the repository throws.
                return _repository.GetSelectList(table,column);
            }
            catch
            {
                return null;
            }
        }

        public IQueryable<string> AutoSuggest(string column, string value )
        {
            // Passing 0 as count means the suggestions are not limited.
            return AutoSuggest(column, value, 0);
        }
        public IQueryable<string> AutoSuggest(string column, string value, int count)
        {
            try
            {
                if (!IsColumnName(column)) return null;

                // The column appears three times: as the selected value, the LIKE target and the
                // sort key. @key is filled below from value exactly as given, without adding a
                // wildcard.
                string sql = "SELECT VALUE it." + column + " FROM WorkEntities.Job AS it WHERE it." + column + " LIKE @key ORDER BY it." + column;
                var result = db.CreateQuery<string>(sql);

                result.Parameters.Add(new ObjectParameter("key", value));

                if (count != 0)
                {
                    // Take(count) caps the number of suggestions; 10 returns at most ten values in
                    // column order.
                    return result.Take(count);
                }

                return result;

            }
            catch
            {
                return null;
            }
        }

        public IQueryable<Job> Search(string column, string value)
        {
            try
            {
                if (!IsColumnName(column)) return null;

                // Ensures a trailing %, so the search is a prefix match: "Dev" becomes "Dev%".
                if (!value.EndsWith("%")) value += "%";

                // The query is returned unexecuted, so errors raised when the caller enumerates it
                // are not caught here.
                var result = db.Job.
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

                // Selects the row that follows current in column order and returns its id; for ids
                // 2, 5, 8 and current 5 the result is 8.
                return db.Job.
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

                // Ascending order plus LastOrDefault picks the closest value below current, at the
                // cost of loading every smaller row. With ids 2, 5, 8 and current 5 the result is
                // 2.
                return db.Job.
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

                // Serves text columns, where greater than and less than compare the column with
                // the string bound to @key.
                return db.Job.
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

                return db.Job.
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

                // AsEnumerable moves the projection to ids into memory after the ordered query
                // runs.
                return db.Job.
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

                // Returns the id at the end of the column order, or the default when the set is
                // empty.
                return db.Job.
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

        public void PopulateViewDataDropDownLists(IDictionary<string, object> ViewData, Job job)
        {
        }



        private void MakeSelectList(IDictionary<string, object> ViewData, string label, string table, string column, int? selectedIndex)
        {
            // Adds a SelectList under label, reading each item's Value and Name and preselecting
            // selectedIndex. An existing label key makes ViewData.Add throw.
            ViewData.Add(  label,    new SelectList( _repository.GetSelectList(table, column), "Value", "Name", selectedIndex ));
        }
    }
}
