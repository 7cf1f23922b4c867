using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;

namespace PortableKanban.Data
{
    /// <summary>
    /// One block of work time on a task. Duration is held in hours and is never negative. Stop is
    /// derived from Start and Duration, not stored.
    /// </summary>
    [Serializable]
    public sealed class TimeTrack : IKanbanObject<TimeTrack>, IDataErrorInfo, INotifyPropertyChanged
    {
        /// <summary>
        /// Id
        /// </summary>
        private Guid _id = Guid.NewGuid();
        /// <summary>
        /// Id
        /// </summary>
        public Guid Id
        {
            get { return _id; }
            set { SetField(ref _id, value, "Id"); }
        }

        /// <summary>
        /// Task id
        /// </summary>
        private Guid _taskId = Guid.NewGuid();
        /// <summary>
        /// Task id
        /// </summary>
        public Guid TaskId
        {
            // Defaults to a fresh random id rather than Guid.Empty. The entry is tied to a real
            // task only once TaskId is assigned.
            get { return _taskId; }
            set { SetField(ref _taskId, value, "TaskId"); }
        }

        /// <summary>
        /// User id
        /// </summary>
        private Guid _userId = Guid.NewGuid();
        /// <summary>
        /// User id
        /// </summary>
        public Guid UserId
        {
            // Defaults to a fresh random id rather than Guid.Empty, like TaskId.
            get { return _userId; }
            set { SetField(ref _userId, value, "UserId"); }
        }

        /// <summary>
        /// Date and time when the work has been started
        /// </summary>
        private DateTime _start = DateTime.Now.RoundMinutes();
        /// <summary>
        /// Date and time when the work has been started
        /// </summary>
        public DateTime Start
        {
            get { return _start; }
            // Duration stays fixed when Start changes, so moving Start shifts Stop by the same
            // amount.
            set { SetField(ref _start, value, "Start"); }
        }

        /// <summary>
        /// Date and time when the work has been stopped
        /// </summary>
        [IgnoreDataMember]
        public DateTime Stop
        {
            // Start 09:00 with Duration 1.5 gives Stop 10:30. IgnoreDataMember keeps this out of
            // data-contract serialization, so it is rebuilt from Start and Duration.
            get { return _start + TimeSpan.FromHours(_duration); }
            set
            {
                // A Stop earlier than Start gives Duration 0 rather than a negative span.
                if (value >= _start)
                {
                    // This goes through the Duration property, so its clamp and change event
                    // apply. With Start 09:00, setting Stop to 10:30 stores 1.5. The change is
                    // reported under Duration; no event names Stop.
                    Duration = (value - _start).TotalHours;
                }
                else
                {
                    Duration = 0;
                }
            }
        }

        /// <summary>
        /// Duration
        /// </summary>
        private double _duration;
        /// <summary>
        /// Duration
        /// </summary>
        public double Duration
        {
            get { return _duration; }
            set
            {
                // Negative values are stored as 0; for example, -2 becomes 0.
                if (value >= 0)
                {
                    SetField(ref _duration, value, "Duration");
                }
                else
                {
                    SetField(ref _duration, 0, "Duration");
                }
            }
        }

        /// <summary>
        /// Comment
        /// </summary>
        private string _comment = string.Empty;
        /// <summary>
        /// Comment
        /// </summary>
        public string Comment
        {
            get { return _comment; }
            set { SetField(ref _comment, value ?? string.Empty, "Comment"); }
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
        /// Performs a deep clone operation of the kanbanobject
        /// </summary>
        /// <returns>Deep clone of this kanbanobject</returns>
        public TimeTrack DeepClone()
        {
            // Fields are copied without raising events. The clone equals its source and starts
            // with no subscribers or recorded errors.
            return new TimeTrack()
            {
                _id = _id,
                _taskId = _taskId,
                _userId = _userId,
                _start = new DateTime(_start.Ticks, _start.Kind),
                _duration = _duration,
                _comment = _comment,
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
            if (obj is TimeTrack)
            {
                var other = obj as TimeTrack;
                return _id.Equals(other._id)
                    && _taskId.Equals(other._taskId)
                    && _userId.Equals(other._userId)
                    && _start.Equals(other._start)
                    && _duration.Equals(other._duration)
                    && _comment.Equals(other._comment)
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
                // Only Duration is validated; other property names return an empty string.
                if (propertyName == "Duration")
                {
                    // Duration 0 counts as an error. A new entry has this error until Stop or
                    // Duration is set.
                    if (Duration <= 0)
                    {
                        result = "Duration should not be 0";
                    }
                    _errors["Duration"] = result;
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
}
