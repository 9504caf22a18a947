/*
 * Person operations contract in which Validate, Create, Delete and Edit report success as bool,
 * with lookup of one entity by id and a queryable List.
 */
using System.Linq;
using System.Web;
using System.Web.Security;

namespace mvcmodeling.Models.T4.Person{
    public interface IPersonService
    {
        bool Validate(mvcmodeling.Models.Person ToValidate);
        bool Create(mvcmodeling.Models.Person p);
        bool Delete(mvcmodeling.Models.Person p);
        bool Edit(mvcmodeling.Models.Person p);
        mvcmodeling.Models.Person Get(int id);
        IQueryable<mvcmodeling.Models.Person> List();
    }
}
