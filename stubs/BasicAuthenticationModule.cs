// Sign-in stand-in: the project has no sign-in of its own, so this HTTP module signs in the user of
// an HTTP Basic header whose name and password match a user listed in Web.config, with that
// user's roles, and asks for Basic credentials when a request ends in 401.
// Web.config: <appSettings><add key="BasicAuthentication.Users" value="name:password:Role1,Role2;..." />
using System;
using System.Configuration;
using System.Linq;
using System.Security.Principal;
using System.Text;
using System.Web;

namespace Stubs
{
    public class BasicAuthenticationModule : IHttpModule
    {
        public void Init(HttpApplication application)
        {
            application.AuthenticateRequest += (sender, e) => SignIn(((HttpApplication)sender).Context);
            application.EndRequest += (sender, e) =>
            {
                var response = ((HttpApplication)sender).Context.Response;
                if (response.StatusCode == 401) response.AddHeader("WWW-Authenticate", "Basic realm=\"mvcmodeling\"");
            };
        }

        private static void SignIn(HttpContext context)
        {
            string header = context.Request.Headers["Authorization"];
            if (header == null || !header.StartsWith("Basic ", StringComparison.OrdinalIgnoreCase)) return;
            string credentials;
            try
            {
                credentials = Encoding.UTF8.GetString(Convert.FromBase64String(header.Substring(6).Trim()));
            }
            catch (FormatException)
            {
                return;
            }
            var user = (ConfigurationManager.AppSettings["BasicAuthentication.Users"] ?? "")
                .Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(entry => entry.Split(':'))
                .FirstOrDefault(entry => entry.Length == 3 && entry[0] + ":" + entry[1] == credentials);
            if (user != null)
                context.User = new GenericPrincipal(new GenericIdentity(user[0], "Basic"), user[2].Split(','));
        }

        public void Dispose() { }
    }
}
