namespace mvcmodeling.Models
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// The fakemessagesrepository class implments the imessagesrepository
    /// </summary>
    public class FakeMessagesRepository : IMessagesRepository
    {
        /// <summary>
        /// The _store.
        /// </summary>
        private List<Messages> _store;

        /// <summary>
        /// Initializes a new instance of the <see cref="FakeMessagesRepository"/> class.
        /// </summary>
        public FakeMessagesRepository()
            : this(10)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FakeMessagesRepository"/> class.
        /// </summary>
        /// <param name="number">
        /// The number.
        /// </param>
        public FakeMessagesRepository(int number)
        {
            // Messages live only in this instance's memory, so a new repository starts over with
            // its own seeded set.
            _store = new List<Messages>();

            // Seeds ids 0 to number-1, so the default of 10 gives ids 0 to 9. A zero or negative
            // number leaves the store empty.
            for (int i = 0; i < number; i++)
            {
                // Every seeded message gets the same construction-time timestamp.
                _store.Add(new Messages
                {
                    id = i,
                    Created = DateTime.Now,
                    Message = FieldBuilder("Message", i),   
                    Subject = FieldBuilder("Subject", i)
                });
            }
        }   

        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        public int id { get; set; }

        /// <summary>
        /// Gets or sets the created.
        /// </summary>
        public DateTime Created { get; set; }

        /// <summary>
        /// Gets or sets the message.
        /// </summary>
        public string Message { get; set; }

        /// <summary>
        /// Gets or sets the subject.
        /// </summary>
        public string Subject { get; set; }

        /// <summary>
        /// The field builder.
        /// </summary>
        /// <param name="name">
        /// The name.
        /// </param>
        /// <param name="i">
        /// The i.
        /// </param>
        private static string FieldBuilder(string name, int i) 
        {
            // For example, FieldBuilder("Subject", 3) gives "Fake-Subject-3".
            return string.Format("Fake-{0}-{1}", name, i); 
        }

        /// <summary>
        /// The get context.
        /// </summary>
        /// <returns>
        /// The context.
        /// </returns>
        public object GetContext()
        {
            // Returns the live list itself, so any change a caller makes to it changes the store.
            return _store;
        }

        /// <summary>
        /// The create.
        /// </summary>
        /// <param name="m">
        /// The m.
        /// </param>
        /// <returns>
        /// The <see cref="Messages"/>.
        /// </returns>
        public Messages Create(Messages m)
        {
            // A null message throws before the store is touched.
            if (m == null)
                throw new NullReferenceException();

            // The id is not checked for uniqueness. With duplicate ids, Get and Edit act only on
            // the first match.
            _store.Add(m);
            return m;
        }

        /// <summary>
        /// The delete.
        /// </summary>
        /// <param name="m">
        /// The m.
        /// </param>
        public void Delete(Messages m)
        {
            if (m == null)
                throw new NullReferenceException();

            // If no element matches, the store is left unchanged and no error is raised.
            _store.Remove(m);
        }

        /// <summary>
        /// The edit.
        /// </summary>
        /// <param name="m">
        /// The m.
        /// </param>
        /// <exception cref="NullReferenceException">
        /// </exception>
        public void Edit(Messages m)
        {
            if (m == null)
                throw new NullReferenceException();

            // FindIndex gives -1 when no id matches, and the indexer then throws
            // ArgumentOutOfRangeException.
            int index = _store.FindIndex(x => x.id == m.id);
            _store[index] = m;
        }

        /// <summary>
        /// The get.
        /// </summary>
        /// <param name="id">
        /// The id.
        /// </param>
        /// <returns>
        /// The <see cref="Messages"/>.
        /// </returns>
        public Messages Get(int id)
        {
            // Returns null when no message has this id.
            return _store.Find(x => x.id == id);
        }

        /// <summary>
        /// The get.
        /// </summary>
        /// <param name="id">
        /// The id.
        /// </param>
        /// <param name="includeTables">
        /// The include tables.
        /// </param>
        public Messages Get(int id, string includeTables)
        {
            // The include argument is ignored, so this returns the same result as Get(int).
            return _store.Find(x => x.id == id);
        }

        /// <summary>
        /// The get.
        /// </summary>
        /// <param name="id">
        /// The id.
        /// </param>
        /// <param name="includeTables">
        /// The include tables.
        /// </param>
        public Messages Get(int id, string[] includeTables)
        {
            return _store.Find(x => x.id == id);
        }

        /// <summary>
        /// The list.
        /// </summary>
        /// <returns>
        /// The <see cref="IQueryable"/>.
        /// </returns>
        public IQueryable<Messages> List()
        {
            // The query runs in memory over the live list, so messages added later show up in
            // results that are enumerated later.
            return _store.AsQueryable<Messages>();
        }

        /// <summary>
        /// The list.
        /// </summary>
        /// <param name="includeTable">
        /// The include table.
        /// </param>
        /// <returns>
        /// The <see cref="IQueryable"/>.
        /// </returns>
        public IQueryable<Messages> List(string includeTable)
        {
            return _store.AsQueryable<Messages>();
        }

        /// <summary>
        /// The list.
        /// </summary>
        /// <param name="includeTables">
        /// The include tables.
        /// </param>
        /// <returns>
        /// The <see cref="IQueryable"/>.
        /// </returns>
        public IQueryable<Messages> List(string[] includeTables)
        {
            return _store.AsQueryable<Messages>();
        }

        /// <summary>
        /// The table and column arguments are ignored. Every call builds a new list of the same
        /// eight anonymous items, with IDs 1 to 8 named "Name1" to "Name8".
        /// </summary>
        public List<object> GetSelectList(string table, string column)
        {
            List<object> l = new List<object>()
            {
                new { ID = 1, Name= "Name1" },
                new { ID = 2, Name= "Name2" },
                new { ID = 3, Name= "Name3" },
                new { ID = 4, Name= "Name4" },
                new { ID = 5, Name= "Name5" },
                new { ID = 6, Name= "Name6" },
                new { ID = 7, Name= "Name7" },
                new { ID = 8, Name= "Name8" }
            };

            return l;
        }
    }
}
