using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;

namespace PortableKanban.Data
{
    /// <summary>
    /// Column data
    /// </summary>
    [Serializable]
    public sealed class Column : IKanbanObject<Column>, IDataErrorInfo, INotifyPropertyChanged
    {
        /// <summary>
        /// Column id
        /// </summary>
        private Guid _id = Guid.NewGuid();
        /// <summary>
        /// Column id
        /// </summary>
        public Guid Id
        {
            // Fresh random id at construction. DeepClone keeps it, so a clone compares equal to
            // its source.
            get { return _id; }
            set { SetField(ref _id, value, "Id"); }
        }

        /// <summary>
        /// Column sort order
        /// </summary>
        private int _sortOrder;
        /// <summary>
        /// Column sort order
        /// </summary>
        public int SortOrder
        {
            get { return _sortOrder; }
            set { SetField(ref _sortOrder, value, "SortOrder"); }
        }

        /// <summary>
        /// Column name
        /// </summary>
        private string _name = "New Column";
        /// <summary>
        /// Column name
        /// </summary>
        public string Name
        {
            get { return _name; }
            // Null becomes an empty string, so Equals needs no null check.
            set { SetField(ref _name, value ?? string.Empty, "Name"); }
        }

        /// <summary>
        /// Column task limit
        /// </summary>
        private uint _limit;
        /// <summary>
        /// Column task limit
        /// </summary>
        public uint Limit
        {
            get { return _limit; }
            set { SetField(ref _limit, value, "Limit"); }
        }

        /// <summary>
        /// Task order in a column
        /// </summary>
        private TaskSortOrder _taskOrder = TaskSortOrder.Default;
        /// <summary>
        /// Task order in a column
        /// </summary>
        public TaskSortOrder TaskOrder
        {
            get { return _taskOrder; }
            // A null value is replaced with TaskSortOrder.Default. Since the initializer also sets
            // it, DeepClone can call _taskOrder.DeepClone() without a null check.
            set { SetField(ref _taskOrder, value ?? TaskSortOrder.Default, "TaskOrder"); }
        }

        /// <summary>
        /// Automatically mark tasks in this column as completed
        /// </summary>
        private bool _autoComplete;
        /// <summary>
        /// Automatically mark tasks in this column as completed
        /// </summary>
        public bool AutoComplete
        {
            get { return _autoComplete; }
            set
            {
                // we can't automatically set the "Done" status to task and mark completed if the "ResetCompleted" is set
                if (SetField(ref _autoComplete, value, "AutoComplete"))
                {
                    // Only turning AutoComplete on changes ResetCompleted. Turning it off leaves
                    // ResetCompleted as it is.
                    if (_autoComplete)
                    {
                        // Goes through the property, so this change is reported too. The call does
                        // not loop back, because the ResetCompleted setter acts only when set to
                        // true.
                        ResetCompleted = false;
                    }
                }
            }
        }

        /// <summary>
        /// Automatically clear the task completed date
        /// </summary>
        private bool _resetCompleted;
        /// <summary>
        /// Automatically clear the task completed date
        /// </summary>
        public bool ResetCompleted
        {
            get { return _resetCompleted; }
            set
            {
                // we can't do autocompleting if this is set
                if (SetField(ref _resetCompleted, value, "ResetCompleted"))
                {
                    // Only turning ResetCompleted on changes AutoComplete. Turning it off leaves
                    // AutoComplete as it is.
                    if (_resetCompleted)
                    {
                        // Goes through the property, so this change is reported too. The call
                        // stops there, because the AutoComplete setter acts only when set to true.
                        AutoComplete = false;
                    }
                }
            }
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
            set { SetField(ref _timeStamp, value, "TimeStamp"); }
        }

        /// <summary>
        /// Performs a deep clone operation of the column
        /// </summary>
        /// <returns>Deep clone of this column</returns>
        public Column DeepClone()
        {
            // Fields are written directly, so no events are raised and the
            // AutoComplete/ResetCompleted rule is not applied again. The task order is cloned
            // through its own DeepClone.
            return new Column()
            {
                _id = Id,
                _sortOrder = _sortOrder,
                _name = string.Copy(_name ?? string.Empty),
                _limit = _limit,
                _taskOrder = _taskOrder.DeepClone(),
                _autoComplete = _autoComplete,
                _resetCompleted = _resetCompleted,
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
            if (obj is Column)
            {
                var other = obj as Column;
                return _id.Equals(other._id)
                    && _sortOrder.Equals(other._sortOrder)
                    && _name.Equals(other._name)
                    && _limit.Equals(other._limit)
                    && _taskOrder.Equals(other._taskOrder)
                    && _autoComplete.Equals(other._autoComplete)
                    && _resetCompleted.Equals(other._resetCompleted)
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
                // Only Name is validated, and whitespace-only text counts as empty.
                if (propertyName == "Name")
                {
                    if (string.IsNullOrWhiteSpace(Name))
                    {
                        result = "Name should not be empty";
                    }
                    _errors["Name"] = result;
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
            // Returns false when the value is unchanged. The AutoComplete and ResetCompleted
            // setters use this to apply their rule only after a real change.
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
}
