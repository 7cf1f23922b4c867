using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;

namespace PortableKanban.Data
{
    /// <summary>
    /// Tag data
    /// </summary>
    [Serializable]
    public sealed class Tag : IKanbanObject<Tag>, IDataErrorInfo, INotifyPropertyChanged
    {
        /// <summary>
        /// Tag id
        /// </summary>
        private Guid _id = Guid.NewGuid();
        /// <summary>
        /// Tag id
        /// </summary>
        public Guid Id
        {
            // Tasks refer to tags by this id in their Tags list. DeepClone keeps it.
            get { return _id; }
            set { SetField(ref _id, value, "Id"); }
        }

        /// <summary>
        /// Tag name
        /// </summary>
        private string _name = "New Tag";
        /// <summary>
        /// Tag name
        /// </summary>
        public string Name
        {
            get { return _name; }
            // Null becomes an empty string, so Equals needs no null check.
            set { SetField(ref _name, value ?? string.Empty, "Name"); }
        }

        /// <summary>
        /// Tag color
        /// </summary>
        private Color _tagColor = Color.Gray;
        /// <summary>
        /// Tag color
        /// </summary>
        [DisplayName("Tag Color")]
        public Color TagColor
        {
            get { return _tagColor; }
            // Color equality also looks at whether a color is named or known. Assigning
            // Color.FromArgb with the same ARGB value as Color.Gray still counts as a change, and
            // Equals then returns false.
            set { SetField(ref _tagColor, value, "TagColor"); }
        }

        /// <summary>
        /// Set to TRUE when tag should be added to every task by default
        /// </summary>
        private bool _default;
        /// <summary>
        /// Set to TRUE when tag should be added to every task by default
        /// </summary>
        public bool Default
        {
            get { return _default; }
            set { SetField(ref _default, value, "Default"); }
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
        /// Performs a deep clone operation of the tag
        /// </summary>
        /// <returns>Deep clone of this tag</returns>
        public Tag DeepClone()
        {
            // Fields are written directly, so no events are raised. The clone equals its source
            // and has no subscribers or recorded errors.
            return new Tag()
            {
                _id = Id,
                _name = string.Copy(_name ?? string.Empty),
                _tagColor = _tagColor,
                _default = _default,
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
            if (obj is Tag)
            {
                var other = obj as Tag;
                // Compares by value over every field, including TimeStamp.
                return _id.Equals(other._id)
                    && _name.Equals(other._name)
                    && _tagColor.Equals(other._tagColor)
                    && _default.Equals(other._default)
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
