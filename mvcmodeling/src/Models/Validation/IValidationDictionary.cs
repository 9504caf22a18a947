/*
 * Declares a sink for keyed error messages plus an overall validity flag.
 */
using System.Web;

namespace mvcmodeling.Models.Validation
{
    public interface IValidationDictionary
    {
        void AddError(string key, string errorMessage);
        bool IsValid { get; }
    }
}
