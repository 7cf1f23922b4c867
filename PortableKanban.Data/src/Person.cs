using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;

namespace PortableKanban.Data
{
	/// <summary>
	/// Represents a Person (developer, tester, etc) object of Portable Kanban Board
	/// </summary>
	[Serializable]
	public sealed class Person : IKanbanObject<Person>, IDataErrorInfo, INotifyPropertyChanged
	{
		/// <summary>
		/// Id of the Person object
		/// </summary>
		public Guid Id
		{ get { return _id; } set { SetField(ref _id, value, "Id"); } }
		private Guid _id = Guid.NewGuid();

		/// <summary>
		/// Name of the Person object
		/// </summary>
		public string Name
		{ get { return _name; } set { SetField(ref _name, value ?? string.Empty, "Name"); } }
		private string _name = "New Person";

		/// <summary>
		/// Initials of the Person object
		/// </summary>
		public string Initials
		{ get { return _initials; } set { SetField(ref _initials, value ?? string.Empty, "Initials"); } }
		private string _initials = string.Empty;

		/// <summary>
		/// E-mail of the Person object
		/// </summary>
		[DisplayName("E-mail")]
		public string Email
		{ get { return _email; } set { SetField(ref _email, value ?? string.Empty, "Email"); } }
		private string _email = string.Empty;

		/// <summary>
		/// Indicates whether the Person object is a default one for new tasks
		/// </summary>
		public bool Default
		{ get { return _default; } set { SetField(ref _default, value, "Default"); } }
		private bool _default;

		/// <summary>
		/// Indicates whether the Person object is a group of persons or not
		/// </summary>
		public bool Group
		{ get { return _group; } set { SetField(ref _group, value, "Group"); } }
		private bool _group;

		/// <summary>
		/// Group members
		/// </summary>
		public List<Guid> Members
		{
			get { return _members; }
			set { SetField(ref _members, value ?? new List<Guid>(), "Members"); }
		}
		private List<Guid> _members = new List<Guid>();

		/// <summary>
		/// Timestamp of the Person object
		/// </summary>
		public long TimeStamp
		{ get { return _timeStamp; } set { SetField(ref _timeStamp, value, "TimeStamp"); } }
		private long _timeStamp = DateTime.UtcNow.Ticks;

		/// <summary>
		/// Creates a copy of the specified Person object
		/// </summary>
		public Person DeepClone()
		{
			return new Person
			{
				_id = _id,
				_name = string.Copy(_name ?? string.Empty),
				_initials = string.Copy(_initials ?? string.Empty),
				_default = _default,
				_email = _email,
				_group = _group,
				_members = new List<Guid>(_members),
				_timeStamp = _timeStamp
			};
		}

		/// <summary>
		/// Indicates whether some other Person object is equal to this one
		/// </summary>
		public override bool Equals(object obj)
		{
			if (obj == null)
				return false;

			if (obj is Person)
			{
				var person = obj as Person;
				return _id.Equals(person._id) &&
					_name.Equals(person._name) &&
					_initials.Equals(person._initials) &&
					_default.Equals(person._default) &&
					_email.Equals(person._email) &&
					_group.Equals(person._group) &&
					_members.SequenceEqual(person._members) &&
					_timeStamp.Equals(person._timeStamp);
			}

			return false;
		}

		/// <summary>
		/// Serves as a hash function for a particular type
		/// </summary>
		public override int GetHashCode()
		{
			return _id.GetHashCode();
		}

		#region Property Validation

		/// <summary>
		/// Gets validation error(s) that are present on the Person object
		/// </summary>
		string IDataErrorInfo.Error
		{
			get
			{
				var sb = new StringBuilder();
				foreach (string key in _errors.Keys.OrderBy(x => x))
					if (_errors[key] != string.Empty)
					{
						sb.Append(key);
						sb.Append(": ");
						sb.Append(_errors[key]);
					}

				return sb.ToString();
			}
		}

		/// <summary>
		/// Checks a specified property and returns validation error for it
		/// </summary>
		string IDataErrorInfo.this[string columnName]
		{
			get
			{
				string result = string.Empty;
				if (columnName == "Name")
				{
					if (string.IsNullOrWhiteSpace(this.Name))
						result = "Name should not be empty";

					_errors["Name"] = result;
				}

				return result;
			}
		}

		private Dictionary<string, string> _errors = new Dictionary<string, string>();

		#endregion

		#region NotifyPropertyChanged

		/// <summary>
		/// Occurs when a property value is changed
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Compares current and new values for the given field and notifies if they are different
		/// </summary>
		/// <param name="field">Current field value</param>
		/// <param name="value">New field value</param>
		/// <param name="propertyName">Name of the property used to notify listeners</param>
		/// <returns>True if current and new values are different, false otherwise</returns>
		private bool SetField<T>(ref T field, T value, string propertyName = null)
		{
			if (EqualityComparer<T>.Default.Equals(field, value))
				return false;

			field = value;
			if (this.PropertyChanged != null)
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

			return true;
		}

		#endregion
	}
}
