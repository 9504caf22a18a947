using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using xVal.ServerSide;

namespace mvcmodeling.Models
{
    /// <summary>
    /// Runs the DataAnnotations rules of an entity. The attributes are read from the [MetadataType]
    /// class where the entity names one, and the values from the entity itself.
    /// </summary>
    public static class DataAnnotationsValidationRunner
    {
        public static IEnumerable<ErrorInfo> GetErrors(object instance)
        {
            var metadata = instance.GetType().GetCustomAttributes(typeof(MetadataTypeAttribute), true)
                .OfType<MetadataTypeAttribute>().FirstOrDefault();
            var rulesType = metadata != null ? metadata.MetadataClassType : instance.GetType();
            var values = TypeDescriptor.GetProperties(instance.GetType());

            return from PropertyDescriptor rulesProperty in TypeDescriptor.GetProperties(rulesType)
                   let valueProperty = values.Find(rulesProperty.Name, false)
                   where valueProperty != null
                   from attribute in rulesProperty.Attributes.OfType<ValidationAttribute>()
                   where !attribute.IsValid(valueProperty.GetValue(instance))
                   select new ErrorInfo(rulesProperty.Name, attribute.FormatErrorMessage(rulesProperty.Name), instance);
        }
    }
}
