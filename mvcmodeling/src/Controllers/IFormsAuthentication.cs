/*
 * Contract for signing a user in by name, optionally with a persistent cookie, and signing out.
 */
#region Using Directives
using System.Web;
using System.Web.Security;
#endregion
namespace mvcmodeling.Controllers
{
    public interface IFormsAuthentication
    {
        void SignIn(string userName, bool createPersistentCookie);
        void SignOut();
    }
}
