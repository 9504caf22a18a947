/*
 * Defines the Job entity for Entity Framework's EntityObject model, with validation attributes
 * taken from JobMetadata through MetadataType. Each scalar setter reports the change as starting,
 * checks the value with StructuralObject.SetValidValue, stores it in its backing field and then
 * reports the change as done, so the object's change tracking sees every edit. The Messages
 * navigation property holds no field; it reads and sets the related collection through the
 * entity's RelationshipManager under the "WorkModel.FK_Messages_Job" relationship.
 */
namespace mvcmodeling.Models
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.Data.Entity.Core.Objects.DataClasses;
    using System.Xml.Serialization;
    using System.Runtime.Serialization;

    /// <summary>
    /// The job.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="WorkModel", Name="Job")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    [MetadataType(typeof(JobMetadata))]
    public class Job : EntityObject
    {
        /// <summary>
        /// Create a new Job object.
        /// </summary>
        /// <param name="id">
        /// Initial value of the id property.
        /// </param>
        /// <param name="name">
        /// Initial value of the Name property.
        /// </param>
        /// <param name="location">
        /// Initial value of the Location property.
        /// </param>
        public static Job CreateJob(int id, string name, string location)
        {
            // The object initializer goes through the property setters, so id, Name and Location
            // are validated and reported like any later edit; Description and Pay keep their
            // defaults, null.
            return new Job {
                id = id, 
                Name = name, 
                Location = location                
           };
        }

        #region Primitive Properties

        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public int id
        {
            get
            {
                return this._id;
            }
            set
            {
                // Changing must be reported before the field is overwritten and Changed after it,
                // so the change tracker can see the old value before the new one replaces it.
                this.ReportPropertyChanging("id");
                this._id = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("id");
            }
        }
        private int _id;
    
        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public string Name
        {
            get
            {
                return this._Name;
            }
            set
            {
                this.ReportPropertyChanging("Name");
                // Passing false marks Name as not nullable, so setting it to null throws a
                // ConstraintException, which matches IsNullable=false on the attribute above.
                this._Name = StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged("Name");
            }
        }
        private string _Name;
    
        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string Description
        {
            get
            {
                return this._Description;
            }
            set
            {
                this.ReportPropertyChanging("Description");
                // Passing true lets Description be null, matching IsNullable=true, though
                // JobMetadata still marks it as Required for model validation.
                this._Description = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("Description");
            }
        }
        private string _Description;
    
        /// <summary>
        /// Gets or sets the location.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public string Location
        {
            get
            {
                return this._Location;
            }
            set
            {
                this.ReportPropertyChanging("Location");
                // As with Name, false makes a null Location throw instead of being stored.
                this._Location = StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged("Location");
            }
        }
        private string _Location;
    
        /// <summary>
        /// Gets or sets the pay.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<int> Pay
        {
            get
            {
                return this._Pay;
            }
            set
            {
                this.ReportPropertyChanging("Pay");
                // The Nullable<int> overload is used, so a null Pay is accepted, matching
                // IsNullable=true.
                this._Pay = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("Pay");
            }
        }
        private Nullable<int> _Pay;

        #endregion
        #region Navigation Properties

        /// <summary>
        /// Gets or sets the messages.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("WorkModel", "FK_Messages_Job", "Messages")]
        public EntityCollection<Messages> Messages
        {
            get
            {
                // Every read asks the relationship manager for the collection under this
                // relationship name and the "Messages" role, instead of reading a field of this
                // class.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Messages>("WorkModel.FK_Messages_Job", "Messages");
            }
            set
            {
                // A null assignment is ignored, so the current related collection stays in place;
                // only a non-null collection is passed on to InitializeRelatedCollection.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<Messages>("WorkModel.FK_Messages_Job", "Messages", value);
                }
            }
        }

        #endregion
    }
}
