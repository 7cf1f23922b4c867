/*
 * Defines a serializable board view: a name, colours, and filter settings made of id lists for
 * columns, topics, persons and tags, plus flags and priority, deadline, status and completion
 * options. Each setter goes through SetField, which raises PropertyChanged only when the stored
 * value or reference changes. IDataErrorInfo checks the Name and Columns keys and keeps the latest
 * results in _errors for the Error summary. DeepClone copies the lists so the clone's filters are
 * independent, and Equals compares every field, with the lists compared in order.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;

namespace PortableKanban.Data
{
    [Serializable]
    public sealed class View : IKanbanObject<View>, IDataErrorInfo, INotifyPropertyChanged
    {
        private Guid _id = Guid.NewGuid();
        /// <summary>
        /// Defaults to 0 for every new view, so newly created views tie until a caller assigns an
        /// order.
        /// </summary>
        private int _sortOrder;
        private string _name = "New View";
        private Color _foreColor = Color.WhiteSmoke;
        private Color _backColor = Color.Gray;
        /// <summary>
        /// Column ids; the indexer reports an error while this list is empty, which is the state of
        /// every new view.
        /// </summary>
        private List<Guid> _columns = new List<Guid>();
        private List<Guid> _topics = new List<Guid>();
        private List<Guid> _persons = new List<Guid>();
        private List<Guid> _tags = new List<Guid>();
        private bool _withNoTopics;
        private bool _withNoPersons;
        private bool _withNoTags;
        private bool _withAnyTopic;
        private bool _withAnyPerson;
        private bool _withAnyTag;
        private TaskPriority _minPriority;
        /// <summary>
        /// MinPriority defaults to the enum's zero value and MaxPriority to High, so a new view
        /// covers from the zero-valued priority up to High.
        /// </summary>
        private TaskPriority _maxPriority = TaskPriority.High;
        /// <summary>
        /// Deadline, Status and Completed start at their enums' zero values.
        /// </summary>
        private DeadlineOption _deadline;
        private StatusOption _status;
        private CompletedOption _completed;
        /// <summary>
        /// Creation time in UTC ticks; no setter refreshes it when other settings change.
        /// </summary>
        private long _timeStamp = DateTime.UtcNow.Ticks;
        /// <summary>
        /// Validation messages by property name, written only by the indexer; DeepClone does not
        /// copy it and Equals does not compare it.
        /// </summary>
        private Dictionary<string, string> _errors = new Dictionary<string, string>();

        public Guid Id
        {
            get { return _id; }
            set { SetField(ref _id, value); }
        }

        public int SortOrder
        {
            get { return _sortOrder; }
            set { SetField(ref _sortOrder, value); }
        }

        public string Name
        {
            get { return _name; }
            set { SetField(ref _name, value ?? string.Empty); }
        }

        [DisplayName("Text color")]
        public Color ForeColor
        {
            get { return _foreColor; }
            set { SetField(ref _foreColor, value); }
        }

        [DisplayName("Background Color")]
        public Color BackColor
        {
            get { return _backColor; }
            set { SetField(ref _backColor, value); }
        }

        public List<Guid> Columns
        {
            get { return _columns; }
            // Null becomes a new empty list, so Equals, DeepClone and the Columns check never meet
            // null. SetField compares lists by reference, so assigning another list with the same
            // ids still raises PropertyChanged, while Add or Remove on the returned list raises
            // nothing.
            set { SetField(ref _columns, value ?? new List<Guid>()); }
        }

        public List<Guid> Topics
        {
            get { return _topics; }
            // Follows the same null and reference rules as Columns.
            set { SetField(ref _topics, value ?? new List<Guid>()); }
        }

        public List<Guid> Persons
        {
            get { return _persons; }
            set { SetField(ref _persons, value ?? new List<Guid>()); }
        }

        public List<Guid> Tags
        {
            get { return _tags; }
            set { SetField(ref _tags, value ?? new List<Guid>()); }
        }

        public bool WithNoTopics
        {
            get { return _withNoTopics; }
            set { SetField(ref _withNoTopics, value); }
        }

        public bool WithNoPersons
        {
            get { return _withNoPersons; }
            set { SetField(ref _withNoPersons, value); }
        }

        public bool WithNoTags
        {
            get { return _withNoTags; }
            set { SetField(ref _withNoTags, value); }
        }

        public bool WithAnyTopic
        {
            get { return _withAnyTopic; }
            set { SetField(ref _withAnyTopic, value); }
        }

        public bool WithAnyPerson
        {
            get { return _withAnyPerson; }
            set { SetField(ref _withAnyPerson, value); }
        }

        public bool WithAnyTag
        {
            get { return _withAnyTag; }
            set { SetField(ref _withAnyTag, value); }
        }

        public TaskPriority MinPriority
        {
            get { return _minPriority; }
            set { SetField(ref _minPriority, value); }
        }

        public TaskPriority MaxPriority
        {
            get { return _maxPriority; }
            set { SetField(ref _maxPriority, value); }
        }

        public DeadlineOption Deadline
        {
            get { return _deadline; }
            set { SetField(ref _deadline, value); }
        }

        public StatusOption Status
        {
            get { return _status; }
            set { SetField(ref _status, value); }
        }

        public CompletedOption Completed
        {
            get { return _completed; }
            set { SetField(ref _completed, value); }
        }        

        public long TimeStamp
        {
            get { return _timeStamp; }
            set { SetField(ref _timeStamp, value); }
        }

        public View DeepClone()
        {
            // Each list is copied into a new instance, so edits to the clone's filters do not
            // reach this view; Guid, Color, bool and enum fields are value copies. The clone has
            // no subscribers and an empty _errors, and its field initializers are overwritten.
            return new View
            {
                _id = _id,
                _sortOrder = _sortOrder,
                _name = string.Copy(_name ?? string.Empty),
                _foreColor = _foreColor,
                _backColor = _backColor,
                _columns = new List<Guid>(_columns),
                _topics = new List<Guid>(_topics),
                _persons = new List<Guid>(_persons),
                _tags = new List<Guid>(_tags),
                _withNoTopics = _withNoTopics,
                _withNoPersons = _withNoPersons,
                _withNoTags = _withNoTags,
                _withAnyTopic = _withAnyTopic,
                _withAnyPerson = _withAnyPerson,
                _withAnyTag = _withAnyTag,
                _minPriority = _minPriority,
                _maxPriority = _maxPriority,
                _deadline = _deadline,
                _status = _status,
                _completed = _completed,
                _timeStamp = _timeStamp
            };
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            var objAsView = obj as View;
            if (objAsView != null)
            {
                // Lists are compared with SequenceEqual, so order counts: Columns [a, b] and [b,
                // a] make two views unequal even though both hold the same ids.
                return (_id.Equals(objAsView.Id))
                       && (_sortOrder.Equals(objAsView._sortOrder))
                       && (_name.Equals(objAsView._name))
                       && (_foreColor.Equals(objAsView._foreColor))
                       && (_backColor.Equals(objAsView._backColor))
                       && (_columns.SequenceEqual(objAsView._columns))
                       && (_topics.SequenceEqual(objAsView._topics))
                       && (_persons.SequenceEqual(objAsView._persons))
                       && (_tags.SequenceEqual(objAsView._tags))
                       && (_withNoTopics.Equals(objAsView._withNoTopics))
                       && (_withNoPersons.Equals(objAsView._withNoPersons))
                       && (_withNoTags.Equals(objAsView._withNoTags))
                       && (_withAnyTopic.Equals(objAsView._withAnyTopic))
                       && (_withAnyPerson.Equals(objAsView._withAnyPerson))
                       && (_withAnyTag.Equals(objAsView._withAnyTag))
                       && (_minPriority.Equals(objAsView._minPriority))
                       && (_maxPriority.Equals(objAsView._maxPriority))
                       && (_deadline.Equals(objAsView._deadline))
                       && (_status.Equals(objAsView._status))
                       && (_completed.Equals(objAsView._completed))
                       && (_timeStamp.Equals(objAsView._timeStamp));
            }

            return false;
        }

        public override int GetHashCode()
        {
            // Hashing only Id agrees with Equals because equal views always share an Id.
            return _id.GetHashCode();
        }

        #region IDataErrorInfo

        string IDataErrorInfo.Error
        {
            get
            {
                var stringBuilder = new System.Text.StringBuilder();
                // Joins non-empty messages in key order with no separator, e.g. "Columns: View
                // should include at least one column" before "Name: …".
                foreach (var key in _errors.Keys.OrderBy(x => x))
                {
                    if (_errors[key] != string.Empty)
                    {
                        stringBuilder.Append(key);
                        stringBuilder.Append(": ");
                        stringBuilder.Append(_errors[key]);
                    }
                }

                return stringBuilder.ToString();
            }
        }

        string IDataErrorInfo.this[string columnName]
        {
            get
            {
                var error = string.Empty;

                // Only Name and Columns are checked; other keys return empty and leave _errors as
                // it is.
                switch (columnName)
                {
                    case "Name":
                        if (string.IsNullOrWhiteSpace(Name))
                            error = "Name should not be empty";

                        _errors["Name"] = error;
                        break;
                    case "Columns":
                        // A freshly constructed view has zero columns, so it reports this error
                        // until a column id is added.
                        if (Columns.Count == 0)
                            error = "View should include at least one column";

                        _errors["Columns"] = error;
                        break;
                }

                return error;
            }
        }

        #endregion

        #region INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        private bool SetField<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            // For the List<Guid> properties the default comparer is reference equality, so list
            // contents are never compared here.
            if (!EqualityComparer<T>.Default.Equals(field, value))
            {
                field = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                return true;
            }

            return false;
        }

        #endregion
    }
}
