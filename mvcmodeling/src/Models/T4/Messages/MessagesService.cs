/*
 * Exposes create, edit, delete, get and list operations for Messages entities on top of an
 * IMessagesRepository, reporting write outcomes as true or false. Create and Edit, the writes that
 * change content, are gated by the IsValid flag of the injected validation dictionary, checked
 * before the repository call. Exceptions from repository writes are caught and turned into false,
 * while reads pass through whatever the repository does.
 */
using System.Web;
using System.Web.Security;
using mvcmodeling.Models.T4.Messages;
using mvcmodeling.Models.T4.Validation;

namespace mvcmodeling.Models.T4.Messages
{
    public class MessagesService : IMessagesService
    {

        private readonly IValidationDictionary _validationDictionary;
        private readonly IMessagesRepository _repository;

        public MessagesService(IValidationDictionary validationDictionary) : this(validationDictionary, new MessagesRepository())
        {
        }

        public MessagesService(IValidationDictionary validationDictionary, IMessagesRepository repository)
        {
            _validationDictionary = validationDictionary;
            _repository = repository;
        }

        public bool Validate(mvcmodeling.Models.Messages ToValidate)
        {
            return _validationDictionary.IsValid;
        }

        public bool Create(mvcmodeling.Models.Messages p)
        {
            if (!Validate(p))
                return false;

            // The bare catch takes every exception type, so callers learn only that the create
            // failed, not why.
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

        public bool Delete(mvcmodeling.Models.Messages p)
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

        public bool Edit(mvcmodeling.Models.Messages p)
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

        /// <summary>
        /// There is no try block here, so an exception from the repository's Get reaches the caller
        /// directly.
        /// </summary>
        public mvcmodeling.Models.Messages Get(int id)
        {
            return _repository.Get(id);
        }

        public System.Linq.IQueryable<mvcmodeling.Models.Messages> List()
        {
            return _repository.List();
        }

    }

}
