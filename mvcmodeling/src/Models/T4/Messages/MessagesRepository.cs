/*
 * Repository for Messages over a private WorkEntities context. Create adds and saves at once,
 * while Delete and Edit look the row up through Get, so changes apply to the context's own
 * instance.
 */
using System.Linq;

namespace mvcmodeling.Models.T4.Messages{

    public class MessagesRepository : IMessagesRepository
    {
        private readonly WorkEntities db = new WorkEntities();

        public mvcmodeling.Models.Messages Create(mvcmodeling.Models.Messages m)
        {
            db.AddToMessages(m);
            db.SaveChanges();
            return m;
        }

        public void Delete(mvcmodeling.Models.Messages m)
        {
            var original = Get(m.id);
            db.DeleteObject(original);
            db.SaveChanges();
        }

        public void Edit(mvcmodeling.Models.Messages m)
        {
            var original = Get(m.id);
            // Property values from m overwrite those of the tracked row in its entity set, and
            // SaveChanges then writes them.
            db.ApplyPropertyChanges(original.EntityKey.EntitySetName, m);
            db.SaveChanges();
        }

        public mvcmodeling.Models.Messages Get(int id)
        {
            return db.Messages.Where(c => c.id == id).FirstOrDefault();
        }

        public IQueryable<mvcmodeling.Models.Messages> List()
        {
            return from c in db.Messages
                select c;
        }
    }
}
