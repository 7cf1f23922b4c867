/*
 * Keeps one process-wide settings object, read from and written to a UTF-8 JSON config file with
 * ServiceStack.Text. RoamingSettings are shared by every machine, while LocalSettingsMap holds one
 * LocalSettings entry per host name. Instance creates the object on first use through Load, which
 * falls back to a fresh default object if the file is absent or cannot be read. Load and Save both
 * call SetJsonSerializationRoutines first, so Color and Font values go through the same
 * invariant-string converters in each direction.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Runtime.Serialization;
using System.Text;
using System.ComponentModel;
using PortableKanban.Data;
using ServiceStack.Text;
namespace PortableKanban
{
	[Serializable]
	public sealed class Settings
	{
		public static Settings Instance
		{
			get
			{
				// Double-checked locking: the unlocked check skips the lock once an instance
				// exists, and the inner check stops two threads that both saw null from loading
				// twice.
				if (_instance == null)
				{
					lock (_syncRoot)
					{
						if (_instance == null)
						{
							_instance = Load();
						}
					}
				}
				return _instance;
			}
		}
		/// <summary>
		/// Kept out of the JSON, so it is true only after a successful read and stays false on a
		/// default object.
		/// </summary>
		[IgnoreDataMember]
		public bool LoadStatus
		{
			get;
			private set;
		}
		[IgnoreDataMember]
		public bool SaveStatus
		{
			get;
			private set;
		}
		public Settings()
		{
			this.RoamingSettings = new RoamingSettings();
			this.LocalSettingsMap = new Dictionary<string, LocalSettings>();
		}
		/// <summary>
		/// Any exception during reading or deserializing is swallowed, and both status flags then
		/// stay false.
		/// </summary>
		private static Settings Load()
		{
			if (File.Exists(Paths.ConfigFile))
			{
				try
				{
					SetJsonSerializationRoutines();
					JsonSerializer<Settings> serializer = new JsonSerializer<Settings>();
					using (StreamReader streamReader = new StreamReader(Paths.ConfigFile, Encoding.UTF8))
					{
						Settings settings = serializer.DeserializeFromReader(streamReader);
						settings.LoadStatus = true;
						settings.SaveStatus = true;
						// Load runs inside the Instance getter's lock; the lock is reentrant, so
						// taking _syncRoot again on the same thread does not block.
						lock (_syncRoot)
						{
							_instance = settings;
						}
					}
				}
				catch
				{
				}
			}
			// Still null here when the file is missing or reading threw.
			if (_instance == null)
			{
				lock (_syncRoot)
				{
					_instance = new Settings();
				}
			}
			return _instance;
		}
		/// <summary>
		/// Overwrites the whole file rather than appending. Failures are reported through
		/// SaveStatus instead of being thrown, and the finally block closes the writer even after
		/// an error.
		/// </summary>
		public void Save()
		{
			StreamWriter streamWriter = null;
			try
			{
				SetJsonSerializationRoutines();
				JsonSerializer<Settings> jsonSerializer = new JsonSerializer<Settings>();
				streamWriter = new StreamWriter(Paths.ConfigFile, false, Encoding.UTF8);
				jsonSerializer.SerializeToWriter(this, streamWriter);
				this.SaveStatus = true;
			}
			catch
			{
				this.SaveStatus = false;
			}
			finally
			{
				if (streamWriter != null)
				{
					streamWriter.Close();
				}
			}
		}
		public RoamingSettings RoamingSettings
		{
			get;
			set;
		}
		[IgnoreDataMember]
		public LocalSettings LocalSettings
		{
			// Reading this property for a new machine stores an empty entry in the map, so the
			// next Save writes that entry.
			get
			{
				if (this.LocalSettingsMap.ContainsKey(MachineName))
				{
					return this.LocalSettingsMap[MachineName];
				}
				LocalSettings localSettings = new LocalSettings();
				this.LocalSettingsMap[MachineName] = localSettings;
				return localSettings;
			}
			set
			{
				this.LocalSettingsMap[MachineName] = value;
			}
		}
		public Dictionary<string, LocalSettings> LocalSettingsMap
		{
			get;
			set;
		}
		/// <summary>
		/// The first call resolves the name and caches it, trying the DNS host name, then
		/// Environment.MachineName, then "Unknown". Later changes to the host name are not picked
		/// up.
		/// </summary>
		public static string MachineName
		{
			get
			{
				if (_machineName != null)
				{
					return _machineName;
				}
				if (string.IsNullOrWhiteSpace(_machineName))
				{
					try
					{
						_machineName = Dns.GetHostName();
					}
					catch
					{
					}
				}
				if (string.IsNullOrWhiteSpace(_machineName))
				{
					try
					{
						_machineName = Environment.MachineName;
					}
					catch
					{
					}
				}
				if (string.IsNullOrWhiteSpace(_machineName))
				{
					_machineName = "Unknown";
				}
				return _machineName;
			}
		}
		public static void SetJsonSerializationRoutines()
		{
			JsConfig.IncludeTypeInfo = false;
			JsConfig<Color>.SerializeFn = (c => new ColorConverter().ConvertToInvariantString(c));
			JsConfig<Color>.DeSerializeFn = ((string s) => (Color)new ColorConverter().ConvertFromInvariantString(s));
			JsConfig<Font>.SerializeFn = ((Font x) => TypeDescriptor.GetConverter(typeof(Font)).ConvertToInvariantString(x));
			JsConfig<Font>.DeSerializeFn = ((string x) => (Font)TypeDescriptor.GetConverter(typeof(Font)).ConvertFromInvariantString(x));
			// ServiceStack.Text also honours the ShouldSerialize methods that RoamingSettings has for
			// its property grid, and would leave those settings out: every data member is written.
			JsConfig<RoamingSettings>.RawSerializeFn = (r => JsonSerializer.SerializeToString(typeof(RoamingSettings).GetProperties()
				.Where(p => p.CanWrite && !p.IsDefined(typeof(IgnoreDataMemberAttribute), true))
				.ToDictionary(p => p.GetCustomAttribute<DataMemberAttribute>()?.Name ?? p.Name, p => p.GetValue(r))));
		}
		/// <summary>
		/// Marked volatile so the unlocked read in Instance sees a fully published reference.
		/// </summary>
		private static volatile Settings _instance = null;
		private static object _syncRoot = new object();
		private static string _machineName = null;
	}
}
