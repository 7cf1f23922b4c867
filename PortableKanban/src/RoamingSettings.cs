/*
 * Holds a kanban board's user settings and presents them in a property grid, where every public
 * property carries a category, display name and description, and every ShouldSerialize method
 * returns false. Picking the data source or the alert method rewrites the Browsable and ReadOnly
 * attributes of dependent properties through reflection, and RefreshProperties.All on those two
 * properties makes the grid re-read its property list. Passwords are kept only in encrypted
 * companion properties and are decrypted on every read. Plugin settings move both ways:
 * SavePluginSettings snapshots a plugin's attributed properties into PluginsSettings and
 * PluginsInfo, LoadPluginSettings pushes stored values back into the plugin and then re-snapshots,
 * and EditablePluginSettings builds a nested editable tree whose setters write into
 * PluginsSettings. Copying and equality both rely on a BinaryFormatter round trip of the whole
 * object.
 */
namespace PortableKanban
{
	#region Using Directives

	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.ComponentModel.Design;
	using System.Drawing;
	using System.Drawing.Design;
	using System.Globalization;
	using System.IO;
	using System.Reflection;
	using System.Runtime.InteropServices;
	using System.Runtime.Serialization;
	using System.Runtime.Serialization.Formatters.Binary;
	using System.Windows.Forms;
	using System.Windows.Forms.Design;
	using PortableKanban.Data;
	using ServiceStack.Text;
	using CategoryAttribute = System.ComponentModel.CategoryAttribute;
	using DescriptionAttribute = System.ComponentModel.DescriptionAttribute;

	#endregion

	/// <summary>
	/// Defines roaming (travelling) settings
	/// </summary>
	[Serializable]
	public sealed class RoamingSettings
	{
		#region Category Names

		/// <summary>
		/// The leading tab counts fall from eleven for Data to one for Miscellaneous, so sorting
		/// the raw category strings by ordinal order puts the groups in the order listed here, with
		/// Data first and Miscellaneous last, and without changing the visible words.
		/// </summary>
		private const string _catData = "\t\t\t\t\t\t\t\t\t\t\tData";
		private const string _catBoard = "\t\t\t\t\t\t\t\t\t\tBoard";
		private const string _catViews = "\t\t\t\t\t\t\t\t\tViews";
		private const string _catHeaders = "\t\t\t\t\t\t\t\tHeaders";
		private const string _catTasks = "\t\t\t\t\t\t\tTasks";
		private const string _catInfo = "\t\t\t\t\t\tTask Info";
		private const string _catTooltips = "\t\t\t\t\tTask Tooltips";
		private const string _catTimer = "\t\t\t\tTimer";
		private const string _catAlerts = "\t\t\tAlerts";
		private const string _catMisc = "\tMiscellaneous";

		#endregion

		#region Private Fields

		/// <summary>
		/// Backing fields exist only for properties whose getters or setters clamp, filter or react
		/// to the value; every other setting is an auto-property.
		/// </summary>
		private DataSourceOption _dataSource;
		private int _dbPort;
		private int _dbIndex;
		private bool _flushChanges;
		private uint _cardLines;
		private int _progressIncrement;
		/// <summary>
		/// These initializers run before the constructor, which never assigns EmailSmtpPort or
		/// EmailSmtpTimeout, so a new instance starts at port 587 and a 5-second timeout.
		/// </summary>
		private int _smtpPort = 587;
		private int _smtpTimeout = 5;
		private AlertMethodOption _alertMethod;

		#endregion

		/// <summary>
		/// Creates a new instance of class.
		/// </summary>
		public RoamingSettings()
		{
			// Data
			FlushChanges = true;
			// Assignments go through the property setters, so clamps and side effects run here as
			// well: ProgressIncrement is accepted because 5 is above zero, and CardLines stays at
			// 3 because it is at least 1.
			UpdateInterval = 5;
			// FlushChanges was set one line earlier while _dataSource still held its default,
			// Local (the enum's zero member), so true was stored unchanged. This assignment then
			// hides the server, port, index, password and auto-update rows and makes FlushChanges
			// editable.
			DataSource = DataSourceOption.Local;
			DbPort = 6379;
			DbServer = "localhost";
			DbIndex = 0;
			// The empty string passes through Trim and Crypto.Encrypt, so DbEncPassword holds the
			// encrypted form rather than staying null.
			DbPassword = string.Empty;
			AutoUpdate = true;

			// Board
			ShowTimer = true;
			Caption = "My Tasks";
			RightClickAction = RightClickOption.Nothing;

			// Views
			ViewId = Guid.Empty;
			BoardForeColor = Color.WhiteSmoke;
			BoardBackColor = Color.DimGray;
			DateTimeFormatInfo fi = CultureInfo.CurrentCulture.DateTimeFormat;
			// The format is built once from the culture current at construction. For en-US,
			// ShortDatePattern "M/d/yyyy" and ShortTimePattern "h:mm tt" give "ddd, M/d/yyyy h:mm
			// tt". A later culture change does not alter the stored string.
			DateTimeFormat = "ddd, " + fi.ShortDatePattern + " " + fi.ShortTimePattern;
			SelectedViewTabForeColor = Color.WhiteSmoke;
			SelectedViewTabBackColor = Color.Black;

			// Headers
			HeaderShowCount = true;
			HeaderShowLimit = true;
			HeaderShowEstimates = true;
			HeaderShowPoints = false;
			HeaderForeColor = Color.WhiteSmoke;
			HeaderBackColor = Color.Gray;

			// Tasks
			ShowSubtasksInEditBox = true;
			DefaultTaskForeColor = Color.WhiteSmoke;
			DefaultTaskBackColor = Color.Gray;
			WarmTaskForeColor = Color.WhiteSmoke;
			WarmTaskBackColor = Color.MediumBlue;
			WarmTaskFrameColor = Color.Goldenrod;
			WarmTasksThreshold = 7;
			HotTaskForeColor = Color.WhiteSmoke;
			HotTaskBackColor = Color.Blue;
			HotTaskFrameColor = Color.Yellow;
			HotTasksThreshold = 1;
			OverdueTaskForeColor = Color.WhiteSmoke;
			OverdueTaskBackColor = Color.OrangeRed;
			OverdueTaskFrameColor = Color.OrangeRed;
			BusinessDaysOnly = false;
			SelectedTaskForeColor = Color.WhiteSmoke;
			SelectedTaskBackColor = Color.Black;
			SelectedTaskFrames = false;
			SelectedTaskFrameColor = Color.WhiteSmoke;
			TrackedTaskForeColor = Color.WhiteSmoke;
			TrackedTaskBackColor = Color.Red;
			ProgressIncrement = 5;
			CardLines = 3;
			CardShowMarks = true;
			CardShowInitials = false;
			CardShowTags = true;
			CardTextAlignment = StringAlignment.Center;
			ShowTaskComments = true;
			CheckForDuplicates = true;
			WarnBeforeDeleting = true;
			// default(TaskPriority) is the enum's zero value, whatever member that is.
			DefaultPriority = default(TaskPriority);
			DefaultDeadlineTime = TimeSpan.Zero;

			// Task info
			ShowInfo = true;
			InfoShowPriority = true;
			InfoShowTopic = true;
			InfoShowPerson = true;
			InfoShowCreated = false;
			InfoShowDeadlineCompleted = true;
			InfoShowLink = false;
			InfoShowEstimate = false;
			InfoShowSpent = false;
			InfoTextAlignment = StringAlignment.Center;
			InfoShowSubtasks = false;
			InfoShowPoints = false;
			InfoShowProgress = true;
			InfoShowCommentsCount = false;
			InfoShowTags = false;

			// Task tooltips
			ShowToolTips = true;
			ToolTipShowText = true;
			ToolTipTextLimit = 200;
			ToolTipShowPriority = true;
			ToolTipShowTopic = true;
			ToolTipShowPerson = true;
			ToolTipShowCreated = false;
			ToolTipShowDeadlineCompleted = true;
			ToolTipShowLink = false;
			ToolTipShowEstimate = false;
			ToolTipShowSpent = false;
			ToolTipShowSubtasks = false;
			ToolTipShowPoints = false;
			ToolTipShowProgress = true;
			ToolTipShowCommentsCount = false;
			ToolTipShowTags = false;

			// Timer
			PlaySound = 1000;
			TaskBarProgress = true;
			TimerWorkInterval = 25;
			TimeShortBreakInterval = 5;
			TimerLongBreakInterval = 15;
			EnableTimeTracking = true;

			// Alerts
			AlertOnNewTask = false;
			AlertOnModifiedTask = false;
			AlertOnMovedTask = false;
			AlertOnDeletedTask = false;
			EmailLogon = true;
			EmailReviewMessage = true;
			EmailAttachFile = true;
			EmailNewTaskSubject = "PortableKanban Notification: New task has been created";
			EmailDeletedTaskSubject = "PortableKanban Notification: Task has been deleted";
			EmailEditedTaskSubject = "PortableKanban Notification: Task has been modified";
			EmailMovedTaskSubject = "PortableKanban Notification: Task has been moved";
			EmailSignature = "This is automatic message.";

			// Plugins
			PluginsSettings = new Dictionary<Guid, Dictionary<string, object>>();
			PluginsInfo = new Dictionary<Guid, PluginInfo>();

			// Misc
			RestoreWindowsLocation = true;
			CheckForUpdateOnStartup = true;
			AutoLogon = false;
			// Like DbPassword, both logon strings go through their setters, and the password is
			// stored only as encrypted text in EncLogonPassword.
			LogonUserName = string.Empty;
			LogonPassword = string.Empty;
			SearchInSubtasks = false;
			ReportIncludeComments = true;
			ReportIncludeSubTasks = true;
			ReportIncludeTimeTracks = true;
		}

		/// <summary>
		/// Deep clones this object.
		/// </summary>
		public RoamingSettings DeepClone()
		{
			// Makes a full copy by serializing every field into memory and reading it back. Each
			// object reachable from the fields, including each value inside PluginsSettings, must
			// be serializable, or Serialize throws a SerializationException.
			using (MemoryStream stream = new MemoryStream())
			{
				BinaryFormatter formatter = new BinaryFormatter();
				formatter.Serialize(stream, this);
				// Serialize leaves the stream position at the end. Without rewinding, Deserialize
				// would start with no bytes left to read and would fail.
				stream.Seek(0, SeekOrigin.Begin);
				return (RoamingSettings)formatter.Deserialize(stream);
			}
		}

		/// <summary>
		/// Compares this instance to a specified object and returns an indication of their relative values.
		/// </summary>
		/// <param name="obj"> An object to compare, or a null reference. </param>
		/// <returns> true if value is an instance of RoamingSettings and its value is the same as this instance; otherwise, false.</returns>
		public override bool Equals(object obj)
		{
			// Two objects count as equal only when their BinaryFormatter outputs match byte for
			// byte. Any field difference gives different bytes and so returns false.
			if (!(obj is RoamingSettings))
			{
				return false;
			}

			// One stream is reused for both objects. A null obj never gets this far, because the
			// type test above returns false for it.
			using (MemoryStream stream = new MemoryStream())
			{
				BinaryFormatter formatter = new BinaryFormatter();
				formatter.Serialize(stream, this);
				byte[] bytes = stream.ToArray();
				// Emptying the stream after each copy makes the next serialization start at
				// position zero, so ToArray returns only that object's bytes and nothing from the
				// previous write.
				stream.SetLength(0);
				formatter.Serialize(stream, obj);
				byte[] objBytes = stream.ToArray();
				stream.SetLength(0);

				// A length mismatch settles inequality without scanning the bytes. The loop runs
				// only when both arrays have the same length, so objBytes[i] is always in range.
				if (bytes.Length != objBytes.Length)
				{
					return false;
				}

				for (int i = 0; i < bytes.Length; i++)
				{
					if (bytes[i] != objBytes[i])
					{
						return false;
					}
				}

				return true;
			}
		}

		/// <summary>
		/// Returns the hash code for this instance.
		/// </summary>
		/// <returns>A 32-bit signed integer that is the hash code for this instance.</returns>
		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		/// <summary>
		/// Changes whether the property grid treats the named property as read-only.
		/// ReadOnlyAttribute has no setter, so the code writes its non-public isReadOnly field
		/// through reflection on the attribute object that TypeDescriptor returns for this type.
		/// The name must match a property of this class. If the runtime's attribute has no such
		/// field, the call changes nothing.
		/// </summary>
		private void SetReadOnlyAttribute(string field, bool value)
		{
			// The attribute is looked up through the type's property descriptors rather than
			// through this instance, so the change is made on the descriptor's attribute object
			// and not on a copy owned by this object.
			ReadOnlyAttribute attr = ((ReadOnlyAttribute)TypeDescriptor.GetProperties(GetType())[field].Attributes[typeof(ReadOnlyAttribute)]);
			FieldInfo fi = attr.GetType().GetField("isReadOnly", BindingFlags.Instance | BindingFlags.NonPublic);

			if (fi != null)
			{
				fi.SetValue(attr, value);
			}
		}

		/// <summary>
		/// Works like SetReadOnlyAttribute but toggles the non-public browsable field of
		/// BrowsableAttribute, which decides whether the property grid lists the named property.
		/// Properties that are toggled this way carry an explicit [Browsable] in their
		/// declarations, and this call overwrites that starting value.
		/// </summary>
		private void SetBrowsableAttribute(string field, bool value)
		{
			BrowsableAttribute attr = ((BrowsableAttribute)TypeDescriptor.GetProperties(GetType())[field].Attributes[typeof(BrowsableAttribute)]);
			FieldInfo fi = attr.GetType().GetField("browsable", BindingFlags.Instance | BindingFlags.NonPublic);

			if (fi != null)
			{
				fi.SetValue(attr, value);
			}
		}

		#region Data

		[Category(_catData)]
		[DisplayName("Data source")]
		[Description("Data source options: local file or database server.")]
		[TypeConverter(typeof(MyEnumConverter))]
		[RefreshProperties(RefreshProperties.All)]
		public DataSourceOption DataSource
		{
			// Plain read. The dependent properties are adjusted in the setter, not here.
			get
			{
				return _dataSource;
			}
			set
			{
				_dataSource = value;

				// Each choice sets every dependent attribute explicitly instead of flipping it, so
				// assigning the same value twice leaves the grid in the same state.
				switch (_dataSource)
				{
					case DataSourceOption.Local:
						SetBrowsableAttribute("DbServer", false);
						SetBrowsableAttribute("DbPort", false);
						SetBrowsableAttribute("DbIndex", false);
						SetBrowsableAttribute("DbPassword", false);
						SetBrowsableAttribute("AutoUpdate", false);
						// With a local file, flushing is a user choice, so the row is editable.
						SetReadOnlyAttribute("FlushChanges", false);
						break;
					case DataSourceOption.RedisServer:
						SetBrowsableAttribute("DbServer", true);
						SetBrowsableAttribute("DbPort", true);
						SetBrowsableAttribute("DbIndex", true);
						SetBrowsableAttribute("DbPassword", true);
						SetBrowsableAttribute("AutoUpdate", true);
						// On the server FlushChanges reads as true no matter what is stored, so
						// the row is shown read-only to match.
						SetReadOnlyAttribute("FlushChanges", true);
						break;
				}
			}
		}

		/// <summary>
		/// The property grid calls a private ShouldSerialize method named after each property.
		/// Returning false makes the grid treat the value as not changed from its default, so the
		/// value is not shown in bold. Every ShouldSerialize method in this class returns false.
		/// </summary>
		private bool ShouldSerializeDataSource()
		{
			return false;
		}

		[Category(_catData)]
		[DisplayName("Server")]
		[Description("Database server host name or IP address.")]
		[Browsable(true)]
		public string DbServer { get; set; }

		private bool ShouldSerializeDbServer()
		{
			return false;
		}

		[Category(_catData)]
		[DisplayName("Port")]
		[Description("Database server IP port. Default port is 6379.")]
		[Browsable(true)]
		public int DbPort
		{
			get
			{
				// The getter clamps the stored field too and writes the result back. A value that
				// reached _dbPort without going through the setter, such as through field-level
				// deserialization, is corrected on the first read: 0 becomes 1 and 70000 becomes
				// 65535.
				_dbPort = Math.Max(1, Math.Min(_dbPort, 65535));
				return _dbPort;
			}
			set
			{
				// Out-of-range input is pulled to the nearest bound, never rejected: -5 is stored
				// as 1 and 100000 as 65535.
				_dbPort = Math.Max(1, Math.Min(value, 65535));
			}
		}

		private bool ShouldSerializeDbPort()
		{
			return false;
		}

		[Category(_catData)]
		[DisplayName("Index")]
		[Description("Database index (0-15). Default index is '0'.")]
		[Browsable(true)]
		public int DbIndex
		{
			get
			{
				// Same read-time clamp as DbPort, to the range 0 to 15. A stored 20 reads back as
				// 15, and a stored -1 reads back as 0.
				_dbIndex = Math.Max(0, Math.Min(_dbIndex, 15));
				return _dbIndex;
			}
			set
			{
				_dbIndex = Math.Max(0, Math.Min(value, 15));
			}
		}

		private bool ShouldSerializeDbIndex()
		{
			return false;
		}

		/// <summary>
		/// Only this encrypted form holds the database password. It is persisted under the name
		/// "Password" and hidden from the grid, while the readable DbPassword is marked
		/// IgnoreDataMember.
		/// </summary>
		[DataMember(Name = "Password")]
		[Browsable(false)]
		public string DbEncPassword { get; set; }

		[Category(_catData)]
		[DisplayName("Password")]
		[Description("Master password required to get access to server databases. This password is common for all the users.")]
		[PasswordPropertyText(true)]
		[IgnoreDataMember]
		[Browsable(true)]
		public string DbPassword
		{
			get
			{
				// Decrypts on every read. Nothing caches the plain text.
				return Crypto.Decrypt(DbEncPassword);
			}
			set
			{
				// The value must not be null, because it is trimmed before encryption. Surrounding
				// spaces are dropped, so " secret " is stored as the encryption of "secret".
				DbEncPassword = Crypto.Encrypt(value.Trim());
			}
		}

		private bool ShouldSerializeDbPassword()
		{
			return false;
		}

		[Category(_catData)]
		[DisplayName("Flush changes")]
		[Description("Immediately save data after any change is made. This option is always on when data stored on the database server.")]
		[ReadOnly(false)]
		public bool FlushChanges
		{
			get
			{
				// While the source is the server, the getter forces the stored flag to true and
				// keeps it, so switching back to Local afterwards leaves flushing on until the
				// user clears it.
				_flushChanges = (DataSource == DataSourceOption.RedisServer) || _flushChanges;
				return _flushChanges;
			}
			set
			{
				// Under the server source, a false from the caller is ignored and true is stored
				// instead.
				_flushChanges = (DataSource == DataSourceOption.RedisServer) ? true : value;
			}
		}

		private bool ShouldSerializeFlushChanges()
		{
			return false;
		}

		[Category(_catData)]
		[DisplayName("Update interval")]
		[Description("Update interval in minutes. The program will use this interval to automatically save data to the local file or fetch updates from the database server. Set '0' to turn off periodic updates.")]
		public uint UpdateInterval { get; set; }

		private bool ShouldSerializeUpdateInterval()
		{
			return false;
		}

		[Category(_catData)]
		[DisplayName("Automatic Update")]
		[Description("Update kanban on any data change immediately.")]
		[Browsable(true)]
		public bool AutoUpdate { get; set; }

		private bool ShouldSerializeAutoUpdate()
		{
			return false;
		}

		#endregion

		#region Board

		[Category(_catBoard)]
		[DisplayName("Board name")]
		[Description("Optional board name, will appear in window caption.")]
		public string Caption { get; set; }

		private bool ShouldSerializeCaption()
		{
			return false;
		}

		[Category(_catBoard)]
		[DisplayName("Right click action")]
		[Description("Action on mouse right click over a task.")]
		[TypeConverter(typeof(MyEnumConverter))]
		public RightClickOption RightClickAction { get; set; }

		private bool ShouldSerializeRightClickAction()
		{
			return false;
		}

		/// <summary>
		/// The editor supplies a dialog for this value. DummyTypeConverter is a bare TypeConverter,
		/// and TypeConverter reports no conversion from string, so the grid does not accept typed
		/// text and the value changes only through the editor.
		/// </summary>
		[Category(_catBoard)]
		[DisplayName("Date/time format")]
		[Description("Format of date/time in toolbar.")]
		[Editor(typeof(DateTimeCustomFormatEditor), typeof(UITypeEditor))]
		[TypeConverter(typeof(DummyTypeConverter))]
		public string DateTimeFormat { get; set; }

		private bool ShouldSerializeDateTimeFormat()
		{
			return false;
		}

		/// <summary>
		/// Color settings are plain auto-properties with no validation. The constructor gives each
		/// one its starting value.
		/// </summary>
		[Category(_catBoard)]
		[DisplayName("Text color")]
		[Description("Text color used in toolbar.")]
		public Color BoardForeColor { get; set; }

		private bool ShouldSerializeBoardForeColor()
		{
			return false;
		}

		[Category(_catBoard)]
		[DisplayName("Background color")]
		[Description("Background board color.")]
		public Color BoardBackColor { get; set; }

		private bool ShouldSerializeBoardBackColor()
		{
			return false;
		}

		#endregion

		#region Views

		/// <summary>
		/// Font properties get no constructor value, so they start null. The descriptions treat an
		/// empty value as a request for the default font.
		/// </summary>
		[Category(_catViews)]
		[DisplayName("Font")]
		[Description("Select the font to be used in view tabs. Clear the value to choose default font.")]
		public Font ViewTabsFont { get; set; }

		private bool ShouldSerializeViewTabsFont()
		{
			return false;
		}

		[Category(_catViews)]
		[DisplayName("Selected text color")]
		[Description("Text color used for selected view tab.")]
		public Color SelectedViewTabForeColor { get; set; }

		private bool ShouldSerializeSelectedViewTabForeColor()
		{
			return false;
		}

		[Category(_catViews)]
		[DisplayName("Selected background color")]
		[Description("Background color used for selected view tab.")]
		public Color SelectedViewTabBackColor { get; set; }

		private bool ShouldSerializeSelectedViewTabBackColor()
		{
			return false;
		}

		#endregion

		#region Headers

		[Category(_catHeaders)]
		[DisplayName("Font")]
		[Description("Select the font to be used in column tasksHeaders. Clear the value to choose default font.")]
		public Font HeaderFont { get; set; }

		private bool ShouldSerializeHeaderFont()
		{
			return false;
		}

		[Category(_catHeaders)]
		[DisplayName("Show count")]
		[Description("Show task count in column tasksHeaders. Note: count depends on the current view.")]
		public bool HeaderShowCount { get; set; }

		private bool ShouldSerializeHeaderShowCount()
		{
			return false;
		}

		[Category(_catHeaders)]
		[DisplayName("Show limit")]
		[Description("Show task limit in column tasksHeaders.")]
		public bool HeaderShowLimit { get; set; }

		private bool ShouldSerializeHeaderShowLimit()
		{
			return false;
		}

		[Category(_catHeaders)]
		[DisplayName("Show estimates")]
		[Description("Show amount of task estimates in column tasksHeaders (excluding completed tasks). Note: amount depends on the current view.")]
		public bool HeaderShowEstimates { get; set; }

		private bool ShouldSerializeHeaderShowEstimates()
		{
			return false;
		}

		[Category(_catHeaders)]
		[DisplayName("Show points")]
		[Description("Show amount of task points in column tasksHeaders. Note: amount depends on the current view.")]
		public bool HeaderShowPoints { get; set; }

		private bool ShouldSerializeHeaderShowPoints()
		{
			return false;
		}

		[Category(_catHeaders)]
		[DisplayName("Text color")]
		[Description("Text color used in column tasksHeaders.")]
		public Color HeaderForeColor { get; set; }

		private bool ShouldSerializeHeaderForeColor()
		{
			return false;
		}

		[Category(_catHeaders)]
		[DisplayName("Background color")]
		[Description("Background color used in column tasksHeaders.")]
		public Color HeaderBackColor { get; set; }

		private bool ShouldSerializeHeaderBackColor()
		{
			return false;
		}

		#endregion

		#region Tasks

		[Category(_catTasks)]
		[DisplayName("Font")]
		[Description("Select the font to be used in task cards. Clear the value to choose default font.")]
		public Font CardFont { get; set; }

		private bool ShouldSerializeCardFont()
		{
			return false;
		}

		[Category(_catTasks)]
		[DisplayName("Height")]
		[Description("Height of task cards in lines of text.")]
		public uint CardLines
		{
			get
			{
				// A stored 0, for example one restored without the setter, reads back as 1 and is
				// written back to the field.
				_cardLines = Math.Max(1, _cardLines);
				return _cardLines;
			}
			set
			{
				// Zero is raised to 1. The type is unsigned, so values below zero cannot occur.
				_cardLines = Math.Max(1, value);
			}
		}

		private bool ShouldSerializeCardLines()
		{
			return false;
		}

		[Category(_catTasks)]
		[DisplayName("Text alignment")]
		[Description("Alignment of task text.")]
		public StringAlignment CardTextAlignment { get; set; }

		private bool ShouldSerializeCardTextAlignment()
		{
			return false;
		}

		[Category(_catTasks)]
		[DisplayName("Show marks")]
		[Description("Show priority marks in task cards in front of task text.")]
		public bool CardShowMarks { get; set; }

		private bool ShouldSerializeCardShowMarks()
		{
			return false;
		}

		[Category(_catTasks)]
		[DisplayName("Show initials")]
		[Description("Show person initials in task cards in front of task text.")]
		public bool CardShowInitials { get; set; }

		private bool ShouldSerializeCardShowInitials()
		{
			return false;
		}

		[Category(_catTasks)]
		[DisplayName("Show tags")]
		[Description("Show tags in task cards.")]
		public bool CardShowTags { get; set; }

		private bool ShouldSerializeCardShowTags()
		{
			return false;
		}

		[Category(_catTasks)]
		[DisplayName("Thick tags")]
		[Description("Draw thick tags in task cards.")]
		public bool ThickTags { get; set; }

		private bool ShouldSerializeThickTags()
		{
			return false;
		}

		[Category(_catTasks)]
		[DisplayName("Default text color")]
		[Description("Text color used for tasks that are not related to any topic.")]
		public Color DefaultTaskForeColor { get; set; }

		private bool ShouldSerializeDefaultTaskForeColor()
		{
			return false;
		}

		[Category(_catTasks)]
		[DisplayName("Default background color")]
		[Description("Background color used for tasks that are not related to any topic.")]
		public Color DefaultTaskBackColor { get; set; }

		private bool ShouldSerializeDefaultTaskBackColor()
		{
			return false;
		}

		[Category(_catTasks)]
		[DisplayName("Selected text color")]
		[Description("Text color used for selected tasks.")]
		public Color SelectedTaskForeColor { get; set; }

		private bool ShouldSerializeSelectedTaskForeColor()
		{
			return false;
		}

		[Category(_catTasks)]
		[DisplayName("Selected background color")]
		[Description("Background color used for selected tasks.")]
		public Color SelectedTaskBackColor { get; set; }

		private bool ShouldSerializeSelectedTaskBackColor()
		{
			return false;
		}

		[Category(_catTasks)]
		[DisplayName("Frame selected tasks")]
		[Description("Draw frames around selected tasks instead of changing selected task colors.")]
		public bool SelectedTaskFrames { get; set; }

		private bool ShouldSerializeSelectedTaskFrames()
		{
			return false;
		}

		[Category(_catTasks)]
		[DisplayName("Selected frame color")]
		[Description("Frame color used for selected tasks.")]
		public Color SelectedTaskFrameColor { get; set; }

		private bool ShouldSerializeSelectedTaskFrameColor()
		{
			return false;
		}

		[Category(_catTasks)]
		[DisplayName("Thick frames")]
		[Description("Draw thick frames around selected tasks.")]
		public bool SelectedTaskThickFrames { get; set; }

		private bool ShouldSerializeSelectedTaskThickFrames()
		{
			return false;
		}

		/// <summary>
		/// The thresholds are unsigned, so the grid cannot store a negative count of days.
		/// </summary>
		[Category(_catTasks)]
		[DisplayName("Warm task threshold")]
		[Description("Days remaining before the deadline to mark a task as 'warm'. Set '0' to turn off highlighting.")]
		public uint WarmTasksThreshold { get; set; }

		private bool ShouldSerializeWarmTasksThreshold()
		{
			return false;
		}

		[Category(_catTasks)]
		[DisplayName("Warm text color")]
		[Description("Text color used for 'warm' tasks.")]
		public Color WarmTaskForeColor { get; set; }

		private bool ShouldSerializeWarmTaskForeColor()
		{
			return false;
		}

		[Category(_catTasks)]
		[DisplayName("Warm background color")]
		[Description("Background color used for 'warm' tasks.")]
		public Color WarmTaskBackColor { get; set; }

		private bool ShouldSerializeWarmTaskBackColor()
		{
			return false;
		}

		[Category(_catTasks)]
		[DisplayName("Warm frame color")]
		[Description("Color used for 'warm' task frame.")]
		public Color WarmTaskFrameColor { get; set; }

		private bool ShouldSerializeWarmTaskFrameColor()
		{
			return false;
		}

		[Category(_catTasks)]
		[DisplayName("Hot task threshold")]
		[Description("Days remaining before the deadline to mark a task as 'hot'. Set '0' to turn off highlighting.")]
		public uint HotTasksThreshold { get; set; }

		private bool ShouldSerializeHotTasksThreshold()
		{
			return false;
		}

		[Category(_catTasks)]
		[DisplayName("Hot text color")]
		[Description("Text color used for 'hot' tasks.")]
		public Color HotTaskForeColor { get; set; }

		private bool ShouldSerializeHotTaskForeColor()
		{
			return false;
		}

		[Category(_catTasks)]
		[DisplayName("Hot background color")]
		[Description("Background color used for 'hot' tasks.")]
		public Color HotTaskBackColor { get; set; }

		private bool ShouldSerializeHotTaskBackColor()
		{
			return false;
		}

		[Category(_catTasks)]
		[DisplayName("Hot frame color")]
		[Description("Color used for 'hot' task frame.")]
		public Color HotTaskFrameColor { get; set; }

		private bool ShouldSerializeHotTaskFrameColor()
		{
			return false;
		}

		[Category(_catTasks)]
		[DisplayName("Overdue text color")]
		[Description("Text color used for overdue tasks.")]
		public Color OverdueTaskForeColor { get; set; }

		private bool ShouldSerializeOverdueTaskForeColor()
		{
			return false;
		}

		[Category(_catTasks)]
		[DisplayName("Overdue background color")]
		[Description("Background color used for overdue tasks.")]
		public Color OverdueTaskBackColor { get; set; }

		private bool ShouldSerializeOverdueTaskBackColor()
		{
			return false;
		}

		[Category(_catTasks)]
		[DisplayName("Overdue frame color")]
		[Description("Color used for overdue task frame.")]
		public Color OverdueTaskFrameColor { get; set; }

		private bool ShouldSerializeOverdueTaskFrameColor()
		{
			return false;
		}

		[Category(_catTasks)]
		[DisplayName("Frame warm/hot/overdue tasks")]
		[Description("Draw frames around warm, hot and overdue tasks instead of changing task colors.")]
		public bool WarmHotTaskFrames { get; set; }

		private bool ShouldSerializeWarmHotTaskFrames()
		{
			return false;
		}

		[Category(_catTasks)]
		[DisplayName("Warm/hot/overdue thick frames")]
		[Description("Draw thick frames around warm, hot and overdue tasks.")]
		public bool WarmHotTaskThickFrames { get; set; }

		private bool ShouldSerializeWarmHotTaskThickFrames()
		{
			return false;
		}

		[Category(_catTasks)]
		[DisplayName("Business days only")]
		[Description("Count only business days when checking thresholds (excluding Saturdays and Sundays).")]
		public bool BusinessDaysOnly { get; set; }

		private bool ShouldSerializeBusinessDaysOnly()
		{
			return false;
		}

		[Category(_catTasks)]
		[DisplayName("Tracked text color")]
		[Description("Text color used for tracked tasks.")]
		public Color TrackedTaskForeColor { get; set; }

		private bool ShouldSerializeTrackedTaskForeColor()
		{
			return false;
		}

		[Category(_catTasks)]
		[DisplayName("Tracked background color")]
		[Description("Background color used for tracked tasks.")]
		public Color TrackedTaskBackColor { get; set; }

		private bool ShouldSerializeTrackedTaskBackColor()
		{
			return false;
		}

		[Category(_catTasks)]
		[DisplayName("Show subtasks")]
		[Description("Always show subtasks when editing a task.")]
		public bool ShowSubtasksInEditBox { get; set; }

		private bool ShouldSerializeShowSubtasksInEditBox()
		{
			return false;
		}

		[Category(_catTasks)]
		[DisplayName("Check for duplicates")]
		[Description("Check for duplicates when adding new tasks.")]
		public bool CheckForDuplicates { get; set; }

		private bool ShouldSerializeCheckForDuplicates()
		{
			return false;
		}

		[Category(_catTasks)]
		[DisplayName("Warn before deleting")]
		[Description("Show warning before deleting tasks.")]
		public bool WarnBeforeDeleting { get; set; }

		private bool ShouldSerializeWarnBeforeDeleting()
		{
			return false;
		}

		[Category(_catTasks)]
		[DisplayName("Progress increment")]
		[Description("Progress increment in percents.")]
		public int ProgressIncrement
		{
			get
			{
				return _progressIncrement;
			}
			set
			{
				// Values of zero or below are dropped silently and the previous increment stays.
				// After construction, setting 0 or -10 leaves 5 in place.
				if (value > 0)
				{
					_progressIncrement = value;
				}
			}
		}

		private bool ShouldSerializeProgressIncrement()
		{
			return false;
		}

		[Category(_catTasks)]
		[DisplayName("Disable \"Created\"")]
		[Description("Disable editing of creation date.")]
		public bool DisableCreated { get; set; }

		private bool ShouldSerializeDisableCreated()
		{
			return false;
		}

		[Category(_catTasks)]
		[DisplayName("Default priority")]
		[Description("Default priority for new tasks.")]
		public TaskPriority DefaultPriority { get; set; }

		private bool ShouldSerializeDefaultPriority()
		{
			return false;
		}

		/// <summary>
		/// TimePicker edits this value through a drop-down, and DummyTypeConverter blocks typed
		/// text, as with DateTimeFormat.
		/// </summary>
		[Category(_catTasks)]
		[DisplayName("Default deadline time")]
		[Description("Default deadline time for new tasks.")]
		[Editor(typeof(TimePicker), typeof(UITypeEditor))]
		[TypeConverter(typeof(DummyTypeConverter))]
		public TimeSpan DefaultDeadlineTime { get; set; }

		private bool ShouldSerializeDefaultDeadlineTime()
		{
			return false;
		}

		[Category(_catTasks)]
		[DisplayName("Show comments")]
		[Description("Show task comments.")]
		public bool ShowTaskComments { get; set; }

		private bool ShouldSerializeShowTaskComments()
		{
			return false;
		}

		#endregion

		#region Task Info

		[Category(_catInfo)]
		[DisplayName("Show info")]
		[Description("Show more info in task cards (below task text).")]
		public bool ShowInfo { get; set; }

		private bool ShouldSerializeShowInfo()
		{
			return false;
		}

		[Category(_catInfo)]
		[DisplayName("Info font")]
		[Description("Select the font to be used in task cards for optional information shown below task text. Clear the value to choose default font.")]
		public Font CardInfoFont { get; set; }

		private bool ShouldSerializeCardInfoFont()
		{
			return false;
		}

		[Category(_catInfo)]
		[DisplayName("Info alignment")]
		[Description("Alignment of info text.")]
		public StringAlignment InfoTextAlignment { get; set; }

		private bool ShouldSerializeInfoTextAlignment()
		{
			return false;
		}

		[Category(_catInfo)]
		[DisplayName("Show priority")]
		[Description("Show priority in task cards (below task text).")]
		public bool InfoShowPriority { get; set; }

		private bool ShouldSerializeInfoShowPriority()
		{
			return false;
		}

		[Category(_catInfo)]
		[DisplayName("Show topic")]
		[Description("Show topic in task cards (below task text).")]
		public bool InfoShowTopic { get; set; }

		private bool ShouldSerializeInfoShowTopic()
		{
			return false;
		}

		[Category(_catInfo)]
		[DisplayName("Show person")]
		[Description("Show person initials or name in task cards (below task text).")]
		public bool InfoShowPerson { get; set; }

		private bool ShouldSerializeInfoShowPerson()
		{
			return false;
		}

		[Category(_catInfo)]
		[DisplayName("Show created")]
		[Description("Show creation date in task cards (below task text).")]
		public bool InfoShowCreated { get; set; }

		private bool ShouldSerializeInfoShowCreated()
		{
			return false;
		}

		[Category(_catInfo)]
		[DisplayName("Show deadline/completed")]
		[Description("Show deadline or completion date in task cards (below task text).")]
		public bool InfoShowDeadlineCompleted { get; set; }

		private bool ShouldSerializeInfoShowDeadlineCompleted()
		{
			return false;
		}

		[Category(_catInfo)]
		[DisplayName("Show subtask count")]
		[Description("Show count of subtasks in task cards (below task text).")]
		public bool InfoShowSubtasks { get; set; }

		private bool ShouldSerializeInfoShowSubtasks()
		{
			return false;
		}

		[Category(_catInfo)]
		[DisplayName("Show estimate")]
		[Description("Show estimate in task cards (below task text).")]
		public bool InfoShowEstimate { get; set; }

		private bool ShouldSerializeInfoShowEstimate()
		{
			return false;
		}

		[Category(_catInfo)]
		[DisplayName("Show spent time")]
		[Description("Show spent time in task cards (below task text).")]
		public bool InfoShowSpent { get; set; }

		private bool ShouldSerializeInfoShowSpent()
		{
			return false;
		}

		[Category(_catInfo)]
		[DisplayName("Show points")]
		[Description("Show points in task cards (below task text).")]
		public bool InfoShowPoints { get; set; }

		private bool ShouldSerializeInfoShowPoints()
		{
			return false;
		}

		[Category(_catInfo)]
		[DisplayName("Show progress")]
		[Description("Show progress in task cards (below task text).")]
		public bool InfoShowProgress { get; set; }

		private bool ShouldSerializeInfoShowProgress()
		{
			return false;
		}

		[Category(_catInfo)]
		[DisplayName("Show comments count")]
		[Description("Show count of comments in task cards (below task text).")]
		public bool InfoShowCommentsCount { get; set; }

		private bool ShouldSerializeInfoShowCommentsCount()
		{
			return false;
		}

		[Category(_catInfo)]
		[DisplayName("Show tags")]
		[Description("Show tags in task cards (below task text).")]
		public bool InfoShowTags { get; set; }

		private bool ShouldSerializeInfoShowTags()
		{
			return false;
		}

		[Category(_catInfo)]
		[DisplayName("Show link")]
		[Description("Show link in task cards (below task text).")]
		public bool InfoShowLink { get; set; }

		private bool ShouldSerializeInfoShowLink()
		{
			return false;
		}

		#endregion

		#region Task Tooltips

		[Category(_catTooltips)]
		[DisplayName("Show tooltips")]
		[Description("Show tooltips near every task.")]
		public bool ShowToolTips { get; set; }

		private bool ShouldSerializeShowToolTips()
		{
			return false;
		}

		[Category(_catTooltips)]
		[DisplayName("Show text")]
		[Description("Show text in tooltips.")]
		public bool ToolTipShowText { get; set; }

		private bool ShouldSerializeToolTipShowText()
		{
			return false;
		}

		/// <summary>
		/// Unsigned, so 0 is the lowest value, and the description gives 0 the meaning of no length
		/// limit.
		/// </summary>
		[Category(_catTooltips)]
		[DisplayName("Text limit")]
		[Description("Tooltip text length limit. Set '0' to remove limit and display full text in tooltips.")]
		public uint ToolTipTextLimit { get; set; }

		private bool ShouldSerializeToolTipTextLimit()
		{
			return false;
		}

		[Category(_catTooltips)]
		[DisplayName("Show priority")]
		[Description("Show priority in tooltips.")]
		public bool ToolTipShowPriority { get; set; }

		private bool ShouldSerializeToolTipShowPriority()
		{
			return false;
		}

		[Category(_catTooltips)]
		[DisplayName("Show topic")]
		[Description("Show topic in tooltips.")]
		public bool ToolTipShowTopic { get; set; }

		private bool ShouldSerializeToolTipShowTopic()
		{
			return false;
		}

		[Category(_catTooltips)]
		[DisplayName("Show person")]
		[Description("Show person name in tooltips.")]
		public bool ToolTipShowPerson { get; set; }

		private bool ShouldSerializeToolTipShowPerson()
		{
			return false;
		}

		[Category(_catTooltips)]
		[DisplayName("Show created")]
		[Description("Show creation date in tooltips.")]
		public bool ToolTipShowCreated { get; set; }

		private bool ShouldSerializeToolTipShowCreated()
		{
			return false;
		}

		[Category(_catTooltips)]
		[DisplayName("Show deadline/completed")]
		[Description("Show deadline or completion date in tooltips.")]
		public bool ToolTipShowDeadlineCompleted { get; set; }

		private bool ShouldSerializeToolTipShowDeadlineCompleted()
		{
			return false;
		}

		[Category(_catTooltips)]
		[DisplayName("Show subtask count")]
		[Description("Show count of subtasks in tooltips.")]
		public bool ToolTipShowSubtasks { get; set; }

		private bool ShouldSerializeToolTipShowSubtasks()
		{
			return false;
		}

		[Category(_catTooltips)]
		[DisplayName("Show estimate")]
		[Description("Show estimate in tooltips.")]
		public bool ToolTipShowEstimate { get; set; }

		private bool ShouldSerializeToolTipShowEstimate()
		{
			return false;
		}

		[Category(_catTooltips)]
		[DisplayName("Show spent time")]
		[Description("Show spent time in tooltips.")]
		public bool ToolTipShowSpent { get; set; }

		private bool ShouldSerializeToolTipShowSpent()
		{
			return false;
		}

		[Category(_catTooltips)]
		[DisplayName("Show points")]
		[Description("Show points in tooltips.")]
		public bool ToolTipShowPoints { get; set; }

		private bool ShouldSerializeToolTipShowPoints()
		{
			return false;
		}

		[Category(_catTooltips)]
		[DisplayName("Show progress")]
		[Description("Show progress in tooltips.")]
		public bool ToolTipShowProgress { get; set; }

		private bool ShouldSerializeToolTipShowProgress()
		{
			return false;
		}

		[Category(_catTooltips)]
		[DisplayName("Show comments count")]
		[Description("Show count of comments in tooltips.")]
		public bool ToolTipShowCommentsCount { get; set; }

		private bool ShouldSerializeToolTipShowCommentsCount()
		{
			return false;
		}

		[Category(_catTooltips)]
		[DisplayName("Show tags")]
		[Description("Show tags in tooltips.")]
		public bool ToolTipShowTags { get; set; }

		private bool ShouldSerializeToolTipShowTags()
		{
			return false;
		}

		[Category(_catTooltips)]
		[DisplayName("Show link")]
		[Description("Show link in tooltips.")]
		public bool ToolTipShowLink { get; set; }

		private bool ShouldSerializeToolTipShowLink()
		{
			return false;
		}

		#endregion

		#region Timer

		/// <summary>
		/// The three timer intervals are unsigned minute counts, and the descriptions give 0 the
		/// meaning of no limit.
		/// </summary>
		[Category(_catTimer)]
		[DisplayName("Work interval")]
		[Description("Work interval (in minutes). Set '0' to turn off limit.")]
		public uint TimerWorkInterval { get; set; }

		private bool ShouldSerializeTimerWorkInterval()
		{
			return false;
		}

		[Category(_catTimer)]
		[DisplayName("Short break interval")]
		[Description("Short break interval (in minutes). Set '0' to turn off limit.")]
		public uint TimeShortBreakInterval { get; set; }

		private bool ShouldSerializeTimeShortBreakInterval()
		{
			return false;
		}

		[Category(_catTimer)]
		[DisplayName("Long break interval")]
		[Description("Long break interval (in minutes). Set '0' to turn off limit.")]
		public uint TimerLongBreakInterval { get; set; }

		private bool ShouldSerializeTimerLongBreakInterval()
		{
			return false;
		}

		/// <summary>
		/// Signed, unlike the timer intervals, so a negative value can be stored here.
		/// </summary>
		[Category(_catTimer)]
		[DisplayName("Play sound")]
		[Description("Play sound multiple times when timer elapsed. Set '0' to turn off sound.")]
		public int PlaySound { get; set; }

		private bool ShouldSerializePlaySound()
		{
			return false;
		}

		[Category(_catTimer)]
		[DisplayName("Timer progress in taskbar")]
		[Description("Show timer progress in the taskbar (Windows 7 or higher only).")]
		public bool TaskBarProgress { get; set; }

		private bool ShouldSerializeTaskBarProgress()
		{
			return false;
		}

		[Category(_catTimer)]
		[DisplayName("Enable time tracking")]
		[Description("Track time spent on any task. Tracking always starts with the selected task.")]
		public bool EnableTimeTracking { get; set; }

		private bool ShouldSerializeEnableTimeTracking()
		{
			return false;
		}

		#endregion

		#region Alerts

		[Category(_catAlerts)]
		[DisplayName("Alert assignees on new tasks")]
		[Description("Send alert message to the assigned person or group when a new task has been created.")]
		public bool AlertOnNewTask { get; set; }

		private bool ShouldSerializeAlertOnNewTask()
		{
			return false;
		}

		[Category(_catAlerts)]
		[DisplayName("Alert assignees on modified tasks")]
		[Description("Send alert message to the assigned person or group when a task has been modified.")]
		public bool AlertOnModifiedTask { get; set; }

		private bool ShouldSerializeAlertOnModifiedTask()
		{
			return false;
		}

		[Category(_catAlerts)]
		[DisplayName("Alert assignees on moved tasks")]
		[Description("Send alert message to the assigned person or group when a task has been moved to another column or within the same column.")]
		public bool AlertOnMovedTask { get; set; }

		private bool ShouldSerializeAlertOnMovedTask()
		{
			return false;
		}

		[Category(_catAlerts)]
		[DisplayName("Alert assignees on deleted tasks")]
		[Description("Send alert message to the assigned person or group when a task has been deleted.")]
		public bool AlertOnDeletedTask { get; set; }

		private bool ShouldSerializeAlertOnDeletedTask()
		{
			return false;
		}

		[Category(_catAlerts)]
		[DisplayName("Alert method")]
		[Description("Select the method to deliver alert messages to assignees.")]
		[TypeConverter(typeof(MyEnumConverter))]
		[RefreshProperties(RefreshProperties.All)]
		public AlertMethodOption AlertMethod
		{
			get
			{
				// Plain read. The visibility of the e-mail rows is recomputed only when the value
				// is assigned.
				return _alertMethod;
			}
			set
			{
				_alertMethod = value;

				// Each alert method maps to three flags. None gives all false, EmailMapi gives
				// MAPI and e-mail true, EmailSmtp gives SMTP and e-mail true.
				bool isEmailMapi = _alertMethod == AlertMethodOption.EmailMapi;
				bool isEmailSmpt = _alertMethod == AlertMethodOption.EmailSmtp;
				bool isEmail = isEmailMapi || isEmailSmpt;

				// MAPI shows only the logon and review rows, SMTP shows the server, sender,
				// credential and delivery rows, and either e-mail method shows the attachment,
				// subject and signature rows. With None, every row below is hidden.
				SetBrowsableAttribute("EmailLogon", isEmailMapi);
				SetBrowsableAttribute("EmailReviewMessage", isEmailMapi);
				SetBrowsableAttribute("EmailSenderAddress", isEmailSmpt);
				SetBrowsableAttribute("EmailSenderName", isEmailSmpt);
				SetBrowsableAttribute("EmailSenderPassword", isEmailSmpt);
				SetBrowsableAttribute("EmailSmtpHost", isEmailSmpt);
				SetBrowsableAttribute("EmailSmtpPort", isEmailSmpt);
				SetBrowsableAttribute("EmailSmtpEnableSSL", isEmailSmpt);
				SetBrowsableAttribute("EmailSmtpTimeout", isEmailSmpt);
				SetBrowsableAttribute("EmailSmtpDeliveryMethod", isEmailSmpt);
				SetBrowsableAttribute("EmailSmtpPickupDirectory", isEmailSmpt);
				SetBrowsableAttribute("EmailSmtpUseDefaultCredentials", isEmailSmpt);
				SetBrowsableAttribute("EmailSmtpSPN", isEmailSmpt);
				SetBrowsableAttribute("EmailAttachFile", isEmail);
				SetBrowsableAttribute("EmailNewTaskSubject", isEmail);
				SetBrowsableAttribute("EmailEditedTaskSubject", isEmail);
				SetBrowsableAttribute("EmailDeletedTaskSubject", isEmail);
				SetBrowsableAttribute("EmailMovedTaskSubject", isEmail);
				SetBrowsableAttribute("EmailSignature", isEmail);
			}
		}

		private bool ShouldSerializeAlertMethod()
		{
			return false;
		}

		[Category(_catAlerts)]
		[Browsable(false)]
		[DisplayName("Logon")]
		[Description("E-mail client requires logon before sending messages.")]
		public bool EmailLogon { get; set; }

		private bool ShouldSerializeEmailLogon()
		{
			return false;
		}

		[Category(_catAlerts)]
		[Browsable(false)]
		[DisplayName("Review messages")]
		[Description("Review messages before sending.")]
		public bool EmailReviewMessage { get; set; }

		private bool ShouldSerializeEmailReviewMessage()
		{
			return false;
		}

		[Category(_catAlerts)]
		[Browsable(false)]
		[DisplayName("SMTP host")]
		[Description("SMTP host name or IP address, e.g. smtp.gmail.com.")]
		public string EmailSmtpHost { get; set; }

		private bool ShouldSerializeEmailSmtpHost()
		{
			return false;
		}

		[Category(_catAlerts)]
		[Browsable(false)]
		[DisplayName("SMTP port")]
		[Description("SMTP port, e.g. 587.")]
		public int EmailSmtpPort
		{
			get
			{
				// Read-time clamp to 1 through 65535, as with DbPort. It starts at 587 from the
				// field initializer.
				_smtpPort = Math.Max(1, Math.Min(_smtpPort, 65535));
				return _smtpPort;
			}
			set
			{
				_smtpPort = Math.Max(1, Math.Min(value, 65535));
			}
		}

		private bool ShouldSerializeEmailSmtpPort()
		{
			return false;
		}

		/// <summary>
		/// Hidden until AlertMethod is EmailSmtp. The enum's names are the same as the member names
		/// of System.Net.Mail.SmtpDeliveryMethod.
		/// </summary>
		[Category(_catAlerts)]
		[Browsable(false)]
		[DisplayName("SMTP delivery method")]
		[Description("Specifies how email messages are delivered.")]
		[TypeConverter(typeof(MyEnumConverter))]
		public EmailSmptpDeliveryOption EmailSmtpDeliveryMethod { get; set; }

		private bool ShouldSerializeEmailSmtpDeliveryMethod()
		{
			return false;
		}

		[Category(_catAlerts)]
		[Browsable(false)]
		[DisplayName("Pickup directory")]
		[Description("The folder where applications save mail messages to be processed by the local SMTP server.")]
		[Editor(typeof(FolderNameEditor), typeof(UITypeEditor))]
		public string EmailSmtpPickupDirectory { get; set; }

		private bool ShouldSerializeEmailSmtpPickupDirectory()
		{
			return false;
		}

		[Category(_catAlerts)]
		[Browsable(false)]
		[DisplayName("SPN")]
		[Description("Service Provider Name (SPN) to use for authentication when using extended protection.")]
		public string EmailSmtpSPN { get; set; }

		private bool ShouldSerializeEmailSmtpSPN()
		{
			return false;
		}

		[Category(_catAlerts)]
		[Browsable(false)]
		[DisplayName("Use default credentials")]
		[Description("Whether to use default credentials.")]
		public bool EmailSmtpUseDefaultCredentials { get; set; }

		private bool ShouldSerializeEmailSmtpUseDefaultCredentials()
		{
			return false;
		}

		[Category(_catAlerts)]
		[Browsable(false)]
		[DisplayName("Enable SSL")]
		[Description("Enable Secure Socket Layer communication with SMTP server.")]
		public bool EmailSmtpEnableSSL { get; set; }

		private bool ShouldSerializeEmailSmtpEnableSSL()
		{
			return false;
		}

		[Category(_catAlerts)]
		[Browsable(false)]
		[DisplayName("Sender name")]
		[Description("Sender name.")]
		public string EmailSenderName { get; set; }

		private bool ShouldSerializeEmailSenderName()
		{
			return false;
		}

		[Category(_catAlerts)]
		[Browsable(false)]
		[DisplayName("Sender address")]
		[Description("Sender e-mail address.")]
		public string EmailSenderAddress { get; set; }

		private bool ShouldSerializeEmailSenderAddress()
		{
			return false;
		}

		/// <summary>
		/// Persisted encrypted under the name "EmailSenderPassword". The plain EmailSenderPassword
		/// property is not a data member.
		/// </summary>
		[DataMember(Name = "EmailSenderPassword")]
		[Browsable(false)]
		public string EmailSenderEncPassword { get; set; }

		[Category(_catAlerts)]
		[Browsable(false)]
		[DisplayName("Sender password")]
		[Description("Sender e-mail password.")]
		[PasswordPropertyText(true)]
		[IgnoreDataMember]
		public string EmailSenderPassword
		{
			get
			{
				return Crypto.Decrypt(EmailSenderEncPassword);
			}
			set
			{
				// Unlike DbPassword, this value is encrypted as given, without trimming.
				EmailSenderEncPassword = Crypto.Encrypt(value);
			}
		}

		private bool ShouldSerializeEmailSenderPassword()
		{
			return false;
		}

		[Category(_catAlerts)]
		[Browsable(false)]
		[DisplayName("SMTP server timeout")]
		[Description("SMTP server timeout, sec.")]
		public int EmailSmtpTimeout
		{
			get
			{
				// Timeouts are kept between 5 and 1000 seconds. A stored 2 reads back as 5, and a
				// stored 5000 reads back as 1000.
				_smtpTimeout = Math.Max(5, Math.Min(_smtpTimeout, 1000));
				return _smtpTimeout;
			}
			set
			{
				// The same bounds apply on write, so setting 0 stores 5.
				_smtpTimeout = Math.Max(5, Math.Min(value, 1000));
			}
		}

		private bool ShouldSerializeEmailSmtpTimeout()
		{
			return false;
		}

		[Category(_catAlerts)]
		[Browsable(false)]
		[DisplayName("Attach file")]
		[Description("Attach file to messages.")]
		public bool EmailAttachFile { get; set; }

		private bool ShouldSerializeEmailAttachFile()
		{
			return false;
		}

		[Category(_catAlerts)]
		[Browsable(false)]
		[DisplayName("New task subject")]
		[Description("Message subject for new task notifications.")]
		public string EmailNewTaskSubject { get; set; }

		private bool ShouldSerializeEmailNewTaskSubject()
		{
			return false;
		}

		[Category(_catAlerts)]
		[Browsable(false)]
		[DisplayName("Deleted task subject")]
		[Description("Message subject for deleted task notifications.")]
		public string EmailDeletedTaskSubject { get; set; }

		private bool ShouldSerializeEmailDeletedTaskSubject()
		{
			return false;
		}

		[Category(_catAlerts)]
		[Browsable(false)]
		[DisplayName("Edited task subject")]
		[Description("Message subject for edited task notifications.")]
		public string EmailEditedTaskSubject { get; set; }

		private bool ShouldSerializeEmailEditedTaskSubject()
		{
			return false;
		}

		[Category(_catAlerts)]
		[Browsable(false)]
		[DisplayName("Moved task subject")]
		[Description("Message subject for moved task notifications.")]
		public string EmailMovedTaskSubject { get; set; }

		private bool ShouldSerializeEmailMovedTaskSubject()
		{
			return false;
		}

		[Category(_catAlerts)]
		[Browsable(false)]
		[DisplayName("Signature")]
		[Description("User signature to be added to notification.")]
		public string EmailSignature { get; set; }

		private bool ShouldSerializeEmailSignature()
		{
			return false;
		}

		#endregion

		#region Plugins

		/// <summary>
		/// Display metadata for each plugin, keyed by plugin Id. It is excluded from data-contract
		/// output by IgnoreDataMember and is rebuilt by SavePluginSettings. BinaryFormatter, as
		/// used by DeepClone and Equals, still copies it.
		/// </summary>
		[Browsable(false)]
		[IgnoreDataMember]
		public Dictionary<Guid, PluginInfo> PluginsInfo { get; private set; }

		/// <summary>
		/// Stored setting values for each plugin Id, keyed by property name. After a text round
		/// trip, values of non-string properties may arrive as strings, which LoadPluginSettings
		/// parses.
		/// </summary>
		[Browsable(false)]
		public Dictionary<Guid, Dictionary<string, object>> PluginsSettings { get; private set; }

		/// <summary>
		/// Applies the stored values for one plugin to that plugin's properties, then re-snapshots
		/// the plugin so both dictionaries match its current property set. A null plugin is
		/// ignored. A plugin with no stored entry is snapshotted as it is.
		/// </summary>
		public void LoadPluginSettings(IKanbanPlugin plugin)
		{
			if (plugin == null)
			{
				return;
			}

			if (PluginsSettings.ContainsKey(plugin.Id))
			{
				// The attribute filter returns only the plugin properties that carry
				// PluginSettingAttribute. Stored names that match no such property are skipped
				// here and disappear in the snapshot below.
				foreach (PropertyDescriptor propInfo in TypeDescriptor.GetProperties(plugin, new Attribute[] { new PluginSettingAttribute() }))
				{
					if (PluginsSettings[plugin.Id].ContainsKey(propInfo.Name))
					{
						try
						{
							object value = PluginsSettings[plugin.Id][propInfo.Name];

							// A string stored for a property whose type is not string is taken as
							// serialized text. ServiceStack's TypeSerializer parses it into the
							// property type, and the parsed object replaces the string so later
							// reads get the typed value directly.
							if (value is string && propInfo.PropertyType != typeof(string))
							{
								// Deserialize complex types
								value = TypeSerializer.DeserializeFromString((string)value, propInfo.PropertyType);
								PluginsSettings[plugin.Id][propInfo.Name] = value;
							}

							// Any failure while parsing or setting leaves that one property at its
							// current value and moves on to the next one.
							propInfo.SetValue(plugin, value);
						}
						catch (Exception)
						{

						}
					}
				}

				// The snapshot is taken after the values are applied, so it records what the
				// plugin actually accepted. A property added to the plugin, with no stored entry,
				// is recorded with its current value.
				SavePluginSettings(plugin);
			}
			else
			{
				SavePluginSettings(plugin);
			}
		}

		/// <summary>
		/// Records the current values and metadata of every setting property on the plugin under
		/// its Id. A null plugin is ignored. Both dictionaries are written together, which keeps
		/// the rule that each property name in PluginsInfo has a value in PluginsSettings.
		/// </summary>
		public void SavePluginSettings(IKanbanPlugin plugin)
		{
			if (plugin == null)
			{
				return;
			}

			PropertyDescriptorCollection props = TypeDescriptor.GetProperties(plugin, new Attribute[] { new PluginSettingAttribute() });
			// New dictionaries replace the old entries whole, so settings of properties the plugin
			// no longer has are dropped.
			Dictionary<string, object> propValues = new Dictionary<string, object>();
			Dictionary<string, PluginPropertyInfo> propInfo = new Dictionary<string, PluginPropertyInfo>();

			foreach (PropertyDescriptor prop in props)
			{
				propValues[prop.Name] = prop.GetValue(plugin);
				// The metadata is copied from the property descriptor at this moment and does not
				// follow later changes to the plugin's attributes.
				propInfo[prop.Name] = new PluginPropertyInfo(prop.Name, prop.DisplayName, prop.Description, prop.IsBrowsable, prop.IsReadOnly);
			}

			PluginsSettings[plugin.Id] = propValues;
			PluginsInfo[plugin.Id] = new PluginInfo(plugin.DisplayName, plugin.Description, propInfo);
		}

		#endregion

		#region Miscellaneous

		[Category(_catMisc)]
		[DisplayName("Auto logon")]
		[Description("Automatic logon using user name and password below.")]
		public bool AutoLogon { get; set; }

		private bool ShouldSerializeAutoLogon()
		{
			return false;
		}

		[Category(_catMisc)]
		[DisplayName("User name")]
		[Description("User name for automatic logon.")]
		public string LogonUserName { get; set; }

		private bool ShouldSerializeLogonUserName()
		{
			return false;
		}

		/// <summary>
		/// Encrypted logon password, persisted under the name "LogonPassword" and hidden from the
		/// grid. The readable LogonPassword is marked IgnoreDataMember.
		/// </summary>
		[DataMember(Name = "LogonPassword")]
		[Browsable(false)]
		public string EncLogonPassword { get; set; }

		[Category(_catMisc)]
		[DisplayName("User password")]
		[Description("Password for automatic logon.")]
		[PasswordPropertyText(true)]
		[IgnoreDataMember]
		public string LogonPassword
		{
			get
			{
				// Decrypted on every read. The setter encrypts without trimming, as
				// EmailSenderPassword does.
				return Crypto.Decrypt(EncLogonPassword);
			}
			set
			{
				EncLogonPassword = Crypto.Encrypt(value);
			}
		}

		private bool ShouldSerializeLogonPassword()
		{
			return false;
		}

		#region RunAtStartup Property
		/// <summary>
		/// A plain auto-property marked IgnoreDataMember, so its value is left out of data-contract
		/// output.
		/// </summary>
		[Category(_catMisc)]
		[DisplayName("Run at startup")]
		[Description("Launch this program at startup.")]
		[IgnoreDataMember]
		public bool RunAtStartup { get; set; }

		private bool ShouldSerializeRunAtStartup()
		{
			return false;
		}
		#endregion

		[Category(_catMisc)]
		[DisplayName("Exit on power down")]
		[Description("Exit the program when computer is entering a sleep or hibernate state.")]
		public bool ExitOnSuspend { get; set; }

		private bool ShouldSerializeExitOnSuspend()
		{
			return false;
		}

		/// <summary>
		/// FolderNameEditor supplies a folder-browse dialog for this value.
		/// </summary>
		[Category(_catMisc)]
		[DisplayName("Files folder")]
		[Description("The save location for dropped files.")]
		[Editor(typeof(FolderNameEditor), typeof(UITypeEditor))]
		public string DropFilesFolder { get; set; }

		private bool ShouldSerializeDropFilesFolder()
		{
			return false;
		}

		[Category(_catMisc)]
		[DisplayName("Disable files folder selection")]
		[Description("Always use the same save location for dropped files.")]
		public bool DisableDropFilesFolderBrowsing { get; set; }

		private bool ShouldSerializeDisableDropFilesFolderBrowsing()
		{
			return false;
		}

		/// <summary>
		/// The file dialog is limited to .wav files, and typed text is blocked by
		/// DummyTypeConverter.
		/// </summary>
		[Category(_catMisc)]
		[DisplayName("Sound file")]
		[Description("Select an audio file for timer (WAV only). Set empty to use default built-in timer sound.")]
		[Editor(typeof(AudioFileNameEditor), typeof(UITypeEditor))]
		[TypeConverter(typeof(DummyTypeConverter))]
		public string SoundFile { get; set; }

		private bool ShouldSerializeSoundFile()
		{
			return false;
		}

		[Category(_catMisc)]
		[DisplayName("Restore windows")]
		[Description("Restore main and child windows' location and size.")]
		public bool RestoreWindowsLocation { get; set; }

		private bool ShouldSerializeRestoreWindowsLocation()
		{
			return false;
		}

		[Category(_catMisc)]
		[DisplayName("Check for update")]
		[Description("Check for update on startup. You can also check it manually on \"About\" dialog.")]
		public bool CheckForUpdateOnStartup { get; set; }

		private bool ShouldSerializeCheckForUpdateOnStartup()
		{
			return false;
		}

		[Category(_catMisc)]
		[DisplayName("Create desktop shortcut")]
		[Description("Create or re-create desktop shortcut on startup.")]
		public bool DesktopShortcut { get; set; }

		private bool ShouldSerializeDesktopShortcut()
		{
			return false;
		}

		/// <summary>
		/// A computed view over the plugin dictionaries. Each read builds a new tree, so changes
		/// made through the tree land in PluginsSettings and not in the returned object.
		/// </summary>
		[Category(_catMisc)]
		[DisplayName("Plugins' settings")]
		[Description("Expand to edit plugins' settings")]
		[Browsable(true)]
		[IgnoreDataMember]
		public CustomClass EditablePluginSettings
		{
			get
			{ 
				CustomClass settings = new CustomClass();
				bool isAnyPluginSettingBrowsable = false;

				// Each plugin becomes one expandable node holding one property per stored setting.
				// Each lookup of PluginsSettings[id][name] relies on SavePluginSettings having
				// written both dictionaries together for that plugin.
				foreach (KeyValuePair<Guid, PluginInfo> pair in PluginsInfo)
				{
					Guid id = pair.Key;
					PluginInfo info = pair.Value;
					CustomClass pluginSettings = new CustomClass();

					foreach (KeyValuePair<string, PluginPropertyInfo> propertyPair in info.PropertiesInfo)
					{
						string name = propertyPair.Key;
						PluginPropertyInfo propInfo = propertyPair.Value;
						// id and name are declared inside the loop body, so each setter lambda
						// captures its own pair and writes back to the right plugin and key.
						CustomProperty prop = new CustomProperty(PluginsSettings[id][name], propInfo.DisplayName, propInfo.Description, propInfo.IsBrowsable, propInfo.IsReadOnly,
														value =>
														{
															PluginsSettings[id][name] = value;
														});
						pluginSettings.Add(prop);
					}

					// The group node has no setter and is never read-only. It is browsable when at
					// least one of its settings is.
					settings.Add(new CustomProperty(pluginSettings, info.DisplayName, info.Description, info.IsBrowsable, false, null));
					isAnyPluginSettingBrowsable = isAnyPluginSettingBrowsable || info.IsBrowsable;
				}

				// The row is hidden when no plugin has a browsable setting, including when no
				// plugins are loaded, because the flag then stays false.
				SetBrowsableAttribute("EditablePluginSettings", isAnyPluginSettingBrowsable);

				return settings;
			}
		}
		#endregion

		#region Hidden

		/// <summary>
		/// These values are kept and serialized like the rest but never shown in the grid.
		/// </summary>
		[Browsable(false)]
		public bool ShowTimer { get; set; }

		[Browsable(false)]
		public Guid ViewId { get; set; }

		[Browsable(false)]
		public bool SearchInSubtasks { get; set; }

		[Browsable(false)]
		public bool ReportIncludeComments { get; set; }

		[Browsable(false)]
		public bool ReportIncludeSubTasks { get; set; }

		[Browsable(false)]
		public bool ReportIncludeTimeTracks { get; set; }
		#endregion

		#region Enums

		/// <summary>
		/// The member order defines the numeric values, so Nothing is 0 and is the value of a new
		/// default enum.
		/// </summary>
		public enum RightClickOption
		{
			[Description("Do nothing")]
			Nothing,
			[Description("Move to the next column")]
			Move,
			[Description("Open link")]
			Open,
			[Description("Change priority")]
			ChangePriority,
			[Description("Change assignee")]
			ChangeAssignee,
			[Description("Change topic")]
			ChangeTopic,
			[Description("Change tags")]
			ChangeTags,
			[Description("Show context menu")]
			ShowContextMenu,
		}

		/// <summary>
		/// Local must remain the zero member. The constructor reads DataSource through FlushChanges
		/// before assigning it, and relies on the default being Local.
		/// </summary>
		public enum DataSourceOption
		{
			[Description("Local Data File")]
			Local,
			[Description("Redis Database Server")]
			RedisServer,
		}

		/// <summary>
		/// None is the zero member, so an instance whose AlertMethod was never set hides all e-mail
		/// rows.
		/// </summary>
		public enum AlertMethodOption
		{
			[Description("None")]
			None,
			[Description("By e-mail (using MAPI-enabled client)")]
			EmailMapi,
			[Description("By e-mail (using SMTP server)")]
			EmailSmtp,
		}

		public enum EmailSmptpDeliveryOption
		{
			[Description("Through SMTP server")]
			Network,
			[Description("Specified pickup directory")]
			SpecifiedPickupDirectory,
			[Description("IIS pickup directory")]
			PickupDirectoryFromIis,
		}
		#endregion

		#region Classes

		/// <summary>
		/// A serializable snapshot of one plugin property's descriptor data, kept so the grid can
		/// show it without the plugin object. All setters are private, so values are fixed once
		/// constructed.
		/// </summary>
		[Serializable]
		public sealed class PluginPropertyInfo
		{
			public PluginPropertyInfo(string name, string displayName, string description, bool browsable, bool readOnly)
			{
				Name = name;
				DisplayName = displayName;
				Description = description;
				IsBrowsable = browsable;
				IsReadOnly = readOnly;
			}

			public string Name { get; private set; }

			public string DisplayName { get; private set; }

			public string Description { get; private set; }

			public bool IsBrowsable { get; private set; }

			public bool IsReadOnly { get; private set; }
		}

		/// <summary>
		/// Serializable metadata for one plugin: display text plus the PluginPropertyInfo records,
		/// keyed by property name, that SavePluginSettings built.
		/// </summary>
		[Serializable]
		public sealed class PluginInfo
		{
			public PluginInfo(string displayName, string description, Dictionary<string, PluginPropertyInfo> info)
			{
				DisplayName = displayName;
				Description = description;
				PropertiesInfo = info;
			}

			public string DisplayName { get; private set; }

			public string Description { get; private set; }

			/// <summary>
			/// True as soon as any recorded property is browsable. A plugin with no recorded
			/// properties reports false.
			/// </summary>
			public bool IsBrowsable
			{
				get
				{ 
					foreach (KeyValuePair<string, PluginPropertyInfo> pair in PropertiesInfo)
					{
						if (pair.Value.IsBrowsable)
						{
							return true;
						}
					}

					return false;
				}
			}

			public Dictionary<string, PluginPropertyInfo> PropertiesInfo { get; private set; }
		}

		/// <summary>
		/// Grid editor that opens a modal folder browser, starting at the current value, with the
		/// desktop as the root.
		/// </summary>
		private sealed class FolderNameEditor : UITypeEditor
		{
			public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
			{
				return UITypeEditorEditStyle.Modal;
			}

			public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
			{
				using (FolderBrowserDialog fbd = new FolderBrowserDialog())
				{
					fbd.RootFolder = Environment.SpecialFolder.Desktop;
					// The cast accepts null, which leaves no folder pre-selected. A value of any
					// type other than string would throw here.
					fbd.SelectedPath = (string)value;
					fbd.ShowNewFolderButton = true;
					fbd.Description = "Select a folder where files should be copied to:";

					if (fbd.ShowDialog() == DialogResult.OK)
					{
						return fbd.SelectedPath;
					}
				}

				// When the dialog is cancelled, the base editor returns the value unchanged, so
				// the setting keeps its old folder.
				return base.EditValue(context, provider, value);
			}
		}

		/// <summary>
		/// Reuses the standard file-name editor and changes only the filter, so just .wav files are
		/// listed.
		/// </summary>
		private sealed class AudioFileNameEditor : FileNameEditor
		{
			protected override void InitializeDialog(OpenFileDialog openFileDialog)
			{
				base.InitializeDialog(openFileDialog);
				openFileDialog.Filter = "Audio files|*.wav";
			}
		}

		/// <summary>
		/// Modal editor that opens DateTimeFormatBox with the current format string and returns the
		/// edited format only when the dialog ends with OK.
		/// </summary>
		private sealed class DateTimeCustomFormatEditor : UITypeEditor
		{
			public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
			{
				return UITypeEditorEditStyle.Modal;
			}

			public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
			{
				using (DateTimeFormatBox box = new DateTimeFormatBox())
				{
					box.CustomFormat = (string)value;

					if (box.ShowDialog() == DialogResult.OK)
					{
						return box.CustomFormat;
					}
				}

				// On cancel, the base editor hands back the original value unchanged.
				return base.EditValue(context, provider, value);
			}
		}

		/// <summary>
		/// Adds nothing to TypeConverter. It is applied to properties so that their grid rows take
		/// no typed text and are edited only through their UITypeEditor.
		/// </summary>
		private sealed class DummyTypeConverter : TypeConverter
		{
		}

		/// <summary>
		/// Drop-down editor that shows a DateTimePicker in time format with up/down arrows. The
		/// same picker is reused for each edit and is released in Dispose.
		/// </summary>
		private sealed class TimePicker : UITypeEditor, IDisposable
		{
			private DateTimePicker _picker = new DateTimePicker();
			private IWindowsFormsEditorService _editorService;
			private TimeSpan _time;

			public TimePicker()
			{
				_picker.Format = DateTimePickerFormat.Time;
				_picker.ShowUpDown = true;
			}

			public void Dispose()
			{
				_picker.Dispose();
			}

			public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
			{
				// Without a provider, or when it offers no editor service, no drop-down opens and
				// the value is returned as given.
				if (provider != null)
				{
					_editorService = provider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;
				}

				if (_editorService != null)
				{
					// A null value opens the picker at midnight.
					if (value == null)
					{
						_time = TimeSpan.Zero;
					}
					else
					{
						_time = (TimeSpan)value;
					}

					// The picker opens at the current value. Blocks until the drop-down closes.
					// Only the time of day of the picker's value is returned.
					_picker.Value = DateTime.Today + _time;
					_editorService.DropDownControl(_picker);
					// Only the time of day comes back, so any whole days are dropped: a stored
					// span of 1.02:00 opens on tomorrow at 02:00 and returns 02:00.
					value = _picker.Value.TimeOfDay;
				}

				return value;
			}

			/// <summary>
			/// Tells the grid to show a drop-down arrow for this value instead of a dialog button.
			/// </summary>
			public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
			{
				return UITypeEditorEditStyle.DropDown;
			}
		}

		#endregion
	}
}
