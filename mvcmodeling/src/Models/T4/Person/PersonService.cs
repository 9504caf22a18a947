/*
 * Coordinates validation and persistence for Person entities. A caller passes in the validation
 * dictionary it uses and, optionally, a repository. The service reads that dictionary's IsValid
 * before Create and Edit and, when it is true, forwards the entity to the repository. Each write
 * reports true only if the repository call returned without throwing, while Get and List are plain
 * pass-throughs.
 */
using System.Web;
using System.Web.Security;
using mvcmodeling.Models.T4.Person;
using mvcmodeling.Models.T4.Validation;

namespace mvcmodeling.Models.T4.Person
{
    public class PersonService : IPersonService
    {

        private readonly IValidationDictionary _validationDictionary;
        private readonly IPersonRepository _repository;

        /// <summary>
        /// Without an explicit repository, a new PersonRepository is created for each service
        /// instance.
        /// </summary>
        public PersonService(IValidationDictionary validationDictionary) : this(validationDictionary, new PersonRepository())
        {
        }

        public PersonService(IValidationDictionary validationDictionary, IPersonRepository repository)
        {
            _validationDictionary = validationDictionary;
            _repository = repository;
        }

        public bool Validate(mvcmodeling.Models.Person ToValidate)
        {
            return _validationDictionary.IsValid;
        }

        public bool Create(mvcmodeling.Models.Person p)
        {
            if (!Validate(p))
                return false;

            try
            {
                _repository.Create(p);
            }
            catch
            {
                return false;
            }
            return true;
        }

        public bool Delete(mvcmodeling.Models.Person p)
        {
            try
            {
                _repository.Delete(p);
            }
            catch
            {
                return false;
            }
            return true;
        }

        public bool Edit(mvcmodeling.Models.Person p)
        {
            // Validate runs before the try, so a false result at this point means the repository
            // was never called.
            if (!Validate(p))
                return false;

            try
            {
                // Any exception the repository throws while editing is swallowed by the catch
                // below and reported as false.
                _repository.Edit(p);
            }
            catch
            {
                return false;
            }
            return true;
        }

        public mvcmodeling.Models.Person Get(int id)
        {
            return _repository.Get(id);
        }

        public System.Linq.IQueryable<mvcmodeling.Models.Person> List()
        {
            return _repository.List();
        }

    }

}
