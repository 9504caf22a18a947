/*
 * Empty class that declares no fields, methods or constructors.
 */
using System.Web;
using System.Web.Security;

namespace mvcmodeling.T4.Models.Friends{
    public class FriendsService
    {
    }
}
