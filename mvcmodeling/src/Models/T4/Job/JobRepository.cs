/*
 * Persists and queries Job entities through a WorkEntities context that lives as long as the
 * repository. Edit and Delete reload the row by id first, so they act on an object this context
 * tracks.
 */
using System.Linq;

namespace mvcmodeling.Models.T4.Job{

    public class JobRepository : IJobRepository
    {
        private readonly WorkEntities db = new WorkEntities();

        public mvcmodeling.Models.Job Create(mvcmodeling.Models.Job m)
        {
            db.AddToJob(m);
            db.SaveChanges();
            return m;
        }

        public void Delete(mvcmodeling.Models.Job m)
        {
            var original = Get(m.id);
            db.DeleteObject(original);
            db.SaveChanges();
        }

        public void Edit(mvcmodeling.Models.Job m)
        {
            var original = Get(m.id);
            db.ApplyPropertyChanges(original.EntityKey.EntitySetName, m);
            db.SaveChanges();
        }

        public mvcmodeling.Models.Job Get(int id)
        {
            // FirstOrDefault yields null when no Job has that id.
            return db.Job.Where(c => c.id == id).FirstOrDefault();
        }

        public IQueryable<mvcmodeling.Models.Job> List()
        {
            return from c in db.Job
                select c;
        }
    }
}
