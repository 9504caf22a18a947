/*
 * Implements the job, person, friends and uploads repository interfaces over in-memory lists
 * instead of a database. Each keeps a List seeded in its constructor with number entries, with ids
 * starting at 0 and text fields such as Fake-Name-3. Create, Edit and Delete change that list
 * directly. Get finds the first entry with a matching id, and List exposes the live list as
 * IQueryable. The include-table arguments are ignored, and so are the GetSelectList table and
 * column: GetSelectList always returns the same eight value-name pairs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;

namespace mvcmodeling.Models
{
    /// <summary>
    /// Job repository over a private list. Each instance owns its own list, so two instances do not
    /// share changes.
    /// </summary>
    public class FakeJobRepository : IJobRepository
    {
        /// <summary>
        /// The live backing list. List() wraps it, so a query built earlier sees later additions
        /// when it is enumerated.
        /// </summary>
        private List<Job> _store;
        public int id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string Location { get; set; }
        public int? Pay { get; set; }

        /// <summary>
        /// Seeds ten jobs, with ids 0 to 9.
        /// </summary>
        public FakeJobRepository()
            : this(10)
        {
        }
        /// <summary>
        /// Seeds number jobs, and zero or a negative number leaves the store empty. With number 2
        /// it holds ids 0 and 1, named Fake-Name-0 and Fake-Name-1, each with Pay 12.
        /// </summary>
        public FakeJobRepository(int number)
        {
            _store = new List<Job>();
            for (int i = 0; i < number; i++)
            {
                _store.Add(new Job { id = i, Name = FieldBuilder("Name", i),
                    Description = FieldBuilder("Description", i),
                    Location = FieldBuilder("Location", i),
                    Pay = 12
                });
            }
        }

        /// <summary>
        /// Builds seed text as Fake-field-index, for example Fake-Location-4.
        /// </summary>
        private static string FieldBuilder(string name, int i)
        {
            return string.Format("Fake-{0}-{1}", name, i);
        }

        /// <summary>
        /// Returns the backing list itself, so changes made through it affect the repository.
        /// </summary>
        public object GetContext()
        {
            return _store;
        }

        /// <summary>
        /// Appends m as given without assigning an id. If the id is already in use, a duplicate is
        /// created, and Get never reaches past the first match.
        /// </summary>
        public Job Create(Job m)
        {
            if (m == null) throw new NullReferenceException();
            _store.Add(m);
            return m;
        }

        /// <summary>
        /// Removes the first element equal to m under the type's default equality. If none is
        /// equal, the list is unchanged.
        /// </summary>
        public void Delete(Job m)
        {
            if (m == null) throw new NullReferenceException();
            _store.Remove(m);
        }

        /// <summary>
        /// Replaces the first entry having m's id with m itself. For an id not in the list,
        /// FindIndex returns -1 and the indexer throws ArgumentOutOfRangeException.
        /// </summary>
        public void Edit(Job m)
        {
            if (m == null) throw new NullReferenceException();
            var item = _store.FindIndex(x => x.id == m.id);
            _store[item] = m;
        }

        /// <summary>
        /// Returns the first job with the id, or null when none matches.
        /// </summary>
        public Job Get(int id)
        {
            return _store.Find(x => x.id == id);
        }

        /// <summary>
        /// Ignores includeTables and matches on id alone.
        /// </summary>
        public Job Get(int id, string includeTables)
        {
            return _store.Find(x => x.id == id);
        }

        public Job Get(int id, string[] includeTables)
        {
            return _store.Find(x => x.id == id);
        }

        /// <summary>
        /// Wraps the live list, so the controller's OrderBy and paging run in memory over it.
        /// </summary>
        public IQueryable<Job> List()
        {
            return _store.AsQueryable();
        }

        public IQueryable<Job> List(string includeTable)
        {
            return _store.AsQueryable();
        }

        public IQueryable<Job> List(string[] includeTables)
        {
            return _store.AsQueryable();
        }
        /// <summary>
        /// Ignores table and column and returns eight anonymous objects with Value 1 to 8 and Name
        /// Name1 to Name8. These have the same Value and Name shape that
        /// FriendsRepository.GetSelectList selects.
        /// </summary>
        public List<object> GetSelectList(string table, string column)
        {
            List<object> list = new List<object> {
               new { Value = 1, Name = "Name1" },
               new { Value = 2, Name = "Name2" },
               new { Value = 3, Name = "Name3" },
               new { Value = 4, Name = "Name4" },
               new { Value = 5, Name = "Name5" },
               new { Value = 6, Name = "Name6" },
               new { Value = 7, Name = "Name7" },
                new { Value = 8, Name = "Name8" },
           };

            return list;
        }
    }

    /// <summary>
    /// Person repository with the same list-backed rules as the job one. It seeds Travel and Pay as
    /// 12, plus a Photo text.
    /// </summary>
    public class FakePersonRepository : IPersonRepository
    {
        private List<Person> _store;
        public int id { get; set; }
        public string Name { get; set; }
        public string Location { get; set; }
        public int? Travel { get; set; }
        public int? Pay { get; set; }
        public string Photo { get; set; }

        public FakePersonRepository()
            : this(10)
        {
        }
        /// <summary>
        /// With number 3, the store holds ids 0, 1 and 2, with Photo values such as Fake-Photo-2.
        /// </summary>
        public FakePersonRepository(int number)
        {
            _store = new List<Person>();
            for (int i = 0; i < number; i++)
            {
                _store.Add(new Person
                {
                    id = i,
                    Name = FieldBuilder("Name", i),
                    Location = FieldBuilder("Location", i),
                    Travel = 12,
                    Pay = 12,
                    Photo = FieldBuilder("Photo", i)
                });
            }
        }

        private static string FieldBuilder(string name, int i)
        {
            return string.Format("Fake-{0}-{1}", name, i);
        }

        public object GetContext()
        {
            return _store;
        }

        public Person Create(Person m)
        {
            if (m == null) throw new NullReferenceException();
            _store.Add(m);
            return m;
        }

        public void Delete(Person m)
        {
            if (m == null) throw new NullReferenceException();
            _store.Remove(m);
        }

        /// <summary>
        /// As in the job repository, an id not in the list gives index -1 and the indexer throws.
        /// </summary>
        public void Edit(Person m)
        {
            if (m == null) throw new NullReferenceException();
            var item = _store.FindIndex(x => x.id == m.id);
            _store[item] = m;
        }

        public Person Get(int id)
        {
            return _store.Find(x => x.id == id);
        }

        public Person Get(int id, string includeTables)
        {
            return _store.Find(x => x.id == id);
        }

        public Person Get(int id, string[] includeTables)
        {
            return _store.Find(x => x.id == id);
        }

        public IQueryable<Person> List()
        {
            return _store.AsQueryable();
        }

        public IQueryable<Person> List(string includeTable)
        {
            return _store.AsQueryable();
        }

        public IQueryable<Person> List(string[] includeTables)
        {
            return _store.AsQueryable();
        }
        /// <summary>
        /// Returns the same fixed eight pairs whatever table and column are passed.
        /// </summary>
        public List<object> GetSelectList(string table, string column)
        {
            List<object> list = new List<object> {
               new { Value = 1, Name = "Name1" },
               new { Value = 2, Name = "Name2" },
               new { Value = 3, Name = "Name3" },
               new { Value = 4, Name = "Name4" },
               new { Value = 5, Name = "Name5" },
               new { Value = 6, Name = "Name6" },
               new { Value = 7, Name = "Name7" },
                new { Value = 8, Name = "Name8" },
            };

            return list;
        }
    }

    /// <summary>
    /// Friends counterpart of FakeJobRepository, with the same store rules.
    /// </summary>
    public class FakeFriendsRepository : IFriendsRepository
    {
        private List<Friends> _store;

        public FakeFriendsRepository()
            : this(10)
        {
        }

        public FakeFriendsRepository(int number)
        {
            _store = new List<Friends>();
            for (int i = 0; i < number; i++)
            {
                // Each seeded entry takes the current time while the constructor runs, so all
                // Created values fall within that loop.
                _store.Add(new Friends
                {
                    id = i,
                    Created = DateTime.Now,
                    Subject = FieldBuilder("Subject", i),
                    Message = FieldBuilder("Message", i),
                    Status = FieldBuilder("Status", i)
                });
            }
        }

        private static string FieldBuilder(string name, int i)
        {
            return string.Format("Fake-{0}-{1}", name, i);
        }

        public object GetContext()
        {
            return _store;
        }

        public Friends Create(Friends m)
        {
            if (m == null) throw new NullReferenceException();
            _store.Add(m);
            return m;
        }

        public void Delete(Friends m)
        {
            if (m == null) throw new NullReferenceException();
            _store.Remove(m);
        }

        public void Edit(Friends m)
        {
            if (m == null) throw new NullReferenceException();
            // An unmatched id gives index -1, and the indexer throws.
            var item = _store.FindIndex(x => x.id == m.id);
            _store[item] = m;
        }

        public Friends Get(int id)
        {
            return _store.Find(x => x.id == id);
        }

        public Friends Get(int id, string includeTables)
        {
            return _store.Find(x => x.id == id);
        }

        public Friends Get(int id, string[] includeTables)
        {
            return _store.Find(x => x.id == id);
        }

        public IQueryable<Friends> List()
        {
            return _store.AsQueryable();
        }

        public IQueryable<Friends> List(string includeTable)
        {
            return _store.AsQueryable();
        }

        public IQueryable<Friends> List(string[] includeTables)
        {
            return _store.AsQueryable();
        }
        public List<object> GetSelectList(string table, string column)
        {
            List<object> list = new List<object> {
               new { Value = 1, Name = "Name1" },
               new { Value = 2, Name = "Name2" },
               new { Value = 3, Name = "Name3" },
               new { Value = 4, Name = "Name4" },
               new { Value = 5, Name = "Name5" },
               new { Value = 6, Name = "Name6" },
               new { Value = 7, Name = "Name7" },
                new { Value = 8, Name = "Name8" },
            };

            return list;
        }
    }

    /// <summary>
    /// Uploads counterpart of FakeJobRepository, with the same store rules.
    /// </summary>
    public class FakeUploadsRepository : IUploadsRepository
    {
        private List<Uploads> _store;

        public FakeUploadsRepository()
            : this(10)
        {
        }

        public FakeUploadsRepository(int number)
        {
            _store = new List<Uploads>();
            for (int i = 0; i < number; i++)
            {
                // Owner_id and size are fixed at 12 for every seeded upload. The text fields
                // follow the Fake-field-index pattern, such as Fake-mime-5.
                _store.Add(new Uploads
                {
                    id = i,
                    name = FieldBuilder("name", i),
                    thumbnail = FieldBuilder("thumbnail", i),
                    path = FieldBuilder("path", i),
                    tags = FieldBuilder("tags", i),
                    created = DateTime.Now,
                    shareStatus = FieldBuilder("shareStatus", i),
                    mime = FieldBuilder("mime", i),
                    Owner_id = 12,
                    size = 12,
                    thumbpath = FieldBuilder("thumbpath", i),
                    originalname = FieldBuilder("originalname", i)
                });
            }
        }

        private static string FieldBuilder(string name, int i)
        {
            return string.Format("Fake-{0}-{1}", name, i);
        }

        public object GetContext()
        {
            return _store;
        }

        public Uploads Create(Uploads m)
        {
            if (m == null) throw new NullReferenceException();
            _store.Add(m);
            return m;
        }

        public void Delete(Uploads m)
        {
            if (m == null) throw new NullReferenceException();
            _store.Remove(m);
        }

        public void Edit(Uploads m)
        {
            if (m == null) throw new NullReferenceException();
            // An unmatched id gives index -1, and the indexer throws.
            var item = _store.FindIndex(x => x.id == m.id);
            _store[item] = m;
        }

        public Uploads Get(int id)
        {
            return _store.Find(x => x.id == id);
        }

        public Uploads Get(int id, string includeTables)
        {
            return _store.Find(x => x.id == id);
        }

        public Uploads Get(int id, string[] includeTables)
        {
            return _store.Find(x => x.id == id);
        }

        public IQueryable<Uploads> List()
        {
            return _store.AsQueryable();
        }

        public IQueryable<Uploads> List(string includeTable)
        {
            return _store.AsQueryable();
        }

        public IQueryable<Uploads> List(string[] includeTables)
        {
            return _store.AsQueryable();
        }
        public List<object> GetSelectList(string table, string column)
        {
            List<object> list = new List<object> {
               new { Value = 1, Name = "Name1" },
               new { Value = 2, Name = "Name2" },
               new { Value = 3, Name = "Name3" },
               new { Value = 4, Name = "Name4" },
               new { Value = 5, Name = "Name5" },
               new { Value = 6, Name = "Name6" },
               new { Value = 7, Name = "Name7" },
                new { Value = 8, Name = "Name8" },
            };

            return list;
        }
    }
}
