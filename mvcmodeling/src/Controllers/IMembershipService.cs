/*
 * Contract for account checks: a minimum password length, credential validation, user creation
 * that reports a MembershipCreateStatus, and password change that reports success.
 */
#region Using Directives
using System.Web.Security;
#endregion
namespace mvcmodeling.Controllers
{
    public interface IMembershipService
    {
        int MinPasswordLength { get; }

        bool ValidateUser(string userName, string password);
        MembershipCreateStatus CreateUser(string userName, string password, string email);
        bool ChangePassword(string userName, string oldPassword, string newPassword);
    }
}
