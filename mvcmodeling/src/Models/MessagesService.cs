/*
 * Wraps the Messages repository behind validation and fallbacks. Validate runs the entity's
 * DataAnnotations rules and throws RulesException before Create or Edit reach the repository,
 * while repository failures in Create, Edit, Delete, Get and GetSelectList become false or null.
 * The search and navigation methods build Entity SQL on the repository's own context after
 * checking that the column is a plain identifier, and answer a bad name or a failure with null.
 * PopulateViewDataDropDownLists puts the Job and Person choice lists into ViewData.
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
    public class MessagesService : IMessagesService
    {
        readonly IValidationDictionary _validationDictionary;
        readonly IMessagesRepository _repository;

        public void PopulateViewDataDropDownLists(IDictionary<string, object> ViewData, Messages messages)
        {
            // A message without a Job or Person passes 0 as the selected value.
            MakeSelectList(ViewData, "SelectJob", "Job", "Name", messages.Job == null ? 0 : messages.Job.id);
            MakeSelectList(ViewData, "SelectPerson", "Person", "Name", messages.Person == null ? 0 : messages.Person.id);
        }

        private void MakeSelectList(IDictionary<string, object> ViewData, string label, string table, string column, int? selectedIndex)
        {
            // Uses Add, not the indexer, so filling the same ViewData twice with one label throws
            // on the existing key.
            ViewData.Add(  label,    new SelectList( _repository.GetSelectList(table, column), "Value", "Name", selectedIndex ));
        }

        /// <summary>
        /// Each service made this way gets its own MessagesRepository and with it its own context.
        /// </summary>
        public MessagesService(IValidationDictionary validationDictionary) :
            this(validationDictionary, new MessagesRepository()){  }

        public MessagesService(IValidationDictionary validationDictionary, IMessagesRepository repository)
        {
            _validationDictionary = validationDictionary;
            _repository = repository;
        }

        WorkEntities db
        {
            // Depends on the repository's context being a WorkEntities, as MessagesRepository's
            // is; any other context makes the cast fail inside each query method's try, which then
            // returns null.
            get { return (WorkEntities)_repository.GetContext(); }
        }

        private static bool IsColumnName(string column)
        {
            // The column is pasted unquoted into query text, so only identifiers pass: 'Name'
            // does, while 'Name desc' and null do not.
            return column != null && Regex.IsMatch(column, @"^[A-Za-z_][A-Za-z0-9_]*$");
        }

        public void Validate(Messages ToValidate)
        {
            // A null entity is reported as a rule error on id rather than as a null reference.
            if (ToValidate == null) throw new RulesException("id", "Property is not Set");

            var errors = DataAnnotationsValidationRunner.GetErrors(ToValidate);

            if (errors.Any())
            {
                // Each failed attribute has given one ErrorInfo naming its property.
                throw new RulesException(errors);
            }
        }

        public bool Create(Messages p)
        {
            // Validation sits outside the try, so rule errors reach the caller as RulesException,
            // while repository errors become false.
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
        public bool Delete(Messages p)
        {
            try
            {
                // No validation runs before a delete; any failure, such as no stored row with p's
                // id, returns false.
                _repository.Delete(p);
            }
            catch
            {
                return false;
            }

            return true;
        }
        public bool Edit(Messages p)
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

        public Messages Get(int id)
        {
            try
            {
                // Null stands both for a missing id and for a failed query.
                return _repository.Get(id);
            }
            catch
            {
                return null;
            }
        }
        public Messages Get(int id,string includeTable)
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
        public Messages Get(int id, string[] includeTables)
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

        public IQueryable<Messages> List()
        {
           // The query is returned unrun, so errors in it surface where the caller enumerates it,
           // outside any try here.
           return _repository.List();
        }
        public IQueryable<Messages> List(string includeTable)
        {
            return _repository.List(includeTable);
        }
        public IQueryable<Messages> List(string[] includeTables)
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
            // A count of 0 means no limit.
            return AutoSuggest(column, value, 0);
        }
        public IQueryable<string> AutoSuggest(string column, string value, int count)
        {
            try
            {
                if (!IsColumnName(column)) return null;

                // value is bound as @key just as given, so the caller supplies any % wildcards:
                // 'Jo%' suggests values starting with Jo. The column's values come back in order,
                // repeats included.
                string sql = "SELECT VALUE it." + column + " FROM WorkEntities.Messages AS it WHERE it." + column + " LIKE @key ORDER BY it." + column;
                var result = db.CreateQuery<string>(sql);

                result.Parameters.Add(new ObjectParameter("key", value));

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

        public IQueryable<Messages> Search(string column, string value)
        {
            try
            {
                if (!IsColumnName(column)) return null;

                // A trailing % is added once, so 'Jo' and 'Jo%' both become the prefix pattern
                // 'Jo%'; a null value throws here and the method returns null.
                if (!value.EndsWith("%")) value += "%";

                var result = db.Messages.
                    Where("it." + column + " LIKE @key", new ObjectParameter("key", value)).
                    OrderBy("it." + column );

                return result;

            }
            catch
            {
                return null;
            }
        }

        public int? NextItem(string column, int current)
        {
            try
            {
                if (!IsColumnName(column)) return null;

                // Gives the id of the row with the smallest column value above current: with
                // values 3, 5 and 8 and current 6, that is the row holding 8. AsEnumerable reads
                // the matching rows and picks the id in memory, and when no row follows,
                // FirstOrDefault yields 0, not null.
                return db.Messages.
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

                // Filters the other way but still sorts ascending, so the last row is the nearest
                // below: with values 3, 5 and 8 and current 6, that is the row holding 5; 0 when
                // none is below.
                return db.Messages.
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

                // Works as the int overload, with current compared as text, so a row holding 'Bo'
                // follows current 'Al'.
                return db.Messages.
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

                return db.Messages.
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

                // Gives the id of the row with the smallest column value, or 0 when there are no
                // messages.
                return db.Messages.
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

                // Reads every row in column order to take the last one; 0 when there are no
                // messages.
                return db.Messages.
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
