/*
 * Adapts an MVC ModelStateDictionary to IValidationDictionary, so errors added through it go
 * straight into the controller's model state.
 */
using System.Data.Entity.Core.Objects;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Linq.Expressions;
using System.Web;
using System.Web.Mvc;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Configuration.Provider;
using System.Xml.Serialization;
using mvcmodeling.Controllers;
using xVal.ServerSide;

namespace mvcmodeling.Models.Validation
{
	public class ModelStateWrapper : IValidationDictionary
	{
		private readonly ModelStateDictionary _modelState;

		public ModelStateWrapper(ModelStateDictionary modelState)
		{
			_modelState = modelState;
		}
		#region IValidationDictionary Members

		public void AddError(string key, string errorMessage)
		{
			// Any error added makes IsValid false until the model state is cleared.
			_modelState.AddModelError(key, errorMessage);
		}

		public bool IsValid
		{
			get { return _modelState.IsValid; }
		}
		#endregion
	}
}
