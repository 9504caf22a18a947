/*
 * Storage contract for Job entities: Create returns the entity, Delete and Edit are void, Get
 * takes an integer id, and List yields a query.
 */
using System.Linq;
using System.Collections.Generic;

namespace mvcmodeling.Models.T4.Job{
    public interface IJobRepository
    {
        mvcmodeling.Models.Job Create(mvcmodeling.Models.Job m);
        void Delete(mvcmodeling.Models.Job m);
        void Edit(mvcmodeling.Models.Job m);
        mvcmodeling.Models.Job Get(int id);
        IQueryable<mvcmodeling.Models.Job> List();
    }
}
