/*
 * In-memory store for kanban entities, keeping one list per supported type inside a Cache and
 * matching entries by Guid. Reads hand out deep clones, while writes stamp a timestamp, insert or
 * replace the caller's own instance, and raise the Status flag. Subclasses supply Sync and
 * Dispose.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace PortableKanban.Data
{
    public abstract class KanbanProvider : IDisposable
    {
        /// <summary>
        /// Compared by exact type in GetCachedList; since these fields are protected and mutable, a
        /// subclass that reassigns one changes which T reaches which list.
        /// </summary>
        protected Type _columnType = typeof(Column);
        protected Type _taskType = typeof(Task);
        protected Type _timeTrackType = typeof(TimeTrack);
        protected Type _personType = typeof(Person);
        protected Type _topicType = typeof(Topic);
        protected Type _tagType = typeof(Tag);
        protected Type _viewType = typeof(View);
        protected Type _userType = typeof(User);

        protected Cache _cache = new Cache();

        /// <summary>
        /// Set true by every successful write here, and nothing shown resets it; StoreAll reads it
        /// to stop early.
        /// </summary>
        protected bool _status;
        protected IWin32Window _owner;
        protected string _dataPath;

        public abstract void Sync();
        public abstract void Dispose();

        protected KanbanProvider(string dataPath, IWin32Window owner)
        {
            _dataPath = dataPath;
            _owner = owner;
        }

        /// <summary>
        /// Returns null for an unsupported type or an unknown id; the clone keeps caller edits out
        /// of the cache until they are stored.
        /// </summary>
        public virtual T Get<T>(Guid id) where T : class, IKanbanObject<T>, new()
        {
            var list = GetCachedList<T>();
            if (list == null) return null;
            var entity = list.Find(x => x.Id == id);
            return entity == null ? null : (T)entity.DeepClone();
        }

        /// <summary>
        /// Select is lazy, so clones are made only during enumeration and reflect the list at that
        /// moment; changing the list mid-enumeration throws InvalidOperationException.
        /// </summary>
        public virtual IEnumerable<T> GetAll<T>() where T : class, IKanbanObject<T>, new()
        {
            var list = GetCachedList<T>();
            if (list == null) return null;
            return list.Select(x => x.DeepClone());
        }

        /// <summary>
        /// Null input returns null and leaves Status untouched; otherwise the same instance, not a
        /// copy, enters the cache, so later edits to it show up there too.
        /// </summary>
        public virtual T Store<T>(T entity) where T : class, IKanbanObject<T>, new()
        {
            if (entity == null) return null;
            // UTC ticks, e.g. two stores of one entity give a larger value for the later one.
            entity.TimeStamp = DateTime.UtcNow.Ticks;
            UpdateCache(entity);
            _status = true;
            return entity;
        }

        /// <summary>
        /// Stops at the first entity after which _status is false, which only an overriding Store
        /// can cause; a null list throws.
        /// </summary>
        public virtual void StoreAll<T>(List<T> entities) where T : class, IKanbanObject<T>, new()
        {
            foreach (var entity in entities)
            {
                Store(entity);
                if (!_status) return;
            }
        }

        /// <summary>
        /// Sets Status even when no entry had that id, but not when T is unsupported.
        /// </summary>
        public virtual void Delete<T>(Guid id) where T : class, IKanbanObject<T>, new()
        {
            var list = GetCachedList<T>();
            if (list == null) return;
            list.RemoveAll(x => x.Id == id);
            _status = true;
        }

        public virtual void DeleteAll<T>(List<Guid> ids) where T : class, IKanbanObject<T>, new()
        {
            var list = GetCachedList<T>();
            if (list == null) return;
            // Contains scans ids once per cached entry, and duplicate ids are harmless; a null ids
            // list throws.
            list.RemoveAll(x => ids.Contains(x.Id));
            _status = true;
        }

        /// <summary>
        /// Returns the live cache list, not a copy, or null for any other T.
        /// </summary>
        protected List<T> GetCachedList<T>() where T : class, IKanbanObject<T>, new()
        {
            var type = typeof(T);
            if (type == _columnType)
                return (List<T>)(object)_cache.Columns;
            if (type == _taskType)
                return (List<T>)(object)_cache.Tasks;
            if (type == _timeTrackType)
                return (List<T>)(object)_cache.TimeTracks;
            if (type == _personType)
                return (List<T>)(object)_cache.Persons;
            if (type == _topicType)
                return (List<T>)(object)_cache.Topics;
            if (type == _tagType)
                return (List<T>)(object)_cache.Tags;
            if (type == _viewType)
                return (List<T>)(object)_cache.Views;
            if (type == _userType)
                return (List<T>)(object)_cache.Users;
            return null;
        }

        /// <summary>
        /// Replaces an entry with the same Id or appends a new one, so repeated stores keep at most
        /// one entry per Id.
        /// </summary>
        protected void UpdateCache<T>(T entity) where T : class, IKanbanObject<T>, new()
        {
            var list = GetCachedList<T>();
            if (list == null) return;
            var index = list.FindIndex(x => x.Id == entity.Id);
            if (index != -1)
                list[index] = entity;
            else
                list.Add(entity);
        }

        public bool Status
        {
            get { return _status; }
        }

        public string DataPath
        {
            get { return _dataPath; }
            private set { _dataPath = value; }
        }

        /// <summary>
        /// Takes an object type, ids and operation, the same shape as an UpdateMessage without its
        /// client id.
        /// </summary>
        public Action<Type, List<Guid>, UpdateMessage.UpdateOperation> OnUpdateMessage { get; set; }

        /// <summary>
        /// Every list starts empty, so GetCachedList returns a usable list for each supported type
        /// unless a setter assigns null.
        /// </summary>
        [Serializable]
        protected class Cache
        {
            public Cache()
            {
                Columns = new List<Column>();
                Tasks = new List<Task>();
                TimeTracks = new List<TimeTrack>();
                Persons = new List<Person>();
                Topics = new List<Topic>();
                Tags = new List<Tag>();
                Views = new List<View>();
                Users = new List<User>();
            }

            public List<Column> Columns { get; set; }
            public List<Task> Tasks { get; set; }
            public List<TimeTrack> TimeTracks { get; set; }
            public List<Person> Persons { get; set; }
            public List<Topic> Topics { get; set; }
            public List<Tag> Tags { get; set; }
            public List<View> Views { get; set; }
            public List<User> Users { get; set; }
        }
    }
}
