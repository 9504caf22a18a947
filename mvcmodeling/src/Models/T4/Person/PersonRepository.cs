/*
 * Creates, reads, updates and deletes Person entities with one WorkEntities context per
 * repository. Each write calls SaveChanges immediately, and Edit and Delete resolve the stored row
 * by m.id before changing it.
 */
using System.Linq;

namespace mvcmodeling.Models.T4.Person{

    public class PersonRepository : IPersonRepository
    {
        private readonly WorkEntities db = new WorkEntities();

        public mvcmodeling.Models.Person Create(mvcmodeling.Models.Person m)
        {
            db.AddToPerson(m);
            db.SaveChanges();
            return m;
        }

        public void Delete(mvcmodeling.Models.Person m)
        {
            var original = Get(m.id);
            db.DeleteObject(original);
            db.SaveChanges();
        }

        public void Edit(mvcmodeling.Models.Person m)
        {
            var original = Get(m.id);
            db.ApplyPropertyChanges(original.EntityKey.EntitySetName, m);
            db.SaveChanges();
        }

        public mvcmodeling.Models.Person Get(int id)
        {
            return db.Person.Where(c => c.id == id).FirstOrDefault();
        }

        public IQueryable<mvcmodeling.Models.Person> List()
        {
            // The query is deferred: it runs against this context only when the caller enumerates
            // it.
            return from c in db.Person
                select c;
        }
    }
}
