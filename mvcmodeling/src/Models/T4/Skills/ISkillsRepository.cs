/*
 * Storage contract for Skills: Create returns the entity, Delete and Edit are void, Get takes an
 * integer id, and List yields a query.
 */
using System.Linq;
using System.Collections.Generic;

namespace mvcmodeling.Models.T4.Skills{
    public interface ISkillsRepository
    {
        mvcmodeling.Models.Skills Create(mvcmodeling.Models.Skills m);
        void Delete(mvcmodeling.Models.Skills m);
        void Edit(mvcmodeling.Models.Skills m);
        mvcmodeling.Models.Skills Get(int id);
        IQueryable<mvcmodeling.Models.Skills> List();
    }
}
