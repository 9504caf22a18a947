using System.Text.RegularExpressions;

namespace mvcmodeling
{
    public static class Helpers
    {
        /// <summary>
        /// Turns a name into its URL slug: lower case, each run of other characters than letters
        /// and digits made one hyphen, none at either end. "John  Smith!" gives "john-smith".
        /// </summary>
        public static string PermaLink(string name)
        {
            return Regex.Replace((name ?? "").ToLowerInvariant(), "[^a-z0-9]+", "-").Trim('-');
        }
    }
}
