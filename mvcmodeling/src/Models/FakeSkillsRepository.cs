/*
 * Keeps Skills records in an in-memory list so ISkillsRepository callers can run without a
 * database. The constructor seeds the list, and every later call reads or changes that same list,
 * so a change made through one method shows up in the next. Lookups match on id, the include-table
 * arguments are ignored, and the select list is a fixed set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Entity.Core.Objects;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Web;
using System.Web.Mvc;
using System.ComponentModel.DataAnnotations;
using xVal.ServerSide;
using mvcmodeling.Models.Validation;

namespace mvcmodeling.Models {
	//Prototype Repository
	public class FakeSkillsRepository : ISkillsRepository {

		/// <summary>
		/// Holds every record; GetContext hands out this list object, and List wraps it as a
		/// queryable.
		/// </summary>
		List<Skills> _store;
		
	 	public int id { get; set; }
	 	public string Skill { get; set; }

		/// <summary>
		/// Seeds ten records, ids 0 to 9, named Fake-Skill-0 through Fake-Skill-9.
		/// </summary>
		public FakeSkillsRepository() : this(10) {
		}
		
		public FakeSkillsRepository(int number) {
			_store = new List<Skills>();
			
			for (int i = 0; i < number; i++) {
				_store.Add( new Skills{
					id = i, 
					Skill = FieldBuilder("Skill", i),
				});
			}
		}
		
    	private static string FieldBuilder(string name, int i) {
        	return String.Format("Fake-{0}-{1}", name, i);
    	}
		
		public object GetContext() {
			return _store;
		}
		
		public Skills Create(Skills m) {
			if (m == null) throw new NullReferenceException();
			_store.Add(m);
			return m;
		}

		public void Delete(Skills m) {
			if (m == null) throw new NullReferenceException();
			_store.Remove(m);
		}

		public void Edit(Skills m) {
			if (m == null) throw new NullReferenceException();
			// An id with no match gives -1, and the indexer then throws
			// ArgumentOutOfRangeException.
			int i = _store.FindIndex(x => x.id == m.id);
			_store[i] =  m;
		}

		public Skills Get(int id) {
			// Find returns the first record with that id, or null when none has it.
			return _store.Find(x => x.id == id);
		}

		public Skills Get(int id, string includeTables) {
			return _store.Find(x => x.id == id);
		}
		
		public Skills Get(int id, string[] includeTables) {
			return _store.Find(x => x.id == id);
		}	

		public IQueryable<Skills> List() {
			return _store.AsQueryable();
		}

		public IQueryable<Skills> List(string includeTable) {
			return _store.AsQueryable();
		}

		public IQueryable<Skills> List(string[] includeTables) {
			return _store.AsQueryable();
		}

		public List<object> GetSelectList(string table, string column) {
			// The same eight Value/Name pairs come back whatever table and column are passed.
			List<object> myList = new List<object>  { 
				new {Value=1,Name="Name1"},	
				new {Value=2,Name="Name2"},	
				new {Value=3,Name="Name3"},	
				new {Value=4,Name="Name4"},	
				new {Value=5,Name="Name5"},	
				new {Value=6,Name="Name6"},	
				new {Value=7,Name="Name7"},	
				new {Value=8,Name="Name8"},	
			};
			return myList;
		}
	}
}
