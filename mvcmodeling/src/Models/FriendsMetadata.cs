/*
 * Declares validation for Friends data: Created, Subject, Message and Status are required, while
 * id carries no rule.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Web;
using System.Web.Mvc;

namespace mvcmodeling.Models
{
    public class FriendsMetadata
    {
        public int id { get; set; }
        [Required]
        public DateTime Created { get; set; }
        [Required]
        public string Subject { get; set; }
        [Required]
        public string Message { get; set; }
        [Required]
        public string Status { get; set; }
    }
}
