/*
 * Carries the validation attributes that Messages takes through MetadataType; Created, Message and
 * Subject are required.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace mvcmodeling.Models {

	public class MessagesMetadata {
        public int id { get; set; }
        [Required]public System.DateTime Created { get; set; }
        [Required]public string Message { get; set; }
        [Required]public string Subject { get; set; }
	}
}
