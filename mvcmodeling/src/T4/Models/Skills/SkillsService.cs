/*
 * Declares an empty class with no state, methods or explicit constructors.
 */
using System.Web;
using System.Web.Security;

namespace mvcmodeling.T4.Models.Skills{
    public class SkillsService
    {
    }
}
