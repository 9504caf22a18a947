/*
 * Reads and writes Friends through one WorkEntities context, created per repository instance. Each
 * friend's Person is resolved from that same context before saving. Get and List can eager-load
 * named navigation paths. GetSelectList runs a value-name query against a table and column whose
 * names pass an identifier check.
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
    public class FriendsRepository : IFriendsRepository
    {
        readonly WorkEntities db = new WorkEntities();
        private static readonly Regex IdentifierPattern = new Regex("^[A-Za-z_][A-Za-z0-9_]*$");
        public object GetContext()
        {
            return db;
        }
        public Friends Create(Friends m)
        {
            // Loads the tracked Person matching the posted id, so the friend links to an existing
            // row. First throws if no person has that id.
            m.Person = db.Person.Where(x => x.id == m.Person.id).First();
            db.Attach(m.Person);
            db.AddToFriends(m);
            db.SaveChanges();
            return m;
        }

        public void Delete(Friends m)
        {
            // Reloads by id so the object deleted is the one this context tracks.
            Friends entity = Get(m.id);
            db.DeleteObject(entity);
            db.SaveChanges();
        }

        public void Edit(Friends m)
        {
            var entity = Get(m.id, "Person");
            // Swaps in the tracked Person only when the posted person id differs.
            // ApplyPropertyChanges then copies m's values onto the loaded entity.
            if(entity.Person.id!=m.Person.id)
                entity.Person = db.Person.Where(x => x.id == m.Person.id).First();
             db.ApplyPropertyChanges(entity.EntityKey.EntitySetName, m);
            db.SaveChanges();
        }
        public List<object> GetSelectList(string table, string column)
        {
            // Table and column are spliced into the query text. Only names made of letters, digits
            // and underscores, not starting with a digit, are accepted, and null throws the same
            // ArgumentException.
            if (table == null || column == null || !IdentifierPattern.IsMatch(table) || !IdentifierPattern.IsMatch(column))
                throw new ArgumentException("Invalid table or column name.");
            var tsql = string.Format("SELECT tb.id AS [Value], tb.[{0}] AS [Name] FROM WorkEntities.[{1}] As tb ORDER BY tb.[{0}]",column,table);
            ObjectQuery<Object> query = db.CreateQuery<Object>(tsql);

            // The results come back untracked by the context, and Distinct and ToList then run in
            // memory.
            return query.Execute(MergeOption.NoTracking).Distinct().ToList();
        }

        public Friends Get(int id)
        {
            return db.Friends
                .Where(c => c.id == id).FirstOrDefault();
        }

        public Friends Get(int id, string includeTable)
        {
            return db.Friends.Include(includeTable)
                .Where(c => c.id == id).FirstOrDefault();
        }

        public Friends Get(int id, string[] includeTables)
        {
            // Chains one Include per path, so an empty array loads no related data.
            ObjectQuery<Friends> result = db.Friends;
            foreach (var table in includeTables)
            {
                result = result.Include(table);
            }
            return result
                .Where(c => c.id == id).FirstOrDefault();
        }

        public IQueryable<Friends> List()
        {
            return db.Friends.Select(c => c);
        }

        public IQueryable<Friends> List(string includeTable)
        {

            return db.Friends.Include(includeTable).Select(c => c);
        }

        public IQueryable<Friends> List(string[] includeTables)
        {
            ObjectQuery<Friends> result = db.Friends;
            foreach (var table in includeTables)
            {
                result = result.Include(table);
            }
            return result.Select(c => c);
        }


    }
}
