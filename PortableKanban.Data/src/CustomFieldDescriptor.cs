/*
 * Describes one user-defined field: its identity, display order, name, value type, default value,
 * a values string and a creation-time tick stamp. Every property setter goes through SetField,
 * which writes the backing field and raises PropertyChanged only when the value differs; the
 * string setters first turn null into an empty string. Validation for data binding works in two
 * steps: the indexer checks a column and stores its message in a dictionary, and the Error
 * property later joins whatever messages that dictionary holds. DeepClone and Equals cover the
 * seven persisted fields but not the error dictionary.
 */
namespace PortableKanban.Data
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using System.Runtime.CompilerServices;
    using System.ComponentModel;

    [Serializable]
    public sealed class CustomFieldDescriptor : IKanbanObject<CustomFieldDescriptor>, IDataErrorInfo, INotifyPropertyChanged
    {
        /// <summary>
        /// A new descriptor gets a fresh random identity, and DeepClone copies it, so a clone keeps
        /// the same Id and hash code.
        /// </summary>
        private Guid _id = Guid.NewGuid();
        private int _sortOrder;
        private string _name = "New Custom Field";
        private CustomFieldType _fieldType;
        private string _defaultValue = string.Empty;
        private string _values = string.Empty;
        private long _timeStamp = DateTime.UtcNow.Ticks;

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
            // Null becomes an empty string before the comparison in SetField, so assigning null
            // while the name is already empty raises no PropertyChanged event.
            set { SetField(ref _name, value ?? string.Empty); }
        }

        public CustomFieldType FieldType
        {
            get { return _fieldType; }
            set { SetField(ref _fieldType, value); }
        }

        public string DefaultValue
        {
            get { return _defaultValue; }
            set { SetField(ref _defaultValue, value ?? string.Empty); }
        }

        public string Values
        {
            get { return _values; }
            set { SetField(ref _values, value ?? string.Empty); }
        }

        public long TimeStamp
        {
            get { return _timeStamp; }
            set { SetField(ref _timeStamp, value); }
        }

        /// <summary>
        /// Returns a deep clone.
        /// </summary>
        public CustomFieldDescriptor DeepClone()
        {
            return new CustomFieldDescriptor
            {
                _id = this._id,
                _sortOrder = this._sortOrder,
                _name = this._name,
                _fieldType = this._fieldType,
                _defaultValue = this._defaultValue,
                _values = this._values,
                _timeStamp = this._timeStamp,
            };
        }

        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            if (!(obj is CustomFieldDescriptor)) return false;
            var other = obj as CustomFieldDescriptor;
            return _id.Equals(other._id)
                && _sortOrder.Equals(other._sortOrder)
                && _name.Equals(other._name)
                && _fieldType.Equals(other._fieldType)
                && _defaultValue.Equals(other._defaultValue)
                && _values.Equals(other._values)
                && _timeStamp.Equals(other._timeStamp);
        }

        /// <summary>
        /// Hashes only the identity; any two descriptors that Equals accepts share an _id, so they
        /// also hash alike.
        /// </summary>
        public override int GetHashCode()
        {
            return _id.GetHashCode();
        }

        #region IDataErrorInfo members

        string IDataErrorInfo.Error
        {
            get
            {
                var builder = new StringBuilder();
                // Keys are sorted so the joined text is stable, e.g. "Name: Name should not be
                // empty"; entries holding an empty message are skipped, and a column never passed
                // to the indexer contributes nothing.
                foreach (var columnName in _errors.Keys.OrderBy(x => x))
                {
                    if (_errors[columnName] != string.Empty)
                    {
                        if (builder.Length > 0) builder.Append("; ");
                        builder.Append(columnName);
                        builder.Append(": ");
                        builder.Append(_errors[columnName]);
                    }
                }
                return builder.ToString();
            }
        }

        private Dictionary<string, string> _errors = new Dictionary<string, string>();

        string IDataErrorInfo.this[string columnName]
        {
            get
            {
                var error = string.Empty;

                // Only Name is validated; any other column returns an empty message and leaves
                // _errors untouched.
                if (columnName == "Name")
                {
                    if (string.IsNullOrWhiteSpace(Name)) error = "Name should not be empty";
                    _errors["Name"] = error;
                }

                return error;
            }
        }

        #endregion IDataErrorInfo members

        #region INotifyPropertyChanged members

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// CallerMemberName fills propertyName with the calling property, so changing SortOrder
        /// from 3 to 5 raises PropertyChanged("SortOrder") and returns true, while setting 3 again
        /// returns false with no event.
        /// </summary>
        private bool SetField<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(field, value)) return false;
            field = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            return true;
        }

        #endregion INotifyPropertyChanged members
    }

    /// <summary>
    /// The Description attributes carry display text for each kind of custom field.
    /// </summary>
    public enum CustomFieldType
    {
        [Description("Text")] Text,
        [Description("List")] List,
        [Description("Integer")] Integer,
        [Description("Float value")] Float,
        [Description("Boolean")] Boolean,
        [Description("Date")] Date,
        [Description("Time/Interval")] Time,
        [Description("Date/Time")] DateTime,
        [Description("Person/Group")] Person,
        [Description("User")] User,
    }
}
