/*
 * Contract for Friends operations that report their outcome as bool: a Validate check plus Create,
 * Delete and Edit, with lookup by id and a queryable listing.
 */
using System.Linq;
using System.Web;
using System.Web.Security;

namespace mvcmodeling.Models.T4.Friends{
    public interface IFriendsService
    {
        bool Validate(mvcmodeling.Models.Friends ToValidate);
        bool Create(mvcmodeling.Models.Friends p);
        bool Delete(mvcmodeling.Models.Friends p);
        bool Edit(mvcmodeling.Models.Friends p);
        mvcmodeling.Models.Friends Get(int id);
        IQueryable<mvcmodeling.Models.Friends> List();
    }
}
