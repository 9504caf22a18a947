/*
 * Reads and writes Skills through an Entity Framework WorkEntities context that each repository
 * instance creates and keeps. GetContext hands that context out so a service can query it too.
 * Create and Edit resolve the linked Person from the same context before saving, and GetSelectList
 * builds Value and Name pairs for drop-down lists.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity.Core.Objects;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Mvc;
namespace mvcmodeling.Models
{
    public class SkillsRepository : ISkillsRepository
    {
        private readonly WorkEntities db = new WorkEntities();
        
        public object GetContext()
        {
             return db;
        }

        // Insert/Delete/Update methods

        public Skills Create(Skills m)
        {
                // Replaces the incoming Person with the tracked one of the same id; First throws
                // if no such Person exists.
                m.Person = db.Person.Where(x=>x.id==m.Person.id).First();

                db.AttachTo("Person",m.Person);
                db.AddToSkills(m);
            
                db.SaveChanges();

                return m;
        }
        public void Delete(Skills m)
        {
                // Deletes the copy tracked by this context, found by id, not the instance passed
                // in.
                var entity = Get(m.id);
                db.DeleteObject(entity);
                db.SaveChanges();
                
        }
        public void Edit(Skills m)
        {
            var original_m = Get(m.id,"Person" );

            if (original_m.Person.id != m.Person.id) original_m.Person = db.Person.Where(x=>x.id==m.Person.id).First();

            // Copies the scalar values of m onto the loaded original, which SaveChanges then
            // writes; the Person link is set on the original above.
            db.ApplyPropertyChanges(original_m.EntityKey.EntitySetName, m);
            db.SaveChanges();
        }


        //  Select List
        public List<object> GetSelectList(string table, string column)
        {
            if (!IsIdentifier(table) || !IsIdentifier(column)) throw new ArgumentException("Invalid table or column name");

            // For table Person and column Name this reads SELECT tb.id AS [Value], tb.Name AS
            // [Name] FROM WorkEntities.Person As tb ORDER BY tb.Name. The aliases match the fields
            // the services' SelectList reads.
            string sql1 = String.Format("SELECT tb.id AS [Value], tb.{0} AS [Name] FROM WorkEntities.{1} As tb ORDER BY tb.{0}", column, table);

            var list = db.CreateQuery<object>(sql1);
          
            // NoTracking keeps the list rows out of the context's change tracking.
            return list.Execute(MergeOption.NoTracking).Distinct().ToList();
        }

        private static bool IsIdentifier(string name)
        {
            return name != null && Regex.IsMatch(name, @"^[A-Za-z_][A-Za-z0-9_]*$");
        }


        // Query Methods

        

        public Skills Get(int id)
        {
            
            return db.Skills.Where(c => c.id == id).FirstOrDefault();
        }
        public Skills Get(int id, string includeTable)
        {
            
            return db.Skills.Include(includeTable).Where(c => c.id == id).FirstOrDefault();
        }
        public Skills Get(int id,string[] includeTables)
        {
            var list = db.Skills;

            // Chains one Include per name; an empty array adds none.
            foreach(string includeTable in includeTables){          
                list = list.Include(includeTable);
            }
            
            return list.Where(c => c.id == id).FirstOrDefault();
        }


        public IQueryable<Skills> List()
        {
            return db.Skills.Select(c => c);
        }
        public IQueryable<Skills> List(string includeTable)
        {
            return db.Skills.Include(includeTable).Select(c => c);
        }

        public IQueryable<Skills> List(string[] includeTables)
        {
            var list = db.Skills;

            foreach (string includeTable in includeTables)
            {
                list = list.Include(includeTable);
            }

            return list.Select(c => c);
        }
    }
}
