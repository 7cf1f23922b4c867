/*
 * Holds one shared kanban facade that sends every read, write and delete for columns, tasks, time
 * tracks, persons, topics, tags, views and users through a single KanbanProvider; most members
 * return null or false, or do nothing, while no provider is attached. Load attaches a provider and
 * publishes the new object as Instance. Backup and Restore copy all records between that instance
 * and another provider by wiping the target and storing everything again in dependency order.
 * Deleting a column, task, person, topic, tag or user cascades by hand, checking the provider
 * Status after each step and stopping once it is false. UpdateSnapshot and SortTasks build the
 * filtered, ordered columns a view shows, new tasks get hex string sort keys placed between
 * neighbours, and AuthenticateUser sets the current user and role that the permission members
 * read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using System.Globalization;

namespace PortableKanban.Data
{
    public sealed class Kanban : IDisposable
    {
        /// <summary>
        /// Shared instance read by Instance and replaced by Load; volatile so the unlocked null
        /// check in Instance sees a fully published object.
        /// </summary>
        private static volatile Kanban _instance = null;
        /// <summary>
        /// Lock object guarding creation and replacement of _instance.
        /// </summary>
        private static object _syncRoot = new Object();
        /// <summary>
        /// One generator for the whole process, used only for the random byte steps in
        /// GetTaskSortOrder; seeded from the low 32 bits of the current tick count.
        /// </summary>
        private static Random _random = new Random((int)DateTime.Now.Ticks);

        /// <summary>
        /// Backing store for every record type. It is null until Load, Backup or Restore sets it
        /// and is set back to null by Dispose; nearly every member checks it first and returns
        /// early.
        /// </summary>
        private KanbanProvider _provider;

        /// <summary>
        /// Private, so objects come only from Instance, Load, Backup and Restore; each starts with
        /// no provider and no current user or view.
        /// </summary>
        private Kanban()
        {
            CurrentUserId = Guid.Empty;
            CurrentViewId = Guid.Empty;
        }

        /// <summary>
        /// Disposes the provider and clears the field, so a second call does nothing and later
        /// calls on this object take their no-provider paths.
        /// </summary>
        public void Dispose()
        {
            if (_provider != null)
            {
                _provider.Dispose();
                _provider = null;
            }
        }

        /// <summary>
        /// Lazily creates an empty Kanban with double-checked locking. An object made here has no
        /// provider, so its reads return null until Load replaces it with one that has a provider.
        /// </summary>
        public static Kanban Instance
        {
            get
            {
                if (_instance == null)
                {
                    lock (_syncRoot)
                    {
                        if (_instance == null)
                            _instance = new Kanban();
                    }
                }

                return _instance;
            }
        }

        /// <summary>
        /// False when no provider is attached, otherwise the provider's own Status; the cascading
        /// deletes read it after each step to decide whether to go on.
        /// </summary>
        public bool Status
        {
            get
            {
                if (_provider == null)
                    return false;

                return _provider.Status;
            }
        }

        #region Column

        /// <summary>
        /// Guid.Empty stands for no reference in task and view fields, so it returns null at once
        /// without asking the provider.
        /// </summary>
        public Column GetColumn(Guid id)
        {
            if (_provider == null)
                return null;

            if (id == Guid.Empty)
                return null;

            return _provider.Get<Column>(id);
        }

        /// <summary>
        /// A new list on each read, ordered by SortOrder; null without a provider.
        /// </summary>
        public List<Column> Columns
        {
            get
            {
                if (_provider == null)
                    return null;

                return _provider.GetAll<Column>().OrderBy(x => x.SortOrder).ToList();
            }
        }

        public void StoreColumn(Column value)
        {
            if (value == null)
                return;

            if (_provider == null)
                return;

            _provider.Store(value);
        }

        public void StoreColumns(List<Column> values)
        {
            if (_provider == null)
                return;

            _provider.StoreAll(values);
        }

        /// <summary>
        /// Deletes the column, then every task in it (DeleteTasks also removes their time tracks),
        /// then removes the id from each view's column list and stores those views again. Each
        /// stage runs only while Status is true, so a provider failure leaves the later stages
        /// undone. Example: deleting column C that holds tasks T1 and T2 removes C, T1, T2 and
        /// their tracks, and a view showing columns [A, C] is stored as [A].
        /// </summary>
        public void DeleteColumn(Guid id)
        {
            if (_provider == null)
                return;

            if (id == Guid.Empty)
                return;

            _provider.Delete<Column>(id);

            if (_provider.Status)
            {
                // Tasks is read again from the provider here, after the column itself is gone.
                List<Guid> ids = Tasks.Where(x => x.ColumnId == id).Select(x => x.Id).ToList();
                DeleteTasks(ids);
            }

            if (_provider.Status)
            {
                List<View> views = Views.Where(x => x.Columns.Contains(id)).ToList();

                // Views are stored one at a time, and the loop returns at the first store that
                // leaves Status false.
                foreach (var view in views)
                {
                    view.Columns.Remove(id);
                    StoreView(view);
                    if (_provider.Status == false)
                        return;
                }
            }
        }

        /// <summary>
        /// Batch form of DeleteColumn: one provider call deletes all the columns, then the task
        /// cascade runs once per column id and stops at the first failure, then each affected view
        /// drops every deleted id in one pass.
        /// </summary>
        public void DeleteColumns(List<Guid> ids)
        {
            if (_provider == null)
                return;

            _provider.DeleteAll<Column>(ids);

            if (_provider.Status)
            {
                foreach (Guid id in ids)
                {
                    List<Guid> tids = Tasks.Where(x => x.ColumnId == id).Select(x => x.Id).ToList();
                    DeleteTasks(tids);
                    if (_provider.Status == false)
                        break;
                }
            }

            if (_provider.Status)
            {
                // Selects views whose column list shares at least one id with ids.
                List<View> views = Views.Where(x => x.Columns.FindAll(y => ids.Contains(y)).ToList().Count > 0).ToList();

                foreach (var view in views)
                {
                    view.Columns.RemoveAll(x => ids.Contains(x));
                    StoreView(view);
                    if (_provider.Status == false)
                        return;
                }
            }
        }

        #endregion Column

        #region Task

        public Task GetTask(Guid id)
        {
            if (_provider == null) 
                return null;

            if (id == Guid.Empty)
                return null;

            return _provider.Get<Task>(id);
        }

        /// <summary>
        /// Returned in provider order, unsorted; the order shown on screen comes from SortTasks.
        /// </summary>
        public List<Task> Tasks
        {
            get
            {
                if (_provider == null)
                    return null;

                return _provider.GetAll<Task>().ToList();
            }
        }

        /// <summary>
        /// A task without a sort key gets one placed after the current largest stored key before it
        /// is stored, so new tasks land at the end of the manual order.
        /// </summary>
        public void StoreTask(Task value)
        {
            if (value == null)
                return;

            if (_provider == null)
                return;

            if (String.IsNullOrWhiteSpace(value.SortOrder))
                value.SortOrder = GetTaskSortOrder(null);

            _provider.Store(value);
        }

        /// <summary>
        /// Fills missing sort keys one task at a time. Each key is chosen from the stored tasks
        /// only; keys given to earlier items in values are not stored yet when the next key is
        /// chosen.
        /// </summary>
        public void StoreTasks(List<Task> values)
        {
            if (_provider == null)
                return;

            foreach (var value in values)
            {
                if (String.IsNullOrWhiteSpace(value.SortOrder))
                    value.SortOrder = GetTaskSortOrder(null);
            }

            _provider.StoreAll(values);
        }

        /// <summary>
        /// Deletes the task and then, only if that succeeded, every time track whose TaskId points
        /// at it.
        /// </summary>
        public void DeleteTask(Guid id)
        {
            if (_provider == null)
                return;

            if (id == Guid.Empty)
                return;

            _provider.Delete<Task>(id);

            if (_provider.Status)
            {
                List<Guid> ids = TimeTracks.Where(x => x.TaskId == id).Select(x => x.Id).ToList();
                DeleteTimeTracks(ids);
            }
        }

        /// <summary>
        /// One provider call removes all the tasks; their time tracks are then removed per task id,
        /// and the loop returns at the first failure.
        /// </summary>
        public void DeleteTasks(List<Guid> ids)
        {
            if (_provider == null)
                return;

            _provider.DeleteAll<Task>(ids);

            if (_provider.Status)
            {
                foreach (Guid id in ids)
                {
                    List<Guid> tids = TimeTracks.Where(x => x.TaskId == id).Select(x => x.Id).ToList();
                    DeleteTimeTracks(tids);
                    if (_provider.Status == false)
                        return;
                }
            }
        }

        #endregion Task

        #region TimeTrack

        public TimeTrack GetTimeTrack(Guid id)
        {
            if (_provider == null) 
                return null;

            if (id == Guid.Empty)
                return null;

            return _provider.Get<TimeTrack>(id);
        }

        /// <summary>
        /// Provider order; GetSpentTime and DumpTask filter this list by TaskId.
        /// </summary>
        public List<TimeTrack> TimeTracks
        {
            get
            {
                if (_provider == null)
                    return null;

                return _provider.GetAll<TimeTrack>().ToList();
            }
        }

        public void StoreTimeTrack(TimeTrack value)
        {
            if (value == null)
                return;

            if (_provider == null)
                return;

            _provider.Store(value);
        }

        public void StoreTimeTracks(List<TimeTrack> values)
        {
            if (_provider == null)
                return;

            _provider.StoreAll(values);
        }

        /// <summary>
        /// Nothing points at a time track, so this delete has no cascade.
        /// </summary>
        public void DeleteTimeTrack(Guid id)
        {
            if (_provider == null)
                return;

            if (id == Guid.Empty)
                return;

            _provider.Delete<TimeTrack>(id);
        }

        public void DeleteTimeTracks(List<Guid> ids)
        {
            if (_provider == null)
                return;

            _provider.DeleteAll<TimeTrack>(ids);
        }

        #endregion TimeTrack

        #region Person

        public Person GetPerson(Guid id)
        {
            if (_provider == null) 
                return null;

            if (id == Guid.Empty)
                return null;

            return _provider.Get<Person>(id);
        }

        /// <summary>
        /// Ordered by Name; UpdateSnapshot also reads this list to find group persons.
        /// </summary>
        public List<Person> Persons
        {
            get
            {
                if (_provider == null)
                    return null;

                return _provider.GetAll<Person>().OrderBy(x => x.Name).ToList();
            }
        }

        public void StorePerson(Person value)
        {
            if (value == null)
                return;

            if (_provider == null)
                return;

            _provider.Store(value);
        }

        public void StorePersons(List<Person> values)
        {
            if (_provider == null)
                return;

            _provider.StoreAll(values);
        }

        /// <summary>
        /// Keeps the person's tasks and marks them unassigned by setting PersonId to Guid.Empty,
        /// which UpdateSnapshot matches through a view's WithNoPersons flag; the person is then
        /// removed from each view's person filter. A failed task store breaks the loop, and the
        /// Status check below then skips the view stage.
        /// </summary>
        public void DeletePerson(Guid id)
        {
            if (_provider == null)
                return;

            if (id == Guid.Empty)
                return;

            _provider.Delete<Person>(id);

            if (_provider.Status)
            {
                List<Task> tasks = Tasks.Where(x => x.PersonId == id).ToList();

                foreach (var task in tasks)
                {
                    task.PersonId = Guid.Empty;
                    StoreTask(task);
                    if (_provider.Status == false)
                        break;
                }
            }

            if (_provider.Status)
            {
                List<View> views = Views.Where(x => x.Persons.Contains(id)).ToList();

                foreach (var view in views)
                {
                    view.Persons.Remove(id);
                    StoreView(view);
                    if (_provider.Status == false)
                        return;
                }
            }
        }

        /// <summary>
        /// Same as DeletePerson for a set of ids; a task matches when its PersonId is any of them.
        /// </summary>
        public void DeletePersons(List<Guid> ids)
        {
            if (_provider == null)
                return;

            _provider.DeleteAll<Person>(ids);

            if (_provider.Status)
            {
                List<Task> tasks = Tasks.Where(x => ids.Contains(x.PersonId)).ToList();

                foreach (var task in tasks)
                {
                    task.PersonId = Guid.Empty;
                    StoreTask(task);
                    if (_provider.Status == false)
                        break;
                }
            }

            if (_provider.Status)
            {
                List<View> views = Views.Where(x => x.Persons.FindAll(y => ids.Contains(y)).ToList().Count > 0).ToList();

                foreach (var view in views)
                {
                    view.Persons.RemoveAll(x => ids.Contains(x));
                    StoreView(view);
                    if (_provider.Status == false)
                        return;
                }
            }
        }

        #endregion Person

        #region Topic

        public Topic GetTopic(Guid id)
        {
            if (_provider == null) 
                return null;

            if (id == Guid.Empty)
                return null;

            return _provider.Get<Topic>(id);
        }

        public List<Topic> Topics
        {
            get
            {
                if (_provider == null)
                    return null;

                return _provider.GetAll<Topic>().OrderBy(x => x.Name).ToList();
            }
        }

        public void StoreTopic(Topic value)
        {
            if (value == null)
                return;

            if (_provider == null)
                return;

            _provider.Store(value);
        }

        /// <summary>
        /// Stores topics one by one instead of through StoreAll and returns at the first store that
        /// leaves Status false; topics stored before that stay stored.
        /// </summary>
        public void StoreTopics(List<Topic> values)
        {
            if (_provider == null)
                return;
            
            foreach (var value in values)
            {
                _provider.Store(value);
                if (_provider.Status == false)
                    return;
            }
        }

        /// <summary>
        /// Tasks on the topic are kept and get TopicId Guid.Empty, then the id is removed from each
        /// view's topic filter, in the same way as DeletePerson.
        /// </summary>
        public void DeleteTopic(Guid id)
        {
            if (_provider == null)
                return;

            if (id == Guid.Empty)
                return;

            _provider.Delete<Topic>(id);

            if (_provider.Status)
            {
                List<Task> tasks = Tasks.Where(x => x.TopicId == id).ToList();

                foreach (var task in tasks)
                {
                    task.TopicId = Guid.Empty;
                    StoreTask(task);
                    if (_provider.Status == false)
                        break;
                }
            }

            if (_provider.Status)
            {
                List<View> views = Views.Where(x => x.Topics.Contains(id)).ToList();

                foreach (var view in views)
                {
                    view.Topics.Remove(id);
                    StoreView(view);
                    if (_provider.Status == false)
                        return;
                }
            }
        }

        public void DeleteTopics(List<Guid> ids)
        {
            if (_provider == null)
                return;

            _provider.DeleteAll<Topic>(ids);

            if (_provider.Status)
            {
                List<Task> tasks = Tasks.Where(x => ids.Contains(x.TopicId)).ToList();

                foreach (var task in tasks)
                {
                    task.TopicId = Guid.Empty;
                    StoreTask(task);
                    if (_provider.Status == false)
                        break;
                }
            }

            if (_provider.Status)
            {
                List<View> views = Views.Where(x => x.Topics.FindAll(y => ids.Contains(y)).ToList().Count > 0).ToList();

                foreach (var view in views)
                {
                    view.Topics.RemoveAll(x => ids.Contains(x));
                    StoreView(view);
                    if (_provider.Status == false)
                        return;
                }
            }
        }

        #endregion Topic

        #region Tag

        public Tag GetTag(Guid id)
        {
            if (_provider == null) 
                return null;

            if (id == Guid.Empty)
                return null;

            return _provider.Get<Tag>(id);
        }

        public List<Tag> Tags
        {
            get
            {
                if (_provider == null)
                    return null;

                return _provider.GetAll<Tag>().OrderBy(x => x.Name).ToList();
            }
        }

        public void StoreTag(Tag value)
        {
            if (value == null)
                return;

            if (_provider == null)
                return;

            _provider.Store(value);
        }

        public void StoreTags(List<Tag> values)
        {
            if (_provider == null)
                return;

            _provider.StoreAll(values);
        }

        /// <summary>
        /// Tags are held as id lists on tasks and views, so deleting a tag removes its id from each
        /// list that has it and stores the owner again; no other record is deleted.
        /// </summary>
        public void DeleteTag(Guid id)
        {
            if (_provider == null)
                return;

            if (id == Guid.Empty)
                return;

            _provider.Delete<Tag>(id);

            if (_provider.Status)
            {
                List<Task> tasks = Tasks.Where(x => x.Tags.Contains(id)).ToList();

                foreach (var task in tasks)
                {
                    task.Tags.Remove(id);
                    StoreTask(task);
                    if (_provider.Status == false)
                        break;
                }
            }

            if (_provider.Status)
            {
                List<View> views = Views.Where(x => x.Tags.Contains(id)).ToList();

                foreach (var view in views)
                {
                    view.Tags.Remove(id);
                    StoreView(view);
                    if (_provider.Status == false)
                        return;
                }
            }
        }

        /// <summary>
        /// Batch form of DeleteTag; a task or view is changed only if its tag list shares an id
        /// with ids, and RemoveAll drops every match in one pass.
        /// </summary>
        public void DeleteTags(List<Guid> ids)
        {
            if (_provider == null)
                return;

            _provider.DeleteAll<Tag>(ids);

            if (_provider.Status)
            {
                List<Task> tasks = Tasks.Where(x => x.Tags.FindAll(y => ids.Contains(y)).ToList().Count > 0).ToList();

                foreach (var task in tasks)
                {
                    task.Tags.RemoveAll(x => ids.Contains(x));
                    StoreTask(task);
                    if (_provider.Status == false)
                        break;
                }
            }

            if (_provider.Status)
            {
                List<View> views = Views.Where(x => x.Tags.FindAll(y => ids.Contains(y)).ToList().Count > 0).ToList();

                foreach (var view in views)
                {
                    view.Tags.RemoveAll(x => ids.Contains(x));
                    StoreView(view);
                    if (_provider.Status == false)
                        return;
                }
            }
        }

        #endregion Tag

        #region View

        public View GetView(Guid id)
        {
            if (_provider == null) 
                return null;

            if (id == Guid.Empty)
                return null;

            return _provider.Get<View>(id);
        }

        /// <summary>
        /// Ordered by SortOrder; UpdateSnapshot falls back to the first view in this order.
        /// </summary>
        public List<View> Views
        {
            get
            {
                if (_provider == null)
                    return null;

                return _provider.GetAll<View>().OrderBy(x => x.SortOrder).ToList();
            }
        }

        public void StoreView(View value)
        {
            if (value == null)
                return;

            if (_provider == null)
                return;

            _provider.Store(value);
        }

        public void StoreViews(List<View> values)
        {
            if (_provider == null)
                return;

            _provider.StoreAll(values);
        }

        /// <summary>
        /// Nothing is cascaded; UpdateSnapshot falls back to the first view when the current view
        /// id no longer exists.
        /// </summary>
        public void DeleteView(Guid id)
        {
            if (_provider == null)
                return;

            if (id == Guid.Empty)
                return;

            _provider.Delete<View>(id);
        }

        public void DeleteViews(List<Guid> ids)
        {
            if (_provider == null)
                return;

            _provider.DeleteAll<View>(ids);
        }

        #endregion View

        #region User

        public User GetUser(Guid id)
        {
            if (_provider == null) 
                return null;

            if (id == Guid.Empty)
                return null;
            
            return _provider.Get<User>(id);
        }

        /// <summary>
        /// Reading the list creates the built-in admin user, with its fixed id, name and Admin
        /// role, whenever that user is missing, so this getter can write to the provider before it
        /// reads.
        /// </summary>
        public List<User> Users
        {
            get
            {
                if (_provider == null)
                    return null;

                if (GetUser(User.AdminId) == null)
                    StoreUser(new User() { Name = User.AdminName, Id = User.AdminId, Role = UserRole.Admin });

                return _provider.GetAll<User>().OrderBy(x => x.Name).ToList();
            }
        }

        public void StoreUser(User value)
        {
            if (value == null)
                return;

            if (_provider == null)
                return;

            _provider.Store(value);
        }

        public void StoreUsers(List<User> values)
        {
            if (_provider == null)
                return;

            _provider.StoreAll(values);
        }

        /// <summary>
        /// The built-in admin user and Guid.Empty are never deleted. The user's time tracks are
        /// kept with UserId set to Guid.Empty; tasks' CreatedBy and ModifiedBy and comments' UserId
        /// are left as they are, and DumpTask then shows them as an unknown or blank user.
        /// </summary>
        public void DeleteUser(Guid id)
        {
            if (_provider == null)
                return;

            if (id == Guid.Empty || id == User.AdminId)
                return;

            _provider.Delete<User>(id);

            if (_provider.Status)
            {
                List<TimeTrack> tracks = TimeTracks.Where(x => x.UserId == id).ToList();

                foreach (var track in tracks)
                {
                    track.UserId = Guid.Empty;
                    StoreTimeTrack(track);

                    if (_provider.Status == false)
                        return;
                }
            }
        }

        /// <summary>
        /// Removes the admin id from the caller's list before deleting, so the list passed in is
        /// changed; List.Remove drops only the first occurrence. Time tracks of the remaining ids
        /// get UserId Guid.Empty.
        /// </summary>
        public void DeleteUsers(List<Guid> ids)
        {
            if (_provider == null)
                return;

            ids.Remove(User.AdminId);
            _provider.DeleteAll<User>(ids);

            if (_provider.Status)
            {
                List<TimeTrack> tracks = TimeTracks.Where(x => ids.Contains(x.UserId)).ToList();

                foreach (var track in tracks)
                {
                    track.UserId = Guid.Empty;
                    StoreTimeTrack(track);

                    if (_provider.Status == false)
                        return;
                }
            }
        }

        #endregion User

        /// <summary>
        /// Builds a new Kanban on the given provider and publishes it as the shared Instance under
        /// the lock. The previous instance is replaced without being disposed, and the provider is
        /// not checked for null or Status here.
        /// </summary>
        public static Kanban Load(KanbanProvider provider)
        {
            Kanban kanban = new Kanban();
            kanban._provider = provider;

            lock (_syncRoot)
            {
                _instance = kanban;
            }

            return kanban;
        }

        /// <summary>
        /// Forwards to the provider's Sync; CheckConsistency, Backup and Restore call it after
        /// their writes.
        /// </summary>
        public void Sync()
        {
            if (_provider == null)
                return;

            _provider.Sync();
        }

        /// <summary>
        /// Passes through to the provider's OnUpdateMessage callback. With no provider the getter
        /// returns null and a value that is set is dropped, so handlers must be assigned after
        /// Load.
        /// </summary>
        public Action<Type, List<Guid>, UpdateMessage.UpdateOperation> OnUpdateView
        {
            get
            {
                if (_provider != null)
                    return _provider.OnUpdateMessage;

                return null;
            }
            set
            {
                if (_provider != null)
                    _provider.OnUpdateMessage = value;
            }
        }

        /// <summary>
        /// Writes a full copy of the shared instance into the given provider through a temporary
        /// Kanban that is never made the shared instance, then syncs it and returns that provider's
        /// Status.
        /// </summary>
        public static bool Backup(KanbanProvider provider)
        {
            Kanban kanban = new Kanban();
            kanban._provider = provider;

            Copy(_instance, kanban);

            kanban.Sync();
            return kanban.Status;
        }

        /// <summary>
        /// Refuses a provider whose Status is already false. Otherwise it wipes the shared
        /// instance, refills it from the provider through a temporary Kanban, then syncs and
        /// returns the shared instance's Status.
        /// </summary>
        public static bool Restore(KanbanProvider provider)
        {
            if (provider.Status == false)
                return false;

            Kanban kanban = new Kanban();
            kanban._provider = provider;

            Copy(kanban, _instance);

            _instance.Sync();
            return _instance.Status;
        }

        /// <summary>
        /// Replaces every record in dest with those from source. Deletes run from dependents to
        /// parents (tracks, tasks, views, then columns, persons, tags, topics, users), so the
        /// cascades in DeleteColumns and the others find no tasks, tracks or views left to change.
        /// Stores run from parents to dependents, so each task and track is written after the
        /// records it points at. DeleteUsers keeps dest's admin user, and reading Users on either
        /// side creates the admin again when it is missing.
        /// </summary>
        private static void Copy(Kanban source, Kanban dest)
        {
            dest.DeleteTimeTracks(dest.TimeTracks.Select(x => x.Id).ToList());
            dest.DeleteTasks(dest.Tasks.Select(x => x.Id).ToList());
            dest.DeleteViews(dest.Views.Select(x => x.Id).ToList());
            dest.DeleteColumns(dest.Columns.Select(x => x.Id).ToList());
            dest.DeletePersons(dest.Persons.Select(x => x.Id).ToList());
            dest.DeleteTags(dest.Tags.Select(x => x.Id).ToList());
            dest.DeleteTopics(dest.Topics.Select(x => x.Id).ToList());
            dest.DeleteUsers(dest.Users.Select(x => x.Id).ToList());

            // StoreTasks gives any task with a blank sort key a new key based on the tasks already
            // stored in dest.
            dest.StoreUsers(source.Users);
            dest.StoreTopics(source.Topics);
            dest.StoreTags(source.Tags);
            dest.StorePersons(source.Persons);
            dest.StoreColumns(source.Columns);
            dest.StoreViews(source.Views);
            dest.StoreTasks(source.Tasks);
            dest.StoreTimeTracks(source.TimeTracks);
        }

        /// <summary>
        /// Clears snapshot and rebuilds it with one entry per column to show. If viewId is not a
        /// stored view, the first view by SortOrder is used instead; with no views at all, every
        /// column is listed with all its tasks and no filter. Example: the id of a deleted view
        /// with views [V1, V2] stored yields V1's columns, and CurrentViewId becomes V1.Id.
        /// </summary>
        public void UpdateSnapshot(Guid viewId, List<ViewColumn> snapshot)
        {
            // All three lists are read once here, and the per-column filters below work on these
            // lists.
            List<View> views = Views;
            List<Column> columns = Columns;
            List<Task> tasks = Tasks;

            snapshot.Clear();

            var view = views.Find(x => x.Id == viewId);

            if (view == null)
            {
                if (views.Count > 0)
                {
                    viewId = views[0].Id;
                    view = views[0];
                }
                else
                    viewId = Guid.Empty;
            }

            if (view != null)
            {
                // Upper bound for task deadlines; MaxValue turns the deadline filter off. Example
                // for LessThanOneWeek at 10:00: the bound is 10:00 seven days later, so a deadline
                // at 09:00 on that day is kept and one at 11:00 is dropped.
                DateTime lastDate = DateTime.MaxValue;

                switch (view.Deadline)
                {
                    // Today.AddDays(1) is midnight at the start of the next day, so Overdue keeps
                    // tasks with a deadline up to that moment, earlier ones included.
                    case DeadlineOption.Overdue:
                        lastDate = DateTime.Today.AddDays(1);
                        break;
                    case DeadlineOption.LessThanOneWeek:
                        lastDate = DateTime.Now.AddDays(7);
                        break;
                    case DeadlineOption.LessThanTwoWeeks:
                        lastDate = DateTime.Now.AddDays(14);
                        break;
                    case DeadlineOption.LessThanThreeWeeks:
                        lastDate = DateTime.Now.AddDays(21);
                        break;
                    case DeadlineOption.LessThanOneMonth:
                        lastDate = DateTime.Now.AddMonths(1);
                        break;
                    case DeadlineOption.Any:
                        break;
                }

                // Lower bound on Completed for the finished-status filters; MinValue (Any and
                // options not listed) keeps every finished task.
                DateTime completedDate = DateTime.Today;

                switch (view.Completed)
                {
                    case CompletedOption.Any:
                        completedDate = DateTime.MinValue;
                        break;
                    case CompletedOption.LessThanOneWeek:
                        completedDate = DateTime.Now.AddDays(-7);
                        break;
                    case CompletedOption.LessThanTwoWeeks:
                        completedDate = DateTime.Now.AddDays(-14);
                        break;
                    case CompletedOption.LessThanThreeWeeks:
                        completedDate = DateTime.Now.AddDays(-21);
                        break;
                    case CompletedOption.LessThanOneMonth:
                        completedDate = DateTime.Now.AddMonths(-1);
                        break;
                    default:
                        completedDate = DateTime.MinValue;
                        break;
                }

                // Ids of group persons that share at least one member with the view's person
                // filter, so tasks assigned to such a group also pass the person filter. The query
                // is lazy and runs again, with a fresh read of Persons, each time the filter below
                // tests it.
                var groupIds = Persons.Where(x => x.Group && x.Members.Intersect(view.Persons).Any()).Select(x => x.Id);

                // Columns follow the global order from Columns, not the order of view.Columns, and
                // only those the view lists are included.
                foreach (Column c in columns.Where(x => view.Columns.Contains(x.Id) == true))
                {
                    // A task must pass every line. It passes the person, topic or tag line when it
                    // matches a listed id, when the matching WithNo flag is set and it has none,
                    // or when the WithAny flag is set; one shared tag is enough. Priority bounds
                    // are inclusive. NonCompleted keeps tasks neither done nor canceled, the
                    // finished options also need Completed >= completedDate, and a Status value
                    // not handled here keeps nothing.
                    IEnumerable<Task> src = tasks.Where(x => x.ColumnId == c.Id)
                        .Where(x => view.Persons.Contains(x.PersonId) || (view.WithNoPersons && x.PersonId == Guid.Empty) || view.WithAnyPerson || groupIds.Contains(x.PersonId))
                        .Where(x => view.Topics.Contains(x.TopicId) || (view.WithNoTopics && x.TopicId == Guid.Empty) || view.WithAnyTopic)
                        .Where(x => view.Tags.Exists(t => x.Tags.Contains(t)) || (view.WithNoTags && x.Tags.Count == 0) || view.WithAnyTag)
                        .Where(x => x.Priority >= view.MinPriority && x.Priority <= view.MaxPriority)
                        .Where(x => lastDate == DateTime.MaxValue || (x.HasDeadline && x.Deadline <= lastDate))
                        .Where(x => view.Status == StatusOption.Any || 
                            (view.Status == StatusOption.NonCompleted ? !x.Done && !x.Canceled :
                            (view.Status == StatusOption.CompletedOrCanceled ? (x.Done || x.Canceled) && x.Completed >= completedDate :
                            (view.Status == StatusOption.CompletedOnly ? x.Done && x.Completed >= completedDate :
                            (view.Status == StatusOption.CanceledOnly ? x.Canceled && x.Completed >= completedDate :false)))));

                    // Order comes from each column's own TaskOrder, so two columns in one view can
                    // sort differently.
                    src = SortTasks(src, c.TaskOrder);
                    snapshot.Add(new ViewColumn() { Column = c, Tasks = src.ToList() });
                }
            }
            else
            {
                foreach (Column c in columns)
                {
                    IEnumerable<Task> src = tasks.Where(x => x.ColumnId == c.Id);
                    src = SortTasks(src, c.TaskOrder);
                    snapshot.Add(new ViewColumn() { Column = c, Tasks = src.ToList() });
                }
            }

            CurrentViewId = viewId;
        }

        /// <summary>
        /// Returns null for a null src. Manual mode, or auto mode with no parameters, orders by the
        /// SortOrder string, so the keys from GetTaskSortOrder decide the order. In auto mode each
        /// parameter adds a ThenBy or ThenByDescending in list order, so the first parameter is the
        /// main key and later ones break ties; SortOrder 0 means ascending and any other value
        /// descending.
        /// </summary>
        public IOrderedEnumerable<Task> SortTasks(IEnumerable<Task> src, TaskSortOrder taskOrder)
        {
            if (src == null)
                return null;

            IOrderedEnumerable<Task> ordered = null;

            if (taskOrder.AutoSort && taskOrder.Parameters.Count > 0)
            {
                // A constant key gives an ordered sequence in which every task ties, so each
                // parameter below can be chained with ThenBy without treating the first one
                // differently.
                ordered = src.OrderBy(x => 1);
            }
            else
            {
                return src.OrderBy(x => x.SortOrder);
            }

            for (int i = 0; i < taskOrder.Parameters.Count; i++)
            {
                var param = taskOrder.Parameters[i];

                switch (param.Field)
                {
                    case TaskSortOrder.FieldOption.Completed:
                        // Tasks neither done nor canceled sort as MinValue, so they come first
                        // ascending and last descending.
                        ordered = param.SortOrder == 0 ? ordered.ThenBy(x => (x.Done || x.Canceled) ? x.Completed : DateTime.MinValue) : ordered.ThenByDescending(x => (x.Done || x.Canceled) ? x.Completed : DateTime.MinValue);
                        break;
                    case TaskSortOrder.FieldOption.Created:
                        ordered = param.SortOrder == 0 ? ordered.ThenBy(x => x.Created) : ordered.ThenByDescending(x => x.Created);
                        break;
                    case TaskSortOrder.FieldOption.Deadline:
                        // Tasks without a deadline sort as MaxValue, so they come after every
                        // dated task ascending.
                        ordered = param.SortOrder == 0 ? ordered.ThenBy(x => (x.HasDeadline ? x.Deadline : DateTime.MaxValue)) : ordered.ThenByDescending(x => (x.HasDeadline ? x.Deadline : DateTime.MaxValue));
                        break;
                    case TaskSortOrder.FieldOption.Estimate:
                        ordered = param.SortOrder == 0 ? ordered.ThenBy(x => x.Estimate) : ordered.ThenByDescending(x => x.Estimate);
                        break;
                    case TaskSortOrder.FieldOption.Spent:
                        // Each key reads all time tracks from the provider; LINQ computes the key
                        // once per task for this level.
                        ordered = param.SortOrder == 0 ? ordered.ThenBy(x => GetSpentTime(x.Id)) : ordered.ThenByDescending(x => GetSpentTime(x.Id));
                        break;
                    case TaskSortOrder.FieldOption.Priority:
                        ordered = param.SortOrder == 0 ? ordered.ThenBy(x => x.Priority) : ordered.ThenByDescending(x => x.Priority);
                        break;
                    case TaskSortOrder.FieldOption.Person:
                        Person prs;
                        // Sorts by the assigned person's name; unassigned tasks and unknown person
                        // ids get an empty string, which sorts first ascending.
                        ordered = param.SortOrder == 0 ? ordered.ThenBy(x => ((prs = GetPerson(x.PersonId)) == null ? string.Empty : prs.Name)) : ordered.ThenByDescending(x => (((prs = GetPerson(x.PersonId)) == null) ? string.Empty : prs.Name));
                        break;
                    case TaskSortOrder.FieldOption.Topic:
                        Topic t;
                        ordered = param.SortOrder == 0 ? ordered.ThenBy(x => ((t = GetTopic(x.TopicId)) == null ? string.Empty : t.Name)) : ordered.ThenByDescending(x => (((t = GetTopic(x.TopicId)) == null) ? string.Empty : t.Name));
                        break;
                    case TaskSortOrder.FieldOption.Text:
                        // Text is compared with the default string comparer, which follows the
                        // current culture.
                        ordered = param.SortOrder == 0 ? ordered.ThenBy(x => x.Text) : ordered.ThenByDescending(x => x.Text);
                        break;
                    case TaskSortOrder.FieldOption.Progress:
                        ordered = param.SortOrder == 0 ? ordered.ThenBy(x => x.Progress) : ordered.ThenByDescending(x => x.Progress);
                        break;
                    case TaskSortOrder.FieldOption.Points:
                        ordered = param.SortOrder == 0 ? ordered.ThenBy(x => x.Points) : ordered.ThenByDescending(x => x.Points);
                        break;
                }
            }

            return ordered;
        }

        /// <summary>
        /// Applies the flags of the task's current column to the task in memory only; the caller
        /// must store it. Canceled tasks, and tasks whose column is not found, are left as they
        /// are. An AutoComplete column marks an open task done with Completed set to now, progress
        /// 100 and the current user as CompletedBy; a ResetCompleted column reopens a done task
        /// with progress 0. With both flags set, an open task is completed and then reopened in the
        /// same call and keeps the new Completed time.
        /// </summary>
        public void UpdateTaskFlags(Task task)
        {
            if (task == null)
                return;

            Column c = GetColumn(task.ColumnId);

            if (c == null)
                return;
            
            if (task.Canceled == false)
            {
                if (c.AutoComplete && task.Done == false)
                {
                    task.Completed = DateTime.Now.RoundMinutes();
                    task.Done = true;
                    task.Progress = 100;
                    task.CompletedBy = CurrentUserId;
                }

                if (c.ResetCompleted && task.Done == true)
                {
                    task.Done = false;
                    task.Progress = 0;
                    task.CompletedBy = Guid.Empty;
                }
            }
        }

        /// <summary>
        /// Renders a task as plain text: its text, numbered subtasks, comments and time tracks,
        /// then a list of fields ending with the id and no trailing newline. Dates use the current
        /// culture's short date and short time patterns joined by two spaces, and each \n in stored
        /// text becomes Environment.NewLine.
        /// </summary>
        public string DumpTask(Task task)
        {
            DateTimeFormatInfo dtfi = CultureInfo.CurrentCulture.DateTimeFormat;
            string dateFormat = dtfi.ShortDatePattern + "  " + dtfi.ShortTimePattern;

            if (task == null)
                return string.Empty;

            StringBuilder sb = new StringBuilder();
            sb.AppendLine("Task:");
            sb.AppendLine(task.Text.Replace("\n", Environment.NewLine));

            if (task.Subtasks.Count > 0)
            {
                sb.AppendLine();
                sb.AppendLine("Subtasks:");

                for (int i = 0; i < task.Subtasks.Count; i++)
                {
                    sb.AppendFormat("{0}) ", i + 1);
                    sb.Append(task.Subtasks[i].Text.Replace("\n", Environment.NewLine));
                    if (task.Subtasks[i].Done == true)
                        sb.Append(" [Done]");
                    sb.AppendLine();
                }
            }

            if (task.Comments.Count > 0)
            {
                sb.AppendLine();
                sb.AppendLine("Comments:");

                for (int i = 0; i < task.Comments.Count; i++)
                {
                    sb.Append(i + 1 + ") " + task.Comments[i].Created.ToString(dateFormat));
                    sb.Append("\t");
                    // Users is read again for each comment, which can also create the admin user;
                    // the author is shown by initials, else by name, and left blank when not
                    // found.
                    User u = Users.FirstOrDefault(x => x.Id == task.Comments[i].UserId);
                    sb.Append(u != null ? (String.IsNullOrWhiteSpace(u.Initials) ? u.Name : u.Initials) : string.Empty);
                    sb.Append("\t");
                    sb.AppendLine(task.Comments[i].Text.Replace("\n", Environment.NewLine));
                }
            }

            // Tracks are listed oldest first by Start; Duration is read as hours and turned into a
            // TimeSpan for display.
            List<TimeTrack> timeTracks = TimeTracks.Where(x => x.TaskId == task.Id).OrderBy(x => x.Start).ToList();

            if (timeTracks.Count > 0)
            {
                sb.AppendLine();
                sb.AppendLine("Time tracking records:");

                for (int i = 0; i < timeTracks.Count; i++)
                {
                    sb.Append(i + 1 + ") " + timeTracks[i].Start.ToString(dateFormat) + " - " + timeTracks[i].Stop.ToString(dateFormat));
                    sb.Append("\t");
                    User u = Users.FirstOrDefault(x => x.Id == timeTracks[i].UserId);
                    sb.Append(u != null ? (String.IsNullOrWhiteSpace(u.Initials) ? u.Name : u.Initials) : string.Empty);
                    sb.Append("\t");
                    sb.Append(TimeSpan.FromHours(timeTracks[i].Duration).DaysHoursMinutes());
                    sb.Append("\t");
                    sb.AppendLine(timeTracks[i].Comment.Replace("\n", Environment.NewLine));
                }
            }

            sb.AppendLine();

            Column c = GetColumn(task.ColumnId);
            if (c != null)
            {
                sb.Append("Column: ");
                sb.AppendLine(c.Name);
            }

            sb.Append("Created: ");
            sb.AppendLine(task.Created.ToString(dateFormat));
            sb.Append("Created by: ");
            User cb = GetUser(task.CreatedBy);
            sb.AppendLine(cb != null ? cb.Name : "Unknown user");

            // The modified lines appear only once ModifiedBy has been set.
            if (task.ModifiedBy != Guid.Empty)
            {
                sb.Append("Modified: ");
                sb.AppendLine(task.Modified.ToString(dateFormat));
                sb.Append("Modified by: ");
                User mb = GetUser(task.ModifiedBy);
                sb.AppendLine(mb != null ? mb.Name : "Unknown user");
            }

            if (task.HasDeadline)
            {
                sb.Append("Deadline: ");
                sb.AppendLine(task.Deadline.ToString(dateFormat));
            }

            if (task.Done)
            {
                sb.Append("Completed: ");
                sb.AppendLine(task.Completed.ToString(dateFormat));
            }

            if (task.Canceled)
            {
                sb.Append("Canceled: ");
                sb.AppendLine(task.Completed.ToString(dateFormat));
            }

            sb.Append("Priority: ");
            sb.AppendLine(task.Priority.ToString());

            Topic t = GetTopic(task.TopicId);
            if (t != null)
            {
                sb.Append("Topic: ");
                sb.AppendLine(t.Name);
            }

            Person p = GetPerson(task.PersonId);
            if (p != null)
            {
                sb.Append("Assigned to: ");
                sb.AppendLine(p.Name);
            }

            sb.Append("Estimate: ");
            sb.AppendLine(TimeSpan.FromHours(task.Estimate).DaysHoursMinutes());
            
            sb.Append("Spent: ");
            sb.AppendLine(TimeSpan.FromHours(GetSpentTime(task.Id)).DaysHoursMinutes());
            
            sb.Append("Points: ");
            sb.AppendLine(task.Points.ToString());

            sb.Append("Progress: ");
            sb.AppendLine(task.Progress.ToString() + "%");

            if (task.Tags.Count > 0)
            {
                sb.Append("Tags: ");

                // Tag ids with no stored tag print nothing.
                for (int j = 0; j < task.Tags.Count; j++)
                {
                    Tag tag = GetTag(task.Tags[j]);
                    if (tag != null)
                    {
                        sb.Append(tag.Name);

                        if (j < task.Tags.Count - 1)
                            sb.Append(", ");
                    }
                }

                sb.AppendLine();
            }

            if (String.IsNullOrWhiteSpace(task.Link) == false)
            {
                sb.Append("Link: ");
                sb.AppendLine(task.Link);
            }

            sb.Append("Id: ");
            sb.Append(task.Id);

            return sb.ToString();
        }

        /// <summary>
        /// Sum of Duration over the task's time tracks, in the hour units DumpTask formats; 0 when
        /// the task has no tracks or the id is unknown. Reads every time track from the provider on
        /// each call.
        /// </summary>
        public double GetSpentTime(Guid id)
        {
            return TimeTracks.Where(x => x.TaskId == id).Sum(x => x.Duration);
        }

        /// <summary>
        /// Repairs broken references in four passes and writes a text report. Tasks whose column is
        /// gone are dumped into the report and deleted with their tracks; the other tasks lose
        /// unknown topic, person and tag ids and get a new sort key when theirs repeats one seen
        /// earlier; tracks of missing tasks are deleted; views lose unknown column, topic, person
        /// and tag ids. problems counts tasks, tracks and views changed, not single faults, and
        /// Sync runs only when it is not zero.
        /// </summary>
        public void CheckConsistency(out int problems, out string report)
        {
            int count = 0;

            int lostTasks = 0, fixedTasks = 0, fixedViews = 0, deletedTracks = 0, n = 0;

            List<Guid> ids = null;
            StringBuilder sb = new StringBuilder();

            sb.AppendLine("Checking tasks (1)...");
            // Runs first so that the later passes do not repair tasks that are deleted here; their
            // tracks go with them through DeleteTasks.
            ids = Tasks.Where(x => GetColumn(x.ColumnId) == null).Select(x => x.Id).ToList();
            lostTasks = ids.Count;

            if (lostTasks > 0)
            {
                sb.AppendLine(ids.Count + " lost task(s) found:\n");

                foreach (var id in ids)
                {
                    Task task = GetTask(id);
                    sb.AppendLine(DumpTask(task));
                    sb.AppendLine();
                }

                DeleteTasks(ids);

                sb.AppendLine(ids.Count + " task(s) deleted.");
            }

            sb.AppendLine("Checking tasks (2)...");
            List<string> sortOrders = new List<string>();

            // Each task adds at most 1 to fixedTasks, however many repairs it needs. Example: a
            // task with a missing topic and two missing tags gets count 3, is stored once and adds
            // 1 to fixedTasks.
            foreach (var task in Tasks)
            {
                count = 0;

                if (task.TopicId != Guid.Empty && GetTopic(task.TopicId) == null)
                {
                    count++;
                    task.TopicId = Guid.Empty;
                    sb.AppendLine("Topic has not found.");
                }

                if (task.PersonId != Guid.Empty && GetPerson(task.PersonId) == null)
                {
                    count++;
                    task.PersonId = Guid.Empty;
                    sb.AppendLine("Person has not found.");
                }

                n = task.Tags.RemoveAll(id => GetTag(id) == null);
                count += n;

                if (n > 0)
                    sb.AppendLine(n + " tag(s) have not found.");

                // The first task seen with a key keeps it; each later task with the same key gets
                // a new key after the largest stored key, and that new key is recorded in its
                // place.
                if (sortOrders.Contains(task.SortOrder))
                {
                    sb.AppendLine("Sort order is not unique.");
                    task.SortOrder = GetTaskSortOrder(null);
                    count++;
                }

                sortOrders.Add(task.SortOrder);

                if (count > 0)
                {
                    fixedTasks++;
                    StoreTask(task);
                }
            }

            if (fixedTasks > 0)
                sb.AppendLine(fixedTasks + " task(s) fixed.");

            sb.AppendLine("Checking tracking records...");
            // After pass one, the tracks found here belong to tasks that were already missing
            // before the check began.
            ids = TimeTracks.Where(x => GetTask(x.TaskId) == null).Select(x => x.Id).ToList();
            deletedTracks = ids.Count;

            if (deletedTracks > 0)
            {
                DeleteTimeTracks(ids);
                sb.AppendLine(deletedTracks + " tracking record(s) deleted.");
            }

            sb.AppendLine("Checking views...");
            foreach (var view in Views)
            {
                sb.AppendLine("Checking view " + view.Name + "...");
                count = 0;

                // n is set by each RemoveAll and added to count, so count totals every removal in
                // this view.
                count += n = view.Columns.RemoveAll(x => GetColumn(x) == null);

                if (n > 0)
                    sb.AppendLine(n + " column(s) have not found.");

                count += n = view.Topics.RemoveAll(x => GetTopic(x) == null);

                if (n > 0)
                    sb.AppendLine(n + " topic(s) have not found.");

                count += n = view.Persons.RemoveAll(x => GetPerson(x) == null);

                if (n > 0)
                    sb.AppendLine(n + " person(s) have not found.");

                count += n = view.Tags.RemoveAll(x => GetTag(x) == null);

                if (n > 0)
                    sb.AppendLine(n + " tag(s) have not found.");

                if (count > 0)
                {
                    StoreView(view);
                    fixedViews++;
                }
            }

            if (fixedViews > 0)
                sb.AppendLine(fixedViews + " view(s) fixed.");

            // Example: 2 lost tasks, 3 fixed tasks, 1 deleted track and 0 fixed views give
            // problems = 6.
            problems = lostTasks + fixedTasks + deletedTracks + fixedViews;
            sb.AppendLine("Done. " + problems + " problem(s) found.");
            report = sb.ToString();

            if (problems != 0)
                Sync();
        }

        /// <summary>
        /// Chooses a key for a task placed just before target, or after every task when target is
        /// null. prev is the largest stored key below target by string comparison, and next is
        /// target itself. On an empty board Max over no strings returns null, so both ends are null
        /// and the key is one random byte.
        /// </summary>
        private string GetTaskSortOrder(string target)
        {
            string prev = null;
            string next = null;

            if (target == null)
            {
                prev = Tasks.Max(x => x.SortOrder);
            }
            else
            {
                prev = Tasks.Where(x => String.Compare(x.SortOrder, target) < 0).Max(x => x.SortOrder);
                next = target;
            }

            return GetTaskSortOrder(prev, next);
        }

        /// <summary>
        /// Keys are lowercase hex, two characters per byte, compared as strings. Each branch walks
        /// the bytes from the left with a new random step from 1 to 254 per byte, keeps the part
        /// before the first byte it can change and drops the rest; if no byte can change, it makes
        /// a longer key instead. Example with no neighbours: a step of 60 gives "3c".
        /// </summary>
        private string GetTaskSortOrder(string prev, string next)
        {
            string sortOrder = null;
            string format = "x2";

            int value = _random.Next(1, 255);

            if (prev == null && next == null)
            {
                sortOrder = value.ToString(format);
            }
            else if (prev != null && next == null)
            {
                // After prev: a byte n is raised by the step when the sum stays below 255.
                // Example: prev "f0a1", step 20 on f0 gives 260, too big; step 30 on a1 gives 191,
                // so the key is "f0bf", which sorts after "f0a1". If every byte overflows, the
                // last step is appended to prev.
                int j = prev.Length / 2;

                for (int i = 0, k = 0; i < j; i++, k += 2)
                {
                    value = _random.Next(1, 255);

                    int n = int.Parse(prev.Substring(k, 2), NumberStyles.HexNumber);

                    if (n + value < 255)
                    {
                        sortOrder = (i > 0 ? prev.Substring(0, k) : string.Empty) + (n + value).ToString(format);
                        break;
                    }
                }

                if (sortOrder == null)
                    sortOrder = prev + value.ToString(format);
            }
            else if (prev == null && next != null)
            {
                // Before next: a byte n is lowered by the step when n is greater than step + 1.
                // Example: next "80" with step 32 gives "60". If no byte can be lowered, as with
                // next "01", the key becomes "00" + next + a step byte, such as "000114", which
                // sorts before "01".
                int j = next.Length / 2;

                for (int i = 0, k = 0; i < j; i++, k += 2)
                {
                    value = _random.Next(1, 255);

                    int n = int.Parse(next.Substring(k, 2), NumberStyles.HexNumber);

                    if (n > value + 1)
                    {
                        sortOrder = (i > 0 ? next.Substring(0, k) : string.Empty) + (n - value).ToString(format);
                        break;
                    }
                }

                if (sortOrder == null)
                    sortOrder = 0.ToString(format) + next + value.ToString(format);
            }
            else
            {
                // Between prev and next: only the byte positions both keys have are tried, and a
                // prev byte raised by the step must stay below next's byte at the same place.
                // Example: prev "40", next "80", step 16 gives "50". Otherwise the step is
                // appended to prev, first padded with '0' characters to next's length when prev is
                // shorter: prev "40", next "4001" gives "4000" plus a step byte, which falls
                // between them.
                int j = Math.Min(prev.Length, next.Length) / 2;

                for (int i = 0, k = 0; i < j; i++, k += 2)
                {
                    value = _random.Next(1, 255);

                    int n = int.Parse(prev.Substring(k, 2), NumberStyles.HexNumber);
                    int n2 = int.Parse(next.Substring(k, 2), NumberStyles.HexNumber);

                    if (n + value < n2)
                    {
                        sortOrder = (i > 0 ? prev.Substring(0, k) : string.Empty) + (n + value).ToString(format);
                        break;
                    }
                }

                if (sortOrder == null)
                {
                    if (prev.Length >= next.Length)
                        sortOrder = prev + value.ToString(format);
                    else
                        sortOrder = prev.PadRight(next.Length, '0') + value.ToString(format);
                }
            }

            return sortOrder;
        }

        /// <summary>
        /// Places task just before targetTask in the manual order, or after all tasks when
        /// targetTask is null; only the key changes, so the caller must store the task.
        /// </summary>
        public void SetTaskSortOrder(Task task, Task targetTask)
        {
            if (task == null)
                return;

            task.SortOrder = GetTaskSortOrder(targetTask != null ? targetTask.SortOrder : null);
        }

        #region User roles and permissions

        /// <summary>
        /// Looks for a user whose Name and Password both equal the given strings under
        /// string.CompareTo, which compares by the current culture. On success it sets the current
        /// user id and role; on failure it returns false and keeps the previous current user.
        /// Reading Users may first create the admin user.
        /// </summary>
        public bool AuthenticateUser(string logon, string password)
        {
            User u = Users.Find(x => x.Name.CompareTo(logon) == 0 && x.Password.CompareTo(password) == 0);

            if (u == null)
                return false;

            CurrentUserId = u.Id;
            _currentUserRole = u.Role;

            return true;
        }

        /// <summary>
        /// Role of the authenticated user; until AuthenticateUser succeeds it holds the enum's
        /// default value. The permission checks compare it with &gt;=, so they depend on the
        /// numeric order of UserRole.
        /// </summary>
        private UserRole _currentUserRole;

        /// <summary>
        /// Guid.Empty until a login succeeds; UpdateTaskFlags writes it into CompletedBy, and the
        /// CanChange checks compare it with a task's CreatedBy.
        /// </summary>
        [IgnoreDataMember]
        public Guid CurrentUserId { get; private set; }

        [IgnoreDataMember]
        public bool CurrentUserCanRunPlugins
        {
            get { return _currentUserRole >= UserRole.PowerUser; }
        }

        [IgnoreDataMember]
        public bool CurrentUserCanCreateTasks
        {
            get { return _currentUserRole >= UserRole.User; }
        }

        [IgnoreDataMember]
        public bool CurrentUserCanEditTasks
        {
            get { return _currentUserRole >= UserRole.User; }
        }

        [IgnoreDataMember]
        public bool CurrentUserCanDeleteTasks
        {
            get { return _currentUserRole >= UserRole.PowerUser; }
        }

        [IgnoreDataMember]
        public bool CurrentUserCanEditComments
        {
            get { return _currentUserRole >= UserRole.User; }
        }

        [IgnoreDataMember]
        public bool CurrentUserCanEditTimeTracks
        {
            get { return _currentUserRole >= UserRole.PowerUser; }
        }

        /// <summary>
        /// Only the Admin role itself passes, not any role ordered above it.
        /// </summary>
        [IgnoreDataMember]
        public bool CurrentUserCanChangeSettings
        {
            get { return (_currentUserRole == UserRole.Admin); }
        }

        /// <summary>
        /// Power users and above may change any task; a User-level role may change only tasks it
        /// created.
        /// </summary>
        public bool CurrentUserCanChangePriority(Task t)
        {
            return _currentUserRole >= UserRole.PowerUser || (t.CreatedBy == CurrentUserId && _currentUserRole >= UserRole.User);
        }

        /// <summary>
        /// Same rule as CurrentUserCanChangePriority, with false for a null task; the checks that
        /// follow use it too.
        /// </summary>
        public bool CurrentUserCanChangeAssignee(Task t)
        {
            if (t == null)
                return false;

            return _currentUserRole >= UserRole.PowerUser || (t.CreatedBy == CurrentUserId && _currentUserRole >= UserRole.User);
        }

        public bool CurrentUserCanChangeDeadline(Task t)
        {
            if (t == null)
                return false;

            return _currentUserRole >= UserRole.PowerUser || (t.CreatedBy == CurrentUserId && _currentUserRole >= UserRole.User);
        }

        public bool CurrentUserCanChangeEstimate(Task t)
        {
            if (t == null)
                return false;

            return _currentUserRole >= UserRole.PowerUser || (t.CreatedBy == CurrentUserId && _currentUserRole >= UserRole.User);
        }

        public bool CurrentUserCanChangePoints(Task t)
        {
            if (t == null)
                return false;

            return _currentUserRole >= UserRole.PowerUser || (t.CreatedBy == CurrentUserId && _currentUserRole >= UserRole.User);
        }

        #endregion

        /// <summary>
        /// Id of the view UpdateSnapshot last used, after any fallback; Guid.Empty when there were
        /// no views.
        /// </summary>
        [IgnoreDataMember]
        public Guid CurrentViewId { get; private set; }
    }
}
