/*
 * Adapts an MVC ModelStateDictionary to IValidationDictionary. AddError writes into the dictionary
 * passed to the constructor, and IsValid reads that dictionary's state, so errors added here
 * appear in that same ModelState.
 */
using System.Web.Mvc;

namespace mvcmodeling.Models.T4.Validation{

    public class ModelStateWrapper : IValidationDictionary
    {
        private readonly ModelStateDictionary _modelState;

        public ModelStateWrapper(ModelStateDictionary modelState)
        {
            _modelState = modelState;
        }

        public void AddError(string key, string errorMessage)
        {
            _modelState.AddModelError(key, errorMessage);
        }

        public bool IsValid
        {
            get { return _modelState.IsValid; }
        }
    }
}
