/*
 * Wraps Skills access in a WorkEntities context held for the repository's lifetime. Get finds a
 * row by id, and Delete and Edit use it to reach the tracked instance before saving.
 */
using System.Linq;

namespace mvcmodeling.Models.T4.Skills{

    public class SkillsRepository : ISkillsRepository
    {
        private readonly WorkEntities db = new WorkEntities();

        public mvcmodeling.Models.Skills Create(mvcmodeling.Models.Skills m)
        {
            db.AddToSkills(m);
            db.SaveChanges();
            return m;
        }

        public void Delete(mvcmodeling.Models.Skills m)
        {
            var original = Get(m.id);
            db.DeleteObject(original);
            db.SaveChanges();
        }

        public void Edit(mvcmodeling.Models.Skills m)
        {
            // If no Skills row has m.id, original is null and the EntityKey access throws a
            // NullReferenceException.
            var original = Get(m.id);
            db.ApplyPropertyChanges(original.EntityKey.EntitySetName, m);
            db.SaveChanges();
        }

        public mvcmodeling.Models.Skills Get(int id)
        {
            return db.Skills.Where(c => c.id == id).FirstOrDefault();
        }

        public IQueryable<mvcmodeling.Models.Skills> List()
        {
            return from c in db.Skills
                select c;
        }
    }
}
