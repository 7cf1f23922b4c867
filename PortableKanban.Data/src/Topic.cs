using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;

namespace PortableKanban.Data
{
	/// <summary>
	/// Represents a Topic object of Portable Kanban Board
	/// </summary>
	[Serializable]
	public sealed class Topic : IKanbanObject<Topic>, IDataErrorInfo, INotifyPropertyChanged
	{
		/// <summary>
		/// Id of the Topic object
		/// </summary>
		public Guid Id
		{ get { return _id; } set { SetField(ref _id, value, "Id"); } }
		private Guid _id = Guid.NewGuid();

		/// <summary>
		/// Name of the Topic object
		/// </summary>
		public string Name
		{ get { return _name; } set { SetField(ref _name, value ?? string.Empty, "Name"); } }
		private string _name = "New Topic";

		/// <summary>
		/// Kanban task font color of the Topic object
		/// </summary>
		[DisplayName("Text Color")]
		public Color TaskForeColor
		{ get { return _taskForeColor; } set { SetField(ref _taskForeColor, value, "TaskForeColor"); } }
		private Color _taskForeColor = Color.WhiteSmoke;

		/// <summary>
		/// Kanban task background color of the Topic object
		/// </summary>
		[DisplayName("Background Color")]
		public Color TaskBackColor
		{ get { return _taskBackColor; } set { SetField(ref _taskBackColor, value, "TaskBackColor"); } }
		private Color _taskBackColor = Color.Gray;

		/// <summary>
		/// Indicates whether the Topic object is a default one for new tasks
		/// </summary>
		public bool Default
		{ get { return _default; } set { SetField(ref _default, value, "Default"); } }
		private bool _default;

		/// <summary>
		/// Timestamp of the Topic object
		/// </summary>
		public long TimeStamp
		{ get { return _timeStamp; } set { SetField(ref _timeStamp, value, "TimeStamp"); } }
		private long _timeStamp = DateTime.UtcNow.Ticks;

		/// <summary>
		/// Creates a copy of the specified Topic object
		/// </summary>
		public Topic DeepClone()
		{
			return new Topic
			{
				_id = this.Id,
				_name = string.Copy(_name ?? string.Empty),
				_taskForeColor = _taskForeColor,
				_taskBackColor = _taskBackColor,
				_default = _default,
				_timeStamp = _timeStamp
			};
		}

		/// <summary>
		/// Indicates whether some other Topic object is equal to this one
		/// </summary>
		public override bool Equals(object obj)
		{
			if (obj == null)
				return false;

			if (obj is Topic)
			{
				var topic = obj as Topic;
				return _id.Equals(topic._id) &&
					_name.Equals(topic._name) &&
					this.TaskForeColor.Equals(topic.TaskForeColor) &&
					this.TaskBackColor.Equals(topic.TaskBackColor) &&
					_default.Equals(topic._default) &&
					_timeStamp.Equals(topic._timeStamp);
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
		/// Gets validation error(s) that are present on the Topic object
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
