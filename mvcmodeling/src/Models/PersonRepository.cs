/*
 * Gives callers access to Person rows through one private entity context, and Create, Edit and
 * Delete each save at once with SaveChanges. Get and List accept navigation path names for
 * Include, so related rows load in the same query. GetSelectList rejects any table or column name
 * that is not a plain identifier, then splices both into Entity SQL.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Data.Entity.Core.Objects;
using System.Text.RegularExpressions;

namespace mvcmodeling.Models
{ 
    public class PersonRepository : IPersonRepository
    {
		private readonly WorkEntities db = new WorkEntities();

		public object GetContext()
		{
		    return db;
		}

        public Person Create(Person m)
        {
			db.AddToPerson(m);
				db.SaveChanges();	
            return m;
        }

        public void Delete(Person m)
        {
            // Delete acts on the copy loaded by id, so m only needs a matching id; other values on
            // m are ignored.
            Person item = Get(m.id);
			
			db.DeleteObject(item);
				db.SaveChanges();

        }

        public void Edit(Person m)
        {
            Person _m = Get(m.id);
				
			db.ApplyPropertyChanges(_m.EntityKey.EntitySetName, m); 
			db.SaveChanges();
		}
		
		public List<object> GetSelectList(string table, string column) {
			if (!IsIdentifier(table) || !IsIdentifier(column))
				throw new ArgumentException("Invalid table or column name.");
			// With table "Person" and column "name" this becomes SELECT tb.id AS [Value], tb.name
			// AS [Name] FROM WorkEntities.Person As tb ORDER BY tb.name.
			string queryString = string.Format("SELECT tb.id AS [Value], tb.{0} AS [Name] FROM WorkEntities.{1} As tb ORDER BY tb.{0}", column, table);
			ObjectQuery<object> objectQuery = db.CreateQuery<object>(queryString);
			return objectQuery.Execute(MergeOption.NoTracking).Distinct().ToList();
		}

		private static bool IsIdentifier(string name)
		{
			return name != null && Regex.IsMatch(name, @"^[A-Za-z_][A-Za-z0-9_]*$");
		}

        public Person Get(int id)
        {
			return db.Person.Where(c => c.id == id).FirstOrDefault();
        }
		
		public Person Get(int id, string includeTable)
		{
			return db.Person
				.Include(includeTable)
				.Where(c => c.id == id).FirstOrDefault();
		}
		
		public Person Get(int id, string[] includeTables)
		{
			ObjectQuery<Person> q = db.Person;
			// Include returns a new query, so each path is chained onto q; an empty array leaves
			// the plain entity set.
			foreach (string includeTable in includeTables)
			q = q.Include(includeTable);
			
			return q.Where(c => c.id == id).FirstOrDefault();
		}

        public IQueryable<Person> List()
        {
			return db.Person.Select(c => c);
        }
		
		public IQueryable<Person> List(string includeTable)
		{
			return db.Person.Include(includeTable).Select(c => c);
		}
		
		public IQueryable<Person> List(string[] includeTables)
		{
			ObjectQuery<Person> q = db.Person;
			foreach (string includeTable in includeTables)
			q = q.Include(includeTable);
			
			return q.Select(c => c);
		}

    }
}
