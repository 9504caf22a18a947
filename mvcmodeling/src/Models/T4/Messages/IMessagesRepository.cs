/*
 * Storage contract for Messages: Create hands back the entity, Delete and Edit are void, Get looks
 * up by integer id, and List returns a query.
 */
using System.Linq;
using System.Collections.Generic;

namespace mvcmodeling.Models.T4.Messages{
    public interface IMessagesRepository
    {
        mvcmodeling.Models.Messages Create(mvcmodeling.Models.Messages m);
        void Delete(mvcmodeling.Models.Messages m);
        void Edit(mvcmodeling.Models.Messages m);
        mvcmodeling.Models.Messages Get(int id);
        IQueryable<mvcmodeling.Models.Messages> List();
    }
}
