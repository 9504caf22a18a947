using System.Data.Entity.Core.EntityClient;
using System.Data.Entity.Core.Objects;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Data.Entity.Core.Metadata.Edm;
using System.Xml.Serialization;

// EF6 reads the model of EntityObject classes from these attributes.
[assembly: EdmSchema]
[assembly: EdmRelationship("WorkModel", "FK_Messages_Job", "Job", RelationshipMultiplicity.ZeroOrOne, typeof(mvcmodeling.Models.Job), "Messages", RelationshipMultiplicity.Many, typeof(mvcmodeling.Models.Messages))]
[assembly: EdmRelationship("WorkModel", "FK_Messages_Person", "Person", RelationshipMultiplicity.ZeroOrOne, typeof(mvcmodeling.Models.Person), "Messages", RelationshipMultiplicity.Many, typeof(mvcmodeling.Models.Messages))]
[assembly: EdmRelationship("WorkModel", "FK_Skills_Person", "Person", RelationshipMultiplicity.ZeroOrOne, typeof(mvcmodeling.Models.Person), "Skills", RelationshipMultiplicity.Many, typeof(mvcmodeling.Models.Skills))]
[assembly: EdmRelationship("WorkModel", "FK_Friends_Person", "Person", RelationshipMultiplicity.ZeroOrOne, typeof(mvcmodeling.Models.Person), "Friends", RelationshipMultiplicity.Many, typeof(mvcmodeling.Models.Friends))]
[assembly: EdmRelationship("WorkModel", "FK_Friends_Person1", "Person", RelationshipMultiplicity.ZeroOrOne, typeof(mvcmodeling.Models.Person), "Friends", RelationshipMultiplicity.Many, typeof(mvcmodeling.Models.Friends))]

namespace mvcmodeling.Models {
    #region Contexts
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    public class WorkEntities : ObjectContext
    {

        #region Constructors
        
        /// <summary>
        /// Initializes a new WorkEntities object using the connection string found in the 'WorkEntities' section of the application configuration file.
        /// </summary>
        public WorkEntities() : base("name=WorkEntities", "WorkEntities") {
    
        }

        /// <summary>
        /// Initialize a new WorkEntities object.
        /// </summary>
        public WorkEntities(string connectionString) : base(connectionString, "WorkEntities")
        {
    
        }

        /// <summary>
        /// Initialize a new WorkEntities object.
        /// </summary>
        public WorkEntities(EntityConnection connection) : base(connection, "WorkEntities")
        {
    
        }

        #endregion
        #region ObjectSet Properties

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public ObjectQuery<Friends> Friends
        {
            get { return _Friends  ?? (_Friends = CreateQuery<Friends>("[Friends]", new ObjectParameter[0])); }
        }
        private ObjectQuery<Friends> _Friends;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public ObjectQuery<Job> Job
        {
            get { return _Job  ?? (_Job = CreateQuery<Job>("[Job]", new ObjectParameter[0])); }
        }
        private ObjectQuery<Job> _Job;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public ObjectQuery<Messages> Messages
        {
            get { return _Messages  ?? (_Messages = CreateQuery<Messages>("[Messages]", new ObjectParameter[0])); }
        }
        private ObjectQuery<Messages> _Messages;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public ObjectQuery<Person> Person
        {
            get { return _Person  ?? (_Person = CreateQuery<Person>("[Person]", new ObjectParameter[0])); }
        }
        private ObjectQuery<Person> _Person;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public ObjectQuery<Skills> Skills
        {
            get { return _Skills  ?? (_Skills = CreateQuery<Skills>("[Skills]", new ObjectParameter[0])); }
        }
        private ObjectQuery<Skills> _Skills;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public ObjectQuery<Uploads> Uploads
        {
            get { return _Uploads  ?? (_Uploads = CreateQuery<Uploads>("[Uploads]", new ObjectParameter[0])); }
        }
        private ObjectQuery<Uploads> _Uploads;

        #endregion
        #region AddTo Methods

        /// <summary>
        /// Method for adding a new object to the Friends EntitySet.
        /// </summary>
        public void AddToFriends(Friends friends) {
            base.AddObject("Friends", friends);
        }
    
        /// <summary>
        /// Method for adding a new object to the Job EntitySet.
        /// </summary>
        public void AddToJob(Job job) {
            base.AddObject("Job", job);
        }
    
        /// <summary>
        /// Method for adding a new object to the Messages EntitySet.
        /// </summary>
        public void AddToMessages(Messages messages) {
            base.AddObject("Messages", messages);
        }
    
        /// <summary>
        /// Method for adding a new object to the Person EntitySet.
        /// </summary>
        public void AddToPerson(Person person) {
            base.AddObject("Person", person);
        }
    
        /// <summary>
        /// Method for adding a new object to the Skills EntitySet.
        /// </summary>
        public void AddToSkills(Skills skills) {
            base.AddObject("Skills", skills);
        }
    
        /// <summary>
        /// Method for adding a new object to the Uploads EntitySet.
        /// </summary>
        public void AddToUploads(Uploads uploads) {
            base.AddObject("Uploads", uploads);
        }

        #endregion
    }
    

    #endregion
    

}
