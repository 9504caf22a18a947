/*
 * Puts a bool-returning front over a Job repository. The validation dictionary and repository are
 * fixed at construction and shared by every call. Create and Edit return false without touching
 * the repository when the dictionary is not valid, and also return false when the repository
 * throws. Delete has only the second check, and Get and List forward to the repository as they
 * are.
 */
using System.Web;
using System.Web.Security;
using mvcmodeling.Models.T4.Job;
using mvcmodeling.Models.T4.Validation;

namespace mvcmodeling.Models.T4.Job
{
    public class JobService : IJobService
    {

        private readonly IValidationDictionary _validationDictionary;
        private readonly IJobRepository _repository;

        public JobService(IValidationDictionary validationDictionary) : this(validationDictionary, new JobRepository())
        {
        }

        /// <summary>
        /// Neither argument is null-checked, and a null dictionary makes Create and Edit throw from
        /// Validate, outside their try blocks.
        /// </summary>
        public JobService(IValidationDictionary validationDictionary, IJobRepository repository)
        {
            _validationDictionary = validationDictionary;
            _repository = repository;
        }

        public bool Validate(mvcmodeling.Models.Job ToValidate)
        {
            return _validationDictionary.IsValid;
        }

        public bool Create(mvcmodeling.Models.Job p)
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

        public bool Delete(mvcmodeling.Models.Job p)
        {
            try
            {
                // No validation comes before the delete, so it runs even when the dictionary is
                // not valid.
                _repository.Delete(p);
            }
            catch
            {
                return false;
            }
            return true;
        }

        public bool Edit(mvcmodeling.Models.Job p)
        {
            if (!Validate(p))
                return false;

            try
            {
                _repository.Edit(p);
            }
            catch
            {
                return false;
            }
            return true;
        }

        public mvcmodeling.Models.Job Get(int id)
        {
            return _repository.Get(id);
        }

        public System.Linq.IQueryable<mvcmodeling.Models.Job> List()
        {
            return _repository.List();
        }

    }

}
