/*
 * Keeps one WorkEntities context per repository for Messages rows and their Job and Person links.
 * Create and Edit replace the posted Job and Person with rows loaded from that context before
 * saving. Get and List build queries with optional Include paths, and List returns them unrun, so
 * they execute on this context when enumerated.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Data.Entity.Core.Objects;
using System.Text.RegularExpressions;

namespace mvcmodeling.Models
{
    public class MessagesRepository : IMessagesRepository
    {
        /// <summary>
        /// Shared by every method and handed out by GetContext, so services query the same context
        /// that this repository saves through.
        /// </summary>
        readonly WorkEntities db = new WorkEntities();
        private static readonly Regex IdentifierPattern = new Regex("^[A-Za-z_][A-Za-z0-9_]*$");
        public object GetContext()
        {
            return db;
        }
        public Messages Create(Messages m)
        {
            // Both are loaded before either is set: setting one adds m to the context with the
            // other still a posted stub, which would then be inserted as a new row.
            var job = db.Job.Where(x => x.id == m.Job.id).First();
            // Each First throws when no row has the posted id, so a missing Job or Person stops
            // Create before m is added.
            var person = db.Person.Where(x => x.id == m.Person.id).First();
            m.Job = null;
            m.Person = person;
            m.Job = job;
            db.AddToMessages(m);
            db.SaveChanges();
            return m;
        }

        public void Delete(Messages m)
        {
            // Deletes the row this context loads for m.id; when no row has that id, entity is null
            // and DeleteObject fails.
            Messages entity = Get(m.id);
            db.DeleteObject(entity);
            db.SaveChanges();
        }

        public void Edit(Messages m)
        {
            // Loads the row with both links so their ids can be compared; a link is reloaded only
            // when it is missing or changed, e.g. stored Job 3 and posted Job 5 loads Job 5.
            var entity = Get(m.id, new[] { "Job", "Person" });
            if (entity.Job == null || entity.Job.id != m.Job.id)
                entity.Job = db.Job.Where(x => x.id == m.Job.id).First();
            if (entity.Person == null || entity.Person.id != m.Person.id)
                entity.Person = db.Person.Where(x => x.id == m.Person.id).First();
             // Copies m's scalar values onto the tracked entity with m's key; the links were set
             // above because this copy covers scalar properties only.
             db.ApplyPropertyChanges(entity.EntityKey.EntitySetName, m);
            db.SaveChanges();
        }
        public List<object> GetSelectList(string table, string column)
        {
            // Both names are pasted into the query text, so each must be a letter or underscore
            // followed by letters, digits or underscores: 'Name' passes, 'Name]' throws.
            if (table == null || column == null || !IdentifierPattern.IsMatch(table) || !IdentifierPattern.IsMatch(column))
                throw new ArgumentException("Invalid table or column name.");
            var tsql = string.Format("SELECT tb.id AS [Value], tb.[{0}] AS [Name] FROM WorkEntities.[{1}] As tb ORDER BY tb.[{0}]",column,table);
            ObjectQuery<Object> query = db.CreateQuery<Object>(tsql);

            // Runs the query now, keeps its rows out of the shared context's tracking, and returns
            // them as a list.
            return query.Execute(MergeOption.NoTracking).Distinct().ToList();
        }

        public Messages Get(int id)
        {
            return db.Messages
                .Where(c => c.id == id).FirstOrDefault();
        }

        public Messages Get(int id, string includeTable)
        {
            return db.Messages.Include(includeTable)
                .Where(c => c.id == id).FirstOrDefault();
        }

        public Messages Get(int id, string[] includeTables)
        {
            // Adds each path in turn, so { "Job", "Person" } loads both links and an empty array
            // gives the plain query.
            ObjectQuery<Messages> result = db.Messages;
            foreach (var table in includeTables)
            {
                result = result.Include(table);
            }
            return result
                .Where(c => c.id == id).FirstOrDefault();
        }

        public IQueryable<Messages> List()
        {
            return db.Messages.Select(c => c);
        }

        public IQueryable<Messages> List(string includeTable)
        {

            return db.Messages.Include(includeTable).Select(c => c);
        }

        public IQueryable<Messages> List(string[] includeTables)
        {
            ObjectQuery<Messages> result = db.Messages;
            foreach (var table in includeTables)
            {
                result = result.Include(table);
            }
            return result.Select(c => c);
        }

    }
}
