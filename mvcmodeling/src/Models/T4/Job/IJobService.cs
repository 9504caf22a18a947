/*
 * Job operations contract in which Validate, Create, Delete and Edit each return a bool outcome,
 * alongside lookup by id and a queryable List.
 */
using System.Linq;
using System.Web;
using System.Web.Security;

namespace mvcmodeling.Models.T4.Job{
    public interface IJobService
    {
        bool Validate(mvcmodeling.Models.Job ToValidate);
        bool Create(mvcmodeling.Models.Job p);
        bool Delete(mvcmodeling.Models.Job p);
        bool Edit(mvcmodeling.Models.Job p);
        mvcmodeling.Models.Job Get(int id);
        IQueryable<mvcmodeling.Models.Job> List();
    }
}
