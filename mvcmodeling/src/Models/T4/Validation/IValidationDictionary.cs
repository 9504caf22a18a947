/*
 * Records keyed error messages and reports overall validity through IsValid.
 */
namespace mvcmodeling.Models.T4.Validation{

    public interface IValidationDictionary
    {
        void AddError(string key, string errorMessage);
        bool IsValid { get; }
    }
}
