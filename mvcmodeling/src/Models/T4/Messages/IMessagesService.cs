/*
 * Contract for Messages operations: Validate, Create, Delete and Edit each answer with a bool,
 * while Get fetches one entity by id and List returns a query.
 */
using System.Linq;
using System.Web;
using System.Web.Security;

namespace mvcmodeling.Models.T4.Messages{
    public interface IMessagesService
    {
        bool Validate(mvcmodeling.Models.Messages ToValidate);
        bool Create(mvcmodeling.Models.Messages p);
        bool Delete(mvcmodeling.Models.Messages p);
        bool Edit(mvcmodeling.Models.Messages p);
        mvcmodeling.Models.Messages Get(int id);
        IQueryable<mvcmodeling.Models.Messages> List();
    }
}
