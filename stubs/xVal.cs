// Stand-in for the xVal library's server-side rule errors (xVal.ServerSide), which no registry serves.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;

namespace xVal.ServerSide
{
    /// <summary>One rule that failed: the property it belongs to and its message.</summary>
    public class ErrorInfo
    {
        public string PropertyName { get; private set; }
        public string ErrorMessage { get; private set; }
        public object Object { get; private set; }

        public ErrorInfo(string propertyName, string errorMessage) : this(propertyName, errorMessage, null) { }

        public ErrorInfo(string propertyName, string errorMessage, object onObject)
        {
            PropertyName = propertyName;
            ErrorMessage = errorMessage;
            Object = onObject;
        }
    }

    /// <summary>Thrown when rules fail; carries every failed rule.</summary>
    public class RulesException : Exception
    {
        public IEnumerable<ErrorInfo> Errors { get; private set; }

        public RulesException(string propertyName, string errorMessage)
            : this(new[] { new ErrorInfo(propertyName, errorMessage) }) { }

        public RulesException(IEnumerable<ErrorInfo> errors)
        {
            Errors = errors.ToList();
        }
    }

    public static class RulesExceptionExtensions
    {
        /// <summary>Adds each error to modelState under prefix + "." + its property name.</summary>
        public static void AddModelStateErrors(this RulesException ex, ModelStateDictionary modelState, string prefix)
        {
            foreach (var error in ex.Errors)
            {
                string key = string.IsNullOrEmpty(prefix) ? error.PropertyName : prefix + "." + error.PropertyName;
                modelState.AddModelError(key, error.ErrorMessage);
            }
        }
    }
}
