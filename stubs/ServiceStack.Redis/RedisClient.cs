// A stand-in for ServiceStack.Redis, which no registry here serves: only the members that
// PortableKanban's RedisProvider calls, handed on to StackExchange.Redis against a real server.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ServiceStack.Text;
using StackExchange.Redis;

namespace ServiceStack.Redis
{
	/// <summary>
	/// A connection to one Redis server. Entities are kept as JSON under
	/// "{NamespacePrefix}urn:{type}:{id}", and the ids of each type in the set
	/// "{NamespacePrefix}ids:{type}", which GetAll reads.
	/// </summary>
	public class RedisClient : IDisposable
	{
		private readonly string _host;
		private readonly int _port;
		private ConnectionMultiplexer _connection;
		private RedisSubscription _subscription;

		public RedisClient(string host, int port)
		{
			_host = host;
			_port = port;
			NamespacePrefix = string.Empty;
		}

		public string Password { get; set; }

		public string NamespacePrefix { get; set; }

		/// <summary>
		/// The database that the commands use; it may change after Init.
		/// </summary>
		public long Db { get; set; }

		/// <summary>
		/// Connects; throws when the server cannot be reached or refuses the password.
		/// </summary>
		public void Init()
		{
			ConfigurationOptions options = new ConfigurationOptions() { Password = Password, AbortOnConnectFail = true };
			options.EndPoints.Add(_host, _port);
			_connection = ConnectionMultiplexer.Connect(options);
		}

		private IDatabase Database
		{
			get
			{
				if (_connection == null)
				{
					Init();
				}
				return _connection.GetDatabase((int)Db);
			}
		}

		public void Ping()
		{
			Database.Ping();
		}

		public void Quit()
		{
			Dispose();
		}

		private string Key<T>(object id)
		{
			return NamespacePrefix + "urn:" + typeof(T).Name.ToLowerInvariant() + ":" + id;
		}

		private string IdsKey<T>()
		{
			return NamespacePrefix + "ids:" + typeof(T).Name.ToLowerInvariant();
		}

		/// <summary>
		/// Stores the entity under its Id property.
		/// </summary>
		public T Store<T>(T entity)
		{
			object id = typeof(T).GetProperty("Id").GetValue(entity);
			IDatabase database = Database;
			database.StringSet(Key<T>(id), JsonSerializer.SerializeToString(entity));
			database.SetAdd(IdsKey<T>(), id.ToString());
			return entity;
		}

		/// <summary>
		/// Null when nothing is stored under the id.
		/// </summary>
		public T GetById<T>(object id)
		{
			RedisValue value = Database.StringGet(Key<T>(id));
			return value.IsNull ? default(T) : JsonSerializer.DeserializeFromString<T>(value);
		}

		public void DeleteById<T>(object id)
		{
			IDatabase database = Database;
			database.KeyDelete(Key<T>(id));
			database.SetRemove(IdsKey<T>(), id.ToString());
		}

		public void DeleteByIds<T>(ICollection ids)
		{
			foreach (object id in ids)
			{
				DeleteById<T>(id);
			}
		}

		public IList<T> GetAll<T>()
		{
			IDatabase database = Database;
			RedisKey[] keys = database.SetMembers(IdsKey<T>()).Select(x => (RedisKey)Key<T>(x)).ToArray();
			return database.StringGet(keys).Where(x => !x.IsNull).Select(x => JsonSerializer.DeserializeFromString<T>(x)).ToList();
		}

		public long PublishMessage(string toChannel, string message)
		{
			if (_connection == null)
			{
				Init();
			}
			return _connection.GetSubscriber().Publish(RedisChannel.Literal(toChannel), message);
		}

		public IRedisSubscription CreateSubscription()
		{
			if (_connection == null)
			{
				Init();
			}
			return _subscription = new RedisSubscription(_connection);
		}

		/// <summary>
		/// Ends the subscription that this client created, so that its SubscribeToChannels
		/// returns.
		/// </summary>
		public void UnSubscribe()
		{
			if (_subscription != null)
			{
				_subscription.UnSubscribe();
			}
		}

		public void Dispose()
		{
			UnSubscribe();
			if (_connection != null)
			{
				_connection.Dispose();
				_connection = null;
			}
		}
	}
}
