// A stand-in for ServiceStack.Redis, which no registry here serves: only the members that
// PortableKanban's RedisProvider calls, handed on to StackExchange.Redis against a real server.
using System;
using System.Threading;
using StackExchange.Redis;

namespace ServiceStack.Redis
{
	public interface IRedisSubscription : IDisposable
	{
		Action<string> OnSubscribe { get; set; }

		Action<string> OnUnSubscribe { get; set; }

		Action<string, string> OnMessage { get; set; }

		/// <summary>
		/// Listens to the channels until the client unsubscribes; blocks meanwhile.
		/// </summary>
		void SubscribeToChannels(params string[] channels);
	}

	internal sealed class RedisSubscription : IRedisSubscription
	{
		private readonly ConnectionMultiplexer _connection;
		private readonly ManualResetEvent _unsubscribed = new ManualResetEvent(false);

		public RedisSubscription(ConnectionMultiplexer connection)
		{
			_connection = connection;
		}

		public Action<string> OnSubscribe { get; set; }

		public Action<string> OnUnSubscribe { get; set; }

		public Action<string, string> OnMessage { get; set; }

		public void SubscribeToChannels(params string[] channels)
		{
			ISubscriber subscriber = _connection.GetSubscriber();

			foreach (string channel in channels)
			{
				subscriber.Subscribe(RedisChannel.Literal(channel), (from, message) => OnMessage?.Invoke(from, message));
				OnSubscribe?.Invoke(channel);
			}

			_unsubscribed.WaitOne();

			foreach (string channel in channels)
			{
				subscriber.Unsubscribe(RedisChannel.Literal(channel));
				OnUnSubscribe?.Invoke(channel);
			}
		}

		public void UnSubscribe()
		{
			_unsubscribed.Set();
		}

		public void Dispose()
		{
			UnSubscribe();
		}
	}
}
