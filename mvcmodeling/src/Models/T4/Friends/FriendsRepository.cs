/*
 * Stores and reads Friends rows through one WorkEntities context owned by each repository
 * instance. Delete and Edit first reload the row by id via Get, then act on that tracked object
 * and save.
 */
using System.Linq;

namespace mvcmodeling.Models.T4.Friends{

    public class FriendsRepository : IFriendsRepository
    {
        private readonly WorkEntities db = new WorkEntities();

        public mvcmodeling.Models.Friends Create(mvcmodeling.Models.Friends m)
        {
            db.AddToFriends(m);
            db.SaveChanges();
            return m;
        }

        public void Delete(mvcmodeling.Models.Friends m)
        {
            // Deletes the instance this context tracks for that id, not the object passed in.
            var original = Get(m.id);
            db.DeleteObject(original);
            db.SaveChanges();
        }

        public void Edit(mvcmodeling.Models.Friends m)
        {
            var original = Get(m.id);
            // Copies m's values onto the tracked row. If no row has m.id, original is null and
            // this line throws.
            db.ApplyPropertyChanges(original.EntityKey.EntitySetName, m);
            db.SaveChanges();
        }

        public mvcmodeling.Models.Friends Get(int id)
        {
            return db.Friends.Where(c => c.id == id).FirstOrDefault();
        }

        public IQueryable<mvcmodeling.Models.Friends> List()
        {
            return from c in db.Friends
                select c;
        }
    }
}
