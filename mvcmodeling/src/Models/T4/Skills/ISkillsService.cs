/*
 * Contract for Skills operations returning bool from Validate, Create, Delete and Edit, plus Get
 * for one entity by id and List as a query.
 */
using System.Linq;
using System.Web;
using System.Web.Security;

namespace mvcmodeling.Models.T4.Skills{
    public interface ISkillsService
    {
        bool Validate(mvcmodeling.Models.Skills ToValidate);
        bool Create(mvcmodeling.Models.Skills p);
        bool Delete(mvcmodeling.Models.Skills p);
        bool Edit(mvcmodeling.Models.Skills p);
        mvcmodeling.Models.Skills Get(int id);
        IQueryable<mvcmodeling.Models.Skills> List();
    }
}
