/*
 * Empty class with no members beyond the implicit default constructor.
 */
using System.Web;
using System.Web.Security;

namespace mvcmodeling.T4.Models.Job{
    public class JobService
    {
    }
}
