/*
 * Storage contract for Person: Create returns the entity, Delete and Edit return nothing, Get
 * finds by integer id, and List returns a query.
 */
using System.Linq;
using System.Collections.Generic;

namespace mvcmodeling.Models.T4.Person{
    public interface IPersonRepository
    {
        mvcmodeling.Models.Person Create(mvcmodeling.Models.Person m);
        void Delete(mvcmodeling.Models.Person m);
        void Edit(mvcmodeling.Models.Person m);
        mvcmodeling.Models.Person Get(int id);
        IQueryable<mvcmodeling.Models.Person> List();
    }
}
