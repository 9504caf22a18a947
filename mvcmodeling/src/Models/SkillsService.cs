/*
 * Sits between callers and an ISkillsRepository, validating Skills records before create and edit
 * and turning repository failures into false or null results. Lookups and lists pass straight to
 * the repository. Search, suggestion and navigation methods first check the column name, then
 * build Entity SQL against the WorkEntities context taken from the repository. They return the
 * matching rows or the id of a neighbouring row. A failing or rejected call returns null, while
 * validation errors surface as RulesException.
 */
using System;
using System.Data.Entity.Core.Objects;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Mvc;
using xVal.ServerSide;
using mvcmodeling.Models.Validation;

namespace mvcmodeling.Models{

	public class SkillsService : ISkillsService {
		
		private readonly IValidationDictionary _validationDictionary;
		private readonly ISkillsRepository _repository;
		
		/// <summary>
		/// Puts a Person select list under the SelectPerson key, preselecting the record's Person
		/// id, or 0 when there is none.
		/// </summary>
		public void PopulateViewDataDropDownLists(IDictionary<string, object> ViewData, Skills skills)        {
            MakeSelectList(ViewData, "SelectPerson", "Person", "Name", skills.Person == null ? 0 : skills.Person.id);
		}
		
        private void MakeSelectList(IDictionary<string, object> ViewData, string label, string table, string column, int? selectedIndex) {
            ViewData.Add(label, new SelectList(_repository.GetSelectList(table, column), "Value", "Name", selectedIndex));
        }

        /// <summary>
        /// Without a repository argument, a new SkillsRepository is used.
        /// </summary>
        public SkillsService(IValidationDictionary validationDictionary) : this(validationDictionary, new SkillsRepository()) {
        }

        public SkillsService(IValidationDictionary validationDictionary, ISkillsRepository repository) {
            _validationDictionary = validationDictionary;
			_repository = repository;
        }

		/// <summary>
		/// The cast works only when the repository's context is a WorkEntities; an
		/// InvalidCastException ends in the calling method's catch, which returns null.
		/// </summary>
		private WorkEntities db {
			get { return (WorkEntities)_repository.GetContext(); }
		}

		/// <summary>
		/// Column names are joined into query text, so only a single identifier passes: Skill
		/// matches, while it.Skill or Skill DESC fail.
		/// </summary>
		private static bool IsColumnName(string column) {
			return column != null && Regex.IsMatch(column, "^[A-Za-z_][A-Za-z0-9_]*$");
		}

		public void Validate(Skills ToValidate) {
            if (ToValidate == null)
                throw new RulesException("id", "Property is not Set");
		
			// All data-annotation errors are gathered first and thrown together in one
			// RulesException.
			var _errors = DataAnnotationsValidationRunner.GetErrors(ToValidate);
			if (_errors.Any())
				throw new RulesException(_errors); 
		}
		
		// Basic Methods  Create Delete Update Get
		public bool Create(Skills p) {
			// Validation runs outside the try, so a RulesException reaches the caller while
			// repository errors become false.
			Validate(p);
			try {
				_repository.Create(p);
			}
			catch {
				return false;
			}
			return true;
		}

		public bool Delete(Skills p) {
			try {
				_repository.Delete(p);
			}
			catch {
				return false;
			}
			return true;
		}

		public bool Edit(Skills p) {
			Validate(p);
			try {
				_repository.Edit(p);
			}
			catch {
				return false;
			}
			return true;
		}

		public Skills Get(int id) {
			try {
				return _repository.Get(id);
			}
			catch {
				return null;
			}
		}
		
		public Skills Get(int id, string includeTable) {
			try {
				return _repository.Get(id, includeTable);
			}
			catch {
				return null;
			}
		}

		public Skills Get(int id, string[] includeTables) {
			try {
				return _repository.Get(id, includeTables);
			}
			catch {
				return null;
			}
		}

		public IQueryable<Skills> List() {
			return _repository.List();
		}
		
		public IQueryable<Skills> List(string includeTable) {
			return _repository.List(includeTable);
		}

		public IQueryable<Skills> List(string[] includeTables) {
			return _repository.List(includeTables);
		}

		public List<object> GetSelectList(string table, string column) {
			try {
				return _repository.GetSelectList(table, column);
			}
			catch {
				return null;
			}
		}

		public IQueryable<string> AutoSuggest(string column, string value) {
			return AutoSuggest(column, value, 0);
		}
		
		public IQueryable<string> AutoSuggest(string column, string value, int count) {
			try {
				if (!IsColumnName(column)) return null;
				// The value goes in as the @key parameter and is matched with LIKE as given, so
				// the caller supplies any wildcard.
				string query = "SELECT VALUE it." + column + " FROM WorkEntities.Skills AS it " 
				             + "WHERE it." + column + " LIKE @key " 
				             + "ORDER BY it." + column;
				
				ObjectQuery<string> oq = db.CreateQuery<string>(query);
				oq.Parameters.Add(new ObjectParameter("key", value)); 
				// A count of 0 means no limit; the query runs only when the result is enumerated.
				if (count == 0) {
					return oq;
				} else {
					return oq.Take(count);
				}
			}
			catch {
				return null;
			}
		}

		public IQueryable<Skills> Search(string column, string value) {
			try {
				if (!IsColumnName(column)) return null;
				// Turns the search into a prefix match: Ja becomes Ja%.
				if (! value.EndsWith("%")) value += "%";
				
				ObjectQuery<Skills> oq = db.Skills
					.Where("it." + column + " LIKE @key", new ObjectParameter("key", value))
					.OrderBy("it." + column);
				
				return oq;
			}
			catch {
				return null;
			}
		}

		public Nullable<int> NextItem(string column, int current) {
			try {
				if (!IsColumnName(column)) return null;
				// Rows are compared and ordered by the chosen column, but the id is returned;
				// Select and FirstOrDefault run in memory after AsEnumerable.
				var q1 = db.Skills
					.Where("it." + column + " > @key", new ObjectParameter("key", current))
					.OrderBy("it." + column)
					.AsEnumerable().Select(x => x.id);
					
				// With no row after current, FirstOrDefault on ints gives 0, not null. Example:
				// column id, current 4, ids 3, 5, 7 gives 5.
				return q1.FirstOrDefault();
			}
			catch {
				return null;
			}
		}		

		public Nullable<int> PrevoiusItem(string column, int current) {
			try {
				if (!IsColumnName(column)) return null;
				// Descending order makes the nearest smaller value come first: current 4 over ids
				// 3, 5, 7 gives 3.
				var q1 = db.Skills
					.Where("it." + column + " < @key", new ObjectParameter("key", current))
					.OrderBy("it." + column + " DESC")
					.AsEnumerable().Select(x => x.id);
					
				return q1.FirstOrDefault();
			}
			catch {
				return null;
			}
		}	
		
		/// <summary>
		/// Same as the int overload, but compares against a string, so the order follows the
		/// database's ordering for that column.
		/// </summary>
		public Nullable<int> NextItem(string column, string current) {
			try {
				if (!IsColumnName(column)) return null;
				//SELECT * FROM Skillss WHERE name > "Abe" ORDER BY name LIMIT 1;

				var q1 = db.Skills
					.Where("it." + column + " > @key", new ObjectParameter("key", current))
					.OrderBy("it." + column)
					.AsEnumerable().Select(x => x.id);
					
				return q1.FirstOrDefault();
			}
			catch {
				return null;
			}
		}		

		public Nullable<int> PrevoiusItem(string column, string current) {
			try {
				if (!IsColumnName(column)) return null;
				var q1 = db.Skills
					.Where("it." + column + " < @key", new ObjectParameter("key", current))
					.OrderBy("it." + column + " DESC")
					.AsEnumerable().Select(x => x.id);
					
				return q1.FirstOrDefault();
			}
			catch {
				return null;
			}
		}	

		/// <summary>
		/// Returns the id of the row with the lowest value in the column, or 0 when there are no
		/// rows.
		/// </summary>
		public Nullable<int> FirstItem(string column) {
			try {
				if (!IsColumnName(column)) return null;
				//SELECT * FROM Skillss ORDER BY name LIMIT 1;
				var q1 = db.Skills
					.OrderBy("it." + column)
					.AsEnumerable().Select(x => x.id);
					
				return q1.FirstOrDefault();
			}
			catch {
				return null;
			}
		}
		
		/// <summary>
		/// Descending order puts the highest value first.
		/// </summary>
		public Nullable<int> LastItem(string column) {
			try {
				if (!IsColumnName(column)) return null;
				//SELECT * FROM Skillss ORDER BY name DESC LIMIT 1;

				var q1 = db.Skills
					.OrderBy("it." + column + " DESC")
					.AsEnumerable().Select(x => x.id);
					
				return q1.FirstOrDefault();
			}
			catch {
				return null;
			}
		}
	}
}
