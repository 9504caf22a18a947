/*
 * Maps the WorkModel Messages entity onto a change-tracked Entity Framework object with an id, a
 * creation time, message text and a subject, plus links to one Job and one Person. Each scalar
 * setter reports the change to the tracking infrastructure around storing the value. The link
 * properties go through the relationship manager rather than through fields. MessagesMetadata
 * supplies the validation attributes through MetadataType, and CreateMessages builds an instance
 * with the non-nullable values set.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace mvcmodeling.Models {
	//
	// Original Entity Object
   	[EdmEntityTypeAttribute(NamespaceName="WorkModel", Name="Messages")]
   	[Serializable()]
   	[DataContract(IsReference=true)]
   	[MetadataType(typeof(MessagesMetadata))]
	public class Messages : EntityObject {

        /// <summary>
        /// Marked as the entity key and non-nullable, so the id identifies the row the tracker
        /// works with.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMember()]
        public int id {
            get {
                return _id;
            }
            set {
                // Changing must be reported before the field is replaced and Changed after it, so
                // the tracker can record the old value and then mark the property modified.
                this.ReportPropertyChanging("id");
                this._id = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("id");
            }
        }
        private int _id;

        [EdmScalarPropertyAttribute(IsNullable=false)]
        [DataMember()]
        public System.DateTime Created {
            get {
                return _Created;
            }
            set {
                this.ReportPropertyChanging("Created");
                this._Created = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("Created");
            }
        }
        private System.DateTime _Created;
	
        [EdmScalarPropertyAttribute()]
        [DataMember()]
        public string Message {
            get {
                return _Message;
            }
            set {
                this.ReportPropertyChanging("Message");
                // The true argument lets null through, matching the nullable column; the
                // non-nullable setters above pass no such flag.
                this._Message = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("Message");
            }
        }
        private string _Message;

        [EdmScalarPropertyAttribute()]
        [DataMember()]
        public string Subject {
            get {
                return _Subject;
            }
            set {
                this.ReportPropertyChanging("Subject");
                this._Subject = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("Subject");
            }
        }
        private string _Subject;
        
      	#region Additional Code
        
		/// <summary>
		/// Navigation property for the FK_Messages_Job relationship; XmlIgnore and SoapIgnore keep
		/// XML and SOAP serialization from walking into the related Job, while DataMember still
		/// includes it for data contract serialization.
		/// </summary>
		[EdmRelationshipNavigationPropertyAttribute("WorkModel", "FK_Messages_Job", "Job")]
		[XmlIgnore()]
		[SoapIgnore()]
        [DataMember()]
        public mvcmodeling.Models.Job Job {
            get {
                // Reads the Value of the EntityReference held by the relationship manager; setting
                // Value links or unlinks the Job.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<mvcmodeling.Models.Job>("WorkModel.FK_Messages_Job", "Job").Value;
            }
            set {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<mvcmodeling.Models.Job>("WorkModel.FK_Messages_Job", "Job").Value = value;
            }
        }
        /// <summary>
        /// There are no comments for Job in the schema.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<mvcmodeling.Models.Job> JobReference {
            get {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<mvcmodeling.Models.Job>("WorkModel.FK_Messages_Job", "Job");
            }
            set {
                // A null reference is ignored, so assigning null cannot clear an existing
                // relationship; InitializeRelatedReference wires a reference object, such as one
                // produced by deserialization, into this entity.
                if ((value != null)) {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<mvcmodeling.Models.Job>("WorkModel.FK_Messages_Job", "Job", value);
                }
            }
        }
        
		/// <summary>
		/// Same pattern as Job, over the FK_Messages_Person relationship with the Person role.
		/// </summary>
		[EdmRelationshipNavigationPropertyAttribute("WorkModel", "FK_Messages_Person", "Person")]
		[XmlIgnore()]
		[SoapIgnore()]
        [DataMember()]
        public mvcmodeling.Models.Person Person {
            get {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<mvcmodeling.Models.Person>("WorkModel.FK_Messages_Person", "Person").Value;
            }
            set {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<mvcmodeling.Models.Person>("WorkModel.FK_Messages_Person", "Person").Value = value;
            }
        }

        /// <summary>
        /// Hidden from designers by Browsable(false); the setter likewise ignores null.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<mvcmodeling.Models.Person> PersonReference {
            get {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<mvcmodeling.Models.Person>("WorkModel.FK_Messages_Person", "Person");
            }
            set {
                if ((value != null)) {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<mvcmodeling.Models.Person>("WorkModel.FK_Messages_Person", "Person", value);
                }
            }
        }
        
		#endregion
		
        #region Factory Method
        
        /// <summary>
        /// Create a new Messages object.
        /// </summary>
        /// <param name="id">Initial value of the id property.</param>
        public static Messages CreateMessages(int id, System.DateTime created) {
            // Sets only id and Created, the two properties declared non-nullable; Message, Subject
            // and the links stay null.
            Messages item = new Messages();
            item.id = id;
            item.Created = created;
            return item;
        }
        
        #endregion
	}	
}
