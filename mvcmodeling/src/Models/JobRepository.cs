/*
 * Wraps one entity context, created with the repository and kept for its lifetime, to add, change,
 * delete and query Job rows. Edit and Delete first reload the row by id through Get, so the
 * context changes its own tracked copy rather than the caller's object. GetSelectList checks both
 * names, then builds an Entity SQL text query for id/name pairs. The List methods return deferred
 * queries that run only when enumerated, against the same context.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Data.Entity.Core.Objects;
using System.Text.RegularExpressions;

namespace mvcmodeling.Models
{ 
    public class JobRepository : IJobRepository
    {
		/// <summary>
		/// Every call on this instance shares this context, so entities fetched by one method stay
		/// tracked for later ones.
		/// </summary>
		private readonly WorkEntities db = new WorkEntities();

		public object GetContext()
		{
		    return db;
		}

        public Job Create(Job m)
        {
			db.AddToJob(m);
				db.SaveChanges();	
            return m;
        }

        public void Delete(Job m)
        {
            Job item = Get(m.id);
			
			db.DeleteObject(item);
				db.SaveChanges();

        }

        public void Edit(Job m)
        {
            Job _m = Get(m.id);
				
			// Copies scalar values from m onto the tracked row _m; if no row has m.id, _m is null
			// and reading EntityKey throws NullReferenceException.
			db.ApplyPropertyChanges(_m.EntityKey.EntitySetName, m); 
			db.SaveChanges();
		}
		
		public List<object> GetSelectList(string table, string column) {
			if (!IsIdentifier(table) || !IsIdentifier(column))
				throw new ArgumentException("Invalid table or column name.");
			string queryString = string.Format("SELECT tb.id AS [Value], tb.{0} AS [Name] FROM WorkEntities.{1} As tb ORDER BY tb.{0}", column, table);
			ObjectQuery<object> objectQuery = db.CreateQuery<object>(queryString);
			return objectQuery.Execute(MergeOption.NoTracking).Distinct().ToList();
		}

		private static bool IsIdentifier(string name)
		{
			return name != null && Regex.IsMatch(name, @"^[A-Za-z_][A-Za-z0-9_]*$");
		}

        public Job Get(int id)
        {
			return db.Job.Where(c => c.id == id).FirstOrDefault();
        }
		
		public Job Get(int id, string includeTable)
		{
			return db.Job
				.Include(includeTable)
				.Where(c => c.id == id).FirstOrDefault();
		}
		
		public Job Get(int id, string[] includeTables)
		{
			ObjectQuery<Job> q = db.Job;
			foreach (string includeTable in includeTables)
			q = q.Include(includeTable);
			
			return q.Where(c => c.id == id).FirstOrDefault();
		}

        public IQueryable<Job> List()
        {
			return db.Job.Select(c => c);
        }
		
		public IQueryable<Job> List(string includeTable)
		{
			return db.Job.Include(includeTable).Select(c => c);
		}
		
		public IQueryable<Job> List(string[] includeTables)
		{
			ObjectQuery<Job> q = db.Job;
			foreach (string includeTable in includeTables)
			q = q.Include(includeTable);
			
			return q.Select(c => c);
		}

    }
}
