/*
 * Stores, updates, deletes and reads Uploads entities through its own entity context. Reads by id
 * end in FirstOrDefault, so they return null when no row matches. GetSelectList turns any named
 * entity set and column into a list of id/name records ordered by that column, after a pattern
 * check on both names.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Data.Entity.Core.Objects;
using System.Text.RegularExpressions;

namespace mvcmodeling.Models
{ 
    public class UploadsRepository : IUploadsRepository
    {
		private readonly WorkEntities db = new WorkEntities();

		public object GetContext()
		{
		    return db;
		}

        public Uploads Create(Uploads m)
        {
			db.AddToUploads(m);
				db.SaveChanges();	
            return m;
        }

        public void Delete(Uploads m)
        {
            Uploads item = Get(m.id);
			
			db.DeleteObject(item);
				db.SaveChanges();

        }

        public void Edit(Uploads m)
        {
            Uploads _m = Get(m.id);
				
			db.ApplyPropertyChanges(_m.EntityKey.EntitySetName, m); 
			db.SaveChanges();
		}
		
		public List<object> GetSelectList(string table, string column) {
			if (!IsIdentifier(table) || !IsIdentifier(column))
				throw new ArgumentException("Invalid table or column name.");
			string queryString = string.Format("SELECT tb.id AS [Value], tb.{0} AS [Name] FROM WorkEntities.{1} As tb ORDER BY tb.{0}", column, table);
			ObjectQuery<object> objectQuery = db.CreateQuery<object>(queryString);
			// NoTracking keeps these records out of the context; Distinct then runs in memory on
			// the records Execute returns.
			return objectQuery.Execute(MergeOption.NoTracking).Distinct().ToList();
		}

		/// <summary>
		/// Accepts only a letter or underscore followed by letters, digits or underscores, so
		/// "Uploads" passes while null, "1x" or "a.b" fail; these names go straight into query
		/// text.
		/// </summary>
		private static bool IsIdentifier(string name)
		{
			return name != null && Regex.IsMatch(name, @"^[A-Za-z_][A-Za-z0-9_]*$");
		}

        public Uploads Get(int id)
        {
			return db.Uploads.Where(c => c.id == id).FirstOrDefault();
        }
		
		public Uploads Get(int id, string includeTable)
		{
			return db.Uploads
				.Include(includeTable)
				.Where(c => c.id == id).FirstOrDefault();
		}
		
		public Uploads Get(int id, string[] includeTables)
		{
			ObjectQuery<Uploads> q = db.Uploads;
			foreach (string includeTable in includeTables)
			q = q.Include(includeTable);
			
			return q.Where(c => c.id == id).FirstOrDefault();
		}

        public IQueryable<Uploads> List()
        {
			// The IQueryable has not run yet; enumerate it while this repository's context is
			// still usable.
			return db.Uploads.Select(c => c);
        }
		
		public IQueryable<Uploads> List(string includeTable)
		{
			return db.Uploads.Include(includeTable).Select(c => c);
		}
		
		public IQueryable<Uploads> List(string[] includeTables)
		{
			ObjectQuery<Uploads> q = db.Uploads;
			foreach (string includeTable in includeTables)
			q = q.Include(includeTable);
			
			return q.Select(c => c);
		}

    }
}
