/*
 * Storage contract for Friends: Create returns the entity, Delete and Edit return nothing, Get
 * finds by integer id, and List returns a query.
 */
using System.Linq;
using System.Collections.Generic;

namespace mvcmodeling.Models.T4.Friends{
    public interface IFriendsRepository
    {
        mvcmodeling.Models.Friends Create(mvcmodeling.Models.Friends m);
        void Delete(mvcmodeling.Models.Friends m);
        void Edit(mvcmodeling.Models.Friends m);
        mvcmodeling.Models.Friends Get(int id);
        IQueryable<mvcmodeling.Models.Friends> List();
    }
}
