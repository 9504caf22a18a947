namespace mvcmodeling.Models
{
    using System;
    using System.ComponentModel.DataAnnotations;

    /// <summary>
    /// The job metadata.
    /// </summary>
    public class JobMetadata
    {
        /// <summary>
        /// Gets or sets the id
        /// </summary>
        public int id { get; set; }
        
        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        [Required] 
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        [Required] 
        public string Description { get; set; }
        
        /// <summary>
        /// Gets or sets the location.
        /// </summary>
        [Required] 
        public string Location { get; set; }

        /// <summary>
        /// Gets or sets the pay.
        /// </summary>
        public Nullable<int> Pay { get; set; }
    }
}
