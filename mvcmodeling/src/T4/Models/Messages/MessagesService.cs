/*
 * Declares an empty class; it holds no state and has no methods.
 */
using System.Web;
using System.Web.Security;

namespace mvcmodeling.T4.Models.Messages{
    public class MessagesService
    {
    }
}
