/*
 * Mediates between callers and an ISkillsRepository for Skills entities, turning repository writes
 * into bool results. Its only state is the two readonly references set in the constructor. Create
 * and Edit validate first and then write inside a try, so a failed validation and a failed write
 * both return false and cannot be told apart from the return value. Delete has no validation step,
 * and Get and List return the repository's results directly.
 */
using System.Web;
using System.Web.Security;
using mvcmodeling.Models.T4.Skills;
using mvcmodeling.Models.T4.Validation;

namespace mvcmodeling.Models.T4.Skills
{
    public class SkillsService : ISkillsService
    {

        private readonly IValidationDictionary _validationDictionary;
        private readonly ISkillsRepository _repository;

        public SkillsService(IValidationDictionary validationDictionary) : this(validationDictionary, new SkillsRepository())
        {
        }

        public SkillsService(IValidationDictionary validationDictionary, ISkillsRepository repository)
        {
            _validationDictionary = validationDictionary;
            _repository = repository;
        }

        /// <summary>
        /// Returns the dictionary's IsValid as it stands at call time; the Skills argument is
        /// unused.
        /// </summary>
        public bool Validate(mvcmodeling.Models.Skills ToValidate)
        {
            return _validationDictionary.IsValid;
        }

        public bool Create(mvcmodeling.Models.Skills p)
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

        public bool Delete(mvcmodeling.Models.Skills p)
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

        public bool Edit(mvcmodeling.Models.Skills p)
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

        public mvcmodeling.Models.Skills Get(int id)
        {
            return _repository.Get(id);
        }

        public System.Linq.IQueryable<mvcmodeling.Models.Skills> List()
        {
            // The IQueryable is returned as is, so callers may compose further query operators on
            // it.
            return _repository.List();
        }

    }

}
