/*
 * Wraps a Friends repository in a success-or-failure API, where each write returns a bool instead
 * of throwing. Create and Edit first check the validation dictionary given at construction and
 * reach the repository only when it reports valid. Delete goes straight to the repository. Get and
 * List pass along the repository's results unchanged, with no validation or exception handling.
 */
using System.Web;
using System.Web.Security;
using mvcmodeling.Models.T4.Friends;
using mvcmodeling.Models.T4.Validation;

namespace mvcmodeling.Models.T4.Friends
{
    public class FriendsService : IFriendsService
    {

        private readonly IValidationDictionary _validationDictionary;
        private readonly IFriendsRepository _repository;

        /// <summary>
        /// Chains to the two-argument constructor with a newly created FriendsRepository, so each
        /// service built this way gets its own repository instance.
        /// </summary>
        public FriendsService(IValidationDictionary validationDictionary) : this(validationDictionary, new FriendsRepository())
        {
        }

        public FriendsService(IValidationDictionary validationDictionary, IFriendsRepository repository)
        {
            _validationDictionary = validationDictionary;
            _repository = repository;
        }

        /// <summary>
        /// The result depends only on the dictionary's IsValid; the entity argument is not read.
        /// </summary>
        public bool Validate(mvcmodeling.Models.Friends ToValidate)
        {
            return _validationDictionary.IsValid;
        }

        public bool Create(mvcmodeling.Models.Friends p)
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

        public bool Delete(mvcmodeling.Models.Friends p)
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

        public bool Edit(mvcmodeling.Models.Friends p)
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

        public mvcmodeling.Models.Friends Get(int id)
        {
            return _repository.Get(id);
        }

        public System.Linq.IQueryable<mvcmodeling.Models.Friends> List()
        {
            return _repository.List();
        }

    }

}
