/*
 * Declares that Skill is required for validation, while id has no rule.
 */
using System.ComponentModel.DataAnnotations;
using System.Web;
using System.Web.Mvc;

namespace mvcmodeling.Models
{
    public class SkillsMetadata
    {
        public int id { get; set; }
        [Required]
        public string Skill { get; set; }
    }
}
