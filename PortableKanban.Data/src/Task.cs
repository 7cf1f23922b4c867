using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;

namespace PortableKanban.Data
{
    /// <summary>
    /// Task data
    /// </summary>
    [Serializable]
    public sealed class Task : IKanbanObject<Task>, IDataErrorInfo, INotifyPropertyChanged
    {
        /// <summary>
        /// Task id
        /// </summary>
        private Guid _id = Guid.NewGuid();
        /// <summary>
        /// Task sort order, string for ordering on external file repository
        /// </summary>
        private string _sortOrder = string.Empty;
        /// <summary>
        /// Task id
        /// </summary>
        public Guid Id
        {
            // Every task gets a fresh random id when constructed. DeepClone keeps that id, so a
            // clone keeps the same identity as its source and compares equal to it.
            get { return _id; }
            set { SetField(ref _id, value, "Id"); }
        }

        /// <summary>
        /// Id of board column
        /// </summary>
        private Guid _columnId;
        /// <summary>
        /// Task sort order
        /// </summary>
        public string SortOrder
        {
            get { return _sortOrder; }
            // A null sort order is stored as an empty string. Text and Link follow the same rule,
            // which lets Equals call these strings' Equals without a null check.
            set { SetField(ref _sortOrder, value ?? string.Empty, "SortOrder"); }
        }

        /// <summary>
        /// Id of project topic
        /// </summary>
        private Guid _topicId;
        /// <summary>
        /// Id of board column
        /// </summary>
        public Guid ColumnId
        {
            get { return _columnId; }
            set { SetField(ref _columnId, value, "ColumnId"); }
        }

        /// <summary>
        /// Id of assigned person
        /// </summary>
        private Guid _personId;
        /// <summary>
        /// Id of project topic
        /// </summary>
        public Guid TopicId
        {
            get { return _topicId; }
            set { SetField(ref _topicId, value, "TopicId"); }
        }

        /// <summary>
        /// Task title
        /// </summary>
        private string _text = "New Task";

        /// <summary>
        /// Id of assigned person
        /// </summary>
        public Guid PersonId
        {
            get { return _personId; }
            set { SetField(ref _personId, value, "PersonId"); }
        }

        /// <summary>
        /// Task priority
        /// </summary>
        private TaskPriority _priority;

        /// <summary>
        /// Task title
        /// </summary>
        public string Text
        {
            get { return _text; }
            // Whitespace-only text is accepted here; only the IDataErrorInfo indexer flags it.
            set { SetField(ref _text, value ?? string.Empty, "Text"); }
        }

        /// <summary>
        /// Task creation timestamp
        /// </summary>
        private DateTime _created = DateTime.Now.RoundMinutes();

        /// <summary>
        /// Task priority
        /// </summary>
        public TaskPriority Priority
        {
            get { return _priority; }
            set { SetField(ref _priority, value, "Priority"); }
        }

        /// <summary>
        /// Id of task creator
        /// </summary>
        private Guid _createdBy = Guid.Empty; // can be all zeros - Guid.Empty

        /// <summary>
        /// Task creation timestamp
        /// </summary>
        public DateTime Created
        {
            get { return _created; }
            set { SetField(ref _created, value, "Created"); }
        }

        /// <summary>
        /// Task modification timestamp
        /// </summary>
        private DateTime _modified = DateTime.MinValue.ToUniversalTime();

        /// <summary>
        /// Id of task creator
        /// </summary>
        public Guid CreatedBy
        {
            get { return _createdBy; }
            set { SetField(ref _createdBy, value, "CreatedBy"); }
        }

        /// <summary>
        /// Id of task modifier
        /// </summary>
        private Guid _modifiedBy = Guid.Empty; // can be all zeros - Guid.Empty

        /// <summary>
        /// Task modification timestamp
        /// </summary>
        public DateTime Modified
        {
            get { return _modified; }
            set { SetField(ref _modified, value, "Modified"); }
        }

        /// <summary>
        /// Task deadline
        /// </summary>
        private DateTime _deadline = DateTime.Today;

        /// <summary>
        /// Id of task modifier
        /// </summary>
        public Guid ModifiedBy
        {
            get { return _modifiedBy; }
            set { SetField(ref _modifiedBy, value, "ModifiedBy"); }
        }

        /// <summary>
        /// When TRUE, the task has deadline
        /// </summary>
        private bool _hasDeadline;

        /// <summary>
        /// Task deadline
        /// </summary>
        public DateTime Deadline
        {
            get { return _deadline; }
            set { SetField(ref _deadline, value, "Deadline"); }
        }

        /// <summary>
        /// Task completion date
        /// </summary>
        private DateTime _completed = DateTime.Today;

        /// <summary>
        /// When TRUE, the task has deadline
        /// </summary>
        public bool HasDeadline
        {
            get { return _hasDeadline; }
            set { SetField(ref _hasDeadline, value, "HasDeadline"); }
        }

        /// <summary>
        /// Id of task completor
        /// </summary>
        private Guid _completedBy = Guid.Empty; // can be all zeros - Guid.Empty

        /// <summary>
        /// Task completion date
        /// </summary>
        public DateTime Completed
        {
            get { return _completed; }
            set { SetField(ref _completed, value, "Completed"); }
        }

        /// <summary>
        /// Id of task completor
        /// </summary>
        public Guid CompletedBy
        {
            get { return _completedBy; }
            set { SetField(ref _completedBy, value, "CompletedBy"); }
        }

        /// <summary>
        /// Task status, TRUE when task is done
        /// </summary>
        private bool _done;

        /// <summary>
        /// Task status, TRUE when task is done
        /// </summary>
        public bool Done
        {
            get { return _done; }
            set
            {
                // when task is done, it cannot also be canceled
                if (SetField(ref _done, value, "Done"))
                {
                    // Only setting Done to true clears Canceled. Setting it to false leaves
                    // Canceled as it is, so both flags may be false together.
                    if (_done)
                    {
                        // This writes the field through SetField, not the Canceled property, so
                        // the Canceled setter's own rule is not entered again. Listeners see Done
                        // reported first and Canceled second.
                        SetField(ref _canceled, false, "Canceled");
                    }
                }
            }
        }

        /// <summary>
        /// Task status, TRUE when task is canceled
        /// </summary>
        private bool _canceled;

        /// <summary>
        /// Task status, TRUE when task is canceled
        /// </summary>
        public bool Canceled
        {
            get { return _canceled; }
            set
            {
                // when task is canceled, it cannot also be done
                if (SetField(ref _canceled, value, "Canceled"))
                {
                    // Only setting Canceled to true clears Done. Setting it to false leaves Done
                    // as it is.
                    if (_canceled)
                    {
                        // This writes the field directly, so the Done setter is not entered again.
                        // Canceled is reported first and Done second.
                        SetField(ref _done, false, "Done");
                    }
                }
            }
        }

        /// <summary>
        /// Task link (URL), can be empty
        /// </summary>
        private string _link = string.Empty;
        /// <summary>
        /// Task link (URL), can be empty
        /// </summary>
        public string Link
        {
            get { return _link; }
            set { SetField(ref _link, value ?? string.Empty, "Link"); }
        }

        /// <summary>
        /// Task subtasks
        /// </summary>
        private List<Subtask> _subtasks = new List<Subtask>();
        /// <summary>
        /// Task subtasks
        /// </summary>
        public List<Subtask> Subtasks
        {
            get { return _subtasks; }
            // Null becomes a new empty list, so the getter never returns null. Changing the list
            // in place with Add or Remove raises no PropertyChanged. SetField compares lists by
            // reference, so only assigning a different list instance counts as a change.
            set { SetField(ref _subtasks, value ?? new List<Subtask>(), "Subtasks"); }
        }

        /// <summary>
        /// Task tags
        /// </summary>
        private List<Guid> _tags = new List<Guid>();

        /// <summary>
        /// Task tags
        /// </summary>
        public List<Guid> Tags
        {
            get { return _tags; }
            // Same null and change rules as Subtasks. Tag order matters to Equals.
            set { SetField(ref _tags, value ?? new List<Guid>(), "Tags"); }
        }

        /// <summary>
        /// Task estimate
        /// </summary>
        private double _estimate;
        /// <summary>
        /// Task estimate
        /// </summary>
        public double Estimate
        {
            get { return _estimate; }
            set { SetField(ref _estimate, value, "Estimate"); }
        }

        /// <summary>
        /// Task progress, from 0 to 100
        /// </summary>
        private uint _progress;
        /// <summary>
        /// Task progress, from 0 to 100
        /// </summary>
        public uint Progress
        {
            get { return _progress; }
            set { SetField(ref _progress, value, "Progress"); }
        }

        /// <summary>
        /// Task points
        /// </summary>
        private uint _points;
        /// <summary>
        /// Task points
        /// </summary>
        public uint Points
        {
            get { return _points; }
            set { SetField(ref _points, value, "Points"); }
        }

        /// <summary>
        /// Task comments
        /// </summary>
        private List<Comment> _comments = new List<Comment>();
        /// <summary>
        /// Task comments
        /// </summary>
        public List<Comment> Comments
        {
            get { return _comments; }
            // Same null and change rules as Subtasks. Comment order matters to Equals.
            set { SetField(ref _comments, value ?? new List<Comment>(), "Comments"); }
        }

        /// <summary>
        /// Timestamp for syncing between client and server
        /// </summary>
        private long _timeStamp = DateTime.UtcNow.Ticks;
        /// <summary>
        /// Timestamp for syncing between client and server
        /// </summary>
        public long TimeStamp
        {
            get { return _timeStamp; }
            // Set from UtcNow ticks at construction and included in Equals.
            set { SetField(ref _timeStamp, value, "TimeStamp"); }
        }

        /// <summary>
        /// Performs a deep clone operation of the kanbanobject
        /// </summary>
        /// <returns>Deep clone of this kanbanobject</returns>
        public Task DeepClone()
        {
            // Fields are written directly, bypassing the setters. No PropertyChanged is raised and
            // the Done/Canceled rule is not applied again, so the clone holds exactly the source's
            // state. Event subscribers and the _errors map are not carried over, so the clone
            // starts with no handlers and no recorded errors. Subtasks and comments are cloned one
            // by one and tags are copied into a new list, so editing the clone's lists leaves the
            // source unchanged.
            return new Task()
            {
                _id = _id,
                _sortOrder = string.Copy(_sortOrder ?? string.Empty),
                _columnId = _columnId,
                _topicId = _topicId,
                _personId = _personId,
                _text = string.Copy(_text ?? string.Empty),
                _priority = _priority,
                _created = new DateTime(_created.Ticks, _created.Kind),
                _createdBy = _createdBy,
                _modified = _modified,
                _modifiedBy = _modifiedBy,
                _deadline = new DateTime(_deadline.Ticks, _deadline.Kind),
                _hasDeadline = _hasDeadline,
                _completed = new DateTime(_completed.Ticks, _completed.Kind),
                _completedBy = _completedBy,
                _done = _done,
                _canceled = _canceled,
                _link = string.Copy(_link ?? string.Empty),
                _subtasks = _subtasks.Select(x => x.DeepClone()).ToList(),
                _comments = _comments.Select(x => x.DeepClone()).ToList(),
                _tags = new List<Guid>(_tags),
                _estimate = _estimate,
                _progress = _progress,
                _points = _points,
                _timeStamp = _timeStamp
            };
        }

        /// <summary>
        /// Specifies whether some object is equal with this object
        /// </summary>
        /// <param name="obj">Some object</param>
        /// <returns>True if they are equal, false otherwise</returns>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            // The class is sealed, so this type test matches Task only.
            if (obj is Task)
            {
                var other = obj as Task;
                // Compares by value over the listed fields. CreatedBy, Modified, ModifiedBy and
                // CompletedBy are not among them, so tasks that differ only there compare equal.
                // The lists use SequenceEqual, which depends on order: the same subtasks in a
                // different order make two tasks unequal. DateTime.Equals compares ticks only, so
                // Kind plays no part.
                return _id.Equals(other._id)
                    && _sortOrder.Equals(other._sortOrder)
                    && _columnId.Equals(other._columnId)
                    && _topicId.Equals(other._topicId)
                    && _personId.Equals(other._personId)
                    && _text.Equals(other._text)
                    && _priority.Equals(other._priority)
                    && _created.Equals(other._created)
                    && _deadline.Equals(other._deadline)
                    && _hasDeadline.Equals(other._hasDeadline)
                    && _completed.Equals(other._completed)
                    && _done.Equals(other._done)
                    && _canceled.Equals(other._canceled)
                    && _link.Equals(other._link)
                    && _subtasks.SequenceEqual(other._subtasks)
                    && _comments.SequenceEqual(other._comments)
                    && _tags.SequenceEqual(other._tags)
                    && _estimate.Equals(other._estimate)
                    && _progress.Equals(other._progress)
                    && _points.Equals(other._points)
                    && _timeStamp.Equals(other._timeStamp);
            }
            return false;
        }

        /// <summary>
        /// Returns hash code generated from this object
        /// </summary>
        /// <returns>Hash code generated from this object</returns>
        public override int GetHashCode()
        {
            return _id.GetHashCode();
        }

        /// <summary>
        /// Collection of errors
        /// </summary>
        private Dictionary<string, string> _errors = new Dictionary<string, string>();
        /// <summary>
        /// Collection of errors
        /// </summary>
        string IDataErrorInfo.Error
        {
            get
            {
                StringBuilder message = new StringBuilder();
                // This lists only properties whose indexer has already been queried, so before any
                // check it returns an empty string. Entries are sorted by property name and joined
                // without a separator. Only Text is ever stored here, so the result holds at most
                // one message.
                foreach (var propertyName in _errors.Keys.OrderBy(x => x))
                {
                    if (_errors[propertyName] != string.Empty)
                    {
                        message.Append(propertyName);
                        message.Append(": ");
                        message.Append(_errors[propertyName]);
                    }
                }
                return message.ToString();
            }
        }

        /// <summary>
        /// Checks for data errors on the given property
        /// </summary>
        string IDataErrorInfo.this[string propertyName]
        {
            get
            {
                var result = string.Empty;
                // Only Text is validated. Any other property name returns an empty string and
                // leaves _errors untouched.
                if (propertyName == "Text")
                {
                    if (string.IsNullOrWhiteSpace(Text))
                    {
                        result = "Text should not be empty";
                    }
                    // The empty result is stored too, which clears a message from an earlier check
                    // once the text has been filled in.
                    _errors["Text"] = result;
                }
                return result;
            }
        }

        /// <summary>
        /// Event is fired when a property has changed on this class
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Updates a property
        /// </summary>
        /// <typeparam name="T">Generic type</typeparam>
        /// <param name="field">Field to be updated</param>
        /// <param name="value">Value to assign to the field</param>
        /// <param name="propertyName">Name of the property</param>
        private bool SetField<T>(ref T field, T value, string propertyName)
        {
            // Returns false and raises nothing when the value is unchanged. The Done and Canceled
            // setters rely on this return value to run their follow-up step only after a real
            // change.
            if (EqualityComparer<T>.Default.Equals(field, value))
            {
                return false;
            }
            // The field is written before the event is raised, so handlers that read the property
            // see the new value.
            field = value;
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
            return true;
        }

        #region Subclasses

        /// <summary>
        /// Task subtasks
        /// </summary>
        [Serializable]
        public sealed class Subtask : IDataErrorInfo, INotifyPropertyChanged
        {
            /// <summary>
            /// Text, should not be empty
            /// </summary>
            private string _text = "New Subtask";
            /// <summary>
            /// Text, should not be empty
            /// </summary>
            public string Text
            {
                // Null becomes an empty string, so Equals needs no null check.
                get { return _text; }
                set { SetField(ref _text, value ?? string.Empty, "Text"); }
            }

            /// <summary>
            /// Subtask status, TRUE when subtask is done
            /// </summary>
            private bool _done;
            /// <summary>
            /// Subtask status, TRUE when subtask is done
            /// </summary>
            public bool Done
            {
                get { return _done; }
                set { SetField(ref _done, value, "Done"); }
            }

            /// <summary>
            /// Performs a deep clone operation of the subtask
            /// </summary>
            /// <returns>Deep clone of this subtask</returns>
            public Subtask DeepClone()
            {
                // Fields are written directly, so no events are raised. The clone starts with no
                // subscribers and no recorded errors.
                return new Subtask()
                {
                    _text = string.Copy(_text ?? string.Empty),
                    _done = _done
                };
            }

            /// <summary>
            /// Specifies whether some object is equal with this object
            /// </summary>
            /// <param name="obj">Some object</param>
            /// <returns>True if they are equal, false otherwise</returns>
            public override bool Equals(object obj)
            {
                if (obj == null)
                {
                    return false;
                }
                if (obj is Subtask)
                {
                    var other = obj as Subtask;
                    // Subtasks have no id, so two subtasks with the same text and status are
                    // equal. Task.Equals matches subtask lists position by position using this
                    // comparison.
                    return _text.Equals(other._text)
                        && _done.Equals(other._done);
                }
                return false;
            }

            /// <summary>
            /// Returns hash code generated from this object
            /// </summary>
            /// <returns>Hash code generated from this object</returns>
            public override int GetHashCode()
            {
                return _text.GetHashCode();
            }

            /// <summary>
            /// Collection of errors
            /// </summary>
            private Dictionary<string, string> _errors = new Dictionary<string, string>();
            /// <summary>
            /// Collection of errors
            /// </summary>
            string IDataErrorInfo.Error
            {
                get
                {
                    StringBuilder message = new StringBuilder();
                    foreach (var propertyName in _errors.Keys.OrderBy(x => x))
                    {
                        if (_errors[propertyName] != string.Empty)
                        {
                            message.Append(propertyName);
                            message.Append(": ");
                            message.Append(_errors[propertyName]);
                        }
                    }
                    return message.ToString();
                }
            }

            /// <summary>
            /// Checks for data errors on the given property
            /// </summary>
            string IDataErrorInfo.this[string propertyName]
            {
                get
                {
                    var result = string.Empty;
                    // Only Text is validated, and whitespace-only text counts as empty.
                    if (propertyName == "Text")
                    {
                        if (string.IsNullOrWhiteSpace(Text))
                        {
                            result = "Text should not be empty";
                        }
                        _errors["Text"] = result;
                    }
                    return result;
                }
            }

            /// <summary>
            /// Event is fired when a property has changed on this class
            /// </summary>
            public event PropertyChangedEventHandler PropertyChanged;

            /// <summary>
            /// Updates a property
            /// </summary>
            /// <typeparam name="T">Generic type</typeparam>
            /// <param name="field">Field to be updated</param>
            /// <param name="value">Value to assign to the field</param>
            /// <param name="propertyName">Name of the property</param>
            private bool SetField<T>(ref T field, T value, string propertyName)
            {
                if (EqualityComparer<T>.Default.Equals(field, value))
                {
                    return false;
                }
                field = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
                return true;
            }
        }

        /// <summary>
        /// Task comments
        /// </summary>
        [Serializable]
        public sealed class Comment : IDataErrorInfo, INotifyPropertyChanged
        {
            /// <summary>
            /// Comment creation timestamp
            /// </summary>
            private DateTime _created = DateTime.Now.RoundMinutes();
            /// <summary>
            /// Comment creation timestamp
            /// </summary>
            public DateTime Created
            {
                get { return _created; }
                set { SetField(ref _created, value, "Created"); }
            }

            /// <summary>
            /// Id of comment author
            /// </summary>
            private Guid _userId = Guid.Empty; // can be all zeros - Guid.Empty
            /// <summary>
            /// Id of comment author
            /// </summary>
            public Guid UserId
            {
                get { return _userId; }
                set { SetField(ref _userId, value, "UserId"); }
            }

            /// <summary>
            /// Text, should not be empty
            /// </summary>
            private string _text = "New Comment";

            /// <summary>
            /// Text, should not be empty
            /// </summary>
            public string Text
            {
                get { return _text; }
                // Null becomes an empty string, so Equals needs no null check.
                set { SetField(ref _text, value ?? string.Empty, "Text"); }
            }

            /// <summary>
            /// Performs a deep clone operation of the comment
            /// </summary>
            /// <returns>Deep clone of this comment</returns>
            public Comment DeepClone()
            {
                // Created and UserId are kept, so the clone compares equal to its source. No
                // events or recorded errors are carried over.
                return new Comment()
                {
                    _text = string.Copy(_text ?? string.Empty),
                    _created = new DateTime(_created.Ticks, _created.Kind),
                    _userId = _userId
                };
            }

            /// <summary>
            /// Specifies whether some object is equal with this object
            /// </summary>
            /// <param name="obj">Some object</param>
            /// <returns>True if they are equal, false otherwise</returns>
            public override bool Equals(object obj)
            {
                if (obj == null)
                {
                    return false;
                }
                if (obj is Comment)
                {
                    var other = obj as Comment;
                    // Comments have no id: those with the same text, creation time and author are
                    // equal. The DateTime comparison uses ticks only.
                    return _text.Equals(other._text)
                        && _created.Equals(other._created)
                        && _userId.Equals(other._userId);
                }
                return false;
            }

            /// <summary>
            /// Returns hash code generated from this object
            /// </summary>
            /// <returns>Hash code generated from this object</returns>
            public override int GetHashCode()
            {
                return _created.GetHashCode();
            }

            /// <summary>
            /// Collection of errors
            /// </summary>
            private Dictionary<string, string> _errors = new Dictionary<string, string>();
            /// <summary>
            /// Collection of errors
            /// </summary>
            string IDataErrorInfo.Error
            {
                get
                {
                    StringBuilder message = new StringBuilder();
                    foreach (var propertyName in _errors.Keys.OrderBy(x => x))
                    {
                        if (_errors[propertyName] != string.Empty)
                        {
                            message.Append(propertyName);
                            message.Append(": ");
                            message.Append(_errors[propertyName]);
                        }
                    }
                    return message.ToString();
                }
            }

            /// <summary>
            /// Checks for data errors on the given property
            /// </summary>
            string IDataErrorInfo.this[string propertyName]
            {
                get
                {
                    var result = string.Empty;
                    // Only Text is validated, and whitespace-only text counts as empty.
                    if (propertyName == "Text")
                    {
                        if (string.IsNullOrWhiteSpace(Text))
                        {
                            result = "Text should not be empty";
                        }
                        _errors["Text"] = result;
                    }
                    return result;
                }
            }

            /// <summary>
            /// Event is fired when a property has changed on this class
            /// </summary>
            public event PropertyChangedEventHandler PropertyChanged;

            /// <summary>
            /// Updates a property
            /// </summary>
            /// <typeparam name="T">Generic type</typeparam>
            /// <param name="field">Field to be updated</param>
            /// <param name="value">Value to assign to the field</param>
            /// <param name="propertyName">Name of the property</param>
            private bool SetField<T>(ref T field, T value, string propertyName)
            {
                if (EqualityComparer<T>.Default.Equals(field, value))
                {
                    return false;
                }
                field = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
                return true;
            }
        }

        #endregion
    }
}
